using System;
using System.Windows.Forms;
using SUP;


namespace SignOffS
{
    /// <summary>
    /// Turns the security lockout on or off and sets its password. The caller hands in only the
    /// stored password, so the lockout starts on when that password is not empty; turning it off
    /// hands on an empty password, which keeps that true the next time. The caller hands in no
    /// configuration either, so txtPassword.MaxLength is a fixed 8 characters: Config.cfg's
    /// SecurityLockout/Password should hold 8 bytes (64 bits), and the caller's
    /// Config.GetValueFromName cuts anything longer to what the part holds.
    /// </summary>
    public partial class Password : Form
    {

        private SavePasswordCallback callback;

        public Password(string password, SavePasswordCallback callback)
        {

            this.callback = callback;

            InitializeComponent();

            txtPassword.Text = password;
            rdoEnabled.Checked = (password != "");
            rdoDisabled.Checked = (password == "");
            txtPassword.Enabled = rdoEnabled.Checked;

        } // == method ==

        private void rdoEnabled_CheckedChanged(object sender, EventArgs e)
        {

            txtPassword.Enabled = rdoEnabled.Checked;

        } // == method ==

        /// <summary>
        /// An enabled lockout needs a password; the dialog stays open until one is entered.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {

            if (rdoEnabled.Checked && txtPassword.Text == "")
            {
                MessageBox.Show("Enter a password to enable the security lockout.", "Password");
                return;
            }

            callback(rdoEnabled.Checked, rdoEnabled.Checked ? txtPassword.Text : "");
            Close();

        } // == method ==

        private void btnCancel_Click(object sender, EventArgs e)
        {

            Close();

        } // == method ==

    }
}
