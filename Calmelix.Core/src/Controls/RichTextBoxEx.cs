using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// RichTextBox that can mark parts of its text as links and can grow to the height of its text.
	/// A link is text with the link look (blue, underlined); a click on it raises LinkClicked with
	/// the link text, as for the URLs the RichTextBox finds itself.
	/// </summary>
	public class RichTextBoxEx : System.Windows.Forms.RichTextBox
	{
		private bool autoResizeHeight = false;

		public RichTextBoxEx()
		{
		}

		/// <summary>
		/// When set, the height follows the text whenever the text or the width changes.
		/// </summary>
		[DefaultValue(false), Browsable(true)]
		public bool AutoResizeHeight
		{
			get { return autoResizeHeight; }
			set
			{
				autoResizeHeight = value;
				ResizeHeight();
			}
		}

		/// <summary>
		/// Gives the selected text the link look (true) or takes it away (false).
		/// </summary>
		public void SetSelectionLink(bool link)
		{
			Font font = this.SelectionFont != null ? this.SelectionFont : this.Font;
			FontStyle style = link ? (font.Style | FontStyle.Underline) : (font.Style & ~FontStyle.Underline);
			this.SelectionFont = new Font(font, style);
			this.SelectionColor = link ? Color.Blue : this.ForeColor;
		}

		/// <summary>
		/// The link under the cursor is found by the underline of the clicked character and its
		/// neighbours. The selection is put back afterwards.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (e.Button != MouseButtons.Left || this.TextLength == 0)
			{
				return;
			}

			int index = this.GetCharIndexFromPosition(e.Location);
			int selectionStart = this.SelectionStart;
			int selectionLength = this.SelectionLength;
			try
			{
				if (!IsLinkAt(index))
				{
					return;
				}
				int start = index;
				while (start > 0 && IsLinkAt(start - 1))
				{
					start--;
				}
				int end = index + 1;
				while (end < this.TextLength && IsLinkAt(end))
				{
					end++;
				}
				this.Select(selectionStart, selectionLength);
				OnLinkClicked(new LinkClickedEventArgs(this.Text.Substring(start, end - start)));
			}
			finally
			{
				this.Select(selectionStart, selectionLength);
			}
		}

		private bool IsLinkAt(int index)
		{
			this.Select(index, 1);
			return this.SelectionFont != null && this.SelectionFont.Underline;
		}

		/// <summary>
		/// Under Mono the font and colours set before the handle is made are given to the text when it
		/// is made, which leaves an empty first run in the old font on a line; where such a line was
		/// wrapped, merging it drops that run and the layout stops with ArgumentException (its table
		/// of kerning fonts gets the next run's font twice). The merged line goes through the next
		/// layout, so it is laid out again until it goes through, at most once a line.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			try
			{
				base.OnHandleCreated(e);
			}
			catch (ArgumentException)
			{
				for (int line = this.Lines.Length; ; line--)
				{
					try
					{
						OnFontChanged(e);
						break;
					}
					catch (ArgumentException)
					{
						if (line <= 0)
						{
							throw;
						}
					}
				}
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			ResizeHeight();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			ResizeHeight();
		}

		/// <summary>
		/// The height becomes the bottom of the last character's line plus the borders.
		/// </summary>
		private void ResizeHeight()
		{
			if (!autoResizeHeight)
			{
				return;
			}
			int height = this.Font.Height;
			if (this.TextLength > 0)
			{
				height += this.GetPositionFromCharIndex(this.TextLength - 1).Y;
			}
			height += this.Height - this.ClientSize.Height + 4;
			if (this.Height != height)
			{
				this.Height = height;
			}
		}
	}
}
