using System;
using System.Windows.Forms;

namespace SELNODEX
{
	/// <summary>
	/// The add_point form used to change the row selected in the parent's route-sheet template
	/// (listView1): point, map and address go to columns 0 to 2, the client columns 3 to 6 to
	/// columns 11 to 14, as edit_point_fp does for a day's sheet.
	/// </summary>
	public class edit_point : add_point
	{
		public edit_point(FP parinte) : base(parinte)
		{
			this.Name = "edit_point";
			this.Text = "Edit points";
		}

		internal override void scrie(string[] s)
		{
			ListViewItem r = parinte.listView1.SelectedItems[0];
			r.SubItems[0].Text = s[0];
			r.SubItems[1].Text = s[1];
			r.SubItems[2].Text = s[2];
			r.SubItems[11].Text = s[3];
			r.SubItems[12].Text = s[4];
			r.SubItems[13].Text = s[5];
			r.SubItems[14].Text = s[6];
		}
	}
}
