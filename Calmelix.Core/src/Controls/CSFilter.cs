/*
 * Hosts the editing and viewing surface for one saved filter. The surface is a project selector on
 * the left and a header with name, client view, favorite and dashboard toggles. A condition list
 * fills the centre and a result button sits at the bottom. Assigning the Filter property binds the
 * header to the filters list, hooks the filter's ModifiedChanged event and switches to the locked
 * view. The locked view replaces the editors with a generated text description. Save and Delete
 * persist through DataLayer and keep the filters list in step. Most actions call FinishEditing
 * first so pending condition edits reach the filter before it is described, copied or saved.
 */
namespace Calmelix.Core.Controls
{
    using Calmelix.Core;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class CSFilter : UserControl
    {
        public TabBase parentTabBase;
        protected Panel panelSelector;
        public CSProjectSelector projectSelector;
        protected Splitter splitter;
        protected Panel panelHeader;
        protected GroupBox groupBoxBasicData;
        public ComboBox comboBoxCreatorEmployee;
        protected TextBox textBoxName;
        protected System.Windows.Forms.Label labelName;
        public System.Windows.Forms.Label labelCreatorEmployee;
        protected System.Windows.Forms.ComboBox comboBoxClientView;
        protected System.Windows.Forms.GroupBox groupBoxResult;
        protected Button buttonResult;
        /// <summary>
        /// The filter currently shown; it is replaced only through the Filter property so the
        /// ModifiedChanged subscription follows it.
        /// </summary>
        protected Filter filter;
        /// <summary>
        /// Passed to the static Filter.New when a new filter is created.
        /// </summary>
        protected string filterType;
        /// <summary>
        /// Condition key used for the project selection; it is set to "PROJECT_ID" in the
        /// constructor before any handler can run.
        /// </summary>
        protected string projectSelectorBoundToFieldName;
        /// <summary>
        /// Binding source for the name, client view and creator controls; Copy and Delete add to
        /// and remove from it.
        /// </summary>
        protected ArrayList filters;
        protected ArrayList clientViews;
        /// <summary>
        /// Set once bindings exist, so a second BindFilter(true) adds no duplicate Binding, which
        /// WinForms would reject for an already bound property.
        /// </summary>
        protected bool bindingDone;
        protected Panel panelLockedFilterDesc;
        public RichTextBoxEx richTextBoxFilterDescription;
        protected CSConditionList conditionList;
        protected Label labelClientView;
        protected Button buttonFavorite;
        protected Button buttonToDashboard;
        protected ToolTip toolTipCSFilter;
        private IContainer components;
        private Panel panelLockedFilterButtons;
        protected Button buttonUnLockFilter;
        private Label LabelInfo;
        public Button buttonLockFilter;
        /// <summary>
        /// Detail level passed to the filter's description; it starts at 10, grows by one per link
        /// click and is reset to 10 when a filter is assigned.
        /// </summary>
        private int descDetails = 10;

        public bool VisibleAndRemove
        {
            get
            {
                return this.Visible;
            }
            // Only false has an effect, and only when a parent tab exists: the control hides and
            // its Parent, which must be a TabPage for the cast, is removed from the tab host.
            set
            {
                if (this.parentTabBase != null)
                {
                    if (value == false)
                    {
                        this.Visible = value;
                        this.parentTabBase.RemoveTab((TabPage)this.Parent);
                    }
                }
            }
        }

        public bool SplitterEnabled
        {
            get
            {
                return this.splitter.Enabled;
            }
            set
            {
                this.splitter.Enabled = value;
            }
        }

        public int SplitterPosition
        {
            get
            {
                return this.splitter.SplitPosition;
            }
            set
            {
                this.splitter.SplitPosition = value;
            }
        }

        /// <summary>
        /// Locked means the read-only description is shown instead of the editors; the getter reads
        /// the description panel's visibility.
        /// </summary>
        public bool Locked
        {
            get
            {
                return this.panelLockedFilterDesc.Visible;
            }
            set
            {
                // Pending edits are committed and the description regenerated before the panels
                // switch, so the text shown matches the latest conditions.
                FinishEditing();
                this.GetFilterDescription(false);
                this.panelLockedFilterDesc.Visible = value;
                this.panelLockedFilterButtons.Visible = value;
                this.panelHeader.Visible = !value;
                this.splitter.Visible = !value;
                this.panelSelector.Visible = !value;
                this.conditionList.Visible = !value;

            }
        }

        public Filter Filter
        {
            get
            {
                return this.filter;
            }
            set
            {
                // When the parent tab is one of these four types by name, assignment is ignored
                // entirely and the previous filter stays in place.
                if (this.parentTabBase == null || (this.parentTabBase.GetType().Name != "PartnerInsert" && this.parentTabBase.GetType().Name != "JournalExplorer" && this.parentTabBase.GetType().Name != "DocumentExplorer" && this.parentTabBase.GetType().Name != "ProjectView"))
                {
                    if (this.filter != null)
                    {
                        // Unhooks the old filter first so a replaced filter no longer raises
                        // bubble help here and is not subscribed twice.
                        this.filter.ModifiedChanged -= new EventHandler(this.filter_ModifiedChanged);
                    }
                    this.filter = value;
                    if (this.filter != null)
                    {
                        this.filter.ModifiedChanged += new EventHandler(this.filter_ModifiedChanged);
                    }
                    descDetails = 10;

                    // A null filter disables the editors and clears all bindings.
                    this.EnableControl(value != null);
                    this.BindFilter(value != null);
                    if (value != null)
                    {
                        this.buttonUnLockFilter.Visible = true;
                        // FilterChanged is virtual; the base version just locks, showing the fresh
                        // description.
                        this.FilterChanged();
                    }
                    else
                    {
                        this.buttonUnLockFilter.Visible = false;
                        // With no filter, locking makes GetFilterDescription show the "no current
                        // filter" message.
                        this.Locked = true;
                    }
                    this.conditionList.Filter = value;

                    ColorFavorite();
                }
            }
        }
        public string ProjectSelectorText
        {
            get { return projectSelector.Text; }
            set { projectSelector.Text = value; }
        }

        public void SetWizardPanel(Control hostPanel, Control wizardElement)
        {
            this.SetWizardPanel(hostPanel, wizardElement, null);
        }

        /// <summary>
        /// When wizardElement is the host itself, every child becomes visible and removeElement is
        /// taken out. Otherwise every child is hidden and only wizardElement is shown, being added
        /// and docked to fill on first use. A null wizardElement hides the host.
        /// </summary>
        public void SetWizardPanel(Control hostPanel, Control wizardElement, Control removeElement)
        {
            if (wizardElement != null)
            {
                foreach (Control control in hostPanel.Controls)
                {
                    control.Visible = wizardElement == hostPanel;
                }
                if (wizardElement == hostPanel)
                {
                    if (hostPanel.Controls.Contains(removeElement))
                    {
                        hostPanel.Controls.Remove(removeElement);
                    }
                }
                else if (!hostPanel.Controls.Contains(wizardElement))
                {
                    hostPanel.Controls.Add(wizardElement);
                    wizardElement.Dock = DockStyle.Fill;
                }
                else
                {
                    wizardElement.Visible = true;
                }
                hostPanel.Visible = true;
            }
            else
            {
                hostPanel.Visible = false;
            }
        }

        /// <summary>
        /// Panels.Type and Panels.Direction have no case here and yield null; overrides can map
        /// them.
        /// </summary>
        public virtual Control GetWizardElement(CSFilter.Panels hostPanel)
        {
            switch (hostPanel)
            {
                case Panels.Header:
                    return panelHeader;

                case Panels.Basic:
                    return groupBoxBasicData;

                case Panels.Selector:
                    return panelSelector;

                case Panels.LockedFilter:
                    return panelLockedFilterDesc;

                case Panels.ConditionList:
                    return conditionList;

                case Panels.Result:
                    return groupBoxResult;
            }

            return null;
        }

        public void FocusFilterName()
        {
            this.textBoxName.Focus();
            this.textBoxName.SelectAll();
        }

        public CSFilter()
        {
            this.projectSelectorBoundToFieldName = "PROJECT_ID";
            this.InitializeComponent();

            // Stays disabled until a filter is assigned and EnableControl turns it on.
            projectSelector.Enabled = false;

            // Without a main form instance the two toggle buttons get no image list, so
            // ColorFavorite's image indexes show nothing.
            if (MainForm.Instance != null)
            {
                this.buttonFavorite.ImageList = MainForm.Instance.imageListChartManager;
                this.buttonToDashboard.ImageList = MainForm.Instance.imageListChartManager;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
                if (this.filter != null)
                {
                    // Unhooks from the filter so it does not keep calling into a disposed control.
                    this.filter.ModifiedChanged -= new EventHandler(this.filter_ModifiedChanged);
                }
            }
            base.Dispose(disposing);
        }

        public void FinishEditing()
        {
            // Commits the condition list's in-place edits, then lets the filter match its labels
            // to the updated conditions.
            this.conditionList.FinishEditing();

            if (this.filter != null)
            {
                this.filter.MatchLabels();
            }
        }

        public void GetFilterDescription(bool doRaise)
        {
            if (this.filter != null)
            {
                // The filter writes straight into the rich text box, at the current detail level.
                this.filter.GetFilterDescription(ref this.richTextBoxFilterDescription, doRaise, this.descDetails);
            }
            else
            {
                this.richTextBoxFilterDescription.Text = Log.Instance.GetClientMessage("There is no current filter! Click on the 'Create New' button on the toolbar to create a new filter!");
            }
        }

        private void EnableControl(bool enable)
        {
            this.projectSelector.Enabled = enable;
            this.groupBoxBasicData.Enabled = enable;
            this.groupBoxResult.Enabled = enable;
        }

        private void BindFilter(bool doBinding)
        {
            if (doBinding)
            {
                if (!this.bindingDone)
                {
                    // The three bindings below share this.filters as data source, so they follow
                    // whichever item the list's currency manager marks as current.
                    this.comboBoxCreatorEmployee.DataSource = DataPool.Instance.Employees.Tables["EMPLOYEES"];
                    this.comboBoxCreatorEmployee.ValueMember = "EMPLOYEE_ID";
                    this.comboBoxCreatorEmployee.DisplayMember = "EMPLOYEE_NAME";
                    this.comboBoxClientView.DataSource = this.clientViews;
                    this.comboBoxClientView.ValueMember = "TranslatedName";
                    this.comboBoxClientView.DisplayMember = "TranslatedName";
                    this.textBoxName.DataBindings.Add(new Binding("Text", this.filters, "FilterName"));
                    this.comboBoxClientView.DataBindings.Add(new Binding("SelectedValue", this.filters, "DefaultClientView"));
                    this.comboBoxCreatorEmployee.DataBindings.Add(new Binding("SelectedValue", this.filters, "CreatorEmployeeId"));
                }
            }
            else
            {
                this.comboBoxCreatorEmployee.DataSource = null;
                this.comboBoxClientView.DataSource = null;
                this.textBoxName.DataBindings.Clear();
                this.comboBoxClientView.DataBindings.Clear();
                this.comboBoxCreatorEmployee.DataBindings.Clear();
            }
            // Unbinding also clears the flag so the next assignment binds again.
            this.bindingDone = doBinding;
        }

        protected virtual void FilterChanged()
        {
            this.Locked = true;
        }

        public void New()
        {
            this.FinishEditing();
            // The current filter is not touched; the new filter is produced by the static
            // Filter.New.
            Calmelix.Core.Filter.New(this.filterType, true);
        }

        public void Copy()
        {
            if (this.filter != null)
            {
                this.FinishEditing();
                // The copy is marked modified and gets a negative id from the sequence, e.g. next
                // value 42 gives FilterId -42. It is only appended to filters and does not become
                // the shown filter here.
                Filter clone = this.filter.Clone();
                clone.Modified = true;
                clone.IsChartBuiltOn = false;
                clone.FilterId = -1 * DataPool.Instance.CSeq_Filter_ID_Next();
                this.filters.Add(clone);
            }
        }

        public void Save()
        {
            this.FinishEditing();
            if (this.filter != null)
            {
                bool success = false;
                try
                {
                    Log.Instance.BeginJob("Core-000126168");
                    // The id returned by SaveFilter replaces the filter's id, so a copy with a
                    // negative id takes on the stored id.
                    this.filter.FilterId = Convert.ToInt32(DataLayer.Instance.SaveFilter(this.filter.FilterType, this.filter.ToString(), this.filter.IsFavorite, this.filter.IsOnDashboard));
                    success = true;
                }
                catch (Exception saveException)
                {
                    Log.Instance.HandleException(saveException);
                }
                finally
                {
                    Log.Instance.EndJob();
                }
                // These run whether or not the save threw. Modified stays true after a failure, so
                // the filter still counts as unsaved.
                this.Locked = true;
                this.GetFilterDescription(false);
                this.filter.Modified = !success;
            }
        }

        public void Delete()
        {
            if (this.filter != null)
            {
                try
                {
                    Log.Instance.BeginJob("Core-000126687");
                    // The list entry is removed only after the database delete succeeds; an
                    // exception skips it.
                    DataLayer.Instance.DeleteFilter(this.filter.FilterId);
                    this.filters.Remove(this.filter);

                    // With no filters left, the project selector is disabled, as before any filter
                    // was assigned.
                    if (this.filters.Count == 0)
                        this.projectSelector.Enabled = false;
                }
                catch (Exception exception)
                {
                    Log.Instance.HandleException(exception);
                    BubbleHelp.Show(this);
                }
                finally
                {
                    Log.Instance.EndJob();
                }
            }
        }

        private void projectSelector_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // The checked project ids are passed as both list arguments under the project field
            // key.
            this.filter.SetListCondition(this.projectSelectorBoundToFieldName, projectSelector.CheckedProjectIds, projectSelector.CheckedProjectIds, "N");
        }

