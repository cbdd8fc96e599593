/*
 * Renames a car's files across a local backup tree, then rewrites references to the car's number
 * in the matching conflict-day files. On construction it applies the saved interface language by
 * swapping control captions from a translation table. It also fills the new-number list from the
 * first section of a cars list. Clicking the button validates the old number and recursively
 * renames matching .txt files under the data folder, recording each folder where the main file was
 * renamed. It then replaces the old number with the new one in the parallel conflict folders. The
 * counters changed and replaced and the folder list zilechanged are shared with the recursive
 * methods and reset before each run.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Joaqs.UI;

namespace SELNODEX
{
	public class rencar : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private Joaqs.UI.XpComboBox newnumber;
		private Joaqs.UI.XpTextBox xpTextBox8;
		private Joaqs.UI.XpTextBox xpTextBox9;
		private Joaqs.UI.XpTextBox oldnumber;
		internal Joaqs.UI.XpButton xpButton6;
		internal System.Windows.Forms.RichTextBox container;
		/// <summary>
		/// Language name read from the settings file; "romana" is the default and means no caption
		/// translation happens at startup.
		/// </summary>
		internal String limbaj="romana";
		/// <summary>
		/// Numeric language id from limbaje.txt; its column in meniu.txt is this value plus 3, and
		/// 0 means none was found.
		/// </summary>
		internal int index_limbaj=0;
		/// <summary>
		/// Number of folders where ChangeName renamed the main car file.
		/// </summary>
		internal int changed=0;
		/// <summary>
		/// Number of files that replaceinfiles rewrote and saved.
		/// </summary>
		internal int replaced=0;
		/// <summary>
		/// Newline-prefixed list of folders where the main file was renamed, e.g. "\nA\nB" after
		/// two renames.
		/// </summary>
		internal String zilechanged="";
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public rencar()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, because it walks the created controls to replace
			// their captions.
			setlanguage(0,"","");

				String[] linii;
				string[] linie0;
				// The hidden RichTextBox serves as a text buffer for the cars list.
				container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "cars.txt", RichTextBoxStreamType.PlainText);
				String text=container.Text.Substring(container.Text.IndexOf("<body>")+6);
				// When no "<br>" follows the first character, the body is shown as a message
				// without its closing tags and the list stays empty.
				if(text.IndexOf("<br>")<1)
				{
					MessageBox.Show(text.Replace("</body></html>",""));
					return;
				}
				// Section headings become line breaks and the remaining "<br>" become tabs. For
				// example, "Masini<br>AB1<br>CD2<br>Firme<br>X" becomes "AB1\tCD2\nX".
				text=text.Substring(0,text.IndexOf("</body>")).Replace("<br>Firme<br>","\n").Replace("<br>Subgrupuri-Masini<br>","\n").Replace("Masini<br>","").Replace("<br>Grupuri<br>","\n").Replace("<br>Grupuri-Subgrupuri<br>","\n").Replace("<br>Subgrupuri<br>","\n").Replace("<br>","\t");
				linii=text.Split('\n');
				newnumber.Items.Clear();
				// Only entries of the first section go into the combo box.
				linie0=linii[0].Split('\t');
				for(int i=0;i<linie0.Length;i++)
					newnumber.Items.Add(linie0[i]);


		}


		/// <summary>
		/// Recursively replaces the exact caption oldt with newt on the control and its
		/// descendants, including MenuStrip items and ListView column headers.
		/// </summary>
		public void ProcessControls(Control ctrl, string oldt, string newt)
		{
			if (ctrl.Text == oldt)
				ctrl.Text = newt;
			foreach (Control subC in ctrl.Controls)
			{
				if (subC.Text == oldt)
					subC.Text = newt;
				if (subC.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
					SetToolStripItems(((MenuStrip)subC).Items, oldt, newt);
				if (subC.GetType().ToString().ToLower().IndexOf("listview") >= 0)
					foreach (ColumnHeader jm in ((ListView)subC).Columns)
						if (jm.Text == oldt)
							jm.Text = newt;
				ProcessControls(subC, oldt, newt);
			}
		}

		/// <summary>
		/// Skips entries that are not ToolStripMenuItem and descends into submenus; errors are
		/// shown in a message box instead of propagating.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
		{
			try
			{
				foreach (object DDIitem in dropDownItems)
				{
					var asMenuItem = DDIitem as ToolStripMenuItem;
					if (asMenuItem != null)
					{
						if (asMenuItem.Text == oldt) asMenuItem.Text = newt;
						if (asMenuItem.HasDropDownItems)
							SetToolStripItems(asMenuItem.DropDownItems, oldt, newt);
					}
				}
			}
			catch (Exception ex) { MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error); }
		}


		/// <summary>
		/// With tip 0, it reads the saved language and translates captions from column 3 of
		/// meniu.txt to the language's column. With any other tip, it translates from oldL's column
		/// to newL's column.
		/// </summary>
		internal void setlanguage(int tip,String oldL,String newL){
			StreamReader sr;
			String line;
			StreamReader sr2;
			String line2;
			String[] elements2;
			StreamReader sr3;
			String line3;
			String[] elements3;
			int index1,index2;
			if(tip==0){
				if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt")){
					sr=File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
					line=null;
					while((line = sr.ReadLine()) != null){
						// The line must start with "Limbaj:" and be longer than 8 characters; e.g.
						// "Limbaj:\tenglish" gives "english".
						if(line.IndexOf("Limbaj:")==0 && line.Length > 8) {
							limbaj=line.Substring(7).Trim().Trim('\t');
							if(limbaj != "romana"){
								if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt")){
									sr2=File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
									line2=null;
									elements2=null;
									while((line2 = sr2.ReadLine()) != null){
										elements2 = line2.Split('\t');
										// Lines of limbaje.txt are id, tab, name; the first match
										// wins, and int.Parse throws on a non-numeric id.
										if(elements2.Length>1 && elements2[1] == limbaj){
											index_limbaj=int.Parse(elements2[0]);
											break;
										}
									}
									sr2.Close();
								}
								if(index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt")){
									sr3=File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
									line3=null;
									elements3=null;
									while((line3 = sr3.ReadLine()) != null){
										elements3 = line3.Split('\t');
										// Column 3 holds the designed caption; for id 2 the
										// translation is column 5, so the line needs more than 5
										// columns.
										if(elements3.Length>index_limbaj+3)
											ProcessControls(this, elements3[3],elements3[index_limbaj+3]);
									}
									sr3.Close();
								}
							}
						}
					}
					sr.Close();
				}
			} else {
				if(oldL != newL){
					if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config"+Path.DirectorySeparatorChar+"limbaje.txt")){
						sr2=File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
						line2 = null;
						elements2=null;
						index1 = -1;
						index2 = -1;
						while((line2 = sr2.ReadLine()) != null){
							elements2 = line2.Split('\t');
							// The loop does not break, so the last matching line for each language
							// wins.
							if(elements2.Length>1 && elements2[1] == oldL) {
								index1=int.Parse(elements2[0]);
							} else if(elements2.Length>1 && elements2[1] == newL){
								index2=int.Parse(elements2[0]);
							}
						}
						sr2.Close();
						// Both languages must be found; unlike startup, id 0 is accepted here.
						if(index1>=0 && index2>=0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt")){
							sr3=File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
							line3=null;
							elements3=null;
							while((line3 = sr3.ReadLine()) != null){
								elements3 = line3.Split('\t');
								if(elements3.Length>Math.Max(index1,index2)+3)
									ProcessControls(this, elements3[index1+3],elements3[index2+3]);
							}
							sr3.Close();
						}
					}
				}
			}
		}





		/// <summary>
		/// Renames oldname, ev_oldname and txt_oldname files with extension tip to their newname
		/// forms in this folder and every subfolder. Only the main file counts toward changed and
		/// zilechanged, and File.Move throws if the target already exists.
		/// </summary>
		public void ChangeName(string targetDirectory,string tip,string oldname,string newname) 
		{ 
			DirectoryInfo di = new DirectoryInfo(targetDirectory); 
			FileInfo rfile;
			String[] subdirs;

			FileInfo[] fi = di.GetFiles("*."+tip); 
			for(int i=0;i<fi.Length;i++) 
			{ 
				rfile=fi[i]; 
				// Names are compared with C# string equality, so case must match exactly.
				if(rfile.Name==oldname+"."+tip){
					changed++;
					zilechanged=zilechanged+"\n"+targetDirectory;
					File.Move(Convert.ToString(rfile.Directory) + Path.DirectorySeparatorChar + oldname + "." + tip , Convert.ToString(rfile.Directory) + Path.DirectorySeparatorChar + newname + "." + tip);
				}
				if(rfile.Name==("ev_"+oldname)+"."+tip)
					File.Move(Convert.ToString(rfile.Directory) + Path.DirectorySeparatorChar + "ev_" + oldname + "." + tip , Convert.ToString(rfile.Directory) + Path.DirectorySeparatorChar + "ev_" + newname + "." + tip);
				if(rfile.Name==("txt_"+oldname)+"."+tip)
					File.Move(Convert.ToString(rfile.Directory) + Path.DirectorySeparatorChar + "txt_" + oldname + "." + tip , Convert.ToString(rfile.Directory) + Path.DirectorySeparatorChar + "txt_" + newname + "." + tip);
			} 

			subdirs = Directory.GetDirectories(targetDirectory);
			foreach (string subdir in subdirs) {
				ChangeName(subdir,tip,oldname,newname);
			}
		}

		/// <summary>
		/// Loads each file with extension tip through the hidden box and applies the
		/// oldstring/newstring pairs by index. It saves only files whose text changed, and returns
		/// quietly for a missing folder.
		/// </summary>
		public void replaceinfiles(string targetDirectory,string tip,String[] oldstring,String[] newstring) 
		{
			DirectoryInfo di = new DirectoryInfo(targetDirectory);
			FileInfo rfile;
			String[] subdirs;
			bool modified;
			if(!Directory.Exists(targetDirectory))
				return;
			FileInfo[] fi = di.GetFiles("*."+tip);
			for(int i=0;i<fi.Length;i++)
			{
				rfile=fi[i];
				container.Text="";
				container.LoadFile(Convert.ToString(rfile.Directory) + Path.DirectorySeparatorChar + rfile.Name, RichTextBoxStreamType.PlainText);

				modified=false;
				for(int j=0;j<oldstring.Length;j++)
					if(container.Text!=container.Text.Replace(oldstring[j],newstring[j])){
						container.Text=container.Text.Replace(oldstring[j],newstring[j]);
						modified=true;
					}
				if(modified){
					replaced++;
					container.SaveFile(Convert.ToString(rfile.Directory) + Path.DirectorySeparatorChar + rfile.Name, RichTextBoxStreamType.PlainText);
				}
			}

			subdirs = Directory.GetDirectories(targetDirectory);
			foreach (string subdir in subdirs) {
				replaceinfiles(subdir, tip,oldstring,newstring);
			}
		}

		private void xpButton6_Click(object sender, System.EventArgs e)
		{
				String[] zile;
				oldnumber.Text=oldnumber.Text.Trim();
				if(oldnumber.Text.Length<1)
				{
					MessageBox.Show("Nu ati introdus nimic la numarul masinii!");
					return;
				}

				char c;
				int litere=0;
				for(int i=0;i<oldnumber.Text.Length;i++)
				{
					c=oldnumber.Text[i];
					// Only uppercase ASCII letters, digits and '-' are accepted; the reported
					// position is 1-based.
					if((c < '0' || c > '9') && (c < 'A' || c > 'Z') && c!='-')
					{
						MessageBox.Show("La numarul masinii pot fi introduse doar litere mari, cifre sau '-'\r\nPe pozitia "+(i+1).ToString()+" se afla `"+c+"` care nu se incadreaza in aceasta categorie!");
						return;
					}
					if(c >='A' && c<='Z')
						litere++;
				}
				if(litere==0)
				{
					MessageBox.Show("La numarul masinii trebuie sa fie si litere mari!");
					return;
				}
				if(newnumber.SelectedIndex<0)
				{
					MessageBox.Show("Nu ati ales noul numar!");
					return;
				}
				// This only warns; the rename still proceeds.
				if(oldnumber.Text.Replace("-","").ToLower()==newnumber.Text.Replace("-","").ToLower()){
					MessageBox.Show("Fostul numar este (ca fisier) acelasi cu noul numar");
				}
				changed=0;
				replaced=0;
				zilechanged="";
				// File names use the number without dashes and in lowercase, e.g. "AB-12-XYZ"
				// becomes "ab12xyz".
				ChangeName(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date", "txt", oldnumber.Text.Replace("-","").ToLower(), newnumber.Text.Replace("-","").ToLower());
				if(changed==0)
					MessageBox.Show("Nu exista nici o masina cu numarul "+oldnumber.Text+" in backup");
				else if(changed==1)
					MessageBox.Show("Numele masinii a fost schimbat in o zi.");
				else
					MessageBox.Show("Numele masinii a fost schimbat in "+changed.ToString()+" zile.");

				if(changed>0){
					// The leading newline is trimmed before splitting, so no empty first entry
					// appears.
					zile=zilechanged.Trim('\n').Split('\n');

					// Maps each renamed data folder to its conflict-day folder by replacing the
					// text "date" in its path. It replaces both the typed form and the file-name
					// form of the number.
					for(int i=0;i<zile.Length;i++)
						replaceinfiles(zile[i].Replace("date","conflicte" + Path.DirectorySeparatorChar + "zile"), "txt", new String[] {oldnumber.Text,oldnumber.Text.Replace("-","").ToLower()}, new String[] {newnumber.Text,newnumber.Text.Replace("-","").ToLower()});

					MessageBox.Show("Numele masinii a fost schimbat in "+replaced.ToString()+" fisiere din conflicte.");
				}

				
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
		private void InitializeComponent() {
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.container = new System.Windows.Forms.RichTextBox();
			this.newnumber = new Joaqs.UI.XpComboBox();
			this.xpTextBox8 = new Joaqs.UI.XpTextBox();
			this.xpTextBox9 = new Joaqs.UI.XpTextBox();
			this.oldnumber = new Joaqs.UI.XpTextBox();
			this.xpButton6 = new Joaqs.UI.XpButton();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.container);
			this.groupBox1.Controls.Add(this.newnumber);
			this.groupBox1.Controls.Add(this.xpTextBox8);
			this.groupBox1.Controls.Add(this.xpTextBox9);
			this.groupBox1.Controls.Add(this.oldnumber);
			this.groupBox1.Controls.Add(this.xpButton6);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(352, 78);
			this.groupBox1.TabIndex = 91;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Change car number on local back-up";
			// 
			// container
			// 
			this.container.Location = new System.Drawing.Point(322, 12);
			this.container.Name = "container";
			this.container.Size = new System.Drawing.Size(26, 18);
			this.container.TabIndex = 79;
			this.container.Text = "";
			this.container.Visible = false;
			// 
			// newnumber
			// 
			this.newnumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.newnumber.Location = new System.Drawing.Point(123, 48);
			this.newnumber.Name = "newnumber";
			this.newnumber.Size = new System.Drawing.Size(148, 21);
			this.newnumber.TabIndex = 78;
			// 
			// xpTextBox8
			// 
			this.xpTextBox8.ForeColor = System.Drawing.Color.SteelBlue;
			this.xpTextBox8.Location = new System.Drawing.Point(4, 24);
			this.xpTextBox8.Name = "xpTextBox8";
			this.xpTextBox8.ReadOnly = true;
			this.xpTextBox8.Size = new System.Drawing.Size(118, 20);
			this.xpTextBox8.TabIndex = 77;
			this.xpTextBox8.Text = "Old number";
			// 
			// xpTextBox9
			// 
			this.xpTextBox9.ForeColor = System.Drawing.Color.SteelBlue;
			this.xpTextBox9.Location = new System.Drawing.Point(4, 48);
			this.xpTextBox9.Name = "xpTextBox9";
			this.xpTextBox9.ReadOnly = true;
			this.xpTextBox9.Size = new System.Drawing.Size(118, 20);
			this.xpTextBox9.TabIndex = 77;
			this.xpTextBox9.Text = "New number";
			// 
			// oldnumber
			// 
			this.oldnumber.ForeColor = System.Drawing.Color.SteelBlue;
			this.oldnumber.Location = new System.Drawing.Point(123, 24);
			this.oldnumber.Name = "oldnumber";
			this.oldnumber.Size = new System.Drawing.Size(148, 20);
			this.oldnumber.TabIndex = 77;
			// 
			// xpButton6
			// 
			this.xpButton6.Location = new System.Drawing.Point(273, 48);
			this.xpButton6.Name = "xpButton6";
			this.xpButton6.Size = new System.Drawing.Size(75, 23);
			this.xpButton6.TabIndex = 62;
			this.xpButton6.Text = "Change";
			this.xpButton6.Click += new System.EventHandler(this.xpButton6_Click);
			// 
			// rencar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(352, 81);
			this.Controls.Add(this.groupBox1);
			this.Name = "rencar";
			this.Text = "rencar";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
