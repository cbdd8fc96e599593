/*
 * Builds an XML list of map points from the customer file clienti.txt and, for one car on one day,
 * from a daily log file, then saves it to temp/puncte.xml and loads it into the container control.
 * show_puncte reads its filters from argumente_vizualizare, a string of key=value pairs joined by
 * '&', and from the type codes checked in lst_tip. It writes through shared form fields (xmldoc,
 * date, puncte, punct, elemente, xmltext), which each call rebuilds once it gets past the FP
 * check. Each customer's latitude and longitude are converted to X:Y with xy_from_latlon before
 * the customer is kept. Two button handlers run the build and show or hide the events list.
 */
using System;
using System.Windows.Forms;
using System.IO;
using AxSHDocVw;
using MySQLDriverCS;

using System.Web;

using System.Xml;

using Microsoft.Win32;


namespace SELNODEX
{
	public partial class Form1 : System.Windows.Forms.Form, MsHtmHstInterop.IDocHostUIHandler
	{
		private void show_puncte(int tip_apel)
		{
			// A segment without '=' makes IndexOf return -1, and Substring then throws.
			string[] comanda = argumente_vizualizare.Split(('&'));
			// Dates that are not given keep DateTime's default value, so two missing dates count
			// as the same day in the FP check below.
			DateTime dela = new DateTime(),panala = new DateTime();
			double lat_min=0,lat_max=0,long_min=0,long_max=0;
			string Id_user = "",Id_grup = "",Id_subgrup = "",nr_masina = "",oras = zonazoster;
			// A string of 0 or 1 characters skips parsing and keeps every default, so oras stays
			// zonazoster.
			if(argumente_vizualizare.Length > 1)
			{
				for(int j=0;j<comanda.Length;j++)
				{
					// Dates encode the space as '~' and colons as '_', so a value ending "~10_30"
					// ends "10:30" before DateTime.Parse reads it with the current culture.
					if(comanda[j].Substring(0,comanda[j].IndexOf("=")) == "dela")
						dela = DateTime.Parse(comanda[j].Substring(comanda[j].IndexOf("=")+1).Replace("~"," ").Replace("_",":"));
					if(comanda[j].Substring(0,comanda[j].IndexOf("=")) == "panala")
						panala = DateTime.Parse(comanda[j].Substring(comanda[j].IndexOf("=")+1).Replace("~"," ").Replace("_",":"));
					
					// Bounds must be whole numbers: Int32.Parse throws on "44.5", and the integer
					// it returns is then widened to double.
					if(comanda[j].Substring(0,comanda[j].IndexOf("=")) == "lat_min")	lat_min = Int32.Parse(comanda[j].Substring(comanda[j].IndexOf("=")+1));
					if(comanda[j].Substring(0,comanda[j].IndexOf("=")) == "lat_max")	lat_max = Int32.Parse(comanda[j].Substring(comanda[j].IndexOf("=")+1));
					if(comanda[j].Substring(0,comanda[j].IndexOf("=")) == "long_min")	long_min = Int32.Parse(comanda[j].Substring(comanda[j].IndexOf("=")+1));
					if(comanda[j].Substring(0,comanda[j].IndexOf("=")) == "long_max") long_max = Int32.Parse(comanda[j].Substring(comanda[j].IndexOf("=")+1));
					
					if(comanda[j].Substring(0,comanda[j].IndexOf("=")) == "Id_user") Id_user = comanda[j].Substring(comanda[j].IndexOf("=")+1);
					if(comanda[j].Substring(0,comanda[j].IndexOf("=")) == "Id_grup") Id_grup = comanda[j].Substring(comanda[j].IndexOf("=")+1);
					if(comanda[j].Substring(0,comanda[j].IndexOf("=")) == "Id_subgrup") Id_subgrup = comanda[j].Substring(comanda[j].IndexOf("=")+1);
					if(comanda[j].Substring(0,comanda[j].IndexOf("=")) == "nr_masina") nr_masina = comanda[j].Substring(comanda[j].IndexOf("=")+1);
					if(comanda[j].Substring(0,comanda[j].IndexOf("=")) == "oras") oras = comanda[j].Substring(comanda[j].IndexOf("=")+1);
				}
			}

			bool FP = false;
			// Codes are wrapped in semicolons, as in ";FP;ABC;", so the IndexOf tests below match
			// a whole code only; ";F;" would not match inside ";FP;".
			string tipuri=";";
			for(int j=0;j<lst_tip.Items.Count;j++)
				if(lst_tip.Items[j].Checked)
					tipuri += lst_tip.Items[j].SubItems[0].Text + ";";

			if(tipuri.IndexOf(";FP;") >= 0)
			{
				// FP points need a car number of at least two characters and a start and end on
				// the same calendar day; the time of day is not compared.
				if(nr_masina.Length >= 2 && dela.Year.ToString() == panala.Year.ToString() && dela.Month.ToString() == panala.Month.ToString() && dela.Day.ToString() == panala.Day.ToString())
					FP = true;
				else
				{
					// Only tip_apel 0, as passed by xpButton4, shows the warning; any other value
					// returns silently, and in both cases the earlier XML and container text stay
					// as they were.
					if(tip_apel==0)
					{
						MessageBox.Show("If you want to see the FP points(Foaie Parcurs = tracking log book)\nthen must choose only a single car\nand into one day interval!");
					}
					return;
				}
			}

			//Creates instance of XmlDocument class
            xmldoc = new System.Xml.XmlDocument() ;

            //Set up XML Declaration which is Optional
            xmlnode = xmldoc.CreateNode(XmlNodeType.XmlDeclaration ,"","");
            xmldoc.AppendChild(xmlnode);

            //Create and Append Root Element
            date = xmldoc.CreateElement("","Data","");
            xmldoc.AppendChild(date);

            //Create and Append Element Inside Root Element
            puncte = xmldoc.CreateElement("","Puncte","");
            date.AppendChild(puncte);

            // Fields are tab separated: 0 goes to Nume, 2 to Adresa, 5 and 6 to Telefon, 7 to
            // detalii, 8 is the type code, and 9 and 10 are latitude and longitude.
            StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt");
            string input=null;
			int linie=0;
			while ((input = sr.ReadLine()) != null)
			{
				linie++;
				// Inside this loop the local array hides the date field that holds the Data root
				// element.
				string[] date=input.Split(((char)9));
				// denumire adresa oras judet cod_postal:$tel_detalii$ tip_activitate detalii_suplimentare latitudine longitudine($id_client_orig$) ultima_modificare_gmt(am pus 0 sau 1 in fct tip_location(0 sau nu pt lat/lon,1 sau nu pt x:y))  
				if(date.Length < 21)
				{
					// The warning does not skip the line; a line too short for fields 9 and 10
					// fails inside the try below and is left out.
					MessageBox.Show("Linia " + linie.ToString() + " din fisierul clienti.txt este prost formatata. Pana la remedierea acestui fapt nu pot fi vizualizati clientii. Daca nu puteti remedia acest fapt apelati la furnizorul soft-ului");
				}

				bool ok= false;
				string x="",y="";
				try
				{	// Lat/Lon --> Est/Nord (X:Y)
					// Converteste coordonatele GPS in Est/Nord(Dunareanu)
					double[] xy;
					// A parse error, a short line or an exception from the conversion is
					// swallowed; ok stays false and the customer is not written.
					xy = xy_from_latlon(oras,Double.Parse(date[9]),Double.Parse(date[10]));
					// A point that falls outside the square from -76800 to 76800 on either axis is
					// dropped.
					if(xy[0] >= -76800.0 && xy[0] <= 76800.0 && xy[1] >= -76800.0 && xy[1] <= 76800.0)
					{
						// Math.Round rounds halves to the even number, so 12.5 gives "12" and 13.5
						// gives "14".
						x=Math.Round(xy[0]).ToString();
						y=Math.Round(xy[1]).ToString();
						ok=true;
					}
				}
				catch{}
			  
				if(ok)
				{
					// Only customers whose type code is checked in lst_tip are written.
					if(tipuri.IndexOf(";" + date[8] + ";") >= 0)
					{
						// Column 1 of the first lst_tip row with a matching code becomes the
						// element name suffix; if no row matches, the element is "Punct001".
						string tip = "001";
						for(int j=0;j<lst_tip.Items.Count;j++)
						{
							if(lst_tip.Items[j].SubItems[0].Text == date[8])
							{
								tip = lst_tip.Items[j].SubItems[1].Text;
								break;
							}
						}
				
						punct = xmldoc.CreateElement("","Punct" + tip, "");
						puncte.AppendChild(punct);

						elemente = xmldoc.CreateElement("","X","");
						xmltext = xmldoc.CreateTextNode(x);
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","Y","");
						xmltext = xmldoc.CreateTextNode(y);
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","Adresa","");
						xmltext = xmldoc.CreateTextNode(date[2] + ";;4;");
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","Nume","");
						xmltext = xmldoc.CreateTextNode(date[0]);
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","Tip","");
						xmltext = xmldoc.CreateTextNode(date[8]);
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","Telefon","");
						xmltext = xmldoc.CreateTextNode("d="+date[5]+";t="+date[6]);
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","Id","");
						xmltext = xmldoc.CreateTextNode("1");
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","Sigla","");
						xmltext = xmldoc.CreateTextNode("1");
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","WWW","");
						xmltext = xmldoc.CreateTextNode(@"www.vendor.example");
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","detalii","");
						xmltext = xmldoc.CreateTextNode(@date[7]);
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);
					}
				}
			}
			sr.Close();
			//adaugam foile de parcurs
			if(FP && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "foiparcurs" + Path.DirectorySeparatorChar + dela.Year.ToString() + Path.DirectorySeparatorChar + dela.Month.ToString() + Path.DirectorySeparatorChar + dela.Day.ToString() + ".txt"))
			{
				// The customer file is read again to build a name -> type/details lookup as
				// "name\ttype\tdetails" lines; lines with fewer than 9 fields are skipped.
				sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt");
				input=null;
				string client="";
				while ((input = sr.ReadLine()) != null)
				{
					string[] date=input.Split(((char)9));
					if(date.Length < 9)
						continue;
					client += (client.Length>0 ? "\n" : "") + date[0] + "\t" + date[8] + "\t" + date[7];
				}
				sr.Close();
				// The search below stops at the first line with a matching name, so a later
				// duplicate name is never used.
				string[] clienti = client.Split(('\n'));
				client="";

				// Month and day are not zero padded, so month 3 and day 5 open
				// foiparcurs/<year>/3/5.txt.
				sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "foiparcurs" + Path.DirectorySeparatorChar + dela.Year.ToString() + Path.DirectorySeparatorChar + dela.Month.ToString() + Path.DirectorySeparatorChar + dela.Day.ToString() + ".txt");
				input=null;
				while ((input = sr.ReadLine()) != null)
				{
					string[] date=input.Split(((char)9));
					
					// Only lines for the requested city (field 1) and car (field 5) are kept; a
					// kept line needs at least 13 fields, because fields 11 and 12 are written as
					// X and Y as they stand, with no conversion or range check.
					if(date[1]==oras && date[5]==nr_masina)
					{
						string tip = "001";
						// If no customer name matches, Tip and detalii stay empty and the suffix
						// stays "001".
						string tiper="", detaliier="";
						for(int j=0;j<clienti.Length;j++)
						{
							string[] cls = clienti[j].Split(((char)9));
							if(date[0]==cls[0])
							{
								tiper=cls[1];
								detaliier=cls[2];
								for(int i=0;i<lst_tip.Items.Count;i++)
								{
									if(lst_tip.Items[i].SubItems[0].Text == cls[1])
									{
										tip = lst_tip.Items[i].SubItems[1].Text;
										break;
									}
								}
								break;
							}
						}
						punct = xmldoc.CreateElement("","Punct"+tip, "");
						puncte.AppendChild(punct);

						elemente = xmldoc.CreateElement("","X","");
						xmltext = xmldoc.CreateTextNode(date[11]);
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","Y","");
						xmltext = xmldoc.CreateTextNode(date[12]);
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","Adresa","");
						xmltext = xmldoc.CreateTextNode(date[2] + ";;4;");
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","Nume","");
						xmltext = xmldoc.CreateTextNode(date[0]);
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","Tip","");
						xmltext = xmldoc.CreateTextNode(tiper);
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","Telefon","");
						// Here the phone joins log fields 3 and 4 with '-'.
						xmltext = xmldoc.CreateTextNode(date[3]+"-"+date[4]);
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","Id","");
						xmltext = xmldoc.CreateTextNode("1");
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","Sigla","");
						xmltext = xmldoc.CreateTextNode("1");
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","WWW","");
						xmltext = xmldoc.CreateTextNode(@"www.vendor.example");
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);

						elemente = xmldoc.CreateElement("","detalii","");
						xmltext = xmldoc.CreateTextNode(@detaliier);
						elemente.AppendChild(xmltext);
						punct.AppendChild(elemente);
					}
				}
				sr.Close();
			}
			try
			{
				// A failure to save, such as a missing temp folder, or to load is swallowed
				// without a message, and the container is not updated.
				xmldoc.Save(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "puncte.xml");
				container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "puncte.xml",RichTextBoxStreamType.PlainText);
			}
			catch{}
	}

		private void xpButton4_Click(object sender, System.EventArgs e)
		{
			// Passing 0 marks a user click, so an FP request that is not valid shows the warning.
			show_puncte(0);
		}

		private void xpButton5_Click(object sender, System.EventArgs e)
		{
			// The button's own caption holds the state: exactly "View" shows lst_ev and xpButton6
			// and sets the caption to "Hide"; any other caption hides both and resets it to
			// "View".
			if(xpButton5.Text == "View")
			{
				lst_ev.Visible = true;
				xpButton6.Visible = true;
				xpButton5.Text = "Hide";
			}
			else
			{
				lst_ev.Visible = false;
				xpButton6.Visible = false;
				xpButton5.Text = "View";
			}
		}
	}
}
