/*
 * A dialog lists pairs of rows from the parent geofpuncte form's listView1 whose dis_2p value,
 * rounded to one decimal, is at most the number in numericUpDown1. The constructor translates
 * captions with setlanguage, which reads the same config files as setmap and feeds each caption
 * pair to ProcessControls and SetToolStripItems, and then keeps the parent. Clicking Verifica
 * compares every pair of rows, fills lst_dubluri with the matches and repeats its rows as
 * tab-separated text in txt_dubluri.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;


using System.IO;

namespace SELNODEX            /// verificare_puncte
{
	public class verpuncte : System.Windows.Forms.Form
	{
		internal Joaqs.UI.XpButton xpButton1;
		/// <summary>
		/// Threshold for each pair's rounded value; range 0 to 10000, starting at 10, with label2
		/// showing "m" beside it.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// One row per matching pair: the first row's column 0, the second row's column 0 and the
		/// rounded value.
		/// </summary>
		private System.Windows.Forms.ListView lst_dubluri;
		private System.Windows.Forms.RichTextBox txt_dubluri;
		internal string limbaj = "romana";
		internal int index_limbaj = 0;
      /// <summary>
      /// Set by the constructor; Verifica reads its listView1 rows and calls its dis_2p.
      /// </summary>
      geofpuncte parinte=null;
      
      
		private System.ComponentModel.Container components = null;

		public verpuncte(geofpuncte parinte)
		{
			InitializeComponent();
			// Translation runs before the parent is stored since it only changes this form's
			// captions, including the column headers of lst_dubluri.
			setlanguage(0,"","");
         this.parinte=parinte;
		}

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
         this.xpButton1 = new Joaqs.UI.XpButton();
         this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
         this.label1 = new System.Windows.Forms.Label();
         this.lst_dubluri = new System.Windows.Forms.ListView();
         this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
         this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
         this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
         this.txt_dubluri = new System.Windows.Forms.RichTextBox();
         this.label2 = new System.Windows.Forms.Label();
         ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
         this.SuspendLayout();
         // 
         // xpButton1
         // 
         this.xpButton1.Location = new System.Drawing.Point(93, 246);
         this.xpButton1.Name = "xpButton1";
         this.xpButton1.Size = new System.Drawing.Size(106, 24);
         this.xpButton1.TabIndex = 2;
         this.xpButton1.Text = "Verifica";
         this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
         // 
         // numericUpDown1
         // 
         this.numericUpDown1.Location = new System.Drawing.Point(194, 7);
         this.numericUpDown1.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
         this.numericUpDown1.Name = "numericUpDown1";
         this.numericUpDown1.Size = new System.Drawing.Size(68, 20);
         this.numericUpDown1.TabIndex = 3;
         this.numericUpDown1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.numericUpDown1.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
         // 
         // label1
         // 
         this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.label1.Location = new System.Drawing.Point(4, 8);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(188, 18);
         this.label1.TabIndex = 4;
         this.label1.Text = "Perechi de puncte mai apropiate de:";
         // 
         // lst_dubluri
         // 
         this.lst_dubluri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
         this.lst_dubluri.FullRowSelect = true;
         this.lst_dubluri.GridLines = true;
         this.lst_dubluri.Location = new System.Drawing.Point(4, 32);
         this.lst_dubluri.MultiSelect = false;
         this.lst_dubluri.Name = "lst_dubluri";
         this.lst_dubluri.Size = new System.Drawing.Size(286, 92);
         this.lst_dubluri.TabIndex = 5;
         this.lst_dubluri.UseCompatibleStateImageBehavior = false;
         this.lst_dubluri.View = System.Windows.Forms.View.Details;
         // 
         // columnHeader1
         // 
         this.columnHeader1.Text = "P1";
         this.columnHeader1.Width = 100;
         // 
         // columnHeader2
         // 
         this.columnHeader2.Text = "P2";
         this.columnHeader2.Width = 100;
         // 
         // columnHeader3
         // 
         this.columnHeader3.Text = "d";
         // 
         // txt_dubluri
         // 
         this.txt_dubluri.Location = new System.Drawing.Point(4, 130);
         this.txt_dubluri.Name = "txt_dubluri";
         this.txt_dubluri.Size = new System.Drawing.Size(286, 104);
         this.txt_dubluri.TabIndex = 6;
         this.txt_dubluri.Text = "";
         // 
         // label2
         // 
         this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.label2.Location = new System.Drawing.Point(264, 8);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(26, 18);
         this.label2.TabIndex = 7;
         this.label2.Text = "m";
         this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // verpuncte
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.ClientSize = new System.Drawing.Size(292, 273);
         this.Controls.Add(this.label2);
         this.Controls.Add(this.txt_dubluri);
         this.Controls.Add(this.lst_dubluri);
         this.Controls.Add(this.label1);
         this.Controls.Add(this.numericUpDown1);
         this.Controls.Add(this.xpButton1);
         this.Name = "verpuncte";
         this.Text = "verpuncte";
         ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
         this.ResumeLayout(false);

		}
		#endregion
      
      
      
      /// <summary>
      /// Schimba text in toate controalele
      /// </summary>
      public void ProcessControls(Control ctrl,string oldt,string newt) 
		{
			// The root and then each child are compared by exact text, and recursion covers every
			// nested level.
			if(ctrl.Text==oldt)
			{
				ctrl.Text=newt;
			}
			foreach(Control c in ctrl.Controls)
			{
				if (c.Text == oldt)
				{
					c.Text = newt;
				}
				if(c.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
				{
					SetToolStripItems(((MenuStrip)c).Items,oldt,newt);
				}
            // Column headers are not controls, so each ListView's headers are checked separately.
            if (c.GetType().ToString().ToLower().IndexOf("listview") >= 0)
            {
               foreach (ColumnHeader ch in ((ListView)c).Columns)
               {
                  if (ch.Text == oldt)
                  {
                     ch.Text = newt;
                  }
               }
            }
				ProcessControls(c,oldt,newt);
			}
		}

		/// <summary>
		/// Only ToolStripMenuItem entries are renamed, and their drop-downs are handled
		/// recursively; an exception is reported in a message box and ends the walk.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt)
		{
			try
			{
				foreach (object obj in dropDownItems)
				{
					ToolStripMenuItem toolStripMenuItem = obj as ToolStripMenuItem;
					if (toolStripMenuItem != null)
					{
						if (toolStripMenuItem.Text == oldt)
						{
							toolStripMenuItem.Text = newt;
						}
						if (toolStripMenuItem.HasDropDownItems)
						{
							SetToolStripItems(toolStripMenuItem.DropDownItems,oldt,newt);
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Hand);
			}
		}
		/// <summary>
		/// Seteaza limba din care se ia mesajele
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			// tip 0 reads the saved language; any other tip retranslates from oldL to newL and
			// does nothing when the two are equal.
			if (tip == 0)
			{
					if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
					{
						StreamReader streamReader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
						string text;
						while ((text = streamReader.ReadLine()) != null)
						{
							// The value after the seven-character "Limbaj:" prefix is trimmed of
							// spaces and tabs.
							if (text.IndexOf("Limbaj:") == 0 && text.Length > 8)
							{
                              this.limbaj = text.Substring(7).Trim().Trim(new char[]
								{
									'\t'
								});
								if (!(this.limbaj == "romana"))
								{
									if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
									{
										StreamReader streamReader2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
										string text2;
										string[] array = null;
										while ((text2 = streamReader2.ReadLine()) != null)
										{
											array = text2.Split(new char[]
											{
												'\t'
											});
											// The first limbaje.txt line whose second column
											// equals the language supplies its number in the first
											// column.
											if (array.Length > 1 && array[1] == this.limbaj)
											{
												this.index_limbaj = int.Parse(array[0]);
												break;
											}
										}
										streamReader2.Close();
									}
									if (this.index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
									{
										StreamReader streamReader3 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
										string text3;
										string[] array2 = null;
										while ((text3 = streamReader3.ReadLine()) != null)
										{
											array2 = text3.Split(new char[]
											{
												'\t'
											});
											// Column 3 is the base caption and column index+3 its
											// translation; shorter lines are skipped.
											if (array2.Length > this.index_limbaj + 3)
												ProcessControls(this,array2[3],array2[this.index_limbaj + 3]);
										}
										streamReader3.Close();
									}
								}
							}
						}
						streamReader.Close();
					}
			}
			else
			{
				if (oldL != newL)
				{
					if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
					{
						StreamReader streamReader4 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
						string text4;
						string[] array3 = null;
						int num = -1;
						int num2 = -1;
						while ((text4 = streamReader4.ReadLine()) != null)
						{
							array3 = text4.Split(new char[]
							{
								'\t'
							});
							// Because of the else, one line can set only one of the two numbers.
							if (array3.Length > 1 && array3[1] == oldL)
							{
								num = int.Parse(array3[0]);
							}
							else
							{
								if (array3.Length > 1 && array3[1] == newL)
								{
									num2 = int.Parse(array3[0]);
								}
							}
						}
						streamReader4.Close();
						// Both numbers must be found; 0 refers to the base column 3.
						if (num >= 0 && num2 >= 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
						{
							StreamReader streamReader5 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
							string text5;
							string[] array4 = null;
							while ((text5 = streamReader5.ReadLine()) != null)
							{
								array4 = text5.Split(new char[]
								{
									'\t'
								});
								// Both columns num+3 and num2+3 must exist, so the larger number
								// decides the minimum line length.
								if (array4.Length > Math.Max(num, num2) + 3)
									ProcessControls(this,array4[num + 3],array4[num2 + 3]);
							}
							streamReader5.Close();
						}
					}
				}
			}
		}

      private void xpButton1_Click(object sender, System.EventArgs e)
      {
         // Previous results are cleared so each click starts over.
         lst_dubluri.Items.Clear();
         txt_dubluri.Text = "";
         // Only pairs with i < j are compared, so each pair appears once and no row is compared
         // with itself; n rows give n(n-1)/2 comparisons, for example 4 rows give 6, and 0 or 1
         // row gives none.
         for (int i = 0; i < parinte.listView1.Items.Count - 1; i++)
         {
            for (int j = i + 1; j < parinte.listView1.Items.Count; j++)
            {
               // A pair whose columns are missing or do not parse, or whose dis_2p call throws, is
               // skipped silently and the loops continue.
               try
               {
                  // Columns 9 and 10 of both rows are parsed as double and passed to dis_2p; the
                  // result is rounded to one decimal, so 9.96 becomes 10.0 and still passes a
                  // threshold of 10.
                  decimal d = (decimal)Math.Round(parinte.dis_2p(
                     double.Parse(parinte.listView1.Items[i].SubItems[9].Text),
                     double.Parse(parinte.listView1.Items[i].SubItems[10].Text),
                     double.Parse(parinte.listView1.Items[j].SubItems[9].Text),
                     double.Parse(parinte.listView1.Items[j].SubItems[10].Text)
                     ), 1);
                  // The comparison is inclusive, so a pair exactly at the threshold is listed.
                  if (d <= this.numericUpDown1.Value)
                  {
                     lst_dubluri.Items.Add(new ListViewItem(new string[]{
                     parinte.listView1.Items[i].SubItems[0].Text,
                     parinte.listView1.Items[j].SubItems[0].Text,
                     d.ToString()
                  }));
                  }
               }
               catch { }
            }
         }
         // Each listed pair becomes one line of P1, P2 and d separated by tabs and ending in CRLF.
         for (int i = 0; i < lst_dubluri.Items.Count; i++)
         {
            txt_dubluri.AppendText(lst_dubluri.Items[i].SubItems[0].Text + "\t" +
               lst_dubluri.Items[i].SubItems[1].Text + "\t" + lst_dubluri.Items[i].SubItems[2].Text + "\r\n");
         }
      }
   }
}
