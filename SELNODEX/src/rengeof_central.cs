using System;
using System.IO;
using System.Windows.Forms;


namespace SELNODEX
{
	/// <summary>
	/// Renames a central geofence of the firm: on the central servers, in the local copy of its files and in the list of geof_centrale.
	/// </summary>
	public class rengeof_central : rengeof
	{
		private geof_centrale centrala = null;

		public rengeof_central(geof_centrale parinte) : base(parinte.cbx_geof)
		{
			this.centrala = parinte;
			this.Name = "rengeof_central";
			this.Text = "Rename central geofence";
		}

		protected override string dosar()
		{
			return Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing_centrale" + Path.DirectorySeparatorChar + centrala.cbx_harta.Text + Path.DirectorySeparatorChar;
		}

		/// <summary>
		/// The new name must be free on the central servers (vergeof.php); after rengeof.php answers
		/// "R:DA", the list of central geofences takes it too.
		/// </summary>
		protected override bool verificare()
		{
			string rezultat = centrala.verificaregeof(nume.Text);
			if (geofuri.Items.IndexOf(nume.Text) >= 0 || rezultat.IndexOf("R:DA") >= 0)
			{
				MessageBox.Show("Exista deja un geofence cu acest nume");
				return false;
			}
			if (rezultat.IndexOf("R:NU") < 0)
			{
				MessageBox.Show("Eroare de conectare la serverele centrale!");
				return false;
			}
			rezultat = centrala.renamegeof(oldnume.Text, nume.Text);
			if (rezultat.IndexOf("R:DA") < 0)
			{
				MessageBox.Show("Geofence-ul nu a fost redenumit:\r\n" + rezultat);
				return false;
			}
			string fis = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "geozone_centrale.txt";
			if (File.Exists(fis))
			{
				string[] linii = File.ReadAllLines(fis);
				for (int i = 0; i < linii.Length; i++)
					if (linii[i].StartsWith(oldnume.Text + "\t"))
						linii[i] = nume.Text + linii[i].Substring(oldnume.Text.Length);
				File.WriteAllLines(fis, linii);
			}
			return true;
		}
	}
}
