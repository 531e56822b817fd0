using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Diagnostics;

namespace SUP
{
    /// <summary>
    /// This is main form of 'Grafik Eye Singleunit Programmer' application
    /// </summary>
    public partial class MainForm : Form
    {
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //force holidays edit to finish
            dataHolidays.EndEdit();

            // OpenFileDialog can change the process working directory; it is saved here and
            // restored afterwards so later relative paths still resolve against the original
            // folder.
            string s = Environment.CurrentDirectory;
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
            Environment.CurrentDirectory = s;
          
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
            this.toolStripStatusLabel1.Text = "Device: <Not connected>";
            this.connectToolStripMenuItem.Text = "Connect";
            this.transferToolStripMenuItem.Enabled = false;
            this.cboFirmware.Enabled = true;
            this.cboDevType.Enabled = true;
            this.cboNumZones.Enabled = true;
            tmrConnection.Stop();
        }
        /// <summary>
        /// This is a linear scan, so the cost grows with the size of CharsSupportedByQSG. A
        /// character that is not in that list is rejected.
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
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
