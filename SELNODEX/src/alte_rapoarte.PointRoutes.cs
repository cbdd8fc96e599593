/*
 * Builds a per-vehicle HTML report of when each checked car entered and left circular zones around
 * a chosen group of points, and the driving, stop and fuel figures between those events. Selecting
 * a group fills punctele with one row per point, with the computed latitude and longitude in
 * subitems 7 and 8, and warns about overlapping zones. The print handler then reuses those rows:
 * subitem 9 holds each point's IN/OUT event log and subitem 10 its current state, and both are
 * reset for every car. The merged events go into evlist, and each gap between events becomes an
 * interval measured by parinte.supra_activitate. Each interval is written both to points_list3 and
 * to temp/CINCI.html, which is opened in a Form_ie window at the end.
 */
using System;
using System.Windows.Forms;
namespace SELNODEX
{
	 public partial class alte_rapoarte : System.Windows.Forms.Form
	 {
       private void points_print_Click(object sender, System.EventArgs e)
       {
           // Three guards run first: a group must be selected, at least one car checked, and From
           // must not be later than To. Each one shows a message and returns before the report
           // file is created.
           if(points_group3.Text.Length<1)
           {
               MessageBox.Show("There is no group of points selected!");
               return;
           }
           if(points_car3.CheckedItems.Count<1)
           {
               MessageBox.Show("There is no car checked!");
               return;
           }
           if(points_from3.Value>points_to3.Value)
           {
               MessageBox.Show("\"From\" must be before \"To\"");
               return;
           }
           points_list3.Items.Clear();
           // Per-car totals, reset for each car: a is time in point zones, b is time outside them,
           // and c is the overall total. Slots 0 to 3 take d0[0] to d0[3], and slot 4 takes d0[6].
           double[] a = new double[5];
           double[] b = new double[5];
           double[] c = new double[5];
           // CreateText overwrites any earlier CINCI.html, and the temp folder under the current
           // directory must already exist. The using block closes the writer before the viewer
           // opens the file.
           using (System.IO.StreamWriter sw = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "CINCI.html"))
           {
           sw.Write("<html><head><title>"+setpagelang("Raport TRASEU PUNCTE",index_limbaj)+"</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>RAPORT TRASEU PUNCTE</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>"+parinte.DateToStringMySQL(points_from3.Value)+" <--> "+parinte.DateToStringMySQL(points_to3.Value)+"<br>"+setpagelang("GRUPUL",index_limbaj)+": "+points_group3.Text+"</font></center><br><br>");
           sw.Flush();
           for(int i=0;i<points_car3.CheckedItems.Count;i++)
           {
               for(int i3=0;i3<5;i3++)
               {
                   a[i3]=0;b[i3]=0;c[i3]=0;
               }
               // Starts one seven-column table per car. Every interval and total row below fills
               // the same columns in the same order.
               sw.Write(setpagelang("Masina",index_limbaj)+" <B>"+points_car3.CheckedItems[i].SubItems[0].Text+"<B><br><table border='1'><tr><th>"+setpagelang("Interval",index_limbaj)+"</th><th>"+setpagelang("Stare",index_limbaj)+"</th><th>"+setpagelang("Deplasare",index_limbaj)+"</th><th>"+setpagelang("Stationare",index_limbaj)+"</th><th>"+setpagelang("Fara date",index_limbaj)+"</th><th>"+setpagelang("Distanta",index_limbaj)+"</th><th>"+setpagelang("Consum",index_limbaj)+"</th></tr>");
               sw.Flush();
               // Clears the event log and state left by the previous car. With state empty, a
               // first fix inside a zone logs IN, but a first fix outside logs nothing.
               for(int i2=0;i2<punctele.Items.Count;i2++)
               {
                   punctele.Items[i2].SubItems[9].Text="";
                   punctele.Items[i2].SubItems[10].Text="";
               }
               string pe_lipsa="\n";
               // tt keeps From's time of day, but the test uses midnight of tt's date. So if From
               // is 14:00 on day 1 and To is 09:00 on day 3, days 1, 2 and 3 are read, because day
               // 3's midnight is not after To.
               for(DateTime tt=points_from3.Value;DateTime.Parse(parinte.DateToStringMySQL(tt)+" 00:00:00")<=points_to3.Value;tt=tt.AddDays(1))
               {
                   // Each day has its own file, date/year/month/day/car.txt, where the car name
                   // has hyphens removed and is lowercased, so "B-12-XYZ" reads b12xyz.txt. Month
                   // and day come from int ToString, so they are not zero-padded.
                   if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + tt.Year.ToString() + System.IO.Path.DirectorySeparatorChar + tt.Month.ToString() + System.IO.Path.DirectorySeparatorChar + tt.Day.ToString() + System.IO.Path.DirectorySeparatorChar + points_car3.Items[points_car3.CheckedIndices[i]].SubItems[0].Text.Replace("-","").ToLower() + ".txt"))
                   {
                       System.IO.StreamReader r=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + tt.Year.ToString() + System.IO.Path.DirectorySeparatorChar + tt.Month.ToString() + System.IO.Path.DirectorySeparatorChar + tt.Day.ToString() + System.IO.Path.DirectorySeparatorChar + points_car3.Items[points_car3.CheckedIndices[i]].SubItems[0].Text.Replace("-","").ToLower() + ".txt");
                       string s;
                       while((s=r.ReadLine())!=null)
                       {
                           // Lines are tab-separated, with field 1 the time of day and fields 2
                           // and 3 the position passed through ll_s. Date and time are joined so
                           // that fixes before From on the first day and after To on the last day
                           // are skipped.
                           string[] x=s.Split('\t');
                           if(DateTime.Parse(parinte.DateToStringMySQL(tt)+" "+x[1])>=points_from3.Value && DateTime.Parse(parinte.DateToStringMySQL(tt)+" "+x[1])<=points_to3.Value)
                           {
                               for(int i2=0;i2<punctele.Items.Count;i2++)
                               {
                                   // Distance from the point's centre (subitems 7 and 8) to this
                                   // fix is compared with the point's zone radius in subitem 5.
                                   // Every fix is tested against every point, so one fix can
                                   // change several points' states.
                                   double y=parinte.dis_2p(double.Parse(punctele.Items[i2].SubItems[7].Text),double.Parse(punctele.Items[i2].SubItems[8].Text),parinte.ll_s(x[2]),parinte.ll_s(x[3]));
                                   if(y<=double.Parse(punctele.Items[i2].SubItems[5].Text))
                                   {
                                       // IN is logged only on a change from a non-IN state, so
                                       // consecutive fixes inside a zone add one event. Each event
                                       // line is name, tab, timestamp, tab, IN or OUT, and event
                                       // lines are joined by newlines.
                                       if(punctele.Items[i2].SubItems[10].Text!="IN")
                                       {
                                           punctele.Items[i2].SubItems[9].Text=punctele.Items[i2].SubItems[9].Text+(punctele.Items[i2].SubItems[9].Text.Length>0?"\n":"")+punctele.Items[i2].SubItems[0].Text+"\t"+parinte.DateToStringMySQL(tt)+" "+x[1]+"\tIN";
                                           punctele.Items[i2].SubItems[10].Text="IN";
                                       }
                                   }
                                   else
                                   {
                                       // OUT is logged only when the point was IN, yet the state
                                       // is set to OUT on every outside fix.
                                       if(punctele.Items[i2].SubItems[10].Text=="IN")
                                       {
                                           punctele.Items[i2].SubItems[9].Text=punctele.Items[i2].SubItems[9].Text+(punctele.Items[i2].SubItems[9].Text.Length>0?"\n":"")+punctele.Items[i2].SubItems[0].Text+"\t"+parinte.DateToStringMySQL(tt)+" "+x[1]+"\tOUT";
                                       }
                                       punctele.Items[i2].SubItems[10].Text="OUT";
                                   }
                               }
                           }
                       }
                       r.Close();
                   }
                   else
                   {
                       pe_lipsa+=points_car3.Items[points_car3.CheckedIndices[i]].SubItems[0].Text+"\t"+parinte.DateToString(tt)+"\n";
                   }
               }
               string ev1="";
               // Merges every point's log into one newline-separated string. The leading newline
               // added here is trimmed before splitting.
               for(int i2=0;i2<punctele.Items.Count;i2++)
               {
                   if(punctele.Items[i2].SubItems[9].Text.Length>0) ev1=ev1+"\n"+punctele.Items[i2].SubItems[9].Text;
               }
               evlist.Items.Clear();
               rap_sortMgr2 = new ListViewSortManager( this.evlist, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0,SortOrder.None );
               if(ev1.Length>0)
               {
                   string[] ar1=ev1.Trim('\n').Split('\n');
                   for(int i2=0;i2<ar1.Length;i2++)
                   {
                       if(ar1[i2].Length>0)
                       {
                           string[] ar2=ar1[i2].Split('\t');
                           // evlist columns are timestamp, point name and IN/OUT. Lines that do
                           // not split into exactly three fields are dropped.
                           if(ar2.Length==3) evlist.Items.Add(new ListViewItem(new string[] {ar2[1],ar2[0],ar2[2]}));
                       }
                   }
               }
               // The second sort manager, on column 0, is the one left in place. The interval code
               // below assumes rows are then in time order, since it pairs each row with the next.
               rap_sortMgr2 = new ListViewSortManager( this.evlist, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 1, SortOrder.Ascending );
               rap_sortMgr2 = new ListViewSortManager( this.evlist, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.Ascending );
               if(evlist.Items.Count>0)
               {
                   // Leading interval from From to the first event. If that event is an IN, the
                   // car was travelling toward that point, so the figures count as outside (b).
                   // Otherwise it was still in that zone, so they count as inside (a).
                   if (points_from3.Value < parinte.StringMySQLToDateTime(evlist.Items[0].SubItems[0].Text))
                   {
                       // d0[0], d0[1] and d0[2] are shown as times through s_to_t under the
                       // travel, stop and no-data columns. d0[3] is rounded to whole metres and
                       // d0[6] is printed as litres.
                       double[] d0 = parinte.supra_activitate(points_car3.Items[points_car3.CheckedIndices[i]].SubItems[0].Text, parinte.DateTimeToStringMySQL(points_from3.Value), evlist.Items[0].SubItems[0].Text);
                       // points_list3 rows have 13 columns: car, start, end, two fixed "0" values,
                       // starting event, ending event, five d0 figures and a trailing blank.
                       points_list3.Items.Add(new ListViewItem(new string[] { points_car3.CheckedItems[i].SubItems[0].Text, parinte.DateTimeToStringMySQL(points_from3.Value), evlist.Items[0].SubItems[0].Text, "0", "0", "", evlist.Items[0].SubItems[2].Text + ":" + evlist.Items[0].SubItems[1].Text, d0[0].ToString(), d0[1].ToString(), d0[2].ToString(), d0[3].ToString(), d0[6].ToString(), "" }));
                       sw.Write("<tr><td>" + parinte.DateTimeToStringMySQL(points_from3.Value) + "<->" + evlist.Items[0].SubItems[0].Text + "</td><td>" + (evlist.Items[0].SubItems[2].Text.ToLower() == "in" ? setpagelang("Deplasare spre",index_limbaj) + " " + evlist.Items[0].SubItems[1].Text : setpagelang("In zona",index_limbaj) + " " + evlist.Items[0].SubItems[1].Text) + "</td><td>" + parinte.s_to_t(d0[0]) + "</td><td>" + parinte.s_to_t(d0[1]) + "</td><td>" + parinte.s_to_t(d0[2]) + "</td><td>" + System.Math.Round(d0[3], 0).ToString() + "m</td><td>" + d0[6].ToString() + "L</td></tr>");
                       sw.Flush();
                       if (evlist.Items[0].SubItems[2].Text.ToLower() == "in")
                       {
                           b[0] += d0[0]; c[0] += d0[0];
                           b[1] += d0[1]; c[1] += d0[1];
                           b[2] += d0[2]; c[2] += d0[2];
                           b[3] += d0[3]; c[3] += d0[3];
                           b[4] += d0[6]; c[4] += d0[6];
                       }
                       else
                       {
                           a[0] += d0[0]; c[0] += d0[0];
                           a[1] += d0[1]; c[1] += d0[1];
                           a[2] += d0[2]; c[2] += d0[2];
                           a[3] += d0[3]; c[3] += d0[3];
                           a[4] += d0[6]; c[4] += d0[6];
                       }
                   }
                   // Each pair of neighbouring events forms an interval. After an IN the car is
                   // inside that zone (a); after an OUT it is travelling toward the next event
                   // (b). With n events there are n-1 such rows.
                   for(int i2=0;i2<evlist.Items.Count-1;i2++)
                   {
                       // These message boxes flag two identical events in a row, or an IN at one
                       // point followed by an OUT from another, which overlapping zones can cause.
                       // The interval is still measured and written after the warning.
                       if (evlist.Items[i2].SubItems[2].Text == evlist.Items[i2 + 1].SubItems[2].Text) MessageBox.Show("Doua " + evlist.Items[i2].SubItems[2].Text + " la rand");
                       if (evlist.Items[i2].SubItems[2].Text == "IN" && evlist.Items[i2 + 1].SubItems[2].Text == "OUT" && evlist.Items[i2].SubItems[1].Text != evlist.Items[i2 + 1].SubItems[1].Text) MessageBox.Show("Intra in " + evlist.Items[i2].SubItems[1].Text + " si iese din " + evlist.Items[i2 + 1].SubItems[1].Text);
                       double[] d0 = parinte.supra_activitate(points_car3.Items[points_car3.CheckedIndices[i]].SubItems[0].Text, evlist.Items[i2].SubItems[0].Text, evlist.Items[i2+1].SubItems[0].Text);
                       points_list3.Items.Add(new ListViewItem(new string[] { points_car3.CheckedItems[i].SubItems[0].Text, evlist.Items[i2].SubItems[0].Text, evlist.Items[i2 + 1].SubItems[0].Text, "0", "0", evlist.Items[i2].SubItems[2].Text + ":" + evlist.Items[i2].SubItems[1].Text, evlist.Items[i2 + 1].SubItems[2].Text + ":" + evlist.Items[i2 + 1].SubItems[1].Text, d0[0].ToString(), d0[1].ToString(), d0[2].ToString(), d0[3].ToString(),d0[6].ToString(), "" }));
                       sw.Write("<tr><td>" + evlist.Items[i2].SubItems[0].Text + "<->" + evlist.Items[i2 + 1].SubItems[0].Text + "</td><td>" + (evlist.Items[i2].SubItems[2].Text.ToLower() == "in" ? setpagelang("In zona",index_limbaj) + " " + evlist.Items[i2].SubItems[1].Text : setpagelang("Deplasare de la",index_limbaj) + " " + evlist.Items[i2].SubItems[1].Text + " la " + evlist.Items[i2 + 1].SubItems[1].Text) + "</td><td>" + parinte.s_to_t(d0[0]) + "</td><td>" + parinte.s_to_t(d0[1]) + "</td><td>" + parinte.s_to_t(d0[2]) + "</td><td>" + System.Math.Round(d0[3], 0).ToString() + "m</td><td>" + d0[6].ToString() + "L</td></tr>");
                       sw.Flush();
                       if (evlist.Items[i2].SubItems[2].Text.ToLower() == "in")
                       {
                           a[0] += d0[0]; c[0] += d0[0];
                           a[1] += d0[1]; c[1] += d0[1];
                           a[2] += d0[2]; c[2] += d0[2];
                           a[3] += d0[3]; c[3] += d0[3];
                           a[4] += d0[6]; c[4] += d0[6];
                       }
                       else
                       {
                           b[0] += d0[0]; c[0] += d0[0];
                           b[1] += d0[1]; c[1] += d0[1];
                           b[2] += d0[2]; c[2] += d0[2];
                           b[3] += d0[3]; c[3] += d0[3];
                           b[4] += d0[6]; c[4] += d0[6];
                       }
                   }
                   // Trailing interval from the last event to To, classified by that last event:
                   // after an IN it counts as in the zone, otherwise as travel.
                   if (parinte.StringMySQLToDateTime(evlist.Items[evlist.Items.Count - 1].SubItems[0].Text) < points_to3.Value)
                   {
                       double[] d0 = parinte.supra_activitate(points_car3.Items[points_car3.CheckedIndices[i]].SubItems[0].Text, evlist.Items[evlist.Items.Count - 1].SubItems[0].Text, parinte.DateTimeToStringMySQL(points_to3.Value));
                       points_list3.Items.Add(new ListViewItem(new string[] { points_car3.CheckedItems[i].SubItems[0].Text, evlist.Items[evlist.Items.Count - 1].SubItems[0].Text, parinte.DateTimeToStringMySQL(points_to3.Value), "0", "0", evlist.Items[evlist.Items.Count - 1].SubItems[2].Text + ":" + evlist.Items[evlist.Items.Count - 1].SubItems[1].Text, "", d0[0].ToString(), d0[1].ToString(), d0[2].ToString(), d0[3].ToString(),d0[6].ToString(), "" }));
                       sw.Write("<tr><td>" + evlist.Items[evlist.Items.Count - 1].SubItems[0].Text + "<->" + parinte.DateTimeToStringMySQL(points_to3.Value) + "</td><td>" + (evlist.Items[evlist.Items.Count - 1].SubItems[2].Text.ToLower() == "in" ? setpagelang("In zona",index_limbaj) + " " + evlist.Items[evlist.Items.Count - 1].SubItems[1].Text : setpagelang("Deplasare de la",index_limbaj) + " " + evlist.Items[evlist.Items.Count - 1].SubItems[1].Text) + "</td><td>" + parinte.s_to_t(d0[0]) + "</td><td>" + parinte.s_to_t(d0[1]) + "</td><td>" + parinte.s_to_t(d0[2]) + "</td><td>" + System.Math.Round(d0[3], 0).ToString() + "m</td><td>" + d0[6].ToString() + "L</td></tr>");
                       sw.Flush();
                       if (evlist.Items[evlist.Items.Count - 1].SubItems[2].Text.ToLower() == "in")
                       {
                           a[0] += d0[0]; c[0] += d0[0];
                           a[1] += d0[1]; c[1] += d0[1];
                           a[2] += d0[2]; c[2] += d0[2];
                           a[3] += d0[3]; c[3] += d0[3];
                           a[4] += d0[6]; c[4] += d0[6];
                       }
                       else
                       {
                           b[0] += d0[0]; c[0] += d0[0];
                           b[1] += d0[1]; c[1] += d0[1];
                           b[2] += d0[2]; c[2] += d0[2];
                           b[3] += d0[3]; c[3] += d0[3];
                           b[4] += d0[6]; c[4] += d0[6];
                       }
                   }
               }
               // Three total rows close each car's table. Every addition to a or b was paired with
               // the same addition to c, so the general row equals the sum of the two above it. A
               // car with no events gets only these rows, all zero.
               sw.Write("<tr><td>" + setpagelang("Total",index_limbaj) + "</td><td>" + setpagelang("In zona puncte",index_limbaj) + "</td><td>" + parinte.s_to_t(a[0]) + "</td><td>" + parinte.s_to_t(a[1]) + "</td><td>" + parinte.s_to_t(a[2]) + "</td><td>" + System.Math.Round(a[3], 0).ToString() + "m</td><td>" + a[4].ToString() + "L</td></tr>");
               sw.Flush();
               sw.Write("<tr><td>" + setpagelang("Total",index_limbaj) + "</td><td>" + setpagelang("In afara zona puncte",index_limbaj) + "</td><td>" + parinte.s_to_t(b[0]) + "</td><td>" + parinte.s_to_t(b[1]) + "</td><td>" + parinte.s_to_t(b[2]) + "</td><td>" + System.Math.Round(b[3], 0).ToString() + "m</td><td>" + b[4].ToString() + "L</td></tr>");
               sw.Flush();
               sw.Write("<tr><td>" + setpagelang("Total",index_limbaj) + "</td><td>" + setpagelang("General",index_limbaj) + "</td><td>" + parinte.s_to_t(c[0]) + "</td><td>" + parinte.s_to_t(c[1]) + "</td><td>" + parinte.s_to_t(c[2]) + "</td><td>" + System.Math.Round(c[3], 0).ToString() + "m</td><td>" + c[4].ToString() + "L</td></tr>");
               sw.Flush();
               sw.Write("</table><br><br>");
               sw.Flush();
           }
           sw.Write("</body></html>");
           sw.Flush();
           sw.Close();
           }
           // Opens the finished HTML in a Form_ie window and hides five of its controls before
           // showing it.
           Form_ie f=new Form_ie(parinte,System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "CINCI.html");
           f.button1.Visible=false;
           f.xpButton1.Visible=false;
           f.inputTextBox1.Visible=false;
           f.inputTextBox2.Visible=false;
           f.nms.Visible=false;
           f.Show();
       }

        /// <summary>
        /// Checks or unchecks every car in points_car3 to match this checkbox.
        /// </summary>
        private void checkBox11_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBox11.Checked)
            {
                for (int i = 0; i < points_car3.Items.Count; i++) points_car3.Items[i].Checked = true;
            }
            else
            {
                for (int i = 0; i < points_car3.Items.Count; i++) points_car3.Items[i].Checked = false;
            }
        }

        /// <summary>
        /// Loads the selected group from points/group.txt into punctele, replacing any earlier
        /// group. Fields 3 and 4, together with field 1, go through latlon_from_xy to give latitude
        /// and longitude in subitems 7 and 8. Subitems 9 and 10 start blank for the print step.
        /// </summary>
        private void points_group3_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            punctele.Items.Clear();
            System.IO.StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "points" + System.IO.Path.DirectorySeparatorChar + points_group3.Text + ".txt");
            string s;
            string[] ss;
            double[] lll;
            while ((s = sr.ReadLine()) != null)
            {
                // Each line must have at least seven tab-separated fields, and fields 3 and 4 must
                // parse as numbers.
                ss = s.Split('\t');
                lll = parinte.latlon_from_xy(double.Parse(ss[3]), double.Parse(ss[4]), ss[1]);
                punctele.Items.Add(new ListViewItem(new string[] { ss[0], ss[1], ss[2], ss[3], ss[4], ss[5], ss[6], lll[0].ToString(), lll[1].ToString(), "", "" }));
            }
            sr.Close();
            string s1 = "";
            string s2 = "";
            for (int i = 0; i < punctele.Items.Count; i++)
            {
                // Starting i2 at i+1 tests each pair of points once. Two zones overlap when their
                // centres are closer than the sum of their radii: radii 100 and 150 with centres
                // 200 apart overlap, because 200 is less than 250.
                for (int i2 = i + 1; i2 < punctele.Items.Count; i2++)
                {
                    if (parinte.dis_2p(double.Parse(punctele.Items[i].SubItems[7].Text), double.Parse(punctele.Items[i].SubItems[8].Text), double.Parse(punctele.Items[i2].SubItems[7].Text), double.Parse(punctele.Items[i2].SubItems[8].Text)) < (double.Parse(punctele.Items[i].SubItems[5].Text) + double.Parse(punctele.Items[i2].SubItems[5].Text)))
                    {
                        s1 = s1 + "\r\nZonele punctelor " + punctele.Items[i].SubItems[0].Text + " si " + punctele.Items[i2].SubItems[0].Text + " se suprapun. Acest fapt poate duce la erori in raportul de deplasare intre puncte";
                        s2 = s2 + "\r\n" + punctele.Items[i].SubItems[0].Text + "," + punctele.Items[i2].SubItems[0].Text;
                    }
                }
            }
            // Only the message box depends on the if. richTextBox2 is always assigned, so it is
            // emptied when no pair overlaps.
            if (s1.Length > 0) MessageBox.Show(s1); richTextBox2.Text = s2;
        }
    }
}
