/*
 * Builds four reports from this form's list views as HTML files in the temp folder under the
 * current directory: the trip synthesis, the analog readings, the visited clients and the sensor
 * activity. Each handler overwrites its own file, flushing after each write, and disposes the
 * writer in a finally block. Only then does it show the page, either in a Form_ie window with its
 * input controls hidden or through the shell. Time conversion, date formatting and the distance
 * calculation come from the parinte object, and page titles pass through setpagelang with the
 * form's language index. Column positions are fixed, so every handler depends on the sub-item
 * order the lists were filled with.
 */
namespace SELNODEX
{
	using System;
	using System.Windows.Forms;
	using System.IO;
	using System.Net.Sockets;
	using Joaqs.UI;
	using System.Timers;
	
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shows the selected synthesis row in a message box: column 0 is the car, column 1 the day
		/// and columns 2 to 8 the seven totals, with the same units as the HTML report. Only the
		/// first selected item is used, and with nothing selected the double-click does nothing.
		/// </summary>
		private void lista_sinteze_DoubleClick(object sender, System.EventArgs e)
		{
			if (this.lista_sinteze.SelectedIndices.Count > 0)
			{
				string masSel = "Deplasare totala: " + this.lista_sinteze.SelectedItems[0].SubItems[2].Text + "\r\n";
				masSel += "Stationare totala: " + this.lista_sinteze.SelectedItems[0].SubItems[3].Text + "\r\n";
				masSel += "Indisponibil total: " + this.lista_sinteze.SelectedItems[0].SubItems[4].Text +"\r\n";
				masSel += "Distanta totala parcursa: " + this.lista_sinteze.SelectedItems[0].SubItems[5].Text + " metri\r\n";
				masSel += "Viteza medie: " + this.lista_sinteze.SelectedItems[0].SubItems[6].Text + " Km/h\r\n";
				masSel += "Viteza maxima: " + this.lista_sinteze.SelectedItems[0].SubItems[7].Text + " Km/h\r\n";
				masSel += "Consum estimat: " + this.lista_sinteze.SelectedItems[0].SubItems[8].Text + " litri";

				MessageBox.Show("Masina " + this.lista_sinteze.SelectedItems[0].SubItems[0].Text + 
					" in ziua de " +  this.lista_sinteze.SelectedItems[0].SubItems[1].Text + ":\r\n\r\n" + 
					masSel);
			}
		}

