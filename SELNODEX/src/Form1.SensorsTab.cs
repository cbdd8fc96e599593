/*
 * Builds the event list of one vehicle for one day and shows it as XML text in the container box.
 * show_events reads its request from the argumente_vizualizare field, checks that it names a
 * single vehicle and a single day, and, for a day before today, makes sure the per-day cache
 * date/Y/M/D/pozitii_io.tmp exists. The cache is either copied from a conflict report or rebuilt
 * by pairing each line of every ev_<vehicle>.txt with a position interpolated from <vehicle>.txt.
 * The cache rows are then filtered by vehicle, checked event type and time of day into the form's
 * shared xmldoc fields, saved to temp/events.xml and loaded into container. xpButton6 runs this
 * with messages enabled, and xpButton7 starts an external rules.exe.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

using System.Diagnostics;
using System.Xml;
		 


using System.Text.RegularExpressions;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form , MsHtmHstInterop.IDocHostUIHandler 
	{
        /// <summary>
        /// The request comes from the argumente_vizualizare field, not from parameters, and the
        /// result is a side effect. The form's xmldoc, date, events, eventu, elemente and xmltext
        /// fields are replaced, temp/events.xml is overwritten and container is reloaded. tip only
        /// decides whether problems are reported in a message box.
        /// </summary>
        private void show_events(Int32 tip)
        {
            // The view arguments come as "key=value" pairs joined by '&'. In the two date values
            // '~' stands for the space between date and time and '_' for each colon, so a time
            // part of "08_30_00" is read as "08:30:00".
            string[] argument = argumente_vizualizare.Split('&');

            // new DateTime() is midnight on 1 January of year 1. If the arguments give only one of
            // dela and panala, the other keeps that date, the two days differ and the request is
            // rejected.
            DateTime dela = new DateTime();
            DateTime panala = new DateTime();
            // The four bounds are read with Int32.Parse and only then stored as doubles, so a
            // value with a fraction such as "45.5" throws FormatException instead of being read.
            double lat_min = 0.0;
            double lat_max = 0.0;
            double long_min = 0.0;
            double long_max = 0.0;
            string Id_user = "";
            string Id_grup = "";
            string Id_subgrup = "";
            // Compared with column 1 of the cache rows with dashes removed and case ignored. The
            // original spelling is what goes into each event's Nume element.
            string nr_masina = "";
            // dela_d and panala_d are seconds of the day as TimeToSeconds returns them. They bound
            // the time column of the cache rows, so they only make sense together with the
            // single-day check. If a date value has no '~', IndexOf gives -1 and the whole pair,
            // key included, is passed to TimeToSeconds.
            double dela_d = 0.0;
            double panala_d = 0.0;

            // oras is the conversion zone handed to xy_from_latlon for every event shown by this
            // call.
            string oras = zonazoster;

            // An empty argument string skips parsing. dela and panala then keep their equal
            // default values and nr_masina stays empty, so the check below rejects the request.
            if (argumente_vizualizare.Length > 1)
            {
                // Each pair is tested against every key with separate ifs, so a key that appears
                // twice ends up with the value of its last occurrence.
                for (Int32 i = 0; i < argument.Length; i++)
                {
                    // Every pair must contain '='. Without one, IndexOf returns -1 and
                    // Substring(0, -1) throws. Unknown keys are ignored.
                    if (argument[i].Substring(0, argument[i].IndexOf("=")) == "dela")
                    {
                        // DateTime.Parse follows the current culture, so the date part must be
                        // written in the machine's date format.
                        dela = DateTime.Parse(argument[i].Substring(argument[i].IndexOf("=") + 1).Replace("~", " ").Replace("_", ":"));
                        // dela_d is taken only from the text after '~', the time of day. It is
                        // compared with the time column of the cached rows, which hold no date.
                        dela_d = TimeToSeconds(argument[i].Substring(argument[i].IndexOf("~") + 1).Replace("_", ":"));
                    }
                    // panala uses the same encoding as dela. The two parsed dates must fall on the
                    // same calendar day for the request to pass the check below.
                    if (argument[i].Substring(0, argument[i].IndexOf("=")) == "panala")
                    {
                        panala = DateTime.Parse(argument[i].Substring(argument[i].IndexOf("=") + 1).Replace("~", " ").Replace("_", ":"));
                        panala_d = TimeToSeconds(argument[i].Substring(argument[i].IndexOf("~") + 1).Replace("_", ":"));
                    }
                    // Int32.Parse accepts only whole numbers here, with an optional sign, and
                    // throws on anything else, which ends the whole call.
                    if (argument[i].Substring(0, argument[i].IndexOf("=")) == "lat_min")
                        lat_min = Int32.Parse(argument[i].Substring(argument[i].IndexOf("=") + 1));
                    if (argument[i].Substring(0, argument[i].IndexOf("=")) == "lat_max")
                        lat_max = Int32.Parse(argument[i].Substring(argument[i].IndexOf("=") + 1));
                    if (argument[i].Substring(0, argument[i].IndexOf("=")) == "long_min")
                        long_min = Int32.Parse(argument[i].Substring(argument[i].IndexOf("=") + 1));
                    if (argument[i].Substring(0, argument[i].IndexOf("=")) == "long_max")
                        long_max = Int32.Parse(argument[i].Substring(argument[i].IndexOf("=") + 1));
                    if (argument[i].Substring(0, argument[i].IndexOf("=")) == "Id_user")
                        Id_user = argument[i].Substring(argument[i].IndexOf("=") + 1);
                    if (argument[i].Substring(0, argument[i].IndexOf("=")) == "Id_grup")
                        Id_grup = argument[i].Substring(argument[i].IndexOf("=") + 1);
                    if (argument[i].Substring(0, argument[i].IndexOf("=")) == "Id_subgrup")
                        Id_subgrup = argument[i].Substring(argument[i].IndexOf("=") + 1);
                    // The vehicle is taken exactly as written in the arguments. Matching against
                    // the cache removes dashes and ignores case later, so no cleanup is needed
                    // here.
                    if (argument[i].Substring(0, argument[i].IndexOf("=")) == "nr_masina")
                        nr_masina = argument[i].Substring(argument[i].IndexOf("=") + 1);
                    // When the arguments give no city, oras keeps the zonazoster value. It is
                    // later passed to xy_from_latlon.
                    if (argument[i].Substring(0, argument[i].IndexOf("=")) == "oras")
                        oras = argument[i].Substring(argument[i].IndexOf("=") + 1);
                }
            }
            // Events are shown for one calendar day and one vehicle only. A vehicle number shorter
            // than 2 characters counts as none chosen.
            if (dela.Year.ToString() != panala.Year.ToString() || dela.Month.ToString() != panala.Month.ToString() || dela.Day.ToString() != panala.Day.ToString() || nr_masina.Length < 2)
            {
                // tip 0 is the button call and the only one that shows a message. Other callers
                // return silently.
                if (tip == 0)
                {
                    // Shown for a mixed-day range or for a missing or one-letter vehicle. The
                    // check compares year, month and day as text, which gives the same result as
                    // comparing the numbers.
                    MessageBox.Show("If you want to see the events\nthen you must choose a single car\nand into one day interval!");
                }
            }
            else
            {
                // A start at or after today's midnight means the current day, which has no daily backup
                // folder. This branch reads the event list as one '1' or '0' per item, for example
                // "101".
                if (dela >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0,0,0))
                {
                    // Holds one character per list item, in the list's own order, so the third
                    // character describes the third item in lst_ev.
                    string tip_ev = "";

                    // Items[i].Checked relies on lst_ev showing check boxes. Unchecked items still
                    // take a place in the string, so each position always lines up with its item.
                    for (Int32 i = 0; i < lst_ev.Items.Count; i++)
                        if (lst_ev.Items[i].Checked)
                        {
                            tip_ev += "1";
                        }
                        else
                        {
                            tip_ev += "0";
                        }

                    System.Random random = new Random(0);
                }
                else
                {
                    // Checked type names are wrapped in ';', for example ";Motor;Marfa;". The
                    // search for ";" + type + ";" then matches whole names only, so "Motor" cannot
                    // match inside a longer name.
                    string tip_ev = ";";

                    // SubItems[1].Text must spell a type exactly as it appears in cache column 3,
                    // such as "Motor" or "Restartare", because the filter below compares the two
                    // strings directly. An item checked with a different spelling shows nothing.
                    for (Int32 i = 0; i < lst_ev.Items.Count; i++)
                        if (lst_ev.Items[i].Checked)
                            tip_ev += lst_ev.Items[i].SubItems[1].Text + ";";
					
                    // Backup folders are date\year\month\day with no zero padding. For example,
                    // month 3 and day 7 give "3" and "7", not "03" and "07".
                    if (!Directory.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +
                        "date" + Path.DirectorySeparatorChar + dela.Year.ToString() + Path.DirectorySeparatorChar +
                        dela.Month.ToString() + Path.DirectorySeparatorChar + dela.Day.ToString()))
                    {
                        // The message is again limited to the button call. Automatic callers
                        // asking for a day with no data folder return with nothing changed and the
                        // box keeps its old text.
                        if (tip == 0)
                        {
                            // Only the day folder is tested here. A folder that exists but holds
                            // no event files still passes, and the result is an empty cache and an
                            // XML with no events.
                            MessageBox.Show("You have no backup on this day!");
                        }
                    }
                    else
                        {
                        // pozitii_io.tmp caches the located events of all vehicles for the day. It
                        // is built only when missing, and every later call reuses it. Delete it to
                        // force a rebuild from the backup files.
                        if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +
                                "date" + Path.DirectorySeparatorChar + dela.Year.ToString() + Path.DirectorySeparatorChar +
                                dela.Month.ToString() + Path.DirectorySeparatorChar + dela.Day.ToString() + Path.DirectorySeparatorChar + "pozitii_io.tmp"))
                        {
                                            //pentru zilele de conflict generate din comparatia sql cu rapoartele din date
                                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +
                                                    "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + dela.Year.ToString() + Path.DirectorySeparatorChar +
                                                    dela.Month.ToString() + Path.DirectorySeparatorChar + dela.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_io.txt"))
                                                {

                                                    // When a conflict report exists for the day, it
                                                    // becomes the cache as it is and no rebuild runs.
                                                    // Its rows must use the same seven tab-separated
                                                    // columns as the rebuilt cache, because the reader
                                                    // below splits both the same way. File.Copy does not
                                                    // overwrite, but the target is known to be missing
                                                    // at this point.
                                                    File.Copy(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +
                                                    "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + dela.Year.ToString() + Path.DirectorySeparatorChar +
                                                    dela.Month.ToString() + Path.DirectorySeparatorChar + dela.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_io.txt",
                                                    Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +
                                                "date" + Path.DirectorySeparatorChar + dela.Year.ToString() + Path.DirectorySeparatorChar +
                                                dela.Month.ToString() + Path.DirectorySeparatorChar + dela.Day.ToString() + Path.DirectorySeparatorChar + "pozitii_io.tmp");
                                                }
                                                else
                                                {
                                                // The status label is refreshed by hand because the
                                                // rebuild runs on the UI thread and blocks
                                                // repainting until it ends.
                                                label1.Visible = true; label1.Text = "Gasire pozitii IO ..."; label1.Refresh();
                                                DirectoryInfo di;
                                                const string mask_tiptu = "*.txt";
                                                FileInfo fi;
                                                // Slots 0 to 15 hold the labels of inputs 1 to 16,
                                                // and slot 16 holds the label keyed I92. Event code
                                                // n is later labelled with param[n - 1].
                                                string[] param = new string[17];


                                                // The same unpadded date\year\month\day path is used
                                                // for the folder test, the cache file and every
                                                // event and position file. All of them must agree
                                                // for the cache to be found on later calls.
                                                di = new DirectoryInfo(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +
                                                    "date" + Path.DirectorySeparatorChar + dela.Year.ToString() + Path.DirectorySeparatorChar +
                                                    dela.Month.ToString() + Path.DirectorySeparatorChar + dela.Day.ToString());
                                                // string1 collects vehicle names that have a
                                                // position file and string2 those that have an event
                                                // file, each joined by tabs. Only the names in
                                                // string2 drive the rebuild.
                                                string string1 = "", string2 = "";

                                                // The day folder holds "ev_<vehicle>.txt" event
                                                // files and "<vehicle>.txt" position files.
                                                // Substring(3, Length - 7) strips the "ev_" prefix
                                                // and the ".txt" extension. For example,
                                                // "ev_AB12.txt" (11 characters) gives Substring(3,
                                                // 4) = "AB12".
                                                foreach (FileInfo valiu in di.GetFiles(mask_tiptu))
                                                {
                                                    fi = valiu;
                                                    // Only names that begin with "ev_" count as event
                                                    // files. Every other .txt name in the folder goes
                                                    // into string1. The cache itself ends in .tmp and is
                                                    // not listed.
                                                    if (fi.Name.IndexOf("ev_") == 0)
                                                    {
                                                        if (string2.Length == 0)
                                                        {
                                                            // The first name is stored without a leading tab, so
                                                            // the later Split produces no empty entry for it.
                                                            string2 = fi.Name.Substring(3, fi.Name.Length - 7);
                                                        }
                                                        else
                                                        {
                                                            string2 += "\t" + fi.Name.Substring(3, fi.Name.Length - 7);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (string1.Length == 0)
                                                        {
                                                            // Length - 4 removes the ".txt" extension, so
                                                            // "AB12.txt" gives "AB12", the same name the rebuild
                                                            // later reopens as "AB12.txt".
                                                            string1 = fi.Name.Substring(0, fi.Name.Length - 4);
                                                        }
                                                        else
                                                        {
                                                            string1 += "\t" + fi.Name.Substring(0, fi.Name.Length - 4);
                                                        }
                                                    }
                                                }

                                                // inputuri.txt lines have the form "<key>\t<label>".
                                                // I1 to I16 fill param[0] to param[15], and I92
                                                // fills param[16]. Other keys are skipped. A listed
                                                // key with no tab throws on lines1[1]. Keys missing
                                                // from the file leave their slot null.
                                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "inputuri.txt"))
                                                {
                                                    // inputuri.txt is read from the working directory,
                                                    // not from the day folder, so the same labels apply
                                                    // to every day rebuilt on this machine.
                                                    StreamReader sr1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "inputuri.txt");
                                                    string lines3;

                                                    while ((lines3 = sr1.ReadLine()) != null)
                                                    {
                                                        string[] lines1 = lines3.Split('\t');
                                                        // Lines whose first field is not one of the listed
                                                        // keys, blank lines included, are skipped. If a key
                                                        // appears twice, the later line overwrites the
                                                        // earlier label.
                                                        switch (lines1[0])
                                                        {
                                                            // The case order mirrors the slot layout: In goes to
                                                            // param[n - 1], so I1 lands in slot 0 and I16 in
                                                            // slot 15.
                                                            case "I1":
                                                                param[0] = lines1[1];
                                                                break;
                                                            case "I2":
                                                                param[1] = lines1[1];
                                                                break;
                                                            case "I3":
                                                                param[2] = lines1[1];
                                                                break;
                                                            case "I4":
                                                                param[3] = lines1[1];
                                                                break;
                                                            case "I5":
                                                                param[4] = lines1[1];
                                                                break;
                                                            case "I6":
                                                                param[5] = lines1[1];
                                                                break;
                                                            case "I7":
                                                                param[6] = lines1[1];
                                                                break;
                                                            case "I8":
                                                                param[7] = lines1[1];
                                                                break;
                                                            case "I9":
                                                                param[8] = lines1[1];
                                                                break;
                                                            case "I10":
                                                                param[9] = lines1[1];
                                                                break;
                                                            case "I11":
                                                                param[10] = lines1[1];
                                                                break;
                                                            case "I12":
                                                                param[11] = lines1[1];
                                                                break;
                                                            case "I13":
                                                                param[12] = lines1[1];
                                                                break;
                                                            case "I14":
                                                                param[13] = lines1[1];
                                                                break;
                                                            case "I15":
                                                                param[14] = lines1[1];
                                                                break;
                                                            case "I16":
                                                                param[15] = lines1[1];
                                                                break;
                                                            case "I92":
                                                                param[16] = lines1[1];
                                                                break;
                                                        }
                                                    }
                                                    // The reader is closed only on the normal path. An
                                                    // exception from a line without a tab leaves the
                                                    // file open until the reader is collected.
                                                    sr1.Close();
                                                }
                                                else
                                                {
                                                    // Without inputuri.txt, each input is labelled with
                                                    // its own key, and slot 16 is labelled "Vanzare".
                                                    param[ 0] = "I1";
                                                    // These fallback labels become cache column 3. With
                                                    // them, a list item must carry text such as "I5" in
                                                    // SubItems[1] to show input 5 events.
                                                    param[1] = "I2";
                                                    param[2] = "I3";
                                                    param[3] = "I4";
                                                    param[4] = "I5";
                                                    param[5] = "I6";
                                                    param[6] = "I7";
                                                    param[7] = "I8";
                                                    param[8] = "I9";
                                                    param[9] = "I10";
                                                    param[10] = "I11";
                                                    param[11] = "I12";
                                                    param[12] = "I13";
                                                    param[13] = "I14";
                                                    param[14] = "I15";
                                                    param[15] = "I16";
                                                    param[16] = "Vanzare";
                                                }
                                                // RemoveEmptyEntries drops any empty name, so an
                                                // empty string2 gives an empty array and a cache
                                                // with no rows.
                                                string[] lines = string2.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);

                                                // File.CreateText creates the cache or empties it,
                                                // so from here on a partial file exists. This is why
                                                // the catch below deletes it before rethrowing.
                                                StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +
                                                    "date" + Path.DirectorySeparatorChar + dela.Year.ToString() + Path.DirectorySeparatorChar +
                                                    dela.Month.ToString() + Path.DirectorySeparatorChar + dela.Day.ToString() + Path.DirectorySeparatorChar + "pozitii_io.tmp");


                                                // Both readers are declared outside the try so the
                                                // catch can close whichever one is still open.
                                                // Calling Close on a StreamReader that is already
                                                // closed has no effect, so closing both is harmless.
                                                StreamReader sr = null, sr2 = null;
                                                // Any failure while building the cache, such as a
                                                // missing position file, a short line or a bad code,
                                                // goes to the catch. There the partial cache is
                                                // deleted, so the next call rebuilds it instead of
                                                // reading truncated rows.
                                                try
                                                {
                                                // Each listed vehicle has its event file read line
                                                // by line. Every event line produces exactly one
                                                // cache row, whether or not a position is found.
                                                for (Int32 i = 0; i < lines.Length; i++)
                                                {
                                                    // The event file is reopened by the name taken from
                                                    // its own file name, so it is known to exist unless
                                                    // it is removed during the rebuild.
                                                    sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +
                                                        "date" + Path.DirectorySeparatorChar + dela.Year.ToString() + Path.DirectorySeparatorChar +
                                                        dela.Month.ToString() + Path.DirectorySeparatorChar + dela.Day.ToString() + Path.DirectorySeparatorChar + "ev_" + lines[i] + ".txt");
                                                    string lines2;

                                                    // Rows are written in file order, vehicle by
                                                    // vehicle, so the cache keeps each event file's own
                                                    // time order.
                                                    while ((lines2 = sr.ReadLine()) != null)
                                                    {
                                                        // Event line fields: [0] time of day, [1] event
                                                        // code, [2] state, and [3] sale text (used only for
                                                        // code 92).
                                                        string[] line = lines2.Split('\t');
                                                        // tip_eve holds field 0, the event time, which
                                                        // becomes cache column 2 and is what the dela_d and
                                                        // panala_d window is tested against.
                                                        string tip_eve = line[0];
                                                        // Codes not named below are labelled param[code -
                                                        // 1], so code 5 takes param[4], the I5 label. A
                                                        // non-numeric code, or one outside 1 to 17, throws
                                                        // and aborts the rebuild. A slot left null by
                                                        // inputuri.txt writes an empty label.
                                                        string tip_ev1 = "";

                                                        // A line with fewer than three tab fields, a blank
                                                        // line included, throws IndexOutOfRangeException
                                                        // here, and the whole rebuild is undone by the
                                                        // catch.
                                                        string on_off = line[2];
                                                        // State "0" is shown as "deschis" and "1" as
                                                        // "inchis". Any other value passes through
                                                        // unchanged. The codes below replace it with "-" or
                                                        // with sale data.
                                                        if (on_off == "0") on_off = "deschis";
                                                        if (on_off == "1") on_off = "inchis";

                                                        // Codes 90, 91 and 60 to 66 have fixed labels and no
                                                        // open/closed state.
                                                        if (line[1] == "90")
                                                        {
                                                            // The fixed labels below are written to cache column
                                                            // 3 as they are. A list item must carry the same
                                                            // text in SubItems[1] for these events to be shown.
                                                            tip_ev1 = "Restartare";
                                                            on_off = "-";
                                                        }
                                                        else
                                                            if (line[1] == "91")
                                                            {
                                                                tip_ev1 = "online fara GPS";
                                                                on_off = "-";
                                                            }
                                                            else
                                                                if (line[1] == "60")
                                                                {
                                                                    tip_ev1 = "Low battery alarm";
                                                                    on_off = "-";
                                                                }
                                                                else
                                                                    if (line[1] == "61")
                                                                    {
                                                                        tip_ev1 = "Over speed alarm";
                                                                        on_off = "-";
                                                                    }
                                                                    else
                                                                        if (line[1] == "62")
                                                                        {
                                                                            tip_ev1 = "Movement alarm";
                                                                            on_off = "-";
                                                                        }
                                                                        else
                                                                            if (line[1] == "63")
                                                                            {
                                                                                tip_ev1 = "Geo fence alarm";
                                                                                on_off = "-";
                                                                            }
                                                                            else
                                                                                if (line[1] == "64")
                                                                                {
                                                                                    tip_ev1 = "Alarma unitate pornita";
                                                                                    on_off = "-";
                                                                                }
                                                                                else
                                                                                    if (line[1] == "65")
                                                                                    {
                                                                                        tip_ev1 = "Enter in blind area";
                                                                                        on_off = "-";
                                                                                    }
                                                                                    else
                                                                                        if (line[1] == "66")
                                                                                        {
                                                                                            tip_ev1 = "Exit of blind area";
                                                                                            on_off = "-";
                                                                                        }
                                                                                        else
                                                                                            if (line[1] == "92")
                                                                                            {
                                                                                                // For a sale, line[3] must begin with "vzz(" and is
                                                                                                // at least 4 characters long, otherwise Substring
                                                                                                // throws. Text without that prefix is shown as it
                                                                                                // is.
                                                                                                tip_ev1 = "Vanzare";
                                                                                                // Sale lines need a fourth field. Without it,
                                                                                                // line[3] throws and the rebuild is undone.
                                                                                                on_off = line[3];
                                                                                                // Only text that starts with "vzz(" is parsed. Any
                                                                                                // other sale text is stored unchanged in the state
                                                                                                // column.
                                                                                                if (on_off.Substring(0, 4) == "vzz(")
                                                                                                {
                                                                                                    // The length is IndexOf(")") - IndexOf("(") - 1,
                                                                                                    // taking everything between the brackets. For
                                                                                                    // example, "vzz(7#C15#x)" has '(' at 3 and ')' at
                                                                                                    // 11, giving length 7 and "7#C15#x".
                                                                                                    string cod_vanz = on_off.Substring(4, on_off.IndexOf(")")-on_off.IndexOf("(")-1);

                                                                                                    // Splitting on the single character '#' gives the
                                                                                                    // same parts as a plain string split. An empty field
                                                                                                    // between two '#' stays as an empty string.
                                                                                                    String[] substrings1 =
                                                                                                        Regex.Split(cod_vanz, "#");
                                                                                                    // The second '#' field is the client code, which
                                                                                                    // needs at least one '#' inside the brackets. In the
                                                                                                    // example above it is "C15".
                                                                                                    on_off = substrings1[1];

                                                                                                    // clvanz.txt is opened again for every sale event. A
                                                                                                    // missing file leaves the bare client code in the
                                                                                                    // state column.
                                                                                                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +
                                                                                                         "sales" + Path.DirectorySeparatorChar + "clvanz.txt"))
                                                                                                    {
                                                                                                        StreamReader sr3 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +
                                                                                                            "sales" + Path.DirectorySeparatorChar + "clvanz.txt");
                                                                                                        string lines32;
                                                                                                        // cauta turns false on the first match. The loop
                                                                                                        // condition then fails at its next check, so later
                                                                                                        // lines with the same code are never used.
                                                                                                        bool cauta = true;
                                                                                                        // clvanz.txt lines have the form "<code>\t<name>".
                                                                                                        // The first matching code wins and stops the scan.
                                                                                                        // With no match, or no file, the raw code is kept.
                                                                                                        while ((lines32 = sr3.ReadLine()) != null && cauta)
                                                                                                        {
                                                                                                            // A line is split only to compare its first field. A
                                                                                                            // matching line with no tab throws when lines12[1]
                                                                                                            // is read.
                                                                                                            string[] lines12 = lines32.Split('\t');
                                                                                                            if (lines12[0] == on_off)
                                                                                                            {
                                                                                                                // The client name replaces the code in the state
                                                                                                                // column, so the Telefon element later shows
                                                                                                                // "Vanzare " followed by the name.
                                                                                                                on_off = lines12[1]; cauta = false;
                                                                                                            }
                                                                                                        }
                                                                                                        sr3.Close();
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                                tip_ev1 = param[Convert.ToInt32(line[1]) - 1];

                                                        // The position file of the same vehicle is scanned
                                                        // from the start for every event. Its fields are [1]
                                                        // time, [2] latitude and [3] longitude, and the
                                                        // times must be in ascending order.
                                                        sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +
                                                               "date" + Path.DirectorySeparatorChar + dela.Year.ToString() + Path.DirectorySeparatorChar +
                                                               dela.Month.ToString() + Path.DirectorySeparatorChar + dela.Day.ToString() + Path.DirectorySeparatorChar + lines[i] + ".txt");
                                                        // The position file is opened once for each event
                                                        // line, so its fixes are read from the top every
                                                        // time.
                                                        string lines21;
                                                        // tim1, lat1 and long1 hold the last fix before the
                                                        // event time. They start at 0 so that an event
                                                        // before the first fix takes that fix directly.
                                                        double tim1 = 0.0;
                                                        double lat1 = 0.0;
                                                        double long1 = 0.0;
                                                        // lat and lon stay 0 when every fix is earlier than
                                                        // the event. In that case the row is written with 0
                                                        // coordinates.
                                                        double lat = 0.0;
                                                        double lon = 0.0;

                                                        while ((lines21 = sr2.ReadLine()) != null)
                                                        {
                                                            // Position lines need at least four tab fields.
                                                            // Field 0 is not read, and a shorter line throws and
                                                            // undoes the rebuild.
                                                            string[] line1 = lines21.Split('\t');
                                                            // The first fix at or after the event time ends the
                                                            // scan. Earlier fixes only update the previous
                                                            // point.
                                                            if (TimeToSeconds(line1[1]) >= TimeToSeconds(line[0]))
                                                            {
                                                                // A previous fix with latitude or longitude of 0 or
                                                                // less counts as none, so this fix is used as it is.
                                                                if (lat1 > 0 && long1 > 0)
                                                                {
                                                                    // The position is interpolated linearly between the
                                                                    // previous fix and this one. For example, with the
                                                                    // previous fix at t = 100, lat 10 and this fix at t
                                                                    // = 110, lat 20, an event at t = 104 gives 20 - (6 /
                                                                    // 10) * 10 = 14.
                                                                    lat = ll_s(line1[2]) - (((Convert.ToDouble(TimeToSeconds(line1[1])) - Convert.ToDouble(TimeToSeconds(line[0]))) / (TimeToSeconds(line1[1]) - tim1)) * (ll_s(line1[2]) - lat1));
                                                                    lon = ll_s(line1[3]) - (((Convert.ToDouble(TimeToSeconds(line1[1])) - Convert.ToDouble(TimeToSeconds(line[0]))) / (TimeToSeconds(line1[1]) - tim1)) * (ll_s(line1[3]) - long1));
                                                                }
                                                                else
                                                                {
                                                                    // This branch also covers an event before the first
                                                                    // fix of the day, because lat1 and long1 still hold
                                                                    // their starting 0.
                                                                    lat = ll_s(line1[2]); lon = ll_s(line1[3]);
                                                                }
                                                                // The scan stops at the first fix at or after the
                                                                // event, so later fixes in the file do not change
                                                                // the position.
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                // Values are kept as ll_s returns them, the same
                                                                // form as the current fix in the interpolation. Both
                                                                // ends of the line are therefore in the same units.
                                                                lat1 = ll_s(line1[2]);
                                                                long1 = ll_s(line1[3]);
                                                                tim1 = TimeToSeconds(line1[1]);
                                                            }
                                                        }
                                                        // The position file is closed for each event before
                                                        // the row is written, so at most one copy is open at
                                                        // a time.
                                                        sr2.Close();
                                                        // Cache row columns: date, vehicle, time, type
                                                        // label, state, latitude, longitude. The reader
                                                        // below relies on this order (indexes 1 to 6). If no
                                                        // fix is found at or after the event, latitude and
                                                        // longitude stay 0.
                                                        sw.Write(DateToStringMySQL(dela) + "\t" + lines[i] + "\t" + tip_eve + "\t" + tip_ev1 + "\t" + on_off + "\t" + s_geo(lat) + "\t" + s_geo(lon) + "\r\n");
                                                        // Flushing each row writes the finished rows to disk
                                                        // as they are made.
                                                        sw.Flush();
                                                    }
                                                    // sr is closed once per vehicle after its last event
                                                    // line. The next vehicle's reader then replaces it.
                                                    sr.Close();
                                                }
                                                }
                                                catch
                                                {
                                                    // Streams are closed before the delete, because an
                                                    // open writer would keep the cache file in use.
                                                    if (sr2 != null) sr2.Close();
                                                    if (sr != null) sr.Close();
                                                    sw.Close();
                                                    File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +
                                                        "date" + Path.DirectorySeparatorChar + dela.Year.ToString() + Path.DirectorySeparatorChar +
                                                        dela.Month.ToString() + Path.DirectorySeparatorChar + dela.Day.ToString() + Path.DirectorySeparatorChar + "pozitii_io.tmp");
                                                    // throw rethrows the original exception with its
                                                    // stack. label1 stays visible with its progress
                                                    // text, because the line that hides it is not
                                                    // reached.
                                                    throw;
                                                }
                                                // Closing the writer finishes the cache. Later calls
                                                // for this day skip the rebuild and read it
                                                // directly.
                                                sw.Close();
                                                // Hidden only after a successful rebuild. The copy
                                                // path and the cached path never show it.
                                                label1.Visible = false;
                                                }
                                            }
                        // The XML is rebuilt on every call from the cache, so a view never holds
                        // events from an earlier request.
                        xmldoc = new XmlDocument();

                        // The declaration is appended first so that it comes before the root
                        // element in the saved file.
                        xmlnode = xmldoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                        xmldoc.AppendChild(xmlnode);


                        // "Data" is the single root, and "Events" is its only child. Every
                        // matching cache row adds one EventN element under Events.
                        date = xmldoc.CreateElement("", "Data", "");
                        xmldoc.AppendChild(date);

                        events = xmldoc.CreateElement("", "Events", "");
                        date.AppendChild(events);

                            // By this point the cache exists, either from an earlier call, from
                            // the conflict copy or from the rebuild above.
                            StreamReader sr_poz = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +
                                "date" + Path.DirectorySeparatorChar + dela.Year.ToString() + Path.DirectorySeparatorChar +
                                dela.Month.ToString() + Path.DirectorySeparatorChar + dela.Day.ToString() + Path.DirectorySeparatorChar + "pozitii_io.tmp");
                            string lines_poz;
                        
                        
                            // Every row of the day is read, covering all vehicles. The filter
                            // below keeps only the chosen vehicle's rows.
                            while ((lines_poz = sr_poz.ReadLine()) != null)
                        {
                            // Columns 1 to 3 are read for every row. Columns 4 to 6 are read only
                            // for rows that pass the filter, so a short row of another vehicle can
                            // still throw at line[3].
                            string[] line = lines_poz.Split('\t');
                            // Vehicle numbers match without dashes and case, so "AB-12-XYZ"
                            // matches "ab12xyz". The time window is half-open: an event exactly at
                            // panala_d is left out.
                            if (nr_masina.Replace("-", "").ToLower() == line[1].Replace("-", "").ToLower() &&
                                tip_ev.IndexOf(";" + line[3] + ";") >= 0 &&
                                dela_d <= TimeToSeconds(line[2]) && TimeToSeconds(line[2]) < panala_d)
                            {
                                // identificare is one digit appended to "Event", so it also fixes
                                // the element name in the XML.
                                string identificare = "0";
                                // The number picks the element name Event0 to Event3. Vanzare
                                // shares "2" with Marfa, and any other type falls back to "0".
                                switch (line[3])
                                {
                                    case "Motor":
                                        identificare = "0";
                                        break;
                                    case "Benzina":
                                        identificare = "1";
                                        break;
                                    case "Marfa":
                                        identificare = "2";
                                        break;
                                    case "Capota":
                                        identificare = "3";
                                        break;
                                    case "Vanzare":
                                        identificare = "2";
                                        break;
                                    default:
                                        identificare = "0";
                                        break;
                                }

                                // A new element is made for each matching row and kept in the
                                // shared eventu field. The child elements below are attached to
                                // it.
                                eventu = xmldoc.CreateElement("", "Event" + identificare, "");
                                events.AppendChild(eventu);

                                // The stored latitude and longitude go through gmstoseconds before
                                // the conversion for the city. The result holds X at [0] and Y at
                                // [1].
                                double[] latlon = xy_from_latlon(
                                                    oras,
                                                                gmstoseconds(line[5]),
                                                                gmstoseconds(line[6]));


                                // The coordinates are written with double.ToString in the current
                                // culture, so the decimal separator follows the machine's
                                // settings.
                                elemente = xmldoc.CreateElement("", "X", "");
                                xmltext = xmldoc.CreateTextNode(latlon[0].ToString());
                                elemente.AppendChild(xmltext);
                                eventu.AppendChild(elemente);

                                elemente = xmldoc.CreateElement("", "Y", "");
                                xmltext = xmldoc.CreateTextNode(latlon[1].ToString());
                                elemente.AppendChild(xmltext);
                                eventu.AppendChild(elemente);

                                elemente = xmldoc.CreateElement("", "Adresa", "");
                                // Adresa joins column 0, the day, and column 2, the time, with a
                                // space, then adds the fixed text ";;4;".
                                xmltext = xmldoc.CreateTextNode(line[0] + " " + line[2]+ ";;4;");
                                elemente.AppendChild(xmltext);
                                eventu.AppendChild(elemente);

                                elemente = xmldoc.CreateElement("", "Nume", "");
                                // Nume takes the vehicle as typed in the arguments, not the
                                // spelling stored in the cache, so dashes and case follow the
                                // request.
                                xmltext = xmldoc.CreateTextNode(nr_masina);
                                elemente.AppendChild(xmltext);
                                eventu.AppendChild(elemente);

                                elemente = xmldoc.CreateElement("", "Tip", "");
                                // Tip repeats the type label from cache column 3, the same text
                                // that passed the tip_ev filter.
                                xmltext = xmldoc.CreateTextNode(line[3]);
                                elemente.AppendChild(xmltext);
                                eventu.AppendChild(elemente);

                                elemente = xmldoc.CreateElement("", "Telefon", "");
                                // The Telefon element carries the type followed by the state or
                                // client name, not a phone number.
                                xmltext = xmldoc.CreateTextNode(line[3] + " " + line[4]);
                                elemente.AppendChild(xmltext);
                                eventu.AppendChild(elemente);

                                // Id, Sigla and WWW carry the same fixed values for every event,
                                // so they do not tell events apart.
                                elemente = xmldoc.CreateElement("", "Id", "");
                                xmltext = xmldoc.CreateTextNode("1");
                                elemente.AppendChild(xmltext);
                                eventu.AppendChild(elemente);

                                elemente = xmldoc.CreateElement("", "Sigla", "");
                                xmltext = xmldoc.CreateTextNode("1");
                                elemente.AppendChild(xmltext);
                                eventu.AppendChild(elemente);

                                elemente = xmldoc.CreateElement("", "WWW", "");
                                xmltext = xmldoc.CreateTextNode("ff");
                                elemente.AppendChild(xmltext);
                                eventu.AppendChild(elemente);


                            }

                        }
                        // The cache is closed before saving. It is only read here and is never
                        // changed by the display step.
                        sr_poz.Close();

                        // A failure to save or display the file is dropped without notice, and the
                        // box keeps its previous text.
                        try
                        {
                            // Save throws if the temp folder is missing. The empty catch then
                            // swallows it and the box keeps its old content.
                            xmldoc.Save(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "events.xml");
                            // The box shows the XML as plain text.
                            container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "events.xml", RichTextBoxStreamType.PlainText);
                        }
                        catch
                        { }
                    }
                }
            }
        }

        /// <summary>
        /// The button passes tip 0, the only value for which show_events reports rejected requests
        /// and missing backups in a message box.
        /// </summary>
        private void xpButton6_Click(object sender, EventArgs e)
        {
            show_events(0);
        }

        private void xpButton7_Click(object sender, EventArgs e)
        {
            // The process object is not waited on. The form goes on at once while rules.exe runs
            // on its own.
            Process p = new Process();
            // rules.exe is looked up in the current working directory, not the program's folder.
            // It is started without waiting for it to finish.
            p.StartInfo.FileName = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "rules.exe";
            // If rules.exe is missing, Start throws and nothing in this handler catches it.
            p.Start();

        }
	}
}
