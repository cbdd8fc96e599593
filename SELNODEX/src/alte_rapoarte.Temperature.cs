/*
 * Builds a per-car report of readings from tab-separated day files kept under
 * conflicte/zile/year/month/day/temp in the working directory. A worker thread copies each day's
 * raport_tc.txt into pozitii_tc.txt, adding three address fields to each line from
 * parinte.getadresa, and reports progress through Invoke and controlInvoker. The report button
 * reads each day of the chosen range. It prefers the file with addresses, falls back to the plain
 * one, fills listev_tc with the checked cars' lines inside the range, and shows them as an HTML
 * page in a Form_ie window. Double-clicking a row looks up a missing address and opens a map page
 * for that point. Every part shares one line layout: field 0 is the date, 1 the car, 2 the time, 4
 * and 7 the values shown, 5 and 6 the coordinates, and 8 to 10 the added address fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using Joaqs.UI;

namespace SELNODEX
{
    public partial class alte_rapoarte : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs on the worker thread started by xpButton38_Click, so every control change goes
        /// through Invoke or controlInvoker. For each day in the range it adds street addresses to that day's
        /// raport_tc.txt lines and writes them to pozitii_tc.txt next to it.
        /// </summary>
        public void myMethodTc()
        {
            // Today's date at midnight. The run starts only when the end picker holds a moment
            // before it, which means yesterday or earlier; otherwise only a message is shown.
            DateTime dtt = DateTime.Parse(DateTime.Today.Year.ToString() + "-" + DateTime.Today.Month.ToString() + "-" + DateTime.Today.Day.ToString() + " 00:00:00"); ;
            if (poztcto.Value < dtt)
            {
                // inter_tc is the day cursor for the loop and is set on the UI thread to midnight
                // of the start day. The paths below use its year, month and day without zero
                // padding, so March gives folder 3.
                this.Invoke((MethodInvoker)delegate { inter_tc.Value = DateTime.Parse(poztcfrom.Value.Year.ToString() + "-" + poztcfrom.Value.Month.ToString() + "-" + poztcfrom.Value.Day.ToString() + " 00:00:00"); });
                // Both sides are cut to midnight, so the end day itself is processed whatever time
                // the pickers hold. This method never changes inter_tc after setting it above, so
                // the loop relies on the "15" update at the end of each pass to move on to the
                // next day.
                while (DateTime.Parse(parinte.DateToStringMySQL(inter_tc.Value) + " 00:00:00") <= DateTime.Parse(poztcto.Value.Year.ToString() + "-" + poztcto.Value.Month.ToString() + "-" + poztcto.Value.Day.ToString() + " 00:00:00"))
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                    // tc_cars is rebuilt from the first column of carlist_tc, with an empty second
                    // column, only when it holds fewer rows: with 3 cars listed and 0 rows it gets
                    // 3 rows. Its row indexes are what the "42" updates below refer to.
                    if (tc_cars.Items.Count < carlist_tc.Items.Count)
                    {
                        tc_cars.Items.Clear();
                        int i = 0;
                        while (i < carlist_tc.Items.Count) { tc_cars.Items.Add(new ListViewItem(new string[] { carlist_tc.Items[i].SubItems[0].Text, "" })); i++; }
                    }
                    });
                    // A day that already has pozitii_tc.txt is skipped, so rerunning over the same
                    // range looks up only the days not finished before.
                    if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + inter_tc.Value.Year.ToString() + Path.DirectorySeparatorChar + inter_tc.Value.Month.ToString() + Path.DirectorySeparatorChar + inter_tc.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_tc.txt"))
                    {
                        // Without the source file the whole run stops here: later days are not
                        // processed and the final message is not shown.
                        if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + inter_tc.Value.Year.ToString() + Path.DirectorySeparatorChar + inter_tc.Value.Month.ToString() + Path.DirectorySeparatorChar + inter_tc.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_tc.txt"))
                        {
                            MessageBox.Show("Nu aveti backup-ul facut pentru:" + parinte.DateToStringMySQL(inter_tc.Value));
                            return;
                        }
                        // Written under another name and renamed only once complete, so a day cut
                        // short by a failed lookup or by closing is looked up again on the next run.
                        using (StreamWriter outfile = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + inter_tc.Value.Year.ToString() + Path.DirectorySeparatorChar + inter_tc.Value.Month.ToString() + Path.DirectorySeparatorChar + inter_tc.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_tc.tmp"))
                        {
                            // lastmsisdn holds the field-1 value of the current run of consecutive
                            // lines. counter holds the number of lines in that run after its
                            // first, so three consecutive lines with the same value leave it at 2.
                            string lastmsisdn = ""; int counter = 0;
                            using (StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + inter_tc.Value.Year.ToString() + Path.DirectorySeparatorChar + inter_tc.Value.Month.ToString() + Path.DirectorySeparatorChar + inter_tc.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_tc.txt"))
                            {
                                String input; string[] at;
                                while ((input = sr.ReadLine()) != null)
                                {
                                    at = input.Split('\t');
                                    // Only lines with exactly 8 fields are copied and other lines
                                    // are dropped, so every line written has 11 fields. The three
                                    // added ones are what the report reads as fields 8 to 10.
                                    if (at.Length == 8)
                                    {
                                        // Each line first reports its field-1 value with 0 through
                                        // update "16", and a repeated value then sends the same
                                        // update again with the running counter.
                                        controlInvoker.Invoke(new MethodCallInvoker(this.UpdateUI), new object[] { "16", at[1] + "=0" });
                                        if (at[1] != lastmsisdn)
                                        {
                                            // When field 1 changes, the finished run's count goes
                                            // with update "42" to the tc_cars row whose first
                                            // column, without dashes and in lower case, equals the
                                            // old value. Only the list side is normalised, so a
                                            // field-1 value with dashes or capitals matches no row
                                            // and sends no count. Nothing is sent before the first
                                            // run.
                                            if (lastmsisdn.Length > 0)
                                            {
                                                for (int j = 0; j < tc_cars.Items.Count; j++)
                                                {
                                                    if (lastmsisdn == tc_cars.Items[j].SubItems[0].Text.Replace("-", "").ToLower())
                                                    {
                                                        controlInvoker.Invoke(new MethodCallInvoker(this.UpdateUI), new object[] { "42", j.ToString() + "\t" + counter.ToString() });
                                                        break;
                                                    }
                                                }
                                            }
                                            // The new value starts its run at 0, so the first line
                                            // of a run is not counted.
                                            counter = 0; lastmsisdn = at[1];
                                        }
                                        else
                                        {
                                            counter++;
                                            controlInvoker.Invoke(new MethodCallInvoker(this.UpdateUI), new object[] { "16", at[1] + "=" + counter.ToString() });
                                        }
                                        // One address lookup per line. Fields 5 and 6 are
                                        // converted by gmstoseconds and passed as north latitude
                                        // and east longitude, and the first three strings returned
                                        // are appended as extra tab-separated fields.
                                        String[] st = parinte.getadresa(parinte.gmstoseconds(at[5]), "N", parinte.gmstoseconds(at[6]), "E");
                                        outfile.WriteLine(input + "\t" + st[0] + "\t" + st[1] + "\t" + st[2]);
                                        // Flushing per line keeps what has been looked up on disk
                                        // in the .tmp file if the run stops midway. A later run
                                        // recreates that file from scratch, because
                                        // File.CreateText overwrites it.
                                        outfile.Flush();
                                    }
                                }
                                sr.Close();
                                // The last run has no following change of field 1, so its count is
                                // sent here. If the file had no 8-field lines, lastmsisdn is still
                                // empty and only a row whose first column is empty or all dashes
                                // would match.
                                for (int j = 0; j < tc_cars.Items.Count; j++)
                                {
                                    if (lastmsisdn == tc_cars.Items[j].SubItems[0].Text.Replace("-", "").ToLower())
                                    {
                                        controlInvoker.Invoke(new MethodCallInvoker(this.UpdateUI), new object[] { "42", j.ToString() + "\t" + counter.ToString() });
                                        break;
                                    }
                                }
                            }
                            outfile.Close();
                        }
                        // The move happens only after both streams are closed, and the target name
                        // was checked to be absent before the day was processed.
                        File.Move(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + inter_tc.Value.Year.ToString() + Path.DirectorySeparatorChar + inter_tc.Value.Month.ToString() + Path.DirectorySeparatorChar + inter_tc.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_tc.tmp", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + inter_tc.Value.Year.ToString() + Path.DirectorySeparatorChar + inter_tc.Value.Month.ToString() + Path.DirectorySeparatorChar + inter_tc.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_tc.txt");
                    }
                    // Sent for every day of the range, whether it was processed now or skipped
                    // because its pozitii_tc.txt already existed.
                    controlInvoker.Invoke(new MethodCallInvoker(this.UpdateUI), new object[] { "15", "" });
                }
                // Reached only when every day either already had pozitii_tc.txt or was processed,
                // because a missing raport_tc.txt returns before this.
                MessageBox.Show("Adresele senzorilor au fost gasite");
            }
            else MessageBox.Show("Data finala poate fi cel mai tarziu ziua de ieri");
        }

        private void xpButton38_Click(object sender, EventArgs e)
        {
            // Runs the lookup off the UI thread so the form stays responsive during the address
            // lookups. A second click while a run is still going is ignored.
            if (myThreadTc != null && myThreadTc.IsAlive) return;
            // The thread keeps the default IsBackground of false, so it is a foreground thread and
            // the process does not end while it is still running.
            myThreadTc = new Thread(new ThreadStart(this.myMethodTc));
            myThreadTc.Start();
        }
        private void xpButton39_Click(object sender, EventArgs e)
        {
            // At least one car must be checked, and the from value must not be after the to value,
            // time of day included. Otherwise a message is shown and the list is left as it was.
            if (carlist_tc.CheckedItems.Count < 1) { MessageBox.Show("Nu ati ales nici o masina!"); return; }
            if (dela_tc.Value > panala_tc.Value) { MessageBox.Show("\"From\" must be before \"To\""); return; }

            listev_tc.Items.Clear();
            // The sort manager gets one type per column: columns 2 and 4 sort as numbers and the
            // rest as text. Here it is built with no sort order.
            rap_sortMgr4 = new ListViewSortManager(
                 listev_tc,
                 new Type[] { typeof(ListViewTextSort),
                    typeof(ListViewTextSort),
                    typeof(ListViewDoubleSort),typeof(ListViewTextSort),typeof(ListViewDoubleSort),typeof(ListViewTextSort),typeof(ListViewTextSort)},
                 0, SortOrder.None);
            DateTime dtn = new DateTime();
            // dtn starts at the from value, time included, but the loop compares its midnight with
            // the full to value. From 10:00 on day 1 to 08:00 on day 3 reads days 1, 2 and 3, and
            // the time filter below drops lines outside the exact range.
            dtn = dela_tc.Value;
            string not = "\n";
            string current_car = "";
            int fisiereok = 0;
            double viteza = 0;
            StreamReader sr = null;
            while (DateTime.Parse(parinte.DateToStringMySQL(dtn) + " 00:00:00") <= panala_tc.Value)
            {
                // pozitii_tc.txt is preferred because it carries addresses (fisiereok 1), and
                // raport_tc.txt is the fallback (fisiereok 2) whose rows get "-" as location. A
                // day with neither file adds no rows.
                fisiereok = 0;
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + dtn.Year.ToString() + Path.DirectorySeparatorChar + dtn.Month.ToString() + Path.DirectorySeparatorChar + dtn.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_tc.txt"))
                {
                    sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + dtn.Year.ToString() + Path.DirectorySeparatorChar + dtn.Month.ToString() + Path.DirectorySeparatorChar + dtn.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_tc.txt");
                    fisiereok = 1;
                }
                else
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + dtn.Year.ToString() + Path.DirectorySeparatorChar + dtn.Month.ToString() + Path.DirectorySeparatorChar + dtn.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_tc.txt"))
                    {
                        sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + dtn.Year.ToString() + Path.DirectorySeparatorChar + dtn.Month.ToString() + Path.DirectorySeparatorChar + dtn.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_tc.txt");
                        fisiereok = 2;
                    }
                    else not = not + parinte.DateToStringMySQL(dtn) + "\n";
                if (fisiereok > 0)
                {
                    String input; string[] at;
                    while ((input = sr.ReadLine()) != null)
                    {
                        at = input.Split('\t');
                        // Field 0 is the date and field 2 the time. The line is kept only if that
                        // moment lies inside the chosen range, ends included. A blank or short
                        // line is skipped, as the address lookup skips it.
                        if (at.Length >= 8 && parinte.StringMySQLToDateTime(at[0] + " " + at[2]) >= dela_tc.Value && parinte.StringMySQLToDateTime(at[0] + " " + at[2]) <= panala_tc.Value)
                        {
                            current_car = "";
                            // A line is kept only if field 1 matches a checked car, with dashes
                            // removed and lower case on both sides. The car is then shown with its
                            // text as listed.
                            for (int i = 0; i < carlist_tc.CheckedItems.Count; i++)
                            {
                                if (carlist_tc.CheckedItems[i].SubItems[0].Text.Replace("-", "").ToLower() == at[1].Replace("-", "").ToLower()) { current_car = carlist_tc.CheckedItems[i].SubItems[0].Text; break; }
                            }
                            if (current_car.Length > 0)
                            {
                                viteza = 0;
                                // Below 2000, field 4 is divided by 10. From 2000 up, it is taken
                                // as 2000 minus the value, divided by 10. So 235 gives 23.5 and
                                // 2050 gives -5. This is column 2, which the HTML page shows under
                                // its temperature heading.
                                if (Double.Parse(at[4]) < 2000) { viteza = Double.Parse(at[4]) / 10; }
                                else { viteza = (2000 - Double.Parse(at[4])) / 10; }

                                // Columns are car, moment, the value above, location, field 7,
                                // then fields 5 and 6. The location joins the non-empty parts of
                                // fields 8 to 10 with labels, one per line, and trims newlines at
                                // the ends. A street alone gives only the street line, while a
                                // zone and a street with no PDI keep an empty line between them.
                                // The "-" placed for rows from raport_tc.txt is what the
                                // double-click handler checks before looking the address up.
                                listev_tc.Items.Add(new ListViewItem(new string[] { current_car, at[0] + " " + at[2], viteza.ToString(), fisiereok == 1 ? ((at[8].Length > 0 ? "Zona: " + at[8] : "") + "\n" + (at[9].Length > 0 ? "PDI: " + at[9] : "") + "\n" + (at[10].Length > 0 ? "Strada: " + at[10] : "")).Trim('\n') : "-",at[7], at[5],at[6] }));
                            }
                        }
                    }
                    sr.Close();
                }
                dtn = dtn.AddDays(1);
            }
            rap_sortMgr4 = new ListViewSortManager(
                           listev_tc,
                           new Type[] { typeof(ListViewTextSort),
                    typeof(ListViewTextSort),
                    typeof(ListViewDoubleSort),typeof(ListViewTextSort),typeof(ListViewDoubleSort),typeof(ListViewTextSort),typeof(ListViewTextSort)},
                           1, SortOrder.Ascending);
            rap_sortMgr4 = new ListViewSortManager(
                         listev_tc,
                         new Type[] { typeof(ListViewTextSort),
                    typeof(ListViewTextSort),
                    typeof(ListViewDoubleSort),typeof(ListViewTextSort),typeof(ListViewDoubleSort),typeof(ListViewTextSort),typeof(ListViewTextSort)},
                         0, SortOrder.Ascending);
            // With no rows nothing is written or shown, and no message tells the user.
            if (listev_tc.Items.Count > 0)
            {
                string exc = "";
                // Each report is written to the same temp/raptc.html file, replacing the previous
                // one.
                using (StreamWriter outfile = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raptc.html"))
                {
                    outfile.Write("<html><body><center>" + setpagelang("RAPORT TEMPERATURI", index_limbaj) + "</center><br><center>" + parinte.DateTimeToStringMySQL(dela_tc.Value) + "<-->" + parinte.DateTimeToStringMySQL(panala_tc.Value) + "</center><br><br>");
                    outfile.Flush();
                    for (int i = 0; i < listev_tc.Items.Count; i++)
                    {
                        // A new bold car heading and table start each time column 0 differs from
                        // the row before. The rows of one car therefore form a single table only
                        // if they sit next to each other in the list.
                        if (exc != listev_tc.Items[i].SubItems[0].Text)
                        {
                            if (exc != "") { outfile.Write("</table>"); outfile.Flush(); }
                            outfile.Write("<B>" + listev_tc.Items[i].SubItems[0].Text + "</B><br><table border='1'><tr><th>" + setpagelang("Moment", index_limbaj) + "</th><th>" + setpagelang("Temperatura", index_limbaj) + "</th><th>" + setpagelang("Locatie", index_limbaj) + "</th><th>" + setpagelang("Viteza", index_limbaj) + "(Km/h)</th><tr>");
                            outfile.Flush();
                            exc = listev_tc.Items[i].SubItems[0].Text;
                        }
                        // Each row writes columns 1 to 4: the moment, the value from field 4, the
                        // location with its line breaks turned into HTML line breaks, and field 7
                        // under the speed heading. The coordinate columns are left out.
                        outfile.Write("<tr><td>" + listev_tc.Items[i].SubItems[1].Text + "</td><td>" + listev_tc.Items[i].SubItems[2].Text + "</td><td>" + listev_tc.Items[i].SubItems[3].Text.Replace("\n", "<br>") + "&nbsp;</td><td>" + listev_tc.Items[i].SubItems[4].Text + "</td><tr>");
                        outfile.Flush();
                    }
                    outfile.Write("</table>"); outfile.Flush();
                    outfile.Write("</body></html>"); outfile.Flush();
                    outfile.Close();
                }
                // The viewer opens modally with several of its controls hidden, so this handler
                // returns only after it is closed.
                Form_ie ietime2 = new Form_ie(parinte, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raptc.html");
                ietime2.button1.Visible = false;
                ietime2.xpButton1.Visible = false;
                ietime2.inputTextBox1.Visible = false;
                ietime2.inputTextBox2.Visible = false;
                ietime2.nms.Visible = false;
                ietime2.ShowDialog();
            }
        }
        private void listev_tc_DoubleClick(object sender, System.EventArgs e)
        {
            if (listev_tc.SelectedItems.Count > 0)
            {
                // Rows read from raport_tc.txt carry "-" as location. The address is looked up
                // once from columns 5 and 6 and stored in the row, so later double-clicks reuse
                // it.
                if (listev_tc.SelectedItems[0].SubItems[3].Text == "-")
                {
                    String[] st = parinte.getadresa(parinte.gmstoseconds(listev_tc.SelectedItems[0].SubItems[5].Text), "N", parinte.gmstoseconds(listev_tc.SelectedItems[0].SubItems[6].Text), "E");
                    listev_tc.SelectedItems[0].SubItems[3].Text = ((st[0].Length > 0 ? "Zona: " + st[0] : "") + "\n" + (st[1].Length > 0 ? "PDI: " + st[1] : "") + "\n" + (st[2].Length > 0 ? "Strada: " + st[2] : "")).Trim('\n');
                }
                // Every double-click rewrites the same temp/poztc.html file, whichever row was
                // chosen.
                using (StreamWriter outfile = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "poztc.html"))
                {
                    // gmstoseconds gives seconds, and dividing by 3600 gives decimal degrees, for
                    // example 162000 gives 45, written with a decimal point whatever the culture.
                    // The key parameter is added only when parinte.cheie is not empty.
                    outfile.Write("<!DOCTYPE html><html><head><meta name=\"viewport\" content=\"initial-scale=1.0, user-scalable=no\"/><meta http-equiv=\"content-type\" content=\"text/html; charset=UTF-8\"/><title>" + listev_tc.SelectedItems[0].SubItems[0].Text + " " + setpagelang("la momentul", index_limbaj) + " " + listev_tc.SelectedItems[0].SubItems[1].Text + "</title><link href=\"http://code.google.com/apis/maps/documentation/javascript/examples/default.css\" rel=\"stylesheet\" type=\"text/css\" /><script type=\"text/javascript\" src=\"https://maps.googleapis.com/maps/api/js?" + (parinte.cheie.Length > 0 ? "key=" + parinte.cheie + "&" : "") + "v=3.9&sensor=false\"></script><script type=\"text/javascript\">function initialize() {var myLatlng = new google.maps.LatLng(" + (parinte.gmstoseconds(listev_tc.SelectedItems[0].SubItems[5].Text) / 3600).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + (parinte.gmstoseconds(listev_tc.SelectedItems[0].SubItems[6].Text) / 3600).ToString(System.Globalization.CultureInfo.InvariantCulture) + ");var myOptions = {zoom: 16, center: myLatlng, mapTypeId: google.maps.MapTypeId.ROADMAP}; var map = new google.maps.Map(document.getElementById(\"map_canvas\"), myOptions);var marker = new google.maps.Marker({position: myLatlng, map: map, title:\"Super\"});google.maps.event.addListener(marker, 'click', function() {var message=\"<B>" + listev_tc.SelectedItems[0].SubItems[0].Text + "</B><br>" + listev_tc.SelectedItems[0].SubItems[1].Text + "<br>" + listev_tc.SelectedItems[0].SubItems[2].Text + "<br>" + listev_tc.SelectedItems[0].SubItems[3].Text.Replace("\n", "<br>") + "\";var infowindow = new google.maps.InfoWindow({ content: message, size: new google.maps.Size(50,50)}); infowindow.open(map,marker);});}</script></head><body onload=\"initialize()\"> <div id=\"map_canvas\" style=\"height: 100%;\"></div></body></html>");
                    outfile.Flush();
                    outfile.Close();
                }
                // Unlike the report, this viewer opens without blocking, so several map windows
                // can be open at once.
                Form_ie ietime2 = new Form_ie(parinte, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "poztc.html");
                ietime2.button1.Visible = false;
                ietime2.xpButton1.Visible = false;
                ietime2.inputTextBox1.Visible = false;
                ietime2.inputTextBox2.Visible = false;
                ietime2.nms.Visible = false;
                ietime2.Show();
            }
        }
    }
}
