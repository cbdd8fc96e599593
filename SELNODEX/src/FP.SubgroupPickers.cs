/*
 * Rebuilds the item list of car14 to car17 whenever the matching subgrup box changes, using four
 * ListViews as lookup tables that link a group key to subgroup ids, subgroup ids to names, and
 * subgroup ids to car entries. The four handlers run the same steps and differ only in which grup,
 * subgrup and car boxes they read and write. The group key is the first ';'-separated field of the
 * ggdd entry at the grup box's selected index. Whenever the subgrup text is non-empty, the car box
 * is cleared, refilled, and finished with "Toate" appended and selected.
 */
namespace SELNODEX
{
using System;
using System.Windows.Forms;

public partial class FP : System.Windows.Forms.Form
{
    /// <summary>
    /// Subgroup rows: column 0 is the subgroup id that the other tables refer to, and column 1 is
    /// the name compared with the subgrup box text.
    /// </summary>
    private System.Windows.Forms.ListView lst_subgrupuri;
    /// <summary>
    /// Links groups to subgroups: column 0 is compared with the group key taken from ggdd, and
    /// column 1 is compared with subgroup ids.
    /// </summary>
    private System.Windows.Forms.ListView grupuri_subgrupuri;
    /// <summary>
    /// Links subgroups to car entries: column 0 is a subgroup id, and column 1 is the text added to
    /// the car boxes.
    /// </summary>
    private System.Windows.Forms.ListView subgrupuri_masini; 
    /// <summary>
    /// Only column 0 is read, and only when both the grup and the subgrup box show "Toate".
    /// </summary>
    private System.Windows.Forms.ListView lst_masini;      

    /// <summary>
    /// There are three boxes for each index from 14 to 17; each subgrupN handler reads grupN and
    /// subgrupN and rewrites only carN.
    /// </summary>
    private System.Windows.Forms.ComboBox car14;
    private System.Windows.Forms.ComboBox subgrup14;
    private System.Windows.Forms.ComboBox grup14;
    private System.Windows.Forms.ComboBox car15;
    private System.Windows.Forms.ComboBox subgrup15;
    private System.Windows.Forms.ComboBox grup15;
    private System.Windows.Forms.ComboBox car16;
    private System.Windows.Forms.ComboBox subgrup16;
    private System.Windows.Forms.ComboBox grup16;
    private System.Windows.Forms.ComboBox car17;
    private System.Windows.Forms.ComboBox subgrup17;
    private System.Windows.Forms.ComboBox grup17;

