/*
 * Dispatches commands sent by the embedded Flash movie through FSCommand: some store values or
 * open forms, one writes a KML file and starts an external viewer, three build HTML reports from
 * per-day text files under "date", and one builds an XML list of track points and sends it back to
 * the movie. The report commands share one pattern: parse the query after '?', compare the
 * requested interval with yesterday's and today's midnights, and then either open the URL in
 * Form_ie or download the vehicle list and scan the local files. The RichTextBox controls gtext
 * and container serve as text buffers for writing and reading files. adauga_firma appends to the
 * xmldoc and firme fields, which the "vizualizare" case creates before calling it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Net;

namespace SELNODEX
{
  public partial class Form_swf : Form
  {

    /// <summary>
    /// Runs on every FSCommand the Flash movie raises. e.command picks the branch and e.args
    /// carries that branch's payload. For most report branches e.args is a URL whose query string
    /// holds the parameters. All work runs on the UI thread, so the long report branches block the
    /// window until the file is written and the viewer form is shown. Exceptions are caught only in
    /// "vizualizare" and "detalii"; in every other branch a malformed argument throws out of the
    /// handler.
    /// </summary>
    private void axShockwaveFlash1_FSCommand(object sender, AxShockwaveFlashObjects._IShockwaveFlashEvents_FSCommandEvent e)
    {
        // There is no default case, so the handler silently ignores any command string not listed
        // here.
        switch(e.command)
        {
          case "upslog":
              // Keeps the raw argument in the upslog field for code elsewhere in the class; this
              // branch does not parse or check it.
              upslog = e.args;
              break;
          case "iddisp":
              // The argument is stored before the window is opened, so the disper form can read
              // iddisp while it initialises.
              iddisp = e.args;
              // disp works as a one-shot guard: once it is 1, later "iddisp" commands only update
              // iddisp and open no second window. Nothing in this handler sets it back to 0.
              if (disp == 0)
              {
                  // The new window gets both the parent form and this form, and disper2 keeps the
                  // reference, so other members of the class can reach the open window.
                  disper2 = new disper(parinte, this);
                  disper2.cineeparinte = 2;
                  disp = 1;
                  disper2.Show();
              }
              break;
          // Expects e.args to hold up to three sections after the markers "--pozitii--" (11
          // characters), "--puncte--" (10) and "--evenimente--" (14), in that order. Each section
          // is a newline-separated list of tab-separated records, which become KML folders of
          // placemarks written to goog/traseu.kml before the viewer executable is started on that
          // file.
          case "google":
            {
              //// kml
            string strpozitii = "", strpuncte = "", strevenimente = "";
            // The section is taken only when its marker exists, at least one character follows it,
            // and "--puncte--" comes no earlier than it. The 11 is the marker's length, so the
            // substring starts just past the marker.
            if (e.args.IndexOf("--pozitii--")>=0 && e.args.Length > e.args.IndexOf("--pozitii--") + 11 && e.args.IndexOf("--puncte--") >= e.args.IndexOf("--pozitii--"))
            {
              // Length is the distance from the end of "--pozitii--" to the start of "--puncte--".
              // For "--pozitii--\nA--puncte--" the start is 11 and the length is 13 - 0 - 11 = 2,
              // giving "\nA".
              strpozitii = e.args.Substring(e.args.IndexOf("--pozitii--") + 11, e.args.IndexOf("--puncte--") - e.args.IndexOf("--pozitii--")-11);
            }
            // The same slicing for the second section, bounded by "--evenimente--"; the 10 is the
            // length of "--puncte--".
            if (e.args.Length > e.args.IndexOf("--puncte--") + 10 && e.args.IndexOf("--evenimente--") >= e.args.IndexOf("--puncte--"))
            {
              strpuncte = e.args.Substring(e.args.IndexOf("--puncte--") + 10, e.args.IndexOf("--evenimente--") - e.args.IndexOf("--puncte--") - 10);
            }
            // The events section runs to the end of e.args, so it needs no closing marker; 14 is
            // the length of "--evenimente--".
            if (e.args.Length > e.args.IndexOf("--evenimente--") + 14)
            {
              strevenimente = e.args.Substring(e.args.IndexOf("--evenimente--") + 14);
            }
            // A section counts only when it is longer than one character and begins with '\n'.
            // That leading newline is dropped by Substring(1) before splitting, so a section
            // holding nothing but the marker is skipped.
            if (strpozitii.Length > 1 && strpozitii[0] == '\n')
              {
                // Visible is set and Refresh is called because the handler keeps the UI thread
                // busy until the KML is saved; without Refresh the message would not paint before
                // the loop starts.
                gmes.Visible = true;
                gmes.Refresh();
                // Only the positions branch replaces gtext.Text; the client and event branches
                // below append to whatever gtext already holds.
                gtext.Text = "<Folder><name>Pozitii " + firma + "</name><open>1</open>";
                // Each line becomes one sub-folder named after its first field. An empty line
                // still yields a folder with an empty name.
                string[] v1 = strpozitii.Substring(1).Split('\n');
                for (int i = 0; i < v1.Length; i++)
                {
                  // Field 0 is the folder name, followed by repeated groups of four fields:
                  // description, speed, latitude value, longitude value.
                  string[] v2 = v1[i].Split('\t');

                  gtext.AppendText("<Folder>\n<name>" + v2[0] + "</name>\n<open>1</open>\n");
                  // Integer division drops an incomplete trailing group: with 10 fields, (10 - 1)
                  // / 4 = 2 placemarks, and the ninth field after the name is ignored.
                  for (int j = 0; j < (v2.Length - 1) / 4; j++)
                  {
                    // Dividing by 3600 gives the decimal degrees KML expects; an input of 162000
                    // becomes 45. InvariantCulture keeps '.' as the decimal separator on any
                    // locale, while Double.Parse still uses the current culture.
                    string lat = System.Math.Round(Double.Parse(v2[1 + 4 * j + 2]) / 3600.0,12).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    string lon = System.Math.Round(Double.Parse(v2[1 + 4 * j + 3]) / 3600.0, 12).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    // Speed "0" is labelled Stationare and gets verde.gif. Any other value is
                    // multiplied by 3.6 for the Km/h text, so 10 prints 36 Km/h, and picks
                    // rosu.gif when above 20 or galben.gif otherwise. Icon paths are absolute,
                    // built from the current directory with forward slashes.
                    gtext.AppendText("<Placemark>\n<name>P" + (j + 1) + "</name>\n" + "<description><![CDATA["+ v2[1 + 4 * j] + "<br>" + (v2[1 + 4 * j + 1] == "0" ? "Stationare" : "Deplasare cu " + (Double.Parse(v2[1 + 4 * j + 1]) * 3.6).ToString() + " Km/h") + "]]></description>\n<LookAt>\n<longitude>" + lon + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + System.IO.Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/" + (v2[1 + 4 * j+1] == "0" ? "verde" : Double.Parse(v2[1 + 4 * j+1]) > 20 ? "rosu" : "galben") + ".gif</href></Icon></IconStyle></Style><Point><coordinates>" + lon + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                  }
                  // Closes the per-line folder; the outer folder opened in the Text assignment
                  // above is closed once after the loop.
                  gtext.AppendText("</Folder>\n");
                }
                gtext.AppendText("</Folder>");
              }

              // Client records carry a name, three description fields and two coordinates in
              // fields 4 and 5, which latlon_from_xy turns into the pair used below.
              if (strpuncte.Length > 1 && strpuncte[0] == '\n')
              {
                gmes.Visible = true;
                gmes.Refresh();
                // Appends rather than replaces, so the client folder follows the positions folder
                // when both sections are present.
                gtext.AppendText("<Folder><name>Clienti " + firma + "</name><open>1</open>");
                string[] v1 = strpuncte.Substring(1).Split('\n');
                for (int i = 0; i < v1.Length; i++)
                {
                  string[] v2 = v1[i].Split('\t');

                  {
                    // Fields 4 and 5 and the localitatea field go to latlon_from_xy. Element 0 of
                    // the result is used as latitude and element 1 as longitude, each divided by
                    // 3600 below like the position values.
                    double[] aux=latlon_from_xy(Double.Parse(v2[4]),Double.Parse(v2[5]),localitatea);

                    string lat = System.Math.Round(aux[0] / 3600.0, 12).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    string lon = System.Math.Round(aux[1] / 3600.0, 12).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    // "001" is the fallback icon file name for a type that lst_tip does not list.
                    string icon = "001";
                    // Linear scan of the lst_tip list view. The first row whose first column
                    // equals the record's type (field 1) supplies the icon name from its second
                    // column, and the break stops on that first match.
                    for (int k = 0; k < lst_tip.Items.Count; k++)
                    {
                      if (lst_tip.Items[k].SubItems[0].Text == v2[1])
                      {
                        icon = lst_tip.Items[k].SubItems[1].Text;
                        break;
                      }
                    }

                    // The description joins fields 1 to 3 with <br>; CDATA lets those HTML tags
                    // pass through the KML unescaped.
                    gtext.AppendText("<Placemark>\n<name>" + v2[0] + "</name>\n" + "<description><![CDATA[" + v2[1] + "<br>" + v2[2] + "<br>" + v2[3] + "]]></description>\n<LookAt>\n<longitude>" + lon + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + System.IO.Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/" + icon + ".gif</href></Icon></IconStyle></Style><Point><coordinates>" + lon + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                  }
                }
                gtext.AppendText("</Folder>");
              }
              // Event records use the same layout as client records, but the icon comes from the
              // event type in field 1, not from lst_tip.
              if (strevenimente.Length > 1 && strevenimente[0] == '\n')
              {
                gmes.Visible = true;
                gmes.Refresh();
                gtext.AppendText("<Folder><name>Evenimente " + firma + "</name><open>1</open>");
                string[] v1 = strevenimente.Substring(1).Split('\n');
                for (int i = 0; i < v1.Length; i++)
                {
                  string[] v2 = v1[i].Split('\t');

                  {
                    double[] aux = latlon_from_xy(Double.Parse(v2[4]), Double.Parse(v2[5]), localitatea);

                    string lat = System.Math.Round(aux[0] / 3600.0, 12).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    string lon = System.Math.Round(aux[1] / 3600.0, 12).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    // Five type names map to icon files of the same name in lower case; any other
                    // type, including an empty one, uses generic.gif.
                    string icon = "generic";
                    switch(v2[1])
                    {
                        case "Motor":
                            icon="motor";
                            break;
                        case "Benzina":
                            icon="benzina";
                            break;
                        case "Marfa":
                            icon="marfa";
                            break;
                        case "Capota":
                            icon="capota";
                            break;
                        case "Vanzare":
                            icon="vanzare";
                            break;
                        default:
                            icon="generic";
                            break;
                    }

                    // Event icons are taken from image/GIF, not from the goog folder used by the
                    // other two sections.
                    gtext.AppendText("<Placemark>\n<name>" + v2[0] + "</name>\n" + "<description><![CDATA[" + v2[1] + "<br>" + v2[2] + "<br>" + v2[3] + "]]></description>\n<LookAt>\n<longitude>" + lon + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + System.IO.Directory.GetCurrentDirectory().Replace("\\", "/") + "/image/GIF/" + icon + ".gif</href></Icon></IconStyle></Style><Point><coordinates>" + lon + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                  }
                }
                gtext.AppendText("</Folder>");
              }
              // The old traseu.kml is deleted first, so the file written next holds only this
              // command's output.
              if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "goog" + System.IO.Path.DirectorySeparatorChar + "traseu.kml"))
              {
                System.IO.File.Delete(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "goog" + System.IO.Path.DirectorySeparatorChar + "traseu.kml");
              }
            // PlainText writes gtext's characters without RTF markup, so the file holds exactly
            // the KML text built above.
            gtext.SaveFile(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "goog" + System.IO.Path.DirectorySeparatorChar + "traseu.kml", RichTextBoxStreamType.PlainText);
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            // The viewer executable is a fixed absolute path; if it is missing, Process.Start
            // throws, leaving the KML saved and gmes still visible.
            p.StartInfo.FileName = "C:\\Program Files\\Google\\Google Earth\\GoogleEarth.exe";
            // The path is wrapped in double quotes so a current directory containing spaces
            // reaches the viewer as one argument.
            p.StartInfo.Arguments = "\"" + System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "goog" + System.IO.Path.DirectorySeparatorChar + "traseu.kml" + "\"";
            p.Start();
            // Hides the progress message only after the viewer has been started.
            gmes.Visible = false;
            break;
          }
          // Opens a further instance of this same form, built from e.args, and hands it the same
          // parinte so it can reach the shared parent window.
          case "oras":
              {
                  Form_swf c = new Form_swf(e.args);
                  c.parinte = parinte;
                  c.Show();
                  break;
              }
          // Street report: for each vehicle, matches consecutive GPS points to street segments
          // loaded from grid-cell files and lists the street names in order with the time each one
          // started and ended.
          case "raport_strazi":
              {
                  // Equals midnight at the start of yesterday. The string is rebuilt from year,
                  // month and day, so only the date part of Today is kept.
                  DateTime dela = DateTime.Parse(DateTime.Today.AddDays(-1).Year.ToString() + "-" + DateTime.Today.AddDays(-1).Month.ToString() + "-" + DateTime.Today.AddDays(-1).Day.ToString() + " 00:00:00");
                  // Midnight at the start of today. Together with dela it splits time into older
                  // than yesterday, yesterday, and today onwards, and that split drives the choice
                  // below between local files and the URL.
                  DateTime panala = DateTime.Parse(DateTime.Today.Year.ToString() + "-" + DateTime.Today.Month.ToString() + "-" + DateTime.Today.Day.ToString() + " 00:00:00");
                  // Left at DateTime.MinValue when the query has no "dela" key, which then passes
                  // the range checks below as a very early start.
                  DateTime dataini = new DateTime();
                  DateTime datafin = new DateTime();
                  DateTime sever;
                  // mindate serves as the fixed origin for the seconds values (sec0, sec1 and
                  // similar) used in the reports.
                  DateTime mindate = new DateTime(2004, 01, 01);
                  string Id_user = "";
                  string Id_grup = "";
                  string Id_subgrup = "";
                  string nr_masina = "";
                  // Everything after the first '?' is split on '&'. Every pair must contain '=',
                  // because a pair without one makes Substring(0, -1) throw. If e.args has no '?',
                  // IndexOf returns -1 and the whole string is parsed as the query.
                  string[] v1 = e.args.Substring(e.args.IndexOf("?") + 1).Split('&');
                  for (int i = 0; i < v1.Length; i++)
                  {
                      // Dates travel with '~' for the space and '_' for ':', so "…~08_30_00"
                      // parses as "… 08:30:00". Parsing uses the current culture.
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "dela") dataini = DateTime.Parse(v1[i].Substring(v1[i].IndexOf("=") + 1).Replace("~", " ").Replace("_", ":"));
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "panala") datafin = DateTime.Parse(v1[i].Substring(v1[i].IndexOf("=") + 1).Replace("~", " ").Replace("_", ":"));
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "Id_user") Id_user = v1[i].Substring(v1[i].IndexOf("=") + 1);
                      // An empty group value is replaced by "0" before it goes into the download
                      // URL; the try/catch sets the same default if Substring throws.
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "Id_grup") { try { Id_grup = v1[i].Substring(v1[i].IndexOf("=") + 1); if (Id_grup.Length == 0) Id_grup = "0"; } catch { Id_grup = "0"; } }
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "Id_subgrup") { try { Id_subgrup = v1[i].Substring(v1[i].IndexOf("=") + 1); if (Id_subgrup.Length == 0) Id_subgrup = "0"; } catch { Id_subgrup = "0"; } }
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "nr_masina") { try { nr_masina = v1[i].Substring(v1[i].IndexOf("=") + 1); if (nr_masina.Length == 0) nr_masina = "0"; } catch { nr_masina = "0"; } }
                  }

                  // A range that starts before yesterday and ends after today's midnight touches
                  // both boundaries, so it is refused with a message and break leaves the handler.
                  if (dataini < dela && panala < datafin)
                  {
                      System.Windows.Forms.MessageBox.Show("  The time interval contain " + dela.ToString() + " and " + panala.ToString() + "\n  The time interval can contine only one of them");
                      break;
                  }

                  // Ranges that start today or later, or start yesterday and run past today's
                  // midnight, are handed whole to Form_ie as the original URL instead of being
                  // computed from local files.
                  if ((dataini >= panala) || (dataini >= dela && datafin > panala))
                  {
                      /// se va trimite e.args in loc de dataini+" "+datafin
                      Form_ie d = new Form_ie(null, e.args);
                      d.Show();
                      break;
                  }

                  // Once the two checks above have passed, datafin is never later than panala, so
                  // this block always runs when reached.
                  if (datafin <= panala)
                  {
                      WebClient Client = new WebClient();
                      // The vehicle list URL is the part of e.args up to and including '?', with
                      // "cautastrazi" replaced by "voiture", followed by the four filter
                      // parameters. The response is written to temp/masini.txt, overwriting the
                      // previous download.
                      Client.DownloadFile(e.args.Substring(0, e.args.IndexOf("?") + 1).Replace("cautastrazi", "voiture") + "Id_user=" + Id_user + "&Id_grup=" + Id_grup + "&Id_subgrup=" + Id_subgrup + "&nr_masina=" + nr_masina, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "masini.txt");
                      // The RichTextBox is used only to read the downloaded file back as plain
                      // text.
                      container.LoadFile(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "masini.txt", RichTextBoxStreamType.PlainText);
                      // Keeps the text after "<body>" (6 characters long). The response must
                      // contain both body tags, since a missing "</body>" makes the next Substring
                      // throw.
                      string raw = container.Text.Substring(container.Text.IndexOf("<body>") + 6);
                      // Rewrites the response into tab and newline separators: "A<>7<br>B<>8<br>"
                      // becomes "A\t7\nB\t8\n". After the split this gives three entries, the last
                      // one empty.
                      raw = raw.Substring(0, raw.IndexOf("</body>")).Replace("<>", "\t").Replace("<br>", "\n");
                      string[] avl = raw.Split('\n');

                      // Cache of the street segments for the grid cell last loaded: limi holds
                      // seven numbers per segment and nmi ends up holding their names.
                      double[,] limi = null;
                      string[] nmi = null;
                      // Cell indices of the cached file. They start at 0 while real cells run from
                      // 1 to 40, so the first matched point always loads a file.
                      int limidx = 0;
                      int limidy = 0;

                      // CreateText truncates any earlier report; the finally block below disposes
                      // the writer on every exit path, including the early return.
                      System.IO.StreamWriter outp = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "raport.html");
                      try
                      {
                          outp.Write("<html><head><title>Raport strazi</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>RAPORT STRAZI</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>" + DateTimeToStringMySQL(dataini) + " <--> " + DateTimeToStringMySQL(datafin) + "</font></center><table border='0'>");
                          outp.Flush();
                          // Length - 1 skips the empty entry left after the final <br>.
                          for (int i = 0; i < avl.Length - 1; i++)
                          {
                              /// avl[i]: nume_masina \t nr_masina
                              sever = new DateTime();
                              // sever walks one calendar day at a time from the start date,
                              // because the track files are stored one per day.
                              sever = dataini;
                              double sec = datafin.Subtract(dataini).TotalSeconds;
                              double sec0 = dataini.Subtract(mindate).TotalSeconds;
                              double sec1 = datafin.Subtract(mindate).TotalSeconds;
                              // aparut stays true until the vehicle's first in-range point, so
                              // vehicles without data get no table and no closing tags.
                              bool aparut = true;

                              // Sets a far-away previous point so the first real point fails the
                              // distance test below and only becomes the reference.
                              double lat = 1000000;
                              double lon = 1000000;
                              // lst_loc is the street being driven and last_lst_loc the time it
                              // began; lst_time and last_lst_time hold the latest matched street
                              // and its time, used for the final row.
                              string lst_loc = "";
                              string lst_time = "";
                              string last_lst_loc = "";
                              string last_lst_time = "";
                              // Compares the midnight of sever with datafin, so the day containing
                              // datafin is still read even when datafin falls in the middle of it.
                              while (DateTime.Parse(DateToStringMySQL(sever) + " 00:00:00") <= datafin)
                              {
                                  /// pentru nr_masina
                                  if (System.IO.Directory.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString()))
                                  {
                                      // Month and day are written without zero padding, e.g.
                                      // date/…/3/7/B12.txt. IsInsideFolder rejects a vehicle
                                      // number whose path would resolve outside "date", for
                                      // example one containing "..\".
                                      if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString() + System.IO.Path.DirectorySeparatorChar + avl[i].Substring(avl[i].IndexOf('\t') + 1) + ".txt") && IsInsideFolder(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString() + System.IO.Path.DirectorySeparatorChar + avl[i].Substring(avl[i].IndexOf('\t') + 1) + ".txt"))
                                      {
                                          System.IO.StreamReader datefile = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString() + System.IO.Path.DirectorySeparatorChar + avl[i].Substring(avl[i].IndexOf('\t') + 1) + ".txt");
                                          string rawln = null;
                                          while ((rawln = datefile.ReadLine()) != null)
                                          {
                                              // Fields are time, two coordinates, speed and
                                              // direction; fields 1 to 3 are used here.
                                              string[] crt = rawln.Split('\t');
                                              // The time field is joined to the file's date, and
                                              // only records within [dataini, datafin] are
                                              // processed; the first and last day files are
                                              // therefore trimmed to the requested hours.
                                              if (DateTime.Parse(DateToStringMySQL(sever) + " " + crt[1]) >= dataini && DateTime.Parse(DateToStringMySQL(sever) + " " + crt[1]) <= datafin)
                                              {
                                                  if (aparut)
                                                  {
                                                      // The vehicle name is the text before the tab in the
                                                      // list entry, and the file name is the text after
                                                      // it.
                                                      outp.Write("<tr><td><font face='arial, verdana' color='#ff3300' size='2'>Masina <b>" + avl[i].Substring(0, avl[i].IndexOf('\t')) + "</b></font><br><table border='1' align='left' cellspacing='0' cellpadding='0'><tr><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>De la</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>Pana la</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>Strada</font></th></tr>");
                                                      outp.Flush();
                                                      aparut = false;
                                                  }

                                                  // The raw coordinates go through ll_s and then
                                                  // xy_from_latlon for the current localitatea; the
                                                  // grid and segments below work on this x/y pair.
                                                  double[] axy = xy_from_latlon(localitatea, ll_s(crt[2]), ll_s(crt[3]));
                                                  double x = axy[0];
                                                  double y = axy[1];
                                                  string time = DateToStringMySQL(sever) + " " + crt[1];
                                                  // A point is matched only if it lies within
                                                  // factor(localitatea) * 150 of the previous one and
                                                  // differs from it in both coordinates; a zero
                                                  // product means one axis did not change, and the
                                                  // heading would then be undefined for the angle
                                                  // test.
                                                  if (Math.Sqrt(Math.Pow(x - lat, 2.0) + Math.Pow(y - lon, 2.0)) < factor(localitatea) * 150 && (x - lat) * (y - lon) != 0)
                                                  {
                                                      double dx = x - lat;
                                                      double dy = y - lon;

                                                      // Maps x to one of 40 cells 3840 units wide,
                                                      // starting at -76800 and clamped to 1..40. For x =
                                                      // 0, 76800 / 3840 = 20 gives cell 20; x = 1000 gives
                                                      // ceil(20.26) = 21; anything at or below -76800
                                                      // gives 1.
                                                      int crt_x = (int)Math.Min(Math.Max(1, Math.Ceiling((x + 76800.0) / 3840.0)), 40.0);
                                                      int crt_y = (int)Math.Min(Math.Max(1, Math.Ceiling((y + 76800.0) / 3840.0)), 40.0);

                                                      // The street file is read only when the point enters
                                                      // a different cell, so consecutive points in one
                                                      // cell reuse limi and nmi.
                                                      if (limidx != crt_x || limidy != crt_y)
                                                      {
                                                          // Street files live at
                                                          // structura/<localitatea>/r_<x>/c_<y>.txt.
                                                          if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "structura" + System.IO.Path.DirectorySeparatorChar + localitatea + System.IO.Path.DirectorySeparatorChar + "r_" + crt_x.ToString() + System.IO.Path.DirectorySeparatorChar + "c_" + crt_y.ToString() + ".txt"))
                                                          {
                                                              raw = "";
                                                              System.IO.StreamReader strad = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "structura" + System.IO.Path.DirectorySeparatorChar + localitatea + System.IO.Path.DirectorySeparatorChar + "r_" + crt_x.ToString() + System.IO.Path.DirectorySeparatorChar + "c_" + crt_y.ToString() + ".txt");
                                                              while ((rawln = strad.ReadLine()) != null)
                                                                  raw = raw + (raw.Length > 0 ? "\n" : "") + rawln;
                                                              strad.Close();
                                                          }
                                                          else
                                                          {
                                                              System.Windows.Forms.MessageBox.Show("There is no " + System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "structura" + System.IO.Path.DirectorySeparatorChar + localitatea + System.IO.Path.DirectorySeparatorChar + "r_" + crt_x.ToString() + System.IO.Path.DirectorySeparatorChar + "c_" + crt_y.ToString() + ".txt file");
                                                              // A missing cell file ends the whole command: the
                                                              // handler returns, the finally block disposes the
                                                              // half-written report, and no report window opens.
                                                              return;
                                                          }
                                                          // A file of 20 characters or fewer is treated as
                                                          // holding no segments; the cache is cleared, so
                                                          // points in that cell match nothing.
                                                          if (raw.Length > 20)
                                                          {
                                                              nmi = raw.Split('\n');
                                                              // Columns 0 to 3 are the segment end points (x1, y1,
                                                              // x2, y2) and columns 4 to 6 are the line
                                                              // coefficients a, b and c used for the perpendicular
                                                              // distance.
                                                              limi = new double[nmi.Length, 7];
                                                              for (int j = 0; j < nmi.Length; j++)
                                                              {
                                                                  string[] vl = nmi[j].Split('\t');
                                                                  // Fields 1 to 7 of each line are the numbers; field
                                                                  // 0 is not read.
                                                                  limi[j, 0] = double.Parse(vl[1]);
                                                                  limi[j, 1] = double.Parse(vl[2]);
                                                                  limi[j, 2] = double.Parse(vl[3]);
                                                                  limi[j, 3] = double.Parse(vl[4]);
                                                                  limi[j, 4] = double.Parse(vl[5]);
                                                                  limi[j, 5] = double.Parse(vl[6]);
                                                                  limi[j, 6] = double.Parse(vl[7]);
                                                                  // nmi is reused: after this loop each entry holds
                                                                  // only the street name from field 8.
                                                                  nmi[j] = vl[8];
                                                              }
                                                          }
                                                          else
                                                          {
                                                              nmi = null;
                                                              limi = null;
                                                          }

                                                          limidx = crt_x;
                                                          limidy = crt_y;
                                                      }

                                                      if (nmi != null)
                                                      {
                                                          int dl = -1;
                                                          // Starting the best distance at 400 also sets the
                                                          // largest perpendicular distance that can match; a
                                                          // point farther than 400 from every line matches
                                                          // nothing.
                                                          double dxdl = 400;
                                                          // A segment qualifies if the point lies inside the
                                                          // circle whose diameter is the segment, its distance
                                                          // to the line is smaller than the best so far, and
                                                          // the travel direction is within about 30 degrees of
                                                          // the segment either way, since |cos| > 0.866 and
                                                          // cos 30° ≈ 0.866.
                                                          for (int j = 0; j < nmi.Length; j++)
                                                              if (Math.Sqrt(Math.Pow(x - (limi[j, 2] + limi[j, 0]) / 2.0, 2.0) + Math.Pow(y - (limi[j, 3] + limi[j, 1]) / 2.0, 2.0)) < Math.Sqrt(Math.Pow(limi[j, 2] - limi[j, 0], 2.0) + Math.Pow(limi[j, 3] - limi[j, 1], 2.0)) / 2.0
                                                                  &&
                                                                  Math.Abs(x * limi[j, 4] + y * limi[j, 5] + limi[j, 6]) / Math.Sqrt(limi[j, 4] * limi[j, 4] + limi[j, 5] * limi[j, 5]) < dxdl
                                                                  && Math.Abs((dx * (limi[j, 2] - limi[j, 0]) + dy * (limi[j, 3] - limi[j, 1])) / (Math.Sqrt(dx * dx + dy * dy) * Math.Sqrt(Math.Pow(limi[j, 2] - limi[j, 0], 2.0) + Math.Pow(limi[j, 3] - limi[j, 1], 2.0)))) > 0.866)
                                                              {
                                                                  // The nearest qualifying segment wins, because each
                                                                  // match lowers dxdl for the segments tested after
                                                                  // it.
                                                                  dxdl = Math.Abs(x * limi[j, 4] + y * limi[j, 5] + limi[j, 6]) / Math.Sqrt(limi[j, 4] * limi[j, 4] + limi[j, 5] * limi[j, 5]);
                                                                  dl = j;
                                                              }
                                                          if (dl > -1)
                                                          {
                                                              // Street changes are what produce rows; points
                                                              // matching the same street only refresh lst_time and
                                                              // last_lst_time.
                                                              if (nmi[dl] != lst_loc)
                                                              {
                                                                  // The first matched street writes nothing; a row is
                                                                  // written only when a previous street is closed,
                                                                  // with its start time and the current time as its
                                                                  // end.
                                                                  if (lst_loc.Length > 0 && last_lst_loc.Length > 0)
                                                                  {
                                                                      outp.Write("<tr><td align='left' bgcolor='#FFEBCD' width='130'><font face='arial, verdana' color='#CD3700' size='1'>" + last_lst_loc + "</font></td><td align='left' bgcolor='#FFEBCD' width='130'><font face='arial, verdana' color='#CD3700' size='1'>" + time + "</font></td><td align='center' bgcolor='#FFEBCD'  width='600'><font face='arial, verdana' color='#CD3700' size='1'>" + lst_loc + "</font></td></tr>");
                                                                      outp.Flush();
                                                                  }
                                                                  lst_loc = nmi[dl];
                                                                  // Despite its name, last_lst_loc holds the start
                                                                  // time of the newly entered street.
                                                                  last_lst_loc = time;
                                                              }
                                                              lst_time = nmi[dl];
                                                              last_lst_time = time;
                                                          }
                                                      }

                                                  }
                                                  // The previous point advances on every in-range
                                                  // record, matched or not, so dx and dy always
                                                  // describe the latest movement.
                                                  lat = x;
                                                  lon = y;
                                              }
                                          }
                                          datefile.Close();
                                      }
                                  }
                                  // Advances one day; the loop ends once that day's midnight
                                  // passes datafin.
                                  sever = sever.AddDays(1);
                              }
                              if (!aparut)
                              {
                                  // After the last day the street still open is written with its
                                  // last matched time, unless that time equals its start, which
                                  // would give a zero-length row.
                                  if (lst_loc.Length > 0 && last_lst_loc.Length > 0 && lst_time.Length > 0 && last_lst_time.Length > 0 && last_lst_time != last_lst_loc)
                                  {
                                      outp.Write("<tr><td align='left' bgcolor='#FFEBCD' width='130'><font face='arial, verdana' color='#CD3700' size='1'>" + last_lst_loc + "</font></td><td align='left' bgcolor='#FFEBCD' width='130'><font face='arial, verdana' color='#CD3700' size='1'>" + last_lst_time + "</font></td><td align='center' bgcolor='#FFEBCD'  width='600'><font face='arial, verdana' color='#CD3700' size='1'>" + lst_time + "</font></td></tr>");
                                      outp.Flush();
                                  }
                                  // Closes the vehicle's inner table and its outer row; this runs
                                  // only when a header was written.
                                  outp.Write("</table></td></tr>");
                                  outp.Flush();
                              }
                          }
                          outp.Write("</table></body></html>");
                          outp.Flush();
                          // Close runs inside try, so the Dispose in finally matters only when an
                          // exception or the early return skips it.
                          outp.Close();
                      }
                      finally
                      {
                          if (outp != null)
                              ((IDisposable)outp).Dispose();
                      }
                      // The report is passed as a local file path and the form gets no parent,
                      // unlike the general report below.
                      Form_ie f = new Form_ie(null, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "raport.html");
                      f.Show();
                  }
                  break;
              }
          // Input/event report: lists each event of each vehicle, then totals, for every input
          // label, the time in each state and the number of changes.
          case "raport_io":
              {
                  // Nine labels, indexed by event code minus one, so codes 1 to 9 name the inputs.
                  string[] regimio = new string[9];
                  // inputuri.txt lines are "key\tlabel"; keys I1 to I8 and I92 fill the slots, and
                  // slots whose key is absent stay null.
                  if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "inputuri.txt"))
                  {
                      System.IO.StreamReader inpf = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "inputuri.txt");
                      string rawln = null;
                      while ((rawln = inpf.ReadLine()) != null)
                      {
                          string[] vl = rawln.Split('\t');
                          // A line without a tab makes vl[1] throw for a recognised key;
                          // unrecognised keys are skipped before vl[1] is read.
                          switch(vl[0])
                          {
                              case "I1":
                                  regimio[0] = vl[1];
                                  break;
                              case "I2":
                                  regimio[1] = vl[1];
                                  break;
                              case "I3":
                                  regimio[2] = vl[1];
                                  break;
                              case "I4":
                                  regimio[3] = vl[1];
                                  break;
                              case "I5":
                                  regimio[4] = vl[1];
                                  break;
                              case "I6":
                                  regimio[5] = vl[1];
                                  break;
                              case "I7":
                                  regimio[6] = vl[1];
                                  break;
                              case "I8":
                                  regimio[7] = vl[1];
                                  break;
                              // The key I92 fills slot 8, the slot used for event code 9.
                              case "I92":
                                  regimio[8] = vl[1];
                                  break;
                          }
                      }
                      inpf.Close();
                  }
                  else
                  {
                      // Without the file each input is labelled with its own key, and slot 8 gets
                      // "Vanzare".
                      regimio[0] = "I1";
                      regimio[1] = "I2";
                      regimio[2] = "I3";
                      regimio[3] = "I4";
                      regimio[4] = "I5";
                      regimio[5] = "I6";
                      regimio[6] = "I7";
                      regimio[7] = "I8";
                      regimio[8] = "Vanzare";
                  }

                  // The range checks and query parsing repeat those of the street report, with the
                  // same three outcomes.
                  DateTime dela = DateTime.Parse(DateTime.Today.AddDays(-1).Year.ToString() + "-" + DateTime.Today.AddDays(-1).Month.ToString() + "-" + DateTime.Today.AddDays(-1).Day.ToString() + " 00:00:00");
                  DateTime panala = DateTime.Parse(DateTime.Today.Year.ToString() + "-" + DateTime.Today.Month.ToString() + "-" + DateTime.Today.Day.ToString() + " 00:00:00");
                  DateTime dataini = new DateTime();
                  DateTime datafin = new DateTime();
                  DateTime sever = new DateTime();
                  DateTime mindate = new DateTime(2004, 01, 01);
                  string Id_user = "";
                  string Id_grup = "";
                  string Id_subgrup = "";
                  string nr_masina = "";

                  string[] v1 = e.args.Substring(e.args.IndexOf("?") + 1).Split('&');
                  for (int i = 0; i < v1.Length; i++)
                  {
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "dela") dataini = DateTime.Parse(v1[i].Substring(v1[i].IndexOf("=") + 1).Replace("~", " ").Replace("_", ":"));
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "panala") datafin = DateTime.Parse(v1[i].Substring(v1[i].IndexOf("=") + 1).Replace("~", " ").Replace("_", ":"));
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "Id_user") Id_user = v1[i].Substring(v1[i].IndexOf("=") + 1);
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "Id_grup") { try { Id_grup = v1[i].Substring(v1[i].IndexOf("=") + 1); if (Id_grup.Length == 0) Id_grup = "0"; } catch { Id_grup = "0"; } }
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "Id_subgrup") { try { Id_subgrup = v1[i].Substring(v1[i].IndexOf("=") + 1); if (Id_subgrup.Length == 0) Id_subgrup = "0"; } catch { Id_subgrup = "0"; } }
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "nr_masina") { try { nr_masina = v1[i].Substring(v1[i].IndexOf("=") + 1); if (nr_masina.Length == 0) nr_masina = "0"; } catch { nr_masina = "0"; } }
                  }

                  // Same rule as the street report: a range covering both yesterday's and today's
                  // midnight is refused.
                  if (dataini < dela && panala < datafin)
                  {
                      System.Windows.Forms.MessageBox.Show("  The time interval contain " + dela.ToString() + " and " + panala.ToString() + "\n  The time interval can contine only one of them");
                      break;
                  }

                  if ((dataini >= panala) || (dataini >= dela && datafin > panala))
                  {
                      /// se va trimite e.args in loc de dataini+" "+datafin
                      Form_ie d = new Form_ie(null, e.args);
                      d.Show();
                      break;
                  }

                  if (datafin <= panala)
                  {
                      WebClient Client = new WebClient();
                      // Here "cauta2" is the part of the URL replaced by "voiture".
                      Client.DownloadFile(e.args.Substring(0, e.args.IndexOf("?") + 1).Replace("cauta2", "voiture") + "Id_user=" + Id_user + "&Id_grup=" + Id_grup + "&Id_subgrup=" + Id_subgrup + "&nr_masina=" + nr_masina, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "masini.txt");
                      container.LoadFile(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "masini.txt", RichTextBoxStreamType.PlainText);
                      string raw = container.Text.Substring(container.Text.IndexOf("<body>") + 6);
                      // Same body extraction and separator rewriting as in the street report.
                      raw = raw.Substring(0, raw.IndexOf("</body>")).Replace("<>", "\t").Replace("<br>", "\n");
                      string[] avl = raw.Split('\n');

                      System.IO.StreamWriter outp = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "raport.html");
                      try
                      {
                          outp.Write("<html><head><title>Raport IO</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>RAPORT IO</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>" + DateTimeToStringMySQL(dataini) + " <--> " + DateTimeToStringMySQL(datafin) + "</font></center><table border='0'>");
                          outp.Flush();
                          // Length - 1 again skips the empty entry after the final <br>.
                          for (int i = 0; i < avl.Length - 1; i++)
                          {
                              // Parallel arrays: aux2 holds each distinct input label in
                              // first-seen order, and aux1 holds at the same index the events for
                              // it as "seconds,state" pairs joined by ';'.
                              string[] aux1 = new string[0];
                              string[] aux2 = new string[0];

                              /// avl[i]: nume_masina \t nr_masina
                              sever = new DateTime();
                              sever = dataini;
                              double sec = datafin.Subtract(dataini).TotalSeconds;
                              double sec0 = dataini.Subtract(mindate).TotalSeconds;
                              double sec1 = datafin.Subtract(mindate).TotalSeconds;
                              bool aparut = true;
                              // Day loop as in the street report, reading the ev_ files instead of
                              // the position files.
                              while (DateTime.Parse(DateToStringMySQL(sever) + " 00:00:00") <= datafin)
                              {
                                  /// pentru nr_masina
                                  if (System.IO.Directory.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString()))
                                  {
                                      // Event files are named ev_<number>.txt in the same per-day
                                      // folder, and the same containment check applies.
                                      if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "ev_" + avl[i].Substring(avl[i].IndexOf('\t') + 1) + ".txt") && IsInsideFolder(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "ev_" + avl[i].Substring(avl[i].IndexOf('\t') + 1) + ".txt"))
                                      {
                                          System.IO.StreamReader fis = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "ev_" + avl[i].Substring(avl[i].IndexOf('\t') + 1) + ".txt");
                                          string rawln = null;
                                          while ((rawln = fis.ReadLine()) != null)
                                          {
                                              // Fields are time, event code, state and a detail
                                              // text; field 3 is read only for code 92.
                                              string[] crt = rawln.Split('\t');
                                              // The time is field 0 here, not field 1 as in the
                                              // position files.
                                              if (DateTime.Parse(DateToStringMySQL(sever) + " " + crt[0]) >= dataini && DateTime.Parse(DateToStringMySQL(sever) + " " + crt[0]) <= datafin)
                                              {
                                                  if (aparut)
                                                  {
                                                      outp.Write("<tr><td><font face='arial, verdana' color='#ff3300' size='2'>Masina <b>" + avl[i].Substring(0, avl[i].IndexOf('\t')) + "</b></font><br><table border='1' align='left' cellspacing='0' cellpadding='0'><tr><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>Moment</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>Eveniment</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>Tip</font></th></tr>");
                                                      outp.Flush();
                                                      aparut = false;
                                                  }

                                                  string time = DateToStringMySQL(sever) + " " + crt[0];
                                                  // code becomes the Eveniment column and verbose the
                                                  // Tip column.
                                                  string code = "";
                                                  string verbose = crt[2];
                                                  // States "0" and "1" are rewritten as "deschis" and
                                                  // "inchis" before the code branches below, and the
                                                  // per-input totals depend on these words.
                                                  if (verbose == "0")
                                                      verbose = "deschis";
                                                  if (verbose == "1")
                                                      verbose = "inchis";
                                                  // Codes 90 and 91 get fixed labels and no state;
                                                  // code 90 rows are dropped further down.
                                                  if (crt[1] == "90")
                                                  {
                                                      code = "Restartare";
                                                      verbose = "-";
                                                  }
                                                  else if (crt[1] == "91")
                                                  {
                                                      code = "online fara GPS";
                                                      verbose = "-";
                                                  }
                                                  else if (int.Parse(crt[1]) >= 60 && int.Parse(crt[1]) <= 66)
                                                  {
                                                      // the unit's alarms, named as in the main window's event report
                                                      code = new string[] { "Low battery alarm", "Over speed alarm", "Movement alarm", "Geo fence alarm", "Alarma unitate pornita", "Enter in blind area", "Exit of blind area" }[int.Parse(crt[1]) - 60];
                                                      verbose = "-";
                                                  }
                                                  else if (crt[1] == "92")
                                                  {
                                                      // Sale events read the detail field; only text
                                                      // starting with "vzz(" is expanded, any other text
                                                      // is shown as it is.
                                                      code = "Vanzare";
                                                      verbose = crt[3];
                                                      // The detail must be at least four characters long
                                                      // for this check.
                                                      if (verbose.Substring(0, 4) == "vzz(")
                                                      {
                                                          // Takes the text between the parentheses: for
                                                          // "vzz(a#b#c)", '(' is at 3 and ')' at 9, so the
                                                          // length is 5 and the result "a#b#c". Split on '#',
                                                          // element 1 is the client code, elements 2 up to the
                                                          // next-to-last are items, and the last is the total
                                                          // discount.
                                                          string[] vzz = verbose.Substring(4, verbose.IndexOf(")") - verbose.IndexOf("(") - 1).Split('#');
                                                          verbose = vzz[1];

                                                          /// clienti
                                                          if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "sales" + System.IO.Path.DirectorySeparatorChar + "clvanz.txt"))
                                                          {
                                                              // sales/clvanz.txt maps a client code in column 0 to
                                                              // the text shown in column 1; the first match wins,
                                                              // and an unknown code stays as it is.
                                                              System.IO.StreamReader fisd = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "sales" + System.IO.Path.DirectorySeparatorChar + "clvanz.txt");
                                                              string rawdl = null;
                                                              bool cont_read = true;
                                                              // cont_read is checked after ReadLine, so one more
                                                              // line is read after the match before the loop
                                                              // stops.
                                                              while ((rawdl = fisd.ReadLine()) != null && cont_read)
                                                              {
                                                                  string[] crtd = rawdl.Split('\t');

                                                                  if (crtd[0] == verbose)
                                                                  {
                                                                      verbose = crtd[1];
                                                                      cont_read = false;
                                                                  }
                                                              }
                                                              fisd.Close();
                                                          }


                                                          if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "sales" + System.IO.Path.DirectorySeparatorChar + "prodvanz.txt"))
                                                          {
                                                              // Items run from index 2 to Length - 2; with
                                                              // "c#7#p1~2~5#p2~1~0#10" the items are "p1~2~5" and
                                                              // "p2~1~0" and the total is "10".
                                                              for (int k = 2; k < vzz.Length - 1; k++)
                                                              {
                                                                  // The product file is opened anew for each item, so
                                                                  // each lookup scans it from its first line.
                                                                  System.IO.StreamReader fisd = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "sales" + System.IO.Path.DirectorySeparatorChar + "prodvanz.txt");
                                                                  string rawdl = null;
                                                                  bool cont_read = true;
                                                                  while ((rawdl = fisd.ReadLine()) != null && cont_read)
                                                                  {
                                                                      string[] crtd = rawdl.Split('\t');
                                                                      // Each item is "product~quantity~discount"; the
                                                                      // product code is matched against column 0 and its
                                                                      // column 1 text is shown.
                                                                      string[] drm = vzz[k].Split('~');

                                                                      if (crtd[0] == drm[0])
                                                                      {
                                                                          // Every item found adds a "<br>"-separated line;
                                                                          // items whose code is missing add nothing.
                                                                          verbose = verbose + "<br>" + crtd[1] + " - " + drm[1] + " buc., discount " + drm[2];
                                                                          cont_read = false;
                                                                      }
                                                                  }
                                                                  fisd.Close();
                                                              }

                                                              // The total is added only when prodvanz.txt exists,
                                                              // even if no item matched.
                                                              verbose = verbose + "<br>discount total: " + vzz[vzz.Length - 1];
                                                          }
                                                      }
                                                  }
                                                  else
                                                  {
                                                      // Any other code names an input through regimio, so
                                                      // code 4 shows the label in slot 3; a code above 9
                                                      // or below 1 is out of range.
                                                      code = regimio[int.Parse(crt[1]) - 1];

                                                      // Event time in seconds since mindate, the same
                                                      // scale as sec0 and sec1 used in the totals.
                                                      DateTime tdup = DateTime.Parse(DateToStringMySQL(sever) + " " + crt[0]);
                                                      double sdup = tdup.Subtract(mindate).TotalSeconds;
                                                      bool fadd = true;
                                                      int pupoz = -1;
                                                      // Linear search for the label; equal labels from
                                                      // different codes share one entry.
                                                      for (int j = 0; j < aux2.Length; j++)
                                                          if (aux2[j] == code)
                                                          {
                                                              fadd = false;
                                                              pupoz = j;
                                                              break;
                                                          }
                                                      // A new label grows both arrays by one through a
                                                      // copy, keeping aux2 and aux1 aligned index by
                                                      // index.
                                                      if (fadd)
                                                      {
                                                          string[] aux3 = new string[aux2.Length + 1];
                                                          string[] aux4 = new string[aux2.Length + 1];
                                                          for (int j = 0; j < aux2.Length; j++)
                                                          {
                                                              aux3[j] = aux2[j];
                                                              aux4[j] = aux1[j];
                                                          }
                                                          aux3[aux2.Length] = code;
                                                          // The state stored is verbose after the rewrite
                                                          // above, so the totals see "deschis", "inchis" or
                                                          // the raw state text.
                                                          aux4[aux2.Length] = sdup + "," + verbose;
                                                          aux2 = aux3;
                                                          aux1 = aux4;
                                                      }
                                                      else
                                                      {
                                                          // Repeated labels append ";seconds,state", keeping
                                                          // events in file order, which is time order within a
                                                          // day and day order across the loop.
                                                          aux1[pupoz] = aux1[pupoz] + ";" + sdup + "," + verbose;
                                                      }
                                                  }
                                                  // Restart events are decoded but never written;
                                                  // every other event, including alarms and sales,
                                                  // becomes a row.
                                                  if (code != "Restartare")
                                                  {
                                                      outp.Write("<tr><td align='left' bgcolor='#FFEBCD' width='130'><font face='arial, verdana' color='#CD3700' size='1'>" + time + "</font></td><td align='center' bgcolor='#FFEBCD'  width='100'><font face='arial, verdana' color='#CD3700' size='1'>" + code + "</font></td><td align='center' bgcolor='#FFEBCD' width='500'><font face='arial, verdana' color='#CD3700' size='1'>" + verbose + "</font></td></tr>");
                                                      outp.Flush();
                                                  }
                                              }
                                          }
                                          fis.Close();
                                      }
                                  }
                                  sever = sever.AddDays(1);
                              }
                              if (!aparut)
                              {
                                  // Closes the event table before the per-input summary table that
                                  // follows for the same vehicle.
                                  outp.Write("</table></td></tr>");
                                  outp.Flush();
                                  // Columns show stog as Oprit and stif as Pornit, then nog and
                                  // nif as the two counters.
                                  outp.Write("<tr><td><table border='1'><tr><td>Senzor</td><td align='center'>Oprit</td><td align='center'>Pornit</td><td align='center'>Opriri</td><td align='center'>Porniri</td></tr>");
                                  outp.Flush();
                                  for (int j = 0; j < aux2.Length; j++)
                                  {
                                      outp.Write("<tr><td>" + aux2[j] + "</td>");
                                      outp.Flush();
                                      // Every label in aux2 has at least one pair, so auxl[0] is
                                      // always present.
                                      string[] auxl = aux1[j].Split(';');
                                      double stog = 0;
                                      double stif = 0;
                                      double nog = 0;
                                      double nif = 0;
                                      // prima pornire
                                      string[] auxw = auxl[0].Split(',');
                                      // auxq holds the time of the previous event and stare its
                                      // state as the loop moves forward.
                                      double auxq = Double.Parse(auxw[0]);
                                      string stare = auxw[1];
                                      // The span from the window start to the first event goes to
                                      // stif when that event is "inchis", otherwise to stog. Only
                                      // this comparison ignores case.
                                      if (stare.ToLower() == "inchis")
                                      {
                                          stif = auxq - sec0;
                                          nif++;
                                      }
                                      else
                                      {
                                          stog = auxq - sec0;
                                          nog++;
                                      }
                                      // Each later event adds the span since the previous event to
                                      // stif if the new event is "inchis", otherwise to stog, and
                                      // counts one change in that direction.
                                      for (int k = 1; k < auxl.Length; k++)
                                      {
                                          auxw = auxl[k].Split(',');
                                          if (auxw[1] == "inchis")
                                          {
                                              stif = stif + Double.Parse(auxw[0]) - auxq;
                                              nif++;
                                          }
                                          else
                                          {
                                              stog = stog + Double.Parse(auxw[0]) - auxq;
                                              nog++;
                                          }
                                          auxq = Double.Parse(auxw[0]);
                                          stare = auxw[1];
                                      }
                                      // The tail from the last event to the window end goes the
                                      // other way: after "inchis" it counts to stog. For sec0 = 0,
                                      // events at 100 "inchis" and 400 "deschis", and sec1 = 1000:
                                      // stif = 100 + 600 = 700 and stog = 300.
                                      if (stare == "inchis")
                                      {
                                          stog = stog + sec1 - auxq;
                                      }
                                      else
                                      {
                                          stif = stif + sec1 - auxq;
                                      }
                                      // s_to_t formats the two second totals; the counters are
                                      // written as they are.
                                      outp.Write("<td align='right'>" + s_to_t(stog) + "</td><td align='right'>" + s_to_t(stif) + "</td>" + "<td align='center'>" + nog + "</td><td align='center'>" + nif + "</td>" + "</tr>");
                                      outp.Flush();
                                  }
                                  outp.Write("</table></td></tr>");
                                  outp.Flush();
                              }
                          }
                          outp.Write("</table></body></html>");
                          outp.Flush();
                          // Same writer closing and disposal pattern as the street report.
                          outp.Close();
                      }
                      finally
                      {
                          if (outp != null)
                              ((IDisposable)outp).Dispose();
                      }
                      // Shown without a parent, like the street report.
                      Form_ie f = new Form_ie(null, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "raport.html");
                      f.Show();
                  }
                  break;
              }
          // General report: splits each vehicle's track into stops, stationary periods, movements
          // and gaps with no data, with distances, speeds, geofence entries and exits, visited
          // points and an estimated consumption, and saves the stationary periods to
          // temp/stationari.txt.
          case "raport":
              {
                  DateTime dela = DateTime.Parse(DateTime.Today.AddDays(-1).Year.ToString() + "-" + DateTime.Today.AddDays(-1).Month.ToString() + "-" + DateTime.Today.AddDays(-1).Day.ToString() + " 00:00:00");
                  DateTime panala = DateTime.Parse(DateTime.Today.Year.ToString() + "-" + DateTime.Today.Month.ToString() + "-" + DateTime.Today.Day.ToString() + " 00:00:00");
                  DateTime dataini = new DateTime();
                  DateTime datafin = new DateTime();
                  DateTime mindate = new DateTime(2004, 01, 01);
                  // Bounding box on the raw coordinate integers; any key missing from the query
                  // leaves 0, which together with the filter below excludes every point whose raw
                  // value lies outside that range.
                  int x0 = 0;
                  int x1 = 0;
                  int y0 = 0;
                  int y1 = 0;
                  string Id_user = "";
                  string Id_grup = "";
                  string Id_subgrup = "";
                  string nr_masina = "";

                  string[] v1 = e.args.Substring(e.args.IndexOf("?") + 1).Split('&');
                  for (int i = 0; i < v1.Length; i++)
                  {
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "dela") dataini = DateTime.Parse(v1[i].Substring(v1[i].IndexOf("=") + 1).Replace("~", " ").Replace("_", ":"));
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "panala") datafin = DateTime.Parse(v1[i].Substring(v1[i].IndexOf("=") + 1).Replace("~", " ").Replace("_", ":"));
                      // These four values must be integers, since int.Parse throws on anything
                      // else.
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "lat_min") x0 = int.Parse(v1[i].Substring(v1[i].IndexOf("=") + 1));
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "lat_max") x1 = int.Parse(v1[i].Substring(v1[i].IndexOf("=") + 1));
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "long_min") y0 = int.Parse(v1[i].Substring(v1[i].IndexOf("=") + 1));
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "long_max") y1 = int.Parse(v1[i].Substring(v1[i].IndexOf("=") + 1));
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "Id_user") Id_user = v1[i].Substring(v1[i].IndexOf("=") + 1);
                      // Unlike the street and input reports, empty group values are not replaced
                      // by "0" here.
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "Id_grup") Id_grup = v1[i].Substring(v1[i].IndexOf("=") + 1);
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "Id_subgrup") Id_subgrup = v1[i].Substring(v1[i].IndexOf("=") + 1);
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "nr_masina") nr_masina = v1[i].Substring(v1[i].IndexOf("=") + 1);
                  }

                  // Same interval rules as the other reports.
                  if (dataini < dela && panala < datafin)
                  {
                      System.Windows.Forms.MessageBox.Show("  The time interval contain " + dela.ToString() + " and " + panala.ToString() + "\n  The time interval can contine only one of them");
                      break;
                  }

                  if ((dataini >= panala) || (dataini >= dela && datafin > panala))
                  {
                      /// se va trimite e.args in loc de dataini+" "+datafin
                      Form_ie d = new Form_ie(null, e.args);
                      d.Show();
                      break;
                  }

                  if (datafin <= panala)
                  {
                      WebClient Client = new WebClient();
                      // Same download as the input report, with "cauta2" replaced.
                      Client.DownloadFile(e.args.Substring(0, e.args.IndexOf("?") + 1).Replace("cauta2", "voiture") + "Id_user=" + Id_user + "&Id_grup=" + Id_grup + "&Id_subgrup=" + Id_subgrup + "&nr_masina=" + nr_masina, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "masini.txt");
                      container.LoadFile(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "masini.txt", RichTextBoxStreamType.PlainText);
                      string raw = container.Text.Substring(container.Text.IndexOf("<body>") + 6);
                      raw = raw.Substring(0, raw.IndexOf("</body>")).Replace("<>", "\t").Replace("<br>", "\n");
                      string[] avl = raw.Split('\n');

                      // stationari collects one tab-separated line per stationary period across
                      // all vehicles; it is written to disk once after the report.
                      string stationari = "";
                      string[] stationareinf = null;
                      // 8 rows by n points for the current day: name and three descriptive fields,
                      // x, y, radius and minimum duration.
                      string[,] stationari_puncte = null;
                      System.IO.StreamWriter outp = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "raport.html");
                      try
                      {
                          // The page script sends the texts of the clicked row's first, third and
                          // fourth cells, joined by ';', to window.external.PopulateWindow, so the
                          // host showing the page must expose that method.
                          outp.Write("<html>\r\n<head>\r\n<title>Raport</title>\r\n<meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'>\r\n\t<script language=\"JavaScript\" id=\"clientEventHandlersJS\">\r\n\t\t<!--\r\n\t\tfunction callHostUI(sectionName)\r\n\t\t{\r\n\t\t\twindow.external.PopulateWindow(sectionName);\r\n\t\t}\r\n\t\t-->\r\n\t</script>\r\n</head>\r\n<body onmousedown=\"event.srcElement.tagName=='TD'?callHostUI(event.srcElement.parentNode.children(0).innerText+';'+event.srcElement.parentNode.children(2).innerText+';'+event.srcElement.parentNode.children(3).innerText):event.srcElement.parentNode.tagName=='TD'?callHostUI(event.srcElement.parentNode.parentNode.children(0).innerText+';'+event.srcElement.parentNode.parentNode.children(2).innerText+';'+event.srcElement.parentNode.parentNode.children(3).innerText):{}\" bgcolor='#D9D9D9' text='#0D287B'>\r\n<center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>RAPORT</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>" + DateTimeToStringMySQL(dataini) + " <--> " + DateTimeToStringMySQL(datafin) + "</font></center><table border='0'><tr><td>");
                          outp.Flush();

                          // Accumulates one summary row per vehicle for the Sinteza table written
                          // after all vehicles.
                          string tabel = "";

                          for (int i = 0; i < avl.Length - 1; i++)
                          {
                              ////////////////calculul consumului consumuri///////////////////
                              string sgen = "";
                              string vgen = "";

                              // dgen holds the four named constants read below, in the order
                              // Ralanti, Referinta, Demaraj, Spor; cons records whether a
                              // consumption file exists.
                              double[] dgen = new double[4];
                              bool cons = true;
                              // The file name is the vehicle name with '-' removed and in lower
                              // case: "AB-12-XYZ" reads consumuri/ab12xyz.txt.
                              if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "consumuri" + System.IO.Path.DirectorySeparatorChar + avl[i].Substring(0, avl[i].IndexOf('\t')).Replace("-", "").ToLower() + ".txt") && IsInsideFolder(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "consumuri", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "consumuri" + System.IO.Path.DirectorySeparatorChar + avl[i].Substring(0, avl[i].IndexOf('\t')).Replace("-", "").ToLower() + ".txt"))
                              {
                                  System.IO.StreamReader fis = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "consumuri" + System.IO.Path.DirectorySeparatorChar + avl[i].Substring(0, avl[i].IndexOf('\t')).Replace("-", "").ToLower() + ".txt");
                                  string rawln = null;
                                  while ((rawln = fis.ReadLine()) != null)
                                  {

                                      // Lines with '~' after position 0 are speed bands
                                      // "index~threshold~rate"; lines with '=' are named
                                      // constants.
                                      if (rawln.IndexOf("~") > 0)
                                      {
                                          string[] vitezek = rawln.Split('~');

                                          // The band whose index is "0" must come first, because
                                          // only it starts sgen with "0,". Bands "0~10~5" and
                                          // "1~20~7" give sgen "0,10,20" and vgen "5,7", so axl
                                          // always has one element more than axw.
                                          if (vitezek[0] == "0")
                                          {
                                              sgen = sgen + "0," + vitezek[1];
                                              vgen = vgen + vitezek[2];
                                          }
                                          else
                                          {
                                              sgen = sgen + "," + vitezek[1];
                                              vgen = vgen + "," + vitezek[2];
                                          }
                                      }
                                      else if (rawln.IndexOf("=") > 0)
                                          switch (rawln.Substring(0, rawln.IndexOf("=")))
                                          {
                                              case "Ralanti":
                                                  dgen[0] = Double.Parse(rawln.Substring(rawln.IndexOf("=") + 1));
                                                  break;
                                              case "Referinta":
                                                  dgen[1] = Double.Parse(rawln.Substring(rawln.IndexOf("=") + 1));
                                                  break;
                                              case "Demaraj":
                                                  dgen[2] = Double.Parse(rawln.Substring(rawln.IndexOf("=") + 1));
                                                  break;
                                              case "Spor":
                                                  dgen[3] = Double.Parse(rawln.Substring(rawln.IndexOf("=") + 1));
                                                  break;
                                          }
                                  }
                                  fis.Close();
                              }
                              else
                              {
                                  cons = false;
                              }
                              // Without a consumption file both arrays hold a single empty string;
                              // they are read only when cons is true.
                              string[] axl = sgen.Split(',');
                              string[] axw = vgen.Split(',');



                              //////////////////////////calculul stationarilor////////////////////////
                              georeze = "";
                              georezeh = "";
                              if (System.IO.Directory.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + localitatea))
                              {
                                  ProcessDirectory(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing" + System.IO.Path.DirectorySeparatorChar + localitatea, "mas", avl[i].Substring(0, avl[i].IndexOf('\t')));
                              }
                              // A single leading ';' is removed so that the first split element is
                              // not empty.
                              if (georeze.Length > 1 && georeze.Substring(0, 1) == ";") georeze = georeze.Substring(1);
                              if (georezeh.Length > 1 && georezeh.Substring(0, 1) == ";") georezeh = georezeh.Substring(1);

                              string[] axp = new string[0];
                              if (georeze.Length > 0)
                              {
                                  axp = georeze.Split(';');
                              }
                              // Rows 0 and 1 are the x bounds of each zone and rows 2 and 3 the y
                              // bounds.
                              double[,] axpl = new double[4, axp.Length];
                              // bitmape is a field, replaced per vehicle and cleared after the day
                              // loop; every listed image file must exist or the Bitmap constructor
                              // throws.
                              bitmape = new Bitmap[axp.Length];
                              for (int j = 0; j < axp.Length; j++)
                              {
                                  bitmape[j] = new Bitmap(axp[j]);
                                  // Bounds are (centre ± 300) times 256 / 2^((zoom - 100) / 2).
                                  // For zoom 100 the factor is 256; for 102 it is 128; for 101,
                                  // (101 - 100) / 2 = 0.5 in decimal and the factor is 256 / 1.414
                                  // ≈ 181.
                                  axpl[0, j] = (Double.Parse(georezeh.Split(';')[j].Split(',')[0]) - 300.0) * (256.0 / Math.Pow(2, (double)(decimal.Parse(georezeh.Split(';')[j].Split(',')[2]) - 100) / 2));
                                  axpl[1, j] = (Double.Parse(georezeh.Split(';')[j].Split(',')[0]) + 300.0) * (256.0 / Math.Pow(2, (double)(decimal.Parse(georezeh.Split(';')[j].Split(',')[2]) - 100) / 2));
                                  axpl[2, j] = (Double.Parse(georezeh.Split(';')[j].Split(',')[1]) - 300.0) * (256.0 / Math.Pow(2, (double)(decimal.Parse(georezeh.Split(';')[j].Split(',')[2]) - 100) / 2));
                                  axpl[3, j] = (Double.Parse(georezeh.Split(';')[j].Split(',')[1]) + 300.0) * (256.0 / Math.Pow(2, (double)(decimal.Parse(georezeh.Split(';')[j].Split(',')[2]) - 100) / 2));
                              }
                              DateTime sever = new DateTime();
                              sever = dataini;

                              // distgen sums the distrec of closed movements, distin the diststat
                              // of them, distmas all point-to-point distances, durstat the stop
                              // seconds, durind the gap seconds, dsmax the highest vmax, and
                              // distrind the consumption.
                              double distgen = 0;
                              double distin = 0;
                              double distmas = 0;
                              double durstat = 0;
                              double dsmax = 0;
                              double distrind = 0;

                              double sec = datafin.Subtract(dataini).TotalSeconds;
                              double sec0 = dataini.Subtract(mindate).TotalSeconds;
                              double sec1 = datafin.Subtract(mindate).TotalSeconds;
                              // 0 until the vehicle's first point in range, then 1 for the rest of
                              // the window.
                              int stare = 0;

                              double lat = -1;
                              double lon = -1;
                              // timep and aux1 are the date and time of the previous point, and
                              // durpun its seconds since mindate.
                              string timep = "";
                              string aux1 = "";
                              double durpun = 0;
                              double speed = 0;
                              double dir = 0;
                              // distters is the length of the open stop in seconds and distcons
                              // that of the open movement; distrec and diststat are its distance
                              // from positions and from speeds.
                              double distters = 0;
                              double distrec = 0;
                              double diststat = 0;
                              double distcons = 0;
                              double vmax = 0;
                              // timeps is the start text of the open stop and timeps1 that of the
                              // open movement.
                              string timeps = "";
                              string timeps1 = "";
                              double durind = 0;

                              // One inside/outside flag per geofence image, kept across days.
                              bool[] restrpuctest = new bool[axp.Length];
                              while (DateTime.Parse(DateToStringMySQL(sever) + " 00:00:00") <= datafin)
                              {
                                  /// pentru nr_masina
                                  if (System.IO.Directory.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString()))
                                  {
                                      if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString() + System.IO.Path.DirectorySeparatorChar + avl[i].Substring(avl[i].IndexOf('\t') + 1) + ".txt") && IsInsideFolder(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString() + System.IO.Path.DirectorySeparatorChar + avl[i].Substring(avl[i].IndexOf('\t') + 1) + ".txt"))
                                      {
                                          /// punctele din foaia de parcurs
                                          string foaie = "";
                                          // Points to check visits against come from
                                          // foiparcurs/<year>/<month>/<day>.txt, read once per day
                                          // that has a track file.
                                          if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "foiparcurs" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString() + ".txt"))
                                          {
                                              System.IO.StreamReader fp = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "foiparcurs" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString() + ".txt");
                                              string rawfp = null;
                                              while ((rawfp = fp.ReadLine()) != null)
                                              {
                                                  string[] vfp = rawfp.Split('\t');
                                                  // Keeps only lines for this vehicle name (field 4)
                                                  // in the current localitatea (field 1).
                                                  if (vfp[4] == avl[i].Substring(0, avl[i].IndexOf('\t')) && vfp[1] == localitatea)
                                                  {
                                                      // Keeps eight of the fields in a fixed order, so
                                                      // column k of stationari_puncte is field k of this
                                                      // shorter line.
                                                      foaie = foaie + vfp[0] + "\t" + vfp[2] + "\t" + vfp[3] + "\t" + vfp[5] + "\t" + vfp[7] + "\t" + vfp[8] + "\t" + vfp[9] + "\t" + vfp[10] + "\n";
                                                  }
                                              }
                                              fp.Close();
                                          }
                                          stationareinf = foaie.Split('\n');
                                          // The trailing newline leaves an empty last element,
                                          // hence Length - 1 columns; a day without matches gives
                                          // 0 columns.
                                          stationari_puncte = new string[8, stationareinf.Length - 1];
                                          for (int j = 0; j < stationareinf.Length - 1; j++)
                                          {
                                              for (int k = 0; k < 8; k++)
                                                  stationari_puncte[k, j] = stationareinf[j].Split('\t')[k];
                                          }

                                          System.IO.StreamReader fis = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString() + System.IO.Path.DirectorySeparatorChar + avl[i].Substring(avl[i].IndexOf('\t') + 1) + ".txt");
                                          string rawln = null;
                                          while ((rawln = fis.ReadLine()) != null)
                                          {
                                              string[] crt = rawln.Split('\t');
                                              // Besides the time window, the raw coordinate
                                              // integers must fall inside the requested box;
                                              // points outside it do not exist for the state
                                              // machine.
                                              if (DateTime.Parse(DateToStringMySQL(sever) + " " + crt[1]) >= dataini && DateTime.Parse(DateToStringMySQL(sever) + " " + crt[1]) <= datafin && x0 <= int.Parse(crt[2]) && x1 >= int.Parse(crt[2]) && y0 <= int.Parse(crt[3]) && y1 >= int.Parse(crt[3]))
                                              {
                                                  switch (stare)
                                                  {
                                                      // First point of the window: sets the previous-point
                                                      // fields, the zone flags and the open stop or
                                                      // movement, writes the vehicle header, and may write
                                                      // an initial gap row.
                                                      case 0:
                                                          lat = ll_s(crt[2]);
                                                          lon = ll_s(crt[3]);


                                                          // The zone flags take the first point's position
                                                          // without writing a row, so a vehicle already inside
                                                          // a zone gets no entry line.
                                                          double[] alup = xy_from_latlon(localitatea, lat, lon);
                                                          for (int j = 0; j < axp.Length; j++)
                                                          {
                                                              // A point is inside zone j when it lies within its
                                                              // bounds and the image pixel at (x offset × 1200 /
                                                              // width, y offset × 1200 / height) is pure black,
                                                              // which implies a 1200-pixel image.
                                                              if (alup[0] >= axpl[0, j] && alup[0] < axpl[1, j] && alup[1] >= axpl[2, j] && alup[1] < axpl[3, j] && (bitmape[j].GetPixel((int)Math.Floor((alup[0] - axpl[0, j]) * 1200.0 / (axpl[1, j] - axpl[0, j])), (int)Math.Floor((alup[1] - axpl[2, j]) * 1200.0 / (axpl[3, j] - axpl[2, j]))).R == 0 && bitmape[j].GetPixel((int)Math.Floor((alup[0] - axpl[0, j]) * 1200.0 / (axpl[1, j] - axpl[0, j])), (int)Math.Floor((alup[1] - axpl[2, j]) * 1200.0 / (axpl[3, j] - axpl[2, j]))).G == 0 && bitmape[j].GetPixel((int)Math.Floor((alup[0] - axpl[0, j]) * 1200.0 / (axpl[1, j] - axpl[0, j])), (int)Math.Floor((alup[1] - axpl[2, j]) * 1200.0 / (axpl[3, j] - axpl[2, j]))).B == 0))
                                                              {
                                                                  restrpuctest[j] = true;
                                                              }
                                                              else
                                                              {
                                                                  restrpuctest[j] = false;
                                                              }
                                                          }

                                                          timep = DateToStringMySQL(sever);
                                                          aux1 = crt[1];
                                                          DateTime durp = DateTime.Parse(DateToStringMySQL(sever) + " " + crt[1]);
                                                          durpun = durp.Subtract(mindate).TotalSeconds;
                                                          speed = double.Parse(crt[4]);
                                                          // A direction field such as "1~…" is cut at '~'
                                                          // before parsing.
                                                          dir = crt[5].IndexOf("~") > 0 ? double.Parse(crt[5].Substring(0, crt[5].IndexOf("~"))) : double.Parse(crt[5]);
                                                          distters = 0;
                                                          distrec = 0;
                                                          diststat = 0;
                                                          distcons = 0;
                                                          vmax = speed;
                                                          // The open period starts at the window start: a zero
                                                          // speed opens a stop of durpun - sec0 seconds,
                                                          // otherwise a movement of that length.
                                                          if (speed == 0)
                                                          {
                                                              timeps = DateTimeToStringMySQL(dataini);
                                                              distters = durpun - sec0;
                                                          }
                                                          else
                                                          {
                                                              timeps1 = DateTimeToStringMySQL(dataini);
                                                              distcons = durpun - sec0;
                                                          }
                                                          outp.Write("<font face='arial, verdana' color='#ff3300' size='2'>Masina <b>" + avl[i].Substring(0, avl[i].IndexOf('\t')) + "</b></font><table border='1' align='left' cellspacing='0' cellpadding='0'><tr><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>Tip miscare</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>Durata</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>De la</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>Pana la</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>Distanta parcursa (m)</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>Distanta-viteza (m)</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>Viteza medie (m/s)</font></th><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'>Viteza maxima (m/s)</font></th></tr>");
                                                          outp.Flush();
                                                          // A first point later than the window start, with
                                                          // direction 0 or 1, makes the span before it a gap
                                                          // row, and the open period is restarted at the point
                                                          // itself.
                                                          if (durpun > sec0)
                                                          {
                                                              if (dir == 0 || dir == 1)
                                                              {
                                                                  outp.Write("<tr><td align='left' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>Indisponibil</font></td><td align='right' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>" + s_to_t(durpun - sec0) + "</font></td><td align='right' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>" + DateTimeToStringMySQL(dataini) + "</font></td><td align='right' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>" + timep + " " + aux1 + "</font></td><td align='center' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>-</font></td><td align='center' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>-</font></td><td align='center' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>-</font></td><td align='center' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>-</font></td></tr>");
                                                                  outp.Flush();
                                                                  durind = durpun - sec0;
                                                                  if (speed == 0)
                                                                  {
                                                                      timeps = timep + " " + aux1;
                                                                      distters = 0;
                                                                  }
                                                                  else
                                                                  {
                                                                      timeps1 = timep + " " + aux1;
                                                                      distcons = 0;
                                                                  }
                                                              }
                                                          }
                                                          // From here on every point is compared with the
                                                          // previous one in case 1.
                                                          stare = 1;
                                                          break;
                                                      // Every later point: accumulates distance, checks
                                                      // zones, then either closes everything at a data gap
                                                      // or extends, closes or opens a stop or movement by
                                                      // comparing the new speed with the previous one.
                                                      case 1:
                                                          double flat = ll_s(crt[2]);
                                                          double flon = ll_s(crt[3]);

                                                          // The geometric distance counts every pair of
                                                          // consecutive points, with no speed or gap filter.
                                                          distmas += dis_2p(lat, lon, flat, flon);

                                                          double[] altot = xy_from_latlon(localitatea, flat, flon);
                                                          string ft = DateToStringMySQL(sever);
                                                          string fh = crt[1];
                                                          for (int j = 0; j < axp.Length; j++)
                                                          {
                                                              /// restrictie geofencing
                                                              if (altot[0] >= axpl[0, j] && altot[0] < axpl[1, j] && altot[1] >= axpl[2, j] && altot[1] < axpl[3, j] && (bitmape[j].GetPixel((int)Math.Floor((altot[0] - axpl[0, j]) * 1200.0 / (axpl[1, j] - axpl[0, j])), (int)Math.Floor((altot[1] - axpl[2, j]) * 1200.0 / (axpl[3, j] - axpl[2, j]))).R == 0 && bitmape[j].GetPixel((int)Math.Floor((altot[0] - axpl[0, j]) * 1200.0 / (axpl[1, j] - axpl[0, j])), (int)Math.Floor((altot[1] - axpl[2, j]) * 1200.0 / (axpl[3, j] - axpl[2, j]))).G == 0 && bitmape[j].GetPixel((int)Math.Floor((altot[0] - axpl[0, j]) * 1200.0 / (axpl[1, j] - axpl[0, j])), (int)Math.Floor((altot[1] - axpl[2, j]) * 1200.0 / (axpl[3, j] - axpl[2, j]))).B == 0))
                                                              {
                                                                  // An entry row is written only on an
                                                                  // outside-to-inside change; the zone name is the
                                                                  // image file name between the last '\' and the last
                                                                  // '.'.
                                                                  if (!restrpuctest[j])
                                                                  {
                                                                      outp.Write("<tr><td colspan='8' align='left' bgcolor='#ffffff'><font face='arial, verdana' color='#0D287B' size='1'>Intrare in " + axp[j].Substring(axp[j].LastIndexOf("\\") + 1, axp[j].LastIndexOf(".") - axp[j].LastIndexOf("\\") - 1) + " la ora " + fh + "</td></tr>");
                                                                      outp.Flush();
                                                                      restrpuctest[j] = true;
                                                                  }
                                                              }
                                                              else
                                                              {
                                                                  // An exit row is written only on an
                                                                  // inside-to-outside change.
                                                                  if (restrpuctest[j])
                                                                  {
                                                                      outp.Write("<tr colspan='8'><td colspan='8' align='left' bgcolor='#ffffff'><font face='arial, verdana' color='#0D287B' size='1'>Iesire din " + axp[j].Substring(axp[j].LastIndexOf("\\") + 1, axp[j].LastIndexOf(".") - axp[j].LastIndexOf("\\") - 1) + " la ora " + fh + "</td></tr>");
                                                                      outp.Flush();
                                                                      restrpuctest[j] = false;
                                                                  }
                                                              }
                                                          }

                                                          DateTime fhour = DateTime.Parse(DateToStringMySQL(sever) + " " + crt[1]);
                                                          double fsec = fhour.Subtract(mindate).TotalSeconds;

                                                          double fspeed = double.Parse(crt[4]);
                                                          double fdir = crt[5].IndexOf("~") > 0 ? double.Parse(crt[5].Substring(0, crt[5].IndexOf("~"))) : double.Parse(crt[5]);
                                                          // A gap is a point with direction 0, more than 120
                                                          // seconds after the previous one, whose rounded
                                                          // position differs from it; at a gap the open
                                                          // periods are closed at the previous point.
                                                          if (fdir == 0 && (fsec - durpun) > 120 && (System.Math.Round(flat) != System.Math.Round(lat) || System.Math.Round(flon) != System.Math.Round(lon)))
                                                          {
                                                              if (distters > 0)
                                                              {
                                                                  // At 120 seconds or more a stop is labelled
                                                                  // Stationare, below that Oprire; both are added to
                                                                  // durstat.
                                                                  if (distters >= 120)
                                                                  {
                                                                      outp.Write("<tr><td align='left' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>Stationare</font></td><td align='right' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>" + s_to_t(distters) + "</font></td><td align='right' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>" + timeps + "</font></td><td align='right' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>" + timep + " " + aux1 + "</font></td><td align='center' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td></tr>");
                                                                      outp.Flush();

                                                                      if (cons)
                                                                      {
                                                                          // A Stationare adds Referinta × Demaraj × Spor /
                                                                          // 100000 to the consumption.
                                                                          distrind += dgen[1] * dgen[2] * dgen[3] / 100000;
                                                                      }

                                                                      /// salvare stationare in fisier
                                                                      double[] sxyz = xy_from_latlon(localitatea, lat, lon);
                                                                      // A saved line holds localitatea, vehicle, rounded x
                                                                      // and y, seconds, start, end, and the two
                                                                      // coordinates as ll_s returned them.
                                                                      stationari = stationari + localitatea + "\t" + avl[i].Substring(0, avl[i].IndexOf('\t')) + "\t" + System.Math.Round(sxyz[0]).ToString() + "\t" + System.Math.Round(sxyz[1]).ToString() + "\t" + distters + "\t" + timeps + "\t" + timep + " " + aux1 + "\t" + lat + "\t" + lon + "\n";
                                                                      /// verific stationare in clienti
                                                                      for (int j = 0; j < stationareinf.Length - 1; j++)
                                                                      {
                                                                          // A point counts as visited when the rounded stop
                                                                          // position lies within its radius (column 6) and the
                                                                          // stop lasted at least column 7: a stop at (1000,
                                                                          // 2000) and a point at (1030, 2040) are 50 apart.
                                                                          if (Math.Sqrt(Math.Pow(Math.Round(sxyz[0]) - Double.Parse(stationari_puncte[4, j]), 2) + Math.Pow(Math.Round(sxyz[1]) - Double.Parse(stationari_puncte[5, j]), 2)) <= int.Parse(stationari_puncte[6, j]) && distters >= int.Parse(stationari_puncte[7, j]))
                                                                          {
                                                                              /// listare eveniment
                                                                              outp.Write("<tr colspan='8'><td colspan='8' align='left' bgcolor='#ffffff'><font face='arial, verdana' color='#0D287B' size='1'>Punctul " + stationari_puncte[0, j] + "(" + stationari_puncte[1, j] + "," + stationari_puncte[2, j] + "," + stationari_puncte[3, j] + ") a fost vizitat la aceasta stationare</td></tr>");
                                                                              outp.Flush();
                                                                          }
                                                                      }
                                                                  }
                                                                  else
                                                                  {
                                                                      outp.Write("<tr><td align='left' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>Oprire</font></td><td align='right' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>" + s_to_t(distters) + "</font></td><td align='right' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>" + timeps + "</font></td><td align='right' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>" + timep + " " + aux1 + "</font></td><td align='center' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td></tr>");
                                                                      outp.Flush();
                                                                      if (cons)
                                                                      {
                                                                          // An Oprire adds Ralanti per hour of stop plus the
                                                                          // same fixed amount as a Stationare.
                                                                          distrind = distrind + dgen[0] * distters / 3600 + dgen[1] * dgen[2] * dgen[3] / 100000;
                                                                      }
                                                                  }
                                                                  durstat = durstat + distters;
                                                              }

                                                              // A movement still open at the gap is closed with
                                                              // its distances, average speed from diststat and its
                                                              // maximum speed.
                                                              if (distcons > 0)
                                                              {
                                                                  outp.Write("<tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Deplasare</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + s_to_t(distcons) + "</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + timeps1 + "</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + timep + " " + aux1 + "</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round(distrec) + " m</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round(diststat) + " m</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round((decimal)diststat / (decimal)distcons, 2) + " m/s =~ " + System.Math.Round((decimal)diststat * 3.6m / (decimal)distcons, 2) + " Km/h</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + vmax + " m/s =~ " + System.Math.Round((decimal)vmax * 3.6m, 1) + " Km/h</font></td></tr>");
                                                                  outp.Flush();
                                                                  distgen += distrec;
                                                                  distin += diststat;
                                                                  if (dsmax < vmax)
                                                                  {
                                                                      dsmax = vmax;
                                                                  }
                                                              }
                                                              // The gap itself runs from the previous point to
                                                              // this one and adds to durind.
                                                              outp.Write("<tr><td align='left' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>Indisponibil</font></td><td align='right' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>" + s_to_t(fsec - durpun) + "</font></td><td align='right' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>" + timep + " " + aux1 + "</font></td><td align='right' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>" + ft + " " + fh + "</font></td><td align='center' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>-</font></td><td align='center' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>-</font></td><td align='center' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>-</font></td><td align='center' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>-</font></td></tr>");
                                                              outp.Flush();

                                                              durind += fsec - durpun;

                                                              // Restarts from this point: the next period is a
                                                              // stop or a movement depending on its speed.
                                                              lat = ll_s(crt[2]);
                                                              lon = ll_s(crt[3]);
                                                              timep = DateToStringMySQL(sever);
                                                              aux1 = crt[1];
                                                              DateTime durup = DateTime.Parse(DateToStringMySQL(sever) + " " + crt[1]);
                                                              durpun = durup.Subtract(mindate).TotalSeconds;
                                                              speed = int.Parse(crt[4]);
                                                              dir = crt[5].IndexOf("~") > 0 ? int.Parse(crt[5].Substring(0, crt[5].IndexOf("~"))) : int.Parse(crt[5]);
                                                              distters = 0;
                                                              distcons = 0;
                                                              distrec = 0;
                                                              diststat = 0;
                                                              vmax = speed;

                                                              if (speed == 0)
                                                              {
                                                                  timeps = timep + " " + aux1;
                                                              }
                                                              else
                                                              {
                                                                  timeps1 = timep + " " + aux1;
                                                              }

                                                              stare = 1;
                                                          }
                                                          else
                                                          {
                                                              // With the new point at rest, a running stop
                                                              // continues, or a running movement ends here and a
                                                              // stop begins.
                                                              if (fspeed == 0)
                                                              {
                                                                  if (speed == 0)
                                                                  {
                                                                      // Both points at rest: the stop grows by the time
                                                                      // between them.
                                                                      distters = distters + fsec - durpun;
                                                                  }
                                                                  else
                                                                  {
                                                                      // Movement ends: the last leg is added to the
                                                                      // movement before its row is written, and the new
                                                                      // stop starts at this point with length 0.
                                                                      distters = 0;
                                                                      timeps = ft + " " + fh;
                                                                      distcons = distcons + fsec - durpun;
                                                                      // Position distance counts only when the implied
                                                                      // speed is below 60 per second, which drops position
                                                                      // jumps.
                                                                      if (fsec > durpun && dis_2p(lat, lon, flat, flon) / (fsec - durpun) < 60)
                                                                      {
                                                                          distrec = distrec + dis_2p(lat, lon, flat, flon);
                                                                      }
                                                                      if ((fsec - durpun) < 240 && fspeed < 60 && speed < 60)
                                                                      {
                                                                          // Speed-based distance uses the mean of both speeds
                                                                          // over the interval, only for legs under 240 seconds
                                                                          // with both speeds under 60: speeds 10 and 14 over
                                                                          // 30 s add 360.
                                                                          diststat = diststat + (fspeed + speed) * (fsec - durpun) / 2;
                                                                      }
                                                                      if (cons)
                                                                      {
                                                                          int sstn = 0;
                                                                          // Counts the thresholds below the mean speed and
                                                                          // uses the band before it: with axl "0,10,20" and
                                                                          // axw "5,7", a mean of 15 gives sstn 2 and rate 7,
                                                                          // and a mean of 5 gives rate 5.
                                                                          while (sstn < axl.Length && (fspeed + speed) / 2 > Double.Parse(axl[sstn]))
                                                                              sstn++;

                                                                          if ((fsec - durpun) < 240 && fspeed < 60 && speed < 60 && (fsec - durpun) > 0)
                                                                          {
                                                                              // Consumption grows by mean speed × time × rate /
                                                                              // 100000 plus (e^(speed change per second) - 1) ×
                                                                              // 0.0002: 10 m/s for 30 s at rate 8 gives 0.024 plus
                                                                              // the acceleration term.
                                                                              distrind = distrind + (fspeed + speed) / 2 * (fsec - durpun) * Double.Parse(axw[sstn - 1]) / 100000 + (Math.Exp((fspeed - speed) / (fsec - durpun)) - 1) * 0.0002;
                                                                          }
                                                                      }
                                                                      distgen += distrec;
                                                                      distin += diststat;
                                                                      if (dsmax < vmax)
                                                                          dsmax = vmax;
                                                                      outp.Write("<tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Deplasare</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + s_to_t(distcons) + "</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + timeps1 + "</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + ft + " " + fh + "</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round(distrec) + " m</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round(diststat) + " m</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round((decimal)diststat / (decimal)distcons, 2) + " m/s =~ " + System.Math.Round((decimal)diststat * 3.6m / (decimal)distcons, 1) + " Km/h</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + vmax + " m/s =~ " + ((decimal)vmax * 3.6m) + " Km/h</font></td></tr>");
                                                                      outp.Flush();
                                                                      // distcons is cleared after the row, so the closing
                                                                      // block after the loop does not write this movement
                                                                      // a second time.
                                                                      distcons = 0;
                                                                  }
                                                              }
                                                              else
                                                              {
                                                                  // With the new point moving, a running stop ends
                                                                  // here, or a running movement continues.
                                                                  if (speed == 0)
                                                                  {
                                                                      distters = distters + fsec - durpun;
                                                                      // The finished stop is added to durstat as soon as
                                                                      // it ends.
                                                                      durstat = durstat + distters;
                                                                      if (distters >= 120)
                                                                      {
                                                                          outp.Write("<tr><td align='left' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>Stationare</font></td><td align='right' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>" + s_to_t(distters) + "</font></td><td align='right' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>" + timeps + "</font></td><td align='right' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>" + ft + " " + fh + "</font></td><td align='center' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td></tr>");
                                                                          outp.Flush();
                                                                          if (cons)
                                                                          {
                                                                              distrind += dgen[1] * dgen[2] * dgen[3] / 100000;
                                                                          }
                                                                          /// salvare stationare in fisier
                                                                          stationari = stationari + localitatea + "\t" + avl[i].Substring(0, avl[i].IndexOf('\t')) + "\t" + System.Math.Round(altot[0]).ToString() + "\t" + System.Math.Round(altot[1]).ToString() + "\t" + distters + "\t" + timeps + "\t" + ft + " " + fh + "\t" + flat + "\t" + flon + "\n";
                                                                          /// verific stationare in clienti
                                                                          for (int j = 0; j < stationareinf.Length - 1; j++)
                                                                          {
                                                                              if (Math.Sqrt(Math.Pow(Math.Round(altot[0]) - Double.Parse(stationari_puncte[4, j]), 2) + Math.Pow(Math.Round(altot[1]) - Double.Parse(stationari_puncte[5, j]), 2)) <= int.Parse(stationari_puncte[6, j]) && distters >= int.Parse(stationari_puncte[7, j]))
                                                                              {
                                                                                  /// listare eveniment
                                                                                  outp.Write("<tr colspan='8'><td colspan='8' align='left' bgcolor='#ffffff'><font face='arial, verdana' color='#0D287B' size='1'>Punctul " + stationari_puncte[0, j] + "(" + stationari_puncte[1, j] + "," + stationari_puncte[2, j] + "," + stationari_puncte[3, j] + ") a fost vizitat la aceasta stationare</td></tr>");
                                                                                  outp.Flush();
                                                                              }
                                                                          }
                                                                      }
                                                                      else
                                                                      {
                                                                          outp.Write("<tr><td align='left' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>Oprire</font></td><td align='right' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>" + s_to_t(distters) + "</font></td><td align='right' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>" + timeps + "</font></td><td align='right' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>" + ft + " " + fh + "</font></td><td align='center' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td></tr>");
                                                                          outp.Flush();
                                                                          if (cons)
                                                                          {
                                                                              distrind = distrind + dgen[0] * distters / 3600 + dgen[1] * dgen[2] * dgen[3] / 100000;
                                                                          }
                                                                      }
                                                                      // The new movement starts at this point with its own
                                                                      // speed as the first maximum.
                                                                      distters = 0;
                                                                      timeps1 = ft + " " + fh;
                                                                      distcons = 0;
                                                                      distrec = 0;
                                                                      diststat = 0;
                                                                      vmax = fspeed;
                                                                  }
                                                                  else
                                                                  {
                                                                      // Movement continues: time, filtered distances,
                                                                      // consumption and the maximum speed all grow.
                                                                      distcons = distcons + fsec - durpun;
                                                                      if (fsec > durpun && dis_2p(lat, lon, flat, flon) / (fsec - durpun) < 60)
                                                                      {
                                                                          distrec = distrec + dis_2p(lat, lon, flat, flon);
                                                                      }
                                                                      if ((fsec - durpun) < 240 && fspeed < 60 && speed < 60)
                                                                      {
                                                                          diststat = diststat + (fspeed + speed) * (fsec - durpun) / 2;
                                                                      }
                                                                      if (cons)
                                                                      {
                                                                          int sstn = 0;
                                                                          while (sstn < axl.Length && (fspeed + speed) / 2 > Double.Parse(axl[sstn]))
                                                                              sstn++;

                                                                          if ((fsec - durpun) < 240 && fspeed < 60 && speed < 60 && (fsec - durpun) > 0)
                                                                          {
                                                                              distrind = distrind + (fspeed + speed) / 2 * (fsec - durpun) * Double.Parse(axw[sstn - 1]) / 100000 + (Math.Exp((fspeed - speed) / (fsec - durpun)) - 1) * 0.0002;
                                                                          }
                                                                      }

                                                                      if (vmax < fspeed)
                                                                      {
                                                                          vmax = fspeed;
                                                                      }
                                                                  }
                                                              }
                                                              // The current point becomes the previous one for the
                                                              // next record in every non-gap case.
                                                              lat = flat;
                                                              lon = flon;
                                                              timep = ft;
                                                              aux1 = fh;
                                                              durpun = fsec;
                                                              speed = fspeed;
                                                              dir = fdir;
                                                          }
                                                          break;
                                                  }
                                              }
                                          }
                                          fis.Close();
                                      }
                                  }
                                  sever = sever.AddDays(1);
                              }
                              // Drops the zone images once the vehicle's days are read, so the
                              // next vehicle builds its own set.
                              bitmape = null;
                              // Only vehicles with at least one point get the closing rows and the
                              // summary.
                              if (stare == 1)
                              {
                                  // The stop still open at the end is written and added to
                                  // durstat; this closing block does not add consumption for it.
                                  if (distters > 0)
                                  {
                                      if (distters >= 120)
                                      {
                                          outp.Write("<tr><td align='left' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>Stationare</font></td><td align='right' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>" + s_to_t(distters) + "</font></td><td align='right' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>" + timeps + "</font></td><td align='right' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>" + timep + " " + aux1 + "</font></td><td align='center' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#D4FFD4'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td></tr>");
                                          outp.Flush();
                                          double[] sxyz = xy_from_latlon(localitatea, lat, lon);

                                          stationari = stationari + localitatea + "\t" + avl[i].Substring(0, avl[i].IndexOf('\t')) + "\t" + System.Math.Round(sxyz[0]).ToString() + "\t" + System.Math.Round(sxyz[1]).ToString() + "\t" + distters + "\t" + timeps + "\t" + timep + " " + aux1 + "\t" + lat + "\t" + lon + "\n";
                                          /// verific stationare in clienti
                                          for (int j = 0; j < stationareinf.Length - 1; j++)
                                          {
                                              if (Math.Sqrt(Math.Pow(Math.Round(sxyz[0]) - Double.Parse(stationari_puncte[4, j]), 2) + Math.Pow(Math.Round(sxyz[1]) - Double.Parse(stationari_puncte[5, j]), 2)) <= int.Parse(stationari_puncte[6, j]) && distters >= int.Parse(stationari_puncte[7, j]))
                                              {
                                                  /// listare eveniment
                                                  outp.Write("<tr colspan='8'><td colspan='8' align='left' bgcolor='#ffffff'><font face='arial, verdana' color='#0D287B' size='1'>Punctul " + stationari_puncte[0, j] + "(" + stationari_puncte[1, j] + "," + stationari_puncte[2, j] + "," + stationari_puncte[3, j] + ") a fost vizitat la aceasta stationare</td></tr>");
                                                  outp.Flush();
                                              }
                                          }
                                      }
                                      else
                                      {
                                          outp.Write("<tr><td align='left' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>Oprire</font></td><td align='right' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>" + s_to_t(distters) + "</font></td><td align='right' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>" + timeps + "</font></td><td align='right' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>" + timep + " " + aux1 + "</font></td><td align='center' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td><td align='center' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>-</font></td></tr>");
                                          outp.Flush();
                                      }
                                      durstat = durstat + distters;
                                  }

                                  // The movement still open at the end is written and added to the
                                  // totals.
                                  if (distcons > 0)
                                  {
                                      outp.Write("<tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Deplasare</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + s_to_t(distcons) + "</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + timeps1 + "</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + timep + " " + aux1 + "</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round(distrec) + " m</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round(diststat) + " m</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round(diststat / distcons, 2) + " m/s =~ " + System.Math.Round(diststat / distcons * 3.6, 1) + " Km/h</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + vmax + " m/s =~ " + System.Math.Round(vmax * 3.6, 1) + " Km/h</font></td></tr>");
                                      outp.Flush();
                                      distgen += distrec;
                                      distin += diststat;
                                      if (dsmax < vmax)
                                      {
                                          dsmax = vmax;
                                      }

                                  }
                                  // If the last point is before the window end, the remainder is a
                                  // gap row up to datafin.
                                  if (durpun < sec1)
                                  {
                                      outp.Write("<tr><td align='left' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>Indisponibil</font></td><td align='right' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>" + s_to_t(sec1 - durpun) + "</font></td><td align='right' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>" + timep + " " + aux1 + "</font></td><td align='right' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>" + DateTimeToStringMySQL(datafin) + "</font></td><td align='center' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>-</font></td><td align='center' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>-</font></td><td align='center' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>-</font></td><td align='center' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>-</font></td></tr>");
                                      outp.Flush();
                                      durind += sec1 - durpun;
                                  }

                                  // factor_distanta scales the three distances after all rows are
                                  // written, so row distances are unscaled while the summary uses
                                  // scaled values.
                                  distmas *= factor_distanta;
                                  distin *= factor_distanta;
                                  distgen *= factor_distanta;

                                  // Moving time is whatever the window leaves after stops and
                                  // gaps: sec 86400 - durstat 50000 - durind 6400 = 30000 s; with
                                  // distin 300000 that gives 10 m/s =~ 36 Km/h.
                                  if (sec - durstat - durind > 0)
                                  {
                                      outp.Write("<tr><td colspan='8' align='center'><br><font color='#0D287B' face='arial, verdana' size='2'><b>Situatie cumulata pe masina: </font><font color='#FF6103' face='arial, verdana' size='2'>" + avl[i].Substring(0, avl[i].IndexOf('\t')) + "</font></b><br><table border='1' ceelpadding='0' cellspacing='0'><tr><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'><b>Indicator</b></font></td><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'><b>Valoare</b></font></td></tr><tr><td align='left'><font face='arial, verdana' color='#0D287B' size='2'>Durata analizata:</font></td><td align='right'><font face='arial, verdana' color='#0D287B' size='2'>" + s_to_t(sec) + "</font></td></tr><tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Deplasare totala:</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + s_to_t(sec - durstat - durind) + "</font></td></tr><tr><td align='left' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>Stationare totala:</font></td><td align='right' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>" + s_to_t(durstat) + "</font></td></tr><tr><td align='left' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>Indisponibil:</font></td><td align='right' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>" + s_to_t(durind) + "</font></td></tr><tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Distanta parcursa:</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round(distgen) + " (m)</font></td></tr><tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Distanta geometrica:</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round(distmas) + " (m)</font></td></tr><tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Distanta parcursa (v):</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round(distin) + " (m)</font></td></tr><tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Viteza medie:</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round(distin / (sec - durstat - durind), 2) + " m/s =~ " + System.Math.Round(distin * 3.6 / (sec - durstat - durind), 1) + " Km/h</font></td></tr><tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Viteza maxima:</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + dsmax + " m/s =~ " + System.Math.Round(dsmax * 3.6) + " Km/h</font></td></tr><tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Consum estimat:</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round(distrind, 2) + " litri</font></td></tr></table><br></td></tr>");
                                      outp.Flush();
                                      tabel = tabel + "<tr><td>" + avl[i].Substring(0, avl[i].IndexOf('\t')) + "</td><td>" + s_to_t(sec - durstat - durind) + "</td><td>" + s_to_t(durstat) + "</td><td>" + s_to_t(durind) + "</td><td>" + System.Math.Round(distgen) + " (m)</td><td>" + System.Math.Round(distmas) + " (m)</td><td>" + System.Math.Round(distin) + " (m)</td><td>" + System.Math.Round(distin / (sec - durstat - durind), 2) + " m/s =~ " + System.Math.Round(distin * 3.6 / (sec - durstat - durind), 1) + " Km/h</td><td>" + dsmax + " m/s =~ " + System.Math.Round(dsmax * 3.6) + " Km/h</td><td>" + System.Math.Round(distrind, 2) + " litri</td></tr>";
                                  }
                                  else
                                  {
                                      // With no moving time the average is written as 0 instead of
                                      // dividing.
                                      outp.Write("<tr><td colspan='8' align='center'><br><font color='#0D287B' face='arial, verdana' size='2'><b>Situatie cumulata pe masina: </font><font color='#FF6103' face='arial, verdana' size='2'>" + avl[i].Substring(0, avl[i].IndexOf('\t')) + "</font></b><br><table border='1' ceelpadding='0' cellspacing='0'><tr><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'><b>Indicator</b></font></td><th align='center' bgcolor='#3D59AB'><font face='arial, verdana' color='#ffffff' size='1'><b>Valoare</b></font></td></tr><tr><td align='left'><font face='arial, verdana' color='#0D287B' size='2'>Durata analizata:</font></td><td align='right'><font face='arial, verdana' color='#0D287B' size='2'>" + s_to_t(sec) + "</font></td></tr><tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Deplasare totala:</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + s_to_t(sec - durstat - durind) + "</font></td></tr><tr><td align='left' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>Stationare totala:</font></td><td align='right' bgcolor='#E5EDF5'><font face='arial, verdana' color='#0D287B' size='1'>" + s_to_t(durstat) + "</font></td></tr><tr><td align='left' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>Indisponibil:</font></td><td align='right' bgcolor='#D9D9D9'><font face='arial, verdana' color='#8B8989' size='1'>" + s_to_t(durind) + "</font></td></tr><tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Distanta parcursa:</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round(distgen) + " (m)</font></td></tr><tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Distanta geometrica:</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round(distmas) + " (m)</font></td></tr><tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Distanta parcursa (v):</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round(distin) + " (m)</font></td></tr><tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Viteza medie:</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>0 m/s =~ 0 Km/h</font></td></tr><tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Viteza maxima:</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + dsmax + " m/s =~ " + System.Math.Round(dsmax * 3.6, 1) + " Km/h</font></td></tr><tr><td align='left' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>Consum estimat:</font></td><td align='right' bgcolor='#FFEBCD'><font face='arial, verdana' color='#CD3700' size='1'>" + System.Math.Round(distrind, 2) + " litri</font></td></tr></table><br></td></tr>");
                                      outp.Flush();
                                      tabel = tabel + "<tr><td>" + avl[i].Substring(0, avl[i].IndexOf('\t')) + "</td><td>" + s_to_t(sec - durstat - durind) + "</td><td>" + s_to_t(durstat) + "</td><td>" + s_to_t(durind) + "</td><td>" + System.Math.Round(distgen) + " (m)</td><td>" + System.Math.Round(distmas) + " (m)</td><td>" + System.Math.Round(distin) + " (m)</td><td>0 m/s =~ 0 Km/h</td><td>" + dsmax + " m/s =~ " + System.Math.Round(dsmax * 3.6) + " Km/h</td><td>" + System.Math.Round(distrind, 2) + " litri</td></tr>";
                                  }
                                  outp.Write("</table><br><br>");
                                  outp.Flush();
                              }
                              // Every vehicle, even one without points, closes its cell and opens
                              // the next one in the outer layout table.
                              outp.Write("</td></tr><tr><td>");
                              outp.Flush();
                          }
                          outp.Write("</td></tr></table>");
                          outp.Flush();
                          // The Sinteza table repeats each vehicle's summary values in one row.
                          outp.Write("<br><br>Sinteza<br><br><table border=\"1\"><tr><td>Masina</td><td>Deplasare totala</td><td>Stationare totala</td><td>Indisponibil</td><td>Distanta parcursa</td><td>Distanta geometrica</td><td>Distanta parcursa (v)</td><td>Viteza medie</td><td>Viteza maxima</td><td>Consum estimat</td></tr>" + tabel + "</table>");
                          outp.Flush();
                          outp.Write("</body></html>");
                          outp.Flush();
                          outp.Close();
                          /// salvare stationari
                          System.IO.StreamWriter outp_stationari = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "stationari.txt");
                          try
                          {
                              outp_stationari.Write(stationari);
                              outp_stationari.Flush();
                              outp_stationari.Close();
                          }
                          finally
                          {
                              if (outp_stationari != null)
                                  ((IDisposable)outp_stationari).Dispose();
                          }
                      }
                      finally
                      {
                          if (outp != null)
                              ((IDisposable)outp).Dispose();
                      }

                      // Unlike the other reports, the viewer here gets parinte.
                      Form_ie f = new Form_ie(parinte, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "raport.html");
                      f.Show();
                  }
                  break;
              }
          case "pozitie":
              {
                  // Tells the movie to set _root.pozitie to "client" and hides label1.
                  axShockwaveFlash1.SetVariable("_root.pozitie", "client");
                  label1.Visible = false;
                  break;
              }
          case "cereruta":
              {
                  // Keeps the query part for later use; without a '?' the whole argument is kept.
                  argumente_vizualizare = e.args.Substring(e.args.IndexOf("?") + 1);
                  break;
              }
          // Reduces each vehicle's track to key points, keeping stationary points and breaking the
          // route where the direction changes, writes them as XML and passes the XML text to the
          // movie.
          case "vizualizare":
              {
                  DateTime dataini = new DateTime();
                  DateTime datafin = new DateTime();
                  DateTime mindate = new DateTime(2004, 01, 01);
                  int x0 = 0;
                  int x1 = 0;
                  int y0 = 0;
                  int y1 = 0;
                  string Id_user = "";
                  string Id_grup = "";
                  string Id_subgrup = "";
                  string nr_masina = "";

                  // The query part is stored here as well, as "cereruta" does.
                  argumente_vizualizare = e.args.Substring(e.args.IndexOf("?") + 1);
                  string[] v1 = e.args.Substring(e.args.IndexOf("?") + 1).Split('&');
                  for (int i = 0; i < v1.Length; i++)
                  {
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "dela") dataini = DateTime.Parse(v1[i].Substring(v1[i].IndexOf("=") + 1).Replace("~", " ").Replace("_", ":"));
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "panala") datafin = DateTime.Parse(v1[i].Substring(v1[i].IndexOf("=") + 1).Replace("~", " ").Replace("_", ":"));
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "lat_min") x0 = int.Parse(v1[i].Substring(v1[i].IndexOf("=") + 1));
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "lat_max") x1 = int.Parse(v1[i].Substring(v1[i].IndexOf("=") + 1));
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "long_min") y0 = int.Parse(v1[i].Substring(v1[i].IndexOf("=") + 1));
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "long_max") y1 = int.Parse(v1[i].Substring(v1[i].IndexOf("=") + 1));
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "Id_user") Id_user = v1[i].Substring(v1[i].IndexOf("=") + 1);
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "Id_grup") Id_grup = v1[i].Substring(v1[i].IndexOf("=") + 1);
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "Id_subgrup") Id_subgrup = v1[i].Substring(v1[i].IndexOf("=") + 1);
                      if (v1[i].Substring(0, v1[i].IndexOf("=")) == "nr_masina") nr_masina = v1[i].Substring(v1[i].IndexOf("=") + 1);
                  }

                  WebClient Client = new WebClient();
                  // Same download as the general report; unlike the reports there is no interval
                  // check.
                  Client.DownloadFile(e.args.Substring(0, e.args.IndexOf("?") + 1).Replace("cauta2", "voiture") + "Id_user=" + Id_user + "&Id_grup=" + Id_grup + "&Id_subgrup=" + Id_subgrup + "&nr_masina=" + nr_masina, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "masini.txt");
                  container.LoadFile(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "masini.txt", RichTextBoxStreamType.PlainText);

                  string raw = container.Text.Substring(container.Text.IndexOf("<body>") + 6);
                  raw = raw.Substring(0, raw.IndexOf("</body>")).Replace("<>", "\t").Replace("<br>", "\n");
                  string[] avl = raw.Split('\n');

                  //// inregistrarea datelor pt. modulul de STRIP
                  xmldoc = new XmlDocument();
                  // A new document is made on each command, replacing any earlier one the fields
                  // point to.
                  xmlnode = xmldoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                  xmldoc.AppendChild(xmlnode);
                  // Data is the root and Firme its only child; adauga_firma needs firme to exist
                  // and appends every point to it.
                  date = xmldoc.CreateElement("", "Data", "");
                  xmldoc.AppendChild(date);
                  firme = xmldoc.CreateElement("", "Firme", "");
                  date.AppendChild(firme);

                  // Runs to Length, so the empty last entry is visited too; it matches no file and
                  // adds nothing.
                  for (int i = 0; i < avl.Length; i++)
                  {
                      /// avl[i]: nume_masina \t nr_masina
                      DateTime sever = new DateTime();
                      sever = dataini;

                      double sec = datafin.Subtract(dataini).TotalSeconds;
                      double sec0 = dataini.Subtract(mindate).TotalSeconds;
                      double sec1 = datafin.Subtract(mindate).TotalSeconds;
                      int stare = 0;

                      double lat = -1;
                      double lon = -1;
                      string timep = "";
                      string aux1 = "";
                      double durpun = 0;
                      double speed = 0;
                      double dir = 0;
                      // durst is how long the current point has been at rest, measured from it.
                      double durst = 0;

                      // The last_ fields hold a candidate point: the end of a straight run being
                      // extended, or the next point to emit.
                      double last_lat = -1;
                      double last_lon = -1;
                      string last_timep = "";
                      string last_aux1 = "";
                      double last_durpun = 0;
                      double last_durst = 0;
                      double last_speed = 0;
                      double last_dir = 0;

                      while (DateTime.Parse(DateToStringMySQL(sever) + " 00:00:00") <= datafin)
                      {
                          /// pentru nr_masina
                          if (System.IO.Directory.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString()))
                          {

                              if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString() + System.IO.Path.DirectorySeparatorChar + avl[i].Substring(avl[i].IndexOf('\t') + 1) + ".txt") && IsInsideFolder(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString() + System.IO.Path.DirectorySeparatorChar + avl[i].Substring(avl[i].IndexOf('\t') + 1) + ".txt"))
                              {
                                  System.IO.StreamReader db = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "date" + System.IO.Path.DirectorySeparatorChar + sever.Year.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Month.ToString() + System.IO.Path.DirectorySeparatorChar + sever.Day.ToString() + System.IO.Path.DirectorySeparatorChar + avl[i].Substring(avl[i].IndexOf('\t') + 1) + ".txt");
                                  string rawln = null;

                                  while ((rawln = db.ReadLine()) != null)
                                  {
                                      string[] crt = rawln.Split('\t');

                                      // Same time window and box filter as in the general report.
                                      if (DateTime.Parse(DateToStringMySQL(sever) + " " + crt[1]) >= dataini && DateTime.Parse(DateToStringMySQL(sever) + " " + crt[1]) <= datafin && x0 <= int.Parse(crt[2]) && x1 >= int.Parse(crt[2]) && y0 <= int.Parse(crt[3]) && y1 >= int.Parse(crt[3]))
                                      {
                                          switch (stare)
                                          {
                                              // The first point becomes the current point with no
                                              // rest time.
                                              case 0:
                                                  // pornire
                                                  {
                                                      lat = ll_s(crt[2]);
                                                      lon = ll_s(crt[3]);

                                                      timep = DateToStringMySQL(sever);
                                                      aux1 = crt[1];
                                                      DateTime durp = DateTime.Parse(DateToStringMySQL(sever) + " " + crt[1]);
                                                      durpun = durp.Subtract(mindate).TotalSeconds;
                                                      speed = double.Parse(crt[4]);
                                                      dir = crt[5].IndexOf("~") > 0 ? double.Parse(crt[5].Substring(0, crt[5].IndexOf("~"))) : double.Parse(crt[5]);
                                                      durst = 0;
                                                      stare = 1;
                                                      break;
                                                  }
                                              // While points stay at rest, the current point's
                                              // rest time grows; the first moving point becomes
                                              // the candidate and moves the state to 2.
                                              case 1:
                                                  // pornire - aflare stare
                                                  {
                                                      double flat = ll_s(crt[2]);
                                                      double flon = ll_s(crt[3]);
                                                      string ft = DateToStringMySQL(sever);
                                                      string fh = crt[1];
                                                      DateTime fhour = DateTime.Parse(DateToStringMySQL(sever) + " " + crt[1]);
                                                      double fsec = fhour.Subtract(mindate).TotalSeconds;

                                                      double fspeed = double.Parse(crt[4]);
                                                      double fdir = crt[5].IndexOf("~") > 0 ? double.Parse(crt[5].Substring(0, crt[5].IndexOf("~"))) : double.Parse(crt[5]);

                                                      if (fspeed == 0)
                                                      {
                                                          // Rest time is measured from the current point, so
                                                          // it is replaced rather than summed.
                                                          durst = fsec - durpun;
                                                      }
                                                      else
                                                      {
                                                          last_lat = flat;
                                                          last_lon = flon;
                                                          last_timep = ft;
                                                          last_aux1 = fh;
                                                          last_durpun = fsec;
                                                          last_speed = fspeed;
                                                          last_dir = fdir;
                                                          stare = 2;
                                                      }
                                                      break;
                                                  }
                                              // At rest, the candidate's rest time grows. Moving,
                                              // the new point either extends the straight run or
                                              // forces the current point to be emitted.
                                              case 2:
                                                  // oprire - aflare stare
                                                  {
                                                      double flat = ll_s(crt[2]);
                                                      double flon = ll_s(crt[3]);
                                                      string ft = DateToStringMySQL(sever);
                                                      string fh = crt[1];
                                                      DateTime fhour = DateTime.Parse(DateToStringMySQL(sever) + " " + crt[1]);
                                                      double fsec = fhour.Subtract(mindate).TotalSeconds;

                                                      double fspeed = double.Parse(crt[4]);
                                                      double fdir = crt[5].IndexOf("~") > 0 ? double.Parse(crt[5].Substring(0, crt[5].IndexOf("~"))) : double.Parse(crt[5]);

                                                      if (fspeed == 0)
                                                      {
                                                          // Rest time for the candidate, measured from the
                                                          // candidate's own time.
                                                          last_durst = fsec - last_durpun;
                                                      }
                                                      else
                                                      {
                                                          // All three points are projected and rounded before
                                                          // the line test.
                                                          double[] pnou = xy_from_latlon(localitatea, flat, flon);
                                                          double[] pcrt = xy_from_latlon(localitatea, lat, lon);
                                                          double[] plast = xy_from_latlon(localitatea, last_lat, last_lon);
                                                          double xc = Math.Round(pcrt[0]);
                                                          double yc = Math.Round(pcrt[1]);
                                                          double xl = Math.Round(plast[0]);
                                                          double yl = Math.Round(plast[1]);
                                                          double xn = Math.Round(pnou[0]);
                                                          double yn = Math.Round(pnou[1]);
                                                          /// dreapta prin punctul curent si ultimul punct
                                                          double da = yl - yc;
                                                          double db_ = -(xl - xc);
                                                          double dc = yc * (xl - xc) - xc * (yl - yc);
                                                          // Perpendicular distance of the new point from that
                                                          // line. With c = (0, 0), l = (100, 0), n = (250, 10)
                                                          // this gives 10, dnou ≈ 250.2 and a projection of
                                                          // 250. If c and l coincide, 0/0 gives NaN and the
                                                          // test below fails.
                                                          double abatere = Math.Abs(da * xn + db_ * yn + dc) / Math.Sqrt(da * da + db_ * db_);
                                                          double dnou = Math.Sqrt((xn - xc) * (xn - xc) + (yn - yc) * (yn - yc));
                                                          double proiectie = Math.Sqrt(dnou * dnou - abatere * abatere);
                                                          // The run is extended when the new point stays close
                                                          // to the line, the candidate did not rest too long,
                                                          // the new point projects beyond the candidate (100 <
                                                          // 250 above) and the window is longer than 900
                                                          // seconds.
                                                          if (abatere <= abatere_limita && last_durst <= stationare_limita && Math.Sqrt(da * da + db_ * db_) < proiectie && sec > 900)
                                                          {
                                                              // Extending replaces the candidate with the new
                                                              // point and clears its rest time, so intermediate
                                                              // points are dropped.
                                                              last_lat = flat;
                                                              last_lon = flon;
                                                              last_timep = ft;
                                                              last_aux1 = fh;
                                                              last_durpun = fsec;
                                                              last_speed = fspeed;
                                                              last_dir = fdir;
                                                              last_durst = 0;
                                                          }
                                                          else
                                                          {
                                                              // A turn or long rest emits the current point; the
                                                              // candidate becomes current and the new point the
                                                              // candidate.
                                                              adauga_firma(durst, speed, durpun, avl[i].Substring(0, avl[i].IndexOf('\t')), timep, aux1, xc, yc, lat, lon);

                                                              lat = last_lat;
                                                              lon = last_lon;
                                                              timep = last_timep;
                                                              aux1 = last_aux1;
                                                              durpun = last_durpun;
                                                              durst = last_durst;
                                                              speed = last_speed;
                                                              dir = last_dir;

                                                              last_lat = flat;
                                                              last_lon = flon;
                                                              last_timep = ft;
                                                              last_aux1 = fh;
                                                              last_durpun = fsec;
                                                              last_speed = fspeed;
                                                              last_dir = fdir;
                                                              last_durst = 0;
                                                          }
                                                      }
                                                      break;
                                                  }
                                          }
                                      }
                                  }
                                  db.Close();
                              }
                          }
                          sever = sever.AddDays(1);
                      }

                      // A track still at rest emits its only point.
                      if (stare == 1)
                      {
                          double[] pcrt = xy_from_latlon(localitatea, lat, lon);
                          adauga_firma(durst, speed, durpun, avl[i].Substring(0, avl[i].IndexOf('\t')), timep, aux1, Math.Round(pcrt[0]), Math.Round(pcrt[1]), lat, lon);
                      }
                      // A track in state 2 emits both the current point and the candidate.
                      if (stare == 2)
                      {
                          double[] pcrt = xy_from_latlon(localitatea, lat, lon);
                          adauga_firma(durst, speed, durpun, avl[i].Substring(0, avl[i].IndexOf('\t')), timep, aux1, Math.Round(pcrt[0]), Math.Round(pcrt[1]), lat, lon);
                          double[] plast = xy_from_latlon(localitatea, last_lat, last_lon);
                          adauga_firma(last_durst, last_speed, last_durpun, avl[i].Substring(0, avl[i].IndexOf('\t')), last_timep, last_aux1, Math.Round(plast[0]), Math.Round(plast[1]), last_lat, last_lon);
                      }
                  }
                  /////// salvare firme
                  try
                  {
                      // The XML goes through temp/firme.xml and container so the movie receives
                      // its text. Any failure in saving or sending shows "Error 103." and sets no
                      // variables.
                      xmldoc.Save(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "firme.xml");
                      container.LoadFile(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "firme.xml", RichTextBoxStreamType.PlainText);
                      //// salvare liste
                      axShockwaveFlash1.SetVariable("_root.temp", container.Text);
                      // Setting _root.varxml to "gata" after _root.temp tells the movie that the
                      // data is ready.
                      axShockwaveFlash1.SetVariable("_root.varxml", "gata");
                  }
                  catch
                  {
                      System.Windows.Forms.MessageBox.Show("Error 103.");
                  }
                  break;
              }
          // Expects nine tab-separated fields. For a stationary record (field 1 "0") longer than
          // 120 s (field 2), it moves the map to the position and opens a dialog to define a new
          // point prefilled with that position.
          case "detalii":
              {
                  try
                  {
                      string[] tmp = e.args.Split('\t');
                      // Any other field count shows the raw argument; any exception in this branch
                      // shows its text.
                      if (tmp.Length == 9)
                      {
                          if (tmp[1] == "0")
                          {
                              if (int.Parse(tmp[2]) > 120)
                              {
                                  // The three variables are set in this order, with "gata" last,
                                  // so the movie reads a complete request.
                                  axShockwaveFlash1.SetVariable("_root.temp2", "gotopoz");
                                  // Fields 7 and 8 carry the position, sent as "a~b" and reused
                                  // below for the dialog and for xy_from_latlon.
                                  axShockwaveFlash1.SetVariable("_root.temp", tmp[7] + "~" + tmp[8]);
                                  axShockwaveFlash1.SetVariable("_root.evente", "gata");

                                  Form1 fm = parinte;
                                  newpoint frmp = new newpoint(fm);
                                  // Clears only this local; frmp keeps its own reference.
                                  fm = null;
                                  //// clienti
                                  frmp.lat = tmp[7];
                                  frmp.lon = tmp[8];
                                  // Most of the prefill runs only when clienti.txt exists; without
                                  // it the dialog opens with just the coordinates set.
                                  if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "clienti.txt"))
                                  {
                                      System.IO.StreamReader inpf = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "clienti.txt");
                                      string rawln = null;
                                      int cns = 0;
                                      while ((rawln = inpf.ReadLine()) != null)
                                      {
                                          string[] vl = rawln.Split('\t');
                                          // Names starting with "punct" in any case count; the
                                          // suffix is parsed and the highest kept. Punct3 and
                                          // punct12 give cns 12, and the dialog proposes Punct13.
                                          if (vl[0].Substring(0, 5).ToLower() == "punct")
                                          {
                                              try
                                              {
                                                  // A suffix that is not a number is skipped by the
                                                  // empty catch.
                                                  int ccns = int.Parse(vl[0].Substring(5));
                                                  if (ccns > cns)
                                                      cns = ccns;
                                              }
                                              catch { }
                                          }

                                      }
                                      inpf.Close();
                                      frmp.nume.Text = "Punct" + (cns + 1).ToString();

                                      // The type lists are cleared and refilled from
                                      // image/puncte_definite.txt, one "name\ticon" line per type.
                                      frmp.tippunct.Items.Clear();
                                      frmp.lst_tip.Items.Clear();
                                      if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite.txt"))
                                      {
                                          System.IO.StreamReader pctd = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite.txt");
                                          string rawln1 = null;

                                          while ((rawln1 = pctd.ReadLine()) != null)
                                          {
                                              string[] vl1 = rawln1.Split('\t');
                                              frmp.tippunct.Items.Add(vl1[0]);
                                              frmp.lst_tip.Items.Add(new ListViewItem(new string[2] { vl1[0], vl1[1] }));
                                          }
                                          pctd.Close();
                                      }
                                      else
                                      {
                                          System.Windows.Forms.MessageBox.Show("The puncte_definite.txt file was moved, removed or renamed unauthorised!");
                                      }
                                      // Starts on the generic type whether or not it was loaded.
                                      frmp.tippunct.Text = "generic";

                                      if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "judete.txt"))
                                      {
                                          System.IO.StreamReader lcta = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "judete.txt");
                                          string rawln1 = null;
                                          while ((rawln1 = lcta.ReadLine()) != null)
                                              frmp.judet.Items.Add(rawln1.Split('\t')[0]);
                                          lcta.Close();
                                      }
                                      else
                                      {
                                          System.Windows.Forms.MessageBox.Show("The judete.txt file was moved, removed or renamed unauthorised!");
                                      }
                                      // Selects the first county; with an empty judete.txt list
                                      // this throws and is caught below.
                                      frmp.judet.SelectedIndex = 0;
                                      frmp.label9.Text = zonazoster;
                                      // The dialog shows x and y rounded to whole numbers,
                                      // computed for zonazoster rather than localitatea.
                                      double[] xy = xy_from_latlon(zonazoster, Double.Parse(tmp[7]), Double.Parse(tmp[8]));
                                      frmp.x.Text = Math.Round(xy[0], 0).ToString();
                                      frmp.y.Text = Math.Round(xy[1], 0).ToString();
                                      // Shows field 3, then field 4 and the duration in seconds
                                      // inside the parentheses.
                                      frmp.detalii.Text = tmp[3] + "(" + tmp[4] + "~" + tmp[2] + "s)";
                                  }
                                  // Modal: the handler waits here until the dialog is closed.
                                  frmp.ShowDialog();
                              }
                          }
                      }
                      else
                      {
                          System.Windows.Forms.MessageBox.Show(e.args);
                      }
                  }
                  catch (Exception ex)
                  {
                      System.Windows.Forms.MessageBox.Show(ex.ToString());
                  }
                  break;
              }
          case "reset":
              {
                  // Clears the query stored by "cereruta" and "vizualizare".
                  argumente_vizualizare = "";
                  break;
              }
        }

    }

    /// <summary>
    /// Returns true only if path resolves to a location under folder. GetFullPath resolves ".."
    /// first, so "…\date\..\x.txt" becomes "…\x.txt" and fails. The trailing separator on root
    /// keeps "…\date2\a.txt" from matching "…\date". The comparison ignores case, and any
    /// exception, such as invalid path characters, returns false.
    /// </summary>
    private static bool IsInsideFolder(string folder, string path)
    {
        try
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Appends one point to firme as an element whose name encodes its kind: Firma4 for no rest
    /// time, Firma5 for rest longer than stationare_limita, Firma6 for shorter rest. A resting
    /// point always has viteza "0". Ten child elements hold the values formatted with the current
    /// culture. It depends on xmldoc and firme created by "vizualizare", and it overwrites the
    /// firm, elemente and xmltext fields on every call.
    /// </summary>
    private void adauga_firma(double durata, double viteza, double time, string nume, string zi, string ora, double x, double y, double lat, double lon)
    {
        string tip = "Firma4";
        string vit = viteza.ToString();
        if (durata > 0)
        {
            if (durata > stationare_limita)
                tip = "Firma5";
            else
                tip = "Firma6";
            vit = "0";
        }
        firm = xmldoc.CreateElement("", tip, "");
        firme.AppendChild(firm);
        string[] nume_el = new string[10] { "time", "viteza", "durata", "Nume", "zi", "ora", "X", "Y", "lat", "lon" };
        string[] val_el = new string[10] { time.ToString(), vit, durata.ToString(), nume, zi, ora, x.ToString(), y.ToString(), lat.ToString(), lon.ToString() };
        for (int k = 0; k < nume_el.Length; k++)
        {
            elemente = xmldoc.CreateElement("", nume_el[k], "");
            xmltext = xmldoc.CreateTextNode(val_el[k]);
            elemente.AppendChild(xmltext);
            firm.AppendChild(elemente);
        }
    }
  }
}
