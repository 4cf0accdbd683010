/*
 * Implements a TextBox subclass that only sets a default size of 176 by 24 pixels and disposes its
 * designer container; it adds no masking behaviour of its own, so any mask has to be handled by
 * whoever uses it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Calmelix.Core.Controls {
   public class CSMaskedTextBox : System.Windows.Forms.TextBox {
      // Designer-specific members
      private System.ComponentModel.Container components = null;
      //************************************************************************************
      // Constructor & Destructor
      //************************************************************************************

      public CSMaskedTextBox() {
         // Call our InitializeComponent
         InitializeComponent();
      }

      protected override void Dispose( bool disposing ) {
         // components stays null in this class, so nothing beyond the base TextBox is released
         // here.
         if (disposing)
            if (components != null)
               components.Dispose();
         base.Dispose(disposing);
      }
      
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
