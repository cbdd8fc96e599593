/*
 * Lets the user copy client rows from a local tab-separated file into a parent form's list, and
 * saves that whole list back to disk. The constructor first translates captions through
 * setlanguage, which reads the config files and uses ProcessControls to swap matching texts. It
 * then loads rows of at least 21 tab fields from clienti.txt into listView1. The Import button
 * reads which of five options is on: the one selected row, every row, rows of the type chosen in
 * tipuri, rows of the map chosen in harti, or the checked rows. For each candidate it asks parinte
 * whether the name exists, then calls parinte.adauga_client and appends the row to
 * parinte.listView1, and after the pass it rewrites clienti_centrali.txt from every parent row.
 * All file paths are built from the process's current directory, and the only state shared with
 * the parent is its list and the two calls made on it.
 */
namespace SELNODEX {
	using SELNODEX;
	using Joaqs.UI;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Web;
	using System.Windows.Forms;
	
	/// <summary>
	/// A dialog with the option panel in the top-left corner, the two filter combo boxes beside it,
	/// the client list below them and the Import button at the bottom. It keeps no data of its own
	/// beyond the rows shown in listView1 and the language fields, and it reads the parent's list
	/// when saving.
	/// </summary>
	public class import_clienti : System.Windows.Forms.Form {
		/// <summary>
		/// Holds the sort manager built in the constructor for listView1. It is kept in a field for
		/// the lifetime of the form, and no shown method reads it again.
		/// </summary>
		private ListViewSortManager m_sortMgr;

		/// <summary>
		/// Each row holds 21 subitems in file order. Index 0 is the name used for duplicate checks,
		/// index 1 is the map compared with harti, and index 8 is the type compared with tipuri.
		/// Indexes 9 to 20 sit in zero-width columns.
		/// </summary>
		internal System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		/// <summary>
		/// Column at subitem index 8. The Type import mode compares its text, ignoring case, with
		/// the caption chosen in tipuri.
		/// </summary>
		private System.Windows.Forms.ColumnHeader tip;
		/// <summary>
		/// The lat and lon columns at indexes 9 and 10 have width 0, so their values are carried
		/// through to the parent and the saved file without being shown.
		/// </summary>
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		/// <summary>
		/// P1 to P10 map to subitem indexes 11 to 20. All ten have width 0, and each is copied
		/// verbatim on import.
		/// </summary>
		internal System.Windows.Forms.ColumnHeader P1;
		internal System.Windows.Forms.ColumnHeader P2;
		internal System.Windows.Forms.ColumnHeader P3;
		internal System.Windows.Forms.ColumnHeader P4;
		internal System.Windows.Forms.ColumnHeader P5;
		internal System.Windows.Forms.ColumnHeader P6;
		internal System.Windows.Forms.ColumnHeader P7;
		internal System.Windows.Forms.ColumnHeader P8;
		internal System.Windows.Forms.ColumnHeader P9;
		internal System.Windows.Forms.ColumnHeader P10;
		/// <summary>
		/// Hidden until the Type option is checked. Its Text is the value the Type mode filters on,
		/// and a SelectedIndex below 0 stops that mode with a message.
		/// </summary>
		internal XpComboBox tipuri;
		internal XpButton xpButton1;
		private System.Windows.Forms.Panel panel1;
		
		/// <summary>
		/// The five options live in panel1, and "selected" starts checked. xpButton1_Click tests
		/// them in the order selected, all, type, map, chec, and acts only on the first one found
		/// checked.
		/// </summary>
		internal XpRadioButton selected;
		internal XpRadioButton all;
		internal XpRadioButton type;
		internal XpRadioButton map;
		
		/// <summary>
		/// Language name read from setari_curente.txt. While it equals "romana", setlanguage leaves
		/// the designer captions untouched, so the default means no translation.
		/// </summary>
		internal System.String limbaj = "romana";
		/// <summary>
		/// Column offset into meniu.txt for the current language: translations are read from column
		/// index_limbaj+3. It stays 0 when the language is not found in limbaje.txt, and 0 also
		/// blocks translation at startup.
		/// </summary>
		internal System.Int32 index_limbaj = 0;
		
