using System;
using System.Windows.Forms;
using Internet;
using System.Net.NetworkInformation;
using System.Net.Sockets;


using SELNODEX.data_traffic.reports;
using SELNODEX.data_traffic;
using SELNODEX.fleet_view;
using SELNODEX.DrawTools;
using SELNODEX.Classes;
namespace SELNODEX
{
	public partial class FP : System.Windows.Forms.Form
	{
		private void print_3_Click(object sender, EventArgs e)
		{
			if (this.tabControl18.SelectedIndex == 0)
			{
				if (this.treeList3.Items.Count < 1)
				{
					MessageBox.Show("Nu aveti ce printa");
				}
				else
				{
					SELNODEX.FrmDateTiparire frmDateTiparire = new SELNODEX.FrmDateTiparire();
					frmDateTiparire.ListaInregistrari = this.treeList3;
					frmDateTiparire.lungimi = "0,10;1,10;2,20;3,10;4,1;5,60";
					frmDateTiparire.alinieri = "0,L;1,L;2,L;3,L;4,L;5,L";
					frmDateTiparire.titlu = this.tip_raport.Text+"\r\n"+this.from3.Value.ToString()+ " ~ " +this.to3.Value.ToString();
					frmDateTiparire.ShowDialog(this);
				}
			}
			else
			{
				if (this.tabControl18.SelectedIndex == 1)
				{
					if (this.listView5.Items.Count < 1)
					{
						MessageBox.Show("Nu aveti ce printa");
					}
					else
					{
						SELNODEX.FrmDateTiparire frmDateTiparire2 = new SELNODEX.FrmDateTiparire();
						frmDateTiparire2.ListaInregistrari = this.listView5;
						frmDateTiparire2.lungimi = "0,9;1,20;2,6;3,6;4,6;5,6;6,6;7,6;8,6;9,6";
						frmDateTiparire2.alinieri = "0,L;1,L;2,R;3,R;4,R;5,R;6,R;7,R;8,R;9,R";
						frmDateTiparire2.titlu = this.tip_raport.Text+"\r\n"+this.from3.Value.ToString()+ " ~ " +this.to3.Value.ToString();
						frmDateTiparire2.ShowDialog(this);
					}
				}
			}
		}
	}
}
