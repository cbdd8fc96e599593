// gps-server (plain stand-in): the pages that SELNODEX requests, each answered from the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GpsServer
{
    public partial class Server
    {
        const string BAD = "NU3 user sau parola gresita";
        string[] U(Req q) { return User(q["user"], q["pass"]); }
        string Ok(Req q) { Log(q); return H("OK"); }
        int NewId(string f) { return T(f).Select(r => { int i; return int.TryParse(r[0], out i) ? i : 0; }).DefaultIfEmpty(0).Max() + 1; }
        string[] Disp(string idd) { return T("dispeceri.txt").FirstOrDefault(r => r[0] == idd); }
        // today's day file of a table (any firm folder), as stored
        object Today(string name)
        {
            DateTime n = DateTime.Now;
            string dir = F("firme/" + n.Year + "/" + n.Month + "/" + n.Day);
            string f = Directory.Exists(dir) ? Directory.GetFiles(dir, name, SearchOption.AllDirectories).FirstOrDefault() : null;
            return f == null ? "" : File.ReadAllText(f);
        }
        // a row of <file> whose columns match the given values (null = any)
        string[] Find(string f, params string[] v) { return T(f).FirstOrDefault(r => v.Select((x, i) => x == null || (r.Length > i && r[i] == x)).All(b => b)); }

        void Pages003(Dictionary<string, Func<Req, object>> t)
        {
            // ---- login and the car lists (Form1, Backup, autentificare, EditGroup) ----
            t["logare.php"] = q =>
            {
                if (q["user"].Length == 0 || q["pass"].Length == 0) return H("NU4");
                string[] u = U(q);
                if (u == null) return H("NU3");
                return H("DA1" + string.Concat(Cars(u).Select(c => u[2] + ";" + c + ";" + Get("cars.txt", c, 1) + "~")));
            };
            t["auttrack.php"] = q => { string[] u = User(q["utilizator"], q["parola"]); return u == null ? "0" : u[4]; };
            t["cars_g_sg.php"] = q =>
            {
                string[] u = U(q);
                if (u == null) return H(BAD);
                string[] f = Find("firme.txt", null, u[2]) ?? new[] { "0", u[2] };
                var g = T("groups.txt").Where(r => r[2] == f[0]).ToList();
                var gs = T("gsg.txt").Where(r => g.Any(x => x[0] == r[0])).ToList();
                var sm = T("sgm.txt").Where(r => Cars(u).Contains(r[1])).ToList();
                var sg = T("subgroups.txt").Where(r => gs.Any(x => x[1] == r[0]) || sm.Any(x => x[0] == r[0])).ToList();
                Func<IEnumerable<string[]>, string> J = rs => string.Join("<br>", rs.Select(r => string.Join(";", r)).ToArray());
                return H("Masini<br>" + string.Join("<br>", Cars(u)) + "<br>Grupuri<br>" + J(g) + "<br>Subgrupuri<br>" + J(sg.Select(r => new[] { r[0], r[1] })) +
                    "<br>Grupuri-Subgrupuri<br>" + J(gs) + "<br>Subgrupuri-Masini<br>" + J(sm) + "<br>Firme<br>" + f[0] + ";" + f[1] + "<br>");
            };
            t["cars_io.php"] = q => { string[] u = U(q); return H(u == null ? BAD : string.Join("<br>", Cars(u).Select(c => c + ";" + Get("io.txt", c, 1)).ToArray())); };
            t["cars_cons.php"] = q => { string[] u = U(q); return H(u == null ? BAD : string.Join("<br>", Cars(u).Select(c => c + ";" + Get("cons.txt", c, 1)).ToArray())); };
            t["update_cons.php"] = q => { Put("cons.txt", q["car"], q["cons"]); return Ok(q); };
            // one sensor's consumption: field 4 of the sensor with this type (#0) and number (#1)
            t["update_conscar.php"] = q =>
            {
                string[] s = Get("io.txt", q["car"], 1).Split('~').Select(x =>
                {
                    string[] d = x.Split('#');
                    if (d.Length > 1 && d[0] == q["tip"] && d[1] == q["senzor"]) { Array.Resize(ref d, Math.Max(d.Length, 5)); d[4] = q["consum"]; }
                    return string.Join("#", d);
                }).ToArray();
                Put("io.txt", q["car"], string.Join("~", s));
                return Ok(q);
            };
            t["update_g_sg.php"] = q =>
            {
                if (Row("users.txt", q["usss"]) == null) return H(BAD);
                string g = q["idg"], s = q["idsg"], f = q["firma"];
                string[] fr = Find("firme.txt", null, f); if (fr != null) f = fr[0];
                switch (q["tip"])
                {
                    case "addg": Put("groups.txt", NewId("groups.txt").ToString(), q["grup"], f); break;
                    case "upg": Put("groups.txt", g, q["grup"], f); break;
                    case "remg": Del("groups.txt", g); W("gsg.txt", T("gsg.txt").Where(r => r[0] != g)); break;
                    case "addsg": s = NewId("subgroups.txt").ToString(); Put("subgroups.txt", s, q["subgrup"], q["descriere"]); if (g.Length > 0) W("gsg.txt", T("gsg.txt").Concat(new[] { new[] { g, s } })); break;
                    case "upm": // a car's new number, wherever the old one stands
                        foreach (string f2 in new[] { "cars.txt", "users.txt", "sgm.txt" })
                            W(f2, T(f2).Select(r => r.Select(x => x == q["idm"] ? q["masina"] : string.Join(",", x.Split(',').Select(c => c == q["idm"] ? q["masina"] : c).ToArray())).ToArray()));
                        break;
                    case "upsg": Put("subgroups.txt", q["id_subgrup"], q["subgrup"], q["descriere"]); break;
                    case "remsg": Del("subgroups.txt", s); W("gsg.txt", T("gsg.txt").Where(r => r[1] != s)); W("sgm.txt", T("sgm.txt").Where(r => r[0] != s)); break;
                    case "psg": W("gsg.txt", T("gsg.txt").Concat(new[] { new[] { g, s } })); break;
                    case "msg": W("gsg.txt", T("gsg.txt").Where(r => !(r[0] == g && r[1] == s))); break;
                    case "psm": W("sgm.txt", T("sgm.txt").Concat(new[] { new[] { s, q["idm"] } })); break;
                    case "msm": W("sgm.txt", T("sgm.txt").Where(r => !(r[0] == s && r[1] == q["idm"]))); break;
                    default: return H("Eroare: tip necunoscut");
                }
                return Ok(q);
            };
            // ---- dispatchers (dispeceri.txt: id name user) and their cars ----
            t["edisp.php"] = q =>
            {
                string[] u = U(q);
                if (u == null) return H("Eroare: " + BAD);
                if (Find("dispeceri.txt", null, null, u[0]) == null) return H("NU sunteti dispecer");
                return H(string.Join(";", T("dispeceri.txt").Select(r => r[1] + "," + q.Host + "," + r[0] + "," + (r[2] == u[0] ? "1" : "0")).ToArray()));
            };
            t["getdisp.php"] = q =>
            {
                string[] u = U(q), d = u == null ? null : Find("dispeceri.txt", null, null, u[0]);
                return H(d == null ? "NU" : "DA(x<>" + d[0] + "<>" + d[1] + "<>" + q.Host + ")");
            };
            t["daserv.php"] = q => H(q.Host);
            // monitor.txt: car idd details(cod~adresa~contact~parola~tip~telefon~codalarma~echipaj)  (cars under the dispatcher's watch)
            t["damoncar.php"] = q => H(string.Concat(T("monitor.txt").Where(r => r[1] == q["idd"]).Select(r => r[0] + "<>" + r[2] + "<br>")));
            t["updmoncar.php"] = q =>
            {
                if (U(q) == null) return H("Eroare: " + BAD);
                if (Disp(q["idd"]) == null) return H("Eroare: dispecer necunoscut");
                W("monitor.txt", T("monitor.txt").Where(r => !(r[0] == q["car"] && r[1] == q["idd"])).Concat(new[] { new[] { q["car"], q["idd"], q["detalii"] } }));
                return Ok(q);
            };
            // dezarm.txt: car idd seconds-until-rearm
            t["dadezarm.php"] = q => H(string.Concat(T("dezarm.txt").Where(r => r[1] == q["idd"]).Select(r => r[0] + "<>" + r[2] + "<br>")));
            // cars of the dispatcher's user that are off-line, with their last report (cars.txt column 5)
            t["dalatecar.php"] = q =>
            {
                string[] d = Disp(q["idd"]), u = d == null ? null : Row("users.txt", d[2]);
                return H(u == null ? "" : string.Concat(Cars(u).Select(c => Row("cars.txt", c)).Where(r => r != null && r[2] != "Y").Select(r => r[0] + "<>" + (r.Length > 5 ? r[5] : "-") + "<br>")));
            };
            t["alacar.php"] = q => Ok(q);
            t["cd.php"] = q => { if (Disp(q["idd"]) == null) return H("Eroare: dispecer necunoscut"); return Ok(q); };
            t["bipmobil.php"] = q => Ok(q);
            // every dispatcher action is kept; actdisp gives back the day's: idd, moment, day, the request as sent
            t["actiune_dispecerat.php"] = q =>
            {
                File.AppendAllText(F("actdisp.txt"), q["idd"] + "\t" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + DateTime.Now.ToString("yyyy-MM-dd") + "\t" + q.Raw + "\n");
                return Ok(q);
            };
            t["firme/actdisp.php"] = q => U(q) == null ? BAD : string.Join("<br>", T("actdisp.txt").Where(r => r[0] == q["idd"] && r[2] == q["datt"]).Select(r => string.Join("\t", r)).ToArray());
            // ---- supervised points: puncte.txt cod nume services state windows cameras sup telef lat lon harta tipp detalii adresa ----
            Func<Req, string[]> P = q => Find("puncte.txt", q["cod"]);
            t["servpoints.php"] = q => { string[] p = P(q); return H(U(q) == null ? BAD : p == null ? "NU: punct necunoscut" : "DA:" + p[2]); };
            t["alpoints.php"] = q => { if (P(q) == null && Find("trackers.txt", null, q["cod"]) == null || U(q) == null) return H("NU"); Log(q); return H("DA"); };
            t["armpoints.php"] = q => { string[] p = P(q); if (U(q) == null || p == null) return H("ERROR: " + BAD); p[3] = q["tip"]; Put("puncte.txt", p); Log(q); return H("OK"); };
            t["armordezarmpoints.php"] = q => { string[] p = P(q); return H(U(q) == null || p == null ? "ERROR: " + BAD : "OK:" + p[3]); };
            t["ferestre_dezarmare.php"] = q => { string[] p = P(q); return H(U(q) == null || p == null ? "ERROR: " + BAD : "OK:" + p[4]); };
            t["camere.php"] = q => { string[] p = P(q); return H(U(q) == null || p == null ? "ERROR: " + BAD : "DA" + p[5]); };
            t["dispoints.php"] = q =>
            {
                string[] u = U(q);
                if (u == null || Find("dispeceri.txt", null, null, u[0]) == null) return H("NU sunteti dispecer");
                string[] p = Find("puncte.txt", q["fcod"]) ?? new[] { q["cod"], "", "", "0", "", "" };
                Del("puncte.txt", q["fcod"]);
                Put("puncte.txt", new[] { q["cod"], q["numep"], p[2], p[3], p[4], p[5], q["sup"], q["telef"], q["lat"], q["lon"], q["harta"], q["tipp"], q["detalii"], q["adresa"] });
                Log(q);
                return H("DA");
            };
            // ---- mobile trackers: trackers.txt name cod adresa tip telefon x x harta x details(~) ----
            string[] crit = { "nume", "cod_punct", "adresa", "tip_punct", "telefon", "", "", "harta", "", "detalii_mobil" };
            t["gettrackers.php"] = q => H(U(q) == null ? "NU" : string.Join("~", T("trackers.txt").Select(r => r[0]).ToArray()));
            t["gettrackcrit.php"] = q =>
            {
                if (Disp(q["idd"]) == null) return H("NU");
                int c = Array.IndexOf(crit, q["crit"]);
                return H(string.Join("\n", T("trackers.txt").Where(r => c >= 0 && r[c].IndexOf(q["casi"], StringComparison.OrdinalIgnoreCase) >= 0).Select(r => string.Join("\t", r)).ToArray()));
            };
            t["getdettrack.php"] = q =>
            {
                string[] r = Disp(q["idd"]) == null ? null : Row("trackers.txt", q["codp"]);
                return H(r == null ? "NU" : string.Join("\t", new[] { r[0], r[1], r[4], r[2], r[7], r[3], r[9] }));
            };
            // ---- day data ----
            t["getdatetoday.php"] = q => Today(q["tabel"] + ".txt");
            t["getfptoday.php"] = q =>
            {
                string s = (string)Today("fp_" + q["tabel"] + ".txt");
                return "<table>" + string.Concat(s.Split('\n').Where(l => l.Trim().Length > 0).Select(l => "<tr><td>" + l.TrimEnd('\r').Replace("\t", "</td><td>") + "</td></tr>")) + "</table>";
            };
            // kmzi.txt: car day(yyyymmdd) meters seconds
            t["firme/dakmzi.php"] = q => { string[] r = Find("kmzi.txt", q["car"], q["zi"]); return r == null ? "NU" : "D[" + r[2] + "]T[" + r[3] + "]"; };
            // kilometraj.txt: car moment(yyyymmddhhmmss) km ; the odometer set from the fleet window
            // the reading at la (yyyymmddhhmmss): the one set, plus the day distances of kmzi.txt from the day it was set to the day before la
            t["firme/kilometraj.php"] = q =>
            {
                string[] r = Row("kilometraj.txt", q["car"]);
                if (r == null) return "0";
                return (double.Parse(r[2]) + T("kmzi.txt").Where(k => k[0] == q["car"] && string.Compare(k[1], r[1].Substring(0, 8)) >= 0 && string.Compare(k[1], q["la"].Substring(0, 8)) < 0).Sum(k => double.Parse(k[2])) / 1000).ToString();
            };
            t["kilometraj.php"] = q =>
            {
                if (q["km"].Length > 0) { Put("kilometraj.txt", q["car"], q["moment"], q["km"]); return Ok(q); }
                string[] r = Row("kilometraj.txt", q["car"]);
                return r == null ? "-\t0" : r[1] + "\t" + r[2];
            };
            t["dakilometraj.php"] = q => Get("kilometraj.txt", q["car"], 2);
            // alimentari.txt: id km litres car moment fuel price position details
            t["rutare/dakml.php"] = q => string.Join("\n", T("alimentari.txt").Where(r => r[3] == q["car"] && string.Compare(r[4].Replace("-", "").Replace(":", "").Replace(" ", ""), q["dela"]) >= 0
                && string.Compare(r[4].Replace("-", "").Replace(":", "").Replace(" ", ""), q["panala"]) < 0).Select(r => string.Join("\t", r)).ToArray());
            t["rutare/adedkml.php"] = q =>
            {
                string id = q["id"].Length > 0 ? q["id"] : NewId("alimentari.txt").ToString();
                Put("alimentari.txt", id, q["kilometraj"], q["alimentare"], q["car"], q["moment"], q["combustibil"], q["pret"], q["pozitie"], q["detalii"]);
                Log(q);
                return "OK (" + id + ")";
            };
            // ---- car zone (zona.txt: car name details position event action address) ----
            t["getzonacar.php"] = q => { string[] r = U(q) == null ? null : Row("zona.txt", q["car"]); return H(r == null ? "" : "[" + string.Join("<br>", r.Skip(1).ToArray()) + "]"); };
            t["putzonacar.php"] = q => { if (U(q) == null) return H(BAD); Put("zona.txt", q["car"], q["nume_zona"], q["detalii_zona"], q["pozitionare_zona"], q["eveniment"], q["tip_actiune"], q["adresa_actiune"]); return Ok(q); };
            t["delzonacar.php"] = q => { if (U(q) == null) return H(BAD); Del("zona.txt", q["car"]); return Ok(q); };
            // ---- addresses: adrese.txt judet localitate strada codpostal nr lat lon ----
            Func<Req, IEnumerable<string[]>> A = q => T("adrese.txt").Where(r => r[0] == q["judet"] && (q["localitate"].Length == 0 || r[1] == q["localitate"]));
            Func<IEnumerable<string>, string> Lst = s => string.Concat(s.Distinct().Select(x => x + "<>"));
            t["codloco.php"] = q => Lst(A(q).Select(r => r[1]));
            t["coordloco.php"] = t["codloco.php"];
            t["codstreet.php"] = q => Lst(A(q).Select(r => r[2] + "~" + r[3]));
            t["coordstreet.php"] = q => Lst(A(q).GroupBy(r => r[2]).Select(g => g.Key + "~" + g.Min(r => int.Parse(r[4])) + "," + g.Max(r => int.Parse(r[4]))));
            t["coordnr.php"] = q => Lst(A(q).Where(r => r[2] == q["strada"] && int.Parse(r[4]) >= int.Parse(q["start"]) && int.Parse(r[4]) <= int.Parse(q["final"])).Select(r => r[4] + "~" + r[5] + "~" + r[6]));
            // ---- the vehicle-data hosts: marca.txt car marca model tip ; models.txt marca model tip capacity gears detcons tank ;
            //      cv.txt car capacity gears detcons ; rezervor.txt car capacity formula ----
            Func<string, string[]> M = c => { string[] m = Row("marca.txt", c); return m == null ? null : Find("models.txt", m[1], m[2], m[3]); };
            Func<string, string> N = s => string.IsNullOrEmpty(s) ? "~" : s;
            t["damarci.php"] = q => H(string.Join("<br>", T("models.txt").Where(r => q["marca"].Length == 0 || r[0] == q["marca"] && (q["model"].Length == 0 || r[1] == q["model"]))
                .Select(r => q["marca"].Length == 0 ? r[0] : q["model"].Length == 0 ? r[1] : r[2]).Distinct().ToArray()));
            t["marca_masina.php"] = q => { string[] r = Row("marca.txt", q["car"]); return H(r == null ? "" : r[1] + "<>" + r[2] + "<>" + r[3]); };
            t["update_marca.php"] = q => { Put("marca.txt", q["car"], q["marca"], q["model"], q["tip"]); return Ok(q); };
            t["cv_masina.php"] = q =>
            {
                string[] c = Row("cv.txt", q["car"]), m = M(q["car"]);
                if (c == null && m == null) return H("-<>~<>~<>~<>~<>~");
                return H(string.Join("<>", new[] { N(c?[1]), N(c?[2]), N(m?[3]), N(m?[4]), N(c?[3]), N(m?[5]) }));
            };
            t["update_cv.php"] = q => { Put("cv.txt", q["car"], q["capacitate"], q["viteze"], q["detcons"]); return Ok(q); };
            t["rezervor_masina.php"] = q => "(" + Get("rezervor.txt", q["car"], 1) + "~" + (M(q["car"]) ?? new string[7])[6] + ")";
            t["update_rezervor.php"] = q => { string[] r = Row("rezervor.txt", q["car"]); Put("rezervor.txt", q["car"], q["caprez"], r != null && r.Length > 2 ? r[2] : ""); return Ok(q); };
            t["formula_rezervor.php"] = q => { string f = Get("rezervor.txt", q["car"], 2); return f.Length > 0 ? "(" + f + ")" : "Eroare: fara formula"; };
            // carduri.txt: car cards(~)
            t["get_oil.php"] = q => string.Concat(q["cars"].Split('~').Select(c => Row("carduri.txt", c)).Where(r => r != null).Select(r => r[0] + "," + r[1] + ";"));
            // alive.txt: five columns a row
            t["getalive.php"] = q => U(q) == null ? H(BAD) : "<html><body><table><tr><td>" + string.Join("</td></tr><tr><td>", T("alive.txt").Select(r => string.Join("</td><td>", r)).ToArray()) + "</td></tr></table></body></html>";
            // crm.txt: car id ; the figures go to m2mkm.php on this same host
            t["da_crm.php"] = q => { string id = Get("crm.txt", q["car"], 1); return id.Length > 0 ? "(" + q.Host + "~" + id + ")" : "NU"; };
            t["m2mkm.php"] = q => { if (Find("crm.txt", null, q["id"]) == null) return "Eroare: id necunoscut"; Log(q); return "~#"; };
            // culori.txt: car color ; car=&culoare= stores one ; the reply lists each of the user's cars with its color
            t["trcarcol.php"] = q =>
            {
                string[] u = U(q);
                if (u == null) return BAD;
                if (q["car"].Length > 0) { Put("culori.txt", q["car"], q["culoare"]); Log(q); }
                return string.Concat(Cars(u).Select(c => c + "," + Get("culori.txt", c, 1) + ";"));
            };
            // the map's car list (Form_swf reports): name<>table<br> of the user with this id, by group, subgroup or car
            t["voiture"] = t["voiture.php"] = q =>
            {
                foreach (string k in new[] { "Id_grup", "Id_subgrup", "nr_masina" }) if (q[k] == "0") q.P[k] = "";   // 0 = none chosen
                string[] u = Find("users.txt", null, null, null, null, q["Id_user"]);
                IEnumerable<string> c = u == null ? new string[0] : Cars(u);
                if (q["Id_subgrup"].Length > 0 || q["Id_grup"].Length > 0)
                    c = c.Where(x => T("sgm.txt").Any(r => r[1] == x && (q["Id_subgrup"].Length > 0 ? r[0] == q["Id_subgrup"] : Find("gsg.txt", q["Id_grup"], r[0]) != null)));
                return H(string.Concat(c.Select(x => Row("cars.txt", x)).Where(r => r != null && (q["nr_masina"].Length == 0 || r[0] == q["nr_masina"] || r[1] == q["nr_masina"])).Select(r => r[0] + "<>" + r[1] + "<br>")));
            };
            t["dacheie.php"] = q => "NU";   // a licence key is never handed out
            t["central/upload/mails/damail.php"] = q => File.Exists(F("central/upload/mails/raportare.html")) ? Ok(q) : H("Eroare: nimic de trimis");
            Central(t);
        }
    }
}
