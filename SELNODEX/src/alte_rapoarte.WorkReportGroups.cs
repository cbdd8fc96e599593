/*
 * Builds the vehicle-report views of the alte_rapoarte form. A double-click on a vehicle row turns
 * the result of regim_acceleratie into an acceleration-regime HTML page under temp and opens it in
 * a help2 window. The group and subgroup combos cascade: picking a group refills subgrup1 from the
 * grupuri_subgrupuri and lst_subgrupuri lists, and picking a subgroup refills points_car from
 * lst_masini or subgrupuri_masini. The dispatcher button downloads the user's dispatcher record
 * from the server and, when the record is valid for this server, shows the dispatcher controls.
 */
using System;
using System.Windows.Forms;
using Joaqs.UI;
using System.IO;
using System.Net;
using System.Web;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for alte_rapoarte.
	/// </summary>
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
		private void lst_zi_DoubleClick(object sender, System.EventArgs e)
		{
			regac.Items.Clear();
			regvit.Items.Clear();
			if(lst_zi.SelectedItems.Count>0)
			{
				//look for regim accel for report
				string[] test=regim_acceleratie(lst_zi.SelectedItems[0].SubItems[0].Text,zi.Value);
				string test2=test[4];
				string[] test3=test2.Split('\t');//elements: franare,rulare,accel,viteza0
				using(StreamWriter ppp=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"regaccel.html"))
				{
					// Moving percentages are taken over braking + constant + acceleration only,
					// while the stopped share uses all four totals; with 20, 50, 30 and 100
					// seconds, acceleration is 30% of movement and speed 0 is 50% of the analysed
					// interval. Double division gives NaN or infinity, not an exception, when the
					// divisor is 0.
					ppp.Write("<html><head><title>"+setpagelang("Regim acceleratie",index_limbaj)+"</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>"+setpagelang("Regim acceleratie",index_limbaj)+"</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>"+lst_zi.SelectedItems[0].SubItems[0].Text+"<br>"+parinte.DateToStringMySQL(zi.Value)+"</font></center><br>"+setpagelang("Sinteza",index_limbaj)+":<br><br>-"+setpagelang("accelerare",index_limbaj)+": "+test3[2]+" secunde = "+Math.Round((Double.Parse(test3[2])*100)/(Double.Parse(test3[0])+Double.Parse(test3[1])+Double.Parse(test3[2])),2).ToString()+"% "+setpagelang("din total deplasare",index_limbaj)+"<br>-"+setpagelang("franare",index_limbaj)+": "+test3[0]+" secunde = "+Math.Round((Double.Parse(test3[0])*100)/(Double.Parse(test3[0])+Double.Parse(test3[1])+Double.Parse(test3[2])),2).ToString()+"% "+setpagelang("din total deplasare",index_limbaj)+"<br>-"+setpagelang("deplasare v constant",index_limbaj)+": "+test3[1]+" secunde = "+Math.Round((Double.Parse(test3[1])*100)/(Double.Parse(test3[0])+Double.Parse(test3[1])+Double.Parse(test3[2])),2).ToString()+"% "+setpagelang("din total deplasare",index_limbaj)+"<br>-"+setpagelang("Viteza",index_limbaj)+" = 0: "+test3[3]+" secunde = "+Math.Round((Double.Parse(test3[3])*100)/(Double.Parse(test3[0])+Double.Parse(test3[1])+Double.Parse(test3[2])+Double.Parse(test3[3])),2).ToString()+"% "+setpagelang("din intervalul analizat",index_limbaj)+"<br>-"+setpagelang("Viteza",index_limbaj)+" > 0: "+(Double.Parse(test3[0])+Double.Parse(test3[1])+Double.Parse(test3[2])).ToString()+" secunde = "+Math.Round(((Double.Parse(test3[0])+Double.Parse(test3[1])+Double.Parse(test3[2]))*100)/(Double.Parse(test3[0])+Double.Parse(test3[1])+Double.Parse(test3[2])+Double.Parse(test3[3])),2).ToString()+"% "+setpagelang("din intervalul analizat",index_limbaj)+"<br><br>");
					ppp.Flush();
					ppp.Write(setpagelang("Valori absolute acceleratie in secunde pe perioada deplasarii",index_limbaj)+"<table border='1'><tr><th>A(m/s2)</th><th>t(s)</th></tr>");
					ppp.Flush();
					if(test.Length>0)
					{
						// Each table row is one line of the source text, with tabs becoming cell
						// breaks and newlines becoming row breaks.
						ppp.Write("<tr><td>"+test[0].Replace("\t","</td><td>").Replace("\n","</td></tr><tr><td>"));
					}
					ppp.Write("</table><br><br>");
					ppp.Flush();
					ppp.Write(setpagelang("Intervale viteza in secunde pe perioada deplasarii",index_limbaj)+"<table border='1'><tr><th>"+setpagelang("Interval",index_limbaj)+"</th><th>t(s)</th></tr>");
					ppp.Flush();
					if(test.Length>0)
					{
						ppp.Write("<tr><td>"+test[6].Replace("\t","</td><td>").Replace("\n","</td></tr><tr><td>"));
					}
					ppp.Write("</table><br><br>");
					ppp.Flush();
					ppp.Write(setpagelang("Spor consum datorat accelerari/decelerari",index_limbaj)+": "+test[5]+"L<br><br>");
					ppp.Flush();
					ppp.Write(setpagelang("Valori procentuale accelerari/decelerari din total deplasare cu viteza neconstanta",index_limbaj)+"<table border='1'><tr><th>A(m/s2)</th><th>t(%)</th></tr>");
					ppp.Flush();
					if(test.Length>0)
					{
						ppp.Write("<tr><td>"+test[1].Replace("\t","</td><td>").Replace("\n","</td></tr><tr><td>"));
					}
					ppp.Write("</table><br><br>");
					ppp.Flush();
					ppp.Write(setpagelang("Valori procentuale accelerari din total accelerare",index_limbaj)+"<table border='1'><tr><th>A(m/s2)</th><th>t(%)</th></tr>");
					ppp.Flush();
					if(test.Length>0)
					{
						ppp.Write("<tr><td>"+test[2].Replace("\t","</td><td>").Replace("\n","</td></tr><tr><td>"));
					}
					ppp.Write("</table><br><br>");
					ppp.Flush();
					ppp.Write(setpagelang("Valori procentuale franari din total franare",index_limbaj)+"<table border='1'><tr><th>A(m/s2)</th><th>t(%)</th></tr>");
					ppp.Flush();
					if(test.Length>0)
					{
						ppp.Write("<tr><td>"+test[3].Replace("\t","</td><td>").Replace("\n","</td></tr><tr><td>"));
					}
					ppp.Write("</table><br><br>");
					ppp.Flush();
					ppp.Write("</body></html>");
					ppp.Flush();
					ppp.Close();
				}
				// The viewer is opened only after the using block has disposed the writer, so the
				// file is complete on disk.
				help2 a2=new help2(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"regaccel.html");
				a2.Show();
			}
		}
		/// <summary>
		/// ggdd runs parallel to grup1's items, and its first ';' field is the group id matched
		/// against column 0 of grupuri_subgrupuri.
		/// </summary>
		private void grup1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(grup1.Text.Length>0)
			{
				if(grup1.Text=="Toate")
				{
					subgrup1.Items.Clear();
					subgrup1.Items.Add("Toate");
					subgrup1.Text="Toate";
				}
				else
				{
					subgrup1.Items.Clear();
					for(int done_b=0;done_b<grupuri_subgrupuri.Items.Count;done_b++)
					{
						// Column 1 of a group row is a subgroup id, and the displayed name is
						// column 1 of the lst_subgrupuri row with that id.
						if(grupuri_subgrupuri.Items[done_b].SubItems[0].Text==ggdd[grup1.SelectedIndex].Split(';')[0])
						{
							for(int done_c=0;done_c<lst_subgrupuri.Items.Count;done_c++)
							{
								if(grupuri_subgrupuri.Items[done_b].SubItems[1].Text==lst_subgrupuri.Items[done_c].SubItems[0].Text)
								{
									subgrup1.Items.Add(lst_subgrupuri.Items[done_c].SubItems[1].Text);
								}
							}
						}
					}
					// "Toate" is always added last and selected, so the subgroup combo is never
					// left without a choice.
					subgrup1.Items.Add("Toate");
					subgrup1.Text="Toate";
				}
			}
		}
		/// <summary>
		/// Each points_car row holds the vehicle name and a lowercased copy with hyphens removed.
		/// </summary>
		private void subgrup1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(subgrup1.Text.Length>0)
			{
				if(subgrup1.Text=="Toate")
				{
					if(grup1.Text=="Toate")
					{
						points_car.Items.Clear();
						for(int done_a=0;done_a<lst_masini.Items.Count;done_a++)
						{
							points_car.Items.Add(new ListViewItem(new string[]{lst_masini.Items[done_a].SubItems[0].Text,lst_masini.Items[done_a].SubItems[0].Text.Replace("-","").ToLower()}));
						}
					}
					else
					{
						String check="";
						points_car.Items.Clear();
						for(int done_b=0;done_b<grupuri_subgrupuri.Items.Count;done_b++)
						{
							if(grupuri_subgrupuri.Items[done_b].SubItems[0].Text==ggdd[grup1.SelectedIndex].Split(';')[0])
							{
								for(int done_c=0;done_c<subgrupuri_masini.Items.Count;done_c++)
								{
									if(subgrupuri_masini.Items[done_c].SubItems[0].Text==grupuri_subgrupuri.Items[done_b].SubItems[1].Text)
									{
										// A vehicle is appended only when its name does not
										// already occur anywhere in check as a substring. So "B-1"
										// is skipped if "B-12" is already there, and a vehicle in
										// several subgroups is listed once.
										check+=(check.Replace(subgrupuri_masini.Items[done_c].SubItems[1].Text,"").Length==check.Length) ? ((check.Length>0) ? "\t" : "")+subgrupuri_masini.Items[done_c].SubItems[1].Text : "";
									}
								}
							}
						}
						// If nothing matched, check is empty and Split yields one empty string,
						// which adds one blank row.
						String[] done_x=check.Split('\t');
						for(int done_c=0;done_c<done_x.Length;done_c++)
						{
							points_car.Items.Add(new ListViewItem(new string[]{done_x[done_c],done_x[done_c].Replace("-","").ToLower()}));
						}
					}
				}
				else
				{
					// A specific subgroup is resolved by name within the chosen group and then by
					// id into subgrupuri_masini. Rows are not de-duplicated in this branch.
					points_car.Items.Clear();
					for(int done_b=0;done_b<grupuri_subgrupuri.Items.Count;done_b++)
					{
						if(grupuri_subgrupuri.Items[done_b].SubItems[0].Text==ggdd[grup1.SelectedIndex].Split(';')[0])
						{
							for(int done_c=0;done_c<lst_subgrupuri.Items.Count;done_c++)
							{
								if(lst_subgrupuri.Items[done_c].SubItems[1].Text==subgrup1.Text && grupuri_subgrupuri.Items[done_b].SubItems[1].Text==lst_subgrupuri.Items[done_c].SubItems[0].Text)
								{
									for(int done_d=0;done_d<subgrupuri_masini.Items.Count;done_d++)
									{
										if(lst_subgrupuri.Items[done_c].SubItems[0].Text==subgrupuri_masini.Items[done_d].SubItems[0].Text)
										{
											points_car.Items.Add(new ListViewItem(new string[]{subgrupuri_masini.Items[done_d].SubItems[1].Text,subgrupuri_masini.Items[done_d].SubItems[1].Text.Replace("-","").ToLower()}));
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Both folders are created before the download so that later dispatcher reports have a
		/// place to be written.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			//Modul DISPECER
			try
			{
				if(!Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"disper"))
				{
					Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"disper");
				}
				if(!Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"disper"+Path.DirectorySeparatorChar+"rapdisp"))
				{
					Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"disper"+Path.DirectorySeparatorChar+"rapdisp");
				}
				label34.Text="";
				container.Text="";
				WebClient nuj=new WebClient();
				// User and password are URL-escaped so that characters such as '&' or spaces
				// cannot break the query string.
				nuj.DownloadFile("http://"+parinte.server+"/gps/getdisp.php?user="+Uri.EscapeDataString(parinte.user)+"&pass="+Uri.EscapeDataString(parinte.pass),Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"edispssr.txt");
				container.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"edispssr.txt",RichTextBoxStreamType.PlainText);
				if(container.Text.IndexOf("DA(")>=0)
				{
					// At least one character must lie between the last "DA(" and the last ")".
					if(container.Text.LastIndexOf(")")>container.Text.LastIndexOf("DA(")+3)
					{
						// The payload uses "<>" as a field separator; "DA(a<>b<>c<>host)" gives
						// four fields, a, b, c and host.
						disper=container.Text.Substring(container.Text.LastIndexOf("DA(")+3,(container.Text.LastIndexOf(")")-container.Text.LastIndexOf("DA(")-3)).Replace("<>","\n").Split('\n');
						// Exactly four fields are required. Field 3 must name the server this
						// client is connected to, and field 2 is the text shown to the user.
						if(disper.Length==4)
						{
							if(parinte.server!=disper[3])
							{
								label34.Text="NU E PE ACEST SERVER";
							}
							else
							{
								label34.Text=disper[2];
								label32.Visible=true;
								label33.Visible=true;
								from_disp.Visible=true;
								to_disp.Visible=true;
								button2.Visible=true;
								listView5.Visible=true;
								listView6.Visible=true;
							}
						}
						else
						{
							label34.Text="DATE ERONATE";
						}
					}
				}
				else
				{
					label34.Text="NU E DISPECER";
				}
			}
			catch(Exception nuje)
			{
				// Any failure, whether in the download, the file or the parsing, ends up here.
				string nujee=nuje.ToString();
				int nuje_in=nujee.LastIndexOf(" in ");
				int nuje_slash=nujee.LastIndexOf("\\");
				if(nuje_slash-nuje_in-3>=0)
				{
					// Removes the text from just after the last " in " through the last backslash,
					// so the stack trace shows only the file name instead of a full path.
					nujee=nujee.Remove(nuje_in+4,nuje_slash-nuje_in-3);
				}
				MessageBox.Show(nujee+"\n\n\n"+"Connect error. Try later!","Probleme",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				// The form closes after the warning, so the dispatcher controls are never shown
				// after an error.
				this.Close();
			}
		}
	}
}
