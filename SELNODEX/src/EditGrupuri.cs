using System;
using System.Windows.Forms;

namespace SELNODEX
{
	/// <summary>
	/// Changes the name and the firm of the group selected in EditGroup (update_g_sg.php,
	/// tip=upg), the same window as AddGrupuri.
	/// </summary>
	public class EditGrupuri : AddGrupuri
	{
		private string idg;

		public EditGrupuri(EditGroup parinte) : base(parinte)
		{
			this.idg = parinte.lst_grupuri.SelectedItems[0].SubItems[0].Text;
			this.Name = "EditGrupuri";
			this.Text = "Edit Groups";
		}

		protected override string parametri()
		{
			return "&tip=upg&idg=" + Uri.EscapeDataString(idg);
		}
	}
}
