/*
 * Exercises the SELNODEX main window end to end. Each test builds it with Ui.Main, directly or
 * through Start, which also fills the server, data and dialogs fields through out parameters. The
 * test then drives buttons, menus and dialogs by control name and checks the files written in the
 * working folder and the texts reported. Dispose relies on those fields: it disposes each open
 * form that is not a Form1, stops f's RefreshTimerD before disposing f, and stops the server.
 * OpenBackup, LogIn and RunBackup drive the Backup window and are internal. Pick and SampleDay
 * prepare overlay rows and day files for single tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// SELNODEX's main window, its menus and launchers, and the backup, against the stand-in server.
public class MainWindowTests : IDisposable
{
    /// <summary>
    /// Filled through Ui.Main's out parameter and stopped unconditionally in Dispose, so every test
    /// here must reach a Ui.Main call.
    /// </summary>
    GpsServer.Server server;
    SELNODEX.Form1 f;
    /// <summary>
    /// Folder returned by Ui.Main; tests write files such as dezarm.txt, dispeceri.txt and the
    /// firme day folders under it with Path.Combine.
    /// </summary>
    string data;
    /// <summary>
    /// List returned by Ui.Main; the first test searches it for the last-backup text built from its
    /// lastbackup argument.
    /// </summary>
    List<string> dialogs;

    /// <summary>
    /// Default start; tests that need another password, user or lastbackup value call Ui.Main
    /// themselves with named arguments.
    /// </summary>
    void Start() { f = Ui.Main(out server, out data, out dialogs); }

    public void Dispose()
    {
        // ToList copies the open forms first, because disposing a form removes it from
        // Application.OpenForms while the loop is still running; a second Form1 such as g is
        // skipped, so the tests that create one dispose it themselves.
        foreach (Form o in Application.OpenForms.Cast<Form>().Where(o => !(o is SELNODEX.Form1)).ToList()) o.Dispose();
        // The timer is stopped before the window is disposed so that no elapsed event fires
        // against a disposed form; f can be null if Ui.Main threw.
        if (f != null) { Ui.Get<System.Timers.Timer>(f, "RefreshTimerD").Stop(); f.Dispose(); }
        server.Stop();
    }

    [Fact]
    public void StartWritesTheFirmAndCarListsAndOffersTheBackup()
    {
        // The lastbackup value passed here is the one the dialog text asserted below must quote.
        f = Ui.Main(out server, out data, out dialogs, lastbackup: "2024-05-13");
        // firma.txt holds an id, a tab and the firm name; Trim drops the trailing newline before
        // comparing.
        Assert.Equal("1\tDemoFirma", File.ReadAllText("firma.txt").Trim());
        Assert.Equal("DemoFirma", Ui.Get<string>(f, "firma"));
        // masini.txt holds one plate per line, in the order the assertion lists them.
        Assert.Equal(new[] { "B-01-ABC", "B-02-XYZ", "CJ-03-DEF" }, File.ReadAllLines("masini.txt"));
        Assert.Contains("B-01-ABC", File.ReadAllText("masini_io.txt"));
        Assert.Contains(dialogs, d => d.Contains("Ultimul back-up este din 2024-05-13"));
        // lst_tip must already hold rows at start; the overlay test later checks one of them by
        // its text.
        Assert.NotEmpty(Ui.Get<ListView>(f, "lst_tip").Items);
    }

    [Fact]
    public void StartWithAWrongPasswordGetsNoFirmNorCars()
    {
        f = Ui.Main(out server, out data, out dialogs, pass: "gresit");
        // After a refused login, id_user stays at the text 0 and firma stays empty.
        Assert.Equal("0", Ui.Get<string>(f, "id_user"));
        Assert.Equal("", Ui.Get<string>(f, "firma"));
        // firma.txt is not written at all, while masini.txt exists but holds nothing except
        // whitespace.
        Assert.False(File.Exists("firma.txt"));
        Assert.Equal("", File.ReadAllText("masini.txt").Trim());
    }

    [Fact]
    public void StartAndBackupLogInWithAPasswordOfSigns()
    {
        // A password made of # and + must still log in at start, and ana's id comes back as 8.
        f = Ui.Main(out server, out data, out dialogs, user: "ana", pass: "p#1+2");
        Assert.Equal("8", Ui.Get<string>(f, "id_user"));
        Assert.Equal(new[] { "B-01-ABC", "B-02-XYZ", "CJ-03-DEF" }, File.ReadAllLines("masini.txt"));
        SELNODEX.Backup b = OpenBackup(f);
        LogIn(b, "p#1+2", "ana");
        // The Backup window lists the same three cars after logging in with that password, so the
        // second login path accepted it as well.
        Assert.Equal(3, Ui.Get<ListView>(b, "listView1").Items.Count);
    }

    [Fact]
    public void LanguageMenusTranslateTheCaptionsAndTheChoiceIsKeptForTheNextStart()
    {
        Start();
        // admin takes any Form1, so the same lambda later reads the second window g; menu clicks
        // an item by the prefix of its ToolStripMenuItem name.
        Func<SELNODEX.Form1, string> admin = w => Ui.Get<ToolStripMenuItem>(w, "administrareToolStripMenuItem").Text;
        Action<string> menu = m => Ui.Get<ToolStripMenuItem>(f, m + "ToolStripMenuItem").PerformClick();
        Assert.Equal("Administrare", admin(f));
        menu("germana");
        Assert.Equal("Verwaltung", admin(f));
        // Translation also reaches toolbar buttons such as button6, not only the menu captions.
        Assert.Equal("Gruppen", Ui.Get<Control>(f, "button6").Text);
        menu("engleza");
        Assert.Equal("Administration", admin(f));
        menu("araba");
        Assert.Equal("الإدارة", admin(f));
        // Returning to romana restores the caption seen at start.
        menu("romana");
        Assert.Equal("Administrare", admin(f));
        menu("germana");
        // The last choice is written to config/setari_curente.txt as a tab-separated Limbaj line.
        Assert.Contains("Limbaj:\tgermana", File.ReadAllText("config/setari_curente.txt"));
        SELNODEX.Form1 g = null;
        // A second Form1 built with f's server and a semicolon-separated argument reads that file
        // while it is being constructed, so its caption is already in the last chosen language.
        Ui.Modals(() => g = new SELNODEX.Form1(Ui.Get<string>(f, "server"), "2024-05-13;2024-05-13;demo;demo"));
        // g's timer is stopped at once, because Dispose stops only f's timer.
        Ui.Get<System.Timers.Timer>(g, "RefreshTimerD").Stop();
        Assert.Equal("Verwaltung", admin(g));
        g.Dispose();
    }

    [Fact]
    public void LoginOpensThePointEditorOnlyForAGoodPassword()
    {
        Start();
        // server.txt lists one server as a name, a tab and f's server value; the login dialog's
        // server combo later picks entry 0 from it.
        File.WriteAllText("server.txt", "Demo\t" + Ui.Get<string>(f, "server") + "\n");
        // Before any login, button1 reports a text containing Connect and opens no geofpuncte.
        Assert.Contains(Ui.Modals(() => Ui.Click(f, "button1")), d => d.Contains("Connect"));
        Assert.Empty(Application.OpenForms.OfType<SELNODEX.geofpuncte>());
        var a = new SELNODEX.autentificare(f, null);
        Ui.Get<ComboBox>(a, "server").SelectedIndex = 0;
        Ui.Get<TextBox>(a, "user").Text = "demo";
        // login sets the password, clicks connect and joins whatever Ui.Modals returns, so an
        // empty string below means nothing was returned.
        Func<string, string> login = p => { Ui.Get<TextBox>(a, "pass").Text = p; return string.Join("\n", Ui.Modals(() => Ui.Click(a, "connect"))); };
        // The refusals are checked in order: an empty password, a password containing ';' and a
        // wrong password each give their own text.
        Assert.Contains("No password set!", login(""));
        Assert.Contains("cannot contain", login("a;b"));
        Assert.Contains("User-password incorrect", login("gresit"));
        // None of the refused attempts set loggeofpuncte.
        Assert.Equal("", Ui.Get<string>(f, "loggeofpuncte"));
        // A good password returns nothing and sets loggeofpuncte to OK; upsloggeofpuncte keeps the
        // user, the password and the server, separated by tabs.
        Assert.Equal("", login("demo"));
        Assert.Equal("OK", Ui.Get<string>(f, "loggeofpuncte"));
        Assert.Equal("demo\tdemo\t" + Ui.Get<string>(f, "server"), Ui.Get<string>(f, "upsloggeofpuncte"));
        // firma.txt now holds only the name, where the start wrote the id, a tab and the name.
        Assert.Equal("DemoFirma", File.ReadAllText("firma.txt"));
        Ui.Modals(() => Ui.Click(f, "button1"));
        // Once loggeofpuncte is set, the same button1 opens exactly one geofpuncte.
        Assert.Single(Application.OpenForms.OfType<SELNODEX.geofpuncte>());
    }

    [Fact]
    public void OverlaysWriteThePointsAndEventsTheMapShows()
    {
        Start();
        // pad adds eleven empty fields after the eleven filled ones in each clienti.txt row.
        string pad = new string('\t', 11);
        // The ninth field is the point type: Client1 is generic and Magazin2 is Magazin, so
        // checking only generic below must export Client1 alone.
        File.WriteAllText("clienti.txt", "Client1\tBucharest\tStr. A 1\t0\t0\t100\t600\tdet1\tgeneric\t159948\t93960" + pad + "\nMagazin2\tBucharest\tStr. B 2\t0\t0\t100\t600\tdet2\tMagazin\t159950\t93962" + pad + "\n");
        // xpButton14 toggles the pze panel, as the launcher test asserts.
        Ui.Click(f, "xpButton14");
        Ui.Get<ListView>(f, "lst_tip").Items.Cast<ListViewItem>().First(i => i.Text == "generic").Checked = true;
        // With only generic checked, xpButton4 returns no texts and writes temp/puncte.xml with
        // numbered Punct elements.
        Assert.Empty(Ui.Modals(() => Ui.Click(f, "xpButton4")));
        string x = File.ReadAllText("temp/puncte.xml");
        Assert.Contains("<Punct001>", x);
        Assert.Contains("<Nume>Client1</Nume>", x);
        Assert.DoesNotContain("Magazin2", x);
        // a group and a program of points
        Directory.CreateDirectory("points/programe");
        // A group file in points/ uses the same row layout as clienti.txt.
        File.WriteAllText("points/G1.txt", "Punct1\tBucharest\tStr. C 3\t0\t0\t100\t600\tdet3\tgeneric\t159948\t93960" + pad + "\n");
        // A file in points/programe has nine fields and puts the coordinates in the fourth and
        // fifth.
        File.WriteAllText("points/programe/P1.txt", "Punct2\tBucharest\tStr. D 4\t159948\t93960\t100\t600\tdet4\tgeneric\n");
        Pick("lst_gr", "xpButton16", "G1");
        Assert.Empty(Ui.Modals(() => Ui.Click(f, "xpButton15")));
        Assert.Contains("<Nume>Punct1</Nume>", File.ReadAllText("temp/puncte.xml"));
        Pick("lst_pr", "xpButton18", "P1");
        Assert.Empty(Ui.Modals(() => Ui.Click(f, "xpButton17")));
        Assert.Contains("<Nume>Punct2</Nume>", File.ReadAllText("temp/puncte.xml"));
        // events of one car and day, of the checked kinds, in the time window
        Assert.Contains("choose a single car", Ui.Modals(() => Ui.Click(f, "xpButton6"))[0]);
        object ext;   // the web map's window.external hands over the view the user asks for
        ((MsHtmHstInterop.IDocHostUIHandler)f).GetExternal(out ext);
        ((SELNODEX.IPopulateWindow_F1)ext).PopulateWindow("cereruta;harta.php?dela=2024-05-14~08_00_00&panala=2024-05-14~09_00_00&nr_masina=B-01-ABC");
        // A car and a day are now set, but date/ holds no files for that day yet.
        Assert.Contains("no backup on this day", Ui.Modals(() => Ui.Click(f, "xpButton6"))[0]);
        // Once that car's files for the day are in date/, the same button can build events.
        SampleDay("b01abc");
        // Only the Marfa event kind is checked, and only events inside the requested hour are
        // kept.
        Ui.Get<ListView>(f, "lst_ev").Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "Marfa").Checked = true;
        Assert.Empty(Ui.Modals(() => Ui.Click(f, "xpButton6")));
        x = File.ReadAllText("temp/events.xml");
        // Splitting on the Event2 tag yields one more piece than the number of tags, so the
        // subtraction counts four events.
        Assert.Equal(4, x.Split(new[] { "<Event2>" }, StringSplitOptions.None).Length - 1);
        // Each Adresa holds the event time followed by ;;4;.
        Assert.Contains("<Adresa>2024-05-14 08:20:00;;4;</Adresa>", x);
        Assert.Contains("<Telefon>Marfa inchis</Telefon>", x);
    }

    [Fact]
    public void LaunchersStartRulesLoadAndTheWebMapAndToolbarHides()
    {
        Start();
        foreach (string p in new[] { "rules", "load" })
        {
            // Each fake exe is a shell script that touches a .started file next to itself, so a
            // launch can be seen on disk; chmod makes it runnable, which needs a Unix-like host.
            File.WriteAllText(p + ".exe", "#!/bin/sh\ntouch \"$(dirname \"$0\")/" + p + ".started\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + p + ".exe").WaitForExit();
        }
        Ui.Click(f, "xpButton7");
        // button4 opens FP, whose button13 is clicked twice: the second click must answer Already
        // done!.
        Ui.Click(f, "button4");
        SELNODEX.FP fp = Application.OpenForms.OfType<SELNODEX.FP>().Single();
        Ui.Click(fp, "button13");
        Assert.Contains("Already done!", Ui.Modals(() => Ui.Click(fp, "button13"))[0]);
        // Polls at most 50 times with 100 ms pauses, about five seconds, because the scripts run
        // as separate processes and create their files later.
        for (int i = 0; i < 50 && !(File.Exists("rules.started") && File.Exists("load.started")); i++) Thread.Sleep(100);
        Assert.True(File.Exists("rules.started") && File.Exists("load.started"));
        // gmap opens a help window whose browser must already be at the expected demo page.
        Ui.Click(f, "gmap");
        SELNODEX.help h = Application.OpenForms.OfType<SELNODEX.help>().Single();
        Assert.Equal("http://www.selnodex.example/demo/europa.html", Ui.Get<AxSHDocVw.AxWebBrowser>(h, "axWebBrowser1").LocationURL);
        Control tb = Ui.Get<Control>(f, "flowLayoutPanel1"), pze = Ui.Get<Control>(f, "pze");
        Ui.Click(f, "hidetb");
        // hidetb hides both the flowLayoutPanel1 toolbar and itself; showtb brings the toolbar
        // back.
        Assert.False(tb.Visible || Ui.Get<Control>(f, "hidetb").Visible);
        Ui.Click(f, "showtb");
        Assert.True(tb.Visible);
        // The pze state is read first, so the test holds whether xpButton14 shows or hides it.
        bool v = pze.Visible;
        Ui.Click(f, "xpButton14");
        Assert.NotEqual(v, pze.Visible);
    }

    [Fact]
    public void TimerListsDisarmedAlertsAndEveryMinuteTheLateCars()
    {
        Start();
        // The dezarm.txt row ends in 600, and the grid's time is checked to lie 590 to 610 seconds
        // from now.
        File.AppendAllText(Path.Combine(data, "dezarm.txt"), "CJ-03-DEF\t0\t600\n");
        // The dispeceri.txt row names demo in its third field.
        File.AppendAllText(Path.Combine(data, "dispeceri.txt"), "0\tDispecer Zi\tdemo\n");
        DataGridView dz = Ui.Get<DataGridView>(f, "dezarm");
        // DisplayTimeEvent is called directly with null sender and arguments instead of waiting
        // for RefreshTimerD.
        Ui.Call(f, "DisplayTimeEvent", null, null);
        Assert.True(dz.Visible);
        Assert.Equal("CJ-03-DEF", dz.Rows[0].Cells[0].Value);
        // The grid holds the time as text, so it is parsed before it is compared with now.
        Assert.InRange((DateTime.Parse((string)dz.Rows[0].Cells[1].Value) - DateTime.Now).TotalSeconds, 590, 610);
        // the late-cars window leaves the other windows usable: no modal window opens
        Assert.Empty(Ui.Modals(() => { for (int i = 0; i < 60; i++) Ui.Call(f, "DisplayTimeEvent", null, null); }));
        ListViewItem late = Ui.Get<ListView>(Application.OpenForms.OfType<SELNODEX.latecars>().Single(), "listView1").Items.Cast<ListViewItem>().Single();
        // Only B-02-XYZ is late; its time is in the second column.
        Assert.Equal("B-02-XYZ\t2024-05-14 10:20:00", late.Text + "\t" + late.SubItems[1].Text);
    }

    [Fact]
    public void TrackingColoursAreListedAndAChangedOneIsSaved()
    {
        Start();
        string[] rows = null;
        // On the coltrack form, the callback records each plate and colour, sets colorDialog1 to
        // 0x123456, selects the third row, clicks xpButton1, then appends that row's new colour.
        Ui.Modals(() => Ui.Get<ToolStripMenuItem>(f, "culoriTrackingToolStripMenuItem").PerformClick(), m =>
        {
            if (m is SELNODEX.coltrack)
            {
                ListView l = Ui.Get<ListView>(m, "lst_car");
                rows = l.Items.Cast<ListViewItem>().Select(i => i.Text + "," + i.SubItems[1].Text).ToArray();
                Ui.Get<ColorDialog>(m, "colorDialog1").Color = System.Drawing.Color.FromArgb(0x12, 0x34, 0x56);
                l.Items[2].Selected = true;
                Ui.Click(m, "xpButton1");
                rows = rows.Concat(new[] { l.Items[2].SubItems[1].Text }).ToArray();
                return false;
            }
            // The colour chooser appears as a form whose type is named DialogForm; it is answered
            // OK, so the preset colour is taken.
            if (m.GetType().Name == "DialogForm") { m.DialogResult = DialogResult.OK; return true; }
            return false;
        });
        // CJ-03-DEF starts with an empty colour and ends as 123456, the hex of red 0x12, green
        // 0x34, blue 0x56; the other two keep FF0000 and 0000FF.
        Assert.Equal(new[] { "B-01-ABC,FF0000", "B-02-XYZ,0000FF", "CJ-03-DEF,", "123456" }, rows);
        // The change is written to culori.txt in the data folder as plate, tab, hex.
        Assert.Contains("CJ-03-DEF\t123456", File.ReadAllText(Path.Combine(data, "culori.txt")));
        // a user with a single car gets its colour too
        SELNODEX.Form1 g = null;
        // sofer logs in as a user with the single car CJ-03-DEF, and the coltrack list must show
        // the colour saved above.
        Ui.Modals(() => g = new SELNODEX.Form1(Ui.Get<string>(f, "server"), "2024-05-13;2024-05-13;sofer;sofer"));
        Ui.Get<System.Timers.Timer>(g, "RefreshTimerD").Stop();
        Ui.Modals(() => Ui.Get<ToolStripMenuItem>(g, "culoriTrackingToolStripMenuItem").PerformClick(), m =>
        {
            if (m is SELNODEX.coltrack) rows = Ui.Get<ListView>(m, "lst_car").Items.Cast<ListViewItem>().Select(i => i.Text + "," + i.SubItems[1].Text).ToArray();
            return false;
        });
        g.Dispose();
        Assert.Equal(new[] { "CJ-03-DEF,123456" }, rows);
    }

    [Fact]
    public void RenameACarInTheBackupRenamesItsDayFilesAndReports()
    {
        Start();
        // The sample day's files are copied as b99old, so the rename has a car named B-99-OLD to
        // work on.
        SampleDay("b99old");
        Directory.CreateDirectory("conflicte/zile/2024/5/14/temp");
        // A conflicts report line naming B-99-OLD must be rewritten by the rename.
        File.WriteAllText("conflicte/zile/2024/5/14/temp/raport_conflicte.txt", "2024-05-14\tB-99-OLD\t-\t08:05:00\tVL\n");
        var said = Ui.Modals(() => Ui.Get<ToolStripMenuItem>(f, "redenumireMasiniToolStripMenuItem").PerformClick(), m =>
        {
            if (!(m is SELNODEX.rencar)) return false;
            TextBox old = Ui.Get<TextBox>(m, "oldnumber");
            ComboBox nou = Ui.Get<ComboBox>(m, "newnumber");
            // Three attempts run in order: a lowercase old number, then the right old number with
            // no new one chosen, then B-02-XYZ chosen.
            old.Text = "b-99-old";
            Ui.Click(m, "xpButton6");
            old.Text = "B-99-OLD";
            Ui.Click(m, "xpButton6");
            nou.SelectedIndex = nou.Items.IndexOf("B-02-XYZ");
            Ui.Click(m, "xpButton6");
            return false;
        });
        // The first text rejects the lowercase number and the second asks for the new number.
        Assert.Contains(said, d => d.Contains("doar litere mari, cifre sau '-'"));
        Assert.Contains(said, d => d.Contains("Nu ati ales noul numar!"));
        Assert.Contains(said, d => d.Contains("Numele masinii a fost schimbat in o zi."));
        // The count of rewritten conflicts files is reported, 1 here.
        Assert.Contains(said, d => d.Contains("schimbat in 1 fisiere din conflicte"));
        // The day folder now holds only b02xyz.txt and ev_b02xyz.txt, so file names use the plate
        // in lowercase without dashes.
        Assert.Equal(new[] { "b02xyz.txt", "ev_b02xyz.txt" }, Directory.GetFiles("date/2024/5/14").Select(Path.GetFileName).OrderBy(n => n).ToArray());
        // The report line keeps its date and now names B-02-XYZ.
        Assert.StartsWith("2024-05-14\tB-02-XYZ\t", File.ReadAllText("conflicte/zile/2024/5/14/temp/raport_conflicte.txt"));
    }

    [Fact]
    public void RenameACarOnADayWithNoConflictsFolder()
    {
        Start();
        SampleDay("b99old");
        var said = Ui.Modals(() => Ui.Get<ToolStripMenuItem>(f, "redenumireMasiniToolStripMenuItem").PerformClick(), m =>
        {
            if (!(m is SELNODEX.rencar)) return false;
            Ui.Get<TextBox>(m, "oldnumber").Text = "B-99-OLD";
            ComboBox nou = Ui.Get<ComboBox>(m, "newnumber");
            nou.SelectedIndex = nou.Items.IndexOf("B-02-XYZ");
            Ui.Click(m, "xpButton6");
            return false;
        });
        // With no conflicte folder for that day, the rename reports 0 conflicts files.
        Assert.Contains(said, d => d.Contains("schimbat in 0 fisiere din conflicte"));
    }

    // Log in, list the cars, download two days of two cars, derive the day reports, delete a day.
    [Fact]
    public void BackupOfTwoDaysForTwoCarsThenDeleteADay()
    {
        Start();
        // Server-side day folders of the firm live under the data folder.
        string day = Path.Combine(data, "firme/2024/5/");
        Directory.CreateDirectory(day + "15/DemoFirma");
        // The next day is made as a copy of the shipped day, and one extra b02xyz line is appended
        // to it below.
        foreach (string p in Directory.GetFiles(day + "14/DemoFirma")) File.Copy(p, day + "15/DemoFirma/" + Path.GetFileName(p));
        File.AppendAllText(day + "15/DemoFirma/b02xyz.txt", "4\t10:30:00\t95000000\t23352000\t0\t0~~\n");   // a fix off the globe, which the shipped day has not
        SELNODEX.Backup b = OpenBackup(f);
        // A refused Backup login shows its text in label3.
        Assert.Contains("User-passord incorrect", LogIn(b, "gresit"));
        LogIn(b, "demo");
        ListView cars = Ui.Get<ListView>(b, "listView1");
        // The Backup list shows the plates in its second column.
        Assert.Equal(new[] { "B-01-ABC", "B-02-XYZ", "CJ-03-DEF" }, cars.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray());
        // The third car is unchecked, so only b01abc and b02xyz are downloaded.
        cars.Items[2].Checked = false;
        From(b).Value = new DateTime(2024, 5, 14);
        To(b).Value = DateTime.Today;
        // A range that ends today is refused with the text asserted here.
        Assert.Contains("cel mai tarziu ziua de ieri", RunBackup(b));
        To(b).Value = new DateTime(2024, 5, 15);
        Assert.Contains("Backup complete", RunBackup(b));
        foreach (string d in new[] { "14", "15" })
        {
            foreach (string c in new[] { "b01abc", "b02xyz" })
                Assert.True(File.Exists("date/2024/5/" + d + "/" + c + ".txt") && File.Exists("date/2024/5/" + d + "/ev_" + c + ".txt") && File.Exists("date/2024/5/" + d + "/txt_" + c + ".txt"));
            // Each day's raport_deplasare has a b02xyz row.
            Assert.Contains("\tb02xyz\t", File.ReadAllText("conflicte/zile/2024/5/" + d + "/temp/raport_deplasare.txt"));
        }
        // B-02-XYZ has no fuel coefficients of its own: its model's serve
        Assert.Contains("2024-05-14\tb02xyz\tConsum estimat\t0.03", File.ReadAllText("conflicte/zile/2024/5/14/temp/raport_global.txt"));
        // the address lines, from add.txt since add.zip is missing
        Assert.Contains("Lipscani#1#Bucuresti#Bucuresti#44.43#26.10", File.ReadAllText("structura/zone/N/L-35-125/C/a/A.txt"));
        // The first car's fifth column reads OK after the download.
        Assert.Equal("OK", cars.Items[0].SubItems[4].Text);
        // The downloaded second day equals the server's first day line by line, so the appended
        // off-globe fix was left out.
        Assert.Equal(File.ReadAllLines(day + "14/DemoFirma/b02xyz.txt"), File.ReadAllLines("date/2024/5/15/b02xyz.txt"));
        // Deleting with from equal to to removes only the first day; the Confirmare box is
        // answered Yes.
        To(b).Value = From(b).Value;
        Assert.Contains("Datele au fost sterse.", string.Join("", Ui.Modals(() => Ui.Click(b, "xpButton3"), m => { if (m.Text != "Confirmare") return false; m.DialogResult = DialogResult.Yes; return true; })));
        // Both date/ and the conflicte folder of the deleted day are gone, while the other day
        // keeps both.
        Assert.False(Directory.Exists("date/2024/5/14") || Directory.Exists("conflicte/zile/2024/5/14"));
        Assert.True(Directory.Exists("date/2024/5/15") && Directory.Exists("conflicte/zile/2024/5/15"));
    }

    // The Backup window opened from the main window's button, with server.txt naming the stand-in by address.
    internal static SELNODEX.Backup OpenBackup(SELNODEX.Form1 f)
    {
        // server.txt is rewritten here, replacing whatever an earlier step of the test wrote.
        File.WriteAllText("server.txt", "Demo\t203.0.113.10\n");
        Ui.Click(f, "button2");
        // Single fails if clicking button2 left no Backup open, or more than one.
        return Application.OpenForms.OfType<SELNODEX.Backup>().Single();
    }

    /// <summary>
    /// From and To read the Backup window's two date pickers by name.
    /// </summary>
    static DateTimePicker From(SELNODEX.Backup b) { return Ui.Get<DateTimePicker>(b, "from"); }
    static DateTimePicker To(SELNODEX.Backup b) { return Ui.Get<DateTimePicker>(b, "to"); }

    /// <summary>
    /// user defaults to demo; the result is label3's text after the click, which is where Backup
    /// reports the login outcome.
    /// </summary>
    internal static string LogIn(SELNODEX.Backup b, string pass, string user = "demo")
    {
        Ui.Get<TextBox>(b, "user").Text = user;
        Ui.Get<TextBox>(b, "pass").Text = pass;
        Ui.Modals(() => Ui.Click(b, "button1"));
        return Ui.Get<Label>(b, "label3").Text;
    }

    // Starts the download thread as the button does, pumping messages until it has ended and its closing message
    // (from the thread, or after the address download) has been shown.
    internal static string RunBackup(SELNODEX.Backup b)
    {
        // spuse counts the forms that reach the callback; the loop keeps pumping while myThread is
        // alive or nothing has arrived yet, and gives up after 30 seconds.
        int spuse = 0;
        return string.Join("\n", Ui.Modals(() =>
        {
            Ui.Click(b, "button2");
            // DoEvents runs the queued window messages while the download thread works.
            for (DateTime end = DateTime.Now.AddSeconds(30); DateTime.Now < end && (Ui.Get<Thread>(b, "myThread").IsAlive || spuse == 0); Thread.Sleep(20))
                Application.DoEvents();
        }, m => { spuse++; return false; }));
    }

    // The overlay panel's list of groups or programs shown on its tab, with a new file's row (as the start lists
    // points/*.txt) selected.
    void Pick(string list, string view, string name)
    {
        // The list's Parent must be a TabPage, or the cast throws.
        ListView l = Ui.Get<ListView>(f, list);
        Ui.Get<TabControl>(f, "tabControl1").SelectedTab = (TabPage)l.Parent;
        Ui.Click(f, view);
        // The row gets an empty second cell and is selected, because the file was written after
        // the start had listed the folder.
        l.Items.Add(new ListViewItem(new[] { name, "" })).Selected = true;
    }

    // The shipped sample day's positions and events of b01abc (firme/2024/5/14 of the stand-in), as a backup
    // keeps them in date/2024/5/14, under the name car.
    void SampleDay(string car)
    {
        Directory.CreateDirectory("date/2024/5/14");
        // Both the positions file and its ev_ events file are copied; File.Copy throws if the
        // target exists, so a car name can be used once per test.
        foreach (string p in new[] { "", "ev_" }) File.Copy(Path.Combine(data, "firme/2024/5/14/DemoFirma/" + p + "b01abc.txt"), "date/2024/5/14/" + p + car + ".txt");
    }
}
