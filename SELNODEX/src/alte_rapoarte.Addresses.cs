/*
 * Adds address fields to report files, one day at a time over a date range the user picks, on
 * worker threads started by two buttons. For each day it reads a tab-separated source file from
 * conflicte/zile/year/month/day/temp under the current directory. For each line it asks
 * parinte.getadresa for an address built from the line's sixth and seventh fields, then writes the
 * line plus the address fields to a matching pozitii_ file. Once that output file exists, the day
 * counts as done. Progress and per-key line counts go to labels and list views through UpdateUI,
 * reached via controlInvoker with a string code as the first argument. The date pickers
 * intermediate and intermediare double as loop cursors: each worker sets one to its start day,
 * reads it on every pass and advances it only through UpdateUI.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Web;
using System.Threading;
using Joaqs.UI;

namespace SELNODEX
{
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
        /// <summary>
        /// Worker body started by xpButton7_Click. It walks the days from pozsenzfrom to pozsenzto
        /// and processes the io file pair, then the mo pair, for each day. It ends with a message
        /// box when the range is finished, or earlier on a missing io source file.
        /// </summary>
        public void myMethodSenz()
        {
            // Midnight of today, built by formatting year-month-day and parsing it back. The range
            // must end before this, so an end date of yesterday passes at any hour and any time
            // today fails.
            System.DateTime ds = System.DateTime.Parse(System.DateTime.Today.Year.ToString() + "-" + System.DateTime.Today.Month.ToString() + "-" + System.DateTime.Today.Day.ToString() + " 00:00:00");
            if (pozsenzto.Value < ds)
            {
                // The start date is cut to its midnight and stored in the intermediate picker on
                // the UI thread via Form.Invoke. From here on, intermediate.Value is the day the
                // loop is working on.
                this.Invoke((MethodInvoker)delegate { intermediate.Value = System.DateTime.Parse(pozsenzfrom.Value.Year.ToString() + "-" + pozsenzfrom.Value.Month.ToString() + "-" + pozsenzfrom.Value.Day.ToString() + " 00:00:00"); });
                // Both sides are compared as midnights, so the end day is included: with start and
                // end on the same day the body runs once. The loop moves on only when code "11" at
                // the bottom advances intermediate, and it stops early on a return or an
                // exception.
                while (System.DateTime.Parse(parinte.DateToStringMySQL(intermediate.Value) + " 00:00:00") <= System.DateTime.Parse(pozsenzto.Value.Year.ToString() + "-" + pozsenzto.Value.Month.ToString() + "-" + pozsenzto.Value.Day.ToString() + " 00:00:00"))
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                    // Rebuilds poz_cars from points_car_s only when poz_cars has fewer rows. Each
                    // new row takes the source row's first column, and its second column starts
                    // empty for the counts posted with code "40". When poz_cars already has enough
                    // rows it is left as it is, including counts from earlier days.
                    if (poz_cars.Items.Count < points_car_s.Items.Count)
                    {
                        poz_cars.Items.Clear();
                        for (int j = 0; j < points_car_s.Items.Count; j++)
                            poz_cars.Items.Add(new ListViewItem(new string[2] { points_car_s.Items[j].SubItems[0].Text, "" }));
                    }
                    });
                    // An existing pozitii_io.txt means the io output for this day was already
                    // produced, so the io step is skipped and no lookups are repeated.
                    if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + intermediate.Value.Year.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Month.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_io.txt"))
                    {
                        // Without raport_io.txt nothing can be produced. Unlike the mo and
                        // stationari branches, this return ends the whole method, so later days
                        // are not processed and the success message is not shown.
                        if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + intermediate.Value.Year.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Month.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_io.txt"))
                        {
                            MessageBox.Show("Nu aveti backup-ul facut pentru:" + parinte.DateToStringMySQL(intermediate.Value));
                            return;
                        }
                        try
                        {
                        // File.CreateText creates or overwrites the output, so the file exists
                        // from this point on. That is why the catch below deletes it, keeping the
                        // existence check above from treating a half-written file as done.
                        using (StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + intermediate.Value.Year.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Month.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_io.txt"))
                        {
                            // mao holds the second field of the current run of lines, and nr_total
                            // a counter for that run. Because mao starts empty, the first line
                            // with a non-empty key opens a new run.
                            string mao = "";
                            int nr_total = 0;
                            StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + intermediate.Value.Year.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Month.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_io.txt");
                            string input;
                            while ((input = sr.ReadLine()) != null)
                            {
                                string[] realinput = input.Split(new char[] { '\t' });
                                // Only lines that split into exactly seven tab-separated fields
                                // are handled; any other line is neither looked up nor copied to
                                // the output.
                                if (realinput.Length == 7)
                                {
                                    // The label carcur2 (code "13") first shows the key with =0
                                    // for each handled line. For a repeated key, the else branch
                                    // below overwrites it with the running count.
                                    controlInvoker.Invoke(new MethodCallInvoker(UpdateUI), new object[] { "13", realinput[1] + "=0" });
                                    // Grouping relies on lines with the same second field being
                                    // adjacent, since each change of key closes the previous run.
                                    // If a key turns up again after another key, its new run
                                    // starts from zero and its row is overwritten with the later
                                    // count.
                                    if (realinput[1] != mao)
                                    {
                                        // Before the first key there is no run to report, so the
                                        // row lookup is skipped.
                                        if (mao.Length > 0)
                                        {
                                            // A row matches when its first column, with hyphens
                                            // removed and lowercased, equals the key, so a row
                                            // showing AB-12 matches the key ab12. The first match
                                            // wins; with no match, the count is shown nowhere.
                                            for (int j = 0; j < poz_cars.Items.Count; j++)
                                                if (mao == poz_cars.Items[j].SubItems[0].Text.Replace("-", "").ToLower())
                                                {
                                                    controlInvoker.Invoke(new MethodCallInvoker(UpdateUI), new object[] { "40", j.ToString() + "\t" + nr_total.ToString() });
                                                    break;
                                                }
                                        }
                                        // A new run starts at zero, not one: a key on three
                                        // consecutive lines ends with nr_total 2, and that is the
                                        // value posted for its row.
                                        nr_total = 0;
                                        mao = realinput[1];
                                    }
                                    else
                                    {
                                        nr_total++;
                                        controlInvoker.Invoke(new MethodCallInvoker(UpdateUI), new object[] { "13", realinput[1] + "=" + nr_total.ToString() });
                                    }

                                    // Both fields go through parinte.gmstoseconds before the
                                    // lookup and are tagged "N" and "E"; the stationari pass
                                    // parses its fields with double.Parse instead. Only the first
                                    // three entries of the returned array are written here.
                                    string[] adresa = parinte.getadresa(parinte.gmstoseconds(realinput[5]), "N", parinte.gmstoseconds(realinput[6]), "E");
                                    sw.WriteLine(input + "\t" + adresa[0] + "\t" + adresa[1] + "\t" + adresa[2]);
                                    // Flushing after every line keeps what has been written on
                                    // disk. If a later lookup throws, the partial file is deleted
                                    // so the day is processed again on the next run.
                                    sw.Flush();
                                }
                            }
                            // The final run is never closed by a key change, so its count is
                            // posted here after the reader is done.
                            sr.Close();
                            for (int j = 0; j < poz_cars.Items.Count; j++)
                                if (mao == poz_cars.Items[j].SubItems[0].Text.Replace("-", "").ToLower())
                                {
                                    controlInvoker.Invoke(new MethodCallInvoker(UpdateUI), new object[] { "40", j.ToString() + "\t" + nr_total.ToString() });
                                    break;
                                }
                            sw.Close();
                        }
                        }
                        catch
                        {
                            // Runs on any exception from reading, lookup or writing. After the
                            // partial output is deleted, the exception is rethrown, so it leaves
                            // myMethodSenz and the loop stops with this day still unprocessed.
                            File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + intermediate.Value.Year.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Month.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_io.txt");
                            throw;
                        }
                    }

                    // The mo pair goes through the same steps as the io pair above, with
                    // pozitii_mo.txt as the done marker and raport_mo.txt as the source.
                    if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + intermediate.Value.Year.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Month.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_mo.txt"))
                    {
                        // A missing raport_mo.txt only shows the message; the loop goes on to the
                        // next day instead of returning.
                        if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + intermediate.Value.Year.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Month.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_mo.txt"))
                            MessageBox.Show("Nu aveti backup-ul facut pentru:" + parinte.DateToStringMySQL(intermediate.Value));
                        else
                        try
                        {
                        using (StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + intermediate.Value.Year.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Month.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_mo.txt"))
                        {
                            string mao = "";
                            int nr_total = 0;
                            StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + intermediate.Value.Year.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Month.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_mo.txt");
                            string input;
                            while ((input = sr.ReadLine()) != null)
                            {
                                string[] realinput = input.Split(new char[] { '\t' });
                                // Same seven-field rule and grouping as the io pass, with the same
                                // targets poz_cars and carcur2. For keys found in both files of a
                                // day, the mo counts overwrite the io counts.
                                if (realinput.Length == 7)
                                {
                                    controlInvoker.Invoke(new MethodCallInvoker(UpdateUI), new object[] { "13", realinput[1] + "=0" });
                                    if (realinput[1] != mao)
                                    {
                                        if (mao.Length > 0)
                                        {
                                            for (int j = 0; j < poz_cars.Items.Count; j++)
                                                if (mao == poz_cars.Items[j].SubItems[0].Text.Replace("-", "").ToLower())
                                                {
                                                    controlInvoker.Invoke(new MethodCallInvoker(UpdateUI), new object[] { "40", j.ToString() + "\t" + nr_total.ToString() });
                                                    break;
                                                }
                                        }
                                        nr_total = 0;
                                        mao = realinput[1];
                                    }
                                    else
                                    {
                                        nr_total++;
                                        controlInvoker.Invoke(new MethodCallInvoker(UpdateUI), new object[] { "13", realinput[1] + "=" + nr_total.ToString() });
                                    }

                                    string[] adresa = parinte.getadresa(parinte.gmstoseconds(realinput[5]), "N", parinte.gmstoseconds(realinput[6]), "E");
                                    sw.WriteLine(input + "\t" + adresa[0] + "\t" + adresa[1] + "\t" + adresa[2]);
                                    // Flushed per line for the same reason as in the io pass.
                                    sw.Flush();
                                }
                            }
                            sr.Close();
                            // Posts the count of the last run in the mo file, as in the io pass.
                            for (int j = 0; j < poz_cars.Items.Count; j++)
                                if (mao == poz_cars.Items[j].SubItems[0].Text.Replace("-", "").ToLower())
                                {
                                    controlInvoker.Invoke(new MethodCallInvoker(UpdateUI), new object[] { "40", j.ToString() + "\t" + nr_total.ToString() });
                                    break;
                                }
                            sw.Close();
                        }
                        }
                        catch
                        {
                            // Same cleanup as the io catch: the partial pozitii_mo.txt is deleted
                            // and the exception rethrown.
                            File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + intermediate.Value.Year.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Month.ToString() + Path.DirectorySeparatorChar + intermediate.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_mo.txt");
                            throw;
                        }
                    }

                    // Code "11" adds one day to intermediate. This is the only step that moves the
                    // loop forward, and it also runs for days skipped because both outputs already
                    // existed.
                    controlInvoker.Invoke(new MethodCallInvoker(UpdateUI), new object[] { "11", "" });
                }

                // Reached only when the loop ends without a return or an exception.
                MessageBox.Show("Adresele senzorilor au fost gasite");
            }
            else
                MessageBox.Show("Data finala poate fi cel mai tarziu ziua de ieri");
        }

        private void xpButton7_Click(object sender, EventArgs e)
        {
            // Each click starts a new thread, unless a pass started earlier is still running,
            // since both would write to the same files and controls.
            if (this.myThreadSenz != null && this.myThreadSenz.IsAlive)
                return;
            // A new Thread is a foreground thread by default, so a pass that is still running
            // keeps the process alive after the form closes.
            this.myThreadSenz = new Thread(new ThreadStart(this.myMethodSenz));
            this.myThreadSenz.Start();
        }

        /// <summary>
        /// Dispatches on the code string in arguments[0], with arguments[1] as the text payload;
        /// codes with no case are ignored. List-view codes expect "index\tvalue" and put the value
        /// into the second column of that row. A non-numeric or out-of-range index, or a payload
        /// without a tab, throws.
        /// </summary>
        private void UpdateUI(object[] arguments)
        {
            //is pinged from thread
            switch ((string)arguments[0])
            {
                // Codes 1, 11, 12, 15 and 17 each add one day to a date picker. The workers in
                // this file use 1 for intermediare and 11 for intermediate as their loop step.
                case "1":
                    intermediare.Value = intermediare.Value.AddDays(1);
                    break;
                case "11":
                    intermediate.Value = intermediate.Value.AddDays(1);
                    break;
                case "12":
                    inter_me.Value = inter_me.Value.AddDays(1);
                    break;
                case "15":
                    inter_tc.Value = inter_tc.Value.AddDays(1);
                    break;
                case "17":
                    inter_sonda.Value = inter_sonda.Value.AddDays(1);
                    break;
                // Code 2 is accepted and does nothing.
                case "2":
                    break;
                // Codes 3, 13, 14, 16 and 18 replace a label's text with the payload as given.
                case "3":
                    carcur.Text = (string)arguments[1];
                    break;
                case "13":
                    carcur2.Text = (string)arguments[1];
                    break;
                case "14":
                    carcur_me.Text = (string)arguments[1];
                    break;
                case "16":
                    carcur_tc.Text = (string)arguments[1];
                    break;
                case "18":
                    carcur_sonda.Text = (string)arguments[1];
                    break;
                // Codes 30 and 40 to 43 each target one list view: 30 poz_car2, 40 poz_cars, 41
                // me_cars, 42 tc_cars, 43 sonda_cars. For example, code "40" with "2\t5" sets the
                // second column of row 2 of poz_cars to 5.
                case "30":
                    string[] realline1 = ((string)arguments[1]).Split(new char[] { '\t' });
                    poz_car2.Items[int.Parse(realline1[0])].SubItems[1].Text = realline1[1];
                    break;
                case "40":
                    string[] realline2 = ((string)arguments[1]).Split(new char[] { '\t' });
                    poz_cars.Items[int.Parse(realline2[0])].SubItems[1].Text = realline2[1];
                    break;
                case "41":
                    string[] realline3 = ((string)arguments[1]).Split(new char[] { '\t' });
                    me_cars.Items[int.Parse(realline3[0])].SubItems[1].Text = realline3[1];
                    break;
                case "42":
                    string[] realline4 = ((string)arguments[1]).Split(new char[] { '\t' });
                    tc_cars.Items[int.Parse(realline4[0])].SubItems[1].Text = realline4[1];
                    break;
                case "43":
                    string[] realline5 = ((string)arguments[1]).Split(new char[] { '\t' });
                    sonda_cars.Items[int.Parse(realline5[0])].SubItems[1].Text = realline5[1];
                    break;
            }
        }

        /// <summary>
        /// Worker body started by xpButton8_Click. It follows the same day-by-day scheme as
        /// myMethodSenz over pozstatfrom to pozstatto, but with one file pair per day. It uses
        /// intermediare as the cursor, poz_car2 for counts and carcur for progress.
        /// </summary>
        public void myMethodStat()
        {
            System.DateTime ds = System.DateTime.Parse(System.DateTime.Today.Year.ToString() + "-" + System.DateTime.Today.Month.ToString() + "-" + System.DateTime.Today.Day.ToString() + " 00:00:00");
            // Same rule as the other pass: the end date must fall before today's midnight.
            if (pozstatto.Value < ds)
            {
                this.Invoke((MethodInvoker)delegate { intermediare.Value = System.DateTime.Parse(pozstatfrom.Value.Year.ToString() + "-" + pozstatfrom.Value.Month.ToString() + "-" + pozstatfrom.Value.Day.ToString() + " 00:00:00"); });
                while (System.DateTime.Parse(parinte.DateToStringMySQL(intermediare.Value) + " 00:00:00") <= System.DateTime.Parse(pozstatto.Value.Year.ToString() + "-" + pozstatto.Value.Month.ToString() + "-" + pozstatto.Value.Day.ToString() + " 00:00:00"))
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                    // Rebuilt from points_car2 under the same fewer-rows rule as poz_cars.
                    if (poz_car2.Items.Count < points_car2.Items.Count)
                    {
                        poz_car2.Items.Clear();
                        for (int j = 0; j < points_car2.Items.Count; j++)
                            poz_car2.Items.Add(new ListViewItem(new string[2] { points_car2.Items[j].SubItems[0].Text, "" }));
                    }
                    });
                    // pozitii_stationari.txt marks the day as done; when it exists, the day is
                    // skipped.
                    if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + intermediare.Value.Year.ToString() + Path.DirectorySeparatorChar + intermediare.Value.Month.ToString() + Path.DirectorySeparatorChar + intermediare.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_stationari.txt"))
                    {
                        // A missing source file shows the message, and the loop continues with the
                        // next day.
                        if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + intermediare.Value.Year.ToString() + Path.DirectorySeparatorChar + intermediare.Value.Month.ToString() + Path.DirectorySeparatorChar + intermediare.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_stationari.txt"))
                            MessageBox.Show("Nu aveti backup-ul facut pentru:" + parinte.DateToStringMySQL(intermediare.Value));
                        else
                        {
                            try
                            {
                            using (StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + intermediare.Value.Year.ToString() + Path.DirectorySeparatorChar + intermediare.Value.Month.ToString() + Path.DirectorySeparatorChar + intermediare.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_stationari.txt"))
                            {
                                string mao = "";
                                int nr_total = 0;
                                StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + intermediare.Value.Year.ToString() + Path.DirectorySeparatorChar + intermediare.Value.Month.ToString() + Path.DirectorySeparatorChar + intermediare.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_stationari.txt");
                                string input;
                                while ((input = sr.ReadLine()) != null)
                                {
                                    string[] realinput = input.Split(new char[] { '\t' });
                                    // This source needs exactly eight tab-separated fields per
                                    // line; other lines are skipped.
                                    if (realinput.Length == 8)
                                    {
                                        // Unlike the io and mo passes, carcur (code "3") gets
                                        // key=0 only when the key changes, and the running count
                                        // for repeated keys.
                                        if (realinput[1] != mao)
                                        {
                                            controlInvoker.Invoke(new MethodCallInvoker(UpdateUI), new object[] { "3", realinput[1] + "=0" });
                                            if (mao.Length > 0)
                                            {
                                                for (int j = 0; j < poz_car2.Items.Count; j++)
                                                    if (mao == poz_car2.Items[j].SubItems[0].Text.Replace("-", "").ToLower())
                                                    {
                                                        controlInvoker.Invoke(new MethodCallInvoker(UpdateUI), new object[] { "30", j.ToString() + "\t" + nr_total.ToString() });
                                                        break;
                                                    }
                                            }
                                            nr_total = 0;
                                            mao = realinput[1];
                                        }
                                        else
                                        {
                                            nr_total++;
                                            controlInvoker.Invoke(new MethodCallInvoker(UpdateUI), new object[] { "3", realinput[1] + "=" + nr_total.ToString() });
                                        }

                                        // The sixth and seventh fields are parsed directly as
                                        // doubles in the current culture, without gmstoseconds. A
                                        // value that does not parse throws and triggers the
                                        // cleanup below.
                                        string[] adresa = parinte.getadresa(double.Parse(realinput[5]), "N", double.Parse(realinput[6]), "E");
                                        // This output gets four address entries, from indexes 0,
                                        // 1, 2 and 4 of the returned array, so each written line
                                        // holds the eight source fields plus four.
                                        sw.WriteLine(input + "\t" + adresa[0] + "\t" + adresa[1] + "\t" + adresa[2] + "\t" + adresa[4]);
                                        sw.Flush();
                                    }
                                }
                                sr.Close();
                                // Closes the last run, posting its count to poz_car2 with code
                                // "30".
                                for (int j = 0; j < poz_car2.Items.Count; j++)
                                    if (mao == poz_car2.Items[j].SubItems[0].Text.Replace("-", "").ToLower())
                                    {
                                        controlInvoker.Invoke(new MethodCallInvoker(UpdateUI), new object[] { "30", j.ToString() + "\t" + nr_total.ToString() });
                                        break;
                                    }
                                sw.Close();
                            }
                            }
                            catch
                            {
                                // Deletes the partial pozitii_stationari.txt and rethrows, so the
                                // existence check lets a later run redo the day.
                                File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + intermediare.Value.Year.ToString() + Path.DirectorySeparatorChar + intermediare.Value.Month.ToString() + Path.DirectorySeparatorChar + intermediare.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_stationari.txt");
                                throw;
                            }
                        }
                    }

                    // Code "1" moves intermediare one day on, and the loop condition reads the new
                    // value at its next check.
                    controlInvoker.Invoke(new MethodCallInvoker(UpdateUI), new object[] { "1", "" });
                }

                // Reached only after every day in the range has been handled or skipped without an
                // exception.
                MessageBox.Show("Adresele stationarilor au fost gasite");
            }
            else
                MessageBox.Show("Data finala poate fi cel mai tarziu ziua de ieri");
        }

        private void xpButton8_Click(object sender, EventArgs e)
        {
            // A separate guard from xpButton7_Click, so one stationari pass can run alongside one
            // myMethodSenz pass; they use different files, pickers, labels and list views.
            if (this.myThreadStat != null && this.myThreadStat.IsAlive)
                return;
            this.myThreadStat = new Thread(new ThreadStart(this.myMethodStat));
            this.myThreadStat.Start();
        }
	}
}
