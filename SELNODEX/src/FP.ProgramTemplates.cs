/*
 * Windows Forms event handlers for two jobs. The first checks which checked cars came near or
 * entered the points of a chosen group over a date range, using daily tab-separated position
 * files, and fills points_list. The second edits lists of points kept as tab-separated text files
 * with nine columns: templates under sabloane/programs and programs under points/programe. The
 * template and program editors each work the same way. A combo box plus a toggle button picks and
 * locks a file name. Buttons then copy or remove rows, and the rows are saved or reloaded by line.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
	public partial class FP : System.Windows.Forms.Form
	{

		/// <summary>
		/// Builds one row per (point, checked car) pair, plus one row for each group point that no
		/// pair produced. Position timestamps are kept to the points_from..points_to range.
		/// </summary>
		private void points_print_Click(object sender, System.EventArgs e)
		{
			if (points_group.Text.Length < 1)
			{
				MessageBox.Show("There is no group of points selected!");
				return;
			}
			if (points_car.CheckedItems.Count < 1)
			{
				MessageBox.Show("There is no car checked!");
				return;
			}
			if (points_from.Value > points_to.Value)
			{
				MessageBox.Show("\"From\" must be before \"To\"");
				return;
			}

			// Unsorted while rows are added; the same manager is rebuilt with ascending order at
			// the end.
			points_list.Items.Clear();
			rap_sortMgr1 = new ListViewSortManager(points_list, new Type[] {
				typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), 
				typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort)
			}, 0, SortOrder.None);
			// d starts at 1e6 as a sentinel meaning no reading came within twice the radius. aflat
			// stays true while the car was never inside the radius. chg is true while the car is
			// outside, false while inside an open visit.
			int n = 0;
  			double d = 1e6;
			bool aflat = true;
  			string datai = "", dataf= "";
			bool chg = true;
			string datat = "";
			string notout = "\n";
			string ffun = "";
			// Today's data is downloaded only when the range reaches past the start of today. It
			// goes into temp/date_<today>_<car>.txt, where the car key is column 0 with dashes
			// removed, in lower case. The random millisecond query parameter only varies the URL.
			if (points_to.Value > StringMySQLToDateTime(DateToStringMySQL(DateTime.Now)+" 00:00:01"))
			{
				System.Net.WebClient Client = new System.Net.WebClient ();
				while (n < points_car.CheckedItems.Count)
				{
					Client.DownloadFile("http://"+server+"/gps/getdatetoday.php?tabel="+points_car.CheckedItems[n].SubItems[0].Text.Replace("-", "").ToLower()+"&rand=" + DateTime.Now.Millisecond, System.IO.Directory.GetCurrentDirectory () + System.IO.Path.DirectorySeparatorChar + "temp"+System.IO.Path.DirectorySeparatorChar+"date_" + DateToStringMySQL(DateTime.Now) + "_" + points_car.CheckedItems[n].SubItems[0].Text.Replace("-", "").ToLower() + ".txt");	
					n++;
				}
			}

			n = 0;
			DateTime s = new DateTime();
			// The group file is reopened for every checked car, so each car re-reads every point
			// line.
			while (n < points_car.CheckedItems.Count)
			{
				StreamReader sr = File.OpenText(System.IO.Directory.GetCurrentDirectory ()+System.IO.Path.DirectorySeparatorChar+"points"+System.IO.Path.DirectorySeparatorChar + points_group.Text + ".txt");
				string astr = null;
				while ((astr = sr.ReadLine()) != null)
				{
					// State is reset per point but not per day, so a visit that spans midnight
					// stays one interval.
					d = 1e6;
					aflat = true;
					datai = "";
					chg = true;
					ffun = astr;
					// Point columns: 0 to 2 are copied to the output, 3 and 4 are converted by
					// latlon_from_xy using column 1, and 5 is the radius in metres as an integer.
					string[] oar = ffun.Split('\t');
					int ray = int.Parse(oar[5]);
					double[] xy = latlon_from_xy (double.Parse(oar[3]), double.Parse(oar[4]), oar[1]);
					datat = "";
					// Walks whole days. Day s is included while its midnight is not after
					// points_to, so a points_to of 10:00 still includes that day.
					for (s = points_from.Value; DateTime.Parse(DateToStringMySQL(s)+" 00:00:00") <= points_to.Value; s = s.AddDays(1))
					{
						// Past days come from date/<year>/<month>/<day>/<car>.txt. The current day
						// comes from the temp file downloaded above.
						if (DateToStringMySQL(s) != DateToStringMySQL(DateTime.Now))
							ffun = System.IO.Directory.GetCurrentDirectory () + System.IO.Path.DirectorySeparatorChar+"date"+System.IO.Path.DirectorySeparatorChar+s.Year.ToString()+System.IO.Path.DirectorySeparatorChar+s.Month.ToString()+System.IO.Path.DirectorySeparatorChar+s.Day.ToString()+System.IO.Path.DirectorySeparatorChar + points_car.Items[points_car.CheckedIndices[n]].SubItems[0].Text.Replace("-", "").ToLower() + ".txt";
						else
							ffun = System.IO.Directory.GetCurrentDirectory () + System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"date_" + DateToStringMySQL(DateTime.Now) + "_" + points_car.CheckedItems[n].SubItems[0].Text.Replace("-", "").ToLower() + ".txt";
						if (File.Exists(ffun))
						{
							StreamReader sr2 = File.OpenText(ffun);
							string str = null;
							while ((str = sr2.ReadLine()) != null)
							{
								string[] mar = str.Split('\t');
								// Position columns: 1 is the time of day, and 2 and 3 are
								// coordinates parsed by ll_s. Readings before points_from on the
								// first day or after points_to on the last are skipped.
								if (DateTime.Parse(DateToStringMySQL(s)+" "+ mar[1]) >= points_from.Value && DateTime.Parse(DateToStringMySQL(s)+" "+ mar[1]) <= points_to.Value)
								{
									double dist = dis_2p (xy[0], xy[1], ll_s(mar[2]), ll_s(mar[3]));
									if (dist <= ray)
									{
										// Only the first reading inside opens a visit. Later
										// inside readings leave the entry time in datai unchanged.
										if (chg)
										{
											datai = DateToStringMySQL(s)+" "+mar[1];
											aflat = false;
											chg = false;
										}
									}
									else
									{
										// Near-misses are tracked only until the first entry.
										// dataf takes the time of the latest reading under
										// 2×radius, not necessarily the closest one. Example:
										// radius 200 and a distance of 350 updates d. A distance
										// of 450 is ignored.
										if (aflat && dist < 2*ray)
										{
											d = Math.Min(d, dist);
											dataf = DateToStringMySQL(s)+" "+mar[1];
				
										}
										// The first outside reading after a visit closes it as
										// "entry<->exit". Intervals are joined with "~".
										if (!chg)
										{
										datat += (datat.Length > 0 ? "~":"") + datai + "<->" + DateToStringMySQL(s) +" " + mar[1];
											chg = true;
										}
									}
								}
							}
							sr2.Close();
						}
						else
							notout += points_car.Items[points_car.CheckedIndices[n]].SubItems[0].Text + "\t" + DateToString(s) + "\n";
					}

					if (aflat)
					{
						// A car that never entered and was never within twice the radius gets no
						// row. Example: d=312.4 and radius 200 give "312m(200)/" followed by the
						// dataf time.
						if (d < 1e6)
							points_list.Items.Add(new ListViewItem(new string[] {oar[0], oar[1], oar[2], points_car.Items[points_car.CheckedIndices[n]].SubItems[0].Text, Math.Round(d).ToString()+"m("+ray+")/"+dataf}));
					}					
					else
					{
						// A visit still open at the end of the range is closed with the date of
						// points_to.
						if (!chg)
						{
							datat += (datat.Length > 0 ? "~" : "") + datai + "<->" + DateToStringMySQL(points_to.Value);
						}
						points_list.Items.Add(new ListViewItem(new string[] {oar[0], oar[1], oar[2], points_car.Items[points_car.CheckedIndices[n]].SubItems[0].Text, datat}));
					}
				}
				sr.Close();
				n++;
			}
			StreamReader srAll = File.OpenText(System.IO.Directory.GetCurrentDirectory () + System.IO.Path.DirectorySeparatorChar+"points"+System.IO.Path.DirectorySeparatorChar +points_group.Text + ".txt");
			string str2 = null;
			// Adds a row marked "NEVIZITAT" with "-" for each group point whose column-0 id
			// matches no row yet. Only column 0 is compared.
			while ((str2 = srAll.ReadLine()) != null)
			{
				string[] mmm = str2.Split('\t');
				bool bde = true;
				for (int f = 0; f < points_list.Items.Count; f++)
					if (points_list.Items[f].SubItems[0].Text == mmm[0])
					{
						bde = false;
						break;
					}
				if (bde)
					points_list.Items.Add(new ListViewItem(new string[] {mmm[0], mmm[1], mmm[2], "NEVIZITAT", "-"}));
			}
			srAll.Close();
			rap_sortMgr1 = new ListViewSortManager(points_list, new Type[] {
				typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), 
				typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort)
			}, 0, SortOrder.Ascending);
			// notout starts as "\n", so the warning appears only when some car and date entry was
			// appended.
			if (notout.Trim('\n').Length > 6)
				MessageBox.Show("Nu aveti back-up-ul facut pentru:\n"+notout);

		}

		/// <summary>
		/// A right click shows a help text for the points report instead of running it.
		/// </summary>
		private void points_print_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button.Equals(MouseButtons.Right))
			{
				MessageBox.Show("Pentru fiecare pereche (punct din grupul ales, masina bifata in lista) se vor afisa distanta minima la care a fost masina de punct in intervalul de timp ales si daca distanta a fost sub distanta relevanta a punctului, de cate ori a intrat masina in zona punctului si cand");

			}
		}
		/// <summary>
		/// Checks every row of allpoints_p.
		/// </summary>
		private void xpButton26_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < allpoints_p.Items.Count; i++)
				allpoints_p.Items[i].Checked = true;

		}

		/// <summary>
		/// Unchecks every row of allpoints_p.
		/// </summary>
		private void xpButton51_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < allpoints_p.Items.Count; i++)
				allpoints_p.Items[i].Checked = false;
		}

		/// <summary>
		/// Copies each checked point into the template list, all nine columns. A row whose columns
		/// 0 and 1 both match an existing template row is skipped, so repeated clicks add no
		/// duplicates.
		/// </summary>
		private void xpButton27_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < allpoints_p.Items.Count; i++)
				if (allpoints_p.Items[i].Checked)
				{		
					bool Searched = true;
					for (int j = 0; j < temp_point_p.Items.Count; j++)
					{
						if (allpoints_p.Items[i].SubItems[0].Text == temp_point_p.Items[j].SubItems[0].Text &&
							allpoints_p.Items[i].SubItems[1].Text == temp_point_p.Items[j].SubItems[1].Text)
						{
							Searched = false;
							break;
						}
					}
					if (Searched)
						temp_point_p.Items.Add(new ListViewItem(new String[] {
							allpoints_p.Items[i].SubItems[0].Text,
							allpoints_p.Items[i].SubItems[1].Text,
							allpoints_p.Items[i].SubItems[2].Text,
							allpoints_p.Items[i].SubItems[3].Text,
							allpoints_p.Items[i].SubItems[4].Text,
							allpoints_p.Items[i].SubItems[5].Text,
							allpoints_p.Items[i].SubItems[6].Text,
							allpoints_p.Items[i].SubItems[7].Text,
							allpoints_p.Items[i].SubItems[8].Text}));
						
				}
		}

		/// <summary>
		/// Walks backwards so that RemoveAt does not shift rows that have not been visited yet.
		/// </summary>
		private void xpButton47_Click(object sender, System.EventArgs e)
		{
			for (int i = temp_point_p.Items.Count-1; i >=0; i--)
				if (temp_point_p.Items[i].Checked)
					temp_point_p.Items.RemoveAt(i);
		}

		/// <summary>
		/// Editing the name resets the toggle to "SET". The toggle is enabled only for a non-empty
		/// name.
		/// </summary>
		private void temp_cbx_prog_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			selp.Text = "SET";
			selp.Enabled = (temp_cbx_prog.Text.Length > 0);
		}

		private void temp_cbx_prog_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			selp.Text = "SET";
			selp.Enabled = (temp_cbx_prog.Text.Length > 0);
		}

		/// <summary>
		/// Works as a toggle. "SET" locks the name box and switches the button to "ALT". It then
		/// loads the template file only if the typed name equals an existing item, so a new name
		/// starts with an empty list. The other state unlocks and clears the name.
		/// </summary>
		private void selp_Click(object sender, System.EventArgs e)
		{
			temp_point_p.Items.Clear();
			if (selp.Text=="SET")
			{
				temp_cbx_prog.Enabled = false;
				selp.Text = "ALT";
				bool Searched = false;
				for (int i = 0; i < temp_cbx_prog.Items.Count; i++)
				{
					if (temp_cbx_prog.Text == temp_cbx_prog.Items[i].ToString())
					{
						Searched = true;
						break;
					}
				}
				if (Searched)
				{
					StreamReader read = File.OpenText(System.IO.Directory.GetCurrentDirectory () + System.IO.Path.DirectorySeparatorChar+"sabloane"+System.IO.Path.DirectorySeparatorChar+"programs"+System.IO.Path.DirectorySeparatorChar + temp_cbx_prog.Text + ".txt");
					string astr = null;
					while ((astr = read.ReadLine()) != null)
					{
						// Each template line must have at least nine tab-separated fields, or the
						// indexing throws.
						string[] istr = astr.Split('\t');
						temp_point_p.Items.Add(new ListViewItem(new String[] {
							istr[0],
							istr[1],
							istr[2],
							istr[3],
							istr[4],
							istr[5],
							istr[6],
							istr[7],
							istr[8]}));
					}
					read.Close();
				}

			}
			else
			{
				temp_cbx_prog.Enabled = true;
				temp_cbx_prog.Text = "";
				selp.Enabled = false;
				selp.Text = "SET";
			}
		}

		/// <summary>
		/// Saving needs a locked name, meaning selp was used first. CreateText overwrites the file
		/// with one tab-separated line of nine columns per row.
		/// </summary>
		private void xpButton48_Click(object sender, System.EventArgs e)
		{
			if (temp_cbx_prog.Enabled)
			{
				MessageBox.Show("Nu ati ales nici un sablon");
				return;
			}
			StreamWriter aw;
			int n;
			aw = File.CreateText(System.IO.Directory.GetCurrentDirectory ()+System.IO.Path.DirectorySeparatorChar+"sabloane"+System.IO.Path.DirectorySeparatorChar+"programs"+System.IO.Path.DirectorySeparatorChar + temp_cbx_prog.Text + ".txt");
			try
			{
				for (n = 0; n < temp_point_p.Items.Count; n++)
				{
					aw.WriteLine(temp_point_p.Items[n].SubItems[0].Text 
						+ "\t" + temp_point_p.Items[n].SubItems[1].Text 
						+ "\t" + temp_point_p.Items[n].SubItems[2].Text 
						+ "\t" + temp_point_p.Items[n].SubItems[3].Text 
						+ "\t" + temp_point_p.Items[n].SubItems[4].Text 
						+ "\t" + temp_point_p.Items[n].SubItems[5].Text 
						+ "\t" + temp_point_p.Items[n].SubItems[6].Text 
						+ "\t" + temp_point_p.Items[n].SubItems[7].Text 
						+ "\t" + temp_point_p.Items[n].SubItems[8].Text);
					aw.Flush ();
				}
			}
			finally
			{
				aw.Dispose ();
			}
			// A name saved for the first time is added to the combo box so it can be selected
			// later.
			bool Searched = true;
			for (n = 0; n < temp_cbx_prog.Items.Count; n++)
			{
				if (temp_cbx_prog.Text == temp_cbx_prog.Items[n].ToString())
				{
					Searched = false;
					break;
				}
			}
			if (Searched)
			{
				temp_cbx_prog.Items.Add(temp_cbx_prog.Text);
			}
			MessageBox.Show("Sablonul a fost salvat");
		}

		/// <summary>
		/// After confirmation, removes each combo item equal to the current name and deletes the
		/// matching template file if it exists. The controls are then reset. The confirmation
		/// message appears even when no item matched.
		/// </summary>
		private void xpButton49_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("Vreti intr-adevar sa stergeti acest sablon?", "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				for (int i = 0; i < temp_cbx_prog.Items.Count; i++)
					if (temp_cbx_prog.Items[i].ToString() == temp_cbx_prog.Text)
					{
						temp_cbx_prog.Items.RemoveAt(i);
						temp_point_p.Items.Clear();
						if (File.Exists(System.IO.Directory.GetCurrentDirectory ()+System.IO.Path.DirectorySeparatorChar+"sabloane"+System.IO.Path.DirectorySeparatorChar+"programs"+System.IO.Path.DirectorySeparatorChar + temp_cbx_prog.Text + ".txt"))
							File.Delete(System.IO.Directory.GetCurrentDirectory ()+System.IO.Path.DirectorySeparatorChar+"sabloane"+System.IO.Path.DirectorySeparatorChar+"programs"+System.IO.Path.DirectorySeparatorChar + temp_cbx_prog.Text + ".txt");
						temp_cbx_prog.Text = "";
						selp.Text = "SEL";
						selp.Enabled = true;
						temp_cbx_prog.Enabled = true;
						
					}
				MessageBox.Show("Sablonul a fost sters");
			}
		}

		/// <summary>
		/// Refreshes every program file listed in def_cbx_progs. Each file is loaded into def_progs
		/// and gets columns 3 and 4 of each row replaced from the allpoints_p row matching columns
		/// 0 to 2. The file is then rewritten. Rows with no match keep their old values. def_progs
		/// ends up showing the last program processed.
		/// </summary>
		private void button6_Click(object sender, System.EventArgs e)
		{
			for (int n = 0; n < def_cbx_progs.Items.Count; n++)
			{
				// Cleared per program so that each file is rewritten only with its own rows.
				def_progs.Items.Clear();
				StreamReader sr = File.OpenText(System.IO.Directory.GetCurrentDirectory ()+System.IO.Path.DirectorySeparatorChar+"points"+System.IO.Path.DirectorySeparatorChar+"programe"+System.IO.Path.DirectorySeparatorChar + def_cbx_progs.Items[n].ToString() + ".txt");
				string str = null;
				while ((str = sr.ReadLine()) != null)
				{
					string[] mar = str.Split('\t');
					def_progs.Items.Add(new ListViewItem(new string[] {mar[0], mar[1], mar[2], mar[3], mar[4], mar[5], mar[6], mar[7], mar[8]}));
				}
				sr.Close();
				for (int i = 0; i < def_progs.Items.Count; i++)
				{
					for (int j = 0; j < allpoints_p.Items.Count; j++)
					{
						if (def_progs.Items[i].SubItems[0].Text == allpoints_p.Items[j].SubItems[0].Text
							&& def_progs.Items[i].SubItems[1].Text == allpoints_p.Items[j].SubItems[1].Text
							&& def_progs.Items[i].SubItems[2].Text == allpoints_p.Items[j].SubItems[2].Text)
						{
							def_progs.Items[i].SubItems[3].Text = allpoints_p.Items[j].SubItems[3].Text;
							def_progs.Items[i].SubItems[4].Text = allpoints_p.Items[j].SubItems[4].Text;
							break;
						}
					}
				}
				StreamWriter aw;
				aw = File.CreateText(System.IO.Directory.GetCurrentDirectory ()+System.IO.Path.DirectorySeparatorChar+"points"+System.IO.Path.DirectorySeparatorChar+"programe"+System.IO.Path.DirectorySeparatorChar + def_cbx_progs.Items[n].ToString() + ".txt");
				try
				{
					for (int i = 0; i < def_progs.Items.Count; i++)
					{
						aw.WriteLine(def_progs.Items[i].SubItems[0].Text 
							+ "\t" + def_progs.Items[i].SubItems[1].Text 
							+ "\t" + def_progs.Items[i].SubItems[2].Text 
							+ "\t" + def_progs.Items[i].SubItems[3].Text 
							+ "\t" + def_progs.Items[i].SubItems[4].Text 
							+ "\t" + def_progs.Items[i].SubItems[5].Text 
							+ "\t" + def_progs.Items[i].SubItems[6].Text 
							+ "\t" + def_progs.Items[i].SubItems[7].Text 
							+ "\t" + def_progs.Items[i].SubItems[8].Text);
						aw.Flush ();
					}
					aw.Close ();
				}
				finally
				{  
					aw.Dispose ();
				}
		
			}
		}

		/// <summary>
		/// Same as the template copy but into def_progs. Only checked points are copied, and
		/// columns 0 and 1 identify a duplicate.
		/// </summary>
		private void xpButton52_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < allpoints_p.Items.Count; i++)
				if (allpoints_p.Items[i].Checked)
				{		
					bool Searched = true;
					for (int j = 0; j < def_progs.Items.Count; j++)
					{
						if (allpoints_p.Items[i].SubItems[0].Text == def_progs.Items[j].SubItems[0].Text &&
							allpoints_p.Items[i].SubItems[1].Text == def_progs.Items[j].SubItems[1].Text)
						{
							Searched = false;
							break;
						}
					}
					if (Searched)
						def_progs.Items.Add(new ListViewItem(new String[] {
										   allpoints_p.Items[i].SubItems[0].Text,
										   allpoints_p.Items[i].SubItems[1].Text,
										   allpoints_p.Items[i].SubItems[2].Text,
										   allpoints_p.Items[i].SubItems[3].Text,
										   allpoints_p.Items[i].SubItems[4].Text,
										   allpoints_p.Items[i].SubItems[5].Text,
										   allpoints_p.Items[i].SubItems[6].Text,
										   allpoints_p.Items[i].SubItems[7].Text,
										   allpoints_p.Items[i].SubItems[8].Text}));
				}
		}

		/// <summary>
		/// Reverse order keeps indexes valid while checked program rows are removed.
		/// </summary>
		private void xpButton56_Click(object sender, System.EventArgs e)
		{
			for (int i = def_progs.Items.Count-1; i >=0; i--)
				if (def_progs.Items[i].Checked)
					def_progs.Items.RemoveAt(i);
		}

		/// <summary>
		/// Copies every template row, checked or not, into the current program. Rows whose columns
		/// 0 and 1 are already present are skipped.
		/// </summary>
		private void xpButton53_Click(object sender, System.EventArgs e)
		{

			for (int i = 0; i < temp_point_p.Items.Count; i++)
			{		
				bool Searched = true;
				for (int j = 0; j < def_progs.Items.Count; j++)
				{
					if (temp_point_p.Items[i].SubItems[0].Text == def_progs.Items[j].SubItems[0].Text &&
						temp_point_p.Items[i].SubItems[1].Text == def_progs.Items[j].SubItems[1].Text)
					{
						Searched = false;
						break;
					}
				}
				if (Searched)
					def_progs.Items.Add(new ListViewItem(new String[] {
										 temp_point_p.Items[i].SubItems[0].Text,
										 temp_point_p.Items[i].SubItems[1].Text,
										 temp_point_p.Items[i].SubItems[2].Text,
										 temp_point_p.Items[i].SubItems[3].Text,
										 temp_point_p.Items[i].SubItems[4].Text,
										 temp_point_p.Items[i].SubItems[5].Text,
										 temp_point_p.Items[i].SubItems[6].Text,
										 temp_point_p.Items[i].SubItems[7].Text,
										 temp_point_p.Items[i].SubItems[8].Text}));
			}
		}

		/// <summary>
		/// Same reset rule as for the template name, applied to the program selector and
		/// xpButton57.
		/// </summary>
		private void def_cbx_progs_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			xpButton57.Text = "SELECT";
			xpButton57.Enabled = (def_cbx_progs.Text.Length > 0);
		}

		private void def_cbx_progs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			xpButton57.Text = "SELECT";
			xpButton57.Enabled = (def_cbx_progs.Text.Length > 0);
		}

		/// <summary>
		/// Program counterpart of selp_Click. "SELECT" locks the name and loads
		/// points/programe/&lt;name&gt;.txt only for a listed name. "ANOTHER" unlocks and clears
		/// the selection.
		/// </summary>
		private void xpButton57_Click(object sender, System.EventArgs e)
		{
			def_progs.Items.Clear();
			if (xpButton57.Text == "SELECT")
			{
				def_cbx_progs.Enabled = false;
				xpButton57.Text = "ANOTHER";
				bool Searched = false;
				for (int i = 0; i < def_cbx_progs.Items.Count; i++)
				{
					if (def_cbx_progs.Text == def_cbx_progs.Items[i].ToString())
					{
						Searched = true;
						break;
					}
				}
				if (Searched)
				{
					StreamReader read = File.OpenText(System.IO.Directory.GetCurrentDirectory ()+System.IO.Path.DirectorySeparatorChar+"points"+System.IO.Path.DirectorySeparatorChar+"programe"+System.IO.Path.DirectorySeparatorChar + def_cbx_progs.Text + ".txt");
				     string astr = null;
					while ((astr = read.ReadLine()) != null)
					{
						string[] istr = astr.Split('\t');
						def_progs.Items.Add(new ListViewItem(new String[] {
										   istr[0],
										   istr[1],
										   istr[2],
										   istr[3],
										   istr[4],
										   istr[5],
										   istr[6],
										   istr[7],
										   istr[8]}));
					}
					read.Close();
				}

			}
			else
			{
				def_cbx_progs.Enabled = true;
				def_cbx_progs.Text = "";
				xpButton57.Enabled = false;
				xpButton57.Text = "SELECT";
			}
		}
	}
}
