/*
 * Lets the user build a filter for stock items and shows the totals computed for it. The
 * constructor ties the control to the item filter list and the item client views. FilterChanged
 * copies the current filter's project hierarchy method, PROJECT_ID condition, favourite project
 * trees and BILL_DIRECTION into the controls, with the selector handlers detached while it does
 * so. User edits go back the other way: the method combo box stores ProjectHierarchyMethod, and
 * the direction buttons set or remove BILL_DIRECTION. The result button sends the filter's type
 * and condition string to DataLayer and writes the returned figures into read-only boxes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Bill.Controls
{
	/// <summary>
	/// Filter screen for stock items. It reads the project hierarchy and the stock movement
	/// direction from an ItemFilter, and shows totals that the data layer computes for the filter's
	/// condition string.
	/// </summary>
	public class CSItemFilter2 : CSFilter
	{
		/// <summary>
		/// Plain captions for the result grid. No code outside InitializeComponent uses them.
		/// </summary>
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelPURCHASING_SUM;
		private System.Windows.Forms.Label labelPlannedSellPrOfRemaining;
		private System.Windows.Forms.Label labelPurchasePriceOfRemaining;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		/// <summary>
		/// All eighteen result text boxes are set ReadOnly in InitializeComponent, and in the code
		/// here only buttonResult_Click writes to them.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxBILL_ITEMS_COUNT;
		private System.Windows.Forms.TextBox textBoxUNITS;
		private System.Windows.Forms.TextBox textBoxREMAINING_UNITS;
		private System.Windows.Forms.TextBox textBoxTAX_Margin_Of_Sold;
		private System.Windows.Forms.TextBox textBoxTAX_MarginDiffOfSoldToPlannd;
		private System.Windows.Forms.TextBox textBoxGross_Margin_Of_Sold;
		private System.Windows.Forms.TextBox textBoxGross_MarginDiffOfSoldToPlannd;
		private System.Windows.Forms.TextBox textBoxNet_MarginDiffOfSoldToPlannd;
		private System.Windows.Forms.TextBox textBoxNet_Margin_Of_Sold;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Holds the three direction radio buttons. All three share radioButtonDirection_Click, and
		/// being in one container lets checking one button clear the others.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBoxDirection;
		private System.Windows.Forms.RadioButton radioButtonBoth;
		/// <summary>
		/// radioButtonIncoming shows the caption "Outgoing" and stores OUTGOING. Go by the caption
		/// and the stored value, not by the field names.
		/// </summary>
		private System.Windows.Forms.RadioButton radioButtonOutgoing;
		private System.Windows.Forms.RadioButton radioButtonIncoming;
		private System.Windows.Forms.Label labelCount;
		private System.Windows.Forms.Label labelSum;
		/// <summary>
		/// These two captions are reachable from outside the class: this one is public and the next
		/// is protected. Every other control here is private.
		/// </summary>
		public System.Windows.Forms.Label labelMarginDiffOfSoldToPlannd;
		protected System.Windows.Forms.Label labelMargin_Of_Sold;
		private System.Windows.Forms.TextBox textBoxGross_PurchasePriceOfRemaining;
		private System.Windows.Forms.TextBox textBoxGross_PlannedSellPrOfRemaining;
		private System.Windows.Forms.TextBox textBoxNet_PurchasePriceOfRemaining;
		private System.Windows.Forms.TextBox textBoxNet_PlannedSellPrOfRemaining;
		private System.Windows.Forms.TextBox textBoxTax_PlannedSellPrOfRemaining;
		private System.Windows.Forms.TextBox textBoxPURCHASING_GROSS_SUM;
		private System.Windows.Forms.TextBox textBoxPURCHASING_TAX_SUM;
		private System.Windows.Forms.TextBox textBoxTax_PurchasePriceOfRemaining;
		private System.Windows.Forms.TextBox textBoxPURCHASING_NET_SUM;
		/// <summary>
		/// Dispose checks this container for null before disposing it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Sets the three inherited fields that make this a screen for item filters: the filter
		/// type key, the filter list from DataPool, and the item client views.
		/// </summary>
		public CSItemFilter2()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Setup failures are logged, not thrown, so the control can still be built.
			try
			{
				filterType = "ITEM_FILTER";
				// The assignments run in order, so if ItemFilters throws, clientViews is also left
				// unassigned.
				filters = DataPool.Instance.ItemFilters;
				clientViews = ClientViews.Instance.GetClientViews(ClientViewType.Item);
			}
			catch(Exception ex)
			{
				// Exceptions are logged only when MainForm.Instance exists. Without a main form,
				// such as when hosted in the designer, the exception is silently dropped.
				if (MainForm.Instance != null)
					Log.Instance.HandleException(ex);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only on an explicit Dispose call. Only then is the owned component
			// container released.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Runs on both paths so that the inherited controls are released as well.
			base.Dispose( disposing );
		}

		/// <summary>
		/// Loads the current filter's values into the controls. Any code that reads from the filter
		/// must run after base.FilterChanged().
		/// </summary>
		protected override void FilterChanged()
		{
			// The casts to ItemFilter below throw InvalidCastException if the loaded filter is of
			// another type.
			base.FilterChanged();

			// DisAttach events
			projectSelector.ComboBoxProjectFilter_SelectedIndexChanged -= new EventHandler(projectSelector_ProjectFilter_SelectedIndexChanged);
			// The selector handlers are detached first so that setting the combo boxes and checked
			// ids below does not fire them. If they fired, they would write the values back into
			// the filter while it is being loaded.
			projectSelector.ComboBoxMethod_SelectedIndexChanged -= new EventHandler(projectSelector_Method_SelectedIndexChanged);

			// Initialize project hierarchy method
			projectSelector.ComboBoxMethod_SelectedValue = ((ItemFilter)filter).ProjectHierarchyMethod;

			// Initialize project selector
			projectSelector.FilterCondition = filter.GetCondition("PROJECT_ID");

            // Initialize project hierarchy selector
            if (filter.IndexFilter)
                projectSelector.CheckedProjectIds = FilterHelpers.FavoriteTrees(filter.FavoriteProjectTreeIDs, "PROJECT");
            else
                projectSelector.CheckedProjectIds = FilterHelpers.FavoriteTrees(DataPool.Instance.GetEmployeeSetting("PROJECT"), "PROJECT");

            // Attach events back
            projectSelector.ComboBoxMethod_SelectedIndexChanged += new EventHandler(projectSelector_Method_SelectedIndexChanged);
			// Reattach the handlers in the same pairs that were detached, or each later change
			// will fire a handler twice.
			projectSelector.ComboBoxProjectFilter_SelectedIndexChanged += new EventHandler(projectSelector_ProjectFilter_SelectedIndexChanged);

			// BILL_DIRECTION
			FilterCondition condition = filter.GetCondition("BILL_DIRECTION");
			// A missing BILL_DIRECTION condition means both directions.
			if (condition != null)
			{
				// radioButtonOutgoing corresponds to the value INCOMING, and radioButtonIncoming
				// corresponds to OUTGOING. radioButtonDirection_Click writes the same pairing, so
				// any change must be made in both places. If LValue holds neither value, both of
				// these buttons end up unchecked.
				radioButtonOutgoing.Checked	= condition.LValue.Equals("INCOMING");
				// Setting Checked from code does not raise Click, so radioButtonDirection_Click
				// does not run and the filter is not marked modified while it is being loaded.
				// Checking either button clears radioButtonBoth through the automatic radio
				// behaviour of the group box.
				radioButtonIncoming.Checked	= condition.LValue.Equals("OUTGOING");
			}
			else
				radioButtonBoth.Checked = true;
		}

		/// <summary>
		/// Base handling runs first. After that, the selected method is stored on the filter as an
		/// int, and Convert.ToInt32 throws if the selected value is not numeric.
		/// </summary>
		protected override void projectSelector_Method_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Convert.ToInt32 turns a boxed 2 or the string "2" into 2 and turns a null selection
			// into 0, so clearing the combo box stores method 0.
			base.projectSelector_Method_SelectedIndexChanged (sender, e);
			((ItemFilter)filter).ProjectHierarchyMethod = Convert.ToInt32(projectSelector.ComboBoxMethod_SelectedValue);
		}

		/// <summary>
		/// Asks the data layer for every total in one call and fills the read-only result boxes.
		/// </summary>
		protected override void buttonResult_Click(object sender, System.EventArgs e)
		{
			// The base handler finishes before the query starts, so anything it changes on the
			// filter is already in place when filter.ToString() is read below.
			base.buttonResult_Click (sender, e);

			// The out parameters are assigned by the call. These initial zeros only matter for
			// reading the code.
			double billItemsCount = 0;
			double units = 0;
			double remainingUnits = 0;
			// Each money figure arrives as a tax/net/gross triple. Each triple fills one row of
			// the grid: net at x=365, tax at x=485, gross at x=637.
			double purchasingTaxSum = 0;
			double purchasingNetSum = 0;
			double purchasingGrossSum = 0;
			double purchasePriceTax = 0;
			double purchasePriceNet = 0;
			double purchasePriceGross = 0;
			// Margin on sold items fills the row at y=97. The margin difference against the plan
			// fills the row below it at y=117.
			double marginTax = 0;
			double marginNet = 0;
			double marginGross = 0;
			double marginDiffTax = 0;
			double marginDiffNet = 0;
			double marginDiffGross = 0;
			// The planned sell value of the remaining stock fills the row at y=76, between the
			// purchase price row (y=56) and the margin row.
			double plannedSellPriceTax = 0;
			double plannedSellPriceNet = 0;
			double plannedSellPriceGross = 0;
			// These six out values are received and then dropped. Only the eighteen figures above
			// are shown.
			double extraValue1 = 0;
			double extraValue2 = 0;
			double extraValue3 = 0;
			double extraValue4 = 0;
			double extraValue5 = 0;
			double elapsedMS = 0;

			// The query sees the filter as it stands at this click, including any BILL_DIRECTION
			// change made by the direction buttons. Nothing has to be saved first.
			try
			{
				// Each BeginJob is matched by the EndJob in the finally block, so the job is
				// closed even when the query or the formatting throws.
				Log.Instance.BeginJob("Bill-00074359");

				// Count the total summ
				DataLayer.Instance.GetFilterResult(filter.FilterType, filter.ToString(),
					out billItemsCount, out units, out remainingUnits,
					out purchasingTaxSum, out purchasingNetSum, out purchasingGrossSum,
					out purchasePriceTax, out purchasePriceNet, out purchasePriceGross,
					out marginTax, out marginNet, out marginGross,
					out marginDiffTax, out marginDiffNet, out marginDiffGross,
					out plannedSellPriceTax, out plannedSellPriceNet, out plannedSellPriceGross,
					out extraValue1, out extraValue2, out extraValue3, out extraValue4, out extraValue5,
					out elapsedMS);

				// Show result
				textBoxBILL_ITEMS_COUNT.Text		= billItemsCount.ToString(Settings.Instance.CurrencyFormat		+ Convert.ToString(Settings.Instance.CurrencyDigits));
				// Every value uses the format CurrencyFormat followed by CurrencyDigits. For
				// example, "N" with 2 digits gives "N2", so 1234.5 is shown as "1,234.50". Counts
				// and unit quantities get the same decimals as money.
				textBoxUNITS.Text					= units.ToString(Settings.Instance.CurrencyFormat				+ Convert.ToString(Settings.Instance.CurrencyDigits));
				// The format string is built again for each box from Settings, so a change to
				// CurrencyFormat or CurrencyDigits shows on the next click without reopening the
				// screen.
				textBoxREMAINING_UNITS.Text			= remainingUnits.ToString(Settings.Instance.CurrencyFormat		+ Convert.ToString(Settings.Instance.CurrencyDigits));
				textBoxPURCHASING_TAX_SUM.Text		= purchasingTaxSum.ToString(Settings.Instance.CurrencyFormat	+ Convert.ToString(Settings.Instance.CurrencyDigits));
				textBoxPURCHASING_NET_SUM.Text		= purchasingNetSum.ToString(Settings.Instance.CurrencyFormat	+ Convert.ToString(Settings.Instance.CurrencyDigits));
				textBoxPURCHASING_GROSS_SUM.Text	= purchasingGrossSum.ToString(Settings.Instance.CurrencyFormat	+ Convert.ToString(Settings.Instance.CurrencyDigits));
				// Each Tax/Net/Gross variable goes to the box with the same prefix, so
				// purchasePriceTax fills textBoxTax_PurchasePriceOfRemaining.
				textBoxTax_PurchasePriceOfRemaining.Text= purchasePriceTax.ToString(Settings.Instance.CurrencyFormat+ Convert.ToString(Settings.Instance.CurrencyDigits));
				textBoxNet_PurchasePriceOfRemaining.Text = purchasePriceNet.ToString(Settings.Instance.CurrencyFormat+ Convert.ToString(Settings.Instance.CurrencyDigits));
				textBoxGross_PurchasePriceOfRemaining.Text= purchasePriceGross.ToString(Settings.Instance.CurrencyFormat+ Convert.ToString(Settings.Instance.CurrencyDigits));
				textBoxTAX_Margin_Of_Sold.Text			= marginTax.ToString(Settings.Instance.CurrencyFormat	+ Convert.ToString(Settings.Instance.CurrencyDigits));
				textBoxNet_Margin_Of_Sold.Text		= marginNet.ToString(Settings.Instance.CurrencyFormat	+ Convert.ToString(Settings.Instance.CurrencyDigits));
				textBoxGross_Margin_Of_Sold.Text	= marginGross.ToString(Settings.Instance.CurrencyFormat	+ Convert.ToString(Settings.Instance.CurrencyDigits));
				// A negative difference keeps its sign under an "N" format: with N2, -12.5 is
				// shown as "-12.50".
				textBoxTAX_MarginDiffOfSoldToPlannd.Text	= marginDiffTax.ToString(Settings.Instance.CurrencyFormat+ Convert.ToString(Settings.Instance.CurrencyDigits));
				textBoxNet_MarginDiffOfSoldToPlannd.Text = marginDiffNet.ToString(Settings.Instance.CurrencyFormat+ Convert.ToString(Settings.Instance.CurrencyDigits));
				textBoxGross_MarginDiffOfSoldToPlannd.Text	= marginDiffGross.ToString(Settings.Instance.CurrencyFormat	+ Convert.ToString(Settings.Instance.CurrencyDigits));
				textBoxTax_PlannedSellPrOfRemaining.Text = plannedSellPriceTax.ToString(Settings.Instance.CurrencyFormat	+ Convert.ToString(Settings.Instance.CurrencyDigits));
				textBoxNet_PlannedSellPrOfRemaining.Text = plannedSellPriceNet.ToString(Settings.Instance.CurrencyFormat	+ Convert.ToString(Settings.Instance.CurrencyDigits));
				textBoxGross_PlannedSellPrOfRemaining.Text= plannedSellPriceGross.ToString(Settings.Instance.CurrencyFormat	+ Convert.ToString(Settings.Instance.CurrencyDigits));
			}
			catch(Exception ex)
			{
				// On failure, any boxes already filled keep their new text, and the rest keep
				// their previous text.
				Log.Instance.HandleException(ex);
			}
			finally
			{
				// EndJob runs after the catch block, so HandleException is called while the job is
				// still open.
				Log.Instance.EndJob();
			}
			// The bubble help is shown whether or not the query succeeded.
			BubbleHelp.Show(this);
		}

		/// <summary>
		/// Shared Click handler for the three direction buttons. The button is identified by
		/// comparing sender with each field.
		/// </summary>
		private void radioButtonDirection_Click(object sender, System.EventArgs e)
		{
			// The filter is marked modified even when the same button is clicked again.
			filter.Modified = true;
			// A direction is stored as a range condition whose lower and upper bounds are the same
			// value.
			if (sender == radioButtonOutgoing)
				filter.SetRangeCondition("BILL_DIRECTION","INCOMING", "INCOMING", "N");
			else if (sender == radioButtonIncoming)
				filter.SetRangeCondition("BILL_DIRECTION","OUTGOING", "OUTGOING", "N");
			else if (sender == radioButtonBoth)
				filter.ColumnConditionList.FilterConditions.Remove("BILL_DIRECTION");
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSItemFilter2));
			this.label3 = new System.Windows.Forms.Label();
			this.groupBoxDirection = new System.Windows.Forms.GroupBox();
			this.radioButtonBoth = new System.Windows.Forms.RadioButton();
			this.radioButtonOutgoing = new System.Windows.Forms.RadioButton();
			this.radioButtonIncoming = new System.Windows.Forms.RadioButton();
			this.textBoxGross_MarginDiffOfSoldToPlannd = new System.Windows.Forms.TextBox();
			this.textBoxNet_MarginDiffOfSoldToPlannd = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.textBoxGross_Margin_Of_Sold = new System.Windows.Forms.TextBox();
			this.labelPlannedSellPrOfRemaining = new System.Windows.Forms.Label();
			this.textBoxTAX_Margin_Of_Sold = new System.Windows.Forms.TextBox();
			this.textBoxTAX_MarginDiffOfSoldToPlannd = new System.Windows.Forms.TextBox();
			this.labelPurchasePriceOfRemaining = new System.Windows.Forms.Label();
			this.textBoxREMAINING_UNITS = new System.Windows.Forms.TextBox();
			this.textBoxNet_Margin_Of_Sold = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.labelPURCHASING_SUM = new System.Windows.Forms.Label();
			this.textBoxBILL_ITEMS_COUNT = new System.Windows.Forms.TextBox();
			this.textBoxUNITS = new System.Windows.Forms.TextBox();
			this.labelCount = new System.Windows.Forms.Label();
			this.labelSum = new System.Windows.Forms.Label();
			this.textBoxGross_PurchasePriceOfRemaining = new System.Windows.Forms.TextBox();
			this.textBoxGross_PlannedSellPrOfRemaining = new System.Windows.Forms.TextBox();
			this.textBoxNet_PurchasePriceOfRemaining = new System.Windows.Forms.TextBox();
			this.textBoxNet_PlannedSellPrOfRemaining = new System.Windows.Forms.TextBox();
			this.textBoxTax_PlannedSellPrOfRemaining = new System.Windows.Forms.TextBox();
			this.textBoxPURCHASING_GROSS_SUM = new System.Windows.Forms.TextBox();
			this.textBoxPURCHASING_TAX_SUM = new System.Windows.Forms.TextBox();
			this.textBoxTax_PurchasePriceOfRemaining = new System.Windows.Forms.TextBox();
			this.textBoxPURCHASING_NET_SUM = new System.Windows.Forms.TextBox();
			this.labelMarginDiffOfSoldToPlannd = new System.Windows.Forms.Label();
			this.labelMargin_Of_Sold = new System.Windows.Forms.Label();
			this.panelSelector.SuspendLayout();
			this.panelHeader.SuspendLayout();
			this.groupBoxBasicData.SuspendLayout();
			this.groupBoxResult.SuspendLayout();
			this.panelLockedFilterDesc.SuspendLayout();
			this.groupBoxDirection.SuspendLayout();
			this.SuspendLayout();
			// 
			// projectSelector
			// 
			this.projectSelector.CheckedProjectIds = ((System.Collections.ArrayList)(resources.GetObject("projectSelector.CheckedProjectIds")));
			this.projectSelector.TreeView_Enabled = true;
			// 
			// panelHeader
			// 
			this.panelHeader.Controls.Add(this.groupBoxDirection);
			this.panelHeader.Controls.SetChildIndex(this.groupBoxBasicData, 0);
			this.panelHeader.Controls.SetChildIndex(this.groupBoxDirection, 0);
			// 
			// groupBoxBasicData
			// 
			this.groupBoxBasicData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxBasicData.Dock = System.Windows.Forms.DockStyle.None;
			this.groupBoxBasicData.Size = new System.Drawing.Size(337, 104);
			// 
			// comboBoxCreatorEmployee
			// 
			this.comboBoxCreatorEmployee.Size = new System.Drawing.Size(105, 21);
			// 
			// textBoxName
			// 
			this.textBoxName.Size = new System.Drawing.Size(176, 20);
			// 
			// comboBoxClientView
			// 
			this.comboBoxClientView.Size = new System.Drawing.Size(236, 21);
			// 
			// groupBoxResult
			// 
			this.groupBoxResult.Controls.Add(this.labelMarginDiffOfSoldToPlannd);
			this.groupBoxResult.Controls.Add(this.labelMargin_Of_Sold);
			this.groupBoxResult.Controls.Add(this.textBoxGross_PurchasePriceOfRemaining);
			this.groupBoxResult.Controls.Add(this.textBoxGross_PlannedSellPrOfRemaining);
			this.groupBoxResult.Controls.Add(this.textBoxNet_PurchasePriceOfRemaining);
			this.groupBoxResult.Controls.Add(this.textBoxNet_PlannedSellPrOfRemaining);
			this.groupBoxResult.Controls.Add(this.textBoxTax_PlannedSellPrOfRemaining);
			this.groupBoxResult.Controls.Add(this.textBoxPURCHASING_GROSS_SUM);
			this.groupBoxResult.Controls.Add(this.textBoxPURCHASING_TAX_SUM);
			this.groupBoxResult.Controls.Add(this.textBoxTax_PurchasePriceOfRemaining);
			this.groupBoxResult.Controls.Add(this.textBoxPURCHASING_NET_SUM);
			this.groupBoxResult.Controls.Add(this.labelSum);
			this.groupBoxResult.Controls.Add(this.labelCount);
			this.groupBoxResult.Controls.Add(this.label3);
			this.groupBoxResult.Controls.Add(this.textBoxGross_MarginDiffOfSoldToPlannd);
			this.groupBoxResult.Controls.Add(this.textBoxNet_MarginDiffOfSoldToPlannd);
			this.groupBoxResult.Controls.Add(this.label9);
			this.groupBoxResult.Controls.Add(this.label10);
			this.groupBoxResult.Controls.Add(this.textBoxGross_Margin_Of_Sold);
			this.groupBoxResult.Controls.Add(this.labelPlannedSellPrOfRemaining);
			this.groupBoxResult.Controls.Add(this.textBoxTAX_Margin_Of_Sold);
			this.groupBoxResult.Controls.Add(this.textBoxTAX_MarginDiffOfSoldToPlannd);
			this.groupBoxResult.Controls.Add(this.labelPurchasePriceOfRemaining);
			this.groupBoxResult.Controls.Add(this.textBoxREMAINING_UNITS);
			this.groupBoxResult.Controls.Add(this.textBoxNet_Margin_Of_Sold);
			this.groupBoxResult.Controls.Add(this.label1);
			this.groupBoxResult.Controls.Add(this.labelPURCHASING_SUM);
			this.groupBoxResult.Controls.Add(this.textBoxBILL_ITEMS_COUNT);
			this.groupBoxResult.Controls.Add(this.textBoxUNITS);
			this.groupBoxResult.Location = new System.Drawing.Point(294, 406);
			this.groupBoxResult.Size = new System.Drawing.Size(456, 144);
			this.groupBoxResult.Controls.SetChildIndex(this.buttonResult, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxUNITS, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxBILL_ITEMS_COUNT, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.labelPURCHASING_SUM, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.label1, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxNet_Margin_Of_Sold, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxREMAINING_UNITS, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.labelPurchasePriceOfRemaining, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxTAX_MarginDiffOfSoldToPlannd, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxTAX_Margin_Of_Sold, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.labelPlannedSellPrOfRemaining, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxGross_Margin_Of_Sold, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.label10, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.label9, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxNet_MarginDiffOfSoldToPlannd, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxGross_MarginDiffOfSoldToPlannd, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.label3, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.labelCount, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.labelSum, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxPURCHASING_NET_SUM, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxTax_PurchasePriceOfRemaining, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxPURCHASING_TAX_SUM, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxPURCHASING_GROSS_SUM, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxTax_PlannedSellPrOfRemaining, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxNet_PlannedSellPrOfRemaining, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxNet_PurchasePriceOfRemaining, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxGross_PlannedSellPrOfRemaining, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxGross_PurchasePriceOfRemaining, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.labelMargin_Of_Sold, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.labelMarginDiffOfSoldToPlannd, 0);
			// 
			// panelLockedFilterDesc
			// 
			this.panelLockedFilterDesc.Size = new System.Drawing.Size(456, 252);
			// 
			// richTextBoxFilterDescription
			// 
			this.richTextBoxFilterDescription.Size = new System.Drawing.Size(369, 330);
			// 
			// conditionList
			// 
			this.conditionList.Size = new System.Drawing.Size(456, 252);
			// 
			// buttonFavorite
			// 
			this.buttonFavorite.Location = new System.Drawing.Point(301, 48);
			this.toolTipCSFilter.SetToolTip(this.buttonFavorite, "Favorite?");
			// 
			// buttonToDashboard
			// 
			this.buttonToDashboard.Location = new System.Drawing.Point(271, 48);
			this.toolTipCSFilter.SetToolTip(this.buttonToDashboard, "Display on the Dashboard?");
			// 
			// label3
			// 
			this.label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.label3.Location = new System.Drawing.Point(365, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 13);
			this.label3.TabIndex = 26;
			this.label3.Text = "Nettó";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBoxDirection
			// 
			this.groupBoxDirection.Controls.Add(this.radioButtonBoth);
			this.groupBoxDirection.Controls.Add(this.radioButtonOutgoing);
			this.groupBoxDirection.Controls.Add(this.radioButtonIncoming);
			this.groupBoxDirection.Dock = System.Windows.Forms.DockStyle.Right;
			this.groupBoxDirection.Location = new System.Drawing.Point(335, 0);
			this.groupBoxDirection.Name = "groupBoxDirection";
			this.groupBoxDirection.Size = new System.Drawing.Size(121, 104);
			this.groupBoxDirection.TabIndex = 19;
			this.groupBoxDirection.TabStop = false;
			this.groupBoxDirection.Text = "Stock Movement";
			// 
			// radioButtonBoth
			// 
			this.radioButtonBoth.Location = new System.Drawing.Point(8, 58);
			this.radioButtonBoth.Name = "radioButtonBoth";
			this.radioButtonBoth.Size = new System.Drawing.Size(112, 38);
			this.radioButtonBoth.TabIndex = 2;
			this.radioButtonBoth.Text = "Incoming and Outgoing";
			this.radioButtonBoth.Click += new System.EventHandler(this.radioButtonDirection_Click);
			// 
			// radioButtonOutgoing
			// 
			this.radioButtonOutgoing.Location = new System.Drawing.Point(8, 16);
			this.radioButtonOutgoing.Name = "radioButtonOutgoing";
			this.radioButtonOutgoing.Size = new System.Drawing.Size(112, 20);
			this.radioButtonOutgoing.TabIndex = 0;
			this.radioButtonOutgoing.Text = "Bevétel";
			this.radioButtonOutgoing.Click += new System.EventHandler(this.radioButtonDirection_Click);
			// 
			// radioButtonIncoming
			// 
			this.radioButtonIncoming.Location = new System.Drawing.Point(8, 37);
			this.radioButtonIncoming.Name = "radioButtonIncoming";
			this.radioButtonIncoming.Size = new System.Drawing.Size(112, 20);
			this.radioButtonIncoming.TabIndex = 1;
			this.radioButtonIncoming.Text = "Outgoing";
			this.radioButtonIncoming.Click += new System.EventHandler(this.radioButtonDirection_Click);
			// 
			// textBoxGross_MarginDiffOfSoldToPlannd
			// 
			this.textBoxGross_MarginDiffOfSoldToPlannd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxGross_MarginDiffOfSoldToPlannd.Location = new System.Drawing.Point(637, 117);
			this.textBoxGross_MarginDiffOfSoldToPlannd.Name = "textBoxGross_MarginDiffOfSoldToPlannd";
			this.textBoxGross_MarginDiffOfSoldToPlannd.ReadOnly = true;
			this.textBoxGross_MarginDiffOfSoldToPlannd.Size = new System.Drawing.Size(136, 20);
			this.textBoxGross_MarginDiffOfSoldToPlannd.TabIndex = 25;
			this.textBoxGross_MarginDiffOfSoldToPlannd.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxNet_MarginDiffOfSoldToPlannd
			// 
			this.textBoxNet_MarginDiffOfSoldToPlannd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxNet_MarginDiffOfSoldToPlannd.Location = new System.Drawing.Point(365, 117);
			this.textBoxNet_MarginDiffOfSoldToPlannd.Name = "textBoxNet_MarginDiffOfSoldToPlannd";
			this.textBoxNet_MarginDiffOfSoldToPlannd.ReadOnly = true;
			this.textBoxNet_MarginDiffOfSoldToPlannd.Size = new System.Drawing.Size(120, 20);
			this.textBoxNet_MarginDiffOfSoldToPlannd.TabIndex = 21;
			this.textBoxNet_MarginDiffOfSoldToPlannd.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label9
			// 
			this.label9.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.label9.Location = new System.Drawing.Point(485, 16);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(152, 24);
			this.label9.TabIndex = 20;
			this.label9.Text = "Áfa";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label10
			// 
			this.label10.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.label10.Location = new System.Drawing.Point(637, 19);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(136, 17);
			this.label10.TabIndex = 18;
			this.label10.Text = "Bruttó";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// textBoxGross_Margin_Of_Sold
			// 
			this.textBoxGross_Margin_Of_Sold.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxGross_Margin_Of_Sold.Location = new System.Drawing.Point(637, 97);
			this.textBoxGross_Margin_Of_Sold.Name = "textBoxGross_Margin_Of_Sold";
			this.textBoxGross_Margin_Of_Sold.ReadOnly = true;
			this.textBoxGross_Margin_Of_Sold.Size = new System.Drawing.Size(136, 20);
			this.textBoxGross_Margin_Of_Sold.TabIndex = 15;
			this.textBoxGross_Margin_Of_Sold.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// labelPlannedSellPrOfRemaining
			// 
			this.labelPlannedSellPrOfRemaining.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.labelPlannedSellPrOfRemaining.Location = new System.Drawing.Point(159, 79);
			this.labelPlannedSellPrOfRemaining.Name = "labelPlannedSellPrOfRemaining";
			this.labelPlannedSellPrOfRemaining.Size = new System.Drawing.Size(203, 17);
			this.labelPlannedSellPrOfRemaining.TabIndex = 14;
			this.labelPlannedSellPrOfRemaining.Text = "Készlet tervezett eladási étéke";
			this.labelPlannedSellPrOfRemaining.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxTAX_Margin_Of_Sold
			// 
			this.textBoxTAX_Margin_Of_Sold.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxTAX_Margin_Of_Sold.Location = new System.Drawing.Point(485, 97);
			this.textBoxTAX_Margin_Of_Sold.Name = "textBoxTAX_Margin_Of_Sold";
			this.textBoxTAX_Margin_Of_Sold.ReadOnly = true;
			this.textBoxTAX_Margin_Of_Sold.Size = new System.Drawing.Size(152, 20);
			this.textBoxTAX_Margin_Of_Sold.TabIndex = 13;
			this.textBoxTAX_Margin_Of_Sold.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxTAX_MarginDiffOfSoldToPlannd
			// 
			this.textBoxTAX_MarginDiffOfSoldToPlannd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxTAX_MarginDiffOfSoldToPlannd.Location = new System.Drawing.Point(485, 117);
			this.textBoxTAX_MarginDiffOfSoldToPlannd.Name = "textBoxTAX_MarginDiffOfSoldToPlannd";
			this.textBoxTAX_MarginDiffOfSoldToPlannd.ReadOnly = true;
			this.textBoxTAX_MarginDiffOfSoldToPlannd.Size = new System.Drawing.Size(152, 20);
			this.textBoxTAX_MarginDiffOfSoldToPlannd.TabIndex = 10;
			this.textBoxTAX_MarginDiffOfSoldToPlannd.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// labelPurchasePriceOfRemaining
			// 
			this.labelPurchasePriceOfRemaining.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.labelPurchasePriceOfRemaining.Location = new System.Drawing.Point(159, 56);
			this.labelPurchasePriceOfRemaining.Name = "labelPurchasePriceOfRemaining";
			this.labelPurchasePriceOfRemaining.Size = new System.Drawing.Size(203, 20);
			this.labelPurchasePriceOfRemaining.TabIndex = 12;
			this.labelPurchasePriceOfRemaining.Text = "Készlet beszerzési érték";
			this.labelPurchasePriceOfRemaining.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxREMAINING_UNITS
			// 
			this.textBoxREMAINING_UNITS.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxREMAINING_UNITS.Location = new System.Drawing.Point(54, 116);
			this.textBoxREMAINING_UNITS.Name = "textBoxREMAINING_UNITS";
			this.textBoxREMAINING_UNITS.ReadOnly = true;
			this.textBoxREMAINING_UNITS.Size = new System.Drawing.Size(100, 20);
			this.textBoxREMAINING_UNITS.TabIndex = 9;
			this.textBoxREMAINING_UNITS.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxNet_Margin_Of_Sold
			// 
			this.textBoxNet_Margin_Of_Sold.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxNet_Margin_Of_Sold.Location = new System.Drawing.Point(365, 97);
			this.textBoxNet_Margin_Of_Sold.Name = "textBoxNet_Margin_Of_Sold";
			this.textBoxNet_Margin_Of_Sold.ReadOnly = true;
			this.textBoxNet_Margin_Of_Sold.Size = new System.Drawing.Size(120, 20);
			this.textBoxNet_Margin_Of_Sold.TabIndex = 7;
			this.textBoxNet_Margin_Of_Sold.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.label1.Location = new System.Drawing.Point(48, 100);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.TabIndex = 8;
			this.label1.Text = "Maradék mennyiség";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelPURCHASING_SUM
			// 
			this.labelPURCHASING_SUM.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.labelPURCHASING_SUM.Location = new System.Drawing.Point(159, 36);
			this.labelPURCHASING_SUM.Name = "labelPURCHASING_SUM";
			this.labelPURCHASING_SUM.Size = new System.Drawing.Size(203, 19);
			this.labelPURCHASING_SUM.TabIndex = 6;
			this.labelPURCHASING_SUM.Text = "Beszerzési érték";
			this.labelPURCHASING_SUM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxBILL_ITEMS_COUNT
			// 
			this.textBoxBILL_ITEMS_COUNT.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxBILL_ITEMS_COUNT.Location = new System.Drawing.Point(54, 36);
			this.textBoxBILL_ITEMS_COUNT.Name = "textBoxBILL_ITEMS_COUNT";
			this.textBoxBILL_ITEMS_COUNT.ReadOnly = true;
			this.textBoxBILL_ITEMS_COUNT.Size = new System.Drawing.Size(100, 20);
			this.textBoxBILL_ITEMS_COUNT.TabIndex = 5;
			this.textBoxBILL_ITEMS_COUNT.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxUNITS
			// 
			this.textBoxUNITS.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxUNITS.Location = new System.Drawing.Point(54, 76);
			this.textBoxUNITS.Name = "textBoxUNITS";
			this.textBoxUNITS.ReadOnly = true;
			this.textBoxUNITS.Size = new System.Drawing.Size(100, 20);
			this.textBoxUNITS.TabIndex = 0;
			this.textBoxUNITS.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// labelCount
			// 
			this.labelCount.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.labelCount.Location = new System.Drawing.Point(54, 20);
			this.labelCount.Name = "labelCount";
			this.labelCount.Size = new System.Drawing.Size(100, 16);
			this.labelCount.TabIndex = 28;
			this.labelCount.Text = "Tételek száma";
			this.labelCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelSum
			// 
			this.labelSum.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.labelSum.Location = new System.Drawing.Point(25, 60);
			this.labelSum.Name = "labelSum";
			this.labelSum.Size = new System.Drawing.Size(161, 16);
			this.labelSum.TabIndex = 30;
			this.labelSum.Text = "Mennyiség";
			this.labelSum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// textBoxGross_PurchasePriceOfRemaining
			// 
			this.textBoxGross_PurchasePriceOfRemaining.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxGross_PurchasePriceOfRemaining.Location = new System.Drawing.Point(637, 56);
			this.textBoxGross_PurchasePriceOfRemaining.Name = "textBoxGross_PurchasePriceOfRemaining";
			this.textBoxGross_PurchasePriceOfRemaining.ReadOnly = true;
			this.textBoxGross_PurchasePriceOfRemaining.Size = new System.Drawing.Size(136, 20);
			this.textBoxGross_PurchasePriceOfRemaining.TabIndex = 39;
			this.textBoxGross_PurchasePriceOfRemaining.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxGross_PlannedSellPrOfRemaining
			// 
			this.textBoxGross_PlannedSellPrOfRemaining.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxGross_PlannedSellPrOfRemaining.Location = new System.Drawing.Point(637, 76);
			this.textBoxGross_PlannedSellPrOfRemaining.Name = "textBoxGross_PlannedSellPrOfRemaining";
			this.textBoxGross_PlannedSellPrOfRemaining.ReadOnly = true;
			this.textBoxGross_PlannedSellPrOfRemaining.Size = new System.Drawing.Size(136, 20);
			this.textBoxGross_PlannedSellPrOfRemaining.TabIndex = 38;
			this.textBoxGross_PlannedSellPrOfRemaining.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxNet_PurchasePriceOfRemaining
			// 
			this.textBoxNet_PurchasePriceOfRemaining.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxNet_PurchasePriceOfRemaining.Location = new System.Drawing.Point(365, 56);
			this.textBoxNet_PurchasePriceOfRemaining.Name = "textBoxNet_PurchasePriceOfRemaining";
			this.textBoxNet_PurchasePriceOfRemaining.ReadOnly = true;
			this.textBoxNet_PurchasePriceOfRemaining.Size = new System.Drawing.Size(120, 20);
			this.textBoxNet_PurchasePriceOfRemaining.TabIndex = 37;
			this.textBoxNet_PurchasePriceOfRemaining.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxNet_PlannedSellPrOfRemaining
			// 
			this.textBoxNet_PlannedSellPrOfRemaining.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxNet_PlannedSellPrOfRemaining.Location = new System.Drawing.Point(365, 76);
			this.textBoxNet_PlannedSellPrOfRemaining.Name = "textBoxNet_PlannedSellPrOfRemaining";
			this.textBoxNet_PlannedSellPrOfRemaining.ReadOnly = true;
			this.textBoxNet_PlannedSellPrOfRemaining.Size = new System.Drawing.Size(120, 20);
			this.textBoxNet_PlannedSellPrOfRemaining.TabIndex = 36;
			this.textBoxNet_PlannedSellPrOfRemaining.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxTax_PlannedSellPrOfRemaining
			// 
			this.textBoxTax_PlannedSellPrOfRemaining.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxTax_PlannedSellPrOfRemaining.Location = new System.Drawing.Point(485, 76);
			this.textBoxTax_PlannedSellPrOfRemaining.Name = "textBoxTax_PlannedSellPrOfRemaining";
			this.textBoxTax_PlannedSellPrOfRemaining.ReadOnly = true;
			this.textBoxTax_PlannedSellPrOfRemaining.Size = new System.Drawing.Size(152, 20);
			this.textBoxTax_PlannedSellPrOfRemaining.TabIndex = 35;
			this.textBoxTax_PlannedSellPrOfRemaining.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxPURCHASING_GROSS_SUM
			// 
			this.textBoxPURCHASING_GROSS_SUM.AcceptsReturn = true;
			this.textBoxPURCHASING_GROSS_SUM.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxPURCHASING_GROSS_SUM.Location = new System.Drawing.Point(637, 36);
			this.textBoxPURCHASING_GROSS_SUM.Name = "textBoxPURCHASING_GROSS_SUM";
			this.textBoxPURCHASING_GROSS_SUM.ReadOnly = true;
			this.textBoxPURCHASING_GROSS_SUM.Size = new System.Drawing.Size(136, 20);
			this.textBoxPURCHASING_GROSS_SUM.TabIndex = 34;
			this.textBoxPURCHASING_GROSS_SUM.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxPURCHASING_TAX_SUM
			// 
			this.textBoxPURCHASING_TAX_SUM.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxPURCHASING_TAX_SUM.Location = new System.Drawing.Point(485, 36);
			this.textBoxPURCHASING_TAX_SUM.Name = "textBoxPURCHASING_TAX_SUM";
			this.textBoxPURCHASING_TAX_SUM.ReadOnly = true;
			this.textBoxPURCHASING_TAX_SUM.Size = new System.Drawing.Size(152, 20);
			this.textBoxPURCHASING_TAX_SUM.TabIndex = 33;
			this.textBoxPURCHASING_TAX_SUM.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxTax_PurchasePriceOfRemaining
			// 
			this.textBoxTax_PurchasePriceOfRemaining.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxTax_PurchasePriceOfRemaining.Location = new System.Drawing.Point(485, 56);
			this.textBoxTax_PurchasePriceOfRemaining.Name = "textBoxTax_PurchasePriceOfRemaining";
			this.textBoxTax_PurchasePriceOfRemaining.ReadOnly = true;
			this.textBoxTax_PurchasePriceOfRemaining.Size = new System.Drawing.Size(152, 20);
			this.textBoxTax_PurchasePriceOfRemaining.TabIndex = 32;
			this.textBoxTax_PurchasePriceOfRemaining.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxPURCHASING_NET_SUM
			// 
			this.textBoxPURCHASING_NET_SUM.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxPURCHASING_NET_SUM.Location = new System.Drawing.Point(365, 36);
			this.textBoxPURCHASING_NET_SUM.Name = "textBoxPURCHASING_NET_SUM";
			this.textBoxPURCHASING_NET_SUM.ReadOnly = true;
			this.textBoxPURCHASING_NET_SUM.Size = new System.Drawing.Size(120, 20);
			this.textBoxPURCHASING_NET_SUM.TabIndex = 31;
			this.textBoxPURCHASING_NET_SUM.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// labelMarginDiffOfSoldToPlannd
			// 
			this.labelMarginDiffOfSoldToPlannd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.labelMarginDiffOfSoldToPlannd.Location = new System.Drawing.Point(159, 117);
			this.labelMarginDiffOfSoldToPlannd.Name = "labelMarginDiffOfSoldToPlannd";
			this.labelMarginDiffOfSoldToPlannd.Size = new System.Drawing.Size(203, 20);
			this.labelMarginDiffOfSoldToPlannd.TabIndex = 41;
			this.labelMarginDiffOfSoldToPlannd.Text = "Tervezettől elmaradt árrés kiadott cikken";
			this.labelMarginDiffOfSoldToPlannd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelMargin_Of_Sold
			// 
			this.labelMargin_Of_Sold.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.labelMargin_Of_Sold.Location = new System.Drawing.Point(159, 97);
			this.labelMargin_Of_Sold.Name = "labelMargin_Of_Sold";
			this.labelMargin_Of_Sold.Size = new System.Drawing.Size(203, 19);
			this.labelMargin_Of_Sold.TabIndex = 40;
			this.labelMargin_Of_Sold.Text = "Árrés kiadott cikken";
			this.labelMargin_Of_Sold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CSItemFilter2
			// 
			this.Name = "CSItemFilter2";
			this.panelSelector.ResumeLayout(false);
			this.panelHeader.ResumeLayout(false);
			this.groupBoxBasicData.ResumeLayout(false);
			this.groupBoxBasicData.PerformLayout();
			this.groupBoxResult.ResumeLayout(false);
			this.groupBoxResult.PerformLayout();
			this.panelLockedFilterDesc.ResumeLayout(false);
			this.groupBoxDirection.ResumeLayout(false);
			this.ResumeLayout(false);

		}
        #endregion
    }
}
