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
			set { backColor = value; Invalidate(); }
		}

		public Color ForeColor
		{
			get { return foreColor; }
			set { foreColor = value; Invalidate(); }
		}

		public Font Font
		{
			get { return font; }
			set { font = value; Invalidate(); }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; Invalidate(); }
		}

		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}

		public HorizontalAlignment HorizontalAlignment
		{
			get { return horizontalAlignment; }
			set { horizontalAlignment = value; Invalidate(); }
		}

		public VerticalAlignment VerticalAlignment
		{
			get { return verticalAlignment; }
			set { verticalAlignment = value; Invalidate(); }
		}

		/// <summary>The element's area in its own coordinates; empty when it is not displayed.</summary>
		public Rectangle ClientRectangle
		{
			get { return Rectangle.Empty; }
		}

		public Point PointToScreen(Point point)
		{
			return point;
		}

		public event EventHandler DoubleClick;

		internal void Invalidate()
		{
		}
	}

	/// <summary>A set of visual settings (the alternating data row styles of CSDataGrid).</summary>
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
