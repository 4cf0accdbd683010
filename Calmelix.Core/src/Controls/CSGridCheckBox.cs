/*
 * Provides a grid cell editor checkbox that stores strings instead of booleans. A cell equal to
 * TrueValue ("Y" by default) is shown checked, and editing writes back TrueValue or FalseValue
 * ("N" by default). The ICellEditor methods are implemented explicitly, so the grid's set and get
 * calls go through these mappings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Microsoft.Win32;

namespace Calmelix.Core.Controls {
   public class CSGridCheckBox : Xceed.Grid.Editors.GridCheckBox, Xceed.Grid.ICellEditor {
      // Designer-specific members
      private System.ComponentModel.Container components = null;
      private string trueValue = "Y";
      public string TrueValue {
         get { return trueValue; }
         set { trueValue = value; }
      }
      private string falseValue = "N";
      public string FalseValue {
         get { return falseValue; }
         set { falseValue = value; }
      }

      //************************************************************************************
      // Constructor & Destructor
      //************************************************************************************
      public CSGridCheckBox() {
         // Call our InitializeComponent
         InitializeComponent();
      }

    /// <summary>
    /// components is never assigned in this class, so the null check keeps it from being disposed.
    /// </summary>
    protected override void Dispose( bool disposing ) {
       if (disposing)
          if (components != null)
             components.Dispose();
         base.Dispose(disposing);
      }

      #region ICellEditor Members
      void Xceed.Grid.ICellEditor.SetControlValue(object value, IFormatProvider customFormatProvider ) {
         // The comparison is exact and case-sensitive, so "y", DBNull, null or any other value
         // shows as unchecked.
         Checked = Convert.ToString(value) == trueValue;
      }

      /// <summary>
      /// Only the two configured strings can come back, so a cell that held any other value is
      /// stored as FalseValue after editing.
      /// </summary>
      object Xceed.Grid.ICellEditor.GetControlValue() {
         if (Checked) {
            return trueValue;
         }
         else {
            return falseValue;
         }
      }
      #endregion

      //*********************************************************************************
      // Designer-generated initialize function
      // all of the initialization that changes to the InitializeComponent function
      // must reside here
      //*********************************************************************************
      private void InitializeComponent() {
         this.Size = new System.Drawing.Size( 176, 24);
      }
   }
}
