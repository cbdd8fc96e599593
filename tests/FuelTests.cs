using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELNODEX;
using Xunit;

// Consumption (Consum, from the main window's Consum button), fuel receipts (Bonuri) and OBD readings.
public class FuelTests : IDisposable
{
    GpsServer.Server server;
    string data;
    Form1 f;

    public FuelTests()
    {
        List<string> d;
        f = Ui.Main(out server, out data, out d);
    }

    public void Dispose()
    {
        foreach (Form o in Application.OpenForms.Cast<Form>().Where(o => o != f).ToList()) o.Dispose();
        f.Dispose(); server.Stop();
    }

    [Fact]
    public void SpeedBandProfileIsSavedAndSent()
    {
        Consum(c =>
        {
            // The first car's profile loads four speed bands ("from ~ to ~ litres") and an idle
            // value of 3.
            Ui.Get<ComboBox>(c, "masina").SelectedIndex = 0;
            ListBox iv = Ui.Get<ListBox>(c, "intervale");
            Assert.Equal(new object[] { "0 ~ 90 ~ 7", "90 ~ 120 ~ 9", "120 ~ 140 ~ 10", "140 ~ 300 ~ 14" }, iv.Items.Cast<object>());
            Assert.Equal("3", Ui.Get<Control>(c, "ralanti").Text);
            iv.SelectedIndex = 0;
            // Only the last band can be removed, so the loop below empties the list from the end.
            Assert.Contains("only the last interval", OpenDialog.Msg(c, "remove"));
            while (iv.Items.Count > 0) { iv.SelectedIndex = iv.Items.Count - 1; Ui.Click(c, "remove"); }
            Ui.Get<Control>(c, "ralanti").Text = "";
            Assert.Contains("You have no speed-consumption interval!", OpenDialog.Msg(c, "save"));
            // A null from Band means no message, so the band was accepted. Bands must start at 0,
            // have numeric consumption and join up: after 0–50 a band from 60 is refused, one from
            // 50 accepted.
            Assert.Contains("At the first interval lower speed limit must be zero", Band(c, "10", "50", "8"));
            Assert.Contains("Consumption must be number", Band(c, "0", "50", "x"));
            Assert.Null(Band(c, "0", "50", "8"));
            Assert.Contains("must be equal with the upper speed limit", Band(c, "60", "130", "6"));
            Assert.Null(Band(c, "50", "130", "6"));
            // With bands in place, save checks the other fields one by one. Idle must be a number,
            // and the start add (sdemaraj) must exceed 1, so 1 is refused and 1.5 passes.
            Assert.Contains("Ralanti consumption must be number", OpenDialog.Msg(c, "save"));
            Ui.Get<Control>(c, "ralanti").Text = "0.8";
            Ui.Get<Control>(c, "referinta").Text = "7";
            Ui.Get<Control>(c, "ddemaraj").Text = "20";
            Ui.Get<Control>(c, "sdemaraj").Text = "1";
            Assert.Contains("Start add must be over 1", OpenDialog.Msg(c, "save"));
            Ui.Get<Control>(c, "sdemaraj").Text = "1.5";
            // The profile file is named from the car with dashes removed and letters lowered:
            // B-01-ABC gives b01abc.
            Assert.Contains("consumuri/b01abc.txt", OpenDialog.Msg(c, "save"));
        });
        // Locally, one band per line, then the key=value settings; the server's cons.txt gets the
        // same items joined by ';' after the car.
        Assert.Equal("0~50~8\n50~130~6\nRalanti=0.8\nReferinta=7\nDemaraj=20\nSpor=1.5\n", File.ReadAllText("consumuri/b01abc.txt").Replace("\r", ""));
        Assert.Contains("B-01-ABC\t0~50~8;50~130~6;Ralanti=0.8;Referinta=7;Demaraj=20;Spor=1.5", File.ReadAllText(Path.Combine(data, "cons.txt")));
    }

