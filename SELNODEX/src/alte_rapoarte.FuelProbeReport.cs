/*
 * Builds a fuel report for each chosen vehicle from probe readings and shows it as an HTML page.
 * The button handler checks the inputs, then calls raport_sonda once per checked vehicle.
 * raport_sonda fills the lucru list with timed fuel volumes read from per-day text files, scans
 * neighbouring rows for short falls and rises in level, and returns four strings. The handler
 * turns those strings into tables and text in temp/rapsonda.html and opens the file. Each call
 * clears and refills lucru, so afterwards the list holds the last vehicle's readings.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Joaqs.UI;
using System.Linq;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for alte_rapoarte.
	/// </summary>
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns four strings. Index 0 holds fall events and index 1 rise events, one per line as
		/// start, end and litres separated by tabs. Index 2 is the total, and index 3 lists the
		/// days that have no data file, joined with ';'.
		/// </summary>
		private string[] raport_sonda(string car,DateTime dela,DateTime panala)
		{
			string[] result=new string[4];
			
			// The formula is computed once per vehicle and passed to volum for every raw reading
			// below.
			string formula=get_form_rezervor(car);
			this.lucru.Items.Clear();
			this.rap_sortMgr7=new ListViewSortManager(this.lucru,new System.Type[]{typeof(ListViewTextSort),typeof(ListViewDoubleSort)},0,SortOrder.None);
			DateTime temp=new DateTime();
			temp=dela;
			result[3]="\n";
			result[0]="";
			result[1]="";
			result[2]="";
			// The day is cut to midnight so the last day is still read when its time of day is
			// earlier than dela's. For example, from day 1 14:00 to day 3 09:00 the loop reads
			// days 1, 2 and 3.
			while (DateTime.Parse(this.parinte.DateToStringMySQL(temp)+" 00:00:00")<=panala)
			{
				if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+temp.Year.ToString()+Path.DirectorySeparatorChar+temp.Month.ToString()+Path.DirectorySeparatorChar+temp.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_sonda.txt"))
				{
					StreamReader dffk;
					dffk=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+temp.Year.ToString()+Path.DirectorySeparatorChar+temp.Month.ToString()+Path.DirectorySeparatorChar+temp.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_sonda.txt");
					string dffline=null;
					while ((dffline=dffk.ReadLine())!=null)
					{
						char[] delim={'\t'};
						string[] auxstr=dffline.Split(delim);
						// Fields 0 and 2 form the reading time, field 1 the vehicle and field 5
						// the raw probe value, so each line needs at least six tab-separated
						// fields. Vehicles match with dashes removed and case ignored, so "AB-12"
						// matches "ab12".
						if (this.parinte.StringMySQLToDateTime(auxstr[0]+" "+auxstr[2])>=dela&&this.parinte.StringMySQLToDateTime(auxstr[0]+" "+auxstr[2])<=panala&&car.Replace("-","").ToLower()==auxstr[1].Replace("-","").ToLower())
						{
							this.lucru.Items.Add(new ListViewItem(new string[]{auxstr[0]+" "+auxstr[2],Math.Round(this.volum(formula,Double.Parse(auxstr[5])),2).ToString()}));
						}
					}
					dffk.Close();
				}
				else
				{
					// A day with no file is added to the missing-days list, and its readings are
					// simply absent from the scan.
					result[3]=result[3]+this.parinte.DateToStringMySQL(temp)+"\n";
				}
				temp=temp.AddDays(1);
			}
			this.rap_sortMgr7=new ListViewSortManager(this.lucru,new System.Type[]{typeof(ListViewTextSort),typeof(ListViewDoubleSort)},0,SortOrder.Ascending);

			double dprim=0;
			double dlast=0;
			string combustibil="";
			string alimentare="";
			double cons=0;
			double consalim=0;
			double key=0;
			// dprim and dlast are the first and last volumes in list order, and they feed the
			// total in result[2]. With no readings the total is 0 and both event lists stay empty.
			if (this.lucru.Items.Count>0)
			{
				dprim=Double.Parse(this.lucru.Items[0].SubItems[1].Text);
				dlast=Double.Parse(this.lucru.Items[this.lucru.Items.Count-1].SubItems[1].Text);
				cons=Double.Parse(this.lucru.Items[0].SubItems[1].Text);
				consalim=Double.Parse(this.lucru.Items[0].SubItems[1].Text);
				for (int dffi=1;dffi<this.lucru.Items.Count;dffi++)
				{
					// Only pairs whose time strictly increases are compared, so a pair with equal
					// or falling times neither opens nor closes a run.
					if (this.parinte.StringMySQLToDateTime(this.lucru.Items[dffi].SubItems[0].Text)>this.parinte.StringMySQLToDateTime(this.lucru.Items[dffi-1].SubItems[0].Text))
					{
						// A rise closes any open fall and starts a rise at the previous row. Trace
						// for 50, 45, 30, 31 at 10:00, 10:02, 10:05 and 10:06: a fall opens at
						// 10:00 with 50 L. At 31 it closes as 10:00 to 10:05 with 20 L, which is
						// recorded because 20 > 8 and 300 s < 600. A rise then opens at 10:05 with
						// 30 L.
						if (Double.Parse(this.lucru.Items[dffi].SubItems[1].Text)>Double.Parse(this.lucru.Items[dffi-1].SubItems[1].Text))
						{
							if (alimentare.Length>0)
							{
								// A run is kept only if it moved more than 8 L and ended less than
								// 600 seconds after it began. The end is the last row before the
								// direction changed.
								if (consalim-Double.Parse(this.lucru.Items[dffi-1].SubItems[1].Text)>8&&(this.parinte.StringMySQLToDateTime(this.lucru.Items[dffi-1].SubItems[0].Text).Subtract(this.parinte.StringMySQLToDateTime(alimentare)).TotalSeconds<600))
								{
									result[0]=result[0]+"\n"+alimentare+"\t"+this.lucru.Items[dffi-1].SubItems[0].Text+"\t"+Math.Round(consalim-Double.Parse(this.lucru.Items[dffi-1].SubItems[1].Text),2).ToString();
								}
								alimentare="";
								consalim=0;
							}
							if (combustibil=="")
							{
								combustibil=this.lucru.Items[dffi-1].SubItems[0].Text;
								cons=Double.Parse(this.lucru.Items[dffi-1].SubItems[1].Text);
							}
						}
						else if (Double.Parse(this.lucru.Items[dffi].SubItems[1].Text)<Double.Parse(this.lucru.Items[dffi-1].SubItems[1].Text))
						{
							if (combustibil.Length>0)
							{
								// A rise that passes the same 8 L and 600-second test is recorded,
								// and its litres are added to key.
								if (Double.Parse(this.lucru.Items[dffi-1].SubItems[1].Text)-cons>8&&(this.parinte.StringMySQLToDateTime(this.lucru.Items[dffi-1].SubItems[0].Text).Subtract(this.parinte.StringMySQLToDateTime(combustibil)).TotalSeconds<600))
								{
									result[1]=result[1]+"\n"+combustibil+"\t"+this.lucru.Items[dffi-1].SubItems[0].Text+"\t"+Math.Round(Double.Parse(this.lucru.Items[dffi-1].SubItems[1].Text)-cons,2).ToString();
									key=key+Double.Parse(this.lucru.Items[dffi-1].SubItems[1].Text)-cons;
								}
								combustibil="";
								cons=0;
							}
							if (alimentare=="")
							{
								alimentare=this.lucru.Items[dffi-1].SubItems[0].Text;
								consalim=Double.Parse(this.lucru.Items[dffi-1].SubItems[1].Text);
							}
						}
						else
						{
							// An unchanged volume ends both kinds of run. A run still open at the
							// last row is never closed, so it is not recorded.
							if (alimentare.Length>0)
							{
								if (consalim-Double.Parse(this.lucru.Items[dffi-1].SubItems[1].Text)>8&&(this.parinte.StringMySQLToDateTime(this.lucru.Items[dffi-1].SubItems[0].Text).Subtract(this.parinte.StringMySQLToDateTime(alimentare)).TotalSeconds<600))
								{
									result[0]=result[0]+"\n"+alimentare+"\t"+this.lucru.Items[dffi-1].SubItems[0].Text+"\t"+Math.Round(consalim-Double.Parse(this.lucru.Items[dffi-1].SubItems[1].Text),2).ToString();
								}
								alimentare="";
								consalim=0;
							}
							if (combustibil.Length>0)
							{
								if (Double.Parse(this.lucru.Items[dffi-1].SubItems[1].Text)-cons>8&&(this.parinte.StringMySQLToDateTime(this.lucru.Items[dffi-1].SubItems[0].Text).Subtract(this.parinte.StringMySQLToDateTime(combustibil)).TotalSeconds<600))
								{
									result[1]=result[1]+"\n"+combustibil+"\t"+this.lucru.Items[dffi-1].SubItems[0].Text+"\t"+Math.Round(Double.Parse(this.lucru.Items[dffi-1].SubItems[1].Text)-cons,2).ToString();
									key=key+Double.Parse(this.lucru.Items[dffi-1].SubItems[1].Text)-cons;
								}
								combustibil="";
								cons=0;
							}
						}
					}
				}
			}
			result[0]=result[0].Trim(new char[]{'\n'});
			result[1]=result[1].Trim(new char[]{'\n'});
			// The total is first minus last plus all recorded rises. For example, 50 L first, 40 L
			// of rises and 60 L last give 30.
			result[2]=(dprim+key-dlast).ToString();
			// result[3] began as "\n", so it is empty when no day was missing. Otherwise it
			// becomes a ';'-separated list of days.
			result[3]=result[3].Trim(new char[]{'\n'}).Replace("\n",";");
			return result;
		}

		private void xpButton49_Click(object sender, System.EventArgs e)
		{
			// Checks that at least one vehicle is ticked and that the start is not after the end,
			// before any file is written.
			if (this.carlist_sonda.CheckedItems.Count<1)
				MessageBox.Show("Nu ati ales nici o masina!");
			else if (this.dela_sonda.Value>this.panala_sonda.Value)
				MessageBox.Show("\"From\" must be before \"To\"");
			else
			{
				string[] rez=null;
				string[] split_1;
				string[] split_2;
				using (StreamWriter sw=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"rapsonda.html"))
				{
					sw.Write("<html><head><title>"+this.setpagelang("Raport sonda",this.index_limbaj)+" ("+this.parinte.DateTimeToStringMySQL(this.dela_sonda.Value)+"<-->"+this.parinte.DateTimeToStringMySQL(this.panala_sonda.Value)+")</title><body>");
					sw.Flush();
					for (int dffk=0;dffk<this.carlist_sonda.CheckedItems.Count;dffk++)
					{
						rez=this.raport_sonda(this.carlist_sonda.CheckedItems[dffk].SubItems[0].Text,this.dela_sonda.Value,this.panala_sonda.Value);
						sw.Write("<br><br><font size='4' color='red'><B>"+this.carlist_sonda.CheckedItems[dffk].SubItems[0].Text+"</B></font>");
						sw.Flush();
						// The length test skips a section whose string is empty. A non-empty
						// string is split into rows on '\n' and into columns on '\t', matching the
						// layout that raport_sonda produces.
						if (rez[0].Length>3)
						{
							sw.Write("<br><br><b>"+this.setpagelang("Evenimente",this.index_limbaj)+"</b><br><table border='1'><tr><td>"+this.setpagelang("De la",this.index_limbaj)+"</td><td>"+this.setpagelang("Pana la",this.index_limbaj)+"</td><td>"+this.setpagelang("Consum",this.index_limbaj)+"(L)</td><td>"+this.setpagelang("Durata",this.index_limbaj)+"(minute)</td></tr>");
							sw.Flush();
							split_1=rez[0].Split(new Char[]{'\n'});
							for (int ij=0;ij<split_1.Length;ij++)
							{
								split_2=split_1[ij].Split(new Char[]{'\t'});
								// The duration is recomputed from the start and end texts in
								// minutes and rounded to 2 decimals away from zero. For example,
								// 10:00 to 10:05 gives 5.
								sw.Write("<tr><td>"+split_2[0]+"</td><td>"+split_2[1]+"</td><td align='right'>"+split_2[2]+"</td><td align='right'>"+Math.Round(this.parinte.StringMySQLToDateTime(split_2[1]).Subtract(this.parinte.StringMySQLToDateTime(split_2[0])).TotalMinutes,2,MidpointRounding.AwayFromZero).ToString()+"</td></tr>");
								sw.Flush();
							}
							sw.Write("</table>");
							sw.Flush();
						}
						if (rez[1].Length>3)
						{
							sw.Write("<br><br><b>"+this.setpagelang("Alimentari",this.index_limbaj)+"</b><br><table border='1'><tr><td>"+this.setpagelang("De la",this.index_limbaj)+"</td><td>"+this.setpagelang("Pana la",this.index_limbaj)+"</td><td>"+this.setpagelang("Alimentare",this.index_limbaj)+"(L)</td><td>"+this.setpagelang("Durata",this.index_limbaj)+"(minute)</td></tr>");
							sw.Flush();
							split_1=rez[1].Split(new Char[]{'\n'});
							for (int ij=0;ij<split_1.Length;ij++)
							{
								split_2=split_1[ij].Split(new Char[]{'\t'});
								sw.Write("<tr><td>"+split_2[0]+"</td><td>"+split_2[1]+"</td><td align='right'>"+split_2[2]+"</td><td align='right'>"+Math.Round(this.parinte.StringMySQLToDateTime(split_2[1]).Subtract(this.parinte.StringMySQLToDateTime(split_2[0])).TotalMinutes,2,MidpointRounding.AwayFromZero).ToString()+"</td></tr>");
								sw.Flush();
							}
							sw.Write("</table>");
							sw.Flush();
						}
						sw.Write("<br><br><b>"+this.setpagelang("Consum total",this.index_limbaj)+":</b> "+rez[2]+"L");
						sw.Flush();
						if (rez[3].Length>3)
						{
							sw.Write("<br><b>"+this.setpagelang("Zile lipsa pe perioada analizata",this.index_limbaj)+":</b> "+rez[3]);
							sw.Flush();
						}
						
					}
					sw.Write("</body></html>");
					sw.Flush();
				}

                // The file is written and closed when the using block ends, and only then is it
                // opened with the system's default handler for .html files.
                Process.Start(@Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "rapsonda.html");
			}
		}
	}
}
