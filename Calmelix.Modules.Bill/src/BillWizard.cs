/*
 * Provides a single-view tab for entering new invoices and, after each save, showing only the
 * invoices added in this session. The constructor swaps in a BillWizardIO as the form's IO object,
 * binds the financial filter and view to an "invoices" table, and attaches save, requery, new,
 * copy and delete handlers to the view tab. It then removes the filter and list tabs and creates a
 * temporary company-type filter. Saves go through BillWizardIO, which writes each inserted,
 * updated or deleted row through DataLayer and records the IDs of inserted bills and their
 * companies. A requery narrows the current filter to those recorded IDs.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Core.Forms;

namespace Calmelix.Modules.Bill
{
    public partial class BillWizard : TabBase
    {
        /// <summary>
        /// Holds the same object as the inherited io field, typed as BillWizardIO so the
        /// constructor can reach insertedNewBillsCompany.
        /// </summary>
        private BillWizardIO wizardIO;

        public BillWizard()
            : base()
        {
            try
            {
                InitializeComponent();
                // Must follow InitializeComponent, because it uses financialView, view and the
                // other controls created there.
                Constructor();
            }
            catch (System.Exception error)
            {
                // An exception is only passed to the log when a log instance exists; otherwise it
                // is dropped and construction still returns.
                if (Log.Instance != null)
                {
                    Log.Instance.HandleException(error);
                }
            }
        }

        public void Constructor()
        {
            try
            {
                // Replacing io routes the base class's save and requery work through the
                // BillWizardIO overrides; bills is then pointed at that IO's dataset.
                io = wizardIO = new BillWizardIO(this);
                this.bills = this.io.dataset;
                this.financialView.ParentTabBase = this;

                ChangeCurrency(Log.Instance.GetClientMessage("Saját"), false);
                ComboBoxFilter_Visible = false;
                this.view.Text = Log.Instance.GetClientMessage("Új számla bevitele: ");

                // The table schema is generated before the filter and view are bound to the
                // "invoices" table on the next line.
                GenerateTableSchema("invoices", "BILL_ID", "BILLS");
                this.RegisterBindControls(financialFilter, null, financialView, "invoices", "FINANCIAL_BILL_FILTER");

                // Handlers go only on the view tab, since the filter and list tabs are removed
                // below.
                AddMethod(Tabs("view"), new EventHandler(SaveDataSet), MethodType.Save);
                AddMethod(Tabs("view"), new EventHandler(LoadDataSet), MethodType.Requery);
                AddMethod(Tabs("view"), new EventHandler(this.NewBill), MethodType.New);
                AddMethod(Tabs("view"), new EventHandler(this.CopyBill), MethodType.Copy);
                AddMethod(Tabs("view"), new EventHandler(this.DeleteBill), MethodType.Delete);
                

                // With RequeryOnLoad false, OnTabBaseLoad returns true, and the view starts
                // without querying data.
                ShowToolBarTop = false;
                RequeryOnLoad = false;
                RequeryOnSelectedIndexChanged = false;

                this.RemoveTab("filter");
                this.RemoveTab("list");

                this.SetClientUIProperties("BillWizard", false);

                // Ujonan hozzaadott szamlak szurojenek beallitasa
                this.NewFilter(this, new EventArgs());
                // The cast assumes NewFilter produced a FinancialFilter; any other type throws
                // here, and the catch below logs it.
                FinancialFilter filter = (FinancialFilter)this.GetCurrentFilter();
                filter.Temporary= true;
                filter.FinancialFilterType = "COMPANY";
                filter.FilterName = "Temporary filter for new invoices wizard";

                // The company list starts with 0, so the COMPANY_ID condition set at requery has a
                // value before any bill is inserted; insertedNewBills starts empty.
                wizardIO.insertedNewBillsCompany.Add(0);

                filter.MatchLabels();

                
                financialView.ShowWizardStep();
            }
            catch (System.Exception error)
            {
                Log.Instance.HandleException(error);
            }
            finally
            {
                // Runs whether setup succeeds or throws.
                Log.Instance.EndJob();
            }
        }
        #region != Dispose() =========================================================

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region != TabBase Callback methods ==========================================

        protected override bool OnTabBaseClosing()
        {
            DataPool data = DataPool.Instance;
            // Removes temporary bill filters, such as the one made in the constructor, before any
            // save on closing.
            data.RemoveTemporaryFilters("FINANCIAL_BILL_FILTER");

            if (this.saveOnClosing)
            {
                this.SaveDataSet(this, new EventArgs());
            }
            return true;
        }

        protected override bool OnTabBaseLoad()
        {
            return !this.RequeryOnLoad;
        }

        #endregion

        public void PrintView(object sender, EventArgs e)
        {
        }

        private void NewBill(object sender, System.EventArgs e)
        {
            // Each action first makes the view finish its current edit, so a pending edit is taken
            // into account before the new, copy, delete, undo or move runs.
            this.financialView.FinishEditing();
            this.financialView.New(this, EventArgs.Empty);
        }

        private void CopyBill(object sender, System.EventArgs e)
        {
            this.financialView.FinishEditing();
            this.financialView.Copy(this, EventArgs.Empty);
        }

        private void DeleteBill(object sender, System.EventArgs e)
        {
            this.financialView.FinishEditing();
            this.financialView.Delete(this, EventArgs.Empty);
        }

        private void UndoBill(object sender, System.EventArgs e)
        {
            this.financialView.FinishEditing();
            this.financialView.Undo(this, EventArgs.Empty);
        }

        private void MoveFirstBill(object sender, System.EventArgs e)
        {
            this.financialView.FinishEditing();
            // Moves the record position of the view tab's binding manager, the one used by the
            // Save/New/Copy/Delete handlers above.
            this.bindingManagers[Tabs("view")].Position = 0;
        }

        private void MovePrevBill(object sender, System.EventArgs e)
        {
            this.financialView.FinishEditing();
            this.bindingManagers[Tabs("view")].Position--;
        }

        private void MoveNextBill(object sender, System.EventArgs e)
        {
            this.financialView.FinishEditing();
            this.bindingManagers[Tabs("view")].Position++;
        }

        private void MoveLastBill(object sender, System.EventArgs e)
        {
            this.financialView.FinishEditing();
            this.bindingManagers[Tabs("view")].Position = this.bindingManagers[Tabs("view")].Count - 1;
        }
    }

    /// <summary>
    /// Saves the wizard's invoices and reads back only those inserted in this session.
    /// </summary>
    public class BillWizardIO : CalmelixFormsIO
    {
        /// <summary>
        /// Kept so RequeryDataSet can reach the wizard's current filter.
        /// </summary>
        private BillWizard wizard;

        /// <summary>
        /// BILL_IDs added by InsertDataRow; insertedNewBillsCompany gets the matching COMPANY_IDs,
        /// after the 0 added by the constructor.
        /// </summary>
        public ArrayList insertedNewBills = new ArrayList();
        public ArrayList insertedNewBillsCompany = new ArrayList();

        public BillWizardIO(BillWizard wizard)
        {
            this.wizard = wizard;
        }

        /// <summary>
        /// Rewrites the filter's list conditions just before the base query. Example: after
        /// inserting bills 41 and 42 for company 7, BILL_ID is limited to {41, 42} and COMPANY_ID
        /// to {0, 7, 7}.
        /// </summary>
        protected override bool RequeryDataSet()
        {
            Filter currentFilter = wizard.GetCurrentFilter();
            currentFilter.SetListCondition("BILL_ID", this.insertedNewBills, this.insertedNewBills, "N");
            currentFilter.SetListCondition("COMPANY_ID", this.insertedNewBillsCompany, this.insertedNewBillsCompany, "N");
            currentFilter.MatchLabels();
            
            return base.RequeryDataSet();
        }

        protected override void InsertDataRow(string tableName, DataRow billRow)
        {
            try
            {
                // Receives the serial number produced by InsertBill through the out parameter.
                object billSerial = DBNull.Value;

                // InsertBill returns the new bill's ID, which is written back into the row so the
                // ID recording below and later updates can use it.
                billRow["BILL_ID"] = DataLayer.Instance.InsertBill(
                    billRow["PROJECT_ID"], billRow["BILL_DIRECTION"], billRow["BILL_STATUS"],
                    billRow["CUSTOMER_PARTNER_NAME"],
                    billRow["BILL_ORIGINAL_SERIAL_NUMBER"], out billSerial,
                    billRow["BILL_TITLE"],
                    billRow["FULFILLMENT_DATE"], billRow["ISSUE_DATE"],
                    billRow["ORIGINAL_PAY_DEADLINE_DATE"], billRow["ACTUAL_PAY_DEADLINE_DATE"],
                    billRow["PROJECT_FULFILLMENT_DATE"],
                    billRow["NET_SUM"], billRow["GROSS_SUM"],
                    billRow["TAX_PERCENT"], billRow["TAX_SUM"],
                    billRow["BANK_ACCOUNT_ID"], 
                    billRow["CURRENCY"], billRow["REMARK"] );


                billRow["BILL_GENERATED_SERIAL_NUMBER"] = billSerial;
                // A newly inserted bill is set as its own main bill.
                billRow["MAIN_BILL_ID"] = billRow["BILL_ID"];

                DataPool.Instance.AddFinancialBillTitle(billRow["BILL_TITLE"].ToString());
            }
            catch (System.Exception error)
            {
                // The message names the title and original serial, since the generated serial may
                // not exist yet. Because this throws, the ID lists below are only extended after a
                // successful insert.
                throw new Exception( Log.Instance.GetClientMessage("Core-10000009") 
                                     + " '" + billRow["BILL_TITLE"].ToString()
                                     + "' - '" + billRow["BILL_ORIGINAL_SERIAL_NUMBER"].ToString() 
                                     + "': " + ErrorForm.FormatMessage(error) + "\r\n" );
            }

            insertedNewBills.Add(System.Convert.ToInt32(billRow["BILL_ID"]));
            insertedNewBillsCompany.Add(System.Convert.ToInt32(billRow["COMPANY_ID"]));
        }

        protected override void UpdateDataRow(string tableName, DataRow billRow)
        {
            try
            {
                // Updates by BILL_ID, passing back the generated serial that InsertDataRow stored
                // in the row.
                DataLayer.Instance.UpdateBill(
                    billRow["BILL_ID"],
                    billRow["PROJECT_ID"], billRow["BILL_DIRECTION"], billRow["BILL_STATUS"],
                    billRow["CUSTOMER_PARTNER_NAME"], 
                    billRow["BILL_ORIGINAL_SERIAL_NUMBER"], billRow["BILL_GENERATED_SERIAL_NUMBER"],
                    billRow["BILL_TITLE"],
                    billRow["FULFILLMENT_DATE"], billRow["ISSUE_DATE"],
                    billRow["ORIGINAL_PAY_DEADLINE_DATE"], billRow["ACTUAL_PAY_DEADLINE_DATE"],
                    billRow["PROJECT_FULFILLMENT_DATE"],
                    billRow["NET_SUM"], billRow["GROSS_SUM"],
                    billRow["TAX_PERCENT"], billRow["TAX_SUM"],
                    billRow["BANK_ACCOUNT_ID"], 
                    billRow["CURRENCY"], billRow["REMARK"] );                

                    DataPool.Instance.AddFinancialBillTitle(billRow["BILL_TITLE"].ToString());

            }
            catch (System.Exception error)
            {
                throw new Exception( Log.Instance.GetClientMessage("Core-10000011") 
                                     + " '" + billRow["BILL_TITLE"].ToString() 
                                     + "' - '" + billRow["BILL_GENERATED_SERIAL_NUMBER"].ToString() 
                                     + "': " + ErrorForm.FormatMessage(error) + "\r\n" );
            }
        }

        protected override void DeleteDataRow(string tableName, DataRow billRow)
        {
            try
            {
                // A deleted DataRow gives no Current values, so the ID and the message fields are
                // read from the Original version.
                DataLayer.Instance.DeleteBill(billRow["BILL_ID", DataRowVersion.Original]);                    
            }
            catch (System.Exception error)
            {
                throw new Exception( Log.Instance.GetClientMessage("Core-10000010") 
                                     + " '" + billRow["BILL_TITLE" , DataRowVersion.Original].ToString() 
                                     + "' - '" + billRow["BILL_GENERATED_SERIAL_NUMBER", DataRowVersion.Original].ToString()  
                                     + "': " + ErrorForm.FormatMessage(error) + "\r\n" );
            }
        }

        /// <summary>
        /// After the base class accepts the table's changes,
        /// DataLayer.Instance.P_SYNCRONIZE_NATURAL_BILLS is called, once for each table passed in.
        /// </summary>
        protected override void SaveDataSetAcceptTableChanges(string tableName)
        {
            base.SaveDataSetAcceptTableChanges(tableName);
            DataLayer.Instance.P_SYNCRONIZE_NATURAL_BILLS();
        }
    }
}