    [Fact]
    public void MakeModelTypeFromTheServerLists()
    {
        Consum(c =>
        {
            // Saving a type with no car chosen gives a message.
            Assert.Contains("Nu ati ales nici o masina!", OpenDialog.Msg(c, "xpButton4"));
            ComboBox marca = Ui.Get<ComboBox>(c, "marca"), model = Ui.Get<ComboBox>(c, "model"), tip = Ui.Get<ComboBox>(c, "tip");
            Ui.Get<ComboBox>(c, "masina_basic").SelectedIndex = 1;
            // Choosing the second car loads its stored make, model and type.
            Assert.Equal("Ford|Transit|2.2 TDCi", marca.Text + "|" + model.Text + "|" + tip.Text);
            marca.SelectedItem = "Dacia";
            // Changing the make reloads the model list. The type is left unset, so saving now asks
            // for a type.
            Assert.Equal(new object[] { "Logan", "Duster" }, model.Items.Cast<object>());
            Assert.Contains("Nu ati ales nici un tip!", OpenDialog.Msg(c, "xpButton4"));
            model.SelectedIndex = 1;
            tip.SelectedIndex = 0;
            Assert.Contains("Tipul a fost salvat", OpenDialog.Msg(c, "xpButton4"));
        });
        // The server's marca.txt gets the car with the newly chosen make, model and type.
        Assert.Contains("B-02-XYZ\tDacia\tDuster\t1.5 dCi", File.ReadAllText(Path.Combine(data, "marca.txt")));
    }

    [Fact]
    public void SensorConsumptionIsSent()
    {
        Consum(c =>
        {
            Ui.Get<ComboBox>(c, "car_io").SelectedIndex = 0;
            ListView sz = Ui.Get<ListView>(c, "senzori");
            // The tab holding the sensor list is selected before the list is used.
            Ui.Get<TabControl>(c, "tabcontrol").SelectedTab = (TabPage)sz.Parent;
            ListViewItem motor = sz.Items.Cast<ListViewItem>().Single(i => i.Text == "Motor");
            motor.Selected = true;
            // OnDoubleClick is protected, so it is called through Ui.Call. The detcsenz dialog it
            // opens takes 1.5 for the selected Motor row.
            OpenDialog.Open<detcsenz>(() => Ui.Call(sz, "OnDoubleClick", EventArgs.Empty), d => { Ui.Get<Control>(d, "consum").Text = "1.5"; Ui.Click(d, "xpButton1"); });
            Assert.Equal("1.5", motor.SubItems[1].Text);
            Assert.Contains("a fost salvat", OpenDialog.Msg(c, "xpButton9"));
        });
        // xpButton9 sends the sensor's consumption to the server, which logs each request as
        // "script\tquery". It also rewrites the local masini_io.txt entry.
        Assert.Contains("update_conscar.php\tcar=B-01-ABC&senzor=1&tip=I&consum=1.5", Received);
        Assert.Contains("I#1#Motor#inchis#1.5~", File.ReadAllText("masini_io.txt"));
    }

