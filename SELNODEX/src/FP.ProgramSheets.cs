/*
 * Handles the buttons of the form's sheet tabs and stores their data as tab-separated text files
 * under the working directory: program definitions in points/programe, reusable templates in
 * sabloane/fp, and day sheets in points/fp, where each day file is named by the formatted date.
 * Templates are edited in the temp_fp list and day sheets in the def_fp list. Both lists hold rows
 * of program, car, geofence, start time and end time, and the add and merge handlers accept a row
 * only when no row for the same car has an overlapping interval. A name or date must first be
 * locked with its toggle button, which disables its combo or date picker, and the save handlers
 * use that disabled state as proof that a selection was made. Template rows can be merged into the
 * day sheet, and a single row can be previewed in the rapfp dialog.
 */
using System;
using System.Windows.Forms;
using System.IO;
using MySQLDriverCS;

namespace SELNODEX
{
    public partial class FP : System.Windows.Forms.Form
    {
		/// <summary>
		/// Writes every row of def_progs to points/programe/&lt;name&gt;.txt, one line per row with
		/// nine tab-separated subitems, so each row must carry at least nine subitems.
		/// File.CreateText replaces any earlier file with the same name.
		/// </summary>
		private void xpButton55_Click(object sender, System.EventArgs e) // save program def
		{
            // An enabled combo means the program name has not been locked yet, so nothing is
            // written.
            if (def_cbx_progs.Enabled == true)
            {
                MessageBox.Show("Nu ati ales nici un program pentru a fi salvat (cu butonul SELECT)");
            }
            else
            {
                using (StreamWriter zupa = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe" + Path.DirectorySeparatorChar + def_cbx_progs.Text + ".txt"))
                {
                    for (int i = 0; i < def_progs.Items.Count; ++i)
                    {
                        zupa.WriteLine(def_progs.Items[i].SubItems[0].Text + "\t" + def_progs.Items[i].SubItems[1].Text + "\t" + def_progs.Items[i].SubItems[2].Text + "\t" + def_progs.Items[i].SubItems[3].Text + "\t" + def_progs.Items[i].SubItems[4].Text + "\t" + def_progs.Items[i].SubItems[5].Text + "\t" + def_progs.Items[i].SubItems[6].Text + "\t" + def_progs.Items[i].SubItems[7].Text + "\t" + def_progs.Items[i].SubItems[8].Text);
                        zupa.Flush();
                    }
                }
                // After the save, a name not yet in the combo is added to it and to progs_group,
                // so a new program can be chosen for sheet rows straight away. A name that is
                // already listed is not added a second time.
                bool test = true;
                for (int i = 0; i < def_cbx_progs.Items.Count; ++i)
                {
                    if (def_cbx_progs.Text == def_cbx_progs.Items[i].ToString())
                    {
                        test = false;
                        break;
                    }
                }
                if (test)
                {
                    def_cbx_progs.Items.Add(def_cbx_progs.Text);
                    progs_group.Items.Add(def_cbx_progs.Text);
                }

                MessageBox.Show("Programul a fost salvat");
            }
		}

		/// <summary>
		/// Adds one row to the template list temp_fp from the three selector combos and the
		/// h_from1/h_to1 pickers, checking the inputs in order: program, car, geofence, then times.
		/// </summary>
		private void xpButton58_Click(object sender, System.EventArgs e) //add row in temp_fp
		{
            if (progs_group.SelectedIndex < 0)
                MessageBox.Show("Nu ati ales nici un program.");
            
            else
                
                if (cars_group.SelectedIndex < 0)
                    MessageBox.Show("Nu ati ales nici o masina.");
                
                    else
                    
                        if (geofs_group.SelectedIndex < 0)
                            MessageBox.Show("Nu ati ales nici un geofencing.");
                    
                            else
                            
                                if (TimeToSeconds(TimeToStringMySQL(h_from1.Value)) >= TimeToSeconds(TimeToStringMySQL(h_to1.Value)))
                                    MessageBox.Show("Ora de incepere nu poate fi mai mare decat ora de terminare.");
                                else
                                {
                                    bool test = true;
                                    // Only rows for the same car (column 1) are compared, so
                                    // different cars may share a time range. Times are converted
                                    // with the same helpers used for stored rows, so new and
                                    // existing rows are measured on one scale. A positive
                                    // intersect result counts as a clash and stops the scan at the
                                    // first one found.
                                    for (int i = 0; i < temp_fp.Items.Count; ++i)
                                    {
                                        if (cars_group.Text == temp_fp.Items[i].SubItems[1].Text && intersect(TimeToSeconds(TimeToStringMySQL(h_from1.Value)), TimeToSeconds(TimeToStringMySQL(h_to1.Value)), TimeToSeconds(temp_fp.Items[i].SubItems[3].Text), TimeToSeconds(temp_fp.Items[i].SubItems[4].Text)) > 0)
                                        {
                                            MessageBox.Show("Exista deja o combinatie cu aceeasi masina pe un interval de timp care se suprapune peste cel ales");
                                            test = false;
                                            break;
                                        }
                                    }
                                    if (test)
                                    {
                                        // The five-column order set here (program, car, geofence,
                                        // start, end) is the layout that the template save writes
                                        // and the template load reads.
                                        temp_fp.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {
                                                                                                	  progs_group.Text,
                                                                                                	  cars_group.Text,
                                                                                                	  geofs_group.Text,
                                                                                                	  TimeToStringMySQL(h_from1.Value),
                                                                                                	  TimeToStringMySQL(h_to1.Value)}, -1));
                                    }

                                }

		}
		
