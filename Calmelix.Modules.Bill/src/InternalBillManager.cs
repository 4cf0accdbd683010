/*
 * Manages internal bills in a single view tab built on CSInternalView. Each constructor sets
 * internalMode, and sometimes a starting comma-separated bill id list, before Constructor
 * registers the tab's handlers. Requery builds a SELECT from the view's client info and fills
 * internalBills. The filter is the internal mode plus either the current company or the id list.
 * Save walks that table and calls DataLayer insert, delete or update for each changed row,
 * collecting failures before throwing one combined error. Navigation handlers finish pending
 * edits, then move the binding manager that Requery stored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using Calmelix.Core;
using Calmelix.Modules.Company;
using Calmelix.Modules.Query;

namespace Calmelix.Modules.Bill
{
	/// <summary>
	/// Lehetővé teszi a belső Számlák kezelését.
	/// <see cref="InternalBillForm">InternalBillForm objects</see>
	/// </summary>
	public class InternalBillManager : TabBase
	{
		/// <summary>
		/// Holds the one table named by the view's DataSource: Requery clears and refills it, and
		/// Save writes it back.
		/// </summary>
		private DataSet internalBills = new DataSet();
		/// <summary>
		/// Comma-separated bill ids. Empty makes Requery filter by company, and non-empty filters
		/// by these ids on either side of the bill.
		/// </summary>
		private string internalBillIDs = string.Empty;
		private string internalMode = string.Empty;
		private Controls.CSInternalView internalView;
		private System.ComponentModel.Container components = null;

		public string InternalBillIDs 
		{
			get {return internalBillIDs;}
			set {internalBillIDs = value;}
		}

		/// <summary>
		/// Appends with a comma only after the first id: "" plus "12" gives "12", then adding "15"
		/// gives "12,15". Returns the whole list.
		/// </summary>
		public string AddInternalBillID(string internalBillID)
		{
			if (internalBillIDs == string.Empty)
			{
				internalBillIDs = internalBillID;
			}
			else
			{
				internalBillIDs += "," + internalBillID;
			}
			return internalBillIDs;
		}
		
		#region Constructors

		/// <summary>
		/// Internal invoices (as the parameterless overload): MainForm.StartInternalBillInsert opens the
		/// manager with -1, no bill yet.
		/// </summary>
		public InternalBillManager(object internalBillID)
		{
			// The id becomes the list's first entry. With -1 the list is "-1", so Requery uses the
			// id filter and starts from rows whose L_BILL_ID or R_BILL_ID is -1.
			this.internalBillIDs = internalBillID.ToString();
			this.internalMode = "#INTERNAL_INVOICE";

			InitializeComponent();
			Constructor();
			ComboBoxFilter_Visible = false;
			internalView.InternalMode = internalMode;
		}


		public InternalBillManager(object internalBillID, string internalBillType)
		{
			this.internalBillIDs = internalBillID.ToString();
			this.internalMode = internalBillType;
			
			InitializeComponent();
			Constructor();
			ComboBoxFilter_Visible = false;
			internalView.InternalMode = internalMode ;
		}

		/// <summary>
		/// The id list stays empty, so Requery lists the internal bills of the current company, and
		/// the company combo box keeps the visibility the designer sets.
		/// </summary>
		public InternalBillManager()
		{
			internalMode = "#INTERNAL_INVOICE";
			InitializeComponent();
			Constructor();
			internalView.InternalMode = internalMode;
		}

		public InternalBillManager(string internalBillType)
		{
			internalMode = internalBillType;
			InitializeComponent();
			Constructor();
			internalView.InternalMode = internalMode;
		}

		/// <summary>
		/// Must run after InitializeComponent, because it uses internalView and the tab pages it
		/// creates. Only the view tab remains, bound to the BILLS_INTERNAL client info and view,
		/// and every command is routed to this form.
		/// </summary>
		private void Constructor()
		{
			
			RemoveTab("filter");
			RemoveTab("list");

			clientInfos[Tabs("view")] = ClientInfos.Instance.ClientInfoCollection["BILLS_INTERNAL"];
			clientViews[Tabs("view")] = ClientViews.Instance.ClientViewCollection["BILLS_INTERNAL","CORE"];

			// Gives the view a reference back to this manager.
			internalView.callerBillManagerForm = this;

			AddMethod(Tabs("view"),new EventHandler(Requery),MethodType.Requery);
			AddMethod(Tabs("view"),new EventHandler(FilterChanged),MethodType.FilterChanged);
			AddMethod(Tabs("view"),new EventHandler(Save),MethodType.Save);
			AddMethod(Tabs("view"),new EventHandler(New),MethodType.New);
			AddMethod(Tabs("view"),new EventHandler(Copy),MethodType.Copy);
			AddMethod(Tabs("view"),new EventHandler(Undo),MethodType.Undo);
			AddMethod(Tabs("view"),new EventHandler(Delete),MethodType.Delete);
			AddMethod(Tabs("view"),new EventHandler(MoveFirst),MethodType.MoveFirst);
			AddMethod(Tabs("view"),new EventHandler(MovePrev),MethodType.MovePrev);
			AddMethod(Tabs("view"),new EventHandler(MoveNext),MethodType.MoveNext);
			AddMethod(Tabs("view"),new EventHandler(MoveLast),MethodType.MoveLast);
			AddMethod(Tabs("view"),new EventHandler(PositionChanged),MethodType.PositionChanged);

			SetComboBoxFilterCompany();

            //részlegspecifikus felh.beál.
            SetClientUIProperties("InternalBillManager");
		}
		#endregion

		#region IDisposable
		/// <summary>
		/// Clean up any resources being used.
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
		#endregion
		#region TabBase overrides

		/// <summary>
		/// Regenerates BillList 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Requery(object sender, EventArgs e) 
		{
			try
			{
				Log.Instance.BeginJob("Bill-00043382");
			
				//Have the data been changed? We wouldn't like lost it!
				//Checking it!
				String valt = string.Empty;
				// Before reloading, unsaved edits are reported. Abort keeps them and skips the
				// reload, and any other answer goes on, so the Clear below discards them.
				if ( (internalBills.Tables.Count != 0) && (DataLayer.IsDataTableChanged(internalBills.Tables[clientInfos[Tabs("view")].DataSource], out valt)) )
				{
					DialogResult valasz = Log.Instance.NotifyUser(Log.Instance.GetClientMessage("Core-00057649")+valt,"Core-00057804","Core-00057812");
					if (valasz == DialogResult.Abort)
					{
						Log.Instance.NotifyUser("Core-00057882");
						return;
					}
				}

				// Remembers the current bill so the view can return to it after the reload. With
				// no current row the lookup throws, and null is passed on instead.
				object tmpActualInvoiceID = null;
				try 
				{
                    tmpActualInvoiceID = internalView.CurrentRow["L_BILL_ID"];
				}
				catch
				{
                    tmpActualInvoiceID = null;
				}
				
				// The view is told to begin initializing before the data set is cleared and
				// rebound, and it ends initializing once the new DataView is assigned.
				internalView.BeginInit();

				internalBills.Clear();
				
				
				// An empty id list selects by the current company. Otherwise a row matches when
				// any listed id is its left or right bill.
				if (this.internalBillIDs == string.Empty) 
				{
					// internalMode is concatenated into the SQL text with single quotes doubled,
					// so "O'X" becomes "O''X" inside the literal.
					DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfos[Tabs("view")].Select +
						clientInfos[Tabs("view")].DataSource + " WHERE CUSTOMER_PARTNER_NAME = '" +  EscapeSqlLiteral(internalMode) +
                        "' and COMPANY_ID in (" + Settings.Instance.CurrentCompanyId.ToString() +") "+ 
						clientInfos[Tabs("view")].OrderBy;
				}
				else 
				{
					DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfos[Tabs("view")].Select +
						clientInfos[Tabs("view")].DataSource + " WHERE CUSTOMER_PARTNER_NAME = '" + EscapeSqlLiteral(internalMode) +
                        "' and (L_BILL_ID in (" + SanitizeIdList(this.internalBillIDs.ToString()) +
                        ") OR R_BILL_ID in (" + SanitizeIdList(this.internalBillIDs.ToString()) + ")) "+
						clientInfos[Tabs("view")].OrderBy;
				}

				DataLayer.Instance.DataAdapter.Fill(internalBills, clientInfos[Tabs("view")].DataSource);
                // The view is sorted by L_BILL_ID, and the binding manager below is created on
                // this sorted view.
                internalBills.Tables[clientInfos[Tabs("view")].DataSource].DefaultView.Sort = "L_BILL_ID";
				dataSources[Tabs("view")] = internalBills.Tables[clientInfos[Tabs("view")].DataSource].DefaultView;

				// The binding manager is stored per tab so the Move handlers can change its
				// Position.
				bindingManagers[Tabs("view")] = internalView.BindingContext[dataSources[Tabs("view")]];
				internalView.DataView = (DataView)dataSources[Tabs("view")];
				
				internalView.EndInit();

				internalView.MoveToBill(tmpActualInvoiceID);
				
				internalView.projectIdChangeWarning = true;
			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally 
			{
				Log.Instance.EndJob();
			}
		}
		#endregion

		/// <summary>
		/// Null stays null, and string concatenation then adds nothing for it.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Keeps only digits, commas, dots, minus signs and spaces: "12, 15;x" becomes "12, 15".
		/// </summary>
		private static string SanitizeIdList(string ids)
		{
			if (ids == null)
				return ids;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in ids)
			{
				if (char.IsDigit(c) || c == ',' || c == '.' || c == '-' || c == ' ')
					sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Saves the modified BillList 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Save(object sender, EventArgs e) 
		{		
			// If closing has already been cancelled, nothing is saved again.
			if (TabBaseClosing && TabBaseClosingCancel)
				return;

			int deleted=0;
			int updated=0;
			int inserted=0;
			int failed=0;
			
			DialogResult RequestForEnroll = DialogResult.None;
			
			String curProcessedName = string.Empty;
			String errorMessage = string.Empty;

			// Pending edits are pushed into the rows first, so HasChanges sees them.
			internalView.FinishEditing() ;
			try
			{
				if (internalBills.HasChanges())
				{
					// When the window is closing, the user chooses first: OK saves, Ignore skips
					// saving and cancels the close at the end, and any other answer skips saving.
					if (TabBaseClosing)
					{
						if ( DataLayer.IsDataTableChanged ( internalBills.Tables[clientInfos[Tabs("view")].DataSource] ) )
						{
							RequestForEnroll = Log.Instance.NotifyUser("Bill-00211351", "Bill-00211405", "Bill-00211413", "Bill-00211420");
						}
					}

					if ( (!TabBaseClosing) || (RequestForEnroll == DialogResult.OK) )
					{
						Log.Instance.BeginJob("Bill-00044995");

						object nullVal;

						// Each row has its own try, so one failing row is recorded and the loop
						// goes on with the rest.
						foreach (DataRow r in internalBills.Tables[clientInfos[Tabs("view")].DataSource].Rows)
						{
							try 
							{
								nullVal = DBNull.Value;

								if (DataLayer.GetDataRowState(r) == DataRowState.Added)
								{
									curProcessedName = Log.Instance.GetClientMessage("Core-10000009") + " '" + r["BILL_TITLE"];
									
									//new id will be collected here
									r["L_BILL_ID"] = DataLayer.Instance.InsertInternalBill( 
										r["L_PROJECT_ID"],
										r["R_PROJECT_ID"], 
										r["NET_SUM"],
										r["GROSS_SUM"],
										r["TAX_SUM"],
										r["TAX_PERCENT"],
										r["CURRENCY"],
										r["ISSUE_DATE"],
										r["FULFILLMENT_DATE"],
										r["ORIGINAL_PAY_DEADLINE_DATE"], 
										r["ACTUAL_PAY_DEADLINE_DATE"],
										r["PROJECT_FULFILLMENT_DATE"],
										r["L_BANK_ACCOUNT_ID"],
										r["R_BANK_ACCOUNT_ID"], 
										r["BILL_STATUS"], 
										out nullVal,
										r["BILL_TITLE"],
										r["REMARK"],
										internalMode);
									
									r["BILL_GENERATED_SERIAL_NUMBER"] = nullVal;
									// The row's own bill (the receiving side, as the view reads it) is what
									// the items window works on.
									r["BILL_ID"] = r["L_BILL_ID"];
									r["PROJECT_ID"] = r["L_PROJECT_ID"];

									// A new id is added to a non-empty list so that the next
									// Requery still shows the new bill. An empty list stays empty
									// so the company filter remains.
									if (internalBillIDs != string.Empty)
									{
										AddInternalBillID(r["L_BILL_ID"].ToString());
									}
						
									inserted++;
									// Accepting here makes the row Unchanged, so the Deleted and
									// Modified checks below skip it.
									r.AcceptChanges();
								}
				
								if (DataLayer.GetDataRowState(r) == DataRowState.Deleted)
								{
									curProcessedName = Log.Instance.GetClientMessage("Core-10000010") +
										" '" + r["BILL_TITLE", DataRowVersion.Original] + "' - '" +
										r["BILL_GENERATED_SERIAL_NUMBER", DataRowVersion.Original] + "'";

									// Deleted rows are removed by id from their Original version.
									// They are not accepted here and leave the table only at the
									// final AcceptChanges.
									DataLayer.Instance.DeleteInternalBill(r["L_BILL_ID", DataRowVersion.Original]);
									deleted++;
								}

								if (DataLayer.GetDataRowState(r) == DataRowState.Modified)
								{
									curProcessedName = Log.Instance.GetClientMessage("Core-10000011") +
										" '" + r["BILL_TITLE"] + "' - '" +
										r["BILL_GENERATED_SERIAL_NUMBER"] + "'";

									DataLayer.Instance.UpdateInternalBill(
										r["L_BILL_ID"],
										r["L_PROJECT_ID"],
										r["R_PROJECT_ID"],
										r["NET_SUM"],
										r["GROSS_SUM"],
										r["TAX_SUM"],
										r["TAX_PERCENT"],
										r["CURRENCY"],
										r["ISSUE_DATE"],
										r["FULFILLMENT_DATE"],
										r["ORIGINAL_PAY_DEADLINE_DATE"], 
										r["ACTUAL_PAY_DEADLINE_DATE"],
										r["PROJECT_FULFILLMENT_DATE"],
										r["L_BANK_ACCOUNT_ID"],
										r["R_BANK_ACCOUNT_ID"], 
										r["BILL_STATUS"], 
										r["BILL_TITLE"],
										r["REMARK"]);
									r.AcceptChanges();
									updated++;
								}
							}
							catch ( Exception ev )
							{
								errorMessage+=curProcessedName + ": " + Calmelix.Core.Forms.ErrorForm.FormatMessage(ev)+"\r\n";
								failed++;
							}
						}
					
						Log.Instance.EndJob(string.Format(Log.Instance.GetClientMessage("Bill-00214767"), updated, deleted, inserted, failed));

						// Any failure throws the combined message. The catch then cancels closing
						// and logs, and the final AcceptChanges is skipped, so failed and deleted
						// rows keep their state while rows that already succeeded stay accepted.
						if (failed != 0) 
						{
							throw new Exception(errorMessage, null);
						}

						internalBills.AcceptChanges();
					}
				}
			}
			catch (Exception ex)
			{
				this.TabBaseClosingCancel = true;
				Log.Instance.HandleException(ex);
				Log.Instance.EndJob();
			}
			// Choosing Ignore while closing also cancels the close, even though nothing failed.
			this.TabBaseClosingCancel =  this.TabBaseClosingCancel  || (RequestForEnroll == DialogResult.Ignore); 
		}
		
		/// <summary>
		/// Generates a new InternalBill 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void New(object sender, EventArgs e) 
		{
			internalView.FinishEditing();
			internalView.New();
		}
		
		/// <summary>
		/// Generates a new copy of current Bill
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Copy(object sender, EventArgs e) 
		{
			internalView.FinishEditing();
			internalView.Copy();
		}
		
		/// <summary>
		/// Delete current InternalBill
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Delete(object sender, EventArgs e) 
		{
			internalView.FinishEditing();
			internalView.Delete();
		}
		
		/// <summary>
		/// Undo the changes of the actual item
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Undo(object sender, EventArgs e) 
		{
			internalView.FinishEditing();
			internalView.Undo();
		}

		/// <summary>
		/// Go to the first position
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MoveFirst(object sender, EventArgs e) 
		{
			internalView.FinishEditing();
			// Every Move handler finishes editing first, so the edit in progress is written to the
			// row being left.
			bindingManagers[Tabs("view")].Position = 0;
		}

		/// <summary>
		/// Go to the previous position
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MovePrev(object sender, EventArgs e) 
		{
			internalView.FinishEditing();
			bindingManagers[Tabs("view")].Position--;
		}

		/// <summary>
		/// Go to the next position
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MoveNext(object sender, EventArgs e) 
		{
			internalView.FinishEditing();
			bindingManagers[Tabs("view")].Position++;
		}

		/// <summary>
		/// Go to the last position
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MoveLast(object sender, EventArgs e) 
		{
			internalView.FinishEditing();
			// The last position is Count - 1 of the binding manager.
			bindingManagers[Tabs("view")].Position = bindingManagers[Tabs("view")].Count - 1;
		}

		/// <summary>
		/// Sets the controls at new position
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PositionChanged(object sender, EventArgs e) 
		{
			// Lets the view refresh its controls for the row now current.
			internalView.PositionChanged();
		}


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InternalBillManager));
            this.internalView = new Calmelix.Modules.Bill.Controls.CSInternalView();
            ((System.ComponentModel.ISupportInitialize)(this.io.dataset)).BeginInit();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.view.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Size = new System.Drawing.Size(872, 540);
            // 
            // tabControl
            // 
            this.tabControl.Size = new System.Drawing.Size(872, 540);
            // 
            // comboBoxFilter
            // 
            this.comboBoxFilter.Size = new System.Drawing.Size(270, 21);
            this.comboBoxFilter.Text = "";
            // 
            // view
            // 
            this.view.Controls.Add(this.internalView);
            this.view.Controls.SetChildIndex(this.internalView, 0);
            this.view.Size = new System.Drawing.Size(864, 514);
            this.view.Text = "Belső számlák egyesével";
            // 
            // labelFilter
            // 
            this.labelFilter.Text = "Cégek -->";
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(872, 540);
            // 
            // buttonFavoriteList
            // 
            this.buttonFavoriteList.Location = new System.Drawing.Point(844, 0);
            // 
            // filter
            // 
            this.filter.BackColor = System.Drawing.Color.Thistle;
            // 
            // internalView
            // 
            this.internalView.DataView = null;
            this.internalView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.internalView.InternalMode = null;
            this.internalView.Location = new System.Drawing.Point(0, 0);
            this.internalView.Name = "internalView";
            this.internalView.Size = new System.Drawing.Size(864, 514);
            this.internalView.TabIndex = 0;

            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(872, 566);
            this.ComboBoxFilter_Visible = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimumSize = new System.Drawing.Size(880, 600);
            this.Name = "InternalBillManager";
            this.Text = "Belső Számlák - Átvezetések";
            ((System.ComponentModel.ISupportInitialize)(this.io.dataset)).EndInit();
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.view.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
    }
}
