using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using SELNODEX;
using Xunit;

// D1-D6: the dispatch console (disper) of the main window, with its alarms, actions, alarm windows and web maps.
// Nothing in the program opens disper or fills it (its feed is missing), so each test opens it with the main window
// as parent, as its fields (cineeparinte, parinte1, Form1.disper1) set out, and adds the rows a feed would add.
public class DispatchTests : IDisposable
{
	GpsServer.Server server;
	string data, host;
	Form1 f;
	disper d;

	public DispatchTests()
	{
		List<string> dl;
		f = Ui.Main(out server, out data, out dl);
		host = Ui.Get<string>(f, "server");
		Dlg.Set(f, "upslog", "demo\tdemo\t" + host);
		Dlg.Set(f, "iddisp", "7");
		d = new disper(f, null);
		Dlg.Set(d, "cineeparinte", 1);
		Dlg.Set(f, "disper1", d);
		Dlg.Set(f, "disp", 1);
		d.Show();
		Dlg.Https("www.dispatch-maps.example", "www.fleetmaps.example");
	}

	public void Dispose() { Dlg.CloseAll(f); server.Stop(); }

	string Actions { get { string a = Path.Combine(data, "actdisp.txt"); return File.Exists(a) ? WebUtility.UrlDecode(File.ReadAllText(a)) : ""; } }
	string Received { get { return File.ReadAllText(Path.Combine(data, "received.txt")); } }
	T Open<T>() where T : Form { return Application.OpenForms.OfType<T>().Last(); }

	// a row of the console: an alarm ("alarma_") or an intervention car ("masina_"), as the feed gives it
	detdisper Row(bool alarma, string car, string rest)
	{
		detdisper r = new detdisper(d);
		r.Name = (alarma ? "alarma_" : "masina_") + car;
		Ui.Get<Label>(r, "car").Text = car;
		Ui.Get<TextBox>(r, "alocate").Text = "-";
		Ui.Get<TextBox>(r, "last_date").Text = "2024-05-14 10:00:00";
		Dlg.Set(r, "rest_date", rest);
		string n = alarma ? "nral" : "nrms";
		int i = Ui.Get<int>(d, n);
		Ui.Get<detdisper[]>(d, alarma ? "alarme" : "masini")[i] = r;
		Dlg.Set(d, n, i + 1);
		Ui.Get<Panel>(d, alarma ? "alarms" : "cars").Controls.Add(r);
		return r;
	}
	detdisper CarAlarm() { return Row(true, "B-01-ABC/car", "44.43#26.10#0#" + host + "#C01~Str. Victoriei 10~Ion Popescu~1234~Duba~0722000000~A1~Echipaj 1#2024-05-14 10:00:00#2024-05-14 10:05:00"); }
	detdisper PointAlarm() { return Row(true, "Magazin Central~P001/point", "44.43#26.10#0#-#Bucuresti#0700000001#-#2024-05-14 10:00:00#2024-05-14 10:05:00"); }
	detdisper Unit() { return Row(false, "B-02-XYZ", "44.44#26.11#30#C02~Str. Unirii 2~Dan~99~Duba~0722111111~A2~Echipaj 2#2024-05-14 10:01:00#-"); }

