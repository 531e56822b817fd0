/*
 * Dialog that copies the user-selected configuration items between the Database and the connected
 * Device, one occurrence of each item at a time. Both transfer buttons first add up the bytes of
 * every selected, uploadable item to scale the progress bar. They then loop over cfg's items and
 * call Application.DoEvents after each occurrence, which lets a Cancel click set the static flag
 * that the loops poll. A read fills db through UpdateEntry and hands it to readCallback. A write
 * pulls each item from db and pushes it to dev, calling writeCallback when it finishes, fails or
 * is cancelled. GetItemsToTransfer turns the checkboxes into the item keys that both loops filter
 * on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace SUP
{
    public partial class Transfer : Form
    {

        /// <summary>
        /// Static, so every Transfer instance shares it. Each transfer resets it to false before
        /// its loop, btnCancelTransfer_Click sets it, and the loops check it once per occurrence.
        /// </summary>
        private static bool transferIsCanceled = false;

        private Database db;
        private Device dev;
        private Config cfg;

        private ReadFromDeviceCallback readCallback;
        private WriteToDeviceCallback writeCallback;

        /// <summary>
        /// Leaves db, dev, cfg and both callbacks null, yet the click handlers dereference all of
        /// them, so transfers need the five-argument constructor.
        /// </summary>
        public Transfer()
        {

            db = null;
            dev = null;
            cfg = null;

            InitializeComponent();

        } // == method ==

        /// <summary>
        /// Keeps the caller's objects by reference, so the reads done through db.UpdateEntry change
        /// the caller's Database instance.
        /// </summary>
        public Transfer(Database newDb, Device newDev, Config newCfg, ReadFromDeviceCallback newReadCallback, WriteToDeviceCallback newWriteCallback)
        {

            db = newDb;
            dev = newDev;
            cfg = newCfg;

            readCallback = newReadCallback;
            writeCallback = newWriteCallback;

            InitializeComponent();  

        } // == method ==

        private void btnRead_Click(object sender, EventArgs e)
        {

            string promptMsg = "This will overwrite your current configuration in the Single Unit Programmer application." + Environment.NewLine
                  + Environment.NewLine + "Any unsaved changes will be lost." + Environment.NewLine + Environment.NewLine
                  + "Are you sure you want to read from the device?";

            DialogResult result = MessageBox.Show(promptMsg, "Warning - Read From Device",
               MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3);

            // Only an explicit Yes continues; No, Cancel (the default button) or closing the box
            // leaves everything untouched.
            if (result != DialogResult.Yes)
                return;

            // The controls are disabled because DoEvents inside the loop processes clicks, which
            // could otherwise start a second transfer or change the selection mid-run.
            btnRead.Enabled = false;
            btnWrite.Enabled = false;
            chkSetup.Enabled = false;
            chkZones.Enabled = false;
            chkScenes.Enabled = false;
            chkTimeclock.Enabled = false;
            chkSensors.Enabled = false;

            btnCancelTransfer.Enabled = true;
            grpProgress.Text = "Reading from device...";

            int totalBytes = 0;

            Dictionary<string, Item> configItems = cfg.GetAllItems();
            List<string> itemsToTransfer = GetItemsToTransfer();

            // An item with Size 4 and Occurances 3 adds 12, matching the 12 that the loop below
            // adds to progressBar.Value for it.
            foreach (KeyValuePair<string, Item> spot in configItems)
            {

                if (itemsToTransfer.Contains(spot.Key) && spot.Value.Uploadable)
                {
                    totalBytes += spot.Value.Size * spot.Value.Occurances;
                }

            } // foreach

            progressBar.Maximum = totalBytes;
            progressBar.Value = 0;

            transferIsCanceled = false;

            foreach (KeyValuePair<string, Item> spot in configItems)
            {

                // The array is allocated before the selection check, so items that are skipped
                // still get one.
                byte[,] returnData = new byte[spot.Value.Occurances, spot.Value.Size];

                // Here we loop through each spot in the config, and ONLY read the ones we selected
                if (!itemsToTransfer.Contains(spot.Key) || !spot.Value.Uploadable)
                    continue;


                byte[] buffer = new byte[spot.Value.Size];
                        
                for (int i = 0; i < spot.Value.Occurances; ++i)
                {

                    // Cancel only takes effect here, between occurrences. Items that were already
                    // completed remain updated in db, but readCallback is not called.
                    if (transferIsCanceled)
                    {

                        btnRead.Enabled = true;
                        btnWrite.Enabled = true;
                        chkSetup.Enabled = true;
                        chkZones.Enabled = true;
                        chkScenes.Enabled = true;
                        chkTimeclock.Enabled = true;
                        chkSensors.Enabled = true;
                    
                        btnCancelTransfer.Enabled = false;
                        grpProgress.Text = "Progress";
                        progressBar.Value = 0;
                        Application.DoEvents();

                        return;
                    } // if

                    DeviceResult readResult = dev.ReadItemOccurance(spot.Value, i, ref buffer);

                    // Returns with the dialog still open. Entries for items that were read earlier
                    // are already in db, and readCallback is not called.
                    if (readResult != DeviceResult.Success)
                    {

                        grpProgress.Text = "Transfer failed.";

                        btnCancelTransfer.Enabled = false;

                        MessageBox.Show("Error reading from device. Could not read " + spot.Key + "(" + i.ToString() + ")");
                        Log.WriteToLog(this.GetType().ToString(), "Error: Could not read " + spot.Key + "(" + i.ToString() + ")" + Environment.NewLine);

                        return;
                    } // if

                    // Copies the occurrence into row i, because buffer is reused for every
                    // occurrence of this item.
                    for (int j = 0; j < spot.Value.Size; ++j)
                    {
                        returnData[i, j] = buffer[j];
                    } // for

                    progressBar.Value += spot.Value.Size;
                    Application.DoEvents();

                } // for

                // The database entry is replaced only after all occurrences of the item have been
                // read, so a failure part-way through an item leaves that entry unchanged.
                db.UpdateEntry(spot.Key, returnData);

            } // foreach

            // Reached only if every selected item was read without failing or being cancelled.
            readCallback(db);
            Close();

        } // == method ==

        private void btnWrite_Click(object sender, EventArgs e)
        {

            string promptMsg = "This will overwrite the settings of the connected GRAFIK Eye® QS." + Environment.NewLine
                  + Environment.NewLine
                  + "Are you sure you want to write the selected sections to the device?";

            DialogResult result = MessageBox.Show(promptMsg, "Warning - Write To Device",
                  MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3);

            if (result != DialogResult.Yes)
                return;

            btnWrite.Enabled = false;
            btnRead.Enabled = false;
            chkSetup.Enabled = false;
            chkZones.Enabled = false;
            chkScenes.Enabled = false;
            chkTimeclock.Enabled = false;
            chkSensors.Enabled = false;

            btnCancelTransfer.Enabled = true;
            grpProgress.Text = "Writing to device...";

            int totalBytes = 0;

            Dictionary<string, Item> configItems = cfg.GetAllItems();
            List<string> itemsToTransfer = GetItemsToTransfer();

            foreach (KeyValuePair<string, Item> spot in configItems)
            {

                if (itemsToTransfer.Contains(spot.Key) && spot.Value.Uploadable)
                {
                    totalBytes += spot.Value.Size * spot.Value.Occurances;
                }

            } // foreach

            progressBar.Maximum = totalBytes;
            progressBar.Value = 0;

            // The second character of the version string chooses per-byte writes, so the version
            // must be at least two characters long or indexing throws.
            string version = cfg.GetVersion();
            bool oneByteAtATime = false;
            if (version[1] == '1')
                oneByteAtATime = true;

            transferIsCanceled = false;

            foreach (KeyValuePair<string, Item> spot in configItems)
            {

                // Read in entire data from file
                byte[,] returnData = new byte[spot.Value.Occurances, spot.Value.Size];
                // Fetched for every config item, selected or not. A failed lookup is only logged,
                // and that item is skipped while the transfer continues.
                if (!db.GetDataFromEntry(spot.Key, ref returnData))
                {
                    Log.WriteToLog(GetType().ToString(), "Error: Could not read database for " + spot.Key);
                }

                // Write selected values to the unit
                else if (itemsToTransfer.Contains(spot.Key) && spot.Value.Uploadable)
                {

                    byte[] buffer = new byte[spot.Value.Size];

                    for (int i = 0; i < spot.Value.Occurances; ++i)
                    {

                        for (int j = 0; j < spot.Value.Size; ++j)
                        {
                            buffer[j] = returnData[i, j];
                        } // for

                        // Writes are not reversible, so cancelling needs confirmation. Answering
                        // No clears the flag and continues with the current occurrence.
                        if (transferIsCanceled)
                        {

                            DialogResult retVal = MessageBox.Show("Part of the new configuration has already been written to the device." + Environment.NewLine + Environment.NewLine
                                  + "Canceling the transfer could cause the unit to contain some of" + Environment.NewLine + "the new settings and some of the old settings." + Environment.NewLine + Environment.NewLine
                                  + "Are you sure you want to cancel the transfer?", "Warning", MessageBoxButtons.YesNo);

                            if (retVal == DialogResult.Yes)
                            {

                                // The callback runs on a confirmed cancel too, because the device
                                // may already hold part of the new data.
                                writeCallback();

                                btnRead.Enabled = true;
                                btnWrite.Enabled = true;
                                chkSetup.Enabled = true;
                                chkZones.Enabled = true;
                                chkScenes.Enabled = true;
                                chkTimeclock.Enabled = true;
                                chkSensors.Enabled = true;

                                btnCancelTransfer.Enabled = false;
                                grpProgress.Text = "Progress";
                                progressBar.Value = 0;
                                Application.DoEvents();

                                return;
                            } // if

                            transferIsCanceled = false;

                        } // if

                        // Each occurrence i of the item is sent as one Size-byte buffer copied
                        // from row i of the database data.
                        DeviceResult writeResult = dev.WriteItemOccurance(spot.Value, i, buffer, oneByteAtATime);

                        if (writeResult != DeviceResult.Success)
                        {

                            grpProgress.Text = "Transfer failed.";

                            btnCancelTransfer.Enabled = false;

                            MessageBox.Show("Error Writing to device. Could not write " + spot.Key + "(" + i.ToString() + ")");
                            Log.WriteToLog(this.GetType().ToString(), "Error: Could not write " + spot.Key + "(" + i.ToString() + ")" + Environment.NewLine);

                            // Called on failure as well as on success, so the caller is notified
                            // after any attempt that may have changed the device. The dialog stays
                            // open.
                            writeCallback();

                            return;
                        } // if

                        // Each occurrence adds Size, so after the last selected occurrence the
                        // value equals the Maximum computed above.
                        progressBar.Value += spot.Value.Size;
                        Application.DoEvents();

                    } // for

                            
                } // if

            } // foreach

            // Runs after every selected item was written, including when some database lookups
            // failed and were only logged.
            writeCallback();
            Close();

        } // == method ==

        /// <summary>
        /// The returned strings must exactly match keys of cfg.GetAllItems(), because both loops
        /// test membership with a case-sensitive List.Contains. A key that matches nothing is
        /// ignored. If no box is checked, the list is empty and a transfer sends nothing but still
        /// calls its callback and closes.
        /// </summary>
        private List<string> GetItemsToTransfer()
        {

            List<string> toTrans = new List<string>();

            if (chkSetup.Checked)
            {
                toTrans.Add("SaveMode");
                toTrans.Add("BackLight");
                toTrans.Add("Infrared");
                toTrans.Add("WirelessMode");
                toTrans.Add("CCIMode");
                toTrans.Add("CCIType");
                toTrans.Add("SecurityLockout");
            }

            if (chkZones.Checked)
            {
                toTrans.Add("ZoneInfo");
                toTrans.Add("Switchleg");
                toTrans.Add("MinimumLevel");
                toTrans.Add("ShadeLabels");
                toTrans.Add("DMXMasterRLEffect");
            }

            if (chkScenes.Checked)
            {
                toTrans.Add("SceneInfo");
            }

            if (chkTimeclock.Checked)
            {
                toTrans.Add("TimeClockLocation");
                toTrans.Add("TimeClockDayLightSaving");
                toTrans.Add("TimeClockEvents");
                toTrans.Add("TimeClockHolidayDate");
                toTrans.Add("TimeClockSetting");

                // AfterHours travels with the Timeclock checkbox, so unchecking Timeclock leaves
                // it out as well.
                toTrans.Add("AfterHours");
            }

            if (chkSensors.Checked)
            {
                toTrans.Add("OccupancyMode");
                toTrans.Add("OccupancyInfo");
                toTrans.Add("OccupancyAffected");
                toTrans.Add("OccupancyLevels");
                toTrans.Add("DaylightMode");
                toTrans.Add("DaylightEnabled");
            }

            return toTrans;
        } // == method ==

        /// <summary>
        /// Only raises the flag. The running loop sees it at its next per-occurrence check, after
        /// DoEvents has let this click through.
        /// </summary>
        private void btnCancelTransfer_Click(object sender, EventArgs e)
        {

            transferIsCanceled = true;

        } // == method ==

    } // == class ==

} // == namespace ==
