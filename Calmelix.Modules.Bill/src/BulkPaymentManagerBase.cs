/*
 * Manages payments as a tab. It creates a BulkPaymentIO, fills the partner filter combo box and
 * stores the chosen partner's id as the "PARTNER_ID" extended property of the "group payments"
 * table. A filter change rewrites that property and reloads the data set. Calls for init,
 * finish-editing, print preview, currency digits and export go to csView and csList4Filter, and
 * each is skipped while that control is null. The public constructor runs InitializeComponent and
 * then Constructor, and exceptions reach Log only while MainForm.Instance exists.
 */
using System;
using System.Windows.Forms;

using Calmelix.Core;

namespace Calmelix.Modules.Bill
{
	//===============================================================================================
	/// <summary>
	/// Description : Contains general methods for managing the Payments.
	/// </summary>
	//===============================================================================================
	public class BulkPaymentManagerBase : TabBase
	{
		#region Visual Components and their initialization

		//------------------------------------------------------------------------------------------------
		// DISPOSE


		#region BEGIN AUTO GENERATED CODE
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			// Managed components are released only when disposing is true, that is, from an
			// explicit Dispose rather than from finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#endregion
		//------------------------------------------------------------------------------------------------
		//------------------------------------------------------------------------------------------------
		// CONSTRUCTOR

		public BulkPaymentManagerBase()
		{
			try
			{
				InitializeComponent();
				// Runs after InitializeComponent, so components already exists when the IO and
				// combo box are set up.
				Constructor();
			}
			catch(Exception exc)
			{
				// With no MainForm.Instance the exception is swallowed without any report.
				if (MainForm.Instance != null)
				{
					Log.Instance.HandleException(exc);
				}
			}	
		}

		//------------------------------------------------------------------------------------------------
		//------------------------------------------------------------------------------------------------
		// METHODS

		//------------------------------------------------------------------------------------------------
		// CONSTRUCTOR

		public void Constructor()
		{
			try
			{
				io = new BulkPaymentIO();
				io.askSaveOlnyOnceWhenTabBaseClosing = true;

				SetComboBoxFilterPartner();
				comboBoxFilter.NullText  = "You have no Customer / Supplier registered in Partner Manager ...";

				// An empty partner list leaves nothing to filter by, so opening is cancelled and
				// the user is offered a new partner entry. Execution still goes on to store
				// PARTNER_ID from the empty selection.
				if (comboBoxFilter.Items.Count == 0)
				{
					cancelOpen = true;
					MainForm.Instance.manifesting = false;
					if (Log.Instance.NotifyUser("You have no customer or supplier registered in Partner Manager ...\r\n\r\nWould you like to enter a new partner?","New Partner", "Cancel") == DialogResult.OK)
					{
						MainForm.Instance.StartPartnerInsert();
					}
				}



				// Ha már tartalmazza ezt a blokkot akkor itt kitöröljük
				io.dataset.Tables["group payments"].ExtendedProperties.Remove("PARTNER_ID");
				// és most betesszük
				io.dataset.Tables["group payments"].ExtendedProperties.Add("PARTNER_ID", comboBoxFilter.SelectedItemID);
			}
			catch(Exception exc)
			{
				if (MainForm.Instance != null)
				{
					Log.Instance.HandleException(exc);
				}
			}	
			finally
			{
				if (MainForm.Instance != null)
				{
					// In finally, so the job is ended whether setup succeeded or threw, but again
					// only while MainForm.Instance exists.
					Log.Instance.EndJob();
				}
			}
		}

		//------------------------------------------------------------------------------------------------
		// NEW

		protected void NewPayment(object sender, System.EventArgs e)
		{
			// Pending edits are committed before the view starts a new record.
			FinishEditing();
			if (csView != null)
			{
				csView.New(sender, e);
			}
		}


		//------------------------------------------------------------------------------------------------
		// FILTER CHANGED

		protected override bool OnFilterChanged()
		{
			// ExtendedProperties is a Hashtable-based PropertyCollection. Add throws on a
			// duplicate key and Remove ignores a missing one, so removing first makes this
			// repeatable on every filter change.
			io.dataset.Tables["group payments"].ExtendedProperties.Remove("PARTNER_ID");
			io.dataset.Tables["group payments"].ExtendedProperties.Add("PARTNER_ID", comboBoxFilter.SelectedItemID);
			// Loads only after the property has been rewritten, so the load sees the newly
			// selected partner's id.
			LoadDataSet(this,EventArgs.Empty);
			// When the list exists, its title is rebuilt with the partner combo box's display text
			// appended.
			if (csList4Filter != null)
			{
				((Controls.CSJournalList)csList4Filter).TitleText = "{1} {2} " + comboBoxFilter.Text;
			}
			return true;
		}

        protected override bool OnTabBaseLoad()
        {
            // REQUERY ON LOAD ?
            if (RequeryOnLoad)
            {
                // The requery is sent to whichever tab is selected at load time.
                InvokeMethod(Tabs(tabControl.SelectedTab.Name), MethodType.Requery);
            }

            CustomizeControls();
            return true;
        }

		protected override bool OnTabBaseClosing()
		{
			if (saveOnClosing)
			{
				// Saves only when saveOnClosing is set. Closing is allowed in either case because
				// the method returns true.
				SaveDataSet(this, new System.EventArgs());
			}
			return true;
		}

		protected override void BeginInit()
		{
			// The base begins first and the child controls follow. EndInit and FinishEditing use
			// the same order.
			base.BeginInit();
			if (csView != null)
			{
				csView.BeginInit();
			}
			if (csList4Filter != null)
			{
				csList4Filter.BeginInit();
			}
		}

		protected override void EndInit()
		{
			base.EndInit();
			if (csView != null)
			{
				csView.EndInit();
			}
			if (csList4Filter != null)
			{
				csList4Filter.EndInit();
			}
		}

		// Lista vagy Nézet szerint eldönti, hogy hívja a FinishEditing-t
		protected override void FinishEditing()
		{
			base.FinishEditing();
			if (csView != null)
			{
				csView.FinishEditing();
			}
			if (csList4Filter != null)
			{
				csList4Filter.FinishEditing();
			}
		}

        

		//------------------------------------------------------------------------------------------------
		// NYOMTATÁSIMG METHODS

		public void PrintPreview(object sender, System.EventArgs e)
		{
			if (csList4Filter != null)
			{
				csList4Filter.PrintPreview();
			}
		}

		//------------------------------------------------------------------------------------------------
		// SET CURRENCY

		protected void SetCurrencyDigits(object sender, System.EventArgs e)
		{
			if (csList4Filter != null)
			{
				csList4Filter.SetCurrencyDigits();
			}
		}

		//------------------------------------------------------------------------------------------------
		// EXPORT

		protected void ExportList(object sender, System.EventArgs e)
		{
			if (csList4Filter != null)
			{
				// Nothing is exported when there is no list or no current filter. The filter's
				// name is passed to Export2Excel.
				Filter filter = GetCurrentFilter();
				if (filter != null)
				{
					csList4Filter.Export2Excel(filter.FilterName);
				}
			}
		}
		//------------------------------------------------------------------------------------------------
		//------------------------------------------------------------------------------------------------
	}
	//===============================================================================================
}
