/*
 * Loads a schema-validated XML file of device configurations and selects one configuration by
 * version and device type. Its Item, Part and Value elements become an in-memory dictionary, which
 * is then used to turn raw device bytes into names and back, and to validate them. LoadXML must
 * run first. SetConfiguration or SearchForSupportedConfigurationByDatabaseRev then select a
 * configuration and call ReadSettings, which fills the items dictionary that the lookup,
 * conversion and check methods read. Loading and selection problems are logged and reported as
 * false, null or an empty result, but parse errors inside ReadSettings propagate as exceptions to
 * the selecting caller.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace SUP
{
    /// <summary>
    /// 
    /// </summary>
	public class Config
	{
        #region Declarations
        /// <summary>
        /// Null until LoadXML has run; the selection and listing methods check it before evaluating
        /// XPath against it.
        /// </summary>
        private XmlDocument configSettings = null;
		/// <summary>
		/// Maps the prefix "ns" to the "Config" namespace so that the "ns:" steps in every XPath
		/// query can match the namespaced elements.
		/// </summary>
		private XmlNamespaceManager nsManager = null;
		/// <summary>
		/// Keyed by item name and null until ReadSettings runs, so the item lookup and check
		/// methods throw if called before a configuration is selected.
		/// </summary>
		private Dictionary<string, Item> items = null;

		//Configuration Parameters
		string cfgVersion = "";
		/// <summary>
		/// With cfgVersion, this names the selected configuration; both stay empty until a
		/// selection succeeds and feed the XPath in ReadSettings and the byte-order test in the
		/// conversion methods.
		/// </summary>
		string cfgDeviceType = "";

        #endregion

        #region XML Loading Methods
        /// <summary>
        /// 
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
		public bool LoadXML(string filename)
		{
            // Validates against Config.xsd in the application's startup folder; with no validation
            // handler, schema errors surface as exceptions during Load. Any exception is logged
            // and turned into false, and the reader is closed on both paths.
            XmlReader reader = null;
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.Schemas.Add( "Config", Application.StartupPath + "\\Config.xsd" );
                settings.ValidationType = ValidationType.Schema;
                reader = XmlReader.Create( filename, settings );
                configSettings = new XmlDocument();
                configSettings.Load( reader );

                // The namespace manager is built from the loaded document's name table, so it is
                // rebuilt on each successful load.
                nsManager = new XmlNamespaceManager( configSettings.NameTable );
                nsManager.AddNamespace( "ns", "Config" );
            }
            catch (Exception e)
            {
                Log.WriteToLog("Config", "Error: Issues loading XML doc: " + e.Message);
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
			return true;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
		private bool ReadSettings()
		{
			// Rebuilds the item dictionary from the configuration named by cfgVersion and
			// cfgDeviceType; callers set those two fields first.
			if(configSettings == null)
			{
				Log.WriteToLog("Config", "Error: No configuration file loaded.");
				return false;
			}

			string xpathSelect = "/ns:Configurations/ns:Configuration[@version='" + cfgVersion
				+ "' and @devType='" + cfgDeviceType + "']";
			XmlNode config = configSettings.SelectSingleNode(xpathSelect, nsManager);

			if(config == null)
			{
				Log.WriteToLog("Config", "Error: Could not find appropriate configuration.");
				return false;
			}

			// A fresh dictionary replaces any earlier one, so items from a previous selection do
			// not survive; a repeated item name makes Add throw ArgumentException.
			items = new Dictionary<string, Item>();

			foreach(XmlNode itemNode in config.ChildNodes)
			{
				// Comment nodes are skipped; every other child must carry name, BaseAddress,
				// ByteSize and Occurances, and a missing attribute throws NullReferenceException.
				if ( itemNode.NodeType == XmlNodeType.Comment ) continue; 

                string itemName = itemNode.Attributes["name"].Value;
				int itemAddress = 0;
				bool addressValidity = true;

                // A BaseAddress of "NA", or any item named DatabaseRev, leaves the address at 0
                // and marks it invalid; for example a DatabaseRev item with BaseAddress "120"
                // still gets address 0.
                if ( itemNode.Attributes["BaseAddress"].Value.CompareTo( "NA" ) != 0 && itemName != "DatabaseRev" )
				{
					itemAddress = int.Parse(itemNode.Attributes["BaseAddress"].Value);
				}
				else
				{
					itemAddress = 0;
					addressValidity = false;
				}
				int itemSize = int.Parse(itemNode.Attributes["ByteSize"].Value);
				int itemOccurances = int.Parse(itemNode.Attributes["Occurances"].Value);
                int itemSeparation;
                // Separation is parsed only when BaseAddress is not "NA", so a DatabaseRev item
                // with a numeric address keeps its separation while its address stays invalid.
                if ( itemNode.Attributes["BaseAddress"].Value.CompareTo( "NA" ) != 0 )
                {
                    itemSeparation = int.Parse( itemNode.Attributes["Separation"].Value );
                }
                else
                {
                    itemSeparation = 0;
                    addressValidity = false;
                }

                Item newItem = new Item(itemAddress, itemSize, itemOccurances, itemSeparation, addressValidity);

				// Each non-comment part child needs name, offset, size and type; the cast to
				// XmlElement for the default check assumes such children are elements.
				foreach(XmlNode partNode in itemNode.ChildNodes)
				{
					if ( partNode.NodeType == XmlNodeType.Comment ) continue; 

                    string partName = partNode.Attributes["name"].Value;
					int partOffset = int.Parse(partNode.Attributes["offset"].Value);
					int partSize = int.Parse(partNode.Attributes["size"].Value);
					string partType = partNode.Attributes["type"].Value;

					Part newPart = new Part(partOffset, partSize, partType);

					if(((XmlElement)partNode).HasAttribute("default"))
					{
                        string partDefault = partNode.Attributes["default"].Value;
						newPart.AddDefaultValue(partDefault);
					}

					foreach(XmlNode valueNode in partNode.ChildNodes)
					{
						if ( valueNode.NodeType == XmlNodeType.Comment ) continue; 

                        XmlElement valueElement = (XmlElement)valueNode;

						// A Range element records min and max, and the break ends this part's
						// value loop, so any elements after a Range in the same part are ignored.
						if(valueElement.Name == "Range")
						{
                            int min = int.Parse(valueElement.Attributes["min"].Value);
                            int max = int.Parse(valueElement.Attributes["max"].Value);
							newPart.AddRange(min, max);
							break;
						}

                        // Any other value element needs an integer raw attribute, used as the
                        // dictionary key, and a name.
                        int rawValue = int.Parse(valueElement.Attributes["raw"].Value);
                        string valueName = valueElement.Attributes["name"].Value;

						Value newValue = new Value(valueName);

						if(valueElement.HasAttribute("occurance"))
						{
                            string occurance = valueElement.Attributes["occurance"].Value;
                            // The occurance attribute has the form "min-max", so "2-5" gives
                            // AddOccRange(2, 5); text without a dash makes split[1] throw
                            // IndexOutOfRangeException.
                            string[] split = occurance.Split('-');
							int min = int.Parse(split[0]);
							int max = int.Parse(split[1]);
							newValue.AddOccRange(min, max);
						}

						newPart.AddValue(rawValue, newValue);
					}

					newItem.AddPart(partName, newPart);
				}

				items.Add(itemName, newItem);
			}

			// Returns true even when the configuration has no items.
			return true;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="version"></param>
        /// <param name="devType"></param>
        /// <returns></returns>
		public bool SetConfiguration(string version, string devType)
		{
			// Checks that the pair exists before storing it, so an unknown pair leaves the current
			// selection and items untouched.
			if(configSettings == null)
			{
				Log.WriteToLog("Config", "Error: No configuration file loaded.");
				return false;
			}

			string xpathSelect = "/ns:Configurations/ns:Configuration[@version='" + version
				+ "' and @devType='" + devType + "']";
			XmlNode config = configSettings.SelectSingleNode(xpathSelect, nsManager);

			if(config != null)
			{
				cfgVersion = version;
				cfgDeviceType = devType;

				// The result of ReadSettings is not checked, so true is returned once the
				// configuration node exists.
				ReadSettings();

				return true;
			}

			Log.WriteToLog("Config", "Error: Configuration " + version + ":" + devType + " not found.");

			return false;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="version"></param>
        /// <param name="devType"></param>
        /// <param name="databaseRevString"></param>
        /// <param name="compatibleCodeRev"></param>
        /// <returns></returns>
		public bool SearchForSupportedConfigurationByDatabaseRev(string version, string devType, string databaseRevString, ref string compatibleCodeRev)
		{
			// Succeeds only when the configuration's DatabaseRev item has a DatabaseRev part with
			// a Value named databaseRevString; compatibleCodeRev is set to version on success and
			// left unchanged otherwise.
			if(configSettings == null)
			{
				Log.WriteToLog("Config", "Error: No configuration file loaded.");
				return false;
			}
            // Xpath example: /ns:Configurations/ns:Configuration[@version='7.1' and @devType='QSE-I3ST-MN2']/ns:Item[@name='DatabaseRev']/ns:Part[@name='DatabaseRev']/ns:Value[@name='D07U18']
			string xpathSelect = "/ns:Configurations/ns:Configuration[@version='" + version +
                              "' and @devType='" + devType + "']/ns:Item[@name='DatabaseRev']/ns:Part[@name='DatabaseRev']/ns:Value[@name='" + databaseRevString + "']";

			XmlNode config = configSettings.SelectSingleNode(xpathSelect, nsManager);

			if(config != null)
			{
				cfgVersion = version;
				cfgDeviceType = devType;

				ReadSettings();

                compatibleCodeRev = version;

				return true;
			}

			Log.WriteToLog("Config", "Error: Configuration " + version + ":" + devType + " not found.");

			return false;
		}

        /// <summary>
        /// 
        /// </summary>
		public string GetConfiguration()
		{
			// Version "7.1" with device type "X" gives "7.1:X"; a loaded file with no selection
			// yet gives ":", and no loaded file gives null.
			if(configSettings == null)
			{
				Log.WriteToLog("Config", "Error: No configuration file loaded.");
				return null;
			}

			return cfgVersion + ":" + cfgDeviceType;
		}

        /// <summary>
        /// 
        /// </summary>
		public string GetVersion()
		{
			// Has no loaded-file check and returns an empty string until a selection succeeds.
			return cfgVersion;
		}

        /// <summary>
        /// 
        /// </summary>
		public string GetDevType()
		{
			return cfgDeviceType;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="version"></param>
        /// <param name="devType"></param>
        /// <returns></returns>
		public bool CheckConfiguration(string version, string devType)
		{
			// Only tests whether the pair exists; the selection and the items dictionary are left
			// unchanged.
			if(configSettings == null)
			{
				Log.WriteToLog("Config", "Error: No configuration file loaded.");
				return false;
			}

			string xpathSelect = "//ns:Configurations/ns:Configuration[@version='" + version
				+ "' and @devType='" + devType + "']";
			XmlNode config = configSettings.SelectSingleNode(xpathSelect, nsManager);

			if(config != null)
			{
				return true;
			}

			return false;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
		public List<string> GetAvailableConfigurations()
		{
			// Entries use the same "version:devType" form as GetConfiguration, in document order;
			// the list is empty when no file is loaded.
			List<string> configs = new List<string>();

			if(configSettings == null)
			{
				Log.WriteToLog("Config", "Error: No configuration file loaded.");
				return configs;
			}

			string xpathSelect = "/ns:Configurations/ns:Configuration";
			XmlNodeList list = configSettings.SelectNodes(xpathSelect, nsManager);

			foreach(XmlNode c in list)
			{
				string version = c.Attributes["version"].Value;
				string devType = c.Attributes["devType"].Value;
				configs.Add(version + ":" + devType);
			}

			return configs;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
		public bool CheckItemValidity(string item)
		{
			// Needs a selected configuration, since items is null before ReadSettings runs.
			if(items.ContainsKey(item))
			{
				return true;
			}

			return false;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <param name="part"></param>
        /// <returns></returns>
		public bool CheckItemPartValidity(string item, string part)
		{
			if(items.ContainsKey(item))
			{
				if(items[item].Parts.ContainsKey(part))
				{
					return true;
				}
			}

			return false;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
		public Dictionary<string, Item> GetAllItems()
		{
			// Returns the live dictionary, so a caller's edits affect later lookups, and a later
			// selection replaces the field rather than updating the returned object.
			return items;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
		public Item GetItem(string itemName)
		{
			// Returns null for an unknown item name instead of throwing.
			if(items.ContainsKey(itemName))
			{
				return items[itemName];
			}
			else
			{
				return null;
			}
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="partName"></param>
        /// <returns></returns>
		public Part GetPart(string itemName, string partName)
		{
			if(items.ContainsKey(itemName))
			{
				if(items[itemName].Parts.ContainsKey(partName))
				{
					return items[itemName].Parts[partName];
				}
			}

			return null;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="partName"></param>
        /// <param name="occurance"></param>
        /// <returns></returns>
		public Dictionary<int, Value> GetPartValues(string itemName, string partName, int occurance)
		{
			// Returns null for an unknown item or part, otherwise a new dictionary that may be
			// empty. A value with both occurrence bounds negative is kept for any occurrence;
			// otherwise the range is inclusive, so with 1-3 occurrence 3 is kept and 4 dropped.
			if(items.ContainsKey(itemName))
			{
				if(items[itemName].Parts.ContainsKey(partName))
				{
					Dictionary<int, Value> values = new Dictionary<int, Value>();
					Part part = items[itemName].Parts[partName];

					foreach(KeyValuePair<int, Value> v in part.Values)
					{
						//If the min for a part is -1, there is no max, so no criteria
						if(v.Value.MinimumOccurance < 0 && v.Value.MaximumOccurance < 0)
						{
							values.Add(v.Key, v.Value);
							continue;
						}

						if(occurance >= v.Value.MinimumOccurance && occurance <= v.Value.MaximumOccurance)
						{
							values.Add(v.Key, v.Value);
							continue;
						}
					}

					return values;
				}
			}

			return null;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="partName"></param>
        /// <param name="data"></param>
        /// <returns></returns>
		public string GetNameFromValue(string itemName, string partName, byte[] data)
		{
            // Yields "" for an unknown item or part and for any part type other than "asc" or
            // "int".
            string name = "";

			if(!CheckItemPartValidity(itemName, partName))
			{
				Log.WriteToLog("Config", "Error: Invalid Item/part combo requested");
				return "";
			}

			Part p = items[itemName].Parts[partName];

			if(p.Type == "asc")
			{
                // Decodes every byte with code page 1252 and cuts at the first NUL, so the bytes
                // 'A', 'B', 0, 0 give "AB".
                name = Encoding.GetEncoding(1252).GetString(data);
				int i = name.IndexOf('\0');

				if(i != -1)
				{
					name = name.Substring(0, i);
				}

			}
			else if(p.Type == "int")
			{
				int temp;				
				byte[] tempBuffer = new byte[4];

                // Reads characters at index 1 and 3 of cfgVersion, so a version shorter than four
                // characters throws here. The unbraced outer if governs the inner one: only when
                // the version test holds and the part is one of the six named ones is data
                // reversed in place, in the caller's array.
                if ( ( cfgVersion[1] == '5' && cfgVersion[3] >= '5' ) || cfgVersion[1] > '5' ) 
                if(partName == "Country" || partName == "State" || partName == "City" || partName == "TimeZone" || partName == "Latitude" || partName == "Longitude")
				{
					Array.Reverse(data);
				}

				// copy data to to an integer sized buffer
				data.CopyTo(tempBuffer, 0);

				// Size is in bits. At 16 the first two bytes are read as a signed short, so {0xFF,
				// 0xFF} gives -1; any other size reads all four bytes, so the same data with size
				// 12 gives 65535 on a little-endian machine.
				if(p.Size == 16)
				{
					temp = BitConverter.ToInt16(tempBuffer, 0);
				}
				else
				{
					temp = BitConverter.ToInt32(tempBuffer, 0);
				}

				if(items[itemName].Parts[partName].Values.Count > 0)
				{
					if(p.Values.ContainsKey(temp))
					{
						name = p.Values[temp].Name;
					}
                    else
                    {
                        // An unknown raw value falls back to the name of the smallest key; with
                        // keys {0, 1, 5} and value 3 the name of key 0 is returned.
                        int lowestValue = Int32.MaxValue;

                        foreach(KeyValuePair<int, Value> v in p.Values)
                        {
                            if(v.Key < lowestValue)
                            {
                                lowestValue = v.Key;
                            }
                        }

                        name = p.Values[lowestValue].Name;
                    }
				}
				else
				{
					// Without named values the number itself is returned as decimal text.
					name = temp.ToString();
				} //if value count greater than zero
			} //if integer

            return name;
		}

        /// <summary>
        /// 
        /// </summary>
        /// 
        /// <param name="itemName"></param>
        /// <param name="partName"></param>
        /// <param name="name"></param>
        /// <returns></returns>
		public byte[] GetValueFromName(string itemName, string partName, string name)
		{
			// Has no validity check, so an unknown item or part throws KeyNotFoundException. The
			// result length is (Size + 7) / 8 bytes: 12 bits give 2 bytes and 8 bits give 1.
			Part p = items[itemName].Parts[partName];
            byte[] newValue = new byte[(p.Size + 7) / 8];

			if(p.Type == "asc")
			{
                Encoding enc = Encoding.GetEncoding(1252);
                // The encoded name is truncated or zero-padded to the part's byte length, so a
                // name that fills the field has no NUL terminator.
                newValue = enc.GetBytes(name);
				Array.Resize<byte>(ref newValue, ((p.Size)+7)/8);
			}
			else if(p.Type == "int")
			{
				int temp = 0;

				// The key of the first value whose name matches is used; an unmatched name leaves
				// temp at 0.
				if(p.Values.Count > 0)
				{
					foreach(KeyValuePair<int, Value> v in p.Values)
					{
						if(v.Value.Name == name)
						{
							temp = v.Key;
							break;
						}
					}
				}
				else
				{
                    // Without named values the text must parse as an int; otherwise the problem is
                    // logged and 0 is encoded.
                    if ( !int.TryParse( name, out temp ) )
                    {
                        Log.WriteToLog("Config", "Error: Value string formatted incorrectly: " + itemName + ", " + partName + ": " + name);
                        temp = 0;
                    }
				}

                // GetBytes yields four bytes in platform order, and the resize keeps the leading
                // ones, so 300 with size 16 gives {0x2C, 0x01} on a little-endian machine.
                newValue = BitConverter.GetBytes(temp);
                Array.Resize<byte>(ref newValue, ((p.Size) + 7) / 8);

                // Uses the same version and part-name test as GetNameFromValue, so both directions
                // reverse the same fields and values round-trip.
                if ( ( cfgVersion[1] == '5' && cfgVersion[3] >= '5' ) || cfgVersion[1] > '5' ) 
                if(partName == "Country" || partName == "State" || partName == "City" || partName == "TimeZone" || partName == "Latitude" || partName == "Longitude")
                {
                    Array.Reverse(newValue);
                }
			}

            return newValue;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="partName"></param>
        /// <param name="occurance"></param>
        /// <param name="data"></param>
        /// <returns></returns>
		public bool CheckValue(string itemName, string partName, int occurance, byte[] data)
		{
			// GetPart returns null for an unknown pair and p.Size would then throw, so the pair
			// must exist. data must hold exactly (Size + 7) / 8 bytes; for example, size 12 needs
			// 2.
			Part p = GetPart(itemName, partName);

			if(data.Length != (p.Size+7)/8)
			{
				return false;
			}

            if ( itemName == "TimeClockEvents" && partName == "MinutesFromMidnight" )
            {

                // The low four bits of the first byte become bits 8 to 11 and the second byte
                // fills the low eight, so {0x15, 0x3C} gives (5 << 8) | 0x3C = 1340; the high
                // nibble is ignored.
                int tempVal = ( ( data[ 0 ] & 0xF ) << 8 ) | data[ 1 ];
                if ( tempVal > p.Maximum || tempVal < p.Minimum ) return false;
                else return true;

            }
            else if ( itemName == "TimeClockDayLightSaving" && (partName == "StartTime" || partName == "EndTime") )
            {
                // Space is so limited here, we can't validate.
                return true;
            }
			else if(p.Minimum != -1 && p.Maximum != -1)
			{
                // The resize replaces only the local reference, so the caller's array is
                // unchanged. Zero padding to four bytes lets ToInt32 run, so {0x2A} gives 42 on a
                // little-endian machine.
                Array.Resize<byte>( ref data, 4 );
                int tempVal = BitConverter.ToInt32(data, 0);

				if(tempVal > p.Maximum || tempVal < p.Minimum)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			else
			{
				// With neither a range nor named values, any data of the right length passes.
				if(p.Values.Count > 0)
				{
                    Array.Resize<byte>( ref data, 4 );
                    int tempVal = BitConverter.ToInt32( data, 0 );
					bool legalValue = false;

					foreach(KeyValuePair<int, Value> v in p.Values)
					{
						// An occurrence-limited value matches only when the occurrence lies in its
						// inclusive range and the key equals the data; an unrestricted value needs
						// only the key match.
						if(v.Value.MinimumOccurance != -1 && v.Value.MaximumOccurance != -1)
						{
							if(occurance >= v.Value.MinimumOccurance && occurance <= v.Value.MaximumOccurance && v.Key == tempVal)
							{
								legalValue = true;
								break;
							}
						}
						else if(v.Key == tempVal)
						{
							legalValue = true;
							break;
						}
					}
					if(!legalValue)
					{
						return false;
					}
				}
			}

			return true;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="partName"></param>
        /// <param name="occurance"></param>
        /// <param name="name"></param>
        /// <returns></returns>
		public bool CheckValueName(string itemName, string partName, int occurance, string name)
		{
			// Matches names the way CheckValue matches keys; the pair must exist, and a part
			// without named values always gives false.
			Part p = GetPart(itemName, partName);

			if(p.Values.Count > 0)
			{
				foreach(KeyValuePair<int, Value> v in p.Values)
				{
					if(v.Value.MinimumOccurance != -1 && v.Value.MaximumOccurance != -1)
					{
						if(occurance >= v.Value.MinimumOccurance && occurance <= v.Value.MaximumOccurance && v.Value.Name == name)
						{
							return true;
						}
					}
					else if(v.Value.Name == name)
					{
						return true;
					}
				}
			}

			return false;
		}

		#endregion Data Validation Methods
	}
}