		/// <summary>
		/// Writes three sections to ar_sinteza.html and then opens it in a Form_ie window: one
		/// small table per synthesis row, one table listing every row, and one total row per car
		/// checked in masini_sinteze.
		/// </summary>
		private void xpButton53_Click(object sender, System.EventArgs e)
		{
			// File.CreateText replaces any earlier report but needs the temp folder to exist
			// already.
			StreamWriter nu = File.CreateText(Directory.GetCurrentDirectory()
				+ Path.DirectorySeparatorChar + "temp"
				+ Path.DirectorySeparatorChar + "ar_sinteza.html");

			try
			{
				nu.Write("<html>\r\n<head>\r\n<title>" + setpagelang("Sinteza", this.index_limbaj) + "</title>\r\n</head>\r\n<body bgcolor='#D9D9D9' text='#656565'>");
				nu.Flush();
				for (int si = 0; si < this.lista_sinteze.Items.Count; si++)
				{
					nu.Write("<b><font color='red' size='4'>" + this.lista_sinteze.Items[si].SubItems[0].Text + "</font>/<font color='blue' size='4'>" + this.lista_sinteze.Items[si].SubItems[1].Text + "</font></b><br><table border='1'><th>Parametru</th><th>Valoare</th><th>Unitate de masura</th></tr>");
					nu.Flush();
					nu.Write("<tr><td>Deplasare totala</td><td align='right'>"
						+ this.lista_sinteze.Items[si].SubItems[2].Text + "</td><td>hms</td><tr>");
					nu.Flush();
					nu.Write("<tr><td>Stationare totala</td><td align='right'>"
						+ this.lista_sinteze.Items[si].SubItems[3].Text
						+ "</td><td>hms</td><tr>");
					nu.Flush();
					nu.Write("<tr><td>Indisponibil total</td><td align='right'>"
						+ this.lista_sinteze.Items[si].SubItems[4].Text + "</td><td>hms</td><tr>");
					nu.Flush();
					nu.Write("<tr><td>Distanta totala parcursa</td><td align='right'>" + this.lista_sinteze.Items[si].SubItems[5].Text + "</td><td>metri</td><tr>");
					nu.Flush();
					nu.Write("<tr><td>Viteza medie</td><td align='right'>" + this.lista_sinteze.Items[si].SubItems[6].Text + "</td><td>Km/h</td><tr>");
					nu.Flush();
					nu.Write("<tr><td>Viteza maxima</td><td align='right'>" + this.lista_sinteze.Items[si].SubItems[7].Text + "</td><td>Km/h</td><tr>");
					nu.Flush();
					nu.Write("<tr><td>Consum estimat</td><td align='right'>" + this.lista_sinteze.Items[si].SubItems[8].Text + "</td><td>litri</td><tr>");
					nu.Flush();
					nu.Write("</table><br><br>");
					nu.Flush();
				}

				nu.Write("<b><font color='red' size='4'>SINTEZA MASINI/ZILE</font></b><br><table border='1'><th>Masina</th><th>Zi</th><th>Deplasare totala<br>(hms)</th><th>Stationare totala<br>(hms)</th><th>Indisponibil total<br>(hms)</th><th>Distanta totala parcursa<br>(metri)</th><th>Viteza medie<br>(km/h)</th><th>Viteza maxima<br>(km/h)</th><th>Consum estimat<br>(litri)</th></tr>");
				nu.Flush();
					
				for(int i = 0; i < this.lista_sinteze.Items.Count; i++)
				{
					nu.Write("<tr>");
					nu.Flush();
					nu.Write("<td>" + this.lista_sinteze.Items[i].SubItems[0].Text + "</td>");
					nu.Flush();
					nu.Write("<td align='right'>" + this.lista_sinteze.Items[i].SubItems[1].Text + "</td>");
					nu.Flush();
					for(int j = 2; j < 9; j++)
					{
						nu.Write("<td align='right'>" + this.lista_sinteze.Items[i].SubItems[j].Text + "</td>");
						nu.Flush();
					}

					nu.Write("</tr>");
					nu.Flush();
				}
				nu.Write("</table><br><br>");
				nu.Flush();

				nu.Write("<b><font color='red' size='4'>SINTEZA MASINI</font></b><br><table border='1'><th>Masina</th><th>Deplasare totala<br>(hms)</th><th>Stationare totala<br>(hms)</th><th>Indisponibil total<br>(hms)</th><th>Distanta totala parcursa<br>(metri)</th><th>Viteza medie<br>(km/h)</th><th>Viteza maxima<br>(km/h)</th><th>Consum estimat<br>(litri)</th></tr>");
				nu.Flush();
				double deplt = 0, stat = 0, indis = 0, dist = 0, vmed = 0, vmax = 0, consum = 0;
				// Totals are rebuilt for each checked car by scanning every synthesis row whose
				// column 0 equals the car name. Rows with "-" in column 2 are left out, so days
				// without data add nothing and never reach double.Parse.
				for(int i = 0; i < this.masini_sinteze.CheckedItems.Count; i++)
				{
					// Reset per car so one car's totals do not carry into the next.
					deplt = stat = indis = dist = vmed = vmax = consum = 0;
					for(int j = 0; j < this.lista_sinteze.Items.Count; j++)
					{
						if(this.masini_sinteze.CheckedItems[i].SubItems[0].Text ==
							this.lista_sinteze.Items[j].SubItems[0].Text
							&& this.lista_sinteze.Items[j].SubItems[2].Text != "-")
						{
							// The three durations are summed as seconds, and the int cast when
							// writing drops any fraction before SecondsToHMS formats them.
							deplt += this.parinte.HMSToSeconds(this.lista_sinteze.Items[j].SubItems[2].Text);
							stat += this.parinte.HMSToSeconds(this.lista_sinteze.Items[j].SubItems[3].Text);
							indis += this.parinte.HMSToSeconds(this.lista_sinteze.Items[j].SubItems[4].Text);
							// double.Parse uses the current culture, so the list text must use its
							// decimal separator or the parse throws.
							dist += double.Parse(this.lista_sinteze.Items[j].SubItems[5].Text);
							// The maximum speed is the largest daily maximum, not a sum; the daily
							// averages in column 6 are never read.
							vmax = Math.Max(vmax, double.Parse(this.lista_sinteze.Items[j].SubItems[7].Text));
							consum += double.Parse(this.lista_sinteze.Items[j].SubItems[8].Text);
						}
					}

					// Average speed is recomputed from the totals as metres per second times 3.6,
					// so 36000 metres over 3600 seconds of driving gives 36.0 km/h. With no
					// driving time it stays 0 instead of dividing by zero.
					if(deplt > 0)
					{
						vmed = Math.Round(dist * 3.6 / deplt, 1);
					}
					
					nu.Write("<tr>");
					nu.Flush();
					nu.Write("<td>" + this.masini_sinteze.CheckedItems[i].SubItems[0].Text + "</td><td align='right'>"
						+ this.parinte.SecondsToHMS((int)deplt)
						+ "</td><td align='right'>" + this.parinte.SecondsToHMS((int)stat) + "</td><td align='right'>"
						+ this.parinte.SecondsToHMS((int)indis) + "</td><td align='right'>" + dist.ToString()
						+ "</td><td align='right'>" + vmed.ToString()
						+ "</td><td align='right'>" + vmax.ToString() + "</td><td align='right'>"
						+ consum.ToString() + "</td>");
					nu.Flush();
					nu.Write("</tr>");
					nu.Flush();
				}
				nu.Write("</table><br><br>");
				nu.Flush();

				nu.Close();
			}
			finally
			{
				if(nu != null)
					((IDisposable)nu).Dispose();
			}

			// Form_ie gets the report path; its input boxes and buttons are hidden so it only
			// displays the page.
			Form_ie browser = new Form_ie(
				this.parinte,
				Directory.GetCurrentDirectory()
				+ Path.DirectorySeparatorChar + "temp"
				+ Path.DirectorySeparatorChar + "ar_sinteza.html");
			browser.inputTextBox1.Visible = false;
			browser.inputTextBox2.Visible = false;
			browser.nms.Visible = false;
			browser.button1.Visible = false;
			browser.xpButton1.Visible = false;
			browser.Show();
		}

