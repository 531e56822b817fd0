using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;

namespace SUP
{
    /// <summary>
    /// This is main form of 'Grafik Eye Singleunit Programmer' application
    /// </summary>
    public partial class MainForm : Form
    {
        // The names of the TimeClockDayLightSaving parts of Config.cfg.
        private const string CONFIG_STRING_DST_START_MONTH = "StartMonth";
        private const string CONFIG_STRING_DST_START_WEEK = "StartWeek";
        private const string CONFIG_STRING_DST_START_DAY = "StartDay";
        private const string CONFIG_STRING_DST_END_MONTH = "EndMonth";
        private const string CONFIG_STRING_DST_END_WEEK = "EndWeek";
        private const string CONFIG_STRING_DST_END_DAY = "EndDay";
        private const string CONFIG_STRING_DST_CHANGE_TIME = "ChangeTime";

        // The characters the unit's display shows: printable ASCII.
        private const string CharsSupportedByQSG = " !\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~";

        private Config cfg;
        private Database db;
        private Device dev;
        private bool connected = false;
        private string lastFile = "";

        // The version and device type of each configuration in Config.cfg.
        private List<KeyValuePair<string, string>> configurations;

        // The timeclock events of each day, and the holidays.
        private List<Event>[] events;
        private List<DateTime> holidays = new List<DateTime>();
        private int selectedRow = -1;
        private int selectedCol = -1;
        private bool updatingTimeclock = false;
        private bool advZoneMode = false;

