// gps-server (plain stand-in): the four pages that rules.exe requests.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GpsServer
{
    public partial class Server
    {
        Dictionary<string, Func<Req, object>> pages;
        Dictionary<string, Func<Req, object>> Pages { get { return pages ?? (pages = Table()); } }

        Dictionary<string, Func<Req, object>> Table()
        {
            var t = new Dictionary<string, Func<Req, object>>();
            // level~~car<>parameters<>new<br>...<br> ; a wrong password gives a text without <br>
            t["cars_rules.php"] = q =>
            {
                string[] u = User(q["user"], q["pass"]);
                if (u == null) return H("Eroare: user sau parola gresita");
                string s = string.Concat(Cars(u).Select(c => Row("cars.txt", c)).Where(r => r != null).Select(r => r[0] + "<>" + r[3] + "<>" + r[4] + "<br>"));
                return H(s.Length > 0 ? u[3] + "~~" + s : "");
            };
            // the cars among cars=a;b that are on-line, joined by ;
            t["online.php"] = q =>
            {
                if (q["cars"].Length == 0) return H("Eroare: nu ati trimis nici o masina");
                return H(string.Join(";", q["cars"].Split(';').Where(c => Get("cars.txt", c, 2) == "Y").ToArray()));
            };
            // cars=a,b&pars=n,v,n,v: merges the values into each car's parameters and keeps them as its new ones
            t["rules.php"] = q =>
            {
                string[] cars = q["cars"].Split(','), p = q["pars"].Split(',');
                if (q["pars"].Length == 0 || p.Length % 2 != 0) return H("ERROR: parametri incorecti");
                foreach (string c in cars) if (Row("cars.txt", c) == null) return H("ERROR: masina " + c + " nu exista");
                Log(q);
                foreach (string c in cars)
                {
                    string[] r = Row("cars.txt", c);
                    Array.Resize(ref r, Math.Max(r.Length, 5));
                    var v = new SortedDictionary<int, string>();
                    string[] o = r[3].Split(',');
                    for (int i = 0; i + 1 < o.Length; i += 2) v[int.Parse(o[i])] = o[i + 1];
                    for (int i = 0; i + 1 < p.Length; i += 2) v[int.Parse(p[i])] = p[i + 1];
                    r[3] = string.Join(",", v.Select(x => x.Key + "," + x.Value).ToArray());
                    r[4] = q["pars"];
                    Put("cars.txt", r);
                }
                return H(string.Join("<br>", cars.Select(c => c + ": regulile au fost trimise").ToArray()));
            };
            // cars=a,b&user&pass: records the restart of each car's unit
            t["restart.php"] = q =>
            {
                string[] u = User(q["user"], q["pass"]);
                if (u == null) return H("ERROR: user sau parola gresita");
                string[] cars = q["cars"].Split(',');
                foreach (string c in cars) if (!Cars(u).Contains(c)) return H("ERROR: masina " + c + " nu este a dumneavoastra");
                Log(q);
                return H(string.Join("<br>", cars.Select(c => c + ": restart trimis").ToArray()));
            };
            Pages003(t);
            return t;
        }
    }
}
