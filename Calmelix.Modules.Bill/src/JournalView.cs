/*
 * Shows journal transactions in a CSJournalView control on the view tab and wires that tab's
 * commands to the bill handlers. The public constructor builds the designer controls and then
 * calls Constructor. Constructor links the control back to this form, registers bind controls on
 * the "transactions" source with an "ACCOUNT_FILTER" filter, and turns off automatic requery and
 * saving on close. Data loads when Requery or a filter change calls LoadDataSet.
 */
#region

using System;
using Calmelix.Core;

#endregion

namespace Calmelix.Modules.Bill
{
    public partial class JournalView : JournalManagerBase
    {
        public JournalView()
        {
            try
            {
                InitializeComponent();
                Constructor();
            }
            catch (Exception err)
            {
                if (Log.Instance != null)
                    Log.Instance.HandleException(err);
            }
        }

        public void Constructor()
        {
            try
            {
                // Gives the control a reference back to this form.
                transactionView.ParentTabBase = this;

                RegisterBindControls(null, null, transactionView, "transactions", "ACCOUNT_FILTER");

                AddMethod(Tabs("view"), new EventHandler(SaveCurrentRow), MethodType.Save);
                toolSave.Image = Calmelix.Core.Properties.Resources.save_16;
                AddMethod(Tabs("view"), new EventHandler(LoadDataSet), MethodType.Requery);
                AddMethod(Tabs("view"), new EventHandler(NewBill), MethodType.New);
                AddMethod(Tabs("view"), new EventHandler(UndoBill), MethodType.Undo);
                AddMethod(Tabs("view"), new EventHandler(DeleteBill), MethodType.Delete);
                AddMethod(Tabs("view"), new EventHandler(CopyBill), MethodType.Copy);
                AddMethod(Tabs("view"), new EventHandler(MoveFirstBill), MethodType.MoveFirst);
                AddMethod(Tabs("view"), new EventHandler(MovePrevBill), MethodType.MovePrev);
                AddMethod(Tabs("view"), new EventHandler(MoveNextBill), MethodType.MoveNext);
                AddMethod(Tabs("view"), new EventHandler(MoveLastBill), MethodType.MoveLast);
                AddMethod(Tabs("view"), new EventHandler(FilterChanged), MethodType.FilterChanged);
                // Registered after FilterChanged for the same method type, so a filter change also
                // reloads the data.
                AddMethod(Tabs("view"), new EventHandler(LoadDataSet), MethodType.FilterChanged);

                SetClientUIProperties("JournalManager");
                AddOnHover(Controls);

                // Turns off the automatic reloads on tab change and on load.
                RequeryOnSelectedIndexChanged = false;
                RequeryOnLoad = false;

                RemoveTab("list");

                // Closing the form does not save; saving goes through SaveCurrentRow from the Save
                // command.
                SaveOnClosing = false;
            }
            catch (Exception err)
            {
                if (MainForm.Instance != null)
                    Log.Instance.HandleException(err);
            }
            finally
            {
                // Ends the job even when setup failed, provided a main form exists.
                if (MainForm.Instance != null)
                    Log.Instance.EndJob();
            }
        }

        public void SaveCurrentRow(object sender, System.EventArgs e)
        {
            SaveMasterRow(transactionView.CurrentRow);
        }

        public void LoadCurrentRow(object sender, System.EventArgs e)
        {
            LoadMasterRow(transactionView.CurrentRow);
        }

        public override void LoadDataSet(object sender, EventArgs e)
        {
            try
            {
                base.LoadDataSet(sender, e);
                // Set again after each load, which re-arms the control's project ID change
                // warning.
                transactionView.projectIdChangeWarning = true;
            }
            catch (Exception err)
            {
                Log.Instance.HandleException(err);
            }
            finally
            {
                // Ends the job whether loading succeeded or failed.
                Log.Instance.EndJob();
            }
        }

        private void transactionView_ButtonDoneClicked(object sender, EventArgs e)
        {
            // The control's Done button closes the whole form.
            this.Close();
        }
    }
}
