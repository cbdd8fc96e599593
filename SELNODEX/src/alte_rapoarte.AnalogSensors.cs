/*
 * Builds an analog-sensor report for one vehicle over a chosen time range. The button handler
 * reads the sensor's unit and scaling from masini_io.txt, then gathers sensor readings and
 * position fixes from per-day files under date/Year/Month/Day. It sorts the readings and gives
 * each one a position by interpolating between the fixes around it. The result becomes an HTML
 * page with a map and two linked charts, a tab-separated text export and a desen plot form. The
 * analoglist and poz_analog list views serve as the working storage shared by these steps.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
	public partial class alte_rapoarte : Form
	{
		void xpButton21_Click_1(object sender, EventArgs e)
		{
			// A vehicle and a sensor must both be chosen. If either is missing, a message is shown
			// and nothing else runs.
			if(analogcar.SelectedIndex<0)
			{
				MessageBox.Show("Nu ati ales nici o masina");
			}
			else if(analogsenzor.SelectedIndex<0)
			{
				MessageBox.Show("Nu ati ales nici un senzor");
			}
			else
			{
				
					
				// The unit stays empty until a matching sensor entry is found, and the read loop
				// below stops on the first non-empty unit.
				string unitate_masura="";
				// After the search this holds the matched sensor's comma-separated scaling fields.
				// If a car line matched but no sensor entry did, it keeps that line's '~'-split
				// entries. If no car line matched, it stays null.
				string[] interval2=null;
				// Holds the scaled sensor value written to the chart. When no "L" scaling applies
				// it keeps its last value, which is 0 at the start.
				double mediepond=0;

				// Each line is vehicle name, tab, then '~'-separated entries. Each entry's
				// '#'-separated fields hold the type, a channel number, the unit at index 2 and
				// the scaling list at index 4.
				StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini_io.txt");
				string line;
				string[] interval,interval1;
				while((line=sr.ReadLine())!=null && unitate_masura=="")
				{
					interval=line.Split(new char[]{'\t'});
					if(interval.Length==2 && interval[0]==analogcar.Text)
					{
						interval2=interval[1].Split(new char[]{'~'});
						for(int i1=0;i1<interval2.Length;i1++)
						{
							interval1=interval2[i1].Split(new char[]{'#'});
							// Entry channels are compared with the sensor text parsed as a number
							// plus one, so sensor 0 matches an "A#1#..." entry.
							if(interval1[0]=="A" && interval1[1]==(int.Parse(analogsenzor.Text)+1).ToString())
							{
								unitate_masura=interval1[2];
								interval2=interval1[4].Split(new char[]{','});
								break;
							}
						}
					}
				}
				
				// Both lists are refilled from scratch on each click.
				analoglist.Items.Clear();
				poz_analog.Items.Clear();
				DateTime di_dt=new DateTime();
				// di_dt starts at the start moment, keeping its time of day, and steps one day at
				// a time. A day is read while its midnight is not after the end moment, so an end
				// moment at exactly midnight still reads that day's files.
				for(di_dt=dela_analogday.Value;DateTime.Parse(parinte.DateToStringMySQL(di_dt)+" 00:00:00")<=panala_analogday.Value;di_dt=di_dt.AddDays(1))
				{
					// Reading files are named txt_ plus the vehicle name, lowercased and with
					// dashes removed.
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+di_dt.Year.ToString()+Path.DirectorySeparatorChar
					               +di_dt.Month.ToString()+Path.DirectorySeparatorChar+di_dt.Day.ToString()+Path.DirectorySeparatorChar
					               +"txt_"+analogcar.Text.Replace("-","").ToLower()+".txt"))
					{
						sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+di_dt.Year.ToString()+Path.DirectorySeparatorChar
					               +di_dt.Month.ToString()+Path.DirectorySeparatorChar+di_dt.Day.ToString()+Path.DirectorySeparatorChar
					               +"txt_"+analogcar.Text.Replace("-","").ToLower()+".txt");
						line=null;
						string[] adc_an;
						string[] interval3;
						while((line=sr.ReadLine())!=null)
						{
							interval=line.Split(new char[]{'\t'});
							// A reading line has three tab fields: time of day, "User" and a
							// payload starting with "ADC[" that has a closing bracket after it.
							if(interval.Length==3 && interval[1]=="User" && interval[2].IndexOf("ADC[")==0 && interval[2].IndexOf("]")>interval[2].IndexOf("ADC["))
							{
								// Inside the brackets, '~' separates readings of the form
								// sensor,value,offset.
								adc_an=(interval[2].Substring(4,interval[2].IndexOf("]")-4)).Split(new char[]{'~'});
								for(int i=0;i<adc_an.Length;i++)
								{
									interval3=adc_an[i].Split(new char[]{','});
									// Here the sensor field is compared with the sensor text as it
									// is, unlike the an( format, which adds one.
									if(interval3.Length==3 && interval3[0]==analogsenzor.Text)
									{
										try
										{
											// The reading's moment is the day plus the line's
											// time, minus the offset in seconds. For example,
											// 10:00:30 with offset 20 gives 10:00:10. The moment
											// must lie inside the chosen range, ends included.
											if(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(di_dt)+" "+interval[0]).AddSeconds(0-double.Parse(interval3[2]))>=dela_analogday.Value
											   && parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(di_dt)+" "+interval[0]).AddSeconds(0-double.Parse(interval3[2]))<=panala_analogday.Value)
											{
												// Rows must keep rising in time. If the new moment
												// is not later than the last row's, the row is
												// stored at the last row's time plus one second. For
												// example, a last row at 10:00:05 and a new moment
												// of 10:00:03 give 10:00:06.
												if(analoglist.Items.Count>0)
												{
													if(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(di_dt)+" "+interval[0]).AddSeconds(0-double.Parse(interval3[2]))>parinte.StringMySQLToDateTime(analoglist.Items[analoglist.Items.Count-1].SubItems[0].Text))
									   				{
									   					analoglist.Items.Add(new ListViewItem(new string[]{parinte.DateTimeToStringMySQL(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(di_dt)+" "+interval[0]).AddSeconds(0-double.Parse(interval3[2]))),interval3[0],interval3[1]}));
									   				}
													else
														analoglist.Items.Add(new ListViewItem(new string[]{parinte.DateTimeToStringMySQL(parinte.StringMySQLToDateTime(analoglist.Items[analoglist.Items.Count-1].SubItems[0].Text).AddSeconds(1)),interval3[0],interval3[1]}));
									   			}
												else
													analoglist.Items.Add(new ListViewItem(new string[]{parinte.DateTimeToStringMySQL(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(di_dt)+" "+interval[0]).AddSeconds(0-double.Parse(interval3[2]))),interval3[0],interval3[1]}));
											 
											}
										} catch(Exception ex)
										{
											// A failed parse shows the exception and skips only
											// this reading.
											MessageBox.Show(ex.ToString());
										}
									}
								
								}
							}
							else if(interval.Length==3 && interval[1]=="User" && interval[2].IndexOf("an(")==0 && interval[2].IndexOf(")")>interval[2].IndexOf("an("))
							{
								// The an(n,value) format carries a 1-based channel and no time
								// offset.
								interval3=(interval[2].Substring(3,interval[2].IndexOf(")")-3)).Split(new char[]{','});
								if(interval3.Length==2 && int.Parse(interval3[0])==int.Parse(analogsenzor.Text)+1)
								{
									try
									{
										if(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(di_dt)+" "+interval[0])>=dela_analogday.Value
										   && parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(di_dt)+" "+interval[0])<=panala_analogday.Value)
										{
											if(analoglist.Items.Count>0)
											{
												if(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(di_dt)+" "+interval[0])>parinte.StringMySQLToDateTime(analoglist.Items[analoglist.Items.Count-1].SubItems[0].Text))
								   				{
								   					// Column 1 keeps the number as written in the line,
								   					// so for an( rows it is one higher than for ADC[
								   					// rows of the same sensor.
								   					analoglist.Items.Add(new ListViewItem(new string[]{parinte.DateToStringMySQL(di_dt)+" "+interval[0],interval3[0],interval3[1]}));
								   				}
												else
													analoglist.Items.Add(new ListViewItem(new string[]{parinte.DateTimeToStringMySQL(parinte.StringMySQLToDateTime(analoglist.Items[analoglist.Items.Count-1].SubItems[0].Text).AddSeconds(1)),interval3[0],interval3[1]}));
								   			}
											else
												analoglist.Items.Add(new ListViewItem(new string[]{parinte.DateToStringMySQL(di_dt)+" "+interval[0],interval3[0],interval3[1]}));
										}
									} catch(Exception ex)
									{
										MessageBox.Show(ex.ToString());
									}
								}
								
							}
						}
						sr.Close();
					}
					// Position files use the same vehicle-name rule without the txt_ prefix.
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+di_dt.Year.ToString()+Path.DirectorySeparatorChar
					               +di_dt.Month.ToString()+Path.DirectorySeparatorChar+di_dt.Day.ToString()+Path.DirectorySeparatorChar
					               +analogcar.Text.Replace("-","").ToLower()+".txt"))
					{

						sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+di_dt.Year.ToString()+Path.DirectorySeparatorChar
						                 +di_dt.Month.ToString()+Path.DirectorySeparatorChar+di_dt.Day.ToString()+Path.DirectorySeparatorChar
						                 +analogcar.Text.Replace("-","").ToLower()+".txt");
						line=null;
						while((line=sr.ReadLine())!=null)
						{
							interval=line.Split(new char[]{'\t'});
							// Each position line needs at least six tab fields. The row holds the
							// day's date, then fields 1 to 5: time, latitude, longitude, speed,
							// and a field whose second '~' part is the full timestamp used for
							// matching.
							poz_analog.Items.Add(new ListViewItem(new string[]{parinte.DateToStringMySQL(di_dt),interval[1],interval[2],interval[3],interval[4],interval[5]}));
						}
						sr.Close();
					}
					
				}
				// The interpolation below walks both lists forward, so the readings must be in
				// time order.
				analoglist.ListViewItemSorter=new ListViewItemComparer(0);
				analoglist.Sort();
				// The _lalt values are the latest fix (at time du). latn, longn and latparc are
				// the fix before it (at time dt_lalt), where latparc holds that fix's speed. The
				// p_lalt values and vitparc are the position and speed given to the current
				// reading.
				double lat_lalt=0,long_lalt=0,latp_lalt=0,longp_lalt=0,vit_lalt=0,latn=0,longn=0,latparc=0,vitparc=0;
				// The 1980 start values make the first reading fall outside the bracket, so it
				// always triggers a scan of the fixes.
				string dt_lalt="1980-01-01 01:00:00",du="1980-01-01 01:00:00",dvdz,ss;
				// dvdz is the moment written to the chart row. It starts as the start date and is
				// later replaced by a fix's date and time.
				dvdz=parinte.DateToStringMySQL(dela_analogday.Value);
				StreamWriter sw;
				sw=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"grafan.html");
				sw.Write("<html><head><title>"+setpagelang("Raport analog", index_limbaj)+" ("+analogcar.Text+": "+parinte.DateTimeToStringMySQL(dela_analogday.Value)+" <-> "
				         +parinte.DateTimeToStringMySQL(panala_analogday.Value)+")</title>");
				// The Maps script is only added when a key is set.
				if(parinte.cheie.Length>0)
				{
					sw.Write("<script src=\"https://maps.googleapis.com/maps/api/js?key="+parinte.cheie+"&callback=initMap\" type=\"text/javascript\"></script>");
				}
				sw.Write("<script type=\"text/javascript\" src=\"https://www.google.com/jsapi\"></script>\r\n");
				sw.Write("<script type=\"text/javascript\">\r\n");
				sw.Write("google.load(\"visualization\", \"1\", {packages:[\"map\",\"corechart\"]});\r\n");
				sw.Write("google.setOnLoadCallback(drawChart);\r\n");
				// Row columns are latitude, longitude, moment, speed and the sensor value, whose
				// header is the unit followed by "(C)".
				sw.Write("function drawChart()\r\n{\r\n\tvar geoData = new google.visualization.DataTable();\r\n\tgeoData.addColumn('number','Lat');\r\n\tgeoData.addColumn('number','Lon');\r\n\tgeoData.addColumn('date','Moment');\r\n\tgeoData.addColumn('number','Viteza (m/s)');\r\n\tgeoData.addColumn('number','"+unitate_masura+" (C)');\r\n\tgeoData.addRows([");
				int index_poz=0;
				for(int i=0;i<analoglist.Items.Count;i++)
				{
					// The reading lies between the previous and latest fix, so no scan is needed.
					if(parinte.StringMySQLToDateTime(du)>=parinte.StringMySQLToDateTime(analoglist.Items[i].SubItems[0].Text) && parinte.StringMySQLToDateTime(analoglist.Items[i].SubItems[0].Text)>=parinte.StringMySQLToDateTime(dt_lalt))
					{
						if(latn>0 && longn>0)
						{
							// Linear interpolation back from the latest fix. For example, a
							// previous latitude of 100 at 10:00:00, a latest of 200 at 10:00:10
							// and a reading at 10:00:04 give 200 - 6/10*(200-100) = 140.
							latp_lalt=lat_lalt-(parinte.StringMySQLToDateTime(du).Subtract(parinte.StringMySQLToDateTime(analoglist.Items[i].SubItems[0].Text)).TotalSeconds)/
								(parinte.StringMySQLToDateTime(du).Subtract(parinte.StringMySQLToDateTime(dt_lalt)).TotalSeconds)*(lat_lalt-latn);
							longp_lalt=long_lalt-(parinte.StringMySQLToDateTime(du).Subtract(parinte.StringMySQLToDateTime(analoglist.Items[i].SubItems[0].Text)).TotalSeconds)/
								(parinte.StringMySQLToDateTime(du).Subtract(parinte.StringMySQLToDateTime(dt_lalt)).TotalSeconds)*(long_lalt-longn);
							vitparc=vit_lalt-(parinte.StringMySQLToDateTime(du).Subtract(parinte.StringMySQLToDateTime(analoglist.Items[i].SubItems[0].Text)).TotalSeconds)/
								(parinte.StringMySQLToDateTime(du).Subtract(parinte.StringMySQLToDateTime(dt_lalt)).TotalSeconds)*(vit_lalt-latparc);
						}
						else
						{
							// Without a previous fix with positive coordinates, the reading takes
							// the latest fix as it is.
							latp_lalt=lat_lalt;
							longp_lalt=long_lalt;
							vitparc=vit_lalt;
						}
					}
					else
					{
						// The scan resumes at index_poz, so fixes already passed are not read
						// again.
						for(int j=index_poz;j<poz_analog.Items.Count;j++)
						{
							// The timestamp after '~' in the sixth column decides whether this fix
							// is at or after the reading.
							ss=poz_analog.Items[j].SubItems[5].Text.Split(new char[]{'~'})[1];
							if(parinte.StringMySQLToDateTime(ss)>=parinte.StringMySQLToDateTime(analoglist.Items[i].SubItems[0].Text))
							{
								// The old latest fix becomes the previous one before this fix is
								// used.
								latn=lat_lalt;
								longn=long_lalt;
								dt_lalt=du;
								latparc=vit_lalt;
								if(latn>0 && longn>0)
								{
									// Interpolates between the previous fix and this fix at ss, in
									// the same way as above.
									latp_lalt=parinte.ll_s(poz_analog.Items[j].SubItems[2].Text)-(parinte.StringMySQLToDateTime(ss).Subtract(parinte.StringMySQLToDateTime(analoglist.Items[i].SubItems[0].Text)).TotalSeconds)/
										(parinte.StringMySQLToDateTime(ss).Subtract(parinte.StringMySQLToDateTime(dt_lalt)).TotalSeconds)*(parinte.ll_s(poz_analog.Items[j].SubItems[2].Text)-latn);
									longp_lalt=parinte.ll_s(poz_analog.Items[j].SubItems[3].Text)-(parinte.StringMySQLToDateTime(ss).Subtract(parinte.StringMySQLToDateTime(analoglist.Items[i].SubItems[0].Text)).TotalSeconds)/
										(parinte.StringMySQLToDateTime(ss).Subtract(parinte.StringMySQLToDateTime(dt_lalt)).TotalSeconds)*(parinte.ll_s(poz_analog.Items[j].SubItems[3].Text)-longn);
									vitparc=Double.Parse(poz_analog.Items[j].SubItems[4].Text)-(parinte.StringMySQLToDateTime(ss).Subtract(parinte.StringMySQLToDateTime(analoglist.Items[i].SubItems[0].Text)).TotalSeconds)/
										(parinte.StringMySQLToDateTime(ss).Subtract(parinte.StringMySQLToDateTime(dt_lalt)).TotalSeconds)*(Double.Parse(poz_analog.Items[j].SubItems[4].Text)-latparc);
									// The chart row takes this fix's date and time, not the
									// reading's own time.
									dvdz=poz_analog.Items[j].SubItems[0].Text+" "+poz_analog.Items[j].SubItems[1].Text;
								}
								else
								{
									latp_lalt=parinte.ll_s(poz_analog.Items[j].SubItems[2].Text);
									longp_lalt=parinte.ll_s(poz_analog.Items[j].SubItems[3].Text);
									vitparc=Double.Parse(poz_analog.Items[j].SubItems[4].Text);
									dvdz=poz_analog.Items[j].SubItems[0].Text+" "+poz_analog.Items[j].SubItems[1].Text;
								}
								lat_lalt=parinte.ll_s(poz_analog.Items[j].SubItems[2].Text);
								long_lalt=parinte.ll_s(poz_analog.Items[j].SubItems[3].Text);
								vit_lalt=Double.Parse(poz_analog.Items[j].SubItems[4].Text);
								du=ss;
								// Records where the next scan starts.
								index_poz=j;
								break;
							}
							// A fix earlier than the reading becomes the latest one, and the scan
							// moves on.
							latn=lat_lalt;
							longn=long_lalt;
							dt_lalt=du;
							latparc=vit_lalt;
							lat_lalt=parinte.ll_s(poz_analog.Items[j].SubItems[2].Text);
							long_lalt=parinte.ll_s(poz_analog.Items[j].SubItems[3].Text);
							vit_lalt=Double.Parse(poz_analog.Items[j].SubItems[4].Text);
							du=ss;
							dvdz=poz_analog.Items[j].SubItems[0].Text+" "+poz_analog.Items[j].SubItems[1].Text;
						}
						// When no fix is at or after the reading, the latest fix is used as it is,
						// with no extrapolation.
						if(parinte.StringMySQLToDateTime(analoglist.Items[i].SubItems[0].Text)>=parinte.StringMySQLToDateTime(du))
						{
							latp_lalt=lat_lalt;
							longp_lalt=long_lalt;
							vitparc=vit_lalt;
						}
					}
						// With "L" scaling the raw value becomes (raw - field 1) / field 2,
						// rounded to one decimal. For example, raw 512, offset 12 and divisor 10
						// give 50.0.
						if(interval2!=null && interval2[0]=="L")
						{
							mediepond=Math.Round((Double.Parse(analoglist.Items[i].SubItems[2].Text)-Double.Parse(interval2[1]))/Double.Parse(interval2[2]),1);
						}
						// The row's date comes from dvdz, that is the last fix's date and time
						// chosen above.
						DateTime dd=parinte.StringMySQLToDateTime(dvdz);
						// Coordinates are stored in arc-seconds, so dividing by 3600 gives
						// degrees. Speed in m/s times 3.6 gives km/h. JavaScript Date months are
						// 0-based, hence Month-1. Numbers are written with a decimal point, whatever
						// the culture, since a comma would split them in the JavaScript row.
						sw.Write("\r\n\t\t["+Math.Round(latp_lalt/3600,5).ToString(System.Globalization.CultureInfo.InvariantCulture)+","+Math.Round(longp_lalt/3600,5).ToString(System.Globalization.CultureInfo.InvariantCulture)+",new Date("+dd.Year+", "+(dd.Month-1)+", "+dd.Day+
						         ", "+dd.Hour+", "+dd.Minute+", "+dd.Second+"),"+Math.Round(vitparc*3.6).ToString(System.Globalization.CultureInfo.InvariantCulture)+","+mediepond.ToString(System.Globalization.CultureInfo.InvariantCulture)+"]");
						// A comma is added only between rows.
						if(i<analoglist.Items.Count-1)
							sw.Write(",");
				}
				// Closes the rows array. Column 2 is then formatted as a date, and three views
				// share the same table.
				sw.Write("\r\n\t\t]);\r\n\t\t");
				sw.Write("var formatter3 = new google.visualization.DateFormat({pattern: \"yyyy-MMM-dd, HH:mm:ss\"});\r\n\t\tformatter3.format(geoData, 2);\r\n\t\t");
				// The first chart plots speed (column 3) against time (column 2).
				sw.Write("var dataView1 = new google.visualization.DataView(geoData);\r\n\t\tdataView1.setColumns([2, 3]);\r\n\t\tvar chart1 = new google.visualization.LineChart(document.getElementById('containerID1'));\r\n\t\tvar options = {legend: 'none',title: 'Viteza(Km/h)',pointSize: 2, explorer: { actions: ['dragToZoom', 'rightClickToReset'], maxZoomIn: .01, keepInBounds: true, axis: 'horizontal'}};\r\n\t\tchart1.draw(dataView1, options);\r\n\t\t");
				// The second chart plots the sensor value (column 4) against time.
				sw.Write("var dataView2 = new google.visualization.DataView(geoData);\r\n\t\tdataView2.setColumns([2, 4]);var chart2 = new google.visualization.LineChart(document.getElementById('containerID2'));\r\n\t\toptions = {legend: 'none',title: 'Temperatura(C)',colors:['red','#004411'],pointSize: 2, explorer: { actions: ['dragToZoom', 'rightClickToReset'], maxZoomIn: .01, keepInBounds: true, axis: 'horizontal'}};\r\n\t\tchart2.draw(dataView2, options);\r\n\t\t");
				sw.Write("var geoView = new google.visualization.DataView(geoData);\r\n\t\tgeoView.setColumns([0, 1]);\r\n\t\tvar map = new google.visualization.Map(document.getElementById('map_div'));\r\n\t\tmap.draw(geoView, {showTip: true});\r\n\t\t");
				// Selections are linked by row index, which works because all three views show the
				// same rows of geoData.
				sw.Write("google.visualization.events.addListener(chart1, 'select',\r\n\t\tfunction() {\r\n\t\tmap.setSelection(([{row:chart1.getSelection()[0].row,column:null}]) );\r\n\t\t}\r\n\t);\r\n\t\t");
				sw.Write("google.visualization.events.addListener(chart2, 'select',\r\n\t\tfunction() {\r\n\t\tmap.setSelection(([{row:chart2.getSelection()[0].row,column:null}]) );\r\n\t\t}\r\n\t\t);\r\n\t\t");
				sw.Write("google.visualization.events.addListener(map, 'select', \r\n\t\tfunction() {\r\n\t\tchart1.setSelection(([{row:map.getSelection()[0].row,column:null}]) );\r\n\t\tchart2.setSelection(([{row:map.getSelection()[0].row,column:null}]) );\r\n\t\t}\r\n\t\t);\r\n\t\t");
				sw.Write("}\r\n</script>\r\n</head>\r\n<body>\r\n");
				sw.Write("<table style=\"height: 100%;width: 100%;\" border=\"1\">\r\n<tr style=\"height: 60%;width: 100%;\"><td>\r\n<div id=\"map_div\" style=\"width: 100%; height: 100%;\"></div>\r\n</td></tr>\r\n");
				sw.Write("<tr style=\"height: 20%;width: 100%;\"><td>\r\n<div id=\"containerID1\" style=\"width: 100%; height: 100%;\"></div>\r\n</td></tr>\r\n<tr style=\"height: 20%;width: 100%;\"><td>\r\n<div id=\"containerID2\" style=\"width: 100%; height: 100%;\"></div>\r\n</td></tr>\r\n</table>\r\n</body>\r\n</html>");
				sw.Flush();
				sw.Close();
				// Opens the written page with the system's default handler for .html files.
				System.Diagnostics.Process.Start(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"grafan.html");
				// The export file is named from the start date, sensor text and vehicle, and holds
				// one line per reading: time, sensor number and raw value, tab-separated.
				sw=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+parinte.DateToStringMySQL(dela_analogday.Value)+"_"+analogsenzor.Text+"_"+analogcar.Text+".txt");
				for(int i=0;i<analoglist.Items.Count;i++)
				{
					sw.WriteLine(analoglist.Items[i].SubItems[0].Text+"\t"+analoglist.Items[i].SubItems[1].Text+"\t"+analoglist.Items[i].SubItems[2].Text);
					sw.Flush();
				}
				sw.Close();
				// The plot form receives the readings as x = seconds since the start moment and y
				// = raw value.
				desen femd=new desen();
				femd.datedesen=new double[2,analoglist.Items.Count];
				// Row 0 of minmax holds the minimums and row 1 the maximums of x and y. They start
				// from ±1,000,000 so the first reading replaces them.
				femd.minmax=new double[2,2]{{1000000,1000000},{-1000000,-1000000}};
				for(int i1=0;i1<analoglist.Items.Count;i1++)
				{
					femd.datedesen[0,i1]=parinte.StringMySQLToDateTime(analoglist.Items[i1].SubItems[0].Text).Subtract(dela_analogday.Value).TotalSeconds;
					// The raw value is parsed as an integer here, unlike the double parsing used
					// for scaling.
					femd.datedesen[1,i1]=int.Parse(analoglist.Items[i1].SubItems[2].Text);
					femd.minmax[0,0]=Math.Min(femd.minmax[0,0],femd.datedesen[0,i1]);
					femd.minmax[0,1]=Math.Min(femd.minmax[0,1],femd.datedesen[1,i1]);
					femd.minx=Math.Min(femd.minx,femd.datedesen[0,i1]);
					femd.miny=Math.Min(femd.miny,femd.datedesen[1,i1]);
					femd.minmax[1,0]=Math.Max(femd.minmax[1,0],femd.datedesen[0,i1]);
					femd.minmax[1,1]=Math.Max(femd.minmax[1,1],femd.datedesen[1,i1]);
					femd.maxx=Math.Max(femd.maxx,femd.datedesen[0,i1]);
					femd.maxy=Math.Max(femd.maxy,femd.datedesen[1,i1]);
				}
				femd.sursa="analog";
				femd.date_sursa=analoglist;
				// The form is shown modally, with analoglist passed as its source data.
				femd.ShowDialog();
			}
		}
	}
}
