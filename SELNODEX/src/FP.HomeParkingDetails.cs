/*
 * Event handlers for the FP form that print report lists, open a map dialog for a selected
 * conflict, and edit a working list of points. The map handlers locate a per-day folder under
 * conflicte/zile/<year>/<month>/<day> from a row's date. They read temp/raport_stationari.txt
 * first to collect positions, then clienti.txt to find the client's record, and pass both to a
 * view_points dialog as '~' and ';' delimited strings. The point handlers share the temp_point
 * list: checked rows can be copied in from allpoints or removed, and the sel button switches
 * between SET and ALT to load or clear a named template file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AxShockwaveFlashObjects;  //BEACON HARTA
using System.IO;                //Sterge fisierele
using System.Diagnostics;       //Deschide file in explorer
using System.Web;
using Joaqs.UI;

using System.Security.Cryptography;

namespace SELNODEX
{
	public partial class FP : System.Windows.Forms.Form
	{
		/// <summary>
		/// Prints the list on the active tab of tabControl36: index 0 prints treeList13 and index 1
		/// prints listView29, while any other index does nothing.
		/// </summary>
		private void print_13_Click(object sender, System.EventArgs e)
		{

			if(tabControl36.SelectedIndex == 0)
			{
				// An empty list shows a message and returns before the print dialog is created.
				if(treeList13.Items.Count < 1)
				{
					MessageBox.Show("Nu aveti ce printa");
					return;
				}
				FrmDateTiparire fp = new FrmDateTiparire();
				fp.ListaInregistrari      = treeList13;
				// Semicolon-separated entries, each pairing a column index with a value; this list
				// covers indexes 0 to 5.
				fp.lungimi                = "0,10;1,10;2,30;3,10;4,1;5,60";
				fp.alinieri                = "0,L;1,L;2,L;3,L;4,L;5,L";
				// The title is the report type text, a line break, then the from13 and to13 values
				// joined by " ~ ".
				fp.titlu                = tip_raport.Text + "\r\n"+ from13.Value.ToString()+" ~ "+ to13.Value.ToString();
				fp.ShowDialog(this);
			}
			else if(tabControl36.SelectedIndex == 1)
			{
				if(listView29.Items.Count < 1)
				{
					MessageBox.Show("Nu aveti ce printa");
					return;
				}
				FrmDateTiparire fp = new FrmDateTiparire();
				fp.ListaInregistrari    = listView29;
				// This list covers indexes 0 to 9, and the alignment list below puts columns 2 to
				// 9 on the right.
				fp.lungimi                = "0,9;1,30;2,6;3,6;4,6;5,6;6,6;7,6;8,6;9,6";
				fp.alinieri                = "0,L;1,L;2,R;3,R;4,R;5,R;6,R;7,R;8,R;9,R";
				fp.titlu                = tip_raport.Text + "\r\n"+ from13.Value.ToString()+" ~ "+ to13.Value.ToString();
				fp.ShowDialog(this);
			}
		}
		private void print_14_Click(object sender, System.EventArgs e)
		{
		}
		private void print_14_2_Click(object sender, System.EventArgs e)
		{
		}
		private void print_15_Click(object sender, System.EventArgs e)
		{
		}
		private void print_16_Click(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Builds the map view for the conflict selected in raport10. It collects the positions
		/// from the day's stationary report that match the row, then the client record, and opens
		/// view_points with both.
		/// </summary>
		private void raport10_DoubleClick(object sender, System.EventArgs e)
		{
			if(raport10.SelectedItems.Count < 1)
			{
				MessageBox.Show("Nu ati selectat nici un conflict");
				return;
			}

			// SubItems[4] is split on '~'. nume[0] is used as the map and to match clienti.txt
			// column 1, and nume[1] matches clienti.txt column 0.
			string[] nume      = raport10.SelectedItems[0].SubItems[4].Text.Split('~');
			string lon_arie    = "";
			string lat_arie    = "";
			DateTime d;
			// SubItems[0] is split on '-' into year, month and day, with the hour fixed at 5. A
			// non-numeric part makes int.Parse throw.
			d = new DateTime(int.Parse(raport10.SelectedItems[0].SubItems[0].Text.Split('-')[0]),
							int.Parse(raport10.SelectedItems[0].SubItems[0].Text.Split('-')[1]),
							int.Parse(raport10.SelectedItems[0].SubItems[0].Text.Split('-')[2]),
							5,0,0);
			// SubItems[3] holds one or more times separated by ';'. A stationary line is used if
			// any of them falls inside its interval.
			string[] statii    = raport10.SelectedItems[0].SubItems[3].Text.Split(';');
            // Folder names come from unpadded ToString, so month 3 gives folder "3", not "03".
            if (System.IO.File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "conflicte" + System.IO.Path.DirectorySeparatorChar + "zile" + System.IO.Path.DirectorySeparatorChar + d.Year.ToString() + System.IO.Path.DirectorySeparatorChar + d.Month.ToString() + System.IO.Path.DirectorySeparatorChar + d.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "raport_stationari.txt"))
			{
				using (StreamReader r = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "conflicte" + System.IO.Path.DirectorySeparatorChar + "zile" + System.IO.Path.DirectorySeparatorChar + d.Year.ToString() + System.IO.Path.DirectorySeparatorChar + d.Month.ToString() + System.IO.Path.DirectorySeparatorChar + d.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "raport_stationari.txt"))
				{
					string input;
					while ((input = r.ReadLine()) != null)
					{
						// Tab-separated line: f[0] date, f[1] compared to the row's SubItems[1],
						// f[3] and f[4] interval ends, f[5] and f[6] coordinates. A line with
						// fewer than 7 fields throws when those indexes are read.
						string[] f     = input.Split('\t');
						for(int k=0; k<statii.Length; k++)
						{
							// f[1] is compared without dashes and case-insensitively, while the
							// date must match exactly. Example: if TimeToSeconds gives 43200 for
							// f[3], 46800 for f[4] and 45000 for a station time, the line matches.
							if(f[1].Replace("-","").ToLower() == raport10.SelectedItems[0].SubItems[1].Text.Replace("-","").ToLower() && 
								f[0]==raport10.SelectedItems[0].SubItems[0].Text &&
								TimeToSeconds(f[3])<=TimeToSeconds(statii[k]) &&
								TimeToSeconds(statii[k])<=TimeToSeconds(f[4]))
							{
								//Gasit in raport_stationari.txt
								  double [] xy  = xy_from_latlon(nume[0],double.Parse(f[5]), double.Parse(f[6]));

								  // Each match appends an "x~y" pair, converted for map nume[0],
								  // to a ';'-separated list.
								  lon_arie      = lon_arie + (lon_arie.Length > 0?";":"")+xy[0].ToString()+"~"+xy[1].ToString();

								  // This list grows in step with lon_arie, so the Nth entry in
								  // each describes the same stationary line.
								  lat_arie      = lat_arie + (lat_arie.Length > 0?";":"") + f[1]+"~"+f[2]+"~"+f[0]+" "+f[3]+" <-> "+f[0]+" "+f[4];
								// Stops at the first matching time, so each report line adds at
								// most one point.
								break;
							}
						}
					}
					r.Close();
				}
			}
			else
			{
				// Whichever file is missing, the handler shows a message and returns without
				// opening the dialog.
				MessageBox.Show("Fisierul raport_io.txt a fost mutat din directorul conflicte pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentul");
				return;
			}
			string sedinta_de = "";
			string sedinta_pana = "";
			string datecli = "";
			if (System.IO.File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "conflicte" + System.IO.Path.DirectorySeparatorChar + "zile" + System.IO.Path.DirectorySeparatorChar + d.Year.ToString() + System.IO.Path.DirectorySeparatorChar + d.Month.ToString() + System.IO.Path.DirectorySeparatorChar + d.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "clienti.txt"))
			{
				using (StreamReader r = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "conflicte" + System.IO.Path.DirectorySeparatorChar + "zile" + System.IO.Path.DirectorySeparatorChar + d.Year.ToString() + System.IO.Path.DirectorySeparatorChar + d.Month.ToString() + System.IO.Path.DirectorySeparatorChar + d.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "clienti.txt"))
				{
					string input;
					while ((input = r.ReadLine()) != null)
					{
						string[] f     = input.Split('\t');
						// Only the first client line whose first two columns match nume[1] and
						// nume[0] is used. With no match the three strings stay empty.
						if(f[0] == nume[1] && f[1] == nume[0])
						{
							sedinta_de = f[3];
							sedinta_pana = f[4];
							// datecli joins client columns 0, 2 and 7 with '~', so clienti.txt
							// lines need at least 8 fields.
							datecli = f[0]+"~"+
										f[2]+"~"+
									   f[7];
							break;
						}
					}
					r.Close();
				}
			}
			else
			{
				MessageBox.Show("Fisierul clienti.txt din directorul conflicte pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentul");
				return;
			}
			view_points fc = new view_points();
			fc.tip             = "SL";
			fc.harta         = nume[0];
			// Produces "de~pana;x1~y1;x2~y2". With no client match it starts with "~;".
			fc.detalii         = sedinta_de+"~"+sedinta_pana+";"+lon_arie;
			fc.detalii2     = datecli + ";" + lat_arie;
			// The dialog is modal, so the handler returns only after it is closed.
			fc.ShowDialog();
		}

		/// <summary>
		/// Works like raport10_DoubleClick, but reads the selected row of treeList10 and uses the
		/// same column positions.
		/// </summary>
		private void treeList10_DoubleClick(object sender, System.EventArgs e)
		{
			if(treeList10.SelectedItems.Count < 1)
			{
				MessageBox.Show("Nu ati selectat nici un conflict");
				return;
			}

			string[] nume      = treeList10.SelectedItems[0].SubItems[4].Text.Split('~');
			string lon_arie    = "";
			string lat_arie    = "";
			DateTime d;
			d = new DateTime(int.Parse(treeList10.SelectedItems[0].SubItems[0].Text.Split('-')[0]),
							int.Parse(treeList10.SelectedItems[0].SubItems[0].Text.Split('-')[1]),
							int.Parse(treeList10.SelectedItems[0].SubItems[0].Text.Split('-')[2]),
							5,0,0);
			// As in raport10_DoubleClick, any one of these ';'-separated times inside a stationary
			// interval selects that line.
			string[] statii    = treeList10.SelectedItems[0].SubItems[3].Text.Split(';');
            if (System.IO.File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "conflicte" + System.IO.Path.DirectorySeparatorChar + "zile" + System.IO.Path.DirectorySeparatorChar + d.Year.ToString() + System.IO.Path.DirectorySeparatorChar + d.Month.ToString() + System.IO.Path.DirectorySeparatorChar + d.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "raport_stationari.txt"))
			{
				using (StreamReader r = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "conflicte" + System.IO.Path.DirectorySeparatorChar + "zile" + System.IO.Path.DirectorySeparatorChar + d.Year.ToString() + System.IO.Path.DirectorySeparatorChar + d.Month.ToString() + System.IO.Path.DirectorySeparatorChar + d.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "raport_stationari.txt"))
				{
					string input;
					while ((input = r.ReadLine()) != null)
					{
						string[] f     = input.Split('\t');
						for(int k=0; k<statii.Length; k++)
						{
							if(f[1].Replace("-","").ToLower() == treeList10.SelectedItems[0].SubItems[1].Text.Replace("-","").ToLower() && 
								f[0]==treeList10.SelectedItems[0].SubItems[0].Text &&
								TimeToSeconds(f[3])<=TimeToSeconds(statii[k]) &&
								TimeToSeconds(statii[k])<=TimeToSeconds(f[4]))
							{
								//Gasit in raport_stationari.txt
								  double [] xy  = xy_from_latlon(nume[0],double.Parse(f[5]), double.Parse(f[6]));

								  lon_arie      = lon_arie + (lon_arie.Length > 0?";":"")+xy[0].ToString()+"~"+xy[1].ToString();

								  // Text entries line up with the coordinates in lon_arie.
								  lat_arie      = lat_arie + (lat_arie.Length > 0?";":"") + f[1]+"~"+f[2]+"~"+f[0]+" "+f[3]+" <-> "+f[0]+" "+f[4];
								break;
							}
						}
					}
					r.Close();
				}
			}
			else
			{
				MessageBox.Show("Fisierul raport_io.txt a fost mutat din directorul conflicte pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentul");
				return;
			}
			string sedinta_de = "";
			string sedinta_pana = "";
			string datecli = "";
			if (System.IO.File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "conflicte" + System.IO.Path.DirectorySeparatorChar + "zile" + System.IO.Path.DirectorySeparatorChar + d.Year.ToString() + System.IO.Path.DirectorySeparatorChar + d.Month.ToString() + System.IO.Path.DirectorySeparatorChar + d.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "clienti.txt"))
			{
				using (StreamReader r = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "conflicte" + System.IO.Path.DirectorySeparatorChar + "zile" + System.IO.Path.DirectorySeparatorChar + d.Year.ToString() + System.IO.Path.DirectorySeparatorChar + d.Month.ToString() + System.IO.Path.DirectorySeparatorChar + d.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "clienti.txt"))
				{
					string input;
					while ((input = r.ReadLine()) != null)
					{
						string[] f     = input.Split('\t');
						// The first match wins, so a later duplicate client line is ignored.
						if(f[0] == nume[1] && f[1] == nume[0])
						{
							sedinta_de = f[3];
							sedinta_pana = f[4];
							datecli = f[0]+"~"+
										f[2]+"~"+
									   f[7];
							break;
						}
					}
					r.Close();
				}
			}
			else
			{
				MessageBox.Show("Fisierul clienti.txt din directorul conflicte pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentul");
				return;
			}
			view_points fc = new view_points();
			fc.tip             = "SL";
			fc.harta         = nume[0];
			// If lon_arie is empty, detalii ends with the ';' after the session times.
			fc.detalii         = sedinta_de+"~"+sedinta_pana+";"+lon_arie;
			fc.detalii2     = datecli + ";" + lat_arie;
			fc.ShowDialog();
		}
		/// <summary>
		/// Gathers positions from every treeList10 row whose SubItems[1] and [2] match the selected
		/// listView27 row's SubItems[0] and [1]. Both are compared without dashes and
		/// case-insensitively. It shows all of them in one view_points dialog.
		/// </summary>
		private void listView27_DoubleClick(object sender, System.EventArgs e)
		{
			if(listView27.SelectedItems.Count < 1)
			{
				MessageBox.Show("Nu ati selectat nici un conflict");
				return;
			}
			string lon_arie    = "";
			string lat_arie    = "";
			string sedinta_de = "";
			string sedinta_pana = "";
			string datecli = "";
			// Set from the first matching row only; later rows with a different map still add
			// their points.
			string harta_nu = "";
			for(int i=0; i<treeList10.Items.Count; i++)
			{
				// Rows may come from different days, so each match rebuilds the date and folder
				// path on its own.
				if(treeList10.Items[i].SubItems[1].Text.Replace("-","").ToLower() == listView27.SelectedItems[0].SubItems[0].Text.Replace("-","").ToLower() &&
					treeList10.Items[i].SubItems[2].Text.Replace("-","").ToLower() == listView27.SelectedItems[0].SubItems[1].Text.Replace("-","").ToLower())
				{
					//Conflictul selectat corespunde al i-lea din treeList10
					DateTime d;
					d = new DateTime(int.Parse(treeList10.Items[i].SubItems[0].Text.Split('-')[0]),
									int.Parse(treeList10.Items[i].SubItems[0].Text.Split('-')[1]),
									int.Parse(treeList10.Items[i].SubItems[0].Text.Split('-')[2]),
									5,0,0);
					string[] nume      = treeList10.Items[i].SubItems[4].Text.Split('~');
					if(harta_nu.Length<1) harta_nu = nume[0];
					string[] statii    = treeList10.Items[i].SubItems[3].Text.Split(';');
                    // A missing stationary file for any matching row aborts the whole view, even
                    // after earlier rows added points.
                    if (System.IO.File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "conflicte" + System.IO.Path.DirectorySeparatorChar + "zile" + System.IO.Path.DirectorySeparatorChar + d.Year.ToString() + System.IO.Path.DirectorySeparatorChar + d.Month.ToString() + System.IO.Path.DirectorySeparatorChar + d.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "raport_stationari.txt"))
					{
						using (StreamReader r = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "conflicte" + System.IO.Path.DirectorySeparatorChar + "zile" + System.IO.Path.DirectorySeparatorChar + d.Year.ToString() + System.IO.Path.DirectorySeparatorChar + d.Month.ToString() + System.IO.Path.DirectorySeparatorChar + d.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "raport_stationari.txt"))
						{
							string input;
							while ((input = r.ReadLine()) != null)
							{
								string[] f     = input.Split('\t');
								for(int k=0; k<statii.Length; k++)
								{
									if(f[1].Replace("-","").ToLower() == treeList10.Items[i].SubItems[1].Text.Replace("-","").ToLower() && 
										f[0]==treeList10.Items[i].SubItems[0].Text &&
										TimeToSeconds(f[3])<=TimeToSeconds(statii[k]) &&
										TimeToSeconds(statii[k])<=TimeToSeconds(f[4]))
									{
										//Gasit in raport_stationari.txt
										 double [] xy  = xy_from_latlon(nume[0],double.Parse(f[5]), double.Parse(f[6]));
 
										 lon_arie      = lon_arie + (lon_arie.Length > 0?";":"")+xy[0].ToString()+"~"+xy[1].ToString();

										 // Entries from all matching rows go into one pair of
										 // lists, in treeList10 order.
										 lat_arie      = lat_arie + (lat_arie.Length > 0?";":"") + f[1]+"~"+f[2]+"~"+f[0]+" "+f[3]+" <-> "+f[0]+" "+f[4];
										break;
									}
								}
							}
							r.Close();
						}
					}
					else
					{
						MessageBox.Show("Fisierul raport_io.txt a fost mutat din directorul conflicte pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentul");
						return;
					}
					// clienti.txt is read only until a client record has been found. Later rows
					// skip it, so the session times and client data come from the first row that
					// matches.
					if(sedinta_de.Length < 1)
					{
						if (System.IO.File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "conflicte" + System.IO.Path.DirectorySeparatorChar + "zile" + System.IO.Path.DirectorySeparatorChar + d.Year.ToString() + System.IO.Path.DirectorySeparatorChar + d.Month.ToString() + System.IO.Path.DirectorySeparatorChar + d.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "clienti.txt"))
						{
							using (StreamReader r = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "conflicte" + System.IO.Path.DirectorySeparatorChar + "zile" + System.IO.Path.DirectorySeparatorChar + d.Year.ToString() + System.IO.Path.DirectorySeparatorChar + d.Month.ToString() + System.IO.Path.DirectorySeparatorChar + d.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "clienti.txt"))
							{
								string input;
								while ((input = r.ReadLine()) != null)
								{
									string[] f     = input.Split('\t');
									if(f[0] == nume[1] && f[1] == nume[0])
									{
										sedinta_de = f[3];
										sedinta_pana = f[4];
										datecli = f[0]+"~"+
													f[2]+"~"+
												   f[7];
										break;
									}
								}
								r.Close();
							}
						}
						else
						{
							MessageBox.Show("Fisierul clienti.txt din directorul conflicte pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentul");
							return;
						}
					}
				}
			}
			// If no treeList10 row matched, the dialog opens with an empty map name and detalii of
			// "~;".
			view_points fc = new view_points();
			fc.tip             = "SL";
			fc.harta         = harta_nu;
			fc.detalii         =  sedinta_de+"~"+sedinta_pana+";"+lon_arie;
			fc.detalii2     = datecli + ";" + lat_arie;
			fc.ShowDialog();
		}

		/// <summary>
		/// Copies each checked allpoints row into temp_point unless temp_point already has a row
		/// with the same first two columns.
		/// </summary>
		private void xpButton28_Click(object sender, System.EventArgs e)
		{
	
			
			//Add Point(s)
			for(int i=0; i<allpoints.Items.Count; i++)
				if(allpoints.Items[i].Checked)
			{
				// true means no existing row has the same key, so the row is added.
				bool is_in=true;
				for(int j=0; j<temp_point.Items.Count; j++)
				{
					if(allpoints.Items[i].SubItems[0].Text ==
						temp_point.Items[j].SubItems[0].Text
						&&
						allpoints.Items[i].SubItems[1].Text ==
						temp_point.Items[j].SubItems[1].Text)
					{
						is_in = false;
						break;
					}
				}
				// The row is added inside the loop, so of two checked rows with the same key only
				// the first is copied. All nine columns, 0 to 8, are copied.
				if(is_in)
					temp_point.Items.Add(new ListViewItem(new string[]{
					allpoints.Items[i].SubItems[0].Text,
					allpoints.Items[i].SubItems[1].Text,
					allpoints.Items[i].SubItems[2].Text,
					allpoints.Items[i].SubItems[3].Text,
					allpoints.Items[i].SubItems[4].Text,
					allpoints.Items[i].SubItems[5].Text,
					allpoints.Items[i].SubItems[6].Text,
					allpoints.Items[i].SubItems[7].Text,
					allpoints.Items[i].SubItems[8].Text}));
				
			}
		}
		/// <summary>
		/// Removes checked rows from temp_point.
		/// </summary>
		private void xpButton31_Click(object sender, System.EventArgs e)
		{
			// Runs from the last index down, so RemoveAt does not shift rows that have not been
			// checked yet.
			for(int i = temp_point.Items.Count-1; i >= 0 ;i--)
			{
				if(temp_point.Items[i].Checked)
					temp_point.Items.RemoveAt(i);
			}
		}
		/// <summary>
		/// Any change of template name resets the button to SET, enabled only when the name is not
		/// empty.
		/// </summary>
		private void temp_cbx_point_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			sel.Text = "SET";
			sel.Enabled = temp_cbx_point.Text.Length > 0;
		}

		/// <summary>
		/// Same reset as on selection, so typed names also enable the button.
		/// </summary>
		private void temp_cbx_point_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			sel.Text = "SET";
			sel.Enabled = temp_cbx_point.Text.Length > 0;
		}

		/// <summary>
		/// In SET mode it locks the name box, switches to ALT and loads the template. In ALT mode
		/// it unlocks the box, clears the name and the list, and returns to SET.
		/// </summary>
		private void sel_Click(object sender, System.EventArgs e)
		{
			if(sel.Text == "SET")
			{
				temp_cbx_point.Enabled = false;
				sel.Text = "ALT";
				bool has_item = false;
				// Loads a file only when the typed text exactly matches an item in the drop-down.
				for(int i=0; i<temp_cbx_point.Items.Count; i++)
				{
					if(temp_cbx_point.Text == temp_cbx_point.Items[i].ToString())
					{
						has_item = true;
						break;
					}
				}
				if(has_item)
				{
					// Reads sabloane/points/<name>.txt. Rows are appended to temp_point without
					// clearing it first, so a load adds to any points already listed.
					StreamReader sr = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "sabloane" + System.IO.Path.DirectorySeparatorChar + "points" + System.IO.Path.DirectorySeparatorChar + temp_cbx_point.Text + ".txt");
					string input;
					while ((input = sr.ReadLine()) != null)
					{
						string[] f= input.Split('\t');
						// Each line must have at least nine tab-separated fields.
						temp_point.Items.Add(new ListViewItem(new string[]{f[0],f[1],f[2],f[3],f[4],f[5],f[6],f[7],f[8]}));
					}
					sr.Close();
				}
				else
				{
					// A name that is not in the drop-down clears the list instead of loading.
					temp_point.Items.Clear();
				}
			}
			else
			{
				// Leaves sel disabled until a new name is entered, which the combo box handlers
				// enable.
				temp_cbx_point.Enabled = true;
				temp_cbx_point.Text = "";
				sel.Enabled = false;
				sel.Text = "SET";
				temp_point.Items.Clear();
			}
		}
    }
}
