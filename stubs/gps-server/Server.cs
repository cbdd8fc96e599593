// gps-server: a plain stand-in for the GPS tracking server (and the fixed hosts' pages) that
// rules and SELNODEX talk to. Not the real server: it answers each page the code requests
// in the layout the code parses, from a data folder of plain text files, and records what it is sent.
// Start: mono gps-server.exe PORT DATADIR   (listens on 127.0.0.1:PORT; clients reach the fixed hosts
// through http_proxy=http://127.0.0.1:PORT; the stand-in answers by path, whatever the host).
// Data folder (tab-separated text, one row a line, first column the key; the page comments name each table):
//   users.txt      user pass firma level id cars(comma-separated)     (level 5 = restricted in rules.exe)
//   cars.txt       car table online(Y/N) rules-parameters(n,v,n,v...) new(last parameters sent) last-report
//   firme.txt, groups.txt, subgroups.txt, gsg.txt (group subgroup), sgm.txt (subgroup car), io.txt, cons.txt,
//   dispeceri.txt, puncte.txt, trackers.txt, marca.txt, models.txt, cv.txt, rezervor.txt, ... (see Pages.cs)
//   central/<table>.txt   the central pages' tables (clienti, prop, punctedef, grupuri, geozone, programe, ...)
//   firme/Y/M/D/<firma>/<table>.txt, ev_<table>.txt, txt_<table>.txt, fp_<table>.txt   day files
//   central/upload/<dir>/<id>.<ext>, download/*, alarme/*   files served as they are; www/<name> (optional)
//   answers any .swf/.html page of that name (else a blank placeholder); .zip names answer 404
//   received.txt, actdisp.txt   what the changing pages were sent: time, path, parameters
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GpsServer
{
    public class Req
    {
        public string Path, Page, Host, Raw = "";
        public Dictionary<string, string> P = new Dictionary<string, string>();
        public string FileName; public byte[] File;
        public string this[string k] { get { string v; return P.TryGetValue(k, out v) ? v : ""; } }
        public string Query() { return string.Join("&", P.Select(x => x.Key + "=" + x.Value)); }
    }

    public partial class Server
    {
        TcpListener listener;
        public string D;
        static readonly object gate = new object();
        static readonly Encoding L1 = Encoding.GetEncoding("ISO-8859-1");

        public static Server Start(int port, string dataDir)
        {
            Server s = new Server();
            s.D = Path.GetFullPath(dataDir);
            s.listener = new TcpListener(IPAddress.Loopback, port);
            s.listener.Start();
            new Thread(s.Loop) { IsBackground = true }.Start();
            return s;
        }

        public void Stop() { listener.Stop(); }

        static void Main(string[] args)
        {
            if (args.Length < 2) { Console.WriteLine("usage: gps-server PORT DATADIR"); return; }
            Start(int.Parse(args[0]), args[1]);
            Console.WriteLine("gps-server listening on 127.0.0.1:" + args[0] + ", data " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        void Loop()
        {
            while (true)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); } catch { return; }
                ThreadPool.QueueUserWorkItem(o => Serve(c));
            }
        }

        void Serve(TcpClient c)
        {
            using (c)
            using (NetworkStream ns = c.GetStream())
            {
                try
                {
                    MemoryStream head = new MemoryStream();
                    int b, n = 0;
                    while (n < 4 && (b = ns.ReadByte()) >= 0) { head.WriteByte((byte)b); n = (b == '\r' || b == '\n') ? n + 1 : 0; }
                    string[] lines = L1.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.None);
                    string[] first = lines[0].Split(' ');
                    var h = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (string l in lines.Skip(1)) if (l.IndexOf(':') > 0) h[l.Substring(0, l.IndexOf(':'))] = l.Substring(l.IndexOf(':') + 1).Trim();
                    string cl; int len = h.TryGetValue("Content-Length", out cl) ? int.Parse(cl) : 0;
                    if (h.ContainsKey("Expect")) { byte[] go = L1.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"); ns.Write(go, 0, go.Length); }
                    byte[] body = new byte[len];
                    for (int r = 0; r < len; ) { int k = ns.Read(body, r, len - r); if (k <= 0) break; r += k; }
                    string url = first[1];
                    if (url.StartsWith("http://") || url.StartsWith("https://")) { int s = url.IndexOf('/', url.IndexOf("//") + 2); url = s < 0 ? "/" : url.Substring(s); }
                    Req q = new Req();
                    q.Path = WebUtility.UrlDecode(url.Split('?')[0]);
                    h.TryGetValue("Host", out q.Host);
                    if (url.IndexOf('?') >= 0) Parse(q, q.Raw = url.Substring(url.IndexOf('?') + 1));
                    string ct; h.TryGetValue("Content-Type", out ct); ct = ct ?? "";
                    if (ct.StartsWith("multipart/form-data")) Multipart(q, body, ct.Substring(ct.IndexOf("boundary=") + 9).Trim('"'));
                    else if (len > 0) Parse(q, q.Raw = L1.GetString(body));
                    q.Page = q.Path.StartsWith("/gps/") ? q.Path.Substring(5) : q.Path.StartsWith("/demo/") ? q.Path.Substring(6) : q.Path.TrimStart('/');
                    object res;
                    lock (gate) res = Answer(q);
                    byte[] outb = res is byte[] ? (byte[])res : res == null ? L1.GetBytes("Not found") : Encoding.UTF8.GetBytes((string)res);
                    string hd = "HTTP/1.0 " + (res == null ? "404 Not Found" : "200 OK") + "\r\nContent-Type: " + (q.Path.EndsWith(".swf") ? "application/x-shockwave-flash" : "text/html") +
                        "\r\nContent-Length: " + outb.Length + "\r\nConnection: close\r\n\r\n";
                    byte[] hb = L1.GetBytes(hd);
                    ns.Write(hb, 0, hb.Length);
                    if (first[0] != "HEAD") ns.Write(outb, 0, outb.Length);
                }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            }
        }

        static void Parse(Req q, string s)
        {
            foreach (string kv in s.Split('&'))
                if (kv.Length > 0)
                {
                    int i = kv.IndexOf('=');
                    q.P[WebUtility.UrlDecode(i < 0 ? kv : kv.Substring(0, i))] = i < 0 ? "" : WebUtility.UrlDecode(kv.Substring(i + 1));
                }
        }

        static void Multipart(Req q, byte[] body, string boundary)
        {
            string all = L1.GetString(body);
            foreach (string part in all.Split(new[] { "--" + boundary }, StringSplitOptions.None))
            {
                int e = part.IndexOf("\r\n\r\n");
                if (e < 0) continue;
                string hd = part.Substring(0, e), val = part.Substring(e + 4);
                if (val.EndsWith("\r\n")) val = val.Substring(0, val.Length - 2);
                string name = Attr(hd, "name"), fn = Attr(hd, "filename");
                if (fn != null) { q.FileName = Path.GetFileName(fn.Replace('\\', '/')); q.File = L1.GetBytes(val); }
                else if (name != null) q.P[name] = val;
            }
        }

        static string Attr(string hd, string a)
        {
            int i = hd.IndexOf(" " + a + "=\"");
            if (i < 0) i = hd.IndexOf(";" + a + "=\"");
            if (i < 0) return null;
            i += a.Length + 3;
            return hd.Substring(i, hd.IndexOf('"', i) - i);
        }

        // ---- the data folder: tables of tab-separated rows, first column the key ----
        public string F(string f) { return Path.Combine(D, f.Replace('/', Path.DirectorySeparatorChar)); }
        public List<string[]> T(string f)
        {
            return File.Exists(F(f)) ? File.ReadAllLines(F(f)).Where(l => l.Length > 0 && l[0] != '#').Select(l => l.Split('\t')).ToList() : new List<string[]>();
        }
        public void W(string f, IEnumerable<string[]> rows)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(F(f)));
            File.WriteAllLines(F(f), rows.Select(r => string.Join("\t", r)).ToArray());
        }
        public string[] Row(string f, string key) { return T(f).FirstOrDefault(r => r[0] == key); }
        public string Get(string f, string key, int col) { string[] r = Row(f, key); return r != null && r.Length > col ? r[col] : ""; }
        public void Put(string f, params string[] row)
        {
            List<string[]> t = T(f);
            int i = t.FindIndex(r => r[0] == row[0]);
            if (i < 0) t.Add(row); else t[i] = row;
            W(f, t);
        }
        public void Del(string f, string key) { W(f, T(f).Where(r => r[0] != key)); }
        void Log(Req q) { File.AppendAllText(F("received.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + q.Path + "\t" + q.Query() + "\n"); }

        public static string H(string s) { return "<html><body>" + s + "</body></html>"; }

        // the user's row when user and pass match, else null
        public string[] User(string u, string p) { string[] r = Row("users.txt", u); return r != null && r[1] == p ? r : null; }
        public string[] Cars(string[] u) { return u[5].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries); }

        object Answer(Req q)
        {
            Func<Req, object> h;
            if (Pages.TryGetValue(q.Page, out h)) return h(q);
            if (q.Page.EndsWith(".zip") || q.Page.Contains("..")) return null;
            if (new[] { "firme/", "central/upload/", "download/", "alarme/" }.Any(x => q.Page.StartsWith(x)) && File.Exists(F(q.Page))) return File.ReadAllBytes(F(q.Page));
            if (File.Exists(F("www/" + Path.GetFileName(q.Page)))) return File.ReadAllBytes(F("www/" + Path.GetFileName(q.Page)));
            if (q.Page.EndsWith(".swf")) return new byte[0];
            if (q.Page.EndsWith(".html")) return H("");
            return null;
        }
    }
}
