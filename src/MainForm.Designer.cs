namespace SUP
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // Dispose is in MainForm.cs; the cboDSTMode field is declared in MainForm.Timeclock.cs and is
        // created and laid out here.

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transferToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.privacyNoticeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.deviceToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tmrConnection = new System.Windows.Forms.Timer(this.components);
            this.mnuEvents = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAddEvent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditEvent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRemoveEvent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHolidays = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuDeleteHoliday = new System.Windows.Forms.ToolStripMenuItem();
            this.tabSections = new System.Windows.Forms.TabControl();
            this.tabSetup = new System.Windows.Forms.TabPage();
            this.tabZones = new System.Windows.Forms.TabPage();
            this.tabScenes = new System.Windows.Forms.TabPage();
            this.tabTimeclock = new System.Windows.Forms.TabPage();
            this.tabSensors = new System.Windows.Forms.TabPage();
            this.lblFirmware = new System.Windows.Forms.Label();
            this.cboFirmware = new System.Windows.Forms.ComboBox();
            this.lblDevType = new System.Windows.Forms.Label();
            this.cboDevType = new System.Windows.Forms.ComboBox();
            this.lblNumZones = new System.Windows.Forms.Label();
            this.cboNumZones = new System.Windows.Forms.ComboBox();
            this.lblNumShades = new System.Windows.Forms.Label();
            this.cboNumShades = new System.Windows.Forms.ComboBox();
            this.lblIR = new System.Windows.Forms.Label();
            this.chkIR = new System.Windows.Forms.CheckBox();
            this.lblBacklight = new System.Windows.Forms.Label();
            this.chkBacklight = new System.Windows.Forms.CheckBox();
            this.lblSaveMode = new System.Windows.Forms.Label();
            this.cboSaveMode = new System.Windows.Forms.ComboBox();
            this.lblWirelessMode = new System.Windows.Forms.Label();
            this.cboWirelessMode = new System.Windows.Forms.ComboBox();
            this.lblCciType = new System.Windows.Forms.Label();
            this.cboCciType = new System.Windows.Forms.ComboBox();
            this.lblCciMode = new System.Windows.Forms.Label();
            this.cboCciMode = new System.Windows.Forms.ComboBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.btnPassword = new System.Windows.Forms.Button();
            this.lnkAdvanced = new System.Windows.Forms.LinkLabel();
            this.grpZones = new System.Windows.Forms.GroupBox();
            this.dataZoneInfo = new System.Windows.Forms.DataGridView();
            this.grpShades = new System.Windows.Forms.GroupBox();
            this.dataShadeInfo = new System.Windows.Forms.DataGridView();
            this.chkMinLevel = new System.Windows.Forms.CheckBox();
            this.chkDmxAffected = new System.Windows.Forms.CheckBox();
            this.grpSceneSettings = new System.Windows.Forms.GroupBox();
            this.dataSceneInfo = new System.Windows.Forms.DataGridView();
            this.lblZoneLevels = new System.Windows.Forms.Label();
            this.dataZoneLevels = new System.Windows.Forms.DataGridView();
            this.dataShadeLevels = new System.Windows.Forms.DataGridView();
            this.grpTimeFormat = new System.Windows.Forms.GroupBox();
            this.rdo12Hr = new System.Windows.Forms.RadioButton();
            this.rdo24Hr = new System.Windows.Forms.RadioButton();
            this.grpAfterHours = new System.Windows.Forms.GroupBox();
            this.rdoAHEnable = new System.Windows.Forms.RadioButton();
            this.rdoAHDisable = new System.Windows.Forms.RadioButton();
            this.rdoAHFollow = new System.Windows.Forms.RadioButton();
            this.lblDelayToFlash = new System.Windows.Forms.Label();
            this.numDelayToFlash = new System.Windows.Forms.NumericUpDown();
            this.lblDelayToOff = new System.Windows.Forms.Label();
            this.numDelayToOff = new System.Windows.Forms.NumericUpDown();
            this.lblFlashCount = new System.Windows.Forms.Label();
            this.numFlashCount = new System.Windows.Forms.NumericUpDown();
            this.lblAhAction = new System.Windows.Forms.Label();
            this.cboAhAction = new System.Windows.Forms.ComboBox();
            this.grpLocation = new System.Windows.Forms.GroupBox();
            this.rdoCountryStateCity = new System.Windows.Forms.RadioButton();
            this.lblCountry = new System.Windows.Forms.Label();
            this.cboCountry = new System.Windows.Forms.ComboBox();
            this.lblState = new System.Windows.Forms.Label();
            this.cboState = new System.Windows.Forms.ComboBox();
            this.lblCity = new System.Windows.Forms.Label();
            this.cboCity = new System.Windows.Forms.ComboBox();
            this.rdoLatLong = new System.Windows.Forms.RadioButton();
            this.lblLatitude = new System.Windows.Forms.Label();
            this.txtLatitude = new System.Windows.Forms.TextBox();
            this.cboNS = new System.Windows.Forms.ComboBox();
            this.lblLongitude = new System.Windows.Forms.Label();
            this.txtLongitude = new System.Windows.Forms.TextBox();
            this.cboEW = new System.Windows.Forms.ComboBox();
            this.lnkFindCoordinates = new System.Windows.Forms.LinkLabel();
            this.lblTimeZone = new System.Windows.Forms.Label();
            this.cboTimeZone = new System.Windows.Forms.ComboBox();
            this.grpDST = new System.Windows.Forms.GroupBox();
            this.rdoEnableDST = new System.Windows.Forms.RadioButton();
            this.rdoDisableDST = new System.Windows.Forms.RadioButton();
            this.lblDSTMode = new System.Windows.Forms.Label();
            this.cboDSTMode = new System.Windows.Forms.ComboBox();
            this.lblDSTMonth = new System.Windows.Forms.Label();
            this.lblDSTWeek = new System.Windows.Forms.Label();
            this.lblDSTDay = new System.Windows.Forms.Label();
            this.lblDSTStart = new System.Windows.Forms.Label();
            this.cboDSTStartMonth = new System.Windows.Forms.ComboBox();
            this.cboDSTStartWeek = new System.Windows.Forms.ComboBox();
            this.cboDSTStartDay = new System.Windows.Forms.ComboBox();
            this.lblDSTEnd = new System.Windows.Forms.Label();
            this.cboDSTEndMonth = new System.Windows.Forms.ComboBox();
            this.cboDSTEndWeek = new System.Windows.Forms.ComboBox();
            this.cboDSTEndDay = new System.Windows.Forms.ComboBox();
            this.lblDSTChangeTime = new System.Windows.Forms.Label();
            this.cboDSTChangeTime = new System.Windows.Forms.ComboBox();
            this.grpEvents = new System.Windows.Forms.GroupBox();
            this.dataEventsSunday = new System.Windows.Forms.DataGridView();
            this.grpHolidays = new System.Windows.Forms.GroupBox();
            this.dataHolidays = new System.Windows.Forms.DataGridView();
            this.grpOccupancy = new System.Windows.Forms.GroupBox();
            this.lblOccupancyMode = new System.Windows.Forms.Label();
            this.cboOccupancyMode = new System.Windows.Forms.ComboBox();
            this.occupiedActionLabel = new System.Windows.Forms.Label();
            this.cboOccupiedAction = new System.Windows.Forms.ComboBox();
            this.unoccupiedActionLabel = new System.Windows.Forms.Label();
            this.cboUnoccupiedAction = new System.Windows.Forms.ComboBox();
            this.lblGracePeriod = new System.Windows.Forms.Label();
            this.numGracePeriod = new System.Windows.Forms.NumericUpDown();
            this.lblAutoTurnoff = new System.Windows.Forms.Label();
            this.numAutoTurnoff = new System.Windows.Forms.NumericUpDown();
            this.lblVacancyDelay = new System.Windows.Forms.Label();
            this.numVacancyDelay = new System.Windows.Forms.NumericUpDown();
            this.lblZoneFade = new System.Windows.Forms.Label();
            this.cboZoneFade = new System.Windows.Forms.ComboBox();
            this.dataOccLevels = new System.Windows.Forms.DataGridView();
            this.grpDaylighting = new System.Windows.Forms.GroupBox();
            this.lblDaylightMode = new System.Windows.Forms.Label();
            this.cboDaylightMode = new System.Windows.Forms.ComboBox();
            this.dataDaylightEnabled = new System.Windows.Forms.DataGridView();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.mnuEvents.SuspendLayout();
            this.mnuHolidays.SuspendLayout();
            this.tabSections.SuspendLayout();
            this.tabSetup.SuspendLayout();
            this.tabZones.SuspendLayout();
            this.tabScenes.SuspendLayout();
            this.tabTimeclock.SuspendLayout();
            this.tabSensors.SuspendLayout();
            this.grpZones.SuspendLayout();
            this.grpShades.SuspendLayout();
            this.grpSceneSettings.SuspendLayout();
            this.grpTimeFormat.SuspendLayout();
            this.grpAfterHours.SuspendLayout();
            this.grpLocation.SuspendLayout();
            this.grpDST.SuspendLayout();
            this.grpEvents.SuspendLayout();
            this.grpHolidays.SuspendLayout();
            this.grpOccupancy.SuspendLayout();
            this.grpDaylighting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataZoneInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataShadeInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSceneInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataZoneLevels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataShadeLevels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayToFlash)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayToOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFlashCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataEventsSunday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataHolidays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGracePeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAutoTurnoff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVacancyDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataOccLevels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataDaylightEnabled)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.deviceToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(984, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.openToolStripMenuItem.Text = "Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.saveToolStripMenuItem.Text = "Save...";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // deviceToolStripMenuItem
            // 
            this.deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.transferToolStripMenuItem});
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            this.deviceToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.deviceToolStripMenuItem.Text = "Device";
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.connectToolStripMenuItem.Text = "Connect";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // transferToolStripMenuItem
            // 
            this.transferToolStripMenuItem.Enabled = false;
            this.transferToolStripMenuItem.Name = "transferToolStripMenuItem";
            this.transferToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.transferToolStripMenuItem.Text = "Transfer...";
            this.transferToolStripMenuItem.Click += new System.EventHandler(this.transferToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.privacyNoticeToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // privacyNoticeToolStripMenuItem
            // 
            this.privacyNoticeToolStripMenuItem.Name = "privacyNoticeToolStripMenuItem";
            this.privacyNoticeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.privacyNoticeToolStripMenuItem.Text = "Privacy Notice";
            this.privacyNoticeToolStripMenuItem.Click += new System.EventHandler(this.privacyNoticeToolStripMenuItem_Click);
            // 
            // tabSections
            // 
            this.tabSections.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabSections.Controls.Add(this.tabSetup);
            this.tabSections.Controls.Add(this.tabZones);
            this.tabSections.Controls.Add(this.tabScenes);
            this.tabSections.Controls.Add(this.tabTimeclock);
            this.tabSections.Controls.Add(this.tabSensors);
            this.tabSections.Location = new System.Drawing.Point(0, 27);
            this.tabSections.Name = "tabSections";
            this.tabSections.SelectedIndex = 0;
            this.tabSections.Size = new System.Drawing.Size(984, 629);
            this.tabSections.TabIndex = 1;
            // 
            // tabSetup
            // 
            this.tabSetup.AutoScroll = true;
            this.tabSetup.Controls.Add(this.lblFirmware);
            this.tabSetup.Controls.Add(this.cboFirmware);
            this.tabSetup.Controls.Add(this.lblDevType);
            this.tabSetup.Controls.Add(this.cboDevType);
            this.tabSetup.Controls.Add(this.lblNumZones);
            this.tabSetup.Controls.Add(this.cboNumZones);
            this.tabSetup.Controls.Add(this.lblNumShades);
            this.tabSetup.Controls.Add(this.cboNumShades);
            this.tabSetup.Controls.Add(this.lblIR);
            this.tabSetup.Controls.Add(this.chkIR);
            this.tabSetup.Controls.Add(this.lblBacklight);
            this.tabSetup.Controls.Add(this.chkBacklight);
            this.tabSetup.Controls.Add(this.lblSaveMode);
            this.tabSetup.Controls.Add(this.cboSaveMode);
            this.tabSetup.Controls.Add(this.lblWirelessMode);
            this.tabSetup.Controls.Add(this.cboWirelessMode);
            this.tabSetup.Controls.Add(this.lblCciType);
            this.tabSetup.Controls.Add(this.cboCciType);
            this.tabSetup.Controls.Add(this.lblCciMode);
            this.tabSetup.Controls.Add(this.cboCciMode);
            this.tabSetup.Controls.Add(this.lblPassword);
            this.tabSetup.Controls.Add(this.btnPassword);
            this.tabSetup.Location = new System.Drawing.Point(4, 22);
            this.tabSetup.Name = "tabSetup";
            this.tabSetup.Padding = new System.Windows.Forms.Padding(3);
            this.tabSetup.Size = new System.Drawing.Size(976, 603);
            this.tabSetup.TabIndex = 0;
            this.tabSetup.Text = "Setup";
            this.tabSetup.UseVisualStyleBackColor = true;
            // 
            // lblFirmware
            // 
            this.lblFirmware.AutoSize = true;
            this.lblFirmware.Location = new System.Drawing.Point(20, 23);
            this.lblFirmware.Name = "lblFirmware";
            this.lblFirmware.Size = new System.Drawing.Size(102, 13);
            this.lblFirmware.TabIndex = 0;
            this.lblFirmware.Text = "Firmware Version:";
            // 
            // cboFirmware
            // 
            this.cboFirmware.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFirmware.FormattingEnabled = true;
            this.cboFirmware.Location = new System.Drawing.Point(190, 20);
            this.cboFirmware.Name = "cboFirmware";
            this.cboFirmware.Size = new System.Drawing.Size(220, 21);
            this.cboFirmware.TabIndex = 1;
            this.cboFirmware.SelectedIndexChanged += new System.EventHandler(this.cboFirmware_SelectedIndexChanged);
            // 
            // lblDevType
            // 
            this.lblDevType.AutoSize = true;
            this.lblDevType.Location = new System.Drawing.Point(20, 53);
            this.lblDevType.Name = "lblDevType";
            this.lblDevType.Size = new System.Drawing.Size(72, 13);
            this.lblDevType.TabIndex = 2;
            this.lblDevType.Text = "Device Type:";
            // 
            // cboDevType
            // 
            this.cboDevType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDevType.FormattingEnabled = true;
            this.cboDevType.Location = new System.Drawing.Point(190, 50);
            this.cboDevType.Name = "cboDevType";
            this.cboDevType.Size = new System.Drawing.Size(220, 21);
            this.cboDevType.TabIndex = 3;
            this.cboDevType.SelectedIndexChanged += new System.EventHandler(this.cboDevType_SelectedIndexChanged);
            // 
            // lblNumZones
            // 
            this.lblNumZones.AutoSize = true;
            this.lblNumZones.Location = new System.Drawing.Point(20, 83);
            this.lblNumZones.Name = "lblNumZones";
            this.lblNumZones.Size = new System.Drawing.Size(96, 13);
            this.lblNumZones.TabIndex = 4;
            this.lblNumZones.Text = "Number of Zones:";
            // 
            // cboNumZones
            // 
            this.cboNumZones.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNumZones.FormattingEnabled = true;
            this.cboNumZones.Location = new System.Drawing.Point(190, 80);
            this.cboNumZones.Name = "cboNumZones";
            this.cboNumZones.Size = new System.Drawing.Size(220, 21);
            this.cboNumZones.TabIndex = 5;
            this.cboNumZones.SelectedIndexChanged += new System.EventHandler(this.cboNumZones_SelectedIndexChanged);
            // 
            // lblNumShades
            // 
            this.lblNumShades.AutoSize = true;
            this.lblNumShades.Location = new System.Drawing.Point(20, 113);
            this.lblNumShades.Name = "lblNumShades";
            this.lblNumShades.Size = new System.Drawing.Size(138, 13);
            this.lblNumShades.TabIndex = 6;
            this.lblNumShades.Text = "Number of Shade Groups:";
            // 
            // cboNumShades
            // 
            this.cboNumShades.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNumShades.FormattingEnabled = true;
            this.cboNumShades.Location = new System.Drawing.Point(190, 110);
            this.cboNumShades.Name = "cboNumShades";
            this.cboNumShades.Size = new System.Drawing.Size(220, 21);
            this.cboNumShades.TabIndex = 7;
            this.cboNumShades.SelectedIndexChanged += new System.EventHandler(this.cboNumShades_SelectedIndexChanged);
            // 
            // lblIR
            // 
            this.lblIR.AutoSize = true;
            this.lblIR.Location = new System.Drawing.Point(20, 141);
            this.lblIR.Name = "lblIR";
            this.lblIR.Size = new System.Drawing.Size(54, 13);
            this.lblIR.TabIndex = 8;
            this.lblIR.Text = "Infrared:";
            // 
            // chkIR
            // 
            this.chkIR.AutoSize = true;
            this.chkIR.Location = new System.Drawing.Point(190, 140);
            this.chkIR.Name = "chkIR";
            this.chkIR.Size = new System.Drawing.Size(148, 17);
            this.chkIR.TabIndex = 9;
            this.chkIR.Text = "Infrared receiver enabled";
            this.chkIR.UseVisualStyleBackColor = true;
            this.chkIR.CheckedChanged += new System.EventHandler(this.chkIR_CheckedChanged);
            // 
            // lblBacklight
            // 
            this.lblBacklight.AutoSize = true;
            this.lblBacklight.Location = new System.Drawing.Point(20, 169);
            this.lblBacklight.Name = "lblBacklight";
            this.lblBacklight.Size = new System.Drawing.Size(60, 13);
            this.lblBacklight.TabIndex = 10;
            this.lblBacklight.Text = "Backlight:";
            // 
            // chkBacklight
            // 
            this.chkBacklight.AutoSize = true;
            this.chkBacklight.Location = new System.Drawing.Point(190, 168);
            this.chkBacklight.Name = "chkBacklight";
            this.chkBacklight.Size = new System.Drawing.Size(110, 17);
            this.chkBacklight.TabIndex = 11;
            this.chkBacklight.Text = "Backlight enabled";
            this.chkBacklight.UseVisualStyleBackColor = true;
            this.chkBacklight.CheckedChanged += new System.EventHandler(this.chkBacklight_CheckedChanged);
            // 
            // lblSaveMode
            // 
            this.lblSaveMode.AutoSize = true;
            this.lblSaveMode.Location = new System.Drawing.Point(20, 201);
            this.lblSaveMode.Name = "lblSaveMode";
            this.lblSaveMode.Size = new System.Drawing.Size(60, 13);
            this.lblSaveMode.TabIndex = 12;
            this.lblSaveMode.Text = "Save Mode:";
            // 
            // cboSaveMode
            // 
            this.cboSaveMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSaveMode.FormattingEnabled = true;
            this.cboSaveMode.Location = new System.Drawing.Point(190, 198);
            this.cboSaveMode.Name = "cboSaveMode";
            this.cboSaveMode.Size = new System.Drawing.Size(220, 21);
            this.cboSaveMode.TabIndex = 13;
            this.cboSaveMode.SelectedIndexChanged += new System.EventHandler(this.cboSaveMode_SelectedIndexChanged);
            // 
            // lblWirelessMode
            // 
            this.lblWirelessMode.AutoSize = true;
            this.lblWirelessMode.Location = new System.Drawing.Point(20, 231);
            this.lblWirelessMode.Name = "lblWirelessMode";
            this.lblWirelessMode.Size = new System.Drawing.Size(84, 13);
            this.lblWirelessMode.TabIndex = 14;
            this.lblWirelessMode.Text = "Wireless Mode:";
            // 
            // cboWirelessMode
            // 
            this.cboWirelessMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWirelessMode.FormattingEnabled = true;
            this.cboWirelessMode.Location = new System.Drawing.Point(190, 228);
            this.cboWirelessMode.Name = "cboWirelessMode";
            this.cboWirelessMode.Size = new System.Drawing.Size(220, 21);
            this.cboWirelessMode.TabIndex = 15;
            this.cboWirelessMode.SelectedIndexChanged += new System.EventHandler(this.cboWirelessMode_SelectedIndexChanged);
            // 
            // lblCciType
            // 
            this.lblCciType.AutoSize = true;
            this.lblCciType.Location = new System.Drawing.Point(20, 261);
            this.lblCciType.Name = "lblCciType";
            this.lblCciType.Size = new System.Drawing.Size(54, 13);
            this.lblCciType.TabIndex = 16;
            this.lblCciType.Text = "CCI Type:";
            // 
            // cboCciType
            // 
            this.cboCciType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCciType.FormattingEnabled = true;
            this.cboCciType.Location = new System.Drawing.Point(190, 258);
            this.cboCciType.Name = "cboCciType";
            this.cboCciType.Size = new System.Drawing.Size(220, 21);
            this.cboCciType.TabIndex = 17;
            this.cboCciType.SelectedIndexChanged += new System.EventHandler(this.cboCciType_SelectedIndexChanged);
            // 
            // lblCciMode
            // 
            this.lblCciMode.AutoSize = true;
            this.lblCciMode.Location = new System.Drawing.Point(20, 291);
            this.lblCciMode.Name = "lblCciMode";
            this.lblCciMode.Size = new System.Drawing.Size(54, 13);
            this.lblCciMode.TabIndex = 18;
            this.lblCciMode.Text = "CCI Mode:";
            // 
            // cboCciMode
            // 
            this.cboCciMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCciMode.FormattingEnabled = true;
            this.cboCciMode.Location = new System.Drawing.Point(190, 288);
            this.cboCciMode.Name = "cboCciMode";
            this.cboCciMode.Size = new System.Drawing.Size(220, 21);
            this.cboCciMode.TabIndex = 19;
            this.cboCciMode.SelectedIndexChanged += new System.EventHandler(this.cboCciMode_SelectedIndexChanged);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(20, 324);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(102, 13);
            this.lblPassword.TabIndex = 20;
            this.lblPassword.Text = "Security Lockout:";
            // 
            // btnPassword
            // 
            this.btnPassword.Location = new System.Drawing.Point(190, 318);
            this.btnPassword.Name = "btnPassword";
            this.btnPassword.Size = new System.Drawing.Size(150, 25);
            this.btnPassword.TabIndex = 21;
            this.btnPassword.Text = "Password...";
            this.btnPassword.UseVisualStyleBackColor = true;
            this.btnPassword.Click += new System.EventHandler(this.btnPassword_Click);
            // 
            // tabZones
            // 
            this.tabZones.AutoScroll = true;
            this.tabZones.Controls.Add(this.lnkAdvanced);
            this.tabZones.Controls.Add(this.grpZones);
            this.tabZones.Controls.Add(this.grpShades);
            this.tabZones.Controls.Add(this.chkMinLevel);
            this.tabZones.Controls.Add(this.chkDmxAffected);
            this.tabZones.Location = new System.Drawing.Point(4, 22);
            this.tabZones.Name = "tabZones";
            this.tabZones.Padding = new System.Windows.Forms.Padding(3);
            this.tabZones.Size = new System.Drawing.Size(976, 603);
            this.tabZones.TabIndex = 1;
            this.tabZones.Text = "Zones";
            this.tabZones.UseVisualStyleBackColor = true;
            // 
            // lnkAdvanced
            // 
            this.lnkAdvanced.AutoSize = true;
            this.lnkAdvanced.Location = new System.Drawing.Point(9, 8);
            this.lnkAdvanced.Name = "lnkAdvanced";
            this.lnkAdvanced.Size = new System.Drawing.Size(56, 13);
            this.lnkAdvanced.TabIndex = 0;
            this.lnkAdvanced.TabStop = true;
            this.lnkAdvanced.Text = "Advanced";
            this.lnkAdvanced.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkAdvanced_LinkClicked);
            // 
            // grpZones
            // 
            this.grpZones.Controls.Add(this.dataZoneInfo);
            this.grpZones.Location = new System.Drawing.Point(6, 28);
            this.grpZones.Name = "grpZones";
            this.grpZones.Size = new System.Drawing.Size(560, 400);
            this.grpZones.TabIndex = 1;
            this.grpZones.TabStop = false;
            this.grpZones.Text = "Zones";
            // 
            // dataZoneInfo
            // 
            this.dataZoneInfo.AllowUserToAddRows = false;
            this.dataZoneInfo.AllowUserToDeleteRows = false;
            this.dataZoneInfo.AllowUserToResizeRows = false;
            this.dataZoneInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataZoneInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataZoneInfo.Location = new System.Drawing.Point(3, 16);
            this.dataZoneInfo.Size = new System.Drawing.Size(554, 381);
            this.dataZoneInfo.Name = "dataZoneInfo";
            this.dataZoneInfo.TabIndex = 0;
            this.dataZoneInfo.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataLabels_CellEndEdit);
            this.dataZoneInfo.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataZoneInfo_CellValidating);
            this.dataZoneInfo.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataZoneInfo_CellValueChanged);
            this.dataZoneInfo.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataZoneInfo_CurrentCellDirtyStateChanged);
            // 
            // grpShades
            // 
            this.grpShades.Controls.Add(this.dataShadeInfo);
            this.grpShades.Location = new System.Drawing.Point(6, 433);
            this.grpShades.Name = "grpShades";
            this.grpShades.Size = new System.Drawing.Size(360, 110);
            this.grpShades.TabIndex = 2;
            this.grpShades.TabStop = false;
            this.grpShades.Text = "Shade Groups";
            // 
            // dataShadeInfo
            // 
            this.dataShadeInfo.AllowUserToAddRows = false;
            this.dataShadeInfo.AllowUserToDeleteRows = false;
            this.dataShadeInfo.AllowUserToResizeRows = false;
            this.dataShadeInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataShadeInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataShadeInfo.Location = new System.Drawing.Point(3, 16);
            this.dataShadeInfo.Size = new System.Drawing.Size(354, 91);
            this.dataShadeInfo.Name = "dataShadeInfo";
            this.dataShadeInfo.TabIndex = 0;
            this.dataShadeInfo.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataLabels_CellEndEdit);
            this.dataShadeInfo.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataShadeInfo_CellValidating);
            this.dataShadeInfo.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataShadeInfo_CellValueChanged);
            this.dataShadeInfo.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataShadeInfo_CurrentCellDirtyStateChanged);
            // 
            // chkMinLevel
            // 
            this.chkMinLevel.AutoSize = true;
            this.chkMinLevel.Location = new System.Drawing.Point(576, 44);
            this.chkMinLevel.Name = "chkMinLevel";
            this.chkMinLevel.Size = new System.Drawing.Size(90, 17);
            this.chkMinLevel.TabIndex = 3;
            this.chkMinLevel.Text = "Minimum level";
            this.chkMinLevel.UseVisualStyleBackColor = true;
            this.chkMinLevel.Visible = false;
            this.chkMinLevel.CheckedChanged += new System.EventHandler(this.chkMinLevel_CheckedChanged);
            // 
            // chkDmxAffected
            // 
            this.chkDmxAffected.AutoSize = true;
            this.chkDmxAffected.Location = new System.Drawing.Point(576, 70);
            this.chkDmxAffected.Name = "chkDmxAffected";
            this.chkDmxAffected.Size = new System.Drawing.Size(200, 17);
            this.chkDmxAffected.TabIndex = 4;
            this.chkDmxAffected.Text = "DMX affected by master raise/lower";
            this.chkDmxAffected.UseVisualStyleBackColor = true;
            this.chkDmxAffected.Visible = false;
            this.chkDmxAffected.CheckedChanged += new System.EventHandler(this.chkDmxAffected_CheckedChanged);
            // 
            // tabScenes
            // 
            this.tabScenes.AutoScroll = true;
            this.tabScenes.Controls.Add(this.grpSceneSettings);
            this.tabScenes.Controls.Add(this.lblZoneLevels);
            this.tabScenes.Controls.Add(this.dataZoneLevels);
            this.tabScenes.Controls.Add(this.dataShadeLevels);
            this.tabScenes.Location = new System.Drawing.Point(4, 22);
            this.tabScenes.Name = "tabScenes";
            this.tabScenes.Padding = new System.Windows.Forms.Padding(3);
            this.tabScenes.Size = new System.Drawing.Size(976, 603);
            this.tabScenes.TabIndex = 2;
            this.tabScenes.Text = "Scenes";
            this.tabScenes.UseVisualStyleBackColor = true;
            // 
            // grpSceneSettings
            // 
            this.grpSceneSettings.Controls.Add(this.dataSceneInfo);
            this.grpSceneSettings.Location = new System.Drawing.Point(6, 6);
            this.grpSceneSettings.Name = "grpSceneSettings";
            this.grpSceneSettings.Size = new System.Drawing.Size(360, 440);
            this.grpSceneSettings.TabIndex = 0;
            this.grpSceneSettings.TabStop = false;
            this.grpSceneSettings.Text = "Scene Settings";
            // 
            // dataSceneInfo
            // 
            this.dataSceneInfo.AllowUserToAddRows = false;
            this.dataSceneInfo.AllowUserToDeleteRows = false;
            this.dataSceneInfo.AllowUserToResizeRows = false;
            this.dataSceneInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataSceneInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataSceneInfo.Location = new System.Drawing.Point(3, 16);
            this.dataSceneInfo.Size = new System.Drawing.Size(354, 421);
            this.dataSceneInfo.Name = "dataSceneInfo";
            this.dataSceneInfo.TabIndex = 0;
            this.dataSceneInfo.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataSceneInfo_CellEnter);
            this.dataSceneInfo.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataLabels_CellEndEdit);
            this.dataSceneInfo.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataSceneInfo_CellValidating);
            this.dataSceneInfo.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataSceneInfo_CellValueChanged);
            this.dataSceneInfo.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataSceneInfo_CurrentCellDirtyStateChanged);
            this.dataSceneInfo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataSceneInfo_MouseDown);
            // 
            // lblZoneLevels
            // 
            this.lblZoneLevels.AutoSize = true;
            this.lblZoneLevels.Location = new System.Drawing.Point(380, 10);
            this.lblZoneLevels.Name = "lblZoneLevels";
            this.lblZoneLevels.Size = new System.Drawing.Size(204, 13);
            this.lblZoneLevels.TabIndex = 1;
            this.lblZoneLevels.Text = "Zone levels of the selected scene:";
            // 
            // dataZoneLevels
            // 
            this.dataZoneLevels.AllowUserToAddRows = false;
            this.dataZoneLevels.AllowUserToDeleteRows = false;
            this.dataZoneLevels.AllowUserToResizeRows = false;
            this.dataZoneLevels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataZoneLevels.Location = new System.Drawing.Point(380, 28);
            this.dataZoneLevels.Size = new System.Drawing.Size(440, 400);
            this.dataZoneLevels.Name = "dataZoneLevels";
            this.dataZoneLevels.TabIndex = 2;
            this.dataZoneLevels.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataCheckBoxes_CellContentClick);
            this.dataZoneLevels.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataZoneLevels_CellValueChanged);
            this.dataZoneLevels.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataZoneLevels_CurrentCellDirtyStateChanged);
            // 
            // dataShadeLevels
            // 
            this.dataShadeLevels.AllowUserToAddRows = false;
            this.dataShadeLevels.AllowUserToDeleteRows = false;
            this.dataShadeLevels.AllowUserToResizeRows = false;
            this.dataShadeLevels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataShadeLevels.Location = new System.Drawing.Point(380, 438);
            this.dataShadeLevels.Size = new System.Drawing.Size(340, 100);
            this.dataShadeLevels.Name = "dataShadeLevels";
            this.dataShadeLevels.TabIndex = 3;
            this.dataShadeLevels.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataShadeLevels_CellValueChanged);
            this.dataShadeLevels.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataShadeLevels_CurrentCellDirtyStateChanged);
            // 
            // tabTimeclock
            // 
            this.tabTimeclock.AutoScroll = true;
            this.tabTimeclock.Controls.Add(this.grpTimeFormat);
            this.tabTimeclock.Controls.Add(this.grpAfterHours);
            this.tabTimeclock.Controls.Add(this.grpLocation);
            this.tabTimeclock.Controls.Add(this.grpDST);
            this.tabTimeclock.Controls.Add(this.grpEvents);
            this.tabTimeclock.Controls.Add(this.grpHolidays);
            this.tabTimeclock.Location = new System.Drawing.Point(4, 22);
            this.tabTimeclock.Name = "tabTimeclock";
            this.tabTimeclock.Padding = new System.Windows.Forms.Padding(3);
            this.tabTimeclock.Size = new System.Drawing.Size(976, 603);
            this.tabTimeclock.TabIndex = 3;
            this.tabTimeclock.Text = "Timeclock";
            this.tabTimeclock.UseVisualStyleBackColor = true;
            // 
            // grpTimeFormat
            // 
            this.grpTimeFormat.Controls.Add(this.rdo12Hr);
            this.grpTimeFormat.Controls.Add(this.rdo24Hr);
            this.grpTimeFormat.Location = new System.Drawing.Point(6, 6);
            this.grpTimeFormat.Name = "grpTimeFormat";
            this.grpTimeFormat.Size = new System.Drawing.Size(280, 46);
            this.grpTimeFormat.TabIndex = 0;
            this.grpTimeFormat.TabStop = false;
            this.grpTimeFormat.Text = "Time Format";
            // 
            // rdo12Hr
            // 
            this.rdo12Hr.AutoSize = true;
            this.rdo12Hr.Location = new System.Drawing.Point(12, 19);
            this.rdo12Hr.Name = "rdo12Hr";
            this.rdo12Hr.Size = new System.Drawing.Size(63, 17);
            this.rdo12Hr.TabIndex = 0;
            this.rdo12Hr.TabStop = true;
            this.rdo12Hr.Text = "12 Hour";
            this.rdo12Hr.UseVisualStyleBackColor = true;
            this.rdo12Hr.CheckedChanged += new System.EventHandler(this.rdoTimeFormat_CheckedChanged);
            // 
            // rdo24Hr
            // 
            this.rdo24Hr.AutoSize = true;
            this.rdo24Hr.Location = new System.Drawing.Point(120, 19);
            this.rdo24Hr.Name = "rdo24Hr";
            this.rdo24Hr.Size = new System.Drawing.Size(63, 17);
            this.rdo24Hr.TabIndex = 1;
            this.rdo24Hr.TabStop = true;
            this.rdo24Hr.Text = "24 Hour";
            this.rdo24Hr.UseVisualStyleBackColor = true;
            this.rdo24Hr.CheckedChanged += new System.EventHandler(this.rdoTimeFormat_CheckedChanged);
            // 
            // grpAfterHours
            // 
            this.grpAfterHours.Controls.Add(this.rdoAHEnable);
            this.grpAfterHours.Controls.Add(this.rdoAHDisable);
            this.grpAfterHours.Controls.Add(this.rdoAHFollow);
            this.grpAfterHours.Controls.Add(this.lblDelayToFlash);
            this.grpAfterHours.Controls.Add(this.numDelayToFlash);
            this.grpAfterHours.Controls.Add(this.lblDelayToOff);
            this.grpAfterHours.Controls.Add(this.numDelayToOff);
            this.grpAfterHours.Controls.Add(this.lblFlashCount);
            this.grpAfterHours.Controls.Add(this.numFlashCount);
            this.grpAfterHours.Controls.Add(this.lblAhAction);
            this.grpAfterHours.Controls.Add(this.cboAhAction);
            this.grpAfterHours.Location = new System.Drawing.Point(6, 56);
            this.grpAfterHours.Name = "grpAfterHours";
            this.grpAfterHours.Size = new System.Drawing.Size(280, 194);
            this.grpAfterHours.TabIndex = 1;
            this.grpAfterHours.TabStop = false;
            this.grpAfterHours.Text = "After Hours";
            // 
            // rdoAHEnable
            // 
            this.rdoAHEnable.AutoSize = true;
            this.rdoAHEnable.Location = new System.Drawing.Point(12, 19);
            this.rdoAHEnable.Name = "rdoAHEnable";
            this.rdoAHEnable.Size = new System.Drawing.Size(58, 17);
            this.rdoAHEnable.TabIndex = 0;
            this.rdoAHEnable.TabStop = true;
            this.rdoAHEnable.Text = "Enable";
            this.rdoAHEnable.UseVisualStyleBackColor = true;
            this.rdoAHEnable.CheckedChanged += new System.EventHandler(this.rdoAH_CheckedChanged);
            // 
            // rdoAHDisable
            // 
            this.rdoAHDisable.AutoSize = true;
            this.rdoAHDisable.Location = new System.Drawing.Point(92, 19);
            this.rdoAHDisable.Name = "rdoAHDisable";
            this.rdoAHDisable.Size = new System.Drawing.Size(60, 17);
            this.rdoAHDisable.TabIndex = 1;
            this.rdoAHDisable.TabStop = true;
            this.rdoAHDisable.Text = "Disable";
            this.rdoAHDisable.UseVisualStyleBackColor = true;
            this.rdoAHDisable.CheckedChanged += new System.EventHandler(this.rdoAH_CheckedChanged);
            // 
            // rdoAHFollow
            // 
            this.rdoAHFollow.AutoSize = true;
            this.rdoAHFollow.Location = new System.Drawing.Point(176, 19);
            this.rdoAHFollow.Name = "rdoAHFollow";
            this.rdoAHFollow.Size = new System.Drawing.Size(55, 17);
            this.rdoAHFollow.TabIndex = 2;
            this.rdoAHFollow.TabStop = true;
            this.rdoAHFollow.Text = "Follow";
            this.rdoAHFollow.UseVisualStyleBackColor = true;
            this.rdoAHFollow.CheckedChanged += new System.EventHandler(this.rdoAH_CheckedChanged);
            // 
            // lblDelayToFlash
            // 
            this.lblDelayToFlash.AutoSize = true;
            this.lblDelayToFlash.Location = new System.Drawing.Point(12, 52);
            this.lblDelayToFlash.Name = "lblDelayToFlash";
            this.lblDelayToFlash.Size = new System.Drawing.Size(90, 13);
            this.lblDelayToFlash.TabIndex = 3;
            this.lblDelayToFlash.Text = "Delay to flash:";
            // 
            // numDelayToFlash
            // 
            this.numDelayToFlash.Location = new System.Drawing.Point(150, 50);
            this.numDelayToFlash.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numDelayToFlash.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numDelayToFlash.Name = "numDelayToFlash";
            this.numDelayToFlash.Size = new System.Drawing.Size(80, 20);
            this.numDelayToFlash.TabIndex = 4;
            this.numDelayToFlash.ValueChanged += new System.EventHandler(this.numDelayToFlash_ValueChanged);
            // 
            // lblDelayToOff
            // 
            this.lblDelayToOff.AutoSize = true;
            this.lblDelayToOff.Location = new System.Drawing.Point(12, 80);
            this.lblDelayToOff.Name = "lblDelayToOff";
            this.lblDelayToOff.Size = new System.Drawing.Size(78, 13);
            this.lblDelayToOff.TabIndex = 5;
            this.lblDelayToOff.Text = "Delay to off:";
            // 
            // numDelayToOff
            // 
            this.numDelayToOff.Location = new System.Drawing.Point(150, 78);
            this.numDelayToOff.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numDelayToOff.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numDelayToOff.Name = "numDelayToOff";
            this.numDelayToOff.Size = new System.Drawing.Size(80, 20);
            this.numDelayToOff.TabIndex = 6;
            this.numDelayToOff.ValueChanged += new System.EventHandler(this.numDelayToOff_ValueChanged);
            // 
            // lblFlashCount
            // 
            this.lblFlashCount.AutoSize = true;
            this.lblFlashCount.Location = new System.Drawing.Point(12, 108);
            this.lblFlashCount.Name = "lblFlashCount";
            this.lblFlashCount.Size = new System.Drawing.Size(72, 13);
            this.lblFlashCount.TabIndex = 7;
            this.lblFlashCount.Text = "Flash count:";
            // 
            // numFlashCount
            // 
            this.numFlashCount.Location = new System.Drawing.Point(150, 106);
            this.numFlashCount.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numFlashCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numFlashCount.Name = "numFlashCount";
            this.numFlashCount.Size = new System.Drawing.Size(80, 20);
            this.numFlashCount.TabIndex = 8;
            this.numFlashCount.ValueChanged += new System.EventHandler(this.numFlashCount_ValueChanged);
            // 
            // lblAhAction
            // 
            this.lblAhAction.AutoSize = true;
            this.lblAhAction.Location = new System.Drawing.Point(12, 137);
            this.lblAhAction.Name = "lblAhAction";
            this.lblAhAction.Size = new System.Drawing.Size(42, 13);
            this.lblAhAction.TabIndex = 9;
            this.lblAhAction.Text = "Action:";
            // 
            // cboAhAction
            // 
            this.cboAhAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAhAction.FormattingEnabled = true;
            this.cboAhAction.Location = new System.Drawing.Point(72, 134);
            this.cboAhAction.Name = "cboAhAction";
            this.cboAhAction.Size = new System.Drawing.Size(196, 21);
            this.cboAhAction.TabIndex = 10;
            this.cboAhAction.SelectedIndexChanged += new System.EventHandler(this.cboAhAction_SelectedIndexChanged);
            // 
            // grpLocation
            // 
            this.grpLocation.Controls.Add(this.rdoCountryStateCity);
            this.grpLocation.Controls.Add(this.lblCountry);
            this.grpLocation.Controls.Add(this.cboCountry);
            this.grpLocation.Controls.Add(this.lblState);
            this.grpLocation.Controls.Add(this.cboState);
            this.grpLocation.Controls.Add(this.lblCity);
            this.grpLocation.Controls.Add(this.cboCity);
            this.grpLocation.Controls.Add(this.rdoLatLong);
            this.grpLocation.Controls.Add(this.lblLatitude);
            this.grpLocation.Controls.Add(this.txtLatitude);
            this.grpLocation.Controls.Add(this.cboNS);
            this.grpLocation.Controls.Add(this.lblLongitude);
            this.grpLocation.Controls.Add(this.txtLongitude);
            this.grpLocation.Controls.Add(this.cboEW);
            this.grpLocation.Controls.Add(this.lnkFindCoordinates);
            this.grpLocation.Controls.Add(this.lblTimeZone);
            this.grpLocation.Controls.Add(this.cboTimeZone);
            this.grpLocation.Location = new System.Drawing.Point(292, 6);
            this.grpLocation.Name = "grpLocation";
            this.grpLocation.Size = new System.Drawing.Size(340, 244);
            this.grpLocation.TabIndex = 2;
            this.grpLocation.TabStop = false;
            this.grpLocation.Text = "Location";
            // 
            // rdoCountryStateCity
            // 
            this.rdoCountryStateCity.AutoSize = true;
            this.rdoCountryStateCity.Location = new System.Drawing.Point(12, 19);
            this.rdoCountryStateCity.Name = "rdoCountryStateCity";
            this.rdoCountryStateCity.Size = new System.Drawing.Size(129, 17);
            this.rdoCountryStateCity.TabIndex = 0;
            this.rdoCountryStateCity.TabStop = true;
            this.rdoCountryStateCity.Text = "Country / State / City";
            this.rdoCountryStateCity.UseVisualStyleBackColor = true;
            this.rdoCountryStateCity.CheckedChanged += new System.EventHandler(this.rdoLocation_CheckedChanged);
            // 
            // lblCountry
            // 
            this.lblCountry.AutoSize = true;
            this.lblCountry.Location = new System.Drawing.Point(30, 46);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(48, 13);
            this.lblCountry.TabIndex = 1;
            this.lblCountry.Text = "Country:";
            // 
            // cboCountry
            // 
            this.cboCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCountry.FormattingEnabled = true;
            this.cboCountry.Location = new System.Drawing.Point(104, 43);
            this.cboCountry.Name = "cboCountry";
            this.cboCountry.Size = new System.Drawing.Size(224, 21);
            this.cboCountry.TabIndex = 2;
            this.cboCountry.SelectedIndexChanged += new System.EventHandler(this.cboCountry_SelectedIndexChanged);
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            this.lblState.Location = new System.Drawing.Point(30, 73);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(36, 13);
            this.lblState.TabIndex = 3;
            this.lblState.Text = "State:";
            // 
            // cboState
            // 
            this.cboState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboState.FormattingEnabled = true;
            this.cboState.Location = new System.Drawing.Point(104, 70);
            this.cboState.Name = "cboState";
            this.cboState.Size = new System.Drawing.Size(224, 21);
            this.cboState.TabIndex = 4;
            this.cboState.SelectedIndexChanged += new System.EventHandler(this.cboState_SelectedIndexChanged);
            // 
            // lblCity
            // 
            this.lblCity.AutoSize = true;
            this.lblCity.Location = new System.Drawing.Point(30, 100);
            this.lblCity.Name = "lblCity";
            this.lblCity.Size = new System.Drawing.Size(30, 13);
            this.lblCity.TabIndex = 5;
            this.lblCity.Text = "City:";
            // 
            // cboCity
            // 
            this.cboCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCity.FormattingEnabled = true;
            this.cboCity.Location = new System.Drawing.Point(104, 97);
            this.cboCity.Name = "cboCity";
            this.cboCity.Size = new System.Drawing.Size(224, 21);
            this.cboCity.TabIndex = 6;
            this.cboCity.SelectedIndexChanged += new System.EventHandler(this.cboCity_SelectedIndexChanged);
            // 
            // rdoLatLong
            // 
            this.rdoLatLong.AutoSize = true;
            this.rdoLatLong.Location = new System.Drawing.Point(12, 128);
            this.rdoLatLong.Name = "rdoLatLong";
            this.rdoLatLong.Size = new System.Drawing.Size(124, 17);
            this.rdoLatLong.TabIndex = 7;
            this.rdoLatLong.TabStop = true;
            this.rdoLatLong.Text = "Latitude / Longitude";
            this.rdoLatLong.UseVisualStyleBackColor = true;
            this.rdoLatLong.CheckedChanged += new System.EventHandler(this.rdoLocation_CheckedChanged);
            // 
            // lblLatitude
            // 
            this.lblLatitude.AutoSize = true;
            this.lblLatitude.Location = new System.Drawing.Point(30, 155);
            this.lblLatitude.Name = "lblLatitude";
            this.lblLatitude.Size = new System.Drawing.Size(54, 13);
            this.lblLatitude.TabIndex = 8;
            this.lblLatitude.Text = "Latitude:";
            // 
            // txtLatitude
            // 
            this.txtLatitude.Location = new System.Drawing.Point(104, 152);
            this.txtLatitude.MaxLength = 5;
            this.txtLatitude.Name = "txtLatitude";
            this.txtLatitude.Size = new System.Drawing.Size(60, 20);
            this.txtLatitude.TabIndex = 9;
            this.txtLatitude.TextChanged += new System.EventHandler(this.txtLatitude_TextChanged);
            this.txtLatitude.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLatitude_KeyPress);
            // 
            // cboNS
            // 
            this.cboNS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNS.FormattingEnabled = true;
            this.cboNS.Location = new System.Drawing.Point(170, 152);
            this.cboNS.Name = "cboNS";
            this.cboNS.Size = new System.Drawing.Size(45, 21);
            this.cboNS.TabIndex = 10;
            this.cboNS.SelectedIndexChanged += new System.EventHandler(this.cboNS_SelectedIndexChanged);
            // 
            // lblLongitude
            // 
            this.lblLongitude.AutoSize = true;
            this.lblLongitude.Location = new System.Drawing.Point(30, 182);
            this.lblLongitude.Name = "lblLongitude";
            this.lblLongitude.Size = new System.Drawing.Size(60, 13);
            this.lblLongitude.TabIndex = 11;
            this.lblLongitude.Text = "Longitude:";
            // 
            // txtLongitude
            // 
            this.txtLongitude.Location = new System.Drawing.Point(104, 179);
            this.txtLongitude.MaxLength = 5;
            this.txtLongitude.Name = "txtLongitude";
            this.txtLongitude.Size = new System.Drawing.Size(60, 20);
            this.txtLongitude.TabIndex = 12;
            this.txtLongitude.TextChanged += new System.EventHandler(this.txtLongitude_TextChanged);
            this.txtLongitude.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLongitude_KeyPress);
            // 
            // cboEW
            // 
            this.cboEW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEW.FormattingEnabled = true;
            this.cboEW.Location = new System.Drawing.Point(170, 179);
            this.cboEW.Name = "cboEW";
            this.cboEW.Size = new System.Drawing.Size(45, 21);
            this.cboEW.TabIndex = 13;
            this.cboEW.SelectedIndexChanged += new System.EventHandler(this.cboEW_SelectedIndexChanged);
            // 
            // lnkFindCoordinates
            // 
            this.lnkFindCoordinates.AutoSize = true;
            this.lnkFindCoordinates.Location = new System.Drawing.Point(226, 166);
            this.lnkFindCoordinates.Name = "lnkFindCoordinates";
            this.lnkFindCoordinates.Size = new System.Drawing.Size(100, 13);
            this.lnkFindCoordinates.TabIndex = 14;
            this.lnkFindCoordinates.TabStop = true;
            this.lnkFindCoordinates.Text = "Find my coordinates";
            this.lnkFindCoordinates.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkFindCoordinates_LinkClicked);
            // 
            // lblTimeZone
            // 
            this.lblTimeZone.AutoSize = true;
            this.lblTimeZone.Location = new System.Drawing.Point(30, 210);
            this.lblTimeZone.Name = "lblTimeZone";
            this.lblTimeZone.Size = new System.Drawing.Size(60, 13);
            this.lblTimeZone.TabIndex = 15;
            this.lblTimeZone.Text = "Time Zone:";
            // 
            // cboTimeZone
            // 
            this.cboTimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTimeZone.FormattingEnabled = true;
            this.cboTimeZone.Location = new System.Drawing.Point(104, 207);
            this.cboTimeZone.Name = "cboTimeZone";
            this.cboTimeZone.Size = new System.Drawing.Size(224, 21);
            this.cboTimeZone.TabIndex = 16;
            this.cboTimeZone.SelectedIndexChanged += new System.EventHandler(this.cboTimeZone_SelectedIndexChanged);
            // 
            // grpDST
            // 
            this.grpDST.Controls.Add(this.rdoEnableDST);
            this.grpDST.Controls.Add(this.rdoDisableDST);
            this.grpDST.Controls.Add(this.lblDSTMode);
            this.grpDST.Controls.Add(this.cboDSTMode);
            this.grpDST.Controls.Add(this.lblDSTMonth);
            this.grpDST.Controls.Add(this.lblDSTWeek);
            this.grpDST.Controls.Add(this.lblDSTDay);
            this.grpDST.Controls.Add(this.lblDSTStart);
            this.grpDST.Controls.Add(this.cboDSTStartMonth);
            this.grpDST.Controls.Add(this.cboDSTStartWeek);
            this.grpDST.Controls.Add(this.cboDSTStartDay);
            this.grpDST.Controls.Add(this.lblDSTEnd);
            this.grpDST.Controls.Add(this.cboDSTEndMonth);
            this.grpDST.Controls.Add(this.cboDSTEndWeek);
            this.grpDST.Controls.Add(this.cboDSTEndDay);
            this.grpDST.Controls.Add(this.lblDSTChangeTime);
            this.grpDST.Controls.Add(this.cboDSTChangeTime);
            this.grpDST.Location = new System.Drawing.Point(638, 6);
            this.grpDST.Name = "grpDST";
            this.grpDST.Size = new System.Drawing.Size(332, 244);
            this.grpDST.TabIndex = 3;
            this.grpDST.TabStop = false;
            this.grpDST.Text = "Daylight Saving Time";
            // 
            // rdoEnableDST
            // 
            this.rdoEnableDST.AutoSize = true;
            this.rdoEnableDST.Location = new System.Drawing.Point(12, 19);
            this.rdoEnableDST.Name = "rdoEnableDST";
            this.rdoEnableDST.Size = new System.Drawing.Size(58, 17);
            this.rdoEnableDST.TabIndex = 0;
            this.rdoEnableDST.TabStop = true;
            this.rdoEnableDST.Text = "Enable";
            this.rdoEnableDST.UseVisualStyleBackColor = true;
            this.rdoEnableDST.CheckedChanged += new System.EventHandler(this.rdoDST_CheckedChanged);
            // 
            // rdoDisableDST
            // 
            this.rdoDisableDST.AutoSize = true;
            this.rdoDisableDST.Location = new System.Drawing.Point(92, 19);
            this.rdoDisableDST.Name = "rdoDisableDST";
            this.rdoDisableDST.Size = new System.Drawing.Size(60, 17);
            this.rdoDisableDST.TabIndex = 1;
            this.rdoDisableDST.TabStop = true;
            this.rdoDisableDST.Text = "Disable";
            this.rdoDisableDST.UseVisualStyleBackColor = true;
            this.rdoDisableDST.CheckedChanged += new System.EventHandler(this.rdoDST_CheckedChanged);
            // 
            // lblDSTMode
            // 
            this.lblDSTMode.AutoSize = true;
            this.lblDSTMode.Location = new System.Drawing.Point(12, 49);
            this.lblDSTMode.Name = "lblDSTMode";
            this.lblDSTMode.Size = new System.Drawing.Size(30, 13);
            this.lblDSTMode.TabIndex = 2;
            this.lblDSTMode.Text = "Mode:";
            // 
            // cboDSTMode
            // 
            this.cboDSTMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDSTMode.FormattingEnabled = true;
            this.cboDSTMode.Location = new System.Drawing.Point(84, 46);
            this.cboDSTMode.Name = "cboDSTMode";
            this.cboDSTMode.Size = new System.Drawing.Size(150, 21);
            this.cboDSTMode.TabIndex = 3;
            this.cboDSTMode.SelectedIndexChanged += new System.EventHandler(this.cboDSTMode_SelectedIndexChanged);
            // 
            // lblDSTMonth
            // 
            this.lblDSTMonth.AutoSize = true;
            this.lblDSTMonth.Location = new System.Drawing.Point(84, 80);
            this.lblDSTMonth.Name = "lblDSTMonth";
            this.lblDSTMonth.Size = new System.Drawing.Size(30, 13);
            this.lblDSTMonth.TabIndex = 4;
            this.lblDSTMonth.Text = "Month";
            // 
            // lblDSTWeek
            // 
            this.lblDSTWeek.AutoSize = true;
            this.lblDSTWeek.Location = new System.Drawing.Point(180, 80);
            this.lblDSTWeek.Name = "lblDSTWeek";
            this.lblDSTWeek.Size = new System.Drawing.Size(24, 13);
            this.lblDSTWeek.TabIndex = 5;
            this.lblDSTWeek.Text = "Week";
            // 
            // lblDSTDay
            // 
            this.lblDSTDay.AutoSize = true;
            this.lblDSTDay.Location = new System.Drawing.Point(256, 80);
            this.lblDSTDay.Name = "lblDSTDay";
            this.lblDSTDay.Size = new System.Drawing.Size(18, 13);
            this.lblDSTDay.TabIndex = 6;
            this.lblDSTDay.Text = "Day";
            // 
            // lblDSTStart
            // 
            this.lblDSTStart.AutoSize = true;
            this.lblDSTStart.Location = new System.Drawing.Point(12, 100);
            this.lblDSTStart.Name = "lblDSTStart";
            this.lblDSTStart.Size = new System.Drawing.Size(36, 13);
            this.lblDSTStart.TabIndex = 7;
            this.lblDSTStart.Text = "Start:";
            // 
            // cboDSTStartMonth
            // 
            this.cboDSTStartMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDSTStartMonth.FormattingEnabled = true;
            this.cboDSTStartMonth.Location = new System.Drawing.Point(84, 97);
            this.cboDSTStartMonth.Name = "cboDSTStartMonth";
            this.cboDSTStartMonth.Size = new System.Drawing.Size(90, 21);
            this.cboDSTStartMonth.TabIndex = 8;
            this.cboDSTStartMonth.DropDownWidth = 120;
            this.cboDSTStartMonth.SelectedIndexChanged += new System.EventHandler(this.cboDSTStartMonth_SelectedIndexChanged);
            // 
            // cboDSTStartWeek
            // 
            this.cboDSTStartWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDSTStartWeek.FormattingEnabled = true;
            this.cboDSTStartWeek.Location = new System.Drawing.Point(180, 97);
            this.cboDSTStartWeek.Name = "cboDSTStartWeek";
            this.cboDSTStartWeek.Size = new System.Drawing.Size(70, 21);
            this.cboDSTStartWeek.TabIndex = 9;
            this.cboDSTStartWeek.DropDownWidth = 100;
            this.cboDSTStartWeek.SelectedIndexChanged += new System.EventHandler(this.cboDSTStartWeek_SelectedIndexChanged);
            // 
            // cboDSTStartDay
            // 
            this.cboDSTStartDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDSTStartDay.FormattingEnabled = true;
            this.cboDSTStartDay.Location = new System.Drawing.Point(256, 97);
            this.cboDSTStartDay.Name = "cboDSTStartDay";
            this.cboDSTStartDay.Size = new System.Drawing.Size(70, 21);
            this.cboDSTStartDay.TabIndex = 10;
            this.cboDSTStartDay.DropDownWidth = 100;
            this.cboDSTStartDay.SelectedIndexChanged += new System.EventHandler(this.cboDSTStartDay_SelectedIndexChanged);
            // 
            // lblDSTEnd
            // 
            this.lblDSTEnd.AutoSize = true;
            this.lblDSTEnd.Location = new System.Drawing.Point(12, 127);
            this.lblDSTEnd.Name = "lblDSTEnd";
            this.lblDSTEnd.Size = new System.Drawing.Size(24, 13);
            this.lblDSTEnd.TabIndex = 11;
            this.lblDSTEnd.Text = "End:";
            // 
            // cboDSTEndMonth
            // 
            this.cboDSTEndMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDSTEndMonth.FormattingEnabled = true;
            this.cboDSTEndMonth.Location = new System.Drawing.Point(84, 124);
            this.cboDSTEndMonth.Name = "cboDSTEndMonth";
            this.cboDSTEndMonth.Size = new System.Drawing.Size(90, 21);
            this.cboDSTEndMonth.TabIndex = 12;
            this.cboDSTEndMonth.DropDownWidth = 120;
            this.cboDSTEndMonth.SelectedIndexChanged += new System.EventHandler(this.cboDSTEndMonth_SelectedIndexChanged);
            // 
            // cboDSTEndWeek
            // 
            this.cboDSTEndWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDSTEndWeek.FormattingEnabled = true;
            this.cboDSTEndWeek.Location = new System.Drawing.Point(180, 124);
            this.cboDSTEndWeek.Name = "cboDSTEndWeek";
            this.cboDSTEndWeek.Size = new System.Drawing.Size(70, 21);
            this.cboDSTEndWeek.TabIndex = 13;
            this.cboDSTEndWeek.DropDownWidth = 100;
            this.cboDSTEndWeek.SelectedIndexChanged += new System.EventHandler(this.cboDSTEndWeek_SelectedIndexChanged);
            // 
            // cboDSTEndDay
            // 
            this.cboDSTEndDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDSTEndDay.FormattingEnabled = true;
            this.cboDSTEndDay.Location = new System.Drawing.Point(256, 124);
            this.cboDSTEndDay.Name = "cboDSTEndDay";
            this.cboDSTEndDay.Size = new System.Drawing.Size(70, 21);
            this.cboDSTEndDay.TabIndex = 14;
            this.cboDSTEndDay.DropDownWidth = 100;
            this.cboDSTEndDay.SelectedIndexChanged += new System.EventHandler(this.cboDSTEndDay_SelectedIndexChanged);
            // 
            // lblDSTChangeTime
            // 
            this.lblDSTChangeTime.AutoSize = true;
            this.lblDSTChangeTime.Location = new System.Drawing.Point(12, 158);
            this.lblDSTChangeTime.Name = "lblDSTChangeTime";
            this.lblDSTChangeTime.Size = new System.Drawing.Size(72, 13);
            this.lblDSTChangeTime.TabIndex = 15;
            this.lblDSTChangeTime.Text = "Change time:";
            // 
            // cboDSTChangeTime
            // 
            this.cboDSTChangeTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDSTChangeTime.FormattingEnabled = true;
            this.cboDSTChangeTime.Location = new System.Drawing.Point(84, 155);
            this.cboDSTChangeTime.Name = "cboDSTChangeTime";
            this.cboDSTChangeTime.Size = new System.Drawing.Size(90, 21);
            this.cboDSTChangeTime.TabIndex = 16;
            this.cboDSTChangeTime.DropDownWidth = 120;
            this.cboDSTChangeTime.SelectedIndexChanged += new System.EventHandler(this.cboDSTChangeTime_SelectedIndexChanged);
            // 
            // grpEvents
            // 
            this.grpEvents.Controls.Add(this.dataEventsSunday);
            this.grpEvents.Location = new System.Drawing.Point(6, 256);
            this.grpEvents.Name = "grpEvents";
            this.grpEvents.Size = new System.Drawing.Size(770, 340);
            this.grpEvents.TabIndex = 4;
            this.grpEvents.TabStop = false;
            this.grpEvents.Text = "Events (right click a cell to add, edit or remove)";
            // 
            // dataEventsSunday
            // 
            this.dataEventsSunday.AllowUserToAddRows = false;
            this.dataEventsSunday.AllowUserToDeleteRows = false;
            this.dataEventsSunday.AllowUserToResizeRows = false;
            this.dataEventsSunday.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataEventsSunday.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataEventsSunday.Location = new System.Drawing.Point(6, 19);
            this.dataEventsSunday.MultiSelect = false;
            this.dataEventsSunday.Name = "dataEventsSunday";
            this.dataEventsSunday.ReadOnly = true;
            this.dataEventsSunday.RowHeadersVisible = false;
            this.dataEventsSunday.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataEventsSunday.Size = new System.Drawing.Size(758, 315);
            this.dataEventsSunday.TabIndex = 0;
            this.dataEventsSunday.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataEventsSunday_CellPainting);
            this.dataEventsSunday.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataEventsSunday_MouseDoubleClick);
            this.dataEventsSunday.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataTimeclockEvents_MouseUp);
            // 
            // grpHolidays
            // 
            this.grpHolidays.Controls.Add(this.dataHolidays);
            this.grpHolidays.Location = new System.Drawing.Point(782, 256);
            this.grpHolidays.Name = "grpHolidays";
            this.grpHolidays.Size = new System.Drawing.Size(188, 340);
            this.grpHolidays.TabIndex = 5;
            this.grpHolidays.TabStop = false;
            this.grpHolidays.Text = "Holidays";
            // 
            // dataHolidays
            // 
            this.dataHolidays.AllowUserToDeleteRows = false;
            this.dataHolidays.AllowUserToResizeRows = false;
            this.dataHolidays.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataHolidays.ContextMenuStrip = this.mnuHolidays;
            this.dataHolidays.Location = new System.Drawing.Point(6, 19);
            this.dataHolidays.MultiSelect = false;
            this.dataHolidays.Name = "dataHolidays";
            this.dataHolidays.Size = new System.Drawing.Size(176, 315);
            this.dataHolidays.TabIndex = 0;
            this.dataHolidays.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataHolidays_CellBeginEdit);
            this.dataHolidays.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataHolidays_CellValueChanged);
            this.dataHolidays.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataHolidays_CurrentCellDirtyStateChanged);
            this.dataHolidays.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataHolidays_RowsRemoved);
            this.dataHolidays.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataHolidays_KeyDown);
            this.dataHolidays.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataHolidays_MouseDown);
            // Mono's grid selects the clicked cell after MouseDown; the row is selected again on MouseUp.
            this.dataHolidays.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataHolidays_MouseDown);
            // 
            // tabSensors
            // 
            this.tabSensors.AutoScroll = true;
            this.tabSensors.Controls.Add(this.grpOccupancy);
            this.tabSensors.Controls.Add(this.grpDaylighting);
            this.tabSensors.Location = new System.Drawing.Point(4, 22);
            this.tabSensors.Name = "tabSensors";
            this.tabSensors.Padding = new System.Windows.Forms.Padding(3);
            this.tabSensors.Size = new System.Drawing.Size(976, 603);
            this.tabSensors.TabIndex = 4;
            this.tabSensors.Text = "Sensors";
            this.tabSensors.UseVisualStyleBackColor = true;
            // 
            // grpOccupancy
            // 
            this.grpOccupancy.Controls.Add(this.lblOccupancyMode);
            this.grpOccupancy.Controls.Add(this.cboOccupancyMode);
            this.grpOccupancy.Controls.Add(this.occupiedActionLabel);
            this.grpOccupancy.Controls.Add(this.cboOccupiedAction);
            this.grpOccupancy.Controls.Add(this.unoccupiedActionLabel);
            this.grpOccupancy.Controls.Add(this.cboUnoccupiedAction);
            this.grpOccupancy.Controls.Add(this.lblGracePeriod);
            this.grpOccupancy.Controls.Add(this.numGracePeriod);
            this.grpOccupancy.Controls.Add(this.lblAutoTurnoff);
            this.grpOccupancy.Controls.Add(this.numAutoTurnoff);
            this.grpOccupancy.Controls.Add(this.lblVacancyDelay);
            this.grpOccupancy.Controls.Add(this.numVacancyDelay);
            this.grpOccupancy.Controls.Add(this.lblZoneFade);
            this.grpOccupancy.Controls.Add(this.cboZoneFade);
            this.grpOccupancy.Controls.Add(this.dataOccLevels);
            this.grpOccupancy.Location = new System.Drawing.Point(6, 6);
            this.grpOccupancy.Name = "grpOccupancy";
            this.grpOccupancy.Size = new System.Drawing.Size(620, 590);
            this.grpOccupancy.TabIndex = 0;
            this.grpOccupancy.TabStop = false;
            this.grpOccupancy.Text = "Occupancy";
            // 
            // lblOccupancyMode
            // 
            this.lblOccupancyMode.AutoSize = true;
            this.lblOccupancyMode.Location = new System.Drawing.Point(12, 25);
            this.lblOccupancyMode.Name = "lblOccupancyMode";
            this.lblOccupancyMode.Size = new System.Drawing.Size(90, 13);
            this.lblOccupancyMode.TabIndex = 0;
            this.lblOccupancyMode.Text = "Occupancy mode:";
            // 
            // cboOccupancyMode
            // 
            this.cboOccupancyMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOccupancyMode.FormattingEnabled = true;
            this.cboOccupancyMode.Location = new System.Drawing.Point(150, 22);
            this.cboOccupancyMode.Name = "cboOccupancyMode";
            this.cboOccupancyMode.Size = new System.Drawing.Size(220, 21);
            this.cboOccupancyMode.TabIndex = 1;
            this.cboOccupancyMode.SelectedIndexChanged += new System.EventHandler(this.cboOccupancyMode_SelectedIndexChanged);
            // 
            // occupiedActionLabel
            // 
            this.occupiedActionLabel.AutoSize = true;
            this.occupiedActionLabel.Location = new System.Drawing.Point(12, 55);
            this.occupiedActionLabel.Name = "occupiedActionLabel";
            this.occupiedActionLabel.Size = new System.Drawing.Size(87, 13);
            this.occupiedActionLabel.TabIndex = 2;
            this.occupiedActionLabel.Text = "Occupied action:";
            // 
            // cboOccupiedAction
            // 
            this.cboOccupiedAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOccupiedAction.FormattingEnabled = true;
            this.cboOccupiedAction.Location = new System.Drawing.Point(150, 52);
            this.cboOccupiedAction.Name = "cboOccupiedAction";
            this.cboOccupiedAction.Size = new System.Drawing.Size(220, 21);
            this.cboOccupiedAction.TabIndex = 3;
            this.cboOccupiedAction.SelectedIndexChanged += new System.EventHandler(this.cboOccupiedAction_SelectedIndexChanged);
            // 
            // unoccupiedActionLabel
            // 
            this.unoccupiedActionLabel.AutoSize = true;
            this.unoccupiedActionLabel.Location = new System.Drawing.Point(12, 85);
            this.unoccupiedActionLabel.Name = "unoccupiedActionLabel";
            this.unoccupiedActionLabel.Size = new System.Drawing.Size(99, 13);
            this.unoccupiedActionLabel.TabIndex = 4;
            this.unoccupiedActionLabel.Text = "Unoccupied action:";
            // 
            // cboUnoccupiedAction
            // 
            this.cboUnoccupiedAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboUnoccupiedAction.FormattingEnabled = true;
            this.cboUnoccupiedAction.Location = new System.Drawing.Point(150, 82);
            this.cboUnoccupiedAction.Name = "cboUnoccupiedAction";
            this.cboUnoccupiedAction.Size = new System.Drawing.Size(220, 21);
            this.cboUnoccupiedAction.TabIndex = 5;
            this.cboUnoccupiedAction.SelectedIndexChanged += new System.EventHandler(this.cboUnoccupiedAction_SelectedIndexChanged);
            // 
            // lblGracePeriod
            // 
            this.lblGracePeriod.AutoSize = true;
            this.lblGracePeriod.Location = new System.Drawing.Point(12, 115);
            this.lblGracePeriod.Name = "lblGracePeriod";
            this.lblGracePeriod.Size = new System.Drawing.Size(78, 13);
            this.lblGracePeriod.TabIndex = 6;
            this.lblGracePeriod.Text = "Grace period:";
            // 
            // numGracePeriod
            // 
            this.numGracePeriod.Location = new System.Drawing.Point(150, 113);
            this.numGracePeriod.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numGracePeriod.Name = "numGracePeriod";
            this.numGracePeriod.Size = new System.Drawing.Size(80, 20);
            this.numGracePeriod.TabIndex = 7;
            this.numGracePeriod.ValueChanged += new System.EventHandler(this.numGracePeriod_ValueChanged);
            // 
            // lblAutoTurnoff
            // 
            this.lblAutoTurnoff.AutoSize = true;
            this.lblAutoTurnoff.Location = new System.Drawing.Point(12, 145);
            this.lblAutoTurnoff.Name = "lblAutoTurnoff";
            this.lblAutoTurnoff.Size = new System.Drawing.Size(120, 13);
            this.lblAutoTurnoff.TabIndex = 8;
            this.lblAutoTurnoff.Text = "Auto turn-off timer:";
            // 
            // numAutoTurnoff
            // 
            this.numAutoTurnoff.Location = new System.Drawing.Point(150, 143);
            this.numAutoTurnoff.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numAutoTurnoff.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numAutoTurnoff.Name = "numAutoTurnoff";
            this.numAutoTurnoff.Size = new System.Drawing.Size(80, 20);
            this.numAutoTurnoff.TabIndex = 9;
            this.numAutoTurnoff.ValueChanged += new System.EventHandler(this.numAutoTurnoff_ValueChanged);
            // 
            // lblVacancyDelay
            // 
            this.lblVacancyDelay.AutoSize = true;
            this.lblVacancyDelay.Location = new System.Drawing.Point(12, 175);
            this.lblVacancyDelay.Name = "lblVacancyDelay";
            this.lblVacancyDelay.Size = new System.Drawing.Size(84, 13);
            this.lblVacancyDelay.TabIndex = 10;
            this.lblVacancyDelay.Text = "Vacancy delay:";
            // 
            // numVacancyDelay
            // 
            this.numVacancyDelay.Location = new System.Drawing.Point(150, 173);
            this.numVacancyDelay.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numVacancyDelay.Name = "numVacancyDelay";
            this.numVacancyDelay.Size = new System.Drawing.Size(80, 20);
            this.numVacancyDelay.TabIndex = 11;
            this.numVacancyDelay.ValueChanged += new System.EventHandler(this.numVacancyDelay_ValueChanged);
            // 
            // lblZoneFade
            // 
            this.lblZoneFade.AutoSize = true;
            this.lblZoneFade.Location = new System.Drawing.Point(12, 205);
            this.lblZoneFade.Name = "lblZoneFade";
            this.lblZoneFade.Size = new System.Drawing.Size(90, 13);
            this.lblZoneFade.TabIndex = 12;
            this.lblZoneFade.Text = "Zone mode fade:";
            // 
            // cboZoneFade
            // 
            this.cboZoneFade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboZoneFade.FormattingEnabled = true;
            this.cboZoneFade.Location = new System.Drawing.Point(150, 202);
            this.cboZoneFade.Name = "cboZoneFade";
            this.cboZoneFade.Size = new System.Drawing.Size(220, 21);
            this.cboZoneFade.TabIndex = 13;
            this.cboZoneFade.SelectedIndexChanged += new System.EventHandler(this.cboZoneFade_SelectedIndexChanged);
            // 
            // dataOccLevels
            // 
            this.dataOccLevels.AllowUserToAddRows = false;
            this.dataOccLevels.AllowUserToDeleteRows = false;
            this.dataOccLevels.AllowUserToResizeRows = false;
            this.dataOccLevels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataOccLevels.Location = new System.Drawing.Point(12, 236);
            this.dataOccLevels.Size = new System.Drawing.Size(596, 344);
            this.dataOccLevels.Name = "dataOccLevels";
            this.dataOccLevels.TabIndex = 14;
            this.dataOccLevels.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataCheckBoxes_CellContentClick);
            this.dataOccLevels.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataOccLevels_CellValueChanged);
            this.dataOccLevels.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataOccLevels_CurrentCellDirtyStateChanged);
            // 
            // grpDaylighting
            // 
            this.grpDaylighting.Controls.Add(this.lblDaylightMode);
            this.grpDaylighting.Controls.Add(this.cboDaylightMode);
            this.grpDaylighting.Controls.Add(this.dataDaylightEnabled);
            this.grpDaylighting.Location = new System.Drawing.Point(632, 6);
            this.grpDaylighting.Name = "grpDaylighting";
            this.grpDaylighting.Size = new System.Drawing.Size(338, 590);
            this.grpDaylighting.TabIndex = 1;
            this.grpDaylighting.TabStop = false;
            this.grpDaylighting.Text = "Daylighting";
            // 
            // lblDaylightMode
            // 
            this.lblDaylightMode.AutoSize = true;
            this.lblDaylightMode.Location = new System.Drawing.Point(12, 25);
            this.lblDaylightMode.Name = "lblDaylightMode";
            this.lblDaylightMode.Size = new System.Drawing.Size(84, 13);
            this.lblDaylightMode.TabIndex = 0;
            this.lblDaylightMode.Text = "Daylight mode:";
            // 
            // cboDaylightMode
            // 
            this.cboDaylightMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDaylightMode.FormattingEnabled = true;
            this.cboDaylightMode.Location = new System.Drawing.Point(100, 22);
            this.cboDaylightMode.Name = "cboDaylightMode";
            this.cboDaylightMode.Size = new System.Drawing.Size(226, 21);
            this.cboDaylightMode.TabIndex = 1;
            this.cboDaylightMode.SelectedIndexChanged += new System.EventHandler(this.cboDaylightMode_SelectedIndexChanged);
            // 
            // dataDaylightEnabled
            // 
            this.dataDaylightEnabled.AllowUserToAddRows = false;
            this.dataDaylightEnabled.AllowUserToDeleteRows = false;
            this.dataDaylightEnabled.AllowUserToResizeRows = false;
            this.dataDaylightEnabled.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataDaylightEnabled.Location = new System.Drawing.Point(12, 52);
            this.dataDaylightEnabled.Size = new System.Drawing.Size(314, 528);
            this.dataDaylightEnabled.Name = "dataDaylightEnabled";
            this.dataDaylightEnabled.TabIndex = 2;
            this.dataDaylightEnabled.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataCheckBoxes_CellContentClick);
            this.dataDaylightEnabled.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataDaylightEnabled_CellValueChanged);
            this.dataDaylightEnabled.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataDaylightEnabled_CurrentCellDirtyStateChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deviceToolStripStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 658);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(984, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // deviceToolStripStatusLabel
            // 
            this.deviceToolStripStatusLabel.Name = "deviceToolStripStatusLabel";
            this.deviceToolStripStatusLabel.Size = new System.Drawing.Size(142, 17);
            this.deviceToolStripStatusLabel.Text = "Device: <Not connected>";
            // 
            // tmrConnection
            // 
            this.tmrConnection.Interval = 1000;
            this.tmrConnection.Tick += new System.EventHandler(this.tmrConnection_Tick);
            // 
            // mnuEvents
            // 
            this.mnuEvents.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddEvent,
            this.mnuEditEvent,
            this.mnuRemoveEvent});
            this.mnuEvents.Name = "mnuEvents";
            this.mnuEvents.Size = new System.Drawing.Size(118, 70);
            // 
            // mnuAddEvent
            // 
            this.mnuAddEvent.Name = "mnuAddEvent";
            this.mnuAddEvent.Size = new System.Drawing.Size(117, 22);
            this.mnuAddEvent.Text = "Add";
            this.mnuAddEvent.Click += new System.EventHandler(this.mnuAddEvent_Click);
            // 
            // mnuEditEvent
            // 
            this.mnuEditEvent.Name = "mnuEditEvent";
            this.mnuEditEvent.Size = new System.Drawing.Size(117, 22);
            this.mnuEditEvent.Text = "Edit";
            this.mnuEditEvent.Click += new System.EventHandler(this.mnuEditEvent_Click);
            // 
            // mnuRemoveEvent
            // 
            this.mnuRemoveEvent.Name = "mnuRemoveEvent";
            this.mnuRemoveEvent.Size = new System.Drawing.Size(117, 22);
            this.mnuRemoveEvent.Text = "Remove";
            this.mnuRemoveEvent.Click += new System.EventHandler(this.mnuRemoveEvent_Click);
            // 
            // mnuHolidays
            // 
            this.mnuHolidays.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDeleteHoliday});
            this.mnuHolidays.Name = "mnuHolidays";
            this.mnuHolidays.Size = new System.Drawing.Size(108, 26);
            // 
            // mnuDeleteHoliday
            // 
            this.mnuDeleteHoliday.Name = "mnuDeleteHoliday";
            this.mnuDeleteHoliday.Size = new System.Drawing.Size(107, 22);
            this.mnuDeleteHoliday.Text = "Delete";
            this.mnuDeleteHoliday.Click += new System.EventHandler(this.mnuDeleteHoliday_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 680);
            this.Controls.Add(this.tabSections);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(700, 500);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Belridor GRAFIK Eye® QS Single Unit Programmer 8.1.2";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.mnuEvents.ResumeLayout(false);
            this.mnuHolidays.ResumeLayout(false);
            this.tabSections.ResumeLayout(false);
            this.tabSetup.ResumeLayout(false);
            this.tabSetup.PerformLayout();
            this.tabZones.ResumeLayout(false);
            this.tabZones.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataZoneLevels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataShadeLevels)).EndInit();
            this.tabScenes.ResumeLayout(false);
            this.tabScenes.PerformLayout();
            this.tabTimeclock.ResumeLayout(false);
            this.tabTimeclock.PerformLayout();
            this.tabSensors.ResumeLayout(false);
            this.tabSensors.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataZoneInfo)).EndInit();
            this.grpZones.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataShadeInfo)).EndInit();
            this.grpShades.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataSceneInfo)).EndInit();
            this.grpSceneSettings.ResumeLayout(false);
            this.grpTimeFormat.ResumeLayout(false);
            this.grpTimeFormat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayToFlash)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayToOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFlashCount)).EndInit();
            this.grpAfterHours.ResumeLayout(false);
            this.grpAfterHours.PerformLayout();
            this.grpLocation.ResumeLayout(false);
            this.grpLocation.PerformLayout();
            this.grpDST.ResumeLayout(false);
            this.grpDST.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataEventsSunday)).EndInit();
            this.grpEvents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataHolidays)).EndInit();
            this.grpHolidays.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numGracePeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAutoTurnoff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVacancyDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataOccLevels)).EndInit();
            this.grpOccupancy.ResumeLayout(false);
            this.grpOccupancy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataDaylightEnabled)).EndInit();
            this.grpDaylighting.ResumeLayout(false);
            this.grpDaylighting.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem transferToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem privacyNoticeToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel deviceToolStripStatusLabel;
        private System.Windows.Forms.Timer tmrConnection;
        private System.Windows.Forms.ContextMenuStrip mnuEvents;
        private System.Windows.Forms.ToolStripMenuItem mnuAddEvent;
        private System.Windows.Forms.ToolStripMenuItem mnuEditEvent;
        private System.Windows.Forms.ToolStripMenuItem mnuRemoveEvent;
        private System.Windows.Forms.ContextMenuStrip mnuHolidays;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteHoliday;
        private System.Windows.Forms.TabControl tabSections;
        private System.Windows.Forms.TabPage tabSetup;
        private System.Windows.Forms.TabPage tabZones;
        private System.Windows.Forms.TabPage tabScenes;
        private System.Windows.Forms.TabPage tabTimeclock;
        private System.Windows.Forms.TabPage tabSensors;
        private System.Windows.Forms.Label lblFirmware;
        private System.Windows.Forms.ComboBox cboFirmware;
        private System.Windows.Forms.Label lblDevType;
        private System.Windows.Forms.ComboBox cboDevType;
        private System.Windows.Forms.Label lblNumZones;
        private System.Windows.Forms.ComboBox cboNumZones;
        private System.Windows.Forms.Label lblNumShades;
        private System.Windows.Forms.ComboBox cboNumShades;
        private System.Windows.Forms.Label lblIR;
        private System.Windows.Forms.CheckBox chkIR;
        private System.Windows.Forms.Label lblBacklight;
        private System.Windows.Forms.CheckBox chkBacklight;
        private System.Windows.Forms.Label lblSaveMode;
        private System.Windows.Forms.ComboBox cboSaveMode;
        private System.Windows.Forms.Label lblWirelessMode;
        private System.Windows.Forms.ComboBox cboWirelessMode;
        private System.Windows.Forms.Label lblCciType;
        private System.Windows.Forms.ComboBox cboCciType;
        private System.Windows.Forms.Label lblCciMode;
        private System.Windows.Forms.ComboBox cboCciMode;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Button btnPassword;
        private System.Windows.Forms.LinkLabel lnkAdvanced;
        private System.Windows.Forms.GroupBox grpZones;
        private System.Windows.Forms.DataGridView dataZoneInfo;
        private System.Windows.Forms.GroupBox grpShades;
        private System.Windows.Forms.DataGridView dataShadeInfo;
        private System.Windows.Forms.CheckBox chkMinLevel;
        private System.Windows.Forms.CheckBox chkDmxAffected;
        private System.Windows.Forms.GroupBox grpSceneSettings;
        private System.Windows.Forms.DataGridView dataSceneInfo;
        private System.Windows.Forms.Label lblZoneLevels;
        private System.Windows.Forms.DataGridView dataZoneLevels;
        private System.Windows.Forms.DataGridView dataShadeLevels;
        private System.Windows.Forms.GroupBox grpTimeFormat;
        private System.Windows.Forms.RadioButton rdo12Hr;
        private System.Windows.Forms.RadioButton rdo24Hr;
        private System.Windows.Forms.GroupBox grpAfterHours;
        private System.Windows.Forms.RadioButton rdoAHEnable;
        private System.Windows.Forms.RadioButton rdoAHDisable;
        private System.Windows.Forms.RadioButton rdoAHFollow;
        private System.Windows.Forms.Label lblDelayToFlash;
        private System.Windows.Forms.NumericUpDown numDelayToFlash;
        private System.Windows.Forms.Label lblDelayToOff;
        private System.Windows.Forms.NumericUpDown numDelayToOff;
        private System.Windows.Forms.Label lblFlashCount;
        private System.Windows.Forms.NumericUpDown numFlashCount;
        private System.Windows.Forms.Label lblAhAction;
        private System.Windows.Forms.ComboBox cboAhAction;
        private System.Windows.Forms.GroupBox grpLocation;
        private System.Windows.Forms.RadioButton rdoCountryStateCity;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.ComboBox cboCountry;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.ComboBox cboState;
        private System.Windows.Forms.Label lblCity;
        private System.Windows.Forms.ComboBox cboCity;
        private System.Windows.Forms.RadioButton rdoLatLong;
        private System.Windows.Forms.Label lblLatitude;
        private System.Windows.Forms.TextBox txtLatitude;
        private System.Windows.Forms.ComboBox cboNS;
        private System.Windows.Forms.Label lblLongitude;
        private System.Windows.Forms.TextBox txtLongitude;
        private System.Windows.Forms.ComboBox cboEW;
        private System.Windows.Forms.LinkLabel lnkFindCoordinates;
        private System.Windows.Forms.Label lblTimeZone;
        private System.Windows.Forms.ComboBox cboTimeZone;
        private System.Windows.Forms.GroupBox grpDST;
        private System.Windows.Forms.RadioButton rdoEnableDST;
        private System.Windows.Forms.RadioButton rdoDisableDST;
        private System.Windows.Forms.Label lblDSTMode;
        private System.Windows.Forms.Label lblDSTMonth;
        private System.Windows.Forms.Label lblDSTWeek;
        private System.Windows.Forms.Label lblDSTDay;
        private System.Windows.Forms.Label lblDSTStart;
        private System.Windows.Forms.ComboBox cboDSTStartMonth;
        private System.Windows.Forms.ComboBox cboDSTStartWeek;
        private System.Windows.Forms.ComboBox cboDSTStartDay;
        private System.Windows.Forms.Label lblDSTEnd;
        private System.Windows.Forms.ComboBox cboDSTEndMonth;
        private System.Windows.Forms.ComboBox cboDSTEndWeek;
        private System.Windows.Forms.ComboBox cboDSTEndDay;
        private System.Windows.Forms.Label lblDSTChangeTime;
        private System.Windows.Forms.ComboBox cboDSTChangeTime;
        private System.Windows.Forms.GroupBox grpEvents;
        private System.Windows.Forms.DataGridView dataEventsSunday;
        private System.Windows.Forms.GroupBox grpHolidays;
        private System.Windows.Forms.DataGridView dataHolidays;
        private System.Windows.Forms.GroupBox grpOccupancy;
        private System.Windows.Forms.Label lblOccupancyMode;
        private System.Windows.Forms.ComboBox cboOccupancyMode;
        private System.Windows.Forms.Label occupiedActionLabel;
        private System.Windows.Forms.ComboBox cboOccupiedAction;
        private System.Windows.Forms.Label unoccupiedActionLabel;
        private System.Windows.Forms.ComboBox cboUnoccupiedAction;
        private System.Windows.Forms.Label lblGracePeriod;
        private System.Windows.Forms.NumericUpDown numGracePeriod;
        private System.Windows.Forms.Label lblAutoTurnoff;
        private System.Windows.Forms.NumericUpDown numAutoTurnoff;
        private System.Windows.Forms.Label lblVacancyDelay;
        private System.Windows.Forms.NumericUpDown numVacancyDelay;
        private System.Windows.Forms.Label lblZoneFade;
        private System.Windows.Forms.ComboBox cboZoneFade;
        private System.Windows.Forms.DataGridView dataOccLevels;
        private System.Windows.Forms.GroupBox grpDaylighting;
        private System.Windows.Forms.Label lblDaylightMode;
        private System.Windows.Forms.ComboBox cboDaylightMode;
        private System.Windows.Forms.DataGridView dataDaylightEnabled;
    }
}