		/// <summary>
		/// Prints analoglist to printan.html and opens it with the shell. Readings are converted
		/// with the parameters of the matching sensor found in masini_io.txt. An empty list only
		/// shows a message.
		/// </summary>
		private void xpButton54_Click(object sender, System.EventArgs e)
		{
			if(this.analoglist.Items.Count == 0)
			{
				MessageBox.Show("Nu aveti nici o valoare de printat");
				return;
			}

			string nume_camp = "";
			string[] param = null;
			double val;
			// Each line of masini_io.txt is a car name and a sensor list separated by a tab;
			// sensors are separated by '~' and a sensor's fields by '#'.
			StreamReader fisier = File.OpenText(
				Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini_io.txt");
			String linie;
			// Reading stops at the first line after a sensor name was found. If no line matches,
			// nume_camp stays empty and param stays null.
			while((linie = fisier.ReadLine()) != null && nume_camp == "")
			{
				String[] coloaneFisier = linie.Split('\t');

				if (coloaneFisier.Length == 2 && coloaneFisier[0] == this.analogcar.Text)
				{
					String sensoare = coloaneFisier[1];
					String[] senzori = sensoare.Split('~');
					for (int senzor = 0; senzor < senzori.Length; senzor++)
					{
						String[] campuriSenzor = senzori[senzor].Split('#');
						// A sensor matches when field 0 is "A" and field 1 equals column 1 of the
						// first list row, so the whole report is converted with that one sensor's
						// settings. Field 2 becomes the column title and field 4 holds the
						// comma-separated parameters.
						if(campuriSenzor[0] == "A" && campuriSenzor[1] == this.analoglist.Items[0].SubItems[1].Text)
						{
							nume_camp = campuriSenzor[2];
							param = campuriSenzor[4].Split(',');
							break;
						}
					}
				}
			}
			StreamWriter nu = File.CreateText(Directory.GetCurrentDirectory()
				+ Path.DirectorySeparatorChar + "temp"
				+ Path.DirectorySeparatorChar + "printan.html");

			try
			{
				nu.Write("<html>\r\n<head>\r\n<title>" + setpagelang("Raport analog", this.index_limbaj)
					+ " (" + this.analogcar.Text + ": " + this.parinte.DateTimeToStringMySQL(
					this.dela_analogday.Value)
					+ " <-> " + this.parinte.DateTimeToStringMySQL(this.panala_analogday.Value) + ")</title>");
				nu.Flush();
				nu.Write("</head>\r\n<body>\r\n");
				nu.Flush();
				nu.Write("<center>" + setpagelang("Raport analog", this.index_limbaj) + "<br><b>"
					+ this.analogcar.Text + "</b>: "
					+ this.parinte.DateTimeToStringMySQL(this.dela_analogday.Value)
					+ " <-> " + this.parinte.DateTimeToStringMySQL(this.panala_analogday.Value)
					+ "<br><br><table border=\"1\">\r\n<tr><td align='center'>Moment</td><td align='center'>" + nume_camp + "<br>(&#176;C)</td></tr>\r\n");
				nu.Flush();
				for (int i = 0; i < this.analoglist.Items.Count; i++)
				{
					val = double.Parse(this.analoglist.Items[i].SubItems[2].Text);
					// When param is null, because no matching analog sensor was found, the raw
					// value is printed.
					if (param != null && param[0] == "L")
					{
						// With type "L" the reading is offset by param[1], divided by param[2] and
						// rounded to one decimal. For example, a raw 600 with parameters 100 and
						// 10 gives 50.
						val = Math.Round((double.Parse(this.analoglist.Items[i].SubItems[2].Text) - double.Parse(param[1])) / double.Parse(param[2]), 1);
					}
					nu.Write("<tr>\r\n<td>\r\n" + this.analoglist.Items[i].SubItems[0].Text + "\r\n</td><td align='right'>\r\n"
						+ val.ToString() + "\r\n</td>\r\n</tr>");
					nu.Flush();
				}

				nu.Write("\r\n</table>\r\n</body>\r\n</html>");
				nu.Flush();
				nu.Close();
			}
			finally
			{
				if(nu != null)
					((IDisposable)nu).Dispose();
			}

			System.Diagnostics.Process.Start(Directory.GetCurrentDirectory()
				+ Path.DirectorySeparatorChar + "temp"
				+ Path.DirectorySeparatorChar + "printan.html");
		}

		/// <summary>
		/// Fills in distances in the points list, then writes the visited clients to
		/// printclienti.html and opens it with the shell. The report includes the distance driven
		/// between consecutive clients of the same car. An empty list only shows a message.
		/// </summary>
		private void xpButton55_Click(object sender, System.EventArgs e)
		{
			if(this.points_list.Items.Count > 0)
			{
				double[] calc = null;

				// Starts at 1 so each row is paired with the one before it. For consecutive rows
				// of the same car, supra_activitate gets the car, the previous row's column 2 and
				// this row's column 1, and element 3 of its result is stored in this row's column
				// 6. A row following a different car keeps whatever column 6 already held.
				for(int i = 1;i < this.points_list.Items.Count;i++)
				{
					if(this.points_list.Items[i-1].SubItems[0].Text==this.points_list.Items[i].SubItems[0].Text)
					{
						calc = this.parinte.supra_activitate(
							this.points_list.Items[i-1].SubItems[0].Text,
							this.points_list.Items[i-1].SubItems[2].Text,
							this.points_list.Items[i].SubItems[1].Text);
						this.points_list.Items[i].SubItems[6].Text
							= calc[3].ToString();
					}
				}

				StreamWriter nu = File.CreateText(Directory.GetCurrentDirectory()
					+ Path.DirectorySeparatorChar + "temp"
					+ Path.DirectorySeparatorChar + "printclienti.html");

				try
				{
					nu.Write("<html>\r\n<head>\r\n<title>" + setpagelang("Clienti vizitati", this.index_limbaj)
						+" (" + this.parinte.DateTimeToStringMySQL(this.points_from.Value)
						+ " <-> " + this.parinte.DateTimeToStringMySQL(this.points_to.Value) + ")</title>");
					nu.Flush();
					nu.Write("</head>\r\n<body>\r\n");
					nu.Flush();
					nu.Write("<center>" + setpagelang("Clienti vizitati", this.index_limbaj)
						+ "<br>"
						+this.parinte.DateTimeToStringMySQL(this.points_from.Value)
						+" <-> " + this.parinte.DateTimeToStringMySQL(this.points_to.Value)
						+ "<br><br><table border=\"1\">\r\n<tr><td align='center'>Client</td><td align='center'>Adresa</td><td align='center'>Masina</td><td align='center'>De la</td><td align='center'>Pana la</td><td align='center'>Stationare</td></tr>\r\n");
					nu.Flush();

					// Holds the last client row written: its index, car, from, to, stay, client
					// text and address. An empty element 5 means no client has been written yet.
					string[] lastclient = new string[]{"","","","","","",""};
					double lungime;
					int k;
					for(int i = 0; i < this.points_list.Items.Count; i++)
					{
						// Only rows whose column 9 starts with "Client:" appear in the table;
						// other rows only contribute their distance.
						if(this.points_list.Items[i].SubItems[9].Text.IndexOf("Client:") == 0)
						{
							// A distance line goes between two client rows only when both belong
							// to the same car, and the check on element 5 skips it for the first
							// client.
							if(lastclient[5].Length > 0 && this.points_list.Items[i].SubItems[0].Text == lastclient[1])
							{
								lungime = 0;
								// Sums column 6 from the row after the previous client through the
								// current row, then turns metres into km. For example, 1500 and
								// 2250 give 3.75 Km.
								k = int.Parse(lastclient[0]) + 1;
								while(!(k > i))
								{
									lungime += double.Parse(this.points_list.Items[k].SubItems[6].Text);
									k++;
								}
								nu.WriteLine("<tr><td colspan='6' align='center'>Deplasare: " + Math.Round((lungime/1000), 3).ToString() + " Km</td></tr>");
								nu.Flush();
							}
							lastclient = new string[]{
														 i.ToString(), //0
														 this.points_list.Items[i].SubItems[0].Text, //1
														 this.points_list.Items[i].SubItems[1].Text, //2
														 this.points_list.Items[i].SubItems[2].Text, //3
														 this.points_list.Items[i].SubItems[7].Text, //4
														 this.points_list.Items[i].SubItems[9].Text, //5
														 this.points_list.Items[i].SubItems[10].Text
													 };
															
							// The "Client: " prefix is stripped for display, and column 7 must
							// hold whole seconds for int.Parse before SecondsToHMS formats the
							// stay.
							nu.WriteLine("<tr><td>" + this.points_list.Items[i].SubItems[9].Text.Replace("Client: ", "")
								+ "</td><td>" + this.points_list.Items[i].SubItems[10].Text 
								+ "</td><td>" + this.points_list.Items[i].SubItems[0].Text + "</td><td>" + this.points_list.Items[i].SubItems[1].Text
								+ "</td><td>" + this.points_list.Items[i].SubItems[2].Text + "</td><td>"
								+ this.parinte.SecondsToHMS(int.Parse(this.points_list.Items[i].SubItems[7].Text)) + "</td></tr>");
							nu.Flush();
						}
					}
					nu.Write("\r\n</table>\r\n</body>\r\n</html>");
					nu.Flush();
					nu.Close();
					nu.Close();
				}
				finally
				{
					if(nu != null)
						((IDisposable)nu).Dispose();
				}

				System.Diagnostics.Process.Start(Directory.GetCurrentDirectory()
					+ Path.DirectorySeparatorChar + "temp"
					+ Path.DirectorySeparatorChar + "printclienti.html");
			}
			else
			{
				MessageBox.Show("Nu aveti facuta o foaie de parcurs!");
			}
		}

		/// <summary>
		/// Writes the sensor activity report to PATRU.html and shows it in a Form_ie window. Each
		/// group of column 0 gets its own table, with one row per day giving the first and last
		/// event and the time between them. An empty list does nothing.
		/// </summary>
		private void xpButton56_Click(object sender, System.EventArgs e)
		{
			if(this.listView2_s.Items.Count>0)
			{
				string is_list="";
				double wtime=0;
				StreamWriter nu = File.CreateText(Directory.GetCurrentDirectory()
					+ Path.DirectorySeparatorChar + "temp"
					+ Path.DirectorySeparatorChar + "PATRU.html");
				try
				{

					nu.Write("<html><head><title>" + setpagelang("Raport activitate conform senzori", this.index_limbaj)
						+ "</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>" + setpagelang("Raport senzori", this.index_limbaj) + "</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>"
						+this.parinte.DateToStringMySQL(this.from_s.Value)
						+ " <--> " + this.parinte.DateToStringMySQL(this.to_s.Value) + "<br>"
						+ this.parinte.TimeToStringMySQL(this.h1_s.Value) + "<--->" + this.parinte.TimeToStringMySQL(this.h2_s.Value)
						+ "</font></center><br><br>");
					nu.Flush();
					for(int i=0;i<this.listView2_s.Items.Count;i++)
					{
						// Grouping only follows consecutive rows: when column 0 changes, the
						// previous table is closed with its TOTAL and a new one starts with wtime
						// reset. A key that reappears later therefore starts a second table.
						if(this.listView2_s.Items[i].SubItems[0].Text != is_list)
						{
							if(is_list.Length>0)
							{
								nu.Write("<tr><td>TOTAL</td><td colspan='8'>=</td><td>"+this.parinte.SecondsToTime((int)wtime)+"</td></tr></table><br><br>");
								nu.Flush();
							}
							nu.Write("<B>" + this.listView2_s.Items[i].SubItems[0].Text + "</B><br><table border='1' cellspacing='1' cellpadding='0'><tr><th rowspan='2'>Zile</th><th colspan='4'>Primul eveniment</th><th colspan='4'>Ultimul eveniment</th><th rowspan='2'>Durata</th></tr><tr><th>" + setpagelang("Moment", this.index_limbaj) + "</th><th>" + setpagelang("Senzor", this.index_limbaj) + "</th><th>" + setpagelang("Eveniment", this.index_limbaj) + "</th><th>" + setpagelang("Pozitie", this.index_limbaj) + "</th><th>" + setpagelang("Moment", this.index_limbaj) + "</th><th>" + setpagelang("Senzor", this.index_limbaj) + "</th><th>" + setpagelang("Eveniment", this.index_limbaj) + "</th><th>" + setpagelang("Pozitie", this.index_limbaj) + "</th></tr>");
							nu.Flush();
							is_list=this.listView2_s.Items[i].SubItems[0].Text;
							wtime=0;
						}
						if(this.listView2_s.Items[i].SubItems[2].Text.Length>0)
						{
							// Column 2 holds newline-separated event lines. Element 0 and the last
							// element are skipped, so at least three elements are needed: element
							// 1 is the first event and the second to last is the last event.
							string[] tmpa=this.listView2_s.Items[i].SubItems[2].Text.Split('\n');
							if(tmpa.Length>2)
							{
								// Events are tab-separated and need at least seven fields, written
								// in the header's order: 1 the moment, 0 the sensor, 2 the event
								// and 3 to 6 the position lines. A day failing these checks writes
								// no row and adds nothing to the total.
								string[] ti=tmpa[1].Split('\t');
								string[] te=tmpa[(tmpa.Length-2)].Split('\t');
								if(ti.Length>6 && te.Length>6)
								{
									nu.Write("<tr><td>"+this.listView2_s.Items[i].SubItems[1].Text+"</td>");
									nu.Flush();
									nu.Write("<td>"+ti[1]
										+"</td><td>"+ti[0]
										+"</td><td>"+ti[2]
										+"</td><td>"+ti[3]
										+"<br>"+ti[4]
										+"<br>"+ti[5]
										+"<br>"+ti[6]
										+"</td>");
									nu.Flush();
									nu.Write("<td>"+te[1]
										+"</td><td>"+te[0]
										+"</td><td>"+te[2]
										+"</td><td>"+te[3]
										+"<br>"+te[4]
										+"<br>"+te[5]
										+"<br>"+te[6]
										+"</td>");
									nu.Flush();
									// The duration is the difference of the two moments in
									// seconds. For example, 30000 and 64230 give
									// SecondsToTime(34230), and the same difference is added to
									// the group's wtime.
									nu.Write("<td>"+this.parinte.SecondsToTime(this.parinte.TimeToSeconds(te[1])-this.parinte.TimeToSeconds(ti[1]))+"</td></tr>");
									nu.Flush();
									wtime+=(this.parinte.TimeToSeconds(te[1])-this.parinte.TimeToSeconds(ti[1]));
								}
							}
						}
					}
					// The last group is closed after the loop, since no change of column 0 follows
					// it.
					nu.Write("<tr><td>TOTAL</td><td colspan='8'>=</td><td>"+this.parinte.SecondsToTime((int)wtime)+"</td></tr></table>");
					nu.Flush();

				}
				finally
				{
					if(nu != null)
						((IDisposable)nu).Dispose();
				}

				Form_ie browser = new Form_ie(
					this.parinte,
					Directory.GetCurrentDirectory()
					+ Path.DirectorySeparatorChar + "temp"
					+ Path.DirectorySeparatorChar + "PATRU.html");
				browser.button1.Visible = false;
				browser.xpButton1.Visible = false;
				browser.inputTextBox1.Visible = false;
				browser.inputTextBox2.Visible = false;
				browser.nms.Visible = false;
				browser.Show();

			}
		}
	}
}
