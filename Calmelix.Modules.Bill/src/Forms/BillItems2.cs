/*
 * Shows the line items of one bill in a single-tab window and saves them through BillItemsIO. The
 * constructor gives BillItemsIO the same CSBillItemList and points it at the list's DataSet, so
 * requery, save and the digit commands all act on the rows the grid shows. BillItemsIO sends each
 * added, changed or deleted row to DataLayer inside one transaction that
 * SaveDataSetStartTransaction opens. SaveDataSetAcceptTableChanges commits the transaction, and
 * SaveDataSetCommitTransaction rolls it back when the error count is not zero.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Calmelix.Core;
using Calmelix.Modules.Company;
using Calmelix.Modules.Bill.Controls;

namespace Calmelix.Modules.Bill.Forms
{
	/// <summary>
	/// Summary description for BillItemsList.
	/// </summary>
	public class BillItems2 : TabBase
	{
		#region Controls
		private Calmelix.Modules.Bill.Controls.CSBillItemList	itemList;	
		#endregion
		#region Variables
		private ClientInfo clientInfo;
		private bool hasBeenSaved;
		private System.Data.DataRow billRow;
		private System.ComponentModel.IContainer components;
		#endregion
		#region Properties
		public bool HasBeenSaved
		{
			get {return hasBeenSaved;}
		}
		public DataRow BillRow
		{
			set {itemList.BillRow = value;}
			get {return itemList.BillRow;}
		}
		public object BillID
		{
			get {return itemList.BillID;}
		}
		public object ProjectID
		{
			get {return itemList.ProjectID;}
		}
		public object CompanyID
		{
			get {return itemList.CompanyID;}
		}
		#endregion

		#region Constructors
		public BillItems2()
		{
			InitializeComponent();
			try
			{
				// The IO object keeps the list so its row hooks can read BillID from it, and it
				// saves the list's own DataSet rather than a separate copy.
				io = new BillItemsIO(itemList);
				io.dataset = itemList.DataSet;
				// With per-row acceptance off, rows keep their changed state until
				// SaveDataSetAcceptTableChanges accepts them after the database commit.
				io.saveDataSetAcceptChangesByRow = false;
			
				RemoveTab("view"); 
				RemoveTab("filter");

				ComboBoxFilter_Visible = false;
				this.Text = "Számla tételek";
				list.Text = this.Text;
				AddMethod(Tabs("list"),new EventHandler(Requery),MethodType.Requery);
				AddMethod(Tabs("list"),new EventHandler(SaveDataSet),MethodType.Save);
				// The handler takes no direction, so PlusDigit and MinusDigit both run the same
				// list call.
				AddMethod(Tabs("list"),new EventHandler(SetCurrencyDigits),MethodType.PlusDigit);
				AddMethod(Tabs("list"),new EventHandler(SetCurrencyDigits),MethodType.MinusDigit);
				
				this.itemList.SelectedClinetView = "Teljes";
				CustomizeControls();
                //részlegspecifikus felh.beál.
                SetClientUIProperties("BillItems2");
			}
			catch (Exception ex)
			{	
				// Without a MainForm instance the exception is dropped, and the window opens as
				// far as the constructor got.
				if (MainForm.Instance != null)
				{
					Log.Instance.HandleException(ex);
				}			
			}
		}
		#endregion

		#region TabBase overrides
		protected override void FinishEditing()
		{
			base.FinishEditing ();
			itemList.FinishEditing ();
		}

		protected override void BeginInit()
		{
			base.BeginInit ();
			itemList.BeginInit ();
		}
		
		protected override void EndInit()
		{
			base.EndInit ();
			itemList.EndInit ();
		}
		#endregion

		public void AddItems(DataTable items)
		{
			itemList.AddItems(items);
		}

		private void Requery(object sender, EventArgs e) 
		{
			itemList.Requery();
			// Records when the data was last reloaded, since the list reloads itself and the IO
			// object cannot see it.
			io.dataSet_LastRequeried = DateTime.Now;
		}

		#region Database access methods

		private void SetCurrencyDigits(object sender, EventArgs e)
		{
			itemList.SetCurrencyDigits();
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.itemList = new Calmelix.Modules.Bill.Controls.CSBillItemList();
            ((System.ComponentModel.ISupportInitialize)(this.io.dataset)).BeginInit();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // list
            // 
            this.list.Controls.Add(this.itemList);
            // 
            // comboBoxFilter
            // 
            this.comboBoxFilter.Text = "";
            // 
            // itemList
            // 
            this.itemList.BillRow = null;
            this.itemList.DataTable = null;
            this.itemList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemList.Location = new System.Drawing.Point(0, 0);
            this.itemList.Name = "itemList";
            this.itemList.ReadOnly = false;
            this.itemList.SelectedClinetView = null;
            this.itemList.Size = new System.Drawing.Size(784, 514);
            this.itemList.TabIndex = 0;
            // 
            // BillItems2
            // 
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.ComboBoxFilter_Visible = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "BillItems2";
            ((System.ComponentModel.ISupportInitialize)(this.io.dataset)).EndInit();
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
		#endregion

	/// <summary>
	/// Saves the items of the BillItems2 window (its list's own data set) in one transaction.
	/// </summary>
	public class BillItemsIO : CalmelixFormsIO
	{
		private Calmelix.Modules.Bill.Controls.CSBillItemList itemList;

		public BillItemsIO(Calmelix.Modules.Bill.Controls.CSBillItemList itemList)
		{
			this.itemList = itemList;
		}


		/// <summary>
		/// The row's current BILL_ITEM_ID goes in by ref, and the data layer returns the stored id
		/// through the same variable, which is written back as a double.
		/// </summary>
		protected override void InsertDataRow (string tableName, DataRow billItemRow)
		{
			object billItemID = billItemRow["BILL_ITEM_ID"];
			DataLayer.Instance.InsertBillItem(
				ref billItemID, 
				Convert.ToInt32 (itemList.BillID), 
                billItemRow["PROJECT_ID"],
                billItemRow["ITEM_ID"], 
                billItemRow["ITEM_RENAME"],
                billItemRow["UNITS"], 
                billItemRow["NET_UNIT_PRICE"],
                billItemRow["TAX_PERCENT"] );
			billItemRow["BILL_ITEM_ID"]=Convert.ToDouble (billItemID);
		}      
        
		protected override void UpdateDataRow (string tableName, DataRow billItemRow)
		{
			DataLayer.Instance.UpdateBillItem(
				billItemRow["BILL_ITEM_ID"], 
				billItemRow["PROJECT_ID"], 
                billItemRow["ITEM_ID"],
				billItemRow["ITEM_RENAME"],
                billItemRow["UNITS"], 
                billItemRow["NET_UNIT_PRICE"],
                billItemRow["TAX_PERCENT"] );

		}
		protected override void DeleteDataRow (string tableName, DataRow billItemRow)
		{
			// A deleted row only exposes its Original values, so the key is read from that
			// version.
			DataLayer.Instance.DeleteBillItem(billItemRow["BILL_ITEM_ID", DataRowVersion.Original]);
		}

		protected override void SaveDataSetCommitTransaction (string tableName)
		{
			// A nonzero error count zeroes the counters and rolls back. A zero count leaves the
			// transaction open, because the commit happens in SaveDataSetAcceptTableChanges.
			if (error != 0 ) 
			{
				deleted = 0;
				updated = 0;
				inserted = 0;
				DataLayer.Instance.Rollback();
			}
		}
		protected override void SaveDataSetStartTransaction(string tableName)
		{
			base.SaveDataSetStartTransaction (tableName);
			Log.Instance.BeginJob("Bill-00016264");
			DataLayer.Instance.BeginTransaction();
		}
		
		protected override void SaveDataSetAcceptTableChanges (string tableName)
		{		
			try
			{	
				// Bill-level item changes are committed for this bill before the transaction
				// commits. The grid accepts its changes only after both succeed, so after a
				// failure the rows stay marked for another save.
				DataLayer.Instance.CommitBillItemChanges(Convert.ToInt32 (itemList.BillID));
				DataLayer.Instance.Commit();
				itemList.DataSet_AcceptChanges();
			}
			catch (Exception ex)
			{
				deleted = 0;
				updated = 0;
				inserted = 0;
				DataLayer.Instance.Rollback();
				throw ex;
			}
		}
	}
}
