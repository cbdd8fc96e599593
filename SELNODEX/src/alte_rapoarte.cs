/*
 * Sets up a report-settings form whose constructor fills every list and combo box before the form
 * is shown. It first seeds a weekly schedule with default hours. It then parses temp/cars.txt, an
 * HTML-like export whose sections are marked by header lines and whose entries are separated by
 * <br>, into cars, groups, subgroups, group-subgroup links, subgroup-car links and firms. From
 * those link tables it works out, for each car, the names of the groups it belongs to. It finally
 * lists geofences from the geofencing folder and from goog/geof, and geofence groups from
 * goog/grupuri, relying on ggdd staying index-aligned with the group combo boxes.
 */
namespace SELNODEX
{
    using Joaqs.UI;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;

    public partial class alte_rapoarte : Form
    {
        internal string afis = "";
        /// <summary>
        /// Designer container for non-visual components, released in Dispose only when disposing is
        /// true.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Owning main form, passed to the constructor.
        /// </summary>
        internal Form1 parinte = null;
        /// <summary>
        /// One entry per parsed group, built as first field;third field of the group record. Entry
        /// k belongs to the group whose name is item k of grup1 and the other group combo boxes,
        /// because both are filled in the same loop and "Toate" is appended only afterwards.
        /// </summary>
        internal string[] ggdd = null;
        internal string[] disper = null;
        internal string georezehdet = "";
        internal string georezehlin = "";
        internal string georezeh = "";
        /// <summary>
        /// Read in the constructor right after ProcessDirectory as a ';'-separated list whose
        /// entries hold a folder and a geofence name separated by a tab.
        /// </summary>
        internal string georeze = "";
        internal string limbaj = "romana";
        internal int index_limbaj = 0;
        private System.Threading.Thread myThreadStat = null;
        private System.Threading.Thread myThreadSenz = null;
        private System.Threading.Thread myThreadMe = null;
        private System.Threading.Thread myThreadTc = null;
        private System.Threading.Thread myThreadSonda = null;

