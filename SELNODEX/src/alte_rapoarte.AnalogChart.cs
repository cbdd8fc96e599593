/*
 * Builds an analog-sensor report for the vehicle and sensor picked in analogcar and analogsenzor,
 * over the range between dela_analogday and panala_analogday. The sensor label and calibration
 * come from masini_io.txt, readings come from per-day "txt_" log files into analoglist, and GPS
 * positions come from per-day vehicle files into poz_analog. The two list views hold the data
 * between stages: readings are sorted, outliers are flattened and spikes smoothed, then each
 * reading is paired with an interpolated position and speed. The result is written to an HTML page
 * with Google charts and a map, which is then opened. A tab-separated text copy follows, and the
 * series is shown in a modal desen dialog.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Timers;
using Joaqs.UI;
using MySQLDriverCS;
using System.Web;
using mshtml;

namespace SELNODEX
{
    public partial class alte_rapoarte : Form
    {
		/// <summary>
		/// Nothing is read or written unless both a vehicle and a sensor are selected; otherwise
		/// only a message box appears.
		/// </summary>
		private void xpButton22_Click(object sender, EventArgs e)
		{
			if (analogcar.SelectedIndex < 0)
			{
				MessageBox.Show("Nu ati ales nici o masina");
			}
			else if (analogsenzor.SelectedIndex < 0)
			{
				MessageBox.Show("Nu ati ales nici un senzor");
			}
			else
			{
				// text receives the sensor label and array the comma-separated calibration fields
				// from masini_io.txt; both stay empty or null when the vehicle has no matching
				// entry. num carries the last calibrated value from one output row to the next.
				string text = "";
				string[] array = null;
				string text2 = "";
				double num = 0.0;
				DateTime dateTime = default(DateTime);
				// Each masini_io.txt line is "vehicle<TAB>entries", with entries separated by '~'
				// and fields by '#'. A matching entry has "A" in field 0 and the sensor number in
				// field 1, and it needs at least five fields because field 4 is read.
				string path = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "masini_io.txt";
				StreamReader streamReader = File.OpenText(path);
				// The loop ends at end of file or once text is non-empty, so the first matching
				// entry wins.
				for (string text4 = null; (text4 = streamReader.ReadLine()) != null && text == "";)
				{
					string[] array2 = text4.Split('\t');
					if (array2.Length == 2 && array2[0] == analogcar.Text)
					{
						string[] array3 = array2[1].Split('~');
						foreach (string text5 in array3)
						{
							string[] array4 = text5.Split('#');
							// The file numbers sensors from one more than analogsenzor.Text, so a
							// selected sensor "0" matches an entry numbered "1".
							if (array4[0] == "A" && array4[1] == (int.Parse(analogsenzor.Text) + 1).ToString())
							{
								text = array4[2];
								string[] array5 = array4[4].Split(',');
								array = array5;
								break;
							}
						}
					}
				}
				// Both lists are cleared so that repeated clicks do not add to the previous run's
				// rows.
				analoglist.Items.Clear();
				poz_analog.Items.Clear();
				// Starts from the full start value, but only that day's date part is used to build
				// paths and the loop test, so a start time later in the day still reads that whole
				// day's file.
				dateTime = dela_analogday.Value;
				// Walks one day at a time from the start day. The loop runs while that day's
				// midnight is not after panala_analogday.Value.
				while (DateTime.Parse(parinte.DateToStringMySQL(dateTime) + " 00:00:00") <= panala_analogday.Value)
				{
					// The path is date/<year>/<month>/<day>/txt_<vehicle>.txt, with month and day
					// not zero-padded, and the vehicle lower-cased with hyphens removed; for
					// example, vehicle "X-1" on the 2nd day of month 3 gives
					// date/<year>/3/2/txt_x1.txt.
					if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + dateTime.Year.ToString() + Path.DirectorySeparatorChar + dateTime.Month.ToString() + Path.DirectorySeparatorChar + dateTime.Day.ToString() + Path.DirectorySeparatorChar + "txt_" + analogcar.Text.Replace("-", "").ToLower() + ".txt"))
					{
						path = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + dateTime.Year.ToString() + Path.DirectorySeparatorChar + dateTime.Month.ToString() + Path.DirectorySeparatorChar + dateTime.Day.ToString() + Path.DirectorySeparatorChar + "txt_" + analogcar.Text.Replace("-", "").ToLower() + ".txt";
						streamReader = File.OpenText(path);
						for (string text6 = null; (text6 = streamReader.ReadLine()) != null;)
						{
							string[] array2 = text6.Split('\t');
							// Handles lines of the form "time<TAB>User<TAB>ADC[...]". Inside the
							// brackets, entries are separated by '~' and each one is
							// "sensor,value,secondsBack". Here the sensor is compared with
							// analogsenzor.Text as is, without the +1.
							if (array2.Length == 3 && array2[1] == "User" && array2[2].IndexOf("ADC[") == 0 && array2[2].IndexOf("]") > array2[2].IndexOf("ADC["))
							{
								string[] array6 = array2[2].Substring(4, array2[2].IndexOf("]") - 4).Split('~');
								foreach (string text7 in array6)
								{
									string[] array7 = text7.Split(',');
									if (array7.Length != 3 || !(array7[0] == analogsenzor.Text))
									{
										continue;
									}
									try
									{
										// The reading time is the line time minus secondsBack. For
										// example, a line at 10:00:30 with entry "0,512,20" gives
										// 10:00:10. A reading is kept only if that time lies
										// within both pickers, ends included.
										if (parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(dateTime) + " " + array2[0]).AddSeconds(0.0 - double.Parse(array7[2])) >= dela_analogday.Value && parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(dateTime) + " " + array2[0]).AddSeconds(0.0 - double.Parse(array7[2])) <= panala_analogday.Value)
										{
											// A new reading is added with its own time only when
											// that time is later than the last row's. Otherwise it
											// is stamped one second after the last row, so a last
											// row at 10:00:10 and a new reading at 10:00:05 give
											// 10:00:11. Each added time is thus strictly greater
											// than every earlier one.
											if (analoglist.Items.Count > 0)
											{
												if (parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(dateTime) + " " + array2[0]).AddSeconds(0.0 - double.Parse(array7[2])) > parinte.StringMySQLToDateTime(analoglist.Items[analoglist.Items.Count - 1].SubItems[0].Text))
												{
													analoglist.Items.Add(new ListViewItem(new string[3]
													{
														parinte.DateTimeToStringMySQL(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(dateTime) + " " + array2[0]).AddSeconds(0.0 - double.Parse(array7[2]))),
														array7[0],
														array7[1]
													}));
												}
												else
												{
													analoglist.Items.Add(new ListViewItem(new string[3]
													{
														parinte.DateTimeToStringMySQL(parinte.StringMySQLToDateTime(analoglist.Items[analoglist.Items.Count - 1].SubItems[0].Text).AddSeconds(1.0)),
														array7[0],
														array7[1]
													}));
												}
											}
											else
											{
												analoglist.Items.Add(new ListViewItem(new string[3]
												{
													parinte.DateTimeToStringMySQL(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(dateTime) + " " + array2[0]).AddSeconds(0.0 - double.Parse(array7[2]))),
													array7[0],
													array7[1]
												}));
											}
										}
									}
									catch (Exception ex)
									{
										// A parse or date error in one entry is shown in a message
										// box, and scanning goes on with the next entry.
										MessageBox.Show(ex.ToString());
									}
								}
							}
							else
							{
								// Any other line is used only if it is
								// "time<TAB>User<TAB>an(sensor,value)". Lines that are neither
								// form are skipped.
								if (array2.Length != 3 || !(array2[1] == "User") || array2[2].IndexOf("an(") != 0 || array2[2].IndexOf(")") <= array2[2].IndexOf("an("))
								{
									continue;
								}
								string[] array8 = array2[2].Substring(3, array2[2].IndexOf(")") - 3).Split(',');
								// In this form the sensor number is again one more than the
								// selection, and the reading has no time offset.
								if (array8.Length != 2 || int.Parse(array8[0]) != int.Parse(analogsenzor.Text) + 1)
								{
									continue;
								}
								try
								{
									if (parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(dateTime) + " " + array2[0]) >= dela_analogday.Value && parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(dateTime) + " " + array2[0]) <= panala_analogday.Value)
									{
										if (analoglist.Items.Count > 0)
										{
											if (parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(dateTime) + " " + array2[0]) > parinte.StringMySQLToDateTime(analoglist.Items[analoglist.Items.Count - 1].SubItems[0].Text))
											{
												// The first column is the day plus the raw line
												// time, so it is not reformatted through
												// DateTimeToStringMySQL as in the ADC branch.
												analoglist.Items.Add(new ListViewItem(new string[3]
												{
													parinte.DateToStringMySQL(dateTime) + " " + array2[0],
													array8[0],
													array8[1]
												}));
											}
											else
											{
												// The same one-second rule as in the ADC branch
												// keeps times strictly increasing.
												analoglist.Items.Add(new ListViewItem(new string[3]
												{
													parinte.DateTimeToStringMySQL(parinte.StringMySQLToDateTime(analoglist.Items[analoglist.Items.Count - 1].SubItems[0].Text).AddSeconds(1.0)),
													array8[0],
													array8[1]
												}));
											}
										}
										else
										{
											analoglist.Items.Add(new ListViewItem(new string[3]
											{
												parinte.DateToStringMySQL(dateTime) + " " + array2[0],
												array8[0],
												array8[1]
											}));
										}
									}
								}
								catch (Exception ex2)
								{
									MessageBox.Show(ex2.ToString());
								}
							}
						}
						streamReader.Close();
					}
					// The position file sits in the same day folder, named after the vehicle
					// without the "txt_" prefix. Each line needs at least six tab-separated
					// fields, and field 5 must contain '~' because its second part is later read
					// as the fix time.
					if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + dateTime.Year.ToString() + Path.DirectorySeparatorChar + dateTime.Month.ToString() + Path.DirectorySeparatorChar + dateTime.Day.ToString() + Path.DirectorySeparatorChar + analogcar.Text.Replace("-", "").ToLower() + ".txt"))
					{
						path = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + dateTime.Year.ToString() + Path.DirectorySeparatorChar + dateTime.Month.ToString() + Path.DirectorySeparatorChar + dateTime.Day.ToString() + Path.DirectorySeparatorChar + analogcar.Text.Replace("-", "").ToLower() + ".txt";
						streamReader = File.OpenText(path);
						for (string text8 = null; (text8 = streamReader.ReadLine()) != null;)
						{
							string[] array9 = text8.Split('\t');
							// poz_analog columns are the day, then fields 1 to 5. Columns 2, 3 and
							// 4 are later read as latitude, longitude and speed.
							poz_analog.Items.Add(new ListViewItem(new string[6]
							{
								parinte.DateToStringMySQL(dateTime),
								array9[1],
								array9[2],
								array9[3],
								array9[4],
								array9[5]
							}));
						}
						streamReader.Close();
					}
					// Moves to the next day. The loop test then checks that new day's midnight
					// against the end picker.
					dateTime = dateTime.AddDays(1.0);
				}
				// Sorts the readings on column 0 with ListViewItemComparer(0), before the
				// statistics and the smoothing work on neighbouring rows.
				analoglist.ListViewItemSorter = new ListViewItemComparer(0);
				analoglist.Sort();
				int num2 = 0;
				double num3 = 0.0;
				double num4 = 0.0;
				// The mean is rounded to one decimal, and the standard deviation divides by the
				// row count (population form) and is rounded to two decimals.
				for (int j = 0; j < analoglist.Items.Count; j++)
				{
					num3 += double.Parse(analoglist.Items[j].SubItems[2].Text);
				}
				num3 = Math.Round(num3 / (double)analoglist.Items.Count, 1);
				for (int j = 0; j < analoglist.Items.Count; j++)
				{
					num4 += Math.Pow(double.Parse(analoglist.Items[j].SubItems[2].Text) - num3, 2.0);
				}
				num4 /= (double)analoglist.Items.Count;
				num4 = Math.Round(Math.Pow(num4, 0.5), 2);
				// Values outside mean ± deviation are replaced by the mean rounded to a whole
				// number. For example, 10, 10, 10, 50 give a mean of 20 and a deviation of 17.32,
				// so 50 becomes 20 and each 10 stays.
				for (int j = 0; j < analoglist.Items.Count; j++)
				{
					if (double.Parse(analoglist.Items[j].SubItems[2].Text) < num3 - num4 || double.Parse(analoglist.Items[j].SubItems[2].Text) > num3 + num4)
					{
						analoglist.Items[j].SubItems[2].Text = Math.Round(num3).ToString();
					}
				}
				// Makes 15 passes over windows of three neighbouring rows. A middle value that is
				// a strict peak or dip becomes the rounded average of its neighbours; for example,
				// 10, 20, 12 turns 20 into 11. Changes are made in place, so later windows in the
				// same pass already see them. The first and last rows are never changed.
				while (num2 < 15)
				{
					for (int j = 3; j < analoglist.Items.Count; j++)
					{
						if (double.Parse(analoglist.Items[j - 3].SubItems[2].Text) < double.Parse(analoglist.Items[j - 2].SubItems[2].Text) && double.Parse(analoglist.Items[j - 2].SubItems[2].Text) > double.Parse(analoglist.Items[j - 1].SubItems[2].Text))
						{
							analoglist.Items[j - 2].SubItems[2].Text = Math.Round((double.Parse(analoglist.Items[j - 3].SubItems[2].Text) + double.Parse(analoglist.Items[j - 1].SubItems[2].Text)) / 2.0).ToString();
						}
						else if (double.Parse(analoglist.Items[j - 3].SubItems[2].Text) > double.Parse(analoglist.Items[j - 2].SubItems[2].Text) && double.Parse(analoglist.Items[j - 2].SubItems[2].Text) < double.Parse(analoglist.Items[j - 1].SubItems[2].Text))
						{
							analoglist.Items[j - 2].SubItems[2].Text = Math.Round((double.Parse(analoglist.Items[j - 3].SubItems[2].Text) + double.Parse(analoglist.Items[j - 1].SubItems[2].Text)) / 2.0).ToString();
						}
					}
					num2++;
				}
				analoglist.ListViewItemSorter = new ListViewItemComparer(0);
				analoglist.Sort();
				// num5/num6 and num7/num8 are the latitude and longitude of the previous and
				// current fix, and num10/num9 their speeds. text9/text10 are the matching fix
				// times, and num11 to num13 the values written for the current row.
				double num5 = 0.0;
				double num6 = 0.0;
				double num7 = 0.0;
				double num8 = 0.0;
				double num9 = 0.0;
				double num10 = 0.0;
				double num11 = 0.0;
				double num12 = 0.0;
				double num13 = 0.0;
				// Both fix times start equal and early, so the first reading falls outside the
				// bracket and triggers the position search.
				string text9 = "1980-01-01 01:00:00";
				string text10 = "1980-01-01 01:00:00";
				// text11 is the time written in each row, and it starts at the start day. It
				// changes only when a position row is taken.
				string text11 = parinte.DateToStringMySQL(dela_analogday.Value);
				// temp/grafan.html is overwritten on every run.
				StreamWriter streamWriter = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "grafan.html");
				try
				{
					streamWriter.Write("<html><head><title>" + setpagelang("Raport analog", index_limbaj) + " (" + analogcar.Text + ": " + parinte.DateTimeToStringMySQL(dela_analogday.Value) + " <-> " + parinte.DateTimeToStringMySQL(panala_analogday.Value) + ")</title>");
					streamWriter.Flush();
					// The Maps script tag is added, with parinte.cheie appended to its URL, only
					// when that value is non-empty.
					if (parinte.cheie.Length > 0)
					{
						streamWriter.Write("<script src=\"https://maps.googleapis.com/maps/api/js?key=" + parinte.cheie + "&callback=initMap\" type=\"text/javascript\"></script>");
						streamWriter.Flush();
					}
					streamWriter.Write("<script type=\"text/javascript\" src=\"https://www.google.com/jsapi\"></script>\r\n");
					streamWriter.Flush();
					streamWriter.Write("<script type=\"text/javascript\">\r\n");
					streamWriter.Flush();
					streamWriter.Write("google.load(\"visualization\", \"1\", {packages:[\"map\",\"corechart\"]});\r\n");
					streamWriter.Flush();
					streamWriter.Write("google.setOnLoadCallback(drawChart);\r\n");
					streamWriter.Flush();
					// The fifth column is labelled with the sensor label from masini_io.txt, which
					// is empty when the vehicle has no entry for the sensor.
					streamWriter.Write("function drawChart()\r\n{\r\n\tvar geoData = new google.visualization.DataTable();\r\n\tgeoData.addColumn('number','Lat');\r\n\tgeoData.addColumn('number','Lon');\r\n\tgeoData.addColumn('date','Moment');\r\n\tgeoData.addColumn('number','Viteza (m/s)');\r\n\tgeoData.addColumn('number','" + text + " (C)');\r\n\tgeoData.addRows([");
					streamWriter.Flush();
					// num14 is the poz_analog index where the next search resumes. Positions are
					// scanned only forward, which relies on poz_analog rows being in time order as
					// read from the files.
					int num14 = 0;
					for (int j = 0; j < analoglist.Items.Count; j++)
					{
						// Runs when the reading falls inside the current GPS bracket (text9 to
						// text10). Position and speed are interpolated linearly back from the
						// later fix. For example, a fix of 100 at 10:00:00, a fix of 110 at
						// 10:00:10 and a reading at 10:00:04 give 110 - 6/10*(110-100) = 104.
						if (parinte.StringMySQLToDateTime(text10) >= parinte.StringMySQLToDateTime(analoglist.Items[j].SubItems[0].Text) && parinte.StringMySQLToDateTime(analoglist.Items[j].SubItems[0].Text) >= parinte.StringMySQLToDateTime(text9))
						{
							// Interpolation runs only when the previous fix has positive latitude
							// and longitude; otherwise the current fix is used as it is.
							if (num5 > 0.0 && num6 > 0.0)
							{
								num11 = num7 - parinte.StringMySQLToDateTime(text10).Subtract(parinte.StringMySQLToDateTime(analoglist.Items[j].SubItems[0].Text)).TotalSeconds / parinte.StringMySQLToDateTime(text10).Subtract(parinte.StringMySQLToDateTime(text9)).TotalSeconds * (num7 - num5);
								num12 = num8 - parinte.StringMySQLToDateTime(text10).Subtract(parinte.StringMySQLToDateTime(analoglist.Items[j].SubItems[0].Text)).TotalSeconds / parinte.StringMySQLToDateTime(text10).Subtract(parinte.StringMySQLToDateTime(text9)).TotalSeconds * (num8 - num6);
								num13 = num9 - parinte.StringMySQLToDateTime(text10).Subtract(parinte.StringMySQLToDateTime(analoglist.Items[j].SubItems[0].Text)).TotalSeconds / parinte.StringMySQLToDateTime(text10).Subtract(parinte.StringMySQLToDateTime(text9)).TotalSeconds * (num9 - num10);
							}
							else
							{
								num11 = num7;
								num12 = num8;
								num13 = num9;
							}
						}
						else
						{
							// Walks forward from num14 to the first fix whose time is at or after
							// the reading. Each fix passed on the way becomes the current one, and
							// the one before it becomes the previous one.
							for (int k = num14; k < poz_analog.Items.Count; k++)
							{
								text2 = poz_analog.Items[k].SubItems[5].Text.Split('~')[1];
								if (parinte.StringMySQLToDateTime(text2) >= parinte.StringMySQLToDateTime(analoglist.Items[j].SubItems[0].Text))
								{
									num5 = num7;
									num6 = num8;
									text9 = text10;
									num10 = num9;
									// Once the later fix is found, the row is interpolated between
									// the previous fix (text9) and this one, by the same linear
									// rule as in the bracket case.
									if (num5 > 0.0 && num6 > 0.0)
									{
										num11 = parinte.ll_s(poz_analog.Items[k].SubItems[2].Text) - parinte.StringMySQLToDateTime(text2).Subtract(parinte.StringMySQLToDateTime(analoglist.Items[j].SubItems[0].Text)).TotalSeconds / parinte.StringMySQLToDateTime(text2).Subtract(parinte.StringMySQLToDateTime(text9)).TotalSeconds * (parinte.ll_s(poz_analog.Items[k].SubItems[2].Text) - num5);
										num12 = parinte.ll_s(poz_analog.Items[k].SubItems[3].Text) - parinte.StringMySQLToDateTime(text2).Subtract(parinte.StringMySQLToDateTime(analoglist.Items[j].SubItems[0].Text)).TotalSeconds / parinte.StringMySQLToDateTime(text2).Subtract(parinte.StringMySQLToDateTime(text9)).TotalSeconds * (parinte.ll_s(poz_analog.Items[k].SubItems[3].Text) - num6);
										num13 = double.Parse(poz_analog.Items[k].SubItems[4].Text) - parinte.StringMySQLToDateTime(text2).Subtract(parinte.StringMySQLToDateTime(analoglist.Items[j].SubItems[0].Text)).TotalSeconds / parinte.StringMySQLToDateTime(text2).Subtract(parinte.StringMySQLToDateTime(text9)).TotalSeconds * (double.Parse(poz_analog.Items[k].SubItems[4].Text) - num10);
										text11 = poz_analog.Items[k].SubItems[0].Text + " " + poz_analog.Items[k].SubItems[1].Text;
									}
									else
									{
										num11 = parinte.ll_s(poz_analog.Items[k].SubItems[2].Text);
										num12 = parinte.ll_s(poz_analog.Items[k].SubItems[3].Text);
										num13 = double.Parse(poz_analog.Items[k].SubItems[4].Text);
										text11 = poz_analog.Items[k].SubItems[0].Text + " " + poz_analog.Items[k].SubItems[1].Text;
									}
									// The found fix becomes the current one, and num14 remembers
									// it so the next reading starts its search there.
									num7 = parinte.ll_s(poz_analog.Items[k].SubItems[2].Text);
									num8 = parinte.ll_s(poz_analog.Items[k].SubItems[3].Text);
									num9 = double.Parse(poz_analog.Items[k].SubItems[4].Text);
									text10 = text2;
									num14 = k;
									break;
								}
								// A fix earlier than the reading still shifts the bracket. If no
								// later fix exists, the bracket ends holding the last fix.
								num5 = num7;
								num6 = num8;
								text9 = text10;
								num10 = num9;
								num7 = parinte.ll_s(poz_analog.Items[k].SubItems[2].Text);
								num8 = parinte.ll_s(poz_analog.Items[k].SubItems[3].Text);
								num9 = double.Parse(poz_analog.Items[k].SubItems[4].Text);
								text10 = text2;
								text11 = poz_analog.Items[k].SubItems[0].Text + " " + poz_analog.Items[k].SubItems[1].Text;
							}
							// A reading at or after the latest fix (for example when the fixes ran
							// out) takes that fix's values without interpolation.
							if (parinte.StringMySQLToDateTime(analoglist.Items[j].SubItems[0].Text) >= parinte.StringMySQLToDateTime(text10))
							{
								num11 = num7;
								num12 = num8;
								num13 = num9;
							}
						}
							// Applies the calibration from masini_io.txt when its first field is
							// "L": (raw - offset) / divisor, rounded to 1 decimal. For example,
							// 520 with "L,500,10" gives 2.0. Otherwise, also when the vehicle has no
							// definition for the sensor, num keeps its previous value.
							if (array != null && array[0] == "L")
							{
								num = Math.Round((double.Parse(analoglist.Items[j].SubItems[2].Text) - double.Parse(array[1])) / double.Parse(array[2]), 1);
							}
							DateTime dateTime2 = parinte.StringMySQLToDateTime(text11);
							// Latitude and longitude from ll_s are divided by 3600 and rounded to
							// 5 decimals. Speed is multiplied by 3.6, so 10 m/s becomes 36 km/h.
							// JavaScript Date months start at zero, hence Month - 1. The row time
							// is the position time in text11, not the reading time. Numbers are
							// written with a decimal point, whatever the culture, since a comma
							// would split them in the JavaScript row.
							streamWriter.Write("\r\n\t\t[" + Math.Round(num11 / 3600.0, 5).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Math.Round(num12 / 3600.0, 5).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",new Date(" + dateTime2.Year + ", " + (dateTime2.Month - 1) + ", " + dateTime2.Day + ", " + dateTime2.Hour + ", " + dateTime2.Minute + ", " + dateTime2.Second + ")," + Math.Round(num13 * 3.6).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + num.ToString(System.Globalization.CultureInfo.InvariantCulture) + "]");
							streamWriter.Flush();
							// Rows are separated by commas, with none after the last row, so the
							// JavaScript array literal stays valid.
							if (j < analoglist.Items.Count - 1)
							{
								streamWriter.Write(",");
								streamWriter.Flush();
							}
					}
					streamWriter.Write("\r\n\t\t]);\r\n\t\t");
					streamWriter.Flush();
					// Column 2 is formatted for display. Chart 1 plots speed (column 3) and chart
					// 2 the sensor value (column 4) against time, and the map uses columns 0 and
					// 1.
					streamWriter.Write("var formatter3 = new google.visualization.DateFormat({pattern: \"yyyy-MMM-dd, HH:mm:ss\"});\r\n\t\tformatter3.format(geoData, 2);\r\n\t\t");
					streamWriter.Flush();
					streamWriter.Write("var dataView1 = new google.visualization.DataView(geoData);\r\n\t\tdataView1.setColumns([2, 3]);\r\n\t\tvar chart1 = new google.visualization.LineChart(document.getElementById('containerID1'));\r\n\t\tvar options = {legend: 'none',title: 'Viteza(Km/h)',pointSize: 2, explorer: { actions: ['dragToZoom', 'rightClickToReset'], maxZoomIn: .01, keepInBounds: true, axis: 'horizontal'}};\r\n\t\tchart1.draw(dataView1, options);\r\n\t\t");
					streamWriter.Flush();
					streamWriter.Write("var dataView2 = new google.visualization.DataView(geoData);\r\n\t\tdataView2.setColumns([2, 4]);var chart2 = new google.visualization.LineChart(document.getElementById('containerID2'));\r\n\t\toptions = {legend: 'none',title: 'Temperatura(C)',colors:['red','#004411'],pointSize: 2, explorer: { actions: ['dragToZoom', 'rightClickToReset'], maxZoomIn: .01, keepInBounds: true, axis: 'horizontal'}};\r\n\t\tchart2.draw(dataView2, options);\r\n\t\t");
					streamWriter.Flush();
					streamWriter.Write("var geoView = new google.visualization.DataView(geoData);\r\n\t\tgeoView.setColumns([0, 1]);\r\n\t\tvar map = new google.visualization.Map(document.getElementById('map_div'));\r\n\t\tmap.draw(geoView, {showTip: true});\r\n\t\t");
					streamWriter.Flush();
					// The select listeners pass the selected row index from either chart to the
					// map and from the map to both charts. This works because all three views use
					// row indexes of the same geoData table.
					streamWriter.Write("google.visualization.events.addListener(chart1, 'select',\r\n\t\tfunction() {\r\n\t\tmap.setSelection(([{row:chart1.getSelection()[0].row,column:null}]) );\r\n\t\t}\r\n\t);\r\n\t\t");
					streamWriter.Flush();
					streamWriter.Write("google.visualization.events.addListener(chart2, 'select',\r\n\t\tfunction() {\r\n\t\tmap.setSelection(([{row:chart2.getSelection()[0].row,column:null}]) );\r\n\t\t}\r\n\t\t);\r\n\t\t");
					streamWriter.Flush();
					streamWriter.Write("google.visualization.events.addListener(map, 'select', \r\n\t\tfunction() {\r\n\t\tchart1.setSelection(([{row:map.getSelection()[0].row,column:null}]) );\r\n\t\tchart2.setSelection(([{row:map.getSelection()[0].row,column:null}]) );\r\n\t\t}\r\n\t\t);\r\n\t\t");
					streamWriter.Flush();
					streamWriter.Write("}\r\n</script>\r\n</head>\r\n<body>\r\n");
					streamWriter.Flush();
					// The page is a table whose rows give the map 60% of the height and each chart
					// 20%.
					streamWriter.Write("<table style=\"height: 100%;width: 100%;\" border=\"1\">\r\n<tr style=\"height: 60%;width: 100%;\"><td>\r\n<div id=\"map_div\" style=\"width: 100%; height: 100%;\"></div>\r\n</td></tr>\r\n");
					streamWriter.Flush();
					streamWriter.Write("<tr style=\"height: 20%;width: 100%;\"><td>\r\n<div id=\"containerID1\" style=\"width: 100%; height: 100%;\"></div>\r\n</td></tr>\r\n<tr style=\"height: 20%;width: 100%;\"><td>\r\n<div id=\"containerID2\" style=\"width: 100%; height: 100%;\"></div>\r\n</td></tr>\r\n</table>\r\n</body>\r\n</html>");
					streamWriter.Flush();
					streamWriter.Close();
				}
				finally
				{
					// The finally block disposes the writer even if writing throws. Close followed
					// by Dispose on a StreamWriter does no harm.
					if (streamWriter != null)
					{
						((IDisposable)streamWriter).Dispose();
					}
				}
				// Opens the page with the program the shell associates with .html files.
				System.Diagnostics.Process.Start(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "grafan.html");
				// Writes the cleaned readings to temp/<start day>_<sensor>_<vehicle>.txt, one
				// "time<TAB>sensor<TAB>value" line per row.
				streamWriter = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + parinte.DateToStringMySQL(dela_analogday.Value) + "_" + analogsenzor.Text + "_" + analogcar.Text + ".txt");
				try
				{
					for (int j = 0; j < analoglist.Items.Count; j++)
					{
						streamWriter.WriteLine(analoglist.Items[j].SubItems[0].Text + "\t" + analoglist.Items[j].SubItems[1].Text + "\t" + analoglist.Items[j].SubItems[2].Text);
						streamWriter.Flush();
					}
					streamWriter.Close();
				}
				finally
				{
					if (streamWriter != null)
					{
						((IDisposable)streamWriter).Dispose();
					}
				}
				desen desen2 = new desen();
				// Row 0 of datedesen holds seconds since the start picker and row 1 the value. The
				// value is read with int.Parse, so column 2 must hold whole numbers here.
				desen2.datedesen = new double[2, analoglist.Items.Count];
				// minmax[0,*] holds the x and y minima and minmax[1,*] the maxima. They start at
				// ±1000000, so the first reading replaces them when values lie within that range.
				desen2.minmax = new double[2, 2]
				{
					{
						1000000.0,
						1000000.0
					},
					{
						-1000000.0,
						-1000000.0
					}
				};
				for (int j = 0; j < analoglist.Items.Count; j++)
				{
					desen2.datedesen[0, j] = parinte.StringMySQLToDateTime(analoglist.Items[j].SubItems[0].Text).Subtract(dela_analogday.Value).TotalSeconds;
					desen2.datedesen[1, j] = int.Parse(analoglist.Items[j].SubItems[2].Text);
					desen2.minmax[0, 0] = Math.Min(desen2.minmax[0, 0], desen2.datedesen[0, j]);
					desen2.minmax[0, 1] = Math.Min(desen2.minmax[0, 1], desen2.datedesen[1, j]);
					desen2.minx = Math.Min(desen2.minx, desen2.datedesen[0, j]);
					desen2.miny = Math.Min(desen2.miny, desen2.datedesen[1, j]);
					desen2.minmax[1, 0] = Math.Max(desen2.minmax[1, 0], desen2.datedesen[0, j]);
					desen2.minmax[1, 1] = Math.Max(desen2.minmax[1, 1], desen2.datedesen[1, j]);
					desen2.maxx = Math.Max(desen2.maxx, desen2.datedesen[0, j]);
					desen2.maxy = Math.Max(desen2.maxy, desen2.datedesen[1, j]);
				}
				// The dialog gets analoglist itself as date_sursa and is shown modally, so this
				// handler does not return until the dialog closes.
				desen2.sursa = "analog";
				desen2.date_sursa = analoglist;
				desen2.ShowDialog();
			}
		}

    }
}
