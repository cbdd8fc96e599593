/*
 * Two routines summarise one vehicle's recorded day over a window given as a day plus start and
 * end times, with all paths resolved from the current working directory. activitate_senzori reads
 * the day's sensor event file and keeps the vehicle's events inside the window. It tags each event
 * with an enclosing or nearby client from clienti.txt, then splits the window per sensor into time
 * credited to each state. activitate reads an optional consumption profile and the day's track
 * file, and walks the in-window rows once as a stop/move state machine to produce times,
 * distances, speeds and a consumption total. Both fall back to empty or zero-filled results when
 * the day file is absent, and both rely on TimeToSeconds, StringMySQLToDate and dis_2p for time
 * and distance.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using MsHtmHstInterop;


namespace SELNODEX
{
    public partial class Form1 : Form, IDocHostUIHandler
    {

        #region Functions
        /// <summary>
        /// Returns three strings: per-event rows, per-sensor totals shaped as
        /// name;time0,time1;count0,count1, and per-event position rows that start with the car. It
        /// returns three empty strings when the day file is missing or no event passes the filter.
        /// </summary>
        internal string[] activitate_senzori(string car, string zi, string hdela, string hpanala)
        {
            DateTime dt = StringMySQLToDate(zi);
            // sdela and spanala are the window bounds in seconds, used only for the leading and
            // trailing intervals of the per-sensor totals.
            double sdela = TimeToSeconds(hdela);
            double spanala = TimeToSeconds(hpanala);
            string output = "";
            string output_torsalia = "";

            // Month and day come from int.ToString, so they are not zero-padded, e.g.
            // conflicte/zile/2023/5/7/temp/pozitii_io.txt.
            if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + dt.Year.ToString() + Path.DirectorySeparatorChar + dt.Month.ToString() + Path.DirectorySeparatorChar + dt.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_io.txt"))
            {
                output = "";
                output_torsalia = "";


                StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + dt.Year.ToString() + Path.DirectorySeparatorChar + dt.Month.ToString() + Path.DirectorySeparatorChar + dt.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_io.txt");
                string s;
                string[] split;

                while ((s = sr.ReadLine()) != null)
                {
                    split = s.Split('\t');
                    // An event passes only if its column 3 contains none of restartare, online or
                    // vanzare, its car matches ignoring dashes and case (AB-12-XYZ matches
                    // ab12xyz), and its time lies within the window, both ends inclusive.
                    if (split[3].ToLower().IndexOf("restartare") < 0 && split[3].ToLower().IndexOf("online") < 0 && split[3].ToLower().IndexOf("vanzare") < 0 && split[1].Replace("-", "").ToLower() == car.Replace("-", "").ToLower() && TimeToSeconds(split[2]) >= TimeToSeconds(hdela) && TimeToSeconds(split[2]) <= TimeToSeconds(hpanala))
                    {
                        // dmin starts far above any radius or threshold used below; if clienti.txt
                        // has no lines it stays there with cmin empty, and the tag ends up empty.
                        double dmin = 10000000;
                        string cmin = "";
                        bool ok = true;
                        string esteclient = "";

                        // clienti.txt is opened and scanned in full once for every event that
                        // passes the filter; column 0 is the client name and column 5 its radius.
                        StreamReader sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt");
                        string s2;
                        string[] split2;

                        while ((s2 = sr2.ReadLine()) != null)
                        {
                            split2 = s2.Split('\t');
                            double[] latlon = new double[2] { 0, 0 };
                            // Direct coordinates in columns 9 and 10 win; otherwise columns 3 and
                            // 4 are converted with column 1 as the third argument, unless that
                            // column is europa; failing both, the client stays at (0,0).
                            if (split2[9].Length > 0 && split2[10].Length > 0)
                            {
                                latlon = new double[2] { double.Parse(split2[9]), double.Parse(split2[10]) };
                            }
                            else if (split2[3].Length > 0 && split2[4].Length > 0 && split2[1].ToLower() != "europa")
                            {
                                latlon = latlon_from_xy(double.Parse(split2[3]), double.Parse(split2[4]), split2[1]);
                            }

                            // The event position comes from columns 5 and 6 through gmstoseconds,
                            // in the same form that dis_2p receives for the client.
                            double distanta = dis_2p(latlon[0], latlon[1], gmstoseconds(split[5]), gmstoseconds(split[6]));

                            // The nearest client is tracked for every client, even after one has
                            // already matched its radius.
                            if (distanta < dmin)
                            {
                                dmin = distanta;
                                cmin = split2[0];
                            }

                            // If several clients' radii contain the event, the last one in the
                            // file sets the tag.
                            if (distanta <= int.Parse(split2[5]))
                            {
                                ok = false;
                                esteclient = "Client: " + split2[0];
                            }
                        }
                        sr2.Close();

                        if (ok)
                        {
                            // With no radius match, a nearest client under 100 is tagged with its
                            // rounded distance, e.g. 42.6 from client X gives "CMAC: 43(X)";
                            // decimal rounding defaults to half-to-even, so 42.5 gives 42.
                            if (dmin < 100)
                            {
                                esteclient = "CMAC: " + Math.Round((decimal)dmin, 0).ToString() + "(" + cmin + ")";
                            }
                            else
                            {
                                esteclient = "";
                            }
                        }

                        // Row layout: sensor name (column 3), time, state (column 4), columns 7 to
                        // 9, client tag and day; later steps depend on the first two fields after
                        // the name.
                        output += (output.Length > 0 ? "\n" : "") + split[3] + "\t" + split[2] + "\t" + split[4] + "\t" + split[7] + "\t" + split[8] + "\t" + split[9] + "\t" + esteclient + "\t" + zi;
                        // Position row: car, sensor, day, time, state and the raw position columns
                        // 5 and 6.
                        output_torsalia += (output_torsalia.Length > 0 ? "\n" : "") + car + "\t" + split[3] + "\t" + zi + "\t" + split[2] + "\t" + split[4] + "\t" + split[5] + "\t" + split[6];
                    }
                }
                sr.Close();

                // When output is empty, the split yields a single empty string; its name "" is
                // found in the equally empty tablete, so nothing is collected and the method takes
                // the empty return.
                string[] tableti = output.Split('\n');
                string tablete = "";
                for (int i = 0; i < tableti.Length; i++)
                {
                    string[] tableta = tableti[i].Split('\t');
                    // Collects the distinct sensor names, comparing each whole name with the
                    // names already collected.
                    if (Array.IndexOf(tablete.Split('\n'), tableta[0]) < 0)
                        tablete += (tablete.Length > 0 ? "\n" : "") + tableta[0];
                }
                if (tablete.Length > 0)
                {
                    string[] tablete2 = tablete.Split('\n');
                    string output_senzori = "";

                    // Sensors are processed in first-seen order, and each sensor's events keep
                    // their file order.
                    for (int i = 0; i < tablete2.Length; i++)
                    {
                        string afisare = "";
                        for (int j = 0; j < tableti.Length; j++)
                        {
                            string[] tableta = tableti[j].Split('\t');
                            if (tablete2[i] == tableta[0])
                            {
                                // Field 0 of these rows is the time and field 1 the state; only
                                // those two are read below.
                                afisare += (afisare.Length > 0 ? "\n" : "") + tableta[1] + "\t" + tableta[2] + "\t" + tableta[3] + "\t" + tableta[4] + "\t" + tableta[5] + "\t" + tableta[6] + "\t" + tableta[7];
                            }
                        }
                        string[] afisari = afisare.Split('\n');
                        if (afisari.Length > 0)
                        {
                            // durataTotala and opritTotal collect seconds, while bmas and scot
                            // count events whose state is other than inchis and inchis
                            // respectively.
                            double durataTotala = 0;
                            double opritTotal = 0;
                            double bmas = 0;
                            double scot = 0;

                            string[] ptidAdmis = afisari[0].Split('\t');
                            double last_start = TimeToSeconds(ptidAdmis[0]);
                            string last_cond = ptidAdmis[1];

                            // The interval from the window start to the first event is credited
                            // according to that first event's state.
                            if (last_cond.ToLower() == "inchis")
                            {
                                opritTotal = last_start - sdela;
                                scot++;
                            }
                            else
                            {
                                durataTotala = last_start - sdela;
                                bmas++;
                            }

                            // Each later interval is credited according to the state of the event
                            // that ends it, and the counter for that state goes up by one.
                            for (int j = 1; j < afisari.Length; j++)
                            {
                                string[] ptidAdmis2 = afisari[j].Split('\t');
                                if (ptidAdmis2[1].ToLower() == "inchis")
                                {
                                    opritTotal = opritTotal + TimeToSeconds(ptidAdmis2[0]) - last_start;
                                    scot++;
                                }
                                else
                                {
                                    durataTotala = durataTotala + TimeToSeconds(ptidAdmis2[0]) - last_start;
                                    bmas++;
                                }

                                last_start = TimeToSeconds(ptidAdmis2[0]);
                                last_cond = ptidAdmis2[1];
                            }

                            // The tail from the last event to the window end goes to the opposite
                            // total. For a window of 08:00–09:00 with an other-state event at
                            // 08:10 and inchis at 08:30, the totals are 600+1800=2400 and 1200,
                            // giving "name;2400,1200;1,1"; with time-ordered events the two totals
                            // add up to the window length.
                            if (last_cond.ToLower() == "inchis")
                            {
                                durataTotala = durataTotala + spanala - last_start;
                            }
                            else
                            {
                                opritTotal = opritTotal + spanala - last_start;
                            }

                            output_senzori += (output_senzori.Length > 0 ? "\n" : "") + tablete2[i] + ";" + durataTotala.ToString() + "," + opritTotal.ToString() + ";" + bmas.ToString() + "," + scot.ToString();
                        }
                    }
                    // Returns the per-event rows, the per-sensor totals and the position rows.
                    string[] ret = { output, output_senzori, output_torsalia };
                    return ret;
                }
                else
                {
                    string[] ret = { "", "", "" };
                    return ret;
                }
            }
            else
            {
                string[] ret = { "", "", "" };
                return ret;
            }
        }
        /// <summary>
        /// Returns seven values: moving time (the remainder of the window), stopped time tos, time
        /// tvl, coordinate distance tmv, average moving speed, peak speed × 3.6, and the
        /// consumption total rounded to 2 places.
        /// </summary>
        internal double[] activitate(string car, string zi, string hdela, string hpanala)
        {
            string vlis = "";
            string plis = "";
            // cr holds Ralanti, Referinta, Demaraj and Spor in slots 0 to 3; keys missing from the
            // profile leave zeros, and a zero in slot 1, 2 or 3 removes the fixed stop term.
            double[] cr = new double[4];
            bool vehicul_str = true;

            // The profile name is the car lower-cased without dashes; with no profile, vehicul_str
            // is false and every consumption step is skipped, so the total stays 0.
            if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "consumuri" + Path.DirectorySeparatorChar + car.Replace("-", "").ToLower() + ".txt"))
            {
                StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "consumuri" + Path.DirectorySeparatorChar + car.Replace("-", "").ToLower() + ".txt");
                string s;
                string[] split;

                while ((s = sr.ReadLine()) != null)
                {
                    if (s.IndexOf("~") > 0)
                    {
                        split = s.Split('~');

                        if (split[0] == "0")
                        {
                            vlis += "0," + split[1];
                            plis += split[2];
                        }
                        else
                        {
                            vlis = vlis + "," + split[1];
                            plis = plis + "," + split[2];
                        }

                    }
                    else if (s.IndexOf("=") > 0)
                    {

                        // Lines with a key=value pair fill cr by name; unknown keys are ignored,
                        // and a "~" or "=" at position 0 does not count.
                        switch (s.Substring(0, s.IndexOf("=")))
                        {
                            case "Ralanti":
                                cr[0] = double.Parse(s.Substring(s.IndexOf("=") + 1));
                                break;
                            case "Referinta":
                                cr[1] = double.Parse(s.Substring(s.IndexOf("=") + 1));
                                break;
                            case "Demaraj":
                                cr[2] = double.Parse(s.Substring(s.IndexOf("=") + 1));
                                break;
                            case "Spor":
                                cr[3] = double.Parse(s.Substring(s.IndexOf("=") + 1));
                                break;
                        }
                    }
                }
                sr.Close();
            }
            else
            {
                vehicul_str = false;
            }

            string[] vlis_split = vlis.Split(',');
            string[] plis_split = plis.Split(',');

            double tmv = 0;
            double tvd = 0;
            double tos = 0; //timp oprit standard
            double vmax = 0;
            double cultot = 0; //consum litri
            // dt_admis is the window length in seconds, and every returned time is a share of it.
            double dt_admis = TimeToSeconds(hpanala) - TimeToSeconds(hdela);
            DateTime dtst = StringMySQLToDate(zi);

            // pas stays 0 until the first in-window row seeds the state. The last_* values and dt,
            // sm_x and sm_y hold the previous row's position, time, speed and state. sm_t1 and
            // sm_t2 measure the current stop and move, sm_v and sm_v2 hold the move's coordinate
            // and speed-based distances, and l_pmax holds its peak speed.
            int pas = 0;
            double last_ll = -1;
            double last_ss = -1;
            string last_start = "";

            double dt = 0;
            double sm_x = 0;
            double sm_y = 0;
            double sm_t1 = 0;
            double sm_v = 0;
            double sm_v2 = 0;
            double sm_t2 = 0;

            double l_pmax = 0;

            string s2 = "";
            string s3 = "";

            double tvl = 0;

            // The track file uses the car exactly as given, unlike the profile name, with unpadded
            // date folders.
            if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + dtst.Year.ToString() + Path.DirectorySeparatorChar + dtst.Month.ToString() + Path.DirectorySeparatorChar + dtst.Day.ToString() + Path.DirectorySeparatorChar + car + ".txt"))
            {
                StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + dtst.Year.ToString() + Path.DirectorySeparatorChar + dtst.Month.ToString() + Path.DirectorySeparatorChar + dtst.Day.ToString() + Path.DirectorySeparatorChar + car + ".txt");
                string s;
                string[] split;

                while ((s = sr.ReadLine()) != null)
                {
                    split = s.Split('\t');

                    // Rows outside the window neither update the state nor end the walk.
                    if (TimeToSeconds(split[1]) >= TimeToSeconds(hdela) && TimeToSeconds(split[1]) <= TimeToSeconds(hpanala))
                    {
                        switch (pas)
                        {
                            case 0:
                                last_ll = ll_s(split[2]);
                                last_ss = ll_s(split[3]);
                                last_start = split[1];
                                dt = TimeToSeconds(split[1]);
                                sm_x = double.Parse(split[4]);
                                // The state column may carry a ~suffix; only the part before it is
                                // parsed.
                                sm_y = split[5].IndexOf("~") > 0 ? double.Parse(split[5].Substring(0, split[5].IndexOf("~"))) : double.Parse(split[5]);
                                sm_t1 = 0;
                                sm_t2 = 0;
                                sm_v = 0;
                                sm_v2 = 0;
                                l_pmax = sm_x;

                                // The time from the window start to the first row is credited to a
                                // stop or a move according to the first row's speed.
                                if (sm_x == 0)
                                {
                                    s2 = split[1];
                                    sm_t1 = dt - TimeToSeconds(hdela);
                                }
                                else
                                {
                                    s3 = split[1];
                                    sm_t2 = dt - TimeToSeconds(hdela);
                                }

                                // If that first row is later than the window start and its state
                                // is 0 or 1, the lead time goes to tvl instead and the segment
                                // restarts at 0; for example, a window start of 08:00 with a first
                                // row at 08:05 gives tvl 300.
                                if (dt > TimeToSeconds(hdela))
                                {
                                    if (sm_y == 0 || sm_y == 1)
                                    {
                                        tvl = dt - TimeToSeconds(hdela);
                                        if (sm_x == 0)
                                        {
                                            s2 = last_start;
                                            sm_t1 = 0;
                                        }
                                        else
                                        {
                                            s3 = last_start;
                                            sm_t2 = 0;
                                        }
                                    }
                                }

                                pas = 1;
                                break;
                            case 1:
                                double xs_ll = ll_s(split[2]);
                                double xs_ss = ll_s(split[3]);
                                double xs_start = TimeToSeconds(split[1]);
                                double xs_x = double.Parse(split[4]);
                                double xs_y = split[5].IndexOf("~") > 0 ? double.Parse(split[5].Substring(0, split[5].IndexOf("~"))) : double.Parse(split[5]);

                                // A state 0 row arriving more than 1200 s after the previous one,
                                // at a rounded position that differs, closes the open segment. For
                                // example, rows at 10:00:00 and 10:25:00 add 1500 to tvl.
                                if (xs_y == 0 && xs_start - dt > 1200 && (Math.Round(xs_ll) != Math.Round(last_ll) || Math.Round(xs_ss) != Math.Round(last_ss)))
                                {
                                    // Stops over 120 s add only the fixed term
                                    // cr[1]*cr[2]*cr[3]/100000; shorter stops also add the rate
                                    // part, e.g. cr[0]=1.8 over 60 s gives 0.03.
                                    if (sm_t1 > 0)
                                    {
                                        tos += sm_t1;
                                        if (sm_t1 > 120)
                                        {
                                            if (vehicul_str)
                                            {
                                                cultot += (cr[1] * cr[2] * cr[3]) / 100000;
                                            }
                                        }
                                        else
                                        {
                                            if (vehicul_str)
                                            {
                                                cultot += (cr[0] * sm_t1 / 3600 + cr[1] * cr[2] * cr[3] / 100000);
                                            }
                                        }
                                    }
                                    if (sm_t2 > 0)
                                    {
                                        tmv += sm_v;
                                        tvd += sm_v2;
                                        if (vmax < l_pmax) vmax = l_pmax;
                                    }
                                    // After the jump the row reseeds the state without any
                                    // lead-time credit.
                                    tvl += (xs_start - dt);
                                    last_ll = ll_s(split[2]);
                                    last_ss = ll_s(split[3]);
                                    last_start = split[1];
                                    dt = TimeToSeconds(split[1]);
                                    // Speed and state are parsed the same way as in the seeding
                                    // step.
                                    sm_x = double.Parse(split[4]);
                                    sm_y = split[5].IndexOf("~") > 0 ? double.Parse(split[5].Substring(0, split[5].IndexOf("~"))) : double.Parse(split[5]);
                                    sm_t1 = 0;
                                    sm_t2 = 0;
                                    sm_v = 0;
                                    sm_v2 = 0;
                                    l_pmax = sm_x;
                                    if (sm_x == 0)
                                    {
                                        s2 = split[1];
                                    }
                                    else
                                    {
                                        s3 = split[1];
                                    }
                                    pas = 1;
                                }
                                else
                                {
                                    // In a normal step, the interval since the previous row is
                                    // credited by the previous row's speed: to the stop if it was
                                    // 0, otherwise to the move.
                                    if (xs_x == 0)
                                    {
                                        if (sm_x == 0)
                                        {
                                            sm_t1 += xs_start - dt;
                                        }
                                        else
                                        {
                                            // Moving then stopped: the interval counts as moving
                                            // and the move is flushed. sm_v and sm_v2 are left as
                                            // they are, but sm_t2=0 keeps them from being flushed
                                            // again until the next move resets them.
                                            sm_t1 = 0;
                                            s2 = split[1];
                                            sm_t2 += xs_start - dt;
                                            // Coordinate distance counts only over a positive
                                            // interval whose implied rate stays under 65 per
                                            // second.
                                            if (xs_start - dt > 0) if (dis_2p(last_ll, last_ss, xs_ll, xs_ss) / (xs_start - dt) < 65) sm_v += dis_2p(last_ll, last_ss, xs_ll, xs_ss);
                                            // Trapezoid distance from the two speeds: 10 and 20
                                            // over 30 s add 450, but only for intervals under 240
                                            // s with both speeds under 65.
                                            if (xs_start - dt < 240 && xs_x < 65 && sm_x < 65) sm_v2 += (xs_x + sm_x) * (xs_start - dt) / 2;
                                            if (vehicul_str)
                                            {
                                                int cr1 = 0;
                                                // Band search stops at vlis.Length-1, so plis[cr1-1]
                                                // stays in range. With vlis 0,20,40, an average of
                                                // 30 gives cr1=2 (value 6), 10 gives cr1=1 (value
                                                // 8), and 0 gives cr1=0, which adds nothing.
                                                while (cr1 < vlis_split.Length - 1 && (xs_x + sm_x) / 2 > double.Parse(vlis_split[cr1]))
                                                    cr1++;
                                                if (cr1 > 0 && xs_start - dt < 240 && xs_x < 65 && sm_x < 65 && xs_start - dt > 0)
                                                {
                                                    // Adds average speed × interval × band value /
                                                    // 100000, plus 0.0002 × (e^(speed change per second)
                                                    // − 1).
                                                    cultot += (xs_x + sm_x) / 2 * (xs_start - dt) * double.Parse(plis_split[cr1 - 1]) / 100000 + (Math.Exp((xs_x - sm_x) / (xs_start - dt)) - 1) * 0.0002;
                                                }
                                            }

                                            tmv += sm_v;
                                            tvd += sm_v2;
                                            if (vmax < l_pmax) vmax = l_pmax;
                                            sm_t2 = 0;
                                        }
                                    }
                                    else
                                    {
                                        // Stopped then moving: the interval closes the stop, which
                                        // is charged with a 120 s threshold that includes 120
                                        // itself, and a new move starts with the current speed as
                                        // its peak.
                                        if (sm_x == 0)
                                        {
                                            sm_t1 += xs_start - dt;
                                            tos += sm_t1;
                                            if (sm_t1 >= 120)
                                            {
                                                if (vehicul_str)
                                                {
                                                    cultot += (cr[1] * cr[2] * cr[3]) / 100000;
                                                }
                                            }
                                            else
                                            {
                                                if (vehicul_str)
                                                {
                                                    cultot += (cr[0] * sm_t1 / 3600 + cr[1] * cr[2] * cr[3] / 100000);
                                                }
                                            }
                                            sm_t1 = 0;
                                            s3 = split[1];
                                            sm_t2 = 0;
                                            sm_v = 0;
                                            sm_v2 = 0;
                                            l_pmax = xs_x;
                                        }
                                        else
                                        {
                                            // A continuing move accrues time, both distances and
                                            // consumption, and raises the segment peak.
                                            sm_t2 += xs_start - dt;
                                            if (xs_start - dt > 0) if (dis_2p(last_ll, last_ss, xs_ll, xs_ss) / (xs_start - dt) < 65) sm_v += dis_2p(last_ll, last_ss, xs_ll, xs_ss);
                                            if (xs_start - dt < 240 && xs_x < 65 && sm_x < 65) sm_v2 += (xs_x + sm_x) * (xs_start - dt) / 2;
                                            if (vehicul_str)
                                            {
                                                int cr1 = 0;
                                                while (cr1 < vlis_split.Length - 1 && (xs_x + sm_x) / 2 > double.Parse(vlis_split[cr1]))
                                                    cr1++;
                                                if (cr1 > 0 && xs_start - dt < 240 && xs_x < 65 && sm_x < 65 && xs_start - dt > 0)
                                                {
                                                    cultot += (xs_x + sm_x) / 2 * (xs_start - dt) * double.Parse(plis_split[cr1 - 1]) / 100000 + (Math.Exp((xs_x - sm_x) / (xs_start - dt)) - 1) * 0.0002;
                                                }
                                            }

                                            if (l_pmax < xs_x)
                                            {
                                                l_pmax = xs_x;
                                            }
                                        }
                                    }
                                    // The current row becomes the previous row for the next step.
                                    last_ll = xs_ll;
                                    last_ss = xs_ss;
                                    last_start = split[1];
                                    dt = xs_start;
                                    sm_x = xs_x;
                                    sm_y = xs_y;
                                }
                                break;
                        }
                    }
                }
                sr.Close();

                // At the end, an open stop adds its time to tos without a consumption term, and an
                // open move is flushed.
                if (pas == 1)
                {
                    if (sm_t1 > 0)
                    {
                        tos += sm_t1;
                    }
                    if (sm_t2 > 0)
                    {
                        tmv += sm_v;
                        tvd += sm_v2;
                        if (vmax < l_pmax) vmax = l_pmax;
                    }

                    // Time from the last row to the window end goes to tvl.
                    if (dt < TimeToSeconds(hpanala))
                    {
                        tvl += (TimeToSeconds(hpanala) - dt);
                    }

                    // Both distances are scaled by factor_distanta only after all accumulation has
                    // finished.
                    tvd *= factor_distanta;
                    tmv *= factor_distanta;

                    // Average speed is tmv × 3.6 over the moving time, rounded to 1 place, e.g.
                    // 12000 over 1200 s gives 36; a zero moving time gives 0 instead of a
                    // division.
                    double speedeq = dt_admis - tos - tvl != 0 ? Math.Round(tmv * 3.6 / (dt_admis - tos - tvl), 1) : 0;

                    double[] ret = { (dt_admis - tos - tvl), tos, tvl, tmv, speedeq, vmax * 3.6, Math.Round(cultot, 2) };
                    return ret;
                }
                else
                {
                    // With no in-window rows, the whole window goes to the third slot.
                    double[] ret = { 0, 0, dt_admis, 0, 0, 0, 0 };
                    return ret;
                }
            }
            else
            {
                // A missing track file gives the same result as having no in-window rows.
                double[] ret = { 0, 0, dt_admis, 0, 0, 0, 0 };
                return ret;
            }
        }
        #endregion
    }
}
