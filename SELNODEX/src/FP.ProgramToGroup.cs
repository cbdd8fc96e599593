/*
 * Turns the program chosen in def_cbx_progs into a group by writing its def_progs rows, with
 * coordinates converted through xy_from_latlon, to a tab-separated file in the points folder. It
 * then lists the name as a group, deletes the program's file under points/programe, and drops the
 * program from its lists. A disabled def_cbx_progs is taken to mean a program was selected. On
 * success the form is reset so another program can be chosen.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using AxShockwaveFlashObjects;
using Microsoft.Win32;

using Joaqs.UI; // xp components


namespace SELNODEX
{
    public partial class FP : System.Windows.Forms.Form
    {
        #region Group creation
        private void xpButton83_Click(object sender, System.EventArgs e)
        {
            // An enabled combo box means no program was selected, so nothing is written.
            if (def_cbx_progs.Enabled)
            {
                MessageBox.Show("Nu ati ales nici un program pentru a fi transformat in grup (cu butonul SELECT)");
            }
            else
            {

                int i;
                // Names are compared by exact, case-sensitive text. A match returns before any
                // file is created.
                for (i = 0; i < def_cbx_points.Items.Count; i++)
                {
                    if (def_cbx_progs.Text == def_cbx_points.Items[i].ToString())
                    {
                        MessageBox.Show("Exista deja un grup cu acest nume. Redenumiti grupul sau programul");
                        return;
                    }

                }

                double[] xy = null;
                // File.CreateText overwrites an existing file of this name, and throws if the
                // points folder is missing.
                StreamWriter outFile = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +"points" + Path.DirectorySeparatorChar + def_cbx_progs.Text + ".txt");
                try
                {
                    for (i = 0; i < def_progs.Items.Count; i++)
                    {
                        // Columns 3 and 4 are parsed with the current culture. Unreadable text
                        // makes Double.Parse throw, which leaves a partly written file and adds no
                        // group.
                        xy = xy_from_latlon(def_progs.Items[i].SubItems[1].Text, Double.Parse(def_progs.Items[i].SubItems[3].Text), Double.Parse(def_progs.Items[i].SubItems[4].Text));

                        // Columns 3 and 4 are replaced by xy[0] rounded to whole units and xy[1]
                        // rounded to one decimal. For example, 123.6 and 45.67 are written as 124
                        // and 45.7.
                        outFile.WriteLine(def_progs.Items[i].SubItems[0].Text + "\t" + def_progs.Items[i].SubItems[1].Text + "\t" + def_progs.Items[i].SubItems[2].Text + "\t" + Math.Round(xy[0],0) + "\t" + Math.Round(xy[1],1) + "\t" + def_progs.Items[i].SubItems[5].Text + "\t" + def_progs.Items[i].SubItems[6].Text + "\t" + def_progs.Items[i].SubItems[7].Text + "\t" + def_progs.Items[i].SubItems[8].Text);
                        outFile.Flush();
                    }
                }
                finally
                {
                    if (outFile != null)
                        outFile.Dispose();
                }		
                def_cbx_points.Items.Add(def_cbx_progs.Text);
                points_group.Items.Add(def_cbx_progs.Text);

                for (i = 0; i < def_cbx_progs.Items.Count; i++)
                    if (def_cbx_progs.Items[i].ToString() == def_cbx_progs.Text)
                    {
                        // The program's own file is deleted only if it exists. Its loaded rows are
                        // cleared because they now belong to the group.
                        if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +"points"+Path.DirectorySeparatorChar+"programe"+Path.DirectorySeparatorChar + def_cbx_progs.Text + ".txt"))
                        {
                            File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe" + Path.DirectorySeparatorChar + def_cbx_progs.Text + ".txt");
                        }
                        def_cbx_progs.Items.RemoveAt(i);
                    
                        def_progs.Items.Clear();
                    }

                for (i = 0; i < progs_group.Items.Count; i++)
                    if (progs_group.Items[i].ToString() == def_cbx_progs.Text)
                        progs_group.Items.RemoveAt(i);

                def_cbx_progs.Text = "";

                xpButton57.Text = "SELECT"; xpButton57.Enabled = true; def_cbx_progs.Enabled = true;
                MessageBox.Show("Programul a fost transformat in grup");
            }
        }
        #endregion
    }
}
