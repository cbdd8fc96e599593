/*
 * A 452-by-28 row control that shows one entry of a parent disper list: a name label, a code
 * button, a last-date box, an allocation box and an action button. The owner fills the internal
 * fields and boxes, above all rest_date, a '#'-separated record that the click handlers read by
 * position. At construction, setlanguage swaps the designer texts for translations from files
 * under config. The text of Name before its first underscore picks the behaviour: "masina" rows
 * open a setev form from the action button, and "alarma" rows open an Actiuni dialog. The code
 * button opens a ViewDetCar dialog for either kind. Point alarms get their client details from
 * proprietati.txt and clienti.txt.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using System.Net.Mime;

namespace SELNODEX
{
	public class detdisper : UserControl
	{
		// implementare limbaj
		internal string limbaj = "romana";
		/// <summary>
		/// Column number of the current language in config/limbaje.txt. It stays 0 unless
		/// setlanguage(0, ...) finds a non-"romana" language, and 0 means no translation is
		/// applied.
		/// </summary>
		internal int index_limbaj = 0;
		internal disper parinte = null;
		/// <summary>
		/// '#'-separated record read by position. For "masina" rows, [2] fills viteza, [3] is a '~'
		/// list, [4] fills last_inf and [5] fills alocate_at. For "alarma" rows, [0] and [1] are
		/// the point passed to dis_2p and ingeof, [4] is a '~' list or map text, and the later
		/// indices depend on whether the row is a car or a point.
		/// </summary>
		internal String rest_date = "";
		/// <summary>
		/// Three entries that seed the setev form: [0] is the email, [1] is vmax and [2] is mpmo.
		/// An empty entry leaves that form field unchanged.
		/// </summary>
		internal string[] setev = { "", "", "" };
		internal string[] last_tipmiscare = { "", "" };
		internal string[] last_tipmotor = { "", "" };
		internal DateTime last_email_momi = new DateTime(2020, 1, 1, 0, 0, 0);
		internal double last_viteza = 0;
		internal int[] imotor = null;
		internal DateTime moment_creare = DateTime.Now;									// momentul creearii ca obiect
		internal string moment_alocare = "";

		/// <summary>
		/// Shown as-is in the ViewDetCar geofencing field. It is a different value from the local
		/// geofencing string that actiuni_Click builds.
		/// </summary>
		internal string geofencing = "-";
		/// <summary>
		/// Column offsets parsed from proprietati.txt, each used as 10 + offset into a tab-split
		/// clienti.txt row. They are fields, so a value set by one click stays set for later
		/// clicks, even if the file is missing then.
		/// </summary>
		internal int idal = 0, idcod = 0, idtel = 0, idcnt = 0, idpss = 0, idcal = 0;

		internal Label car;
		internal Joaqs.UI.InputTextBox last_date;
		internal Joaqs.UI.InputTextBox alocate;
		internal Button cod;
		internal Label nrc;
		internal Joaqs.UI.XpButton actiuni;
		private Joaqs.UI.InputTextBox object_cod;
		private Label label1;
		private System.ComponentModel.IContainer components = null;
		public detdisper(disper parinte)
		{
			InitializeComponent();

			// setlanguage only changes this control's own texts, so it can run before parinte is
			// assigned.
			setlanguage(0, "", "");
			
			this.parinte = parinte;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.car = new Label();
			this.last_date = new Joaqs.UI.InputTextBox();
			this.alocate = new Joaqs.UI.InputTextBox();
			this.actiuni = new Joaqs.UI.XpButton();
			
			this.cod = new Button();
			this.nrc = new Label();
			this.object_cod = new Joaqs.UI.InputTextBox();
			this.label1 = new Label();
			this.SuspendLayout();
			// 
			// car
			// 
			this.car.BackColor = Color.White;
			this.car.BorderStyle = BorderStyle.FixedSingle;
			this.car.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.car.ForeColor = Color.Black;
			this.car.Location = new Point(0, 0);
			this.car.Name = "car";
			this.car.Size = new Size(78, 28);
			this.car.TabIndex = 4;
			this.car.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// last_date
			// 
			this.last_date.Font = new Font("Verdana", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.last_date.Location = new Point(148, 4);
			this.last_date.Multiline = true;
			this.last_date.Name = "last_date";
			this.last_date.Size = new Size(94, 20);
			this.last_date.TabIndex = 5;
			this.last_date.Text = "";
			// 
			// alocate
			// 
			this.alocate.Font = new Font("Verdana", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.alocate.Location = new Point(242, 4);
			this.alocate.Multiline = true;
			this.alocate.Name = "alocate";
			this.alocate.Size = new Size(174, 20);
			this.alocate.TabIndex = 3;
			this.alocate.Text = "";
			// 
			// actiuni
			// 
			this.actiuni.Location = new Point(415, 3);
			this.actiuni.Name = "actiuni";
			this.actiuni.Size = new Size(36, 22);
			this.actiuni.TabIndex = 6;
			this.actiuni.Text = "A";
			this.actiuni.Click += new EventHandler(this.actiuni_Click);

			
			// 
			// cod
			// 
			this.cod.BackColor = Color.Gainsboro;
			this.cod.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.cod.ForeColor = Color.DeepPink;
			this.cod.Location = new Point(116, 4);
			this.cod.Name = "cod";
			this.cod.Size = new Size(32, 20);
			this.cod.TabIndex = 7;
			this.cod.TabStop = false;
			this.cod.Text = "199";
			this.cod.Click += new EventHandler(this.cod_Click);
			
			// 
			// nrc
			// 
			this.nrc.Location = new Point(446, 16);
			this.nrc.Name = "nrc";
			this.nrc.Size = new Size(1, 1);
			this.nrc.TabIndex = 8;
			this.nrc.Text = "label1";
			this.nrc.Visible = false;
			// 
			// object_cod
			// 
			this.object_cod.BackColor = Color.White;
			this.object_cod.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.object_cod.ForeColor = Color.Black;
			this.object_cod.Location = new Point(78, 4);
			this.object_cod.Multiline = true;
			this.object_cod.Name = "object_cod";
			this.object_cod.Size = new Size(38, 20);
			this.object_cod.TabIndex = 9;
			this.object_cod.Text = "";
			// 
			// label1
			// 
			this.label1.BackColor = Color.Transparent;
			this.label1.BorderStyle = BorderStyle.FixedSingle;
			this.label1.Location = new Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(452, 28);
			this.label1.TabIndex = 10;
			this.label1.Text = "label1";
			
			//
			//detdisper
			//
			this.BackColor = Color.Gainsboro;
			this.Controls.Add(this.car);
			this.Controls.Add(this.cod);
			this.Controls.Add(this.object_cod);
			this.Controls.Add(this.nrc);
			this.Controls.Add(this.actiuni);
			this.Controls.Add(this.last_date);
			this.Controls.Add(this.alocate);
			this.Controls.Add(this.label1);
			this.Name = "detdisper";
			this.Size = new Size(452, 28);
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Depth-first pass that sets Text to newt on ctrl and every descendant whose text equals
		/// oldt exactly. It also renames matching MenuStrip items and ListView column headers. The
		/// match must be exact, including case.
		/// </summary>
		public void ProcessControls(Control ctrl, string oldt, string newt)
		{
			if (ctrl.Text == oldt)
				ctrl.Text = newt;
			foreach (Control ctr1 in ctrl.Controls)
			{
				if (ctr1.Text == oldt)
					ctr1.Text = newt;
				// The type is matched by its full name containing the substring, lowercased. A
				// match is then cast to MenuStrip, and its items are handled recursively by
				// SetToolStripItems.
				if (ctr1.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
				{
					SetToolStripItems(((MenuStrip)ctr1).Items, oldt, newt);
				}
				if (ctr1.GetType().ToString().ToLower().IndexOf("listview") >= 0)
				{
					foreach (System.Windows.Forms.ColumnHeader col in ((ListView)ctr1).Columns)
						if (col.Text == oldt)
							col.Text = newt;
				}

				this.ProcessControls(ctr1, oldt, newt);
			}
		}
		/// <summary>
		/// Renames matching ToolStripMenuItem entries at every depth of a menu. Any exception is
		/// shown in a message box and stops the rest of that collection.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
		{
			try
			{
				foreach (object dropDownItem in dropDownItems)
				{
					// Separators and other non-menu items fail the 'as' cast and are skipped.
					ToolStripMenuItem item = dropDownItem as ToolStripMenuItem;
					if (item != null)
					{
						if (item.Text == oldt)
							item.Text = newt;
						if (item.HasDropDownItems)
						{
							this.SetToolStripItems(item.DropDownItems, oldt, newt);
						}
					}
				}
			}
			catch (Exception exc)
			{
				System.Windows.Forms.MessageBox.Show(exc.Message, "SetToolStripItems", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
			}
		}
		/// <summary>
		/// With tip 0, reads the saved language and applies its translations. With any other tip,
		/// retranslates from oldL to newL. Both paths map a language name to a column index through
		/// config/limbaje.txt, then apply every tab-split row of config/meniu.txt through
		/// ProcessControls.
		/// </summary>
		internal void setlanguage(int tip, string oldL, string newL)
		{
			if (tip == 0)		// 0 = load, 1 = change now
			{
				if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
				{
					StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
					String sr1 = null;
					while ((sr1 = sr.ReadLine()) != null)
					{
						// The line must start with "Limbaj:" and be longer than 8 characters, so a
						// bare "Limbaj:" line is skipped.
						if (sr1.IndexOf("Limbaj:") == 0 && sr1.Length > 8)
						{
							// Everything after the 7-character prefix, trimmed, becomes the
							// language name; for example, "Limbaj: english" gives "english".
							limbaj = sr1.Substring(7).Trim().Trim('\t');
							if (limbaj != "romana")
							{
								if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
								{
									StreamReader sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
									String sr3 = null;
									string[] sr31 = null;
									while ((sr3 = sr2.ReadLine()) != null)
									{
										sr31 = sr3.Split('\t');
										// limbaje.txt rows are "index<TAB>name". The first row
										// whose name matches sets index_limbaj, and a non-numeric
										// index makes Int32.Parse throw.
										if (sr31.Length > 1 && sr31[1] == limbaj)
										{
											index_limbaj = Int32.Parse(sr31[0]);
											break;
										}
									}
									sr2.Close();
								}
								// In meniu.txt, column 3 holds the text the controls currently
								// show. Language index n sits in column n + 3, so index 2 reads
								// column 5.
								if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
								{
									StreamReader sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
									String sr3 = null;
									string[] sr31 = null;
									while ((sr3 = sr2.ReadLine()) != null)
									{
										sr31 = sr3.Split('\t');
										// Rows too short for the language column are skipped,
										// which avoids an index-out-of-range error.
										if (sr31.Length>index_limbaj+3)
											ProcessControls(this, sr31[3], sr31[index_limbaj + 3]);
									}
									sr2.Close();
								}
							}
						}
					}
					sr.Close();
				}
			}
			else	// daca sse schimba limba de la setari
			{
				// Nothing happens when the old and new names are equal. This path does not update
				// limbaj or index_limbaj.
				if (oldL != newL)
				{
					if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
					{
						StreamReader sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
						String sr3 = null;
						string[] sr31 = null;
						int oldl = -1, newl = -1;
						while ((sr3 = sr2.ReadLine()) != null)
						{
							sr31 = sr3.Split('\t');
							// The else-if is enough because oldL differs from newL, so no row can
							// match both names.
							if (sr31.Length > 1 && sr31[1] == oldL)
							{
								oldl = Int32.Parse(sr31[0]);
							}
							else if (sr31.Length > 1 && sr31[1] == newL)
							{
								newl = Int32.Parse(sr31[0]);
							}
						}
						sr2.Close();
						// Both languages must be found. Each meniu.txt row then maps column oldl +
						// 3 to column newl + 3, and the row must be long enough for the larger of
						// the two.
						if (oldl >= 0 && newl>=0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
						{
							StreamReader sr21 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
							String sr32 = null;
							string[] sr311 = null;
							while ((sr32 = sr21.ReadLine()) != null)
							{
								sr311 = sr32.Split('\t');
								if (sr311.Length>Math.Max(oldl,newl)+3)
									ProcessControls(this, sr311[oldl + 3], sr311[newl + 3]);
							}
							sr21.Close();
						}
					}
				}
				
			}
		}
		/// <summary>
		/// Builds "yyyy-MM-dd HH:mm:ss" by hand. Each part below 10 gets a leading zero, so hour 7,
		/// minute 4, second 9 gives "07:04:09". The year is not padded.
		/// </summary>
		internal String DateTimeToStringMySQL(DateTime date)
		{
			return new StringBuilder(date.Year.ToString())
				.Append("-")
				.Append(date.Month < 10 ? "0" : "").Append(date.Month)
				.Append("-")
				.Append(date.Day < 10 ? "0" : "").Append(date.Day)
				.Append(" ")
				.Append(date.Hour < 10 ? "0" : "").Append(date.Hour)
				.Append(":")
				.Append(date.Minute < 10 ? "0" : "").Append(date.Minute)
				.Append(":")
				.Append(date.Second < 10 ? "0" : "").Append(date.Second).ToString();
		}
		/// <summary>
		/// Handles the action button. When the parent's cineeparinte is not 1, it first sets
		/// _root.temp2 and _root.evente on parinte.parinte2's axShockwaveFlash1.
		/// </summary>
		private void actiuni_Click(object sender, EventArgs e)
		{
			if (parinte.cineeparinte == 1)
			{
			}
			else
			{
				parinte.parinte2.axShockwaveFlash1.SetVariable("_root.temp2", "stopsound");
				parinte.parinte2.axShockwaveFlash1.SetVariable("_root.evente", "gata");
			}
			// Name must contain an underscore; otherwise IndexOf returns -1 and Substring(0, -1)
			// throws ArgumentOutOfRangeException.
			if (this.Name.Substring(0, this.Name.IndexOf("_")) == "masina")
			{

				setev setar = new setev(this);
				setar.mobil.Text = car.Text;
				// Parse or assignment errors for vmax and mpmo are swallowed by the empty catch,
				// so a bad value leaves that field as the form created it. The form opens
				// non-modally.
				if (this.setev.Length > 0 && this.setev[0].Length > 0)
					setar.email.Text = this.setev[0];
				if (this.setev.Length > 1 && this.setev[1].Length > 0)
				{
					try
					{
						setar.vmax.Value = decimal.Parse(this.setev[1]);
					}
					catch { }
				}
				if (this.setev.Length > 2 && this.setev[2].Length > 0)
				{
					try
					{
						setar.mpmo.Value = decimal.Parse(this.setev[2]);
					}
					catch { }
				}
				setar.Show();

			}
			if (this.Name.Substring(0, this.Name.IndexOf("_")) == "alarma")
			{
				// Builds a modal dialog for an alarm. It lists the distance to each vehicle, shows
				// the geofence zones, fills the details, reports the action to the server, may
				// register a map allocation, and then shows the dialog.
				Actiuni act = new Actiuni(this);
				act.listView1.Items.Clear();
				act.informatii.Text = car.Text;
				act.detal.Text = rest_date;
				string[] rd;
				rd = rest_date.Split('#');
				// Each of the parent's first nrms entries in masini must have a rest_date whose
				// first two fields parse as invariant-culture numbers, or Parse throws.
				for (int i = 0; i < parinte.nrms; i++)
				{
					string[] rd2;
					rd2 = parinte.masini[i].rest_date.Split('#');
					String dis = "0";
					if (parinte.cineeparinte == 1)
					{
						// The distance is rounded to a whole number and written as text in the
						// third column, after the name and "-".
						double distanta = parinte.parinte1.dis_2p(double.Parse(rd[0], System.Globalization.CultureInfo.InvariantCulture), double.Parse(rd[1], System.Globalization.CultureInfo.InvariantCulture),
																  double.Parse(rd2[0], System.Globalization.CultureInfo.InvariantCulture), double.Parse(rd2[1], System.Globalization.CultureInfo.InvariantCulture));
						dis = Math.Round(distanta, 0).ToString();
					}
					else
					{
						double distanta = parinte.parinte2.dis_2p(double.Parse(rd[0], System.Globalization.CultureInfo.InvariantCulture), double.Parse(rd[1], System.Globalization.CultureInfo.InvariantCulture),
																  double.Parse(rd2[0], System.Globalization.CultureInfo.InvariantCulture), double.Parse(rd2[1], System.Globalization.CultureInfo.InvariantCulture));
						dis = Math.Round(distanta, 0).ToString();
					}
					act.listView1.Items.Add(new ListViewItem(new String[]{
						parinte.masini[i].car.Text, "-",
						dis, parinte.masini[i].last_date.Text,
						parinte.masini[i].alocate.Text}));
				}
				String geofencing = "";
				if (parinte.cineeparinte == 1)
				{
					geofencing = parinte.parinte1.ingeof(double.Parse(rd[0], System.Globalization.CultureInfo.InvariantCulture), double.Parse(rd[1], System.Globalization.CultureInfo.InvariantCulture));
				}
				else
				{
					geofencing = parinte.parinte2.ingeof(double.Parse(rd[0], System.Globalization.CultureInfo.InvariantCulture), double.Parse(rd[1], System.Globalization.CultureInfo.InvariantCulture));
				}
				// ingeof returns tab-separated zone names; an empty result skips the whole zone
				// block.
				if (geofencing.Length > 0)
				{
					string geometrie = "";
					// citesc zonele de geofencing
					StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + "geocar.txt");
					String sr1 = null;
					while ((sr1 = sr.ReadLine()) != null)
					{
						// geocar.txt is opened without an existence check. Its lines are joined
						// with "\n", with no trailing newline, into act.geocar.
						geometrie += (geometrie.Length > 0 ? "\n" : "") + sr1;
					}
					sr.Close();
					act.geocar = geometrie;
					// eof
					String[] lts = geofencing.Split('\t');
					// Each zone name becomes one list entry, and SelectedIndex -1 leaves none
					// selected.
					for (int i = 0; i < lts.Length; i++)
						act.geofs.Items.Add(lts[i]);
					act.geofs.SelectedIndex = -1;
				}
				// car.Text must have the form "name/car" or "name~code/point". Without a '/',
				// nr[1] throws.
				String[] nr = car.Text.Split('/');
				if (nr[1] == "car")
				{
					act.nume.Text = nr[0];
					String[] rd2 = rd[4].Split('~');
					// The '~' list must have exactly 8 parts. Any other count fills every field
					// with "-".
					if (rd2.Length == 8)
					{
						act.cod.Text = rd2[0];
						act.adresa.Text = rd2[1];
						act.contact.Text = rd2[2];
						act.parola.Text = rd2[3];
						act.tippunct.Text = rd2[4];
						act.telefon.Text = rd2[5];
						act.codalarma.Text = rd2[6];
						act.echipaj.Text = rd2[7];
					}
					else
					{
						act.cod.Text = "-";
						act.adresa.Text = "-";
						act.contact.Text = "-";
						act.parola.Text = "-";
						act.tippunct.Text = "-";
						act.telefon.Text = "-";
						act.codalarma.Text = "-";
						act.echipaj.Text = "-";
					}

					act.harta.Text = "-";
				}
				// For a point, rd[5] is the phone and rd[4] the map text, and the code comes from
				// the part after '~' in the name.
				if (nr[1] == "point")
				{
					act.telefon.Text = rd[5];
					act.harta.Text = rd[4];
					String[] nume = nr[0].Split('~');
					act.nume.Text = nume[0];
					act.cod.Text = nume[1];
					// proprietati.txt rows are "<letter><number><TAB>keyword<TAB>...". The first
					// character is dropped and the rest parsed, so "c3" gives offset 3. A row
					// needs more than two columns to count.
					if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "proprietati.txt"))
					{
						StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "proprietati.txt");
						string sr1 = null;
						while ((sr1 = sr.ReadLine()) != null)
						{
							string[] cit = sr1.Split('\t');
							if (cit.Length > 2 && cit[1].ToLower() == "supravegheat")
								try
								{
									// A failed parse for "supravegheat" shows the message and
									// keeps reading. A failed parse for any of the other five
									// keywords shows the message and returns, so the dialog is
									// never shown.
									idal = Int32.Parse(cit[0].Substring(1));
								}
								catch
								{
									MessageBox.Show("S-a umblat neautorizat la program. Verificati fisierul proprietati.txt din radacina programului");
								}
							if (cit.Length > 2 && cit[1].ToLower() == "cod")
								try
								{
									idcod = Int32.Parse(cit[0].Substring(1));
								}
								catch
								{
									MessageBox.Show("S-a umblat neautorizat la program. Verificati fisierul proprietati.txt din radacina programului");
									return;
								}
							if (cit.Length > 2 && cit[1].ToLower() == "telefon")
								try
								{
									idtel = Int32.Parse(cit[0].Substring(1));
								}
								catch
								{
									MessageBox.Show("S-a umblat neautorizat la program. Verificati fisierul proprietati.txt din radacina programului");
									return;
								}
							if (cit.Length > 2 && cit[1].ToLower() == "contact")
								try
								{
									idcnt = Int32.Parse(cit[0].Substring(1));
								}
								catch
								{
									MessageBox.Show("S-a umblat neautorizat la program. Verificati fisierul proprietati.txt din radacina programului");
									return;
								}
							if (cit.Length > 2 && cit[1].ToLower() == "parola")
								try
								{
									idpss = Int32.Parse(cit[0].Substring(1));
								}
								catch
								{
									MessageBox.Show("S-a umblat neautorizat la program. Verificati fisierul proprietati.txt din radacina programului");
									return;
								}
							if (cit.Length > 2 && cit[1].ToLower() == "codalarma")
								try
								{
									idcal = Int32.Parse(cit[0].Substring(1));
								}
								catch
								{
									MessageBox.Show("S-a umblat neautorizat la program. Verificati fisierul proprietati.txt din radacina programului");
									return;
								}
						}
						sr.Close();
					}
					// All six offsets must be positive, or the dialog is not shown. idcod and
					// idtel take part only in this check.
					if (idal <= 0 || idcod <= 0 || idtel <= 0 || idcnt <= 0 || idpss <= 0 || idcal <= 0)
					{
						MessageBox.Show("S-a umblat neautorizat la program. Verificati fisierul proprietati.txt din radacina programului");
						return;
					}
					if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt"))
					{
						StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt");
						string sr1 = null;
						while ((sr1 = sr.ReadLine()) != null)
						{
							string[] sr2 = sr1.Split('\t');
							// The first clienti.txt row whose column 0 equals the point name and
							// whose column 10 + idal is "1" supplies the address (column 2), the
							// type (column 8), and the contact, password and alarm code at 10 +
							// their offsets. For example, idcnt 3 reads column 13.
							if (sr2[0] == nume[0] && sr2[10 + idal] == "1")
							{
								act.adresa.Text = sr2[2];
								act.tippunct.Text = sr2[8];
								act.contact.Text = sr2[10 + idcnt];
								act.parola.Text = sr2[10 + idpss];
								act.codalarma.Text = sr2[10 + idcal];
								break;
							}
						}
						sr.Close();
					}
				}
				if (parinte.cineeparinte == 1)
				{
					// Sends tip=3 with the row name to the selected parent's server. Values are
					// concatenated into the query as-is, and random is the current millisecond,
					// from 0 to 999.
					parinte.parinte1.getPage(
						"http://" + parinte.parinte1.server + "/gps/actiune_dispecerat.php",
						"user=" + parinte.parinte1.user + "&pass=" + parinte.parinte1.pass + "&idd=" + parinte.parinte1.iddisp + "&tip=3&nume=" + car.Text + "&random=" + DateTime.Now.Millisecond + "&altedetalii=");
				}
				else
				{
					parinte.parinte2.getPage(
						"http://" + parinte.parinte2.server + "/gps/actiune_dispecerat.php",
						"user=" + parinte.parinte2.user + "&pass=" + parinte.parinte2.pass + "&idd=" + parinte.parinte2.iddisp + "&tip=3&nume=" + car.Text + "&random=" + DateTime.Now.Millisecond + "&altedetalii=");
				}
				
				// With gmap set, the first nralocari entries of dgmap.cecuce are ';'-split, and
				// column 1 is compared with the name part of car.Text.
				if (parinte.gmap == 1)
				{
					bool fara = true;
					for (int i = 0; i < parinte.dgmap.nralocari; i++)
					{
						String[] nr1 = parinte.dgmap.cecuce[i].Split(';');
						if (nr1[1] == nr[0])
						{
							fara = false;
							break;
						}
					}
					if (fara)
					{
						// Only when no entry matches is an allocation added. The last field is
						// rd[5] for a car and rd[7] otherwise.
						parinte.dgmap.falocare(";" + nr[0], ";" + nr[1] + "," + rd[0] + "," + rd[1] + "," + rd[2] + "," + (nr[1] == "car" ? rd[5] : rd[7]));
					}
				}
				// The modal dialog runs only after the server call and the map update have been
				// made.
				act.ShowDialog();

			}
		}
		
		/// <summary>
		/// Handles the code button. It resets the same two variables as actiuni_Click and then
		/// fills a ViewDetCar dialog from rest_date and the row boxes.
		/// </summary>
		private void cod_Click(object sender, EventArgs e)
		{
			if (parinte.cineeparinte == 1)
			{
			}
			else
			{
				parinte.parinte2.axShockwaveFlash1.SetVariable("_root.temp2", "stopsound");
				parinte.parinte2.axShockwaveFlash1.SetVariable("_root.evente", "gata");
			}
			ViewDetCar VD = new ViewDetCar();
			// In "masina" rows, the '~' list is at rd[3]; in "alarma" car rows, it is at rd[4].
			if (this.Name.Substring(0, this.Name.IndexOf("_")) == "masina")
			{
				String[] rd;
				rd = rest_date.Split('#');
				VD.older.Text = last_date.Text;
				VD.viteza.Text = rd[2];
				VD.geofencing.Text = geofencing;
				// "-" in alocate means no allocation. Any other value must split on '/' into at
				// least three parts: to, from and distance.
				if (alocate.Text != "-")
				{
					VD.alocate_at.Text = rd[5];
					String[] alo;
					alo = alocate.Text.Split('/');
					VD.allocate_to.Text = alo[0];
					VD.allocate_from.Text = alo[1];
					VD.distanta.Text = alo[2];
				}
				else
				{
					VD.alocate_at.Text = "-";
					VD.allocate_from.Text = "-";
					VD.allocate_to.Text = "-";
					VD.distanta.Text = "-";
				}
				// These label texts are fixed English strings and are not touched by setlanguage.
				VD.label_car.Text = "Car";
				VD.label_cod.Text = "Car code";
				VD.label_tip.Text = "Car type";
				VD.last_inf.Text = rd[4];
				VD.car.Text = car.Text;
				String[] rd2 = rd[3].Split('~');

				if (rd2.Length == 8)
				{
					VD.cod.Text = rd2[0];
					VD.adresa.Text = rd2[1];
					VD.contact.Text = rd2[2];
					VD.parola.Text = rd2[3];
					VD.tipmasina.Text = rd2[4];
					VD.telefon.Text = rd2[5];
					VD.codalarma.Text = rd2[6];
					VD.echipaj.Text = rd2[7];
				}
				else
				{
					VD.cod.Text = "-";
					VD.adresa.Text = "-";
					VD.contact.Text = "-";
					VD.parola.Text = "-";
					VD.tipmasina.Text = "-";
					VD.telefon.Text = "-";
					VD.codalarma.Text = "-";
					VD.echipaj.Text = "-";
				}

				VD.harta.Text = "-";
			}
			// "alarma" rows add arrived_at, formatted from moment_creare, and read their fields at
			// positions that depend on whether the row is a car or a point.
			if (this.Name.Substring(0, this.Name.IndexOf("_")) == "alarma")
			{
				String[] rd;
				rd = rest_date.Split('#');
				String[] nr;
				nr=car.Text.Split('/');
				VD.older.Text = last_date.Text;
				VD.viteza.Text = rd[2];
				VD.geofencing.Text = geofencing;
				VD.arrived_at.Text = DateTimeToStringMySQL(moment_creare);
				if (alocate.Text != "-")
				{
					// This comparison ignores case, but the car and point branches below compare
					// exactly, so "CAR" sets alocate_at but fills no details.
					if (nr[1].ToLower() == "car")
					{
						VD.alocate_at.Text = rd[6];
					}
					if (nr[1].ToLower() == "point")
					{
						VD.alocate_at.Text = rd[8];
					}
					String[] alo;
					alo = alocate.Text.Split('/');
					VD.allocate_to.Text = alo[0];
					VD.allocate_from.Text = alo[1];
					VD.distanta.Text = alo[2];
				}
				else
				{
					VD.alocate_at.Text = "-";
					VD.allocate_from.Text = "-";
					VD.allocate_to.Text = "-";
					VD.distanta.Text = "-";
				}

				if (nr[1] == "car")
				{
					VD.label_car.Text = "Car";
					VD.label_cod.Text = "Car code";
					VD.label_tip.Text = "Car type";
					VD.last_inf.Text = rd[5];
					VD.car.Text = nr[0];
					String[] rd2 = rd[4].Split('~');
					if (rd2.Length == 8)
					{
						VD.cod.Text = rd2[0];
						VD.adresa.Text = rd2[1];
						VD.contact.Text = rd2[2];
						VD.parola.Text = rd2[3];
						VD.tipmasina.Text = rd2[4];
						VD.telefon.Text = rd2[5];
						VD.codalarma.Text = rd2[6];
						VD.echipaj.Text = rd2[7];
					}
					else
					{
						VD.cod.Text = "-";
						VD.adresa.Text = "-";
						VD.contact.Text = "-";
						VD.parola.Text = "-";
						VD.tipmasina.Text = "-";
						VD.telefon.Text = "-";
						VD.codalarma.Text = "-";
						VD.echipaj.Text = "-";
					}

					VD.harta.Text = "-";
				}
				// Point rows repeat the proprietati.txt and clienti.txt lookup from actiuni_Click.
				// Its early returns skip the dialog here as well.
				if (nr[1] == "point")
				{
					VD.last_inf.Text = rd[7];
					VD.label_car.Text = "Point";
					VD.label_cod.Text = "Point code";
					VD.label_tip.Text = "Point type";
					VD.telefon.Text = rd[5];
					VD.harta.Text = rd[4];
					String[] nume = nr[0].Split('~');
					VD.car.Text = nume[0];
					VD.cod.Text = nume[1];
					if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "proprietati.txt"))
					{
						StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "proprietati.txt");
						string sr1 = null;
						while ((sr1 = sr.ReadLine()) != null)
						{
							string[] cit = sr1.Split('\t');
							if (cit.Length > 2 && cit[1].ToLower() == "supravegheat")
								try
								{
									idal = Int32.Parse(cit[0].Substring(1));
								}
								catch
								{
									MessageBox.Show("S-a umblat neautorizat la program. Verificati fisierul proprietati.txt din radacina programului");
								}
							if (cit.Length > 2 && cit[1].ToLower() == "cod")
								try
								{
									idcod = Int32.Parse(cit[0].Substring(1));
								}
								catch
								{
									MessageBox.Show("S-a umblat neautorizat la program. Verificati fisierul proprietati.txt din radacina programului");
									return;
								}
							if (cit.Length > 2 && cit[1].ToLower() == "telefon")
								try
								{
									idtel = Int32.Parse(cit[0].Substring(1));
								}
								catch
								{
									MessageBox.Show("S-a umblat neautorizat la program. Verificati fisierul proprietati.txt din radacina programului");
									return;
								}
							if (cit.Length > 2 && cit[1].ToLower() == "contact")
								try
								{
									idcnt = Int32.Parse(cit[0].Substring(1));
								}
								catch
								{
									MessageBox.Show("S-a umblat neautorizat la program. Verificati fisierul proprietati.txt din radacina programului");
									return;
								}
							if (cit.Length > 2 && cit[1].ToLower() == "parola")
								try
								{
									idpss = Int32.Parse(cit[0].Substring(1));
								}
								catch
								{
									MessageBox.Show("S-a umblat neautorizat la program. Verificati fisierul proprietati.txt din radacina programului");
									return;
								}
							if (cit.Length > 2 && cit[1].ToLower() == "codalarma")
								try
								{
									idcal = Int32.Parse(cit[0].Substring(1));
								}
								catch
								{
									MessageBox.Show("S-a umblat neautorizat la program. Verificati fisierul proprietati.txt din radacina programului");
									return;
								}
						}
						sr.Close();
					}
					if (idal <= 0 || idcod <= 0 || idtel <= 0 || idcnt <= 0 || idpss <= 0 || idcal <= 0)
					{
						MessageBox.Show("S-a umblat neautorizat la program. Verificati fisierul proprietati.txt din radacina programului");
						return;
					}
					if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt"))
					{
						StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt");
						string sr1 = null;
						while ((sr1 = sr.ReadLine()) != null)
						{
							string[] sr2 = sr1.Split('\t');
							if (sr2[0] == nume[0] && sr2[10 + idal] == "1")
							{
								VD.adresa.Text = sr2[2];
								VD.tipmasina.Text = sr2[8];
								VD.contact.Text = sr2[10 + idcnt];
								VD.parola.Text = sr2[10 + idpss];
								VD.codalarma.Text = sr2[10 + idcal];
								break;
							}
						}
						sr.Close();
					}
				}
			}
			// Runs for every Name prefix. A row that is neither "masina" nor "alarma" shows the
			// dialog without filling any fields.
			VD.ShowDialog();
		}
	}
}
