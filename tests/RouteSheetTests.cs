/*
 * Drives the window that the main window's button4 opens, through its tabs and dialogs. Each test
 * writes its input files into the working directory, clicks named controls, and checks the lists,
 * message texts and files that result. Open must run first, because main, server, data and fp are
 * only set there, and every helper that reads fp depends on it. Controls are reached by name
 * through C and Ui.Get, and buttons are pressed through K and Ui.Click. M and Dlg wrap a click so
 * that the forms it shows are handed to a callback instead of blocking. Dispose clears every form
 * but main, then main, then the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using G = System.Drawing;

// The route-sheet window (FP, opened from the main window) and its dialogs.
public class RouteSheetTests : IDisposable
{
    GpsServer.Server server;
    /// <summary>
    /// Folder handed back by Ui.Main; the fiscal-sheet test writes kilometraj.txt into it to change
    /// what the next query reads.
    /// </summary>
    string data;
    /// <summary>
    /// Disposed apart from the other forms, and only after its RefreshTimerD timer is stopped.
    /// </summary>
    SELNODEX.Form1 main;
    /// <summary>
    /// Found right after button4 is clicked, by requiring exactly one open form of this type.
    /// </summary>
    SELNODEX.FP fp;

    /// <summary>
    /// ToList copies the open forms first, since disposing a form can remove it from
    /// Application.OpenForms while that collection is being enumerated. Dialogs and the window
    /// under test go first, then main, then the server.
    /// </summary>
    public void Dispose() { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList()) f.Dispose(); if (main != null) { Ui.Get<System.Timers.Timer>(main, "RefreshTimerD").Stop(); main.Dispose(); } server.Stop(); }

    // The main window started, the working files of the test written, then FP opened by its button (FP is shown with Show()).
    void Open(params string[] files)
    {
        List<string> d;
        main = Ui.Main(out server, out data, out d);
        // The arguments alternate path and content, so the count must be even. Path.GetFullPath
        // matters for bare names such as clienti.txt, whose Path.GetDirectoryName is empty, and
        // Directory.CreateDirectory rejects an empty path. Writing happens after Ui.Main and
        // before button4, so the files are in place when the window opens.
        for (int i = 0; i < files.Length; i += 2) { Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(files[i]))); File.WriteAllText(files[i], files[i + 1]); }
        // Opening must raise no modal form at all.
        Assert.Empty(Ui.Modals(() => Ui.Click(main, "button4")));
        // Single throws if no window of this type, or more than one, is open.
        fp = Application.OpenForms.OfType<SELNODEX.FP>().Single();
    }

    [Fact]
    public void TemplateBuiltFromClientsIsSavedAndLoaded()
    {
        Open("clienti.txt", "P1\tBucharest\tStr 1\t1\t2\t100\t600\tIon;09:00;16:30\tgeneric\t1\t2\nP2\tBucharest\tStr 2\t3\t4\t100\t600\t-\tgeneric\t3\t4\n");
        // Saving before a template name is typed gives a message containing that text.
        Assert.Contains("Nu ati ales nici un sablon", M("save1")[0]);
        // Type also raises KeyUp; setting Text alone would not run the handler that enables alege.
        Type(C<ComboBox>("cbxSablon1"), "S1");
        Assert.True(C<Control>("alege").Enabled);
        K("alege");
        var l = C<ListView>("listView1");
        Assert.Equal("P1|Bucharest|Str 1|09:00:00|17:00:00|Ion|Nealocat|-|-|-||1|2|100|600", Row(l.Items[0]));
        // The second client has "-" in its eighth field, and it gets the default window 08:00:00
        // to 20:00:00.
        Assert.Equal("08:00:00|20:00:00|Nealocat", string.Join("|", Row(l.Items[1]).Split('|').Skip(3).Take(3)));
        Assert.Contains("salvat", M("save1")[0]);
        // The saved line is the first list row with "|" turned back into tabs, so every column is
        // written in list order.
        Assert.Equal(Row(l.Items[0]).Replace('|', '\t'), File.ReadAllLines("sabloane/S1.txt")[0]);
        Assert.Contains("S1", C<ComboBox>("cbxSablon2").Items.Cast<string>());
        // The list is emptied here, so the row checked after the file is rewritten can only come
        // from that file.
        K("alege");
        Assert.Empty(l.Items);
        // The file is overwritten with different values to show that loading reads the file and
        // not rows still held by the window.
        File.WriteAllText("sabloane/S1.txt", "Q\tM\tA\t10:00:00\t11:00:00\tX\tY\t-\t-\t-\t\t1\t2\t3\t4\n");
        Type(C<ComboBox>("cbxSablon1"), "S1");
        K("alege");
        Assert.Equal("Q|M|A|10:00:00|11:00:00|X|Y|-|-|-||1|2|3|4", Row(l.Items.Cast<ListViewItem>().Single()));
        // without the templates folder the window says so once and does not open
        fp.Dispose();
        Directory.Delete("sabloane", true);
        // Exactly one message is shown, and it mentions the missing folder.
        Assert.Contains("Directorul sabloane", Ui.Modals(() => Ui.Click(main, "button4")).Single());
        Assert.Empty(Application.OpenForms.OfType<SELNODEX.FP>());
    }

    [Fact]
    public void DaySheetIsGeneratedOnceAndMarksItsZones()
    {
        Open("sabloane/S1.txt", "P1\tBucharest\tStr 1\t09:00:00\t17:00:00\tNealocat\tNealocat\t-\t-\t-\t\t1\t2\t3\t4\n",
             "geofencing/Bucharest/Z1.tif", "", "geofencing/Bucharest/Z1.mas", "B-02-XYZ\tFP\nkeep\n");
        // Generating before a template is chosen is refused with a message.
        Assert.Contains("Nu ati ales nici un sablon", M("genereaza")[0]);
        K("xpButton9");
        K("xpButton10");
        C<ComboBox>("cbxSablon2").Text = "S1";
        // Day 14 of the fixed month names the output files checked below.
        C<DateTimePicker>("dtpData").Value = Day(14);
        K("genereaza");
        // The car typed into the sixth column is saved as the sixth tab field of the day file.
        C<ListView>("smK_EditListView1").Items[0].SubItems[5].Text = "B-01-ABC";
        C<ComboBox>("cmb_masfoi").Text = "B-01-ABC";
        C<ComboBox>("zonefoi").Text = "Bucharest~Z1";
        // This adds the car and zone pair that ends up in the _gen file.
        K("button25");
        Assert.Contains("salvata", M("button2")[0]);
        Assert.Equal("P1\tBucharest\tStr 1\t09:00:00\t17:00:00\tB-01-ABC\tNealocat\t-\t-\t-\t\t1\t2\t3\t4", File.ReadAllText("SELNODEX/2024/5/14.txt").Trim());
        Assert.Equal("B-01-ABC\tBucharest~Z1", File.ReadAllText("SELNODEX/2024/5/14_gen.txt").Trim());
        // The line for the other car that ended in FP is dropped, "keep" stays, and the new car is
        // appended with FP. The result uses CRLF line endings and has no trailing newline.
        Assert.Equal("keep\r\nB-01-ABC\tFP", File.ReadAllText("geofencing/Bucharest/Z1.mas"));
        // A second generation for the same day is refused.
        Assert.Contains("deja generata", M("genereaza")[0]);
    }

    [Fact]
    public void DriversAreAddedEditedAndDeleted()
    {
        Open("soferi.txt", "Pop\tIon\tR1\n");
        var dr = C<ListView>("drivers");
        // A driver with only a last name is refused with a message about the first name.
        Assert.Contains("prenume", Dlg("button15", f => { Set(f, "nume", "Dan"); return M(f, "button15"); })[0]);
        // The same last and first name as an existing line is refused.
        Assert.Contains("Exista deja", Dlg("button15", f => { Set(f, "nume", "Pop"); Set(f, "prenume", "Ion"); return M(f, "button15"); })[0]);
        // No message is shown, and the spaces around the name are trimmed, as the file check below
        // shows.
        Assert.Empty(Dlg("button15", f => { Set(f, "nume", " Dan "); Set(f, "prenume", "Ene"); Set(f, "rfid", "R2"); return M(f, "button15"); }));
        Assert.Equal(new[] { "Pop\tIon\tR1", "Dan\tEne\tR2" }, File.ReadAllLines("soferi.txt"));
        // Editing without a selected row is refused.
        Assert.Contains("Nu ati selectat", M("button16")[0]);
        dr.Items[0].Selected = true;
        // The edit dialog is filled from the selected row, and saving rewrites that line in place,
        // keeping the file order.
        Dlg("button16", f => { Assert.Equal("R1", Ui.Get<TextBox>(f, "rfid").Text); Set(f, "prenume", "Ioan"); return M(f, "button15"); });
        Assert.Equal(new[] { "Pop\tIoan\tR1", "Dan\tEne\tR2" }, File.ReadAllLines("soferi.txt"));
        // OnDoubleClick is protected, so it is raised through Raise; it opens the same edit dialog
        // as button16.
        Dlg(() => Raise(dr, "OnDoubleClick"), f => { Set(f, "nume", "Popa"); return M(f, "button15"); });
        Assert.Equal("Popa\tIoan\tR1", File.ReadAllLines("soferi.txt")[0]);
        // The first row is deleted. The next press finds no selection, as the last check shows.
        K("button17");
        Assert.Equal(new[] { "Dan\tEne\tR2" }, File.ReadAllLines("soferi.txt"));
        Assert.Contains("Nu ati selectat", M("button17")[0]);
    }

    [Fact]
    public void SchedulesFromTemplatesAreSavedPerDayWithoutOverlaps()
    {
        Open("soferi.txt", "Pop\tIon\tR1\n");
        Tab("Schedules");
        // Fills the allocation dialog and sets the window from hour a to hour b of today, then
        // confirms. For example, alloc(f, 8, 12) asks for 08:00 to 12:00.
        Func<Form, int, int, List<string>> alloc = (f, a, b) => { Set(f, "car", "B-01-ABC"); Set(f, "driver", "Pop Ion"); Ui.Get<DateTimePicker>(f, "from").Value = DateTime.Today.AddHours(a); Ui.Get<DateTimePicker>(f, "to").Value = DateTime.Today.AddHours(b); return M(f, "button1"); };
        Assert.Empty(Dlg("button18", f => alloc(f, 8, 12)));
        // 11 to 13 overlaps the existing 8 to 12 and is refused.
        Assert.Contains("contradictie", Dlg("button18", f => alloc(f, 11, 13))[0]);
        C<ComboBox>("sabaloc").Text = "T1";
        Assert.Contains("salvat", M("button21")[0]);
        // The template holds the single allocation accepted so far.
        Assert.Equal("B-01-ABC\tPop Ion\t08:00:00\t12:00:00", File.ReadAllText("orare/sabloane/T1.txt").Trim());
        var o = C<ListView>("orare");
        C<ComboBox>("oraloc").Text = "T1";
        K("xpButton3");
        Assert.Equal("B-01-ABC|Pop Ion|08:00:00|12:00:00", Row(o.Items[0]));
        // An allocation from 14 to 14 is refused, because its start must be strictly smaller than
        // its end.
        Assert.Contains("strict mai mic", Dlg("button23", f => alloc(f, 14, 14))[0]);
        Assert.Contains("contradictie", Dlg("button23", f => alloc(f, 11, 15))[0]);
        // 12 to 15 is accepted: it only touches the end of 8 to 12 at 12:00.
        Assert.Empty(Dlg("button23", f => alloc(f, 12, 15)));
        o.Items[1].Selected = true;
        // Editing the row 12 to 15 into 9 to 16 clashes with 8 to 12.
        Assert.Contains("contradictie", Dlg("button24", f => alloc(f, 9, 16))[0]);
        // 13 to 16 is accepted although it overlaps the old 12 to 15, so the edited row is not
        // compared with itself. The day file below shows the replacement.
        Assert.Empty(Dlg("button24", f => alloc(f, 13, 16)));
        Pick("orarday", Day(14));
        // Saves the list as the day file for the day picked in orarday.
        M("button28");
        Assert.Equal(new[] { "B-01-ABC\tPop Ion\t08:00:00\t12:00:00", "B-01-ABC\tPop Ion\t13:00:00\t16:00:00" }, File.ReadAllLines("orare/zile/2024/5/14.txt"));
        // Loading a template is refused while the allocation list is not empty.
        Assert.Contains("doar daca lista de alocari este goala", M("xpButton3")[0]);
        K("button29");
        Assert.False(File.Exists("orare/zile/2024/5/14.txt"));
        // Once the day file is deleted, asking for that day's schedule gives this message.
        Assert.Contains("nu are inca un orar", M("button30")[0]);
    }


    [Fact]
    public void ExceptionRulesAreBuiltAndSavedPerKind()
    {
        Open("clienti.txt", "P1\tRomania\tStr 1\t1\t2\t100\t600\t-\tgeneric\t160020\t93960\n", "conflicte/puncte.txt", "Romania\tP9\tMonday\tB-01-ABC\t-\n",
             "date/2024/5/14/b01abc.txt", "1\t09:00:00\t44270000\t26060000\t0\t0~~\n2\t09:10:00\t44270000\t26060000\t0\t0~~\n");
        Tab("Events");
        // points: P1 not to be visited on Tuesdays by one car; the day's exceptions then name the visit
        Assert.Contains("nici un punct", M("add_p1")[0]);
        C<ListView>("lstPuncte").Items[0].Checked = true;
        K("add_p1");
        Assert.Contains("nici o zi", M("add_zile_p")[0]);
        // Index 1 of the day list comes out as Tuesday in the saved line.
        C<ListView>("lst_zile_p").Items[1].Checked = true;
        K("add_zile_p");
        C<ComboBox>("cbx_masini_p").Text = "B-01-ABC";
        K("add_masini_p");
        K("add_sinteza_p");
        M("save_sinteza_p");
        // The new rule is appended after the line already in the file.
        Assert.Equal(new[] { "Romania\tP9\tMonday\tB-01-ABC\t-", "Romania\tP1\tTuesday\tB-01-ABC\t-" }, File.ReadAllLines("conflicte/puncte.txt"));
        // The car is passed in the lower-case, dash-free form that names the day's data file
        // written by Open.
        Ui.Call(main, "genereazaconflicte", Day(14), "b01abc");
        Assert.Equal("2024-05-14\tB-01-ABC\t-\t09:00:00\tRomania~P1\tPunctul P1 a fost vizitat si nu trebuia", File.ReadAllText("conflicte/zile/2024/5/14/temp/raport_conflicte.txt").Trim());
        // io: the cargo sensor outside 08:00-17:00 (an unchecked window is inverted), Mondays, one car
        Assert.Contains("nici un input", M("add_io1")[0]);
        C<ListView>("lstIO").Items[3].Checked = true;
        C<ComboBox>("cbx_tiprap_io").Text = "ON";
        K("add_io1");
        // A start hour later than the end hour is refused when the window is added.
        Pick("dtp_dela_io", DateTime.Today.AddHours(17));
        Pick("dtp_panala_io", DateTime.Today.AddHours(8));
        Assert.Contains("Ora initiala", M("add_ora_io")[0]);
        Pick("dtp_dela_io", DateTime.Today.AddHours(8));
        Pick("dtp_panala_io", DateTime.Today.AddHours(17));
        K("add_ora_io");
        Assert.Contains("nici o zi", M("add_zile_io")[0]);
        C<ListView>("lst_zile_io").Items[0].Checked = true;
        K("add_zile_io");
        C<ComboBox>("cbx_masini_io").Text = "B-01-ABC";
        K("add_masini_io");
        K("add_sinteza_io");
        M("save_sinteza_io");
        string io = "I7\tMarfa\tON\t-\t-\t-\t-\t-\t-\tMonday\t";
        // One window from 08:00 to 17:00 is inverted into the two ranges that lie outside it:
        // 00:00:00 to 08:00:00 and 17:00:00 to 23:59:59.
        Assert.Equal(new[] { io + "00:00:00\t08:00:00\t1\tB-01-ABC\t-", io + "17:00:00\t23:59:59\t1\tB-01-ABC\t-" }, File.ReadAllLines("conflicte/io.txt"));
        C<CheckBox>("chb_vl").Checked = true;
        C<NumericUpDown>("nud_vl").Value = 90;
        C<CheckBox>("chb_io_g").Checked = true;
        C<ListView>("lst_zile_g").Items[6].Checked = true;
        K("add_zile_g");
        K("add_sinteza_g");
        M("save_sinteza_g");
        // With no hours added, the rule covers the whole of day index 6, from 00:00:00 to
        // 23:59:59.
        Assert.Equal("VL\t90\tSunday\t00:00:00\t23:59:59\t1\t-\t-", File.ReadAllText("conflicte/generale.txt").Trim());
        C<ListBox>("lb_sinteza_g").Items.Clear();
        // The view button reloads the saved rules into the list cleared just before, and exactly
        // one line comes back.
        K("view_sinteza_g");
        Assert.Single(C<ListBox>("lb_sinteza_g").Items);
        // two windows excluded on one day: the day keeps what lies outside both
        C<ListBox>("lb_ore_g").Items.Clear();
        C<CheckBox>("chb_io_g").Checked = false;
        foreach (int[] w in new[] { new[] { 8, 10 }, new[] { 14, 16 } }) { Pick("dtp_dela_g", DateTime.Today.AddHours(w[0])); Pick("dtp_panala_g", DateTime.Today.AddHours(w[1])); K("add_ore_g"); }
        K("add_zile_g");
        // Excluding 8 to 10 and 14 to 16 leaves three gaps: up to 08:00, 10:00 to 14:00, and from
        // 16:00 to the end of the day.
        Assert.Equal(new[] { "00:00:00\t08:00:00\t1", "10:00:00\t14:00:00\t1", "16:00:00\t23:59:59\t1" }, C<ListBox>("lb_ore_g").Items.Cast<string>());
        // and so for a sensor rule
        C<ListBox>("lb_ore_io").Items.Clear();
        C<CheckBox>("chb_io_io").Checked = false;
        foreach (int[] w in new[] { new[] { 8, 10 }, new[] { 14, 16 } }) { Pick("dtp_dela_io", DateTime.Today.AddHours(w[0])); Pick("dtp_panala_io", DateTime.Today.AddHours(w[1])); K("add_ora_io"); }
        K("add_zile_io");
        Assert.Equal(new[] { "00:00:00\t08:00:00\t1", "10:00:00\t14:00:00\t1", "16:00:00\t23:59:59\t1" }, C<ListBox>("lb_ore_io").Items.Cast<string>());
    }

    /// <summary>
    /// This gives four conflict rows for two cars on one day. Report 5 for the first car keeps only
    /// the 10:00:00 row, and report 1 keeps only the 09:00:00 row.
    /// </summary>
    const string Conflicts = "2024-05-14\tB-01-ABC\tPop Ion\t09:00:00\t1~M~I7=Marfa - DA\tPunctul P1 a fost vizitat la alta ora\n" +
        "2024-05-14\tB-01-ABC\tPop Ion\t10:00:00\t2~M\tMasina a iesit din zona Z1\n2024-05-14\tB-01-ABC\tPop Ion\t11:00:00\t3~M\tViteza 120\n" +
        "2024-05-14\tB-02-XYZ\tDan Ene\t12:00:00\t4~M\tMasina a stat afara din zona Z2\n";

    [Fact]
    public void ExceptionReportsFilterTheDaysConflictsByMarker()
    {
        Open("conflicte/zile/2024/5/14/temp/raport_conflicte.txt", Conflicts, "conflicte/zile/2024/5/14/temp/raport_global.txt", "2024-05-14\tb01abc\tConsum estimat\t12\n",
             "conflicte/zile/2024/5/15/temp/raport_conflicte.txt", Door("09:00:00", "48g12m0s~16g22m0s") + Door("10:00:00", "46g46m0s~23g35m0s") + Door("11:00:00", "44g26m0s~26g5m0s"),
             "limite.txt", "Bucharest\t44200000\t44320000\t25580000\t26140000\nRomania\t43370000\t48160000\t20150000\t29420000\nAustria\t46220000\t49010000\t09320000\t17100000\n");
        Tab("Conflict");
        // The index is zero-based, so 4 selects the fifth report page.
        C<ComboBox>("tip_raport").SelectedIndex = 4;
        Assert.Equal("Raport 5", C<TabControl>("tabControl2").SelectedTab.Text);
        Pick("from5", Day(15));
        Pick("to5", Day(14));
        // A start date after the end date is refused.
        Assert.Contains("Data initiala", M("get5")[0]);
        Pick("from5", Day(14));
        // Hour 23 of the same day is the end, so every row of day 14 falls inside the range.
        Pick("to5", Day(14, 23));
        C<ComboBox>("car5").Text = "B-01-ABC";
        K("get5");
        // The last column holds the car's group between semicolons.
        Assert.Equal("2024-05-14|B-01-ABC|Pop Ion|10:00:00|2~M|Masina a iesit din zona Z1|;Bucuresti;", Row(C<ListView>("raport5").Items.Cast<ListViewItem>().Single()));
        string html = File.ReadAllText("conflicte/selectii/selectie5.html");
        Assert.Contains("<td><font size='1' color='#3366FF'>Masina a iesit din zona Z1</font></td>", html);
        // The speed row of the same car is left out of the page.
        Assert.DoesNotContain("Viteza", html);
        var tv = C<TreeView>("treeView5");
        // The root counts all matching rows, and each child counts the rows of one group; a group
        // with no matching rows still appears, with 0.
        Assert.Equal(new[] { "ALL - 1", "Bucuresti - 1", "Cluj - 0" }, new[] { tv.Nodes[0].Text, tv.Nodes[0].Nodes[0].Text, tv.Nodes[0].Nodes[1].Text });
        tv.SelectedNode = tv.Nodes[0].Nodes[0];
        Assert.Equal("B-01-ABC|Pop Ion|1|1|0|0|0|0|0|0", Row(C<ListView>("listView7").Items[0]));
        C<ComboBox>("grup3").SelectedItem = "Cluj";
        // The group chosen in grup3 refills the subgroup and car lists, and each list ends with
        // "Toate".
        Assert.Equal(new[] { "Service", "Toate" }, C<ComboBox>("subgrup3").Items.Cast<string>());
        Assert.Equal(new[] { "CJ-03-DEF", "Toate" }, C<ComboBox>("car3").Items.Cast<string>());
        C<ComboBox>("tip_raport").SelectedIndex = 0;
        Pick("from1", Day(14));
        Pick("to1", Day(14, 23));
        C<ComboBox>("grup1").SelectedItem = "Bucuresti";
        Assert.Equal(new[] { "B-01-ABC", "B-02-XYZ", "Toate" }, C<ComboBox>("car1").Items.Cast<string>());
        K("get1");
        Assert.Equal("09:00:00", C<ListView>("raport1").Items.Cast<ListViewItem>().Single().SubItems[3].Text);
        Assert.Contains("vizitat la alta ora", File.ReadAllText("conflicte/selectii/selectie1.html"));
        // consumption: no reported consumption is read, so it and the deviations are "-" in the page, as in the list and in the other rows
        C<ComboBox>("tip_raport").SelectedIndex = 8;
        Pick("from9", Day(14));
        Pick("to9", Day(14, 23));
        K("get9");
        Assert.Contains("<td><font size='1' color='#3366FF'>12</font></td><td><font size='1' color='#3366FF'>-</font></td><td><font size='1' color='#3366FF'>-</font></td><td><font size='1' color='#3366FF'>-%</font></td></tr>", File.ReadAllText("conflicte/selectii/selectie9.html"));
        // the cargo door opened in Vienna, then in Cluj and in Bucharest: no map holds all three, so they are shown on the country's map
        C<ComboBox>("tip_raport").SelectedIndex = 2;
        Pick("from3", Day(15));
        Pick("to3", Day(15, 23));
        C<ComboBox>("grup3").SelectedItem = "Toate";
        C<ComboBox>("car3").Text = "B-01-ABC";
        K("get3");
        var tv3 = C<TreeView>("treeView3");
        tv3.SelectedNode = tv3.Nodes[0].Nodes[0];
        ((TabControl)C<TabPage>("tabPage84").Parent).SelectedTab = C<TabPage>("tabPage84");
        C<ListView>("listView5").Items[0].Selected = true;
        string harta = null;
        // Double-clicking the selected row opens a view_points form, and its harta field shows
        // which map was chosen.
        Ui.Modals(() => Raise(C<ListView>("listView5"), "OnDoubleClick"), f => { if (f is SELNODEX.view_points) harta = Ui.Get<string>(f, "harta"); return false; });
        Assert.Equal("Romania", harta);
    }

    /// <summary>
    /// Builds a day-15 door-conflict row for the first car at the given time. Its fifth field is
    /// the position followed by "~I7~Marfa~G1", and its message ends with the time.
    /// </summary>
    static string Door(string time, string position) { return "2024-05-15\tB-01-ABC\tPop Ion\t" + time + "\t" + position + "~I7~Marfa~G1\tUsa de marfa s-a deschis in afara punctelor de lucru la " + time + "\n"; }

    [Fact]
    public void ReportListIsHandedToThePrintForm()
    {
        Open("conflicte/zile/2024/5/14/temp/raport_conflicte.txt", Conflicts);
        Tab("Conflict");
        C<ComboBox>("tip_raport").SelectedIndex = 4;
        // Printing before a report is loaded is refused.
        Assert.Contains("Nu aveti ce printa", M("print_5")[0]);
        Pick("from5", Day(14));
        Pick("to5", Day(14, 23));
        C<ComboBox>("car5").Text = "B-01-ABC";
        K("get5");
        C<TreeView>("treeView5").SelectedNode = C<TreeView>("treeView5").Nodes[0].Nodes[0];
        Dlg("print_5", f =>
        {
            // Assert.Same shows the print form gets the report's own ListView instance.
            Assert.Same(C<ListView>("treeList5"), Ui.Get<ListView>(f, "ListaInregistrari"));
            // Six index,value pairs joined by semicolons.
            Assert.Equal("0,10;1,10;2,20;3,10;4,1;5,60", Ui.Get<string>(f, "lungimi"));
            Assert.StartsWith("Raportarea soferului/soferilor care au iesit din zonele", Ui.Get<string>(f, "titlu"));
            // the preview, closed, then the print on the default printer (CUPS' PDF printer)
            Dlg(() => Ui.Click(f, "xpButton1"), v =>
            {
                PrintPreviewControl c = Ui.Get<PrintPreviewControl>(v, "printPreviewControl");
                // The preview shows the print form's own printDocument.
                Assert.Same(Ui.Get<object>(f, "printDocument"), c.Document);
                // DrawToBitmap makes the preview paint, so an error while rendering the pages
                // surfaces in this test.
                c.DrawToBitmap(new G.Bitmap(c.Width, c.Height), c.ClientRectangle);
                return null;
            });
            // Taken before the click, so Printed ignores PDF files already written before this
            // print.
            DateTime start = DateTime.Now;
            Ui.Click(f, "xpButton2");
            ListView l = C<ListView>("treeList5");
            string page = Printed(start);
            // The PDF text must hold both a column header and a cell of the first row.
            Assert.Contains(l.Columns[1].Text, page);
            Assert.Contains(l.Items[0].SubItems[1].Text, page);
            return null;
        });
    }

    // The text of the first PDF that CUPS' PDF printer writes (to ~/PDF) after since.
    static string Printed(DateTime since)
    {
        string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
        // The loop makes up to 300 rounds. The sleep sits in the increment, so the first look
        // happens at once and later ones come 200 ms apart, about a minute in all.
        for (int i = 0; i < 300; i++, System.Threading.Thread.Sleep(200))
            foreach (string pdf in Directory.Exists(dir) ? Directory.GetFiles(dir, "*.pdf") : new string[0])
                if (File.GetLastWriteTime(pdf) >= since)
                {
                    // The "-" argument makes pdftotext write the text to standard output. The path
                    // is quoted in case it contains spaces.
                    var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
                    string text = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    // On a non-zero exit the search goes on, so a file that cannot be read yet is
                    // tried again in a later round.
                    if (p.ExitCode == 0) return text;
                }
        // After every round fails, an empty string is returned, and the caller's Contains checks
        // then fail.
        return "";
    }


    /// <summary>
    /// The client lines are padded with empty trailing fields, and the second client has type
    /// Magazin instead of generic.
    /// </summary>
    const string Clients = "P1\tRomania\tStr 1\t100\t100\t200\t60\t-\tgeneric\t1\t2\t\t\t\t\t\t\t\t\t\t\nP2\tRomania\tStr 2\t300\t300\t200\t60\t-\tMagazin\t3\t4\t\t\t\t\t\t\t\t\t\t\n";

    [Fact]
    public void PointGroupsAreBuiltFromTemplatesAndTheAdvancedFilter()
    {
        Open("clienti.txt", Clients);
        Tab("Point groups");
        var all = C<ListView>("allpoints");
        Type(C<ComboBox>("temp_cbx_point"), "T1");
        K("sel");
        all.Items[0].Checked = true;
        K("xpButton28");
        M("xpButton33");
        // The template keeps only the first nine fields of the checked client; the rest of the
        // line is dropped.
        Assert.Equal("P1\tRomania\tStr 1\t100\t100\t200\t60\t-\tgeneric", File.ReadAllText("sabloane/points/T1.txt").Trim());
        // Saving a group before it is named is refused.
        Assert.Contains("Nu ati ales nici un grup", M("xpButton41")[0]);
        Type(C<ComboBox>("def_cbx_points"), "G1");
        K("xpButton43");
        K("xpButton39");
        // With the type filter checked but no type picked, the filter dialog refuses with a
        // message.
        Assert.Contains("tip punct", Dlg("xpButton72", f => { Ui.Get<CheckBox>(f, "tippunct").Checked = true; return M(f, "xpButton1"); })[0]);
        Dlg("xpButton72", f => { Ui.Get<CheckBox>(f, "tippunct").Checked = true; Ui.Get<ComboBox>(f, "types").SelectedIndex = 1; Ui.Click(f, "xpButton1"); return M(f, "xpButton2"); });
        M("xpButton41");
        // The group holds the first client, added from the template, and the second, added through
        // the filter.
        Assert.Equal(new[] { "P1\tRomania\tStr 1\t100\t100\t200\t60\t-\tgeneric", "P2\tRomania\tStr 2\t300\t300\t200\t60\t-\tMagazin" }, File.ReadAllLines("points/G1.txt"));
        Assert.Contains("G1", C<ComboBox>("points_group").Items.Cast<string>());
        File.WriteAllText("points/G1.txt", "P1\tRomania\tStr 1\t7\t7\t200\t60\t-\tgeneric\n");
        // The file edited by hand is rewritten from the group the window holds, so the original
        // coordinates come back.
        K("button5");
        Assert.Equal("P1\tRomania\tStr 1\t100\t100\t200\t60\t-\tgeneric", File.ReadAllText("points/G1.txt").Trim());
        C<ComboBox>("temp_cbx_point").SelectedItem = "T1";
        // Yes answers the confirmation, and the template file is deleted.
        Ui.Modals(() => K("xpButton35"), Yes);
        Assert.False(File.Exists("sabloane/points/T1.txt"));
        M("xpButton82");
        var ll = (double[])Ui.Call(fp, "latlon_from_xy", 100.0, 100.0, "Romania");
        // The group moves to points/programe. Its coordinates are replaced by latlon_from_xy of
        // the old values, rounded to two decimals, and the old file is removed.
        Assert.Equal("P1\tRomania\tStr 1\t" + Math.Round(ll[0], 2) + "\t" + Math.Round(ll[1], 2) + "\t200\t60\t-\tgeneric", File.ReadAllText("points/programe/G1.txt").Trim());
        Assert.False(File.Exists("points/G1.txt"));
    }

    [Fact]
    public void VisitReportsOfAGroupCountStopsKmAndSensors()
    {
        Open("points/G1.txt", "P1\tRomania\tA\t100\t100\t200\t60\t-\tgeneric\nP2\tRomania\tB\t300\t300\t200\t60\t-\tgeneric\nP3\tRomania\tC\t9000\t9000\t200\t60\t-\tgeneric\n");
        // Converts (x, x) with latlon_from_xy. The "R" format round-trips each number, so the
        // stops written below sit exactly on the converted point.
        Func<double, string> ll = x => string.Join("\t", ((double[])Ui.Call(fp, "latlon_from_xy", x, x, "Romania")).Select(v => v.ToString("R")));
        string day = Directory.CreateDirectory("conflicte/zile/2024/5/14/temp").FullName + "/";
        // Two stops of 600 each, at the converted positions of P1 and P2.
        File.WriteAllText(day + "raport_stationari.txt", "14\tB-01-ABC\tPop\t09:00:00\t09:10:00\t" + ll(100) + "\t600\n14\tB-01-ABC\tPop\t10:00:00\t10:10:00\t" + ll(300) + "\t600\n");
        // One movement of 12500 between the two stops; the page below shows it as 12,5 Km.
        File.WriteAllText(day + "raport_deplasare.txt", "14\tB-01-ABC\tdeplasare\t-\t09:10:00\t10:00:00\t12500\n");
        File.WriteAllText(day + "raport_io.txt", "14\tB-01-ABC\t09:02:00\tMarfa\tdeschis\n14\tB-01-ABC\t09:05:00\tMarfa\tinchis\n");
        Tab("Point groups");
        C<ComboBox>("points_group").Text = "G1";
        Assert.Contains("no car checked", M("points_get")[0]);
        C<ListView>("points_car").Items[0].Checked = true;
        Pick("points_from", Day(14));
        Pick("points_to", Day(14, 23));
        K("points_get");
        var l = C<ListView>("points_list");
        // A stop counts as a visit of the point it sits on. P3 has no stop and is marked NEVIZITAT
        // with "-".
        Assert.Equal(new[] { "P1|Romania|A|1|B-01-ABC: 14([09:00:00...09:10:00]Pop)", "P2|Romania|B|1|B-01-ABC: 14([10:00:00...10:10:00]Pop)", "P3|Romania|C|NEVIZITAT|-" }, l.Items.Cast<ListViewItem>().Select(Row));
        K("xpButton44");
        Assert.Matches("<td>P2</td><td>Pop{[^<]*}</td><td>12,5 Km</td><td>12,5 Km</td>", File.ReadAllText("temp/raportare.html"));
        File.AppendAllText(day + "raport_stationari.txt", "14\tB-01-ABC\tPop\t11:00:00\t11:10:00\t" + ll(5000) + "\t600\n");
        K("xpButton44");
        // A stop at 5000 does not count as a visit of P3, which sits at 9000.
        Assert.DoesNotContain("(P3)", File.ReadAllText("temp/raportare.html"));
        C<ListView>("senzori").Items[3].Checked = true;
        K("xpButton46");
        // Within the 09:00 to 09:10 stop, the span from the 09:02:00 line to the 09:05:00 line
        // gives 00:03:00, and the rest of the ten minutes gives 00:07:00.
        Assert.Contains("<td>09:02:00 - deschis<br>09:05:00 - inchis<br>Inchis: 00:07:00<br>Deschis: 00:03:00</td>", File.ReadAllText("temp/raportare.html"));
        Type(C<ComboBox>("def_cbx_points"), "G1");
        K("xpButton43");
        Ui.Modals(() => K("xpButton40"), Yes);
        // Deleting the group removes both its file and its entry in the group list.
        Assert.False(File.Exists("points/G1.txt") || C<ComboBox>("points_group").Items.Contains("G1"));
    }

    /// <summary>
    /// Four points that differ only in the second coordinate: 93600, 93900, 93700 and 93800.
    /// </summary>
    const string Program = "A\tRomania\ta\t160000\t93600\t100\t60\t-\tgeneric\nB\tRomania\tb\t160000\t93900\t100\t60\t-\tgeneric\nC\tRomania\tc\t160000\t93700\t100\t60\t-\tgeneric\nD\tRomania\td\t160000\t93800\t100\t60\t-\tgeneric\n";

    [Fact]
    public void RouteOptimisationOrdersTheProgramByNearestNeighbour()
    {
        Open("points/programe/R1.txt", Program);
        Tab("Programe");
        Assert.Contains("nici un punct", M("xpButton81")[0]);
        Type(C<ComboBox>("def_cbx_progs"), "R1");
        K("xpButton57");
        K("xpButton81");
        string h = File.ReadAllText("temp/many_routes.html");
        // From A at 93600, the nearest is C at 93700, then D at 93800, then B at 93900, and the
        // tour closes back at A. The pairs must appear in that order in the page.
        int[] at = new[] { "<td>A</td><td>C</td>", "<td>C</td><td>D</td>", "<td>D</td><td>B</td>", "<td>B</td><td>A</td>" }.Select(x => h.IndexOf(x)).ToArray();
        Assert.True(at[0] > 0 && at[0] < at[1] && at[1] < at[2] && at[2] < at[3], h);
        Assert.Contains("<option value='44.4444444444444,26'>A", h);
    }

    [Fact]
    public void DayPlanIsSavedAndReportedAgainstTheStops()
    {
        // The fp template pairs program R1 with the second car and zone GZ from 08:00 to 12:00.
        Open("points/programe/R1.txt", Program, "goog/geof/GZ.txt", "44.0~26.0#44.1~26.0#44.1~26.1", "sabloane/fp/TF.txt", "R1\tB-02-XYZ\tGoogle~GZ\t08:00:00\t12:00:00\n",
             "conflicte/zile/2024/5/14/temp/raport_deplasare.txt", "14\tB-01-ABC\toprire\t-\t09:00:00\t09:10:00\t160000\t93600\t600\n",
             // in GZ, moving; out after a gap, moving; back in after a gap, still; out again after a gap
             "date/2024/5/14/b01abc.txt", "1\t08:00:00\t44048000\t26012000\t0\t0~~\n2\t08:02:00\t44054000\t26006000\t0\t0~~\n3\t08:10:00\t44180000\t26000000\t0\t0~~\n" +
             "4\t08:12:00\t44200000\t26000000\t0\t0~~\n5\t08:20:00\t44048000\t26012000\t0\t0~~\n6\t08:30:00\t44180000\t26000000\t0\t0~~\n");
        Tab("Programe");
        Type(C<ComboBox>("temp_cbx_tfp"), "TF");
        K("selfp");
        C<ComboBox>("progs_group").SelectedIndex = 0;
        C<ComboBox>("cars_group").SelectedIndex = 0;
        C<ComboBox>("geofs_group").SelectedIndex = 0;
        Pick("h_from2", DateTime.Today.AddHours(8));
        Pick("h_to2", DateTime.Today.AddHours(12));
        Pick("date_fp", Day(14));
        K("xpButton65");
        K("xpButton66");
        Pick("h_from2", DateTime.Today.AddHours(11));
        // Changing only the start hour still counts as the same combination, so the add is
        // refused.
        Assert.Contains("Exista deja o combinatie", M("xpButton66")[0]);
        K("xpButton68");
        M("xpButton63");
        // The day file holds the entry added for the first car and the template's entry for the
        // second.
        Assert.Equal(new[] { "R1\tB-01-ABC\tGoogle~GZ\t08:00:00\t12:00:00", "R1\tB-02-XYZ\tGoogle~GZ\t08:00:00\t12:00:00" }, File.ReadAllLines("points/fp/2024-05-14.txt"));
        Pick("date_genfp", Day(14));
        Dlg("xpButton69", f => { Ui.Get<CheckBox>(f, "detaliate").Checked = true; return M(f, "xpButton1"); });
        string h = File.ReadAllText("temp/raport_programe.html");
        // The single stop lies on A, so 1 of the 4 points is visited and 3 are not.
        Assert.Contains("<td rowspan='2'>Program</td><td>Vizitate</td><td>Nevizitate</td><td>Total</td></tr><tr><td>1</td><td>3</td><td>4</td>", h);
        Assert.Contains("<tr><td>oprire</td><td>600(s)</td><td>09:00:00<->09:10:00</td><td>1</td>", h);
        Assert.Contains("<tr><td>B</td><td>b</td><td>generic</td><td>NEVIZITAT</td><td></td></th>", h);
        // each run after a gap starts its distance from zero
        Assert.Contains("<tr><td>IN</td><td>0sec</td><td>08:20:00<->08:20:00</td><td>0 metri</td></tr>", h);
        Assert.Contains("<tr><td>OUT</td><td>0sec</td><td>08:30:00<->08:30:00</td><td>0 metri</td></tr>", h);
        // a program left with no points: the stop is still listed, with no nearest point
        File.WriteAllText("points/programe/R1.txt", "");
        Dlg("xpButton69", f => { Ui.Get<CheckBox>(f, "detaliate").Checked = true; return M(f, "xpButton1"); });
        Assert.Contains("<td>09:00:00<->09:10:00</td><td>ZERO</td><td></td></th>", File.ReadAllText("temp/raport_programe.html"));
    }

    [Fact]
    public void ZoneGroupsAreSavedAndLoaded()
    {
        Open("geofencing/Bucharest/Z1.tif", "");
        Tab("Geof. groups");
        Assert.Contains("Nu ati ales nici un grup", M("xpButton79")[0]);
        // The load button stays disabled until a group name is typed.
        Assert.False(C<Control>("xpButton78").Enabled);
        Type(C<ComboBox>("grupuri_geof"), "ZG");
        Assert.True(C<Control>("xpButton78").Enabled);
        K("xpButton78");
        C<ListView>("ggeofs").Items[0].Checked = true;
        K("xpButton76");
        M("xpButton79");
        // One line per checked zone, with a trailing tab and newline.
        Assert.Equal("Bucharest\tZ1\tArea\t\n", File.ReadAllText("goog/grupuri/ZG.txt"));
        K("xpButton78");
        // Loading with the cleared name leaves the list empty. The name is typed again below
        // before the real load.
        Assert.Empty(C<ListView>("groupgeof").Items);
        Type(C<ComboBox>("grupuri_geof"), "ZG");
        K("xpButton78");
        Assert.Equal("Bucharest|Z1|Area|", Row(C<ListView>("groupgeof").Items[0]));
    }

    [Fact]
    public void FiscalSheetsReadOdometerKmAndRefuelsFromTheServer()
    {
        Open();
        Dlg(() => Ui.Get<ToolStripMenuItem>(main, "foiFiscaleToolStripMenuItem").PerformClick(), f =>
        {
            Assert.Contains("nici o masina", M(f, "xpButton1")[0]);
            Ui.Get<ComboBox>(f, "grup2").SelectedIndex = 2;
            Ui.Get<ListView>(f, "points_car2").Items[0].Checked = true;
            Ui.Get<DateTimePicker>(f, "pozstatfrom").Value = Day(14);
            Ui.Get<DateTimePicker>(f, "pozstatto").Value = Day(15);
            Ui.Click(f, "xpButton1");
            var r = Ui.Get<ListView>(f, "lst_rez");
            // Day 14 runs from 120500 to 120545.3, which is 45.3. Day 15 starts where day 14 ended
            // and has no end reading.
            Assert.Equal(new[] { "B-01-ABC|2024-05-14|120500|120545.3|45.3|120800|45", "B-01-ABC|2024-05-15|120545.3|-|-||" }, r.Items.Cast<ListViewItem>().Select(Row));
            // the server writes the odometer with a decimal point, whatever the culture here
            File.WriteAllText(Path.Combine(data, "kilometraj.txt"), "B-01-ABC\t20240501080000\t120500.5\n");
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // ro-RO is set only around this click and is restored in finally, so later tests keep
            // the original culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ro-RO");   // a decimal comma
            try { Ui.Click(f, "xpButton1"); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
            // The start 120500.5 is read with a decimal point even under ro-RO. The end is
            // 120500.5 plus 45.3, shown as 120545,8 in the decimal comma of ro-RO, and day 15
            // starts from it.
            Assert.Equal(new[] { "B-01-ABC|2024-05-14|120500.5|120545,8|45,3|120800|45", "B-01-ABC|2024-05-15|120545.8|-|-||" }, r.Items.Cast<ListViewItem>().Select(Row));
            Dlg(() => Ui.Click(f, "xpButton3"), a =>
            {
                Set(a, "masina", "B-01-ABC");
                Ui.Get<DateTimePicker>(a, "dela").Value = Ui.Get<DateTimePicker>(a, "panala").Value = Day(14);
                Ui.Click(a, "xpButton1");
                Assert.Single(Ui.Get<ListView>(a, "lst_rez").Items);
                // Adds an entry at hour 18 of day 14 with odometer 121000 and refuel 30. It
                // appears as the second row, with the odometer in the fourth column.
                Dlg(() => Ui.Click(a, "xpButton2"), d => { Ui.Get<DateTimePicker>(d, "moment").Value = Day(14, 18); Ui.Get<NumericUpDown>(d, "kilometraj").Value = 121000; Ui.Get<NumericUpDown>(d, "alimentare").Value = 30; return M(d, "xpButton1"); });
                Assert.Equal("121000", Ui.Get<ListView>(a, "lst_rez").Items[1].SubItems[3].Text);
                return null;
            });
            return null;
        });
    }

    [Fact]
    public void ConcatenateMergesTheBlackPixelsOfZones()
    {
        Open();
        // Each zone is a 1200 by 1200 white bitmap with one black pixel at (x, x), saved as a .tif
        // under geofencing/Romania.
        Action<string, int> zone = (n, x) => { var b = new G.Bitmap(1200, 1200); using (var g = G.Graphics.FromImage(b)) g.Clear(G.Color.White); b.SetPixel(x, x, G.Color.Black); b.Save("geofencing/Romania/" + n + ".tif"); };
        zone("A", 10); zone("B", 20);
        Dlg(() => new SELNODEX.Concatenate().ShowDialog(), f =>
        {
            Ui.Get<ComboBox>(f, "cbx_harta").SelectedItem = "Romania";
            var l = Ui.Get<ListView>(f, "lst_geof");
            foreach (int i in new[] { 0, 1 }) { l.Items[i].Selected = true; Ui.Click(f, "ADD"); l.Items[i].Selected = false; }
            Set(f, "geofname", "A");
            // A name already used by a zone is refused.
            Assert.Contains("already exist", M(f, "xpButton1")[0]);
            Set(f, "geofname", "AB");
            return M(f, "xpButton1");
        });
        using (var b = new G.Bitmap("geofencing/Romania/AB.tif"))
            Assert.Equal(new[] { 0, 0, 255 }, new[] { b.GetPixel(10, 10).R, b.GetPixel(20, 20).R, b.GetPixel(15, 15).R }.Select(x => (int)x));
        Assert.Equal("Romania;;;0,0,100", File.ReadAllText("geofencing/Romania/AB.txt"));
        Assert.True(File.Exists("geofencing/Romania/AB.mas"));
        // a piece taken out again: the rest of the new zone stays white
        zone("C", 30);
        Dlg(() => new SELNODEX.Concatenate().ShowDialog(), f =>
        {
            Ui.Get<ComboBox>(f, "cbx_harta").SelectedItem = "Romania";
            var l = Ui.Get<ListView>(f, "lst_geof");
            foreach (string n in new[] { "A", "B", "C" }) { var i = l.Items.Cast<ListViewItem>().First(x => x.Text == n); i.Selected = true; Ui.Click(f, "ADD"); i.Selected = false; }
            // Index 1 of the selected list is B, the second zone added.
            Ui.Get<ListView>(f, "lst_geofsel").Items[1].Selected = true;
            Ui.Click(f, "DEL");
            Set(f, "geofname", "AC");
            return M(f, "xpButton1");
        });
        using (var b = new G.Bitmap("geofencing/Romania/AC.tif"))
            Assert.Equal(new[] { 0, 255, 0, 255 }, new[] { b.GetPixel(10, 10).R, b.GetPixel(20, 20).R, b.GetPixel(30, 30).R, b.GetPixel(15, 15).R }.Select(x => (int)x));
    }

    // helpers
    T C<T>(string name) { return Ui.Get<T>(fp, name); }
    /// <summary>
    /// Single throws unless exactly one tab page has the given text.
    /// </summary>
    void Tab(string text) { var t = C<TabControl>("tbpControl"); t.SelectedTab = t.TabPages.Cast<TabPage>().Single(p => p.Text == text); }
    /// <summary>
    /// Joins every subitem with "|", including the first one, which holds the item's own text.
    /// </summary>
    static string Row(ListViewItem i) { return string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)); }
    static void Set(Form f, string name, string text) { Ui.Get<Control>(f, name).Text = text; }
    /// <summary>
    /// On* methods are protected, so they are looked up by reflection among non-public instance
    /// methods. The overload is chosen by whether e is a KeyEventArgs, and a null e is passed as
    /// EventArgs.Empty.
    /// </summary>
    static void Raise(Control c, string on, EventArgs e = null) { c.GetType().GetMethod(on, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { e is KeyEventArgs ? typeof(KeyEventArgs) : typeof(EventArgs) }, null).Invoke(c, new object[] { e ?? EventArgs.Empty }); }
    /// <summary>
    /// Sets the text, then raises KeyUp with the A key, so handlers that react to typing run.
    /// </summary>
    static void Type(ComboBox c, string text) { c.Text = text; Raise(c, "OnKeyUp", new KeyEventArgs(Keys.A)); }
    List<string> Dlg(string button, Func<Form, List<string>> act) { return Dlg(() => K(button), act); }
    List<string> M(string button) { return M(fp, button); }
    void Pick(string name, DateTime v) { C<DateTimePicker>(name).Value = v; }
    void K(string button) { Ui.Click(fp, button); }
    /// <summary>
    /// Fixed year and month; h is the hour, midnight by default.
    /// </summary>
    static DateTime Day(int d, int h = 0) { return new DateTime(2024, 5, d, h, 0, 0); }
    static List<string> M(Form f, string button) { return Ui.Modals(() => Ui.Click(f, button)); }
    /// <summary>
    /// Answers a confirmation form with Yes and returns true to Ui.Modals.
    /// </summary>
    static bool Yes(Form m) { m.DialogResult = DialogResult.Yes; return true; }

    // Runs open; the first modal form it shows gets act (the message boxes act raises are left to act's
    // own Ui.Modals), then is closed. Returns what act returns.
    static List<string> Dlg(Action open, Func<Form, List<string>> act)
    {
        Form d = null;
        List<string> r = null;
        // Only the first form is stored and handed to act. Every later form gets true, without act
        // being called for it.
        Ui.Modals(open, f => { if (d != null) return true; d = f; r = act(f); return false; });
        // Fails the test if open showed no form at all.
        Assert.NotNull(d);
        return r;
    }
}
