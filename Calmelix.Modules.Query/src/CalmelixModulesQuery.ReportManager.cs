/*
 * Writes report content fetched as a string to an .xml file and opens it, and also hosts a tab
 * that lists reports. DisplayExcelReport can evaluate a report with its parameters, then fetches
 * it as a report or as a template; DisplayInvoiceReport fetches a bill's report; both hand the
 * string to StartExcelReport. That method writes to the report folder, or to the startup folder if
 * that write throws, then tries excel.exe, DocWatchDog.OpenAs and finally starting the file
 * itself. The instance binds a CSReportList to a "reports" table built from the REPORTS client
 * view and wires requery, save and currency handlers on its list tab.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Calmelix.Core;
using Calmelix.Modules.Query.Controls;

namespace Calmelix.Modules.Query
{
	public class ReportManager :TabBase
	{
		private Calmelix.Modules.Query.Controls.CSReportList reportList;

        public static void DisplayExcelReport(int excelReportID, int project_id, int company_id, DateTime territory_date, DateTime Ip_Territory_Date2, bool doEvaluate, bool returnTemplate)
        {
            // Evaluation runs only when doEvaluate is set; the project, company and date
            // parameters are used only in that call.
            if (doEvaluate)
                DataLayer.Instance.EvaluateExcelReport(excelReportID, project_id, territory_date, company_id, Ip_Territory_Date2);

            // The template flag travels as "Y" or "N", and the result is cast to string.
            string report = (string)DataLayer.Instance.GetExcelReport(excelReportID, returnTemplate ? "Y" : "N");

            StartExcelReport(report, returnTemplate, excelReportID);
        }

        public static void DisplayInvoiceReport(int BillID)
        {
            string report = (string)DataLayer.Instance.GetInvoiceReport(BillID);

            // Invoices never use the template branch and pass id 0, giving files such as
            // "Riport_N0_<yyyyMMdd>_<HHmmss>.xml".
            StartExcelReport(report, false, 0);
        }

        private static void StartExcelReport (string report, bool returnTemplate, int excelReportID)
        {
            // A template keeps a fixed name and is overwritten each time; other reports get a
            // timestamp, e.g. id 12 at 09:30:15 gives "Riport_N12_<yyyyMMdd>_093015.xml".
            string filename = MainForm.CalmelixReportFolder + "Riport_N" + excelReportID.ToString();
            string filenameLocal = Application.StartupPath + "\\Riport_N" + excelReportID.ToString();
            if (returnTemplate)
            {
                filename += "_Template";
                filenameLocal += "_Template";
            }
            else
            {
                string date, time;
                date = DateTime.Now.ToString("yyyyMMdd");
                time = DateTime.Now.ToString("HHmmss");
                filename = filename + "_" + date + "_" + time;
                filenameLocal = filenameLocal + "_" + date + "_" + time;
            }
            filename += ".xml";
            filenameLocal += ".xml";

            string realFilename = string.Empty;
            // Any exception while writing to the report folder switches to the startup folder
            // copy; if that write also throws, the exception reaches the caller.
            try
            {
                using (StreamWriter writer = new StreamWriter(filename, false))
                {
                    writer.Write(report);
                    writer.Flush();
                    writer.Close();
                }
                realFilename = filename;
            }
            catch
            {
                using (StreamWriter writer = new StreamWriter(filenameLocal, false))
                {
                    writer.Write(report);
                    writer.Flush();
                    writer.Close();
                }
                realFilename = filenameLocal;
            }
            // p opens the file in excel.exe with the path quoted; p2 names the file itself as the
            // program to start.
            System.Diagnostics.ProcessStartInfo p = new System.Diagnostics.ProcessStartInfo();
            p.CreateNoWindow = false;
            p.FileName = "excel.exe";
            p.Arguments = "\"" + realFilename + "\"";

            System.Diagnostics.ProcessStartInfo p2 = new System.Diagnostics.ProcessStartInfo();
            p2.CreateNoWindow = false;
            p2.FileName = "\"" + realFilename + "\"";

            // Each opener is tried only when the one before it throws.
            try
            {
                System.Diagnostics.Process.Start(p);
            }
            catch
            {
                try
                {
                    DocWatchDog.OpenAs(realFilename);
                }
                catch
                {
                    System.Diagnostics.Process.Start(p2);
                }
            }
        }

		public ReportManager()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// io is created before the dataset table is added and the list is bound to io.dataset.
			this.io = new ReportIO();

			// Remove default tabs
			RemoveTab(filter);
			RemoveTab(view);

			// Only the list tab remains, and it takes the form's caption.
			list.Text = this.Text;
			ComboBoxFilter_Visible = false;

			// Restructures the Dataset
			clientViews[Tabs("view")] = ClientViews.Instance.ClientViewCollection["REPORTS", "CORE"];
			// The client view stored under the view tab's key supplies the schema of the "reports"
			// table.
			io.dataset.Tables.Add(clientViews[Tabs("view")].GenerateDataTableSchema("reports"));
			io.dataset.Tables[0].DefaultView.Sort = "EXCEL_REPORT_ID";

			// Bind datagrids to a dataset
			reportList.DataSet = io.dataset;
			reportList.SelectedClinetView = "Initialize";

			// Programs the dataset buttons
			AddMethod((int)tabs["list"], new EventHandler(LoadDataSet), MethodType.Requery);
			AddMethod((int)tabs["list"], new EventHandler(SaveDataSet), MethodType.Save);
			AddMethod((int)tabs["list"], new EventHandler(CurrencyChanged), MethodType.CurrencyChanged);

			SetClientUIProperties("ReportManager", false);
		}

		#region dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		#endregion

		#region Overrides POV from Calmelix.Core.TabBase
		protected override void FinishEditing()
		{
			this.reportList.FinishEditing();
		}

		protected override void BeginInit()
		{
			this.reportList.BeginInit();
		}

		protected override void EndInit()
		{
			this.reportList.EndInit();
		}

		#endregion

		#region Events
		#region Events - DataSet POV
		/// <summary>
		/// Unlike LoadDataSet, this runs without BeginInit/EndInit and ends the job only when an
		/// exception is caught.
		/// </summary>
		public void SaveDataSet(object sender, System.EventArgs e)
		{
			try
			{
				FinishEditing();
				TabBaseClosingCancel = io.SaveDataSet(TabBaseClosing);
			}
			catch(Exception x)
			{
				Log.Instance.HandleException(x, this);
				Log.Instance.EndJob();
			}
		}

		public void LoadDataSet(object sender, System.EventArgs e)
		{
			try
			{
				// The job begun here is ended in the finally block, also when loading fails.
				Log.Instance.BeginJob("Bill-00029612");
				FinishEditing();

				BeginInit();
				try
				{
					io.LoadDataSet(sender, e);
				}
				finally
				{
					EndInit();
				}
				// Bubble help is shown only after a load that did not throw.
				BubbleHelp.Show(this);
			}
			catch(Exception x)
			{
				Log.Instance.HandleException(x);
			}
			finally
			{
				Log.Instance.EndJob();
			}
		}
	
		/// <summary>
		/// Registered for currency changes but does nothing, so a currency change leaves the list
		/// as it is.
		/// </summary>
		private void CurrencyChanged(object sender, System.EventArgs e)
		{
		}
	
		#endregion Events - DataSet POV

		#endregion Events
	
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportManager));
			this.reportList = new Calmelix.Modules.Query.Controls.CSReportList();

			this.panel2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.list.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();

			this.panel2.Controls.SetChildIndex(this.tabControl, 0);
			this.panel2.Controls.SetChildIndex(this.comboBoxFilter, 0);
			this.panel2.Controls.SetChildIndex(this.labelFilter, 0);
			this.panel2.Controls.SetChildIndex(this.buttonFavoriteList, 0);

			this.list.Controls.Add(reportList);
			this.comboBoxFilter.Text = "";
			this.view.Size = new System.Drawing.Size(784, 519);

			// 
			// reportList
			// 
			this.reportList.DataSet = null;
			this.reportList.DataTable = null;
			this.reportList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reportList.Location = new System.Drawing.Point(0, 0);
			this.reportList.Name = "reportList";
			this.reportList.ReadOnly = false;
			this.reportList.SelectedClinetView = null;
			this.reportList.Size = new System.Drawing.Size(786, 542);
			this.reportList.TabIndex = 1;

			// 
			// ReportManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(750, 550);
			this.ComboBoxFilter_Visible = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.MinimumSize = new System.Drawing.Size(0, 0);
			this.Name = "ReportManager";
			this.Text = "Riport";

			this.panel2.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.list.ResumeLayout(false);
			this.panel1.ResumeLayout(false);

			this.ResumeLayout(false);
		}
		#endregion
	}
}
