/*
 * Loads the points of a selected group or program from a central server, places them on the
 * current city's map and hands them to the embedded Flash movie as an XML file. It also sends
 * geofence checks and renames to the central servers and refreshes the local list of central
 * geozones. Both view handlers rebuild the form's shared xmldoc, date, firme, firm, elemente and
 * xmltext fields from scratch and write temp/noduri.xml. They then set the movie's _root.temp path
 * before _root.varxml. Where pb[1] is non-empty its server is asked first, and server_selnodex is
 * the fallback or the second target. refreshgz fills temp/geozone_centrale.txt either from a MySQL
 * database or by downloading it, depending on pb[2].
 */
using System;
using System.Windows.Forms;
using System.Net.Mail;
using System.Net;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Xml;


using MySQLDriverCS;
using AxSHDocVw;
using GlacialComponents.Controls;
using ICSharpCode.SharpZipLib.Zip;

namespace SELNODEX
{
	public partial class geof_centrale : System.Windows.Forms.Form 
	{
		/// <summary>
		/// Shows the points of the group selected in lst_grup. It needs a selected group, at least
		/// one checked point type and a map name, and otherwise shows a message and stops.
		/// </summary>
		private void xpButton8_Click(object sender, System.EventArgs e)
		{
			if(lst_grup.SelectedItems.Count<1)
			{
				MessageBox.Show("Nu ati selectat nici un grup pentru a fi vizualizat");
				return;
			}

			if(lst_tip.CheckedItems.Count<1)
			{
				MessageBox.Show("Nu ati bifat nici un tip de punct pentru a fi vizualizat");
				return;
			}

			if(this.cbx_harta.Text.Length<1)
			{
				MessageBox.Show("Nu ati ales nici o harta");
				return;
			}
			// Checked codes are joined as ";a;b;" so that a lookup matches whole codes only. For
			// example, checking only 15 gives ";15;", which contains "5" but not ";5;".
			string tip=";";




			for(int i=0;i<lst_tip.Items.Count;i++)
			{
				if(lst_tip.Items[i].Checked)
					tip=tip+lst_tip.Items[i].SubItems[0].Text+";";
			}
			WebClient client = new WebClient();
			
			// getidgrup returns the id and status from pb[1] and then the id and status from
			// server_selnodex, where status "1" means a parenthesised reply was parsed. The group
			// file comes from pb[1] when its reply parsed and otherwise from server_selnodex, and
			// is saved as points/central_points/<group name>.txt.
			string[] puncte=getidgrup(lst_grup.SelectedItems[0].SubItems[0].Text);
			if(puncte[1]=="1")
				client.DownloadFile(pb[1]+"/central/upload/grupuri/"+puncte[0]+".txt",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+@"points"+Path.DirectorySeparatorChar+"central_points"+Path.DirectorySeparatorChar+lst_grup.SelectedItems[0].SubItems[0].Text+".txt");
			else 
				if(puncte[3]=="1")
				client.DownloadFile(server_selnodex+"/central/upload/grupuri/"+puncte[2]+".txt",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+@"points"+Path.DirectorySeparatorChar+"central_points"+Path.DirectorySeparatorChar+lst_grup.SelectedItems[0].SubItems[0].Text+".txt");
			// The file is read only when a server that replied also gave a positive id. For
			// example, {"","0","17","1"} passes on the second pair. Each int.Parse runs only after
			// its status check, so the empty id of a failed lookup is never parsed.
			if((puncte[1]=="1" && int.Parse(puncte[0])>0) || (puncte[3]=="1" && int.Parse(puncte[2])>0))
			{
				// The shared XML fields are replaced on every click, so the previous view's
				// document is discarded.
				xmldoc = new XmlDocument();
				xmlnode = xmldoc.CreateNode(XmlNodeType.XmlDeclaration,"","");
				xmldoc.AppendChild(xmlnode);
				date=xmldoc.CreateElement("","Data","");
				xmldoc.AppendChild(date);
				firme=xmldoc.CreateElement("","Firme","");
			 
				date.AppendChild(firme);
				StreamReader SR;
				string S;
				SR=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+"central_points"+Path.DirectorySeparatorChar+lst_grup.SelectedItems[0].SubItems[0].Text+".txt");
				S=null;
				int nr_inreg=0;
				while ((S=SR.ReadLine())!=null)
				{
				 	nr_inreg++;
					string[] sast=S.Split('\t');
					// A line with fewer than nine tab-separated columns ends the whole view. The
					// reader is closed and nothing is saved or sent to the movie, so points from
					// earlier lines are dropped too.
					if(sast.Length<9)
					{
						MessageBox.Show("Linia "+nr_inreg.ToString()+" din grupul "+lst_grup.SelectedItems[0].SubItems[0].Text+" este prost formatata. Pana la remedierea acestui fapt nu pot fi vizualizati clientii grupului. Daca nu puteti remedia acest fapt apelati la furnizorul soft-ului");
						SR.Close();
						return;
					}
					bool corect=false;
					string russx="";
					string russy="";
					// latlon_from_xy turns columns 3 and 4 into latitude and longitude, taking
					// column 1 as its third argument. xy_from_latlon then gives x and y relative
					// to oras.
					double[] xss=latlon_from_xy(double.Parse(sast[3]),double.Parse(sast[4]),sast[1]);
					double[] xy=xy_from_latlon(oras,xss[0],xss[1]);
					// Points outside the square from -76800 to 76800 on both axes are left out.
					// Points inside are rounded half to even, so 1234.5 becomes "1234".
					if (xy[0] >= -76800 && xy[0] <= 76800 && xy[1] >= -76800 && xy[1] <= 76800)
					{
						russx=Math.Round(xy[0]).ToString();
						russy=Math.Round(xy[1]).ToString();
						corect=true;
					}
					if(corect && tip.IndexOf(";"+sast[8]+";")>=0)
					{

						// The first lst_tip row whose code equals column 8 gives the element name
						// suffix. For example, suffix "004" yields an element named Firma004.
						string tipt="001";
						for(int i=0;i<lst_tip.Items.Count;i++)
						{
							if(lst_tip.Items[i].SubItems[0].Text==sast[8])
							{
								tipt=lst_tip.Items[i].SubItems[1].Text;
								break;
							}
						}

						firm=xmldoc.CreateElement("","Firma"+tipt,"");
						firme.AppendChild(firm);
						
						elemente=xmldoc.CreateElement("","X","");
						xmltext=xmldoc.CreateTextNode(russx);
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);

						elemente=xmldoc.CreateElement("","Y","");
						xmltext=xmldoc.CreateTextNode(russy);
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);

						elemente=xmldoc.CreateElement("","Adresa","");
						xmltext=xmldoc.CreateTextNode(sast[2]+";;4;");
						
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);

