/*
 * A TextBox that shows a grey italic hint label while it holds no text; the label is a child of
 * the box, resized on bounds and font changes, and shown or hidden on each TextChanged.
 */
using System;

using System.Drawing;

using System.Windows.Forms;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Description résumée de CSTextBox.
	/// </summary>
	public class CSTextBox : TextBox
	{
		#region events
		#endregion
		private Label l;
		/// <summary>
		/// Texte par défaut affiché en grisé
		/// </summary>
		public string NullText
		{
			get
			{
				return this.l.Text;
			}
			set
			{
				this.l.Text = value;
			}
		} //EO NullText

		public Color NullTextForeColor
		{
			get
			{
				return this.l.ForeColor;
			}
			set
			{
				this.l.ForeColor = value;
			}
		} //EO NullTextForeColor		

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore (x, y, width, height, specified);
			// Keeps the hint label the same size as the box after each resize.
			this.l.Size = this.Size;
		}

		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				this.l.Font = new Font(value.Name,value.Size,FontStyle.Italic);
				this.l.Size = this.Size;
			}
		} //EO Font

		public CSTextBox()
		{
			this.TextChanged+=new EventHandler(parentTextBox_TextChanged);

			this.l = new Label();
			this.l.Text = string.Empty;
			this.l.Location = new Point(3,1);
			this.l.Size = this.Size;
			this.l.ForeColor = Color.LightGray;
			this.l.Font = new Font(this.Font.Name,this.Font.Size,FontStyle.Italic);
			// Added as a child of the box, so the location (3,1) is relative to the box.
			this.Controls.Add(l);
			this.l.Click +=new EventHandler(l_Click);
		}

		private void l_Click(object sender, EventArgs e)
		{
			// Clicks on the visible hint land on the label, so focus is passed on to the box.
			this.Focus();
		}

		private void parentTextBox_TextChanged(object sender, EventArgs e)
		{
			this.CustomPaint();
		}

		private void CustomPaint()
		{
			// Typing a first character hides the hint; deleting the last one shows it again.
			if (this.Text == string.Empty)
			{
				this.l.Visible = true;
			}
			else
				this.l.Visible = false;
		}
	}
}
