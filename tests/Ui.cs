using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Test helpers: a working folder per test, the stand-in GPS server, form fields and modal dialogs.
static class Ui
{
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));

    // A fresh working folder with the given files of SELNODEX/data copied in, made the current directory.
    public static string WorkDir(params string[] dataFiles)
    {
        string d = Path.Combine(Path.GetTempPath(), "selnodex-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(d, "temp"));
        foreach (string f in dataFiles)
        {
            string src = Path.Combine(Root, "SELNODEX", "data", f);
            if (Directory.Exists(src)) CopyDir(src, Path.Combine(d, f));
            else { Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(d, f))); File.Copy(src, Path.Combine(d, f)); }
        }
        Directory.SetCurrentDirectory(d);
        return d;
    }

    // The stand-in GPS server on a free port of 127.0.0.1, over a copy of its data folder; returns the port.
    public static int Server(out GpsServer.Server server, out string data)
    {
        var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        l.Start();
        int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        data = Path.Combine(Path.GetTempPath(), "gps-data-" + Guid.NewGuid().ToString("N"));
        CopyDir(Path.Combine(Root, "stubs", "gps-server", "data"), data);
        server = GpsServer.Server.Start(port, data);
        return port;
    }

    // SELNODEX's main window started as Program.Main starts it, in a fresh working folder holding
    // SELNODEX/data, against the stand-in server (the fixed hosts reached through it as a proxy).
    // The modal dialogs of the start are read and closed into startDialogs.
    public static SELNODEX.Form1 Main(out GpsServer.Server server, out string data, out List<string> startDialogs, string pass = "demo", string lastbackup = null, string user = "demo")
    {
        int port = Server(out server, out data);
        System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("127.0.0.1", port);
        WorkDir();
        CopyDir(Path.Combine(Root, "SELNODEX", "data"), Directory.GetCurrentDirectory());
        string y = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
        SELNODEX.Form1 f = null;
        startDialogs = Modals(() => f = new SELNODEX.Form1("127.0.0.1:" + port, (lastbackup ?? y) + ";" + y + ";" + user + ";" + pass));
        Get<System.Timers.Timer>(f, "RefreshTimerD").Stop();
        return f;
    }

    static void CopyDir(string src, string dst)
    {
        Directory.CreateDirectory(dst);
        foreach (string f in Directory.GetFiles(src)) File.Copy(f, Path.Combine(dst, Path.GetFileName(f)), true);
        foreach (string s in Directory.GetDirectories(src)) CopyDir(s, Path.Combine(dst, Path.GetFileName(s)));
    }

    public static T Get<T>(object o, string name)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) return (T)f.GetValue(o);
        }
        throw new MissingFieldException(o.GetType().Name, name);
    }

    // Calls a method of the program's own code (most are internal).
    public static object Call(object o, string name, params object[] args)
    {
        return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(o, args);
    }

    // Clicks the named button the way a user does, through the handlers wired to it.
    public static void Click(object form, string button)
    {
        Get<Control>(form, button).GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(Get<Control>(form, button), new object[] { EventArgs.Empty });
    }

    // Runs act; each modal dialog opened meanwhile is read (caption and texts), handed to on from its own
    // message loop, and closed unless on returns true (it answered the dialog itself). A failure of on is
    // raised once act is done.
    public static List<string> Modals(Action act, Func<Form, bool> on = null)
    {
        var seen = new List<string>();
        var done = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        Exception err = null;
        var t = new Timer { Interval = 100 };
        t.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                if (f.Modal && !f.IsDisposed && done.Add(f))
                {
                    lock (seen) seen.Add(Texts(f));
                    f.BeginInvoke((Action)(() =>
                    {
                        bool kept = false;
                        try { kept = on != null && on(f); }
                        catch (Exception x) { err = err ?? x; }
                        if (!kept && !f.IsDisposed) f.Close();
                    }));
                }
        };
        t.Start();
        try { act(); }
        finally { t.Stop(); t.Dispose(); }
        if (err != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(err).Throw();
        return seen;
    }

    // Runs each statement on the test database, its values bound as @p0, @p1...; returns the last one's first value.
    public static string Sql(string sql, params object[] values)
    {
        object r = null;
        using (var c = new MySqlConnector.MySqlConnection("Server=127.0.0.1;Database=selnodex;User ID=selnodex;Password=selnodex"))
        {
            c.Open();
            foreach (string s in sql.Split(';').Where(x => x.Trim().Length > 0))
            {
                var q = new MySqlConnector.MySqlCommand(s, c);
                for (int i = 0; i < values.Length; i++) q.Parameters.AddWithValue("@p" + i, values[i]);
                r = q.ExecuteScalar();
            }
        }
        return Convert.ToString(r);
    }

    static string Texts(Control c)
    {
        string s = c.Text;
        FieldInfo m = c.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
        if (m != null) s += "|" + m.GetValue(c);
        foreach (Control k in c.Controls) s += "|" + Texts(k);
        return s;
    }
}
