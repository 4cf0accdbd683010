// Stands in for the Xceed grid library (outside code): Licenser.
// The grid has no licence check in this code; the key its callers set is only kept.

namespace Xceed.Grid
{
	public static class Licenser
	{
		private static string licenseKey = string.Empty;

		public static string LicenseKey
		{
			get { return licenseKey; }
			set { licenseKey = value; }
		}
	}
}
