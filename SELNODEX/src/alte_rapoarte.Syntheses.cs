/*
 * Fills cascading group, subgroup and vehicle pickers for two report tabs, builds a per-vehicle,
 * per-day summary grid from text files, sends checked grid rows to a web endpoint, and merges
 * per-second values from a day file into a time-ordered list. The pickers share the lookup lists
 * grupuri_subgrupuri (group id to subgroup id), lst_subgrupuri (subgroup id to name),
 * subgrupuri_masini (subgroup id to vehicle) and lst_masini, plus ggdd, whose entries line up with
 * the group combo items. A vehicle's key is its name lowercased with dashes removed; it names the
 * data files and matches the report lines. The group handler must run before the subgroup handler,
 * and the summary must be built before an export.
 */
using System;
using System.Windows.Forms;
using Joaqs.UI;
using System.Web;
using System.IO;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for alte_rapoarte.
	/// </summary>
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fills column 1 of analoglist with values from the selected day's file for the vehicle in
		/// analogcar. Both the file lines and the list rows are expected in ascending time order,
		/// because the search only moves forward.
		/// </summary>
		private void xpButton33_Click(object sender, System.EventArgs e)
		{
			int a = -1;
			int b = 1;
			int x = 0;
			// Blanks every value first, so that times the file lacks show empty rather than a
			// value left from an earlier load.
			for(x = 0; x < analoglist.Items.Count; x++)
			{
				analoglist.Items[x].SubItems[1].Text = "";
			}
			// Month and day come from int.ToString, so they are not zero-padded. For vehicle
			// "AB-12-XY" the file is date/<year>/<month>/<day>/ab12xy.txt under the working
			// directory.
			if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + dela_analogday.Value.Year.ToString() + Path.DirectorySeparatorChar + dela_analogday.Value.Month.ToString() + Path.DirectorySeparatorChar + dela_analogday.Value.Day.ToString() + Path.DirectorySeparatorChar + analogcar.Text.Replace("-", "").ToLower() + ".txt"))
			{
				StreamReader reader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + dela_analogday.Value.Year.ToString() + Path.DirectorySeparatorChar + dela_analogday.Value.Month.ToString() + Path.DirectorySeparatorChar + dela_analogday.Value.Day.ToString() + Path.DirectorySeparatorChar + analogcar.Text.Replace("-", "").ToLower() + ".txt");
				string line;
				
				string[] analog_values = null;
				while ((line = reader.ReadLine()) != null)
				{
					analog_values = line.Split('\t');
					// Each line's search starts just after the last matched row. With rows at
					// 08:00:00, 08:00:10 and 08:00:20 and a line for 08:00:10, the scan passes row
					// 0, matches row 1 and sets a = 1, so the next line starts at row 2. The scan
					// also stops once a row's time passes the line's time, so a line with no
					// matching row leaves a unchanged.
					x = a + 1;
					b = 1;
					while (x < analoglist.Items.Count && b == 1 && parinte.StringMySQLToDateTime(analoglist.Items[x].SubItems[0].Text) <= parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(dela_analogday.Value) + " " + analog_values[1]))
					{
						// Characters from index 11 onward are the time part of a "yyyy-MM-dd
						// HH:mm:ss" row, which is compared with field 1 of the line; field 4 is
						// the value copied in.
						if (analoglist.Items[x].SubItems[0].Text.Substring(11) == analog_values[1])
						{
							analoglist.Items[x].SubItems[1].Text = analog_values[4];
							b = 0;
							a = x;
						}
						x++;
					}
				}
				reader.Close();
			}
		}

		/// <summary>
		/// Rebuilds the subgroup combo for the chosen group. "Toate" is the catch-all entry, and it
		/// is added after any subgroup names.
		/// </summary>
		private void grup_sinteze_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (grup_sinteze.Text.Length > 0)
			{
				if (grup_sinteze.Text == "Toate")
				{
					subgrup_sinteze.Items.Clear();
					subgrup_sinteze.Items.Add("Toate");
					subgrup_sinteze.Text = "Toate";
				}
				else
				{
					subgrup_sinteze.Items.Clear();
					for (int i = 0; i < grupuri_subgrupuri.Items.Count; i++)
					{
						// ggdd is indexed by the combo's SelectedIndex, and the text before the
						// first ';' is the group id matched against column 0 of
						// grupuri_subgrupuri. Each subgroup id found there is then resolved to its
						// name through lst_subgrupuri.
						if (grupuri_subgrupuri.Items[i].SubItems[0].Text == ggdd[this.grup_sinteze.SelectedIndex].Split(';')[0])
						{
							for (int j = 0; j < lst_subgrupuri.Items.Count; j++)
							{
								if (grupuri_subgrupuri.Items[i].SubItems[1].Text == lst_subgrupuri.Items[j].SubItems[0].Text)
								{
									subgrup_sinteze.Items.Add(lst_subgrupuri.Items[j].SubItems[1].Text);
								}
							}
						}
					}
					subgrup_sinteze.Items.Add("Toate");
					subgrup_sinteze.Text = "Toate";
				}
			}
		}

		/// <summary>
		/// Lists vehicles for the current group and subgroup choice. If both are "Toate", every
		/// vehicle is listed. If only the subgroup is "Toate", all vehicles of every subgroup of
		/// the group are listed, each once. Otherwise only vehicles of the subgroup whose name
		/// matches the combo text are listed.
		/// </summary>
		private void subgrup_sinteze_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (subgrup_sinteze.Text.Length > 0)
			{
				if (subgrup_sinteze.Text == "Toate")
				{
					if (grup_sinteze.Text == "Toate")
					{
						masini_sinteze.Items.Clear();
						for (int i = 0; i < lst_masini.Items.Count; i++)
						{
							// Column 0 holds the display name and column 1 the key (lowercased,
							// dashes removed) that the file-based reports use.
							masini_sinteze.Items.Add(new ListViewItem(new string[2] {lst_masini.Items[i].SubItems[0].Text, lst_masini.Items[i].SubItems[0].Text.Replace("-", "").ToLower()}));
						}
					}
					else
					{
						string toate_masinile = "";
						masini_sinteze.Items.Clear();
						for (int i = 0; i < grupuri_subgrupuri.Items.Count; i++)
						{
							if (grupuri_subgrupuri.Items[i].SubItems[0].Text == ggdd[this.grup_sinteze.SelectedIndex].Split(';')[0])
							{
								for (int j = 0; j < subgrupuri_masini.Items.Count; j++)
								{
									if (subgrupuri_masini.Items[j].SubItems[0].Text == grupuri_subgrupuri.Items[i].SubItems[1].Text)
									{
										// Appends the vehicle only if its name is not already
										// one of the names in the tab-joined string.
										toate_masinile += ("\t" + toate_masinile + "\t").IndexOf("\t" + subgrupuri_masini.Items[j].SubItems[1].Text + "\t") < 0 ? (toate_masinile.Length > 0 ? "\t" : "") + subgrupuri_masini.Items[j].SubItems[1].Text : "";
									}
								}
							}
						}
						// The tab-joined names are split back into one row per distinct vehicle.
						string[] lista_masinilor = toate_masinile.Split('\t');
						for (int i = 0; i < lista_masinilor.Length; i++)
						{
							masini_sinteze.Items.Add(new ListViewItem(new string[2] {lista_masinilor[i], lista_masinilor[i].Replace("-", "").ToLower()}));
						}
					}
				}
				else
				{
					masini_sinteze.Items.Clear();
					for (int i = 0; i < grupuri_subgrupuri.Items.Count; i++)
					{
						if (grupuri_subgrupuri.Items[i].SubItems[0].Text == ggdd[this.grup_sinteze.SelectedIndex].Split(';')[0])
						{
							for (int j = 0; j < lst_subgrupuri.Items.Count; j++)
							{
								// The subgroup is found by its displayed name, and it must also
								// belong to the selected group through grupuri_subgrupuri.
								if (lst_subgrupuri.Items[j].SubItems[1].Text == this.subgrup_sinteze.Text)
									if (grupuri_subgrupuri.Items[i].SubItems[1].Text == lst_subgrupuri.Items[j].SubItems[0].Text)
									{
										for (int k = 0; k < subgrupuri_masini.Items.Count; k++)
										{
											if (lst_subgrupuri.Items[j].SubItems[0].Text == subgrupuri_masini.Items[k].SubItems[0].Text)
											{
												masini_sinteze.Items.Add(new ListViewItem(new string[2] {subgrupuri_masini.Items[k].SubItems[1].Text, subgrupuri_masini.Items[k].SubItems[1].Text.Replace("-", "").ToLower()}));
											}
										}
									}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets every vehicle row's check state to match the box.
		/// </summary>
		private void select_sinteze_CheckedChanged(object sender, System.EventArgs e)
		{
			if (select_sinteze.Checked)
			{
				for (int i = 0; i < masini_sinteze.Items.Count; i++)
				{
					masini_sinteze.Items[i].Checked = true;
				}
			}
			else
			{
				for (int i = 0; i < masini_sinteze.Items.Count; i++)
				{
					masini_sinteze.Items[i].Checked = false;
				}
			}
		}

		/// <summary>
		/// Rebuilds the summary grid for the checked vehicles over the From–To days, both
		/// inclusive. Both dates get the same 00:00:01 time, so only the calendar days are
		/// compared.
		/// </summary>
		private void xpButton34_Click(object sender, System.EventArgs e)
		{
			if (masini_sinteze.CheckedItems.Count < 1)
			{
				MessageBox.Show("There is no car checked!");
			}
			else if (parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(dela_sinteze.Value) + " 00:00:01") > parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(panala_sinteze.Value) + " 00:00:01"))
			{
				MessageBox.Show("\"From\" must be before or equal with \"To\"");
			}
			else
			{
				lista_sinteze.Items.Clear();
				DateTime from = parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(dela_sinteze.Value) + " 00:00:01");
				// Creates one placeholder row per vehicle per day, grouped by vehicle. For 2
				// vehicles over 3 days there are 6 rows. Each row holds the name, the date text
				// and seven "-" cells for columns 2 to 8.
				for (int i = 0; i < masini_sinteze.CheckedItems.Count; i++)
				{
					from = parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(dela_sinteze.Value) + " 00:00:01");
					while (from <= parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(panala_sinteze.Value) + " 00:00:01"))
					{
						lista_sinteze.Items.Add(new ListViewItem(new string[9] {masini_sinteze.CheckedItems[i].SubItems[0].Text, parinte.DateToStringMySQL(from) ,"-", "-", "-", "-", "-", "-", "-"}));
						from = from.AddDays(1);
					}
				}
				// Second pass, one day at a time. Each day's raport_global.txt under
				// conflicte/zile/<year>/<month>/<day>/temp fills the placeholder cells.
				from = parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(dela_sinteze.Value) + " 00:00:01");
				while (from <= parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(panala_sinteze.Value) + " 00:00:01"))
				{
					// A day with no file is skipped, so its rows keep "-".
					if (File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "conflicte" + System.IO.Path.DirectorySeparatorChar + "zile" + System.IO.Path.DirectorySeparatorChar + from.Year.ToString() + System.IO.Path.DirectorySeparatorChar + from.Month.ToString() + System.IO.Path.DirectorySeparatorChar + from.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "raport_global.txt"))
					{
					StreamReader reader = File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "conflicte" + System.IO.Path.DirectorySeparatorChar + "zile" + System.IO.Path.DirectorySeparatorChar + from.Year.ToString() + System.IO.Path.DirectorySeparatorChar + from.Month.ToString() + System.IO.Path.DirectorySeparatorChar + from.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "raport_global.txt");
					string line;
				
					string[] locations = null;
					while ((line = reader.ReadLine()) != null)
					{
						locations = line.Split('\t');
						// Lines with 3 or fewer tab fields are ignored. Fields are date, vehicle
						// key, metric name and value.
						if (locations.Length > 3)
						{
							for (int i = 0; i < lista_sinteze.Items.Count; i++)
							{
								// A row matches when its name, lowercased without dashes, equals
								// field 1 and its date text equals field 0. This means the file's
								// dates must be written in the same form as DateToStringMySQL.
								if (lista_sinteze.Items[i].SubItems[0].Text.Replace("-", "").ToLower() == locations[1] && lista_sinteze.Items[i].SubItems[1].Text == locations[0])
								{
									// Each metric name, compared in lowercase, goes to one fixed
									// column from 2 to 8. The two speed metrics take field 4, and
									// the rest take field 3. An unknown name changes nothing.
									switch(locations[2].ToLower())
									{
										case "deplasare totala":
											lista_sinteze.Items[i].SubItems[2].Text = locations[3];
											break;
										case "stationare totala":
											lista_sinteze.Items[i].SubItems[3].Text = locations[3];
											break;
										case "indisponibil total":
											lista_sinteze.Items[i].SubItems[4].Text = locations[3];
											break;
										case "distanta totala parcursa":
											lista_sinteze.Items[i].SubItems[5].Text = locations[3];
											break;
										case "viteza totala medie":
											lista_sinteze.Items[i].SubItems[6].Text = locations[4];
											break;
										case "viteza totala maxima":
											lista_sinteze.Items[i].SubItems[7].Text = locations[4];
											break;
										case "consum estimat":
											lista_sinteze.Items[i].SubItems[8].Text = locations[3];
											break;
											
									}
									// Only the first matching row is updated, and the scan of the
									// grid ends there.
									break;
								}
							}
						}
					}
					reader.Close();
					}
					
					from = from.AddDays(1);
				}
			}
		}

		/// <summary>
		/// Sends each checked grid row to a per-vehicle server. First da_crm.php on parinte.server
		/// gives the host and id, then m2mkm.php receives the day, kilometres and/or consumption.
		/// </summary>
		private void xpButton35_Click(object sender, System.EventArgs e)
		{
			if (lista_sinteze.Items.Count < 1)
			{
				MessageBox.Show("There is no car to export!");
			}
			else
			{
				string bau = "";
				string[] bau_ = null;
				string status = "";
				int ok = 0;
				string esti = "";
				for(int i = 0; i < lista_sinteze.CheckedItems.Count; i++)
				{
					ok = 1;
					status = "~#";
					bau = parinte.getPage("http://" + parinte.server + "/gps/da_crm.php", "car=" + lista_sinteze.CheckedItems[i].SubItems[0].Text + "&random=" + DateTime.Now.Millisecond.ToString());
					// The reply must look like "(host~id)", a bracketed text with exactly one '~'.
					// Any other reply sets ok to 0, and that row is skipped without a message.
					if (bau.Substring(0, 1) == "(" && bau.Substring(bau.Length - 1, 1) == ")")
					{
						bau_ = bau.Substring(1, bau.Length - 2).Split('~');
						if (bau_.Length != 2)
						{
							ok = 0;
						}
					}
					else
					{
						ok = 0;
					}

					if (ok == 1)
					{
						// Distance (column 5) is sent only when km_sinteze is checked and the cell
						// is not "-", and consumption (column 8) follows the same rule with
						// consum_sinteze. A value that is not sent goes as an empty parameter. If
						// neither qualifies, no request is made and status stays "~#".
						if ((bool)km_sinteze.Checked && lista_sinteze.CheckedItems[i].SubItems[5].Text != "-")
						{
							if ((bool)consum_sinteze.Checked && lista_sinteze.CheckedItems[i].SubItems[8].Text != "-")
							{
								status = parinte.getPage("http://" + bau_[0] + "/m2mkm.php", "id=" + bau_[1] + "&zi=" + lista_sinteze.CheckedItems[i].SubItems[1].Text + "&km=" + lista_sinteze.CheckedItems[i].SubItems[5].Text + "&consum=" + lista_sinteze.CheckedItems[i].SubItems[8].Text + "&random=" + DateTime.Now.Millisecond.ToString());
							}
							else
							{
								status = parinte.getPage("http://" + bau_[0] + "/m2mkm.php", "id=" + bau_[1] + "&zi=" + lista_sinteze.CheckedItems[i].SubItems[1].Text + "&km=" + lista_sinteze.CheckedItems[i].SubItems[5].Text + "&consum=" + "&random=" + DateTime.Now.Millisecond.ToString());
							}
						}
						else
						{
							if ((bool)consum_sinteze.Checked && lista_sinteze.CheckedItems[i].SubItems[8].Text != "-")
							{
								status = parinte.getPage("http://" + bau_[0] + "/m2mkm.php", "id=" + bau_[1] + "&zi=" + lista_sinteze.CheckedItems[i].SubItems[1].Text + "&km=" + "&consum=" + lista_sinteze.CheckedItems[i].SubItems[8].Text + "&random=" + DateTime.Now.Millisecond.ToString());
							}
						}

						// Any reply other than "~#" is shown, and that row's grid index is saved
						// so it can be unchecked later.
						if (status != "~#")
						{
							MessageBox.Show(status);
							esti += (esti.Length > 0 ? "\t" : "") + lista_sinteze.CheckedItems[i].Index.ToString();
						}
					}
				}
				// Rows are unchecked only after the loop. Unchecking inside it would shrink
				// CheckedItems while i indexes it, which would skip rows.
				if (esti.Length > 0)
				{
					string[] estii = esti.Split('\t');
					for (int i = 0; i < estii.Length; i++)
					{
						try
						{
							// A bad index or a failed parse is ignored, so the other saved rows
							// still get unchecked.
							lista_sinteze.Items[int.Parse(estii[i])].Checked = false;
						}
						catch {}
					}
				}
			}
		}

		/// <summary>
		/// Sets every summary row's check state to match the box.
		/// </summary>
		private void checkBox12_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBox12.Checked)
			{
				for (int i = 0; i < lista_sinteze.Items.Count; i++)
				{
					lista_sinteze.Items[i].Checked = true;
				}
			}
			else
			{
				for (int i = 0; i < lista_sinteze.Items.Count; i++)
				{
					lista_sinteze.Items[i].Checked = false;
				}
			}
		}
		
		/// <summary>
		/// Shows the activity value at index 6 and the fuel breakdown for the first checked
		/// vehicle. Index 6 is shown as the sum of indexes 8, 9 and 10 plus the remainder.
		/// </summary>
		private void xpButton36_Click(object sender, System.EventArgs e)
		{
			// Only the first checked vehicle is used. The range keeps the full date and time of
			// the From and To pickers. Both arrays must have at least 11 elements.
			if (points_car2.CheckedItems.Count < 1) { MessageBox.Show("There is no car checked!"); return; }
			double[] activitate = parinte.supra_activitate(points_car2.CheckedItems[0].SubItems[0].Text, parinte.DateTimeToStringMySQL(points_from.Value), parinte.DateTimeToStringMySQL(points_to.Value));
			double[] consum = parinte.supra_consum(points_car2.CheckedItems[0].SubItems[0].Text, parinte.DateTimeToStringMySQL(points_from.Value), parinte.DateTimeToStringMySQL(points_to.Value));
			// The last term is the rest of total 6 after parts 8, 9 and 10. With 100, 40, 30 and
			// 20 the second line reads "100=40+30+20+10".
			MessageBox.Show(activitate[6].ToString() + "\r\n" + consum[6].ToString() + "=" + consum[8].ToString() + "+" + consum[9].ToString() + "+" + consum[10].ToString() + "+" + (consum[6] - consum[8] - consum[9] - consum[10]).ToString());
		}

		/// <summary>
		/// Same group-to-subgroup fill as grup_sinteze_SelectedIndexChanged, but for the
		/// subgroup_me combo, with grup_me's SelectedIndex into ggdd.
		/// </summary>
		private void grup_me_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (grup_me.Text.Length > 0)
			{
				if (grup_me.Text == "Toate")
				{
					subgrup_me.Items.Clear();
					subgrup_me.Items.Add("Toate");
					subgrup_me.Text = "Toate";
				}
				else
				{
					subgrup_me.Items.Clear();
					for (int i = 0; i < grupuri_subgrupuri.Items.Count; i++)
					{
						if (grupuri_subgrupuri.Items[i].SubItems[0].Text == ggdd[this.grup_me.SelectedIndex].Split(';')[0])
						{
							for (int j = 0; j < lst_subgrupuri.Items.Count; j++)
							{
								if (grupuri_subgrupuri.Items[i].SubItems[1].Text == lst_subgrupuri.Items[j].SubItems[0].Text)
								{
									subgrup_me.Items.Add(lst_subgrupuri.Items[j].SubItems[1].Text);
								}
							}
						}
					}
					subgrup_me.Items.Add("Toate");
					subgrup_me.Text = "Toate";
				}
			}
		}

		/// <summary>
		/// Same vehicle fill as subgrup_sinteze_SelectedIndexChanged, but it fills carlist_me from
		/// the grup_me and subgrup_me choices.
		/// </summary>
		private void subgrup_me_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (subgrup_me.Text.Length > 0)
			{
				if (subgrup_me.Text == "Toate")
				{
					if (grup_me.Text == "Toate")
					{
						carlist_me.Items.Clear();
						for (int i = 0; i < lst_masini.Items.Count; i++)
						{
							carlist_me.Items.Add(new ListViewItem(new string[2] {lst_masini.Items[i].SubItems[0].Text, lst_masini.Items[i].SubItems[0].Text.Replace("-", "").ToLower()}));
						}
					}
					else
					{
						string toate_masinile = "";
						carlist_me.Items.Clear();
						for (int i = 0; i < grupuri_subgrupuri.Items.Count; i++)
						{
							if (grupuri_subgrupuri.Items[i].SubItems[0].Text == ggdd[this.grup_me.SelectedIndex].Split(';')[0])
							{
								for (int j = 0; j < subgrupuri_masini.Items.Count; j++)
								{
									if (subgrupuri_masini.Items[j].SubItems[0].Text == grupuri_subgrupuri.Items[i].SubItems[1].Text)
									{
										// Wrapping both the list and the name in tabs makes only
										// whole names match. "AB-1" is not found inside
										// "\tAB-12\t", so it is still added.
										toate_masinile += ("\t" + toate_masinile + "\t").IndexOf("\t" + subgrupuri_masini.Items[j].SubItems[1].Text + "\t") < 0 ? (toate_masinile.Length > 0 ? "\t" : "") + subgrupuri_masini.Items[j].SubItems[1].Text : "";
									}
								}
							}
						}
						string[] lista_masinilor = toate_masinile.Split('\t');
						for (int i = 0; i < lista_masinilor.Length; i++)
						{
							carlist_me.Items.Add(new ListViewItem(new string[2] {lista_masinilor[i], lista_masinilor[i].Replace("-", "").ToLower()}));
						}
					}
				}
				else
				{
					carlist_me.Items.Clear();
					for (int i = 0; i < grupuri_subgrupuri.Items.Count; i++)
					{
						if (grupuri_subgrupuri.Items[i].SubItems[0].Text == ggdd[this.grup_me.SelectedIndex].Split(';')[0])
						{
							for (int j = 0; j < lst_subgrupuri.Items.Count; j++)
							{
								if (lst_subgrupuri.Items[j].SubItems[1].Text == this.subgrup_me.Text)
									if (grupuri_subgrupuri.Items[i].SubItems[1].Text == lst_subgrupuri.Items[j].SubItems[0].Text)
									{
										for (int k = 0; k < subgrupuri_masini.Items.Count; k++)
										{
											if (lst_subgrupuri.Items[j].SubItems[0].Text == subgrupuri_masini.Items[k].SubItems[0].Text)
											{
												carlist_me.Items.Add(new ListViewItem(new string[2] {subgrupuri_masini.Items[k].SubItems[1].Text, subgrupuri_masini.Items[k].SubItems[1].Text.Replace("-", "").ToLower()}));
											}
										}
									}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets every carlist_me row's check state to match the box.
		/// </summary>
		private void carcheck_CheckedChanged(object sender, System.EventArgs e)
		{
			if (carcheck.Checked)
			{
				for (int i = 0; i < carlist_me.Items.Count; i++)
				{
					carlist_me.Items[i].Checked = true;
				}
			}
			else
			{
				for (int i = 0; i < carlist_me.Items.Count; i++)
				{
					carlist_me.Items[i].Checked = false;
				}
			}
		}

		/// <summary>
		/// Sets every events_me row's check state to match the box.
		/// </summary>
		private void checkBox13_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBox13.Checked)
			{
				for (int i = 0; i < events_me.Items.Count; i++)
				{
					events_me.Items[i].Checked = true;
				}
			}
			else
			{
				for (int i = 0; i < events_me.Items.Count; i++)
				{
					events_me.Items[i].Checked = false;
				}
			}
		}
	}
}
