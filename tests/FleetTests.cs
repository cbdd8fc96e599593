using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SELNODEX;
using Xunit;

// Groups, subgroups and cars on the server, the report zone and the odometer of a car (EditGroup,
// opened by the main window's button6), against the stand-in server's tables.
public class FleetTests : IDisposable
{
	GpsServer.Server server;
	string data;
	Form1 f;
	/// <summary>
	/// The EditGroup window opened by button6, which every test works in.
	/// </summary>
	EditGroup g;

	public FleetTests()
	{
		List<string> dl;
		f = Ui.Main(out server, out data, out dl);
		File.WriteAllText("server.txt", "Demo\t" + Ui.Get<string>(f, "server") + "\n");
		Ui.Click(f, "button6");
		g = Application.OpenForms.OfType<EditGroup>().Single();
		// Picks the first server entry and logs in with the demo user and password.
		Ui.Get<ComboBox>(g, "server").SelectedIndex = 0;
		Ui.Get<TextBox>(g, "user").Text = "demo";
		Ui.Get<TextBox>(g, "pass").Text = "demo";
		Ui.Click(g, "xpButton1");
	}

	public void Dispose()
	{
		// Windows are disposed before the main one. ToList copies OpenForms first, because
		// disposing a form changes that collection.
		foreach (Form x in Application.OpenForms.Cast<Form>().Where(x => x != f).ToList()) x.Dispose();
		Ui.Get<System.Timers.Timer>(f, "RefreshTimerD").Stop(); f.Dispose(); server.Stop();
	}

