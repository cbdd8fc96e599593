/*
 * Builds three reports for this form: a speeding report read from per-day text files for the
 * checked cars, a map page for one speeding entry, and an alive report downloaded from a remote
 * endpoint and filtered on screen. depasiri scans each checked car day by day, adds every
 * over-limit reading to the vizite list, and tracks each car's fastest urban and extra-urban
 * reading by its index in that list. It then writes temp/deptras.html from the list and opens it
 * in a Form_ie window. Double-clicking a vizite row reads back the position embedded in its event
 * text and builds temp/pozdep.html. The alive flow needs xpButton41 first, which fills the alive
 * list and the type and mobile/fixed filter lists; xpButton42 then writes only the matching rows
 * to temp/alive.html.
 */
using System;
using System.IO;
using System.Net;
using Joaqs.UI;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace SELNODEX
{
    /// <summary>
    /// Summary description for alte_rapoarte.
    /// </summary>
    public partial class alte_rapoarte : System.Windows.Forms.Form
    {
		/// <summary>
		/// Checks the inputs, then fills vizite and writes and shows the HTML report; on any failed
		/// check it only shows a message and leaves the list untouched.
		/// </summary>
		internal void depasiri()
		{
			if (this.limextraurb.Value<this.limurb.Value)
			{
				MessageBox.Show("Limita urbana nu poate fi mai mare decat limita extraurbana!");
			}
			else if (this.loco_cars.CheckedItems.Count<1)
			{
				MessageBox.Show("There is no car checked!");
			}else if(this.loco_from.Value>this.loco_to.Value)
			{
				MessageBox.Show("\"From\" must be before \"To\"");
			}
			else
			{
				string[] vl = null;
				string[] ora = null;
				DateTime xx = new DateTime();
				this.vizite.Items.Clear();
				// One row per checked car, in CheckedItems order, so row xmc and CheckedItems[xmc]
				// always refer to the same car when the summary table is written.
				double[,] best=new double[this.loco_cars.CheckedItems.Count,4];//maxima pe urban, maxima pe extraurban, (pozitiile- indecsii din lista)
				string linie;
				for(int xmc=0;xmc<this.loco_cars.CheckedItems.Count;xmc++)
				{
					// -1 marks "no reading yet": speeds are never negative, so the first
					// qualifying reading replaces it, and the summary prints dashes for any column
					// still at -1.
					best[xmc,0]=-1;
					best[xmc,1]=-1;
					best[xmc,2]=-1;
					best[xmc,3]=-1;
					xx= this.loco_from.Value;
					// Compares the midnight of xx with loco_to, so a day is read whenever it
					// starts at or before the end time; xx keeps loco_from's time of day, and only
					// the date part is used to build paths.
					while(this.parinte.StringMySQLToDateTime(this.parinte.DateToStringMySQL(xx)+" 00:00:00")<=this.loco_to.Value)
					{
						
						// The path is date/year/month/day/car.txt, using the car name with dashes
						// removed and in lower case; month and day are not zero-padded, so month 3
						// gives folder "3", not "03".
						if (File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"date"+System.IO.Path.DirectorySeparatorChar+xx.Year.ToString()+System.IO.Path.DirectorySeparatorChar+xx.Month.ToString()+System.IO.Path.DirectorySeparatorChar+xx.Day.ToString()+System.IO.Path.DirectorySeparatorChar+this.loco_cars.CheckedItems[xmc].SubItems[0].Text.Replace("-","").ToLower()+".txt"))
						{
							StreamReader objReader = File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"date"+System.IO.Path.DirectorySeparatorChar+xx.Year.ToString()+System.IO.Path.DirectorySeparatorChar+xx.Month.ToString()+System.IO.Path.DirectorySeparatorChar+xx.Day.ToString()+System.IO.Path.DirectorySeparatorChar+this.loco_cars.CheckedItems[xmc].SubItems[0].Text.Replace("-","").ToLower()+".txt");
							while((linie=objReader.ReadLine())!=null)
							{
								// Tab-separated fields: [1] is the time of day, [2] and [3] are
								// the two position parts passed to ll_s, and [4] is the speed that
								// is compared with the km/h limits divided by 3.6.
								vl=linie.Split('\t');
								// The day's date and the line's time are joined so that readings
								// before loco_from on the first day or after loco_to on the last
								// day are skipped.
								if (DateTime.Parse(this.parinte.DateToStringMySQL(xx)+" "+vl[1])>=this.loco_from.Value && DateTime.Parse(this.parinte.DateToStringMySQL(xx)+" "+vl[1])<=this.loco_to.Value)
								{
									// Example: an urban limit of 50 gives 50/3.6 ≈ 13.89, so a
									// stored speed of 15 passes and is shown as 15*3.6 = 54 Km/h.
									if((double.Parse(vl[4]))>(double)this.limurb.Value/3.6)
									{
										// A non-empty second element of the getoras result classes
										// the point as urban, and its text is shown in the entry;
										// with an empty one, the point counts only if it also
										// exceeds the extra-urban limit.
										ora=this.parinte.getoras(this.parinte.ll_s(vl[2]),"N",this.parinte.ll_s(vl[3]),"E");
										if(ora[1].Length>0)
										{
											// The third column carries "poz(a;b)", built from the
											// ll_s values divided by 3600 and rounded to 7
											// decimals; vizite_DoubleClick parses these numbers
											// back out of the text.
											this.vizite.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {this.loco_cars.CheckedItems[xmc].SubItems[0].Text, this.parinte.DateToStringMySQL(xx)+" "+vl[1], "(Urban: "+ora[1]+") v="+(double.Parse(vl[4])*3.6).ToString()+"Km/h,poz("+Math.Round((this.parinte.ll_s(vl[2])/3600),7).ToString()+";"+Math.Round((this.parinte.ll_s(vl[3])/3600),7).ToString()+")"}));
											if(double.Parse(vl[4])*3.6>best[xmc,0])
											{
												best[xmc,0]=double.Parse(vl[4])*3.6;
												// Stores the row index, not the text, because the
												// summary later reads the time and event text
												// straight from vizite by this index.
												best[xmc,2]=this.vizite.Items.Count-1;
											}
										}
										else if((double.Parse(vl[4]))>(double)this.limextraurb.Value/3.6)
										{
											this.vizite.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {this.loco_cars.CheckedItems[xmc].SubItems[0].Text, this.parinte.DateToStringMySQL(xx)+" "+vl[1], "(ExtraUrban) v="+(double.Parse(vl[4])*3.6).ToString()+"Km/h,poz("+Math.Round((this.parinte.ll_s(vl[2])/3600),7).ToString()+";"+Math.Round((this.parinte.ll_s(vl[3])/3600),7).ToString()+")"}));
											if(double.Parse(vl[4])*3.6>best[xmc,1])
											{
												best[xmc,1]=double.Parse(vl[4])*3.6;
												best[xmc,3]=this.vizite.Items.Count-1;
											}
										}
									}
								}
							}
							objReader.Close();
						}
						xx=xx.AddDays(1);
					}
				}
				// ";" is used as a starting value no car name is expected to equal, so the first
				// row always opens a new table without first closing one.
				string i_auto=";";
				using (StreamWriter writer = File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"deptras.html"))
				{
					writer.Write("<html><head><title>"+setpagelang("Depasiri", this.index_limbaj)+"</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>"+setpagelang("Raport depasiri", this.index_limbaj)+"</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>"+this.parinte.DateTimeToStringMySQL(this.loco_from.Value)+" <--> "+this.parinte.DateTimeToStringMySQL(this.loco_to.Value)+"</font></center><br><br>");
					writer.Flush();
					for(int cnsm=0;cnsm<this.vizite.Items.Count;cnsm++)
					{
						// Rows are grouped by comparing each row with the previous one; this works
						// because the scan adds all of one car's rows before moving to the next
						// car.
						if (this.vizite.Items[cnsm].SubItems[0].Text!=i_auto)
						{
							if(i_auto!=";")
							{
								writer.Write("</table><br><br>");
								writer.Flush();
							}
							writer.Write("<B>"+this.vizite.Items[cnsm].SubItems[0].Text+"</B><br><table border='1' cellspacing='1' cellpadding='0'><tr><th>"+setpagelang("Moment", this.index_limbaj)+"</th><th>"+setpagelang("Eveniment", this.index_limbaj)+"</th></tr>");
							writer.Flush();
							i_auto=this.vizite.Items[cnsm].SubItems[0].Text;
						}
						// The extra-urban text starts with "(ExtraUrban)", so IndexOf returns 1
						// and the row is coloured green; urban rows give -1 and get the other
						// colour.
						writer.Write("<tr><td><font size='2' color='"+(this.vizite.Items[cnsm].SubItems[2].Text.IndexOf("ExtraUrban")>0 ? "#006600": "ff0000")+"'>"+this.vizite.Items[cnsm].SubItems[1].Text+"</font></td><td><font size='2' color='"+(this.vizite.Items[cnsm].SubItems[2].Text.IndexOf("ExtraUrban")>0 ? "#006600": "ff0000")+"'>"+this.vizite.Items[cnsm].SubItems[2].Text+"</font></td></tr>");
						writer.Flush();
					}
					writer.Write("</table>");
					writer.Flush();
					writer.Write("<br><br>"+setpagelang("Depasiri maxime", this.index_limbaj)+"<br><br><table border='1' cellspacing='1' cellpadding='0'><tr><th rowspan='2'>Masina</th><th colspan='3'>Urban</th><th colspan='3'>Extraurban</th></tr><tr><th>Viteza<br>Km/h</th><th>Moment</th><th>Detalii</th><th>Viteza<br>Km/h</th><th>Moment</th><th>Detalii</th></tr>");
					writer.Flush();
					// Walks the best array, not vizite, so every checked car gets a summary row,
					// including cars with no readings over the limit.
					for(int cnsm=0;cnsm<best.GetLength(0);cnsm++)
					{
						// Each half prints either the maximum speed with the time and text of the
						// stored vizite row, or three dash cells when the value is still -1.
						writer.Write("<tr><td><font size='3'>"+this.loco_cars.CheckedItems[cnsm].SubItems[0].Text+"</font></td>"+(best[cnsm,0]>=0 ? "<td align='right'><font size='3'>"+(best[cnsm,0]).ToString()+"</font></td><td align='left'><font size='3'>"+this.vizite.Items[(int)best[cnsm,2]].SubItems[1].Text+"</font></td><td align='left'><font size='3'>"+this.vizite.Items[(int)best[cnsm,2]].SubItems[2].Text : "<td align='center'><font size='3'>-</font></td><td align='center'><font size='3'>-</font></td><td align='center'><font size='3'>-</font></td>")+"</font></td>"+(best[cnsm,1]>=0 ? "<td align='right'><font size='3'>"+(best[cnsm,1]).ToString()+"</font></td><td align='left'><font size='3'>"+this.vizite.Items[(int)best[cnsm,3]].SubItems[1].Text+"</font></td><td align='left'><font size='3'>"+this.vizite.Items[(int)best[cnsm,3]].SubItems[2].Text : "<td align='center'><font size='3'>-</font></td><td align='center'><font size='3'>-</font></td><td align='center'><font size='3'>-</font></td>")+"</font></td></tr>");
						writer.Flush();
					}
					writer.Write("</table>");
					writer.Flush();
					writer.Close();
				}
				// The report window is opened with several of Form_ie's controls hidden, so it
				// only shows the page.
				Form_ie frm=new Form_ie(this.parinte,System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"deptras.html");
				frm.button1.Visible=false;
				frm.inputTextBox1.Visible=false;
				frm.inputTextBox2.Visible=false;
				frm.nms.Visible=false;
				frm.xpButton1.Visible=false;
				frm.Show();
			}
		}

		private void xpButton40_Click(object sender, System.EventArgs e)
		{
			depasiri();
		}

		/// <summary>
		/// Works only on rows whose third column holds "poz(" after its first character, which is
		/// true of every row depasiri adds.
		/// </summary>
		private void vizite_DoubleClick(object sender, System.EventArgs e)
		{
			if (this.vizite.SelectedItems.Count > 0 && this.vizite.SelectedItems[0].SubItems[2].Text.IndexOf("poz(")>0)
			{
				// Takes the text between "poz(" and the next ")" and splits it on ';' into the two
				// numbers used as LatLng, for example "poz(44.1;26.1)" gives "44.1" and "26.1".
				string[] poz=this.vizite.SelectedItems[0].SubItems[2].Text.Substring(this.vizite.SelectedItems[0].SubItems[2].Text.IndexOf("poz(")+4,this.vizite.SelectedItems[0].SubItems[2].Text.Substring(this.vizite.SelectedItems[0].SubItems[2].Text.IndexOf("poz(")+4).IndexOf(")")).Split(';');
				using (StreamWriter writer = File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"pozdep.html"))
				{
					// The Google Maps page adds the key parameter only when parinte.cheie is
					// non-empty; the marker popup shows the car, the time and the event text cut
					// just before ",poz(".
					writer.Write("<!DOCTYPE html><html><head><meta name=\"viewport\" content=\"initial-scale=1.0, user-scalable=no\"/><meta http-equiv=\"content-type\" content=\"text/html; charset=UTF-8\"/><meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\"><title>"+this.vizite.SelectedItems[0].SubItems[0].Text+" "+setpagelang("la momentul", this.index_limbaj)+" "+this.vizite.SelectedItems[0].SubItems[1].Text+"</title><link href=\"http://code.google.com/apis/maps/documentation/javascript/examples/default.css\" rel=\"stylesheet\" type=\"text/css\" /><script type=\"text/javascript\" src=\"https://maps.googleapis.com/maps/api/js?"+(this.parinte.cheie.Length > 0 ? "key="+this.parinte.cheie+"&":"")+"v=3.9&sensor=false\"></script><script type=\"text/javascript\">function initialize() {var myLatlng = new google.maps.LatLng("+poz[0]+","+poz[1]+");var myOptions = {zoom: 16, center: myLatlng, mapTypeId: google.maps.MapTypeId.ROADMAP}; var map = new google.maps.Map(document.getElementById(\"map_canvas\"), myOptions);var marker = new google.maps.Marker({position: myLatlng, map: map, title:\"Super\"});google.maps.event.addListener(marker, 'click', function() {var message=\"<B>"+this.vizite.SelectedItems[0].SubItems[0].Text+"</B><br>"+this.vizite.SelectedItems[0].SubItems[1].Text+"<br>"+(this.vizite.SelectedItems[0].SubItems[2].Text.Substring(0,this.vizite.SelectedItems[0].SubItems[2].Text.IndexOf(",poz(")))+"\";var infowindow = new google.maps.InfoWindow({ content: message, size: new google.maps.Size(50,50)}); infowindow.open(map,marker);});}</script></head><body onload=\"initialize()\"> <div id=\"map_canvas\" style=\"height: 100%;\"></div></body></html>");
					writer.Flush();
				    writer.Close();
				}
				Form_ie frm=new Form_ie(this.parinte,System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"pozdep.html");
				frm.button1.Visible=false;
				frm.xpButton1.Visible=false;
				frm.inputTextBox1.Visible=false;
				frm.inputTextBox2.Visible=false;
				frm.nms.Visible=false;
				frm.Show();
			}
		}

		private void xpButton41_Click(object sender, System.EventArgs e) // ALIVE
		{
			// Both credentials must have at least 2 characters after trimming before any request
			// is made.
			if (this.user.Text.Trim().Length<2)
			{
				MessageBox.Show("Introduceti cel putin 2 caractere la user");
			}
			else if (this.pass.Text.Trim().Length<2)
			{
				MessageBox.Show("Introduceti cel putin 2 caractere la parola");
			}
			else
			{
				// The sort manager is set with no sort order while the list is cleared and filled,
				// and it is rebuilt with ascending order on column 0 once loading ends.
				this.rap_sortMgr5=new ListViewSortManager (this.alive,new System.Type[] {typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort)},0,SortOrder.None);
				string[] vl=null;
				this.alive.Items.Clear();
				try
				{
					this.container.Text="";
					WebClient MyWebclient6=new WebClient();
					// The user and password are escaped into the query string, and the response is
					// saved to temp/alive.txt, then loaded as plain text into the container box.
					MyWebclient6.DownloadFile("http://www.tracking-demo.example/demo/getalive.php?user=" + Uri.EscapeDataString(this.user.Text) + "&pass=" + Uri.EscapeDataString(this.pass.Text),System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"alive.txt");
					this.container.LoadFile(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"alive.txt",RichTextBoxStreamType.PlainText);
					// The reply must start with the exact table wrapper and contain the closing
					// wrapper after position 19, the length of the opening tag; anything else is
					// shown as a possible error.
					if(this.container.Text.IndexOf("<html><body><table>")==0 && this.container.Text.IndexOf("</table></body></html>")>19)
					{
						// The string replacements turn table rows into lines and cells into tabs,
						// for example "<tr><td>a</td><td>b</td></tr>" becomes the line "a\tb".
						string[] points = this.container.Text.Replace("<html><body><table><tr><td>","").Replace("</td></tr></table></body></html>","").Replace("</td></tr><tr><td>","\n").Replace("</td><td>","\t").Split('\n');
						for(int k=0;k<points.Length;k++)
						{
							vl=points[k].Split('\t');
							// Only rows with exactly five cells are added, which the later code
							// relies on when it reads SubItems[3] and SubItems[4].
							if(vl.Length==5)
							{
								this.alive.Items.Add(new System.Windows.Forms.ListViewItem(vl));
							}
						}
					}
					else
					{
						MessageBox.Show("Posibila eroare:\r\n"+this.container.Text);
					}
				}
				catch (Exception fge)
				{
					string ssds=fge.ToString();
					int pin=ssds.LastIndexOf(" in ");
					int pbs=ssds.LastIndexOf(@"\");
					if (pin>=0 && pbs-pin-3>=0)
					{
						ssds=ssds.Remove(pin+4,pbs-pin-3);
					}
					MessageBox.Show(ssds+"\n\n\nConnect error. Try later!","Probleme",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					this.Close();
				}
				this.rap_sortMgr5=new ListViewSortManager (this.alive,new System.Type[] {typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort)},0,SortOrder.Ascending);
				// Each list begins with "\n" so the lookup "\n"+value+"\n" only matches whole
				// entries; the Trim calls later remove the delimiters at both ends.
				string lst_sel_tip="\n";
				string lst_sel_mobil_fix="\n";
				for(int k=0;k<this.alive.Items.Count;k++)
				{
					if(lst_sel_tip.IndexOf("\n"+this.alive.Items[k].SubItems[3].Text+"\n")<0)
					{
						lst_sel_tip=lst_sel_tip+this.alive.Items[k].SubItems[3].Text+"\n";
					}
					if (lst_sel_mobil_fix.IndexOf("\n"+this.alive.Items[k].SubItems[4].Text+"\n")<0)
					{
						lst_sel_mobil_fix=lst_sel_mobil_fix+this.alive.Items[k].SubItems[4].Text+"\n";
					}
				}
				lst_sel_tip=lst_sel_tip.Trim('\n');
				lst_sel_mobil_fix=lst_sel_mobil_fix.Trim('\n');
				// The filter lists are replaced only when at least one value was found, so an
				// empty download keeps the previous choices.
				if (lst_sel_tip.Length>0)
				{
					this.lista_tip.Items.Clear();
					string[] arrmob=lst_sel_tip.Split('\n');
					for(int k=0;k<arrmob.Length;k++)
					{
						this.lista_tip.Items.Add(arrmob[k]);
					}
					this.lista_tip.SelectedIndex=0;
				}
				if (lst_sel_mobil_fix.Length>0)
				{
					this.lista_mf.Items.Clear();
					string[] arrmob=lst_sel_mobil_fix.Split('\n');
					for(int k=0;k<arrmob.Length;k++)
					{
						// Codes "0" and "1" are shown as "Fix" and "Mobil"; xpButton42 turns those
						// labels back into the codes before comparing them with column 4.
						if (arrmob[k]=="0")
						{
							this.lista_mf.Items.Add("Fix");
						}
						else if (arrmob[k]=="1")
						{
							this.lista_mf.Items.Add("Mobil");
						}
						else
						{
							this.lista_mf.Items.Add(arrmob[k]);
						}
					}
					this.lista_mf.SelectedIndex=0;
				}
			}
		}

		private void xpButton42_Click(object sender, System.EventArgs e) // ALIVE
		{
			string stip="";
			string smf="";
			if (this.checktip.Checked)
			{
				stip=this.lista_tip.Text;
			}
			if (this.checkmf.Checked)
			{
				if (this.lista_mf.Text=="Mobil")
				{
					smf="1";
				}
				else if (this.lista_mf.Text=="Fix")
				{
					smf="0";
				}
				else
				{
				    smf=this.lista_mf.Text;
				}
			}
			// key stays 0 for a row that passes every active filter; any failed check sets it to 1
			// and the row is left out.
			int key=0;
			using (StreamWriter writer = File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"alive.html"))
			{
				writer.Write("<html><head><title>"+setpagelang("Alive", this.index_limbaj)+"</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>"+setpagelang("Raport alive", this.index_limbaj)+"</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>"+System.DateTime.Now.ToString()+"</font></center><br><br><table border='1'><tr><th>"+setpagelang("Obiectiv", this.index_limbaj)+"</th><th>"+setpagelang("Ultimul eveniment", this.index_limbaj)+"</th><th>"+setpagelang("Detalii", this.index_limbaj)+"</th><th>"+setpagelang("Tip", this.index_limbaj)+"</th><th>"+setpagelang("Mobil/Fix", this.index_limbaj)+"</th></tr>");
				writer.Flush();
				for(int k=0;k<this.alive.Items.Count;k++)
				{
					key=0;
					if (this.checktip.Checked)
					{
						if (this.alive.Items[k].SubItems[3].Text!=stip)
						{
							key=1;
						}
					}
					if (key==0 && this.checkmf.Checked)
					{
						if (this.alive.Items[k].SubItems[4].Text!=smf)
						{
							key=1;
						}
					}
					if (key==0 && this.checkdelay.Checked)
					{
						// If parsing fails, the large default keeps the row from being excluded by
						// this test.
						double h=1000000;
						try
						{
							h=DateTime.Now.Subtract(this.parinte.StringMySQLToDateTime(this.alive.Items[k].SubItems[1].Text)).TotalHours;
						}
						catch
						{
						}
						// Rows whose last event is more recent than the threshold are dropped; for
						// example, with 24 hours set, an event 30 hours old passes this test.
						if((decimal)h<this.ore_intarziate.Value)
						{
							key=1;
						}
						double g=1000000;
						try
						{
							// The details column is checked only when it starts with "ALIVE: ";
							// with a threshold of 24, a row whose last event was 30 hours ago but
							// whose ALIVE time was 2 hours ago is still excluded.
							if (this.alive.Items[k].SubItems[2].Text.IndexOf("ALIVE: ")==0)
							{
								g=DateTime.Now.Subtract(this.parinte.StringMySQLToDateTime(this.alive.Items[k].SubItems[2].Text.Replace("ALIVE: ",""))).TotalHours;
							}
						}
						catch
						{
						}
						if((decimal)g<this.ore_intarziate.Value)
						{
							key=1;
						}
					}
					if(key==0)
					{
						// Cell text is HTML-encoded, and an empty details cell is written as
						// &nbsp;.
						writer.Write ("<tr><td>"+WebUtility.HtmlEncode(this.alive.Items[k].SubItems[0].Text)+"</td><td>"+WebUtility.HtmlEncode(this.alive.Items[k].SubItems[1].Text)+"</td><td>"+(this.alive.Items[k].SubItems[2].Text.Length>0 ? WebUtility.HtmlEncode(this.alive.Items[k].SubItems[2].Text) : "&nbsp;")+"</td><td>"+WebUtility.HtmlEncode(this.alive.Items[k].SubItems[3].Text)+"</td><td>"+WebUtility.HtmlEncode(this.alive.Items[k].SubItems[4].Text)+"</td></tr>");
						writer.Flush();
					}
				}
				writer.Write ("</table></body></html>");
				writer.Flush();
				writer.Close(); 
			}
			Form_ie frm=new Form_ie(null,System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"alive.html");
			frm.button1.Visible=false;
			frm.inputTextBox1.Visible=false;
			frm.inputTextBox2.Visible=false;
			frm.nms.Visible=false;
			frm.xpButton1.Visible=false;
			frm.Show();
		}

		private void points_list_DoubleClick(object sender, System.EventArgs e)
		{
			if (this.points_list.SelectedItems.Count>0)
			{
				// Column 8 holds two numbers joined by ';'; each is divided by 3600 and the pair
				// is opened as a Google Maps query through the system's default handler.
				string xx=this.points_list.SelectedItems[0].SubItems[8].Text;
				string[] gms=xx.Split(';');
				System.Diagnostics.Process.Start("https://maps.google.com/maps?z=16&q="+(double.Parse(gms[0])/3600).ToString()+","+(double.Parse(gms[1])/3600).ToString());
			}
		}
    }
}
