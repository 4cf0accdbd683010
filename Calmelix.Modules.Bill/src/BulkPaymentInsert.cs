/*
 * Sets up a form for entering a new bulk payment on top of BulkPaymentView. Constructor turns off
 * automatic requeries and drops the PARTNER_ID extended property of the group payments table. It
 * then builds a temporary AccountFilter limited to every company in DataPool's company table,
 * opens one new payment and optionally prefills its direction and partner. GetCurrentFilter reuses
 * that filter, held in aF, and narrows it to the bill IDs the BulkPaymentIO has recorded as
 * inserted, so Constructor must have run first.
 */
namespace Calmelix.Modules.Bill
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;

    using Calmelix.Core;

     #endregion

    public class BulkPaymentInsert : BulkPaymentView
    {
        #region  Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Created once in Constructor, then updated and returned by each GetCurrentFilter call.
        /// </summary>
        private Calmelix.Core.AccountFilter aF;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose and only if present;
            // the base class is disposed either way.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Form Designer support.
        /// Do not change the contents of this method in the code editor.
        /// </summary>
        private void InitializeComponent()
        {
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
            this.view.Text = "New Payment";
            this.view.UseVisualStyleBackColor = true;
            // 
            // buttonRestore
            // 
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
            // 
            // toolTipCSForm
            // 
            this.toolTipCSForm.SetToolTip(this.linkLabelBubbleDismiss, "I understand what this bubble is about.\r\n\r\nDo not show this bubble again.");
            this.toolTipCSForm.SetToolTip(this.linkLabelBubbleOK, "Hide this bubble now.\r\nIt will show up again when it is relevant.");
            this.toolTipCSForm.SetToolTip(this.linkLabelBubbleNext, "Show me more bubble explaining this form.");
            this.toolTipCSForm.SetToolTip(this.linkLabelDisable, "Disable Bubble Help system.\r\n\r\nIt may be reenabled in Tools.");
            // 
            // BulkPaymentInsert
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = false;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Name = "BulkPaymentInsert";
            this.Text = "New Payment";
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.view.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Prefill values for the new payment's row; String.Empty leaves that column untouched.
        /// </summary>
        private String newBillDirection = String.Empty;
        private String newPartner = String.Empty;

        /// <summary>
        /// Without prefills; this constructor has no try block of its own, so an exception from
        /// InitializeComponent reaches the caller.
        /// </summary>
        public BulkPaymentInsert()
        {
            InitializeComponent();
            Constructor();
        }
        /// <summary>
        /// The direction is stored before Constructor reads it; any failure is logged only if
        /// MainForm.Instance is set.
        /// </summary>
        public BulkPaymentInsert(object _newBillDirection)
        {
            try
            {
                newBillDirection = (string)_newBillDirection;
                InitializeComponent();
                Constructor();
            }
            catch (Exception exc)
            {
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(exc);
                }
            }
        }

        public BulkPaymentInsert(object _newBillDirection, object _newPartner)
        {
            try
            {
                newBillDirection = (string)_newBillDirection;
                newPartner = (string)_newPartner;
                InitializeComponent();
                Constructor();
            }
            catch (Exception exc)
            {
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(exc);
                }
            }
        }

        private void Constructor()
        {
            try
            {
                this.RequeryOnSelectedIndexChanged = false;
                this.RequeryOnLoad = false;
                // Hashtable.Remove does nothing when the key is absent, so this line does not
                // throw when PARTNER_ID was never set.
                this.io.dataset.Tables["group payments"].ExtendedProperties.Remove("PARTNER_ID"); // lásd: group payments / read

                DisableControl("view", Core.TabBase.MethodType.CurrencyChanged);
                DisableControl("list", Core.TabBase.MethodType.CurrencyChanged);

                // Specifies label-behavior on the form
                this.AddOnHover(this.Controls);

                this.aF = (AccountFilter)Filter.New("ACCOUNT_FILTER", false);
                this.aF.FilterName = "Temporary filter for payments on the 'New Payment' form";
                this.aF.Temporary = true;
                this.aF.ProjectHierarchyMethod = (int)ProjectHierarchyMethods.Hierarchy;
                // Each row of the first company table adds its COMPANY_ID; for example rows for
                // companies 1, 2 and 3 give {1, 2, 3}, and an empty table gives an empty list.
                ArrayList empIDs = new ArrayList();
                foreach (DataRow dr in DataPool.Instance.Companies.Tables[0].Rows)
                {
                    empIDs.Add(dr["COMPANY_ID"]);
                }
                this.aF.SetListCondition("COMPANY_ID", empIDs, empIDs, "N");
                this.aF.MatchLabels();

                NewPayment(this, EventArgs.Empty);

                // Enable non-standard use of BulkPaymentInsert    
                bool modified = false;            
                // CurrentRow is the payment NewPayment just created; Position_Changed runs only
                // when at least one prefill was written.
                if (newBillDirection != String.Empty)
                {
                    this.csBulkPaymentView.CurrentRow["BILL_DIRECTION"] = newBillDirection;
                    modified = true;
                }
                if (newPartner != String.Empty)
                {
                    this.csBulkPaymentView.CurrentRow["CUSTOMER_PARTNER_NAME"] = newPartner;
                    modified = true;
                }
                if (modified)
                {
                    // Update the view based on values we just changed.
                    this.csBulkPaymentView.Position_Changed(this, EventArgs.Empty);
                }
                // Called last so that aF and the new payment exist before the selection handling
                // runs.
                OnSelectedIndexChanged();
            }
            catch (Exception exc)
            {
                if (MainForm.Instance != null) { Log.Instance.HandleException(exc); }
            }
        }

        public override Filter GetCurrentFilter()
        {
            // Always filter finanicalbills inserted by calls to Save*Data*Set()
            ArrayList t_idAL = DataLayer.GetHashTableValues(((BulkPaymentIO)this.io).insertedNewIDs);
            // For example, with saved IDs 15 and 16 the condition becomes BILL_ID in {15, 16, 0},
            // and with no saves it is just {0}.
            t_idAL.Add(0); // this is the only ID that none of the inserted new payments can ever have, so now it is safe to rely on NO_RESULTS
            this.aF.SetListCondition("BILL_ID", t_idAL, t_idAL, "N");
            this.aF.MatchLabels();
            return this.aF;
        }
    } // BulkPaymentInsert
} // Calmelix.Modules.Bill
