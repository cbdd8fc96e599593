/*
 * Shapes a Form or Button to the opaque part of a bitmap: the control is sized to the bitmap and
 * given it as background, and its Region is built by CalculateControlGraphicsPath. Any pixel whose
 * colour equals the top-left pixel is cut away. Other control types are only resized.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SELNODEX
{
	public class BitmapRegion
	{
		internal string limbaj = "romana";
		internal int index_limbaj = 0;
		public BitmapRegion()
		{
		}
		public static void CreateControlRegion(Control control, Bitmap bitmap)
		{

			if (control == null || bitmap == null) return;

			control.Width = bitmap.Width;
			control.Height = bitmap.Height;

			//For Form
			if (control is Form)
			{
				Form form = (Form)control;

				form.Width += 15;
				form.Height += 35;
				form.FormBorderStyle = FormBorderStyle.None;
				form.BackgroundImage = bitmap;
				GraphicsPath graphicsPath = CalculateControlGraphicsPath(bitmap);

				form.Region = new Region(graphicsPath);

			}
			else if (control is Button)
			{
				Button button = (Button)control;
				button.Text = "";
				button.Cursor = Cursors.Hand;

				button.BackgroundImage = bitmap;
				GraphicsPath graphicsPath = CalculateControlGraphicsPath(bitmap);

				button.Region = new Region(graphicsPath);
			}
		}
		private static GraphicsPath CalculateControlGraphicsPath(Bitmap bitmap)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			// The key colour is taken from pixel (0, 0), so every pixel of that exact colour
			// anywhere in the image is left out of the region.
			Color colorTransparent = bitmap.GetPixel(0, 0);
			int colOpaquePixel = 0;

			for (int row = 0; row < bitmap.Height; row++)
			{
				colOpaquePixel = 0;
				for (int col = 0; col < bitmap.Width; col++)
				{
					if (bitmap.GetPixel(col, row) != colorTransparent)
					{
						colOpaquePixel = col;
						int colNext = col;

						// Extends the run to the next key-coloured pixel, e.g. opaque columns 3 to
						// 6 and key colour at 7 add a 1-pixel-high rectangle at x 3, width 4, and
						// scanning resumes at column 8.
						for (colNext = colOpaquePixel; colNext < bitmap.Width; colNext++)
							if (bitmap.GetPixel(colNext, row) == colorTransparent) break;

						graphicsPath.AddRectangle(new Rectangle(colOpaquePixel, row, colNext - colOpaquePixel, 1));
						col = colNext;
					}
				}
			}

			return graphicsPath;
		}
	}
}