						elemente=xmldoc.CreateElement("","Nume","");
						xmltext=xmldoc.CreateTextNode(sast[0]);
						
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);

						elemente=xmldoc.CreateElement("","Tip","");
						xmltext=xmldoc.CreateTextNode("Sediu central");
						
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);
						
						elemente=xmldoc.CreateElement("","Telefon","");
						// Columns 5 and 6 are written as "d=<column 5>;t=<column 6>", for example
						// "d=a;t=b".
						xmltext=xmldoc.CreateTextNode("d="+sast[5]+";t="+sast[6]);
						
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);
						
						elemente=xmldoc.CreateElement("","Id","");
						xmltext=xmldoc.CreateTextNode("1");
						
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);
						
						elemente=xmldoc.CreateElement("","Sigla","");
						xmltext=xmldoc.CreateTextNode("1");
						
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);
						
						elemente=xmldoc.CreateElement("","WWW","");
						xmltext=xmldoc.CreateTextNode("ff");
						
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);
					}
				}
				SR.Close();
				// Both view handlers save to the same temp/noduri.xml, so each view overwrites the
				// file of the one before.
				xmldoc.Save(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"noduri.xml");
				// The path is set before _root.varxml becomes "gata", so the movie already has the
				// new path when it is told the file is ready.
				axShockwaveFlash1.SetVariable("_root.temp",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"noduri.xml");
				axShockwaveFlash1.SetVariable("_root.varxml","gata");
			}
			else
			{
				// Reached when neither server gave a parsed reply with a positive id.
				MessageBox.Show("Eroare de conectare la serverele centrale!");
				return;
			}

		}
		/// <summary>
		/// Checks or unchecks every row of lst_tip to match checkBox1.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox1.Checked)
				for(int i=0;i<lst_tip.Items.Count;i++)
				{
					lst_tip.Items[i].Checked=true;
				}
			else
				for(int i=0;i<lst_tip.Items.Count;i++)
				{
					lst_tip.Items[i].Checked=false;
				}
		}
		/// <summary>
		/// Shows the points of the program selected in lst_prog, with the same checks and XML
		/// layout as the group view.
		/// </summary>
		private void xpButton9_Click(object sender, System.EventArgs e)
		{
			if(lst_prog.SelectedItems.Count<1)
			{
				MessageBox.Show("Nu ati selectat nici un program pentru a fi vizualizat");
				return;
			}
			if(lst_tip.CheckedItems.Count<1)
			{
				MessageBox.Show("Nu ati bifat nici un tip de punct pentru a fi vizualizat");
				return;
			}
			if(this.cbx_harta.Text.Length<1)
			{
				MessageBox.Show("Nu ati ales nici o harta");
				return;
			}
			string tip=";";




			for(int i=0;i<lst_tip.Items.Count;i++)
			{
				if(lst_tip.Items[i].Checked)
					tip=tip+lst_tip.Items[i].SubItems[0].Text+";";
			}
			WebClient client = new WebClient();
			string idprog="";
			if(pb[1].Length>0)
			{
				// The program id is the text between the first "(" and the first ")" of the
				// getidprog.php reply. For example, "ok(25)" gives "25". The file is saved as
				// points/programe_centrale/<program name>.txt.
				idprog=postPage(pb[1]+"/central/getidprog.php","nume="+lst_prog.SelectedItems[0].SubItems[0].Text+"&firma="+firma);
				if(idprog.IndexOf("(")>=0 && idprog.IndexOf(")")>idprog.IndexOf("("))
				{
					idprog=idprog.Substring(idprog.IndexOf("(")+1,idprog.IndexOf(")")-idprog.IndexOf("(")-1);
					client.DownloadFile(pb[1]+"/central/upload/programe/"+idprog+".txt",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+@"points"+Path.DirectorySeparatorChar+"programe_centrale"+Path.DirectorySeparatorChar+lst_prog.SelectedItems[0].SubItems[0].Text+".txt");
				}
				else
					idprog="";
			}
			// server_selnodex is asked when pb[1] is empty or its reply did not parse. A reply of
			// "()" also leaves the id empty and so falls through to here.
			if(idprog=="")
			{
				idprog=postPage(server_selnodex+"/central/getidprog.php","nume="+lst_prog.SelectedItems[0].SubItems[0].Text+"&firma="+firma);
				if(idprog.IndexOf("(")>=0 && idprog.IndexOf(")")>idprog.IndexOf("("))
				{
					idprog=idprog.Substring(idprog.IndexOf("(")+1,idprog.IndexOf(")")-idprog.IndexOf("(")-1);
					client.DownloadFile(server_selnodex+"/central/upload/programe/"+idprog+".txt",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+@"points"+Path.DirectorySeparatorChar+"programe_centrale"+Path.DirectorySeparatorChar+lst_prog.SelectedItems[0].SubItems[0].Text+".txt");
				}
				else
					idprog="";
			}
			// Unlike the group view, the id is not compared with zero, and any non-empty text
			// opens the downloaded file.
			if(idprog!="")
			{
				xmldoc = new XmlDocument();
				xmlnode = xmldoc.CreateNode(XmlNodeType.XmlDeclaration,"","");
				xmldoc.AppendChild(xmlnode);
				date=xmldoc.CreateElement("","Data","");
				xmldoc.AppendChild(date);
				firme=xmldoc.CreateElement("","Firme","");
			 
				date.AppendChild(firme);
				StreamReader SR;
				string S;
				SR=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+"programe_centrale"+Path.DirectorySeparatorChar+lst_prog.SelectedItems[0].SubItems[0].Text+".txt");
				S=null;
				int nr_inreg=0;
				while ((S=SR.ReadLine())!=null)
				{
				 	nr_inreg++;
					string[] sast=S.Split('\t');
					// As in the group view, one short line ends the whole view without saving
					// anything.
					if(sast.Length<9)
					{
						MessageBox.Show("Linia "+nr_inreg.ToString()+" din grupul "+lst_prog.SelectedItems[0].SubItems[0].Text+" este prost formatata. Pana la remedierea acestui fapt nu pot fi vizualizati clientii grupului. Daca nu puteti remedia acest fapt apelati la furnizorul soft-ului");
						SR.Close();
						return;
					}
					bool corect=false;
					string russx="";
					string russy="";
					// Here columns 3 and 4 are used directly as latitude and longitude, without
					// the conversion through column 1.
					double[] xy=xy_from_latlon(oras,double.Parse(sast[3]),double.Parse(sast[4]));
					if (xy[0] >= -76800 && xy[0] <= 76800 && xy[1] >= -76800 && xy[1] <= 76800)
					{
						russx=Math.Round(xy[0]).ToString();
						russy=Math.Round(xy[1]).ToString();
						corect=true;
					}
					if(corect && tip.IndexOf(";"+sast[8]+";")>=0)
					{

						string tipt="001";
						for(int i=0;i<lst_tip.Items.Count;i++)
						{
							if(lst_tip.Items[i].SubItems[0].Text==sast[8])
							{
								tipt=lst_tip.Items[i].SubItems[1].Text;
								break;
							}
						}

						firm=xmldoc.CreateElement("","Firma"+tipt,"");
						firme.AppendChild(firm);
						
						elemente=xmldoc.CreateElement("","X","");
						xmltext=xmldoc.CreateTextNode(russx);
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);

						elemente=xmldoc.CreateElement("","Y","");
						xmltext=xmldoc.CreateTextNode(russy);
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);

						elemente=xmldoc.CreateElement("","Adresa","");
						xmltext=xmldoc.CreateTextNode(sast[2]+";;4;");
						
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);

						elemente=xmldoc.CreateElement("","Nume","");
						xmltext=xmldoc.CreateTextNode(sast[0]);
						
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);

						elemente=xmldoc.CreateElement("","Tip","");
						xmltext=xmldoc.CreateTextNode("Sediu central");
						
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);
						
						elemente=xmldoc.CreateElement("","Telefon","");
						xmltext=xmldoc.CreateTextNode("d="+sast[5]+";t="+sast[6]);
						
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);
						
						elemente=xmldoc.CreateElement("","Id","");
						xmltext=xmldoc.CreateTextNode("1");
						
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);
						
						elemente=xmldoc.CreateElement("","Sigla","");
						xmltext=xmldoc.CreateTextNode("1");
						
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);
						
						elemente=xmldoc.CreateElement("","WWW","");
						xmltext=xmldoc.CreateTextNode("ff");
						
						elemente.AppendChild(xmltext);
						firm.AppendChild(elemente);
					}
				}
				SR.Close();
				xmldoc.Save(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"noduri.xml");
				axShockwaveFlash1.SetVariable("_root.temp",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"noduri.xml");
				axShockwaveFlash1.SetVariable("_root.varxml","gata");
			}
			else
			{
				MessageBox.Show("Eroare de conectare la serverele centrale!");
				return;
			}

		}

		/// <summary>
		/// Opens the new-geofence dialog modally and passes this form to it.
		/// </summary>
		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			newgeof_central newgref=new newgeof_central(this);
			newgref.ShowDialog();
		}
		/// <summary>
		/// Asks vergeof.php about the geofence name for this firma and returns the raw reply text.
		/// Only one server is asked: pb[1] when it is non-empty, otherwise server_selnodex.
		/// </summary>
		internal string verificaregeof(string nume)
		{
			string allok="";
			if(pb[1].Length>0)
			{
				allok=postPage(pb[1]+"/central/vergeof.php","firma="+firma+"&geof="+nume);
			}
			else
			{
				allok=postPage(server_selnodex+"/central/vergeof.php","firma="+firma+"&geof="+nume);
			}
			return allok;
		}
		/// <summary>
		/// Sends the rename to pb[1] when it is non-empty and always to server_selnodex, then
		/// returns both replies tagged SP: and SC:. With two "ok" replies the result is
		/// "SP:ok;SC:ok". With pb[1] empty it is ";SC:ok".
		/// </summary>
		internal string renamegeof(string oldnume,string newnume)
		{
			string parbent="";
			if(pb[1].Length>0)
			parbent="SP:"+postPage(pb[1]+"/central/rengeof.php","firma="+firma+"&oldgeof="+oldnume+"&newgeof="+newnume);
			
			string storsec="SC:"+postPage(server_selnodex+"/central/rengeof.php","firma="+firma+"&oldgeof="+oldnume+"&newgeof="+newnume);

			return parbent+";"+storsec;
		}

		/// <summary>
		/// Opens the rename dialog with the current geofence name filled in as the old name.
		/// </summary>
		private void xpButton4_Click(object sender, System.EventArgs e)
		{
			rengeof_central rengref=new rengeof_central(this);
			rengref.oldnume.Text=this.cbx_geof.Text;
			rengref.ShowDialog();
			return;

		}


		