        protected void projectSelector_ProjectFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 means no project filter is selected, so the project condition is dropped
            // rather than set.
            if (this.projectSelector.ComboBoxProjectFilters_SelectedIndex == -1)
            {
                this.filter.GetConditions().Remove(this.projectSelectorBoundToFieldName);
            }
            else
            {
                this.filter.SetFilterCondition(this.projectSelectorBoundToFieldName, Convert.ToInt32(this.projectSelector.FilterCondition.FilterId));
            }

            this.filter.Modified = true;
        }

        protected virtual void projectSelector_Method_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.filter.Modified = true;
        }

        private void comboBoxClientView_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectedValue is the TranslatedName string, because it is both ValueMember and
            // DisplayMember.
            this.filter.DefaultClientView = this.comboBoxClientView.SelectedValue.ToString();
            this.filter.Modified = true;
        }

        /// <summary>
        /// Virtual; the base click only commits edits, and overrides add the result handling.
        /// </summary>
        protected virtual void buttonResult_Click(object sender, EventArgs e)
        {
            this.FinishEditing();
        }

        /// <summary>
        /// Docking follows add order. The selector docks left beside the splitter, the result box
        /// at the bottom, and the header and locked-button strip at the top. The description panel
        /// and condition list both fill the remaining area, and Locked decides which one is
        /// visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSFilter));
            this.panelSelector = new System.Windows.Forms.Panel();
            this.panelLockedFilterDesc = new System.Windows.Forms.Panel();
            this.splitter = new System.Windows.Forms.Splitter();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.groupBoxBasicData = new System.Windows.Forms.GroupBox();
            this.buttonLockFilter = new System.Windows.Forms.Button();
            this.buttonToDashboard = new System.Windows.Forms.Button();
            this.buttonFavorite = new System.Windows.Forms.Button();
            this.labelClientView = new System.Windows.Forms.Label();
            this.comboBoxCreatorEmployee = new System.Windows.Forms.ComboBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.labelCreatorEmployee = new System.Windows.Forms.Label();
            this.comboBoxClientView = new System.Windows.Forms.ComboBox();
            this.groupBoxResult = new System.Windows.Forms.GroupBox();
            this.buttonResult = new System.Windows.Forms.Button();
            this.toolTipCSFilter = new System.Windows.Forms.ToolTip(this.components);
            this.panelLockedFilterButtons = new System.Windows.Forms.Panel();
            this.LabelInfo = new System.Windows.Forms.Label();
            this.buttonUnLockFilter = new System.Windows.Forms.Button();
            this.conditionList = new Calmelix.Core.Controls.CSConditionList();
            this.richTextBoxFilterDescription = new Calmelix.Core.Controls.RichTextBoxEx();
            this.projectSelector = new Calmelix.Core.Controls.CSProjectSelector();
            this.panelSelector.SuspendLayout();
            this.panelLockedFilterDesc.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.groupBoxBasicData.SuspendLayout();
            this.groupBoxResult.SuspendLayout();
            this.panelLockedFilterButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSelector
            // 
            this.panelSelector.Controls.Add(this.projectSelector);
            this.panelSelector.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSelector.Location = new System.Drawing.Point(0, 0);
            this.panelSelector.Name = "panelSelector";
            this.panelSelector.Size = new System.Drawing.Size(290, 550);
            this.panelSelector.TabIndex = 35;
            // 
            // panelLockedFilterDesc
            // 
            this.panelLockedFilterDesc.AutoScroll = true;
            this.panelLockedFilterDesc.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelLockedFilterDesc.Controls.Add(this.richTextBoxFilterDescription);
            this.panelLockedFilterDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLockedFilterDesc.Location = new System.Drawing.Point(294, 154);
            this.panelLockedFilterDesc.Name = "panelLockedFilterDesc";
            this.panelLockedFilterDesc.Size = new System.Drawing.Size(456, 332);
            this.panelLockedFilterDesc.TabIndex = 35;
            // 
            // splitter
            // 
            this.splitter.BackColor = System.Drawing.Color.Gold;
            this.splitter.Location = new System.Drawing.Point(290, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(4, 550);
            this.splitter.TabIndex = 36;
            this.splitter.TabStop = false;
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.groupBoxBasicData);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(294, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(456, 104);
            this.panelHeader.TabIndex = 42;
            // 
            // groupBoxBasicData
            // 
            this.groupBoxBasicData.Controls.Add(this.buttonLockFilter);
            this.groupBoxBasicData.Controls.Add(this.buttonToDashboard);
            this.groupBoxBasicData.Controls.Add(this.buttonFavorite);
            this.groupBoxBasicData.Controls.Add(this.labelClientView);
            this.groupBoxBasicData.Controls.Add(this.comboBoxCreatorEmployee);
            this.groupBoxBasicData.Controls.Add(this.textBoxName);
            this.groupBoxBasicData.Controls.Add(this.labelName);
            this.groupBoxBasicData.Controls.Add(this.labelCreatorEmployee);
            this.groupBoxBasicData.Controls.Add(this.comboBoxClientView);
            this.groupBoxBasicData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxBasicData.Location = new System.Drawing.Point(0, 0);
            this.groupBoxBasicData.Name = "groupBoxBasicData";
            this.groupBoxBasicData.Size = new System.Drawing.Size(456, 104);
            this.groupBoxBasicData.TabIndex = 19;
            this.groupBoxBasicData.TabStop = false;
            // 
            // buttonLockFilter
            // 
            this.buttonLockFilter.BackColor = System.Drawing.Color.PaleGreen;
            this.buttonLockFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonLockFilter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLockFilter.Location = new System.Drawing.Point(0, 7);
            this.buttonLockFilter.Name = "buttonLockFilter";
            this.buttonLockFilter.Size = new System.Drawing.Size(144, 35);
            this.buttonLockFilter.TabIndex = 19;
            this.buttonLockFilter.Text = "View Filter Description";
            this.buttonLockFilter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonLockFilter.UseVisualStyleBackColor = true;
            this.buttonLockFilter.Click += new System.EventHandler(this.buttonViewFilterDescription_Click);
            // 
            // buttonToDashboard
            // 
            this.buttonToDashboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonToDashboard.Location = new System.Drawing.Point(390, 48);
            this.buttonToDashboard.Name = "buttonToDashboard";
            this.buttonToDashboard.Size = new System.Drawing.Size(24, 24);
            this.buttonToDashboard.TabIndex = 18;
            this.toolTipCSFilter.SetToolTip(this.buttonToDashboard, "Display on the Dashboard?");
            this.buttonToDashboard.Click += new System.EventHandler(this.buttonToDashboard_Click);
            // 
            // buttonFavorite
            // 
            this.buttonFavorite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFavorite.Location = new System.Drawing.Point(420, 48);
            this.buttonFavorite.Name = "buttonFavorite";
            this.buttonFavorite.Size = new System.Drawing.Size(24, 24);
            this.buttonFavorite.TabIndex = 17;
            this.toolTipCSFilter.SetToolTip(this.buttonFavorite, "Favorite?");
            this.buttonFavorite.Click += new System.EventHandler(this.buttonFavorite_Click);
            // 
            // labelClientView
            // 
            this.labelClientView.Location = new System.Drawing.Point(7, 80);
            this.labelClientView.Name = "labelClientView";
            this.labelClientView.Size = new System.Drawing.Size(76, 16);
            this.labelClientView.TabIndex = 16;
            this.labelClientView.Text = "Nézete listán";
            // 
            // comboBoxCreatorEmployee
            // 
            this.comboBoxCreatorEmployee.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCreatorEmployee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.comboBoxCreatorEmployee.DropDownWidth = 251;
            this.comboBoxCreatorEmployee.Enabled = false;
            this.comboBoxCreatorEmployee.Location = new System.Drawing.Point(220, 15);
            this.comboBoxCreatorEmployee.Name = "comboBoxCreatorEmployee";
            this.comboBoxCreatorEmployee.Size = new System.Drawing.Size(224, 21);
            this.comboBoxCreatorEmployee.TabIndex = 10;
            this.comboBoxCreatorEmployee.Visible = false;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(89, 51);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(295, 20);
            this.textBoxName.TabIndex = 9;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(7, 54);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(76, 16);
            this.labelName.TabIndex = 11;
            this.labelName.Text = "Filter Name";
            // 
            // labelCreatorEmployee
            // 
            this.labelCreatorEmployee.Location = new System.Drawing.Point(150, 18);
            this.labelCreatorEmployee.Name = "labelCreatorEmployee";
            this.labelCreatorEmployee.Size = new System.Drawing.Size(76, 16);
            this.labelCreatorEmployee.TabIndex = 15;
            this.labelCreatorEmployee.Text = "Owner";
            this.labelCreatorEmployee.Visible = false;
            // 
            // comboBoxClientView
            // 
            this.comboBoxClientView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxClientView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxClientView.DropDownWidth = 251;
            this.comboBoxClientView.ItemHeight = 13;
            this.comboBoxClientView.Location = new System.Drawing.Point(89, 77);
            this.comboBoxClientView.Name = "comboBoxClientView";
            this.comboBoxClientView.Size = new System.Drawing.Size(355, 21);
            this.comboBoxClientView.TabIndex = 14;
            this.comboBoxClientView.SelectionChangeCommitted += new System.EventHandler(this.comboBoxClientView_SelectionChangeCommitted);
            // 
            // groupBoxResult
            // 
            this.groupBoxResult.BackColor = System.Drawing.Color.LightCoral;
            this.groupBoxResult.Controls.Add(this.buttonResult);
            this.groupBoxResult.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxResult.Location = new System.Drawing.Point(294, 486);
            this.groupBoxResult.Name = "groupBoxResult";
            this.groupBoxResult.Size = new System.Drawing.Size(456, 64);
            this.groupBoxResult.TabIndex = 39;
            this.groupBoxResult.TabStop = false;
            // 
            // buttonResult
            // 
            this.buttonResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonResult.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205)))));
            this.buttonResult.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonResult.Image = ((System.Drawing.Image)(resources.GetObject("buttonResult.Image")));
            this.buttonResult.Location = new System.Drawing.Point(8, 16);
            this.buttonResult.Name = "buttonResult";
            this.buttonResult.Size = new System.Drawing.Size(33, 40);
            this.buttonResult.TabIndex = 0;
            this.buttonResult.UseVisualStyleBackColor = true;
            this.buttonResult.Click += new System.EventHandler(this.buttonResult_Click);
            // 
            // panelLockedFilterButtons
            // 
            this.panelLockedFilterButtons.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelLockedFilterButtons.Controls.Add(this.LabelInfo);
            this.panelLockedFilterButtons.Controls.Add(this.buttonUnLockFilter);
            this.panelLockedFilterButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLockedFilterButtons.Location = new System.Drawing.Point(294, 104);
            this.panelLockedFilterButtons.Name = "panelLockedFilterButtons";
            this.panelLockedFilterButtons.Size = new System.Drawing.Size(456, 50);
            this.panelLockedFilterButtons.TabIndex = 44;
            // 
            // LabelInfo
            // 
            this.LabelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelInfo.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.LabelInfo.Location = new System.Drawing.Point(160, 0);
            this.LabelInfo.Name = "LabelInfo";
            this.LabelInfo.Size = new System.Drawing.Size(290, 40);
            this.LabelInfo.TabIndex = 3;
            this.LabelInfo.Text = "The following is the text description of the active filter. \r\nIt is intended for " +
                "reviewing current filter conditions in effect :";
            this.LabelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonUnLockFilter
            // 
            this.buttonUnLockFilter.BackColor = System.Drawing.Color.PaleGreen;
            this.buttonUnLockFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonUnLockFilter.Image = ((System.Drawing.Image)(resources.GetObject("buttonUnLockFilter.Image")));
            this.buttonUnLockFilter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonUnLockFilter.Location = new System.Drawing.Point(10, 3);
            this.buttonUnLockFilter.Name = "buttonUnLockFilter";
            this.buttonUnLockFilter.Size = new System.Drawing.Size(144, 35);
            this.buttonUnLockFilter.TabIndex = 2;
            this.buttonUnLockFilter.Text = "Edit Active Filter";
            this.buttonUnLockFilter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonUnLockFilter.UseVisualStyleBackColor = true;
            this.buttonUnLockFilter.Click += new System.EventHandler(this.buttonUnLockFilter_Click);
            // 
            // conditionList
            // 
            this.conditionList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.conditionList.Filter = null;
            this.conditionList.Location = new System.Drawing.Point(294, 154);
            this.conditionList.Name = "conditionList";
            this.conditionList.Size = new System.Drawing.Size(456, 332);
            this.conditionList.TabIndex = 43;
            // 
            // richTextBoxFilterDescription
            // 
            this.richTextBoxFilterDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxFilterDescription.AutoResizeHeight = true;
            this.richTextBoxFilterDescription.BackColor = System.Drawing.SystemColors.Info;
            this.richTextBoxFilterDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxFilterDescription.Enabled = false;
            this.richTextBoxFilterDescription.Location = new System.Drawing.Point(10, 0);
            this.richTextBoxFilterDescription.Name = "richTextBoxFilterDescription";
            this.richTextBoxFilterDescription.ReadOnly = true;
            this.richTextBoxFilterDescription.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.richTextBoxFilterDescription.Size = new System.Drawing.Size(436, 330);
            this.richTextBoxFilterDescription.TabIndex = 0;
            this.richTextBoxFilterDescription.Text = "Új szűrő létrehozásához nyomja meg a menüsor alatti eszközsorban az \'Új elem létreh" +
                "ozása\' gombot!";
            this.richTextBoxFilterDescription.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBoxFilterDescription_LinkClicked);
            // 
            // projectSelector
            // 
            this.projectSelector.AllowDrop = true;
            this.projectSelector.CheckedProjectIds = ((System.Collections.ArrayList)(resources.GetObject("projectSelector.CheckedProjectIds")));
            this.projectSelector.ComboBoxMethod_SelectedValue = 0;
            this.projectSelector.ComboBoxProjectFilters_SelectedIndex = -1;
            this.projectSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectSelector.Location = new System.Drawing.Point(0, 0);
            this.projectSelector.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.Filter;
            this.projectSelector.Name = "projectSelector";
            this.projectSelector.SelectedProjectId = null;
            this.projectSelector.Size = new System.Drawing.Size(290, 550);
            this.projectSelector.TabIndex = 34;
            this.projectSelector.Title = "Which folder(s) do you need the data from?";
            this.projectSelector.TreeView_BackColor = System.Drawing.Color.Empty;
            this.projectSelector.TreeView_Enabled = true;
            this.projectSelector.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.projectSelector_AfterCheck);
            // 
            // CSFilter
            // 
            this.Controls.Add(this.conditionList);
            this.Controls.Add(this.panelLockedFilterDesc);
            this.Controls.Add(this.panelLockedFilterButtons);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.groupBoxResult);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.panelSelector);
            this.Name = "CSFilter";
            this.Size = new System.Drawing.Size(750, 550);
            this.panelSelector.ResumeLayout(false);
            this.panelLockedFilterDesc.ResumeLayout(false);
            this.panelHeader.ResumeLayout(false);
            this.groupBoxBasicData.ResumeLayout(false);
            this.groupBoxBasicData.PerformLayout();
            this.groupBoxResult.ResumeLayout(false);
            this.panelLockedFilterButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void buttonUnLockFilter_Click(object sender, EventArgs e)
        {
            // Unlocking shows the editors again and hides the description.
            this.Locked = false;
            BubbleHelp.Show(this);
        }

        private void filter_ModifiedChanged(object sender, EventArgs e)
        {
            BubbleHelp.Show(this);
        }

        /// <summary>
        /// The name is first normalised by BubbleHelp. Names for this control add the screen centre
        /// of one of its controls, and project selector names are passed on without their prefix.
        /// Unknown names add no point.
        /// </summary>
        public virtual void GetScreenCoordinateOf(string pointName)
        {
            pointName = BubbleHelp.CheckControlNameinPointName(pointName, this);
            switch (pointName)
            {

                case "Filter.textboxName":
                    BubbleHelp.AddPoint(MainForm.CenterOf(this.textBoxName));
                    break;

                case "conditionList.groupby+":
                    this.conditionList.GetScreenCoordinateOf(pointName);
                    break;

                case "Filter.comboBoxClientView":
                    BubbleHelp.AddPoint(MainForm.CenterOf(this.comboBoxClientView));
                    break;

                case "Filter.buttonResult":
                    BubbleHelp.AddPoint(MainForm.CenterOf(this.buttonResult));
                    break;

                case "Filter.DesignView":
                    BubbleHelp.AddPoint(MainForm.CenterOf(this.buttonUnLockFilter));
                    break;

                case "Filter.ProSelCenter":
                    this.projectSelector.GetScreenCoordinateOf("ProSelCenter");
                    break;

                case "Filter.ProSelMethod":
                    this.projectSelector.GetScreenCoordinateOf("ProSelMethod");
                    break;

                case "Filter.ProSelFilter":
                    this.projectSelector.GetScreenCoordinateOf("ProSelFilter");
                    break;
            }
        }

        private void ColorFavorite()
        {
            // Index 5 of the shared image list marks a set flag, and -1 shows no image.
            if ((this.filter != null) && (this.filter.IsFavorite))
            {
                this.buttonFavorite.ImageIndex = 5;
            }
            else
            {
                this.buttonFavorite.ImageIndex = -1;
            }

            if ((this.filter != null) && (this.filter.IsOnDashboard))
            {
                this.buttonToDashboard.ImageIndex = 5;
            }
            else
            {
                this.buttonToDashboard.ImageIndex = -1;
            }
        }

        private void buttonFavorite_Click(object sender, EventArgs e)
        {
            // Only the in-memory flag changes and is marked modified; it is stored when Save
            // passes IsFavorite to SaveFilter.
            this.Filter.IsFavorite = !this.Filter.IsFavorite;
            this.Filter.Modified = true;
            ColorFavorite();
        }

        private void richTextBoxFilterDescription_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Each link click asks for one more level of detail, e.g. 10 becomes 11, and redraws
            // the description.
            descDetails++;
            this.GetFilterDescription(false);
        }

        private void buttonToDashboard_Click(object sender, EventArgs e)
        {
            // As with the favorite toggle, this is stored on the next Save.
            this.Filter.IsOnDashboard = !this.Filter.IsOnDashboard;
            this.Filter.Modified = true;
            ColorFavorite();
        }

        private void buttonViewFilterDescription_Click(object sender, EventArgs e)
        {
            this.Locked = true;
        }

        /// <summary>
        /// The wizard areas GetWizardElement can resolve; Type and Direction have no mapping in
        /// this class.
        /// </summary>
        public enum Panels
        {
            Header = 0,
            Basic = 1,
            Selector = 2,
            LockedFilter = 3,
            ConditionList = 4,
            Result = 5,
            Type = 6,
            Direction = 7
        }

    }
}
