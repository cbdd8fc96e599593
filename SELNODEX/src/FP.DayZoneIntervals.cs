/*
 * Classifies GPS positions against geofences. Each zone is stored as a text file whose first line
 * ends in a centre and scale, together with an image in which black pixels mark the inside of the
 * zone. carsvsgeofozi reads one vehicle's day track and turns the rows inside a time window into
 * inside, outside and no-data intervals, each with a travelled distance. ingeof and ingeofd gather
 * the zones listed in a list file and return those that contain one point. p_ingeof tests one
 * point against one named zone. All state is local to each call, and every path is resolved from
 * the current directory.
 */
using System;
using System.Windows.Forms;

using System.IO;
using MySQLDriverCS;
using System.Drawing;


namespace SELNODEX
{
	/// <summary>
	/// Summary description for FP.
	/// </summary>
	public partial class FP : System.Windows.Forms.Form
	{
////// INCEPUT GEOFENCING //////        
        internal string carsvsgeofozi(string car, string zi, string dela, string panala, string numegeof, string harta)
        {
            // carsvsgeofozi returns "start\ttype\tdistance"-style records
            // ("start\tend\ttype\tdistance"), one per line, for the window dela..panala: type 1 is
            // inside the zone numegeof of map harta, 0 is outside, and -1 is a stretch with no
            // data. The date zi gives the folder path year/month/day, and month and day are not
            // zero-padded because ToString() writes 3, not 03.
            string date_=StringMySQLToDate(zi).Year.ToString()+System.IO.Path.DirectorySeparatorChar+ StringMySQLToDate(zi).Month.ToString()+System.IO.Path.DirectorySeparatorChar+ StringMySQLToDate(zi).Day.ToString();
            // Each record is added with a leading "\n", which is trimmed before returning; the
            // value stays "" when either input file is missing.
            string _ReturnValue = "";
            // The zone image is loaded only on the first point that falls inside the bounding box,
            // reused for every later row, and disposed after the loop.
            System.Drawing.Bitmap b_map=null;
            
            // Both the track file and the zone description must exist, or no record is produced at
            // all, not even a -1 one. The car name loses its dashes and is lowercased, so "Ab-1"
            // reads ab1.txt.
            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + date_ + System.IO.Path.DirectorySeparatorChar + car.Replace("-","").ToLower() + ".txt") && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + harta + System.IO.Path.DirectorySeparatorChar + numegeof + ".txt"))
            {
                b_map = null; 
                //se iau datele geofencingului
                System.IO.StreamReader g_func = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + harta + System.IO.Path.DirectorySeparatorChar + numegeof + ".txt");
                // Only the first line of the zone description is used.
                string linie_g_ = g_func.ReadLine();
                g_func.Close();

                // The text after the last ';' holds "x,y,z": x and y are the zone centre on the
                // map grid, and z is the scale level used below.
                string xy = linie_g_.Substring(linie_g_.LastIndexOf(";") + 1);
                string[] xy_ = xy.Split(',');
                // The box is the centre ±300 grid units, multiplied by 256/2^((z−100)/2). For
                // example, x=1000 and z=100 give a factor of 256, so xs=179200 and xd=332800;
                // z=102 halves the factor to 128.
                double xs = (Double.Parse(xy_[0]) - 300) * (256 / Math.Pow(2, Decimal.ToDouble(Decimal.Parse(xy_[2]) - 100) / 2));
                double xd = (Double.Parse(xy_[0]) + 300) * (256 / Math.Pow(2, Decimal.ToDouble(Decimal.Parse(xy_[2]) - 100) / 2));
                double ys = (Double.Parse(xy_[1]) - 300) * (256 / Math.Pow(2, Decimal.ToDouble(Decimal.Parse(xy_[2]) - 100) / 2));
                double yd = (Double.Parse(xy_[1]) + 300) * (256 / Math.Pow(2, Decimal.ToDouble(Decimal.Parse(xy_[2]) - 100) / 2));


               // in_out starts at -1 and stays there only while no row has been accepted. The
               // first accepted row sets it to 0 or 1, and it never returns to -1.
               int in_out=-1;//-1 none,0-out,1-in
               // diint and diout hold the distance accumulated in the currently open inside and
               // outside intervals.
               double diint = 0;
               double diout = 0;

               // These hold the start time of the open inside or outside interval. An empty value
               // means that kind of interval was never opened, which is how the first transition
               // is told apart from the later ones.
               string ultima_in_geo = "";
               string ultima_out_geo = "";

               // These are the raw coordinate strings of the previous accepted row. They stay
               // empty until the first row is processed.
               string luby = "";
               string lucx = "";

               // lutime starts at dela, so the first accepted row is checked for a gap against the
               // start of the window.
               string lutime = dela;

               
                System.IO.StreamReader file_read = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + date_ + System.IO.Path.DirectorySeparatorChar + car.Replace("-", "").ToLower() + ".txt");

                
                string str;
                string[] str_coord;
                // Each track row is tab-separated: column 1 is the time, and columns 2 and 3 are
                // the coordinates. Rows outside dela..panala (inclusive) are skipped and do not
                // move lutime.
                while ((str = file_read.ReadLine()) != null)
                {
                   
                    str_coord = str.Split('\t');
                    if (TimeToSeconds(dela) <= TimeToSeconds(str_coord[1]) && TimeToSeconds(str_coord[1]) <= TimeToSeconds(panala))
                    {

                        // The row's position is projected onto the grid of map harta, so it can be
                        // compared with the box bounds.
                        double[] xycoord = xy_from_latlon(harta, ll_s(str_coord[2]), ll_s(str_coord[3]));
                        // The box is half-open, so xd and yd themselves are outside. Points
                        // outside the box go to the final else branch and count as outside the
                        // zone.
                        if (xycoord[0] >= xs && xycoord[0] < xd && xycoord[1] >= ys && xycoord[1] < yd)
                        {
                            //trimise in geo
                            if (b_map == null)
                            {
                                // The .tif sits beside the .txt and has the same name.
                                b_map = new System.Drawing.Bitmap(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + harta + System.IO.Path.DirectorySeparatorChar + numegeof + ".tif");//se iau datele geofencing-ului , in cazul asta din imagine

                            }
                            // The box spans 600 grid units, and these map onto pixels 0..1199, so
                            // the image must be at least 1200 pixels on each side. The centre x
                            // gives (300·f)·1200/(600·f)=600. Only pure black (R=G=B=0) counts as
                            // inside.
                            if (b_map.GetPixel((int)Math.Floor((xycoord[0] - xs) * 1200 / (xd - xs)), (int)Math.Floor((xycoord[1] - ys) * 1200 / (yd - ys))).R == 0 && b_map.GetPixel((int)Math.Floor((xycoord[0] - xs) * 1200 / (xd - xs)), (int)Math.Floor((xycoord[1] - ys) * 1200 / (yd - ys))).G == 0 && b_map.GetPixel((int)Math.Floor((xycoord[0] - xs) * 1200 / (xd - xs)), (int)Math.Floor((xycoord[1] - ys) * 1200 / (yd - ys))).B == 0)
                            {
                                //facem geofence
                                if (in_out != 1)
                                {
                                    //era pe out
                                        if (TimeToSeconds(str_coord[1]) - TimeToSeconds(lutime) > 5 * 60)
                                        {
                                            // trebuie sa mai bag un 0

                                            if (ultima_out_geo != "")
                                            {
                                                //bag la final
                                                _ReturnValue += "\n" + ultima_out_geo + "\t" + lutime + "\t0" + "\t" + Math.Round(diout);
                                            }
                                            // When more than 5 minutes passed since the last row,
                                            // any open outside interval is closed at the last
                                            // row's time. The gap then becomes a -1 record whose
                                            // distance is the straight step between the two rows,
                                            // and the inside interval starts at the current row's
                                            // time.
                                            _ReturnValue += "\n" + lutime + "\t" + str_coord[1] + "\t-1" + "\t" + Math.Round(dis_2p(ll_s(str_coord[2]), ll_s(str_coord[3]), ll_s(luby), ll_s(lucx)));

                                            ultima_in_geo = str_coord[1];
                                            diint = 0;
                                        }
                                        else
                                        {
                                            //bag doar prima parte
                                           
                                            if (ultima_out_geo != "")
                                            {
                                                
                                                
                                                // For a short gap, the boundary is the midpoint of
                                                // the two times, and each side gets half of the step
                                                // distance. For example, seconds 36000 and 36120 put
                                                // the boundary at 36060, passed back through
                                                // SecondsToTime.
                                                ultima_in_geo = SecondsToTime((TimeToSeconds(str_coord[1]) + TimeToSeconds(lutime)) / 2);
                                                diint = 0.5 * (dis_2p(ll_s(str_coord[2]), ll_s(str_coord[3]), ll_s(luby), ll_s(lucx)));

                                                _ReturnValue += "\n" + ultima_out_geo + "\t" + ultima_in_geo + "\t0" + "\t" + Math.Round(diout + 0.5 * (dis_2p(ll_s(str_coord[2]), ll_s(str_coord[3]), ll_s(luby), ll_s(lucx))));
                                            }
                                            else
                                            {
                                                diint = 0;
                                                // This is the first interval of the window. It is
                                                // opened at lutime, which is still dela for the
                                                // first accepted row, so the time from the window
                                                // start up to that row counts as inside.
                                                ultima_in_geo = lutime;
                                            }

                                        }
                                
                                    
                                    // The state changes only after the closing record has been
                                    // written, because the branches above need the previous
                                    // state's totals.
                                    in_out = 1;
                                }
                                else
                                {
                                    //era pe in
                                    diint += dis_2p(ll_s(str_coord[2]), ll_s(str_coord[3]), ll_s(luby), ll_s(lucx));

                                    
                                }
                            }
                            else
                            {
                                //nu iese in geofencing
                                if (in_out != 0)
                                {
                                    //era pe in
                                        if(TimeToSeconds(str_coord[1])-TimeToSeconds(lutime)>5*60)
                                        {
                                            // trebuie sa mai bag un 1
                                            
                                            
                                            if (ultima_in_geo != "")
                                            {
                                                //bag partea de jumate
                                                _ReturnValue += "\n" + ultima_in_geo + "\t" + lutime + "\t1"+"\t"+Math.Round(diint);
                                            }
                                            // This mirrors the inside case. The open inside
                                            // interval closes at the last row, the gap becomes -1,
                                            // and the outside interval restarts at the current row
                                            // with zero distance.
                                            _ReturnValue += "\n" + lutime + "\t" + str_coord[1] + "\t-1" + "\t" + Math.Round(dis_2p(ll_s(str_coord[2]), ll_s(str_coord[3]), ll_s(luby), ll_s(lucx)));
                                            // The outside interval's start is set to the current
                                            // row's time rather than a midpoint, because the gap
                                            // record already covers the time between the rows.
                                            ultima_out_geo = str_coord[1];
                                            diout = 0;
                                        }
                                        else
                                        {
                                            //bag doar prima parte
                                            
                                            if(ultima_in_geo!="")
                                           
                                            {
                                                // The boundary falls at the midpoint time. Half of
                                                // the step goes to the closing inside record, and
                                                // the other half seeds diout.
                                                ultima_out_geo = SecondsToTime((TimeToSeconds(str_coord[1]) + TimeToSeconds(lutime)) / 2);
                                                diout = 0.5 * (dis_2p(ll_s(str_coord[2]), ll_s(str_coord[3]), ll_s(luby), ll_s(lucx)));

                                                _ReturnValue += "\n" + ultima_in_geo + "\t" + ultima_out_geo + "\t1"+"\t"+ Math.Round(diint + 0.5 * (dis_2p(ll_s(str_coord[2]), ll_s(str_coord[3]), ll_s(luby), ll_s(lucx))));
                                            }
                                            else
                                            {
                                                diout = 0;
                                                // This is the first interval of the window, and it
                                                // counts as outside from dela or the last time
                                                // onward.
                                                ultima_out_geo = lutime;

                                            }

                                        }
                                    

                                    // From here, rows that are still outside only add to diout.
                                    in_out = 0;
                                }
                                else
                                {
                                    //era pe out
                                    diout += dis_2p(ll_s(str_coord[2]), ll_s(str_coord[3]), ll_s(luby), ll_s(lucx)); 
                                }
                            }
                        }
                        else
                        {
                            //nu iese in geofencing
                            if (in_out != 0)
                            {
                                //era pe in
                                    if(TimeToSeconds(str_coord[1])-TimeToSeconds(lutime)>5*60)
                                    {
                                        // trebuie sa mai bag un 1
                                        
                                        if (ultima_in_geo != "")
                                        {
                                            //bag partea de jumate
                                            _ReturnValue += "\n" + ultima_in_geo + "\t" + lutime + "\t1"+"\t"+Math.Round(diint);
                                        }
                                        // A point outside the bounding box is handled exactly like
                                        // one whose pixel is not black. It closes an inside
                                        // interval, or records a gap of more than 5 minutes as -1.
                                        _ReturnValue += "\n" + lutime + "\t" + str_coord[1] + "\t-1" + "\t" + Math.Round(dis_2p(ll_s(str_coord[2]), ll_s(str_coord[3]), ll_s(luby), ll_s(lucx)));
                                        // The new outside interval starts at the current row after
                                        // a long gap.
                                        ultima_out_geo = str_coord[1];
                                        diout = 0;
                                    }
                                    else
                                        {
                                            //bag doar prima parte
                                            
                                            if(ultima_in_geo!="")
                                            
                                            {
                                                // After a short gap, the change from inside to
                                                // outside is placed at the midpoint of the two row
                                                // times.
                                                ultima_out_geo = SecondsToTime((TimeToSeconds(str_coord[1]) + TimeToSeconds(lutime)) / 2);
                                                diout = 0.5 * (dis_2p(ll_s(str_coord[2]), ll_s(str_coord[3]), ll_s(luby), ll_s(lucx)));

                                                _ReturnValue += "\n" + ultima_in_geo + "\t" + ultima_out_geo + "\t1"+"\t"+Math.Round(diint  + 0.5 * (dis_2p(ll_s(str_coord[2]), ll_s(str_coord[3]), ll_s(luby), ll_s(lucx))));
                                            }
                                            else
                                            {
                                                diout=0;
                                                // If the first accepted row is outside the box, the
                                                // outside interval starts at dela.
                                                ultima_out_geo = lutime;
                                            }
                                    } 

                                // After this, further outside rows only add to diout.
                                in_out = 0;
                            }
                            else
                            {
                                //era pe out

                                diout += dis_2p(ll_s(str_coord[2]), ll_s(str_coord[3]), ll_s(luby), ll_s(lucx));

                            }

                        }

                        // The previous time and coordinates move forward only for rows inside the
                        // window, so gaps and steps are measured between accepted rows.
                        lutime = str_coord[1];

                        luby = str_coord[2];
                        lucx = str_coord[3];
                    }

                }
                file_read.Close();

                // If the last accepted row lies more than 5 minutes before panala, the open
                // interval closes at that row, and a -1 record with distance 0 covers the rest.
                // Rows ending at 10:00 with panala 10:10 add "10:00\t10:10\t-1\t0".
                if (TimeToSeconds(panala) - TimeToSeconds(lutime) > 5 * 60)
                {
                    if (in_out == 1)
                    {
                        _ReturnValue += "\n" + ultima_in_geo + "\t" + lutime + "\t1" + "\t" + Math.Round(diint) + "\n" + lutime + "\t" + panala + "\t-1\t0";
                    }
                    else if (in_out == 0)
                    {
                        _ReturnValue += "\n" + ultima_out_geo + "\t" + lutime + "\t0" + "\t" + Math.Round(diout) + "\n" + lutime + "\t" + panala + "\t-1\t0";
                    }
                    else
                    {
                        // in_out is still -1 only when no row fell inside the window, so the whole
                        // window is one no-data record.
                        _ReturnValue += "\n" + dela + "\t" + panala + "\t-1\t0";
                    }
                }
                else
                {
                    // Otherwise, the open interval is stretched to end exactly at panala.
                    if (in_out == 1)
                    {
                        _ReturnValue += "\n" + ultima_in_geo + "\t" + panala + "\t1" + "\t" + Math.Round(diint);
                    }
                    else if (in_out == 0)
                    {
                        _ReturnValue += "\n" + ultima_out_geo + "\t" + panala + "\t0" + "\t" + Math.Round(diout);
                    }
                    else
                    {
                        _ReturnValue += "\n" + dela + "\t" + panala + "\t-1\t0";
                    }
                }
                // The image is released only here, after the last row, because it was shared
                // across all the rows.
                if (b_map != null) b_map.Dispose();
                b_map = null;


            }
            // Trimming removes the leading separator of the first record, and the result is ""
            // when either file is missing.
            return _ReturnValue.Trim('\n');
        }

    
         /// <summary>
         /// Returns the tab-joined list of "zone/map" entries from geofencing/geocar.txt whose zone
         /// contains the point. It first collects the distinct entries from the file, then runs the
         /// box test and the black-pixel test for each one.
         /// </summary>
         internal string ingeof(double lati, double longi)
        {
            
            // _ReturnValue holds the distinct candidate entries, and _ReturnValue_in holds only
            // those that contain the point.
            string _ReturnValue = "";
            string _ReturnValue_in = "";

            
            
                //se iau mai intai geofencingurile in care trebuie sa verific sa mergem mai departe:
                System.IO.StreamReader g_func1;
                string linie_g1;
                string[] g_geo1;
                // Each line of geocar.txt is tab-separated, and column 1 is a ';'-separated list
                // of entries. Every line must have that column.
                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + "geocar.txt"))
                {
                    g_func1 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + "geocar.txt");
                    linie_g1 = null;
                    while ((linie_g1 = g_func1.ReadLine()) != null)
                    {
                        //pt fiecare linie ia-i geofencingurile 
                        g_geo1 = linie_g1.Split('\t');
                        // Column 1 of each line holds ';'-separated "zone/map" entries. An entry
                        // is skipped when it already appears as a whole entry of the list collected
                        // so far, so each zone is tested only once.
                        string[] gg_geo1 = g_geo1[1].Split(';');
                        for (int ok1 = 0; ok1 < gg_geo1.Length; ok1++)
                        {
                            if (gg_geo1[ok1].Length > 0 && ("\t" + _ReturnValue + "\t").IndexOf("\t" + gg_geo1[ok1] + "\t") < 0)
                            {
                                _ReturnValue += (_ReturnValue.Length > 0 ? "\t" : "") + gg_geo1[ok1];
                            }
                        }
                    }
                    g_func1.Close();
                }
                else
                {
                    // If the list file is missing, an empty one is created, and the stream from
                    // Create is disposed at once to release the file. With no candidates, the
                    // method then returns "".
                    System.IO.File.Create(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + "geocar.txt").Dispose();
                }

                // Nothing needs checking when the list file gave no entries.
                if (_ReturnValue.Length > 0)
                {
                    //daca are legaturi continua
                    //se iau datele din geofencing pentru a verifica daca e in geofencinguri
                    string[] linie_geo = _ReturnValue.Split('\t');
                    //se pregateste imaginea pentru geofencing sa verific daca e in geo
                    System.Drawing.Bitmap b_map = null;

                    // Each entry splits on '/' into the zone name [0] and the map folder [1], and
                    // both parts must be present.
                    for (int ok = 0; ok < linie_geo.Length; ok++)//linie-uri din geofencing
                    {


                    //se iau datele geofencingului
                    string[] linie_z = linie_geo[ok].Split('/');
                    // Each listed zone needs its description file under
                    // geofencing/<map>/<zone>.txt.
                    System.IO.StreamReader g_func = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + linie_z[1] + System.IO.Path.DirectorySeparatorChar + linie_z[0] + ".txt");
                    string linie_g_ = g_func.ReadLine();
                    g_func.Close();

                    string xy = linie_g_.Substring(linie_g_.LastIndexOf(";") + 1);
                    string[] xy_ = xy.Split(',');
                    // These bounds use the same box formula as carsvsgeofozi: the centre ±300 grid
                    // units, scaled by level z.
                    double xs = (Double.Parse(xy_[0]) - 300) * (256 / Math.Pow(2, Decimal.ToDouble(Decimal.Parse(xy_[2]) - 100) / 2));
                    double xd = (Double.Parse(xy_[0]) + 300) * (256 / Math.Pow(2, Decimal.ToDouble(Decimal.Parse(xy_[2]) - 100) / 2));
                    double ys = (Double.Parse(xy_[1]) - 300) * (256 / Math.Pow(2, Decimal.ToDouble(Decimal.Parse(xy_[2]) - 100) / 2));
                    double yd = (Double.Parse(xy_[1]) + 300) * (256 / Math.Pow(2, Decimal.ToDouble(Decimal.Parse(xy_[2]) - 100) / 2));



                    // The point is projected onto the grid of each entry's own map, because
                    // different entries can use different maps.
                    double[] xycoord = xy_from_latlon(linie_z[1], lati, longi);
                    if (xycoord[0] >= xs && xycoord[0] < xd && xycoord[1] >= ys && xycoord[1] < yd)
                    {

                    //trimise in geo
                    //se verifica si daca e in geo

                    b_map = new System.Drawing.Bitmap(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + linie_z[1] + System.IO.Path.DirectorySeparatorChar + linie_z[0] + ".tif");//se iau datele geofencing-ului , in cazul asta din imagine
                            // A new image is opened for each entry whose box contains the point,
                            // and it is disposed right after the single pixel read, so no image
                            // file stays open between entries.
                            if (b_map.GetPixel((int)Math.Floor((xycoord[0] - xs) * 1200 / (xd - xs)), (int)Math.Floor((xycoord[1] - ys) * 1200 / (yd - ys))).R == 0 && b_map.GetPixel((int)Math.Floor((xycoord[0] - xs) * 1200 / (xd - xs)), (int)Math.Floor((xycoord[1] - ys) * 1200 / (yd - ys))).G == 0 && b_map.GetPixel((int)Math.Floor((xycoord[0] - xs) * 1200 / (xd - xs)), (int)Math.Floor((xycoord[1] - ys) * 1200 / (yd - ys))).B == 0)
                                
                            {
                                // Matches keep the order in which the entries first appeared in
                                // the list file.
                                _ReturnValue_in += (_ReturnValue_in.Length > 0 ? "\t" : "") + linie_geo[ok];
                            }
                        b_map.Dispose();
                        b_map = null;

                        



                    }


                    }

                    


                }

                // The result is "" when no zone contains the point or no candidates exist.
                return _ReturnValue_in;
        }


        /// <summary>
        /// Works the same way as ingeof, but takes its candidate zones from geofencing/geodisp.txt
        /// and creates that file empty if it is missing.
        /// </summary>
        internal string ingeofd(double lati, double longi)//for display where geos were not saved yet
        {

            string _ReturnValue = "";
            string _ReturnValue_in = "";



            //se iau mai intai geofencingurile in care trebuie sa verific sa mergem mai departe:
            System.IO.StreamReader g_func1;
            string linie_g1;
            string[] g_geo1;
            // geodisp.txt has the same layout as geocar.txt: tab-separated lines, with
            // ';'-separated "zone/map" entries in column 1.
            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + "geodisp.txt"))
            {
                g_func1 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + "geodisp.txt");
                linie_g1 = null;
                while ((linie_g1 = g_func1.ReadLine()) != null)
                {
                    //pt fiecare linie ia-i geofencingurile 
                    g_geo1 = linie_g1.Split('\t');
                    string[] gg_geo1 = g_geo1[1].Split(';');
                    for (int ok1 = 0; ok1 < gg_geo1.Length; ok1++)
                    {
                        // Wrapping both sides in tabs makes the duplicate check match whole
                        // entries only, so "a/m" is not rejected because "aa/m" is already listed.
                        if (gg_geo1[ok1].Length > 0 && ("\t" + _ReturnValue + "\t").IndexOf("\t" + gg_geo1[ok1] + "\t") < 0)
                        {
                            _ReturnValue += (_ReturnValue.Length > 0 ? "\t" : "") + gg_geo1[ok1];
                        }
                    }
                }
                g_func1.Close();
            }
            else
            {
                // The new empty file means the next call also finds no candidates until entries
                // are written to it.
                System.IO.File.Create(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + "geodisp.txt").Dispose();
            }

            if (_ReturnValue.Length > 0)
            {
                //daca are legaturi continua
                //se iau datele din geofencing pentru a verifica daca e in geofencinguri
                string[] linie_geo = _ReturnValue.Split('\t');
                //se pregateste imaginea pentru geofencing sa verific daca e in geo
                System.Drawing.Bitmap b_map = null;

                // Each candidate is checked on its own: first the bounding box, then the pixel,
                // for the zone and map named by the entry.
                for (int ok = 0; ok < linie_geo.Length; ok++)//linie-uri din geofencing
                {


                    //se iau datele geofencingului
                    string[] linie_z = linie_geo[ok].Split('/');
                    System.IO.StreamReader g_func = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + linie_z[1] + System.IO.Path.DirectorySeparatorChar + linie_z[0] + ".txt");
                    string linie_g_ = g_func.ReadLine();
                    g_func.Close();

                    string xy = linie_g_.Substring(linie_g_.LastIndexOf(";") + 1);
                    string[] xy_ = xy.Split(',');
                    double xs = (Double.Parse(xy_[0]) - 300) * (256 / Math.Pow(2, Decimal.ToDouble(Decimal.Parse(xy_[2]) - 100) / 2));
                    double xd = (Double.Parse(xy_[0]) + 300) * (256 / Math.Pow(2, Decimal.ToDouble(Decimal.Parse(xy_[2]) - 100) / 2));
                    double ys = (Double.Parse(xy_[1]) - 300) * (256 / Math.Pow(2, Decimal.ToDouble(Decimal.Parse(xy_[2]) - 100) / 2));
                    double yd = (Double.Parse(xy_[1]) + 300) * (256 / Math.Pow(2, Decimal.ToDouble(Decimal.Parse(xy_[2]) - 100) / 2));



                    // The point's grid position depends on the entry's map, so it is recomputed
                    // for every candidate.
                    double[] xycoord = xy_from_latlon(linie_z[1], lati, longi);
                    if (xycoord[0] >= xs && xycoord[0] < xd && xycoord[1] >= ys && xycoord[1] < yd)
                    {

                        //trimise in geo
                        //se verifica si daca e in geo

                        b_map = new System.Drawing.Bitmap(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + linie_z[1] + System.IO.Path.DirectorySeparatorChar + linie_z[0] + ".tif");//se iau datele geofencing-ului , in cazul asta din imagine
                        // A pixel that is exactly black marks the inside. The index
                        // (x−xs)·1200/(xd−xs) stays within 0..1199 because the box test above is
                        // half-open.
                        if (b_map.GetPixel((int)Math.Floor((xycoord[0] - xs) * 1200 / (xd - xs)), (int)Math.Floor((xycoord[1] - ys) * 1200 / (yd - ys))).R == 0 && b_map.GetPixel((int)Math.Floor((xycoord[0] - xs) * 1200 / (xd - xs)), (int)Math.Floor((xycoord[1] - ys) * 1200 / (yd - ys))).G == 0 && b_map.GetPixel((int)Math.Floor((xycoord[0] - xs) * 1200 / (xd - xs)), (int)Math.Floor((xycoord[1] - ys) * 1200 / (yd - ys))).B == 0)
                        {
                            // Matching entries are collected tab-joined, in the same format as the
                            // candidate list.
                            _ReturnValue_in += (_ReturnValue_in.Length > 0 ? "\t" : "") + linie_geo[ok];
                        }
                        b_map.Dispose();
                        b_map = null;





                    }




                }
            }

            // Returns the matching entries, or "" when none match.
            return _ReturnValue_in;
        }


        /// <summary>
        /// Tests one point against the zone numegeof on map harta, using the box test and then the
        /// black-pixel test. Returns false when the point lies outside the zone's box, without
        /// loading the image.
        /// </summary>
        public bool p_ingeof(double lati, double longi, string harta,string numegeof)
        {
            
            bool _ReturnValue = false;
            System.Drawing.Bitmap b_map = null;

           

                //se iau datele geofencingului
                System.IO.StreamReader g_func = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + harta + System.IO.Path.DirectorySeparatorChar + numegeof + ".txt");
                // The zone description must exist, because File.OpenText throws when the file is
                // missing. Only its first line is read.
                string linie_g_ = g_func.ReadLine();
                g_func.Close();

                string xy = linie_g_.Substring(linie_g_.LastIndexOf(";") + 1);
                string[] xy_ = xy.Split(',');
                // The box is the centre from the description ±300 grid units, scaled by
                // 256/2^((z−100)/2). For example, z=104 gives a factor of 64.
                double xs = (Double.Parse(xy_[0]) - 300) * (256 / Math.Pow(2, Decimal.ToDouble(Decimal.Parse(xy_[2]) - 100) / 2));
                double xd = (Double.Parse(xy_[0]) + 300) * (256 / Math.Pow(2, Decimal.ToDouble(Decimal.Parse(xy_[2]) - 100) / 2));
                double ys = (Double.Parse(xy_[1]) - 300) * (256 / Math.Pow(2, Decimal.ToDouble(Decimal.Parse(xy_[2]) - 100) / 2));
                double yd = (Double.Parse(xy_[1]) + 300) * (256 / Math.Pow(2, Decimal.ToDouble(Decimal.Parse(xy_[2]) - 100) / 2));



                // The point is projected onto map harta, so it is on the same grid as the box
                // bounds.
                double[] xycoord =xy_from_latlon(harta, lati, longi);
                // The right and bottom edges are excluded, which keeps the pixel index below 1200.
                if (xycoord[0] >= xs && xycoord[0] < xd && xycoord[1] >= ys && xycoord[1] < yd)
                {
                    //trimise in geo
                    //se verifica si daca e in geo

                    b_map = new System.Drawing.Bitmap(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + harta + System.IO.Path.DirectorySeparatorChar + numegeof + ".tif");//se iau datele geofencing-ului , in cazul asta din imagine

            // The image must be at least 1200 pixels on each side. Only R=G=B=0 counts as inside,
            // so any other colour returns false.
            if (b_map.GetPixel((int)Math.Floor((xycoord[0] - xs) * 1200 / (xd - xs)), (int)Math.Floor((xycoord[1] - ys) * 1200 / (yd - ys))).R == 0 && b_map.GetPixel((int)Math.Floor((xycoord[0] - xs) * 1200 / (xd - xs)), (int)Math.Floor((xycoord[1] - ys) * 1200 / (yd - ys))).G == 0 && b_map.GetPixel((int)Math.Floor((xycoord[0] - xs) * 1200 / (xd - xs)), (int)Math.Floor((xycoord[1] - ys) * 1200 / (yd - ys))).B == 0)
                               
                    {
                        _ReturnValue = true;
                    }
                   // The image is disposed right after the single lookup, so the .tif is not left
                   // open.
                   b_map.Dispose();
                    b_map = null;





                }

            

            // Returns true only when the point is inside both the box and a black pixel.
            return _ReturnValue;
        }

        
////// SFARSIT GEOFENCING //////        

	}
}