    [Fact]
    public void ReceiptAddedAndCardsShown()
    {
        // The second receipt line has six fields instead of seven.
        File.WriteAllText("bonuri.txt", "2024-05-14 07:00:00\tB-01-ABC\t40\t300\t12000\t1\t-\n2024-05-10 07:00:00\tB-02-XYZ\t30\t12500\t0\t-\n");
        Consum(c => OpenDialog.Open<Bonuri>(() => Ui.Click(c, "bonuri"), b =>
        {
            ListView l = Ui.Get<ListView>(b, "listView1");
            // The six-field line shows '-' in the fourth column and its remaining values one
            // column further right.
            Assert.Equal(new[] { "2024-05-10 07:00:00", "B-02-XYZ", "30", "-", "12500", "0", "-" }, l.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text));
            Assert.Contains("nici o intrare pentru a fi editata", OpenDialog.Msg(b, "xpButton2"));
            // The new receipt is dated 2024-05-15 09:00 with 45 l. It fills the third row of the
            // list, and its line in bonuri.txt below has '-' for sum and km.
            OpenDialog.Open<detalii_bon>(() => Ui.Click(b, "xpButton1"), d =>
            {
                Ui.Get<DateTimePicker>(d, "datainreg").Value = new DateTime(2024, 5, 15, 9, 0, 0);
                Ui.Get<CheckBox>(d, "alimentare").Checked = true;
                Ui.Get<NumericUpDown>(d, "cantitate").Value = 45;
                Ui.Get<Control>(d, "detalii").Text = "Statie";
                Ui.Click(d, "xpButton1");
            });
            Assert.Equal(3, l.Items.Count);
            // The card window's second row pairs B-01-ABC with card 7002.
            OpenDialog.Open<caroil>(() => Ui.Click(b, "xpButton5"), o => Assert.Equal("B-01-ABC|7002", Ui.Get<ListView>(o, "listView1").Items[1].Text + "|" + Ui.Get<ListView>(o, "listView1").Items[1].SubItems[1].Text));
        }));
        Assert.Contains("2024-05-15 09:00:00\tB-01-ABC\t45\t-\t-\t0\tStatie", File.ReadAllText("bonuri.txt"));
    }

    [Fact]
    public void ObdReadingsOneColumnPerCode()
    {
        // OBD codes ten seconds apart, which the shipped day (fixes minutes apart, no codes) does not have
        Directory.CreateDirectory("date/2024/5/14");
        // Each record: index, time, two coordinates, speed, then after "~~" the OBD readings as
        // "x=code=value", separated by 'I'.
        File.WriteAllText("date/2024/5/14/b01abc.txt", "1\t08:00:00\t44261000\t26061000\t10\t0~~x=0C=2000Ix=0D=36Ix=10=1500\n2\t08:00:10\t44262000\t26062000\t0\t0~~x=0C=800Ix=10=500\n");
        OpenDialog.Open<OBD>(() => Ui.Call(f, "oBDToolStripMenuItem_Click", null, EventArgs.Empty), o =>
        {
            Ui.Get<DateTimePicker>(o, "pozstatfrom").Value = Ui.Get<DateTimePicker>(o, "pozstatto").Value = new DateTime(2024, 5, 14);
            // Equal start and end dates are refused before any car is checked.
            Assert.Contains("Data initiala trebuie sa fie mai mica", OpenDialog.Msg(o, "xpButton1"));
            Ui.Get<DateTimePicker>(o, "pozstatto").Value = new DateTime(2024, 5, 14, 23, 0, 0);
            Assert.Contains("Nu ati bifat nici o masina!", OpenDialog.Msg(o, "xpButton1"));
            Ui.Get<ListView>(o, "points_car2").Items[0].Checked = true;
            Ui.Click(o, "xpButton1");
            ListView r = Ui.Get<ListView>(o, "lst_rez");
            // The first five columns are fixed. One column follows for each code, named from the
            // code table: 0C, 0D and 10 here.
            Assert.Equal(new[] { "Turatie motor", "Viteza", "MAF" }, r.Columns.Cast<ColumnHeader>().Skip(5).Select(x => x.Text));
            Assert.Equal("2000|36", r.Items[0].SubItems[5].Text + "|" + r.Items[0].SubItems[6].Text);
            // The second fix has no 0D reading, so its Viteza cell is empty.
            Assert.Equal("800|", r.Items[1].SubItems[5].Text + "|" + r.Items[1].SubItems[6].Text);
            // xpButton3 and xpButton4 each show a unit text, rpm and "100 grame aer" respectively.
            Assert.Contains("Unitate de masura: rpm", OpenDialog.Msg(o, "xpButton3"));
            Assert.Contains("100 grame aer", OpenDialog.Msg(o, "xpButton4"));
            // a code missing from the code table gets its own column, filled with its values
            Directory.CreateDirectory("date/2024/5/15");
            File.WriteAllText("date/2024/5/15/b01abc.txt", "1\t08:00:00\t44261000\t26061000\t10\t0~~x=0C=2000Ix=7F=55\n");
            // The end is moved before the start, so the start never passes the end while the dates
            // change.
            Ui.Get<DateTimePicker>(o, "pozstatto").Value = new DateTime(2024, 5, 15, 23, 0, 0);
            Ui.Get<DateTimePicker>(o, "pozstatfrom").Value = new DateTime(2024, 5, 15);
            Ui.Click(o, "xpButton1");
            // 7F has no name in the code table, so its column is titled with the code itself and
            // sits after Turatie motor.
            Assert.Equal("7F|55", r.Columns[6].Text + "|" + r.Items[0].SubItems[6].Text);
        });
    }

    [Fact]
    public void PhysicsFittedFromEstimcons()
    {
        // Six fitting rows for B-01-ABC; B-02-XYZ keeps the single row the checks below expect.
        File.WriteAllLines("estimcons.txt", new[] { "10\t1\t1000\t10000\t100000\t21.5", "20\t2\t500\t20000\t200000\t41.5", "5\t3\t2000\t5000\t150000\t29.75",
            "15\t0.5\t1500\t30000\t50000\t19.25", "8\t4\t800\t15000\t300000\t51.8", "12\t2.5\t1200\t25000\t120000\t29.7" }.Select(r => "B-01-ABC\t" + r));
        Consum(c =>
        {
            Assert.Contains("Nu ati ales nici o masina!", OpenDialog.Msg(c, "xpButton11"));
            ComboBox m = Ui.Get<ComboBox>(c, "masina_detalii");
            m.SelectedItem = "B-02-XYZ";
            // With only one row for a car the fit is refused.
            Assert.Contains("In acest moment aveti doar 1!", OpenDialog.Msg(c, "xpButton11"));
            m.SelectedItem = "B-01-ABC";
            // Choosing the car loads its mass, calorific capacity and tank size.
            Assert.Equal("1000|32000000|55", Ui.Get<NumericUpDown>(c, "masa").Value + "|" + Ui.Get<Control>(c, "capcal").Text + "|" + Ui.Get<Control>(c, "rezervor").Text);
            // The fitted values are read from their fields and rounded to six decimals.
            Assert.Contains("Sistemul are solutie optima finita", OpenDialog.Msg(c, "xpButton11"));
            Assert.Equal(new[] { 0.5, 2, 0.001, 0.0001, 0.25 }, new[] { "sporstart", "ralant", "cfroti", "cfaer", "randament" }.Select(n => Math.Round(double.Parse(Ui.Get<Control>(c, n).Text), 6)));
            Assert.Contains("Detaliile au fost salvate", OpenDialog.Msg(c, "xpButton8"));
        });
        // xpButton8 sends the car's details to the server as an update_cv.php request.
        Assert.Contains("update_cv.php\tcar=B-01-ABC&capacitate=1461&viteze=5&detcons=2", Received);
    }

    [Fact]
    public void ReceiptsAgainstConsumptionAndSpeedDiagram()
    {
        File.WriteAllText("bonuri.txt", "2024-05-14 07:00:00\tB-01-ABC\t40\t300\t12000\t1\t-\n");
        Directory.CreateDirectory("date/2024/5/14");
        // Speeds 0, 10, 10 at ten-second steps on one spot.
        File.WriteAllText("date/2024/5/14/b01abc.txt", "1\t08:00:00\t44261000\t26061000\t0\t0~~\n2\t08:00:10\t44261000\t26061000\t10\t0~~\n3\t08:00:20\t44261000\t26061000\t10\t0~~\n");
        Consum(c =>
        {
            Ui.Get<DateTimePicker>(c, "dela").Value = new DateTime(2024, 5, 14);
            // An end date earlier than the start is refused.
            Ui.Get<DateTimePicker>(c, "panala").Value = new DateTime(2024, 5, 13);
            Assert.Contains("Data finala nu poate fi anterioara", OpenDialog.Msg(c, "xpButton29"));
            Ui.Get<DateTimePicker>(c, "panala").Value = new DateTime(2024, 5, 14, 23, 0, 0);
            Ui.Get<ListView>(c, "carlist").Items.Cast<ListViewItem>().First(x => x.Text == "B-01-ABC").Checked = true;
            Ui.Click(c, "xpButton29");
            // The speed diagram is made from the first day file, before the file is rewritten
            // below. Its check at the end of the test expects the speed 10 of that file.
            OpenDialog.Shell(c, "xpButton13");
            // a top acceleration of 0.5 m/s2 (3 sixths) falls in the last bar of the acceleration chart
            File.WriteAllText("date/2024/5/14/b01abc.txt", "1\t08:00:00\t44261000\t26061000\t0\t0~~\n2\t08:00:10\t44261000\t26061000\t5\t0~~\n3\t08:00:20\t44261000\t26061000\t5\t0~~\n");
            // Speed rises 0 to 5 in 10 s, so the top acceleration is 0.5 m/s².
            OpenDialog.Shell(c, "xpButton18");
        });
        Assert.Contains("['[0.5<>0.83)', 10, ", Temp("regacc2.html"));
        // The receipt row of CONSAL.html is in red and shows 40 l, Plin and 55.
        Assert.Contains("<td><font color='red'>2024-05-14 07:00:00</font></td><td><font color='red'>40</font></td><td><font color='red'>Plin</font></td><td><font color='red'>55</font></td>", Temp("CONSAL.html"));
        Assert.Contains("Total alimentari: 40 litri", Temp("CONSAL.html"));
        // Speed 10 appears as 36, that is 10 × 3.6. The month is 4 because a JavaScript Date
        // counts months from 0.
        Assert.Contains("[new Date(2024, 4, 14, 8, 0, 10),36,1]", Temp("grafva1.html"));
    }

    [Fact]
    public void SixImportFormatsAndTheReceiptCheck()
    {
        // A receipt before the imports; the receipt check compares the imported ones against it.
        File.WriteAllText("bonuri.txt", "2024-05-10 07:00:00\tB-01-ABC\t40\t300\t11500\t1\t-\n");
        // Six files in different layouts: Rompetrol, Lukoil, PetromCard, MOL and two Patipan
        // variants. Card numbers stand for cars: 7001 and 7002 for B-01-ABC, 7003 for B-02-XYZ.
        string[] files = {
            "5/14/2024\t07:30\tRompetrol Centru\t7001\tMotorina\t40\t7.1\t284\tP1\tC1\t12000",
            "L0\tL1\t7003\t12500\t14/5/2024 8:15\tS5\tP6\t300\t30",
            "Raport PetromCard\nNr auto: 7002\n2024-05-15 09-10-11\tS1\tP2\t35\tx\t250\ty\tz\tw\tC9\t\"12,600\"",
            "card\tNr card\tdata\tora\tp\tlitri\tq\tsuma\tr\nS0\t7003\t20240516\t915\tP4\t20\tU6\t150\tX8",
            "SelfService\ta\tb\tc\td\te\tf\tg\n5/17/2024\t10:20\tS2\tS3\t\"12,700\"\t7001\tS6\t25",
            "Nr_factura\tData_tranz\ta\tb\tc\td\te\tf\tg\th\ti\tj\tk\tl\tm\tn\nF1\t5/18/2024\tA2\t11:00:00\tA4\tA5\t7003\t12800\tA8\tA9\tA10\tBenzina\tA12\t15\tA14\t100" };
        var m = Consum(c => OpenDialog.Open<Bonuri>(() => Ui.Click(c, "bonuri"), b =>
        {
            for (int i = 0; i < files.Length; i++)
            {
                File.WriteAllText("f" + i + ".txt", files[i] + "\n");
                Pick(b, "xpButton4", Path.GetFullPath("f" + i + ".txt"));
            }
            Ui.Click(b, "xpButton6");
        }));
        // Five of the six imports name their format in a message; the PetromCard file is not among
        // them, though its receipt is imported.
        Assert.Equal(new[] { "rompetrol", "lukoil", "mol", "patipan_motorina", "patipan_benzina" }, m.Where(x => x.Contains("Format fisier bonuri: ")).Select(x => x.Split(new[] { ": ", "|" }, StringSplitOptions.None)[2]));
        string[] r = File.ReadAllLines("bonuri.txt");
        // Every layout becomes one line in sorted date order. Dates are normalised, quoted km such
        // as "12,600" become 12600, and a missing sum or km is '-'. The extra fields go into the
        // details column.
        Assert.Equal(new[] { "2024-05-14 07:30:00\tB-01-ABC\t40\t284\t12000\t0\tRompetrol[Motorina ~ P1~C1]", "2024-05-14 08:15:00\tB-02-XYZ\t30\t300\t12500\t0\tLukoil[P6 ~ S5~L0]",
            "2024-05-15 09:10:11\tB-01-ABC\t35\t250\t12600\t0\tPetrom[P2 ~ C9~S1]", "2024-05-16 09:15:00\tB-02-XYZ\t20\t150\t-\t0\tMOL[S0 ~ P4~U6~X8]",
            "2024-05-17 10:20:00\tB-01-ABC\t25\t-\t12700\t1\tPatipan[S2 ~ S3~S6]", "2024-05-18 11:00:00\tB-02-XYZ\t15\t100\t12800\t1\tPatipan[F1 ~ A2 ~ A4~A5 ~ A9 ~ [Carburant(Benzina)]]" }, r.Skip(1));
        // Between the receipts of 05-10 and 05-14 the car drove 12000 − 11500 = 500 km and then
        // took 40 l. That matches 8 l per 100 km.
        Assert.Contains("<tr><td>2024-05-10 07:00:00 <-> 2024-05-14 07:30:00</td><td>8</td>", Temp("verbon.html"));
    }

    // ---- helpers ----
    List<string> Consum(Action<Consum> act)
    {
        // The handler is called directly, with button3 as sender.
        return OpenDialog.Open(() => Ui.Call(f, "button3_Click", Ui.Get<object>(f, "button3"), EventArgs.Empty), act);
    }

    static string Temp(string file) { return File.ReadAllText(Path.Combine("temp", file)); }

    // Clicks a button that asks for a file: path is typed into the file dialog it opens (Mono's) and Open clicked.
    static void Pick(Form f, string button, string path)
    {
        // Other windows opened by the click, such as message boxes, are handled by OpenDialog as
        // usual.
        OpenDialog.Open<Form>(() => Ui.Click(f, button), d =>
        {
            // Only the file dialog's inner form is declared inside CommonDialog, so any other form
            // is left alone.
            if (d.GetType().DeclaringType != typeof(CommonDialog)) return;
            // The inner form's private owner field is the FileDialog. Its private file-name box
            // and Open button are then set and clicked.
            object o = d.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d);
            ((Control)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o)).Text = path;
            ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o)).PerformClick();
        });
    }

    string Received { get { return File.ReadAllText(Path.Combine(data, "received.txt")); } }

    /// <summary>
    /// Fills a band's lower limit, upper limit and consumption, clicks add, and returns the message
    /// shown or null if there was none.
    /// </summary>
    static string Band(Form c, string vmin, string vmax, string l)
    {
        Ui.Get<Control>(c, "vmin").Text = vmin;
        Ui.Get<Control>(c, "vmax").Text = vmax;
        Ui.Get<Control>(c, "consumul").Text = l;
        return OpenDialog.Msg(c, "add");
    }
}