        public MainForm()
        {
            InitializeComponent();

            cfg = new Config();
            db = new Database();
            dev = new Device();

            if (!cfg.LoadXML(Application.StartupPath + "\\Config.cfg"))
            {
                MessageBox.Show("ERROR: Could not load Config.cfg", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // Fill the firmware list with each version once
            configurations = new List<KeyValuePair<string, string>>();
            foreach (string c in cfg.GetAvailableConfigurations())
            {
                string[] pair = c.Split(':');
                configurations.Add(new KeyValuePair<string, string>(pair[0], pair[1]));
                if (!cboFirmware.Items.Contains(pair[0]))
                {
                    cboFirmware.Items.Add(pair[0]);
                }
            }
        }

        /// <summary>
        /// Opens a saved database in the configuration it names. A file that cannot be read, or
        /// whose configuration Config.cfg lacks, is reported and the open one stays.
        /// </summary>
        public void OpenFile(string filename)
        {
            Log.WriteToLog(this.GetType().ToString(), "Opening file '" + filename + "'");

            // A window that holds no configuration yet starts from the defaults, so it still works
            // when the file named cannot be opened.
            string defaults = Application.StartupPath + "\\defaults.dat";
            if (cfg.GetVersion() == "" && filename != defaults)
            {
                OpenFile(defaults);
            }

            Config newCfg = new Config();
            Database newDb = new Database();
            try
            {
                KeyValuePair<string, string> saved = newDb.GetSavedConfig(filename);
                newCfg.LoadXML(Application.StartupPath + "\\Config.cfg");
                if (saved.Key == null || !newCfg.SetConfiguration(saved.Key, saved.Value))
                {
                    MessageBox.Show("The file '" + filename + "' was saved for a configuration that is not supported.",
                        "Open File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                newDb.InitializeDatabase(newCfg);
                if (!newDb.LoadFile(filename))
                {
                    throw new Exception("the data does not fit its configuration");
                }
            }
            catch (Exception e)
            {
                Log.WriteToLog(this.GetType().ToString(), "Error: Could not open file: " + e.Message);
                MessageBox.Show("Could not open the file '" + filename + "'.", "Open File",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            cfg = newCfg;
            db = newDb;
            lastFile = filename;

            FileLoadIsInProgress = true;
            cboFirmware.SelectedItem = cfg.GetVersion();
            cboDevType.SelectedItem = cfg.GetDevType();
            FileLoadIsInProgress = false;

            InitializeUI();
            UpdateUI();
        }

        private void InitializeUI()
        {
            InitializeSetup();
            InitializeZones();
            InitializeScenes();
            InitializeTimeclock();
            InitializeSensors();
        }

        private void UpdateUI()
        {
            UpdateSetupControls();
            UpdateZoneControls();
            UpdateSceneControls();
            UpdateTimeclock();
            UpdateSensors();
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Mono's grid commits a level picked from a drop-down only when its cell is left.
            dataOccLevels.EndEdit();
            validateAllLabels();
            showSaveDialog();
        }

        private void privacyNoticeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showPrivacyNotice("https://www.belridor.com/privacy");
        }

        /// <summary>
        /// Connects to the unit, or disconnects when connected. The unit's code version and
        /// database revision choose the configuration.
        /// </summary>
        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (connected)
            {
                disconnectFromQSG();
                return;
            }

            DeviceResult result = dev.Connect();
            string version = "";
            int databaseRev = 0;
            if (result == DeviceResult.Success)
            {
                result = dev.GetCodeRev(ref version);
            }
            if (result == DeviceResult.Success)
            {
                result = dev.GetDatabaseRev(version, ref databaseRev);
            }
            if (result != DeviceResult.Success)
            {
                Log.WriteToLog(this.GetType().ToString(), "Error: Could not connect: " + Device.GetErrorString(result));
                MessageBox.Show(Device.GetErrorString(result), "Connect", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The revision is named like "D07U18": its high byte, then its low byte
            string databaseRevString = "D" + (databaseRev >> 8).ToString("00") + "U" + (databaseRev & 0xFF).ToString("00");
            string compatibleCodeRev = "";
            Config devCfg = new Config();
            devCfg.LoadXML(Application.StartupPath + "\\Config.cfg");
            if (!devCfg.SearchForSupportedConfigurationByDatabaseRev(version, cboDevType.Text, databaseRevString, ref compatibleCodeRev))
            {
                MessageBox.Show("The device's firmware " + version + " (" + databaseRevString + ") is not supported.",
                    "Connect", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            cboFirmware.SelectedItem = compatibleCodeRev;

            connected = true;
            this.deviceToolStripStatusLabel.Text = "Device: " + dev.GetSerial() + " (" + version + ")";
            this.connectToolStripMenuItem.Text = "Disconnect";
            this.transferToolStripMenuItem.Enabled = true;
            this.cboFirmware.Enabled = false;
            this.cboDevType.Enabled = false;
            this.cboNumZones.Enabled = false;
            tmrConnection.Start();
        }

        private void tmrConnection_Tick(object sender, EventArgs e)
        {
            DeviceResult result = dev.Connect();
            if (result != DeviceResult.Success)
            {
                disconnectFromQSG();
                MessageBox.Show("The connection to the device was lost: " + Device.GetErrorString(result),
                    "Connection", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void transferToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataOccLevels.EndEdit();
            validateAllLabels();
            Transfer t = new Transfer(db, dev, cfg, new ReadFromDeviceCallback(ReadFromDevice),
                new WriteToDeviceCallback(WriteToDevice));
            t.ShowDialog();
        }

        private void ReadFromDevice(Database newDb)
        {
            db = newDb;
            UpdateUI();
        }

        // Restarts the unit so it runs on what was written.
        private void WriteToDevice()
        {
            dev.ResetDevice();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //force holidays edit to finish
            dataHolidays.EndEdit();

            // OpenFileDialog can change the process working directory; it is saved here and
            // restored afterwards so later relative paths still resolve against the original
            // folder.
            string savedDirectory = Environment.CurrentDirectory;
            OpenFileDialog d = new OpenFileDialog();
            d.FileName = "Save1.qsg";
            d.DefaultExt = "qsg";
            d.Filter = "QSG database (*.qsg) |*.qsg";
            DialogResult r = d.ShowDialog();
            if(r == DialogResult.OK)
            {
                if(d.FileName != "")
                {
                    OpenFile(d.FileName);
                }
            }
            Environment.CurrentDirectory = savedDirectory;
          
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void validateAllLabels()
        {
            //pressing an item in the menubar puts the focus on the
            //menubar, which ends the validating events of the datagridviews
            //that are currently being edited, this also has the side effect of
            //nulling the datagridview current cell, we need to store the current
            //cell and put it back to make it work like older versions of the application

            //end edit on the current cell to make sure we receive the
            //validating event if the current cell is being edited
            DataGridViewCell c = dataZoneInfo.CurrentCell;
            // If EndEdit throws, the grid still points at the saved cell and that cell is
            // reselected, so the user stays on the cell that needs correcting.
            try
            {
                dataZoneInfo.EndEdit();
                // Clearing the current cell and setting it back makes the grid raise its leave and
                // validating events for the committed value while the selection stays where it
                // was.
                dataZoneInfo.CurrentCell = null;
                dataZoneInfo.CurrentCell = c;
            }
            catch (Exception e)
            {
                dataZoneInfo.CurrentCell = c;
                dataZoneInfo.CurrentCell.Selected = true;
            }
            // The same commit-and-restore pattern is repeated for each grid, because each grid
            // keeps its own current cell and edit state.
            c = dataShadeInfo.CurrentCell;
            try
            {
                dataShadeInfo.EndEdit();
                dataShadeInfo.CurrentCell = null;
                dataShadeInfo.CurrentCell = c;
            }
            catch (Exception e)
            {
                dataShadeInfo.CurrentCell = c;
                dataShadeInfo.CurrentCell.Selected = true;
            }
            c = dataSceneInfo.CurrentCell;
            try
            {
                dataSceneInfo.EndEdit();
                dataSceneInfo.CurrentCell = null;
                dataSceneInfo.CurrentCell = c;
            }
            catch (Exception e)
            {
                dataSceneInfo.CurrentCell = c;
                dataSceneInfo.CurrentCell.Selected = true;
            }
        }

        /// <summary>
        /// This puts the window back in its offline state: transfers are disabled and the device
        /// settings become editable again. It also stops the connection timer so it no longer
        /// fires.
        /// </summary>
        private void disconnectFromQSG()
        {
            connected = false;
            this.deviceToolStripStatusLabel.Text = "Device: <Not connected>";
            this.connectToolStripMenuItem.Text = "Connect";
            this.transferToolStripMenuItem.Enabled = false;
            this.cboFirmware.Enabled = true;
            this.cboDevType.Enabled = true;
            this.cboNumZones.Enabled = true;
            tmrConnection.Stop();
        }
        /// <summary>
        /// Whether the unit's display can show c: a character that is not in
        /// CharsSupportedByQSG is rejected.
        /// </summary>
        public bool charIsValidForLabels(char c)
        {
            for (int i = 0; i < CharsSupportedByQSG.Length;++i )
            {
                if (c == CharsSupportedByQSG[i])
                {
                    return true;
                }
            }
            return false;
        }

        // The grid commits the typed label after CellValidating has written the cleaned one (Mono's
        // has read it even before CellValidating runs), so the characters it reported are removed
        // again once the edit ends.
        private void dataLabels_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = ((DataGridView)sender)[e.ColumnIndex, e.RowIndex];
            string text = cell.Value as string;
            if (text != null && !text.All(charIsValidForLabels))
            {
                cell.Value = new string(text.Where(charIsValidForLabels).ToArray());
            }
        }

        // Mono's grid raises no CurrentCellDirtyStateChanged when a check box is clicked, so the
        // click's edit is ended here and CellValueChanged stores it at once, while the row it
        // belongs to is still shown.
        private void dataCheckBoxes_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            if (grid[e.ColumnIndex, e.RowIndex] is DataGridViewCheckBoxCell)
            {
                grid.EndEdit();
            }
        }

        // Mono's grid selects the row of a clicked row header but, unlike .NET's, does not make it
        // current, so CellEnter would not show that scene's levels; nor does it raise
        // RowHeaderMouseClick.
        private void dataSceneInfo_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = dataSceneInfo.HitTest(e.X, e.Y);
            if (hit.Type == DataGridViewHitTestType.RowHeader)
            {
                dataSceneInfo.CurrentCell = dataSceneInfo[dataSceneInfo.CurrentCell.ColumnIndex, hit.RowIndex];
            }
        }

        public void showSaveDialog()
        {
            SaveFileDialog d = new SaveFileDialog();
            d.FileName = "Save1.qsg";
            d.DefaultExt = "qsg";
            d.Filter = "QSG database (*.qsg) |*.qsg";
            DialogResult r = d.ShowDialog();
            if (r == DialogResult.OK)
            {
                if (d.FileName != "")
                {
                    // lastFile is set before db.SaveFile runs, so it holds the chosen path even if
                    // the save throws.
                    lastFile = d.FileName;
                    db.SaveFile(d.FileName,cfg);
                    this.Text = "Belridor GRAFIK Eye® QS Single Unit Programmer 8.1.2 - " + lastFile;
                }
            }
        }

        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
        public void showPrivacyNotice(string privacy_notice_page)
        {
            if (MessageBox.Show("Please ensure that you read and understand our privacy notice at: " + privacy_notice_page + "\n\nWould you like to view it now?", "Privacy Notice", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {

                // UseShellExecute lets the shell open the page in the default handler. Start
                // failures are caught and written to the console, so the dialog never crashes the
                // form.
                Process helpView = new Process();

                try
                {
                    helpView.StartInfo.UseShellExecute = true;
                    helpView.StartInfo.FileName = privacy_notice_page;
                    helpView.Start();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                helpView.Dispose();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing the holiday grid removes its rows; nothing is saved from a closing window.
            updatingTimeclock = true;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