    /// <summary>
    /// An empty subgrup text leaves car14 as it is, so clearing the subgrup box does not wipe the
    /// current car list.
    /// </summary>
    private void subgrup14_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        if (subgrup14.Text.Length > 0)
        {
            int row;
            string aux;
            int sub;
            string[] car_list;
            int i;

            // Three cases: all groups with all subgroups, one group with all its subgroups, or one
            // named subgroup within one group.
            if (subgrup14.Text == "Toate")
            {
                if (grup14.Text == "Toate")
                {
                    // toate toate
                    car14.Items.Clear();
                    // No filtering happens here; every row of lst_masini is listed in table order.
                    for (row = 0; row < lst_masini.Items.Count; row++)
                        car14.Items.Add(lst_masini.Items[row].SubItems[0].Text);
                    car14.Items.Add("Toate");
                    car14.Text = "Toate";
                }
                else
                {
                    // toate nu-s toate
                    aux = "";
                    car14.Items.Clear();
                    // For every link row of the selected group, the car entries of the linked
                    // subgroup are gathered. An entry reached through two subgroups is kept once.
                    for (row = 0; row < grupuri_subgrupuri.Items.Count; row++)
                    {
                        if (grupuri_subgrupuri.Items[row].SubItems[0].Text == ggdd[grup14.SelectedIndex].Split(';')[0])
                        {
                            // Wrapping aux in tabs makes Contains compare whole entries. With aux
                            // "A\tB", candidate "B" matches "\tB\t" and is skipped, while "C" is
                            // appended with a leading tab, giving "A\tB\tC". The first entry gets
                            // no leading tab because aux is still empty.
                            for (sub = 0; sub < subgrupuri_masini.Items.Count; sub++)
                                if (subgrupuri_masini.Items[sub].SubItems[0].Text == grupuri_subgrupuri.Items[row].SubItems[1].Text)
                                    aux += (!("\t" + aux + "\t").Contains("\t" + subgrupuri_masini.Items[sub].SubItems[1].Text + "\t") ? (aux.Length > 0 ? "\t" : "") + subgrupuri_masini.Items[sub].SubItems[1].Text : "");
                        }
                    }
                    // Splits the tab-joined string back into one item per entry, in the order each
                    // was first seen.
                    car_list = aux.Split('\t');
                    for (i = 0; i < car_list.Length; i++)
                        car14.Items.Add(car_list[i]);
                    car14.Items.Add("Toate");
                    car14.Text = "Toate";
                }
            }
            else
            {
                car14.Items.Clear();
                // A subgroup name may appear in lst_subgrupuri more than once. A row counts only
                // if its id is also linked to the selected group, so a subgroup with the same name
                // in another group is ignored.
                for (row = 0; row < grupuri_subgrupuri.Items.Count; row++)
                {
                    if (grupuri_subgrupuri.Items[row].SubItems[0].Text == ggdd[grup14.SelectedIndex].Split(';')[0])
                    {
                        for (sub = 0; sub < lst_subgrupuri.Items.Count; sub++)
                            if (lst_subgrupuri.Items[sub].SubItems[1].Text == subgrup14.Text && grupuri_subgrupuri.Items[row].SubItems[1].Text == lst_subgrupuri.Items[sub].SubItems[0].Text)
                            {
                                // Unlike the all-subgroups case, these entries are not
                                // deduplicated. A car linked twice to a matched subgroup, or
                                // linked to two matched rows, is listed twice.
                                for (i = 0; i < subgrupuri_masini.Items.Count; i++)
                                    if (lst_subgrupuri.Items[sub].SubItems[0].Text == subgrupuri_masini.Items[i].SubItems[0].Text)
                                        car14.Items.Add(subgrupuri_masini.Items[i].SubItems[1].Text);
                            }
                    }
                }
                // "Toate" is added last and set as the text, so after any subgroup change the car
                // box starts on the all-cars choice.
                car14.Items.Add("Toate");
                car14.Text = "Toate";
            }
        }
    }

