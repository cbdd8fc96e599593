using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Issue 10: a day backed up from the Backup window, then read by the route-sheet window's reports
// (stops at a group's points with the km between them, sensors at the stops, exceptions).
public class DerivedReportsTests : IDisposable
{
    GpsServer.Server server;
    string data;
    SELNODEX.Form1 f;

    public void Dispose()
    {
        foreach (Form o in Application.OpenForms.Cast<Form>().Where(o => o != f).ToList()) o.Dispose();
        if (f != null) { Ui.Get<System.Timers.Timer>(f, "RefreshTimerD").Stop(); f.Dispose(); }
        server.Stop();
    }

    [Fact]
    public void BackedUpDayShowsItsStopsMovesSensorsAndExceptionsInTheReports()
    {
        List<string> d;
        f = Ui.Main(out server, out data, out d);
        string day = Path.Combine(data, "firme/2024/3/4/DemoFirma/");
        Directory.CreateDirectory(day);
        File.WriteAllText(day + "b01abc.txt", Poz);
        File.WriteAllText(day + "ev_b01abc.txt", Ev);
        File.WriteAllText(day + "txt_b01abc.txt", "");
        File.WriteAllText("clienti.txt", "Client1\tBucuresti\tBucuresti#Str. A 1\t100\t200\t021\t072\tval;09:00;12:00\tClient\t160020\t93960\n");
        File.WriteAllText("masini_io.txt", "B-01-ABC\tI#1#Motor#deschis#0~I#7#Marfa#deschis#0\n");
        File.WriteAllText("conflicte/io.txt", "I7\tMarfa\tDA\tpunct\tG1\tBucuresti\tClient1\tin afara punctului\t0\tMonday\t00:00:00\t23:59:59\t1\t-\t-\n");
        File.WriteAllText("conflicte/generale.txt", "VL\t80\tMonday\t00:00:00\t23:59:59\t1\t-\t-\n");
        Directory.CreateDirectory("orare/zile/2024/3");
        File.WriteAllText("orare/zile/2024/3/4.txt", "B-01-ABC\tIon Pop\t06:00\t18:00\n");
        // the backup of 2024-03-04 for B-01-ABC, from the main window's Backup button
        File.WriteAllText("server.txt", "Demo\t203.0.113.10\n");
        Ui.Click(f, "button2");
        SELNODEX.Backup b = Application.OpenForms.OfType<SELNODEX.Backup>().Single();
        Ui.Get<TextBox>(b, "user").Text = Ui.Get<TextBox>(b, "pass").Text = "demo";
        Ui.Modals(() => Ui.Click(b, "button1"));
        Ui.Get<ListView>(b, "listView1").Items[1].Checked = Ui.Get<ListView>(b, "listView1").Items[2].Checked = false;
        Ui.Get<DateTimePicker>(b, "from").Value = Ui.Get<DateTimePicker>(b, "to").Value = new DateTime(2024, 3, 4);
        Assert.Contains("Backup complete", RunBackup(b));
        // the route-sheet window: a group of two points, home (A) and Client1
        Assert.Empty(Ui.Modals(() => Ui.Click(f, "button4")));
        SELNODEX.FP fp = Application.OpenForms.OfType<SELNODEX.FP>().Single();
        Func<double, double, string> xy = (la, lo) => string.Join("\t", ((double[])Ui.Call(fp, "xy_from_latlon", "Romania", la, lo)).Select(v => v.ToString("R")));
        File.WriteAllText("points/G1.txt", "Home\tRomania\tA\t" + xy(159960, 93900) + "\t100\t600\nClient1\tRomania\tB\t" + xy(160020, 93960) + "\t100\t600\n");
        Tab(fp, "Point groups");
        Ui.Get<ComboBox>(fp, "points_group").Text = "G1";
        Ui.Get<ListView>(fp, "points_car").Items[0].Checked = true;
        Ui.Get<DateTimePicker>(fp, "points_from").Value = new DateTime(2024, 3, 4);
        Ui.Get<DateTimePicker>(fp, "points_to").Value = new DateTime(2024, 3, 4, 23, 0, 0);
        // (1) stops: the visits of each point; the trip sheet adds the km driven between them
        Ui.Click(fp, "points_get");
        Assert.Equal(new[] { "Client1|Romania|B|1|B-01-ABC: 2024-03-04([08:15:00...08:45:30]30m 30s)",
            "Home|Romania|A|2|B-01-ABC: 2024-03-04([07:00:00...08:00:30]1h 0m 30s)~B-01-ABC: 2024-03-04([09:05:00...10:00:00]55m 0s)" }, Ui.Get<ListView>(fp, "points_list").Items.Cast<ListViewItem>().Select(Row));
        Ui.Click(fp, "xpButton44");
        string h = File.ReadAllText("temp/raportare.html");
        Assert.Contains("<td>Client1</td><td>30m 30s{160020,93960}</td><td>2,162 Km</td><td>2,162 Km</td>", h);
        Assert.Contains("<td>Home</td><td>55m 0s{159960,93900}</td><td>1,82 Km</td><td>3,982 Km</td>", h);
        // (3) sensors: the cargo door opened and closed during the stop at Client1
        Ui.Get<ListView>(fp, "senzori").Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "Marfa").Checked = true;
        Ui.Click(fp, "xpButton46");
        Assert.Contains("<td>08:15:00<->08:45:30<br>30m 30s</td><td>08:20:00 - deschis<br>08:25:00 - inchis<br>Inchis: 00:25:30<br>Deschis: 00:05:00</td>", File.ReadAllText("temp/raportare.html"));
        // (2) exceptions: the cargo door opened outside the points, and the speeding
        Tab(fp, "Conflict");
        foreach (int n in new[] { 3, 6 })
        {
            Ui.Get<ComboBox>(fp, "tip_raport").SelectedIndex = n - 1;
            Ui.Get<DateTimePicker>(fp, "from" + n).Value = new DateTime(2024, 3, 4);
            Ui.Get<DateTimePicker>(fp, "to" + n).Value = new DateTime(2024, 3, 4, 23, 0, 0);
            Ui.Get<ComboBox>(fp, "car" + n).Text = "B-01-ABC";
            Assert.Empty(Ui.Modals(() => Ui.Click(fp, "get" + n)));
        }
        Assert.Equal("2024-03-04|B-01-ABC|Ion Pop|08:56:30|44g26m22.67s~26g5m22.67s~I7~Marfa~G1|Usa de marfa s-a deschis in afara punctelor de lucru la 08:56:30~44g26m22.67s~26g5m22.67s|;Bucuresti;",
            Row(Ui.Get<ListView>(fp, "raport3").Items.Cast<ListViewItem>().Single()));
        Assert.Contains("Masina a depasit viteza legala de 80 km/h, maxim 90 km/h</font>", File.ReadAllText("conflicte/selectii/selectie6.html"));
        Assert.Equal("08:05:00", Ui.Get<ListView>(fp, "raport6").Items.Cast<ListViewItem>().Single().SubItems[3].Text);
    }

    // The sample day 2024-03-04 (a Monday) of car b01abc, as in MainWindowTests: home, a drive reaching 90 km/h,
    // Client1, a drive, a one-minute stop, a drive, home; Motor and Marfa (I7) changes and a module alarm.
    const string Poz = "1\t07:00:00\t44260000\t26050000\t0\t90~~\n2\t08:00:00\t44260000\t26050000\t0\t90~~\n3\t08:00:30\t44260500\t26050500\t15\t45~~\n" +
        "4\t08:05:00\t44263000\t26053000\t25\t45~~\n5\t08:10:00\t44266000\t26056000\t15\t45~~\n6\t08:15:00\t44270000\t26060000\t0\t45~~\n" +
        "7\t08:45:00\t44270000\t26060000\t0\t45~~\n8\t08:45:30\t44268000\t26058000\t12\t225~~\n9\t08:55:00\t44264000\t26054000\t0\t225~~\n" +
        "10\t08:56:00\t44264000\t26054000\t10\t225~~\n11\t09:05:00\t44260000\t26050000\t0\t225~~\n12\t10:00:00\t44260000\t26050000\t0\t225~~\n";
    const string Ev = "08:02:00\t1\t0\n08:20:00\t7\t0\n08:25:00\t7\t1\n08:56:30\t7\t0\n08:58:00\t7\t1\n09:30:00\t62\t0\n";

    static string Row(ListViewItem i) { return string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)); }
    static void Tab(Form fp, string text) { var t = Ui.Get<TabControl>(fp, "tbpControl"); t.SelectedTab = t.TabPages.Cast<TabPage>().Single(p => p.Text == text); }

    // Starts the download thread as the button does, pumping messages until it ends; the thread's closing
    // message box is read and closed from its own thread (as MainWindowTests.Drive does).
    static string RunBackup(SELNODEX.Backup b)
    {
        var seen = new List<string>();
        var done = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        MethodInfo texts = typeof(Ui).GetMethod("Texts", BindingFlags.Static | BindingFlags.NonPublic);
        var t = new System.Windows.Forms.Timer { Interval = 100 };
        t.Tick += (s, e) =>
        {
            foreach (Form m in Application.OpenForms.Cast<Form>().ToList())
                if (!done.Contains(m) && m.Modal && !m.IsDisposed)
                {
                    done.Add(m);
                    lock (seen) seen.Add((string)texts.Invoke(null, new object[] { m }));
                    m.BeginInvoke((Action)(() => m.Close()));
                }
        };
        t.Start();
        try
        {
            Ui.Click(b, "button2");
            for (DateTime end = DateTime.Now.AddSeconds(30); DateTime.Now < end && (Ui.Get<Thread>(b, "myThread").IsAlive || !seen.Any(x => x.Contains("Backup complete"))); Thread.Sleep(20))
                Application.DoEvents();
        }
        finally { t.Stop(); t.Dispose(); }
        return string.Join("\n", seen);
    }
}
