/*
 * Drives the central forms point_groups_centrale and Programe_centrale end to end through their
 * controls. Open must run first in every test: it sets main, server, data, fp and firma, which
 * Srv, Central and Dispose rely on. It also fills the central data either through SQL or as files
 * under data/central. Central then opens a form from one of FP's buttons and hands it to a lambda
 * through Dlg. Each lambda must return null, and Central asserts that it does. Assertions compare
 * list items flattened by Row, the texts collected by M, and the central files read back by Srv.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using G = System.Drawing;

// The central variants of the route-sheet window's point groups and programs: point_groups_centrale and
// Programe_centrale, opened from FP's xpButton74/75, their templates, groups, programs and day plans on the firm's central server, reports and advanced filters.
public class CentralGroupsTests : IDisposable
{
    GpsServer.Server server;
    string data, firma;
    SELNODEX.Form1 main;
    SELNODEX.FP fp;

    /// <summary>
    /// Every form but main is disposed first; main's RefreshTimerD timer is stopped before main
    /// itself is disposed, and the server is stopped last.
    /// </summary>
    public void Dispose() { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList()) f.Dispose(); if (main != null) { Ui.Get<System.Timers.Timer>(main, "RefreshTimerD").Stop(); main.Dispose(); } server.Stop(); }

    // The main window, FP by its button4; pb.txt at MariaDB (schema loaded, central tables cleaned and filled
    // with the rows given) or at the stand-in's central pages (SITE:).
    void Open(bool mysql, params string[] sql)
    {
        List<string> d;
        main = Ui.Main(out server, out data, out d);
        // Directory.CreateDirectory does nothing for a folder that already exists, so these four
        // relative folders can be made on every run.
        foreach (string f in new[] { "sabloane/central_points", "sabloane/central_programs", "sabloane/central_fp", "geofencing_centrale/Romania" }) Directory.CreateDirectory(f);
        // Opening FP from button4 must raise no modal form at all.
        Assert.Empty(Ui.Modals(() => Ui.Click(main, "button4")));
        fp = Application.OpenForms.OfType<SELNODEX.FP>().Single();
        // firma is read from FP's private field. It becomes the last column of each inserted row,
        // the parameter of raw inserts, and the third column expected in the central list files.
        firma = Ui.Get<string>(fp, "firma");
        if (!mysql) { File.WriteAllText("pb.txt", "SITE:http://127.0.0.1:" + ((System.Net.WebProxy)System.Net.WebRequest.DefaultWebProxy).Address.Port + "/gps\n"); return; }
        // Only the schema statements containing CREATE are kept. Split drops the ';' and Join puts
        // it back. The six deletes then leave every central table empty before the rows are added.
        Ui.Sql(string.Join(";", File.ReadAllText("schema.sql").Split(';').Where(x => x.Contains("CREATE"))) + ";delete from clienti;delete from proprietati;delete from puncte_definite;delete from grupuri;delete from programe;delete from geozone");
        // A string starting with "insert" runs as given, with firma as @p0. Any other string is a
        // tab row of 11 fields (denumire to lon), padded with 10 empty P columns plus firma,
        // making the 22 parameters @p0 to @p21.
        foreach (string s in sql)
            if (s.StartsWith("insert")) Ui.Sql(s, firma);
            else Ui.Sql("insert into clienti (denumire,harta,adresa,x,y,d,t,detalii,tip,lat,lon,P1,P2,P3,P4,P5,P6,P7,P8,P9,P10,firma) values (" + string.Join(",", Enumerable.Range(0, 22).Select(i => "@p" + i)) + ")",
                s.Split('\t').Concat(Enumerable.Repeat("", 10)).Concat(new[] { firma }).ToArray<object>());
    }

    [Fact]
    public void CentralTemplatesAndGroupsAreSavedAndLoadedByTheirIds()
    {
        Open(true, "A\tRomania\ta\t100\t100\t200\t60\t-\tgeneric\t1\t2", "B\tRomania\tb\t300\t300\t200\t60\t-\tMagazin\t3\t4");
        Central("xpButton74", g =>
        {
            var all = L(g, "allpoints");
            // The group form shows only the first nine columns, so lat and lon never appear in a
            // row.
            Assert.Equal(new[] { "A|Romania|a|100|100|200|60|-|generic", "B|Romania|b|300|300|200|60|-|Magazin" }, all.Items.Cast<ListViewItem>().Select(Row));
            Type(C<ComboBox>(g, "temp_cbx_point"), "T1");
            K(g, "sel");
            all.Items[0].Checked = true;
            K(g, "xpButton28");
            // Saving the template gives it id 1. Its upload file holds only the checked point A,
            // tab-separated.
            Assert.Contains("Sablonul a fost salvat", M(g, "xpButton33").Single());
            Assert.Equal("A\tRomania\ta\t100\t100\t200\t60\t-\tgeneric", Srv("upload/tgrupuri/1.txt").Trim());
            Assert.Equal("1\tT1\t" + firma, Srv("tgrupuri.txt").Trim());
            K(g, "sel");
            // The server copy of template 1 is overwritten with B alone. Reselecting T1 then shows
            // B, which proves the template is read from the server by id rather than from a local
            // copy.
            Srv("upload/tgrupuri/1.txt", "B\tRomania\tb\t300\t300\t200\t60\t-\tMagazin\n");
            Type(C<ComboBox>(g, "temp_cbx_point"), "T1");
            K(g, "sel");
            Assert.Equal("B|Romania|b|300|300|200|60|-|Magazin", Row(L(g, "temp_point").Items.Cast<ListViewItem>().Single()));
            Type(C<ComboBox>(g, "def_cbx_points"), "G1");
            K(g, "xpButton43");
            K(g, "xpButton39");
            K(g, "xpButton38");
            Assert.Contains("Grupul a fost salvat", M(g, "xpButton41").Single());
            string[] rows = File.ReadAllLines("points/central_points/G1.txt");
            // The saved group lists B before A, both locally and in the upload under its id 2.
            Assert.Equal(new[] { "B\tRomania\tb\t300\t300\t200\t60\t-\tMagazin", "A\tRomania\ta\t100\t100\t200\t60\t-\tgeneric" }, rows);
            Assert.Contains("2\tG1\t" + firma, Srv("grupuri.txt"));
            Assert.Equal(rows, Srv("upload/grupuri/2.txt").Trim().Split('\n'));
            Assert.Contains("G1", C<ComboBox>(g, "points_group").Items.Cast<string>());
            // A second save of the same name reports an update on the central server instead of
            // adding a new row.
            Assert.Contains("updated on central server", M(g, "xpButton41")[0]);
            K(g, "xpButton43");
            Assert.Empty(L(g, "def_points").Items);
            // The server copy of group 2 keeps only A, while the local file still has B and A. The
            // single A loaded next shows that the server copy wins.
            Srv("upload/grupuri/2.txt", rows[1] + "\n");
            Type(C<ComboBox>(g, "def_cbx_points"), "G1");
            K(g, "xpButton43");
            Assert.Equal("A", L(g, "def_points").Items.Cast<ListViewItem>().Single().Text);
            return null;
        });
    }

    [Fact]
    public void CentralGroupReportCountsTheVisitsOfItsPoints()
    {
        // The raw insert takes firma as @p0. The group becomes id 1, which matches the upload file
        // written next.
        Open(true, "insert into grupuri values ('Clienti Centru',@p0)");
        Srv("upload/grupuri/1.txt", "P1\tRomania\tA\t100\t100\t200\t60\t-\tgeneric\nP2\tRomania\tB\t300\t300\t200\t60\t-\tgeneric\n");
        // ll turns the map point (x, x) into tab-separated lat and lon. The "R" format lets the
        // values parse back to the same doubles.
        Func<double, string> ll = x => string.Join("\t", ((double[])Ui.Call(fp, "latlon_from_xy", x, x, "Romania")).Select(v => v.ToString("R")));
        // Two stops on the 14th: 600 s at P1's position and 30 s at P2's. The expected rows count
        // only the first as a visit and mark P2 NEVIZITAT.
        File.WriteAllText(Directory.CreateDirectory("conflicte/zile/2024/5/14/temp").FullName + "/raport_stationari.txt",
            "14\tB-01-ABC\tPop\t09:00:00\t09:10:00\t" + ll(100) + "\t600\n14\tB-01-ABC\tPop\t10:00:00\t10:00:30\t" + ll(300) + "\t30\n");
        Central("xpButton74", g =>
        {
            var pg = C<ComboBox>(g, "points_group");
            Assert.Empty(Ui.Modals(() => pg.SelectedIndex = pg.Items.IndexOf("Clienti Centru")));
            L(g, "points_car").Items[0].Checked = true;
            C<DateTimePicker>(g, "points_from").Value = Day(14);
            C<DateTimePicker>(g, "points_to").Value = Day(14, 23);
            Assert.Empty(M(g, "points_get"));
            Assert.Equal(new[] { "P1|Romania|A|1|B-01-ABC: 14([09:00:00...09:10:00]Pop)", "P2|Romania|B|NEVIZITAT|-" }, L(g, "points_list").Items.Cast<ListViewItem>().Select(Row));
            // RProx: the car passes P1 (radius 200) at 8" then at 12" of latitude, never inside; the time shown is that of the nearest pass.
            double[] p1 = ll(100).Split('\t').Select(double.Parse).ToArray();
            // s keeps whole multiples of 3600 times 1000000 and adds the remainder over 60 times
            // 10000. For example, 160008 gives 44*1000000 + 1608/60*10000 = 44268000.
            Func<double, string> s = v => (Math.Floor(v / 3600) * 1000000 + (v % 3600) / 60 * 10000).ToString("R");
            File.WriteAllText(Directory.CreateDirectory("date/2024/5/14").FullName + "/b01abc.txt", "1\t09:00:00\t" + s(p1[0] + 8) + "\t" + s(p1[1]) + "\n2\t10:00:00\t" + s(p1[0] + 12) + "\t" + s(p1[1]) + "\n");
            Assert.Empty(M(g, "points_print"));
            Assert.Equal("P1|Romania|A|B-01-ABC|247m(200)/2024-05-14 09:00:00", Row(L(g, "points_list").Items.Cast<ListViewItem>().First(i => i.Text == "P1")));
            return null;
        });
    }

    /// <summary>
    /// Two points 300 apart in the fifth column with radius 100. They serve as the clienti rows and
    /// as the contents of program 1.
    /// </summary>
    const string Prog = "A\tRomania\ta\t160000\t93600\t100\t60\t-\tgeneric\nB\tRomania\tb\t160000\t93900\t100\t60\t-\tgeneric\n";

    [Fact]
    public void CentralProgramsAndTheirTemplatesAreSavedAndLoaded()
    {
        Open(false);
        // Each clienti.txt row is firma, then name, map and address, then 1 and 2, then the four
        // fields from the sixth on, then Prog's 4th and 5th fields as lat and lon, then ten empty
        // columns.
        Srv("clienti.txt", string.Concat(Prog.Trim().Split('\n').Select(r => r.Split('\t')).Select(r => firma + "\t" + string.Join("\t", r.Take(3)) + "\t1\t2\t" + string.Join("\t", r.Skip(5)) + "\t" + r[3] + "\t" + r[4] + new string('\t', 10) + "\n")));
        Central("xpButton75", p =>
        {
            var all = L(p, "allpoints_p");
            // The program form shows lat and lon where the group form shows x and y, so its rows,
            // with '|' turned back into tabs, equal Prog's lines.
            Assert.Equal(Prog.Trim().Split('\n'), all.Items.Cast<ListViewItem>().Select(i => Row(i).Replace('|', '\t')));
            Type(C<ComboBox>(p, "temp_cbx_prog"), "TP");
            K(p, "selp");
            all.Items[0].Checked = true;
            K(p, "xpButton27");
            Assert.Contains("Sablonul a fost salvat", M(p, "xpButton48").Single());
            Assert.Equal(Prog.Split('\n')[0], Srv("upload/tprograme/1.txt").Trim());
            K(p, "selp");
            // Clicking selp with an empty name clears the template list. Typing TP again reloads A
            // from the server.
            Assert.Empty(L(p, "temp_point_p").Items);
            Type(C<ComboBox>(p, "temp_cbx_prog"), "TP");
            K(p, "selp");
            Assert.Equal("A", L(p, "temp_point_p").Items.Cast<ListViewItem>().Single().Text);
            Type(C<ComboBox>(p, "def_cbx_progs"), "P1");
            K(p, "xpButton57");
            K(p, "xpButton53");
            all.Items[1].Checked = true;
            K(p, "xpButton52");
            var dp = L(p, "def_progs");
            dp.Items[1].Selected = true;
            K(p, "xpButton50");
            Assert.Contains("Programul a fost salvat", M(p, "xpButton55").Single());
            // The saved program lists B then A, the reverse of Prog.
            Assert.Equal(Prog.Trim().Split('\n').AsEnumerable().Reverse(), Srv("upload/programe/1.txt").Trim().Split('\n'));
            Assert.Contains("P1", C<ComboBox>(p, "progs_group").Items.Cast<string>());
            K(p, "xpButton57");
            Type(C<ComboBox>(p, "def_cbx_progs"), "P1");
            K(p, "xpButton57");
            // Reloading P1 after the clear keeps the saved order B, A.
            Assert.Equal(new[] { "B", "A" }, dp.Items.Cast<ListViewItem>().Select(i => i.Text));
            // A program kept only locally (both servers answer id 0) is deleted when confirmed.
            File.WriteAllText("points/programe_centrale/P2.txt", Prog);
            var dc = C<ComboBox>(p, "def_cbx_progs");
            dc.Text = "P2";
            // Adding P2 to the items makes the typed name one the form can delete.
            dc.Items.Add("P2");
            // The callback presses a Yes button (its & removed) when the shown form has one. The
            // last collected text must then report the deletion.
            Assert.Contains("Programul a fost sters", Ui.Modals(() => K(p, "xpButton54"), f => { Button y = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes"); if (y != null) y.PerformClick(); return y != null; }).Last());
            Assert.False(File.Exists("points/programe_centrale/P2.txt"));
            return null;
        });
    }

    [Fact]
    public void CentralDayPlanIsSavedAndReportedAgainstTheStops()
    {
        Open(false);
        // Program P1 is listed with id 1 and two empty trailing columns, and its points are
        // uploaded under that id.
        Srv("programe.txt", "1\tP1\t" + firma + "\t\t\n");
        Srv("upload/programe/1.txt", Prog);
        // An empty Z1.tif is enough for zone Z1 to be offered in geofs_group.
        File.WriteAllText("geofencing_centrale/Romania/Z1.tif", "");
        // A single 600 s stop at A's coordinates. It makes A visited and B not in the report that
        // follows.
        File.WriteAllText(Directory.CreateDirectory("conflicte/zile/2024/5/14/temp").FullName + "/raport_deplasare.txt", "14\tB-01-ABC\toprire\t-\t09:00:00\t09:10:00\t160000\t93600\t600\n");
        Central("xpButton75", p =>
        {
            foreach (string c in new[] { "progs_group", "cars_group", "geofs_group" }) Assert.Empty(Ui.Modals(() => C<ComboBox>(p, c).SelectedIndex = 0));
            Type(C<ComboBox>(p, "temp_cbx_tfp"), "TF");
            K(p, "selfp");
            Pick(p, "h_from1", 8); Pick(p, "h_to1", 12);
            K(p, "xpButton58");
            Pick(p, "h_from1", 11);
            // A second row for the same program, car and zone, now starting at 11:00, is refused.
            // Only the 08:00 to 12:00 row reaches the saved template.
            Assert.Contains("Exista deja o combinatie", M(p, "xpButton58")[0]);
            Assert.Contains("Sablonul a fost salvat", M(p, "xpButton60").Single());
            // A row holds program, car, map~zone, start and end.
            const string row = "P1\tB-01-ABC\tRomania~Z1\t08:00:00\t12:00:00";
            Assert.Equal(row, Srv("upload/tfp/1.txt").Trim());
            Assert.Equal("1\tTF\t" + firma, Srv("tfp.txt").Trim());
            C<DateTimePicker>(p, "date_fp").Value = Day(14);
            K(p, "xpButton65");
            K(p, "xpButton68");
            // Adding the template to the day first raises a warning; the day is saved afterwards
            // with the same single row.
            Assert.Contains("in contradictie", M(p, "xpButton68")[0]);
            Assert.Contains("Ziua a fost salvata", M(p, "xpButton63").Single());
            Assert.Equal(row, Srv("upload/fp/2024-05-14.txt").Trim());
            // With the local copy removed, the report has to take the day plan from the central
            // upload.
            File.Delete("points/fp_centrale/2024-05-14.txt");
            C<DateTimePicker>(p, "date_genfp").Value = Day(14);
            Dlg(() => K(p, "xpButton69"), r => { Ui.Get<CheckBox>(r, "detaliate").Checked = true; return M(r, "xpButton1"); });
            string h = File.ReadAllText("temp/raport_programe.html");
            // Totals: 1 visited (A), 1 not visited (B), 2 in all.
            Assert.Contains("<td rowspan='2'>Program</td><td>Vizitate</td><td>Nevizitate</td><td>TOTAL</td></tr><tr><td>1</td><td>1</td><td>2</td>", h);
            Assert.Contains("<tr><td>A</td><td>a</td><td>generic</td><td>1</td>", h);
            Assert.Contains("<tr><td>B</td><td>b</td><td>generic</td><td>NEVIZITAT</td>", h);
            // The car's first sample of the 08:00-12:00 window comes at 09:00, outside zone Z1: the hour
            // before is a blind zone with no distance.
            double[] xy = (double[])Ui.Call(fp, "xy_from_latlon", "Romania", 159960.0, 93960.0);
            // A zone line is map;;;x,y,radius in map units divided by 256. Adding 1000 to x moves
            // Z1 away from the car's position.
            File.WriteAllText("geofencing_centrale/Romania/Z1.txt", "Romania;;;" + (xy[0] / 256 + 1000) + "," + xy[1] / 256 + ",100");
            // A single sample at 09:00, so the hour from 08:00 is reported as blind with 0 metres.
            File.WriteAllText(Directory.CreateDirectory("date/2024/5/14").FullName + "/b01abc.txt", "1\t09:00:00\t44260000\t26060000\n");
            Assert.Empty(Dlg(() => K(p, "xpButton69"), r => { Ui.Get<CheckBox>(r, "detaliate").Checked = true; return M(r, "xpButton1"); }));
            Assert.Contains("<tr><td>BLIND ZONE</td><td>3600sec</td><td>08:00:00<->09:00:00</td><td>0 metri</td></tr>", File.ReadAllText("temp/raport_programe.html"));
            // A program left with no points: the stop is still listed, with no nearest point.
            File.WriteAllText("points/programe_centrale/P1.txt", "");
            Assert.Empty(Dlg(() => K(p, "xpButton69"), r => { Ui.Get<CheckBox>(r, "detaliate").Checked = true; return M(r, "xpButton1"); }));
            Assert.Contains("<tr><td>oprire</td><td>600(s)</td><td>09:00:00<->09:10:00</td><td>ZERO</td><td></td></th>", File.ReadAllText("temp/raport_programe.html"));
            return null;
        });
    }

    [Fact]
    public void AdvancedFiltersAddPointsByZoneAndMapToGroupsAndPrograms()
    {
        // A and C differ by 3000 in their second coordinate, which leaves C outside zone Z1 drawn
        // around A.
        double[] a = { 160000, 93600 }, c = { 160000, 96600 };
        Open(true, "insert into puncte_definite values ('generic','001',@p0)", "A\tRomania\ta\t1\t1\t100\t60\t-\tgeneric\t" + a[0] + "\t" + a[1],
            "C\tRomania\tc\t2\t2\t100\t60\t-\tgeneric\t" + c[0] + "\t" + c[1], "D\tBucharest\td\t3\t3\t100\t60\t-\tgeneric\t1\t2");
        double[] xy = (double[])Ui.Call(fp, "xy_from_latlon", "Romania", a[0], a[1]);
        // Z1 is centred on A's map position divided by 256, with radius 100.
        File.WriteAllText("geofencing_centrale/Romania/Z1.txt", "Romania;;;" + xy[0] / 256 + "," + xy[1] / 256 + ",100");
        // Z1.tif is a 1200 by 1200 white image with a black 100 by 100 square from 550 to 650.
        using (var b = new G.Bitmap(1200, 1200)) { using (var gr = G.Graphics.FromImage(b)) { gr.Clear(G.Color.White); gr.FillRectangle(G.Brushes.Black, 550, 550, 100, 100); } b.Save("geofencing_centrale/Romania/Z1.tif"); }
        Central("xpButton74", g => Dlg(() => K(g, "xpButton1"), f =>
        {
            Ui.Get<CheckBox>(f, "zona").Checked = true;
            // Checking zona with no zone selected is refused before any filtering.
            Assert.Contains("nu ati selectat nicio zona", M(f, "xpButton1")[0]);
            Ui.Get<ListView>(f, "geof").Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "Z1").Selected = true;
            K(f, "xpButton1");
            K(f, "xpButton2");
            K(f, "xpButton2");
            // After filtering by Z1, only A is added to the group. D is on Bucharest and C lies
            // outside the zone.
            Assert.Equal("A|Romania|a|1|1|100|60|-|generic", Row(L(g, "def_points").Items.Cast<ListViewItem>().Single()));
            return null;
        }));
        Central("xpButton75", p => Dlg(() => K(p, "xpButton1"), f =>
        {
            Ui.Get<CheckBox>(f, "tippunct").Checked = true;
            Assert.Contains("nu ati selectat tipul", M(f, "xpButton1")[0]);
            Ui.Get<ComboBox>(f, "types").SelectedIndex = 0;
            Ui.Get<CheckBox>(f, "harta").Checked = true;
            // The type filter and the map filter together must leave only D.
            Ui.Get<ComboBox>(f, "maps").SelectedIndex = Ui.Get<ComboBox>(f, "maps").Items.IndexOf("Bucharest");
            K(f, "xpButton1");
            K(f, "xpButton2");
            // D was inserted with x and y 3 and lat and lon 1 and 2. The program row shows 1 and
            // 2, since this form lists lat and lon.
            Assert.Equal("D|Bucharest|d|1|2|100|60|-|generic", Row(L(p, "def_progs").Items.Cast<ListViewItem>().Single()));
            return null;
        }));
    }

    [Fact]
    public void CentralFormsRefuseIncompleteInput()
    {
        Open(false);
        // The central database refusing the login: its error is shown, then each form opens with no points.
        string site = File.ReadAllText("pb.txt");
        // MySQL settings with a wrong password replace the site line, so both central forms meet a
        // refused login.
        File.WriteAllText("pb.txt", "TIPB:mysql\nHOST:127.0.0.1\nBAZA:selnodex\nUSER:selnodex\nPASS:wrong\n");
        var shown = new List<Form>();
        // The callback only records each form shown and returns false. The first collected text
        // must carry the error.
        Assert.Contains("Eroare2", Ui.Modals(() => K(fp, "xpButton74"), f => { shown.Add(f); return false; })[0]);
        Assert.Empty(L(shown.OfType<SELNODEX.point_groups_centrale>().Single(), "allpoints").Items);
        Assert.Contains("Eroare2", Ui.Modals(() => K(fp, "xpButton75"), f => { shown.Add(f); return false; })[0]);
        Assert.Empty(L(shown.OfType<SELNODEX.Programe_centrale>().Single(), "allpoints_p").Items);
        File.WriteAllText("pb.txt", site);
        Central("xpButton74", g =>
        {
            Assert.Contains("Nu ati ales nici un sablon", M(g, "xpButton33")[0]);
            Assert.Contains("Nu ati ales nici un sablon", M(g, "xpButton41")[0]);
            Assert.Contains("no group of points selected", M(g, "points_get")[0]);
            // Checks fail in order: no template, no group, no car, then "From" after "To". Each
            // condition is satisfied in turn to reach the next one.
            C<ComboBox>(g, "points_group").Text = "Clienti Centru";
            Assert.Contains("no car checked", M(g, "points_get")[0]);
            L(g, "points_car").Items[0].Checked = true;
            C<DateTimePicker>(g, "points_from").Value = Day(15);
            C<DateTimePicker>(g, "points_to").Value = Day(14);
            Assert.Contains("\"From\" must be before \"To\"", M(g, "points_get")[0]);
            return null;
        });
        Central("xpButton75", p =>
        {
            Assert.Contains("Nu ati ales nici un sablon", M(p, "xpButton48")[0]);
            Assert.Contains("Nu ati ales nici un program pentru a fi salvat", M(p, "xpButton55")[0]);
            Assert.Contains("Nu ati ales nici o zi", M(p, "xpButton63")[0]);
            Assert.Contains("Nu ati ales nici un program.", M(p, "xpButton66")[0]);
            // A start of 12:00 after an end of 08:00 is refused.
            Pick(p, "h_from1", 12); Pick(p, "h_to1", 8);
            Assert.Contains("Ora de pornire este mai mare", M(p, "xpButton70")[0]);
            // No day plan was saved for the 20th, so the report is refused.
            C<DateTimePicker>(p, "date_genfp").Value = Day(20);
            Assert.Contains("Nu exista foaie de parcurs definita", M(p, "xpButton69")[0]);
            return null;
        });
    }

    // helpers
    static T C<T>(object f, string name) { return Ui.Get<T>(f, name); }
    static ListView L(object f, string name) { return Ui.Get<ListView>(f, name); }
    static void K(object f, string button) { Ui.Click(f, button); }
    static List<string> M(object f, string button) { return Ui.Modals(() => Ui.Click(f, button)); }
    static string Row(ListViewItem i) { return string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)); }
    /// <summary>
    /// After setting the text, the protected OnKeyUp is invoked through reflection with key A, so
    /// KeyUp handlers run as if the name had been typed.
    /// </summary>
    static void Type(ComboBox c, string text) { c.Text = text; c.GetType().GetMethod("OnKeyUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(c, new object[] { new KeyEventArgs(Keys.A) }); }
    /// <summary>
    /// Only the time of day is set, on today's date.
    /// </summary>
    static void Pick(object f, string picker, int hour) { C<DateTimePicker>(f, picker).Value = DateTime.Today.AddHours(hour); }
    /// <summary>
    /// Gives a date in May 2024 at hour h, with 00:00 by default.
    /// </summary>
    static DateTime Day(int d, int h = 0) { return new DateTime(2024, 5, d, h, 0, 0); }

    // The stand-in's central table or uploaded file: read, or written when text is given.
    string Srv(string file, string text = null)
    {
        // Paths are relative to data/central, for example data/central/upload/grupuri/2.txt.
        string f = Path.Combine(data, "central", file);
        if (text == null) return File.ReadAllText(f);
        // Missing folders such as upload/programe are created before writing, and the written text
        // is returned.
        Directory.CreateDirectory(Path.GetDirectoryName(f));
        File.WriteAllText(f, text);
        return text;
    }

    // Opens the central form by FP's button (ShowDialog) and hands it to act.
    void Central(string button, Func<Form, List<string>> act) { Assert.Null(Dlg(() => K(fp, button), act)); }

    // Runs open; the first modal form it shows gets act (the message boxes act raises are left to act's
    // own Ui.Modals), then is closed. Returns what act returns.
    static List<string> Dlg(Action open, Func<Form, List<string>> act)
    {
        Form d = null;
        List<string> r = null;
        // The first form shown is stored and passed to act while it is open, with false returned
        // for it. Any later form gets true.
        Ui.Modals(open, f => { if (d != null) return true; d = f; r = act(f); return false; });
        // The test fails when open showed no modal form.
        Assert.NotNull(d);
        return r;
    }
}
