/*
 * Builds map pages and fills address columns for a list of recorded events, and filters a vehicle
 * list by group and subgroup. Double-clicking a listev_me row writes temp/pozme.html with a marker
 * for that row and markers for positions logged within 30 seconds of it, then opens the page in a
 * Form_ie window. myMethodMe runs on a worker thread started by xpButton37_Click, goes day by day
 * from pozmefrom to pozmeto, and writes each missing pozitii_me.txt from that day's raport_me.txt
 * with address columns added. It reports progress through controlInvoker and UpdateUI. The
 * grup_tc, subgrup_tc and cartcceck handlers rebuild and check carlist_tc from the group and
 * subgroup membership list views.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using Joaqs.UI;
using mshtml;

namespace SELNODEX
{
    public partial class alte_rapoarte : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shows the selected event on a map, together with the vehicle's logged positions near
        /// that moment.
        /// </summary>
        private void listev_me_DoubleClick(object sender, EventArgs e)
        {
            // Counts the extra markers, so each one gets its own JavaScript variable name:
            // marker0, marker1 and so on.
            int j = 0;
            // The selected row's date is parsed only after the Count check, so nothing happens
            // when no row is selected.
            if (listev_me.SelectedItems.Count > 0)
            {
            // Column 1 holds the event time as a MySQL-style string. t is the centre of the ±30 s
            // window, and g is its first ten characters, the date part that is put in front of
            // each logged time of day.
            DateTime t = parinte.StringMySQLToDateTime(listev_me.SelectedItems[0].SubItems[1].Text);
            string g = listev_me.SelectedItems[0].SubItems[1].Text.Substring(0, 10);

                // Fills the address column only when it is shorter than two characters. The lookup
                // uses column 7 as north and column 8 as east, and the result is written back to
                // the row, so a later double-click reuses it.
                if (listev_me.SelectedItems[0].SubItems[3].Text.Length < 2)
                    {
                        string[] ad = parinte.getadresa(parinte.gmstoseconds(listev_me.SelectedItems[0].SubItems[7].Text), "N", parinte.gmstoseconds(listev_me.SelectedItems[0].SubItems[8].Text), "E");
                        // A part that is empty drops its label, but its newline stays, and Trim
                        // removes only leading and trailing ones. For example, {"A","","C"} gives
                        // "Zona: A\n\nStrada: C".
                        listev_me.SelectedItems[0].SubItems[3].Text = ((ad[0].Length > 0 ? "Zona: " + ad[0] : "") + "\n" + (ad[1].Length > 0 ? "PDI: " + ad[1] : "") + "\n" + (ad[2].Length > 0 ? "Strada: " + ad[2] : "")).Trim('\n');
                    }
                    // Overwrites the same temp file on each double-click. File.CreateText throws
                    // if the temp folder does not exist.
                    using (StreamWriter taicadresa = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozme.html"))
                    {
                    // Coordinates are gmstoseconds values divided by 3600, which gives degrees.
                    // They are formatted with the invariant culture so the decimal separator is
                    // always a dot, as JavaScript needs. The three icons defined here are used
                    // only by the nearby-position markers.
                    taicadresa.Write("<!DOCTYPE html><html><head><meta name=\"viewport\" content=\"initial-scale=1.0, user-scalable=no\"/><meta http-equiv=\"content-type\" content=\"text/html;\r\n charset=UTF-8\"/><title>" + listev_me.SelectedItems[0].SubItems[0].Text + " " + setpagelang("la momentul",index_limbaj) + " " + listev_me.SelectedItems[0].SubItems[1].Text + "</title><link href=\"http://code.google.com/apis/maps/documentation/javascript/examples/default.css\" rel=\"stylesheet\" type=\"text/css\" /><script type=\"text/javascript\" src=\"https://maps.googleapis.com/maps/api/js?" + (parinte.cheie.Length > 0 ? "key=" + parinte.cheie + "&" : "") + "v=3.9&sensor=false\"></script><script type=\"text/javascript\">function initialize() {var gPurpleIcon = new google.maps.MarkerImage( \"http://labs.google.com/ridefinder/images/mm_20_purple.png\");\r\nvar gGreenIcon = new google.maps.MarkerImage( \"http://labs.google.com/ridefinder/images/mm_20_green.png\");\r\nvar gYellowIcon = new google.maps.MarkerImage( \"http://labs.google.com/ridefinder/images/mm_20_yellow.png\");\r\n var myLatlng = new google.maps.LatLng(" + (parinte.gmstoseconds(listev_me.SelectedItems[0].SubItems[7].Text) / 3600d).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + (parinte.gmstoseconds(listev_me.SelectedItems[0].SubItems[8].Text) / 3600d).ToString(System.Globalization.CultureInfo.InvariantCulture) + ");\r\nvar myOptions = {zoom: 16, center: myLatlng, mapTypeId: google.maps.MapTypeId.ROADMAP};\r\n var map = new google.maps.Map(document.getElementById(\"map_canvas\"), myOptions);\r\nvar latlngbounds = new google.maps.LatLngBounds( );\r\nvar marker = new google.maps.Marker({position: myLatlng, map: map, title:\"" + listev_me.SelectedItems[0].SubItems[0].Text + "\"});\r\ngoogle.maps.event.addListener(marker, 'click', function() {var message=\"<B>" + listev_me.SelectedItems[0].SubItems[0].Text + "</B><br>" + listev_me.SelectedItems[0].SubItems[1].Text + "<br>" + listev_me.SelectedItems[0].SubItems[2].Text + "<br>" + listev_me.SelectedItems[0].SubItems[3].Text.Replace("\n", "<br>") + "\";\r\nvar infowindow = new google.maps.InfoWindow({ content: message, size: new google.maps.Size(50,50)});\r\n infowindow.open(map,marker);\r\n});\r\n");
                    taicadresa.Flush();
                    // The position file is date/Y/M/D/<plate, lower case, no hyphens>.txt. Month
                    // and day come from int.ToString and are not zero-padded, so month 3 gives
                    // folder "3".
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + t.Year.ToString() + Path.DirectorySeparatorChar + t.Month.ToString() + Path.DirectorySeparatorChar + t.Day.ToString() + Path.DirectorySeparatorChar + listev_me.SelectedItems[0].SubItems[0].Text.Replace("-", "").ToLower() + ".txt"))
                    {
                        // This reader is not in a using block; it is closed explicitly after the
                        // loop.
                        StreamReader taicar = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + t.Year.ToString() + Path.DirectorySeparatorChar + t.Month.ToString() + Path.DirectorySeparatorChar + t.Day.ToString() + Path.DirectorySeparatorChar + listev_me.SelectedItems[0].SubItems[0].Text.Replace("-", "").ToLower() + ".txt");
                        string h; string[] p;
                        while ((h = taicar.ReadLine()) != null)
                        {
                            string k = h;
                            p = k.Split('\t');
                            // Each line is tab-separated, with p[1] as time of day, p[2] and p[3]
                            // as coordinates and p[4] as speed. The window is inclusive: with t at
                            // 12:00:00, lines from 11:59:30 to 12:00:30 are kept.
                            if (parinte.StringMySQLToDateTime(g + " " + p[1]) >= t.AddSeconds(-30) && parinte.StringMySQLToDateTime(g + " " + p[1]) <= t.AddSeconds(30))
                            {
                                // Icon rule: a speed of "0" gives green, above 15 gives purple,
                                // anything else gives yellow. The popup multiplies the speed by
                                // 3.6, so p[4] = "20" shows 72 Km/h with a purple icon.
                                // double.Parse uses the current culture. Only these markers extend
                                // latlngbounds; the main marker does not.
                                taicadresa.Write("myLatlng= new google.maps.LatLng(" + (parinte.ll_s(p[2]) / 3600d).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + (parinte.ll_s(p[3]) / 3600d).ToString(System.Globalization.CultureInfo.InvariantCulture) + ");\r\nlatlngbounds.extend(myLatlng);\r\nvar marker" + j + " = new google.maps.Marker({position: myLatlng, icon: " + (p[4] == "0" ? "gGreenIcon" : double.Parse(p[4]) > 15 ? "gPurpleIcon" : "gYellowIcon") + ", map: map, title:\"" + g + " " + p[1] + "\"});\r\ngoogle.maps.event.addListener(marker" + j + ", 'click', function() {var message=\"<B>" + listev_me.SelectedItems[0].SubItems[0].Text + "</B><br>" + g + " " + p[1] + "<br>v=" + (double.Parse(p[4]) * 3.6) + "Km/h\";\r\nvar infowindow = new google.maps.InfoWindow({ content: message, size: new google.maps.Size(50,50)});\r\n infowindow.open(map,marker" + j + ");\r\n});\r\n");
                                taicadresa.Flush();
                                j++;
                            }
                        }
                        taicar.Close();
                    }
                    // Closes initialize() and the page. The body's onload runs initialize(), and
                    // fitBounds zooms to the nearby markers.
                    taicadresa.Write("map.fitBounds(latlngbounds);}</script></head><body onload=\"initialize()\"> <div id=\"map_canvas\" style=\"height: 100%;\"></div></body></html>");
                    taicadresa.Flush();
                    taicadresa.Close();
                    }
                    // Opens the generated file in Form_ie and hides the window's input controls,
                    // which this view does not use.
                    Form_ie vedepozitii = new Form_ie(parinte, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozme.html");
                    vedepozitii.button1.Visible = false;
                    vedepozitii.xpButton1.Visible = false;
                    vedepozitii.inputTextBox1.Visible = false;
                    vedepozitii.inputTextBox2.Visible = false;
                    vedepozitii.nms.Visible = false;
                    vedepozitii.Show();
                
            }
        }

        /// <summary>
        /// Runs on the worker thread from xpButton37_Click, so it touches the form's controls
        /// through Invoke or controlInvoker.
        /// </summary>
        public void myMethodMe()
        {
            // Today's midnight is built from a string and parsed, so the end date must be before
            // today, which makes yesterday the latest allowed day.
            if (this.pozmeto.Value < DateTime.Parse(DateTime.Today.Year.ToString() + "-" + DateTime.Today.Month.ToString() + "-" + DateTime.Today.Day.ToString() + " 00:00:00"))
            {
                // Sets inter_me to midnight of the start day. It goes through Invoke because the
                // control belongs to the UI thread.
                this.Invoke((MethodInvoker)delegate { this.inter_me.Value = DateTime.Parse(this.pozmefrom.Value.Year.ToString() + "-" + this.pozmefrom.Value.Month.ToString() + "-" + this.pozmefrom.Value.Day.ToString() + " 00:00:00"); });
                // Compares only the calendar dates of inter_me and pozmeto. Within this method
                // inter_me is assigned only before the loop.
                while (DateTime.Parse(parinte.DateToStringMySQL(this.inter_me.Value) + " 00:00:00") <= DateTime.Parse(this.pozmeto.Value.Year.ToString() + "-" + this.pozmeto.Value.Month.ToString() + "-" + this.pozmeto.Value.Day.ToString() + " 00:00:00"))
                {
                this.Invoke((MethodInvoker)delegate
                {
                // Rebuilds me_cars from carlist_me whenever it has fewer rows. Each row gets the
                // vehicle name and an empty column for its line count.
                if (this.me_cars.Items.Count < this.carlist_me.Items.Count)
                {
                    this.me_cars.Items.Clear();
                    for (int i = 0; i < this.carlist_me.Items.Count; i++)
                    {
                        this.me_cars.Items.Add(new ListViewItem(new string[] { this.carlist_me.Items[i].SubItems[0].Text, "" }));
                    }
                }
                });
                // A day that already has pozitii_me.txt is skipped, so a rerun continues with the
                // days not yet processed.
                if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + this.inter_me.Value.Year.ToString() + Path.DirectorySeparatorChar + this.inter_me.Value.Month.ToString() + Path.DirectorySeparatorChar + this.inter_me.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_me.txt"))
                {
                    // A missing raport_me.txt ends the whole run, not just this day, so later days
                    // in the range are not processed.
                    if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + this.inter_me.Value.Year.ToString() + Path.DirectorySeparatorChar + this.inter_me.Value.Month.ToString() + Path.DirectorySeparatorChar + this.inter_me.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_me.txt"))
                    {
                        MessageBox.Show("Nu aveti backup-ul facut pentru:" + this.parinte.DateToStringMySQL(this.inter_me.Value));
                        return;
                    }
                    else
                    {
                        // On any error the partly written output is deleted before rethrowing, so
                        // the day is not skipped on the next run.
                        try
                        {
                        using (StreamWriter q = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + this.inter_me.Value.Year.ToString() + Path.DirectorySeparatorChar + this.inter_me.Value.Month.ToString() + Path.DirectorySeparatorChar + this.inter_me.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_me.txt"))
                        {
                            // s is the vehicle currently being read and j is the index of the
                            // current line within that vehicle's run. w and e hold the key and
                            // time of the last line that reached the address branch. e starts at a
                            // fixed early time, so the first line is never within 5 s of it.
                            string s = "";
                            int j = 0;
                            StreamReader o = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + this.inter_me.Value.Year.ToString() + Path.DirectorySeparatorChar + this.inter_me.Value.Month.ToString() + Path.DirectorySeparatorChar + this.inter_me.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_me.txt");
                            string l;
                            string[] m;
                            string w = "";
                            string e = "2004-01-01 01:01:01";
                            while ((l = o.ReadLine()) != null)
                            {
                                string r = l;
                                m = r.Split('\t');
                                // Only lines with exactly ten tab fields are copied; any other
                                // line is left out of the output.
                                if (m.Length == 10)
                                {
                                    // When the vehicle changes, progress restarts at 0 and the
                                    // previous vehicle's final j goes to its me_cars row. j is
                                    // zero-based, so three lines report 2. A vehicle that appears
                                    // again later starts a new count.
                                    if (m[1] != s)
                                    {
                                        this.controlInvoker.Invoke(new MethodCallInvoker(this.UpdateUI), new object[] { "14", m[1] + "=0" });
                                        if (s.Length > 0)
                                        {
                                            for (int i = 0; i < this.me_cars.Items.Count; i++)
                                            {
                                                // me_cars names are lower-cased and stripped of
                                                // hyphens before comparison, so a match needs m[1]
                                                // to be in that form.
                                                if (s == this.me_cars.Items[i].SubItems[0].Text.Replace("-", "").ToLower())
                                                {
                                                    this.controlInvoker.Invoke(new MethodCallInvoker(this.UpdateUI), new object[] { "41", i.ToString() + "\t" + j.ToString() });
                                                    break;
                                                }
                                            }
                                        }
                                        j = 0;
                                        s = m[1];
                                    }
                                    else
                                    {
                                        j++;
                                        this.controlInvoker.Invoke(new MethodCallInvoker(this.UpdateUI), new object[] { "14", m[1] + "=" + j.ToString() });
                                    }
                                    // Lines with m[6] "1" and either m[4] above 10 or m[9] "0" get
                                    // three empty columns, with no lookup. They also leave e and w
                                    // unchanged. int.Parse throws on a non-integer m[4], which
                                    // deletes the output.
                                    if ((m[6] == "1") && ((int.Parse(m[4]) > 10) || (m[9] == "0")))
                                    {
                                        q.WriteLine(l + "\t\t\t");
                                    }
                                    else
                                    {
                                        // Skips the lookup when this line is at most 5 s after the
                                        // last one checked here and has the same m[4];m[5];m[6]
                                        // key. For example, with the same key, a line at 10:00:04
                                        // after 10:00:00 is skipped, while one at 10:00:06 is
                                        // looked up.
                                        if ((parinte.StringMySQLToDateTime(m[0] + " " + m[2]).Subtract(parinte.StringMySQLToDateTime(e)).TotalSeconds <= 5) && ((m[4] + ";" + m[5] + ";" + m[6]) == w))
                                        {
                                            q.WriteLine(l + "\t\t\t");
                                        }
                                        else
                                        {
                                            // Adds three columns, like the skipped lines do: the
                                            // Urban or Extraurban tag (from t[3]) joined to t[0],
                                            // then t[1] and t[2].
                                            string[] t = parinte.getadresa(parinte.gmstoseconds(m[7]), "N", parinte.gmstoseconds(m[8]), "E");
                                            q.WriteLine(l + "\t" + (t[3] == "1" ? "(Urban)" : "(Extraurban)") + t[0] + "\t" + t[1] + "\t" + t[2]);
                                        }
                                        // Updated after both skipped and looked-up lines, so a
                                        // chain of same-key lines each within 5 s of the one
                                        // before is all skipped.
                                        e = m[0] + " " + m[2];
                                        w = m[4] + ";" + m[5] + ";" + m[6];
                                    }
                                    q.Flush();
                                }
                            }
                            o.Close();

                            // Reports the last vehicle's count, because the change branch reports
                            // only the vehicle that came before. If no line had ten fields, s is
                            // still empty.
                            for (int i = 0; i < this.me_cars.Items.Count; i++)
                            {
                                if (s == this.me_cars.Items[i].SubItems[0].Text.Replace("-", "").ToLower())
                                {
                                    this.controlInvoker.Invoke(new MethodCallInvoker(this.UpdateUI), new object[] { "41", i.ToString() + "\t" + j.ToString() });
                                    break;
                                }
                            }

                            q.Close();
                        }
                        }
                        catch
                        {
                            File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + this.inter_me.Value.Year.ToString() + Path.DirectorySeparatorChar + this.inter_me.Value.Month.ToString() + Path.DirectorySeparatorChar + this.inter_me.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_me.txt");
                            throw;
                        }
                    }
                }
                // Sent after every day, including skipped days, when the day's output was written
                // or already there.
                this.controlInvoker.Invoke(new MethodCallInvoker(this.UpdateUI), new object[] { "12", "" });
                }
                MessageBox.Show("Adresele senzorilor au fost gasite");
            }
            else
            {
                MessageBox.Show("Data finala poate fi cel mai tarziu ziua de ieri");
            }
        }

        /// <summary>
        /// Ignores the click while an earlier run is still alive, so only one run works on the
        /// files at a time. A new Thread is a foreground thread, so it keeps the process alive
        /// until it finishes.
        /// </summary>
        private void xpButton37_Click(object sender, EventArgs e)
        {
            if (this.myThreadMe != null && this.myThreadMe.IsAlive)
                return;
            this.myThreadMe = new Thread(new ThreadStart(this.myMethodMe));
            this.myThreadMe.Start();
        }

        /// <summary>
        /// Maps every listev_me row whose vehicle (column 0) and type (column 9) match the selected
        /// sint_ev row. Nothing happens when that row's column 2 is "0".
        /// </summary>
        private void sint_ev_DoubleClick(object sender, EventArgs e)
        {
            int j = 0;
            if (sint_ev.SelectedItems.Count > 0 && sint_ev.SelectedItems[0].SubItems[2].Text != "0")
            {
                using (StreamWriter taicadresa = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozmet.html"))
                {
                // The fixed starting centre only gives the map an initial view; fitBounds at the
                // end replaces it. No icons are defined, so the markers use the default style.
                taicadresa.Write("<!DOCTYPE html><html><head><meta name=\"viewport\" content=\"initial-scale=1.0, user-scalable=no\"/><meta http-equiv=\"content-type\" content=\"text/html; charset=UTF-8\"/><title>" + sint_ev.SelectedItems[0].SubItems[0].Text + " tip " + sint_ev.SelectedItems[0].SubItems[1].Text + "</title><link href=\"http://code.google.com/apis/maps/documentation/javascript/examples/default.css\" rel=\"stylesheet\" type=\"text/css\" /><script type=\"text/javascript\" src=\"https://maps.googleapis.com/maps/api/js?" + (parinte.cheie.Length > 0 ? "key=" + parinte.cheie + "&" : "") + "v=3.9&sensor=false\"></script><script type=\"text/javascript\">function initialize() {var myLatlng = new google.maps.LatLng(46.000,27.000);var myOptions = {zoom: 14, center: myLatlng, mapTypeId: google.maps.MapTypeId.ROADMAP}; var map = new google.maps.Map(document.getElementById(\"map_canvas\"), myOptions);var latlngbounds = new google.maps.LatLngBounds( );");
                taicadresa.Flush();
                for (int i = 0; i < listev_me.Items.Count; i++)
                {
                    if (listev_me.Items[i].SubItems[0].Text == sint_ev.SelectedItems[0].SubItems[0].Text && listev_me.Items[i].SubItems[9].Text == sint_ev.SelectedItems[0].SubItems[1].Text)
                    {
                        // Uses each row's address column as it stands. Unlike the listev_me
                        // double-click, missing addresses are not looked up here.
                        taicadresa.Write("myLatlng= new google.maps.LatLng(" + (parinte.gmstoseconds(listev_me.Items[i].SubItems[7].Text) / 3600d).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + (parinte.gmstoseconds(listev_me.Items[i].SubItems[8].Text) / 3600d).ToString(System.Globalization.CultureInfo.InvariantCulture) + ");latlngbounds.extend(myLatlng);var marker" + j + " = new google.maps.Marker({position: myLatlng, map: map, title:\"" + listev_me.Items[i].SubItems[1].Text + "\"});google.maps.event.addListener(marker" + j + ", 'click', function() {var message=\"<B>" + listev_me.Items[i].SubItems[0].Text + "</B><br>" + listev_me.Items[i].SubItems[1].Text + "<br>" + listev_me.Items[i].SubItems[2].Text + "<br>" + listev_me.Items[i].SubItems[3].Text.Replace("\n", "<br>") + "\";var infowindow = new google.maps.InfoWindow({ content: message, size: new google.maps.Size(50,50)}); infowindow.open(map,marker" + j + ");});");
                        taicadresa.Flush();
                        j++;
                    }
                }
                taicadresa.Write("map.fitBounds(latlngbounds);}</script></head><body onload=\"initialize()\"> <div id=\"map_canvas\" style=\"height: 100%;\"></div></body></html>");
                taicadresa.Flush();
                taicadresa.Close();
                }
                // Writes to pozmet.html rather than pozme.html, so both views can be open at once.
                Form_ie vedepozitii = new Form_ie(parinte, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozmet.html");
                vedepozitii.button1.Visible = false;
                vedepozitii.xpButton1.Visible = false;
                vedepozitii.inputTextBox1.Visible = false;
                vedepozitii.inputTextBox2.Visible = false;
                vedepozitii.nms.Visible = false;
                vedepozitii.Show();
            }
        }

        /// <summary>
        /// "Toate" here stands for all groups and gets only a "Toate" subgroup entry.
        /// </summary>
        private void grup_tc_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (grup_tc.Text.Length > 0)
                if (grup_tc.Text == "Toate")
                {
                    subgrup_tc.Items.Clear();
                    subgrup_tc.Items.Add("Toate");
                    subgrup_tc.Text = "Toate";
                }
                else
                {
                    subgrup_tc.Items.Clear();
                    for (int k = 0; k < grupuri_subgrupuri.Items.Count; k++)
                    {
                        // ggdd is indexed in step with grup_tc's items, and its first ';' field is
                        // the group id matched against column 0. Each linked subgroup id is then
                        // turned into a name through lst_subgrupuri.
                        if (grupuri_subgrupuri.Items[k].SubItems[0].Text == ggdd[grup_tc.SelectedIndex].Split(';')[0])
                        {
                            for (int l = 0; l < lst_subgrupuri.Items.Count; l++)
                                if (grupuri_subgrupuri.Items[k].SubItems[1].Text == lst_subgrupuri.Items[l].SubItems[0].Text)
                                {
                                    subgrup_tc.Items.Add(lst_subgrupuri.Items[l].SubItems[1].Text);
                                }
                        }
                    }
                    // "Toate" is added last and selected, so this refresh always ends with all
                    // subgroups chosen.
                    subgrup_tc.Items.Add("Toate");
                    subgrup_tc.Text = "Toate";
                }
        }

        /// <summary>
        /// Fills carlist_tc with each vehicle's name and its lower-case, hyphen-free form, for all
        /// vehicles, all of a group, or one subgroup.
        /// </summary>
        private void subgrup_tc_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (subgrup_tc.Text.Length > 0)
            {
                if (subgrup_tc.Text == "Toate")
                {
                    if (grup_tc.Text == "Toate")
                    {
                        carlist_tc.Items.Clear();
                        for (int l = 0; l < lst_masini.Items.Count; l++)
                        {
                            carlist_tc.Items.Add(new ListViewItem(new string[] { lst_masini.Items[l].SubItems[0].Text, lst_masini.Items[l].SubItems[0].Text.Replace("-", "").ToLower() }));
                        }
                    }
                    else
                    {
                        // h gathers the group's vehicles without duplicates. Each candidate is
                        // looked for between tabs, so with "AB1\tCD2", a second "CD2" finds
                        // "\tCD2\t" and is skipped.
                        string h = "";
                        carlist_tc.Items.Clear();
                        for (int k = 0; k < grupuri_subgrupuri.Items.Count; k++)
                        {
                            if (grupuri_subgrupuri.Items[k].SubItems[0].Text == ggdd[grup_tc.SelectedIndex].Split(';')[0])
                            {
                                for (int l = 0; l < subgrupuri_masini.Items.Count; l++)
                                    if (subgrupuri_masini.Items[l].SubItems[0].Text == grupuri_subgrupuri.Items[k].SubItems[1].Text)
                                        h += (("\t" + h + "\t").IndexOf("\t" + subgrupuri_masini.Items[l].SubItems[1].Text + "\t") < 0 ? ((h.Length > 0 ? "\t" : "") + subgrupuri_masini.Items[l].SubItems[1].Text) : "");
                            }
                        }
                        // If the group has no vehicles, h is empty, and Split gives one empty
                        // string, so a single blank row is added.
                        string[] pp = h.Split('\t');
                        for (int l = 0; l < pp.Length; l++)
                            carlist_tc.Items.Add(new ListViewItem(new string[] { pp[l], pp[l].Replace("-", "").ToLower() }));
                    }
                }
                else
                {
                    // For one named subgroup, the subgroup must belong to the selected group and
                    // match by name. Its vehicles are added without removing duplicates.
                    carlist_tc.Items.Clear();
                    for (int k = 0; k < grupuri_subgrupuri.Items.Count; k++)
                    {
                        if (grupuri_subgrupuri.Items[k].SubItems[0].Text == ggdd[grup_tc.SelectedIndex].Split(';')[0])
                        {
                            for (int l = 0; l < lst_subgrupuri.Items.Count; l++)
                            {
                                if (lst_subgrupuri.Items[l].SubItems[1].Text == subgrup_tc.Text && grupuri_subgrupuri.Items[k].SubItems[1].Text == lst_subgrupuri.Items[l].SubItems[0].Text)
                                {
                                    for (int l1 = 0; l1 < subgrupuri_masini.Items.Count; l1++)
                                        if (lst_subgrupuri.Items[l].SubItems[0].Text == subgrupuri_masini.Items[l1].SubItems[0].Text)
                                        {
                                            carlist_tc.Items.Add(new ListViewItem(new string[] { subgrupuri_masini.Items[l1].SubItems[1].Text, subgrupuri_masini.Items[l1].SubItems[1].Text.Replace("-", "").ToLower() }));
                                        }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks or unchecks every carlist_tc row to match the checkbox.
        /// </summary>
        private void cartcceck_CheckedChanged(object sender, EventArgs e)
        {
            if (cartcceck.Checked)
            {
                for (int k = 0; k < carlist_tc.Items.Count; k++) carlist_tc.Items[k].Checked = true;
            }
            else
            {
                for (int k = 0; k < carlist_tc.Items.Count; k++) carlist_tc.Items[k].Checked = false;
            }
        }
    }
}
