/*
 * Builds a report of entries from per-day conflict files whose explanation contains a fixed
 * phrase, for a chosen date-time range, car and driver. Matching rows go both to an HTML file,
 * which is then shown in the embedded browser, and to the raport10 list view. After the scan, each
 * row gets a value from lst_masini in its seventh column, and treeView10 counts the rows per
 * group. The sort manager is first built with no sort order while rows are added, then rebuilt
 * with ascending order once the list is complete.
 */
using System;
using System.Windows.Forms; 
using AxSHDocVw;
using System.IO; //Directory

namespace SELNODEX
{
	public partial class FP : System.Windows.Forms.Form 
	{ 
		private void get10_Click(object sender, System.EventArgs e) 
		{
			// Equal start and end values are rejected too, so the range always spans some time.
			if (from10.Value>=to10.Value)
			{
				MessageBox.Show("Data initiala trebuie sa fie mai mica decat cea finala");
			}
			else
			{
				raport10.Items.Clear();
				// Column types match the six visible columns: date, car, driver, time (date sort),
				// details, explanation.
				m_sortMgr10=new ListViewSortManager(raport10, new Type[] {typeof(ListViewDateSort),
																			 typeof(ListViewTextSort),
																			 typeof(ListViewTextSort),
																			 typeof(ListViewDateSort),
																			 typeof(ListViewTextSort),
																			 typeof(ListViewTextSort)}, 
					0, SortOrder.None);

				
				treeList10.Items.Clear();
				treeView10.BeginUpdate();
				treeView10.Nodes.Clear();
				treeView10.EndUpdate();


				DateTime dataV;

				dataV=new DateTime();
				// dataV keeps the time of day of from10; the loop below compares only that day's
				// midnight against the end.
				dataV=from10.Value;

				// The report file is recreated on every run and overwrites the previous report.
				StreamWriter sw=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"selectii"+Path.DirectorySeparatorChar+"selectie10.html");
				try
				{
					sw.WriteLine("<html><head><title>"+setpagelang("Raportarea soferului/soferilor care au parcat in vecinatatea locuintei intr-un interval de timp dat",index_limbaj)+"</title></head><body bgcolor='#FFEFD5'><center><font size='3'>Raport</font><br><font size='2'>"+setpagelang("Raportarea soferului/soferilor care au parcat in vecinatatea locuintei intr-un interval de timp dat",index_limbaj)+"<br>"+from10.Value.ToString()+" ~ "+to10.Value.ToString()+"</center>&nbsp;-&nbsp;"+setpagelang("Masina",index_limbaj)+": "+car10.Text+"<br>&nbsp;-&nbsp;"+setpagelang("Sofer",index_limbaj)+": "+driver10.Text+"</font><br><br><table border='1'><tr><th>Zi</th><th>"+setpagelang("Masina",index_limbaj)+"</th><th>"+setpagelang("Sofer",index_limbaj)+"</th><th>"+setpagelang("Ora",index_limbaj)+"</th><th>"+setpagelang("Detalii",index_limbaj)+"</th><th>"+setpagelang("Explicatie",index_limbaj)+"</th></tr>");
					sw.Flush();

					// Each day from the start through the end is visited. For example, with a
					// range from 14:00 on one day to 09:00 two days later, three days are read,
					// because the last day's 00:00 is still before 09:00.
					while (DateTime.Parse(DateToStringMySQL(dataV)+" 00:00:00")<=to10.Value)
					{
						// Folder names use unpadded numbers, so month 3, day 5 gives
						// .../3/5/temp/raport_conflicte.txt. Days without such a file are skipped.
						if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+dataV.Year.ToString()+Path.DirectorySeparatorChar+dataV.Month.ToString()+Path.DirectorySeparatorChar+dataV.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_conflicte.txt"))
						{
							StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+dataV.Year.ToString()+Path.DirectorySeparatorChar+dataV.Month.ToString()+Path.DirectorySeparatorChar+dataV.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_conflicte.txt");
							String linie;
							String[] cuv;
							
							while ((linie=sr.ReadLine())!=null)
							{
								// Each line must have at least six tab-separated fields: day, car,
								// driver, time, details and explanation, in the order of the table
								// header.
								cuv=linie.Split('\t');
								// The line's time is joined to the current day's date, so entries
								// on the first and last day are trimmed to the exact start and end
								// times.
								if ((DateTime.Parse(DateToStringMySQL(dataV)+" "+cuv[3])>=from10.Value)&&(DateTime.Parse(DateToStringMySQL(dataV)+" "+cuv[3])<=to10.Value))
								{
									if (car10.Text=="Toate")
									{
										// The loop stops before the last item, so that item is
										// never compared with the row's car. A car that appears in
										// several items adds the row once per match.
										for (int i=0;i<car10.Items.Count-1;i++)
											if (cuv[1]==car10.Items[i].ToString())
											{
												if (driver10.Text=="Toti") 
												{
													if (cuv[5].IndexOf("a fost vizitat si nu trebuia")>=0)
													{
														sw.WriteLine("<tr><td><font size='1' color='#3366FF'>"+cuv[0]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[1]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[2]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[3]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[4]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[5]+"</font></td></tr>");
														sw.Flush();
														// The seventh, empty subitem is filled from
														// lst_masini after the scan.
														raport10.Items.Add(new ListViewItem(new string[] {cuv[0],cuv[1],cuv[2],cuv[3],cuv[4],cuv[5],""}));
													}
												}
												else
												{
													if ((cuv[2]==driver10.Text)&&(cuv[5].IndexOf("a fost vizitat si nu trebuia")>=0))
													{
														sw.WriteLine("<tr><td><font size='1' color='#3366FF'>"+cuv[0]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[1]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[2]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[3]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[4]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[5]+"</font></td></tr>");
														sw.Flush();
														raport10.Items.Add(new ListViewItem(new string[] {cuv[0],cuv[1],cuv[2],cuv[3],cuv[4],cuv[5],""}));
													}
												}
											}
									}
									else
									{
										// When a single car is chosen, the row's car must equal
										// the combo text exactly.
										if (driver10.Text=="Toti")
										{
											if ((cuv[1]==car10.Text)&&(cuv[5].IndexOf("a fost vizitat si nu trebuia")>=0))
											{
												sw.WriteLine("<tr><td><font size='1' color='#3366FF'>"+cuv[0]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[1]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[2]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[3]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[4]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[5]+"</font></td></tr>");
												sw.Flush();
												raport10.Items.Add(new ListViewItem(new string[] {cuv[0],cuv[1],cuv[2],cuv[3],cuv[4],cuv[5],""}));
											}
										}
										else
										{
											if ((cuv[1]==car10.Text)&&(cuv[2]==driver10.Text)&&(cuv[5].IndexOf("a fost vizitat si nu trebuia")>=0))
											{
												sw.WriteLine("<tr><td><font size='1' color='#3366FF'>"+cuv[0]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[1]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[2]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[3]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[4]+"</font></td><td><font size='1' color='#3366FF'>"+cuv[5]+"</font></td></tr>");
												sw.Flush();
												raport10.Items.Add(new ListViewItem(new string[] {cuv[0],cuv[1],cuv[2],cuv[3],cuv[4],cuv[5],""}));
											}
										}
									}
								}
							}
							sr.Close();
						}
						dataV=dataV.AddDays(1);
					}
					sw.WriteLine("</table></html>");
					sw.Flush();
				}
				finally
				{
					// Disposing in finally closes the report file even if a parse fails. The
					// exception then propagates, and the browser is not updated.
					sw.Dispose();
				}

				// The browser's optional navigation arguments are passed as null references.
				object dummy=null;
				axWebBrowser10.Navigate(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"selectii"+Path.DirectorySeparatorChar+"selectie10.html",ref dummy,ref dummy,ref dummy,ref dummy);

				for (int i=0;i<raport10.Items.Count;i++)
				{
					// Cars are matched ignoring hyphens and case, so "AB-12-XYZ" matches
					// "ab12xyz". Only the first match's second column is copied.
					for (int j=0;j<lst_masini.Items.Count;j++)
						if (raport10.Items[i].SubItems[1].Text.Replace("-","").ToLower()==lst_masini.Items[j].SubItems[0].Text.Replace("-","").ToLower())
						{
							raport10.Items[i].SubItems[6].Text=lst_masini.Items[j].SubItems[1].Text;
							break;
						}
				}

				treeView10.BeginUpdate();
				// The root node shows the total row count, e.g. "ALL - 7".
				treeView10.Nodes.Add(new TreeNode("ALL - "+raport10.Items.Count.ToString()));
				if (grup10.Text=="Toate")
				{
					// One child is added per group item except the last, each starting at " - 0".
					for (int i=0;i<grup10.Items.Count-1;i++)
					{
						treeView10.Nodes[0].Nodes.Add(new TreeNode(grup10.Items[i].ToString()+" - 0"));
					}
					for (int i=0;i<treeView10.Nodes[0].Nodes.Count;i++)
					{
						// A row counts for a group when its seventh column contains the group name
						// enclosed in semicolons. The name is the text before the last " - ", and
						// the counter after the last space is parsed and incremented, so "Nord -
						// 2" becomes "Nord - 3".
						for(int j=0;j<raport10.Items.Count;j++)
							if (raport10.Items[j].SubItems[6].Text.IndexOf(";"+treeView10.Nodes[0].Nodes[i].Text.Substring(0,treeView10.Nodes[0].Nodes[i].Text.LastIndexOf(" - "))+";")>=0)
								treeView10.Nodes[0].Nodes[i].Text=treeView10.Nodes[0].Nodes[i].Text.Substring(0,treeView10.Nodes[0].Nodes[i].Text.LastIndexOf(" ")+1)+(int.Parse(treeView10.Nodes[0].Nodes[i].Text.Substring(treeView10.Nodes[0].Nodes[i].Text.LastIndexOf(" ")+1))+1).ToString();
					}
				}
				else
				{
					// For a single group, every row is counted under it without checking the
					// seventh column.
					treeView10.Nodes[0].Nodes.Add(new TreeNode(grup10.Text+" - "+raport10.Items.Count.ToString()));
				}
				treeView10.EndUpdate();

				// The rebuilt manager sorts by column 0, the day, ascending.
				m_sortMgr10=new ListViewSortManager(raport10, new Type[] {typeof(ListViewDateSort),
																			 typeof(ListViewTextSort),
																			 typeof(ListViewTextSort),
																			 typeof(ListViewDateSort),
																			 typeof(ListViewTextSort),
																			 typeof(ListViewTextSort)}, 
					0, SortOrder.Ascending);
			}
		}

	}
}
