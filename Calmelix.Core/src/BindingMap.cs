/*
 * Holds one fixed pairing of a Windows Forms control, a property name and a data member name; the
 * values are set only by the three-argument constructor and exposed through read-only properties.
 */
using System.Windows.Forms;
using Calmelix.Core.Forms;

namespace Calmelix.Core
{
	public class BindingMap
    {
        #region Fields

        private Control control;

        private string propertyName = string.Empty;

        private string dataMember = string.Empty;

        #endregion

        /// <summary>
        /// Leaves the control null and both names empty, and nothing can change them afterwards.
        /// </summary>
        public BindingMap()
        {

        }

        public BindingMap(Control control, string propertyName, string dataMember)
        {
            this.control = control;
            this.propertyName = propertyName;
            this.dataMember = dataMember;
        }

        #region Properties

        public Control Control { get { return control; } }

        public string PropertyName { get { return propertyName; } }

        public string DataMember { get { return dataMember; } }

        #endregion
	}
}
