/*
 * Splits a vehicle's recorded track over a time range into consecutive intervals inside or outside
 * a stored geofence, which is either an area polygon or a line corridor. carsvsgeofgoog reads the
 * fence vertices once and then walks the per-day fix files in order. It classifies each fix with
 * pvspoligon_simplificat (ray casting) or pvsliniefranta (distance to each segment, computed by
 * dist_P2PP), and a small state machine opens and closes intervals. It also reads per-day
 * stationary reports and sums one column according to whether each stop lies in the fence.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
	public partial class FP : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns {rows, inside sum, outside sum}. Each row is start, end, code and rounded
		/// distance, separated by tabs; code 1 is inside, 0 outside, and -1 a gap of more than 300
		/// seconds. A missing fence file gives empty rows and both sums formatted from 0.
		/// </summary>
		internal string[] carsvsgeofgoog(string car, string dela, string panala, string numegeof, string tip)
		{
			string continut="";
			double km_orig=0, km_afara=0;
			DateTime wtimestampstart;
			wtimestampstart=new DateTime();
			wtimestampstart=StringMySQLToDateTime(dela);

			// An "Area" fence is read from a .txt file; any other tip value reads a .lnl file.
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof"+Path.DirectorySeparatorChar+numegeof+"."+(tip=="Area"?"txt":"lnl")))
			{
				StreamReader srcoord=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof"+Path.DirectorySeparatorChar+numegeof+"."+(tip=="Area"?"txt":"lnl"));
				// Only the first line is used: vertices separated by '#', each a pair of numbers
				// separated by '~'.
				string srcoordxy=srcoord.ReadLine();
				srcoord.Close();
				string[] xycoord=srcoordxy.Split('#');
				// The extra slot repeats the first vertex, closing the ring so both classifiers
				// also test the edge from the last vertex back to the first.
				double[] xlf=new double[xycoord.Length+1], ylf=new double[xycoord.Length+1];
				for (int i=0;i<xycoord.Length;i++)
				{
					string[] xytampon=xycoord[i].Split('~');
					xlf[i]=Double.Parse(xytampon[0])*3600;
					ylf[i]=Double.Parse(xytampon[1])*3600;
					if(i==0)
					{
						xlf[xycoord.Length]=Double.Parse(xytampon[0])*3600;
						ylf[xycoord.Length]=Double.Parse(xytampon[1])*3600;
					}
				}//for (i)
		
				int stareinc;
				string zilast, zilstav;
				double kmzilast, kmzilstav;
			
				// stareinc is -1 before any fix in range, 1 while inside and 0 while outside.
				// zilast/kmzilast track the open inside interval and zilstav/kmzilstav the outside
				// one. d2, stzv and stze hold the previous fix's time and coordinates, with d2
				// starting at dela.
				stareinc=-1;
				zilast=zilstav="";
				kmzilast=kmzilstav=0;
				string stze, stzv;
				stze=stzv="";
				string d2=dela;
				// Compares midnight of the current day with panala, so the final partial day is
				// still read.
				while (StringMySQLToDateTime(DateToStringMySQL(wtimestampstart)+" 00:00:00")<=StringMySQLToDateTime(panala))
				{
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+wtimestampstart.Year.ToString()+Path.DirectorySeparatorChar+wtimestampstart.Month.ToString()+Path.DirectorySeparatorChar+wtimestampstart.Day.ToString()+Path.DirectorySeparatorChar+car.Replace("-","").ToLower()+".txt"))
					{
						StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+wtimestampstart.Year.ToString()+Path.DirectorySeparatorChar+wtimestampstart.Month.ToString()+Path.DirectorySeparatorChar+wtimestampstart.Day.ToString()+Path.DirectorySeparatorChar+car.Replace("-","").ToLower()+".txt");
						string t_s;
						while ((t_s=sr.ReadLine())!=null)
						{
							string[] scrietura=t_s.Split('\t');
			
							// Field 1 is time of day, fields 2 and 3 the coordinates. Fixes
							// outside [dela, panala] are skipped entirely and never become the
							// previous fix.
							if(unixtimestamp(dela)<=unixtimestamp(DateToStringMySQL(wtimestampstart)+" "+scrietura[1]) && unixtimestamp(DateToStringMySQL(wtimestampstart)+" "+scrietura[1])<=unixtimestamp(panala))
							{
								int punctconfl=2;
								if(tip=="Area")
								{
									punctconfl=pvspoligon_simplificat(new double[2] {ll_s(scrietura[2]), ll_s(scrietura[3])}, xlf, ylf);
								}
								else
								{
									punctconfl=pvsliniefranta(new double[2] {ll_s(scrietura[2]), ll_s(scrietura[3])}, xlf, ylf, 50);
								}
								
								// 0 (on the line) and 1 (inside or near) count as inside. -1 from
								// a failed classifier falls to the outside branch.
								if (punctconfl==0 || punctconfl==1)						
								{
									if(stareinc!=1)
									{
										// After a gap over 300 seconds, the old outside interval
										// ends at the previous fix, and a -1 row covers the gap
										// with the straight distance between the two fixes. The
										// new interval starts at this fix.
										if((unixtimestamp(DateToStringMySQL(wtimestampstart)+" "+scrietura[1])- unixtimestamp(d2))>300)
										{
											if(zilstav!="")
											{
												continut=continut+"\n"+zilstav+"\t"+d2+"\t0\t"+Math.Round(kmzilstav);
											}
											continut=continut+"\n"+d2+"\t"+DateToStringMySQL(wtimestampstart)+" "+scrietura[1]+"\t-1\t"+(stzv!=""?Math.Round(dis_2p(ll_s(scrietura[2]), ll_s(scrietura[3]), ll_s(stzv), ll_s(stze))).ToString():"0");
											zilast=DateToStringMySQL(wtimestampstart)+" "+scrietura[1];
											kmzilast=0;
										}
										else
										{
											if(zilstav!="")
											{
												// A short gap is split at its midpoint. Previous fix
												// 10:00:00 and this fix 10:02:00 give a boundary at
												// 10:01:00, and each side receives half the step
												// distance.
												zilast=DateTimeToStringMySQL(StringMySQLToDateTime(d2).AddSeconds((unixtimestamp(DateToStringMySQL(wtimestampstart)+" "+scrietura[1])-unixtimestamp(d2))/2));
												kmzilast=(0.5)*dis_2p(ll_s(scrietura[2]), ll_s(scrietura[3]), ll_s(stzv), ll_s(stze));
												continut=continut+"\n"+zilstav+"\t"+zilast+"\t0\t"+Math.Round(kmzilstav+(0.5)*dis_2p(ll_s(scrietura[2]), ll_s(scrietura[3]), ll_s(stzv), ll_s(stze)));
											}
											else
											{
												// With no earlier outside interval, the inside one
												// starts at d2, which is dela for the first fix in
												// range.
												kmzilast=0;
												zilast=d2;
											}
										}
										stareinc=1;
									}
									else
									{
										// Staying inside only adds the step distance, whatever
										// time passed since the previous fix.
										kmzilast=kmzilast+dis_2p(ll_s(scrietura[2]), ll_s(scrietura[3]), ll_s(stzv), ll_s(stze));
									}
								}//if
								else
								{
									// Mirror of the inside branch, with the roles of the two
									// intervals swapped.
									if(stareinc!=0)
									{
										if((unixtimestamp(DateToStringMySQL(wtimestampstart)+" "+scrietura[1])- unixtimestamp(d2))>300)
										{
											if(zilast!="")
											{
												continut=continut+"\n"+zilast+"\t"+d2+"\t1\t"+Math.Round(kmzilast);
											}
											continut=continut+"\n"+d2+"\t"+DateToStringMySQL(wtimestampstart)+" "+scrietura[1]+"\t-1\t"+(stzv!=""?Math.Round(dis_2p(ll_s(scrietura[2]), ll_s(scrietura[3]), ll_s(stzv), ll_s(stze))).ToString():"0");
											zilstav=DateToStringMySQL(wtimestampstart)+" "+scrietura[1];
											kmzilstav=0;
										}
										else
										{
											if(zilast!="")
											{
												zilstav=DateTimeToStringMySQL(StringMySQLToDateTime(d2).AddSeconds((unixtimestamp(DateToStringMySQL(wtimestampstart)+" "+scrietura[1])-unixtimestamp(d2))/2));
												kmzilstav=(0.5)*dis_2p(ll_s(scrietura[2]), ll_s(scrietura[3]), ll_s(stzv), ll_s(stze));
												continut=continut+"\n"+zilast+"\t"+zilstav+"\t1\t"+Math.Round(kmzilast+(0.5)*dis_2p(ll_s(scrietura[2]), ll_s(scrietura[3]), ll_s(stzv), ll_s(stze)));
											}
											else
											{
												kmzilstav=0;
												zilstav=d2;
											}
										}
										stareinc=0;
									}
									else
									{
										kmzilstav=kmzilstav+dis_2p(ll_s(scrietura[2]), ll_s(scrietura[3]), ll_s(stzv), ll_s(stze));
									}
								}//else
								// Only fixes in range update the previous-fix state used for the
								// next step and the final tail.
								d2=DateToStringMySQL(wtimestampstart)+" "+scrietura[1];
								stze=scrietura[3];
								stzv=scrietura[2];
							}//if(unixtimestart<=unixtime<=unixtimend)
						}//while(scrieturi)
						sr.Close();
					}
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+wtimestampstart.Year.ToString()+Path.DirectorySeparatorChar+wtimestampstart.Month.ToString()+Path.DirectorySeparatorChar+wtimestampstart.Day+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_stationari.txt"))
					{
						StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+wtimestampstart.Year.ToString()+Path.DirectorySeparatorChar+wtimestampstart.Month.ToString()+Path.DirectorySeparatorChar+wtimestampstart.Day+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_stationari.txt");
						string t_s;
						while ((t_s=sr.ReadLine())!=null)
						{
							string[] scrietura=t_s.Split('\t');
							// Fields are 1 car, 3 start, 4 end, 5 and 6 coordinates and 7 the
							// summed value. A stop is used when its span overlaps [dela, panala].
							if(car.Replace("-","").ToLower()==scrietura[1] && unixtimestamp(dela)<=unixtimestamp(DateToStringMySQL(wtimestampstart)+" "+scrietura[4]) && unixtimestamp(DateToStringMySQL(wtimestampstart)+" "+scrietura[3])<=unixtimestamp(panala))
							{
								int punctconfl=2;
								if(tip=="Area")
								{
									punctconfl=pvspoligon_simplificat(new double[2] {Double.Parse(scrietura[5]), Double.Parse(scrietura[6])}, xlf, ylf);
								}
								else
								{
									punctconfl=pvsliniefranta(new double[2] {Double.Parse(scrietura[5]), Double.Parse(scrietura[6])}, xlf, ylf, 50);
								}
								// As with fixes, a -1 result from the classifier adds to the
								// outside sum.
								if(punctconfl==1 || punctconfl==0) km_orig=km_orig+Double.Parse(scrietura[7]);
								else km_afara=km_afara+Double.Parse(scrietura[7]);
							}//if(scrieturi) 
						}//while(scrieturi)
						sr.Close();
					}//file exists
					wtimestampstart=wtimestampstart.AddDays(1);
				}//while(dela-panala)
				// If the last fix is more than 300 seconds before panala, the open interval closes
				// at that fix and a -1 row runs to panala.
				if((unixtimestamp(panala)- unixtimestamp(d2))>300)
				{
					if(stareinc==1)
					{
						continut=continut+"\n"+zilast+"\t"+d2+"\t1\t"+Math.Round(kmzilast)+"\n"+d2+"\t"+panala+"\t-1\t0";
					}
					else if (stareinc==0)
					{
						continut=continut+"\n"+zilstav+"\t"+d2+"\t0\t"+Math.Round(kmzilstav)+"\n"+d2+"\t"+panala+"\t-1\t0";
					}
					else
					{
						// No fix fell in range, so the whole span is a single gap row.
						continut=continut+"\n"+dela+"\t"+panala+"\t-1\t0";
					}
				}
				else
				{
					if(stareinc==1)
					{
						continut=continut+"\n"+zilast+"\t"+panala+"\t1\t"+Math.Round(kmzilast);
					}
					else if (stareinc==0)
					{
						continut=continut+"\n"+zilstav+"\t"+panala+"\t0\t"+Math.Round(kmzilstav);
					}
					else
					{
						continut=continut+"\n"+dela+"\t"+panala+"\t-1\t0";
					}
				}//else
			}//if exists
			string[] o=new string[3]{continut.Trim('\n'), s_to_t(km_orig), s_to_t(km_afara)};
			return(o);
		}
		/// <summary>
		/// Returns {distance to the infinite line through points 1 and 2, distance to the segment}.
		/// The height comes from Heron's area: h = 2S / base length d1. A zero-length segment
		/// yields NaN, which fails every later comparison.
		/// </summary>
		public double[] dist_P2PP(double lat0, double lon0, double lat1, double lon1, double lat2, double lon2)
		{
			double d0=dis_2p(lat0,lon0,lat1,lon1);
			double d1=dis_2p(lat1,lon1,lat2,lon2);
			double d2=dis_2p(lat2,lon2,lat0,lon0);
			double sl=(d0+d1+d2)/2;
			double S=Math.Sqrt(sl*(sl-d0)*(sl-d1)*(sl-d2));
			double sh=2*S/d1;
			// An obtuse angle at point 2 puts the foot of the perpendicular past the segment's
			// end, so point 2 is nearest; the next line handles point 1 the same way.
			if(d0*d0>d1*d1+d2*d2) return(new double[2]{sh,d2});
			if(d2*d2>d0*d0+d1*d1) return(new double[2]{sh,d0});
			return(new double[2]{sh,sh});
		}
		/// <summary>
		/// Returns 0 when a segment is under 1e-10 away, 1 when any segment is closer than
		/// distanta, 2 otherwise, and -1 on exception. Distances are in whatever unit dis_2p uses.
		/// </summary>
		public int pvsliniefranta(double[] punct, double[] xlf, double[] ylf, double distanta)
		{
			try
			{
				int punctconfl=2;
				for(int i=0;i<xlf.Length-1;i++)
				{
					double[] d=dist_P2PP(punct[0], punct[1], xlf[i], ylf[i], xlf[i+1], ylf[i+1]);
					// An on-line hit ends the search, since no later segment can give a closer
					// result.
					if(d[1]<Math.Pow(10, -10))
					{
						punctconfl=0; break;
					}
					else
					{
						if(d[1]<distanta) punctconfl=1;
					}
				}
				return(punctconfl);
			}
			catch
			{
				return(-1);
			}
		}
		/// <summary>
		/// Ray-casting test with the polygon shifted so the point sits at the origin and the ray
		/// runs along +x. It returns 1 inside, 2 outside and -1 on exception, never 0. The last
		/// vertex must repeat the first for the closing edge to be tested.
		/// </summary>
		public int pvspoligon_simplificat(double[] punct, double[] xpoligon, double[] ypoligon)
		{
			double[] xpsi=new double[xpoligon.Length], ypsi=new double[ypoligon.Length];
			try
			{
				int nintersectii=0;
				xpsi[0]=xpoligon[0]-punct[0];
				ypsi[0]=ypoligon[0]-punct[1];
				// Nudging zero y values off the ray keeps a vertex lying exactly on it from being
				// counted twice or missed.
				if(ypsi[0]==0) ypsi[0]=ypsi[0]+Math.Pow(10, -10);
				for(int i=1;i<xpoligon.Length;i++)
				{
					xpsi[i]=xpoligon[i]-punct[0];
					ypsi[i]=ypoligon[i]-punct[1];
					if(ypsi[i]==0) ypsi[i]=ypsi[i]+Math.Pow(10, -10);
					// An edge counts when its y values change sign and it crosses positive x:
					// either both ends have x ≥ 0, or the x-intercept x0 − y0·(x1 − x0)/(y1 − y0)
					// is positive. For the square (0,0)…(2,2) and point (1,1), only the right edge
					// counts, so the result is 1.
					if(ypsi[i-1]*ypsi[i]<0 && ((xpsi[i-1]>=0 && xpsi[i]>=0) || (xpsi[i-1]*xpsi[i]<0 && xpsi[i-1]-ypsi[i-1]*(xpsi[i]-xpsi[i-1])/(ypsi[i]-ypsi[i-1])>0)))
						nintersectii++;
				}
				xpsi=null; ypsi=null;
				// An odd number of crossings means inside.
				if(nintersectii%2==0) return(2); else return(1);
			}
			catch
			{
				xpsi=null; ypsi=null;
				return(-1);
			}
		}
	}
}