		/// <summary>
		/// Toggles the template selection. While the label reads "SET", a click locks the name,
		/// sets the label to "ALT" and loads the rows. Any other label unlocks the combo and clears
		/// it. The list is emptied in both cases.
		/// </summary>
		private void selfp_Click(object sender, System.EventArgs e)
		{
            temp_fp.Items.Clear();
            if (selfp.Text == "SET")
            {
                temp_cbx_tfp.Enabled = false;
                selfp.Text = "ALT";
                // The file is read only when the typed name matches an existing combo entry. For a
                // new name the list stays empty, which starts a new template.
                bool test = false;
                for (int i = 0; i < temp_cbx_tfp.Items.Count; ++i)
                {
                    if (temp_cbx_tfp.Text == temp_cbx_tfp.Items[i].ToString())
                    {
                        test = true;
                        break;
                    }
                }
                if (test)
                {
                    StreamReader def_sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + "fp" + Path.DirectorySeparatorChar + temp_cbx_tfp.Text + ".txt");
                    string cnt = null;
                    string[] splited1;
                    // Each line must hold at least five tab-separated fields. Any fields after the
                    // fifth are ignored.
                    while ((cnt = def_sr.ReadLine()) != null)
                    {
                        splited1 = cnt.Split('\t');
                        temp_fp.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {splited1[0],
                                                                                      splited1[1],
                                                                                      splited1[2],
                                                                                      splited1[3],
                                                                                      splited1[4]}, -1));
                    }

