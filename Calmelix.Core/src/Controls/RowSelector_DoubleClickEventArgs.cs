/*
 * Event data pairing a DataRow with a CSDataGrid; the constructor fixes both and they are exposed
 * through read-only properties.
 */
using System;
using System.Data;

namespace Calmelix.Core.Controls
{
    public class RowSelector_DoubleClickEventArgs : EventArgs
    {
        private DataRow dataRow;
        private CSDataGrid gridControl;

        public DataRow DataRow
        {
            get { return dataRow; }
        }

        public CSDataGrid GridControl
        {
            get { return gridControl; }
        }

        /// <summary>
        /// Neither argument is checked, so either property can return null.
        /// </summary>
        public RowSelector_DoubleClickEventArgs(DataRow dataRow, CSDataGrid gridControl)
        {
            this.dataRow = dataRow;
            this.gridControl = gridControl;
        }
    }
}
