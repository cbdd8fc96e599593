/*
 * Generates reports for the alte_rapoarte form: a speed report that turns per-day log files into
 * time spent in 10 Km/h bands, an in/out comparison grid built from parinte.carsvsgeof and
 * parinte.carsvsgeofgoog, a viewer for text files under disper/rapdisp, and check-all toggles.
 * raport_viteza_zi reads the date in the shared picker zi, uses regvit as scratch and writes one
 * summary row per checked regim_cars entry into lst_zi. xpButton15_Click sets zi day by day, calls
 * raport_viteza_zi and turns the collected rows into HTML tables. listView5 fills listView6, whose
 * third column feeds the MR dialog, and rezgeo_DoubleClick totals the rows that xpButton16_Click
 * puts into rezgeo. Finished HTML is written into the temp folder of the current directory and
 * opened in a help2 window.
 */
using System;
using System.Windows.Forms;
using Joaqs.UI;
using MySQLDriverCS;
using System.IO;
using System.Net;
using Microsoft.Win32;
using System.Text;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for alte_rapoarte.
	/// </summary>
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
        /// <summary>
        /// Posts the file at logpath joined with file to url through WebClient.UploadFile with an
        /// octet-stream content type, and returns the server's reply decoded as UTF-8; file or
        /// network errors reach the caller as exceptions.
        /// </summary>
        string UploadFilesToRemoteUrl(string url, string file, string logpath)
        {
			WebClient client = new WebClient();
            client.Headers.Add("Content-Type", "binary/octet-stream");
            byte[] result = client.UploadFile(url, "POST", logpath + Path.DirectorySeparatorChar + file);
            string s = System.Text.Encoding.UTF8.GetString(result, 0, result.Length);
            return s;
        }

        /// <summary>
        /// Sets every lista_actiuni item to the same checked state as checkBox8.
        /// </summary>
        void checkBox8_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox8.Checked)
            {
                for (int i = 0; i < lista_actiuni.Items.Count; i++)
                    lista_actiuni.Items[i].Checked = true;
            }
            else
            {
                for (int i = 0; i < lista_actiuni.Items.Count; i++)
                    lista_actiuni.Items[i].Checked = false;
            }
        }

        /// <summary>
        /// Acts only when exactly one row is selected; that row's first column names the file
        /// disper/rapdisp/&lt;name&gt;.txt under the current directory.
        /// </summary>
        void listView5_DoubleClick(object sender, EventArgs e)
        {
            if (listView5.SelectedItems.Count == 1)
            {
                // Cleared before the status check, so a row not marked "OK" leaves listView6 empty
                // while label42 still shows its name.
                listView6.Items.Clear();
                label42.Text = listView5.SelectedItems[0].SubItems[0].Text;
                if (listView5.SelectedItems[0].SubItems[1].Text == "OK")
                {
                    StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "disper" + Path.DirectorySeparatorChar + "rapdisp" + Path.DirectorySeparatorChar + listView5.SelectedItems[0].SubItems[0].Text + ".txt");
                    string str = null;
                    while ((str = sr.ReadLine()) != null)
                    {
                        string[] parts = str.Split('\t');
                        // A line is used only when it has exactly four tab-separated fields and
                        // its fourth field has exactly eight '&'-separated pieces; other lines are
                        // skipped without notice.
                        if (parts.Length == 4)
                        {
                            string[] parts1 = parts[3].Split('&');
                            if (parts1.Length == 8)
                            {
                                // The fifth piece, with its "nume=" prefix removed, and the sixth
                                // piece become columns two and three; listView6_DoubleClick later
                                // parses that third column.
                                listView6.Items.Add(new ListViewItem(new string[] { parts[1], parts1[4].Replace("nume=", ""), parts1[5] }));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the record behind the selected listView6 row inside an MR dialog.
        /// </summary>
        void listView6_DoubleClick(object sender, EventArgs e)
        {
            if (listView6.SelectedItems.Count == 1)
            {
                // Column three is one string with its fields joined by "<>"; turning each "<>"
                // into a newline and splitting gives them back in order, so index k below is field
                // k. At least 19 fields are needed, or the first missing index throws
                // IndexOutOfRangeException.
                string[] parts = listView6.SelectedItems[0].SubItems[2].Text.Replace("<>", "\n").Split('\n');
                // Only the first field carries the "motiv=" prefix, which is stripped before it
                // goes into nr_ev.
                parts[0] = parts[0].Replace("motiv=", "");
                MR mr = new MR(null);
                mr.nr_ev.Text = parts[0];
                mr.txt_asset.Text = parts[1];
                mr.txt_field.Text = parts[2];
                mr.nume.Text = parts[3];
                mr.intocmitde_user.Text = parts[4];
                mr.intocmitde_operator.Text = parts[5];
                // Fields 6, 7, 8, 11 and 15 hold MySQL-style date text converted by
                // parinte.StringMySQLToDateTime; every other field is copied as plain text.
                mr.arrived_date.Value = parinte.StringMySQLToDateTime(parts[6]);
                mr.allocate_date.Value = parinte.StringMySQLToDateTime(parts[7]);
                mr.visited_date.Value = parinte.StringMySQLToDateTime(parts[8]);
                mr.persoane_if.Text = parts[9];
                mr.politia_an.Text = parts[10];
                mr.politia_cand.Value = parinte.StringMySQLToDateTime(parts[11]);
                mr.politia_formatiune.Text = parts[12];
                mr.politia_lucrator.Text = parts[13];
                mr.beneficiar_an.Text = parts[14];
                mr.beneficiar_cand.Value = parinte.StringMySQLToDateTime(parts[15]);
                mr.beneficiar_nume.Text = parts[16];
                mr.motiv.Text = parts[17];
                mr.detalii_motiv.Text = parts[18];
                // Both MR buttons are hidden before ShowDialog, which blocks until the dialog is
                // closed.
                mr.xpButton1.Visible = false;
                mr.xpButton2.Visible = false;
                mr.ShowDialog();
            }
        }

        void xpButton14_Click(object sender, EventArgs e)
		{
				string htm2render;
				htm2render= raport_viteza();

				// A result of 20 characters or fewer is treated as empty, and nothing is written
				// or shown.
				if (htm2render.Length>20)
				{
					// File.CreateText replaces any earlier vitt.html; the temp folder must already
					// exist, or DirectoryNotFoundException is thrown.
					StreamWriter road=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"vitt.html");
					try
					{
						road.Write(htm2render);
						road.Flush();
						road.Close();
					}
					finally
					{
						if(road!=null) ((IDisposable)road).Dispose();
					}

					string cale2=Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"vitt.html";
					help2 hlpdoc=new SELNODEX.help2(cale2);
					hlpdoc.Show();
				}
		}

        /// <summary>
        /// For each checked regim_cars entry, reads
        /// date/&lt;year&gt;/&lt;month&gt;/&lt;day&gt;/&lt;name&gt;.txt for the day in zi, with
        /// month and day unpadded and the name lowercased with its dashes removed, and adds up how
        /// long the speed stayed in each band. Column 1 of the entry's lst_zi row gets the stopped
        /// seconds followed by the seconds for bands 0, 1, 2 and so on, joined by tabs. Column 2
        /// gets the number of those values. Without a file they stay "-" and "0".
        /// </summary>
        void raport_viteza_zi()
        {
            double stationare = 0;
            string str_stationare = "";
            lst_zi.Items.Clear();
			for (int ii=0;ii<regim_cars.CheckedItems.Count;ii++ ) {
				// The row is added before the file check, so lst_zi holds one row per checked
				// entry in checked order; xpButton15_Click depends on this when it indexes rows by
				// position.
				lst_zi.Items.Add(new ListViewItem(new string[] { regim_cars.CheckedItems[ii].SubItems[0].Text, "-", "0", "", "", "", "" }));

				stationare = 0;
				regvit.Items.Clear();

				string auto = regim_cars.CheckedItems[ii].SubItems[0].Text;
				// viteza and timp hold the previous usable sample. "-1" means there is none, so
				// the next reading of 0 or more only starts a new pair and adds no time.
				string viteza = "-1";
				string timp = "";
				bool gasit;
				TimeSpan ts = new TimeSpan(0, 0, 0, 0, 0);

				if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + zi.Value.Year.ToString() + Path.DirectorySeparatorChar + zi.Value.Month.ToString() + Path.DirectorySeparatorChar + zi.Value.Day.ToString() + Path.DirectorySeparatorChar + auto.Replace("-", "").ToLower() + ".txt") == true)
				{
					StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + zi.Value.Year.ToString() + Path.DirectorySeparatorChar + zi.Value.Month.ToString() + Path.DirectorySeparatorChar + zi.Value.Day.ToString() + Path.DirectorySeparatorChar + auto.Replace("-", "").ToLower() + ".txt");
					string str = null;
					while ((str = sr.ReadLine()) != null)
					{
						// Field 1 is the time of day and field 4 the speed reading; a short or
						// unparsable line throws, and the catch blocks treat that as a break in
						// the data.
						string[] parts = str.Split('\t');
						if (viteza == "-1")
						{
							try
							{
								if (double.Parse(parts[4]) >= 0)
								{
									viteza = parts[4];
									timp = parinte.DateToStringMySQL(zi.Value) + " " + parts[1];
								}
							}
							catch { }
						}
						else
						{
							try
							{
								if (double.Parse(parts[4]) >= 0)
								{
									// The gap is measured from the previous sample to this one,
									// with both times placed on the date in zi.
									ts = DateTime.Parse(parinte.DateToStringMySQL(zi.Value) + " " + parts[1]).Subtract(DateTime.Parse(timp));
									// Gaps of one second or less add no time, but the sample still
									// becomes the new previous one.
									if (ts.TotalSeconds > 1)
									{
										// Time between two zero readings counts as stopped time,
										// not as band 0.
										if (double.Parse(parts[4]) == 0 && double.Parse(viteza) == 0)
										{
											stationare = stationare + ts.TotalSeconds;
										}
										else
										{
											double kmh;
											// The band is floor((current + previous) * 3.6 / 20),
											// which is the mean of the two readings times 3.6, in
											// tens. Example: readings 10 and 12 give 22 * 3.6 / 20
											// = 3.96, so band 3, later labelled 30-40 Km/h.
											kmh = Math.Floor(((double.Parse(parts[4]) + double.Parse(viteza)) * 3.6) / (20));
											gasit = true;
											// Linear search on the band text; gasit stays true
											// only when no row matches, and then a new row is
											// added for the band.
											for (int i = 0; i < regvit.Items.Count; i++)
											{
												if (regvit.Items[i].SubItems[0].Text == kmh.ToString())
												{
													// The stored total is read back with int.Parse, so
													// it has to stay a whole number of seconds.
													regvit.Items[i].SubItems[1].Text = (int.Parse(regvit.Items[i].SubItems[1].Text) + ts.TotalSeconds).ToString();
													gasit = false;
													break;
												}
											}
											if (gasit == true)
											{
												regvit.Items.Add(new ListViewItem(new string[] { kmh.ToString(), ts.TotalSeconds.ToString() }));
											}
										}

										viteza = parts[4];
										timp = parinte.DateToStringMySQL(zi.Value) + " " + parts[1];
									}
									else
									{
										viteza = parts[4];
										timp = parinte.DateToStringMySQL(zi.Value) + " " + parts[1];
									}
								}
								else
								{
									// A negative reading breaks the chain, so no gap is measured
									// across it.
									viteza = "-1";
									timp = "";
								}
							}
							catch
							{
								viteza = "-1";
								timp = "";
							}
						}
					}

					// The speed columns always start at bucket 0, so every day lines up with the
					// same labels.
					bool are_zero = false;
					for (int i = 0; i < regvit.Items.Count; i++)
						if (double.Parse(regvit.Items[i].SubItems[0].Text) == 0) are_zero = true;
					if (regvit.Items.Count > 0 && !are_zero)
						regvit.Items.Add(new ListViewItem(new string[] { "0", "0" }));
					String aux1 = "";
					String aux2 = "";
					// Exchange sort on the numeric band, swapping both columns so each time stays
					// with its band.
					for (int i = 0; i < regvit.Items.Count - 1; i++)
					{
						for (int j = i + 1; j < regvit.Items.Count; j++)
						{
							if (double.Parse(regvit.Items[i].SubItems[0].Text) > double.Parse(regvit.Items[j].SubItems[0].Text))
							{
								aux1 = regvit.Items[i].SubItems[0].Text;
								aux2 = regvit.Items[i].SubItems[1].Text;
								regvit.Items[i].SubItems[0].Text = regvit.Items[j].SubItems[0].Text;
								regvit.Items[i].SubItems[1].Text = regvit.Items[j].SubItems[1].Text;
								regvit.Items[j].SubItems[0].Text = aux1;
								regvit.Items[j].SubItems[1].Text = aux2;
							}
						}
					}
					// Inserts a zero-time row for every missing band, so the bands run 0, 1, 2 and
					// so on without holes. Each pass finds the first hole, appends a copy of the
					// last row, shifts the rows after the hole down one place, writes band+1 with
					// 0 seconds into the freed slot, and starts again. Example: 0,3 becomes 0,1,3
					// and then 0,1,2,3.
					bool reloop = true;
					while (reloop)
					{
						reloop = false;
						int ultim = regvit.Items.Count - 1;
						for (int i = 0; i < regvit.Items.Count - 1; i++)
						{
							if (double.Parse(regvit.Items[i].SubItems[0].Text) + 1 < double.Parse(regvit.Items[i + 1].SubItems[0].Text))
							{
								reloop = true;
								regvit.Items.Add(new ListViewItem(new string[] { regvit.Items[ultim].SubItems[0].Text, regvit.Items[ultim].SubItems[1].Text }));
								for (int j = ultim; j > i + 1; j--)
								{
									regvit.Items[j].SubItems[0].Text = regvit.Items[j - 1].SubItems[0].Text;
									regvit.Items[j].SubItems[1].Text = regvit.Items[j - 1].SubItems[1].Text;
								}
								regvit.Items[i + 1].SubItems[0].Text = (int.Parse(regvit.Items[i].SubItems[0].Text) + 1).ToString();
								regvit.Items[i + 1].SubItems[1].Text = "0";
								break;
							}
						}
					}


					// cnt starts at 1 for the stopped value and grows by one per band, so it
					// equals the number of tab-separated values written to column 1.
					int cnt = 1;
					str_stationare = stationare.ToString();
					for (int i = 0; i < regvit.Items.Count; i++)
					{
						string interv = (int.Parse(regvit.Items[i].SubItems[0].Text) * 10).ToString() + "-" + (int.Parse(regvit.Items[i].SubItems[0].Text) * 10 + 10).ToString();
						str_stationare = str_stationare + "\t" + regvit.Items[i].SubItems[1].Text;
						cnt++;
					}
					// The last lst_zi row is the one added for this entry at the top of the loop.
					lst_zi.Items[lst_zi.Items.Count - 1].SubItems[1].Text = str_stationare;
					lst_zi.Items[lst_zi.Items.Count - 1].SubItems[2].Text = cnt.ToString();
				}
			}
        }

        /// <summary>
        /// Builds a day-by-day speed report from from_compar to to_compar for the checked
        /// regim_cars entries and opens it as temp/vitalt.html. For each day it sets zi and calls
        /// raport_viteza_zi, so zi and the lst_zi rows are overwritten along the way.
        /// </summary>
        void xpButton15_Click(object sender, System.EventArgs e)
        {
            DateTime ziua;
            TimeSpan ts = new TimeSpan(0, 0, 0, 0, 0);
            int days;
            string[,] datas;
            int ziua_index;
            int[] index_vit;
            int cnt;
            string str;
            string[,] datas_time;
            int ss, rezmax;
            string[] intervale;
            double tot;
            // Both ends are compared as dates by fixing the time at 02:00, so picking the same day
            // twice is accepted.
            if (DateTime.Parse(from_compar.Value.Year.ToString()+"-"+from_compar.Value.Month.ToString()+"-"+from_compar.Value.Day.ToString()+ " 02:00:00") > DateTime.Parse(to_compar.Value.Year.ToString() + "-" + to_compar.Value.Month.ToString() + "-" + to_compar.Value.Day.ToString() + " 02:00:00"))
            {
                MessageBox.Show("\"From\" must be before or equal with \"To\"");
                return;
            }
            else
            {
                ziua = from_compar.Value;
                ts = DateTime.Parse(to_compar.Value.Year.ToString() + "-" + to_compar.Value.Month.ToString() + "-" + to_compar.Value.Day.ToString() + " 02:00:00").Subtract(DateTime.Parse(from_compar.Value.Year.ToString() + "-" + from_compar.Value.Month.ToString() + "-" + from_compar.Value.Day.ToString() + " 02:00:00"));
                // The number of whole days between the two dates plus one, counting both ends;
                // from the 2nd to the 4th gives 3.
                days = (int)Math.Floor(ts.TotalDays) + 1;
                datas = new string[regim_cars.CheckedItems.Count, days];
                ziua_index = 0;
                index_vit = new int[regim_cars.CheckedItems.Count];
                for (int i = 0; i < index_vit.Length; i++)
                    index_vit[i] = 0;
                // Runs once per calendar day from the start date while that day's midnight is not
                // later than to_compar, which gives the same count as days.
                while (DateTime.Parse(parinte.DateToStringMySQL(ziua) + " 00:00:00") <= to_compar.Value)
                {
                    zi.Value = new DateTime(ziua.Year, ziua.Month, ziua.Day, 0, 0, 0);
                    raport_viteza_zi();
                    for (int i = 0; i < lst_zi.Items.Count; i++)
                    {
                        // Row i of lst_zi matches checked entry i; index_vit keeps the widest
                        // value count seen for each entry over all days.
                        datas[i, ziua_index] = lst_zi.Items[i].SubItems[1].Text;
                        index_vit[i] = Math.Max(int.Parse(lst_zi.Items[i].SubItems[2].Text), index_vit[i]);
                    }
                    ziua_index++;
                    ziua = ziua.AddDays(1);
                }
                str = "<html><body><center><B>" + setpagelang("Raport viteza pe zile", index_limbaj) + "</B><br>" + parinte.DateToStringMySQL(from_compar.Value) + "<-->" + parinte.DateToStringMySQL(to_compar.Value) + "</center>";


                for(int i=0;i<index_vit.Length;i++)
                {
                    // A count of 0 means no day in the range had a log file for this entry.
                    if (index_vit[i] == 0)
                    {
                        str = str + "<font size=\"4\" color=\"red\"><B>" +  regim_cars.CheckedItems[i].SubItems[0].Text   + "</B></font><br>" + setpagelang("Nu are date pe acest interval", index_limbaj) + "<br><br>";
                        continue;
                    }
                    else
                    {
                        str = str + "<font size=\"4\" color=\"red\"><B>" + regim_cars.CheckedItems[i].SubItems[0].Text + "</B></font><br>";
                    }
                    // Each day is padded with "0" up to the widest count. Every day's bands start
                    // at 0 and have no holes, so column k means the same band on every day, and
                    // padding only adds bands missing that day. A day without a file ("-") becomes
                    // all zeros.
                    datas_time = new string[days, index_vit[i]];
                    for (int j = 0; j < days; j++)
                    {
                        if (datas[i, j] == "-")
                        {
                            for (ss = 0; ss < index_vit[i]; ss++)
                                datas_time[j, ss] = "0";
                        }
                        else
                        {
                            intervale = datas[i, j].Split('\t');
                            for (ss = 0; ss < intervale.Length; ss++)
                                datas_time[j, ss] = intervale[ss];
                            for (ss = intervale.Length; ss < index_vit[i]; ss++)
                                datas_time[j, ss] = "0";
                        }
                    }
                    // Column 0 is stopped time; the other index_vit-1 columns are labelled c*10 to
                    // (c+1)*10 Km/h for band c.
                    str = str + "<table border=\"1\"><tr><th>" + setpagelang("Ziua", index_limbaj) + "</th><th>" + setpagelang("Stationare", index_limbaj) + "</th>";
                    for (int c = 0; c < index_vit[i] - 1; c++)
                        str += "<th>" + (c * 10).ToString() + "-" + ((c + 1) * 10).ToString() + "<br>Km/h</th>";
                    str += "</tr>";
                    for (int l = 0; l < days; l++)
                    {
                        // Day labels come from adding l days to from_compar, in the same order in
                        // which datas was filled.
                        str += "<tr><td>" + parinte.DateToStringMySQL(from_compar.Value.AddDays(l)) + "</td>";
                        for (int c = 0; c < index_vit[i]; c++)
                        {
                            str += "<td>" + datas_time[l, c] + "</td>";
                        }
                        str += "</tr>";
                    }

                    str += "<tr><td><B>" + setpagelang("Total", index_limbaj) + "</B></td>";
                    for (int c = 0; c < index_vit[i]; c++)
                    {
                        cnt = 0;
                        for (int l = 0; l < days; l++)
                        {
                            // The first table shows raw seconds and sums them with int.Parse, so
                            // each value must be a whole number.
                            cnt += int.Parse(datas_time[l, c]);
                        }
                        str += "<td><B>" + cnt + "</B></td>";
                    }
                    str += "</tr>";

                    str += "</table><br><br>";
                    // The second table repeats the same cells formatted by parinte.s_to_t, with
                    // totals summed as doubles before formatting.
                    str = str + "<table border=\"1\"><tr><th>" + setpagelang("Ziua", index_limbaj) + "</th><th>" + setpagelang("Stationare", index_limbaj) + "</th>";
                    for (int c = 0; c < index_vit[i] - 1; c++)
                        str += "<th>" + (c * 10).ToString() + "-" + ((c + 1) * 10).ToString() + "<br>Km/h</th>";
                    str += "</tr>";
                    for (int l = 0; l < days; l++)
                    {
                        str += "<tr><td>" + parinte.DateToStringMySQL(from_compar.Value.AddDays(l)) + "</td>";
                        for (int c = 0; c < index_vit[i]; c++)
                        {
                            str += "<td>" + parinte.s_to_t(double.Parse(datas_time[l, c])) + "</td>";
                        }
                        str += "</tr>";
                    }

                    str += "<tr><td><B>" + setpagelang("Total", index_limbaj) + "</B></td>";
                    for (int c = 0; c < index_vit[i]; c++)
                    {
                        tot = 0;
                        for (int l = 0; l < days; l++)
                        {
                            tot += double.Parse(datas_time[l, c]);
                        }
                        str += "<td><B>" + parinte.s_to_t(tot) + "</B></td>";
                    }
                    str += "</tr>";

                    str += "</table><br><br>";
                }
                str += "</body></html>";

                // Replaces any earlier vitalt.html in the temp folder before it is shown.
                StreamWriter afis = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "vitalt.html");
                try
                {
                    afis.Write(str);
                    afis.Flush();
                    afis.Close();
                }
                finally
                {
                    if (afis != null) ((IDisposable)afis).Dispose();
                }

                string cale2 = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "vitalt.html";
                help2 hlpdoc = new SELNODEX.help2(cale2);
                hlpdoc.Show();
            }
        }

        /// <summary>
        /// Adds one rezgeo row for each pair of a checked geof_cars entry and a checked geofs_group
        /// entry, over the geof_from to geof_to range. Groups whose first column reads "Google" go
        /// to parinte.carsvsgeofgoog with their second and third columns, and the others go to
        /// parinte.carsvsgeof with their second and first. Each returned array needs at least three
        /// elements; these fill the last three columns, and the first is what rezgeo_DoubleClick
        /// parses.
        /// </summary>
        void xpButton16_Click(object sender, EventArgs e)
        {
            string[] tmp = null;
            rezgeo.Items.Clear();
            for (int c = 0; c < geof_cars.CheckedItems.Count; c++)
            {
                for (int g = 0; g < geofs_group.CheckedItems.Count; g++)
                {
                    if (geofs_group.CheckedItems[g].SubItems[0].Text == "Google")
                    {
						tmp = parinte.carsvsgeofgoog(geof_cars.CheckedItems[c].SubItems[0].Text, parinte.DateTimeToStringMySQL(geof_from.Value), parinte.DateTimeToStringMySQL(geof_to.Value), geofs_group.CheckedItems[g].SubItems[1].Text, geofs_group.CheckedItems[g].SubItems[2].Text);
                    }
                    else
                    {
                        tmp = parinte.carsvsgeof(geof_cars.CheckedItems[c].SubItems[0].Text, parinte.DateTimeToStringMySQL(geof_from.Value), parinte.DateTimeToStringMySQL(geof_to.Value), geofs_group.CheckedItems[g].SubItems[1].Text, geofs_group.CheckedItems[g].SubItems[0].Text);
                    }
                    rezgeo.Items.Add(new ListViewItem(new string[] { geof_cars.CheckedItems[c].SubItems[0].Text, geofs_group.CheckedItems[g].SubItems[1].Text, geofs_group.CheckedItems[g].SubItems[0].Text, parinte.DateTimeToStringMySQL(geof_from.Value)+"~"+parinte.DateTimeToStringMySQL(geof_to.Value), tmp[0], tmp[1], tmp[2] }));
                }
            }
        }
        /// <summary>
        /// Sets every geof_cars item to the same checked state as checkBox9.
        /// </summary>
        void checkBox9_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox9.Checked)
            {
                for (int i = 0; i < geof_cars.Items.Count; i++)
                    geof_cars.Items[i].Checked = true;
            }
            else
            {
                for (int i = 0; i < geof_cars.Items.Count; i++)
                    geof_cars.Items[i].Checked = false;
            }
        }
        /// <summary>
        /// Sets every geofs_group item to the same checked state as checkBox10.
        /// </summary>
        void checkBox10_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox10.Checked)
            {
                for (int i = 0; i < geofs_group.Items.Count; i++)
                    geofs_group.Items[i].Checked = true;
            }
            else
            {
                for (int i = 0; i < geofs_group.Items.Count; i++)
                    geofs_group.Items[i].Checked = false;
            }
        }

        /// <summary>
        /// Totals distance, duration and count for the in, out and other rows in the fifth column
        /// of the first selected rezgeo row, then shows the totals together with those rows.
        /// </summary>
        void rezgeo_DoubleClick(object sender, EventArgs e)
        {
            double distin, distout,distind;
            distin = 0;
            distout = 0;
            distind = 0;    
            double durin, durout, durind;
            durin = 0;
            durout = 0;
            durind = 0;
            int cntin, cntout, cntind;
            cntin = 0;
            cntout = 0;
            cntind = 0;
            // Rows are separated by newlines, and each holds the tab fields start, end, state and
            // distance; every row needs at least four fields.
            string[] rows = rezgeo.SelectedItems[0].SubItems[4].Text.Split('\n');
            for (int i = 0; i < rows.Length; i++)
            {
                string[] interval = rows[i].Split('\t');
                // State "0" counts as out and "1" as in; any other value goes to the third group.
                // Duration is parinte.unixtimestamp of the end minus that of the start.
                if (interval[2] == "0")
                {
                    distout += double.Parse(interval[3]);
                    durout = durout + parinte.unixtimestamp(interval[1]) - parinte.unixtimestamp(interval[0]);
                    cntout += 1;
                }
                else
                    if (interval[2] == "1")
                    {
                        distin += double.Parse(interval[3]);
                        durin = durin + parinte.unixtimestamp(interval[1]) - parinte.unixtimestamp(interval[0]);
                        cntin += 1;
                    }
                    else
                    {
                        distind += double.Parse(interval[3]);
                        durind = durind + parinte.unixtimestamp(interval[1]) - parinte.unixtimestamp(interval[0]);
                        cntind += 1;
                    }
            }
            // Distances are shown with an "m" suffix and durations through parinte.s_to_t; in the
            // detail text, state values 1 and 0 between tabs are replaced by IN and OUT.
            MessageBox.Show("Distanta IN=" + distin + "m, Durata IN=" + parinte.s_to_t(durin) + ", Inauntru de " + cntin + " ori\r\nDistanta OUT=" + distout + "m, Durata OUT=" + parinte.s_to_t(durout) + ", In afara de " + cntout + " ori\r\nDistanta IND=" + distind + "m, Durata IND=" + parinte.s_to_t(durind) + ", Indecis de " + cntind + " ori\r\nDETALIAT:\r\n" + rezgeo.SelectedItems[0].SubItems[4].Text.Replace("\t1\t","\tIN\t").Replace("\t0\t","\tOUT\t"));

        }
	}
}
