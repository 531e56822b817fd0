namespace SUP
{
    partial class Transfer
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.GroupBox grpSections;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.GroupBox grpProgress;
        private System.Windows.Forms.CheckBox chkSetup;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.CheckBox chkSensors;
        private System.Windows.Forms.CheckBox chkTimeclock;
        private System.Windows.Forms.CheckBox chkScenes;
        private System.Windows.Forms.CheckBox chkZones;
        private System.Windows.Forms.Button btnCancelTransfer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Transfer));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.grpSections = new System.Windows.Forms.GroupBox();
            this.chkSensors = new System.Windows.Forms.CheckBox();
            this.chkTimeclock = new System.Windows.Forms.CheckBox();
            this.chkScenes = new System.Windows.Forms.CheckBox();
            this.chkZones = new System.Windows.Forms.CheckBox();
            this.chkSetup = new System.Windows.Forms.CheckBox();
            this.grpProgress = new System.Windows.Forms.GroupBox();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnWrite = new System.Windows.Forms.Button();
            this.btnCancelTransfer = new System.Windows.Forms.Button();
            this.grpSections.SuspendLayout();
            this.grpProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(6, 19);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(393, 24);
            this.progressBar.TabIndex = 0;
            // 
            // grpSections
            // 
            this.grpSections.Controls.Add(this.chkSensors);
            this.grpSections.Controls.Add(this.chkTimeclock);
            this.grpSections.Controls.Add(this.chkScenes);
            this.grpSections.Controls.Add(this.chkZones);
            this.grpSections.Controls.Add(this.chkSetup);
            this.grpSections.Location = new System.Drawing.Point(12, 12);
            this.grpSections.Name = "grpSections";
            this.grpSections.Size = new System.Drawing.Size(405, 44);
            this.grpSections.TabIndex = 1;
            this.grpSections.TabStop = false;
            this.grpSections.Text = "Sections To Transfer";
            // 
            // chkSensors
            // 
            this.chkSensors.AutoSize = true;
            this.chkSensors.Checked = true;
            this.chkSensors.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSensors.Location = new System.Drawing.Point(337, 19);
            this.chkSensors.Name = "chkSensors";
            this.chkSensors.Size = new System.Drawing.Size(64, 17);
            this.chkSensors.TabIndex = 5;
            this.chkSensors.Text = "Sensors";
            this.chkSensors.UseVisualStyleBackColor = true;
            // 
            // chkTimeclock
            // 
            this.chkTimeclock.AutoSize = true;
            this.chkTimeclock.Checked = true;
            this.chkTimeclock.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTimeclock.Location = new System.Drawing.Point(256, 19);
            this.chkTimeclock.Name = "chkTimeclock";
            this.chkTimeclock.Size = new System.Drawing.Size(75, 17);
            this.chkTimeclock.TabIndex = 4;
            this.chkTimeclock.Text = "Timeclock";
            this.chkTimeclock.UseVisualStyleBackColor = true;
            // 
            // chkScenes
            // 
            this.chkScenes.AutoSize = true;
            this.chkScenes.Checked = true;
            this.chkScenes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkScenes.Location = new System.Drawing.Point(188, 19);
            this.chkScenes.Name = "chkScenes";
            this.chkScenes.Size = new System.Drawing.Size(62, 17);
            this.chkScenes.TabIndex = 3;
            this.chkScenes.Text = "Scenes";
            this.chkScenes.UseVisualStyleBackColor = true;
            // 
            // chkZones
            // 
            this.chkZones.AutoSize = true;
            this.chkZones.Checked = true;
            this.chkZones.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkZones.Location = new System.Drawing.Point(66, 19);
            this.chkZones.Name = "chkZones";
            this.chkZones.Size = new System.Drawing.Size(116, 17);
            this.chkZones.TabIndex = 2;
            this.chkZones.Text = "Zones and Shades";
            this.chkZones.UseVisualStyleBackColor = true;
            // 
            // chkSetup
            // 
            this.chkSetup.AutoSize = true;
            this.chkSetup.Checked = true;
            this.chkSetup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSetup.Location = new System.Drawing.Point(6, 19);
            this.chkSetup.Name = "chkSetup";
            this.chkSetup.Size = new System.Drawing.Size(54, 17);
            this.chkSetup.TabIndex = 1;
            this.chkSetup.Text = "Setup";
            this.chkSetup.UseVisualStyleBackColor = true;
            // 
            // grpProgress
            // 
            this.grpProgress.Controls.Add(this.progressBar);
            this.grpProgress.Location = new System.Drawing.Point(12, 105);
            this.grpProgress.Name = "grpProgress";
            this.grpProgress.Size = new System.Drawing.Size(405, 50);
            this.grpProgress.TabIndex = 3;
            this.grpProgress.TabStop = false;
            this.grpProgress.Text = "Progress";
            // 
            // btnRead
            // 
            this.btnRead.Location = new System.Drawing.Point(12, 62);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(178, 37);
            this.btnRead.TabIndex = 0;
            this.btnRead.Text = "Read From Device";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // btnWrite
            // 
            this.btnWrite.Location = new System.Drawing.Point(239, 62);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(178, 37);
            this.btnWrite.TabIndex = 4;
            this.btnWrite.Text = "Write To Device";
            this.btnWrite.UseVisualStyleBackColor = true;
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            // 
            // btnCancelTransfer
            // 
            this.btnCancelTransfer.Enabled = false;
            this.btnCancelTransfer.Location = new System.Drawing.Point(165, 161);
            this.btnCancelTransfer.Name = "btnCancelTransfer";
            this.btnCancelTransfer.Size = new System.Drawing.Size(97, 32);
            this.btnCancelTransfer.TabIndex = 6;
            this.btnCancelTransfer.Text = "Cancel Transfer";
            this.btnCancelTransfer.UseVisualStyleBackColor = true;
            this.btnCancelTransfer.Click += new System.EventHandler(this.btnCancelTransfer_Click);
            // 
            // Transfer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(423, 203);
            this.Controls.Add(this.btnCancelTransfer);
            this.Controls.Add(this.btnWrite);
            this.Controls.Add(this.grpProgress);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.grpSections);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Transfer";
            this.Text = "Transfer";
            this.grpSections.ResumeLayout(false);
            this.grpSections.PerformLayout();
            this.grpProgress.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
