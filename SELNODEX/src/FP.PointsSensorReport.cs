/*
 * Builds a sensor activity report for the stops of the checked cars and can also refresh the
 * coordinates saved in the point group files. For each day of the chosen period, the report
 * handler reads that day's stops file and adds rows to points_list. A row is either a point whose
 * zone contains the stop or the distance to the nearest point. It then reads the day's I/O events
 * file and attaches each event to its stop's row. Finally it turns points_list into one HTML table
 * per car. points_list is the shared store between these three passes, so the passes must run in
 * this order. Rows are linked through column 4, which packs car;date;stop col 2;start;end;stop col
 * 7 separated by semicolons.
 */
using System;
using System.Windows.Forms;
using MySQLDriverCS;
using System.Web;
using System.IO;
using AxShockwaveFlashObjects;

namespace SELNODEX
{
	public partial class FP : System.Windows.Forms.Form
  {
    /// <summary>
    /// Only shows a fixed usage note; nothing else depends on it.
    /// </summary>
    private void xpButton45_Click(object sender, EventArgs e)
    {
      MessageBox.Show("\tAcest modul functioneaza doar pentru zilele pentru care au fost incarcate local datele de pe server si au fost generate conflictele (Obs. Butionul `RProx` functioneaza si pentru ziua curenta)\r\n\tPentru a vedea ce face fiecare buton dati click dreapta pe acesta.");
    }
    private void xpButton44_MouseUp(object sender, MouseEventArgs e)
    {
      // Only a right-click shows the help text, so a left click still reaches the button's own
      // handler.
      if (e.Button.Equals(MouseButtons.Right))
      {
        MessageBox.Show("In lista de mai jos vor aparea stationarile masinilor bifate in lista, in perioada aleasa, iar in dreptul fiecarei stationari, daca este in zona unui punct din cele din grupul ales si are durata relevanta, punctul si distanta in linie dreapta pana la acesta, iar daca nu este in zona sau nu are durata relevanta, distanta in linie dreapta pana la cel mai apropiat punct din grup");
      }
    }
    //selecteaza/deselecteaza toate elementele din lista de senzori
    private void checkBox2_CheckedChanged(object sender, EventArgs e)
    {
      int i;
      // Copies the checkbox state to every sensor item, so clearing it unchecks sensors that were
      // checked one by one.
      if (checkBox2.Checked)
      {
        for (i = 0; i < senzori.Items.Count; i++)
          senzori.Items[i].Checked = true;
      }
      else
      {
        for (i = 0; i < senzori.Items.Count; i++)
          senzori.Items[i].Checked = false;
      }
    }
    //click pe buton de afisare in fereastra rapoarte puncte
    private void xpButton46_Click(object sender, EventArgs e)
    {
      // The checks run in order and the first failing one only shows its message. The date check
      // compares full date and time values.
      if (points_group.Text.Length < 1)
      {
        MessageBox.Show("There is no group of points selected!");
      }
      else if (points_car.CheckedItems.Count < 1)
      {
        MessageBox.Show("There is no car checked!");
      }
      else if (senzori.CheckedItems.Count < 1)
      {
        MessageBox.Show("There is no sensors checked!");
      }
      else if (points_from.Value > points_to.Value)
      {
        MessageBox.Show("\"From\" must be before \"To\"");
      }
      else
      {
        //stergem listview cu stationarile pentru a-l reface cu stationarile din perioada aleassa
        points_list.Items.Clear();
        // The sort manager is created with SortOrder.None before the list is refilled, and again
        // with SortOrder.Ascending once the report is written.
        this.rap_sortMgr1 = new ListViewSortManager(this.points_list, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);

        //punem in "str_senz" denumirile senzorilor bifati in lista, separate prin tab
        string str_senz = "\t";
        // str_senz begins and ends with a tab, so a sensor can later be found as "\t"+name+"\t"
        // without matching part of another name: checked "A1" and "B" give "\tA1\tB\t".
        for (int ii = 0; ii < senzori.Items.Count; ii++)
        {
          if (senzori.Items[ii].Checked)
            str_senz += senzori.Items[ii].SubItems[1].Text + "\t";
        }

        //parcurgem fiecare zi din perioada aleasa
        DateTime d_crt = new DateTime();
        // d_crt starts with points_from's time of day. AddDays below keeps that time.
        d_crt = points_from.Value;
        // The test uses midnight of d_crt, so the last day is still read when its time is earlier
        // than the start time: from day1 10:00 to day3 08:00 reads three days. Days without a file
        // are skipped.
        while (DateTime.Parse(DateToStringMySQL(d_crt) + " 00:00:00") <= points_to.Value)
        {
          //daca exista fisierul cu stationari pentru ziua in curs
          if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + d_crt.Year.ToString() + Path.DirectorySeparatorChar + d_crt.Month.ToString() + Path.DirectorySeparatorChar + d_crt.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_stationari.txt"))
          {
            //citim fisierul si punem datele in listview-ul de conflicte
            StreamReader inFile_rs = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + d_crt.Year.ToString() + Path.DirectorySeparatorChar + d_crt.Month.ToString() + Path.DirectorySeparatorChar + d_crt.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_stationari.txt");
            string strLine_rs = null;
            string[] linie_rs;
            while ((strLine_rs = inFile_rs.ReadLine()) != null)
            {
              // Stop columns as used here: 0 date, 1 car, 2 text shown under the duration header,
              // 3 start time, 4 end time, 5 and 6 coordinates for dis_2p, 7 an integer compared
              // with the point's minimum. A stop is kept only if both its start and end fall
              // inside from..to, so a stop that crosses either limit is dropped.
              linie_rs = strLine_rs.Split('\t');
              //daca stationarile sunt intre orele selectate
              if (DateTime.Parse(DateToStringMySQL(d_crt) + " " + linie_rs[3]) >= points_from.Value && DateTime.Parse(DateToStringMySQL(d_crt) + " " + linie_rs[4]) <= points_to.Value)
              {
                //daca a aparut in lista de masini bifate
                int i = 0;
                // The flag ends the scan of the checked cars after the first car that matches.
                bool foast_gasit = true;
                while (i < points_car.CheckedItems.Count && foast_gasit)
                {
                  // Car names are compared with dashes removed and in lower case, so "AB-12-CDE"
                  // matches "ab12cde".
                  if (linie_rs[1].Replace("-", "").ToLower() == points_car.Items[points_car.CheckedIndices[i]].SubItems[0].Text.Replace("-", "").ToLower())
                  {
                    //cautam punctul cel mai apropiat
                    double d_min = 10000000;
                    string puct_min = "";
                    foast_gasit = false;
                    // This stays true only while no point's zone has matched. It decides below
                    // whether the fallback distance row is added.
                    bool este_in_zona = true;
                    // The group file is opened again for each matching stop.
                    StreamReader inFile_p = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + points_group.Text + ".txt");
                    string strLine_p = null;
                    string[] linie_p;
                    double[] lat_lon_i;
                    while ((strLine_p = inFile_p.ReadLine()) != null)
                    {
                      // Point columns as used: 0 name, 1 passed to latlon_from_xy with columns 3
                      // and 4, 5 radius, 6 minimum stop value, the last two parsed as integers.
                      // Any line with fewer than 7 columns throws.
                      linie_p = strLine_p.Split('\t');
                      lat_lon_i = this.latlon_from_xy(Double.Parse(linie_p[3]), Double.Parse(linie_p[4]), linie_p[1]);
                      // The converted point position and the stop's columns 5 and 6 give the
                      // straight-line distance. The nearest point is tracked, and a tie keeps the
                      // earlier point.
                      double distanta = dis_2p(lat_lon_i[0], lat_lon_i[1], Double.Parse(linie_rs[5]), Double.Parse(linie_rs[6]));
                      if (distanta < d_min)
                      {
                        d_min = distanta;
                        puct_min = linie_p[0];
                      }

                      //daca a fost gasit in zona de raza a punctului (cercul descris de aria punctului), il adaugam in lista conflictelor
                      if (distanta <= Int32.Parse(linie_p[5]) && Int32.Parse(linie_p[6]) <= Int32.Parse(linie_rs[7]))
                      {
                        // A stop inside several zones gets one row per point. Column 3 holds a
                        // one-character placeholder that the event pass treats as empty.
                        this.points_list.Items.Add(new ListViewItem(new string[] { linie_p[0], linie_p[1], linie_p[2], "1", points_car.Items[points_car.CheckedIndices[i]].SubItems[0].Text + ";" + linie_rs[0] + ";" + linie_rs[2] + ";" + linie_rs[3] + ";" + linie_rs[4] + ";" + linie_rs[7] }));
                        este_in_zona = false;
                      }
                    }
                    inFile_p.Close();

                    //daca nu a fost gasit in zona de raza a niciunui punct, il adaugam cu distanta pana la cel mai apropiat punct
                    if (este_in_zona)
                    {
                      // Fallback row: for example a nearest distance of 1234.6 to point "P7" gives
                      // "1235(P7)". Its "-" in column 1 keeps it out of the HTML report.
                      this.points_list.Items.Add(new ListViewItem(new string[] { Math.Round((decimal)d_min, 0).ToString() + "(" + puct_min + ")", "-", "-", "-", points_car.Items[points_car.CheckedIndices[i]].SubItems[0].Text + ";" + linie_rs[0] + ";" + linie_rs[2] + ";" + linie_rs[3] + ";" + linie_rs[4] + ";" + linie_rs[7] }));
                    }
                  }
                  // i is increased even after a match, but the cleared flag still ends the loop.
                  i++;
                }
              }
            }
            inFile_rs.Close();
          }

          //parcurgem eventele in i/o pentru ziua curenta
          //daca exista fisierul cu evenimente i/o pentru ziua in curs
          if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + d_crt.Year.ToString() + Path.DirectorySeparatorChar + d_crt.Month.ToString() + Path.DirectorySeparatorChar + d_crt.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_io.txt"))
          {
            //citim fisierul si completam activitatea senzorilor in listview-ul de conflicte
            StreamReader inFile_io = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + d_crt.Year.ToString() + Path.DirectorySeparatorChar + d_crt.Month.ToString() + Path.DirectorySeparatorChar + d_crt.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_io.txt");
            string strLine_io = null;
            string[] linie_io, columns_io;
            int xx;
            bool in_interval;
            while ((strLine_io = inFile_io.ReadLine()) != null)
            {
              // Event columns: 0 date (matched with the stop's date), 1 car, 2 time, 3 sensor
              // name, 4 state text.
              linie_io = strLine_io.Split('\t');
              xx = 0;
              in_interval = true;
              //caut stationarea in care s-a produs event-ul
              while (xx < points_list.Items.Count && in_interval)
              {
                // Every row is scanned, including rows from earlier days, because the packed date
                // keeps events on their own day.
                columns_io = points_list.Items[xx].SubItems[4].Text.Split(';');
                //daca event-ul in I/O are aceeasi zi si aceeasi masina ca stationarea, se desfasoara in intervalul stationarii si senzorul a fost bifat
                if (linie_io[0] == columns_io[1] && linie_io[1].Replace("-", "").ToLower() == columns_io[0].Replace("-", "").ToLower() && TimeToSeconds(linie_io[2]) >= TimeToSeconds(columns_io[3]) && TimeToSeconds(linie_io[2]) <= TimeToSeconds(columns_io[4]) && str_senz.IndexOf("\t" + linie_io[3] + "\t") >= 0)
                {
                  // Only the first row that fits receives the event. When a stop matched several
                  // points, the later rows for that stop get no sensor activity.
                  in_interval = false;
                  // Text shorter than three characters (the "1" or "-" placeholder) counts as
                  // empty, so the first event replaces it. Later events are appended after ';',
                  // each as "time,sensor,state".
                  if (points_list.Items[xx].SubItems[3].Text.Length < 3)
                  {
                    points_list.Items[xx].SubItems[3].Text = linie_io[2] + "," + linie_io[3] + "," + linie_io[4];
                  }
                  else
                  {
                    points_list.Items[xx].SubItems[3].Text = points_list.Items[xx].SubItems[3].Text + ";" + linie_io[2] + "," + linie_io[3] + "," + linie_io[4];
                  }
                }
                xx++;
              }
            }
            inFile_io.Close();
          }
          // Moves to the next day with the same time of day.
          d_crt = d_crt.AddDays(1);
        }

        // The report file in temp under the current directory is overwritten on each run. The
        // finally block closes it even if writing throws.
        StreamWriter DestFile = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raportare.html");
        try
        {
          DestFile.Write("<html><head><title>" + setpagelang("Raport senzori", index_limbaj) + "</title></head><body>");
          DestFile.Flush();

          int res;

          string[] lsenzori;
          // Trimming the outer tabs and splitting gives the checked sensor names in list order:
          // "\tA1\tB\t" becomes ["A1","B"]. These names set the columns of every table.
          lsenzori = str_senz.Trim('\t').Split('\t');
          // Writes one table per checked car, with the car name and the chosen period as its
          // heading.
          for (res = 0; res < points_car.CheckedItems.Count; res++)
          {
            DestFile.Write("<br><br><center>" + points_car.CheckedItems[res].SubItems[0].Text + "<br>" + points_from.Value.ToShortDateString() + " " + points_from.Value.ToShortTimeString() + "<->" + points_to.Value.ToShortDateString() + " " + points_to.Value.ToShortTimeString() + "</center><br><br><table alingn='center' border='1'><tr><td>" + setpagelang("Obiectiv", index_limbaj) + "</td><td>" + setpagelang("Adresa", index_limbaj) + "</td><td>" + setpagelang("Interval vizita", index_limbaj) + "<br>" + setpagelang("Durata", index_limbaj) + "</td>");
            DestFile.Flush();

            for (int xx = 0; xx < lsenzori.Length; xx++)
            {
              DestFile.Write("<td>" + lsenzori[xx] + "</td>");
              DestFile.Flush();
            }
            DestFile.Write("</tr>");
            DestFile.Flush();

            for (int xx = 0; xx < points_list.Items.Count; xx++)
            {
              //afisam pentru masina i punctele gasite
              string[] data_senz = points_list.Items[xx].SubItems[4].Text.Split(';');
              // Keeps only this car's rows that lie in a point's zone; fallback rows have "-" in
              // column 1.
              if (data_senz[0].Replace("-", "").ToLower() == points_car.CheckedItems[res].SubItems[0].Text.Replace("-", "").ToLower() && points_list.Items[xx].SubItems[1].Text != "-")
              {
                DestFile.Write("<tr><td>" + points_list.Items[xx].SubItems[0].Text + "</td><td>" + points_list.Items[xx].SubItems[1].Text + "<br>" + points_list.Items[xx].SubItems[2].Text + "</td><td>" + data_senz[3] + "<->" + data_senz[4] + "<br>" + data_senz[2] + "</td>");
                DestFile.Flush();

                //daca are activitate senzori in event-ul am parcurs lista de senzori si le-am afisat
                if (points_list.Items[xx].SubItems[3].Text.Length > 2)
                {
                  string[] linie_senz;
                  linie_senz = points_list.Items[xx].SubItems[3].Text.Split(';');
                  string ss_senz;

                  //pentru fiecare senzor selectat, parcurg istoricul senzorilor si caut unde exista si il afisez, daca exista
                  for (int sn = 0; sn < lsenzori.Length; sn++)
                  {
                    ss_senz = "";
                    // Collects this sensor's "time,state" entries in the order they were attached,
                    // which is the order of lines in the events file.
                    for (int ii = 0; ii < linie_senz.Length; ii++)
                    {
                      string[] teza_senz = linie_senz[ii].Split(',');
                      if (teza_senz[1] == lsenzori[sn])
                      {
                        ss_senz = ss_senz + teza_senz[0] + "," + teza_senz[2] + "\t";
                      }
                    }
                    if (ss_senz.Length > 0)
                    {
                      string[] teza_senz_ss = ss_senz.Trim('\t').Split('\t');
                      int secunde_on = 0;
                      int secunde_off = 0;

                      //determin timpul in care fiecare senzor a fost on/off
                      string[] det_on_off = teza_senz_ss[0].Split(',');
                      int inceput = TimeToSeconds(det_on_off[0]);
                      string stare_anterioara = det_on_off[1];
                      if (stare_anterioara.ToLower() == "deschis")
                      {
                        secunde_on = inceput - TimeToSeconds(data_senz[3]);
                      }
                      else
                      {
                        secunde_off = inceput - TimeToSeconds(data_senz[3]);
                      }
                      // Each later event closes the interval that began at the previous event, and
                      // the time is counted under the previous state.
                      for (int ii = 1; ii < teza_senz_ss.Length; ii++)
                      {
                        det_on_off = teza_senz_ss[ii].Split(',');
                        if (stare_anterioara.ToLower() == "deschis")
                        {
                          secunde_off += TimeToSeconds(det_on_off[0]) - inceput;
                        }
                        else
                        {
                          secunde_on += TimeToSeconds(det_on_off[0]) - inceput;
                        }
                        inceput = TimeToSeconds(det_on_off[0]);
                        stare_anterioara = det_on_off[1];
                      }
                      // The last interval runs to the stop's end time.
                      if (stare_anterioara.ToLower() == "deschis")
                      {
                        secunde_off += TimeToSeconds(data_senz[4]) - inceput;
                      }
                      else
                      {
                        secunde_on += TimeToSeconds(data_senz[4]) - inceput;
                      }
                      // The cell lists each event as "time - state", then the secunde_on total
                      // under the "Inchis" label and the secunde_off total under the "Deschis"
                      // label.
                      DestFile.Write("<td>" + ss_senz.Replace("\t", "<br>").Replace(",", " - ") + setpagelang("Inchis", index_limbaj) + ": " + this.SecondsToTime(secunde_on) + "<br>" + setpagelang("Deschis", index_limbaj) + ": " + this.SecondsToTime(secunde_off) + "</td>");
                      DestFile.Flush();
                    }
                    else
                    {
                      // The "-" cell keeps the columns aligned with the sensor header.
                      DestFile.Write("<td>-</td>");
                      DestFile.Flush();

                    }
                  }
                }
                else
                {
                  //daca nu are activitate, facem coloana libera
                  for (int sn = 0; sn < lsenzori.Length; sn++)
                  {
                    // With no events the row still gets one "-" cell per checked sensor, so the
                    // table stays rectangular.
                    DestFile.Write("<td>-</td>");
                    DestFile.Flush();
                  }
                }
                DestFile.Write("</tr>");
                DestFile.Flush();
              }
            }
            DestFile.Write("</table>");
            DestFile.Flush();
          }
          DestFile.Write("</body></html>");
          DestFile.Flush();
        }
        finally
        {
          DestFile.Close();
        }

        //sortam lista de stationari
        this.rap_sortMgr1 = new ListViewSortManager(this.points_list, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.Ascending);

        //afisez rezultatul generat in fereastra help (web browser)
        help hlp = new help(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raportare.html", null, null);
        // The help window opens the generated file with two of its buttons hidden. Show returns at
        // once, without waiting for the window to close.
        hlp.xpButton1.Visible = false;
        hlp.xpButton2.Visible = false;
        hlp.Show();
      }
    }

