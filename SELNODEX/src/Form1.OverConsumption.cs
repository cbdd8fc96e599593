/*
 * Estimates a vehicle's fuel use, distance, stopped time and data gaps over a time interval by
 * replaying its per-day tab-separated position files. supra_consum prices each step with seven
 * coefficients, which start at built-in defaults and can be replaced by values downloaded for the
 * car. supra_activitate prices the same steps from a per-car table file of speed bands and stop
 * parameters. Both walk days from the start date to the stop date and follow one state machine:
 * the first record in range seeds the previous-record variables, and each later record is compared
 * with them. Both write a list of missing days into tempdates[0] and return a fixed-position array
 * of totals. GenerateFiles walks a directory tree and builds O.txt files from Z.txt files.
 */
using System;
using System.Windows.Forms;
using System.Xml.Schema;
using System.IO;
using System.Net;

namespace SELNODEX
{
	public partial class Form1 : System.Windows.Forms.Form, MsHtmHstInterop.IDocHostUIHandler
	{
		#region Cod legat la suprafata

		#region Initializari
		//functie de obtinere consum dupa constantele masinii (parametrul car)
		internal double[] supra_consum(string car,string hdela,string hpanala)
		{
			// Default coefficients, used whenever the download, parse or lookup below fails or
			// finds nothing. Index 0 is multiplied by idle hours, 1 by rolling seconds, 2 by the
			// speed-squared integral, 3 is added once per stop, and 4/(2·5·6) scales each
			// speed-squared rise.
			double[] constante = new double[]{3,0.00015,0.0000026,0.0036,1000,3.2e7,0.24};
			// Side totals that go out in the last five result slots: [0] stop count, [1] idle
			// hours of short stops, [2] rolling seconds, [3] speed-squared integral, [4] half of
			// each speed-squared rise.
			double[] ls=new double[5];

			try
			{
				//onlineincarc
				WebClient WC = new WebClient();
				// The reply is saved under temp in the working directory and read back through
				// gtext, so that folder must already exist. Any exception here is caught below and
				// the defaults stay.
				WC.DownloadFile("http://www.vehicle-data.example/demo/cv_masina.php?car="+car,System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"cv_masina.txt");
				gtext.LoadFile(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"cv_masina.txt",RichTextBoxStreamType.PlainText);
				// Keeps only the text after "<body>", drops the closing tags and turns each "<>"
				// separator into a newline, so every field sits on its own line.
				string tot =gtext.Text.Substring(gtext.Text.IndexOf("<body>")+6).Replace("</body></html>","").Replace("<>","\n");
				string[] linie = tot.Split('\n');
				// Coefficients are read only when there are exactly six fields, field 0 is not "-"
				// and field 4 or field 5 is not "~". Field 4 wins when both are present.
				if(linie.Length == 6) //s-a gasit
				{
					if(linie[0] != "-") //baza a fost gasita
					{
						if(linie[4] != "~") // sunt cu consum
						{
							// The field must split on '_' into exactly seven numbers, or all
							// defaults are kept. If any one of them fails to parse, the exception
							// stops the copying part way, so the earlier slots hold new values and
							// the later ones keep their defaults.
							string[] cparti = linie[4].Split('_');
							if(cparti.Length == 7)
							{
								constante[0] = double.Parse(cparti[0]);
								constante[1] = double.Parse(cparti[1]);
								constante[2] = double.Parse(cparti[2]);
								constante[3] = double.Parse(cparti[3]);
								constante[4] = double.Parse(cparti[4]);
								constante[5] = double.Parse(cparti[5]);
								constante[6] = double.Parse(cparti[6]);
							}
						}
						else if(linie[5] != "~")
						{
							// Field 5 is read only when field 4 is "~", and the same seven-part
							// rule applies.
							string[] cparti = linie[5].Split('_');
							if(cparti.Length == 7)
							{
								constante[0] = double.Parse(cparti[0]);
								constante[1] = double.Parse(cparti[1]);
								constante[2] = double.Parse(cparti[2]);
								constante[3] = double.Parse(cparti[3]);
								constante[4] = double.Parse(cparti[4]);
								constante[5] = double.Parse(cparti[5]);
								constante[6] = double.Parse(cparti[6]);						
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				// A failed download or parse shows the full exception and the calculation goes on
				// with whatever coefficients are set.
				MessageBox.Show("ERRECT:\r\n"+e.ToString());
			}
			double distanta_gps,distanta_viteza,durata_stationare,durata_ralanti,viteza_max,consum_total,consum_ralanti,consum_accelerare,consum_porniri,consum_rulare;
			DateTime dt_start,dt_stop,currentDate;
			TimeSpan ts;
			double s_dif;
			distanta_gps = 0;
			distanta_viteza = 0;
			durata_stationare = 0;
			durata_ralanti = 0;
			viteza_max = 0;
			consum_total = 0;
			consum_ralanti = 0;
			consum_accelerare = 0;
			consum_porniri = 0;
			consum_rulare = 0;

			// currentDate starts on the day of hdela. Only its date part is used below, to name
			// day files and to rebuild record timestamps.
			dt_start = StringMySQLToDateTime(hdela);
			dt_stop = StringMySQLToDateTime(hpanala);
			currentDate = StringMySQLToDateTime(hdela);
			// Total length of the interval in seconds. It is the base from which stopped time and
			// no-data time are subtracted to get moving time.
			ts = dt_stop.Subtract(dt_start);
			s_dif = ts.TotalSeconds;		
			//calculeaza durata dintre date
			string lipsa_date="\n";
			// Each day with no file adds ";" and its date to lipsa_date and counts one more in
			// lipsa_date_nr. The list keeps its leading newline even when it is empty.
			int lipsa_date_nr=0;
			int gasit = 0;
			double x_anterior = -1;
			double y_anterior = -1;
			string start = "";
			double durata_start0 = 0.0;
			double viteza_anterioara = 0.0;
			// Previous-record values. They are valid only once gasit is 1, after the first
			// in-range record has seeded them.
			double stare_anterioara = 0.0;
			//oprirea curenta
			double durata_oprire = 0.0;
			//deplasarea curenta
			double distanta_deplasare = 0.0;
			// Totals for the stop or movement now open. They move into the interval totals when
			// that stop or movement closes.
			double distanta_viteza_deplasare = 0.0;
			double durata_deplasare = 0.0;
			double viteza_max_deplasare = 0.0;

			string ultim_timp = "";
			string ultim_timp0 = "";
			// Seconds not covered by usable data: the lead-in before the first record (in some
			// states), every gap that is detected and the tail after the last record.
			double durata_fara_date = 0.0;

			double cur_x_fct = 0, cur_y_fct = 0;
			string cur_timp = "";
			double durata_fct = 0, durata_pas = 0, viteza = 0, stare = 0;
			double patrate = 0, accelerare = 0;
			// Compares midnight of each day with dt_stop, so the last day is read even when the
			// interval ends part way through it. For example, 2nd 22:00 to 4th 01:00 reads the
			// files for the 2nd, 3rd and 4th.
			while(DateTime.Parse(DateToStringMySQL(currentDate)+" 00:00:00") <= dt_stop)
			{
				// Day files are named date/year/month/day/car.txt, with the car name lowercased
				// and dashes removed. Month and day have no zero padding.
				if(File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"date"+System.IO.Path.DirectorySeparatorChar+currentDate.Year.ToString()+System.IO.Path.DirectorySeparatorChar+currentDate.Month.ToString()+System.IO.Path.DirectorySeparatorChar+currentDate.Day.ToString()+System.IO.Path.DirectorySeparatorChar+car.Replace("-","").ToLower()+".txt"))
				{
					StreamReader sr = File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"date"+System.IO.Path.DirectorySeparatorChar+currentDate.Year.ToString()+System.IO.Path.DirectorySeparatorChar+currentDate.Month.ToString()+System.IO.Path.DirectorySeparatorChar+currentDate.Day.ToString()+System.IO.Path.DirectorySeparatorChar+car.Replace("-","").ToLower()+".txt");
					string s = null;
					while((s = sr.ReadLine()) != null)
					{
						string[] v = s.Split('\t');
						// Each record's field 1 is a time of day. It is joined to the current date
						// and kept only when it falls inside [dt_start, dt_stop], both ends
						// included.
						if((StringMySQLToDateTime(DateToStringMySQL(currentDate)+" "+v[1]) >= dt_start) && (StringMySQLToDateTime(DateToStringMySQL(currentDate)+" "+v[1]) <= dt_stop))
						{
							switch (gasit)
							{
								// The first in-range record seeds the previous-record state. Its
								// offset from dt_start goes to the open stop if the speed is 0,
								// otherwise to the open movement.
								case 0://prima inregistrare se pastreaza
									x_anterior = ll_s(v[2]);
									y_anterior = ll_s(v[3]);
									start = v[1];
									durata_start0 = StringMySQLToDateTime(DateToStringMySQL(currentDate)+" "+v[1]).Subtract(dt_start).TotalSeconds;
									viteza_anterioara = double.Parse(v[4]);
									// The state field may carry a "~" suffix. Only the text before
									// the "~" is parsed, unless the "~" is the first character.
									stare_anterioara = v[5].IndexOf("~") > 0 ? double.Parse(v[5].Substring(0,v[5].IndexOf("~"))) : double.Parse(v[5]);
									durata_oprire = 0;
									distanta_deplasare = 0;
									distanta_viteza_deplasare = 0;
									durata_deplasare = 0;
									viteza_max_deplasare = viteza_anterioara;
									if(viteza_anterioara == 0)
									{
										ultim_timp = v[1];
										durata_oprire = durata_start0;
									}
									else
									{
										ultim_timp0 = v[1];
										durata_deplasare = durata_start0;
									}
									//intervalul de la inceput nu are date
									if(durata_start0 > 0)
									{
										// When the first record is late and its state is 0 or 1,
										// the lead-in counts as time without data, not as stop or
										// movement time.
										if((stare_anterioara == 0) || (stare_anterioara == 1))
										{
											durata_fara_date = durata_start0;
											if(viteza_anterioara == 0)
											{
												ultim_timp = start;
												durata_oprire = 0;
											}
											else
											{
												ultim_timp0 = start;
												durata_deplasare = 0;
											}
										}
									}
									gasit = 1;
									break;
								case 1:
									cur_x_fct = ll_s(v[2]);
									cur_y_fct = ll_s(v[3]);
									cur_timp = v[1];
									durata_fct = StringMySQLToDateTime(DateToStringMySQL(currentDate)+" "+v[1]).Subtract(dt_start).TotalSeconds;
									viteza = double.Parse(v[4]);
									stare = v[5].IndexOf("~") > 0 ? double.Parse(v[5].Substring(0,v[5].IndexOf("~"))) : double.Parse(v[5]);
									// Seconds between this record and the previous in-range
									// record. Both are measured from dt_start, so the gap is
									// correct across midnight.
									durata_pas = durata_fct - durata_start0;
									// A gap is detected when the state is 0, more than 1200 s have
									// passed and either rounded coordinate has changed. For
									// example, a 1500 s step in which x moves from 24.4 to 25.6
									// (rounded 24 to 26) counts as a gap. The same step with no
									// change in the rounded values is handled as a normal step.
									if((stare == 0) && (durata_pas > 1200) && (
										(Math.Round(cur_x_fct) != Math.Round(x_anterior)) || 
										(Math.Round(cur_y_fct) != Math.Round(y_anterior))
										)
										)
									{
										//lipsa de date: se inchid oprirea si deplasarea curenta
										if(durata_oprire > 0)
										{
											durata_stationare += durata_oprire;
											// A stop longer than 120 s adds only the per-stop
											// coefficient. A shorter one also adds idle
											// consumption for its hours, and those hours go into
											// ls[1].
											if(durata_oprire > 120)
											{
												consum_total += constante[3];
												consum_porniri += constante[3];
												ls[0] += 1;
											}
											else
											{
												durata_ralanti += durata_oprire;
												consum_ralanti += constante[0]*durata_oprire/3600.0;
												consum_porniri += constante[3];
												consum_total = consum_total+constante[0]*durata_oprire/3600.0+constante[3];
												ls[0] += 1;
												ls[1] += durata_oprire/3600.0;
											}
										}
										if(durata_deplasare > 0)
										{
											distanta_gps += distanta_deplasare;
											distanta_viteza += distanta_viteza_deplasare;
											if(viteza_max < viteza_max_deplasare) viteza_max = viteza_max_deplasare;
										}
										// The whole gap goes into the no-data time. It is priced
										// nowhere and adds to no distance.
										durata_fara_date += durata_pas;
										//refacut de la 0
										x_anterior = cur_x_fct;
										y_anterior = cur_y_fct;
										start = cur_timp;
										durata_start0 = durata_fct;
										// This path re-parses speed and state with double.Parse,
										// like the double.Parse used elsewhere.
										viteza_anterioara = double.Parse(v[4]);
										stare_anterioara = v[5].IndexOf("~") > 0 ? double.Parse(v[5].Substring(0,v[5].IndexOf("~"))) : double.Parse(v[5]);
										durata_oprire = 0;
										durata_deplasare = 0;
										distanta_deplasare = 0;
										distanta_viteza_deplasare = 0;
										viteza_max_deplasare = viteza_anterioara;
										if(viteza_anterioara == 0)
										{
											ultim_timp = start;
										}
										else
										{
											ultim_timp0 = start;
										}
										gasit = 1;
									}
									else 
									{ 
										// patrate·Δt/3 is the integral of the speed squared when
										// speed changes linearly over the step. For speeds 10 and
										// 20 over 5 s: (100+200+400)=700, times 5/3 gives about
										// 1166.7.
										patrate = viteza*viteza + viteza*viteza_anterioara + viteza_anterioara*viteza_anterioara;
										// Difference of squared speeds. From 10 to 20 it is 300,
										// so ls[4] later grows by 150.
										accelerare = viteza*viteza - viteza_anterioara*viteza_anterioara;
										if(viteza == 0)
										{
											if(viteza_anterioara == 0)
											{
												//oprirea continua
												durata_oprire += durata_pas;
											}
											else
											{
												//sfarsitul unei deplasari
												durata_oprire = 0;
												// The movement ends on this record. The step is
												// added to its duration and distance, and then the
												// movement's totals go into the interval totals.
												ultim_timp = cur_timp;
												durata_deplasare += durata_pas;
												// A step's dis_2p result is added only when the step
												// is longer than 0 s, that result divided by the
												// step stays under 65 and the speed changes by less
												// than 10 per second. Steps outside these limits add
												// nothing.
												if((durata_pas > 0) && (dis_2p(x_anterior,y_anterior,cur_x_fct,cur_y_fct)/durata_pas < 65) && (Math.Abs((viteza-viteza_anterioara)/durata_pas) < 10))
												{
													distanta_deplasare += dis_2p(x_anterior,y_anterior,cur_x_fct,cur_y_fct);
												}
												// The speed-based distance adds the area of a
												// trapezoid (mean speed × step). It is used only for
												// steps under 240 s with both speeds under 65.
												if((durata_pas < 240) && (viteza < 65) && (viteza_anterioara < 65) && (Math.Abs((viteza-viteza_anterioara)/durata_pas) < 10))
												{
													distanta_viteza_deplasare += (viteza+viteza_anterioara)*durata_pas/2;
												}
												if((durata_pas < 240) && (viteza < 65) && (viteza_anterioara < 65) && (durata_pas > 0) && (Math.Abs((viteza-viteza_anterioara)/durata_pas) < 10))
												{
													// A stopping step is charged rolling consumption
													// only under the same limits as the speed-based
													// distance, and only when the step is longer than 0
													// s.
													consum_rulare = consum_rulare+constante[2]*durata_pas*patrate/3.0+constante[1]*durata_pas;
													consum_total = consum_total+constante[2]*durata_pas*patrate/3.0+constante[1]*durata_pas;
													ls[2] += durata_pas;
													ls[3] += durata_pas*patrate/3.0;
												}
												// The open movement's distances and top speed move
												// into the interval totals right away, because the
												// next step starts a stop.
												distanta_gps += distanta_deplasare;
												distanta_viteza += distanta_viteza_deplasare;
												if(viteza_max < viteza_max_deplasare) viteza_max = viteza_max_deplasare;
												durata_deplasare = 0;
											}
										}
										else
										{
											if(viteza_anterioara == 0)
											{
												//sfarsitul unei opriri
												durata_oprire += durata_pas;
												// The stop ends when the speed turns positive. Its
												// full length, this step included, counts as
												// stationary and is priced with the 120 s rule. Here
												// a stop of exactly 120 s counts as long.
												durata_stationare += durata_oprire;
												if(durata_oprire >= 120)
												{
													//pre/post injectii
													consum_porniri += constante[3];
													consum_total += constante[3];
													ls[0] += 1;
												}
												else
												{
													durata_ralanti += durata_oprire;
													consum_ralanti += constante[0]*durata_oprire/3600.0;
													consum_porniri += constante[3];
													consum_total = consum_total+constante[0]*durata_oprire/3600.0+constante[3];
													ls[0] += 1;
													ls[1] += durata_oprire/3600.0;
												}
												// Pulling away from a stop always adds an
												// acceleration cost based on the rise in squared
												// speed. Because the previous speed is 0, that rise
												// equals the new speed squared.
												consum_accelerare += constante[4]*accelerare/(2.0*constante[5]*constante[6]);
												consum_total += constante[4]*accelerare/(2.0*constante[5]*constante[6]);
												ls[4] += accelerare/2.0;
												durata_oprire = 0;
												ultim_timp0 = cur_timp;
												durata_deplasare = 0;
												distanta_deplasare = 0;
												distanta_viteza_deplasare = 0;
												// A new movement opens with this record's speed as
												// its top speed so far. Its distance starts from
												// zero.
												viteza_max_deplasare = viteza;
											}
											else
											{
												//deplasarea continua
												durata_deplasare += durata_pas;
												if((durata_pas > 0) && (dis_2p(x_anterior,y_anterior,cur_x_fct,cur_y_fct)/durata_pas < 65) && (Math.Abs((viteza-viteza_anterioara)/durata_pas) < 10))
												{
													distanta_deplasare += dis_2p(x_anterior,y_anterior,cur_x_fct,cur_y_fct);
												}
												if((durata_pas < 240) && (viteza < 65) && (viteza_anterioara < 65) && (Math.Abs((viteza-viteza_anterioara)/durata_pas) < 10))
												{
													distanta_viteza_deplasare += (viteza+viteza_anterioara)*durata_pas/2;
												}
												// While moving, only a speed increase is charged for
												// acceleration. Slowing down adds nothing.
												if(viteza > viteza_anterioara)
												{
													consum_accelerare += constante[4]*accelerare/(2.0*constante[5]*constante[6]);
													consum_total += constante[4]*accelerare/(2.0*constante[5]*constante[6]);
													ls[4] += accelerare/2.0;
												}
												// In continuing movement, rolling consumption is
												// charged for every step, with no limit on step
												// length or speed.
												consum_rulare = consum_rulare+constante[2]*durata_pas*patrate/3.0+constante[1]*durata_pas;
												consum_total = consum_total+constante[2]*durata_pas*patrate/3.0+constante[1]*durata_pas;
												ls[2] += durata_pas;
												ls[3] += durata_pas*patrate/3.0;
												if(viteza_max_deplasare < viteza) viteza_max_deplasare = viteza;
											}
										}
										//salvari
										x_anterior = cur_x_fct; 
										// The current record becomes the previous one for the next
										// comparison. The gap branch above does the same on its
										// own.
										y_anterior = cur_y_fct;
										start = cur_timp; 
										durata_start0 = durata_fct;
										viteza_anterioara = viteza;
										stare_anterioara = stare;
									}
									break;
							}
						}
					}
					// The whole day file has been read before the next day is opened, so the open
					// stop or movement carries over midnight.
					sr.Close();
				}
				else
				{
					// A missing day only adds to the missing-day list. The time it covers reaches
					// the no-data total later, through the gap test or the tail step.
					lipsa_date += ";" + DateToStringMySQL(currentDate);
					lipsa_date_nr+=1;
				}
				currentDate = currentDate.AddDays(1);
			}
			//se adauga ultima portiune
			if(gasit == 1)
			{
				// Whatever stop or movement is still open at the end is added without any
				// consumption charge.
				if(durata_oprire > 0)
				{
					durata_stationare += durata_oprire;
				}
				if(durata_deplasare > 0)
				{
					distanta_gps += distanta_deplasare;
					distanta_viteza += distanta_viteza_deplasare;
					if(viteza_max < viteza_max_deplasare) viteza_max = viteza_max_deplasare;
				}
				// Time after the last in-range record up to dt_stop counts as no-data time.
				if(durata_start0 < s_dif)
				{
					durata_fara_date += s_dif-durata_start0;
				}
				// factor_distanta scales both distances, but only when at least one record was
				// found.
				distanta_viteza*=factor_distanta;
				distanta_gps*=factor_distanta;
			}
			else
			{
				durata_fara_date = s_dif;
			}
			tempdates[0]=lipsa_date;
			// Moving time is the interval minus stopped time minus no-data time. The mean speed is
			// left at 0 when this is zero.
			double media_viteza=(s_dif-durata_stationare-durata_fara_date);
			// Example: s_dif 3600, stopped 600 and no-data 0 leave 3000 s. A distance of 30000
			// gives 30000·3.6/3000 = 36.0.
			media_viteza = media_viteza!=0?Math.Round(distanta_gps*3.6/(s_dif-durata_stationare-durata_fara_date),1):0;
			// Result slots: 0 moving s, 1 stopped s, 2 no-data s, 3 distance, 4 mean speed, 5 top
			// speed ×3.6, 6 total consumption, 7 missing days, 8 acceleration, 9 stops, 10 idle,
			// 11–15 the ls totals.
			double[] aux = new double[]{s_dif-durata_stationare-durata_fara_date,
										  durata_stationare,
										  durata_fara_date,
										  distanta_gps,
										  media_viteza,
										  viteza_max*3.6,
										  Math.Round(consum_total,2),
										  lipsa_date_nr,
										  Math.Round(consum_accelerare,2),
										  Math.Round(consum_porniri,2),
										  Math.Round(consum_ralanti,2),
										  ls[0],
										  Math.Round(ls[1],4),
										  ls[2],
										  Math.Round(ls[3],4),
										  Math.Round(ls[4],4)};
			return aux;
		}
		//functie de obtinere consum dupa tabelul de consumuri al masinii
		internal double[] supra_activitate(string car,string hdela,string hpanala)
		{
			// Comma-joined columns of the car's consumption table: the upper bounds of the speed
			// bands and the matching consumption values.
			string emis_ora = "";
			string emis_consum = "";
			double[] aux = new double[4];
			// With no table file, the distances and times are still computed but total consumption
			// stays 0.
			bool exista_saturatie = true;
			if(File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"consumuri"+System.IO.Path.DirectorySeparatorChar+car.Replace("-","").ToLower()+".txt"))
			{
				StreamReader sr = File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"consumuri"+System.IO.Path.DirectorySeparatorChar+car.Replace("-","").ToLower()+".txt");
				string s = null;
				while((s = sr.ReadLine()) != null)
				{
					// Rows with "~" hold index~bound~value. Rows with "=" set the named stop
					// parameters. Other lines are ignored.
					if(s.IndexOf("~") > 0)
					{
						string[] l = s.Split('~');
						// Index "0" puts "0" in front of the bounds, so ora has one more entry
						// than consum. Rows "0~10~a" and "1~20~b" give ora [0,10,20] and consum
						// [a,b]. If a row with index "0" is not the first table row, its pieces
						// are joined to earlier text without a comma.
						if(l[0]=="0") {emis_ora  = emis_ora + "0,"+l[1]; emis_consum += l[2];}
						else
						{
							emis_ora = emis_ora +","+l[1];
							emis_consum = emis_consum + ","+l[2];
						}
					}
					else if(s.IndexOf("=") > 0)
					{
						// Ralanti, Referinta, Demaraj and Spor fill aux[0] to aux[3]. Any of them
						// left unset stays 0 and takes away its term below.
						switch(s.Substring(0,s.IndexOf("=")))
						{
							case "Ralanti":
								aux[0]=double.Parse(s.Substring(s.IndexOf("=")+1));
								break;
							case "Referinta":
								aux[1]=double.Parse(s.Substring(s.IndexOf("=")+1));
								break;
							case "Demaraj":
								aux[2]=double.Parse(s.Substring(s.IndexOf("=")+1));
								break;
							case "Spor":
								aux[3]=double.Parse(s.Substring(s.IndexOf("=")+1));
								break;
						}
					}
				}
				sr.Close();
			}
			else
			{
				exista_saturatie = false;
			}
			// Both columns are split once and then searched again for each priced step.
			string[] ora = emis_ora.Split(',');
			string[] consum = emis_consum.Split(',');

			double distanta_gps = 0.0;
			double distanta_viteza = 0.0;
			double durata_stationare = 0.0;
			double viteza_max = 0.0;
			double consum_total = 0.0;

			DateTime dt_start = StringMySQLToDateTime(hdela);
			DateTime dt_stop = StringMySQLToDateTime(hpanala);
			DateTime currentDate = StringMySQLToDateTime(hdela);
			TimeSpan ts = dt_stop.Subtract(dt_start);
			double s_dif = ts.TotalSeconds;		
			//calculeaza durata dintre date
			string lipsa_date="\n";
			int v_gasit = 0;
			double x_anterior = -1;
			double y_anterior = -1;
			string start = "";
			double durata_start0 = 0.0;
			double viteza_anterioara = 0.0;
			double stare_anterioara = 0.0;
			double durata_oprire = 0.0;
			double distanta_deplasare = 0.0;
			double distanta_viteza_deplasare = 0.0;
			double durata_deplasare = 0.0;
			double viteza_max_deplasare = 0.0;
			string ultim_timp = "";
			string ultim_timp0 = "";
			double durata_fara_date = 0.0;

			double cur_x_fct = 0, cur_y_fct = 0;
			string cur_timp = "";
			double durata_fct = 0, durata_pas = 0, viteza = 0, stare = 0;
			int index_ora;
			// The day walk, record filter, seeding and state machine are the same as in
			// supra_consum. Only the pricing differs, and no ls side totals are kept.
			while(DateTime.Parse(DateToStringMySQL(currentDate)+" 00:00:00") <= dt_stop)
			{
				if(File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"date"+System.IO.Path.DirectorySeparatorChar+currentDate.Year.ToString()+System.IO.Path.DirectorySeparatorChar+currentDate.Month.ToString()+System.IO.Path.DirectorySeparatorChar+currentDate.Day.ToString()+System.IO.Path.DirectorySeparatorChar+car.Replace("-","").ToLower()+".txt"))
				{
					StreamReader sr = File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"date"+System.IO.Path.DirectorySeparatorChar+currentDate.Year.ToString()+System.IO.Path.DirectorySeparatorChar+currentDate.Month.ToString()+System.IO.Path.DirectorySeparatorChar+currentDate.Day.ToString()+System.IO.Path.DirectorySeparatorChar+car.Replace("-","").ToLower()+".txt");
					string s = null;
					while((s = sr.ReadLine()) != null)
					{
						string[] v = s.Split('\t');
						if((StringMySQLToDateTime(DateToStringMySQL(currentDate)+" "+v[1]) >= dt_start) && (StringMySQLToDateTime(DateToStringMySQL(currentDate)+" "+v[1]) <= dt_stop))
						{
							switch (v_gasit)
							{
								case 0:
									x_anterior = ll_s(v[2]);
									y_anterior = ll_s(v[3]);
									start = v[1];
									durata_start0 = StringMySQLToDateTime(DateToStringMySQL(currentDate)+" "+v[1]).Subtract(dt_start).TotalSeconds;
									viteza_anterioara = double.Parse(v[4]);
									stare_anterioara = v[5].IndexOf("~") > 0 ? double.Parse(v[5].Substring(0,v[5].IndexOf("~"))) : double.Parse(v[5]);
									durata_oprire = 0;
									distanta_deplasare = 0;
									distanta_viteza_deplasare = 0;
									durata_deplasare = 0;
									viteza_max_deplasare = viteza_anterioara;
									if(viteza_anterioara == 0)
									{
										ultim_timp = v[1];
										durata_oprire = durata_start0;
									}
									else
									{
										ultim_timp0 = v[1];
										durata_deplasare = durata_start0;
									}
									if(durata_start0 > 0)
									{
										if((stare_anterioara == 0) || (stare_anterioara == 1))
										{
											durata_fara_date = durata_start0;
											if(viteza_anterioara == 0)
											{
												ultim_timp = start;
												durata_oprire = 0;
											}
											else
											{
												ultim_timp0 = start;
												durata_deplasare = 0;
											}
										}
									}
									v_gasit = 1;
									break;
								case 1:
									cur_x_fct = ll_s(v[2]);
									cur_y_fct = ll_s(v[3]);
									cur_timp = v[1];
									durata_fct = StringMySQLToDateTime(DateToStringMySQL(currentDate)+" "+v[1]).Subtract(dt_start).TotalSeconds;
									viteza = double.Parse(v[4]);
									stare = v[5].IndexOf("~") > 0 ? double.Parse(v[5].Substring(0,v[5].IndexOf("~"))) : double.Parse(v[5]);
									durata_pas = durata_fct - durata_start0;
									// The gap rule is the same: state 0, more than 1200 s and a
									// change in the rounded position.
									if((stare==0) && (durata_pas>1200) && (
										(Math.Round(cur_x_fct) != Math.Round(x_anterior)) || 
										(Math.Round(cur_y_fct) != Math.Round(y_anterior))
										)
										)
									{ 
										//lipsa de date: se inchid oprirea si deplasarea curenta
										if(durata_oprire > 0)
										{
											durata_stationare += durata_oprire;
											if(durata_oprire > 120)
											{
												if(exista_saturatie)
												{
													// A long stop costs Referinta×Demaraj×Spor/100000. A
													// stop of 120 s or less also adds Ralanti per hour
													// of idling.
													consum_total += aux[1]*aux[2]*aux[3]/100000.0;
												}
											}
											else
											{
												if(exista_saturatie)
												{
													consum_total = consum_total+aux[0]*durata_oprire/3600.0+aux[1]*aux[2]*aux[3]/100000.0;
												}
											}
										}
										if(durata_deplasare > 0)
										{
											distanta_gps += distanta_deplasare;
											distanta_viteza += distanta_viteza_deplasare;
											if(viteza_max < viteza_max_deplasare) viteza_max = viteza_max_deplasare;
										}
										durata_fara_date += durata_pas;
										//refacut de la 0
										x_anterior = cur_x_fct;
										y_anterior = cur_y_fct;
										start = cur_timp;
										durata_start0 = durata_fct;
										viteza_anterioara = double.Parse(v[4]);
										stare_anterioara = v[5].IndexOf("~") > 0 ? double.Parse(v[5].Substring(0,v[5].IndexOf("~"))) : double.Parse(v[5]);
										durata_oprire = 0;
										durata_deplasare = 0;
										distanta_deplasare = 0;
										distanta_viteza_deplasare = 0;
										viteza_max_deplasare = viteza_anterioara;
										if(viteza_anterioara == 0)
										{
											ultim_timp = start;
										}
										else
										{
											ultim_timp0 = start;
										}
										v_gasit = 1;
									}
									else 
									{ 
										if(viteza == 0)
										{
											if(viteza_anterioara == 0)
											{
												//oprirea continua
												durata_oprire += durata_pas;
											}
											else
											{
												//sfarsitul unei deplasari
												durata_oprire = 0;
												ultim_timp = cur_timp;
												durata_deplasare += durata_pas;
												// The distance filters match supra_consum, so both
												// methods give the same distances for the same data.
												if((durata_pas > 0) && (dis_2p(x_anterior,y_anterior,cur_x_fct,cur_y_fct)/durata_pas < 65) && (Math.Abs((viteza-viteza_anterioara)/durata_pas) < 10))
												{
													distanta_deplasare += dis_2p(x_anterior,y_anterior,cur_x_fct,cur_y_fct);
												}
												if((durata_pas < 240) && (viteza < 65) && (viteza_anterioara < 65) && (Math.Abs((viteza-viteza_anterioara)/durata_pas) < 10))
												{
													distanta_viteza_deplasare += (viteza+viteza_anterioara)*durata_pas/2;
												}
												// The lookup finds the first bound not below the
												// mean speed and uses the value before it. With ora
												// [0,10,20] and consum [a,b], a mean of 15 stops at
												// index 2 and uses b, and a mean of 5 uses a.
												if(exista_saturatie)
												{
													//consumul dupa viteza medie din tabel
													index_ora = 0;
													while((index_ora < consum.Length) && ((viteza+viteza_anterioara)/2.0 > double.Parse(ora[index_ora]))) index_ora++;
													if((durata_pas < 240) && (viteza < 65) && (viteza_anterioara < 65) && (durata_pas > 0) && (Math.Abs((viteza-viteza_anterioara)/durata_pas) < 10))
													{
														// Band value × mean speed × seconds /100000, plus
														// (e^(Δv/Δt) − 1)·0.0002. The second term is
														// negative when the car slows down.
														consum_total = consum_total+(viteza+viteza_anterioara)/2.0*durata_pas*double.Parse(consum[index_ora-1])/100000.0+(Math.Exp((viteza-viteza_anterioara)/durata_pas)-1)*0.0002;
													}
												}
												distanta_gps += distanta_deplasare;
												distanta_viteza += distanta_viteza_deplasare;
												if(viteza_max < viteza_max_deplasare) viteza_max = viteza_max_deplasare;
												durata_deplasare = 0;
											}
										}
										else
										{
											if(viteza_anterioara == 0)
											{
												//sfarsitul unei opriri
												durata_oprire += durata_pas;
												durata_stationare += durata_oprire;
												if(durata_oprire >= 120)
												{
													if(exista_saturatie)
													{
														// Same stop pricing as in the gap branch. Here a
														// stop of exactly 120 s counts as long.
														consum_total += aux[1]*aux[2]*aux[3]/100000.0;
													}
												}
												else
												{
													if(exista_saturatie)
													{
														consum_total = consum_total+aux[0]*durata_oprire/3600.0+aux[1]*aux[2]*aux[3]/100000.0;
													}
												}
												durata_oprire = 0;
												ultim_timp0 = cur_timp;
												durata_deplasare = 0;
												distanta_deplasare = 0;
												distanta_viteza_deplasare = 0;
												viteza_max_deplasare = viteza;
											}
											else
											{
												//deplasarea continua
												durata_deplasare += durata_pas;
												if((durata_pas > 0) && (dis_2p(x_anterior,y_anterior,cur_x_fct,cur_y_fct)/durata_pas < 65) && (Math.Abs((viteza-viteza_anterioara)/durata_pas) < 10))
												{
													distanta_deplasare += dis_2p(x_anterior,y_anterior,cur_x_fct,cur_y_fct);
												}
												if((durata_pas < 240) && (viteza < 65) && (viteza_anterioara < 65) && (Math.Abs((viteza-viteza_anterioara)/durata_pas) < 10))
												{
													distanta_viteza_deplasare += (viteza+viteza_anterioara)*durata_pas/2;
												}
												if(exista_saturatie)
												{
													// Continuing movement uses the same band lookup.
													// Unlike supra_consum, its charge is still limited
													// by step length and speed.
													index_ora = 0;
													while((index_ora < consum.Length) && ((viteza+viteza_anterioara)/2.0 > double.Parse(ora[index_ora]))) index_ora++;
													if((durata_pas < 240) && (viteza < 65) && (viteza_anterioara < 65) && (durata_pas > 0) && (Math.Abs((viteza-viteza_anterioara)/durata_pas) < 10))
													{
														consum_total = consum_total+(viteza+viteza_anterioara)/2.0*durata_pas*double.Parse(consum[index_ora-1])/100000.0+(Math.Exp((viteza-viteza_anterioara)/durata_pas)-1)*0.0002;
													}
												}
												if(viteza_max_deplasare < viteza) viteza_max_deplasare = viteza;
											}
										}
										x_anterior = cur_x_fct; 
										y_anterior = cur_y_fct;
										start = cur_timp; 
										durata_start0 = durata_fct;
										viteza_anterioara = viteza;
										stare_anterioara = stare;
									}
									break;
							}
						}
					}
					sr.Close();
				}
				else
				{
					lipsa_date += ";" + DateToStringMySQL(currentDate);
				}
				currentDate = currentDate.AddDays(1);
			}
			//se adauga ultima portiune
			if(v_gasit == 1)
			{
				// The final stop or movement is closed and the tail is counted as no-data time, in
				// the same way as in supra_consum.
				if(durata_oprire > 0)
				{
					durata_stationare += durata_oprire;
				}
				if(durata_deplasare > 0)
				{
					distanta_gps += distanta_deplasare;
					distanta_viteza += distanta_viteza_deplasare;
					if(viteza_max < viteza_max_deplasare) viteza_max = viteza_max_deplasare;
				}
				if(durata_start0 < s_dif)
				{
					durata_fara_date += s_dif-durata_start0;
				}
				distanta_viteza*=factor_distanta;
				distanta_gps*=factor_distanta;
			}
			else
			{
				durata_fara_date = s_dif;
			}
			tempdates[0]=lipsa_date;
			double media_viteza=(s_dif-durata_stationare-durata_fara_date);
			media_viteza = media_viteza!=0?Math.Round(distanta_gps*3.6/(s_dif-durata_stationare-durata_fara_date),1):0;
			// The first seven slots match supra_consum. The eighth is always 0, so the missing-day
			// count is not reported here.
			double[] aux2 = new double[]{s_dif-durata_stationare-durata_fara_date,
										  durata_stationare,
										  durata_fara_date,
										  distanta_gps,
										  media_viteza,
										  viteza_max*3.6,
										  Math.Round(consum_total,2),
										  0
									  };
			return aux2;
		}
		#endregion
		#endregion

		#region Generam fisierele pentru aplicatie
		/// <summary>
		/// Visits targetDirectory and every subdirectory below it, depth first. mod only decides
		/// whether each folder is processed, not whether the walk goes on.
		/// </summary>
		public void GenerateFiles(string targetDirectory,string mod)
		{
			if(mod=="orase")
			{
				//daca exista Z.txt si nu exista deja O.txt
				if(File.Exists(targetDirectory+System.IO.Path.DirectorySeparatorChar+"Z.txt")&&(!File.Exists(targetDirectory+System.IO.Path.DirectorySeparatorChar+"O.txt")))
				{
					StreamReader SR = null;
					// O.txt is created only when Z.txt exists and O.txt does not, so earlier
					// results are never overwritten.
					using(StreamWriter SW = File.CreateText(targetDirectory+System.IO.Path.DirectorySeparatorChar+"O.txt"))
					{
						SR = File.OpenText(targetDirectory+System.IO.Path.DirectorySeparatorChar+"Z.txt");
						string s = null;
						while((s=SR.ReadLine()) !=null)
						{
							// Only lines whose second tab field is "catCities" are copied. A line
							// with no tab throws and stops the run.
							if(s.Split('\t')[1]=="catCities")
							{
								SW.WriteLine(s);
								SW.Flush();
							}
						}
						SR.Close();
						SR.Dispose();
						
						SW.Close();
						SW.Dispose();
					}
				}
			}
			// Subdirectories are searched even when mod is not "orase", so every call walks the
			// whole tree.
			string[] directories = Directory.GetDirectories(targetDirectory);
			foreach (string directory in directories)
				GenerateFiles(directory, mod);
		}
		#endregion
	}
}
