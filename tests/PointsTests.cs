using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SELNODEX;
using Xunit;

// P1-P8: client points (geofpuncte and its dialogs) and the firm's central copy (geofpunctecentrale).
public class PointsTests : IDisposable
{
    GpsServer.Server server;
    string data;
    Form1 main;
    geofpuncte g;
    string Srv { get { return Ui.Get<string>(main, "server"); } }

    public void Dispose()
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) if (f != main) f.Dispose();
        if (main != null) { Ui.Get<System.Timers.Timer>(main, "RefreshTimerD").Stop(); main.Dispose(); }
        server.Stop();
    }

    // geofpuncte as the main window opens it: button1, then the login dialog (demo/demo on the stand-in).
    geofpuncte Open(string clienti = null)
    {
        List<string> d;
        main = Ui.Main(out server, out data, out d);
        if (clienti != null) File.AppendAllText("clienti.txt", clienti + "\n");
        File.WriteAllText("server.txt", "Demo\t" + Srv + "\n");
        In<autentificare>(() => K(main, "button1"), f =>
        {
            Ui.Get<ComboBox>(f, "server").SelectedIndex = 0;
            Set(f, "user", "demo", "pass", "demo");
            K(f, "connect");
        });
        return g = Application.OpenForms.OfType<geofpuncte>().Single();
    }

    [Fact]
    public void P1_PointAddedByMapClickIsSavedShownAndExported()
    {
        Open();
        Assert.Equal("demo\tdemo\t" + Srv, Ui.Get<string>(g, "upsloggeofpuncte"));
        Set(g, "cbx_harta", "Bucharest");
        K(g, "load");
        Assert.Equal("Bucharest", Flash(g).GetVariable("_root.textul"));
        Raise(g, "coordonate", "100~-50~12800");
        Assert.Equal("200|-100", C(g, "x").Text + "|" + C(g, "y").Text);
        Set(g, "nume", "Depozit Nord", "adresa", "Str. Lunga 5", "distanta", "80", "timp", "300", "tippunct", "Magazin");
        Assert.Contains("successfully saved", Dialogs(() => K(g, "save"))[0]);
        string[] l = File.ReadAllLines("clienti.txt").Single(s => s.StartsWith("Depozit Nord\t")).Split('\t');
        Assert.Equal(new[] { "Bucharest", "Bucuresti#Str. Lunga 5", "200", "-100", "80", "300", "", "Magazin" }, l.Skip(1).Take(8));
        Raise(g, "cerere", "");
        Assert.DoesNotContain("Depozit Nord", File.ReadAllText("temp/noduri.xml"));
        L(g, "lst_tip").Items[1].Checked = true;
        Raise(g, "cerere", "");
        Assert.Contains("<Firma002><X>200</X><Y>-100</Y><Adresa>Bucuresti#Str. Lunga 5;;4;</Adresa><Nume>Depozit Nord</Nume>", Xml("temp/noduri.xml"));
        Assert.Equal("gata", Flash(g).GetVariable("_root.varxml"));
        ListView lv = L(g, "listView1");
        lv.Items.Cast<ListViewItem>().Single(i => i.Text == "Depozit Nord").Selected = true;
        K(g, "view");
        Assert.Equal("200;-100", Flash(g).GetVariable("_root.temp"));
        Assert.Contains("GoogleEarth", Dialogs(() => K(g, "xpButton3"))[0]);
        string kml = File.ReadAllText("goog/puncte.kml");
        Assert.Contains("<name>Tip Magazin(1)</name>", kml);
        Assert.Contains("<description><![CDATA[Depozit Nord<br>Bucuresti#Str. Lunga 5<br>d=80;t=300]]>", kml);
        Assert.Contains("/image/GIF/002.gif", kml);
    }

    [Fact]
    public void P1_SaveChecksItsFieldsAndNames()
    {
        Open();
        Func<string> save = () => string.Join(";", Dialogs(() => K(g, "save")));
        Assert.Contains("No map selected", save());
        Set(g, "cbx_harta", "Bucharest");
        K(g, "load");
        Set(g, "nume", "Magazin Central", "adresa", "a#b");
        Assert.Contains("cannot contain #", save());
        Set(g, "adresa", "Str. X", "distanta", "8.5");
        Assert.Contains("must be integer (in meters)", save());
        Set(g, "distanta", "50", "timp", "60", "tippunct", "generic");
        Assert.Contains("already a point with this name", save());
        Assert.Single(File.ReadAllLines("clienti.txt"));
    }

    [Fact]
    public void P1_PointEditedFromTheListThenDeletedByType()
    {
        Open();
        ListView lv = L(g, "listView1");
        lv.Items[0].Selected = true;
        In<Edit_puncte>(() => DoubleClick(lv), f =>
        {
            Assert.Equal("Str. Lipscani 1|Bucuresti|supravegheat", C(f, "adresa").Text + "|" + C(f, "judet").Text + "|" + C(f, "label_p1").Text);
            Set(f, "nume", "Magazin Unirii", "p1", "1", "p2", "C77", "p3", "0721");
            K(f, "save");
        });
        Assert.Contains("dispoints.php\tuser=demo&pass=demo&fcod=&cod=C77&fsup=0&sup=1&telef=0721", Received());
        Assert.StartsWith("Magazin Unirii\tBucharest\tBucuresti#Str. Lipscani 1\t", File.ReadAllText("clienti.txt"));
        Assert.Contains("\t1\tC77\t0721\t", File.ReadAllText("clienti.txt"));
        In<delpuncte>(() => K(g, "button4"), f =>
        {
            Ui.Get<RadioButton>(f, "type").Checked = true;
            Ui.Get<ComboBox>(f, "tipuri").SelectedIndex = 0;
            Assert.Contains("deleted", Dialogs(() => K(f, "xpButton1"), Yes)[0]);
        });
        Assert.Empty(lv.Items);
        Assert.Equal("", File.ReadAllText("clienti.txt"));
    }

    [Fact]
    public void P2_PointTypesLocalAndCentralAndCopiedBetweenThem()
    {
        Open();
        File.Copy("image/GIF/001.gif", "image/GIF/003.gif");
        In<Tipuri_puncte>(() => K(g, "xpButton1"), f =>
        {
            In<Add_tippunct>(() => K(f, "xpButton1"), a =>
            {
                Assert.Contains("Nu ati selectat nici o imagine", Dialogs(() => K(a, "xpButton2"))[0]);
                In<ListaPuncte>(() => K(a, "xpButton1"), l =>
                {
                    Ui.Get<PozaPunct[]>(l, "pozele").Single(p => Ui.Get<Label>(p, "cod").Text == "003").Controls.OfType<CheckBox>().Single().Checked = true;
                    K(l, "xpButton1");
                });
                Set(a, "denumire", " Benzinarie ");
                K(a, "xpButton2");
            });
            Sel(f, "puncteexistente", "generic");
            Assert.Contains("Mai exista inca puncte de acest tip", Dialogs(() => K(f, "xpButton3"))[0]);
        });
        Assert.Equal(new[] { "Benzinarie\t003", "generic\t001", "Magazin\t002" }, File.ReadAllLines("image/puncte_definite.txt").OrderBy(x => x));
        var c = Central();
        In<Tipuri_puncte_centrale>(() => K(c, "xpButton1"), f =>
        {
            In<Import_Export_TipuriPuncte>(() => K(f, "xpButton5"), x =>
            {
                Sel(x, "puncteexistente_int", "Benzinarie");
                K(x, "xpButton3");
                Sel(x, "puncteexistente_ext", "Depozit");
                K(x, "xpButton4", "xpButton1");
            });
        });
        Assert.Equal("Depozit,002;Benzinarie,003", Q("select group_concat(denumire,',',cod_imagine order by denumire desc separator ';') from puncte_definite where firma='DemoFirma'"));
        Assert.Contains("Benzinarie\t003", File.ReadAllText("image/puncte_definite_centrale.txt"));
        Assert.Contains("Depozit\t002", File.ReadAllText("image/puncte_definite.txt"));
        Assert.Contains("central/addtip.php\tname=Benzinarie&cod=003&firma=DemoFirma", Received());
    }

    [Fact]
    public void P3_CustomPropertyWithStockDetailsFilledOnAPoint()
    {
        Open();
        In<proprietati>(() => K(g, "xpButton2"), f =>
        {
            In<adedprop>(() => K(f, "xpButton1"), a =>
            {
                Assert.Equal("P8", C(a, "cbx_cod").Text);
                Set(a, "txt_name", "marfa", "cbx_type", "Stoc");
                In<stoc>(() => K(a, "stoc"), s =>
                {
                    Set(s, "denumire", "Apa", "um", "litri");
                    K(s, "xpButton1");
                    Set(s, "denumire", "Paine", "um", "kg");
                    K(s, "xpButton1");
                    Assert.Contains("Structura stocului a fost salvata", Dialogs(() => K(s, "xpButton2"))[0]);
                });
                K(a, "xpButton1");
            });
        });
        Assert.Equal("P8\tmarfa\tStoc(Apa,litri;Paine,kg)", File.ReadAllLines("proprietati.txt")[7]);
        Assert.Equal("marfa", Ui.Get<ColumnHeader>(g, "P8").Text);
        ListView lv = L(g, "listView1");
        lv.Items[0].Selected = true;
        In<Edit_puncte>(() => DoubleClick(lv), f =>
        {
            In<detstoc>(() => K(f, "p8_det"), d =>
            {
                ListView sl = L(d, "listView1");
                sl.Items[1].Selected = true;
                Set(d, "valoare1", "40", "valoare2", "5", "valoare3", "raft 2");
                K(d, "xpButton1", "xpButton2");
            });
            K(f, "save");
        });
        Assert.Equal("Apa~litri~0~0~#Paine~kg~40~5~raft 2", File.ReadAllText("clienti.txt").Split('\t')[18]);
    }

    [Fact]
    public void P5_NearDuplicatePointsArePaired()
    {
        Open("Vecin\tBucharest\t#\t0\t0\t50\t60\t\tgeneric\t159948.2\t93960" + new string('\t', 10) + "\nDeparte\tBucharest\t#\t0\t0\t50\t60\t\tgeneric\t159990\t93960" + new string('\t', 10));
        In<verpuncte>(() => K(g, "xpButton5"), f =>
        {
            K(f, "xpButton1");
            Assert.Equal("Magazin Central\tVecin\t6.2\r\n", C(f, "txt_dubluri").Text);
            Ui.Get<NumericUpDown>(f, "numericUpDown1").Value = 1400;
            K(f, "xpButton1");
            Assert.Equal(3, L(f, "lst_dubluri").Items.Count);
        });
    }

    [Fact]
    public void P6_VisitPlanTurnedIntoPointsFromStopsAndSensors()
    {
        Open();
        string d = "conflicte/zile/2024/5/14/temp/";
        Directory.CreateDirectory(d);
        File.WriteAllText(d + "raport_stationari.txt", "2024-05-14\tb01abc\t10:05:00\t10:05:00\t10:40:00\t159948\t93960\t2100\n2024-05-14\tb02xyz\t11:00:00\t11:00:00\t13:00:00\t1\t1\t7200\n");
        File.WriteAllText(d + "raport_io.txt", "2024-05-14\tb01abc\t12:10:00\tS1\tON\t44g25m50s\t26g6m0s\n");
        var said = new List<string>();
        In<Import>(() => K(g, "xpButton4"), f =>
        {
            Pick(f, "masina", "B-01-ABC");
            Set(f, "sofer", "Ion", "denumire_strada", "Lipscani", "numar_strada", "3", "tip_punct", "Magazin");
            Ui.Get<DateTimePicker>(f, "zi").Value = new DateTime(2024, 5, 14);
            Assert.Contains("denumirea punctului", Dialogs(() => K(f, "xpButton1"))[0]);
            foreach (string n in new[] { "Client A 10", "Client B 12" })
            {
                Set(f, "denumire_punct", n.Substring(0, 8));
                Ui.Get<DateTimePicker>(f, "dela").Value = new DateTime(2024, 5, 14, int.Parse(n.Substring(9)), 0, 0);
                Ui.Get<DateTimePicker>(f, "panala").Value = new DateTime(2024, 5, 14, int.Parse(n.Substring(9)), 30, 0);
                K(f, "xpButton1");
            }
            said.AddRange(Dialogs(() => K(f, "xpButton4")));
            foreach (string b in new[] { "xpButton8", "xpButton9" })
                In<Form>(() => K(f, b), r =>
                {
                    Pick(r, "fise", "B-01-ABC~Ion~2024-05-14");
                    K(r, "getl", "getm", "xpButton6");
                    said.AddRange(Dialogs(() => K(r, "xpButton2")));
                });
        });
        string ok = "Punctele au fost adaugate la fisierul clienti.txt";
        Assert.Equal(new[] { "Lista a fost salvata", ok, ok }, said.Select(x => x.Split('|')[1]));
        Assert.Equal(new[] { "Client A\tStr.~Lipscani~3~\tMagazin\t10:00:00~10:30:00\t", "Client B\tStr.~Lipscani~3~\tMagazin\t12:00:00~12:30:00\t" }, File.ReadAllLines("import/B-01-ABC~Ion~2024-05-14.txt"));
        string[] l = File.ReadAllLines("clienti.txt");
        Assert.StartsWith("Client A\tBucharest\tBucuresti#Str. Lipscani 3\t", l[1]);
        Assert.EndsWith("\t50\t120\t\tMagazin\t159948\t93960" + new string('\t', 10), l[1]);
        Assert.StartsWith("Client B\tBucharest\t", l[2]);
        Assert.EndsWith("\tMagazin\t159950\t93960" + new string('\t', 10), l[2]);
        Assert.Equal(3, L(g, "listView1").Items.Count);
    }

    [Fact]
    public void P7_CentralPointsSyncWithMariaDbCopiedExportedAndEditedWithAddressAndMapPickers()
    {
        Open();
        var c = Central();
        ListView cl = L(c, "listView1");
        Assert.Equal("Sediu", cl.Items[0].Text);
        Assert.Equal("capturat", Ui.Get<ColumnHeader>(c, "P1").Text);
        Assert.StartsWith("Sediu\tBucharest\tIlfov#Str. A 1\t10\t20\t", File.ReadAllText("clienti_centrali.txt"));
        Set(c, "cbx_harta", "Bucharest");
        K(c, "load");
        Raise(c, "coordonate", "30~40~25600");
        Set(c, "nume", "Sediu", "adresa", "Str. B 2", "distanta", "50", "timp", "60", "tippunct", "Depozit");
        Assert.Contains("already a point with this name", Dialogs(() => K(c, "save"))[0]);
        Set(c, "nume", "Filiala");
        Assert.Contains("successfully saved", Dialogs(() => K(c, "save"))[0]);
        Assert.Equal("Bucharest|Bucuresti#Str. B 2|30|40|Depozit|demo,demo", Q("select concat_ws('|',harta,adresa,x,y,tip,up) from clienti where denumire='Filiala' and firma='DemoFirma'"));
        Assert.Contains("Filiala\tBucharest\tBucuresti#Str. B 2\t30\t40\t50\t60\t", File.ReadAllText("clienti_centrali.txt"));
        In<import_clienti>(() => K(c, "xpButton4"), f =>
        {
            L(f, "listView1").Items[0].Selected = true;
            K(f, "xpButton1");
            Assert.Contains("already a central point", Dialogs(() => K(f, "xpButton1"))[0]);
        });
        Assert.Equal("Bucharest|Bucuresti#Str. Lipscani 1|generic", Q("select concat_ws('|',harta,adresa,tip) from clienti where denumire='Magazin Central'"));
        Assert.Equal(3, cl.Items.Count);
        List<string> said = null;
        In<export_clienti>(() => K(c, "xpButton7"), f =>
        {
            Ui.Get<RadioButton>(f, "all").Checked = true;
            said = Dialogs(() => K(f, "xpButton1"), Yes);
        });
        Assert.Contains("The points were exported", said.Last());
        Assert.Equal(new[] { "Magazin Central", "Sediu", "Filiala" }, File.ReadAllLines("clienti.txt").Select(l => l.Split('\t')[0]));
        Sel(c, "listView1", "Sediu");
        Assert.Equal("\r\nR:NU", In<Edit_puncte_centrale>(() => DoubleClick(cl), f =>
        {
            Pick(f, "judet", "Bucuresti");
            In<adresa_centrala>(() => K(f, "xpButton6"), a =>
            {
                Pick(a, "localitati", "Bucuresti");
                Pick(a, "strazi", "Lipscani");
                L(a, "codlist").Items[0].Selected = true;
                K(a, "getcod");
                Set(a, "numar", "9");
                K(a, "save");
            });
            In<setmap_central>(() => K(f, "xpButton4"), m =>
            {
                Pick(m, "maps", "Romania");
                K(m, "xpButton2");
            });
            K(f, "save");
        }, 1)[0].Split('|')[1]);
        Assert.Equal("Romania|Bucuresti#Bucuresti~Lipscani~9~~030031", Q("select concat_ws('|',harta,adresa) from clienti where denumire='Sediu'"));
        Assert.Contains("Sediu\tRomania\tBucuresti#Bucuresti~Lipscani~9~~030031\t", File.ReadAllText("clienti_centrali.txt"));
    }

    [Fact]
    public void P4_AddressPickedByStreetAndByCoordinatesThenMapChanged()
    {
        Open();
        File.AppendAllText(Path.Combine(data, "adrese.txt"), "Bucuresti\tBucuresti\tSmardan\t030075\t3\t1599480\t940000\n");
        Ui.Get<ComboBox>(g, "judet").SelectedIndex = 0;
        In<adresa>(() => K(g, "xpButton7"), f =>
        {
            Pick(f, "localitati", "Bucuresti");
            Pick(f, "strazi", "Victoriei");
            L(f, "codlist").Items[0].Selected = true;
            K(f, "getcod");
            Set(f, "numar", "5");
            K(f, "save");
            Assert.Equal("Bucuresti~Victoriei~5~~010061", g.Controls.Find("adresa", true)[0].Text);
            Ui.Get<TabControl>(f, "tabControl1").SelectedIndex = 1;
            Pick(f, "localitati2", "Bucuresti");
            Pick(f, "strazi2", "Smardan");
            L(f, "coordlist").Items[0].Selected = true;
            K(f, "getcoord");
            Assert.Equal(new[] { "Bucharest", "Romania", "L-35-125" }, Ui.Get<ComboBox>(f, "maps").Items.Cast<string>());
            Pick(f, "maps", "Bucharest");
            K(f, "save2");
        });
        Assert.Equal("Bucuresti~Smardan~3~~|Bucharest", C(g, "adresa").Text + "|" + C(g, "label11").Text);
        double[] ll = (double[])Ui.Call(g, "latlon_from_xy", double.Parse(C(g, "x").Text), double.Parse(C(g, "y").Text), "Bucharest");
        Assert.True(Math.Abs(ll[0] - 159948) < 8 && Math.Abs(ll[1] - 94000) < 8);
        ListView lv = L(g, "listView1");
        lv.Items[0].Selected = true;
        In<Edit_puncte>(() => DoubleClick(lv), f =>
        {
            In<setmap>(() => K(f, "xpButton4"), m =>
            {
                Assert.Equal("Bucharest", C(m, "maps").Text);
                Pick(m, "maps", "Romania");
                K(m, "xpButton2");
            });
            K(f, "save");
        });
        string[] p = File.ReadAllLines("clienti.txt")[0].Split('\t');
        Assert.Equal("Romania", p[1]);
        Assert.Equal(new[] { 159948.0, 93960.0 }, ((double[])Ui.Call(g, "latlon_from_xy", double.Parse(p[3]), double.Parse(p[4]), "Romania")).Select(v => Math.Round(v)));
    }

    [Fact]
    public void P7_CentralPointsThroughTheServerPages()
    {
        Open();
        File.WriteAllText("pb.txt", "PATH:\nSITE:http://" + Srv + "/gps\nTIPB:\n");
        File.WriteAllText(Path.Combine(data, "central/punctedef.txt"), "DemoFirma\tDepozit\t002\n");
        K(g, "xpButton6");
        var c = Application.OpenForms.OfType<geofpunctecentrale>().Single();
        Assert.Equal("Magazin Central", L(c, "listView1").Items[0].Text);
        Assert.Equal("Depozit\t002\n", File.ReadAllText("image/puncte_definite_centrale.txt"));
        Set(c, "cbx_harta", "Bucharest");
        K(c, "load");
        Raise(c, "coordonate", "30~40~25600");
        Set(c, "nume", "Filiala Nord", "adresa", "Str. B", "distanta", "50", "timp", "60", "tippunct", "Depozit");
        Assert.Contains("successfully saved:\r\nR:DA\r\nR:NU", Dialogs(() => K(c, "save"))[0]);
        Assert.Contains("central/addclient.php\tuser=demo&pass=demo&firma=DemoFirma&datele=Filiala__Nord~,~Bucharest~,~Bucuresti#Str.__B~,~30~,~40~,~50~,~60~,", Received());
        Assert.Contains("DemoFirma\tFiliala Nord\tBucharest\tBucuresti#Str. B\t30\t40\t", File.ReadAllText(Path.Combine(data, "central/clienti.txt")));
    }

    [Fact]
    public void P8_PointsShownOnTheFlashMapAndOnTheWebMap()
    {
        List<string> d;
        main = Ui.Main(out server, out data, out d);
        var v = new view_points();
        F(v, "harta", "Bucharest", "tip", "LM", "detalii", "Magazin Central~Bucharest");
        In<view_points>(() => v.ShowDialog(), f => Assert.Equal("Bucharest|gata", Flash(f).GetVariable("_root.textul") + "|" + Flash(f).GetVariable("_root.varxml")));
        Assert.Contains("<Firma001><X>-2148</X><Y>6366</Y><Adresa>Bucuresti#Str. Lipscani 1;;4;</Adresa><Nume>Magazin Central</Nume>", Xml("temp/noduri.xml"));
        var m = new view_points_gmap("http://www.fleetmaps.example/demo/vizualizari.html", new FP(Srv));
        F(m, "xmlstring", "<Data/>");
        var b = Ui.Get<AxSHDocVw.AxWebBrowser>(m, "axWebBrowser1");
        var doc = (mshtml.HTMLDocumentClass)b.Document;
        object ext;
        doc.UIHandler.GetExternal(out ext);
        ((PopulateClass3)ext).PopulateWindow("gata");
        Assert.Equal("argsula='\\u003cData/\\u003e';search_local()", ((mshtml.HTMLWindow2Class)doc.parentWindow).scripturi.Single());
        Assert.Equal("http://www.fleetmaps.example/demo/vizualizari.html", b.LocationURL);
    }

    // The central points over MariaDB (pb.txt TIPB:mysql): schema loaded, tables cleaned and filled; opened from geofpuncte.
    geofpunctecentrale Central()
    {
        Q(File.ReadAllText("schema.sql").Split(';').Where(x => x.Contains("CREATE")).Concat(new[] {
            "delete from clienti", "delete from proprietati", "delete from puncte_definite",
            "insert into clienti (denumire,harta,adresa,x,y,d,t,detalii,tip,lat,lon,P1,P2,P3,P4,P5,P6,P7,P8,P9,P10,firma) values ('Sediu','Bucharest','Ilfov#Str. A 1','10','20','100','600','','Depozit','159948','93960'" + string.Concat(Enumerable.Repeat(",''", 10)) + ",'DemoFirma')",
            "insert into proprietati values ('P1','capturat','DA/NU','DemoFirma')", "insert into puncte_definite values ('Depozit','002','DemoFirma')" }).ToArray());
        K(g, "xpButton6");
        return Application.OpenForms.OfType<geofpunctecentrale>().Single();
    }

    // Runs the statements on the test database; returns the last one's first value.
    static string Q(params string[] sql)
    {
        object r = null;
        using (var c = new MySqlConnector.MySqlConnection("Server=127.0.0.1;Database=selnodex;User ID=selnodex;Password=selnodex"))
        { c.Open(); foreach (string s in sql) r = new MySqlConnector.MySqlCommand(s, c).ExecuteScalar(); }
        return Convert.ToString(r);
    }
    const System.Reflection.BindingFlags NP = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
    static void F(object o, params object[] nv) { for (int i = 0; i < nv.Length; i += 2) o.GetType().GetField((string)nv[i], NP).SetValue(o, nv[i + 1]); }
    static void Pick(object f, string combo, string item) { ComboBox b = Ui.Get<ComboBox>(f, combo); b.SelectedIndex = b.Items.IndexOf(item); }
    static void Sel(object f, string list, string text) { L(f, list).Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true; }
    static void DoubleClick(Control c) { c.GetType().GetMethod("OnDoubleClick", NP).Invoke(c, new object[] { EventArgs.Empty }); }

    string Received() { string r = Path.Combine(data, "received.txt"); return File.Exists(r) ? File.ReadAllText(r) : ""; }
    static AxShockwaveFlashObjects.AxShockwaveFlash Flash(object f) { return Ui.Get<AxShockwaveFlashObjects.AxShockwaveFlash>(f, "axShockwaveFlash1"); }
    static void Raise(object f, string cmd, string args) { Flash(f).RaiseOnFSCommand(f, new AxShockwaveFlashObjects._IShockwaveFlashEvents_FSCommandEvent(cmd, args)); }
    static bool Yes(Form f) { Button b = Buttons(f).FirstOrDefault(x => x.Text.Replace("&", "") == "Yes"); if (b == null) return false; b.PerformClick(); return true; }
    static IEnumerable<Button> Buttons(Control c) { return c.Controls.OfType<Button>().Concat(c.Controls.Cast<Control>().SelectMany(Buttons)); }
    static string Xml(string f) { return System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(f), @">\s+<", "><"); }
    static Control C(object f, string n) { return Ui.Get<Control>(f, n); }
    static void Set(object f, params string[] nv) { for (int i = 0; i < nv.Length; i += 2) C(f, nv[i]).Text = nv[i + 1]; }

    // Runs act; its dialog T goes to a (then is closed); n other dialogs (read and closed) are expected.
    static List<string> In<T>(Action act, Action<T> a, int n = 0) where T : Form
    {
        var r = Dialogs(act, f => { if (!(f is T)) return false; a((T)f); if (f.Visible) f.Close(); return true; });
        Assert.True(r.Count == n, string.Join("\n", r));
        return r;
    }
    static ListView L(object f, string n) { return Ui.Get<ListView>(f, n); }
    static void K(object f, params string[] b) { foreach (string x in b) Ui.Click(f, x); }

    // Runs act; each modal dialog opened meanwhile goes to on(form) (true: dealt with), else is read and closed.
    static int level;
    static List<string> Dialogs(Action act, Func<Form, bool> on = null)
    {
        var seen = new List<string>();
        var done = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        var t = new Timer { Interval = 100 };
        int my = ++level;
        t.Tick += (s, e) =>
        {
            if (my != level) return;
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                if (!done.Contains(f) && f.Modal && f.Visible)
                {
                    done.Add(f);
                    Form k = f;
                    f.BeginInvoke(new Action(() =>
                    {
                        try { if (on != null && on(k)) return; } catch (Exception x) { seen.Add(x.ToString()); }
                        seen.Add(Texts(k));
                        k.Close();
                    }));
                }
        };
        t.Start();
        try { act(); } finally { t.Stop(); t.Dispose(); level--; }
        return seen;
    }

    static string Texts(Control c)
    {
        var m = c.GetType().GetField("msgbox_text", NP);
        return c.Text + (m != null ? "|" + m.GetValue(c) : "") + string.Concat(c.Controls.Cast<Control>().Select(k => "|" + Texts(k)));
    }
}
