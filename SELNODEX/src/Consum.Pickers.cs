/*
 * Event handlers for the Consum form that fill its pickers, detail fields and car list. The model
 * and car-detail pickers download text from a web service into files under temp, then load each
 * file into the gtext rich text box. The text is parsed once it has had its HTML wrapper stripped,
 * so gtext works as a shared scratch buffer. The sensor picker reads the local masini_io.txt file.
 * xpButton9 uploads each sensor's consumption, then downloads the list again and rewrites that
 * same file. The group and subgroup pickers cascade: a group rebuilds the subgroup list, and a
 * subgroup rebuilds carlist from the grupuri_subgrupuri, lst_subgrupuri and subgrupuri_masini
 * lists.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.IO;

namespace SELNODEX
{
	public partial class Consum : System.Windows.Forms.Form
	{
		private void model_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			#region customdates
			try
			{
				// Cleared before the length check, so an empty model leaves tip empty.
				tip.Items.Clear();
				if(model.Text.Length>0)
				{
					WebClient wc=new WebClient();
					// DownloadFile throws when the temp folder is missing, and the catch below
					// shows the exception.
					wc.DownloadFile("http://www.fleetdata.example/demo/damarci.php?marca="+marca.Text+"&model="+model.Text,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"tipuri.txt");
					gtext.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"tipuri.txt",RichTextBoxStreamType.PlainText);
					// Keeps the text after "<body>" and turns each <br> into a newline. Example:
					// "<html><body>A<br>B</body></html>" becomes "A\nB", which adds A and B.
					string text=gtext.Text.Substring(gtext.Text.IndexOf("<body>")+6).Replace("</body></html>","").Replace("<br>","\n");
					// Empty pieces, such as the one left after a trailing <br>, are skipped below.
					string[] tipuri=text.Split('\n');
					for(int i=0;i<tipuri.Length;i++)
						if(tipuri[i].Length>0)
							tip.Items.Add(tipuri[i]);
				}
			}
			catch(Exception ep)
			{
				MessageBox.Show(ep.ToString());
			}
			#endregion
		}

		private void tip_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void masina_detalii_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			#region date specifice
			try
			{
				if(masina_detalii.Text.Length>0)
				{
					WebClient wc=new WebClient();
					wc.DownloadFile("http://www.fleetdata.example/demo/cv_masina.php?car="+masina_detalii.Text,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"cv_masina.txt");
					gtext.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"cv_masina.txt",RichTextBoxStreamType.PlainText);
					// In this reply the fields are separated by "<>" instead of <br>.
					string text=gtext.Text.Substring(gtext.Text.IndexOf("<body>")+6).Replace("</body></html>","").Replace("<>","\n");
					string[] masina=text.Split('\n');
					// The reply is used only when it has exactly six fields, and a first field of
					// "-" ignores it all. Fields 0/2, 1/3 and 4/5 work as primary and fallback
					// pairs, with "~" marking an absent value.
					if(masina.Length==6)
					{
						if(masina[0]!="-")
						{
							if(masina[0]!="~")
								capacitate.Value=decimal.Parse(masina[0]);
							else if(masina[2]!="~")
								capacitate.Value=decimal.Parse(masina[2]);
							if(masina[1]!="~")
								viteze.Value=decimal.Parse(masina[1]);
							else if(masina[3]!="~")
								viteze.Value=decimal.Parse(masina[3]);
							if(masina[4]!="~")
							{
								// The '_' parts are used only when there are exactly seven. Part 4
								// is parsed into masa, and the other parts are copied as text. A
								// parse failure or an out-of-range Value throws into the catch,
								// which also skips the tank request.
								string[] receptor=masina[4].Split('_');
								if(receptor.Length==7)
								{
									masa.Value=decimal.Parse(receptor[4]);
									ralant.Text=receptor[0];
									cfroti.Text=receptor[1];
									cfaer.Text=receptor[2];
									sporstart.Text=receptor[3];
									capcal.Text=receptor[5];
									randament.Text=receptor[6];
								}
							}
							else if(masina[5]!="~")
							{
								string[] receptor=masina[5].Split('_');
								if(receptor.Length==7)
								{
									masa.Value=decimal.Parse(receptor[4]);
									ralant.Text=receptor[0];
									cfroti.Text=receptor[1];
									cfaer.Text=receptor[2];
									sporstart.Text=receptor[3];
									capcal.Text=receptor[5];
									randament.Text=receptor[6];
								}
							}
						}
					}
					// The tank request runs whether or not the first reply was used.
					wc.DownloadFile("http://www.fleetdata.example/demo/rezervor_masina.php?car="+masina_detalii.Text,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"rezervor.txt");
					gtext.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"rezervor.txt",RichTextBoxStreamType.PlainText);
					// The reply must be longer than three characters, wrapped in parentheses, and
					// hold exactly two '~' parts. The first non-empty part wins, and "50" is the
					// default. Example: "(~60)" sets 60.
					if(gtext.Text.Length>3)
						if(gtext.Text.Substring(0,1)=="(" && gtext.Text.Substring(gtext.Text.Length-1)==")")
						{
							string[] receptor=gtext.Text.Substring(1,gtext.Text.Length-2).Split('~');
							if(receptor.Length==2)
							{
								if(receptor[0].Length>0)
									rezervor.Text=receptor[0];
								else if(receptor[1].Length>0)
									rezervor.Text=receptor[1];
								else
									rezervor.Text="50";
							}
						}
				}
			}
			catch(Exception ep)
			{
				MessageBox.Show(ep.ToString());
			}
			#endregion
		}

		private void car_io_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			senzori.Items.Clear();
			// When the file is missing, senzori stays empty.
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini_io.txt")==true)
			{
				StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini_io.txt");
				string linie=null;
				while((linie=sr.ReadLine())!=null)
				{
					string[] cont=linie.Split('\t');
					// Lines are tab-separated, with the car name first and its sensor list second.
					// Names are matched with dashes removed and case ignored.
					if(cont[0].Replace("-","").ToLower()==car_io.Text.Replace("-","").ToLower())
						if(cont[1].Length>0)
						{
							// Sensors are separated by '~' and their fields by '#'. The item
							// columns are det[2], det[4] (or "0" when det has four parts or
							// fewer), det[1] and det[0]. xpButton9 reads column 2 back as the
							// sensor, column 3 as the type and column 1 as the consumption.
							string[] lista=cont[1].Split('~');
							for(int i=0;i<lista.Length;i++)
							{
								string[] det=lista[i].Split('#');
								if(det.Length>4)
									senzori.Items.Add(new ListViewItem(new string[] {det[2],det[4],det[1],det[0]}));
								else
									senzori.Items.Add(new ListViewItem(new string[] {det[2],"0",det[1],det[0]}));
							}
						}
				}
				sr.Close();
			}
		}

		private void senzori_DoubleClick(object sender, System.EventArgs e)
		{
			if(senzori.SelectedItems.Count>0)
			{
				detcsenz dcz=new detcsenz(this);
				// The dialog is prefilled with the selected sensor's name and consumption.
				dcz.senzor.Text=senzori.SelectedItems[0].SubItems[0].Text;
				dcz.consum.Text=senzori.SelectedItems[0].SubItems[1].Text;
				dcz.ShowDialog();
			}
		}

		private void xpButton9_Click(object sender, System.EventArgs e)
		{
			try
			{
			WebClient wc=new WebClient();
			// Sends one request per sensor. Each reply is saved to a per-car, per-sensor file in
			// temp and is not read here.
			for(int i=0;i<senzori.Items.Count;i++)
			{
				wc.DownloadFile("http://"+server+"/gps/update_conscar.php?car="+car_io.Text+"&senzor="+senzori.Items[i].SubItems[2].Text+"&tip="+senzori.Items[i].SubItems[3].Text+"&consum="+senzori.Items[i].SubItems[1].Text,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"upconsio_"+car_io.Text+"_"+senzori.Items[i].SubItems[3].Text+senzori.Items[i].SubItems[2].Text+".txt");
			}
			// The credentials are escaped, but the other query values are not.
			wc.DownloadFile("http://"+server+"/gps/cars_io.php?user="+Uri.EscapeDataString(parinte.user)+"&pass="+Uri.EscapeDataString(parinte.pass),Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"cars_io.txt");
			gtext.Text="";
			gtext.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"cars_io.txt",RichTextBoxStreamType.PlainText);
			// Turns <br> into CRLF and ';' into tab, giving the line format that
			// car_io_SelectedIndexChanged parses from masini_io.txt.
			gtext.Text=gtext.Text.Replace("<html><body>","").Replace("</body></html>","").Replace("<br>","\r\n").Replace(";","\t");
			gtext.SaveFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini_io.txt",RichTextBoxStreamType.PlainText);
			MessageBox.Show("Consumul pe senzori a fost salvat");
			}
			catch(Exception ep)
			{
				MessageBox.Show(ep.ToString());
			}
		}

		private void grup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(grup.Text.Length>0)
				if(grup.Text=="Toate")
				{
					subgrup.Items.Clear();
					subgrup.Items.Add("Toate");
					subgrup.Text="Toate";
				}
				else
				{
					subgrup.Items.Clear();
					for(int i=0;i<grupuri_subgrupuri.Items.Count;i++)
						if(grupuri_subgrupuri.Items[i].SubItems[0].Text==ggdd[grup.SelectedIndex].Split(';')[0])
							for(int j=0;j<lst_subgrupuri.Items.Count;j++)
								if(grupuri_subgrupuri.Items[i].SubItems[1].Text==lst_subgrupuri.Items[j].SubItems[0].Text)
									subgrup.Items.Add(lst_subgrupuri.Items[j].SubItems[1].Text);
					// "Toate" goes last and is preselected.
					subgrup.Items.Add("Toate");
					subgrup.Text="Toate";
				}
		}

		private void subgrup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(subgrup.Text.Length>0)
				if(subgrup.Text=="Toate")
				{
					if(grup.Text=="Toate")
					{
						carlist.Items.Clear();
						for(int i=0;i<lst_masini.Items.Count;i++)
							carlist.Items.Add(new ListViewItem(new string[] {lst_masini.Items[i].SubItems[0].Text,lst_masini.Items[i].SubItems[0].Text.Replace("-","").ToLower()}));
					}
					else
					{
						string rezultat="";
						carlist.Items.Clear();
						for(int i=0;i<grupuri_subgrupuri.Items.Count;i++)
							if(grupuri_subgrupuri.Items[i].SubItems[0].Text==ggdd[grup.SelectedIndex].Split(';')[0])
								for(int j=0;j<subgrupuri_masini.Items.Count;j++)
									if(subgrupuri_masini.Items[j].SubItems[0].Text==grupuri_subgrupuri.Items[i].SubItems[1].Text)
										rezultat+=("\t"+rezultat+"\t").IndexOf("\t"+subgrupuri_masini.Items[j].SubItems[1].Text+"\t")<0?(rezultat.Length>0?"\t":"")+subgrupuri_masini.Items[j].SubItems[1].Text:"";
						string[] ss=rezultat.Split('\t');
						for(int i=0;i<ss.Length;i++)
							carlist.Items.Add(new ListViewItem(new string[] {ss[i],ss[i].Replace("-","").ToLower()}));
					}
				}
				else
				{
					carlist.Items.Clear();
					for(int i=0;i<grupuri_subgrupuri.Items.Count;i++)
						if(grupuri_subgrupuri.Items[i].SubItems[0].Text==ggdd[grup.SelectedIndex].Split(';')[0])
							for(int j=0;j<lst_subgrupuri.Items.Count;j++)
								if(lst_subgrupuri.Items[j].SubItems[1].Text==subgrup.Text && grupuri_subgrupuri.Items[i].SubItems[1].Text==lst_subgrupuri.Items[j].SubItems[0].Text)
									for(int h=0;h<subgrupuri_masini.Items.Count;h++)
										if(lst_subgrupuri.Items[j].SubItems[0].Text==subgrupuri_masini.Items[h].SubItems[0].Text)
											carlist.Items.Add(new ListViewItem(new string[] {subgrupuri_masini.Items[h].SubItems[1].Text,subgrupuri_masini.Items[h].SubItems[1].Text.Replace("-","").ToLower()}));
				}
		}

		private void carcheck_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ticks or clears every car currently listed.
			if(carcheck.Checked)
				for(int i=0;i<carlist.Items.Count;i++)
					carlist.Items[i].Checked=true;
			else
				for(int i=0;i<carlist.Items.Count;i++)
					carlist.Items[i].Checked=false;
		}
	}
}
