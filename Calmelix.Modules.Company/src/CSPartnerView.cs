/*
 * A WinForms panel that shows and edits one partner row from the master DataView. Text boxes reach
 * the row through BindingMap entries, while the two project selectors and a nested contact grid
 * are synced by hand. Setting DataView builds an empty "contacts" table from the CONTACTS client
 * info and gives its default view to the contact control, and each position change reloads
 * contacts and hides the panel when the view has no rows. The bottom buttons first finish editing
 * and save the current master row, asking the user first if it is modified. They then open the
 * invoice list or a new-invoice form as a modal dialog from the parent tab.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Company
{

    /// <summary>
    /// A View fül alatti panel, amin a Partner adatai láthatók.
    /// </summary>
    public class CSPartnerView : CSViewBase
    {
        #region Vizuális elemek

        /// <summary>
        /// Hidden in InitializeComponent; its click handler casts parentTabBase to PartnerManager,
        /// so the cast throws under any other parent tab.
        /// </summary>
        public Button buttonPartnerToBill;
        private System.ComponentModel.IContainer components;
        public Panel panelTopButtons;
        private GroupBox groupboxPartnerData;

        private Panel panelPartner;
        private TextBox textboxRemark;
        private Label labelRemark;
        private TextBox textboxBankAccountNumber;
        private Label labelBankAccountNumber;
        private TextBox textboxTaxNumber;
        private Label labelTaxNumber;
        private TextBox textboxNameOnBills;
        private Label labelCompanyName;
        private TextBox textboxCompanyName;
        private Button buttonHomepage2;
        private Label labelAddress;
        private Button buttonHomepage1;
        private TextBox textboxAddress;
        private Label labelHomepage2;
        private Label labelZipCode;
        private TextBox textboxZipCode;
        private Label labelCountry;
        private Label labelHomepage1;
        private TextBox textboxHomepage2;
        private Label labelCity;
        private TextBox textboxCountry;
        private TextBox textboxHomepage1;
        private TextBox textboxCity;
        private Label labelNameOnBills;
        private Label labelNamePCB;
        private TextBox textboxNamePCB;
        public Button buttonAllInvoices;
        public Button buttonUnpaidInvoices;
        private CSComboProjectSelector csComboProjectReceivable;
        private Label labelPayable;
        private CSComboProjectSelector csComboProjectPayable;
        private Label labelReceivable;
        public System.Windows.Forms.Button buttonNewReceivedInvoice;
        public System.Windows.Forms.Button buttonNewIssuedInvoice;
        private System.Windows.Forms.ToolTip toolTipPartnerView;
        private Calmelix.Modules.Company.Controls.CSContactView contactView;

        /// <summary>
        /// The getter reads only buttonNewIssuedInvoice, and WinForms Visible reads false while any
        /// parent is hidden, so it can return false right after being set to true.
        /// </summary>
        [DefaultValue(true)]
        public bool HasNewInvoiceButtons
        {
            get { return buttonNewIssuedInvoice.Visible; }
            set
            {
                buttonNewIssuedInvoice.Visible = value;
                buttonNewReceivedInvoice.Visible = value;
            }
        }

        /// <summary>
        /// Same pattern as HasNewInvoiceButtons: the getter follows buttonAllInvoices alone, and
        /// the setter switches both list buttons.
        /// </summary>
        [DefaultValue(true)]
        public bool HasInvoiceListButtons
        {
            get { return buttonAllInvoices.Visible; }
            set
            {
                buttonAllInvoices.Visible = value;
                buttonUnpaidInvoices.Visible = value;
            }
        }



        #endregion

        #region Eseménykezelők a Refreshhez

        //=================================================================================

        private void buttonHomepage1_Click(object sender, System.EventArgs e)
        {
            try
            {
                string s = textboxHomepage1.Text;
                s = s.TrimEnd(' ');
                s = s.TrimStart(' ');
                if (s.IndexOf("http:") != 0 && s.IndexOf("https:") != 0) Process.Start("http://" + s);
                else Process.Start(s);
            }
            catch (Exception ex) { Log.Instance.HandleException(ex); }
        }

        //=================================================================================

        private void buttonHomepage2_Click(object sender, System.EventArgs e)
        {
            // Same launch logic as buttonHomepage1_Click, applied to the second homepage box.
            try
            {
                string s = textboxHomepage2.Text;
                s = s.TrimEnd(' ');
                s = s.TrimStart(' ');
                if (s.IndexOf("http:") != 0 && s.IndexOf("https:") != 0) Process.Start("http://" + s);
                else Process.Start(s);
            }
            catch (Exception ex) { Log.Instance.HandleException(ex); }
        }

        private void textboxHomepage1_TextChanged(object sender, System.EventArgs e)
        {
            // Runs on every Text change, whether typed or set by code; the button starts disabled,
            // and text of only spaces still enables it.
            buttonHomepage1.Enabled = textboxHomepage1.Text.Length != 0;
        }

        private void textboxHomepage2_TextChanged(object sender, System.EventArgs e)
        {
            buttonHomepage2.Enabled = textboxHomepage2.Text.Length != 0;
        }

        #endregion

        #region Felüldefiniálandó ős virtuális metódusok

        /// <summary>
        /// A megjelenítendő mestertábla DataView-ja.
        /// ViewBase felüldefiniálása
        /// </summary>
        public override DataView DataView
        {
            // Returns the protected dataview field, not base.DataView; OnPosition_Changed reads
            // the same field.
            get { return dataview; }
            set
            {
                // The base setter runs before the contact table is built, so the master view is in
                // place before contactView gets its view.
                base.DataView = value;


                // Contacts are loaded only on request because of possible rowFilter confusion
                if (value != null)
                {
                    // The CONTACTS entry supplies the select list and data source text used for
                    // the contact schema query.
                    ClientInfo clientInfo = ClientInfos.Instance.ClientInfoCollection["CONTACTS"];

                    // Requires value.Table to belong to a DataSet, and DataTableCollection.Add
                    // throws if a "contacts" table already exists there, so this runs once per
                    // DataSet.
                    DataTable contacts = value.Table.DataSet.Tables.Add("contacts");
                    // This overwrites the shared adapter's SelectCommand text. FillSchema loads
                    // only columns and keys, with no rows; rows come later through
                    // contactView.LoadContacts.
                    DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + " " + clientInfo.DataSource;
                    DataLayer.Instance.DataAdapter.FillSchema(contacts, SchemaType.Source);

                    contacts.DefaultView.Sort = "CONTACT_ID";
                    // Lets the table accept rows whose CONTACT_NAME is null, overriding what
                    // FillSchema read from the source.
                    contacts.Columns["CONTACT_NAME"].AllowDBNull = true;

                    // A single-column key on CONTACT_ID makes Rows.Find work and rejects two rows
                    // with the same ID.
                    contacts.PrimaryKey = new System.Data.DataColumn[] 
                { 
                    contacts.Columns["CONTACT_ID"] 
                };


                    contactView.DataView = contacts.DefaultView;
                }
            }
        }

        /// <summary>
        /// A szülő TabBase-t jelenti.
        /// ViewBase felüldefiniálása
        /// </summary>
        public override TabBase ParentTabBase
        {
            get { return parentTabBase; }
            set
            {
                // Forwarded so the contact control acts on the same parent tab as this view.
                parentTabBase = value;
                contactView.ParentTabBase = value;
            }
        }

        #endregion


        #region Konstruktor, destruktor

        public CSPartnerView()
        {
            try
            {
                InitializeComponent();

                // Set after InitializeComponent because contactView is created there.
                contactView.parentViewBase = this;

                // Adatkötések
                bindings.Add(new BindingMap(textboxRemark, "Text", "REMARK"));
                // Each entry maps a control's Text to a column of the current row. The project
                // selectors are absent here and are copied in OnManualBinding_DataToControl and
                // written back by their ProjectIDChanged handlers.
                bindings.Add(new BindingMap(textboxBankAccountNumber, "Text", "BANK_ACCOUNT_NUMBER"));
                bindings.Add(new BindingMap(textboxTaxNumber, "Text", "TAX_NUMBER"));
                bindings.Add(new BindingMap(textboxNameOnBills, "Text", "NAME_ON_BILLS"));
                bindings.Add(new BindingMap(textboxCompanyName, "Text", "PARTNER_NAME"));
                bindings.Add(new BindingMap(textboxAddress, "Text", "ADDRESS"));
                bindings.Add(new BindingMap(textboxZipCode, "Text", "ZIP_CODE"));
                bindings.Add(new BindingMap(textboxHomepage2, "Text", "HOMEPAGE2"));
                bindings.Add(new BindingMap(textboxCountry, "Text", "COUNTRY"));
                bindings.Add(new BindingMap(textboxHomepage1, "Text", "HOMEPAGE1"));
                bindings.Add(new BindingMap(textboxCity, "Text", "CITY"));
                bindings.Add(new BindingMap(textboxNamePCB, "Text", "NAME_PCB"));

                AddLostFocus(Controls);

                // Hibaszinezés
                this.EnableErrorControlColoring();
            }

            catch (System.Exception e)
            {
                // Exceptions are logged only while MainForm.Instance exists; otherwise they are
                // swallowed and the control may be left partly built.
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(e);
                }
            }
        }

        #endregion

        protected override void ResetErrorColor(System.Windows.Forms.Control c)
        {
            // Restores the pale yellow (255, 255, 128) these two boxes get in InitializeComponent,
            // so clearing error coloring does not switch them to the base color.
            if (c == textboxCompanyName || c == textboxNameOnBills)
            {
                c.BackColor = Color.FromArgb(255, 255, 128);
            }
            else base.ResetErrorColor(c);
        }

        protected override void OnManualBinding_DataToControl(object sender, EventArgs e)
        {
            // The base call refreshes the bound fields first; the selectors then take the raw
            // column values, which may be DBNull.
            base.OnManualBinding_DataToControl(sender, e);

            if (CurrentRow != null)
            {
                csComboProjectReceivable.ProjectID = CurrentRow["RECEIVABLE_PROJECT_ID"];
                csComboProjectPayable.ProjectID = CurrentRow["PAYABLE_PROJECT_ID"];
            }

        }

        protected override void InitializeNewRow(DataRow newRow)
        {
            // Default values for a new partner row come from PartnerManager, not from this view.
            PartnerManager.InitializeNewPartnerRow(newRow);

        }

        private void SavePartners()
        {
            // Calls Save on the parent's tab looked up by the name "view".
            this.parentTabBase.InvokeMethod(parentTabBase.Tabs("view"), TabBase.MethodType.Save);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region FinishEditing

        public override void FinishEditing()
        {

            // Master edits are committed before the contact grid's, so a save that follows sees
            // both.
            base.FinishEditing();
            contactView.FinishEditing();
        }


        #endregion

        protected override void OnPosition_Changed(object sender, System.EventArgs e)
        {
            // Contacts reload even when the view is empty. An empty view then hides the whole
            // panel, and any row brings it back.
            contactView.LoadContacts();
            if (this.dataview.Count == 0)
            {
                Visible = false;
            }
            else
            {
                Visible = true;
            }
            
        }



        /// <summary>
        /// Builds a bottom button bar with the invoice buttons docked left and the select button
        /// docked right, plus a filling group box holding the partner fields and the contact
        /// control. All event handlers used in this class are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSPartnerView));
            this.panelTopButtons = new System.Windows.Forms.Panel();
            this.buttonAllInvoices = new System.Windows.Forms.Button();
            this.buttonUnpaidInvoices = new System.Windows.Forms.Button();
            this.buttonNewReceivedInvoice = new System.Windows.Forms.Button();
            this.buttonNewIssuedInvoice = new System.Windows.Forms.Button();
            this.buttonPartnerToBill = new System.Windows.Forms.Button();
            this.groupboxPartnerData = new System.Windows.Forms.GroupBox();
            this.panelPartner = new System.Windows.Forms.Panel();
            this.labelPayable = new System.Windows.Forms.Label();
            this.csComboProjectPayable = new Calmelix.Core.Controls.CSComboProjectSelector();
            this.labelReceivable = new System.Windows.Forms.Label();
            this.csComboProjectReceivable = new Calmelix.Core.Controls.CSComboProjectSelector();
            this.contactView = new Calmelix.Modules.Company.Controls.CSContactView();
            this.textboxRemark = new System.Windows.Forms.TextBox();
            this.labelRemark = new System.Windows.Forms.Label();
            this.textboxBankAccountNumber = new System.Windows.Forms.TextBox();
            this.labelBankAccountNumber = new System.Windows.Forms.Label();
            this.textboxTaxNumber = new System.Windows.Forms.TextBox();
            this.labelTaxNumber = new System.Windows.Forms.Label();
            this.textboxNameOnBills = new System.Windows.Forms.TextBox();
            this.labelCompanyName = new System.Windows.Forms.Label();
            this.textboxCompanyName = new System.Windows.Forms.TextBox();
            this.buttonHomepage2 = new System.Windows.Forms.Button();
            this.labelAddress = new System.Windows.Forms.Label();
            this.buttonHomepage1 = new System.Windows.Forms.Button();
            this.textboxAddress = new System.Windows.Forms.TextBox();
            this.labelHomepage2 = new System.Windows.Forms.Label();
            this.labelZipCode = new System.Windows.Forms.Label();
            this.textboxZipCode = new System.Windows.Forms.TextBox();
            this.labelCountry = new System.Windows.Forms.Label();
            this.labelHomepage1 = new System.Windows.Forms.Label();
            this.textboxHomepage2 = new System.Windows.Forms.TextBox();
            this.labelCity = new System.Windows.Forms.Label();
            this.textboxCountry = new System.Windows.Forms.TextBox();
            this.textboxHomepage1 = new System.Windows.Forms.TextBox();
            this.textboxCity = new System.Windows.Forms.TextBox();
            this.labelNameOnBills = new System.Windows.Forms.Label();
            this.labelNamePCB = new System.Windows.Forms.Label();
            this.textboxNamePCB = new System.Windows.Forms.TextBox();
            this.toolTipPartnerView = new System.Windows.Forms.ToolTip(this.components);
            this.panelTopButtons.SuspendLayout();
            this.groupboxPartnerData.SuspendLayout();
            this.panelPartner.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTopButtons
            // 
            this.panelTopButtons.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelTopButtons.Controls.Add(this.buttonAllInvoices);
            this.panelTopButtons.Controls.Add(this.buttonUnpaidInvoices);
            this.panelTopButtons.Controls.Add(this.buttonNewReceivedInvoice);
            this.panelTopButtons.Controls.Add(this.buttonNewIssuedInvoice);
            this.panelTopButtons.Controls.Add(this.buttonPartnerToBill);
            this.panelTopButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelTopButtons.Location = new System.Drawing.Point(0, 552);
            this.panelTopButtons.Name = "panelTopButtons";
            this.panelTopButtons.Size = new System.Drawing.Size(816, 32);
            this.panelTopButtons.TabIndex = 1;
            // 
            // buttonAllInvoices
            // 
            this.buttonAllInvoices.BackColor = System.Drawing.SystemColors.Control;
            this.buttonAllInvoices.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonAllInvoices.Image = global::Calmelix.Modules.Company.Properties.Resources.list32;
            this.buttonAllInvoices.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAllInvoices.Location = new System.Drawing.Point(451, 0);
            this.buttonAllInvoices.Name = "buttonAllInvoices";
            this.buttonAllInvoices.Size = new System.Drawing.Size(145, 32);
            this.buttonAllInvoices.TabIndex = 28;
            this.buttonAllInvoices.Text = "List All Invoices";
            this.buttonAllInvoices.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAllInvoices.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTipPartnerView.SetToolTip(this.buttonAllInvoices, "Open \'Invoice List\' displaying all invoices issued to or received from this Partne" +
        "r.");
            this.buttonAllInvoices.UseVisualStyleBackColor = true;
            this.buttonAllInvoices.Click += new System.EventHandler(this.buttonAllInvoices_Click);
            // 
            // buttonUnpaidInvoices
            // 
            this.buttonUnpaidInvoices.BackColor = System.Drawing.SystemColors.Control;
            this.buttonUnpaidInvoices.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonUnpaidInvoices.Image = global::Calmelix.Modules.Company.Properties.Resources.list32;
            this.buttonUnpaidInvoices.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonUnpaidInvoices.Location = new System.Drawing.Point(306, 0);
            this.buttonUnpaidInvoices.Name = "buttonUnpaidInvoices";
            this.buttonUnpaidInvoices.Size = new System.Drawing.Size(145, 32);
            this.buttonUnpaidInvoices.TabIndex = 29;
            this.buttonUnpaidInvoices.Text = "List Unpaid Invoices";
            this.buttonUnpaidInvoices.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonUnpaidInvoices.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTipPartnerView.SetToolTip(this.buttonUnpaidInvoices, "Open \'Invoice List\' displaying unpaid invoices issued to or received from this Pa" +
        "rtner.");
            this.buttonUnpaidInvoices.UseVisualStyleBackColor = true;
            this.buttonUnpaidInvoices.Click += new System.EventHandler(this.buttonUnpaidInvoices_Click);
            // 
            // buttonNewReceivedInvoice
            // 
            this.buttonNewReceivedInvoice.BackColor = System.Drawing.SystemColors.Control;
            this.buttonNewReceivedInvoice.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonNewReceivedInvoice.Image = global::Calmelix.Modules.Company.Properties.Resources.invoice_icon32;
            this.buttonNewReceivedInvoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonNewReceivedInvoice.Location = new System.Drawing.Point(145, 0);
            this.buttonNewReceivedInvoice.Name = "buttonNewReceivedInvoice";
            this.buttonNewReceivedInvoice.Size = new System.Drawing.Size(161, 32);
            this.buttonNewReceivedInvoice.TabIndex = 31;
            this.buttonNewReceivedInvoice.Text = "New Received Invoice";
            this.buttonNewReceivedInvoice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonNewReceivedInvoice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTipPartnerView.SetToolTip(this.buttonNewReceivedInvoice, "Enter new received invoice from this partner. ");
            this.buttonNewReceivedInvoice.UseVisualStyleBackColor = true;
            this.buttonNewReceivedInvoice.Click += new System.EventHandler(this.buttonNewInvoice_Click);
            // 
            // buttonNewIssuedInvoice
            // 
            this.buttonNewIssuedInvoice.BackColor = System.Drawing.SystemColors.Control;
            this.buttonNewIssuedInvoice.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonNewIssuedInvoice.Image = global::Calmelix.Modules.Company.Properties.Resources.invoice_icon32;
            this.buttonNewIssuedInvoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonNewIssuedInvoice.Location = new System.Drawing.Point(0, 0);
            this.buttonNewIssuedInvoice.Name = "buttonNewIssuedInvoice";
            this.buttonNewIssuedInvoice.Size = new System.Drawing.Size(145, 32);
            this.buttonNewIssuedInvoice.TabIndex = 30;
            this.buttonNewIssuedInvoice.Text = "Issue New Invoice";
            this.buttonNewIssuedInvoice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonNewIssuedInvoice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTipPartnerView.SetToolTip(this.buttonNewIssuedInvoice, "Issue New Invoice to this Partner.");
            this.buttonNewIssuedInvoice.UseVisualStyleBackColor = true;
            this.buttonNewIssuedInvoice.Click += new System.EventHandler(this.buttonNewInvoice_Click);
            // 
            // buttonPartnerToBill
            // 
            this.buttonPartnerToBill.BackColor = System.Drawing.SystemColors.Control;
            this.buttonPartnerToBill.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonPartnerToBill.Image = global::Calmelix.Modules.Company.Properties.Resources.invoice_icon32;
            this.buttonPartnerToBill.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPartnerToBill.Location = new System.Drawing.Point(675, 0);
            this.buttonPartnerToBill.Name = "buttonPartnerToBill";
            this.buttonPartnerToBill.Size = new System.Drawing.Size(141, 32);
            this.buttonPartnerToBill.TabIndex = 27;
            this.buttonPartnerToBill.Text = "Ment és Kiválaszt";
            this.buttonPartnerToBill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPartnerToBill.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTipPartnerView.SetToolTip(this.buttonPartnerToBill, "Save changes and select this partner.");
            this.buttonPartnerToBill.UseVisualStyleBackColor = true;
            this.buttonPartnerToBill.Visible = false;
            this.buttonPartnerToBill.Click += new System.EventHandler(this.buttonPartnerToBill_Click);
            // 
            // groupboxPartnerData
            // 
            this.groupboxPartnerData.BackColor = System.Drawing.Color.Transparent;
            this.groupboxPartnerData.Controls.Add(this.panelPartner);
            this.groupboxPartnerData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupboxPartnerData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.groupboxPartnerData.Location = new System.Drawing.Point(0, 0);
            this.groupboxPartnerData.Name = "groupboxPartnerData";
            this.groupboxPartnerData.Size = new System.Drawing.Size(816, 552);
            this.groupboxPartnerData.TabIndex = 33;
            this.groupboxPartnerData.TabStop = false;
            this.groupboxPartnerData.Text = "Partner adatai";
            // 
            // panelPartner
            // 
            this.panelPartner.Controls.Add(this.labelPayable);
            this.panelPartner.Controls.Add(this.csComboProjectPayable);
            this.panelPartner.Controls.Add(this.labelReceivable);
            this.panelPartner.Controls.Add(this.csComboProjectReceivable);
            this.panelPartner.Controls.Add(this.contactView);
            this.panelPartner.Controls.Add(this.textboxRemark);
            this.panelPartner.Controls.Add(this.labelRemark);
            this.panelPartner.Controls.Add(this.textboxBankAccountNumber);
            this.panelPartner.Controls.Add(this.labelBankAccountNumber);
            this.panelPartner.Controls.Add(this.textboxTaxNumber);
            this.panelPartner.Controls.Add(this.labelTaxNumber);
            this.panelPartner.Controls.Add(this.textboxNameOnBills);
            this.panelPartner.Controls.Add(this.labelCompanyName);
            this.panelPartner.Controls.Add(this.textboxCompanyName);
            this.panelPartner.Controls.Add(this.buttonHomepage2);
            this.panelPartner.Controls.Add(this.labelAddress);
            this.panelPartner.Controls.Add(this.buttonHomepage1);
            this.panelPartner.Controls.Add(this.textboxAddress);
            this.panelPartner.Controls.Add(this.labelHomepage2);
            this.panelPartner.Controls.Add(this.labelZipCode);
            this.panelPartner.Controls.Add(this.textboxZipCode);
            this.panelPartner.Controls.Add(this.labelCountry);
            this.panelPartner.Controls.Add(this.labelHomepage1);
            this.panelPartner.Controls.Add(this.textboxHomepage2);
            this.panelPartner.Controls.Add(this.labelCity);
            this.panelPartner.Controls.Add(this.textboxCountry);
            this.panelPartner.Controls.Add(this.textboxHomepage1);
            this.panelPartner.Controls.Add(this.textboxCity);
            this.panelPartner.Controls.Add(this.labelNameOnBills);
            this.panelPartner.Controls.Add(this.labelNamePCB);
            this.panelPartner.Controls.Add(this.textboxNamePCB);
            this.panelPartner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPartner.Location = new System.Drawing.Point(3, 16);
            this.panelPartner.Name = "panelPartner";
            this.panelPartner.Size = new System.Drawing.Size(810, 533);
            this.panelPartner.TabIndex = 2;
            // 
            // labelPayable
            // 
            this.labelPayable.BackColor = System.Drawing.Color.Transparent;
            this.labelPayable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelPayable.Location = new System.Drawing.Point(4, 204);
            this.labelPayable.Name = "labelPayable";
            this.labelPayable.Size = new System.Drawing.Size(217, 16);
            this.labelPayable.TabIndex = 31;
            this.labelPayable.Text = "Payable Folder for This Partner";
            // 
            // csComboProjectPayable
            // 
            this.csComboProjectPayable.AddNull = true;
            this.csComboProjectPayable.DisplayedProjectTypes = "RECEIVABLE/PAYABLE";
            this.csComboProjectPayable.Location = new System.Drawing.Point(4, 220);
            this.csComboProjectPayable.Name = "csComboProjectPayable";
            this.csComboProjectPayable.NullText = "Leave it blank to use company\'s default Payable folder ";
            this.csComboProjectPayable.SelectableProjectTypes = "";
            this.csComboProjectPayable.Size = new System.Drawing.Size(344, 21);
            this.csComboProjectPayable.TabIndex = 30;
            this.csComboProjectPayable.ProjectIDChanged += new System.EventHandler(this.csComboProjectPayable_ProjectIDChanged);
            // 
            // labelReceivable
            // 
            this.labelReceivable.BackColor = System.Drawing.Color.Transparent;
            this.labelReceivable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelReceivable.Location = new System.Drawing.Point(4, 164);
            this.labelReceivable.Name = "labelReceivable";
            this.labelReceivable.Size = new System.Drawing.Size(217, 16);
            this.labelReceivable.TabIndex = 29;
            this.labelReceivable.Text = "Receivable Folder for This Partner";
            // 
            // csComboProjectReceivable
            // 
            this.csComboProjectReceivable.AddNull = true;
            this.csComboProjectReceivable.DisplayedProjectTypes = "RECEIVABLE/PAYABLE";
            this.csComboProjectReceivable.Location = new System.Drawing.Point(4, 180);
            this.csComboProjectReceivable.Name = "csComboProjectReceivable";
            this.csComboProjectReceivable.NullText = "Leave it blank to use company\'s default Receivable folder ";
            this.csComboProjectReceivable.SelectableProjectTypes = "";
            this.csComboProjectReceivable.Size = new System.Drawing.Size(344, 21);
            this.csComboProjectReceivable.TabIndex = 28;
            this.toolTipPartnerView.SetToolTip(this.csComboProjectReceivable, resources.GetString("csComboProjectReceivable.ToolTip"));
            this.csComboProjectReceivable.ProjectIDChanged += new System.EventHandler(this.csComboProjectReceivable_ProjectIDChanged);
            // 
            // contactView
            // 
            this.contactView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.contactView.Location = new System.Drawing.Point(2, 346);
            this.contactView.Name = "contactView";
            this.contactView.ParentTabBase = null;
            this.contactView.Size = new System.Drawing.Size(808, 184);
            this.contactView.TabIndex = 27;
            // 
            // textboxRemark
            // 
            this.textboxRemark.AcceptsReturn = true;
            this.textboxRemark.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textboxRemark.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textboxRemark.Location = new System.Drawing.Point(0, 261);
            this.textboxRemark.MaxLength = 2000;
            this.textboxRemark.Multiline = true;
            this.textboxRemark.Name = "textboxRemark";
            this.textboxRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textboxRemark.Size = new System.Drawing.Size(810, 79);
            this.textboxRemark.TabIndex = 14;
            // 
            // labelRemark
            // 
            this.labelRemark.BackColor = System.Drawing.Color.Transparent;
            this.labelRemark.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelRemark.Location = new System.Drawing.Point(4, 244);
            this.labelRemark.Name = "labelRemark";
            this.labelRemark.Size = new System.Drawing.Size(344, 16);
            this.labelRemark.TabIndex = 13;
            this.labelRemark.Text = "Megjegyzés";
            // 
            // textboxBankAccountNumber
            // 
            this.textboxBankAccountNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textboxBankAccountNumber.Location = new System.Drawing.Point(190, 100);
            this.textboxBankAccountNumber.MaxLength = 26;
            this.textboxBankAccountNumber.Name = "textboxBankAccountNumber";
            this.textboxBankAccountNumber.Size = new System.Drawing.Size(158, 20);
            this.textboxBankAccountNumber.TabIndex = 12;
            // 
            // labelBankAccountNumber
            // 
            this.labelBankAccountNumber.BackColor = System.Drawing.Color.Transparent;
            this.labelBankAccountNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelBankAccountNumber.Location = new System.Drawing.Point(190, 84);
            this.labelBankAccountNumber.Name = "labelBankAccountNumber";
            this.labelBankAccountNumber.Size = new System.Drawing.Size(158, 16);
            this.labelBankAccountNumber.TabIndex = 11;
            this.labelBankAccountNumber.Text = "Bankszámlaszám";
            // 
            // textboxTaxNumber
            // 
            this.textboxTaxNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textboxTaxNumber.Location = new System.Drawing.Point(4, 100);
            this.textboxTaxNumber.MaxLength = 13;
            this.textboxTaxNumber.Name = "textboxTaxNumber";
            this.textboxTaxNumber.Size = new System.Drawing.Size(184, 20);
            this.textboxTaxNumber.TabIndex = 10;
            // 
            // labelTaxNumber
            // 
            this.labelTaxNumber.BackColor = System.Drawing.Color.Transparent;
            this.labelTaxNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelTaxNumber.Location = new System.Drawing.Point(4, 84);
            this.labelTaxNumber.Name = "labelTaxNumber";
            this.labelTaxNumber.Size = new System.Drawing.Size(180, 16);
            this.labelTaxNumber.TabIndex = 9;
            this.labelTaxNumber.Text = "Adószám";
            // 
            // textboxNameOnBills
            // 
            this.textboxNameOnBills.AcceptsReturn = true;
            this.textboxNameOnBills.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.textboxNameOnBills.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textboxNameOnBills.Location = new System.Drawing.Point(4, 60);
            this.textboxNameOnBills.MaxLength = 100;
            this.textboxNameOnBills.Multiline = true;
            this.textboxNameOnBills.Name = "textboxNameOnBills";
            this.textboxNameOnBills.Size = new System.Drawing.Size(344, 20);
            this.textboxNameOnBills.TabIndex = 6;
            this.toolTipPartnerView.SetToolTip(this.textboxNameOnBills, "The Full Name of the partner as it appears on invoices.");
            // 
            // labelCompanyName
            // 
            this.labelCompanyName.BackColor = System.Drawing.Color.Transparent;
            this.labelCompanyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelCompanyName.Location = new System.Drawing.Point(4, 4);
            this.labelCompanyName.Name = "labelCompanyName";
            this.labelCompanyName.Size = new System.Drawing.Size(340, 16);
            this.labelCompanyName.TabIndex = 3;
            this.labelCompanyName.Text = "Partner neve";
            // 
            // textboxCompanyName
            // 
            this.textboxCompanyName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.textboxCompanyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textboxCompanyName.Location = new System.Drawing.Point(4, 20);
            this.textboxCompanyName.MaxLength = 50;
            this.textboxCompanyName.Multiline = true;
            this.textboxCompanyName.Name = "textboxCompanyName";
            this.textboxCompanyName.Size = new System.Drawing.Size(344, 20);
            this.textboxCompanyName.TabIndex = 4;
            this.toolTipPartnerView.SetToolTip(this.textboxCompanyName, "A short name or abbreviation of the partner used internally.");
            // 
            // buttonHomepage2
            // 
            this.buttonHomepage2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHomepage2.BackColor = System.Drawing.SystemColors.Control;
            this.buttonHomepage2.Enabled = false;
            this.buttonHomepage2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHomepage2.Image = ((System.Drawing.Image)(resources.GetObject("buttonHomepage2.Image")));
            this.buttonHomepage2.Location = new System.Drawing.Point(746, 216);
            this.buttonHomepage2.Name = "buttonHomepage2";
            this.buttonHomepage2.Size = new System.Drawing.Size(24, 24);
            this.buttonHomepage2.TabIndex = 24;
            this.buttonHomepage2.UseVisualStyleBackColor = true;
            this.buttonHomepage2.Click += new System.EventHandler(this.buttonHomepage2_Click);
            // 
            // labelAddress
            // 
            this.labelAddress.BackColor = System.Drawing.Color.Transparent;
            this.labelAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelAddress.Location = new System.Drawing.Point(360, 84);
            this.labelAddress.Name = "labelAddress";
            this.labelAddress.Size = new System.Drawing.Size(344, 16);
            this.labelAddress.TabIndex = 19;
            this.labelAddress.Text = "Cím";
            // 
            // buttonHomepage1
            // 
            this.buttonHomepage1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHomepage1.BackColor = System.Drawing.SystemColors.Control;
            this.buttonHomepage1.Enabled = false;
            this.buttonHomepage1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHomepage1.Image = ((System.Drawing.Image)(resources.GetObject("buttonHomepage1.Image")));
            this.buttonHomepage1.Location = new System.Drawing.Point(746, 176);
            this.buttonHomepage1.Name = "buttonHomepage1";
            this.buttonHomepage1.Size = new System.Drawing.Size(24, 24);
            this.buttonHomepage1.TabIndex = 21;
            this.buttonHomepage1.UseVisualStyleBackColor = true;
            this.buttonHomepage1.Click += new System.EventHandler(this.buttonHomepage1_Click);
            // 
            // textboxAddress
            // 
            this.textboxAddress.AcceptsReturn = true;
            this.textboxAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textboxAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textboxAddress.Location = new System.Drawing.Point(360, 100);
            this.textboxAddress.MaxLength = 100;
            this.textboxAddress.Multiline = true;
            this.textboxAddress.Name = "textboxAddress";
            this.textboxAddress.Size = new System.Drawing.Size(378, 20);
            this.textboxAddress.TabIndex = 20;
            // 
            // labelHomepage2
            // 
            this.labelHomepage2.BackColor = System.Drawing.Color.Transparent;
            this.labelHomepage2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelHomepage2.Location = new System.Drawing.Point(360, 204);
            this.labelHomepage2.Name = "labelHomepage2";
            this.labelHomepage2.Size = new System.Drawing.Size(68, 15);
            this.labelHomepage2.TabIndex = 25;
            this.labelHomepage2.Text = "Honlap 2";
            // 
            // labelZipCode
            // 
            this.labelZipCode.BackColor = System.Drawing.Color.Transparent;
            this.labelZipCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelZipCode.Location = new System.Drawing.Point(360, 124);
            this.labelZipCode.Name = "labelZipCode";
            this.labelZipCode.Size = new System.Drawing.Size(88, 16);
            this.labelZipCode.TabIndex = 21;
            this.labelZipCode.Text = "Irányítószám";
            // 
            // textboxZipCode
            // 
            this.textboxZipCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textboxZipCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textboxZipCode.Location = new System.Drawing.Point(360, 140);
            this.textboxZipCode.MaxLength = 20;
            this.textboxZipCode.Name = "textboxZipCode";
            this.textboxZipCode.Size = new System.Drawing.Size(154, 20);
            this.textboxZipCode.TabIndex = 22;
            // 
            // labelCountry
            // 
            this.labelCountry.BackColor = System.Drawing.Color.Transparent;
            this.labelCountry.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelCountry.Location = new System.Drawing.Point(360, 4);
            this.labelCountry.Name = "labelCountry";
            this.labelCountry.Size = new System.Drawing.Size(344, 16);
            this.labelCountry.TabIndex = 15;
            this.labelCountry.Text = "Ország";
            // 
            // labelHomepage1
            // 
            this.labelHomepage1.BackColor = System.Drawing.Color.Transparent;
            this.labelHomepage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelHomepage1.Location = new System.Drawing.Point(360, 164);
            this.labelHomepage1.Name = "labelHomepage1";
            this.labelHomepage1.Size = new System.Drawing.Size(64, 16);
            this.labelHomepage1.TabIndex = 23;
            this.labelHomepage1.Text = "Honlap 1";
            // 
            // textboxHomepage2
            // 
            this.textboxHomepage2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textboxHomepage2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textboxHomepage2.Location = new System.Drawing.Point(360, 220);
            this.textboxHomepage2.MaxLength = 100;
            this.textboxHomepage2.Name = "textboxHomepage2";
            this.textboxHomepage2.Size = new System.Drawing.Size(378, 20);
            this.textboxHomepage2.TabIndex = 26;
            this.textboxHomepage2.TextChanged += new System.EventHandler(this.textboxHomepage2_TextChanged);
            // 
            // labelCity
            // 
            this.labelCity.BackColor = System.Drawing.Color.Transparent;
            this.labelCity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelCity.Location = new System.Drawing.Point(360, 44);
            this.labelCity.Name = "labelCity";
            this.labelCity.Size = new System.Drawing.Size(344, 16);
            this.labelCity.TabIndex = 17;
            this.labelCity.Text = "Város";
            // 
            // textboxCountry
            // 
            this.textboxCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textboxCountry.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textboxCountry.Location = new System.Drawing.Point(360, 20);
            this.textboxCountry.MaxLength = 40;
            this.textboxCountry.Name = "textboxCountry";
            this.textboxCountry.Size = new System.Drawing.Size(378, 20);
            this.textboxCountry.TabIndex = 16;
            // 
            // textboxHomepage1
            // 
            this.textboxHomepage1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textboxHomepage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textboxHomepage1.Location = new System.Drawing.Point(360, 180);
            this.textboxHomepage1.MaxLength = 100;
            this.textboxHomepage1.Name = "textboxHomepage1";
            this.textboxHomepage1.Size = new System.Drawing.Size(378, 20);
            this.textboxHomepage1.TabIndex = 24;
            this.textboxHomepage1.TextChanged += new System.EventHandler(this.textboxHomepage1_TextChanged);
            // 
            // textboxCity
            // 
            this.textboxCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textboxCity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textboxCity.Location = new System.Drawing.Point(360, 60);
            this.textboxCity.MaxLength = 40;
            this.textboxCity.Name = "textboxCity";
            this.textboxCity.Size = new System.Drawing.Size(378, 20);
            this.textboxCity.TabIndex = 18;
            // 
            // labelNameOnBills
            // 
            this.labelNameOnBills.BackColor = System.Drawing.Color.Transparent;
            this.labelNameOnBills.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelNameOnBills.Location = new System.Drawing.Point(4, 44);
            this.labelNameOnBills.Name = "labelNameOnBills";
            this.labelNameOnBills.Size = new System.Drawing.Size(340, 16);
            this.labelNameOnBills.TabIndex = 5;
            this.labelNameOnBills.Text = "Partner teljes neve";
            // 
            // labelNamePCB
            // 
            this.labelNamePCB.BackColor = System.Drawing.Color.Transparent;
            this.labelNamePCB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelNamePCB.Location = new System.Drawing.Point(538, 124);
            this.labelNamePCB.Name = "labelNamePCB";
            this.labelNamePCB.Size = new System.Drawing.Size(127, 16);
            this.labelNamePCB.TabIndex = 7;
            this.labelNamePCB.Text = "Partner PC-Banking Neve";
            this.labelNamePCB.Visible = false;
            // 
            // textboxNamePCB
            // 
            this.textboxNamePCB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textboxNamePCB.Location = new System.Drawing.Point(538, 140);
            this.textboxNamePCB.MaxLength = 30;
            this.textboxNamePCB.Name = "textboxNamePCB";
            this.textboxNamePCB.Size = new System.Drawing.Size(127, 20);
            this.textboxNamePCB.TabIndex = 8;
            this.textboxNamePCB.Visible = false;
            // 
            // CSPartnerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.groupboxPartnerData);
            this.Controls.Add(this.panelTopButtons);
            this.Name = "CSPartnerView";
            this.Size = new System.Drawing.Size(816, 584);
            this.panelTopButtons.ResumeLayout(false);
            this.groupboxPartnerData.ResumeLayout(false);
            this.panelPartner.ResumeLayout(false);
            this.panelPartner.PerformLayout();
            this.ResumeLayout(false);

        }
        #region button eseménykezelők

        /// <summary>
        /// Passes the text of the short-name box, not the row, to the PartnerManager parent.
        /// </summary>
        private void buttonPartnerToBill_Click(object sender, System.EventArgs e)
        {
            ((PartnerManager)this.parentTabBase).buttonPartnerToBill_Clicked(this.textboxCompanyName.Text);
        }

        private void buttonAllInvoices_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Pushes pending control edits into the row before its state is checked, otherwise
                // an edit still in a text box would count as unchanged.
                FinishEditing();

                if (CurrentRow != null)
                {
                    // The prompt appears only for a modified row while the remembered answer in
                    // parentTabBase.DgrSave is not OK. Once OK is stored, later clicks skip it,
                    // and only Ignore aborts.
                    if (DataLayer.GetDataRowState(CurrentRow) != DataRowState.Unchanged && parentTabBase.DgrSave != DialogResult.OK)
                    {
                        parentTabBase.DgrSave = Log.Instance.NotifyUser("Pending modifications must be saved before opening 'Invoice List' form. Continue?", "Save, don't ask", "Save", "Cancel");
                        if (parentTabBase.DgrSave == DialogResult.Ignore)
                            return;
                    }
                    // Runs even for unchanged rows; success is read back from
                    // parentTabBase.io.saveSuccess, not from a return value.
                    parentTabBase.SaveMasterRow(CurrentRow);

                    if (parentTabBase.io.saveSuccess)
                    {
                        Log.Instance.BeginJob("Opening Invoice List...");

                        // The list form is created from its type name; if the result is not a
                        // TabBase, nothing opens.
                        TabBase tb = MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillList2", "Calmelix.Modules.Bill", false, true, null) as TabBase;

                        if (tb != null)
                        {
                            // Invoice szűrő létrehozása partnerre szűréssel
                            FinancialFilter f = (FinancialFilter)Filter.New("FINANCIAL_BILL_FILTER", true);
                            // The new filter restricts by COMPANY_ID and by partner name, each
                            // through a one-element list.
                            f.FinancialFilterType = "COMPANY";

                            ArrayList list = new ArrayList();
                            list.Add(CurrentRow["COMPANY_ID"]);
                            f.SetListCondition("COMPANY_ID", list, list, "N");

                            list.Clear();
                            list.Add(CurrentRow["PARTNER_NAME"]);
                            f.SetListCondition("CUSTOMER_PARTNER_NAME", list, list, "N");

                            // Named after the partner, marked favorite and temporary, and labels
                            // are matched before it is made current.
                            f.FilterName = "All Invoices of " + CurrentRow["PARTNER_NAME"].ToString();
                            f.IsFavorite = true;
                            f.Temporary = true;

                            f.MatchLabels();

                            // A bill managerbe még nem létező szűrő beállítása
                            Settings.Instance.SetCurrentFilterID(f.FilterType, f.FilterId);
                            // The filter is recorded as current for its type in Settings before
                            // the form reloads its filters.
                            tb.RefreshFilters();

                            tb.DataSet_LastRequeried = new DateTime(2000, 1, 1);
                            // Opens modally from the parent tab, and the form is closed once the
                            // dialog returns.
                            parentTabBase.ShowDialog((Form)tb, true);
                            ((Form)tb).Close();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure in saving or opening the form is logged; the click itself never
                // throws.
                Log.Instance.HandleException(ex);
            }
        }


        /// <summary>
        /// Same save-then-open flow as buttonAllInvoices_Click, with extra status and unpaid-sum
        /// conditions, so changes to the shared steps usually belong in both handlers.
        /// </summary>
        private void buttonUnpaidInvoices_Click(object sender, System.EventArgs e)
        {
            try
            {
                FinishEditing();

                if (CurrentRow != null)
                {
                	if (DataLayer.GetDataRowState(CurrentRow) != DataRowState.Unchanged && parentTabBase.DgrSave != DialogResult.OK)
                    {
	                    parentTabBase.DgrSave = Log.Instance.NotifyUser("Pending modifications must be saved before opening 'Invoice List' form. Continue?", "Save, don't ask", "Save", "Cancel");
                        if (parentTabBase.DgrSave == DialogResult.Ignore)
                            return;
                    }
                    parentTabBase.SaveMasterRow(CurrentRow);

                    if (parentTabBase.io.saveSuccess)
                    {
                        Log.Instance.BeginJob("Opening Invoice List...");

                        TabBase tb = MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillList2", "Calmelix.Modules.Bill", false, true, null) as TabBase;

                        if (tb != null)
                        {
                            // Invoice szűrő létrehozása partnerre szűréssel
                            FinancialFilter f = (FinancialFilter)Filter.New("FINANCIAL_BILL_FILTER", true);
                            f.FinancialFilterType = "COMPANY";

                            ArrayList list = new ArrayList();
                            list.Add(CurrentRow["COMPANY_ID"]);
                            f.SetListCondition("COMPANY_ID", list, list, "N");

                            list.Clear();
                            list.Add(CurrentRow["PARTNER_NAME"]);
                            f.SetListCondition("CUSTOMER_PARTNER_NAME", list, list, "N");

                            //filter for unpaid
                            list.Clear();
                            list.Add("OK");
                            f.SetListCondition("BILL_STATUS", list, list, "N");
                            // The bounds are passed as strings, an empty lower bound and "0",
                            // along with the "Y" flag.
                            f.SetRangeCondition("UNPAID_GROSS_SUM", string.Empty, "0", "Y");

                            f.FilterName = "Unpaid Invoices of " + CurrentRow["PARTNER_NAME"].ToString();
                            f.IsFavorite = true;
                            f.Temporary = true;

                            f.MatchLabels();

                            // A bill managerbe még nem létező szűrő beállítása
                            Settings.Instance.SetCurrentFilterID(f.FilterType, f.FilterId);
                            tb.RefreshFilters();

                            tb.DataSet_LastRequeried = new DateTime(2000, 1, 1);
                            parentTabBase.ShowDialog((Form)tb, true);
                            ((Form)tb).Close();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
        }

        #endregion

        private void csComboProjectReceivable_ProjectIDChanged(object sender, EventArgs e)
        {
            if (this.CurrentRow != null)
            {
                // Writes the selection straight into the row, which changes the row state that the
                // invoice buttons check before saving.
                this.CurrentRow["RECEIVABLE_PROJECT_ID"] = this.csComboProjectReceivable.ProjectID;
            }
        }

        private void csComboProjectPayable_ProjectIDChanged(object sender, EventArgs e)
        {
            if (this.CurrentRow != null)
            {
                // Same write-back for the payable selector; nothing happens while there is no
                // current row.
                this.CurrentRow["PAYABLE_PROJECT_ID"] = this.csComboProjectPayable.ProjectID;
            }
        }

        /// <summary>
        /// Shared by both new-invoice buttons; the direction depends on the sender's Name string.
        /// Renaming buttonNewIssuedInvoice would make its clicks open an INCOMING invoice.
        /// </summary>
        private void buttonNewInvoice_Click(object sender, EventArgs e)
        {
            try
            {
                FinishEditing();
                if (CurrentRow != null)
                {
                    // Same prompt rule as the list handlers, written as nested ifs.
                    if (DataLayer.GetDataRowState(CurrentRow) != DataRowState.Unchanged)
                    {
                        if ((parentTabBase.DgrSave != DialogResult.OK))
                        {
                            parentTabBase.DgrSave = Log.Instance.NotifyUser("Pending modifications must be saved before opening 'Invoice List' form. Continue?", "Save, don't ask", "Save", "Cancel");
                            if (parentTabBase.DgrSave == DialogResult.Ignore)
                                return;
                        }
                    }

                    parentTabBase.SaveMasterRow(CurrentRow);

                    if (parentTabBase.io.saveSuccess)
                    {
                        Log.Instance.BeginJob("Opening New Invoice ...");

                        TabBase tb = null;
                        if (((Button)sender).Name == "buttonNewIssuedInvoice")
                        {
                            // The form receives the direction and the partner's short name as
                            // constructor arguments.
                            tb = MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillInsert2", "Calmelix.Modules.Bill", false, true, new object[] { "OUTGOING", this.CurrentRow["PARTNER_NAME"].ToString() }) as TabBase;

                        }
                        else
                        {
                            tb = MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillInsert2", "Calmelix.Modules.Bill", false, true, new object[] { "INCOMING", this.CurrentRow["PARTNER_NAME"].ToString() }) as TabBase;
                        }

                        if (tb != null)
                        {
                            // Modal from the parent tab; closed after the dialog returns.
                            parentTabBase.ShowDialog((Form)tb, true);
                            ((Form)tb).Close();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
        }




    }

}
