/*
 * Translates the form's visible text between languages using tab-separated tables kept in a config
 * folder under the current working directory, and holds a few other form helpers. setlanguage
 * chooses a source and a target column, either from the saved current language or from two
 * language names given by the caller. It then feeds each row of meniu.txt to ProcessControls as an
 * old/new text pair, and ProcessControls walks the whole control tree, reaching menus through
 * SetToolStripItems and list view headers directly. Controls whose new text no longer fits are
 * logged into the afis field, which setlanguage clears first. setpagelang translates a single
 * string from webmen.txt, ProcessDirectory gathers tif names from a directory tree into georeze,
 * and two checkbox handlers tick or clear every item of a list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using System.Drawing;

using mshtml;


namespace SELNODEX
{
    public partial class alte_rapoarte : System.Windows.Forms.Form
    {
        /// <summary>
        /// Replaces every text exactly equal to oldt with newt in all descendants of ctrl, depth
        /// first; the Text of ctrl itself is not checked, only that of its children. Matching is
        /// exact and case-sensitive, so one pair changes every control that shares that text.
        /// </summary>
        public void ProcessControls(System.Windows.Forms.Control ctrl, string oldt, string newt)
        {
            foreach (System.Windows.Forms.Control c in ctrl.Controls)
            {
                if (c.Text == oldt)
                {
                    c.Text = newt;
                    // Logs controls now narrower than the measured text plus a 2 pixel margin;
                    // e.g. a 75 wide button whose new text measures 80 adds a new afis line with
                    // name, type, text, 75 and 82, separated by tabs.
                    if (c.Width < TextRenderer.MeasureText(c.Text, c.Font).Width+2)
                        afis=afis + "\r\n" + c.Name + "\t" + c.GetType().ToString() + "\t" + c.Text + "\t" + c.Width.ToString() + "\t" + (TextRenderer.MeasureText(c.Text, c.Font).Width+2).ToString();
                }
                // The type is tested by its full name containing menustrip in any case; menu items
                // are not in Controls, so they are renamed through SetToolStripItems.
                if (c.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                {
                    SetToolStripItems(((MenuStrip)c).Items, oldt, newt);
                }
                // List view column headers are not controls either, so their captions are renamed
                // here; the item texts are left unchanged.
                if (c.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    foreach (ColumnHeader col in ((ListView)c).Columns)
                    {
                        if (col.Text == oldt)
                        {
                            col.Text = newt;
                        }
                    }
                }
                // Recursion runs for every child, matched or not, so controls inside nested panels
                // and group boxes are reached too.
                ProcessControls(c, oldt, newt);
            }
        }

        /// <summary>
        /// Renames matching menu items at any depth by recursing into each item's drop-down. Items
        /// that are not ToolStripMenuItem, such as separators, are skipped along with anything
        /// below them. Any exception stops the walk of this collection and is shown in a message
        /// box instead of being thrown.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            try
            {
                foreach (Object itemObject in dropDownItems)
                {
                    ToolStripMenuItem item = itemObject as ToolStripMenuItem;
                    if (item != null)
                    {
                        if (item.Text == oldt)
                        {
                            item.Text = newt;
                        }
                        if (item.HasDropDownItems)
                        {
                            SetToolStripItems(item.DropDownItems, oldt, newt);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// With tip 0 the saved language is read from setari_curente.txt and texts go from the
        /// Romanian column to that language; any other tip translates from oldL to newL. Nothing
        /// changes when a needed file is missing, the saved language is romana, or oldL equals
        /// newL.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {
            // Clears the width report so it lists only the overflows from this run.
            afis = "";
            if (tip == 0) // limba veche e selectata dintr-o lista
            {
                if (File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    StreamReader R1 = File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt");
                    String line;
                    while ((line = R1.ReadLine()) != null)
                    {
                        // The line must start with Limbaj: and have at least two characters after
                        // the colon; the name is everything after the first seven characters,
                        // trimmed of spaces and tabs, e.g. Limbaj: en gives en.
                        if ((line.IndexOf("Limbaj:") == 0) && (line.Length > 8))
                        {
                            limbaj = line.Substring(7).Trim().Trim('\t');
                            if (limbaj != "romana")
                            {
                                if (File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    StreamReader R2 = File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                                    String linie;
                                    String[] texte = null;
                                    while ((linie = R2.ReadLine()) != null)
                                    {
                                        // Each limbaje.txt row is an index, a tab, then a name;
                                        // the first row whose name matches sets index_limbaj, and
                                        // int.Parse throws if that index is not a number.
                                        texte = linie.Split('\t');
                                        if ((texte.Length > 1) && (texte[1] == limbaj))
                                        {
                                            index_limbaj = int.Parse(texte[0]);
                                            break;
                                        }
                                    }
                                    R2.Close();
                                }
                                // Index 0 would map column 3 onto itself, so only a positive index
                                // runs the translation.
                                if ((index_limbaj > 0) && (File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt")))
                                {
                                    StreamReader R2 = File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                                    String linie;
                                    String[] texte = null;
                                    while ((linie = R2.ReadLine()) != null)
                                    {
                                        texte = linie.Split('\t');
                                        // Column 3 holds the Romanian text and the language with
                                        // index n sits in column n + 3; e.g. index 2 reads column
                                        // 5. A line with too few columns is skipped.
                                        if (texte.Length>index_limbaj+3)
                                            ProcessControls(this, texte[3], texte[index_limbaj + 3]);
                                    }
                                    R2.Close();
                                }
                            }
                        }
                    }
                    R1.Close();
                }
            }
            else
            {
                if (oldL != newL)
                {//limba se schimba cu alta limba
                    if (File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                        StreamReader R2 = File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                        String linie;
                        String[] texte = null;
                        int poz_old = -1;
                        int poz_new = -1;
                        // Both names are looked up in one pass, but a single row can set only one
                        // of them because of the else; if a name occurs on several rows, the last
                        // one wins, and a name not found leaves its position at -1.
                        while ((linie = R2.ReadLine()) != null)
                        {
                            texte = linie.Split('\t');
                            if ((texte.Length > 1) && (texte[1] == oldL))
                            {
                                poz_old = int.Parse(texte[0]);
                            }
                            else
                                if ((texte.Length > 1) && (texte[1] == newL))
                                {
                                    poz_new = int.Parse(texte[0]);
                                }
                        }
                        R2.Close();
                        // Both names must have been found. Index 0 is allowed here, so switching
                        // back reads column 3 as the target; e.g. old 2 and new 0 map column 5
                        // texts back to column 3.
                        if ((poz_old >= 0) && (poz_new >= 0) && (File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt")))
                        {
                            StreamReader R = File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                            texte = null;
                            while ((linie = R.ReadLine()) != null)
                            {
                                texte = linie.Split('\t');
                                // A row needs a column for the larger of the two indexes; with old
                                // 2 and new 4 it needs at least 8 columns, and shorter rows are
                                // skipped.
                                if (texte.Length>Math.Max(poz_old,poz_new)+3)
                                    ProcessControls(this, texte[poz_old + 3], texte[poz_new + 3]);
                            }
                            R.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns column indlim of the first webmen.txt row whose first column matches textul
        /// ignoring case. If indlim is 0 or less, the file is missing, or no row matches, textul
        /// comes back unchanged.
        /// </summary>
        internal string setpagelang(string textul, int indlim)
        {
            string result = textul;
            if (indlim > 0)
            {
                if (File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "webmen.txt"))
                {
                    StreamReader R = File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "webmen.txt");
                    String linie;
                    String[] texte = null;
                    while ((linie = R.ReadLine()) != null)
                    {
                        texte = linie.Split('\t');
                        if (textul.ToLower() == texte[0].ToLower())
                        {
                            result = texte[indlim];
                            break;
                        }
                    }
                    R.Close();
                }
            }
            return result;
        }

        public void ProcessDirectory(string targetDirectory, string tip, string masina)
        {
            string georez = "";
            string georezh = "";
            string[] subdirectoryEntries;
            System.IO.DirectoryInfo directorul = new System.IO.DirectoryInfo(targetDirectory);
            // The pattern is *.tip, except that FP lists *.mas files; only the tif case of the
            // switch collects anything, so for other types the walk just recurses through the
            // tree.
            FileInfo[] Files = directorul.GetFiles("*." + (tip=="FP" ? "mas" : tip));
            foreach (FileInfo file in Files)
            {
                switch (tip)
                {
                    case "tif":
                        {
                            // Each entry is the parent folder name, a tab, and the file name with
                            // .tif removed, with semicolons between entries; e.g. x.tif and y.tif
                            // in folder A give A\tx;A\ty.
                            georez = georez + (georez.Length > 0 ? ";" : "") + Convert.ToString(file.Directory).Substring(Convert.ToString(file.Directory).LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1) + "\t" + file.Name.Replace(".tif", "");
                        };
                        break;
                }
            }
            // Appends this folder's entries to the georeze field, adding a semicolon only when the
            // field already holds text; the field is not reset here, so repeated calls keep adding
            // to it.
            if (georez.Length > 0) this.georeze = this.georeze + (this.georeze.Length > 0 ? ";" : "") + georez;
            if (georezh.Length > 0) this.georezeh = this.georezeh + (this.georezeh.Length > 0 ? ";" : "") + georezh;
            // Subfolders are handled after the current folder's files, so the entries come out in
            // pre-order.
            subdirectoryEntries = Directory.GetDirectories(targetDirectory);
            foreach (string subdirectory in subdirectoryEntries)
                this.ProcessDirectory(subdirectory, tip, masina);
        }

        /// <summary>
        /// Ticks or clears every item of points_car so that it matches the new state of checkBox1.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            {
                for (int i = 0; i < points_car.Items.Count; i++)
                    points_car.Items[i].Checked = true;
            }
            else
            {
                for (int i = 0; i < points_car.Items.Count; i++)
                    points_car.Items[i].Checked = false;
            }
        }

        /// <summary>
        /// Ticks or clears every item of zile so that it matches the new state of checkBox2.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox2.Checked)
            {
                for (int i = 0; i < zile.Items.Count; i++)
                    zile.Items[i].Checked = true;
            }
            else
            {
                for (int i = 0; i < zile.Items.Count; i++)
                    zile.Items[i].Checked = false;
            }
        }
    }
}
