/*
 * Builds a day-by-day activity report for a chosen date range and keeps a list of actions saved to
 * a file. For each day from from_disp to to_disp, the text file cached under disper/rapdisp is
 * reused, or the day's data is fetched through parinte.getPage and saved via the container rich
 * text box. listView5 records OK or ER for each day. The report pass reads only the OK days' files
 * and turns well-formed lines into HTML rows in temp/rapdisp1.html, which opens in a help window.
 * The two action handlers treat lista_actiuni as the source and rewrite actiuni.txt from it after
 * every add or remove.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Web;
using AxSHDocVw;
using AxShockwaveFlashObjects;
using Joaqs.UI;

namespace SELNODEX
{
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
		/// <summary>
		/// Works in two phases: first listView5 gets one row per day with the date text and OK or
		/// ER, then the HTML is built only from the files of OK rows. Clearing listView5 first
		/// keeps days from an earlier run out of this report.
		/// </summary>
		void button2_Click(object sender, System.EventArgs e)
		{
			listView5.Items.Clear();
			// Today at midnight; the end date must be strictly earlier. With today the 10th, an
			// end date of the 9th at 15:00 passes, while any time on the 10th goes to the else
			// branch.
			DateTime dt = DateTime.Parse(DateTime.Today.Year.ToString()+"-"+DateTime.Today.Month.ToString()+"-"+DateTime.Today.Day.ToString()+" 00:00:00");
			if(to_disp.Value<dt)
			{
				// The start date is cut to midnight, and dt2 then serves as the day cursor, moved
				// forward one day per pass.
				DateTime dt2 = DateTime.Parse(from_disp.Value.Year.ToString()+"-"+from_disp.Value.Month.ToString()+"-"+from_disp.Value.Day.ToString()+" 00:00:00");
				// Both sides are compared at midnight, so both ends are included: the 1st through
				// the 3rd gives three passes. A start later than the end gives no passes and a
				// report with only its header.
				while(DateTime.Parse(parinte.DateToStringMySQL(dt2)+" 00:00:00")<=DateTime.Parse(to_disp.Value.Year.ToString()+"-"+to_disp.Value.Month.ToString()+"-"+to_disp.Value.Day.ToString()+" 00:00:00"))
				{
					try
					{
						// A day whose file already exists is never fetched again; the file being
						// present is enough to mark it OK.
						if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"disper"+Path.DirectorySeparatorChar+"rapdisp"+Path.DirectorySeparatorChar+parinte.DateToStringMySQL(dt2)+".txt"))
							listView5.Items.Add(new ListViewItem(new String[]{parinte.DateToStringMySQL(dt2),"OK"}));
						else
						{
							try
							{
								// Swapping <br> for CRLF puts each returned entry on its own line,
								// which the line-by-line parser below depends on.
								container.Text=parinte.getPage("http://"+parinte.server+"/gps/firme/actdisp.php","user="+parinte.user+"&pass="+parinte.pass+"&idd="+disper[1]+"&datt="+parinte.DateToStringMySQL(dt2)).Replace("<br>","\r\n");
								// Saving as plain text creates the cache file that the existence
								// check finds on later runs; if the disper/rapdisp folder is
								// absent this throws and the day becomes ER.
								container.SaveFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"disper"+Path.DirectorySeparatorChar+"rapdisp"+Path.DirectorySeparatorChar+parinte.DateToStringMySQL(dt2)+".txt",RichTextBoxStreamType.PlainText);
								listView5.Items.Add(new ListViewItem(new String[]{parinte.DateToStringMySQL(dt2),"OK"}));
							}
							catch
							{
								// A failed fetch or save marks the day ER. ER days add no rows to
								// the report, and when no file was written a later run tries the
								// fetch again.
								listView5.Items.Add(new ListViewItem(new String[]{parinte.DateToStringMySQL(dt2),"ER"}));
							}
						}
					}
					catch
					{
						// Catches failures of the existence check or of adding the OK row, so one
						// bad day does not stop the loop.
						listView5.Items.Add(new ListViewItem(new String[]{parinte.DateToStringMySQL(dt2),"ER"}));
					}
					dt2=dt2.AddDays(1);
				}
				// The report file is recreated on every run, so earlier content is lost.
				using(StreamWriter s=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"rapdisp1.html"))
				{
					// The header shows the picker values as chosen and label34's text
					// HTML-encoded, and declares charset iso-8859-2.
					s.Write("<html><head><title>"+setpagelang("Raport activitate dispecerat",index_limbaj)+"</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>"+setpagelang("Raport activitate dispecerat",index_limbaj)+"</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>"+parinte.DateToStringMySQL(from_disp.Value)+" <--> "+parinte.DateToStringMySQL(to_disp.Value)+"<br>"+setpagelang("Dispecerat",index_limbaj)+": "+HttpUtility.HtmlEncode(label34.Text)+"</font></center><br><br><table border='1'><tr><th>"+setpagelang("Moment",index_limbaj)+"</th><th>"+setpagelang("Obiect",index_limbaj)+"</th><th>"+setpagelang("Eveniment",index_limbaj)+"</th></tr>");
					s.Flush();
					for(int i=0;i<listView5.Items.Count;i++)
					{
						if(listView5.Items[i].SubItems[1].Text=="OK")
						{
							// The path is rebuilt from the date text in column 0, the same string
							// used as the file name when saving.
							StreamReader a=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"disper"+Path.DirectorySeparatorChar+"rapdisp"+Path.DirectorySeparatorChar+listView5.Items[i].SubItems[0].Text+".txt");
							string line;
							while((line=a.ReadLine())!=null)
							{
								// A usable line has four tab-separated fields: field 1 is shown as
								// the time, and field 3 is an &-separated parameter list. Lines of
								// any other shape are skipped silently.
								string[] arr = line.Split('\t');
								if (arr.Length == 4)
								{
									string[] param = arr[3].Split('&');
									// Index 3 holds the event type, 4 the object, 6 the details.
									// For example "a&b&c&tip=4&nume=X&f&altedetalii=Y" gives a row
									// with the time, X, and the allocation text plus ": Y".
									if (param.Length == 7 || param.Length == 8)
									{
										// Encoding runs before the prefixes are stripped; the
										// prefixes contain no characters that encoding changes, so
										// the later Replace calls still match.
										arr[1] = HttpUtility.HtmlEncode(arr[1]);
										param[4] = HttpUtility.HtmlEncode(param[4]);
										param[6] = HttpUtility.HtmlEncode(param[6]);
										// Each event code comes in two spellings, tip=N and
										// tip_cerere=N, and both give the same row; codes outside
										// 1 to 13 write nothing. Types 4, 5 and 7 append the
										// details field.
										switch (param[3])
										{
											case "tip=1":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Alarma vizualizata la deschiderea programului",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip_cerere=1":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Alarma vizualizata la deschiderea programului",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip=2":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Sosire alarma",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip_cerere=2":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Sosire alarma",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip=3":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Apasat buton vizualizare detalii",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip_cerere=3":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Apasat buton vizualizare detalii",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip=4":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Alocare alarma la",index_limbaj)+": "+param[6].Replace("altedetalii=","")+"</td></tr>");
												s.Flush();
												break;
											case "tip_cerere=4":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Alocare alarma la",index_limbaj)+": "+param[6].Replace("altedetalii=","")+"</td></tr>");
												s.Flush();
												break;
											case "tip=5":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Dezalocare alarma de la",index_limbaj)+": "+param[6].Replace("altedetalii=","")+"</td></tr>");
												s.Flush();
												break;
											case "tip_cerere=5":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Dezalocare alarma de la",index_limbaj)+": "+param[6].Replace("altedetalii=","")+"</td></tr>");
												s.Flush();
												break;
											case "tip=6":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Rezolvare alarma",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip_cerere=6":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Rezolvare alarma",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip=7":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Pasat alarma la dispecerul",index_limbaj)+": "+param[6].Replace("altedetalii=","")+"</td></tr>");
												s.Flush();
												break;
											case "tip_cerere=7":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Pasat alarma la dispecerul",index_limbaj)+": "+param[6].Replace("altedetalii=","")+"</td></tr>");
												s.Flush();
												break;
											case "tip=8":
												// The vehicle alarm type strips "car=" instead of
												// "nume=" from the object field.
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("car=","")+"</td><td>"+setpagelang("Alarmare masina",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip_cerere=8":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("car=","")+"</td><td>"+setpagelang("Alarmare masina",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip=9":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Alarmare punct fix",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip_cerere=9":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Alarmare punct fix",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip=10":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Alarmare tracker",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip_cerere=10":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Alarmare tracker",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip=11":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Armare obiectiv",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip_cerere=11":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Armare obiectiv",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip=12":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Dezarmare obiectiv",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip_cerere=12":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Dezarmare obiectiv",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip=13":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Activare camera obiectiv",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
											case "tip_cerere=13":
												s.Write("<tr><td>"+arr[1]+"</td><td>"+param[4].Replace("nume=","")+"</td><td>"+setpagelang("Activare camera obiectiv",index_limbaj)+"</td></tr>");
												s.Flush();
												break;
										}
									}
								}
							}
							// Each day's reader is closed before the next day's file is opened.
							a.Close();
						}
					}
					// The file is closed before the viewer opens it, so every row is already on
					// disk.
					s.Close();
				}
				string path=Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"rapdisp1.html";
					// Show is non-modal, so the handler returns while the report window stays open
					// with its two buttons hidden.
					SELNODEX.help hlp = new SELNODEX.help(path, null, null);
					hlp.xpButton1.Visible=false;
					hlp.xpButton2.Visible=false;
					hlp.Show();
			}
			else
			{
				// An end date of today or later stops the handler here; nothing is fetched or
				// written.
				MessageBox.Show("Data finala poate fi cel mai tarziu ziua de ieri");
			}
		}

		/// <summary>
		/// Checks the four inputs in order and stops at the first missing one, then rejects exact
		/// duplicates. The emptiness check trims the address but the duplicate check does not, so
		/// "Str 1" and "Str 1 " count as different actions.
		/// </summary>
		void xpButton11_Click(object sender, System.EventArgs e)
		{
			if(tip_raport.SelectedIndex<0)
				MessageBox.Show("Nu ati ales nici un tip de raport");
			else
				if(tip_actiune.SelectedIndex<0)
					MessageBox.Show("Nu ati ales nici un tip de actiune");
			else
				if(car_actiune.SelectedIndex<0)
					MessageBox.Show("Nu ati ales nici o masina");
			else if(adresa_actiune.Text.Trim().Length==0)
				MessageBox.Show("Nu ati ales nici o adresa pentru actiune");
			else
			{
				// A duplicate must match all four columns; the message gives its 1-based position.
				for(int i=0;i<lista_actiuni.Items.Count;i++)
					if(lista_actiuni.Items[i].SubItems[0].Text==tip_raport.Text && lista_actiuni.Items[i].SubItems[1].Text==tip_actiune.Text && lista_actiuni.Items[i].SubItems[2].Text==car_actiune.Text && lista_actiuni.Items[i].SubItems[3].Text==adresa_actiune.Text)
					{
						MessageBox.Show("Actiunea exista deja pe pozitia "+(i+1).ToString());
						return;
					}
				// New actions are added at the end, so the file order below follows the order in
				// which they were added.
				lista_actiuni.Items.Add(new ListViewItem(new String[]{tip_raport.Text,tip_actiune.Text,car_actiune.Text,adresa_actiune.Text}));
				lista_actiuni.Refresh();
				// CreateText truncates the file, so it is rewritten in full: one tab-separated
				// line per action, in list order.
				using(StreamWriter a=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"actiuni.txt"))
				{
					for(int i=0;i<lista_actiuni.Items.Count;i++)
					{
						a.WriteLine(lista_actiuni.Items[i].SubItems[0].Text+"\t"+lista_actiuni.Items[i].SubItems[1].Text+"\t"+lista_actiuni.Items[i].SubItems[2].Text+"\t"+lista_actiuni.Items[i].SubItems[3].Text);
						a.Flush();
					}
				}
				MessageBox.Show("Actiunea a fost adaugata");
			}
		}

		/// <summary>
		/// Removes a single action, the first selected one, even when several are selected, then
		/// saves the list the same way the add handler does.
		/// </summary>
		void xpButton12_Click(object sender, System.EventArgs e)
		{
			if(lista_actiuni.SelectedItems.Count<1)
				MessageBox.Show("Nu ati ales nici o actiune pentru a fi stearsa");
			else
			{
				lista_actiuni.Items.RemoveAt(lista_actiuni.SelectedIndices[0]);
				lista_actiuni.Refresh();
				// Rewriting after the removal keeps actiuni.txt equal to the list's current
				// contents.
				using(StreamWriter a=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"actiuni.txt"))
				{
					for(int i=0;i<lista_actiuni.Items.Count;i++)
					{
						a.WriteLine(lista_actiuni.Items[i].SubItems[0].Text+"\t"+lista_actiuni.Items[i].SubItems[1].Text+"\t"+lista_actiuni.Items[i].SubItems[2].Text+"\t"+lista_actiuni.Items[i].SubItems[3].Text);
						a.Flush();
					}
				}
				MessageBox.Show("Actiunea a fost stearsa");
			}
		}
	}
}
