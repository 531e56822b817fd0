/*
 * Edits a weekly time clock schedule and a holiday list, both stored in the configuration
 * database, and sets up the zone and shade grids. Events are held in memory as 8 day lists of 25
 * slots each. The add, edit and remove handlers change one slot, then SortAndWriteEventsToDatabase
 * sorts every day, rewrites all 200 TimeClockEvents rows (row = day * 25 + slot) and redraws the
 * grid through OutputEvents. The grid mouse handlers set selectedRow and selectedCol, which the
 * menu handlers and dialog callbacks read, so a click on a cell must come before them. Holidays
 * are loaded into the holidays list and the dataHolidays grid, and every grid edit or row removal
 * calls SaveHolidays, which rebuilds the list from the grid and writes it back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EventS;
using HolidayS;
using SignOffS;

namespace SUP
{
	public partial class MainForm : Form
	{
		// The font of the events grid's cells, shared by every cell of every rebuild.
		private static readonly Font eventFont = new Font("Microsoft Sans Serif", 7);

		/// <summary>
		/// Rebuilds the events grid with one row per slot (0-24) and one column per day (0-7), so
		/// events[day][slot] appears at row slot, column day. Disabled slots get an empty value and
		/// the form's back colour; the mouse handlers test for that empty value to tell a free slot
		/// from a used one.
		/// </summary>
		private void OutputEvents()
		{
			// Clearing first makes each call a full redraw of 25 rows rather than appending to the
			// old ones.
			dataEventsSunday.Rows.Clear();

			for (int slot = 0; slot < 25; slot++)
			{
				DataGridViewRow row = new DataGridViewRow();
				for (int day = 0; day < 8; day++)
				{
					Event currEvent = events[day][slot];
					DataGridViewTextBoxCell td = new DataGridViewTextBoxCell();
					if (currEvent.Enabled)
					{
						bool enableLocal = false;
						// The flag passed to Event.ToString depends only on whether the
						// configuration defines a LocalOrRemote part, not on the event itself.
						if (cfg.CheckItemPartValidity("TimeClockEvents", "LocalOrRemote"))
						{
							enableLocal = true;
						}
						td.Style.BackColor = Color.White;
						td.Style.Font = eventFont;
						td.Value = currEvent.ToString(rdo12Hr.Checked, enableLocal);
						// Action -1 marks an event with no valid action; it gets a fixed tooltip
						// instead of a name lookup.
						if (currEvent.Action != -1)
						{
							byte[] action = { (byte)currEvent.Action };
							string tip = "";
							// A local event whose action is 16 or less is labelled as a scene. For
							// example, local action 5 gets a scene label, while action 20, or any
							// remote action, gets its name from the configuration's Action values.
							if ((action[0] <= 16) && (currEvent.Local == true))
							{
								tip = GetSceneLabelIncludingCustomText(action[0], cfg, db);
							}
							else
							{
								tip = cfg.GetNameFromValue("TimeClockEvents", "Action", action);
							}
							td.ToolTipText = tip;
						}
						else
							td.ToolTipText = "Invalid action";
						td.Selected = false;
					}
					else
					{
						td.Style.BackColor = this.BackColor;
						td.Style.Font = eventFont;
						td.Value = "";
						td.ToolTipText = "";
						td.Selected = false;
					}
					row.Cells.Add(td);
				}
				dataEventsSunday.Rows.Add(row);
			}
		}

		/// <summary>
		/// Opens the add dialog only if the selected day column still has a disabled slot. The
		/// dialog reports its result through AddEventCallback.
		/// </summary>
		private void mnuAddEvent_Click(object sender, EventArgs e)
		{
			bool twelveHour = (rdo12Hr.Checked);
			bool eventAvailable = false;

			//verify space for event
			foreach(Event existingEvent in events[selectedCol])
			{
				if(!existingEvent.Enabled)
				{
					eventAvailable = true;
					break;
				}
			}
			if(!eventAvailable)
			{
				MessageBox.Show("Error: Maximum Events (25) already set, please delete or modify an existing event");
				Log.WriteToLog(this.GetType().ToString(), "Error: Maximum Events (25) already set, please delete or modify an existing event");
			}
			//open new event dialog
			else
			{
				AddEvent addEvent = new AddEvent(this.cfg, this.db,new AddEventCallback(AddEventCallback), twelveHour);
				//calculate position
				addEvent.StartPosition = FormStartPosition.Manual;
				// Left and Top of each container are relative to its parent, so the offsets are
				// summed. This centres the dialog horizontally over the grid and puts its bottom
				// edge at the grid's top.
				addEvent.Left = this.Left + tabSections.Left + grpEvents.Left + dataEventsSunday.Left + dataEventsSunday.Width / 2 - addEvent.Width / 2;
				addEvent.Top = this.Top + tabSections.Top + grpEvents.Top + dataEventsSunday.Top - addEvent.Height;

				//show new event dialog
				addEvent.ShowDialog();
			}
		}

		/// <summary>
		/// Puts the new event in the first disabled slot of the selected day and points selectedRow
		/// at it. If no slot is free, nothing is stored, but the save and redraw still run.
		/// </summary>
		void AddEventCallback(string type, DateTime time, int action, bool local)
		{
			//verify space for event
			Event newEvent = new Event(true, type, time, action, local);
			for (int i = 0; i < 25; i++)
			{
				if (!events[selectedCol][i].Enabled)
				{
					selectedRow = i;
					events[selectedCol][i] = newEvent;
					break;
				}
			}

			//save to database
			SortAndWriteEventsToDatabase();
		}

		/// <summary>
		/// Reads the selected event back from the database, not from the in-memory array. The row
		/// is day * 25 + slot; for example, day 2, slot 3 gives row 53.
		/// </summary>
		private void mnuEditEvent_Click(object sender, EventArgs e)
		{
			byte[] value;
			Part part;
			bool twelveHour = (rdo12Hr.Checked);

			//get the part data for this row
			int rowNum = selectedCol*25 + selectedRow;
			part = cfg.GetPart("TimeClockEvents", "Type");
			// (Size + 7) / 8 rounds the part's bit size up to whole bytes; for example, 12 bits
			// gives 2 bytes.
			value = new byte[(part.Size + 7) / 8];
			db.GetPartValue("TimeClockEvents", "Type", rowNum, ref value);
			string type = cfg.GetNameFromValue("TimeClockEvents", "Type", value);

			part = cfg.GetPart("TimeClockEvents", "MinutesFromMidnight");
			value = new byte[(part.Size + 7) / 8];
			db.GetPartValue("TimeClockEvents", "MinutesFromMidnight", rowNum, ref value);
			// Minutes are stored in 12 bits, with the high 4 bits in byte 0 and the low 8 bits in
			// byte 1. For example, bytes 0x02, 0x1C give 0x21C = 540 minutes, which is 9:00.
			int minutesFromMidnight = ((value[0] & 0x0f) << 8) + value[1];
			// Only the hour and minute carry meaning; the date is just today's, so the DateTime
			// can be built.
			DateTime time = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, minutesFromMidnight / 60, minutesFromMidnight % 60, 0);

			part = cfg.GetPart("TimeClockEvents", "Action");
			value = new byte[(part.Size + 7) / 8];
			db.GetPartValue("TimeClockEvents", "Action", rowNum, ref value);
			int action = value[0];

			// Without a LocalOrRemote part in the configuration, every event is treated as local.
			bool local = true;
			if (cfg.CheckItemPartValidity("TimeClockEvents", "LocalOrRemote"))
			{
				part = cfg.GetPart("TimeClockEvents", "LocalOrRemote");
				value = new byte[(part.Size + 7) / 8];
				db.GetPartValue("TimeClockEvents", "LocalOrRemote", rowNum, ref value);
				local = (cfg.GetNameFromValue("TimeClockEvents", "LocalOrRemote", value) == "Local");
			}

			//pass data along to add/edit window
			AddEvent addEvent = new AddEvent(this.cfg, this.db,new AddEventCallback(EditEventCallback), twelveHour);
			addEvent.SetValues(type, time, action, local);

			//open dialog box
			addEvent.ShowDialog();
		}

		/// <summary>
		/// Replaces the selected slot in place; the sort that follows may move the event to another
		/// slot.
		/// </summary>
		void EditEventCallback(string type, DateTime time, int action, bool local)
		{
			//edit event
			events[selectedCol][selectedRow] = new Event(true, type, time, action, local);

			//save to database
			SortAndWriteEventsToDatabase();
		}

		/// <summary>
		/// Resets the slot to a default Event, which the save then writes with Enabled 0. The save
		/// and redraw run even when the row check fails.
		/// </summary>
		private void mnuRemoveEvent_Click(object sender, EventArgs e)
		{
			if(selectedRow >= 0 && selectedRow < dataEventsSunday.Rows.Count)
			{
				events[selectedCol][selectedRow] = new Event();
			}
			SortAndWriteEventsToDatabase();
		}

		/// <summary>
		/// Clears the whole TimeClockEvents entry, then writes every part of all 8 x 25 rows,
		/// disabled slots included, so nothing from the old layout is left behind.
		/// </summary>
		private void SortAndWriteEventsToDatabase()
		{
			// Clear existing events
			db.ClearEntry("TimeClockEvents");

			Part part;
			byte[] value;

			//Sort the events for every day
			for (int day = 0; day < 8; day++)
			{
				// Sorting happens before rows are numbered, so an event's database row is its
				// sorted position, not the slot it was placed in.
				events[day].Sort();
			}

			//For every day in the schedule do...
			for (int day = 0; day < 8; day++)
			{
				//For every event in the day do...
				for (int event_num = 0; event_num < 25; event_num++)
				{
					int rowNum = day * 25 + event_num;

					//Convert back to database format
					//Enabled
					part = cfg.GetPart("TimeClockEvents", "Enabled");
					value = new byte[(part.Size + 7) / 8];
					if (events[day][event_num].Enabled)
						value = cfg.GetValueFromName("TimeClockEvents", "Enabled", "1");
					else
						value = cfg.GetValueFromName("TimeClockEvents", "Enabled", "0");
					db.UpdatePart("TimeClockEvents", "Enabled", rowNum, value);

					//Type
					part = cfg.GetPart("TimeClockEvents", "Type");
					value = new byte[(part.Size + 7) / 8];
					value = cfg.GetValueFromName("TimeClockEvents", "Type", events[day][event_num].Type);
					db.UpdatePart("TimeClockEvents", "Type", rowNum, value);

					//MinutesFromMidnight
					int minutesFromMidnight = events[day][event_num].Time.Hour * 60 + events[day][event_num].Time.Minute;
					part = cfg.GetPart("TimeClockEvents", "MinutesFromMidnight");
					value = new byte[(part.Size + 7) / 8];
					// This is the reverse of the read in mnuEditEvent: bits 8-11 go to byte 0 and
					// the low 8 bits to byte 1. For example, 1439 minutes (23:59) is 0x59F,
					// written as 0x05, 0x9F.
					value[0] = (byte)((minutesFromMidnight & 0xF00) >> 8);
					value[1] = (byte)(minutesFromMidnight & 0xFF);
					db.UpdatePart("TimeClockEvents", "MinutesFromMidnight", rowNum, value);

					//Action
					part = cfg.GetPart("TimeClockEvents", "Action");
					value = new byte[(part.Size + 7) / 8];
					// An invalid action (-1) is stored as 0.
					if (events[day][event_num].Action != -1)
						value[0] = (byte)events[day][event_num].Action;
					else
						value[0] = 0;
					db.UpdatePart("TimeClockEvents", "Action", rowNum, value);

					// LocalOrRemote is written only when the configuration defines that part,
					// which matches how mnuEditEvent reads it.
					if (cfg.CheckItemPartValidity("TimeClockEvents", "LocalOrRemote"))
					{
						//LocalOrRemote
						part = cfg.GetPart("TimeClockEvents", "LocalOrRemote");
						value = new byte[(part.Size + 7) / 8];
						if (events[day][event_num].Local)
							value = cfg.GetValueFromName("TimeClockEvents", "LocalOrRemote", "Local");
						else
							value = cfg.GetValueFromName("TimeClockEvents", "LocalOrRemote", "Remote");
						db.UpdatePart("TimeClockEvents", "LocalOrRemote", rowNum, value);
					}
				}
			}
			//Update the events values on the UI
			OutputEvents();
		}

		/// <summary>
		/// Time of Day uses 12- or 24-hour form, following the radio button. For example, 19:05 in
		/// 12-hour form becomes "07:05P", because "t" gives only the first letter of AM/PM. Sunrise
		/// and sunset types show the time as a signed HH:mm offset with an SR or SS prefix; for
		/// example, After Sunset with 01:30 gives "SS +01:30". Any other type falls back to HH:mm.
		/// </summary>
		private string formatTime(String type, DateTime time)
		{
			String result = "";
			if (type == "Time of Day")
			{
				if (rdo12Hr.Checked)
				{
					result = time.ToString("hh:mmt");
				}
				else
				{
					result = time.ToString("HH:mm");
				}
			}
			else if (type == "Before Sunrise")
			{
				result = "SR -" + time.ToString("HH:mm");
			}
			else if (type == "After Sunrise")
			{
				result = "SR +" + time.ToString("HH:mm");
			}
			else if (type == "Before Sunset")
			{
				result = "SS -" + time.ToString("HH:mm");
			}
			else if (type == "After Sunset")
			{
				result = "SS +" + time.ToString("HH:mm");
			}
			else
			{
				result = time.ToString("HH:mm");
			}
			return result;
		}

		/// <summary>
		/// A right click records the hit row and column, even -1 when the click is outside any
		/// cell, and shows the menu only over a cell. Edit and remove are disabled on empty cells,
		/// which OutputEvents writes for free slots.
		/// </summary>
		private void dataTimeclockEvents_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				DataGridView dgv = (DataGridView)sender;
				DataGridView.HitTestInfo hit = dgv.HitTest(e.X, e.Y);

				selectedRow = hit.RowIndex;
				selectedCol = hit.ColumnIndex;

				//adding condition to only show the right-click menu if they click within a cell
				if (selectedRow >= 0 && selectedCol >= 0)
				{
					dataEventsSunday.CurrentCell = dgv.Rows[selectedRow].Cells[selectedCol];
					if(dataEventsSunday.CurrentCell.Value.ToString() == "")
					{
						mnuRemoveEvent.Enabled = false;
						mnuEditEvent.Enabled = false;
					}
					else
					{
						mnuRemoveEvent.Enabled = true;
						mnuEditEvent.Enabled = true;
					}
					mnuEvents.Show(dgv, new Point(e.X, e.Y));
				}
			}
		}
		/// <summary>
		/// A double click with any button behaves the same as a right click.
		/// </summary>
		private void dataEventsSunday_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			DataGridView dgv = (DataGridView)sender;
			DataGridView.HitTestInfo hit = dgv.HitTest(e.X, e.Y);

			selectedRow = hit.RowIndex;
			selectedCol = hit.ColumnIndex;

			//adding condition to only show the right-click menu if they click within a cell
			if (selectedRow >= 0 && selectedCol >= 0)
			{				
				dataEventsSunday.CurrentCell = dgv.Rows[selectedRow].Cells[selectedCol];
				if (dataEventsSunday.CurrentCell.Value.ToString() == "")
				{
					mnuRemoveEvent.Enabled = false;
					mnuEditEvent.Enabled = false;
				}
				else
				{
					mnuRemoveEvent.Enabled = true;
					mnuEditEvent.Enabled = true;
				}
				mnuEvents.Show(dgv, new Point(e.X, e.Y));
			}

		}
		/// Used to set read only cells
		private void dataEventsSunday_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// Cells with a null value get the Control colour for both back and fore colours, so
			// they show as blank and blend with the form.
			if (e.Value==null)
            {
                e.CellStyle.BackColor = Color.FromKnownColor(KnownColor.Control);
                e.CellStyle.ForeColor = Color.FromKnownColor(KnownColor.Control);
            }
		}


		/// <summary>
		/// Reloads the holidays list and the grid from every TimeClockHolidayDate occurrence. A row
		/// is skipped only when Enabled reads as something other than "1"; if the read fails, the
		/// row is kept. grpHolidays is disabled whenever the configuration lacks the Enabled, Month
		/// or Day part.
		/// </summary>
		private void UpdateTimeclockHolidays()
		{
			byte[] data;
			Item item;
			//Clear       
			holidays.Clear();
			dataHolidays.Rows.Clear();
			// Load
			item = cfg.GetItem("TimeClockHolidayDate");
			Part part;
			for (int i = 0; i < item.Occurances; i++)
			{
				if (!cfg.CheckItemPartValidity("TimeClockHolidayDate", "Enabled"))
				{
					grpHolidays.Enabled = false;
				}
				else
				{
					grpHolidays.Enabled = true;
					part = cfg.GetPart("TimeClockHolidayDate", "Enabled");
					data = new byte[(part.Size + 7) / 8];
					if (db.GetPartValue("TimeClockHolidayDate", "Enabled", i, ref data))
					{
						string enabled = cfg.GetNameFromValue("TimeClockHolidayDate", "Enabled", data);
						if (enabled != "1")
							continue;
					}
				}

				if (!cfg.CheckItemPartValidity("TimeClockHolidayDate", "Month") || !cfg.CheckItemPartValidity("TimeClockHolidayDate", "Day"))
				{
					grpHolidays.Enabled = false;
				}
				else
				{
					grpHolidays.Enabled = true;
					string month = "";
					string day = "";
					part = cfg.GetPart("TimeClockHolidayDate", "Month");
					data = new byte[(part.Size + 7) / 8];
					if (db.GetPartValue("TimeClockHolidayDate", "Month", i, ref data))
					{
						month = cfg.GetNameFromValue("TimeClockHolidayDate", "Month", data);
					}
					part = cfg.GetPart("TimeClockHolidayDate", "Day");
					data = new byte[(part.Size + 7) / 8];
					if (db.GetPartValue("TimeClockHolidayDate", "Day", i, ref data))
					{
						day = cfg.GetNameFromValue("TimeClockHolidayDate", "Day", data);
					}
					DateTime tempDate;
					// The month name and day are parsed together, such as "March 05", with the
					// current culture and the current year. Rows that fail to parse are left out
					// of both the list and the grid.
					if (DateTime.TryParse(month + " " + day, out tempDate))
					{
						holidays.Add(tempDate);
						CalendarCell cell = new CalendarCell();
						cell.Value = tempDate;
						DataGridViewRow row = new DataGridViewRow();
						row.Cells.Add(cell);
						dataHolidays.Rows.Add(row);
					}
				}
				// The grid is sorted after each occurrence, so it ends up in ascending date order.
				dataHolidays.Sort(dataHolidays.Columns["Date"], ListSortDirection.Ascending);
			}
		}

		/// <summary>
		/// Rebuilds holidays from the sorted grid and writes the first holidays.Count occurrences
		/// as enabled dates, then disables the rest. For example, 3 dates with 10 occurrences
		/// enables rows 0-2 and disables rows 3-9. Nothing is written while updatingTimeclock is
		/// set.
		/// </summary>
		private void SaveHolidays()
		{
			byte[] value;
			Item item;
			Part partMonth;
			Part partDay;
			Part partEnabled;
			//value changed - save value to database
			item = cfg.GetItem("TimeClockHolidayDate");
			partMonth = cfg.GetPart("TimeClockHolidayDate", "Month");
			partDay = cfg.GetPart("TimeClockHolidayDate", "Day");
			partEnabled = cfg.GetPart("TimeClockHolidayDate", "Enabled");
			
			if (updatingTimeclock) return;
			dataHolidays.Sort(dataHolidays.Columns["Date"], ListSortDirection.Ascending);
			
			//update dates in case the column has been edited
			holidays.Clear();
			foreach (DataGridViewRow row in dataHolidays.Rows)
			{
				// Rows whose Date cell is null, such as a row not yet filled in, are left out of
				// the list and so are not written.
				if (row.Cells["Date"].Value != null)
				{
					DateTime tempDate = (DateTime)row.Cells["Date"].Value;
					holidays.Add(tempDate);
				}
			}
			
			int numberOfDaysForDatabase = holidays.Count;
			dataHolidays.Columns["Date"].Width = dataHolidays.DisplayRectangle.Width - 7;
			for (int occurance = 0; occurance < item.Occurances; occurance++)
			{
				if (occurance < numberOfDaysForDatabase)
				{
				
					//Get current date
					DateTime currentDate = holidays[occurance];
					// The month is written as its invariant English full name, such as "March",
					// and the day as two digits, such as "05". These are the names looked up
					// through GetValueFromName, and they are the same form UpdateTimeclockHolidays
					// parses.
					String month = currentDate.ToString("MMMM", System.Globalization.CultureInfo.InvariantCulture);
					String day = currentDate.ToString("dd");
					
					//Update database
					value = new byte[(partMonth.Size + 7) / 8];
					value = cfg.GetValueFromName("TimeClockHolidayDate", "Month", month);
					db.UpdatePart("TimeClockHolidayDate", "Month", occurance, value);
					value = new byte[(partDay.Size + 7) / 8];
					value = cfg.GetValueFromName("TimeClockHolidayDate", "Day", day);
					db.UpdatePart("TimeClockHolidayDate", "Day", occurance, value);
					
					value = new byte[(partEnabled.Size + 7) / 8];
					value = cfg.GetValueFromName("TimeClockHolidayDate", "Enabled", "1");
					db.UpdatePart("TimeClockHolidayDate", "Enabled", occurance, value);
				}
				else
				{
					//disable the extra days
					value = new byte[(partEnabled.Size + 7) / 8];
					value = cfg.GetValueFromName("TimeClockHolidayDate", "Enabled", "0");
					db.UpdatePart("TimeClockHolidayDate", "Enabled", occurance, value);
				}
			}
			
		}

		private void dataHolidays_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			DataGridView dataView = sender as DataGridView;
			// Commits as soon as the cell becomes dirty so CellValueChanged fires and the change
			// is saved without leaving the cell.
			if( dataView.IsCurrentCellDirty)
			{
				dataView.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}
		private void dataHolidays_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Ignores header cells and indexes outside the grid.
			if(e.ColumnIndex < 0 || e.RowIndex < 0 || e.RowIndex >= dataHolidays.RowCount) return;
   
			Item item = cfg.GetItem("TimeClockHolidayDate");
			// A row at or beyond the number of occurrences could not be stored, so it is removed;
			// that removal also triggers RowsRemoved, which saves.
			if (e.RowIndex >= item.Occurances)
			{
				MessageBox.Show("Too many holidays (Max = " + item.Occurances + ")", "Error");
				Log.WriteToLog(this.GetType().ToString(), "Error: Too many holidays (Max = " + item.Occurances + ")");
				dataHolidays.Rows.Remove(dataHolidays.Rows[e.RowIndex]);
				return;
			}
			// holidays still holds the dates from the SaveHolidays run by CellBeginEdit, so the
			// new value is compared with the dates as they were before this edit.
			bool duplicateDate = false;
			DateTime tempDate = (DateTime)dataHolidays.Rows[e.RowIndex].Cells["Date"].Value;
			foreach (DateTime holiday in holidays)
			{
				if (holiday.CompareTo(tempDate) == 0)
				{
					duplicateDate = true;
				}
			}
			if (duplicateDate)
			{
				MessageBox.Show("This date is already saved", "Error");
				Log.WriteToLog(this.GetType().ToString(), "Error: This date is already saved");
				dataHolidays.Rows.Remove(dataHolidays.Rows[e.RowIndex]);
			}
			// The save runs whether or not a duplicate row was removed, so the database follows
			// the grid as it now stands.
			SaveHolidays();
			//scroll to the last row in the grid
			int lastRow = dataHolidays.Rows.GetLastRow(DataGridViewElementStates.Visible);
			dataHolidays.FirstDisplayedScrollingRowIndex = lastRow;
		}
		
		private void dataHolidays_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			// Saving when an edit starts refreshes holidays from the grid before CellValueChanged
			// uses it for the duplicate check.
			SaveHolidays();
		}		
		private void dataHolidays_KeyDown(object sender, KeyEventArgs e)
		{
			// Only a row whose current cell holds a value is removed; RowsRemoved then saves the
			// new list.
			if (e.KeyCode == Keys.Delete && dataHolidays.CurrentCell != null && dataHolidays.CurrentCell.Value != null)
			{
				dataHolidays.Rows.Remove(dataHolidays.CurrentRow);
			}
		}
		/// Called after grid remove row operation
		private void dataHolidays_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
		{
			SaveHolidays();
		}
		private void dataHolidays_MouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				DataGridView.HitTestInfo hit = dataHolidays.HitTest(e.X, e.Y);

				dataHolidays.ClearSelection();
				
				// The clicked row is selected so that mnuDeleteHoliday removes that row; a click
				// on the last row, or outside any row, leaves nothing selected.
				if(hit.RowIndex >= 0 && hit.RowIndex < dataHolidays.Rows.Count-1)
					dataHolidays.Rows[hit.RowIndex].Selected = true;
				else
					return;
			}
		}
		private void mnuDeleteHoliday_Click(object sender, EventArgs e)
		{
			// Removes the first selected row, if any. RowsRemoved saves the change.
			int rowToBeDeleted = dataHolidays.Rows.GetFirstRow(DataGridViewElementStates.Selected);
			if (rowToBeDeleted >= 0)
			{
				dataHolidays.Rows.RemoveAt(rowToBeDeleted);
				dataHolidays.ClearSelection();
			}			
		}
		/// <summary>
		/// Rebuilds the zone grid with one text column and three combo box columns, none of which
		/// get items here, and the shade grid with one label column. Both grids get a 50-pixel row
		/// header with a caption in the top-left cell.
		/// </summary>
		private void InitializeZones()
		{
			dataZoneInfo.Columns.Clear();
			dataZoneInfo.RowHeadersWidth = 50;
			dataZoneInfo.TopLeftHeaderCell.Value = "Zone #";

			//create columns for zone data grid
			//adding column name at runtime is because we need the column name later to access data
			DataGridViewTextBoxColumn zoneLabel = new DataGridViewTextBoxColumn();
			zoneLabel.Name = "ZoneLabel";
			zoneLabel.HeaderText = "Label";
			zoneLabel.SortMode = DataGridViewColumnSortMode.NotSortable;
			zoneLabel.Width = 150;
			dataZoneInfo.Columns.Add(zoneLabel);
			
			DataGridViewComboBoxColumn zoneLoadType = new DataGridViewComboBoxColumn();
			zoneLoadType.Name = "ZoneLoadType";
			zoneLoadType.HeaderText = "Load Type";
			zoneLoadType.SortMode = DataGridViewColumnSortMode.NotSortable;
			dataZoneInfo.Columns.Add(zoneLoadType);
			dataZoneInfo.Columns["ZoneLoadType"].Width = 150;
			
			DataGridViewComboBoxColumn zoneLowEnd = new DataGridViewComboBoxColumn();
			zoneLowEnd.Name = "ZoneLowEnd";
			zoneLowEnd.HeaderText = "Low-End Trim";
			zoneLowEnd.SortMode = DataGridViewColumnSortMode.NotSortable;
			dataZoneInfo.Columns.Add(zoneLowEnd);
			
			DataGridViewComboBoxColumn zoneHighEnd = new DataGridViewComboBoxColumn();
			zoneHighEnd.Name = "ZoneHighEnd";
			zoneHighEnd.HeaderText = "High-End Trim";
			zoneHighEnd.SortMode = DataGridViewColumnSortMode.NotSortable;
			dataZoneInfo.Columns.Add(zoneHighEnd);

			dataShadeInfo.Columns.Clear();
			
			// The shade grid has its scroll bars turned off.
			dataShadeInfo.ScrollBars = ScrollBars.None;
			dataShadeInfo.RowHeadersWidth = 50;
			dataShadeInfo.TopLeftHeaderCell.Value = "Shade Grp #";

			//create columns for shade data grid
			DataGridViewTextBoxColumn shadeLabel = new DataGridViewTextBoxColumn();
			shadeLabel.Name = "ShadeLabel";
			shadeLabel.HeaderText = "Label";
			shadeLabel.SortMode = DataGridViewColumnSortMode.NotSortable;
			shadeLabel.Width = 150;
			dataShadeInfo.Columns.Add(shadeLabel);
		}
	}
}