		/// <summary>
		/// The form that receives the imported points. Every import mode dereferences it, calling
		/// verificare_existenta_client and adauga_client and reading and writing its listView1, so
		/// it must be non-null before Import is clicked.
		/// </summary>
		internal geofpunctecentrale parinte = null;
		/// <summary>
		/// Hidden until the Map option is checked. Its Text is compared, ignoring case, with
		/// subitem 1 of each row.
		/// </summary>
		internal XpComboBox harti;
		private Label label1;
        internal XpRadioButton chec;
		/// <summary>
		/// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Order matters here. InitializeComponent must run first so that setlanguage finds the
		/// controls and column headers to rename. Rows are loaded after translation, and
		/// ProcessControls never touches list items, so data texts are never rewritten even if they
		/// equal a caption.
		/// </summary>
		public import_clienti( geofpunctecentrale parinte ) {
			this.InitializeComponent(  );
			// Mode 0 reads the saved language from the config files, and the two string arguments
			// are ignored in that mode.
			this.setlanguage( 0, "", "" );
			this.parinte = parinte;
			// The comparer types are given by position. Text comparers sit at positions 0 to 2 and
			// 7 to 8, and Int32 comparers at 3 to 6, lining up with the designer columns Name,
			// Map, Address, X, Y, Distance, Time, Details and type. The starting column is 0 and
			// the starting order is SortOrder.None.
			this.m_sortMgr = new ListViewSortManager(
				this.listView1,
				new System.Type[] {
					typeof( ListViewTextSort ),
					typeof( ListViewTextSort ),
					typeof( ListViewTextSort ),
					typeof( ListViewInt32Sort ),
					typeof( ListViewInt32Sort ),
					typeof( ListViewInt32Sort ),
					typeof( ListViewInt32Sort ),
					typeof( ListViewTextSort ),
					typeof( ListViewTextSort ),                         
				},
				((int)( 0 )),
				System.Windows.Forms.SortOrder.None
			);
			// The same path is built twice, once for the check and once for the open. The file can
			// still vanish between the two, in which case OpenText throws out of the constructor.
			if( File.Exists( (Directory.GetCurrentDirectory( )+Path.DirectorySeparatorChar+"clienti.txt") ) ) {
				StreamReader sr;
				String s;
				String[] sl;
				
				// Lines are read in file order, so list rows keep the file's order until the user
				// sorts a column.
				sr = File.OpenText((Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt"));
				while( (s=sr.ReadLine( ))!=null ) {
					// Split keeps empty fields, so positions stay aligned with the columns. For
					// example, "a\t\tb" gives ["a", "", "b"], and a blank cell still counts toward
					// the 21 fields.
					sl = s.Split(new Char[] {'\t'});
					// A line needs at least 21 fields, one per column, so that every later
					// SubItems[0..20] access on this list is in range. A 20-field line is skipped
					// silently. A 25-field line is added with only its first 21 fields, and the
					// extra four are dropped.
					if( sl.Length>20 )
						listView1.Items.Add( new ListViewItem( new String[] { sl[0], sl[1], sl[2], sl[3], sl[4], sl[5], sl[6], sl[7], sl[8], sl[9], sl[10], sl[11], sl[12], sl[13], sl[14], sl[15], sl[16], sl[17], sl[18], sl[19], sl[20] } ) );
				}
				// Close runs only when reading finishes; an exception thrown while reading skips
				// it.
				sr.Close( );
			}
			else {
				// When the file is absent, the user is told and the form closes itself as soon as
				// it loads. The caller still receives the form object.
				System.Windows.Forms.MessageBox.Show( "The clienti.txt file was moved, removed or renamed unauthorised!" );
				this.Load += new System.EventHandler( delegate( System.Object sender, System.EventArgs e ) { this.Close( ); } );
			}
		}
		
		/// <summary>
		/// Frees the designer container when disposing from code, then lets the base Form release
		/// its controls and window handle.
		/// </summary>
		protected override void Dispose( System.Boolean disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Builds and places every control. The captions set here, such as "Name", "Map",
		/// "Selected" and "Import", are the exact strings setlanguage looks for in column 3 of
		/// meniu.txt, so renaming one here breaks its translation. listView1 has CheckBoxes on,
		/// which the Checked mode relies on, and MultiSelect off, so SelectedItems holds at most
		/// one row. The radio buttons and combo boxes start in the states described on their
		/// fields.
		/// </summary>
		private void InitializeComponent() {
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.tip = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.P1 = new System.Windows.Forms.ColumnHeader();
			this.P2 = new System.Windows.Forms.ColumnHeader();
			this.P3 = new System.Windows.Forms.ColumnHeader();
			this.P4 = new System.Windows.Forms.ColumnHeader();
			this.P5 = new System.Windows.Forms.ColumnHeader();
			this.P6 = new System.Windows.Forms.ColumnHeader();
			this.P7 = new System.Windows.Forms.ColumnHeader();
			this.P8 = new System.Windows.Forms.ColumnHeader();
			this.P9 = new System.Windows.Forms.ColumnHeader();
			this.P10 = new System.Windows.Forms.ColumnHeader();
			this.tipuri = new Joaqs.UI.XpComboBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.selected = new Joaqs.UI.XpRadioButton();
			this.all = new Joaqs.UI.XpRadioButton();
			this.type = new Joaqs.UI.XpRadioButton();
			this.map = new Joaqs.UI.XpRadioButton();
			this.chec = new Joaqs.UI.XpRadioButton();
			this.harti = new Joaqs.UI.XpComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.BackColor = System.Drawing.Color.PapayaWhip;
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader8,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.tip,
            this.columnHeader11,
            this.columnHeader12,
            this.P1,
            this.P2,
            this.P3,
            this.P4,
            this.P5,
            this.P6,
            this.P7,
            this.P8,
            this.P9,
            this.P10});
			this.listView1.ForeColor = System.Drawing.Color.Black;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(0, 130);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(560, 450);
			this.listView1.TabIndex = 3;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Map";
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Address";
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "X";
			this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Y";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Distance";
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader5.Width = 58;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Time";
			this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Details";
			// 
			// tip
			// 
			this.tip.Text = "type";
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "lat";
			this.columnHeader11.Width = 0;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "lon";
			this.columnHeader12.Width = 0;
			// 
			// P1
			// 
			this.P1.Text = "P1";
			this.P1.Width = 0;
			// 
			// P2
			// 
			this.P2.Text = "P2";
			this.P2.Width = 0;
			// 
			// P3
			// 
			this.P3.Text = "P3";
			this.P3.Width = 0;
			// 
			// P4
			// 
			this.P4.Text = "P4";
			this.P4.Width = 0;
			// 
			// P5
			// 
			this.P5.Text = "P5";
			this.P5.Width = 0;
			// 
			// P6
			// 
			this.P6.Text = "P6";
			this.P6.Width = 0;
			// 
			// P7
			// 
			this.P7.Text = "P7";
			this.P7.Width = 0;
			// 
			// P8
			// 
			this.P8.Text = "P8";
			this.P8.Width = 0;
			// 
			// P9
			// 
			this.P9.Text = "P9";
			this.P9.Width = 0;
			// 
			// P10
			// 
			this.P10.Text = "P10";
			this.P10.Width = 0;
			// 
			// tipuri
			// 
			this.tipuri.BackColor = System.Drawing.Color.FromArgb(((byte)(208)), ((byte)(221)), ((byte)(229)));
			this.tipuri.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tipuri.Location = new System.Drawing.Point(112, 56);
			this.tipuri.Name = "tipuri";
			this.tipuri.Size = new System.Drawing.Size(170, 21);
			this.tipuri.TabIndex = 7;
			this.tipuri.Visible = false;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(229, 582);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(103, 24);
			this.xpButton1.TabIndex = 5;
			this.xpButton1.Text = "Import";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((byte)(208)), ((byte)(221)), ((byte)(229)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.selected);
			this.panel1.Controls.Add(this.all);
			this.panel1.Controls.Add(this.type);
			this.panel1.Controls.Add(this.map);
			this.panel1.Controls.Add(this.chec);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(108, 128);
			this.panel1.TabIndex = 4;
			// 
			// selected
			// 
			this.selected.BackColor = System.Drawing.Color.FromArgb(((byte)(208)), ((byte)(221)), ((byte)(229)));
			this.selected.Checked = true;
			this.selected.Location = new System.Drawing.Point(4, 4);
			this.selected.Name = "selected";
			this.selected.Size = new System.Drawing.Size(98, 24);
			this.selected.TabIndex = 0;
			this.selected.TabStop = true;
			this.selected.Text = "Selected";
			this.selected.UseVisualStyleBackColor = false;
			// 
			// all
			// 
			this.all.BackColor = System.Drawing.Color.FromArgb(((byte)(208)), ((byte)(221)), ((byte)(229)));
			this.all.Location = new System.Drawing.Point(4, 26);
			this.all.Name = "all";
			this.all.Size = new System.Drawing.Size(98, 24);
			this.all.TabIndex = 0;
			this.all.Text = "All";
			this.all.UseVisualStyleBackColor = false;
			// 
			// type
			// 
			this.type.BackColor = System.Drawing.Color.FromArgb(((byte)(208)), ((byte)(221)), ((byte)(229)));
			this.type.Location = new System.Drawing.Point(4, 50);
			this.type.Name = "type";
			this.type.Size = new System.Drawing.Size(98, 24);
			this.type.TabIndex = 0;
			this.type.Text = "Type";
			this.type.UseVisualStyleBackColor = false;
			this.type.CheckedChanged += new System.EventHandler(this.type_CheckedChanged);
			// 
			// map
			// 
			this.map.BackColor = System.Drawing.Color.FromArgb(((byte)(208)), ((byte)(221)), ((byte)(229)));
			this.map.Location = new System.Drawing.Point(4, 74);
			this.map.Name = "map";
			this.map.Size = new System.Drawing.Size(98, 24);
			this.map.TabIndex = 0;
			this.map.Text = "Map";
			this.map.UseVisualStyleBackColor = false;
			this.map.CheckedChanged += new System.EventHandler(this.map_CheckedChanged);
			// 
			// chec
			// 
			this.chec.BackColor = System.Drawing.Color.FromArgb(((byte)(208)), ((byte)(221)), ((byte)(229)));
			this.chec.Location = new System.Drawing.Point(4, 98);
			this.chec.Name = "chec";
			this.chec.Size = new System.Drawing.Size(98, 24);
			this.chec.TabIndex = 0;
			this.chec.Text = "Checked";
			this.chec.UseVisualStyleBackColor = false;
			// 
			// harti
			// 
			this.harti.BackColor = System.Drawing.Color.FromArgb(((byte)(208)), ((byte)(221)), ((byte)(229)));
			this.harti.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.harti.Location = new System.Drawing.Point(112, 80);
			this.harti.Name = "harti";
			this.harti.Size = new System.Drawing.Size(170, 21);
			this.harti.TabIndex = 6;
			this.harti.Visible = false;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((byte)(208)), ((byte)(221)), ((byte)(229)));
			this.label1.Location = new System.Drawing.Point(187, 109);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(186, 19);
			this.label1.TabIndex = 8;
			this.label1.Text = "Clienti locali";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// import_clienti
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(560, 607);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tipuri);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.harti);
			this.Controls.Add(this.listView1);
			this.Name = "import_clienti";
			this.Text = "Import clienti locali in centrali";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
#region ProcessControls
        /// <summary>
        /// Renames every text that exactly equals oldt, comparing case-sensitively, on ctrl itself
        /// and on all its descendants. Two kinds of text are not child controls and need their own
        /// walks: menu strip items, handled by SetToolStripItems, and list view column headers,
        /// handled by the header loop. Called once per meniu.txt row with the whole form as ctrl,
        /// so every row walks the complete control tree.
        /// </summary>
        public void ProcessControls( System.Windows.Forms.Control ctrl, System.String oldt, System.String newt ) {
            // Checking ctrl itself lets the first call rename the form's own caption. In the
            // recursive calls this repeats the check already made on the child, which changes
            // nothing unless newt equals oldt.
            if( ctrl.Text==oldt )
                ctrl.Text = newt;

            foreach( System.Windows.Forms.Control c in ctrl.Controls ) {
                if( c.Text==oldt )
                    c.Text = newt;
                // The match is on the lower-cased full type name. A class derived from MenuStrip
                // or ListView is caught only if its own name still contains "menustrip" or
                // "listview".
                if( c.GetType( ).ToString( ).ToLower( ).IndexOf( "menustrip" )>=0 )
                    SetToolStripItems( ((System.Windows.Forms.MenuStrip)c).Items, oldt, newt );
				if( c.GetType( ).ToString( ).ToLower( ).IndexOf( "listview" )>=0 ) {
					// This is how the designer captions such as "Distance" or the hidden "P1" get
					// translated. Headers with width 0 are renamed too, even though they are not
					// visible.
					foreach( ColumnHeader ch in ((System.Windows.Forms.ListView)c).Columns ) {
						if( ch.Text==oldt )
							ch.Text = newt;
					}
				}
                // Recursion reaches controls nested in panels, such as the five radio buttons
                // inside panel1.
                ProcessControls( c, oldt, newt );
            }
        }

