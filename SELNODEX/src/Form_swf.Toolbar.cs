/*
 * Handles the toolbar of a map window that hosts a Flash movie. Some buttons open other windows or
 * programs. One switches to another town's map by rewriting the movie address. Two buttons show or
 * hide panels, using their own caption as the on/off state. xpButton4 builds an XML list of map
 * points from clienti.txt and, optionally, from one day's log file, saves it to temp/puncte.xml,
 * reads it back as text and passes it to the Flash control. It depends on xpButton3 having filled
 * lst_tip first, because the checked rows of that list choose which point types go into the XML.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Net.Mail;
using System.Xml;
using System.Diagnostics;
using System.Media;
using MySQLDriverCS;
using zipuire;


namespace SELNODEX
{
	//----------------------------------------------------------------------
    public partial class Form_swf : System.Windows.Forms.Form
    {
        //----------------------------------------------------------------------
        private void button5_Click(object sender, System.EventArgs e)
        {
            // Closes only this map window; the parinte window it was opened from stays open.
            Close();
        }
        //----------------------------------------------------------------------
        private void xpButton1_Click(object sender, System.EventArgs e)
         {
             string address_redenumit = "";
             // "Europa" uses its own movie under /europa/ instead of a per-town path, so the whole
             // town file path is replaced. Any other choice swaps the town folder name, the Europe
             // movie path first taking the town path's form.
             if (harti.Text == "Europa")
             {
                 // For example, with localitatea "A" an address ending "/orase/A/hartag.swf"
                 // becomes one ending "/europa/hartae.swf".
                 address_redenumit = address.Replace("/orase/" + localitatea + "/hartag.swf", "/europa/hartae.swf");
             }
             else
             {
                 // The first Replace turns a Europe address back into the "A" town form, and the
                 // second swaps the folder: with harti.Text "B", ".../orase/A/hartag.swf" becomes
                 // ".../orase/B/hartag.swf".
                 address_redenumit = address.Replace("/europa/hartae.swf", "/orase/" + localitatea + "/hartag.swf").Replace("/" + localitatea + "/", "/" + harti.Text + "/");
             }
             // A new window is opened for the chosen map and this one stays open; parinte is
             // copied over so windows opened from the new map reach the same parent.
             Form_swf tt = new Form_swf(address_redenumit);
             tt.parinte = parinte;
             tt.Show();
         }
        //----------------------------------------------------------------------
        private void button4_Click(object sender, System.EventArgs e)//------Gasire itinerar
         {
             System.Diagnostics.Process tt = new System.Diagnostics.Process();
             // The path is built from the process working directory, so FoiParcurs.exe is found
             // only if the working directory holds it.
             tt.StartInfo.FileName = Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "FoiParcurs.exe";
             tt.Start();
         }
        //----------------------------------------------------------------------
        private void button3_Click(object sender, System.EventArgs e)//------
        {
            // Consum is filled with one masina item per line of masini.txt before it is shown as a
            // modal dialog; if the file is missing the dialog still opens with an empty list.
            Consum t = new Consum(null);
            try
            {
                if (System.IO.File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "masini.txt") == true)
                {
                    System.IO.StreamReader car = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "masini.txt");

                    string cr; while ((cr = car.ReadLine()) != null) t.masina.Items.Add(cr);

                    car.Close();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("The masini.txt file was unauthorised moved, removed or renamed!");
                }
                // Any exception from reading the file or showing the dialog is caught and ignored
                // below, so nothing is reported.
                t.ShowDialog();
            }
            catch { }
        }
        private void button2_Click(object sender, System.EventArgs e)
        {
            // Backup is given the main window that opened the map, not this window.
            Backup tt = new Backup(parinte);
            tt.Show();
        }
        private void button6_Click(object sender, System.EventArgs e)
        {
            // EditGroup is opened without modality and needs no data from this window.
            EditGroup tt = new EditGroup();
            tt.Show();
        }
        //------------------------------------------------------------------
        private void geofencing_Click(object sender, System.EventArgs e)
        {
            geof tt = new geof();
            try
            {
                // An exception from Show is caught and ignored.
                tt.Show();
            }
            catch
            {
            }
        }
        //----------------------------------------------------------------------
        private void button1_Click(object sender, System.EventArgs e)
        {
            // The login dialog is modal, so it closes before geofpuncte is created; geofpuncte
            // then opens whatever the dialog's outcome.
            if (loggeofpuncte != "OK")//user inexistent
            {
                autentificare ta = new autentificare(null,this);
                try
                {
                    ta.ShowDialog();
                }
                catch
                {
                }
            }
            geofpuncte tt = new geofpuncte();
            try
            {
                // firma and upsloggeofpuncte are copied into the new window before Show, so it has
                // them from the start.
                tt.firma = firma;
                tt.upsloggeofpuncte = upsloggeofpuncte;
                tt.Show();
            }
            catch
            {
            }
        }
        //----------------------------------------------------------------------
        private void xpButton2_Click(object sender, System.EventArgs e)
        {
            // Process.Start with a file path opens the help file through the shell's file
            // association.
            System.Diagnostics.Process.Start(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "help" + System.IO.Path.DirectorySeparatorChar + "hlpb.chm");
        }
        //----------------------------------------------------------------------
        private void xpButton3_Click(object sender, System.EventArgs e)
        {
            // The caption doubles as state: "Points" means the panel is hidden, and "Hide" means
            // it is shown.
            if (xpButton3.Text == "Points")
            {
                // The list is rebuilt on every show, so checks made earlier are lost.
                lst_tip.Items.Clear();

                if (System.IO.File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite.txt") == true)
                {
                    System.IO.StreamReader t = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite.txt");

                    string c; while ((c = t.ReadLine()) != null)
                    {
                        string[] cont = c.Split('\t');
                        // Column 0 is the type code that xpButton4 matches against field 8 of
                        // clienti.txt, and column 1 is the suffix of the PunctXXX element written
                        // for that type; lines without exactly two tab-separated fields are
                        // skipped.
                        if (cont.Length == 2) lst_tip.Items.Add(new ListViewItem(new string[] { cont[0], cont[1] }));
                    }

                    t.Close();
                    // The extra "FP" row has no suffix; checking it asks xpButton4 to add points
                    // from the daily log file.
                    lst_tip.Items.Add(new ListViewItem(new string[] { "FP", "" }));
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("The puncte_definite.txt file was unauthorised moved, removed or renamed");
                    // Returning here leaves the list empty and hidden and the caption at "Points".
                    return;
                }
                lst_tip.Visible = true;
                xpButton4.Visible = true;
                xpButton3.Text = "Hide";

            }
            else
            {
                lst_tip.Visible = false;
                xpButton4.Visible = false;
                xpButton3.Text = "Points";
            }                       
        }
        //----------------------------------------------------------------------
        private void xpButton4_Click(object sender, System.EventArgs e)
        {
            try
            {
                // argumente_vizualizare holds '&'-separated key=value pairs, for example
                // "Id_user=7&nr_masina=XY12" gives Id_user "7" and nr_masina "XY12".
                string txt = argumente_vizualizare;
                string[] arg = txt.Split('&');
                DateTime dela = new DateTime();
                DateTime panala = new DateTime();

                double lat_min = 0, lat_max = 0, long_min = 0, long_max = 0;
                string Id_user = "", Id_grup = "", Id_subgrup = "", nr_masina = "";
                // An empty or one-character string skips parsing, leaving default dates, zero
                // bounds and empty ids; an empty string would otherwise split into one piece
                // without '=' and throw.
                if (argumente_vizualizare.Length > 1)
                {
                    for (int i = 0; i < arg.Length; i++)
                    {
                        // Every piece must contain '=', or Substring(0, -1) throws and the outer
                        // catch shows "Eroare". In date values '~' becomes a space and '_' becomes
                        // ':' before DateTime.Parse.
                        if (arg[i].Substring(0, arg[i].IndexOf("=")) == "dela") dela = DateTime.Parse(arg[i].Substring(arg[i].IndexOf("=") + 1).Replace("~", " ").Replace("_", ":"));
                        if (arg[i].Substring(0, arg[i].IndexOf("=")) == "panala") panala = DateTime.Parse(arg[i].Substring(arg[i].IndexOf("=") + 1).Replace("~", " ").Replace("_", ":"));
                        // The bounds are parsed with int.Parse, so a value with a decimal part
                        // throws and ends the handler through the outer catch.
                        if (arg[i].Substring(0, arg[i].IndexOf("=")) == "lat_min") lat_min = int.Parse(arg[i].Substring(arg[i].IndexOf("=") + 1));
                        if (arg[i].Substring(0, arg[i].IndexOf("=")) == "lat_max") lat_max = int.Parse(arg[i].Substring(arg[i].IndexOf("=") + 1));
                        if (arg[i].Substring(0, arg[i].IndexOf("=")) == "long_min") long_min = int.Parse(arg[i].Substring(arg[i].IndexOf("=") + 1));
                        if (arg[i].Substring(0, arg[i].IndexOf("=")) == "long_max") long_max = int.Parse(arg[i].Substring(arg[i].IndexOf("=") + 1));
                        if (arg[i].Substring(0, arg[i].IndexOf("=")) == "Id_user") Id_user = arg[i].Substring(arg[i].IndexOf("=") + 1);
                        if (arg[i].Substring(0, arg[i].IndexOf("=")) == "Id_grup") Id_grup = arg[i].Substring(arg[i].IndexOf("=") + 1);
                        if (arg[i].Substring(0, arg[i].IndexOf("=")) == "Id_subgrup") Id_subgrup = arg[i].Substring(arg[i].IndexOf("=") + 1);
                        if (arg[i].Substring(0, arg[i].IndexOf("=")) == "nr_masina") nr_masina = arg[i].Substring(arg[i].IndexOf("=") + 1);
                    }
                }

                bool poza = false;
                // The string starts with ';' and every code adds a trailing ';', so searching for
                // ";X;" matches whole codes only: with "A" and "FP" checked it is ";A;FP;", which
                // does not match a code "AB".
                string tiputile = ";";

                for (int i = 0; i < lst_tip.Items.Count; i++)
                    if (lst_tip.Items[i].Checked) tiputile = tiputile + lst_tip.Items[i].SubItems[0].Text + ";";
                

                if (tiputile.IndexOf(";FP;") >= 0)
                {
                    // Log points need a car number of at least two characters and a start and end
                    // on the same calendar day; otherwise the handler returns before any XML is
                    // built. With no arguments both dates are the default and match, but the empty
                    // car number still fails.
                    if (!(nr_masina.Length >= 2 && dela.Year.ToString()==panala.Year.ToString() && dela.Month.ToString()==panala.Month.ToString() && dela.Day.ToString()==panala.Day.ToString()))
                    {
                        System.Windows.Forms.MessageBox.Show("If you want to see the points from tracking log book\nthen must choose only a single car\nand into one day interval!");
                        return;
                    }
                    else poza = true;
                }

                //Create XML document----------------------------------------
                xmldoc = new System.Xml.XmlDocument();
                // xmldoc, date, puncte, punct, elemente and xmltext are fields, not locals, and
                // are overwritten on every click. The resulting layout is a Data root holding one
                // Puncte element.
                xmlnode = xmldoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                xmldoc.AppendChild(xmlnode);

                date = xmldoc.CreateElement("", "Data", "");
                xmldoc.AppendChild(date);

                puncte = xmldoc.CreateElement("", "Puncte", "");
                date.AppendChild(puncte);

                //Incarc puncte obisnuite

                System.IO.StreamReader t = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "clienti.txt");
                // nr counts lines only for the error message.
                string c; int nr = 0;
                while ((c = t.ReadLine()) != null)
                {
                    nr++;
                    string[] continut = c.Split('\t');
                    // The message does not skip the line; if it is shorter than an index used
                    // below, the exception ends the whole handler through the outer catch and no
                    // XML is saved.
                    if (continut.Length < 21)
                    {
                        System.Windows.Forms.MessageBox.Show("Linia " + nr.ToString() + " din fisierul clienti.txt este prost formatata. Pana la remedierea acestui fapt nu pot fi vizualizati clientii. Daca nu puteti remedia acest fapt apelati la furnizorul soft-ului");
                    }
                    bool in_limite = false;
                    string X = "", Y = "";
                    // A client in the current town uses its stored X and Y (fields 3 and 4) as
                    // they are.
                    if (continut[1] == localitatea)
                    {
                        X = continut[3];
                        Y = continut[4];
                        in_limite = true;
                    }
                    else if (continut[10 + icapturat] == "1")//este captat
                    {
                        // Otherwise fields 9 and 10 are converted to map coordinates for
                        // localitatea, and the point is kept only if both lie within ±76800. For
                        // example {1234.6, 500.2} gives X "1235" and Y "500", while {1234.6,
                        // -80000} is dropped.
                        double[] xy = xy_from_latlon(localitatea, double.Parse(continut[9]), double.Parse(continut[10]));
                        if (xy[0] >= -76800 && xy[0] <= 76800 && xy[1] >= -76800 && xy[1] <= 76800)
                        {
                            X = Math.Round(xy[0]).ToString();
                            Y = Math.Round(xy[1]).ToString();
                            in_limite = true;
                        }
                    }   
                    if (in_limite)
                    {
                        // Only clients whose type (field 8) is one of the checked codes are
                        // written.
                        if (tiputile.IndexOf(";" + continut[8] + ";") >= 0)
                        {
                            // The first lst_tip row whose code matches supplies the element
                            // suffix; "001" is used if none does.
                            string tip = "001";
                            for (int j = 0; j < lst_tip.Items.Count; j++)
                            {
                                if (lst_tip.Items[j].SubItems[0].Text == continut[8])
                                {
                                    tip = lst_tip.Items[j].SubItems[1].Text;
                                    break;
                                }
                            }

                            punct = xmldoc.CreateElement("", "Punct" + tip, "");
                            puncte.AppendChild(punct);

                            elemente = xmldoc.CreateElement("", "X", "");
                            xmltext = xmldoc.CreateTextNode(X);
                            elemente.AppendChild(xmltext);
                            punct.AppendChild(elemente);

                            elemente = xmldoc.CreateElement("", "Y", "");
                            xmltext = xmldoc.CreateTextNode(Y);
                            elemente.AppendChild(xmltext);
                            punct.AppendChild(elemente);

                            elemente = xmldoc.CreateElement("", "Adresa", "");
                            // Field 2 is written with ";;4;" appended.
                            xmltext = xmldoc.CreateTextNode(continut[2] + ";;4;");
                            elemente.AppendChild(xmltext);
                            punct.AppendChild(elemente);

                            elemente = xmldoc.CreateElement("", "Nume", "");
                            xmltext = xmldoc.CreateTextNode(continut[0]);
                            elemente.AppendChild(xmltext);
                            punct.AppendChild(elemente);

                            elemente = xmldoc.CreateElement("", "Tip", "");
                            xmltext = xmldoc.CreateTextNode(continut[8]);
                            elemente.AppendChild(xmltext);
                            punct.AppendChild(elemente);

                            elemente = xmldoc.CreateElement("", "Telefon", "");
                            // Fields 5 and 6 are joined as "d=…;t=…": "111" and "222" give
                            // "d=111;t=222".
                            xmltext = xmldoc.CreateTextNode("d="+continut[5]+";t="+continut[6]);
                            elemente.AppendChild(xmltext);
                            punct.AppendChild(elemente);

                            elemente = xmldoc.CreateElement("", "Id", "");
                            // Id, Sigla and WWW are fixed values and are the same for every point.
                            xmltext = xmldoc.CreateTextNode("1");
                            elemente.AppendChild(xmltext);
                            punct.AppendChild(elemente);

                            elemente = xmldoc.CreateElement("", "Sigla", "");
                            xmltext = xmldoc.CreateTextNode("1");
                            elemente.AppendChild(xmltext);
                            punct.AppendChild(elemente);

                            elemente = xmldoc.CreateElement("", "WWW", "");
                            xmltext = xmldoc.CreateTextNode("ff");
                            elemente.AppendChild(xmltext);
                            punct.AppendChild(elemente);
                        }
                    }
                }
                t.Close();
                // poza is true only when FP was checked and passed the single-car, single-day
                // check above.
                if (poza)
                {
                    // The log path is foiparcurs/<year>/<month>/<day>.txt with unpadded numbers,
                    // so month 3 is "3", not "03". If the file is missing, no log points are added
                    // and nothing is reported.
                    if (System.IO.File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "foiparcurs" + System.IO.Path.DirectorySeparatorChar + dela.Year.ToString() + System.IO.Path.DirectorySeparatorChar + dela.Month.ToString() + System.IO.Path.DirectorySeparatorChar + dela.Day.ToString() + ".txt") == true)
                    {
                        // clienti.txt is read again to build a lookup of "field 0 TAB field 8"
                        // lines, used to find each log entry's type by matching field 0.
                        t = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "clienti.txt");
                        string cont = "";
                        string[] continut;

                        while ((c = t.ReadLine()) != null)
                        {
                            continut = c.Split('\t');
                            cont = cont + ((cont.Length > 0) ? "\n" : "") + continut[0] + "\t" + continut[8];
                        }
                        t.Close();

                        string[] tip_client = cont.Split('\n');
                        System.IO.StreamReader car = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "foiparcurs" + System.IO.Path.DirectorySeparatorChar + dela.Year.ToString() + System.IO.Path.DirectorySeparatorChar + dela.Month.ToString() + System.IO.Path.DirectorySeparatorChar + dela.Day.ToString() + ".txt");

                        while ((c = car.ReadLine()) != null)
                        {
                            continut = c.Split('\t');
                            // Only log lines for the current town (field 1) and the chosen car
                            // (field 5) are used. Their points are added whatever types are
                            // checked, and their X and Y (fields 11 and 12) are written without a
                            // range check.
                            if (continut[1] == localitatea && continut[5] == nr_masina)
                            {
                                // An entry whose field 0 matches no client keeps suffix "001" and
                                // an empty Tip.
                                string tip = "001";
                                string ttip = "";
                                for (int i = 0; i < tip_client.Length; i++)
                                {
                                    string[] ascii = tip_client[i].Split('\t');
                                    if (continut[0] == ascii[0])
                                    {
                                        ttip = ascii[1];

                                        for (int j = 0; j < lst_tip.Items.Count; j++)
                                        {
                                            if (lst_tip.Items[j].SubItems[0].Text == ascii[1])
                                            {
                                                tip = lst_tip.Items[j].SubItems[1].Text;
                                                break;
                                            }
                                        }

                                        // The search stops at the first client whose field 0
                                        // matches.
                                        break;
                                    }
                                }

                                punct = xmldoc.CreateElement("", "Punct" + tip, "");
                                puncte.AppendChild(punct);

                                elemente = xmldoc.CreateElement("", "X", "");
                                xmltext = xmldoc.CreateTextNode(continut[11]);
                                elemente.AppendChild(xmltext);
                                punct.AppendChild(elemente);

                                elemente = xmldoc.CreateElement("", "Y", "");
                                xmltext = xmldoc.CreateTextNode(continut[12]);
                                elemente.AppendChild(xmltext);
                                punct.AppendChild(elemente);

                                elemente = xmldoc.CreateElement("", "Adresa", "");
                                xmltext = xmldoc.CreateTextNode(continut[2] + ";;4;");
                                elemente.AppendChild(xmltext);
                                punct.AppendChild(elemente);

                                elemente = xmldoc.CreateElement("", "Nume", "");
                                xmltext = xmldoc.CreateTextNode(continut[0]);
                                elemente.AppendChild(xmltext);
                                punct.AppendChild(elemente);

                                elemente = xmldoc.CreateElement("", "Tip", "");
                                xmltext = xmldoc.CreateTextNode(ttip);
                                elemente.AppendChild(xmltext);
                                punct.AppendChild(elemente);

                                elemente = xmldoc.CreateElement("", "Telefon", "");
                                // Log fields 3 and 4 are joined with "-", unlike the "d=…;t=…"
                                // form used for clients.
                                xmltext = xmldoc.CreateTextNode(continut[3] + "-" + continut[4]);
                                elemente.AppendChild(xmltext);
                                punct.AppendChild(elemente);

                                elemente = xmldoc.CreateElement("", "Id", "");
                                xmltext = xmldoc.CreateTextNode("1");
                                elemente.AppendChild(xmltext);
                                punct.AppendChild(elemente);

                                elemente = xmldoc.CreateElement("", "Sigla", "");
                                xmltext = xmldoc.CreateTextNode("1");
                                elemente.AppendChild(xmltext);
                                punct.AppendChild(elemente);

                                elemente = xmldoc.CreateElement("", "WWW", "");
                                xmltext = xmldoc.CreateTextNode("ff");
                                elemente.AppendChild(xmltext);
                                punct.AppendChild(elemente);
                            }
                        }
                        car.Close();
                        
                    }

                }


                try
                {
                    // The temp folder must already exist; if saving fails, the inner catch shows
                    // the exception and Flash is not updated.
                    xmldoc.Save(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "puncte.xml");
                    // The saved file is read back as plain text so its XML text can be passed to
                    // Flash as one string.
                    container.LoadFile(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "puncte.xml", System.Windows.Forms.RichTextBoxStreamType.PlainText);

                    // Adding in flash
                    axShockwaveFlash1.SetVariable("_root.temp", container.Text);
                    // _root.temp is set before _root.puncte, so anything that reacts to the "gata"
                    // value finds the XML already in place.
                    axShockwaveFlash1.SetVariable("_root.puncte", "gata");
                }

                catch (Exception s)
                {
                    MessageBox.Show(s.ToString());
                }
            }
            catch (Exception s)
            {
                // This catch also reports parse errors from the arguments and errors from a
                // missing or short clienti.txt, and no XML is saved in those cases.
                MessageBox.Show("Eroare:\r\n" + s.ToString());
            }
        }

        private void xpButton5_Click(object sender, System.EventArgs e)
        {
            // The same caption-as-state toggle as xpButton3, but here only visibility and caption
            // change; lst_ev is neither cleared nor filled.
            if (xpButton5.Text == "Events")
            {
                lst_ev.Visible = true;
                xpButton6.Visible = true;
                xpButton5.Text = "Hide";

            }
            else
            {
                lst_ev.Visible = false;
                xpButton6.Visible = false;
                xpButton5.Text = "Events";
            }  
        }
        //----------------------------------------------------------------------
    }
}
