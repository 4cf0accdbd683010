// Stands in for the Xceed grid library (outside code): row selectors and their pane.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Grid
{
	public class RowSelector : VisualGridElement
	{
		private int insertImageIndex = -1;
		internal Row row;

		public RowSelector()
		{
		}

		protected RowSelector(RowSelector template)
		{
			insertImageIndex = template.insertImageIndex;
			Font = template.Font;
			BackColor = template.BackColor;
			ForeColor = template.ForeColor;
			Paint = template.Paint;
		}

		public Row Row
		{
			get { return row; }
		}

		public int InsertImageIndex
		{
			get { return insertImageIndex; }
			set { insertImageIndex = value; }
		}

		public Color GetForeColorToPaint()
		{
			return ForeColor.IsEmpty ? SystemColors.ControlText : ForeColor;
		}

		public event GridPaintEventHandler Paint;

		/// <summary>Makes the copy of a template selector (its settings and event handlers).</summary>
		protected virtual RowSelector CreateInstance()
		{
			return new RowSelector(this);
		}

		internal RowSelector Clone()
		{
			return CreateInstance();
		}
	}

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
			set { width = value; }
		}

		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; }
		}

		public Image BackgroundImage
		{
			get { return backgroundImage; }
			set { backgroundImage = value; }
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
			set { currentImageIndex = value; }
		}

		public int DefaultImageIndex
		{
			get { return defaultImageIndex; }
			set { defaultImageIndex = value; }
		}

		public int EditImageIndex
		{
			get { return editImageIndex; }
			set { editImageIndex = value; }
		}

		public int InsertImageIndex
		{
			get { return insertImageIndex; }
			set { insertImageIndex = value; }
		}

		public int SelectedImageIndex
		{
			get { return selectedImageIndex; }
			set { selectedImageIndex = value; }
		}
	}
}
