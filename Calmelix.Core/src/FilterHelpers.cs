using System;
using System.Collections;

namespace Calmelix.Core
{
	/// <summary>
	/// Helpers of the filter controls.
	/// </summary>
	public static class FilterHelpers
	{
		/// <summary>
		/// The ids (as text) of a stored list of favourite trees of the given kind (PROJECT: folder
		/// ids): an ArrayList, or a text of ids separated by commas or semicolons; empty for null
		/// or DBNull.
		/// </summary>
		public static ArrayList FavoriteTrees(object favoriteIds, string kind)
		{
			ArrayList ids = new ArrayList();
			if (favoriteIds is ICollection)
			{
				foreach (object id in (ICollection)favoriteIds)
					ids.Add(Convert.ToString(id));
			}
			else if (favoriteIds != null && favoriteIds != DBNull.Value)
			{
				foreach (string id in Convert.ToString(favoriteIds).Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
					ids.Add(id.Trim());
			}
			return ids;
		}
	}
}
