/*
 * Event handlers on the Programe_centrale form that manage central-program templates and the point
 * list of the program being edited. A template is a text file under sabloane/central_programs with
 * one row per temp_point_p item and nine tab-separated columns. Saving writes that file and then,
 * for each of two servers that getidtprog flags, either re-uploads it under its known id or
 * registers it through addtprog.php and uploads it under the id the reply returns. Deleting asks
 * the flagged servers to drop the template and removes the local file only after a positive reply.
 * The def_progs handlers add, remove and reorder rows, and button6 refreshes every saved file
 * under points/programe_centrale from allpoints_p. xpButton1 fills an advanced_progsgroup_centrale
 * dialog with geofences, point types and maps, then shows it.
 */
using System;
using System.IO;
using System.Resources;
using System.Web;
using System.Windows.Forms;
namespace SELNODEX
{
    public partial class Programe_centrale : System.Windows.Forms.Form
    {
        /// <summary>
        /// The handler treats an enabled temp_cbx_prog as meaning no template has been picked, so
        /// it refuses to save in that state.
        /// </summary>
        private void xpButton48_Click(object sender, System.EventArgs e)
        {
            if (temp_cbx_prog.Enabled)
            {
                System.Windows.Forms.MessageBox.Show("Nu ati ales nici un sablon");
            }
            else
            {
                // CreateText overwrites any existing template of the same name. The path is built
                // from the current working directory, so it depends on where the process was
                // started.
                System.IO.StreamWriter tFile = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "sabloane" + System.IO.Path.DirectorySeparatorChar + "central_programs" + System.IO.Path.DirectorySeparatorChar + temp_cbx_prog.Text + ".txt");
                try
                {
                    for (int i = 0; i < temp_point_p.Items.Count; i++)
                    {
                        tFile.WriteLine(temp_point_p.Items[i].SubItems[0].Text + "\t" + temp_point_p.Items[i].SubItems[1].Text + "\t" + temp_point_p.Items[i].SubItems[2].Text + "\t" + temp_point_p.Items[i].SubItems[3].Text + "\t" + temp_point_p.Items[i].SubItems[4].Text + "\t" + temp_point_p.Items[i].SubItems[5].Text + "\t" + temp_point_p.Items[i].SubItems[6].Text + "\t" + temp_point_p.Items[i].SubItems[7].Text + "\t" + temp_point_p.Items[i].SubItems[8].Text);
                        tFile.Flush();
                    }
                }
                finally
                {
                    // The writer is disposed even when a row throws, so the file handle is
                    // released before the File.Copy calls below read the same file.
                    if (tFile != null) ((System.IDisposable)tFile).Dispose();
                }
                // yepp stays true only when the typed name equals no existing entry. The
                // comparison is exact and case-sensitive, so "Tpl" is added even if "tpl" is
                // already listed.
                bool yepp = true;
                for (int i = 0; i < temp_cbx_prog.Items.Count; i++)
                {
                    if (temp_cbx_prog.Text == temp_cbx_prog.Items[i].ToString())
                    {
                        yepp = false;
                        break;
                    }
                }
                if (yepp)
                {
                    temp_cbx_prog.Items.Add(temp_cbx_prog.Text);
                }
                // The code reads idtprogs as two id/flag pairs: [0] and [1] for the pb[1] server,
                // [2] and [3] for server_selnodex. A flag of "1" enables that server. Int32.Parse
                // throws FormatException if the id text is not an integer, and a negative id leads
                // to no action for that server.
                string[] idtprogs = getidtprog(temp_cbx_prog.Text);
                string res1 = "", res2 = "";
                // A positive id means the server already knows this template. The file is copied
                // into temp under the name "<id>.txt" and uploaded, so id "17" becomes
                // temp/17.txt.
                if (idtprogs[1] == "1")
                {
                    if (Int32.Parse(idtprogs[0]) > 0)
                    {
                        System.IO.File.Copy(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "sabloane" + System.IO.Path.DirectorySeparatorChar + "central_programs" + System.IO.Path.DirectorySeparatorChar + temp_cbx_prog.Text + ".txt", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + idtprogs[0] + ".txt", true);
                        // UploadFilesToRemoteUrl receives the file name and its folder separately.
                        // The copy must exist before the call, and it is deleted right after the
                        // call returns.
                        res1 = UploadFilesToRemoteUrl(this.pb[1] + "/central/upload.php?updir=tprograme", idtprogs[0] + ".txt", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp");
                        System.IO.File.Delete(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + idtprogs[0] + ".txt");
                        System.Windows.Forms.MessageBox.Show("The template was successfuly updated on your central server");
                    }
                    else if (Int32.Parse(idtprogs[0]) == 0)
                    {
                        // upsloggeofpuncte must hold at least two tab-separated fields. Field [0]
                        // is sent as user and field [1] as pass. With no tab, logg[1] throws
                        // IndexOutOfRangeException.
                        string[] logg = upsloggeofpuncte.Split('\t');
                        res1 = postPage(this.pb[1] + "/central/addtprog.php", "nume=" + temp_cbx_prog.Text + "&firma=" + this.firma + "&user=" + logg[0] + "&pass=" + logg[1]);
                        // The new id is the text between the first "(" and the first ")" of the
                        // reply, so a reply of "OK(42)" gives hi_id "42" and uploads temp/42.txt.
                        // If the reply has no such pair, nothing is uploaded and no message is
                        // shown for this server.
                        if (res1.IndexOf("(") >= 0 && res1.IndexOf(")") > res1.IndexOf("("))
                        {
                            string hi_id = res1.Substring(res1.IndexOf("(") + 1, res1.IndexOf(")") - res1.IndexOf("(") - 1);
                            System.IO.File.Copy(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "sabloane" + System.IO.Path.DirectorySeparatorChar + "central_programs" + System.IO.Path.DirectorySeparatorChar + temp_cbx_prog.Text + ".txt", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + hi_id + ".txt", true);
                            res1 = UploadFilesToRemoteUrl(this.pb[1] + "/central/upload.php?updir=tprograme", hi_id + ".txt", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp");
                            System.IO.File.Delete(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + hi_id + ".txt");

                        }
                    }

                }
                // Same steps as above for the second server, with elements 2 and 3 and
                // server_selnodex as the base address.
                if (idtprogs[3] == "1")
                {
                    if (Int32.Parse(idtprogs[2]) > 0)
                    {
                        System.IO.File.Copy(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "sabloane" + System.IO.Path.DirectorySeparatorChar + "central_programs" + System.IO.Path.DirectorySeparatorChar + temp_cbx_prog.Text + ".txt", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + idtprogs[2] + ".txt", true);
                        res2 = UploadFilesToRemoteUrl(this.server_selnodex + "/central/upload.php?updir=tprograme", idtprogs[2] + ".txt", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp");
                        System.IO.File.Delete(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + idtprogs[2] + ".txt");
                        System.Windows.Forms.MessageBox.Show("The template was successfuly updated on central server");
                    }
                    else if (Int32.Parse(idtprogs[2]) == 0)
                    {
                        string[] logg = upsloggeofpuncte.Split('\t');
                        res2 = postPage(this.server_selnodex + "/central/addtprog.php", "nume=" + temp_cbx_prog.Text + "&firma=" + this.firma + "&user=" + logg[0] + "&pass=" + logg[1]);
                        if (res2.IndexOf("(") >= 0 && res2.IndexOf(")") > res2.IndexOf("("))
                        {
                            string hi_id = res2.Substring(res2.IndexOf("(") + 1, res2.IndexOf(")") - res2.IndexOf("(") - 1);
                            System.IO.File.Copy(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "sabloane" + System.IO.Path.DirectorySeparatorChar + "central_programs" + System.IO.Path.DirectorySeparatorChar + temp_cbx_prog.Text + ".txt", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + hi_id + ".txt", true);
                            res2 = UploadFilesToRemoteUrl(this.server_selnodex + "/central/upload.php?updir=tprograme", hi_id + ".txt", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp");
                            System.IO.File.Delete(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + hi_id + ".txt");

                        }
                    }

                }
                // This message is shown whenever the local file was written, whatever the two
                // servers replied.
                System.Windows.Forms.MessageBox.Show("Sablonul a fost salvat");
            }
        }
        /// <summary>
        /// The delete runs only after a Yes answer. It removes the combo entry whose text equals
        /// the typed name and clears temp_point_p. Server deletion and local file deletion follow
        /// only when the template file exists.
        /// </summary>
        private void xpButton49_Click(object sender, System.EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show("Vreti intr-adevar sa stergeti acest sablon?", "My Application", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                for (int i = 0; i < temp_cbx_prog.Items.Count; i++)
                    if (temp_cbx_prog.Items[i].ToString() == temp_cbx_prog.Text)
                    {
                        temp_cbx_prog.Items.RemoveAt(i);
                        temp_point_p.Items.Clear();
                        if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "sabloane" + System.IO.Path.DirectorySeparatorChar + "central_programs" + System.IO.Path.DirectorySeparatorChar + temp_cbx_prog.Text + ".txt"))
                        {
                            string[] idtprogs = getidtprog(temp_cbx_prog.Text);
                            string res = "";
                            // Each server is contacted only when its flag is "1" and its id is
                            // positive. The replies are joined with "SC:" and ",SP:" prefixes so a
                            // single string can be tested.
                            if (idtprogs[1] == "1" && Int32.Parse(idtprogs[0]) > 0)
                            {
                                res = "SC:" + postPage(this.pb[1] + "/central/deltprog.php", "idp=" + idtprogs[0]);
                            }
                            if (idtprogs[3] == "1" && Int32.Parse(idtprogs[2]) > 0)
                            {
                                res += ",SP:" + postPage(this.server_selnodex + "/central/deltprog.php", "idp=" + idtprogs[2]);
                            }
                            // One reply containing "R:DA" anywhere is enough, for example
                            // "SC:...,SP:R:DA". If neither server was contacted, res stays empty
                            // and the error path is taken. On return, the combo entry has already
                            // been removed and the list cleared, but the local file stays.
                            if (res.IndexOf("R:DA") >= 0)
                            {
                                System.IO.File.Delete(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "sabloane" + System.IO.Path.DirectorySeparatorChar + "central_programs" + System.IO.Path.DirectorySeparatorChar + temp_cbx_prog.Text + ".txt");
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("Eroare de comunicare cu serverele centrale!");
                                return;
                            }
                        }
                        // Clearing the name and re-enabling selp and temp_cbx_prog puts the form
                        // back in the state that xpButton48 treats as "no template chosen".
                        temp_cbx_prog.Text = "";
                        selp.Text = "Sel";
                        selp.Enabled = true;
                        temp_cbx_prog.Enabled = true;

                    }
                // This confirmation is shown even when no combo entry matched the typed name.
                System.Windows.Forms.MessageBox.Show("Sablonul a fost sters");
            }

        }
        /// <summary>
        /// The loop runs once per program name in def_cbx_progs. Each pass loads
        /// points/programe_centrale/&lt;name&gt;.txt into def_progs, patches columns 3 and 4 from
        /// allpoints_p, and writes the file back. Because def_progs is cleared each pass, it ends
        /// up holding the rows of the last program. A missing file makes OpenText throw
        /// FileNotFoundException.
        /// </summary>
        private void button6_Click(object sender, System.EventArgs e)
        {

            for (int j = 0; j < def_cbx_progs.Items.Count; j++)
            {
                def_progs.Items.Clear();
                string prog_centralelog = System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "points" + System.IO.Path.DirectorySeparatorChar + "programe_centrale" + System.IO.Path.DirectorySeparatorChar + def_cbx_progs.Items[j].ToString() + ".txt";
                System.IO.StreamReader gogFile = System.IO.File.OpenText(prog_centralelog);
                string logdir = null;
                while ((logdir = gogFile.ReadLine()) != null)
                {
                    string[] cplog = logdir.Split('\t');
                    // Each line must split into at least nine tab fields, or cplog[8] throws
                    // IndexOutOfRangeException. Any fields after the ninth are dropped when the
                    // file is rewritten.
                    def_progs.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { cplog[0], cplog[1], cplog[2], cplog[3], cplog[4], cplog[5], cplog[6], cplog[7], cplog[8] }));
                }
                gogFile.Close();
                for (int i = 0; i < def_progs.Items.Count; i++)
                {
                    for (int k = 0; k < this.allpoints_p.Items.Count; k++)
                    {
                        // A row matches a point only when columns 0, 1 and 2 are all equal. The
                        // first match wins, and rows with no match keep their old columns 3 and 4.
                        if (def_progs.Items[i].SubItems[0].Text == this.allpoints_p.Items[k].SubItems[0].Text && def_progs.Items[i].SubItems[1].Text == this.allpoints_p.Items[k].SubItems[1].Text && def_progs.Items[i].SubItems[2].Text == this.allpoints_p.Items[k].SubItems[2].Text)
                        {
                            def_progs.Items[i].SubItems[3].Text = this.allpoints_p.Items[k].SubItems[3].Text;
                            def_progs.Items[i].SubItems[4].Text = this.allpoints_p.Items[k].SubItems[4].Text;
                            break;
                        }
                    }
                }
                prog_centralelog = System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "points" + System.IO.Path.DirectorySeparatorChar + "programe_centrale" + System.IO.Path.DirectorySeparatorChar + def_cbx_progs.Items[j].ToString() + ".txt";
                // The rewrite overwrites the file that was just read, in the same nine-column
                // layout, so lines that were read are not lost.
                System.IO.StreamWriter tFile = System.IO.File.CreateText(prog_centralelog);
                try
                {
                    for (int i = 0; i < def_progs.Items.Count; i++)
                    {
                        tFile.WriteLine(def_progs.Items[i].SubItems[0].Text + "\t" + def_progs.Items[i].SubItems[1].Text + "\t" + def_progs.Items[i].SubItems[2].Text + "\t" + def_progs.Items[i].SubItems[3].Text + "\t" + def_progs.Items[i].SubItems[4].Text + "\t" + def_progs.Items[i].SubItems[5].Text + "\t" + def_progs.Items[i].SubItems[6].Text + "\t" + def_progs.Items[i].SubItems[7].Text + "\t" + def_progs.Items[i].SubItems[8].Text);
                        tFile.Flush();
                    }
                    tFile.Close();
                }
                finally
                {
                    if (tFile != null) ((System.IDisposable)tFile).Dispose();
                }
            }
        }
        /// <summary>
        /// Each checked allpoints_p row is copied with nine columns into def_progs. A row is
        /// skipped if def_progs already has one with the same columns 0 and 1, which is a looser
        /// key than the three columns button6 matches on.
        /// </summary>
        private void xpButton52_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < this.allpoints_p.Items.Count; i++)
                if (allpoints_p.Items[i].Checked)
                {
                    bool neg = true;
                    for (int j = 0; j < def_progs.Items.Count; j++)
                    {
                        if (this.allpoints_p.Items[i].SubItems[0].Text == def_progs.Items[j].SubItems[0].Text && this.allpoints_p.Items[i].SubItems[1].Text == def_progs.Items[j].SubItems[1].Text)
                        {
                            neg = false;
                            break;
                        }
                    }
                    if (neg)
                    {
                        this.def_progs.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { this.allpoints_p.Items[i].SubItems[0].Text, this.allpoints_p.Items[i].SubItems[1].Text, this.allpoints_p.Items[i].SubItems[2].Text, this.allpoints_p.Items[i].SubItems[3].Text, this.allpoints_p.Items[i].SubItems[4].Text, this.allpoints_p.Items[i].SubItems[5].Text, this.allpoints_p.Items[i].SubItems[6].Text, this.allpoints_p.Items[i].SubItems[7].Text, this.allpoints_p.Items[i].SubItems[8].Text }));
                    }
                }
        }
        private void xpButton56_Click(object sender, System.EventArgs e)
        {
            // The loop runs from the end, so RemoveAt never shifts rows still to be visited. With
            // rows 1 and 2 checked, removing 2 first leaves row 1 at its index.
            for (int i = def_progs.Items.Count - 1; i >= 0; i--)
                if (def_progs.Items[i].Checked)
                    def_progs.Items.RemoveAt(i);
        }
        /// <summary>
        /// Only the first selected index is used, and it must be above 0. The handler swaps the
        /// text of all nine subitems between that row and the one above, rather than moving the
        /// ListViewItem objects. Checked state and other item properties therefore stay with the
        /// position.
        /// </summary>
        private void xpButton50_Click(object sender, System.EventArgs e)
        {
            if (def_progs.SelectedItems.Count > 0 && def_progs.SelectedIndices[0] > 0)
            {
                int ItemIndex = def_progs.SelectedIndices[0];
                string[] s = new string[] { def_progs.Items[ItemIndex].SubItems[0].Text, def_progs.Items[ItemIndex].SubItems[1].Text, def_progs.Items[ItemIndex].SubItems[2].Text, def_progs.Items[ItemIndex].SubItems[3].Text, def_progs.Items[ItemIndex].SubItems[4].Text, def_progs.Items[ItemIndex].SubItems[5].Text, def_progs.Items[ItemIndex].SubItems[6].Text, def_progs.Items[ItemIndex].SubItems[7].Text, def_progs.Items[ItemIndex].SubItems[8].Text };
                def_progs.Items[ItemIndex].SubItems[0].Text = def_progs.Items[ItemIndex - 1].SubItems[0].Text;
                def_progs.Items[ItemIndex].SubItems[1].Text = def_progs.Items[ItemIndex - 1].SubItems[1].Text;
                def_progs.Items[ItemIndex].SubItems[2].Text = def_progs.Items[ItemIndex - 1].SubItems[2].Text;
                def_progs.Items[ItemIndex].SubItems[3].Text = def_progs.Items[ItemIndex - 1].SubItems[3].Text;
                def_progs.Items[ItemIndex].SubItems[4].Text = def_progs.Items[ItemIndex - 1].SubItems[4].Text;
                def_progs.Items[ItemIndex].SubItems[5].Text = def_progs.Items[ItemIndex - 1].SubItems[5].Text;
                def_progs.Items[ItemIndex].SubItems[6].Text = def_progs.Items[ItemIndex - 1].SubItems[6].Text;
                def_progs.Items[ItemIndex].SubItems[7].Text = def_progs.Items[ItemIndex - 1].SubItems[7].Text;
                def_progs.Items[ItemIndex].SubItems[8].Text = def_progs.Items[ItemIndex - 1].SubItems[8].Text;
                def_progs.Items[ItemIndex - 1].SubItems[0].Text = s[0];
                def_progs.Items[ItemIndex - 1].SubItems[1].Text = s[1];
                def_progs.Items[ItemIndex - 1].SubItems[2].Text = s[2];
                def_progs.Items[ItemIndex - 1].SubItems[3].Text = s[3];
                def_progs.Items[ItemIndex - 1].SubItems[4].Text = s[4];
                def_progs.Items[ItemIndex - 1].SubItems[5].Text = s[5];
                def_progs.Items[ItemIndex - 1].SubItems[6].Text = s[6];
                def_progs.Items[ItemIndex - 1].SubItems[7].Text = s[7];
                def_progs.Items[ItemIndex - 1].SubItems[8].Text = s[8];
                // The selection follows the moved text, so repeated clicks keep moving the same
                // row. With index 3 selected, rows 3 and 2 exchange text and row 2 becomes
                // selected.
                def_progs.Items[ItemIndex].Selected = false;
                def_progs.Items[ItemIndex - 1].Selected = true;
            }
        }
        /// <summary>
        /// This mirrors xpButton50 and moves the row down, so the selected index must be below
        /// Count - 1. With index 0 selected in a three-row list, rows 0 and 1 exchange text and row
        /// 1 becomes selected.
        /// </summary>
        private void xpButton62_Click(object sender, System.EventArgs e)
        {
            if (def_progs.SelectedItems.Count > 0 && def_progs.SelectedIndices[0] < def_progs.Items.Count - 1)
            {
                int ItemIndex = def_progs.SelectedIndices[0];
                string[] s = new string[] { def_progs.Items[ItemIndex].SubItems[0].Text, def_progs.Items[ItemIndex].SubItems[1].Text, def_progs.Items[ItemIndex].SubItems[2].Text, def_progs.Items[ItemIndex].SubItems[3].Text, def_progs.Items[ItemIndex].SubItems[4].Text, def_progs.Items[ItemIndex].SubItems[5].Text, def_progs.Items[ItemIndex].SubItems[6].Text, def_progs.Items[ItemIndex].SubItems[7].Text, def_progs.Items[ItemIndex].SubItems[8].Text };
                def_progs.Items[ItemIndex].SubItems[0].Text = def_progs.Items[ItemIndex + 1].SubItems[0].Text;
                def_progs.Items[ItemIndex].SubItems[1].Text = def_progs.Items[ItemIndex + 1].SubItems[1].Text;
                def_progs.Items[ItemIndex].SubItems[2].Text = def_progs.Items[ItemIndex + 1].SubItems[2].Text;
                def_progs.Items[ItemIndex].SubItems[3].Text = def_progs.Items[ItemIndex + 1].SubItems[3].Text;
                def_progs.Items[ItemIndex].SubItems[4].Text = def_progs.Items[ItemIndex + 1].SubItems[4].Text;
                def_progs.Items[ItemIndex].SubItems[5].Text = def_progs.Items[ItemIndex + 1].SubItems[5].Text;
                def_progs.Items[ItemIndex].SubItems[6].Text = def_progs.Items[ItemIndex + 1].SubItems[6].Text;
                def_progs.Items[ItemIndex].SubItems[7].Text = def_progs.Items[ItemIndex + 1].SubItems[7].Text;
                def_progs.Items[ItemIndex].SubItems[8].Text = def_progs.Items[ItemIndex + 1].SubItems[8].Text;
                def_progs.Items[ItemIndex + 1].SubItems[0].Text = s[0];
                def_progs.Items[ItemIndex + 1].SubItems[1].Text = s[1];
                def_progs.Items[ItemIndex + 1].SubItems[2].Text = s[2];
                def_progs.Items[ItemIndex + 1].SubItems[3].Text = s[3];
                def_progs.Items[ItemIndex + 1].SubItems[4].Text = s[4];
                def_progs.Items[ItemIndex + 1].SubItems[5].Text = s[5];
                def_progs.Items[ItemIndex + 1].SubItems[6].Text = s[6];
                def_progs.Items[ItemIndex + 1].SubItems[7].Text = s[7];
                def_progs.Items[ItemIndex + 1].SubItems[8].Text = s[8];
                def_progs.Items[ItemIndex].Selected = false;
                def_progs.Items[ItemIndex + 1].Selected = true;
            }
        }
        /// <summary>
        /// Every temp_point_p row is considered, checked or not, and the same column 0 and 1 key is
        /// used. Rows added earlier in this loop already count as present, so duplicates inside the
        /// template are added once.
        /// </summary>
        private void xpButton53_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < this.temp_point_p.Items.Count; i++)
            {
                bool neg = true;
                for (int j = 0; j < def_progs.Items.Count; j++)
                {
                    if (this.temp_point_p.Items[i].SubItems[0].Text == def_progs.Items[j].SubItems[0].Text && this.temp_point_p.Items[i].SubItems[1].Text == def_progs.Items[j].SubItems[1].Text)
                    {
                        neg = false;
                        break;
                    }
                }
                if (neg)
                {
                    this.def_progs.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { this.temp_point_p.Items[i].SubItems[0].Text, this.temp_point_p.Items[i].SubItems[1].Text, this.temp_point_p.Items[i].SubItems[2].Text, this.temp_point_p.Items[i].SubItems[3].Text, this.temp_point_p.Items[i].SubItems[4].Text, this.temp_point_p.Items[i].SubItems[5].Text, this.temp_point_p.Items[i].SubItems[6].Text, this.temp_point_p.Items[i].SubItems[7].Text, this.temp_point_p.Items[i].SubItems[8].Text }));
                }
            }
        }
        /// <summary>
        /// The dialog gets this form as its argument. Its geof, types and maps lists are refilled
        /// each time before it is shown.
        /// </summary>
        private void xpButton1_Click(object sender, EventArgs e)
        {
            var dr = new advanced_progsgroup_centrale(this);
            dr.geof.Items.Clear();
            // Both fields are reset before ProcessDirectory scans geofencing_centrale. georeze is
            // then read as ";"-separated entries, each tab-separated into [0] folder and [1] name.
            // Entries with fewer than two fields, such as an empty one after a trailing ";", are
            // skipped.
            georeze = "";
            georezeh = "";
            this.ProcessDirectory(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale", "tif", "");
            string[] fettxt = georeze.Split(';');
            for (int j = 0; j < fettxt.Length; j++)
            {
                string[] h = fettxt[j].Split('\t');
                if (h.Length > 1)
                {
                    string tt = "Area";
                    // An entry is typed "Line" when <folder>/<name>.lnl exists and "Area"
                    // otherwise. The fourth column is left empty.
                    if (File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + h[0] + System.IO.Path.DirectorySeparatorChar + h[1] + ".lnl"))
                        tt = "Line";
                    dr.geof.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { h[0], h[1], tt, "" }));
                }
            }
            dr.types.Items.Clear();
            // Only the first tab field of each line of image/puncte_definite_centrale.txt is
            // listed as a type.
            if (File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite_centrale.txt"))
            {
                System.IO.StreamReader gogFile = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite_centrale.txt");
                string logdir = null;
                while ((logdir = gogFile.ReadLine()) != null)
                {
                    string[] cplog = logdir.Split('\t');
                    dr.types.Items.Add(cplog[0]);
                }
                gogFile.Close();
            }
            else
            {
                MessageBox.Show("The puncte_definite.txt file was moved, removed or renamed unauthorised!");
                Close();
            }
            dr.maps.Items.Clear();
            // Each line of harti.txt is added verbatim as a map entry.
            string glfil = System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "harti.txt";
            if (File.Exists(glfil))
            {
                System.IO.StreamReader gogFile = System.IO.File.OpenText(glfil);
                string logdir = null;
                while ((logdir = gogFile.ReadLine()) != null)
                    dr.maps.Items.Add(logdir);
                gogFile.Close();
            }
            else
            {
                MessageBox.Show("The harti.txt file was moved, removed or renamed unauthorised!");
                Close();
            }
            // The lines of zone.txt go into the same maps list, after the lines of harti.txt.
            glfil = System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "zone.txt";
            if (File.Exists(glfil))
            {
                System.IO.StreamReader gogFile = System.IO.File.OpenText(glfil);
                string logdir = null;
                while ((logdir = gogFile.ReadLine()) != null)
                    dr.maps.Items.Add(logdir);
                gogFile.Close();
            }
            else
            {
                MessageBox.Show("The zone.txt file was moved, removed or renamed unauthorised!");
                Close();
            }
            // ShowDialog is modal, so this handler returns only after the dialog is closed.
            dr.ShowDialog();
        }


    }
}