	[Fact]
	public void D1_AlarmIsAssignedDisjoinedAndSolved()
	{
		Unit();
		detdisper a = CarAlarm();
		var seen = Dlg.Run(() => Ui.Click(a, "actiuni"), act =>
		{
			ListView cars = Ui.Get<ListView>(act, "listView1");
			Assert.Equal("B-02-XYZ", cars.Items[0].Text);
			Assert.Equal("C01", Ui.Get<TextBox>(act, "cod").Text);
			Ui.Click(act, "alocare");
			cars.Items[0].Checked = true;
			Ui.Click(act, "alocare");
			Ui.Get<TextBox>(a, "alocate").Text = "B-02-XYZ/2024-05-14 10:05:00/1.2";
			Ui.Click(act, "rezolvata");
			Ui.Click(act, "xpButton1");
			Assert.Equal("-", Ui.Get<TextBox>(a, "alocate").Text);
			Ui.Click(act, "rezolvata");
		}, mr => Ui.Click(mr, "xpButton2"));
		Assert.Contains(seen, s => s.Contains("Nu ati bifat nici o masina"));
		Assert.Contains(seen, s => s.Contains("Alarma a fost alocata"));
		Assert.Contains(seen, s => s.Contains("Dezalocati mai intai masina"));
		Assert.Contains(seen, s => s.Contains("Alarma a fost dezalocata"));
		string[] log = Actions.Split('\n');
		Assert.Contains(log, l => l.StartsWith("7\t") && l.Contains("tip=3&nume=B-01-ABC/car"));
		Assert.Contains(log, l => l.Contains("tip=4&nume=C01~B-01-ABC~car~" + host) && l.Contains("altedetalii=AlocareLaB-02-XYZ"));
		Assert.Contains(log, l => l.Contains("tip=5") && l.Contains("altedetalii=DezalocareDeLaB-02-XYZ"));
		Assert.Contains(log, l => l.Contains("tip=6&nume=C01~B-01-ABC&motiv=<>") && l.Contains("2024-05-14 10:05:00<>") && l.Contains("<>FALSA<>"));
	}

	[Fact]
	public void D1_AlarmIsSentToAnotherDispatcherAndPointCamerasAreShown()
	{
		CarAlarm();
		var seen = Dlg.Run(() => Ui.Click(Ui.Get<detdisper[]>(d, "alarme")[0], "actiuni"), act => Ui.Click(act, "xpButton2"), cd =>
		{
			ListView l = Ui.Get<ListView>(cd, "lstdisp");
			Assert.Equal(new[] { "Dispecer Noapte" }, l.Items.Cast<ListViewItem>().Select(i => i.Text));
			l.Items[0].Checked = true;
			Ui.Click(cd, "aloca");
		});
		Assert.Contains(seen, s => s.Contains("Alarma a fost pasata dispecerului Dispecer Noapte"));
		Assert.Equal(0, Ui.Get<int>(d, "nral"));
		Assert.Contains("cd.php\ttip=car&car=B-01-ABC&idd=8", Received);
		Assert.Contains("tip=7&nume=C01~B-01-ABC", Actions);
		Assert.Contains("altedetalii=PasataLaDispecer Noapte", Actions);

		detdisper p = PointAlarm();
		seen = Dlg.Run(() => Ui.Click(p, "actiuni"), act => { Ui.Click(act, "xpButton9"); Ui.Click(act, "xpButton2"); }, cd => Ui.Click(cd, "aloca"));
		Assert.Contains(seen, s => s.Contains("doar alarme de tip masina"));
		ListView cams = Ui.Get<ListView>(Open<camere>(), "listView1");
		Assert.Equal("http://cam.example/2", cams.Items[1].SubItems[1].Text);
		Assert.Contains("tip=21&nume=Magazin Central&cod=P001", Actions);
	}

	[Fact]
	public void D1_LogIsShown()
	{
		Assert.Contains("Nu aveti log-uri.", Dlg.Run(() => Ui.Click(d, "xpButton6"))[0]);
		File.WriteAllText(Path.Combine("temp", "logdisp.txt"), "10:00 alarma B-01-ABC");
		Ui.Click(d, "xpButton6");
		Assert.Equal("10:00 alarma B-01-ABC", Ui.Get<RichTextBox>(Open<viewlog>(), "richTextBox1").Text);
	}

