/*
 * Exercises the geofence editor geof and the dialogs it opens. Each test starts the main form and
 * server, writes server.txt for the login dialog, then calls Open to log in through autentificare.
 * The Flash movie is driven by reading its variables (Var) and by raising the fscommands it would
 * send (Fs). Dialogs are answered through Dlg and Ui.Modals. Tests check the files written under
 * geofencing, geofencing_centrale, goog and the server's data directory, and the points XML read
 * back through Nodes. Dispose closes every other form, stops the main form's timer and stops the
 * server.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AxShockwaveFlashObjects;
using SELNODEX;
using Xunit;

// Geofences, opened from the main window's Areas button after logging in to the editors.
public class GeofenceTests : IDisposable
{
    GpsServer.Server server;
    string data;
    Form1 f;
    geof g;

    public GeofenceTests()
    {
        List<string> d;
        f = Ui.Main(out server, out data, out d);
        // One "name<tab>address" line naming the test server; Open selects the first entry of the
        // login dialog's server list.
        File.WriteAllText("server.txt", "Demo\t" + Ui.Get<string>(f, "server") + "\n");
    }

    public void Dispose()
    {
        foreach (Form x in Application.OpenForms.Cast<Form>().Where(x => x != f).ToList()) x.Dispose();
        Ui.Get<System.Timers.Timer>(f, "RefreshTimerD").Stop();
        f.Dispose();
        server.Stop();
    }

    // Areas button -> log in (autentificare) -> geof, filled by Form1 from the stand-in's dispatchers and watched cars.
    void Open()
    {
        // The login runs modally, so its fields are filled and connect is clicked from inside the
        // Dlg callback; geof exists only after that.
        Dlg<autentificare>(() => Ui.Click(f, "geofencing"), a =>
        {
            Ui.Get<ComboBox>(a, "server").SelectedIndex = 0;
            Ui.Get<TextBox>(a, "user").Text = "demo";
            Ui.Get<TextBox>(a, "pass").Text = "demo";
            Ui.Click(a, "connect");
        });
        g = Application.OpenForms.OfType<geof>().Single();
    }

    [Fact]
    public void AreaIsDrawnSavedPreviewedRenamedAndDeleted()
    {
        Open();
        Assert.Equal("fencing.swf", Path.GetFileName(Flash(g).Movie));
        Box(g, "cbx_harta").SelectedItem = "Bucharest";
        // Choosing a map passes its name to the movie in _root.textul and signals _root.naharta =
        // "gata".
        Assert.Equal("Bucharest", Var(g, "_root.textul"));
        Assert.Equal("gata", Var(g, "_root.naharta"));
        // The name is typed with surrounding spaces and must come back trimmed, as "Depou".
        Dlg<newgeof>(() => Ui.Click(g, "xpButton11"), n => { Tx(n, "nume").Text = " Depou "; Ui.Click(n, "xpButton2"); });
        Assert.Equal("Depou", Box(g, "cbx_geof").Text);
        Box(g, "cbx_masina").SelectedItem = "B-02-XYZ";
        Ui.Click(g, "add");
        Ui.Click(g, "save");
        Assert.Equal("gata", Var(g, "_root.sssharta"));
        // The movie's reply lists points as ",x,y;" and ends with ",count". The file gets the map
        // name, then the points with the leading commas dropped, then the count. So
        // ",100,100;,400,100;,400,400;,3" becomes "Bucharest;100,100;400,100;400,400;3".
        Assert.Contains("The geofence was saved", Fs(g, "gatasave", ",100,100;,400,100;,400,400;,3")[0]);
        string z = Path.Combine("geofencing", "Bucharest", "Depou");
        Assert.Equal("Bucharest;100,100;400,100;400,400;3", File.ReadAllText(z + ".txt").Trim());
        Assert.Equal("B-02-XYZ", File.ReadAllText(z + ".mas").Trim());
        // An area writes no .lnl file; only line geofences get one, holding the thickness.
        Assert.False(File.Exists(z + ".lnl"));
        using (Bitmap b = new Bitmap(z + ".tif")) Assert.Equal(1200, b.Width);
        Assert.Equal("gata", Var(g, "_root.tttharta"));

        Box(g, "cbx_harta").SelectedItem = "Romania";
        // Switching maps and back reloads cbx_geof from the files in the map's folder.
        Box(g, "cbx_harta").SelectedItem = "Bucharest";
        Assert.Equal(new object[] { "Depou" }, Box(g, "cbx_geof").Items.Cast<object>());
        Box(g, "cbx_geof").SelectedIndex = 0;
        Ui.Click(g, "preview");
        // Preview sends the saved .txt content to the movie and signals _root.geof.
        Assert.Equal("Bucharest;100,100;400,100;400,400;3", Var(g, "_root.textul"));
        Assert.Equal("gata", Var(g, "_root.geof"));

        Dlg<rengeof>(() => Ui.Click(g, "xpButton12"), r => { Tx(r, "nume").Text = "Garaj"; Ui.Click(r, "xpButton2"); });
        z = Path.Combine("geofencing", "Bucharest", "Garaj");
        // Renaming moves all three files (.txt, .mas and .tif) to the new name.
        Assert.True(File.Exists(z + ".txt") && File.Exists(z + ".mas") && File.Exists(z + ".tif"));
        Assert.Empty(Directory.GetFiles(Path.Combine("geofencing", "Bucharest"), "Depou.*"));
        Assert.Equal("Garaj", Box(g, "cbx_geof").Text);

        Ui.Click(g, "delete");
        // Delete removes every file of the geofence and tells the movie through _root.delharta.
        Assert.Empty(Directory.GetFiles(Path.Combine("geofencing", "Bucharest")));
        Assert.Equal("sterge", Var(g, "_root.delharta"));
        Assert.Empty(Box(g, "cbx_geof").Items);
    }

    [Fact]
    public void LineGeofenceAndCarsWithTheirChecks()
    {
        Open();
        // Saving is refused first without a map and then without a selected geofence.
        Assert.Contains("No map is loaded", Ui.Modals(() => Ui.Click(g, "save"))[0]);
        Box(g, "cbx_harta").SelectedItem = "Bucharest";
        Assert.Contains("No geofence is selected", Ui.Modals(() => Ui.Click(g, "save"))[0]);
        Dlg<newgeof>(() => Ui.Click(g, "xpButton11"), n => { Tx(n, "nume").Text = "Drum"; Ui.Click(n, "xpButton2"); });
        // Dlg returns the dialog's texts first, so Last is the message box raised by the duplicate
        // name.
        Assert.Contains("Exista deja", Dlg<newgeof>(() => Ui.Click(g, "xpButton11"), n => { Tx(n, "nume").Text = "Drum"; Ui.Click(n, "xpButton2"); }).Last());
        Assert.Contains("no saved geofence", Ui.Modals(() => Ui.Click(g, "preview"))[0]);
        // xpButton2, which allocates cars, is refused until the geofence is saved.
        Assert.Contains("not saved yet", Ui.Modals(() => Ui.Click(g, "xpButton2"))[0]);
        Box(g, "comboBox1").Text = "Line";
        // Choosing Line sets the movie's _root.efil to "0", and the thickness control feeds
        // _root.grosl.
        Assert.Equal("0", Var(g, "_root.efil"));
        Ui.Get<NumericUpDown>(g, "numericUpDown1").Value = 6;
        Assert.Equal("6", Var(g, "_root.grosl"));
        // A reply with only two points is refused and no file is written.
        Assert.Contains("Only 2 points", Fs(g, "gatasave", "2")[0]);
        Assert.False(File.Exists(Path.Combine("geofencing", "Bucharest", "Drum.txt")));
        Fs(g, "gatasave", ",1,1;,5,5;,9,1;,2");
        string z = Path.Combine("geofencing", "Bucharest", "Drum");
        // A line geofence stores its thickness in .lnl, and .mas starts empty.
        Assert.Equal("6", File.ReadAllText(z + ".lnl").Trim());
        Assert.Equal("", File.ReadAllText(z + ".mas"));

        // CJ-03-DEF is added twice and del is first pressed with nothing selected; after B-02-XYZ
        // is removed, the saved list holds B-01-ABC and CJ-03-DEF once each.
        foreach (string m in new[] { "B-01-ABC", "B-02-XYZ", "CJ-03-DEF", "CJ-03-DEF" }) { Box(g, "cbx_masina").SelectedItem = m; Ui.Click(g, "add"); }
        Ui.Click(g, "del");
        Ui.Get<ListBox>(g, "lst_masini").SelectedItem = "B-02-XYZ";
        Ui.Click(g, "del");
        Assert.Contains("successfuly allocated", Ui.Modals(() => Ui.Click(g, "xpButton2"))[0]);
        Assert.Equal(new[] { "B-01-ABC", "CJ-03-DEF" }, File.ReadAllLines(z + ".mas"));

        Box(g, "comboBox1").Text = "Area";
        Ui.Get<NumericUpDown>(g, "numericUpDown1").Value = 0;
        Ui.Get<ListBox>(g, "lst_masini").Items.Clear();
        // Clearing the selection first makes picking "Drum" a real change, so cars, type and
        // thickness are reloaded from its files.
        Box(g, "cbx_geof").SelectedIndex = -1;
        Box(g, "cbx_geof").SelectedItem = "Drum";
        Assert.Equal(new object[] { "B-01-ABC", "CJ-03-DEF" }, Ui.Get<ListBox>(g, "lst_masini").Items.Cast<object>());
        Assert.Equal("Line", Box(g, "comboBox1").Text);
        Assert.Equal(6, Ui.Get<NumericUpDown>(g, "numericUpDown1").Value);
    }

    [Fact]
    public void PointsOfClientsGroupsAndProgramsAreShownOnTheMap()
    {
        Directory.CreateDirectory(Path.Combine("points", "programe"));
        string p = "\t-\t\t\t\t\t\t\t\t\t\t";
        // Aici lies on Bucharest; Capturat lies on Romania and carries a "1" in its eighteenth
        // field; Magazin has a type other than generic.
        File.WriteAllText("clienti.txt", "Aici\tBucharest\tB#S1\t10\t20\t50\t60\t-\tgeneric\t0\t0" + p + "\n" +
            "Capturat\tRomania\tB#S2\t0\t0\t50\t60\t-\tgeneric\t159990\t93980\t\t\t\t\t\t\t1\t\t\t\n" +
            "Magazin\tBucharest\tB#S3\t10\t20\t50\t60\t-\tMagazin\t0\t0" + p + "\n");
        File.WriteAllText(Path.Combine("points", "Centru.txt"), "Punct1\tBucharest\tB#S4\t100\t-200\t50\t60\t-\tgeneric\n");
        File.WriteAllText(Path.Combine("points", "programe", "Tura.txt"), "Punct2\tBucharest\tB#S5\t159980.48\t93975.2\t50\t60\t-\tgeneric\nRau\tB\tC\t0\t0\n");
        Open();
        Box(g, "cbx_harta").SelectedItem = "Bucharest";
        // xpButton8 shows a group's points and is refused while no group is selected.
        Assert.Contains("nici un grup", Ui.Modals(() => Ui.Click(g, "xpButton8"))[0]);
        Ui.Get<CheckBox>(g, "checkBox1").Checked = true;
        // The second entry of lst_tip is unchecked, and Magazin is absent from the nodes that
        // follow.
        Lv(g, "lst_tip").Items[1].Checked = false;
        Ui.Click(g, "xpButton7");
        // The movie gets the absolute path of temp/noduri.xml in _root.temp and the signal in
        // _root.varxml.
        Assert.Equal(Path.Combine(Directory.GetCurrentDirectory(), "temp", "noduri.xml"), Var(g, "_root.temp"));
        Assert.Equal("gata", Var(g, "_root.varxml"));
        // Capturat, though on another map, is expected at 678,-1866.
        Assert.Equal(new[] { "Aici:10,20", "Capturat:678,-1866" }, Nodes());
        Lv(g, "lst_grup").Items[0].Selected = true;
        Ui.Click(g, "xpButton8");
        Assert.Equal(new[] { "Punct1:100,-200" }, Nodes());
        Lv(g, "lst_prog").Items[0].Selected = true;
        // The second line of the Tura program has too few fields; the message names that line and
        // the group, and only Punct2 is placed, at 0,0.
        Assert.Contains("Linia 2 din grupul Tura", Ui.Modals(() => Ui.Click(g, "xpButton9"))[0]);
        Assert.Equal(new[] { "Punct2:0,0" }, Nodes());
    }

    [Fact]
    public void GeofencePriorityPerCarAndPerDispatcher()
    {
        Directory.CreateDirectory(Path.Combine("geofencing", "Bucharest"));
        // Geofences are listed from the .tif files in the map folder, so 4 x 4 images are enough
        // here.
        foreach (string n in new[] { "A", "B" }) using (Bitmap b = new Bitmap(4, 4)) b.Save(Path.Combine("geofencing", "Bucharest", n + ".tif"), System.Drawing.Imaging.ImageFormat.Tiff);
        File.WriteAllText(Path.Combine("geofencing", "geocar.txt"), "B-02-XYZ\tA/Bucharest\n");
        Open();
        // lst_ourcars shows each car's geofences from geocar.txt in its second column.
        Assert.Equal("A/Bucharest", Lv(g, "lst_ourcars").Items[1].SubItems[1].Text);
        Lv(g, "lst_ourcars").Items[0].Selected = true;
        string[] rows = null;
        Assert.Contains("successfully saved", Dlg<GeoCar>(() => Ui.Click(g, "xpButton4"), c =>
        {
            Assert.Equal("Car: B-01-ABC", c.Text);
            Box(c, "cbx_harta").SelectedItem = "Bucharest";
            foreach (string n in new[] { "A", "B" }) { Box(c, "cbx_geof").SelectedItem = n; Ui.Click(c, "add"); }
            Ui.Get<ListBox>(c, "lst_geof").SelectedIndex = 1;
            // lst_geof index 1 holds B; xpButton4 moves it ahead of A, so the saved line reads
            // "B/Bucharest;A/Bucharest".
            Ui.Click(c, "xpButton4");
            Ui.Click(c, "save");
            rows = Lv(c, "gecar").Items.Cast<ListViewItem>().Select(i => i.Text + ":" + i.SubItems[1].Text + ":" + i.SubItems[2].Text).ToArray();
        }).Last());
        // geocar.txt is rewritten with one line per car, including CJ-03-DEF with an empty list.
        Assert.Equal(new[] { "B-01-ABC\tB/Bucharest;A/Bucharest", "B-02-XYZ\tA/Bucharest", "CJ-03-DEF\t" }, File.ReadAllLines(Path.Combine("geofencing", "geocar.txt")));
        // gecar has one row per geofence, with column k holding the car that has it at position k;
        // A is second for B-01-ABC and first for B-02-XYZ.
        Assert.Equal(new[] { "B/Bucharest:B-01-ABC:", "A/Bucharest:B-02-XYZ:B-01-ABC" }, rows);

        // geodisp.txt did not exist: Form1 created it empty on opening (geofencing_Click in Form1.Toolbar.cs) and must have closed it.
        Assert.Equal("Dispecer Noapte", Lv(g, "lstdisp").Items[0].Text);
        Lv(g, "lstdisp").Items[0].Selected = true;
        Dlg<GeoCar>(() => Ui.Click(g, "xpButton6"), c =>
        {
            Box(c, "cbx_harta").SelectedItem = "Bucharest";
            Box(c, "cbx_geof").SelectedItem = "A";
            Ui.Click(c, "add");
            Ui.Click(c, "save");
        });
        // xpButton6 edits the selected dispatcher's geofences the same way, and they are saved to
        // geodisp.txt.
        Assert.Equal("Dispecer Noapte\tA/Bucharest", File.ReadAllText(Path.Combine("geofencing", "geodisp.txt")).Trim());

        // "A/Bucharest" is part of the name "AA/Bucharest" listed before it, and still gets its own row.
        using (Bitmap b = new Bitmap(4, 4)) b.Save(Path.Combine("geofencing", "Bucharest", "AA.tif"), System.Drawing.Imaging.ImageFormat.Tiff);
        Lv(g, "lst_ourcars").Items[0].Selected = true;
        Dlg<GeoCar>(() => Ui.Click(g, "xpButton4"), c =>
        {
            Box(c, "cbx_harta").SelectedItem = "Bucharest";
            Box(c, "cbx_geof").SelectedItem = "AA";
            Ui.Click(c, "add");
            // Index 2 is AA, after B and A; moving it up gives B, AA, A for B-01-ABC, which the
            // four-column rows reflect.
            Ui.Get<ListBox>(c, "lst_geof").SelectedIndex = 2;
            Ui.Click(c, "xpButton4");
            Ui.Click(c, "save");
            rows = Lv(c, "gecar").Items.Cast<ListViewItem>().Select(i => i.Text + ":" + i.SubItems[1].Text + ":" + i.SubItems[2].Text + ":" + i.SubItems[3].Text).ToArray();
        });
        Assert.Equal(new[] { "B/Bucharest:B-01-ABC::", "AA/Bucharest::B-01-ABC:", "A/Bucharest:B-02-XYZ::B-01-ABC" }, rows);

        // With the geofencing folder gone, Form1 cannot set geocar.txt up: no window, and the user is told why.
        Directory.Delete("geofencing", true);
        // Single requires exactly one message, and that message must name geocar.txt.
        Assert.Contains("geocar.txt", Ui.Modals(() => Ui.Click(f, "geofencing")).Single());
    }

    [Fact]
    public void CentralGeofencesSyncWithTheServer()
    {
        File.WriteAllText("pb.txt", "PATH:\nSITE:\n");
        // Server row 1 is "Zona Centru" of DemoFirma on Bucharest with type 1; its .mas, .lnl and
        // .tif sit under upload/geozone as 1.*.
        File.WriteAllText(Path.Combine(data, "central", "geozone.txt"), "1\tZona Centru\tDemoFirma\tBucharest\t1\n");
        File.WriteAllText(Path.Combine(data, "central", "upload", "geozone", "1.mas"), "B-01-ABC\n");
        File.WriteAllText(Path.Combine(data, "central", "upload", "geozone", "1.lnl"), "4\n");
        File.WriteAllText(Path.Combine(data, "central", "upload", "geozone", "1.tif"), "-");
        Open();
        // Opening the central geofences window must show no message box.
        Assert.Empty(Ui.Modals(() => Ui.Click(g, "xpButton10")));
        geof_centrale c = Application.OpenForms.OfType<geof_centrale>().Single();
        Box(c, "cbx_harta").SelectedItem = "Bucharest";
        Box(c, "cbx_geof").SelectedItem = "Zona Centru";
        string dir = Path.Combine("geofencing_centrale", "Bucharest") + Path.DirectorySeparatorChar;
        // Selecting the geofence downloads it into geofencing_centrale/Bucharest; its first line
        // must read "1000<tab>2000".
        Assert.Equal("1000\t2000", File.ReadLines(dir + "Zona Centru.txt").First());
        Assert.Equal(new object[] { "B-01-ABC" }, Ui.Get<ListBox>(c, "lst_masini").Items.Cast<object>());
        // The cars come from 1.mas, and the editor shows the geofence as Line.
        Assert.Equal("Line", Box(c, "comboBox1").Text);

        Dlg<newgeof_central>(() => Ui.Click(c, "xpButton3"), n => { Tx(n, "nume").Text = "Depou"; Ui.Click(n, "xpButton2"); });
        Box(c, "comboBox1").Text = "Area";
        Assert.Contains("successfuly added on central server", Fs(c, "gatasave", ",1,1;,5,5;,9,1;,2")[0]);
        // The new area gets the next id, 2, and type 0 in the server's geozone.txt; its .txt,
        // identical to the local one, and its .tif are uploaded as 2.*.
        Assert.Contains("2\tDepou\tDemoFirma\tBucharest\t0", File.ReadAllText(Path.Combine(data, "central", "geozone.txt")));
        Assert.Equal(File.ReadAllText(dir + "Depou.txt"), File.ReadAllText(Path.Combine(data, "central", "upload", "geozone", "2.txt")));
        Assert.True(File.Exists(Path.Combine(data, "central", "upload", "geozone", "2.tif")));
        // The local list temp/geozone_centrale.txt is refreshed with the new geofence.
        Assert.Contains("Depou\tBucharest\t0", File.ReadAllText(Path.Combine("temp", "geozone_centrale.txt")));

        Dlg<rengeof_central>(() => Ui.Click(c, "xpButton4"), r => { Tx(r, "nume").Text = "Garaj"; Ui.Click(r, "xpButton2"); });
        // Renaming keeps id 2 on the server and renames the local .tif.
        Assert.Contains("2\tGaraj\tDemoFirma", File.ReadAllText(Path.Combine(data, "central", "geozone.txt")));
        Assert.True(File.Exists(dir + "Garaj.tif"));
        Ui.Get<ListBox>(c, "lst_masini").Items.Add("CJ-03-DEF");
        Assert.Contains("successfuly allocated", Ui.Modals(() => Ui.Click(c, "xpButton2"))[0]);
        // Allocating uploads the list box's cars to 2.mas, so the car added by hand becomes its
        // only content.
        Assert.Equal("CJ-03-DEF", File.ReadAllText(Path.Combine(data, "central", "upload", "geozone", "2.mas")).Trim());

        Ui.Click(c, "delete");
        Assert.DoesNotContain("Garaj", File.ReadAllText(Path.Combine(data, "central", "geozone.txt")));
        // Delete removes the server row, the uploaded 2.* files and the local Garaj.* files.
        Assert.Empty(Directory.GetFiles(Path.Combine(data, "central", "upload", "geozone"), "2.*"));
        Assert.Empty(Directory.GetFiles(dir, "Garaj.*"));
    }

    [Fact]
    public void CentralClientsOfOtherMapsAreShownWhenCaptured()
    {
        File.WriteAllText("pb.txt", "PATH:\nSITE:\n");
        File.AppendAllText(Path.Combine(data, "central", "prop.txt"), "DemoFirma\tP7\tcapturat\tDA/NU\n");
        // Central clients rows start with the firm; only Capturat, whose eighteenth field is "1",
        // is expected among the nodes.
        File.WriteAllText(Path.Combine(data, "central", "clienti.txt"), "DemoFirma\tCapturat\tRomania\tB#S2\t0\t0\t50\t60\t-\tMagazin\t159990\t93980\t\t\t\t\t\t\t1\t\t\t\n" +
            "DemoFirma\tNecapturat\tRomania\tB#S3\t0\t0\t50\t60\t-\tMagazin\t159990\t1\t\t\t\t\t\t\t0\t\t\t\n");
        Open();
        Assert.Empty(Ui.Modals(() => Ui.Click(g, "xpButton10")));
        geof_centrale c = Application.OpenForms.OfType<geof_centrale>().Single();
        Box(c, "cbx_harta").SelectedItem = "Bucharest";
        Ui.Get<CheckBox>(c, "checkBox1").Checked = true;
        Ui.Click(c, "xpButton7");
        Assert.Equal(new[] { "Capturat:678,-1866" }, Nodes("noduri_centrale.xml"));
    }

    [Fact]
    public void CentralGeofencesListedFromMariaDB()
    {
        Ui.Sql(File.ReadAllText(Path.Combine(Ui.Root, "SELNODEX", "data", "schema.sql")));
        // Two rows for DemoFirma and one for AltaFirma; the AltaFirma row must not be listed.
        Ui.Sql("delete from geozone where firma=@p0; insert into geozone (denumire,harta,tip,firma) values (@p2,@p3,@p4,@p0),(@p5,@p6,@p7,@p0),(@p8,@p3,@p4,@p1)",
            "DemoFirma", "AltaFirma", "Zona Db", "Bucharest", "0", "Alta", "Romania", "1", "Straina");
        try
        {
            Open();
            Assert.Empty(Ui.Modals(() => Ui.Click(g, "xpButton10")));
            geof_centrale c = Application.OpenForms.OfType<geof_centrale>().Single();
            // The list holds only DemoFirma's rows, with Alta ahead of Zona Db although it was
            // inserted second.
            Assert.Equal(new[] { "Alta\tRomania\t1", "Zona Db\tBucharest\t0" }, File.ReadAllLines(Path.Combine("temp", "geozone_centrale.txt")));
            Box(c, "cbx_harta").SelectedItem = "Bucharest";
            // cbx_geof keeps only the geofences of the chosen map.
            Assert.Equal(new object[] { "Zona Db" }, Box(c, "cbx_geof").Items.Cast<object>());
            // Inserted behind the window's back: it shows up only because saving rebuilds
            // geozone_centrale.txt from the database.
            Ui.Sql("insert into geozone (denumire,harta,tip,firma) values (@p0,@p1,@p2,@p3)", "Noua", "Romania", "1", "DemoFirma");
            Dlg<newgeof_central>(() => Ui.Click(c, "xpButton3"), n => { Tx(n, "nume").Text = "Depou"; Ui.Click(n, "xpButton2"); });
            Assert.Contains("successfuly added", Fs(c, "gatasave", ",1,1;,5,5;,9,1;,2")[0]);
            Assert.Contains("Noua\tRomania\t1", File.ReadAllText(Path.Combine("temp", "geozone_centrale.txt")));
        }
        finally { Ui.Sql("delete from geozone where firma in (@p0,@p1)", "DemoFirma", "AltaFirma"); }
    }

    [Fact]
    public void WebGeofencesThroughTheMapPage()
    {
        Open();
        List<string> scripts = null;
        // xpButton13 opens googlezone modally, and the naming dialogs it raises are answered in
        // this callback.
        List<string> said = Ui.Modals(() => Ui.Click(g, "xpButton13"), x =>
        {
            if (x is newgeofgoog) { Tx(x, "nume").Text = "Web1"; Ui.Click(x, "xpButton2"); }
            if (x is rengeofgoog) { Tx(x, "nume").Text = "Web2"; Ui.Click(x, "xpButton2"); }
            googlezone w = x as googlezone;
            if (w == null) return false;
            var b = Ui.Get<AxSHDocVw.AxWebBrowser>(w, "axWebBrowser1");
            Assert.Equal("http://www.geodemo.example/demo/geozone.html", b.LocationURL);
            var doc = (mshtml.HTMLDocumentClass)b.Document;
            scripts = ((mshtml.HTMLWindow2Class)doc.parentWindow).scripturi;
            Assert.Contains("B-01-ABC", Box(w, "cbx_masina").Items.Cast<string>());
            // Saving with no geofence yet only gives the "No geofence" message.
            Ui.Click(w, "save");
            Ui.Click(w, "xpButton11");
            Box(w, "cbx_masina").SelectedItem = "B-02-XYZ";
            Ui.Click(w, "add");
            Ui.Click(w, "save");
            // Save asks the page for its shape through getgeof(); the page answers through
            // window.external.
            Assert.Equal("argsula='';getgeof()", scripts.Last());
            object ext;
            doc.UIHandler.GetExternal(out ext);
            ((IPopulateWindow4)ext).PopulateWindow("salvaregeof;2;44.1,26.1|44.2,26.2|44.1,26.2");
            string z = Path.Combine("goog", "geof", "Web1");
            Assert.Equal("44.1,26.1|44.2,26.2|44.1,26.2", File.ReadAllText(z + ".txt").Trim());
            Assert.Equal("B-02-XYZ", File.ReadAllText(z + ".mas").Trim());
            Ui.Click(w, "preview");
            // Preview runs puttip and then putold with the saved points, as the last two scripts.
            Assert.Equal(new[] { "argsula='1';puttip()", "argsula='44.1,26.1|44.2,26.2|44.1,26.2';putold()" }, scripts.Skip(scripts.Count - 2));
            Ui.Click(w, "xpButton12");
            Assert.True(File.Exists(Path.Combine("goog", "geof", "Web2.txt")) && !File.Exists(z + ".txt"));
            Ui.Click(w, "delete");
            Assert.Empty(Directory.GetFiles(Path.Combine("goog", "geof")));
            // Delete empties goog/geof and clears the page's shapes with deleteOverlays().
            Assert.Equal("argsula='';deleteOverlays()", scripts.Last());
            return false;
        });
        Assert.Contains(said, t => t.Contains("No geofence"));
        Assert.Contains(said, t => t.Contains("The geofence was saved"));
        Assert.NotNull(scripts);
    }

    [Fact]
    public void CarDetailsAreShownAndSavedOnTheirServer()
    {
        Open();
        Assert.Contains("Select a car", Ui.Modals(() => Ui.Click(g, "Edit_car"))[0]);
        ListViewItem car = Lv(g, "lst_overcars").Items.Cast<ListViewItem>().Single();
        Assert.Equal("B-01-ABC", car.Text);
        car.Selected = true;
        // View_car opens the details read-only, with the save button hidden.
        Dlg<DetlsCar>(() => Ui.Click(g, "View_car"), d => { Assert.False(Ui.Get<Control>(d, "save").Visible); Assert.Equal("Ion Popescu", Tx(d, "contact").Text); });
        Assert.Contains("salvate", Dlg<DetlsCar>(() => Ui.Click(g, "Edit_car"), d =>
        {
            Assert.Equal("C01", Tx(d, "cod").Text);
            Tx(d, "telefon").Text = "0733111222";
            Tx(d, "adresa").Text = "Str. Victoriei 10 bl. 4 #2";
            // The values contain spaces, '#' and '&', and must reach the file unchanged.
            Tx(d, "echipaj").Text = "Ion & Maria";
            Ui.Click(d, "save");
        }).Last());
        string det = "C01~Str. Victoriei 10 bl. 4 #2~Ion Popescu~1234~Duba~0733111222~A1~Ion & Maria";
        // monitor.txt gets the car, a tab, 7, a tab and the details joined by '~', in the order
        // code, address, contact, the next two fields, phone, the next field and crew.
        Assert.Equal("B-01-ABC\t7\t" + det, File.ReadAllText(Path.Combine(data, "monitor.txt")).Trim());
        // The list row's third column is updated to the saved details.
        Assert.Equal(det, car.SubItems[2].Text);
    }

    // ---- helpers ----
    static AxShockwaveFlash Flash(Form x) { return Ui.Get<AxShockwaveFlash>(x, "axShockwaveFlash1"); }
    static string Var(Form x, string v) { return Flash(x).GetVariable(v); }
    static ComboBox Box(Form x, string n) { return Ui.Get<ComboBox>(x, n); }
    static ListView Lv(Form x, string n) { return Ui.Get<ListView>(x, n); }
    static TextBox Tx(Form x, string n) { return Ui.Get<TextBox>(x, n); }

    // What the movie's fscommand(cmd, args) does; returns the messages shown.
    static List<string> Fs(Form x, string cmd, string args)
    {
        return Ui.Modals(() => Flash(x).RaiseOnFSCommand(Flash(x), new _IShockwaveFlashEvents_FSCommandEvent(cmd, args)));
    }

    // Names and positions of temp/noduri.xml, the points handed to the movie.
    static string[] Nodes(string file = "noduri.xml")
    {
        // The nodes sit under the Firme element, and each one gives Nume, X and Y, listed here as
        // "name:x,y".
        var x = System.Xml.Linq.XDocument.Load(Path.Combine("temp", file));
        return x.Root.Element("Firme").Elements().Select(e => e.Element("Nume").Value + ":" + e.Element("X").Value + "," + e.Element("Y").Value).ToArray();
    }

    // For Ui.Modals: the dialog of type T opened by act goes to inside, then is closed; the message boxes
    // shown meanwhile are read and closed. Returns the texts read, those of the dialog first.
    static List<string> Dlg<T>(Action act, Action<T> inside) where T : Form
    {
        // The callback returns false for every window it sees.
        return Ui.Modals(act, x => { if (x is T) inside((T)x); return false; });
    }
}
