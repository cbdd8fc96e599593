/*
 * Builds today's speeding report for the cars ticked in loco_cars. For each car it downloads
 * today's GPS log from the server and checks every speed sample against the urban and extra-urban
 * limits. Each violation becomes a row in the vizite list, and the fastest urban and extra-urban
 * rows are tracked per car. An HTML page is then written from those rows and shown in a Form_ie
 * window. The file also holds a comparer that orders ListViewItems by the text of one column.
 */
using System;
using System.Collections;
using System.Web;
using System.Windows.Forms;
using Joaqs.UI;
using Microsoft.Win32;
using System.IO;
namespace SELNODEX
{
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
		/// <summary>
		/// Runs the whole report in one pass and replaces vizite's contents. The final summary
		/// reads rows back by index, so vizite must not change while this method runs.
		/// </summary>
		internal void depasiri_azi()
		{
			string []partial;
			string []pozad;
			DateTime d=System.DateTime.Now;
				
			vizite.Items.Clear();			
			// One row per ticked car, in CheckedItems order: [0] top urban speed and [1] top
			// extra-urban speed, both in km/h, then [2] and [3], the vizite indexes of the rows
			// holding those speeds.
			double [,]vit=new double[loco_cars.CheckedItems.Count,4];
			int i;

			System.Net.WebClient MyWebClient=new System.Net.WebClient();
			for(i=0;i<loco_cars.CheckedItems.Count;i++)
			{
				// -1 means no violation yet; the summary prints dashes for any negative speed.
				vit[i,0]=-1;
				vit[i,1]=-1;
				vit[i,2]=-1;
				vit[i,3]=-1;

				// The table name is the car's label with dashes removed, lowercased. The current
				// millisecond is added as a rand parameter. The log is saved under temp, named
				// with today's date and that table name.
				MyWebClient.DownloadFile("http://"+parinte.server+"/gps/getdatetoday.php?tabel="+loco_cars.CheckedItems[i].SubItems[0].Text.Replace("-","").ToLower()+"&rand="+System.DateTime.Now.Millisecond.ToString(),Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"date_"+parinte.DateToStringMySQL(System.DateTime.Now)+"_"+loco_cars.CheckedItems[i].SubItems[0].Text.Replace("-","").ToLower()+".txt");
				MyWebClient.Dispose();

				StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"date_"+parinte.DateToStringMySQL(System.DateTime.Now)+"_"+loco_cars.CheckedItems[i].SubItems[0].Text.Replace("-","").ToLower()+".txt");
                String input;
                while ((input=sr.ReadLine())!=null)
                {
						partial=input.Split('\t');
						// Lines with five or fewer tab-separated fields are skipped. Field 4 is
						// compared with a km/h limit divided by 3.6 and is shown times 3.6. A 50
						// km/h limit gives about 13.89, so a sample of 15 is over the limit and is
						// listed as 54 km/h.
						if(partial.Length>4)
							if(double.Parse(partial[4])>(double.Parse(limurb.Value.ToString())/3.6))
							{
								// getoras gets the converted coordinates of fields 2 and 3. A
								// non-empty pozad[1] names the place and marks the sample as
								// urban.
								pozad=parinte.getoras(parinte.ll_s(partial[2]),"N",parinte.ll_s(partial[3]),"E");
								if(pozad[1].Length>0)
								{
									vizite.Items.Add(new ListViewItem(new string[]{loco_cars.CheckedItems[i].SubItems[0].Text,parinte.DateToStringMySQL(d)+" "+partial[1],"(Urban: "+pozad[1]+") v="+(double.Parse(partial[4])*3.6).ToString()+"Km/h,poz("+Math.Round(parinte.ll_s(partial[2])/3600,7)+";"+Math.Round(parinte.ll_s(partial[3])/3600,7)+")"}));
									// A row is the new maximum only if it is strictly faster, so
									// on ties the earliest row is kept.
									if(double.Parse(partial[4])*3.6>vit[i,0])
									{
										vit[i,0]=double.Parse(partial[4])*3.6;
										vit[i,2]=vizite.Items.Count-1;
									}
								}
								else
									if(double.Parse(partial[4])>(double.Parse(limextraurb.Value.ToString())/3.6))
									{
										// This branch runs only for samples above the urban limit,
										// so a sample outside a town is listed only when it also
										// beats the extra-urban limit.
										vizite.Items.Add(new ListViewItem(new string[]{loco_cars.CheckedItems[i].SubItems[0].Text,parinte.DateToStringMySQL(d)+" "+partial[1],"(ExtraUrban) v="+(double.Parse(partial[4])*3.6).ToString()+"Km/h,poz("+Math.Round(parinte.ll_s(partial[2])/3600,7)+";"+Math.Round(parinte.ll_s(partial[3])/3600,7)+")"}));
										if(double.Parse(partial[4])*3.6>vit[i,1])
										{
											vit[i,1]=double.Parse(partial[4])*3.6;
											vit[i,3]=vizite.Items.Count-1;
										}
									}
							}
                }
				sr.Close();
			}