	[Fact]
	public void D2_PointIsArmedDisarmedAndSearched()
	{
		File.WriteAllText("clienti.txt", "Magazin Central\tBucuresti\tStr. Lipscani 1\t1\t2\t100\t600\t-\tMagazin\t159948\t93960\t1\tP001\t0700000001\tIon\t1234\tA1\t\t\t\t\n" +
			"Depozit\tBucuresti\tStr. Mare 2\t1\t2\t100\t600\t-\tDepozit\t159948\t93960\t0\tP002\t-\t-\t-\t-\t\t\t\t\n");
		Ui.Click(d, "xpButton1");
		AlarmarePunct a = Open<AlarmarePunct>();
		ComboBox puncte = Ui.Get<ComboBox>(a, "cbx_nume_punct");
		Assert.Equal(new object[] { "Magazin Central" }, puncte.Items.Cast<object>());
		Assert.Contains("Nu ati ales nimic la criteriul", Dlg.Run(() => Ui.Click(a, "xpButton1"))[0]);
		Ui.Get<TextBox>(a, "txtcrit").Text = "Lipscani";
		Ui.Get<ComboBox>(a, "criteriu").SelectedIndex = 2;
		Ui.Click(a, "xpButton1");
		Assert.Equal("P001", Ui.Get<ListView>(a, "listView1").Items.Cast<ListViewItem>().Single().SubItems[1].Text);
		puncte.Text = "Magazin Central";
		Ui.Click(a, "xpButton2");
		Assert.Equal("ALT", Ui.Get<Control>(a, "xpButton2").Text);
		Assert.True(Ui.Get<Control>(a, "xpButton5").Enabled && Ui.Get<Control>(a, "xpButton9").Enabled);
		Assert.Contains("Punctul a fost dezarmat.", Dlg.Run(() => Ui.Click(a, "xpButton5"))[0]);
		Assert.Equal("0", server.Row("puncte.txt", "P001")[3]);
		Assert.Contains("Stare punct: 0", Dlg.Run(() => Ui.Click(a, "xpButton7"))[0]);
		Assert.Contains("Punctul a fost armat.", Dlg.Run(() => Ui.Click(a, "xpButton4"))[0]);
		Assert.Contains("Punctul a fost alarmat.", Dlg.Run(() => Ui.Click(a, "xpButton3"))[0]);
		string[] p = server.Row("puncte.txt", "P001");
		p[4] = "8h,12h;14h30m,18h;20h,19h;";
		server.Put("puncte.txt", p);
		string[] windows = null;
		Dlg.Run(() => Ui.Click(a, "xpButton8"), w => windows = Ui.Get<ListView>(w, "intervale").Items.Cast<ListViewItem>().Select(i => i.Text + "-" + i.SubItems[1].Text).ToArray());
		Assert.Equal(new[] { "8h-12h", "14h30m-18h" }, windows);
		Ui.Click(a, "xpButton9");
		Assert.Equal(2, Ui.Get<ListView>(Open<camere>(), "listView1").Items.Count);
		Assert.Contains("tip=12&nume=Magazin Central&cod=P001", Actions);
		Assert.Contains("tip=11&", Actions);
		Assert.Contains("tip=9&", Actions);
		Assert.Contains("tip=21&", Actions);
	}

	[Fact]
	public void D3_WatchedCarIsAlarmed()
	{
		Ui.Click(d, "xpButton2");
		AlarmareMasina a = Open<AlarmareMasina>();
		ListView cars = Ui.Get<ListView>(a, "lst_overcars");
		Assert.Equal("B-01-ABC", cars.Items.Cast<ListViewItem>().Single().Text);
		Assert.Contains("Select a car!!", Dlg.Run(() => Ui.Click(a, "Edit_car"))[0]);
		cars.Items[0].Selected = true;
		Assert.Contains("Masina a fost alarmata", Dlg.Run(() => Ui.Click(a, "Edit_car"))[0]);
		Assert.Contains("alacar.php\tcar=B-01-ABC", Received);
		Assert.Contains("tip=8&car=B-01-ABC", Actions);
		Assert.Contains("Echipaj 1", Dlg.Run(() => Ui.Click(a, "View_car"))[0]);
	}

