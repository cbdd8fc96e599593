/*
 * Handlers on the main form for geofence groups, point groups and programs. Two handlers fill an
 * advanced_pointsgroup dialog from the geofencing listing, image/puncte_definite.txt, harti.txt
 * and zone.txt, and differ only in the cinecere mode string. Geofence groups are edited in the
 * groupgeof list: a two-state SELECT/ANOTHER button loads or resets a group, rows are added from
 * ggeofs or removed, and save and delete work on tab-separated files under goog/grupuri named
 * after the grupuri_geof text. Another handler orders def_progs points into a closed
 * nearest-neighbour tour and writes it into an HTML route page built from a template. The last
 * handler turns a selected points group into a program file and moves its name between the lists.
 * Every path is built from the current working directory.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Globalization;

namespace SELNODEX
{
    public partial class FP : Form
    {
        /// <summary>
        /// Opens the dialog in "pointsgroup" mode after filling its geofence, type and map lists,
        /// with the same steps as xpButton73_Click.
        /// </summary>
        private void xpButton72_Click(object sender, EventArgs e)
        {
            advanced_pointsgroup fd = new advanced_pointsgroup(this);
            fd.cinecere = "pointsgroup";
            fd.geof.Items.Clear();
            ProcessDirectory(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing", "tif", "");
            // georeze is read right after ProcessDirectory runs on the geofencing folder and is
            // split on ';' into entries whose tab-separated fields give a folder and a name.
            string[] s1 = georeze.Split(';');
            string spo;
            string[] s3;
            for (int l = 0; l < s1.Length; l++)
            {

                spo = s1[l];

                s3 = spo.Split('\t');

                // Entries with fewer than two fields, such as the empty piece after a trailing
                // ';', are skipped.
                if (s3.Length > 1)
                {

                    // A zone is marked "Line" only when geofencing/<field 0>/<field 1>.lnl exists,
                    // otherwise "Area"; the fourth column starts empty.
                    spo = "Area";
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + s3[0] + Path.DirectorySeparatorChar + s3[1] + ".lnl"))
                        spo = "Line";
                    fd.geof.Items.Add(new ListViewItem(new string[] { s3[0], s3[1], spo, "" }));
                }
            }

            fd.types.Items.Clear();

            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "puncte_definite.txt"))
            {
                StreamReader sw11 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "puncte_definite.txt");

                string s11;

                while ((s11 = sw11.ReadLine()) != null)
                {
                    string[] s15 = s11.Split('\t');
                    // Only the text before the first tab of each line is listed as a point type; a
                    // line without a tab is listed whole.
                    fd.types.Items.Add(s15[0]);
                }
                sw11.Close();
            }
            else
            {
                MessageBox.Show("The puncte_definite.txt file was moved, removed or renamed unauthorised!");
                this.Close();
            }

            // maps receives the harti.txt lines first, then the zone.txt lines are appended to the
            // same list, one item per line.
            fd.maps.Items.Clear();
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "harti.txt"))
            {
                StreamReader sw12 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "harti.txt");

                string s12;

                while ((s12 = sw12.ReadLine()) != null)
                    fd.maps.Items.Add(s12);
                sw12.Close();
            }
            else
            {
                MessageBox.Show("The harti.txt file was moved, removed or renamed unauthorised!");
                this.Close();
            }
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "zone.txt"))
            {
                StreamReader sw12 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "zone.txt");

                string s12;

                while ((s12 = sw12.ReadLine()) != null)
                    fd.maps.Items.Add(s12);
                sw12.Close();
            }
            else
            {
                MessageBox.Show("The zone.txt file was moved, removed or renamed unauthorised!");
                this.Close();
            }

            // Shown modally, so this handler returns only after the dialog is closed.
            fd.ShowDialog();
        }



        /// <summary>
        /// Same steps as xpButton72_Click, but the dialog is opened with cinecere set to
        /// "programe".
        /// </summary>
        private void xpButton73_Click(object sender, EventArgs e)
        {
            advanced_pointsgroup fd = new advanced_pointsgroup(this);
            fd.cinecere = "programe";
            fd.geof.Items.Clear();
            ProcessDirectory(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing", "tif", "");
            string[] s1 = georeze.Split(';');
            string spo;
            string[] s3;
            for (int l = 0; l < s1.Length; l++)
            {

                spo = s1[l];

                s3 = spo.Split('\t');

                if (s3.Length > 1)
                {

                    spo = "Area";
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + s3[0] + Path.DirectorySeparatorChar + s3[1] + ".lnl"))
                        spo = "Line";
                    fd.geof.Items.Add(new ListViewItem(new string[] { s3[0], s3[1], spo, "" }));
                }
            }

            fd.types.Items.Clear();

            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "puncte_definite.txt"))
            {
                StreamReader sw11 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "puncte_definite.txt");

                string s11;

                while ((s11 = sw11.ReadLine()) != null)
                {
                    string[] s15 = s11.Split('\t');
                    fd.types.Items.Add(s15[0]);
                }
                sw11.Close();
            }
            else
            {
                MessageBox.Show("The puncte_definite.txt file was moved, removed or renamed unauthorised!");
                this.Close();
            }

            fd.maps.Items.Clear();
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "harti.txt"))
            {
                StreamReader sw12 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "harti.txt");

                string s12;

                while ((s12 = sw12.ReadLine()) != null)
                    fd.maps.Items.Add(s12);
                sw12.Close();
            }
            else
            {
                MessageBox.Show("The harti.txt file was moved, removed or renamed unauthorised!");
                this.Close();
            }
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "zone.txt"))
            {
                StreamReader sw12 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "zone.txt");

                string s12;

                while ((s12 = sw12.ReadLine()) != null)
                    fd.maps.Items.Add(s12);
                sw12.Close();
            }
            else
            {
                MessageBox.Show("The zone.txt file was moved, removed or renamed unauthorised!");
                this.Close();
            }

           

            fd.ShowDialog();
        }

        private void xpButton74_Click(object sender, EventArgs e)
        {
            try
            {
                // firma becomes the first line of firma.txt after its first tab; with no tab
                // IndexOf gives -1, so Substring(0) keeps the whole line. If the file is missing
                // or empty, firma keeps its earlier value.
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "firma.txt"))
                {

                    StreamReader sw5 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "firma.txt");
                    string s5;
                    if ((s5 = sw5.ReadLine()) != null)
                        firma = s5.Substring(s5.IndexOf('\t') + 1);
                    sw5.Close();
                }



                // The dialog receives upsloggeofpuncte, the company text just read and this form.
                point_groups_centrale f = new point_groups_centrale(upsloggeofpuncte, firma, this);
                f.ShowDialog();

            }
            catch (Exception ex)
            {
                // Any exception from reading the file or from the dialog is shown as full text
                // instead of being rethrown.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Same steps as xpButton74_Click, but opens Programe_centrale.
        /// </summary>
        private void xpButton75_Click(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "firma.txt"))
                {

                    StreamReader sw5 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "firma.txt");
                    string s5;
                    if ((s5 = sw5.ReadLine()) != null)
                        firma = s5.Substring(s5.IndexOf('\t') + 1);
                    sw5.Close();
                }
                Programe_centrale f = new Programe_centrale(upsloggeofpuncte, firma, this);
                f.ShowDialog();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Copies each checked ggeofs row into groupgeof unless a row with the same first three
        /// columns is already there; the fourth column is copied but takes no part in the check,
        /// and source rows stay checked.
        /// </summary>
        private void xpButton76_Click(object sender, EventArgs e)
        {
            for (int k = 0; k < ggeofs.Items.Count; k++)
                if (ggeofs.Items[k].Checked)
                {
                    bool s2 = true;
                    for (int l = 0; l < groupgeof.Items.Count; l++)
                    {
                        if (ggeofs.Items[k].SubItems[0].Text == groupgeof.Items[l].SubItems[0].Text && ggeofs.Items[k].SubItems[1].Text == groupgeof.Items[l].SubItems[1].Text && ggeofs.Items[k].SubItems[2].Text == groupgeof.Items[l].SubItems[2].Text)
                        {
                            s2 = false;
                            break;
                        }
                    }
                    if (s2)
                        groupgeof.Items.Add(new ListViewItem(new string[] { ggeofs.Items[k].SubItems[0].Text, ggeofs.Items[k].SubItems[1].Text, ggeofs.Items[k].SubItems[2].Text, ggeofs.Items[k].SubItems[3].Text }));

                }

        }



        /// <summary>
        /// Typing a group name puts the toggle button back into its SELECT state, enabled only
        /// while the combo text is non-empty.
        /// </summary>
        private void grupuri_geof_KeyUp(object sender, KeyEventArgs e)
        {
            xpButton78.Text = "SELECT";
            xpButton78.Enabled = (grupuri_geof.Text.Length > 0);
        }

        /// <summary>
        /// Picking a name from the list resets the toggle the same way as typing one.
        /// </summary>
        private void grupuri_geof_SelectedIndexChanged(object sender, EventArgs e)
        {
            xpButton78.Text = "SELECT";
            xpButton78.Enabled = (grupuri_geof.Text.Length > 0);
        }

        /// <summary>
        /// Two-state toggle: SELECT locks the name and loads the group, ANOTHER unlocks and resets.
        /// A disabled grupuri_geof is what xpButton79_Click takes to mean a group has been chosen.
        /// </summary>
        private void xpButton78_Click(object sender, EventArgs e)
        {
            if (xpButton78.Text == "SELECT")
            {
                grupuri_geof.Enabled = false;
                xpButton78.Text = "ANOTHER";
                // A name counts as known only if it matches an existing combo item exactly; a new
                // name just clears groupgeof so a fresh group can be built.
                bool t = false;
                for (int l = 0; l < grupuri_geof.Items.Count; l++)
                {
                    if (grupuri_geof.Text == grupuri_geof.Items[l].ToString())
                    {
                        t = true;
                        break;
                    }
                }
                if (t == true)
                {
                    StreamReader sw12 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "grupuri" + Path.DirectorySeparatorChar + grupuri_geof.Text + ".txt");

                    string s12;
                    string[] s3;
                    // Each line needs at least four tab-separated fields or the indexing throws;
                    // rows are appended without clearing groupgeof first.
                    while ((s12 = sw12.ReadLine()) != null)
                    {
                        s3 = s12.Split('\t');
                        groupgeof.Items.Add(new ListViewItem(new string[] { s3[0], s3[1], s3[2], s3[3] }));

                    }

                    sw12.Close();
                }
                else
                {

                    groupgeof.Items.Clear();
                }


            }
            else
            {
                // ANOTHER branch: unlocks the combo, empties the name and keeps the button
                // disabled until a name is typed again.
                grupuri_geof.Enabled = true;
                grupuri_geof.Text = "";
                xpButton78.Enabled = false;
                xpButton78.Text = "SELECT";

                groupgeof.Items.Clear();


            }

        }

        private void xpButton77_Click(object sender, EventArgs e)
        {
            // Walks backwards so RemoveAt does not shift rows still to be visited; a forward loop
            // would skip the row after each removed one.
            for (int k = groupgeof.Items.Count - 1; k >= 0; k--)
                if (groupgeof.Items[k].Checked)
                {

                    groupgeof.Items.RemoveAt(k);

                }
        }

        private void xpButton79_Click(object sender, EventArgs e)
        {
            // An enabled combo means SELECT has not been pressed, so there is no group name to
            // save under.
            if (grupuri_geof.Enabled)
            {
                MessageBox.Show("Nu ati ales nici un grup");
            }
            else
            {
                // File.CreateText replaces any existing file, so the saved group is exactly the
                // current rows, four tab-separated columns per line, the format xpButton78_Click
                // reads back.
                using (StreamWriter sw11 = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "grupuri" + Path.DirectorySeparatorChar + grupuri_geof.Text + ".txt"))
                {
                    for (int l = 0; l < groupgeof.Items.Count; l++)
                    {
                        sw11.WriteLine(groupgeof.Items[l].SubItems[0].Text + "\t" + groupgeof.Items[l].SubItems[1].Text + "\t" + groupgeof.Items[l].SubItems[2].Text + "\t" + groupgeof.Items[l].SubItems[3].Text);
                        sw11.Flush();
                    }
                }

                // The name is added to the combo only when it is not already an item, so saving an
                // existing group twice adds no duplicate.
                bool t = true;
                for (int l = 0; l < grupuri_geof.Items.Count; l++)
                {
                    if (grupuri_geof.Text == grupuri_geof.Items[l].ToString())
                    {
                        t = false;
                        break;
                    }
                }
                if (t == true)
                {

                    grupuri_geof.Items.Add(grupuri_geof.Text);
                }
                MessageBox.Show("Grupul a fost salvat");
            }
        }

        private void xpButton80_Click(object sender, EventArgs e)
        {

            if (MessageBox.Show("Vreti intr-adevar sa stergeti acest grup de zone?", "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The file is deleted only when the combo text matches an item; if none matches,
                // nothing is removed but the form is still reset and the message still shown.
                for (int l = 0; l < grupuri_geof.Items.Count; l++)
                {
                    if (grupuri_geof.Items[l].ToString() == grupuri_geof.Text)
                    {
                        grupuri_geof.Items.RemoveAt(l);
                        groupgeof.Items.Clear();
                        if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "grupuri" + Path.DirectorySeparatorChar + grupuri_geof.Text + ".txt"))
                        {
                            File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "grupuri" + Path.DirectorySeparatorChar + grupuri_geof.Text + ".txt");
                        }


                    }
                }

                // Puts the group controls back into their unlocked SELECT state.
                grupuri_geof.Text = "";
                xpButton78.Text = "SELECT";
                xpButton78.Enabled = true;
                grupuri_geof.Enabled = true;
                MessageBox.Show("Grupul de zone a fost sters");

            }
        }
        /// <summary>
        /// Builds a closed route through all def_progs points and opens it as an HTML page; columns
        /// 3 and 4 of each row hold the coordinates and column 0 its label.
        /// </summary>
        private void xpButton81_Click(object sender, EventArgs e)
        {
            if (def_progs.Items.Count < 1) { MessageBox.Show("Nu aveti nici un punct in program"); }
            else
            {
                WebClient Client = new WebClient();
                double[] dis = new double[def_progs.Items.Count];
                string[] drum = new string[def_progs.Items.Count];
                int ci = -1;
                string semn = "";
                double lungimea = 0;
                bool lisis = true;
                // 40000000 serves as a starting minimum that any smaller distance from dis_2p
                // replaces, both for the nearest step and for the best tour.
                double curent = 40000000;
                double cdt = 40000000;
                int ih = -1;
                int useni = -1;
                double dii = 40000000;

                // A nearest-neighbour tour is tried from every start point a1. Checked flags of
                // def_progs mark visited points, so they are reset at the start of each try and
                // all left checked afterwards.
                for (int a1 = 0; a1 < def_progs.Items.Count; a1++)
                {
                    for (int a2 = 0; a2 < def_progs.Items.Count; a2++)
                    {
                        def_progs.Items[a2].Checked = false;
                    }
                    def_progs.Items[a1].Checked = true;


                    ci = a1;
                    semn = a1.ToString();
                    lungimea = 0;
                    lisis = true;
                    curent = 40000000;
                    ih = -1;
                    dii = 40000000;

                    // Each pass picks the unvisited point closest to the current point ci, appends
                    // its index to semn and adds its distance; the loop ends on the first pass
                    // that finds no unchecked row.
                    while (lisis)
                    {

                        lisis = false;
                        curent = 40000000;
                        for (int a2 = 0; a2 < def_progs.Items.Count; a2++)
                        {
                            if (def_progs.Items[a2].Checked == false)
                            {
                                lisis = true;
                                dii = dis_2p(double.Parse(def_progs.Items[ci].SubItems[3].Text), double.Parse(def_progs.Items[ci].SubItems[4].Text), double.Parse(def_progs.Items[a2].SubItems[3].Text), double.Parse(def_progs.Items[a2].SubItems[4].Text));
                                if (curent > dii)
                                {
                                    ih = a2;
                                    curent = dii;
                                }
                            }

                        }
                        if (lisis == true)
                        {
                            semn = semn + "," + ih.ToString();
                            lungimea = lungimea + curent;
                            ci = ih;
                            def_progs.Items[ih].Checked = true;
                        }
                    }
                    // The tour length includes the leg back to the start and is rounded to a whole
                    // number; drum ends with a1 again. Example: starting at 0, with 2 nearest and
                    // then 1, drum is "0,2,1,0".
                    dis[a1] = lungimea + dis_2p(double.Parse(def_progs.Items[ci].SubItems[3].Text), double.Parse(def_progs.Items[ci].SubItems[4].Text), double.Parse(def_progs.Items[a1].SubItems[3].Text), double.Parse(def_progs.Items[a1].SubItems[4].Text));
                    dis[a1] = Math.Round(dis[a1]);
                    drum[a1] = semn + "," + a1.ToString();
                    // The strict comparison keeps the earliest start on ties; useni ends as the
                    // start index of the shortest tour.
                    if (cdt > dis[a1])
                    {
                        useni = a1;
                        cdt = dis[a1];
                    }
                }

                // The template is downloaded from server only when temp/circs.txt is missing;
                // later runs reuse the stored copy.
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "circs.txt") == false)
                {
                    Client.DownloadFile("http://" + server + "/gps/many_routes.html", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "circs.txt");
                    Client.Dispose();
                }
                // The RichTextBox container acts as a plain-text buffer to load the template and
                // save the finished page.
                container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "circs.txt", RichTextBoxStreamType.PlainText);
                string sd1 = container.Text;
                string[] s1 = drum[useni].Split(',');
                string s2 = "";
                string s3 = "";
                string s4 = "";
                // One leg per consecutive pair in the chosen tour: a requestDirections call from
                // point s0-1 to point s0 labelled with the start point's name, plus one option and
                // one table row.
                for (int s0 = 1; s0 < s1.Length; s0++)
                {

                    // Coordinates are parsed with the current culture, divided by 3600 and written
                    // with the invariant culture, so the script always gets '.' as the decimal
                    // separator.
                    s2 = s2 + "\r\n\trequestDirections(new google.maps.LatLng(" + (double.Parse(def_progs.Items[int.Parse(s1[s0 - 1])].SubItems[3].Text) / 3600.0).ToString(CultureInfo.InvariantCulture) + "," + (double.Parse(def_progs.Items[int.Parse(s1[s0 - 1])].SubItems[4].Text) / 3600.0).ToString(CultureInfo.InvariantCulture) + "),new google.maps.LatLng(" + (double.Parse(def_progs.Items[int.Parse(s1[s0])].SubItems[3].Text) / 3600.0).ToString(CultureInfo.InvariantCulture) + "," + (double.Parse(def_progs.Items[int.Parse(s1[s0])].SubItems[4].Text) / 3600.0).ToString(CultureInfo.InvariantCulture) + "),'" + def_progs.Items[int.Parse(s1[s0 - 1])].SubItems[0].Text + "');";
                    // True when s0 is a multiple of 5, so after legs 5, 10 and so on the current
                    // script function ends with a 4000 ms setTimeout to nextPoints1, nextPoints2
                    // and so on. Example: with 7 legs, legs 1 to 5 sit in the first function and
                    // legs 6 and 7 in nextPoints1.
                    if ((s0 - 1) / 5 != s0 / 5)
                    {
                        s2 = s2 + "\r\n\tsetTimeout(nextPoints" + (s0 / 5).ToString() + ",4000);\r\n}\r\nfunction nextPoints" + (s0 / 5).ToString() + "()\r\n{";
                    }
                    s3 = s3 + "<option value='" + (double.Parse(def_progs.Items[int.Parse(s1[s0 - 1])].SubItems[3].Text) / 3600.0).ToString(CultureInfo.InvariantCulture) + "," + (double.Parse(def_progs.Items[int.Parse(s1[s0 - 1])].SubItems[4].Text) / 3600.0).ToString(CultureInfo.InvariantCulture) + "'>" + def_progs.Items[int.Parse(s1[s0 - 1])].SubItems[0].Text + "</option>";
                    // Distance and duration cells start at 0 and carry ids made from the start
                    // point's label and that label plus "~durata".
                    s4 = s4 + "<tr><td>" + def_progs.Items[int.Parse(s1[s0 - 1])].SubItems[0].Text + "</td><td>" + def_progs.Items[int.Parse(s1[s0])].SubItems[0].Text + "</td><td id='" + def_progs.Items[int.Parse(s1[s0 - 1])].SubItems[0].Text + "' align='right'>0</td><td id='" + def_progs.Items[int.Parse(s1[s0 - 1])].SubItems[0].Text + "~durata' align='right'>0</td></tr>";


                }
                // Split always returns at least one element, so the closing alert and brace are
                // always appended, ending the last function opened.
                if (s1.Length > 0)
                {
                    s2 = s2 + "\r\n\talert('Traseul a fost generat!');\r\n}";
                }
                // Marker //..aa.. becomes the distance table with its TOTAL row, //..bb.. the
                // option list and //<<>> the direction calls; the duration header is passed
                // through setpagelang with index_limbaj.
                container.Text = sd1.Replace("//..aa..", "<table id='distable' border='1'><tr><th>Plecare</th><th>Sosire</th><th>Distanta</th><th>" + setpagelang("Durata", index_limbaj) + "</th><tr>" + s4 + "<tr><td colspan='2'>TOTAL</td><td id='total' align='right'>0</td><td id='totald' align='right'>0</td></table>").Replace("//..bb..", s3).Replace("//<<>>", s2);
                container.SaveFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "many_routes.html", RichTextBoxStreamType.PlainText);



                // temp/many_routes.html is overwritten on every run and opened non-modally in
                // help2.
                help2 h = new help2(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "many_routes.html");
                h.Show();
            }


        }
        /// <summary>
        /// Turns the group selected in def_cbx_points into a program file and moves its name from
        /// the point lists to the program lists.
        /// </summary>
        private void xpButton82_Click(object sender, EventArgs e)
        {

            // An enabled def_cbx_points means no group was locked in with SELECT.
            if (def_cbx_points.Enabled) { MessageBox.Show("Nu ati ales nici un grup pentru a fi transformat in program (cu butonul SELECT)"); }
            else
            {

                // Stops before writing anything when a program of the same name exists, so no
                // program file is overwritten here.
                for (int k = 0; k < def_cbx_progs.Items.Count; k++)
                    if (def_cbx_points.Text == def_cbx_progs.Items[k].ToString())
                    {
                        MessageBox.Show("Exista deja un program cu acest nume. Redenumiti grupul sau programul");
                        return;
                    }

                double[] yuo = null;
                using (StreamWriter sw11 = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe" + Path.DirectorySeparatorChar + def_cbx_points.Text + ".txt"))
                {
                    for (int k = 0; k < def_points.Items.Count; k++)
                    {
                        // latlon_from_xy converts columns 3 and 4 using column 1; results are
                        // rounded to two decimals and written with the current culture, while
                        // columns 5 to 8 are copied unchanged.
                        yuo = latlon_from_xy(double.Parse(def_points.Items[k].SubItems[3].Text), double.Parse(def_points.Items[k].SubItems[4].Text), def_points.Items[k].SubItems[1].Text);
                        sw11.WriteLine(def_points.Items[k].SubItems[0].Text + "\t" + def_points.Items[k].SubItems[1].Text + "\t" + def_points.Items[k].SubItems[2].Text + "\t" + Math.Round(yuo[0], 2).ToString() + "\t" + Math.Round(yuo[1], 2).ToString() + "\t" + def_points.Items[k].SubItems[5].Text + "\t" + def_points.Items[k].SubItems[6].Text + "\t" + def_points.Items[k].SubItems[7].Text + "\t" + def_points.Items[k].SubItems[8].Text);
                        sw11.Flush();
                    }
                }
                // Only after the program file is written is the name added to the program lists,
                // removed from the point lists, points/<name>.txt deleted and def_points cleared.
                def_cbx_progs.Items.Add(def_cbx_points.Text);
                progs_group.Items.Add(def_cbx_points.Text);
                for (int k = 0; k < def_cbx_points.Items.Count; k++)
                    if (def_cbx_points.Items[k].ToString() == def_cbx_points.Text)
                    {
                        if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + def_cbx_points.Text + ".txt") == true)
                        {
                            File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + def_cbx_points.Text + ".txt");

                        }

                        def_cbx_points.Items.RemoveAt(k);
                        def_points.Items.Clear();
                    }
                for (int k = 0; k < points_group.Items.Count; k++)
                    if (points_group.Items[k].ToString() == def_cbx_points.Text)
                        points_group.Items.RemoveAt(k);

                // Resets the point group controls to their unlocked SELECT state for the next
                // group.
                def_cbx_points.Text = "";
                xpButton43.Text = "SELECT";
                xpButton43.Enabled = true;
                def_cbx_points.Enabled = true;

                MessageBox.Show("Grupul a fost transformat in program");
            }

        }



    }
}
