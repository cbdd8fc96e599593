/*
 * Holds Form1's helpers: translating the form's texts from tab-separated language tables in the
 * config folder, filling the dezarm grid from a temp file, writing log lines, fetching pages over
 * HTTP through an optional proxy, and running script in the embedded browser. setlanguage maps a
 * language name to a column index through limbaje.txt, then walks meniu.txt rows through
 * ProcessControls and SetToolStripItems, which recurse through controls, menus and list columns.
 * The index it stores in index_limbaj is later passed by getPage to setpagelang for its error
 * page. revisedSimplex solves a linear program in place, and test calls it on a fixed sample.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Net;
using System.ServiceProcess;
using System.Web;
using zipuire;


namespace SELNODEX
{
    public partial class Form1 : Form, MsHtmHstInterop.IDocHostUIHandler
    {
        /// <summary>
        /// Only the message "1" does anything: the grid is cleared and hidden, then refilled from
        /// temp/dezarm.txt and shown again only if at least one valid row is found.
        /// </summary>
        void UpdateUI(object[] arguments)
        {
            string message = (string)arguments[0];
            switch (message)
            {
                case "1":
                    dezarm.Rows.Clear();
                    dezarm.Visible = false;
                    // The RichTextBox container serves only as a file reader here; its Text is
                    // parsed on the next line.
                    container.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"dezarm.txt", RichTextBoxStreamType.PlainText);
                    // Keeps what follows "<body>", drops the closing tags, and turns "<br>" into
                    // line breaks and "<>" into tabs, so each line becomes name TAB seconds. If
                    // "<body>" is missing, IndexOf gives -1 and the text is taken from its sixth
                    // character on.
                    string HtmlText = container.Text.Substring(container.Text.IndexOf("<body>") + 6).Replace("</body></html>", "").Replace("<br>", "\n").Replace("<>", "\t");
                    if (HtmlText.Length > 0)
                    {
                        string[] alerte = HtmlText.Split('\n');
                        
                        for (int i = 0; i < alerte.Length; i++)
                        {
                            string[] colname = alerte[i].Split('\t');
                            // Only lines with exactly two fields become rows, so blank lines and
                            // the empty tail after the last break are skipped.
                            if (colname.Length == 2)
                            {
                                dezarm.Visible = true;
                                // The second field is read as a count of seconds from now; for
                                // example "90" shows the current time plus a minute and a half. A
                                // non-numeric field makes double.Parse throw.
                                dezarm.Rows.Add(colname[0], DateTimeToString(DateTime.Now.AddSeconds(double.Parse(colname[1]))));
                            }
                        }
                    }
                    if (dezarm.Rows.Count > 0)
                    {
                        // The height grows by 18 pixels per row over a 44-pixel base and is capped
                        // at 206. For example, 3 rows give 98, and from 9 rows on (44 + 162 = 206)
                        // the height stays at 206.
                        dezarm.Size = new Size(390, Math.Min(44 + 18 * dezarm.Rows.Count, 206));
                    }
                    break;
            }
        }

        /// <summary>
        /// Recursively replaces every Text equal to oldt with newt, starting at ctrl and going down
        /// through all child controls, menu items and ListView column headers. Children whose new
        /// text no longer fits are recorded in the afis field.
        /// </summary>
        public void ProcessControls(Control ctrl, string oldt, string newt)
        {
            // Only the starting control is checked here; every child is checked inside the loop
            // before the recursive call, so each control is looked at once before replacement.
            if (ctrl.Text == oldt)
            {
                ctrl.Text = newt;
            }
            foreach (Control c in ctrl.Controls)
            {
                if (c.Text == oldt)
                {
                    c.Text = newt;
                    // Measured width plus 2 pixels is the width the text needs; a control narrower
                    // than that is logged.
                    if (c.Width < TextRenderer.MeasureText(c.Text, c.Font).Width + 2)
                    {
                        // Each overflow entry is one line: name, type, new text, current width and
                        // needed width, separated by tabs. setlanguage empties afis before each
                        // run.
                        afis = afis + "\r\n" + c.Name + "\t" + c.GetType().ToString() + "\t" + c.Text + "\t" + c.Width + "\t" + (TextRenderer.MeasureText(c.Text, c.Font).Width + 2);
                    }
                }
                // Controls are recognised by a case-insensitive match on their type's full name,
                // so any type whose name contains the word is cast and processed the same way.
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
                // Recursion covers nested containers such as panels and tab pages at any depth.
                ProcessControls(c, oldt, newt);
            }
        }

        /// <summary>
        /// Replaces oldt with newt on menu items at this level and, recursively, in every drop-down
        /// below them.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            try
            {
                foreach (var tsrtmp in dropDownItems)
                {
                    // Separators and other non-menu items are skipped because the as cast yields
                    // null for them.
                    ToolStripMenuItem tsmi = tsrtmp as ToolStripMenuItem;
                    if (tsmi != null)
                    {
                        if (tsmi.Text == oldt)
                        {
                            tsmi.Text = newt;
                        }
                        //Check if we need to go again//re use for children 
                        if (tsmi.HasDropDownItems)
                        { SetToolStripItems(tsmi.DropDownItems, oldt, newt); }
                    }
                }
            }
            catch (Exception ex1)
            {
                // An exception stops the walk at the level where it happened; items above that
                // level still continue in their own loops.
                MessageBox.Show(ex1.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// With tip 0, loads the saved language from config/setari_curente.txt and translates the
        /// form from the base text column. With any other tip, translates directly from language
        /// oldL to newL. In both cases meniu.txt is read as tab-separated rows, where column 3
        /// holds the base text and column index + 3 holds the text for a language with that index.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {
            afis = "";
            if (tip == 0)
            {
                if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))
                {
                    StreamReader f = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
                    string s;
                    while ((s = f.ReadLine()) != null)
                    {
                        // The line must start with "Limbaj:" (7 characters) and be at least 9
                        // characters long, so at least two characters must follow the colon. Every
                        // matching line in the file is applied in turn.
                        if (s.IndexOf("Limbaj:") == 0 && s.Length > 8)
                        {
                            // When the value is "romana", nothing is replaced, so the form keeps
                            // the texts it was built with.
                            limbaj = s.Substring(7).Trim().Trim('\t');
                            
                            if (limbaj != "romana")
                            {
                                if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
                                {
                                    StreamReader r = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
                                    string ls;
                                    string[] lim = null;
                                    while ((ls = r.ReadLine()) != null)
                                    {
                                        lim = ls.Split('\t');
                                        // limbaje.txt lines are index TAB name. The first line
                                        // matching the name sets index_limbaj. If none matches,
                                        // index_limbaj keeps whatever value it had before.
                                        if (lim.Length > 1 && lim[1] == limbaj)
                                        {
                                            index_limbaj = int.Parse(lim[0]);
                                            break;
                                        }
                                    }
                                    r.Close();
                                }
                                // Index 0 stands for the base column itself, so only a positive
                                // index causes a translation pass.
                                if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
                                {
                                    StreamReader r = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
                                    string ls;
                                    string[] elems=null;
                                    while ((ls = r.ReadLine()) != null)
                                    {
                                        elems = ls.Split('\t');
                                        // Rows too short to have the wanted column are skipped.
                                        // For example, index 2 needs at least 6 fields so that
                                        // elems[5] exists.
                                        if (elems.Length>index_limbaj+3)
                                            ProcessControls(this, elems[3], elems[index_limbaj + 3]);
                                    }
                                    r.Close();
                                }
                            }
                        }
                    }
                    f.Close();
                }
            }
            else
            {
                // This branch does not update index_limbaj or limbaj, so setpagelang keeps using
                // whatever index was stored before.
                if (oldL != newL)
                {
                    if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
                    {
                        StreamReader r = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
                        string ls;
                        string[] lim = null;
                        // -1 marks a language that was not found; both must be found before
                        // meniu.txt is read.
                        int oldI = -1, newI = -1;
                        while ((ls = r.ReadLine()) != null)
                        {
                            lim = ls.Split('\t');
                            // The else means that one line can set only one of the two indexes.
                            // This is fine because oldL and newL differ here.
                            if (lim.Length > 1 && lim[1] == oldL)
                            {
                                oldI = int.Parse(lim[0]);
                            }
                            else
                                if (lim.Length > 1 && lim[1] == newL)
                                {
                                    newI = int.Parse(lim[0]);
                                }
                        }
                        r.Close();
                        if (oldI >= 0 && newI >= 0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
                        {
                            r = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
                            string[] elems = null;
                            while ((ls = r.ReadLine()) != null)
                            {
                                elems = ls.Split('\t');

                                // Example: switching from index 0 to index 2 replaces column 3
                                // texts with column 5 texts and needs more than 5 fields in the
                                // row.
                                if (elems.Length>Math.Max(oldI,newI)+3)
                                    ProcessControls(this, elems[oldI + 3], elems[newI + 3]);
                            }
                            r.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up textul in config/webmen.txt, whose first column is the key, and returns column
        /// indlim of the first row whose key matches, ignoring case. With indlim 0 or less, a
        /// missing file or no match, textul is returned unchanged.
        /// </summary>
        internal string setpagelang(string textul, int indlim)
        {
            string returnare = textul;
            if (indlim > 0)
            {
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "webmen.txt"))
                {
                    StreamReader r = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "webmen.txt");
                    string ls;
                    string[] fraze = null;
                    while ((ls = r.ReadLine()) != null)
                    {
                        fraze = ls.Split('\t');
                        if (textul.ToLower() == fraze[0].ToLower())
                        {
                            returnare = fraze[indlim];
                            break;
                        }
                    }
                    r.Close();
                }
            }
            return returnare;
        }
        #region IDocHostUIHandler Members

        void MsHtmHstInterop.IDocHostUIHandler.EnableModeless(int fEnable)
        {
        }

        /// <summary>
        /// Returning null tells the browser there is no replacement data object, so its own is
        /// used.
        /// </summary>
        void MsHtmHstInterop.IDocHostUIHandler.FilterDataObject(MsHtmHstInterop.IDataObject pDO, out MsHtmHstInterop.IDataObject ppDORet)
        {
            ppDORet = null;
        }

        void MsHtmHstInterop.IDocHostUIHandler.GetDropTarget(MsHtmHstInterop.IDropTarget pDropTarget, out MsHtmHstInterop.IDropTarget ppDropTarget)
        {
            ppDropTarget = null;
        }

        /// <summary>
        /// Script in the hosted page reaches this object as window.external, built around this
        /// form.
        /// </summary>
        void MsHtmHstInterop.IDocHostUIHandler.GetExternal(out object ppDispatch)
        {
            ppDispatch = new PopulateClass_F1(this);
        }

        void MsHtmHstInterop.IDocHostUIHandler.GetHostInfo(ref MsHtmHstInterop._DOCHOSTUIINFO pInfo)
        {
        }

        void MsHtmHstInterop.IDocHostUIHandler.GetOptionKeyPath(out string pchKey, uint dw)
        {
            pchKey = null;
        }

        void MsHtmHstInterop.IDocHostUIHandler.HideUI()
        {
        }

        void MsHtmHstInterop.IDocHostUIHandler.OnDocWindowActivate(int fActivate)
        {

        }

        void MsHtmHstInterop.IDocHostUIHandler.OnFrameWindowActivate(int fActivate)
        {

        }

        void MsHtmHstInterop.IDocHostUIHandler.ResizeBorder(ref MsHtmHstInterop.tagRECT prcBorder, MsHtmHstInterop.IOleInPlaceUIWindow pUIWindow, int fRameWindow)
        {
        }

        void MsHtmHstInterop.IDocHostUIHandler.ShowContextMenu(uint dwID, ref MsHtmHstInterop.tagPOINT ppt, object pcmdtReserved, object pdispReserved)
        {
            // return code to tell MSHTML to show its context menus
            throw new COMException("", 1);
        }

        void MsHtmHstInterop.IDocHostUIHandler.ShowUI(uint dwID, MsHtmHstInterop.IOleInPlaceActiveObject pActiveObject, MsHtmHstInterop.IOleCommandTarget pCommandTarget,
            MsHtmHstInterop.IOleInPlaceFrame pFrame, MsHtmHstInterop.IOleInPlaceUIWindow pDoc)
        {
        }

        void MsHtmHstInterop.IDocHostUIHandler.TranslateAccelerator(ref MsHtmHstInterop.tagMSG lpmsg, ref Guid pguidCmdGroup, uint nCmdID)
        {
            // return code to allow the control's container (the browser) to handle the message.
            throw new COMException("", 1);
        }

        void MsHtmHstInterop.IDocHostUIHandler.TranslateUrl(uint dwTranslate, ref ushort pchURLIn, IntPtr ppchURLOut)
        {
        }

        void MsHtmHstInterop.IDocHostUIHandler.UpdateUI()
        {
        }

        #endregion

        /// <summary>
        /// Sets the page-global variable argsula to the argument as a quoted string and then calls
        /// the named function with no arguments. The return value is always "pix", whatever the
        /// script does.
        /// </summary>
        public string runjava(string function, string argument)
        {
            // uses the IHTMLDocument2::parentWindow to get an IHTMLWindow2, then uses execScript to run a function
            string safeArgument = (argument ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
            // The earlier escaping of backslashes, single quotes and line breaks keeps the
            // argument inside the single-quoted literal. function is inserted as given.
            string script = "argsula='" + safeArgument + "';" + function + "()";
            string returnval = "pix";
            // If no document is loaded, or it has no window, nothing runs.
            mshtml.IHTMLDocument2 doc = (mshtml.IHTMLDocument2)axWebBrowser1.Document;

            if (doc != null)
            {
                mshtml.IHTMLWindow2 win = doc.parentWindow;
                if (win != null) win.execScript(script, "javascript");
            }

            return returnval;
        }

        /// <summary>
        /// Posts the file logpath/file to url and returns the server's reply decoded as UTF-8.
        /// Errors from WebClient propagate to the caller.
        /// </summary>
        private string UploadFilesToRemoteUrl(string url, string file, string logpath)
        {
            WebClient client = new WebClient();
            client.Headers.Add("Content-Type", "binary/octet-stream");
            byte[] result = client.UploadFile(url, "POST", logpath + Path.DirectorySeparatorChar + file);
            string s = System.Text.Encoding.UTF8.GetString(result, 0, result.Length);
            return s;
        }

        /// <summary>
        /// Builds a ListView with nrcoloane empty column headers and no items. Zero gives no
        /// columns, and a negative count throws when the array is created.
        /// </summary>
        public ListView genereazalista(int nrcoloane)
        {
            System.Windows.Forms.ListView liv = new ListView();
            ColumnHeader[] campuri = new ColumnHeader[nrcoloane];
            for (int i = 0; i < nrcoloane; i++)
                campuri[i] = new ColumnHeader();
            liv.Columns.AddRange(campuri);
            return liv;

        } 

        /// <summary>
        /// Adds 2 hours when the machine's local offset at that moment is exactly +2 hours, and 3
        /// hours otherwise.
        /// </summary>
        public DateTime FromUniversalTime(DateTime UTCtime)
        {
            // ToUniversalTime subtracts the local offset for a local or unspecified value, so
            // value + 2h - offset equals the input only when the offset is +2h. A value whose Kind
            // is Utc is not shifted, so it always gets +3h.
            if (UTCtime.AddHours(2).ToUniversalTime() == UTCtime)
            {
                return UTCtime.AddHours(2);
            }
            else
                return UTCtime.AddHours(3);
        }

        /// <summary>
        /// Appends one line to temp/logdisp.txt, creating the file if it is missing. The temp
        /// folder must already exist.
        /// </summary>
        internal void puneinlogdispecer(string mesaj)
        {
            if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"logdisp.txt"))
            {
                using (StreamWriter w = File.AppendText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"logdisp.txt"))
                {
                    w.WriteLine(mesaj);
                    w.Flush();
                    w.Close();
                }
            }
            else
            {
                using (StreamWriter w = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"logdisp.txt"))
                {
                    w.WriteLine(mesaj);
                    w.Flush();
                    w.Close();
                }
            }
        }

        /// <summary>
        /// Appends one line to temp/log.txt in the same way as puneinlogdispecer.
        /// </summary>
        internal void puneinlog(string mesaj)
        {
            if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"log.txt"))
            {
                using (StreamWriter w = File.AppendText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"log.txt"))
                {
                    w.WriteLine(mesaj);
                    w.Flush();
                    w.Close();
                }
            }
            else
            {
                using (StreamWriter w = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"log.txt"))
                {
                    w.WriteLine(mesaj);
                    w.Flush();
                    w.Close();
                }
            }
        }

        /// <summary>
        /// Solves a fixed three-constraint production problem and reports the result in a series of
        /// message boxes.
        /// </summary>
        public void test()
        {
            const int m = 5;
            const int n = 3;
            const double epsilon = 0.00001;
            int[] basicvar = new int[n + 3];
            // Row 0 holds the profit coefficients and column 0 holds the right-hand sides. Columns
            // 3 to 5 form an identity block, so the 5 and 3 passed next mean 5 variables and 3
            // constraints inside revisedSimplex.
            double[,] a = { { 0, 0.42, 0.35, 0, 0, 0 }, { 100, 6, 0, 1, 0, 0 }, { 60, 2, 7, 0, 1, 0 }, { 90, 2, 3, 0, 0, 1 } };
            double[,] t = revisedSimplex(true, m, n, a, epsilon, basicvar);

            MessageBox.Show("Problema de productie(profit maxim).");
            // Index n + 1 = 4 here is row m + 1 of the result, which holds the infeasible flag.
            // Row 5 holds the unbounded flag.
            if (t[n + 1, 1] > 0)
            {
                MessageBox.Show("Fara solutii admisibile.");
            }
            else if (t[n + 2, 1] > 0)
            {
                MessageBox.Show("Optim infinit.");
            }
            else
            {
                MessageBox.Show("Solutie optima finita.");

                for (int i = 1; i <= n; i++)
                {
                    // Column 1 holds the index of the basic variable in that row, and column 0
                    // holds its value.
                    MessageBox.Show("x" + t[i, 1].ToString() + "=" + t[i, 0].ToString());
                }
                MessageBox.Show("Valoarea solutiei optime: " + t[0, 0]);
            }
        }

        /// <summary>
        /// Two-phase revised simplex for minimising row 0 of a, or maximising it when maximize is
        /// set. Row 0 holds costs, column 0 holds right-hand sides, rows 1 to m hold constraints
        /// over variables 1 to n, and the identity basis starts at variables n + 1 to n + m. a and
        /// basicvar are modified in place. The result holds values and basic-variable indexes in
        /// rows 0 to m, and the infeasible and unbounded flags in rows m + 1 and m + 2.
        /// </summary>
        public double[,] revisedSimplex(bool maximize, int n, int m, double[,] a, double epsilon, int[] basicvar)
        {
            int j, k, i, h, p = 0;
            double multiplier, test;
            double[] nonbasiccost = new double[n + 1];
            double[] nonbasicrelativecost = new double[n + 1];
            double[] pricevector = new double[m + 3];
            double[] right = new double[m + 3];
            double[,] basisinverse = new double[m + 3, m + 3];
            double[,] returnval = new double[m + 3,2];

            // If maximization problem, then negate the cost coefficients
            if (maximize)
            {
                // Negating the costs turns the maximisation into a minimisation. The sign is
                // restored after the loop.
                for (j = 1; j <= n; j++)
                {
                    a[0, j] = -a[0, j];
                }
            }
            bool optimal = false, boundwithphase1, infeasible = false, unbounded = false;
            //initialization
            h = m + 2;     // basis inverse index
            int r = 0;
            boundwithphase1 = true;
            p = m + 1; // initial index of nonbasic candidate to enter basis
            // Calculate initial nonbasic relative costs
            for (j = 1; j <= n; j++)
            {
                // Row m + 1 tracks the real cost. Row m + 2 is the phase-one objective, each
                // column's cost being minus its column sum, which drives the artificial variables
                // out.
                nonbasiccost[j] = a[0, j];
                test = 0;
                for (i = 1; i <= m; i++)
                {
                    test -= a[i, j];
                }
                nonbasicrelativecost[j] = test;
            }
            // Initial basis is identity matrix
            test = 0.0;
            // The initial basic variables are n + 1 to n + m, and the right-hand side of the
            // phase-one row is minus the sum of the right-hand sides.
            for (i = 1; i <= m; i++)
            {
                basicvar[i] = n + i;
                right[i] = a[i, 0];
                test -= a[i, 0];
            }
            right[m + 1] = 0;
            right[m + 2] = test;
            for (i = 1; i <= m + 2; i++)
            {
                for (j = 1; j <= m + 2; j++)
                {
                    basisinverse[i, j] = 0;
                }
                basisinverse[i, i] = 1;
            }
            //iterations
            do
            {
                // Once the phase-one value reaches zero within epsilon, a feasible basis has been
                // found. Pricing then uses row m + 1, and the phase-one row is no longer updated
                // because updates only go up to row h.
                if (right[m + 2] >= -epsilon && boundwithphase1) // clear artificial variable and start phase 2
                {
                    boundwithphase1 = false;
                    h = m + 1;
                }
                // select nonbasic vector to enter
                multiplier = 0; // current minmum reduced cost
                for (j = 1; j <= n; j++)
                {
                    // Reduced cost of column j: row h of the basis inverse applied to the column,
                    // extended with its cost-row entries.
                    test = basisinverse[h, m + 1] * nonbasiccost[j] + basisinverse[h, m + 2] * nonbasicrelativecost[j];
                    for (i = 1; i <= m; i++)
                    {
                        test += basisinverse[h, i] * a[i, j];
                    }
                    // Keeps the most negative reduced cost; a tie keeps the earlier column.
                    if (multiplier > test)
                    {
                        multiplier = test;
                        p = j;
                    }
                }

                // No reduced cost below -epsilon means no column can improve the objective. If
                // this happens while still in phase one, the phase-one value is still negative, so
                // no feasible solution exists.
                if (multiplier > -epsilon)
                {
                    //there is no vector to enter
                    //current solution price vector must be optimal			                
                    optimal = true;
                    if (boundwithphase1)
                    {
                        //no feasible solution exists
                        infeasible = true;
                    }
                    else
                    {
                        // right[h] holds minus the objective value, so it is negated into a[0, 0].
                        a[0, 0] = -right[h];
                    }
                }
                else
                {
                    // vector must be new solution
			            // calculate pricevector for new solution           
                    for (i = 1; i <= h; i++)
                    {
                        // Builds the entering column expressed in the current basis, including its
                        // cost rows up to h, for use in the ratio test and the pivot.
                        test = basisinverse[i, m + 1] * nonbasiccost[p] + basisinverse[i, m + 2] * nonbasicrelativecost[p];
			                // calculate price vector
			                for (k = 1; k <= m; k++)
			                {
			                	test += basisinverse[i,k]*a[k,p];
			                }
                        pricevector[i] = test;
                    }
                    bool begin = true;
                    for (i = 1; i <= m; i++) //vezi care iese din promitori
                    {
                        // Initialize minimum ratio test by selecting first valid vector
                        if (pricevector[i] >= epsilon)
                        {
                            // Minimum ratio test over rows with a positive entry. The strict <
                            // keeps the first row on a tie. For example, ratios 20, 8.57 and 30
                            // pick the second row.
                            test = right[i] / pricevector[i];
                            if (begin || test < multiplier)
                            {
                                multiplier = test;
                                r = i;
                                begin = false;
                            }
                            begin = false;
                        }
                    }
                    // No positive entry means the entering column can grow without limit, so the
                    // objective is unbounded.
                    if (begin) //nu a gasit valori pozitive
                    {
                        unbounded = true;
                        optimal = true; //se va termina in ciclu sa afiseze nu e optim ci infinit
                    }
                    else
                    {
                        //matrix has a valid leaving vector
                        basicvar[r] = p; // enter new vector to basis
                        // Dividing row r by its pivot puts a 1 in the pivot position. Only the m
                        // basis columns are updated; the cost-row columns m + 1 and m + 2 are
                        // never changed.
                        test = 1.0 / pricevector[r];
                        for (j = 1; j <= m; j++)
                        { // update row r of inverse
                            basisinverse[r, j] *= test;
                        }
                        // Visits every row from 1 to h except r. When i reaches r - 1 it jumps by
                        // 2. For r = 3 and h = 5 this gives 1, 2, 4, 5; for r = 1 the loop starts
                        // at 2.
                        for (i = r == 1 ? 2 : 1; i <= h; i += i == r - 1 ? 2 : 1)
                        {
                            test = pricevector[i];
                            right[i] -= multiplier * test; // update right hand side
                            for (j = 1; j <= m; j++) // update other rows of inverse
                            {
                                basisinverse[i, j] -= basisinverse[r, j] * test;
                            }
                        }
                        // The entering variable takes the minimum ratio as its value.
                        right[r] = multiplier;
                    }
                }
            } while (!optimal);
            // Set return variables in case of bounded finite optimal solution
            basicvar[m + 1] = Convert.ToInt16(infeasible); //adauga un rand la vectorul de vars
            basicvar[m + 2] = Convert.ToInt16(unbounded);
            for (i = 1; i <= m; i++)
            {
                a[i, 0] = right[i]; // new right hand side
            }
            if (maximize)
            { // if maximization problem, then correct objective variable back
                for (j = 1; j <= n; j++)
                { // by negating the cost coefficients
                    a[0, j] = -a[0, j];
                }
                a[0, 0] = -a[0, 0];
            }
            // Row 0, column 1 copies basicvar[0], which this method never sets.
            returnval[m + 1, 0] = 0;
            returnval[m + 1, 1] = basicvar[m+1];
            returnval[m + 2, 0] = 0;
            returnval[m + 2, 1] = basicvar[m+2];
            for (i = 0; i <= m; i++)
            {
                returnval[i, 0] = a[i, 0];
                returnval[i, 1] = basicvar[i];
            }
            return returnval;
        }


        /// <summary>
        /// On equal dates date1 is returned.
        /// </summary>
        public DateTime mintime(DateTime date1, DateTime date2)
        {
            if (date1 <= date2)
            {
                return date1;
            }
            else
            {
                return date2;
            }
        }

        /// <summary>
        /// On equal dates date2 is returned.
        /// </summary>
        public DateTime maxtime(DateTime date1, DateTime date2)
        {
            if (date1 <= date2)
            {
                return date2;
            }
            else
            {
                return date1;
            }
        }

        /// <summary>
        /// Fetches url and returns the response body as text. A non-null payload is sent as a
        /// form-encoded POST; null sends the request with no body. Any exception is turned into a
        /// small HTML page holding the stack trace and a translated message, so the caller always
        /// gets a string.
        /// </summary>
        public string getPage(string url, string payload)
        {
            WebResponse webresponse = null;
            string page = "";

            try
            {
                // Turns off the Expect: 100-continue handshake process-wide, so the POST body is
                // sent without waiting for an interim reply.
                System.Net.ServicePointManager.Expect100Continue = false;
                WebRequest request = WebRequest.Create(url);
                // The proxy is replaced only when both sproxy and sport are set; sport must parse
                // as an integer.
                if (sproxy.Length > 0 && sport.Length > 0)
                {
                    request.Proxy = new WebProxy(sproxy, int.Parse(sport));
                }

                // The default Windows credentials are used unless both suser and spass are set.
                request.Proxy.Credentials = CredentialCache.DefaultCredentials;
                if (suser.Length > 0 && spass.Length > 0)
                {
                    request.Proxy.Credentials = new NetworkCredential(suser, spass);
                }
                request.ContentType = "application/x-www-form-urlencoded";
                StringBuilder builder = new StringBuilder();
                char[] delims = { '?', '=', '&' };
                byte[] buf = null;
                if (payload != null)
                {
                    request.Method = "POST";
                    int pos = 0;
                    // Each segment between the delimiters ?, = and & is URL-encoded, and the
                    // delimiters are copied as they are. For example, "a=b c&d=e" becomes
                    // "a=b+c&d=e".
                    while (pos < payload.Length)
                    {
                        int idx = payload.IndexOfAny(delims, pos);
                        if (idx == -1)
                        {
                            builder.Append(HttpUtility.UrlEncode(payload.Substring(pos, payload.Length - pos)));
                            break;
                        }
                        builder.Append(HttpUtility.UrlEncode(payload.Substring(pos, idx - pos)));
                        builder.Append(payload.Substring(idx, 1));
                        pos = idx + 1;
                    }
                    buf = Encoding.UTF8.GetBytes(builder.ToString());
                    request.ContentLength = buf.Length;
                    Stream reqStream = request.GetRequestStream();
                    reqStream.Write(buf, 0, buf.Length);
                    reqStream.Close();
                }
                else
                {
                    // Without a payload, Method keeps its default.
                    request.ContentLength = 0;
                }
                webresponse = request.GetResponse();
                Stream stream = webresponse.GetResponseStream();
                // The body is decoded as ASCII, so bytes outside that range do not come through as
                // the original characters.
                Encoding enc = Encoding.GetEncoding("ascii");
                StreamReader streamrdr = new StreamReader(stream, enc);

                // The response is read in 256-character chunks until Read returns 0.
                char[] cbuffer = new char[256];
                int bytes = streamrdr.Read(cbuffer, 0, 256);
                while (bytes > 0)
                {
                    string stt = new String(cbuffer, 0, bytes);
                    page = page + stt;
                    bytes = streamrdr.Read(cbuffer, 0, 256);
                }
            }

            catch (Exception e)
            {
                string s = e.ToString();
                int inPos = s.LastIndexOf(" in ");
                int slashPos = s.LastIndexOf("\\");
                // Removes the folder path after the last " in " in the trace. For example, " in
                // C:\src\f.cs" becomes " in f.cs", because the text from index inPos + 4 up to and
                // including the last backslash is removed.
                if (inPos >= 0 && slashPos > inPos + 3)
                {
                    s = s.Remove(inPos + 4, slashPos - inPos - 3);
                }

                // The message is translated through setpagelang with the language index set by
                // setlanguage.
                page = "<html><body>\r\n" + s + "\r\n" + setpagelang("Eroare de transmisie",index_limbaj) + "</body></html>";
            }
            finally
            {
                if (webresponse != null)
                {
                    webresponse.Close();
                }
            }

            return page;
        }

        /// <summary>
        /// Seconds from 1970-01-01 00:00 to the parsed date, with no time zone adjustment. For
        /// example, a value one day after that start gives 86400.
        /// </summary>
        internal double unixtimestamp(string datamysql)
        {
            DateTime dtm = StringMySQLToDateTime(datamysql);
            return (dtm - new DateTime(1970,1,1,0,0,0)).TotalSeconds;
        }
    }
}
