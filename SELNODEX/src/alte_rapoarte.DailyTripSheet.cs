/*
 * Builds a daily trip-sheet HTML report for every car checked in points_car2 over the span from
 * points_from to points_to. It writes the report to temp/FP_dbd.html under the current directory
 * and opens it in a Form_ie window. The span is cut into calendar-day windows, and FoaieDeParcurs
 * is called once for each car in each window. Its two-part text result feeds an optional detail
 * table and a totals block. Each car-day totals row is also stored in the sinteza ListView, which
 * serves as shared scratch state: day summary tables filter it by date and, on multi-day runs, a
 * closing per-car table filters it by car name.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{    
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{

		/// <summary>
		/// Click handler that validates the selection and then takes one of two branches. When both
		/// ends fall on the same calendar date it makes a single pass; otherwise it runs a
		/// first-day, middle-days, last-day sequence. Both branches write the file inside a using
		/// block, and both end by handing the same path to Form_ie.
		/// </summary>
		private void xpButton45_Click(object sender, System.EventArgs e)
		{
            // When no car is checked, only the message box is shown: nothing is written and no
            // form is opened.
            if (points_car2.CheckedItems.Count < 1)
            {
                MessageBox.Show("There is no car checked!");
            }
            else if (points_from.Value > points_to.Value)
            {
                // Full DateTime values are compared, so on a single date a To time earlier than
                // the From time is rejected too. Equal values pass and give a zero-length window.
                MessageBox.Show("\"From\" must be before \"To\"");
            }
            else
            {
                // Scratch arrays reused for every car-day. fr holds the FoaieDeParcurs result, rw
                // its detail lines, rd the tab fields of one line, prbp the '~' parts of rd[7],
                // and prbps the tab fields of the totals part.
                string[] fr = null;
                string[] rw = null;
                string[] rd = null;
                string[] prbp = null;
                string[] prbps = null;

                // tot sums the eight numeric totals fields, prbps[1] to prbps[8], across all cars
                // for one day window. It is reset at the start of each window.
                double[] tot = new double[8];
                double[] tot2 = new double[8];
                // ziutot sums the same eight fields across all days for one car in the closing
                // per-car section.
                double[] ziutot = new double[8];
                // Cleared at the start of each run because the later summary tables read every
                // sinteza row that matches a date or a car. Rows left from an earlier click would
                // otherwise be listed and summed again.
                sinteza.Items.Clear();
                // Dates are compared as DateToStringMySQL strings, so only the calendar date
                // decides the branch, not the times. For example, 08:00 and 18:00 on the same day
                // take this branch and query exactly 08:00 to 18:00.
                if (parinte.DateToStringMySQL(points_from.Value) == parinte.DateToStringMySQL(points_to.Value))
                {
                    tot = new double[8];
                    // File.CreateText overwrites any existing FP_dbd.html and throws if the temp
                    // folder does not exist. The same path is rebuilt for Form_ie at the end, so
                    // the two expressions must stay identical.
                    using (StreamWriter str = File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "FP_dbd.html"))
                    {
                    // The header declares ISO-8859-2 and installs a mousedown handler. When a
                    // table cell, or an element directly inside one, is pressed, it calls
                    // window.external.PopulateWindow with 'PO;', the cell index and the texts of
                    // cells 0, 2, 1 and 3 of that row, in that order, joined by ';'.
                    str.Write("<html>\r\n<head>\r\n<style>body, table, th, td {font-size:0.9em;}</style>\r\n<title>" + setpagelang("Foi de parcurs zilnice", index_limbaj) + "</title>\r\n<meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'>\r\n\t<script language=\"JavaScript\" id=\"clientEventHandlersJS\">\r\n\t\t<!--\r\n\t\tfunction callHostUI(sectionName)\r\n\t\t{\r\n\t\t\twindow.external.PopulateWindow(sectionName);\r\n\t\t}\r\n\t\t-->\r\n\t</script>\r\n</head>\r\n<body onmousedown=\"event.srcElement.tagName=='TD'?callHostUI('PO;'+event.srcElement.cellIndex+';'+event.srcElement.parentNode.children(0).innerText+';'+event.srcElement.parentNode.children(2).innerText+';'+event.srcElement.parentNode.children(1).innerText+';'+event.srcElement.parentNode.children(3).innerText):event.srcElement.parentNode.tagName=='TD'?callHostUI('PO;'+event.srcElement.cellIndex+';'+event.srcElement.parentNode.parentNode.children(0).innerText+';'+event.srcElement.parentNode.parentNode.children(2).innerText+';'+event.srcElement.parentNode.parentNode.children(1).innerText+';'+event.srcElement.parentNode.parentNode.children(3).innerText):{}\" bgcolor='#D9D9D9' text='#656565'>");
                    str.Flush();
                    // Day heading. In this branch the only date shown anywhere is the From date.
                    str.Write("<br><br><center><b><font size='4' color='000000'>" + parinte.DateToStringMySQL(points_from.Value) + "</font></b></center>");
                    str.Flush();
                    // Cars are handled in CheckedItems order. The text of the first subitem is
                    // both the printed label and the key passed to FoaieDeParcurs.
                    for (int k = 0; k < points_car2.CheckedItems.Count; k++)
                    {
                        // Red per-car heading in the form car/date, placed before that car's
                        // detail table and totals.
                        str.Write("<br><br><b><font color='ff0000'>" + points_car2.CheckedItems[k].SubItems[0].Text + "/" + parinte.DateToStringMySQL(points_from.Value) + "</font></b><br>");
                        str.Flush();
                        // The full From and To timestamps are passed, so the query covers exactly
                        // the chosen span. fr[0] carries the detail lines and fr[1] the
                        // tab-separated totals.
                        fr = FoaieDeParcurs(points_car2.CheckedItems[k].SubItems[0].Text, parinte.DateTimeToStringMySQL(points_from.Value), parinte.DateTimeToStringMySQL(points_to.Value));
                        // Only the detail table depends on detaliat. The totals block, the sinteza
                        // row and the running sums below are produced whether or not it is
                        // checked.
                        if (detaliat.Checked)
                        {
                            // Eight header cells: cells 0 to 6 match rd[0] to rd[6], and the last
                            // cell is built from rd[7]. Cells 0 to 3 are the ones the page's
                            // mousedown handler sends back to the host.
                            str.Write("<table border='1' cellspacing='1' cellpadding='0'><tr><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Plecare", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Pozitie plecare", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Sosire", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Pozitie sosire", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Distanta", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Distanta cumulata", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Stationare", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Observatii", index_limbaj) + "</th></tr>");
                            str.Flush();
                            // Leading and trailing newlines are trimmed before splitting, so there
                            // is no empty first or last line. An fr[0] made only of newlines still
                            // yields one empty line, and the length check below skips it.
                            rw = fr[0].Trim(new char[] { '\n' }).Split(new char[] { '\n' });
                            for (int i = 0; i < rw.Length; i++)
                            {
                                // Each detail line is split on tabs; fields are used by position,
                                // not by name.
                                rd = rw[i].Split(new char[] { '\t' });
                                // Lines with fewer than eight tab fields are skipped silently
                                // instead of causing an index error.
                                if (rd.Length > 7)
                                {
                                    // rd[7] must split into at least four '~' parts, which fill
                                    // the four labelled lines of the last cell. Parts beyond the
                                    // fourth are ignored.
                                    prbp = rd[7].Split(new char[] { '~' });
                                    // Cells 4 and 5 get a ' Km' suffix. Field values are inserted
                                    // into the HTML exactly as FoaieDeParcurs returned them.
                                    str.Write("<tr><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[0] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[1] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[2] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[3] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[4] + " Km</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[5] + " Km</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[6] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Oprit", index_limbaj) + ": " + prbp[0] + "<br>Indisponibil: " + prbp[1] + "<br>Miscare: " + prbp[2] + "<br>" + setpagelang("Total", index_limbaj) + ": " + prbp[3] + "</td></tr>");
                                    str.Flush();
                                }
                            }
                            // The table is closed after the last line, even when every line was
                            // skipped, so the page can show a header-only table.
                            str.Write("</table>");
                            str.Flush();
                        }
                        // fr[1] must split into at least nine tab fields: [0] a newline-separated
                        // text, [1] to [5] numbers handed to s_to_t, [6] a number or '-', and [7]
                        // and [8], which are stored and summed below.
                        prbps = fr[1].Split(new char[] { '\t' });
                        // Field 0 is printed only if, trimmed of newlines, it is longer than six
                        // characters, and its newlines become ':'. Fields 1 to 5 go through
                        // double.Parse with the current culture and no '-' check, so they must be
                        // numeric. The engine-on line appears only when field 6 is not '-'.
                        str.Write("<br>" + ((prbps[0].Trim(new char[] { '\n' }).Length > 6) ? ("<b>" + setpagelang("Zile lipsa", index_limbaj) + ":" + prbps[0].Replace("\n", ":") + "</b><br>") : "") + "<b>" + setpagelang("Total indisponibil", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[1])) + "</b><br><b>" + setpagelang("Total stationare", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[2])) + "</b><br><b>" + setpagelang("Total deplasare", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[3])) + "</b><br>" + setpagelang("Din care", index_limbaj) + ":<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + setpagelang("Total miscare", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[4])) + "</b><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + setpagelang("Total oprire in trafic", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[5])) + "</b>" + ((prbps[6] != "-") ? ("<br><b>" + setpagelang("Total motor pornit", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[6])) + "</b>") : ""));
                        str.Flush();
                        // A forced page break follows each car's section when the page is printed.
                        str.Write("<p style='page-break-before: always'>&nbsp;</p>");
                        str.Flush();
                        // sinteza row layout: column 0 is the car, 1 the date string, 2 the raw
                        // field-0 text, and 3 to 10 the raw prbps[1] to prbps[8]. Every later
                        // table depends on these positions and on column 1 holding
                        // DateToStringMySQL output.
                        sinteza.Items.Add(new ListViewItem(new string[] { points_car2.CheckedItems[k].SubItems[0].Text, parinte.DateToStringMySQL(points_from.Value), prbps[0], prbps[1], prbps[2], prbps[3], prbps[4], prbps[5], prbps[6], prbps[7], prbps[8] }));
                        // tot[i] accumulates prbps[i + 1], with '-' counted as 0. For example, two
                        // cars with prbps[3] of 3600 and 1800 give tot[2] = 5400. Fields 7 and 8
                        // are parsed here as well, so they must be numeric or '-'.
                        for (int i = 0; i < tot.Length; i++)
                        {
                            tot[i] = tot[i] + ((prbps[i + 1] != "-") ? double.Parse(prbps[i + 1]) : 0);
                        }
                    }
                    // Day summary table with ten columns: car, field 0, six time totals passed
                    // through s_to_t, and two columns written as raw text.
                    str.Write("<B>" + setpagelang("Sinteza", index_limbaj) + " " + parinte.DateToStringMySQL(points_from.Value) + "</B><br><table border='1'><tr><th>" + setpagelang("Masina", index_limbaj) + "</th><th>" + setpagelang("Zile", index_limbaj) + "<br>" + setpagelang("lipsa", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("indisponibil", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("Stationare", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("deplasare", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("miscare", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("oprire", index_limbaj) + "</th><th>" + setpagelang("Motor", index_limbaj) + "<br>pornit</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("distanta", index_limbaj) + "</th><th>" + setpagelang("Consum", index_limbaj) + "</th></tr>");
                    str.Flush();
                    // No date filter is needed here: sinteza was cleared and every row added in
                    // this branch carries the From date.
                    for (int k = 0; k < sinteza.Items.Count; k++)
                    {
                        // Column 8 becomes 0 before s_to_t when it is '-', so a missing engine-on
                        // value is shown as s_to_t(0). An empty column 2 shows '-'; otherwise each
                        // ':' in it becomes a line break.
                        str.Write("<tr><td>" + sinteza.Items[k].SubItems[0].Text + "</td><td>" + ((sinteza.Items[k].SubItems[2].Text.Length > 0) ? (sinteza.Items[k].SubItems[2].Text.Replace(":", "<br>")) : "-") + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[3].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[4].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[5].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[6].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[7].Text)) + "</td><td>" + parinte.s_to_t(double.Parse((sinteza.Items[k].SubItems[8].Text == "-") ? ("0") : sinteza.Items[k].SubItems[8].Text)) + "</td><td>" + sinteza.Items[k].SubItems[9].Text + "</td><td>" + sinteza.Items[k].SubItems[10].Text + "</td></tr>");
                        str.Flush();
                    }
                    // tot[0] to tot[5] are formatted by s_to_t, while tot[6] and tot[7] use
                    // default double formatting. For example, distances of 12.5 and 7 print as
                    // 19.5.
                    str.Write("<tr><td>" + setpagelang("Total", index_limbaj) + "</td><td>-</td><td>" + parinte.s_to_t(tot[0]) + "</td><td>" + parinte.s_to_t(tot[1]) + "</td><td>" + parinte.s_to_t(tot[2]) + "</td><td>" + parinte.s_to_t(tot[3]) + "</td><td>" + parinte.s_to_t(tot[4]) + "</td><td>" + parinte.s_to_t(tot[5]) + "</td><td>" + tot[6] + "</td><td>" + tot[7] + "</td></tr>");
                    str.Flush();
                    // A fixed closing note ends the page. Close is followed by Dispose, and the
                    // using block disposes the writer again, which StreamWriter tolerates.
                    str.Write("</table><br><br>" + setpagelang("Obs. Consumul de carburant nu este inca implementat", index_limbaj) + "</body></html>");
                    str.Flush();
                    str.Close();
                    str.Dispose();
                    }
                }
                else
                {
                    // Multi-day branch. tosuflet and tosuflet2 hold the start and end of the
                    // current day window and are moved forward together.
                    DateTime tosuflet = points_from.Value;
                    // End of the From date: midnight of the next date minus one second, that is
                    // 23:59:59. For From = day D 08:30, the first window runs from D 08:30 to D
                    // 23:59:59.
                    DateTime tosuflet2 = parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(points_from.Value.AddDays(1)) + " 00:00:00").AddSeconds(-1);
                    using (StreamWriter str = File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "FP_dbd.html"))
                    {
                    // Same header and mousedown handler as the single-date branch, so cell clicks
                    // report the same row fields.
                    str.Write("<html>\r\n<head>\r\n<style>body, table, th, td {font-size:0.9em;}</style>\r\n<title>" + setpagelang("Foi de parcurs zilnice", index_limbaj) + "</title>\r\n<meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'>\r\n\t<script language=\"JavaScript\" id=\"clientEventHandlersJS\">\r\n\t\t<!--\r\n\t\tfunction callHostUI(sectionName)\r\n\t\t{\r\n\t\t\twindow.external.PopulateWindow(sectionName);\r\n\t\t}\r\n\t\t-->\r\n\t</script>\r\n</head>\r\n<body onmousedown=\"event.srcElement.tagName=='TD'?callHostUI('PO;'+event.srcElement.cellIndex+';'+event.srcElement.parentNode.children(0).innerText+';'+event.srcElement.parentNode.children(2).innerText+';'+event.srcElement.parentNode.children(1).innerText+';'+event.srcElement.parentNode.children(3).innerText):event.srcElement.parentNode.tagName=='TD'?callHostUI('PO;'+event.srcElement.cellIndex+';'+event.srcElement.parentNode.parentNode.children(0).innerText+';'+event.srcElement.parentNode.parentNode.children(2).innerText+';'+event.srcElement.parentNode.parentNode.children(1).innerText+';'+event.srcElement.parentNode.parentNode.children(3).innerText):{}\" bgcolor='#D9D9D9' text='#656565'>");
                    str.Flush();
                    // Reset so this first day's summary totals only its own window.
                    tot = new double[8];
                    // The heading uses the start of the first window, which is the From date.
                    str.Write("<br><br><center><b><font size='4' color='000000'>" + parinte.DateToStringMySQL(tosuflet) + "</font></b></center>");
                    str.Flush();
                    // Same per-car steps as the single-date branch. The query runs over the
                    // first-day window rather than the whole span.
                    for (int k = 0; k < points_car2.CheckedItems.Count; k++)
                    {
                        str.Write("<br><br><b><font color='ff0000'>" + points_car2.CheckedItems[k].SubItems[0].Text + "/" + parinte.DateToStringMySQL(tosuflet) + "</font></b><br>");
                        str.Flush();
                        // Each window is queried separately, so every checked car gets one
                        // FoaieDeParcurs call per day.
                        fr = FoaieDeParcurs(points_car2.CheckedItems[k].SubItems[0].Text, parinte.DateTimeToStringMySQL(tosuflet), parinte.DateTimeToStringMySQL(tosuflet2));
                        if (detaliat.Checked)
                        {
                            str.Write("<table border='1' cellspacing='1' cellpadding='0'><tr><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Plecare", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Pozitie plecare", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Sosire", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Pozitie sosire", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Distanta", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Distanta cumulata", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Stationare", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Observatii", index_limbaj) + "</th></tr>");
                            str.Flush();
                            rw = fr[0].Trim(new char[] { '\n' }).Split(new char[] { '\n' });
                            for (int i = 0; i < rw.Length; i++)
                            {
                                rd = rw[i].Split(new char[] { '\t' });
                                if (rd.Length > 7)
                                {
                                    prbp = rd[7].Split(new char[] { '~' });
                                    str.Write("<tr><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[0] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[1] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[2] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[3] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[4] + " Km</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[5] + " Km</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[6] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Oprit", index_limbaj) + ": " + prbp[0] + "<br>Indisponibil: " + prbp[1] + "<br>Miscare: " + prbp[2] + "<br>" + setpagelang("Total", index_limbaj) + ": " + prbp[3] + "</td></tr>");
                                    str.Flush();
                                }
                            }
                            str.Write("</table>");
                            str.Flush();
                        }
                        // Same nine-field totals layout and numeric requirements as in the
                        // single-date branch.
                        prbps = fr[1].Split(new char[] { '\t' });
                        str.Write("<br>" + ((prbps[0].Trim(new char[] { '\n' }).Length > 6) ? ("<b>" + setpagelang("Zile lipsa", index_limbaj) + ":" + prbps[0].Replace("\n", ":") + "</b><br>") : "") + "<b>" + setpagelang("Total indisponibil", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[1])) + "</b><br><b>" + setpagelang("Total stationare", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[2])) + "</b><br><b>" + setpagelang("Total deplasare", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[3])) + "</b><br>" + setpagelang("Din care", index_limbaj) + ":<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + setpagelang("Total miscare", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[4])) + "</b><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + setpagelang("Total oprire in trafic", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[5])) + "</b>" + ((prbps[6] != "-") ? ("<br><b>" + setpagelang("Total motor pornit", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[6])) + "</b>") : ""));
                        str.Flush();
                        str.Write("<p style='page-break-before: always'>&nbsp;</p>");
                        str.Flush();
                        // The row is tagged with the window's start date so that this day's
                        // summary can pick it out again.
                        sinteza.Items.Add(new ListViewItem(new string[] { points_car2.CheckedItems[k].SubItems[0].Text, parinte.DateToStringMySQL(tosuflet), prbps[0], prbps[1], prbps[2], prbps[3], prbps[4], prbps[5], prbps[6], prbps[7], prbps[8] }));
                        for (int i = 0; i < tot.Length; i++)
                        {
                            tot[i] = tot[i] + ((prbps[i + 1] != "-") ? double.Parse(prbps[i + 1]) : 0);
                        }
                    }
                    // Day summary header identical to the single-date one; only the date in the
                    // title differs.
                    str.Write("<B>" + setpagelang("Sinteza", index_limbaj) + " " + parinte.DateToStringMySQL(tosuflet) + "</B><br><table border='1'><tr><th>" + setpagelang("Masina", index_limbaj) + "</th><th>" + setpagelang("Zile", index_limbaj) + "<br>" + setpagelang("lipsa", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("indisponibil", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("Stationare", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("deplasare", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("miscare", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("oprire", index_limbaj) + "</th><th>" + setpagelang("Motor", index_limbaj) + "<br>pornit</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("distanta", index_limbaj) + "</th><th>" + setpagelang("Consum", index_limbaj) + "</th></tr>");
                    str.Flush();
                    for (int k = 0; k < sinteza.Items.Count; k++)
                    {
                        // sinteza keeps the rows of every earlier window, so only rows whose date
                        // column equals this window's date are listed. tot already covers just
                        // this window.
                        if (sinteza.Items[k].SubItems[1].Text == parinte.DateToStringMySQL(tosuflet))
                        {
                            str.Write("<tr><td>" + sinteza.Items[k].SubItems[0].Text + "</td><td>" + ((sinteza.Items[k].SubItems[2].Text.Length > 0) ? (sinteza.Items[k].SubItems[2].Text.Replace(":", "<br>")) : "-") + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[3].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[4].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[5].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[6].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[7].Text)) + "</td><td>" + parinte.s_to_t(double.Parse((sinteza.Items[k].SubItems[8].Text == "-") ? ("0") : sinteza.Items[k].SubItems[8].Text)) + "</td><td>" + sinteza.Items[k].SubItems[9].Text + "</td><td>" + sinteza.Items[k].SubItems[10].Text + "</td></tr>");
                            str.Flush();
                        }
                    }
                    // Totals row for the first day only, built from tot as reset at the start of
                    // the window.
                    str.Write("<tr><td>" + setpagelang("Total", index_limbaj) + "</td><td>-</td><td>" + parinte.s_to_t(tot[0]) + "</td><td>" + parinte.s_to_t(tot[1]) + "</td><td>" + parinte.s_to_t(tot[2]) + "</td><td>" + parinte.s_to_t(tot[3]) + "</td><td>" + parinte.s_to_t(tot[4]) + "</td><td>" + parinte.s_to_t(tot[5]) + "</td><td>" + tot[6] + "</td><td>" + tot[7] + "</td></tr>");
                    str.Flush();
                    // Page break after each day summary so that the next day starts a new printed
                    // page.
                    str.Write("</table><p style='page-break-before: always'>&nbsp;</p>");
                    str.Flush();
                    // Repeats while the current window ends before 23:59:59 of the day before the
                    // To date, covering each middle day. Trace for From D 08:30 and To D+2 17:00:
                    // D 23:59:59 < D+1 23:59:59, so one pass covers D+1; then D+1 23:59:59 is not
                    // less than itself and the loop stops. With To on D+1, the loop does not run.
                    while (tosuflet2 < parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(points_to.Value) + " 00:00:00").AddSeconds(-1))
                    {
                        // The next start is the previous end plus two seconds, so D 23:59:59
                        // becomes D+1 00:00:01.
                        tosuflet = tosuflet2.AddSeconds(2);
                        // The end moves forward exactly one day, for example from D 23:59:59 to
                        // D+1 23:59:59. It therefore stays at 23:59:59, which the loop condition
                        // depends on.
                        tosuflet2 = tosuflet2.AddDays(1);
                        // Per-window totals start again from zero for each middle day.
                        tot = new double[8];
                        str.Write("<br><br><center><b><font size='4' color='000000'>" + parinte.DateToStringMySQL(tosuflet) + "</font></b></center>");
                        str.Flush();
                        for (int k = 0; k < points_car2.CheckedItems.Count; k++)
                        {
                            str.Write("<br><br><b><font color='ff0000'>" + points_car2.CheckedItems[k].SubItems[0].Text + "/" + parinte.DateToStringMySQL(tosuflet) + "</font></b><br>");
                            str.Flush();
                            // Middle-day query for this car over the window from 00:00:01 to
                            // 23:59:59.
                            fr = FoaieDeParcurs(points_car2.CheckedItems[k].SubItems[0].Text, parinte.DateTimeToStringMySQL(tosuflet), parinte.DateTimeToStringMySQL(tosuflet2));
                            if (detaliat.Checked)
                            {
                                str.Write("<table border='1' cellspacing='1' cellpadding='0'><tr><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Plecare", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Pozitie plecare", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Sosire", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Pozitie sosire", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Distanta", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Distanta cumulata", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Stationare", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Observatii", index_limbaj) + "</th></tr>");
                                str.Flush();
                                rw = fr[0].Trim(new char[] { '\n' }).Split(new char[] { '\n' });
                                for (int i = 0; i < rw.Length; i++)
                                {
                                    rd = rw[i].Split(new char[] { '\t' });
                                    if (rd.Length > 7)
                                    {
                                        prbp = rd[7].Split(new char[] { '~' });
                                        str.Write("<tr><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[0] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[1] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[2] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[3] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[4] + " Km</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[5] + " Km</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[6] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Oprit", index_limbaj) + ": " + prbp[0] + "<br>Indisponibil: " + prbp[1] + "<br>Miscare: " + prbp[2] + "<br>" + setpagelang("Total", index_limbaj) + ": " + prbp[3] + "</td></tr>");
                                        str.Flush();
                                    }
                                }
                                str.Write("</table>");
                                str.Flush();
                            }
                            prbps = fr[1].Split(new char[] { '\t' });
                            // Same totals block as the other windows: fields 1 to 5 must be
                            // numeric, and the engine-on line is skipped when field 6 is '-'.
                            str.Write("<br>" + ((prbps[0].Trim(new char[] { '\n' }).Length > 6) ? ("<b>" + setpagelang("Zile lipsa", index_limbaj) + ":" + prbps[0].Replace("\n", ":") + "</b><br>") : "") + "<b>" + setpagelang("Total indisponibil", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[1])) + "</b><br><b>" + setpagelang("Total stationare", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[2])) + "</b><br><b>" + setpagelang("Total deplasare", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[3])) + "</b><br>" + setpagelang("Din care", index_limbaj) + ":<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + setpagelang("Total miscare", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[4])) + "</b><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + setpagelang("Total oprire in trafic", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[5])) + "</b>" + ((prbps[6] != "-") ? ("<br><b>" + setpagelang("Total motor pornit", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[6])) + "</b>") : ""));
                            str.Flush();
                            str.Write("<p style='page-break-before: always'>&nbsp;</p>");
                            str.Flush();
                            // Tagged with the middle day's date for the date filter below and for
                            // the per-car section at the end.
                            sinteza.Items.Add(new ListViewItem(new string[] { points_car2.CheckedItems[k].SubItems[0].Text, parinte.DateToStringMySQL(tosuflet), prbps[0], prbps[1], prbps[2], prbps[3], prbps[4], prbps[5], prbps[6], prbps[7], prbps[8] }));
                            for (int i = 0; i < tot.Length; i++)
                            {
                                tot[i] = tot[i] + ((prbps[i + 1] != "-") ? double.Parse(prbps[i + 1]) : 0);
                            }
                        }
                        str.Write("<B>" + setpagelang("Sinteza", index_limbaj) + " " + parinte.DateToStringMySQL(tosuflet) + "</B><br><table border='1'><tr><th>" + setpagelang("Masina", index_limbaj) + "</th><th>" + setpagelang("Zile", index_limbaj) + "<br>" + setpagelang("lipsa", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("indisponibil", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("Stationare", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("deplasare", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("miscare", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("oprire", index_limbaj) + "</th><th>" + setpagelang("Motor", index_limbaj) + "<br>pornit</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("distanta", index_limbaj) + "</th><th>" + setpagelang("Consum", index_limbaj) + "</th></tr>");
                        str.Flush();
                        for (int k = 0; k < sinteza.Items.Count; k++)
                        {
                            // The date filter limits this table to the current middle day, while
                            // tot holds the matching totals.
                            if (sinteza.Items[k].SubItems[1].Text == parinte.DateToStringMySQL(tosuflet))
                            {
                                str.Write("<tr><td>" + sinteza.Items[k].SubItems[0].Text + "</td><td>" + ((sinteza.Items[k].SubItems[2].Text.Length > 0) ? (sinteza.Items[k].SubItems[2].Text.Replace(":", "<br>")) : "-") + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[3].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[4].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[5].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[6].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[7].Text)) + "</td><td>" + parinte.s_to_t(double.Parse((sinteza.Items[k].SubItems[8].Text == "-") ? ("0") : sinteza.Items[k].SubItems[8].Text)) + "</td><td>" + sinteza.Items[k].SubItems[9].Text + "</td><td>" + sinteza.Items[k].SubItems[10].Text + "</td></tr>");
                                str.Flush();
                            }
                        }
                        str.Write("<tr><td>" + setpagelang("Total", index_limbaj) + "</td><td>-</td><td>" + parinte.s_to_t(tot[0]) + "</td><td>" + parinte.s_to_t(tot[1]) + "</td><td>" + parinte.s_to_t(tot[2]) + "</td><td>" + parinte.s_to_t(tot[3]) + "</td><td>" + parinte.s_to_t(tot[4]) + "</td><td>" + parinte.s_to_t(tot[5]) + "</td><td>" + tot[6] + "</td><td>" + tot[7] + "</td></tr>");
                        str.Flush();
                        // Page break after each middle-day summary.
                        str.Write("</table><p style='page-break-before: always'>&nbsp;</p>");
                        str.Flush();
                    }
                    // Last window: it starts two seconds after the previous end, at 00:00:01 of
                    // the To date, and ends at the exact To time. For To = D+2 17:00 the window
                    // runs from D+2 00:00:01 to D+2 17:00.
                    tosuflet = tosuflet2.AddSeconds(2);
                    tosuflet2 = points_to.Value;
                    // Totals reset for the last day.
                    tot = new double[8];
                    str.Write("<br><br><center><b><font size='4' color='000000'>" + parinte.DateToStringMySQL(tosuflet) + "</font></b></center><br><br>");
                    str.Flush();
                    for (int k = 0; k < points_car2.CheckedItems.Count; k++)
                    {
                        str.Write("<br><br><b><font color='ff0000'>" + points_car2.CheckedItems[k].SubItems[0].Text + "/" + parinte.DateToStringMySQL(tosuflet) + "</font></b><br>");
                        str.Flush();
                        // Last-day query for each car over the partial final window.
                        fr = FoaieDeParcurs(points_car2.CheckedItems[k].SubItems[0].Text, parinte.DateTimeToStringMySQL(tosuflet), parinte.DateTimeToStringMySQL(tosuflet2));
                        if (detaliat.Checked)
                        {
                            str.Write("<table border='1' cellspacing='1' cellpadding='0'><tr><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Plecare", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Pozitie plecare", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Sosire", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Pozitie sosire", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Distanta", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Distanta cumulata", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Stationare", index_limbaj) + "</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Observatii", index_limbaj) + "</th></tr>");
                            str.Flush();
                            rw = fr[0].Trim(new char[] { '\n' }).Split(new char[] { '\n' });
                            for (int i = 0; i < rw.Length; i++)
                            {
                                rd = rw[i].Split(new char[] { '\t' });
                                if (rd.Length > 7)
                                {
                                    prbp = rd[7].Split(new char[] { '~' });
                                    str.Write("<tr><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[0] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[1] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[2] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[3] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[4] + " Km</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[5] + " Km</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + rd[6] + "</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Oprit", index_limbaj) + ": " + prbp[0] + "<br>Indisponibil: " + prbp[1] + "<br>Miscare: " + prbp[2] + "<br>" + setpagelang("Total", index_limbaj) + ": " + prbp[3] + "</td></tr>");
                                    str.Flush();
                                }
                            }
                            str.Write("</table>");
                            str.Flush();
                        }
                        prbps = fr[1].Split(new char[] { '\t' });
                        str.Write("<br>" + ((prbps[0].Trim(new char[] { '\n' }).Length > 6) ? ("<b>" + setpagelang("Zile lipsa", index_limbaj) + ":" + prbps[0].Replace("\n", ":") + "</b><br>") : "") + "<b>" + setpagelang("Total indisponibil", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[1])) + "</b><br><b>" + setpagelang("Total stationare", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[2])) + "</b><br><b>" + setpagelang("Total deplasare", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[3])) + "</b><br>" + setpagelang("Din care", index_limbaj) + ":<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + setpagelang("Total miscare", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[4])) + "</b><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + setpagelang("Total oprire in trafic", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[5])) + "</b>" + ((prbps[6] != "-") ? ("<br><b>" + setpagelang("Total motor pornit", index_limbaj) + ": " + parinte.s_to_t(double.Parse(prbps[6])) + "</b>") : ""));
                        str.Flush();
                        str.Write("<p style='page-break-before: always'>&nbsp;</p>");
                        str.Flush();
                        // Rows tagged with the To date, so they are the last entries for each car
                        // in sinteza.
                        sinteza.Items.Add(new ListViewItem(new string[] { points_car2.CheckedItems[k].SubItems[0].Text, parinte.DateToStringMySQL(tosuflet), prbps[0], prbps[1], prbps[2], prbps[3], prbps[4], prbps[5], prbps[6], prbps[7], prbps[8] }));
                        for (int i = 0; i < tot.Length; i++)
                        {
                            tot[i] = tot[i] + ((prbps[i + 1] != "-") ? double.Parse(prbps[i + 1]) : 0);
                        }
                    }
                    // Summary for the last day, built the same way as the earlier day summaries.
                    str.Write("<B>" + setpagelang("Sinteza", index_limbaj) + " " + parinte.DateToStringMySQL(tosuflet) + "</B><br><table border='1'><tr><th>" + setpagelang("Masina", index_limbaj) + "</th><th>" + setpagelang("Zile", index_limbaj) + "<br>" + setpagelang("lipsa", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("indisponibil", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("Stationare", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("deplasare", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("miscare", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("oprire", index_limbaj) + "</th><th>" + setpagelang("Motor", index_limbaj) + "<br>pornit</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("distanta", index_limbaj) + "</th><th>" + setpagelang("Consum", index_limbaj) + "</th></tr>");
                    str.Flush();
                    for (int k = 0; k < sinteza.Items.Count; k++)
                    {
                        // Filtering by date again. The last window's date differs from every
                        // earlier window's date, so only the final day's rows match.
                        if (sinteza.Items[k].SubItems[1].Text == parinte.DateToStringMySQL(tosuflet))
                        {
                            str.Write("<tr><td>" + sinteza.Items[k].SubItems[0].Text + "</td><td>" + ((sinteza.Items[k].SubItems[2].Text.Length > 0) ? (sinteza.Items[k].SubItems[2].Text.Replace(":", "<br>")) : "-") + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[3].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[4].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[5].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[6].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[k].SubItems[7].Text)) + "</td><td>" + parinte.s_to_t(double.Parse((sinteza.Items[k].SubItems[8].Text == "-") ? ("0") : sinteza.Items[k].SubItems[8].Text)) + "</td><td>" + sinteza.Items[k].SubItems[9].Text + "</td><td>" + sinteza.Items[k].SubItems[10].Text + "</td></tr>");
                            str.Flush();
                        }
                    }
                    // Totals row for the final day from the freshly reset tot.
                    str.Write("<tr><td>" + setpagelang("Total", index_limbaj) + "</td><td>-</td><td>" + parinte.s_to_t(tot[0]) + "</td><td>" + parinte.s_to_t(tot[1]) + "</td><td>" + parinte.s_to_t(tot[2]) + "</td><td>" + parinte.s_to_t(tot[3]) + "</td><td>" + parinte.s_to_t(tot[4]) + "</td><td>" + parinte.s_to_t(tot[5]) + "</td><td>" + tot[6] + "</td><td>" + tot[7] + "</td></tr>");
                    str.Flush();
                    // Page break before the per-car section.
                    str.Write("</table><p style='page-break-before: always'>&nbsp;</p>");
                    str.Flush();
                    // Per-car section, produced only on multi-day runs: one table per checked car
                    // listing each of its days from sinteza.
                    str.Write("<br><br><center><b><font size='4' color='000000'>" + setpagelang("Sinteza masini", index_limbaj) + "</font></b></center><br><br>");
                    str.Flush();
                    for (int k = 0; k < points_car2.CheckedItems.Count; k++)
                    {
                        // Reset for each car so that totals do not carry over from one car to the
                        // next.
                        ziutot = new double[8];
                        // The first column is the day, since each table covers a single car.
                        // Otherwise the columns match the day summary tables.
                        str.Write("<br><br><b><font color='ff0000'>" + points_car2.CheckedItems[k].SubItems[0].Text + "</font></b><br><table border='1'><tr><th>" + setpagelang("Ziua", index_limbaj) + "</th><th>" + setpagelang("Zile", index_limbaj) + "<br>" + setpagelang("lipsa", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("indisponibil", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("Stationare", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("deplasare", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("miscare", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("oprire", index_limbaj) + "</th><th>" + setpagelang("Motor", index_limbaj) + "<br>" + setpagelang("pornit", index_limbaj) + "</th><th>" + setpagelang("Total", index_limbaj) + "<br>" + setpagelang("distanta", index_limbaj) + "</th><th>" + setpagelang("Consum", index_limbaj) + "</th></tr>");
                        str.Flush();
                        // Rows are matched by the car text in column 0, so they come out in the
                        // order they were added, day by day. Two checked cars with the same text
                        // would each list the rows of both.
                        for (int i = 0; i < sinteza.Items.Count; i++)
                            if (sinteza.Items[i].SubItems[0].Text == points_car2.CheckedItems[k].SubItems[0].Text)
                            {
                                // Column 1 holds the window's start date, so each day appears once
                                // per car.
                                str.Write("<tr><td>" + sinteza.Items[i].SubItems[1].Text + "</td><td>" + ((sinteza.Items[i].SubItems[2].Text.Length > 0) ? (sinteza.Items[i].SubItems[2].Text.Replace(":", "<br>")) : "-") + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[i].SubItems[3].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[i].SubItems[4].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[i].SubItems[5].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[i].SubItems[6].Text)) + "</td><td>" + parinte.s_to_t(double.Parse(sinteza.Items[i].SubItems[7].Text)) + "</td><td>" + parinte.s_to_t(double.Parse((sinteza.Items[i].SubItems[8].Text == "-") ? ("0") : sinteza.Items[i].SubItems[8].Text)) + "</td><td>" + sinteza.Items[i].SubItems[9].Text + "</td><td>" + sinteza.Items[i].SubItems[10].Text + "</td></tr>");
                                str.Flush();
                                for (int j = 0; j < ziutot.Length; j++)
                                {
                                    // ziutot[j] sums column j + 3, which is prbps[j + 1], with '-'
                                    // counted as 0. For example, three days of 7200, 0 and 3600 in
                                    // column 4 give ziutot[1] = 10800.
                                    ziutot[j] = ziutot[j] + ((sinteza.Items[i].SubItems[j + 3].Text != "-") ? double.Parse(sinteza.Items[i].SubItems[j + 3].Text) : 0);
                                }
                            }
                        // Car totals row: ziutot[0] to ziutot[5] go through s_to_t, while
                        // ziutot[6] and ziutot[7] are written as plain numbers.
                        str.Write("<tr><td>" + setpagelang("Total", index_limbaj) + "</td><td>-</td><td>" + parinte.s_to_t(ziutot[0]) + "</td><td>" + parinte.s_to_t(ziutot[1]) + "</td><td>" + parinte.s_to_t(ziutot[2]) + "</td><td>" + parinte.s_to_t(ziutot[3]) + "</td><td>" + parinte.s_to_t(ziutot[4]) + "</td><td>" + parinte.s_to_t(ziutot[5]) + "</td><td>" + ziutot[6] + "</td><td>" + ziutot[7] + "</td></tr>");
                        str.Flush();
                        // A page break separates car tables, with no trailing break after the last
                        // one.
                        if (k < points_car2.CheckedItems.Count - 1)
                        {
                            str.Write("</table><p style='page-break-before: always'>&nbsp;</p>");
                            str.Flush();
                        }
                        else
                        {
                            str.Write("</table>");
                            str.Flush();
                        }
                    }
                    // Closing note, after which the writer is closed. The using block disposes it
                    // once more.
                    str.Write("<br><br>" + setpagelang("Obs. Consumul de carburant nu este inca implementat", index_limbaj) + "</body></html>");
                    str.Flush();
                    str.Close();
                    str.Dispose();
                    }
                }
                // Form_ie receives parinte and the path just written. The file is complete by this
                // point because the using block has closed the writer.
                Form_ie fie = new Form_ie(parinte, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "FP_dbd.html");
                // pozs is cleared and then refilled from columns 1, 2 and 8 of points_list, one
                // row per item and in the same order.
                fie.pozs.Items.Clear();
                for (int i = 0; i < points_list.Items.Count; i++)
                {
                    fie.pozs.Items.Add(new ListViewItem(new string[] { points_list.Items[i].SubItems[1].Text, points_list.Items[i].SubItems[2].Text, points_list.Items[i].SubItems[8].Text }));
                }
                // These Form_ie inputs and buttons are hidden before display.
                fie.inputTextBox1.Visible = false;
                fie.inputTextBox2.Visible = false;
                fie.nms.Visible = false;
                fie.button1.Visible = false;
                fie.xpButton1.Visible = false;
                // Show opens the window modelessly, so the handler returns right away while the
                // report stays open.
                fie.Show();
            }
        }
	}
}
