/*
 * Defines a dialog for editing one reporting zone: its name, details, a list of coordinate points
 * (one per line), a trigger event, an action and an action address. The constructor builds the
 * controls, then swaps their labels for the language named in the config files, and keeps the
 * owning EditGroup. Each button tells the owner what happened by writing "save", "delete" or
 * "close" into parinte.actiunezona before closing. Save also writes the zone as one "<br>"-joined
 * record into parinte.zonaveche. Picking DepasireViteza in the event list shows a speed box, and
 * its value is added to the saved event text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Joaqs.UI;


namespace SELNODEX
{
	/// <summary>
	/// Fields marked internal can be read or filled by other code in the assembly; the private ones
	/// are only fixed labels and buttons.
	/// </summary>
	public class zonadef : System.Windows.Forms.Form
	{
		private Joaqs.UI.InputTextBox inputTextBox1;
		internal Joaqs.UI.InputTextBox car;
		internal Joaqs.UI.InputTextBox zona;
		private Joaqs.UI.InputTextBox inputTextBox4;
		private Joaqs.UI.InputTextBox inputTextBox5;
		private Joaqs.UI.InputTextBox inputTextBox8;
		internal System.Windows.Forms.RichTextBox detalii;
		internal System.Windows.Forms.RichTextBox coordonate;
		private Joaqs.UI.InputTextBox inputTextBox9;
		private Joaqs.UI.InputTextBox inputTextBox10;
		internal Joaqs.UI.XpComboBox eveniment;
		internal Joaqs.UI.XpComboBox actiune;
		private Joaqs.UI.XpButton xpButton1;
		private Joaqs.UI.XpButton xpButton2;
		private Joaqs.UI.InputTextBox lbl_adresa;
		internal Joaqs.UI.InputTextBox adresa;
		private EditGroup parinte;
		private XpButton xpButton3;
      internal NumericUpDown viteza;
      private XpTextBox tipviteza;
      /// <summary>
      /// Starts as "romana" with index 0, which means no relabelling; only setlanguage changes
      /// these values, when the config files name another language.
      /// </summary>
      internal string limbaj="romana";
      internal int index_limbaj=0;
      private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first, because setlanguage walks the controls it creates
		/// and matches their Romanian texts.
		/// </summary>
		public zonadef(EditGroup parinte)
		{
			InitializeComponent();
         setlanguage(0, "", "");
			this.parinte=parinte;
		}
		
		/// <summary>
		/// Disposes only the designer container, and only when called with disposing true;
		/// base.Dispose releases the form and its controls.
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
		/// The read-only InputTextBoxes act as labels, and their Romanian texts are the keys that
		/// setlanguage looks up in meniu.txt. viteza allows 0 to 1000, starts at 50 and is hidden
		/// until the speed event is chosen.
		/// </summary>
		private void InitializeComponent()
		{
         this.inputTextBox1 = new Joaqs.UI.InputTextBox();
         this.car = new Joaqs.UI.InputTextBox();
         this.zona = new Joaqs.UI.InputTextBox();
         this.inputTextBox4 = new Joaqs.UI.InputTextBox();
         this.inputTextBox5 = new Joaqs.UI.InputTextBox();
         this.inputTextBox8 = new Joaqs.UI.InputTextBox();
         this.detalii = new System.Windows.Forms.RichTextBox();
         this.coordonate = new System.Windows.Forms.RichTextBox();
         this.lbl_adresa = new Joaqs.UI.InputTextBox();
         this.adresa = new Joaqs.UI.InputTextBox();
         this.inputTextBox9 = new Joaqs.UI.InputTextBox();
         this.inputTextBox10 = new Joaqs.UI.InputTextBox();
         this.eveniment = new Joaqs.UI.XpComboBox();
         this.actiune = new Joaqs.UI.XpComboBox();
         this.xpButton1 = new Joaqs.UI.XpButton();
         this.xpButton2 = new Joaqs.UI.XpButton();
         this.xpButton3 = new Joaqs.UI.XpButton();
         this.viteza = new System.Windows.Forms.NumericUpDown();
         this.tipviteza = new Joaqs.UI.XpTextBox();
         ((System.ComponentModel.ISupportInitialize)(this.viteza)).BeginInit();
         this.SuspendLayout();
         // 
         // inputTextBox1
         // 
         this.inputTextBox1.Location = new System.Drawing.Point(0, 2);
         this.inputTextBox1.Name = "inputTextBox1";
         this.inputTextBox1.ReadOnly = true;
         this.inputTextBox1.Size = new System.Drawing.Size(162, 20);
         this.inputTextBox1.TabIndex = 0;
         this.inputTextBox1.Text = "Car";
         // 
         // car
         // 
         this.car.Location = new System.Drawing.Point(164, 2);
         this.car.Name = "car";
         this.car.ReadOnly = true;
         this.car.Size = new System.Drawing.Size(295, 20);
         this.car.TabIndex = 0;
         // 
         // zona
         // 
         this.zona.Location = new System.Drawing.Point(164, 24);
         this.zona.Name = "zona";
         this.zona.Size = new System.Drawing.Size(295, 20);
         this.zona.TabIndex = 0;
         // 
         // inputTextBox4
         // 
         this.inputTextBox4.Location = new System.Drawing.Point(0, 24);
         this.inputTextBox4.Name = "inputTextBox4";
         this.inputTextBox4.ReadOnly = true;
         this.inputTextBox4.Size = new System.Drawing.Size(162, 20);
         this.inputTextBox4.TabIndex = 0;
         this.inputTextBox4.Text = "Nume";
         // 
         // inputTextBox5
         // 
         this.inputTextBox5.Location = new System.Drawing.Point(0, 46);
         this.inputTextBox5.Name = "inputTextBox5";
         this.inputTextBox5.ReadOnly = true;
         this.inputTextBox5.Size = new System.Drawing.Size(162, 20);
         this.inputTextBox5.TabIndex = 0;
         this.inputTextBox5.Text = "Detalii";
         // 
         // inputTextBox8
         // 
         this.inputTextBox8.Location = new System.Drawing.Point(0, 112);
         this.inputTextBox8.Name = "inputTextBox8";
         this.inputTextBox8.ReadOnly = true;
         this.inputTextBox8.Size = new System.Drawing.Size(162, 20);
         this.inputTextBox8.TabIndex = 0;
         this.inputTextBox8.Text = "Coordonate";
         // 
         // detalii
         // 
         this.detalii.Location = new System.Drawing.Point(164, 46);
         this.detalii.Name = "detalii";
         this.detalii.Size = new System.Drawing.Size(295, 64);
         this.detalii.TabIndex = 1;
         this.detalii.Text = "";
         // 
         // coordonate
         // 
         this.coordonate.Location = new System.Drawing.Point(164, 112);
         this.coordonate.Name = "coordonate";
         this.coordonate.ReadOnly = true;
         this.coordonate.Size = new System.Drawing.Size(295, 211);
         this.coordonate.TabIndex = 1;
         this.coordonate.Text = "";
         // 
         // lbl_adresa
         // 
         this.lbl_adresa.Location = new System.Drawing.Point(0, 371);
         this.lbl_adresa.Name = "lbl_adresa";
         this.lbl_adresa.ReadOnly = true;
         this.lbl_adresa.Size = new System.Drawing.Size(162, 20);
         this.lbl_adresa.TabIndex = 0;
         this.lbl_adresa.Text = "Adresa actiune";
         // 
         // adresa
         // 
         this.adresa.Location = new System.Drawing.Point(164, 371);
         this.adresa.Name = "adresa";
         this.adresa.Size = new System.Drawing.Size(295, 20);
         this.adresa.TabIndex = 0;
         // 
         // inputTextBox9
         // 
         this.inputTextBox9.Location = new System.Drawing.Point(0, 349);
         this.inputTextBox9.Name = "inputTextBox9";
         this.inputTextBox9.ReadOnly = true;
         this.inputTextBox9.Size = new System.Drawing.Size(162, 20);
         this.inputTextBox9.TabIndex = 0;
         this.inputTextBox9.Text = "Tip actiune";
         // 
         // inputTextBox10
         // 
         this.inputTextBox10.Location = new System.Drawing.Point(0, 327);
         this.inputTextBox10.Name = "inputTextBox10";
         this.inputTextBox10.ReadOnly = true;
         this.inputTextBox10.Size = new System.Drawing.Size(162, 20);
         this.inputTextBox10.TabIndex = 0;
         this.inputTextBox10.Text = "Eveniment";
         // 
         // eveniment
         // 
         this.eveniment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.eveniment.Items.AddRange(new object[] {
            "Intrare",
            "Iesire",
            "Ambele",
            "DepasireViteza"});
         this.eveniment.Location = new System.Drawing.Point(164, 327);
         this.eveniment.Name = "eveniment";
         this.eveniment.Size = new System.Drawing.Size(295, 21);
         this.eveniment.TabIndex = 2;
         this.eveniment.SelectedIndexChanged += new System.EventHandler(this.eveniment_SelectedIndexChanged);
         // 
         // actiune
         // 
         this.actiune.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.actiune.Items.AddRange(new object[] {
            "Email",
            "Beep",
            "SMS"});
         this.actiune.Location = new System.Drawing.Point(164, 349);
         this.actiune.Name = "actiune";
         this.actiune.Size = new System.Drawing.Size(295, 21);
         this.actiune.TabIndex = 2;
         // 
         // xpButton1
         // 
         this.xpButton1.Location = new System.Drawing.Point(122, 403);
         this.xpButton1.Name = "xpButton1";
         this.xpButton1.Size = new System.Drawing.Size(72, 24);
         this.xpButton1.TabIndex = 3;
         this.xpButton1.Text = "SAVE";
         this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
         // 
         // xpButton2
         // 
         this.xpButton2.Location = new System.Drawing.Point(266, 403);
         this.xpButton2.Name = "xpButton2";
         this.xpButton2.Size = new System.Drawing.Size(72, 24);
         this.xpButton2.TabIndex = 3;
         this.xpButton2.Text = "CANCEL";
         this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
         // 
         // xpButton3
         // 
         this.xpButton3.Location = new System.Drawing.Point(194, 403);
         this.xpButton3.Name = "xpButton3";
         this.xpButton3.Size = new System.Drawing.Size(72, 24);
         this.xpButton3.TabIndex = 3;
         this.xpButton3.Text = "DELETE";
         this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
         // 
         // viteza
         // 
         this.viteza.Location = new System.Drawing.Point(368, 328);
         this.viteza.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
         this.viteza.Name = "viteza";
         this.viteza.Size = new System.Drawing.Size(54, 20);
         this.viteza.TabIndex = 4;
         this.viteza.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.viteza.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
         this.viteza.Visible = false;
         // 
         // tipviteza
         // 
         this.tipviteza.Location = new System.Drawing.Point(422, 328);
         this.tipviteza.Name = "tipviteza";
         this.tipviteza.ReadOnly = true;
         this.tipviteza.Size = new System.Drawing.Size(37, 20);
         this.tipviteza.TabIndex = 5;
         this.tipviteza.Text = "Km/h";
         this.tipviteza.Visible = false;
         // 
         // zonadef
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.BackColor = System.Drawing.Color.Gainsboro;
         this.ClientSize = new System.Drawing.Size(461, 434);
         this.Controls.Add(this.tipviteza);
         this.Controls.Add(this.viteza);
         this.Controls.Add(this.xpButton1);
         this.Controls.Add(this.eveniment);
         this.Controls.Add(this.detalii);
         this.Controls.Add(this.inputTextBox1);
         this.Controls.Add(this.car);
         this.Controls.Add(this.zona);
         this.Controls.Add(this.inputTextBox4);
         this.Controls.Add(this.inputTextBox5);
         this.Controls.Add(this.inputTextBox8);
         this.Controls.Add(this.coordonate);
         this.Controls.Add(this.lbl_adresa);
         this.Controls.Add(this.adresa);
         this.Controls.Add(this.inputTextBox9);
         this.Controls.Add(this.inputTextBox10);
         this.Controls.Add(this.actiune);
         this.Controls.Add(this.xpButton2);
         this.Controls.Add(this.xpButton3);
         this.Name = "zonadef";
         this.Text = "Definire zona raportare";
         ((System.ComponentModel.ISupportInitialize)(this.viteza)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();

		}
		#endregion

      /// <summary>
      /// Recursively replaces any text exactly equal to oldt with newt on ctrl, on every child
      /// control, on menu-strip items and on ListView column headers. A partial match is left
      /// unchanged: "Car" changes, "Car 1" does not.
      /// </summary>
      public void ProcessControls(Control ctrl, string oldt, string newt)
      {
         if (ctrl.Text == oldt)
         {
            ctrl.Text = newt;
         }
         foreach (Control c in ctrl.Controls)
         {
            if (c.Text == oldt)
            {
               c.Text = newt;
            }
            // Finds the kind of control by looking for "menustrip" or "listview" in its
            // lower-cased full type name.
            if (c.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
               SetToolStripItems(((MenuStrip)c).Items, oldt, newt);
            if (c.GetType().ToString().ToLower().IndexOf("listview") >= 0)
               foreach (ColumnHeader ch in ((ListView)c).Columns)
               {
                  if (ch.Text == oldt)
                  {
                     ch.Text = newt;
                  }
               }
            ProcessControls(c, oldt, newt);
         }
      }

      /// <summary>
      /// Walks menu items depth-first. Entries that are not ToolStripMenuItem, such as separators,
      /// are skipped. Any exception is shown in a message box and is not passed to the caller.
      /// </summary>
      private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
      {
         try
         {
            foreach (object o in dropDownItems)
            {
               ToolStripMenuItem m = o as ToolStripMenuItem;
               if (m != null)
               {
                  if (m.Text == oldt)
                  {
                     m.Text = newt;
                  }
                  if (m.HasDropDownItems)
                  {
                     SetToolStripItems(m.DropDownItems, oldt, newt);
                  }
               }
            }
         }
         catch (Exception e)
         {
            MessageBox.Show(e.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }
      
      /// <summary>
      /// tip 0 reads the saved language at startup; any other tip switches the labels from language
      /// oldL to newL. Every path is config/... under the process's current working directory, not
      /// under the executable's folder. A missing file just leaves the labels as they are.
      /// </summary>
      internal void setlanguage(int tip, string oldL, string newL)
      {

         if (tip == 0)
         {
            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt"))
            {
               System.IO.StreamReader sr0 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt");
               string linie0 = null;
               while ((linie0 = sr0.ReadLine()) != null)
               {
                  // The line must start with "Limbaj:" and be longer than 8 characters.
                  // Substring(7) keeps the text after the colon, so "Limbaj: english" gives
                  // "english" after trimming.
                  if (linie0.IndexOf("Limbaj:") == 0 && linie0.Length > 8)
                  {
                     limbaj = linie0.Substring(7).Trim().Trim('\t');
                     if (limbaj != "romana")
                     {
                        if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                        {
                           System.IO.StreamReader sr10 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                           string linie10 = null;
                           string[] coloane10 = null;

                           while ((linie10 = sr10.ReadLine()) != null)
                           {
                              // Each limbaje.txt line is "index<TAB>name". int.Parse throws if a
                              // matching line's first column is not an integer.
                              coloane10 = linie10.Split('\t');
                              if (coloane10.Length > 1 && coloane10[1] == limbaj)
                              {
                                 index_limbaj = int.Parse(coloane10[0]);
                                 break;
                              }
                           }
                           sr10.Close();
                        }
                        // If no entry matched, index_limbaj stays 0 and the labels stay Romanian.
                        if (index_limbaj > 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                        {
                           System.IO.StreamReader sr11 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                           string linie11 = null;
                           string[] coloane11 = null;
                           while ((linie11 = sr11.ReadLine()) != null)
                           {
                              coloane11 = linie11.Split('\t');
                              // Column 3 of each meniu.txt line holds the Romanian label and
                              // column index_limbaj+3 the target language; a line with too few
                              // tab-separated columns is skipped.
                              if (coloane11.Length > index_limbaj + 3)
                                 ProcessControls(this, coloane11[3], coloane11[index_limbaj+3]);
                           }
                           sr11.Close();
                        }
                     }
                  }
               }
               sr0.Close();
            }
         }
         else
         {
            if (oldL != newL)
            {
               if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
               {
                  System.IO.StreamReader sr10 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                  string linie10 = null;
                  string[] coloane10 = null;
                  // Here index 0 is accepted, so a language listed as 0 can be the source or the
                  // target. With old 1 and new 2, column 4 is replaced by column 5 on every
                  // meniu.txt line that is long enough.
                  int index_old = -1, index_new = -1;
                  while ((linie10 = sr10.ReadLine()) != null)
                  {
                     coloane10 = linie10.Split('\t');
                     if (coloane10.Length > 1 && coloane10[1] == oldL)
                     {
                        index_old = int.Parse(coloane10[0]);
                     }
                     else
                        if (coloane10.Length > 1 && coloane10[1] == newL)
                        {
                           index_new = int.Parse(coloane10[0]);
                        }
                  }
                  sr10.Close();
                  if (index_old >= 0 && index_new >= 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                  {
                     System.IO.StreamReader sr11 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                     string linie11 = null;
                     string[] coloane11 = null;
                     while ((linie11 = sr11.ReadLine()) != null)
                     {
                        coloane11 = linie11.Split('\t');
                        if (coloane11.Length > Math.Max(index_old, index_new) + 3)
                           ProcessControls(this, coloane11[index_old+3], coloane11[index_new+3]);
                     }
                     sr11.Close();
                  }
               }
            }
         }
      }
        
      private void xpButton2_Click(object sender, System.EventArgs e)
      {
         parinte.actiunezona = "close";
         this.Close();
      }

      /// <summary>
      /// Each coordinate line must be "x,y", with exactly one comma and two numbers that
      /// double.Parse reads in the current culture. The first bad line shows a message and returns
      /// without closing, so the user can correct it.
      /// </summary>
      private void xpButton1_Click(object sender, System.EventArgs e)
      {
         parinte.actiunezona = "save";
         #region Verificare validitate puncte
         try
         {
            // The RichTextBox separates lines with '\n'. An empty box, or a trailing newline,
            // gives an empty line, which fails the two-coordinate check.
            string[] linii = coordonate.Text.Split('\n');
            for (int i = 0; i < linii.Length; i++)
            {
               string[] puncte = linii[i].Split(',');
               if (puncte.Length != 2)
               {
                  MessageBox.Show("Lista de coordonate ale zonei definite nu este corect formatata!\r\nLinia " +
                     (i + 1).ToString() + " are " + puncte.Length.ToString() + " coordonae in loc de 2!");
                  return;
               }
               double x, y;
               try
               {
                  x = double.Parse(puncte[0]);
               }
               catch
               {
                  MessageBox.Show("Lista de coordonate ale zonei definite nu este corect formatata!\r\nLa linia " +
                     (i + 1).ToString() + " prima coordonata nu este numar!");
                  return;
               }
               try
               {
                  y = double.Parse(puncte[1]);
               }
               catch
               {
                  MessageBox.Show("Lista de coordonate ale zonei definite nu este corect formatata!\r\nLa linia " +
                     (i + 1).ToString() + " a doua coordonata nu este numar!");
                  return;
               }
            }
            // Closes the polygon: for the lines "1,1", "2,2", "3,1", the code appends "\n1,1" so
            // the last point matches the first.
            if (linii[0] != linii[linii.Length - 1])
            {
               coordonate.Text = coordonate.Text + "\n" + linii[0];
            }
         }
         catch (Exception er)
         {
            MessageBox.Show("Lista de coordonate ale zonei definite nu este corect formatata!" +
               "\r\nEroare:\r\n" + er.ToString());
            return;
         }
         #endregion
         // The record is name<br>details<br>points<br>event<br>action<br>address, with the point
         // lines joined by ';'. For example:
         // "...<br>1,1;2,2;3,1;1,1<br>DepasireViteza(50)<br>Email<br>...". The speed in brackets
         // is added only for DepasireViteza.
         parinte.zonaveche = zona.Text + "<br>" + detalii.Text + "<br>" + coordonate.Text.Replace("\n", ";") + "<br>" +
            eveniment.Text + ((eveniment.Text == "DepasireViteza") ? "("+viteza.Value.ToString()+")" : "")+ "<br>" + actiune.Text + "<br>" + adresa.Text;
         this.Close();
      }

      private void xpButton3_Click(object sender, EventArgs e)
      {
         parinte.actiunezona = "delete";
         this.Close();
      }

      /// <summary>
      /// Narrowing the list to 204 ends it at x 368 (164+204), where viteza begins; tipviteza
      /// follows at 422 (368+54). Width 295 restores the full row.
      /// </summary>
      private void eveniment_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (eveniment.Text == "DepasireViteza")
         {
            eveniment.Width = 204;
            viteza.Visible = true;
            tipviteza.Visible = true;
         }
         else
         {
            eveniment.Width = 295;
            viteza.Visible = false;
            tipviteza.Visible = false;
         }
      }

	}
}
