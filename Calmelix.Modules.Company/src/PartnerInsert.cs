/*
 * Provides a partner window that opens straight on the single-record view, either to create a new
 * partner or to edit existing partners found by name. The Constructor removes the filter and list
 * tabs, turns off automatic requery, creates a temporary filter and stores it in fF. It then
 * either starts a new record or loads the partners whose PARTNER_NAME matches. Once fF is set,
 * GetCurrentFilter limits every query to the partner and company IDs collected in PartnerIO's
 * insertedNewIDs and insertedNewIDs4Company, so a requery returns only those rows.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Calmelix.Core;

namespace Calmelix.Modules.Company
{
    public class PartnerInsert : PartnerManager
    {

        #region Fields
        /// <summary>
        /// Holds the temporary filter made in Constructor. While it is null, GetCurrentFilter
        /// behaves exactly like the base method.
        /// </summary>
        PartnerFilter fF;
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Constructor
        /// <summary>
        /// Any exception during construction is logged only when MainForm.Instance exists;
        /// otherwise it is dropped and the form stays partly set up.
        /// </summary>
        public PartnerInsert()
        {
            try
            {
                InitializeComponent();
                Constructor(null);
            }
            catch (Exception ex)
            {
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(ex);
                }
                return;
            }
        }
        /// <summary>
        /// A non-null name opens the existing partners with exactly that name, or a new record
        /// prefilled with it when none match.
        /// </summary>
        public PartnerInsert(string customerPartnerName)
        {
            try
            {
                InitializeComponent();
                Constructor(customerPartnerName);
            }
            catch (Exception ex)
            {
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(ex);
                }
                return;
            }
        }

        void Constructor(string customerPartnerName)
        {
            try
            {
                #region init
                // With RequeryOnLoad false, OnTabBaseLoad does not invoke Requery, so the record
                // prepared below is not replaced when the form loads.
                base.RequeryOnSelectedIndexChanged = false;
                base.RequeryOnLoad = false;
                this.RemoveTab("filter");
                this.RemoveTab("list");
                this.ComboBoxFilter_Visible = false;
                this.Name = "PartnerManager";
                this.SetClientUIProperties("PartnerInsert", false);
                if (customerPartnerName == null)
                {
                    view.Text = Log.Instance.GetClientMessage("New Partner");
                    this.Text = Log.Instance.GetClientMessage("New Partner");

                    NewFilter(this, new System.EventArgs());
                    // fF is still null at this point, so GetCurrentFilter returns the new base
                    // filter without adding the ID list conditions.
                    this.fF = (PartnerFilter)GetCurrentFilter();
                    this.fF.Temporary = true;
                    this.fF.FilterName = "Temporary filter for new partners";

                    ((PartnerIO)io).insertedNewIDs4Company.Add(0);
                    // At this point the COMPANY_ID list holds only 0, and insertedNewIDs gets no
                    // entries on this path.
                    this.fF.MatchLabels();
                    NewRecord(this, System.EventArgs.Empty);
                }
                else
                {
                    NewFilter(this, new System.EventArgs());
                    this.fF = (PartnerFilter)GetCurrentFilter();
                    this.fF.Temporary = true;
                    this.fF.FilterName = "Temporary filter for new partners";

                    DataTable dt = DataPool.Instance.Partners.Tables[0];
                    // Single quotes are doubled for the DataTable.Select expression, for example
                    // O'Neil becomes PARTNER_NAME = 'O''Neil'.
                    DataRow[] earlierPartners = dt.Select("PARTNER_NAME = '" + customerPartnerName.Replace("'", "''") + "'");
                    // Each matching row adds its PARTNER_ID (used as both key and value) and its
                    // COMPANY_ID. GetCurrentFilter later turns these two collections into list
                    // conditions.
                    foreach (DataRow earlierPartner in earlierPartners)
                    {
                        ((PartnerIO)io).insertedNewIDs.Add(Convert.ToInt32(earlierPartner["PARTNER_ID"]), Convert.ToInt32(earlierPartner["PARTNER_ID"]));
                        ((PartnerIO)io).insertedNewIDs4Company.Add(Convert.ToInt32(earlierPartner["COMPANY_ID"]));
                    }
                    // An empty company list here means no cached partner had that name, so the
                    // code falls back to the new-record path and keeps the name.
                    if (((PartnerIO)io).insertedNewIDs4Company.Count == 0)
                    {
                        view.Text = Log.Instance.GetClientMessage("New Partner");
                        this.Text = Log.Instance.GetClientMessage("New Partner");

                        ((PartnerIO)io).insertedNewIDs4Company.Add(0);
                        this.fF.MatchLabels();
                        NewRecord(this, System.EventArgs.Empty);
                        // These assignments must follow NewRecord, which creates the row that
                        // CurrentRow refers to.
                        this.theView.CurrentRow["PARTNER_NAME"] = customerPartnerName;
                        this.theView.CurrentRow["NAME_ON_BILLS"] = customerPartnerName;
                    }
                    else
                    {
                        view.Text = Log.Instance.GetClientMessage("Edit Partner");
                        this.Text = Log.Instance.GetClientMessage("Edit Partner");
                        this.fF.MatchLabels();
                        // PartnerManager.LoadDataSet stores GetCurrentFilter's result on the
                        // partners table before loading, so only the matched IDs are fetched.
                        this.LoadDataSet(this, System.EventArgs.Empty);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(ex);
                }
                return;
            }
        }

        #endregion
        public override Filter GetCurrentFilter()
        {
            Filter filter = base.GetCurrentFilter();
            if (this.fF != null)
            {
                // The base filter must still be the temporary one; any other current filter makes
                // this method throw.
                if (this.fF != filter)
                    throw new NotSupportedException();

                // The hashtable values give the partner IDs. The same list is passed as both
                // arguments of each list condition, and labels are matched again afterward.
                System.Collections.ArrayList insertedPartnerIds = DataLayer.GetHashTableValues(((PartnerIO)io).insertedNewIDs);
                filter.SetListCondition("PARTNER_ID", insertedPartnerIds, insertedPartnerIds, "N");
                filter.SetListCondition("COMPANY_ID", ((PartnerIO)io).insertedNewIDs4Company, ((PartnerIO)io).insertedNewIDs4Company, "N");
                filter.MatchLabels();
            }

            return filter;
        }


        /// <summary>
        /// Disables the New, Copy and Requery tools and all four navigation tools, and hides the
        /// no-data label, leaving just the current record editable.
        /// </summary>
        public void HideNewTool()
        {
            //theView
            base.DisableControl(Calmelix.Core.TabBase.MethodType.New);
            base.DisableControl(Calmelix.Core.TabBase.MethodType.Copy);
            base.DisableControl(Calmelix.Core.TabBase.MethodType.Requery);
            //theList
            this.labelNoDataInfo.Visible = false;
            //all
            base.DisableControl(Calmelix.Core.TabBase.MethodType.MoveFirst);
            base.DisableControl(Calmelix.Core.TabBase.MethodType.MoveLast);
            base.DisableControl(Calmelix.Core.TabBase.MethodType.MoveNext);
            base.DisableControl(Calmelix.Core.TabBase.MethodType.MovePrev);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
