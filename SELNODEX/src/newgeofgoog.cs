using System;
using System.Windows.Forms;


namespace SELNODEX
{
	/// <summary>
	/// Adds a new web geofence name to googlezone; its files in goog/geof are written when it is
	/// saved.
	/// </summary>
	public class newgeofgoog : newgeof
	{
		public newgeofgoog(googlezone parinte) : base(parinte.cbx_geof)
		{
			this.Name = "newgeofgoog";
			this.Text = "Add web geofence";
		}
	}
}
