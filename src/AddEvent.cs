using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SUP;


namespace EventS
{
    /// <summary>
    /// Adds or edits one timeclock event: its type, time, action and, where the configuration has
    /// TimeClockEvents/LocalOrRemote, whether it is local or remote. OK hands the values to the
    /// callback and closes; Cancel only closes.
    /// </summary>
    public partial class AddEvent : Form
    {

        private Config cfg;
        private Database db;
        private AddEventCallback callback;
        private bool twelveHour;

        /// <summary>
        /// The raw TimeClockEvents/Action value of each entry of cboAction, in list order.
        /// </summary>
        private List<int> actionKeys = new List<int>();

        /// <summary>
        /// Fills the lists from the configuration and starts on the first type and action, midnight
        /// and Local.
        /// </summary>
        public AddEvent(Config cfg, Database db, AddEventCallback callback, bool twelveHour)
        {

            this.cfg = cfg;
            this.db = db;
            this.callback = callback;
            this.twelveHour = twelveHour;

            InitializeComponent();

            foreach (Value v in cfg.GetPartValues("TimeClockEvents", "Type", 0).Values)
            {
                cboType.Items.Add(v.Name);
            }

            if (cboType.Items.Count > 0)
            {
                cboType.SelectedIndex = 0;
            }

            dtpTime.Value = DateTime.Today;

            grpLocation.Visible = cfg.CheckItemPartValidity("TimeClockEvents", "LocalOrRemote");
            FillActions();

        } // == method ==

        /// <summary>
        /// Shows an existing event. The action is the raw TimeClockEvents/Action value; a type or
        /// action the lists do not hold leaves the current choice.
        /// </summary>
        public void SetValues(string type, DateTime time, int action, bool local)
        {

            if (cboType.Items.Contains(type))
            {
                cboType.SelectedItem = type;
            }

            dtpTime.Value = time;

            // Set before the action, since it rebuilds the action list.
            rdoLocal.Checked = local;
            rdoRemote.Checked = !local;

            if (actionKeys.Contains(action))
            {
                cboAction.SelectedIndex = actionKeys.IndexOf(action);
            }

        } // == method ==

        /// <summary>
        /// Rebuilds the action list, keeping the selected action. As in the events grid, scenes
        /// (actions 0-16) of a local event show the scene label with its custom text; a remote
        /// event's scenes and every other action show the configured name.
        /// </summary>
        private void FillActions()
        {

            int selected = (cboAction.SelectedIndex >= 0) ? actionKeys[cboAction.SelectedIndex] : -1;

            cboAction.Items.Clear();
            actionKeys.Clear();

            foreach (KeyValuePair<int, Value> v in cfg.GetPartValues("TimeClockEvents", "Action", 0))
            {

                if (v.Key <= 16 && rdoLocal.Checked)
                {
                    cboAction.Items.Add(MainForm.GetSceneLabelIncludingCustomText(v.Key, cfg, db));
                }
                else
                {
                    cboAction.Items.Add(v.Value.Name);
                }

                actionKeys.Add(v.Key);

            } // foreach

            if (actionKeys.Contains(selected))
            {
                cboAction.SelectedIndex = actionKeys.IndexOf(selected);
            }
            else if (actionKeys.Count > 0)
            {
                cboAction.SelectedIndex = 0;
            }

        } // == method ==

        /// <summary>
        /// A Time of Day event takes a clock time in the chosen 12- or 24-hour form; the sunrise
        /// and sunset types take an offset, always in 24-hour form as the events grid shows it.
        /// </summary>
        private void cboType_SelectedIndexChanged(object sender, EventArgs e)
        {

            if ((string)cboType.SelectedItem == "Time of Day")
            {
                lblTime.Text = "Time:";
                dtpTime.CustomFormat = twelveHour ? "h:mm tt" : "HH:mm";
            }
            else
            {
                lblTime.Text = "Offset:";
                dtpTime.CustomFormat = "HH:mm";
            }

        } // == method ==

        private void rdoLocal_CheckedChanged(object sender, EventArgs e)
        {

            FillActions();

        } // == method ==

        /// <summary>
        /// Hands on the time as today's date at the chosen hour and minute; only those two are
        /// used.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {

            if (cboType.SelectedIndex < 0 || cboAction.SelectedIndex < 0)
            {
                return;
            }

            DateTime time = DateTime.Today.AddHours(dtpTime.Value.Hour).AddMinutes(dtpTime.Value.Minute);

            callback((string)cboType.SelectedItem, time, actionKeys[cboAction.SelectedIndex], rdoLocal.Checked);
            Close();

        } // == method ==

        private void btnCancel_Click(object sender, EventArgs e)
        {

            Close();

        } // == method ==

    }
}
