using System;
using System.IO;
using System.Collections;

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
			if (masini.Length == 0) return;
			char S = Path.DirectorySeparatorChar;
			string d = Directory.GetCurrentDirectory() + S;
			string zd = zi.Year.ToString() + S + zi.Month.ToString() + S + zi.Day.ToString();
			string dc = d + "conflicte" + S;
			string dt = dc + "zile" + S + zd + S + "temp" + S;
			Directory.CreateDirectory(dt);
			// FP (treeList13) reads the day's copies of the io rules and of the clients.
			if (File.Exists(dc + "io.txt")) File.Copy(dc + "io.txt", dc + "zile" + S + zd + S + "io.txt", true);
			if (File.Exists(d + "clienti.txt")) File.Copy(d + "clienti.txt", dc + "zile" + S + zd + S + "clienti.txt", true);
			string data = DateToStringMySQL(zi);
			string ziua = zi.DayOfWeek.ToString();
			string[] nrs = gc_linii(d + "masini.txt"), clienti = gc_linii(d + "clienti.txt"), inputuri = gc_linii(d + "inputuri.txt");
			string[] orar = gc_linii(d + "orare" + S + "zile" + S + zd + ".txt"), foaie = gc_linii(d + "SELNODEX" + S + zd + ".txt");
			string[] generale = gc_linii(dc + "generale.txt"), io = gc_linii(dc + "io.txt"), puncte = gc_linii(dc + "puncte.txt"), zone = gc_linii(dc + "zone.txt");
			string[] alarme = { "Low battery alarm", "Over speed alarm", "Movement alarm", "Geo fence alarm", "Alarma unitate pornita", "Enter in blind area", "Exit of blind area" };
			StreamWriter fst = File.CreateText(dt + "raport_stationari.txt"), fdp = File.CreateText(dt + "raport_deplasare.txt"), fm = File.CreateText(dt + "raport_mers.txt");
			StreamWriter fio = File.CreateText(dt + "raport_io.txt"), fmo = File.CreateText(dt + "raport_mo.txt"), fcf = File.CreateText(dt + "raport_conflicte.txt"), fgl = File.CreateText(dt + "raport_global.txt");
			// No file of the day holds the data of these reports, so they stay empty.
			File.CreateText(dt + "raport_me.txt").Close(); File.CreateText(dt + "raport_tc.txt").Close(); File.CreateText(dt + "raport_sonda.txt").Close();
			foreach (string masina in masini.Split('\t'))
			{
				string car = masina.Replace("-", "").ToLower();
				string nr = car;
				foreach (string l in nrs) if (l.Replace("-", "").ToLower() == car) nr = l;
				// positions: [1] time, [2]/[3] lat/lon, [4] speed in m/s, [5] state
				string[] poz = gc_linii(d + "date" + S + zd + S + masina + ".txt");
				double[] t = new double[poz.Length], la = new double[poz.Length], lo = new double[poz.Length], v = new double[poz.Length], st = new double[poz.Length];
				int n = 0;
				foreach (string l in poz)
				{
					string[] p = l.Split('\t');
					if (p.Length < 6) continue;
					t[n] = TimeToSeconds(p[1]); la[n] = ll_s(p[2]); lo[n] = ll_s(p[3]); v[n] = double.Parse(p[4]);
					st[n] = double.Parse(p[5].IndexOf("~") > 0 ? p[5].Substring(0, p[5].IndexOf("~")) : p[5]);
					n++;
				}
				// Segments {0 stop, 1 move, 2 no data; start; end; lat; lon; metres; top speed}: a stop
				// lasts until the first moving fix and a move until the first fix at rest, as in
				// supra_consum; a gap over 120 s at state 0 to another place is time without data, as
				// in Form_swf's report.
				ArrayList seg = new ArrayList();
				int i0 = 0; double dist = 0, vmax = n > 0 ? v[0] : 0;
				for (int i = 1; i <= n; i++)
				{
					bool gol = i < n && st[i] == 0 && t[i] - t[i - 1] > 120 && (Math.Round(la[i]) != Math.Round(la[i - 1]) || Math.Round(lo[i]) != Math.Round(lo[i - 1]));
					if (i < n && !gol && v[i0] > 0 && t[i] > t[i - 1] && dis_2p(la[i - 1], lo[i - 1], la[i], lo[i]) / (t[i] - t[i - 1]) < 65) dist += dis_2p(la[i - 1], lo[i - 1], la[i], lo[i]);
					if (i < n && !gol && (v[i] == 0) == (v[i0] == 0)) { vmax = Math.Max(vmax, v[i]); continue; }
					int j = (gol || i == n) ? i - 1 : i;
					if (t[j] > t[i0]) seg.Add(new double[] { v[i0] == 0 ? 0 : 1, t[i0], t[j], la[i0], lo[i0], dist, vmax });
					if (gol) seg.Add(new double[] { 2, t[i - 1], t[i], 0, 0, 0, 0 });
					i0 = i; dist = 0; vmax = i < n ? v[i] : 0;
				}
				foreach (double[] s in seg)
				{
					string tip = s[0] == 1 ? "deplasare" : s[0] == 2 ? "indisponibil" : s[2] - s[1] >= 120 ? "stationare" : "oprire";
					string rand = car + "\t" + tip + "\t" + s_to_t(s[2] - s[1]) + "\t" + SecondsToTime((int)s[1]) + "\t" + SecondsToTime((int)s[2]) + "\t" + (s[0] == 1 ? Math.Round(s[5]).ToString() + "\t" + Math.Round(s[6] * 3.6).ToString() : s[0] == 2 ? "-\t-" : s[3].ToString() + "\t" + s[4].ToString()) + "\t" + (s[2] - s[1]).ToString();
					fdp.WriteLine(data + "\t" + rand);
					fm.WriteLine(rand);
					if (tip == "stationare") fst.WriteLine(data + "\t" + car + "\t" + s_to_t(s[2] - s[1]) + "\t" + SecondsToTime((int)s[1]) + "\t" + SecondsToTime((int)s[2]) + "\t" + s[3].ToString() + "\t" + s[4].ToString() + "\t" + (s[2] - s[1]).ToString());
				}
				// events: [0] time, [1] input (1-16; 60-66 module alarms; 90 restart, left out as in
				// Form_swf; 91; 92 sale), [2] 0 deschis / 1 inchis, [3] sale text
				string[] ev = gc_linii(d + "date" + S + zd + S + "ev_" + masina + ".txt");
				string facute = "";
				foreach (string l in ev)
				{
					string[] e = l.Split('\t');
					if (e.Length < 3 || e[1] == "90") continue;
					int cod = int.Parse(e[1]);
					double[] p = gc_pozitie(t, la, lo, n, TimeToSeconds(e[0]));
					string loc_ev = s_geo(p[0]) + "\t" + s_geo(p[1]);
					if (cod >= 60 && cod <= 66) { fmo.WriteLine(data + "\t" + car + "\t" + e[0] + "\t" + alarme[cod - 60] + "\t-\t" + loc_ev); continue; }
					string nume = cod == 91 ? "online fara GPS" : cod == 92 ? "Vanzare" : "I" + e[1];
					foreach (string l2 in inputuri) if (cod < 90 && l2.Split('\t').Length > 1 && l2.Split('\t')[0] == "I" + e[1]) nume = l2.Split('\t')[1];
					string stare = cod > 90 ? "-" : e[2] == "0" ? "deschis" : e[2] == "1" ? "inchis" : e[2];
					if (cod == 92) stare = e[3].StartsWith("vzz(") ? e[3].Substring(4, e[3].IndexOf(")") - 4).Split('#')[1] : e[3];
					fio.WriteLine(data + "\t" + car + "\t" + e[0] + "\t" + nume + "\t" + stare + "\t" + loc_ev);
					// io rules: [0] input, [1] name, [2] kind, [3] zona|punct|-, [4] group G#|-, [5] map,
					// [6] zone or point, [7] in/outside it, [8] flag, [9] day, [10]/[11] hours, [12],
					// [13] car, [14] driver; an input counts when it reaches its state of masini_io.txt.
					if (cod > 16 || stare != gc_activ(car, e[1])) continue;
					string sofer = gc_sofer(orar, car, TimeToSeconds(e[0]));
					foreach (string r in io)
					{
						string[] f = r.Split('\t');
						if (f.Length < 15 || f[0] != "I" + e[1] || f[9] != ziua || TimeToSeconds(e[0]) < TimeToSeconds(f[10]) || TimeToSeconds(e[0]) > TimeToSeconds(f[11]) || !gc_pentru(f[13], f[14], car, sofer) || (f[3] == "zona" && f[5] == "Google")) continue;
						bool in_loc = false;
						string unde = "in intervalul " + f[10] + " - " + f[11];
						if (f[3] == "zona") { in_loc = p_ingeof(p[0], p[1], f[5], f[6]); unde = f[7] + " " + f[6]; }
						if (f[3] == "punct")
						{
							// A point of a group G# stands for all the group's points.
							foreach (string r2 in io) { string[] g = r2.Split('\t'); if (g.Length > 6 && g[0] == f[0] && g[3] == "punct" && (f[4] == "-" ? g[5] == f[5] && g[6] == f[6] : g[4] == f[4]) && gc_lapunct(clienti, g[5], g[6], p[0], p[1])) in_loc = true; }
							unde = f[7] == "in punct" ? "in punctul " + f[6] : "in afara punctelor de lucru";
						}
						if ((f[3] == "zona" || f[3] == "punct") && in_loc != (f[7] == "in zona" || f[7] == "in punct")) continue;
						if (facute.IndexOf(";" + e[0] + f[0] + unde + ";") >= 0) continue;
						facute += ";" + e[0] + f[0] + unde + ";";
						string nm = f[1].ToLower();
						string text = (nm.IndexOf("marfa") >= 0 ? "Usa de marfa s-a deschis" : nm.IndexOf("benzina") >= 0 ? "Benzina s-a deschis" : nm.IndexOf("motor") >= 0 ? "Motor s-a pornit" : f[1] + " s-a activat") + " " + unde;
						fcf.WriteLine(data + "\t" + nr + "\t" + sofer + "\t" + e[0] + "\t" + s_geo(p[0]) + "~" + s_geo(p[1]) + "~" + f[0] + "~" + f[1] + "~" + f[4] + "\t" + text + " la " + e[0] + "~" + s_geo(p[0]) + "~" + s_geo(p[1]));
					}
				}
				// general rules: VL|VMA|DMS|DEP, value (km/h; minutes), day, start, end, flag, car, driver
				foreach (string r in generale)
				{
					string[] f = r.Split('\t');
					if (f.Length < 8 || f[2] != ziua) continue;
					int w0 = TimeToSeconds(f[3]), w1 = TimeToSeconds(f[4]);
					if (f[0] == "VL" || f[0] == "VMA")
						for (int i = 0; i < n; i++)
							if (t[i] >= w0 && t[i] <= w1 && v[i] * 3.6 > double.Parse(f[1]) && (i == 0 || t[i - 1] < w0 || v[i - 1] * 3.6 <= double.Parse(f[1])) && gc_pentru(f[6], f[7], car, gc_sofer(orar, car, t[i])))
							{
								double vm = 0;
								for (int j = i; j < n && v[j] * 3.6 > double.Parse(f[1]); j++) vm = Math.Max(vm, v[j] * 3.6);
								fcf.WriteLine(data + "\t" + nr + "\t" + gc_sofer(orar, car, t[i]) + "\t" + SecondsToTime((int)t[i]) + "\t" + f[0] + "~" + f[1] + "~" + s_geo(la[i]) + "~" + s_geo(lo[i]) + "\tMasina a depasit viteza legala de " + f[1] + " km/h, maxim " + Math.Round(vm).ToString() + " km/h");
							}
					foreach (double[] s in seg)
					{
						string sofer = gc_sofer(orar, car, s[1]);
						if (!gc_pentru(f[6], f[7], car, sofer)) continue;
						if (f[0] == "DMS" && s[0] == 0 && s[1] >= w0 && s[1] <= w1 && s[2] - s[1] > double.Parse(f[1]) * 60)
							fcf.WriteLine(data + "\t" + nr + "\t" + sofer + "\t" + SecondsToTime((int)s[1]) + "\t" + f[0] + "~" + f[1] + "~" + s_geo(s[3]) + "~" + s_geo(s[4]) + "\tMasina a stationat mai mult decat durata maxima admisa (" + f[1] + " min): " + s_to_t(s[2] - s[1]));
						if (f[0] == "DEP" && s[0] == 1 && s[1] <= w1 && s[2] >= w0)
							fcf.WriteLine(data + "\t" + nr + "\t" + sofer + "\t" + SecondsToTime((int)Math.Max(s[1], w0)) + "\t" + f[0] + "~-~-~" + f[3] + "~" + f[4] + "\tMasina s-a deplasat neautorizat intre " + SecondsToTime((int)Math.Max(s[1], w0)) + " si " + SecondsToTime((int)Math.Min(s[2], w1)));
					}
				}
				// point rules (points not to be visited): map, point, day, start, end, flag, car, driver
				foreach (string r in puncte)
				{
					string[] f = r.Split('\t');
					int k = f.Length;
					if (k < 8 || f[k - 6] != ziua) continue;
					foreach (double[] s in seg)
						if (s[0] == 0 && s[1] <= TimeToSeconds(f[k - 4]) && s[2] >= TimeToSeconds(f[k - 5]) && gc_pentru(f[k - 2], f[k - 1], car, gc_sofer(orar, car, s[1])) && gc_lapunct(clienti, f[0], f[1], s[3], s[4]))
							fcf.WriteLine(data + "\t" + nr + "\t" + gc_sofer(orar, car, s[1]) + "\t" + SecondsToTime((int)s[1]) + "\t" + f[0] + "~" + f[1] + "\tPunctul " + f[1] + " a fost vizitat si nu trebuia");
				}
				// zone rules: map, zone, day, start, end, flag, car, driver
				foreach (string r in zone)
				{
					string[] f = r.Split('\t');
					int k = f.Length;
					if (k < 8 || f[k - 6] != ziua || f[0] == "Google") continue;
					int afara = 0;
					foreach (double[] s in seg)
						if (s[0] < 2 && s[1] >= TimeToSeconds(f[k - 5]) && s[1] <= TimeToSeconds(f[k - 4]) && gc_pentru(f[k - 2], f[k - 1], car, gc_sofer(orar, car, s[1])))
						{
							bool in_zona = p_ingeof(s[3], s[4], f[0], f[1]);
							if (!in_zona && afara < 2) fcf.WriteLine(data + "\t" + nr + "\t" + gc_sofer(orar, car, s[1]) + "\t" + SecondsToTime((int)s[1]) + "\t" + f[1] + "~" + f[0] + "\t" + (afara == 0 ? "Masina a stat afara din zona " : "Masina a iesit din zona ") + f[1]);
							afara = in_zona ? 1 : 2;
						}
				}
				// route sheet SELNODEX/Y/M/D.txt: point, map, address, start, end, car, driver, ...;
				// a field "I<n>=<name> - DA" asks that input to work during the visit.
				foreach (string r in foaie)
				{
					string[] f = r.Split('\t');
					if (f.Length < 7 || f[5].Replace("-", "").ToLower() != car) continue;
					string cerinta = "", la_ora = "", vizita = "";
					foreach (string c in f) if (c.StartsWith("I") && c.IndexOf("=") > 1 && c.EndsWith(" - DA")) cerinta = c.Substring(1, c.IndexOf("=") - 1);
					bool produs = cerinta.Length == 0;
					foreach (double[] s in seg)
						if (s[0] == 0 && s[2] - s[1] >= 120 && gc_lapunct(clienti, f[1], f[0], s[3], s[4]))
						{
							if (s[1] > TimeToSeconds(f[4]) || s[2] < TimeToSeconds(f[3])) { if (la_ora.Length == 0) la_ora = SecondsToTime((int)s[1]); continue; }
							if (vizita.Length == 0) vizita = SecondsToTime((int)s[1]);
							foreach (string l in ev) { string[] e = l.Split('\t'); if (e.Length > 2 && e[1] == cerinta && TimeToSeconds(e[0]) >= s[1] && TimeToSeconds(e[0]) <= s[2] && (e[2] == "0" ? "deschis" : "inchis") == gc_activ(car, cerinta)) produs = true; }
						}
					if (vizita.Length > 0 && produs) continue;
					fcf.WriteLine(data + "\t" + nr + "\t" + f[6] + "\t" + (vizita.Length > 0 ? vizita : la_ora.Length > 0 ? la_ora : f[3]) + "\t" + r.Replace("\t", "~") + "\tPunctul " + f[0] + (vizita.Length > 0 ? ": descarcarea nu s-a produs" : la_ora.Length > 0 ? " a fost vizitat la alta ora" : " nu a fost vizitat"));
				}
				double[] tot = supra_consum(nr, data + " 00:00:00", data + " 23:59:59");
				fgl.WriteLine(data + "\t" + car + "\tDeplasare totala\t" + s_to_t(tot[0]));
				fgl.WriteLine(data + "\t" + car + "\tStationare totala\t" + s_to_t(tot[1]));
				fgl.WriteLine(data + "\t" + car + "\tIndisponibil total\t" + s_to_t(tot[2]));
				fgl.WriteLine(data + "\t" + car + "\tDistanta totala parcursa\t" + Math.Round(tot[3]).ToString());
				fgl.WriteLine(data + "\t" + car + "\tViteza totala medie\tkm/h\t" + tot[4].ToString());
				fgl.WriteLine(data + "\t" + car + "\tViteza totala maxima\tkm/h\t" + Math.Round(tot[5], 1).ToString());
				fgl.WriteLine(data + "\t" + car + "\tConsum estimat\t" + tot[6].ToString());
			}
			fst.Close(); fdp.Close(); fm.Close(); fio.Close(); fmo.Close(); fcf.Close(); fgl.Close();
		}

		string[] gc_linii(string fisier)
		{
			return File.Exists(fisier) ? File.ReadAllLines(fisier) : new string[0];
		}

		// The position at second te, between the fixes around it, as Form_swf places events.
		double[] gc_pozitie(double[] t, double[] la, double[] lo, int n, double te)
		{
			for (int i = 0; i < n; i++)
				if (t[i] >= te)
					return (i == 0 || t[i] == t[i - 1]) ? new double[] { la[i], lo[i] } : new double[] { la[i] - (t[i] - te) / (t[i] - t[i - 1]) * (la[i] - la[i - 1]), lo[i] - (t[i] - te) / (t[i] - t[i - 1]) * (lo[i] - lo[i - 1]) };
			return new double[] { 0, 0 };
		}

		// The state at which input nr of car works ("I#nr#name#state" in masini_io.txt), else deschis.
		string gc_activ(string car, string nr)
		{
			string stare = "deschis";
			foreach (string l in gc_linii(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "masini_io.txt"))
			{
				string[] c = l.Split('\t');
				if (c.Length > 1 && c[0].Replace("-", "").ToLower() == car)
					foreach (string a in c[1].Split('~')) { string[] p = a.Split('#'); if (p.Length > 3 && p[0] == "I" && p[1] == nr) stare = p[3].ToLower(); }
			}
			return stare;
		}

		// The driver of car at second sec from orare/zile (car, driver, from, to), else "-".
		string gc_sofer(string[] orar, string car, double sec)
		{
			foreach (string l in orar)
			{
				string[] o = l.Split('\t');
				if (o.Length > 3 && o[0].Replace("-", "").ToLower() == car && TimeToSeconds(o[2] + ":00") <= sec && sec <= TimeToSeconds(o[3] + ":00")) return o[1];
			}
			return "-";
		}

		bool gc_pentru(string r_masina, string r_sofer, string car, string sofer)
		{
			return (r_masina == "-" || r_masina.Replace("-", "").ToLower() == car) && (r_sofer == "-" || r_sofer == sofer);
		}

		// Whether lat/lon (seconds) lies within 100 m of point nume of map harta (clienti.txt [9]/[10]).
		bool gc_lapunct(string[] clienti, string harta, string nume, double lat, double lon)
		{
			foreach (string l in clienti)
			{
				string[] c = l.Split('\t');
				if (c.Length > 10 && c[0] == nume && c[1] == harta && dis_2p(double.Parse(c[9]), double.Parse(c[10]), lat, lon) <= 100) return true;
			}
			return false;
		}
	}
}
