/*
 * Builds a report of late or missed goods deliveries when the user asks for it, for the chosen
 * date and time range, car and driver. For each day in the range it reads a tab-separated conflict
 * file from a per-day folder, if one exists, and keeps rows whose details contain "I7=Marfa - DA"
 * and whose explanation contains one of three phrases. Each kept row is written as a coloured HTML
 * table row, which the embedded browser then shows, and is also added to the raport1 list. The
 * handler then fills column 6 of each list row from lst_masini and builds two count trees from the
 * list: one by group, one by a token taken from the details column.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AxSHDocVw;
using zipuire;

namespace SELNODEX
{
	public partial class FP : System.Windows.Forms.Form
	{
		/// <summary>
		/// Upper bound of the report range; rows are kept only if their day plus time is not later
		/// than this value.
		/// </summary>
		private System.Windows.Forms.DateTimePicker to1;
		/// <summary>
		/// Car selector; the text "Toate" makes the report match against every listed car except
		/// the last item.
		/// </summary>
		private System.Windows.Forms.ComboBox car1;
		/// <summary>
		/// Driver selector; the text "Toti" turns off the driver filter, any other text must equal
		/// the driver field exactly.
		/// </summary>
		private System.Windows.Forms.ComboBox driver1;
		/// <summary>
		/// Lower bound of the report range; it must be strictly earlier than to1 or nothing is
		/// built.
		/// </summary>
		private System.Windows.Forms.DateTimePicker from1;
		/// <summary>
		/// Embedded browser that displays the generated selectie1.html file.
		/// </summary>
		private AxSHDocVw.AxWebBrowser axWebBrowser1;

		/// <summary>
		/// Report list; each item has seven columns: day, car, driver, time, details, explanation,
		/// and a last column filled from lst_masini after loading.
		/// </summary>
		private System.Windows.Forms.ListView raport1;

		/// <summary>
		/// Column sort helper for raport1; it is recreated at the start and end of each report run.
		/// </summary>
		private ListViewSortManager m_sortMgr1 = null;

		private System.Windows.Forms.TreeView treeView1;
		/// <summary>
		/// Group selector; "Toate" adds a counted node for each group item except the last, any
		/// other text adds one node with the total.
		/// </summary>
		private System.Windows.Forms.ComboBox grup1;
		private System.Windows.Forms.ListView treeList1;
		/// <summary>
		/// Tree that counts report rows by the token taken from the third '~' piece of the details
		/// column.
		/// </summary>
		private System.Windows.Forms.TreeView treeView17;

		/// <summary>
		/// Clears the previous results, then writes the HTML file and fills the list in the same
		/// pass, so both hold the same rows in the same order.
		/// </summary>
		private void get1_Click(object sender, System.EventArgs e)
		{
			int i, j;
			object oMissing;
			DateTime dt1;
			StreamReader objReader;
			StreamWriter sw;
			string s;
			string [] v;
		
			// Equal bounds are rejected too, because the check uses >=.
			if(from1.Value>=to1.Value)
			{
				MessageBox.Show("Data initiala trebuie sa fie mai mica decat cea finala");
			}
			else
			{
				raport1.Items.Clear();
				
				// Sorting is set to None while rows are added; the manager is recreated with
				// ascending order once all rows and trees are done.
				m_sortMgr1 = new ListViewSortManager(raport1, new Type[] {
																			 typeof(ListViewDateSort), 
																			 typeof(ListViewTextSort), 
																			 typeof(ListViewTextSort), 
																			 typeof(ListViewDateSort),
																			 typeof(ListViewTextSort),
																			 typeof(ListViewTextSort)
																		 } , 0 , SortOrder.None);

	
				// All three result views are emptied so a new run never mixes with an earlier one.
				treeList1.Items.Clear();
				treeView1.BeginUpdate();
				treeView1.Nodes.Clear();			
				treeView1.EndUpdate();
				treeView17.BeginUpdate();
				treeView17.Nodes.Clear();			
				treeView17.EndUpdate();
				
				// Day cursor; it starts on the day of from1 and moves forward one day per loop
				// step.
				dt1 = new DateTime();
				dt1=from1.Value;
     
				// File.CreateText replaces any earlier selectie1.html; the conflicte/selectii
				// folder must already exist, or the call throws.
				sw=File.CreateText(System.IO.Directory.GetCurrentDirectory()+ System.IO.Path.DirectorySeparatorChar +@"conflicte"+ System.IO.Path.DirectorySeparatorChar +@"selectii"+ System.IO.Path.DirectorySeparatorChar+@"selectie1.html");

				using(sw)
				{
			// Opens the page and the table; captions go through setpagelang with index_limbaj, and
			// the range, car and driver chosen are shown above the table.
			sw.WriteLine("<html><head><title>"+setpagelang("Abaterile soferului/soferilor care au intarziat la livrarea marfurilor la punctele de lucru desemnate",index_limbaj)+"</title></head><body bgcolor='#FFEFD5'><center><font size='3'>Raport</font><br><font size='2'>"+setpagelang("Abaterile soferului/soferilor care au intarziat la livrarea marfurilor la punctele de lucru desemnate",index_limbaj)+"<br>"+from1.Value.ToString()+" ~ "+to1.Value.ToString()+"</center>&nbsp;-&nbsp;"+setpagelang("Masina",index_limbaj)+": "+car1.Text+"<br>&nbsp;-&nbsp;"+setpagelang("Sofer",index_limbaj)+": "+driver1.Text+"</font><br><br><table border='1'><tr><th>Zi</th><th>"+setpagelang("Masina",index_limbaj)+"</th><th>"+setpagelang("Sofer",index_limbaj)+"</th><th>"+setpagelang("Ora",index_limbaj)+"</th><th>"+setpagelang("Detalii",index_limbaj)+"</th><th>"+setpagelang("Explicatie",index_limbaj)+"</th></tr>");
			sw.Flush();
						
			// Keeps going while midnight of the cursor's day is not later than to1, so the last
			// day is included even when to1 has a time after midnight.
			for(;DateTime.Parse(DateToStringMySQL(dt1)+" 00:00:00")<=to1.Value;dt1=dt1.AddDays(1))
			{
				// Per-day path is conflicte/zile/year/month/day/temp/raport_conflicte.txt, with
				// month and day written without leading zeros; days without the file are skipped.
				if(File.Exists(System.IO.Directory.GetCurrentDirectory()+ System.IO.Path.DirectorySeparatorChar +@"conflicte"+ System.IO.Path.DirectorySeparatorChar +@"zile"+ System.IO.Path.DirectorySeparatorChar +dt1.Year.ToString()+ System.IO.Path.DirectorySeparatorChar +dt1.Month.ToString()+ System.IO.Path.DirectorySeparatorChar +dt1.Day.ToString()+ System.IO.Path.DirectorySeparatorChar +@"temp"+ System.IO.Path.DirectorySeparatorChar +"raport_conflicte.txt"))
				{	
					objReader = File.OpenText(System.IO.Directory.GetCurrentDirectory()+ System.IO.Path.DirectorySeparatorChar +@"conflicte"+ System.IO.Path.DirectorySeparatorChar +@"zile"+ System.IO.Path.DirectorySeparatorChar+dt1.Year.ToString()+ System.IO.Path.DirectorySeparatorChar +dt1.Month.ToString()+ System.IO.Path.DirectorySeparatorChar +dt1.Day.ToString()+ System.IO.Path.DirectorySeparatorChar+@"temp"+ System.IO.Path.DirectorySeparatorChar+ "raport_conflicte.txt");
					
					while ((s = objReader.ReadLine ()) != null) 
					{
						// Fields: 0 day, 1 car, 2 driver, 3 time, 4 details, 5 explanation; a line
						// with fewer than six fields throws when a missing index is read.
						v=s.Split('\t');
						// Joining the day with the time field gives a full timestamp, so on the
						// first and last day only rows inside the chosen hours pass.
						if(DateTime.Parse(DateToStringMySQL(dt1)+" "+v[3])>=from1.Value && DateTime.Parse(DateToStringMySQL(dt1)+" "+v[3])<= to1.Value)
						{
							if(car1.Text=="Toate")
							{
								// With "Toate", a row is kept once for each car item (last one
								// excluded) whose text equals its car field.
								for(i=0;i<car1.Items.Count-1;i++)
								{
									if(v[1]==car1.Items[i].ToString()) // am gasit masina cautata
									{
										if(driver1.Text=="Toti")
										{
											// IndexOf must be greater than zero, so the marker
											// cannot open the field; the first phrase found wins,
											// and each phrase has its own colour: orange for
											// "vizitat la alta ora", green for "nu s-a produs",
											// blue for "nu a fost vizitat".
											if(v[4].IndexOf("I7=Marfa - DA")>0 && v[5].IndexOf("vizitat la alta ora")>=0)
											{
												sw.WriteLine("<tr><td><font size='1' color='#FF6600'>"+v[0]+"</font></td><td><font size='1' color='#FF6600'>"+v[1]+"</font></td><td><font size='1' color='#FF6600'>"+v[2]+"</font></td><td><font size='1' color='#FF6600'>"+v[3]+"</font></td><td><font size='1' color='#FF6600'>"+v[4]+"</font></td><td><font size='1' color='#FF6600'>"+v[5]+"</font></td></tr>");

												sw.Flush();

												// The seventh column starts empty and is filled
												// after the file is closed, by the lst_masini
												// lookup.
												raport1.Items.Add(new ListViewItem(new string[] {v[0],v[1],v[2],v[3],v[4],v[5],""}));
											}
											else
												if(v[4].IndexOf("I7=Marfa - DA")>0 && v[5].IndexOf("nu s-a produs")>=0)
												{
													sw.WriteLine("<tr><td><font size='1' color='#339966'>"+v[0]+"</font></td><td><font size='1' color='#339966'>"+v[1]+"</font></td><td><font size='1' color='#339966'>"+v[2]+"</font></td><td><font size='1' color='#339966'>"+v[3]+"</font></td><td><font size='1' color='#339966'>"+v[4]+"</font></td><td><font size='1' color='#339966'>"+v[5]+"</font></td></tr>");

													sw.Flush();

													raport1.Items.Add(new ListViewItem(new string[] {v[0],v[1],v[2],v[3],v[4],v[5],""}));
												}
												else
													if(v[4].IndexOf("I7=Marfa - DA")>0 && v[5].IndexOf("nu a fost vizitat")>=0)
													{
														sw.WriteLine("<tr><td><font size='1' color='#3366FF'>"+v[0]+"</font></td><td><font size='1' color='#3366FF'>"+v[1]+"</font></td><td><font size='1' color='#3366FF'>"+v[2]+"</font></td><td><font size='1' color='#3366FF'>"+v[3]+"</font></td><td><font size='1' color='#3366FF'>"+v[4]+"</font></td><td><font size='1' color='#3366FF'>"+v[5]+"</font></td></tr>");

														sw.Flush();

														raport1.Items.Add(new ListViewItem(new string[] {v[0],v[1],v[2],v[3],v[4],v[5],""}));
													}
										}	
										else
										{
											// Same three phrase checks and colours as above, with
											// the added rule that the driver field equals the
											// selected driver.
											if(v[2]==driver1.Text && v[4].IndexOf("I7=Marfa - DA")>0 && v[5].IndexOf("vizitat la alta ora")>=0)
											{
												sw.WriteLine("<tr><td><font size='1' color='#FF6600'>"+v[0]+"</font></td><td><font size='1' color='#FF6600'>"+v[1]+"</font></td><td><font size='1' color='#FF6600'>"+v[2]+"</font></td><td><font size='1' color='#FF6600'>"+v[3]+"</font></td><td><font size='1' color='#FF6600'>"+v[4]+"</font></td><td><font size='1' color='#FF6600'>"+v[5]+"</font></td></tr>");

												sw.Flush();

												raport1.Items.Add(new ListViewItem(new string[] {v[0],v[1],v[2],v[3],v[4],v[5],""}));
											}
											else
												if(v[2]==driver1.Text && v[4].IndexOf("I7=Marfa - DA")>0 && v[5].IndexOf("nu s-a produs")>=0)
												{
													sw.WriteLine("<tr><td><font size='1' color='#339966'>"+v[0]+"</font></td><td><font size='1' color='#339966'>"+v[1]+"</font></td><td><font size='1' color='#339966'>"+v[2]+"</font></td><td><font size='1' color='#339966'>"+v[3]+"</font></td><td><font size='1' color='#339966'>"+v[4]+"</font></td><td><font size='1' color='#339966'>"+v[5]+"</font></td></tr>");

													sw.Flush();

													raport1.Items.Add(new ListViewItem(new string[] {v[0],v[1],v[2],v[3],v[4],v[5],""}));
												}
												else
													if(v[2]==driver1.Text && v[4].IndexOf("I7=Marfa - DA")>0 && v[5].IndexOf("nu a fost vizitat")>=0)
													{
														sw.WriteLine("<tr><td><font size='1' color='#3366FF'>"+v[0]+"</font></td><td><font size='1' color='#3366FF'>"+v[1]+"</font></td><td><font size='1' color='#3366FF'>"+v[2]+"</font></td><td><font size='1' color='#3366FF'>"+v[3]+"</font></td><td><font size='1' color='#3366FF'>"+v[4]+"</font></td><td><font size='1' color='#3366FF'>"+v[5]+"</font></td></tr>");

														sw.Flush();

														raport1.Items.Add(new ListViewItem(new string[] {v[0],v[1],v[2],v[3],v[4],v[5],""}));
													}
										}	
									}
								}				
							}
							else
							{
								// A single car is chosen: the car field must equal car1.Text, with
								// no check against the car list.
								if(driver1.Text=="Toti")
								{
									if(v[1]==car1.Text && v[4].IndexOf("I7=Marfa - DA")>0 && v[5].IndexOf("vizitat la alta ora")>=0)
									{
										sw.WriteLine("<tr><td><font size='1' color='#FF6600'>"+v[0]+"</font></td><td><font size='1' color='#FF6600'>"+v[1]+"</font></td><td><font size='1' color='#FF6600'>"+v[2]+"</font></td><td><font size='1' color='#FF6600'>"+v[3]+"</font></td><td><font size='1' color='#FF6600'>"+v[4]+"</font></td><td><font size='1' color='#FF6600'>"+v[5]+"</font></td></tr>");

										sw.Flush();

										raport1.Items.Add(new ListViewItem(new string[] {v[0],v[1],v[2],v[3],v[4],v[5],""}));
									}
									else
										if(v[1]==car1.Text && v[4].IndexOf("I7=Marfa - DA")>0 && v[5].IndexOf("nu s-a produs")>=0)
										{
											sw.WriteLine("<tr><td><font size='1' color='#339966'>"+v[0]+"</font></td><td><font size='1' color='#339966'>"+v[1]+"</font></td><td><font size='1' color='#339966'>"+v[2]+"</font></td><td><font size='1' color='#339966'>"+v[3]+"</font></td><td><font size='1' color='#339966'>"+v[4]+"</font></td><td><font size='1' color='#339966'>"+v[5]+"</font></td></tr>");

											sw.Flush();

											raport1.Items.Add(new ListViewItem(new string[] {v[0],v[1],v[2],v[3],v[4],v[5],""}));
										}
										else
											if(v[1]==car1.Text && v[4].IndexOf("I7=Marfa - DA")>0 && v[5].IndexOf("nu a fost vizitat")>=0)
											{
												sw.WriteLine("<tr><td><font size='1' color='#3366FF'>"+v[0]+"</font></td><td><font size='1' color='#3366FF'>"+v[1]+"</font></td><td><font size='1' color='#3366FF'>"+v[2]+"</font></td><td><font size='1' color='#3366FF'>"+v[3]+"</font></td><td><font size='1' color='#3366FF'>"+v[4]+"</font></td><td><font size='1' color='#3366FF'>"+v[5]+"</font></td></tr>");

												sw.Flush();

												raport1.Items.Add(new ListViewItem(new string[] {v[0],v[1],v[2],v[3],v[4],v[5],""}));
											}
								}
								else
								{
									// Car and driver are both fixed, so both fields must match
									// exactly before the phrase checks.
									if(v[1]==car1.Text && v[2]==driver1.Text && v[4].IndexOf("I7=Marfa - DA")>0 && v[5].IndexOf("vizitat la alta ora")>=0)
									{
										sw.WriteLine("<tr><td><font size='1' color='#FF6600'>"+v[0]+"</font></td><td><font size='1' color='#FF6600'>"+v[1]+"</font></td><td><font size='1' color='#FF6600'>"+v[2]+"</font></td><td><font size='1' color='#FF6600'>"+v[3]+"</font></td><td><font size='1' color='#FF6600'>"+v[4]+"</font></td><td><font size='1' color='#FF6600'>"+v[5]+"</font></td></tr>");

										sw.Flush();

										raport1.Items.Add(new ListViewItem(new string[] {v[0],v[1],v[2],v[3],v[4],v[5],""}));
									}
									else
										if(v[1]==car1.Text && v[2]==driver1.Text && v[4].IndexOf("I7=Marfa - DA")>0 && v[5].IndexOf("nu s-a produs")>=0)
										{
											sw.WriteLine("<tr><td><font size='1' color='#339966'>"+v[0]+"</font></td><td><font size='1' color='#339966'>"+v[1]+"</font></td><td><font size='1' color='#339966'>"+v[2]+"</font></td><td><font size='1' color='#339966'>"+v[3]+"</font></td><td><font size='1' color='#339966'>"+v[4]+"</font></td><td><font size='1' color='#339966'>"+v[5]+"</font></td></tr>");

											sw.Flush();

											raport1.Items.Add(new ListViewItem(new string[] {v[0],v[1],v[2],v[3],v[4],v[5],""}));
										}
										else
											if(v[1]==car1.Text && v[2]==driver1.Text && v[4].IndexOf("I7=Marfa - DA")>0 && v[5].IndexOf("nu a fost vizitat")>=0)
											{
												sw.WriteLine("<tr><td><font size='1' color='#3366FF'>"+v[0]+"</font></td><td><font size='1' color='#3366FF'>"+v[1]+"</font></td><td><font size='1' color='#3366FF'>"+v[2]+"</font></td><td><font size='1' color='#3366FF'>"+v[3]+"</font></td><td><font size='1' color='#3366FF'>"+v[4]+"</font></td><td><font size='1' color='#3366FF'>"+v[5]+"</font></td></tr>");

												sw.Flush();

												raport1.Items.Add(new ListViewItem(new string[] {v[0],v[1],v[2],v[3],v[4],v[5],""}));
											}
								}
							}	
						}
					}

					// Each day's reader is closed before the next day's file is opened.
					objReader.Close();
				}
			}

			// Closes the table and page; leaving the using block then closes the writer, so the
			// browser below gets a complete file.
			sw.WriteLine("</table></html>");
			sw.Flush();
				}

			// Navigate takes its optional arguments by reference, so a null object is passed for
			// each.
			oMissing=null;
			axWebBrowser1.Navigate(System.IO.Directory.GetCurrentDirectory()+ System.IO.Path.DirectorySeparatorChar +@"conflicte"+System.IO.Path.DirectorySeparatorChar +@"selectii"+ System.IO.Path.DirectorySeparatorChar +@"selectie1.html",ref oMissing,ref oMissing,ref oMissing,ref oMissing);

			// Matches each row's car against column 0 of lst_masini, ignoring dashes and case, so
			// "AB-12-XYZ" matches "ab12xyz"; the first match's column 1 is copied in, and rows
			// with no match keep an empty value.
			for(i=0;i<raport1.Items.Count;i++)
			{
				for(j=0;j<lst_masini.Items.Count;j++)
				{
					if((raport1.Items[i].SubItems[1].Text.Replace("-","")).ToLower()==(lst_masini.Items[j].SubItems[0].Text.Replace("-","")).ToLower())
					{
						raport1.Items[i].SubItems[6].Text=lst_masini.Items[j].SubItems[1].Text;
						break;
					}
				}
			}

			////////////////////////////////////////////////////////////////////////

			treeView1.BeginUpdate();
			// Root node label shows the total number of rows in the report.
			treeView1.Nodes.Add(new TreeNode("ALL - "+raport1.Items.Count));

			if(grup1.Text=="Toate")
			{
				// Each group node starts at " - 0" and is counted up below.
				for(i=0;i<grup1.Items.Count-1;i++)
				{									
					treeView1.Nodes[0].Nodes.Add(new TreeNode(grup1.Items[i].ToString()+" - "+0));					
				}

				for(i=0;i<treeView1.Nodes[0].Nodes.Count;i++)
				{						
					for(j=0;j<raport1.Items.Count;j++)
					{
						
						// Searching for ";group;" in column 6 keeps a group from matching inside a
						// longer name. The count is the number after the last space: "North - 2"
						// becomes "North - 3".
						if(raport1.Items[j].SubItems[6].Text.IndexOf(";"+treeView1.Nodes[0].Nodes[i].Text.Substring(0 , treeView1.Nodes[0].Nodes[i].Text.LastIndexOf(" - "))+";")>=0)
							treeView1.Nodes[0].Nodes[i].Text=treeView1.Nodes[0].Nodes[i].Text.Substring(0,treeView1.Nodes[0].Nodes[i].Text.LastIndexOf(" ")+1)+(int.Parse(treeView1.Nodes[0].Nodes[i].Text.Substring(treeView1.Nodes[0].Nodes[i].Text.LastIndexOf(" ")+1))+1).ToString();
					}							
				}
			}
			else
			{								
				// With a single group chosen, its node gets the full row count and column 6 is not
				// checked.
				treeView1.Nodes[0].Nodes.Add(new TreeNode(grup1.Text+" - "+raport1.Items.Count));				
			}
						
			treeView1.EndUpdate();

			////////////////////////////////////////////////////////////////////////

			treeView17.BeginUpdate();
			// Second tree: root with the total, then one child for each distinct token.
			treeView17.Nodes.Add(new TreeNode("ALL - "+raport1.Items.Count));

			string t;

			t=";";

			// Collects distinct tokens into a ';'-delimited list that starts with ';', so each
			// check can look for ";token;".
			for(j=0;j<raport1.Items.Count;j++)
			{
				// Token is the third '~' piece of the details column, cut at the first '#':
				// "a~b~C1#x" gives "C1"; details with fewer than three pieces throw here.
				if(t.IndexOf(";"+raport1.Items[j].SubItems[4].Text.Split('~')[2].Split('#')[0]+";")<0)
					t=t+raport1.Items[j].SubItems[4].Text.Split('~')[2].Split('#')[0]+";";
			}
			
			string []p;

			// With t = ";C1;C2;", the split gives "", "C1", "C2", "", so the loop below skips the
			// first and last empty entries.
			p=t.Split(';');

			for(i=1;i<p.Length-1;i++)
			{
				treeView17.Nodes[0].Nodes.Add(new TreeNode(p[i]+" - "+0));
			}

			for(i=0;i<treeView17.Nodes[0].Nodes.Count;i++)
			{
				for(j=0;j<raport1.Items.Count;j++)
				{
					// Exact token equality here, unlike the substring test for groups; the counter
					// goes up in the same way as in treeView1.
					if(raport1.Items[j].SubItems[4].Text.Split('~')[2].Split('#')[0]==treeView17.Nodes[0].Nodes[i].Text.Substring(0 , treeView17.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")))
					{
						treeView17.Nodes[0].Nodes[i].Text=treeView17.Nodes[0].Nodes[i].Text.Substring(0,treeView17.Nodes[0].Nodes[i].Text.LastIndexOf(" ")+1)+(int.Parse(treeView17.Nodes[0].Nodes[i].Text.Substring(treeView17.Nodes[0].Nodes[i].Text.LastIndexOf(" ")+1))+1).ToString();
						
					}
				}
			}
			
			// With both trees built, the sort manager is recreated with ascending order on the day
			// column, so the user can sort the list again.
			treeView17.EndUpdate();

			////////////////////////////////////////////////////////////////////////

			m_sortMgr1 = new ListViewSortManager(raport1, new Type[] {
																			 typeof(ListViewDateSort), 
																			 typeof(ListViewTextSort), 
																			 typeof(ListViewTextSort), 
																			 typeof(ListViewDateSort),
																			 typeof(ListViewTextSort),
																			 typeof(ListViewTextSort)
																		 } , 0 , SortOrder.Ascending);

		}		
		}
	}
}
