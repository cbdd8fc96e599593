/*
 * Partial Form1 code for the main window's menu and button handlers. show_prog reads a
 * tab-separated point file for one named program and converts each row's coordinates with
 * xy_from_latlon. It builds an XML point list in the shared fields xmldoc, date, puncte, punct and
 * elemente, saves it to temp/puncte.xml and loads that text into container. The drag handlers
 * share ListIsDraged, ListControl_X and ListControl_Y, so MouseDown must run before MouseMove.
 * Each language item rewrites the Limbaj line of config/setari_curente.txt, then calls setlanguage
 * with the old and new language before updating limbaj.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace SELNODEX
{
    public partial class Form1 : Form
    {
        private void show_prog(string nume)
        {
            // argumente_vizualizare is a list of name=value pairs joined by '&'. Each pair must
            // contain '=', because the name is taken with Substring(0, IndexOf("=")) and IndexOf
            // returns -1 when there is none.
            string[] arguments=argumente_vizualizare.Split('&');
            DateTime dela = new DateTime();
            DateTime panala = new DateTime();
            double lat_min = 0;
            double lat_max = 0;
            double long_min = 0;
            double long_max = 0;
            string Id_user = "";
            string Id_grup = "";
            string Id_subgrup = "";
            string nr_masina = "";
            // oras starts as zonazoster and is replaced only by an "oras" pair; it is the zone
            // argument later passed to xy_from_latlon.
            string oras = zonazoster;
            // An empty or one-character argument string skips parsing, so every filter keeps the
            // default set above.
            if (argumente_vizualizare.Length > 1)
            {
                for (int m = 0; m < arguments.Length; m++)
                {
                    // The name is the text before the first '=' and the value is everything after
                    // it, so a value may itself contain '='. Every if is tested on every pair, so
                    // a repeated name overwrites the earlier value. In date values '~' becomes a
                    // space and '_' becomes ':' before DateTime.Parse, e.g. a time part "~08_15"
                    // turns into " 08:15".
                    if (arguments[m].Substring(0, arguments[m].IndexOf("=")) == "dela")
                    { dela = DateTime.Parse(arguments[m].Substring(arguments[m].IndexOf("=") + 1).Replace("~", " ").Replace("_", ":")); }
                    if (arguments[m].Substring(0, arguments[m].IndexOf("=")) == "panala")
                    { panala = DateTime.Parse(arguments[m].Substring(arguments[m].IndexOf("=") + 1).Replace("~", " ").Replace("_", ":")); }
                    if (arguments[m].Substring(0, arguments[m].IndexOf("=")) == "lat_min")
                    { lat_min = int.Parse(arguments[m].Substring(arguments[m].IndexOf("=") + 1)); }
                    if (arguments[m].Substring(0, arguments[m].IndexOf("=")) == "lat_max")
                    { lat_max = int.Parse(arguments[m].Substring(arguments[m].IndexOf("=") + 1)); }
                    if (arguments[m].Substring(0, arguments[m].IndexOf("=")) == "long_min")
                    { long_min = int.Parse(arguments[m].Substring(arguments[m].IndexOf("=") + 1)); }
                    if (arguments[m].Substring(0, arguments[m].IndexOf("=")) == "long_max")
                    { long_max = int.Parse(arguments[m].Substring(arguments[m].IndexOf("=") + 1)); }
                    if (arguments[m].Substring(0, arguments[m].IndexOf("=")) == "Id_user")
                    { Id_user = arguments[m].Substring(arguments[m].IndexOf("=") + 1); }
                    if (arguments[m].Substring(0, arguments[m].IndexOf("=")) == "Id_grup")
                    {Id_grup = arguments[m].Substring(arguments[m].IndexOf("=") + 1);}
                    if (arguments[m].Substring(0, arguments[m].IndexOf("=")) == "Id_subgrup")
                    {Id_subgrup = arguments[m].Substring(arguments[m].IndexOf("=") + 1);}
                    if (arguments[m].Substring(0, arguments[m].IndexOf("=")) == "nr_masina")
                    { nr_masina = arguments[m].Substring(arguments[m].IndexOf("=") + 1); }
                    if (arguments[m].Substring(0, arguments[m].IndexOf("=")) == "oras")
                    { oras = arguments[m].Substring(arguments[m].IndexOf("=") + 1); }
                }
            }
            // The shared XML fields are rebuilt from scratch on each call, so points from a
            // previous view are dropped. The result is a declaration, a root Data element and one
            // Puncte child that collects the points.
            xmldoc = new XmlDocument();
            xmlnode = xmldoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            xmldoc.AppendChild(xmlnode);
            date = xmldoc.CreateElement("", "Data", "");
            xmldoc.AppendChild(date);
            puncte = xmldoc.CreateElement("", "Puncte", "");
            date.AppendChild(puncte);
            // The path is resolved against the process's current working directory, not the
            // executable's folder. When the file is missing, the empty Puncte document is still
            // saved and shown.
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe" + Path.DirectorySeparatorChar + nume + ".txt"))
            {
                StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe" + Path.DirectorySeparatorChar + nume + ".txt");
                string s;
                int nrr = 0;
                // Each line is one point. The fields used are 0 name, 2 address, 3 and 4
                // coordinates, 5 and 6 contact parts, 7 details and 8 type.
                while ((s = sr.ReadLine()) != null)
                {
                    nrr++;
                    string[] date = s.Split('\t');
                    // A line with fewer than nine tab-separated fields raises one message box and
                    // is skipped, and reading continues. A file with many such lines therefore
                    // shows many dialogs.
                    if (date.Length < 9)
                    {
                        MessageBox.Show("Linia " + nrr.ToString() + " din fisierul " + nume + ".txt este prost formatata. Pana la remedierea acestui fapt nu pot fi vizualizati grupul. Daca nu puteti remedia acest fapt apelati la furnizorul soft-ului");
                        continue;
                    }
                    bool ok = false;
                    string x = "";
                    string y = "";
                    // Any parse or conversion exception is swallowed and leaves ok false, so the
                    // point is dropped silently. double.Parse uses the current culture, so the
                    // decimal separator in the file must match it.
                    try
                    {
                        double[] xy = xy_from_latlon(oras, double.Parse(date[3]), double.Parse(date[4]));
                        // Only points whose projected X and Y both lie within ±76800 are kept.
                        // Values are rounded with Math.Round's default to-even rule, e.g. 1234.6
                        // gives "1235" and 2.5 gives "2".
                        if (xy[0] >= -76800 && xy[0] <= 76800 && xy[1] >= -76800 && xy[1] <= 76800)
                        {
                            x = Math.Round(xy[0]).ToString();
                            y = Math.Round(xy[1]).ToString();
                            ok = true;
                        }
                    }
                    catch { }
                    if (ok == true)
                    {
                        // The type code defaults to "001". lst_tip rows map the text in column 0
                        // to a code in column 1, and the first row matching field 8 wins. A point
                        // typed "X" whose row holds code "007" becomes element Punct007.
                        string tipul = "001";
                        for (int r = 0; r < lst_tip.Items.Count; r++)
                        {
                            if (lst_tip.Items[r].SubItems[0].Text==date[8])
                            { tipul=lst_tip.Items[r].SubItems[1].Text; break; }
                        }
                        // The child elements are appended in a fixed order: X, Y, Adresa, Nume,
                        // Tip, Telefon, Id, Sigla, WWW, detalii. A reader of this XML sees that
                        // order.
                        punct = xmldoc.CreateElement("", "Punct"+tipul, "");
                        puncte.AppendChild(punct);

                        elemente = xmldoc.CreateElement("", "X", "");
                        xmltext = xmldoc.CreateTextNode(x);
                        elemente.AppendChild(xmltext);
                        punct.AppendChild(elemente);

                        elemente = xmldoc.CreateElement("", "Y", "");
                        xmltext = xmldoc.CreateTextNode(y);
                        elemente.AppendChild(xmltext);
                        punct.AppendChild(elemente);

                        elemente = xmldoc.CreateElement("", "Adresa", "");
                        // The address from field 2 always gets the fixed suffix ";;4;" appended.
                        xmltext = xmldoc.CreateTextNode(date[2] + ";;4;");
                        elemente.AppendChild(xmltext);
                        punct.AppendChild(elemente);

                        elemente = xmldoc.CreateElement("", "Nume", "");
                        xmltext = xmldoc.CreateTextNode(date[0]);
                        elemente.AppendChild(xmltext);
                        punct.AppendChild(elemente);

                        elemente = xmldoc.CreateElement("", "Tip", "");
                        xmltext = xmldoc.CreateTextNode(date[8]);
                        elemente.AppendChild(xmltext);
                        punct.AppendChild(elemente);

                        elemente = xmldoc.CreateElement("", "Telefon", "");
                        // Fields 5 and 6 are packed into one value, e.g. "a" and "b" become
                        // "d=a;t=b".
                        xmltext = xmldoc.CreateTextNode("d=" + date[5] + ";t=" + date[6]);
                        elemente.AppendChild(xmltext);
                        punct.AppendChild(elemente);

                        elemente = xmldoc.CreateElement("", "Id", "");
                        // Id and Sigla are both the constant "1" for every point written here.
                        xmltext = xmldoc.CreateTextNode("1");
                        elemente.AppendChild(xmltext);
                        punct.AppendChild(elemente);

                        elemente = xmldoc.CreateElement("", "Sigla", "");
                        xmltext = xmldoc.CreateTextNode("1");
                        elemente.AppendChild(xmltext);
                        punct.AppendChild(elemente);

                        elemente = xmldoc.CreateElement("", "WWW", "");
                        xmltext = xmldoc.CreateTextNode("www.points.example");
                        elemente.AppendChild(xmltext);
                        punct.AppendChild(elemente);

                        elemente = xmldoc.CreateElement("", "detalii", "");
                        // Field 7 goes into detalii as-is; fields after index 8 are ignored.
                        xmltext = xmldoc.CreateTextNode(date[7]);
                        elemente.AppendChild(xmltext);
                        punct.AppendChild(elemente);
                    }
                }
                sr.Close();
            }
            try
            {
                // The document is saved first and then reloaded as plain text into container, so
                // container shows the XML source. Any failure here, e.g. a missing temp folder, is
                // ignored and container keeps its previous content.
                xmldoc.Save(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "puncte.xml");
                container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "puncte.xml", RichTextBoxStreamType.PlainText);
            }
            catch { }
        }
        /// <summary>
        /// Shows the first selected group by passing the column 0 text of lst_gr's first selected
        /// item to show_grup. With nothing selected it shows a message box instead.
        /// </summary>
        private void xpButton15_Click(object sender, EventArgs e)
        {
            if (lst_gr.SelectedItems.Count < 1)
            {
                MessageBox.Show("Nu ati selectat nici un grup pentru a fi vizualizat");
            }
            else
            {
                show_grup(lst_gr.SelectedItems[0].SubItems[0].Text);
            }
        }

        /// <summary>
        /// Same pattern for programs: the first selected item's column 0 text in lst_pr is the file
        /// name passed to show_prog.
        /// </summary>
        private void xpButton17_Click(object sender, EventArgs e)
        {
            if (lst_pr.SelectedItems.Count < 1)
            {
                MessageBox.Show("Nu ati selectat nici un program pentru a fi vizualizat");
            }
            else
            {
                show_prog(lst_pr.SelectedItems[0].SubItems[0].Text);
            }
        }

        /// <summary>
        /// Opens a non-modal help window on a fixed page, with its two buttons hidden because this
        /// view does not use them.
        /// </summary>
        private void rutare_Click(object sender, EventArgs e)
        {
            string turl="http://www.selnodex.ro/demo/europa3.html";
            help fbf = new help(turl, this, null);
            fbf.xpButton1.Visible = false;
            fbf.xpButton2.Visible = false;
            fbf.Show();
        }

        /// <summary>
        /// Moves the sender by the distance between the pointer and the grab point saved in
        /// MouseDown. e.X is relative to the control, which moves along with the pointer, so the
        /// saved offset stays valid. Grabbed at (10,5) with a move at (14,5), Left grows by 4.
        /// </summary>
        private void dezarm_MouseMove_1(object sender, MouseEventArgs e)
        {
            // we check if Left mouse button is pressed
            if (e.Button == MouseButtons.Left)
            {
                // now we want to know what actually was clicked
                Control ListControl = (Control)sender;
                // if SO control has been clicked
                // move it by using event call arguments
                // e.X and e.Y
                if (ListIsDraged == true)
                {
                    ListControl.Left += e.X - ListControl_X;
                    ListControl.Top += e.Y - ListControl_Y;
                }
            }
        }

        /// <summary>
        /// Releasing the button ends the drag; ListIsDraged gates the MouseMove handler.
        /// </summary>
        private void dezarm_MouseUp_1(object sender, MouseEventArgs e)
        {
            ListIsDraged = false;
        }

        /// <summary>
        /// Leaving the control also ends the drag, so a pointer that moves faster than the control
        /// drops it.
        /// </summary>
        private void dezarm_MouseLeave_1(object sender, EventArgs e)
        {
            ListIsDraged = false;
        }

        /// <summary>
        /// Starts a drag only for the left button and records the grab point inside the control
        /// that MouseMove measures against.
        /// </summary>
        private void dezarm_MouseDown_1(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ListIsDraged = true;
                ListControl_X = e.X;
                ListControl_Y = e.Y;
            }
        }

        private void paginaWebToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Process.Start with an address opens it in the default browser.
            System.Diagnostics.Process.Start("http://www.selnodex.ro");
        }

        private void utilizareProgramToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens help/hlpb.chm from the current working directory with the viewer associated
            // with .chm files.
            System.Diagnostics.Process.Start(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "help" + Path.DirectorySeparatorChar + "hlpb.chm");
        }

        private void updateProgramToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Always shows the same message; no version check is performed here.
            MessageBox.Show("Detineti ultima versiune de program.");
        }

        private void redenumireMasiniToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Modal dialog; this handler reads nothing back from it.
            rencar recar = new rencar();
            recar.ShowDialog();
        }

        private void flashToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The page address is built from the server field, so it follows whatever server is
            // configured.
            System.Diagnostics.Process.Start("http://" + server + "/gps/harta.html");
        }

        private void trackingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same server-based address scheme as the map page, for the tracking page.
            System.Diagnostics.Process.Start("http://" + server + "/gps/tracking.html");
        }

        private void showtb_Click(object sender, EventArgs e)
        {
            // The two toggle buttons replace each other, so only the action that applies is
            // visible.
            flowLayoutPanel1.Visible = true;
            hidetb.Visible = true;
            showtb.Visible = false;
        }

        private void hidetb_Click(object sender, EventArgs e)
        {
            flowLayoutPanel1.Visible = false;
            hidetb.Visible = false;
            showtb.Visible = true;
        }

        private void viewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The button's text doubles as the visibility state of pze. The menu item acts only
            // when the text is exactly "View" and then flips both the panel and the text.
            if (xpButton14.Text == "View") { pze.Visible = true; xpButton14.Text = "Hide"; }
        }

        private void hideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Mirror of the view item: it acts only when the button text is exactly "Hide".
            if (xpButton14.Text == "Hide") { pze.Visible = false; xpButton14.Text = "View"; }
        }

        private void romanaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Choosing the language already active does nothing: no file write and no setlanguage
            // call.
            if (limbaj != "romana")
            {
                // With no settings file, a new one is created that holds only the Limbaj line. The
                // config folder must already exist for File.CreateText to succeed.
                if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    using (StreamWriter fisier = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                    {
                        fisier.WriteLine("Limbaj:\tromana");
                        fisier.Flush();
                        fisier.Close();
                    }
                }
                else
                {
                    // Otherwise every line is copied to a temporary file, and any line starting
                    // with "Limbaj" is replaced. If the file has no such line, none is added.
                    using (StreamWriter fisier = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente_tmp.txt"))
                    {
                        StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                        string s;
                        while ((s = sr.ReadLine()) != null)
                        {
                            if (s.IndexOf("Limbaj") == 0)
                            {
                                fisier.WriteLine("Limbaj:\tromana");
                                fisier.Flush();
                            }
                            else
                            {
                                fisier.WriteLine(s);
                                fisier.Flush();
                            }
                        }
                        sr.Close();
                        fisier.Close();
                    }
                    // The original must be deleted first because File.Move throws when the
                    // destination already exists. Between the two calls no settings file exists.
                    File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    File.Move(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente_tmp.txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                }
                // setlanguage receives the old value of limbaj, so this call must come before
                // limbaj is reassigned.
                setlanguage(1, limbaj, "romana");
                limbaj = "romana";
            }
        }

        private void englezaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same settings rewrite as the Romanian item, writing "engleza" as the value.
            if (limbaj != "engleza")
            {
                if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    using (StreamWriter fisier = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                    {
                        fisier.WriteLine("Limbaj:\tengleza");
                        fisier.Flush();
                        fisier.Close();
                    }
                }
                else
                {
                    using (StreamWriter fisier = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente_tmp.txt"))
                    {
                        StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                        string s;
                        while ((s = sr.ReadLine()) != null)
                        {
                            if (s.IndexOf("Limbaj") == 0)
                            {
                                fisier.WriteLine("Limbaj:\tengleza");
                                fisier.Flush();
                            }
                            else
                            {
                                fisier.WriteLine(s);
                                fisier.Flush();
                            }
                        }
                        sr.Close();
                        fisier.Close();
                    }
                    File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    File.Move(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente_tmp.txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                }
                // The old language is again passed before limbaj is updated.
                setlanguage(1, limbaj, "engleza");
                limbaj = "engleza";
            }
        }

        private void germanaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same settings rewrite as the Romanian item, writing "germana" as the value.
            if (limbaj != "germana")
            {
                if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    using (StreamWriter fisier = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                    {
                        fisier.WriteLine("Limbaj:\tgermana");
                        fisier.Flush();
                        fisier.Close();
                    }
                }
                else
                {
                    using (StreamWriter fisier = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente_tmp.txt"))
                    {
                        StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                        string s;
                        while ((s = sr.ReadLine()) != null)
                        {
                            if (s.IndexOf("Limbaj") == 0)
                            {
                                fisier.WriteLine("Limbaj:\tgermana");
                                fisier.Flush();
                            }
                            else
                            {
                                fisier.WriteLine(s);
                                fisier.Flush();
                            }
                        }
                        sr.Close();
                        fisier.Close();
                    }
                    File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    File.Move(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente_tmp.txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                }
                // The old language is passed before limbaj changes, as in the other language
                // handlers.
                setlanguage(1, limbaj, "germana");
                limbaj = "germana";
            }
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing this form exits the whole application, so other open forms are closed as
            // well.
            Application.Exit();
        }

        private void despreNoiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Despre despre = new Despre();
            // Passing this makes the form the owner of the modal About dialog.
            despre.ShowDialog(this);
        }

        private void culoriTrackingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog is created first so its lst_car list can be filled before it is shown.
            coltrack col = new coltrack(this);
            // The reply is expected as ';'-separated records of two comma-separated values.
            // Trimming removes leading and trailing ';' so no empty record is split out.
            string content = getPage("http://" + server + "/gps/trcarcol.php", "user=" + user + "&pass=" + pass);
            string cols = content.Trim(';');
            if (cols.Length > 0)
            {
                string[] linii = cols.Split(';');
                for (int i = 0; i < linii.Length; i++)
                {
                    string[] culori = linii[i].Split(',');
                    // Only records with exactly two parts are added, e.g. "a,b;c,d;" gives two
                    // rows and "a,b,c" is skipped.
                    if (culori.Length == 2) col.lst_car.Items.Add(new ListViewItem(new string[] { culori[0], culori[1] }));
                }
            }
            col.ShowDialog();
        }

        private void arabaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same settings rewrite as the Romanian item, writing "araba" as the value.
            if (limbaj != "araba")
            {
                if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    using (StreamWriter fisier = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                    {
                        fisier.WriteLine("Limbaj:\taraba");
                        fisier.Flush();
                        fisier.Close();
                    }
                }
                else
                {
                    using (StreamWriter fisier = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente_tmp.txt"))
                    {
                        StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                        string s;
                        while ((s = sr.ReadLine()) != null)
                        {
                            if (s.IndexOf("Limbaj") == 0)
                            {
                                fisier.WriteLine("Limbaj:\taraba");
                                fisier.Flush();
                            }
                            else
                            {
                                fisier.WriteLine(s);
                                fisier.Flush();
                            }
                        }
                        sr.Close();
                        fisier.Close();
                    }
                    File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    File.Move(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente_tmp.txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                }
                // As in the other language handlers, the old language is passed before limbaj is
                // reassigned.
                setlanguage(1, limbaj, "araba");
                limbaj = "araba";
            }
        }

        private void foiFiscaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The form receives this main window in its constructor and is shown modally.
            FoiFiscale foifiscale = new FoiFiscale(this);
            foifiscale.ShowDialog();
        }

        private void oBDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same pattern: constructed with a reference to this form and shown as a modal dialog.
            OBD obd = new OBD(this);
            obd.ShowDialog();
        }
    }
}
