// gps-server (plain stand-in): the firm's central pages (/gps/central/...), kept in DATADIR/central/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GpsServer
{
    public partial class Server
    {
        void Central(Dictionary<string, Func<Req, object>> t)
        {
            // named objects: central/<dir>.txt rows id name firma harta tip ; files in central/upload/<dir>/<id>.*
            foreach (string[] k in new[] {
                new[] { "grupuri", "grup", "idg", "grupuri" }, new[] { "tgrupuri", "tgrup", "idg", "tgrupuri" },
                new[] { "programe", "prog", "idp", "programe" }, new[] { "tprograme", "tprog", "idp", "tprograme" },
                new[] { "tfp", "tfp", "idfp", "tfp" }, new[] { "geozone", "geof", "idz", "geozone" } })
            {
                string f = "central/" + k[0] + ".txt", dir = k[0], idp = k[2];
                bool z = dir == "geozone";
                Func<Req, string[]> one = q => Find(f, null, q["nume"], q["firma"], z ? q["harta"] : null);
                t["central/getid" + (z ? "zona" : k[1]) + ".php"] = q => { string[] r = one(q); return z ? "(" + (r == null ? "0,0" : r[0] + "," + r[4]) + ")" : "(" + (r == null ? "0" : r[0]) + ")"; };
                t["central/add" + k[1] + ".php"] = q =>
                {
                    if (U(q) == null) return BAD;
                    string[] r = one(q);
                    string id = r != null ? r[0] : NewId(f).ToString();
                    Put(f, id, q["nume"], q["firma"], q["harta"], q["tip"]);
                    Log(q);
                    return "(" + id + ")";
                };
                t["central/del" + (z ? "geozona" : k[1]) + ".php"] = q =>
                {
                    string id = q[idp];
                    if (Row(f, id) == null) return "R:NU";
                    Del(f, id);
                    if (Directory.Exists(F("central/upload/" + dir))) foreach (string x in Directory.GetFiles(F("central/upload/" + dir), id + ".*")) File.Delete(x);
                    Log(q);
                    return "R:DA";
                };
                t["central/get" + k[0] + ".php"] = q => string.Concat(T(f).Where(r => r[2] == q["firma"]).Select(r => z ? r[1] + "\t" + r[3] + "\t" + r[4] + "\n" : r[1] + "\t" + r[1] + "\n"));
            }
            t["central/updgeof.php"] = q => { string[] r = Row("central/geozone.txt", q["idz"]); if (r == null) return "R:NU"; r[4] = q["newtip"]; Put("central/geozone.txt", r); Log(q); return "R:DA"; };
            t["central/vergeof.php"] = q => Find("central/geozone.txt", null, q["geof"], q["firma"]) != null ? "R:DA" : "R:NU";
            t["central/rengeof.php"] = q =>
            {
                string[] r = Find("central/geozone.txt", null, q["oldgeof"], q["firma"]);
                if (r == null) return "R:NU";
                r[1] = q["newgeof"]; Put("central/geozone.txt", r); Log(q);
                return "R:DA";
            };
            t["central/upload.php"] = q =>
            {
                if (q.File == null) return "Eroare: nici un fisier";
                string d = F("central/upload/" + Path.GetFileName(q["updir"]));
                Directory.CreateDirectory(d);
                File.WriteAllBytes(Path.Combine(d, q.FileName), q.File);
                Log(q);
                return "OK " + q["updir"] + "/" + q.FileName;
            };
            t["central/delfp.php"] = q =>
            {
                string x = F("central/upload/fp/" + Path.GetFileName(q["fp"]) + ".txt");
                if (!File.Exists(x)) return "R:NU";
                File.Delete(x); Log(q);
                return "R:DA";
            };
            // points: central/clienti.txt rows firma + the 21 fields (name first) ; datele = fields joined by ~,~ with spaces as __
            Func<Req, string[]> dat = q => new[] { q["firma"] }.Concat(q["datele"].Replace("__", " ").Split(new[] { "~,~" }, StringSplitOptions.None)).ToArray();
            Func<string, string, string[]> cl = (fi, n) => Find("central/clienti.txt", fi, n);
            Action<string, string> delc = (fi, n) => W("central/clienti.txt", T("central/clienti.txt").Where(r => !(r[0] == fi && r[1] == n)));
            t["central/getclienti.php"] = q => string.Concat(T("central/clienti.txt").Where(r => r[0] == q["firma"]).Select(r => string.Join("\t", r.Skip(1).ToArray()) + "\n"));
            t["central/verclient.php"] = q => cl(q["firma"], q["client"]) != null ? "R:DA" : "R:NU";
            t["central/addclient.php"] = q =>
            {
                if (U(q) == null) return BAD;
                string[] r = dat(q);
                if (cl(q["firma"], r[1]) != null) return "R:NU";
                W("central/clienti.txt", T("central/clienti.txt").Concat(new[] { r })); Log(q);
                return "R:DA";
            };
            t["central/editclient.php"] = q =>
            {
                if (U(q) == null) return BAD;
                if (cl(q["firma"], q["oldname"]) == null) return "R:NU";
                delc(q["firma"], q["oldname"]);
                W("central/clienti.txt", T("central/clienti.txt").Concat(new[] { dat(q) })); Log(q);
                return "R:DA";
            };
            t["central/delclient.php"] = q => { if (cl(q["firma"], q["client"]) == null) return "R:NU"; delc(q["firma"], q["client"]); Log(q); return "R:DA"; };
            // properties: central/prop.txt rows firma numar denumire tip
            string pf = "central/prop.txt";
            t["central/getprop.php"] = q => string.Concat(T(pf).Where(r => r[0] == q["firma"]).Select(r => r[1] + "\t" + r[2] + "\t" + r[3] + "\n"));
            Func<Req, string> setp = q =>
            {
                W(pf, T(pf).Where(r => !(r[0] == q["firma"] && r[1] == q["numar"])).Concat(q.Page.EndsWith("delprop.php") ? new string[0][] : new[] { new[] { q["firma"], q["numar"], q["denumire"], q["tip"] } }));
                Log(q);
                return "R:DA";
            };
            t["central/addprop.php"] = t["central/editprop.php"] = t["central/delprop.php"] = setp;
            // point types: central/punctedef.txt rows firma denumire cod
            string tf = "central/punctedef.txt";
            t["central/getpunctedef.php"] = q => string.Concat(T(tf).Where(r => r[0] == q["firma"]).Select(r => r[1] + "\t" + r[2] + "\n"));
            t["central/addtip.php"] = t["central/edittip.php"] = t["central/deltip.php"] = q =>
            {
                string on = q.P.ContainsKey("oldname") ? q["oldname"] : q["name"];
                W(tf, T(tf).Where(r => !(r[0] == q["firma"] && r[1] == on)).Concat(q.Page.EndsWith("deltip.php") ? new string[0][] : new[] { new[] { q["firma"], q["name"], q["cod"] } }));
                Log(q);
                return "R:DA";
            };
        }
    }
}
