/*
 * Converts between latitude/longitude and map x/y for a fixed set of named maps and towns, and
 * fills and opens the point-editing dialog for the selected list row. xy_from_latlon and
 * latlon_from_xy are mirror switches. Each named map passes a fixed origin, two scale values,
 * three more numbers and an "S" or "D" flag to rototrans or inv_rototrans. Names whose second
 * character is a hyphen use a linear grid anchored at the point centru_zona returns, and unmatched
 * names yield {0, 0}. button3_Click copies the selected row into an Edit_puncte dialog and reads
 * judete.txt and proprietati.txt for its lists and property labels. gauss_Krassovsky turns
 * zone-prefixed plane coordinates into latitude and longitude with the inverse Gauss–Krüger series
 * on the Krassovsky ellipsoid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;


namespace SELNODEX
{
	public partial class geofpuncte : System.Windows.Forms.Form
	{

/// <summary>
/// Forward conversion: latitude and longitude go in and a two-element {x, y} array comes out.
/// rototrans receives longitude before latitude. Each name's parameters here must match those in
/// latlon_from_xy exactly, or a point converted there and back will not return to where it started.
/// </summary>
internal double[] xy_from_latlon(string localitate,double latitudine,double longitudine)
{
			// Matching is exact and case-sensitive, so "cluj" misses the "Cluj" case, falls to
			// default and comes back as {0, 0}. A null name also reaches default, where Substring
			// throws, and a one-character name throws ArgumentOutOfRangeException there.
			switch (localitate)
			{
            case "Romania":
            {
                double p_x;
                p_x = 90200.06;
                double p_y;
                p_y = 165414.52;
                double p_l=	4.466;
                double p_h=	6.42;

                // The country maps pass zeros for the three values before the flag. The town cases
                // vary them: AlbaIulia passes 64, 39, 60 with "D", while Brasov passes 0, 30, 0
                // with "S".
                return rototrans(longitudine, latitudine, p_x, p_y,  p_l, p_h, 0, 0, 0, "S");

            }
            case "Moldova":
            {
                double p_x;
                p_x = 102600;
                double p_y;
                p_y = 169200;
                double p_l=	8.5333333;
                double p_h=	12.8;
                return rototrans(longitudine,  latitudine, p_x, p_y,  p_l,  p_h,  0, 0, 0, "S");
            }
            case "Austria":
            {
                double p_x;
                p_x = 48600;
                double p_y;
                p_y = 170400;
                double p_l;
                p_l =5.333333333;
                double p_h;
                p_h=8;
                return rototrans(longitudine, latitudine, p_x, p_y,  p_l,  p_h,  0, 0, 0, "S");
            }
            // Europa makes no rototrans call. It measures the point's distances to three fixed
            // reference points through dis_2p and maps differences of their squares linearly to x
            // and y. Only this method has the case: in latlon_from_xy "Europa" falls to default.
            case "Europa":
            {
                double vp;
                vp=0.030626154;
                double bx;
                bx = dis_2p(latitudine, longitudine, 129652.85, -20180.76);
                double by;
                by = dis_2p(latitudine, longitudine, 221413.17, 85580.1);
                double bz;
                bz = dis_2p(latitudine, longitudine, 174326.96, 54412.52);
                double vsx;
                // vsx and vsy each take the difference between one reference point's squared
                // distance and the first one's, scale it by vp squared, add a fixed constant and
                // halve the sum. These two values are the only inputs to the final step.
                vsx = ((by * by - bx * bx) * vp * vp + 2369160663) / 2;
                double vsy;
                vsy = ((bz * bz - bx * bx) * vp * vp + 4668675400) / 2;
                double[] temp;
					temp=new double[2];
					// x is vsx times 18.162985e-6 minus vsy times 41.385113e-6, and y applies the
					// second pair of coefficients the same way. No offset is added after this
					// combination.
					temp[0]=vsx * 18.162985E-06 - vsy * 41.385113E-06;
					temp[1]=vsx * 31.9625063E-06 - vsy * 43.2052854E-06;
	                return temp;
            }
            case "AlbaIulia":
                return rototrans(longitudine, latitudine, 84877, 165885.5, 538, 777, 64, 39, 60, "D");
            case "Arad":
                return rototrans(longitudine, latitudine, 76743.70957, 166235.6887, 307.0527077, 439.6496919, 0, 0, 0, "S");
            case "Bacau":
                return rototrans(longitudine, latitudine, 96871, 167632.4, 519, 755, 31, 0, 0, "D");
            case "BaiaMare":
                return rototrans(longitudine, latitudine, 84871, 171563.5, 472, 700, 0, 0, 0, "S");
            case "Botosani":
                return rototrans(longitudine, latitudine, 95970, 171902.4, 569, 847, 8, 0, 0, "D");
            case "Braila":
                return rototrans(longitudine, latitudine, 100651, 162989, 376, 535, 90, 22, 0, "D");
            case "Brasov":
                return rototrans(longitudine, latitudine, 92194.26, 164303.62, 430, 608, 0, 30, 0, "S");
            case "Bucharest":
                return rototrans(longitudine, latitudine, 93975.2, 159980.48, 141.3, 196, 0, 0, 0, "S");
            case "Buzau":
                return rototrans(longitudine, latitudine, 96520, 162538, 473, 670, 17, 0, 0, "S");
            case "Calarasi":
                return rototrans(longitudine, latitudine, 98391.23, 159120.9, 489.15, 489.15, 0, 0, 0, "S");
            case "Cluj":
                return rototrans(longitudine, latitudine, 85013, 168348, 238, 348, 2, 0, 0, "S");
            case "Constanta":
                return rototrans(longitudine, latitudine, 103056.76, 159003.3592, 336.1167252, 336.097092, 0, 0, 0, "S");
            case "Craiova":
                return rototrans(longitudine, latitudine, 85672.5, 159550.2, 493, 620, 3, 0, 0, "D");
            case "Deva":
                return rototrans(longitudine, latitudine, 82467.4, 165160.021, 559.02, 557.1, 0, 0, 0, "S");
            case "DrobetaTurnuSeverin":
                return rototrans(longitudine, latitudine, 81575.3, 160669.5, 880, 1190, 0, 30, 0, "D");
            case "Focsani":
                return rototrans(longitudine, latitudine, 97860.5, 164509.5, 710, 1017, 0, 0, 0, "S");
            case "Galati":
                return rototrans(longitudine, latitudine, 100968.34, 163572.65, 216.754, 310.894, 0, 30, 0, "S");
            case "Iasi":
                return rototrans(longitudine, latitudine, 99320, 169776, 352, 520, 1, 0, 0, "S");
            case "Medgidia":
                return rototrans(longitudine,latitudine,101812.3,159288.8,665,928,1,50,0,"S");
            case "MiercureaCiuc":
                return rototrans(longitudine, latitudine, 92901.6, 166882.8, 469, 680, 0, 40, 0, "S");
            case "Oradea":
                return rototrans(longitudine, latitudine, 78980, 169438, 330, 485, 1, 0, 0, "S");
            case "PiatraNeamt":
                return rototrans(longitudine, latitudine, 94958, 168947, 536, 785, 1, 25, 0, "S");
            case "Pitesti":
                return rototrans(longitudine, latitudine, 89591.8, 161424.6, 269, 379, 0, 0, 0, "S");
            case "Ploiesti":
                return rototrans(longitudine, latitudine, 93680.2, 161775, 478, 675, 1, 0, 0, "S");
            case "Resita":
                return rototrans(longitudine, latitudine, 78868.5, 163110.89, 376, 535, 1, 50, 0, "D");
            case "SatuMare":
                return rototrans(longitudine, latitudine, 82361, 172021, 527, 785, 1, 0, 0, "D");
            case "SfantuGheorghe":
                return rototrans(longitudine, latitudine, 92834.5, 165118.5, 623, 895, 0, 25, 0, "S");
            case "Sibiu":
                return rototrans(longitudine, latitudine, 86930.6, 164845.2, 516, 740, 0, 0, 0, "S");
            case "Suceava":
                return rototrans(longitudine, latitudine, 94560.9, 171601, 393, 584, 2, 0, 0, "S");
            case "Targoviste":
                return rototrans(longitudine, latitudine, 91672, 161737, 616, 870, 0, 0, 0, "S");
            case "TarguJiu":
                return rototrans(longitudine, latitudine, 83782.06, 162144.6, 448.04, 448, 0, 0, 0, "S");
            case "TarguMures":
                return rototrans(longitudine, latitudine, 88403, 167559, 413, 600, 1, 45, 0, "D");
            case "Timisoara":
                return rototrans(longitudine, latitudine, 76402.20605, 164694.6711, 302.9206741, 436.7967853, 0, 0, 0, "S");
            case "Tulcea":
                return rototrans(longitudine, latitudine, 103678.83, 162640.92, 670.459928, 1300.863419, 2, 0, 0, "D");
            case "Vaslui":
                return rototrans(longitudine, latitudine, 99817, 167894, 1202, 1750, 5, 0, 0, "D");
            case "Zalau":
                return rototrans(longitudine, latitudine, 83018, 169870, 676, 995, 2, 0, 0, "S");
            case "Giurgiu":
                return rototrans(longitudine, latitudine, 93460.88398, 158052.5464, 557.812, 557.5, 0, 0, 0, "S");
            case "Campina":
                return rototrans(longitudine, latitudine, 92622.39377, 162466.231, 672.2834375, 671.641791, 0, 0, 0, "S");
            case "Mangalia":
                return rototrans(longitudine, latitudine, 102874.0674, 157745.8802, 675.884682, 671.3985279, 0, 0, 0, "S");
            case "RamnicuValcea":
                return rototrans(longitudine, latitudine, 87787.4214, 162340.6751, 448.1321839, 447.8096021, 0, 0, 0, "S");
            case "Alexandria":
                return rototrans(longitudine, latitudine, 91183.14, 158310.54, 767.71, 768.16, 0, 0, 0, "S");
            case "Cernavoda":
                return rototrans(longitudine, latitudine, 100896.83, 159620.39, 669.49, 672.38, 0, 0, 0, "S");
            case "EforieNord":
                return rototrans(longitudine, latitudine, 103091.17, 158603.33, 1119.88, 1119.18, 0, 0, 0, "S");
            case "EforieSud":
                return rototrans(longitudine, latitudine, 103125.68, 158500.43, 1138.07, 1122.11, 0, 0, 0, "S");
            case "Navodari":
                return rototrans(longitudine, latitudine, 102976.86, 159562.71, 661.05, 672.68, 0, 0, 0, "S");
            case "Bistrita":
                return rototrans(longitudine, latitudine, 88186.21, 169692.49, 447.87, 447.86, 0, 0, 0, "S");
            case "Babadag":
                return rototrans(longitudine, latitudine, 103388.28, 161632.08, 672.05, 671.84, 0, 0, 0, "S");
            default:
            // A '-' as second character selects a grid zone. centru_zona receives the whole name
            // and 1, and its result serves as a latitude anchor s[0] and a longitude anchor s[1],
            // the same roles latlon_from_xy gives them.
            if (localitate.Substring(1,1) == "-")
            {
                double[] s;
                s = centru_zona(localitate, 1);
                double[] temp = new double[2];
					// x grows eastward at 256/3 per unit of longitude, and y grows southward at
					// 128 per unit of latitude. Example: a point 1.5 longitude units east of s[1]
					// and 0.5 latitude units south of s[0] gives {128, 64}.
					temp[0]=(longitudine - s[1]) * 256 / 3;
					temp[1]=(s[0] - latitudine) * 128;
					return temp;
            }
				// A name that matches no case and has no hyphen in second place breaks out here
				// and reaches the fallback block below.
				break;
			}
		{
			// The fallback is a fresh array with both entries 0, which a caller cannot tell apart
			// from a genuine point at {0, 0}.
			double[] temp = new double[2];
			return temp;}
		}

		/// <summary>
		/// Inverse of xy_from_latlon: plane x and y go in and {latitude, longitude} comes out. It
		/// uses the same names and parameter sets, passed to inv_rototrans in x, y order.
		/// </summary>
		internal double[] latlon_from_xy(double xx, double yy, string harta)
		{
			{
				switch (harta)
            {
                case "Romania":
                {
                    double p_x;
                    p_x = 90200.06;
                    double p_y;
                    p_y = 165414.52;
                    double p_l;
                    p_l = 4.466;
                    double p_h;
                    p_h = 6.42;

                    return inv_rototrans(xx, yy, p_x, p_y, p_l, p_h,0,0,0,"S");
                }
                case "Moldova":
                {
                    // The Moldova origin sits in int locals here and in doubles in the forward
                    // case. Both values are whole numbers, so no fraction is lost.
                    int p_x;
                    p_x = 102600;
                    int p_y;
                    p_y = 169200;
                    double p_l;
                    p_l = 8.5333333;
                    double p_h;
                    p_h = 12.8;
                    return inv_rototrans(xx, yy, p_x, p_y, p_l,p_h, 0, 0, 0, "S");
                }
                case "Austria":
                {
                    double p_x;
                    p_x = 48600;
                    double p_y;
                    p_y = 170400;
                    double p_l;
                    p_l = 5.333333333;
                    double p_h;
                    p_h = 8;
                    return inv_rototrans(xx, yy, p_x, p_y, p_l,p_h, 0, 0, 0, "S");
                }
                case "AlbaIulia":
                    return inv_rototrans(xx, yy, 84877, 165885.5, 538, 777, 64, 39, 60, "D");
                case "Arad":
                    return inv_rototrans(xx, yy, 76743.70957, 166235.6887, 307.0527077, 439.6496919, 0, 0, 0, "S");
                case "Bacau":
                    return inv_rototrans(xx, yy, 96871, 167632.4, 519, 755, 31, 0, 0, "D");
                case "BaiaMare":
                    return inv_rototrans(xx, yy, 84871, 171563.5, 472, 700, 0, 0, 0, "S");
                case "Botosani":
                    return inv_rototrans(xx, yy, 95970, 171902.4, 569, 847, 8, 0, 0, "D");
                case "Braila":
                    return inv_rototrans(xx, yy, 100651, 162989, 376, 535, 90, 22, 0, "D");
                case "Brasov":
                    return inv_rototrans(xx, yy, 92194.26, 164303.62, 430, 608, 0, 30, 0, "S");
                case "Bucharest":
                    return inv_rototrans(xx, yy, 93975.2, 159980.48, 141.3, 196, 0, 0, 0, "S");
                case "Buzau":
                    return inv_rototrans(xx, yy, 96520, 162538, 473, 670, 17, 0, 0, "S");
                case "Calarasi":
                    return inv_rototrans(xx, yy, 98391.23, 159120.9, 489.15, 489.15, 0, 0, 0, "S");
                case "Cluj":
                    return inv_rototrans(xx, yy, 85013, 168348, 238, 348, 2, 0, 0, "S");
                case "Constanta":
                    return inv_rototrans(xx, yy, 103056.76, 159003.3592, 336.1167252, 336.097092, 0, 0, 0, "S");
                case "Craiova":
                    return inv_rototrans(xx, yy, 85672.5, 159550.2, 493, 620, 3, 0, 0, "D");
                case "Deva":
                    return inv_rototrans(xx, yy, 82467.4, 165160.021, 559.02, 557.1, 0, 0, 0, "S");
                case "DrobetaTurnuSeverin":
                    return inv_rototrans(xx, yy, 81575.3, 160669.5, 880, 1190, 0, 30, 0, "D");
                case "Focsani":
                    return inv_rototrans(xx, yy, 97860.5, 164509.5, 710, 1017, 0, 0, 0, "S");
                case "Galati":
                    return inv_rototrans(xx, yy, 100968.34, 163572.65, 216.754, 310.894, 0, 30, 0, "S");
                case "Iasi":
                    return inv_rototrans(xx, yy, 99320, 169776, 352, 520, 1, 0, 0, "S");
                case "Medgidia":
                    return inv_rototrans(xx, yy, 101812.3, 159288.8, 665, 928, 1, 50, 0, "S");
                case "MiercureaCiuc":
                    return inv_rototrans(xx, yy, 92901.6, 166882.8, 469, 680, 0, 40, 0, "S");
                case "Oradea":
                    return inv_rototrans(xx, yy, 78980, 169438, 330, 485, 1, 0, 0, "S");
                case "PiatraNeamt":
                    return inv_rototrans(xx, yy, 94958, 168947, 536, 785, 1, 25, 0, "S");
                case "Pitesti":
                    return inv_rototrans(xx, yy, 89591.8, 161424.6, 269, 379, 0, 0, 0, "S");
                case "Ploiesti":
                    return inv_rototrans(xx, yy, 93680.2, 161775, 478, 675, 1, 0, 0, "S");
                case "Resita":
                    return inv_rototrans(xx, yy, 78868.5, 163110.89, 376, 535, 1, 50, 0, "D");
                case "SatuMare":
                    return inv_rototrans(xx, yy, 82361, 172021, 527, 785, 1, 0, 0, "D");
                case "SfantuGheorghe":
                    return inv_rototrans(xx, yy, 92834.5, 165118.5, 623, 895, 0, 25, 0, "S");
                case "Sibiu":
                    return inv_rototrans(xx, yy, 86930.6, 164845.2, 516, 740, 0, 0, 0, "S");
                case "Suceava":
                    return inv_rototrans(xx, yy, 94560.9, 171601, 393, 584, 2, 0, 0, "S");
                case "Targoviste":
                    return inv_rototrans(xx, yy, 91672, 161737, 616, 870, 0, 0, 0, "S");
                case "TarguJiu":
                    return inv_rototrans(xx, yy, 83782.06, 162144.6, 448.04, 448, 0, 0, 0, "S");
                case "TarguMures":
                    return inv_rototrans(xx, yy, 88403, 167559, 413, 600, 1, 45, 0, "D");
                case "Timisoara":
                    return inv_rototrans(xx, yy, 76402.20605, 164694.6711, 302.9206741, 436.7967853, 0, 0, 0, "S");
                case "Tulcea":
                    return inv_rototrans(xx, yy, 103678.83, 162640.92, 670.459928, 1300.863419, 2, 0, 0, "D");
                case "Vaslui":
                    return inv_rototrans(xx, yy, 99817, 167894, 1202, 1750, 5, 0, 0, "D");
                case "Zalau":
                    return inv_rototrans(xx, yy, 83018, 169870, 676, 995, 2, 0, 0, "S");
                case "Giurgiu":
                    return inv_rototrans(xx, yy, 93460.88398, 158052.5464, 557.812, 557.5, 0, 0, 0, "S");
                case "Campina":
                    return inv_rototrans(xx, yy, 92622.39377, 162466.231, 672.2834375, 671.641791, 0, 0, 0, "S");
                case "Mangalia":
                    return inv_rototrans(xx, yy, 102874.0674, 157745.8802, 675.884682, 671.3985279, 0, 0, 0, "S");
                case "RamnicuValcea":
                    return inv_rototrans(xx, yy, 87787.4214, 162340.6751, 448.1321839, 447.8096021, 0, 0, 0, "S");
                case "Alexandria":
                    return inv_rototrans(xx, yy, 91183.14, 158310.54, 767.71, 768.16, 0, 0, 0, "S");
                case "Cernavoda":
                    return inv_rototrans(xx, yy, 100896.83, 159620.39, 669.49, 672.38, 0, 0, 0, "S");
                case "EforieNord":
                    return inv_rototrans(xx, yy, 103091.17, 158603.33, 1119.88, 1119.18, 0, 0, 0, "S");
                case "EforieSud":
                    return inv_rototrans(xx, yy, 103125.68, 158500.43, 1138.07, 1122.11, 0, 0, 0, "S");
                case "Navodari":
                    return inv_rototrans(xx, yy, 102976.86, 159562.71, 661.05, 672.68, 0, 0, 0, "S");
                case "Bistrita":
                    return inv_rototrans(xx, yy, 88186.21, 169692.49, 447.87, 447.86, 0, 0, 0, "S");
                case "Babadag":
                    return inv_rototrans(xx, yy, 103388.28, 161632.08, 672.05, 671.84, 0, 0, 0, "S");
                default:
                    // This is the same grid-zone test as the forward method, and it throws the
                    // same way for null or one-character names. "Europa" arrives here, fails the
                    // test because its second character is 'u', and returns {0, 0}.
                    if (harta.Substring(1, 1) == "-")
                {
                    double[] s;
                    s = centru_zona(harta, 1);
                    double[] temp = new double[2];
					// Undoes the forward grid mapping: latitude = s[0] - y/128 and longitude =
					// s[1] + x*3/256. Traced with the earlier example, {128, 64} gives s[0] - 0.5
					// and s[1] + 1.5, the starting point.
					temp[0]=s[0] - yy / 128;
					temp[1]=xx * 3 / 256 + s[1];
					return temp;
                }
				break;}

            }
			{
			// Same {0, 0} fallback as in xy_from_latlon for names that match nothing.
			double[] temp = new double[2];
			return temp;}
		}

		/// <summary>
		/// Fills an Edit_puncte dialog from the first selected row of listView1 and shows it
		/// modally. Columns are read by fixed position: 0 name, 1 label9's text, 2 county and
		/// address, 3–4 x and y, 5 distance, 6 time, 7 details, 8 point type, 9–10 plat and plon,
		/// 11–20 the ten properties. A row therefore needs at least 21 subitems.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			// With several rows selected, only the first one is edited.
			if (this.listView1.SelectedItems.Count<1) 
			{
				MessageBox.Show("No item selected");
				return;
			}

				// Any exception inside this block, such as a row with too few subitems or a
				// property id that is not a number, is swallowed by the empty catch below. In that
				// case the dialog is not shown and no message appears.
				try
				{			
					Edit_puncte edit=new Edit_puncte(this);
					edit.nume.Text=this.listView1.SelectedItems[0].SubItems[0].Text;
					edit.label9.Text=this.listView1.SelectedItems[0].SubItems[1].Text;
					edit.x.Text=this.listView1.SelectedItems[0].SubItems[3].Text;
					edit.y.Text=this.listView1.SelectedItems[0].SubItems[4].Text;	
					edit.distanta.Text=this.listView1.SelectedItems[0].SubItems[5].Text;	
					edit.timp.Text=this.listView1.SelectedItems[0].SubItems[6].Text;	
					edit.detalii.Text=this.listView1.SelectedItems[0].SubItems[7].Text;	
					edit.plat=this.listView1.SelectedItems[0].SubItems[9].Text;	
					edit.plon=this.listView1.SelectedItems[0].SubItems[10].Text;	
					// The dialog also receives the row's position in listView1 along with the
					// field values.
					edit.indexul=this.listView1.SelectedIndices[0];
					// This form's type list is copied item by item as strings before tippunct.Text
					// is set, so the dialog offers the same choices.
					for(int i=0;i<this.tippunct.Items.Count;i++) 
						edit.tippunct.Items.Add(this.tippunct.Items[i].ToString());
					edit.tippunct.Text=this.listView1.SelectedItems[0].SubItems[8].Text;	
		
					string line;
					// judete.txt is looked up in the process's current directory. Each of its
					// lines adds its first tab-separated field to the county list.
					if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar +"judete.txt"))
					{
						StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar +"judete.txt");
						line= null;
						while( (line = sr.ReadLine()) != null ) 
							edit.judet.Items.Add(line.Split("\t"[0])[0]);
						sr.Close();
					}
					else
					{ MessageBox.Show("The judete.txt file was moved, removed or renamed unauthorised!");this.Close();}

					// Column 2 holds "county#address" when it contains '#': for "A#B", judet gets
					// "A" and adresa "B". Only the text between the first and any second '#'
					// becomes the address. Without '#', the whole text is the address and the
					// county is cleared.
					if (this.listView1.SelectedItems[0].SubItems[2].Text.IndexOf("#")>=0)
					{
						edit.adresa.Text=this.listView1.SelectedItems[0].SubItems[2].Text.Split("#"[0])[1];
						edit.judet.Text=this.listView1.SelectedItems[0].SubItems[2].Text.Split("#"[0])[0];
					}
					else
					{
						edit.adresa.Text=this.listView1.SelectedItems[0].SubItems[2].Text;
						edit.judet.Text="";
					}

					//check props

					string categorie="";
					int poscod=0,possup=0,postel=0,posper=0,pospara=0,poscodalar=0;
					// proprietati.txt lines are read as "id<TAB>label<TAB>detail". Ids P1 to P10
					// label the dialog's ten property fields, and certain labels mark which
					// property plays a special role.
					if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar +"proprietati.txt"))
					{
						StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar +"proprietati.txt");
						line= null;
						while( (line = sr.ReadLine()) != null ) 
						{
							// Lines with fewer than three tab-separated fields are skipped.
							string[] spatii=line.Split("\t"[0]);
							if (spatii.Length<3) continue;

							// Ids other than P1 to P10 set no field, but they can still set a role
							// index below.
							switch (spatii[0])
							{
								case "P1":
									edit.label_p1.Text=spatii[1];
									edit.det_p1.Text=spatii[2];
									// A detail that starts with "Stoc(" makes that property
									// read-only and resizes its box to 274 by 20.
									if (spatii[2].IndexOf("Stoc(")==0)
									{
										edit.p1.ReadOnly=true;
										edit.p1.Size=new Size(274,20);
									}
									break;
								case "P2":
									edit.label_p2.Text=spatii[1];
									edit.det_p2.Text=spatii[2];
									if (spatii[2].IndexOf("Stoc(")==0)
									{
										edit.p2.ReadOnly=true;
										edit.p2.Size=new Size(274,20);
									}
									break;
								case "P3":
									edit.label_p3.Text=spatii[1];
									edit.det_p3.Text=spatii[2];
									if (spatii[2].IndexOf("Stoc(")==0)
									{
										edit.p3.ReadOnly=true;
										edit.p3.Size=new Size(274,20);
									}
									break;
								case "P4":
									edit.label_p4.Text=spatii[1];
									edit.det_p4.Text=spatii[2];
									if (spatii[2].IndexOf("Stoc(")==0)
									{
										edit.p4.ReadOnly=true;
										edit.p4.Size=new Size(274,20);
									}
									break;
								case "P5":
									edit.label_p5.Text=spatii[1];
									edit.det_p5.Text=spatii[2];
									if (spatii[2].IndexOf("Stoc(")==0)
									{
										edit.p5.ReadOnly=true;
										edit.p5.Size=new Size(274,20);
									}
									break;
								case "P6":
									edit.label_p6.Text=spatii[1];
									edit.det_p6.Text=spatii[2];
									if (spatii[2].IndexOf("Stoc(")==0)
									{
										edit.p6.ReadOnly=true;
										edit.p6.Size=new Size(274,20);
									}
									break;
								case "P7":
									edit.label_p7.Text=spatii[1];
									edit.det_p7.Text=spatii[2];
									if (spatii[2].IndexOf("Stoc(")==0)
									{
										edit.p7.ReadOnly=true;
										edit.p7.Size=new Size(274,20);
									}
									break;
								case "P8":
									edit.label_p8.Text=spatii[1];
									edit.det_p8.Text=spatii[2];
									if (spatii[2].IndexOf("Stoc(")==0)
									{
										edit.p8.ReadOnly=true;
										edit.p8.Size=new Size(274,20);
									}
									break;
								case "P9":
									edit.label_p9.Text=spatii[1];
									edit.det_p9.Text=spatii[2];
									if (spatii[2].IndexOf("Stoc(")==0)
									{
										edit.p9.ReadOnly=true;
										edit.p9.Size=new Size(274,20);
									}
									break;
								case "P10":
									edit.label_p10.Text=spatii[1];
									edit.det_p10.Text=spatii[2];
									if (spatii[2].IndexOf("Stoc(")==0)
									{
										edit.p10.ReadOnly=true;
										edit.p10.Size=new Size(274,20);
									}
									break;
							}

							// Roles are matched case-insensitively against the label field.
							// categorie tracks which of "cod" and "supravegheat" were seen: "a" or
							// "b" for one, "ab" once both appear in either order. A repeated role
							// leaves categorie unchanged, but the later line's number replaces the
							// index.
							if (spatii[1].ToLower()=="cod")
							{
								// The index is the number after the id's first character, so "P3"
								// gives 3. An id such as "Px" throws FormatException, which the
								// outer catch swallows.
								poscod=Convert.ToInt32(spatii[0].Substring(1));
								if (categorie=="")
									categorie="a";
								else if (categorie=="b")
									categorie="ab";
							}
							else if (spatii[1].ToLower()=="supravegheat")
							{
								possup=Convert.ToInt32(spatii[0].Substring(1));
								if (categorie=="")
									categorie="b";
								else if (categorie=="a")
									categorie="ab";
							}
							else if (spatii[1].ToLower()=="telefon")
								postel=Convert.ToInt32(spatii[0].Substring(1));
							else if (spatii[1].ToLower()=="contact")
								posper=Convert.ToInt32(spatii[0].Substring(1));
							else if (spatii[1].ToLower()=="parola")
								pospara=Convert.ToInt32(spatii[0].Substring(1));
							else if (spatii[1].ToLower()=="codalarma")
								poscodalar=Convert.ToInt32(spatii[0].Substring(1));


						}
						sr.Close();
					}
					else
					{ MessageBox.Show("The proprietati.txt file was moved, removed or renamed unauthorised!");this.Close();}

					//fill props

					edit.p1.Text=this.listView1.SelectedItems[0].SubItems[11].Text;
					edit.p2.Text=this.listView1.SelectedItems[0].SubItems[12].Text;
					edit.p3.Text=this.listView1.SelectedItems[0].SubItems[13].Text;
					edit.p4.Text=this.listView1.SelectedItems[0].SubItems[14].Text;
					edit.p5.Text=this.listView1.SelectedItems[0].SubItems[15].Text;
					edit.p6.Text=this.listView1.SelectedItems[0].SubItems[16].Text;
					edit.p7.Text=this.listView1.SelectedItems[0].SubItems[17].Text;
					edit.p8.Text=this.listView1.SelectedItems[0].SubItems[18].Text;
					edit.p9.Text=this.listView1.SelectedItems[0].SubItems[19].Text;
					edit.p10.Text=this.listView1.SelectedItems[0].SubItems[20].Text;

					// Dispatch mode is set only when both the cod and supravegheat roles exist.
					// Only then are the telefon, contact, parola and codalarma indices passed, and
					// a missing one of these is passed as 0.
					if (categorie=="ab")
					{ 
						// Role properties use the same column offset as p1–p10 above, 10+n: with
						// cod at P3, fost_cod is subitem 13, the text that also fills p3.
						edit.fost_cod=this.listView1.SelectedItems[0].SubItems[10+poscod].Text;
						edit.fost_supravegheat=this.listView1.SelectedItems[0].SubItems[10+possup].Text;
						edit.icod=poscod;
						edit.isupravegheat=possup;

						edit.itelefon=postel;
						edit.iperscon=posper;
						edit.iparola=pospara;
						edit.icodalarma=poscodalar;

						edit.dispecerat=1;
					}
					
					// ShowDialog blocks until the dialog closes, and nothing from the dialog is
					// read back here.
					edit.ShowDialog();

				}
				catch 
				{
				}
		}


/// <summary>
/// X is the easting, whose zone part TRUN derives from X/1000000, and Y is the northing. The result
/// is {latitude, longitude}, each passed through rad_sec.
/// </summary>
internal double[] gauss_Krassovsky(double X, double Y)
{
double a=6378245;
double b=0.0818133340169312;
// With a zone value of 4 from TRUN, Y0 = 4,500,000, so X = 4,612,345 gives dY = 112,345 metres
// east of the central meridian.
double Y0 = 500000 + TRUN(X / 1000000) * 1000000;
double X0 = 0;
// The central meridian is 21 degrees for a zone value of 4 and 27 for 5, then converted to
// radians.
double Lo = 21 + 6 * (TRUN(X / 1000000) - 4);
Lo = Lo * 3.141592653589793 / 180;
// Bo is 0, so P below evaluates to 0, since every term has Bo or the sine of a multiple of Bo.
// pmeridian is therefore just dX, which equals Y because X0 = 0 and m = 1.
double Bo = 0;
Bo = Bo * 3.141592653589793 / 180;
double m = 1;
double dY = X - Y0;
double dX = Y - X0;
// n is derived from b the way the third flattening is derived from the eccentricity, and it feeds
// the footpoint-latitude series.
double n = (1 - Math.Sqrt(1 - b * b)) / (1 + Math.Sqrt(1 - b * b));
double P = a * (Bo * (1 - Math.Pow(b, 2) / 4 - 3 * Math.Pow(b, 4) / 64 - 5 * Math.Pow(b, 6) / 256) - Math.Sin(2 * Bo) * (3 * Math.Pow(b, 2) / 8 + 3 * Math.Pow(b, 4) / 32 + 45 * Math.Pow(b, 6) / 1024) + Math.Sin(4 * Bo) * (15 * Math.Pow(b, 4) / 256 + 45 * Math.Pow(b, 6) / 1024) - Math.Sin(6 * Bo) * 35 * Math.Pow(b, 6) / 3072);
double pmeridian = P + dX / m;
// The first footpoint-latitude estimate divides the meridian arc by the leading coefficient of the
// arc series. Bf1 then adds sine corrections in powers of n.
double Bf0 = pmeridian / (a * (1 - Math.Pow(b, 2) / 4 - 3 * Math.Pow(b, 4) / 64 - 5 * Math.Pow(b, 6) / 256));
double Bf1 = Bf0 + Math.Sin(2 * Bf0) * (3 * n / 2 - 27 * Math.Pow(n, 3) / 32) + Math.Sin(4 * Bf0) * (21 * Math.Pow(n, 2) / 16 - 55 * Math.Pow(n, 4) / 32) + Math.Sin(6 * Bf0) * 151 * Math.Pow(n, 3) / 96 + Math.Sin(8 * Bf0) * 1097 * Math.Pow(n, 4) / 512;
double e = Math.Pow(b, 2) / (1 - Math.Pow(b, 2));
double eps = e * Math.Pow(Math.Cos(Bf1), 2);
double ezero = Math.Pow(Math.Tan(Bf1), 2);
// N0 is the prime-vertical radius and N the meridian radius at the footpoint latitude. Their ratio
// scales the latitude correction.
double N0 = a / Math.Sqrt(1 - Math.Pow(b * Math.Sin(Bf1), 2));
double N = a * (1 - Math.Pow(b, 2)) / Math.Pow((1 - Math.Pow(b * Math.Sin(Bf1), 2)), 1.5);
// q is the easting distance measured in units of N0. Both corrections are power series in q, so
// they lose accuracy as points move farther from the central meridian.
double q = dY / (N0 * m);
double TLatitudine = Bf1 - N0 * Math.Tan(Bf1) / N * (Math.Pow(q, 2) / 2 - (5 + 3 * ezero + 10 * eps - 4 * Math.Pow(eps, 2) - 9 * e) * Math.Pow(q, 4) / 24 + (61 + 90 * ezero + 298 * eps + 45 * Math.Pow(ezero, 2) - 252 * e - 3 * Math.Pow(eps, 2)) * Math.Pow(q, 6) / 720);
// Longitude is the central meridian plus the q series divided by the cosine of the footpoint
// latitude.
double TLongitudine = Lo + (q - (1 + 2 * ezero) * Math.Pow(q, 3) / 6 + (5 - 2 * eps + 28 * ezero - 3 * Math.Pow(eps, 2) + 8 * e + 24 * Math.Pow(ezero, 2)) * Math.Pow(q, 5) / 120) / Math.Cos(Bf1);
double[] temp = new double[2];
					// Both values are still in radians at this point and are handed to rad_sec
					// before return.
					temp[0]=rad_sec(TLatitudine);
					temp[1]=rad_sec(TLongitudine);
					return temp;
		
}

	}
}
