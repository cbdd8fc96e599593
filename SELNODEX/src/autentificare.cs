/*
 * A login dialog: it loads server names and addresses from server.txt, and on Connect sends the
 * user and password as a GET query to the chosen server's gps/logare.php. The reply is saved to
 * temp/logup.txt, read back through a hidden RichTextBox, and its first three characters decide
 * the outcome. On success the credentials and address go into whichever parent forms were given,
 * and a list of distinct names from the reply is written to firma.txt. At construction setlanguage
 * reads config files and swaps control captions through ProcessControls.
 */
namespace SELNODEX
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Net;
	using System.IO;
	
	public class autentificare : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private Joaqs.UI.XpButton connect;
		private Joaqs.UI.XpButton cancel;
		private Joaqs.UI.InputTextBox user;
		private Joaqs.UI.InputTextBox pass;
		private Joaqs.UI.XpComboBox server;
		/// <summary>
		/// Hidden and used only to read the downloaded reply file as plain text.
		/// </summary>
		private System.Windows.Forms.RichTextBox container;
		/// <summary>
		/// Tab-joined server addresses in the same order as the combo items, so a combo
		/// SelectedIndex is also an index into servere.Split('\t').
		/// </summary>
		internal string servere="";
		internal string limbaj="romana";
		/// <summary>
		/// Column number of the current language in limbaje.txt; 0 means no translation was
		/// applied.
		/// </summary>
		internal int index_limbaj=0;
		/// <summary>
		/// Either parent may be null; connect_Click updates only the non-null ones.
		/// </summary>
		Form1 parinte1=null;
		Form_swf parinte2=null;
		private System.ComponentModel.Container components = null;

		public autentificare(Form1 parinte1, Form_swf parinte2)
		{
			InitializeComponent();
			// Runs before the parents are stored; it only touches this form's own controls.
			this.setlanguage(0,"","");
			this.parinte1=parinte1;
			this.parinte2=parinte2;

			try
			{
				if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"server.txt"))
				{
					StreamReader bie=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"server.txt");
					string s;										
					while ((s=bie.ReadLine())!=null)
					{
						// Each line is name, tab, address; a line without a tab fails at re[1],
						// which lands in the catch below, and combo items added before that line
						// stay.
						string[] re=s.Split('\t');
						server.Items.Add(re[0]);
						if (servere.Length>0)
						{
							servere+="\t"+re[1];
						}
						else
						{
							servere=re[1];
						}
					}
					bie.Close();
				}
				else
				{
					MessageBox.Show("Fisierul server.txt fost mutat din directorul aplicatiei, a fost redenumit sau a fost modificat neautorizat.\nPana la remedierea acestui fapt nu puteti accesa serverul cu date");
				}
			}
			catch
			{
				MessageBox.Show("Eroare de conectare");				
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.connect = new Joaqs.UI.XpButton();
			this.cancel = new Joaqs.UI.XpButton();
			this.user = new Joaqs.UI.InputTextBox();
			this.pass = new Joaqs.UI.InputTextBox();
			this.server = new Joaqs.UI.XpComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.container = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// connect
			// 
			this.connect.Location = new System.Drawing.Point(65, 86);
			this.connect.Name = "connect";
			this.connect.Size = new System.Drawing.Size(102, 23);
			this.connect.TabIndex = 0;
			this.connect.Text = "Connect";
			this.connect.Click += new System.EventHandler(this.connect_Click);
			// 
			// cancel
			// 
			this.cancel.Location = new System.Drawing.Point(169, 86);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(102, 23);
			this.cancel.TabIndex = 1;
			this.cancel.Text = "Cancel";
			this.cancel.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// user
			// 
			this.user.BackColor = System.Drawing.Color.PapayaWhip;
			this.user.Location = new System.Drawing.Point(115, 6);
			this.user.Name = "user";
			this.user.Size = new System.Drawing.Size(218, 20);
			this.user.TabIndex = 2;
			// 
			// pass
			// 
			this.pass.BackColor = System.Drawing.Color.PapayaWhip;
			this.pass.Location = new System.Drawing.Point(115, 30);
			this.pass.Name = "pass";
			this.pass.PasswordChar = '*';
			this.pass.Size = new System.Drawing.Size(218, 20);
			this.pass.TabIndex = 2;
			// 
			// server
			// 
			this.server.BackColor = System.Drawing.Color.PapayaWhip;
			this.server.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.server.Location = new System.Drawing.Point(115, 54);
			this.server.Name = "server";
			this.server.Size = new System.Drawing.Size(218, 21);
			this.server.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(108, 20);
			this.label1.TabIndex = 4;
			this.label1.Text = "User";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 30);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(108, 20);
			this.label2.TabIndex = 4;
			this.label2.Text = "Password";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(6, 57);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(108, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Fleet";
			// 
			// container
			// 
			this.container.Location = new System.Drawing.Point(305, 90);
			this.container.Name = "container";
			this.container.Size = new System.Drawing.Size(26, 16);
			this.container.TabIndex = 5;
			this.container.Text = "";
			this.container.Visible = false;
			// 
			// autentificare
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(336, 113);
			this.Controls.Add(this.container);
			this.Controls.Add(this.server);
			this.Controls.Add(this.user);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.connect);
			this.Controls.Add(this.pass);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Name = "autentificare";
			this.Text = "Autentification";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		/// <summary>
		/// Recursively replaces any caption exactly equal to oldt with newt on ctrl and all its
		/// descendants, including menu strip items and list view column headers, which are not
		/// child controls.
		/// </summary>
		public void ProcessControls(Control ctrl,string oldt,string newt) 
		{ 
			if (ctrl.Text==oldt) ctrl.Text=newt;
			foreach (Control c in ctrl.Controls) 
			{ 
				if (c.Text==oldt) c.Text=newt;
				if (c.GetType().ToString().ToLower().IndexOf("menustrip")>=0) 
				{ 					
					SetToolStripItems(((MenuStrip)(object)c).Items,oldt,newt);
				}
				if (c.GetType().ToString().ToLower().IndexOf("listview")>=0) 
				{ 					
					foreach (ColumnHeader ccdb in ((ListView)(object)c).Columns)
					{
						if (ccdb.Text==oldt) ccdb.Text=newt;
					}
				}

				ProcessControls(c,oldt,newt); 
			} 
		} 

		/// <summary>
		/// Walks only ToolStripMenuItem entries, descending into their drop-downs; any exception is
		/// shown in a message box instead of propagating.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt) 
		{ 
			try
			{
				foreach (object item in dropDownItems) 
				{ 
					ToolStripMenuItem menu = item as ToolStripMenuItem; 
					if (menu != null) 
					{ 
						if (menu.Text==oldt) menu.Text=newt;
												
						if (menu.HasDropDownItems == true) 
						{ 
							SetToolStripItems(menu.DropDownItems,oldt,newt); 
						}
					} 

				} 
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message,"SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		} 
		/// <summary>
		/// tip 0 applies the language saved in config/setari_curente.txt to a form still in its
		/// base captions; any other tip retranslates from oldL to newL.
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			if (tip==0)
			{
				if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					System.IO.StreamReader bie=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
					string s;										
					while ((s=bie.ReadLine())!=null)
					{
						// "Limbaj:" is 7 characters, so the value must be at least 2 characters
						// long; "Limbaj: english" yields "english".
						if (s.IndexOf("Limbaj:")==0 && s.Length>8)
						{
							limbaj=s.Substring(7).Trim().Trim('\t');

							if (limbaj!="romana")
							{
								if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									System.IO.StreamReader bie1=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
									string s1=null;
									string[] vect1 =null;
									while ((s1=bie1.ReadLine())!=null)
									{
										vect1=s1.Split('\t');
										// limbaje.txt lines are number, tab, language name; the
										// number becomes the language's column.
										if (vect1.Length>1 && vect1[1]==limbaj)
										{
											index_limbaj=int.Parse(vect1[0]);
											break;
										}
									}
									bie1.Close();
								}																

								if ((index_limbaj>0) &&(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt")))
								{
									System.IO.StreamReader bie1=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
									string s1=null;
									string[] vect1 =null;
									while ((s1=bie1.ReadLine())!=null)
									{
										vect1=s1.Split('\t');
										// Column 3 of meniu.txt holds the base caption, and the
										// language's text is at column index+3; for index 2 that
										// is column 5, so a line needs at least 6 fields.
										if (vect1.Length>index_limbaj+3)
											ProcessControls(this,vect1[3],vect1[index_limbaj+3]);
									}
									bie1.Close();
								}							
							}
						}
					}
					bie.Close();
				}
			}
			else
			{				
				if (oldL!=newL)
				{
					if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						System.IO.StreamReader bie1=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
						string s1=null;
						string[] vect1 =null;
						int vechi=-1;
						int nou = -1;

						while ((s1=bie1.ReadLine())!=null)
						{
							vect1=s1.Split('\t');
							// Because of the else, a line is tested for newL only when it did not
							// match oldL; the outer check already rules out oldL equal to newL.
							if (vect1.Length>1 && vect1[1]==oldL)
							{
								vechi=int.Parse(vect1[0]);
							}
							else
							if (vect1.Length>1 && vect1[1]==newL)
							{
								nou=int.Parse(vect1[0]);
							}																
						}
						bie1.Close();

						if ((vechi>=0) && (nou>=0) && (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt")))
						{
							System.IO.StreamReader bie2=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
							s1=null;
							vect1 =null;
							while ((s1=bie2.ReadLine())!=null)
							{
								vect1=s1.Split('\t');
								// Both source and target columns must exist on the line, so the
								// larger index decides the required length.
								if (vect1.Length>Math.Max(vechi,nou)+3)
									ProcessControls(this,vect1[vechi+3],vect1[nou+3]);
							}
							bie2.Close();
						}
					}
				}
			}
		}
		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void connect_Click(object sender, System.EventArgs e)
		{
			if(server.Text.Length<2)
			{
				MessageBox.Show("No server set!");
				return;
			}
			if(user.Text.Length<1)
			{
				MessageBox.Show("No user set!");
				return;
			}
			if(pass.Text.Length<1)
			{
				MessageBox.Show("No password set!");
				return;
			}
			// User and password are rejected if they contain &, ', ;, % or a double quote, in
			// addition to being URL-escaped below.
			if(user.Text.IndexOf("&")>=0 ||user.Text.IndexOf("'")>=0 ||user.Text.IndexOf(";")>=0 ||user.Text.IndexOf("%")>=0 ||user.Text.IndexOf("\"")>=0)
			{
				MessageBox.Show("User field cannot contain characters like &, ', ;, % or \"");
				return;
			}
			if(pass.Text.IndexOf("&")>=0 ||pass.Text.IndexOf("'")>=0 ||pass.Text.IndexOf(";")>=0 ||pass.Text.IndexOf("%")>=0 ||pass.Text.IndexOf("\"")>=0)
			{
				MessageBox.Show("Password field cannot contain characters like &, ', ;, % or \"");
				return;
			}
			string[] vect=servere.Split('\t');

			WebClient wc = new WebClient();
			try
			{
				// The reply goes to temp/logup.txt under the current directory, overwriting any
				// earlier reply.
				wc.DownloadFile("http://"+vect[server.SelectedIndex]+"/gps/logare.php?user="+Uri.EscapeDataString(user.Text)+"&pass="+Uri.EscapeDataString(pass.Text), Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"logup.txt");
			}
			catch (Exception er)
			{
				MessageBox.Show("Server or address unavailable \n  Error:\r\n\r\n"+er.ToString());
				return;
			}
									
			container.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"logup.txt", RichTextBoxStreamType.PlainText);
			// The server may wrap its reply in html and body tags; these are removed so the status
			// code starts at position 0.
			string rez=container.Text.Replace("<html><body>","").Replace("</body></html>","");
			// DA1 means success and NU1 to NU4 are error codes; any other prefix shows nothing and
			// leaves the dialog open.
			switch(rez.Substring(0,3))
			{
				case "DA1":			
					if(parinte1!=null)
					{
						parinte1.loggeofpuncte="OK";
						// Stored as user, password and server address separated by tabs.
						parinte1.upsloggeofpuncte=user.Text+"\t"+pass.Text+"\t"+vect[server.SelectedIndex];
					}
					if(parinte2!=null)
					{
						parinte2.loggeofpuncte="OK";
						parinte2.upsloggeofpuncte=user.Text+"\t"+pass.Text+"\t"+vect[server.SelectedIndex];
					}
					if(rez.Length>3)
					{
						string lista="\n";
						// The text after DA1 is split into '~' records; only records with exactly
						// three ';' fields count, and their first field is kept once. Example:
						// "DA1X;1;2~X;3;4~Y;5;6" yields "X\nY".
						foreach(string s in rez.Substring(3).Split('~'))
						{
							if(s.IndexOf(";")>=0)
							{
								string[] vect1=s.Split(';');
								if(vect1.Length==3)
								{
									// lista starts with "\n", so searching for "\n"+name+"\n"
									// matches only whole entries, not a name that is part of
									// another.
									if(lista.IndexOf("\n"+vect1[0]+"\n")<0) lista+=vect1[0]+"\n";
								}
							}
						}								
						// Removes the leading separator and the trailing newline before writing.
						lista=lista.Trim('\n');
									
									
						System.IO.StreamWriter giu=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"firma.txt");
						try
						{
							giu.Write(lista);
							giu.Flush();								
							giu.Close();								
						}
						finally
						{
							if (giu != null) ((IDisposable)giu).Dispose();
						}
					}
					// The dialog closes only after a successful login; on error codes it stays
					// open for another try.
					this.Close();
					break;
				case "NU1":						
					MessageBox.Show("Database connect error");	
					break;
				case "NU2":						
					MessageBox.Show("There is no database connection");	
					break;
				case "NU3":						
					MessageBox.Show("User-password incorrect");	
					break;
				case "NU4":						
					MessageBox.Show("User or password field is empty");	
					break;
			}
		}
	}
}
