/*
 * Runs the report dialog end to end under xUnit. Each test writes the input files a report reads:
 * day files under date, derived files under conflicte/zile, or files in the served data folder. It
 * then opens the dialog through the main window's menu handler, sets and clicks its controls
 * inside a callback, and checks the HTML written under temp or the lines the server recorded in
 * received.txt. The constructor builds the main window and server, and Dispose tears both down.
 * OpenDialog sends the report dialog to the callback and collects the text of any other modal
 * window for Msg.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SELNODEX;
using Xunit;

// The report dialog (alte_rapoarte) opened from the main window's report menus.
public class ReportTests : IDisposable
{
    /// <summary>
    /// Filled by Ui.Main in the constructor and stopped last in Dispose, after every form is gone.
    /// </summary>
    GpsServer.Server server;
    /// <summary>
    /// Root folder of the served data. Received, Shipped, the mail output and the today's-positions
    /// file are all read or written under it, while every other path in this class is relative to
    /// the current directory.
    /// </summary>
    string data;
    /// <summary>
    /// The main window. Report calls its menu handler, and the zone test calls its xy_from_latlon
    /// method.
    /// </summary>
    Form1 f;
    /// <summary>
    /// A field initializer, so it holds the thread culture from before the constructor body runs.
    /// Dispose puts it back because some tests switch the thread to ro-RO.
    /// </summary>
    System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;

    public ReportTests()
    {
        List<string> d;
        // The list given back through d is not used by any test here.
        f = Ui.Main(out server, out data, out d);
    }

    public void Dispose()
    {
        // Restored first, so a culture set by a test (ro-RO in the temperature and analog tests)
        // does not carry over to the next test class instance.
        System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        // ToList copies the open forms before any is disposed, because disposing a form removes it
        // from Application.OpenForms while the loop runs. The main window is skipped here and
        // disposed on its own next.
        foreach (Form o in Application.OpenForms.Cast<Form>().Where(o => o != f).ToList()) o.Dispose();
        f.Dispose(); server.Stop();
    }

    [Fact]
    public void WorkReport()
    {
        // Copies the sample day's files for both cars into date/2024/5/14, the day the pickers
        // below select.
        Shipped("b01abc", "b02xyz");
        Report("raportDeLucruToolStripMenuItem", a =>
        {
            // Checks rows 0 and 1, so the report has two cars and the HTML gets one row per car
            // for the day.
            Check(a, "points_car", 0, 1);
            Check(a, "zile", 1);
            Ui.Get<DateTimePicker>(a, "from").Value = Ui.Get<DateTimePicker>(a, "to").Value = new DateTime(2024, 5, 14);
            // Null means the click opened no message box, so the report ran without a validation
            // error.
            Assert.Null(OpenDialog.Msg(a, "xpButton1"));
        });
        // The row shows 2024-05-14 as Tuesday, which is the correct weekday for that date.
        Assert.Contains("2024-05-14=Tuesday</td><td>33m 0s</td><td>1h 27m 0s</td><td>7h 0m 0s</td><td>4261</td><td>7.7</td><td>90</td><td>0.83</td>", Temp("UNU.html"));
        // B-02-XYZ has no coefficients of its own: its model's serve
        Assert.Contains("2024-05-14=Tuesday</td><td>10m 0s</td><td>10m 0s</td><td>8h 40m 0s</td><td>240</td><td>1.4</td><td>50.4</td><td>0.03</td>", Temp("UNU.html"));
    }

    [Fact]
    public void TripSheetNamesTheClientOfAStop()
    {
        // A single stop row whose last column is an address. The asserted client name is not in
        // this row, so it has to come from data the window looks up.
        Derived("2024-05-14", "pozitii_stationari", "2024-05-14\tB-01-ABC\t1\t08:15:00\t09:15:00\t159948\t93960\t3600\t\t\t\tLipscani 1 la 5m");
        Report("foiDeParcursToolStripMenuItem", a =>
        {
            // Asked before any car is checked, so this is the first validation the button makes.
            Assert.Contains("There is no car checked!", OpenDialog.Msg(a, "xpButton44"));
            Check(a, "points_car2", 0);
            Ui.Get<DateTimePicker>(a, "points_from").Value = new DateTime(2024, 5, 14);
            // To is set a day before From. The car check is already met at this point, so the
            // message can only come from the date order.
            Ui.Get<DateTimePicker>(a, "points_to").Value = new DateTime(2024, 5, 13);
            Assert.Contains("\"From\" must be before \"To\"", OpenDialog.Msg(a, "xpButton44"));
            // 23:00 on the same day puts the stop of 08:15–09:15 inside the range.
            Ui.Get<DateTimePicker>(a, "points_to").Value = new DateTime(2024, 5, 14, 23, 0, 0);
            Ui.Click(a, "xpButton44");
        });
        Assert.Contains("Client: Magazin Central", Temp("raportare.html"));
    }

    [Fact]
    public void AutomatedTripSheetIsMailed()
    {
        Derived("2024-05-14", "pozitii_stationari", "2024-05-14\tB-01-ABC\t1\t08:15:00\t09:15:00\t159948\t93960\t3600\t\t\t\tLipscani 1 la 5m");
        Report("automateToolStripMenuItem", a =>
        {
            // The add button reports each missing field in turn. Each assert is made before that
            // field is filled, so the four messages pin the order in which the button validates.
            Assert.Contains("Nu ati ales nici un tip de raport", OpenDialog.Msg(a, "xpButton11"));
            Ui.Get<ComboBox>(a, "tip_raport").SelectedIndex = 0;
            Ui.Get<ComboBox>(a, "tip_actiune").SelectedIndex = 0;
            Assert.Contains("Nu ati ales nici o masina", OpenDialog.Msg(a, "xpButton11"));
            Ui.Get<ComboBox>(a, "car_actiune").SelectedIndex = 0;
            Assert.Contains("nici o adresa", OpenDialog.Msg(a, "xpButton11"));
            Ui.Get<Control>(a, "adresa_actiune").Text = "sef@firma.example";
            // Msg joins the dialog title and its message with '|'. A leading '|' therefore means
            // the confirmation comes with an empty title.
            Assert.Equal("|Actiunea a fost adaugata", OpenDialog.Msg(a, "xpButton11"));
            // A second click with the same fields is refused as a duplicate of the action at
            // position 1, so actiuni.txt still holds one line.
            Assert.Contains("exista deja pe pozitia 1", OpenDialog.Msg(a, "xpButton11"));
            // The stored action has four tab-separated columns: report type, action, plate and
            // address.
            Assert.Equal("Foi Parcurs\tMail\tB-01-ABC\tsef@firma.example", File.ReadAllText("actiuni.txt").Trim());
            Check(a, "lista_actiuni", 0);
            Ui.Get<DateTimePicker>(a, "action_from").Value = new DateTime(2024, 5, 14);
            Ui.Get<DateTimePicker>(a, "action_to").Value = new DateTime(2024, 5, 14, 23, 0, 0);
            // Runs the checked action for the day. Its mail and server request are asserted after
            // the dialog closes.
            Ui.Click(a, "xpButton13");
            Ui.Get<ListView>(a, "lista_actiuni").Items[0].Selected = true;
            // Deleting needs a selected row, so item 0 is selected first. The file is then left
            // empty, as the next line checks.
            Assert.Equal("|Actiunea a fost stearsa", OpenDialog.Msg(a, "xpButton12"));
            Assert.Equal("", File.ReadAllText("actiuni.txt"));
        });
        Assert.Contains("Client: Magazin Central", File.ReadAllText(Path.Combine(data, "central/upload/mails/raportare.html")));
        // Received holds the requests the server logged, one per line, with the script name and
        // its query separated by a tab.
        Assert.Contains("damail.php\tspre=sef@firma.example", Received);
    }

    [Fact]
    public void SpeedingTodayFromTheServer()
    {
        DateTime n = DateTime.Now;
        // Month and day are written without zero padding, e.g. May 14 gives firme/2024/5/14.
        // DateTime.Now puts the file under today's folder, which the current-day menu reads.
        string dir = Path.Combine(data, "firme", n.Year.ToString(), n.Month.ToString(), n.Day.ToString(), "DemoFirma");
        Directory.CreateDirectory(dir);
        // Two fixes a minute apart. The report's asserted v=144Km/h comes from the window's own
        // computation on them.
        File.WriteAllText(Path.Combine(dir, "b01abc.txt"), "1\t10:00:00\t44260000\t26060000\t20\t0~~\n2\t10:01:00\t44261000\t26061000\t40\t0~~\n");
        Report("ziuaCurentaToolStripMenuItem", a =>
        {
            Check(a, "loco_cars", 0);
            Ui.Click(a, "xpButton57");
        });
        Assert.Contains("v=144Km/h", Temp("deptras.html"));
    }

    [Fact]
    public void DispatcherActivity()
    {
        // One dispatcher action line in the data folder, dated 2024-05-14 and carrying
        // altedetalii=Ion.
        File.WriteAllText(Path.Combine(data, "actdisp.txt"), "7\t2024-05-14 10:00:00\t2024-05-14\tuser=demo&pass=demo&idd=7&tip=4&nume=Usa&x=1&altedetalii=Ion\n");
        Report("dispeceratToolStripMenuItem", a =>
        {
            // Must come before the report button: after this click the dispatcher's name appears
            // in label34, which is asserted.
            Ui.Click(a, "button1");
            Assert.Equal("Dispecer Demo", Ui.Get<Label>(a, "label34").Text);
            Ui.Get<DateTimePicker>(a, "from_disp").Value = Ui.Get<DateTimePicker>(a, "to_disp").Value = new DateTime(2024, 5, 14);
            Ui.Click(a, "button2");
        });
        Assert.Contains("<td>2024-05-14 10:00:00</td><td>Usa</td><td>Alocare alarma la: Ion</td>", Temp("rapdisp1.html"));
        // The report also keeps the raw line in a file named after the day, under disper/rapdisp
        // relative to the current directory.
        Assert.Contains("altedetalii=Ion", File.ReadAllText("disper/rapdisp/2024-05-14.txt"));
    }

    [Fact]
    public void CloseStopsAliveAndOdometer()
    {
        // The stops of the two cars overlap from 08:30 to 09:00 on the same day. Both plates head
        // the collision table asserted at the end.
        Derived("2024-05-14", "raport_stationari", "2024-05-14\tB-01-ABC\t1\t08:00:00\t09:00:00\t159948\t93960\t3600", "2024-05-14\tB-02-XYZ\t1\t08:30:00\t10:00:00\t159949\t93960\t5400");
        Day("2024-05-14", "b01abc", "1\t08:00:00\t44261000\t26061000\t0\t0~~", "2\t08:10:00\t44262000\t26062000\t15\t90~~", "3\t08:20:00\t44263000\t26063000\t0\t0~~");
        // A fuel receipt for B-01-ABC only. That is why B-02-XYZ is expected to show that it has
        // no odometer readings.
        File.WriteAllText("bonuri.txt", "2024-05-14 07:00:00\tB-01-ABC\t40\t300\t12000\t1\t-\n");
        Report("contoareToolStripMenuItem", a =>
        {
            Check(a, "points_car2", 0);
            // With one car checked, the collision report refuses to run. Checking row 1 next makes
            // two.
            Assert.Contains("Must be at least 2 car checked!", OpenDialog.Msg(a, "xpButton51"));
            Check(a, "points_car2", 1);
            Ui.Get<DateTimePicker>(a, "points_from").Value = new DateTime(2024, 5, 14);
            Ui.Get<DateTimePicker>(a, "points_to").Value = new DateTime(2024, 5, 14, 23, 0, 0);
            Ui.Click(a, "xpButton51");
            // The user field is still empty at this point, so the login button complains about the
            // user length.
            Assert.Contains("2 caractere la user", OpenDialog.Msg(a, "xpButton41"));
            Ui.Get<Control>(a, "user").Text = Ui.Get<Control>(a, "pass").Text = "demo";
            Ui.Click(a, "xpButton41");
            Assert.Equal("Tracker 1", Ui.Get<ListView>(a, "alive").Items[0].Text);
            // Today is refused (only up to yesterday). 2024-05-14 23:00 is then accepted.
            Ui.Get<DateTimePicker>(a, "panalak").Value = DateTime.Now;
            Assert.Contains("doar pana ieri", OpenDialog.Msg(a, "xpButton28"));
            Ui.Get<DateTimePicker>(a, "panalak").Value = new DateTime(2024, 5, 14, 23, 0, 0);
            // The odometer report uses its own list, points_car, separate from points_car2 used
            // for collisions.
            Check(a, "points_car", 0, 1);
            Ui.Click(a, "xpButton28");
        });
        Assert.Contains("<td><b>B-01-ABC</b></td><td><b>B-02-XYZ</b></td>", Temp("coliziuni.html"));
        Assert.Contains("<tr><td>B-01-ABC</td><td>12000.", Temp("KILOMETRAJE.html"));
        Assert.Contains("<tr><td>B-02-XYZ</td><td>Nu are kilometraje introduse</td>", Temp("KILOMETRAJE.html"));
    }

    [Fact]
    public void DigitalSensorActivity()
    {
        // Engine closed at 08:30 and opened at 09:30. Both fall inside the 08:00–10:00 window set
        // below.
        Derived("2024-05-14", "pozitii_io", "2024-05-14\tB-01-ABC\t08:30:00\tMotor\tinchis\t44g26m6s\t26g6m0s\t\t\tLipscani", "2024-05-14\tB-01-ABC\t09:30:00\tMotor\tdeschis\t44g26m6s\t26g6m0s\t\t\tLipscani");
        Report("digitaliToolStripMenuItem", a =>
        {
            Check(a, "points_car_s", 0);
            Check(a, "zile_s", 1);
            Ui.Get<DateTimePicker>(a, "from_s").Value = Ui.Get<DateTimePicker>(a, "to_s").Value = new DateTime(2024, 5, 14);
            // Only the time of day of these pickers matters to the window, so today's date carries
            // the hours.
            Ui.Get<DateTimePicker>(a, "h1_s").Value = DateTime.Today.AddHours(8);
            Ui.Get<DateTimePicker>(a, "h2_s").Value = DateTime.Today.AddHours(10);
            Ui.Click(a, "xpButton3");
            // The sample day's event file is copied only now, since it is needed just by the
            // monthly button that follows.
            Shipped("b01abc", "ev_b01abc");
            Ui.Get<DateTimePicker>(a, "lunisenz").Value = new DateTime(2024, 5, 14);
            Ui.Click(a, "xpButton43");
        });
        // One hour closed between the two events, counted once in each state.
        Assert.Contains("Motor</td><td>1h 0m 0s</td><td>1h 0m 0s</td><td>1</td><td>1</td>", Temp("TREI.html"));
        Assert.Contains("<tr><td>14</td><td>1h 5m 0s</td><td>4261</td><td>1</td>", Temp("lunar.html"));
        // a night window, 09:00 to 08:00 of the next day
        Report("digitaliToolStripMenuItem", a =>
        {
            Check(a, "points_car_s", 0);
            Check(a, "zile_s", 1);
            Ui.Get<DateTimePicker>(a, "from_s").Value = Ui.Get<DateTimePicker>(a, "to_s").Value = new DateTime(2024, 5, 14);
            Ui.Get<DateTimePicker>(a, "h1_s").Value = DateTime.Today.AddHours(9);
            Ui.Get<DateTimePicker>(a, "h2_s").Value = DateTime.Today.AddHours(8);
            Ui.Click(a, "xpButton3");
        });
        Assert.Contains("<tr><td>2024-05-14 09:30:00</td><td>Motor</td><td>deschis</td>", Temp("TREI.html"));
        // With the window running from 09:00 to 08:00 of the next day, the 08:30 closing lies
        // outside it. Only the 09:30 event is listed.
        Assert.Contains("<tr><td>Motor</td><td>30m 0s</td><td>14h 29m 59s</td><td>1</td><td>0</td></tr>", Temp("TREI.html"));
    }

    [Fact]
    public void SynthesisExportedToTheCrm()
    {
        // Derived rows name the car in lower case without dashes. The list still shows it by its
        // plate, as the next asserts check.
        Derived("2024-05-14", "raport_global", "2024-05-14\tb01abc\tDistanta totala parcursa\t1234", "2024-05-14\tb01abc\tConsum estimat\t9.5");
        Report("sintezeToolStripMenuItem", a =>
        {
            Assert.Contains("There is no car checked!", OpenDialog.Msg(a, "xpButton34"));
            // The activity button makes the same car check as the synthesis button.
            Assert.Contains("There is no car checked!", OpenDialog.Msg(a, "xpButton36"));   // Activitate
            Check(a, "masini_sinteze", 0);
            Ui.Get<DateTimePicker>(a, "dela_sinteze").Value = Ui.Get<DateTimePicker>(a, "panala_sinteze").Value = new DateTime(2024, 5, 14);
            Ui.Click(a, "xpButton34");
            ListViewItem r = Ui.Get<ListView>(a, "lista_sinteze").Items[0];
            // Columns with no value in raport_global are shown as "-". Only distance (1234) and
            // consumption (9.5) are filled.
            Assert.Equal(new[] { "B-01-ABC", "2024-05-14", "-", "-", "-", "1234", "-", "-", "9.5" }, r.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text));
            r.Checked = true;
            // The export sends only the checked row and only the fields whose boxes are ticked;
            // here both are ticked.
            Ui.Get<CheckBox>(a, "km_sinteze").Checked = Ui.Get<CheckBox>(a, "consum_sinteze").Checked = true;
            Ui.Click(a, "xpButton35");
        });
        // The request carries day, km and consumption from the checked row. Its id value comes
        // from the window, not from this test.
        Assert.Contains("m2mkm.php\tid=501&zi=2024-05-14&km=1234&consum=9.5", Received);
        // a range that starts on a day with no global report
        Report("sintezeToolStripMenuItem", a =>
        {
            Check(a, "masini_sinteze", 0);
            Ui.Get<DateTimePicker>(a, "dela_sinteze").Value = new DateTime(2024, 5, 13);
            Ui.Get<DateTimePicker>(a, "panala_sinteze").Value = new DateTime(2024, 5, 14);
            Ui.Click(a, "xpButton34");
            // Each row is reduced to "day|distance". The 13th, which has no file, still gets a
            // row, with "-" for distance.
            Assert.Equal(new[] { "2024-05-13|-", "2024-05-14|1234" }, Ui.Get<ListView>(a, "lista_sinteze").Items.Cast<ListViewItem>().Select(x => x.SubItems[1].Text + "|" + x.SubItems[5].Text));
        });
    }

    [Fact]
    public void TemperatureReport()
    {
        Derived("2024-05-14", "raport_tc", "2024-05-14\tb01abc\t08:00:00\t1\t215\t159948\t93960\tS1", "2024-05-14\tb01abc\t09:00:00\t1\t2050\t159948\t93960\tS1");
        Report("temperaturaToolStripMenuItem", a =>
        {
            Assert.Contains("Nu ati ales nici o masina!", OpenDialog.Msg(a, "xpButton39"));
            Check(a, "carlist_tc", 0);
            Ui.Get<DateTimePicker>(a, "dela_tc").Value = new DateTime(2024, 5, 14);
            Ui.Get<DateTimePicker>(a, "panala_tc").Value = new DateTime(2024, 5, 14, 23, 0, 0);
            Ui.Click(a, "xpButton39");
        });
        // The second value is asserted as -5 in the report.
        Assert.Contains("<tr><td>2024-05-14 08:00:00</td><td>21.5</td>", Temp("raptc.html"));
        Assert.Contains("<tr><td>2024-05-14 09:00:00</td><td>-5</td>", Temp("raptc.html"));
        // a day whose file holds a blank line; its row's map, under a culture with a decimal comma
        Derived("2024-05-15", "raport_tc", "", "2024-05-15\tb01abc\t08:00:00\t1\t300\t44g25m30s\t26g5m24s\tS1");
        // ro-RO formats decimals with a comma. The assert below checks that the map script still
        // uses a point.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ro-RO");
        Report("temperaturaToolStripMenuItem", a =>
        {
            Check(a, "carlist_tc", 0);
            Ui.Get<DateTimePicker>(a, "dela_tc").Value = new DateTime(2024, 5, 15);
            Ui.Get<DateTimePicker>(a, "panala_tc").Value = new DateTime(2024, 5, 15, 23, 0, 0);
            Ui.Click(a, "xpButton39");
            Ui.Get<ListView>(a, "listev_tc").Items[0].Selected = true;
            // The double-click handler is invoked directly, with the first row selected just
            // before, to write the row's map page.
            Ui.Call(a, "listev_tc_DoubleClick", a, EventArgs.Empty);
        });
        Assert.Contains("<tr><td>2024-05-15 08:00:00</td><td>30</td>", Temp("raptc.html"));
        // 44g25m30s read as degrees, minutes and seconds is 44 + 25/60 + 30/3600 = 44.425, and
        // 26g5m24s is 26 + 5/60 + 24/3600 = 26.09. Both match the point in the map call.
        Assert.Contains("new google.maps.LatLng(44.425,26.09);", Temp("poztc.html"));
    }

    [Fact]
    public void SensorEventsAgainstAZoneGroup()
    {
        // The first event is at 44g26m6s ≈ 44.435 and 26g6m0s = 26.1, inside the Depou rectangle
        // below. The second is at 45g0m0s, north of it.
        Derived("2024-05-14", "pozitii_io", "2024-05-14\tB-01-ABC\t08:30:00\tMotor\tinchis\t44g26m6s\t26g6m0s\t\t\tLipscani", "2024-05-14\tB-01-ABC\t09:30:00\tMotor\tdeschis\t45g0m0s\t26g6m0s\t\t\tPloiesti");
        Directory.CreateDirectory("goog/geof");
        // Four corners separated by '#', each written as latitude~longitude, spanning 44.42–44.45
        // and 26.09–26.12.
        File.WriteAllText("goog/geof/Depou.txt", "44.42~26.09#44.45~26.09#44.45~26.12#44.42~26.12\n");
        // A zone group named Baze that lists Depou. The combo box below selects it by this file's
        // name.
        File.WriteAllText("goog/grupuri/Baze.txt", "google\tDepou\tArea\t-\n");
        Report("digitaliToolStripMenuItem", a =>
        {
            // Asked before a group is chosen, so the zone button refuses first.
            Assert.Contains("Selectati mai intai un grup de zone", OpenDialog.Msg(a, "xpButton26"));
            Check(a, "points_car_s", 0);
            Check(a, "zile_s", 1);
            Ui.Get<DateTimePicker>(a, "from_s").Value = Ui.Get<DateTimePicker>(a, "to_s").Value = new DateTime(2024, 5, 14);
            Ui.Get<DateTimePicker>(a, "h1_s").Value = DateTime.Today.AddHours(8);
            Ui.Get<DateTimePicker>(a, "h2_s").Value = DateTime.Today.AddHours(10);
            Ui.Click(a, "xpButton3");
            Ui.Get<ComboBox>(a, "grupuri_geof").SelectedItem = "Baze";
            Ui.Click(a, "xpButton26");
        });
        Assert.Contains("<tr><td>b01abc</td><td>Motor</td><td>inchis</td><td>2024-05-14 08:30:00</td><td>google:Depou</td></tr>", Temp("SENZGEOF.html"));
        // The event outside every zone of the group gets "-" in the zone column.
        Assert.Contains("<td>deschis</td><td>2024-05-14 09:30:00</td><td>-</td>", Temp("SENZGEOF.html"));
    }

    [Fact]
    public void AccelerationComparedWithAReferenceCar()
    {
        // fixes two seconds apart, an acceleration the shipped day (fixes minutes apart) does not have; the kind of
        // comparison is the one the window presets
        Day("2024-05-14", "b01abc", "1\t08:00:00\t44261000\t26061000\t0\t0~~", "2\t08:00:02\t44261000\t26061000\t10\t0~~");
        // B-02-XYZ speeds up twice (0→10→20) where B-01-ABC speeds up once, which fits the 200%
        // against the reference car.
        Day("2024-05-14", "b02xyz", "1\t08:00:00\t44261000\t26061000\t0\t0~~", "2\t08:00:02\t44261000\t26061000\t10\t0~~", "3\t08:00:04\t44261000\t26061000\t20\t0~~");
        Report("regimDeMersToolStripMenuItem", a =>
        {
            Ui.Get<DateTimePicker>(a, "from_compar").Value = new DateTime(2024, 5, 15);
            Ui.Get<DateTimePicker>(a, "to_compar").Value = new DateTime(2024, 5, 14);
            // From is a day after To, so the check is refused. Setting From back to the 14th makes
            // the range valid.
            Assert.Contains("\"From\" must be before or equal with \"To\"", OpenDialog.Msg(a, "xpButton10"));
            Ui.Get<DateTimePicker>(a, "from_compar").Value = new DateTime(2024, 5, 14);
            // Only row 1 is checked. The reference car is chosen in the etalon box and still
            // appears in the table's header.
            Check(a, "regim_cars", 1);
            Ui.Get<ComboBox>(a, "etalon").SelectedItem = "B-01-ABC";
            Ui.Click(a, "xpButton10");
        });
        Assert.Contains("<b>Tabel accelerari/decelerari cumulate raportate la accelerarile/decelerarile cumulate ale masinii: B-01-ABC (procente)</b>", Temp("accel.html"));
        Assert.Contains("<th><font color='red'>B-01-ABC</font></th><th><font color='black'>B-02-XYZ</font></th>", Temp("accel.html"));
        Assert.Contains("<td><font color='red'>2</font></td><td><font color='black'>200%</font></td>", Temp("accel.html"));
        // the other kinds of comparison: consumption on a day with no global report, and braking
        Report("regimDeMersToolStripMenuItem", a =>
        {
            Ui.Get<DateTimePicker>(a, "from_compar").Value = Ui.Get<DateTimePicker>(a, "to_compar").Value = new DateTime(2024, 5, 14);
            Check(a, "regim_cars", 1);
            Ui.Get<ComboBox>(a, "etalon").SelectedItem = "B-01-ABC";
            Ui.Get<ComboBox>(a, "tipcomparatie").SelectedItem = "Consum";
            Ui.Click(a, "xpButton10");
            Assert.Contains("<b>Tabel consumuri raportate la consumul masinii: B-01-ABC (procente)</b>", Temp("accel.html"));
            // Index 2 selects the braking comparison, as the heading asserted next shows.
            Ui.Get<ComboBox>(a, "tipcomparatie").SelectedIndex = 2;
            Ui.Click(a, "xpButton10");
            Assert.Contains("<b>Tabel decelerari raportate la decelerarile masinii: B-01-ABC (procente)</b>", Temp("accel.html"));
        });
    }

    [Fact]
    public void PointRoute()
    {
        // One point named Magazin in group Depou. The tab-separated columns after the name are
        // read by the window.
        File.WriteAllText("points/Depou.txt", "Magazin\tBucharest\t-\t-2148\t6366\t100\t600\n");
        // The car stands between 08:10 and 08:40 and is moving again at 08:50. The three route
        // rows below split the day at 08:10 and 08:50.
        Day("2024-05-14", "b01abc", "1\t08:00:00\t44263000\t26060000\t10\t0~~", "2\t08:10:00\t44258000\t26060000\t0\t0~~", "3\t08:40:00\t44258000\t26060000\t0\t0~~", "4\t08:50:00\t44263000\t26060000\t10\t0~~");
        Report("traseeToolStripMenuItem", a =>
        {
            // Refused until a group of points is chosen, even though the pickers and car list are
            // still untouched.
            Assert.Contains("There is no group of points selected!", OpenDialog.Msg(a, "points_print"));
            Ui.Get<ComboBox>(a, "points_group3").SelectedItem = "Depou";
            Check(a, "points_car3", 0);
            Ui.Get<DateTimePicker>(a, "points_from3").Value = new DateTime(2024, 5, 14);
            Ui.Get<DateTimePicker>(a, "points_to3").Value = new DateTime(2024, 5, 14, 23, 0, 0);
            Ui.Click(a, "points_print");
        });
        // The first row starts at midnight of the From date, not at the first fix.
        Assert.Contains("<tr><td>2024-05-14 00:00:00<->2024-05-14 08:10:00</td><td>Deplasare spre Magazin</td>", Temp("CINCI.html"));
        Assert.Contains("<tr><td>2024-05-14 08:10:00<->2024-05-14 08:50:00</td><td>In zona Magazin</td>", Temp("CINCI.html"));
        // The last row ends at the To time, 23:00.
        Assert.Contains("<tr><td>2024-05-14 08:50:00<->2024-05-14 23:00:00</td><td>Deplasare de la Magazin</td>", Temp("CINCI.html"));
    }

    [Fact]
    public void CarAgainstAZone()
    {
        Directory.CreateDirectory("goog/geof");
        File.WriteAllText("goog/geof/Depou.txt", "44.42~26.09#44.45~26.09#44.45~26.12#44.42~26.12\n");
        Day("2024-05-14", "b01abc", "1\t08:00:00\t44258000\t26060000\t0\t0~~", "2\t08:04:00\t44258000\t26060000\t0\t0~~", "3\t08:20:00\t44300000\t26060000\t0\t0~~", "4\t08:24:00\t44300000\t26060000\t0\t0~~");
        Derived("2024-05-14", "raport_stationari", "2024-05-14\tb01abc\t1\t08:00:00\t08:04:00\t159948\t93960\t240");
        Report("activitatePeZoneToolStripMenuItem", a =>
        {
            Check(a, "geof_cars", 0);
            ListView g = Ui.Get<ListView>(a, "geofs_group");
            // Single fails the test unless exactly one row has Depou as its second column.
            g.Items.Cast<ListViewItem>().Single(x => x.SubItems[1].Text == "Depou").Checked = true;
            Ui.Get<DateTimePicker>(a, "geof_from").Value = new DateTime(2024, 5, 14, 8, 0, 0);
            Ui.Get<DateTimePicker>(a, "geof_to").Value = new DateTime(2024, 5, 14, 8, 25, 0);
            // The first button is clicked before the second, which writes GC.html.
            Ui.Click(a, "xpButton16");
            Ui.Click(a, "xpButton17");
        });
        string h = Temp("GC.html");
        Assert.Contains("<tr><td>2024-05-14 08:00:00</td><td>2024-05-14 08:04:00</td><td>Inauntru</td><td>0m</td></tr>", h);
        Assert.Contains("<tr><td>2024-05-14 08:04:00</td><td>2024-05-14 08:20:00</td><td>Indecis</td>", h);
        Assert.Contains("<tr><td>2024-05-14 08:20:00</td><td>2024-05-14 08:25:00</td><td>Afara</td><td>0m</td></tr>", h);
        // Summary line for Inauntru: one stretch of 4 minutes, 08:00 to 08:04.
        Assert.Contains("<tr><td>Inauntru</td><td>0m</td><td>4m 0s</td><td>4m 0s</td><td>1</td></tr>", h);
        // a drawn zone of the Bucharest map, 300 map units around the depot (all of its mask black), and Depou; B-02-XYZ goes in and
        // moves, out after a gap and moves, back in after a gap and stands, out again after a gap
        Directory.CreateDirectory("geofencing/Bucharest");
        // An all-black 1200×1200 image saved as a TIFF zone mask. Every pixel is black, so the
        // mask has no pixel of another colour.
        using (var b = new System.Drawing.Bitmap(1200, 1200)) { using (var g = System.Drawing.Graphics.FromImage(b)) g.Clear(System.Drawing.Color.Black); b.Save("geofencing/Bucharest/Garaj.tif", System.Drawing.Imaging.ImageFormat.Tiff); }
        // The main window's own conversion places the depot on the map. The zone file therefore
        // uses the same coordinates the report will use.
        double[] c = (double[])Ui.Call(f, "xy_from_latlon", "Bucharest", 159948.0, 93960.0);
        // The "R" format writes the doubles so that parsing gives back the same values. The 116
        // after the centre is the zone's third field.
        File.WriteAllText("geofencing/Bucharest/Garaj.txt", "Garaj;" + c[0].ToString("R") + "," + c[1].ToString("R") + ",116\n");
        Day("2024-05-14", "b02xyz", "1\t08:00:00\t44258000\t26060000\t0\t0~~", "2\t08:02:00\t44258200\t26060000\t0\t0~~", "3\t08:10:00\t44300000\t26060000\t0\t0~~",
            "4\t08:12:00\t44310000\t26060000\t0\t0~~", "5\t08:20:00\t44258000\t26060000\t0\t0~~", "6\t08:30:00\t44300000\t26060000\t0\t0~~");
        Report("activitatePeZoneToolStripMenuItem", a =>
        {
            Ui.Get<ListView>(a, "geof_cars").Items.Cast<ListViewItem>().Single(x => x.Text == "B-02-XYZ").Checked = true;
            // Both the drawn Garaj zone and the Depou rectangle are checked, so each of them gets
            // its own rows in GC.html.
            Ui.Get<ListView>(a, "geofs_group").Items.Cast<ListViewItem>().Where(x => x.SubItems[1].Text == "Garaj" || x.SubItems[1].Text == "Depou").ToList().ForEach(x => x.Checked = true);
            Ui.Get<DateTimePicker>(a, "geof_from").Value = new DateTime(2024, 5, 14, 8, 0, 0);
            Ui.Get<DateTimePicker>(a, "geof_to").Value = new DateTime(2024, 5, 14, 8, 31, 0);
            Ui.Click(a, "xpButton16");
            Ui.Click(a, "xpButton17");
        });
        h = Temp("GC.html");
        // in both zones, each run after a gap starts its distance from zero
        Assert.Equal(2, h.Split(new[] { "<tr><td>2024-05-14 08:20:00</td><td>2024-05-14 08:20:00</td><td>Inauntru</td><td>0m</td></tr>" }, StringSplitOptions.None).Length - 1);
        Assert.Equal(2, h.Split(new[] { "<tr><td>2024-05-14 08:30:00</td><td>2024-05-14 08:31:00</td><td>Afara</td><td>0m</td></tr>" }, StringSplitOptions.None).Length - 1);
    }

    [Fact]
    public void FuelProbeDropsAndRefills()
    {
        // The level falls from 200 to 100 between 08:00 and 08:05 and rises from 100 to 180
        // between 08:55 and 09:00. These are the two rows asserted below.
        Derived("2024-05-14", "raport_sonda", "2024-05-14\tb01abc\t08:00:00\t1\t20\t200\t44g26m6s\t26g6m0s\t0", "2024-05-14\tb01abc\t08:05:00\t1\t20\t100\t44g26m6s\t26g6m0s\t0",
            "2024-05-14\tb01abc\t08:55:00\t1\t20\t100\t44g26m6s\t26g6m0s\t0", "2024-05-14\tb01abc\t09:00:00\t1\t20\t180\t44g26m6s\t26g6m0s\t0", "2024-05-14\tb01abc\t09:30:00\t1\t20\t180\t44g26m6s\t26g6m0s\t0");
        Report("sondaCombustibilToolStripMenuItem", a =>
        {
            Assert.Contains("Nu ati ales nici o masina!", OpenDialog.Msg(a, "xpButton49"));
            Check(a, "carlist_sonda", 0);
            Ui.Get<DateTimePicker>(a, "dela_sonda").Value = new DateTime(2024, 5, 14);
            Ui.Get<DateTimePicker>(a, "panala_sonda").Value = new DateTime(2024, 5, 14, 23, 0, 0);
            // Shell is used because this button ends by opening the page. The HTML is already
            // written by the time that step throws.
            OpenDialog.Shell(a, "xpButton49");
        });
        string h = Temp("rapsonda.html");
        Assert.Contains("<tr><td>2024-05-14 08:00:00</td><td>2024-05-14 08:05:00</td><td align='right'>55</td><td align='right'>5</td></tr>", h);
        Assert.Contains("<tr><td>2024-05-14 08:55:00</td><td>2024-05-14 09:00:00</td><td align='right'>44</td><td align='right'>5</td></tr>", h);
        Assert.Contains("Consum total:</b> 55L", h);
    }

    [Fact]
    public void MobilEyeEvents()
    {
        // The same event for both cars. Only row 0 of the car list is checked, so B-02-XYZ must
        // not appear in the report.
        Derived("2024-05-14", "raport_me", "2024-05-14\tb01abc\t08:00:00\tx\t15\t1\t2\t44g26m6s\t26g6m0s\t72", "2024-05-14\tb02xyz\t08:00:00\tx\t15\t1\t2\t44g26m6s\t26g6m0s\t72");
        Report("mobilEyeToolStripMenuItem", a =>
        {
            Check(a, "carlist_me", 0);
            // Only the first event type is checked.
            Check(a, "events_me", 0);
            Ui.Get<DateTimePicker>(a, "dela_me").Value = new DateTime(2024, 5, 14);
            Ui.Get<DateTimePicker>(a, "panala_me").Value = new DateTime(2024, 5, 14, 23, 0, 0);
            Ui.Click(a, "xpButton31");
        });
        string h = Temp("rapme.html");
        Assert.Contains(">2024-05-14 08:00:00</font></td><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Alarma masina</font>", h);
        Assert.Contains(">72</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>1.5</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>30</font>", h);
        Assert.DoesNotContain("B-02-XYZ", h);
        Assert.Contains("Atentionare ciocnire frontala</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>1</font>", h);
    }

    [Fact]
    public void AnalogSensorChart()
    {
        Shipped("b01abc", "txt_b01abc");
        // two readings between the fixes of 08:10 and 08:15, a reading of 655 (55.5), and a sensor the car has no definition for
        File.AppendAllText("date/2024/5/14/txt_b01abc.txt", "08:11:00\tUser\tan(1,650)\n08:12:00\tUser\tan(1,700)\n08:20:00\tUser\tan(1,655)\n08:30:00\tUser\tan(2,300)\n");
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ro-RO");   // a decimal comma
        Report("analogiciToolStripMenuItem", a =>
        {
            // Refused while the analog car combo box is still empty.
            Assert.Contains("Nu ati ales nici o masina", OpenDialog.Msg(a, "xpButton21"));
            Ui.Get<ComboBox>(a, "analogcar").SelectedItem = "B-01-ABC";
            Ui.Get<ComboBox>(a, "analogsenzor").SelectedIndex = 0;
            Ui.Get<DateTimePicker>(a, "dela_analogday").Value = new DateTime(2024, 5, 14);
            Ui.Get<DateTimePicker>(a, "panala_analogday").Value = new DateTime(2024, 5, 14, 23, 0, 0);
            OpenDialog.Shell(a, "xpButton21");
            Assert.Contains("Sonda (C)');", Temp("grafan.html"));
            // The JavaScript Date month is zero-based, so May shows as 4.
            Assert.Contains("[44.44333,26.09333,new Date(2024, 4, 14, 8, 10, 0),54,50]", Temp("grafan.html"));
            Assert.Contains(",60]", Temp("grafan.html"));
            Assert.Contains(",55.5]", Temp("grafan.html"));
            // the smoothed chart (Grafic): 600 and 700 are taken to the mean, 651, then (651-100)/10 = 55.1
            OpenDialog.Shell(a, "xpButton22");
            // Counts "new Date(" occurrences the same way as the Split count in the zone test: 4
            // matches give 5 pieces, and 5 - 1 = 4 points.
            Assert.Equal(4, Temp("grafan.html").Split(new[] { "new Date(" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("[44.44333,26.09333,new Date(2024, 4, 14, 8, 10, 0),54,55.1]", Temp("grafan.html"));
            Ui.Get<ComboBox>(a, "analogsenzor").SelectedIndex = 1;
            OpenDialog.Shell(a, "xpButton22");
            // Sensor index 1 leaves a single point in the chart.
            Assert.Equal(1, Temp("grafan.html").Split(new[] { "new Date(" }, StringSplitOptions.None).Length - 1);
        });
    }

    // ---- helpers ----
    // Opens the report dialog as the main window's menu item does (modal), runs act on it, closes it;
    // returns the texts of the modal dialogs seen meanwhile.
    List<string> Report(string menu, Action<alte_rapoarte> act)
    {
        // Every menu goes through the main window's xpButton12_Click handler, with the menu item
        // object passed as sender. OpenDialog.Open then hands the alte_rapoarte window it shows to
        // act.
        return OpenDialog.Open(() => Ui.Call(f, "xpButton12_Click", Ui.Get<object>(f, menu), EventArgs.Empty), act);
    }

    /// <summary>
    /// Checks the given rows of a list on the form. A row index past the list's end throws and
    /// fails the test.
    /// </summary>
    static void Check(Form a, string list, params int[] rows) { foreach (int i in rows) Ui.Get<ListView>(a, list).Items[i].Checked = true; }
    /// <summary>
    /// Reads a report's output from the temp folder under the current directory.
    /// </summary>
    static string Temp(string file) { return File.ReadAllText(Path.Combine("temp", file)); }
    string Received { get { return File.ReadAllText(Path.Combine(data, "received.txt")); } }
    /// <summary>
    /// Writes one derived file at conflicte/zile/Y/M/D/temp/name.txt, without zero padding
    /// (2024-05-14 gives 2024/5/14). The file is replaced, each row becomes one line, and an empty
    /// string becomes a blank line.
    /// </summary>
    static void Derived(string day, string name, params string[] rows)
    {
        DateTime d = DateTime.Parse(day);
        string dir = Path.Combine("conflicte", "zile", d.Year.ToString(), d.Month.ToString(), d.Day.ToString(), "temp");
        Directory.CreateDirectory(dir);
        File.WriteAllLines(Path.Combine(dir, name + ".txt"), rows);
    }
    // The shipped sample day's files (firme/2024/5/14 of the stand-in), as a backup keeps them in date/2024/5/14.
    void Shipped(params string[] files)
    {
        Directory.CreateDirectory("date/2024/5/14");
        // The last argument is true, so a file copied twice, as b01abc is in some tests, is
        // overwritten instead of throwing.
        foreach (string n in files) File.Copy(Path.Combine(data, "firme/2024/5/14/DemoFirma/" + n + ".txt"), "date/2024/5/14/" + n + ".txt", true);
    }
    /// <summary>
    /// Writes a car's fixes for a day to date/Y/M/D/car.txt, replacing any earlier file. This is
    /// the same folder Shipped copies into.
    /// </summary>
    static void Day(string day, string car, params string[] rows)
    {
        DateTime d = DateTime.Parse(day);
        string dir = Path.Combine("date", d.Year.ToString(), d.Month.ToString(), d.Day.ToString());
        Directory.CreateDirectory(dir);
        File.WriteAllLines(Path.Combine(dir, car + ".txt"), rows);
    }
}

// The modal dialogs of one user action, through Ui.Modals: each T that open shows is handed to act, also when Open is
// called again from an act (the running pump serves it, where a second pump would race with it for the dialog); any
// other dialog is closed, its text kept for Msg.
static class OpenDialog
{
    /// <summary>
    /// The handlers of the running Open calls, innermost first. Any stops at the first handler
    /// whose type matches, so a nested Open of the same type takes the dialog before the outer one.
    /// </summary>
    static readonly List<Func<Form, bool>> acts = new List<Func<Form, bool>>();
    /// <summary>
    /// Written only by the dialog callback in Open and reset by Msg. Msg therefore returns a text
    /// only while an Open is running.
    /// </summary>
    static string said;

    // Clicks a button whose handler ends by opening its page with Process.Start: under Mono, with no
    // xdg-open here, that throws Win32Exception ("Access denied") and starts nothing.
    public static void Shell(Form f, string button)
    {
        // Only a Win32Exception wrapped in a TargetInvocationException is swallowed. Any other
        // failure of the click still fails the test.
        try { Ui.Click(f, button); }
        catch (System.Reflection.TargetInvocationException x) when (x.InnerException is System.ComponentModel.Win32Exception) { }
    }

    // The text of the last dialog a click opens (null if none).
    public static string Msg(Form f, string button) { said = null; Ui.Click(f, button); return said; }

    /// <summary>
    /// Returns the list from Ui.Modals for the outermost call. A nested call returns null, because
    /// its dialogs go to the already running pump.
    /// </summary>
    public static List<string> Open<T>(Action open, Action<T> act) where T : Form
    {
        // Returns whether the dialog is of type T, so that a dialog of another type falls through
        // to the next handler or to the text capture.
        Func<Form, bool> h = x => { if (x is T) act((T)x); return x is T; };
        acts.Insert(0, h);
        try
        {
            // More than one handler means an outer Open is already pumping dialogs. Opening here
            // goes through that pump, which now tries h first.
            if (acts.Count > 1) { open(); return null; }
            // A dialog no handler takes is recorded as its title, '|', and its private msgbox_text
            // field. When the dialog type has no such field, the part after the '|' is left empty.
            return Ui.Modals(open, x => { if (!acts.Any(a => a(x))) said = x.Text + "|" + x.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(x); return false; });
        }
        finally { acts.Remove(h); }
    }
}
