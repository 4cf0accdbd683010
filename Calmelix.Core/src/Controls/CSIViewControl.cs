/*
 * Contract for a control bound to a DataView with a current DataRow, offering init bracketing,
 * positioning by ID and New/Copy/Delete/Undo commands shaped as event handlers.
 */
using System;
using System.Data;

namespace Calmelix.Core.Controls { 
	public interface CSIViewControl
	{
		DataView DataView{get;set;}
		DataRow CurrentRow{get;set;}

		void MoveToIDobj(object ID);
		void BeginInit();
		void EndInit();
		void FinishEditing();
		void New(object sender, System.EventArgs e);
		void Copy( object sender, System.EventArgs e );
		void Delete(object sender, System.EventArgs e);
		void Undo(object sender, System.EventArgs e);
		void Position_Changed(object sender, System.EventArgs e);
	}
}
