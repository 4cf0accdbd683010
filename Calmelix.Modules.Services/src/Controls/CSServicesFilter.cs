/*
 * A user control for editing one services filter. It shows a project tree, fields for name, owner
 * and client view, and a condition list. Assigning Filter enables or disables the controls, adds
 * or clears the data bindings, loads the checked projects and hands the filter to the condition
 * list. Initialize must run first, because New and the client view combo both use the client view
 * list it loads. New, Copy, Save and Delete act on the shared DataPool.Instance.ServicesFilters
 * list and on DataLayer, and Save and Delete run inside Log jobs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using Calmelix.Core.Controls;
using Calmelix.Core;

namespace Calmelix.Modules.Services.Controls
{
	// Services fastruktúrát szűrő kezelő
	public class CSServicesFilter : UserControl
	{
		/// <summary>
		/// Holds the filter being edited, or null when there is none, and is set only through the
		/// Filter property. Save and Delete check it for null. Copy, FilterChanged and the event
		/// handlers use it without a check, so a filter must be set before they run.
		/// </summary>
		private ServicesFilter filter = null;		// szűrő
		private DataSet employees = new DataSet();	// foglalkozottak
		private DataSet methods = new DataSet();	// Mód
		/// <summary>
		/// Starts empty and is replaced by FillClientViews. New reads item 0 of it, and the client
		/// view combo uses it as its data source with TranslatedName as the value.
		/// </summary>
		private ArrayList clientViews = new ArrayList();	// nézetek

		/// <summary>
		/// True while the three DataBindings exist, which lets BindFilter add them only once.
		/// </summary>
		private bool bindingDone = false;			// rákötés elvégezve

		// UserControls
		private System.Windows.Forms.Panel panelSelector;
		public CSProjectSelector projectSelector;
		private System.Windows.Forms.Splitter splitter;
		private System.Windows.Forms.Panel panelHeader;
		private System.Windows.Forms.GroupBox groupBoxBasicData;
		private System.Windows.Forms.Label labelClientView;
		private System.Windows.Forms.ComboBox comboBoxCreatorEmployee;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelCreatorEmployee;
		private System.Windows.Forms.ComboBox comboBoxClientView;
		private System.Windows.Forms.GroupBox groupBoxType;
		private System.Windows.Forms.GroupBox groupBoxDirection;
		private CSConditionList conditionList;
		//
		private System.ComponentModel.Container components = null;

		#region Konstruktorok

		/// <summary>
		/// Every font size here comes from the same Settings value, so changing that setting
		/// resizes the whole filter panel.
		/// </summary>
		public CSServicesFilter()
		{
			InitializeComponent();

			// Fonts
			this.conditionList.Font = new System.Drawing.Font("MS Sans Serif", Settings.Instance.FontSize_ServicesForm_Filter);
			this.textBoxName.Font = new System.Drawing.Font("MS Sans Serif", Settings.Instance.FontSize_ServicesForm_Filter);
			this.comboBoxClientView.Font = new System.Drawing.Font("MS Sans Serif", Settings.Instance.FontSize_ServicesForm_Filter);
			this.comboBoxCreatorEmployee.Font = new System.Drawing.Font("MS Sans Serif", Settings.Instance.FontSize_ServicesForm_Filter);
			this.labelClientView.Font = new System.Drawing.Font("MS Sans Serif", Settings.Instance.FontSize_ServicesForm_Filter);
			this.labelCreatorEmployee.Font = new System.Drawing.Font("MS Sans Serif", Settings.Instance.FontSize_ServicesForm_Filter);
			this.labelName.Font = new System.Drawing.Font("MS Sans Serif", Settings.Instance.FontSize_ServicesForm_Filter);

			// The client view label and combo are hidden, but BindFilter still binds the combo and
			// New still sets DefaultClientView.
			this.labelClientView.Visible = false;
			this.comboBoxClientView.Visible = false;

			// The splitter starts at position 0, which MinSize 0 allows.
			this.splitter.SplitPosition = 0;
		}
		
		#endregion
		#region Metódusok
				
		/// <summary>
		/// Call this once, before New and before the first non-null Filter. BindFilter takes the
		/// client view list as a data source, and FillMethods would fail on a second call.
		/// </summary>
		public void Initialize()
		{
			FillProjects();
			FillClientViews();
			FillMethods();
		}
		private void FillProjects()
		{
			projectSelector.Projects = DataPool.Instance.GetProjects("ALL_PROJECTS");
		}
		private void FillClientViews()
		{
			clientViews = ClientViews.Instance.GetClientViews(ClientViewType.Schedule);
		}
		private void FillMethods()
		{
			// Adding a second "METHODS" table throws, so Initialize must run only once per
			// instance.
			DataTable table = methods.Tables.Add("METHODS");

			table.Columns.Add("methodId", typeof(int));
			table.Columns.Add("methodName", typeof(string));

			table.Rows.Add(new object[]{0, "Kijelölt"});
			table.Rows.Add(new object[]{1,  "Hierarchia"});
			table.Rows.Add(new object[]{2,"Szakasz"});

			// Marks the three rows as unchanged, so the table holds no pending additions.
			methods.AcceptChanges();
		}
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose(disposing);
		}
		/// <summary>
		/// Public so the host can commit pending condition edits before it reads or saves the
		/// filter.
		/// </summary>
		public void FinishEditing()
		{
			this.conditionList.FinishEditing();
		}

		#endregion
		#region Privát metódusok

		/// <summary>
		/// Leaves the condition list alone, because the Filter setter handles it separately by
		/// passing it the filter or null.
		/// </summary>
		private void EnableControl(bool enable)
		{
			this.projectSelector.Enabled = enable;
			this.groupBoxBasicData.Enabled = enable;
			this.groupBoxDirection.Enabled = enable;
			this.groupBoxType.Enabled = enable;
		}
		private void BindFilter(bool doBinding)
		{
			if(doBinding)
			{
				// Bindings are added only once, because adding a second binding to the same
				// property throws. They follow the current item of
				// DataPool.Instance.ServicesFilters, not this.filter.
				if(bindingDone == false)
				{
					// Lists the rows of the EMPLOYEES table. Each row's EMPLOYEE_ID is matched
					// against the filter's CreatorEmployeeId, and the designer leaves this combo
					// disabled.
					this.comboBoxCreatorEmployee.DataSource = DataPool.Instance.Employees.Tables["EMPLOYEES"];
					this.comboBoxCreatorEmployee.ValueMember = "EMPLOYEE_ID";
					this.comboBoxCreatorEmployee.DisplayMember = "EMPLOYEE_NAME";

					this.comboBoxClientView.DataSource = clientViews;
					this.comboBoxClientView.ValueMember = "TranslatedName";
					this.comboBoxClientView.DisplayMember = "Name";

					// FilterName, DefaultClientView and CreatorEmployeeId are the properties these
					// three controls read and write.
					this.textBoxName.DataBindings.Add(new System.Windows.Forms.Binding("Text", DataPool.Instance.ServicesFilters, "FilterName"));
					this.comboBoxClientView.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", DataPool.Instance.ServicesFilters, "DefaultClientView"));
					this.comboBoxCreatorEmployee.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", DataPool.Instance.ServicesFilters, "CreatorEmployeeId"));
				}
			}
			else
			{
				// Emptying the checks means that, with no filter, the tree shows no projects from
				// the filter that was shown before.
				this.projectSelector.CheckedProjectIds = new ArrayList();

				// With their data sources removed, both combos show no items while no filter is
				// set.
				this.comboBoxCreatorEmployee.DataSource = null;
				this.comboBoxClientView.DataSource = null;

				this.textBoxName.DataBindings.Clear();
				this.comboBoxClientView.DataBindings.Clear();
				this.comboBoxCreatorEmployee.DataBindings.Clear();
			}

			// Records the binding state last, so a null filter drops the bindings and the next
			// non-null filter adds them again; two non-null filters in a row keep the first set of
			// bindings.
			this.bindingDone = doBinding;
		}
		/// <summary>
		/// Copies the PROJECT_ID list condition into the tree. The checks are set only when that
		/// condition exists, but the expanded nodes are always set from GetListCondition.
		/// </summary>
		private void FilterChanged()
		{
			// Cleared first so a filter without a PROJECT_ID condition does not keep the previous
			// filter's checked projects.
			projectSelector.CheckedProjectIds = new ArrayList();
			FilterCondition condition = this.filter.GetCondition("PROJECT_ID");
			if(condition != null)
			{
				projectSelector.CheckedProjectIds = this.filter.GetListCondition("PROJECT_ID");
			}
			projectSelector.ExpandedProjectIds = this.filter.GetListCondition("PROJECT_ID");			// azokat kell lenyitni, ahol bent kell lenni
		}

		#endregion
		#region Event handlerek

		/// <summary>
		/// Builds a filter from the SCHEDULE_FILTER template XML that DataLayer returns. It names
		/// the filter, marks it modified and adds it to the shared list, but it is not stored until
		/// Save runs.
		/// </summary>
		public void New()
		{
			XmlTextReader r = new XmlTextReader(new StringReader(DataLayer.Instance.CreateFilter("SCHEDULE_FILTER")));
			ServicesFilter filter = ServicesFilter.Deserialize(r);

			// The name is the localized prefix followed by the next sequence number; for example,
			// a next number of 7 puts "7" after the prefix.
			filter.FilterName = Log.Instance.GetClientMessage("Új szűrő - ") + DataPool.Instance.CSeq_NewFilterNameNumber_Next().ToString();
			filter.Modified = true;
			// Needs at least one services client view, so Initialize must run first. An empty list
			// throws here.
			filter.DefaultClientView = ((ClientView)clientViews[0]).TranslatedName;
			DataPool.Instance.ServicesFilters.Add(filter);
		}
		/// <summary>
		/// Adds a modified, unsaved clone of the current filter to the shared list.
		/// </summary>
		public void Copy()
		{
			// Commits any cell still being edited, so the clone includes it.
			this.conditionList.FinishEditing();

			ServicesFilter filter = (ServicesFilter)this.filter.Clone();
			filter.Modified = true;
			// The copy must not carry the source's id. Save replaces FilterId with the value
			// SaveFilter returns.
			filter.FilterId = 0;
			DataPool.Instance.ServicesFilters.Add(filter);
		}
		public void Save()
		{
			// Pending condition edits must reach the filter before it is serialized with ToString.
			this.conditionList.FinishEditing();

			try
			{
				// EndJob runs in the finally block, so each BeginJob is closed whether the save
				// succeeds or throws.
				Log.Instance.BeginJob("Services-00017004");

				if(this.filter != null)
				{
					// Sends the filter type, the serialized filter text and the favorite and
					// dashboard flags, then converts the returned value to int and stores it as
					// FilterId.
					this.filter.FilterId = Convert.ToInt32(DataLayer.Instance.SaveFilter(this.filter.FilterType, this.filter.ToString(), this.filter.IsFavorite, this.filter.IsOnDashboard));
					// Stays true when SaveFilter throws, because the exception skips this line.
					this.filter.Modified = false;
				}
			}
			catch(Exception ex)
			{
				// The exception goes to Log and is not rethrown, so callers of Save cannot tell
				// that it failed.
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();
			}
		}
		public void Delete()
		{
			try
			{
				Log.Instance.BeginJob("Services-00017403");

				if(this.filter != null)
				{
					// The server delete uses FilterId. The local removal then uses the same object
					// reference.
					DataLayer.Instance.DeleteFilter(this.filter.FilterId);
					// Removed locally only after DeleteFilter returns. On failure the filter stays
					// in the list.
					DataPool.Instance.ServicesFilters.Remove(this.filter);
				}
			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();
			}
		}
		/// <summary>
		/// Because ValueMember is TranslatedName, the committed SelectedValue is stored on the
		/// filter as a TranslatedName.
		/// </summary>
		private void comboBoxClientView_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			((ServicesFilter)this.filter).DefaultClientView = comboBoxClientView.SelectedValue.ToString();
		}
		/// <summary>
		/// The same checked id list is passed as both list arguments, together with the flag "N".
		/// </summary>
		private void projectSelector_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Writes the checked project ids back to the filter after every check change in the
			// tree.
			this.filter.SetListCondition("PROJECT_ID", this.projectSelector.CheckedProjectIds, this.projectSelector.CheckedProjectIds, "N");
		}
		private void buttonResult_Click(object sender, System.EventArgs e)
		{
			double qty_hon, qty_terv, qty_fty;
			double qty_szaz = 0;

			// The query uses the serialized filter, so unfinished edits must be committed first.
			this.conditionList.FinishEditing();

			try
			{
				Log.Instance.BeginJob("Services-00018317");

				// Sends the serialized filter and gets four quantities back through out
				// parameters.
				DataLayer.Instance.GetFilterResult(this.filter.FilterType, this.filter.ToString(), out qty_hon, out qty_terv, out qty_szaz, out qty_fty);
			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();
			}

			// Runs after EndJob, and also when the query threw.
			BubbleHelp.Show(this);
		}
		#endregion
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CSServicesFilter));
			this.projectSelector = new Calmelix.Core.Controls.CSProjectSelector();
			this.panelSelector = new System.Windows.Forms.Panel();
			this.splitter = new System.Windows.Forms.Splitter();
			this.panelHeader = new System.Windows.Forms.Panel();
			this.groupBoxBasicData = new System.Windows.Forms.GroupBox();
			this.labelClientView = new System.Windows.Forms.Label();
			this.comboBoxCreatorEmployee = new System.Windows.Forms.ComboBox();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelName = new System.Windows.Forms.Label();
			this.labelCreatorEmployee = new System.Windows.Forms.Label();
			this.comboBoxClientView = new System.Windows.Forms.ComboBox();
			this.groupBoxType = new System.Windows.Forms.GroupBox();
			this.groupBoxDirection = new System.Windows.Forms.GroupBox();
			this.conditionList = new Calmelix.Core.Controls.CSConditionList();
			this.panelSelector.SuspendLayout();
			this.panelHeader.SuspendLayout();
			this.groupBoxBasicData.SuspendLayout();
			this.SuspendLayout();
			// 
			// projectSelector
			// 
			this.projectSelector.AllowDrop = true;
			this.projectSelector.Dock = System.Windows.Forms.DockStyle.Fill;
			this.projectSelector.Location = new System.Drawing.Point(0, 0);
			this.projectSelector.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.projects;
			this.projectSelector.Name = "projectSelector";
			this.projectSelector.SelectedProjectId = resources.GetObject("projectSelector.SelectedProjectId");
			this.projectSelector.Size = new System.Drawing.Size(235, 600);
			this.projectSelector.TabIndex = 34;
			this.projectSelector.Title = "Folderek";
			this.projectSelector.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.projectSelector_AfterCheck);
			// 
			// panelSelector
			// 
			this.panelSelector.Controls.Add(this.projectSelector);
			this.panelSelector.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelSelector.Location = new System.Drawing.Point(0, 0);
			this.panelSelector.Name = "panelSelector";
			this.panelSelector.Size = new System.Drawing.Size(235, 600);
			this.panelSelector.TabIndex = 35;
			// 
			// splitter
			// 
			this.splitter.BackColor = System.Drawing.Color.Gold;
			this.splitter.Location = new System.Drawing.Point(235, 0);
			this.splitter.MinSize = 0;
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(4, 600);
			this.splitter.TabIndex = 36;
			this.splitter.TabStop = false;
			// 
			// panelHeader
			// 
			this.panelHeader.Controls.Add(this.groupBoxBasicData);
			this.panelHeader.Controls.Add(this.groupBoxType);
			this.panelHeader.Controls.Add(this.groupBoxDirection);
			this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelHeader.Location = new System.Drawing.Point(239, 0);
			this.panelHeader.Name = "panelHeader";
			this.panelHeader.Size = new System.Drawing.Size(561, 104);
			this.panelHeader.TabIndex = 37;
			// 
			// groupBoxBasicData
			// 
			this.groupBoxBasicData.Controls.Add(this.labelClientView);
			this.groupBoxBasicData.Controls.Add(this.comboBoxCreatorEmployee);
			this.groupBoxBasicData.Controls.Add(this.textBoxName);
			this.groupBoxBasicData.Controls.Add(this.labelName);
			this.groupBoxBasicData.Controls.Add(this.labelCreatorEmployee);
			this.groupBoxBasicData.Controls.Add(this.comboBoxClientView);
			this.groupBoxBasicData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxBasicData.Location = new System.Drawing.Point(8, 0);
			this.groupBoxBasicData.Name = "groupBoxBasicData";
			this.groupBoxBasicData.Size = new System.Drawing.Size(545, 104);
			this.groupBoxBasicData.TabIndex = 19;
			this.groupBoxBasicData.TabStop = false;
			// 
			// labelClientView
			// 
			this.labelClientView.Location = new System.Drawing.Point(4, 76);
			this.labelClientView.Name = "labelClientView";
			this.labelClientView.Size = new System.Drawing.Size(88, 20);
			this.labelClientView.TabIndex = 16;
			this.labelClientView.Text = "Nézet";
			// 
			// comboBoxCreatorEmployee
			// 
			this.comboBoxCreatorEmployee.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.comboBoxCreatorEmployee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.comboBoxCreatorEmployee.DropDownWidth = 251;
			this.comboBoxCreatorEmployee.Enabled = false;
			this.comboBoxCreatorEmployee.Location = new System.Drawing.Point(94, 44);
			this.comboBoxCreatorEmployee.Name = "comboBoxCreatorEmployee";
			this.comboBoxCreatorEmployee.Size = new System.Drawing.Size(441, 28);
			this.comboBoxCreatorEmployee.TabIndex = 10;
			// 
			// textBoxName
			// 
			this.textBoxName.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.textBoxName.Location = new System.Drawing.Point(94, 16);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(441, 20);
			this.textBoxName.TabIndex = 9;
			this.textBoxName.Text = "";
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(4, 20);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(88, 20);
			this.labelName.TabIndex = 11;
			this.labelName.Text = "Neve";
			// 
			// labelCreatorEmployee
			// 
			this.labelCreatorEmployee.Location = new System.Drawing.Point(4, 48);
			this.labelCreatorEmployee.Name = "labelCreatorEmployee";
			this.labelCreatorEmployee.Size = new System.Drawing.Size(88, 20);
			this.labelCreatorEmployee.TabIndex = 15;
			this.labelCreatorEmployee.Text = "Tulajdonos";
			// 
			// comboBoxClientView
			// 
			this.comboBoxClientView.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.comboBoxClientView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxClientView.DropDownWidth = 251;
			this.comboBoxClientView.ItemHeight = 13;
			this.comboBoxClientView.Location = new System.Drawing.Point(94, 76);
			this.comboBoxClientView.Name = "comboBoxClientView";
			this.comboBoxClientView.Size = new System.Drawing.Size(444, 21);
			this.comboBoxClientView.TabIndex = 14;
			this.comboBoxClientView.SelectionChangeCommitted += new System.EventHandler(this.comboBoxClientView_SelectionChangeCommitted);
			// 
			// groupBoxType
			// 
			this.groupBoxType.Dock = System.Windows.Forms.DockStyle.Left;
			this.groupBoxType.Location = new System.Drawing.Point(0, 0);
			this.groupBoxType.Name = "groupBoxType";
			this.groupBoxType.Size = new System.Drawing.Size(8, 104);
			this.groupBoxType.TabIndex = 17;
			this.groupBoxType.TabStop = false;
			// 
			// groupBoxDirection
			// 
			this.groupBoxDirection.Dock = System.Windows.Forms.DockStyle.Right;
			this.groupBoxDirection.Location = new System.Drawing.Point(553, 0);
			this.groupBoxDirection.Name = "groupBoxDirection";
			this.groupBoxDirection.Size = new System.Drawing.Size(8, 104);
			this.groupBoxDirection.TabIndex = 18;
			this.groupBoxDirection.TabStop = false;
			// 
			// conditionList
			// 
			this.conditionList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.conditionList.Filter = null;
			this.conditionList.Location = new System.Drawing.Point(239, 104);
			this.conditionList.Name = "conditionList";
			this.conditionList.Size = new System.Drawing.Size(561, 496);
			this.conditionList.TabIndex = 38;
			// 
			// CSServicesFilter
			// 
			this.Controls.Add(this.conditionList);
			this.Controls.Add(this.panelHeader);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.panelSelector);
			this.Name = "CSServicesFilter";
			this.Size = new System.Drawing.Size(750, 550);
			this.panelSelector.ResumeLayout(false);
			this.panelHeader.ResumeLayout(false);
			this.groupBoxBasicData.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		// Properties
		public ServicesFilter Filter
		{
			get
			{
				return this.filter;
			}
			set
			{
				this.filter = value;

				// The order is enable, bind, load project checks, then hand the filter to the
				// condition list. With null, the controls are disabled, bindings and data sources
				// are cleared, and the condition list gets null.
				EnableControl(this.filter != null);
				// Runs after EnableControl. FilterChanged is called only for a non-null filter,
				// because it reads the filter's conditions.
				BindFilter(this.filter != null);
				if(this.filter != null)
					FilterChanged();

				// Conditions
				conditionList.Filter = value;
			}
		}
	}
}
