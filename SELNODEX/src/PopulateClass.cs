/*
 * Builds and shows point-entry dialogs from a semicolon-separated message. It also defines a small
 * form that edits a sensor's hourly consumption, with captions translated from config files.
 * PopulateWindow chooses its source by the first field: either rows of temp/stationari.txt matched
 * on two fields, or rows of the owner's pozs list. For each match it creates a newpoint dialog,
 * derives the next "PunctN" name from clienti.txt, loads point types and counties from text files,
 * converts lat/lon to x/y through the owner's parinte, and shows the dialog modally before moving
 * to the next match. detcsenz translates its captions at construction by walking its control tree,
 * and its Save button writes the entered value back into the parent's selected sensor row.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SELNODEX
{
    /// <summary>
    /// Implements IPopulateWindow by opening newpoint dialogs on top of a Form_ie. All file paths
    /// it reads are built from the process's current working directory, so they depend on where the
    /// program was started.
    /// </summary>
    public class PopulateClass : IPopulateWindow
    {
        /// <summary>
        /// Owner form that supplies parinte (coordinate zone and lat/lon conversion) and the pozs
        /// list, and that is repainted when PopulateWindow finishes.
        /// </summary>
        private Form_ie myOwner;
      
        /// <summary>
        /// Keeps only the owner reference. No file is read until PopulateWindow is called.
        /// </summary>
        public PopulateClass(Form_ie ownerForm)
        {
            myOwner = ownerForm;
        }

        /// <summary>
        /// The message is split on ';'. Field 0 picks the branch ("stationare" or "po", compared
        /// case-insensitively); the later fields are keys and, for "po", address text. Any other
        /// kind opens no dialog and only repaints the owner.
        /// </summary>
        public void PopulateWindow(string mesaj)
        {
            // listare is declared here alongside data but is filled only in the "po" branch, from
            // a pozs row's column 2.
            string[] data = mesaj.Split(';'),listare;
            newpoint conform;
            System.IO.StreamReader citdc;
            string linie;
            string[] bloc, sens;
            System.IO.StreamReader citc;
            string linh;
            string[] blhoc;
            int lang, ol;
            System.IO.StreamReader citj;
            string linj;
            System.IO.StreamReader citp;
            string linp;
            double[] vect;
            int i;
            string strv, nrv, localitatev, judetv, adresav;

            // Each matching tab-separated line of temp/stationari.txt opens one dialog. The lines
            // are handled in file order, and the next one is read only after the previous modal
            // dialog closes.
            if (data[0].ToLower() == "stationare")
            {
                // When this file is absent, the user is told captures come only from backup and
                // the method returns early, so the final Invalidate is not reached.
                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "stationari.txt"))
                {
                    citdc = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "stationari.txt");
                    linie = null;
                    while ((linie = citdc.ReadLine()) != null)
                    {
                        // Columns 5 and 6 are compared exactly (case-sensitive) with message
                        // fields 1 and 2. Columns 7 and 8 give lat and lon, and column 1 gives the
                        // detail text.
                        bloc = linie.Split('\t');
                        if (bloc[5]==data[1] && bloc[6]==data[2])
                        {
                            
                            // The dialog is created for each matching line, and its lat/lon
                            // strings are copied from the line before any other field is filled.
                            conform = new newpoint(myOwner.parinte);
                            conform.lat = bloc[7];
                            conform.lon = bloc[8];
                            // Every field below lat/lon is filled only when clienti.txt exists.
                            // Otherwise the dialog still opens, with just the coordinates set.
                            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "clienti.txt"))
                            {
                                citc = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "clienti.txt");
                                linh = null;
                                // ol tracks the highest existing Punct number and starts at -1, so
                                // an empty or Punct-free clienti.txt yields the name "Punct0".
                                ol = -1;
                                while ((linh = citc.ReadLine()) != null)
                                {
                                    blhoc = linh.Split('\t');
                                    // Only lines with at least six tab-separated columns count,
                                    // and only names that have at least one character after the
                                    // five-letter prefix.
                                    if (blhoc.Length > 5)
                                    {
                                        if (blhoc[0].Length > 5)
                                        {
                                            // The prefix is compared in lower case, so "PUNCT4"
                                            // and "punct4" both count as 4.
                                            if (blhoc[0].Substring(0, 5).ToLower() == "punct")
                                            {
                                                try
                                                {
                                                    // The rest of the name must parse as an int.
                                                    // "Punct12" gives 12, while "PunctA" throws and the
                                                    // empty catch ignores it. With Punct3 and Punct7
                                                    // present, ol ends at 7 and the new name is Punct8.
                                                    lang = int.Parse(blhoc[0].Substring(5));
                                                    if (lang > ol) ol = lang;
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                                citc.Close();
                                // The proposed name is one past the highest number found, not the
                                // first gap: with Punct0 and Punct5, the result is Punct6.
                                conform.nume.Text = "Punct" + (ol + 1).ToString();
                                // Both type lists are cleared first, so only entries from
                                // puncte_definite.txt remain in them.
                                conform.tippunct.Items.Clear();
                                conform.lst_tip.Items.Clear();
                                // When puncte_definite.txt is missing, a message is shown and both
                                // type lists stay empty, but the dialog still opens.
                                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite.txt"))
                                {
                                    citp = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite.txt");
                                    linp = null;
                                    while ((linp = citp.ReadLine()) != null)
                                    {
                                        // A line of puncte_definite.txt with fewer than two
                                        // tab-separated columns is skipped: column 0 is the type name and
                                        // column 1 fills the list's second column.
                                        sens = linp.Split('\t');
                                        if (sens.Length < 2) continue;
                                        conform.tippunct.Items.Add(sens[0]);
                                        conform.lst_tip.Items.Add(new ListViewItem(new string[] { sens[0], sens[1] }));
                                    }
                                    citp.Close();
                                }
                                else
                                {
                                    MessageBox.Show("The puncte_definite.txt file was moved, removed or renamed unauthorised!");
                                }
                                // The type text is set to "generic" whether or not that name was
                                // loaded into the list.
                                conform.tippunct.Text = "generic";
                                // Column 0 of each judete.txt line becomes a county entry. Nothing
                                // is cleared first, so any county items the dialog already holds
                                // are kept.
                                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "judete.txt"))
                                {
                                    citj = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "judete.txt");
                                    linj = null;
                                    while ((linj = citj.ReadLine()) != null)
                                    {
                                        conform.judet.Items.Add(linj.Split('\t')[0]);
                                    }
                                    citj.Close();
                                }
                                else
                                {
                                    MessageBox.Show("The judete.txt file was moved, removed or renamed unauthorised!");
                                }
                                // Index 0 is selected only when judete.txt gave at least one item.
                                if (conform.judet.Items.Count > 0)
                                    conform.judet.SelectedIndex = 0;
                                // The zone name is shown in the dialog and is also the zone passed
                                // to the conversion on the next line.
                                conform.label9.Text = myOwner.parinte.zonazoster;
                                // Lat and lon are parsed with double.Parse under the current
                                // culture. The conversion returns x at index 0 and y at index 1.
                                vect = myOwner.parinte.xy_from_latlon(myOwner.parinte.zonazoster, double.Parse(bloc[7]), double.Parse(bloc[8]));
                                // Math.Round with zero digits uses round-half-to-even, so 2.5
                                // becomes 2 and 3.5 becomes 4.
                                conform.x.Text = Math.Round(vect[0], 0).ToString();
                                conform.y.Text = Math.Round(vect[1], 0).ToString();
                                // The detail text is column 1 followed by the two key columns, in
                                // the form name(key5~key6).
                                conform.detalii.Text = bloc[1] + "(" + bloc[5] + "~" + bloc[6] + ")";
                            }
                            // ShowDialog blocks until the user closes this dialog, and only then
                            // is the next line of stationari.txt read.
                            conform.ShowDialog();
                        }
                    }
                    // The reader is closed only after every line has been scanned and every dialog
                    // for it has been closed.
                    citdc.Close();
                }
                else
                {
                    // fisier nu exista
                    MessageBox.Show("You can do captures only from backup (from reports on yesterday or before).");
                    // Skips the closing Invalidate, because no dialog was shown.
                    return;
                }
            }
            else
            {
                // "po" entries come from the owner's pozs list rather than a file. Every matching
                // row opens its own dialog, one after another.
                if (data[0].ToLower() == "po")
                {
                    for (i = 0; i < myOwner.pozs.Items.Count; i++)
                    {
                        // Field 1 selects the key: "1" matches column 1 against field 2, and "3"
                        // matches column 0 against field 3. Any other value matches no row.
                        if ((data[1] == "1" && myOwner.pozs.Items[i].SubItems[1].Text == data[2]) || (data[1] == "3" && myOwner.pozs.Items[i].SubItems[0].Text == data[3]))
                        {
                            // Column 2 of the row holds "lat;lon", split here into listare[0] and
                            // listare[1].
                            listare = myOwner.pozs.Items[i].SubItems[2].Text.Split(';');
                            conform = new newpoint(myOwner.parinte);
                            
                            conform.lat = listare[0];
                            conform.lon = listare[1];
                            // As in the "stationare" branch, all fields except lat/lon are filled
                            // only when clienti.txt exists.
                            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "clienti.txt"))
                            {
                                citc = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "clienti.txt");
                                linh = null;
                                ol = -1;
                                while ((linh = citc.ReadLine()) != null)
                                {
                                    blhoc = linh.Split('\t');
                                    if (blhoc.Length > 5)
                                    {
                                        if (blhoc[0].Length > 5)
                                        {
                                            if (blhoc[0].Substring(0, 5).ToLower() == "punct")
                                            {
                                                try
                                                {
                                                    lang = int.Parse(blhoc[0].Substring(5));
                                                    if (lang > ol) ol = lang;
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                                citc.Close();
                                // Same numbering rule as above: one past the highest PunctN in
                                // clienti.txt, or Punct0 when none is found.
                                conform.nume.Text = "Punct" + (ol + 1).ToString();
                                conform.tippunct.Items.Clear();
                                conform.lst_tip.Items.Clear();
                                // citdc and linie are reused here for puncte_definite.txt. Lines
                                // with fewer than two columns are skipped, as in the other branch.
                                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite.txt"))
                                {
                                    citdc = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite.txt");
                                    linie = null;
                                    while ((linie = citdc.ReadLine()) != null)
                                    {
                                        sens = linie.Split('\t');
                                        if (sens.Length < 2) continue;
                                        conform.tippunct.Items.Add(sens[0]);
                                        conform.lst_tip.Items.Add(new ListViewItem(new string[] { sens[0], sens[1] }));
                                    }
                                    citdc.Close();
                                }
                                else
                                {
                                    MessageBox.Show("The puncte_definite.txt file was moved, removed or renamed unauthorised!");
                                }
                                // Set after loading, whether or not "generic" appears among the
                                // loaded types.
                                conform.tippunct.Text = "generic";
                                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "judete.txt"))
                                {
                                    citj = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "judete.txt");
                                    linj = null;
                                    while ((linj = citj.ReadLine()) != null)
                                    {
                                        conform.judet.Items.Add(linj.Split('\t')[0]);
                                    }
                                    citj.Close();
                                }
                                else
                                {
                                    MessageBox.Show("The judete.txt file was moved, removed or renamed unauthorised!");
                                }
                                if (conform.judet.Items.Count > 0)
                                    conform.judet.SelectedIndex = 0;
                                conform.label9.Text = myOwner.parinte.zonazoster;
                                // The coordinates come from the row's lat;lon column rather than
                                // from a file line, and are converted in the same zone that label9
                                // shows.
                                vect = myOwner.parinte.xy_from_latlon(myOwner.parinte.zonazoster, double.Parse(listare[0]), double.Parse(listare[1]));
                                conform.x.Text = Math.Round(vect[0], 0).ToString();
                                conform.y.Text = Math.Round(vect[1], 0).ToString();
                                // The detail text is the whole column 2 text (both coordinates)
                                // followed by columns 0 and 1 in parentheses.
                                conform.detalii.Text = myOwner.pozs.Items[i].SubItems[2].Text + "(" + myOwner.pozs.Items[i].SubItems[0].Text + "~" + myOwner.pozs.Items[i].SubItems[1].Text + ")";
                                // The address is parsed only when the string contains " nr. ", ",
                                // jud. ", ", loc. " and " la ", each at an index above 0. The text
                                // is expected in the order street nr. number, jud. county, loc.
                                // locality la rest.
                                if (data[1] == "1" && data[4].IndexOf(" nr. ") > 0 && data[4].IndexOf(", jud. ") > 0 && data[4].IndexOf(", loc. ") > 0 && data[4].IndexOf(" la ") > 0)
                                {
                                    // For "S nr. N, jud. J, loc. L la T" this yields strv "S", nrv
                                    // "N", judetv "J" and localitatev "L". The +5 and +7 offsets
                                    // skip the markers " nr. " (5 characters) and ", jud. " / ",
                                    // loc. " (7 characters).
                                    strv = data[4].Substring(0, data[4].IndexOf(" nr. "));
                                    adresav = data[4].Substring(data[4].IndexOf(" nr. ")+5);
                                    nrv = adresav.Substring(0, adresav.IndexOf(", jud. "));
                                    adresav = adresav.Substring(adresav.IndexOf(", jud. ")+7);
                                    judetv = adresav.Substring(0, adresav.IndexOf(", loc. "));
                                    adresav = adresav.Substring(adresav.IndexOf(", loc. ")+7);
                                    localitatev = adresav.Substring(0, adresav.IndexOf(" la "));
                                    // The address field is stored as locality~street~number with
                                    // two empty trailing fields, and the county goes into the
                                    // county box as text.
                                    conform.adresa.Text = localitatev + "~" + strv + "~" + nrv + "~~";
                                    conform.judet.Text = judetv;
                                }
                                else if (data[1] == "3" && data[5].IndexOf(" nr. ") > 0 && data[5].IndexOf(", jud. ") > 0 && data[5].IndexOf(", loc. ") > 0 && data[5].IndexOf(" la ") > 0)
                                {
                                    // Kind "3" repeats the same parsing on field 5 instead of
                                    // field 4, using the same markers and offsets.
                                    strv = data[5].Substring(0, data[5].IndexOf(" nr. "));
                                    adresav = data[5].Substring(data[5].IndexOf(" nr. ") + 5);
                                    nrv = adresav.Substring(0, adresav.IndexOf(", jud. "));
                                    adresav = adresav.Substring(adresav.IndexOf(", jud. ") + 7);
                                    judetv = adresav.Substring(0, adresav.IndexOf(", loc. "));
                                    adresav = adresav.Substring(adresav.IndexOf(", loc. ") + 7);
                                    localitatev = adresav.Substring(0, adresav.IndexOf(" la "));
                                    conform.adresa.Text = localitatev + "~" + strv + "~" + nrv + "~~";
                                    conform.judet.Text = judetv;
                                }
                            }
                            // As in the first branch, each matching row's dialog is modal, so the
                            // pozs loop continues only after it closes.
                            conform.ShowDialog();
                        }
                    }
                }
            }
            // Repaints the owner after all dialogs have closed. This runs for both branches and
            // for unknown kinds, but not when stationari.txt is missing.
            myOwner.Invalidate();
        }
    }
    /// <summary>
    /// Small form showing a read-only sensor name and an editable hourly consumption (l/h). Save
    /// writes the value into the parent's selected senzori row.
    /// </summary>
    public class detcsenz : System.Windows.Forms.Form
    {
        /// <summary>
        /// Designer component container. It stays null here, so Dispose only releases it if
        /// something assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Name of the active language. It stays "romana" unless setari_curente.txt names another
        /// one.
        /// </summary>
        internal string limbaj = "romana";
        /// <summary>
        /// Position of the active language in limbaje.txt. Zero means no translation was applied
        /// from meniu.txt.
        /// </summary>
        internal int index_limbaj = 0;
        /// <summary>
        /// The Consum form whose senzori list receives the saved value. It is set by the
        /// constructor after the captions are translated.
        /// </summary>
        internal Consum parinte = null;
        private Joaqs.UI.XpButton xpButton1;
        internal System.Windows.Forms.TextBox senzor;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        internal System.Windows.Forms.TextBox consum;

        /// <summary>
        /// Releases the component container when disposing is true, then lets Form release the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the button, two text boxes and three labels, places them, and wires Save to
        /// xpButton1_Click. Layout is suspended while they are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.xpButton1 = new Joaqs.UI.XpButton();
            this.senzor = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.consum = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(129, 77);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(108, 22);
            this.xpButton1.TabIndex = 9;
            this.xpButton1.Text = "Save";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // senzor
            // 
            this.senzor.BackColor = System.Drawing.Color.LightGray;
            this.senzor.ForeColor = System.Drawing.Color.Black;
            this.senzor.Location = new System.Drawing.Point(163, 12);
            this.senzor.Name = "senzor";
            this.senzor.ReadOnly = true;
            this.senzor.Size = new System.Drawing.Size(138, 20);
            this.senzor.TabIndex = 6;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(306, 40);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(57, 18);
            this.label22.TabIndex = 7;
            this.label22.Text = "(l/h)";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(4, 14);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(153, 16);
            this.label5.TabIndex = 8;
            this.label5.Text = "Senzor";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(2, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(155, 18);
            this.label1.TabIndex = 8;
            this.label1.Text = "Consum orar";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // consum
            // 
            this.consum.BackColor = System.Drawing.Color.PapayaWhip;
            this.consum.ForeColor = System.Drawing.Color.Black;
            this.consum.Location = new System.Drawing.Point(163, 38);
            this.consum.Name = "consum";
            this.consum.Size = new System.Drawing.Size(138, 20);
            this.consum.TabIndex = 6;
            // 
            // detcsenz
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(367, 111);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.consum);
            this.Controls.Add(this.senzor);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label5);
            this.Name = "detcsenz";
            this.Text = "detcsenz";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// InitializeComponent must run first, because setlanguage searches the existing controls
        /// by their caption text.
        /// </summary>
        public detcsenz(Consum parinte)
        {
            InitializeComponent();
            // Mode 0 reads the configured language and translates captions from Romanian to it.
            // Nothing from parinte is used there, so it can run before parinte is set.
            setlanguage(0, "", "");
            this.parinte = parinte;
        }

        /// <summary>
        /// Recursively replaces every caption exactly equal to oldt with newt. This covers the
        /// control itself, its children, MenuStrip items and ListView column headers. Matching is
        /// exact and case-sensitive, so partial or differently cased captions are left unchanged.
        /// </summary>
        public void ProcessControls(System.Windows.Forms.Control ctrl, string oldt, string newt)
        {
            if (ctrl.Text == oldt)
            {
                ctrl.Text = newt;
            }
            foreach (System.Windows.Forms.Control c in ctrl.Controls)
            {
                if (c.Text == oldt)
                {
                    c.Text = newt;
                }
                // MenuStrip items are not in Controls, so they are reached through the type name
                // and walked separately.
                if (c.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                {
                    SetToolStripItems(((System.Windows.Forms.MenuStrip)c).Items, oldt, newt);
                }
                // Column headers are not controls either, so each ListView's headers are checked
                // here.
                if (c.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    foreach (System.Windows.Forms.ColumnHeader ch in ((System.Windows.Forms.ListView)c).Columns)
                    {
                        if (ch.Text == oldt)
                        {
                            ch.Text = newt;
                        }
                    }
                }
                // etc. go get the next control
                ProcessControls(c, oldt, newt);
            }
        }

        /// <summary>
        /// Walks a tool-strip item collection depth-first and renames ToolStripMenuItem entries
        /// whose text equals oldt. Any exception is shown in an error box titled SetToolStripItems
        /// instead of being thrown.
        /// </summary>
        private void SetToolStripItems(System.Windows.Forms.ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            try
            {
                foreach (Object obj in dropDownItems)
                {
                    // Separators and other non-menu items give null here and are skipped, along
                    // with any sub-items they might hold.
                    System.Windows.Forms.ToolStripMenuItem dropDownItem = obj as System.Windows.Forms.ToolStripMenuItem;
                    if (dropDownItem != null)
                    {
                        if (dropDownItem.Text == oldt)
                        {
                            dropDownItem.Text = newt;
                        }
                        // now recurse into the sub-items
                        if (dropDownItem.HasDropDownItems)
                        {
                            SetToolStripItems(dropDownItem.DropDownItems, oldt, newt);
                        }
                    }
                }//  foreach
            }         //  try
            catch (Exception eek)
            {
                // Shows the error after the walk stops, so items after the failing one keep their
                // old text.
                MessageBox.Show(eek.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// tip 0 translates from Romanian to the language configured in config files. Any other tip
        /// switches captions from language oldL to newL. Both modes depend on limbaje.txt mapping
        /// names to indexes and on meniu.txt holding one caption column per index.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {

            System.IO.StreamReader lang;
            string linie;
            System.IO.StreamReader limbi;
            string linlimb;
            System.IO.StreamReader menu;
            string linmen;
            string[] coloane;
            int ol, nl;

            // Mode 0 does nothing when setari_curente.txt is missing, leaving the designer's
            // Romanian captions.
            if (tip == 0)
            {
                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    lang = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt");
                    linie = null;
                    while ((linie = lang.ReadLine()) != null)
                    {
                        // The line must start with "Limbaj:" and be longer than 8 characters, so a
                        // line with only one character after the colon is ignored.
                        if (linie.IndexOf("Limbaj:") == 0 && linie.Length > 8)
                        {
                            // Takes everything after the seven-character "Limbaj:" prefix and
                            // trims spaces and tabs. For example, "Limbaj:\tengleza" becomes
                            // "engleza".
                            limbaj = linie.Substring(7).Trim().Trim('\t');
                            // "romana" is the designer's caption language, so no lookup or
                            // translation is needed for it.
                            if (limbaj != "romana")
                            {
                                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    limbi = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                                    linlimb = null;
                                    coloane = null;
                                    while ((linlimb = limbi.ReadLine()) != null)
                                    {
                                        coloane = linlimb.Split('\t');
                                        // Column 1 holds the language name and column 0 its index.
                                        // The first line whose name matches wins.
                                        if (coloane.Length > 1 && coloane[1] == limbaj)
                                        {
                                            // int.Parse throws if column 0 of the matching line is
                                            // not a number.
                                            index_limbaj = int.Parse(coloane[0]);
                                            break;
                                        }
                                    }
                                    limbi.Close();
                                }
                                
                                // If the language was not found or has index 0, index_limbaj stays
                                // 0 and nothing is translated.
                                if (index_limbaj > 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                                {
                                    
                                    menu = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                                    linmen = null;
                                    coloane = null;
                                    while ((linmen = menu.ReadLine()) != null)
                                    {
                                        coloane = linmen.Split('\t');
                                        // meniu.txt holds the Romanian caption in column 3 and the
                                        // caption for language n in column n+3. A line that is too
                                        // short is skipped.
                                        if (coloane.Length > index_limbaj + 3)
                                            ProcessControls(this, coloane[3], coloane[index_limbaj + 3]);
                                    }
                                    menu.Close();
                                }
                            }
                        }
                    }

                    lang.Close();
                }
            }
            else
            {
                // Switching to the same language does nothing. Neither limbaj nor index_limbaj is
                // changed in this mode.
                if (oldL != newL)
                {
                    if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                        lang = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                        linie = null;
                        coloane = null;
                        // -1 marks "not found". Both indexes must be found before any caption is
                        // changed.
                        ol = -1;
                        nl = -1;
                        while ((linie = lang.ReadLine()) != null)
                        {
                            coloane = linie.Split('\t');
                            // Because oldL and newL differ, a line can match at most one of them,
                            // so the else-if does not hide a match.
                            if (coloane.Length > 1 && coloane[1] == oldL)
                            {
                                ol = int.Parse(coloane[0]);
                            }
                            else if (coloane.Length > 1 && coloane[1] == newL)
                            {
                                nl = int.Parse(coloane[0]);
                            }
                        }

                        lang.Close();
                        
                        // Uses column ol+3 as the current caption and column nl+3 as the new one.
                        // For example, ol 1 and nl 2 replace column 4 text with column 5 text.
                        if (ol >= 0 && nl >= 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                        {
                            menu = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                            linmen = null;
                            coloane = null;
                            while ((linmen = menu.ReadLine()) != null)
                            {
                                coloane = linmen.Split('\t');
                                // Lines too short for the larger of the two columns are skipped.
                                if (coloane.Length > Math.Max(ol, nl) + 3)
                                    ProcessControls(this, coloane[ol + 3], coloane[nl + 3]);
                            }
                            menu.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates the consumption and, on success, stores it and closes the form.
        /// </summary>
        private void xpButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // Parsed with double.Parse under the current culture after trimming, so the
                // decimal separator follows that culture.
                double c = double.Parse(consum.Text.Trim());
                // Zero is accepted. Negative values show a message and keep the form open.
                if (c >= 0)
                {
                    // Writes to column 1 of the first selected sensor row, using the number
                    // re-formatted by ToString rather than the typed text.
                    parinte.senzori.SelectedItems[0].SubItems[1].Text = c.ToString();
                    this.Close();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Consumul trebuie sa fie numar pozitiv!");
                }
            }
            catch
            {
                // Any exception in the block, not only a parse failure, reaches this handler and
                // shows the "must be a number" message, and the form stays open.
                System.Windows.Forms.MessageBox.Show("Consumul trebuie sa fie numar!");
            }
        }
    }
}