			// ";" means no car table has been opened yet, so no closing tag is written before the
			// first one.
			string lastdev=";";
			StreamWriter sw=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"deptras.html");
			try
			{
				sw.Write("<html><head><title>"+setpagelang("Depasiri",index_limbaj)+"</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>"+setpagelang("Raport depasiri",index_limbaj)+"</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>"+ parinte.DateToStringMySQL(System.DateTime.Now)+" 00:00:00 <--> "+parinte.DateTimeToStringMySQL(System.DateTime.Now)+"</font></center><br><br>");
				sw.Flush();
				for(i=0;i<vizite.Items.Count;i++)
				{
					// Each car's rows were added together, so a change of name in column 0 starts
					// a new table.
					if(vizite.Items[i].SubItems[0].Text!=lastdev)
					{
						if(lastdev!=";")
						{
							sw.Write("</table><br><br>");
							sw.Flush();
						}
						sw.Write("<B>"+HttpUtility.HtmlEncode(vizite.Items[i].SubItems[0].Text)+"</B><br><table border='1' cellspacing='1' cellpadding='0'><tr><th>"+setpagelang("Moment",index_limbaj)+"</th><th>"+setpagelang("Eveniment",index_limbaj)+"</th></tr>");
						sw.Flush();
						lastdev=vizite.Items[i].SubItems[0].Text;
					}
					// Extra-urban text starts with "(ExtraUrban)", so IndexOf returns 1 and the
					// row is green. Urban text returns -1 and is shown in ff0000.
					sw.Write("<tr><td><font size='2' color='"+(vizite.Items[i].SubItems[2].Text.IndexOf("ExtraUrban")>0 ? "#006600" : "ff0000")+"'>"+HttpUtility.HtmlEncode(vizite.Items[i].SubItems[1].Text)+"</font></td><td><font size='2' color='"+(vizite.Items[i].SubItems[2].Text.IndexOf("ExtraUrban")>0 ? "#006600" : "ff0000")+"'>"+HttpUtility.HtmlEncode(vizite.Items[i].SubItems[2].Text)+"</font></td></tr>");
					sw.Flush();
				}
				sw.Write("</table>");
				sw.Flush();

				sw.Write("<br><br>"+setpagelang("Depasiri maxime",index_limbaj)+"<br><br><table border='1' cellspacing='1' cellpadding='0'><tr><th rowspan='2'>Masina</th><th colspan='3'>Urban</th><th colspan='3'>Extraurban</th></tr><tr><th>Viteza<br>Km/h</th><th>Moment</th><th>Detalii</th><th>Viteza<br>Km/h</th><th>Moment</th><th>Detalii</th></tr>");
				sw.Flush();
				// vit rows line up with loco_cars.CheckedItems by index, so the car label comes
				// from the same position.
				for(i=0;i<vit.GetLength(0);i++)
				{
					sw.Write("<tr><td><font size='3'>"+HttpUtility.HtmlEncode(loco_cars.CheckedItems[i].SubItems[0].Text)+"</font></td>"+(vit[i,0]<0 ? "<td align='center'><font size='3'>-</font></td><td align='center'><font size='3'>-</font></td><td align='center'><font size='3'>-</font></td>" : "<td align='right'><font size='3'>"+vit[i,0]+"</font></td><td align='left'><font size='3'>"+HttpUtility.HtmlEncode(vizite.Items[(int)vit[i,2]].SubItems[1].Text)+"</font></td><td align='left'><font size='3'>"+HttpUtility.HtmlEncode(vizite.Items[(int)vit[i,2]].SubItems[2].Text))+"</font></td>"+(vit[i,1]<0 ? "<td align='center'><font size='3'>-</font></td><td align='center'><font size='3'>-</font></td><td align='center'><font size='3'>-</font></td>" : "<td align='right'><font size='3'>"+vit[i,1]+"</font></td><td align='left'><font size='3'>"+HttpUtility.HtmlEncode(vizite.Items[(int)vit[i,3]].SubItems[1].Text)+"</font></td><td align='left'><font size='3'>"+HttpUtility.HtmlEncode(vizite.Items[(int)vit[i,3]].SubItems[2].Text))+"</font></td></tr>");
					sw.Flush();
				}
				sw.Write("</table>");
				sw.Flush();
				sw.Flush();
				sw.Close();
			}
			finally
			{
				// Ensures the writer is released even if building the page throws partway through.
				if(sw!=null)
					((IDisposable)sw).Dispose();
			}

			// Opens the written page in a Form_ie window with its input and action controls
			// hidden.
			Form_ie w=new Form_ie(parinte,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"deptras.html");
			w.button1.Visible=false;
			w.inputTextBox1.Visible=false;
			w.inputTextBox2.Visible=false;
			w.nms.Visible=false;
			w.xpButton1.Visible=false;
			w.Show();
		}
		private void xpButton57_Click(object sender, System.EventArgs e)
		{
			depasiri_azi();
		}
	}
	/// <summary>
	/// Orders ListViewItems by the text of one sub-item column; the default constructor uses column
	/// 0.
	/// </summary>
	internal class ListViewItemComparer : System.Collections.IComparer
	{
		private int col;
		public ListViewItemComparer()
		{
			col = 0;
		}
		public ListViewItemComparer(int col)
		{
			this.col = col;
		}
		public int Compare(object x, object y)
		{
			// Uses String.Compare on the two texts, so the order follows the current culture
			// rather than ordinal values.
			return String.Compare(((ListViewItem)x).SubItems[col].Text,((ListViewItem)y).SubItems[col].Text);
		}
	}
}
