/*
 * Two button handlers build filtered event reports from per-day tab-separated files at
 * conflicte/zile/<year>/<month>/<day>/temp/raport_conflicte.txt, walking each calendar day in the
 * chosen range. Each matching line goes both to a freshly overwritten HTML file under
 * conflicte/selectii and to a list view, and the HTML is then loaded into an embedded browser.
 * After reading, each list row gets a group string from lst_masini, a tree view shows total and
 * per-group counts, and the list's sort manager is rebuilt for ascending order on column 0.
 * get5_Click keeps zone-exit events; get6_Click keeps speed-limit events.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for FP.
	/// </summary>
	public partial class FP : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds the zone-exit report for the range from5..to5, limited by the car5 and driver5
		/// selections, filling raport5, selectie5.html and treeView5.
		/// </summary>
		private void get5_Click(object sender, System.EventArgs e)
		{
			// An empty or reversed range is refused before anything is cleared, so the previous
			// report stays on screen.
			if (this.from5.Value >= this.to5.Value)
			{
				System.Windows.Forms.MessageBox.Show("Data initiala trebuie sa fie mai mica decat cea finala");
				return;
			}

			this.raport5.Items.Clear();
			// The sort manager is created with no sort order before the list is refilled; it is
			// created again with ascending order at the end, once all seven columns hold their
			// final values.
			m_sortMgr5=new ListViewSortManager(raport5,new System.Type[]{typeof(ListViewDateSort), typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewDateSort),typeof(ListViewTextSort),typeof(ListViewTextSort)},0,System.Windows.Forms.SortOrder.None);
			this.treeList5.Items.Clear();
			this.treeView5.BeginUpdate();
			this.treeView5.Nodes.Clear();
			this.treeView5.EndUpdate();
			DateTime date_curent = new DateTime();
			// Starts the day walk at from5, time of day included; AddDays later keeps that time,
			// but the loop test looks only at the date part.
			date_curent = from5.Value;
			int i;
			// File.CreateText truncates any earlier selectie5.html, so each run replaces the
			// previous report.
			using (StreamWriter sw = File.CreateText
			(
				Directory.GetCurrentDirectory() + 
				Path.DirectorySeparatorChar +
				"conflicte" + 
				Path.DirectorySeparatorChar +
				"selectii" + 
				Path.DirectorySeparatorChar +
				"selectie5.html" 
			))
			{
				// The header row fixes the meaning of the six tab-separated fields used below:
				// day, car, driver, time, details, explanation.
				sw.WriteLine("<html><head><title>" + setpagelang("Raportarea soferului/soferilor care au iesit din zonele de geofence definite prin program",index_limbaj) + "</title></head><body bgcolor='#FFEFD5'><center><font size='3'>RAPORT</font><br><font size='2'>" + setpagelang("Raportarea soferului/soferilor care au iesit din zonele de geofence definite prin program",index_limbaj) + "<br>" + from5.Value.ToString() + " ~ " + to5.Value.ToString() + "</center>&nbsp;-&nbsp;" + setpagelang("Masina",index_limbaj) + ": " + car5.Text + "<br>&nbsp;-&nbsp;" + setpagelang("Sofer",index_limbaj) + ": " + driver5.Text + "</font><br><br><table border='1'><tr><th>Zi</th><th>" + setpagelang("Masina",index_limbaj) + "</th><th>" + setpagelang("Sofer",index_limbaj) + "</th><th>" + setpagelang("Ora",index_limbaj) + "</th><th>" + setpagelang("Detalii",index_limbaj) + "</th><th>" + setpagelang("Explicatie",index_limbaj) + "</th></tr>");
				sw.Flush();
				// A day is visited while its midnight is not after to5. For example, from 2 Mar
				// 14:00 to 4 Mar 09:00 visits 2, 3 and 4 Mar, because midnight of 4 Mar precedes
				// 09:00.
				while (DateTime.Parse(DateToStringMySQL(date_curent) + " 00:00:00") <= to5.Value)
				{
					// Days with no event file are skipped silently; the loop still advances by one
					// day.
					if (File.Exists
					(
						Directory.GetCurrentDirectory() + 
						Path.DirectorySeparatorChar +
						"conflicte" + 
						Path.DirectorySeparatorChar +
						"zile" +
						Path.DirectorySeparatorChar +
						date_curent.Year.ToString() + 
						Path.DirectorySeparatorChar + 
						date_curent.Month.ToString() + 
						Path.DirectorySeparatorChar + 
						date_curent.Day.ToString() +
						Path.DirectorySeparatorChar +
						"temp" + 
						Path.DirectorySeparatorChar +
						"raport_conflicte.txt"
					))
					{
						StreamReader sr = File.OpenText
						(
							Directory.GetCurrentDirectory() + 
							Path.DirectorySeparatorChar +
							"conflicte" + 
							Path.DirectorySeparatorChar +
							"zile" +
							Path.DirectorySeparatorChar +
							date_curent.Year.ToString() + 
							Path.DirectorySeparatorChar + 
							date_curent.Month.ToString() + 
							Path.DirectorySeparatorChar + 
							date_curent.Day.ToString() +
							Path.DirectorySeparatorChar +
							"temp" + 
							Path.DirectorySeparatorChar +
							"raport_conflicte.txt"
						);

						String line;
						while ((line = sr.ReadLine()) != null) 
						{
							// Every line must split into at least six tab-separated fields, or the
							// word[...] accesses throw.
							string[] word=line.Split('\t');
							// The event time in word[3] is joined to the day being read and
							// compared with the full from/to range. On the first and last days
							// this trims events outside the selected hours, such as a 10:00 event
							// on 2 Mar when the range starts at 14:00.
							if (DateTime.Parse(DateToStringMySQL(date_curent) + " " + word[3]) >= from5.Value && DateTime.Parse(DateToStringMySQL(date_curent) + " " + word[3]) <= to5.Value)
							{
								// With "Toate" selected for car, a line passes when its car equals
								// an entry of car5.Items. The last entry is excluded, and a line
								// is written once for each entry it equals.
								if (car5.Text == "Toate")
								{
									for (i=0;i<this.car5.Items.Count-1;i++)
										if (word[1] == this.car5.Items[i].ToString())
										{
											if (driver5.Text == "Toti")
											{
												// A line qualifies if its explanation contains
												// either of the two zone phrases anywhere in the
												// text, not only as an exact match.
												if (word[5].IndexOf("Masina a iesit din zona") >= 0 || word[5].IndexOf("Masina a stat afara din zona") >= 0)
												{
													sw.WriteLine("<tr><td><font size='1' color='#3366FF'>" + word[0] + "</font></td><td><font size='1' color='#3366FF'>" + word[1] + "</font></td><td><font size='1' color='#3366FF'>" + word[2] + "</font></td><td><font size='1' color='#3366FF'>" + word[3] + "</font></td><td><font size='1' color='#3366FF'>" + word[4] + "</font></td><td><font size='1' color='#3366FF'>" + word[5] + "</font></td></tr>");
													sw.Flush();
													// Seven columns are added; the seventh starts empty
													// and is filled later with the car's group string
													// from lst_masini.
													this.raport5.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {word[0],word[1],word[2],word[3],word[4],word[5],""}));
												}
											}
											else
											{
												// A specific driver is matched by exact,
												// case-sensitive equality with word[2].
												if (word[2] == driver5.Text && (word[5].IndexOf("Masina a iesit din zona") >= 0 || word[5].IndexOf("Masina a stat afara din zona") >= 0))
												{
													sw.WriteLine("<tr><td><font size='1' color='#3366FF'>" + word[0] + "</font></td><td><font size='1' color='#3366FF'>" + word[1] + "</font></td><td><font size='1' color='#3366FF'>" + word[2] + "</font></td><td><font size='1' color='#3366FF'>" + word[3] + "</font></td><td><font size='1' color='#3366FF'>" + word[4] + "</font></td><td><font size='1' color='#3366FF'>" + word[5] + "</font></td></tr>");
													sw.Flush();
													this.raport5.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {word[0],word[1],word[2],word[3],word[4],word[5],""}));
												}
											}
										}
								}
								else
								{
									if (driver5.Text == "Toti")
									{
										// With one car chosen, the car match is exact equality
										// with car5.Text, unlike the hyphen- and case-insensitive
										// comparison used later for groups.
										if (word[1] == car5.Text && (word[5].IndexOf("Masina a iesit din zona") >= 0 || word[5].IndexOf("Masina a stat afara din zona") >= 0))
										{
											sw.WriteLine("<tr><td><font size='1' color='#3366FF'>" + word[0] + "</font></td><td><font size='1' color='#3366FF'>" + word[1] + "</font></td><td><font size='1' color='#3366FF'>" + word[2] + "</font></td><td><font size='1' color='#3366FF'>" + word[3] + "</font></td><td><font size='1' color='#3366FF'>" + word[4] + "</font></td><td><font size='1' color='#3366FF'>" + word[5] + "</font></td></tr>");
											sw.Flush();
											this.raport5.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {word[0],word[1],word[2],word[3],word[4],word[5],""}));
										}
									}
									else
									{
										if (word[1] == car5.Text && word[2] == driver5.Text && (word[5].IndexOf("Masina a iesit din zona") >= 0 || word[5].IndexOf("Masina a stat afara din zona") >= 0))
										{
											sw.WriteLine("<tr><td><font size='1' color='#3366FF'>" + word[0] + "</font></td><td><font size='1' color='#3366FF'>" + word[1] + "</font></td><td><font size='1' color='#3366FF'>" + word[2] + "</font></td><td><font size='1' color='#3366FF'>" + word[3] + "</font></td><td><font size='1' color='#3366FF'>" + word[4] + "</font></td><td><font size='1' color='#3366FF'>" + word[5] + "</font></td></tr>");
											sw.Flush();
											this.raport5.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {word[0],word[1],word[2],word[3],word[4],word[5],""}));
										}
									}
								}
							}
						}
						sr.Close();
					}
					// Moves to the next calendar day even when that day's file was missing.
					date_curent = date_curent.AddDays(1);
				}
				// The table and document are closed before the using block disposes the writer.
				sw.WriteLine("</table></html>");
				sw.Flush();
			}

			// Navigate runs only after the using block has closed selectie5.html, so the browser
			// loads the complete file. The four optional arguments are passed by reference as
			// null.
			object objNull = null;
			this.axWebBrowser5.Navigate
			(
				Directory.GetCurrentDirectory() + 
				Path.DirectorySeparatorChar +
				"conflicte" + 
				Path.DirectorySeparatorChar +
				"selectii" + 
				Path.DirectorySeparatorChar +
				"selectie5.html",
				ref objNull, ref objNull, ref objNull, ref objNull
			);


			// For each report row, the first lst_masini row whose column 0 equals the car with
			// hyphens removed and case ignored supplies column 6. For example, "B-12-ABC" matches
			// "b12abc". Rows with no match keep an empty string.
			for (i=0;i<this.raport5.Items.Count;i++)
			{
				for (int j=0;j<this.lst_masini.Items.Count;j++)
					if (raport5.Items[i].SubItems[1].Text.Replace("-","").ToLower() == this.lst_masini.Items[j].SubItems[0].Text.Replace("-","").ToLower())
					{
						this.raport5.Items[i].SubItems[6].Text = this.lst_masini.Items[j].SubItems[1].Text;
						break;
					}
			}

			this.treeView5.BeginUpdate();
			// The root node shows the total number of rows, for example "ALL - 14".
			this.treeView5.Nodes.Add(new TreeNode("ALL - " + this.raport5.Items.Count.ToString()));
			if (grup5.Text == "Toate")
			{
				// With "Toate" chosen for group, one child per grup5 entry is added with count 0,
				// the last entry excluded.
				for (i=0;i<this.grup5.Items.Count-1;i++)
				{
					this.treeView5.Nodes[0].Nodes.Add(new TreeNode(this.grup5.Items[i].ToString() + " - 0"));
				}
				for (i=0;i<this.treeView5.Nodes[0].Nodes.Count;i++)
				{
					// A row counts toward a group when its column 6 contains the group name
					// wrapped in semicolons, as in ";Vest;". The node text is cut at its last
					// space, and the number after it is parsed and incremented, so two matches
					// turn "Vest - 0" into "Vest - 2". A row listing several groups adds to each
					// of them.
					for (int j=0;j<this.raport5.Items.Count;j++)
						if (raport5.Items[j].SubItems[6].Text.IndexOf(";" + this.treeView5.Nodes[0].Nodes[i].Text.Substring(0,this.treeView5.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
							this.treeView5.Nodes[0].Nodes[i].Text = this.treeView5.Nodes[0].Nodes[i].Text.Substring(0,this.treeView5.Nodes[0].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(this.treeView5.Nodes[0].Nodes[i].Text.Substring(this.treeView5.Nodes[0].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1).ToString();
				}
			}
			else
			{
				// With a single group chosen, its child simply repeats the total row count without
				// checking column 6.
				this.treeView5.Nodes[0].Nodes.Add(new TreeNode(this.grup5.Text + " - " + this.raport5.Items.Count.ToString()));
			}
			this.treeView5.EndUpdate();

			// Columns 0 and 3 get ListViewDateSort and the other columns ListViewTextSort; the
			// manager is set to column 0, ascending.
			m_sortMgr5 = new ListViewSortManager(raport5,new System.Type[]{typeof(ListViewDateSort), typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewDateSort),typeof(ListViewTextSort),typeof(ListViewTextSort)},0,System.Windows.Forms.SortOrder.Ascending);
		}

		/// <summary>
		/// Builds the speed-limit report for from6..to6 with the same day walk, filters, group
		/// lookup and tree counts as get5_Click, writing selectie6.html, raport6 and treeView6.
		/// </summary>
		private void get6_Click(object sender, System.EventArgs e)
		{
			if (this.from6.Value >= this.to6.Value)
			{
				System.Windows.Forms.MessageBox.Show("Data initiala trebuie sa fie mai mica decat cea finala");
				return;
			}

			this.raport6.Items.Clear();
			m_sortMgr6=new ListViewSortManager(raport6,new System.Type[]{typeof(ListViewDateSort), typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewDateSort),typeof(ListViewTextSort),typeof(ListViewTextSort)},0,System.Windows.Forms.SortOrder.None);
			this.treeList6.Items.Clear();
			this.treeView6.BeginUpdate();
			this.treeView6.Nodes.Clear();
			this.treeView6.EndUpdate();
			DateTime date_curent = new DateTime();
			date_curent = from6.Value;
			int i;
			using (StreamWriter sw = File.CreateText
			(
				Directory.GetCurrentDirectory() + 
				Path.DirectorySeparatorChar +
				"conflicte" + 
				Path.DirectorySeparatorChar +
				"selectii" + 
				Path.DirectorySeparatorChar +
				"selectie6.html" 
			))
			{
				// Besides car and driver, this header also prints the grup6 and subgrup6
				// selections; subgrup6 is shown only here and does not filter lines.
				sw.WriteLine("<html><head><title>" + setpagelang("Raportarea soferului/soferilor care au depasit viteza legala in localitati si in afara localitatilor",index_limbaj) + "</title></head><body bgcolor='#FFEFD5'><center><font size='3'>Raport</font><br><font size='2'>" + setpagelang("Raportarea soferului/soferilor care au depasit viteza legala in localitati si in afara localitatilor",index_limbaj) + "<br>" + from6.Value.ToString() + " ~ " + to6.Value.ToString() + "</center>&nbsp;-&nbsp;Grup: " + this.grup6.Text + "<br>&nbsp;-&nbsp;Subgrup: " + this.subgrup6.Text + "<br>&nbsp;-&nbsp;" + setpagelang("Masina",index_limbaj) + ": " + car6.Text + "<br>&nbsp;-&nbsp;" + setpagelang("Sofer",index_limbaj) + ": "  + driver6.Text + "</font><br><br><table border='1'><tr><th>Zi</th><th>" + setpagelang("Masina",index_limbaj) + "</th><th>" + setpagelang("Sofer",index_limbaj) + "</th><th>" + setpagelang("Ora",index_limbaj) + "</th><th>" + setpagelang("Detalii",index_limbaj) + "</th><th>" + setpagelang("Explicatie",index_limbaj) + "</th></tr>");
				sw.Flush();
				// Same day loop as the zone report: a day is read while its midnight is not after
				// to6.
				while (DateTime.Parse(DateToStringMySQL(date_curent) + " 00:00:00") <= to6.Value)
				{
					if (File.Exists
					(
						Directory.GetCurrentDirectory() + 
						Path.DirectorySeparatorChar +
						"conflicte" + 
						Path.DirectorySeparatorChar +
						"zile" +
						Path.DirectorySeparatorChar +
						date_curent.Year.ToString() + 
						Path.DirectorySeparatorChar + 
						date_curent.Month.ToString() + 
						Path.DirectorySeparatorChar + 
						date_curent.Day.ToString() +
						Path.DirectorySeparatorChar +
						"temp" + 
						Path.DirectorySeparatorChar +
						"raport_conflicte.txt"
					))
					{
						StreamReader sr = File.OpenText
						(
							Directory.GetCurrentDirectory() + 
							Path.DirectorySeparatorChar +
							"conflicte" + 
							Path.DirectorySeparatorChar +
							"zile" +
							Path.DirectorySeparatorChar +
							date_curent.Year.ToString() + 
							Path.DirectorySeparatorChar + 
							date_curent.Month.ToString() + 
							Path.DirectorySeparatorChar + 
							date_curent.Day.ToString() +
							Path.DirectorySeparatorChar +
							"temp" + 
							Path.DirectorySeparatorChar +
							"raport_conflicte.txt"
						);
		
						String line;
						while ((line = sr.ReadLine()) != null) 
						{
							string[] word=line.Split('\t');
							// Each line's time from word[3] on the current day must fall within
							// from6..to6, ends included.
							if (DateTime.Parse(DateToStringMySQL(date_curent) + " " + word[3]) >= from6.Value && DateTime.Parse(DateToStringMySQL(date_curent) + " " + word[3]) <= to6.Value)
							{
								if (car6.Text == "Toate")
								{
									for (i=0;i<this.car6.Items.Count-1;i++)
										if (word[1] == this.car6.Items[i].ToString())
										{
											if (driver6.Text == "Toti")
											{
												// Only lines whose explanation contains the
												// speed-limit phrase are kept; the same file also
												// feeds the zone report, which filters on other
												// phrases.
												if (word[5].IndexOf("Masina a depasit viteza legala") >= 0)
												{
													sw.WriteLine("<tr><td><font size='1' color='#3366FF'>" + word[0] + "</font></td><td><font size='1' color='#3366FF'>" + word[1] + "</font></td><td><font size='1' color='#3366FF'>" + word[2] + "</font></td><td><font size='1' color='#3366FF'>" + word[3] + "</font></td><td><font size='1' color='#3366FF'>" + word[4] + "</font></td><td><font size='1' color='#3366FF'>" + word[5] + "</font></td></tr>");
													sw.Flush();
													this.raport6.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {word[0],word[1],word[2],word[3],word[4],word[5],""}));
												}
											}
											else
											{
												if (word[2] == driver6.Text && word[5].IndexOf("Masina a depasit viteza legala") >= 0)
												{
													sw.WriteLine("<tr><td><font size='1' color='#3366FF'>" + word[0] + "</font></td><td><font size='1' color='#3366FF'>" + word[1] + "</font></td><td><font size='1' color='#3366FF'>" + word[2] + "</font></td><td><font size='1' color='#3366FF'>" + word[3] + "</font></td><td><font size='1' color='#3366FF'>" + word[4] + "</font></td><td><font size='1' color='#3366FF'>" + word[5] + "</font></td></tr>");
													sw.Flush();
													this.raport6.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {word[0],word[1],word[2],word[3],word[4],word[5],""}));
												}
											}
										}
								}
								else
								{
									if (driver6.Text == "Toti")
									{
										if (word[1] == car6.Text && word[5].IndexOf("Masina a depasit viteza legala") >= 0)
										{
											sw.WriteLine("<tr><td><font size='1' color='#3366FF'>" + word[0] + "</font></td><td><font size='1' color='#3366FF'>" + word[1] + "</font></td><td><font size='1' color='#3366FF'>" + word[2] + "</font></td><td><font size='1' color='#3366FF'>" + word[3] + "</font></td><td><font size='1' color='#3366FF'>" + word[4] + "</font></td><td><font size='1' color='#3366FF'>" + word[5] + "</font></td></tr>");
											sw.Flush();
											this.raport6.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {word[0],word[1],word[2],word[3],word[4],word[5],""}));
										}
									}
									else
									{
										if (word[1] == car6.Text && word[2] == driver6.Text && word[5].IndexOf("Masina a depasit viteza legala") >= 0)
										{
											sw.WriteLine("<tr><td><font size='1' color='#3366FF'>" + word[0] + "</font></td><td><font size='1' color='#3366FF'>" + word[1] + "</font></td><td><font size='1' color='#3366FF'>" + word[2] + "</font></td><td><font size='1' color='#3366FF'>" + word[3] + "</font></td><td><font size='1' color='#3366FF'>" + word[4] + "</font></td><td><font size='1' color='#3366FF'>" + word[5] + "</font></td></tr>");
											sw.Flush();
											this.raport6.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {word[0],word[1],word[2],word[3],word[4],word[5],""}));
										}
									}
								}
							}
						}
						sr.Close();
					}
					date_curent = date_curent.AddDays(1);
				}
				sw.WriteLine("</table></html>");
				sw.Flush();
			}

			object objNull = null;
			this.axWebBrowser6.Navigate
			(
				Directory.GetCurrentDirectory() + 
				Path.DirectorySeparatorChar +
				"conflicte" + 
				Path.DirectorySeparatorChar +
				"selectii" + 
				Path.DirectorySeparatorChar +
				"selectie6.html",
				ref objNull, ref objNull, ref objNull, ref objNull
			);

			// Fills column 6 from the first lst_masini row whose car text matches, with hyphens
			// and case ignored.
			for (i=0;i<this.raport6.Items.Count;i++)
			{
				for (int j=0;j<this.lst_masini.Items.Count;j++)
					if (raport6.Items[i].SubItems[1].Text.Replace("-","").ToLower() == this.lst_masini.Items[j].SubItems[0].Text.Replace("-","").ToLower())
					{
						this.raport6.Items[i].SubItems[6].Text = this.lst_masini.Items[j].SubItems[1].Text;
						break;
					}
			}

			this.treeView6.BeginUpdate();
			this.treeView6.Nodes.Add(new TreeNode("ALL - " + this.raport6.Items.Count.ToString()));
			// Per-group counting works as in the zone report: a substring ";group;" in column 6
			// increments that child's trailing number.
			if (grup6.Text == "Toate")
			{
				for (i=0;i<this.grup6.Items.Count-1;i++)
				{
					this.treeView6.Nodes[0].Nodes.Add(new TreeNode(this.grup6.Items[i].ToString() + " - 0"));
				}
				for (i=0;i<this.treeView6.Nodes[0].Nodes.Count;i++)
				{
					for (int j=0;j<this.raport6.Items.Count;j++)
						if (raport6.Items[j].SubItems[6].Text.IndexOf(";" + this.treeView6.Nodes[0].Nodes[i].Text.Substring(0,this.treeView6.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
							this.treeView6.Nodes[0].Nodes[i].Text = this.treeView6.Nodes[0].Nodes[i].Text.Substring(0,this.treeView6.Nodes[0].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(this.treeView6.Nodes[0].Nodes[i].Text.Substring(this.treeView6.Nodes[0].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1).ToString();
				}
			}
			else
			{
				this.treeView6.Nodes[0].Nodes.Add(new TreeNode(this.grup6.Text + " - " + this.raport6.Items.Count.ToString()));
			}
			this.treeView6.EndUpdate();
			// The sort manager is rebuilt with the same column types as before, now ascending on
			// column 0, after the group column is filled.
			m_sortMgr6 = new ListViewSortManager(raport6,new System.Type[]{typeof(ListViewDateSort), typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewDateSort),typeof(ListViewTextSort),typeof(ListViewTextSort)},0,System.Windows.Forms.SortOrder.Ascending);
		}
	}
}
