/*
 * Drives the dispatch console through its own event handlers. The constructor starts the main form
 * and a GpsServer.Server through Ui.Main, picks a map and opens the Flash map window. It then
 * raises the login and id fscommands that make that window open the console. Each test adds
 * console rows through Row, clicks controls by name and answers modal windows in Ui.Modals
 * callbacks. It then checks the texts shown, the action log actdisp.txt and the lines in
 * received.txt. Dispose restores the thread culture, closes every form but the main one and stops
 * the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using AxShockwaveFlashObjects;
using SELNODEX;
using Xunit;

// The dispatch console (disper), opened by the map window when its movie sends the dispatcher's login and
// id, with its alarms, actions, alarm windows and web maps. No code fills the console's rows, so the tests add
// the rows a feed would add.
public class DispatchTests : IDisposable
{
	GpsServer.Server server;
	string data, host;
	Form1 f;
	Form_swf m;
	disper d;
	/// <summary>
	/// Captured at construction because some tests switch the thread to ro-RO; Dispose writes it
	/// back so later tests see the original culture.
	/// </summary>
	System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;

	public DispatchTests()
	{
		List<string> dl;
		// Ui.Main hands back the main form and, through its out parameters, the running server and
		// the data directory that Actions and Received read from.
		f = Ui.Main(out server, out data, out dl);
		host = Ui.Get<string>(f, "server");
		Ui.Get<ComboBox>(f, "harti").Text = "Bucharest";
		// Clicked inside Ui.Modals so that any message box the button raises is read and closed
		// instead of blocking the constructor.
		Ui.Modals(() => Ui.Click(f, "xpButton1"));
		m = Application.OpenForms.OfType<Form_swf>().Single();
		// The login arguments are user, password and server host, separated by tabs.
		Raise("upslog", "demo\tdemo\t" + host);
		Raise("iddisp", "7");
		// Raised a second time on purpose: Single on the next line throws if a second console was
		// opened, so this also checks that a repeated id reuses the console.
		Raise("iddisp", "7");
		d = Application.OpenForms.OfType<disper>().Single();
		// The map window must keep the same console in its disper2 field, which is how later code
		// reaches it.
		Assert.Same(d, Ui.Get<disper>(m, "disper2"));
		Https("www.dispatch-maps.example", "www.fleetmaps.example");
	}

	public void Dispose()
	{
		System.Threading.Thread.CurrentThread.CurrentCulture = culture;
		foreach (Form x in Application.OpenForms.Cast<Form>().Where(x => x != f).ToList())
		{
			// A dispaloc_gmap with closeok 1 and a dispec_gmap with nralocari 0 are the states in
			// which these windows accept closing, as WebMapShowsCarsAlarmsAndAllocations shows;
			// they are set first so Dispose does not stop on a refusal.
			if (x is dispaloc_gmap) Set(x, "closeok", 1);
			if (x is dispec_gmap) Set(x, "nralocari", 0);
			x.Dispose();
		}
		// Stopped explicitly before the main form and the server go away.
		Ui.Get<System.Timers.Timer>(f, "RefreshTimerD").Stop();
		f.Dispose();
		server.Stop();
	}

	void Raise(string command, string args)
	{
		AxShockwaveFlash fl = Ui.Get<AxShockwaveFlash>(m, "axShockwaveFlash1");
		// Passes the map window's own Flash control as sender, as the movie calling
		// fscommand(command, args) would.
		fl.RaiseOnFSCommand(fl, new _IShockwaveFlashEvents_FSCommandEvent(command, args));
	}

	/// <summary>
	/// The log is stored URL-encoded and decoded here so asserts can match plain text; before the
	/// first action is logged the file is absent and the property gives an empty string.
	/// </summary>
	string Actions { get { string a = Path.Combine(data, "actdisp.txt"); return File.Exists(a) ? WebUtility.UrlDecode(File.ReadAllText(a)) : ""; } }
	string Received { get { return File.ReadAllText(Path.Combine(data, "received.txt")); } }
	/// <summary>
	/// Last picks the most recently opened form of that type when several are open.
	/// </summary>
	T Open<T>() where T : Form { return Application.OpenForms.OfType<T>().Last(); }

	// a row of the console: an alarm ("alarma_") or an intervention car ("masina_"), as the feed gives it
	detdisper Row(bool alarma, string car, string rest)
	{
		detdisper r = new detdisper(d);
		r.Name = (alarma ? "alarma_" : "masina_") + car;
		Ui.Get<Label>(r, "car").Text = car;
		Ui.Get<TextBox>(r, "alocate").Text = "-";
		Ui.Get<TextBox>(r, "last_date").Text = "2024-05-14 10:00:00";
		// rest_date holds the row's '#'-separated feed record, which the console's dialogs and web
		// map read later.
		Set(r, "rest_date", rest);
		string n = alarma ? "nral" : "nrms";
		// The console keeps its rows in a preallocated array plus a count field; the new row goes
		// at index count and the count is then raised by one, as the feed would do.
		int i = Ui.Get<int>(d, n);
		Ui.Get<detdisper[]>(d, alarma ? "alarme" : "masini")[i] = r;
		Set(d, n, i + 1);
		// Adding the row to the alarms or cars panel makes it visible and clickable like a real
		// one.
		Ui.Get<Panel>(d, alarma ? "alarms" : "cars").Controls.Add(r);
		return r;
	}
	/// <summary>
	/// In this record the fourth '#' field is the server host and the fifth holds '~'-separated
	/// details whose first item, C01, the actions dialog shows as the alarm's code.
	/// </summary>
	detdisper CarAlarm() { return Row(true, "B-01-ABC/car", "44.43#26.10#0#" + host + "#C01~Str. Victoriei 10~Ion Popescu~1234~Duba~0722000000~A1~Echipaj 1#2024-05-14 10:00:00#2024-05-14 10:05:00"); }
	/// <summary>
	/// The name joins point name and code with '~' and ends in "/point"; the action log later gives
	/// them apart as nume=Magazin Central and cod=P001.
	/// </summary>
	detdisper PointAlarm() { return Row(true, "Magazin Central~P001/point", "44.43#26.10#0#-#Bucuresti#0700000001#-#2024-05-14 10:00:00#2024-05-14 10:05:00"); }
	detdisper Unit() { return Row(false, "B-02-XYZ", "44.44#26.11#30#C02~Str. Unirii 2~Dan~99~Duba~0722111111~A2~Echipaj 2#2024-05-14 10:01:00#-"); }

	[Fact]
	public void AlarmIsAssignedDisjoinedAndSolved()
	{
		Unit();
		detdisper a = CarAlarm();
		System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ro-RO");   // a decimal comma; the feed's coordinates have a point
		var seen = Ui.Modals(() => Ui.Click(a, "actiuni"), act =>
		{
			// An MR window may come up first; xpButton2 closes it so the Actiuni window can
			// follow.
			if (act is MR) Ui.Click(act, "xpButton2");
			if (!(act is Actiuni)) return false;
			ListView cars = Ui.Get<ListView>(act, "listView1");
			Assert.Equal("B-02-XYZ", cars.Items[0].Text);
			Assert.Equal("0", cars.Items[0].SubItems[2].Text);   // 44.44#26.11 is 0.01" from 44.43#26.10, well under a metre
			Assert.Equal("C01", Ui.Get<TextBox>(act, "cod").Text);
			// No car is checked yet, so this first alocare only produces the "Nu ati bifat nici o
			// masina" message.
			Ui.Click(act, "alocare");
			cars.Items[0].Checked = true;
			Ui.Click(act, "alocare");
			// Writes into alocate what an allocated row holds, so the next rezolvata is refused
			// with "Dezalocati mai intai masina".
			Ui.Get<TextBox>(a, "alocate").Text = "B-02-XYZ/2024-05-14 10:05:00/1.2";
			Ui.Click(act, "rezolvata");
			// xpButton1 disjoins the car: alocate goes back to "-" and tip=5 is logged; only after
			// that does rezolvata succeed.
			Ui.Click(act, "xpButton1");
			Assert.Equal("-", Ui.Get<TextBox>(a, "alocate").Text);
			// This rezolvata solves the alarm: it logs tip=6 and sets the movie's _root.temp2 to
			// "rezolvare".
			Ui.Click(act, "rezolvata");
			return false;
		});
		Assert.Contains(seen, s => s.Contains("Nu ati bifat nici o masina"));
		Assert.Contains(seen, s => s.Contains("Alarma a fost alocata"));
		Assert.Contains(seen, s => s.Contains("Dezalocati mai intai masina"));
		Assert.Contains(seen, s => s.Contains("Alarma a fost dezalocata"));
		string[] log = Actions.Split('\n');
		// Each log line begins with the dispatcher id sent by iddisp (7) and a tab; tip 3, 4, 5
		// and 6 come from opening actions, allocating, disjoining and solving, in the order the
		// steps ran.
		Assert.Contains(log, l => l.StartsWith("7\t") && l.Contains("tip=3&nume=B-01-ABC/car"));
		Assert.Contains(log, l => l.Contains("tip=4&nume=C01~B-01-ABC~car~" + host) && l.Contains("altedetalii=AlocareLaB-02-XYZ"));
		Assert.Contains(log, l => l.Contains("tip=5") && l.Contains("altedetalii=DezalocareDeLaB-02-XYZ"));
		// The solving line carries its fields separated by "<>", among them the alarm's second
		// time and FALSA.
		Assert.Contains(log, l => l.Contains("tip=6&nume=C01~B-01-ABC&motiv=<>") && l.Contains("2024-05-14 10:05:00<>") && l.Contains("<>FALSA<>"));
		Assert.Equal("rezolvare", Ui.Get<AxShockwaveFlash>(m, "axShockwaveFlash1").GetVariable("_root.temp2"));
	}

	[Fact]
	public void AlarmIsSentToAnotherDispatcherAndPointCamerasAreShown()
	{
		CarAlarm();
		// Dispecer Noapte's zone on the Romania map, around the alarm's 44.43#26.10 (level 110: a window of 8 x 600 about -50351,132709)
		File.WriteAllText(Path.Combine("geofencing", "Romania", "Noapte.txt"), "Romania;1,1;2,2;3,3;-50351,132709,110\n");
		// The zone also needs its 1200 x 1200 image next to the .txt; a plain white bitmap is
		// saved as TIFF.
		using (var b = new System.Drawing.Bitmap(1200, 1200)) { System.Drawing.Graphics.FromImage(b).Clear(System.Drawing.Color.White); b.Save(Path.Combine("geofencing", "Romania", "Noapte.tif"), System.Drawing.Imaging.ImageFormat.Tiff); }
		// geodisp.txt maps each dispatcher name, after a tab, to its zone as zone/map.
		File.WriteAllText(Path.Combine("geofencing", "geodisp.txt"), "Dispecer Noapte\tNoapte/Romania\n");
		System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ro-RO");   // a decimal comma; the feed's coordinates have a point
		var seen = Ui.Modals(() => Ui.Click(Ui.Get<detdisper[]>(d, "alarme")[0], "actiuni"), cd =>
		{
			// From Actiuni, xpButton2 opens the CD window, which lists only dispatchers whose zone
			// holds the alarm.
			if (cd is Actiuni) Ui.Click(cd, "xpButton2");
			if (!(cd is CD)) return false;
			ListView l = Ui.Get<ListView>(cd, "lstdisp");
			Assert.Equal(new[] { "Dispecer Noapte" }, l.Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.Equal(new object[] { "Noapte/Romania" }, Ui.Get<ComboBox>(cd, "geofs").Items.Cast<object>());
			l.Items[0].Checked = true;
			// Passing the alarm removes it from this console (nral drops to 0), sends cd.php with
			// idd=8 to the server and logs tip=7.
			Ui.Click(cd, "aloca");
			return false;
		});
		Assert.Contains(seen, s => s.Contains("Alarma a fost pasata dispecerului Dispecer Noapte"));
		Assert.Equal(0, Ui.Get<int>(d, "nral"));
		Assert.Contains("cd.php\ttip=car&car=B-01-ABC&idd=8", Received);
		Assert.Contains("tip=7&nume=C01~B-01-ABC", Actions);
		Assert.Contains("altedetalii=PasataLaDispecer Noapte", Actions);

		detdisper p = PointAlarm();
		seen = Ui.Modals(() => Ui.Click(p, "actiuni"), w =>
		{
			// For the point alarm, xpButton9 opens the cameras window and xpButton2 tries to pass
			// it on, which is refused because only car alarms can be passed.
			if (w is Actiuni) { Ui.Click(w, "xpButton9"); Ui.Click(w, "xpButton2"); }
			if (w is CD) Ui.Click(w, "aloca");
			return false;
		});
		Assert.Contains(seen, s => s.Contains("doar alarme de tip masina"));
		ListView cams = Ui.Get<ListView>(Open<camere>(), "listView1");
		// Row 1 of the cameras list must hold the second camera's address in its second column.
		Assert.Equal("http://cam.example/2", cams.Items[1].SubItems[1].Text);
		Assert.Contains("tip=21&nume=Magazin Central&cod=P001", Actions);
	}

	[Fact]
	public void LogIsShown()
	{
		// With no temp/logdisp.txt, the log button only shows the "Nu aveti log-uri." message and
		// opens no viewer.
		Assert.Contains("Nu aveti log-uri.", Ui.Modals(() => Ui.Click(d, "xpButton6"))[0]);
		File.WriteAllText(Path.Combine("temp", "logdisp.txt"), "10:00 alarma B-01-ABC");
		Ui.Click(d, "xpButton6");
		Assert.Equal("10:00 alarma B-01-ABC", Ui.Get<RichTextBox>(Open<viewlog>(), "richTextBox1").Text);
	}

	[Fact]
	public void PointIsArmedDisarmedAndSearched()
	{
		// Two tab-separated client rows; only the first is listed in cbx_nume_punct, and the two
		// rows differ in their twelfth field, "1" against "0".
		File.WriteAllText("clienti.txt", "Magazin Central\tBucuresti\tStr. Lipscani 1\t1\t2\t100\t600\t-\tMagazin\t159948\t93960\t1\tP001\t0700000001\tIon\t1234\tA1\t\t\t\t\n" +
			"Depozit\tBucuresti\tStr. Mare 2\t1\t2\t100\t600\t-\tDepozit\t159948\t93960\t0\tP002\t-\t-\t-\t-\t\t\t\t\n");
		Ui.Click(d, "xpButton1");
		AlarmarePunct a = Open<AlarmarePunct>();
		ComboBox puncte = Ui.Get<ComboBox>(a, "cbx_nume_punct");
		Assert.Equal(new object[] { "Magazin Central" }, puncte.Items.Cast<object>());
		// Searching with an empty criterion text is refused with a message.
		Assert.Contains("Nu ati ales nimic la criteriul", Ui.Modals(() => Ui.Click(a, "xpButton1"))[0]);
		Ui.Get<TextBox>(a, "txtcrit").Text = "Lipscani";
		// "Lipscani" occurs only in the first row's address, so criterion 2 finds P001 alone.
		Ui.Get<ComboBox>(a, "criteriu").SelectedIndex = 2;
		Ui.Click(a, "xpButton1");
		Assert.Equal("P001", Ui.Get<ListView>(a, "listView1").Items.Cast<ListViewItem>().Single().SubItems[1].Text);
		puncte.Text = "Magazin Central";
		// xpButton2 loads the chosen point: its text turns to "ALT" and the disarm and cameras
		// buttons become enabled.
		Ui.Click(a, "xpButton2");
		Assert.Equal("ALT", Ui.Get<Control>(a, "xpButton2").Text);
		Assert.True(Ui.Get<Control>(a, "xpButton5").Enabled && Ui.Get<Control>(a, "xpButton9").Enabled);
		Assert.Contains("Punctul a fost dezarmat.", Ui.Modals(() => Ui.Click(a, "xpButton5"))[0]);
		// Disarming writes "0" into column 3 of P001's row in the server's puncte.txt, which
		// xpButton7 then reports as its state.
		Assert.Equal("0", server.Row("puncte.txt", "P001")[3]);
		Assert.Contains("Stare punct: 0", Ui.Modals(() => Ui.Click(a, "xpButton7"))[0]);
		Assert.Contains("Punctul a fost armat.", Ui.Modals(() => Ui.Click(a, "xpButton4"))[0]);
		Assert.Contains("Punctul a fost alarmat.", Ui.Modals(() => Ui.Click(a, "xpButton3"))[0]);
		Assert.Contains("alpoints.php\tuser=demo&pass=demo&numep=Magazin Central&cod=P001", Received);
		string[] p = server.Row("puncte.txt", "P001");
		// The fifth column holds disarm windows as "start,end;" pairs; the third pair, whose end
		// is before its start, is expected to be left out of the list.
		p[4] = "8h,12h;14h30m,18h;20h,19h;";
		server.Put("puncte.txt", p);
		string[] windows = null;
		Ui.Modals(() => Ui.Click(a, "xpButton8"), w => { if (w is FerestreDezarmare) windows = Ui.Get<ListView>(w, "intervale").Items.Cast<ListViewItem>().Select(i => i.Text + "-" + i.SubItems[1].Text).ToArray(); return false; });
		Assert.Equal(new[] { "8h-12h", "14h30m-18h" }, windows);
		Ui.Click(a, "xpButton9");
		Assert.Equal(2, Ui.Get<ListView>(Open<camere>(), "listView1").Items.Count);
		// Loading, arming, disarming and the cameras view each log their own tip (12, 11, 9 and
		// 21).
		Assert.Contains("tip=12&nume=Magazin Central&cod=P001", Actions);
		Assert.Contains("tip=11&", Actions);
		Assert.Contains("tip=9&", Actions);
		Assert.Contains("tip=21&", Actions);
	}

	[Fact]
	public void WatchedCarIsAlarmed()
	{
		Ui.Click(d, "xpButton2");
		AlarmareMasina a = Open<AlarmareMasina>();
		ListView cars = Ui.Get<ListView>(a, "lst_overcars");
		// The watched-car list holds exactly one car, read from the server.
		Assert.Equal("B-01-ABC", cars.Items.Cast<ListViewItem>().Single().Text);
		Assert.Contains("Select a car!!", Ui.Modals(() => Ui.Click(a, "Edit_car"))[0]);
		cars.Items[0].Selected = true;
		// Alarming the selected car sends alacar.php to the server and logs tip=8.
		Assert.Contains("Masina a fost alarmata", Ui.Modals(() => Ui.Click(a, "Edit_car"))[0]);
		Assert.Contains("alacar.php\tcar=B-01-ABC", Received);
		Assert.Contains("tip=8&car=B-01-ABC", Actions);
		Assert.Contains("Echipaj 1", Ui.Modals(() => Ui.Click(a, "View_car"))[0]);
	}

	[Fact]
	public void TrackerIsFoundAndAlarmed()
	{
		Ui.Click(d, "xpButton4");
		AlarmareTracker a = Open<AlarmareTracker>();
		ComboBox t = Ui.Get<ComboBox>(a, "cbx_nume_punct");
		Assert.Equal(new object[] { "Tracker 1" }, t.Items.Cast<object>());
		// Criterion 1 with "t00" must match only the tracker whose column 9 holds "Ion Pop".
		Ui.Get<ComboBox>(a, "criteriu").SelectedIndex = 1;
		Ui.Get<TextBox>(a, "txtcrit").Text = "t00";
		Ui.Click(a, "xpButton1");
		Assert.Equal("Ion Pop", Ui.Get<ListView>(a, "listView1").Items.Cast<ListViewItem>().Single().SubItems[9].Text);
		t.Text = "Tracker 1";
		// Choosing the tracker and pressing xpButton2 fills its code and password boxes.
		Ui.Click(a, "xpButton2");
		Assert.Equal("T001", Ui.Get<TextBox>(a, "cod").Text);
		Assert.Equal("1234", Ui.Get<TextBox>(a, "parola").Text);
		// The alarm sends bipmobil.php with the tracker's details and then alpoints.php, and logs
		// tip=10.
		Assert.Contains("Punctul a fost alarmat.", Ui.Modals(() => Ui.Click(a, "xpButton3"))[0]);
		Assert.Contains("bipmobil.php\tcar=Tracker 1&telcom=0700000000&semnif=100&tip=0&ippro=192.168.1.35&client=Ion Pop&datella=y", Received);
		Assert.Contains("alpoints.php\tuser=demo&pass=demo&numep=Tracker 1&cod=T001", Received);
		Assert.Contains("tip=10&nume=Tracker 1&cod=T001", Actions);
	}

	[Fact]
	public void WebMapShowsCarsAlarmsAndAllocations()
	{
		Unit();
		detdisper a = CarAlarm();
		// xpButton5 opens the web map, keeps it in dgmap, sets the flag gmap to 1 and writes
		// temp/dispg.html.
		Ui.Click(d, "xpButton5");
		dispec_gmap g = Ui.Get<dispec_gmap>(d, "dgmap");
		Assert.Equal(1, Ui.Get<int>(d, "gmap"));
		Assert.True(File.Exists(Path.Combine("temp", "dispg.html")));
		// Builds rest_date from the console rows, cars first as C and then alarms as A, joined by
		// ';'. Each entry is name, latitude, longitude, third '#' field and first time. For
		// example, the car record "44.44#26.11#30#…" gives "C,B-02-XYZ,44.44,26.11,30,…".
		Ui.Call(d, "apeldispecer");
		string all = "C,B-02-XYZ,44.44,26.11,30,2024-05-14 10:01:00;A,B-01-ABC/car,44.43,26.10,0,2024-05-14 10:00:00";
		Assert.Equal(all, Ui.Get<string>(g, "rest_date"));
		// The page's "gata" is answered with search_local on those rows; two identical calls are
		// expected in the window's script list at this point.
		External(g).PopulateWindow("gata");
		Assert.Equal(new[] { "argsula='" + all + "';search_local()", "argsula='" + all + "';search_local()" }, Scripts(g));

		// Opening actions on an alarm while the web map is up opens an allocation window and
		// counts it in nralocari; its page is temp/dispaloc0.html.
		Ui.Modals(() => Ui.Click(a, "actiuni"));
		Assert.Equal(1, Ui.Get<int>(g, "nralocari"));
		dispaloc_gmap w = Ui.Get<dispaloc_gmap[]>(g, "alocari")[0];
		Assert.True(File.Exists(Path.Combine("temp", "dispaloc0.html")));
		object ext;
		((MsHtmHstInterop.IDocHostUIHandler)w).GetExternal(out ext);
		((IPopulateWindow5)ext).PopulateWindow("gata");
		((IPopulateWindow5)ext).PopulateWindow("gata");
		// The first "gata" is answered with a refresh and the second with putpoz. In the name '/'
		// becomes "_;" and a leading ';' is added, so "B-01-ABC/car" becomes ";B-01-ABC_;car".
		Assert.Equal(new[] { "argsula='refresh';search_local()", "argsula=';B-01-ABC_;car,44.43,26.10,0,2024-05-14 10:00:00';putpoz()" }, Scripts(w));
		// The web map refuses to close while any allocation window is counted.
		Assert.Contains("Disjoin all alarms before", Ui.Modals(() => g.Close())[0]);

		// Solving the alarm lowers nralocari to 0 and marks its allocation window closable.
		Ui.Modals(() => Ui.Click(a, "actiuni"), x => { if (x is Actiuni) Ui.Click(x, "rezolvata"); if (x is MR) Ui.Click(x, "xpButton2"); return false; });
		Assert.Equal(0, Ui.Get<int>(g, "nralocari"));
		Assert.Equal(1, Ui.Get<int>(w, "closeok"));   // let close; Mono closes no window while a dialog is up, so it closes now
		w.Close();
		Assert.DoesNotContain(w, Application.OpenForms.Cast<Form>());
		// Closing the allocation window deletes its page.
		Assert.False(File.Exists(Path.Combine("temp", "dispaloc0.html")));
		g.Close();
		// Closing the web map resets gmap to 0 and deletes dispg.html.
		Assert.Equal(0, Ui.Get<int>(d, "gmap"));
		Assert.False(File.Exists(Path.Combine("temp", "dispg.html")));
	}

	[Fact]
	public void CarSettingsAreSavedAndDetailsShown()
	{
		detdisper u = Unit();
		// On a car row (masina_), actiuni opens the settings window setev instead of the actions
		// window.
		Ui.Click(u, "actiuni");
		setev s = Open<setev>();
		Assert.Equal("B-02-XYZ", Ui.Get<TextBox>(s, "mobil").Text);
		Ui.Get<TextBox>(s, "email").Text = "dispecer@demo.example";
		Ui.Get<NumericUpDown>(s, "vmax").Value = 90;
		Ui.Get<NumericUpDown>(s, "mpmo").Value = 5;
		Ui.Click(s, "xpButton1");
		// Settings are saved per car in disper/setev/<car>.txt as email, speed limit and mpmo,
		// separated by tabs; reopening setev reads them back.
		Assert.Equal("dispecer@demo.example\t90\t5", File.ReadAllText(Path.Combine("disper", "setev", "B-02-XYZ.txt")).Trim());
		Ui.Click(u, "actiuni");
		Assert.Equal(90, Ui.Get<NumericUpDown>(Open<setev>(), "vmax").Value);

		// Clicking a row's cod shows its details; a car row is labelled "Car code", while a point
		// row shows the code taken from after the '~' in its name.
		string shown = Ui.Modals(() => Ui.Click(u, "cod"))[0];
		foreach (string x in new[] { "C02", "Echipaj 2", "2024-05-14 10:01:00", "Car code" }) Assert.Contains(x, shown);
		shown = Ui.Modals(() => Ui.Click(PointAlarm(), "cod"))[0];
		foreach (string x in new[] { "P001", "Magazin Central", "Point code", "0700000001", "2024-05-14 10:00:00" }) Assert.Contains(x, shown);
	}

	static void Set(object o, string name, object v)
	{
		// Walks up the base types because GetField with NonPublic does not return private fields
		// declared in a base class.
		for (Type t = o.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo x = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (x != null) { x.SetValue(o, v); return; }
		}
		// Reached only when no type in the chain declares the field; the exception names the
		// object's runtime type.
		throw new MissingFieldException(o.GetType().Name, name);
	}

	// The scripts a web map window ran, and the object its page reaches as window.external.
	static string[] Scripts(Form w) { return ((mshtml.HTMLWindow2Class)((mshtml.IHTMLDocument2)Ui.Get<AxSHDocVw.AxWebBrowser>(w, "axWebBrowser1").Document).parentWindow).scripturi.ToArray(); }
	static IPopulateWindow6 External(MsHtmHstInterop.IDocHostUIHandler h) { object o; h.GetExternal(out o); return (IPopulateWindow6)o; }

	// The https pages of these hosts are asked for over http, so that they too reach the stand-in through the proxy.
	static void Https(params string[] hosts)
	{
		// The prefix ends in "/" so that only requests to that host are rerouted through Http.
		foreach (string h in hosts) WebRequest.RegisterPrefix("https://" + h + "/", new Http());
	}
	class Http : IWebRequestCreate
	{
		/// <summary>
		/// Keeps host, path and query but not the port, since Uri.Host carries no port; the new
		/// request goes to http's default port.
		/// </summary>
		public WebRequest Create(Uri u) { return WebRequest.Create("http://" + u.Host + u.PathAndQuery); }
	}
}
