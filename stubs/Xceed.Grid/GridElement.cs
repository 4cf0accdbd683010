// Stands in for the Xceed grid library (outside code): the base grid elements.

using System;
using System.Drawing;

namespace Xceed.Grid
{
	public abstract class GridElement
	{
		internal GridControl grid;

		public GridControl ParentGrid
		{
			get { return grid; }
		}
	}

	public abstract class VisualGridElement : GridElement
	{
		private Color backColor = Color.Empty;
		private Color foreColor = Color.Empty;
		private Font font;
		private bool visible = true;
		private bool readOnly;
		private HorizontalAlignment horizontalAlignment = HorizontalAlignment.Default;
		private VerticalAlignment verticalAlignment = VerticalAlignment.Default;

		public Color BackColor
		{
			get { return backColor; }
			set { if (backColor != value) { backColor = value; Invalidate(); } }
		}

		public Color ForeColor
		{
			get { return foreColor; }
			set { if (foreColor != value) { foreColor = value; Invalidate(); } }
		}

		/// <summary>The element's own font, else the one it inherits (its grid's).</summary>
		public Font Font
		{
			get { return font ?? (grid != null ? grid.Font : System.Windows.Forms.Control.DefaultFont); }
			set { if (!Equals(font, value)) { font = value; InvalidateLayout(); } }
		}

		/// <summary>The font set on the element itself (null: the painting takes the next one out).</summary>
		internal Font OwnFont
		{
			get { return font; }
		}

		public bool Visible
		{
			get { return visible; }
			set { if (visible != value) { visible = value; InvalidateLayout(); } }
		}

		public bool ReadOnly
		{
			get { return readOnly; }
			set { if (readOnly != value) { readOnly = value; Invalidate(); } }
		}

		public HorizontalAlignment HorizontalAlignment
		{
			get { return horizontalAlignment; }
			set { if (horizontalAlignment != value) { horizontalAlignment = value; Invalidate(); } }
		}

		public VerticalAlignment VerticalAlignment
		{
			get { return verticalAlignment; }
			set { if (verticalAlignment != value) { verticalAlignment = value; Invalidate(); } }
		}

		/// <summary>The element's area in its own coordinates; empty when it is not displayed.</summary>
		public Rectangle ClientRectangle
		{
			get
			{
				Rectangle bounds = DisplayBounds;
				return bounds.IsEmpty ? Rectangle.Empty : new Rectangle(Point.Empty, bounds.Size);
			}
		}

		/// <summary>Converts a point of the element's own coordinates to screen coordinates.</summary>
		public Point PointToScreen(Point point)
		{
			if (grid == null)
				return point;
			Rectangle bounds = DisplayBounds;
			return grid.PointToScreen(new Point(bounds.X + point.X, bounds.Y + point.Y));
		}

		public event EventHandler DoubleClick;

		/// <summary>Where the element is drawn, in the grid's client coordinates (empty when not shown).</summary>
		internal virtual Rectangle DisplayBounds
		{
			get { return Rectangle.Empty; }
		}

		internal void RaiseDoubleClick()
		{
			EventHandler handler = DoubleClick;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		/// <summary>Copies the settings and the DoubleClick handlers of a template element.</summary>
		internal void CopyVisual(VisualGridElement template)
		{
			backColor = template.backColor;
			foreColor = template.foreColor;
			font = template.font;
			visible = template.visible;
			readOnly = template.readOnly;
			horizontalAlignment = template.horizontalAlignment;
			verticalAlignment = template.verticalAlignment;
			DoubleClick = template.DoubleClick;
		}

		internal void Invalidate()
		{
			if (grid != null)
				grid.InvalidateGrid();
		}

		internal void InvalidateLayout()
		{
			if (grid != null)
				grid.InvalidateLayout();
		}
	}

	/// <summary>A set of visual settings (for example the alternating data row styles).</summary>
	public class VisualGridElementStyle
	{
		private Color backColor = Color.Empty;
		private Color foreColor = Color.Empty;
		private Font font;

		public Color BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}

		public Color ForeColor
		{
			get { return foreColor; }
			set { foreColor = value; }
		}

		public Font Font
		{
			get { return font; }
			set { font = value; }
		}
	}
}
