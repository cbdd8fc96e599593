/*
 * Drives the client points editor geofpuncte and the firm's central points window
 * geofpunctecentrale through buttons, Flash FSCommand events and child dialogs. The tests check
 * clienti.txt and the other text files, the XML and KML exports, the requests logged in
 * received.txt and rows in the SQL tables. Open starts the main window, writes server.txt and logs
 * in through autentificare, leaving exactly one geofpuncte in g. Central reloads schema.sql, seeds
 * three tables and opens geofpunctecentrale from g, so it needs Open first. Dispose restores the
 * culture captured at construction, since one test switches to ro-RO, then disposes other forms,
 * the main window's timer and the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SELNODEX;
using Xunit;

// Client points (geofpuncte and its dialogs) and the firm's central copy (geofpunctecentrale).
public class PointsTests : IDisposable
{
    GpsServer.Server server;
    string data;
    Form1 main;
    geofpuncte g;
    /// <summary>
    /// Reads main's server field on each use, so it only works after Ui.Main has set main.
    /// </summary>
    string Srv { get { return Ui.Get<string>(main, "server"); } }
    /// <summary>
    /// Captured when the instance is built; xUnit builds one instance per test, so each test
    /// restores its own starting culture.
    /// </summary>
    System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;

    public void Dispose()
    {
        System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        // Every form other than main is disposed, geofpuncte and central windows included; ToList
        // keeps the loop off the changing collection.
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) if (f != main) f.Dispose();
        if (main != null) { Ui.Get<System.Timers.Timer>(main, "RefreshTimerD").Stop(); main.Dispose(); }
        server.Stop();
    }

    // geofpuncte as the main window opens it: button1, then the login dialog (demo/demo on the stand-in).
    geofpuncte Open(string clienti = null)
    {
        List<string> d;
        main = Ui.Main(out server, out data, out d);
        // The extra line is appended before the login, so geofpuncte lists it as soon as it opens.
        if (clienti != null) File.AppendAllText("clienti.txt", clienti + "\n");
        File.WriteAllText("server.txt", "Demo\t" + Srv + "\n");
        // The callback picks the first server, fills demo/demo and clicks connect; Assert.Single
        // requires exactly one text back from the run.
        Assert.Single(In<autentificare>(() => K(main, "button1"), f =>
        {
            Ui.Get<ComboBox>(f, "server").SelectedIndex = 0;
            Set(f, "user", "demo", "pass", "demo");
            K(f, "connect");
        }));
        // g stays set for the later steps of each test.
        return g = Application.OpenForms.OfType<geofpuncte>().Single();
    }

    [Fact]
    public void PointAddedByMapClickIsSavedShownAndExported()
    {
        Open();
        Assert.Equal("demo\tdemo\t" + Srv, Ui.Get<string>(g, "upsloggeofpuncte"));
        Set(g, "cbx_harta", "Bucharest");
        K(g, "load");
        // Loading a map passes its name to the Flash movie's _root.textul.
        Assert.Equal("Bucharest", Flash(g).GetVariable("_root.textul"));
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ro-RO");   // a decimal comma
        // With the fields handed 100~-50~12800, the editor shows 200 and -100 even under a
        // comma-decimal culture.
        Raise(g, "coordonate", "100~-50~12800");
        Assert.Equal("200|-100", C(g, "x").Text + "|" + C(g, "y").Text);
        Set(g, "nume", "Depozit Nord", "adresa", "Str. Lunga 5", "distanta", "80", "timp", "300", "tippunct", "Magazin");
        Assert.Contains("successfully saved", Ui.Modals(() => K(g, "save"))[0]);
        string[] l = File.ReadAllLines("clienti.txt").Single(s => s.StartsWith("Depozit Nord\t")).Split('\t');
        // After the name come the map, the address prefixed by Bucuresti#, x, y, distance 80, time
        // 300, empty details and the type.
        Assert.Equal(new[] { "Bucharest", "Bucuresti#Str. Lunga 5", "200", "-100", "80", "300", "", "Magazin" }, l.Skip(1).Take(8));
        Raise(g, "cerere", "");
        // cerere writes temp/noduri.xml only for checked types, so the new Magazin point is absent
        // until the second lst_tip row is checked.
        Assert.DoesNotContain("Depozit Nord", File.ReadAllText("temp/noduri.xml"));
        L(g, "lst_tip").Items[1].Checked = true;
        Raise(g, "cerere", "");
        // The element name carries the type's image code, 002 for Magazin, and the Adresa ends in
        // ;;4;.
        Assert.Contains("<Firma002><X>200</X><Y>-100</Y><Adresa>Bucuresti#Str. Lunga 5;;4;</Adresa><Nume>Depozit Nord</Nume>", Xml("temp/noduri.xml"));
        // varxml set to gata tells the movie the XML is ready.
        Assert.Equal("gata", Flash(g).GetVariable("_root.varxml"));
        ListView lv = L(g, "listView1");
        lv.Items.Cast<ListViewItem>().Single(i => i.Text == "Depozit Nord").Selected = true;
        K(g, "view");
        // view passes the selected point's x;y to _root.temp.
        Assert.Equal("200;-100", Flash(g).GetVariable("_root.temp"));
        // xpButton3 writes goog/puncte.kml and returns a text naming its target.
        Assert.Contains("GoogleEarth", Ui.Modals(() => K(g, "xpButton3"))[0]);
        string kml = File.ReadAllText("goog/puncte.kml");
        Assert.Contains("<name>Tip Magazin(1)</name>", kml);
        // The folder is named by type with its point count in brackets, and the description joins
        // name, address and d=..;t=.. with <br>.
        Assert.Contains("<description><![CDATA[Depozit Nord<br>Bucuresti#Str. Lunga 5<br>d=80;t=300]]>", kml);
        Assert.Contains("/image/GIF/002.gif", kml);
        // Coordinates are written with a decimal point even though the culture is ro-RO.
        Assert.Matches(@"<coordinates>-?\d+\.\d+,-?\d+\.\d+,0</coordinates>", kml);
    }

    [Fact]
    public void SaveChecksItsFieldsAndNames()
    {
        Open();
        Func<string> save = () => string.Join(";", Ui.Modals(() => K(g, "save")));
        // Save checks in order: no map loaded, '#' in the address, a non-integer distance, then a
        // name already used by Magazin Central.
        Assert.Contains("No map selected", save());
        Set(g, "cbx_harta", "Bucharest");
        K(g, "load");
        Set(g, "nume", "Magazin Central", "adresa", "a#b");
        Assert.Contains("cannot contain #", save());
        Set(g, "adresa", "Str. X", "distanta", "8.5");
        Assert.Contains("must be integer (in meters)", save());
        Set(g, "distanta", "50", "timp", "60", "tippunct", "generic");
        Assert.Contains("already a point with this name", save());
        // None of the refused saves wrote a line, so clienti.txt keeps its single row.
        Assert.Single(File.ReadAllLines("clienti.txt"));
    }

    [Fact]
    public void PointEditedFromTheListThenDeletedByType()
    {
        Open();
        // English menus, with a blank line at the end of the menu file.
        File.WriteAllText("config/setari_curente.txt", "Limbaj:\tengleza\n");
        File.AppendAllText("config/meniu.txt", "\n");
        ListView lv = L(g, "listView1");
        lv.Items[0].Selected = true;
        Assert.Single(In<Edit_puncte>(() => DoubleClick(lv), f =>
        {
            // The stored address is split at '#': the part after it fills adresa and the part
            // before it fills judet.
            Assert.Equal("Str. Lipscani 1|Bucuresti|supravegheat", C(f, "adresa").Text + "|" + C(f, "judet").Text + "|" + C(f, "label_p1").Text);
            Set(f, "nume", "Magazin Unirii", "p1", "1", "p2", "C77", "p3", "0721");
            K(f, "save");
        }));
        // Saving posts dispoints.php, with sup from p1, cod from p2 and telef from p3;
        // received.txt in the data folder logs the page and its query.
        Assert.Contains("dispoints.php\tuser=demo&pass=demo&fcod=&cod=C77&fsup=0&sup=1&telef=0721", Received());
        Assert.StartsWith("Magazin Unirii\tBucharest\tBucuresti#Str. Lipscani 1\t", File.ReadAllText("clienti.txt"));
        // The three values also land in the point's line, tab-separated in a row.
        Assert.Contains("\t1\tC77\t0721\t", File.ReadAllText("clienti.txt"));
        // delpuncte deletes by the first type, and each confirmation is answered by clicking a Yes
        // button.
        Assert.Contains("deleted", Ui.Modals(() => K(g, "button4"), f =>
        {
            if (f is delpuncte)
            {
                Ui.Get<RadioButton>(f, "type").Checked = true;
                Ui.Get<ComboBox>(f, "tipuri").SelectedIndex = 0;
                K(f, "xpButton1");
            }
            return Yes(f);
        }).Last());
        Assert.Empty(lv.Items);
        // Deleting the only type in use empties both the list and clienti.txt.
        Assert.Equal("", File.ReadAllText("clienti.txt"));
    }

    [Fact]
    public void PointTypesLocalAndCentralAndCopiedBetweenThem()
    {
        Open();
        // A copy of image 001 gives the type dialog a free image code, 003.
        File.Copy("image/GIF/001.gif", "image/GIF/003.gif");
        // The callback serves whichever dialog comes up; in Add_tippunct, xpButton2 is pressed
        // once before xpButton1 and the name, which draws the no-image text, and once after.
        List<string> said = Ui.Modals(() => K(g, "xpButton1"), f =>
        {
            if (f is ListaPuncte)
            {
                Ui.Get<PozaPunct[]>(f, "pozele").Single(p => Ui.Get<Label>(p, "cod").Text == "003").Controls.OfType<CheckBox>().Single().Checked = true;
                K(f, "xpButton1");
            }
            if (f is Add_tippunct)
            {
                K(f, "xpButton2", "xpButton1");
                Set(f, "denumire", " Benzinarie ");
                K(f, "xpButton2");
            }
            if (f is Tipuri_puncte)
            {
                K(f, "xpButton1");
                // Deleting generic is refused because points of that type remain, and that text
                // comes last.
                Sel(f, "puncteexistente", "generic");
                K(f, "xpButton3");
            }
            return false;
        });
        Assert.Contains(said, x => x.Contains("Nu ati selectat nici o imagine"));
        Assert.Contains("Mai exista inca puncte de acest tip", said.Last());
        // The padded name is saved trimmed, with code 003, and generic stays.
        Assert.Equal(new[] { "Benzinarie\t003", "generic\t001", "Magazin\t002" }, File.ReadAllLines("image/puncte_definite.txt").OrderBy(x => x));
        var c = Central();
        // Two texts come back from the central window's type dialog and its import/export child.
        Assert.Equal(2, Ui.Modals(() => K(c, "xpButton1"), f =>
        {
            if (f is Tipuri_puncte_centrale) K(f, "xpButton5");
            if (f is Import_Export_TipuriPuncte)
            {
                // Benzinarie goes from the local list to the central one, and Depozit comes from
                // the central list into the local one.
                Sel(f, "puncteexistente_int", "Benzinarie");
                K(f, "xpButton3");
                Sel(f, "puncteexistente_ext", "Depozit");
                K(f, "xpButton4", "xpButton1");
            }
            return false;
        }).Count);
        // Ordered by name descending, so Depozit comes before Benzinarie.
        Assert.Equal("Depozit,002|Benzinarie,003", Ui.Sql("select group_concat(denumire,',',cod_imagine order by denumire desc separator '|') from puncte_definite where firma=@p0", "DemoFirma"));
        Assert.Contains("Benzinarie\t003", File.ReadAllText("image/puncte_definite_centrale.txt"));
        Assert.Contains("Depozit\t002", File.ReadAllText("image/puncte_definite.txt"));
        // Adding a central type is also logged as a central/addtip.php request.
        Assert.Contains("central/addtip.php\tname=Benzinarie&cod=003&firma=DemoFirma", Received());
    }

    [Fact]
    public void CustomPropertyWithStockDetailsFilledOnAPoint()
    {
        Open();
        Assert.Contains("Structura stocului a fost salvata", Ui.Modals(() => K(g, "xpButton2"), f =>
        {
            if (f is proprietati) K(f, "xpButton1");
            if (f is adedprop)
            {
                // adedprop offers P8 as the next free code.
                Assert.Equal("P8", C(f, "cbx_cod").Text);
                Set(f, "txt_name", "marfa", "cbx_type", "Stoc");
                // Choosing the Stoc type and clicking stoc opens the stoc dialog, where two items
                // are entered.
                K(f, "stoc", "xpButton1");
            }
            if (f is stoc)
            {
                Set(f, "denumire", "Apa", "um", "litri");
                K(f, "xpButton1");
                Set(f, "denumire", "Paine", "um", "kg");
                K(f, "xpButton1", "xpButton2");
            }
            return false;
        }).Last());
        // The eighth line of proprietati.txt holds the code, the name and
        // Stoc(name,unit;name,unit).
        Assert.Equal("P8\tmarfa\tStoc(Apa,litri;Paine,kg)", File.ReadAllLines("proprietati.txt")[7]);
        // The P8 column of geofpuncte takes the new property name.
        Assert.Equal("marfa", Ui.Get<ColumnHeader>(g, "P8").Text);
        ListView lv = L(g, "listView1");
        lv.Items[0].Selected = true;
        Assert.Equal(2, Ui.Modals(() => DoubleClick(lv), f =>
        {
            // In Edit_puncte, p8_det opens detstoc before save is clicked.
            if (f is Edit_puncte) K(f, "p8_det", "save");
            if (f is detstoc)
            {
                L(f, "listView1").Items[1].Selected = true;
                Set(f, "valoare1", "40", "valoare2", "5", "valoare3", "raft 2");
                K(f, "xpButton1", "xpButton2");
            }
            return false;
        }).Count);
        // Field 18 of the point's line holds the items joined by #, each as name~unit~three
        // values; Apa keeps 0~0~ and an empty third value.
        Assert.Equal("Apa~litri~0~0~#Paine~kg~40~5~raft 2", File.ReadAllText("clienti.txt").Split('\t')[18]);
    }

    [Fact]
    public void NearDuplicatePointsArePaired()
    {
        // Vecin and Departe differ only in the tenth field, 159948.2 against 159990, so they lie
        // at different distances from Magazin Central.
        Open("Vecin\tBucharest\t#\t0\t0\t50\t60\t\tgeneric\t159948.2\t93960" + new string('\t', 10) + "\nDeparte\tBucharest\t#\t0\t0\t50\t60\t\tgeneric\t159990\t93960" + new string('\t', 10));
        Assert.Single(In<verpuncte>(() => K(g, "xpButton5"), f =>
        {
            K(f, "xpButton1");
            // With the default limit only Vecin pairs with Magazin Central, at 6.2.
            Assert.Equal("Magazin Central\tVecin\t6.2\r\n", C(f, "txt_dubluri").Text);
            Ui.Get<NumericUpDown>(f, "numericUpDown1").Value = 1400;
            K(f, "xpButton1");
            // Raising the limit to 1400 pairs all three points, giving three rows.
            Assert.Equal(3, L(f, "lst_dubluri").Items.Count);
        }));
    }

    [Fact]
    public void VisitPlanTurnedIntoPointsFromStopsAndSensors()
    {
        Open();
        string d = "conflicte/zile/2024/5/14/temp/";
        Directory.CreateDirectory(d);
        // Stop rows give day, car, three times, two coordinates and seconds; b01abc stops from
        // 10:05 to 10:40 for 2100 seconds.
        File.WriteAllText(d + "raport_stationari.txt", "2024-05-14\tb01abc\t10:05:00\t10:05:00\t10:40:00\t159948\t93960\t2100\n2024-05-14\tb02xyz\t11:00:00\t11:00:00\t13:00:00\t1\t1\t7200\n");
        // An S1 ON event at 12:10 carries its position as degrees, minutes and seconds.
        File.WriteAllText(d + "raport_io.txt", "2024-05-14\tb01abc\t12:10:00\tS1\tON\t44g25m50s\t26g6m0s\n");
        List<string> said = Ui.Modals(() => K(g, "xpButton4"), f =>
        {
            if (f is Import)
            {
                Pick(f, "masina", "B-01-ABC");
                Set(f, "sofer", "Ion", "denumire_strada", "Lipscani", "numar_strada", "3", "tip_punct", "Magazin");
                Ui.Get<DateTimePicker>(f, "zi").Value = new DateTime(2024, 5, 14);
                // The first xpButton1 has no point name yet, which draws the text about the
                // point's name.
                K(f, "xpButton1");
                foreach (string n in new[] { "Client A 10", "Client B 12" })
                {
                    // Substring(0, 8) takes Client A from Client A 10, and Substring(9) takes 10,
                    // the hour that opens a half-hour window.
                    Set(f, "denumire_punct", n.Substring(0, 8));
                    Ui.Get<DateTimePicker>(f, "dela").Value = new DateTime(2024, 5, 14, int.Parse(n.Substring(9)), 0, 0);
                    Ui.Get<DateTimePicker>(f, "panala").Value = new DateTime(2024, 5, 14, int.Parse(n.Substring(9)), 30, 0);
                    K(f, "xpButton1");
                }
                K(f, "xpButton4", "xpButton8", "xpButton9");
            }
            else if (f.Controls.Find("fise", true).Length > 0)
            {
                Pick(f, "fise", "B-01-ABC~Ion~2024-05-14");
                K(f, "getl", "getm", "xpButton6", "xpButton2");
            }
            return false;
        });
        string ok = "Punctele au fost adaugate la fisierul clienti.txt";
        Assert.Contains(said, x => x.Contains("denumirea punctului"));
        Assert.Contains(said, x => x.Contains("Lista a fost salvata"));
        Assert.Equal(2, said.Count(x => x.Contains(ok)));
        // The saved list is named car~driver~day, and each row holds the name, street as
        // Str.~street~number~, the type and the time window.
        Assert.Equal(new[] { "Client A\tStr.~Lipscani~3~\tMagazin\t10:00:00~10:30:00\t", "Client B\tStr.~Lipscani~3~\tMagazin\t12:00:00~12:30:00\t" }, File.ReadAllLines("import/B-01-ABC~Ion~2024-05-14.txt"));
        string[] l = File.ReadAllLines("clienti.txt");
        Assert.StartsWith("Client A\tBucharest\tBucuresti#Str. Lipscani 3\t", l[1]);
        // Client A takes the coordinates of the 10:05 stop inside its window, plus distance 50 and
        // time 120.
        Assert.EndsWith("\t50\t120\t\tMagazin\t159948\t93960" + new string('\t', 10), l[1]);
        Assert.StartsWith("Client B\tBucharest\t", l[2]);
        // Client B, whose window holds no stop, gets coordinates from the S1 event at 12:10
        // instead.
        Assert.EndsWith("\tMagazin\t159950\t93960" + new string('\t', 10), l[2]);
        // The list grows from one point to three.
        Assert.Equal(3, L(g, "listView1").Items.Count);
    }

    [Fact]
    public void CentralPointsSyncWithMariaDbCopiedExportedAndEditedWithAddressAndMapPickers()
    {
        Open();
        var c = Central();
        ListView cl = L(c, "listView1");
        Assert.Equal("Sediu", cl.Items[0].Text);
        // The P1 column header takes the property name seeded into proprietati.
        Assert.Equal("capturat", Ui.Get<ColumnHeader>(c, "P1").Text);
        // Opening the central window mirrors the table into clienti_centrali.txt.
        Assert.StartsWith("Sediu\tBucharest\tIlfov#Str. A 1\t10\t20\t", File.ReadAllText("clienti_centrali.txt"));
        Set(c, "cbx_harta", "Bucharest");
        K(c, "load");
        Raise(c, "coordonate", "30~40~25600");
        Set(c, "nume", "Sediu", "adresa", "Str. B 2", "distanta", "50", "timp", "60", "tippunct", "Depozit");
        Assert.Contains("already a point with this name", Ui.Modals(() => K(c, "save"))[0]);
        Set(c, "nume", "Filiala");
        Assert.Contains("successfully saved", Ui.Modals(() => K(c, "save"))[0]);
        // The new row keeps the map, address, coordinates, type, and user and password in up.
        Assert.Equal("Bucharest|Bucuresti#Str. B 2|30|40|Depozit|demo,demo", Ui.Sql("select concat_ws('|',harta,adresa,x,y,tip,up) from clienti where denumire=@p0 and firma=@p1", "Filiala", "DemoFirma"));
        Assert.Contains("Filiala\tBucharest\tBucuresti#Str. B 2\t30\t40\t50\t60\t", File.ReadAllText("clienti_centrali.txt"));
        Assert.Contains("already a central point", In<import_clienti>(() => K(c, "xpButton4"), f =>
        {
            L(f, "listView1").Items[0].Selected = true;
            // The second xpButton1 tries to import Magazin Central again and is refused as already
            // central.
            K(f, "xpButton1", "xpButton1");
        }).Last());
        Assert.Equal("Bucharest|Bucuresti#Str. Lipscani 1|generic", Ui.Sql("select concat_ws('|',harta,adresa,tip) from clienti where denumire=@p0", "Magazin Central"));
        // Sediu, Filiala and the imported Magazin Central make three rows.
        Assert.Equal(3, cl.Items.Count);
        Assert.Contains("The points were exported", Ui.Modals(() => K(c, "xpButton7"), f =>
        {
            if (f is export_clienti)
            {
                Ui.Get<RadioButton>(f, "all").Checked = true;
                K(f, "xpButton1");
            }
            return Yes(f);
        }).Last());
        // Exporting all writes the three central points into clienti.txt, after the existing
        // Magazin Central.
        Assert.Equal(new[] { "Magazin Central", "Sediu", "Filiala" }, File.ReadAllLines("clienti.txt").Select(l => l.Split('\t')[0]));
        // limite.txt ending in a blank line: the map picker skips it.
        File.AppendAllText("limite.txt", "\n");
        Sel(c, "listView1", "Sediu");
        // Editing Sediu runs through the address picker, the map picker and Edit_puncte_centrale,
        // which gives four texts.
        List<string> said = Ui.Modals(() => DoubleClick(cl), f =>
        {
            if (f is adresa_centrala) Street(f, "Lipscani", "9");
            if (f is setmap_central)
            {
                Pick(f, "maps", "Romania");
                K(f, "xpButton2");
            }
            if (f is Edit_puncte_centrale)
            {
                Pick(f, "judet", "Bucuresti");
                K(f, "xpButton6", "xpButton4", "save");
            }
            return false;
        });
        Assert.Equal(4, said.Count);
        // The part of the last text after its first '|' is a line break followed by R:NU.
        Assert.Equal("\r\nR:NU", said.Last().Split('|')[1]);
        // The address now holds the city, street, number, an empty field and the postal code,
        // joined by '~'.
        Assert.Equal("Romania|Bucuresti#Bucuresti~Lipscani~9~~030031", Ui.Sql("select concat_ws('|',harta,adresa) from clienti where denumire=@p0", "Sediu"));
        Assert.Contains("Sediu\tRomania\tBucuresti#Bucuresti~Lipscani~9~~030031\t", File.ReadAllText("clienti_centrali.txt"));
    }

    [Fact]
    public void AddressPickedByStreetAndByCoordinatesThenMapChanged()
    {
        Open();
        Ui.Get<ComboBox>(g, "judet").SelectedIndex = 0;
        Assert.Single(In<adresa>(() => K(g, "xpButton7"), f =>
        {
            Street(f, "Victoriei", "5");
            // Saving the street tab writes the address into g's adresa at once, as
            // city~street~number~~postal code.
            Assert.Equal("Bucuresti~Victoriei~5~~010061", g.Controls.Find("adresa", true)[0].Text);
            Ui.Get<TabControl>(f, "tabControl1").SelectedIndex = 1;
            Pick(f, "localitati2", "Bucuresti");
            Pick(f, "strazi2", "Lipscani");
            // Lipscani has two numbers with coordinates, 1 and 9; the second is chosen.
            Assert.Equal(new[] { "1", "9" }, L(f, "coordlist").Items.Cast<ListViewItem>().Select(i => i.Text));
            L(f, "coordlist").Items[1].Selected = true;
            K(f, "getcoord");
            // The map combo lists every map that contains the chosen point.
            Assert.Equal(new[] { "Bucharest", "Romania", "L-35-125" }, Ui.Get<ComboBox>(f, "maps").Items.Cast<string>());
            Pick(f, "maps", "Bucharest");
            K(f, "save2");
        }));
        // After save2 the address keeps no postal code and label11 shows the chosen map.
        Assert.Equal("Bucuresti~Lipscani~9~~|Bucharest", C(g, "adresa").Text + "|" + C(g, "label11").Text);
        double[] ll = (double[])Ui.Call(g, "latlon_from_xy", double.Parse(C(g, "x").Text), double.Parse(C(g, "y").Text), "Bucharest");
        // Converting the new x and y back through the Bucharest map must land within 8 of the
        // expected values.
        Assert.True(Math.Abs(ll[0] - 159951.6) < 8 && Math.Abs(ll[1] - 93963.6) < 8);
        ListView lv = L(g, "listView1");
        lv.Items[0].Selected = true;
        Assert.Equal(2, Ui.Modals(() => DoubleClick(lv), f =>
        {
            if (f is setmap)
            {
                // setmap opens on the point's current map before Romania is picked.
                Assert.Equal("Bucharest", C(f, "maps").Text);
                Pick(f, "maps", "Romania");
                K(f, "xpButton2");
            }
            if (f is Edit_puncte) K(f, "xpButton4", "save");
            return false;
        }).Count);
        string[] p = File.ReadAllLines("clienti.txt")[0].Split('\t');
        Assert.Equal("Romania", p[1]);
        // After the map change, converting the stored x and y through Romania rounds back to
        // 159948 and 93960.
        Assert.Equal(new[] { 159948.0, 93960.0 }, ((double[])Ui.Call(g, "latlon_from_xy", double.Parse(p[3]), double.Parse(p[4]), "Romania")).Select(v => Math.Round(v)));
        // The street page unreachable: the error is shown, not thrown.
        Assert.Contains(In<adresa>(() => K(g, "xpButton7"), f => { server.Stop(); Pick(f, "localitati", "Bucuresti"); }), x => x.Contains("Server sau pagina indisponibila"));
    }

    [Fact]
    public void CentralPointsThroughTheServerPages()
    {
        Open();
        // pb.txt points SITE at the server's gps pages with an empty TIPB, so central points go
        // through HTTP pages rather than MariaDB.
        File.WriteAllText("pb.txt", "PATH:\nSITE:http://" + Srv + "/gps\nTIPB:\n");
        File.WriteAllText(Path.Combine(data, "central/punctedef.txt"), "DemoFirma\tDepozit\t002\n");
        K(g, "xpButton6");
        var c = Application.OpenForms.OfType<geofpunctecentrale>().Single();
        Assert.Equal("Magazin Central", L(c, "listView1").Items[0].Text);
        // The types of the firm from central/punctedef.txt are written to
        // image/puncte_definite_centrale.txt without the firm column.
        Assert.Equal("Depozit\t002\n", File.ReadAllText("image/puncte_definite_centrale.txt"));
        Set(c, "cbx_harta", "Bucharest");
        K(c, "load");
        Raise(c, "coordonate", "30~40~25600");
        Set(c, "nume", "Filiala Nord", "adresa", "Str. B", "distanta", "50", "timp", "60", "tippunct", "Depozit");
        // The save text holds one R: line per answer from the server.
        Assert.Contains("successfully saved:\r\nR:DA\r\nR:NU", Ui.Modals(() => K(c, "save"))[0]);
        // Spaces are sent as __ and fields are joined by ~,~.
        Assert.Contains("central/addclient.php\tuser=demo&pass=demo&firma=DemoFirma&datele=Filiala__Nord~,~Bucharest~,~Bucuresti#Str.__B~,~30~,~40~,~50~,~60~,", Received());
        // The server side keeps the firm first, then the point's fields.
        Assert.Contains("DemoFirma\tFiliala Nord\tBucharest\tBucuresti#Str. B\t30\t40\t", File.ReadAllText(Path.Combine(data, "central/clienti.txt")));
        Sel(c, "listView1", "Filiala Nord");
        // delpuncte_centrale deletes the selected point, and the server file drops it.
        Assert.Contains("The point was deleted", In<delpuncte_centrale>(() => K(c, "button4"), f => K(f, "xpButton1")).Last());
        Assert.DoesNotContain("Filiala Nord", File.ReadAllText(Path.Combine(data, "central/clienti.txt")));
    }

    [Fact]
    public void PointsShownOnTheFlashMapAndOnTheWebMap()
    {
        List<string> d;
        main = Ui.Main(out server, out data, out d);
        var v = new view_points();
        // The private fields are set through reflection before the dialog is shown.
        F(v, "harta", "Bucharest", "tip", "LM", "detalii", "Magazin Central~Bucharest");
        Assert.Single(In<view_points>(() => v.ShowDialog(), f => Assert.Equal("Bucharest|gata", Flash(f).GetVariable("_root.textul") + "|" + Flash(f).GetVariable("_root.varxml"))));
        // Magazin Central, a generic point, is exported as Firma001 at -2148, 6366.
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
        // The schema is reloaded and all three tables emptied, so each test starts from the same
        // rows.
        Ui.Sql(File.ReadAllText("schema.sql") + ";delete from clienti;delete from proprietati;delete from puncte_definite");
        // 22 parameters: eleven point values, ten empty P1 to P10 values and the firm.
        Ui.Sql("insert into clienti (denumire,harta,adresa,x,y,d,t,detalii,tip,lat,lon,P1,P2,P3,P4,P5,P6,P7,P8,P9,P10,firma) values (" + string.Join(",", Enumerable.Range(0, 22).Select(i => "@p" + i)) + ")",
            new object[] { "Sediu", "Bucharest", "Ilfov#Str. A 1", "10", "20", "100", "600", "", "Depozit", "159948", "93960" }.Concat(Enumerable.Repeat("", 10)).Concat(new[] { "DemoFirma" }).ToArray());
        // @p3 holds the firm for both inserts.
        Ui.Sql("insert into proprietati values (@p0,@p1,@p2,@p3);insert into puncte_definite values (@p4,@p5,@p3)", "P1", "capturat", "DA/NU", "DemoFirma", "Depozit", "002");
        K(g, "xpButton6");
        return Application.OpenForms.OfType<geofpunctecentrale>().Single();
    }

    /// <summary>
    /// NP selects non-public instance members for F and DoubleClick.
    /// </summary>
    const System.Reflection.BindingFlags NP = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
    /// <summary>
    /// F takes alternating field names and values, so an odd count makes nv[i + 1] throw.
    /// </summary>
    static void F(object o, params object[] nv) { for (int i = 0; i < nv.Length; i += 2) o.GetType().GetField((string)nv[i], NP).SetValue(o, nv[i + 1]); }
    static void Pick(object f, string combo, string item) { ComboBox b = Ui.Get<ComboBox>(f, combo); b.SelectedIndex = b.Items.IndexOf(item); }
    static void Sel(object f, string list, string text) { L(f, list).Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true; }
    /// <summary>
    /// OnDoubleClick is protected, so it is invoked through reflection.
    /// </summary>
    static void DoubleClick(Control c) { c.GetType().GetMethod("OnDoubleClick", NP).Invoke(c, new object[] { EventArgs.Empty }); }

    /// <summary>
    /// Returns "" when no request has been logged yet.
    /// </summary>
    string Received() { string r = Path.Combine(data, "received.txt"); return File.Exists(r) ? File.ReadAllText(r) : ""; }
    static AxShockwaveFlashObjects.AxShockwaveFlash Flash(object f) { return Ui.Get<AxShockwaveFlashObjects.AxShockwaveFlash>(f, "axShockwaveFlash1"); }
    /// <summary>
    /// Builds the FSCommand event and raises it with f as sender.
    /// </summary>
    static void Raise(object f, string cmd, string args) { Flash(f).RaiseOnFSCommand(f, new AxShockwaveFlashObjects._IShockwaveFlashEvents_FSCommandEvent(cmd, args)); }
    /// <summary>
    /// Searches nested controls for a button whose text without &amp; is Yes; it returns whether
    /// one was clicked.
    /// </summary>
    static bool Yes(Form f) { Button b = Buttons(f).FirstOrDefault(x => x.Text.Replace("&", "") == "Yes"); if (b == null) return false; b.PerformClick(); return true; }
    static IEnumerable<Button> Buttons(Control c) { return c.Controls.OfType<Button>().Concat(c.Controls.Cast<Control>().SelectMany(Buttons)); }
    /// <summary>
    /// Removes whitespace between tags, so the asserted fragments match however the file is
    /// indented.
    /// </summary>
    static string Xml(string f) { return System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(f), @">\s+<", "><"); }
    static Control C(object f, string n) { return Ui.Get<Control>(f, n); }
    /// <summary>
    /// Takes alternating control names and texts.
    /// </summary>
    static void Set(object f, params string[] nv) { for (int i = 0; i < nv.Length; i += 2) C(f, nv[i]).Text = nv[i + 1]; }

    // For Ui.Modals: the dialog of type T goes to a, then is closed; the others are read and closed. Returns the texts read.
    static List<string> In<T>(Action act, Action<T> a) where T : Form
    {
        // For a form of type T, a runs before false is returned; any other form just gets false.
        return Ui.Modals(act, f => { if (f is T) a((T)f); return false; });
    }
    static ListView L(object f, string n) { return Ui.Get<ListView>(f, n); }
    /// <summary>
    /// Clicks in the order given, so one call can run a whole sequence of buttons.
    /// </summary>
    static void K(object f, params string[] b) { foreach (string x in b) Ui.Click(f, x); }
    // The address picker's street tab: a street of Bucuresti, its first postal code and the number, saved.
    static void Street(Form f, string strada, string numar)
    {
        Pick(f, "localitati", "Bucuresti");
        Pick(f, "strazi", strada);
        // The first postal code of the street is taken.
        L(f, "codlist").Items[0].Selected = true;
        K(f, "getcod");
        Set(f, "numar", numar);
        K(f, "save");
    }
}
