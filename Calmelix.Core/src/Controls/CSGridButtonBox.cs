/*
 * A grid cell editor built on GridCheckBox, drawn as a push button at 176 by 24 pixels, with a 16
 * by 16 image list loaded from resources.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Summary description for CSGridButtonBox.
	/// </summary>
	public class CSGridButtonBox : Xceed.Grid.Editors.GridCheckBox, Xceed.Grid.ICellEditor
	{
		private System.Windows.Forms.ImageList imageList;
		private System.ComponentModel.IContainer components;
		

		public CSGridButtonBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Ignores the incoming cell value. Each time the editor is bound to a cell it is reset to
		/// enabled and unchecked.
		/// </summary>
		void ICellEditor.SetControlValue(object value, IFormatProvider customFormatProvider)
		{
			Enabled = true;
			Checked = false;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CSGridButtonBox));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// CSGridButtonBox
			// 
			this.Appearance = System.Windows.Forms.Appearance.Button;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.Size = new System.Drawing.Size(176, 24);

		}
		#endregion
	}
}
