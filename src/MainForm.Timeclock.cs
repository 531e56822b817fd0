using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace SUP
{
    public partial class MainForm : Form
    {
        private System.Windows.Forms.ComboBox cboDSTMode;

        #region UI Methods - Timeclock :: Location

        /// <summary>
        /// Builds an XPath string literal for the given value, handling embedded quotes.
        /// </summary>
        /// <param name="value"></param>
        internal static string XPathLiteral(string value)
        {
            // A null value matches no attribute, so an empty literal keeps the query valid and it
            // simply finds nothing.
            if (value == null)
            {
                return "''";
            }
            // XPath 1.0 has no escape character, so the value must be wrapped in a quote kind it
            // does not contain.
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }
            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }
            // Both quote kinds are present: split on each apostrophe and rejoin with concat, e.g.
            // it's "x" becomes concat('it',"'",'s "x"'), so the quotes never end the literal
            // early.
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Gets the states of the selected country from the XML file
        /// and fills the state combo box accordingly.
        /// </summary>
        private void FilterStates(){
            string filter_country = this.cboCountry.Text;
            System.Xml.XmlReader reader = null;
            XmlDocument doc;
            try
            {
                // The version string is read one character at a time: position 1 holds the major
                // digit and position 3 the minor digit. Character comparison works only while each
                // part is a single digit, and the string must be at least four characters long.
                string version = cfg.GetVersion();
                // Versions 5.5 and later, or any major above 5, read the newer location list; for
                // example "5.5" and "6.0" take country_new.xml and "5.4" takes country.xml.
                if (
                    (version[1] == '5' && version[3] >= '5')
                    ||          
                    (version[1] > '5')
                    )
                {
                    reader = System.Xml.XmlReader.Create(System.Windows.Forms.Application.StartupPath + @"\country_new.xml");
                }
                else
                {
                    reader =  System.Xml.XmlReader.Create(System.Windows.Forms.Application.StartupPath + @"\country.xml");
                }
                doc = new XmlDocument();
                doc.Load(reader);
            }
            catch {
                Log.WriteToLog(this.GetType().ToString(), "Error: Failed to read country.xml");
                MessageBox.Show("Error: Failed to read country.xml");  
                this.cboState.Items.Clear();
                this.cboCity.Items.Clear();  
                return; 
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            // XPathLiteral keeps names with apostrophes, such as those of some towns, from
            // breaking the query.
            string countryXPath = "/countries/country[@CountryName=" + XPathLiteral(filter_country) + "]";
            XmlNode country = doc.SelectSingleNode(countryXPath);
            if (country == null)
            {
                Log.WriteToLog(this.GetType().ToString(), "Error: Failed to find '" + filter_country + "' in country.xml");
                MessageBox.Show("Error: Error: Failed to find '" + filter_country + "' in country.xml");  
                this.cboState.Items.Clear();
                this.cboCity.Items.Clear();
                return;
            }

            // The current text is kept before clearing so the same state stays selected when it
            // still exists in the new country.
            string temp_state = this.cboState.Text;

            this.cboState.Items.Clear();

            // Each non-comment child must carry a StateName attribute, or the lookup throws.
            foreach (XmlNode node in country.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Comment)
                {
                    continue;
                }

                string stateName = node.Attributes["StateName"].Value;
                this.cboState.Items.Add(stateName);
                // A "USER DEFINED" entry hides the state list and ends the loop, so it should be
                // the last or only child of its country.
                if(stateName != "USER DEFINED"){
                    this.cboState.Enabled = true;
                    this.cboState.Visible = true;
                }else{
                    this.cboState.Enabled = false;
                    this.cboState.Visible = false;
                    break;
                }
            }
            if (this.cboState.Items.Contains(temp_state))
            {
                this.cboState.SelectedItem = temp_state;
            }
            else
            {
                // When the old state is absent, the first entry is chosen. With no entries, index
                // 0 throws. Setting the selection raises cboState_SelectedIndexChanged, which goes
                // on to fill the cities.
                this.cboState.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Occurs when the state combo box changes index and sets the state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboState_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when the index changes to -1, for example after Items.Clear,
            // and ToString then throws.
            string newLocationState = this.cboState.SelectedItem.ToString();

            // The name is turned into the device encoding by the config, so the state must exist
            // among the config's named values.
            byte[] value = cfg.GetValueFromName("TimeClockLocation", "State", newLocationState);
            this.db.UpdatePart("TimeClockLocation", "State", 0, value);

            FilterCities();
        }

        /// <summary>
        /// Occurs when the state combo box changes index and gets the XML Text Reader
        /// and gets the city and sets the values accordingly.
        /// </summary>
        private void FilterCities()
        {
            string country;
            // An empty country text falls back to "USA", so cities can still be listed before a
            // country is shown.
            if (this.cboCountry.Text != "")
            {
                country = this.cboCountry.Text;
            }
            else
            {
                country = "USA";
            }
            string filter_state = this.cboState.Text;

            System.Xml.XmlReader reader = null;
            XmlDocument doc;
            try
            {
                string version = cfg.GetVersion();
                if (
                    (version[1] == '5' && version[3] >= '5')
                    ||
                    (version[1] > '5')
                    )
                {
                    reader = System.Xml.XmlReader.Create(System.Windows.Forms.Application.StartupPath + @"\country_new.xml");                    
                }
                else
                {
                    reader = System.Xml.XmlReader.Create(System.Windows.Forms.Application.StartupPath + @"\country.xml");
                }
                doc = new XmlDocument();
                doc.Load(reader);
            }
            catch {
                Log.WriteToLog(this.GetType().ToString(), "Error: Failed to read country.xml");
                MessageBox.Show("Error: Failed to read country.xml");  
                this.cboState.Items.Clear();
                this.cboCity.Items.Clear();  
                return; 
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            string stateXPath = "/countries/country[@CountryName=" + XPathLiteral(country) + "]/state[@StateName=" + XPathLiteral(filter_state) + "]";
            XmlNode state = doc.SelectSingleNode(stateXPath);
            // A state that is not found returns quietly, leaving the city list as it was.
            if (state == null)
            {
                return;
            }

            string temp_city = this.cboCity.Text;
            this.cboCity.Items.Clear();
            foreach (XmlNode node in state.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Comment)
                {
                    continue;
                }
                string cityName = node.Attributes["CityName"].Value;
                this.cboCity.Items.Add(cityName);
            }
            if (this.cboCity.Items.Contains(temp_city))
            {
                this.cboCity.SelectedItem = temp_city;
            }
            else
            {
                // Picking the first city raises cboCity_SelectedIndexChanged, which stores the
                // city and then the coordinates and zone taken from the list.
                this.cboCity.SelectedIndex = 0;
            }

            
        }

        /// <summary>
        /// Occurs when the city combo box changes index and sets the city.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboCity_SelectedIndexChanged(object sender, EventArgs e)
        {
            string newLocationCity = this.cboCity.SelectedItem.ToString();

            byte[] value = cfg.GetValueFromName("TimeClockLocation", "City", newLocationCity);
            this.db.UpdatePart("TimeClockLocation", "City", 0, value);

            // The city is written before SaveLocationInfo runs, because that method reads country,
            // state and city back from the database.
            SaveLocationInfo();
        }

        /// <summary>
        /// Occurs when the city combo box changes index and gets the information 
        /// from the XML Text Reader and it saves it.
        /// </summary>
        private void SaveLocationInfo()
        {
            byte[] value;
            Part countryPart, statePart, cityPart;
            string country, state, city;

            // read part info from the config
            countryPart = cfg.GetPart("TimeClockLocation", "Country");
            statePart = cfg.GetPart("TimeClockLocation", "State");
            cityPart = cfg.GetPart("TimeClockLocation", "City");

            
            // The buffer holds the part's bit count rounded up to whole bytes; for example, 12
            // bits need (12+7)/8 = 2 bytes.
            value = new byte[(countryPart.Size + 7) / 8];
            db.GetPartValue("TimeClockLocation", "Country", 0, ref value);
            country = cfg.GetNameFromValue("TimeClockLocation", "Country", value);
            // With a user-defined country, the location list is not consulted, and the coordinates
            // and zone typed by hand are kept.
            if (country == "USER DEFINED")
            {
                return;
            }
            
            // The State and City buffers are sized from the Country part, so they are only right
            // while those parts are no wider than Country.
            value = new byte[(countryPart.Size + 7) / 8];
            db.GetPartValue("TimeClockLocation", "State", 0, ref value);
            state = cfg.GetNameFromValue("TimeClockLocation", "State", value);

            value = new byte[(countryPart.Size + 7) / 8];
            db.GetPartValue("TimeClockLocation", "City", 0, ref value);
            city = cfg.GetNameFromValue("TimeClockLocation", "City", value);

            XmlReader reader = null;
            //Get the information from the XML Text Reader.
            XmlDocument doc;
            try
            {
                string version = cfg.GetVersion();
                if (
                    (version[1] == '5' && version[3] >= '5')
                    ||
                    (version[1] > '5')
                    )
                {
                    reader = System.Xml.XmlReader.Create(System.Windows.Forms.Application.StartupPath + @"\country_new.xml");
                }
                else
                {
                    reader = System.Xml.XmlReader.Create(System.Windows.Forms.Application.StartupPath + @"\country.xml");
                }
                doc = new XmlDocument();
                doc.Load(reader);
            }
            catch
            {
                Log.WriteToLog(this.GetType().ToString(), "Error: Failed to read country.xml");
                MessageBox.Show("Error: Failed to read country.xml");
                this.cboState.Items.Clear();
                this.cboCity.Items.Clear();
                return;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            string cityXPath = "/countries/country[@CountryName="
                    + XPathLiteral(country)
                    + "]/state[@StateName="
                    + XPathLiteral(state)
                    + "]/city[@CityName="
                    + XPathLiteral(city)
                    + "]";
            // If the triple from the device is not in the list, only a log entry is written, and
            // the stored coordinates and zone stay as they were.
            XmlNode cityNode = doc.SelectSingleNode(cityXPath);
            if (cityNode == null)
            {
                Log.WriteToLog(this.GetType().ToString(), "Error: couldn't find information for '" + country + ":" + state + ":" + city + ".");
                return;
            }
            decimal lat, lon;
            // A missing or unparsable coordinate becomes 0, but a missing attribute makes Value
            // throw. The file writes them with a dot, whatever the system's culture.
            if (!Decimal.TryParse(cityNode.Attributes["Lat"].Value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out lat))
                lat = 0;
            if (!Decimal.TryParse(cityNode.Attributes["Long"].Value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out lon))
                lon = 0;

            string timezone = cityNode.Attributes["TimeZone"].Value;

            // Latitude and longitude are stored as tenths of a degree, truncated toward zero; for
            // example, 40.76 is stored as 407 and -73.98 as -739.
            value = cfg.GetValueFromName("TimeClockLocation", "Latitude", ((int)(lat*10)).ToString());
            db.UpdatePart("TimeClockLocation", "Latitude", 0, value);

            value = cfg.GetValueFromName("TimeClockLocation", "Longitude", ((int)(lon*10)).ToString());
            db.UpdatePart("TimeClockLocation", "Longitude", 0, value); 

            value = cfg.GetValueFromName("TimeClockLocation", "TimeZone", timezone);
            db.UpdatePart("TimeClockLocation", "TimeZone", 0, value);
        }

        /// <summary>
        /// Occurs when pressing a key on the latitude text box to only accept numbers
        /// and nothing else.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLatitude_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!e.Handled)
            {
                // Backspace (8), Escape (27) and '.' (46) are allowed along with digits. There is
                // no minus key, because the sign comes from the N/S or E/W selector.
                if (e.KeyChar != (char)8 && e.KeyChar != (char)27 && e.KeyChar != (char)46 && !(Char.IsNumber(e.KeyChar)))
                {
                    e.Handled = true; // filter the key.
                }
            }
        }

        /// <summary>
        /// Occurs when the latitude text change and sets its value. Verifying the data to make sure it is between the correct range.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLatitude_TextChanged(object sender, EventArgs e)
        {
            byte[] value;
            decimal degrees;
            Part latitude = cfg.GetPart("TimeClockLocation", "Latitude");

            // An empty box counts as 0 so the user can clear the field while typing without a
            // warning.
            if (this.txtLatitude.Text == "")
            {
                degrees = 0;
            }
            else if (!decimal.TryParse(this.txtLatitude.Text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out degrees))
            {
                degrees = 0;
                this.txtLatitude.Text = "0.0";
                MessageBox.Show("The value must be between 0.0 and 90.0");
            }

            // Only the upper bound is checked; because of the key filter, a typed value can never
            // be negative.
            if (degrees > 90)
            {
                degrees = 90;
                this.txtLatitude.Text = "90.0";
                MessageBox.Show("The value must be between 0.0 and 90.0");
            }

            // South is stored as a negative value; for example, 33.9 with S stored gives -339.
            if (this.cboNS.SelectedItem != null && this.cboNS.SelectedItem.ToString() == "S")
            {
                degrees = -degrees;
            }

            // Truncation drops anything past one decimal place; for example, 12.39 becomes 123.
            int iDegrees = (int)(degrees * 10);

            value = cfg.GetValueFromName("TimeClockLocation", "Latitude", iDegrees.ToString());
            db.UpdatePart("TimeClockLocation", "Latitude", 0, value);
        }

        /// <summary>
        /// Occurs when the latitude north/south combo box changes index and 
        /// verifying the data to make sure it is between the correct range.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboNS_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte[] value;
            decimal degrees;

            // Both the text and the hemisphere are read again, so that changing only the direction
            // rewrites the signed value.
            if (!decimal.TryParse(this.txtLatitude.Text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out degrees))
            {
                degrees = 0;
            }

            if (this.cboNS.SelectedItem != null && this.cboNS.SelectedItem.ToString() == "S")
            {
                degrees = -degrees;
            }

            int iDegrees = (int)(degrees * 10);

            value = cfg.GetValueFromName("TimeClockLocation", "Latitude", iDegrees.ToString());
            db.UpdatePart("TimeClockLocation", "Latitude", 0, value);
        } 

        /// <summary>
        /// Occurs when pressing a key on the longitude text box to only accept numbers
        /// and nothing else.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLongitude_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!e.Handled)
            {
                if (e.KeyChar != (char)8 && e.KeyChar != (char)27 && e.KeyChar != (char)46 && !(Char.IsNumber(e.KeyChar)))
                {
                    e.Handled = true; // filter the key.
                }
            } 
        }

        /// <summary>
        /// Occurs when the longitude text change and sets its value. Verifying the data to make sure it is between the correct range.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLongitude_TextChanged(object sender, EventArgs e)
        {
            byte[] value;
            decimal degrees;

            if (this.txtLongitude.Text == "")
            {
                degrees = 0;
            }
            else if (!decimal.TryParse(this.txtLongitude.Text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out degrees))
            {
                degrees = 0;
                this.txtLongitude.Text = "0.0";
                MessageBox.Show("The value must be between 0.0 and 180.0");
            }

            // 180 is the limit for longitude, against 90 for latitude.
            if (degrees > 180)
            {
                degrees = 180;
                this.txtLongitude.Text = "180.0";
                MessageBox.Show("The value must be between 0.0 and 180.0");
            }

            // West is stored as a negative value, just as South is for latitude.
            if (this.cboEW.SelectedItem != null && this.cboEW.SelectedItem.ToString() == "W")
            {
                degrees = -degrees;
            }

            int iDegrees = (int)(degrees * 10);

            value = cfg.GetValueFromName("TimeClockLocation", "Longitude", iDegrees.ToString());
            db.UpdatePart("TimeClockLocation", "Longitude", 0, value);
        }
        
        /// <summary>
        /// Occurs when the longitude east/west combo box changes index and 
        /// verifying the data to make sure it is between the correct range.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboEW_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte[] value;
            decimal degrees;

            if (!decimal.TryParse(this.txtLongitude.Text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out degrees))
            {
                degrees = 0;
            }

            if (this.cboEW.SelectedItem != null && this.cboEW.SelectedItem.ToString() == "W")
            {
                degrees = -degrees;
            }

            int iDegrees = (int)(degrees * 10);

            value = cfg.GetValueFromName("TimeClockLocation", "Longitude", iDegrees.ToString());
            db.UpdatePart("TimeClockLocation", "Longitude", 0, value);
        }

        /// <summary>
        /// Occurs when the timezone combo box changes index and sets the timezone.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboTimeZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This throws if the selection has been cleared, just as the state and city handlers
            // do.
            string timezone = this.cboTimeZone.SelectedItem.ToString();

            byte[] value = cfg.GetValueFromName("TimeClockLocation", "TimeZone", timezone);
            db.UpdatePart("TimeClockLocation", "TimeZone", 0, value);
        }

        /// <summary>
        /// Occurs when clicking the link in the label of the longitude and latitude box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkFindCoordinates_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = "http://www.whatsmygps.com/";

            Process.Start(url);
        }
        #endregion

        #region UI Methods - Timeclock :: Daylight Savings Time
        /// <summary>
        /// Updates the Timeclock Daylight Savings Time Options, pulling from the cfg file and the state of the UI
        /// element, Timeclock :: DST :: Enabled / Disabled
        /// </summary>
        private void UpdateTimeclockDST()
        {
            // Update the combo boxes with lists
            PopulateTimeclockDST();

            // If the TimeClockDayLightSaving :: Enabled item is not available
            // disable the buttons
            if (!cfg.CheckItemPartValidity("TimeClockDayLightSaving", "Enabled"))
            {
                this.rdoDisableDST.Enabled = false;
                this.rdoEnableDST.Enabled = false;
            }
            else
            {
                // Set the button defaults to enabled
                this.rdoDisableDST.Enabled = true;
                this.rdoEnableDST.Enabled = true;

                // Set the button values appropriately
                Part part = cfg.GetPart("TimeClockDayLightSaving", "Enabled");
                byte[] value = new byte[(part.Size + 7) / 8];
                if (db.GetPartValue("TimeClockDayLightSaving", "Enabled", 0, ref value))
                {
                    string valStr = cfg.GetNameFromValue("TimeClockDayLightSaving", "Enabled", value);
                    if (valStr == "1")
                    {
                        this.rdoEnableDST.Checked = true;
                    }
                    else
                    {
                        this.rdoDisableDST.Checked = true;
                    }
                }
            }

            // Disable the combobox if :1: Enable DST control is not available
            // OR :2: DST is disabled
            if (!cfg.CheckItemPartValidity("TimeClockDayLightSaving", "Mode") || this.rdoDisableDST.Checked == true)
            {
                this.cboDSTMode.Enabled = false;
            }
            else
            {
                this.cboDSTMode.Enabled = true;

                Dictionary<int, Value> values = cfg.GetPartValues("TimeClockDayLightSaving", "Mode", 0);

                // Remove all the previous items
                this.cboDSTMode.Items.Clear();
                foreach (int item in values.Keys)
                {
                    this.cboDSTMode.Items.Add(values[item].Name);
                }

                Part part = cfg.GetPart("TimeClockDayLightSaving", "Mode");
                byte[] value = new byte[(part.Size + 7) / 8];
                if(db.GetPartValue("TimeClockDayLightSaving", "Mode", 0, ref value))
                {
                    // Setting SelectedItem raises cboDSTMode_SelectedIndexChanged, which writes
                    // the mode back and refreshes the custom fields.
                    this.cboDSTMode.SelectedItem = cfg.GetNameFromValue("TimeClockDayLightSaving", "Mode", value);
                }
            }

            // Update the Custom Control Objects
            UpdateTimeclockDSTCustom();
        }

        /// <summary>
        /// Updates Daylight Savings Time combo boxes using the UpdateTimeclockDSTCustomSingleControl function
        /// </summary>
        private void UpdateTimeclockDSTCustom()
        {
            // StartMonth
            UpdateTimeclockDSTCustomSingleControl(CONFIG_STRING_DST_START_MONTH,
                                                  this.cboDSTStartMonth);

            // StartWeek
            UpdateTimeclockDSTCustomSingleControl(CONFIG_STRING_DST_START_WEEK,
                                                  this.cboDSTStartWeek);

            // StartDay
            UpdateTimeclockDSTCustomSingleControl(CONFIG_STRING_DST_START_DAY,
                                                  this.cboDSTStartDay);

            // EndMonth
            UpdateTimeclockDSTCustomSingleControl(CONFIG_STRING_DST_END_MONTH,
                                                  this.cboDSTEndMonth);

            // EndWeek
            UpdateTimeclockDSTCustomSingleControl(CONFIG_STRING_DST_END_WEEK,
                                                  this.cboDSTEndWeek);

            // EndDay
            UpdateTimeclockDSTCustomSingleControl(CONFIG_STRING_DST_END_DAY,
                                                  this.cboDSTEndDay);
            
            // ChangeTime
            UpdateTimeclockDSTCustomSingleControl(CONFIG_STRING_DST_CHANGE_TIME,
                                                  this.cboDSTChangeTime);
        }

        /// <summary>
        /// Update Daylight Savings Time <data_input> depending on the mode: USA 2007 or Other
        /// </summary>
        /// <param name="controlName"></param>
        /// <param name="controlComboBox"></param>
        private void UpdateTimeclockDSTCustomSingleControl(string controlName, ComboBox controlComboBox)
        {
            // If the control to update is not available or DST is
            // not enabled
            if (!cfg.CheckItemPartValidity("TimeClockDayLightSaving", controlName) || this.rdoDisableDST.Checked == true)
            {
                controlComboBox.Enabled = false;
            }
            else
            {
                // This finds the <part>, which gives us the default value
                Part part = cfg.GetPart("TimeClockDayLightSaving", controlName);

                // If a generic USA DST exists, use default, non-changeable values
                if (this.cboDSTMode.Text == "USA 2007")
                {
                    controlComboBox.Enabled = false;

                    string defaultValueStr = part.DefaultValue;
                    controlComboBox.SelectedItem = defaultValueStr;
                }

                // This occurrs if the Custom option is selected
                // and the default Generic USA DST Dates dont apply
                else if (this.cboDSTMode.Text == "Other")
                {
                    controlComboBox.Enabled = true;

                    byte[] value = new byte[(part.Size + 7) / 8];
                    if (db.GetPartValue("TimeClockDayLightSaving", controlName, 0, ref value))
                    {
                        controlComboBox.SelectedItem = cfg.GetNameFromValue("TimeClockDayLightSaving", controlName, value);
                    }
                }
                else
                {
                    controlComboBox.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Responds to a Timeclock :: Enable / Disable button change.. If buttons are disabled, set DST
        /// combo boxes to "disabled" state, otherwise set Enabled and set cboDSTMode index changed to simplify setting
        /// the values and update DST
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoDST_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for both radios when the choice moves, once for the one that
            // clears and once for the one that sets; each branch tests the current state, so the
            // write is the same either time.
            if (this.rdoDisableDST.Checked)
            {
                this.cboDSTMode.Enabled = false;
                this.cboDSTStartMonth.Enabled = false;
                this.cboDSTStartWeek.Enabled = false;
                this.cboDSTStartDay.Enabled = false;
                this.cboDSTEndMonth.Enabled = false;
                this.cboDSTEndWeek.Enabled = false;
                this.cboDSTEndDay.Enabled = false;
                this.cboDSTChangeTime.Enabled = false;

                string configStr = "0";
                byte[] value = cfg.GetValueFromName("TimeClockDayLightSaving", "Enabled", configStr);
                this.db.UpdatePart("TimeClockDayLightSaving", "Enabled", 0, value);
            }
            else if (this.rdoEnableDST.Checked)
            {
                this.cboDSTMode.Enabled = true;

                string configStr = "1";
                byte[] value = cfg.GetValueFromName("TimeClockDayLightSaving", "Enabled", configStr);
                this.db.UpdatePart("TimeClockDayLightSaving", "Enabled", 0, value);

                // Refills the mode list, which is empty when DST was off as the file opened, and
                // selects the stored mode; its index change saves it and updates the dates.
                UpdateTimeclockDST();
            }
        }

        /// <summary>
        /// occurrs when the Timeclock :: DST :: Mode is changed and setst he configuration appropriately
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboDSTMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The mode text must match a named value in the config; this also runs while DST is
            // being turned on.
            string configStr = this.cboDSTMode.Text;
            byte[] value = cfg.GetValueFromName("TimeClockDayLightSaving", "Mode", configStr);
            this.db.UpdatePart("TimeClockDayLightSaving", "Mode", 0, value);

            UpdateTimeclockDSTCustom();
        }

        /// <summary>
        /// Sets cfg parameter when Daylight Savings Time Start Month Changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboDSTStartMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            string configStr = this.cboDSTStartMonth.Text;
            byte[] value = cfg.GetValueFromName("TimeClockDayLightSaving", CONFIG_STRING_DST_START_MONTH, configStr);
            this.db.UpdatePart("TimeClockDayLightSaving", CONFIG_STRING_DST_START_MONTH, 0, value);
        }

        /// <summary>
        /// Sets cfg parameter when Daylight Savings Time Start Week Changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboDSTStartWeek_SelectedIndexChanged(object sender, EventArgs e)
        {
            string configStr = this.cboDSTStartWeek.Text;
            byte[] value = cfg.GetValueFromName("TimeClockDayLightSaving", CONFIG_STRING_DST_START_WEEK, configStr);
            this.db.UpdatePart("TimeClockDayLightSaving", CONFIG_STRING_DST_START_WEEK, 0, value);
        }

        /// <summary>
        /// Sets cfg parameter when Daylight Savings Time Start Day Changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboDSTStartDay_SelectedIndexChanged(object sender, EventArgs e)
        {
            string configStr = this.cboDSTStartDay.Text;
            byte[] value = cfg.GetValueFromName("TimeClockDayLightSaving", CONFIG_STRING_DST_START_DAY, configStr);
            this.db.UpdatePart("TimeClockDayLightSaving", CONFIG_STRING_DST_START_DAY, 0, value);
        }

        /// <summary>
        /// Sets cfg parameter when Daylight Savings Time End Month Changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboDSTEndMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            string configStr = this.cboDSTEndMonth.Text;
            byte[] value = cfg.GetValueFromName("TimeClockDayLightSaving", CONFIG_STRING_DST_END_MONTH, configStr);
            this.db.UpdatePart("TimeClockDayLightSaving", CONFIG_STRING_DST_END_MONTH, 0, value);
        }

        /// <summary>
        /// Sets cfg parameter when Daylight Savings Time End Week Changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboDSTEndWeek_SelectedIndexChanged(object sender, EventArgs e)
        {
            string configStr = this.cboDSTEndWeek.Text;
            byte[] value = cfg.GetValueFromName("TimeClockDayLightSaving", CONFIG_STRING_DST_END_WEEK, configStr);
            this.db.UpdatePart("TimeClockDayLightSaving", CONFIG_STRING_DST_END_WEEK, 0, value);
        }

        /// <summary>
        /// Sets cfg parameter when Daylight Savings Time End Day Changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboDSTEndDay_SelectedIndexChanged(object sender, EventArgs e)
        {
            string configStr = this.cboDSTEndDay.Text;
            byte[] value = cfg.GetValueFromName("TimeClockDayLightSaving", CONFIG_STRING_DST_END_DAY, configStr);
            this.db.UpdatePart("TimeClockDayLightSaving", CONFIG_STRING_DST_END_DAY, 0, value);
        }

        /// <summary>
        /// Sets cfg parameter when Daylight Savings Time Change Time Changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboDSTChangeTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            string configStr = this.cboDSTChangeTime.Text;
            byte[] value = cfg.GetValueFromName("TimeClockDayLightSaving", CONFIG_STRING_DST_CHANGE_TIME, configStr);
            this.db.UpdatePart("TimeClockDayLightSaving", CONFIG_STRING_DST_CHANGE_TIME, 0, value);
        }

        /// <summary>
        /// Populates Daylight Savings Time combo boxes using the PopulateTimeclockDSTSingleControl function
        /// </summary>
        private void PopulateTimeclockDST()
        {
            // StartMonth
            PopulateTimeclockDSTSingleControl(CONFIG_STRING_DST_START_MONTH,
                                              this.cboDSTStartMonth);

            // StartWeek
            PopulateTimeclockDSTSingleControl(CONFIG_STRING_DST_START_WEEK,
                                              this.cboDSTStartWeek);

            // StartDay
            PopulateTimeclockDSTSingleControl(CONFIG_STRING_DST_START_DAY,
                                              this.cboDSTStartDay);

            // EndMonth
            PopulateTimeclockDSTSingleControl(CONFIG_STRING_DST_END_MONTH,
                                              this.cboDSTEndMonth);

            // EndWeek
            PopulateTimeclockDSTSingleControl(CONFIG_STRING_DST_END_WEEK,
                                              this.cboDSTEndWeek);

            // EndDay
            PopulateTimeclockDSTSingleControl(CONFIG_STRING_DST_END_DAY,
                                              this.cboDSTEndDay);
            
            // ChangeTime
            PopulateTimeclockDSTSingleControl(CONFIG_STRING_DST_CHANGE_TIME,
                                              this.cboDSTChangeTime);
        }

        /// <summary>
        /// Populates Daylight Savings Time combo boxes from the cfg file
        /// </summary>
        /// <param name="controlName"></param>
        /// <param name="controlComboBox"></param>
        private void PopulateTimeclockDSTSingleControl(string controlName, ComboBox controlComboBox)
        {
            // A missing DST part is treated as a corrupt config: the message is shown and the
            // process exits, so the controls are never left half filled.
            if (cfg.CheckItemPartValidity("TimeClockDayLightSaving", controlName))
            {
                Dictionary<int, Value> values = cfg.GetPartValues("TimeClockDayLightSaving", controlName, 0);

                // Remove all the previous items
                controlComboBox.Items.Clear();
                foreach (int item in values.Keys)
                {
                    controlComboBox.Items.Add(values[item].Name);
                }
            }
            else
            {
                Log.WriteToLog(this.GetType().ToString(), "Error: Failed to load Daylight Savings - " + controlName);
                MessageBox.Show("ERROR: Problems have been detected with the file Config.cfg"+Environment.NewLine + Environment.NewLine +
                        "     - Failed to load Daylight Savings: " + controlName + Environment.NewLine + Environment.NewLine +
                        Environment.NewLine + "Please re-install the application to fix this error." + Environment.NewLine + Environment.NewLine +
                        Environment.NewLine + "The application cannot continue safely and must now exit."+Environment.NewLine,
                        "Error - Belridor GRAFIK Eye® QS Single Unit Programmer",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Exit ends the process at once, with no further form events or saves.
                Environment.Exit(1);
            }
        }
        #endregion
        
        #region UI Methods - Timeclock :: After Hours
        /// <summary>
        /// Updates the Timeclock After Hours Options, pulling from the cfg file and the state of the UI
        /// element Timeclock :: AH :: Enabled / Disabled
        /// </summary>
        private void UpdateTimeclockAH()
        {
            if (!cfg.CheckItemPartValidity("AfterHours", "Mode"))
            {
                this.rdoAHEnable.Enabled = false;
                this.rdoAHDisable.Enabled = false;
                this.rdoAHFollow.Enabled = false;
            }
            else
            {
                this.rdoAHEnable.Enabled = true;
                this.rdoAHDisable.Enabled = true;
                this.rdoAHFollow.Enabled = true;

                Part part = cfg.GetPart("AfterHours", "Mode");
                byte[] value = new byte[(part.Size + 7) / 8];
                if (db.GetPartValue("AfterHours", "Mode", 0, ref value))
                {
                    string valStr = cfg.GetNameFromValue("AfterHours", "Mode", value);
                    // Any stored name other than "Disabled" or "Enabled" is shown as Follow.
                    if (valStr == "Disabled")
                    {
                        this.rdoAHDisable.Checked = true;
                    }
                    else if (valStr == "Enabled")
                    {
                        this.rdoAHEnable.Checked = true;
                    }
                    else
                    {
                        this.rdoAHFollow.Checked = true;
                    }
                }
            }


            // The settings are refreshed after the radios are set, because each one is enabled
            // only when Enable is checked.
            UpdateTimeclockAHSettings();
        }


        /// <summary>
        /// Updates the Timeclock After Hours Options, pulling from the cfg file and the state of the UI
        /// element Timeclock :: AH :: Settings
        /// </summary>
        private void UpdateTimeclockAHSettings()
        {
            // Set the Delay to Flash options
            if (!cfg.CheckItemPartValidity("AfterHours", "DelayToFlash") || this.rdoAHEnable.Checked == false)
            {
                this.numDelayToFlash.Enabled = false;
            }
            else
            {
                this.numDelayToFlash.Enabled = true;
                // Set the default values
                Part part = cfg.GetPart("AfterHours", "DelayToFlash");
                // Minimum and maximum are set before Value, because a NumericUpDown throws when
                // Value falls outside its range.
                this.numDelayToFlash.Minimum = part.Minimum;
                this.numDelayToFlash.Maximum = part.Maximum;
                // Update the value from the database
                byte[] value = new byte[(part.Size + 7) / 8];
                if (db.GetPartValue("AfterHours", "DelayToFlash", 0, ref value))
                {
                    int val;
                    // A stored name that is not a number falls back to the part minimum, which the
                    // range just set always accepts.
                    if (!int.TryParse(cfg.GetNameFromValue("AfterHours", "DelayToFlash", value), out val))
                    {
                        val = part.Minimum;
                    }
                    this.numDelayToFlash.Value = val;
                }
            }


            // Set the Delay to Off options
            if (!cfg.CheckItemPartValidity("AfterHours", "DelayToOff") || this.rdoAHEnable.Checked == false)
            {
                this.numDelayToOff.Enabled = false;
            }
            else
            {
                this.numDelayToOff.Enabled = true;
                // Set the default values
                Part part = cfg.GetPart("AfterHours", "DelayToOff");
                this.numDelayToOff.Minimum = part.Minimum;
                this.numDelayToOff.Maximum = part.Maximum;
                // Update the value from the database
                byte[] value = new byte[(part.Size + 7) / 8];
                if (db.GetPartValue("AfterHours", "DelayToOff", 0, ref value))
                {
                    int val;
                    if (!int.TryParse(cfg.GetNameFromValue("AfterHours", "DelayToOff", value), out val))
                    {
                        val = part.Minimum;
                    }
                    this.numDelayToOff.Value = val;
                }
            }


            // Set the Flash Count options
            if (!cfg.CheckItemPartValidity("AfterHours", "FlashCount") || this.rdoAHEnable.Checked == false)
            {
                this.numFlashCount.Enabled = false;
            }
            else
            {
                this.numFlashCount.Enabled = true;
                // Set the default values
                Part part = cfg.GetPart("AfterHours", "FlashCount");
                this.numFlashCount.Minimum = part.Minimum;
                this.numFlashCount.Maximum = part.Maximum;
                // Update the value from the database
                byte[] value = new byte[(part.Size + 7) / 8];
                if (db.GetPartValue("AfterHours", "FlashCount", 0, ref value))
                {
                    int val;
                    if (!int.TryParse(cfg.GetNameFromValue("AfterHours", "FlashCount", value), out val))
                    {
                        val = part.Minimum;
                    }
                    this.numFlashCount.Value = val;
                }
            }


            // Set the After Hours Action options
            if (!cfg.CheckItemPartValidity("AfterHours", "Scene") || this.rdoAHEnable.Checked == false)
            {
                this.cboAhAction.Enabled = false;
            }
            else
            {
                this.cboAhAction.Enabled = true;
                Dictionary<int, Value> values = cfg.GetPartValues("AfterHours", "Scene", 0);

                // Remove all the previous items
                this.cboAhAction.Items.Clear();
                foreach (int item in values.Keys)
                {
                    this.cboAhAction.Items.Add(values[item].Name);
                }

                // Update the value from the database
                Part part = cfg.GetPart("AfterHours", "Scene");
                byte[] value = new byte[(part.Size + 7) / 8];
                if (db.GetPartValue("AfterHours", "Scene", 0, ref value))
                {
                    this.cboAhAction.SelectedItem = cfg.GetNameFromValue("AfterHours", "Scene", value);
                }
            }
        }


        /// <summary>
        /// Updates the UI element of the radio botton for After Hours Enable/Disable/Follow and writes the configuration away
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoAH_CheckedChanged(object sender, EventArgs e)
        {
            // If no radio is checked, the empty string is passed as the mode name.
            string configStr = "";
            if (this.rdoAHDisable.Checked)
            {
                this.numDelayToFlash.Enabled = false;
                this.numDelayToOff.Enabled = false;
                this.numFlashCount.Enabled = false;
                this.cboAhAction.Enabled = false;
                configStr = "Disabled";
            }
            else if (this.rdoAHEnable.Checked)
            {
                this.numDelayToFlash.Enabled = true;
                this.numDelayToOff.Enabled = true;
                this.numFlashCount.Enabled = true;
                this.cboAhAction.Enabled = true;
                configStr = "Enabled";
            }
            else if (this.rdoAHFollow.Checked)
            {
                this.numDelayToFlash.Enabled = false;
                this.numDelayToOff.Enabled = false;
                this.numFlashCount.Enabled = false;
                this.cboAhAction.Enabled = false;
                configStr = "Follow";
            }
            
            // The mode is written on every change, and the settings refresh then reloads the
            // values from the database with their limits.
            byte[] value = cfg.GetValueFromName("AfterHours", "Mode", configStr);
            this.db.UpdatePart("AfterHours", "Mode", 0, value);


            UpdateTimeclockAHSettings();
        }


        /// <summary>
        /// Updates the UI element of the "Delay to Flash" value for After Hours and writes the configuration away
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numDelayToFlash_ValueChanged(object sender, EventArgs e)
        {
            // Decimal's ToString yields a whole number here only while the control has no decimal
            // places, since the config looks the value up by name.
            string configStr = this.numDelayToFlash.Value.ToString();
            byte[] value = cfg.GetValueFromName("AfterHours", "DelayToFlash", configStr);
            this.db.UpdatePart("AfterHours", "DelayToFlash", 0, value);
        }


        /// <summary>
        /// Updates the UI element of the "Delay to Off"for After Hours and writes the configuration away
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numDelayToOff_ValueChanged(object sender, EventArgs e)
        {
            string configStr = this.numDelayToOff.Value.ToString();
            byte[] value = cfg.GetValueFromName("AfterHours", "DelayToOff", configStr);
            this.db.UpdatePart("AfterHours", "DelayToOff", 0, value);
        }


        /// <summary>
        /// Updates the UI element of the "Flash Count" value for After Hours and writes the configuration away
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numFlashCount_ValueChanged(object sender, EventArgs e)
        {
            string configStr = this.numFlashCount.Value.ToString();
            byte[] value = cfg.GetValueFromName("AfterHours", "FlashCount", configStr);
            this.db.UpdatePart("AfterHours", "FlashCount", 0, value);
        }


        /// <summary>
        /// Updates the UI element of the "Action" value for After Hours and writes the configuration away
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboAhAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            string configStr = this.cboAhAction.Text;
            byte[] value = cfg.GetValueFromName("AfterHours", "Scene", configStr);
            this.db.UpdatePart("AfterHours", "Scene", 0, value);
        }
        #endregion

        #region UI Methods - Timeclock :: Events

        /// <summary>
        /// Updates Timeclock events, pulling from cfg file and UI elements and writing data away to the internal database
        /// </summary>
        private void UpdateTimeclockEvents()
        {
            // There are 8 days (or groups) of 25 slots each. Every slot is loaded, including
            // disabled ones, so the database index n = i*25+j always maps to the same list
            // position. For example, day 2, slot 3 is record 53.
            events = new System.Collections.Generic.List<Event>[8];
            //get data for all the events from the database.
            byte[] value;
            for (int i = 0; i < 8; i++)
            {
                events[i] = new System.Collections.Generic.List<Event>();
                for (int j = 0; j < 25; j++)
                {
                    Part part;
                    bool isEnabled = false;
                    string type = "";
                    // This default remains in place when the time part is invalid or unreadable,
                    // so such an event gets the current time.
                    System.DateTime timeOfDay = System.DateTime.Now;
                    // An action of -1 means the part could not be read; real actions come from the
                    // first byte only.
                    int action = -1;
                    bool isLocal = true;

                    int n = i * 25 + j;

                    Event e;

                    if (cfg.CheckItemPartValidity("TimeClockEvents", "Enabled"))
                    {
                        part = cfg.GetPart("TimeClockEvents", "Enabled");
                        value = new byte[(part.Size + 7) / 8];
                        if (db.GetPartValue("TimeClockEvents", "Enabled", n, ref value))
                        {
                            string valStr = cfg.GetNameFromValue("TimeClockEvents", "Enabled", value);
                            if (valStr == "1")
                            {
                                isEnabled = true;
                            }
                            else
                            {
                                isEnabled = false;
                            }
                        }
                    }
                    if (cfg.CheckItemPartValidity("TimeClockEvents", "Type"))
                    {
                        part = cfg.GetPart("TimeClockEvents", "Type");
                        value = new byte[(part.Size + 7) / 8];
                        if (db.GetPartValue("TimeClockEvents", "Type", n, ref value))
                        {
                            type = cfg.GetNameFromValue("TimeClockEvents", "Type", value);
                        }
                    }

                    if (cfg.CheckItemPartValidity("TimeClockEvents", "MinutesFromMidnight"))
                    {
                        part = cfg.GetPart("TimeClockEvents", "MinutesFromMidnight");
                        value = new byte[(part.Size + 7) / 8];
                        if (db.GetPartValue("TimeClockEvents", "MinutesFromMidnight", n, ref value))
                        {
                            int minutesFromMidnight;
                            // Twelve bits make up the minute count: the low nibble of byte 0 is
                            // the high part and byte 1 is the low part. For example, bytes 0x02
                            // and 0x1C give (2<<8)+28 = 540, which is 09:00.
                            minutesFromMidnight = ((value[0] & 0xF) << 8) + value[1];


                            int hours = minutesFromMidnight / 60;
                            int minutes = minutesFromMidnight % 60;

                            // Only the hour and minute matter here, so the date is fixed. A count
                            // of 1440 or more would give an hour of 24 or higher, which DateTime
                            // rejects.
                            timeOfDay = new System.DateTime(2010, 1, 1, hours, minutes, 0);
                        }
                    }

                    if (cfg.CheckItemPartValidity("TimeClockEvents", "Action"))
                    {
                        part = cfg.GetPart("TimeClockEvents", "Action");
                        value = new byte[(part.Size + 7) / 8];
                        if (db.GetPartValue("TimeClockEvents", "Action", n, ref value))
                        {
                            action = value[0];
                        }
                    }

                    if (cfg.CheckItemPartValidity("TimeClockEvents", "LocalOrRemote"))
                    {
                        part = cfg.GetPart("TimeClockEvents", "LocalOrRemote");
                        value = new byte[(part.Size + 7) / 8];
                        if (db.GetPartValue("TimeClockEvents", "LocalOrRemote", n, ref value))
                        {
                            isLocal = (cfg.GetNameFromValue("TimeClockEvents", "LocalOrRemote", value) == "Local");
                        }
                    }

                    // Every field falls back to its default when its part is invalid in the
                    // config, so an Event is still added and each list always holds 25 entries.
                    e = new Event(isEnabled, type, timeOfDay, action, isLocal);
                    events[i].Add(e);
                }
            }
            //sort the events in each day in order from to midnight to the next midnight.
            SortAndWriteEventsToDatabase();          
        }
        #endregion
    }
}
