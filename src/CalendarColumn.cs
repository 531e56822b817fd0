using System;
using System.Windows.Forms;


namespace HolidayS
{
    /// <summary>
    /// A DataGridView column of CalendarCell: DateTime values edited with a date picker.
    /// </summary>
    public class CalendarColumn : DataGridViewColumn
    {

        public CalendarColumn() : base(new CalendarCell())
        {

        } // == method ==

    }

    /// <summary>
    /// A cell holding a DateTime, shown as month and day only since a holiday has no year. The
    /// grid's new row holds no value (callers skip null dates); its editor starts on today.
    /// </summary>
    public class CalendarCell : DataGridViewTextBoxCell
    {

        /// <summary>
        /// The date last given to the cell. Mono reads every cell of the grid's last row as
        /// DefaultNewRowValue whenever it takes that row for the new row: while a date is being
        /// committed to the new row, and while it briefly removes the new row (raising RowsRemoved)
        /// so that an ordinary row is last. The cell then answers with its own date.
        /// </summary>
        private object date;

        public CalendarCell() : base()
        {

            this.Style.Format = "MMMM dd";

        } // == method ==

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {

            // Mono's DataGridViewTextBoxCell puts its own text box in place of the grid's editing
            // control, so the base, which .NET needs to set the editing control up, runs only there.
            if (Type.GetType("Mono.Runtime") == null)
            {
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            }

            CalendarEditingControl ctl = (CalendarEditingControl)DataGridView.EditingControl;
            object value = GetValue(rowIndex);
            DateTime date = (value is DateTime) ? (DateTime)value : DateTime.Today;

            // The year is not stored, so the picker keeps its full range: Mono's picker steps past
            // December into the next year, and a narrower range would end the program there.
            ctl.Value = date;

        } // == method ==

        protected override object GetValue(int rowIndex)
        {

            return base.GetValue(rowIndex) ?? date;

        } // == method ==

        /// <summary>
        /// An equal date is not stored: Mono raises CellValueChanged for every new boxed value, and
        /// its Sort ends the edit in progress, committing the same date again, so a CellValueChanged
        /// handler that sorts (SaveHolidays) would recurse without end. Mono also commits the new
        /// row's date while the row is still the new row, which a sort inside the handler would split
        /// in two; that date is stored once the edit has ended.
        /// </summary>
        protected override bool SetValue(int rowIndex, object value)
        {

            if (object.Equals(GetValue(rowIndex), value))
            {
                return true;
            }

            if (DataGridView != null && rowIndex == DataGridView.NewRowIndex)
            {
                date = value;
                DataGridView.BeginInvoke(new MethodInvoker(StoreDate));
                return true;
            }

            bool stored = base.SetValue(rowIndex, value);
            date = value;
            return stored;

        } // == method ==

        /// <summary>
        /// Stores the date committed to the new row, raising CellValueChanged, once the row has
        /// become an ordinary one; a row that is gone or still new drops it.
        /// </summary>
        private void StoreDate()
        {

            object value = date;
            date = null;

            if (DataGridView != null && RowIndex >= 0 && RowIndex != DataGridView.NewRowIndex)
            {
                SetValue(RowIndex, value);
            }

        } // == method ==

        public override Type EditType
        {
            get { return typeof(CalendarEditingControl); }
        }

        public override Type ValueType
        {
            get { return typeof(DateTime); }
        }

    }

    /// <summary>
    /// The date picker that edits a CalendarCell. Every change marks the cell dirty, and the
    /// grid's CurrentCellDirtyStateChanged handler commits the picked date at once.
    /// </summary>
    public class CalendarEditingControl : DateTimePicker, IDataGridViewEditingControl
    {

        private DataGridView dataGridView;
        private bool valueChanged = false;
        private int rowIndex;

        public CalendarEditingControl()
        {

            this.Format = DateTimePickerFormat.Custom;
            this.CustomFormat = "MMMM dd";

        } // == method ==

        /// <summary>
        /// The short date text, which the cell parses back to a DateTime at midnight, so a holiday
        /// compares equal to another on the same day. The month and day picked are given in the
        /// current year, where every holiday is parsed, whichever year the picker stepped into;
        /// February 29 outside a leap year gives March 1. Mono sets it to the cell's text, which
        /// has no year and so parses to this year.
        /// </summary>
        public object EditingControlFormattedValue
        {
            get { return new DateTime(DateTime.Today.Year, this.Value.Month, 1).AddDays(this.Value.Day - 1).ToShortDateString(); }
            set
            {
                DateTime date;
                if (value is string && DateTime.TryParse((string)value, out date))
                {
                    this.Value = date;
                }
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {

            return EditingControlFormattedValue;

        } // == method ==

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {

            this.Font = dataGridViewCellStyle.Font;

        } // == method ==

        public int EditingControlRowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        /// <summary>
        /// The picker keeps the keys it uses to change the date and move between its fields.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {

            switch (key & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }

        } // == method ==

        /// <summary>
        /// Mono's grid leaves the focus where it was, so its keys would move between cells; the
        /// picker takes the focus as Mono's own text box editor does.
        /// </summary>
        public void PrepareEditingControlForEdit(bool selectAll)
        {

            Focus();

        } // == method ==

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public DataGridView EditingControlDataGridView
        {
            get { return dataGridView; }
            set { dataGridView = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        /// <summary>
        /// The value is also set while the grid prepares the editor, before it is attached to the
        /// grid; only changes made while attached mark the cell dirty.
        /// </summary>
        protected override void OnValueChanged(EventArgs eventargs)
        {

            if (dataGridView != null)
            {
                valueChanged = true;
                dataGridView.NotifyCurrentCellDirty(true);

                // Mono's grid neither marks the cell dirty nor raises CurrentCellDirtyStateChanged,
                // whose handler commits the change; the picker commits it as that handler does.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
            base.OnValueChanged(eventargs);

        } // == method ==

    }
}
