using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The shipped sample day 2024-05-14 (a Tuesday) of B-01-ABC backed up from the Backup window:
// the day reports it derives, then the route-sheet window's reports on them (stops at a group's points with
// the km between them, sensors at the stops, exceptions). The day: home, a drive reaching 90 km/h, Client1,
// a drive, a one-minute stop where the cargo door (I7) opens, a drive, home; a module alarm.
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
        File.WriteAllText("clienti.txt", "Client1\tBucuresti\tBucuresti#Str. A 1\t100\t200\t021\t072\tval;09:00;12:00\tClient\t160020\t93960\n");
        File.WriteAllText("conflicte/io.txt", "I7\tMarfa\tDA\tpunct\tG1\tBucuresti\tClient1\tin afara punctului\t0\tTuesday\t00:00:00\t23:59:59\t1\t-\t-\n");
        File.WriteAllText("conflicte/generale.txt", "VL\t80\tTuesday\t00:00:00\t23:59:59\t1\t-\t-\n");
        Directory.CreateDirectory("SELNODEX/2024/5");
        File.WriteAllText("SELNODEX/2024/5/14.txt", "Client1\tBucuresti\tBucuresti#Str. A 1\t09:00:00\t12:00:00\tB-01-ABC\tIon Pop\tI7=Marfa - DA\t-\t-\t\t100\t200\t021\t072\n");
        Directory.CreateDirectory("orare/zile/2024/5");
        File.WriteAllText("orare/zile/2024/5/14.txt", "B-01-ABC\tIon Pop\t06:00\t18:00\n");
        // the backup of 2024-05-14 for B-01-ABC, from the main window's Backup button
        SELNODEX.Backup b = MainWindowTests.OpenBackup(f);
        MainWindowTests.LogIn(b, "demo");
        Ui.Get<ListView>(b, "listView1").Items[1].Checked = Ui.Get<ListView>(b, "listView1").Items[2].Checked = false;
        Ui.Get<DateTimePicker>(b, "from").Value = Ui.Get<DateTimePicker>(b, "to").Value = new DateTime(2024, 5, 14);
        Assert.Contains("Backup complete", MainWindowTests.RunBackup(b));
        Func<string, string[]> rap = n => File.ReadAllLines("conflicte/zile/2024/5/14/temp/raport_" + n + ".txt");
        string z = "2024-05-14\tb01abc\t";
        Assert.Equal(new[] { "stationare", "deplasare", "stationare", "deplasare", "oprire", "deplasare", "stationare" }, rap("deplasare").Select(l => l.Split('\t')[2]).ToArray());
        Assert.Equal(z + "oprire\t1m 0s\t08:55:00\t08:56:00\t159984\t93924\t60", rap("deplasare")[4]);
        Assert.Equal(z + "08:00:00\tMotor\tinchis\t44g26m0s\t26g5m0s", rap("io")[0]);
        Assert.Equal(new[] { z + "09:30:00\tMovement alarm\t-\t44g26m0s\t26g5m0s" }, rap("mo"));
        Assert.Contains(z + "Distanta totala parcursa\t4261", rap("global"));
        Assert.Contains(z + "Viteza totala maxima\tkm/h\t90", rap("global"));
        Assert.EndsWith("\tPunctul Client1 a fost vizitat la alta ora", rap("conflicte")[2]);
        // the route-sheet window: a group of two points, home (A) and Client1
        Assert.Empty(Ui.Modals(() => Ui.Click(f, "button4")));
        SELNODEX.FP fp = Application.OpenForms.OfType<SELNODEX.FP>().Single();
        Func<double, double, string> xy = (la, lo) => string.Join("\t", ((double[])Ui.Call(fp, "xy_from_latlon", "Romania", la, lo)).Select(v => v.ToString("R")));
        File.WriteAllText("points/G1.txt", "Home\tRomania\tA\t" + xy(159960, 93900) + "\t100\t600\nClient1\tRomania\tB\t" + xy(160020, 93960) + "\t100\t600\n");
        Tab(fp, "Point groups");
        Ui.Get<ComboBox>(fp, "points_group").Text = "G1";
        Ui.Get<ListView>(fp, "points_car").Items[0].Checked = true;
        Ui.Get<DateTimePicker>(fp, "points_from").Value = new DateTime(2024, 5, 14);
        Ui.Get<DateTimePicker>(fp, "points_to").Value = new DateTime(2024, 5, 14, 23, 0, 0);
        // stops: the visits of each point; the trip sheet adds the km driven between them
        Ui.Click(fp, "points_get");
        Assert.Equal(new[] { "Client1|Romania|B|1|B-01-ABC: 2024-05-14([08:15:00...08:45:30]30m 30s)",
            "Home|Romania|A|2|B-01-ABC: 2024-05-14([07:00:00...08:00:30]1h 0m 30s)~B-01-ABC: 2024-05-14([09:05:00...10:00:00]55m 0s)" }, Ui.Get<ListView>(fp, "points_list").Items.Cast<ListViewItem>().Select(Row));
        Ui.Click(fp, "xpButton44");
        string h = File.ReadAllText("temp/raportare.html");
        Assert.Contains("<td>Client1</td><td>30m 30s{160020,93960}</td><td>2,162 Km</td><td>2,162 Km</td>", h);
        Assert.Contains("<td>Home</td><td>55m 0s{159960,93900}</td><td>1,82 Km</td><td>3,982 Km</td>", h);
        // sensors: the cargo door opened and closed during the stop at Client1
        Ui.Get<ListView>(fp, "senzori").Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "Marfa").Checked = true;
        Ui.Click(fp, "xpButton46");
        Assert.Contains("<td>08:15:00<->08:45:30<br>30m 30s</td><td>08:20:00 - deschis<br>08:25:00 - inchis<br>Inchis: 00:25:30<br>Deschis: 00:05:00</td>", File.ReadAllText("temp/raportare.html"));
        // exceptions: the cargo door opened outside the points, and the speeding
        Tab(fp, "Conflict");
        foreach (int n in new[] { 3, 6 })
        {
            Ui.Get<ComboBox>(fp, "tip_raport").SelectedIndex = n - 1;
            Ui.Get<DateTimePicker>(fp, "from" + n).Value = new DateTime(2024, 5, 14);
            Ui.Get<DateTimePicker>(fp, "to" + n).Value = new DateTime(2024, 5, 14, 23, 0, 0);
            Ui.Get<ComboBox>(fp, "car" + n).Text = "B-01-ABC";
            Assert.Empty(Ui.Modals(() => Ui.Click(fp, "get" + n)));
        }
        Assert.Equal("2024-05-14|B-01-ABC|Ion Pop|08:55:20|44g26m24s~26g5m24s~I7~Marfa~G1|Usa de marfa s-a deschis in afara punctelor de lucru la 08:55:20~44g26m24s~26g5m24s|;Bucuresti;",
            Row(Ui.Get<ListView>(fp, "raport3").Items.Cast<ListViewItem>().Single()));
        Assert.Contains("Masina a depasit viteza legala de 80 km/h, maxim 90 km/h</font>", File.ReadAllText("conflicte/selectii/selectie6.html"));
        Assert.Equal("08:05:00", Ui.Get<ListView>(fp, "raport6").Items.Cast<ListViewItem>().Single().SubItems[3].Text);
    }

    static string Row(ListViewItem i) { return string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)); }
    static void Tab(Form fp, string text) { var t = Ui.Get<TabControl>(fp, "tbpControl"); t.SelectedTab = t.TabPages.Cast<TabPage>().Single(p => p.Text == text); }
}
