/*
 * Copies a square region of the Flash control's on-screen pixels into a bitmap and saves it as a
 * TIFF named by the current timestamp in the capturi subdirectory of the working directory. The
 * click handler sizes the region from the control's dimensions, copies it with BitBlt between the
 * two device contexts, then reports the saved path.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Runtime.InteropServices;

namespace SELNODEX
{
	/// <summary>
	/// Description of Form_swf.
	/// </summary>
	public partial class Form_swf : System.Windows.Forms.Form
	{
		void xpButton10_Click(object sender, System.EventArgs e)
		{	this.SetTopLevel(true);
			this.Refresh();
			Graphics s = axShockwaveFlash1.CreateGraphics();

			int w=300,h=352,h1=494;
			// Because this is integer division, the test fails only when Width < Height; otherwise
			// sizes scale from Height. For example, Height 704 gives w=600, h=704, h1=988.
			if(!(this.axShockwaveFlash1.Width/this.axShockwaveFlash1.Height<1))
			{w=this.axShockwaveFlash1.Height*300/352; h=this.axShockwaveFlash1.Height;  h1=this.axShockwaveFlash1.Height*h1/352;}
			else {w=this.axShockwaveFlash1.Width*300/h1; h=this.axShockwaveFlash1.Width*352/h1;h1   =this.axShockwaveFlash1.Width;}
			Image i = new Bitmap(w, w, s);
			Graphics g = Graphics.FromImage(i);

			IntPtr sh = s.GetHdc();
			IntPtr dh = g.GetHdc();
			
			// The source origin centers the scaled frame within the control. For example, h1=988
			// gives x=296 plus half of Width-988.
			BitBlt(dh, 0, 0, w, w, sh, 
			       h1*148/494+(axShockwaveFlash1.Width-h1)/2, 
			       h*50/352+(axShockwaveFlash1.Height-h)/2, 
			       (int)CopyPixelOperation.SourceCopy);
			
			// Both handles are released before the bitmap is used again.
			s.ReleaseHdc(sh);
			g.ReleaseHdc(dh);
			
			string stamp=DateTimeToStringMySQL(DateTime.Now).Replace(" ","_").Replace(":","-");
			Bitmap a=(Bitmap)(new Bitmap(i, w, w));
			a.Save(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"capturi"+System.IO.Path.DirectorySeparatorChar+stamp+".tif",System.Drawing.Imaging.ImageFormat.Tiff);
			MessageBox.Show("Zona vizibila a hartii a fost salvata in fisierul:\r\n"+System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"capturi"+System.IO.Path.DirectorySeparatorChar+stamp+".tif (subdirectorul `capturi` din directorul programului");
			this.Refresh();
		}

		public struct Point
        {
           public double lat;
           public double lon; 
           
            public Point(double p1, double p2)
            {
                this.lat = p1;
                this.lon = p2;
            }
        }


	}
}
