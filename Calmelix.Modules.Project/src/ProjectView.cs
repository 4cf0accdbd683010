using System;
using Calmelix.Core;

namespace Calmelix.Modules.Project
{
	/// <summary>
	/// The folder screen of the basic project module (advanced folders switched off): only the
	/// view tab, the folder tree with the properties of the selected folder, over every folder the
	/// user sees. It has no filter or list tab; its one filter is made here and never shown.
	/// </summary>
	public class ProjectView : ProjectManager
	{
		ProjectFilter currentFilter = null;

		public ProjectView()
		{
			try
			{
				currentFilter = (ProjectFilter)Filter.New("PROJECT_FILTER", false);

				// No requery while the tabs are taken away; the load comes with OnTabBaseLoad.
				RequeryOnSelectedIndexChanged = false;
				SelectTab("view");
				RemoveTab("filter");
				RemoveTab("list");
				RequeryOnSelectedIndexChanged = true;

				ComboBoxFilter_Visible = false;
				this.Text = Log.Instance.GetClientMessage("Folders");
				view.Text = Log.Instance.GetClientMessage("Folders");
				SetClientUIProperties("ProjectView", false);
			}
			catch (Exception ex)
			{
				if (MainForm.Instance != null)
					Log.Instance.HandleException(ex);
			}
		}

		public override Filter GetCurrentFilter()
		{
			return currentFilter;
		}
	}
}
