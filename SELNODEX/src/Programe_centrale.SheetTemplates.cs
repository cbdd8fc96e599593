/*
 * Event handlers for a form that keeps route-sheet templates and per-day route sheets as
 * tab-separated text files under the working directory and mirrors them to two central servers
 * over HTTP. Both list views use five columns per row: program, car, geofence, start time and end
 * time. Templates live in sabloane/central_fp and are pushed with UploadFilesToRemoteUrl or
 * registered with postPage, while day sheets live in points/fp_centrale and are downloaded or
 * uploaded by date. Several buttons act as Sel/Alt toggles that lock an input, and the save
 * handlers refuse to run until that input is locked.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Web;
using System.Net;

namespace SELNODEX
{
	public partial class Programe_centrale : Form
	{
		#region Template's functions

		private void xpButton60_Click(object sender, EventArgs e)
		{
			// The handler treats an enabled template combo box as "nothing selected yet" and
			// stops; deleting a template re-enables it.
			if (temp_cbx_tfp.Enabled)
			{
				MessageBox.Show("Nu ati ales nici un sablon");
				return;
			}

			// File.CreateText overwrites any earlier copy, so the saved template holds exactly the
			// current rows of temp_fp, one tab-joined line of five columns per row.
			StreamWriter outfile = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + "central_fp" + Path.DirectorySeparatorChar + temp_cbx_tfp.Text + ".txt");
			try
			{
				for (int i = 0; i < temp_fp.Items.Count; i++)
				{
					outfile.WriteLine(temp_fp.Items[i].SubItems[0].Text + "\t" + temp_fp.Items[i].SubItems[1].Text + "\t" + temp_fp.Items[i].SubItems[2].Text + "\t" + temp_fp.Items[i].SubItems[3].Text + "\t" + temp_fp.Items[i].SubItems[4].Text);
					outfile.Flush();
				}
			}
			finally
			{
				if (outfile != null)
				{
					// Disposing in finally closes the file even if a write throws, so the copy and
					// upload steps below never find it locked.
					outfile.Dispose();
				}
			}

			// A typed-in name that is not yet in the combo box is added, so a newly created
			// template can be picked later; an existing name is not added twice.
			bool ok = true;
			int i1 = 0;
			while (i1 < temp_cbx_tfp.Items.Count)
			{
				if (temp_cbx_tfp.Text == temp_cbx_tfp.Items[i1].ToString())
				{
					ok = false;
					break;
				}
				i1++;
			}

			if (ok)
			{
				temp_cbx_tfp.Items.Add(temp_cbx_tfp.Text);
			}

			// getidtfp returns four strings for the name: id[1] and id[3] are flags for the first
			// and second server, and id[0] and id[2] are the matching numbers; int.Parse below
			// throws if a number is not numeric.
			string[] id = this.getidtfp(temp_cbx_tfp.Text);
			string m_sc = "", m_sp = "";

			// For the server at pb[1]: a positive number means the template is already known
			// there, so the file is uploaded under that number; zero means it is first registered
			// through addtfp.php.
			if (id[1] == "1")
			{
				if (int.Parse(id[0]) > 0)
				{
					// The server expects the file to be named by its number, so a renamed copy is
					// made in the temp folder, uploaded, then deleted.
					System.IO.File.Copy(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + "central_fp" + Path.DirectorySeparatorChar + temp_cbx_tfp.Text + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + id[0] + ".txt", true);
					m_sc = UploadFilesToRemoteUrl(this.pb[1] + "/central/upload.php?updir=tfp", id[0] + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp");
					System.IO.File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + id[0] + ".txt");
					MessageBox.Show("The template was successfuly updated on your central server");
				}
				else if (int.Parse(id[0]) == 0)
				{
					string[] userpass = (this.upsloggeofpuncte).Split('\t');
					m_sc = postPage(this.pb[1] + "/central/addtfp.php", "nume=" + temp_cbx_tfp.Text + "&firma=" + firma + "&user=" + userpass[0] + "&pass=" + userpass[1]);
					// The new number is the text between the first "(" and the first ")" of the
					// reply, e.g. a reply "OK(42)" yields "42"; a reply without such a pair
					// uploads nothing.
					if (m_sc.IndexOf("(") >= 0 && m_sc.IndexOf(")") > m_sc.IndexOf("("))
					{
						string idml_sc = m_sc.Substring(m_sc.IndexOf("(") + 1, m_sc.IndexOf(")") - m_sc.IndexOf("(") - 1);

						System.IO.File.Copy(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + "central_fp" + Path.DirectorySeparatorChar + temp_cbx_tfp.Text + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + idml_sc + ".txt", true);
						m_sc = UploadFilesToRemoteUrl(this.pb[1] + "/central/upload.php?updir=tfp", idml_sc + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp");
						System.IO.File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + idml_sc + ".txt");
					}
				}
			}

			// Same register-or-update sequence as above, but against server_selnodex using id[2]
			// and id[3].
			if (id[3] == "1")
			{
				if (int.Parse(id[2]) > 0)
				{
					System.IO.File.Copy(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + "central_fp" + Path.DirectorySeparatorChar + temp_cbx_tfp.Text + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + id[2] + ".txt", true);
					m_sp = UploadFilesToRemoteUrl(this.server_selnodex + "/central/upload.php?updir=tfp", id[2] + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp");
					System.IO.File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + id[2] + ".txt");
					MessageBox.Show("The template was successfuly updated on central server");
				}
				else if (int.Parse(id[2]) == 0)
				{
					string[] userpass = (this.upsloggeofpuncte).Split('\t');
					m_sp = postPage(this.server_selnodex + "/central/addtfp.php", "nume=" + temp_cbx_tfp.Text + "&firma=" + firma + "&user=" + userpass[0] + "&pass=" + userpass[1]);
					if (m_sp.IndexOf("(") >= 0 && m_sp.IndexOf(")") > m_sp.IndexOf("("))
					{
						string idml_sp = m_sp.Substring(m_sp.IndexOf("(") + 1, m_sp.IndexOf(")") - m_sp.IndexOf("(") - 1);

						System.IO.File.Copy(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + "central_fp" + Path.DirectorySeparatorChar + temp_cbx_tfp.Text + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + idml_sp + ".txt", true);
						m_sp = UploadFilesToRemoteUrl(this.server_selnodex + "/central/upload.php?updir=tfp", idml_sp + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp");
						System.IO.File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + idml_sp + ".txt");
					}
				}
			}

			MessageBox.Show("Sablonul a fost salvat");
		}

		private void xpButton61_Click(object sender, EventArgs e)
		{
			// Deletion runs only after the user confirms with Yes.
			if (MessageBox.Show("Vreti intr-adevar sa stergeti acest sablon?", "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				for (int i = 0; i < temp_cbx_tfp.Items.Count; i++)
					if (temp_cbx_tfp.Items[i].ToString() == temp_cbx_tfp.Text)
					{
						// Remote deletion is attempted only when a local template file exists; a
						// name without a file is just removed from the list.
						if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + "central_fp" + Path.DirectorySeparatorChar + temp_cbx_tfp.Text + ".txt"))
						{
							string[] id = getidtfp(temp_cbx_tfp.Text);
							
							string post_r = "";

							// Each server is asked to delete only if its flag is "1" and its
							// number is positive.
							if (id[1] == "1" && int.Parse(id[0]) > 0) 
							{
								 post_r = "SC:" + postPage(this.pb[1] + "/central/deltfp.php", "idfp=" + id[0]);
							}

							if (id[3] == "1" && int.Parse(id[2]) > 0)  
							{
								post_r += ",SP:" + postPage(this.server_selnodex + "/central/deltfp.php", "idfp=" + id[2]);
							}

							// post_r joins both replies, so "R:DA" in either one is enough; for
							// example "SC:R:NU,SP:R:DA" passes and the local file is removed.
							if (post_r.IndexOf("R:DA") >= 0)
							{
								File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + "central_fp" + Path.DirectorySeparatorChar + temp_cbx_tfp.Text + ".txt");
							}
							else
							{
								// On failure the handler returns before touching the list, so the
								// template stays selectable and its file stays on disk.
								MessageBox.Show("Eroare de comunicare cu serverele centrale!");
								return;
							}
						}

						// After removal the editor is reset: rows cleared, name blanked, and the
						// combo box and selfp button unlocked for a new choice.
						temp_cbx_tfp.Items.RemoveAt(i);
						temp_fp.Items.Clear();
						temp_cbx_tfp.Text = "";
						selfp.Text = "Sel";
						selfp.Enabled = true;
						temp_cbx_tfp.Enabled = true;
					}


				MessageBox.Show("Sablonul a fost sters");
			}
		}

		#endregion

		/// <summary>
		/// Editing or choosing another name resets the select button caption, and it is enabled
		/// only while the text is non-empty; the five handlers below follow the same pattern for
		/// their own controls.
		/// </summary>
		private void temp_cbx_prog_KeyUp(object sender, KeyEventArgs e)
		{
			selp.Text = "Sel";
			selp.Enabled = temp_cbx_prog.Text.Length > 0;
		}

		private void temp_cbx_prog_SelectedIndexChanged(object sender, EventArgs e)
		{
			selp.Text = "Sel";
			selp.Enabled = temp_cbx_prog.Text.Length > 0;
		}

		private void def_cbx_progs_KeyUp(object sender, KeyEventArgs e)
		{
			xpButton57.Text = "Select";
			xpButton57.Enabled = def_cbx_progs.Text.Length > 0;
		}

		private void def_cbx_progs_SelectedIndexChanged(object sender, EventArgs e)
		{
			xpButton57.Text = "Select";
			xpButton57.Enabled = def_cbx_progs.Text.Length > 0;
		}

		private void temp_cbx_tfp_KeyUp(object sender, KeyEventArgs e)
		{
			selfp.Text = "Sel";
			selfp.Enabled = temp_cbx_tfp.Text.Length > 0;
		}

		private void temp_cbx_tfp_SelectedIndexChanged(object sender, EventArgs e)
		{
			selfp.Text = "Sel";
			selfp.Enabled = temp_cbx_tfp.Text.Length > 0;
		}

		#region Default functions

		/// <summary>
		/// Adds one row built from the chosen program, car, geofence and time range to the day
		/// sheet, after validation.
		/// </summary>
		private void xpButton66_Click(object sender, EventArgs e)
		{
			if (progs_group.SelectedIndex < 0)
			{
				MessageBox.Show("Nu ati ales nici un program.");
				return;
			}

			if (cars_group.SelectedIndex < 0)
			{
				MessageBox.Show("Nu ati ales nici o masina.");
				return;
			}

			if (geofs_group.SelectedIndex < 0)
			{
				MessageBox.Show("Nu ati ales nici un geofencing.");
				return;
			}

			// Both times go through TimeToStringMySQL then TimeToSeconds so they compare on the
			// same scale as the stored row strings; an equal start and end is also rejected
			// because the test is >=.
			if (parinte.TimeToSeconds(parinte.TimeToStringMySQL(h_from2.Value)) >= parinte.TimeToSeconds(parinte.TimeToStringMySQL(h_to2.Value)))
			{
				MessageBox.Show("Ora de incepere nu poate fi mai mare decat ora de terminare.");
				return;
			}

			bool ok = true;
			for (int i = 0; i < def_fp.Items.Count; i++)
			{
				// A row conflicts only when it has the same car (column 1) and intersect reports a
				// positive overlap with that row's times (columns 3 and 4); different cars may
				// share a time range.
				if (cars_group.Text == def_fp.Items[i].SubItems[1].Text && parinte.intersect(parinte.TimeToSeconds(parinte.TimeToStringMySQL(h_from2.Value)), parinte.TimeToSeconds(parinte.TimeToStringMySQL(h_to2.Value)), parinte.TimeToSeconds(def_fp.Items[i].SubItems[3].Text), parinte.TimeToSeconds(def_fp.Items[i].SubItems[4].Text)) > 0)
				{
					MessageBox.Show("Exista deja o combinatie cu aceeasi masina pe un interval de timp care se suprapune peste cel ales");
					ok = false;
					break;
				}
			}

			if (ok)
				this.def_fp.Items.Add(new ListViewItem(new string[5] { 
							this.progs_group.Text,
							this.cars_group.Text,
							this.geofs_group.Text,
							parinte.TimeToStringMySQL(h_from2.Value),
							parinte.TimeToStringMySQL(h_to2.Value)
							}));
		}

		private void xpButton67_Click(object sender, EventArgs e)
		{
			// Walking backwards keeps the indices of unvisited rows valid while RemoveAt shifts
			// later items down.
			for (int i = def_fp.Items.Count - 1; i >= 0; i--)
				if (def_fp.Items[i].Checked)
					def_fp.Items.RemoveAt(i);
		}

		/// <summary>
		/// Merges every template row into the day sheet, skipping rows that clash with it.
		/// </summary>
		private void xpButton68_Click(object sender, EventArgs e)
		{
			for (int j = 0; j < temp_fp.Items.Count; j++)
			{
				bool ok = true;
				// The check also covers rows added earlier in this loop, so two overlapping
				// template rows for the same car keep only the first.
				for (int i = 0; i < def_fp.Items.Count; i++)
				{
					if (temp_fp.Items[j].SubItems[1].Text == def_fp.Items[i].SubItems[1].Text && parinte.intersect(parinte.TimeToSeconds(temp_fp.Items[j].SubItems[3].Text), parinte.TimeToSeconds(temp_fp.Items[j].SubItems[4].Text), parinte.TimeToSeconds(def_fp.Items[i].SubItems[3].Text), parinte.TimeToSeconds(def_fp.Items[i].SubItems[4].Text)) > 0)
					{
						// Row numbers in the message are 1-based, matching what the user sees in
						// the lists.
						MessageBox.Show("Linia " + (j + 1).ToString() + " din template este in contradictie cu linia " + (i + 1).ToString() + " din foaia de parcurs!\r\nLinia " + (j + 1).ToString() + " nu va fi adaugata.");
						ok = false;
						break;
					}
				}

				if (ok)
					this.def_fp.Items.Add(new ListViewItem(new string[5] { 
							temp_fp.Items[j].SubItems[0].Text,
							temp_fp.Items[j].SubItems[1].Text,
							temp_fp.Items[j].SubItems[2].Text,
							temp_fp.Items[j].SubItems[3].Text,
							temp_fp.Items[j].SubItems[4].Text
							}));
			}
		}

		#endregion

		private void xpButton65_Click(object sender, EventArgs e)
		{
			// The day sheet is cleared in both directions of the toggle, so loading a day never
			// mixes with rows of another.
			def_fp.Items.Clear();

			if (xpButton65.Text == "Sel")
			{
				date_fp.Enabled = false;
				// Locking the date picker marks the day as chosen; xpButton63 refuses to save
				// until this is done.
				xpButton65.Text = "Alt";

				if (Directory.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp_centrale"))
				{
					WebClient Client = new WebClient();

					try
					{
						// The download comes from pb[1] when that is non-empty, otherwise from
						// server_selnodex; failures are swallowed so a local copy from earlier, if
						// any, is still loaded below.
						if (this.pb[1].Length > 0)
							Client.DownloadFile(this.pb[1] + "/central/upload/fp/" + parinte.DateToStringMySQL(date_fp.Value) + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp_centrale" + Path.DirectorySeparatorChar + parinte.DateToStringMySQL(date_fp.Value) + ".txt");
						else
							Client.DownloadFile(this.server_selnodex + "/central/upload/fp/" + parinte.DateToStringMySQL(date_fp.Value) + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp_centrale" + Path.DirectorySeparatorChar + parinte.DateToStringMySQL(date_fp.Value) + ".txt");
					}
					catch { }

					if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp_centrale" + Path.DirectorySeparatorChar + parinte.DateToStringMySQL(date_fp.Value) + ".txt"))
					{
						StreamReader file = System.IO.File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp_centrale" + Path.DirectorySeparatorChar + parinte.DateToStringMySQL(date_fp.Value) + ".txt");
						string line;
						string[] fd_puncte;
						while ((line = file.ReadLine()) != null)
						{
							// Each line must hold at least five tab-separated fields, or indexing
							// fd_puncte throws.
							fd_puncte = line.Split('\t');

							this.def_fp.Items.Add(new ListViewItem(new string[5] { 
							fd_puncte[0],
							fd_puncte[1],
							fd_puncte[2],
							fd_puncte[3],
							fd_puncte[4]
							}));
						}
						file.Close();
					}
				}
				else
				{
					// When the folder is missing it is only created; no download is tried and the
					// sheet stays empty.
					System.IO.Directory.CreateDirectory(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp_centrale");
				}
			}
			else
			{
				// Switching back unlocks the picker and resets it to today's date.
				date_fp.Enabled = true;
				date_fp.Value = System.DateTime.Now;
				xpButton65.Text = "Sel";
			}
		}

		private void progs_group_SelectedIndexChanged(object sender, EventArgs e)
		{
			WebClient Client = new WebClient();
			// Fetches the selected program's file into points/programe_centrale under its display
			// name, preferring the pb[1] server when id[1] is "1".
			string[] id = this.getidprog(this.progs_group.Text);

			if (id[1] == "1") Client.DownloadFile(this.pb[1] + "/central/upload/programe/" + id[0] + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe_centrale" + Path.DirectorySeparatorChar + this.progs_group.Text + ".txt");
			else if (id[3] == "1") Client.DownloadFile(server_selnodex + "/central/upload/programe/" + id[2] + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe_centrale" + Path.DirectorySeparatorChar + this.progs_group.Text + ".txt");

			// The error is reported only when neither server holds a positive number for the
			// program; a download failure before this line surfaces as an exception instead.
			if ((id[0].Length == 0 || int.Parse(id[0]) <= 0) && (id[2].Length == 0 || int.Parse(id[2]) <= 0))
			{
				MessageBox.Show("Eroare de comunicare cu serverele centrale");
			}
		}

		private void xpButton63_Click(object sender, EventArgs e)
		{
			// Saving requires the date to be locked with the Sel toggle, so the file name matches
			// the day that was loaded.
			if (date_fp.Enabled)
			{
				MessageBox.Show("Nu ati ales nici o zi pentru a fi salvata (cu butonul Sel)");
				return;
			}

			// The day's file is rewritten from def_fp, replacing any previous contents for that
			// date.
			StreamWriter outfile = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp_centrale" + Path.DirectorySeparatorChar + parinte.DateToStringMySQL(date_fp.Value) + ".txt");
			try
			{
				for (int i = 0; i < def_fp.Items.Count; i++)
				{
					outfile.WriteLine(def_fp.Items[i].SubItems[0].Text + "\t" + def_fp.Items[i].SubItems[1].Text + "\t" + def_fp.Items[i].SubItems[2].Text + "\t" + def_fp.Items[i].SubItems[3].Text + "\t" + def_fp.Items[i].SubItems[4].Text);
					outfile.Flush();
				}
				outfile.Close();
			}
			finally
			{
				if (outfile != null)
				{
					outfile.Dispose();
				}
			}

			// The same file is uploaded to pb[1] only when it is set, and always to
			// server_selnodex.
			if (this.pb[1].Length > 0)
				UploadFilesToRemoteUrl(this.pb[1] + "/central/upload.php?updir=fp", parinte.DateToStringMySQL(date_fp.Value) + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp_centrale");
			UploadFilesToRemoteUrl(this.server_selnodex + "/central/upload.php?updir=fp", parinte.DateToStringMySQL(date_fp.Value) + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp_centrale");
			MessageBox.Show("Ziua a fost salvata");
		}
	}
}