/// <summary>
/// Writes the firma's central geozones to temp/geozone_centrale.txt, one name, map and type per
/// line. A non-empty pb[2] reads the database directly, and only the value "mysql" does anything
/// there. An empty pb[2] downloads the file from pb[1] or server_selnodex.
/// </summary>
private void refreshgz()
{
	// Field 0 holds the user and field 1 the password. Only the download branches use them.
	string[] usloggeof = upsloggeofpuncte.Split('\t');
	if(pb[2].Length>0)
	{
		if(pb[2]=="mysql")
		{
		
			try
			{
				// The connection string takes the four sbaza entries in order.
				conexiune = new MySQLDriverCS.MySQLConnection(new
					MySQLDriverCS.MySQLConnectionString(sbaza[0]
					, sbaza[1], sbaza[2], sbaza[3]).AsString);
				conexiune.Open();
				try
				{
					// The sql_mode change is tried first. If it fails, the error is ignored and
					// the query still runs.
					MySQLDriverCS.MySQLCommand sSql= new MySQLDriverCS.MySQLCommand("SET SESSION sql_mode=ALLOW_INVALID_DATES", conexiune);
					sSql.ExecuteNonQuery();
					sSql.Dispose();

				}
				catch
				{
				}

				try
				{
					using(StreamWriter clt=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"geozone_centrale.txt"))
					{
					// Backslashes are doubled before quotes are escaped, so the backslash added in
					// front of a quote is not doubled again. For example, a'b becomes a\'b and a\b
					// becomes a\\b. In the other order a'b would become a\\'b, which ends the
					// string literal early.
					string firmasql=(firma ?? "").Replace("\\","\\\\").Replace("'","\\'");
					MySQLDriverCS.MySQLCommand sSql= new MySQLDriverCS.MySQLCommand(
						"select distinct denumire,harta,tip from geozone where firma='"+firmasql+"' order by denumire", conexiune);
					MySQLDriverCS.MySQLDataReader sendreader = sSql.ExecuteReaderEx();
					while(sendreader.Read())
					{

						// Each row is written as three tab-joined fields and flushed at once.
						clt.WriteLine(sendreader.GetString(0)+"\t"+sendreader.GetString(1)+"\t"+sendreader.GetString(2));
						clt.Flush();
					}
					sendreader.Close();
					sSql.Dispose();
					clt.Close();

					}
				}
				catch (Exception ex)
				{
					// A query or file error is reported here, and the connection is still closed
					// below.
					MessageBox.Show("Eroare1:\r\n"+ex.ToString());
					
				}

				
				conexiune.Close();
				conexiune.Dispose();
			}
			catch (Exception ex)
			{
				// Reached when opening or closing the connection fails.
				MessageBox.Show("Eroare2:\r\n"+ex.ToString());
			}
		}
	}
	else
	{
		if(pb[1].Length>0)
		{
			WebClient client = new WebClient();
					// User and password are URL-escaped, and the download replaces any earlier
					// geozone_centrale.txt.
					client.DownloadFile(pb[1]+"/central/getgeozone.php?user="+Uri.EscapeDataString(usloggeof[0])+"&pass="+Uri.EscapeDataString(usloggeof[1])+"&firma="+firma,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"geozone_centrale.txt");

		}
		else
		{
			WebClient client = new WebClient();
			client.DownloadFile(server_selnodex+"/central/getgeozone.php?user="+Uri.EscapeDataString(usloggeof[0])+"&pass="+Uri.EscapeDataString(usloggeof[1])+"&firma="+firma,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"geozone_centrale.txt");

		}
	}
}



	}
}
