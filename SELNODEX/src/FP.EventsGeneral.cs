/*
 * Builds tab-separated scheduling rows in list boxes and keeps them in a text file.
 * add_zile_g_Click turns the interval list lb_ore_g into merged time ranges and pairs each range
 * with every checked day in lb_zile_g. add_sinteza_g_Click then crosses those day rows with the
 * car and driver lists into lb_sinteza_g, once per checked category, so lb_zile_g must be filled
 * first. The save and view handlers overwrite and reload lb_sinteza_g from conflicte/generale.txt
 * under the current directory. The remaining handlers fill list boxes from combo boxes, skipping
 * exact duplicates and rejecting text shorter than two characters.
 */
using System;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace SELNODEX
{
	public partial class FP: System.Windows.Forms.Form
	{
        #region //generale
        /// <summary>
        /// Rows in lb_ore_g have the form "start\tend\tflag": flag "1" adds the range and flag "0"
        /// removes it from the day. Included ranges are unioned, and the day left over after
        /// removing every excluded range is added to them. Overlapping or touching results are then
        /// merged and written back to lb_ore_g, all flagged "1". Each surviving range is then
        /// appended to lb_zile_g once for every checked day.
        /// </summary>
        private void add_zile_g_Click(object sender, System.EventArgs e)
        {
            // Without a checked day, no row could be produced, so the handler stops before
            // changing lb_ore_g.
            if (lst_zile_g.CheckedItems.Count < 1)
            {
                MessageBox.Show("Nu ati selectat nici o zi");
                return;
            }
            // With no ranges given, the whole day is used, and chb_io_g decides whether it is
            // included or excluded. If excluded, its complement is empty, so lb_ore_g ends up
            // empty and nothing is added.
            if (lb_ore_g.Items.Count < 1)
            {
                lb_ore_g.Items.Add("00:00:00\t23:59:59\t" + (chb_io_g.Checked ? "1" : "0"));
            }
            // sirsec collects ";lo,hi" pieces. sirexc starts as null, meaning no exclusion has
            // been seen yet, which differs from "", meaning the exclusions leave no free time.
            string sirsec = "";
            string sirexc = null;
            for (int i = 0; i < lb_ore_g.Items.Count; i++)
            {
                // Items are split on tabs, so v[0], v[1] and v[2] rely on the three-field row
                // format built in this handler.
                string[] v = lb_ore_g.Items[i].ToString().Split('\t');
                if (v[2] == "1")
                {
                    sirsec += ";" + TimeToSeconds(v[0]) + "," + TimeToSeconds(v[1]);
                }
                else
                {
                    // The complement of an excluded range within the day has three shapes: only
                    // the tail when it starts at midnight, only the head when it ends at 23:59:59,
                    // or both head and tail otherwise. Excluding the full day gives an empty
                    // complement.
                    string compl = "";
                    if (v[0] == "00:00:00")
                    {
                        if (v[1] != "23:59:59")
                        {
                            compl += ";" + TimeToSeconds(v[1]) + "," + TimeToSeconds("23:59:59");
                        }
                    }
                    else
                    {
                        if (v[1] == "23:59:59")
                        {
                            compl += ";" + TimeToSeconds("00:00:00") + "," + TimeToSeconds(v[0]);
                        }
                        else
                        {
                            compl += ";" + TimeToSeconds("00:00:00") + "," + TimeToSeconds(v[0]) + ";" + TimeToSeconds(v[1]) + "," + TimeToSeconds("23:59:59");
                        }
                    }
                    // Intersecting the complements keeps only time outside every excluded range.
                    // For example, excluding 09:00:00-17:00:00 and 12:00:00-20:00:00 leaves
                    // 00:00:00-09:00:00 and 20:00:00-23:59:59.
                    sirexc = Intersecteaza(sirexc, compl);
                }
            }
            // Free time from the exclusions is unioned with the included ranges. Any overlap
            // between them is resolved by the merge below.
            if (sirexc != null) sirsec += sirexc;
            // The list is cleared even when nothing survives, so an all-excluded day leaves
            // lb_ore_g empty and adds no day rows.
            lb_ore_g.Items.Clear();
            if (sirsec.Length > 1)
            {
                // Every piece starts with ";", so the first character is dropped before splitting.
                // The Length > 1 check skips the case where no piece was collected.
                sirsec = sirsec.Substring(1);
                string[] ss = sirsec.Split(';');
                // Row 0 holds the start, row 1 the end, and row 2 marks whether the entry is still
                // live (1) or has been absorbed into another (0).
                int[,] sc = new int[3, ss.Length];
                for (int i = 0; i < ss.Length; i++)
                {
                    sc[0, i] = int.Parse(ss[i].Substring(0, ss[i].IndexOf(",")));
                    sc[1, i] = int.Parse(ss[i].Substring(ss[i].IndexOf(",") + 1));
                    sc[2, i] = 1;
                }

                bool ok = true;
                // Passes repeat until one makes no merge, because widening entry i can make it
                // overlap an entry it was already compared with. The <= test also joins touching
                // ranges: 08:00:00-12:00:00 and 12:00:00-15:00:00 become 08:00:00-15:00:00.
                while (ok)
                {
                    ok = false;
                    for (int i = 0; i < ss.Length; i++)
                    {
                        if (sc[2, i] == 1)
                        {
                            for (int j = i + 1; j < ss.Length; j++)
                            {
                                if ((sc[2, j] == 1) && (Math.Max(sc[0, i], sc[0, j]) <= Math.Min(sc[1, i], sc[1, j])))
                                {
                                    sc[0, i] = Math.Min(sc[0, i], sc[0, j]);
                                    sc[1, i] = Math.Max(sc[1, i], sc[1, j]);
                                    sc[2, j] = 0;
                                    ok = true;
                                }
                            }
                        }
                    }
                }
                // Surviving entries are written in their original positions, not sorted by start
                // time.
                for (int i = 0; i < ss.Length; i++)
                    if (sc[2, i] == 1)
                        lb_ore_g.Items.Add(SecondsToTime(sc[0, i]) + "\t" + SecondsToTime(sc[1, i]) + "\t1");
            }
            // The day label is the first subitem text of the checked entry. A row is skipped only
            // when the identical "day\tstart\tend\t1" string is already in lb_zile_g.
            for (int i = 0; i < lst_zile_g.Items.Count; i++)
            {
                if (lst_zile_g.Items[i].Checked)
                {
                    for (int j = 0; j < lb_ore_g.Items.Count; j++)
                    {
                        bool ok = true;
                        foreach (object t in lb_zile_g.Items)
                        {
                            if (t.Equals(lst_zile_g.Items[i].SubItems[0].Text + "\t" + lb_ore_g.Items[j].ToString()))
                            {
                                ok = false;
                                break;
                            }
                        }
                        if (ok)
                        {
                            lb_zile_g.Items.Add(lst_zile_g.Items[i].SubItems[0].Text + "\t" + lb_ore_g.Items[j].ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes two ";"-separated lists of "lo,hi" pairs and returns every pairwise overlap in the
        /// same format, each prefixed by ";". Empty pieces are ignored, so a leading ";" is
        /// harmless. If b has no pieces, the result is "".
        /// </summary>
        private static string Intersecteaza(string a, string b)
        {
            // A null first list means no constraint has been applied yet, so the second list is
            // returned unchanged.
            if (a == null) return b;
            string r = "";
            foreach (string x in a.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                foreach (string y in b.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] p = x.Split(',');
                    string[] q = y.Split(',');
                    int lo = Math.Max(int.Parse(p[0]), int.Parse(q[0]));
                    int hi = Math.Min(int.Parse(p[1]), int.Parse(q[1]));
                    // Only overlaps with lo strictly below hi are kept, so ranges that merely
                    // touch or do not meet add nothing.
                    if (lo < hi) r += ";" + lo + "," + hi;
                }
            }
            return r;
        }

        /// <summary>
        /// Removes only the selected row. Nothing is done when no row is selected.
        /// </summary>
        private void del_zile_g_Click(object sender, System.EventArgs e)
        {
            if (lb_zile_g.SelectedIndex > -1)
                lb_zile_g.Items.RemoveAt(lb_zile_g.SelectedIndex);
        }

        /// <summary>
        /// Every row of lb_zile_g is combined with every car and every driver, once per checked
        /// category. Each result is "CAT\tvalue\tday\tstart\tend\t1\tcar\tdriver" and is added only
        /// if that exact string is absent. For example, two day rows, three cars and no drivers
        /// give six rows for each checked category.
        /// </summary>
        private void add_sinteza_g_Click(object sender, System.EventArgs e)
        {
            // Items are joined with tabs and split back. "-" stands in for an empty list so the
            // split still yields one element and the product is not empty.
            string masini = "";
            string soferi = "";
            for (int i = 0; i < lb_masini_g.Items.Count; i++)
            {
                if (masini.Length > 0)
                {
                    masini += "\t" + lb_masini_g.Items[i].ToString();
                }
                else
                {
                    masini = lb_masini_g.Items[i].ToString();
                }
            }
            if (masini.Length == 0)
                masini = "-";
            for (int i = 0; i < lb_soferi_g.Items.Count; i++)
            {
                if (soferi.Length > 0)
                {
                    soferi += "\t" + lb_soferi_g.Items[i].ToString();
                }
                else
                {
                    soferi = lb_soferi_g.Items[i].ToString();
                }
            }
            if (soferi.Length == 0)
                soferi = "-";
            string[] v = masini.Split('\t');
            string[] s = soferi.Split('\t');
            // The numeric control value becomes the second field, as shown by its ToString text.
            if (chb_vl.Checked)
            {
                for (int i = 0; i < lb_zile_g.Items.Count; i++)
                {
                    for (int j = 0; j < v.Length; j++)
                    {
                        for (int k = 0; k < s.Length; k++)
                        {
                            bool ok = true;
                            foreach (object n in lb_sinteza_g.Items)
                            {
                                object o = n;
                                if (o.Equals("VL\t" + nud_vl.Value.ToString() + "\t" + lb_zile_g.Items[i].ToString() + "\t" + v[j] + "\t" + s[k]))
                                {
                                    ok = false;
                                    break;
                                }
                            }
                            if (ok)
                            {
                                lb_sinteza_g.Items.Add("VL\t" + nud_vl.Value.ToString() + "\t" + lb_zile_g.Items[i].ToString() + "\t" + v[j] + "\t" + s[k]);
                            }
                        }
                    }
                }
            }
            // This block matches the VL block but uses the VMA tag and nud_vma.
            if (chb_vma.Checked)
            {
                for (int i = 0; i < lb_zile_g.Items.Count; i++)
                {
                    for (int j = 0; j < v.Length; j++)
                    {
                        for (int k = 0; k < s.Length; k++)
                        {
                            bool ok = true;
                            foreach (object n in lb_sinteza_g.Items)
                            {
                                object o = n;
                                if (o.Equals("VMA\t" + nud_vma.Value.ToString() + "\t" + lb_zile_g.Items[i].ToString() + "\t" + v[j] + "\t" + s[k]))
                                {
                                    ok = false;
                                    break;
                                }
                            }
                            if (ok)
                            {
                                lb_sinteza_g.Items.Add("VMA\t" + nud_vma.Value.ToString() + "\t" + lb_zile_g.Items[i].ToString() + "\t" + v[j] + "\t" + s[k]);
                            }
                        }
                    }
                }
            }
            // This block matches the VL block but uses the DMS tag and nud_dms.
            if (chb_dms.Checked)
            {
                for (int i = 0; i < lb_zile_g.Items.Count; i++)
                {
                    for (int j = 0; j < v.Length; j++)
                    {
                        for (int k = 0; k < s.Length; k++)
                        {
                            bool ok = true;
                            foreach (object n in lb_sinteza_g.Items)
                            {
                                object o = n;
                                if (o.Equals("DMS\t" + nud_dms.Value.ToString() + "\t" + lb_zile_g.Items[i].ToString() + "\t" + v[j] + "\t" + s[k]))
                                {
                                    ok = false;
                                    break;
                                }
                            }
                            if (ok)
                            {
                                lb_sinteza_g.Items.Add("DMS\t" + nud_dms.Value.ToString() + "\t" + lb_zile_g.Items[i].ToString() + "\t" + v[j] + "\t" + s[k]);
                            }
                        }
                    }
                }
            }
            // DEP has no numeric control, so "-" fills the value field and keeps the same field
            // count as the other categories.
            if (chb_dep.Checked)
            {
                for (int i = 0; i < lb_zile_g.Items.Count; i++)
                {
                    for (int j = 0; j < v.Length; j++)
                    {
                        for (int k = 0; k < s.Length; k++)
                        {
                            bool ok = true;
                            foreach (object n in lb_sinteza_g.Items)
                            {
                                object o = n;
                                if (o.Equals("DEP\t-\t" + lb_zile_g.Items[i].ToString() + "\t" + v[j] + "\t" + s[k]))
                                {
                                    ok = false;
                                    break;
                                }
                            }
                            if (ok)
                            {
                                lb_sinteza_g.Items.Add("DEP\t-\t" + lb_zile_g.Items[i].ToString() + "\t" + v[j] + "\t" + s[k]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes only the selected summary row. Nothing is done when no row is selected.
        /// </summary>
        private void del_sinteza_g_Click(object sender, System.EventArgs e)
        {
            if (lb_sinteza_g.SelectedIndex > -1)
                lb_sinteza_g.Items.RemoveAt(lb_sinteza_g.SelectedIndex);
        }

        /// <summary>
        /// Only the in-memory list is emptied. The file keeps its contents until the next save.
        /// </summary>
        private void clear_sinteza_g_Click(object sender, System.EventArgs e)
        {
            lb_sinteza_g.Items.Clear();
        }

        /// <summary>
        /// The list is cleared first, so a missing file leaves it empty after the message is shown.
        /// </summary>
        private void view_sinteza_g_Click(object sender, System.EventArgs e)
        {
            lb_sinteza_g.Items.Clear();
            if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "generale.txt"))
            {
                MessageBox.Show("Fisierul generale.txt din directorul conflicte a fost sters, mutat sau redenumit\r\nPana la remedierea situatiei nu puteti lucra cu conflicte generale");
            }
            else
            {
                // Each line becomes one item verbatim, with no parsing or validation of the
                // tab-separated fields.
                StreamReader f = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "generale.txt");
                string line;
                while ((line = f.ReadLine()) != null)
                {
                    lb_sinteza_g.Items.Add(line);
                }
                // The reader is closed only after every line is read. An exception during reading
                // skips this call.
                f.Close();
            }
        }

        /// <summary>
        /// Writes every lb_sinteza_g item as one line, replacing the previous file.
        /// </summary>
        private void save_sinteza_g_Click(object sender, System.EventArgs e)
        {
            // The folder is created when missing, so a first save works on a fresh install where
            // view_sinteza_g would report the file as absent.
            if (!Directory.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte"))
                Directory.CreateDirectory(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte");
            // CreateText truncates any existing generale.txt, so rows that are not in the list are
            // lost.
            StreamWriter wf1 = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "generale.txt");
            try
            {
                for (int k = 0; k < lb_sinteza_g.Items.Count; k++)
                {
                    wf1.WriteLine(lb_sinteza_g.Items[k].ToString());
                    // Flushing after every line pushes each row to the file as it is written
                    // instead of only when the writer is disposed.
                    wf1.Flush();
                }
            }
            finally
            {
                // Disposing in finally closes the file even if a write throws. The confirmation
                // message below is then skipped.
                if (wf1 != null) ((IDisposable)wf1).Dispose();
            }
            MessageBox.Show("Datele au fost salvate");
        }
        #endregion

        #region //foi
        /// <summary>
        /// Adds a "car\tzone" pair to lb_zonefoi when both fields are filled and the exact pair is
        /// not already listed.
        /// </summary>
        private void button25_Click(object sender, System.EventArgs e)
        {
            // A text of zero or one character counts as no choice.
            if (zonefoi.Text.Length < 2)
            {
                MessageBox.Show("Nu ati ales nici o zona");
                return;
            }
            if (cmb_masfoi.Text.Length < 2)
            {
                MessageBox.Show("Nu ati ales nici o masina");
                return;
            }
            // The duplicate check compares the full tab-joined string, so the same car with
            // another zone is still accepted.
            foreach (object t in lb_zonefoi.Items)
            {
                if (t.Equals(cmb_masfoi.Text + "\t" + zonefoi.Text))
                {
                    return;
                }
            }
            lb_zonefoi.Items.Add(cmb_masfoi.Text + "\t" + zonefoi.Text);
        }

        /// <summary>
        /// Deletes only the selected pair. Nothing is done when no row is selected.
        /// </summary>
        private void button26_Click(object sender, System.EventArgs e)
        {
            if (lb_zonefoi.SelectedIndex > -1) lb_zonefoi.Items.RemoveAt(lb_zonefoi.SelectedIndex);
        }
        #endregion

        #region //planif
        /// <summary>
        /// The check, the duplicate skip and the add repeat for each list pair below. Only the
        /// combo box and list box names change.
        /// </summary>
        private void add_masini_p_Click(object sender, System.EventArgs e)
        {
            if (cbx_masini_p.Text.Length < 2)
            {
                MessageBox.Show("Nu ati ales nici o masina");
                return;
            }
            foreach (object t in lb_masini_p.Items)
            {
                if (t.Equals(cbx_masini_p.Text))
                {
                    return;
                }
            }
            lb_masini_p.Items.Add(cbx_masini_p.Text);
        }

        /// <summary>
        /// Each delete handler removes just the selected row and ignores the click when nothing is
        /// selected.
        /// </summary>
        private void del_masini_p_Click(object sender, System.EventArgs e)
        {
            if (lb_masini_p.SelectedIndex > -1) lb_masini_p.Items.RemoveAt(lb_masini_p.SelectedIndex);
        }

        private void add_soferi_p_Click(object sender, System.EventArgs e)
        {
            if (cbx_soferi_p.Text.Length < 2)
            {
                MessageBox.Show("Nu ati ales nici un sofer");
                return;
            }
            foreach (object t in lb_soferi_p.Items)
            {
                if (t.Equals(cbx_soferi_p.Text))
                {
                    return;
                }
            }
            lb_soferi_p.Items.Add(cbx_soferi_p.Text);
        }

        private void del_soferi_p_Click(object sender, System.EventArgs e)
        {
            if (lb_soferi_p.SelectedIndex > -1) lb_soferi_p.Items.RemoveAt(lb_soferi_p.SelectedIndex);
        }
        #endregion

        #region //zile fara sofisi
        /// <summary>
        /// Same add pattern, filling lb_masini_z from cbx_masini_z.
        /// </summary>
        private void add_masini_z_Click(object sender, System.EventArgs e)
        {
            if (cbx_masini_z.Text.Length < 2)
            {
                MessageBox.Show("Nu ati ales nici o masina");
                return;
            }
            foreach (object t in lb_masini_z.Items)
            {
                if (t.Equals(cbx_masini_z.Text))
                {
                    return;
                }
            }
            lb_masini_z.Items.Add(cbx_masini_z.Text);
        }

        private void del_masini_z_Click(object sender, System.EventArgs e)
        {
            if (lb_masini_z.SelectedIndex > -1) lb_masini_z.Items.RemoveAt(lb_masini_z.SelectedIndex);
        }

        private void add_soferi_z_Click(object sender, System.EventArgs e)
        {
            if (cbx_soferi_z.Text.Length < 2)
            {
                MessageBox.Show("Nu ati ales nici un sofer");
                return;
            }
            foreach (object t in lb_soferi_z.Items)
            {
                if (t.Equals(cbx_soferi_z.Text))
                {
                    return;
                }
            }
            lb_soferi_z.Items.Add(cbx_soferi_z.Text);
        }

        private void del_soferi_z_Click(object sender, System.EventArgs e)
        {
            if (lb_soferi_z.SelectedIndex > -1) lb_soferi_z.Items.RemoveAt(lb_soferi_z.SelectedIndex);
        }
        #endregion

        #region //ignora logout
        /// <summary>
        /// Same add pattern, filling lb_masini_io from cbx_masini_io.
        /// </summary>
        private void add_masini_io_Click(object sender, System.EventArgs e)
        {
            if (cbx_masini_io.Text.Length < 2)
            {
                MessageBox.Show("Nu ati ales nici o masina");
                return;
            }
            foreach (object t in lb_masini_io.Items)
            {
                if (t.Equals(cbx_masini_io.Text))
                {
                    return;
                }
            }
            lb_masini_io.Items.Add(cbx_masini_io.Text);
        }

        private void del_masini_io_Click(object sender, System.EventArgs e)
        {
            if (lb_masini_io.SelectedIndex > -1) lb_masini_io.Items.RemoveAt(lb_masini_io.SelectedIndex);
        }

        private void add_soferi_io_Click(object sender, System.EventArgs e)
        {
            if (cbx_soferi_io.Text.Length < 2)
            {
                MessageBox.Show("Nu ati ales nici un sofer");
                return;
            }
            foreach (object t in lb_soferi_io.Items)
            {
                if (t.Equals(cbx_soferi_io.Text))
                {
                    return;
                }
            }
            lb_soferi_io.Items.Add(cbx_soferi_io.Text);
        }

        private void del_soferi_io_Click(object sender, System.EventArgs e)
        {
            if (lb_soferi_io.SelectedIndex > -1) lb_soferi_io.Items.RemoveAt(lb_soferi_io.SelectedIndex);
        }
        #endregion

        #region //perioadele generale
        /// <summary>
        /// Cars listed here are the ones add_sinteza_g_Click crosses with day rows, so an empty
        /// list gives rows with "-" as the car.
        /// </summary>
        private void add_masini_g_Click(object sender, System.EventArgs e)
        {
            if (cbx_masini_g.Text.Length < 2)
            {
                MessageBox.Show("Nu ati ales nici o masina");
                return;
            }
            foreach (object t in lb_masini_g.Items)
            {
                if (t.Equals(cbx_masini_g.Text))
                {
                    return;
                }
            }
            lb_masini_g.Items.Add(cbx_masini_g.Text);
        }

        private void del_masini_g_Click(object sender, System.EventArgs e)
        {
            if (lb_masini_g.SelectedIndex > -1) lb_masini_g.Items.RemoveAt(lb_masini_g.SelectedIndex);
        }

        /// <summary>
        /// Drivers listed here feed add_sinteza_g_Click in the same way, with "-" used when the
        /// list is empty.
        /// </summary>
        private void add_soferi_g_Click(object sender, System.EventArgs e)
        {
            if (cbx_soferi_g.Text.Length < 2)
            {
                MessageBox.Show("Nu ati ales nici un sofer");
                return;
            }
            foreach (object t in lb_soferi_g.Items)
            {
                if (t.Equals(cbx_soferi_g.Text))
                {
                    return;
                }
            }
            lb_soferi_g.Items.Add(cbx_soferi_g.Text);
        }

        private void del_soferi_g_Click(object sender, System.EventArgs e)
        {
            if (lb_soferi_g.SelectedIndex > -1) lb_soferi_g.Items.RemoveAt(lb_soferi_g.SelectedIndex);
        }
        #endregion
    }
}
