/*
 * Handles map-side panel actions on the main form: listing geofence files for a city, opening
 * report and web windows, dragging an overlay panel and building a points XML file. show_geozone
 * and show_grup both parse the shared string argumente_vizualizare, a '&'-separated list of
 * key=value pairs, and use zonazoster as the city when no "oras" key is given. show_geozone clears
 * the georeze, georezehdet and georezehlin fields, has ProcessDirectory refill them, and lists the
 * found files in lst_geof. xpButton13_Click then picks entries from the '~'-separated georezehdet
 * and georezehlin lists by the positions of the checked lst_geof rows, so it relies on row i
 * matching entry i. show_grup reads a tab-separated point file, converts each point into the
 * current city's coordinates and writes the points as XML to temp/puncte.xml, which is then loaded
 * into container.
 */
using System;
using System.Windows.Forms;
using zipuire;
using MySQLDriverCS;
using Joaqs.UI;
using System.IO;
using System.Xml;

namespace SELNODEX
{
	public partial class Form1 : System.Windows.Forms.Form, MsHtmHstInterop.IDocHostUIHandler
	{
		private void xpButton8_Click(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// tip selects the mode. 2 is the dispatcher listing mode, which needs no car and lists
		/// "txt" files. Any other value needs a car number and calls ProcessDirectory with "mas"
		/// and that number. When no car is given, only tip 0 shows a message; other values return
		/// silently. Example: "nr_masina=B12ABC&amp;oras=X" gives nrm "B12ABC" and orsul "X".
		/// </summary>
		private void show_geozone(int tip)
		{
			string[] nme=argumente_vizualizare.Split(new char[]{'&'});
			string orsul=zonazoster;
			string nrm="";
			// For an empty or one-character string the parsing loop is skipped, so orsul stays
			// zonazoster and nrm stays empty.
			if (argumente_vizualizare.Length>1)
			{
				int i;
				for (i=0;i<nme.Length;i++)
				{
					// The key is the text before the first '=' and the value is everything after
					// it, so a value may itself contain '='.
					if (nme[i].Substring(0,nme[i].IndexOf("="))=="nr_masina")
						nrm=nme[i].Substring(nme[i].IndexOf("=")+1);
					if (nme[i].Substring(0,nme[i].IndexOf("="))=="oras")
						orsul=nme[i].Substring(nme[i].IndexOf("=")+1);
				}
			}
			// A car number shorter than two characters counts as no car.
			if (nrm.Length<2 && tip!=2)
			{
				if (tip==0)
				{
					MessageBox.Show("If you are not dispatcher and you want to see the geofences\nthen you must choose a single car!");
				}
				return;
			}
			// The fields are cleared before the directory check. If geofencing/<city> does not
			// exist, they stay empty and nothing is listed or loaded.
			georeze="";
			georezehdet="";
			georezehlin="";
			if (Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+orsul))
				if (tip==2)
				{
					lst_geof.Items.Clear();
					ProcessDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+orsul,"txt","");
					// Strips a leading '~' separator. Both lists are trimmed together so their
					// indices stay aligned with each other.
					if (georezehdet.Length>1 && georezehdet.Substring(0,1)=="~")	
					{
						georezehdet=georezehdet.Substring(1);
						georezehlin=georezehlin.Substring(1);
					}
					// Pieces of three characters or fewer, such as the empty piece after a
					// trailing ';', are skipped. The first column shows only the part after the
					// last backslash, so "C:\g\X\zona1.txt" is shown as "zona1.txt", while the
					// second column keeps the full path.
					string[] locs=georeze.Split(new char[]{';'});
					for(int i=0;i<locs.Length;i++)
					{
						if (locs[i].Length>3)
							lst_geof.Items.Add(new ListViewItem(new String[] {locs[i].Substring(locs[i].LastIndexOf("\\")+1),locs[i]}));
					}
					// Every row starts unchecked, so nothing is selected until the user ticks
					// rows.
					for(int i=0;i<lst_geof.Items.Count;i++)
						lst_geof.Items[i].Checked=false;
					lst_geof.Visible=true;
					xpButton13.Visible=true;
					xpButton9.Text="Hide";
				}
				else
				{
					ProcessDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+orsul,"mas",nrm);
					if (georezehdet.Length>1 && georezehdet.Substring(0,1)=="~")
					{
						georezehdet=georezehdet.Substring(1);
						georezehlin=georezehlin.Substring(1);
					}
				}
		}
		/// <summary>
		/// Acts as a toggle driven by the button text. For dispatchers (disp==1), show_geozone(2)
		/// sets the text to "Hide" itself. For others, the text is set to "Hide" here even when
		/// show_geozone returned early without a car.
		/// </summary>
		private void xpButton9_Click(object sender, System.EventArgs e)
		{
			if (xpButton9.Text=="Hide")
			{
				lst_geof.Visible=false;
				xpButton13.Visible=false;
				xpButton9.Text="View";
			}
			else
			{
				if (disp==1)
					show_geozone(2);
				else
				{
					show_geozone(0);
					xpButton9.Text="Hide";
				}
			}
		}

		private void xpButton10_Click(object sender, System.EventArgs e)
		{
		}

		private void xpButton11_Click(object sender, System.EventArgs e)
		{
			// Opens the browser form at a login address built from erp, with its two input boxes,
			// the nms control and button1 hidden.
			Form_ie a=new Form_ie(this,"http://"+erp+".webportal.example/index.php?class=users_login&method=index&lang=2&tr=0&cc=0");
			a.inputTextBox1.Visible=false;
			a.inputTextBox2.Visible=false;
			a.nms.Visible=false;
			a.button1.Visible=false;
			a.Show();
		}

		private void xpButton12_Click(object sender, System.EventArgs e)
		{
			// Opens the report dialog. It fills the car lists from masini.txt, the action list
			// from actiuni.txt and the point groups from the points directory, then selects the
			// tab that matches the menu item that raised the event.
			alte_rapoarte a=new alte_rapoarte(this);
			a.points_car.Items.Clear();
			a.points_car2.Items.Clear();
			a.points_car_s.Items.Clear();
			a.loco_cars.Items.Clear();
			a.etalon.Items.Clear();
			a.etalon.Items.Add("None");
			// Each line of masini.txt is one car. The second column holds the same text lowercased
			// with hyphens removed, so "B-12-ABC" becomes "b12abc".
			if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini.txt"))
			{
				StreamReader objReader = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini.txt");
				string sInputLine="";
				while ((sInputLine = objReader.ReadLine()) != null)
				{
					a.points_car.Items.Add(new ListViewItem(new String[] {sInputLine,sInputLine.Replace("-","").ToLower()}));
					a.points_car2.Items.Add(new ListViewItem(new String[] {sInputLine,sInputLine.Replace("-","").ToLower()}));
					a.points_car3.Items.Add(new ListViewItem(new String[] {sInputLine,sInputLine.Replace("-","").ToLower()}));
					a.geof_cars.Items.Add(new ListViewItem(new String[] {sInputLine,sInputLine.Replace("-","").ToLower()}));
					a.points_car_s.Items.Add(new ListViewItem(new String[] {sInputLine,sInputLine.Replace("-","").ToLower()}));
					a.loco_cars.Items.Add(new ListViewItem(new String[] {sInputLine,sInputLine.Replace("-","").ToLower()}));
					a.regim_cars.Items.Add(new ListViewItem(new String[] {sInputLine,sInputLine.Replace("-","").ToLower()}));
					a.car_actiune.Items.Add(sInputLine);
					a.etalon.Items.Add(sInputLine);
				}
				objReader.Close();				
			}
			// Index 0 is the "None" entry added above, so the reference car defaults to none.
			a.etalon.SelectedIndex=0;
			a.tipcomparatie.Text="Both Acceleration";
			a.interval.Text="IN";
			a.interval_s.Text="IN";
			if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"actiuni.txt"))
			{
				StreamReader objReader = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"actiuni.txt");
				string sInputLine="";
				while ((sInputLine = objReader.ReadLine()) != null)
				{
					// Only lines with exactly four tab-separated fields are added; any other line
					// is ignored without a message.
					string[] v=sInputLine.Split(new char[] {'\t'});
					if (v.Length==4)
						a.lista_actiuni.Items.Add(new ListViewItem(new String[] {v[0],v[1],v[2],v[3]}));
				}
				objReader.Close();				
			}
			if (Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"))
			{
				DirectoryInfo di=new DirectoryInfo(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points");
				FileInfo[] files=di.GetFiles("*.txt");
				for(int z=0;z<files.Length;z++)
				{
					FileInfo ff=files[z];
					// Each group is listed as its file name without the extension, so
					// "depozite.txt" is shown as "depozite".
					a.points_group3.Items.Add(ff.Name.Substring(0,ff.Name.LastIndexOf(".")));
				}
			}
			else
			{
				MessageBox.Show("Directorul points a fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti face multimi de puncte");
				this.Close();
			}
			// The menu item is identified by comparing the sender with Equals. Each branch scans
			// the tabs from last to first and selects the tab whose Name matches. If no tab has
			// that name, the dialog's default selection stays. The temperature and fuel probe tabs
			// are each reachable from two menu items.
			if (sender.Equals(raportDeLucruToolStripMenuItem))
			{
				for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
				{
					if (a.tabControl1.TabPages[i].Name=="tabPageRL")
						a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
				}
			}
			else
				if (sender.Equals(foiDeParcursToolStripMenuItem))
			{
				for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
				{
					if (a.tabControl1.TabPages[i].Name=="tabPageFP")
						a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
				}
			}
			else
				if (sender.Equals(digitaliToolStripMenuItem))
			{
				for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
				{
					if (a.tabControl1.TabPages[i].Name=="tabPageSENZ")
						a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
				}
			}
			else
				if (sender.Equals(vizitareLocalitatiToolStripMenuItem))
			{
				for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
				{
					if (a.tabControl1.TabPages[i].Name=="tabPageLOC")
						a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
				}
			}
			else
				if (sender.Equals(regimDeMersToolStripMenuItem))
			{
				for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
				{
					if (a.tabControl1.TabPages[i].Name=="tabPageRM")
						a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
				}
			}
			else
				if (sender.Equals(traseeToolStripMenuItem))
				{
					for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
					{
						if (a.tabControl1.TabPages[i].Name=="tabPagePT")
							a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
					}
			}
			else
				if (sender.Equals(activitatePeZoneToolStripMenuItem))
				{
					for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
					{
						if (a.tabControl1.TabPages[i].Name=="tabPageCG")
							a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
					}
			}
			else
				if (sender.Equals(sintezeToolStripMenuItem))
				{
					for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
					{
						if (a.tabControl1.TabPages[i].Name=="tabPageSINT")
							a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
					}
				}
			else
				if (sender.Equals(dispeceratToolStripMenuItem))
				{
					for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
					{
						if (a.tabControl1.TabPages[i].Name=="tabPageRD")
							a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
					}
				}
			else
				if (sender.Equals(automateToolStripMenuItem))
				{
					for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
					{
						if (a.tabControl1.TabPages[i].Name=="tabPageDIV")
							a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
					}
				}
			else
				if (sender.Equals(temperaturaToolStripMenuItem) || sender.Equals(temperaturaToolStripMenuItem1))
				{
					for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
					{
						if (a.tabControl1.TabPages[i].Name=="tabPageTEMP")
							a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
					}
				}
			else
				if (sender.Equals(sondaCombustibilToolStripMenuItem) || sender.Equals(sondaToolStripMenuItem))
				{
					for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
					{
						if (a.tabControl1.TabPages[i].Name=="tabPageSOND")
							a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
					}
				}
			else
				if (sender.Equals(contoareToolStripMenuItem))
				{
					for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
					{
						if (a.tabControl1.TabPages[i].Name=="tabPageSL")
							a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
					}
				}
			else
				if (sender.Equals(mobilEyeToolStripMenuItem))
				{
					for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
					{
						if (a.tabControl1.TabPages[i].Name=="tabPageMEYE")
							a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
					}
				}
			else
				if (sender.Equals(analogiciToolStripMenuItem))
				{
					for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
					{
						if (a.tabControl1.TabPages[i].Name=="tabPageSA")
							a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
					}
				}
			else
				if (sender.Equals(ziuaAnterioaraToolStripMenuItem))
			{
				for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
				{
					if (a.tabControl1.TabPages[i].Name=="tabPageLOC")
					{
						a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
						a.checkBox6.Checked=true;
						// Sets the range to the whole previous calendar day, 00:00:00 to 23:59:59,
						// by formatting yesterday's date through DateToStringMySQL, appending the
						// time and parsing it back. limurb is then set to 60 before depasiri runs.
						a.loco_from.Value=StringMySQLToDateTime(DateToStringMySQL(DateTime.Now.AddDays(-1))+" 00:00:00");
						a.loco_to.Value=StringMySQLToDateTime(DateToStringMySQL(DateTime.Now.AddDays(-1))+" 23:59:59");
						a.limurb.Value=60;
						a.depasiri();
					}
				}
			}
			else
				if (sender.Equals(ziuaCurentaToolStripMenuItem))
			{
				for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
				{
					if (a.tabControl1.TabPages[i].Name=="tabPageLOC")
					{
						a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
						a.checkBox6.Checked=true;
						a.limurb.Value=60;
						// The current-day variant sets no dates here and leaves the range to
						// depasiri_azi.
						a.depasiri_azi();
					}
				}
			}
			else
				if (sender.Equals(generaleToolStripMenuItem))
			{
				for (int i= a.tabControl1.TabPages.Count - 1; i>=0; i--)
				{
					if (a.tabControl1.TabPages[i].Name=="tabPageLOC")
					{
						a.tabControl1.SelectedTab=a.tabControl1.TabPages[i];
					}
				}
			}
			// ShowDialog blocks until the report dialog is closed.
			a.ShowDialog();
		}

		private void gmap_Click(object sender, System.EventArgs e)
		{
			string loc="http://www.selnodex.example/demo/europa.html";
			// Opens the help window on a fixed demo page, with its two buttons hidden.
			help a=new help(loc,this,null);
			a.xpButton1.Visible=false;
			a.xpButton2.Visible=false;
			a.Show();
		}

		private void xpButton13_Click(object sender, System.EventArgs e)
		{
			string c="";
			string d="";
			string[] tudet=georezehdet.Split(new char[]{'~'});
			string[] tlin=georezehlin.Split(new char[]{'~'});
			// CheckedIndices[i] is the row position of the i-th checked item and indexes both
			// split lists. With rows 0 and 2 checked, c becomes tudet[0]+"~"+tudet[2], and d is
			// built the same way.
			for(int i=0;i<lst_geof.CheckedItems.Count;i++)
			{
				c+=(c.Length>0?"~":"")+tudet[lst_geof.CheckedIndices[i]];
				d+=(d.Length>0?"~":"")+tlin[lst_geof.CheckedIndices[i]];
			}
		}

		/// <summary>
		/// Toggles the pze panel, using the button text as the state.
		/// </summary>
		private void xpButton14_Click(object sender, System.EventArgs e)
		{
			if (xpButton14.Text=="View")
			{
				pze.Visible=true;
				xpButton14.Text="Hide";
			}
			else
			{
				pze.Visible=false;
				xpButton14.Text="View";
			}
		}

		private void pze_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button==MouseButtons.Left)
			{
				// moused stays "1" from a left press until the left release. The press point is
				// kept in panel-relative coordinates.
				moused="1";
				PanelMouseDownLocation.X=e.X;
				PanelMouseDownLocation.Y=e.Y;						
			}
		}

		private void pze_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (moused=="1")
			{
				// e.X and e.Y are relative to the panel, which moves with each step, so the offset
				// from the grab point is the move delta. Grabbed at (10,10) with the mouse now at
				// (15,8), the panel shifts by +5 and -2, which keeps the grab point under the
				// cursor.
				pze.Left += (e.X - PanelMouseDownLocation.X);
				pze.Top  += (e.Y - PanelMouseDownLocation.Y);
			}
		}

		private void pze_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button==MouseButtons.Left)
			{
				moused="0";
			}
		}

		/// <summary>
		/// Shows or hides the group list. Hiding it also calls show_grup with a fixed group name.
		/// </summary>
		private void xpButton16_Click(object sender, System.EventArgs e)
		{
			if (xpButton16.Text=="View")
			{
				lst_gr.Visible=true;
				xpButton15.Visible=true;
				this.xpButton16.Text="Hide";
			}
			else
			{
				lst_gr.Visible=false;
				xpButton15.Visible=false;
				this.xpButton16.Text="View";
                show_grup("xy__gfrd__juih");
			}
		}

		/// <summary>
		/// Same toggle for the lst_pr list and xpButton17. Hiding them also calls show_prog with
		/// the same fixed name.
		/// </summary>
		private void xpButton18_Click(object sender, System.EventArgs e)
		{
			if (xpButton18.Text=="View")
			{
				lst_pr.Visible=true;
				xpButton17.Visible=true;
				xpButton18.Text="Hide";
			}
			else
			{
				lst_pr.Visible=false;
				xpButton17.Visible=false;
				xpButton18.Text="View";
                show_prog("xy__gfrd__juih");
			}
		}
		/// <summary>
		/// Builds the points XML for the group file points/&lt;nume&gt;.txt. Of the parsed
		/// arguments, only orsul is used further down in this method, as the target city.
		/// </summary>
		private void show_grup(string nume) 
		{
			string[] nme=argumente_vizualizare.Split(new char[]{'&'});
			DateTime dela=new DateTime(),panala=new DateTime();
			double lat1=0,lat2=0,long1=0,long2=0;
			string usr="",grup="",subg="",nrm="",orsul=zonazoster;
			if (argumente_vizualizare.Length>1)
			{
				int i;
				for (i=0;i<nme.Length;i++)
				{
					if (nme[i].Substring(0,nme[i].IndexOf("="))=="dela")
						dela=DateTime.Parse(nme[i].Substring(nme[i].IndexOf("=")+1).Replace("~"," ").Replace("_",":"));
					if (nme[i].Substring(0,nme[i].IndexOf("="))=="panala")
						panala=DateTime.Parse(nme[i].Substring(nme[i].IndexOf("=")+1).Replace("~"," ").Replace("_",":"));
					if (nme[i].Substring(0,nme[i].IndexOf("="))=="lat_min")
						lat1=int.Parse(nme[i].Substring(nme[i].IndexOf("=")+1));
					if (nme[i].Substring(0,nme[i].IndexOf("="))=="lat_max")
						lat2=int.Parse(nme[i].Substring(nme[i].IndexOf("=")+1));
					if (nme[i].Substring(0,nme[i].IndexOf("="))=="long_min")
						long1=int.Parse(nme[i].Substring(nme[i].IndexOf("=")+1));
					if (nme[i].Substring(0,nme[i].IndexOf("="))=="long_max")
						long2=int.Parse(nme[i].Substring(nme[i].IndexOf("=")+1));
					if (nme[i].Substring(0,nme[i].IndexOf("="))=="Id_user")
						usr=nme[i].Substring(nme[i].IndexOf("=")+1);
					if (nme[i].Substring(0,nme[i].IndexOf("="))=="Id_grup")
						grup=nme[i].Substring(nme[i].IndexOf("=")+1);
					if (nme[i].Substring(0,nme[i].IndexOf("="))=="Id_subgrup")
						subg=nme[i].Substring(nme[i].IndexOf("=")+1);
					if (nme[i].Substring(0,nme[i].IndexOf("="))=="nr_masina")
						nrm=nme[i].Substring(nme[i].IndexOf("=")+1);
					if (nme[i].Substring(0,nme[i].IndexOf("="))=="oras")
						orsul=nme[i].Substring(nme[i].IndexOf("=")+1);
				}
			}
			// xmldoc is rebuilt from scratch on every call: an XML declaration, a Data root and a
			// Puncte child that collects the points. These are fields shared with other members.
			xmldoc=new XmlDocument();
			xmlnode=xmldoc.CreateNode(XmlNodeType.XmlDeclaration,"","");
			xmldoc.AppendChild(xmlnode);
			date=xmldoc.CreateElement("","Data","");
			xmldoc.AppendChild(date);
			puncte=xmldoc.CreateElement("","Puncte","");
			date.AppendChild(puncte);
			// If the file is missing, an empty Puncte document is still saved and loaded below.
			if (System.IO.File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+nume+".txt"))
			{
				StreamReader objReader = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+nume+".txt");
				string sInputLine="";
				int cpt=0;
				while ((sInputLine = objReader.ReadLine()) != null)
				{
					cpt++;
					// Expected columns are: 0 name, 1 city, 2 address, 3 and 4 x and y, 5 and 6
					// the Telefon parts, 7 details, 8 type, and 9 and 10 latitude and longitude.
					string[] linie=sInputLine.Split(new char[]{'\t'});
					// The warning is shown for each short line but processing continues; the line
					// is then dropped because it lacks a needed column.
					if (linie.Length<9)
						MessageBox.Show("Linia "+cpt.ToString()+" din fisierul "+nume+".txt este prost formatata. Pana la remedierea acestui fapt nu pot fi vizualizati grupul. "+
							"Daca nu puteti remedia acest fapt apelati la furnizorul soft-ului");
					bool exista=false;
					string cx="",cy="";
					try
					{
						// A point in the same city keeps its x and y as written. Otherwise it
						// takes latitude and longitude from columns 9 and 10 when both are
						// present. Failing that, it converts columns 3 and 4 from the point's own
						// city, unless that city is "europa", and then projects the result into
						// orsul. Any parse error or missing column throws, and the empty catch
						// then drops the line.
						if (linie[1]==orsul)
						{
							exista=true;
							cx=linie[3];
							cy=linie[4];
						}
						else
						{
							double[] latlons=new double[2];
							if (linie[9].Length>0 && linie[10].Length>0)
							{
								latlons=new double[2];
								latlons[0]=double.Parse(linie[9]);
								latlons[1]=double.Parse(linie[10]);
							}
							else if (linie[3].Length>0 && linie[4].Length>0 && linie[1].ToLower()!="europa")
								latlons=latlon_from_xy(double.Parse(linie[3]),double.Parse(linie[4]),linie[1]);
							double[] zxy=xy_from_latlon(orsul,latlons[0],latlons[1]);
							// The point is kept only when both projected coordinates lie within
							// -76800 to 76800 inclusive. Example: (1000.4, -76800) is kept as cx
							// "1000" and cy "-76800".
							if (zxy[0]>=-76800 && zxy[0]<=76800 && zxy[1]>=-76800 && zxy[1]<=76800)
							{
								cx=Math.Round(zxy[0]).ToString();
								cy=Math.Round(zxy[1]).ToString();
								exista=true;
							}
						}
					}
					catch
					{
					}
					// A line with fewer than nine fields is never written, even if a conversion
					// above succeeded.
					if (exista && linie.Length>=9)
					{
						// The type code defaults to "001". The first lst_tip row whose first
						// column equals the type in column 8 supplies the code, so code "007"
						// produces a Punct007 element.
						string codul="001";
						for(int i=0;i<lst_tip.Items.Count;i++)
						{
							if (lst_tip.Items[i].SubItems[0].Text==linie[8])
							{
								codul=lst_tip.Items[i].SubItems[1].Text;
								break;
							}
						}
						punct=xmldoc.CreateElement("","Punct"+codul,"");
						puncte.AppendChild(punct);
						elemente=xmldoc.CreateElement("","X","");
						xmltext=xmldoc.CreateTextNode(cx);				//Create the text
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);
						elemente=xmldoc.CreateElement("","Y","");
						xmltext=xmldoc.CreateTextNode(cy);				//Create the text
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);
						elemente=xmldoc.CreateElement("","Adresa","");
						// The address text is always followed by ";;4;". Telefon joins columns 5
						// and 6 as "d=...;t=...", and Id and Sigla are fixed at "1".
						xmltext=xmldoc.CreateTextNode(linie[2]+";;4;");				//Create the text
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);
						elemente=xmldoc.CreateElement("","Nume","");
						xmltext=xmldoc.CreateTextNode(linie[0]);				//Create the text
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);
						elemente=xmldoc.CreateElement("","Tip","");
						xmltext=xmldoc.CreateTextNode(linie[8]);				//Create the text
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);
						elemente=xmldoc.CreateElement("","Telefon","");
						xmltext=xmldoc.CreateTextNode("d="+linie[5]+";t="+linie[6]);				//Create the text
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);
						elemente=xmldoc.CreateElement("","Id","");
						xmltext=xmldoc.CreateTextNode("1");				//Create the text
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);
						elemente=xmldoc.CreateElement("","Sigla","");
						xmltext=xmldoc.CreateTextNode("1");				//Create the text
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);
						elemente=xmldoc.CreateElement("","WWW","");
						xmltext=xmldoc.CreateTextNode("www.fleetvendor.example");				//Create the text
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);
						elemente=xmldoc.CreateElement("","detalii","");
						xmltext=xmldoc.CreateTextNode(linie[7]);				//Create the text
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);
					}
				}
				objReader.Close();
			}
			try
			{
				// The file is saved under temp and then loaded into container as plain text. Any
				// failure here, such as a missing temp directory, is swallowed by the empty catch,
				// so container keeps its previous content.
				xmldoc.Save(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"puncte.xml");
				container.LoadFile(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"puncte.xml",RichTextBoxStreamType.PlainText);
			}
			catch
			{
			}
		}
	}
}
