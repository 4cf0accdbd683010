/*
 * Subclasses the Xceed grid text-box editor without adding behaviour; its constructor only runs an
 * empty component initializer.
 */
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Grid.DataTypes;

namespace Calmelix.Core.Controls
{
    public class CSGridCurrencyBox : Xceed.Grid.Editors.GridTextBox
    {
        public CSGridCurrencyBox():base()
        {
            // 設計工具需要此呼叫。
            InitializeComponent();
        }

        private void InitializeComponent()
        {
        }
    }
}
