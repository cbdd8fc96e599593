/*
 * Event handlers on a form that load groups of points from central servers, delete them, and build
 * a report matching car stops against a group's points. Loading a group saves its tab-separated
 * file under points/central_points, named after the group, and fills def_points from it. Deleting
 * asks the servers to remove the group and then deletes the local file. The report walks each day
 * from points_from to points_to and reads that day's stop file. It counts the group's points near
 * stops of checked cars, so it reads the group file saved by an earlier load.
 */
using System;
using System.Windows.Forms;
using Joaqs.UI;

namespace SELNODEX
{
	public partial class point_groups_centrale : System.Windows.Forms.Form
	{

		/// <summary>
		/// Acts on the button's own text: "SELECT" locks the combo and loads the group, and any
		/// other text unlocks, clears and resets.
		/// </summary>
		private void xpButton43_Click(object sender, System.EventArgs e)
		{
			if(xpButton43.Text=="SELECT")
			{
				def_cbx_points.Enabled=false;
				xpButton43.Text="ANOTHER";

				// Only text exactly equal to a combo item counts as a group; typed text that
				// matches none just clears def_points.
				bool esteingrup=false;
				for (int i=0;i<def_cbx_points.Items.Count;i++)
					if (def_cbx_points.Text==def_cbx_points.Items[i].ToString())
						{
							esteingrup=true;
							break;
						}

				if(esteingrup)
				{
					System.Net.WebClient webcl=new System.Net.WebClient();
					// id[0] and id[1] belong to server pb[1], and id[2] and id[3] to
					// server_selnodex; a flag of "1" picks that server, and the first flagged one
					// wins.
					string[] id=getidgrup(def_cbx_points.Text);
					if(id[1]=="1")
						webcl.DownloadFile(pb[1]+"/central/upload/grupuri/"+id[0]+".txt",System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "points" + System.IO.Path.DirectorySeparatorChar +"central_points" + System.IO.Path.DirectorySeparatorChar + def_cbx_points.Text +".txt");
					else if(id[3]=="1")
						webcl.DownloadFile(server_selnodex+"/central/upload/grupuri/"+id[2]+".txt",System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "points" + System.IO.Path.DirectorySeparatorChar +"central_points" + System.IO.Path.DirectorySeparatorChar + def_cbx_points.Text +".txt");

					// int.Parse throws on non-numeric ids; if neither flag was "1", whatever file
					// already sits at that path is read.
					if ((id[0].Length>0 && int.Parse(id[0])>0) || (id[2].Length>0 && int.Parse(id[2])>0))
					{
						System.IO.StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "points" + System.IO.Path.DirectorySeparatorChar +"central_points" + System.IO.Path.DirectorySeparatorChar + def_cbx_points.Text +".txt");
						string input;
						while ((input=sr.ReadLine())!=null)
						{
							string[] punct=input.Split('\t');
							// Each line needs at least nine tab-separated fields; rows are
							// appended without clearing def_points first.
							def_points.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {punct[0],punct[1],punct[2],punct[3],punct[4],punct[5],punct[6],punct[7],punct[8]}));
						}
						sr.Close();
					}
				}
				else
				{
					def_points.Items.Clear();
				}
			}
			else
			{
				def_cbx_points.Enabled=true;
				def_cbx_points.Text="";
				// After reset the button stays disabled.
				xpButton43.Enabled=false;
				xpButton43.Text="SELECT";
				def_points.Items.Clear();
			}
		}

		private void xpButton40_Click(object sender, System.EventArgs e)
		{
			// The combo item and def_points are removed before any server call, so the early
			// return on failure leaves them removed while the local file remains.
			if (MessageBox.Show("Vreti intr-adevar sa stergeti acest grup de puncte?","My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{

				for(int i=0;i<def_cbx_points.Items.Count;i++)
					if(def_cbx_points.Items[i].ToString()==def_cbx_points.Text)
					{
						def_cbx_points.Items.RemoveAt(i);
						def_points.Items.Clear();

						// Servers are contacted only when the local file exists; a group without a
						// file is just removed from the lists.
						if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "points" + System.IO.Path.DirectorySeparatorChar +"central_points" + System.IO.Path.DirectorySeparatorChar + def_cbx_points.Text +".txt"))
						{
							string[] id=getidgrup(def_cbx_points.Text);
							string retres="";
							if(id[1]=="1" && int.Parse(id[0])>0)
							{
								// retres gathers each server's reply, and the file is deleted if
								// any reply contains "R:DA", so one server answering that is
								// enough.
								retres="SC:"+ postPage(pb[1]+"/central/delgrup.php","idg="+id[0]);
							}
							if(id[3]=="1" && int.Parse(id[2])>0)
							{
								retres+=",SP:"+ postPage(server_selnodex+"/central/delgrup.php","idg="+id[2]);
							}

							if(retres.IndexOf("R:DA") >=0)
								System.IO.File.Delete(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "points" + System.IO.Path.DirectorySeparatorChar +"central_points" + System.IO.Path.DirectorySeparatorChar + def_cbx_points.Text +".txt");
							else
							{
								MessageBox.Show("Eroare de comunicare cu serverele centrale!");
								return;
							}
						}
					}

				// Also drops the group's name from the report's group combo.
				for(int i=0;i<points_group.Items.Count;i++)
					if(points_group.Items[i].ToString()==def_cbx_points.Text)
						points_group.Items.RemoveAt(i);
					
				def_cbx_points.Text="";
				xpButton43.Text="SELECT";
				xpButton43.Enabled=true;
				def_cbx_points.Enabled=true;
				MessageBox.Show("Grupul de puncte a fost sters");
			}
		}

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox1.Checked)
				for(int i=0;i<points_car.Items.Count;i++)
					points_car.Items[i].Checked=true;
			else
				for(int i=0;i<points_car.Items.Count;i++)
					points_car.Items[i].Checked=false;
		
		}

		private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox2.Checked)
				for(int i=0;i<senzori.Items.Count;i++)
					senzori.Items[i].Checked=true;
			else
				for(int i=0;i<senzori.Items.Count;i++)
					senzori.Items[i].Checked=false;
		}

		private void points_list_DoubleClick(object sender, System.EventArgs e)
		{
			if(points_list.SelectedItems.Count>0)
			{
				// Shows the point's first column and its visit log; entries joined with "~" are
				// shown on separate lines.
				MessageBox.Show(points_list.Items[points_list.SelectedIndices[0]].SubItems[0].Text +"\r\n\r\n"+points_list.Items[points_list.SelectedIndices[0]].SubItems[4].Text.Replace("~","\r\n"));
			}
		}		

		private void points_get_Click(object sender, System.EventArgs e)
		{
			if(points_group.Text.Length<1)
			{
				MessageBox.Show("There is no group of points selected!");
			}
			else if(points_car.CheckedItems.Count<1)
			{
				MessageBox.Show("There is no car checked!");
			}
			else if(points_from.Value > points_to.Value)
			{
				MessageBox.Show("\"From\" must be before \"To\"");
			}
			else
			{
				points_list.Items.Clear();


				// Sorting is off (SortOrder.None) while rows are filled, and it is rebuilt with
				// Ascending once the list is complete.
				rap_sortMgr1 = new ListViewSortManager(points_list, new System.Type[] {typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort), typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort)}, 0, SortOrder.None);

				DateTime d=new System.DateTime();
				d=points_from.Value;
				string nu_e="\n";

				// The date goes to text and back at midnight, so its time is dropped and every day
				// through points_to's date is visited; from the 3rd at 14:00 to the 5th at 09:00
				// gives days 3, 4 and 5.
				while (System.DateTime.Parse(parinte.DateToStringMySQL(d)+" 00:00:00")<=points_to.Value)
				{
					// Month and day folders use unpadded numbers, so March is folder "3"; days
					// without the file are added to nu_e.
					if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"conflicte"+System.IO.Path.DirectorySeparatorChar+"zile"+System.IO.Path.DirectorySeparatorChar+d.Year.ToString()+System.IO.Path.DirectorySeparatorChar+d.Month.ToString()+System.IO.Path.DirectorySeparatorChar+d.Day.ToString()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"raport_stationari.txt"))
					{
						System.IO.StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"conflicte"+System.IO.Path.DirectorySeparatorChar+"zile"+System.IO.Path.DirectorySeparatorChar+d.Year.ToString()+System.IO.Path.DirectorySeparatorChar+d.Month.ToString()+System.IO.Path.DirectorySeparatorChar+d.Day.ToString()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"raport_stationari.txt");
						string input;
						while ((input=sr.ReadLine())!=null)
						{
							string[] statie=input.Split('\t');

							// A stop qualifies only if its start (column 3) and end (column 4),
							// taken on day d, both lie inside the window.
							if(System.DateTime.Parse(parinte.DateToStringMySQL(d)+" "+statie[3]) >= points_from.Value && System.DateTime.Parse(parinte.DateToStringMySQL(d)+" "+statie[4]) <= points_to.Value )
							{
								int ii=0;
								bool sal=true;
								// Searches the checked cars for one whose name equals stop column
								// 1, ignoring dashes and case; sal ends the search at the first
								// match.
								while(ii<points_car.CheckedItems.Count && sal)
								{
									if(statie[1].Replace("-","").ToLower()==points_car.Items[points_car.CheckedIndices[ii]].SubItems[0].Text.Replace("-","").ToLower())
									{
										sal=false;
										// The group file is read again for every qualifying stop.
										System.IO.StreamReader sr2 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "points" + System.IO.Path.DirectorySeparatorChar +"central_points" + System.IO.Path.DirectorySeparatorChar + points_group.Text +".txt");
										string input2;
										while ((input2=sr2.ReadLine())!=null)
										{
											string[] punct=input2.Split('\t');

											// Converts the point's columns 3 and 4 to lat/lon
											// using column 1, then measures the distance to the
											// stop's columns 5 and 6.
											double[] pct= parinte.latlon_from_xy(double.Parse(punct[3]), double.Parse(punct[4]), punct[1]);

											double dist=parinte.dis_2p(pct[0],pct[1],double.Parse(statie[5]),double.Parse(statie[6]));

											// A point matches when the distance is within its
											// column 5 and its column 6 is at most the stop's
											// column 7.
											if(dist<=int.Parse(punct[5]) && int.Parse(punct[6])<=int.Parse(statie[7]))
											{
												bool nuexista=true;
												for (int i=0;i<points_list.Items.Count;i++)
												{
													// Rows are keyed on point columns 0 and 1; a repeat
													// adds one to the count in column 3 and appends
													// "car: stop([start...end]info)" after a "~".
													if(points_list.Items[i].SubItems[0].Text==punct[0] && points_list.Items[i].SubItems[1].Text==punct[1])
													{
														nuexista=false;
														points_list.Items[i].SubItems[3].Text=(int.Parse(points_list.Items[i].SubItems[3].Text)+1).ToString();
														points_list.Items[i].SubItems[4].Text=points_list.Items[i].SubItems[4].Text+"~"+ points_car.Items[points_car.CheckedIndices[ii]].SubItems[0].Text+": "+ statie[0] + "(["+statie[3] + "..." +statie[4]+ "]"+ statie[2]+")";

													}
												}
												if (nuexista)
												{
													points_list.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {punct[0],punct[1], punct[2] , "1", points_car.Items[points_car.CheckedIndices[ii]].SubItems[0].Text+": "+ statie[0] + "(["+statie[3] + "..." +statie[4]+ "]"+ statie[2]+")"} ));
												}
											}
										}
										sr2.Close();
									}
									ii++;
								}
							}
						}
						sr.Close();
					}
					else
						nu_e+=parinte.DateToString(d)+"\n";

					d=d.AddDays(1);
				}

				//acuma trebuie sa completez si cu cele pe care nu sunt

				System.IO.StreamReader sr3 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar +"points"+System.IO.Path.DirectorySeparatorChar +"central_points"+System.IO.Path.DirectorySeparatorChar+points_group.Text+".txt");
				string input3;
				while ((input3=sr3.ReadLine())!=null)
				{
					string[] statie=input3.Split('\t');
					bool nuexista=true;
					for (int i=0;i<points_list.Items.Count;i++)
					{
						if(points_list.Items[i].SubItems[0].Text==statie[0])
						{
							nuexista=false;
							break;
						}
					}
					if(nuexista)
					{
						points_list.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {statie[0],statie[1], statie[2] , "NEVIZITAT", "-"} ));
					}
				}
				sr3.Close();

				// <-- reinitializarea sortarii -->
				rap_sortMgr1 = new ListViewSortManager(points_list, new System.Type[] {typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort), typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort)}, 0, SortOrder.Ascending);


				// nu_e starts as "\n", so the warning appears only when the names of missing days,
				// trimmed of newlines, are longer than six characters.
				if(nu_e.Trim('\n').Length>6)
					MessageBox.Show("Nu aveti back-up-ul facut sau nu aveti generate conflictele pentru zilele:\n"+nu_e);

			}
		}
	}
}
