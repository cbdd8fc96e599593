/*
 * Converts between geographic coordinates and plane coordinates on named maps, and opens an edit
 * dialog for the selected row of listView1. xy_from_latlon and latlon_from_xy switch on the same
 * map names and pass the same parameter set for each named map to rototrans and inv_rototrans, so
 * a point converted one way can be converted back. Names whose second character is '-' use a
 * linear mapping around the centre that centru_zona returns. button3_Click fills
 * Edit_puncte_centrale from the row's subitems and from two tab-separated text files in the
 * current directory. gauss_Krassovsky turns Gauss plane coordinates on the Krassovsky ellipsoid
 * back into latitude and longitude.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;


namespace SELNODEX
{
	/// <summary>
	/// Summary description for geofpunctecentrale.
	/// </summary>
	public partial class geofpunctecentrale : System.Windows.Forms.Form
	{
		/// <summary>
		/// Chooses a parameter set by map name and returns a two-element plane coordinate.
		/// Longitude is passed to rototrans before latitude. An unlisted name whose second
		/// character is not '-' returns {0,0}. A name shorter than two characters makes Substring
		/// throw ArgumentOutOfRangeException, and a null name reaches the default branch and throws
		/// NullReferenceException.
		/// </summary>
		internal double[] xy_from_latlon(string localitate, double latitudine, double longitudine)
		{
			switch(localitate)
			{
				case "Romania":
				{
					// rototranslate Braila
					return rototrans(longitudine,latitudine,90200.06,165414.52,4.466,6.420000,0,0,0,"S");
				}
				case "Moldova":
				{
					// rototranslate Iasi
					return rototrans(longitudine,latitudine,102600,169200,8.5333333,12.8,0,0,0,"S");
				}
				case "Austria":
				{
					// rototranslate Viena
					return rototrans(longitudine,latitudine,48600,170400,5.333333333,8,0,0,0,"S");
				}
				// Has no counterpart in latlon_from_xy, where "Europa" reaches the default branch
				// and comes back as {0,0}.
				case "Europa":
				{
					//GEOF
					double d=0.030626154;
					// Distances from the point to three fixed reference points, computed by
					// dis_2p; the same formula is reused for each of the three.
					double s_a=dis_2p(latitudine,longitudine,129652.85,-20180.76);
					double s_b=dis_2p(latitudine,longitudine,221413.17,85580.1);
					double s_c=dis_2p(latitudine,longitudine,174326.96,54412.52);
					// Differences of squared distances (to the second and third reference points,
					// each minus the first), scaled by d², offset by a constant and halved.
					double s_a1=((s_b*s_b-s_a*s_a)*d*d+2369160663)/2;
					double s_a2=((s_c*s_c-s_a*s_a)*d*d+4668675400)/2;
					double[] xyform=new double[2];
					// A fixed 2x2 linear combination of s_a1 and s_a2 gives x in xyform[0] and y
					// in xyform[1].
					xyform[0]=s_a1*0.000018162985-s_a2*0.000041385113;
					xyform[1]=s_a1*0.0000319625063-s_a2*0.0000432052854;
					return xyform;
				}
				case "AlbaIulia":
				{
					// rototranslate AlbaIulia
					return rototrans(longitudine,latitudine,84877,165885.50,538,777,64,39,60,"D");
				}
				case "Arad":
				{
					// rototranslate arad
					return rototrans(longitudine,latitudine,76743.70957,166235.6887,307.0527077,439.6496919,0,0,0,"S");
				}
				case "Bacau":
				{
					// rototranslate bacau
					return rototrans(longitudine,latitudine,96871,167632.40,519,755,31,0,0,"D");
				}
				case "BaiaMare":
				{
					// rototranslate baimare
					return rototrans(longitudine,latitudine,84871,171563.50,472,700,0,0,0,"S");
				}
				case "Botosani":
				{
					// rototranslate botosani
					return rototrans(longitudine,latitudine,95970,171902.40,569,847,8,0,0,"D");
				}
				case "Braila":
				{
					// rototranslate braila
					return rototrans(longitudine,latitudine,100651,162989,376,535,90,22,0,"D");
				}
				case "Brasov":
				{
					// rotototrans brasov
					return rototrans(longitudine,latitudine,92194.26,164303.62,430,608,0,30,0,"S");
				}
				case "Bucharest":
				{
					// rototranslate bucuresti
					return rototrans(longitudine,latitudine,93975.2,159980.48,141.3,196,0,0,0,"S");
				}
				case "Buzau":
				{
					// rototranslate buzau
					return rototrans(longitudine,latitudine,96520,162538,473,670,17,0,0,"S");
				}
				case "Calarasi":
				{
					// rototranslate calarasi
					return rototrans(longitudine,latitudine,98391.23,159120.90,489.15,489.15,0,0,0,"S");
				}
				case "Cluj":
				{
					// rototranslate cluj
					return rototrans(longitudine,latitudine,85013,168348,238,348,2,0,0,"S");
				}
				case "Constanta":
				{
					// rototranslate constanta
					return rototrans(longitudine,latitudine,103056.7600,159003.3592,336.1167252,336.097092,0,0,0,"S");
				}
				case "Craiova":
				{
					// rototranslate craiova
					return rototrans(longitudine,latitudine,85672.5,159550.2,493,620,3,0,0,"D");
				}
				case "Deva":
				{
					// rototranslate deva
					return rototrans(longitudine,latitudine,82467.4,165160.0210,559.020000,557.1,0, 0,0,"S");
				}
				case "DrobetaTurnuSeverin":
				{
					// rototranslate drobetaturnu severin
					return rototrans(longitudine,latitudine,81575.3,160669.5,880,1190,0,30,0,"D");
				}
				case "Focsani":
				{
					// rototranslate focsani
					return rototrans(longitudine,latitudine,97860.50,164509.50,710,1017,0,0,0,"S");
				}
				case "Galati":
				{
					// rototranslate galati
					return rototrans(longitudine,latitudine,100968.34,163572.65,216.754,310.894,0,30,0,"S");
				}
				case "Iasi":
				{
					// rototranslate iasi
					return rototrans(longitudine,latitudine,99320,169776,352,520,1,0,0,"S");
				}
				case "Medgidia":
				{
					// rototranslate medgidia
					return rototrans(longitudine,latitudine,101812.3,159288.8,665,928,1,50,0,"S");
				}
				case "MiercureaCiuc":
				{
					// rototranslate miercurea ciuc
					return rototrans(longitudine,latitudine,92901.6,166882.8,469,680,0,40,0,"S");
				}
				case "Oradea":
				{
					// rototranslate oradea
					return rototrans(longitudine,latitudine,78980,169438,330,485,1,0,0,"S");
				}
				case "PiatraNeamt":
				{
					// rototranslate piatra neamt
					return rototrans(longitudine,latitudine,94958,168947,536,785,1,25,0,"S");
				}
				case "Pitesti":
				{
					// rototranslate pitesti
					return rototrans(longitudine,latitudine,89591.80,161424.60,269,379,0,0,0,"S");
				}
				case "Ploiesti":
				{
					// rototranslate ploiesti
					return rototrans(longitudine,latitudine,93680.2,161775,478,675,1,0,0,"S");
				}
				case "Resita":
				{
					// rototranslate resita
					return rototrans(longitudine,latitudine,78868.5,163110.89,376,535,1,50,0,"D");
				}
				case "SatuMare":
				{
					// rototranslate satu-mare
					return rototrans(longitudine,latitudine,82361,172021,527,785,1,0,0,"D");
				}
				case "SfantuGheorghe":
				{
					// rotototrans sg
					return rototrans(longitudine,latitudine,92834.5,165118.5,623,895,0,25,0,"S");
				}
				case "Sibiu":
				{
					// rototranslate sibiu
					return rototrans(longitudine,latitudine,86930.6,164845.2,516 ,740,0,0,0,"S");
				}
				case "Suceava":
				{
					// rototranslate suceava
					return rototrans(longitudine,latitudine,94560.9,171601,393,584,2,0,0,"S");
				}
				case "Targoviste":
				{
					// rototranslate targoviste
					return rototrans(longitudine,latitudine,91672,161737,616,870,0,0,0,"S");
				}
				case "TarguJiu":
				{
					// rototranslate targu jiu
					return rototrans(longitudine,latitudine,83782.06,162144.6,448.04,448,0,0,0,"S");
				}
				case "TarguMures":
				{
					// rototranslate targu mures
					return rototrans(longitudine,latitudine,88403,167559,413,600,1,45,0,"D");
				}
				case "Timisoara":
				{
					// rototranslate timisoara
					return rototrans(longitudine,latitudine,76402.20605,164694.6711,302.9206741,436.7967853,0,0,0,"S");
				}
				case "Tulcea":
				{
					// rototranslate tulcea
					return rototrans(longitudine,latitudine,103678.8300,162640.9200,670.459928,1300.863419,2,0,0,"D");
				}
				case "Vaslui":
				{
					// rototranslate vaslui
					return rototrans(longitudine,latitudine,99817,167894,1202,1750,5,0,0,"D");
				}
				case "Zalau":
				{
					// rototranslate zalau
					return rototrans(longitudine,latitudine,83018,169870,676,995,2,0,0,"S");
				}

				case  "Giurgiu":
				{
					//rototranslate GIURGIU
					return rototrans(longitudine,latitudine,93460.88398,158052.5464,557.812,557.5,0,0,0,"S");
				}
				case "Campina":
				{
					//rototranslate CAMPINA
					return rototrans(longitudine,latitudine,92622.39377,162466.2310,672.2834375,671.641791,0,0,0,"S");
				}
				case "Mangalia":
				{
					//rototranslate MANGALIA
					return rototrans(longitudine,latitudine,102874.0674,157745.8802,675.884682,671.3985279,0,0,0,"S");
				}
				case "RamnicuValcea":
				{
					//rototranslate RAMNICUVALCEA
					return rototrans(longitudine,latitudine,87787.4214,162340.6751,448.1321839,447.8096021,0,0,0,"S");
				}
				case "Alexandria":
				{
					//rototranslate ALEXANDRIA
					return rototrans(longitudine,latitudine,91183.14,158310.54,767.71,768.16,0,0,0,"S");
				}
				case "Cernavoda":
				{
					//rototranslate CERNAVODA
					return rototrans(longitudine,latitudine,100896.83,159620.39,669.49,672.38,0,0,0,"S");
				}
				case "EforieNord":
				{
					//rototranslate EFORIENORD
					return rototrans(longitudine,latitudine,103091.17,158603.33,1119.88,1119.18,0,0,0,"S");
				}
				case "EforieSud":
				{
					//rototranslate EFORIESUD
					return rototrans(longitudine,latitudine,103125.68,158500.43,1138.07,1122.11,0,0,0,"S");
				}
				case "Navodari":
				{
					//rototranslate NAVODARI
					return rototrans(longitudine,latitudine,102976.86,159562.71,661.05,672.68,0,0,0,"S");
				}
				case "Bistrita":
				{
					//rototranslate BISTRITA
					return rototrans(longitudine,latitudine,88186.21,169692.49,447.87,447.86,0,0,0,"S");
				}
				case "Babadag":
				{
					//rototranslate BABADAG
					return rototrans(longitudine,latitudine,103388.28,161632.08,672.05,671.84,0,0,0,"S");
				}

				// Linear zone mapping: x = (lon - centreLon)*256/3 and y = (centreLat - lat)*128,
				// so y grows southward. For example, a point 0.5 degrees south and 0.3 degrees
				// east of the centre gives x = 25.6 and y = 64.
				default:

				{
					// provisoriu, maps in zone
					if (localitate.Substring(1,1)=="-")
					{
						// Uses target[0] as the centre latitude and target[1] as the centre
						// longitude; latlon_from_xy reads it in the same order.
						double[] target=centru_zona(localitate,1);
						double[] otpt=new double[2];
						otpt[0]=(longitudine-target[1])*256/3;
						otpt[1]=(target[0]-latitudine)*128;
						return otpt;
					}

					break;
				}
			}
			// A new double[2] holds zeros, so callers get {0,0} and cannot tell it apart from a
			// real point at the origin.
			double[] mm=new double[2];
			return mm;
		}
		/// <summary>
		/// Inverse of xy_from_latlon. Each case must keep exactly the parameters of its forward
		/// case, or round trips will drift. Unknown names, including "Europa", return {0,0} through
		/// the same fallback.
		/// </summary>
		internal double[] latlon_from_xy(double xx,double yy, string harta)
		{
			switch(harta)
			{
				case "Romania":
				{
					// Takes plane x and y in that order; the forward call takes longitude first.
					return inv_rototrans(xx,yy,90200.06,165414.52,4.466,6.420000,0,0,0,"S");
				}
				case "Moldova":
				{
					return inv_rototrans(xx,yy,102600,169200,8.5333333,12.8,0,0,0,"S");
				}
				case "Austria":
				{
					// rototranslate viena
					return inv_rototrans(xx,yy,48600,170400,5.333333333,8,0,0,0,"S");
				}
				case "AlbaIulia":
				{
					return inv_rototrans(xx,yy,84877,165885.50,538,777,64,39,60,"D");
				}
				case "Arad":
				{
					return inv_rototrans(xx,yy,76743.70957,166235.6887,307.0527077,439.6496919,0,0,0,"S");
				}
				case "Bacau":
				{
					return inv_rototrans(xx,yy,96871,167632.40,519,755,31,0,0,"D");
				}
				case "BaiaMare":
				{
					return inv_rototrans(xx,yy,84871,171563.50,472,700,0,0,0,"S");
				}
				case "Botosani":
				{
					return inv_rototrans(xx,yy,95970,171902.40,569,847,8,0,0,"D");
				}
				case "Braila":
				{
					return inv_rototrans(xx,yy,100651,162989,376,535,90,22,0,"D");
				}
				case "Brasov":
				{
					return inv_rototrans(xx,yy,92194.26,164303.62,430,608,0,30,0,"S");
				}
				case "Bucharest":
				{
					return inv_rototrans(xx,yy,93975.2,159980.48,141.3,196,0,0,0,"S");
				}
				case "Buzau":
				{
					return inv_rototrans(xx,yy,96520,162538,473,670,17,0,0,"S");
				}
				case "Calarasi":
				{
					return inv_rototrans(xx,yy,98391.23,159120.90,489.15,489.15,0,0,0,"S");
				}
				case "Cluj":
				{
					return inv_rototrans(xx,yy,85013,168348,238,348,2,0,0,"S");
				}
				case "Constanta":
				{
					return inv_rototrans(xx,yy,103056.7600,159003.3592,336.1167252,336.097092,0,0,0,"S");
				}
				case "Craiova":
				{
					return inv_rototrans(xx,yy,85672.5,159550.2,493,620,3,0,0,"D");
				}
				case "Deva":
				{
					return inv_rototrans(xx,yy,82467.4,165160.0210,559.0200000,557.1,0, 0,0,"S");
				}
				case "DrobetaTurnuSeverin":
				{
					return inv_rototrans(xx,yy,81575.3,160669.5,880,1190,0,30,0,"D");
				}
				case "Focsani":
				{
					return inv_rototrans(xx,yy,97860.50,164509.50,710,1017,0,0,0,"S");
				}
				case "Galati":
				{
					return inv_rototrans(xx,yy,100968.34,163572.65,216.754,310.894,0,30,0,"S");
				}
				case "Iasi":
				{
					return inv_rototrans(xx,yy,99320,169776,352,520,1,0,0,"S");
				}
				case "Medgidia":
				{
					return inv_rototrans(xx,yy,101812.3,159288.8,665,928,1,50,0,"S");
				}
				case "MiercureaCiuc":
				{
					return inv_rototrans(xx,yy,92901.6,166882.8,469,680,0,40,0,"S");
				}
				case "Oradea":
				{
					return inv_rototrans(xx,yy,78980,169438,330,485,1,0,0,"S");
				}
				case "PiatraNeamt":
				{
					return inv_rototrans(xx,yy,94958,168947,536,785,1,25,0,"S");
				}
				case "Pitesti":
				{
					return inv_rototrans(xx,yy,89591.80,161424.60,269,379,0,0,0,"S");
				}
				case "Ploiesti":
				{
					return inv_rototrans(xx,yy,93680.2,161775,478,675,1,0,0,"S");
				}
				case "Resita":
				{
					return inv_rototrans(xx,yy,78868.5,163110.89,376,535,1,50,0,"D");
				}
				case "SatuMare":
				{
					return inv_rototrans(xx,yy,82361,172021,527,785,1,0,0,"D");
				}
				case "SfantuGheorghe":
				{
					return inv_rototrans(xx,yy,92834.5,165118.5,623,895,0,25,0,"S");
				}
				case "Sibiu":
				{
					return inv_rototrans(xx,yy,86930.6,164845.2,516 ,740,0,0,0,"S");
				}
				case "Suceava":
				{
					return inv_rototrans(xx,yy,94560.9,171601,393,584,2,0,0,"S");
				}
				case "Targoviste":
				{
					return inv_rototrans(xx,yy,91672,161737,616,870,0,0,0,"S");
				}
				case "TarguJiu":
				{
					return inv_rototrans(xx,yy,83782.06,162144.6,448.04,448,0,0,0,"S");
				}
				case "TarguMures":
				{
					return inv_rototrans(xx,yy,88403,167559,413,600,1,45,0,"D");
				}
				case "Timisoara":
				{
					return inv_rototrans(xx,yy,76402.20605,164694.6711,302.9206741,436.7967853,0,0,0,"S");
				}
				case "Tulcea":
				{
					return inv_rototrans(xx,yy,103678.8300,162640.9200,670.459928,1300.863419,2,0,0,"D");
				}
				case "Vaslui":
				{
					return inv_rototrans(xx,yy,99817,167894,1202,1750,5,0,0,"D");
				}
				case "Zalau":
				{
					return inv_rototrans(xx,yy,83018,169870,676,995,2,0,0,"S");
				}
				case  "Giurgiu":
				{
					//rototranslate GIURGIU
					return inv_rototrans(xx,yy,93460.88398,158052.5464,557.812,557.5,0,0,0,"S");
				}
				case "Campina":
				{
					//rototranslate CAMPINA
					return inv_rototrans(xx,yy,92622.39377,162466.2310,672.2834375,671.641791,0,0,0,"S");
				}
				case "Mangalia":
				{
					//rototranslate MANGALIA
					return inv_rototrans(xx,yy,102874.0674,157745.8802,675.884682,671.3985279,0,0,0,"S");
				}
				case "RamnicuValcea":
				{
					//rototranslate RAMNICUVALCEA
					return inv_rototrans(xx,yy,87787.4214,162340.6751,448.1321839,447.8096021,0,0,0,"S");
				}
				case "Alexandria":
				{
					//rototranslate ALEXANDRIA
					return inv_rototrans(xx,yy,91183.14,158310.54,767.71,768.16,0,0,0,"S");
				}
				case "Cernavoda":
				{
					//rototranslate CERNAVODA
					return inv_rototrans(xx,yy,100896.83,159620.39,669.49,672.38,0,0,0,"S");
				}
				case "EforieNord":
				{
					//rototranslate EFORIENORD
					return inv_rototrans(xx,yy,103091.17,158603.33,1119.88,1119.18,0,0,0,"S");
				}
				case "EforieSud":
				{
					//rototranslate EFORIESUD
					return inv_rototrans(xx,yy,103125.68,158500.43,1138.07,1122.11,0,0,0,"S");
				}
				case "Navodari":
				{
					//rototranslate NAVODARI
					return inv_rototrans(xx,yy,102976.86,159562.71,661.05,672.68,0,0,0,"S");
				}
				case "Bistrita":
				{
					//rototranslate BISTRITA
					return inv_rototrans(xx,yy,88186.21,169692.49,447.87,447.86,0,0,0,"S");
				}
				case "Babadag":
				{
					//rototranslate BABADAG
					return inv_rototrans(xx,yy,103388.28,161632.08,672.05,671.84,0,0,0,"S");
				}
				// The zone branch returns latitude at index 0 and longitude at index 1, undoing
				// the forward formulas.
				default:
				{
					// provisoriu, maps in zone
					if (harta.Substring(1,1)=="-")
					{
						double[] cen=centru_zona(harta,1);
						// Inverts y = (centreLat - lat)*128. With yy = 64 this gives centre - 0.5,
						// and with xx = 25.6 the next line gives centre + 0.3, matching the
						// forward example.
						double latitudine=cen[0]-yy/128;
						double longitudine=xx*3/256+cen[1];
						double[] tota=new double[2];
						tota[0]=latitudine;tota[1]=longitudine;
						return tota;
					}
				

					break;
				}
			}
			double[] b=new double[2];
			return b;
		}
		/// <summary>
		/// Copies the selected row into a new Edit_puncte_centrale and shows it modally. Column
		/// layout used: 0 name, 1 label9, 2 "county#address", 3 x, 4 y, 5 distance, 6 time, 7
		/// details, 8 point type, 9 and 10 plat/plon, 11 to 20 p1 to p10. Every exception inside
		/// the try is swallowed by the empty catch, so a short row or a malformed file just stops
		/// the dialog from opening.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
		 	if (listView1.SelectedItems.Count<1)
			{
				MessageBox.Show("No item selected");
				return;
			}
			try
			{
				
				Edit_puncte_centrale editview=new Edit_puncte_centrale(this);
				editview.nume.Text=listView1.SelectedItems[0].SubItems[0].Text;
				editview.label9.Text=listView1.SelectedItems[0].SubItems[1].Text;
				editview.x.Text=listView1.SelectedItems[0].SubItems[3].Text;
				editview.y.Text=listView1.SelectedItems[0].SubItems[4].Text;
				editview.distanta.Text=listView1.SelectedItems[0].SubItems[5].Text;
				editview.timp.Text=listView1.SelectedItems[0].SubItems[6].Text;
				editview.detalii.Text=listView1.SelectedItems[0].SubItems[7].Text;
				editview.plat=listView1.SelectedItems[0].SubItems[9].Text;
				editview.plon=listView1.SelectedItems[0].SubItems[10].Text;
				// Gives the dialog the row's position in listView1, alongside its copied values.
				editview.indexul=listView1.SelectedIndices[0];
				// populate here tippunct combobox
				for(int i=0;i<tippunct.Items.Count;i++)
					editview.tippunct.Items.Add(tippunct.Items[i].ToString());


				// Set after the type choices are copied, so the combo already holds the entries
				// when the text is assigned.
				editview.tippunct.Text=listView1.SelectedItems[0].SubItems[8].Text;
				
				
				// populez judet combobox
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"judete.txt"))
				{
					// Each line of judete.txt is split on tabs, and only the first field becomes a
					// county choice.
					StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"judete.txt");
					string inp;
					inp=null;
					while((inp=sr.ReadLine())!=null)
					{
						editview.judet.Items.Add(inp.Split('\t')[0]);
					}
					sr.Close();

				}
				else
				{
					// Close() only closes this form; the method keeps running and still reaches
					// ShowDialog.
					MessageBox.Show("The judete.txt file was moved, removed or renamed unauthorised!");
					Close();
				}
				// The address column may hold "county#address". "Cluj#Str 1" gives county "Cluj"
				// and address "Str 1". Any part after a second '#' is dropped, and with no '#' the
				// county is left empty.
				if(listView1.SelectedItems[0].SubItems[2].Text.IndexOf("#")>=0)
				{
					editview.adresa.Text = listView1.SelectedItems[0].SubItems[2].Text.Split('#')[1];
					editview.judet.Text=listView1.SelectedItems[0].SubItems[2].Text.Split('#')[0];
				}
				else
				{
					editview.adresa.Text = listView1.SelectedItems[0].SubItems[2].Text;
					editview.judet.Text="";
				}
				// populez controalele de date pentru numar proprietati in functie de fisierul proprietati_centrale
				
				string puipuiulccoli="";
				// Property slot numbers (1 to 10) found for special labels. Zero means the label
				// was not found.
				int codind, suind, telind,pcind,paroind,codalarmind;
				codind=0;suind=0;telind=0;pcind=0;paroind=0;codalarmind=0;
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt"))
				{
					// Each line is "Pn<TAB>label<TAB>details". For lines P1 to P10, a line with
					// fewer than three fields throws IndexOutOfRangeException at explode[2]. Any
					// line with a single field throws at explode[1] below. Both abort the dialog
					// through the outer catch.
					StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt");
					string inp;
					inp=null;
					while((inp=sr.ReadLine())!=null)
					{
						string[] explode;
						explode=inp.Split('\t');
						switch(explode[0])
						{
							case "P1":
							{
								editview.label_p1.Text=explode[1];
								editview.det_p1.Text=explode[2];
								// Details starting with "Stoc(" make that property box read-only
								// and resize it to 274x20. The same rule is repeated for each
								// slot.
								if (explode[2].IndexOf("Stoc(")==0)
								{
									editview.p1.ReadOnly=true;
									editview.p1.Size=new Size(274,20);
								}
								break;
							}
							case "P2":
							{
								editview.label_p2.Text=explode[1];
								editview.det_p2.Text=explode[2];
								if (explode[2].IndexOf("Stoc(")==0)
								{
									editview.p2.ReadOnly=true;
									editview.p2.Size=new Size(274,20);
								}
								break;
							}
							case "P3":
							{
								editview.label_p3.Text=explode[1];
								editview.det_p3.Text=explode[2];
								if (explode[2].IndexOf("Stoc(")==0)
								{
									editview.p3.ReadOnly=true;
									editview.p3.Size=new Size(274,20);
								}
								break;
							}
							case "P4":
							{
								editview.label_p4.Text=explode[1];
								editview.det_p4.Text=explode[2];
								if (explode[2].IndexOf("Stoc(")==0)
								{
									editview.p4.ReadOnly=true;
									editview.p4.Size=new Size(274,20);
								}
								break;
							}
							case "P5":
							{
								editview.label_p5.Text=explode[1];
								editview.det_p5.Text=explode[2];
								if (explode[2].IndexOf("Stoc(")==0)
								{
									editview.p5.ReadOnly=true;
									editview.p5.Size=new Size(274,20);
								}
								break;
							}
							case "P6":
							{
								editview.label_p6.Text=explode[1];
								editview.det_p6.Text=explode[2];
								if (explode[2].IndexOf("Stoc(")==0)
								{
									editview.p6.ReadOnly=true;
									editview.p6.Size=new Size(274,20);
								}
								break;
							}
							case "P7":
							{
								editview.label_p7.Text=explode[1];
								editview.det_p7.Text=explode[2];
								if (explode[2].IndexOf("Stoc(")==0)
								{
									editview.p7.ReadOnly=true;
									editview.p7.Size=new Size(274,20);
								}
								break;
							}
							case "P8":
							{
								editview.label_p8.Text=explode[1];
								editview.det_p8.Text=explode[2];
								if (explode[2].IndexOf("Stoc(")==0)
								{
									editview.p8.ReadOnly=true;
									editview.p8.Size=new Size(274,20);
								}
								break;
							}
							case "P9":
							{
								editview.label_p9.Text=explode[1];
								editview.det_p9.Text=explode[2];
								if (explode[2].IndexOf("Stoc(")==0)
								{
									editview.p9.ReadOnly=true;
									editview.p9.Size=new Size(274,20);
								}
								break;
							}
							case "P10":
							{
								editview.label_p10.Text=explode[1];
								editview.det_p10.Text=explode[2];
								if (explode[2].IndexOf("Stoc(")==0)
								{
									editview.p10.ReadOnly=true;
									editview.p10.Size=new Size(274,20);
								}
								break;
							}
						}							
							
						// Label matching ignores case. The slot number is the key after its first
						// character, so "P3" gives 3. A key with no digits after the first
						// character makes int.Parse throw, which the outer catch absorbs.
						if(explode[1].ToLower()=="cod")
						{
							codind=int.Parse(explode[0].Substring(1));
							// Records which of "cod" (a) and "supravegheat" (b) have been seen. It
							// becomes "ab" only once both appear, in either order, and a repeated
							// label leaves it unchanged.
							if(puipuiulccoli=="")
								puipuiulccoli="a";
							else
								if(puipuiulccoli=="b")
									puipuiulccoli="ab";
						}
						if(explode[1].ToLower()=="supravegheat")
						{
							suind=int.Parse(explode[0].Substring(1));
							if(puipuiulccoli=="")
								puipuiulccoli="b";
							else
								if(puipuiulccoli=="a")
									puipuiulccoli="ab";
						}
						if(explode[1].ToLower()=="telefon")
						{
							telind=int.Parse(explode[0].Substring(1));
						}
						if(explode[1].ToLower()=="contact")
						{
							pcind=int.Parse(explode[0].Substring(1));
						}
						if(explode[1].ToLower()=="parola")
						{
							paroind=int.Parse(explode[0].Substring(1));
						}
						if(explode[1].ToLower()=="codalarma")
						{
							codalarmind=int.Parse(explode[0].Substring(1));
						}

					}
					sr.Close();
				}
				else
				{
					MessageBox.Show("The proprietati_centrale.txt file was moved, removed or renamed unauthorised!");
					Close();
				}
				// popularea efectiva a controalelor
				editview.p1.Text=listView1.SelectedItems[0].SubItems[11].Text;
				editview.p2.Text=listView1.SelectedItems[0].SubItems[12].Text;
				editview.p3.Text=listView1.SelectedItems[0].SubItems[13].Text;
				editview.p4.Text=listView1.SelectedItems[0].SubItems[14].Text;
				editview.p5.Text=listView1.SelectedItems[0].SubItems[15].Text;
				editview.p6.Text=listView1.SelectedItems[0].SubItems[16].Text;
				editview.p7.Text=listView1.SelectedItems[0].SubItems[17].Text;
				editview.p8.Text=listView1.SelectedItems[0].SubItems[18].Text;
				editview.p9.Text=listView1.SelectedItems[0].SubItems[19].Text;
				editview.p10.Text=listView1.SelectedItems[0].SubItems[20].Text;			
				// populez variabilele pentru salvarea corecta si popularea specifica (daca siau date specifice dosarului)
				if (puipuiulccoli=="ab")
				{
					// Slot n is held in subitem 10+n, matching the p1 to p10 mapping above. With
					// codind = 3 this reads subitem 13, the p3 value. Runs only when both "cod"
					// and "supravegheat" labels were found; otherwise no slot indices or
					// dispecerat are passed to the dialog.
					editview.fost_cod=listView1.SelectedItems[0].SubItems[10+ codind].Text;
					editview.fost_supravegheat=listView1.SelectedItems[0].SubItems[10+suind].Text;

					editview.icod=codind;
					editview.isupravegheat=suind;
					editview.itelefon=telind;
					editview.iperscon=pcind;
					editview.iparola=paroind;
					editview.icodalarma=codalarmind;
					editview.dispecerat=1;
				}
				// Blocks until the dialog closes; its own code decides what is written back.
				editview.ShowDialog();
			}
			catch{}
		}
		/// <summary>
		/// Inverse Gauss (transverse Mercator) projection on the Krassovsky ellipsoid. X carries
		/// the zone number in its millions digit plus the easting, and Y is the northing. It finds
		/// the footpoint latitude from a meridian-arc series, then applies series corrections for
		/// latitude and longitude. The result is latitude at index 0 and longitude at index 1, both
		/// passed through rad_sec.
		/// </summary>
		internal double[] gauss_Krassovsky (double X, double Y)
		{
			//parametrii elipsoidului Krassovsky
			double A=6378245; //semiaxa mare
			// First eccentricity of the ellipsoid; only e², e⁴ and e⁶ terms appear below.
			double E=0.0818133340169312;

			// When TRUN(X/1000000) yields 4, the false easting OY is 4500000 and the central
			// meridian on the next line is 21 degrees. Zone 5 gives 27 degrees, with 6 degrees per
			// zone.
			double OY = 500000 + TRUN(X/1000000) * 1000000;
			// No false northing, so Y is used directly as distance from the origin latitude.
			double OX = 0;
			double IPSL = 21 + 6*(TRUN(X/1000000) - 4);
			IPSL = IPSL * Math.PI/180; //trecem in radiani
			// Origin latitude is zero, which makes A1, the meridian arc to the origin, zero as
			// well.
			double B0 = 0 ; //latitudinea punctului de plecare
			B0 = B0 * Math.PI/180; //trecem in radiani
			// Central-meridian scale factor of 1, dividing both Y1 and the easting offset below.
			double M0 = 1 ; //factorul de scala

			//coordonatele in raport cu axele de coordonate al proiectiei
			double X1 = X - OY;
			// Northing measured from the projection origin.
			double Y1 = Y - OX;

			// Series parameter n = (1 - sqrt(1 - e²)) / (1 + sqrt(1 - e²)), used in the footpoint
			// latitude expansion.
			double N=(1-System.Math.Sqrt(1-E*E))/(1+System.Math.Sqrt(1-E*E));
			// Meridian arc length from the equator to B0, as a series in e. It evaluates to 0
			// while B0 is 0.
			double A1=A*(B0*(1-E*E/4-3*System.Math.Pow(E,4)/64-5*System.Math.Pow(E,6)/256)-System.Math.Sin(2*B0)*(3*E*E/8+3*System.Math.Pow(E,4)/32+45*System.Math.Pow(E,6)/1024)+System.Math.Sin(4*B0)*(15*System.Math.Pow(E,4)/256+45*System.Math.Pow(E,6)/1024)-System.Math.Sin(6*B0)*35*System.Math.Pow(E,6)/3072);

			// Meridian arc length of the footpoint, the point on the central meridian with the
			// same northing.
			double B1=A1+Y1/M0;

			// Divides the arc by A times its leading series factor to get an angle, which seeds
			// the footpoint series.
			double FI1=B1/(A*(1-E*E/4-3*System.Math.Pow(E,4)/64-5*System.Math.Pow(E,6)/256));

			// Footpoint latitude BF, from the angle above plus sine-series terms in n.
			double BF=FI1+Math.Sin(2*FI1)*(3*N/2-27*System.Math.Pow(N,3)/32) + System.Math.Sin(4*FI1)*(21*N*N/16-55*System.Math.Pow(N,4)/32)+System.Math.Sin(6*FI1)*(151*System.Math.Pow(N,3)/96)+System.Math.Sin(8*FI1)*(1097*System.Math.Pow(N,4)/512);

			//calculculam coordonatele geografice
			double I=Math.Pow(E,2)/(1-Math.Pow(E,2));
			// Second eccentricity squared times cos²(BF); it and TG feed the higher-order terms
			// below.
			double II=I*System.Math.Pow(System.Math.Cos(BF),2);
			double TG=System.Math.Pow(Math.Tan(BF),2);
			// Prime-vertical radius of curvature at BF.
			double C=A/Math.Sqrt(1-Math.Pow(E*System.Math.Sin(BF),2));
			// Meridian radius of curvature at BF.
			double V=A*(1-Math.Pow(E,2))/Math.Pow(1-Math.Pow(E*Math.Sin(BF),2),1.5);
			// Easting offset from the central meridian, divided by the prime-vertical radius and
			// the scale factor; the series below run in powers of D.
			double D=X1/(C*M0);
			// Latitude equals BF less a correction series in even powers of D. At the central
			// meridian D is 0, so latitude equals BF.
			double B=BF-(C*System.Math.Tan(BF))/V * (Math.Pow(D,2)/2 - (5+3*TG+10*II-4*Math.Pow(II,2)-9*I)*Math.Pow(D,4)/24 +(61+90*TG+298*II+45*Math.Pow(TG,2)-252*I-3*Math.Pow(II,2))*Math.Pow(D,6)/720) ;
			// Longitude equals the central meridian plus an odd-power series in D divided by
			// cos(BF). BF at a pole makes this division blow up.
			double O=IPSL + (D - (1+2*TG)* Math.Pow(D,3)/6 + (5-2*II+28*TG-3*Math.Pow(II,2)+8*I+24*Math.Pow(TG,2))*Math.Pow(D,5)/120) / Math.Cos(BF);

			// Both angles are in radians until rad_sec converts them.
			double[] returnme=new double[2];
			returnme[0]=rad_sec(B);
			returnme[1]=rad_sec(O);
			return returnme;
		}
	}
}
