/*
 * Shows a single invoice in a financial view inside the bill manager shell, without a list tab.
 * The constructor builds the designer layout. Constructor then binds the financial view to the
 * base class and registers save, requery, navigation, filter and print handlers on the "view" tab.
 * Callers set BillID, InvoiceID and CompanyID, and GetCurrentFilter turns them into conditions on
 * one reused financial filter unless an outer dataset filter applies. Nothing loads on open or on
 * tab change, so data appears only after a requery.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Modules.Document.Controls;
using Calmelix.Modules.Bill.Controls;
using Calmelix.Modules.Query.Controls;
using Calmelix.Modules.Company;
using System.ComponentModel;

namespace Calmelix.Modules.Bill
{
	/// <summary>
	/// View a target invoice (bill)  in financial view.
	/// </summary>
	public class BillView2 : 
		Calmelix.Modules.Bill.BillManagerBase
	{
		#region Designer
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Designer components are released only on an explicit dispose; the base class is always
		/// called.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// The financial view is created first because it is then added to the view panel, docked
		/// to fill it, and its done button is wired to close the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.financialView = new Calmelix.Modules.Bill.Controls.CSFinancialView();
			this.panel2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.view.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelWindowsButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.Controls.SetChildIndex(this.tabControl, 0);
			this.panel2.Controls.SetChildIndex(this.comboBoxFilter, 0);
			this.panel2.Controls.SetChildIndex(this.labelFilter, 0);
			this.panel2.Controls.SetChildIndex(this.buttonFavoriteList, 0);
			// 
			// view
			// 
			this.view.Controls.Add(this.financialView);
			this.view.Controls.SetChildIndex(this.labelNoDataInfo, 0);
			this.view.Controls.SetChildIndex(this.financialView, 0);
			this.toolRequery.ToolTipText = "Reload Invoices, Discard Unsaved Changes";
			this.toolSave.ToolTipText = "Save Invoices";
			this.toolDelete.ToolTipText = "Delete Selected Invoices";		
			this.buttonRestore.FlatAppearance.BorderSize = 0;
			this.buttonClose.FlatAppearance.BorderSize = 0;
			this.buttonMinimize.FlatAppearance.BorderSize = 0;
			this.buttonMinimizeMainform.FlatAppearance.BorderSize = 0;
			// 
			// financialView
			// 
			this.financialView.Dock = DockStyle.Fill;
			this.financialView.DoneButtonVisible = true;
			this.financialView.Location = new System.Drawing.Point(0, 0);
			this.financialView.Name = "financialView";
			this.financialView.ParentTabBase = null;
			this.financialView.Size = new System.Drawing.Size(736, 492);
			this.financialView.TabIndex = 1;
			this.financialView.ButtonDoneClicked += new EventHandler(financialView_ButtonDoneClicked);
			
			// 
			// BillView2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(750, 550);
			this.ComboBoxFilter_Visible = false;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "BillView2";
			this.panel2.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.view.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panelWindowsButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Hosted control whose CurrentRow is the row that the save and load methods pass to the
		/// base class.
		/// </summary>
		public CSFinancialView financialView;

		public BillView2()
		{
			try
			{
				InitializeComponent();
				Constructor();
				this.Text = "Invoice View";
				RequeryOnSelectedIndexChanged = false;
				RequeryOnLoad = false;
				// With the list tab gone, only the view tab remains, and it is the tab every
				// handler in Constructor attaches to.
				RemoveTab("list");
				this.SaveOnClosing = false;
				financialView.panelButtonBottom.Visible = true;
				// Created once and reused, because GetCurrentFilter rewrites its name, type and
				// conditions on each call; a failed cast leaves it null, so no filter is produced.
				ff = Filter.New("FINANCIAL_BILL_FILTER",false) as FinancialFilter;
			}
			catch(Exception e)
			{
				if (Log.Instance!=null) Log.Instance.HandleException(e);
			}
		}

		public override Filter GetCurrentFilter()
		{
			try
			{
				// An outer dataset's filter takes precedence over the IDs below.
				if (outerDataset && outerFilter!=null) return outerFilter;

				// CompanyID alone yields no filter; it only narrows a bill or invoice selection.
				if (ff!=null
					&& (BillID!=null || InvoiceID!=null))
				{
					ff.FilterName="Temporary filter for Invoice View";
					ff.FinancialFilterType="COMPANY";
					// DBNull is skipped before Convert.ToInt32. For example, BillID = 42 gives
					// BILL_ID limited to the list {42}.
					if (BillID!=null && !BillID.Equals(System.DBNull.Value))
					{
						int billId = Convert.ToInt32(BillID);
						ff.SetListCondition("BILL_ID",new ArrayList(new object[]{billId}),new ArrayList(new object[]{billId}),"N");
					}
					if (InvoiceID!=null && !InvoiceID.Equals(System.DBNull.Value))
					{
						int transactionId = Convert.ToInt32(InvoiceID);
						ff.SetListCondition("TRANSACTION_ID",new ArrayList(new object[]{transactionId}),new ArrayList(new object[]{transactionId}),"N");
					}
					if (CompanyID!=null && !CompanyID.Equals(System.DBNull.Value))
					{
						int companyId = Convert.ToInt32(CompanyID);
						ff.SetListCondition("COMPANY_ID",new ArrayList(new object[]{companyId}),new ArrayList(new object[]{companyId}),"N");
					}
					return ff;	
				}
				return null;
			}
			catch (Exception x)
			{
				if (MainForm.Instance != null) Log.Instance.HandleException(x);
				return null;
			}
		}

        private void financialView_ButtonDoneClicked(object sender, EventArgs e)
        {
            this.Close();
        }
		/// <summary>
		/// Typed as object so that DBNull can come straight from a data row.
		/// </summary>
		public object BillID;
		public object InvoiceID;
		public object CompanyID;

		private FinancialFilter ff;
		/// <summary>
		/// Must run after InitializeComponent, since it uses financialView; the finally block ends
		/// the log job even when setup fails.
		/// </summary>
		public void Constructor()
		{
			try
			{
				financialView.ParentTabBase = this;
				this.RegisterBindControls(null, null, financialView, "invoices", string.Empty);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.SaveCurrentRow), TabBase.MethodType.Save);
				this.toolSave.Image = Calmelix.Core.Properties.Resources.save_16;
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.LoadDataSet), TabBase.MethodType.Requery);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.NewBill), TabBase.MethodType.New);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.UndoBill), TabBase.MethodType.Undo);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.DeleteBill), TabBase.MethodType.Delete);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.CopyBill), TabBase.MethodType.Copy);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.MoveFirstBill), TabBase.MethodType.MoveFirst);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.MovePrevBill), TabBase.MethodType.MovePrev);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.MoveNextBill), TabBase.MethodType.MoveNext);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.MoveLastBill), TabBase.MethodType.MoveLast);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.FilterChanged), TabBase.MethodType.FilterChanged);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.PrintView), TabBase.MethodType.Print);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.PrintPreview), TabBase.MethodType.PrintPreview);
				this.Name = "BillManager";
				AddOnHover(Controls);
			}
			catch (Exception x)
			{
				if (MainForm.Instance != null) Log.Instance.HandleException(x);
			}
			finally
			{
				if (MainForm.Instance!=null) Log.Instance.EndJob();
			}
		}

		
		public void SaveCurrentRow(object sender, EventArgs e)
		{
			base.SaveMasterRow(financialView.CurrentRow);
		}

		public void LoadCurrentRow(object sender, EventArgs e)
		{
			base.LoadMasterRow(financialView.CurrentRow);
		}
	
		public override void LoadDataSet(object sender, EventArgs e)
		{
			try
			{
				base.LoadDataSet(sender, e);
				// Set only after the base load succeeds; EndJob still runs if the load throws.
				financialView.projectIdChangeWarning = true;
			}
			catch (Exception x)
			{
				Log.Instance.HandleException(x);
			}
			finally
			{
				Log.Instance.EndJob();
			}
		}
	}
}
