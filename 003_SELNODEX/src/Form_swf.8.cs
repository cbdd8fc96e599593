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
		/// As Form1.setlanguage: tip 0 turns the built-in texts (column 3 of config/meniu.txt) into
		/// the language that config/setari_curente.txt names; another tip turns the texts of
		/// language oldL into newL. Columns are 3 plus the index that config/limbaje.txt gives.
		/// </summary>
		internal void setlanguage(int tip, string oldL, string newL)
		{
			string cfg = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar;
			string s;
			int oldI = 0, newI = -1;
			if (tip == 0)
			{
				if (!File.Exists(cfg + "setari_curente.txt")) return;
				StreamReader f = File.OpenText(cfg + "setari_curente.txt");
				while ((s = f.ReadLine()) != null)
					if (s.IndexOf("Limbaj:") == 0 && s.Length > 8) limbaj = s.Substring(7).Trim().Trim('\t');
				f.Close();
				if (limbaj == "romana") return;
				newL = limbaj;
			}
			else if (oldL == newL) return;
			else oldI = -1;
			if (!File.Exists(cfg + "limbaje.txt") || !File.Exists(cfg + "meniu.txt")) return;
			StreamReader r = File.OpenText(cfg + "limbaje.txt");
			while ((s = r.ReadLine()) != null)
			{
				string[] lim = s.Split('\t');
				if (lim.Length > 1 && lim[1] == oldL && tip != 0) oldI = int.Parse(lim[0]);
				else if (lim.Length > 1 && lim[1] == newL) newI = int.Parse(lim[0]);
			}
			r.Close();
			if (tip == 0 && newI > 0) index_limbaj = newI;
			if (oldI < 0 || newI < 0 || (tip == 0 && newI == 0)) return;
			r = File.OpenText(cfg + "meniu.txt");
			while ((s = r.ReadLine()) != null)
			{
				string[] elems = s.Split('\t');
				ProcessControls(this, elems[oldI + 3], elems[newI + 3]);
			}
			r.Close();
		}
	}
}
