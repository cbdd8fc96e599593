/*
 * Builds an off-hours report over the date-time range chosen on the form. For each calendar day in
 * the range it reads that day's tab-separated conflict file and keeps lines that meet four tests:
 * the time falls in the range, the car and driver match the car4 and driver4 selections, and the
 * last field holds one of two phrases. Each kept line is written both as a row of the
 * selectie4.html table and as a raport4 row. The page is then shown in axWebBrowser4, rows are
 * tagged with groups from lst_masini, and treeView4 gets per-group counts.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SELNODEX;
namespace SELNODEX
{
	public partial class FP : Form
	{
			private void get4_Click(object sender, EventArgs e)
			{
				// Equal start and end values are rejected too; in that case nothing on the form is
				// cleared or rebuilt.
				if (this.from4.Value >= this.to4.Value)
				{
					MessageBox.Show("Data initiala trebuie sa fie mai mica decat cea finala");
				}
				else
				{
					this.raport4.Items.Clear();
					// The sort manager is replaced before any rows are added, with column 0 and no
					// sort order; it is rebuilt with ascending order once the list is filled.
					this.m_sortMgr4 = new ListViewSortManager(this.raport4, new Type[]
					{
						typeof(ListViewDateSort),
						typeof(ListViewTextSort),
						typeof(ListViewTextSort),
						typeof(ListViewDateSort),
						typeof(ListViewTextSort),
						typeof(ListViewTextSort)
					}, 0, SortOrder.None);
					// All three result views are emptied first, so each click replaces the
					// previous result rather than adding to it.
					this.treeList4.Items.Clear();
					this.treeView4.BeginUpdate();
					this.treeView4.Nodes.Clear();
					this.treeView4.EndUpdate();
					// The cursor starts at the start value, time of day included; only its date
					// part is used to build file paths and line timestamps.
					DateTime dateTime = default(DateTime);
					dateTime = this.from4.Value;
					// The path is built from the current working directory, not the executable's
					// folder, and CreateText overwrites any earlier selectie4.html; the
					// conflicte/selectii folders must already exist or this throws before the try
					// block.
					System.IO.StreamWriter streamWriter = File.CreateText(string.Concat(new object[]
					{
						System.IO.Directory.GetCurrentDirectory(),
						System.IO.Path.DirectorySeparatorChar,
						"conflicte",
						System.IO.Path.DirectorySeparatorChar,
						"selectii",
						System.IO.Path.DirectorySeparatorChar,
						"selectie4.html"
					}));
					try
					{
						// The page title and the report heading both come from the same
						// setpagelang call with index_limbaj. The column order here matches the
						// field order used for each row below.
						streamWriter.WriteLine(string.Concat(new string[]
						{
							"<html><head><title>",
							this.setpagelang("Raportarea soferului/soferilor care au circulat cu masina de serviciu in afara orelor de program sau in afara unui interval dat", this.index_limbaj),
							"</title></head><body bgcolor='#FFEFD5'><center><font size='3'>Raport</font><br><font size='2'>",
							this.setpagelang("Raportarea soferului/soferilor care au circulat cu masina de serviciu in afara orelor de program sau in afara unui interval dat", this.index_limbaj),
							"<br>",
							this.from4.Value.ToString(),
							" ~ ",
							this.to4.Value.ToString(),
							"</center>&nbsp;-&nbsp;",
							this.setpagelang("Masina", this.index_limbaj),
							": ",
							this.car4.Text,
							"<br>&nbsp;-&nbsp;",
							this.setpagelang("Sofer", this.index_limbaj),
							": ",
							this.driver4.Text,
							"</font><br><br><table border='1'><tr><th>Zi</th><th>",
							this.setpagelang("Masina", this.index_limbaj),
							"</th><th>",
							this.setpagelang("Sofer", this.index_limbaj),
							"</th><th>",
							this.setpagelang("Ora", this.index_limbaj),
							"</th><th>",
							this.setpagelang("Detalii", this.index_limbaj),
							"</th><th>",
							this.setpagelang("Explicatie", this.index_limbaj),
							"</th></tr>"
						}));
						streamWriter.Flush();
						// Compares midnight of the cursor day with the end value. If the start is
						// 18:00 on one day and the end is 07:00 three days later, four days are
						// visited, because the fourth day's midnight still precedes 07:00.
						while (DateTime.Parse(this.DateToStringMySQL(dateTime) + " 00:00:00") <= this.to4.Value)
						{
							// Days with no raport_conflicte.txt under zile/year/month/day/temp are
							// skipped silently. Month and day are written without leading zeros,
							// so the folders must be named that way.
							if (File.Exists(string.Concat(new object[]
							{
								System.IO.Directory.GetCurrentDirectory(),
								System.IO.Path.DirectorySeparatorChar,
								"conflicte",
								System.IO.Path.DirectorySeparatorChar,
								"zile",
								System.IO.Path.DirectorySeparatorChar,
								dateTime.Year.ToString(),
								System.IO.Path.DirectorySeparatorChar,
								dateTime.Month.ToString(),
								System.IO.Path.DirectorySeparatorChar,
								dateTime.Day.ToString(),
								System.IO.Path.DirectorySeparatorChar,
								"temp",
								System.IO.Path.DirectorySeparatorChar,
								"raport_conflicte.txt"
							})))
							{
								System.IO.StreamReader streamReader = File.OpenText(string.Concat(new object[]
								{
									System.IO.Directory.GetCurrentDirectory(),
									System.IO.Path.DirectorySeparatorChar,
									"conflicte",
									System.IO.Path.DirectorySeparatorChar,
									"zile",
									System.IO.Path.DirectorySeparatorChar,
									dateTime.Year.ToString(),
									System.IO.Path.DirectorySeparatorChar,
									dateTime.Month.ToString(),
									System.IO.Path.DirectorySeparatorChar,
									dateTime.Day.ToString(),
									System.IO.Path.DirectorySeparatorChar,
									"temp",
									System.IO.Path.DirectorySeparatorChar,
									"raport_conflicte.txt"
								}));
								// The file is read one line at a time, and every line is treated
								// as a separate record.
								string text = null;
								while ((text = streamReader.ReadLine()) != null)
								{
									// Fields are used by position: 0 day, 1 car, 2 driver, 3 time
									// of day, 4 details and 5 explanation. A line with fewer than
									// six fields throws when it is indexed.
									string[] array = text.Split(new char[]
									{
										'\t'
									});
									// The time field is joined to the cursor's date and compared
									// with both bounds inclusively. Lines on the first or last day
									// are therefore cut at the exact start and end times, not at
									// whole days.
									if (DateTime.Parse(this.DateToStringMySQL(dateTime) + " " + array[3]) >= this.from4.Value && DateTime.Parse(this.DateToStringMySQL(dateTime) + " " + array[3]) <= this.to4.Value)
									{
										// With the car selection set to "Toate", a line is kept
										// only if its car equals one of the car4 entries. The loop
										// stops before the last entry, so that entry is never
										// compared.
										if (this.car4.Text == "Toate")
										{
											for (int i = 0; i < this.car4.Items.Count - 1; i++)
											{
												if (array[1] == this.car4.Items[i].ToString())
												{
													// With "Toti" as the driver selection, the driver
													// field is not checked. Only the explanation phrase
													// decides whether the line is kept.
													if (this.driver4.Text == "Toti")
													{
														// The phrase tests use ordinal IndexOf, so matching
														// is case-sensitive and the phrase may appear
														// anywhere in field 5.
														if (array[5].IndexOf("Motor s-a") >= 0)
														{
															// Each row is flushed right after it is written, so
															// rows already reached the file on disk even if a
															// later line throws.
															streamWriter.WriteLine(string.Concat(new string[]
															{
																"<tr><td><font size='1' color='#3366FF'>",
																array[0],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[1],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[2],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[3],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[4],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[5],
																"</font></td></tr>"
															}));
															streamWriter.Flush();
															// The seventh, empty cell is a placeholder for the
															// group string that is filled in after all days are
															// read.
															this.raport4.Items.Add(new ListViewItem(new string[]
															{
																array[0],
																array[1],
																array[2],
																array[3],
																array[4],
																array[5],
																""
															}));
														}
														if (array[5].IndexOf("deplasat neautorizat") >= 0)
														{
															streamWriter.WriteLine(string.Concat(new string[]
															{
																"<tr><td><font size='1' color='#3366FF'>",
																array[0],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[1],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[2],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[3],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[4],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[5],
																"</font></td></tr>"
															}));
															streamWriter.Flush();
															this.raport4.Items.Add(new ListViewItem(new string[]
															{
																array[0],
																array[1],
																array[2],
																array[3],
																array[4],
																array[5],
																""
															}));
														}
													}
													else
													{
														// For a specific driver, field 2 must equal the
														// driver4 text exactly, with no trimming or case
														// folding.
														if (array[2] == this.driver4.Text && array[5].IndexOf("Motor s-a") >= 0)
														{
															streamWriter.WriteLine(string.Concat(new string[]
															{
																"<tr><td><font size='1' color='#3366FF'>",
																array[0],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[1],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[2],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[3],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[4],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[5],
																"</font></td></tr>"
															}));
															streamWriter.Flush();
															this.raport4.Items.Add(new ListViewItem(new string[]
															{
																array[0],
																array[1],
																array[2],
																array[3],
																array[4],
																array[5],
																""
															}));
														}
														if (array[2] == this.driver4.Text && array[5].IndexOf("deplasat neautorizat") >= 0)
														{
															streamWriter.WriteLine(string.Concat(new string[]
															{
																"<tr><td><font size='1' color='#3366FF'>",
																array[0],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[1],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[2],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[3],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[4],
																"</font></td><td><font size='1' color='#3366FF'>",
																array[5],
																"</font></td></tr>"
															}));
															streamWriter.Flush();
															this.raport4.Items.Add(new ListViewItem(new string[]
															{
																array[0],
																array[1],
																array[2],
																array[3],
																array[4],
																array[5],
																""
															}));
														}
													}
												}
											}
										}
										else
										{
											// For a specific car, field 1 must equal the car4 text
											// exactly. The car4 item list is not consulted in this
											// branch.
											if (this.driver4.Text == "Toti")
											{
												if (array[1] == this.car4.Text && array[5].IndexOf("Motor s-a") >= 0)
												{
													streamWriter.WriteLine(string.Concat(new string[]
													{
														"<tr><td><font size='1' color='#3366FF'>",
														array[0],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[1],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[2],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[3],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[4],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[5],
														"</font></td></tr>"
													}));
													streamWriter.Flush();
													this.raport4.Items.Add(new ListViewItem(new string[]
													{
														array[0],
														array[1],
														array[2],
														array[3],
														array[4],
														array[5],
														""
													}));
												}
												if (array[1] == this.car4.Text && array[5].IndexOf("deplasat neautorizat") >= 0)
												{
													streamWriter.WriteLine(string.Concat(new string[]
													{
														"<tr><td><font size='1' color='#3366FF'>",
														array[0],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[1],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[2],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[3],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[4],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[5],
														"</font></td></tr>"
													}));
													streamWriter.Flush();
													this.raport4.Items.Add(new ListViewItem(new string[]
													{
														array[0],
														array[1],
														array[2],
														array[3],
														array[4],
														array[5],
														""
													}));
												}
											}
											else
											{
												// With both car and driver chosen, a line must match
												// both of them as well as one of the two phrases.
												if (array[1] == this.car4.Text && array[2] == this.driver4.Text && array[5].IndexOf("Motor s-a") >= 0)
												{
													streamWriter.WriteLine(string.Concat(new string[]
													{
														"<tr><td><font size='1' color='#3366FF'>",
														array[0],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[1],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[2],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[3],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[4],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[5],
														"</font></td></tr>"
													}));
													streamWriter.Flush();
													this.raport4.Items.Add(new ListViewItem(new string[]
													{
														array[0],
														array[1],
														array[2],
														array[3],
														array[4],
														array[5],
														""
													}));
												}
												if (array[1] == this.car4.Text && array[2] == this.driver4.Text && array[5].IndexOf("deplasat neautorizat") >= 0)
												{
													streamWriter.WriteLine(string.Concat(new string[]
													{
														"<tr><td><font size='1' color='#3366FF'>",
														array[0],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[1],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[2],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[3],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[4],
														"</font></td><td><font size='1' color='#3366FF'>",
														array[5],
														"</font></td></tr>"
													}));
													streamWriter.Flush();
													this.raport4.Items.Add(new ListViewItem(new string[]
													{
														array[0],
														array[1],
														array[2],
														array[3],
														array[4],
														array[5],
														""
													}));
												}
											}
										}
									}
								}
								// The reader is closed after the last line of the day's file,
								// before the cursor moves on to the next day.
								streamReader.Close();
							}
							// Adding whole days keeps the cursor's time of day; the loop test only
							// looks at the date part.
							dateTime = dateTime.AddDays(1.0);
						}
						// The closing tags are written only when every day has been processed.
						// After an exception the finally block still disposes the writer, leaving
						// the page without them.
						streamWriter.WriteLine("</table></html>");
						streamWriter.Flush();
					}
					finally
					{
						if (streamWriter != null)
						{
							((IDisposable)streamWriter).Dispose();
						}
					}
					// The single null object is passed by reference for all four optional Navigate
					// arguments.
					object obj = null;
					this.axWebBrowser4.Navigate(string.Concat(new object[]
					{
						System.IO.Directory.GetCurrentDirectory(),
						System.IO.Path.DirectorySeparatorChar,
						"conflicte",
						System.IO.Path.DirectorySeparatorChar,
						"selectii",
						System.IO.Path.DirectorySeparatorChar,
						"selectie4.html"
					}), ref obj, ref obj, ref obj, ref obj);
					// Each report row gets the second column of the first lst_masini row whose
					// first column matches its car. Hyphens and case are ignored, so "X-1" matches
					// "x1". Rows with no match keep the empty cell.
					for (int j = 0; j < this.raport4.Items.Count; j++)
					{
						for (int i = 0; i < this.lst_masini.Items.Count; i++)
						{
							if (this.raport4.Items[j].SubItems[1].Text.Replace("-", "").ToLower() == this.lst_masini.Items[i].SubItems[0].Text.Replace("-", "").ToLower())
							{
								this.raport4.Items[j].SubItems[6].Text = this.lst_masini.Items[i].SubItems[1].Text;
								break;
							}
						}
					}
					this.treeView4.BeginUpdate();
					// The root node shows the total row count, for example "ALL - 12".
					this.treeView4.Nodes.Add(new TreeNode("ALL - " + this.raport4.Items.Count.ToString()));
					// With "Toate" chosen, one child per group4 entry is added, stopping before
					// the last entry, and each starts at " - 0".
					if (this.grup4.Text == "Toate")
					{
						for (int j = 0; j < this.grup4.Items.Count - 1; j++)
						{
							this.treeView4.Nodes[0].Nodes.Add(new TreeNode(this.grup4.Items[j].ToString() + " - 0"));
						}
						for (int j = 0; j < this.treeView4.Nodes[0].Nodes.Count; j++)
						{
							for (int i = 0; i < this.raport4.Items.Count; i++)
							{
								// The group name is the node text before its last " - ". A row
								// counts toward a group when its seventh cell contains that name
								// with a semicolon on each side, so a row listing several groups
								// counts toward each of them.
								if (this.raport4.Items[i].SubItems[6].Text.IndexOf(";" + this.treeView4.Nodes[0].Nodes[j].Text.Substring(0, this.treeView4.Nodes[0].Nodes[j].Text.LastIndexOf(" - ")) + ";") >= 0)
								{
									// Rewrites the count after the last space as one more, so "G -
									// 2" becomes "G - 3". The whole text is reparsed on every
									// match.
									this.treeView4.Nodes[0].Nodes[j].Text = this.treeView4.Nodes[0].Nodes[j].Text.Substring(0, this.treeView4.Nodes[0].Nodes[j].Text.LastIndexOf(" ") + 1) + (int.Parse(this.treeView4.Nodes[0].Nodes[j].Text.Substring(this.treeView4.Nodes[0].Nodes[j].Text.LastIndexOf(" ") + 1)) + 1).ToString();
								}
							}
						}
					}
					else
					{
						// For a single chosen group, the child node shows the total row count. It
						// is not filtered by the row's group cell.
						this.treeView4.Nodes[0].Nodes.Add(new TreeNode(this.grup4.Text + " - " + this.raport4.Items.Count.ToString()));
					}
					this.treeView4.EndUpdate();
					// Rebuilt over the filled list with the same column sorters, now starting in
					// ascending order on the first column.
					this.m_sortMgr4 = new ListViewSortManager(this.raport4, new Type[]
					{
						typeof(ListViewDateSort),
						typeof(ListViewTextSort),
						typeof(ListViewTextSort),
						typeof(ListViewDateSort),
						typeof(ListViewTextSort),
						typeof(ListViewTextSort)
					}, 0, SortOrder.Ascending);
				}
			}
	}
}
