using System;
using System.Windows.Forms;

namespace SELNODEX
{
	/// <summary>
	/// The add_point form used on a generated day sheet: the new row goes to the end of both
	/// smK_EditListView1 and listView2, and its listView2 index to the end of indici, so that
	/// edit row i still maps to indici entry i.
	/// </summary>
	public class add_point_fp : add_point
	{
		public add_point_fp(FP parinte) : base(parinte)
		{
			this.Name = "add_point_fp";
		}

		internal override void scrie(string[] s)
		{
			string[] rand = new string[]{s[0],s[1],s[2],"08:00:00","20:00:00","Nealocat","Nealocat","-","-","-","",s[3],s[4],s[5],s[6]};
			parinte.smK_EditListView1.Items.Add(new ListViewItem(rand));
			parinte.listView2.Items.Add(new ListViewItem(rand));
			parinte.indici += (parinte.indici.Length > 0 ? "~" : "") + (parinte.listView2.Items.Count - 1).ToString();
		}
	}
}