                    def_sr.Close();
                }
            }
            else
            {
                temp_cbx_tfp.Enabled = true;
                temp_cbx_tfp.Text = "";
                // selfp stays disabled until text is typed or selected again, as re-enabled by the
                // two handlers below.
                selfp.Enabled = false;
                selfp.Text = "SET";
            }
		}
		
		/// <summary>
		/// The selection-change and key-up handlers both re-arm the toggle as "SET" and enable it
		/// only when the combo text is not empty.
		/// </summary>
		private void temp_cbx_tfp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            selfp.Text = "SET";
            selfp.Enabled = (temp_cbx_tfp.Text.Length > 0);
		}
		
		private void temp_cbx_tfp_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            selfp.Text = "SET";
            selfp.Enabled = (temp_cbx_tfp.Text.Length > 0);
		}
		
		private void xpButton59_Click(object sender, System.EventArgs e)
		{
            // Walks backwards so that RemoveAt does not shift the indices of rows that have not
            // been visited yet.
            for (int i = temp_fp.Items.Count - 1; i >= 0; --i)
                if (temp_fp.Items[i].Checked)
                    temp_fp.Items.RemoveAt(i);
		}
		
		/// <summary>
		/// Saves temp_fp to sabloane/fp/&lt;name&gt;.txt, creating the directory tree first if
		/// needed. The template name must already be locked with selfp.
		/// </summary>
		private void xpButton60_Click(object sender, System.EventArgs e)
		{
            if (temp_cbx_tfp.Enabled == true)
            {
                MessageBox.Show("Nu ati ales nici un sablon");
            }
            else
            {
                if (!Directory.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane"))
                    Directory.CreateDirectory(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane");
                if (!Directory.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + "fp"))
                    Directory.CreateDirectory(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + "fp");
                using (StreamWriter zupa = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + "fp" + Path.DirectorySeparatorChar + temp_cbx_tfp.Text + ".txt"))
                {
                    for (int i = 0; i < temp_fp.Items.Count; ++i)
                    {
                        // Writes the five columns in the same order that selfp_Click splits them
                        // back out.
                        zupa.WriteLine(temp_fp.Items[i].SubItems[0].Text + "\t" + temp_fp.Items[i].SubItems[1].Text + "\t" + temp_fp.Items[i].SubItems[2].Text + "\t" + temp_fp.Items[i].SubItems[3].Text + "\t" + temp_fp.Items[i].SubItems[4].Text);
                        zupa.Flush();
                    }
                }
                // Adds the template name to the combo only if it is new, so the template can be
                // picked again in this session.
                bool test = true;
                for (int i = 0; i < temp_cbx_tfp.Items.Count; ++i)
                {
                    if (temp_cbx_tfp.Text == temp_cbx_tfp.Items[i].ToString())
                    {
                        test = false;
                        break;
                    }
                }
                if (test)
                {
                    temp_cbx_tfp.Items.Add(temp_cbx_tfp.Text);
                }
                MessageBox.Show("Sablonul a fost salvat");
            }
		}
		
		/// <summary>
		/// After confirmation, deletes the template whose name matches the combo text: it removes
		/// the combo entry, clears the edited rows and deletes its file if present, then unlocks
		/// the combo.
		/// </summary>
		private void xpButton61_Click(object sender, System.EventArgs e)
		{
            if (System.Windows.Forms.MessageBox.Show("Vreti intr-adevar sa stergeti acest sablon?", "My Application",
                        System.Windows.Forms.MessageBoxButtons.YesNo,
                        System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
            {
                for (int i = 0; i < temp_cbx_tfp.Items.Count; ++i)
                    if (temp_cbx_tfp.Items[i].ToString() == temp_cbx_tfp.Text)
                    {
                        temp_cbx_tfp.Items.RemoveAt(i);
                        
                        temp_fp.Items.Clear();
                        
                        if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + "fp" + Path.DirectorySeparatorChar + temp_cbx_tfp.Text + ".txt"))
                            File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + "fp" + Path.DirectorySeparatorChar + temp_cbx_tfp.Text + ".txt");
                        
                        // Clearing the text means any later entries in the loop are compared
                        // against an empty string.
                        temp_cbx_tfp.Text = "";
                        // The label is set to something other than "SET", so the next click on
                        // selfp takes its reset branch.
                        selfp.Text = "SEL";
                        selfp.Enabled = true;
                        temp_cbx_tfp.Enabled = true;
                    }
                MessageBox.Show("Sablonul a fost sters");
            }
		}
		
		/// <summary>
		/// Same validation and per-car overlap check as the template add, but it uses the
		/// h_from2/h_to2 pickers and the day sheet list def_fp.
		/// </summary>
		private void xpButton66_Click(object sender, System.EventArgs e) //add row in def_fp
		{
            if (progs_group.SelectedIndex < 0)
                MessageBox.Show("Nu ati ales nici un program.");
            
            else
                
                if (cars_group.SelectedIndex < 0)
                    MessageBox.Show("Nu ati ales nici o masina.");
                
                    else
                    
                        if (geofs_group.SelectedIndex < 0)
                            MessageBox.Show("Nu ati ales nici un geofencing.");
                    
                            else
                            
                                if (TimeToSeconds(TimeToStringMySQL(h_from2.Value)) >= TimeToSeconds(TimeToStringMySQL(h_to2.Value)))
                                    MessageBox.Show("Ora de incepere nu poate fi mai mare decat ora de terminare.");
                                else
                                {
                                    // The scan covers every row already in def_fp, including rows
                                    // merged in from a template.
                                    bool test = true;
                                    for (int i = 0; i < def_fp.Items.Count; ++i)
                                    {
                                        if (cars_group.Text == def_fp.Items[i].SubItems[1].Text && intersect(TimeToSeconds(TimeToStringMySQL(h_from2.Value)), TimeToSeconds(TimeToStringMySQL(h_to2.Value)), TimeToSeconds(def_fp.Items[i].SubItems[3].Text), TimeToSeconds(def_fp.Items[i].SubItems[4].Text)) > 0)
                                        {
                                            MessageBox.Show("Exista deja o combinatie cu aceeasi masina pe un interval de timp care se suprapune peste cel ales");
                                            test = false;
                                            break;
                                        }
                                    }
                                    if (test)
                                    {
                                        def_fp.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {
                                                                                                      progs_group.Text,
                                                                                                      cars_group.Text,
                                                                                                      geofs_group.Text,
                                                                                                      TimeToStringMySQL(h_from2.Value),
                                                                                                      TimeToStringMySQL(h_to2.Value)}, -1));
                                    }

                                }
		}
		
		private void xpButton67_Click(object sender, System.EventArgs e) //delete checked rows in def_fp
		{
            // Iterates from the end so that removing a checked row does not skip the row that
            // slides into its index.
            for (int i = def_fp.Items.Count - 1; i >= 0; --i)
                if (def_fp.Items[i].Checked)
                    def_fp.Items.RemoveAt(i);
		}
		
		/// <summary>
		/// Copies template rows into the day sheet one by one. Each row is checked against all
		/// current def_fp rows, including rows added earlier in this same loop, so two clashing
		/// template rows cannot both be merged.
		/// </summary>
		private void xpButton68_Click(object sender, System.EventArgs e) //add rows from temp_fp to def_fp
		{
            for (int i = 0; i < temp_fp.Items.Count; ++i)
            {
                bool test = true;
                for (int j = 0; j < def_fp.Items.Count; ++j)
                {
                    if (temp_fp.Items[i].SubItems[1].Text == def_fp.Items[j].SubItems[1].Text && intersect(TimeToSeconds(temp_fp.Items[i].SubItems[3].Text), TimeToSeconds(temp_fp.Items[i].SubItems[4].Text), TimeToSeconds(def_fp.Items[j].SubItems[3].Text), TimeToSeconds(def_fp.Items[j].SubItems[4].Text)) > 0)
                    {
                        MessageBox.Show("Linia " + (i + 1).ToString() + " din template este in contradictie cu linia " + (j + 1).ToString() + " din foaia de parcurs!\r\nLinia " + (i + 1).ToString() + " nu va fi adaugata.");
                        test = false;
                        break;
                    }
                }
                if (test)
                {
                    def_fp.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {
                            	    	    										  temp_fp.Items[i].SubItems[0].Text,
                            	    	    										  temp_fp.Items[i].SubItems[1].Text,
                            	    	    										  temp_fp.Items[i].SubItems[2].Text,
                            	    	    										  temp_fp.Items[i].SubItems[3].Text,
                            	    	    										  temp_fp.Items[i].SubItems[4].Text}, -1));
                }
            }
		}
		
		/// <summary>
		/// Toggles the day selection in the same way as the template toggle: "Sel" locks date_fp
		/// and loads points/fp/&lt;date&gt;.txt if it exists, and "Alt" unlocks the picker and
		/// resets it to now. def_fp is cleared in both cases.
		/// </summary>
		private void xpButton65_Click(object sender, System.EventArgs e)
		{
            def_fp.Items.Clear();
            if (xpButton65.Text == "Sel")
            {
                date_fp.Enabled = false;
                xpButton65.Text = "Alt";
                if (Directory.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp"))
                {
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp" + Path.DirectorySeparatorChar + DateToStringMySQL(date_fp.Value) + ".txt"))
                    {
                        StreamReader def_sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp" + Path.DirectorySeparatorChar + DateToStringMySQL(date_fp.Value) + ".txt");
                        string cnt = null;
                        string[] splited1;
                        while ((cnt = def_sr.ReadLine()) != null)
                        {
                            splited1 = cnt.Split('\t');
                            def_fp.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {splited1[0],
                                                                                        splited1[1],
                                                                                        splited1[2],
                                                                                        splited1[3],
                                                                                        splited1[4]}, -1));
                        }

                        def_sr.Close();
                    }
                }
                else
                {
                    // When the points/fp directory is missing it is created here, so a later day
                    // save can create its file in it.
                    Directory.CreateDirectory(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp");
                }
            }
            else
            {
                date_fp.Enabled = true;
                date_fp.Value = System.DateTime.Now;
                xpButton65.Text = "Sel";
            }

		}
		
		/// <summary>
		/// Writes def_fp to the file for the locked date in the five-column layout that the day
		/// loader reads. Any existing file for that date is replaced.
		/// </summary>
		private void xpButton63_Click(object sender, System.EventArgs e)
		{
            if (date_fp.Enabled == true)
            {
                MessageBox.Show("Nu ati ales nici o zi pentru a fi salvata (cu butonul Sel)");
            }
            else
            {
                using (StreamWriter freddisor = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp" + Path.DirectorySeparatorChar + DateToStringMySQL(date_fp.Value) + ".txt"))
                {
                    for (int i = 0; i < def_fp.Items.Count; ++i)
                    {
                        freddisor.WriteLine(def_fp.Items[i].SubItems[0].Text + "\t" + def_fp.Items[i].SubItems[1].Text + "\t" + def_fp.Items[i].SubItems[2].Text + "\t" + def_fp.Items[i].SubItems[3].Text + "\t" + def_fp.Items[i].SubItems[4].Text);
                        freddisor.Flush();
                    }
                    freddisor.Close();
                }
                MessageBox.Show("Ziua a fost salvata");
            }
		}
		
		/// <summary>
		/// After confirmation, deletes the program file and combo entry that match the typed name,
		/// clears the definition rows, and removes the same name from progs_group so it can no
		/// longer be picked for new sheet rows.
		/// </summary>
		private void xpButton54_Click(object sender, System.EventArgs e)
		{
            if (System.Windows.Forms.MessageBox.Show("Vreti intr-adevar sa stergeti acest program?", "My Application",
                        System.Windows.Forms.MessageBoxButtons.YesNo,
                        System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
            {
                for (int i = 0; i < def_cbx_progs.Items.Count; ++i)
                    if (def_cbx_progs.Items[i].ToString() == def_cbx_progs.Text)
                    {
                        if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe" + Path.DirectorySeparatorChar + def_cbx_progs.Text + ".txt"))
                            File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe" + Path.DirectorySeparatorChar + def_cbx_progs.Text + ".txt");
                        def_cbx_progs.Items.RemoveAt(i);
                        
                        def_progs.Items.Clear();
                    }
                for (int i = 0; i < progs_group.Items.Count; ++i)
                    if (progs_group.Items[i].ToString() == def_cbx_progs.Text)
                        progs_group.Items.RemoveAt(i);
                def_cbx_progs.Text = "";
                // The program selection toggle xpButton57 is reset to "SELECT" and the combo is
                // unlocked.
                xpButton57.Text = "SELECT";
                xpButton57.Enabled = true;
                def_cbx_progs.Enabled = true;
                MessageBox.Show("Programul a fost sters");
            }
		}
		
		/// <summary>
		/// Deletes the file for the date shown in date_fp, if one exists, then resets the date
		/// picker and unlocks it. Rows already shown in def_fp are left as they are.
		/// </summary>
		private void xpButton64_Click(object sender, System.EventArgs e)
		{
            if (System.Windows.Forms.MessageBox.Show("Vreti intr-adevar sa stergeti aceasta zi?", "My Application",
                       System.Windows.Forms.MessageBoxButtons.YesNo,
                       System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp" + Path.DirectorySeparatorChar + DateToStringMySQL(date_fp.Value) + ".txt"))
                    File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "fp" + Path.DirectorySeparatorChar + DateToStringMySQL(date_fp.Value) + ".txt");
                date_fp.Value = System.DateTime.Now;
                xpButton65.Text = "Sel";
                date_fp.Enabled = true;
                MessageBox.Show("Ziua a fost stearsa");
            }
		}
		
		/// <summary>
		/// Any change of date re-arms the day toggle, including the programmatic resets to the
		/// current time in the other handlers.
		/// </summary>
		private void date_fp_ValueChanged(object sender, System.EventArgs e)
		{
            xpButton65.Text = "Sel";
		}
		
		/// <summary>
		/// Opens the rapfp dialog for a single row built from the current selectors and the
		/// h_from1/h_to1 pickers.
		/// </summary>
		private void xpButton70_Click(object sender, System.EventArgs e)
		{
            // Times are reduced to seconds of the day. For example, 08:30:15 becomes 8*3600 +
            // 30*60 + 15 = 30615. Only a strictly later start is rejected here, so equal start and
            // end times pass this check, unlike in the add-row handlers.
            if (h_from1.Value.Hour * 3600 + h_from1.Value.Minute * 60 + h_from1.Value.Second > h_to1.Value.Hour * 3600 + h_to1.Value.Minute * 60 + h_to1.Value.Second)
            {
                MessageBox.Show("Ora de pornire este mai mare decat ora de sosire!");
                return;
            }

            if (progs_group.SelectedIndex < 0)
                MessageBox.Show("Nu ati ales nici un program.");

            else

                if (cars_group.SelectedIndex < 0)
                    MessageBox.Show("Nu ati ales nici o masina.");
                else
                    if (geofs_group.SelectedIndex < 0)
                        MessageBox.Show("Nu ati ales nici un geofencing.");
					else
					{
					    // The dialog receives this form and has its three lists emptied, so it
					    // shows only the one row added below. Its date comes from day1, not
					    // date_fp.
					    rapfp aux = new rapfp(this);
					    aux.def_fp.Items.Clear();
					    aux.def_stat.Items.Clear();
					    aux.def_progs.Items.Clear();
					    aux.day.Text = DateToStringMySQL(day1.Value);
					    aux.def_fp.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {
                                                                               	progs_group.Text,
                                                                               	cars_group.Text,
                                                                              	geofs_group.Text,
                                                                               	TimeToStringMySQL(h_from1.Value),
                                                                               	TimeToStringMySQL(h_to1.Value)}, -1));
					    // Shown modally, so this handler waits until the dialog is closed.
					    aux.ShowDialog();
                    }

		}
    }
}
