/*
 * Turns the point list into a KML file, saves it as goog/puncte.kml under the current directory
 * and opens it in Google Earth. The other handlers open the import, export, point-check and
 * address dialogs. The address handler first downloads the county's locality list from a server.
 * The gtext rich text box is shared scratch space: it holds the KML before saving and the server
 * reply before parsing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Diagnostics;
using Microsoft.Win32;
namespace SELNODEX
{
	/// <summary>
	/// Summary description for geofpunctecentrale.
	/// </summary>
	public partial class geofpunctecentrale : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds one '\n'-separated line per point type, splits it back apart, and writes the KML
		/// from the pieces.
		/// </summary>
		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			String m="";
			int k=0;
			for(;k<this.lst_tip.Items.Count;k++)
			{
				m=m+(m.Length>0?"\n":"")+"Tip "+this.lst_tip.Items[k].SubItems[0].Text;
				String mesaj="";
				int a=0;
				int b=0;
				for(;b<this.listView1.Items.Count;b++)
				{
					// Column 8 of a point row holds its type, matched against column 0 of lst_tip.
					// Each match appends six tab-prefixed columns: 0, 2, 5, 6, 9 and 10.
					if(listView1.Items[b].SubItems[8].Text == this.lst_tip.Items[k].SubItems[0].Text)
					{
						mesaj=mesaj+"\t"+this.listView1.Items[b].SubItems[0].Text+"\t"+this.listView1.Items[b].SubItems[2].Text+"\t"+this.listView1.Items[b].SubItems[5].Text+"\t"+this.listView1.Items[b].SubItems[6].Text+"\t"+this.listView1.Items[b].SubItems[9].Text+"\t"+this.listView1.Items[b].SubItems[10].Text;
						a=a+1;
					}
				}
				m=m+"("+a+")"+this.lst_tip.Items[k].SubItems[1].Text+mesaj;
			}
			gtext.Text="<Folder><name>Points "+this.firma+"</name><open>1</open>";
			String[] tipuri = m.Split('\n');
			for(k=0;k<tipuri.Length;k++)
			{
				String[] puncte = tipuri[k].Split('\t');
				String culoare = puncte[0].Substring(puncte[0].LastIndexOf(")")+1);
				puncte[0]=puncte[0].Substring(0,puncte[0].LastIndexOf(")")+1);
				gtext.AppendText("<Folder>\n<name>"+puncte[0]+"</name>\n<open>1</open>\n");
				int a=0;
				// Everything after the header comes in groups of six fields. For example, 13
				// tab-separated parts give (13-1)/6 = 2 placemarks.
				while(a<(puncte.Length-1)/6)
				{
					try
					{
						// Columns 9 and 10 are divided by 3600 and rounded to 12 decimals, so
						// 162000 becomes 45. The invariant culture keeps a dot as the decimal
						// separator in the KML.
						String x=Math.Round(Double.Parse(puncte[1+6*a+4])/3600,12).ToString(System.Globalization.CultureInfo.InvariantCulture);
						String y=Math.Round(Double.Parse(puncte[1+6*a+5])/3600,12).ToString(System.Globalization.CultureInfo.InvariantCulture);
						// KML coordinates take longitude first, so y (column 10) comes before x
						// (column 9). The icon is an absolute GIF path with its backslashes turned
						// into forward slashes.
						gtext.AppendText("<Placemark>\n<name>P"+(a+1)+"</name>\n<description><![CDATA["+puncte[1+6*a]+"<br>"+puncte[1+6*a+1]+"<br>d="+puncte[1+6*a+2]+";t="+puncte[1+6*a+3]+"]]></description>\n<LookAt>\n<longitude>"+y+"</longitude>\n<latitude>"+x+"</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>"+Directory.GetCurrentDirectory().Replace("\\","/")+"/image/GIF/"+culoare+".gif</href></Icon></IconStyle></Style><Point><coordinates>"+y+","+x+",0</coordinates>\n</Point>\n</Placemark>\n");
					}
					catch
					{
						// On a value that does not parse, this shows the point's first field and
						// its raw coordinates, then returns before anything is written to disk.
						MessageBox.Show(puncte[1+a*6]+";"+puncte[1+6*a+4]+";"+puncte[1+6*a+5]);
						return;
					}
					a=a+1;
				}
				gtext.AppendText("</Folder>\n");
			}
			gtext.AppendText("</Folder>");
			// Any old file is removed before the box's plain text is saved in its place.
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"puncte.kml"))
			{
				File.Delete(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"puncte.kml");
			}
			this.gtext.SaveFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"puncte.kml",RichTextBoxStreamType.PlainText);
			Process proces = new Process();
			
			// The first executable path is tried, then the second. The message appears only if
			// neither one starts.
			try
			{
				
				proces.StartInfo.FileName = @"C:\Program Files\Google\Google Earth\client\googleearth.exe";
				proces.StartInfo.Arguments = "\""+Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+@"goog"+Path.DirectorySeparatorChar+"puncte.kml"+"\"";
				proces.Start();
			}
			catch
			{
				try
				{
					proces.StartInfo.FileName = @"C:\Program Files\Google\Google Earth\GoogleEarth.exe";
					proces.StartInfo.Arguments = "\""+Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+@"goog"+Path.DirectorySeparatorChar+"puncte.kml"+"\"";
					proces.Start();
				}
				catch
				{
					MessageBox.Show("Nu aveti instalat programul GoogleEarth sau nu ati facut instalarea standard a acestuia");
				}
			}

		}
		/// <summary>
		/// Opens the import dialog with copies of the point types and maps, preselecting the first
		/// of each when any exist.
		/// </summary>
		private void xpButton4_Click(object sender, System.EventArgs e)
		{
			import_clienti bv = new import_clienti(this);
			((ComboBox)bv.tipuri).Items.Clear();
			((ComboBox)bv.harti).Items.Clear();
			int k=0;
			for(;k<this.tippunct.Items.Count;k++)
				((ComboBox)bv.tipuri).Items.Add(this.tippunct.Items[k].ToString());
			k=0;
			for(;k<this.cbx_harta.Items.Count;k++)
				((ComboBox)bv.harti).Items.Add(this.cbx_harta.Items[k].ToString());
			if(((ComboBox)bv.tipuri).Items.Count>0)
				((ComboBox)bv.tipuri).SelectedIndex=0;
			if(((ComboBox)bv.harti).Items.Count>0)
				((ComboBox)bv.harti).SelectedIndex=0;
			bv.ShowDialog();
		}
		private void xpButton5_Click(object sender, System.EventArgs e)
		{
			verpuncte_centrale sv = new verpuncte_centrale(this);
			sv.ShowDialog();
		}
		private void xpButton6_Click(object sender, System.EventArgs e)
		{
			if(judet.SelectedIndex<0)
			{
				MessageBox.Show("Alegeti mai intai judetul!");
				return;
			}
			// The stored setting is tab-separated, and its third field is used as the server host.
			String[] http=((String)(this.upsloggeofpuncte)).Split('\t');
			
			try
			{
				WebClient wc1 = new WebClient();
				wc1.DownloadFile(@"http://"+http[2]+"/gps/codloco.php?judet="+this.judet.Text,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"codloco.txt");
				gtext.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"codloco.txt",RichTextBoxStreamType.PlainText);
			}
			catch(System.Exception ex)
			{
				String com=ex.ToString();
				int inPos=com.LastIndexOf(" in ");
				int slashPos=com.LastIndexOf("\\");
				if(inPos>=0 && slashPos>=inPos+3)
					com=com.Remove(inPos+4,slashPos-inPos-3);
				MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n"+com);
				return;
			}
			// A reply containing "Errors" is a database error, so it is shown without the
			// "Errors:" label.
			if(this.gtext.Text.IndexOf("Errors")>=0)
			{
				MessageBox.Show("Eroare de comunicare cu baza de date\r\n\tEroare:\r\n\r\n"+this.gtext.Text.Replace("Errors:",""));
				return;
			}
			// Entries in the reply are separated by "<>". Leading and trailing newlines are
			// trimmed so the list does not start or end with an empty item.
			String[] parser = this.gtext.Text.Replace("<>","\n").Trim('\n').Split('\n');
			adresa_centrala ad = new adresa_centrala(this,null);
			ad.server=http[2];
			((ComboBox)ad.localitati).Items.Clear();
			for(int k=0;k<parser.Length;k++)
			{
				((ComboBox)ad.localitati).Items.Add(parser[k]);
			}
			((TextBox)ad.judet).Text=this.judet.Text;
			ad.Text = this.adresa.Text;
			ad.cineeparinte="1";
			ad.ShowDialog();
			
		}

		/// <summary>
		/// Like the import handler, except the export dialog is given this.parinte rather than this
		/// form.
		/// </summary>
		private void xpButton7_Click(object sender, System.EventArgs e)
		{
			export_clienti bv = new export_clienti(this.parinte);
			((ComboBox)bv.tipuri).Items.Clear();
			((ComboBox)bv.harti).Items.Clear();
			int k=0;
			for(;k<this.tippunct.Items.Count;k++)
				((ComboBox)bv.tipuri).Items.Add(this.tippunct.Items[k].ToString());
			k=0;
			for(;k<this.cbx_harta.Items.Count;k++)
				((ComboBox)bv.harti).Items.Add(this.cbx_harta.Items[k].ToString());
			if(((ComboBox)bv.tipuri).Items.Count>0)
				((ComboBox)bv.tipuri).SelectedIndex=0;
			if(((ComboBox)bv.harti).Items.Count>0)
				((ComboBox)bv.harti).SelectedIndex=0;
			bv.ShowDialog();
		}
	}
}
