using System;
using System.IO;

namespace SELNODEX
{
    partial class Form1
    {
        /// <summary>
        /// The sheet finder of help2, which keeps no state of its own.
        /// </summary>
        internal string[] zonag2(double lat, string NS, double lon, string EW, int detaliu)
        {
            return help2.zonag2(lat, NS, lon, EW, detaliu);
        }

        /// <summary>
        /// As FP.dist_P2PP: [0] the height from point 0 onto the line through points 1 and 2, [1]
        /// the distance to the segment (to its nearer end when an end angle is obtuse).
        /// </summary>
        internal double[] dist_P2PP(double lat0, double lon0, double lat1, double lon1, double lat2, double lon2)
        {
            double d0 = dis_2p(lat0, lon0, lat1, lon1);
            double d1 = dis_2p(lat1, lon1, lat2, lon2);
            double d2 = dis_2p(lat2, lon2, lat0, lon0);
            double sl = (d0 + d1 + d2) / 2;
            double S = Math.Sqrt(sl * (sl - d0) * (sl - d1) * (sl - d2));
            double sh = 2 * S / d1;
            if (d0 * d0 > d1 * d1 + d2 * d2) return (new double[2] { sh, d2 });
            if (d2 * d2 > d0 * d0 + d1 * d1) return (new double[2] { sh, d0 });
            return (new double[2] { sh, sh });
        }

        /// <summary>
        /// As Form_swf.ProcessDirectory, for Form1's fields: walks targetDirectory recursively and,
        /// for tip "mas", takes each geofence whose .mas lists masina, for tip "txt" every geofence.
        /// Each adds ";"+path to georeze, "~"+the first line of its .txt to georezehdet and
        /// "~"+that line's last ';' field to georezehlin.
        /// </summary>
        internal void ProcessDirectory(string targetDirectory, string tip, string masina)
        {
            System.IO.FileInfo[] fileEntries = new System.IO.DirectoryInfo(targetDirectory).GetFiles("*." + tip);
            for (int kk = 0; kk < fileEntries.Length; kk++)
            {
                bool gasit = tip == "txt";
                string input;
                if (tip == "mas")
                {
                    StreamReader sr = File.OpenText(fileEntries[kk].FullName);
                    while ((input = sr.ReadLine()) != null) if (input.Split('\t')[0] == masina) gasit = true;
                    sr.Close();
                }
                if (gasit)
                {
                    georeze += ";" + fileEntries[kk].FullName.Replace(".mas", ".tif");
                    StreamReader sr = File.OpenText(fileEntries[kk].FullName.Replace(".mas", ".txt"));
                    input = sr.ReadLine();
                    sr.Close();
                    georezehlin += "~" + input.Substring(input.LastIndexOf(";") + 1);
                    georezehdet += "~" + input;
                }
            }
            foreach (string subdirectory in System.IO.Directory.GetDirectories(targetDirectory)) ProcessDirectory(subdirectory, tip, masina);
        }

        /// <summary>
        /// The same report as activitate_senzori.
        /// </summary>
        internal string[] activitate_senzori_new(string car, string zi, string hdela, string hpanala)
        {
            return activitate_senzori(car, zi, hdela, hpanala);
        }

