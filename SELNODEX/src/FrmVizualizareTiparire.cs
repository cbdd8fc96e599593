/*
 * Shows a print preview with toolbar drop-downs for picking the page and the zoom, and fits its
 * page list to the record list and print settings of the owner form. The constructor builds the
 * controls and then runs setlanguage, which reads text files under config and passes each label
 * pair to ProcessControls; that method walks the control tree and swaps matching texts. On Load
 * the owner's page size, margins and label fonts give a row count per page, and one menu item is
 * added for each further page. The page and zoom handlers find items by their Text, so the texts
 * "Pagina N" and "N%" hold the state the handlers read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SELNODEX;

namespace SELNODEX
{
	/// <summary>
	/// Print preview dialog for the owner's report, with page and zoom drop-down menus on the
	/// toolbar. It must be shown with a FrmDateTiparire as Owner, because Load casts Owner to that
	/// type.
	/// </summary>
	public class FrmVizualizareTiparire : System.Windows.Forms.Form
	{
        /// <summary>
        /// AutoZoom is off, so the control does not recompute Zoom on resize and the value chosen
        /// in the scale menu stays in effect.
        /// </summary>
        internal PrintPreviewControl printPreviewControl;
        private ToolBar toolBar;
        private ToolBarButton toolBarButton1;
        private ToolBarButton toolBarButton2;
        private ToolBarButton toolBarButton3;
        /// <summary>
        /// Holds the designer's "Pagina 1" item plus the items Load appends for later pages.
        /// </summary>
        internal ContextMenu ctmPagini;
        private MenuItem mniPagina1;
        /// <summary>
        /// Its six items share mniScala_Click, which tells them apart by Text alone.
        /// </summary>
        private ContextMenu ctmScale;
        private MenuItem mniIdentica;
        private ImageList lstImagini;
        private MenuItem mniMarire200;
        private MenuItem mniMarire150;
        private MenuItem mniMicsorare75;
        private MenuItem mniMicsorare5O;
        private MenuItem mniMicsorare20;
        /// <summary>
        /// Language name read from setari_curente.txt in mode 0; while it is "romana", the designer
        /// texts are kept.
        /// </summary>
        internal string limbaj = "romana";
        /// <summary>
        /// Offset of the language's column in meniu.txt, counted from column 3; 0 means no
        /// translation is applied in mode 0.
        /// </summary>
        internal int index_limbaj = 0;
        private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// InitializeComponent must run first, because setlanguage walks the controls it creates.
		/// </summary>
		public FrmVizualizareTiparire()
		{			
			InitializeComponent();
            // Mode 0 reads the current language from config/setari_curente.txt and translates the
            // labels from the Romanian base text.
            setlanguage(0, "", "");
		}		

        /// <summary>
        /// components holds the ImageList, so disposing it also frees the toolbar images.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
		/// <summary>
		/// printPreviewControl is added before toolBar, so the top-docked toolbar is laid out first
		/// and the Fill control takes the area below it.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmVizualizareTiparire));
            this.printPreviewControl = new System.Windows.Forms.PrintPreviewControl();
            this.toolBar = new System.Windows.Forms.ToolBar();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.ctmPagini = new System.Windows.Forms.ContextMenu();
            this.mniPagina1 = new System.Windows.Forms.MenuItem();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.ctmScale = new System.Windows.Forms.ContextMenu();
            this.mniMarire200 = new System.Windows.Forms.MenuItem();
            this.mniMarire150 = new System.Windows.Forms.MenuItem();
            this.mniIdentica = new System.Windows.Forms.MenuItem();
            this.mniMicsorare75 = new System.Windows.Forms.MenuItem();
            this.mniMicsorare5O = new System.Windows.Forms.MenuItem();
            this.mniMicsorare20 = new System.Windows.Forms.MenuItem();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.lstImagini = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // printPreviewControl
            // 
            this.printPreviewControl.AutoZoom = false;
            this.printPreviewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printPreviewControl.Location = new System.Drawing.Point(0, 48);
            this.printPreviewControl.Name = "printPreviewControl";
            this.printPreviewControl.Size = new System.Drawing.Size(402, 343);
            this.printPreviewControl.TabIndex = 0;
            this.printPreviewControl.UseAntiAlias = true;
            this.printPreviewControl.Zoom = 1;
            // 
            // toolBar
            // 
            this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButton1,
            this.toolBarButton2,
            this.toolBarButton3});
            this.toolBar.DropDownArrows = true;
            this.toolBar.ImageList = this.lstImagini;
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.ShowToolTips = true;
            this.toolBar.Size = new System.Drawing.Size(402, 48);
            this.toolBar.TabIndex = 1;
            this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.DropDownMenu = this.ctmPagini;
            this.toolBarButton1.ImageIndex = 0;
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.toolBarButton1.Text = "Page";
            // 
            // ctmPagini
            // 
            this.ctmPagini.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mniPagina1});
            // 
            // mniPagina1
            // 
            this.mniPagina1.Checked = true;
            this.mniPagina1.Index = 0;
            this.mniPagina1.RadioCheck = true;
            this.mniPagina1.Text = "Pagina 1";
            this.mniPagina1.Click += new System.EventHandler(this.mniPagina_Click);
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.DropDownMenu = this.ctmScale;
            this.toolBarButton2.ImageIndex = 1;
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.toolBarButton2.Text = "Scale";
            // 
            // ctmScale
            // 
            this.ctmScale.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mniMarire200,
            this.mniMarire150,
            this.mniIdentica,
            this.mniMicsorare75,
            this.mniMicsorare5O,
            this.mniMicsorare20});
            // 
            // mniMarire200
            // 
            this.mniMarire200.Index = 0;
            this.mniMarire200.RadioCheck = true;
            this.mniMarire200.Text = "200%";
            this.mniMarire200.Click += new System.EventHandler(this.mniScala_Click);
            // 
            // mniMarire150
            // 
            this.mniMarire150.Index = 1;
            this.mniMarire150.RadioCheck = true;
            this.mniMarire150.Text = "150%";
            this.mniMarire150.Click += new System.EventHandler(this.mniScala_Click);
            // 
            // mniIdentica
            // 
            this.mniIdentica.Checked = true;
            this.mniIdentica.Index = 2;
            this.mniIdentica.RadioCheck = true;
            this.mniIdentica.Text = "100%";
            this.mniIdentica.Click += new System.EventHandler(this.mniScala_Click);
            // 
            // mniMicsorare75
            // 
            this.mniMicsorare75.Index = 3;
            this.mniMicsorare75.RadioCheck = true;
            this.mniMicsorare75.Text = "75%";
            this.mniMicsorare75.Click += new System.EventHandler(this.mniScala_Click);
            // 
            // mniMicsorare5O
            // 
            this.mniMicsorare5O.Index = 4;
            this.mniMicsorare5O.RadioCheck = true;
            this.mniMicsorare5O.Text = "50%";
            this.mniMicsorare5O.Click += new System.EventHandler(this.mniScala_Click);
            // 
            // mniMicsorare20
            // 
            this.mniMicsorare20.Index = 5;
            this.mniMicsorare20.RadioCheck = true;
            this.mniMicsorare20.Text = "20%";
            this.mniMicsorare20.Click += new System.EventHandler(this.mniScala_Click);
            // 
            // toolBarButton3
            // 
            this.toolBarButton3.ImageIndex = 2;
            this.toolBarButton3.Text = "Close";
            // 
            // lstImagini
            // 
            this.lstImagini.ImageSize = new System.Drawing.Size(23, 22);
            this.lstImagini.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("lstImagini.ImageStream")));
            this.lstImagini.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // FrmVizualizareTiparire
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(402, 391);
            this.Controls.Add(this.printPreviewControl);
            this.Controls.Add(this.toolBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmVizualizareTiparire";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print preview";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmVizualizareTiparire_Load);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Replaces every text equal to oldt with newt on ctrl and on all its child controls, at
        /// any depth. MenuStrip items and ListView column headers are handled too.
        /// </summary>
        public void ProcessControls(System.Windows.Forms.Control ctrl, string oldt, string newt)
        {
            // At the top level ctrl is the form itself, so this step translates the window
            // caption.
            if (ctrl.Text == oldt)
            {
                ctrl.Text = newt;
            }

            // Only Controls are walked; ToolBarButton and ContextMenu MenuItem objects are not
            // controls, so the toolbar and menu item texts are not reached here.
            foreach (System.Windows.Forms.Control currCtrl in ctrl.Controls)
            {
                if (currCtrl.Text == oldt)
                    currCtrl.Text = newt;
                // MenuStrip and ListView are found by a substring match on the type name, so any
                // type whose name contains these words is also cast.
                if (currCtrl.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                {
                    SetToolStripItems(((System.Windows.Forms.MenuStrip)currCtrl).Items, oldt, newt);
                }
                if (currCtrl.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    foreach (System.Windows.Forms.ColumnHeader ch in ((System.Windows.Forms.ListView)currCtrl).Columns)
                        if (ch.Text == oldt)
                        {
                            ch.Text = newt;
                        }
                }
                
                // The recursion reaches controls nested inside containers.
                ProcessControls(currCtrl, oldt, newt);
            }
        }
        /// <summary>
        /// Walks menu items and their submenus recursively. Items that are not ToolStripMenuItem
        /// are skipped. An error is shown in a message box and is not rethrown.
        /// </summary>
        private void SetToolStripItems(System.Windows.Forms.ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            try
            {
                System.Windows.Forms.ToolStripMenuItem tsMenu;
                foreach (object dropDownItem in dropDownItems)
                {
                    // The as-cast yields null for separators and other non-menu items, which the
                    // null test then skips.
                    tsMenu = dropDownItem as System.Windows.Forms.ToolStripMenuItem;

                    if (tsMenu != null)
                    {
                        if (tsMenu.Text == oldt)
                            tsMenu.Text = newt;
                        // The recursion reaches submenus at any depth.
                        if (tsMenu.HasDropDownItems)
                        {
                            SetToolStripItems(tsMenu.DropDownItems, oldt, newt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Mode 0 translates from the base text to the language saved in settings; any other mode
        /// converts from oldL to newL. Each usable line of meniu.txt triggers a full walk of the
        /// control tree.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {
            if (tip == 0)
            {
                // If the settings file is missing, nothing is translated and limbaj keeps
                // "romana".
                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    System.IO.StreamReader strmr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt");
                    string linie = null;
                    while ((linie = strmr.ReadLine()) != null)
                    {
                        // Length > 8 requires at least two characters after "Limbaj:" before the
                        // value is taken.
                        if (linie.IndexOf("Limbaj:") == 0 && linie.Length > 8)
                        {
                            // Substring(7) drops the seven characters of "Limbaj:". Example:
                            // "Limbaj: \tabc" becomes " \tabc" and then "abc" after trimming.
                            this.limbaj = linie.Substring(7).Trim().Trim('\t');
                            // Several "Limbaj:" lines are each processed, and the last usable one
                            // decides the value of limbaj.
                            if (limbaj != "romana")
                            {
                                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    System.IO.StreamReader strml = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                                    string limba = null;
                                    string[] linie_limba = null;
                                    while ((limba = strml.ReadLine()) != null)
                                    {
                                        linie_limba = limba.Split('\t');
                                        // Each line of limbaje.txt is "index<TAB>name". If no name
                                        // matches, index_limbaj stays 0 and no translation runs.
                                        if (linie_limba.Length > 1 && linie_limba[1] == limbaj)
                                        {
                                            // int.Parse throws on a non-numeric index column;
                                            // break keeps the first matching line.
                                            this.index_limbaj = int.Parse(linie_limba[0]);
                                            break;
                                        }
                                    }
                                    strml.Close();
                                }
                                // The index_limbaj > 0 test also skips translation when the
                                // language is listed under index 0.
                                if (this.index_limbaj > 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                                {
                                    System.IO.StreamReader strmm = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                                    string linie_den = null;
                                    string[] linie_baza_1 = null;
                                    while ((linie_den = strmm.ReadLine()) != null)
                                    {
                                        linie_baza_1 = linie_den.Split('\t');
                                        // In meniu.txt, column 3 holds the base text and column
                                        // index+3 holds its translation. A line with too few
                                        // columns is skipped.
                                        if (linie_baza_1.Length>this.index_limbaj+3)
                                            ProcessControls(this, linie_baza_1[3], linie_baza_1[this.index_limbaj + 3]);
                                    }
                                    strmm.Close();
                                }
                            }
                        }
                    }
                    strmr.Close();
                }
            }
            else
            {
                // Any other mode switches the labels directly from language oldL to language newL.
                // Nothing happens when they are the same.
                if (oldL != newL)
                {
                    if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                        System.IO.StreamReader strml = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                        string limba = null;
                        string[] linie_limba = null;
                        // Here -1 marks "not found", so index 0 is a valid language whose column 3
                        // is the base text itself.
                        int index1 = -1, index2 = -1;
                        while ((limba = strml.ReadLine()) != null)
                        {
                            linie_limba = limba.Split('\t');
                            // Because oldL differs from newL, one line cannot match both, so the
                            // else branch loses no match.
                            if (linie_limba.Length > 1 && linie_limba[1] == oldL)
                            {
                                index1 = int.Parse(linie_limba[0]);
                            }
                            else
                                if (linie_limba.Length > 1 && linie_limba[1] == newL)
                                {
                                    index2 = int.Parse(linie_limba[0]);
                                }
                        }
                        strml.Close();
                        // Both languages must be found in limbaje.txt, otherwise the labels are
                        // left as they are.
                        if (index1 >= 0 && index2 >= 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                        {
                            System.IO.StreamReader strmm = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                            string linie_den = null;
                            string[] linie_baza_1 = null;
                            while ((linie_den = strmm.ReadLine()) != null)
                            {
                                linie_baza_1 = linie_den.Split('\t');
                                // Each label showing the oldL text is replaced with the newL text
                                // on the same line.
                                if (linie_baza_1.Length>Math.Max(index1,index2)+3)
                                    ProcessControls(this, linie_baza_1[index1 + 3], linie_baza_1[index2 + 3]);
                            }
                            strmm.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ButtonClick also fires when the main part of a drop-down button is clicked; those texts
        /// match neither test, so nothing happens.
        /// </summary>
        private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // The reference check closes the form even when the button label has been translated
            // to something other than "inchide".
            if (e.Button.Text.ToLower() == "inchide" || e.Button == toolBarButton3) Close();
        }

        /// <summary>
        /// A cast error occurs if this handler is attached to a sender that is not a MenuItem.
        /// </summary>
        private void mniScala_Click(object sender, EventArgs e)
        {
            // Items are matched by Text, so exactly one zoom entry stays checked.
            for (int i = 0; i < ctmScale.MenuItems.Count; i++) 
                ctmScale.MenuItems[i].Checked = ((MenuItem)sender).Text == ctmScale.MenuItems[i].Text;
            // The switch also matches on Text. Any other label leaves the zoom unchanged.
            switch (((MenuItem)sender).Text.ToLower())
            {
                case "200%": printPreviewControl.Zoom = 2.0; break;
                case "150%": printPreviewControl.Zoom = 1.5; break;
                case "100%": printPreviewControl.Zoom = 1.0; break;
                case "75%": printPreviewControl.Zoom = 0.75; break;
                case "50%": printPreviewControl.Zoom = 0.5; break;
                case "20%": printPreviewControl.Zoom = 0.2; break;                
            }
        }

        /// <summary>
        /// Every value is read from the Owner, so showing the form without a FrmDateTiparire owner
        /// throws InvalidCastException or NullReferenceException. In landscape mode the paper width
        /// serves as the printable height.
        /// </summary>
        private void FrmVizualizareTiparire_Load(object sender, EventArgs e)
        {
            // Rows that fit on one page: paper height minus both margins, the four label font
            // heights and a 30-unit reserve, divided by the cell font height. Example: height
            // 1100, margins 100 and 100, four fonts of 20, cells of 15 give (1100-200-80-30)/15 =
            // 52 rows. A cell font height of 0 would throw DivideByZeroException.
            int nrInregistrariPePagina = ((((FrmDateTiparire)this.Owner).printDocument.DefaultPageSettings.Landscape ? 
                ((FrmDateTiparire)this.Owner).printDocument.DefaultPageSettings.PaperSize.Width :
                ((FrmDateTiparire)this.Owner).printDocument.DefaultPageSettings.PaperSize.Height) - 
                ((FrmDateTiparire)this.Owner).printDocument.DefaultPageSettings.Margins.Top - 
                ((FrmDateTiparire)this.Owner).printDocument.DefaultPageSettings.Margins.Bottom - 
                ((FrmDateTiparire)this.Owner).lblFontAntet.Font.Height - 
                ((FrmDateTiparire)this.Owner).lblFontTitlu.Font.Height - 
                ((FrmDateTiparire)this.Owner).lblFontCapTabel.Font.Height -
                ((FrmDateTiparire)this.Owner).lblFontSubsol.Font.Height - 30) / ((FrmDateTiparire)this.Owner).lblFontCelule.Font.Height;

            // The loop bound is the page count rounded up. Example: 120 records at 52 per page
            // give 120/52 = 2 plus 1 for the remainder 16, so items "Pagina 2" and "Pagina 3" are
            // added. With no more records than fit on one page, no item is added. If the row count
            // comes out as 0, the division in the loop bound throws.
            MenuItem itemMeniu;
            //first page is the current print preview
            for (int i = 2; i <= ((this.Owner as FrmDateTiparire).ListaInregistrari.Items.Count/nrInregistrariPePagina) +
                (((FrmDateTiparire)this.Owner).ListaInregistrari.Items.Count%nrInregistrariPePagina == 0 ? 0 : 1); i++)
            {
                itemMeniu = new MenuItem();
                // New pages start unchecked, because "Pagina 1" is checked by the designer.
                itemMeniu.Checked = false;
                // Index keeps the new items in page order after the built-in first page at index
                // 0.
                itemMeniu.Index = i - 1;
                itemMeniu.RadioCheck = true;
                // mniPagina_Click turns this text back into a page number, so the "Pagina N"
                // format must be kept.
                itemMeniu.Text = "Pagina " + i.ToString();
                // Every page item shares one handler, which works out the page from the item text.
                itemMeniu.Click += new EventHandler(this.mniPagina_Click);
                ctmPagini.MenuItems.Add(itemMeniu);
            }
        }

        /// <summary>
        /// Items are matched by Text, so two items with the same text would both be checked and
        /// each would set StartPage.
        /// </summary>
        private void mniPagina_Click(object sender, EventArgs e)
        {
            // Only the clicked page stays checked, so the radio marks always show a single page.
            for (int i = 0; i < ctmPagini.MenuItems.Count; i++) 
                if (((MenuItem)sender).Text == ctmPagini.MenuItems[i].Text)
                {
                    // StartPage is set while the loop is still running, so the preview moves to
                    // the clicked page in the same pass that updates the checks.
                    ctmPagini.MenuItems[i].Checked = true;
                    // Reads the number after the first space of "Pagina N". StartPage is
                    // zero-based, so "Pagina 3" shows page index 2. Text without a number after a
                    // space makes int.Parse throw.
                    printPreviewControl.StartPage = int.Parse(ctmPagini.MenuItems[i].Text.Substring(ctmPagini.MenuItems[i].Text.IndexOf(" ") + 1)) - 1;
                }
                else
                    ctmPagini.MenuItems[i].Checked = false;
        }
	}
}
