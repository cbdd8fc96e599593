/*
 * Builds a report of late money-collection conflicts for a chosen date range. It walks each day
 * from the start to the end date and reads that day's tab-separated conflict file. Rows that fall
 * in the time range, pass the car and driver filters and match one of three explanation phrases go
 * both into an HTML table, which is then shown in axWebBrowser2, and into the raport2 list view.
 * After that a seventh column is filled from lst_masini, treeView2 counts rows per group and
 * treeView18 counts rows per key taken from the details column. Finally the sort manager is
 * rebuilt with ascending order.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Web.Mail;
using System.Net.Mail;

namespace SELNODEX
{
	public partial class FP:System.Windows.Forms.Form
	{
		/// <summary>
		/// Does nothing but show a message when the start is not earlier than the end, so an equal
		/// start and end is refused too. Otherwise every output (list, both trees, HTML file) is
		/// cleared and rebuilt from scratch.
		/// </summary>
		private void get2_Click(object sender, System.EventArgs e)
		{

			if(from2.Value>=to2.Value)
			{
				System.Windows.Forms.MessageBox.Show("Data initiala trebuie sa fie mai mica decat cea finala");
			}
			else
			{
				raport2.Items.Clear();
				// Declares comparers for the first six columns: date, text, text, date, text,
				// text. No sort order is set here; the one used after filling comes from the
				// second construction at the end.
				m_sortMgr2 = new ListViewSortManager( raport2, 
					new Type[]{ typeof( ListViewDateSort ), 
								  typeof( ListViewTextSort ), 
								  typeof( ListViewTextSort ),
								  typeof( ListViewDateSort ),
								  typeof( ListViewTextSort ),
								  typeof( ListViewTextSort )
							  }, 0, SortOrder.None );	

				treeList2.Items.Clear();

				treeView2.BeginUpdate();
				treeView2.Nodes.Clear();
				treeView2.EndUpdate();

				treeView18.BeginUpdate();
				treeView18.Nodes.Clear();
				treeView18.EndUpdate();

				// Holds the start value including its time of day; the loop below compares only
				// that day's midnight, so the time part does not cut off the last day.
				DateTime i = new DateTime();
				i=from2.Value;

				// File.CreateText overwrites any earlier selectie2.html under conflicte/selectii
				// in the current working directory, and it throws if that folder does not exist.
				StreamWriter z = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"selectii"+Path.DirectorySeparatorChar+"selectie2.html");	
				try
				{
					// Writes the page header with the range, car and driver filters and the table
					// headings. Every label except the "Zi" heading is passed through setpagelang
					// with index_limbaj.
					z.WriteLine("<html><head><title>"+
						setpagelang("Abaterile soferului/soferilor care au intarziat la ridicarea banilor la punctele de lucru desemnate",index_limbaj)+
						"</title></head><body bgcolor='#FFEFD5'><center><font size='3'>Raport</font><br><font size='2'>"+
						setpagelang("Abaterile soferului/soferilor care au intarziat la ridicarea banilor la punctele de lucru desemnate",index_limbaj)+
						"<br>"+
						from2.Value.ToString()+" ~ "+to2.Value.ToString()+
						"</center>&nbsp;-&nbsp;"+setpagelang("Masina",index_limbaj)+": "+car2.Text+
						"<br>&nbsp;-&nbsp;"+setpagelang("Sofer",index_limbaj)+": "+
						driver2.Text+
						"</font><br><br><table border='1'>"
						+"<tr><th>Zi</th><th>"+
						setpagelang("Masina",index_limbaj)+
						"</th><th>"+setpagelang("Sofer",index_limbaj)+
						"</th><th>"+setpagelang("Ora",index_limbaj)+
						"</th><th>"+setpagelang("Detalii",index_limbaj)+
						"</th><th>"+setpagelang("Explicatie",index_limbaj)+
						"</th></tr>"
						);
					z.Flush();


					// Example: from 3 May 14:00 to 5 May 09:00. The loop visits 3, 4 and 5 May,
					// because 5 May 00:00 is still not after the end, and it stops at 6 May. This
					// relies on DateToStringMySQL giving a date string that DateTime.Parse
					// accepts.
					for(; DateTime.Parse(DateToStringMySQL(i) + " 00:00:00")<=to2.Value; i=i.AddDays(1))
					{		
						// The path is conflicte/zile/year/month/day/temp/raport_conflicte.txt,
						// with month and day written without leading zeros by int.ToString. Days
						// that have no file are skipped silently.
						if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+i.Year.ToString()+Path.DirectorySeparatorChar+i.Month.ToString()+Path.DirectorySeparatorChar+i.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_conflicte.txt"))
						{
							StreamReader x=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+i.Year.ToString()+Path.DirectorySeparatorChar+i.Month.ToString()+Path.DirectorySeparatorChar+i.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_conflicte.txt");
							String gurr; 	
							while ((gurr=x.ReadLine())!=null)
							{ 
								String[] tander;
				
                                // The field order matches the HTML headings: 0 day, 1 car, 2
                                // driver, 3 time, 4 details, 5 explanation. A line with fewer than
                                // six fields throws when an index is read.
                                tander = gurr.Split('\t');
                                
                                // Joins the day's date with the row's time field, so on the first
                                // and last days only rows inside the exact time bounds are kept.
                                // Both bounds are inclusive.
                                if(DateTime.Parse(DateToStringMySQL(i) + " " + tander[3])>=from2.Value && DateTime.Parse(DateToStringMySQL(i) + " " + tander[3])<=to2.Value)
								{
									// "Toate" in car2 means all cars. The row's car must equal one
									// of car2's items, except the last one, which the Count-1
									// bound leaves out.
									if(car2.Text=="Toate")
									{
										// The loop does not break on a match, so a car name listed
										// twice in car2 adds the row twice.
										for(int ii=0;ii<car2.Items.Count-1;ii++)
										{
											if(tander[1]==car2.Items[ii].ToString())
											{
												// "Toti" in driver2 means any driver, so there is no
												// driver check in this branch.
												if(driver2.Text=="Toti")
												{
													// Each branch uses the same three-way test. Details
													// must contain "I7=Marfa - NU" after its first
													// character (IndexOf > 0). The explanation then
													// picks the color in this order: orange for "vizitat
													// la alta ora", green for "nu s-a produs", blue for
													// "nu a fost vizitat". The first match wins, and a
													// row matching none is dropped.
													if(tander[4].IndexOf("I7=Marfa - NU")>0 && tander[5].IndexOf("vizitat la alta ora")>=0)
													{
														z.WriteLine("<tr><td><font size='1' color='#FF6600'>"+tander[0]+"</font></td><td><font size='1' color='#FF6600'>"+tander[1]+"</font></td><td><font size='1' color='#FF6600'>"+tander[2]+"</font></td><td><font size='1' color='#FF6600'>"+tander[3]+"</font></td><td><font size='1' color='#FF6600'>"+tander[4]+"</font></td><td><font size='1' color='#FF6600'>"+tander[5]+"</font></td></tr>");
														z.Flush();
														// Adds seven cells, the last one empty; the
														// lst_masini pass after the loop fills it in.
														raport2.Items.Add(new ListViewItem(new string[]{tander[0],tander[1],tander[2],tander[3],tander[4],tander[5],""}));
													}
													else if(tander[4].IndexOf("I7=Marfa - NU")>0 && tander[5].IndexOf("nu s-a produs")>=0)
													{
														z.WriteLine("<tr><td><font size='1' color='#339966'>"+tander[0]+"</font></td><td><font size='1' color='#339966'>"+tander[1]+"</font></td><td><font size='1' color='#339966'>"+tander[2]+"</font></td><td><font size='1' color='#339966'>"+tander[3]+"</font></td><td><font size='1' color='#339966'>"+tander[4]+"</font></td><td><font size='1' color='#339966'>"+tander[5]+"</font></td></tr>");
														z.Flush();
														raport2.Items.Add(new ListViewItem(new string[]{tander[0],tander[1],tander[2],tander[3],tander[4],tander[5],""}));
													}
													else if(tander[4].IndexOf("I7=Marfa - NU")>0 && tander[5].IndexOf("nu a fost vizitat")>=0)
													{
														z.WriteLine("<tr><td><font size='1' color='#3366FF'>"+tander[0]+"</font></td><td><font size='1' color='#3366FF'>"+tander[1]+"</font></td><td><font size='1' color='#3366FF'>"+tander[2]+"</font></td><td><font size='1' color='#3366FF'>"+tander[3]+"</font></td><td><font size='1' color='#3366FF'>"+tander[4]+"</font></td><td><font size='1' color='#3366FF'>"+tander[5]+"</font></td></tr>");
														z.Flush();
														raport2.Items.Add(new ListViewItem(new string[]{tander[0],tander[1],tander[2],tander[3],tander[4],tander[5],""}));
													}
												}
												else
												{
													// Same test as above, plus an exact, case-sensitive
													// match on the driver field.
													if(tander[2]==driver2.Text && tander[4].IndexOf("I7=Marfa - NU")>0 && tander[5].IndexOf("vizitat la alta ora")>=0)
													{
														z.WriteLine("<tr><td><font size='1' color='#FF6600'>"+tander[0]+"</font></td><td><font size='1' color='#FF6600'>"+tander[1]+"</font></td><td><font size='1' color='#FF6600'>"+tander[2]+"</font></td><td><font size='1' color='#FF6600'>"+tander[3]+"</font></td><td><font size='1' color='#FF6600'>"+tander[4]+"</font></td><td><font size='1' color='#FF6600'>"+tander[5]+"</font></td></tr>");
														z.Flush();
														raport2.Items.Add(new ListViewItem(new string[]{tander[0],tander[1],tander[2],tander[3],tander[4],tander[5],""}));
													}
													else if(tander[2]==driver2.Text && tander[4].IndexOf("I7=Marfa - NU")>0 && tander[5].IndexOf("nu s-a produs")>=0)
													{
														z.WriteLine("<tr><td><font size='1' color='#339966'>"+tander[0]+"</font></td><td><font size='1' color='#339966'>"+tander[1]+"</font></td><td><font size='1' color='#339966'>"+tander[2]+"</font></td><td><font size='1' color='#339966'>"+tander[3]+"</font></td><td><font size='1' color='#339966'>"+tander[4]+"</font></td><td><font size='1' color='#339966'>"+tander[5]+"</font></td></tr>");
														z.Flush();
														raport2.Items.Add(new ListViewItem(new string[]{tander[0],tander[1],tander[2],tander[3],tander[4],tander[5],""}));
													}
													else if(tander[2]==driver2.Text && tander[4].IndexOf("I7=Marfa - NU")>0 && tander[5].IndexOf("nu a fost vizitat")>=0)
													{
														z.WriteLine("<tr><td><font size='1' color='#3366FF'>"+tander[0]+"</font></td><td><font size='1' color='#3366FF'>"+tander[1]+"</font></td><td><font size='1' color='#3366FF'>"+tander[2]+"</font></td><td><font size='1' color='#3366FF'>"+tander[3]+"</font></td><td><font size='1' color='#3366FF'>"+tander[4]+"</font></td><td><font size='1' color='#3366FF'>"+tander[5]+"</font></td></tr>");
														z.Flush();
														raport2.Items.Add(new ListViewItem(new string[]{tander[0],tander[1],tander[2],tander[3],tander[4],tander[5],""}));
													}
												}
											}
										}
									}
									else
									{
										if(driver2.Text=="Toti")
										{
											// A single chosen car must equal field 1 exactly; no
											// dash or case normalisation is applied here.
											if(tander[1]==car2.Text && tander[4].IndexOf("I7=Marfa - NU")>0 && tander[5].IndexOf("vizitat la alta ora")>=0)
											{
												z.WriteLine("<tr><td><font size='1' color='#FF6600'>"+tander[0]+"</font></td><td><font size='1' color='#FF6600'>"+tander[1]+"</font></td><td><font size='1' color='#FF6600'>"+tander[2]+"</font></td><td><font size='1' color='#FF6600'>"+tander[3]+"</font></td><td><font size='1' color='#FF6600'>"+tander[4]+"</font></td><td><font size='1' color='#FF6600'>"+tander[5]+"</font></td></tr>");
												z.Flush();
												raport2.Items.Add(new ListViewItem(new string[]{tander[0],tander[1],tander[2],tander[3],tander[4],tander[5],""}));
											}
											else if(tander[1]==car2.Text && tander[4].IndexOf("I7=Marfa - NU")>0 && tander[5].IndexOf("nu s-a produs")>=0)
											{
												z.WriteLine("<tr><td><font size='1' color='#339966'>"+tander[0]+"</font></td><td><font size='1' color='#339966'>"+tander[1]+"</font></td><td><font size='1' color='#339966'>"+tander[2]+"</font></td><td><font size='1' color='#339966'>"+tander[3]+"</font></td><td><font size='1' color='#339966'>"+tander[4]+"</font></td><td><font size='1' color='#339966'>"+tander[5]+"</font></td></tr>");
												z.Flush();
												raport2.Items.Add(new ListViewItem(new string[]{tander[0],tander[1],tander[2],tander[3],tander[4],tander[5],""}));
											}
											else if(tander[1]==car2.Text && tander[4].IndexOf("I7=Marfa - NU")>0 && tander[5].IndexOf("nu a fost vizitat")>=0)
											{
												z.WriteLine("<tr><td><font size='1' color='#3366FF'>"+tander[0]+"</font></td><td><font size='1' color='#3366FF'>"+tander[1]+"</font></td><td><font size='1' color='#3366FF'>"+tander[2]+"</font></td><td><font size='1' color='#3366FF'>"+tander[3]+"</font></td><td><font size='1' color='#3366FF'>"+tander[4]+"</font></td><td><font size='1' color='#3366FF'>"+tander[5]+"</font></td></tr>");
												z.Flush();
												raport2.Items.Add(new ListViewItem(new string[]{tander[0],tander[1],tander[2],tander[3],tander[4],tander[5],""}));
											}
										}
										else
										{
											// Both car and driver must match exactly before the
											// explanation test is applied.
											if(tander[1]==car2.Text && tander[2]==driver2.Text && tander[4].IndexOf("I7=Marfa - NU")>0 && tander[5].IndexOf("vizitat la alta ora")>=0)
											{
												z.WriteLine("<tr><td><font size='1' color='#FF6600'>"+tander[0]+"</font></td><td><font size='1' color='#FF6600'>"+tander[1]+"</font></td><td><font size='1' color='#FF6600'>"+tander[2]+"</font></td><td><font size='1' color='#FF6600'>"+tander[3]+"</font></td><td><font size='1' color='#FF6600'>"+tander[4]+"</font></td><td><font size='1' color='#FF6600'>"+tander[5]+"</font></td></tr>");
												z.Flush();
												raport2.Items.Add(new ListViewItem(new string[]{tander[0],tander[1],tander[2],tander[3],tander[4],tander[5],""}));
											}
											else if(tander[1]==car2.Text && tander[2]==driver2.Text && tander[4].IndexOf("I7=Marfa - NU")>0 && tander[5].IndexOf("nu s-a produs")>=0)
											{
												z.WriteLine("<tr><td><font size='1' color='#339966'>"+tander[0]+"</font></td><td><font size='1' color='#339966'>"+tander[1]+"</font></td><td><font size='1' color='#339966'>"+tander[2]+"</font></td><td><font size='1' color='#339966'>"+tander[3]+"</font></td><td><font size='1' color='#339966'>"+tander[4]+"</font></td><td><font size='1' color='#339966'>"+tander[5]+"</font></td></tr>");
												z.Flush();
												raport2.Items.Add(new ListViewItem(new string[]{tander[0],tander[1],tander[2],tander[3],tander[4],tander[5],""}));
											}
											else if(tander[1]==car2.Text && tander[2]==driver2.Text && tander[4].IndexOf("I7=Marfa - NU")>0 && tander[5].IndexOf("nu a fost vizitat")>=0)
											{
												z.WriteLine("<tr><td><font size='1' color='#3366FF'>"+tander[0]+"</font></td><td><font size='1' color='#3366FF'>"+tander[1]+"</font></td><td><font size='1' color='#3366FF'>"+tander[2]+"</font></td><td><font size='1' color='#3366FF'>"+tander[3]+"</font></td><td><font size='1' color='#3366FF'>"+tander[4]+"</font></td><td><font size='1' color='#3366FF'>"+tander[5]+"</font></td></tr>");
												z.Flush();
												raport2.Items.Add(new ListViewItem(new string[]{tander[0],tander[1],tander[2],tander[3],tander[4],tander[5],""}));
											}
										}
									}

								}
								
							};
							x.Close();
						}
					}
					z.WriteLine("</table></html>");
					z.Flush();
				}
				finally
				{
					// Disposing in finally closes the HTML file even when a parse or index error
					// is thrown mid-loop. The exception still propagates, so the browser, the
					// column 6 fill and both trees are not refreshed.
					if(z!=null) z.Dispose();
				}

		
				Object bbb=null;
				// The ActiveX Navigate call takes its optional arguments by reference, so one null
				// object is passed for all four.
				axWebBrowser2.Navigate(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"selectii"+Path.DirectorySeparatorChar+"selectie2.html",ref bbb,ref bbb,ref bbb,ref bbb);
		

				// Compares car names ignoring dashes and case. For example, "B-12-ABC" in column 1
				// matches "b12abc" in lst_masini column 0. The first match copies that entry's
				// second column into cell 6, and rows with no match keep an empty cell.
				for(int kka=0;kka<raport2.Items.Count;kka++)
				{
					for(int kkk=0;kkk<lst_masini.Items.Count;kkk++)
					{
						if(raport2.Items[kka].SubItems[1].Text.Replace("-","").ToLower()==lst_masini.Items[kkk].SubItems[0].Text.Replace("-","").ToLower())
						{	
							raport2.Items[kka].SubItems[6].Text=lst_masini.Items[kkk].SubItems[1].Text;
							break;
						}
					}
				}
		

				treeView2.BeginUpdate();
				// The root node shows the total number of rows in the form "ALL - N".
				treeView2.Nodes.Add(new TreeNode("ALL - "+raport2.Items.Count.ToString()));
				if(grup2.Text=="Toate")
				{
					// Adds one child per group item except the last one, each starting at " - 0".
					for(int k=0;k<grup2.Items.Count-1;k++)
					{
						treeView2.Nodes[0].Nodes.Add(new TreeNode(grup2.Items[k].ToString()+" - 0"));
					}
					for(int k=0;k<treeView2.Nodes[0].Nodes.Count;k++)
					{	
						for(int kk=0;kk<raport2.Items.Count;kk++)
						{
							// A row counts for a group when cell 6 contains the group name wrapped
							// in semicolons, so one row can count toward several groups. The
							// counter is rewritten by parsing the number after the last space and
							// adding one; for example, "Nord - 0" becomes "Nord - 1". LastIndexOf
							// keeps names that contain " - " intact.
							if(raport2.Items[kk].SubItems[6].Text.IndexOf(";"+treeView2.Nodes[0].Nodes[k].Text.Substring(0,treeView2.Nodes[0].Nodes[k].Text.LastIndexOf(" - "))+";")>=0)
							treeView2.Nodes[0].Nodes[k].Text=treeView2.Nodes[0].Nodes[k].Text.Substring(0,treeView2.Nodes[0].Nodes[k].Text.LastIndexOf(" ")+1)+(int.Parse(treeView2.Nodes[0].Nodes[k].Text.Substring(treeView2.Nodes[0].Nodes[k].Text.LastIndexOf(" ")+1))+1).ToString();
						}
					}
				}
				else
				{
					// With a single group chosen, the child just repeats the total row count and
					// does not check cell 6.
					treeView2.Nodes[0].Nodes.Add(new TreeNode(grup2.Text+" - "+raport2.Items.Count.ToString()));
				}
				treeView2.EndUpdate();
	
				
				treeView18.BeginUpdate();
				treeView18.Nodes.Add(new TreeNode("ALL - "+raport2.Items.Count.ToString()));
				// Collects distinct keys as ";a;b;". The key is the text between the second and
				// third '~' in the details cell, cut at the first '#'; for example, "x~y~Z12#q"
				// gives "Z12". Details with fewer than two '~' throw here.
				string iii=";";
				for(int j=0;j<raport2.Items.Count;j++)
				{
					if(iii.IndexOf(";"+raport2.Items[j].SubItems[4].Text.Split('~')[2].Split('#')[0]+";")<0)
					{
						iii=iii+raport2.Items[j].SubItems[4].Text.Split('~')[2].Split('#')[0]+";";
					}
				}
				// Splitting ";a;b;" gives an empty first and last element. The loop bounds 1 to
				// Length-2 skip them, so the nodes keep the order in which the keys first
				// appeared.
				string[] hhh=iii.Split(new char[1]{';'});
				for(int j=1;j<hhh.Length-1;j++)
				{
					treeView18.Nodes[0].Nodes.Add(new TreeNode(hhh[j]+" - 0"));
				}
				for(int j=0;j<treeView18.Nodes[0].Nodes.Count;j++)
				{	
					for(int jj=0;jj<raport2.Items.Count;jj++)
					{
						// Uses the same key extraction as above with an exact comparison, so every
						// row is counted under exactly one key node. The counter uses the same
						// parse-and-add-one rewrite as treeView2.
						if(raport2.Items[jj].SubItems[4].Text.Split('~')[2].Split('#')[0]==treeView18.Nodes[0].Nodes[j].Text.Substring(0,treeView18.Nodes[0].Nodes[j].Text.LastIndexOf(" - ")))
							treeView18.Nodes[0].Nodes[j].Text=treeView18.Nodes[0].Nodes[j].Text.Substring(0,treeView18.Nodes[0].Nodes[j].Text.LastIndexOf(" ")+1)+(int.Parse(treeView18.Nodes[0].Nodes[j].Text.Substring(treeView18.Nodes[0].Nodes[j].Text.LastIndexOf(" ")+1))+1).ToString();
					}
				}
				treeView18.EndUpdate();


				// Rebuilt with the same comparers, this time sorting ascending on column 0, the
				// date column.
				m_sortMgr2 = new ListViewSortManager( raport2, 
					new Type[]{ typeof( ListViewDateSort ), 
								  typeof( ListViewTextSort ), 
								  typeof( ListViewTextSort ),
								  typeof( ListViewDateSort ),
								  typeof( ListViewTextSort ),
								  typeof( ListViewTextSort )
							  }, 0, SortOrder.Ascending );	
				
	
			}
		}
	}
}
