/*
 * Turns a coordinate pair into a readable location by scanning up to four text files kept for the
 * map zone that contains it. zonag2 names the zone, and the parts of that name become the folder
 * path under structura/zone/<NS>. Z.txt gives the localities whose polygon matches the point,
 * P.txt the nearest named point, S.txt the two nearest distinct streets and A.txt the nearest
 * address. Each file is optional: if it is missing, its slot keeps its default, and each file that
 * exists is read once from top to bottom and then closed.
 */
using System;
using System.Globalization;
using System.IO;

namespace SELNODEX
{
    partial class Form1
    {
        internal string[] getadresa(double lat, string NS, double lon, string EW)
        {
            // Result slots, in order: matched localities joined by ';', nearest point with its
            // distance, one or two nearest streets, a flag that stays "0" unless a matched entry
            // has catCities in field 1, and the nearest address; a slot stays "" when its file is
            // missing or gives no match.
            string[] adresa = { ""/*localitate*/, ""/*val*/, ""/*str*/ , "0"/*Municipiu resedinta*/, "" };

            // Element 1 of zonag2's result must split on '-' into at least five parts: the first
            // three form one folder name and the fourth and fifth form nested subfolders.
            String zona = zonag2(lat, NS, lon, EW , 3)[1];
            string[] ecr = zona.Split('-');
            String localitate = "" ;
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "structura" + Path.DirectorySeparatorChar + "zone" + Path.DirectorySeparatorChar + NS + Path.DirectorySeparatorChar + ecr[0] + "-" + ecr[1] + "-" + ecr[2] + Path.DirectorySeparatorChar + ecr[3] + Path.DirectorySeparatorChar + ecr[4] + Path.DirectorySeparatorChar + "Z.txt"))
            {
                StreamReader romania = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "structura" + Path.DirectorySeparatorChar + "zone" + Path.DirectorySeparatorChar + NS + Path.DirectorySeparatorChar + ecr[0] + "-" + ecr[1] + "-" + ecr[2] + Path.DirectorySeparatorChar + ecr[3] + Path.DirectorySeparatorChar + ecr[4] + Path.DirectorySeparatorChar + "Z.txt");
                string rom;

