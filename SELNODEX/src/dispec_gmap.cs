/*
 * Hosts an embedded web browser page and manages up to MaxNrAl child dispaloc_gmap windows, each
 * opened from a downloaded page template. The constructor registers the form as the browser's UI
 * handler, whose GetExternal hands the page a PopulateClass6 so page script can call back into C#,
 * while runjava calls the other way by running a named script function with a string argument.
 * falocare opens a window or updates an existing one, and desfalocare closes and removes windows;
 * both keep the parallel slot arrays aligned by index. setlanguage translates control, menu and
 * column texts from tab-separated config files, and closing is refused while any child window
 * stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Security;
using System.Net;
using System.Web;
using System.Runtime.InteropServices;
using AxShockwaveFlashObjects;
using MsHtmHstInterop;
using AxSHDocVw;

namespace SELNODEX
{
    /// <summary>
    /// Implementing IDocHostUIHandler lets the browser control ask this form about context menus,
    /// accelerators and the window.external object, once the constructor has registered the form
    /// through SetUIHandler.
    /// </summary>
    public class dispec_gmap : Form, MsHtmHstInterop.IDocHostUIHandler
    {
        private AxSHDocVw.AxWebBrowser axWebBrowser1;
        /// <summary>
        /// Language name read from the settings file; the value romana leaves the designer texts
        /// untouched.
        /// </summary>
        internal string limbaj = "romana";
        internal RichTextBox container;
        /// <summary>
        /// Capacity of the four parallel slot arrays, which the constructor sizes to this value.
        /// </summary>
        internal int MaxNrAl = 50;
        /// <summary>
        /// Column offset of the active language in the language list; it stays 0 until setlanguage
        /// finds a match.
        /// </summary>
        internal int index_limbaj = 0;
        /// <summary>
        /// Argument passed to the page's search_local function when the page reports through
        /// PopulateClass6 that it is ready.
        /// </summary>
        internal string rest_date = "";
        internal string old_rest_date = "";
        /// <summary>
        /// Owning disper form; its gmap is reset when this form closes.
        /// </summary>
        internal disper parinte = null;
        /// <summary>
        /// Slots 0 to nralocari-1 of alocari, numerealocari, cecuce and detaliat describe the same
        /// open window, and a free slot holds null, -1 or an empty string.
        /// </summary>
        internal dispaloc_gmap[] alocari = null;
        /// <summary>
        /// Number used in each window's temp file name dispaloc&lt;n&gt;.html; the lowest number
        /// not in use is picked when a window opens.
        /// </summary>
        internal int[] numerealocari = null;
        internal string[] cecuce = null;
        internal string[] detaliat = null;
        /// <summary>
        /// Count of used slots; a new window goes into slot nralocari.
        /// </summary>
        internal int nralocari = 0;
        internal string lang = "Ro";
        internal double abatere_limita = 3.0;
        internal double stationare_limita = 120.0;
        internal string xmlstring = "";
        private System.ComponentModel.Container components = null;

        public dispec_gmap(string address, disper parinte)
        {
            InitializeComponent();
            // Translates the designer texts right away; setlanguage with tip 0 reads only the
            // config files and the control tree, so it does not need parinte or the slot arrays
            // yet.
            setlanguage(0, "", "");
            this.parinte = parinte;
            alocari = new dispaloc_gmap[MaxNrAl];
            numerealocari = new int[MaxNrAl];
            cecuce = new string[MaxNrAl];
            detaliat = new string[MaxNrAl];
            // Marks every slot free, with -1 as window number and empty strings as records.
            for (int i = 0; i < MaxNrAl; i++)
            {
                numerealocari[i] = -1;
                cecuce[i] = "";
                detaliat[i] = "";
            }
            Object url = (Object)0;
            Object flags = string.Empty;
            Object targetFrameName = string.Empty;
            Object postData = string.Empty;            
            // A blank page is loaded first so that axWebBrowser1.Document holds a document the
            // form can register itself on as UI handler before the given address is navigated to;
            // both calls share the same flag, frame and post-data objects.
            this.axWebBrowser1.Navigate("about:blank", ref url, ref flags, ref targetFrameName, ref postData);
            MsHtmHstInterop.ICustomDoc Doc = (MsHtmHstInterop.ICustomDoc)this.axWebBrowser1.Document;
            Doc.SetUIHandler(this);
            this.axWebBrowser1.Navigate(address, ref url, ref flags, ref targetFrameName, ref postData);
            this.lang = "Ro";
        }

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dispec_gmap));
            this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
            this.container = new RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).BeginInit();
            base.SuspendLayout();
            this.axWebBrowser1.Dock = DockStyle.Fill;
            this.axWebBrowser1.Enabled = true;
            this.axWebBrowser1.Location = new System.Drawing.Point(0, 0);
            this.axWebBrowser1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser1.OcxState")));
            this.axWebBrowser1.Size = new System.Drawing.Size(1016, 705);
            this.axWebBrowser1.TabIndex = 0;
            this.container.Location = new System.Drawing.Point(952, 2);
            this.container.Name = "container";
            this.container.Size = new System.Drawing.Size(62, 32);
            this.container.TabIndex = 2;
            this.container.Text = "";
            this.container.Visible = false;
            base.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            base.ClientSize = new System.Drawing.Size(1016, 705);
            this.Controls.Add(this.container);
            this.Controls.Add(this.axWebBrowser1);
            base.Name = "dispec_gmap";
            this.Text = "help";
            this.FormClosing += new FormClosingEventHandler(this.dispec_gmap_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.dispec_gmap_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Replaces the text oldt with newt wherever a text matches exactly, walking the control
        /// tree depth-first from ctrl. Menu strips and list view column headers get their own
        /// handling because their items are not in Controls, and both are recognized by their
        /// lower-cased type name containing menustrip or listview before the cast.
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
                if (c.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                {
                    SetToolStripItems(((MenuStrip)c).Items, oldt, newt);
                }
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
                ProcessControls(c, oldt, newt);
            }
        }

        /// <summary>
        /// Walks menu items recursively through their drop-downs; items that are not
        /// ToolStripMenuItem, such as separators, are skipped, and any exception is shown in a
        /// message box instead of propagating.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            try
            {
                foreach (object o in dropDownItems)
                {
                    ToolStripMenuItem menuItem = o as ToolStripMenuItem;
                    if (menuItem != null)
                    {
                        if (menuItem.Text == oldt)
                        {
                            menuItem.Text = newt;
                        }
                        if (menuItem.HasDropDownItems)
                        {
                            SetToolStripItems(menuItem.DropDownItems, oldt, newt);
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
        /// With tip 0, applies the language named in config/setari_curente.txt, translating from
        /// the first text column; any other tip translates from language oldL to newL. limbaje.txt
        /// maps an integer index in column 0 to a name in column 1, and each line of meniu.txt
        /// holds the source text in column 3 and the text for index i in column i+3. A non-numeric
        /// index makes int.Parse throw out of this method.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {
            if (tip == 0)
            {
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    StreamReader r = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    string inputLine = null;
                    while ((inputLine = r.ReadLine()) != null)
                    {
                        // A line needs at least two characters after the seven-character prefix,
                        // so Limbaj: x passes and Limbaj:x does not; the rest is trimmed of spaces
                        // and tabs.
                        if (inputLine.IndexOf("Limbaj:") == 0 && inputLine.Length > 8)
                        {
                            limbaj = inputLine.Substring(7).Trim().Trim('\t');
                            if (limbaj != "romana")
                            {
                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    StreamReader rd = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                                    string inputLine1 = null;
                                    string[] args = null;
                                    while ((inputLine1 = rd.ReadLine()) != null)
                                    {
                                        args = inputLine1.Split('\t');
                                        if (args.Length > 1 && args[1] == limbaj)
                                        {
                                            // The first matching line wins; with no match
                                            // index_limbaj stays 0 and the translation step below
                                            // is skipped.
                                            index_limbaj = int.Parse(args[0]);
                                            break;
                                        }
                                    }
                                    rd.Close();
                                }
                                if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                                {
                                    StreamReader rd = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                                    string inputLine1 = null;
                                    string[] args = null;
                                    while ((inputLine1 = rd.ReadLine()) != null)
                                    {
                                        args = inputLine1.Split('\t');
                                        // With index 2, a line needs at least six columns, and
                                        // every text equal to column 3 becomes column 5; shorter
                                        // lines are skipped.
                                        if (args.Length > index_limbaj + 3)
                                            ProcessControls(this, args[3], args[index_limbaj + 3]);
                                    }
                                    rd.Close();
                                }
                            }
                        }
                    }
                    r.Close();
                }
            }
            else
            {
                if (oldL != newL)
                {
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                        StreamReader rd = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                        string inputLine1 = null;
                        string[] args = null;
                        int ii_oldL = -1;
                        int ii_newL = -1;
                        while ((inputLine1 = rd.ReadLine()) != null)
                        {
                            args = inputLine1.Split('\t');
                            // Both names are looked up in one pass, and either index left at -1
                            // skips the translation.
                            if (args.Length > 1 && args[1] == oldL)
                            {
                                ii_oldL = int.Parse(args[0]);
                            }
                            else if (args.Length > 1 && args[1] == newL)
                            {
                                ii_newL = int.Parse(args[0]);
                            }
                        }
                        rd.Close();
                        if (ii_oldL >= 0 && ii_newL >= 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                        {
                            rd = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                            string inputLine2 = null;
                            string[] args2 = null;
                            while ((inputLine2 = rd.ReadLine()) != null)
                            {
                                args2 = inputLine2.Split('\t');
                                // Lines too short for the higher of the two columns are skipped.
                                // With old index 0 and new index 2, column 3 texts become column 5
                                // texts; with the indexes swapped, they change back.
                                if (args2.Length > Math.Max(ii_oldL, ii_newL) + 3)
                                    ProcessControls(this, args2[ii_oldL + 3], args2[ii_newL + 3]);
                            }
                            rd.Close();
                        }
                    }
                }
            }
        }

        #region allmethods
        void IDocHostUIHandler.EnableModeless(int fEnable)
        {
        }

        void IDocHostUIHandler.FilterDataObject(MsHtmHstInterop.IDataObject pDO, out MsHtmHstInterop.IDataObject ppDORet)
        {
            ppDORet = null;
        }

        void IDocHostUIHandler.GetDropTarget(MsHtmHstInterop.IDropTarget pDropTarget, out MsHtmHstInterop.IDropTarget ppDropTarget)
        {
            ppDropTarget = null;
        }

        /// <summary>
        /// Page script reaches PopulateClass6 as window.external, which is how the page calls back
        /// into this form.
        /// </summary>
        void IDocHostUIHandler.GetExternal(out object ppDispatch)
        {
            ppDispatch = new PopulateClass6(this);
        }

        void IDocHostUIHandler.GetHostInfo(ref _DOCHOSTUIINFO pInfo)
        {
        }

        void IDocHostUIHandler.GetOptionKeyPath(out string pchKey, uint dw)
        {
            pchKey = null;
        }

        void IDocHostUIHandler.HideUI()
        {
        }

        void IDocHostUIHandler.OnDocWindowActivate(int fActivate)
        {
        }

        void IDocHostUIHandler.OnFrameWindowActivate(int fActivate)
        {
        }

        void IDocHostUIHandler.ResizeBorder(ref tagRECT prcBorder, IOleInPlaceUIWindow pUIWindow, int fRameWindow)
        {
        }

        /// <summary>
        /// Throwing a COMException hands its code, 1, back to the browser as this call's HRESULT
        /// instead of the success an empty body would report; TranslateAccelerator does the same.
        /// </summary>
        void IDocHostUIHandler.ShowContextMenu(uint dwID, ref tagPOINT ppt, object pcmdtReserved, object pdispReserved)
        {
            throw new COMException("", 1);
        }

        void IDocHostUIHandler.ShowUI(uint dwID, IOleInPlaceActiveObject pActiveObject, IOleCommandTarget pCommandTarget, IOleInPlaceFrame pFrame, IOleInPlaceUIWindow pDoc)
        {
        }

        void IDocHostUIHandler.TranslateAccelerator(ref tagMSG lpmsg, ref Guid pguidCmdGroup, uint nCmdID)
        {
            throw new COMException("", 1);
        }

        void IDocHostUIHandler.TranslateUrl(uint dwTranslate, ref ushort pchURLIn, IntPtr ppchURLOut)
        {
        }

        void IDocHostUIHandler.UpdateUI()
        {
        }
        #endregion

        /// <summary>
        /// Builds year-month-day with month and day padded to two digits, so month 3 and day 7 end
        /// in -03-07; the year is written unpadded.
        /// </summary>
        internal string DateToStringMySQL(DateTime date)
        {
            return date.Year.ToString() + "-" + (date.Month < 10 ? "0" : "") + date.Month.ToString() + "-" + (date.Day < 10 ? "0" : "") + date.Day.ToString();
        }

        /// <summary>
        /// Splits the absolute value at the millions: 44300000 gives 44 and (44300000 - 44000000) /
        /// 10000 = 30, returned as 44*3600 + 30*60 = 160200, and -44300000 gives -160200. Digits
        /// below the ten-thousands become a fraction of the second part.
        /// </summary>
        internal double ll_s(string ll)
        {
            double d = double.Parse(ll);
            double semn = d >= 0 ? 1.0 : -1.0;
            d = Math.Abs(d);
            double dd = Math.Floor(d / 1000000);
            double mm = (d - dd * 1000000) / 10000;
            return semn * (dd * 3600 + mm * 60);
        }

        /// <summary>
        /// Runs function() in the page's window after setting the global script variable argsula,
        /// so the called function reads its input from that variable. Nothing runs while there is
        /// no document or window.
        /// </summary>
        public string runjava(string function, string argument)
        {
            string scr;
            string returnval;
            mshtml.IHTMLDocument2 doc;
            mshtml.IHTMLWindow2 win;

            // Backslashes are escaped first so the escapes added for quotes and line breaks are
            // not doubled, which keeps the argument a single-quoted script string literal; null
            // becomes empty.
            string safeArgument = (argument ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
            scr = "argsula='" + safeArgument + "';" + function + "()";
            returnval = "pix";

            doc = (mshtml.IHTMLDocument2)axWebBrowser1.Document;
            if (doc != null)
            {
                win = doc.parentWindow;
                if (win != null)
                    win.execScript(scr, "javascript");
            }
            return returnval;
        }

        /// <summary>
        /// cinecucine is a semicolon-separated record whose first field selects the action and
        /// whose second field identifies the window. An empty first field opens a new window.
        /// Otherwise the first stored record with the same second field is replaced together with
        /// detalii and passed to that window's putpoz as record_details. Stored and incoming
        /// records need a second field, since it is read without a length check, and with no match
        /// nothing changes.
        /// </summary>
        public void falocare(string cinecucine, string detalii)
        {
            if (cinecucine.Split(';')[0].Length == 0)
            {
                // Finds the lowest number no open slot uses: with 0, 1 and 3 in use, the loop
                // tries 0, 1 and 2 and stops at 2.
                bool again = true;
                int itemp = 0;
                int gasit = 0;
                while (again)
                {
                    again = false;
                    gasit = 0;
                    for (int k = 0; k < nralocari; k++)
                    {
                        if (numerealocari[k] == itemp)
                        {
                            gasit = 1;
                            break;
                        }
                    }
                    if (gasit == 1)
                    {
                        again = true;
                        ++itemp;
                    }
                }
                try
                {
                    WebClient myWebClient = new System.Net.WebClient();
                    // The template is downloaded from a fixed web address on every open into
                    // temp/dispaloc<n>.html, which the new window loads and desfalocare deletes.
                    myWebClient.DownloadFile("https://www.fleetmaps.example/demo/alarme/dispaloc.txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "dispaloc" + itemp.ToString() + ".html");
                    myWebClient.Dispose();
                    // The slot is filled only after the download succeeds, and nralocari grows
                    // last, so a failure in the download or in the new window leaves the count
                    // unchanged and the slot is reused next time.
                    numerealocari[nralocari] = itemp;
                    cecuce[nralocari] = cinecucine;
                    detaliat[nralocari] = detalii;
                    alocari[nralocari] = new dispaloc_gmap(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "dispaloc" + itemp.ToString() + ".html", this);
                    alocari[nralocari].Show();
                    alocari[nralocari].firstal = cinecucine;
                    alocari[nralocari].firstdet = detalii;
                    nralocari++;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Eroare de acces internet:\r\n\r\n" + e.Message);
                }
            }
            else
            {
                if (cinecucine.Split(';')[0] == "-")
                {
                    for (int k = 0; k < nralocari; k++)
                    {
                        if (cecuce[k].Split(';')[1] == cinecucine.Split(';')[1])
                        {
                            cecuce[k] = cinecucine;
                            detaliat[k] = detalii;
                            alocari[k].runjava("putpoz", cinecucine + "_" + detalii);
                            break;
                        }
                    }
                }
                else if (cinecucine.Split(';')[0] == "#")
                {
                    for (int k = 0; k < nralocari; k++)
                    {
                        if (cecuce[k].Split(';')[1] == cinecucine.Split(';')[1])
                        {
                            cecuce[k] = cinecucine;
                            detaliat[k] = detalii;
                            alocari[k].runjava("putpoz", cinecucine + "_" + detalii);
                            break;
                        }
                    }
                }
                else
                {
                    for (int k = 0; k < nralocari; k++)
                    {
                        if (cecuce[k].Split(';')[1] == cinecucine.Split(';')[1])
                        {
                            cecuce[k] = cinecucine;
                            detaliat[k] = detalii;
                            alocari[k].runjava("putpoz", cinecucine + "_" + detalii);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes and removes every window whose record has the same second field as cinecucine and
        /// deletes its temp file. The loop runs from the last slot down because each removal shifts
        /// the later, already checked slots one place left: with slots A, B and C and B matching, C
        /// moves to index 1 and the loop goes on at index 0.
        /// </summary>
        public void desfalocare(string cinecucine)
        {
            string[] cctocheck = cinecucine.Split(';');
            for (int k = nralocari - 1; k >= 0; k--)
            {
                string[] cc = cecuce[k].Split(';');
                if (cc[1] == cctocheck[1])
                {
                    alocari[k].closeok = 1;
                    alocari[k].Close();
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "dispaloc" + numerealocari[k].ToString() + ".html"))
                    {
                        File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "dispaloc" + numerealocari[k].ToString() + ".html");
                    }
                    for (int i = k; i < nralocari - 1; i++)
                    {
                        alocari[i] = alocari[i + 1];
                        cecuce[i] = cecuce[i + 1];
                        detaliat[i] = detaliat[i + 1];
                        numerealocari[i] = numerealocari[i + 1];
                    }
                    // The vacated last slot is reset to the free values, so the slots from
                    // nralocari onward keep the state the constructor gave them.
                    alocari[nralocari - 1] = null;
                    cecuce[nralocari - 1] = "";
                    detaliat[nralocari - 1] = "";
                    numerealocari[nralocari - 1] = -1;
                    nralocari--;
                }
            }
        }

        /// <summary>
        /// Resets gmap on the parent disper form and removes temp/dispg.html if it exists.
        /// </summary>
        private void dispec_gmap_FormClosed(object sender, FormClosedEventArgs e)
        {
            parinte.gmap = 0;
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "dispg.html"))
            {
                File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "dispg.html");
            }
        }

        /// <summary>
        /// Closing is refused while any allocation window is still open, so desfalocare must have
        /// removed all of them first.
        /// </summary>
        private void dispec_gmap_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (nralocari > 0)
            {
                MessageBox.Show("You still allocated car forms. Disjoin all alarms before");
                e.Cancel = true;
            }
        }
    }

    /// <summary>
    /// Dual and COM-visible, so page script can call PopulateWindow late-bound through
    /// window.external.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPopulateWindow6
    {
        void PopulateWindow(string mesaj);
    }

    /// <summary>
    /// ClassInterfaceType.None exposes only IPopulateWindow6 to COM; the owner form is kept so page
    /// messages can be forwarded to it.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class PopulateClass6 : IPopulateWindow6
    {
        private dispec_gmap myOwner;
        public PopulateClass6(dispec_gmap ownerForm)
        {
            myOwner = ownerForm;
        }

        /// <summary>
        /// Splits the message on semicolons; a first field of gata makes the owner run search_local
        /// with rest_date, and any other message only repaints. Script errors show as Error 103 and
        /// are not returned to the page.
        /// </summary>
        public void PopulateWindow(string mesaj)
        {

            string[] splitted = mesaj.Split(';');
            if (splitted[0] == "gata")
            {
                try
                {
                    myOwner.runjava("search_local", myOwner.rest_date);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Error 103.\r\n" + e.ToString());
                }
            }
            myOwner.Invalidate();
        }
    }
}