        /// <summary>
        /// Walks menu items depth-first through their drop-down lists and renames exact matches.
        /// Items that are not ToolStripMenuItem, such as separators, fail the "as" cast and are
        /// skipped together with anything beneath them.
        /// </summary>
        private void SetToolStripItems( System.Windows.Forms.ToolStripItemCollection dropDownItems, System.String oldt, System.String newt ) {
            try {
                foreach( System.Object ts in dropDownItems ) {
                    System.Windows.Forms.ToolStripMenuItem tsmi = ts as System.Windows.Forms.ToolStripMenuItem;
                    if( tsmi!=null ) {
                        if( tsmi.Text==oldt )
                            tsmi.Text = newt;
                        if( tsmi.HasDropDownItems )
                            SetToolStripItems( tsmi.DropDownItems, oldt, newt );
                    }
                }
            } catch( System.Exception ex ) {
                // Any exception ends the walk for this collection level and is shown in a message
                // box titled with the method name. It is not rethrown, so the caller's loop goes
                // on with the next meniu.txt row.
                System.Windows.Forms.MessageBox.Show( ex.Message, "SetToolStripItems", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
            }
        }
#endregion

#region setlanguage
        /// <summary>
        /// Two modes. When tip is 0 (startup), the language is read from config/setari_curente.txt
        /// and the designer captions are translated to it. Any other tip switches captions directly
        /// from language oldL to newL. Both modes turn a language name into a column number through
        /// config/limbaje.txt, whose lines hold index&lt;TAB&gt;name, and both read translations
        /// from config/meniu.txt. A missing config file silently means no change.
        /// </summary>
        internal void setlanguage( System.Int32 tip, System.String oldL, System.String newL ) {
            // The startup path reads the whole settings file rather than stopping at the first
            // match, so each qualifying "Limbaj:" line is applied in turn.
            if( tip==0 ) {
                if( System.IO.File.Exists( System.IO.Directory.GetCurrentDirectory( )+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt" ) ) {
                    System.IO.StreamReader sr = System.IO.File.OpenText( System.IO.Directory.GetCurrentDirectory( )+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt" );
                    System.String s = null;
                    while( (s=sr.ReadLine( ))!=null ) {
                        // The line must start with "Limbaj:", which is case-sensitive, and be
                        // longer than 8 characters, so at least two characters must follow the
                        // colon. "Limbaj:x" is ignored, while "Limbaj: x" passes.
                        if( s.IndexOf( "Limbaj:" )==0&&s.Length>8 ) {
                            // Substring(7) drops the 7-character prefix. For example,
                            // "Limbaj:\tenglish" becomes "\tenglish", and Trim then strips the tab
                            // to give "english".
                            this.limbaj = s.Substring( 7 ).Trim( ).Trim( new char[] { '\t' } );
                            if( limbaj!="romana" ) {
                                if( System.IO.File.Exists( System.IO.Directory.GetCurrentDirectory( )+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt" ) ) {
                                    System.IO.StreamReader read = System.IO.File.OpenText( System.IO.Directory.GetCurrentDirectory( )+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt" );
                                    System.String sline = null;
                                    System.String[] sarray = null;
                                    while( (sline=read.ReadLine( ))!=null ) {
                                        sarray = sline.Split( new char[] { '\t' } );
                                        // The comparison is exact and case-sensitive, and the
                                        // first matching line wins because of the break below.
                                        if( sarray.Length>1&&sarray[1]==limbaj ) {
                                            // Int32.Parse throws FormatException on a non-numeric
                                            // first column. Because setlanguage runs from the
                                            // constructor, such a line stops the form from being
                                            // created.
                                            index_limbaj = System.Int32.Parse( sarray[0] );
                                            break;
                                        }
                                    }
                                    read.Close( );
                                }
                                // The test index_limbaj>0 means a language that is missing from
                                // limbaje.txt, or listed with index 0, leaves the designer
                                // captions as they are.
                                if( index_limbaj>0&&System.IO.File.Exists( System.IO.Directory.GetCurrentDirectory( )+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt" ) ) {
                                    System.IO.StreamReader read = System.IO.File.OpenText( System.IO.Directory.GetCurrentDirectory( )+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt" );
                                    System.String sline = null;
                                    System.String[] sarray = null;
                                    while( (sline=read.ReadLine( ))!=null ) {
                                        // In meniu.txt, column 3 holds the caption as written in
                                        // the designer, and column index+3 holds the translation.
                                        // For example, index_limbaj 2 replaces the text in column
                                        // 3 with the text in column 5. A row with too few columns
                                        // is skipped.
                                        sarray = sline.Split( new char[] { '\t' } );
                                        // A row needs more than index_limbaj+3 columns. For
                                        // example, with index_limbaj 2 it needs at least 6
                                        // columns, so that index 5 exists.
                                        if (sarray.Length>index_limbaj+3)
                                            ProcessControls( this, sarray[3], sarray[index_limbaj+3] );
                                    }
                                    read.Close( );
                                }
                            }
                        }
                    }
                    // This close happens only after every line of the settings file has been read.
                    sr.Close( );
                }
            }
            else {
                // Nothing happens when the language is unchanged. In this mode the limbaj and
                // index_limbaj fields are left as they were, and only the captions change.
                if( oldL!=newL ) {
                    if( System.IO.File.Exists( System.IO.Directory.GetCurrentDirectory( )+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt" ) ) {
                        System.IO.StreamReader read = System.IO.File.OpenText( System.IO.Directory.GetCurrentDirectory( )+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt" );
                        System.String sline = null;
                        System.String[] sarray = null;
                        // The value -1 marks a name not found. Unlike the startup path, index 0
                        // counts as a valid column here.
                        System.Int32 oldi = -1;
                        System.Int32 newi = -1;
                        // No break here, so the whole file is read and the last matching line sets
                        // each index.
                        while( (sline=read.ReadLine( ))!=null ) {
                            sarray = sline.Split( new char[] { '\t' } );
                            // Because this is else-if, a line is tested against newL only when it
                            // does not match oldL. Since oldL differs from newL here, no line can
                            // match both.
                            if( sarray.Length>1&&sarray[1]==oldL ) {
                                oldi = System.Int32.Parse( sarray[0] );
                            }
                            else if( sarray.Length>1&&sarray[1]==newL ) {
                                newi = System.Int32.Parse( sarray[0] );
                            }
                        }
                        read.Close( );
                        // Both languages must be found in limbaje.txt. Otherwise meniu.txt is not
                        // opened and the captions stay in oldL.
                        if( oldi>=0&&newi>=0&&System.IO.File.Exists( System.IO.Directory.GetCurrentDirectory( )+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt" ) ) {
                            System.IO.StreamReader readMenu = System.IO.File.OpenText( System.IO.Directory.GetCurrentDirectory( )+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt" );
                            System.String menuLine = null;
                            System.String[] menuArray = null;
                            while( (menuLine=readMenu.ReadLine( ))!=null ) {
                                menuArray = menuLine.Split( new char[] { '\t' } );
                                // The row must contain both columns. For example, with oldi 0 and
                                // newi 2, column 3 is replaced by column 5, so the row needs at
                                // least 6 columns. A shorter row is skipped.
                                if (menuArray.Length>Math.Max(oldi,newi)+3)
                                    ProcessControls( this, menuArray[oldi+3], menuArray[newi+3] );
                            }
                            readMenu.Close( );
                        }
                    }
                }
            }
        }
#endregion

        /// <summary>
        /// Whenever this option's checked state changes, the type combo's visibility follows it, so
        /// the combo is shown only while the Type option is on.
        /// </summary>
        private void type_CheckedChanged(object sender, EventArgs e) {
            if(this.type.Checked)
               this.tipuri.Visible = true;
            else this.tipuri.Visible=false;
        }

        /// <summary>
        /// Same pattern as above for the map combo box and the Map option.
        /// </summary>
        private void map_CheckedChanged(object sender, EventArgs e) {
            if(this.map.Checked)
               this.harti.Visible = true;
            else this.harti.Visible=false;
        }

        /// <summary>
        /// Runs the import for whichever option is checked. In every mode a candidate row is
        /// checked by name with parinte.verificare_existenta_client. A reply containing "R:DA"
        /// takes the duplicate-name branch and the row is not added. Otherwise the row's 21 texts
        /// go to parinte.adauga_client and are appended to parinte.listView1. After the rows are
        /// processed, clienti_centrali.txt is rewritten from the parent list. This form's own list
        /// is never changed by an import, so clicking Import twice re-checks the same rows.
        /// </summary>
        private void xpButton1_Click(object sender, EventArgs e) {
            String verificare="";
            String r="";
            // MultiSelect is off, so SelectedItems[0] is the only possible selected row. A row
            // that is checked but not selected does not count in this mode.
            if(this.selected.Checked) {
                if(listView1.SelectedItems.Count<1)
                   MessageBox.Show("You have no item selected");
                else {
                   // Only subitem 0, the name, is sent for the existence check. Rows that differ
                   // in other fields but share a name are treated as duplicates.
                   verificare = parinte.verificare_existenta_client(listView1.SelectedItems[0].SubItems[0].Text);
                   if(verificare.IndexOf("R:DA")>=0)
                      MessageBox.Show("There is already a central point with "+listView1.SelectedItems[0].SubItems[0].Text+" name at this firm.\nSet another name and save again");
                   else {
                        // Fields are passed in the list's column order, indexes 0 to 20, the same
                        // order in which clienti.txt was read.
                        r = parinte.adauga_client(new String[] {listView1.SelectedItems[0].SubItems[0].Text,
											listView1.SelectedItems[0].SubItems[1].Text,
											listView1.SelectedItems[0].SubItems[2].Text,
											listView1.SelectedItems[0].SubItems[3].Text,
											listView1.SelectedItems[0].SubItems[4].Text,
											listView1.SelectedItems[0].SubItems[5].Text,
											listView1.SelectedItems[0].SubItems[6].Text,
											listView1.SelectedItems[0].SubItems[7].Text,
											listView1.SelectedItems[0].SubItems[8].Text,
											listView1.SelectedItems[0].SubItems[9].Text,
                    						listView1.SelectedItems[0].SubItems[10].Text,
                    						listView1.SelectedItems[0].SubItems[11].Text,
                    						listView1.SelectedItems[0].SubItems[12].Text,
                    						listView1.SelectedItems[0].SubItems[13].Text,
                    						listView1.SelectedItems[0].SubItems[14].Text,
                    						listView1.SelectedItems[0].SubItems[15].Text,
                    						listView1.SelectedItems[0].SubItems[16].Text,
                    						listView1.SelectedItems[0].SubItems[17].Text,
                    						listView1.SelectedItems[0].SubItems[18].Text,
                    						listView1.SelectedItems[0].SubItems[19].Text,
                    						listView1.SelectedItems[0].SubItems[20].Text,
                                        });
                        				
                         // The parent row gets the same 21 texts in the same order. This matters
                         // because the rewrite below reads SubItems[0..20] of every parent row, so
                         // every row in parinte.listView1 must carry at least 21 subitems or the
                         // indexing throws.
                         parinte.listView1.Items.Add(new ListViewItem(new String[] {listView1.SelectedItems[0].SubItems[0].Text,
								                                     	listView1.SelectedItems[0].SubItems[1].Text,
								             	                     	listView1.SelectedItems[0].SubItems[2].Text,
								                                     	listView1.SelectedItems[0].SubItems[3].Text,
								                                     	listView1.SelectedItems[0].SubItems[4].Text,
								                                     	listView1.SelectedItems[0].SubItems[5].Text,
								                                     	listView1.SelectedItems[0].SubItems[6].Text,
								                                     	listView1.SelectedItems[0].SubItems[7].Text,
								                                     	listView1.SelectedItems[0].SubItems[8].Text,
								                                     	listView1.SelectedItems[0].SubItems[9].Text,
								                                     	listView1.SelectedItems[0].SubItems[10].Text,
								                                     	listView1.SelectedItems[0].SubItems[11].Text,
								                                     	listView1.SelectedItems[0].SubItems[12].Text,
								                                     	listView1.SelectedItems[0].SubItems[13].Text,
								                                     	listView1.SelectedItems[0].SubItems[14].Text,
								                                     	listView1.SelectedItems[0].SubItems[15].Text,
								                                     	listView1.SelectedItems[0].SubItems[16].Text,
								                                     	listView1.SelectedItems[0].SubItems[17].Text,
								                                     	listView1.SelectedItems[0].SubItems[18].Text,
								                                     	listView1.SelectedItems[0].SubItems[19].Text,
								                                     	listView1.SelectedItems[0].SubItems[20].Text}));
                       // Refresh only repaints the parent list. The file below is built from the
                       // parent's rows, not from this form's list.
                       parinte.listView1.Refresh();
                       // File.CreateText replaces any existing clienti_centrali.txt. The file is
                       // rebuilt from every parent row, including rows that were there before this
                       // import, so it always mirrors the parent list as a whole.
                       StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt");
                       try {
			                // Each line joins subitems 0 to 20 with tabs, which is the same
			                // 21-field layout the constructor expects when reading clienti.txt.
			                for(int i=0; i < this.parinte.listView1.Items.Count; i++) {
				                  sw.WriteLine(this.parinte.listView1.Items[i].SubItems[0].Text+"\t"+
                                               this.parinte.listView1.Items[i].SubItems[1].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[2].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[3].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[4].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[5].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[6].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[7].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[8].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[9].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[10].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[11].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[12].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[13].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[14].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[15].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[16].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[17].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[18].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[19].Text+"\t"+
						                       this.parinte.listView1.Items[i].SubItems[20].Text);
				                  // Flushing after each line pushes every row to disk as it is
				                  // written. Dispose in the finally block closes the file even if
				                  // building a line throws.
				                  sw.Flush();
                               }
                       }
                       finally{
                               if(sw!=null)
			                      ((IDisposable)sw).Dispose();
                       }
                   }
                }
            }
            else if(this.all.Checked) {
                // Every row of this list is a candidate, in its current display order, after a
                // Yes/No confirmation. Answering No does nothing.
                if(MessageBox.Show("You really want to import all points?","My Application",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes) {
                    for(int i=0;i<listView1.Items.Count;i++) {
                        verificare = parinte.verificare_existenta_client(listView1.Items[i].SubItems[0].Text);
                        if(verificare.IndexOf("R:DA")>=0) {
                         // Answering No returns at once. Refresh, the file rewrite and the final
                         // message are then skipped, so rows already added in this pass stay in
                         // parinte.listView1 but are not written to the file by this call.
                         // Answering Yes goes on with the next row.
                         if(MessageBox.Show("There is already a central point with "+listView1.Items[i].SubItems[0].Text+" name at this firm.\r\nClick `YES` if you want to continue with the rest of points or `NO` if not","My Application",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No)
                           return;
                        }
                        else {
                            r = parinte.adauga_client(new String[] {listView1.Items[i].SubItems[0].Text,
                                    listView1.Items[i].SubItems[1].Text,
				            		listView1.Items[i].SubItems[2].Text,
				            		listView1.Items[i].SubItems[3].Text,
				            		listView1.Items[i].SubItems[4].Text,
				            		listView1.Items[i].SubItems[5].Text,
				            		listView1.Items[i].SubItems[6].Text,
				            		listView1.Items[i].SubItems[7].Text,
                    				listView1.Items[i].SubItems[8].Text,
                    				listView1.Items[i].SubItems[9].Text,
                    				listView1.Items[i].SubItems[10].Text,
                    				listView1.Items[i].SubItems[11].Text,
                    				listView1.Items[i].SubItems[12].Text,
                    				listView1.Items[i].SubItems[13].Text,
                    				listView1.Items[i].SubItems[14].Text,
                    				listView1.Items[i].SubItems[15].Text,
                    				listView1.Items[i].SubItems[16].Text,
                    				listView1.Items[i].SubItems[17].Text,
                    				listView1.Items[i].SubItems[18].Text,
                    				listView1.Items[i].SubItems[19].Text,
                    				listView1.Items[i].SubItems[20].Text});
                        
                            parinte.listView1.Items.Add(new ListViewItem(new String[] {listView1.Items[i].SubItems[0].Text,
							                                     listView1.Items[i].SubItems[1].Text,
							             	                     listView1.Items[i].SubItems[2].Text,
								                                 listView1.Items[i].SubItems[3].Text,
								                                 listView1.Items[i].SubItems[4].Text,
								                                 listView1.Items[i].SubItems[5].Text,
								                                 listView1.Items[i].SubItems[6].Text,
								                                 listView1.Items[i].SubItems[7].Text,
								                                 listView1.Items[i].SubItems[8].Text,
								                                 listView1.Items[i].SubItems[9].Text,
								                                 listView1.Items[i].SubItems[10].Text,
								                                 listView1.Items[i].SubItems[11].Text,
								                                 listView1.Items[i].SubItems[12].Text,
								                                 listView1.Items[i].SubItems[13].Text,
								                                 listView1.Items[i].SubItems[14].Text,
								                                 listView1.Items[i].SubItems[15].Text,
								                                 listView1.Items[i].SubItems[16].Text,
								                                 listView1.Items[i].SubItems[17].Text,
								                                 listView1.Items[i].SubItems[18].Text,
								                                 listView1.Items[i].SubItems[19].Text,
								                                 listView1.Items[i].SubItems[20].Text}));
                        }
                    }
                    // Reached only when the loop ends without a No, including runs where every row
                    // was a duplicate. In that case the file is still rewritten, with the parent
                    // rows unchanged.
                    parinte.listView1.Refresh();
                    StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt");
                    try {
			            for(int i=0; i < this.parinte.listView1.Items.Count; i++) {
				            sw.WriteLine(this.parinte.listView1.Items[i].SubItems[0].Text+"\t"+
                                             this.parinte.listView1.Items[i].SubItems[1].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[2].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[3].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[4].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[5].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[6].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[7].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[8].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[9].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[10].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[11].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[12].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[13].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[14].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[15].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[16].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[17].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[18].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[19].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[20].Text);
				            sw.Flush();
                        }
                    }
                    finally{
                            if(sw!=null)
			                   ((IDisposable)sw).Dispose();
                    }
                    // The message is shown after the save, even if some rows were skipped as
                    // duplicates.
                    System.Windows.Forms.MessageBox.Show("All points was imported");
                }
            }
            else if(this.type.Checked) {
                // A type must be chosen in tipuri before anything is confirmed or imported.
                if(this.tipuri.SelectedIndex<0)
                    MessageBox.Show("Nu aveti nici un tip de punct selectat!");
                else if(MessageBox.Show("You really want to import all points of "+this.tipuri.Text+" type?","My Application",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes) {
                    // Only rows whose subitem 8 matches tipuri.Text, ignoring case, are
                    // candidates. For example, "ABC" matches a row typed "abc". Non-matching rows
                    // are passed over without any prompt.
                    for(int i=0;i<listView1.Items.Count;i++)
                        if(listView1.Items[i].SubItems[8].Text.ToLower()==this.tipuri.Text.ToLower()) {
                        verificare = parinte.verificare_existenta_client(listView1.Items[i].SubItems[0].Text);
                        if(verificare.IndexOf("R:DA")>=0) {
                         if(MessageBox.Show("There is already a central point with "+listView1.Items[i].SubItems[0].Text+" name at this firm.\r\nClick `YES` if you want to continue with the rest of points or `NO` if not","My Application",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No)
                           return;
                        }
                        else {
                            r = parinte.adauga_client(new String[] {listView1.Items[i].SubItems[0].Text,
                                    listView1.Items[i].SubItems[1].Text,
				            		listView1.Items[i].SubItems[2].Text,
				            		listView1.Items[i].SubItems[3].Text,
				            		listView1.Items[i].SubItems[4].Text,
				            		listView1.Items[i].SubItems[5].Text,
				            		listView1.Items[i].SubItems[6].Text,
				            		listView1.Items[i].SubItems[7].Text,
                    				listView1.Items[i].SubItems[8].Text,
                    				listView1.Items[i].SubItems[9].Text,
                    				listView1.Items[i].SubItems[10].Text,
                    				listView1.Items[i].SubItems[11].Text,
                    				listView1.Items[i].SubItems[12].Text,
                    				listView1.Items[i].SubItems[13].Text,
                    				listView1.Items[i].SubItems[14].Text,
                    				listView1.Items[i].SubItems[15].Text,
                    				listView1.Items[i].SubItems[16].Text,
                    				listView1.Items[i].SubItems[17].Text,
                    				listView1.Items[i].SubItems[18].Text,
                    				listView1.Items[i].SubItems[19].Text,
                    				listView1.Items[i].SubItems[20].Text});
                        
                            parinte.listView1.Items.Add(new ListViewItem(new String[] {listView1.Items[i].SubItems[0].Text,
							                                     listView1.Items[i].SubItems[1].Text,
							             	                     listView1.Items[i].SubItems[2].Text,
								                                 listView1.Items[i].SubItems[3].Text,
								                                 listView1.Items[i].SubItems[4].Text,
								                                 listView1.Items[i].SubItems[5].Text,
								                                 listView1.Items[i].SubItems[6].Text,
								                                 listView1.Items[i].SubItems[7].Text,
								                                 listView1.Items[i].SubItems[8].Text,
								                                 listView1.Items[i].SubItems[9].Text,
								                                 listView1.Items[i].SubItems[10].Text,
								                                 listView1.Items[i].SubItems[11].Text,
								                                 listView1.Items[i].SubItems[12].Text,
								                                 listView1.Items[i].SubItems[13].Text,
								                                 listView1.Items[i].SubItems[14].Text,
								                                 listView1.Items[i].SubItems[15].Text,
								                                 listView1.Items[i].SubItems[16].Text,
								                                 listView1.Items[i].SubItems[17].Text,
								                                 listView1.Items[i].SubItems[18].Text,
								                                 listView1.Items[i].SubItems[19].Text,
								                                 listView1.Items[i].SubItems[20].Text}));
                        }
                    }
                    // As in the All mode, this save is reached only if no duplicate prompt was
                    // answered No.
                    parinte.listView1.Refresh();
                    StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt");
                    try {
			            for(int i=0; i < this.parinte.listView1.Items.Count; i++) {
				            sw.WriteLine(this.parinte.listView1.Items[i].SubItems[0].Text+"\t"+
                                             this.parinte.listView1.Items[i].SubItems[1].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[2].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[3].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[4].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[5].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[6].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[7].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[8].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[9].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[10].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[11].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[12].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[13].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[14].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[15].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[16].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[17].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[18].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[19].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[20].Text);
				            sw.Flush();
                        }
                    }
                    finally{
                            if(sw!=null)
			                   ((IDisposable)sw).Dispose();
                    }
                    System.Windows.Forms.MessageBox.Show("All points of "+this.tipuri.Text+" type was imported");
                }
            }
            else if(this.map.Checked) {
                // A map must be chosen in harti before anything is confirmed or imported.
                if(this.harti.SelectedIndex<0)
                    MessageBox.Show("Nu aveti nici harta selectata!");
                else if(MessageBox.Show("You really want to import all points from "+this.harti.Text+" map?","My Application",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes) {
                    // The filter is on subitem 1, the Map column, compared with harti.Text
                    // ignoring case. Otherwise the flow is the same as in the Type mode.
                    for(int i=0;i<listView1.Items.Count;i++)
                        if(listView1.Items[i].SubItems[1].Text.ToLower()==this.harti.Text.ToLower()) {
                        verificare = parinte.verificare_existenta_client(listView1.Items[i].SubItems[0].Text);
                        if(verificare.IndexOf("R:DA")>=0) {
                         if(MessageBox.Show("There is already a central point with "+listView1.Items[i].SubItems[0].Text+" name at this firm.\r\nClick `YES` if you want to continue with the rest of points or `NO` if not","My Application",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No)
                           return;
                        }
                        else {
                            r = parinte.adauga_client(new String[] {listView1.Items[i].SubItems[0].Text,
                                    listView1.Items[i].SubItems[1].Text,
				            		listView1.Items[i].SubItems[2].Text,
				            		listView1.Items[i].SubItems[3].Text,
				            		listView1.Items[i].SubItems[4].Text,
				            		listView1.Items[i].SubItems[5].Text,
				            		listView1.Items[i].SubItems[6].Text,
				            		listView1.Items[i].SubItems[7].Text,
                    				listView1.Items[i].SubItems[8].Text,
                    				listView1.Items[i].SubItems[9].Text,
                    				listView1.Items[i].SubItems[10].Text,
                    				listView1.Items[i].SubItems[11].Text,
                    				listView1.Items[i].SubItems[12].Text,
                    				listView1.Items[i].SubItems[13].Text,
                    				listView1.Items[i].SubItems[14].Text,
                    				listView1.Items[i].SubItems[15].Text,
                    				listView1.Items[i].SubItems[16].Text,
                    				listView1.Items[i].SubItems[17].Text,
                    				listView1.Items[i].SubItems[18].Text,
                    				listView1.Items[i].SubItems[19].Text,
                    				listView1.Items[i].SubItems[20].Text});
                        
                            parinte.listView1.Items.Add(new ListViewItem(new String[] {listView1.Items[i].SubItems[0].Text,
							                                     listView1.Items[i].SubItems[1].Text,
							             	                     listView1.Items[i].SubItems[2].Text,
								                                 listView1.Items[i].SubItems[3].Text,
								                                 listView1.Items[i].SubItems[4].Text,
								                                 listView1.Items[i].SubItems[5].Text,
								                                 listView1.Items[i].SubItems[6].Text,
								                                 listView1.Items[i].SubItems[7].Text,
								                                 listView1.Items[i].SubItems[8].Text,
								                                 listView1.Items[i].SubItems[9].Text,
								                                 listView1.Items[i].SubItems[10].Text,
								                                 listView1.Items[i].SubItems[11].Text,
								                                 listView1.Items[i].SubItems[12].Text,
								                                 listView1.Items[i].SubItems[13].Text,
								                                 listView1.Items[i].SubItems[14].Text,
								                                 listView1.Items[i].SubItems[15].Text,
								                                 listView1.Items[i].SubItems[16].Text,
								                                 listView1.Items[i].SubItems[17].Text,
								                                 listView1.Items[i].SubItems[18].Text,
								                                 listView1.Items[i].SubItems[19].Text,
								                                 listView1.Items[i].SubItems[20].Text}));
                        }
                    }
                    parinte.listView1.Refresh();
                    StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt");
                    try {
			            for(int i=0; i < this.parinte.listView1.Items.Count; i++) {
				            sw.WriteLine(this.parinte.listView1.Items[i].SubItems[0].Text+"\t"+
                                             this.parinte.listView1.Items[i].SubItems[1].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[2].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[3].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[4].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[5].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[6].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[7].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[8].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[9].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[10].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[11].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[12].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[13].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[14].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[15].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[16].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[17].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[18].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[19].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[20].Text);
				            sw.Flush();
                        }
                    }
                    finally{
                            if(sw!=null)
			                   ((IDisposable)sw).Dispose();
                    }
                    System.Windows.Forms.MessageBox.Show("All points from "+this.harti.Text+" type was imported");
                }
            }
            else if(this.chec.Checked) {
                // This mode uses check boxes, not selection, so several rows can be imported
                // together. CheckedItems lists them in display order.
                if(listView1.CheckedItems.Count<1) {
                    MessageBox.Show("Nu aveti bifat nici un client!");
                }
                else if(MessageBox.Show("You really want to import all checked points?","My Application",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes) {
                    // The loop reads CheckedItems of this form's list, which the import never
                    // changes, so the count stays fixed for the whole loop.
                    for(int i=0;i<listView1.CheckedItems.Count;i++) {
                        verificare = parinte.verificare_existenta_client(listView1.CheckedItems[i].SubItems[0].Text);
                        if(verificare.IndexOf("R:DA")>=0) {
                         if(MessageBox.Show("There is already a central point with "+listView1.CheckedItems[i].SubItems[0].Text+" name at this firm.\r\nClick `YES` if you want to continue with the rest of points or `NO` if not","My Application",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No)
                           return;
                        }
                        else {
                            r = parinte.adauga_client(new String[] {listView1.CheckedItems[i].SubItems[0].Text,
                                    listView1.CheckedItems[i].SubItems[1].Text,
				            		listView1.CheckedItems[i].SubItems[2].Text,
				            		listView1.CheckedItems[i].SubItems[3].Text,
				            		listView1.CheckedItems[i].SubItems[4].Text,
				            		listView1.CheckedItems[i].SubItems[5].Text,
				            		listView1.CheckedItems[i].SubItems[6].Text,
				            		listView1.CheckedItems[i].SubItems[7].Text,
                    				listView1.CheckedItems[i].SubItems[8].Text,
                    				listView1.CheckedItems[i].SubItems[9].Text,
                    				listView1.CheckedItems[i].SubItems[10].Text,
                    				listView1.CheckedItems[i].SubItems[11].Text,
                    				listView1.CheckedItems[i].SubItems[12].Text,
                    				listView1.CheckedItems[i].SubItems[13].Text,
                    				listView1.CheckedItems[i].SubItems[14].Text,
                    				listView1.CheckedItems[i].SubItems[15].Text,
                    				listView1.CheckedItems[i].SubItems[16].Text,
                    				listView1.CheckedItems[i].SubItems[17].Text,
                    				listView1.CheckedItems[i].SubItems[18].Text,
                    				listView1.CheckedItems[i].SubItems[19].Text,
                    				listView1.CheckedItems[i].SubItems[20].Text});
                        
                            // Checked rows are copied into the parent list field by field, the
                            // same way as in the other modes.
                            parinte.listView1.Items.Add(new ListViewItem(new String[] {listView1.CheckedItems[i].SubItems[0].Text,
							                                     listView1.CheckedItems[i].SubItems[1].Text,
							             	                     listView1.CheckedItems[i].SubItems[2].Text,
								                                 listView1.CheckedItems[i].SubItems[3].Text,
								                                 listView1.CheckedItems[i].SubItems[4].Text,
								                                 listView1.CheckedItems[i].SubItems[5].Text,
								                                 listView1.CheckedItems[i].SubItems[6].Text,
								                                 listView1.CheckedItems[i].SubItems[7].Text,
								                                 listView1.CheckedItems[i].SubItems[8].Text,
								                                 listView1.CheckedItems[i].SubItems[9].Text,
								                                 listView1.CheckedItems[i].SubItems[10].Text,
								                                 listView1.CheckedItems[i].SubItems[11].Text,
								                                 listView1.CheckedItems[i].SubItems[12].Text,
								                                 listView1.CheckedItems[i].SubItems[13].Text,
								                                 listView1.CheckedItems[i].SubItems[14].Text,
								                                 listView1.CheckedItems[i].SubItems[15].Text,
								                                 listView1.CheckedItems[i].SubItems[16].Text,
								                                 listView1.CheckedItems[i].SubItems[17].Text,
								                                 listView1.CheckedItems[i].SubItems[18].Text,
								                                 listView1.CheckedItems[i].SubItems[19].Text,
								                                 listView1.CheckedItems[i].SubItems[20].Text}));
                        }
                    }
                    // This save is skipped if a duplicate prompt was answered No, as in the other
                    // batch modes.
                    parinte.listView1.Refresh();
                    StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt");
                    try {
			            for(int i=0; i < this.parinte.listView1.Items.Count; i++) {
				            sw.WriteLine(this.parinte.listView1.Items[i].SubItems[0].Text+"\t"+
                                             this.parinte.listView1.Items[i].SubItems[1].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[2].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[3].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[4].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[5].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[6].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[7].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[8].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[9].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[10].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[11].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[12].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[13].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[14].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[15].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[16].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[17].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[18].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[19].Text+"\t"+
						                     this.parinte.listView1.Items[i].SubItems[20].Text);
				            sw.Flush();
                        }
                    }
                    finally{
                            if(sw!=null)
			                   ((IDisposable)sw).Dispose();
                    }
                    System.Windows.Forms.MessageBox.Show("All checked points was imported");
                }
            }
            else {
                // Reached only when none of the five options is checked.
                MessageBox.Show("Nu ati bifat nici un tip de stergere");
            }
        }
	}
}
