/*
 * Exercises the map window and its report viewer end to end. Each test gets a main window from
 * Ui.Main, which runs against the local GPS server in a fresh working folder, so the relative
 * paths used here land there. The test then opens a Bucharest map and either clicks its buttons or
 * feeds it, through Raise, the FSCommand strings the Flash movie would send. Results are read back
 * from the files the program writes (temp/, goog/, capturi/, clienti.txt), from Flash variables,
 * and from the dialog texts Ui.Modals collects. The constructor seeds one day of backup and a map
 * list, and Dispose closes everything again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Windows.Forms;
using AxShockwaveFlashObjects;
using SELNODEX;
using Xunit;

// The Flash map window (Form_swf) opened from the main window, its map commands over
// a day of local backup, and the report viewer (Form_ie) they open.
public class MapWindowTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so these three come from Ui.Main once per test
    /// and are released in Dispose.
    /// </summary>
    GpsServer.Server server;
    string data;
    Form1 f;
    /// <summary>
    /// D and Z name the seeded day; Dir is where that day's backup lives, with month and day not
    /// zero-padded (5/14).
    /// </summary>
    static readonly DateTime D = new DateTime(2024, 5, 14);
    const string Z = "2024-05-14", Dir = "date/2024/5/14/";

    public MapWindowTests()
    {
        List<string> d;
        f = Ui.Main(out server, out data, out d);
        // The first name, Bucharest, is the one Map() opens; the map window then offers only the
        // other two, as the first test asserts.
        File.WriteAllText("harti.txt", "Bucharest\nEuropa\nCluj\n");
        // the shipped sample day, where the Backup window keeps it
        foreach (string n in new[] { "b01abc.txt", "ev_b01abc.txt" }) W(Dir + n, File.ReadAllText(Path.Combine(data, "firme/2024/5/14/DemoFirma", n)));
    }

    public void Dispose()
    {
        // Forms other than the main window are disposed from a copied list, because disposing a
        // form changes Application.OpenForms while it is being walked.
        foreach (Form o in Application.OpenForms.Cast<Form>().ToList()) if (o != f) o.Dispose();
        Ui.Get<System.Timers.Timer>(f, "RefreshTimerD").Stop(); f.Dispose(); server.Stop();
    }

    [Fact]
    public void MapOpensFromMainWindowSwitchesMapsAndLaunches()
    {
        Form_swf m = Map();
        string srv = "http://" + Ui.Get<string>(f, "server");
        // The map name goes under /gps/orase/, while Europa has its own path
        // (/gps/europa/hartae.swf).
        Assert.Equal(srv + "/gps/orase/Bucharest/hartag.swf", Flash(m).Movie);
        Assert.Equal(new[] { "generic", "Magazin", "FP" }, Ui.Get<ListView>(m, "lst_tip").Items.Cast<ListViewItem>().Select(i => i.Text));
        Assert.Equal(new[] { "Europa", "Cluj" }, Ui.Get<ComboBox>(m, "harti").Items.Cast<string>());
        // xpButton1 opens a new map window for the name in this window's harti combo; Opened picks
        // out the window that was not open before the click.
        Form_swf e = Opened(() => Ui.Click(m, "xpButton1"));
        Assert.Equal(srv + "/gps/europa/hartae.swf", Flash(e).Movie);
        Ui.Get<ComboBox>(e, "harti").Text = "Cluj";
        Assert.Equal(srv + "/gps/orase/Cluj/hartag.swf", Flash(Opened(() => Ui.Click(e, "xpButton1"))).Movie);
        foreach (string b in new[] { "button6", "geofencing", "button2", "button1" }) Ui.Modals(() => Ui.Click(m, b));
        // OpenForms now holds the main window and three map windows (Bucharest, Europa, Cluj), so
        // Skip(4) leaves the four windows the buttons opened, in click order.
        Assert.Equal(new[] { "EditGroup", "geof", "Backup", "geofpuncte" }, Application.OpenForms.Cast<Form>().Skip(4).Select(o => o.GetType().Name));
        Assert.Same(f, Ui.Get<Form1>(Application.OpenForms.OfType<Backup>().Single(), "parinte"));
        Assert.StartsWith("Fuel consumption", Ui.Modals(() => Ui.Click(m, "button3"))[0]);
        // button5 closes the map window.
        Ui.Click(m, "button5");
        Assert.True(m.IsDisposed);
    }

    [Fact]
    public void ReportsFromTheBackupThroughMapCommands()
    {
        Form_swf m = Map();
        // From 00:00:00 to 23:59:59 covers the whole seeded day; q is reused below for the street
        // report.
        string q = Q(T(D, "00_00_00"), T(D, "23_59_59"));
        Ui.Modals(() => Raise(m, "raport", q));
        string r = File.ReadAllText("temp/raport.html");
        Assert.Contains("Masina <b>B-01-ABC", r);
        Assert.Contains("30m 30s", r);
        string[] st = File.ReadAllLines("temp/stationari.txt");
        // st[1] is the 08:15:00–08:45:30 stop: 30 × 60 + 30 = 1830 seconds, which is the 30m 30s
        // the report shows.
        Assert.Equal(3, st.Length);
        Assert.StartsWith("Bucharest\tB-01-ABC\t", st[1]);
        Assert.Contains("\t1830\t" + Z + " 08:15:00\t" + Z + " 08:45:30\t", st[1]);
        // The viewer opens the local report file by its full path rather than a server URL.
        Assert.Equal(Path.Combine(Directory.GetCurrentDirectory(), "temp", "raport.html"), Browser(Application.OpenForms.OfType<Form_ie>().Last()).LocationURL);

        // a sale (event 92), which the shipped day lacks
        File.AppendAllText(Dir + "ev_b01abc.txt", "10:00:00\t92\t0\tvzz(a#C1#P1~2~5#10)\n");
        // The appended event names client C1 and product P1 by code; these two files give their
        // names. The report shows quantity 2, discount 5 and total discount 10 from that same
        // line.
        W("sales/clvanz.txt", "C1\tClient Unu\n");
        W("sales/prodvanz.txt", "P1\tPaine\n");
        Ui.Modals(() => Raise(m, "raport_io", Q(T(D, "00_00_00"), T(D, "23_59_59"))));
        r = File.ReadAllText("temp/raport.html");
        Assert.Contains("Client Unu<br>Paine - 2 buc., discount 5<br>discount total: 10", r);
        Assert.Contains("<tr><td>Motor</td><td align='right'>1h 5m 0s</td>", r);
        Assert.Contains(">Movement alarm<", r);

        // a second fix close to the one before it on the street, as the shipped day has only at 08:00:30
        File.AppendAllText(Dir + "b01abc.txt", "13\t10:05:00\t44260400\t26050400\t12\t45~~\n");
        // a and b are projected by the map's own code. The street written below runs from a −
        // (dx,dy) to b + (dx,dy), followed by the coefficients dy, −dx and dx·a.y − dy·a.x of a
        // line. That line gives zero at a (dy·a.x − dx·a.y + dx·a.y − dy·a.x = 0) and at b (dy·dx
        // − dx·dy = 0).
        double[] a = Xy(m, "44260000", "26050000"), b = Xy(m, "44261200", "26051200");
        double dx = b[0] - a[0], dy = b[1] - a[1];
        string strada = "1\t" + (a[0] - dx) + "\t" + (a[1] - dy) + "\t" + (b[0] + dx) + "\t" + (b[1] + dy) + "\t" + dy + "\t" + (-dx) + "\t" + (dx * a[1] - dy * a[0]) + "\tStrada Mare\n";
        // The street is written into the cell file of every fix in the day's backup, so each fix's
        // lookup finds it. The cell index is ceil((p + 76800) / 3840): for example p = 0 gives
        // r_20, and p = 100 gives ceil(20.03) = r_21.
        foreach (string l in File.ReadAllLines(Dir + "b01abc.txt"))
        {
            double[] p = Xy(m, l.Split('\t')[2], l.Split('\t')[3]);
            W("structura/Bucharest/r_" + Math.Ceiling((p[0] + 76800) / 3840) + "/c_" + Math.Ceiling((p[1] + 76800) / 3840) + ".txt", strada);
        }
        // Swapping the page name in the command turns the stop report into the street report.
        Ui.Modals(() => Raise(m, "raport_strazi", q.Replace("cauta2", "cautastrazi")));
        r = File.ReadAllText("temp/raport.html");
        // The fixes at 08:00:30 and 10:05:00 must both appear, in that order, before the street
        // name.
        Assert.Matches(Z + " 08:00:30<.*" + Z + " 10:05:00<.*>Strada Mare<", r);
    }

    [Fact]
    public void ReportsReachingTodayAskTheServer()
    {
        Form_swf m = Map();
        // A period that runs from the seeded day into today is refused with a dialog.
        Assert.Contains("The time interval contain", Ui.Modals(() => Raise(m, "raport", Q(T(D, "00_00_00"), T(DateTime.Today, "12_00_00"))))[0]);
        string q = Q(T(DateTime.Today, "00_00_00"), T(DateTime.Today, "12_00_00"));
        // A period inside today is not built locally. The viewer opens the command URL itself, and
        // no report file is written.
        Ui.Modals(() => Raise(m, "raport", q));
        Assert.Equal(q, Browser(Application.OpenForms.OfType<Form_ie>().Single()).LocationURL);
        Assert.False(File.Exists("temp/raport.html"));
    }

    [Fact]
    public void ReplayOfStopsAndMovesGoesToTheMap()
    {
        Form_swf m = Map();
        // Each Firma5 element pairs a start time with a duration in seconds; for example 08:10:00
        // plus 2100 seconds ends at 08:45:00.
        Ui.Modals(() => Raise(m, "vizualizare", Q(T(D, "00_00_00"), T(D, "23_59_59"))));
        Assert.Equal(new[] { "07:00:00 3600", "08:10:00 2100", "08:45:30 570", "08:56:00 3840" }, XDocument.Load("temp/firme.xml").Descendants("Firma5").Select(s => s.Element("ora").Value + " " + s.Element("durata").Value));
        // The same XML is handed to the movie in _root.temp, and _root.varxml is set to gata.
        Assert.Contains("<Firma5>", Flash(m).GetVariable("_root.temp"));
        Assert.Equal("gata", Flash(m).GetVariable("_root.varxml"));
    }

    [Fact]
    public void ClientPointsAndEventsGoToTheMap()
    {
        Form_swf m = Map();
        // xpButton3 shows the point type list; checking its first entry makes xpButton4 write the
        // points of that type to temp/puncte.xml.
        Ui.Click(m, "xpButton3");
        ListView tip = Ui.Get<ListView>(m, "lst_tip");
        Assert.True(tip.Visible);
        tip.Items[0].Checked = true;
        Ui.Modals(() => Ui.Click(m, "xpButton4"));
        XElement p = XDocument.Load("temp/puncte.xml").Descendants("Punct001").Single();
        Assert.Equal("Magazin Central", p.Element("Nume").Value);
        Assert.Equal("-2148", p.Element("X").Value);
        Assert.Equal("gata", Flash(m).GetVariable("_root.puncte"));

        // Of these three rows, only the 08:00:00 Motor row is expected back; the 19:00:00 row lies
        // outside the 07:00–18:00 period sent next.
        W("conflicte/zile/2024/5/14/temp/raport_io.txt", Z + "\tB-01-ABC\t08:00:00\tMotor\tinchis\t44g26m0s\t26g6m0s\n" +
            Z + "\tB-01-ABC\t08:15:00\tBenzina\tinchis\t44g26m12s\t26g6m12s\n" + Z + "\tB-01-ABC\t19:00:00\tMotor\tdeschis\t44g26m12s\t26g6m12s\n");
        // cereruta raises no dialog; it sets the period and car that later clicks use.
        Raise(m, "cereruta", Q(T(D, "07_00_00"), T(D, "18_00_00")));
        Ui.Click(m, "xpButton5");
        Ui.Get<ListView>(m, "lst_ev").Items[0].Checked = true;
        Ui.Modals(() => Ui.Click(m, "xpButton6"));
        XElement e = XDocument.Load("temp/events.xml").Descendants("Events").Elements().Single();
        Assert.Equal("Event0", e.Name.LocalName);
        Assert.Equal("Motor inchis", e.Element("Telefon").Value);
        Assert.Equal("B-01-ABC", e.Element("Nume").Value);
        // Building the events also leaves pozitii_io.tmp in the day's backup folder.
        Assert.True(File.Exists(Dir + "pozitii_io.tmp"));
        Assert.Equal("gata", Flash(m).GetVariable("_root.evente"));

        // a saved day with positions but no event file shows no events
        W("date/2024/5/13/b01abc.txt", File.ReadAllText(Dir + "b01abc.txt"));
        Raise(m, "cereruta", Q(T(D.AddDays(-1), "07_00_00"), T(D.AddDays(-1), "18_00_00")));
        Ui.Modals(() => Ui.Click(m, "xpButton6"));
        Assert.Empty(XDocument.Load("temp/events.xml").Descendants("Events").Elements());
    }

    [Fact]
    public void MapViewsNeedOneCarOnOneDay()
    {
        Form_swf m = Map();
        // No cereruta has been sent yet, so xpButton6 has no single car and asks for one.
        Assert.Contains("you must choose a single car", Ui.Modals(() => Ui.Click(m, "xpButton6"))[0]);
        Raise(m, "cereruta", Q(T(D.AddDays(-1), "07_00_00"), T(D.AddDays(-1), "18_00_00")));
        // This test writes nothing for the day before, so xpButton6 finds no backup for it.
        Assert.Contains("You have no backup on this day", Ui.Modals(() => Ui.Click(m, "xpButton6"))[0]);
        Raise(m, "cereruta", Q(T(DateTime.Today, "07_00_00"), T(DateTime.Today, "18_00_00")));
        Ui.Get<ListView>(m, "lst_ev").Items[0].Checked = true;
        // For today nothing is read from backup. The request string is put in _root.temp2 for the
        // movie instead.
        Ui.Click(m, "xpButton6");
        Assert.StartsWith("evenimente;dela=" + T(DateTime.Today, "07_00_00") + "&", Flash(m).GetVariable("_root.temp2"));
        Assert.Contains("&tip_cerere=6&tips=1000&rand_dom=", Flash(m).GetVariable("_root.temp2"));
        // A period starting at 00:00:00 today passes without any dialog.
        Raise(m, "cereruta", Q(T(DateTime.Today, "00_00_00"), T(DateTime.Today, "18_00_00")));
        Assert.Empty(Ui.Modals(() => Ui.Click(m, "xpButton6")));
        Assert.StartsWith("evenimente;dela=" + T(DateTime.Today, "00_00_00") + "&", Flash(m).GetVariable("_root.temp2"));
        // Moving panala one day past dela makes the period span two days, which xpButton4 refuses.
        Raise(m, "cereruta", Q(T(D, "07_00_00"), T(D, "18_00_00")).Replace("panala=" + Z, "panala=" + D.AddDays(1).ToString("yyyy-MM-dd")));
        Ui.Click(m, "xpButton3");
        Ui.Get<ListView>(m, "lst_tip").Items[2].Checked = true;
        Assert.Contains("only a single car\nand into one day interval", Ui.Modals(() => Ui.Click(m, "xpButton4"))[0]);
    }

    [Fact]
    public void GoogleEarthExportAndAStopBecomesAClientPoint()
    {
        Form_swf m = Map();
        // A Win32Exception raised during the export is swallowed, because the checks below only
        // read goog/traseu.kml.
        try { Ui.Modals(() => Raise(m, "google", "--pozitii--\nB-01-ABC\t08:00:00\t0\t159948\t93960\t08:05:00\t12\t159966\t93966--puncte--\n" +
            "Magazin Central\tgeneric\tStr. Lipscani 1\t-\t-2148\t6366--evenimente--\nB-01-ABC\tMotor\tinchis\t08:00:00\t-2148\t6366")); }
        catch (System.ComponentModel.Win32Exception) { }
        string k = File.ReadAllText("goog/traseu.kml");
        Assert.Contains("<name>P2</name>", k);
        Assert.Contains("Deplasare cu 43.2 Km/h", k);
        // The point and the event each give exactly one placemark, and the event's uses the motor
        // icon.
        Assert.Single(Regex.Matches(k, "<name>Magazin Central</name>").Cast<Match>());
        Assert.Single(Regex.Matches(k, "/image/GIF/motor.gif").Cast<Match>());

        // With Punct4 as the last point, the stop saved next becomes Punct5.
        File.AppendAllText("clienti.txt", "Punct4\tBucharest\t-#-\t0\t0\t50\t120\t-\tgeneric\t159948\t93960\t\t\t\t\t\t\t\t\t\t\n");
        // The detalii command opens a dialog that Answer confirms with Save. The 3900-second stop
        // starting at 08:15:00 is recorded as 08:15:00~3900s.
        Answer(() => Raise(m, "detalii", "B-01-ABC\t0\t3900\tB-01-ABC\t08:15:00\t-\t-\t159972\t93972"), "Save");
        // After saving, the movie is told to go to the point's x~y position.
        Assert.Equal("gotopoz", Flash(m).GetVariable("_root.temp2"));
        Assert.Equal("159972~93972", Flash(m).GetVariable("_root.temp"));
        string c = File.ReadAllLines("clienti.txt").Last();
        Assert.StartsWith("Punct5\tRomania\tBucuresti#\t", c);
        Assert.Contains("\t50\t120\tB-01-ABC(08:15:00~3900s)\tgeneric\t159972\t93972\t", c);
    }

    [Fact]
    public void SnapshotOfTheMapIsSavedAsTif()
    {
        Form_swf m = Map();
        // capturi must exist before the click. xpButton10 writes one .tif there and names it in a
        // dialog.
        Directory.CreateDirectory("capturi");
        List<string> d = Ui.Modals(() => Ui.Click(m, "xpButton10"));
        string t = Directory.GetFiles("capturi", "*.tif").Single();
        Assert.Contains(Path.GetFileName(t), d[0]);
        using (System.Drawing.Image i = System.Drawing.Image.FromFile(t))
        {
            Assert.Equal(System.Drawing.Imaging.ImageFormat.Tiff.Guid, i.RawFormat.Guid);
            Assert.Equal(i.Width, i.Height);
        }
    }

    [Fact]
    public void ReportViewerCapturesStopsAsClientPointsAndKml()
    {
        // With Punct1 as the last point, the stop saved through the viewer becomes Punct2.
        File.AppendAllText("clienti.txt", "Punct1\tBucharest\t-#-\t0\t0\t50\t120\t-\tgeneric\t159948\t93960\t\t\t\t\t\t\t\t\t\t\n");
        Form_swf m = Map();
        Ui.Modals(() => Raise(m, "raport", Q(T(D, "00_00_00"), T(D, "23_59_59"))));
        Form_ie ie = Application.OpenForms.OfType<Form_ie>().Single();
        object ext;
        ((mshtml.HTMLDocumentClass)Browser(ie).Document).UIHandler.GetExternal(out ext);
        Answer(() => ((IPopulateWindow)ext).PopulateWindow("Stationare;" + Z + " 08:15:00;" + Z + " 08:45:30"), "Save");
        string c = File.ReadAllLines("clienti.txt").Last();
        Assert.StartsWith("Punct2\tRomania\t", c);
        Assert.Contains("\tB-01-ABC(" + Z + " 08:15:00~" + Z + " 08:45:30)\tgeneric\t", c);

        // With nms at 2000, the exported KML holds exactly two placemarks.
        Ui.Get<NumericUpDown>(ie, "nms").Value = 2000;
        Assert.Contains("GoogleEarth", Ui.Modals(() => Ui.Click(ie, "xpButton1"))[0]);
        string k = File.ReadAllText("goog/stationari.kml");
        Assert.Equal(2, k.Split(new[] { "<Placemark>" }, StringSplitOptions.None).Length - 1);

        // button1, confirmed with Yes, adds points for the report's stops. The last one covers
        // 09:05:00–10:00:00, which is 55 × 60 = 3300 seconds.
        Assert.Contains("The point was added!", Answer(() => Ui.Click(ie, "button1"), "Yes").Last());
        c = File.ReadAllLines("clienti.txt").Last();
        Assert.StartsWith("Punct4\tBucharest\t-#-\t", c);
        Assert.EndsWith("\t50\t3300\tB-01-ABC;" + Z + " 09:05:00;" + Z + " 10:00:00\tgeneric\t159960\t93900\t\t\t\t\t\t\t1\t\t\t", c);
        // The stop file is deleted once saved, so a second press only reports that the points were
        // already saved.
        Assert.False(File.Exists("temp/stationari.txt"));
        Assert.Contains("You already saved these points", Answer(() => Ui.Click(ie, "button1"), "Yes").Last());
    }

    // The map's command as the movie sends it: the server's search page with the period, the map
    // box (packed lat/lon) and the car.
    string Q(string from, string to)
    {
        // Tests pick other report kinds by replacing cauta2 in this string, as the street report
        // does with cautastrazi.
        return "http://" + Ui.Get<string>(f, "server") + "/gps/cauta2?dela=" + from + "&panala=" + to +
            "&lat_min=0&lat_max=99999999&long_min=0&long_max=99999999&Id_user=7&Id_grup=1&Id_subgrup=1&nr_masina=B-01-ABC";
    }

    /// <summary>
    /// For example, T(D, "07_00_00") gives "2024-05-14~07_00_00".
    /// </summary>
    static string T(DateTime d, string hms) { return d.ToString("yyyy-MM-dd") + "~" + hms; }

    Form_swf Map()
    {
        // The main window opens a map for the name in its own harti combo.
        Ui.Get<ComboBox>(f, "harti").Text = "Bucharest";
        return Opened(() => Ui.Click(f, "xpButton1"));
    }

    static Form_swf Opened(Action act)
    {
        // OpenForms keeps opening order, so the last Form_swf not present before the action is the
        // one the action opened.
        var before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        Ui.Modals(act);
        return Application.OpenForms.OfType<Form_swf>().Last(o => !before.Contains(o));
    }

    static AxShockwaveFlash Flash(Form_swf m) { return Ui.Get<AxShockwaveFlash>(m, "axShockwaveFlash1"); }

    static void Raise(Form_swf m, string command, string args)
    {
        // This fires the control's FSCommand event as if the movie had sent it, so the map's
        // handler runs inside this call.
        Flash(m).RaiseOnFSCommand(Flash(m), new _IShockwaveFlashEvents_FSCommandEvent(command, args));
    }

    static AxSHDocVw.AxWebBrowser Browser(Form_ie ie) { return Ui.Get<AxSHDocVw.AxWebBrowser>(ie, "axWebBrowser1"); }

    // The map's own projection of a packed lat/lon.
    static double[] Xy(Form_swf m, string lat, string lon)
    {
        // ll_s converts each packed value, and xy_from_latlon projects the pair onto the named
        // map; both are reached by reflection.
        return (double[])Ui.Call(m, "xy_from_latlon", "Bucharest", Ui.Call(m, "ll_s", lat), Ui.Call(m, "ll_s", lon));
    }

    // Ui.Modals that presses the button of that caption in each dialog that has one.
    static List<string> Answer(Action act, string button)
    {
        return Ui.Modals(act, d =>
        {
            // The & is stripped because WinForms uses it to mark a mnemonic, so "&Save" matches
            // "Save". Returning true tells Ui.Modals the dialog was answered, and dialogs without
            // the button are closed.
            Control b = All(d).FirstOrDefault(c => c is Button && c.Text.Replace("&", "") == button);
            if (b != null) ((Button)b).PerformClick();
            return b != null;
        });
    }

    /// <summary>
    /// Flattens the control tree depth-first, each control before its children.
    /// </summary>
    static IEnumerable<Control> All(Control c) { return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k))); }

    static void W(string path, string text)
    {
        // File.WriteAllText does not create missing folders, so the folder chain is made first.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        File.WriteAllText(path, text);
    }
}
