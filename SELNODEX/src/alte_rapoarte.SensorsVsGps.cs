/*
 * Writes an HTML report to temp/SENZCAR.html under the working directory and opens it in a Form_ie
 * window, with one section per vehicle row of listView3_s. Each row's second column holds
 * newline-separated, tab-separated records: 8-field records carry a type in field 0, and 4-field
 * records are shared by every type. For each distinct type, the records are reduced to date, time
 * and state lines and sorted by timestamp. Each consecutive pair of lines becomes an interval
 * whose figures come from parinte.supra_activitate. Rows are labelled and summed into four buckets
 * by their start and end states, and setpagelang with index_limbaj translates every visible label.
 */
using System;
using System.Windows.Forms;
using MySQLDriverCS;
using GlacialComponents.Controls;
using System.Xml.XPath;

namespace SELNODEX
{
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{

        // Raport comparatie activitate senzori - activitate GPS
        private void xpButton25_Click(object sender, EventArgs e)
        {
            // Creez pagina .html
            System.IO.StreamWriter sw_fisier = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "SENZCAR.html");
            // The try/finally disposes the writer even if a lookup or parse throws midway. Every
            // Write is followed by Flush, so text already written stays in the file in that case.
            try
            {
                // Page header: the title is translated through setpagelang, and the from_s/to_s
                // picker values are formatted by parinte.DateTimeToStringMySQL and only shown here
                // as the period. The intervals below come from the records themselves, not from
                // these values.
                sw_fisier.Write(@"<html><head><title>" + setpagelang("Raport activitate masini vs. activitate senzori", index_limbaj) + "</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>" + setpagelang("Raport activitate masini vs. activitate senzori", index_limbaj) + "</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>" + parinte.DateTimeToStringMySQL(from_s.Value) + " <--> " + parinte.DateTimeToStringMySQL(to_s.Value) + @"</font></center><br><br>");
                sw_fisier.Flush();
                

                // Column 0 of each row is the vehicle name. It is written as a red heading and
                // later passed as the first argument to supra_activitate for every interval.
                for (int j = 0; j < listView3_s.Items.Count; j++)
                {
                    // Comenzile pentru fiecare masina
                    sw_fisier.Write(@"<font color='red'>" + listView3_s.Items[j].SubItems[0].Text + @"</font><br>");
                    sw_fisier.Flush();
                    // Primul pas e sa vad ce tipuri de comenzi sunt
                    String[] vect = listView3_s.Items[j].SubItems[1].Text.Split('\n');
                    // tipuri collects the distinct field-0 values of 8-field records as a
                    // tab-delimited list that starts with a tab, so searching for tab+value+tab
                    // matches whole values only; e.g. records of types A, B, A give "\tA\tB\t".
                    String tipuri = "\t";
                    for (int i = 0; i < vect.Length; i++)
                    {
                        String[] vect2 = vect[i].Split('\t');
                        // Lines with any other field count, such as blank lines or the 4-field
                        // status records, add no type.
                        if (vect2.Length == 8)
                        {
                            // pozitie iesire
                            if (tipuri.IndexOf("\t" + vect2[0] + "\t") < 0) tipuri = tipuri + vect2[0] + "\t";
                        }
                    }
                    // Trimming the outer tabs lets Split return just the names, so "\tA\tB\t"
                    // becomes A and B. With no 8-field record the string is empty, and the vehicle
                    // gets only its heading.
                    tipuri=tipuri.Trim('\t');
                    if (tipuri.Length > 0)
                    {
                        // Pentru fiecare tip comanda
                        String[] tip_comanda = tipuri.Split('\t');
                        for (int i = 0; i < tip_comanda.Length; i++)
                        {
                            // An empty type value would leave an empty token after the split, and
                            // it is skipped here.
                            if (tip_comanda[i].Length > 0)
                            {
                                // Setez comenzile pentru fiecare mijloc de transport
                                String tip_comanda_set = "\n";
                                // Each record becomes one "date\ttime\tstate" line. 8-field
                                // records keep fields 7, 1 and 2 only when their type matches.
                                // 4-field records keep fields 2, 3 and 1 whatever the type, so
                                // status records appear in every type's table.
                                for (int j_ = 0; j_ < vect.Length; j_++)
                                {
                                    String[] vect2 = vect[j_].Split('\t');
                                    if (vect2.Length == 8)
                                    {
                                        // pozitie iesire
                                        if (vect2[0] == tip_comanda[i])
                                        {
                                            tip_comanda_set = tip_comanda_set + vect2[7] + "\t" + vect2[1] + "\t" + vect2[2] + "\n";
                                        }
                                    }
                                    else if (vect2.Length == 4)
                                    {
                                        // status iesire
                                        tip_comanda_set = tip_comanda_set + vect2[2] + "\t" + vect2[3] + "\t" + vect2[1] + "\n";
                                    }
                                }
                                // The set starts with "\n" and each line ends with one, so
                                // trimming removes the empty first and last pieces before the
                                // split.
                                tip_comanda_set = tip_comanda_set.Trim('\n');
                                if (tip_comanda_set.Length > 0)
                                {
                                    // Sortez comenzile dupa ora de iesire
                                    String linie_curenta = "";
                                    String[] com = tip_comanda_set.Split('\n');
                                    // Exchange sort: each position i_ is compared with every later
                                    // line, and they are swapped whenever the later one has an
                                    // earlier timestamp, so after pass i_ the earliest remaining
                                    // line sits at i_. Equal timestamps are not swapped. The cost
                                    // grows with the square of the line count, and each comparison
                                    // re-parses both dates.
                                    for (int i_ = 0; i_ < com.Length; i_++)
                                    {
                                        for (int j_ = i_ + 1; j_ < com.Length; j_++)
                                        {
                                            String[] ini = com[i_].Split('\t');
                                            String[] fi = com[j_].Split('\t');
                                            // Date and time are joined with a space and parsed by
                                            // parinte.StringMySQLToDateTime, so both fields must
                                            // be in the form that method accepts.
                                            if (parinte.StringMySQLToDateTime(ini[0] + " " + ini[1]) > parinte.StringMySQLToDateTime(fi[0] + " " + fi[1]))
                                            {
                                                linie_curenta = com[i_];
                                                com[i_] = com[j_];
                                                com[j_] = linie_curenta;
                                            }
                                        }
                                    }
                                    // Afisez tabela pentru fiecare mijloc de transport
                                    sw_fisier.Write(@"<font color='green'>" + tip_comanda[i] + @"</font><br><font size='2'><table border='1'><tr><th>" + setpagelang("Tip", index_limbaj) + @"</th><th>" + setpagelang("De la", index_limbaj) + @"</th><th>" + setpagelang("Pana la", index_limbaj) + @"</th><th>" + setpagelang("Deplasare", index_limbaj) + @"</th><th>" + setpagelang("Stationare", index_limbaj) + @"</th><th>" + setpagelang("Fara date", index_limbaj) + @"</th><th>" + setpagelang("Distanta", index_limbaj) + @"(Km)</th><th>" + setpagelang("Viteza maxima", index_limbaj) + @"(Km/h)</th><th>" + setpagelang("Consum", index_limbaj) + @"(l)</th></tr>");
                                    // The header holds nine columns, and every data and total row
                                    // below writes nine cells in the same order.
                                    sw_fisier.Flush();


                                    // Pentru fiecare linie afisez orele
                                    double deschis_deschis = 0;
                                    // Each bucket has six accumulators: time moving, time
                                    // stationary, time without data, distance, maximum speed and
                                    // consumption. Times are summed as raw numbers and formatted
                                    // by parinte.s_to_t only when written.
                                    double deschis_deschis_stationare = 0;
                                    double deschis_deschis_fara_s = 0;
                                    double deschis_deschis_km = 0;
                                    // Maximum speeds start at 0 and are combined with Math.Max, so
                                    // a bucket with no rows reports 0, like the sums.
                                    double deschis_deschis_v_max = 0;
                                    double deschis_deschis_consum = 0;
                                    // Despite its name, the deschis_inchis group collects every
                                    // row labelled Deschis: open to closed, open to stopped and
                                    // started to closed. It is printed as Total deschis.
                                    double deschis_inchis = 0;
                                    double deschis_inchis_stationare = 0;
                                    double deschis_inchis_fara_s = 0;
                                    double deschis_inchis_km = 0;
                                    double deschis_inchis_v_max = 0;
                                    double deschis_inchis_consum = 0;
                                    // The inchis_deschis group collects every row labelled Inchis:
                                    // closed to open, closed to stopped and started to open. It is
                                    // printed as Total inchis.
                                    double inchis_deschis = 0;
                                    double inchis_deschis_stationare = 0;
                                    double inchis_deschis_fara_s = 0;
                                    double inchis_deschis_km = 0;
                                    double inchis_deschis_v_max = 0;
                                    double inchis_deschis_consum = 0;
                                    // inchis_inchis receives only intervals that are closed at
                                    // both ends.
                                    double inchis_inchis = 0;
                                    double inchis_inchis_stationare = 0;
                                    double inchis_inchis_fara_s = 0;
                                    double inchis_inchis_km = 0;
                                    double inchis_inchis_v_max = 0;
                                    double inchis_inchis_consum = 0;
                                    // Consecutive sorted lines are paired, so n lines give n-1
                                    // intervals; e.g. lines at 08:00, 09:30 and 12:00 produce
                                    // 08:00-09:30 and 09:30-12:00. A single line produces no rows,
                                    // only zero totals.
                                    for (int i_ = 0; i_ < com.Length - 1; i_++)
                                    {
                                        // Prima parte
                                        String[] ini = com[i_].Split('\t');
                                        // A 2-a parte
                                        String[] fi = com[i_ + 1].Split('\t');
                                        
                                        // An interval that starts in state "oprit" is skipped
                                        // entirely, and supra_activitate is not called for it.
                                        // State comparisons ignore case through ToLower.
                                        if (ini[2].ToLower() != "oprit")
                                        {
                                            // The result array is read at indexes 0, 1, 2, 3, 5
                                            // and 6, matching the Deplasare, Stationare, Fara
                                            // date, Distanta, Viteza maxima and Consum columns.
                                            double[] s_a = parinte.supra_activitate(listView3_s.Items[j].SubItems[0].Text, ini[0] + " " + ini[1], fi[0] + " " + fi[1]);
                                            // The distance is divided by 1000 and rounded to three
                                            // decimals before both the row and the bucket use it,
                                            // so the Km column and its totals share one scale;
                                            // e.g. 12345 becomes 12.345.
                                            s_a[3] = Math.Round(s_a[3] / 1000.0, 3);
                                            // Start states deschis, inchis and pornit are handled.
                                            // Any other start value, or an end state other than
                                            // deschis, inchis or oprit, writes no row and adds to
                                            // no bucket.
                                            if ((ini[2].ToLower() == "deschis"))
                                            {
                                                // Open at both ends is the only case booked to
                                                // deschis_deschis and labelled Deschis-Deschis.
                                                if (fi[2].ToLower() == "deschis")
                                                {
                                                    deschis_deschis += s_a[0];
                                                    deschis_deschis_stationare += s_a[1];
                                                    deschis_deschis_fara_s += s_a[2];
                                                    deschis_deschis_km += s_a[3];
                                                    deschis_deschis_consum += s_a[6];
                                                    deschis_deschis_v_max = Math.Max(deschis_deschis_v_max, s_a[5]);
                                                    sw_fisier.Write(@"<tr><td>" + setpagelang("Deschis-Deschis", index_limbaj) + @"</td><td>" + ini[0] + @" " + ini[1] + @"</td><td>" + fi[0] + @" " + fi[1] + @"</td><td>" + parinte.s_to_t(s_a[0]) + @"</td><td>" + parinte.s_to_t(s_a[1]) + @"</td><td>" + parinte.s_to_t(s_a[2]) + @"</td><td>" + s_a[3] + @"</td><td>" + s_a[5] + @"</td><td>" + s_a[6] + @"</td></tr>");
                                                    sw_fisier.Flush();
                                                }
                                                else if (fi[2].ToLower() == "inchis")
                                                {
                                                    // An open interval that ends closed is booked as
                                                    // open.
                                                    deschis_inchis += s_a[0];
                                                    deschis_inchis_stationare += s_a[1];
                                                    deschis_inchis_fara_s += s_a[2];
                                                    deschis_inchis_km += s_a[3];
                                                    deschis_inchis_consum += s_a[6];
                                                    deschis_inchis_v_max = Math.Max(deschis_inchis_v_max, s_a[5]);
                                                    sw_fisier.Write(@"<tr><td>" + setpagelang("Deschis", index_limbaj) + @"</td><td>" + ini[0] + @" " + ini[1] + @"</td><td>" + fi[0] + @" " + fi[1] + @"</td><td>" + parinte.s_to_t(s_a[0]) + @"</td><td>" + parinte.s_to_t(s_a[1]) + @"</td><td>" + parinte.s_to_t(s_a[2]) + @"</td><td>" + s_a[3] + @"</td><td>" + s_a[5] + @"</td><td>" + s_a[6] + @"</td></tr>");
                                                    sw_fisier.Flush();
                                                }
                                                else if (fi[2].ToLower() == "oprit")
                                                {
                                                    // Open to stopped is treated like open to closed,
                                                    // with the same bucket and the same Deschis label.
                                                    deschis_inchis += s_a[0];
                                                    deschis_inchis_stationare += s_a[1];
                                                    deschis_inchis_fara_s += s_a[2];
                                                    deschis_inchis_km += s_a[3];
                                                    deschis_inchis_consum += s_a[6];
                                                    deschis_inchis_v_max = Math.Max(deschis_inchis_v_max, s_a[5]);
                                                    sw_fisier.Write(@"<tr><td>" + setpagelang("Deschis", index_limbaj) + @"</td><td>" + ini[0] + @" " + ini[1] + @"</td><td>" + fi[0] + @" " + fi[1] + @"</td><td>" + parinte.s_to_t(s_a[0]) + @"</td><td>" + parinte.s_to_t(s_a[1]) + @"</td><td>" + parinte.s_to_t(s_a[2]) + @"</td><td>" + s_a[3] + @"</td><td>" + s_a[5] + @"</td><td>" + s_a[6] + @"</td></tr>");
                                                    sw_fisier.Flush();
                                                }
                                            }
                                            else if ((ini[2].ToLower() == "inchis"))
                                            {
                                                // A closed interval that ends open goes to the
                                                // closed bucket, whose variables are named
                                                // inchis_deschis.
                                                if (fi[2].ToLower() == "deschis")
                                                {
                                                    inchis_deschis += s_a[0];
                                                    inchis_deschis_stationare += s_a[1];
                                                    inchis_deschis_fara_s += s_a[2];
                                                    inchis_deschis_km += s_a[3];
                                                    inchis_deschis_consum += s_a[6];
                                                    inchis_deschis_v_max = Math.Max(inchis_deschis_v_max, s_a[5]);
                                                    sw_fisier.Write(@"<tr><td>" + setpagelang("Inchis", index_limbaj) + @"</td><td>" + ini[0] + @" " + ini[1] + @"</td><td>" + fi[0] + @" " + fi[1] + @"</td><td>" + parinte.s_to_t(s_a[0]) + @"</td><td>" + parinte.s_to_t(s_a[1]) + @"</td><td>" + parinte.s_to_t(s_a[2]) + @"</td><td>" + s_a[3] + @"</td><td>" + s_a[5] + @"</td><td>" + s_a[6] + @"</td></tr>");
                                                    sw_fisier.Flush();
                                                }
                                                else if (fi[2].ToLower() == "inchis")
                                                {
                                                    // Closed at both ends is the only case booked to
                                                    // inchis_inchis and labelled Inchis-Inchis.
                                                    inchis_inchis += s_a[0];
                                                    inchis_inchis_stationare += s_a[1];
                                                    inchis_inchis_fara_s += s_a[2];
                                                    inchis_inchis_km += s_a[3];
                                                    inchis_inchis_consum += s_a[6];
                                                    inchis_inchis_v_max = Math.Max(inchis_inchis_v_max, s_a[5]);
                                                    sw_fisier.Write(@"<tr><td>" + setpagelang("Inchis-Inchis", index_limbaj) + @"</td><td>" + ini[0] + @" " + ini[1] + @"</td><td>" + fi[0] + @" " + fi[1] + @"</td><td>" + parinte.s_to_t(s_a[0]) + @"</td><td>" + parinte.s_to_t(s_a[1]) + @"</td><td>" + parinte.s_to_t(s_a[2]) + @"</td><td>" + s_a[3] + @"</td><td>" + s_a[5] + @"</td><td>" + s_a[6] + @"</td></tr>");
                                                    sw_fisier.Flush();
                                                }
                                                else if (fi[2].ToLower() == "oprit")
                                                {
                                                    // Closed to stopped is treated like closed to open.
                                                    inchis_deschis += s_a[0];
                                                    inchis_deschis_stationare += s_a[1];
                                                    inchis_deschis_fara_s += s_a[2];
                                                    inchis_deschis_km += s_a[3];
                                                    inchis_deschis_consum += s_a[6];
                                                    inchis_deschis_v_max = Math.Max(inchis_deschis_v_max, s_a[5]);
                                                    sw_fisier.Write(@"<tr><td>" + setpagelang("Inchis", index_limbaj) + @"</td><td>" + ini[0] + @" " + ini[1] + @"</td><td>" + fi[0] + @" " + fi[1] + @"</td><td>" + parinte.s_to_t(s_a[0]) + @"</td><td>" + parinte.s_to_t(s_a[1]) + @"</td><td>" + parinte.s_to_t(s_a[2]) + @"</td><td>" + s_a[3] + @"</td><td>" + s_a[5] + @"</td><td>" + s_a[6] + @"</td></tr>");
                                                    sw_fisier.Flush();
                                                }
                                            }
                                            else if ((ini[2].ToLower() == "pornit"))
                                            {
                                                // After a pornit start, the bucket is the opposite
                                                // of the end state. An interval ending open counts
                                                // as closed, and one ending closed counts as open.
                                                if (fi[2].ToLower() == "deschis")
                                                {
                                                    inchis_deschis += s_a[0];
                                                    inchis_deschis_stationare += s_a[1];
                                                    inchis_deschis_fara_s += s_a[2];
                                                    inchis_deschis_km += s_a[3];
                                                    inchis_deschis_consum += s_a[6];
                                                    inchis_deschis_v_max = Math.Max(inchis_deschis_v_max, s_a[5]);
                                                    sw_fisier.Write(@"<tr><td>" + setpagelang("Inchis", index_limbaj) + @"</td><td>" + ini[0] + @" " + ini[1] + @"</td><td>" + fi[0] + @" " + fi[1] + @"</td><td>" + parinte.s_to_t(s_a[0]) + @"</td><td>" + parinte.s_to_t(s_a[1]) + @"</td><td>" + parinte.s_to_t(s_a[2]) + @"</td><td>" + s_a[3] + @"</td><td>" + s_a[5] + @"</td><td>" + s_a[6] + @"</td></tr>");
                                                    sw_fisier.Flush();
                                                }
                                                else if (fi[2].ToLower() == "inchis")
                                                {
                                                    deschis_inchis += s_a[0];
                                                    deschis_inchis_stationare += s_a[1];
                                                    deschis_inchis_fara_s += s_a[2];
                                                    deschis_inchis_km += s_a[3];
                                                    deschis_inchis_consum += s_a[6];
                                                    deschis_inchis_v_max = Math.Max(deschis_inchis_v_max, s_a[5]);
                                                    sw_fisier.Write(@"<tr><td>" + setpagelang("Deschis", index_limbaj) + @"</td><td>" + ini[0] + @" " + ini[1] + @"</td><td>" + fi[0] + @" " + fi[1] + @"</td><td>" + parinte.s_to_t(s_a[0]) + @"</td><td>" + parinte.s_to_t(s_a[1]) + @"</td><td>" + parinte.s_to_t(s_a[2]) + @"</td><td>" + s_a[3] + @"</td><td>" + s_a[5] + @"</td><td>" + s_a[6] + @"</td></tr>");
                                                    sw_fisier.Flush();
                                                }
                                                else if (fi[2].ToLower() == "oprit")
                                                {
                                                    // Started to stopped gets a Fara senzori row that
                                                    // shows its figures, but they are added to no total.
                                                    sw_fisier.Write(@"<tr><td>" + setpagelang("Fara senzori", index_limbaj) + @"</td><td>" + ini[0] + @" " + ini[1] + @"</td><td>" + fi[0] + @" " + fi[1] + @"</td><td>" + parinte.s_to_t(s_a[0]) + @"</td><td>" + parinte.s_to_t(s_a[1]) + @"</td><td>" + parinte.s_to_t(s_a[2]) + @"</td><td>" + s_a[3] + @"</td><td>" + s_a[5] + @"</td><td>" + s_a[6] + @"</td></tr>");
                                                    sw_fisier.Flush();
                                                }
                                            }
                                        }
                                    }
                                    // adaug linia de total
                                    sw_fisier.Write(@"<tr><td colspan='3'>" + setpagelang("Total deschis", index_limbaj) + @"</td><td>" + parinte.s_to_t(deschis_inchis) + @"</td><td>" + parinte.s_to_t(deschis_inchis_stationare) + @"</td><td>" + parinte.s_to_t(deschis_inchis_fara_s) + @"</td><td>" + deschis_inchis_km + @"</td><td>" + deschis_inchis_v_max + @"</td><td>" + deschis_inchis_consum + @"</td></tr>");
                                    sw_fisier.Flush();
                                    // Total inchis comes from the inchis_deschis variables, which
                                    // also hold the closed-to-stopped and started-to-open rows.
                                    sw_fisier.Write(@"<tr><td colspan='3'>" + setpagelang("Total inchis", index_limbaj) + @"</td><td>" + parinte.s_to_t(inchis_deschis) + @"</td><td>" + parinte.s_to_t(inchis_deschis_stationare) + @"</td><td>" + parinte.s_to_t(inchis_deschis_fara_s) + @"</td><td>" + inchis_deschis_km + @"</td><td>" + inchis_deschis_v_max + @"</td><td>" + inchis_deschis_consum + @"</td></tr>");
                                    sw_fisier.Flush();
                                    // The deschis-deschis and inchis-inchis totals are kept apart
                                    // from the two totals above, so no interval is counted in two
                                    // total rows.
                                    sw_fisier.Write(@"<tr><td colspan='3'>" + setpagelang("Total deschis-deschis", index_limbaj) + @"</td><td>" + parinte.s_to_t(deschis_deschis) + @"</td><td>" + parinte.s_to_t(deschis_deschis_stationare) + @"</td><td>" + parinte.s_to_t(deschis_deschis_fara_s) + @"</td><td>" + deschis_deschis_km + @"</td><td>" + deschis_deschis_v_max + @"</td><td>" + deschis_deschis_consum + @"</td></tr>");
                                    sw_fisier.Flush();
                                    // The last total row also closes the table and font tags for
                                    // this type, before the next type's table starts.
                                    sw_fisier.Write(@"<tr><td colspan='3'>" + setpagelang("Total inchis-inchis", index_limbaj) + @"</td><td>" + parinte.s_to_t(inchis_inchis) + @"</td><td>" + parinte.s_to_t(inchis_inchis_stationare) + @"</td><td>" + parinte.s_to_t(inchis_inchis_fara_s) + @"</td><td>" + inchis_inchis_km + @"</td><td>" + inchis_inchis_v_max + @"</td><td>" + inchis_inchis_consum + @"</td></tr></table></font><br>");
                                    sw_fisier.Flush();
                                }
                            }
                        }
                    }
                }
                // Close flushes and releases the file before the viewer opens it. The Dispose in
                // finally then runs on a writer that is already closed.
                sw_fisier.Close();
            }
            finally
            {
                // This runs on both the normal path and the exception path; on the exception path,
                // it is what releases the file.
                if (sw_fisier != null)
                    ((IDisposable)sw_fisier).Dispose();
            }
            // The window is created only after the writer is disposed. An exception above
            // propagates before this point, so no viewer is shown when the report fails.
            Form_ie fereastra = new Form_ie(parinte, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "SENZCAR.html");
            // Four controls of the window are hidden, and Show opens it without blocking, so the
            // handler returns at once.
            fereastra.button1.Visible = false;
            fereastra.inputTextBox1.Visible = false;
            fereastra.inputTextBox2.Visible = false;
            fereastra.nms.Visible = false;
            fereastra.Show();
        }
	}

}
