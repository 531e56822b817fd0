/*
 * Keeps the setup and time clock tabs of the main form in step with two shared objects. cfg says
 * which items and parts exist in the current configuration and converts between display names and
 * byte values; db holds the stored bytes. The Update methods go from cfg and db to the controls:
 * they enable or disable each control, fill its list and select the stored value. The event
 * handlers go the other way: they encode the chosen name with GetValueFromName, store it with
 * db.UpdatePart at index 0, and then refresh the controls that depend on it. Changing the firmware
 * or device type loads a new Config, converts db to it, replaces cfg and rebuilds the whole UI.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Drawing;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Text;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Win32;
using SUP;
using HolidayS;
using SignOffS;


namespace SUP
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Handles each setup item the same way. If cfg rejects the item, its control is disabled.
        /// Otherwise the list is refilled with cfg's value names and the value read from db is
        /// selected. The zone count is also locked while connected is true. If db.GetPartValue
        /// fails, the control keeps its current selection. When an assigned SelectedItem changes
        /// the index, WinForms raises the matching SelectedIndexChanged handler, which writes the
        /// value back to db.
        /// </summary>
        private void UpdateSetupControls()
        {
            if (!cfg.CheckItemValidity("NumberOfZones") || connected)
            {
                cboNumZones.Enabled = false;
            }
            else
            {
                cboNumZones.Enabled = true;
                Dictionary<int, Value> values = cfg.GetPartValues("NumberOfZones", "NumberOfZones", 0);
                cboNumZones.Items.Clear();
                foreach (int key in values.Keys)
                {
                    cboNumZones.Items.Add(values[key].Name);
                }

                Part prt = cfg.GetPart("NumberOfZones", "NumberOfZones");
                // The part's Size is rounded up to whole bytes, as for a bit count. A Size of 12
                // gives (12 + 7) / 8 = 2 bytes, and a Size of 8 gives 1.
                byte[] data = new byte[(prt.Size + 7) / 8];
                if (db.GetPartValue("NumberOfZones", "NumberOfZones", 0, ref data))
                {
                    // Only the first byte is read. A stored 0 is shown as the "6" item, and any
                    // other byte is shown as its decimal text, so 4 selects "4".
                    if (data[0] == 0)
                    {
                        cboNumZones.SelectedItem = "6";
                    }
                    else
                    {
                        cboNumZones.SelectedItem = data[0].ToString();
                    }
                }
            }

            // Unlike the zone count, the shade count stays editable while connected.
            if (!cfg.CheckItemValidity("NumberOfShades"))
            {
                cboNumShades.Enabled = false;
            }
            else
            {
                cboNumShades.Enabled = true;
                Dictionary<int, Value> values = cfg.GetPartValues("NumberOfShades", "NumberOfShades", 0);
                cboNumShades.Items.Clear();
                foreach (int key in values.Keys)
                {
                    cboNumShades.Items.Add(values[key].Name);
                }

                Part prt = cfg.GetPart("NumberOfShades", "NumberOfShades");
                byte[] data = new byte[(prt.Size + 7) / 8];
                if (db.GetPartValue("NumberOfShades", "NumberOfShades", 0, ref data))
                {
                    // The raw first byte is shown as decimal text, without going through
                    // GetNameFromValue.
                    cboNumShades.SelectedItem = data[0].ToString();
                }
            }

            if (!cfg.CheckItemValidity("Infrared"))
            {
                chkIR.Enabled = false;
            }
            else
            {
                chkIR.Enabled = true;
                Part prt = cfg.GetPart("Infrared", "Infrared");
                byte[] data = new byte[(prt.Size + 7) / 8];
                if (db.GetPartValue("Infrared", "Infrared", 0, ref data))
                {
                    // The box is checked only when cfg names the stored bytes exactly "1". Any
                    // other name unchecks it.
                    if (cfg.GetNameFromValue("Infrared", "Infrared", data) == "1")
                    {
                        chkIR.Checked = true;
                    }
                    else
                    {
                        chkIR.Checked = false;
                    }
                }
            }
            
            if (!cfg.CheckItemValidity("BackLight"))
            {
                chkBacklight.Enabled = false;
            }
            else
            {
                chkBacklight.Enabled = true;
                Part prt = cfg.GetPart("BackLight", "BackLight");
                byte[] data = new byte[(prt.Size + 7) / 8];
                if (db.GetPartValue("BackLight", "BackLight", 0, ref data))
                {
                    if (cfg.GetNameFromValue("BackLight", "BackLight", data) == "1")
                    {
                        chkBacklight.Checked = true;
                    }
                    else
                    {
                        chkBacklight.Checked = false;
                    }
                }
            }
            
            if (!cfg.CheckItemValidity("SaveMode"))
            {
                cboSaveMode.Enabled = false;
            }
            else
            {
                cboSaveMode.Enabled = true;
                Dictionary<int, Value> values = cfg.GetPartValues("SaveMode", "SaveMode", 0);
                cboSaveMode.Items.Clear();
                foreach (int key in values.Keys)
                {
                    cboSaveMode.Items.Add(values[key].Name);
                }

                Part prt = cfg.GetPart("SaveMode", "SaveMode");
                byte[] data = new byte[(prt.Size + 7) / 8];
                if (db.GetPartValue("SaveMode", "SaveMode", 0, ref data))
                {
                    // Here the stored bytes are turned back into the same display name that was
                    // added to the list, so the selection matches an item.
                    cboSaveMode.SelectedItem = cfg.GetNameFromValue("SaveMode", "SaveMode", data);
                }
            }
            
            if (!cfg.CheckItemValidity("WirelessMode"))
            {
                cboWirelessMode.Enabled = false;
            }
            else
            {
                cboWirelessMode.Enabled = true;
                Dictionary<int, Value> values = cfg.GetPartValues("WirelessMode", "WirelessMode", 0);
                cboWirelessMode.Items.Clear();
                foreach (int key in values.Keys)
                {
                    cboWirelessMode.Items.Add(values[key].Name);
                }

                Part prt = cfg.GetPart("WirelessMode", "WirelessMode");
                byte[] data = new byte[(prt.Size + 7) / 8];
                if (db.GetPartValue("WirelessMode", "WirelessMode", 0, ref data))
                {
                    cboWirelessMode.SelectedItem = cfg.GetNameFromValue("WirelessMode", "WirelessMode", data);
                }
            }
            
            if (!cfg.CheckItemValidity("CCIMode"))
            {
                cboCciMode.Enabled = false;
            }
            else
            {
                cboCciMode.Enabled = true;
                Dictionary<int, Value> values = cfg.GetPartValues("CCIMode", "CCIMode", 0);
                cboCciMode.Items.Clear();
                foreach (int key in values.Keys)
                {
                    cboCciMode.Items.Add(values[key].Name);
                }

                Part prt = cfg.GetPart("CCIMode", "CCIMode");
                byte[] data = new byte[(prt.Size + 7) / 8];
                if (db.GetPartValue("CCIMode", "CCIMode", 0, ref data))
                {
                    cboCciMode.SelectedItem = cfg.GetNameFromValue("CCIMode", "CCIMode", data);
                }
            }
            
            if (!cfg.CheckItemValidity("CCIType"))
            {
                cboCciType.Enabled = false;
            }
            else
            {
                cboCciType.Enabled = true;
                Dictionary<int, Value> values = cfg.GetPartValues("CCIType", "CCIType", 0);
                cboCciType.Items.Clear();
                foreach (int key in values.Keys)
                {
                    cboCciType.Items.Add(values[key].Name);
                }

                Part prt = cfg.GetPart("CCIType", "CCIType");
                byte[] data = new byte[(prt.Size + 7) / 8];
                if (db.GetPartValue("CCIType", "CCIType", 0, ref data))
                {
                    cboCciType.SelectedItem = cfg.GetNameFromValue("CCIType", "CCIType", data);
                }
            }

            // Only the button's enabled state follows SecurityLockout. The stored password is read
            // later, when the button is clicked.
            if (!cfg.CheckItemValidity("SecurityLockout"))
            {
                btnPassword.Enabled = false;
            }
            else
            {
                btnPassword.Enabled = true;
            }
        }

        /// <summary>
        /// Rebuilds the device type list from those configurations entries whose key equals version
        /// and which cfg.CheckConfiguration accepts. It then reselects the previous type if it is
        /// still listed; otherwise it selects the first entry.
        /// </summary>
        private void FilterDevTypes(string version)
        {
            // Captured before Items.Clear, which wipes the current selection.
            string previousDevType = "";

            if (cboDevType.SelectedItem != null)
            {
                previousDevType = cboDevType.SelectedItem.ToString();
            }

            cboDevType.Items.Clear();

            foreach (KeyValuePair<string, string> kvp in configurations)
            {
                if (version == kvp.Key && cfg.CheckConfiguration(kvp.Key, kvp.Value))
                {
                    cboDevType.Items.Add(kvp.Value);
                }
            }

            // Clearing left no selection, so either branch changes the index. That raises
            // cboDevType_SelectedIndexChanged, which reloads the configuration for the new
            // firmware and device type pair.
            if (cboDevType.Items.Contains(previousDevType))
            {
                cboDevType.SelectedItem = previousDevType;
            }
            else
            {
                cboDevType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// A firmware change refilters the device types. With no selection, the first firmware
        /// entry is used.
        /// </summary>
        private void cboFirmware_SelectedIndexChanged(object sender, EventArgs e)
        {
            string fw;

            if (cboFirmware.SelectedItem == null)
            {
                fw = cboFirmware.Items[0].ToString();
            }
            else
            {
                fw = cboFirmware.SelectedItem.ToString();
            }

            FilterDevTypes(fw);
        }

        /// <summary>
        /// Switches the program to the configuration for the chosen firmware and device type. A new
        /// Config is loaded from Config.cfg in the startup folder and asked to accept the pair. On
        /// failure the error is logged and shown, and cfg and db stay as they were. On success the
        /// firmware and system type are stored, db is converted, cfg is replaced, and the UI is
        /// rebuilt.
        /// </summary>
        private void cboDevType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string fw;
            string dt;
            // If either list has no selection, both values fall back to the first items of their
            // lists.
            if (cboFirmware.SelectedItem == null || cboDevType.SelectedItem == null)
            {
                fw = cboFirmware.Items[0].ToString();
                dt = cboDevType.Items[0].ToString();
            }
            else
            {
                fw = cboFirmware.SelectedItem.ToString();
                dt = cboDevType.SelectedItem.ToString();
            }

            // The wait cursor covers loading and conversion. It is restored on both the failure
            // return and the normal exit.
            Cursor previousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            Config newCfg = new Config();
            newCfg.LoadXML(Application.StartupPath + "\\Config.cfg");
            if (!newCfg.SetConfiguration(fw, dt))
            {
                Log.WriteToLog("Form1", "Error: Requested configuration not supported: ");
                MessageBox.Show("No configuration found with that particular firmware and device type");
                Cursor.Current = previousCursor;
                return;
            }

            // These bytes are encoded with the old cfg and stored before ConvertDatabase, because
            // cfg is only replaced by newCfg further down.
            string fwVersion = cboFirmware.Text;
            byte[] data = cfg.GetValueFromName("Firmware", "Firmware", fwVersion);
            db.UpdatePart("Firmware", "Firmware", 0, data);

            string dType = cboDevType.Text;
            data = cfg.GetValueFromName("SystemType", "SystemType", dType);
            db.UpdatePart("SystemType", "SystemType", 0, data);

            // ConvertDatabase needs both the old and the new configuration, so it must run before
            // cfg is overwritten.
            db.ConvertDatabase(cfg, newCfg);

            // InitializeUI and UpdateUI run after the swap, so every control is rebuilt from the
            // new configuration.
            cfg = newCfg;
            InitializeUI();
            UpdateUI();

            // The auto-conversion warning appears only for a change made in the form. During a
            // file load the flag is still read but nothing is shown.
            if (!FileLoadIsInProgress)
            {
                if (db.GetLoadTypesHaveBeenConverted())
                {
                    MessageBox.Show("Some load types have been automatically converted." + Environment.NewLine + Environment.NewLine +
                        "Please check your Low-End Trim and High-End Trim settings." + Environment.NewLine + Environment.NewLine +
                        Environment.NewLine + "Note: These are accessible from the Zones and Shades tab, Advanced section.",
                        "Warning: Load Type Auto-Conversion",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                //We are loading from a file, so these conversions happened ahead of time. Ignore warning.
            }

            // The flag is cleared whether or not the warning was shown, so the next configuration
            // change starts from false.
            db.SetLoadTypesHaveBeenConverted(false);
            Cursor.Current = previousCursor;
        }

        private void cboNumZones_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Throws if this fires with no selection. The same applies to the other combo handlers
            // that call SelectedItem.ToString(), except the CCI mode's.
            string numZones = cboNumZones.SelectedItem.ToString();
            // After the new count is stored, the zone, scene and sensor controls are rebuilt,
            // since they read the count from db.
            byte[] data = cfg.GetValueFromName("NumberOfZones", "NumberOfZones", numZones);
            db.UpdatePart("NumberOfZones", "NumberOfZones", 0, data);
            UpdateZoneControls();
            UpdateSceneControls();
            UpdateSensorControls();
        }

        private void cboNumShades_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shade count changes refresh zones and scenes but not sensors.
            string numShades = cboNumShades.SelectedItem.ToString();
            byte[] data = cfg.GetValueFromName("NumberOfShades", "NumberOfShades", numShades);
            db.UpdatePart("NumberOfShades", "NumberOfShades", 0, data);
            UpdateZoneControls();
            UpdateSceneControls();
        }

        private void chkIR_CheckedChanged(object sender, EventArgs e)
        {
            // One byte holding 1 or 0 is stored, whatever the part's Size. UpdateSetupControls
            // reads it back through GetNameFromValue and compares it with "1".
            byte[] data = new byte[1];

            if (chkIR.Checked)
            {
                data[0] = 1;
            }
            else
            {
                data[0] = 0;
            }

            db.UpdatePart("Infrared", "Infrared", 0, data);
        }
        
        private void chkBacklight_CheckedChanged(object sender, EventArgs e)
        {
            // The same single-byte 1 or 0 encoding as infrared, read back the same way.
            byte[] data = new byte[1];

            if (chkBacklight.Checked)
            {
                data[0] = 1;
            }
            else
            {
                data[0] = 0;
            }

            db.UpdatePart("BackLight", "BackLight", 0, data);
        }

        private void cboSaveMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores only the mode. No other control depends on it here.
            string saveMode = cboSaveMode.SelectedItem.ToString();
            byte[] data = cfg.GetValueFromName("SaveMode", "SaveMode", saveMode);
            db.UpdatePart("SaveMode", "SaveMode", 0, data);
        }

        private void cboWirelessMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            string wirelessMode = cboWirelessMode.SelectedItem.ToString();
            byte[] data = cfg.GetValueFromName("WirelessMode", "WirelessMode", wirelessMode);
            db.UpdatePart("WirelessMode", "WirelessMode", 0, data);
        }

        private void cboCciMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // FilterCciModes clears the selection before it removes "Emergency".
            if (cboCciMode.SelectedItem == null) return;
            // Runs both when the user picks a mode and when the code assigns SelectedItem, for
            // example in FilterCciModes and cboCciType_SelectedIndexChanged.
            string cciMode = cboCciMode.SelectedItem.ToString();
            byte[] data = cfg.GetValueFromName("CCIMode", "CCIMode", cciMode);
            db.UpdatePart("CCIMode", "CCIMode", 0, data);
        }

        /// <summary>
        /// Adjusts the mode list to the CCI type. "Momentary" removes "Emergency". "Maintained"
        /// inserts it at position 5 unless it is already there or the device type is "QS
        /// Timeclock". Any other type returns without touching the list or the selection.
        /// Afterwards the previous mode is reselected if it is still listed; otherwise the CCIMode
        /// part's DefaultValue is assigned.
        /// </summary>
        private void FilterCciModes(string cciType)
        {
            string previousMode = "";

            if (cboCciMode.SelectedItem != null)
            {
                previousMode = cboCciMode.SelectedItem.ToString();
            }

            if (cciType == "Momentary")
            {
                // Mono's ComboBox moves a later selection onto "Emergency" while removing it;
                // with no selection, the reselection below is a real change and stores the mode.
                cboCciMode.SelectedIndex = -1;
                cboCciMode.Items.Remove("Emergency");
            }
            else if (cciType == "Maintained")
            {
                if (!cboCciMode.Items.Contains("Emergency") && (string)cboDevType.SelectedItem != "QS Timeclock")
                {
                    // Inserting at index 5 needs at least five items to be in the list at this
                    // point.
                    cboCciMode.Items.Insert(5, "Emergency");
                }
            }
            else
            {
                return;
            }

            // For example, "Emergency" followed by a switch to Momentary is no longer listed, so
            // the part's DefaultValue is selected instead.
            if (cboCciMode.Items.Contains(previousMode))
            {
                cboCciMode.SelectedItem = previousMode;
            }
            else
            {
                Part prt = cfg.GetPart("CCIMode", "CCIMode");
                cboCciMode.SelectedItem = prt.DefaultValue;
            }
        }

        /// <summary>
        /// Filters the modes first, so any mode reselection happens before the type is written. The
        /// type is then stored in db.
        /// </summary>
        private void cboCciType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string cciType;

            if (cboCciType.SelectedItem == null)
            {
                cciType = cboCciType.Items[0].ToString();
            }
            else
            {
                cciType = cboCciType.SelectedItem.ToString();
            }

            FilterCciModes(cciType);

            string selectedCciType = cboCciType.SelectedItem.ToString();
            byte[] data = cfg.GetValueFromName("CCIType", "CCIType", selectedCciType);
            db.UpdatePart("CCIType", "CCIType", 0, data);

            // Selecting item 0 and then "Occupancy" again changes the index twice. As a result
            // cboCciMode_SelectedIndexChanged runs and stores Occupancy after the new type. If
            // item 0 is itself Occupancy, no change and no event occur.
            if (cboCciMode.SelectedItem != null && cboCciMode.SelectedItem.ToString() == "Occupancy")
            {
                string selectedCciMode = cboCciMode.SelectedItem.ToString();
                cboCciMode.SelectedItem = cboCciMode.Items[0];
                cboCciMode.SelectedItem = selectedCciMode;
            }
        }

        /// <summary>
        /// Reads the stored password and opens the Password dialog with it. Changes come back
        /// through SavePasswordCallback, not through a return value. If the read fails, the dialog
        /// starts with an empty string.
        /// </summary>
        private void btnPassword_Click(object sender, EventArgs e)
        {
            string password = "";

            Part prt = cfg.GetPart("SecurityLockout", "Password");
            byte[] data = new byte[(prt.Size + 7) / 8];
            if (db.GetPartValue("SecurityLockout", "Password", 0, ref data))
            {
                // The bytes are decoded as code page 1252 and cut at the first NUL, so trailing
                // padding is dropped. For example, the bytes for "ab" followed by zeros give "ab".
                string pw = System.Text.Encoding.GetEncoding(1252).GetString(data);
                int i = pw.IndexOf('\0');
                if (i != -1)
                {
                    pw = pw.Substring(0, i);
                }
                password = pw;
            }


            Password pwDlg = new Password(password, new SavePasswordCallback(SavePasswordCallback));
            // The dialog is placed 100 pixels right of and below the form's corner. ShowDialog
            // blocks until the dialog closes, and the dialog is then disposed.
            pwDlg.Left = this.Left + 100;
            pwDlg.Top = this.Top + 100;
            pwDlg.ShowDialog();
            pwDlg.Dispose();
        }

        /// <summary>
        /// Called by the Password dialog. It stores the password with cfg's encoding and the
        /// Enabled flag as a single byte, 1 or 0. It then reruns UpdateSetupControls so the setup
        /// tab reflects the change.
        /// </summary>
        private void SavePasswordCallback(bool enabled, string password)
        {
            byte[] data = cfg.GetValueFromName("SecurityLockout", "Password", password);
            db.UpdatePart("SecurityLockout", "Password", 0, data);

            data = new byte[1];
            if (enabled)
            {
                data[0] = 1;
            }
            else
            {
                data[0] = 0;
            }

            db.UpdatePart("SecurityLockout", "Enabled", 0, data);
            UpdateSetupControls();
        }

        /// <summary>
        /// Builds the grid columns: eight text columns in dataEventsSunday, Sunday to Saturday and
        /// then Holiday, and one date column in dataHolidays. Both grids' columns are cleared
        /// first, so calling this again rebuilds the columns instead of adding duplicates.
        /// updatingTimeclock is raised for the duration.
        /// </summary>
        public void InitializeTimeclock()
        {
            updatingTimeclock = true;
            dataEventsSunday.Columns.Clear();
            dataHolidays.Columns.Clear();
            dataHolidays.RowHeadersWidth = 4;

            // Add the columns to the data grid view
            // Event Names
            DataGridViewTextBoxColumn v = new DataGridViewTextBoxColumn();
            v.Name = "SundaySchedule";
            v.HeaderText = "Sunday";
            v.HeaderCell.Style.Font = new Font("Microsoft Sans Serif", 8.25f);

            v.ToolTipText = "Right click to add/delete an event on Sunday";
            // Each day column is made not sortable, so clicking a header keeps the rows in
            // schedule order.
            v.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataEventsSunday.Columns.Add(v);

            v = new DataGridViewTextBoxColumn();
            v.Name = "MondaySchedule";
            v.HeaderText = "Monday";
            v.HeaderCell.Style.Font = new Font("Microsoft Sans Serif", 8.25f);
            v.ToolTipText = "Right click to add/delete an event on Monday";
            v.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataEventsSunday.Columns.Add(v);

            v = new DataGridViewTextBoxColumn();
            v.Name = "TuesdaySchedule";
            v.HeaderText = "Tuesday";
            v.HeaderCell.Style.Font = new Font("Microsoft Sans Serif", 8.25f);
            v.ToolTipText = "Right click to add/delete an event on Tuesday";
            v.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataEventsSunday.Columns.Add(v);

            v = new DataGridViewTextBoxColumn();
            v.Name = "WednesdaySchedule";
            v.HeaderText = "Wednesday";
            v.HeaderCell.Style.Font = new Font("Microsoft Sans Serif", 8.25f);
            v.ToolTipText = "Right click to add/delete an event on Wednesday";
            v.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataEventsSunday.Columns.Add(v);

            v = new DataGridViewTextBoxColumn();
            v.Name = "ThursdaySchedule";
            v.HeaderText = "Thursday";
            v.HeaderCell.Style.Font = new Font("Microsoft Sans Serif", 8.25f);
            v.ToolTipText = "Right click to add/delete an event on Thursday";
            v.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataEventsSunday.Columns.Add(v);

            v = new DataGridViewTextBoxColumn();
            v.Name = "FridaySchedule";
            v.HeaderText = "Friday";
            v.HeaderCell.Style.Font = new Font("Microsoft Sans Serif", 8.25f);
            v.ToolTipText = "Right click to add/delete an event on Friday";

            v.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataEventsSunday.Columns.Add(v);

            v = new DataGridViewTextBoxColumn();
            v.Name = "SaturdaySchedule";
            v.HeaderText = "Saturday";
            v.HeaderCell.Style.Font = new Font("Microsoft Sans Serif", 8.25f);
            v.ToolTipText = "Right click to add/delete an event on Saturday";
            v.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataEventsSunday.Columns.Add(v);

            v = new DataGridViewTextBoxColumn();
            v.Name = "HolidaySchedule";
            v.HeaderText = "Holiday";
            v.HeaderCell.Style.Font = new Font("Microsoft Sans Serif", 8.25f);
            v.ToolTipText = "Right click to add/delete an event on a Holiday";
            v.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataEventsSunday.Columns.Add(v);

           
            // Date
            CalendarColumn dateColumn = new CalendarColumn();
            dateColumn.Name = "Date";
            dateColumn.HeaderText = "Date";
            // Programmatic sort mode lets code sort by date while header clicks do nothing on
            // their own.
            dateColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            dateColumn.Width = 114;
            dataHolidays.Columns.Add(dateColumn);
            // Set after the column is added, this replaces the 114 above with the grid's display
            // width minus 7. A display width of 121 gives 114.
            dataHolidays.Columns["Date"].Width = dataHolidays.DisplayRectangle.Width - 7;

            updatingTimeclock = false;
        }

        /// <summary>
        /// Refreshes the whole time clock tab from db with updatingTimeclock raised. The order
        /// matters: the location radio is set from the stored country before
        /// UpdateTimeclockLocation, which uses the radios to decide which controls to enable. Then
        /// daylight saving, astronomic settings, events and holidays are refreshed.
        /// </summary>
        public void UpdateTimeclock()
        {
            updatingTimeclock = true;

            // Time format
            byte[] data;
            Part prt;
            string timeFormat;

            if (!cfg.CheckItemPartValidity("TimeClockSetting", "TimeFormat"))
            {
                rdo12Hr.Enabled = false;
                rdo24Hr.Enabled = false;
            }
            else
            {
                rdo12Hr.Enabled = true;
                rdo24Hr.Enabled = true;

                prt = cfg.GetPart("TimeClockSetting", "TimeFormat");
                data = new byte[(prt.Size + 7) / 8];
                if (db.GetPartValue("TimeClockSetting", "TimeFormat", 0, ref data))
                {
                    timeFormat = cfg.GetNameFromValue("TimeClockSetting", "TimeFormat", data);
                    // The stored name is matched by substring, so "12 Hr" selects the 12-hour
                    // button. If the name contains neither "12" nor "24", neither button is
                    // changed.
                    if (timeFormat.Contains("12"))
                    {
                        rdo12Hr.Checked = true;
                    }
                    else if (timeFormat.Contains("24"))
                    {
                        rdo24Hr.Checked = true;
                    }
                }
            }

            #region location

            prt = cfg.GetPart("TimeClockLocation", "Country");
            data = new byte[(prt.Size + 7) / 8];
            if (db.GetPartValue("TimeClockLocation", "Country", 0, ref data))
            {
                // A stored country of "USER DEFINED" marks latitude/longitude mode. Any other
                // country selects country, state and city mode.
                if (cfg.GetNameFromValue("TimeClockLocation", "Country", data) == "USER DEFINED")
                {
                    rdoLatLong.Checked = true;
                }
                else
                {
                    rdoCountryStateCity.Checked = true;
                }
            }

            UpdateTimeclockLocation();

            UpdateTimeclockDST();

            UpdateTimeclockAH();

            UpdateTimeclockEvents();

            UpdateTimeclockHolidays();
            #endregion
            updatingTimeclock = false;
        }

        private void rdoTimeFormat_CheckedChanged(object sender, EventArgs e)
        {
            // If neither radio is checked, the empty array is what gets stored.
            byte[] data = new byte[0];

            if (rdo12Hr.Checked)
            {
                data = cfg.GetValueFromName("TimeClockSetting", "TimeFormat", "12 Hr");
            }
            else if (rdo24Hr.Checked)
            {
                data = cfg.GetValueFromName("TimeClockSetting", "TimeFormat", "24 Hr");
            }

            db.UpdatePart("TimeClockSetting", "TimeFormat", 0, data);
            // Events are redrawn because their displayed times depend on the format.
            UpdateTimeclockEvents();
        }

        /// <summary>
        /// Refreshes the location controls from db. City, state and country are enabled only in
        /// country mode. Latitude, longitude and time zone are enabled only in latitude/longitude
        /// mode. "USER DEFINED" is kept out of the city, state and country lists.
        /// </summary>
        private void UpdateTimeclockLocation()
        {
            // City
            byte[] data;
            Part prt;
            if (!cfg.CheckItemPartValidity("TimeClockLocation", "City") || !rdoCountryStateCity.Checked)
            {
                cboCity.Enabled = false;
            }
            else
            {
                cboCity.Enabled = true;

                Dictionary<int, Value> values = cfg.GetPartValues("TimeClockLocation", "City", 0);

                cboCity.Items.Clear();

                foreach (int key in values.Keys)
                {
                    if (values[key].Name != "USER DEFINED")
                    {
                        cboCity.Items.Add(values[key].Name);
                    }
                }

                prt = cfg.GetPart("TimeClockLocation", "City");
                data = new byte[(prt.Size + 7) / 8];
                if (db.GetPartValue("TimeClockLocation", "City", 0, ref data))
                {
                    cboCity.SelectedItem = cfg.GetNameFromValue("TimeClockLocation", "City", data);
                }
            }

            // State
            prt = cfg.GetPart("TimeClockLocation", "Country");
            data = new byte[(prt.Size + 7) / 8];

            // The country is read even when the country controls are disabled, because the state
            // rule below applies in both modes.
            db.GetPartValue("TimeClockLocation", "Country", 0, ref data);
            string currentCountry = cfg.GetNameFromValue("TimeClockLocation", "Country", data);

            // If there are no states in the country, change the state to USER DEFINED in the DB
            if (!doesCountryHaveStates(currentCountry))
            {
                prt = cfg.GetPart("TimeClockLocation", "State");
                data = new byte[(prt.Size + 7) / 8];
                data = cfg.GetValueFromName("TimeClockLocation", "State", "USER DEFINED");
                db.UpdatePart("TimeClockLocation", "State", 0, data);
            }

            if (!cfg.CheckItemPartValidity("TimeClockLocation", "State") || !rdoCountryStateCity.Checked)
            {
                cboState.Enabled = false;
            }
            else
            {
                cboState.Enabled = true;

                Dictionary<int, Value> values = cfg.GetPartValues("TimeClockLocation", "State", 0);

                cboState.Items.Clear();

                foreach (int key in values.Keys)
                {
                    if (values[key].Name != "USER DEFINED")
                    {
                        cboState.Items.Add(values[key].Name);
                    }
                }

                prt = cfg.GetPart("TimeClockLocation", "State");
                data = new byte[(prt.Size + 7) / 8];
                if (db.GetPartValue("TimeClockLocation", "State", 0, ref data))
                {
                    cboState.SelectedItem = cfg.GetNameFromValue("TimeClockLocation", "State", data);
                }
            }

            // Country
            if (!cfg.CheckItemPartValidity("TimeClockLocation", "Country") || !rdoCountryStateCity.Checked)
            {
                cboCountry.Enabled = false;
            }
            else
            {
                cboCountry.Enabled = true;

                Dictionary<int, Value> values = cfg.GetPartValues("TimeClockLocation", "Country", 0);

                // Captured before the list is cleared. When db holds "USER DEFINED", which is not
                // a list item, the earlier text is reselected instead.
                string prevCountry = cboCountry.Text;

                cboCountry.Items.Clear();

                foreach (int key in values.Keys)
                {
                    if (values[key].Name != "USER DEFINED")
                    {
                        cboCountry.Items.Add(values[key].Name);
                    }
                }

                prt = cfg.GetPart("TimeClockLocation", "Country");
                data = new byte[(prt.Size + 7) / 8];
                if (db.GetPartValue("TimeClockLocation", "Country", 0, ref data))
                {
                    string country = cfg.GetNameFromValue("TimeClockLocation", "Country", data);
                    if (country != "USER DEFINED")
                    {
                        cboCountry.SelectedItem = country;
                    }
                    else
                    {
                        cboCountry.SelectedItem = prevCountry;
                    }
                }
            }

            // Latitude
            if (!cfg.CheckItemPartValidity("TimeClockLocation", "Latitude") || !rdoLatLong.Checked)
            {
                txtLatitude.Enabled = false;
            }
            else
            {
                txtLatitude.Enabled = true;

                cboNS.Items.Clear();
                cboNS.Items.Add("N");
                cboNS.Items.Add("S");

                prt = cfg.GetPart("TimeClockLocation", "Latitude");
                data = new byte[(prt.Size + 7) / 8];
                if (db.GetPartValue("TimeClockLocation", "Latitude", 0, ref data))
                {
                    string latSent = cfg.GetNameFromValue("TimeClockLocation", "Latitude", data);
                    decimal tempLat;
                    if (!decimal.TryParse(latSent, out tempLat))
                    {
                        tempLat = 0;
                    }

                    // The stored name is parsed as a decimal and shown as a magnitude in tenths.
                    // "-423" becomes "42.3" with "S", and "425" becomes "42.5" with "N". Text that
                    // cannot be parsed counts as 0.
                    txtLatitude.Text = Math.Abs(tempLat / 10m).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
                    // Any value below 0.1, including 0, shows "S". Only a stored 1 or more, that
                    // is 0.1 degrees and up, shows "N".
                    if (tempLat < 0.1m)
                    {
                        cboNS.SelectedItem = "S";
                    }
                    else
                    {
                        cboNS.SelectedItem = "N";
                    }
                }
            }

            // Longitude
            if (!cfg.CheckItemPartValidity("TimeClockLocation", "Longitude") || !rdoLatLong.Checked)
            {
                txtLongitude.Enabled = false;
            }
            else
            {
                txtLongitude.Enabled = true;

                cboEW.Items.Clear();
                cboEW.Items.Add("E");
                cboEW.Items.Add("W");

                prt = cfg.GetPart("TimeClockLocation", "Longitude");
                data = new byte[(prt.Size + 7) / 8];
                if (db.GetPartValue("TimeClockLocation", "Longitude", 0, ref data))
                {
                    string lonSent = cfg.GetNameFromValue("TimeClockLocation", "Longitude", data);
                    decimal tempLon;
                    if (!decimal.TryParse(lonSent, out tempLon))
                    {
                        tempLon = 0;
                    }

                    txtLongitude.Text = Math.Abs(tempLon / 10m).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
                    // Same as latitude, in tenths: a value below 0.1, including 0, shows "W", and
                    // 0.1 or more shows "E".
                    if (tempLon < 0.1m)
                    {
                        cboEW.SelectedItem = "W";
                    }
                    else
                    {
                        cboEW.SelectedItem = "E";
                    }
                }
            }

            // Time Zone
            if (!cfg.CheckItemPartValidity("TimeClockLocation", "TimeZone") || !rdoLatLong.Checked)
            {
                cboTimeZone.Enabled = false;
            }
            else
            {
                cboTimeZone.Enabled = true;

                // Unlike city, state and country, the time zone list keeps every name cfg gives.
                Dictionary<int, Value> values = cfg.GetPartValues("TimeClockLocation", "TimeZone", 0);

                cboTimeZone.Items.Clear();

                foreach (int key in values.Keys)
                {
                    cboTimeZone.Items.Add(values[key].Name);
                }

                prt = cfg.GetPart("TimeClockLocation", "TimeZone");
                data = new byte[(prt.Size + 7) / 8];
                if (db.GetPartValue("TimeClockLocation", "TimeZone", 0, ref data))
                {
                    cboTimeZone.SelectedItem = cfg.GetNameFromValue("TimeClockLocation", "TimeZone", data);
                }
            }
        }

        /// <summary>
        /// Switches which group of location controls can be edited. Choosing latitude/longitude
        /// also stores "USER DEFINED" as the country before the refresh, so UpdateTimeclockLocation
        /// and the state rule both see it. Switching back to country mode stores nothing here; the
        /// country is written when cboCountry_SelectedIndexChanged fires.
        /// </summary>
        private void rdoLocation_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoCountryStateCity.Checked)
            {
                cboCountry.Enabled = true;
                cboState.Enabled = true;
                cboCity.Enabled = true;

                txtLatitude.Enabled = false;

                txtLongitude.Enabled = false;

                cboEW.Enabled = false;
                cboNS.Enabled = false;
                cboTimeZone.Enabled = false;
            }
            else
            {
                cboCountry.Enabled = false;
                cboState.Enabled = false;
                cboCity.Enabled = false;

                txtLatitude.Enabled = true;

                txtLongitude.Enabled = true;

                cboEW.Enabled = true;
                cboNS.Enabled = true;
                cboTimeZone.Enabled = true;

                // Update the country to be USER_DEFINED
                byte[] data = cfg.GetValueFromName("TimeClockLocation", "Country", "USER DEFINED");
                db.UpdatePart("TimeClockLocation", "Country", 0, data);
            }

            UpdateTimeclockLocation();
        }

        private void cboCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the chosen country, then calls FilterStates.
            string country = cboCountry.SelectedItem.ToString();
            byte[] data = cfg.GetValueFromName("TimeClockLocation", "Country", country);
            db.UpdatePart("TimeClockLocation", "Country", 0, data);
            FilterStates();
        }

        /// <summary>
        /// Loads the country file and looks for a state named "USER DEFINED" under the given
        /// country. It returns true when no such state exists, and false when one is found. It also
        /// returns false if the file cannot be read; in that case it logs, shows a message and
        /// clears the state and city lists.
        /// </summary>
        private bool doesCountryHaveStates(string country)
        {

            XmlReader reader = null;
            XmlDocument countryDoc;
            try
            {
                string version = cfg.GetVersion();
                // Compares characters of the version string by character code. A version whose
                // second character is above '5' uses country_new.xml. So does one whose second
                // character is '5' and whose fourth is '5' or higher. Any other version uses
                // country.xml.
                if ((version[1] == '5' && version[3] >= '5') || version[1] > '5')
                {
                    reader = XmlReader.Create(Application.StartupPath + "\\country_new.xml");
                }
                else
                {
                    reader = XmlReader.Create(Application.StartupPath + "\\country.xml");
                }

                countryDoc = new XmlDocument();
                countryDoc.Load(reader);
            }
            catch
            {
                Log.WriteToLog(this.GetType().ToString(), "Error: Failed to read country.xml");
                MessageBox.Show("Error: Failed to read country.xml");
                cboState.Items.Clear();
                cboCity.Items.Clear();
                return false;
            }
            finally
            {
                // The reader is closed on both success and failure. The loaded XmlDocument is
                // already in memory, so closing it does not affect the lookup.
                if (reader != null)
                {
                    reader.Close();
                }
            }

            // The country is wrapped in double quotes when it contains an apostrophe and in single
            // quotes otherwise, so the name stays one XPath string literal.
            string quote = (country != null && country.Contains("'")) ? "\"" : "'";
            string xpath = "/countries/country[@CountryName=" + quote + country + quote + "]/state[@StateName='" + "USER DEFINED" + "']";
            XmlNode userDefinedState = countryDoc.SelectSingleNode(xpath);

            if (userDefinedState == null)
            {
                return true;
            }

            return false;
        }
    }

}