	[Fact]
	public void D4_TrackerIsFoundAndAlarmed()
	{
		Ui.Click(d, "xpButton4");
		AlarmareTracker a = Open<AlarmareTracker>();
		ComboBox t = Ui.Get<ComboBox>(a, "cbx_nume_punct");
		Assert.Equal(new object[] { "Tracker 1" }, t.Items.Cast<object>());
		Ui.Get<ComboBox>(a, "criteriu").SelectedIndex = 1;
		Ui.Get<TextBox>(a, "txtcrit").Text = "t00";
		Ui.Click(a, "xpButton1");
		Assert.Equal("Ion Pop", Ui.Get<ListView>(a, "listView1").Items.Cast<ListViewItem>().Single().SubItems[9].Text);
		t.Text = "Tracker 1";
		Ui.Click(a, "xpButton2");
		Assert.Equal("T001", Ui.Get<TextBox>(a, "cod").Text);
		Assert.Equal("1234", Ui.Get<TextBox>(a, "parola").Text);
		Assert.Contains("Punctul a fost alarmat.", Dlg.Run(() => Ui.Click(a, "xpButton3"))[0]);
		Assert.Contains("bipmobil.php\tcar=Tracker 1&telcom=0700000000&semnif=100&tip=0&ippro=192.168.1.35&client=Ion Pop&datella=y", Received);
		Assert.Contains("alpoints.php\tuser=demo&pass=demo&numep=Tracker 1&cod=T001", Received);
		Assert.Contains("tip=10&nume=Tracker 1&cod=T001", Actions);
	}

	[Fact]
	public void D5_WebMapShowsCarsAlarmsAndAllocations()
	{
		Unit();
		detdisper a = CarAlarm();
		Ui.Click(d, "xpButton5");
		dispec_gmap g = Ui.Get<dispec_gmap>(d, "dgmap");
		Assert.Equal(1, Ui.Get<int>(d, "gmap"));
		Assert.True(File.Exists(Path.Combine("temp", "dispg.html")));
		Ui.Call(d, "apeldispecer");
		string all = "C,B-02-XYZ,44.44,26.11,30,2024-05-14 10:01:00;A,B-01-ABC/car,44.43,26.10,0,2024-05-14 10:00:00";
		Assert.Equal(all, Ui.Get<string>(g, "rest_date"));
		Dlg.External(g).PopulateWindow("gata");
		Assert.Equal(new[] { "argsula='" + all + "';search_local()", "argsula='" + all + "';search_local()" }, Dlg.Scripts(g));

		Dlg.Run(() => Ui.Click(a, "actiuni"));
		Assert.Equal(1, Ui.Get<int>(g, "nralocari"));
		dispaloc_gmap w = Ui.Get<dispaloc_gmap[]>(g, "alocari")[0];
		Assert.True(File.Exists(Path.Combine("temp", "dispaloc0.html")));
		object ext;
		((MsHtmHstInterop.IDocHostUIHandler)w).GetExternal(out ext);
		((IPopulateWindow5)ext).PopulateWindow("gata");
		((IPopulateWindow5)ext).PopulateWindow("gata");
		Assert.Equal(new[] { "argsula='refresh';search_local()", "argsula=';B-01-ABC_;car,44.43,26.10,0,2024-05-14 10:00:00';putpoz()" }, Dlg.Scripts(w));
		Assert.Contains("Disjoin all alarms before", Dlg.Run(() => g.Close())[0]);

		Dlg.Run(() => Ui.Click(a, "actiuni"), act => Ui.Click(act, "rezolvata"), mr => Ui.Click(mr, "xpButton2"));
		Assert.Equal(0, Ui.Get<int>(g, "nralocari"));
		Assert.Equal(1, Ui.Get<int>(w, "closeok"));   // let close; Mono closes no window while a dialog is up, so it closes now
		w.Close();
		Assert.DoesNotContain(w, Application.OpenForms.Cast<Form>());
		Assert.False(File.Exists(Path.Combine("temp", "dispaloc0.html")));
		g.Close();
		Assert.Equal(0, Ui.Get<int>(d, "gmap"));
		Assert.False(File.Exists(Path.Combine("temp", "dispg.html")));
	}

