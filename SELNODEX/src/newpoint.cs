/*
 * Collects a new point (name, county and address, X/Y, distance, time, details, type) and appends
 * it as one tab-separated line to clienti.txt in the working directory. The constructor first
 * relabels the form's controls from the config files for the chosen language. Two "+" buttons open
 * helper dialogs. One downloads locality lists for the selected county and hands them to an
 * address dialog. The other gathers the map names whose bounds contain the point and opens a map
 * dialog. The parent form supplies the server name, coordinate conversions and zone data, and
 * lat/lon carry the point's coordinates into the saved line and the map dialog.
 */
using System;
using System.Net;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;


namespace SELNODEX
{
    public class newpoint : System.Windows.Forms.Form
{
    #region Windows Form Designer generated code
    internal System.Windows.Forms.ComboBox tippunct;
    internal System.Windows.Forms.ComboBox judet;
    internal System.Windows.Forms.PictureBox photo;
    internal System.Windows.Forms.RichTextBox detalii;
    internal System.Windows.Forms.TextBox nume;
    internal System.Windows.Forms.TextBox adresa;
    internal System.Windows.Forms.TextBox x;
    internal System.Windows.Forms.TextBox y;
    internal System.Windows.Forms.TextBox distanta;
    internal System.Windows.Forms.TextBox timp;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label label12;
    private Joaqs.UI.XpButton canci;
    private Joaqs.UI.XpButton salvare;
    internal System.Windows.Forms.ListView lst_tip;
    private System.Windows.Forms.ColumnHeader columnHeader9;
    private System.Windows.Forms.ColumnHeader columnHeader10;
    private Joaqs.UI.XpButton xpButton7;
    private Joaqs.UI.XpButton xpButton1;

    /// <summary>
    /// limbaj holds the language name read from the settings file, and "romana" means no
    /// relabeling. index_limbaj is that language's number from limbaje.txt. It stays 0 when the
    /// name is not found, which skips the meniu.txt pass.
    /// </summary>
    internal string limbaj="romana";
    internal int index_limbaj = 0;
    internal System.Windows.Forms.Label label9;


