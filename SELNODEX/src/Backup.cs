/*
 * Logs a user in to the servers listed in server.txt, lists the vehicles those servers report, and
 * copies each checked vehicle's daily position, event and discussion files into a local
 * date/year/month/day tree. button1_Click turns server.txt into the tab-joined `server` field,
 * queries each server's gps/logare.php page and fills listView1 with one row per vehicle.
 * button2_Click runs myMethod on a worker thread, which walks the from..to range one day at a time
 * and sends every screen update through controlInvoker to UpdateUI. After the range is done,
 * myMethod may start an asynchronous address download; Completed or Completed2 handles it and
 * calls generate_adrese to sort the address lines into the local zone folders.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Joaqs.UI;
using System.IO;
using System.Web;
using System.Text;
using System.Drawing.Imaging;
using zipuire;
using Internet;
using MySQLDriverCS;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SELNODEX
{
	/// <summary>
	/// Needs the owning Form1, which supplies proxy settings, the zone name, coordinate helpers and
	/// conflict generation. Control captions start in Romanian and are rewritten by setlanguage.
	/// </summary>
	public class Backup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private Joaqs.UI.XpButton button1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.TextBox user;
		private System.Windows.Forms.TextBox pass;
		private Joaqs.UI.XpButton button2;
		/// <summary>
		/// Rows hold five columns: [0] company, [1] vehicle, [2] table, [3] server address, [4]
		/// state text. The table and server columns have zero width, so they stay hidden but still
		/// drive file names and download URLs.
		/// </summary>
		internal System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader firma;
		private System.Windows.Forms.ColumnHeader masina;
		private System.Windows.Forms.ColumnHeader tabel;
		private System.Windows.Forms.ColumnHeader serverul;
		internal System.Windows.Forms.DateTimePicker from;
		internal System.Windows.Forms.DateTimePicker to;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// Hidden text box used only as a buffer: downloaded login responses are loaded into it
		/// from temp/ssr.txt and then read back through its Text.
		/// </summary>
		private System.Windows.Forms.RichTextBox container;
		private System.Windows.Forms.ColumnHeader stare;
		/// <summary>
		/// Language name read from setari_curente.txt; "romana" means the designer captions are
		/// kept as they are.
		/// </summary>
		internal string limbaj="romana";
		/// <summary>
		/// Column number from limbaje.txt for the current language; 0 means no translation has been
		/// applied.
		/// </summary>
		internal int index_limbaj=0;
		/// <summary>
		/// Assigned at the end of the constructor, so it is still null while InitializeComponent
		/// and setlanguage run.
		/// </summary>
		private Form1 parinte=null;
		private Joaqs.UI.XpButton xpButton1;
		private Joaqs.UI.XpButton xpButton2;
		/// <summary>
		/// Rebuilt on every connect: first with no order while rows are added, then with ascending
		/// order on column 0.
		/// </summary>
		private ListViewSortManager m_sortMgr;
		/// <summary>
		/// Shows the day myMethod is currently processing (UpdateUI code "1").
		/// </summary>
		private System.Windows.Forms.Label datac;
		/// <summary>
		/// Lets the worker thread in myMethod run UpdateUI through this form instead of touching
		/// the controls directly.
		/// </summary>
		private ControlInvoker controlInvoker;
		/// <summary>
		/// Replaced on every Get click; the form keeps no other record of the threads it has
		/// started.
		/// </summary>
		private System.Threading.Thread myThread=null;
		private Joaqs.UI.XpButton xpButton3;
		internal Joaqs.UI.InputTextBox mess_download;
		internal System.Windows.Forms.ProgressBar progressBar;
		/// <summary>
		/// Tab-separated server addresses in the order they appear in server.txt; server i+1 in the
		/// status texts is servere[i].
		/// </summary>
		internal string server="";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The controls must exist before setlanguage walks them, so InitializeComponent runs
		/// first. parinte is set last because neither earlier step uses it.
		/// </summary>
		public Backup(Form1 parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// tip 0 reads the saved language from config files; the two language-name arguments
			// are ignored in this mode.
			setlanguage(0,"","");
			controlInvoker = new ControlInvoker(this);
			this.parinte=parinte;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.user = new System.Windows.Forms.TextBox();
			this.pass = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.button1 = new Joaqs.UI.XpButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.xpButton3 = new Joaqs.UI.XpButton();
			this.button2 = new Joaqs.UI.XpButton();
			this.from = new System.Windows.Forms.DateTimePicker();
			this.label4 = new System.Windows.Forms.Label();
			this.to = new System.Windows.Forms.DateTimePicker();
			this.label5 = new System.Windows.Forms.Label();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.firma = new System.Windows.Forms.ColumnHeader();
			this.masina = new System.Windows.Forms.ColumnHeader();
			this.tabel = new System.Windows.Forms.ColumnHeader();
			this.serverul = new System.Windows.Forms.ColumnHeader();
			this.stare = new System.Windows.Forms.ColumnHeader();
			this.container = new System.Windows.Forms.RichTextBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.datac = new System.Windows.Forms.Label();
			this.mess_download = new Joaqs.UI.InputTextBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(1, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "User";
			// 
			// user
			// 
			this.user.BackColor = System.Drawing.Color.PapayaWhip;
			this.user.ForeColor = System.Drawing.Color.Black;
			this.user.Location = new System.Drawing.Point(74, 16);
			this.user.Name = "user";
			this.user.Size = new System.Drawing.Size(256, 20);
			this.user.TabIndex = 1;
			// 
			// pass
			// 
			this.pass.BackColor = System.Drawing.Color.PapayaWhip;
			this.pass.ForeColor = System.Drawing.Color.Black;
			this.pass.Location = new System.Drawing.Point(74, 40);
			this.pass.Name = "pass";
			this.pass.PasswordChar = '*';
			this.pass.Size = new System.Drawing.Size(256, 20);
			this.pass.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(1, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "Password";
			// 
			// label3
			// 
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label3.ForeColor = System.Drawing.Color.Black;
			this.label3.Location = new System.Drawing.Point(6, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(427, 16);
			this.label3.TabIndex = 2;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(333, 40);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(78, 20);
			this.button1.TabIndex = 3;
			this.button1.Text = "Connect";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.xpButton3);
			this.groupBox1.Controls.Add(this.button2);
			this.groupBox1.Controls.Add(this.from);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.to);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Location = new System.Drawing.Point(438, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(314, 78);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Date";
			this.groupBox1.Visible = false;
			// 
			// xpButton3
			// 
			this.xpButton3.Location = new System.Drawing.Point(247, 48);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(65, 20);
			this.xpButton3.TabIndex = 3;
			this.xpButton3.Text = "Delete";
			this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(247, 22);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(65, 20);
			this.button2.TabIndex = 3;
			this.button2.Text = "Get";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// from
			// 
			this.from.Location = new System.Drawing.Point(59, 22);
			this.from.Name = "from";
			this.from.Size = new System.Drawing.Size(186, 20);
			this.from.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label4.Location = new System.Drawing.Point(4, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(54, 16);
			this.label4.TabIndex = 1;
			this.label4.Text = "De la:";
			// 
			// to
			// 
			this.to.Location = new System.Drawing.Point(59, 48);
			this.to.Name = "to";
			this.to.Size = new System.Drawing.Size(186, 20);
			this.to.TabIndex = 2;
			// 
			// label5
			// 
			this.label5.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label5.Location = new System.Drawing.Point(4, 50);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(54, 16);
			this.label5.TabIndex = 1;
			this.label5.Text = "Pana la:";
			// 
			// richTextBox1
			// 
			this.richTextBox1.BackColor = System.Drawing.Color.PapayaWhip;
			this.richTextBox1.ForeColor = System.Drawing.Color.Black;
			this.richTextBox1.Location = new System.Drawing.Point(4, 84);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.Size = new System.Drawing.Size(430, 414);
			this.richTextBox1.TabIndex = 5;
			this.richTextBox1.Text = "";
			this.richTextBox1.Visible = false;
			// 
			// listView1
			// 
			this.listView1.AutoArrange = false;
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																																								this.firma,
																																								this.masina,
																																								this.tabel,
																																								this.serverul,
																																								this.stare});
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(438, 102);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(314, 376);
			this.listView1.TabIndex = 6;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.Visible = false;
			// 
			// firma
			// 
			this.firma.Text = "Firma";
			this.firma.Width = 20;
			// 
			// masina
			// 
			this.masina.Text = "Masina";
			this.masina.Width = 150;
			// 
			// tabel
			// 
			this.tabel.Text = "Tabel";
			this.tabel.Width = 0;
			// 
			// serverul
			// 
			this.serverul.Text = "server";
			this.serverul.Width = 0;
			// 
			// stare
			// 
			this.stare.Text = "Stare";
			// 
			// container
			// 
			this.container.Location = new System.Drawing.Point(410, 40);
			this.container.Name = "container";
			this.container.Size = new System.Drawing.Size(22, 20);
			this.container.TabIndex = 7;
			this.container.Text = "";
			this.container.Visible = false;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(438, 480);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(112, 20);
			this.xpButton1.TabIndex = 3;
			this.xpButton1.Text = "Check All";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click_1);
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(550, 480);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(112, 20);
			this.xpButton2.TabIndex = 3;
			this.xpButton2.Text = "Clear All";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// datac
			// 
			this.datac.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.datac.Location = new System.Drawing.Point(438, 84);
			this.datac.Name = "datac";
			this.datac.Size = new System.Drawing.Size(80, 17);
			this.datac.TabIndex = 8;
			this.datac.Visible = false;
			// 
			// mess_download
			// 
			this.mess_download.Location = new System.Drawing.Point(185, 187);
			this.mess_download.Name = "mess_download";
			this.mess_download.Size = new System.Drawing.Size(346, 20);
			this.mess_download.TabIndex = 9;
			this.mess_download.Text = "Incarcare adrese";
			this.mess_download.Visible = false;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(185, 210);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(345, 15);
			this.progressBar.TabIndex = 10;
			this.progressBar.Visible = false;
			// 
			// Backup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(753, 499);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.mess_download);
			this.Controls.Add(this.datac);
			this.Controls.Add(this.container);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.richTextBox1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.user);
			this.Controls.Add(this.pass);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.xpButton2);
			this.Name = "Backup";
			this.Text = "Backup";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Recursively replaces every caption equal to oldt with newt on ctrl and on all of its
		/// descendants. This covers menu strip items, reached through SetToolStripItems, and list
		/// view column headers. A child is checked once here and again as ctrl in its own recursive
		/// call; the second check matches nothing after the first replacement unless oldt equals
		/// newt.
		/// </summary>
		public void ProcessControls(Control ctrl,string oldt,string newt)
		{
			if(ctrl.Text==oldt)
			{
				ctrl.Text=newt;
			}
			foreach(Control c in ctrl.Controls)
			{		
				if(c.Text==oldt)
				{
					c.Text=newt;
				}
				// Controls are identified by their lowercased full type name. Any type whose name
				// contains "menustrip" is cast to MenuStrip so its item tree can be translated.
				if (c.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
				{										
					SetToolStripItems(((MenuStrip)c).Items,oldt,newt);		
				}
				// Column headers are not child controls, so list views need their own pass over
				// Columns.
				if (c.GetType().ToString().ToLower().IndexOf("listview")>=0)
				{
					foreach(ColumnHeader ch in ((ListView)c).Columns)
					{
						if(ch.Text==oldt)
						{
							ch.Text=newt;
						}
					}
				}
				
				// Recursion reaches nested containers such as groupBox1 and its buttons and date
				// pickers.
				ProcessControls(c,oldt,newt);
			}
		}
		/// <summary>
		/// Walks a tool strip item collection depth-first and renames items whose text equals oldt.
		/// Items that are not ToolStripMenuItem, such as separators, are skipped by the as-cast.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt)
		{
			try
			{
				foreach (object item in dropDownItems)
				{					
					ToolStripMenuItem dropDownItem = item as ToolStripMenuItem;					
					if (dropDownItem != null)
					{
						if(dropDownItem.Text==oldt)
						{
							dropDownItem.Text=newt;
						}
						if (dropDownItem.HasDropDownItems)
						{
							SetToolStripItems(dropDownItem.DropDownItems,oldt,newt);
						}						
					}
				}
			}
			catch(Exception ex)
			{
				// Any exception stops the walk of this collection and shows a message box;
				// captions already changed keep their new text.
				MessageBox.Show(ex.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Hand);
			}
		}
		/// <summary>
		/// tip 0 applies the language saved in config/setari_curente.txt. Any other tip switches
		/// captions from language oldL to newL. Both modes read config/limbaje.txt, where each line
		/// is "index&lt;TAB&gt;name", and config/meniu.txt, where column 3 holds the base caption
		/// and column index+3 holds that language's caption.
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			if(tip==0)
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))
				{					
					StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
					String input;
					while ((input=sr.ReadLine())!=null)
					{
						// Only lines that start with "Limbaj:" and have at least two characters
						// after the colon are used. Every such line is processed, so the last
						// matching line decides the language.
						if(input.IndexOf("Limbaj:")==0 && input.Length>8)
						{
							// Takes everything after the seven-character prefix. For example,
							// "Limbaj: english" gives "english".
							limbaj=input.Substring(7).Trim().Trim('\t');
							if(limbaj!="romana")
							{
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									StreamReader sr2=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
									String input2;
									String []parts=null;
									while ((input2=sr2.ReadLine())!=null)
									{
										// The first line whose second field equals the language
										// name sets index_limbaj. A first field that is not a
										// number makes int.Parse throw out of setlanguage.
										parts = input2.Split('\t');
										if(parts.Length>1 && parts[1]==limbaj )
										{
											index_limbaj=int.Parse(parts[0]);
											break;
										}
									}
									sr2.Close();
								}
								// index_limbaj must be above 0, so a language listed with index 0
								// never triggers a translation in this mode.
								if(index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
								{
									StreamReader sr2=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
									String input2;
									String []parts=null;
									while ((input2=sr2.ReadLine())!=null)
									{
										parts = input2.Split('\t');
										// The row needs the target column. With index_limbaj 2,
										// parts[5] replaces parts[3], which requires at least 6
										// fields.
										if (parts.Length>index_limbaj+3)
											ProcessControls(this,parts[3],parts[index_limbaj+3]);
									}
									sr2.Close();
								}
							}
						}
					}
					sr.Close();
				}
			}
			else
			{
				// Switching to the same language would rename nothing, so that case is skipped
				// entirely.
				if(oldL!=newL)
				{
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						StreamReader sr2=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
						String input2;
						String []parts=null;
						// -1 marks a language not found in limbaje.txt; the translation step below
						// requires both indices.
						int old_index=-1,new_index=-1;
						while ((input2=sr2.ReadLine())!=null)
						{
							parts = input2.Split('\t');
							if(parts.Length>1 && parts[1]==oldL )
							{
								// The else-if below is enough because oldL and newL differ here,
								// so no single line can name both languages.
								old_index=int.Parse(parts[0]);
							}
							else if(parts.Length>1 && parts[1]==newL )
							{
								new_index=int.Parse(parts[0]);
							}						
						}
						sr2.Close();
						// Here index 0 is accepted. Switching back to the language at index 0 maps
						// columns old+3 to 3.
						if(old_index>=0 && new_index>=0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
						{
							StreamReader sr2p=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
							String inputp2;
							String []partsp=null;
							while ((inputp2=sr2p.ReadLine())!=null)
							{
								partsp = inputp2.Split('\t');
								// Both columns must exist. For example, old 1 and new 2 need more
								// than 5 fields and map parts[4] to parts[5].
								if (partsp.Length>Math.Max(old_index,new_index)+3)
									ProcessControls(this,partsp[old_index+3],partsp[new_index+3]);
							}
							sr2p.Close();
						}
					}
				}
			}
		}
		internal bool isip4(String ipul)
		{
			String[] ipParts = ipul.Split('.');
			int no1,no2,no3,no4;
			// A wrong field count is rejected before any parsing.
			if (ipParts.Length != 4) return false;
			try 
			{
				no1 = int.Parse(ipParts[0]);
				no2 = int.Parse(ipParts[1]);
				no3 = int.Parse(ipParts[2]);
				no4 = int.Parse(ipParts[3]);
				// A zero sum can only come from four zero fields, because each field is already
				// known to be non-negative.
				if ((no1 < 0) || (no1 > 255) || (no2 < 0) || (no2 > 255) || (no3 < 0) || (no3 > 255) || (no4 < 0) || (no4 > 255)|| (no1+no2+no3+no4==0)) 
				{
					return false;
				}
			} 
			catch 
			{
				return false;
			}     
			return true;
		}
		/// <summary>
		/// Same check as isip4, but for exactly six dot-separated fields. button1_Click accepts a
		/// server address when either check passes.
		/// </summary>
		internal bool isip6(String ipul)
		{
			String[] ipParts = ipul.Split('.');
			int no1,no2,no3,no4,no5,no6;
			// A four-field address fails here and is accepted only by isip4.
			if (ipParts.Length != 6) return false;
			try 
			{
				no1 = int.Parse(ipParts[0]);
				no2 = int.Parse(ipParts[1]);
				no3 = int.Parse(ipParts[2]);
				no4 = int.Parse(ipParts[3]);
				no5 = int.Parse(ipParts[4]);
				no6 = int.Parse(ipParts[5]);
				if ((no1 < 0) || (no1 > 255) || (no2 < 0) || (no2 > 255) || (no3 < 0) || (no3 > 255) || (no4 < 0) || (no4 > 255) || (no5 < 0) || (no5 > 255) || (no6 < 0) || (no6 > 255)|| (no1+no2+no3+no4+no5+no6==0)) 
				{
					return false;
				}
			} 
			catch 
			{
				return false;
			}     
			return true;
		}

		/// <summary>
		/// Single entry point for screen changes requested by myMethod and the download handlers.
		/// arguments[0] is a string code and arguments[1] is the payload: "1" sets the day label,
		/// "2" sets a row state, "3" appends to the log, "4" shows the progress bar and sets its
		/// percentage, "5" hides it, and "30" replaces the whole log. Unknown codes do nothing.
		/// </summary>
		private void UpdateUI(Object[] arguments)
		{
			switch((string)arguments[0])
			{
				case "1":
					datac.Text=(string)arguments[1];
					break;
				case "2":
					// The payload is "row<TAB>state". For example, "3\tOK" writes OK into column 4
					// of row 3, and "3\t" clears it.
					String[] part=((String)arguments[1]).Split('\t');
					listView1.Items[int.Parse(part[0])].SubItems[4].Text=part[1];
					break;
				case "3":
					richTextBox1.AppendText((String)arguments[1]);
					break;
				case "4":
					mess_download.Visible=true;
					progressBar.Visible=true;
					// The payload must parse as an integer; ProgressBar rejects values outside its
					// Minimum..Maximum range, which is 0..100 by default.
					progressBar.Value=int.Parse((String)arguments[1]);
					break;
				case "5":
					mess_download.Visible=false;
					progressBar.Visible=false;
					break;
				case "30":
					richTextBox1.Text=(string)arguments[1];
					break;
			}
		}


		/// <summary>
		/// Builds year-month-day with month and day padded to two digits. For example, month 3 and
		/// day 7 give "-03-07". myMethod parses the result back to compare days.
		/// </summary>
		internal string DateToStringMySQL(DateTime date)
		{
			return date.Year.ToString()+"-"+(date.Month<10?"0":"")+date.Month.ToString()+"-"+(date.Day<10?"0":"")+date.Day.ToString();
		}
		/// <summary>
		/// Connect handler. It validates the credentials, reads server.txt, and asks each server
		/// for the user's vehicle list. It tries HttpWebRequest first and falls back to WebClient
		/// per server, then makes a second WebClient pass over all servers when no server answered
		/// at all.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			// Results from a previous connect are hidden first, so a failed login leaves nothing
			// from the earlier session on screen.
			groupBox1.Visible=false;
			richTextBox1.Visible=false;
			listView1.Visible=false;
			datac.Visible=false;

			// Empty fields and fields containing &, ', ;, % or " are refused before any network
			// access.
			if (user.Text.Length<1)
			{
				MessageBox.Show("User field is empty!");
			}
			else if (pass.Text.Length<1)
			{
				MessageBox.Show("Password field is empty!");
			}
			else if (user.Text.IndexOf("&")>=0 || user.Text.IndexOf("\'") >=0 || user.Text.IndexOf(";") >=0  || user.Text.IndexOf("%") >=0|| user.Text.IndexOf("\"") >=0)
			{
				MessageBox.Show("User field cannot contain characters like &, \', ;, % or \"");
			}
			else if (pass.Text.IndexOf("&")>=0 || pass.Text.IndexOf("\'") >=0 || pass.Text.IndexOf(";") >=0  || pass.Text.IndexOf("%") >=0|| pass.Text.IndexOf("\"") >=0)
			{
				MessageBox.Show("Password field cannot contain characters like &, \', ;, % or \"");
			}
			else
			{
				// Every line must be "name<TAB>address" with an address accepted by isip4 or
				// isip6. The first bad line cancels the whole connect with a message.
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"server.txt"))
				{
					server="";
					StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"server.txt");
					string input;
					String []parts=null;
					while ((input=sr.ReadLine())!=null)
					{
						parts = input.Split('\t');
						if(parts.Length<2)
						{
							MessageBox.Show("Fisierul server.txt din directorul programului nu are structura corecta!");
							return;
						}
						if(!isip4(parts[1]) && !isip6(parts[1]))
						{
							MessageBox.Show("Fisierul server.txt din directorul programului are adresa serverului incorecta!");
							return;
						}
						if(server.Length>0)
						{
							server=server+"\t"+parts[1];
						}
						else
						{
							server=parts[1];
						}
					}
					sr.Close();
				}
				else
				{
					// Without server.txt the form has no server to contact, so the connect stops
					// here.
					MessageBox.Show("server.txt file was moved, renamed or modified unauthorised!");
					return;
				}
				// The list is rebuilt from scratch, so rows from an earlier connect do not
				// survive.
				listView1.Items.Clear();
				m_sortMgr=new ListViewSortManager(listView1,new Type[] {typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort)},0,SortOrder.None);
				string[] servere = server.Split('\t');
				// par stays true until some server returns a readable answer, whatever its code.
				// If it is still true after the loop, the WebClient pass below retries every
				// server.
				bool par = true;
				Connection zz = new Connection();		
				// When Connection reports a false state, only the network warning is shown. par
				// then remains true, so the WebClient pass below still runs.
				if(zz.State()==true)
				{
					for(int i=0;i<servere.Length;i++)
					{
						// A process-wide setting: later requests are sent without waiting for an
						// HTTP 100-Continue reply.
						System.Net.ServicePointManager.Expect100Continue =false;
						// User and password travel as query parameters, escaped with
						// Uri.EscapeDataString so any remaining special characters cannot break
						// the URL.
						WebRequest objReq = WebRequest.Create("http://"+servere[i]+"/gps/logare.php?user="+Uri.EscapeDataString(user.Text)+"&pass="+Uri.EscapeDataString(pass.Text));
						// The parent's proxy is used only when both host and port are set; the
						// port must parse as an integer.
						if(parinte.sproxy.Length>0 && parinte.sport.Length>0)
						{
							objReq.Proxy= new WebProxy(parinte.sproxy, int.Parse(parinte.sport));
						}
						// Default Windows credentials go to the proxy first and are replaced below
						// when the parent has an explicit proxy user and password.
						objReq.Proxy.Credentials =  CredentialCache.DefaultCredentials;
						if(parinte.suser.Length>0 && parinte.spass.Length>0)
						{
							objReq.Proxy.Credentials = new NetworkCredential(parinte.suser, parinte.spass);
						}

						WebResponse objResp = null;
						try 
						{
							// Responses that are not HTTP responses set only the message in the
							// else branch. They leave par true.
							objResp = objReq.GetResponse();
							if (objResp is System.Net.HttpWebResponse)
							{
								label3.Text="Update in progress ...";
								Stream receiveStream = objResp.GetResponseStream();
								Encoding encode = System.Text.Encoding.GetEncoding("utf-8");
								StreamReader sr = new StreamReader(receiveStream, encode);
								// The whole body is read in 256-character chunks and concatenated
								// into str.
								char[] read = new char[256];
								int count = sr.Read(read, 0, 256);
								string str="";
								while (count > 0)
								{
									string str1 = new String(read, 0, count);
									str+=str1;
									count = sr.Read(read, 0, 256);
								}
								sr.Close();
								objResp.Close();
								// Set before the code is inspected, so an NU answer also counts as
								// the server having been reached.
								par=false;
								// The server may wrap its answer in a bare html/body envelope;
								// stripping it leaves the three-letter status code at the start.
								str=str.Replace("<html><body>","").Replace("</body></html>","");
								// A body shorter than three characters makes Substring throw. The
								// exception lands in the catch below and starts the WebClient
								// retry for this server.
								String rez=str.Substring(0,3);
								switch ( rez )
								{
									case "DA1":
										str=str.Substring(3);
										label3.Text="Server "+(i+1).ToString()+" update succes";										
										groupBox1.Visible=true;
										richTextBox1.Visible=true;
										listView1.Visible=true;
										datac.Visible=true;
										richTextBox1.AppendText("\r\nOn "+(i+1).ToString()+" you have access to vehicles:\r\n\r\n");
										richTextBox1.AppendText("Car\tCompany");								
										// After "DA1" the body is a list of records, each ending
										// with '~' and holding "company;vehicle;table". For
										// example, "DA1A;V1;t1~B;V2;t2~" yields two rows. The loop
										// stops one short because the text after the last '~' is
										// empty.
										String []linii=str.Split('~');
										for(int l=0;l<linii.Length-1;l++)
										{
											String []valori=linii[l].Split(';');
											richTextBox1.AppendText("\r\n"+valori[1]+"\t"+valori[0]);
											bool b=true;
											// A vehicle already listed by an earlier server is
											// kept as it is, so the first server that reports a
											// vehicle owns its row.
											for(int k=0;k<listView1.Items.Count;k++)
											{
												if(listView1.Items[k].SubItems[1].Text==valori[1])
												{
													b=false;
													break;
												}
											}
											if(b)
											{
												// Column 3 records which server the row came from;
												// myMethod downloads that row's files from this
												// address.
												listView1.Items.Add(new ListViewItem(new String[] {valori[0],valori[1],valori[2],servere[i],""}));	
											}
										}
										break;
									// NU1 to NU4 only change the status label; no rows are added
									// and the result controls stay hidden. Any other code leaves
									// "Update in progress ...".
									case "NU1":
										label3.Text="Database error connect!";
										break;
									case "NU2":
										label3.Text="You have no database connection!";
										break;
									case "NU3":
										label3.Text="User-passord incorrect";
										break;
									case "NU4":
										label3.Text="User or password field is empty!";
										break;
								}
							}
							else
							{
								label3.Text = "Update no possible at this time or the server.txt file was damaged. Try later!";
							}
						}
						catch (Exception xex) 
						{
							// The exception text is shortened by scurteazaMesaj, and its wording
							// selects the hint shown to the user.
							String mess1=scurteazaMesaj(xex.ToString());
							if(mess1.IndexOf("The operation has timed-out")>=0)
							{
								MessageBox.Show(mess1+"\n\n\nNo access to server. Try later!","Probleme",MessageBoxButtons.OK,MessageBoxIcon.Warning);
							}
							else if(mess1.IndexOf("Not Found")>=0)
							{
								MessageBox.Show(mess1+"\n\n\nUpdate file was unauthorised moved!","Probleme",MessageBoxButtons.OK,MessageBoxIcon.Warning);
							}
							else if(mess1.IndexOf("proxy name could not be resolved")>=0)
							{
								MessageBox.Show(mess1+"\n\n\nProxy incorrect. Verify browser setting!","Probleme",MessageBoxButtons.OK,MessageBoxIcon.Warning);
							}
							else if(mess1.IndexOf("Unable to connect to the remote server")>=0)
							{
								MessageBox.Show(mess1+"\n\n\nYou have no internet access. Verify if you need a proxy!","Probleme",MessageBoxButtons.OK,MessageBoxIcon.Warning);
							}
							else
							{
								MessageBox.Show(mess1+"\n\n\nConnect error. Try later!","Probleme",MessageBoxButtons.OK,MessageBoxIcon.Warning);
							}
							try
							{
								// After the error message, the same login URL is fetched again
								// with WebClient, which uses its own default settings instead of
								// the proxy set up above.
								MessageBox.Show("Your computer have no all needed libraries\nor have some internet access restriction or some local restriction on your user\nWe will try to connect using another library and your browser settings");
								container.Text="";
								WebClient Client = new WebClient ();
								// The response is saved as temp/ssr.txt. A missing temp folder
								// makes this throw into the inner catch.
								Client.DownloadFile ("http://"+servere[i]+"/gps/logare.php?user="+Uri.EscapeDataString(user.Text)+"&pass="+Uri.EscapeDataString(pass.Text) ,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"ssr.txt");
								// Loading the file into the hidden text box makes container.Text
								// the response body.
								container.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"ssr.txt",RichTextBoxStreamType.PlainText);
								String str=container.Text.Replace("<html><body>","").Replace("</body></html>","");
								par=false;
								// Same status codes as the first path, with one difference: rows
								// are added here without checking whether the vehicle is already
								// listed.
								String rez=str.Substring(0,3);
								switch ( rez )
								{
									case "DA1":
										str=str.Substring(3);
										label3.Text="Server "+(i+1).ToString()+" update succes";										
										groupBox1.Visible=true;
										richTextBox1.Visible=true;
										listView1.Visible=true;
										datac.Visible=true;
										richTextBox1.AppendText("\r\nOn "+(i+1).ToString()+" you have access to vehicles:\r\n\r\n");
										richTextBox1.AppendText("Car\tCompany");								
										String []linii=str.Split('~');
										for(int l=0;l<linii.Length-1;l++)
										{
											String []valori=linii[l].Split(';');
											richTextBox1.AppendText("\r\n"+valori[1]+"\t"+valori[0]);
											listView1.Items.Add(new ListViewItem(new String[] {valori[0],valori[1],valori[2],servere[i],""}));	
										}
										break;
									case "NU1":
										label3.Text="Database error connect!";
										break;
									case "NU2":
										label3.Text="You have no database connection!";
										break;
									case "NU3":
										label3.Text="User-passord incorrect";
										break;
									case "NU4":
										label3.Text="User or password field is empty!";
										break;
								}
							}
							catch(Exception iex)
							{
								String mess=scurteazaMesaj(iex.ToString());
								MessageBox.Show(mess+"\n\n\nConnect error. Try later!","Probleme",MessageBoxButtons.OK,MessageBoxIcon.Warning);
							}
						}
						finally 
						{
							// Runs on success and on failure, so each server's response is closed
							// before the next server is tried.
							if (objResp != null) objResp.Close();
						}
					}					
				}
				else
				{
					// No request is made for any server in this case; only the fallback pass below
					// can still fill the list.
					MessageBox.Show("You have no network access. Verify:\n\n  1. if you have network card;\n  2. if the network cable is connected;\n  3. network settings are correct", "Eroare", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				// This pass runs only when no server gave a readable answer above. It tries every
				// server again through WebClient, each with its own error message.
				if(par==true)
				{
					for(int i=0;i<servere.Length;i++)
					{
						try
						{
							// The buffer is emptied first, so a failed load cannot leave the
							// previous server's text to be parsed.
							container.Text="";
							WebClient Client = new WebClient ();
							Client.DownloadFile ("http://"+servere[i]+"/gps/logare.php?user="+Uri.EscapeDataString(user.Text)+"&pass="+Uri.EscapeDataString(pass.Text) ,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"ssr.txt");
							container.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"ssr.txt",RichTextBoxStreamType.PlainText);
							String str=container.Text.Replace("<html><body>","").Replace("</body></html>","");
							String rez=str.Substring(0,3);
							switch ( rez )
							{
								case "DA1":
									str=str.Substring(3);
									label3.Text="Server "+(i+1).ToString()+" update succes";										
									groupBox1.Visible=true;
									richTextBox1.Visible=true;
									listView1.Visible=true;
									datac.Visible=true;
									richTextBox1.AppendText("\r\nOn "+(i+1).ToString()+" you have access to vehicles:\r\n\r\n");
									richTextBox1.AppendText("Car\tCompany");								
									String []linii=str.Split('~');
									for(int l=0;l<linii.Length-1;l++)
									{
										String []valori=linii[l].Split(';');
										richTextBox1.AppendText("\r\n"+valori[1]+"\t"+valori[0]);
										listView1.Items.Add(new ListViewItem(new String[] {valori[0],valori[1],valori[2],servere[i],""}));	
									}
									break;
								case "NU1":
									label3.Text="Database error connect!";
									break;
								case "NU2":
									label3.Text="You have no database connection!";
									break;
								case "NU3":
									label3.Text="User-passord incorrect";
									break;
								case "NU4":
									label3.Text="User or password field is empty!";
									break;
							}
						}
						catch(Exception iex)
						{
							String mess=scurteazaMesaj(iex.ToString());
							MessageBox.Show(mess+"\n\n\nConnect error. Try later!","Probleme",MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
					}	
				}
				// Every listed vehicle starts checked, so Get backs up all of them unless the user
				// unchecks some.
				for(int j=0;j<listView1.Items.Count;j++)
					listView1.Items[j].Checked=true;

				// Replacing the manager turns on ascending sorting on column 0 after all rows are
				// in place.
				m_sortMgr=new ListViewSortManager(listView1,new Type[] {typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort)},0,SortOrder.Ascending);
			}
		}

		/// <summary>
		/// Runs on the thread started by button2_Click and talks to the screen only through
		/// controlInvoker. For each day from `from` to `to` it fetches the position, event and
		/// discussion files of every checked row into date/Y/M/D. It then asks the parent to build
		/// that day's conflicts and, after the last day, may start the address download.
		/// </summary>
		public void myMethod()
		{
			// Code "30" with an empty payload clears the log before a new run.
			controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"30",""});
			// Today at midnight. The end date must come before it, so the last day allowed is
			// yesterday.
			String date1=DateTime.Today.Year.ToString()+"-"+DateTime.Today.Month.ToString()+"-"+DateTime.Today.Day.ToString()+" 00:00:00";
			DateTime date2;
			if(to.Value<DateTime.Parse(date1))
			{
				WebClient Client = new WebClient ();
				// Times of day are dropped, so each iteration handles one whole day from midnight.
				date2=DateTime.Parse(from.Value.Year.ToString()+"-"+from.Value.Month.ToString()+"-"+from.Value.Day.ToString()+" 00:00:00");
				// Both sides are compared at midnight. If `from` is later than `to`, no day is
				// processed, but the address-download check after the loop still runs.
				while(DateTime.Parse(DateToStringMySQL(date2)+" 00:00:00")<=DateTime.Parse(to.Value.Year.ToString()+"-"+to.Value.Month.ToString()+"-"+to.Value.Day.ToString()+" 00:00:00"))
				{					
					controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"3","\r\n"+date2.ToShortDateString()+"\r\n"});
					controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"1",date2.ToShortDateString()});
					// Every row's state is cleared at the start of each day, so an OK always
					// refers to the day currently shown.
					for(int i=0;i<listView1.Items.Count;i++)
					{
						controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"2",i.ToString()+"\t"});
					}
					// Tab-joined table names of the rows processed without error on this day. The
					// list goes to genereazaconflicte even when it is empty.
					string conflicte="";
					for(int i=0;i<listView1.Items.Count;i++)
					{
						// Unchecked rows get no download, no state and no mention in the log.
						if(listView1.Items[i].Checked==true)
						{						
							// Month and day folders are not zero-padded here; for example, month 3
							// gives the folder "3", unlike DateToStringMySQL.
							if(!Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()))
							{
								Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString());
							}
							if(!Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()))
							{
								Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString());
							}
							if(!Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()))
							{
								Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString());
							}							
							try
							{							
								// The table name is joined into local file paths, so a name with
								// separators, invalid characters, "." or ".." is refused. The
								// exception is reported as "There is no backup" for this row and
								// day.
								if(!isNumeFisier(listView1.Items[i].SubItems[2].Text))
								{
									throw new ArgumentException("Invalid table name");
								}
								// An existing local position file is never downloaded again, so
								// deleting the day folder is the way to refresh it.
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+listView1.Items[i].SubItems[2].Text+".txt"))
								{
									controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"3",listView1.Items[i].SubItems[2].Text+":\thave already local position-backup for "+date2.ToShortDateString()+"\r\n"});
								}
								else
								{
									try
									{
										// The compressed copy is tried first:
										// server/gps/firme/Y/M/D/company/table.zip, saved to the
										// day folder and extracted there.
										Client.DownloadFile ("http://"+listView1.Items[i].SubItems[3].Text+"/gps/firme/"+date2.Year.ToString()+"/"+date2.Month.ToString()+"/"+date2.Day.ToString()+"/"+listView1.Items[i].SubItems[0].Text+"/"+listView1.Items[i].SubItems[2].Text+".zip",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+listView1.Items[i].SubItems[2].Text+".zip");
										zipuire.Class1.UnZipFiles(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+listView1.Items[i].SubItems[2].Text+".zip",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString(),"ZIP_PASSWORD_PLACEHOLDER",true);
									}
									catch
									{
										// Any failure in the zip download or the extraction falls
										// back to the plain .txt. If this download also fails, the
										// outer catch reports no backup and skips the event and
										// discussion files for this row.
										Client.DownloadFile ("http://"+listView1.Items[i].SubItems[3].Text+"/gps/firme/"+date2.Year.ToString()+"/"+date2.Month.ToString()+"/"+date2.Day.ToString()+"/"+listView1.Items[i].SubItems[0].Text+"/"+listView1.Items[i].SubItems[2].Text+".txt",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+listView1.Items[i].SubItems[2].Text+".txt");
									}
									// Position lines are filtered after download. A line is kept
									// only when it has at least four tab fields and parinte.ll_s
									// gives field 2 strictly between -324000 and 324000 and field
									// 3 strictly between -648000 and 648000.
									if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+listView1.Items[i].SubItems[2].Text+".txt"))
									{
										// Kept lines go to a temporary file first, because the
										// source file is still being read.
										StreamWriter sw=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+listView1.Items[i].SubItems[2].Text+"_tolopatoton.txt");
										try
										{
											StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+listView1.Items[i].SubItems[2].Text+".txt");
											String input=null;
											String []parts=null;
											
											while ((input=sr.ReadLine())!=null)
											{
												parts = input.Split('\t');
												if(parts.Length>3 && parinte.ll_s(parts[2])< 324000d && parinte.ll_s(parts[2])+324000d>0d && parinte.ll_s(parts[3])< 648000d && parinte.ll_s(parts[3])+648000d>0d)
												{
													sw.WriteLine(input);
													sw.Flush();
												}
											}
											sr.Close();
											sr.Dispose();
											sw.Close();
											sw.Dispose();
										}
										finally
										{
											if (sw!=null) ((IDisposable)sw).Dispose();
										}
										// The original is deleted before the copy because
										// File.Copy without overwrite fails when the target
										// exists. The temporary file is removed afterwards.
										File.Delete(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+listView1.Items[i].SubItems[2].Text+".txt");
										String cf=Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+listView1.Items[i].SubItems[2].Text+"_tolopatoton.txt";
										File.Copy(cf,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+listView1.Items[i].SubItems[2].Text+".txt");
										File.Delete(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+listView1.Items[i].SubItems[2].Text+"_tolopatoton.txt");									
									}
									controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"3",listView1.Items[i].SubItems[2].Text+":\tThe backup for "+date2.ToShortDateString()+" was saved\r\n"});
								}
								// Event files use the "ev_" prefix and follow the same rules:
								// skipped when present locally, zip first, then plain .txt. They
								// are not filtered.
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+"ev_"+listView1.Items[i].SubItems[2].Text+".txt"))
								{
									controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"3",listView1.Items[i].SubItems[2].Text+":\thave already local event backup for "+date2.ToShortDateString()+"\r\n"});
								}
								else
								{
									try
									{
										Client.DownloadFile ("http://"+listView1.Items[i].SubItems[3].Text+"/gps/firme/"+date2.Year.ToString()+"/"+date2.Month.ToString()+"/"+date2.Day.ToString()+"/"+listView1.Items[i].SubItems[0].Text+"/ev_"+listView1.Items[i].SubItems[2].Text+".zip",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+"ev_"+listView1.Items[i].SubItems[2].Text+".zip");
										zipuire.Class1.UnZipFiles(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+"ev_"+listView1.Items[i].SubItems[2].Text+".zip",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString(),"ZIP_PASSWORD_PLACEHOLDER",true);
									}
									catch
									{
										Client.DownloadFile ("http://"+listView1.Items[i].SubItems[3].Text+"/gps/firme/"+date2.Year.ToString()+"/"+date2.Month.ToString()+"/"+date2.Day.ToString()+"/"+listView1.Items[i].SubItems[0].Text+"/ev_"+listView1.Items[i].SubItems[2].Text+".txt",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+"ev_"+listView1.Items[i].SubItems[2].Text+".txt");
									}
									controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"3",listView1.Items[i].SubItems[2].Text+":\tEvents backup for "+date2.ToShortDateString()+" was saved\r\n"});
								}
								// Discussion files use the "txt_" prefix with the same skip and
								// fallback rules, also without filtering.
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+"txt_"+listView1.Items[i].SubItems[2].Text+".txt"))
								{
									controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"3",listView1.Items[i].SubItems[2].Text+":\thave already local discution backup for "+date2.ToShortDateString()+"\r\n"});
								}
								else
								{
									try
									{
										Client.DownloadFile ("http://"+listView1.Items[i].SubItems[3].Text+"/gps/firme/"+date2.Year.ToString()+"/"+date2.Month.ToString()+"/"+date2.Day.ToString()+"/"+listView1.Items[i].SubItems[0].Text+"/txt_"+listView1.Items[i].SubItems[2].Text+".zip",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+"txt_"+listView1.Items[i].SubItems[2].Text+".zip");
										zipuire.Class1.UnZipFiles(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+"txt_"+listView1.Items[i].SubItems[2].Text+".zip",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString(),"ZIP_PASSWORD_PLACEHOLDER",true);
									}
									catch
									{
										Client.DownloadFile ("http://"+listView1.Items[i].SubItems[3].Text+"/gps/firme/"+date2.Year.ToString()+"/"+date2.Month.ToString()+"/"+date2.Day.ToString()+"/"+listView1.Items[i].SubItems[0].Text+"/txt_"+listView1.Items[i].SubItems[2].Text+".txt",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString()+Path.DirectorySeparatorChar+"txt_"+listView1.Items[i].SubItems[2].Text+".txt");
									}
									controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"3",listView1.Items[i].SubItems[2].Text+":\tDiscutions for "+date2.ToShortDateString()+" was saved\r\n"});
								}
								// OK is set only after all three file kinds were found locally or
								// downloaded without an exception.
								controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"2",i.ToString()+"\tOK"});							
								conflicte=conflicte+((conflicte.Length>0)?"\t":"")+listView1.Items[i].SubItems[2].Text;
							}
							catch
							{
								controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"3",listView1.Items[i].SubItems[2].Text+":\tThere is no backup for "+date2.ToShortDateString()+"\r\n"});
							}						
						}
					}
					// Called once per day after all rows, with the table names that finished
					// successfully.
					parinte.genereazaconflicte(date2, conflicte);

					date2=date2.AddDays(1);
				}
				try
				{
					// After the range, the parent's zone name selects an address package. It is
					// downloaded only when that zone's marker file under structura/zone/N does not
					// exist yet. Zones other than Romania, Austria and Moldova go straight to
					// "Backup complete".
					if(parinte.zonazoster=="Romania" && !File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"structura"+Path.DirectorySeparatorChar+"zone"+Path.DirectorySeparatorChar+"N"+Path.DirectorySeparatorChar+"L-35-125"+Path.DirectorySeparatorChar+"A"+Path.DirectorySeparatorChar+"a"+Path.DirectorySeparatorChar+"A.txt"))
					{
						controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"4","0"});
						// The handlers are attached to the WebClient used for the daily files
						// before the asynchronous download starts. Completed then continues the
						// work after this method has returned.
						Client.DownloadFileCompleted +=new System.ComponentModel.AsyncCompletedEventHandler(Completed);
						Client.DownloadProgressChanged+=new DownloadProgressChangedEventHandler(ProgressChanged);
						Client.DownloadFileAsync(new System.Uri("http://www.downloads.example/demo/download/add.zip"),Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"add.zip");
					}
					else if(parinte.zonazoster=="Austria" && !File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"structura"+Path.DirectorySeparatorChar+"zone"+Path.DirectorySeparatorChar+"N"+Path.DirectorySeparatorChar+"L-32-34"+Path.DirectorySeparatorChar+"D"+Path.DirectorySeparatorChar+"d"+Path.DirectorySeparatorChar+"A.txt"))
					{
						controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"4","0"});
						Client.DownloadFileCompleted +=new System.ComponentModel.AsyncCompletedEventHandler(Completed);
						Client.DownloadProgressChanged+=new DownloadProgressChangedEventHandler(ProgressChanged);
						Client.DownloadFileAsync(new System.Uri("http://www.downloads.example/demo/download/add_austria.zip"),Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"add.zip");
					}
					else if(parinte.zonazoster=="Moldova" && !File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"structura"+Path.DirectorySeparatorChar+"zone"+Path.DirectorySeparatorChar+"N"+Path.DirectorySeparatorChar+"L-32-33"+Path.DirectorySeparatorChar+"A"+Path.DirectorySeparatorChar+"c"+Path.DirectorySeparatorChar+"A.txt"))
					{
						controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"4","0"});
						Client.DownloadFileCompleted +=new System.ComponentModel.AsyncCompletedEventHandler(Completed);
						Client.DownloadProgressChanged+=new DownloadProgressChangedEventHandler(ProgressChanged);
						Client.DownloadFileAsync(new System.Uri("http://www.downloads.example/demo/download/add_moldova.zip"),Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"add.zip");
					}
					else
					{
						// Shown only when no address download is needed; otherwise Completed or
						// Completed2 shows the final message.
						MessageBox.Show("Backup complete");
					}
				}
				catch(Exception xe)
				{
					MessageBox.Show(xe.ToString());
				}
			}
			else
			{
				// The end date is today or later, so nothing is downloaded.
				MessageBox.Show("Data finala poate fi cel mai tarziu ziua de ieri");
			}
		}

		private static string scurteazaMesaj(string s)
		{
			int a=s.LastIndexOf(" in ");
			int b=s.LastIndexOf("\\");
			// Without " in ", or when the last backslash does not come after it, the text is
			// returned unchanged.
			if(a<0 || b-a-3<=0) return s;
			// Removes from just after " in " through the last backslash inclusive, which is b-a-3
			// characters.
			return s.Remove(a+4,b-a-3);
		}

		/// <summary>
		/// Accepts only a single file name component: not null, not empty, not "." or "..", and
		/// without any character from Path.GetInvalidFileNameChars, which includes '/' on every
		/// platform and '\' on Windows.
		/// </summary>
		private static bool isNumeFisier(string nume)
		{
			return nume!=null && nume.Length>0 && nume!="." && nume!=".." && nume.IndexOfAny(Path.GetInvalidFileNameChars())<0;
		}

		/// <summary>
		/// Mirrors the asynchronous download's percentage onto the progress bar shown by code "4".
		/// </summary>
		private void ProgressChanged(object sender,DownloadProgressChangedEventArgs e)
		{
			progressBar.Value=e.ProgressPercentage;
		}
		/// <summary>
		/// Handles the end of the add.zip download. It extracts the archive into temp, where
		/// add.txt is expected, distributes the address lines, removes add.txt and reports
		/// completion. e.Error is not checked: a failed download shows up as an extraction or later
		/// exception and leads to the plain-text fallback.
		/// </summary>
		private void Completed(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			try
			{
				// Extraction must produce temp/add.txt; generate_adrese does nothing when that
				// file is absent.
				Class1.UnZipFiles(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"add.zip",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp","ZIP_PASSWORD_PLACEHOLDER",true);				
				controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"4","0"});
				// Progress is reset to 0 first and is then driven line by line by generate_adrese.
				generate_adrese();
				controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"5","0"});
				MessageBox.Show("CC");				
				File.Delete(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"add.txt");
				MessageBox.Show("Backup complete");
			}
			catch
			{
				// Any exception in the steps above restarts the work from the zone's plain
				// add.txt, handled by Completed2. A zone name other than the three listed starts
				// no download, so nothing further happens.
				controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"4","0"});
				WebClient Client = new WebClient ();
				Client.DownloadFileCompleted +=new System.ComponentModel.AsyncCompletedEventHandler(Completed2);
				Client.DownloadProgressChanged+=new DownloadProgressChangedEventHandler(ProgressChanged2);
				if(parinte.zonazoster=="Romania")
				{
					Client.DownloadFileAsync(new System.Uri("http://www.downloads.example/demo/download/add.txt"),Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"add.txt");
				}
				else if(parinte.zonazoster=="Moldova")
				{
					Client.DownloadFileAsync(new System.Uri("http://www.downloads.example/demo/download/add_moldova.txt"),Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"add.txt");
				}
				else if(parinte.zonazoster=="Austria")
				{
					Client.DownloadFileAsync(new System.Uri("http://www.downloads.example/demo/download/add_austria.txt"),Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"add.txt");
				}
			}
		}


		/// <summary>
		/// Sorts the address lines of temp/add.txt into
		/// structura/zone/N/&lt;sheet&gt;/&lt;sub&gt;/&lt;sub&gt;/A.txt files. Only lines with
		/// exactly six '#' fields are used, and a line is written only when its target folder
		/// already exists.
		/// </summary>
		public void generate_adrese()
		{
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"add.txt"))
			{
				StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"add.txt");
				String input;
				String []parts=null;
				int j=0;
				while ((input=sr.ReadLine())!=null)
				{
					j++;
					controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"4",((int)Math.Round(((double)j)*100/1813612)).ToString()});
					parts = input.Split('#');
					String []paC2,pary;
					if(parts.Length==6)
					{
						// Fields 4 and 5 are parsed with the current culture's decimal separator
						// and multiplied by 3600 before being passed to zonag2.
						paC2=parinte.zonag2(double.Parse(parts[4])*3600,"N",double.Parse(parts[5])*3600,"E",3);
						pary = paC2[1].Split('-');												
						// zonag2's second result is split on '-'. The first three parts are
						// rejoined into the sheet folder name, and parts 3 and 4 name the two
						// subfolders. Lines whose folders do not exist are dropped.
						if(System.IO.Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"structura"+Path.DirectorySeparatorChar+"zone"+Path.DirectorySeparatorChar+"N"+Path.DirectorySeparatorChar+pary[0]+"-"+pary[1]+"-"+pary[2]+Path.DirectorySeparatorChar+pary[3]+Path.DirectorySeparatorChar+pary[4]))
						{
							// Existing A.txt files are appended to and missing ones are created,
							// so earlier addresses in a zone are never truncated.
							if(System.IO.File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"structura"+Path.DirectorySeparatorChar+"zone"+Path.DirectorySeparatorChar+"N"+Path.DirectorySeparatorChar+pary[0]+"-"+pary[1]+"-"+pary[2]+Path.DirectorySeparatorChar+pary[3]+Path.DirectorySeparatorChar+pary[4]+Path.DirectorySeparatorChar+"A.txt"))
							{
								StreamWriter sw=File.AppendText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"structura"+Path.DirectorySeparatorChar+"zone"+Path.DirectorySeparatorChar+"N"+Path.DirectorySeparatorChar+pary[0]+"-"+pary[1]+"-"+pary[2]+Path.DirectorySeparatorChar+pary[3]+Path.DirectorySeparatorChar+pary[4]+Path.DirectorySeparatorChar+"A.txt");
								try
								{
									sw.Write(input+"\r\n");
									sw.Flush();
									sw.Close();
								}
								finally
								{
									if (sw!=null) ((IDisposable)sw).Dispose();
								}
							}
							else
							{
								StreamWriter sw=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"structura"+Path.DirectorySeparatorChar+"zone"+Path.DirectorySeparatorChar+"N"+Path.DirectorySeparatorChar+pary[0]+"-"+pary[1]+"-"+pary[2]+Path.DirectorySeparatorChar+pary[3]+Path.DirectorySeparatorChar+pary[4]+Path.DirectorySeparatorChar+"A.txt");
								try
								{
									sw.Write(input+"\r\n");
									sw.Flush();
									sw.Close();
								}
								finally
								{
									if (sw!=null) ((IDisposable)sw).Dispose();
								}
							}
						}		
					}
				}
				sr.Close();
			}
		}

		private void ProgressChanged2(object sender,DownloadProgressChangedEventArgs e)
		{
			progressBar.Value=e.ProgressPercentage;
		}
		/// <summary>
		/// Final step of the plain-text fallback. It distributes add.txt, removes it, and also
		/// removes any add.zip left behind by Completed. File.Delete does not throw when add.txt is
		/// already missing.
		/// </summary>
		private void Completed2(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"4","0"});
			// If the download failed, add.txt is absent and generate_adrese writes nothing, but
			// "Backup complete" is still shown.
			generate_adrese();
			controlInvoker.Invoke(new MethodCallInvoker(UpdateUI),new Object[]{"5","0"});

			File.Delete(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"add.txt");

			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"add.zip"))
			{
				File.Delete(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"add.zip");
			}
			
			MessageBox.Show("Backup complete");
		}



		/// <summary>
		/// Starts myMethod on a new thread so the form keeps responding during downloads. The
		/// thread is a foreground thread, so the process stays alive until the thread finishes.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			myThread = new Thread(new ThreadStart(myMethod));     
			myThread.Start();
		}

		/// <summary>
		/// Checks every row, so the next Get backs up all listed vehicles.
		/// </summary>
		private void xpButton1_Click_1(object sender, System.EventArgs e)
		{
			for(int j=0;j<listView1.Items.Count;j++)
				listView1.Items[j].Checked=true;
		}

		/// <summary>
		/// Unchecks every row; a Get run then only creates the empty day folders... is not the
		/// case, because folders are made only for checked rows, so nothing is downloaded.
		/// </summary>
		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			for(int j=0;j<listView1.Items.Count;j++)
				listView1.Items[j].Checked=false;
		}

		/// <summary>
		/// Deletes the local date/Y/M/D and conflicte/zile/Y/M/D folders, with everything inside
		/// them, for every day in from..to after a confirmation. The same rule as myMethod applies:
		/// the last day may be at most yesterday.
		/// </summary>
		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show("Doriti intr-adevar sa stergeti toate datele si conflictele generate in intervalul "+parinte.DateToString(from.Value)+"<->"+parinte.DateToString(to.Value)+"?","Confirmare",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
			{
				String date1=DateTime.Today.Year.ToString()+"-"+DateTime.Today.Month.ToString()+"-"+DateTime.Today.Day.ToString()+" 00:00:00";
				DateTime date2;
				// Same midnight comparison as in myMethod: if the end date is today or later,
				// nothing is deleted.
				if(to.Value<DateTime.Parse(date1))
				{
					date2=DateTime.Parse(from.Value.Year.ToString()+"-"+from.Value.Month.ToString()+"-"+from.Value.Day.ToString()+" 00:00:00");
					while(DateTime.Parse(DateToStringMySQL(date2)+" 00:00:00")<=DateTime.Parse(to.Value.Year.ToString()+"-"+to.Value.Month.ToString()+"-"+to.Value.Day.ToString()+" 00:00:00"))
					{					
						try
						{
							// Both deletions share one try block. A missing date folder throws and
							// skips the conflict folder for that day, and every error is ignored
							// so the loop moves on to the next day.
							Directory.Delete(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString(),true);
							Directory.Delete(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+date2.Year.ToString()+Path.DirectorySeparatorChar+date2.Month.ToString()+Path.DirectorySeparatorChar+date2.Day.ToString(),true);
						}
						catch
						{
						}
						date2=date2.AddDays(1);
					}
					MessageBox.Show("Datele au fost sterse.");
				}
				else
				{
					MessageBox.Show("Data finala poate fi cel mai tarziu ziua de ieri.");
				}
			}
		}
	}
}