	ListView L(string name) { return Ui.Get<ListView>(g, name); }
	string[] Texts(string list) { return L(list).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); }
	void Sel(string list, string text) { foreach (ListViewItem i in L(list).Items) i.Selected = i.Text == text; }
	/// <summary>
	/// Joins a server table's rows with tabs and newlines, so a check can search for a whole row
	/// such as "3\tGrup A+B #2\t1".
	/// </summary>
	string Table(string t) { return string.Join("\n", server.T(t).Select(r => string.Join("\t", r))); }
	/// <summary>
	/// Takes alternating control names and texts; an odd count would index past the end.
	/// </summary>
	static void Fill(Form w, params string[] fieldValues) { for (int i = 0; i < fieldValues.Length; i += 2) Ui.Get<Control>(w, fieldValues[i]).Text = fieldValues[i + 1]; }
	// For Ui.Modals: the window of type T is filled and saved, the message boxes it shows are read and closed.
	static Func<Form, bool> Save<T>(params string[] fieldValues) where T : Form
	{
		// Message boxes are not filled. Only a window of type T gets the field values and its
		// SaveButton clicked.
		return w => { if (w is T) { Fill(w, fieldValues); Ui.Click(w, "SaveButton"); } return false; };
	}

	[Fact]
	public void GroupsAndSubgroupsAreAddedEditedAndRemoved()
	{
		Assert.Equal(new[] { "1", "2" }, Texts("lst_grupuri"));
		// A name containing ';' is refused; the refusal is the second text Modals collects.
		Assert.Contains("nu trebuie sa apara caracterul ;", Ui.Modals(() => Ui.Click(g, "add_grup"), w => { if (w is AddGrupuri) Ui.Get<ComboBox>(w, "ComboFirme").SelectedIndex = 0; return Save<AddGrupuri>("GrupText", "a;b")(w); })[1]);
		Ui.Modals(() => Ui.Click(g, "add_grup"), w => { if (w is AddGrupuri) Ui.Get<ComboBox>(w, "ComboFirme").SelectedIndex = 0; return Save<AddGrupuri>("GrupText", "Grup A+B #2")(w); });
		// The new group gets id 3 after the seeded 1 and 2. Its name is kept as typed, spaces, '+'
		// and '#' included.
		Assert.Contains("3\tGrup A+B #2\t1", Table("groups.txt"));
		Assert.Equal("Grup A+B #2", L("lst_grupuri").Items[2].SubItems[1].Text);
		Sel("lst_grupuri", "3");
		Ui.Modals(() => Ui.Click(g, "edit_grup"), Save<EditGrupuri>("GrupText", "Arad+Bihor #3"));
		Assert.Contains("3\tArad+Bihor #3\t1", Table("groups.txt"));
		Assert.Equal("Arad+Bihor #3", L("lst_grupuri").Items[2].SubItems[1].Text);

		Sel("lst_grupuri", "3");
		Ui.Modals(() => Ui.Click(g, "add_subgrup"), Save<AddSubgrupuri>("SubgrupText", "Noapte", "Descriere", "tura #1 + 2"));
		Assert.Contains("3\tNoapte\ttura #1 + 2", Table("subgroups.txt"));
		// gsg.txt links group 3 to the new subgroup 3.
		Assert.Contains("3\t3", Table("gsg.txt"));
		Sel("lst_subgrupuri", "3");
		Ui.Modals(() => Ui.Click(g, "edit_subgrup"), Save<EditSubgrupuri>("SubgrupText", "Zi", "Descriere", "tura de zi"));
		Assert.Contains("3\tZi\ttura de zi", Table("subgroups.txt"));
		Assert.Equal("Zi", L("lst_subgrupuri").Items[2].SubItems[1].Text);

		// Deletion is refused while anything hangs under the item: group 1 still has subgroups,
		// and subgroup 1 still has cars.
		Sel("lst_grupuri", "1");
		Assert.Contains("cannot delete a group with subgroups", Ui.Modals(() => Ui.Click(g, "remove_grup"))[0]);
		Sel("lst_subgrupuri", "1");
		Assert.Contains("cannot erase one subgroup with cars", Ui.Modals(() => Ui.Click(g, "remove_subgrup"))[0]);
		// Subgroup 3 is removed before group 3. In that order neither click raises a message, and
		// the gsg link goes with them.
		Sel("lst_subgrupuri", "3");
		Assert.Empty(Ui.Modals(() => Ui.Click(g, "remove_subgrup")));
		Sel("lst_grupuri", "3");
		Assert.Empty(Ui.Modals(() => Ui.Click(g, "remove_grup")));
		Assert.DoesNotContain("Zi", Table("subgroups.txt"));
		Assert.DoesNotContain("Arad", Table("groups.txt"));
		Assert.DoesNotContain("3\t3", Table("gsg.txt"));
		Assert.Equal(new[] { "1", "2" }, Texts("lst_grupuri"));
	}

	[Fact]
	public void CarsMoveBetweenSubgroupsAndAreRenamed()
	{
		Sel("lst_masini", "B-01-ABC");
		Sel("lst_subgrupuri", "2");
		Assert.Empty(Ui.Modals(() => Ui.Click(g, "plus_masina")));
		// sgm.txt pairs a subgroup with a car; the car is appended after CJ-03-DEF in the
		// subgroup's list.
		Assert.Contains("2\tB-01-ABC", Table("sgm.txt"));
		Assert.Equal(new[] { "CJ-03-DEF", "B-01-ABC" }, Texts("lstMasiniContinute"));
		Sel("lstMasiniContinute", "CJ-03-DEF");
		// A car's last subgroup can't be taken from it. Removing B-01-ABC from subgroup 2 is
		// accepted without a message.
		Assert.Contains("Masina trebuie sa ramana cel putin intr-un subgrup", Ui.Modals(() => Ui.Click(g, "minus_masina"))[0]);
		Sel("lstMasiniContinute", "B-01-ABC");
		Assert.Empty(Ui.Modals(() => Ui.Click(g, "minus_masina")));
		Assert.DoesNotContain("2\tB-01-ABC", Table("sgm.txt"));
		Assert.Equal(new[] { "CJ-03-DEF" }, Texts("lstMasiniContinute"));

		Sel("lst_masini", "CJ-03-DEF");
		Ui.Modals(() => Ui.Click(g, "xpButton4"), Save<EditMasina>("CarText", "CJ-09-NEW"));
		// The rename keeps the car's old key, cj03def, in cars.txt. Its subgroup link in sgm.txt
		// follows the new name.
		Assert.Contains("CJ-09-NEW\tcj03def", Table("cars.txt"));
		Assert.Contains("2\tCJ-09-NEW", Table("sgm.txt"));
		Assert.Equal(new[] { "B-01-ABC", "B-02-XYZ", "CJ-09-NEW" }, Texts("lst_masini"));
		// xpButton3 writes the car list to masini.txt in the order shown in lst_masini.
		Assert.Contains("Update success!", Ui.Modals(() => Ui.Click(g, "xpButton3"))[0]);
		Assert.Equal(new[] { "B-01-ABC", "B-02-XYZ", "CJ-09-NEW" }, File.ReadAllLines("masini.txt"));
	}

	[Fact]
	public void ReportZoneIsSavedLoadedAndDeleted()
	{
		Sel("lst_masini", "B-02-XYZ");
		var seen = Ui.Modals(() => Ui.Click(g, "xpButton5"), z =>
		{
			if (!(z is zonadef)) return false;
			Assert.Equal("B-02-XYZ", Ui.Get<TextBox>(z, "car").Text);
			Fill(z, "zona", "Centru", "detalii", "livrari", "coordonate", "44.1;26.1", "adresa", "d@demo.example");
			Ui.Click(z, "xpButton1");
			Ui.Get<ComboBox>(z, "eveniment").SelectedIndex = 3;
			Ui.Get<NumericUpDown>(z, "viteza").Value = 50;
			Ui.Get<ComboBox>(z, "actiune").SelectedIndex = 2;
			Fill(z, "coordonate", "44.1,26.1\n44.2,26.2\n44.3,26.1");
			Ui.Click(z, "xpButton1");
			return false;
		});
		Assert.Contains(seen, s => s.Contains("Linia 1 are 1 coordonae in loc de 2!"));
		// The saved zone joins the lines with ';' and closes the polygon by repeating the first
		// point. Event 3 with speed 50 is stored as DepasireViteza(50), and action 2 as SMS.
		Assert.Equal(new[] { "B-02-XYZ", "Centru", "livrari", "44.1,26.1;44.2,26.2;44.3,26.1;44.1,26.1", "DepasireViteza(50)", "SMS", "d@demo.example" }, server.Row("zona.txt", "B-02-XYZ"));

		seen = Ui.Modals(() => Ui.Click(g, "xpButton5"), z =>
		{
			if (!(z is zonadef)) return false;
			Assert.Equal("Centru", Ui.Get<TextBox>(z, "zona").Text);
			Assert.Equal("DepasireViteza", Ui.Get<ComboBox>(z, "eveniment").Text);
			Assert.Equal(50, Ui.Get<NumericUpDown>(z, "viteza").Value);
			// Reopening shows the stored polygon one point per line, closing point included.
			Assert.Equal("44.1,26.1\n44.2,26.2\n44.3,26.1\n44.1,26.1", Ui.Get<RichTextBox>(z, "coordonate").Text);
			Ui.Get<TextBox>(z, "adresa").Text = "e@demo.example";
			Ui.Get<RichTextBox>(z, "detalii").Text = "livrari & service";
			Ui.Click(z, "xpButton1");
			return false;
		});
		Assert.DoesNotContain(seen, s => s.Contains("coordonae"));
		// Saving a loaded zone updates fields 6 (address) and 2 (details) of the same row, and no
		// coordinate error appears.
		Assert.Equal("e@demo.example", server.Row("zona.txt", "B-02-XYZ")[6]);
		Assert.Equal("livrari & service", server.Row("zona.txt", "B-02-XYZ")[2]);

		// xpButton3 of the zone window deletes the car's row, so server.Row finds none.
		Ui.Modals(() => Ui.Click(g, "xpButton5"), z => { if (z is zonadef) Ui.Click(z, "xpButton3"); return false; });
		Assert.Null(server.Row("zona.txt", "B-02-XYZ"));
	}

	[Fact]
	public void OdometerIsReadAndSet()
	{
		Assert.Contains("no selected car", Ui.Modals(() => Ui.Click(g, "xpButton6"))[0]);
		Sel("lst_masini", "B-01-ABC");
		var seen = Ui.Modals(() => Ui.Click(g, "xpButton6"), k =>
		{
			if (!(k is kilometraj)) return false;
			// The window shows the last stored reading, and the new km value starts at it.
			Assert.Equal("2024-05-01 08:00:00", Ui.Get<TextBox>(k, "last_date").Text);
			Assert.Equal("120500", Ui.Get<TextBox>(k, "last_km").Text);
			Assert.Equal(120500, Ui.Get<NumericUpDown>(k, "km").Value);
			Ui.Get<DateTimePicker>(k, "moment").Value = new DateTime(2024, 5, 20, 9, 0, 0);
			Ui.Get<NumericUpDown>(k, "km").Value = 130000.5m;
			Ui.Click(k, "SaveButton");
			return false;
		});
		Assert.Contains(seen, s => s.Contains("Update success!"));
		// The moment is stored as yyyyMMddHHmmss and the km keeps its decimal.
		Assert.Equal(new[] { "B-01-ABC", "20240520090000", "130000.5" }, server.Row("kilometraj.txt", "B-01-ABC"));
	}
}
