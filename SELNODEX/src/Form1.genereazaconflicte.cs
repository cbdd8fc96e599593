/*
 * Builds one day's reports for each car of a tab-separated list and writes them into shared
 * writers, all closed after the last car. The car's fixes are loaded into parallel arrays and cut
 * into stop, move and no-data segments. Those arrays and segments then feed each rule section in
 * turn: events against the io rules, speed, stop and move rules, forbidden points, zones and the
 * route sheet. The helpers at the end reopen their files on every call: masini_io.txt, the day's
 * schedule and clienti.txt. The day totals come from supra_consum.
 */
using System;
using System.IO;

namespace SELNODEX
{
	public partial class Form1
	{
		/// <summary>
		/// Writes the derived reports of day zi into conflicte/zile/Y/M/D/temp/ for the cars (the
		/// tables, tab-separated) that Backup has just saved in date/Y/M/D/: stops and moves, sensor
		/// events, the exceptions against the rules of conflicte/ and the route sheet, and the day
		/// totals. Each file is written anew.
		/// </summary>
		internal void genereazaconflicte(DateTime zi, string masini)
		{
			// An empty list returns before any folder or report file is made, so earlier reports
			// of the day stay as they are.
			if (masini.Length==0)
				return;
			// Year, month and day come from ToString with no zero padding, so month 3 gives the
			// folder "3", not "03".
			string ziua_cale = zi.Year.ToString()+Path.DirectorySeparatorChar+zi.Month.ToString()+Path.DirectorySeparatorChar+zi.Day.ToString();
			string date_zi = Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+ziua_cale+Path.DirectorySeparatorChar;
			string conflicte_zi = Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+ziua_cale+Path.DirectorySeparatorChar;
			string rapoarte_zi = conflicte_zi+"temp"+Path.DirectorySeparatorChar;
			string fisier_orar = Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"orare"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+ziua_cale+".txt";
			// Creating the temp folder also creates conflicte_zi above it, which the copies below
			// need as their target.
			Directory.CreateDirectory(rapoarte_zi);
			// FP (treeList13) reads the day's copies of the io rules and of the clients.
			if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"io.txt"))
				File.Copy(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"io.txt",conflicte_zi+"io.txt",true);
			if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt"))
				File.Copy(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt",conflicte_zi+"clienti.txt",true);
			// ziua holds the English weekday name from DayOfWeek, such as "Monday"; every rule
			// file's day field is compared with it as text.
			string data = DateToStringMySQL(zi);
			string ziua = zi.DayOfWeek.ToString();
			// Indexed by event code minus 60, so codes 60 to 66 map to these seven names in order;
			// for example, code 61 gives "Over speed alarm".
			string[] alarme = new string[]{"Low battery alarm","Over speed alarm","Movement alarm","Geo fence alarm","Alarma unitate pornita","Enter in blind area","Exit of blind area"};
			// File.CreateText truncates an existing file. These writers stay open for the whole
			// car loop, so every car's rows land in the same seven files.
			StreamWriter raport_stationari = File.CreateText(rapoarte_zi+"raport_stationari.txt");
			StreamWriter raport_deplasare = File.CreateText(rapoarte_zi+"raport_deplasare.txt");
			StreamWriter raport_mers = File.CreateText(rapoarte_zi+"raport_mers.txt");
			StreamWriter raport_io = File.CreateText(rapoarte_zi+"raport_io.txt");
			StreamWriter raport_mo = File.CreateText(rapoarte_zi+"raport_mo.txt");
			StreamWriter raport_conflicte = File.CreateText(rapoarte_zi+"raport_conflicte.txt");
			StreamWriter raport_global = File.CreateText(rapoarte_zi+"raport_global.txt");
			// No file of the day holds the data of these reports, so they stay empty.
			File.CreateText(rapoarte_zi+"raport_me.txt").Close();
			File.CreateText(rapoarte_zi+"raport_tc.txt").Close();
			File.CreateText(rapoarte_zi+"raport_sonda.txt").Close();
			// Each entry is a table name; the per-car data files below are named after it exactly
			// as given.
			string[] lista_masini = masini.Split('\t');
			for (int indm=0;indm<lista_masini.Length;indm++)
			{
				string masina = lista_masini[indm];
				// car, with dashes removed and in lower case, is the key compared against
				// masini.txt, masini_io.txt, the schedule, the rules and the route sheet.
				string car = masina.Replace("-","").ToLower();
				// The plate as masini.txt writes it, else the table name.
				string nr = car;
				// The whole file is read for each car; when several lines match, the last one
				// wins.
				if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini.txt"))
				{
					StreamReader sr_masini = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini.txt");
					string linie_masina = null;
					while ((linie_masina=sr_masini.ReadLine())!=null)
						if (linie_masina.Replace("-","").ToLower()==car)
							nr = linie_masina;
					sr_masini.Close();
				}

				// positions: [1] time, [2]/[3] lat/lon, [4] speed in m/s, [5] state
				int nrlinii = 0;
				// A first pass counts lines so the arrays can be sized. n ends at or below nrlinii
				// because lines with fewer than six fields are skipped.
				if (File.Exists(date_zi+masina+".txt"))
				{
					StreamReader sr_numar = File.OpenText(date_zi+masina+".txt");
					while (sr_numar.ReadLine()!=null)
						nrlinii++;
					sr_numar.Close();
				}
				double[] timp = new double[nrlinii];
				double[] latitudine = new double[nrlinii];
				double[] longitudine = new double[nrlinii];
				double[] viteza = new double[nrlinii];
				double[] stare = new double[nrlinii];
				int n = 0;
				if (File.Exists(date_zi+masina+".txt"))
				{
					StreamReader sr_pozitii = File.OpenText(date_zi+masina+".txt");
					string pozitie = null;
					while ((pozitie=sr_pozitii.ReadLine())!=null)
					{
						string[] valori = pozitie.Split('\t');
						if (valori.Length<6)
							continue;
						timp[n] = TimeToSeconds(valori[1]);
						latitudine[n] = ll_s(valori[2]);
						longitudine[n] = ll_s(valori[3]);
						viteza[n] = double.Parse(valori[4]);
						// When the state field carries a "~" suffix, only the number before the
						// first "~" is parsed.
						stare[n] = valori[5].IndexOf("~")>0 ? double.Parse(valori[5].Substring(0,valori[5].IndexOf("~"))) : double.Parse(valori[5]);
						n++;
					}
					sr_pozitii.Close();
				}

				// Segments, one a column: [0] 0 stop, 1 move, 2 no data; [1] start; [2] end; [3]/[4]
				// lat/lon; [5] metres; [6] top speed. A stop lasts until the first moving fix and a
				// move until the first fix at rest, as in supra_consum; a gap over 120 s at state 0 to
				// another place is time without data (its place, metres and speed stay 0), as in
				// Form_swf's report. Each fix closes at most two segments.
				double[,] segmente = new double[7,2*n+1];
				// nrseg counts filled columns of segmente; inceput is the index of the fix that
				// opened the current segment.
				int nrseg = 0;
				int inceput = 0;
				double distanta = 0;
				double vmax = n>0 ? viteza[0] : 0;
				// The loop runs to i==n, one past the last fix, so the open segment is closed. For
				// example, speeds 0,0,5,5,0 at 0,60,120,180,240 s give a stop from 0 to 120 and a
				// move from 120 to 240; the lone last fix yields no segment.
				for (int i=1;i<=n;i++)
				{
					bool gol = i<n && stare[i]==0 && timp[i]-timp[i-1]>120 && (Math.Round(latitudine[i])!=Math.Round(latitudine[i-1]) || Math.Round(longitudine[i])!=Math.Round(longitudine[i-1]));
					// Distance grows only inside a move. A pair whose metres per second reach 65
					// (about 234 km/h) is treated as a jump and left out, as is a pair with no
					// time between the fixes.
					if (i<n && !gol && viteza[inceput]>0 && timp[i]>timp[i-1] && dis_2p(latitudine[i-1],longitudine[i-1],latitudine[i],longitudine[i])/(timp[i]-timp[i-1])<65)
						distanta += dis_2p(latitudine[i-1],longitudine[i-1],latitudine[i],longitudine[i]);
					// The same zero or non-zero speed as the opening fix keeps the segment open
					// and only raises its top speed.
					if (i<n && !gol && (viteza[i]==0)==(viteza[inceput]==0))
					{
						vmax = Math.Max(vmax,viteza[i]);
						continue;
					}
					int sfarsit = (gol || i==n) ? i-1 : i;
					// Segments of zero length, such as a single fix, are dropped, but a gap
					// segment after them is still written.
					if (timp[sfarsit]>timp[inceput])
					{
						segmente[0,nrseg] = viteza[inceput]==0 ? 0 : 1;
						segmente[1,nrseg] = timp[inceput];
						segmente[2,nrseg] = timp[sfarsit];
						segmente[3,nrseg] = latitudine[inceput];
						segmente[4,nrseg] = longitudine[inceput];
						segmente[5,nrseg] = distanta;
						segmente[6,nrseg] = vmax;
						nrseg++;
					}
					if (gol)
					{
						segmente[0,nrseg] = 2;
						segmente[1,nrseg] = timp[i-1];
						segmente[2,nrseg] = timp[i];
						nrseg++;
					}
					inceput = i;
					distanta = 0;
					// The next segment's top speed starts from its own first fix; past the end
					// there is none, so it is 0.
					vmax = i<n ? viteza[i] : 0;
				}
				for (int k=0;k<nrseg;k++)
				{
					double durata = segmente[2,k]-segmente[1,k];
					// Stops under 120 s are "oprire" and from 120 s up are "stationare"; for
					// example, a 90 s stop is an "oprire" and only the longer kind goes to
					// raport_stationari.
					string tip = segmente[0,k]==1 ? "deplasare" : segmente[0,k]==2 ? "indisponibil" : durata>=120 ? "stationare" : "oprire";
					string detalii = segmente[3,k].ToString()+"\t"+segmente[4,k].ToString();
					if (segmente[0,k]==1)
						detalii = Math.Round(segmente[5,k]).ToString()+"\t"+Math.Round(segmente[6,k]*3.6).ToString();
					if (segmente[0,k]==2)
						detalii = "-\t-";
					// The last column repeats the duration in raw seconds after its formatted
					// form.
					string rand = car+"\t"+tip+"\t"+s_to_t(durata)+"\t"+SecondsToTime((int)segmente[1,k])+"\t"+SecondsToTime((int)segmente[2,k])+"\t"+detalii+"\t"+durata.ToString();
					// raport_deplasare rows carry the date in front; raport_mers gets the same row
					// without it.
					raport_deplasare.WriteLine(data+"\t"+rand);
					raport_mers.WriteLine(rand);
					if (tip=="stationare")
						raport_stationari.WriteLine(data+"\t"+car+"\t"+s_to_t(durata)+"\t"+SecondsToTime((int)segmente[1,k])+"\t"+SecondsToTime((int)segmente[2,k])+"\t"+segmente[3,k].ToString()+"\t"+segmente[4,k].ToString()+"\t"+durata.ToString());
				}

				// events: [0] time, [1] input (1-16; 60-66 module alarms; 90 restart, left out as in
				// Form_swf; 91; 92 sale), [2] 0 deschis / 1 inchis, [3] sale text
				string fisier_ev = date_zi+"ev_"+masina+".txt";
				// Keys of conflicts already written for this car, so a rule line that matches the
				// same event twice writes one row only.
				string facute = "";
				if (File.Exists(fisier_ev))
				{
					StreamReader sr_ev = File.OpenText(fisier_ev);
					string eveniment = null;
					while ((eveniment=sr_ev.ReadLine())!=null)
					{
						string[] ev = eveniment.Split('\t');
						if (ev.Length<3 || ev[1]=="90")
							continue;
						int cod = int.Parse(ev[1]);
						// The event is placed between the fixes around its time; with no fix at or
						// after that time the place is 0,0.
						double[] loc = pozitie_la_ora(timp,latitudine,longitudine,n,TimeToSeconds(ev[0]));
						string loc_ev = s_geo(loc[0])+"\t"+s_geo(loc[1]);
						if (cod>=60 && cod<=66)
						{
							raport_mo.WriteLine(data+"\t"+car+"\t"+ev[0]+"\t"+alarme[cod-60]+"\t-\t"+loc_ev);
							continue;
						}
						// Inputs below 90 can be renamed by inputuri.txt (the last matching line
						// wins); 91 and 92 keep fixed names.
						string nume = cod==91 ? "online fara GPS" : cod==92 ? "Vanzare" : "I"+ev[1];
						if (cod<90 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"inputuri.txt"))
						{
							StreamReader sr_inputuri = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"inputuri.txt");
							string input = null;
							while ((input=sr_inputuri.ReadLine())!=null)
							{
								string[] valori = input.Split('\t');
								if (valori.Length>1 && valori[0]=="I"+ev[1])
									nume = valori[1];
							}
							sr_inputuri.Close();
						}
						// Codes above 90 have no open or closed state; any value other than "0" or
						// "1" is written as it stands.
						string stare_ev = cod>90 ? "-" : ev[2]=="0" ? "deschis" : ev[2]=="1" ? "inchis" : ev[2];
						if (cod==92)
							stare_ev = ev[3].StartsWith("vzz(") ? ev[3].Substring(4,ev[3].IndexOf(")")-4).Split('#')[1] : ev[3];
						raport_io.WriteLine(data+"\t"+car+"\t"+ev[0]+"\t"+nume+"\t"+stare_ev+"\t"+loc_ev);
						// io rules: [0] input, [1] name, [2] kind, [3] zona|punct|-, [4] group G#|-, [5] map,
						// [6] zone or point, [7] in/outside it, [8] flag, [9] day, [10]/[11] hours, [12],
						// [13] car, [14] driver; an input counts when it reaches its state of masini_io.txt.
						if (cod>16 || stare_ev!=stare_activa(car,ev[1]))
							continue;
						// Without io.txt no io conflict can arise, but the event has already been
						// written to raport_io.
						if (!File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"io.txt"))
							continue;
						// The driver at the event's second, which the car and driver fields of
						// each rule are matched against.
						string sofer = sofer_la_ora(fisier_orar,car,TimeToSeconds(ev[0]));
						StreamReader sr_io = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"io.txt");
						string linie_io = null;
						while ((linie_io=sr_io.ReadLine())!=null)
						{
							string[] regula = linie_io.Split('\t');
							// A rule applies only to this input, on this weekday and, below,
							// within its hour window, both ends included.
							if (regula.Length<15 || regula[0]!="I"+ev[1] || regula[9]!=ziua)
								continue;
							if (TimeToSeconds(ev[0])<TimeToSeconds(regula[10]) || TimeToSeconds(ev[0])>TimeToSeconds(regula[11]))
								continue;
							if (!regula_pentru(regula[13],regula[14],car,sofer) || (regula[3]=="zona" && regula[5]=="Google"))
								continue;
							bool in_loc = false;
							string unde = "in intervalul "+regula[10]+" - "+regula[11];
							if (regula[3]=="zona")
							{
								in_loc = p_ingeof(loc[0],loc[1],regula[5],regula[6]);
								unde = regula[7]+" "+regula[6];
							}
							if (regula[3]=="punct")
							{
								// A point of a group G# stands for all the group's points.
								StreamReader sr_grup = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"io.txt");
								string linie_grup = null;
								while ((linie_grup=sr_grup.ReadLine())!=null)
								{
									string[] punct = linie_grup.Split('\t');
									// With group "-" only the rule's own point counts; with a
									// group, any point line of the same input and group counts.
									// Each is checked for being near the event's place.
									if (punct.Length>6 && punct[0]==regula[0] && punct[3]=="punct" && (regula[4]=="-" ? punct[5]==regula[5] && punct[6]==regula[6] : punct[4]==regula[4]) && la_punct(punct[5],punct[6],loc[0],loc[1]))
										in_loc = true;
								}
								sr_grup.Close();
								unde = regula[7]=="in punct" ? "in punctul "+regula[6] : "in afara punctelor de lucru";
							}
							// For zone and point rules a row is written only when the inside or
							// outside result matches what field [7] asks; other kinds need only
							// the time window.
							if ((regula[3]=="zona" || regula[3]=="punct") && in_loc!=(regula[7]=="in zona" || regula[7]=="in punct"))
								continue;
							// The key joins the event time, input and place text, so the same
							// event can still raise rows for other places.
							if (facute.IndexOf(";"+ev[0]+regula[0]+unde+";")>=0)
								continue;
							facute += ";"+ev[0]+regula[0]+unde+";";
							// The checks run in order and a later match replaces an earlier one,
							// so a name holding both "motor" and "marfa" gives the cargo-door
							// text.
							string denumire = regula[1].ToLower();
							string text = regula[1]+" s-a activat";
							if (denumire.IndexOf("motor")>=0)
								text = "Motor s-a pornit";
							if (denumire.IndexOf("benzina")>=0)
								text = "Benzina s-a deschis";
							if (denumire.IndexOf("marfa")>=0)
								text = "Usa de marfa s-a deschis";
							// The fifth column packs place, input, name and group with "~"
							// separators; the text repeats time and place after "~".
							raport_conflicte.WriteLine(data+"\t"+nr+"\t"+sofer+"\t"+ev[0]+"\t"+s_geo(loc[0])+"~"+s_geo(loc[1])+"~"+regula[0]+"~"+regula[1]+"~"+regula[4]+"\t"+text+" "+unde+" la "+ev[0]+"~"+s_geo(loc[0])+"~"+s_geo(loc[1]));
						}
						sr_io.Close();
					}
					sr_ev.Close();
				}

				// general rules: VL|VMA|DMS|DEP, value (km/h; minutes), day, start, end, flag, car, driver
				if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"generale.txt"))
				{
					StreamReader sr_generale = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"generale.txt");
					string linie_generala = null;
					while ((linie_generala=sr_generale.ReadLine())!=null)
					{
						string[] regula = linie_generala.Split('\t');
						// Value [1] is km/h for VL and VMA and minutes for DMS; DEP ignores it.
						if (regula.Length<8 || regula[2]!=ziua)
							continue;
						int ora_dela = TimeToSeconds(regula[3]);
						int ora_panala = TimeToSeconds(regula[4]);
						if (regula[0]=="VL" || regula[0]=="VMA")
						{
							// Speeds are stored in m/s, so each is multiplied by 3.6 before
							// comparing with the km/h limit.
							for (int i=0;i<n;i++)
							{
								if (timp[i]<ora_dela || timp[i]>ora_panala || viteza[i]*3.6<=double.Parse(regula[1]))
									continue;
								// Only the first fix of each stretch above the limit is reported.
								if (i>0 && timp[i-1]>=ora_dela && viteza[i-1]*3.6>double.Parse(regula[1]))
									continue;
								if (!regula_pentru(regula[6],regula[7],car,sofer_la_ora(fisier_orar,car,timp[i])))
									continue;
								double viteza_max = 0;
								// The stretch is followed until the first fix at or below the
								// limit. For example, with a limit of 50, speeds 15, 16 and 14 m/s
								// give 54, 57.6 and 50.4 km/h, so the maximum is 58 once rounded.
								for (int j=i;j<n && viteza[j]*3.6>double.Parse(regula[1]);j++)
									viteza_max = Math.Max(viteza_max,viteza[j]*3.6);
								raport_conflicte.WriteLine(data+"\t"+nr+"\t"+sofer_la_ora(fisier_orar,car,timp[i])+"\t"+SecondsToTime((int)timp[i])+"\t"+regula[0]+"~"+regula[1]+"~"+s_geo(latitudine[i])+"~"+s_geo(longitudine[i])+"\tMasina a depasit viteza legala de "+regula[1]+" km/h, maxim "+Math.Round(viteza_max).ToString()+" km/h");
							}
						}
						// Segment checks run for every general rule line, whatever its kind; only
						// DMS and DEP lines write rows here.
						for (int k=0;k<nrseg;k++)
						{
							string sofer = sofer_la_ora(fisier_orar,car,segmente[1,k]);
							if (!regula_pentru(regula[6],regula[7],car,sofer))
								continue;
							// A stop must start inside the window and last longer than value times
							// 60 seconds; for example, a value of 30 means over 1800 s.
							if (regula[0]=="DMS" && segmente[0,k]==0 && segmente[1,k]>=ora_dela && segmente[1,k]<=ora_panala && segmente[2,k]-segmente[1,k]>double.Parse(regula[1])*60)
								raport_conflicte.WriteLine(data+"\t"+nr+"\t"+sofer+"\t"+SecondsToTime((int)segmente[1,k])+"\t"+regula[0]+"~"+regula[1]+"~"+s_geo(segmente[3,k])+"~"+s_geo(segmente[4,k])+"\tMasina a stationat mai mult decat durata maxima admisa ("+regula[1]+" min): "+s_to_t(segmente[2,k]-segmente[1,k]));
							// Any move that overlaps the window counts, and the times shown are
							// clipped to it; for example, a move from 07:50 to 08:20 against
							// 08:00-18:00 is reported from 08:00 to 08:20.
							if (regula[0]=="DEP" && segmente[0,k]==1 && segmente[1,k]<=ora_panala && segmente[2,k]>=ora_dela)
								raport_conflicte.WriteLine(data+"\t"+nr+"\t"+sofer+"\t"+SecondsToTime((int)Math.Max(segmente[1,k],ora_dela))+"\t"+regula[0]+"~-~-~"+regula[3]+"~"+regula[4]+"\tMasina s-a deplasat neautorizat intre "+SecondsToTime((int)Math.Max(segmente[1,k],ora_dela))+" si "+SecondsToTime((int)Math.Min(segmente[2,k],ora_panala)));
						}
					}
					sr_generale.Close();
				}

				// point rules (points not to be visited), as save_sinteza_p writes them: map, point,
				// day, car, driver; every stop at the point that day counts.
				if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"puncte.txt"))
				{
					StreamReader sr_puncte = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"puncte.txt");
					string linie_punct = null;
					while ((linie_punct=sr_puncte.ReadLine())!=null)
					{
						string[] regula = linie_punct.Split('\t');
						if (regula.Length<5 || regula[2]!=ziua)
							continue;
						for (int k=0;k<nrseg;k++)
						{
							// Stops of any length count here, short "oprire" ones included.
							if (segmente[0,k]==0 && regula_pentru(regula[3],regula[4],car,sofer_la_ora(fisier_orar,car,segmente[1,k])) && la_punct(regula[0],regula[1],segmente[3,k],segmente[4,k]))
								raport_conflicte.WriteLine(data+"\t"+nr+"\t"+sofer_la_ora(fisier_orar,car,segmente[1,k])+"\t"+SecondsToTime((int)segmente[1,k])+"\t"+regula[0]+"~"+regula[1]+"\tPunctul "+regula[1]+" a fost vizitat si nu trebuia");
						}
					}
					sr_puncte.Close();
				}

				// zone rules: map, zone, day, start, end, flag, car, driver
				if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zone.txt"))
				{
					StreamReader sr_zone = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zone.txt");
					string linie_zona = null;
					while ((linie_zona=sr_zone.ReadLine())!=null)
					{
						string[] regula = linie_zona.Split('\t');
						int campuri = regula.Length;
						// Day, hours, car and driver are found counting back from the end, so the
						// fields between zone and day may vary in number.
						if (campuri<8 || regula[campuri-6]!=ziua || regula[0]=="Google")
							continue;
						// 0 before any segment of the window, 1 when the last one was inside the
						// zone, 2 when outside. An outside segment after 0 is "stayed outside",
						// after 1 is "left", and after 2 writes nothing.
						int afara = 0;
						for (int k=0;k<nrseg;k++)
						{
							// Stops and moves starting in the window count; no-data segments do
							// not.
							if (segmente[0,k]<2 && segmente[1,k]>=TimeToSeconds(regula[campuri-5]) && segmente[1,k]<=TimeToSeconds(regula[campuri-4]) && regula_pentru(regula[campuri-2],regula[campuri-1],car,sofer_la_ora(fisier_orar,car,segmente[1,k])))
							{
								bool in_zona = p_ingeof(segmente[3,k],segmente[4,k],regula[0],regula[1]);
								if (!in_zona && afara<2)
									raport_conflicte.WriteLine(data+"\t"+nr+"\t"+sofer_la_ora(fisier_orar,car,segmente[1,k])+"\t"+SecondsToTime((int)segmente[1,k])+"\t"+regula[1]+"~"+regula[0]+"\t"+(afara==0 ? "Masina a stat afara din zona " : "Masina a iesit din zona ")+regula[1]);
								afara = in_zona ? 1 : 2;
							}
						}
					}
					sr_zone.Close();
				}

				// route sheet SELNODEX/Y/M/D.txt: point, map, address, start, end, car, driver, ...;
				// a field "I<n>=<name> - DA" asks that input to work during the visit.
				if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"SELNODEX"+Path.DirectorySeparatorChar+ziua_cale+".txt"))
				{
					StreamReader sr_foaie = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"SELNODEX"+Path.DirectorySeparatorChar+ziua_cale+".txt");
					string linie_foaie = null;
					while ((linie_foaie=sr_foaie.ReadLine())!=null)
					{
						string[] foaie = linie_foaie.Split('\t');
						// Field [5] is the car, [0] the point, [1] its map, [3] and [4] the visit
						// window, and [6] the driver.
						if (foaie.Length<7 || foaie[5].Replace("-","").ToLower()!=car)
							continue;
						string cerinta = "";
						string la_ora = "";
						string vizita = "";
						for (int c=0;c<foaie.Length;c++)
							if (foaie[c].StartsWith("I") && foaie[c].IndexOf("=")>1 && foaie[c].EndsWith(" - DA"))
								cerinta = foaie[c].Substring(1,foaie[c].IndexOf("=")-1);
						// With no input asked, a visit in the window is enough.
						bool produs = cerinta.Length==0;
						for (int k=0;k<nrseg;k++)
						{
							// Only stops of at least 120 s at the point count as visits.
							if (segmente[0,k]!=0 || segmente[2,k]-segmente[1,k]<120 || !la_punct(foaie[1],foaie[0],segmente[3,k],segmente[4,k]))
								continue;
							// A stop wholly before or after the sheet's window is a visit at
							// another hour; the first one's start is kept.
							if (segmente[1,k]>TimeToSeconds(foaie[4]) || segmente[2,k]<TimeToSeconds(foaie[3]))
							{
								if (la_ora.Length==0)
									la_ora = SecondsToTime((int)segmente[1,k]);
								continue;
							}
							if (vizita.Length==0)
								vizita = SecondsToTime((int)segmente[1,k]);
							if (File.Exists(fisier_ev))
							{
								StreamReader sr_cerinta = File.OpenText(fisier_ev);
								string eveniment = null;
								while ((eveniment=sr_cerinta.ReadLine())!=null)
								{
									string[] ev = eveniment.Split('\t');
									// Here "0" means deschis and any other state inchis. It must
									// equal the input's active state and fall within the stop,
									// both ends included.
									if (ev.Length>2 && ev[1]==cerinta && TimeToSeconds(ev[0])>=segmente[1,k] && TimeToSeconds(ev[0])<=segmente[2,k] && (ev[2]=="0" ? "deschis" : "inchis")==stare_activa(car,cerinta))
										produs = true;
								}
								sr_cerinta.Close();
							}
						}
						if (vizita.Length>0 && produs)
							continue;
						// The row's time is the first visit in the window, else the first visit
						// outside it, else the sheet's start time.
						string ora = vizita.Length>0 ? vizita : la_ora.Length>0 ? la_ora : foaie[3];
						string explicatie = vizita.Length>0 ? ": descarcarea nu s-a produs" : la_ora.Length>0 ? " a fost vizitat la alta ora" : " nu a fost vizitat";
						raport_conflicte.WriteLine(data+"\t"+nr+"\t"+foaie[6]+"\t"+ora+"\t"+linie_foaie.Replace("\t","~")+"\tPunctul "+foaie[0]+explicatie);
					}
					sr_foaie.Close();
				}

				// The totals are read by index 0 to 6, in the order of the rows below, and are
				// asked for under the plate from masini.txt over the whole day.
				double[] total = supra_consum(nr,data+" 00:00:00",data+" 23:59:59");
				raport_global.WriteLine(data+"\t"+car+"\tDeplasare totala\t"+s_to_t(total[0]));
				raport_global.WriteLine(data+"\t"+car+"\tStationare totala\t"+s_to_t(total[1]));
				raport_global.WriteLine(data+"\t"+car+"\tIndisponibil total\t"+s_to_t(total[2]));
				raport_global.WriteLine(data+"\t"+car+"\tDistanta totala parcursa\t"+Math.Round(total[3]).ToString());
				raport_global.WriteLine(data+"\t"+car+"\tViteza totala medie\tkm/h\t"+total[4].ToString());
				raport_global.WriteLine(data+"\t"+car+"\tViteza totala maxima\tkm/h\t"+Math.Round(total[5],1).ToString());
				raport_global.WriteLine(data+"\t"+car+"\tConsum estimat\t"+total[6].ToString());
			}
			// The writers close only after the last car, so an exception in the loop leaves them
			// open.
			raport_stationari.Close();
			raport_deplasare.Close();
			raport_mers.Close();
			raport_io.Close();
			raport_mo.Close();
			raport_conflicte.Close();
			raport_global.Close();
		}

		// The position at second secunda, between the fixes around it, as Form_swf places events.
		double[] pozitie_la_ora(double[] timp, double[] latitudine, double[] longitudine, int n, double secunda)
		{
			// The first fix at or after secunda is used, so the fixes must be in time order.
			for (int i=0;i<n;i++)
			{
				if (timp[i]<secunda)
					continue;
				if (i==0 || timp[i]==timp[i-1])
					return new double[]{latitudine[i],longitudine[i]};
				// Linear interpolation; for example, fixes at 100 s (lat 10) and 200 s (lat 20)
				// with secunda 150 give parte 0.5 and lat 15.
				double parte = (timp[i]-secunda)/(timp[i]-timp[i-1]);
				return new double[]{latitudine[i]-parte*(latitudine[i]-latitudine[i-1]),longitudine[i]-parte*(longitudine[i]-longitudine[i-1])};
			}
			return new double[]{0,0};
		}

		// The state at which input intrare of car works ("I#nr#name#state" in masini_io.txt), else deschis.
		string stare_activa(string car, string intrare)
		{
			string stare = "deschis";
			if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini_io.txt"))
			{
				StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini_io.txt");
				string linie = null;
				// When several entries match, the last one wins; the state is lowered so it
				// compares with the "deschis" and "inchis" the events produce.
				while ((linie=sr.ReadLine())!=null)
				{
					string[] valori = linie.Split('\t');
					if (valori.Length<2 || valori[0].Replace("-","").ToLower()!=car)
						continue;
					string[] inputuri = valori[1].Split('~');
					for (int i=0;i<inputuri.Length;i++)
					{
						string[] parti = inputuri[i].Split('#');
						if (parti.Length>3 && parti[0]=="I" && parti[1]==intrare)
							stare = parti[3].ToLower();
					}
				}
				sr.Close();
			}
			return stare;
		}

		// The driver of car at second secunda from the day's schedule (car, driver, from, to), else "-".
		string sofer_la_ora(string fisier_orar, string car, double secunda)
		{
			string sofer = "-";
			if (File.Exists(fisier_orar))
			{
				StreamReader sr = File.OpenText(fisier_orar);
				string linie = null;
				while ((linie=sr.ReadLine())!=null)
				{
					string[] orar = linie.Split('\t');
					// The schedule's hours gain ":00" before conversion, and both ends are
					// included; the first matching line wins.
					if (orar.Length>3 && orar[0].Replace("-","").ToLower()==car && TimeToSeconds(orar[2]+":00")<=secunda && secunda<=TimeToSeconds(orar[3]+":00"))
					{
						sofer = orar[1];
						break;
					}
				}
				sr.Close();
			}
			return sofer;
		}

		/// <summary>
		/// "-" in either field matches anything. The car is matched after dropping dashes and
		/// lower-casing, so "B-12-ABC" matches "b12abc", while the driver must match exactly.
		/// </summary>
		bool regula_pentru(string regula_masina, string regula_sofer, string car, string sofer)
		{
			return (regula_masina=="-" || regula_masina.Replace("-","").ToLower()==car) && (regula_sofer=="-" || regula_sofer==sofer);
		}

		// Whether lat/lon (seconds) lies within 100 m of point nume of map harta (clienti.txt [9]/[10]).
		bool la_punct(string harta, string nume, double lat, double lon)
		{
			bool gasit = false;
			if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt"))
			{
				StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt");
				string linie = null;
				while ((linie=sr.ReadLine())!=null)
				{
					string[] valori = linie.Split('\t');
					// Fields [0] and [1] are the point's name and map, and [9] and [10] its
					// coordinates. The first line with dis_2p at or under 100 ends the search.
					if (valori.Length>10 && valori[0]==nume && valori[1]==harta && dis_2p(double.Parse(valori[9]),double.Parse(valori[10]),lat,lon)<=100)
					{
						gasit = true;
						break;
					}
				}
				sr.Close();
			}
			return gasit;
		}
	}
}
