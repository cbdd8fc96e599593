/*
 * Event handlers for the main form that manage drivers, schedule templates, daily schedules and
 * client map points, using list views on the form as working copies of tab-separated text files
 * under the current directory. Drivers are stored in soferi.txt, templates in
 * orare/sabloane/<name>.txt and daily schedules in orare/zile/<year>/<month>/<day>.txt, each line
 * being car, driver, start time and end time. Add and edit dialogs receive this form and get their
 * driver and car choices copied in from the drivers list and cbxMasina before opening. A template
 * can be saved under a name, loaded back into its editor list, or copied into an empty day
 * schedule, which is then saved for the date chosen in orarday. The language chosen from the menu
 * is kept in limbaj and decides the text of the right-click hints shown in helpmic.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Joaqs;
using Joaqs.UI;
using AxShockwaveFlashObjects;
using System.Diagnostics;
using System.Net.Sockets;
using System.Management;
using System.Runtime.InteropServices.ComTypes;
namespace SELNODEX
{
	public partial class FP : System.Windows.Forms.Form
	{
		private void button11_Click(object sender, System.EventArgs e)
		{
			// Clears only the on-screen list; no file is touched.
			lb_zile_p.Items.Clear();
		}
		private void button12_Click(object sender, System.EventArgs e)
		{
			lb_zile_z.Items.Clear();
		}
		private void button13_Click(object sender, System.EventArgs e)
		{
			// facut stays set for as long as this form lives, so load.exe can be started at most
			// once from here; later clicks only show a message.
			if (facut)
			{
				MessageBox.Show("Already done!");
				return;
			}
			
			// The flag is set before Start, so if load.exe is missing and Start throws, a retry
			// from this button is still refused.
			facut = true;

			Process process = new Process();
			// The path comes from the current working directory, not the executable's folder, so
			// it depends on where the program was launched from.
			process.StartInfo.FileName = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "load.exe";
			process.Start();
		}
		private void menuItem23_Click(object sender, System.EventArgs e)
		{
			// Each language item sets the display button caption and limbaj; the hint handlers
			// below compare limbaj against these same literal strings, so changing one spelling
			// requires changing the matching switch cases.
			button1.Text = "AFISARE";
			limbaj = "romana";
		}
		private void menuItem24_Click(object sender, System.EventArgs e)
		{
			button1.Text = "DISPLAY";
			limbaj = "engleza";
		}
		private void menuItem34_Click(object sender, System.EventArgs e)
		{
			button1.Text = "ANZEIGE";
			limbaj = "germana";
		}
		private void button15_Click(object sender, System.EventArgs e)
		{
			 // The dialog gets this form as its argument, and the driver list only changes through
			 // what the dialog does with it.
			 add_driver AF = new add_driver(this);
			AF.ShowDialog();
		}
		private void button16_Click(object sender, System.EventArgs e)
		{
			// Only the first selected row is edited; its three columns are name, first name and
			// RFID, in the same order as the fields of soferi.txt.
			if (drivers.SelectedItems.Count > 0)
			{
				edit_driver ED = new edit_driver(this);
				ED.nume.Text = drivers.SelectedItems[0].SubItems[0].Text;
				ED.prenume.Text = drivers.SelectedItems[0].SubItems[1].Text;
				ED.rfid.Text = drivers.SelectedItems[0].SubItems[2].Text;
				ED.ShowDialog();
			}
			else
			{
				MessageBox.Show("Nu ati selectat nici un sofer pentru editare");
			}
		}
		private void button17_Click(object sender, System.EventArgs e)
		{
			if (drivers.SelectedItems.Count < 1)
			{
				MessageBox.Show("Nu ati selectat nici un sofer pentru a fi sters");
			}
			else
			{
				// After the row is removed, soferi.txt is rewritten from all remaining rows, so
				// the file always mirrors the list view at that moment, including any unsaved
				// edits made to other rows.
				drivers.Items.Remove(drivers.SelectedItems[0]);
				StreamWriter writer;
				// File.CreateText truncates an existing file, so if the list is now empty the file
				// ends up empty rather than deleted.
				using(writer = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "soferi.txt"))
				{
					
					for(int i = 0;i < drivers.Items.Count;i ++)
					{
						// Each driver becomes one line of three tab-separated columns; a tab typed
						// inside a name would shift columns when the file is read back.
						writer.WriteLine(drivers.Items[i].SubItems[0].Text + "\t" + drivers.Items[i].SubItems[1].Text + "\t" + drivers.Items[i].SubItems[2].Text);
                        writer.Flush();
					}
				}
				
			}
		}
		private void drivers_DoubleClick(object sender, System.EventArgs e)
		{
			// Same path as the edit button, so the dialog opens identically from a double-click.
			if (drivers.SelectedItems.Count > 0)
			{
				edit_driver ED = new edit_driver(this);
				ED.nume.Text = drivers.SelectedItems[0].SubItems[0].Text;
				ED.prenume.Text = drivers.SelectedItems[0].SubItems[1].Text;
				ED.rfid.Text = drivers.SelectedItems[0].SubItems[2].Text;
				ED.ShowDialog();
			}
			else
			{
				MessageBox.Show("Nu ati selectat nici un sofer pentru editare");
			}
		}
		private void button18_Click(object sender, System.EventArgs e)
		{
			 add_sablon SF = new add_sablon(this);
			// Driver choices are shown as "name firstname" joined by one space, which is the form
			// the template list stores in its driver column.
			for(int i = 0;i < drivers.Items.Count;i ++)SF.driver.Items.Add(drivers.Items[i].SubItems[0].Text + " " + drivers.Items[i].SubItems[1].Text);
			// The entry "Toate" in cbxMasina is skipped so it never appears as a car choice for an
			// allocation.
			for(int i = 0;i < cbxMasina.Items.Count;i ++)if (cbxMasina.Items[i].ToString() != "Toate")SF.car.Items.Add(cbxMasina.Items[i].ToString());
			SF.ShowDialog();
		}
		private void button19_Click(object sender, System.EventArgs e)
		{
			if (sablons.SelectedItems.Count > 0)
			{
				edit_sablon SE = new edit_sablon(this);
				for(int i = 0;i < drivers.Items.Count;i ++)SE.driver.Items.Add(drivers.Items[i].SubItems[0].Text + " " + drivers.Items[i].SubItems[1].Text);
				// Setting Text after filling Items shows the stored value even if it is no longer
				// in the list, for example a driver that was deleted since.
				SE.driver.Text = sablons.SelectedItems[0].SubItems[1].Text;
				for(int i = 0;i < cbxMasina.Items.Count;i ++)if (cbxMasina.Items[i].ToString() != "Toate")SE.car.Items.Add(cbxMasina.Items[i].ToString());
				SE.car.Text = sablons.SelectedItems[0].SubItems[0].Text;
				// The stored value is only a time of day, so a fixed calendar day is prefixed to
				// make it parse; text that is not a valid time makes DateTime.Parse throw, and
				// parsing follows the current culture.
				SE.from.Value = DateTime.Parse("2004-01-01 " + sablons.SelectedItems[0].SubItems[2].Text);
				SE.to.Value = DateTime.Parse("2004-01-01 " + sablons.SelectedItems[0].SubItems[3].Text);
				SE.ShowDialog();
			}
			else
			{
				MessageBox.Show("Nu ati selectat nici o alocare pentru editare");
			}
		}
		private void button20_Click(object sender, System.EventArgs e)
		{
			if (sablons.SelectedItems.Count < 1)
			{
				MessageBox.Show("Nu ati selectat nici o alocare pentru a fi stearsa");
			}
			else
			{
				
				// Removal only affects the list view; the template file changes only when it is
				// saved again with the save button.
				sablons.Items.Remove(sablons.SelectedItems[0]);
			}
		}
		private void button21_Click(object sender, System.EventArgs e)
		{
			// The name is trimmed first so the file name and the duplicate check below both use
			// the trimmed text.
			sabaloc.Text = sabaloc.Text.Trim();
			if (sabaloc.Text.Length < 1)
			{
				MessageBox.Show("Nu ati ales nici un sablon");
				return ;
			}
			StreamWriter writer;
			// CreateText does not create folders, so orare/sabloane must already exist; an
			// existing template of the same name is overwritten without asking.
			using(writer = System.IO.File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "orare" + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + sabaloc.Text + ".txt"))
			{
				for(int i = 0;i < sablons.Items.Count;i ++)
				{
					// Column order written is car, driver, start, end, which is the order the
					// loaders below read back into four columns.
					writer.WriteLine(sablons.Items[i].SubItems[0].Text + "\t" + sablons.Items[i].SubItems[1].Text + "\t" + sablons.Items[i].SubItems[2].Text + "\t" + sablons.Items[i].SubItems[3].Text);
					writer.Flush();
				}
			}
			// ok stays true only when the name is not yet in sabaloc; a new name is then added to
			// both template combo boxes, while the check looks only at sabaloc.
			bool ok = true;
			for(int i = 0;i < sabaloc.Items.Count;i ++)
			{
				if (sabaloc.Text == sabaloc.Items[i].ToString())
				{
					ok = false;
					break;
				}
			}
			if (ok)
			{
				sabaloc.Items.Add(sabaloc.Text);
				oraloc.Items.Add(sabaloc.Text);
			}
			
			MessageBox.Show("Sablonul a fost salvat");
		}
		private void button22_Click(object sender, System.EventArgs e)
		{
			// The file must exist before deletion, so a template that was named but never saved
			// cannot be deleted here.
			if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "orare" + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + sabaloc.Text + ".txt"))
			{
				System.IO.File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "orare" + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + sabaloc.Text + ".txt");
				// Removes the combo entry by the selected item, while the file path uses the
				// combo's text.
				sabaloc.Items.Remove(sabaloc.SelectedItem);
				sablons.Items.Clear();
			}
			else
			{
				MessageBox.Show("Sablonul selectat nu a fost inca salvat." + "\n" + "Daca vreti sa-l stergeti salvati-l mai intai");
			}
		}
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The condition reads as: the name is non-empty and its template file exists;
			// otherwise the list is left as it was.
			if (!(sabaloc.Text.Length <= 0 || !System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "orare" + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + sabaloc.Text + ".txt")))
			{
				sablons.Items.Clear();
				StreamReader reader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "orare" + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + sabaloc.Text + ".txt");
				string line = null;
				string[] fields;
				while ((line = reader.ReadLine()) != null)
				{
					// Every line must have at least four tab-separated fields, otherwise indexing
					// fields throws; extra fields are ignored.
					fields = line.Split('\t');
					sablons.Items.Add(new ListViewItem(new string[] {fields[0], fields[1], fields[2], fields[3]}));
				}
				reader.Close();
			}
		}
		private void listView3_DoubleClick(object sender, System.EventArgs e)
		{
			if (sablons.SelectedItems.Count > 0)
			{
				edit_sablon SE = new edit_sablon(this);
				// Same preparation as the template edit button, so both open the dialog with
				// identical contents.
				for(int i = 0;i < drivers.Items.Count;i ++)SE.driver.Items.Add(drivers.Items[i].SubItems[0].Text + " " + drivers.Items[i].SubItems[1].Text);
				SE.driver.Text = sablons.SelectedItems[0].SubItems[1].Text;
				for(int i = 0;i < cbxMasina.Items.Count;i ++)if (cbxMasina.Items[i].ToString() != "Toate")SE.car.Items.Add(cbxMasina.Items[i].ToString());
				SE.car.Text = sablons.SelectedItems[0].SubItems[0].Text;
				SE.from.Value = DateTime.Parse("2004-01-01 " + sablons.SelectedItems[0].SubItems[2].Text);
				SE.to.Value = DateTime.Parse("2004-01-01 " + sablons.SelectedItems[0].SubItems[3].Text);
				SE.ShowDialog();
			}
			else
			{
				MessageBox.Show("Nu ati selectat nici o alocare pentru editare");
			}
		}
		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}
		private void menuItem21_Click(object sender, System.EventArgs e)
		{
			// Process.Start with a document path opens it through the shell's file association
			// rather than running it.
			Process.Start(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "help" + Path.DirectorySeparatorChar + "hlpb.chm");
		}
		private void button15_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Compares the name of the MouseButtons value, so only a right press shows the hint; a
			// left press goes on to the Click handler.
			if (e.Button.ToString() == "Right")
			{
				// MousePosition is in screen coordinates, so the parent's location and the
				// abaterex/abaterey offsets are subtracted; for example mouse X 500, parent X 100
				// and abaterex 8 put the hint at X 392.
				helpmic.Location = new Point(Control.MousePosition.X - helpmic.Parent.Location.X - abaterex, Control.MousePosition.Y - helpmic.Parent.Location.Y - abaterey);
				helpmic.Visible = true;
				helpmic.Size = new Size(100, 70);
				helpmic.BringToFront();
				// If limbaj matches none of the cases the text of the previous hint is kept.
				switch (limbaj)
				{
					case "romana":
						helpmic.Text = "Click stanga pentru a introduce un nou sofer";
						break;
					case "engleza":
						helpmic.Text = "Left click if you want a new driver";
						break;
					case "franceza":
						helpmic.Text = "Cliquez au gouche si vous voulez un nouveau chouffeur";
						break;
					case "germana":
						helpmic.Text = "Linke, wenn Sie einen neuen Treiber wollen";
						break;
				}
			}
		}
		private void button15_MouseLeave(object sender, System.EventArgs e)
		{
			// The hint is hidden as soon as the pointer leaves the button, so it lasts only while
			// hovering after a right press.
			helpmic.Visible = false;
		}
		private void button16_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button.ToString() == "Right")
			{
				// Same positioning arithmetic as the add-driver hint.
				helpmic.Location = new Point(Control.MousePosition.X - helpmic.Parent.Location.X - abaterex, Control.MousePosition.Y - helpmic.Parent.Location.Y - abaterey);
				helpmic.Visible = true;
				helpmic.Size = new Size(100, 70);
				switch (limbaj)
				{
					case "romana":
						helpmic.Text = "Click stanga pentru a modifica datele unui sofer";
						break;
					case "engleza":
						helpmic.Text = "Left click if you want to modify a driver";
						break;
					case "franceza":
						helpmic.Text = "Cliquez au gouche si vous voulez modifie un chouffeur";
						break;
					case "germana":
						helpmic.Text = "Linke, wenn Sie einen Treiber ändern möchten";
						break;
				}
			}
		}
		private void button16_MouseLeave(object sender, System.EventArgs e)
		{
			helpmic.Visible = false;
		}
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			// Clears only the template editor list; the saved template file remains.
			sablons.Items.Clear();
		}
		private void button23_Click(object sender, System.EventArgs e)
		{
			 add_orar AF = new add_orar(this);
			// Drivers and cars are offered to the day-schedule dialog in the same form as for
			// templates, so rows from either source have matching columns.
			for(int i = 0;i < drivers.Items.Count;i ++)AF.driver.Items.Add(drivers.Items[i].SubItems[0].Text + " " + drivers.Items[i].SubItems[1].Text);
			for(int i = 0;i < cbxMasina.Items.Count;i ++)if (cbxMasina.Items[i].ToString() != "Toate")AF.car.Items.Add(cbxMasina.Items[i].ToString());
			AF.ShowDialog();
		}
		private void button24_Click(object sender, System.EventArgs e)
		{
			if (orare.SelectedItems.Count > 0)
			{
				edit_orar AF = new edit_orar(this);
				for(int i = 0;i < drivers.Items.Count;i ++)AF.driver.Items.Add(drivers.Items[i].SubItems[0].Text + " " + drivers.Items[i].SubItems[1].Text);
				AF.driver.Text = orare.SelectedItems[0].SubItems[1].Text;
				for(int i = 0;i < cbxMasina.Items.Count;i ++)if (cbxMasina.Items[i].ToString() != "Toate")AF.car.Items.Add(cbxMasina.Items[i].ToString());
				AF.car.Text = orare.SelectedItems[0].SubItems[0].Text;
				// Same fixed-day prefix as for templates, so only the time part of the stored text
				// matters.
				AF.from.Value = DateTime.Parse("2004-01-01 " + orare.SelectedItems[0].SubItems[2].Text);
				AF.to.Value = DateTime.Parse("2004-01-01 " + orare.SelectedItems[0].SubItems[3].Text);
				AF.ShowDialog();
			}
			else
			{
				MessageBox.Show("Nu ati selectat nici o alocare pentru editare");
			}
		}
		private void button27_Click(object sender, System.EventArgs e)
		{
			if (orare.SelectedItems.Count < 1)
			{
				MessageBox.Show("Nu ati selectat nici o alocare pentru a fi stearsa");
			}
			else
			{
				
				// The row is removed only from the view; the day file keeps it until the schedule
				// is saved again.
				orare.Items.Remove(orare.SelectedItems[0]);
			}
		}
		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			orare.Items.Clear();
		}
		private void button30_Click(object sender, System.EventArgs e)
		{
			// Year, month and day are written as plain integers without padding, so month 3 and
			// day 7 give a path ending in zile/<year>/3/7.txt.
			if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "orare" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + orarday.Value.Year + Path.DirectorySeparatorChar + orarday.Value.Month + Path.DirectorySeparatorChar + orarday.Value.Day + ".txt"))
			{
				// The list is cleared only when the file exists, so a missing day keeps whatever
				// is currently shown and only reports it.
				orare.Items.Clear();
				StreamReader reader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "orare" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + orarday.Value.Year + Path.DirectorySeparatorChar + orarday.Value.Month + Path.DirectorySeparatorChar + orarday.Value.Day + ".txt");
				string line = null;
				string[] fields;
				while ((line = reader.ReadLine()) != null)
				{
					fields = line.Split('\t');
					orare.Items.Add(new ListViewItem(new string[] {fields[0], fields[1], fields[2], fields[3]}));
				}
				reader.Close();
			}
			else
			{
				MessageBox.Show("Ziua " + DateToStringMySQL(orarday.Value) + " nu are inca un orar sau acesta a fost sters");
			}
		}
		private void button28_Click(object sender, System.EventArgs e)
		{
			// The year folder and then the month folder are created as needed; CreateText below
			// would fail without them, though orare/zile itself is assumed to exist.
			if (!System.IO.Directory.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "orare" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + orarday.Value.Year))
			{
				System.IO.Directory.CreateDirectory(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "orare" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + orarday.Value.Year);
			}
			if (!System.IO.Directory.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "orare" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + orarday.Value.Year + Path.DirectorySeparatorChar + orarday.Value.Month))
			{
				System.IO.Directory.CreateDirectory(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "orare" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + orarday.Value.Year + Path.DirectorySeparatorChar + orarday.Value.Month);
			}
			StreamWriter writer;
			// Saving overwrites that day's file with the full current list, so an empty list
			// leaves an empty file that still counts as saved when loading.
			using(writer = System.IO.File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "orare" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + orarday.Value.Year + Path.DirectorySeparatorChar + orarday.Value.Month + Path.DirectorySeparatorChar + orarday.Value.Day + ".txt"))
			{
				for(int i = 0;i < orare.Items.Count;i ++)
				{
					writer.WriteLine(orare.Items[i].SubItems[0].Text + "\t" + orare.Items[i].SubItems[1].Text + "\t" + orare.Items[i].SubItems[2].Text + "\t" + orare.Items[i].SubItems[3].Text);
					writer.Flush();
				}
			}
			MessageBox.Show("Orarul pentru ziua selectata a fost salvat");
		}
		private void button29_Click(object sender, System.EventArgs e)
		{
			if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "orare" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + orarday.Value.Year + Path.DirectorySeparatorChar + orarday.Value.Month + Path.DirectorySeparatorChar + orarday.Value.Day + ".txt"))
			{
				// After deletion the view is cleared too, so the screen matches the day having no
				// schedule.
				System.IO.File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "orare" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + orarday.Value.Year + Path.DirectorySeparatorChar + orarday.Value.Month + Path.DirectorySeparatorChar + orarday.Value.Day + ".txt");
				orare.Items.Clear();
			}
			else
			{
				MessageBox.Show("Ziua selectata nu a fost inca salvata." + "\n" + "Daca vreti sa o stergeti salvati-o mai intai");
			}
		}
		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			// A template may only be applied to an empty day list, so existing allocations are
			// never mixed with or replaced by template rows.
			if (orare.Items.Count > 0)
			{
				MessageBox.Show("Un sablon poate fi adaugat doar daca lista de alocari este goala");
				return ;
			}
			if (oraloc.Text.Length < 1)
			{
				MessageBox.Show("Nu ati selectat nici un sablon");
				return ;
			}
			// Reads the file for the name in oraloc using the same four-column format as the
			// template editor.
			if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "orare" + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + oraloc.Text + ".txt"))
			{
				// The list is already known to be empty here, so this clear changes nothing.
				orare.Items.Clear();
				StreamReader reader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "orare" + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + oraloc.Text + ".txt");
				string line = null;
				string[] fields;
				while ((line = reader.ReadLine()) != null)
				{
					fields = line.Split('\t');
					orare.Items.Add(new ListViewItem(new string[] {fields[0], fields[1], fields[2], fields[3]}));
				}
				reader.Close();
			}
			else
			{
				MessageBox.Show("Sablonul " + oraloc.Text + " a fost sters neautorizat. Contactati furnizorul programului");
			}
		}
		private void orare_DoubleClick(object sender, System.EventArgs e)
		{
			if (orare.SelectedItems.Count > 0)
			{
				edit_orar AF = new edit_orar(this);
				for(int i = 0;i < drivers.Items.Count;i ++)AF.driver.Items.Add(drivers.Items[i].SubItems[0].Text + " " + drivers.Items[i].SubItems[1].Text);
				AF.driver.Text = orare.SelectedItems[0].SubItems[1].Text;
				for(int i = 0;i < cbxMasina.Items.Count;i ++)if (cbxMasina.Items[i].ToString() != "Toate")AF.car.Items.Add(cbxMasina.Items[i].ToString());
				AF.car.Text = orare.SelectedItems[0].SubItems[0].Text;
				AF.from.Value = DateTime.Parse("2004-01-01 " + orare.SelectedItems[0].SubItems[2].Text);
				AF.to.Value = DateTime.Parse("2004-01-01 " + orare.SelectedItems[0].SubItems[3].Text);
				AF.ShowDialog();
			}
			else
			{
				MessageBox.Show("Nu ati selectat nici o alocare pentru editare");
			}
		}
		private void xpButton7_Click(object sender, System.EventArgs e)
		{
			// Map names are taken from the second column of clienti.txt, so each of its lines
			// needs at least two tab-separated fields or indexing throws.
			if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt"))
			{
				 add_point AF = new add_point(this);
				string harte = "";
				AF.harta.Items.Clear();
				StreamReader reader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt");
				string line = null;
				string[] fields, maps;
				while ((line = reader.ReadLine()) != null)
				{
					fields = line.Split('\t');
					// A map name is added only if it does not already occur in the tab-joined
					// list. The test compares whole entries, so a name contained inside a longer
					// name already listed is still added.
					if (fields[1].Length > 0 && Array.IndexOf(harte.Split('\t'), fields[1]) < 0)
					{
						harte += (harte.Length > 0? "\t" : "") + fields[1];
					}
				}
				reader.Close();
				// With map lines A, B, A the joined text is "A\tB" and two entries result; with no
				// non-empty map names the split yields one empty string, so a single blank entry
				// is added and selected.
				maps = harte.Split('\t');
				for(int i = 0;i < maps.Length;i ++)AF.harta.Items.Add(maps[i]);
				if (maps.Length > 0)AF.harta.SelectedIndex = 0;
				AF.ShowDialog();
			}
			else
			{
				MessageBox.Show("Fisierul clienti.txt a fost sters neautorizat. Contactati furnizorul programului");
			}
		}
		private void xpButton4_Click(object sender, System.EventArgs e)
		{
			if (listView1.SelectedItems.Count < 1)
			{
				MessageBox.Show("Nu ati selectat nici un punct pentru a fi editat");
			}
			else
			{
				if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt"))
				{
					 edit_point AF = new edit_point(this);
					string harte = "";
					AF.harta.Items.Clear();
					StreamReader reader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt");
					string line = null;
					string[] fields, maps;
					while ((line = reader.ReadLine()) != null)
					{
						fields = line.Split('\t');
						// Same distinct collection of map names as for adding a point.
						if (fields[1].Length > 0 && Array.IndexOf(harte.Split('\t'), fields[1]) < 0)harte += (harte.Length > 0? "\t" : "") + fields[1];
					}
					reader.Close();
					maps = harte.Split('\t');
					for(int i = 0;i < maps.Length;i ++)AF.harta.Items.Add(maps[i]);
					// The point row's columns are point name, map and address; the map text is set
					// even when it is not among the collected names.
					AF.harta.Text = listView1.SelectedItems[0].SubItems[1].Text;
					AF.punct.Text = listView1.SelectedItems[0].SubItems[0].Text;
					AF.adresa.Text = listView1.SelectedItems[0].SubItems[2].Text;
					AF.ShowDialog();
				}
				else
				{
					MessageBox.Show("Fisierul clienti.txt a fost sters neautorizat. Contactati furnizorul programului");
				}
			}
		}
		private void xpButton5_Click(object sender, System.EventArgs e)
		{
			// CheckedItems shrinks as each item is removed, so iterating from the last index down
			// keeps the remaining indices valid; a forward loop would skip items.
			for(int i = listView1.CheckedItems.Count - 1;i >= 0;i --)listView1.CheckedItems[i].Remove();
		}
		private void xpButton6_Click(object sender, System.EventArgs e)
		{
			// Clears all points from the view, checked or not, without touching clienti.txt.
			listView1.Items.Clear();
		}
	}
}