                while ((rom = romania.ReadLine()) != null)
                {
                    // Only lines with exactly five tab-separated fields count; field 2 is the name
                    // and field 4 the polygon text, and any other line is skipped.
                    string[] romanian = rom.Split('\t');
                    if (romanian.Length == 5)
                    {
                        // The point is written as "lat,lon" in invariant culture, so the decimal
                        // mark is always '.' and the comma only separates the two numbers; results
                        // 0 and 1 both count as a match.
                        int belg = pvspoligon(lat.ToString(CultureInfo.InvariantCulture) + "," + lon.ToString(CultureInfo.InvariantCulture), romanian[4]);
                        if (belg == 0 || belg == 1)
                        {
                            // Every match is kept in file order, so overlapping areas give "A;B"
                            // once the trailing ';' is trimmed.
                            localitate = localitate + romanian[2] + ";";
                            if(romanian[1]== "catCities") adresa[3]="1"; // e resedinta de municipiu

                        }
                    }
                }
                romania.Close();
            }
            adresa[0] = localitate.Trim(';');
            string p = "";
            // 1000000 is the search limit: a point at that distance or farther is never chosen.
            double dispP = 1000000;
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "structura" + Path.DirectorySeparatorChar + "zone" + Path.DirectorySeparatorChar + NS + Path.DirectorySeparatorChar + ecr[0] + "-" + ecr[1] + "-" + ecr[2] + Path.DirectorySeparatorChar + ecr[3] + Path.DirectorySeparatorChar + ecr[4] + Path.DirectorySeparatorChar + "P.txt"))
            {
                StreamReader P = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "structura" + Path.DirectorySeparatorChar + "zone" + Path.DirectorySeparatorChar + NS + Path.DirectorySeparatorChar + ecr[0] + "-" + ecr[1] + "-" + ecr[2] + Path.DirectorySeparatorChar + ecr[3] + Path.DirectorySeparatorChar + ecr[4] + Path.DirectorySeparatorChar + "P.txt");
                string Pr;

                while ((Pr = P.ReadLine()) != null)
                {
                    string[] romanian = Pr.Split('\t');
                    if (romanian.Length == 5)
                    {
                        string[] coordrom = romanian[4].Split(',');
                        double d = dis_2p(lat, lon, double.Parse(coordrom[0], CultureInfo.InvariantCulture), double.Parse(coordrom[1], CultureInfo.InvariantCulture));
                        if (d < dispP)
                        {
                            // Later rows are compared with the rounded value, so with rows at 10.4
                            // and then 10.2 the first is kept, because 10.2 is not below 10.
                            dispP = Math.Round(d,0);
                            p = romanian[2];
                        }
                    }
                }
                P.Close();
            }
            if(p.Length>0) adresa[1] = "" + p + " la " + dispP.ToString() + "m";
            string[] strd = new string[] { "", "" };
            // Slot 0 holds the nearest street and slot 1 the nearest different street, each with
            // its rounded distance.
            double[] dist = new double[] { 1000000, 1000000 };
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "structura" + Path.DirectorySeparatorChar + "zone" + Path.DirectorySeparatorChar + NS + Path.DirectorySeparatorChar + ecr[0] + "-" + ecr[1] + "-" + ecr[2] + Path.DirectorySeparatorChar + ecr[3] + Path.DirectorySeparatorChar + ecr[4] + Path.DirectorySeparatorChar + "S.txt"))
            {
                StreamReader file = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "structura" + Path.DirectorySeparatorChar + "zone" + Path.DirectorySeparatorChar + NS + Path.DirectorySeparatorChar + ecr[0] + "-" + ecr[1] + "-" + ecr[2] + Path.DirectorySeparatorChar + ecr[3] + Path.DirectorySeparatorChar + ecr[4] + Path.DirectorySeparatorChar + "S.txt");
                string str;
                
                while ((str = file.ReadLine()) != null)
                {
                    string[] street = str.Split('\t');
                    if (street.Length == 5)
                    {
                        // Field 4 is a list of "x,y" points separated by ';', and each pair of
                        // neighbouring points forms one segment, so a street with n points gets
                        // n-1 checks and a single point gets none.
                        string[] poz = street[4].Split(';');
                        for (int i = 1; i < poz.Length; i++)
                        {
                            string[] pct1 = poz[i - 1].Split(',');
                            string[] pct2 = poz[i].Split(',');

                            double[] res = dist_P2PP(lat, lon, double.Parse(pct1[0], CultureInfo.InvariantCulture), double.Parse(pct1[1], CultureInfo.InvariantCulture), double.Parse(pct2[0], CultureInfo.InvariantCulture), double.Parse(pct2[1], CultureInfo.InvariantCulture));
                            // Only element 1 of dist_P2PP's result is used as the distance.
                            // Example: A at 50, B at 30, then A at 20. A fills slot 0, then B
                            // takes slot 0 and pushes A down, then A at 20 pushes B down, which
                            // gives A(20m) and B(30m).
                            if (res[1] < dist[0])
                            {
                                // A closer segment of the street already in slot 0 only updates
                                // its distance, so the two slots never name the same street.
                                if (strd[0] != street[2])
                                {
                                    dist[1] = dist[0];
                                    strd[1] = strd[0];
                                }

                                dist[0] = Math.Round(res[1], 0);
                                strd[0] = street[2];
                            }
                            else if (res[1] < dist[1] && street[2] != strd[0])
                            {
                                dist[1] = Math.Round(res[1]);
                                strd[1] = street[2];
                            }
                        }
                    }
                }
                file.Close();
            }

            
            // Gives text such as "A(20m) colt cu B(30m)", or "A(20m)" when no second street was
            // found.
            adresa[2] = ((strd[0].Length>0)? strd[0]+"(" + dist[0].ToString() + "m)" : "") + ((strd[1].Length > 0 && strd[1]!= strd[0]) ? ((strd[0].Length>0)?" colt cu ":"") + strd[1] + "(" + dist[1].ToString() + "m)" : "");
            string adr = "";
            double distG = 1000000;

            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "structura" + Path.DirectorySeparatorChar + "zone" + Path.DirectorySeparatorChar + NS + Path.DirectorySeparatorChar + ecr[0] + "-" + ecr[1] + "-" + ecr[2] + Path.DirectorySeparatorChar + ecr[3] + Path.DirectorySeparatorChar + ecr[4] + Path.DirectorySeparatorChar + "A.txt"))
            {
                StreamReader file = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "structura" + Path.DirectorySeparatorChar + "zone" + Path.DirectorySeparatorChar + NS + Path.DirectorySeparatorChar + ecr[0] + "-" + ecr[1] + "-" + ecr[2] + Path.DirectorySeparatorChar + ecr[3] + Path.DirectorySeparatorChar + ecr[4] + Path.DirectorySeparatorChar + "A.txt");
                string str;
                
                while ((str = file.ReadLine()) != null)
                {
                    // A.txt rows are split on '#' and need exactly six fields: fields 0 to 3 make
                    // up the address text and fields 4 and 5 are the coordinates.
                    string[] street = str.Split('#');
                    if (street.Length == 6)
                    {
                        // Unlike in P.txt and S.txt, these coordinates are multiplied by 3600
                        // before the distance is taken, so they are stored in a unit 3600 times
                        // larger than the one lat and lon use.
                        double d = dis_2p(lat, lon, 3600 * double.Parse(street[4], CultureInfo.InvariantCulture), 3600 * double.Parse(street[5], CultureInfo.InvariantCulture));
                        if (d < distG)
                        {
                            distG = Math.Round(d,0);
                            adr = street[0] + " nr. " + street[1]+", jud. "+street[2] +", loc. "+street[3];
                        }
                    }
                }
                file.Close();
            }
            adresa[4] = ((adr.Length > 0) ? adr + " la " + distG.ToString() + "m" : "");
            return adresa;
        }
    }
}
