/*
 * Swaps form captions between languages using tab-separated tables under config, and runs a
 * per-car editor for speed-to-consumption intervals. setlanguage picks a source and target column
 * and hands each caption pair to ProcessControls, which walks the control tree, menus and
 * list-view headers. add_Click and remove_Click keep the interval list contiguous from zero.
 * save_Click writes it with four scalar values to consumuri/<car>.txt, in the format
 * masina_SelectedIndexChanged reads back, and sends it to the server. Other handlers send car data
 * to the server or fill combo boxes from its pages, using gtext as a scratch buffer for downloaded
 * files.
 */
using System;
using System.Windows.Forms;
using System.Net;

namespace SELNODEX
{
	public partial class Consum : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Replaces a caption only on an exact, case-sensitive match with oldt, first on ctrl
		/// itself and then on every descendant through the recursive call. A menu strip or list
		/// view is recognised by a substring of its lower-cased runtime type name; its items and
		/// column headers are handled here because they are not in Controls.
		/// </summary>
		public void ProcessControls(Control ctrl, String oldt, String newt)
		{
				if (ctrl.Text==oldt) ctrl.Text=newt;
				foreach (Control c in ctrl.Controls) 
                                    {
                                        
                                        if (c.Text==oldt) c.Text=newt;
                                  
                                      if (c.GetType().ToString().ToLower().IndexOf("menustrip")>=0) 
                                    SetToolStripItems(((MenuStrip)c).Items,oldt,newt);
                                        
                            
                                      if (c.GetType().ToString().ToLower().IndexOf("listview")>=0)
                                      {   
                                   foreach (ColumnHeader ch in ((ListView)c).Columns)
                                      { if (ch.Text==oldt) ch.Text=newt;
                                        
                                      }
                                      }
                                         
                                        
                                        ProcessControls(c,oldt,newt);
                                    }
		}
        /// <summary>
        /// Only ToolStripMenuItem entries are renamed and descended into; separators and other item
        /// kinds are skipped. An exception ends the walk of the current collection and is shown in
        /// a message box rather than thrown.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, String oldt, String newt)
{
    try
    {
        foreach(var item in dropDownItems)
        {
            var menu = item as ToolStripMenuItem;
          
            if (menu != null)
            {
                if (menu.Text==oldt) menu.Text=newt;
                
                if(menu.HasDropDownItems)
                    SetToolStripItems(menu.DropDownItems, oldt, newt);
            }
        }
    }
    catch (Exception ex) 
    { 
        
        MessageBox.Show(ex.Message, "SetToolStripItems", 
               MessageBoxButtons.OK, MessageBoxIcon.Error); 
    }
}

		

