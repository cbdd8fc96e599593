/*
 * Shows a checkable list whose hidden second column holds a target that the SHOW button passes to
 * Process.Start for each checked row. After the designer builds the controls, the constructor
 * calls setlanguage, which reads files from the config folder of the current directory and uses
 * ProcessControls and SetToolStripItems to swap each matching control, menu item or list column
 * caption for its translation. Matching is on whole captions only.
 */
namespace SELNODEX
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Joaqs.UI;

	public class camere : System.Windows.Forms.Form
	{
		/// <summary>
		/// Internal, so other classes in the assembly can reach it; the click handler reads
		/// SubItems[1] of every checked row, so each row needs at least two subitems.
		/// </summary>
		internal System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private Joaqs.UI.XpButton xpButton1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Language name read from setari_curente.txt; while it equals romana the captions are left
		/// as designed.
		/// </summary>
		internal string limbaj="romana";
		/// <summary>
		/// Index of limbaj in limbaje.txt; it stays 0 when no row matches, and 0 also skips the tip
		/// 0 translation pass.
		/// </summary>
		internal int index_limbaj=0;

		public camere()
		{
			// Controls must exist before setlanguage runs, because ProcessControls only renames
			// what is already in this.Controls.
			InitializeComponent();
			setlanguage(0,"","");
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
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader1,
																						 this.columnHeader2});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Top;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(284, 234);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Denumire";
			this.columnHeader1.Width = 280;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Adresa";
			this.columnHeader2.Width = 0;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(78, 235);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(129, 23);
			this.xpButton1.TabIndex = 1;
			this.xpButton1.Text = "SHOW";
			this.xpButton1.UseVisualStyleBackColor = true;
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// camere
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.listView1);
			this.Name = "camere";
			this.Text = "camere";
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Replaces the caption oldt with newt on ctrl and on every descendant, depth-first; menu
		/// strips and list view column headers get their own handling because their texts are not
		/// child controls. The comparison is exact and case-sensitive.
		/// </summary>
		public  void ProcessControls(Control ctrl, string oldt, string newt)
		{
			if (ctrl.Text==oldt)
				ctrl.Text=newt;
			foreach (Control ctrl1 in ctrl.Controls)
			{					
				if (ctrl1.Text==oldt)
					ctrl1.Text = newt;
				
				if (ctrl1.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
					SetToolStripItems(((MenuStrip)ctrl1).Items, oldt, newt);

				if (ctrl1.GetType().ToString().ToLower().IndexOf("listview")>=0)					
					foreach (ColumnHeader ch in ((ListView)ctrl1).Columns)
						if (ch.Text==oldt)
							ch.Text = newt;

				ProcessControls(ctrl1,oldt,newt);
			}
		}

		

		/// <summary>
		/// Descends only through ToolStripMenuItem entries, so other item types are skipped. An
		/// exception ends the walk of this collection and is shown in a message box titled with the
		/// method name.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
		{
			try
			{
				foreach (object item in dropDownItems)
				{
					ToolStripMenuItem t = item as ToolStripMenuItem;
					if (t != null)
					{
						if (t.Text == oldt) t.Text = newt;
						if (t.HasDropDownItems)
							SetToolStripItems(t.DropDownItems, oldt, newt);
					}
				}
			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message,"SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}
		/// <summary>
		/// tip 0 applies the saved language to a freshly built form, translating from field 3 of
		/// meniu.txt; any other tip translates from oldL to newL. All files come from config under
		/// the current working directory, so the result depends on where the process was started.
		/// </summary>
		internal void setlanguage(int tip, string oldL, string newL)
		{

			if (tip==0)
			{
				if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					System.IO.StreamReader objReader =  System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt");
					String sLine = null;
					
					while ((sLine = objReader.ReadLine()) != null) 
					{ 
						// The name is everything after the 7-character prefix, trimmed, so
						// "Limbaj: english" yields "english".
						if (sLine.IndexOf("Limbaj:")==0 && sLine.Length > 8 ) 
						{
							limbaj=sLine.Substring(7).Trim().Trim('\t');					
							if (limbaj !="romana")
							{

								if (System.IO.File.Exists(
									System.IO.Directory.GetCurrentDirectory()+
									System.IO.Path.DirectorySeparatorChar+
									"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									System.IO.StreamReader objReader1 = 
										System.IO.File.OpenText(
										System.IO.Directory.GetCurrentDirectory()+
										System.IO.Path.DirectorySeparatorChar+"config"+
										System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
									String sLine1 = null;
									String [] split1 = null;
					
									
									while ((sLine1 = objReader1.ReadLine()) != null) 
									{
										// Rows are tab-separated, with the index in field 0 and
										// the name in field 1; int.Parse throws on a non-numeric
										// index, and the first matching row wins.
										split1 = sLine1.Split('	');
										if (split1.Length>1)
											if (split1[1]==limbaj) 
											{
												index_limbaj=int.Parse(split1[0]);
												break;
											}
					
									}

									objReader1.Close();
								}

								if (index_limbaj >0 &&
									System.IO.File.Exists(
									System.IO.Directory.GetCurrentDirectory()+
									System.IO.Path.DirectorySeparatorChar+
									"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt")
									)
								{
									System.IO.StreamReader objReader1 = 
										System.IO.File.OpenText(
										System.IO.Directory.GetCurrentDirectory()+
										System.IO.Path.DirectorySeparatorChar+"config"+
										System.IO.Path.DirectorySeparatorChar+"meniu.txt");
									String sLine1 = null;
									String [] split1 = null;
					
									
									while ((sLine1 = objReader1.ReadLine()) != null) 
									{
										split1 = sLine1.Split('	');
										// A language with index n sits in field n+3. With
										// index_limbaj 2 this reads field 5, so a row needs more
										// than 5 fields; shorter rows are skipped.
										if (split1.Length > index_limbaj+3)
											ProcessControls(this,split1[3],split1[index_limbaj+3]);

									}

									objReader1.Close();
								}
							}
						}
					}

					objReader.Close();
				}
			}
			else
			{
				// Both indices start at -1, and the pass runs only if both names were found. Here
				// index 0 counts as found.
				if (oldL!=newL)
				{
					if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
						{
							System.IO.StreamReader objReader1 = 
								System.IO.File.OpenText(
								System.IO.Directory.GetCurrentDirectory()+
								System.IO.Path.DirectorySeparatorChar+"config"+
								System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
							String sLine1 = null;
							String [] split1 = null;
							int index_sursa=-1;
							int index_destinatie=-1;
					
									
							while ((sLine1 = objReader1.ReadLine()) != null) 
							{
								split1 = sLine1.Split('	');
								if (split1.Length>1)
								{
									if (split1[1]==oldL)
									{ 
										index_sursa=int.Parse(split1[0]);
									}
									else if (split1[1]==newL) 
									{
										index_destinatie=int.Parse(split1[0]);
									} 
								}
					
							}

							objReader1.Close();
						

							if (index_sursa>=0 && index_destinatie>=0 &&
								System.IO.File.Exists(
								System.IO.Directory.GetCurrentDirectory()+
								System.IO.Path.DirectorySeparatorChar+
								"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt")
								)
						{
							System.IO.StreamReader objReader2 = 
								System.IO.File.OpenText(
								System.IO.Directory.GetCurrentDirectory()+
								System.IO.Path.DirectorySeparatorChar+"config"+
								System.IO.Path.DirectorySeparatorChar+"meniu.txt");
							String sLine2 = null;
							String [] split2 = null;
					
									
							while ((sLine2 = objReader2.ReadLine()) != null) 
							{
								split2 = sLine2.Split('	');
								if (split2.Length > Math.Max(index_sursa, index_destinatie)+3)
									ProcessControls(this,split2[index_sursa+3],split2[index_destinatie+3]);

							}

							objReader2.Close();
						}
					}
				}	
			}
		}

		/// <summary>
		/// Each checked row's hidden Adresa subitem is handed to Process.Start.
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			for (int i=0;i<listView1.CheckedItems.Count;i++)
				System.Diagnostics.Process.Start(listView1.CheckedItems[i].SubItems[1].Text);
		}

	}

}
