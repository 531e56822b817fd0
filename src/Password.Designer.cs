namespace SignOffS
{
    partial class Password
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox grpLockout;
        private System.Windows.Forms.RadioButton rdoEnabled;
        private System.Windows.Forms.RadioButton rdoDisabled;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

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
            this.grpLockout = new System.Windows.Forms.GroupBox();
            this.rdoEnabled = new System.Windows.Forms.RadioButton();
            this.rdoDisabled = new System.Windows.Forms.RadioButton();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpLockout.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpLockout
            // 
            this.grpLockout.Controls.Add(this.rdoDisabled);
            this.grpLockout.Controls.Add(this.rdoEnabled);
            this.grpLockout.Location = new System.Drawing.Point(12, 12);
            this.grpLockout.Name = "grpLockout";
            this.grpLockout.Size = new System.Drawing.Size(220, 44);
            this.grpLockout.TabIndex = 0;
            this.grpLockout.TabStop = false;
            this.grpLockout.Text = "Security Lockout";
            // 
            // rdoEnabled
            // 
            this.rdoEnabled.AutoSize = true;
            this.rdoEnabled.Location = new System.Drawing.Point(6, 19);
            this.rdoEnabled.Name = "rdoEnabled";
            this.rdoEnabled.Size = new System.Drawing.Size(64, 17);
            this.rdoEnabled.TabIndex = 0;
            this.rdoEnabled.TabStop = true;
            this.rdoEnabled.Text = "Enabled";
            this.rdoEnabled.UseVisualStyleBackColor = true;
            this.rdoEnabled.CheckedChanged += new System.EventHandler(this.rdoEnabled_CheckedChanged);
            // 
            // rdoDisabled
            // 
            this.rdoDisabled.AutoSize = true;
            this.rdoDisabled.Location = new System.Drawing.Point(100, 19);
            this.rdoDisabled.Name = "rdoDisabled";
            this.rdoDisabled.Size = new System.Drawing.Size(66, 17);
            this.rdoDisabled.TabIndex = 1;
            this.rdoDisabled.TabStop = true;
            this.rdoDisabled.Text = "Disabled";
            this.rdoDisabled.UseVisualStyleBackColor = true;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(12, 68);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 1;
            this.lblPassword.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(80, 65);
            this.txtPassword.MaxLength = 8;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(152, 20);
            this.txtPassword.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(76, 97);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(157, 97);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // Password
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(244, 132);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.grpLockout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Password";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Password";
            this.grpLockout.ResumeLayout(false);
            this.grpLockout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
