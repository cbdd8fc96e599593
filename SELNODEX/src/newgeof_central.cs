using System;
using System.Windows.Forms;


namespace SELNODEX
{
	/// <summary>
	/// Adds a new central geofence name to geof_centrale, once the central servers say the firm has
	/// none by that name.
	/// </summary>
	public class newgeof_central : newgeof
	{
		private geof_centrale centrala = null;

		public newgeof_central(geof_centrale parinte) : base(parinte.cbx_geof)
		{
			this.centrala = parinte;
			this.Name = "newgeof_central";
			this.Text = "Add central geofence";
		}

		/// <summary>
		/// The name must be new on the central servers too ("R:NU" from vergeof.php).
		/// </summary>
		protected override bool verificare()
		{
			string rezultat = centrala.verificaregeof(nume.Text);
			if (rezultat.IndexOf("R:DA") >= 0)
			{
				MessageBox.Show("Exista deja un geofence cu acest nume");
				return false;
			}
			if (rezultat.IndexOf("R:NU") < 0)
			{
				MessageBox.Show("Eroare de conectare la serverele centrale!");
				return false;
			}
			return true;
		}
	}
}
