/*
 * Grid drop-down editor that fills its list from copies of DataPool data sets, from other data
 * sets or tables, or from plain arrays. The named DataPool overload can append action rows, and
 * only then does it remember its arguments and the pool's SCN. Entering the control calls ReBind,
 * which rebuilds the list only when the pool's SCN has grown. When a selection is committed, an
 * action value raises ActionSelected instead of being kept. The grid cell then leaves edit mode
 * with bubble help switched off.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Data;

namespace Calmelix.Core.Controls
{
    /// <summary>
    /// Grid drop-down that can append "action" entries; picking one raises ActionSelected and
    /// clears the selection instead of storing the value.
    /// </summary>
    public class CSGridComboBox : Xceed.Grid.Editors.GridComboBox
    {
        /// <summary>
        /// Raised with the chosen action value, after the selection has already been cleared.
        /// </summary>
        public event ComboBox_ActionSelectedEventHandler ActionSelected;

        #region VS
        /// <summary>
        /// Working copy that the current DataSource views; every Bind overload replaces it before
        /// the shared private overload runs.
        /// </summary>
        public DataSet dataSet;
        private string bind_datasetName = string.Empty;
        /// <summary>
        /// Set only by the named binding with actions. They are read by ReBind and by the selection
        /// handler.
        /// </summary>
        object[] actionValues;
        string[] actionTexts;

        /// <summary>
        /// Remembered arguments for ReBind. An empty bind_datasetName means no rebinding and no
        /// action handling.
        /// </summary>
        int bind_datasetSCN;
        string bind_displayMember;
        string bind_valueMember;
        string bind_rowFilter;
        bool bind_addNull;

        public CSGridComboBox()
        {
            this.InitializeComponent();
            this.MaxDropDownItems = 20;//setting number of dropdownlist rows
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Binds to a DataPool property by name via reflection. Action rows are added only when
        /// values and texts have equal, nonzero length; the binding is then remembered so ReBind
        /// can refresh it.
        /// </summary>
        public void BindComboDatasource(string datasetName, string displayMember, string valueMember, string rowFilter,
             bool addNull, object[] _actionValues, string[] _actionStrings)
        {
            // datasetName must name a public DataPool property holding a DataSet. An unknown name
            // leaves pinfo null, and GetValue then throws.
            PropertyInfo pinfo = typeof(DataPool).GetProperty(datasetName);
            DataSet sourceDataSet = (DataSet)pinfo.GetValue(DataPool.Instance, null);
            // Cleared first, so a binding without actions is neither rebound nor checked for
            // actions.
            bind_datasetName = string.Empty;
            dataSet = sourceDataSet.Copy();
            dataSet.EnforceConstraints = false;
            dataSet.AcceptChanges();

            // _actionStrings must be non-null when values are given. Example: filter "Active = 1"
            // with values -1 and -2 on valueMember ID becomes "((Active = 1) or ID = -1) or ID =
            // -2".
            if (_actionValues != null && _actionValues.Length > 0 && _actionValues.Length == _actionStrings.Length)
            {
                for (int i = 0; i < _actionValues.Length; i++)
                {
                    DataRow newRow = dataSet.Tables[0].NewRow();
                    newRow[displayMember] = _actionStrings[i];
                    newRow[valueMember] = _actionValues[i];
                    dataSet.Tables[0].Rows.Add(newRow);

                    if (rowFilter != string.Empty)
                    {
                        // Keeps action rows visible despite the filter. The value is inserted
                        // unquoted, so it must be valid literal syntax in a filter; with an empty
                        // filter no clause is needed.
                        rowFilter = "(" + rowFilter + ") or " + valueMember + " = " + _actionValues[i].ToString();
                    }
                }
                this.actionValues = _actionValues;
                this.actionTexts = _actionStrings;
                bind_datasetName = datasetName;
                // The SCN is stored so ReBind reloads only when the pool data is newer.
                bind_datasetSCN = DataPool.GetSCN(sourceDataSet);
                this.bind_displayMember = displayMember;
                this.bind_valueMember = valueMember;
                this.bind_rowFilter = rowFilter;
                this.bind_addNull = addNull;
            }
            BindComboDatasource(displayMember, valueMember, rowFilter, addNull);
        }
        public void BindComboDatasource(DataSet dataset, string displayMember, string valueMember, string rowFilter,
            bool addNull)
        {
            // Works on a copy with constraints off, so added null or action rows cannot break the
            // source or violate keys.
            dataSet = dataset.Copy();
            dataSet.EnforceConstraints = false;
            dataSet.AcceptChanges();
            BindComboDatasource(displayMember, valueMember, rowFilter, addNull);


        }

        /// <summary>
        /// Shared last step for the Bind overloads, so dataSet must already be set. The view keeps
        /// current rows, which include the unaccepted null and action rows. It applies rowFilter
        /// and sorts by display text.
        /// </summary>
        private void BindComboDatasource(string displayMember, string valueMember, string rowFilter, bool addNull)
        {
            if (addNull)
            {
                // Blank row with default column values, so the user can pick "no value".
                DataRow newRow = dataSet.Tables[0].NewRow();

                dataSet.Tables[0].Rows.Add(newRow);
            }

            this.DataSource = new DataView(dataSet.Tables[0], rowFilter, displayMember + " ASC", DataViewRowState.CurrentRows);
            this.DisplayMember = displayMember;
            this.ValueMember = valueMember;

        }

        /// <summary>
        /// Rebuilds from the pool if it changed, keeping the selection where possible, else
        /// clearing it.
        /// </summary>
        public void ReBind()
        {
            if (bind_datasetName != string.Empty)
            {
                PropertyInfo pinfo = typeof(DataPool).GetProperty(bind_datasetName);
                DataSet sourceDataSet = (DataSet)pinfo.GetValue(DataPool.Instance, null);
                if (bind_datasetSCN < DataPool.GetSCN(sourceDataSet))
                {
                    // Read before the rebind replaces DataSource, so it can be applied again
                    // afterwards.
                    object selValue = this.SelectedValue;
                    BindComboDatasource(bind_datasetName, bind_displayMember, bind_valueMember, bind_rowFilter, bind_addNull,
                        actionValues, actionTexts);
                    bind_datasetSCN = DataPool.GetSCN(sourceDataSet);
                    try
                    {
                        this.SelectedValue = selValue;
                    }
                    catch 
                    {
                        // The old value may no longer exist in the refreshed data. Assigning it
                        // can then throw, which leaves the combo with nothing selected.
                        this.SelectedIndex = -1;
                    }
                }
            }
        }
        #endregion

        public void BindComboDatasource(System.Data.DataTable datatable, string displayMember, string valueMember, string rowFilter,
            bool addNull)
        {
            // Copied so that an added null row does not change the caller's table. The copy can
            // also join the new DataSet, because a table already in another DataSet cannot be
            // added.
            datatable = datatable.Copy();
            dataSet = new DataSet();
            dataSet.Tables.Add(datatable);
            dataSet.EnforceConstraints = false;
            BindComboDatasource(displayMember, valueMember, rowFilter, addNull);
        }

        public void FillComboDatasource(object[] keys, object[] values, bool addNull)
        {
            // Columns added by name alone are string columns. Example: keys {"One"} with values
            // {1} gives SelectedValue "1", not 1.
            System.Data.DataSet tmpDataSet = new DataSet();
            tmpDataSet.EnforceConstraints = false;
            tmpDataSet.Tables.Add(new System.Data.DataTable("combo"));
            tmpDataSet.Tables["combo"].Columns.Add("keys");
            tmpDataSet.Tables["combo"].Columns.Add("values");
            // The loop is driven by keys, so values needs at least as many entries.
            for (int i = 0; i < keys.Length; i++)
            {
                tmpDataSet.Tables["combo"].Rows.Add(new object[] { keys[i], values[i] });
            }
            if (addNull)
            {
                // Appended last and accepted, so it shows at the end of the unsorted list.
                System.Data.DataRow nullRow = tmpDataSet.Tables["combo"].NewRow();
                nullRow["values"] = DBNull.Value;
                nullRow["keys"] = DBNull.Value;
                tmpDataSet.Tables["combo"].Rows.Add(nullRow);
                tmpDataSet.AcceptChanges();
            }
            // Binds the table itself; the other overloads bind a DataView.
            this.DataSource = tmpDataSet.Tables["combo"];
            this.DisplayMember = "keys";
            this.ValueMember = "values";
        }
        public void FillComboDatasource(object[] values, bool addNull)
        {
            System.Data.DataSet tmpDataSet = new DataSet();
            tmpDataSet.EnforceConstraints = false;
            tmpDataSet.Tables.Add(new System.Data.DataTable("combo"));
            tmpDataSet.Tables["combo"].Columns.Add("values");
            for (int i = 0; i < values.Length; i++)
            {
                tmpDataSet.Tables["combo"].Rows.Add(new object[] { values[i] });
            }
            if (addNull)
            {
                System.Data.DataRow nullRow = tmpDataSet.Tables["combo"].NewRow();
                nullRow["values"] = DBNull.Value;
                tmpDataSet.Tables["combo"].Rows.Add(nullRow);
                tmpDataSet.AcceptChanges();
            }

            // An empty filter and sort keep the rows in insertion order.
            DataView dataView = new DataView(tmpDataSet.Tables["combo"], string.Empty, string.Empty, DataViewRowState.CurrentRows);
            this.DataSource = dataView;
            this.DisplayMember = "values";
            this.ValueMember = "values";
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Size = new System.Drawing.Size(176, 21);
            this.SelectionChangeCommitted += new System.EventHandler(this.CSGridComboBox_SelectionChangeCommitted);
            this.Enter += new System.EventHandler(this.CSGridComboBox_Enter);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Runs only on a selection made by the user, not on programmatic changes.
        /// </summary>
        private void CSGridComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                // Null or DBNull selections never count as actions.
                if (bind_datasetName != string.Empty && SelectedValue != null && !SelectedValue.Equals(DBNull.Value))
                {
                    bool actionSelected = false;
                    // actionValues is non-null here, because bind_datasetName is set only together
                    // with it. Equals on boxed values needs matching types: an Int32 action value
                    // never equals an Int64 column value.
                    for (int i = 0; i < actionValues.Length; i++)
                    {
                        if (actionValues[i].Equals(SelectedValue))
                        {
                            actionSelected = true;
                            break;
                        }
                    }
                    if (actionSelected)
                    {
                        ComboBox_ActionSelectedEventArgs newEvent = new ComboBox_ActionSelectedEventArgs(this.SelectedValue);
                        // Cleared before the event so the action value is never committed to the
                        // cell; set twice in case the first does not stick.
                        this.SelectedIndex = -1;
                        if (this.SelectedIndex != -1)
                        {
                            this.SelectedIndex = -1;
                        }
                        if (ActionSelected != null)
                        {
                            ActionSelected(sender, newEvent);
                        }
                    }
                }

                // Saved so that the finally block restores whatever state the caller had.
                bool bubblesEnabled = BubbleHelp.Enabled;
                try
                {
                    // Bubbles are off while leaving edit so that event does not trigger help; the
                    // old state is restored in finally.
                    BubbleHelp.Enabled = false;
                    // Commits the cell edit. If Parent is not a CSDataGrid, the cast throws and is
                    // ignored.
                    try
                    {
                        ((CSDataGrid)Parent).CurrentCell.LeaveEdit(true);
                    }
                    catch (Exception)
                    {
                    }
                }
                finally
                {
                    BubbleHelp.Enabled = bubblesEnabled;
                }
            }
            catch (Exception exc)
            {
                // Also catches exceptions thrown by ActionSelected handlers, because they run
                // inside this try.
                Log.Instance.HandleException(exc);
            }
        }

        private void CSGridComboBox_Enter(object sender, EventArgs e)
        {
            // Entering the editor picks up pool changes made since the last bind.
            this.ReBind();
        }
    }
}
