/*
 * Implements an owner-drawn drop-down list whose items are Color values. Each item is painted as a
 * framed swatch, followed by its colour name passed through the client message lookup.
 * SelectedColorName reads and sets the selection by colour name. Every failure, including items
 * that are not Color, is swallowed, so drawing never throws.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Calmelix.Log;

namespace Calmelix.Core.Controls {
	public class CSColorPickerComboBox : ComboBox {
		private const int colorRectOffsX = 4;
		private const int colorRectOffsY = 2;
		private const int colorRectWidth = 25;
		private const int colorRectHeight = 11;
		/// <summary>
		/// The text starts 4 + 25 + 5 = 34 pixels from the item's left edge, which leaves a 5 pixel
		/// gap after the swatch.
		/// </summary>
		private const int colorTextOffsX = colorRectOffsX + colorRectWidth + 5;
		private const int colorTextOffsY = 1;

		public CSColorPickerComboBox() {
			InitializeComponent();
			Initialize();
		}

		private void Initialize() {
			// The control starts with no selection, so SelectedColorName returns an empty string
			// until an item is chosen.
			SelectedIndex = -1;
		}

		// Getter/Setter
		public string SelectedColorName {
			get {
				try {
					// With no selection, SelectedItem is null and unboxing it to Color throws,
					// which the catch turns into an empty string.
					return ((Color)SelectedItem).Name;
				}
				catch  {
					return string.Empty;
				}
			}
			set {
				try {
					SelectedItem = Color.FromName(value);
				}
				catch  {
				}
			}
		}

		/// <summary>
		/// Hooked to DrawItem in InitializeComponent; with OwnerDrawFixed it is called once per
		/// visible item at the fixed 24 pixel height.
		/// </summary>
		public void DrawComboItem(Object sender, DrawItemEventArgs e) {
			try {
				// We have to do a check for the index
				// otherwise the cl will get lost
				if (e.Index > -1) {
					SolidBrush TextColor = new SolidBrush(SystemColors.WindowText);
					SolidBrush BGColor = new SolidBrush(SystemColors.Window);

					// If the combobox has the focus, we have to invert the BGColor
					if (( e.State & DrawItemState.Focus) != 0) {
						TextColor = new SolidBrush(SystemColors.Window);
						BGColor = new SolidBrush(SystemColors.Highlight);
					}

					// We have to gray the BGColor if Object is not Enabled
					if (!this.Enabled) {
						// The disabled background replaces any focus background, but the text
						// brush stays as chosen above.
						BGColor = new SolidBrush(SystemColors.Control);
					}

					// Fill the Background
					e.Graphics.FillRectangle(BGColor, e.Bounds);

					// Fill the colored Rectangle
					e.Graphics.FillRectangle(new SolidBrush((Color)Items[e.Index]),
						e.Bounds.X + colorRectOffsX,
						e.Bounds.Y + colorRectOffsY,
						colorRectWidth,
						colorRectHeight);

					string name = string.Empty;
					try {
						name = ((Color)Items[e.Index]).Name;
						// If either step throws, name keeps its last assigned value, which is
						// either empty or the raw colour name.
						name = Calmelix.Core.Log.Instance.GetClientMessage(name);
					}
					catch {
					}
					// Draw the Text
					e.Graphics.DrawString(name,
						this.Font,
						TextColor,
						e.Bounds.X + colorTextOffsX,
						e.Bounds.Y + colorTextOffsY);

					// Finally, draw a frame around the colored Rectangle
					// to avoid blending problems with the lighter colors
					e.Graphics.DrawRectangle(Pens.Black,
						e.Bounds.X + colorRectOffsX -1,
						e.Bounds.Y + colorRectOffsY -1,
						colorRectWidth +1,
						colorRectHeight +1);
				}
			}
			catch {
			}
		}

		//*********************************************************************************
		// Designer-generated initialize function
		// all of the initialization that changes to the InitializeComponent function
		// must reside here
		//*********************************************************************************
		private void InitializeComponent() {
			DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			ItemHeight = 24;
			Location = new System.Drawing.Point(80, 100);
			MaxDropDownItems = 5;
			Size = new System.Drawing.Size(121, 24);
			this.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawComboItem);

		}
	}
}