        public alte_rapoarte(Form1 parinte)
        {

            // The controls must exist before the constructor fills them, so designer
            // initialization runs first.
            this.InitializeComponent();
            this.controlInvoker = new ControlInvoker(this);
            this.parinte =
                parinte;
            this.setlanguage(0, "", "");
            // Each weekday row holds a day name, the default range 08:00:00 - 17:00:00 and the
            // marker IN, giving seven rows from Monday to Sunday.
            this.zile.Items.Add(new ListViewItem(
                                    new[]
                                        {
                                            "Monday", "08:00:00 - 17:00:00", "IN"
                                        }));
            this.zile.Items.Add(
                new ListViewItem(
                    new[] { "Tuesday", "08:00:00 - 17:00:00", "IN" }));
            this.zile.Items.Add(new ListViewItem(
                                    new[]
                                        {
                                            "Wednesday", "08:00:00 - 17:00:00",
                                            "IN"
                                        }));
            this.zile.Items.Add(
                new ListViewItem(
                    new[] { "Thursday", "08:00:00 - 17:00:00", "IN" }));
            this.zile.Items.Add(
                new ListViewItem(
                    new[] { "Friday", "08:00:00 - 17:00:00", "IN" }));
            this.zile.Items.Add(
                new ListViewItem(
                    new[] { "Saturday", "08:00:00 - 17:00:00", "IN" }));
            this.zile.Items.Add(
                new ListViewItem(new[] { "Sunday", "08:00:00 - 17:00:00", "IN" })
                );
            // The second day list holds only the day names, in the same Monday-to-Sunday order.
            this.zile_s.Items.Add(new ListViewItem(
                                      new[] { "Monday" }));
            this.zile_s.Items.Add(new ListViewItem(
                                      new[] { "Tuesday" }));
            this.zile_s.Items.Add(new ListViewItem(
                                      new[] { "Wednesday" }));
            this.zile_s.Items.Add(new ListViewItem(
                                      new[] { "Thursday" }));
            this.zile_s.Items.Add(new ListViewItem(
                                      new[] { "Friday" }));
            this.zile_s.Items.Add(new ListViewItem(
                                      new[] { "Saturday" }));
            this.zile_s.Items.Add(new ListViewItem(
                                      new[] { "Sunday" }));
            // Loads temp/cars.txt from the current working directory into the rich text box as
            // plain text; all parsing below works on container.Text.
            this.container.LoadFile(
                System.IO.Directory.GetCurrentDirectory() +
                System.IO.Path.DirectorySeparatorChar + "temp" +
                System.IO.Path.DirectorySeparatorChar + "cars.txt",
                RichTextBoxStreamType.PlainText);
            // Keeps everything after the first "<body>" tag, which is 6 characters long. If
            // "<body>" is missing, IndexOf gives -1 and the substring starts at index 5.
            string lst = this.container.Text.Substring(
                this.container.Text.IndexOf("<body>") + 6);
            // When no "<br>" appears after index 0 the body holds no entry list, so its text is
            // shown in a message box and nothing else on the form is filled.
            if (lst.IndexOf("<br>") < 1)
            {
                MessageBox.Show(lst.Replace("</body></html>", ""));
            }
            else
            {
                // Cuts the text at "</body>", turns each section header into a newline and every
                // remaining "<br>" into a tab, so sections end up separated by '\n' and entries by
                // '\t'. The order matters: "<br>Subgrupuri-Masini<br>" must be replaced before
                // "Masini<br>", otherwise it would lose its Masini<br> ending and no longer match,
                // and every header must be replaced before the generic "<br>".
                lst =
                    lst.Substring(0, lst.IndexOf("</body>")).Replace(
                        "<br>Firme<br>", "\n").Replace(
                            "<br>Subgrupuri-Masini<br>", "\n").Replace(
                                "Masini<br>", "").Replace("<br>Grupuri<br>", "\n")
                        .Replace(
                            "<br>Grupuri-Subgrupuri<br>", "\n").Replace(
                                "<br>Subgrupuri<br>", "\n").Replace(
                                    "<br>", "\t");
                // The code expects six sections in this order: cars, groups, subgroups,
                // group-subgroup links, subgroup-car links, firms. Fewer sections make the
                // strings[n] reads below throw an index exception.
                string[] strings = lst.Split('\n');
                this.lst_masini.Items.Clear();
                // Every car token, including an empty one, gets a row with an empty second column
                // that the group lookup below fills, and is also added to analogcar.
                string[] s = strings[0].Split('\t');
                for (int i = 0; i < s.Length; i++)
                {
                    this.lst_masini.Items.Add(new ListViewItem(
                                                  new[] { s[i], "" }));
                    this.analogcar.Items.Add(s[i]);
                }
                this.grup1.Items.Clear();
                this.grup2.Items.Clear();
                this.grup_me.Items.Clear();
                this.grup_tc.Items.Clear();
                this.grup_sonda.Items.Clear();
                this.grup_sinteze.Items.Clear();
                this.tip.SelectedIndex = 0;
                string lists = "";
                // Group records need at least three ';'-separated fields, and only entries whose
                // first ';' comes after index 0 are used. The second field is the displayed name,
                // added to all six group combo boxes, while the first and third fields are
                // collected in lists in the same order.
                string[] listSub = strings[1].Split('\t');
                for (int i = 0; i < listSub.Length; i++)
                    if (listSub[i].IndexOf(";") > 0)
                    {
                        string[] ssub1 = listSub[i].Split(';');
                        this.grup1.Items.Add(ssub1[1]);
                        this.grup2.Items.Add(ssub1[1]);
                        this.grup_me.Items.Add(ssub1[1]);
                        this.grup_tc.Items.Add(ssub1[1]);
                        this.grup_sonda.Items.Add(ssub1[1]);
                        this.grup_sinteze.Items.Add(ssub1[1]);
                        // Example: records "7;North;x" and "9;South;y" give the names North and
                        // South, and lists becomes "7;x\t9;y".
                        lists = lists + (lists.Length > 0 ? "\t" : "") +
                                ssub1[0] + ";" + ssub1[2];
                    }
                // With that example ggdd[0] is "7;x" and lines up with grup1.Items[0], North. If
                // no record qualifies, ggdd holds a single empty string.
                this.ggdd = lists.Split('\t');
                // "Toate" is appended after the parsed names so it never shifts their indexes, and
                // it is preselected in each combo box.
                this.grup1.Items.Add("Toate");
                this.grup1.Text = "Toate";
                this.grup2.Items.Add("Toate");
                this.grup2.Text = "Toate";
                this.grup_me.Items.Add("Toate");
                this.grup_me.Text = "Toate";
                this.grup_tc.Items.Add("Toate");
                this.grup_tc.Text = "Toate";
                this.grup_sonda.Items.Add("Toate");
                this.grup_sonda.Text = "Toate";
                this.grup_sinteze.Items.Add("Toate");
                this.grup_sinteze.Text = "Toate";
                this.lst_subgrupuri.Items.Clear();
                // Subgroup records are split at the first ';' into two columns; entries with no
                // ';' or starting with ';' are skipped. The next two sections follow the same
                // rule.
                string[] strings0 = strings[2].Split('\t');
                for (int i = 0; i < strings0.Length; i++)
                    if (strings0[i].IndexOf(";") > 0)
                        this.lst_subgrupuri.Items.Add(new ListViewItem(
                                                          new[]
                                                              {
                                                                  strings0[i].
                                                                      Substring(
                                                                          0,
                                                                          strings0
                                                                              [i].
                                                                              IndexOf(
                                                                                  ";")
                                                                          ),
                                                                  strings0[i].
                                                                      Substring(
                                                                          strings0
                                                                              [i]
                                                                              .
                                                                              IndexOf(
                                                                                  ";")
                                                                          + 1)
                                                              }));
                // Group-subgroup links: below, column 0 is compared as a group id and column 1 as
                // a subgroup id.
                this.grupuri_subgrupuri.Items.Clear();
                string[] strings1 = strings[3].Split('\t');
                for (int i = 0; i < strings1.Length; i++)
                    if (strings1[i].IndexOf(";") > 0)
                        this.grupuri_subgrupuri.Items.Add(new ListViewItem(
                                                              new[]
                                                                  {
                                                                      strings1[i].
                                                                          Substring(
                                                                              0,
                                                                              strings1
                                                                                  [
                                                                                      i
                                                                                  ].
                                                                                  IndexOf(
                                                                                      ";")
                                                                              ),
                                                                      strings1[i].
                                                                          Substring(
                                                                              strings1
                                                                                  [
                                                                                      i
                                                                                  ].
                                                                                  IndexOf(
                                                                                      ";")
                                                                              +
                                                                              1)
                                                                  }));
                // Subgroup-car links: column 0 is a subgroup id and column 1 a car name as it
                // appears in lst_masini.
                this.subgrupuri_masini.Items.Clear();
                string[] strings2 = strings[4].Split('\t');
                for (int i = 0; i < strings2.Length; i++)
                    if (strings2[i].IndexOf(";") > 0)
                        this.subgrupuri_masini.Items.Add(new ListViewItem(
                                                             new[]
                                                                 {
                                                                     strings2[i].
                                                                         Substring(
                                                                             0,
                                                                             strings2
                                                                                 [
                                                                                     i
                                                                                 ].
                                                                                 IndexOf(
                                                                                     ";")
                                                                             ),
                                                                     strings2[i].
                                                                         Substring(
                                                                             strings2
                                                                                 [
                                                                                     i
                                                                                 ]
                                                                                 .
                                                                                 IndexOf(
                                                                                     ";")
                                                                             + 1)
                                                                 }));
                this.firme.Items.Clear();
                string[] strings3 = strings[5].Split('\t');
                // The loop stops at Length - 1, so the last firm token is never read.
                for (int i = 0; i < strings3.Length - 1; i++)
                    if (strings3[i].IndexOf(";") > 0)
                        this.firme.Items.Add(new ListViewItem(
                                                 new[]
                                                     {
                                                         strings3[i].Substring(
                                                             0,
                                                             strings3[i].
                                                                 IndexOf(
                                                                     ";")),
                                                         strings3[i].Substring(
                                                             strings3[i].
                                                                 IndexOf(
                                                                     ";") + 1)
                                                     }));
                // For each car this walks car to subgroups to groups to group names, keeping each
                // level as a set written as ";a;b;" that starts as ";".
                for (int i = 0; i < this.lst_masini.Items.Count; i++)
                {
                    string Ldetes = ";", Ldete = ";", Ldete1 = ";";
                    // Membership test: removing ";x;" leaves the length unchanged only when x is
                    // not yet in the set, so each id is appended once. Example: with Ldetes ";3;",
                    // id 3 is skipped and id 5 turns it into ";3;5;".
                    for (int j = 0; j < this.subgrupuri_masini.Items.Count;
                         j++)
                        if (this.lst_masini.Items[i].SubItems[0].Text ==
                            this.subgrupuri_masini.Items[j].SubItems[1].Text)
                            Ldetes += Ldetes.Replace(
                                ";" +
                                this.subgrupuri_masini.Items[j].SubItems[0].
                                    Text +
                                ";", "").Length == Ldetes.Length
                                          ? this.subgrupuri_masini.Items[j].
                                                SubItems[0].Text + ";"
                                          : "";
                    // A length above 2 means at least one non-empty id was added; stripping the
                    // outer ';' characters leaves the ids to split.
                    if (Ldetes.Length > 2)
                    {
                        string[] dete = Ldetes.Substring(
                            1, Ldetes.Length - 2).Split(';');
                        // Each subgroup id is matched against column 1 of the group-subgroup
                        // links, and the group id from column 0 is added to Ldete with the same
                        // set test.
                        for (int j = 0; j < dete.Length; j++)
                            for (int k = 0; k < this.grupuri_subgrupuri.Items.
                                                    Count; k++)
                                if (dete[j] ==
                                    this.grupuri_subgrupuri.Items[k].SubItems
                                        [1].Text)
                                    Ldete += Ldete.Replace(
                                        ";" +
                                        this.grupuri_subgrupuri.Items[k].
                                            SubItems[0].Text + ";", "").Length ==
                                             Ldete.Length
                                                 ? this.grupuri_subgrupuri.
                                                       Items[k].SubItems[0].
                                                       Text + ";"
                                                 : "";
                    }
                    if (Ldete.Length > 2)
                    {
                        string[] dete = Ldete.Substring(
                            1, Ldete.Length - 2).Split(';');
                        // Group ids are matched against the first field of ggdd[k], and the name
                        // at the same index k in grup1 is collected, which works only while ggdd
                        // and grup1 stay aligned.
                        for (int j = 0; j < dete.Length; j++)
                            for (int k = 0; k < this.ggdd.Length; k++)
                                if (dete[j] == this.ggdd[k].Split(';')[0])
                                    Ldete1 += Ldete1.Replace(
                                        ";" + this.grup1.Items[k] + ";", "").
                                                   Length == Ldete1.Length
                                                  ? this.grup1.Items[k] + ";"
                                                  : "";
                    }
                    // A car with no links keeps ";" here; otherwise the column reads like
                    // ";North;South;".
                    this.lst_masini.Items[i].SubItems[1].Text = Ldete1;
                }
                //events
                this.events_me.Items.Clear();
                // Four fixed warning event rows, each with a name and three value columns.
                this.events_me.Items.Add(
                    new ListViewItem(
                        new[] { "Atentionare ciocnire frontala", "2", "1", "0" })
                    );
                this.events_me.Items.Add(
                    new ListViewItem(
                        new[] { "Atentionare proximitate masina", "1", "1", "0" }));
                this.events_me.Items.Add(
                    new ListViewItem(
                        new[]
                            {
                                "Atentionare depasire marcaj", "4-8", "2-4",
                                "0"
                            }));
                this.events_me.Items.Add(
                    new ListViewItem(
                        new[] { "Atentionare pieton", "16", "8", "0" }));
                //geofence
                this.geofs_group.Items.Clear();
                // Passes the geofencing folder path together with "tif" and an empty string;
                // georeze is read right after this call.
                this.ProcessDirectory(
                    System.IO.Directory.GetCurrentDirectory() +
                    System.IO.Path.DirectorySeparatorChar + "geofencing",
                    "tif", "");
                string[] lsth = georeze.Split(';');
                for (int i = 0; i < lsth.Length; i++)
                {
                    string[] lsthdet = lsth[i].Split('\t');
                    // Entries with fewer than two tab-separated fields, such as an empty trailing
                    // entry, are skipped.
                    if (lsthdet.Length > 1)
                    {
                        string tip1 = "Area";
                        // A geofence is marked as a line when geofencing/<folder>/<name>.lnl
                        // exists, and as an area otherwise.
                        if (File.Exists(System.IO.Directory.GetCurrentDirectory
                                            () +
                                        System.IO.Path.DirectorySeparatorChar +
                                        "geofencing" +
                                        System.IO.Path.DirectorySeparatorChar +
                                        lsthdet[0] +
                                        System.IO.Path.DirectorySeparatorChar +
                                        lsthdet[1] + ".lnl"))
                            tip1 = "Line";
                        this.geofs_group.Items.Add(
                            new ListViewItem(
                                new[] { lsthdet[0], lsthdet[1], tip1 }));
                    }
                }
                // Google geofences are plain files in goog/geof. When the folder is missing it is
                // created instead, and no Google rows are added.
                if (
                    System.IO.Directory.Exists(
                        System.IO.Directory.GetCurrentDirectory() +
                        System.IO.Path.DirectorySeparatorChar + "goog" +
                        System.IO.Path.DirectorySeparatorChar + "geof"))
                {
                    string[] lstd =
                        System.IO.Directory.GetFiles(
                            System.IO.Directory.GetCurrentDirectory() +
                            System.IO.Path.DirectorySeparatorChar + "goog" +
                            System.IO.Path.DirectorySeparatorChar + "geof");
                    for (int i = 0; i < lstd.Length; i++)
                    {
                        // Only names whose last four characters are exactly ".txt" (area) or
                        // ".lnl" (line) are listed; the comparison is case-sensitive.
                        if (lstd[i].Substring(lstd[i].Length - 4) == ".txt" ||
                            lstd[i].Substring(lstd[i].Length - 4) == ".lnl")
                        {
                            // The name column is the file name without its directory and
                            // 4-character extension. For a path "d/a.txt" with / as separator, the
                            // last separator is at index 1, so the substring starts at 2 with
                            // length 7 - 1 - 5 = 1, giving "a".
                            this.geofs_group.Items.Add(
                                new ListViewItem(
                                    new[]
                                        {
                                            "Google",
                                            lstd[i].Substring(
                                                lstd[i].LastIndexOf(
                                                    System.IO.Path.
                                                        DirectorySeparatorChar) +
                                                1,
                                                lstd[i].Length -
                                                lstd[i].LastIndexOf(
                                                    System.IO.Path.
                                                        DirectorySeparatorChar) -
                                                5),
                                            lstd[i].Substring(
                                                lstd[i].Length - 4) == ".txt"
                                                ? "Area"
                                                : "Line"
                                        }));
                        }
                    }
                }
                else
                    System.IO.Directory.CreateDirectory(
                        System.IO.Directory.GetCurrentDirectory() +
                        System.IO.Path.DirectorySeparatorChar + "goog" +
                        System.IO.Path.DirectorySeparatorChar + "geof");
                //grupuri geof

                if (
                    System.IO.Directory.Exists(
                        System.IO.Directory.GetCurrentDirectory() +
                        System.IO.Path.DirectorySeparatorChar + "goog" +
                        System.IO.Path.DirectorySeparatorChar + "grupuri"))
                {
                    // Each .txt file in goog/grupuri adds its name without the last extension to
                    // grupuri_geof; the list is not cleared first.
                    var dir =
                        new System.IO.DirectoryInfo(
                            System.IO.Directory.GetCurrentDirectory() +
                            System.IO.Path.DirectorySeparatorChar + "goog" +
                            System.IO.Path.DirectorySeparatorChar + "grupuri");
                    FileInfo[] Files = dir.GetFiles("*.txt");
                    foreach (FileInfo file in Files)
                        this.grupuri_geof.Items.Add(
                            file.Name.Substring(0, file.Name.LastIndexOf(".")));
                }
                else
                {
                    // Without goog/grupuri the user is told in Romanian that the folder was moved
                    // or renamed and that point sets cannot be made until then. Close is then
                    // called on the form from within the constructor.
                    MessageBox.Show(
                        "Directorul goog/grupuri a fost mutat din directorul aplicatiei sau a fost redenumit." +
                        "\nPana la remedierea acestui fapt nu puteti face multimi de puncte");
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Standard designer dispose pattern: the component container is released only on explicit
        /// disposal (disposing true), and the base form then releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
