/*
 * A form that lists cars gathered from several servers and lets the user view one car's details or
 * raise an alarm for it. The constructor first translates the interface through setlanguage. It
 * then takes the dispatcher id, log line and server host from whichever parent connection is
 * active. Next it downloads a semicolon-separated server list and asks each server for its cars,
 * adding one row per car. The hidden RichTextBox loads every downloaded file, and only the text
 * after "<body>" is used. The View and Alarm buttons both act on the single selected row.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.IO;

namespace SELNODEX
{
	public class AlarmareMasina : System.Windows.Forms.Form
	{
		/// <summary>
		/// Each row holds three subitems: the car code, the server host it came from (shown in a
		/// zero-width column), and a details string of '~'-separated fields.
		/// </summary>
		internal System.Windows.Forms.ListView lst_overcars;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private Joaqs.UI.XpButton View_car;
		private Joaqs.UI.XpButton Edit_car;
        private Joaqs.UI.XpButton xpButton1;
		/// <summary>
		/// Set by the constructor; its cineeparinte value selects parinte1 (when 1) or parinte2 as
		/// the source of the id, log, server and credentials.
		/// </summary>
		internal disper parinte=null;
		
		/// <summary>
		/// Dispatcher id sent with each per-server car query; stays "0" until the constructor
		/// copies it from the active parent.
		/// </summary>
		internal string iddisp="0";
		internal string limbaj="romana";
		/// <summary>
		/// Column number found in limbaje.txt for the current language; 0 means it was not found,
		/// and translation is then skipped.
		/// </summary>
		internal int index_limbaj = 0;
		/// <summary>
		/// Never shown; it is used only to read downloaded files as plain text through its Text
		/// property.
		/// </summary>
		private System.Windows.Forms.RichTextBox container;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AlarmareMasina(disper parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent so the controls whose text it replaces already exist;
			// it reads only config files, so it does not need parinte yet.
			setlanguage(0,"","");
			
			this.parinte=parinte;
            System.Net.WebClient web_simple = new System.Net.WebClient();
			string[] achei=null;
			string server="";
			if(this.parinte.cineeparinte==1)
			{
				iddisp=this.parinte.parinte1.iddisp;
				// The log line is split on tabs; fewer than two fields counts as no connection,
				// and the constructor returns with an empty list.
				achei=this.parinte.parinte1.upslog.Split("	".ToCharArray());
				server=this.parinte.parinte1.server;
			}
			else
			{
				iddisp=this.parinte.parinte2.iddisp;
				achei=this.parinte.parinte2.upslog.Split("	".ToCharArray());
				server=this.parinte.parinte2.adresa.Substring(7);
                server = server.Substring(0, server.IndexOf("/"));
			}
			if(achei.Length<2)
			{
				MessageBox.Show("Nu aveti conexiune cu serverul\r\nUnei alarme i se poate schimba dispecerul activ doar daca aveti conexiune.");
				return;
			}

			
			try
			{
				// Fetches the server list into temp\serv.txt; any failure shows the exception text
				// and stops with an empty list.
				web_simple.DownloadFile("http://"+server+"/gps/daserv.php",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"serv.txt");
			}
			catch(Exception eeee)
			{
				MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n"+eeee.ToString());
				return;
			}
			container.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"serv.txt",RichTextBoxStreamType.PlainText);
			// Keeps the text after the first "<body>" and drops the closing tags; if "<body>" is
			// absent, IndexOf gives -1, so only the first five characters are cut.
			string rez_ser=container.Text.Substring(container.Text.IndexOf("<body>")+6).Replace("</body></html>","");
			// A reply containing "Eroare" is treated as a server-side error and shown instead of
			// being parsed.
			if(rez_ser.IndexOf("Eroare")>=0)
			{
				MessageBox.Show(rez_ser.Replace("</body></html>",""));
				return;
			}
			string[] servere=rez_ser.Split(';');
			// For example, "a;b" gives two queries; an empty entry from a trailing ';' fails to
			// download. Any failure for one server is swallowed by the empty catch, so the
			// remaining servers are still queried.
			for(int w=0;w<servere.Length;w++)
				try
				{
                    // The server name becomes a file name, checked by CaleInTemp to stay inside
                    // the temp folder.
                    string fisier_server = CaleInTemp(servere[w] + ".txt");
                    web_simple.DownloadFile("http://" + servere[w] + "/gps/damoncar.php?idd=" + iddisp, fisier_server);
					container.LoadFile(fisier_server,RichTextBoxStreamType.PlainText);
					// <br> becomes a newline and <> becomes a tab, so a line such as "C12<>x~y"
					// splits into the car "C12" and the details "x~y".
					string rezultat=container.Text.Substring(container.Text.IndexOf("<body>")+6).Replace("</body></html>","").Replace("<br>","\n").Replace("<>","\t");
					string[] masini=rezultat.Split("\n".ToCharArray());
					foreach(string info_car in masini)
					{
						string[] det_car=info_car.Split("	".ToCharArray());
						// Only lines with exactly two tab-separated fields become rows; blank or
						// malformed lines are skipped.
						if(det_car.Length==2)
						{
							lst_overcars.Items.Add(new ListViewItem(new string[]{det_car[0],servere[w],det_car[1]}));
						}
					}

				}
				catch{}
		}

		/// <summary>
		/// Resolves the name under the full temp path and throws ArgumentException when the result
		/// falls outside it, for example with "..\x" or a rooted name. The trailing separator on
		/// the prefix stops a sibling such as "temp2" from matching. The comparison ignores case.
		/// </summary>
		private static string CaleInTemp(string nume)
		{
			string baza = Path.GetFullPath(Path.Combine(Directory.GetCurrentDirectory(), "temp"));
			string cale = Path.GetFullPath(Path.Combine(baza, nume));
			string prefix = baza.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			if (!cale.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
				throw new ArgumentException("Nume de fisier invalid: " + nume);
			return cale;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lst_overcars = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.View_car = new Joaqs.UI.XpButton();
            this.Edit_car = new Joaqs.UI.XpButton();
            this.xpButton1 = new Joaqs.UI.XpButton();
            this.container = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // lst_overcars
            // 
            this.lst_overcars.BackColor = System.Drawing.Color.PapayaWhip;
            this.lst_overcars.CheckBoxes = true;
            this.lst_overcars.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader6});
            this.lst_overcars.FullRowSelect = true;
            this.lst_overcars.GridLines = true;
            this.lst_overcars.Location = new System.Drawing.Point(0, 0);
            this.lst_overcars.MultiSelect = false;
            this.lst_overcars.Name = "lst_overcars";
            this.lst_overcars.Size = new System.Drawing.Size(296, 240);
            this.lst_overcars.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lst_overcars.TabIndex = 9;
            this.lst_overcars.UseCompatibleStateImageBehavior = false;
            this.lst_overcars.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Car";
            this.columnHeader1.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "server";
            this.columnHeader2.Width = 0;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Details";
            this.columnHeader6.Width = 190;
            // 
            // View_car
            // 
            this.View_car.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.View_car.Location = new System.Drawing.Point(36, 246);
            this.View_car.Name = "View_car";
            this.View_car.Size = new System.Drawing.Size(75, 24);
            this.View_car.TabIndex = 8;
            this.View_car.Text = "View";
            this.View_car.Click += new System.EventHandler(this.View_car_Click);
            // 
            // Edit_car
            // 
            this.Edit_car.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Edit_car.Location = new System.Drawing.Point(111, 246);
            this.Edit_car.Name = "Edit_car";
            this.Edit_car.Size = new System.Drawing.Size(75, 24);
            this.Edit_car.TabIndex = 7;
            this.Edit_car.Text = "Alarm";
            this.Edit_car.Click += new System.EventHandler(this.Edit_car_Click);
            // 
            // xpButton1
            // 
            this.xpButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xpButton1.Location = new System.Drawing.Point(186, 246);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(75, 24);
            this.xpButton1.TabIndex = 7;
            this.xpButton1.Text = "Cancel";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // container
            // 
            this.container.Location = new System.Drawing.Point(270, 254);
            this.container.Name = "container";
            this.container.Size = new System.Drawing.Size(26, 16);
            this.container.TabIndex = 26;
            this.container.Text = "";
            this.container.Visible = false;
            // 
            // AlarmareMasina
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(296, 273);
            this.Controls.Add(this.container);
            this.Controls.Add(this.lst_overcars);
            this.Controls.Add(this.View_car);
            this.Controls.Add(this.Edit_car);
            this.Controls.Add(this.xpButton1);
            this.Name = "AlarmareMasina";
            this.Text = "Car alarm";
            this.ResumeLayout(false);

        }
        #endregion
		
		/// <summary>
		/// Recursively sets the text to newt on ctrl and on every descendant whose text equals
		/// oldt. It also does this for menu-strip items and list-view column headers.
		/// </summary>
		public void ProcessControls(System.Windows.Forms.Control ctrl,string oldt,string newt)
		{
			if(ctrl.Text==oldt)
				ctrl.Text=newt;
			foreach (Control ctrl1 in ctrl.Controls)
			{
				if(ctrl1.Text==oldt)
					ctrl1.Text=newt;
				// Matches on the lower-cased full runtime type name rather than a type test.
				if(ctrl1.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
					SetToolStripItems(((MenuStrip)ctrl1).Items,oldt,newt);
				if(ctrl1.GetType().ToString().ToLower().IndexOf("listview")>=0)
					foreach(ColumnHeader ch in ((ListView)ctrl1).Columns)
					{
						if(ch.Text==oldt)
							ch.Text=newt;
					}
				ProcessControls(ctrl1,oldt,newt);	

			}
			

		}
		/// <summary>
		/// Walks menu items depth-first; items that are not ToolStripMenuItem, such as separators,
		/// are skipped. Any exception is shown in an error box rather than thrown.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt) 
		{
			try
			{
				foreach (object item in dropDownItems)
				{
					ToolStripMenuItem menuItem = item as ToolStripMenuItem;

					if (menuItem != null)
					{
						if(menuItem.Text==oldt) menuItem.Text=newt;
						if (menuItem.HasDropDownItems)
						{
							SetToolStripItems(menuItem.DropDownItems,oldt,newt);
						}
					}
				}
			}
			catch(Exception eee)
			{
				MessageBox.Show(eee.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// With tip 0, reads the current language from the "Limbaj:" line of setari_curente.txt;
		/// otherwise translates from oldL to newL. limbaje.txt rows are "index&lt;TAB&gt;name". In
		/// meniu.txt, column 3 holds the base text and column index+3 holds each translation.
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			if(tip==0)
			{
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
						"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))
					{
						StreamReader SR = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
							"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
						string text = null;
						while ((text=SR.ReadLine()) != null)
						{ 
							// The length test requires at least two characters after the
							// seven-character "Limbaj:" prefix.
							if(text.IndexOf("Limbaj:")==0 && text.Length>8) 
							{
								limbaj=text.Substring(7).Trim().Trim("	".ToCharArray());
								if(limbaj!="romana")
								{
									if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
										"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
									{
										StreamReader SRL = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
											"config"+Path.DirectorySeparatorChar+"limbaje.txt");
										string text1 = null;
										string[] det_Lim=null;
										while ((text1=SRL.ReadLine()) != null)
										{
											det_Lim=text1.Split("	".ToCharArray());
											if(det_Lim.Length>1 && det_Lim[1]==limbaj)
											{
												// int.Parse throws if the first column is not
												// numeric; the exception is not caught here.
												index_limbaj=int.Parse(det_Lim[0]);
												break;
											}
										}
										SRL.Close();
									}
									if(index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
										"config"+Path.DirectorySeparatorChar+"meniu.txt"))
									{
										StreamReader SM = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
											"config"+Path.DirectorySeparatorChar+"meniu.txt");
										string text2 = null;
										string[] control=null;
										while ((text2=SM.ReadLine()) != null)
										{ 
											control=text2.Split("	".ToCharArray());
											// For example, with index 2 a row needs at least six
											// columns, and control[3] is replaced by control[5].
											if(control.Length>index_limbaj+3)
												ProcessControls(this,control[3],control[index_limbaj+3]);
										}
										SM.Close();
										
									}
								}

							}
						}
						SR.Close();
					}
			}
			else
				{
				// Both columns are found in one pass; because of the else-if, a row matching oldL
				// is never also checked against newL.
				if(oldL!=newL)
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
						"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						StreamReader SR = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
							"config"+Path.DirectorySeparatorChar+"limbaje.txt");
						string text = null;
						string[] det_Lim=null;
						int coloana_old=-1;
						int coloana_new=-1;
						while ((text=SR.ReadLine()) != null)
						{
							det_Lim=text.Split("	".ToCharArray());
							if(det_Lim.Length>1 && det_Lim[1]==oldL)
							{
								coloana_old=int.Parse(det_Lim[0]);
							}
							else
							if(det_Lim.Length>1 && det_Lim[1]==newL)
							{
								coloana_new=int.Parse(det_Lim[0]);
							}
						}
						SR.Close();
						if(coloana_old>=0 && coloana_new>=0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
							"config"+Path.DirectorySeparatorChar+"meniu.txt"))
						{
							StreamReader SM = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
								"config"+Path.DirectorySeparatorChar+"meniu.txt");
							string text2 = null;
							string[] control=null;
							while ((text2=SM.ReadLine()) != null)
							{ 
								control=text2.Split("	".ToCharArray());
								// The Math.Max bound ensures that both the old and the new column
								// exist in the row before they are indexed.
								if(control.Length>Math.Max(coloana_old,coloana_new)+3)
									ProcessControls(this,control[coloana_old+3],control[coloana_new+3]);
							}
							SM.Close();
						}
					}
				}
		}



		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Requires exactly one selected row. The details text box fields are filled only when the
		/// details split into exactly eight '~' fields, while the server and car code are always
		/// set. Hiding save leaves the dialog for viewing only.
		/// </summary>
		private void View_car_Click(object sender, System.EventArgs e)
		{
			if(lst_overcars.SelectedItems.Count!=1)
			{
				MessageBox.Show("Select a car!!");
				return;
			}
			DetlsCar car_dets=new DetlsCar(null);
			string[] detalii_masina=lst_overcars.Items[lst_overcars.SelectedIndices[0]].SubItems[2].Text.Split("~".ToCharArray());
			if(detalii_masina.Length==8)
			{
				car_dets.cod.Text=detalii_masina[0];
				car_dets.adresa.Text = detalii_masina[1];
				car_dets.contact.Text = detalii_masina[2];
				car_dets.parola.Text = detalii_masina[3];
				car_dets.tipmasina.Text = detalii_masina[4];
				car_dets.telefon.Text = detalii_masina[5];
				car_dets.codalarma.Text = detalii_masina[6];
				car_dets.echipaj.Text = detalii_masina[7];
			}
			car_dets.server=lst_overcars.Items[lst_overcars.SelectedIndices[0]].SubItems[1].Text;
			car_dets.car.Text=lst_overcars.Items[lst_overcars.SelectedIndices[0]].SubItems[0].Text;
			car_dets.save.Visible=false;
			car_dets.ShowDialog();
		}

		/// <summary>
		/// Requests the alarm from the selected row's server and saves the reply to
		/// temp\alacar.txt. It then posts a tip=8 action with the car code to the active parent's
		/// server through getPage. Only after that is the reply checked for "Eroare", so the action
		/// is posted even when the reply reports an error. Any exception, including one from
		/// getPage, shows the failure message.
		/// </summary>
		private void Edit_car_Click(object sender, System.EventArgs e)
		{
			if(lst_overcars.SelectedItems.Count!=1)
			{
				MessageBox.Show("Select a car!!");
				return;
			}
            System.Net.WebClient web_verif = new System.Net.WebClient();
			try
			{
                web_verif.DownloadFile("http://" + lst_overcars.Items[lst_overcars.SelectedIndices[0]].SubItems[1].Text + "/gps/alacar.php?car=" +
                    lst_overcars.Items[lst_overcars.SelectedIndices[0]].SubItems[0].Text,
					Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"alacar.txt");
				// The random parameter is the current millisecond, from 0 to 999, so repeated
				// requests differ; the credentials come from the same parent chosen in the
				// constructor.
				if(this.parinte.cineeparinte==1)
					this.parinte.parinte1.getPage("http://"+this.parinte.parinte1.server+"/gps/actiune_dispecerat.php",
				"user="+this.parinte.parinte1.user+"&pass="+this.parinte.parinte1.pass+
				"&idd="+this.parinte.parinte1.iddisp+"&tip=8"+
                "&car=" + lst_overcars.Items[lst_overcars.SelectedIndices[0]].SubItems[0].Text + "&random=" + DateTime.Now.Millisecond + "&altedetalii=");
				else
					this.parinte.parinte2.getPage("http://"+this.parinte.parinte2.server+"/gps/actiune_dispecerat.php",
				"user="+this.parinte.parinte2.user+"&pass="+this.parinte.parinte2.pass+
				"&idd="+this.parinte.parinte2.iddisp+"&tip=8"+
                "&car=" + lst_overcars.Items[lst_overcars.SelectedIndices[0]].SubItems[0].Text + "&random=" + DateTime.Now.Millisecond+"&altedetalii=");
				container.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"alacar.txt",RichTextBoxStreamType.PlainText);
				string rezultat=container.Text.Substring(container.Text.IndexOf("<body>")+6).Replace("</body></html>","");
				if(rezultat.IndexOf("Eroare")>=0)
				{
					MessageBox.Show(rezultat);
					return;
				}
					MessageBox.Show("Masina a fost alarmata");
			}
			catch(Exception eeee)
			{
				MessageBox.Show("Masina nu a fost alarmata\n  Eroare:\r\n\r\n"+eeee.Message);
			}
		}
	}
}
