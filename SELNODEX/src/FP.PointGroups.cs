/*
 * Point groups and point templates are managed here as tab-separated text files, one point per
 * line with nine columns, and a report is built of which points the checked cars stopped near over
 * a date range. Groups live under the "points" folder and templates under "sabloane/points", both
 * under the current directory. Saving, loading and deleting keep the combo boxes, the points_group
 * selector and the list views in step with those files. The xpButton43 caption acts as the mode
 * flag for the group editor: "SELECT" means no group is locked in, "ANOTHER" means one is. The
 * report reads per-day stop files and matches each stop against every point of the chosen group by
 * distance.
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
		private void xpButton33_Click(object sender, System.EventArgs e)
		{
			// The template combo is disabled once a template has been chosen, so an enabled combo
			// means nothing is selected yet and nothing is written.
			if(temp_cbx_point.Enabled)
			{
				MessageBox.Show("Nu ati ales nici un sablon");
			}
			else
			{
				// File.CreateText overwrites any existing template of the same name, so saving
				// replaces the whole file with the current rows of temp_point.
				StreamWriter sw = File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"sabloane"+System.IO.Path.DirectorySeparatorChar+"points"+System.IO.Path.DirectorySeparatorChar+temp_cbx_point.Text+".txt");
				try
				{
					for(int i=0;i<temp_point.Items.Count;i++)
					{
						// All nine subitems are joined by tabs, the same layout that the group
						// loader and the report later split on '\t'.
						sw.WriteLine(temp_point.Items[i].SubItems[0].Text+"\t"+temp_point.Items[i].SubItems[1].Text+"\t"+temp_point.Items[i].SubItems[2].Text+"\t"+temp_point.Items[i].SubItems[3].Text+"\t"+temp_point.Items[i].SubItems[4].Text+"\t"+temp_point.Items[i].SubItems[5].Text+"\t"+temp_point.Items[i].SubItems[6].Text+"\t"+temp_point.Items[i].SubItems[7].Text+"\t"+temp_point.Items[i].SubItems[8].Text);
						sw.Flush();
					}
				}
				finally
				{
					if (sw != null)
						((IDisposable)sw).Dispose();
				}
				// The name is added to the combo only when no existing entry matches it exactly,
				// so saving an existing template twice does not duplicate it.
				bool s=true;
				for(int i=0;i<temp_cbx_point.Items.Count;i++)
				{
					if(temp_cbx_point.Text==temp_cbx_point.Items[i].ToString())
					{
						s=false;
						break;
					}
				}
				if(s)
				{
					temp_cbx_point.Items.Add(temp_cbx_point.Text);
				}
				MessageBox.Show("Sablonul a fost salvat");
			}
		}

		private void xpButton36_Click(object sender, System.EventArgs e)
		{
			for(int i=0;i<allpoints.Items.Count;i++)
				allpoints.Items[i].Checked=true;

		}

		private void xpButton37_Click(object sender, System.EventArgs e)
		{
			for(int i=0;i<allpoints.Items.Count;i++)
				allpoints.Items[i].Checked=false;

		}




		/// <summary>
		/// Each checked row of allpoints is copied into def_points unless def_points already holds
		/// a row with the same first and second columns.
		/// </summary>
		private void xpButton38_Click(object sender, System.EventArgs e)
		{
			for(int i=0;i<allpoints.Items.Count;i++)
				if(allpoints.Items[i].Checked)
				{
					bool a=true;
					for(int j=0;j<def_points.Items.Count;j++)
					{
						// A row counts as a duplicate only when both column 0 and column 1 match;
						// rows that share a name but differ in column 1 are both kept.
						if(allpoints.Items[i].SubItems[0].Text==def_points.Items[j].SubItems[0].Text && allpoints.Items[i].SubItems[1].Text==def_points.Items[j].SubItems[1].Text)
						{
							a=false;
							break;
						}
					}
					if(a)
						def_points.Items.Add(new ListViewItem(new string[]{allpoints.Items[i].SubItems[0].Text,allpoints.Items[i].SubItems[1].Text,allpoints.Items[i].SubItems[2].Text,allpoints.Items[i].SubItems[3].Text,allpoints.Items[i].SubItems[4].Text,allpoints.Items[i].SubItems[5].Text,allpoints.Items[i].SubItems[6].Text,allpoints.Items[i].SubItems[7].Text,allpoints.Items[i].SubItems[8].Text}));
				}

		}

		/// <summary>
		/// Every row of temp_point is copied into def_points, with the same column 0 and column 1
		/// duplicate check used for allpoints.
		/// </summary>
		private void xpButton39_Click(object sender, System.EventArgs e)
		{
			for(int i=0;i<temp_point.Items.Count;i++)
			{
				bool a=true;
				for(int j=0;j<def_points.Items.Count;j++)
				{
					if(temp_point.Items[i].SubItems[0].Text==def_points.Items[j].SubItems[0].Text && temp_point.Items[i].SubItems[1].Text==def_points.Items[j].SubItems[1].Text)
					{
						a=false;
						break;
					}
				}
				if(a)
					def_points.Items.Add(new ListViewItem(new string[]{temp_point.Items[i].SubItems[0].Text,temp_point.Items[i].SubItems[1].Text,temp_point.Items[i].SubItems[2].Text,temp_point.Items[i].SubItems[3].Text,temp_point.Items[i].SubItems[4].Text,temp_point.Items[i].SubItems[5].Text,temp_point.Items[i].SubItems[6].Text,temp_point.Items[i].SubItems[7].Text,temp_point.Items[i].SubItems[8].Text}));
			}

		}

		private void xpButton42_Click(object sender, System.EventArgs e)
		{
			// The loop walks backwards so that RemoveAt does not shift the rows that are still to
			// be checked.
			for(int i=def_points.Items.Count-1;i>=0;i--)
				if(def_points.Items[i].Checked)
					def_points.Items.RemoveAt(i);

			
		}

		private void def_cbx_points_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.xpButton43.Text="SELECT";
			// SELECT is enabled only while the combo holds text, both after a list pick and after
			// typing.
			this.xpButton43.Enabled=this.def_cbx_points.Text.Length>0;
		}

		private void def_cbx_points_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.xpButton43.Text="SELECT";
			this.xpButton43.Enabled=this.def_cbx_points.Text.Length>0;
		}







		private void xpButton43_Click(object sender, System.EventArgs e)
		{
			// While the caption is "SELECT", the chosen name is locked in and the caption turns to
			// "ANOTHER"; pressing again unlocks the combo and clears the list.
			if(xpButton43.Text=="SELECT")
			{
				this.def_cbx_points.Enabled=false;
				this.xpButton43.Text="ANOTHER";
				bool a=false;
				for(int i=0;i<def_cbx_points.Items.Count;i++)
				{
					if(def_cbx_points.Text==def_cbx_points.Items[i].ToString())
					{
						a=true;
						break;
					}
				}
				// A name already in the combo is loaded from its file, and its rows are appended
				// to def_points; a new name starts with an empty list so a fresh group can be
				// built and saved.
				if(a)
				{
					StreamReader sr = File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"points"+System.IO.Path.DirectorySeparatorChar+def_cbx_points.Text+".txt");
					string input=null;
					while ((input=sr.ReadLine())!=null)
					{
						string[] arr = input.Split('\t');
						// Each line must split into at least nine tab-separated fields, or the
						// index into arr throws.
						def_points.Items.Add(new ListViewItem(new string[] {arr[0],arr[1],arr[2],arr[3],arr[4],arr[5],arr[6],arr[7],arr[8]}));
					}
					sr.Close();
				}
				else
				{
					def_points.Items.Clear();
				}
			}
			else
			{
				this.def_cbx_points.Enabled=true;
				this.def_cbx_points.Text="";
				this.xpButton43.Enabled=false;
				this.xpButton43.Text="SELECT";
				// Clearing def_points here keeps rows of the previous group from leaking into the
				// next one.
				def_points.Items.Clear();

			}
		}







		private void xpButton41_Click(object sender, System.EventArgs e)
		{
			// An enabled group combo means no group has been locked in with SELECT, so there is no
			// name to save under.
			if(def_cbx_points.Enabled)
			{
				MessageBox.Show("Nu ati ales nici un grup pentru a fi salvat");
			}
			else
			{
				// The group file is rewritten in full from def_points, in the same nine-column
				// layout that xpButton43_Click reads back.
				StreamWriter sw = File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"points"+System.IO.Path.DirectorySeparatorChar+def_cbx_points.Text+".txt");
				try
				{
					for(int i=0;i<def_points.Items.Count;i++)
					{
						sw.WriteLine(def_points.Items[i].SubItems[0].Text+"\t"+def_points.Items[i].SubItems[1].Text+"\t"+def_points.Items[i].SubItems[2].Text+"\t"+def_points.Items[i].SubItems[3].Text+"\t"+def_points.Items[i].SubItems[4].Text+"\t"+def_points.Items[i].SubItems[5].Text+"\t"+def_points.Items[i].SubItems[6].Text+"\t"+def_points.Items[i].SubItems[7].Text+"\t"+def_points.Items[i].SubItems[8].Text);
						sw.Flush();
					}
				}
				finally
				{
					if (sw != null)
						((IDisposable)sw).Dispose();
				}
				bool s=true;
				for(int i=0;i<def_cbx_points.Items.Count;i++)
				{
					if(def_cbx_points.Text==def_cbx_points.Items[i].ToString())
					{
						s=false;
						break;
					}
				}
				if(s)
				{
					def_cbx_points.Items.Add(def_cbx_points.Text);
					// A new group name is also added to points_group, so it becomes available to
					// the report right after it is saved.
					points_group.Items.Add(def_cbx_points.Text);
				}
				MessageBox.Show("Grupul a fost salvat");

			}
		}

		private void xpButton40_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show("Vreti intr-adevar sa stergeti acest grup de puncte?","My Application",MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.Yes)
			{
				// The name is captured before the combo text is cleared at the end, because the
				// points_group cleanup below needs it.
				string grup=def_cbx_points.Text;
				for(int i=0;i<def_cbx_points.Items.Count;i++)
					if(def_cbx_points.Items[i].ToString()==def_cbx_points.Text)
					{
						// The group's file is deleted only if it exists; the combo entry and the
						// list are cleared either way.
						if(File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"points"+System.IO.Path.DirectorySeparatorChar+def_cbx_points.Text+".txt"))
						{
							File.Delete(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"points"+System.IO.Path.DirectorySeparatorChar+def_cbx_points.Text+".txt");
						}	
						
						def_cbx_points.Items.RemoveAt(i);
						def_points.Items.Clear();


					}
		
				for(int i=0;i<points_group.Items.Count;i++)
					if(points_group.Items[i].ToString()==grup)
						points_group.Items.RemoveAt(i);

				// The editor is reset to its unlocked state, with SELECT enabled.
				def_cbx_points.Text="";
				xpButton43.Text="SELECT";
				xpButton43.Enabled=true;
				def_cbx_points.Enabled=true;
		
				
		
				MessageBox.Show("Grupul de puncte a fost sters");

			}
		}

		private void xpButton35_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show("Vreti intr-adevar sa stergeti acest sablon?","My Application",MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.Yes)
			{
				// Templates are deleted from the "sabloane/points" folder, which is separate from
				// the group folder.
				string sablon=temp_cbx_point.Text;
				for(int i=0;i<temp_cbx_point.Items.Count;i++)
					if(temp_cbx_point.Items[i].ToString()==temp_cbx_point.Text)
					{
						temp_cbx_point.Items.RemoveAt(i);
						temp_point.Items.Clear();
						if(File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"sabloane"+System.IO.Path.DirectorySeparatorChar+"points"+System.IO.Path.DirectorySeparatorChar+sablon+".txt"))
						{
							File.Delete(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"sabloane"+System.IO.Path.DirectorySeparatorChar+"points"+System.IO.Path.DirectorySeparatorChar+sablon+".txt");
						}	
						temp_cbx_point.Text="";
						// The sel button is put back to its "SEL" caption and the template combo
						// is unlocked.
						sel.Text="SEL";
						sel.Enabled=true;
						temp_cbx_point.Enabled=true;


					}
		
				MessageBox.Show("Sablonul a fost sters");

			}
		}

		/// <summary>
		/// A report runs only after three checks: a group must be chosen, at least one car must be
		/// checked, and the start must not be after the end.
		/// </summary>
		private void points_get_Click(object sender, System.EventArgs e)
		{
			if(points_group.Text.Length<1)
			{
				MessageBox.Show("There is no group of points selected!");
			}
			else
			{

				if(points_car.CheckedItems.Count<1)
				{
					MessageBox.Show("There is no car checked!");
				}
				else
				{

					if(points_from.Value>points_to.Value)
					{
						MessageBox.Show("\"From\" must be before \"To\"");
					}
					else
					{
						points_list.Items.Clear();
						// The sort manager is created first with no sort order, so rows are not
						// reordered while the loop below is still updating them by index.
						this.rap_sortMgr1 = new ListViewSortManager(points_list, new System.Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort)}, 0, SortOrder.None);
						DateTime start_day = new DateTime();
						start_day=points_from.Value;
						string msg="\n";
						// Days are visited one at a time, from points_from up to the last day
						// whose midnight is not after points_to. The midnight is built from the
						// DateToStringMySQL text with " 00:00:00" appended.
						while (DateTime.Parse(DateToStringMySQL(start_day)+" 00:00:00")<= points_to.Value)
						{
						
						
						
							// Each day's stop records are read from
							// conflicte/zile/year/month/day/temp/raport_stationari.txt; a day with
							// no file is added to msg instead.
							if(File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"conflicte"+System.IO.Path.DirectorySeparatorChar+"zile"+System.IO.Path.DirectorySeparatorChar+start_day.Year+System.IO.Path.DirectorySeparatorChar+start_day.Month+System.IO.Path.DirectorySeparatorChar+start_day.Day+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"raport_stationari.txt"))
							{
								StreamReader sr = File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"conflicte"+System.IO.Path.DirectorySeparatorChar+"zile"+System.IO.Path.DirectorySeparatorChar+start_day.Year+System.IO.Path.DirectorySeparatorChar+start_day.Month+System.IO.Path.DirectorySeparatorChar+start_day.Day+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"raport_stationari.txt");
								string input=null;
								while ((input=sr.ReadLine())!=null)
								{
									string[] arr = input.Split('\t');
									// A stop is used only when its start time (column 3) and end
									// time (column 4), each placed on the current day, fall wholly
									// inside the chosen interval.
									if(DateTime.Parse(DateToStringMySQL(start_day)+" "+arr[3])>=points_from.Value && DateTime.Parse(DateToStringMySQL(start_day)+" "+arr[4])<=points_to.Value) //cand intra intervalul de timp ales
									{
										int index=0;
										bool gasit=true;
										// The stop's vehicle id in column 1 is compared with each
										// checked car, ignoring hyphens and case; the first match
										// ends the search through gasit.
										while(index<points_car.CheckedItems.Count && gasit)
										{
											if(arr[1].Replace("-","").ToLower()==points_car.Items[points_car.CheckedIndices[index]].SubItems[0].Text.Replace("-","").ToLower())
											{
												gasit=false;
												// The group file is read again for every matching
												// stop, and each of its points is tested against
												// that stop's position.
												StreamReader sr2 = File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"points"+System.IO.Path.DirectorySeparatorChar+points_group.Text+".txt");
												string input2=null;
												while ((input2=sr2.ReadLine())!=null)
												{
													string[] arr2 = input2.Split('\t');
													double[] tp=latlon_from_xy(Double.Parse(arr2[3]),Double.Parse(arr2[4]),arr2[1]); // xy to latlon
													double dif=dis_2p(tp[0],tp[1],Double.Parse(arr[5]),Double.Parse(arr[6])); //dif in metri
													// A point counts as visited when the distance is
													// within the limit in point column 5 and point
													// column 6 is no greater than stop column 7.
													if(dif <= int.Parse(arr2[5]) && int.Parse(arr2[6])<= int.Parse(arr[7]))
													{
														bool gasit2=true;
														for(int i=0;i<points_list.Items.Count;i++)
														{
															// Visited points are keyed by columns 0 and 1. A
															// repeat visit raises the count in column 3, for
															// example from "2" to "3", and appends the visit to
															// column 4 after a "~" separator.
															if(points_list.Items[i].SubItems[0].Text ==arr2[0] && points_list.Items[i].SubItems[1].Text==arr2[1])
															{
																gasit2=false;
																points_list.Items[i].SubItems[3].Text=(Int32.Parse(points_list.Items[i].SubItems[3].Text)+1).ToString();
																points_list.Items[i].SubItems[4].Text=points_list.Items[i].SubItems[4].Text+"~"+points_car.Items[points_car.CheckedIndices[index]].SubItems[0].Text+": "+arr[0]+"(["+arr[3]+"..."+arr[4]+"]"+arr[2]+")";
															}


														}
														if(gasit2)
														{
															// A first visit adds a row with a count of "1" and a
															// visit text holding the car id, stop columns 0 and
															// 2, and the time span.
															points_list.Items.Add(new ListViewItem(new string[]{arr2[0],arr2[1],arr2[2],"1",points_car.Items[points_car.CheckedIndices[index]].SubItems[0].Text+": "+arr[0]+"(["+arr[3]+"..."+arr[4]+"]"+arr[2]+")"}));

														}


													}
	
										
												}
												sr2.Close();
											}
											index++;

										}

									}

								}
								sr.Close();
							}
							else
							{
								msg+=DateToString(start_day)+"\n";
							}

							start_day=start_day.AddDays(1);
						}
						// Every group point whose column 0 matches no report row is then added as
						// "NEVIZITAT", so the report lists every point in the group.
						StreamReader sr3 = File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"points"+System.IO.Path.DirectorySeparatorChar+points_group.Text+".txt");
						string input3=null;
						while ((input3=sr3.ReadLine())!=null)
						{
							string[] arr = input3.Split('\t');
							bool gasit=true;
							for(int i=0;i<points_list.Items.Count;i++)
							{
								if(points_list.Items[i].SubItems[0].Text==arr[0])
								{
									gasit=false;
									break;
								}
							}
							if(gasit)
							{
								points_list.Items.Add(new ListViewItem(new string[]{arr[0],arr[1],arr[2],"NEVIZITAT","-"}));
							}
						}
						sr3.Close();
						// and then sort by the first column
						this.rap_sortMgr1 = new ListViewSortManager(points_list, new System.Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort)}, 0, SortOrder.Ascending);
						// msg starts as a single "\n" and gains one date line per missing day, so
						// a trimmed length above six means at least one day had no file.
						if(msg.Trim(new char[]{'\n'}).Length>6)
							MessageBox.Show("Nu aveti back-up-ul facut sau nu aveti generate conflictele pentru zilele:\n"+msg);



					}
				}
			}
		}

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			// The checkbox state is applied to every car in points_car, checking or unchecking
			// them all at once.
			if(checkBox1.Checked)
			{
				for(int i=0;i<points_car.Items.Count;i++)
					points_car.Items[i].Checked=true;
			}
			else
			{
				for(int i=0;i<points_car.Items.Count;i++)
					points_car.Items[i].Checked=false;
			}

		}

		private void points_list_DoubleClick(object sender, System.EventArgs e)
		{
			if(points_list.SelectedItems.Count>0)
			{
				// The "~" separators in the visit column become line breaks, so each visit shows
				// on its own line under the point name.
				MessageBox.Show(points_list.Items[points_list.SelectedIndices[0]].SubItems[0].Text+"\r\n\r\n"+points_list.Items[points_list.SelectedIndices[0]].SubItems[4].Text.Replace("~","\r\n"));
			}

		}

		private void grup14_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// "Toate" leaves a single "Toate" subgroup. Any other group fills subgrup14 with its
			// subgroup names and puts "Toate" last as the default.
			if(this.grup14.Text.Length>0)
				if(this.grup14.Text=="Toate")
				{
					this.subgrup14.Items.Clear(); 
					this.subgrup14.Items.Add("Toate");
					this.subgrup14.Text="Toate";

				}
				else
				{
					this.subgrup14.Items.Clear(); 
					// ggdd must be in the same order as grup14's items, because its SelectedIndex
					// picks the entry, and the text before ';' is the group id. Group id maps to
					// subgroup ids through grupuri_subgrupuri, and subgroup ids map to names
					// through lst_subgrupuri.
					for(int i=0;i<this.grupuri_subgrupuri.Items.Count;i++)
						if(this.grupuri_subgrupuri.Items[i].SubItems[0].Text==this.ggdd[this.grup14.SelectedIndex].Split(new char[]{';'})[0])
							for(int j=0;j<this.lst_subgrupuri.Items.Count;j++)
								if(this.grupuri_subgrupuri.Items[i].SubItems[1].Text==this.lst_subgrupuri.Items[j].SubItems[0].Text)
								{
									this.subgrup14.Items.Add(this.lst_subgrupuri.Items[j].SubItems[1].Text); 
								}

					this.subgrup14.Items.Add("Toate");
					this.subgrup14.Text="Toate";
				}
		}

		/// <summary>
		/// Same subgroup fill as grup14_SelectedIndexChanged, for grup15 and subgrup15.
		/// </summary>
		private void grup15_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.grup15.Text.Length>0)
				if(this.grup15.Text=="Toate")
				{
					this.subgrup15.Items.Clear(); 
					this.subgrup15.Items.Add("Toate");
					this.subgrup15.Text="Toate";

				}
				else
				{
					this.subgrup15.Items.Clear(); 
					for(int i=0;i<this.grupuri_subgrupuri.Items.Count;i++)
						if(this.grupuri_subgrupuri.Items[i].SubItems[0].Text==this.ggdd[this.grup15.SelectedIndex].Split(new char[]{';'})[0])
							for(int j=0;j<this.lst_subgrupuri.Items.Count;j++)
								if(this.grupuri_subgrupuri.Items[i].SubItems[1].Text==this.lst_subgrupuri.Items[j].SubItems[0].Text)
								{
									this.subgrup15.Items.Add(this.lst_subgrupuri.Items[j].SubItems[1].Text); 
								}

					this.subgrup15.Items.Add("Toate");
					this.subgrup15.Text="Toate";
				}
		}

		/// <summary>
		/// Same subgroup fill as grup14_SelectedIndexChanged, for grup16 and subgrup16.
		/// </summary>
		private void grup16_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.grup16.Text.Length>0)
				if(this.grup16.Text=="Toate")
				{
					this.subgrup16.Items.Clear(); 
					this.subgrup16.Items.Add("Toate");
					this.subgrup16.Text="Toate";

				}
				else
				{
					this.subgrup16.Items.Clear(); 
					for(int i=0;i<this.grupuri_subgrupuri.Items.Count;i++)
						if(this.grupuri_subgrupuri.Items[i].SubItems[0].Text==this.ggdd[this.grup16.SelectedIndex].Split(new char[]{';'})[0])
							for(int j=0;j<this.lst_subgrupuri.Items.Count;j++)
								if(this.grupuri_subgrupuri.Items[i].SubItems[1].Text==this.lst_subgrupuri.Items[j].SubItems[0].Text)
								{
									this.subgrup16.Items.Add(this.lst_subgrupuri.Items[j].SubItems[1].Text); 
								}

					this.subgrup16.Items.Add("Toate");
					this.subgrup16.Text="Toate";
				}
		}

		/// <summary>
		/// Same subgroup fill as grup14_SelectedIndexChanged, for grup17 and subgrup17.
		/// </summary>
		private void grup17_SelectedIndexChanged(object sender, System.EventArgs e)
		{
					if(this.grup17.Text.Length>0)
						if(this.grup17.Text=="Toate")
						{
							this.subgrup17.Items.Clear(); 
							this.subgrup17.Items.Add("Toate");
							this.subgrup17.Text="Toate";

						}
						else
						{
							this.subgrup17.Items.Clear(); 
							for(int i=0;i<this.grupuri_subgrupuri.Items.Count;i++)
								if(this.grupuri_subgrupuri.Items[i].SubItems[0].Text==this.ggdd[this.grup17.SelectedIndex].Split(new char[]{';'})[0])
									for(int j=0;j<this.lst_subgrupuri.Items.Count;j++)
										if(this.grupuri_subgrupuri.Items[i].SubItems[1].Text==this.lst_subgrupuri.Items[j].SubItems[0].Text)
										{
											this.subgrup17.Items.Add(this.lst_subgrupuri.Items[j].SubItems[1].Text); 
										}

							this.subgrup17.Items.Add("Toate");
							this.subgrup17.Text="Toate";
						}
		}

        
	}
}
