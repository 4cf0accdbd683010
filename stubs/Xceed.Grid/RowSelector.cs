// Stands in for the Xceed grid library (outside code): row selectors and their pane.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Grid
{
	/// <summary>The box left of a row; it shows the row's state and can be painted by handlers.</summary>
	public class RowSelector : VisualGridElement
	{
		private int insertImageIndex = -1;
		internal Row row;

		public RowSelector()
		{
		}

		/// <summary>Copy constructor for templates: settings and event handlers are copied.</summary>
		protected RowSelector(RowSelector template)
		{
			CopyVisual(template);
			insertImageIndex = template.insertImageIndex;
			Paint = template.Paint;
		}

		/// <summary>The row the selector belongs to.</summary>
		public Row Row
		{
			get { return row; }
		}

		/// <summary>Image of the pane's ImageList shown for an insertion row (-1: the pane's).</summary>
		public int InsertImageIndex
		{
			get { return insertImageIndex; }
			set { if (insertImageIndex != value) { insertImageIndex = value; Invalidate(); } }
		}

		public Color GetForeColorToPaint()
		{
			if (!ForeColor.IsEmpty)
				return ForeColor;
			if (row != null && !row.ForeColor.IsEmpty)
				return row.ForeColor;
			return SystemColors.ControlText;
		}

		public Color GetBackColorToPaint()
		{
			if (!BackColor.IsEmpty)
				return BackColor;
			if (grid != null && !grid.RowSelectorPane.BackColor.IsEmpty)
				return grid.RowSelectorPane.BackColor;
			return SystemColors.Control;
		}

		public event GridPaintEventHandler Paint;

		/// <summary>Raised after the selector's background and state image are drawn.</summary>
		protected virtual void OnPaint(GridPaintEventArgs e)
		{
			GridPaintEventHandler handler = Paint;
			if (handler != null)
				handler(this, e);
		}

		internal void RaisePaint(GridPaintEventArgs e)
		{
			OnPaint(e);
		}

		/// <summary>Makes the copy of a template selector (its settings and event handlers).</summary>
		protected virtual RowSelector CreateInstance()
		{
			return new RowSelector(this);
		}

		internal RowSelector Clone()
		{
			return CreateInstance();
		}

		internal override Rectangle DisplayBounds
		{
			get { return grid == null || row == null ? Rectangle.Empty : grid.GetRowSelectorBounds(row); }
		}
	}

	/// <summary>The band of row selectors left of the rows.</summary>
	public class RowSelectorPane : VisualGridElement
	{
		private int width = 18;
		private ImageList imageList;
		private Image backgroundImage;
		private ContentAlignment backgroundImageAlignment = ContentAlignment.MiddleCenter;
		private ImageStyle backgroundImageStyle = ImageStyle.Centered;
		private int currentImageIndex = -1;
		private int defaultImageIndex = -1;
		private int editImageIndex = -1;
		private int insertImageIndex = -1;
		private int selectedImageIndex = -1;

		public int Width
		{
			get { return width; }
			set { if (width != value) { width = Math.Max(0, value); InvalidateLayout(); } }
		}

		/// <summary>The state images (current, edit, insert, selected, default) by index.</summary>
		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; Invalidate(); }
		}

		public Image BackgroundImage
		{
			get { return backgroundImage; }
			set { backgroundImage = value; Invalidate(); }
		}

		public ContentAlignment BackgroundImageAlignment
		{
			get { return backgroundImageAlignment; }
			set { backgroundImageAlignment = value; }
		}

		public ImageStyle BackgroundImageStyle
		{
			get { return backgroundImageStyle; }
			set { backgroundImageStyle = value; }
		}

		public int CurrentImageIndex
		{
			get { return currentImageIndex; }
			set { currentImageIndex = value; Invalidate(); }
		}

		public int DefaultImageIndex
		{
			get { return defaultImageIndex; }
			set { defaultImageIndex = value; Invalidate(); }
		}

		public int EditImageIndex
		{
			get { return editImageIndex; }
			set { editImageIndex = value; Invalidate(); }
		}

		public int InsertImageIndex
		{
			get { return insertImageIndex; }
			set { insertImageIndex = value; Invalidate(); }
		}

		public int SelectedImageIndex
		{
			get { return selectedImageIndex; }
			set { selectedImageIndex = value; Invalidate(); }
		}
	}
}
