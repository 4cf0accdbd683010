using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// A clickable image in a grid cell (its editor and viewer); the number picks the image, so
	/// two columns can show different ones. The grid draws its BackgroundImage in the cells.
	/// </summary>
	public class CSGridImageBox : Control
	{
		public CSGridImageBox(int imageIndex)
		{
			Image[] images = new Image[] { Calmelix.Core.Properties.Resources.load_data16, Calmelix.Core.Properties.Resources.invoice16 };
			this.BackgroundImage = images[Math.Max(0, Math.Min(imageIndex, images.Length - 1))];
			this.BackgroundImageLayout = ImageLayout.Center;
			this.Cursor = Cursors.Hand;
		}
	}
}
