/*
 * Builds a per-vehicle trip sheet for every checked scheduled action whose first column reads "Foi
 * Parcurs", saves it as an HTML page and passes it on to a server. For each such action the
 * handler copies the action's vehicle and time range into the points controls. It then walks every
 * day in the range and fills points_list from that day's stop file, adding a client or
 * nearest-client note to each stop. A second pass over points_list turns consecutive stops into
 * table rows, each running from one stop's end to the next stop's start, with the distance summed
 * from the trip files of the days in between. The page goes to UploadFilesToRemoteUrl, and then a
 * server page is requested with the action's recipient; the points controls and the page file are
 * shared, and each handled action overwrites them in turn.
 */
namespace SELNODEX 
{
    using System;

    using System.IO;


    using System.Net;

    using System.Web;






    using System.Windows.Forms;


    using Joaqs.UI;


    public partial class alte_rapoarte : Form {

        /// <summary>
        /// Checked actions are handled in list order, and each one rebuilds points_list and the
        /// page from scratch, so only the last handled action's page remains on disk.
        /// </summary>
        private void xpButton13_Click(object sender, EventArgs e) {
            for (int i = 0; i < this.lista_actiuni.CheckedItems.Count; i++) {
                // Only actions labelled exactly "Foi Parcurs" in column 0 are handled; any other
                // checked action is passed over without a message.
                if (this.lista_actiuni.CheckedItems[i].SubItems[0].Text == "Foi Parcurs") {
                    //selectat unul din vehicule ?
                    for (int v = 0; v < this.points_car2.Items.Count; v++) {
                        // Column 2 of the action names the vehicle, and it must equal column 0 of
                        // a vehicle row exactly, case and dashes included. The later file matching
                        // ignores case and dashes, but this selection does not, so a mismatch here
                        // leaves every vehicle unchecked and the sheet comes out empty.
                        if (this.points_car2.Items[v].SubItems[0].Text == this.lista_actiuni.CheckedItems[i].SubItems[2].Text) {
                            this.points_car2.Items[v].Checked = true;
                        } else {
                            this.points_car2.Items[v].Checked = false;
                        }
                    }

                    //interval ora
                    this.points_from.Value = this.action_from.Value;
                    // The action's own period replaces whatever the points pickers held, so the
                    // stop selection and every segment below use the action's From and To.
                    this.points_to.Value = this.action_to.Value;
                    // Equal times pass this check, and it runs after the vehicle selection has
                    // already been changed, so that selection stays as set.
                    if (this.points_from.Value > this.points_to.Value) {
                        MessageBox.Show("\"From\" must be before \"To\"");
                        // This return leaves the whole handler, so any checked actions after this
                        // one are not processed either.
                        return;
                    }

                    //lista raport activitate statii
                    this.points_list.Items.Clear();
                    // A fresh sort manager is bound to the emptied list with sorting off, so rows
                    // keep the order in which they are added below; the report pass depends on
                    // that order to group rows by vehicle and to pair each stop with the previous
                    // one.
                    this.rap_sortMgr1 = new ListViewSortManager(this.points_list, new System.Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);
                    DateTime xIstart = new DateTime();
                    // Collects the days whose stop file is absent, one per line after a leading
                    // newline, for the warning shown after the loop.
                    string zilelipsa = "\n";
                    // The cursor keeps the time of day of From as it advances; the loop test only
                    // uses midnight of its day.
                    xIstart = this.points_from.Value;
                    //parcurg fiecare zi intre cele doua selectate
                    while (DateTime.Parse(parinte.DateToStringMySQL(xIstart) + " 00:00:00") <= this.points_to.Value) {
                        // Stop files live under conflicte/zile/year/month/day/temp in the working
                        // directory, with month and day written without leading zeros, such as 4
                        // and 7.
                        if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + xIstart.Year.ToString() + Path.DirectorySeparatorChar + xIstart.Month.ToString() + Path.DirectorySeparatorChar + xIstart.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_stationari.txt")) {
                            StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + xIstart.Year.ToString() + Path.DirectorySeparatorChar + xIstart.Month.ToString() + Path.DirectorySeparatorChar + xIstart.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_stationari.txt");
                            string read = null;
                            string[] pl;
                            while ((read = sr.ReadLine()) != null) {
                                // Stop line columns used: 0 date, 1 vehicle, 3 start time, 4 end
                                // time, 5 and 6 a position passed to parinte.dis_2p, 7 a number
                                // later shown through parinte.s_to_t, and 8 to 10 the area, POI
                                // and street texts.
                                pl = read.Split('\t');
                                // A stop is kept if it overlaps the period at all: its end (column
                                // 4) is not before From and its start (column 3) is not after To.
                                // Both times are read as clock times on the cursor day, and an end
                                // earlier than the start is taken as falling on the next day.
                                DateTime plStart = DateTime.Parse(parinte.DateToStringMySQL(xIstart) + " " + pl[3]);
                                DateTime plEnd = DateTime.Parse(parinte.DateToStringMySQL(xIstart) + " " + pl[4]);
                                // For a stop from 23:40 to 00:15 the end becomes 00:15 of the next
                                // day, so the stop spans 35 minutes rather than a negative length.
                                if (plEnd < plStart) plEnd = plEnd.AddDays(1);
                                if (plEnd >= this.points_from.Value && plStart <= this.points_to.Value) {
                                    // Every checked vehicle is compared, so a stop line yields one
                                    // row for each checked vehicle whose name matches it.
                                    int v = 0;
                                    bool v2 = true;
                                    while (v < this.points_car2.CheckedItems.Count && v2) {
                                        // Names match while ignoring dashes and case, so "AB-12"
                                        // and "ab12" count as the same vehicle.
                                        if (pl[1].Replace("-", "").ToLower() == this.points_car2.Items[this.points_car2.CheckedIndices[v]].SubItems[0].Text.Replace("-", "").ToLower()) {
                                            string cmas = "";
                                            bool cmass = true;

                                            // C.M.A.C ?
                                            double d_cm = 10000000;
                                            string cmacNume = "";
                                            // clienti.txt is read again from its start for every
                                            // matching stop; its columns 0 (name), 5 and 6
                                            // (limits) and 9 and 10 (position) are used.
                                            StreamReader cmacSr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt");
                                            string cmacRead = null;
                                            string[] cmacPl;
                                            while ((cmacRead = cmacSr.ReadLine()) != null) {
                                                cmacPl = cmacRead.Split('\t');
                                                double[] served_position = new double[] { double.Parse(cmacPl[9]), double.Parse(cmacPl[10]) };
                                                // Distance between the client's position and the
                                                // stop's columns 5 and 6, as computed by
                                                // parinte.dis_2p.
                                                double dc = parinte.dis_2p(served_position[0], served_position[1], double.Parse(pl[5]), double.Parse(pl[6]));
                                                if (dc < d_cm) {
                                                    d_cm = dc;
                                                    cmacNume = cmacPl[0];
                                                }
                                                // A client is named when the stop lies within the
                                                // client's column 5 distance and the client's column
                                                // 6 value does not exceed the stop's column 7; if
                                                // several clients qualify, the last one in the file
                                                // wins.
                                                if (dc <= (int.Parse(cmacPl[5])) && (int.Parse(cmacPl[6])) <= (int.Parse(pl[7]))) {
                                                    cmass = false;
                                                    cmas = "Client: " + cmacPl[0];
                                                }
                                            }
                                            cmacSr.Close();
                                            // With no qualifying client, the nearest one is noted
                                            // only when it is closer than 100; Math.Round on a
                                            // decimal rounds halves to even, so 42.5 gives 42 and
                                            // 42.6 gives "CMAC: 43(name)".
                                            if (cmass) {
                                                if (d_cm < 100) {
                                                    cmas = "CMAC: " + Math.Round((decimal)d_cm, 0).ToString() + "(" + cmacNume + ")";
                                                } else {
                                                    cmas = "";
                                                }
                                            }

                                            // Row layout that the report pass reads: 0 vehicle, 1
                                            // start date-time, 2 end date-time (dated the next day
                                            // when the end was shifted), 3 to 5 area, POI and
                                            // street, 6 empty, 7 the stop's column 7, 8 position
                                            // as "a;b", and 9 the client note.
                                            this.points_list.Items.Add(new ListViewItem(new string[] { this.points_car2.Items[this.points_car2.CheckedIndices[v]].SubItems[0].Text, pl[0] + " " + pl[3], (plEnd.Date > plStart.Date ? parinte.DateToStringMySQL(plEnd) : pl[0]) + " " + pl[4], pl[8], pl[9], pl[10], "", pl[7], pl[5] + ";" + pl[6], cmas }));
                                        }

                                        v++;
                                    } //while
                                } //primire parametri
                            } //while
                            sr.Close(); //fisier pozitii
                        } else {
                            // A missing day is only recorded here; the walk goes on with the next
                            // day.
                            zilelipsa = zilelipsa + parinte.DateToString(xIstart) + "\n";
                        }
                        xIstart = xIstart.AddDays(1);
                    } //buclez zilele
                    // Trimming removes the leading and trailing newlines, so the warning appears
                    // only when at least one day is listed and the joined list is longer than six
                    // characters.
                    if (zilelipsa.Trim(new char[] { '\n' }).Length > 6) {
                        MessageBox.Show("Nu aveti back-up-ul facut sau nu aveti generate conflictele pentru zilele:" + "\n" + zilelipsa);
                    }

                    //raportare
                    string carc = "";
                    // kmzilc holds one segment's distance, and kmtotalc is the running total for
                    // the current vehicle, which restarts whenever a new vehicle table begins.
                    double kmzilc = 0;
                    double kmtotalc = 0;
                    string statiic = "";
                    string pozitiiadresec = "";
                    string lip = "\n";
                    // The body's mousedown handler acts on a click in a table cell or on an
                    // element inside one: it sends "PO;", the cell's column index and the texts of
                    // the row's first and third cells (departure and arrival) to
                    // window.external.PopulateWindow of the hosting browser control; any other
                    // click does nothing.
                    string fisierHTML = "<html>\r\n<head>\r\n<title>" + setpagelang("Raport foaie parcurs", index_limbaj) + "</title>\r\n<meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'>\r\n\t<script language=\"JavaScript\" id=\"clientEventHandlersJS\">\r\n\t\t<!--\r\n\t\tfunction callHostUI(sectionName)\r\n\t\t{\r\n\t\t\twindow.external.PopulateWindow(sectionName);\r\n\t\t}\r\n\t\t-->\r\n\t</script>\r\n</head>\r\n<body onmousedown=\"event.srcElement.tagName=='TD'?callHostUI('PO;'+event.srcElement.cellIndex+';'+event.srcElement.parentNode.children(0).innerText+';'+event.srcElement.parentNode.children(2).innerText):event.srcElement.parentNode.tagName=='TD'?callHostUI('PO;'+event.srcElement.cellIndex+';'+event.srcElement.parentNode.parentNode.children(0).innerText+';'+event.srcElement.parentNode.parentNode.children(2).innerText):{}\" bgcolor='#D9D9D9' text='#656565'>";
                    DateTime xIz = new DateTime();
                    DateTime xIz2 = new DateTime();
                    // Each row produces the segment that ends at its own stop, so a vehicle with n
                    // listed stops gives n segments plus at most one closing segment up to To.
                    for (int i2 = 0; i2 < this.points_list.Items.Count; i2++) {
                        // carc holds the previous row's vehicle; a change starts a new table, and
                        // only the very first vehicle (carc still empty) skips closing a previous
                        // one.
                        if (this.points_list.Items[i2].SubItems[0].Text != carc) {
                            if (carc == "") {
                                fisierHTML = fisierHTML + "<b><font color='ff0000'>" + this.points_list.Items[i2].SubItems[0].Text + "</font></b><br>" +
"<table border='1' cellspacing='1' cellpadding='0'><tr>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Plecare", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Pozitie plecare", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Sosire", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Pozitie sosire", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Distanta", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Distanta cumulata", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Stationare", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Observatii", index_limbaj) + "</th></tr>";
                            } else {
                                // Closing segment for the previous vehicle: it runs from the end
                                // of that vehicle's last stop to the report's To, and its arrival
                                // position is "-" because no later stop exists.
                                xIz = parinte.StringMySQLToDateTime(this.points_list.Items[i2 - 1].SubItems[2].Text);
                                xIz2 = this.points_to.Value;
                                // When the previous vehicle's last stop ends at or after To, no
                                // closing row is written and its table is simply closed in the
                                // else branch.
                                if (xIz < xIz2) {
                                    //completare date..sfarsit activitati..pana la limita raport 
                                    xIstart = xIz;
                                    string poslimit = "-";
                                    pozitiiadresec = "";
                                    if (this.points_list.Items[i2 - 1].SubItems[3].Text.Length > 0) pozitiiadresec = "Area: " + this.points_list.Items[i2 - 1].SubItems[3].Text;
                                    if (this.points_list.Items[i2 - 1].SubItems[4].Text.Length > 0) pozitiiadresec = pozitiiadresec + (pozitiiadresec.Length > 0 ? "<br>" : "") + "POI: " + this.points_list.Items[i2 - 1].SubItems[4].Text;
                                    if (this.points_list.Items[i2 - 1].SubItems[5].Text.Length > 0) pozitiiadresec = pozitiiadresec + (pozitiiadresec.Length > 0 ? "<br>" : "") + "Street: " + this.points_list.Items[i2 - 1].SubItems[5].Text;
                                    //calcul distanta
                                    lip = "\n";
                                    kmzilc = 0;
                                    // The same day walk as in the stop pass: every day from the
                                    // segment start's date up to the day holding To has its trip
                                    // file read.
                                    while (DateTime.Parse(parinte.DateToStringMySQL(xIstart) + " 00:00:00") <= xIz2) {
                                        if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + xIstart.Year.ToString() + Path.DirectorySeparatorChar + xIstart.Month.ToString() + Path.DirectorySeparatorChar + xIstart.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_deplasare.txt")) {
                                            StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + xIstart.Year.ToString() + Path.DirectorySeparatorChar + xIstart.Month.ToString() + Path.DirectorySeparatorChar + xIstart.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_deplasare.txt");
                                            string read = null;
                                            string[] pl;
                                            while ((read = sr.ReadLine()) != null) {
                                                pl = read.Split('\t');
                                                // A trip line counts only when column 2 is
                                                // "deplasare" in any case, column 1 names the same
                                                // vehicle (ignoring dashes and case), and the trip's
                                                // start and end times (columns 4 and 5), placed on
                                                // the cursor day, both lie inside the segment; its
                                                // column 6 is then added.
                                                if (pl[2].ToLower() == "deplasare" && pl[1].Replace("-", "").ToLower() == this.points_list.Items[i2 - 1].SubItems[0].Text.Replace("-", "").ToLower() && DateTime.Parse(parinte.DateToStringMySQL(xIstart) + " " + pl[4]) >= xIz && DateTime.Parse(parinte.DateToStringMySQL(xIstart) + " " + pl[5]) <= xIz2) {
                                                    kmzilc = kmzilc + double.Parse(pl[6]);
                                                }
                                            } //while
                                            sr.Close(); //fisier raport deplasare
                                        } else {
                                            lip = lip + parinte.DateToString(xIstart) + "\n";
                                        }
                                        xIstart = xIstart.AddDays(1);
                                    } //buclez zilele
                                    // The summed column 6 is divided by 1000 and shown with a Km
                                    // suffix; for example, 2500 and 1300 give 3.8, which is
                                    // printed as "3,8 Km" after any dot is replaced by a comma.
                                    kmzilc = kmzilc / 1000;
                                    kmtotalc = kmtotalc + kmzilc;
                                    //scrie datele
                                    fisierHTML = fisierHTML + "<tr>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + parinte.DateTimeToStringMySQL(xIz) + "</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + pozitiiadresec + "</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + parinte.DateTimeToStringMySQL(xIz2) + "</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + poslimit + "</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + kmzilc.ToString().Replace(".", ",") + " Km</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + kmtotalc.ToString().Replace(".", ",") + " Km</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>-</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + (lip.Trim(new char[] { '\n' }).Length > 6 ? setpagelang("Zile lipsa", index_limbaj) + ":" + lip.Replace("\n", ":") : "-") + "</td></tr></table><br><br>";
                                    fisierHTML = fisierHTML + "<b><font color='ff0000'>" + this.points_list.Items[i2].SubItems[0].Text + "</font></b><br>" +
"<table border='1' cellspacing='1' cellpadding='0'><tr>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Plecare", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Pozitie plecare", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Sosire", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Pozitie sosire", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Distanta", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Distanta cumulata", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Stationare", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Observatii", index_limbaj) + "</th></tr>";
                                    // The running total restarts so that the next vehicle's
                                    // cumulative column counts only its own segments.
                                    kmtotalc = 0;
                                    //end completare..
                                } else {
                                    //scrie trecere la masina noua 
                                    fisierHTML = fisierHTML + "</table><br><br>" + "<b><font color='ff0000'>" + this.points_list.Items[i2].SubItems[0].Text + "</font></b><br>" +
"<table border='1' cellspacing='1' cellpadding='0'><tr>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Plecare", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Pozitie plecare", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Sosire", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Pozitie sosire", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Distanta", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Distanta cumulata", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Stationare", index_limbaj) + "</th>" +
"<th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + setpagelang("Observatii", index_limbaj) + "</th></tr>";
                                    kmtotalc = 0;
                                }
                            } // !=""
                              //statie noua..
                            xIz = this.points_from.Value;
                            xIz2 = parinte.StringMySQLToDateTime(this.points_list.Items[i2].SubItems[1].Text);
                            xIstart = xIz;
                            pozitiiadresec = "-";
                            statiic = "";
                            if (this.points_list.Items[i2].SubItems[3].Text.Length > 0) statiic = "Area: " + this.points_list.Items[i2].SubItems[3].Text;
                            if (this.points_list.Items[i2].SubItems[4].Text.Length > 0) statiic = statiic + (statiic.Length > 0 ? "<br>" : "") + "POI: " + this.points_list.Items[i2].SubItems[4].Text;
                            if (this.points_list.Items[i2].SubItems[5].Text.Length > 0) statiic = statiic + (statiic.Length > 0 ? "<br>" : "") + "Street: " + this.points_list.Items[i2].SubItems[5].Text;
                            if (this.points_list.Items[i2].SubItems[9].Text.Length > 0) statiic = statiic + (statiic.Length > 0 ? "<br>" : "") + this.points_list.Items[i2].SubItems[9].Text;
                        } //!=""
                        else {
                            // Same vehicle as the previous row: the segment runs from the previous
                            // stop's end to this stop's start, with departure taken from the
                            // previous stop's texts and arrival from this stop's.
                            xIz = parinte.StringMySQLToDateTime(this.points_list.Items[i2 - 1].SubItems[2].Text);
                            xIz2 = parinte.StringMySQLToDateTime(this.points_list.Items[i2].SubItems[1].Text);
                            xIstart = xIz;
                            statiic = "";
                            pozitiiadresec = "";
                            if (this.points_list.Items[i2 - 1].SubItems[3].Text.Length > 0) pozitiiadresec = "Area: " + this.points_list.Items[i2 - 1].SubItems[3].Text;
                            if (this.points_list.Items[i2 - 1].SubItems[4].Text.Length > 0) pozitiiadresec = pozitiiadresec + (pozitiiadresec.Length > 0 ? "<br>" : "") + "POI: " + this.points_list.Items[i2 - 1].SubItems[4].Text;
                            if (this.points_list.Items[i2 - 1].SubItems[5].Text.Length > 0) pozitiiadresec = pozitiiadresec + (pozitiiadresec.Length > 0 ? "<br>" : "") + "Street: " + this.points_list.Items[i2 - 1].SubItems[5].Text;
                            if (this.points_list.Items[i2 - 1].SubItems[9].Text.Length > 0) pozitiiadresec = pozitiiadresec + (pozitiiadresec.Length > 0 ? "<br>" : "") + this.points_list.Items[i2 - 1].SubItems[9].Text;

                            if (this.points_list.Items[i2].SubItems[3].Text.Length > 0) statiic = "Area: " + this.points_list.Items[i2].SubItems[3].Text;
                            if (this.points_list.Items[i2].SubItems[4].Text.Length > 0) statiic = statiic + (statiic.Length > 0 ? "<br>" : "") + "POI: " + this.points_list.Items[i2].SubItems[4].Text;
                            if (this.points_list.Items[i2].SubItems[5].Text.Length > 0) statiic = statiic + (statiic.Length > 0 ? "<br>" : "") + "Street: " + this.points_list.Items[i2].SubItems[5].Text;
                            if (this.points_list.Items[i2].SubItems[9].Text.Length > 0) statiic = statiic + (statiic.Length > 0 ? "<br>" : "") + this.points_list.Items[i2].SubItems[9].Text;

                        } //end statiic if ""
                          //calcul distanta
                        lip = "\n";
                        kmzilc = 0;
                        // When this stop starts at or before the segment start, for example
                        // because stops overlap, no row is written and nothing is added to the
                        // total, but carc is still updated below.
                        if (xIz < xIz2) {
                            // Distance for the segment between two stops, summed day by day
                            // exactly as in the closing segment, but for this row's vehicle.
                            while (DateTime.Parse(parinte.DateToStringMySQL(xIstart) + " 00:00:00") <= xIz2) {
                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + xIstart.Year.ToString() + Path.DirectorySeparatorChar + xIstart.Month.ToString() + Path.DirectorySeparatorChar + xIstart.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_deplasare.txt")) {
                                    StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + xIstart.Year.ToString() + Path.DirectorySeparatorChar + xIstart.Month.ToString() + Path.DirectorySeparatorChar + xIstart.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_deplasare.txt");
                                    string read = null;
                                    string[] pl;
                                    while ((read = sr.ReadLine()) != null) {
                                        pl = read.Split('\t');
                                        if (pl[2].ToLower() == "deplasare" && pl[1].Replace("-", "").ToLower() == this.points_list.Items[i2].SubItems[0].Text.Replace("-", "").ToLower() && DateTime.Parse(parinte.DateToStringMySQL(xIstart) + " " + pl[4]) >= xIz && DateTime.Parse(parinte.DateToStringMySQL(xIstart) + " " + pl[5]) <= xIz2) {
                                            kmzilc += double.Parse(pl[6]);
                                        }
                                    } //while
                                    sr.Close(); //fisier raport deplasare
                                } else {
                                    lip = lip + parinte.DateToString(xIstart) + "\n";
                                }
                                xIstart = xIstart.AddDays(1);
                            } //buclez zilele
                            // The same division by 1000 applies; the running total grows by this
                            // segment before it is printed in the cumulative column.
                            kmzilc = kmzilc / 1000;
                            kmtotalc = kmtotalc + kmzilc;
                            //scrie datele
                            fisierHTML = fisierHTML + "<tr>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + parinte.DateTimeToStringMySQL(xIz) + "</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + pozitiiadresec + "</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + parinte.DateTimeToStringMySQL(xIz2) + "</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + statiic + "</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + kmzilc.ToString().Replace(".", ",") + " Km</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + kmtotalc.ToString().Replace(".", ",") + " Km</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + parinte.s_to_t(double.Parse(this.points_list.Items[i2].SubItems[7].Text)) + "</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + (lip.Trim(new char[] { '\n' }).Length > 6 ? setpagelang("Zile lipsa", index_limbaj) + ":" + lip.Replace("\n", ":") : "-") + "</td></tr>";
                        }
                        //end scrie
                        carc = (string)this.points_list.Items[i2].SubItems[0].Text;
                    }
                    //raportare ult activ pana la ines=
                    if (carc.Length > 2)  //ultimul vehicul si statia
                    {
                        // Closing segment for the last vehicle, built like the one written on a
                        // vehicle change; the block runs only when carc has more than two
                        // characters, and when no stop was listed carc stays empty, so the body
                        // holds no table.
                        xIz = parinte.StringMySQLToDateTime(this.points_list.Items[this.points_list.Items.Count - 1].SubItems[2].Text);
                        xIz2 = this.points_to.Value;
                        if (xIz < xIz2) {
                            //completare date..sfarsit activitati..pana la limita raport 
                            xIstart = xIz;
                            string poslimit = "-";
                            pozitiiadresec = "";
                            if (this.points_list.Items[this.points_list.Items.Count - 1].SubItems[3].Text.Length > 0) pozitiiadresec = "Area: " + this.points_list.Items[this.points_list.Items.Count - 1].SubItems[3].Text;
                            if (this.points_list.Items[this.points_list.Items.Count - 1].SubItems[4].Text.Length > 0) pozitiiadresec = pozitiiadresec + (pozitiiadresec.Length > 0 ? "<br>" : "") + "POI: " + this.points_list.Items[this.points_list.Items.Count - 1].SubItems[4].Text;
                            if (this.points_list.Items[this.points_list.Items.Count - 1].SubItems[5].Text.Length > 0) pozitiiadresec = pozitiiadresec + (pozitiiadresec.Length > 0 ? "<br>" : "") + "Street: " + this.points_list.Items[this.points_list.Items.Count - 1].SubItems[5].Text;
                            // Unlike the closing segment written on a vehicle change, this
                            // departure text also carries the last stop's client note from column
                            // 9.
                            if (this.points_list.Items[this.points_list.Items.Count - 1].SubItems[9].Text.Length > 0) pozitiiadresec = pozitiiadresec + (pozitiiadresec.Length > 0 ? "<br>" : "") + this.points_list.Items[this.points_list.Items.Count - 1].SubItems[9].Text;

                            //calcul distanta
                            lip = "\n";
                            kmzilc = 0;
                            // Days from the last stop's end up to To are read here, and any trip
                            // inside that span is added for the last vehicle.
                            while (DateTime.Parse(parinte.DateToStringMySQL(xIstart) + " 00:00:00") <= xIz2) {
                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + xIstart.Year.ToString() + Path.DirectorySeparatorChar + xIstart.Month.ToString() + Path.DirectorySeparatorChar + xIstart.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_deplasare.txt")) {
                                    StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + xIstart.Year.ToString() + Path.DirectorySeparatorChar + xIstart.Month.ToString() + Path.DirectorySeparatorChar + xIstart.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_deplasare.txt");
                                    string read = null;
                                    string[] pl;
                                    while ((read = sr.ReadLine()) != null) {
                                        pl = read.Split('\t');
                                        if (pl[2].ToLower() == "deplasare" && pl[1].Replace("-", "").ToLower() == this.points_list.Items[this.points_list.Items.Count - 1].SubItems[0].Text.Replace("-", "").ToLower() && DateTime.Parse(parinte.DateToStringMySQL(xIstart) + " " + pl[4]) >= xIz && DateTime.Parse(parinte.DateToStringMySQL(xIstart) + " " + pl[5]) <= xIz2) {
                                            kmzilc = kmzilc + double.Parse(pl[6]);
                                        }
                                    } //while
                                    sr.Close(); //fisier raport deplasare
                                } else {
                                    lip = lip + parinte.DateToString(xIstart) + "\n";
                                }
                                xIstart = xIstart.AddDays(1);
                            } //buclez zilele
                            // Converted to Km as elsewhere; kmtotalc still holds the last
                            // vehicle's running total, so the cumulative cell includes this final
                            // segment.
                            kmzilc = kmzilc / 1000;
                            kmtotalc = kmtotalc + kmzilc;
                            //scrie datele
                            fisierHTML = fisierHTML + "<tr>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + parinte.DateTimeToStringMySQL(xIz) + "</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + pozitiiadresec + "</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + parinte.DateTimeToStringMySQL(xIz2) + "</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + poslimit + "</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + kmzilc.ToString().Replace(".", ",") + " Km</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + kmtotalc.ToString().Replace(".", ",") + " Km</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>-</td>" + "<td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>" + (lip.Trim(new char[] { '\n' }).Length > 6 ? setpagelang("Zile lipsa", index_limbaj) + ":" + lip.Replace("\n", ":") : "-") + "</td></tr></table><br><br>";
                            //end completare..
                        } else {
                            // When the last stop reaches To, the open table is closed without a
                            // final row.
                            fisierHTML = fisierHTML + "</table><br><br>"; //end inchide ultima tabela
                        }
                    }

                    // The page is only complete after this closing tag; everything before it is
                    // built by appending to one string.
                    fisierHTML = fisierHTML + "</body></html>";
                    // The page goes to temp/raportare.html in the working directory, replacing any
                    // earlier page, and the finally block disposes the writer, closing the file
                    // even if writing throws.
                    StreamWriter f1 = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raportare.html");
                    try {
                        f1.Write(fisierHTML);
                        f1.Flush();
                    } finally {
                        if (f1 != null) ((System.IDisposable)f1).Dispose();
                    }

                    ////server
                    string upl = UploadFilesToRemoteUrl("http://203.0.113.10/gps/central/upload.php?updir=mails", "raportare.html", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp");

                    // The reply is saved but not read here; only a failed request changes the
                    // flow.
                    try {
                        WebClient Client = new WebClient();
                        // Column 3 of the action is the recipient. It is put into the query string
                        // without encoding. The server reply is saved to respactmail.txt.
                        Client.DownloadFile("http://203.0.113.25/gps/central/upload/mails/damail.php?spre=" + this.lista_actiuni.CheckedItems[i].SubItems[3].Text, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "respactmail.txt");

                    } catch (Exception exp) {
                        // The exception text has the folder part of its last path removed: the
                        // characters after the last " in " up to and including the last backslash
                        // are dropped, so "in C:\src\Form.cs" becomes "in Form.cs".
                        string getinfo = "" + exp + "";
                        if (getinfo.LastIndexOf(" in ") >= 0 && getinfo.LastIndexOf("\\") > getinfo.LastIndexOf(" in ")) {
                            getinfo = getinfo.Remove(getinfo.LastIndexOf(" in ") + 4, getinfo.LastIndexOf("\\") - getinfo.LastIndexOf(" in ") - 3);
                        }
                        MessageBox.Show("Server sau pagina indisponibila" + "\n  " + "Eroare" + ":" + "\r\n\r\n" + getinfo);
                        // Returning here also skips any checked actions after this one.
                        return;
                    }
                }
            }
        }
    }
}
