/*
 * Double-clicking rows in several lists opens the view_points dialog with a map name and detail
 * strings taken from the chosen row, and the print buttons open FrmDateTiparire for whichever list
 * is on the current tab. The listView31 and listView32 handlers work only from grid text. The
 * treeList13 handler reads several tab-separated text files from a per-day folder under the
 * working directory. It finds the event's two coordinate values, picks a map whose bounds contain
 * them, then gathers matching client rows before filling the dialog. The print handlers pass a
 * list control, column settings and a title built from the tab's own from/to pickers.
 */
using System;
using System.IO;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Web;
using AxShockwaveFlashObjects;
using MsHtmHstInterop;
using mshtml;
using GlacialComponents.Controls;

namespace SELNODEX
{
    public partial class FP : Form
    {
        /// <summary>
        /// Opens view_points in "LM" mode for the selected listView31 row, using only that row's
        /// fifth sub-item, which holds '~'-separated fields.
        /// </summary>
        private void listView31_DoubleClick(object sender, System.EventArgs e)
        {
            // Double-clicking empty space leaves no selection, so nothing happens.
            if (listView31.SelectedItems.Count > 0)
            {

                view_points f = new view_points();
                // The map name is field 1 of the '~' split, so a sub-item with no '~' makes this
                // index throw before the dialog is built.
                f.harta = listView31.SelectedItems[0].SubItems[4].Text.Split('~')[1];
                f.tip = "LM";
                // The dialog gets the whole sub-item text, so the map name reaches it a second
                // time inside detalii.
                f.detalii = listView31.SelectedItems[0].SubItems[4].Text;
                f.ShowDialog();
            }
        }
        /// <summary>
        /// Opens the same "LM" dialog from a listView32 row by finding the listView31 row whose
        /// fifth sub-item starts with the selected row's first column text.
        /// </summary>
        private void listView32_DoubleClick(object sender, System.EventArgs e)
        {
            if (listView32.SelectedItems.Count > 0)
            {
                string detalii = "";
                string harta = "";
                // Linear scan over every listView31 row; field 0 of the '~' split is the key
                // compared with listView32's first column.
                for (int i = 0; i < listView31.Items.Count; i++)
                {
                    if (listView31.Items[i].SubItems[4].Text.Split('~')[0] == listView32.SelectedItems[0].SubItems[0].Text)
                    {
                        harta = listView31.Items[i].SubItems[4].Text.Split('~')[1];
                        detalii = listView31.Items[i].SubItems[4].Text;
                        // The first matching row wins; any later rows with the same key are
                        // ignored.
                        break;
                    }
                }
                // When no row matched, harta and detalii are still empty strings and the dialog is
                // opened with them anyway.
                view_points f = new view_points();
                f.harta = harta;
                f.tip = "LM";
                f.detalii = detalii;
                f.ShowDialog();
            }
        }
        /// <summary>
        /// Builds an "EVP" view for the selected event. It resolves the event's coordinates from
        /// raport_io.txt, picks a map from limite.txt, collects client keys from io.txt and client
        /// details from clienti.txt, then opens view_points. Each missing file shows a message and
        /// returns before the dialog is shown.
        /// </summary>
        private void treeList13_DoubleClick(object sender, System.EventArgs e)
        {
            if (treeList13.SelectedItems.Count > 0)
            {
                view_points f = new view_points();
                f.tip = "EVP";
                // These "0" defaults remain when no raport_io.txt line matches, and they are still
                // passed on to gmstoseconds below.
                string zipfile = "0";
                string traseu = "0";
                // The first column is read as year-month-day split on '-'; a text that is not
                // three integers throws here.
                DateTime data = new DateTime(int.Parse(treeList13.SelectedItems[0].SubItems[0].Text.Split('-')[0]), int.Parse(treeList13.SelectedItems[0].SubItems[0].Text.Split('-')[1]), int.Parse(treeList13.SelectedItems[0].SubItems[0].Text.Split('-')[2]), 0, 0, 0);
                // Folder names use unpadded integers, so month 5 and day 7 give
                // ".../5/7/temp/raport_io.txt" rather than "05" or "07".
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + data.Year.ToString() + Path.DirectorySeparatorChar + data.Month.ToString() + Path.DirectorySeparatorChar + data.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_io.txt") == true)
                {
                    StreamReader rd = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + data.Year.ToString() + Path.DirectorySeparatorChar + data.Month.ToString() + Path.DirectorySeparatorChar + data.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_io.txt");
                    string file;
                    while ((file = rd.ReadLine()) != null)
                    {
                        string[] sp = file.Split('\t');
                        // Field 1 is compared with the tree's second column after removing dashes
                        // and lower-casing both sides, so "AB-12" matches "ab12". Field 2 must
                        // equal the fourth column exactly.
                        if (sp[1].Replace("-", "").ToLower() == treeList13.SelectedItems[0].SubItems[1].Text.Replace("-", "").ToLower() && sp[2] == treeList13.SelectedItems[0].SubItems[3].Text)
                        {
                            // Only the first matching line is used; fields 5 and 6 become the two
                            // coordinate texts.
                            zipfile = sp[5];
                            traseu = sp[6];
                            break;
                        }
                    }
                    rd.Close();
                }
                else
                {
                    // Returning here means the dialog created above is never shown.
                    MessageBox.Show("Fisierul raport_io.txt a fost mutat din directorul conflicte pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentul");
                    return;
                }

                // maxarmth collects every map whose box contains the point, as "~" followed by
                // each name and a closing "~", for example "~A~B~".
                string maxarmth = "~";
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "limite.txt") == true)
                {
                    StreamReader rd = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "limite.txt");
                    string file;
                    while ((file = rd.ReadLine()) != null)
                    {
                        string[] sp = file.Split('\t');
                        // Each limite.txt line is a name followed by four bounds read through
                        // ll_s. The point is inside when the zipfile value lies between fields 1
                        // and 2 and the traseu value lies between fields 3 and 4, with the bounds
                        // included.
                        if ((ll_s(sp[1]) <= gmstoseconds(zipfile)) && (ll_s(sp[2]) >= gmstoseconds(zipfile)) && (ll_s(sp[3]) <= gmstoseconds(traseu)) && (ll_s(sp[4]) >= gmstoseconds(traseu)))
                        {
                            maxarmth = maxarmth + sp[0] + "~";
                        }
                    }
                    rd.Close();
                }
                else
                {
                    MessageBox.Show("Fisierul limite.txt fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentele");
                    return;
                }
                // The length stays below 2 only while maxarmth is still the initial "~", which
                // means no map matched.
                if (maxarmth.Length < 2)
                {
                    MessageBox.Show("Coordonatele evenimentului nu se incadreaza in nici o harta disponibila");
                }
                else
                {
                    string destination = "";
                    // When zonazoster is the only map that matched, it is used. Otherwise
                    // zonazoster is removed from the list and the first other name is used. For
                    // example, "~Z~A~B~" with zonazoster "Z" gives "A".
                    if (maxarmth == "~" + zonazoster + "~")
                    {
                        destination = zonazoster;
                    }
                    else
                    {
                        destination = primaHarta(maxarmth, zonazoster);
                    }
                    //Clienti
                    string cuiuri = "";
                    // io.txt links client keys to maps and events; it is read once per event.
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + data.Year.ToString() + Path.DirectorySeparatorChar + data.Month.ToString() + Path.DirectorySeparatorChar + data.Day.ToString() + Path.DirectorySeparatorChar + "io.txt") == true)
                    {
                        StreamReader rd = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + data.Year.ToString() + Path.DirectorySeparatorChar + data.Month.ToString() + Path.DirectorySeparatorChar + data.Day.ToString() + Path.DirectorySeparatorChar + "io.txt");
                        string file;
                        while ((file = rd.ReadLine()) != null)
                        {
                            string[] sp = file.Split('\t');
                            // Lines with fewer than seven tab fields are skipped, so short or
                            // blank lines cannot throw on sp[6].
                            if (sp.Length >= 7)
                            {
                                // A line counts when its map (field 5) is the chosen destination
                                // and field 4 equals field 4 of the selected item's '~'-separated
                                // fifth column.
                                if (sp[5] == destination && sp[4] == treeList13.SelectedItems[0].SubItems[4].Text.Split('~')[4])
                                {
                                    string sir2 = "";
                                    // A key is added only when its text does not already occur
                                    // anywhere in cuiuri. The tab is prefixed only after the first
                                    // key, so "K1" then "K2" gives "K1\tK2".
                                    if (cuiuri.IndexOf(sp[6]) < 0)
                                    {
                                        sir2 = (cuiuri.Length > 0 ? "\t" : "") + sp[6];
                                    }
                                    cuiuri = cuiuri + sir2;
                                }
                            }
                        }
                        rd.Close();
                    }
                    else
                    {
                        MessageBox.Show("Fisierul io.txt din directorul conflicte pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentul");
                        return;
                    }
                    string punctenumele = "";
                    string numelepuncte = "";
                    // If no key was collected, Split still returns one empty string, so the loop
                    // runs once and looks for a clienti.txt line with an empty first field.
                    string[] sp2 = cuiuri.Split('\t');
                    for (int i = 0; i < sp2.Length; i++)
                    {
                        // clienti.txt is opened and scanned again for every key, so the cost grows
                        // with keys times lines.
                        if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + data.Year.ToString() + Path.DirectorySeparatorChar + data.Month.ToString() + Path.DirectorySeparatorChar + data.Day.ToString() + Path.DirectorySeparatorChar + "clienti.txt") == true)
                        {
                            StreamReader rd = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + data.Year.ToString() + Path.DirectorySeparatorChar + data.Month.ToString() + Path.DirectorySeparatorChar + data.Day.ToString() + Path.DirectorySeparatorChar + "clienti.txt");
                            string file;
                            while ((file = rd.ReadLine()) != null)
                            {
                                string[] sp = file.Split('\t');
                                // The first line whose key and map both match is taken, and the
                                // break below stops the scan for this key.
                                if ((sp2[i] == sp[0]) && (sp[1] == destination))
                                {
                                    // punctenumele holds fields 3 and 4 of each client as "a~b"
                                    // pairs joined by ';'.
                                    punctenumele = punctenumele + (punctenumele.Length > 0 ? ";" : "") + sp[3] + "~" + sp[4];
                                    // numelepuncte holds fields 0, 2, 5, 6 and 8 joined by '~',
                                    // one entry per client, separated by ';', in the same order as
                                    // punctenumele.
                                    numelepuncte = numelepuncte + (numelepuncte.Length > 0 ? ";" : "") + sp[0] + "~" + sp[2] + "~" + sp[5] + "~" + sp[6] + "~" + sp[8];

                                    break;
                                }
                            }
                            rd.Close();
                        }
                        else
                        {
                            MessageBox.Show("Fisierul clienti.txt din directorul conflicte pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentul");
                            return;
                        }
                    }
                    f.harta = destination;
                    // The two coordinate texts are converted by gmstoseconds and turned into a
                    // pair of values on the chosen map; rr[0] and rr[1] are used as the event's
                    // first point.
                    double[] rr = xy_from_latlon(destination, gmstoseconds(zipfile), gmstoseconds(traseu));
                    // detalii starts with the event's own "x~y" pair, followed by the client
                    // pairs, all separated by ';'.
                    f.detalii = rr[0] + "~" + rr[1] + ";" + punctenumele;
                    // detalii2 carries the event's columns 1, 2, 3 and 5 joined by '~', then the
                    // client detail entries after a ';'.
                    f.detalii2 = treeList13.SelectedItems[0].SubItems[1].Text + "~" + treeList13.SelectedItems[0].SubItems[2].Text + "~" + treeList13.SelectedItems[0].SubItems[3].Text + "~" + treeList13.SelectedItems[0].SubItems[5].Text + ";" + numelepuncte;
                    f.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Prints whichever list is on tabControl16's current tab: index 0 is the tree list with
        /// the six-column layout, and index 1 is the nine-column list. Any other index does
        /// nothing.
        /// </summary>
        private void print_1_Click(object sender, System.EventArgs e)
        {
            if (tabControl16.SelectedIndex == 0)
            {
                // An empty list shows a message instead of opening the print form.
                if (treeList1.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = treeList1;
                    // Column settings are ';'-separated pairs of a column index and a number, here
                    // for columns 0 to 5.
                    f.lungimi = "0,10;1,10;2,20;3,10;4,1;5,60";
                    // Alignment uses the same index pairs with L or R per column; this layout uses
                    // L for every column.
                    f.alinieri = "0,L;1,L;2,L;3,L;4,L;5,L";
                    // The title is the report type on one line, then the from1 and to1 values
                    // joined by " ~ ".
                    f.titlu = tip_raport.Text + "\r\n" + from1.Value.ToString() + " ~ " + to1.Value.ToString();
                    // Opening the form modally with this form as owner blocks the report form
                    // until printing is closed.
                    f.ShowDialog(this);

                }
            }
            else if (tabControl16.SelectedIndex == 1)
            {
                if (listView3.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = listView3;
                    f.lungimi = "0,25;1,6;2,6;3,6;4,6;5,6;6,6;7,6;8,6";
                    // In the nine-column list, the first two columns align left and the remaining
                    // seven align right.
                    f.alinieri = "0,L;1,L;2,R;3,R;4,R;5,R;6,R;7,R;8,R";
                    f.titlu = tip_raport.Text + "\r\n" + from1.Value.ToString() + " ~ " + to1.Value.ToString();
                    f.ShowDialog(this);
                }
            }
        }
        /// <summary>
        /// Same flow as print_1_Click for tabControl31, also titled with from1/to1. The six-column
        /// layout gives column 2 a value of 30, and the nine-column list gives column 0 a value of
        /// 35.
        /// </summary>
        private void print_1_2_Click(object sender, System.EventArgs e)
        {
            if (tabControl31.SelectedIndex == 0)
            {
                if (listView21.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = listView21;
                    f.lungimi = "0,10;1,10;2,30;3,10;4,1;5,60";
                    f.alinieri = "0,L;1,L;2,L;3,L;4,L;5,L";
                    f.titlu = tip_raport.Text + "\r\n" + from1.Value.ToString() + " ~ " + to1.Value.ToString();
                    f.ShowDialog(this);

                }
            }
            else if (tabControl31.SelectedIndex == 1)
            {
                if (listView22.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = listView22;
                    f.lungimi = "0,35;1,6;2,6;3,6;4,6;5,6;6,6;7,6;8,6";
                    f.alinieri = "0,L;1,L;2,R;3,R;4,R;5,R;6,R;7,R;8,R";
                    f.titlu = tip_raport.Text + "\r\n" + from1.Value.ToString() + " ~ " + to1.Value.ToString();
                    f.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Same flow as print_1_Click for tabControl17, with the title taken from the from2 and to2
        /// values.
        /// </summary>
        private void print_2_Click(object sender, System.EventArgs e)
        {
            if (tabControl17.SelectedIndex == 0)
            {
                if (treeList2.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = treeList2;
                    f.lungimi = "0,10;1,10;2,20;3,10;4,1;5,60";
                    f.alinieri = "0,L;1,L;2,L;3,L;4,L;5,L";
                    f.titlu = tip_raport.Text + "\r\n" + from2.Value.ToString() + " ~ " + to2.Value.ToString();
                    f.ShowDialog(this);

                }
            }
            else if (tabControl17.SelectedIndex == 1)
            {
                if (listView4.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = listView4;
                    f.lungimi = "0,25;1,6;2,6;3,6;4,6;5,6;6,6;7,6;8,6";
                    f.alinieri = "0,L;1,L;2,R;3,R;4,R;5,R;6,R;7,R;8,R";
                    f.titlu = tip_raport.Text + "\r\n" + from2.Value.ToString() + " ~ " + to2.Value.ToString();
                    f.ShowDialog(this);
                }
            }
        }
        /// <summary>
        /// Same flow as print_1_2_Click for tabControl32, with the title taken from from2 and to2.
        /// </summary>
        private void print_2_2_Click(object sender, System.EventArgs e)
        {
            if (tabControl32.SelectedIndex == 0)
            {
                if (listView23.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = listView23;
                    f.lungimi = "0,10;1,10;2,30;3,10;4,1;5,60";
                    f.alinieri = "0,L;1,L;2,L;3,L;4,L;5,L";
                    f.titlu = tip_raport.Text + "\r\n" + from2.Value.ToString() + " ~ " + to2.Value.ToString();
                    f.ShowDialog(this);

                }
            }
            else if (tabControl32.SelectedIndex == 1)
            {
                if (listView24.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = listView24;
                    f.lungimi = "0,35;1,6;2,6;3,6;4,6;5,6;6,6;7,6;8,6";
                    f.alinieri = "0,L;1,L;2,R;3,R;4,R;5,R;6,R;7,R;8,R";
                    f.titlu = tip_raport.Text + "\r\n" + from2.Value.ToString() + " ~ " + to2.Value.ToString();
                    f.ShowDialog(this);
                }
            }
        }
        /// <summary>
        /// Same flow for tabControl19 with from4/to4. The second tab prints a ten-column list,
        /// columns 0 to 9, whose first two columns are left-aligned.
        /// </summary>
        private void print_4_Click(object sender, System.EventArgs e)
        {
            if (tabControl19.SelectedIndex == 0)
            {
                if (treeList4.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = treeList4;
                    f.lungimi = "0,10;1,10;2,20;3,10;4,1;5,60";
                    f.alinieri = "0,L;1,L;2,L;3,L;4,L;5,L";
                    f.titlu = tip_raport.Text + "\r\n" + from4.Value.ToString() + " ~ " + to4.Value.ToString();
                    f.ShowDialog(this);
                }
            }
            else if (tabControl19.SelectedIndex == 1)
            {
                if (listView6.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = listView6;
                    // Column 0 gets 9 and column 1 gets 20. Columns 2 to 9 get 6 each.
                    f.lungimi = "0,9;1,20;2,6;3,6;4,6;5,6;6,6;7,6;8,6;9,6";
                    f.alinieri = "0,L;1,L;2,R;3,R;4,R;5,R;6,R;7,R;8,R;9,R";
                    f.titlu = tip_raport.Text + "\r\n" + from4.Value.ToString() + " ~ " + to4.Value.ToString();
                    f.ShowDialog(this);
                }
            }
        }
        /// <summary>
        /// Same layouts as print_4_Click, applied to treeList5 or listView7 and titled with
        /// from5/to5.
        /// </summary>
        private void print_5_Click(object sender, System.EventArgs e)
        {
            if (tabControl20.SelectedIndex == 0)
            {
                if (treeList5.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = treeList5;
                    f.lungimi = "0,10;1,10;2,20;3,10;4,1;5,60";
                    f.alinieri = "0,L;1,L;2,L;3,L;4,L;5,L";
                    f.titlu = tip_raport.Text + "\r\n" + from5.Value.ToString() + " ~ " + to5.Value.ToString();
                    f.ShowDialog(this);
                }
            }
            else if (tabControl20.SelectedIndex == 1)
            {
                if (listView7.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = listView7;
                    f.lungimi = "0,9;1,20;2,6;3,6;4,6;5,6;6,6;7,6;8,6;9,6";
                    f.alinieri = "0,L;1,L;2,R;3,R;4,R;5,R;6,R;7,R;8,R;9,R";
                    f.titlu = tip_raport.Text + "\r\n" + from5.Value.ToString() + " ~ " + to5.Value.ToString();
                    f.ShowDialog(this);
                }
            }
        }
        /// <summary>
        /// Same layouts as print_4_Click, applied to treeList6 or listView8 and titled with
        /// from6/to6.
        /// </summary>
        private void print_6_Click(object sender, System.EventArgs e)
        {
            if (tabControl21.SelectedIndex == 0)
            {
                if (treeList6.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = treeList6;
                    f.lungimi = "0,10;1,10;2,20;3,10;4,1;5,60";
                    f.alinieri = "0,L;1,L;2,L;3,L;4,L;5,L";
                    f.titlu = tip_raport.Text + "\r\n" + from6.Value.ToString() + " ~ " + to6.Value.ToString();
                    f.ShowDialog(this);
                }
            }
            else if (tabControl21.SelectedIndex == 1)
            {
                if (listView8.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = listView8;
                    f.lungimi = "0,9;1,20;2,6;3,6;4,6;5,6;6,6;7,6;8,6;9,6";
                    f.alinieri = "0,L;1,L;2,R;3,R;4,R;5,R;6,R;7,R;8,R;9,R";
                    f.titlu = tip_raport.Text + "\r\n" + from6.Value.ToString() + " ~ " + to6.Value.ToString();
                    f.ShowDialog(this);
                }
            }
        }
        /// <summary>
        /// Same flow for tabControl22 with from7/to7. Column 2 of the tree layout and column 1 of
        /// the ten-column list both get 30 instead of 20.
        /// </summary>
        private void print_7_Click(object sender, System.EventArgs e)
        {
            if (tabControl22.SelectedIndex == 0)
            {
                if (treeList7.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = treeList7;
                    f.lungimi = "0,10;1,10;2,30;3,10;4,1;5,60";
                    f.alinieri = "0,L;1,L;2,L;3,L;4,L;5,L";
                    f.titlu = tip_raport.Text + "\r\n" + from7.Value.ToString() + " ~ " + to7.Value.ToString();
                    f.ShowDialog(this);
                }
            }
            else if (tabControl22.SelectedIndex == 1)
            {
                if (listView9.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = listView9;
                    f.lungimi = "0,9;1,30;2,6;3,6;4,6;5,6;6,6;7,6;8,6;9,6";
                    f.alinieri = "0,L;1,L;2,R;3,R;4,R;5,R;6,R;7,R;8,R;9,R";
                    f.titlu = tip_raport.Text + "\r\n" + from7.Value.ToString() + " ~ " + to7.Value.ToString();
                    f.ShowDialog(this);
                }
            }
        }
        /// <summary>
        /// Same layouts as print_7_Click, applied to treeList8 or listView10 and titled with
        /// from8/to8.
        /// </summary>
        private void print_8_Click(object sender, System.EventArgs e)
        {
            if (tabControl23.SelectedIndex == 0)
            {
                if (treeList8.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = treeList8;
                    f.lungimi = "0,10;1,10;2,30;3,10;4,1;5,60";
                    f.alinieri = "0,L;1,L;2,L;3,L;4,L;5,L";
                    f.titlu = tip_raport.Text + "\r\n" + from8.Value.ToString() + " ~ " + to8.Value.ToString();
                    f.ShowDialog(this);
                }
            }
            else if (tabControl23.SelectedIndex == 1)
            {
                if (listView10.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = listView10;
                    f.lungimi = "0,9;1,30;2,6;3,6;4,6;5,6;6,6;7,6;8,6;9,6";
                    f.alinieri = "0,L;1,L;2,R;3,R;4,R;5,R;6,R;7,R;8,R;9,R";
                    f.titlu = tip_raport.Text + "\r\n" + from8.Value.ToString() + " ~ " + to8.Value.ToString();
                    f.ShowDialog(this);
                }
            }
        }
        private void print_9_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Same layouts as print_7_Click, applied to treeList10 or listView27 and titled with
        /// from10/to10.
        /// </summary>
        private void print_10_Click(object sender, System.EventArgs e)
        {
            if (tabControl34.SelectedIndex == 0)
            {
                if (treeList10.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = treeList10;
                    f.lungimi = "0,10;1,10;2,30;3,10;4,1;5,60";
                    f.alinieri = "0,L;1,L;2,L;3,L;4,L;5,L";
                    f.titlu = tip_raport.Text + "\r\n" + from10.Value.ToString() + " ~ " + to10.Value.ToString();
                    f.ShowDialog(this);

                }
            }
            else if (tabControl34.SelectedIndex == 1)
            {
                if (listView27.Items.Count < 1)
                {
                    MessageBox.Show("Nu aveti ce printa");
                }
                else
                {
                    FrmDateTiparire f = new FrmDateTiparire();
                    f.ListaInregistrari = listView27;
                    f.lungimi = "0,9;1,30;2,6;3,6;4,6;5,6;6,6;7,6;8,6;9,6";
                    f.alinieri = "0,L;1,L;2,R;3,R;4,R;5,R;6,R;7,R;8,R;9,R";
                    f.titlu = tip_raport.Text + "\r\n" + from10.Value.ToString() + " ~ " + to10.Value.ToString();
                    f.ShowDialog(this);
                }
            }
        }
        private void print_11_Click(object sender, System.EventArgs e)
        {
        }
        private void print_11_2_Click(object sender, System.EventArgs e)
        {
        }
        private void print_12_Click(object sender, System.EventArgs e)
        {
        }
    }
}
