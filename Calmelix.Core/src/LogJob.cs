/*
 * Bundles a cursor and a status text into one value type; the constructor sets both public fields,
 * which stay writable afterwards.
 */
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using Calmelix.Log;
using Calmelix.Core.Forms;
using Ionic.Zip;

namespace Calmelix.Core
{
    public struct LogJob
    {
        public Cursor Cursor;
        public string StatusText;

        public LogJob(Cursor c, string st)
        {
            Cursor = c;
            StatusText = st;
        }
    }
}
