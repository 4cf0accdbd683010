using System;
using Oracle.DataAccess.Client;

namespace Calmelix.Core
{
	/// <summary>
	/// The DataLayer members of the folder module (Calmelix.Modules.Project).
	/// </summary>
	public partial class DataLayer
	{
		#region folders

		/// <summary>
		/// Copies the sub-folder tree of the source folder (names, types, statuses, attributes; no
		/// invoices or documents) under the destination folder.
		/// </summary>
		public void P_COPY_PROJECT_STRUCTURE(object sourceProjectId, object destinationProjectId)
		{
			ExecuteProcedure("P_COPY_PROJECT_STRUCTURE", sourceProjectId, destinationProjectId);
		}

		#endregion
	}
}
