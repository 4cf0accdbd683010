/*
 * A WinForms user control for picking one project ID from a combo box filled from DataPool, or
 * from a tree popup and a project-type popup. Setting DisplayedProjectTypes reloads the projects,
 * rebuilds the combo items and re-applies the earlier selection. Every change of selection ends in
 * the ProjectID setter. That setter maps DBNull to null for the inner combo, caches what the combo
 * accepted and raises ProjectIDChanged. While it works it detaches the combo's
 * SelectedValueChanged handler and reattaches it once at the end, so its own combo update does not
 * call it again.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Calmelix.Core.Forms;

namespace Calmelix.Core.Controls
{
    [DefaultBindingProperty("ProjectID")]

    public partial class CSComboProjectSelector : UserControl
	{
        DataTable projects = null;
		/// <summary>
		/// Cached copy of the inner combo's SelectedItemID, refreshed only by the ProjectID setter.
		/// </summary>
		private object selectedItemID = DBNull.Value;
        /// <summary>
        /// Filter string passed to DataPool.GetProjects and to the tree popup. Because it starts
        /// empty, assigning an empty string loads nothing.
        /// </summary>
        private string displayedProjectTypes = string.Empty;
        private string selectableProjectTypes = string.Empty;

        /// <summary>
        /// Read only when DisplayedProjectTypes reloads the list, so changing it has no effect
        /// until the next reload.
        /// </summary>
        private bool addNull = true;

        public CSComboProjectSelector()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception exc)
            {
                // Exceptions are logged only when a MainForm exists; otherwise they are dropped,
                // as when the control is shown in the designer.
                if (MainForm.Instance != null)
                { 
                    Log.Instance.HandleException(exc);
                }
            }
        }


        public event System.EventHandler ProjectIDChanged;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true)]
        public bool AddNull
        {
            get
            {
                return this.addNull;
            }
            set
            {
                this.addNull = value;
            }
        }

        [DefaultValue(false), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool HasProjectTypeSelector
        {
            get
            {
                return this.buttonOpenProjectTypeSelecor.Visible;
            }
            set
            {
                this.buttonOpenProjectTypeSelecor.Visible = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true)]
        public string NullText
        {
            get
            {
                return this.comboBoxProject.NullText;
            }
            set
            {
                this.comboBoxProject.NullText = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true)]
        public string SelectableProjectTypes
		{
            get
            {
                return this.selectableProjectTypes;
            }
			set
			{
                this.selectableProjectTypes = value;
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true)]
		public string DisplayedProjectTypes
		{
			get 
			{ 
                return this.displayedProjectTypes; 
            }
			set
			{
                if (this.displayedProjectTypes != value)
                {    
                    this.displayedProjectTypes = value;

                   
                    // Without MainForm and DataPool the filter is stored but no items are loaded.
                    if (MainForm.Instance != null && DataPool.Instance != null)
                    {
                        // Captured before the items are replaced, because refilling the combo can
                        // change its selection.
                        object projectID = this.ProjectID;


                        // Copy gives the control its own table, separate from the one DataPool
                        // returned.
                        this.projects = DataPool.Instance.GetProjects(this.displayedProjectTypes).Copy();
                        ArrayList ItemList = new ArrayList();

                        foreach (DataRow thisProject in this.projects.Rows)
                        {
                            ItemList.Add(new ComboBoxImageItem(thisProject["PROJECT_ID"], thisProject["PROJECT_FULL_NAME"].ToString(), -1, string.Empty));
                        }

                        if (this.addNull)
                        {
                            ItemList.Add(new ComboBoxImageItem(System.DBNull.Value, string.Empty, -1, string.Empty));
                        }

                        try
                        {
                            // Removing twice drops up to two subscriptions, so the refill raises
                            // nothing here. The setter call in finally adds exactly one back.
                            this.comboBoxProject.SelectedValueChanged -= comboBoxProject_SelectedValueChanged;
                            this.comboBoxProject.SelectedValueChanged -= comboBoxProject_SelectedValueChanged;
                            this.comboBoxProject.FillComboWithArrayList(ItemList, "Text", "ItemID");
                        }
                        finally
                        {
                            // Runs even if the refill throws. If the old ID is not among the new
                            // items, the cache takes whatever the combo reports instead, and
                            // ProjectIDChanged fires either way.
                            this.ProjectID = projectID;
                        }
                    }
                }
			}
		}
	
		
		[Bindable(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object ProjectID
		{
			get 
			{ 
				// Beim Binden an ein DataSet in einem unbound Feld, würde als Null-Wert
				// "DBNull.Value" erwartet
				if (this.selectedItemID == DBNull.Value || this.selectedItemID == null)
				{	
					return DBNull.Value;
				}
				else
				{
					return this.selectedItemID;
				}				
            }
			set
			{
                try
                {
                    this.comboBoxProject.SelectedValueChanged -= comboBoxProject_SelectedValueChanged;
                    this.comboBoxProject.SelectedValueChanged -= comboBoxProject_SelectedValueChanged;

                    // Mapping der Datennull-Werte "DBNull Value" in Nulls
                    if (value == null || value.Equals(DBNull.Value))
                    {
                        value = null;
                    }

                    // Wurde die ID wirklich geändert?
                    if (value != this.comboBoxProject.SelectedItemID)
                    {
                        this.comboBoxProject.SelectedItemID = value;
                    }

                    // Read back from the combo so the cache holds what the combo actually
                    // selected, not the requested value.
                    this.selectedItemID = this.comboBoxProject.SelectedItemID;

                    // Fires on every assignment, including unchanged values and reloads.
                    if (this.ProjectIDChanged != null)
                    {
                        this.ProjectIDChanged(this, EventArgs.Empty);
                    }
                }
                finally
                {
                    // Reattached exactly once, matching the removals above, so one user change
                    // raises one handler call.
                    this.comboBoxProject.SelectedValueChanged += comboBoxProject_SelectedValueChanged;
                }
            }
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public object CompanyID
		{
			get 
			{
				// A null cache gives DBNull.Value; any other value is passed to DataPool to look
				// up its COMPANY_ID.
				if (this.selectedItemID == null)
					return DBNull.Value;
				else
				    return DataPool.Instance.QueryProjectProperty(this.selectedItemID, "COMPANY_ID");
			}
		}
		
		private void comboBoxProject_SelectedValueChanged(object sender, System.EventArgs e)
		{
            // User changes go through the setter, which detaches this handler first, so setting
            // the combo there cannot call this method again.
            this.ProjectID = this.comboBoxProject.SelectedItemID;
		}
		
		private void buttonOpenTree_Click(object sender, EventArgs e)
		{
			try
			{
                PopupProjectSelector popup = new PopupProjectSelector();

                // The tree popup uses the same filter and starts at the current ID.
                popup.ProjectFilterDatapoolTableName = this.displayedProjectTypes;
                popup.SelectedProjectId = this.ProjectID;
                popup.ShowDialog();
                // Applied whatever the dialog result, so the popup's SelectedProjectId always
                // replaces the current ID.
                this.ProjectID = popup.SelectedProjectId;
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
		}
		
        private void buttonOpenProjectTypeSelecor_Click(object sender, EventArgs e)
		{
            PopupProjectTypeSelector popup = new PopupProjectTypeSelector();
            popup.SelectableProjectTypes = this.SelectableProjectTypes;
            popup.SelectedProjectTypes = this.DisplayedProjectTypes;

            // The button location is relative to this control, so PointToScreen gives its screen
            // position. Shifting it 150 pixels left opens the popup to the left of the button.
            Point offsetPoint = this.PointToScreen(this.buttonOpenProjectTypeSelecor.Location);
            offsetPoint.Offset(-150, 0);
            popup.Location = offsetPoint;

            if (popup.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                // Only OK applies the choice, and the setter reloads only if the filter string
                // changed.
                this.DisplayedProjectTypes = popup.SelectedProjectTypes;
            }

        }

    }
}