        /// <summary>
        /// The engine input of car in masini_io.txt (an "I" action whose description holds
        /// "motor"): {1, input-1, 1 when the engine runs at state 1 ("inchis") else 0}; {0,0,0}
        /// when there is none.
        /// </summary>
        internal int[] aremotor(string car)
        {
            int[] rez = { 0, 0, 0 };
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "masini_io.txt"))
            {
                StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "masini_io.txt");
                string s;
                while ((s = sr.ReadLine()) != null)
                {
                    string[] linie = s.Split('\t');
                    if (linie.Length > 1 && linie[0].Replace("-", "").ToLower() == car.Replace("-", "").ToLower())
                        foreach (string actiune in linie[1].Split('~'))
                        {
                            string[] p = actiune.Split('#');
                            if (p.Length > 3 && p[0] == "I" && p[2].ToLower().IndexOf("motor") >= 0)
                                rez = new int[] { 1, int.Parse(p[1]) - 1, p[3].ToLower() == "inchis" ? 1 : 0 };
                        }
                }
                sr.Close();
            }
            return rez;
        }

        internal double[] dur_senz_txt(string car, int senzor, string dela, string panala)
        {
            return dur_senz_txt(car, senzor, dela, panala, null);
        }

        /// <summary>
        /// Seconds that input senzor+1 of car spent at 0, at 1 and without information between
        /// dela and panala ("yyyy-MM-dd HH:mm:ss"), from the event files date/Y/M/D/ev_car.txt
        /// (time, input, 0/1). Given act, each stretch also adds its litres, metres and seconds
        /// (from activitate) and a count of one to act[state, 0..3].
        /// </summary>
        internal double[] dur_senz_txt(string car, int senzor, string dela, string panala, double[,] act)
        {
            double[] durate = { 0, 0, 0 };
            car = car.Replace("-", "").ToLower();
            DateTime de = StringMySQLToDateTime(dela);
            DateTime pana = StringMySQLToDateTime(panala);
            int stare = 2;
            for (DateTime zi = de.Date; zi <= pana; zi = zi.AddDays(1))
            {
                double t0 = zi == de.Date ? TimeToSeconds(TimeToStringMySQL(de)) : 0;
                double t1 = zi == pana.Date ? TimeToSeconds(TimeToStringMySQL(pana)) : 86399;
                string fis = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + zi.Year.ToString() + Path.DirectorySeparatorChar + zi.Month.ToString() + Path.DirectorySeparatorChar + zi.Day.ToString() + Path.DirectorySeparatorChar + "ev_" + car + ".txt";
                string evs = "";
                if (File.Exists(fis)) { StreamReader sr = File.OpenText(fis); evs = sr.ReadToEnd(); sr.Close(); }
                else stare = 2;
                // A last line at the window's end closes the stretch of the state reached.
                string[] linii = (evs.Replace("\r", "") + "\n" + SecondsToTime((int)t1) + "\t" + (senzor + 1).ToString() + "\t-").Split('\n');
                for (int i = 0; i < linii.Length; i++)
                {
                    string[] ev = linii[i].Split('\t');
                    if (ev.Length > 2 && ev[1] == (senzor + 1).ToString())
                    {
                        double t = Math.Min(TimeToSeconds(ev[0]), t1);
                        if (t > t0)
                        {
                            durate[stare] += t - t0;
                            if (act != null)
                            {
                                double[] a = activitate(car, DateToStringMySQL(zi), SecondsToTime((int)t0), SecondsToTime((int)t));
                                act[stare, 0] += a[6];
                                act[stare, 1] += a[3];
                                act[stare, 2] += t - t0;
                                act[stare, 3]++;
                            }
                            t0 = t;
                        }
                        if (ev[2] == "0" || ev[2] == "1") stare = int.Parse(ev[2]);
                    }
                }
            }
            return durate;
        }

        /// <summary>
        /// For each of the 16 inputs of car between dela and panala, [1, input-1] holds
        /// "litres,metres,seconds,count" at 0, at 1 and without information, joined by ';', or "-"
        /// in every field when the input's state is never known. Row 0 is not used.
        /// </summary>
        internal string[,] act_senz_txt(string car, string dela, string panala)
        {
            string[,] rez = new string[2, 16];
            for (int k = 0; k < 16; k++)
            {
                double[,] act = new double[3, 4];
                double[] durate = dur_senz_txt(car, k, dela, panala, act);
                rez[1, k] = "-,-,-,-;-,-,-,-;-,-,-,-";
                if (durate[0] + durate[1] > 0)
                {
                    rez[1, k] = "";
                    for (int s = 0; s < 3; s++)
                        rez[1, k] += (s > 0 ? ";" : "") + Math.Round(act[s, 0], 2).ToString() + "," + Math.Round(act[s, 1]).ToString() + "," + act[s, 2].ToString() + "," + act[s, 3].ToString();
                }
            }
            return rez;
        }
    }
}
