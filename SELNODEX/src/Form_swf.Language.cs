using System;
using System.IO;
using System.Windows.Forms;

namespace SELNODEX
{
	public partial class Form_swf : System.Windows.Forms.Form
	{
		/// <summary>
		/// As Form1.ProcessControls: every text equal to oldt, list view column headers included,
		/// becomes newt. Form_swf has no menu strip.
		/// </summary>
		public void ProcessControls(Control ctrl, string oldt, string newt)
		{
			if (ctrl.Text == oldt) ctrl.Text = newt;
			foreach (Control c in ctrl.Controls)
			{
				if (c is ListView)
					foreach (ColumnHeader ch in ((ListView)c).Columns)
						if (ch.Text == oldt) ch.Text = newt;
				ProcessControls(c, oldt, newt);
			}
		}

		/// <summary>
		/// As FP.setlanguage: the built-in texts (column 3 of config/meniu.txt) become the language that
		/// config/setari_curente.txt names, in column 3 plus the index that config/limbaje.txt gives it.
		/// </summary>
		internal void setlanguage(int tip, string oldL, string newL)
		{
			string cfg = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar;
			string s;
			int newI = -1;
			if (tip != 0 || !File.Exists(cfg + "setari_curente.txt")) return;
			StreamReader f = File.OpenText(cfg + "setari_curente.txt");
			while ((s = f.ReadLine()) != null)
				if (s.IndexOf("Limbaj:") == 0 && s.Length > 8) limbaj = s.Substring(7).Trim().Trim('\t');
			f.Close();
			if (limbaj == "romana") return;
			if (!File.Exists(cfg + "limbaje.txt") || !File.Exists(cfg + "meniu.txt")) return;
			StreamReader r = File.OpenText(cfg + "limbaje.txt");
			while ((s = r.ReadLine()) != null)
			{
				string[] lim = s.Split('\t');
				if (lim.Length > 1 && lim[1] == limbaj) newI = int.Parse(lim[0]);
			}
			r.Close();
			if (newI <= 0) return;
			index_limbaj = newI;
			r = File.OpenText(cfg + "meniu.txt");
			while ((s = r.ReadLine()) != null)
			{
				string[] elems = s.Split('\t');
				if (elems.Length>newI+3)
					ProcessControls(this, elems[3], elems[newI + 3]);
			}
			r.Close();
		}
	}
}