    /// <summary>
    /// Same steps as the subgrup14 handler, applied to grup15, subgrup15 and car15.
    /// </summary>
    private void subgrup15_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        if (subgrup15.Text.Length > 0)
        {
            int row;
            string aux;
            int sub;
            string[] car_list;
            int i;

            // The "Toate" checks are exact, case-sensitive string matches against the box text.
            if (subgrup15.Text == "Toate")
            {
                if (grup15.Text == "Toate")
                {
                    // toate toate
                    car15.Items.Clear();
                    for (row = 0; row < lst_masini.Items.Count; row++)
                        car15.Items.Add(lst_masini.Items[row].SubItems[0].Text);
                    car15.Items.Add("Toate");
                    car15.Text = "Toate";
                }
                else
                {
                    // toate nu-s toate
                    aux = "";
                    car15.Items.Clear();
                    for (row = 0; row < grupuri_subgrupuri.Items.Count; row++)
                    {
                        // The group key is recomputed from ggdd on every row of the outer loop. It
                        // gives the same value each time, because grup15's selection does not
                        // change during the handler.
                        if (grupuri_subgrupuri.Items[row].SubItems[0].Text == ggdd[grup15.SelectedIndex].Split(';')[0])
                        {
                            // aux starts empty on each call, so entries from an earlier selection
                            // cannot reach the new list.
                            for (sub = 0; sub < subgrupuri_masini.Items.Count; sub++)
                                if (subgrupuri_masini.Items[sub].SubItems[0].Text == grupuri_subgrupuri.Items[row].SubItems[1].Text)
                                    aux += (!("\t" + aux + "\t").Contains("\t" + subgrupuri_masini.Items[sub].SubItems[1].Text + "\t") ? (aux.Length > 0 ? "\t" : "") + subgrupuri_masini.Items[sub].SubItems[1].Text : "");
                        }
                    }
                    car_list = aux.Split('\t');
                    for (i = 0; i < car_list.Length; i++)
                        car15.Items.Add(car_list[i]);
                    car15.Items.Add("Toate");
                    car15.Text = "Toate";
                }
            }
            else
            {
                car15.Items.Clear();
                for (row = 0; row < grupuri_subgrupuri.Items.Count; row++)
                {
                    // grupuri_subgrupuri is scanned in full, so a group with several link rows
                    // contributes matches from each of them.
                    if (grupuri_subgrupuri.Items[row].SubItems[0].Text == ggdd[grup15.SelectedIndex].Split(';')[0])
                    {
                        for (sub = 0; sub < lst_subgrupuri.Items.Count; sub++)
                            if (lst_subgrupuri.Items[sub].SubItems[1].Text == subgrup15.Text && grupuri_subgrupuri.Items[row].SubItems[1].Text == lst_subgrupuri.Items[sub].SubItems[0].Text)
                            {
                                for (i = 0; i < subgrupuri_masini.Items.Count; i++)
                                    if (lst_subgrupuri.Items[sub].SubItems[0].Text == subgrupuri_masini.Items[i].SubItems[0].Text)
                                        car15.Items.Add(subgrupuri_masini.Items[i].SubItems[1].Text);
                            }
                    }
                }
                car15.Items.Add("Toate");
                car15.Text = "Toate";
            }
        }
    }

    /// <summary>
    /// Same steps as the subgrup14 handler, applied to grup16, subgrup16 and car16.
    /// </summary>
    private void subgrup16_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        if (subgrup16.Text.Length > 0)
        {
            int row;
            string aux;
            int sub;
            string[] car_list;
            int i;

            if (subgrup16.Text == "Toate")
            {
                if (grup16.Text == "Toate")
                {
                    // toate toate
                    car16.Items.Clear();
                    for (row = 0; row < lst_masini.Items.Count; row++)
                        car16.Items.Add(lst_masini.Items[row].SubItems[0].Text);
                    car16.Items.Add("Toate");
                    car16.Text = "Toate";
                }
                else
                {
                    // toate nu-s toate
                    aux = "";
                    car16.Items.Clear();
                    for (row = 0; row < grupuri_subgrupuri.Items.Count; row++)
                    {
                        // The string == comparison is ordinal, so the key must match column 0
                        // exactly, including case and surrounding spaces.
                        if (grupuri_subgrupuri.Items[row].SubItems[0].Text == ggdd[grup16.SelectedIndex].Split(';')[0])
                        {
                            for (sub = 0; sub < subgrupuri_masini.Items.Count; sub++)
                                if (subgrupuri_masini.Items[sub].SubItems[0].Text == grupuri_subgrupuri.Items[row].SubItems[1].Text)
                                    aux += (!("\t" + aux + "\t").Contains("\t" + subgrupuri_masini.Items[sub].SubItems[1].Text + "\t") ? (aux.Length > 0 ? "\t" : "") + subgrupuri_masini.Items[sub].SubItems[1].Text : "");
                        }
                    }
                    car_list = aux.Split('\t');
                    for (i = 0; i < car_list.Length; i++)
                        car16.Items.Add(car_list[i]);
                    car16.Items.Add("Toate");
                    car16.Text = "Toate";
                }
            }
            else
            {
                // car16 is cleared before refilling, so no items from the previous subgroup
                // remain.
                car16.Items.Clear();
                for (row = 0; row < grupuri_subgrupuri.Items.Count; row++)
                {
                    if (grupuri_subgrupuri.Items[row].SubItems[0].Text == ggdd[grup16.SelectedIndex].Split(';')[0])
                    {
                        for (sub = 0; sub < lst_subgrupuri.Items.Count; sub++)
                            if (lst_subgrupuri.Items[sub].SubItems[1].Text == subgrup16.Text && grupuri_subgrupuri.Items[row].SubItems[1].Text == lst_subgrupuri.Items[sub].SubItems[0].Text)
                            {
                                for (i = 0; i < subgrupuri_masini.Items.Count; i++)
                                    if (lst_subgrupuri.Items[sub].SubItems[0].Text == subgrupuri_masini.Items[i].SubItems[0].Text)
                                        car16.Items.Add(subgrupuri_masini.Items[i].SubItems[1].Text);
                            }
                    }
                }
                car16.Items.Add("Toate");
                car16.Text = "Toate";
            }
        }
    }

    /// <summary>
    /// Same steps as the subgrup14 handler, applied to grup17, subgrup17 and car17.
    /// </summary>
    private void subgrup17_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        if (subgrup17.Text.Length > 0)
        {
            int row;
            string aux;
            int sub;
            string[] car_list;
            int i;

            if (subgrup17.Text == "Toate")
            {
                // Only this combination uses lst_masini. Every other combination builds the list
                // from the link tables.
                if (grup17.Text == "Toate")
                {
                    // toate toate
                    car17.Items.Clear();
                    for (row = 0; row < lst_masini.Items.Count; row++)
                        car17.Items.Add(lst_masini.Items[row].SubItems[0].Text);
                    car17.Items.Add("Toate");
                    car17.Text = "Toate";
                }
                else
                {
                    // toate nu-s toate
                    aux = "";
                    car17.Items.Clear();
                    for (row = 0; row < grupuri_subgrupuri.Items.Count; row++)
                    {
                        // Unlike the both-"Toate" case, both branches that filter by group read
                        // ggdd through grup17.SelectedIndex, which ties the entry chosen in grup17
                        // to a position in ggdd.
                        if (grupuri_subgrupuri.Items[row].SubItems[0].Text == ggdd[grup17.SelectedIndex].Split(';')[0])
                        {
                            for (sub = 0; sub < subgrupuri_masini.Items.Count; sub++)
                                if (subgrupuri_masini.Items[sub].SubItems[0].Text == grupuri_subgrupuri.Items[row].SubItems[1].Text)
                                    aux += (!("\t" + aux + "\t").Contains("\t" + subgrupuri_masini.Items[sub].SubItems[1].Text + "\t") ? (aux.Length > 0 ? "\t" : "") + subgrupuri_masini.Items[sub].SubItems[1].Text : "");
                        }
                    }
                    car_list = aux.Split('\t');
                    for (i = 0; i < car_list.Length; i++)
                        car17.Items.Add(car_list[i]);
                    car17.Items.Add("Toate");
                    car17.Text = "Toate";
                }
            }
            else
            {
                car17.Items.Clear();
                for (row = 0; row < grupuri_subgrupuri.Items.Count; row++)
                {
                    // If the group has no link rows, or no subgroup id matches the selected name,
                    // car17 ends up holding only "Toate".
                    if (grupuri_subgrupuri.Items[row].SubItems[0].Text == ggdd[grup17.SelectedIndex].Split(';')[0])
                    {
                        for (sub = 0; sub < lst_subgrupuri.Items.Count; sub++)
                            if (lst_subgrupuri.Items[sub].SubItems[1].Text == subgrup17.Text && grupuri_subgrupuri.Items[row].SubItems[1].Text == lst_subgrupuri.Items[sub].SubItems[0].Text)
                            {
                                for (i = 0; i < subgrupuri_masini.Items.Count; i++)
                                    if (lst_subgrupuri.Items[sub].SubItems[0].Text == subgrupuri_masini.Items[i].SubItems[0].Text)
                                        car17.Items.Add(subgrupuri_masini.Items[i].SubItems[1].Text);
                            }
                    }
                }
                // The final "Toate" item is always appended, even after filtering, so the choice
                // of all entries stays available in every case.
                car17.Items.Add("Toate");
                car17.Text = "Toate";
            }
        }
    }
}
}