		/// <summary>
		/// Looks up textul, ignoring case, in the first column of config/webmen.txt and returns
		/// column indlim of the first matching row. textul comes back unchanged when indlim is zero
		/// or negative, the file is missing or no row matches. Example: row "a\tb\tc", textul "A",
		/// indlim 2 gives "c". A matching row with fewer than indlim+1 columns makes the indexing
		/// throw.
		/// </summary>
		internal String setpagelang(String textul, int indlim)
		{
			
			String navl=textul;
			if (indlim>0)
				{

										// Paths are built from the process's current directory,
										// not the executable's folder, so every config file here
										// depends on where the program was started.
										if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"webmen.txt"))
										{
											System.IO.StreamReader sReader = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"webmen.txt");
											String ln=null;
											String[] elns=null;
											while ((ln=sReader.ReadLine())!=null)
											{
                            					elns=ln.Split('\t');
                            					if (textul.ToLower()==elns[0].ToLower())
                            					{
                            						navl=elns[indlim];
                            						break;
                            					}
											}
											sReader.Close();
										}
										
				}
			return navl;

		}

		/// <summary>
		/// tip 0 applies the saved language at start-up, going from column 3 of meniu.txt to column
		/// index+3. Any other tip switches at run time from oldL's column to newL's column.
		/// limbaje.txt maps a number in column 0 to a language name in column 1, and that number is
		/// the offset past the first three columns of meniu.txt.
		/// </summary>
		internal void setlanguage(int tip, String oldL, String newL)
		{
			if (tip==0)
				{
										if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt"))
										{
											System.IO.StreamReader sReader = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt");
											String ln=null;
											while ((ln=sReader.ReadLine())!=null)
											{
												// The line must start with "Limbaj:" and be longer
												// than 8 characters, so at least two characters must
												// follow the colon before trimming. The value goes
												// into the limbaj field.
												if (ln.IndexOf("Limbaj:")==0 && ln.Length>8) 
                               						{ limbaj=ln.Substring(7).Trim().Trim('\t');
													if (limbaj!="romana") 
														{
														if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
														{
														System.IO.StreamReader sReader2 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
														String ln2=null;
														String[] elns=null;
														while ((ln2=sReader2.ReadLine())!=null)
															   {
                            									elns=ln2.Split('\t');
                            									// index_limbaj is a field, not a local: if the
                            									// language is not listed it keeps its earlier value.
                            									// int.Parse throws on a non-numeric first column.
                            									if ((elns.Length>1) && (elns[1]==limbaj)) 
																	{ index_limbaj=int.Parse(elns[0]); break; }
																}
														sReader2.Close();
														}
														// An index of 0 skips the rename, since column 3 is
														// the one already shown at start-up.
														if ((index_limbaj>0) && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt"))
														{
															System.IO.StreamReader sReader2 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
															String ln2=null;
															String[] elns=null;
															while ((ln2=sReader2.ReadLine())!=null)
															{
                            									elns=ln2.Split('\t');
																// Example: index_limbaj 2 renames captions equal to
																// elns[3] to elns[5]. A row needs at least 6
																// columns, and shorter rows are skipped.
																if (elns.Length>index_limbaj+3) ProcessControls(this,elns[3],elns[index_limbaj+3]);
															}
															sReader2.Close();
														}
													}
												}
											}
											sReader.Close();
										}
				}

				else 
				{
				
                // With equal names nothing is renamed. This also keeps the else-if below from
                // having to pick between two matches on one row.
                if (oldL!=newL)
					{
							if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
							{
							System.IO.StreamReader sReader2 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
							String ln2=null;
							String[] elns=null;
							int oldL_index=-1; int newL_index=-1;
							while ((ln2=sReader2.ReadLine())!=null)
							{
								elns=ln2.Split('\t');
								if ((elns.Length>1) && (elns[1]==oldL)) 
									{ oldL_index=int.Parse(elns[0]); }
							    else if ((elns.Length>1) && (elns[1]==newL)) 
									{ newL_index=int.Parse(elns[0]); }

							}
							sReader2.Close();
							// Unlike the start-up path, index 0 is accepted here, so switching
							// back to the column 3 language works.
							if ((oldL_index>=0)&&(newL_index>=0) && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt"))
							{
								sReader2 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
								ln2=null;
								elns=null;
								while ((ln2=sReader2.ReadLine())!=null)
								{
                            		elns=ln2.Split('\t');
										// Example: oldL index 0, newL index 2: captions equal to
										// elns[3] become elns[5]. The row must have more than
										// max+3 columns.
										if (elns.Length>Math.Max(oldL_index,newL_index)+3) ProcessControls(this,elns[oldL_index+3],elns[newL_index+3]);
								}
								sReader2.Close();
							}
							}
					}
				}
		}
		
		private void exit_Click(object sender, System.EventArgs e)
		{
			
			this.Close(); 
		}

		/// <summary>
		/// Each field is checked in turn by a throw-away parse, then parsed again for its range.
		/// The first failing check shows its message and adds nothing. decimal.Parse follows the
		/// current culture's decimal separator.
		/// </summary>
		private void add_Click(object sender, System.EventArgs e)
		{
			try
			{int x=int.Parse(vmin.Text);
			}
			catch {MessageBox.Show("Lower speed limit must be an integer"); return;}

				if (int.Parse(vmin.Text)<0)
				   {
					   MessageBox.Show("Lower speed limit must be a positive integer");
					   return;
				   }
			
			try
			{int x=int.Parse(vmax.Text);
			}
			catch {MessageBox.Show("Upper speed limit must be an integer"); return;}

			// The only upper-bound rule is vmax greater than vmin. Example: vmin 50, vmax 50 is
			// rejected.
			if (int.Parse(vmax.Text)<=int.Parse(vmin.Text))
				{
					MessageBox.Show("Upper speed limit must be a positive integer");
					return;
				}
				
			try
			{Decimal x=decimal.Parse(consumul.Text);
			}
			catch {MessageBox.Show("Consumption must be number"); return;}
			

			if (decimal.Parse(consumul.Text)<=0)
				{
					MessageBox.Show("Consumption must be positive number");
					return;
				}
				
			// An exact duplicate of an existing entry is dropped without a message.
			foreach(object g in intervale.Items)
				{
					if (g.Equals(vmin.Text+" ~ "+vmax.Text+" ~ "+consumul.Text)) return;

				}


			// Intervals must chain. The first starts at 0 and each later one starts where the last
			// one ends. Example: last item "0 ~ 50 ~ 6.5" needs vmin "50". The test compares text,
			// so "050" does not match "50".
			if (intervale.Items.Count==0)
				{
				if (int.Parse(vmin.Text)!=0)
				{
					MessageBox.Show("At the first interval lower speed limit must be zero");
					return;
				}
				}
                else
				if (vmin.Text!=intervale.Items[intervale.Items.Count-1].ToString().Split('~')[1].Trim())
				{       MessageBox.Show("Lower speed limit must be equal with the upper speed limit of the last existing interval");
						return;
				}

			intervale.Items.Add(vmin.Text+" ~ "+vmax.Text+" ~ "+consumul.Text);
			
		}

		/// <summary>
		/// Only the last interval may be removed, which keeps the remaining chain contiguous. The
		/// button's state is then worked out again from the selection. With an empty list,
		/// SelectedIndex -1 equals Count-1 (-1), so the button stays enabled.
		/// </summary>
		private void remove_Click(object sender, System.EventArgs e)
		{
			if (intervale.SelectedIndex>=0 && intervale.SelectedIndex==intervale.Items.Count-1)
			{intervale.Items.RemoveAt(intervale.SelectedIndex);
			this.remove.Enabled=intervale.SelectedIndex==intervale.Items.Count-1;}
			else
			{
				MessageBox.Show("There can be erased only the last interval");

			}
		}

		/// <summary>
		/// Enables removal only while the last item is selected, the same rule remove_Click checks.
		/// </summary>
		private void intervale_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.remove.Enabled=intervale.SelectedIndex==intervale.Items.Count-1;
			
		}

		/// <summary>
		/// Saving needs at least one interval, a chosen car, three strictly positive values and a
		/// start add above 1. Each check stops the save with its own message.
		/// </summary>
		private void save_Click(object sender, System.EventArgs e)
		{if (intervale.Items.Count<1)
				{
				MessageBox.Show("You have no speed-consumption interval!");
				return;
				}

			if (this.masina.Text.Length<1)
				{
				MessageBox.Show("You have not set the car!");
				return;
				}
			try
			{Decimal x=decimal.Parse(ralanti.Text);
			}
			catch {MessageBox.Show("Ralanti consumption must be number"); return;}
			

			if (decimal.Parse(ralanti.Text)<=0)
				{
					MessageBox.Show("Ralanti consumption must be strictly positive");
					return;
				}
			
			try
			{Decimal x=decimal.Parse(referinta.Text);
			}
			catch {MessageBox.Show("Basic consumption must be number"); return;}
			

			if (decimal.Parse(referinta.Text)<=0)
				{
					MessageBox.Show("Basic consumption must be strictly positive");
					return;
				}
				
				try
			{Decimal x=decimal.Parse(ddemaraj.Text);
			}
			catch {MessageBox.Show("Starting distance must be number"); return;}
			

			if (decimal.Parse(ddemaraj.Text)<=0)
				{
					MessageBox.Show("Starting distance must be strictly positive");
					return;
				}

				try
			{Decimal x=decimal.Parse(sdemaraj.Text);
			}
			catch {MessageBox.Show("Start add must be number"); return;}
			

			if (decimal.Parse(sdemaraj.Text)<=1)
				{
					MessageBox.Show("Start add must be over 1");
					return;
				}


			// The file name is the car text with hyphens removed, lower-cased. Example:
			// "AB-12-XYZ" gives consumuri/ab12xyz.txt. CreateText overwrites any earlier file for
			// that car.
			using (System.IO.StreamWriter sWriter=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"consumuri"+System.IO.Path.DirectorySeparatorChar+this.masina.Text.Replace("-","").ToLower()+".txt"))
			{
			for (int i=0;i<intervale.Items.Count;i++)
			{
			// Spaces are removed, so "0 ~ 50 ~ 6.5" is stored as "0~50~6.5".
			// masina_SelectedIndexChanged adds them back.
			sWriter.WriteLine(intervale.Items[i].ToString().Replace(" ",""));
			sWriter.Flush();
			}
			sWriter.WriteLine("Ralanti="+ralanti.Text);
			sWriter.Flush();
			sWriter.WriteLine("Referinta="+referinta.Text);
			sWriter.Flush();
			sWriter.WriteLine("Demaraj="+ddemaraj.Text);
			sWriter.Flush();
			sWriter.WriteLine("Spor="+sdemaraj.Text);
			sWriter.Flush();
			}
			
			gtext.Text="";
			// The saved file is read back into gtext, so the upload below sends exactly what was
			// written.
			gtext.LoadFile(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"consumuri"+System.IO.Path.DirectorySeparatorChar+this.masina.Text.Replace("-","").ToLower()+".txt",RichTextBoxStreamType.PlainText);

			 using (WebClient client = new WebClient())
			 {
			 try
			 {
			 // Line breaks become ';', so cons carries
			 // "0~50~6.5;Ralanti=...;Referinta=...;Demaraj=...;Spor=...". The server's reply goes
			 // to temp/upcons_<car>.txt. A network error is shown, but the local save has already
			 // happened, so the success message below still appears.
			 client.DownloadFile("http://"+server+"/gps/update_cons.php?car="+this.masina.Text+"&cons="+gtext.Text.Replace("\r\n","\n").Replace("\n",";"),System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"upcons_"+this.masina.Text+".txt");
			 }
			 catch (WebException ex) { MessageBox.Show(ex.Message); }
			 }
			 
			MessageBox.Show("Consumption was saved in the consumuri/"+this.masina.Text.Replace("-","").ToLower()+".txt file"); 
			
		}

		/// <summary>
		/// All editor fields are cleared first, so a car with no saved file shows an empty form.
		/// </summary>
		private void masina_SelectedIndexChanged(object sender, System.EventArgs e)
		{
					vmax.Text="";
					vmin.Text="";
					consumul.Text="";
					intervale.Items.Clear();
					ralanti.Text="";
					referinta.Text="";
					ddemaraj.Text="";
					sdemaraj.Text="";
			if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"consumuri"+System.IO.Path.DirectorySeparatorChar+this.masina.Text.Replace("-","").ToLower()+".txt"))
			
			{
				System.IO.StreamReader SReader=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"consumuri"+System.IO.Path.DirectorySeparatorChar+this.masina.Text.Replace("-","").ToLower()+".txt");
				String ln=null;
				while ((ln=SReader.ReadLine())!=null)
				{
					
					// Any line with '~' past its first character is an interval. Spacing is
					// restored to the " ~ " form that add_Click builds and compares against.
					if (ln.IndexOf("~")>0) intervale.Items.Add(ln.Replace("~"," ~ "));
					// Each scalar is read from the prefix written by save_Click, taking everything
					// after the first '='.
					if (ln.IndexOf("Ralanti=")==0) ralanti.Text=ln.Substring(ln.IndexOf("=")+1);
					if (ln.IndexOf("Referinta=")==0) referinta.Text=ln.Substring(ln.IndexOf("=")+1);

					if (ln.IndexOf("Demaraj=")==0) ddemaraj.Text=ln.Substring(ln.IndexOf("=")+1);
					if (ln.IndexOf("Spor=")==0) sdemaraj.Text=ln.Substring(ln.IndexOf("=")+1);

				}
				SReader.Close();
			}
		
			
			
			
		}

		private void xpButton1_Click(object sender, System.EventArgs e)
		{string pagina=System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"help"+System.IO.Path.DirectorySeparatorChar+"helpc.html";
			    // Opens help/helpc.html in a non-modal help window with its two buttons hidden.
			    help hlp=new help(pagina,null,null);
				hlp.xpButton1.Visible=false;
				hlp.xpButton2.Visible=false;
				hlp.Show();			
		}

		private void bonuri_Click(object sender, System.EventArgs e)
		{
			Bonuri form = new Bonuri(this);
			
				// Rows of bonuri.txt are tab-separated. A 6-column row gets "-" inserted as its
				// fourth cell to make 7 columns. A 7-column row is used as is, and rows of other
				// widths are skipped.
				if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"bonuri.txt"))
				{
					System.IO.StreamReader SReader=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"bonuri.txt");
					String ln=null;
					while ((ln=SReader.ReadLine())!=null)
					{
						String[] pezi=ln.Split('\t');
						if (pezi.Length==6)
						{form.listView1.Items.Add(new ListViewItem(new string[] {pezi[0],pezi[1],pezi[2],"-",pezi[3],pezi[4],pezi[5]}));}
						else
						if (pezi.Length==7)
						{form.listView1.Items.Add(new ListViewItem((ln.Split('\t'))));}
					}
					SReader.Close();
					SReader.Dispose();
				}
			// The list is filled before the dialog opens, and the dialog is modal.
			form.ShowDialog();
		}

		/// <summary>
		/// Needs a car and a type to be chosen. The same update goes to two servers in order, each
		/// reply saved under its own temp file prefix.
		/// </summary>
		private void xpButton4_Click(object sender, EventArgs e)
		{
			if (masina_basic.SelectedIndex<0)
			{System.Windows.Forms.MessageBox.Show("Nu ati ales nici o masina!"); return;}
			if (tip.SelectedIndex<0)
			{System.Windows.Forms.MessageBox.Show("Nu ati ales nici un tip!"); return;}

			 WebClient client = new WebClient();
			 try
			 {
			 client.DownloadFile("http://203.0.113.25/demo/update_marca.php?car="+masina_basic.Text+"&marca="+marca.Text+"&model="+model.Text+"&tip="+tip.Text,System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"upmarca25_"+this.masina_basic.Text+".txt");
			 client.DownloadFile("http://203.0.113.26/demo/update_marca.php?car="+masina_basic.Text+"&marca="+marca.Text+"&model="+model.Text+"&tip="+tip.Text,System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"upmarca26_"+this.masina_basic.Text+".txt");
			 }
			 catch (WebException ex) { MessageBox.Show(ex.Message); return; }

			   
			MessageBox.Show("Tipul a fost salvat");

		}

		private void xpButton8_Click(object sender, EventArgs e)
		{
			if (masina_detalii.SelectedIndex<0)
			{System.Windows.Forms.MessageBox.Show("Nu ati ales nici o masina!"); return;}
			    // The tank capacity is trimmed and must parse as a double of at least zero, so 0
			    // is accepted.
			    rezervor.Text=rezervor.Text.Trim();
				try
			{double x=double.Parse(rezervor.Text);
			}
			catch {MessageBox.Show("Capacitatea rezervorului trebuie sa fie numar!"); return;}
			

			if (double.Parse(rezervor.Text)<0)
			{
			 MessageBox.Show("Capacitatea rezervorului trebuie sa fie numar pozitiv!");
			return;
			}
			
			 WebClient client = new WebClient();
			 try
			 {
			 // detcons joins seven values with '_' in a fixed order: ralant, cfroti, cfaer,
			 // sporstart, masa, capcal, randament. A reader of that parameter depends on this
			 // order.
			 client.DownloadFile("http://203.0.113.25/demo/update_cv.php?car="+masina_detalii.Text+"&capacitate="+capacitate.Value+"&viteze="+viteze.Value+"&detcons="+ralant.Text+"_"+cfroti.Text+"_"+cfaer.Text+"_"+sporstart.Text+"_"+masa.Value+"_"+capcal.Text+"_"+randament.Text,System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"upcv25_"+this.masina_detalii.Text+".txt");
			 client.DownloadFile("http://203.0.113.26/demo/update_cv.php?car="+masina_detalii.Text+"&capacitate="+capacitate.Value+"&viteze="+viteze.Value+"&detcons="+ralant.Text+"_"+cfroti.Text+"_"+cfaer.Text+"_"+sporstart.Text+"_"+masa.Value+"_"+capcal.Text+"_"+randament.Text,System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"upcva26_"+this.masina_detalii.Text+".txt");
			 client.DownloadFile("http://203.0.113.25/demo/update_rezervor.php?car="+masina_detalii.Text+"&caprez="+rezervor.Text,System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"uprez25_"+this.masina_detalii.Text+".txt");
			 client.DownloadFile("http://203.0.113.26/demo/update_rezervor.php?car="+masina_detalii.Text+"&caprez="+rezervor.Text,System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"uprez26_"+this.masina_detalii.Text+".txt");
			 }
			 catch (WebException ex) { MessageBox.Show(ex.Message); return; }
		
		
		MessageBox.Show("Detaliile au fost salvate");

		}

		private void masina_basic_SelectedIndexChanged(object sender, EventArgs e)
		{
			try 
			{
				
				
			// The dependent lists are cleared even when no car is chosen.
			model.Items.Clear();
			tip.Items.Clear();
				
				if (masina_basic.Text.Length>0)
				{
				 WebClient client = new WebClient();
				 client.DownloadFile("http://www.selnodex.example/demo/marca_masina.php?car="+masina_basic.Text,System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"marca_masina.txt");
				 
				this.gtext.LoadFile(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"marca_masina.txt",RichTextBoxStreamType.PlainText);
				// The reply is cut after "<body>", the closing tags are dropped, and "<>"
				// separates the fields. If "<body>" is missing, IndexOf gives -1 and the cut
				// starts at index 5.
				String s=gtext.Text.Substring(gtext.Text.IndexOf("<body>")+6).Replace("</body></html>","").Replace("<>","\n");
				String[] x=s.Split('\n');
			// Fields are filled only when exactly three parts come back. Any other count leaves
			// marca, model and tip as they are.
			if (x.Length==3)
				{marca.Text=x[0]; model.Text=x[1]; tip.Text=x[2]; }

				}
			}
            catch(System.Exception ex) 
				{ System.Windows.Forms.MessageBox.Show(ex.ToString()); }
		


		}

		private void marca_SelectedIndexChanged(object sender, EventArgs e)
		{
			try 
			{
				
				
				model.Items.Clear();
				tip.Items.Clear();
				if (marca.Text.Length>0)
				{
				 WebClient client = new WebClient();
				 // The reply lists one model per "<br>". Empty pieces are skipped, and tip is left
				 // empty here.
				 client.DownloadFile("http://www.selnodex.example/demo/damarci.php?marca="+marca.Text,System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"modele.txt");
				 
				this.gtext.LoadFile(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"modele.txt",RichTextBoxStreamType.PlainText);
				String s=gtext.Text.Substring(gtext.Text.IndexOf("<body>")+6).Replace("</body></html>","").Replace("<br>","\n");
				String[] x=s.Split('\n');
				for (int i=0;i<x.Length;i++)
				{ if (x[i].Length>0) 
					{model.Items.Add(x[i]);}}
				}
			}
			catch(System.Exception ex) 
				{ System.Windows.Forms.MessageBox.Show(ex.ToString()); }

		}
	}
}
