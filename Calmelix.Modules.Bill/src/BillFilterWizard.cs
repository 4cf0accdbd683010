/*
 * Runs a step-by-step dialog that builds a new invoice filter on the filter tab inherited from
 * BillManager. The constructor creates a fresh filter, takes the filter control's panels, and
 * redirects its project and company radio buttons. After that, the Next and Back handlers change
 * the shared wizardStep counter and call ShowWizardStep, which arranges the panels, arrows and
 * help texts for that step. Steps 3 and 5 build the filter description as a check and drop back
 * one step if it throws. Finish on step 6 reaches step 7, which may save the filter and open the
 * invoice list before closing; Cancel deletes the new filter instead.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Forms;
using static Calmelix.Core.Controls.CSFilter;

namespace Calmelix.Modules.Bill
{
  /// <summary>
  /// A BillManager form cut down to its filter tab, with the filter control's layout rebuilt by
  /// ShowWizardStep each time the step changes.
  /// </summary>
  public class BillFilterWizard : BillManager
  {
    /// <summary>
    /// Current step, 0 to 7. The constructor sets it, and Next, Back and the rollbacks in steps 3
    /// and 5 change it. ShowWizardStep reads it to choose the layout.
    /// </summary>
    int wizardStep;
    /// <summary>
    /// Panels of financialFilter fetched once in the constructor and handed to SetWizardPanel in
    /// the steps, either with a companion control or with null.
    /// </summary>
    Control wResult, wSelector, wType, wBasic, wHeader, wConditionList,wLockedFilter,wDirection;
    /// <summary>
    /// The type radio button clicked last in step 1. It stays null until one is clicked, and step 2
    /// passes it to the filter's own type handler.
    /// </summary>
    RadioButton radioButtonSender;

    /// <summary>
    /// The base load runs first and its result is returned unchanged; the size and position set
    /// here come after it, so they are the values that stay.
    /// </summary>
    protected override bool OnTabBaseLoad()
    {
      bool b = base.OnTabBaseLoad();

      // Sized 200 pixels smaller than the main window in each dimension, e.g. 1200x900 gives
      // 1000x700, then centred on it.
      this.Size = new System.Drawing.Size(MainForm.Instance.Size.Width - 200, MainForm.Instance.Size.Height - 200);
      MainForm.Instance.CenterFormToMainForm(this); // this will place form in the center of Main Form

      return b;
    }

    /// <summary>
    /// Initializes a new instance of the <c>BillFilterWizard</c> class.
    /// </summary>
    public BillFilterWizard()
    {
      // An exception anywhere in setup goes to the log and is not rethrown, so the setup lines
      // after the failing one do not run.
      try
      {
      // Must come first: the rich text boxes, panels and buttons used below are created here.
      InitializeComponent();

      RequeryOnLoad = false;
      ComboBoxFilter_Visible = false;


      // load step description rtfs from resource
      this.richTextBoxStep0.Rtf = ResourceForm.GetString("BillFW", "Step0.rtf");
      this.richTextBoxStep1.Rtf = ResourceForm.GetString("BillFW", "Step1.rtf");
      this.richTextBoxStep2P.Rtf = ResourceForm.GetString("BillFW", "Step2P.rtf");
      this.richTextBoxStep2C.Rtf = ResourceForm.GetString("BillFW", "Step2C.rtf");
      this.richTextBoxStep3.Rtf = ResourceForm.GetString("BillFW", "Step3.rtf");
      this.richTextBoxStep4.Rtf = ResourceForm.GetString("BillFW", "Step4.rtf");
      this.richTextBoxStep5.Rtf = ResourceForm.GetString("BillFW", "Step5.rtf");
      this.richTextBoxStep6.Rtf = ResourceForm.GetString("BillFW", "Step6.rtf");

      
      // The wizard works only on the filter tab, so the list and view tabs inherited from
      // BillManager are removed.
      base.RemoveTab(this.list);
      base.RemoveTab(this.view);

      base.SetClientUIProperties("BillFilterWizard", false);

      // Each wizard element is read once here, before the first ShowWizardStep call uses them.
      wResult   = financialFilter.GetWizardElement(Panels.Result);
      wSelector = financialFilter.GetWizardElement(Panels.Selector);
      wType     = financialFilter.GetWizardElement(Panels.Type);
      wBasic    = financialFilter.GetWizardElement(Panels.Basic);
      wHeader   = financialFilter.GetWizardElement(Panels.Header);
      wConditionList = financialFilter.GetWizardElement(Panels.ConditionList);
      wLockedFilter = financialFilter.GetWizardElement(Panels.LockedFilter);
      wDirection = financialFilter.GetWizardElement(Panels.Direction);

      // Same fixed splitter state that steps 0, 1, 3, 5 and 6 set, so the layout already matches
      // before the first step is drawn.
      financialFilter.SplitterEnabled = false;
      financialFilter.SplitterPosition = 290;

      // The filter's own handler is swapped for one that only records the clicked button, so
      // choosing a type in step 1 does not act at once; step 2 replays the click.
      financialFilter.radioButtonProject.Click -= new EventHandler(financialFilter.radioButtonType_Click);
      financialFilter.radioButtonCompany.Click -= new EventHandler(financialFilter.radioButtonType_Click);
      financialFilter.radioButtonProject.Click += new EventHandler(radioButtonTypeWizard_Click);
      financialFilter.radioButtonCompany.Click += new EventHandler(radioButtonTypeWizard_Click);


      // Hidden from the start; step 5 hides them again after showing the basic panel.
      financialFilter.buttonLockFilter.Visible = false;
      financialFilter.comboBoxCreatorEmployee.Visible = false;
      financialFilter.labelCreatorEmployee.Visible = false;

      // The top toolbar is hidden; the wizard is driven from the button row in panel4.
      base.ShowToolBarTop = false;

      // start with a new filter
      NewFilter(this,EventArgs.Empty);
      // Creating the new filter marks it modified; the flag is cleared so that an untouched
      // starting filter does not count as a change to be saved.
      financialFilter.Filter.Modified = false; // új filter létrehozása következtében már módosított az ágens, de hülyeség menteni, ezért nem írbatjuk

      
      // Step 0 is drawn straight away, so the form opens on the first page.
      wizardStep = 0;
      ShowWizardStep();
      }
      catch (Exception E)
      {
        // Log.Instance may not exist yet while the form is being constructed, so it is checked
        // before use here but not in the step methods.
        if (Log.Instance != null)
          Log.Instance.HandleException(E);
      }
      finally
      {
        // Runs whether setup succeeded or threw, provided the log exists.
        if (Log.Instance != null)
          Log.Instance.EndJob();
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the designer container is released here; the base call handles the rest of the form.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Stands in for the filter's type handler while step 1 is shown. It stores the sender and does
    /// nothing else, so clicking both buttons in turn keeps only the last one.
    /// </summary>
    private void radioButtonTypeWizard_Click(object sender, EventArgs e)
    {
      radioButtonSender = (RadioButton)sender;
    }

    /// <summary>
    /// Rebuilds the whole layout for the current wizardStep. Each case moves the filter's panels
    /// and the help texts and pictures into place, so a step must not rely on what the previous
    /// step left visible. Steps run from 0 to 7; values outside that only change the title.
    /// </summary>
    private void ShowWizardStep()
    {
      // The title is rebuilt from scratch on every call and each case appends its own suffix, so a
      // rollback recursion does not stack suffixes.
      filter.Text = Log.Instance.GetClientMessage("Pénzügyi szűrő varázsló - ")+wizardStep.ToString()+Log.Instance.GetClientMessage(". lépés");

      switch (wizardStep)
      {
        // Step 0 shows the selector, header, locked-filter area and result area with the opening
        // text. The type, basic, condition list and direction panels are set with null.
        case 0 :
          filter.Text += Log.Instance.GetClientMessage(": Új szűrő létrehozása.");
          
          // hide filter description
          financialFilter.SplitterEnabled = false;
          financialFilter.SplitterPosition = 290;

          // load wizard components into filter
          financialFilter.SetWizardPanel(wLockedFilter, wLockedFilter, richTextBoxStep1);
          financialFilter.SetWizardPanel(wSelector, wSelector, pictureBoxWizard);
          financialFilter.SetWizardPanel(wHeader, wHeader, pictureBoxArrowLeft);
          // The result area takes panel4's colour, so it matches the button row placed under it.
          wResult.BackColor = panel4.BackColor;
          wResult.Height = 51;
          // The navigation button panel is placed under the result area; the height of 51 leaves
          // room for the 32-pixel button row.
          financialFilter.SetWizardPanel(wResult, panel3);

          financialFilter.SetWizardPanel(wSelector, pictureBoxWizard);
          financialFilter.SetWizardPanel(wType, null);
          financialFilter.SetWizardPanel(wBasic, null);
          financialFilter.SetWizardPanel(wConditionList, null);
          financialFilter.SetWizardPanel(wDirection, null);
          financialFilter.SetWizardPanel(wLockedFilter, richTextBoxStep0);

          break;
        // Step 1 shows the type panel so a project or company filter can be picked. The clicks are
        // only recorded until step 2.
        case 1:
          filter.Text += Log.Instance.GetClientMessage(": Szűrő tipusának megadása.");
          financialFilter.SplitterEnabled = false;
          financialFilter.SplitterPosition = 290;
          financialFilter.SetWizardPanel(wLockedFilter, wLockedFilter, richTextBoxStep0);
          financialFilter.SetWizardPanel(wLockedFilter, wLockedFilter, richTextBoxStep2P);
          financialFilter.SetWizardPanel(wLockedFilter, wLockedFilter, richTextBoxStep2C);
          financialFilter.SetWizardPanel(wSelector, pictureBoxWizard);
          financialFilter.SetWizardPanel(wSelector, wSelector, pictureBoxWizard);
          financialFilter.SetWizardPanel(wSelector, pictureBoxWizard);
          financialFilter.SetWizardPanel(wHeader, pictureBoxArrowLeft);
          // The left arrow is undocked and repositioned per step because steps 1 and 2 place it at
          // different points.
          pictureBoxArrowLeft.Dock = System.Windows.Forms.DockStyle.None;
          pictureBoxArrowLeft.Location = new System.Drawing.Point(0, 0);
          financialFilter.SetWizardPanel(wType, wType);
          financialFilter.SetWizardPanel(wLockedFilter, richTextBoxStep1);
          
          break;
        // Step 2 enables the splitter; step 4 is the only other step that does so.
        case 2 :
          financialFilter.SplitterEnabled = true;
          financialFilter.SetWizardPanel(wSelector, wSelector, pictureBoxWizard);
          financialFilter.SetWizardPanel(wHeader, wHeader, pictureBoxArrowRight);
          financialFilter.SetWizardPanel(wType, null);
          financialFilter.SetWizardPanel(wDirection, null);
          financialFilter.SetWizardPanel(wLockedFilter, wLockedFilter, richTextBoxStep1);
          financialFilter.SetWizardPanel(wBasic, wBasic, pictureBoxArrowLeft);
          financialFilter.SetWizardPanel(wBasic, null);
          financialFilter.SetWizardPanel(wHeader, pictureBoxArrowLeft);
          pictureBoxArrowLeft.Dock = System.Windows.Forms.DockStyle.None;
          pictureBoxArrowLeft.Location = new System.Drawing.Point(5, 20);
          
          // The filter's own type click handler was detached in the constructor, so it is replayed
          // here with the last clicked radio button. If no type button was ever clicked,
          // radioButtonSender is still null when this runs.
          financialFilter.radioButtonType_Click(radioButtonSender,new EventArgs()); // fake click events on type radio buttons -- to set filter type var and change 'category' chooser dialog target
          // The checked state decides the help text and title. Any state other than project
          // checked, including neither button checked, takes the company branch.
          if (financialFilter.radioButtonProject.Checked)
          {
            financialFilter.SetWizardPanel(wLockedFilter, richTextBoxStep2P);
            filter.Text += Log.Instance.GetClientMessage(": Melyik folderben vagy folderekben lévő számlákra kiváncsi?");
          }
          else
          {
            financialFilter.SetWizardPanel(wLockedFilter, richTextBoxStep2C);
            filter.Text += Log.Instance.GetClientMessage(": Melyik cégben vagy cégekben lévő számlákra kiváncsi?");
          }

          break;
        case 3 :
          financialFilter.SplitterEnabled = false;
          financialFilter.SplitterPosition = 290;
          try
          {
            // Building the description here doubles as validation of the folder or company
            // selection from step 2.
            financialFilter.GetFilterDescription(true);
          }
          catch (Exception E)
          {
            // The description box is hidden again because the wizard only shows the description on
            // request through the View Filter Description button.
            financialFilter.richTextBoxFilterDescription.Visible = false;
            Log.Instance.HandleException(E);
            // A failed description build means the selection from the previous step cannot be
            // used, so the wizard steps back one and redraws that step instead of advancing; the
            // break skips the rest of step 3's layout.
            wizardStep--;
            // For example, Next on step 2 sets 3, the description throws, the counter returns to
            // 2, and step 2 is drawn again, replaying the type click with the same
            // radioButtonSender.
            ShowWizardStep();
            break;
          }
          filter.Text += Log.Instance.GetClientMessage(": Bevétel vagy kiadás számlákra kiváncsi?");
          financialFilter.SetWizardPanel(wLockedFilter, wLockedFilter, richTextBoxStep2C);
          financialFilter.SetWizardPanel(wLockedFilter, wLockedFilter, richTextBoxStep2P);
          financialFilter.SetWizardPanel(wHeader, wHeader, pictureBoxConditionList);
          financialFilter.SetWizardPanel(wHeader, wHeader, pictureBoxArrowLeft);
          financialFilter.SetWizardPanel(wSelector, wSelector, richTextBoxStep4);
          financialFilter.SetWizardPanel(wSelector, pictureBoxWizard);
          financialFilter.SetWizardPanel(wType, null);
          financialFilter.SetWizardPanel(wBasic, null);
          financialFilter.SetWizardPanel(wConditionList, null);
          financialFilter.SetWizardPanel(wHeader, pictureBoxArrowRight);
          pictureBoxArrowRight.Dock = System.Windows.Forms.DockStyle.None;
          // Set at (500, 20), while step 2 places the left arrow at (5, 20).
          pictureBoxArrowRight.Location = new System.Drawing.Point(500, 20);
          // Anchored to the top right so the arrow keeps its place next to the income or expense
          // choice when the form is resized.
          pictureBoxArrowRight.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right)); 
          
          
          // The direction panel appears only in this step; steps 4 and 5 set it with null again.
          financialFilter.SetWizardPanel(wDirection, wDirection);
          financialFilter.SetWizardPanel(wLockedFilter, richTextBoxStep3);
          break;
        // Step 4 shows the condition list. The locked-filter area is set with null here and gets
        // the step 5 text back when Next is pressed.
        case 4 :
          financialFilter.SplitterEnabled = true;
          filter.Text += Log.Instance.GetClientMessage(": További keresési feltételek megadása.");
          financialFilter.SetWizardPanel(wHeader, wHeader, pictureBoxArrowRight);
          financialFilter.SetWizardPanel(wDirection, null);
          financialFilter.SetWizardPanel(wLockedFilter, wLockedFilter, richTextBoxStep3);
          financialFilter.SetWizardPanel(wConditionList, wConditionList);
          financialFilter.SetWizardPanel(wLockedFilter, null);
          financialFilter.SetWizardPanel(wHeader, pictureBoxConditionList);
          financialFilter.SetWizardPanel(wSelector, richTextBoxStep4);
          break;
        case 5 :
          // The check comes before any step 5 layout call, so on failure nothing of step 5 has
          // been applied when step 4 is redrawn.
          try
          {
            financialFilter.GetFilterDescription(true);
          }
          catch (Exception E)
          {
            Log.Instance.HandleException(E);
            // Same rollback as step 3: if the conditions do not produce a description, the user is
            // returned to step 4 to correct them.
            wizardStep--;
            ShowWizardStep();
            break;
          }
          financialFilter.SplitterEnabled = false;
          financialFilter.SplitterPosition = 290;
          filter.Text += Log.Instance.GetClientMessage(": Szűrő nevének megadása.");
          financialFilter.SetWizardPanel(wHeader, wHeader, pictureBoxConditionList);
          financialFilter.SetWizardPanel(wSelector, wSelector, richTextBoxStep4);
          financialFilter.SetWizardPanel(wDirection, null);
          financialFilter.SetWizardPanel(wType, null);
          financialFilter.SetWizardPanel(wLockedFilter, wLockedFilter, panelStep6);
          financialFilter.SetWizardPanel(wConditionList, null);
          // Step 5 resets the caption because going Back from step 6 would otherwise keep the
          // "Finish" text set there.
          buttonNext.Text = Log.Instance.GetClientMessage("Next >");
          financialFilter.SetWizardPanel(wSelector, pictureBoxWizard);
          // The basic panel is shown only in step 5; step 6 sets it with null again.
          financialFilter.SetWizardPanel(wBasic, wBasic);
          financialFilter.SetWizardPanel(wLockedFilter, richTextBoxStep5);


          // These controls are hidden again at step 5 because showing the basic panel may make
          // them visible.
          financialFilter.buttonLockFilter.Visible = false;
          financialFilter.comboBoxCreatorEmployee.Visible = false;
          financialFilter.labelCreatorEmployee.Visible = false;


          break;
        // Step 6 shows panelStep6 with the save choice and the open-list box; their values are
        // read only in step 7.
        case 6 :
          financialFilter.SplitterEnabled = false;
          financialFilter.SplitterPosition = 290;
          filter.Text += Log.Instance.GetClientMessage(": Szűrő mentése.");
          financialFilter.SetWizardPanel(wBasic, null);
          financialFilter.SetWizardPanel(wLockedFilter, wLockedFilter, richTextBoxStep5);
          financialFilter.SetWizardPanel(wLockedFilter, panelStep6);
          // The caption changes here because the next Next click reaches step 7 and finishes the
          // wizard.
          buttonNext.Text = Log.Instance.GetClientMessage("Finish");
          break;
        // Step 7 is not a page: pressing Finish on step 6 lands here, optionally saves, optionally
        // opens the invoice list, and closes the wizard.
        case 7 : 
          // radioButtonSave starts checked, so unless Do not save is picked on step 6, the filter
          // is saved.
          if (radioButtonSave.Checked)
            SaveFilter(this,EventArgs.Empty);

          // checkBoxOpenList also starts checked, so by default the invoice list opens after the
          // wizard.
          if (checkBoxOpenList.Checked)
          {
            // The filter id is read after the optional save, so when saving was chosen the list
            // opens on the id the save left behind; a temporary filter is selected by whatever id
            // it already has.
            BillList2 form = (BillList2) MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillList2","Calmelix.Modules.Bill",false);
            // The list is told which filter to use before it is shown.
            form.SelectFilter(financialFilter.Filter.FilterId);
            // Setting the MDI parent before Show makes the list open inside the main window.
            form.MdiParent = MainForm.Instance;
            form.BringToFront();
            form.Show();
            form.OnTabBaseActivate();
          }
          // Runs in both cases, so the wizard closes whether or not the list was opened.
          this.Close();
          break;
      }
    }

    private void BindEvents()
    {
    }

    /// <summary>
    /// Fills comboBoxFilter with one entry per filter in DataPool.Instance.FinancialFilters, in
    /// list order, so the stored index maps straight onto a combo position.
    /// </summary>
    private void BindFilter()
    {
      // With no saved filters the stored index is forced to -1, which clears the combo selection
      // instead of pointing past the empty list.
      if (DataPool.Instance.FinancialFilters.Count == 0)
        Settings.Instance.CurrentFinancialFilterIndex = -1;

      // Any open dropdown is closed before its items are cleared and rebuilt.
      this.comboBoxFilter.DroppedDown = false;
      this.comboBoxFilter.Items.Clear();
      foreach (FinancialFilter f in DataPool.Instance.FinancialFilters)
        this.comboBoxFilter.Items.Add(f.GetFilterName4Combo());

      // For example, with three filters and a stored index of 1, the second entry is selected;
      // with no filters, the index forced to -1 leaves nothing selected.
      this.comboBoxFilter.SelectedIndex = Settings.Instance.CurrentFinancialFilterIndex;
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BillFilterWizard));
      this.groupBoxFConditions = new System.Windows.Forms.GroupBox();
      this.pictureBox2 = new System.Windows.Forms.PictureBox();
      this.pictureBoxArrowRight = new System.Windows.Forms.PictureBox();
      this.pictureBoxConditionList = new System.Windows.Forms.PictureBox();
      this.pictureBoxWizard = new System.Windows.Forms.PictureBox();
      this.pictureBoxArrowLeft = new System.Windows.Forms.PictureBox();
      this.panelStep6 = new System.Windows.Forms.Panel();
      this.checkBoxOpenList = new System.Windows.Forms.CheckBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.radioButtonDontSave = new System.Windows.Forms.RadioButton();
      this.radioButtonSave = new System.Windows.Forms.RadioButton();
      this.richTextBoxStep6 = new System.Windows.Forms.RichTextBox();
      this.richTextBoxStep5 = new System.Windows.Forms.RichTextBox();
      this.richTextBoxStep4 = new System.Windows.Forms.RichTextBox();
      this.richTextBoxStep2C = new System.Windows.Forms.RichTextBox();
      this.richTextBoxStep0 = new System.Windows.Forms.RichTextBox();
      this.richTextBoxStep2P = new System.Windows.Forms.RichTextBox();
      this.richTextBoxStep1 = new System.Windows.Forms.RichTextBox();
      this.richTextBoxStep3 = new System.Windows.Forms.RichTextBox();
      this.pictureBoxSelector = new System.Windows.Forms.PictureBox();
      this.panel3 = new System.Windows.Forms.Panel();
      this.panel4 = new System.Windows.Forms.Panel();
      this.buttonShowDesc = new System.Windows.Forms.Button();
      this.buttonBack = new System.Windows.Forms.Button();
      this.buttonNext = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.panel2.SuspendLayout();
      this.tabControl.SuspendLayout();
      this.list.SuspendLayout();
      this.view.SuspendLayout();
      this.panel1.SuspendLayout();
      this.panelWindowsButtons.SuspendLayout();
      this.filter.SuspendLayout();
      this.groupBoxFConditions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowRight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConditionList)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWizard)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowLeft)).BeginInit();
      this.panelStep6.SuspendLayout();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSelector)).BeginInit();
      this.panel3.SuspendLayout();
      this.panel4.SuspendLayout();
      this.SuspendLayout();
      // 
      // financialFilter
      // 
      this.financialFilter.Size = new System.Drawing.Size(736, 492);
      // 
      // financialList
      // 
      this.financialList.Size = new System.Drawing.Size(736, 492);
      // 
      // list
      // 
      this.list.Controls.Add(this.groupBoxFConditions);
      this.list.Size = new System.Drawing.Size(736, 492);
      this.list.Controls.SetChildIndex(this.financialList, 0);
      this.list.Controls.SetChildIndex(this.groupBoxFConditions, 0);
      // 
      // comboBoxFilter
      // 
      this.comboBoxFilter.Size = new System.Drawing.Size(2, 21);
      // 
      // toolRequery
      // 
      this.toolRequery.ToolTipText = "Reload Invoices, Discard Unsaved Changes";
      // 
      // toolSave
      // 
      this.toolSave.ToolTipText = "Save Invoices";
      // 
      // toolNew
      // 
      this.toolNew.ToolTipText = "Create New Invoice";
      // 
      // toolCopy
      // 
      this.toolCopy.ToolTipText = "Copy Invoice";
      // 
      // toolDelete
      // 
      this.toolDelete.ToolTipText = "Delete Selected Invoices";
      // 
      // buttonFavoriteList
      // 
      this.buttonFavoriteList.Location = new System.Drawing.Point(768, 0);
      // 
      // buttonRestore
      // 
      this.buttonRestore.Enabled = false;
      this.buttonRestore.FlatAppearance.BorderSize = 0;
      // 
      // buttonClose
      // 
      this.buttonClose.FlatAppearance.BorderSize = 0;
      // 
      // buttonMinimize
      // 
      this.buttonMinimize.FlatAppearance.BorderSize = 0;
      // 
      // buttonMinimizeMainform
      // 
      this.buttonMinimizeMainform.FlatAppearance.BorderSize = 0;
      this.buttonMinimizeMainform.Visible = false;
      // 
      // groupBoxFConditions
      // 
      this.groupBoxFConditions.Controls.Add(this.pictureBox2);
      this.groupBoxFConditions.Controls.Add(this.pictureBoxArrowRight);
      this.groupBoxFConditions.Controls.Add(this.pictureBoxConditionList);
      this.groupBoxFConditions.Controls.Add(this.pictureBoxWizard);
      this.groupBoxFConditions.Controls.Add(this.pictureBoxArrowLeft);
      this.groupBoxFConditions.Controls.Add(this.panelStep6);
      this.groupBoxFConditions.Controls.Add(this.richTextBoxStep5);
      this.groupBoxFConditions.Controls.Add(this.richTextBoxStep4);
      this.groupBoxFConditions.Controls.Add(this.richTextBoxStep2C);
      this.groupBoxFConditions.Controls.Add(this.richTextBoxStep0);
      this.groupBoxFConditions.Controls.Add(this.richTextBoxStep2P);
      this.groupBoxFConditions.Controls.Add(this.richTextBoxStep1);
      this.groupBoxFConditions.Controls.Add(this.richTextBoxStep3);
      this.groupBoxFConditions.Controls.Add(this.pictureBoxSelector);
      this.groupBoxFConditions.Controls.Add(this.panel3);
      this.groupBoxFConditions.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBoxFConditions.Location = new System.Drawing.Point(0, 0);
      this.groupBoxFConditions.Name = "groupBoxFConditions";
      this.groupBoxFConditions.Size = new System.Drawing.Size(736, 492);
      this.groupBoxFConditions.TabIndex = 20;
      this.groupBoxFConditions.TabStop = false;
      // 
      // pictureBox2
      // 
      this.pictureBox2.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
      this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
      this.pictureBox2.Location = new System.Drawing.Point(420, 336);
      this.pictureBox2.Name = "pictureBox2";
      this.pictureBox2.Size = new System.Drawing.Size(76, 64);
      this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.pictureBox2.TabIndex = 17;
      this.pictureBox2.TabStop = false;
      // 
      // pictureBoxArrowRight
      // 
      this.pictureBoxArrowRight.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
      this.pictureBoxArrowRight.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxArrowRight.Image")));
      this.pictureBoxArrowRight.Location = new System.Drawing.Point(388, 384);
      this.pictureBoxArrowRight.Name = "pictureBoxArrowRight";
      this.pictureBoxArrowRight.Size = new System.Drawing.Size(76, 64);
      this.pictureBoxArrowRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.pictureBoxArrowRight.TabIndex = 16;
      this.pictureBoxArrowRight.TabStop = false;
      // 
      // pictureBoxConditionList
      // 
      this.pictureBoxConditionList.BackColor = System.Drawing.SystemColors.ControlDark;
      this.pictureBoxConditionList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.pictureBoxConditionList.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxConditionList.Image")));
      this.pictureBoxConditionList.Location = new System.Drawing.Point(208, 344);
      this.pictureBoxConditionList.Name = "pictureBoxConditionList";
      this.pictureBoxConditionList.Size = new System.Drawing.Size(156, 100);
      this.pictureBoxConditionList.TabIndex = 15;
      this.pictureBoxConditionList.TabStop = false;
      // 
      // pictureBoxWizard
      // 
      this.pictureBoxWizard.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
      this.pictureBoxWizard.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxWizard.Image")));
      this.pictureBoxWizard.Location = new System.Drawing.Point(76, 68);
      this.pictureBoxWizard.Name = "pictureBoxWizard";
      this.pictureBoxWizard.Size = new System.Drawing.Size(128, 300);
      this.pictureBoxWizard.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.pictureBoxWizard.TabIndex = 14;
      this.pictureBoxWizard.TabStop = false;
      // 
      // pictureBoxArrowLeft
      // 
      this.pictureBoxArrowLeft.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
      this.pictureBoxArrowLeft.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxArrowLeft.Image")));
      this.pictureBoxArrowLeft.Location = new System.Drawing.Point(368, 308);
      this.pictureBoxArrowLeft.Name = "pictureBoxArrowLeft";
      this.pictureBoxArrowLeft.Size = new System.Drawing.Size(76, 64);
      this.pictureBoxArrowLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.pictureBoxArrowLeft.TabIndex = 13;
      this.pictureBoxArrowLeft.TabStop = false;
      // 
      // panelStep6
      // 
      this.panelStep6.BackColor = System.Drawing.SystemColors.ControlLight;
      this.panelStep6.Controls.Add(this.checkBoxOpenList);
      this.panelStep6.Controls.Add(this.groupBox1);
      this.panelStep6.Controls.Add(this.richTextBoxStep6);
      this.panelStep6.Location = new System.Drawing.Point(500, 248);
      this.panelStep6.Name = "panelStep6";
      this.panelStep6.Size = new System.Drawing.Size(256, 200);
      this.panelStep6.TabIndex = 12;
      // 
      // checkBoxOpenList
      // 
      this.checkBoxOpenList.Checked = true;
      this.checkBoxOpenList.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxOpenList.Location = new System.Drawing.Point(32, 128);
      this.checkBoxOpenList.Name = "checkBoxOpenList";
      this.checkBoxOpenList.Size = new System.Drawing.Size(208, 36);
      this.checkBoxOpenList.TabIndex = 1;
      this.checkBoxOpenList.Text = "Open Invoice List";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.radioButtonDontSave);
      this.groupBox1.Controls.Add(this.radioButtonSave);
      this.groupBox1.Location = new System.Drawing.Point(8, 44);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(240, 76);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Save Filter?";
      // 
      // radioButtonDontSave
      // 
      this.radioButtonDontSave.Location = new System.Drawing.Point(24, 52);
      this.radioButtonDontSave.Name = "radioButtonDontSave";
      this.radioButtonDontSave.Size = new System.Drawing.Size(186, 18);
      this.radioButtonDontSave.TabIndex = 2;
      this.radioButtonDontSave.Text = "Do not save - Temporary filter";
      // 
      // radioButtonSave
      // 
      this.radioButtonSave.Checked = true;
      this.radioButtonSave.Location = new System.Drawing.Point(24, 24);
      this.radioButtonSave.Name = "radioButtonSave";
      this.radioButtonSave.Size = new System.Drawing.Size(186, 22);
      this.radioButtonSave.TabIndex = 0;
      this.radioButtonSave.TabStop = true;
      this.radioButtonSave.Text = "Save - Permanent filter";
      // 
      // richTextBoxStep6
      // 
      this.richTextBoxStep6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.richTextBoxStep6.BackColor = System.Drawing.SystemColors.Control;
      this.richTextBoxStep6.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.richTextBoxStep6.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.richTextBoxStep6.ForeColor = System.Drawing.SystemColors.MenuHighlight;
      this.richTextBoxStep6.Location = new System.Drawing.Point(4, 172);
      this.richTextBoxStep6.Name = "richTextBoxStep6";
      this.richTextBoxStep6.ReadOnly = true;
      this.richTextBoxStep6.Size = new System.Drawing.Size(248, 24);
      this.richTextBoxStep6.TabIndex = 2;
      this.richTextBoxStep6.Text = "";
      // 
      // richTextBoxStep5
      // 
      this.richTextBoxStep5.BackColor = System.Drawing.SystemColors.Control;
      this.richTextBoxStep5.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.richTextBoxStep5.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.richTextBoxStep5.ForeColor = System.Drawing.SystemColors.MenuHighlight;
      this.richTextBoxStep5.Location = new System.Drawing.Point(364, 184);
      this.richTextBoxStep5.Name = "richTextBoxStep5";
      this.richTextBoxStep5.ReadOnly = true;
      this.richTextBoxStep5.Size = new System.Drawing.Size(120, 116);
      this.richTextBoxStep5.TabIndex = 11;
      this.richTextBoxStep5.Text = "";
      // 
      // richTextBoxStep4
      // 
      this.richTextBoxStep4.BackColor = System.Drawing.SystemColors.Control;
      this.richTextBoxStep4.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.richTextBoxStep4.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.richTextBoxStep4.ForeColor = System.Drawing.SystemColors.MenuHighlight;
      this.richTextBoxStep4.Location = new System.Drawing.Point(216, 208);
      this.richTextBoxStep4.Name = "richTextBoxStep4";
      this.richTextBoxStep4.ReadOnly = true;
      this.richTextBoxStep4.Size = new System.Drawing.Size(120, 116);
      this.richTextBoxStep4.TabIndex = 10;
      this.richTextBoxStep4.Text = "";
      // 
      // richTextBoxStep2C
      // 
      this.richTextBoxStep2C.BackColor = System.Drawing.SystemColors.Control;
      this.richTextBoxStep2C.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.richTextBoxStep2C.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.richTextBoxStep2C.ForeColor = System.Drawing.SystemColors.MenuHighlight;
      this.richTextBoxStep2C.Location = new System.Drawing.Point(496, 124);
      this.richTextBoxStep2C.Name = "richTextBoxStep2C";
      this.richTextBoxStep2C.ReadOnly = true;
      this.richTextBoxStep2C.Size = new System.Drawing.Size(120, 116);
      this.richTextBoxStep2C.TabIndex = 9;
      this.richTextBoxStep2C.Text = "";
      // 
      // richTextBoxStep0
      // 
      this.richTextBoxStep0.BackColor = System.Drawing.SystemColors.Control;
      this.richTextBoxStep0.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.richTextBoxStep0.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.richTextBoxStep0.ForeColor = System.Drawing.SystemColors.MenuHighlight;
      this.richTextBoxStep0.Location = new System.Drawing.Point(204, 76);
      this.richTextBoxStep0.Name = "richTextBoxStep0";
      this.richTextBoxStep0.ReadOnly = true;
      this.richTextBoxStep0.Size = new System.Drawing.Size(120, 116);
      this.richTextBoxStep0.TabIndex = 8;
      this.richTextBoxStep0.Text = "";
      // 
      // richTextBoxStep2P
      // 
      this.richTextBoxStep2P.BackColor = System.Drawing.SystemColors.Control;
      this.richTextBoxStep2P.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.richTextBoxStep2P.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.richTextBoxStep2P.ForeColor = System.Drawing.SystemColors.MenuHighlight;
      this.richTextBoxStep2P.Location = new System.Drawing.Point(496, 48);
      this.richTextBoxStep2P.Name = "richTextBoxStep2P";
      this.richTextBoxStep2P.ReadOnly = true;
      this.richTextBoxStep2P.Size = new System.Drawing.Size(120, 116);
      this.richTextBoxStep2P.TabIndex = 7;
      this.richTextBoxStep2P.Text = "";
      // 
      // richTextBoxStep1
      // 
      this.richTextBoxStep1.BackColor = System.Drawing.SystemColors.Control;
      this.richTextBoxStep1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.richTextBoxStep1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.richTextBoxStep1.ForeColor = System.Drawing.SystemColors.MenuHighlight;
      this.richTextBoxStep1.Location = new System.Drawing.Point(340, 52);
      this.richTextBoxStep1.Name = "richTextBoxStep1";
      this.richTextBoxStep1.ReadOnly = true;
      this.richTextBoxStep1.Size = new System.Drawing.Size(120, 116);
      this.richTextBoxStep1.TabIndex = 6;
      this.richTextBoxStep1.Text = "";
      // 
      // richTextBoxStep3
      // 
      this.richTextBoxStep3.BackColor = System.Drawing.SystemColors.Control;
      this.richTextBoxStep3.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.richTextBoxStep3.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.richTextBoxStep3.ForeColor = System.Drawing.SystemColors.MenuHighlight;
      this.richTextBoxStep3.Location = new System.Drawing.Point(648, 56);
      this.richTextBoxStep3.Name = "richTextBoxStep3";
      this.richTextBoxStep3.ReadOnly = true;
      this.richTextBoxStep3.Size = new System.Drawing.Size(120, 116);
      this.richTextBoxStep3.TabIndex = 5;
      this.richTextBoxStep3.Text = "";
      // 
      // pictureBoxSelector
      // 
      this.pictureBoxSelector.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxSelector.Image")));
      this.pictureBoxSelector.Location = new System.Drawing.Point(36, 60);
      this.pictureBoxSelector.Name = "pictureBoxSelector";
      this.pictureBoxSelector.Size = new System.Drawing.Size(160, 400);
      this.pictureBoxSelector.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBoxSelector.TabIndex = 4;
      this.pictureBoxSelector.TabStop = false;
      // 
      // panel3
      // 
      this.panel3.Controls.Add(this.panel4);
      this.panel3.Location = new System.Drawing.Point(188, 460);
      this.panel3.Name = "panel3";
      this.panel3.Size = new System.Drawing.Size(428, 32);
      this.panel3.TabIndex = 3;
      // 
      // panel4
      // 
      this.panel4.BackColor = System.Drawing.SystemColors.ControlDark;
      this.panel4.Controls.Add(this.buttonShowDesc);
      this.panel4.Controls.Add(this.buttonBack);
      this.panel4.Controls.Add(this.buttonNext);
      this.panel4.Controls.Add(this.buttonCancel);
      this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel4.Location = new System.Drawing.Point(0, 0);
      this.panel4.Name = "panel4";
      this.panel4.Size = new System.Drawing.Size(428, 32);
      this.panel4.TabIndex = 4;
      // 
      // buttonShowDesc
      // 
      this.buttonShowDesc.BackColor = System.Drawing.Color.PaleGreen;
      this.buttonShowDesc.Dock = System.Windows.Forms.DockStyle.Left;
      this.buttonShowDesc.Location = new System.Drawing.Point(0, 0);
      this.buttonShowDesc.Name = "buttonShowDesc";
      this.buttonShowDesc.Size = new System.Drawing.Size(140, 32);
      this.buttonShowDesc.TabIndex = 3;
      this.buttonShowDesc.Text = "View Filter Description";
      this.buttonShowDesc.UseVisualStyleBackColor = true;
      this.buttonShowDesc.Click += new System.EventHandler(this.buttonShowDesc_Click);
      // 
      // buttonBack
      // 
      this.buttonBack.Dock = System.Windows.Forms.DockStyle.Right;
      this.buttonBack.Location = new System.Drawing.Point(196, 0);
      this.buttonBack.Name = "buttonBack";
      this.buttonBack.Size = new System.Drawing.Size(80, 32);
      this.buttonBack.TabIndex = 0;
      this.buttonBack.Text = "< Back";
      this.buttonBack.UseVisualStyleBackColor = true;
      this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
      // 
      // buttonNext
      // 
      this.buttonNext.Dock = System.Windows.Forms.DockStyle.Right;
      this.buttonNext.Location = new System.Drawing.Point(276, 0);
      this.buttonNext.Name = "buttonNext";
      this.buttonNext.Size = new System.Drawing.Size(80, 32);
      this.buttonNext.TabIndex = 1;
      this.buttonNext.Text = "Next >";
      this.buttonNext.UseVisualStyleBackColor = true;
      this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
      this.buttonCancel.Location = new System.Drawing.Point(356, 0);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(72, 32);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // BillFilterWizard
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.ClientSize = new System.Drawing.Size(750, 550);
      this.ComboBoxFilter_Visible = true;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Location = new System.Drawing.Point(100, 70);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "BillFilterWizard";
      this.Text = "Számla szűrő varázsló";
      this.panel2.ResumeLayout(false);
      this.tabControl.ResumeLayout(false);
      this.list.ResumeLayout(false);
      this.view.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panelWindowsButtons.ResumeLayout(false);
      this.filter.ResumeLayout(false);
      this.groupBoxFConditions.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowRight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConditionList)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWizard)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowLeft)).EndInit();
      this.panelStep6.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSelector)).EndInit();
      this.panel3.ResumeLayout(false);
      this.panel4.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Next has no upper check; step 7 closes the form, so the counter never passes 7 in normal
    /// use.
    /// </summary>
    private void buttonNext_Click(object sender, EventArgs e)
    {
      // The counter goes up before the redraw. If step 3 or 5 fails its check, ShowWizardStep
      // lowers it again, so this handler needs no check of its own.
      wizardStep++;
      ShowWizardStep();
    }

    private void buttonBack_Click(object sender, EventArgs e)
    {
      // Back never goes below step 0; there is no upper bound here because Next only climbs until
      // step 7 closes the form.
      wizardStep--;
      // For example, Back on step 0 gives -1, which is raised to 0, and step 0 is drawn again.
      // Back from step 3 to step 2 replays the type click.
      if (wizardStep < 0)
        wizardStep = 0;
      ShowWizardStep();
    }

    private void buttonShowDesc_Click(object sender, EventArgs e)
    {
      // Unlike in steps 3 and 5, this call has no try around it, so an exception from it leaves
      // this handler.
      financialFilter.GetFilterDescription(false);
      // The description is built into the filter's own box but shown in a separate dialog, so the
      // box stays hidden in the wizard layout.
      financialFilter.richTextBoxFilterDescription.Visible = false;
      // The dialog gets the description's RTF and back colour from the hidden box, with a 700 by
      // 500 size and a single OK button.
      ErrorForm.Show(financialFilter.richTextBoxFilterDescription.Rtf, financialFilter.richTextBoxFilterDescription.BackColor, 700, 500, "OK", string.Empty, string.Empty, string.Empty, true);
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      // Cancelling deletes the filter created in the constructor, so an unfinished filter is not
      // left behind; answering no leaves the wizard on its current step.
      if (Log.Instance.NotifyUser("Az új szűrő még nincs kész. Biztos benne, hogy kilép?", "Igen", "Nem") == DialogResult.OK)
      {
        // Uses the inherited handler with this form as sender, as the constructor does with
        // NewFilter and step 7 with SaveFilter.
        DeleteFilter(this, EventArgs.Empty);
        this.Close();
      }
    }

    private System.Windows.Forms.GroupBox groupBoxFConditions;
    private System.Windows.Forms.PictureBox pictureBoxArrowLeft;
    private System.Windows.Forms.PictureBox pictureBoxWizard;
    private System.Windows.Forms.Button buttonBack;
    private System.Windows.Forms.Button buttonNext;
    private System.Windows.Forms.PictureBox pictureBoxSelector;
    private System.Windows.Forms.RichTextBox richTextBoxStep2P;
    private System.Windows.Forms.RichTextBox richTextBoxStep1;
    private System.Windows.Forms.RichTextBox richTextBoxStep3;
    private System.Windows.Forms.RichTextBox richTextBoxStep0;
    private System.Windows.Forms.RichTextBox richTextBoxStep2C;
    private System.Windows.Forms.PictureBox pictureBoxConditionList;
    private System.Windows.Forms.RichTextBox richTextBoxStep4;
    private System.Windows.Forms.RichTextBox richTextBoxStep5;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.Button buttonShowDesc;
    private System.Windows.Forms.Panel panelStep6;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton radioButtonSave;
    private System.Windows.Forms.RadioButton radioButtonDontSave;
    private System.Windows.Forms.CheckBox checkBoxOpenList;
    private System.Windows.Forms.RichTextBox richTextBoxStep6;
    private System.Windows.Forms.PictureBox pictureBox2;
    private System.Windows.Forms.PictureBox pictureBoxArrowRight;
    private System.Windows.Forms.Panel panel4;
    /// <summary>
    /// Designer container; Dispose releases it only when it is not null.
    /// </summary>
    private System.ComponentModel.Container components = null;
  }
}
