/*
 * Shows only the bills entered through this form. Construction sets up a temporary COMPANY-type
 * filter, puts 0 as the first company ID, and creates one new bill, with a preset direction if one
 * was given. Each inserted row's bill ID and company ID are recorded. RequeryDataSet copies those
 * lists into the filter's conditions before it hands off to the base class.
 */
namespace Calmelix.Modules.Bill {
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using System.Collections;

    using Calmelix.Core;
    
	/// <summary>
	/// Summary description for BillInsert.
	/// </summary>
	public class BillInsert : BillManager {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// IDs of the bills inserted through this form, added in InsertDataRow; the list is empty
        /// until the first insert.
        /// </summary>
        private ArrayList insertedNewBills = new ArrayList();
        /// <summary>
        /// Seeded with 0 in Constructor, so it is never empty; each insert adds its company ID,
        /// duplicates included.
        /// </summary>
        private ArrayList insertedNewBillsCompany = new ArrayList();
        /// <summary>
        /// An empty value means no direction is preset on the new bill.
        /// </summary>
        private string newBillDirection = string.Empty;
  
		public BillInsert(Object _newBillDirection) {
			try {
                // A non-string argument makes this cast throw. The exception is caught before
                // InitializeComponent and Constructor run.
                newBillDirection = (string)_newBillDirection;
				InitializeComponent();
				Constructor();
			} catch(Exception exc) {
                if (MainForm.Instance!=null)
				    Calmelix.Core.Log.Instance.HandleException(exc);
			}
		}
        
		private void Constructor () { 
			try{
                
                
				RequeryOnSelectedIndexChanged = false;
				RequeryOnLoad = false;
				// Csak egy listát tartalmazok
				RemoveTab("filter");		
				RemoveTab("list");
				ComboBoxFilter_Visible = false;
				// Interface beállítások
				SetClientUIProperties("BillInsert",false);
				
				
				NewFilter(this, new EventArgs());
				// The filter is read back right after NewFilter, and the cast requires it to be a
				// FinancialFilter.
				FinancialFilter currentInsertFilter = (FinancialFilter)GetCurrentFilter();
                currentInsertFilter.Temporary = true;
                currentInsertFilter.FinancialFilterType = "COMPANY"; // mindig COMPANY-ra legyen állítva ez
                currentInsertFilter.FilterName = "Temporary filter for new invoices";
                insertedNewBillsCompany.Add(0);
                currentInsertFilter.MatchLabels();
				NewBill(this, System.EventArgs.Empty);
                if (newBillDirection != string.Empty) {
                    financialView.CurrentRow["BILL_DIRECTION"] = newBillDirection;
                    // Position_Changed is called directly after the direction is set, with the
                    // form as sender.
                    financialView.Position_Changed(this, System.EventArgs.Empty);
                }
			} catch(Exception exc) {
                if (MainForm.Instance!=null)
				    Calmelix.Core.Log.Instance.HandleException(exc);
			}
		}

        
		public BillInsert () {
			try{
				InitializeComponent();
				Constructor();
			} catch(Exception exc) {
                if (MainForm.Instance!=null)
				    Calmelix.Core.Log.Instance.HandleException(exc);
			}
		}

        
        protected override bool RequeryDataSet() {
            Filter f = GetCurrentFilter();
            // The same list is passed twice. For example, after bills 7 and 9 are inserted for
            // company 3, the conditions are BILL_ID {7,9} and COMPANY_ID {0,3,3}.
            f.SetListCondition("BILL_ID",insertedNewBills,insertedNewBills,"N");
            f.SetListCondition("COMPANY_ID", insertedNewBillsCompany, insertedNewBillsCompany,"N");
            f.MatchLabels();
            return base.RequeryDataSet();
        }

        protected override void InsertDataRow(string tableName, DataRow billRow) {
            base.InsertDataRow(tableName, billRow);
            // The base insert runs first, so its IDs are recorded only if it does not throw; a
            // DBNull ID makes Convert.ToInt32 throw here.
            insertedNewBills.Add(Convert.ToInt32(billRow["BILL_ID"]));
            insertedNewBillsCompany.Add(Convert.ToInt32(billRow["COMPANY_ID"]));
        }
        
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			
            if( disposing )
            {
                if (components != null)
                {
					components.Dispose();
                }
            }
			base.Dispose( disposing );
		}

		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){ 
            this.components = new System.ComponentModel.Container();
		}
		#endregion
        
	}
}
