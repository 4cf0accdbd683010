using System;
using System.ComponentModel;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Company.Controls
{
	/// <summary>
	/// Filter panel of the partner manager. It works on the "PARTNER_FILTER" type. Partners are not
	/// kept in folders, so the folder selector of the base panel is not shown.
	/// </summary>
	public class CSPartnerFilter2 : CSFilter
	{
		private System.ComponentModel.IContainer components = null;

		public CSPartnerFilter2()
		{
			InitializeComponent();
			try
			{
				// The type key matches the one PartnerManager uses when it removes temporary
				// filters on closing.
				filterType = "PARTNER_FILTER";
				filters = DataPool.Instance.PartnerFilters;
				clientViews = ClientViews.Instance.GetClientViews(ClientViewType.Partner);
			}
			catch (Exception e)
			{
				if (MainForm.Instance != null)
					Log.Instance.HandleException(e);
			}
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

		private void InitializeComponent()
		{
			this.panelSelector.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelSelector
			// 
			this.panelSelector.Size = new System.Drawing.Size(0, 550);
			// 
			// projectSelector
			// 
			this.projectSelector.Visible = false;
			// 
			// CSPartnerFilter2
			// 
			this.Name = "CSPartnerFilter2";
			this.panelSelector.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