    private System.Windows.Forms.RichTextBox gtext;
    /// <summary>
    /// Both start as "0" and are parsed with double.Parse in xpButton1_Click, so they must stay
    /// numeric text; they are also written as the last two named fields of each saved line.
    /// </summary>
    internal string lat="0", lon="0";
    /// <summary>
    /// The button handlers read server, latlon_from_xy, ll_s, zonazoster and zona_gauss through
    /// this reference, so those handlers need a non-null parent.
    /// </summary>
    internal Form1 parinte=null;
	public newpoint(Form1 parinte)
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
      // Relabeling has to come after InitializeComponent, because it matches and rewrites the
      // texts of controls that must already exist.
      setlanguage(0, "", "");
      this.parinte = parinte;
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
    #endregion

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// x and y are disabled with default "0", and distance and time default to 50 and 120. lst_tip
    /// is hidden, and its zero-width second column is read by tippunct_SelectedIndexChanged as the
    /// GIF file name for the type text in its first column.
    /// </summary>
    private void InitializeComponent()
    {
        this.tippunct = new System.Windows.Forms.ComboBox();
        this.judet = new System.Windows.Forms.ComboBox();
        this.photo = new System.Windows.Forms.PictureBox();
        this.canci = new Joaqs.UI.XpButton();
        this.detalii = new System.Windows.Forms.RichTextBox();
        this.nume = new System.Windows.Forms.TextBox();
        this.adresa = new System.Windows.Forms.TextBox();
        this.x = new System.Windows.Forms.TextBox();
        this.y = new System.Windows.Forms.TextBox();
        this.distanta = new System.Windows.Forms.TextBox();
        this.timp = new System.Windows.Forms.TextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.label5 = new System.Windows.Forms.Label();
        this.label6 = new System.Windows.Forms.Label();
        this.label7 = new System.Windows.Forms.Label();
        this.salvare = new Joaqs.UI.XpButton();
        this.label10 = new System.Windows.Forms.Label();
        this.label9 = new System.Windows.Forms.Label();
        this.label12 = new System.Windows.Forms.Label();
        this.lst_tip = new System.Windows.Forms.ListView();
        this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
        this.xpButton7 = new Joaqs.UI.XpButton();
        this.xpButton1 = new Joaqs.UI.XpButton();
        this.gtext = new System.Windows.Forms.RichTextBox();
        ((System.ComponentModel.ISupportInitialize)(this.photo)).BeginInit();
        this.SuspendLayout();
        // 
        // tippunct
        // 
        this.tippunct.BackColor = System.Drawing.Color.PapayaWhip;
        this.tippunct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.tippunct.DropDownWidth = 198;
        this.tippunct.ForeColor = System.Drawing.Color.Black;
        this.tippunct.Location = new System.Drawing.Point(107, 126);
        this.tippunct.Name = "tippunct";
        this.tippunct.Size = new System.Drawing.Size(219, 21);
        this.tippunct.TabIndex = 10;
        this.tippunct.SelectedIndexChanged += new System.EventHandler(this.tippunct_SelectedIndexChanged);
        // 
        // judet
        // 
        this.judet.BackColor = System.Drawing.Color.PapayaWhip;
        this.judet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.judet.DropDownWidth = 100;
        this.judet.Location = new System.Drawing.Point(107, 22);
        this.judet.Name = "judet";
        this.judet.Size = new System.Drawing.Size(64, 21);
        this.judet.TabIndex = 2;
        // 
        // photo
        // 
        this.photo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.photo.Location = new System.Drawing.Point(332, 126);
        this.photo.Name = "photo";
        this.photo.Size = new System.Drawing.Size(40, 40);
        this.photo.TabIndex = 33;
        this.photo.TabStop = false;
        // 
        // canci
        // 
        this.canci.Location = new System.Drawing.Point(188, 154);
        this.canci.Name = "canci";
        this.canci.Size = new System.Drawing.Size(88, 22);
        this.canci.TabIndex = 12;
        this.canci.Text = "Cancel";
        this.canci.Click += new System.EventHandler(this.canci_Click);
        // 
        // detalii
        // 
        this.detalii.BackColor = System.Drawing.Color.PapayaWhip;
        this.detalii.ForeColor = System.Drawing.Color.Black;
        this.detalii.Location = new System.Drawing.Point(107, 82);
        this.detalii.Name = "detalii";
        this.detalii.Size = new System.Drawing.Size(264, 22);
        this.detalii.TabIndex = 8;
        this.detalii.Text = "";
        // 
        // nume
        // 
        this.nume.BackColor = System.Drawing.Color.PapayaWhip;
        this.nume.ForeColor = System.Drawing.Color.Black;
        this.nume.Location = new System.Drawing.Point(107, 2);
        this.nume.Name = "nume";
        this.nume.Size = new System.Drawing.Size(266, 20);
        this.nume.TabIndex = 1;
        // 
        // adresa
        // 
        this.adresa.BackColor = System.Drawing.Color.Gainsboro;
        this.adresa.ForeColor = System.Drawing.Color.Black;
        this.adresa.Location = new System.Drawing.Point(171, 22);
        this.adresa.Name = "adresa";
        this.adresa.ReadOnly = true;
        this.adresa.Size = new System.Drawing.Size(187, 20);
        this.adresa.TabIndex = 3;
        // 
        // x
        // 
        this.x.BackColor = System.Drawing.Color.PapayaWhip;
        this.x.Enabled = false;
        this.x.ForeColor = System.Drawing.Color.Black;
        this.x.Location = new System.Drawing.Point(107, 42);
        this.x.Name = "x";
        this.x.Size = new System.Drawing.Size(64, 20);
        this.x.TabIndex = 4;
        this.x.Text = "0";
        // 
        // y
        // 
        this.y.BackColor = System.Drawing.Color.PapayaWhip;
        this.y.Enabled = false;
        this.y.ForeColor = System.Drawing.Color.Black;
        this.y.Location = new System.Drawing.Point(107, 62);
        this.y.Name = "y";
        this.y.Size = new System.Drawing.Size(64, 20);
        this.y.TabIndex = 6;
        this.y.Text = "0";
        // 
        // distanta
        // 
        this.distanta.BackColor = System.Drawing.Color.PapayaWhip;
        this.distanta.ForeColor = System.Drawing.Color.Black;
        this.distanta.Location = new System.Drawing.Point(307, 42);
        this.distanta.Name = "distanta";
        this.distanta.Size = new System.Drawing.Size(64, 20);
        this.distanta.TabIndex = 5;
        this.distanta.Text = "50";
        // 
        // timp
        // 
        this.timp.BackColor = System.Drawing.Color.PapayaWhip;
        this.timp.ForeColor = System.Drawing.Color.Black;
        this.timp.Location = new System.Drawing.Point(307, 62);
        this.timp.Name = "timp";
        this.timp.Size = new System.Drawing.Size(64, 20);
        this.timp.TabIndex = 7;
        this.timp.Text = "120";
        // 
        // label1
        // 
        this.label1.Location = new System.Drawing.Point(4, 4);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(97, 16);
        this.label1.TabIndex = 16;
        this.label1.Text = "Name";
        // 
        // label2
        // 
        this.label2.Location = new System.Drawing.Point(4, 24);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(97, 16);
        this.label2.TabIndex = 17;
        this.label2.Text = "Address";
        // 
        // label3
        // 
        this.label3.Location = new System.Drawing.Point(4, 64);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(97, 16);
        this.label3.TabIndex = 15;
        this.label3.Text = "Y";
        // 
        // label4
        // 
        this.label4.Location = new System.Drawing.Point(4, 44);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(97, 16);
        this.label4.TabIndex = 13;
        this.label4.Text = "X";
        // 
        // label5
        // 
        this.label5.Location = new System.Drawing.Point(177, 44);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(128, 16);
        this.label5.TabIndex = 14;
        this.label5.Text = "Distance(m)";
        this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // label6
        // 
        this.label6.Location = new System.Drawing.Point(185, 64);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(120, 16);
        this.label6.TabIndex = 21;
        this.label6.Text = "Time(sec)";
        this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // label7
        // 
        this.label7.Location = new System.Drawing.Point(4, 86);
        this.label7.Name = "label7";
        this.label7.Size = new System.Drawing.Size(97, 16);
        this.label7.TabIndex = 22;
        this.label7.Text = "Details";
        // 
        // salvare
        // 
        this.salvare.Location = new System.Drawing.Point(99, 154);
        this.salvare.Name = "salvare";
        this.salvare.Size = new System.Drawing.Size(86, 22);
        this.salvare.TabIndex = 11;
        this.salvare.Text = "Save";
        this.salvare.Click += new System.EventHandler(this.save_Click);
        // 
        // label10
        // 
        this.label10.Location = new System.Drawing.Point(4, 108);
        this.label10.Name = "label10";
        this.label10.Size = new System.Drawing.Size(97, 16);
        this.label10.TabIndex = 20;
        this.label10.Text = "Map";
        // 
        // label9
        // 
        this.label9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.label9.ForeColor = System.Drawing.Color.Black;
        this.label9.Location = new System.Drawing.Point(107, 104);
        this.label9.Name = "label9";
        this.label9.Size = new System.Drawing.Size(251, 20);
        this.label9.TabIndex = 9;
        // 
        // label12
        // 
        this.label12.Location = new System.Drawing.Point(4, 130);
        this.label12.Name = "label12";
        this.label12.Size = new System.Drawing.Size(107, 16);
        this.label12.TabIndex = 19;
        this.label12.Text = "Type";
        // 
        // lst_tip
        // 
        this.lst_tip.BackColor = System.Drawing.Color.PapayaWhip;
        this.lst_tip.CheckBoxes = true;
        this.lst_tip.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader9,
            this.columnHeader10});
        this.lst_tip.ForeColor = System.Drawing.Color.Black;
        this.lst_tip.FullRowSelect = true;
        this.lst_tip.GridLines = true;
        this.lst_tip.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
        this.lst_tip.Location = new System.Drawing.Point(354, 156);
        this.lst_tip.MultiSelect = false;
        this.lst_tip.Name = "lst_tip";
        this.lst_tip.Size = new System.Drawing.Size(20, 22);
        this.lst_tip.Sorting = System.Windows.Forms.SortOrder.Ascending;
        this.lst_tip.TabIndex = 35;
        this.lst_tip.UseCompatibleStateImageBehavior = false;
        this.lst_tip.View = System.Windows.Forms.View.Details;
        this.lst_tip.Visible = false;
        // 
        // columnHeader9
        // 
        this.columnHeader9.Text = "tip";
        this.columnHeader9.Width = 120;
        // 
        // columnHeader10
        // 
        this.columnHeader10.Text = "Cod";
        this.columnHeader10.Width = 0;
        // 
        // xpButton7
        // 
        this.xpButton7.Location = new System.Drawing.Point(359, 22);
        this.xpButton7.Name = "xpButton7";
        this.xpButton7.Size = new System.Drawing.Size(14, 20);
        this.xpButton7.TabIndex = 13;
        this.xpButton7.Text = "+";
        this.xpButton7.Click += new System.EventHandler(this.xpButton7_Click);
        // 
        // xpButton1
        // 
        this.xpButton1.Location = new System.Drawing.Point(359, 104);
        this.xpButton1.Name = "xpButton1";
        this.xpButton1.Size = new System.Drawing.Size(14, 20);
        this.xpButton1.TabIndex = 14;
        this.xpButton1.Text = "+";
        this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
        // 
        // gtext
        // 
        this.gtext.Location = new System.Drawing.Point(335, 166);
        this.gtext.Name = "gtext";
        this.gtext.Size = new System.Drawing.Size(16, 12);
        this.gtext.TabIndex = 37;
        this.gtext.Text = "";
        this.gtext.Visible = false;
        // 
        // newpoint
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.BackColor = System.Drawing.Color.Gainsboro;
        this.ClientSize = new System.Drawing.Size(375, 177);
        this.Controls.Add(this.gtext);
        this.Controls.Add(this.xpButton7);
        this.Controls.Add(this.lst_tip);
        this.Controls.Add(this.tippunct);
        this.Controls.Add(this.judet);
        this.Controls.Add(this.photo);
        this.Controls.Add(this.canci);
        this.Controls.Add(this.detalii);
        this.Controls.Add(this.nume);
        this.Controls.Add(this.adresa);
        this.Controls.Add(this.x);
        this.Controls.Add(this.y);
        this.Controls.Add(this.distanta);
        this.Controls.Add(this.timp);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.label6);
        this.Controls.Add(this.label7);
        this.Controls.Add(this.salvare);
        this.Controls.Add(this.label10);
        this.Controls.Add(this.label9);
        this.Controls.Add(this.label12);
        this.Controls.Add(this.xpButton1);
        this.Name = "newpoint";
        this.Text = "newpoint";
        ((System.ComponentModel.ISupportInitialize)(this.photo)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

  /// <summary>
  /// Replaces every text exactly equal to oldt with newt, on the control itself, each child,
  /// MenuStrip items and ListView column headers. Types are recognised by their lowercased full
  /// type name containing "menustrip" or "listview".
  /// </summary>
  public void ProcessControls(Control ctrl, string oldt, string newt)
  {
    if (ctrl.Text == oldt) ctrl.Text = newt;
    foreach (Control t in ctrl.Controls)
    {
      if (t.Text == oldt) t.Text = newt;
      if (t.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
      {
        SetToolStripItems(((MenuStrip)t).Items, oldt, newt);
      }
      if (t.GetType().ToString().ToLower().IndexOf("listview") >= 0)
      {
        foreach (ColumnHeader u in ((ListView)t).Columns)
        {
          if (u.Text == oldt) u.Text = newt;
        }
      }
      // Recursing into each child reaches controls nested inside panels, group boxes and other
      // containers.
      ProcessControls(t, oldt, newt);
    }
  }
  /// <summary>
  /// Walks the item collection depth-first, renaming ToolStripMenuItem texts equal to oldt. Other
  /// item kinds fail the as-cast and are passed over. Any exception is shown in a message box
  /// instead of being thrown.
  /// </summary>
  private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
  {
    try
    {
      foreach (object dropDownItem in dropDownItems)
      {
        ToolStripMenuItem tsitem = dropDownItem as ToolStripMenuItem;
        if (tsitem != null)
        {
          if (tsitem.Text == oldt) tsitem.Text = newt;
          if (tsitem.HasDropDownItems)
          {
            SetToolStripItems(tsitem.DropDownItems, oldt, newt);
          }
        }
      }
    }
    catch (Exception e1)
    {
      MessageBox.Show(e1.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
  }
  /// <summary>
  /// With tip 0, the language comes from the "Limbaj:" line of the settings file. Any other tip
  /// switches directly from oldL to newL. In both cases limbaje.txt maps a language name (column 1)
  /// to a number (column 0), and meniu.txt supplies the label text for language k in column k + 3.
  /// </summary>
  internal void setlanguage(int tip, string oldL, string newL)
  {
    if (tip == 0)
    {
      if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
      {
        StreamReader f = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
        string str = null;
        while ((str = f.ReadLine()) != null)
        {
          // Example: "Limbaj: english" passes the length test, and Substring(7) plus the trims
          // give "english". A line of eight characters or fewer is ignored.
          if (str.IndexOf("Limbaj:") == 0 && str.Length > 8)
          {
            limbaj = str.Substring(7).Trim().Trim(new char[] { '\t' });
            if (limbaj != "romana")
            {
              if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
              {
                StreamReader f1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                string str1 = null;
                string[] par = null;
                while ((str1 = f1.ReadLine()) != null)
                {
                  par = str1.Split(new char[] { '\t' });
                  // Example: the line "2\tenglish" sets index_limbaj to 2, so meniu.txt column 5
                  // replaces column 3. The first matching line wins, and a non-numeric column 0
                  // makes int.Parse throw.
                  if (par.Length > 1 && par[1] == limbaj)
                  {
                    index_limbaj = int.Parse(par[0]);
                    break;
                  }
                }
                f1.Close();
              }
              // Index 0 would map column 3 onto itself, so the meniu.txt pass runs only for a
              // positive index.
              if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
              {
                StreamReader f1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                string str1 = null;
                string[] par = null;
                while ((str1 = f1.ReadLine()) != null)
                {
                  par = str1.Split(new char[] { '\t' });
                  // meniu.txt holds one label per column, and language index k is read from column
                  // k + 3. Lines that do not reach column index_limbaj + 3 are skipped.
                  if (par.Length > index_limbaj + 3) ProcessControls(this, par[3], par[index_limbaj+3]);
                }
                f1.Close();
              }
            }
          }
        }
        f.Close();
      }
    }
    else
    {
      // Identical names would map each label onto itself, so the whole lookup is skipped.
      if (oldL != newL)
      {
        if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
        {
          StreamReader f1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
          string str1 = null;
          string[] par = null;
          int ofs = -1;
          int nfs = -1;
          while ((str1 = f1.ReadLine()) != null)
          {
            par = str1.Split(new char[] { '\t' });
            // Every line is scanned with no break, so a name listed twice takes its last index. -1
            // stays as the marker for a name that was not found.
            if (par.Length > 1 && par[1] == oldL)
            {
              ofs = int.Parse(par[0]);
            }
            else if (par.Length > 1 && par[1] == newL)
            {
              nfs = int.Parse(par[0]);
            }
          }
          f1.Close();
          // Both names must be found. Unlike the tip 0 branch, index 0 is accepted here, so
          // switching back to the language in column 3 works.
          if (ofs >= 0 && nfs >= 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
          {
            StreamReader f2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
            string str2 = null;
            string[] par2 = null;
            while ((str2 = f2.ReadLine()) != null)
            {
              par2 = str2.Split(new char[] { '\t' });
              // Example: ofs 2 and nfs 0 need at least six fields, and each control showing column
              // 5's text gets column 3's text.
              if (par2.Length > Math.Max(ofs, nfs) + 3) ProcessControls(this, par2[ofs+3], par2[nfs+3]);
            }
            f2.Close();
          }
        }
      }
    }
  }

    /// <summary>
    /// Each check shows a message and returns at the first failure, so nothing is written until all
    /// pass. Tabs and newlines are refused in name and details because a tab separates fields and a
    /// newline ends the record.
    /// </summary>
    private void save_Click(object sender, System.EventArgs e)
    {
      if (nume.Text.Length<1)
      {
        MessageBox.Show("Name field is empty");
        return;
      }
      if (nume.Text.IndexOf("\t")>=0)
      {
        MessageBox.Show("The name field cannot contain tabs");
        return;
      }
      if (nume.Text.IndexOf("\n") >= 0)
      {
        MessageBox.Show("The name field cannot contain enter");
        return;
      }

      if (distanta.Text.Length < 1)
      {
        MessageBox.Show("The distance field is empty");
        return;
      }
      int dd = 0;
      // Non-numeric text or a value outside the int range lands in the catch. Values such as "0"
      // or "-5" parse and are then rejected by the positivity check.
      try { dd = int.Parse(distanta.Text); }
      catch { MessageBox.Show("The distance must be integer (in meters)!"); return; }
      if (dd <= 0) 
      { 
        MessageBox.Show("The distance must be over zero!"); 
        return; 
      }

      if (timp.Text.Length < 1)
      {
        MessageBox.Show("The time field is empty!");
        return;
      }
      int tp = 0;
      try { tp = int.Parse(timp.Text); }
      catch { MessageBox.Show("The time must be integer (in seconds)!"); return; }
      if (tp <= 0)
      {
        MessageBox.Show("The time interval must be over zero!");
        return;
      }

      if (detalii.Text.IndexOf("\t") >= 0)
      {
        MessageBox.Show("The details field cannot contain tabs");
        return;
      }
      if (detalii.Text.IndexOf("\n") >= 0)
      {
        MessageBox.Show("The details field cannot contain enter");
        return;
      }

      if (tippunct.Text.Length < 1)
      {
        MessageBox.Show("You have no point type selected");
        return;
      }

      // Only empty text is refused here, so the designer default "0" passes.
      if (x.Text == "")
      {
        MessageBox.Show("Nu aveti x-ul calculat. Folositi butonul `+` din dreapta campului `Map`");
        return;
      }
      if (y.Text == "")
      {
        MessageBox.Show("Nu aveti y-ul calculat. Folositi butonul `+` din dreapta campului `Map`");
        return;
      }

      // fo comes from the first proprietati.txt line whose second column is "capturat", in any
      // case. The number after the first character of column 0 is used, e.g. "p3\tcapturat" gives
      // 3. It stays -1 when the file or the line is missing.
      int fo = -1;
      if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "proprietati.txt"))
      {
        StreamReader f = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "proprietati.txt");
        string str = null;
        string[] par = null;
        while ((str = f.ReadLine()) != null)
        {
          par = str.Split(new char[] { '\t' });
          if (par[1].ToLower() == "capturat")
          {
            fo = int.Parse(par[0].Substring(1));
            break;
          }
        }
        f.Close();
      }
      StreamWriter s = File.AppendText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt");
      try
      {
        // Both branches add ten trailing fields after lon. When fo is 1 to 10, field fo holds "1".
        // Example: fo = 3 gives three tabs, "1", then seven tabs, so extra fields 1–2 are empty,
        // field 3 is "1" and fields 4–10 are empty.
        if (fo > 0 && fo < 11)
        {
          string rr = "";
          for (int p = 0; p < fo; p++) rr += "\t";
          rr += "1";
          for (int p = fo; p < 10; p++) rr += "\t";
          // County and address share one field joined by '#', and label9 holds the map name chosen
          // through the map dialog.
          s.WriteLine(nume.Text + "\t" + label9.Text + "\t" + judet.Text + "#" + adresa.Text + "\t" + x.Text + "\t" + y.Text + "\t" + distanta.Text + "\t" + timp.Text + "\t" + detalii.Text + "\t" + tippunct.Text + "\t" + lat + "\t" + lon + rr);
        }
        else
        {
          s.WriteLine(nume.Text + "\t" + label9.Text + "\t" + judet.Text + "#" + adresa.Text + "\t" + x.Text + "\t" + y.Text + "\t" + distanta.Text + "\t" + timp.Text + "\t" + detalii.Text + "\t" + tippunct.Text + "\t" + lat + "\t" + lon + "\t\t\t\t\t\t\t\t\t\t");
        }
        s.Flush();
        s.Close();
      }
      finally
      {
        // Dispose in finally releases the file handle even when WriteLine throws, since Close is
        // only reached on success.
        s.Dispose();
      }
      // The form closes only after the line has been appended.
      Close();
    }

    private void canci_Click(object sender, System.EventArgs e)
    {
      Close();
    }


    /// <summary>
    /// Finds the hidden list row whose first column matches the chosen type and loads
    /// image/GIF/&lt;second column&gt;.gif stretched into the 40×40 box. With no match, the
    /// previous image stays.
    /// </summary>
    private void tippunct_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (tippunct.Text.Length > 0)
      {
        for (int i = 0; i < lst_tip.Items.Count; i++)
        {
          if (lst_tip.Items[i].SubItems[0].Text == tippunct.Text)
          {
            photo.Image = Image.FromFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +"image"+ Path.DirectorySeparatorChar +"GIF"+ Path.DirectorySeparatorChar + lst_tip.Items[i].SubItems[1].Text + ".gif");
            photo.Size = new System.Drawing.Size(40, 40);
            photo.SizeMode = PictureBoxSizeMode.StretchImage;
            break;
          }
        }
      }
    }

    /// <summary>
    /// Fetches two lists for the selected county, each saved under temp and read back through the
    /// hidden gtext box. First comes the locality list from the parent's server, then a coordinate
    /// list from a fixed host. A response containing "Errors" stops the handler with a message, and
    /// records in both responses are separated by "&lt;&gt;".
    /// </summary>
    private void xpButton7_Click(object sender, System.EventArgs e)
    {
      if (judet.SelectedIndex < 0)
      {
        MessageBox.Show("Alegeti mai intai judetul!");
        return;
      }
      System.Net.WebClient cl;
      try
      {
        cl = new WebClient();
        cl.DownloadFile("http://"+parinte.server+"/gps/codloco.php?judet=" + judet.Text, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "codloco.txt");
        gtext.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "codloco.txt", RichTextBoxStreamType.PlainText);
      }
      catch (Exception e3)
      {
        string mesStringtmp = e3.ToString();
        // The text between the last " in " and the last backslash of the exception text is cut
        // out, to keep the path out of the message box. When either marker is missing, or the
        // backslash does not come after " in ", the text is shown whole.
        string mesString = (mesStringtmp.LastIndexOf(" in ") >= 0 && mesStringtmp.LastIndexOf(@"\") >= mesStringtmp.LastIndexOf(" in ") + 3) ? mesStringtmp.Remove(mesStringtmp.ToString().LastIndexOf(" in ") + 4, mesStringtmp.ToString().LastIndexOf(@"\") - mesStringtmp.ToString().LastIndexOf(" in ") -3) : mesStringtmp;
        MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n" + mesString);
        return;
      }
      if (gtext.Text.IndexOf("Errors") >= 0)
      {
        MessageBox.Show("Eroare de comunicare cu baza de date\r\n\tEroare:\r\n\r\n" + gtext.Text.Replace("Errors:", ""));
        return;
      }
      // Example: "A<>B<>" becomes "A\nB\n", is trimmed to "A\nB" and splits into {"A","B"}. An
      // empty response gives one empty entry.
      string loc1 = gtext.Text.Replace(@"<>", "\n");
      string[] loc = loc1.Trim(new char[] { '\n' }).Split(new char[] { '\n' });
      // gtext is cleared so it can be reused for the second download.
      gtext.Text = "";

      try
      {
        cl = new WebClient();
        cl.DownloadFile("http://www.demo-gps.example/demo/coordloco.php?judet=" + judet.Text, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "coordloco.txt");
      }
      catch (Exception e3)
      {
        string mesStringtmp = e3.ToString();
        string mesString = (mesStringtmp.LastIndexOf(" in ") >= 0 && mesStringtmp.LastIndexOf(@"\") >= mesStringtmp.LastIndexOf(" in ") + 3) ? mesStringtmp.Remove(mesStringtmp.ToString().LastIndexOf(" in ") + 4, mesStringtmp.ToString().LastIndexOf(@"\") - mesStringtmp.ToString().LastIndexOf(" in ") -3) : mesStringtmp;
        MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n" + mesString);
        return;
      }
      gtext.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "coordloco.txt", RichTextBoxStreamType.PlainText);
      if (gtext.Text.IndexOf("Errors") >= 0)
      {
        MessageBox.Show("Eroare de comunicare cu baza de date\r\n\tEroare:\r\n\r\n" + gtext.Text.Replace("Errors:", ""));
        return;
      }
      // Real newlines are removed first, so only "<>" separates coordinate records. Entries are
      // trimmed when added to the dialog's list.
      string cm1 = gtext.Text.Replace("\n", "").Replace(@"<>", "\n");
      string[] cm = cm1.Trim(new char[] { '\n' }).Split(new char[] { '\n' });
      // Both lists and the county fields are filled before ShowDialog. Because the dialog is
      // modal, this handler returns only after it closes.
      adresa f3 = new adresa(null, null, this);
      f3.server = parinte.server;
      f3.localitati.Items.Clear();
      for (int i = 0; i < loc.Length; i++)
      {
        f3.localitati.Items.Add(loc[i]);
      }
      f3.localitati2.Items.Clear();
      for (int i = 0; i < cm.Length; i++)
      {
        f3.localitati2.Items.Add(cm[i].Trim());
      }
      f3.judet.Text = judet.Text;
      f3.judet2.Text = judet.Text;
      f3.Text = adresa.Text;
      f3.cineeparinte = "3";
      f3.ShowDialog();
    }

    /// <summary>
    /// Picks the map dialog's starting coordinates: lat/lon, or the parent's conversion of x/y when
    /// both are filled and the map is not "europa". It then lists every map whose limite.txt bounds
    /// contain that point, with the current map preselected.
    /// </summary>
    private void xpButton1_Click(object sender, EventArgs e)
    {
      setmap f3 = new setmap(null, this);
      double[] ex = new double[2] { double.Parse(lat), double.Parse(lon) };
      if (x.Text.Length > 0 && y.Text.Length > 0 && label9.Text.ToLower() != "europa") ex = parinte.latlon_from_xy(double.Parse(x.Text), double.Parse(y.Text), label9.Text);
      f3.lat = ex[0].ToString();
      f3.lon = ex[1].ToString();
      string filmap = "";
      if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "limite.txt"))
      {
        StreamReader f1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "limite.txt");
        string str1 = null;
        while ((str1 = f1.ReadLine()) != null)
        {
          // Lines are joined with "\n" and split again below, so a missing or empty file yields
          // one empty entry, which fails the field-count test.
          filmap += (filmap.Length > 0 ? "\n" : "") + str1;
        }
        f1.Close();
      }
      string[] filmaps = filmap.Split(new char[] { '\n' });
      string filemaps = "";
      for (int i = 0; i < filmaps.Length; i++)
      {
        string[] filmapx = filmaps[i].Split(new char[] { '\t' });
        // A line needs at least five tab fields: map name, then latitude low/high and longitude
        // low/high, each parsed by the parent's ll_s. Both comparisons are strict, so a point
        // exactly on a bound is excluded.
        if (filmapx.Length > 4 && parinte.ll_s(filmapx[1]) < ex[0] && ex[0] < parinte.ll_s(filmapx[2]) && parinte.ll_s(filmapx[3]) < ex[1] && ex[1] < parinte.ll_s(filmapx[4]))
        {
          filemaps += filmapx[0] + ";";
        }
      }
      // When the collected names contain the parent's zone name, the zone_gauss result is appended
      // after the trailing ';'. Otherwise trailing semicolons are trimmed. Empty pieces are
      // skipped when the list is filled below.
      if (filemaps.IndexOf(parinte.zonazoster) >= 0)
      {
        string filez = parinte.zona_gauss(ex[0], ex[1]);
        filemaps = filemaps + filez;
      }
      else
      {
        filemaps = filemaps.Trim(new char[] { ';' });
      }
      string[] mapat = filemaps.Split(new char[] { ';' });
      f3.maps.Items.Clear();
      for (int i = 0; i < mapat.Length; i++)
      {
        if (mapat[i].Length > 0)
        {
          f3.maps.Items.Add(mapat[i]);
        }
      }
      for (int i = 0; i < f3.maps.Items.Count; i++)
      {
        if (f3.maps.Items[i].ToString() == label9.Text)
        {
          f3.maps.Text = label9.Text;
          break;
        }
      }
      // If the current map was not among the items, the first map is selected so the dialog never
      // opens with no selection while maps exist.
      if(f3.maps.Items.Count>0 && f3.maps.SelectedIndex<0) f3.maps.SelectedIndex = 0;
      f3.cineeparinte = "2";
      f3.ShowDialog();
    }


}
}
