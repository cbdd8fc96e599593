/*
 * Shows a set of map points in an embedded Flash movie. The caller fills the internal fields
 * `harta`, `detalii`, `detalii2` and `tip` before the form loads. On load, the form reads a
 * name-to-code table into the hidden `lst_tip` list. It then builds an XML document of points from
 * the `~`/`;`-separated strings in `detalii` and `detalii2`, choosing the layout by `tip`, and for
 * "LM" also from a matching row of clienti.txt. It saves the document to temp/noduri.xml and hands
 * the path to the movie through `SetVariable`. Separately, the constructor calls `setlanguage`,
 * which reads tab-separated files under config and renames control, menu and column texts through
 * `ProcessControls`.
 */
namespace SELNODEX
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
  using System.IO;
  using System.Xml;

	/// <summary>
	/// Hosts the Flash control and a hidden lookup list. All text files are found relative to the
	/// current working directory, not the executable's folder, so changing the working directory
	/// changes which config, image, temp and clienti files are used.
	/// </summary>
	public class view_points : System.Windows.Forms.Form
	{
    /// <summary>
    /// Scratch XML state shared by the Load cases: each case replaces `xmldoc` with a new document
    /// and reuses the node fields below while appending children.
    /// </summary>
    private XmlDocument xmldoc;
    private XmlNode xmlnode;
    /// <summary>
    /// `date` is the root element, `firme` its single child, `firm` the point element being filled,
    /// and `elemente` is reassigned for every child of `firm`.
    /// </summary>
    private XmlElement date,firme,firm,elemente;
    private XmlText xmltext;
    /// <summary>
    /// Kept invisible and sized 0x0, so it serves only as a lookup table: the first column holds a
    /// name and the second column, width 0, holds the code that is appended to "Firma" in the LM
    /// and EVP cases.
    /// </summary>
    internal System.Windows.Forms.ListView lst_tip;
    private System.Windows.Forms.ColumnHeader columnHeader9;
    private System.Windows.Forms.ColumnHeader columnHeader10;
    private AxShockwaveFlashObjects.AxShockwaveFlash axShockwaveFlash1;
    /// <summary>
    /// Set by `setlanguage(0, ...)` from the "Limbaj:" line of the settings file; the default
    /// "romana" skips all translation.
    /// </summary>
    internal string limbaj="romana";
    /// <summary>
    /// Column offset into meniu.txt for the current language. It stays 0, which disables
    /// translation, unless limbaje.txt lists the language with a positive index.
    /// </summary>
    internal int index_limbaj=0;
    /// <summary>
    /// Sent to the movie as `_root.textul`, and in the LM case compared with the second tab field
    /// of each clienti.txt row.
    /// </summary>
    internal string harta="";
    /// <summary>
    /// In LM, one `~`-separated record whose first field keys the clienti.txt lookup. In EV, EVP,
    /// DEP and SL, `;`-separated records whose first two `~` fields are X and Y.
    /// </summary>
    internal string detalii="";
    /// <summary>
    /// `;`-separated records paired by position with the records of `detalii`; each must have at
    /// least as many records as `detalii`.
    /// </summary>
    internal string detalii2="";
    /// <summary>
    /// Selects the branch of the switch in the Load handler; any value other than LM, EV, EVP, DEP
    /// or SL loads the movie without writing XML.
    /// </summary>
    internal string tip="";
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The language pass must follow `InitializeComponent`, because `ProcessControls` can only
		/// rename controls that already exist with their designer texts.
		/// </summary>
		public view_points()
		{
			InitializeComponent();
      setlanguage(0,"","");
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

		/// <summary>
		/// Designer-generated layout. The Flash control fills the form and takes its initial state
		/// from the form's resources. The list's second column has width 0 and the list itself is
		/// hidden.
		/// </summary>
		private void InitializeComponent()
		{
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(view_points));
      this.axShockwaveFlash1 = new AxShockwaveFlashObjects.AxShockwaveFlash();
      this.lst_tip = new System.Windows.Forms.ListView();
      this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
      ((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).BeginInit();
      this.SuspendLayout();
      // 
      // axShockwaveFlash1
      // 
      this.axShockwaveFlash1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.axShockwaveFlash1.Enabled = true;
      this.axShockwaveFlash1.Location = new System.Drawing.Point(0, 0);
      this.axShockwaveFlash1.Name = "axShockwaveFlash1";
      this.axShockwaveFlash1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axShockwaveFlash1.OcxState")));
      this.axShockwaveFlash1.Size = new System.Drawing.Size(592, 623);
      this.axShockwaveFlash1.TabIndex = 0;
      // 
      // lst_tip
      // 
      this.lst_tip.BackColor = System.Drawing.Color.PapayaWhip;
      this.lst_tip.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader9,
            this.columnHeader10});
      this.lst_tip.ForeColor = System.Drawing.Color.Black;
      this.lst_tip.FullRowSelect = true;
      this.lst_tip.GridLines = true;
      this.lst_tip.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.lst_tip.Location = new System.Drawing.Point(448, 0);
      this.lst_tip.MultiSelect = false;
      this.lst_tip.Name = "lst_tip";
      this.lst_tip.Size = new System.Drawing.Size(0, 0);
      this.lst_tip.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.lst_tip.TabIndex = 12;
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
      // view_points
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(592, 623);
      this.Controls.Add(this.lst_tip);
      this.Controls.Add(this.axShockwaveFlash1);
      this.Name = "view_points";
      this.Text = "View";
      this.Load += new System.EventHandler(this.view_points_Load);
      ((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).EndInit();
      this.ResumeLayout(false);

		}

    /// <summary>
    /// Walks the control tree depth-first and replaces any text exactly equal to `oldt` with
    /// `newt`; for example, with oldt "Harta" and newt "Map", only texts that are exactly "Harta"
    /// change, so "Harta 1" is left alone. Menu strips and list views are recognised by their
    /// lower-cased type name, and for list views only column headers are renamed, not items.
    /// </summary>
    public void ProcessControls(Control ctrl,string oldt,string newt)
    {
      // Covers the root control itself. Children are checked both in the loop and again here when
      // the recursive call receives them; after the first replacement their text is `newt`, so the
      // second check normally finds nothing.
      if(ctrl.Text==oldt)
      {ctrl.Text=newt;}
      foreach(Control d in ctrl.Controls)
      {
        if(d.Text==oldt)
        {d.Text=newt;}
        // Menu items are not part of `Controls`, so they need the separate
        // `ToolStripItemCollection` walk.
        if(d.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
        {SetToolStripItems(((MenuStrip)d).Items,oldt,newt);}
        if(d.GetType().ToString().ToLower().IndexOf("listview")>=0)
        {
          foreach(ColumnHeader cd in ((ListView)d).Columns)
          {
            if(cd.Text==oldt)
            {cd.Text=newt;}
          }
        }
        //Detectarea si pentru celelalte tipuri de controale
        ProcessControls(d,oldt,newt);
      }            
    }

    /// <summary>
    /// Recursively renames `ToolStripMenuItem` entries that exactly match `oldt`, descending into
    /// each item's drop-down items. Other item kinds, such as separators, are skipped by the `as`
    /// cast.
    /// </summary>
    private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt) 
        { 
        try
        {
        foreach (object o in dropDownItems) 
        { 
            ToolStripMenuItem mi = o as ToolStripMenuItem; 
            if (mi != null) 
            {
               if(mi.Text==oldt){mi.Text=newt;} 
               if (mi.HasDropDownItems) 
               SetToolStripItems(mi.DropDownItems,oldt,newt); 
            } 
        } 
       }
        catch (Exception ex)
        {
          // An exception aborts the rest of this collection and is only shown to the user, so the
          // form keeps loading with some items untranslated.
          System.Windows.Forms.MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }           
        }

    /// <summary>
    /// Mode 0 loads the saved language and translates from the designer texts. Any other mode
    /// translates every matching text from `oldL` to `newL`. The `tip` parameter hides the field of
    /// the same name inside this method.
    /// </summary>
    internal void setlanguage(int tip,string oldL,string newL)
    {
      if(tip==0)//Incarca limba
      {
        // Without config/setari_curente.txt nothing happens and the designer texts remain.
        if(File.Exists(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt"))
        {
          StreamReader f1=File.OpenText(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt");
          string linie;
          while((linie=f1.ReadLine())!=null)
          {
            // The line must start with "Limbaj:" and be longer than 8 characters. The value is
            // everything after the 7-character prefix, trimmed of whitespace and tabs; for example
            // "Limbaj: english" gives "english". If several such lines exist, each one triggers
            // the lookup and translation again.
            if(linie.IndexOf("Limbaj:")==0&&linie.Length>8)
            {
              this.limbaj=linie.Substring(7).Trim().Trim(new char[] {'\t'});
              // "romana" is treated as the language the designer texts are already in, so no
              // lookup or renaming is done for it.
              if(limbaj!="romana")
              {
                //Aflam indexul limbii curente
                if(File.Exists(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
                {
                  StreamReader f2=File.OpenText(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
                  string linie1;
                  string[] linie2=null;
                  while((linie1=f2.ReadLine())!=null)
                  {
                    // limbaje.txt lines are "index<TAB>name". The first matching name sets
                    // `index_limbaj`. `int.Parse` throws if that line's first field is not a
                    // number.
                    linie2= linie1.Split(new char[] {'\t'});
                    if(linie2.Length >1 && linie2[1]==limbaj)
                    {index_limbaj=int.Parse(linie2[0]);break;}
                  }
                  f2.Close();
                }
                //Traducem controalele in limba aleasa
                if(index_limbaj>0&&File.Exists(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt"))
                {
                  StreamReader f3=File.OpenText(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
                  string linie1;
                  string[] linie2=null;
                  while((linie1=f3.ReadLine())!=null)
                  {
                    linie2= linie1.Split(new char[] {'\t'});
                    if (linie2.Length>index_limbaj+3)
                        this.ProcessControls(this,linie2[3],linie2[3+index_limbaj]);
                  }
                  f3.Close();
                }
              }
            }
          }
          f1.Close();
        }      
      }
      else
      {
        // Switching to the same language is a no-op. This branch leaves `limbaj` and
        // `index_limbaj` unchanged, so callers must track the current language themselves.
        if(oldL!=newL)//Schimba limba
        {
          //Switch limbaj curent
          if(File.Exists(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
            {
              StreamReader f2=File.OpenText(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
              string linie1;
              string[] linie2=null;
              // -1 means "not found". If either name is missing from limbaje.txt, no renaming
              // happens. If a name appears on several lines, the last one wins.
              int index_curr=-1, index_new=-1;
              while((linie1=f2.ReadLine())!=null)
                {
                  linie2= linie1.Split(new char[] {'\t'});
                    // The `else` means a single line can set only one of the two indexes; the
                    // names differ here, so a line can match at most one of them anyway.
                    if(linie2.Length >1 && linie2[1]==oldL)
                      {index_curr=int.Parse(linie2[0]);}
                    else
                      if(linie2.Length >1 && linie2[1]==newL)
                        {index_new=int.Parse(linie2[0]);}
                }
              f2.Close();
              //Traducem controalele in limba aleasa
              if(index_curr>=0&&index_new>=0&&File.Exists(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt"))
	             {
                   StreamReader f3=File.OpenText(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
                   while((linie1=f3.ReadLine())!=null)
                   {
                     linie2= linie1.Split(new char[] {'\t'});
                     // The line must reach the larger of both columns. For example, current index
                     // 1 and new index 3 need more than 6 fields, and field 4 texts are renamed to
                     // field 6 texts.
                     if (linie2.Length>Math.Max(index_curr,index_new)+3)
                         this.ProcessControls(this,linie2[3+index_curr],linie2[3+index_new]);
                   }
                   f3.Close();
                 }
              }
        }
      }
    }

    /// <summary>
    /// Fills the lookup list, then either shows the movie with the points for `tip` or, if the
    /// movie file is missing, warns the user and closes the form.
    /// </summary>
    private void view_points_Load(object sender, System.EventArgs e)
    {
      // Clearing makes repeated loads start from an empty table; because the list sorts ascending,
      // the first match in later lookups is the first by name.
      lst_tip.Items.Clear();
      if(File.Exists(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"image"+System.IO.Path.DirectorySeparatorChar+"puncte_definite.txt"))
        {
          StreamReader f1=File.OpenText(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"image"+System.IO.Path.DirectorySeparatorChar+"puncte_definite.txt");
          string linie1;
          string[] linie2=null;
          // Each line of image/puncte_definite.txt must hold at least two tab-separated fields,
          // name then code; extra fields are ignored.
          while((linie1=f1.ReadLine())!=null)
          {
            linie2= linie1.Split(new char[] {'\t'});
            lst_tip.Items.Add(new ListViewItem(new string[] {linie2[0],linie2[1]}));
          }
          f1.Close();
        }
        //Incarcam xml-ul necesar geofencing-ului si afisam mesajul in flash
        if(File.Exists(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"fencing_puncte.swf"))
        {
          // The movie must be loaded into level 0 before its `_root` variables are set, so the
          // variables belong to this movie.
          this.axShockwaveFlash1.LoadMovie(0,Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"fencing_puncte.swf");
          this.axShockwaveFlash1.SetVariable("_root.textul",harta);
          // The fixed flag string is set only after `_root.textul`, so the movie sees the text
          // before the flag.
          this.axShockwaveFlash1.SetVariable("_root.naharta","gata");
          switch(tip)
              {
            // The matching clienti.txt row supplies the point. If none is found, the `~` fields of
            // `detalii` are used instead. The file is opened without an existence check, so a
            // missing clienti.txt throws from here.
            case "LM":
              string cs="";
            string cst="";
            string csute="";
            string csutea="";
            string csuteas="";
            string csuteasinte="";
            string csuteasi="";
            System.IO.StreamReader filereader1 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"clienti.txt");
            string rowlinie=null;
            while ((rowlinie = filereader1.ReadLine()) != null)
            {
                  // A row matches when its first tab field equals the first `~` field of `detalii`
                  // and its second equals `harta`. Every row read needs at least two tab fields,
                  // and the matched row at least nine. Reading stops at the first match.
                  if(rowlinie.Split(new char[] {'\t'})[0]==detalii.Split(new char[] {'~'})[0]&&rowlinie.Split(new char[] {'\t'})[1]==harta)
                    {
                      // Fields taken from the matched row: 8 is the lookup name, 3 and 4 are X and
                      // Y, 2 goes into Adresa, 0 into Nume, and 5 and 6 into the two Telefon
                      // parts.
                      cs=rowlinie.Split(new char[] {'\t'})[8];
                      cst=rowlinie.Split(new char[] {'\t'})[3];
                      csutea=rowlinie.Split(new char[] {'\t'})[4];
                      csute=rowlinie.Split(new char[] {'\t'})[2];
                      csuteasinte=rowlinie.Split(new char[] {'\t'})[0];
                      csuteas=rowlinie.Split(new char[] {'\t'})[5];
                      csuteasi=rowlinie.Split(new char[] {'\t'})[6];
                    break;
                  }
            }
            filereader1.Close();
            xmldoc=new XmlDocument();
            //introducem date in xml;
            xmlnode = xmldoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            xmldoc.AppendChild(xmlnode);
            date = xmldoc.CreateElement("Data");
            xmldoc.AppendChild(date);
            firme = xmldoc.CreateElement("Firme");
            date.AppendChild(firme);
                  // Default element suffix when no `lst_tip` name matches. For example, a name
                  // found in a row whose code is "003" produces a `Firma003` element.
                  string tipm="001";          
                  for(int i=0;i<lst_tip.Items.Count;i++)
                    {
                      if(lst_tip.Items[i].SubItems[0].Text==cs)
                      {tipm=lst_tip.Items[i].SubItems[1].Text;break;}
                    }
                  // An empty field 8 in the matched row also falls to the `detalii` branch,
                  // exactly as when no row matched.
                  if(cs.Length>0)
                  {
                  firm=xmldoc.CreateElement("Firma"+tipm);
                  firme.AppendChild(firm);
                  elemente = xmldoc.CreateElement("X");
                  xmltext = xmldoc.CreateTextNode(cst);
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  elemente = xmldoc.CreateElement("Y");
                  xmltext = xmldoc.CreateTextNode(csutea);
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  elemente = xmldoc.CreateElement("Adresa");
                  // The Adresa text always carries the fixed ";;4;" suffix after the address
                  // field.
                  xmltext = xmldoc.CreateTextNode(csute+";;4;");
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  elemente = xmldoc.CreateElement("Nume");
                  xmltext = xmldoc.CreateTextNode(csuteasinte);
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  elemente = xmldoc.CreateElement("Tip");
               xmltext = xmldoc.CreateTextNode("Sediu central");
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  elemente = xmldoc.CreateElement("Telefon");
                  // Telefon is encoded as "d=<first>;t=<second>"; for example "d=021;t=0722".
                  xmltext = xmldoc.CreateTextNode("d="+csuteas+";t="+csuteasi);
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  elemente = xmldoc.CreateElement("Id");
                  // Id, Sigla and WWW are fixed constants in every point element this form writes.
                  xmltext = xmldoc.CreateTextNode("1");
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  elemente = xmldoc.CreateElement("Sigla");
                  xmltext = xmldoc.CreateTextNode("1");
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  elemente = xmldoc.CreateElement("WWW");
                  xmltext = xmldoc.CreateTextNode("ff");
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  }
                  else
                  {
            // Fallback layout of `detalii`: at least 15 `~` fields, with 11 and 12 as X and Y, 2
            // as Adresa, 0 as Nume, and 13 and 14 as Telefon. `tipm` is still "001" here unless
            // `lst_tip` holds a row with an empty name.
            string[] linie2=detalii.Split(new char[] {'~'});
                      cst=linie2[11];
                      csutea=linie2[12];
                      csute=linie2[2];
                      csuteasinte=linie2[0];
                      csuteas=linie2[13];
                      csuteasi=linie2[14];
                      firm=xmldoc.CreateElement("Firma"+tipm);
                      firme.AppendChild(firm);
                      elemente = xmldoc.CreateElement("X");
                      xmltext = xmldoc.CreateTextNode(cst);
                      elemente.AppendChild(xmltext);
                      firm.AppendChild(elemente);
                      elemente = xmldoc.CreateElement("Y");
                      xmltext = xmldoc.CreateTextNode(csutea);
                      elemente.AppendChild(xmltext);
                      firm.AppendChild(elemente);
                      elemente = xmldoc.CreateElement("Adresa");
                      xmltext = xmldoc.CreateTextNode(csute+";;4;");
                      elemente.AppendChild(xmltext);
                      firm.AppendChild(elemente);
                      elemente = xmldoc.CreateElement("Nume");
                      xmltext = xmldoc.CreateTextNode(csuteasinte);
                      elemente.AppendChild(xmltext);
                      firm.AppendChild(elemente);
                      elemente = xmldoc.CreateElement("Tip");
                  xmltext = xmldoc.CreateTextNode("Sediu central");
                      elemente.AppendChild(xmltext);
                      firm.AppendChild(elemente);
                      elemente = xmldoc.CreateElement("Telefon");
                      xmltext = xmldoc.CreateTextNode("d="+csuteas+";t="+csuteasi);
                      elemente.AppendChild(xmltext);
                      firm.AppendChild(elemente);
                      elemente = xmldoc.CreateElement("Id");
                      xmltext = xmldoc.CreateTextNode("1");
                      elemente.AppendChild(xmltext);
                      firm.AppendChild(elemente);
                      elemente = xmldoc.CreateElement("Sigla");
                      xmltext = xmldoc.CreateTextNode("1");
                      elemente.AppendChild(xmltext);
                      firm.AppendChild(elemente);
                      elemente = xmldoc.CreateElement("WWW");
                      xmltext = xmldoc.CreateTextNode("ff");
                      elemente.AppendChild(xmltext);
                      firm.AppendChild(elemente);
                      }
            // The temp folder must already exist, or `Save` throws. The file is overwritten on
            // each load, so only the latest points remain.
            xmldoc.Save(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"noduri.xml");
            // The path is passed before `_root.varxml` is set, so the movie has the path by the
            // time the flag changes.
            this.axShockwaveFlash1.SetVariable("_root.temp",Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"noduri.xml");
            this.axShockwaveFlash1.SetVariable("_root.varxml","gata"); 
              break;
             case "EV":
               // Records of `detalii` and `detalii2` are paired by position. Each `detalii` record
               // needs X~Y, and each `detalii2` record needs at least four `~` fields. A trailing
               // ';' yields an empty record without a Y, so the strings must not end with one.
               string[] d=detalii2.Split(new char[] {';'});
                string[] l=detalii.Split(new char[] {';'});
                xmldoc=new XmlDocument();
                xmlnode = xmldoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                xmldoc.AppendChild(xmlnode);
                date = xmldoc.CreateElement("Data");
                xmldoc.AppendChild(date);
                firme = xmldoc.CreateElement("Firme");
                date.AppendChild(firme);
                string su="0";
                string[] c,c1;
                for(int i=0;i<l.Length;i++)
                {
                  c=l[i].Split(new char[] {'~'});
                  c1=d[i].Split(new char[] {'~'});
                  // Every EV point uses the same element name, `Firma0`.
                  firm=xmldoc.CreateElement("Firma"+su);
                  firme.AppendChild(firm);
                  elemente = xmldoc.CreateElement("X");
                  xmltext = xmldoc.CreateTextNode(c[0]);
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  elemente = xmldoc.CreateElement("Y");
                  xmltext = xmldoc.CreateTextNode(c[1]);
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  elemente = xmldoc.CreateElement("Adresa");
                  // Adresa joins the first two fields with " ~ ". For example, a `detalii2` record
                  // "A~B~T~N" gives Adresa "A ~ B;;4;", Nume "N" and Telefon "T".
                  xmltext = xmldoc.CreateTextNode(c1[0]+" ~ "+c1[1]+";;4;");
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  elemente = xmldoc.CreateElement("Nume");
                  xmltext = xmldoc.CreateTextNode(c1[3]);
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  elemente = xmldoc.CreateElement("Tip");
                  xmltext = xmldoc.CreateTextNode("Sediu central");
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  elemente = xmldoc.CreateElement("Telefon");
                  xmltext = xmldoc.CreateTextNode(c1[2]);
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  elemente = xmldoc.CreateElement("Id");
                  xmltext = xmldoc.CreateTextNode("1");
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  elemente = xmldoc.CreateElement("Sigla");
                  xmltext = xmldoc.CreateTextNode("1");
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                  elemente = xmldoc.CreateElement("WWW");
                  xmltext = xmldoc.CreateTextNode("ff");
                  elemente.AppendChild(xmltext);
                  firm.AppendChild(elemente);
                }
                xmldoc.Save(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"noduri.xml");
                this.axShockwaveFlash1.SetVariable("_root.temp",Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"noduri.xml");
                this.axShockwaveFlash1.SetVariable("_root.varxml","gata"); 
                break;
                  // Treats the first record pair as the lead point, written like an EV point as
                  // `Firma0`. Every later pair is written with a code looked up by name.
                  case "EVP":
                    d=detalii2.Split(new char[] {';'});
                    l=detalii.Split(new char[] {';'});
                    xmldoc=new XmlDocument();
                    xmlnode = xmldoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                    xmldoc.AppendChild(xmlnode);
                    date = xmldoc.CreateElement("Data");
                    xmldoc.AppendChild(date);
                    firme = xmldoc.CreateElement("Firme");
                    date.AppendChild(firme);
                    su="0";
                    c=l[0].Split(new char[] {'~'});
                    c1=d[0].Split(new char[] {'~'});
                    firm=xmldoc.CreateElement("Firma"+su);
                    firme.AppendChild(firm);
                    elemente = xmldoc.CreateElement("X");
                    xmltext = xmldoc.CreateTextNode(c[0]);
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);
                    elemente = xmldoc.CreateElement("Y");
                    xmltext = xmldoc.CreateTextNode(c[1]);
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);
                    elemente = xmldoc.CreateElement("Adresa");
                    xmltext = xmldoc.CreateTextNode(c1[0]+" ~ "+c1[1]+";;4;");
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);
                    elemente = xmldoc.CreateElement("Nume");
                    xmltext = xmldoc.CreateTextNode(c1[3]);
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);
                    elemente = xmldoc.CreateElement("Tip");
                    xmltext = xmldoc.CreateTextNode("Sediu central");
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);
                    elemente = xmldoc.CreateElement("Telefon");
                    xmltext = xmldoc.CreateTextNode(c1[2]);
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);
                    elemente = xmldoc.CreateElement("Id");
                    xmltext = xmldoc.CreateTextNode("1");
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);
                    elemente = xmldoc.CreateElement("Sigla");
                    xmltext = xmldoc.CreateTextNode("1");
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);
                    elemente = xmldoc.CreateElement("WWW");
                    xmltext = xmldoc.CreateTextNode("ff");
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);
                    // Later `detalii2` records need five `~` fields: 0 Nume, 1 Adresa, 2 and 3 the
                    // Telefon parts, and 4 the name looked up in `lst_tip`.
                    string numem,xm,ym,adresam,namem,telm,telt;
                    for(int i=1;i<l.Length;i++)
                      {
                        c=l[i].Split(new char[] {'~'});
                        c1=d[i].Split(new char[] {'~'});
                        // Reset for each record so a previous match does not carry over to a
                        // record whose name is not found.
                        tipm="001";
                        numem=c1[4];
                        xm=c[0];
                        ym=c[1];
                        adresam=c1[1];
                        namem=c1[0];
                        telm=c1[2];
                        telt=c1[3];
                        for(int k=0;k<lst_tip.Items.Count;k++)
                          {
                            if(lst_tip.Items[k].SubItems[0].Text==numem)
                            {tipm=lst_tip.Items[k].SubItems[1].Text;break;}
                          }
                        // A record with an empty lookup name becomes `Firma005`. A non-empty name
                        // that is not in the list becomes `Firma001`.
                        if(numem.Length>0)
                        {
                        firm=xmldoc.CreateElement("Firma"+tipm);
                        firme.AppendChild(firm);
                        elemente = xmldoc.CreateElement("X");
                        xmltext = xmldoc.CreateTextNode(xm);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Y");
                        xmltext = xmldoc.CreateTextNode(ym);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Adresa");
                        xmltext = xmldoc.CreateTextNode(adresam+";;4;");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Nume");
                        xmltext = xmldoc.CreateTextNode(namem);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Tip");
                        xmltext = xmldoc.CreateTextNode("Sediu central");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Telefon");
                        xmltext = xmldoc.CreateTextNode("d="+telm+";t="+telt);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Id");
                        xmltext = xmldoc.CreateTextNode("1");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Sigla");
                        xmltext = xmldoc.CreateTextNode("1");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("WWW");
                        xmltext = xmldoc.CreateTextNode("ff");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        }
                        else
                        {
                        firm=xmldoc.CreateElement("Firma005");
                        firme.AppendChild(firm);
                        elemente = xmldoc.CreateElement("X");
                        xmltext = xmldoc.CreateTextNode(xm);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Y");
                        xmltext = xmldoc.CreateTextNode(ym);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Adresa");
                        xmltext = xmldoc.CreateTextNode(adresam+";;4;");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Nume");
                        xmltext = xmldoc.CreateTextNode(namem);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Tip");
                        xmltext = xmldoc.CreateTextNode("Sediu central");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Telefon");
                        xmltext = xmldoc.CreateTextNode("d="+telm+";t="+telt);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Id");
                        xmltext = xmldoc.CreateTextNode("1");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Sigla");
                        xmltext = xmldoc.CreateTextNode("1");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("WWW");
                        xmltext = xmldoc.CreateTextNode("ff");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        }
                      }
                    xmldoc.Save(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"noduri.xml");
                    this.axShockwaveFlash1.SetVariable("_root.temp",Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"noduri.xml");
                    this.axShockwaveFlash1.SetVariable("_root.varxml","gata"); 
                  break;
                // Each pair produces one element named "Masin" plus the first `detalii2` field.
                // For example, "7~t~v~du~n~z~o" gives `Masin7`, with children time, viteza,
                // durata, Nume, zi, ora, X and Y. Records with the same first field produce
                // sibling elements with the same name.
                case "DEP":
                     d=detalii2.Split(new char[] {';'});
                    l=detalii.Split(new char[] {';'});
                    xmldoc=new XmlDocument();
                    xmlnode = xmldoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                    xmldoc.AppendChild(xmlnode);
                    date = xmldoc.CreateElement("Data");
                    xmldoc.AppendChild(date);
                    firme = xmldoc.CreateElement("Firme");
                    date.AppendChild(firme);
                    for(int i=0;i<l.Length;i++)
                      {
                        // Each `detalii2` record needs seven `~` fields and each `detalii` record
                        // two. The values are copied unchanged into the element texts.
                        string[] c2=l[i].Split(new char[] {'~'});
                        string[] d1=d[i].Split(new char[] {'~'});
                        string timedep=d1[1];
                        string vitezadep=d1[2];
                        string durata=d1[3];
                        string numed=d1[4];
                        string zidep=d1[5];
                        string orad=d1[6];
                        firm=xmldoc.CreateElement("Masin"+d1[0]);
                        firme.AppendChild(firm);
                        elemente = xmldoc.CreateElement("time");
                        xmltext = xmldoc.CreateTextNode(timedep);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("viteza");
                        xmltext = xmldoc.CreateTextNode(vitezadep);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("durata");
                        xmltext = xmldoc.CreateTextNode(durata);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Nume");
                        xmltext = xmldoc.CreateTextNode(numed);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("zi");
                        xmltext = xmldoc.CreateTextNode(zidep);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("ora");
                        xmltext = xmldoc.CreateTextNode(orad);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("X");
                        xmltext = xmldoc.CreateTextNode(c2[0]);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Y");
                        xmltext = xmldoc.CreateTextNode(c2[1]);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                      }
                    xmldoc.Save(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"noduri.xml");
                    this.axShockwaveFlash1.SetVariable("_root.temp",Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"noduri.xml");
                    this.axShockwaveFlash1.SetVariable("_root.varxml","gata");
                  break;
                // The first pair becomes `Firma4`, and all later pairs become `Firma005`. No
                // lookup in `lst_tip` is made.
                case "SL":
                     d=detalii2.Split(new char[] {';'});
                    l=detalii.Split(new char[] {';'});
                    xmldoc=new XmlDocument();
                    xmlnode = xmldoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                    xmldoc.AppendChild(xmlnode);
                    date = xmldoc.CreateElement("Data");
                    xmldoc.AppendChild(date);
                    firme = xmldoc.CreateElement("Firme");
                    date.AppendChild(firme);
                        su="4";
                        c=l[0].Split(new char[] {'~'});
                        c1=d[0].Split(new char[] {'~'});
                        // First record layout: Nume is field 0, Adresa field 1 and Telefon field
                        // 2, and Telefon is written raw, without the "d=…;t=…" form.
                        xm=c[0];
                        ym=c[1];
                        adresam=c1[1];
                        namem=c1[0];
                        telm=c1[2];
                        firm=xmldoc.CreateElement("Firma"+su);
                        firme.AppendChild(firm);
                       elemente = xmldoc.CreateElement("X");
                        xmltext = xmldoc.CreateTextNode(xm);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Y");
                        xmltext = xmldoc.CreateTextNode(ym);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Adresa");
                        xmltext = xmldoc.CreateTextNode(adresam+";;4;");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Nume");
                        xmltext = xmldoc.CreateTextNode(namem);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Tip");
                        xmltext = xmldoc.CreateTextNode("Sediu central");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Telefon");
                        xmltext = xmldoc.CreateTextNode(telm);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Id");
                        xmltext = xmldoc.CreateTextNode("1");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Sigla");
                        xmltext = xmldoc.CreateTextNode("1");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("WWW");
                        xmltext = xmldoc.CreateTextNode("ff");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                       for(int i=1;i<l.Length;i++)
                      {
                        c=l[i].Split(new char[] {'~'});
                                c1=d[i].Split(new char[] {'~'});
                        xm=c[0];
                        ym=c[1];
                        // Later records use a different order: Adresa is field 2 and Telefon field
                        // 1, so `detalii2` must follow that order after its first record.
                        adresam=c1[2];
                        namem=c1[0];
                        telm=c1[1];
                        firm=xmldoc.CreateElement("Firma005");
                        firme.AppendChild(firm);
                        elemente = xmldoc.CreateElement("X");
                        xmltext = xmldoc.CreateTextNode(xm);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Y");
                        xmltext = xmldoc.CreateTextNode(ym);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Adresa");
                        xmltext = xmldoc.CreateTextNode(adresam+";;4;");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Nume");
                        xmltext = xmldoc.CreateTextNode(namem);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Tip");
                        xmltext = xmldoc.CreateTextNode("Sediu central");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Telefon");
                        xmltext = xmldoc.CreateTextNode(telm);
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Id");
                        xmltext = xmldoc.CreateTextNode("1");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("Sigla");
                        xmltext = xmldoc.CreateTextNode("1");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                        elemente = xmldoc.CreateElement("WWW");
                        xmltext = xmldoc.CreateTextNode("ff");
                        elemente.AppendChild(xmltext);
                        firm.AppendChild(elemente);
                      }
                    xmldoc.Save(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"noduri.xml");
                    this.axShockwaveFlash1.SetVariable("_root.temp",Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"noduri.xml");
                    this.axShockwaveFlash1.SetVariable("_root.varxml","gata");
                  break;
                    // Unknown `tip` values leave the movie with only the map text and flag, and no
                    // point file is written.
                    default:
                  break;
            }
         }
        else
        {
          // Without the movie the form cannot show anything, so it informs the user and closes
          // itself during Load.
          System.Windows.Forms.MessageBox.Show("Fisierul fencing_puncte.swf fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti folosi geofencing-ul");
          this.Close();
        }        
    }
	}
}
