/*
 * Builds an HTML report of vehicle activity against zones of interest from the rows of the rezgeo
 * list and shows it in a Form_ie window. For each list item, the handler parses the tab-separated
 * segment table held in sub-item 4. It writes that table out, then totals distance, duration and
 * segment count separately for segments outside, inside and undecided. The file is written and
 * disposed first; only then is it opened, so an exception while writing stops before any window
 * appears.
 */
using System;
using System.Windows.Forms;
using Joaqs.UI;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for alte_rapoarte.
	/// </summary>
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
		private void xpButton17_Click(object sender, System.EventArgs e)
		{
			// Per-vehicle totals: il_* hold metres, t_* hold timestamp differences, nr_* hold
			// segment counts; all are reset for each list item.
			double il_in=0;
			double il_out=0;
			double il_undef=0;
			double t_in=0;
			double t_out=0;
			double t_undef=0;
			int nr_in=0;
			int nr_out=0;
			int nr_undef=0;
			// CreateText overwrites any earlier GC.html, and the temp folder must already exist
			// under the working directory or this throws.
			System.IO.StreamWriter sw=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"GC.html");
			try
			{
				//headerul documentului, titlurile si tot ce tine de formatarea textului
				sw.Write("<html><head><title>"+setpagelang("Raport activitate masini raportat la zonele de interes",index_limbaj)+"</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>"+setpagelang("Raport activitate masini raportat la zonele de interes",index_limbaj)+"</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>"+parinte.DateTimeToStringMySQL(geof_from.Value)+" <--> "+parinte.DateTimeToStringMySQL(geof_to.Value)+"</font></center><br><br>");
				sw.Flush();
				//aici umpli linia cu datele necesare
				for (int i=0;i<rezgeo.Items.Count;i++)
				{
					sw.Write(setpagelang("Masina",index_limbaj)+" <font size='3' face='trebuchet, arial, verdana' color='#ff0000'><i>"+rezgeo.Items[i].SubItems[0].Text+"</i></font> "+setpagelang("raportata la zona",index_limbaj)+" <font size='3' face='trebuchet, arial, verdana' color='#ff0000'>"+rezgeo.Items[i].SubItems[1].Text+"/"+rezgeo.Items[i].SubItems[2].Text+"</font></center><br>1. "+setpagelang("Detaliat",index_limbaj)+"<br><table border='1'><tr><th>"+setpagelang("De la",index_limbaj)+"</th><th>"+setpagelang("Pana la",index_limbaj)+"</th><th>"+setpagelang("Situare",index_limbaj)+"</th><th>"+setpagelang("Distanta parcursa",index_limbaj)+"</th></tr>");
					sw.Flush();
					il_in=0;			
					il_out=0;
					il_undef=0;
					t_in=0;
					t_out=0;
					t_undef=0;
					nr_in=0;
					nr_out=0;
					nr_undef=0;
					// Sub-item 4 holds one segment per line. Every line, including any trailing
					// one, must have at least four tab-separated fields (from, to, status,
					// distance), otherwise indexing linie throws.
					string[] tabel_html=rezgeo.Items[i].SubItems[4].Text.Split('\n');
					for (int j=0;j<tabel_html.Length;j++)
					{
						string[] linie=tabel_html[j].Split('\t');
						sw.Write("<tr><td>"+linie[0]+"</td><td>"+linie[1]+"</td><td>"+(linie[2]=="0"?setpagelang("Afara",index_limbaj):(linie[2]=="1"?setpagelang("Inauntru",index_limbaj):setpagelang("Indecis",index_limbaj)))+"</td><td>"+linie[3]+"m</td></tr>");
						sw.Flush();
						// Status "0" means outside, "1" inside, and anything else counts as
						// undecided. For example, a line with status 1 and distance 250 adds 250
						// to il_in and 1 to nr_in.
						if (linie[2]=="0")
						{
							il_out+=double.Parse(linie[3]);
							// Duration is the parsed end time minus the parsed start time, summed
							// per status and later formatted by s_to_t.
							t_out+=parinte.unixtimestamp(linie[1])-parinte.unixtimestamp(linie[0]);
							nr_out++;
						}
						else if (linie[2]=="1")
						{
							il_in+=double.Parse(linie[3]);
							t_in+=parinte.unixtimestamp(linie[1])-parinte.unixtimestamp(linie[0]);
							nr_in++;
						}
						else 
						{
							il_undef+=double.Parse(linie[3]);
							t_undef+=parinte.unixtimestamp(linie[1])-parinte.unixtimestamp(linie[0]);
							nr_undef++;
						}
					}					
					// The stationary column is copied as-is from sub-items 5 (inside) and 6
					// (outside); undecided has no such value, so it shows "-".
					sw.Write("</table><br>2. "+setpagelang("Sinteza",index_limbaj)+"<br><table border='1'><tr><td>&nbsp;</td><td>"+setpagelang("Distanta",index_limbaj)+"</td><td>"+setpagelang("Durata",index_limbaj)+"</td><td>"+setpagelang("Stationare",index_limbaj)+"</td><td>"+setpagelang("Situari",index_limbaj)+"</td></tr><tr><td>"+setpagelang("Inauntru",index_limbaj)+"</td><td>"+il_in.ToString()+"m</td><td>"+parinte.s_to_t(t_in)+"</td><td>"+rezgeo.Items[i].SubItems[5].Text+"</td><td>"+nr_in.ToString()+"</td></tr><tr><td>"+setpagelang("Afara",index_limbaj)+"</td><td>"+il_out.ToString()+"m</td><td>"+parinte.s_to_t(t_out)+"</td><td>"+rezgeo.Items[i].SubItems[6].Text+"</td><td>"+nr_out.ToString()+"</td></tr><tr><td>"+setpagelang("Indecis",index_limbaj)+"</td><td>"+il_undef.ToString()+"m</td><td>"+parinte.s_to_t(t_undef)+"</td><td>-</td><td>"+nr_undef.ToString()+"</td></tr></table><br>");
					sw.Flush();
				}
				sw.Write("</body></html>");
				sw.Flush();
				sw.Close();
			}
			finally
			{
				// Runs even if a write throws, releasing the file handle; disposing after the
				// Close above has no further effect.
				if (sw!=null) ((IDisposable)sw).Dispose();
			}
			// Opens the same path just written, with its input controls hidden so it acts only as
			// a viewer.
			Form_ie temp=new Form_ie(parinte,System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"GC.html");
			temp.button1.Visible=false;
			temp.inputTextBox1.Visible=false;
			temp.inputTextBox2.Visible=false;
			temp.nms.Visible=false;
			temp.Show();
		}
	}
}
