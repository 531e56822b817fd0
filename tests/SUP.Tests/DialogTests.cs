/*
 * Drives MainForm's timeclock event dialog, holidays grid and password dialog the way a user
 * would. It then checks both what the grids show and the raw bytes or names in the form's records,
 * often again after App.SaveAndReopen. Each test starts a fresh form and runs its dialog work
 * inside a Modals scope: its callback receives each dialog that opens, and its Messages collects
 * the message texts shown, so errors are asserted as text. Storage is read by record index: events
 * as day*25+slot, and holidays as 20 records filtered on their Enabled byte.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SUP.Tests
{
    public class DialogTests
    {
        private static MainForm StartOnTimeclock()
        {
            MainForm form = App.Start();
            // Selecting the timeclock tab and pumping messages lets its grids be laid out before
            // RightClick asks them for cell rectangles.
            App.Get<TabControl>(form, "tabSections").SelectedTab = App.Get<TabPage>(form, "tabTimeclock");
            Application.DoEvents();
            return form;
        }

        /// <summary>Right-clicks a cell of a grid through the handler wired to it.</summary>
        private static void RightClick(MainForm form, string grid, string handler, int col, int row)
        {
            DataGridView g = App.Get<DataGridView>(form, grid);
            // GetCellDisplayRectangle returns an empty rectangle for a cell that is not displayed,
            // so the click point would fall at 0,0. Taking the centre of a displayed cell keeps
            // the hit on the intended cell: X 100 with width 60 gives 130.
            Rectangle r = g.GetCellDisplayRectangle(col, row, false);
            // The MouseUp handler is invoked directly with a right-button event at that point, as
            // if the grid had raised it.
            App.Call(form, handler, g, new MouseEventArgs(MouseButtons.Right, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0));
            // Closing the context menu leaves its items' Enabled state as the handler set it, so a
            // following App.Click on an item acts on the cell just chosen.
            App.Get<ContextMenuStrip>(form, "mnuEvents").Close();
            Application.DoEvents();
        }

        /// <summary>Fills the AddEvent dialog and presses OK.</summary>
        private static Action<Form> Answer(string type, int hour, int minute, int action, bool local)
        {
            // Returned as a callback for Modals.OnForm. BeginInvoke posts the filling to the
            // dialog's message loop, so the controls are set and OK is pressed once the modal
            // dialog is running rather than inside the callback.
            return f => f.BeginInvoke(new Action(() =>
            {
                App.Get<ComboBox>(f, "cboType").SelectedItem = type;
                // Only hour and minute matter: 7 and 15 give today at 07:15, which is later stored
                // as 435 minutes.
                App.Get<DateTimePicker>(f, "dtpTime").Value = DateTime.Today.AddHours(hour).AddMinutes(minute);
                App.Get<RadioButton>(f, local ? "rdoLocal" : "rdoRemote").Checked = true;
                // action is an index into cboAction; in these tests 0 lands as Scene Off and n as
                // Scene n.
                App.Get<ComboBox>(f, "cboAction").SelectedIndex = action;
                App.Click(f, "btnOK");
            }));
        }

        /// <summary>
        /// Each add right-clicks row 0 of the day's column, so where the new event lands depends on
        /// its time, not on the clicked row. answer must be set on OnForm before the menu click
        /// opens the dialog.
        /// </summary>
        private static void AddEvent(MainForm form, Modals modals, int day, Action<Form> answer)
        {
            modals.OnForm = answer;
            RightClick(form, "dataEventsSunday", "dataTimeclockEvents_MouseUp", day, 0);
            App.Click(form, "mnuAddEvent");
        }

        /// <summary>
        /// The grid holds one column per day, so day picks the column and rows 0 to count-1 are
        /// read top to bottom.
        /// </summary>
        private static string[] Day(MainForm form, int day, int count)
        {
            DataGridView g = App.Get<DataGridView>(form, "dataEventsSunday");
            return Enumerable.Range(0, count).Select(r => (string)g.Rows[r].Cells[day].Value).ToArray();
        }

        /// <summary>Occurrence day*25+slot of TimeClockEvents as Enabled, Type, minutes, Action, LocalOrRemote.</summary>
        private static string Event(MainForm form, int day, int slot)
        {
            // Events are stored 25 per day, so day 2 slot 3 is occurrence 53.
            int n = day * 25 + slot;
            // MinutesFromMidnight is two bytes, high byte first: bytes 4 and 200 give 4*256+200 =
            // 1224, that is 20:24.
            byte[] m = App.Part(form, "TimeClockEvents", "MinutesFromMidnight", n);
            return App.Part(form, "TimeClockEvents", "Enabled", n)[0] + " " + App.Name(form, "TimeClockEvents", "Type", n) + " "
                + (m[0] * 256 + m[1]) + " " + App.Name(form, "TimeClockEvents", "Action", n) + " " + App.Name(form, "TimeClockEvents", "LocalOrRemote", n);
        }

        [Fact]
        public void AddEventStoresItInOrderAndRefusesThe26th()
        {
            MainForm form = StartOnTimeclock();
            using (Modals modals = new Modals())
            {
                // Three events are added out of time order and come back sorted: time-of-day
                // events by minutes first, the sunset-relative one after them, and the unused
                // fourth slot holds disabled defaults.
                AddEvent(form, modals, 2, Answer("After Sunset", 1, 30, 5, false));
                AddEvent(form, modals, 2, Answer("Time of Day", 18, 30, 3, true));
                AddEvent(form, modals, 2, Answer("Time of Day", 7, 15, 1, true));
                Assert.Equal(new[] { "7:15AM: Local", "6:30PM: Local", "SS +1:30: Remote", "" }, Day(form, 2, 4));
                // 7:15 is 7*60+15 = 435 minutes and 18:30 is 1110; the sunset offset of 1:30 is
                // stored as 90.
                Assert.Equal("1 Time of Day 435 Scene 1 Local", Event(form, 2, 0));
                Assert.Equal("1 Time of Day 1110 Scene 3 Local", Event(form, 2, 1));
                Assert.Equal("1 After Sunset 90 Scene 5 Remote", Event(form, 2, 2));
                Assert.Equal("0 Time of Day 0 Scene Off Local", Event(form, 2, 3));

                // Twenty-two more events, at 20:03 to 20:24, fill the day to its 25 slots. They
                // sort before the sunset event, which moves to slot 24.
                for (int i = 3; i < 25; i++)
                {
                    AddEvent(form, modals, 2, Answer("Time of Day", 20, i, 0, true));
                }
                // Slot 23 holds the loop's last event, 20*60+24 = 1224.
                Assert.Equal("1 Time of Day 1224 Scene Off Local", Event(form, 2, 23));
                int dialogs = 0;
                // The 26th add counts dialogs and would cancel one. Zero dialogs shows the limit
                // is checked before the dialog opens, and only the error message appears.
                AddEvent(form, modals, 2, f => { dialogs++; f.DialogResult = DialogResult.Cancel; });
                Assert.Equal(0, dialogs);
                Assert.Equal(new[] { "Error: Maximum Events (25) already set, please delete or modify an existing event" }, modals.Messages);
            }
            // After reopening, the sorted times and the sunset event in slot 24 are read back from
            // the saved file.
            form = App.SaveAndReopen(form);
            Assert.Equal(new[] { "7:15AM: Local", "6:30PM: Local", "8:03PM: Local" }, Day(form, 2, 3));
            Assert.Equal("1 After Sunset 90 Scene 5 Remote", Event(form, 2, 24));
            form.Close();
        }

        [Fact]
        public void EditEventShowsItsValuesAndRemoveEventClearsIt()
        {
            MainForm form = StartOnTimeclock();
            using (Modals modals = new Modals())
            {
                // Of the two day-1 events, 8:00 sorts before 20:00, so row 0 is the one added
                // second.
                AddEvent(form, modals, 1, Answer("Time of Day", 20, 0, 4, false));
                AddEvent(form, modals, 1, Answer("Time of Day", 8, 0, 2, true));

                string shown = null;
                // shown captures the dialog's fields before Answer overwrites them, proving that
                // the edit opens with the selected event's values.
                modals.OnForm = f =>
                {
                    shown = App.Get<ComboBox>(f, "cboType").SelectedItem + " " + App.Get<DateTimePicker>(f, "dtpTime").Value.ToString("HH:mm")
                        + " " + App.Get<ComboBox>(f, "cboAction").SelectedIndex + " " + App.Get<RadioButton>(f, "rdoLocal").Checked;
                    Answer("Before Sunrise", 0, 45, 16, false)(f);
                };
                RightClick(form, "dataEventsSunday", "dataTimeclockEvents_MouseUp", 1, 0);
                // The edit item is enabled after right-clicking a filled cell.
                Assert.True(App.Get<ToolStripMenuItem>(form, "mnuEditEvent").Enabled);
                App.Click(form, "mnuEditEvent");
                Assert.Equal("Time of Day 08:00 2 True", shown);
                // The edit turns the event into Before Sunrise 0:45, stored as 45 minutes, which
                // now sorts after the 8:00PM event, so the two swap rows.
                Assert.Equal(new[] { "8:00PM: Remote", "SR -0:45: Remote", "" }, Day(form, 1, 3));
                Assert.Equal("1 Time of Day 1200 Scene 4 Remote", Event(form, 1, 0));
                Assert.Equal("1 Before Sunrise 45 Scene 16 Remote", Event(form, 1, 1));

                // Row 0 is now the 8:00PM event. Removing it shifts the sunrise event up to slot 0
                // and returns slot 1 to the disabled defaults.
                RightClick(form, "dataEventsSunday", "dataTimeclockEvents_MouseUp", 1, 0);
                App.Click(form, "mnuRemoveEvent");
                Assert.Equal(new[] { "SR -0:45: Remote", "" }, Day(form, 1, 2));
                Assert.Equal("1 Before Sunrise 45 Scene 16 Remote", Event(form, 1, 0));
                Assert.Equal("0 Time of Day 0 Scene Off Local", Event(form, 1, 1));
                Assert.Empty(modals.Messages);
            }
            form.Close();
        }

        /// <summary>Picks a date in the holidays grid's new row as a user does, and ends the edit.</summary>
        private static void PickHoliday(MainForm form, int month, int day)
        {
            DataGridView g = App.Get<DataGridView>(form, "dataHolidays");
            // Making the new row's Date cell current means the edit adds a holiday instead of
            // changing one.
            g.CurrentCell = g.Rows[g.NewRowIndex].Cells["Date"];
            g.BeginEdit(true);
            ((DateTimePicker)g.EditingControl).Value = new DateTime(DateTime.Today.Year, month, day);
            // EndEdit commits the picked date; the form then stores it in date order or refuses it
            // with a message, as the tests below check.
            g.EndEdit();
            Application.DoEvents();
        }

        /// <summary>Opens the picker on the holidays grid's new row at a December date, clicks its month,
        /// steps it up with the Up key as a user does, and ends the edit.</summary>
        private static void StepUpFromDecember(MainForm form, int day)
        {
            DataGridView g = App.Get<DataGridView>(form, "dataHolidays");
            g.CurrentCell = g.Rows[g.NewRowIndex].Cells["Date"];
            g.BeginEdit(true);
            DateTimePicker picker = (DateTimePicker)g.EditingControl;
            // The picker starts in December so that one step up has to wrap past the end of the
            // year.
            picker.Value = new DateTime(DateTime.Today.Year, 12, day);
            Application.DoEvents();
            // A press at x=10, half the height, falls inside the picker's leftmost field.
            App.Call(picker, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, picker.Height / 2, 0));
            // Up from December wraps to January, so day 14 becomes January 14.
            App.Call(picker, "OnKeyDown", new KeyEventArgs(Keys.Up));
            g.EndEdit();
            Application.DoEvents();
        }

        /// <summary>The enabled holidays in the database and the dates in the grid.</summary>
        private static string Holidays(MainForm form)
        {
            // Reads all 20 holiday records and keeps those whose Enabled byte is 1, in record
            // order, then adds the grid's dates after " / ", skipping the new row. Equal halves
            // show that storage and display agree, and the record order shows the sort.
            DataGridView g = App.Get<DataGridView>(form, "dataHolidays");
            return string.Join(",", Enumerable.Range(0, 20).Where(i => App.Part(form, "TimeClockHolidayDate", "Enabled", i)[0] == 1)
                .Select(i => App.Name(form, "TimeClockHolidayDate", "Month", i) + " " + App.Name(form, "TimeClockHolidayDate", "Day", i)))
                + " / " + string.Join(",", g.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => ((DateTime)r.Cells["Date"].Value).ToString("MMMM dd")));
        }

        [Fact]
        public void HolidaysAreStoredInDateOrderAndDeleted()
        {
            MainForm form = StartOnTimeclock();
            DataGridView g = App.Get<DataGridView>(form, "dataHolidays");
            using (Modals modals = new Modals())
            {
                // Picked as December, January, July, the dates are stored and shown in calendar
                // order.
                PickHoliday(form, 12, 25);
                PickHoliday(form, 1, 1);
                PickHoliday(form, 7, 4);
                Assert.Equal("January 01,July 04,December 25 / January 01,July 04,December 25", Holidays(form));

                // After sorting, row 1 is July 04; the Delete key through the grid's KeyDown
                // handler removes it from both grid and storage.
                g.CurrentCell = g.Rows[1].Cells["Date"];
                App.Call(form, "dataHolidays_KeyDown", g, new KeyEventArgs(Keys.Delete));
                Assert.Equal("January 01,December 25 / January 01,December 25", Holidays(form));

                // The right-click menu path removes row 0, January 01.
                App.ClickCell(g, 0, 0, MouseButtons.Right);
                App.Click(form, "mnuDeleteHoliday");
                Assert.Equal("December 25 / December 25", Holidays(form));

                // A month stepped down in the picker is stored while the edit is still open.
                g.CurrentCell = g.Rows[0].Cells["Date"];
                g.BeginEdit(true);
                DateTimePicker picker = (DateTimePicker)g.EditingControl;
                Application.DoEvents();
                App.Call(picker, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, picker.Height / 2, 0));
                App.Call(picker, "OnKeyDown", new KeyEventArgs(Keys.Down));
                Assert.Equal("November 25 / November 25", Holidays(form));
                // Ending the edit afterwards must leave November 25 as stored, which the reopen
                // below confirms.
                g.EndEdit();
                Assert.Empty(modals.Messages);
            }
            form = App.SaveAndReopen(form);
            Assert.Equal("November 25 / November 25", Holidays(form));
            form.Close();
        }

        [Fact]
        public void HolidayPickerStepsPastDecemberIntoTheHolidaysYear()
        {
            MainForm form = StartOnTimeclock();
            using (Modals modals = new Modals())
            {
                // February 01 and January 14 are stored first. Stepping up from December 14 gives
                // January 14, a repeat refused with a message; December 20 gives January 20, which
                // lands between the two.
                PickHoliday(form, 2, 1);
                PickHoliday(form, 1, 14);
                StepUpFromDecember(form, 14);
                Assert.Equal(new[] { "This date is already saved" }, modals.Messages);
                StepUpFromDecember(form, 20);
                Assert.Equal("January 14,January 20,February 01 / January 14,January 20,February 01", Holidays(form));
            }
            form.Close();
        }

        [Fact]
        public void HolidaysRefuseARepeatedDateAndTooMany()
        {
            MainForm form = StartOnTimeclock();
            using (Modals modals = new Modals())
            {
                PickHoliday(form, 3, 10);
                // For the same date picked twice, the second is refused with one message and
                // storage keeps a single March 10.
                PickHoliday(form, 3, 10);
                Assert.Equal(new[] { "This date is already saved" }, modals.Messages);
                Assert.Equal("March 10 / March 10", Holidays(form));

                // May 1 to 19 adds 19 more, filling all 20 records with no further message.
                for (int day = 1; day < 20; day++)
                {
                    PickHoliday(form, 5, day);
                }
                Assert.Single(modals.Messages);
                // June 1 would be the 21st and is refused.
                PickHoliday(form, 6, 1);
                Assert.Equal("Too many holidays (Max = 20)", modals.Messages.Last());
                string stored = Holidays(form);
                // The grid half also ends at May 19, so the refused date is not left in the grid
                // either.
                Assert.StartsWith("March 10,May 01,", stored);
                Assert.EndsWith("May 19 / March 10,May 01,May 02,May 03,May 04,May 05,May 06,May 07,May 08,May 09,May 10,May 11,May 12,May 13,May 14,May 15,May 16,May 17,May 18,May 19", stored);
            }
            form.Close();
        }

        /// <summary>Opens Setup > Password, reads what it shows, sets the lockout and presses OK.</summary>
        private static string SetPassword(MainForm form, bool enabled, string password)
        {
            // shown is captured when the dialog appears, before the posted work changes the radio
            // and text, so the caller sees the state the dialog loaded.
            string shown = null;
            using (Modals modals = new Modals(f =>
            {
                shown = App.Get<RadioButton>(f, "rdoEnabled").Checked + " " + App.Get<TextBox>(f, "txtPassword").Text;
                f.BeginInvoke(new Action(() =>
                {
                    App.Get<RadioButton>(f, enabled ? "rdoEnabled" : "rdoDisabled").Checked = true;
                    App.Get<TextBox>(f, "txtPassword").Text = password;
                    App.Click(f, "btnOK");
                }));
            }))
            {
                App.Click(form, "btnPassword");
                // No message may appear; a refused OK would show one.
                Assert.Empty(modals.Messages);
            }
            return shown;
        }

        private static string Lockout(MainForm form)
        {
            // The Enabled byte and the stored password name, separated by a space.
            return App.Part(form, "SecurityLockout", "Enabled")[0] + " " + App.Name(form, "SecurityLockout", "Password");
        }

        [Fact]
        public void PasswordLocksOutAndUnlocks()
        {
            MainForm form = App.Start();
            // The first open shows the lockout disabled. After OK, the record holds enabled and
            // the password, and both survive the reopen.
            Assert.Equal("False ", SetPassword(form, true, "s3cret"));
            Assert.Equal("1 s3cret", Lockout(form));
            form = App.SaveAndReopen(form);
            Assert.Equal("1 s3cret", Lockout(form));

            // Reopened, the dialog loads the saved state. Disabling clears the password as well,
            // and after the save the eight password bytes are all zero.
            Assert.Equal("True s3cret", SetPassword(form, false, "s3cret"));
            Assert.Equal("0 ", Lockout(form));
            form = App.SaveAndReopen(form);
            Assert.Equal("0 ", Lockout(form));
            Assert.Equal(new byte[8], App.Part(form, "SecurityLockout", "Password"));
            form.Close();
        }

        [Fact]
        public void PasswordDialogWantsAPasswordToLockOut()
        {
            MainForm form = App.Start();
            bool stayedOpen = false;
            using (Modals modals = new Modals(f => f.BeginInvoke(new Action(() =>
            {
                App.Get<RadioButton>(f, "rdoEnabled").Checked = true;
                App.Click(f, "btnOK");
                // stayedOpen is read right after OK. Enabling without a password is refused with a
                // message and the dialog stays visible, so Cancel is needed to close it.
                stayedOpen = f.Visible;
                App.Click(f, "btnCancel");
            }))))
            {
                App.Click(form, "btnPassword");
                Assert.Equal(new[] { "Enter a password to enable the security lockout." }, modals.Messages);
            }
            Assert.True(stayedOpen);
            // The refused OK stored nothing.
            Assert.Equal("0 ", Lockout(form));
            form.Close();
        }
    }
}
