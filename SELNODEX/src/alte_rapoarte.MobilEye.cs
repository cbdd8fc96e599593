/*
 * Builds an HTML event report for the checked cars and event types over a chosen time range, then
 * shows it in a Form_ie dialog. The click handler walks day by day through per-day text files
 * under conflicte/zile/year/month/day/temp. It decodes two bit-field columns of each line into
 * event names and adds a row to listev_me for every line that matches a checked event. Counts are
 * kept in two places as it goes: per car and event in sint_ev, and per event across all cars in
 * SubItems[3] of events_me. Finally it writes temp/rapme.html from listev_me and those counters.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Media;

namespace SELNODEX
{
    public partial class alte_rapoarte : System.Windows.Forms.Form
    {
        
        /// <summary>
        /// Validates the selection, scans the day files into listev_me and the counters, and writes
        /// and shows the HTML only if at least one row was collected. No check is made that any
        /// event is ticked; with none ticked, sint_ev stays empty, no row is ever added and no
        /// report opens.
        /// </summary>
        private void xpButton31_Click(object sender, EventArgs e)
        {
            // At least one car must be ticked, otherwise the message is shown and nothing else
            // runs.
            if (carlist_me.CheckedItems.Count < 1)
            {
                MessageBox.Show("Nu ati ales nici o masina!");
            }
            else if (this.dela_me.Value > this.panala_me.Value)
            {
                // A range where From is after To is rejected before any file is read.
                MessageBox.Show("\"From\" must be before \"To\"");
            }
            else
            {
                // Rebuilds sint_ev with one row per ticked car and ticked event, each starting at
                // "0". The scan below only increments existing rows, so a pair must be seeded here
                // to be counted. For example, 2 cars and 3 events give 6 rows.
                this.sint_ev.Items.Clear();
                for (int i = 0; i < carlist_me.CheckedItems.Count; i++)
                {
                    for (int j = 0; j < events_me.CheckedItems.Count; j++)
                    {
                        // Column 0 is the car text, column 1 the event name and column 2 the
                        // running count as text.
                        this.sint_ev.Items.Add(new ListViewItem(new String[] { carlist_me.CheckedItems[i].SubItems[0].Text, events_me.CheckedItems[j].SubItems[0].Text, "0" }));
                    }
                }
                // Clears rows from the previous run so the report only holds this range.
                this.listev_me.Items.Clear();
                // The sort manager is set up with SortOrder.None before rows are added; it is
                // rebuilt with ascending order once the scan has finished.
                this.rap_sortMgr3 = new ListViewSortManager(this.listev_me, new System.Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDoubleSort), typeof(ListViewDoubleSort), typeof(ListViewDoubleSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);
                // dt is the day cursor. It starts on the day of the From value and moves forward
                // one day per pass of the file loop.
                DateTime dt = new DateTime();
                dt = this.dela_me.Value;
                string text = "\n";
                string allevn, alleva, alleve;
                allevn = alleva = alleve = "";
                string location = "";
                string eveniment = "";
                // toateeventele sums the per-car aggressive-driving counts for the grand total;
                // tevt flags whether the current line matched a ticked event.
                int toateeventele = 0, tevt = 0;
                int totalveritate = 0;
                // 1 means the day was read from pozitii_me.txt, 2 from raport_me.txt and 0 means
                // no file was found. The location column later depends on this value.
                int fostverificatMe = 0;
                StreamReader objReader;
                // Resets each event's overall counter in SubItems[3], which the final summary
                // table reads.
                for (int i = 0; i < this.events_me.Items.Count; i++)
                {
                   this.events_me.Items[i].SubItems[3].Text = "0";
                }
                objReader = null;
                // Compares that day at 00:00:00 with To, so the last partial day is still read.
                // For example, From day 1 10:00 to day 3 09:00 reads days 1, 2 and 3, because day
                // 3 00:00 is not after 09:00.
                while (DateTime.Parse(parinte.DateToStringMySQL(dt) + " 00:00:00") <= this.panala_me.Value)
                {
                    fostverificatMe = 0;
                    // pozitii_me.txt is preferred, and raport_me.txt is used only when it is
                    // absent. The folder path uses the year, month and day numbers without zero
                    // padding.
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + dt.Year.ToString() + Path.DirectorySeparatorChar + dt.Month.ToString() + Path.DirectorySeparatorChar + dt.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_me.txt"))
                    {
                        objReader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + dt.Year.ToString() + Path.DirectorySeparatorChar + dt.Month.ToString() + Path.DirectorySeparatorChar + dt.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_me.txt");
                        fostverificatMe = 1;
                    }
                    else if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + dt.Year.ToString() + Path.DirectorySeparatorChar + dt.Month.ToString() + Path.DirectorySeparatorChar + dt.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_me.txt"))
                    {
                        objReader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + dt.Year.ToString() + Path.DirectorySeparatorChar + dt.Month.ToString() + Path.DirectorySeparatorChar + dt.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_me.txt");
                        fostverificatMe = 2;
                    }
                    else
                    {
                         // Days with neither file add their date to text and are otherwise
                         // skipped.
                         text += this.parinte.DateToStringMySQL(dt) + "\n";

                    }
                    // objReader is only read when a file was opened in this pass.
                    if (fostverificatMe > 0)
                    {
                        String inputMe = null;
                        string[] sstr;
                        // Each line is one tab-separated record. Field 0 is the date, 1 the car, 2
                        // the time, 4 and 9 are the numbers used for the report columns, 5 and 6
                        // are the bit fields, 7 and 8 are copied through, and 10 to 12 hold
                        // location text.
                        while ((inputMe = objReader.ReadLine()) != null)
                        {
                            sstr = inputMe.Split('\t');
                            // Rebuilds the timestamp from fields 0 and 2 and keeps only lines
                            // inside the inclusive From..To range. This also trims the first and
                            // last day to the exact times.
                            if (this.parinte.StringMySQLToDateTime(sstr[0] + " " + sstr[2]) >= this.dela_me.Value && this.parinte.StringMySQLToDateTime(sstr[0] + " " + sstr[2]) <= this.panala_me.Value)
                            {
                                location = "";
                                // Finds the ticked car that matches field 1. The comparison
                                // ignores hyphens and case, so "B-12-ABC" in the list matches
                                // "b12abc" in the file. location takes the list's spelling so that
                                // it agrees with sint_ev.
                                for (int i = 0; i < this.carlist_me.CheckedItems.Count; i++)
                                {
                                    if (this.carlist_me.CheckedItems[i].SubItems[0].Text.Replace("-", "").ToLower() == sstr[1].Replace("-", "").ToLower())
                                    {
                                        location = this.carlist_me.CheckedItems[i].SubItems[0].Text;
                                        break;
                                    }
                                }
                                // Lines for cars that are not ticked leave location empty and are
                                // skipped.
                                if (location.Length > 0)
                                {
                                    // Both fields are turned into binary strings whose last
                                    // character is bit 0. For example, 6 becomes "110", so bits 1
                                    // and 2 are set. The Length guards below treat missing high
                                    // bits as 0.
                                    alleve = Convert.ToString(int.Parse(sstr[6]), 2);
                                    alleva = Convert.ToString(int.Parse(sstr[5]), 2);
                                    allevn = "";
                                    // allevn lists every set event bit, whether or not that event
                                    // is ticked. tevt is set only by ticked events, which decides
                                    // whether the line becomes a row.
                                    tevt = 0;
                                    // Bit 0 of field 6 maps to events_me item 1.
                                    if (alleve.Length > 0 && alleve.Substring(alleve.Length - 1, 1) == "1")
                                    {
                                        allevn = allevn + (allevn.Length > 0 ? ", " : "") + "Indicatie masina";
                                        // Counting bit 0 also needs either fewer than 11 fields,
                                        // or fields 10 to 12 together longer than 2 characters.
                                        if (this.events_me.Items[1].Checked && ((sstr.Length > 10 && (sstr[10] + sstr[11] + sstr[12]).Length > 2) || (sstr.Length < 11)))
                                        {
                                            tevt = 1;
                                            this.events_me.Items[1].SubItems[3].Text = (int.Parse(this.events_me.Items[1].SubItems[3].Text) + 1).ToString();
                                            eveniment = this.events_me.Items[1].SubItems[0].Text;
                                            // Adds one to the sint_ev row for this car and event.
                                            // The loop stops at the first match.
                                            for (int i = 0; i < this.sint_ev.Items.Count; i++)
                                            {
                                                if (location == this.sint_ev.Items[i].SubItems[0].Text && this.events_me.Items[1].SubItems[0].Text == this.sint_ev.Items[i].SubItems[1].Text)
                                                {
                                                    this.sint_ev.Items[i].SubItems[2].Text = (int.Parse(this.sint_ev.Items[i].SubItems[2].Text) + 1).ToString();
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // Bit 1 of field 6 maps to item 0. Bit 0 of field 5 only
                                    // chooses between the alarm and warning wording and does not
                                    // affect counting.
                                    if (alleve.Length > 1 && alleve.Substring(alleve.Length - 2, 1) == "1")
                                    {
                                        // Example: field 5 = 2 is "10", so bit 0 is 0 and the
                                        // warning text is used.
                                        if (alleva.Length > 0 && alleva.Substring(alleva.Length - 1, 1) == "1")
                                        {
                                            allevn = allevn + (allevn.Length > 0 ? ", " : "") + "Alarma masina";
                                        }
                                        else
                                        {
                                            allevn = allevn + (allevn.Length > 0 ? ", " : "") + "Avertizare masina";
                                        }
                                        // Each counted event overwrites eveniment, so a line with
                                        // several counted bits keeps only the last event's name in
                                        // column 9.
                                        if (this.events_me.Items[0].Checked)
                                        {
                                            tevt = 1;
                                            this.events_me.Items[0].SubItems[3].Text = (int.Parse(this.events_me.Items[0].SubItems[3].Text) + 1).ToString();
                                            eveniment = this.events_me.Items[0].SubItems[0].Text;
                                            for (int i = 0; i < this.sint_ev.Items.Count; i++)
                                            {
                                                if (location == this.sint_ev.Items[i].SubItems[0].Text && this.events_me.Items[0].SubItems[0].Text == this.sint_ev.Items[i].SubItems[1].Text)
                                                {
                                                    this.sint_ev.Items[i].SubItems[2].Text = (int.Parse(this.sint_ev.Items[i].SubItems[2].Text) + 1).ToString();
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // Bit 2 of field 6 with bit 1 of field 5 as the wording
                                    // selector. It maps to events_me item 2.
                                    if (alleve.Length > 2 && alleve.Substring(alleve.Length - 3, 1) == "1")
                                    {
                                        if (alleva.Length > 1 && alleva.Substring(alleva.Length - 2, 1) == "1")
                                        {
                                            allevn = allevn + (allevn.Length > 0 ? ", " : "") + "Dreapta fara semnalizare";
                                        }
                                        else
                                        {
                                            allevn = allevn + (allevn.Length > 0 ? ", " : "") + "Avertizare dreapta";
                                        }
                                        if (this.events_me.Items[2].Checked)
                                        {
                                            tevt = 1;
                                            this.events_me.Items[2].SubItems[3].Text = (int.Parse(this.events_me.Items[2].SubItems[3].Text) + 1).ToString();
                                            eveniment = this.events_me.Items[2].SubItems[0].Text;
                                            for (int i = 0; i < this.sint_ev.Items.Count; i++)
                                            {
                                                if (location == this.sint_ev.Items[i].SubItems[0].Text && this.events_me.Items[2].SubItems[0].Text == this.sint_ev.Items[i].SubItems[1].Text)
                                                {
                                                    this.sint_ev.Items[i].SubItems[2].Text = (int.Parse(this.sint_ev.Items[i].SubItems[2].Text) + 1).ToString();
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // Bit 3 of field 6 with bit 2 of field 5. It also counts into
                                    // item 2, so both side events add to the same counter and
                                    // sint_ev row.
                                    if (alleve.Length > 3 && alleve.Substring(alleve.Length - 4, 1) == "1")
                                    {
                                        if (alleva.Length > 2 && alleva.Substring(alleva.Length - 3, 1) == "1")
                                        {
                                            allevn = allevn + (allevn.Length > 0 ? ", " : "") + "Stanga fara semnalizarea";
                                        }
                                        else
                                        {
                                            allevn = allevn + (allevn.Length > 0 ? ", " : "") + "Avertizare stanga";
                                        }
                                        // Both side events add to item 2, which means one line
                                        // with bits 2 and 3 set adds 2 to that counter.
                                        if (this.events_me.Items[2].Checked)
                                        {
                                            tevt = 1;
                                            this.events_me.Items[2].SubItems[3].Text = (int.Parse(this.events_me.Items[2].SubItems[3].Text) + 1).ToString();
                                            eveniment = this.events_me.Items[2].SubItems[0].Text;
                                            for (int i = 0; i < this.sint_ev.Items.Count; i++)
                                            {
                                                if (location == this.sint_ev.Items[i].SubItems[0].Text && this.events_me.Items[2].SubItems[0].Text == this.sint_ev.Items[i].SubItems[1].Text)
                                                {
                                                    this.sint_ev.Items[i].SubItems[2].Text = (int.Parse(this.sint_ev.Items[i].SubItems[2].Text) + 1).ToString();
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // Bit 4 of field 6 with bit 3 of field 5 maps to item 3.
                                    if (alleve.Length > 4 && alleve.Substring(alleve.Length - 5, 1) == "1")
                                    {
                                        if (alleva.Length > 3 && alleva.Substring(alleva.Length - 4, 1) == "1")
                                        {
                                            allevn = allevn + (allevn.Length > 0 ? ", " : "") + "Alarma pieton";
                                        }
                                        else
                                        {
                                            allevn = allevn + (allevn.Length > 0 ? ", " : "") + "Avertizare pieton";
                                        }
                                        // The counting steps follow the same pattern for each bit:
                                        // the overall counter in SubItems[3], then the matching
                                        // sint_ev row.
                                        if (this.events_me.Items[3].Checked)
                                        {
                                            tevt = 1;
                                            this.events_me.Items[3].SubItems[3].Text = (int.Parse(this.events_me.Items[3].SubItems[3].Text) + 1).ToString();
                                            eveniment = this.events_me.Items[3].SubItems[0].Text;
                                            for (int i = 0; i < this.sint_ev.Items.Count; i++)
                                            {
                                                if (location == this.sint_ev.Items[i].SubItems[0].Text && this.events_me.Items[3].SubItems[0].Text == this.sint_ev.Items[i].SubItems[1].Text)
                                                {
                                                    this.sint_ev.Items[i].SubItems[2].Text = (int.Parse(this.sint_ev.Items[i].SubItems[2].Text) + 1).ToString();
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // One row is added per line, however many bits were counted
                                    // for it.
                                    if (tevt == 1)
                                    {
                                        // The columns are: car, timestamp, all event texts,
                                        // location, field 9, field 4 divided by 10, distance,
                                        // fields 7 and 8, and the last counted event. Distance is
                                        // field 4 × field 9 / 36, rounded to one decimal. For
                                        // example, 25 and 72 give 2.5 and 50.0. When field 4 is
                                        // "100", both derived columns are "0". Location lines come
                                        // only from pozitii_me.txt files; empty parts are dropped
                                        // and the lines are joined with newlines.
                                        this.listev_me.Items.Add(new ListViewItem(new String[]{
                                location,
                                sstr[0] + " " + sstr[2],
                                allevn,
                                fostverificatMe==1?((sstr[10].Length>0?"Zona: " + sstr[10] : "") + "\n" + (sstr[11].Length>0?"PDI: " + sstr[11] : "") + "\n" + (sstr[12].Length>0?"Strada: " + sstr[12] : "")).Trim('\n'):"-",
                                sstr[9],
                                sstr[4]!="100"?(double.Parse(sstr[4])/10).ToString():"0",
                                sstr[4]!="100"?Math.Round((double.Parse(sstr[4])*double.Parse(sstr[9])/36),1).ToString():"0",
                                sstr[7],
                                sstr[8],
                                eveniment}));
                                    }
                                }
                            }
                        }
                        // The reader is closed after each day, before dt moves on.
                        objReader.Close();
                    }
                    // The day cursor advances, and the while test checks it again against To.
                    dt = dt.AddDays(1);

                }

                // Two sort managers are built in a row, on column 1 and then on column 0. The last
                // one is the one kept in rap_sortMgr3.
                this.rap_sortMgr3 = new ListViewSortManager(this.listev_me, new System.Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDoubleSort), typeof(ListViewDoubleSort), typeof(ListViewDoubleSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 1, SortOrder.Ascending);
                this.rap_sortMgr3 = new ListViewSortManager(this.listev_me, new System.Type[] { typeof(ListViewTextSort),typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDoubleSort), typeof(ListViewDoubleSort), typeof(ListViewDoubleSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.Ascending);

                
                // The HTML file is written and shown only when at least one row was collected.
                if (listev_me.Items.Count > 0)
                {
                    String camera = "";
                    string tdcolor = "";
                    string tdbgcolor = "";

                    // temp/rapme.html is created or overwritten on every run.
                    StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "rapme.html");
                    // The finally block disposes the writer if anything throws while the HTML is
                    // being built.
                    try
                    {
                        sw.Write("<html><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>" + setpagelang("RAPORT EVENIMENTE MOBILEYE", index_limbaj) + "</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>" + this.parinte.DateTimeToStringMySQL(this.dela_me.Value) + "<-->" + this.parinte.DateTimeToStringMySQL(this.panala_me.Value) + "</font></center><br><br>");
                        sw.Flush();
                        // Rows are grouped by car by watching column 0 change. A car whose rows
                        // are not next to each other gets a new section each time it reappears.
                        for (int i = 0; i < listev_me.Items.Count; i++)
                        {
                            // A change of car closes the previous car's table and starts a new
                            // one.
                            if (camera != listev_me.Items[i].SubItems[0].Text)
                            {
                                // The summary for the previous car is skipped for the first row,
                                // when no car has been seen yet.
                                if (camera != "")
                                {
                                    // The finished car's count is added to the grand total before
                                    // totalveritate is reset below.
                                    toateeventele += totalveritate;
                                    sw.Write("</table><br><br><font face='arial, verdana' color='#ff3300' size='2'>" + setpagelang("Sinteza", index_limbaj) + " <b>" + camera + "</b></font><br><table border='1' celspacing='0' celpading='0'><tr><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>" + setpagelang("Eveniment", index_limbaj) + "</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>" + setpagelang("Numar aparitii", index_limbaj) + "</font></th></tr>");
                                    sw.Flush();
                                    for (int j = 0; j < this.sint_ev.Items.Count; j++)
                                    {
                                        if (this.sint_ev.Items[j].SubItems[0].Text == camera)
                                        {
                                            // IndexOf > 0 requires the phrase after the first
                                            // character. Both remaining branches give #0D287B
                                            // text, and only the background differs, depending on
                                            // "proximitate".
                                            tdcolor = this.sint_ev.Items[j].SubItems[1].Text.IndexOf("ciocnire frontala") > 0 || this.sint_ev.Items[j].SubItems[1].Text.IndexOf("pieton") > 0 ? "#CD3700" : this.sint_ev.Items[j].SubItems[1].Text.IndexOf("proximitate") <= 0 ? "#0D287B" : "#0D287B";
                                            tdbgcolor = this.sint_ev.Items[j].SubItems[1].Text.IndexOf("ciocnire frontala") > 0 || this.sint_ev.Items[j].SubItems[1].Text.IndexOf("pieton") > 0 ? "#FFEBCD" : this.sint_ev.Items[j].SubItems[1].Text.IndexOf("proximitate") <= 0 ? "#E5EDF5" : "#D4FFD4";
                                            sw.Write("<tr><td align='left' bgcolor='" + tdbgcolor + "'><font face='arial, verdana' color='" + tdcolor + "' size='1'>" + this.sint_ev.Items[j].SubItems[1].Text + "</font></td><td align='right' bgcolor='" + tdbgcolor + "'><font face='arial, verdana' color='" + tdcolor + "' size='1'>" + this.sint_ev.Items[j].SubItems[2].Text + "</font></td></tr>");
                                            sw.Flush();
                                        }
                                    }
                                    // The last summary row shows how many of the car's rows passed
                                    // the speed and distance test.
                                    sw.Write("<tr><td align='left' bgcolor='#ffffff'><font face='arial, verdana' color='0000ff' size='1'>" + setpagelang("Conducere agresiva", index_limbaj) + "</font></td><td align='right' bgcolor='#ffffff'><font face='arial, verdana' color='#0000ff' size='1'>" + totalveritate.ToString() + "</font></td></tr>");
                                    sw.Write("</table><br><br>");
                                    sw.Flush();
                                    // Reset so the next car's count starts at 0.
                                    totalveritate = 0;
                                }
                                // Opens the new car's table with its header row. camera is then
                                // set so that the following rows of the same car stay in this
                                // table.
                                sw.Write("<font face='arial, verdana' color='#ff3300' size='2'>" + setpagelang("Masina", index_limbaj) + " <b>" + listev_me.Items[i].SubItems[0].Text + "</b></font><br><table border='1' celspacing='0' celpading='0'><tr><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>" + setpagelang("Moment", index_limbaj) + "</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>" + setpagelang("Eveniment", index_limbaj) + "</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>" + setpagelang("Locatie", index_limbaj) + "</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>" + setpagelang("Viteza", index_limbaj) + "(Km/h)</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>" + setpagelang("Ceas", index_limbaj) + "(s)</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>" + setpagelang("Distanta", index_limbaj) + "(m)</font></th></tr>");
                                sw.Flush();
                                camera = listev_me.Items[i].SubItems[0].Text;
                            }
                            // Case-insensitive: any "alarma" or "avertizare" text makes the row
                            // red. Otherwise the text is #0D287B in both cases.
                            tdcolor = listev_me.Items[i].SubItems[2].Text.ToLower().IndexOf("alarma") >= 0 || listev_me.Items[i].SubItems[2].Text.ToLower().IndexOf("avertizare") >= 0 ? "#CD3700" : listev_me.Items[i].SubItems[2].Text.ToLower().IndexOf("semnalizare") < 0 ? "#0D287B" : "#0D287B";
                            // For rows that are not alarms, the background is green when
                            // "semnalizare" is absent and blue-gray when it is present. For
                            // example, "Dreapta fara semnalizare" alone gets #E5EDF5.
                            tdbgcolor = listev_me.Items[i].SubItems[2].Text.ToLower().IndexOf("alarma") >= 0 || listev_me.Items[i].SubItems[2].Text.ToLower().IndexOf("avertizare") >= 0 ? "#FFEBCD" : listev_me.Items[i].SubItems[2].Text.ToLower().IndexOf("semnalizare") < 0 ? "#D4FFD4" : "#E5EDF5";
                            sw.Write("<tr><td align='left' bgcolor='" + tdbgcolor + "'><font face='arial, verdana' color='" + tdcolor + "' size='1'>" + listev_me.Items[i].SubItems[1].Text + "</font></td><td align='left' bgcolor='" + tdbgcolor + "'><font face='arial, verdana' color='" + tdcolor + "' size='1'>" + listev_me.Items[i].SubItems[2].Text + "</font></td><td align='left' bgcolor='" + tdbgcolor + "'><font face='arial, verdana' color='" + tdcolor + "' size='1'>" + listev_me.Items[i].SubItems[3].Text.Replace("\n", "<br>") + "&nbsp;</font></td><td align='right' bgcolor='" + tdbgcolor + "'><font face='arial, verdana' color='" + tdcolor + "' size='1'>" + listev_me.Items[i].SubItems[4].Text + "</font></td><td align='right' bgcolor='" + tdbgcolor + "'><font face='arial, verdana' color='" + tdcolor + "' size='1'>" + listev_me.Items[i].SubItems[5].Text + "</font></td><td align='right' bgcolor='" + tdbgcolor + "'><font face='arial, verdana' color='" + tdcolor + "' size='1'>" + listev_me.Items[i].SubItems[6].Text + "</font></td></tr>");
                            sw.Flush();
                            // A row counts as aggressive driving when column 4 is above vmin_me
                            // and the distance column is below dmax_me. Both are parsed back from
                            // the text written earlier, using the same current culture.
                            if (decimal.Parse(listev_me.Items[i].SubItems[4].Text) > this.vmin_me.Value && decimal.Parse(listev_me.Items[i].SubItems[6].Text) < this.dmax_me.Value)
                            { totalveritate++; }

                        }
                        // After the loop, the last car still needs its count added and its summary
                        // written, which the lines below do.
                        toateeventele += totalveritate;
                        sw.Write("</table><br><br><font face='arial, verdana' color='#ff3300' size='2'>" + setpagelang("Sinteza", index_limbaj) + " <b>" + camera + "</b></font><br><table border='1' celspacing='0' celpading='0'><tr><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>" + setpagelang("Eveniment", index_limbaj) + "</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>" + setpagelang("Numar aparitii", index_limbaj) + "</font></th></tr>");
                        sw.Flush();
                        // Same summary table as at a car change, written for the final car.
                        for (int j = 0; j < this.sint_ev.Items.Count; j++)
                        {
                            if (this.sint_ev.Items[j].SubItems[0].Text == camera)
                            {
                                tdcolor = this.sint_ev.Items[j].SubItems[1].Text.IndexOf("ciocnire frontala") > 0 || this.sint_ev.Items[j].SubItems[1].Text.IndexOf("pieton") > 0 ? "#CD3700" : this.sint_ev.Items[j].SubItems[1].Text.IndexOf("proximitate") <= 0 ? "#0D287B" : "#0D287B";
                                tdbgcolor = this.sint_ev.Items[j].SubItems[1].Text.IndexOf("ciocnire frontala") > 0 || this.sint_ev.Items[j].SubItems[1].Text.IndexOf("pieton") > 0 ? "#FFEBCD" : this.sint_ev.Items[j].SubItems[1].Text.IndexOf("proximitate") <= 0 ? "#E5EDF5" : "#D4FFD4";
                                sw.Write("<tr><td align='left' bgcolor='" + tdbgcolor + "'><font face='arial, verdana' color='" + tdcolor + "' size='1'>" + this.sint_ev.Items[j].SubItems[1].Text + "</font></td><td align='right' bgcolor='" + tdbgcolor + "'><font face='arial, verdana' color='" + tdcolor + "' size='1'>" + this.sint_ev.Items[j].SubItems[2].Text + "</font></td></tr>");
                                sw.Flush();
                            }
                        }
                        sw.Write("<tr><td align='left' bgcolor='#ffffff'><font face='arial, verdana' color='0000ff' size='1'>" + setpagelang("Conducere agresiva", index_limbaj) + "</font></td><td align='right' bgcolor='#ffffff'><font face='arial, verdana' color='#0000ff' size='1'>" + totalveritate.ToString() + "</font></td></tr>");
                        // The overall table uses the per-event totals kept in events_me, not
                        // sint_ev.
                        sw.Write("</table><br><br><b>" + setpagelang("Sinteza totala", index_limbaj) + "<b><br><table border='1' celspacing='0' celpading='0'><tr><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>" + setpagelang("Eveniment", index_limbaj) + "</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>" + setpagelang("Numar aparitii", index_limbaj) + "</font></th></tr>");
                        sw.Flush();

                        // Only ticked events are listed. Each shows the SubItems[3] total gathered
                        // across all cars.
                        for (int j = 0; j < this.events_me.CheckedItems.Count; j++)
                        {
                            tdcolor = this.events_me.CheckedItems[j].SubItems[0].Text.IndexOf("ciocnire frontala") > 0 || this.events_me.CheckedItems[j].SubItems[0].Text.IndexOf("pieton") > 0 ? "#CD3700" : this.events_me.CheckedItems[j].SubItems[0].Text.IndexOf("proximitate") <= 0 ? "#0D287B" : "#0D287B";
                            tdbgcolor = this.events_me.CheckedItems[j].SubItems[0].Text.IndexOf("ciocnire frontala") > 0 || this.events_me.CheckedItems[j].SubItems[0].Text.IndexOf("pieton") > 0 ? "#FFEBCD" : this.events_me.CheckedItems[j].SubItems[0].Text.IndexOf("proximitate") <= 0 ? "#E5EDF5" : "#D4FFD4";
                            sw.Write("<tr><td align='left' bgcolor='" + tdbgcolor + "'><font face='arial, verdana' color='" + tdcolor + "' size='1'>" + this.events_me.CheckedItems[j].SubItems[0].Text + "</font></td><td align='right' bgcolor='" + tdbgcolor + "'><font face='arial, verdana' color='" + tdcolor + "' size='1'>" + this.events_me.CheckedItems[j].SubItems[3].Text + "</font></td></tr>");
                            sw.Flush();
                        }
                        // The grand total is the sum of every car's aggressive-driving count.
                        sw.Write("<tr><td align='left' bgcolor='#ffffff'><font face='arial, verdana' color='0000ff' size='1'>" + setpagelang("Conducere agresiva", index_limbaj) + "</font></td><td align='right' bgcolor='#ffffff'><font face='arial, verdana' color='#0000ff' size='1'>" + toateeventele.ToString() + "</font></td></tr>");
                        sw.Write("</table>");
                        sw.Flush();
                        sw.Write("</body></html>");
                        sw.Flush();
                        sw.Close();

                    }
                    finally
                    {
                        // Runs after the Close above, or alone if writing failed.
                        if (sw != null)
                            ((IDisposable)sw).Dispose();
                    }
                    // The dialog is given the file just written. Several of its controls are
                    // hidden before it opens.
                    Form_ie frIE = new Form_ie(this.parinte, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "rapme.html");
                    frIE.button1.Visible = false;
                    frIE.xpButton1.Visible = false;
                    frIE.inputTextBox1.Visible = false;
                    frIE.inputTextBox2.Visible = false;
                    frIE.nms.Visible = false;
                    // Modal: the handler returns only once the report window is closed.
                    frIE.ShowDialog();
                }
            }
        }
    }
}