	[Fact]
	public void D6_CarSettingsAreSavedAndDetailsShown()
	{
		detdisper u = Unit();
		Ui.Click(u, "actiuni");
		setev s = Open<setev>();
		Assert.Equal("B-02-XYZ", Ui.Get<TextBox>(s, "mobil").Text);
		Ui.Get<TextBox>(s, "email").Text = "dispecer@demo.example";
		Ui.Get<NumericUpDown>(s, "vmax").Value = 90;
		Ui.Get<NumericUpDown>(s, "mpmo").Value = 5;
		Ui.Click(s, "xpButton1");
		Assert.Equal("dispecer@demo.example\t90\t5", File.ReadAllText(Path.Combine("disper", "setev", "B-02-XYZ.txt")).Trim());
		Ui.Click(u, "actiuni");
		Assert.Equal(90, Ui.Get<NumericUpDown>(Open<setev>(), "vmax").Value);

		string shown = Dlg.Run(() => Ui.Click(u, "cod"))[0];
		foreach (string x in new[] { "C02", "Echipaj 2", "2024-05-14 10:01:00", "Car code" }) Assert.Contains(x, shown);
		shown = Dlg.Run(() => Ui.Click(PointAlarm(), "cod"))[0];
		foreach (string x in new[] { "P001", "Magazin Central", "Point code", "0700000001", "2024-05-14 10:00:00" }) Assert.Contains(x, shown);
	}
}

// Helpers of the dispatch and fleet tests.
static class Dlg
{
	public static void Set(object o, string name, object v)
	{
		for (Type t = o.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) { f.SetValue(o, v); return; }
		}
		throw new MissingFieldException(o.GetType().Name, name);
	}

	// Runs act; each modal window opened meanwhile is read as Ui.Modals reads it, the next step acts on
	// each one that is not a message box, and whatever is still open afterwards is closed. A step's failure
	// is thrown once act is done.
	public static List<string> Run(Action act, params Action<Form>[] steps)
	{
		var seen = new List<string>();
		var done = new HashSet<Form>(Application.OpenForms.Cast<Form>());
		MethodInfo texts = typeof(Ui).GetMethod("Texts", BindingFlags.Static | BindingFlags.NonPublic);
		int n = 0;
		Exception err = null;
		EventHandler tick = null;
		// each step gets a timer of its own for the windows it opens (a timer does not tick inside its own tick)
		Action<Action<Form>, Form> watch = (step, f) =>
		{
			var t = new Timer { Interval = 100 };
			t.Tick += tick;
			t.Start();
			try { step(f); }
			catch (Exception e) { if (f == null) throw; err = err ?? e; }
			finally { t.Stop(); t.Dispose(); }
		};
		tick = (s, e) =>
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				if (!done.Contains(f) && f.Modal && !f.IsDisposed)
				{
					done.Add(f);
					seen.Add((string)texts.Invoke(null, new object[] { f }));
					if (!f.GetType().Name.Contains("MessageBox") && n < steps.Length) watch(steps[n++], f);
					if (!f.IsDisposed && f.Visible) f.Close();
				}
		};
		watch(x => act(), null);
		if (err != null) throw new Exception("step: " + err.Message, err);
		Assert.Equal(steps.Length, n);
		return seen;
	}

	// The scripts a web map window ran, and the object its page reaches as window.external.
	public static string[] Scripts(Form f) { return ((mshtml.HTMLWindow2Class)((mshtml.IHTMLDocument2)Ui.Get<AxSHDocVw.AxWebBrowser>(f, "axWebBrowser1").Document).parentWindow).scripturi.ToArray(); }
	public static IPopulateWindow6 External(MsHtmHstInterop.IDocHostUIHandler h) { object o; h.GetExternal(out o); return (IPopulateWindow6)o; }

	// The https pages of these hosts are asked for over http, so that they too reach the stand-in through the proxy.
	public static void Https(params string[] hosts)
	{
		foreach (string h in hosts) WebRequest.RegisterPrefix("https://" + h + "/", new Http());
	}
	class Http : IWebRequestCreate
	{
		public WebRequest Create(Uri u) { return WebRequest.Create("http://" + u.Host + u.PathAndQuery); }
	}

	public static void CloseAll(Form1 main)
	{
		foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
		{
			if (f is dispaloc_gmap) Set(f, "closeok", 1);
			if (f is dispec_gmap) Set(f, "nralocari", 0);
			if (f != main) f.Dispose();
		}
		Ui.Get<System.Timers.Timer>(main, "RefreshTimerD").Stop();
		main.Dispose();
	}
}
