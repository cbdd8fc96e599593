/*
 * Turns per-day tab-separated text files into dialogs and a printable HTML page. The value of
 * date_genfp, formatted by DateToStringMySQL, names a file under points/fp. Each line of that file
 * starts with a program name, then four more fields that the HTML handler labels vehicle,
 * geofencing and start and end time. One handler loads these lines into a rapfp form; another
 * joins each line with that program's own file under points/programe and writes
 * temp/programare_programe.html. Other handlers switch a tab from a combo index and swap rows of
 * def_progs. A double-click on treeList11 builds map-point XML from conflict or raw data files for
 * a view_points_gmap dialog; every path is relative to the current working directory.
 */
using System;
using System.Drawing.Drawing2D;
using System.Data.Odbc;
using System.IO;
using System.Media;
using System.Net.NetworkInformation;
using System.Net.Mail;
using System.Windows.Forms;


using Joaqs.UI;
using MySQLDriverCS;

using System.Xml.Serialization;

using System.Web;


namespace SELNODEX
{
	public partial class FP : Form
	{
		/// <summary>
		/// Opens the day's file in a rapfp dialog. A missing points/fp folder is created, and the
		/// user sees the same message as for a missing date file; the date file itself is never
		/// created here. Each line needs at least five tab-separated fields, or reading splits[4]
		/// throws IndexOutOfRangeException; any extra fields are dropped.
		/// </summary>
		private void xpButton69_Click(object sender, EventArgs e)
		{
			if (Directory.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp"))
			{
				if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp" + Path.DirectorySeparatorChar + DateToStringMySQL(date_genfp.Value) + ".txt"))
				{
					rapfp rap = new rapfp(this);
					// All three lists are cleared, but only def_fp is refilled below.
					rap.def_fp.Items.Clear();
					rap.def_stat.Items.Clear();
					rap.def_progs.Items.Clear();
					// The dialog shows the same formatted date string that names the file.
					rap.day.Text = DateToStringMySQL(date_genfp.Value);

					StreamReader SR;
					string S;
					string[] splits;
					SR = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp" + Path.DirectorySeparatorChar + DateToStringMySQL(date_genfp.Value) + ".txt");
					while ((S = SR.ReadLine()) != null)
					{
						splits = S.Split('\t');
						rap.def_fp.Items.Add(new ListViewItem(new string[] { splits[0], splits[1], splits[2], splits[3], splits[4] }));
					}
					// The reader is closed before the modal dialog opens, so the file is not held
					// while the dialog runs; an exception inside the loop skips this Close.
					SR.Close();

					rap.ShowDialog();
				}
				else
				{
					MessageBox.Show("Nu exista foaie de parcurs definita pentru aceasta zi");
					return;
				}
			}
			else
			{
				Directory.CreateDirectory(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp");
				MessageBox.Show("Nu exista foaie de parcurs definita pentru aceasta zi");
				return;
			}
		}

		/// <summary>
		/// Maps the report type index to a tab. Indices 4 and 5 both lead to tabPage19. Any other
		/// value, including -1 when nothing is selected, falls back to tabPage9.
		/// </summary>
		private void tip_raport_new_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (tip_raport_new.SelectedIndex)
			{
				case 0:
					tabControl2.SelectedTab = tabPage68;
					break;

				case 1:
					tabControl2.SelectedTab = tabPage20;
					break;

				case 2:
					tabControl2.SelectedTab = tabPage69;
					break;

				case 3:
					tabControl2.SelectedTab = tabPage70;
					break;

				case 4:
					tabControl2.SelectedTab = tabPage19;
					break;

				case 5:
					tabControl2.SelectedTab = tabPage19;
					break;

				default:
					tabControl2.SelectedTab = tabPage9;
					break;
			}
		}

		private void get16_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Moves the selected row up by swapping the text of its first nine subitems with the row
		/// above; the ListViewItem objects stay in place. Only the first selected index is used,
		/// and index &gt; 0 leaves the top row alone. Every row must have at least nine subitems.
		/// Example: rows A, B, C with B (index 1) selected become B, A, C, and the selection moves
		/// to index 0.
		/// </summary>
		private void xpButton50_Click(object sender, EventArgs e)
		{
			if (def_progs.SelectedItems.Count > 0 && def_progs.SelectedIndices[0] > 0)
			{
				int index2 = def_progs.SelectedIndices[0];
				// A snapshot is needed because the next block overwrites the current row with the
				// upper row's text.
				string[] aux = new string[] {
					def_progs.Items[index2].SubItems[0].Text,
					def_progs.Items[index2].SubItems[1].Text,
					def_progs.Items[index2].SubItems[2].Text,
					def_progs.Items[index2].SubItems[3].Text,
					def_progs.Items[index2].SubItems[4].Text,
					def_progs.Items[index2].SubItems[5].Text,
					def_progs.Items[index2].SubItems[6].Text,
					def_progs.Items[index2].SubItems[7].Text,
					def_progs.Items[index2].SubItems[8].Text
				};

				def_progs.Items[index2].SubItems[0].Text = def_progs.Items[index2 - 1].SubItems[0].Text;
				def_progs.Items[index2].SubItems[1].Text = def_progs.Items[index2 - 1].SubItems[1].Text;
				def_progs.Items[index2].SubItems[2].Text = def_progs.Items[index2 - 1].SubItems[2].Text;
				def_progs.Items[index2].SubItems[3].Text = def_progs.Items[index2 - 1].SubItems[3].Text;
				def_progs.Items[index2].SubItems[4].Text = def_progs.Items[index2 - 1].SubItems[4].Text;
				def_progs.Items[index2].SubItems[5].Text = def_progs.Items[index2 - 1].SubItems[5].Text;
				def_progs.Items[index2].SubItems[6].Text = def_progs.Items[index2 - 1].SubItems[6].Text;
				def_progs.Items[index2].SubItems[7].Text = def_progs.Items[index2 - 1].SubItems[7].Text;
				def_progs.Items[index2].SubItems[8].Text = def_progs.Items[index2 - 1].SubItems[8].Text;

				def_progs.Items[index2 - 1].SubItems[0].Text = aux[0];
				def_progs.Items[index2 - 1].SubItems[1].Text = aux[1];
				def_progs.Items[index2 - 1].SubItems[2].Text = aux[2];
				def_progs.Items[index2 - 1].SubItems[3].Text = aux[3];
				def_progs.Items[index2 - 1].SubItems[4].Text = aux[4];
				def_progs.Items[index2 - 1].SubItems[5].Text = aux[5];
				def_progs.Items[index2 - 1].SubItems[6].Text = aux[6];
				def_progs.Items[index2 - 1].SubItems[7].Text = aux[7];
				def_progs.Items[index2 - 1].SubItems[8].Text = aux[8];

				// The selection follows the moved content, so repeated clicks keep moving the same
				// data.
				def_progs.Items[index2].Selected = false;
				def_progs.Items[index2 - 1].Selected = true;
			}
		}

		/// <summary>
		/// Mirror of the move-up handler: swaps the selected row with the one below. The index &lt;
		/// Count - 1 test leaves the last row alone. Example: with A, B, C and B selected, the
		/// result is A, C, B, and index 2 becomes selected.
		/// </summary>
		private void xpButton62_Click(object sender, EventArgs e)
		{
			if (def_progs.SelectedItems.Count > 0 && def_progs.SelectedIndices[0] < (def_progs.Items.Count - 1))
			{
				int index2 = def_progs.SelectedIndices[0];
				string[] aux = new string[] {
					def_progs.Items[index2].SubItems[0].Text,
					def_progs.Items[index2].SubItems[1].Text,
					def_progs.Items[index2].SubItems[2].Text,
					def_progs.Items[index2].SubItems[3].Text,
					def_progs.Items[index2].SubItems[4].Text,
					def_progs.Items[index2].SubItems[5].Text,
					def_progs.Items[index2].SubItems[6].Text,
					def_progs.Items[index2].SubItems[7].Text,
					def_progs.Items[index2].SubItems[8].Text
				};

				def_progs.Items[index2].SubItems[0].Text = def_progs.Items[index2 + 1].SubItems[0].Text;
				def_progs.Items[index2].SubItems[1].Text = def_progs.Items[index2 + 1].SubItems[1].Text;
				def_progs.Items[index2].SubItems[2].Text = def_progs.Items[index2 + 1].SubItems[2].Text;
				def_progs.Items[index2].SubItems[3].Text = def_progs.Items[index2 + 1].SubItems[3].Text;
				def_progs.Items[index2].SubItems[4].Text = def_progs.Items[index2 + 1].SubItems[4].Text;
				def_progs.Items[index2].SubItems[5].Text = def_progs.Items[index2 + 1].SubItems[5].Text;
				def_progs.Items[index2].SubItems[6].Text = def_progs.Items[index2 + 1].SubItems[6].Text;
				def_progs.Items[index2].SubItems[7].Text = def_progs.Items[index2 + 1].SubItems[7].Text;
				def_progs.Items[index2].SubItems[8].Text = def_progs.Items[index2 + 1].SubItems[8].Text;

				def_progs.Items[index2 + 1].SubItems[0].Text = aux[0];
				def_progs.Items[index2 + 1].SubItems[1].Text = aux[1];
				def_progs.Items[index2 + 1].SubItems[2].Text = aux[2];
				def_progs.Items[index2 + 1].SubItems[3].Text = aux[3];
				def_progs.Items[index2 + 1].SubItems[4].Text = aux[4];
				def_progs.Items[index2 + 1].SubItems[5].Text = aux[5];
				def_progs.Items[index2 + 1].SubItems[6].Text = aux[6];
				def_progs.Items[index2 + 1].SubItems[7].Text = aux[7];
				def_progs.Items[index2 + 1].SubItems[8].Text = aux[8];

				def_progs.Items[index2].Selected = false;
				def_progs.Items[index2 + 1].Selected = true;
			}

		}

		/// <summary>
		/// Builds an HTML program sheet for the chosen day and shows it. After a title and the
		/// date, each line of the day file gets a paragraph with page-break-before: always, so each
		/// program prints on its own page. That paragraph is followed by a table of the program's
		/// points. Labels go through setpagelang with index_limbaj. The missing-folder and
		/// missing-file cases behave as in xpButton69_Click.
		/// </summary>
		private void xpButton71_Click(object sender, EventArgs e)
		{
			if (Directory.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp"))
			{
				if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp" + Path.DirectorySeparatorChar + DateToStringMySQL(date_genfp.Value) + ".txt"))
				{
					string Date;
					Date = DateToStringMySQL(date_genfp.Value);
					// File.CreateText replaces any earlier programare_programe.html, and the temp
					// folder must already exist. The using block disposes the writer even if a
					// read below throws.
					using (StreamWriter file = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "programare_programe.html"))
					{
						file.Write("<html><head><title>" + setpagelang("Programare", index_limbaj) + "</title></head><body><br><br><br><center>" + setpagelang("Programare", index_limbaj) + "<br>" + Date + "</center>");
						file.Flush();

						StreamReader R;
						string S, S2;
						string[] splits, spl2;
						R = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp" + Path.DirectorySeparatorChar + Date + ".txt");
						while ((S = R.ReadLine()) != null)
						{
							splits = S.Split('\t');
							// splits[0] is used twice: as the program label and as the name of the
							// file read next. The line must have five fields.
							file.Write("<p style=\"text-align: 'center'; font: '16pt'; courier; color: 'blue';page-break-before: always\">" + setpagelang("Program", index_limbaj) + ": " + splits[0] + " din " + Date + "</p>" + setpagelang("Masina", index_limbaj) + ": " + splits[1] + "<br>" + setpagelang("Geofencing", index_limbaj) + ": " + splits[2] + "<br>" + setpagelang("Interval orar", index_limbaj) + ": " + splits[3] + " <-> " + splits[4] + "<br><table border='1' cellspacing='0' cellpadding='0'><tr><th>" + setpagelang("Obiectiv", index_limbaj) + "</th><th>" + setpagelang("Adresa", index_limbaj) + "</th><th>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + setpagelang("Actiune", index_limbaj) + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</th><th>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + setpagelang("Observatii", index_limbaj) + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</th></tr>");
							file.Flush();

							StreamReader R2;
							// The program's file must exist under points/programe, or
							// File.OpenText throws while the HTML is half written. Each of its
							// lines needs at least three fields. Only fields 0 and 2 are shown;
							// the last two table cells are left blank.
							R2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe" + Path.DirectorySeparatorChar + splits[0] + ".txt");
							while ((S2 = R2.ReadLine()) != null)
							{
								spl2 = S2.Split('\t');
								file.Write("<tr><td><p style=\"text-align: 'left'; font: '10pt'; courier; color: 'red'\">" + spl2[0] + "</p></td><td><p style=\"text-align: 'left'; font: '10pt'; courier; color: 'green'\">" + spl2[2] + "</p></td><td>&nbsp;</td><td>&nbsp;</td></tr>");
								file.Flush();
							}
							R2.Close();

							file.Write("</table>");
							file.Flush();
						}
						R.Close();

						file.Write("</body></html>");
						file.Flush();
						file.Close();
					}

					string a;
					a = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "programare_programe.html";
					// The help form gets the path of the file just written, with its two buttons
					// hidden. Show is modeless, so this handler returns at once.
					help help2 = new help(a, null, null);
					help2.xpButton1.Visible = false;
					help2.xpButton2.Visible = false;
					help2.Show();
				}
				else
				{
					MessageBox.Show("Nu exista foaie de parcurs definita pentru aceasta zi");
				}
			}
			else
			{
				Directory.CreateDirectory(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp");
				MessageBox.Show("Nu exista foaie de parcurs definita pentru aceasta zi");
			}
		}

		private void xpButton34_Click(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Opens a map for the double-clicked conflict row. Column 0 holds a date split on '-' into
		/// year, month and day, and column 3 holds a time split on ':'. Column 1 holds the vehicle
		/// name and column 5 the description. The substring found in column 5 picks one of three
		/// branches; a row that matches none does nothing.
		/// </summary>
		private void treeList11_DoubleClick(object sender, EventArgs e)
		{
			if (this.treeList11.SelectedItems.Count > 0)
			{				
				if (this.treeList11.SelectedItems[0].SubItems[5].Text.IndexOf("a stationat mai mult de") >= 0)
				{
					view_points_gmap rap3 = new view_points_gmap("http://www.fleetmaps.example/demo/vizualizari.html", this);
					DateTime D;

					// int.Parse throws on a malformed date or time. Only the year, month and day
					// of D are used in paths, written without leading zeros (for example month 3
					// gives folder "3").
					D = new DateTime(int.Parse(this.treeList11.SelectedItems[0].SubItems[0].Text.Split('-')[0]), int.Parse(this.treeList11.SelectedItems[0].SubItems[0].Text.Split('-')[1]), int.Parse(this.treeList11.SelectedItems[0].SubItems[0].Text.Split('-')[2]), int.Parse(this.treeList11.SelectedItems[0].SubItems[3].Text.Split(':')[0]), int.Parse(this.treeList11.SelectedItems[0].SubItems[3].Text.Split(':')[1]), int.Parse(this.treeList11.SelectedItems[0].SubItems[3].Text.Split(':')[2]));

					if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + D.Year.ToString() + Path.DirectorySeparatorChar + D.Month.ToString() + Path.DirectorySeparatorChar + D.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_stationari.txt"))
					{
						StreamReader R;
						string S;
						string[] splits;
						R = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + D.Year.ToString() + Path.DirectorySeparatorChar + D.Month.ToString() + Path.DirectorySeparatorChar + D.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_stationari.txt");
						while ((S = R.ReadLine()) != null)
						{
							splits = S.Split('\t');
							// A line matches when its vehicle equals the row's, ignoring hyphens
							// and case, and the row's time lies inside the line's interval from
							// field 3 to field 4, inclusive at both ends. Times are compared
							// through TimeToSeconds. The first matching line wins.
							if (splits[1].Replace("-", "").ToLower() == this.treeList11.SelectedItems[0].SubItems[1].Text.Replace("-", "").ToLower() && TimeToSeconds(splits[3]) <= TimeToSeconds(this.treeList11.SelectedItems[0].SubItems[3].Text) && TimeToSeconds(this.treeList11.SelectedItems[0].SubItems[3].Text) <= TimeToSeconds(splits[4]))
							{
								// A single stationary point with speed 0. The duration comes from
								// field 2, the coordinates from fields 5 and 6, and X and Y are
								// fixed at 0.
								rap3.xmlstring = "<Data><Firme><Firma5><time>" + TimeToSeconds(splits[3]).ToString() + "</time><viteza>0</viteza><durata>" + splits[2] + "</durata><Nume>" + this.treeList11.SelectedItems[0].SubItems[1].Text + "</Nume><zi>" + splits[0] + "</zi><ora>" + splits[3] + "</ora><X>0</X><Y>0</Y><lat>" + splits[5] + "</lat><lon>" + splits[6] + "</lon></Firma5></Firme></Data>";
								break;
							}
						}
						R.Close();
					}
					else
					{
						MessageBox.Show("Fisierul raport_stationari.txt din directorul conflicte pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza deplasarea corespunzatoare conflictului");
						return;
					}

					// The dialog opens even when no line matched, with xmlstring left as
					// view_points_gmap set it.
					rap3.ShowDialog();
				}
				else if (this.treeList11.SelectedItems[0].SubItems[5].Text.IndexOf("deplasat neautorizat") >= 0)
				{
					view_points_gmap rap3 = new view_points_gmap("http://www.fleetmaps.example/demo/vizualizari.html", this);
					DateTime D;

					D = new DateTime(int.Parse(this.treeList11.SelectedItems[0].SubItems[0].Text.Split('-')[0]), int.Parse(this.treeList11.SelectedItems[0].SubItems[0].Text.Split('-')[1]), int.Parse(this.treeList11.SelectedItems[0].SubItems[0].Text.Split('-')[2]), int.Parse(this.treeList11.SelectedItems[0].SubItems[3].Text.Split(':')[0]), int.Parse(this.treeList11.SelectedItems[0].SubItems[3].Text.Split(':')[1]), int.Parse(this.treeList11.SelectedItems[0].SubItems[3].Text.Split(':')[2]));

					if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + D.Year.ToString() + Path.DirectorySeparatorChar + D.Month.ToString() + Path.DirectorySeparatorChar + D.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_deplasare.txt"))
					{
						StreamReader R;
						string S;
						string[] splits;
						R = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + D.Year.ToString() + Path.DirectorySeparatorChar + D.Month.ToString() + Path.DirectorySeparatorChar + D.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_deplasare.txt");
						while ((S = R.ReadLine()) != null)
						{
							splits = S.Split('\t');
							// Besides the vehicle and time-window test, field 2 must equal
							// "deplasare", ignoring case. Here the window comes from fields 4 and
							// 5.
							if (splits[1].Replace("-", "").ToLower() == this.treeList11.SelectedItems[0].SubItems[1].Text.Replace("-", "").ToLower() && splits[2].ToLower() == "deplasare" && TimeToSeconds(splits[4]) <= TimeToSeconds(this.treeList11.SelectedItems[0].SubItems[3].Text) && TimeToSeconds(this.treeList11.SelectedItems[0].SubItems[3].Text) <= TimeToSeconds(splits[5]))
							{
								// get_traseu receives start and end times built from the line's
								// day (field 0) plus its interval times, and a one-element vehicle
								// array. It returns the XML for that route.
								rap3.xmlstring = get_traseu(StringMySQLToDateTime(splits[0] + " " + splits[4]), StringMySQLToDateTime(splits[0] + " " + splits[5]), new string[] { this.treeList11.SelectedItems[0].SubItems[1].Text });
								break;
							}
						}
						R.Close();
					}
					else
					{
						MessageBox.Show("Fisierul raport_deplasare.txt din directorul conflicte pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza deplasarea corespunzatoare conflictului");
						return;
					}

					rap3.ShowDialog();
				}
				else if (this.treeList11.SelectedItems[0].SubItems[5].Text.IndexOf("a depasit viteza") >= 0)
				{
					// The text after the first '~' in column 4 is parsed as the speed limit.
					// double.Parse uses the current culture, so the decimal separator must match
					// it.
					double viteza_legala = double.Parse(this.treeList11.SelectedItems[0].SubItems[4].Text.Split('~')[1]);
					view_points_gmap rap3 = new view_points_gmap("http://www.fleetmaps.example/demo/vizualizari.html", this);
					DateTime D;

					D = new DateTime(int.Parse(this.treeList11.SelectedItems[0].SubItems[0].Text.Split('-')[0]), int.Parse(this.treeList11.SelectedItems[0].SubItems[0].Text.Split('-')[1]), int.Parse(this.treeList11.SelectedItems[0].SubItems[0].Text.Split('-')[2]), int.Parse(this.treeList11.SelectedItems[0].SubItems[3].Text.Split(':')[0]), int.Parse(this.treeList11.SelectedItems[0].SubItems[3].Text.Split(':')[1]), int.Parse(this.treeList11.SelectedItems[0].SubItems[3].Text.Split(':')[2]));

					// Raw data for the day is read from date/Y/M/D/<vehicle>.txt, where the
					// vehicle name is stripped of hyphens and lowercased.
					if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + D.Year.ToString() + Path.DirectorySeparatorChar + D.Month.ToString() + Path.DirectorySeparatorChar + D.Day.ToString() + Path.DirectorySeparatorChar + this.treeList11.SelectedItems[0].SubItems[1].Text.Replace("-", "").ToLower() + ".txt"))
					{
						StreamReader R;
						string S;
						string[] splits;
						R = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + D.Year.ToString() + Path.DirectorySeparatorChar + D.Month.ToString() + Path.DirectorySeparatorChar + D.Day.ToString() + Path.DirectorySeparatorChar + this.treeList11.SelectedItems[0].SubItems[1].Text.Replace("-", "").ToLower() + ".txt");
						// Points are appended as Firma0 elements between this opening and the
						// closing tags added after the loop.
						rap3.xmlstring = "<Data><Firme>";
						while ((S = R.ReadLine()) != null)
						{
							splits = S.Split('\t');
							// Lines are skipped until the first one whose time (field 1) is at or
							// after the row's time. That line is always added, whatever its speed.
							if (TimeToSeconds(this.treeList11.SelectedItems[0].SubItems[3].Text) <= TimeToSeconds(splits[1]))
							{
								rap3.xmlstring = rap3.xmlstring + "<Firma0><time>" + TimeToSeconds(splits[1]).ToString() + "</time><viteza>" + splits[4] + "</viteza><durata>0</durata><Nume>" + this.treeList11.SelectedItems[0].SubItems[1].Text + "</Nume><zi>" + this.treeList11.SelectedItems[0].SubItems[0].Text + "</zi><ora>" + splits[1] + "</ora><X>0</X><Y>0</Y><lat>" + ll_s(splits[2]) + "</lat><lon>" + ll_s(splits[3]) + "</lon></Firma0>";
								while ((S = R.ReadLine()) != null)
								{
									splits = S.Split('\t');
									// The limit is multiplied by 10/36 before the comparison.
									// Example: a limit of 90 gives 25, so consecutive speeds 30,
									// 27 and 24 add the first two points, and 24 ends the run.
									if (viteza_legala * 10.0 / 36.0 < double.Parse(splits[4]))
									{
										rap3.xmlstring = rap3.xmlstring + "<Firma0><time>" + TimeToSeconds(splits[1]).ToString() + "</time><viteza>" + splits[4] + "</viteza><durata>0</durata><Nume>" + this.treeList11.SelectedItems[0].SubItems[1].Text + "</Nume><zi>" + this.treeList11.SelectedItems[0].SubItems[0].Text + "</zi><ora>" + splits[1] + "</ora><X>0</X><Y>0</Y><lat>" + ll_s(splits[2]) + "</lat><lon>" + ll_s(splits[3]) + "</lon></Firma0>";
									}
									else
									{
										break;
									}
								}
								// This outer break means only the first run after the row's time
								// is collected.
								break;
							}
						}
						R.Close();
						// The closing tags are added even when no line qualified, which leaves an
						// empty Firme element.
						rap3.xmlstring = rap3.xmlstring + "</Firme></Data>";
					}
					else
					{
						MessageBox.Show("Fisierul raport_deplasare.txt din directorul conflicte pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza deplasarea corespunzatoare conflictului");
						return;
					}

					rap3.ShowDialog();
				}
			}
		}
	}
}