    /// <summary>
    /// For every group in def_cbx_points, the group file is loaded into def_points, and columns 3
    /// and 4 are replaced with allpoints values wherever the first three columns match. The whole
    /// file is then written back. Rows with no match keep their own values. Each line must have at
    /// least nine tab-separated columns.
    /// </summary>
    private void button5_Click(object sender, EventArgs e)
    {
      // def_points is cleared for each group, so it only ever holds the group being rewritten.
      for (int ii = 0; ii < def_cbx_points.Items.Count; ii++)
      {
        //stergem listview
        this.def_points.Items.Clear();

        //citesc fisierul grupului de puncte
        StreamReader inFile = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + def_cbx_points.Items[ii].ToString() + ".txt");
        string strLine = null;
        string[] linie;
        while ((strLine = inFile.ReadLine()) != null)
        {
          linie = strLine.Split('\t');
          this.def_points.Items.Add(new ListViewItem(new string[] { linie[0], linie[1], linie[2], linie[3], linie[4], linie[5], linie[6], linie[7], linie[8] }));
        }
        inFile.Close();

        for (int xx = 0; xx < this.def_points.Items.Count; xx++)
        {
          for (int i = 0; i < this.allpoints.Items.Count; i++)
          {
            if (this.def_points.Items[xx].SubItems[0].Text == this.allpoints.Items[i].SubItems[0].Text && this.def_points.Items[xx].SubItems[1].Text == this.allpoints.Items[i].SubItems[1].Text && this.def_points.Items[xx].SubItems[2].Text == this.allpoints.Items[i].SubItems[2].Text)
            {
              this.def_points.Items[xx].SubItems[3].Text = this.allpoints.Items[i].SubItems[3].Text;
              this.def_points.Items[xx].SubItems[4].Text = this.allpoints.Items[i].SubItems[4].Text;
              // Only the first allpoints row that matches is used.
              break;
            }
          }
        }
        //deschidem fisierul pentru rescriere
        StreamWriter DestFile = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + def_cbx_points.Items[ii].ToString() + ".txt");
        // CreateText empties the group file. This is possible because the reader was already
        // closed, and the data now lives only in def_points until the loop below writes it.
        try
        {
          for (int xx = 0; xx < this.def_points.Items.Count; xx++)
          {
            DestFile.WriteLine(this.def_points.Items[xx].SubItems[0].Text + "\t" + this.def_points.Items[xx].SubItems[1].Text + "\t" + this.def_points.Items[xx].SubItems[2].Text + "\t" + this.def_points.Items[xx].SubItems[3].Text + "\t" + this.def_points.Items[xx].SubItems[4].Text + "\t" + this.def_points.Items[xx].SubItems[5].Text + "\t" + this.def_points.Items[xx].SubItems[6].Text + "\t" + this.def_points.Items[xx].SubItems[7].Text + "\t" + this.def_points.Items[xx].SubItems[8].Text);
            DestFile.Flush();
          }
        }
        finally
        {
          DestFile.Close();
        }
      }
    }

    private void xpButton46_MouseUp(object sender, MouseEventArgs e)
    {
      // Right-click help for the report button, so the left click still runs the report.
      if (e.Button.Equals(MouseButtons.Right))
      {
        MessageBox.Show("Pentru masinile bifate in lista vor aparea stationarile din perioada aleasa, iar in dreptul fiecarei stationari, daca este in zona unui punct din cele din grupul ales si are durata relevanta, activitatea senzorilor bifati pe durata stationarii");
      }
    }
  }
}
