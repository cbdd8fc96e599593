/*
 * Click handlers for the main form's toolbar and menu, each opening a feature window and preparing
 * it first. The areas and points buttons show a login dialog while loggeofpuncte is not "OK", then
 * check that field again before going on. The areas path downloads a dispatcher list, merges local
 * text files into the new form's lists, and then asks each listed server for its cars. Downloaded
 * replies go to the temp folder and are read back through the container control, whose text is cut
 * after "<body>". upsloggeofpuncte holds user, password and host separated by tabs, and it is
 * split here in that order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;
using System.IO;


namespace SELNODEX
{
	public partial class Form1 : System.Windows.Forms.Form, MsHtmHstInterop.IDocHostUIHandler
	{
		private void geofencing_Click(object sender, System.EventArgs e)
		{
			// The login dialog is modal, so the second check below sees whatever state it left; if
			// login did not succeed, nothing more happens.
			if(loggeofpuncte!="OK")
			{
				autentificare a=new autentificare(this, null);
				try
				{
					a.ShowDialog();
				}
				catch
				{

				}
			}

			if(loggeofpuncte=="OK")
			{
				geof a=new geof();
				try 
				{
					a.firma=firma;
					a.upsloggeofpuncte=upsloggeofpuncte;
					
					string[] locupd;
					// Index 0 is the user, 1 the password and 2 the host, matching the tab-joined
					// string built in button4_Click.
					locupd=upsloggeofpuncte.Split(new char[]{'\t'});
					WebClient wc = new WebClient();
					try 
					{
						wc.DownloadFile("http://"+locupd[2]+"/gps/edisp.php?user="+Uri.EscapeDataString(locupd[0])+"&pass="+Uri.EscapeDataString(locupd[1]), System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"edisp.txt");
					}
					catch (Exception o)
					{
						string tupi=o.ToString();
						// The stack trace is shortened by dropping the folder part of the last
						// source path, so " in C:\src\Form1.cs" becomes " in Form1.cs".
						if(tupi.LastIndexOf(" in ")>=0 && tupi.LastIndexOf("\\")>=tupi.LastIndexOf(" in ")+4)
							tupi=tupi.Remove(tupi.LastIndexOf(" in ")+4,tupi.LastIndexOf("\\")-tupi.LastIndexOf(" in ")-3);
						MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n"+tupi);
						return;
					}
					
					container.LoadFile(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"edisp.txt",RichTextBoxStreamType.PlainText);
					// The +6 skips the six characters of "<body>", so dtupd still ends with the
					// closing tags until they are cut below.
					string dtupd=container.Text.Substring(container.Text.IndexOf("<body>")+6);
					// The server reports failures as text containing "Eroare"; that text is shown
					// and the form is never opened.
					if(dtupd.IndexOf("Eroare")>=0)
					{MessageBox.Show(dtupd.Replace("</body></html>",""));return;}
					// A reply starting with "NU" skips all the list filling, but the form is still
					// shown at the end without dispatchers.
					if(dtupd.Replace("</body></html>","").Substring(0,2)!="NU")
					{
						
						a.dispeceri.Visible=true;
						a.dispeceri.Enabled=true;
						dtupd=dtupd.Substring(0,dtupd.IndexOf("</body>"));
						// Entries are separated by ';' and fields by ','. Each entry must have at
						// least four fields.
						string[] dipsped=dtupd.Split(new char[]{';'});
					   
						for(int i=0;i<dipsped.Length;i++)
						{
							string[] dp=dipsped[i].Split(new char[]{','});
							// A fourth field of "1" marks the dispatcher whose id (field 2) is
							// later sent to every server. Each other entry becomes a row whose
							// last column is filled from geodisp.txt.
							if(dp[3]=="1"){a.iddisp=dp[2];}else
							{a.lstdisp.Items.Add(new ListViewItem(new string[]{dp[0],dp[1],dp[2],""}));}
						}






						if(File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"masini.txt")){

							StreamReader sr = File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"masini.txt");
							string s;
							while ((s = sr.ReadLine()) != null)
							{
								// Each line of masini.txt is one car name. The second column
								// starts empty and may be filled from geocar.txt.
								a.lst_ourcars.Items.Add(new ListViewItem(new string[]{s,""}));
							}
							sr.Close();
						}else{MessageBox.Show("the masini.txt file was moved, removed or renamed unauthorised!");}



						
                        if(File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + "geocar.txt")) {

							StreamReader sr= File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+"geocar.txt");
							string s;
							while ((s = sr.ReadLine()) != null)
							{
								// Lines are "car<TAB>value". Only the first list row with that
								// name is updated, and names not in the list are ignored.
								string[] sg=s.Split(new char[]{'	'});
								for(int i=0;i<a.lst_ourcars.Items.Count;i++)
								{if(sg[0]==a.lst_ourcars.Items[i].SubItems[0].Text){a.lst_ourcars.Items[i].SubItems[1].Text=sg[1];break;}}
							}
							sr.Close();
						}else{File.Create(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+"geocar.txt").Close();}






                        if(File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + "geodisp.txt")) {

							StreamReader sr= File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+"geodisp.txt");
							string s;
							while ((s = sr.ReadLine()) != null)
							{
								string[] sg=s.Split(new char[]{'	'});
								for(int i=0;i<a.lstdisp.Items.Count;i++)
								{if(sg[0]==a.lstdisp.Items[i].SubItems[0].Text){a.lstdisp.Items[i].SubItems[3].Text=sg[1];break;}}
							}
							sr.Close();
						}else{File.Create(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+"geodisp.txt").Close();}




						
						
						
						try
						{
							wc.DownloadFile("http://"+locupd[2]+"/gps/daserv.php", System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"serv.txt");
						}
						catch (Exception o)
						{
							string tupi=o.ToString();
							if(tupi.LastIndexOf(" in ")>=0 && tupi.LastIndexOf("\\")>=tupi.LastIndexOf(" in ")+4)
								tupi=tupi.Remove(tupi.LastIndexOf(" in ")+4,tupi.LastIndexOf("\\")-tupi.LastIndexOf(" in ")-3);
							MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n"+tupi);
							return;
						}
						container.LoadFile(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"serv.txt",RichTextBoxStreamType.PlainText);
						// The closing tags are removed here, so dtff is just the server list
						// separated by ';'.
						string dtff=container.Text.Substring(container.Text.IndexOf("<body>")+6).Replace("</body></html>","");
						if(dtff.IndexOf("Eroare")>=0)
						{MessageBox.Show(dtff.Replace("</body></html>",""));return;}
						string[] serv=dtff.Split(new char[]{';'});
						for(int i=0;i<serv.Length;i++)
						{
							try
							{
								// Each server name becomes a file name inside temp. A name such as
								// "..\x" resolves outside that folder, so it is skipped.
								string tempDir=System.IO.Path.GetFullPath(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar);
								string servFile=System.IO.Path.GetFullPath(tempDir+serv[i]+".txt");
								if(!servFile.StartsWith(tempDir, StringComparison.OrdinalIgnoreCase)){continue;}
								// Each server is asked for the cars of dispatcher iddisp, which
								// stays unset if no entry carried the "1" flag.
								wc.DownloadFile("http://"+serv[i]+"/gps/damoncar.php?idd="+a.iddisp, servFile);
								container.LoadFile(servFile,RichTextBoxStreamType.PlainText);
								// Rows are split at "<br>" and columns at "<>". Only rows with
								// exactly two columns are added, with the server name placed
								// between them.
								string dtff2=container.Text.Substring(container.Text.IndexOf("<body>")+6).Replace("</body></html>","").Replace("<br>","\n").Replace("<>","\t");
								string[] sss2=dtff2.Split(new char[]{'\n'});
								for(int j=0;j<sss2.Length;j++)
								{
									string[] ss2=sss2[j].Split(new char[]{'\t'});
									
									if(ss2.Length==2)
									{
										a.lst_overcars.Items.Add(new ListViewItem(new string[]{ss2[0],serv[i],ss2[1]}));
									}
								}
							}
							catch{}
						}
					}
					a.Show();
				} 
				catch(Exception exx)
				{
					// Any other failure shows the full exception text, and the form is not shown.
					MessageBox.Show(exx.ToString());
				}
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			if(loggeofpuncte!="OK")
			{
				autentificare a=new autentificare(this, null);
				try
				{
					a.ShowDialog();
				}
				catch
				{

				}
			}

			if(loggeofpuncte=="OK")
			{
				// This path is the same login gate as geofencing_Click, with no downloads before
				// the points form opens.
				geofpuncte a=new geofpuncte();
				try 
				{
					a.firma=firma;
					a.upsloggeofpuncte=upsloggeofpuncte;
					a.Show();
				} 
				catch
				{
				}
			}

		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			Consum a=new Consum(this);
			try 
			{

				// Every car name is added to the four car selectors, so they stay in step.
				if(File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"masini.txt")){

					StreamReader sr = File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"masini.txt");
					string s;
					while ((s = sr.ReadLine()) != null)
					{
						a.masina.Items.Add(s);
						a.masina_detalii.Items.Add(s);
						a.masina_basic.Items.Add(s);
						a.car_io.Items.Add(s);
					}
					sr.Close();
				}else{MessageBox.Show("The masini.txt file was unauthorised moved, removed or renamed!");}

				
				try
				{
					WebClient wc = new WebClient();
					// If the brand list download fails, only a message is shown, and the form
					// still opens without brands.
					wc.DownloadFile("http://www.gpsvendor.example/demo/damarci.php", System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"marci.txt");
					container.LoadFile(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"marci.txt",RichTextBoxStreamType.PlainText);
					string marci=container.Text.Substring(container.Text.IndexOf("<body>")+6).Replace("</body></html>","").Replace("<br>","\n");
					string[] marcis=marci.Split(new char[]{'\n'});
					for(int i=0;i<marcis.Length;i++)
					{if(marcis[i].Length>0)
					{a.marca.Items.Add(marcis[i]);}}
				}
				catch(Exception exx){MessageBox.Show(exx.ToString());}

				a.server=server;
				// The speed and acceleration menu items both open the "Rapoarte" tab. The loop
				// runs backward, so if titles repeat, the lowest index is selected last.
				if(sender.Equals(vitezaToolStripMenuItem))
				{
					for(int i=a.tabcontrol.TabPages.Count-1;i>=0;i--){if(a.tabcontrol.TabPages[i].Text == "Rapoarte") {a.tabcontrol.SelectedTab = a.tabcontrol.TabPages[i];}}
				 }
				else if(sender.Equals(acceleratieToolStripMenuItem))
				{
					for(int i=a.tabcontrol.TabPages.Count-1;i>=0;i--){if(a.tabcontrol.TabPages[i].Text == "Rapoarte"){a.tabcontrol.SelectedTab = a.tabcontrol.TabPages[i];}}
				}
				a.ShowDialog();
			} 
			catch 
			{
			}
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			Backup a=new Backup(this);
			a.Show();
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			FP a=new FP(server);
			// If the constructor disposed the form, nothing further is done.
			if(a.IsDisposed) return;
			a.firma=firma;
			// This is the same tab-separated user, password and server layout that
			// geofencing_Click splits.
			a.upsloggeofpuncte=user+"	"+pass+"	"+server;
			// The menu item that raised the event picks the starting tab, and several items share
			// a tab. Any other sender, such as button4 itself, keeps the form's default tab.
			if(sender.Equals(grupuriDePuncteToolStripMenuItem))
			{
				for(int i=a.tbpControl.TabPages.Count-1;i>=0;i--){if(a.tbpControl.TabPages[i].Text == "Point groups") {a.tbpControl.SelectedTab = a.tbpControl.TabPages[i];}}
			}
			else if(sender.Equals(programeToolStripMenuItem))
			{
				for(int i=a.tbpControl.TabPages.Count-1;i>=0;i--){if(a.tbpControl.TabPages[i].Text == "Programe") {a.tbpControl.SelectedTab = a.tbpControl.TabPages[i];}}
			}
			else if(sender.Equals(soferiToolStripMenuItem))
			{
				for(int i=a.tbpControl.TabPages.Count-1;i>=0;i--){if(a.tbpControl.TabPages[i].Text == "Drivers") {a.tbpControl.SelectedTab = a.tbpControl.TabPages[i];}}
			}
			else if(sender.Equals(evenimenteDeRaportatToolStripMenuItem))
			{
				for(int i=a.tbpControl.TabPages.Count-1;i>=0;i--){if(a.tbpControl.TabPages[i].Text == "Events") {a.tbpControl.SelectedTab = a.tbpControl.TabPages[i];}}
			}
			else if(sender.Equals(grupuriDeZoneToolStripMenuItem))
			{
				for(int i=a.tbpControl.TabPages.Count-1;i>=0;i--){if(a.tbpControl.TabPages[i].Text == "Geof. groups") {a.tbpControl.SelectedTab = a.tbpControl.TabPages[i];}}
			}
			else if(sender.Equals(activitatePeClientiToolStripMenuItem))
			{
				for(int i=a.tbpControl.TabPages.Count-1;i>=0;i--){if(a.tbpControl.TabPages[i].Text == "Point groups") {a.tbpControl.SelectedTab = a.tbpControl.TabPages[i];}}
			}
			else if(sender.Equals(activitatePeProgrameToolStripMenuItem))
			{
				for(int i=a.tbpControl.TabPages.Count-1;i>=0;i--){if(a.tbpControl.TabPages[i].Text == "Programe") {a.tbpControl.SelectedTab = a.tbpControl.TabPages[i];}}
			}
			else if(sender.Equals(conflicteToolStripMenuItem))
			{
				for(int i=a.tbpControl.TabPages.Count-1;i>=0;i--){if(a.tbpControl.TabPages[i].Text == "Conflict") {a.tbpControl.SelectedTab = a.tbpControl.TabPages[i];}}
			}
			else if(sender.Equals(routeOptimisationToolStripMenuItem))
			{
				for(int i=a.tbpControl.TabPages.Count-1;i>=0;i--){if(a.tbpControl.TabPages[i].Text == "Programe") {a.tbpControl.SelectedTab = a.tbpControl.TabPages[i];}}
			}
			a.Show();
		}

		private void button4_MouseEnter(object sender, System.EventArgs e)
		{
            button4.Text = "Tracking sheets";
		}

		private void button4_MouseLeave(object sender, System.EventArgs e)
		{
            button4.Text = "Tracking sheets";
        }

		private void button5_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void button3_MouseEnter(object sender, System.EventArgs e)
		{
            button3.Text = "Consum";
		}

		private void button3_MouseLeave(object sender, System.EventArgs e)
		{
            button3.Text = "Consum";
        }

		private void geofencing_MouseEnter(object sender, System.EventArgs e)
		{
			geofencing.Text="Areas";
		}

		private void geofencing_MouseLeave(object sender, System.EventArgs e)
		{
			geofencing.Text="Areas";
		}

		private void button1_MouseEnter(object sender, System.EventArgs e)
		{
			button1.Text="Points";
		}

		private void button1_MouseLeave(object sender, System.EventArgs e)
		{
			button1.Text="Points";
		}

		private void button6_Click(object sender, System.EventArgs e)
		{
			EditGroup a=new EditGroup();
			a.Show();
		}

		private void xpButton1_Click(object sender, System.EventArgs e) {
			string adrs="";
			// "Europa" selects the Europe map. Any other value is used as a folder name under
			// orase.
			if(harti.Text=="Europa"){adrs="http://"+server+"/gps/europa/hartae.swf";}else{adrs="http://"+server+"/gps/orase/"+harti.Text+"/hartag.swf";}

			Form_swf a=new Form_swf(adrs);
			a.server=server;
			a.user=this.user;
			a.pass=this.pass;
			a.parinte=this;
			a.Show();
		}

		private void xpButton2_Click(object sender, System.EventArgs e) {

			// The help file is opened through the shell, so its default viewer handles it.
			System.Diagnostics.Process.Start(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"help"+System.IO.Path.DirectorySeparatorChar+"hlpb.chm");
		}

		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			// The button caption holds the toggle state: "View" loads and shows the list, and
			// anything else hides it.
			if(xpButton3.Text=="View")
			{
				lst_tip.Items.Clear();
				if(File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"image"+System.IO.Path.DirectorySeparatorChar+"puncte_definite.txt"))
				{

					StreamReader sr = File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"image"+System.IO.Path.DirectorySeparatorChar+"puncte_definite.txt");
					string s;
					while ((s = sr.ReadLine()) != null)
					{
						// Only lines that are exactly "name<TAB>value" become rows.
						string[] pdef=s.Split(new char[]{'	'});
						if(pdef.Length==2){lst_tip.Items.Add(new ListViewItem(new string[]{pdef[0],pdef[1]}));}
					}
					sr.Close();
					// After the file's rows, a fixed "FP" row is always appended.
					lst_tip.Items.Add(new ListViewItem(new string[]{"FP",""}));
				}else{MessageBox.Show("The puncte_definite.txt file was unauthorised moved, removed or renamed");return;}
				

				// Every row starts unchecked each time the list is shown.
				for(int i=0;i<lst_tip.Items.Count;i++){lst_tip.Items[i].Checked=false;}
				lst_tip.Visible=true;
				xpButton4.Visible=true;
				xpButton3.Text="Hide";
			}
			else
			{
				lst_tip.Visible=false;
				xpButton4.Visible=false;
				xpButton3.Text="View";
			}
		}
	}
}
