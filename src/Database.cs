using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace SUP
{
   /// <summary>
   /// Holds one Entry per configuration item name. The set of keys is rebuilt from a Config by
   /// InitializeDatabase or ConvertDatabase, and every other method works only on keys already
   /// present.
   /// </summary>
   public class Database
   {
      /// <summary>
      /// Static, so the flag is shared by every Database instance and stays set until
      /// SetLoadTypesHaveBeenConverted clears it; a later conversion that keeps all load types does
      /// not reset it.
      /// </summary>
      private static bool LoadTypesHaveBeenConverted = false;

      private Dictionary<String, Entry> entries;

      public Database()
      {
         entries = new Dictionary<String, Entry>();
      }

      /// <summary>
      /// Initializes the database, filling it with empty entries
      /// or default entries.
      /// </summary>
      /// <param name="cfg"></param>
      public void InitializeDatabase(Config cfg)
      {
         // Create the entries
         Dictionary<String, Item> items = cfg.GetAllItems();

         // Clearing first lets CreateEntry's Dictionary.Add succeed when the database is
         // reinitialized; without it a second call would throw on a duplicate key.
         entries.Clear();

         foreach (KeyValuePair<String, Item> itemPair in items)
         {
            CreateEntry(itemPair.Key, itemPair.Value);
            // Update the entries with default data, not always blank
            for (int count = 0; count < itemPair.Value.Occurances; count++)
            {
               foreach (KeyValuePair<String, Part> part in itemPair.Value.Parts)
               {
                  // Part sizes are in bits, so this rounds up to whole bytes: 1 bit gives 1 byte,
                  // 8 bits give 1, 9 bits give 2. A part with no default keeps this zero-filled
                  // buffer.
                  byte[] dat = new byte[(part.Value.Size + 7) / 8];
                  String temp = part.Value.DefaultValue;
                  if (temp != null && temp != "")
                  {
                     // Default value is not blank, so get from Config
                     dat = cfg.GetValueFromName(itemPair.Key, part.Key, temp);
                  }
                  // The result is not checked; a part the Entry rejects keeps whatever the Entry
                  // was created with.
                  UpdatePart(itemPair.Key, part.Key, count, dat);
               }
            }
         }
      }

      /// <summary>
      /// Converts the available parts in the database from an old config file
      /// to the new config file without changing any programming.
      /// </summary>
      /// <param name="oldCfg"></param>
      /// <param name="newCfg"></param>
      public void ConvertDatabase(Config oldCfg, Config newCfg)
      {
         byte[] tempBytes;
         Dictionary<String, Item> items = newCfg.GetAllItems();
         Dictionary<String, Entry> newEntries = new Dictionary<String, Entry>();

         // Takes the four characters after the first one of the version string and reads them as a
         // number that decides which time clock location layout applies. A version shorter than
         // five characters throws here, outside the try below.
         string oldVersion = oldCfg.GetVersion().Substring(1, 4);
         string newVersion = newCfg.GetVersion().Substring(1, 4);
         float oldCfgNumber = 0;
         float newCfgNumber = 0;

         // try to convert strings to floats
         try
         {
            // The versions are written with a dot, so they are parsed in the invariant culture.
            oldCfgNumber = float.Parse(oldVersion, System.Globalization.CultureInfo.InvariantCulture);
            newCfgNumber = float.Parse(newVersion, System.Globalization.CultureInfo.InvariantCulture);
         }

         // If error, display error dialog box, write log file, and 
         // exit the program
         catch
         {
            // Write to the log file
            Log.WriteToLog(this.GetType().ToString(), "Error: Failed "
               + "to convert database from '" + oldCfg.GetVersion() + 
               "' to '" + newCfg.GetVersion() + "'");

            // Display a dialog box
            MessageBox.Show("ERROR: Problems have been detected with the file Config.cfg"
                            + Environment.NewLine+Environment.NewLine
                            +"     - Failed to convert database"
                            +Environment.NewLine+"        from '" + oldCfg.GetVersion() + "' to '" + newCfg.GetVersion() + "'"
                            +Environment.NewLine+Environment.NewLine
                            +Environment.NewLine+"Please re-install the application to fix this error."
                            +Environment.NewLine+Environment.NewLine
                            +Environment.NewLine+"The application cannot continue safely and must now exit."
                            +Environment.NewLine, "Error - Belridor GRAFIK Eye® QS Single Unit Programmer", MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);

            // And exit the application with an error
            Environment.Exit(1);
         }

         // Builds a fresh set of entries from the new configuration while still reading the old
         // values from the current entries, which are replaced only at the very end.
         foreach (KeyValuePair<String, Item> itemPair in items)
         {
            Entry newEntry = new Entry(itemPair.Value);

            for (int count = 0; count < itemPair.Value.Occurances; count++)
            {
               foreach (KeyValuePair<String, Part> part in itemPair.Value.Parts)
               {
                  // Parts that do not exist in the old configuration skip straight to the new
                  // default.
                  if (oldCfg.CheckItemPartValidity(itemPair.Key, part.Key))
                  {
                     Item oldItem = oldCfg.GetItem(itemPair.Key);
                     Part oldPart = oldCfg.GetPart(itemPair.Key, part.Key);
                     Part newPart = newCfg.GetPart(itemPair.Key, part.Key);

                     String tempLoadTypeName = "";

                     // The time clock location fields are skipped here and written afterwards by
                     // the version-dependent block, since their encoding can differ between
                     // layouts.
                     if (itemPair.Key == "TimeClockLocation" &&
                           (part.Key == "Country" || part.Key == "State" ||
                            part.Key == "City" || part.Key == "Latitude" ||
                            part.Key == "Longitude")
                        )
                     {
                        continue;
                     }

                     // Occurrences beyond the old item's count had no stored data, so they take
                     // the new default instead.
                     if (count < oldItem.Occurances)
                     {
                        // Data existed before
                        tempBytes = new byte[(oldPart.Size + 7) / 8];

                        if (entries.ContainsKey(itemPair.Key))
                        {
                           // Get the old value from the old database
                           entries[itemPair.Key].GetPartValue(part.Key, count, ref tempBytes);

                           // The load type is carried by its name as well as its raw value so it
                           // can be remapped if the new configuration numbers load types
                           // differently.
                           if (itemPair.Key == "ZoneInfo" && part.Key == "LoadType")
                           {
                              tempLoadTypeName = oldCfg.GetNameFromValue(itemPair.Key, part.Key, tempBytes);
                           }
                        }
                        else
                        {
                           // Get the old value from the default config file
                           String defVal = part.Value.DefaultValue;
                           tempBytes = newCfg.GetValueFromName(itemPair.Key, part.Key, defVal);
                        }

                        if (itemPair.Key == "TimeClockDayLightSaving" &&
                            (part.Key == "StartTime" || part.Key == "EndTime"))
                        {
                           // first check to see if the old time bytes need to converted larger
                           if (oldPart.Size < newPart.Size)
                           {
                              //we don't need to test the value, just convert it to the larger byte size
                              Array.Resize(ref tempBytes, (newPart.Size + 7) / 8);
                              // Reversing after growing moves the old bytes to the end of the
                              // larger buffer. For example, old bytes {0x12, 0x34} grown to 3
                              // bytes become {0x00, 0x34, 0x12}.
                              Array.Reverse(tempBytes);
                           }
                           else if (newPart.Size < oldPart.Size)
                           {
                              //check to see if the old time value is too small to be represented by the smaller data size
                              UInt16 timeVal = BitConverter.ToUInt16(tempBytes, 0);
                              // A part of n bits holds values below 2^n; with an 8-bit new part,
                              // 200 fits and 300 does not.
                              double maxVal = Math.Pow(2, newPart.Size);
                              if (timeVal < maxVal)
                              {
                                 //the value fits, just convert it to the smaller byte size
                                 Array.Resize(ref tempBytes, (newPart.Size + 7) / 8);
                              }
                              else
                              {
                                 //need defaults for this time, because it was saved in PM day lignt savings time
                                 Array.Resize(ref tempBytes, (newPart.Size + 7) / 8);
                                 String defVal = part.Value.DefaultValue;
                                 tempBytes = newCfg.GetValueFromName(itemPair.Key, part.Key, defVal);
                              }
                           }
                        } 
                        else
                        {
                           //this is the normal case
                           Array.Resize(ref tempBytes, (newPart.Size + 7) / 8);
                        }
                     }
                     else
                     {
                        // No old data, update this part with the default value
                        String defVal = part.Value.DefaultValue;
                        tempBytes = newCfg.GetValueFromName(itemPair.Key, part.Key, defVal);
                     }

                     // Keeping the load type by name takes priority over the raw-value check, so a
                     // load type whose number moved still maps to the same name.
                     if (itemPair.Key == "ZoneInfo" && part.Key == "LoadType" && tempLoadTypeName.Length > 0 && newCfg.CheckValueName(itemPair.Key, part.Key, count, tempLoadTypeName))
                     {
                        //the load type name still exists in the new config file, so keep it
                        tempBytes = newCfg.GetValueFromName(itemPair.Key, part.Key, tempLoadTypeName);
                     }
                     else if(!newCfg.CheckValue(itemPair.Key, part.Key, count, tempBytes))
                     {
                        //if the data does not fit the new config set to the defaults
                        String defVal = part.Value.DefaultValue;
                        tempBytes = newCfg.GetValueFromName(itemPair.Key, part.Key, defVal);

                        // Records that at least one zone's load type was replaced with the
                        // default, so callers can tell the user.
                        if (itemPair.Key == "ZoneInfo" && part.Key == "LoadType")
                        {
                           //set the load types have been converted
                           LoadTypesHaveBeenConverted = true;
                        }
                     }

                     // Update the entry part (this was only created)
                     newEntry.UpdatePartValue(part.Key, count, tempBytes);
                  }
                  else
                  {
                     // Just update the part with the default value
                     String defVal = part.Value.DefaultValue;
                     tempBytes = newCfg.GetValueFromName(itemPair.Key, part.Key, defVal);
                     newEntry.UpdatePartValue(part.Key, count, tempBytes);
                  }
               }
            }
            // Every item of the new configuration gets an entry, even one the old database never
            // had.
            newEntries.Add(itemPair.Key, newEntry);
         }

         // Special Update!
         if (oldCfgNumber <= 5.401 && newCfgNumber > 5.401)
         {
            //go from 4 parts to 7 parts
            tempBytes = new byte[1];
            // Versions up to 5.401 store country, state and city in one byte each and versions
            // after it use two bytes, which is why the buffer sizes differ between the branches.
            entries["TimeClockLocation"].GetPartValue("Country", 0, ref tempBytes);
            string oldCountry = oldCfg.GetNameFromValue("TimeClockLocation", "Country", tempBytes);
            tempBytes = new byte[1];
            entries["TimeClockLocation"].GetPartValue("State", 0, ref tempBytes);
            string oldState = oldCfg.GetNameFromValue("TimeClockLocation", "State", tempBytes);
            tempBytes = new byte[1];
            entries["TimeClockLocation"].GetPartValue("City", 0, ref tempBytes);
            string oldCity = oldCfg.GetNameFromValue("TimeClockLocation", "City", tempBytes);

            // Names are translated between the two location lists because spelling and case differ
            // between them.
            string[] newLocation = convertLocation(true, oldCountry, oldState, oldCity);

            // Only the first missing level is reported and defaulted; a missing city is left empty
            // when the state was also missing.
            if (newLocation[0].Length == 0)
            {
               MessageBox.Show("Couldn't find '" + oldCountry + "' while converting database, using the default location");
               Part part = newCfg.GetPart("TimeClockLocation", "Country");
               newLocation[0] = part.DefaultValue;
            }
            else if (newLocation[0].Length > 0 && newLocation[1].Length == 0)
            {
               MessageBox.Show("Couldn't find '" + oldState + "' while converting database, using the default state/city");
               Part part = newCfg.GetPart("TimeClockLocation", "State");
               newLocation[1] = part.DefaultValue;
            }
            else if (newLocation[0].Length > 0 && newLocation[2].Length == 0)
            {
               MessageBox.Show("Couldn't find '" + oldCity + "' while converting database, using the default city");
               Part part = newCfg.GetPart("TimeClockLocation", "City");
               newLocation[2] = part.DefaultValue;
            }

            tempBytes = newCfg.GetValueFromName("TimeClockLocation", "Country", newLocation[0]);
            newEntries["TimeClockLocation"].UpdatePartValue("Country", 0, tempBytes);

            tempBytes = newCfg.GetValueFromName("TimeClockLocation", "State", newLocation[1]);
            newEntries["TimeClockLocation"].UpdatePartValue("State", 0, tempBytes);

            tempBytes = newCfg.GetValueFromName("TimeClockLocation", "City", newLocation[2]);
            newEntries["TimeClockLocation"].UpdatePartValue("City", 0, tempBytes);

            tempBytes = new byte[2];
            entries["TimeClockLocation"].GetPartValue("Latitude", 0, ref tempBytes);
            // Latitude and longitude are byte-reversed when crossing the 5.401 boundary in either
            // direction, but copied as they are when both versions lie on the same side.
            Array.Reverse(tempBytes);
            newEntries["TimeClockLocation"].UpdatePartValue("Latitude", 0, tempBytes);

            tempBytes = new byte[2];
            entries["TimeClockLocation"].GetPartValue("Longitude", 0, ref tempBytes);
            Array.Reverse(tempBytes);
            newEntries["TimeClockLocation"].UpdatePartValue("Longitude", 0, tempBytes);
         }
         else if (oldCfgNumber > 5.401 && newCfgNumber <= 5.401)
         {
            //go from 7 parts to 4 parts
            tempBytes = new byte[2];
            entries["TimeClockLocation"].GetPartValue("Country", 0, ref tempBytes);
            string newCountry = oldCfg.GetNameFromValue("TimeClockLocation", "Country", tempBytes);
            tempBytes = new byte[2];
            entries["TimeClockLocation"].GetPartValue("State", 0, ref tempBytes);
            string newState = oldCfg.GetNameFromValue("TimeClockLocation", "State", tempBytes);
            tempBytes = new byte[2];
            entries["TimeClockLocation"].GetPartValue("City", 0, ref tempBytes);
            string newCity = oldCfg.GetNameFromValue("TimeClockLocation", "City", tempBytes);

            string[] oldLocation = convertLocation(false, newCountry, newState, newCity);

            if (oldLocation[0].Length == 0)
            {
               MessageBox.Show("Couldn't find '" + newCountry + "' while converting database, using the default location");
               Part part = newCfg.GetPart("TimeClockLocation", "Country");
               oldLocation[0] = part.DefaultValue;
            }
            else if (oldLocation[0].Length > 0 && oldLocation[1].Length == 0)
            {
               MessageBox.Show("Couldn't find '" + newState + "' while converting database, using the default state/city");
               Part part = newCfg.GetPart("TimeClockLocation", "State");
               oldLocation[1] = part.DefaultValue;
            }
            else if (oldLocation[0].Length > 0 && oldLocation[2].Length == 0)
            {
               MessageBox.Show("Couldn't find '" + newCity + "' while converting database, using the default city");
               Part part = newCfg.GetPart("TimeClockLocation", "City");
               oldLocation[2] = part.DefaultValue;
            }

            tempBytes = newCfg.GetValueFromName("TimeClockLocation", "Country", oldLocation[0]);
            newEntries["TimeClockLocation"].UpdatePartValue("Country", 0, tempBytes);

            tempBytes = newCfg.GetValueFromName("TimeClockLocation", "State", oldLocation[1]);
            newEntries["TimeClockLocation"].UpdatePartValue("State", 0, tempBytes);

            tempBytes = newCfg.GetValueFromName("TimeClockLocation", "City", oldLocation[2]);
            newEntries["TimeClockLocation"].UpdatePartValue("City", 0, tempBytes);

            tempBytes = new byte[2];
            entries["TimeClockLocation"].GetPartValue("Latitude", 0, ref tempBytes);
            Array.Reverse(tempBytes);
            newEntries["TimeClockLocation"].UpdatePartValue("Latitude", 0, tempBytes);

            tempBytes = new byte[2];
            entries["TimeClockLocation"].GetPartValue("Longitude", 0, ref tempBytes);
            Array.Reverse(tempBytes);
            newEntries["TimeClockLocation"].UpdatePartValue("Longitude", 0, tempBytes);
         }
         else
         {
            // Both versions share one layout, so the raw location bytes are copied unchanged.
            tempBytes = new byte[2];
            entries["TimeClockLocation"].GetPartValue("Country", 0, ref tempBytes);
            newEntries["TimeClockLocation"].UpdatePartValue("Country", 0, tempBytes);

            tempBytes = new byte[2];
            entries["TimeClockLocation"].GetPartValue("State", 0, ref tempBytes);
            newEntries["TimeClockLocation"].UpdatePartValue("State", 0, tempBytes);

            tempBytes = new byte[2];
            entries["TimeClockLocation"].GetPartValue("City", 0, ref tempBytes);
            newEntries["TimeClockLocation"].UpdatePartValue("City", 0, tempBytes);

            tempBytes = new byte[2];
            entries["TimeClockLocation"].GetPartValue("Latitude", 0, ref tempBytes);
            newEntries["TimeClockLocation"].UpdatePartValue("Latitude", 0, tempBytes);

            tempBytes = new byte[2];
            entries["TimeClockLocation"].GetPartValue("Longitude", 0, ref tempBytes);
            newEntries["TimeClockLocation"].UpdatePartValue("Longitude", 0, tempBytes);
         }

         // Replacing the whole dictionary drops any item that no longer exists in the new
         // configuration.
         entries = newEntries;
      }

      /// <summary>
      /// Returns country, state and city names as found in the target list, with an empty string at
      /// the first level that could not be matched. forward reads country_new.xml, otherwise
      /// country.xml.
      /// </summary>
      private String[] convertLocation(bool forward, String country, String state, String city)
      {
         String[] strings = new String[3] { "", "", ""};

         strings[0] = convertCountryCity(country, forward);
         strings[1] = convertState(state, forward);
         strings[2] = convertCountryCity(city, forward);

         //USER DEFINED code
         if (strings[0].Equals("USER DEFINED"))
         {
            strings[1] = "USER DEFINED";
            strings[2] = "USER DEFINED";

            return strings;
         }

         // A missing or unreadable list file is ignored, leaving an empty document, so every name
         // then comes back as not found.
         XmlReader reader = null;
         XmlDocument root = new XmlDocument();

         if (forward)
         {
            try
            {
               reader = XmlReader.Create(Application.StartupPath + "\\country_new.xml");
               root = new XmlDocument();
               root.Load(reader);
            }
            catch { }
            finally
            {
               if (reader != null)
               {
                  reader.Close();
               }
            }
         }
         else
         {
            try
            {
               reader = XmlReader.Create(Application.StartupPath + "\\country.xml");
               root = new XmlDocument();
               root.Load(reader);
            }
            catch { }
            finally
            {
               if (reader != null)
               {
                  reader.Close();
               }
            }
         }

         String xPath = "/countries/country[@CountryName="+MainForm.XPathLiteral(strings[0])+"]";
         XmlNode countryNode = root.SelectSingleNode(xPath);

         //does the country/city exist in the database
         if (countryNode != null)
         {
            xPath = "/countries/country[@CountryName="+MainForm.XPathLiteral(strings[0])+"]/state[@StateName="+MainForm.XPathLiteral(strings[1])+"]";

            XmlNode stateNode = root.SelectSingleNode(xPath);

            //does the state exist in the country
            if (stateNode != null)
            {
               foreach (XmlNode node in stateNode.ChildNodes)
               {
                  // A prefix match in either direction is accepted for cities, so a shortened city
                  // name in one list still matches the full name in the other.
                  if (node.Attributes["CityName"].Value.StartsWith(strings[2]) ||
                      strings[2].StartsWith(node.Attributes["CityName"].Value))
                  {
                     //found the city in the state, return results
                     strings[2] = node.Attributes["CityName"].Value;

                     return strings;
                  }
               }

               //we didn't find the city in the state
               strings[2] = "";
               return strings;
            }
            else
            {
               //we don't know its state, we need to find it
               foreach (XmlNode node in countryNode.ChildNodes)
               {
                  // Comment nodes have no attributes, so skipping them prevents a null reference
                  // when reading StateName.
                  if (node.NodeType == XmlNodeType.Comment)
                  {
                     continue;
                  }

                  //loop through the available cities
                  foreach (XmlNode cityNode in node.ChildNodes)
                  {
                     // When the state is unknown, the city must match exactly and the state is
                     // taken from the first state that contains it.
                     if (cityNode.Attributes["CityName"].Value == strings[2])
                     {
                        //found the state and city, return the results
                        strings[1] = node.Attributes["StateName"].Value;

                        return strings;
                     }
                  }
               }

               //we didn't find the city in the country, it doesn't exist
               strings[1] = "";
               strings[2] = "";

               return strings;
            }
         }
         else
         {
            //country not found
            strings[0] = "";
            strings[1] = "";
            strings[2] = "";

            return strings;
         }
      }

      /// <summary>
      /// Forward turns upper-case names into title case, such as "FRANCE" to "France"; backward
      /// turns them into upper case. A few names are mapped explicitly because case alone does not
      /// convert them. An empty name throws in the forward branch.
      /// </summary>
      private String convertCountryCity(String name, bool forward)
      {
         if (name == "USA" || name == "USER DEFINED")
         {
            return name;
         }
         else if (name == "RUSSIA" & forward)
         {
            return "Russian federation";
         }
         else if (name == "Russian federation" && !forward)
         {
            return "RUSSIA";
         }
         else if (name == "ENGLAND" & forward)
         {
            return "UK";
         }
         else if (name == "UK" && !forward)
         {
            return "ENGLAND";
         }
         else if (forward)
         {
            return Char.ToUpper(name[0]) + name.Substring(1).ToLower();
         }
         else
         {
            return name.ToUpper();
         }
      }

      /// <summary>
      /// Forward capitalizes the first letter of each space-separated word, so "NEW SOUTH WALES"
      /// becomes "New South Wales"; backward returns upper case.
      /// </summary>
      private String convertState(String name, bool forward)
      {
         String newName = "";

         if (name == "USER DEFINED")
         {
            return name;
         }

         if (forward)
         {
            bool capitalize = true;
            foreach (char c in name)
            {
               if (capitalize == true)
               {
                  newName += c.ToString().ToUpper();
                  capitalize = false;
               }
               else
               {
                  newName += c.ToString().ToLower();
               }

               if (c == ' ')
               {
                  capitalize = true;
               }
            }
         }
         else
         {
            return name.ToUpper();
         }

         return newName;
      }

      /// <summary>
      /// Creates a new entry in the database with the referenced item key.
      /// </summary>
      /// <param name="name">The name of the item, i.e. ZoneInfo</param>
      /// <param name="i">The reference to the item that defines the structure.</param>
      private void CreateEntry(String name, Item i)
      {
         Entry newEntry = new Entry(i);
         entries.Add(name, newEntry);
      }

      /// <summary>
      /// Updates an entry, by the name of the Entry.
      /// </summary>
      /// <param name="name">The name of the Entry to be updated.</param>
      /// <param name="data">The data to replace the Entry with.</param>
      /// <returns>True if successful; false otherwise.</returns>
      public bool UpdateEntry(String name, Byte[,] data)
      {
         if (entries.ContainsKey(name))
         {
            // The Entry decides whether the array shape matches its item.
            if (!entries[name].UpdateData(data))
            {
               Log.WriteToLog(this.GetType().ToString(), "Error: Failed to " +
                  "update entry '" + name + "'. Data was not in the correct " +
                  "format.");
               return false;
            }
         }
         else
         {
            Log.WriteToLog(this.GetType().ToString(), "Error: Failed to " +
               "update entry '" + name + "'. Entry does not exist.");
            return false;
         }

         return true;
      }

      /// <summary>
      /// Clears the Entry, removing all data
      /// </summary>
      /// <param name="name">The key to the Entry being cleared.</param>
      /// <returns>True on success, false on failure.</returns>
      public bool ClearEntry(String name)
      {
         if (entries.ContainsKey(name))
         {
            entries[name].ClearData();
         }
         else
         {
            Log.WriteToLog(this.GetType().ToString(), "Error: Failed to " +
               "update entry '" + name + "'. Entry does not exist.");
            return false;
         }

         return true;
      }

      /// <summary>
      /// Gets the data from an entry.
      /// </summary>
      /// <param name="name">The key which references the desired entry, such as ZoneInfo.</param>
      /// <param name="data">The data container that will hold the contents of the data.</param>
      /// <returns>True on success, false on failure.</returns>
      public bool GetDataFromEntry(String name, ref Byte[,] data)
      {
         if (entries.ContainsKey(name))
         {
            // Data copied is 2-dimensional scratch pad.
            data = entries[name].GetData();
            return true;
         }
         else
         {
            Log.WriteToLog(this.GetType().ToString(), "Error: Failed to " +
               "update entry '" + name + "'. Entry does not exist.");
            return false;
         }
      }

      /// <summary>
      /// Updates an individual part within an entry.
      /// </summary>
      /// <param name="item">The name of the item to be updated.</param>
      /// <param name="part">The name of the part to be updated within the item.</param>
      /// <param name="occurance">The item occurance that is to be updated.</param>
      /// <param name="data">The data the part is to be updated with.</param>
      /// <returns>True on success, false on failure.</returns>
      public bool UpdatePart(String item, String part, Int32 occurance, Byte[] data)
      {
         // A failure inside the Entry is logged and reported as false rather than thrown to the
         // caller.
         try
         {
            if (entries.ContainsKey(item))
            {
               return entries[item].UpdatePartValue(part, occurance, data);
            }
            else
            {
               return false;
            }
         }
         catch (Exception e)
         {
            Log.WriteToLog(this.GetType().ToString(), "Error: Could not " +
               "update part: " + e.Message);
            return false;
         }
      }

      /// <summary>
      /// Gets the part value from an entry.
      /// </summary>
      /// <param name="item">The name of the item.</param>
      /// <param name="part">The name of the part whose value is requested.</param>
      /// <param name="occ">The occurance of the item that holds up the part.</param>
      /// <param name="data">The data container that will hold the contents.</param>
      /// <returns></returns>
      public bool GetPartValue(String item, String part, Int32 occ, ref Byte[] data)
      {
         if (entries.ContainsKey(item))
         {
            return entries[item].GetPartValue(part, occ, ref data);
         }
         else
         {
            return false;
         }
      }

      /// <summary>
      /// Saves the database to an XML style text file.
      /// </summary>
      /// <param name="filename">The name of the file to be saved.</param>
      /// <returns>True on success, false on failure.</returns>
      public bool SaveFile(String filename, Config cfg)
      {
         StreamWriter sw = null;
         try
         {
            sw = new StreamWriter(filename, false);

            // Keys to the Entries
            Dictionary<String, Entry>.KeyCollection keys = entries.Keys;

            // Write the header
            sw.Write("<Database " + 
               "version=\"" + cfg.GetVersion() + "\" " + 
               "devType=\"" + cfg.GetDevType() + "\" " + 
               ">" + Environment.NewLine);

            // foreach key in the keys
            foreach (String s in keys)
            {
               // write the line of code to signify the start of the
               // portion of the database associated to each key
               sw.Write("  <" + s + ">");

               // Get the data from the entry
               Byte[,] d = entries[s].GetData();
               int upper1 = d.GetUpperBound(0);
               int upper2 = d.GetUpperBound(1);

               // go through each byte and write each to file
               for (int u = d.GetLowerBound(0); u <= upper1; u++)
               {
                  for (int v = d.GetLowerBound(1); v <= upper2; v++)
                  {
                     Byte b = d[u, v];
                     // Two hex digits per byte, occurrences one after another, with no separators;
                     // LoadFile depends on this exact layout.
                     sw.Write(b.ToString("X2"));    // Hex output
                  }
               }

               // write the end for the portion of the database
               sw.Write("</" + s + ">" + Environment.NewLine);
            }

            // write the footer to signify the end of the database file
            sw.Write("</Database>");

            sw.Close();

            return true;
         }
         catch (Exception e)
         {
            Log.WriteToLog(this.GetType().ToString(), "Error: Could not " +
               "update part: " + e.Message);
            return false;
         }
         finally
         {
            if (sw != null)
            {
               sw.Close();
            }
         }
      }


      /// <summary>
      /// Loads XML parts of the configuration which are formated as
      /// as single lines of hex characters.
      /// </summary>
      /// <param name="filename">The name of the file.</param>
      /// <returns>True on success, false on failure.</returns>
      public bool LoadFile(String filename)
      {
         XmlDocument root = new XmlDocument();
         // With no resolver, external entities and DTDs referenced by the file are not fetched.
         root.XmlResolver = null;
         root.Load(filename);

         XmlNode node = root.SelectSingleNode("/*");

         foreach (XmlNode n in node.ChildNodes)
         {
            if (entries.ContainsKey(n.Name))
            {
               Item item = entries[n.Name].GetItem();

               // The array shape comes from the current configuration, not from the file, so the
               // database must be initialized with the matching configuration before loading.
               Byte[,] data = new Byte[item.Occurances, item.Size];

               String hexData = n.InnerText;

               for (int occ = 0; occ < item.Occurances; occ++)
               {
                  for (int byt = 0; byt < item.Size; byt++)
                  {
                     // Occurrence occ, byte byt is at character ((occ * Size) + byt) * 2. With
                     // Size 4, occurrence 1 byte 2 starts at character 12. Text shorter than
                     // expected throws.
                     String temp = hexData.Substring(((occ*item.Size)+byt)*2, 2);
                     data[occ, byt] = Byte.Parse(temp,System.Globalization.NumberStyles.HexNumber);
                  }
               }

               if (!entries[n.Name].UpdateData(data))
               {
                  Log.WriteToLog(this.GetType().ToString(), "Error: Failed to " +
                     "update entry '" + n.Name + "'. Data was not in the correct " +
                     "format.");
                  return false;
               }
            }
            else
            {
               // It's okay to ignore items that are not found, because
               // not all items are stored in the entries object.
            }
         }

         return true;
      }

      /// <summary>
      /// Gets the configuration which this database belongs to.
      /// </summary>
      /// <param name="filename">The name of the file to target.</param>
      /// <returns>Key which holds version number, value which holds device type.
      /// The key will be empty if not found, and the value will throw an exception.</returns>
      public KeyValuePair<String, String> GetSavedConfig(String filename)
      {
         // When the file has no root element, both strings in the returned pair are null.
         KeyValuePair<String, String> kvp = new KeyValuePair<String, String>();
         XmlDocument root = new XmlDocument();
         root.XmlResolver = null;
         root.Load(filename);

         XmlNode node = root.SelectSingleNode("/*");

         if (node != null)
         {
            // A root element without version or devType throws a null reference here.
            kvp = new KeyValuePair<String, String>(node.Attributes["version"].Value, node.Attributes["devType"].Value);
         }

         return kvp;
      }

      public bool GetLoadTypesHaveBeenConverted()
      {
         return LoadTypesHaveBeenConverted;
      }

      public void SetLoadTypesHaveBeenConverted(bool haveBeenConverted)
      {
         LoadTypesHaveBeenConverted = haveBeenConverted;
      }
   }
}
