/*
 * Builds a work report for the checked vehicles over the chosen date range. For each day whose
 * weekday is checked in zile, that day's time window becomes one or two same-day segments. Each
 * segment is queried through parinte.supra_consum and stored as a row in listView2. With afaratoo
 * checked, a second pass records the complementary segments under vehicle names prefixed with
 * "::". The rows are then grouped by name into an HTML file under temp, each group's totals are
 * kept in listView3 to build a summary table, and the file is opened in a Form_ie window.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Joaqs.UI;
namespace SELNODEX
	{
    /// <summary>
    /// Summary description for alte_rapoarte.
    /// </summary>
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			// Pins the range to the first and last second of the chosen days, so the inclusive day
			// loop covers the end date. For example, the 3rd to the 5th becomes the 3rd at
			// 00:00:01 through the 5th at 23:59:59.
			from.Value=parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(from.Value)+" 00:00:01");
			to.Value=parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(to.Value)+" 23:59:59");
			// Clearing matters for listView1 too: it holds the segments already emitted in this
			// run and is what the duplicate checks scan.
			listView1.Items.Clear();
			listView2.Items.Clear();
			listView3.Items.Clear();
			// zz becomes 1 when the day's window crosses midnight. x_b..x_c is the first segment
			// and x_g..x_h the optional second; an empty string means no segment.
			int zz=0;
			string x_b="";
			string x_c="";
			string x_g="";
			string x_h="";
			// With nothing checked, only the message is shown and no report file is written.
			if (points_car.CheckedItems.Count<1)
				MessageBox.Show("Nu ati ales nici o masina pentru raport!");
			else
			{
				for (int i=0;i<points_car.CheckedItems.Count;i++)
				{
					// Starting one hour after the pinned start keeps x on the start date. x moves
					// by whole days, and only inside the body: either before the overnight tail is
					// queried or at the end of the iteration.
					for (DateTime x=from.Value.AddHours(1);x<=to.Value;)
					{
						zz=0;x_b="";x_c="";x_g="";x_h="";
						// Maps DayOfWeek to a Monday-first index (Monday 1 → 0, Sunday 0 → 6), so
						// zile's seven items are read Monday through Sunday.
						if (zile.Items[((int)x.DayOfWeek+6)%7].Checked)
						{
							// Column 1 of the day row holds the window: the first eight characters
							// are parsed as the start time and the text from index 11 onward as
							// the end. Both are put on today's date because only their time of day
							// is used afterwards.
							h1.Value=parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(DateTime.Now)+" "+zile.Items[((int)x.DayOfWeek+6)%7].SubItems[1].Text.Substring(0,8));
							h2.Value=parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(DateTime.Now)+" "+zile.Items[((int)x.DayOfWeek+6)%7].SubItems[1].Text.Substring(11));
							interval.Text=zile.Items[((int)x.DayOfWeek+6)%7].SubItems[2].Text;
							// Compares the times as seconds of the day. For example, a start of
							// 22:00:00 (79200) against an end of 06:00:00 (21600) gives zz=1, a
							// window wrapping past midnight.
							if (parinte.TimeToSeconds(parinte.TimeToStringMySQL(h1.Value))>parinte.TimeToSeconds(parinte.TimeToStringMySQL(h2.Value))) zz=1;
							// "IN" reports the window itself; any other value reports the rest of
							// the day around it. With a window of 08:00–17:00, IN gives the single
							// segment 08:00:00–17:00:00.
							if (interval.Text=="IN")
							{
								if (zz==0)
								{
									x_b=parinte.TimeToStringMySQL(h1.Value);
									x_c=parinte.TimeToStringMySQL(h2.Value);
								}
								else
								{
									// A wrapping window is split into an evening part running to
									// the end of the day and a morning part starting at midnight.
									// The morning part is later queried on the following date.
									x_b=parinte.TimeToStringMySQL(h1.Value);
									x_c="23:59:59";
									x_g="00:00:00";
									x_h=parinte.TimeToStringMySQL(h2.Value);
								}
							}
							else
							{
								// The complement of a non-wrapping window is two pieces:
								// 08:00–17:00 yields 00:00:00–08:00:00 and 17:00:00–23:59:59.
								if (zz==0)
								{
									x_b="00:00:00";
									x_c=parinte.TimeToStringMySQL(h1.Value);
									x_g=parinte.TimeToStringMySQL(h2.Value);
									x_h="23:59:59";
								}
								else
								{
									// The complement of a wrapping window is the single gap
									// between end and start: 22:00–06:00 yields 06:00:00–22:00:00.
									x_b=parinte.TimeToStringMySQL(h2.Value);
									x_c=parinte.TimeToStringMySQL(h1.Value);
								}
							}
							// Equal start and end means an empty segment, which is skipped. For
							// example, a complement piece for a window starting at 00:00:00 would
							// be 00:00:00–00:00:00.
							if (x_b!=x_c)
							{
								bool go=true;
								// Only the last three listView1 rows are scanned, since at most
								// two segments are added per day. A row matching vehicle, date,
								// start and end suppresses both the row and the query.
								for (int k=Math.Max(0,listView1.Items.Count-3);k<listView1.Items.Count;k++)
								{
									if (listView1.Items[k].SubItems[0].Text==points_car.CheckedItems[i].SubItems[0].Text 
										&& listView1.Items[k].SubItems[1].Text==parinte.DateToStringMySQL(x) 
										&& listView1.Items[k].SubItems[2].Text==x_b 
										&& listView1.Items[k].SubItems[3].Text==x_c)
									{
										go=false;
										break;
									}
								}
								if (go)
								{
									listView1.Items.Add(new ListViewItem(new string[]{
									points_car.CheckedItems[i].SubItems[0].Text
									,parinte.DateToStringMySQL(x)
									,x_b
									,x_c}));
									// The segment is passed as date-time strings on x's date. The
									// returned array is read by index: 0–2 go to the time columns,
									// 3 is rounded, 4–6 are copied, and 8–10 are joined with "~"
									// into one column whose third part is read back when the HTML
									// is written.
									double[] x_supraconsum=parinte.supra_consum(points_car.CheckedItems[i].SubItems[0].Text,parinte.DateToStringMySQL(x)+" "+x_b,parinte.DateToStringMySQL(x)+" "+x_c);
									// The label suffix is " dimineata" for a segment starting at
									// midnight but not running to 23:59:59, and " seara" for one
									// ending at 23:59:59 but not starting at midnight. A full
									// 00:00:00–23:59:59 day gets no suffix.
									listView2.Items.Add(new ListViewItem(new string[]{
									points_car.CheckedItems[i].SubItems[0].Text
									,parinte.DateToStringMySQL(x)+"="+zile.Items[((int)x.DayOfWeek+6)%7].SubItems[0].Text+(x_b=="00:00:00" && x_c!="23:59:59"?" dimineata":x_c=="23:59:59" && x_b!="00:00:00"?" seara":"")
									,x_supraconsum[0].ToString()
									,x_supraconsum[1].ToString()
									,x_supraconsum[2].ToString()
									,(Math.Round(x_supraconsum[3],0)).ToString()
									,x_supraconsum[4].ToString()
									,x_supraconsum[5].ToString()
									,x_supraconsum[6].ToString()
									,x_supraconsum[8].ToString()+"~"+x_supraconsum[9].ToString()+"~"+x_supraconsum[10].ToString()}));
								}
							}
							// The Length>6 test rejects the empty default. A second segment comes
							// only from an IN wrapping window or from the complement of a
							// non-wrapping one.
							if (x_g!=x_h && x_g.Length>6)
							{
								bool go=true;
								for (int k=Math.Max(0,listView1.Items.Count-3);k<listView1.Items.Count;k++)
								{
									if (listView1.Items[k].SubItems[0].Text==points_car.CheckedItems[i].SubItems[0].Text 
										&& listView1.Items[k].SubItems[1].Text==parinte.DateToStringMySQL(x) 
										&& listView1.Items[k].SubItems[2].Text==x_g 
										&& listView1.Items[k].SubItems[3].Text==x_h)
									{
										go=false;
										break;
									}
								}
								if (go)
								{
									listView1.Items.Add(new ListViewItem(new string[]{
									points_car.CheckedItems[i].SubItems[0].Text
									,parinte.DateToStringMySQL(x)
									,x_g
									,x_h}));
									// For a wrapping window the morning tail lies on the next
									// calendar day, so x moves forward before the query and the
									// label use it. The listView1 row above keeps the earlier
									// date. Because x has already moved here, the end-of-iteration
									// step does not advance it again.
									if (zz==1) 
										x=x.AddDays(1);
									double[] x_supraconsum=parinte.supra_consum(points_car.CheckedItems[i].SubItems[0].Text,parinte.DateToStringMySQL(x)+" "+x_g,parinte.DateToStringMySQL(x)+" "+x_h);
									listView2.Items.Add(new ListViewItem(new string[]{
									points_car.CheckedItems[i].SubItems[0].Text
									,parinte.DateToStringMySQL(x)+"="+zile.Items[((int)x.DayOfWeek+6)%7].SubItems[0].Text+(x_g=="00:00:00" && x_h!="23:59:59"?" dimineata":x_h=="23:59:59" && x_g!="00:00:00"?" seara":"")
									,x_supraconsum[0].ToString()
									,x_supraconsum[1].ToString()
									,x_supraconsum[2].ToString()
									,(Math.Round(x_supraconsum[3])).ToString()
									,x_supraconsum[4].ToString()
									,x_supraconsum[5].ToString()
									,x_supraconsum[6].ToString()
									,x_supraconsum[8].ToString()+"~"+x_supraconsum[9].ToString()+"~"+x_supraconsum[10].ToString()}));
								}
							}
						}
						else
							if (zz==1)
								x=x.AddDays(1);
						// Moves to the next day unless the overnight tail already moved x. zz is
						// reset at the top of each iteration, so an unchecked day reaches this
						// step with zz 0 and advances.
						if (zz==0 || (zz==1 && (x_g.Length<6 || x_g==x_h)))
							x=x.AddDays(1);
					}
					// Repeats the day walk with the branch choices swapped: IN now yields the
					// pieces outside the window, and the other setting yields the window itself.
					// Rows carry "::" before the vehicle name, so they form separate groups in the
					// report.
					if (afaratoo.Checked)
					{
						for (DateTime x=from.Value.AddHours(1);x<=to.Value;)
						{
							zz=0;x_b="";x_c="";x_g="";x_h="";
							if (zile.Items[((int)x.DayOfWeek+6)%7].Checked)
							{
								h1.Value=parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(DateTime.Now)+" "+zile.Items[((int)x.DayOfWeek+6)%7].SubItems[1].Text.Substring(0,8));
								h2.Value=parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(DateTime.Now)+" "+zile.Items[((int)x.DayOfWeek+6)%7].SubItems[1].Text.Substring(11));
								interval.Text=zile.Items[((int)x.DayOfWeek+6)%7].SubItems[2].Text;
								if (parinte.TimeToSeconds(parinte.TimeToStringMySQL(h1.Value))>parinte.TimeToSeconds(parinte.TimeToStringMySQL(h2.Value))) zz=1;
								if (interval.Text=="IN")
								{
									if (zz==0)
									{
										x_b="00:00:00";
										x_c=parinte.TimeToStringMySQL(h1.Value);
										x_g=parinte.TimeToStringMySQL(h2.Value);
										x_h="23:59:59";
									}
									else
									{
										x_b=parinte.TimeToStringMySQL(h2.Value);
										x_c=parinte.TimeToStringMySQL(h1.Value);
									}
								}
								else
								{
									if (zz==0)
									{
										x_b=parinte.TimeToStringMySQL(h1.Value);
										x_c=parinte.TimeToStringMySQL(h2.Value);
									}
									else
									{
										x_b=parinte.TimeToStringMySQL(h1.Value);
										x_c="23:59:59";
										x_g="00:00:00";
										x_h=parinte.TimeToStringMySQL(h2.Value);
									}
								}
								if (x_b!=x_c)
								{
									bool go=true;
									for (int k=Math.Max(0,listView1.Items.Count-3);k<listView1.Items.Count;k++)
									{
										// Compares against the prefixed name, because this pass
										// stores "::" names in listView1.
										if (listView1.Items[k].SubItems[0].Text=="::"+points_car.CheckedItems[i].SubItems[0].Text 
											&& listView1.Items[k].SubItems[1].Text==parinte.DateToStringMySQL(x) 
											&& listView1.Items[k].SubItems[2].Text==x_b 
											&& listView1.Items[k].SubItems[3].Text==x_c)
										{
											go=false;
											break;
										}
									}
									if (go)
									{
										listView1.Items.Add(new ListViewItem(new string[]{
										"::"+points_car.CheckedItems[i].SubItems[0].Text
										,parinte.DateToStringMySQL(x)
										,x_b
										,x_c}));
										double[] x_supraconsum=parinte.supra_consum(points_car.CheckedItems[i].SubItems[0].Text,parinte.DateToStringMySQL(x)+" "+x_b,parinte.DateToStringMySQL(x)+" "+x_c);
										// With zz 0, the first segment is labelled " dimineata"
										// only when a second segment follows, and is left bare
										// otherwise. With zz 1, it is always labelled " seara".
										listView2.Items.Add(new ListViewItem(new string[]{
										"::"+points_car.CheckedItems[i].SubItems[0].Text
										,parinte.DateToStringMySQL(x)+"="+zile.Items[((int)x.DayOfWeek+6)%7].SubItems[0].Text+(zz==0?(x_g.Length>6?" dimineata":"")+"":" seara")
										,x_supraconsum[0].ToString()
										,x_supraconsum[1].ToString()
										,x_supraconsum[2].ToString()
										,(Math.Round(x_supraconsum[3],0)).ToString()
										,x_supraconsum[4].ToString()
										,x_supraconsum[5].ToString()
										,x_supraconsum[6].ToString()
										,x_supraconsum[8].ToString()+"~"+x_supraconsum[9].ToString()+"~"+x_supraconsum[10].ToString()}));
									}
								}
								if (x_g!=x_h && x_g.Length>6)
								{
									bool go=true;
									for (int k=Math.Max(0,listView1.Items.Count-3);k<listView1.Items.Count;k++)
									{
										if (listView1.Items[k].SubItems[0].Text=="::"+points_car.CheckedItems[i].SubItems[0].Text 
											&& listView1.Items[k].SubItems[1].Text==parinte.DateToStringMySQL(x) 
											&& listView1.Items[k].SubItems[2].Text==x_g 
											&& listView1.Items[k].SubItems[3].Text==x_h)
										{
											go=false;
											break;
										}
									}
									if (go)
									{
										listView1.Items.Add(new ListViewItem(new string[]{
										"::"+points_car.CheckedItems[i].SubItems[0].Text
										,parinte.DateToStringMySQL(x)
										,x_g
										,x_h}));
										if (zz==1) 
											x=x.AddDays(1);
										double[] x_supraconsum=parinte.supra_consum(points_car.CheckedItems[i].SubItems[0].Text,parinte.DateToStringMySQL(x)+" "+x_g,parinte.DateToStringMySQL(x)+" "+x_h);
										// The second segment is " seara" when zz is 0, and "
										// dimineata" when zz is 1, since it is then the next-day
										// morning tail.
										listView2.Items.Add(new ListViewItem(new string[]{
										"::"+points_car.CheckedItems[i].SubItems[0].Text
										,parinte.DateToStringMySQL(x)+"="+zile.Items[((int)x.DayOfWeek+6)%7].SubItems[0].Text+(zz==0?" seara":" dimineata")
										,x_supraconsum[0].ToString()
										,x_supraconsum[1].ToString()
										,x_supraconsum[2].ToString()
										,(Math.Round(x_supraconsum[3])).ToString()
										,x_supraconsum[4].ToString()
										,x_supraconsum[5].ToString()
										,x_supraconsum[6].ToString()
										,x_supraconsum[8].ToString()+"~"+x_supraconsum[9].ToString()+"~"+x_supraconsum[10].ToString()}));
									}
								}
							}
							else
								if (zz==1)
									x=x.AddDays(1);
							if (zz==0 ||(zz==1 && (x_g.Length<6 || x_g==x_h)))
								x=x.AddDays(1);
						}
					}
				}
				// xx is the name of the current group, with ";" meaning no group yet. y, s and p
				// sum the three time columns, ds sums distance and kkk keeps the largest column-7
				// value. c1 sums column 8 and c2 sums the third "~" part of column 9.
				string xx=";";
				double y=0;
				double s=0;
				double p=0;
				double c1=0;
				double c2=0;
				double ds=0;
				double dss=0;
				double kkk=0;
				// File.CreateText creates or overwrites UNU.html in the temp folder under the
				// current directory. It throws if that folder does not exist.
				StreamWriter sw;using (sw= File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"UNU.html")){
					sw.Write("<html><head><title>"+setpagelang("Raport de lucru",index_limbaj)+"</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>"+setpagelang("Raport de lucru",index_limbaj)+"</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>"+parinte.DateToStringMySQL(from.Value)+" <--> "+parinte.DateToStringMySQL(to.Value)+"</font></center><br><br>");
					sw.Flush();
					// Groups are runs of equal names in column 0. Each vehicle's in-window rows,
					// and then its "::" rows, are appended together, so every name forms one run.
					for (int i=0;i<listView2.Items.Count;i++)
					{
						if (listView2.Items[i].SubItems[0].Text!=xx)
						{
							if (xx!=";")
							{
								// Closes the previous group's table with its totals. Average speed
								// ds*3.6/y turns metres per second into km/h, matching the
								// headers: 36000 and 3600 give 36. Per-100 km use is
								// (c1-c2)*100000/ds: c1=10, c2=2 and ds=100000 give 8. A zero
								// distance prints 0.
								dss=y==0?0:ds*3.6/y;
								sw.Write("<tr><td><B>"+setpagelang("Total",index_limbaj)+"</B></td><td><B>"+parinte.s_to_t((int)y)
								+"</B></td><td><B>"+parinte.s_to_t((int)s)
								+"</B></td><td><B>"+parinte.s_to_t((int)p)
								+"</B></td><td><B>"+Math.Round(ds,0)
								+"</B></td><td><B>"+Math.Round(dss,1)
								+"</B></td><td><B>"+kkk
								+"</B></td><td><B>"+c1
								+"</B></td><td>"+((ds>0?Math.Round((c1-c2)*100000/ds,2):0))+"</td></tr></table><br><br>");
								sw.Flush();
								// The unrounded sums are also saved in listView3, where the
								// summary table reads them back.
								listView3.Items.Add(new ListViewItem(new string[]{xx,y.ToString(),s.ToString(),p.ToString(),Math.Round(ds,0).ToString(),Math.Round(dss,1).ToString(),kkk.ToString(),c1.ToString(),c2.ToString()}));
							}
							// Substring(0,2) needs names of at least two characters. The "::"
							// prefix selects the out-of-interval caption.
							string xx2=(listView2.Items[i].SubItems[0].Text.Substring(0,2)=="::"?" "+setpagelang("in afara intervalelor alese",index_limbaj):" "+setpagelang("in intervalele alese",index_limbaj));
							sw.Write("<B>"+listView2.Items[i].SubItems[0].Text.Replace("::","")+xx2+"</B><br><table border='1' cellspacing='1' cellpadding='0'><tr><th align='center'>"
							+setpagelang("Zi",index_limbaj)+"</th><th align='center'>"
							+setpagelang("Deplasare",index_limbaj)+"</th><th align='center'>"
							+setpagelang("Stationare",index_limbaj)+"</th><th align='center'>"
							+setpagelang("Lipsa date",index_limbaj)+"</th><th align='center'>"
							+setpagelang("Distanta parcursa",index_limbaj)+"<br>(m)</th><th align='center'>"
							+setpagelang("Viteza medie",index_limbaj)+"<br>(km/h)</th><th align='center'>"
							+setpagelang("Viteza maxima",index_limbaj)+"<br>(km/h)</th><th align='center'>"
							+setpagelang("Consum total estimat",index_limbaj)+"<br>(litri)</th><th align='center'>"+setpagelang("Consum",index_limbaj)+"/100Km<br>(litri)</th></tr>");
							sw.Flush();
							// Writes the group's first data row. Its per-100 km figure subtracts
							// the third "~" part of column 9 from column 8, the same way as the
							// totals.
							sw.Write("<tr><td>"+listView2.Items[i].SubItems[1].Text
							+"</td><td>"+parinte.s_to_t(int.Parse(listView2.Items[i].SubItems[2].Text))
							+"</td><td>"+parinte.s_to_t(int.Parse(listView2.Items[i].SubItems[3].Text))
							+"</td><td>"+parinte.s_to_t(int.Parse(listView2.Items[i].SubItems[4].Text))
							+"</td><td>"+listView2.Items[i].SubItems[5].Text
							+"</td><td>"+listView2.Items[i].SubItems[6].Text
							+"</td><td>"+listView2.Items[i].SubItems[7].Text
							+"</td><td>"+listView2.Items[i].SubItems[8].Text
							+"</td><td>"+(Math.Round((double.Parse(listView2.Items[i].SubItems[5].Text)>0?(double.Parse(listView2.Items[i].SubItems[8].Text)-double.Parse(listView2.Items[i].SubItems[9].Text.Split('~')[2]))*100000/double.Parse(listView2.Items[i].SubItems[5].Text):0),2))+"</td></tr>");
							sw.Flush();
							// The accumulators restart from this first row rather than from zero,
							// so the previous group's sums do not carry over.
							y=double.Parse(listView2.Items[i].SubItems[2].Text);
							s=double.Parse(listView2.Items[i].SubItems[3].Text);
							p=double.Parse(listView2.Items[i].SubItems[4].Text);
							ds=double.Parse(listView2.Items[i].SubItems[5].Text);
							kkk=double.Parse(listView2.Items[i].SubItems[7].Text);
							c1=double.Parse(listView2.Items[i].SubItems[8].Text);
							c2=double.Parse(listView2.Items[i].SubItems[9].Text.Split('~')[2]);
							xx=listView2.Items[i].SubItems[0].Text;
						}
						else
						{
							sw.Write("<tr><td>"+listView2.Items[i].SubItems[1].Text
							+"</td><td>"+parinte.s_to_t(int.Parse(listView2.Items[i].SubItems[2].Text))
							+"</td><td>"+parinte.s_to_t(int.Parse(listView2.Items[i].SubItems[3].Text))
							+"</td><td>"+parinte.s_to_t(int.Parse(listView2.Items[i].SubItems[4].Text))
							+"</td><td>"+listView2.Items[i].SubItems[5].Text
							+"</td><td>"+listView2.Items[i].SubItems[6].Text
							+"</td><td>"+listView2.Items[i].SubItems[7].Text
							+"</td><td>"+listView2.Items[i].SubItems[8].Text
							+"</td><td>"+Math.Round((double.Parse(listView2.Items[i].SubItems[5].Text)>0?(double.Parse(listView2.Items[i].SubItems[8].Text)-double.Parse(listView2.Items[i].SubItems[9].Text.Split('~')[2]))*100000/double.Parse(listView2.Items[i].SubItems[5].Text):0),2)+"</td></tr>");
							sw.Flush();
							y+=double.Parse(listView2.Items[i].SubItems[2].Text);
							s+=double.Parse(listView2.Items[i].SubItems[3].Text);
							p+=double.Parse(listView2.Items[i].SubItems[4].Text);
							ds+=double.Parse(listView2.Items[i].SubItems[5].Text);
							// Maximum speed is kept as the largest row value, not summed.
							kkk=Math.Max(kkk,double.Parse(listView2.Items[i].SubItems[7].Text));
							c1+=double.Parse(listView2.Items[i].SubItems[8].Text);
							c2+=double.Parse(listView2.Items[i].SubItems[9].Text.Split('~')[2]);
						}
					}
					// The last group never meets a name change, so its totals are written here.
					// When listView2 is empty, this writes a zero row under ";" and also stores it
					// in listView3.
					dss=y==0?0:ds*3.6/y;
					sw.Write("<tr><td><B>"+setpagelang("Total",index_limbaj)+"</B></td><td><B>"+parinte.s_to_t((int)y)
					+"</B></td><td><B>"+parinte.s_to_t((int)s)
					+"</B></td><td><B>"+parinte.s_to_t((int)p)
					+"</B></td><td><B>"+Math.Round(ds,0)
					+"</B></td><td><B>"+Math.Round(dss,1)
					+"</B></td><td><B>"+kkk
					+"</B></td><td><B>"+c1
					+"</B></td><td>"+(ds>0?Math.Round((c1-c2)*100000/ds,2).ToString():"0")+"</td></tr></table><br><br>");
					sw.Flush();
					listView3.Items.Add(new ListViewItem(new string[]{xx,y.ToString(),s.ToString(),p.ToString(),Math.Round(ds,0).ToString(),Math.Round(dss,1).ToString(),kkk.ToString(),c1.ToString(),c2.ToString()}));
					sw.Write("<b>"+setpagelang("Sinteza",index_limbaj)+"</b><br><br><table border='1' cellspacing='1' cellpadding='0'><tr><th>"
					+setpagelang("Masina",index_limbaj)+"</th><th>"
					+setpagelang("Pozitie",index_limbaj)+"</th><th>"
					+setpagelang("Deplasare",index_limbaj)+"</th><th>"
					+setpagelang("Stationare",index_limbaj)+"</th><th>"
					+setpagelang("Lipsa date",index_limbaj)+"</th><th>"
					+setpagelang("Distanta parcursa",index_limbaj)+"<br>(km)</th><th>"
					+setpagelang("Viteza medie",index_limbaj)+"<br>(Km/h)</th><th>"
					+setpagelang("Viteza maxima",index_limbaj)+"<br>(Km/h)</th><th>" 
					+setpagelang("Consum total estimat",index_limbaj)+"<br>(litri)</th><th>"
					+setpagelang("Consum",index_limbaj)+"<br>(L/100Km)</th></tr>");
					sw.Flush();			
					// kkk and dss are not reset because the grand total row prints "-" for both
					// speeds.
					y=0;
					s=0;
					p=0;
					c1=0;
					c2=0;
					ds=0;
					for (int i=0;i<listView3.Items.Count;i++)
					{
						// The Length>1 test skips the ";" row stored when there were no data rows.
						if (listView3.Items[i].SubItems[0].Text.Length>1)
						{
							// The position column shows OUT for "::" names and IN otherwise.
							// Distance is divided by 1000 and rounded, so 12345 m shows as 12 km.
							string xx2=listView3.Items[i].SubItems[0].Text.Substring(0,2)=="::"?"OUT":"IN";
							sw.Write("<tr><td><B>"+listView3.Items[i].SubItems[0].Text.Replace("::","")
							+"</B></td><td align='center'><B>"+xx2
							+"</B></td><td align='right'><B>"+parinte.s_to_t((int)double.Parse(listView3.Items[i].SubItems[1].Text))
							+"</B></td><td align='right'><B>"+parinte.s_to_t((int)double.Parse(listView3.Items[i].SubItems[2].Text))
							+"</B></td><td align='right'><B>"+parinte.s_to_t((int)double.Parse(listView3.Items[i].SubItems[3].Text))
							+"</B></td><td align='right'><B>"+Math.Round(double.Parse(listView3.Items[i].SubItems[4].Text)/1000,0)
							+"</B></td><td align='right'><B>"+listView3.Items[i].SubItems[5].Text
							+"</B></td><td align='right'><B>"+listView3.Items[i].SubItems[6].Text
							+"</B></td><td align='right'><B>"+listView3.Items[i].SubItems[7].Text
							+"</B></td><td>"+(Math.Round((double.Parse(listView3.Items[i].SubItems[4].Text)>0?(double.Parse(listView3.Items[i].SubItems[7].Text)-double.Parse(listView3.Items[i].SubItems[8].Text))*100000/double.Parse(listView3.Items[i].SubItems[4].Text):0),2))+"</td></tr>");
							sw.Flush();
							y+=double.Parse(listView3.Items[i].SubItems[1].Text);
							s+=double.Parse(listView3.Items[i].SubItems[2].Text);
							p+=double.Parse(listView3.Items[i].SubItems[3].Text);
							ds+=double.Parse(listView3.Items[i].SubItems[4].Text);
							c1+=double.Parse(listView3.Items[i].SubItems[7].Text);
							c2+=double.Parse(listView3.Items[i].SubItems[8].Text);
						}
					}
					// Grand totals, then a row giving each time column's share of y+s+p: 3600,
					// 1800 and 600 give 60%, 30% and 10%. If all three sums are zero, the double
					// division yields NaN.
					sw.Write("<tr><td align='center'><B>-</B></td><td><B>TOTAL</B></td><td align='right'><B>"+parinte.s_to_t((int)y)
					+"</B></td><td align='right'><B>"+parinte.s_to_t((int)s)
					+"</B></td><td align='right'><B>"+parinte.s_to_t((int)p)
					+"</B></td><td align='right'><B>"+Math.Round(ds/1000,0)
					+"</B></td><td align='center'><B>-</B></td><td align='center'><B>-</B></td><td align='right'><B>"+c1
					+"</B></td><td>"+Math.Round(ds>0?(c1-c2)*100000/ds:0,2)+"</td></tr><tr><td align='center'>-</td><td align='center'>-</td><td align='center'>"+Math.Round(y*100/(y+s+p),2)+"%</td><td align='center'>"+Math.Round(s*100/(y+s+p),2)+"%</td><td align='center'>"+Math.Round(p*100/(y+s+p),2)+"%</td><td align='center'>-</td><td align='center'>-</td><td align='center'>-</td><td align='center'>-</td><td>-</td></table><br><br>");
					sw.Flush();
					sw.Write("</body></html>");
					sw.Flush();
					sw.Close();
				}
				// Opens the written file in a Form_ie window and hides several of its controls
				// before showing it.
				Form_ie fie=new Form_ie(parinte,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"UNU.html");
				fie.button1.Visible=false;
				fie.xpButton1.Visible=false;
				fie.inputTextBox1.Visible=false;
				fie.inputTextBox2.Visible=false;
				fie.nms.Visible=false;
				fie.Show();
			}
		}
    }
}
