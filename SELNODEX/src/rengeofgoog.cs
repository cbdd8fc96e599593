using System;
using System.IO;
using System.Windows.Forms;


namespace SELNODEX
{
	/// <summary>
	/// Renames the web geofence chosen in googlezone: its files in goog/geof and its name in the list.
	/// </summary>
	public class rengeofgoog : rengeof
	{
		public rengeofgoog(googlezone parinte) : base(parinte.cbx_geof)
		{
			this.Name = "rengeofgoog";
			this.Text = "Rename web geofence";
		}

		protected override string dosar()
		{
			return Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar;
		}

		protected override string[] extensii()
		{
			return new string[] { ".txt", ".lnl", ".mas" };
		}
	}
}
