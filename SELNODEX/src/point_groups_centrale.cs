/*
 * Builds a company's reference lists (clients, properties, defined points, groups, programs or
 * group templates, and geozones) as local tab-separated files, then fills this form's lists from
 * those files and from the parent form. The constructor reads pb.txt to choose the source. If TIPB
 * is mysql, it queries the database directly. Otherwise it downloads the files over HTTP from the
 * SITE base or from server_selnodex. The combo boxes and allpoints are filled only after that
 * step, so they show whatever the files hold once the export or download ends. sql_text escapes
 * the company value placed inside each query.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Data;
using MySQLDriverCS;

namespace SELNODEX {
    public partial class point_groups_centrale : System.Windows.Forms.Form {

        internal string limbaj = "romana";
        internal int index_limbaj;
        internal FP parinte;
        internal string georezeh = "", georeze = "";
        /// <summary>
        /// Base address for the HTTP downloads, used only when pb.txt gives neither a TIPB nor a
        /// SITE value.
        /// </summary>
        internal string server_selnodex = "http://203.0.113.10/gps";
        /// <summary>
        /// Settings from pb.txt: index 0 holds PATH, index 1 holds SITE (the HTTP base), and index
        /// 2 holds TIPB, lowercased (the source type). An empty string means the key was absent or
        /// too short.
        /// </summary>
        internal string[] pb = new string[] { "", "", "" };
        internal MySQLConnection conexiune;
        /// <summary>
        /// MySQL settings from pb.txt in the order the MySQLConnectionString constructor takes
        /// them: HOST, BAZA, USER, PASS.
        /// </summary>
        internal string[] sbaza = new string[] { "", "", "", "" };
        /// <summary>
        /// Company value that filters every query and download, so only that company's rows reach
        /// the local files.
        /// </summary>
        internal string firma = "";
        /// <summary>
        /// Tab-separated login string. Field 0 is sent as user and field 1 as pass in the download
        /// URLs, so the string needs at least one tab when the HTTP path runs.
        /// </summary>
        internal string upsloggeofpuncte = "";
        private ListViewSortManager rap_sortMgr1;
        /// <summary>
        /// Sort manager for allpoints, with nine text-sorted columns matching the nine fields
        /// loaded per client.
        /// </summary>
        private ListViewSortManager poi_sortMgr1;
        private System.Windows.Forms.GroupBox groupBox25;
        private Joaqs.UI.XpButton xpButton36;
        internal Joaqs.UI.XpComboBox temp_cbx_point;
        private Joaqs.UI.XpButton xpButton28;
        private System.Windows.Forms.Label label51;
        /// <summary>
        /// Holds the first nine fields of each line of clienti_centrali.txt.
        /// </summary>
        internal System.Windows.Forms.ListView allpoints;
        internal System.Windows.Forms.ListView temp_point;
        private Joaqs.UI.XpButton xpButton31;
        private System.Windows.Forms.Label label52;
        private Joaqs.UI.XpButton xpButton33;
        private Joaqs.UI.XpButton xpButton35;
        private Joaqs.UI.XpButton sel;
        private Joaqs.UI.XpButton xpButton37;
        private System.Windows.Forms.ColumnHeader columnHeader352;
        private System.Windows.Forms.ColumnHeader columnHeader353;
        private System.Windows.Forms.ColumnHeader columnHeader354;
        private System.Windows.Forms.ColumnHeader columnHeader355;
        private System.Windows.Forms.ColumnHeader columnHeader356;
        private System.Windows.Forms.ColumnHeader columnHeader375;
        private System.Windows.Forms.ColumnHeader columnHeader376;
        private System.Windows.Forms.ColumnHeader columnHeader377;
        private System.Windows.Forms.ColumnHeader columnHeader378;
        private System.Windows.Forms.ColumnHeader columnHeader379;
        private System.Windows.Forms.ColumnHeader columnHeader380;
        private System.Windows.Forms.ColumnHeader columnHeader381;
        private System.Windows.Forms.ColumnHeader columnHeader385;
        private System.Windows.Forms.ColumnHeader columnHeader386;
        private System.Windows.Forms.ColumnHeader columnHeader387;
        private System.Windows.Forms.ColumnHeader columnHeader388;
        private System.Windows.Forms.ColumnHeader columnHeader389;
        private System.Windows.Forms.ColumnHeader columnHeader390;
        private System.Windows.Forms.Splitter splitter26;
        private System.Windows.Forms.Panel panel74;
        private System.Windows.Forms.GroupBox groupBox27;
        /// <summary>
        /// Copy of the parent form's points_car list, with two columns per row taken at
        /// construction time.
        /// </summary>
        internal System.Windows.Forms.ListView points_car;
        private System.Windows.Forms.CheckBox checkBox1;
        internal Joaqs.UI.XpComboBox points_group;
        internal System.Windows.Forms.ListView points_list;
        private Joaqs.UI.XpButton points_get;
        internal Joaqs.UI.XpDateTimePicker points_from;
        private Label label54;
        private Label label55;
        private Label label56;
        private Label label57;
        internal Joaqs.UI.XpDateTimePicker points_to;
        private Joaqs.UI.XpButton points_save;
        private Joaqs.UI.XpButton points_print;
        private Joaqs.UI.XpButton xpButton44;
        private Joaqs.UI.XpButton xpButton45;
        private Label label58;
        /// <summary>
        /// Copy of the parent form's senzori list, with three columns per row taken at construction
        /// time.
        /// </summary>
        internal System.Windows.Forms.ListView senzori;
        private System.Windows.Forms.CheckBox checkBox2;
        private Joaqs.UI.XpButton xpButton46;
        private System.Windows.Forms.Splitter splitter27;
        private System.Windows.Forms.GroupBox groupBox26;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Label label53;
        internal Joaqs.UI.XpComboBox def_cbx_points;
        private Joaqs.UI.XpButton xpButton38;
        internal System.Windows.Forms.ListView def_points;
        private Joaqs.UI.XpButton xpButton39;
        private Joaqs.UI.XpButton xpButton40;
        private Joaqs.UI.XpButton xpButton41;
        private Joaqs.UI.XpButton xpButton42;
        private Joaqs.UI.XpButton xpButton43;
        private System.Windows.Forms.Label helpmic;
        private System.Windows.Forms.ColumnHeader columnHeader419;
        private System.Windows.Forms.ColumnHeader columnHeader420;
        private System.Windows.Forms.ColumnHeader columnHeader413;
        private System.Windows.Forms.ColumnHeader columnHeader414;
        private System.Windows.Forms.ColumnHeader columnHeader415;
        private System.Windows.Forms.ColumnHeader columnHeader416;
        private System.Windows.Forms.ColumnHeader columnHeader417;
        private System.Windows.Forms.ColumnHeader columnHeader418;
        private System.Windows.Forms.ColumnHeader columnHeader431;
        private System.Windows.Forms.ColumnHeader columnHeader429;
        private System.Windows.Forms.ColumnHeader columnHeader430;
        private System.Windows.Forms.ColumnHeader columnHeader391;
        private System.Windows.Forms.ColumnHeader columnHeader395;
        private System.Windows.Forms.ColumnHeader columnHeader396;
        private System.Windows.Forms.ColumnHeader columnHeader397;
        private System.Windows.Forms.ColumnHeader columnHeader398;
        private System.Windows.Forms.ColumnHeader columnHeader399;
        private System.Windows.Forms.ColumnHeader columnHeader400;
        private System.Windows.Forms.ColumnHeader columnHeader401;
        private System.Windows.Forms.ColumnHeader columnHeader412;
        private Joaqs.UI.XpButton xpButton1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// upf is the tab-separated login, frm is the company, and parinte must already have
        /// points_car and senzori filled, because they are copied at the end.
        /// </summary>
        public point_groups_centrale(string upf, string frm, FP parinte) {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.setlanguage(0, "", "");
            upsloggeofpuncte = upf;
            firma = frm;
            this.parinte = parinte;
            // Split once here and used only by the HTTP branches. A login with no tab makes tab[1]
            // fail there.
            string[] tab = upsloggeofpuncte.Split(new char[] { '\t' });
            // pb.txt is read from the working directory. Each line is matched by its
            // five-character prefix at index 0, and the value is everything after that prefix.
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "pb.txt")) {
                StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "pb.txt");
                string input = null;
                while ((input = sr.ReadLine()) != null) {
                    // PATH and SITE need more than 10 characters, so the value must be at least
                    // six characters long. A shorter value leaves the entry empty.
                    if (input.IndexOf("PATH:") == 0 && input.Length > 10) {
                        pb[0] = input.Substring(5);
                    }
                    if (input.IndexOf("SITE:") == 0 && input.Length > 10) {
                        pb[1] = input.Substring(5);
                    }
                    if (input.IndexOf("TIPB:") == 0 && input.Length > 7) {
                        // The whole line is lowercased and its ends are trimmed before the prefix
                        // is cut, so "TIPB:MySQL " becomes "mysql". A value needs at least three
                        // characters to be kept.
                        pb[2] = input.ToLower().Trim().Substring(5);
                    }
                    // HOST, BAZA, USER and PASS need only one character after the prefix.
                    if (input.IndexOf("HOST:") == 0 && input.Length > 5) {
                        sbaza[0] = input.Substring(5);
                    }
                    if (input.IndexOf("BAZA:") == 0 && input.Length > 5) {
                        sbaza[1] = input.Substring(5);
                    }
                    if (input.IndexOf("USER:") == 0 && input.Length > 5) {
                        sbaza[2] = input.Substring(5);
                    }
                    if (input.IndexOf("PASS:") == 0 && input.Length > 5) {
                        sbaza[3] = input.Substring(5);
                    }
                }
                sr.Close();
            } else {
                MessageBox.Show("The pb.txt file was moved, removed or renamed unauthorised!");
                // Close is called from the constructor, but execution continues. With pb left
                // empty, the code below takes the HTTP branch with server_selnodex.
                Close();
            }
            // A non-empty TIPB always picks the database path, even when SITE is set. Any TIPB
            // value other than mysql fetches nothing at all.
            if (pb[2].Length > 0) {
                if (pb[2] == "mysql") {
                    try {
                        // Host, database, user and password come from sbaza in that order. An
                        // empty entry is passed through as is.
                        string connectionString = new MySQLConnectionString(sbaza[0], sbaza[1], sbaza[2], sbaza[3]).AsString;
                        conexiune = new MySQLConnection(connectionString);
                        conexiune.Open();
                        try {
                            // Lets the session accept invalid dates, so the reads below can return
                            // such values. A failure here is ignored, and the exports still run.
                            MySQLCommand oCmd = new MySQLCommand("SET SESSION sql_mode=ALLOW_INVALID_DATES", conexiune);
                            oCmd.ExecuteNonQuery();
                            oCmd.Dispose();
                        } catch { }
                        try {
                            // Each export opens a new file with File.CreateText, which replaces
                            // the previous contents, runs one query, and writes one tab-joined
                            // line per row.
                            using (StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti_centrali.txt")) {
                                // All 21 columns are written, but the allpoints loader below reads
                                // only the first nine. The company is escaped with sql_text before
                                // it is joined into the quoted literal.
                                MySQLCommand oCmd = new MySQLCommand("select distinct denumire,harta,adresa,x,y,d,t,detalii,tip,lat,lon,P1,P2,P3,P4,P5,P6,P7,P8,P9,P10 from clienti where firma='" + sql_text(firma) + "' order by denumire", conexiune);
                                MySQLDataReader oDbReader = oCmd.ExecuteReaderEx();
                                while (oDbReader.Read()) {
                                    sw.WriteLine(oDbReader.GetString(0) + "\t" + oDbReader.GetString(1) + "\t" + oDbReader.GetString(2) + "\t" + oDbReader.GetString(3) + "\t" + oDbReader.GetString(4) + "\t" + oDbReader.GetString(5) + "\t" + oDbReader.GetString(6) + "\t" + oDbReader.GetString(7) + "\t" + oDbReader.GetString(8) + "\t" + oDbReader.GetString(9) + "\t" + oDbReader.GetString(10) + "\t" + oDbReader.GetString(11) + "\t" + oDbReader.GetString(12) + "\t" + oDbReader.GetString(13) + "\t" + oDbReader.GetString(14) + "\t" + oDbReader.GetString(15) + "\t" + oDbReader.GetString(16) + "\t" + oDbReader.GetString(17) + "\t" + oDbReader.GetString(18) + "\t" + oDbReader.GetString(19) + "\t" + oDbReader.GetString(20));
                                    // Flushing after every row means the rows written so far are
                                    // already on disk if a later read throws.
                                    sw.Flush();
                                }
                                oDbReader.Close();
                                oCmd.Dispose();
                                sw.Close();
                            }
                            using (StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "proprietati_centrale.txt")) {
                                MySQLCommand oCmd = new MySQLCommand("select distinct numar,denumire,tip from proprietati where firma='" + sql_text(firma) + "' order by denumire", conexiune);
                                MySQLDataReader oDbReader = oCmd.ExecuteReaderEx();
                                while (oDbReader.Read()) {
                                    sw.WriteLine(oDbReader.GetString(0) + "\t" + oDbReader.GetString(1) + "\t" + oDbReader.GetString(2));
                                    sw.Flush();
                                }
                                oDbReader.Close();
                                oCmd.Dispose();
                                sw.Close();
                            }
                            // Defined points go under the image folder, and groups, programs and
                            // geozones under temp. These folders must already exist, since
                            // CreateText does not create them.
                            using (StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "puncte_definite_centrale.txt")) {
                                MySQLCommand oCmd = new MySQLCommand("select distinct denumire,cod_imagine from puncte_definite where firma='" + sql_text(firma) + "' order by denumire", conexiune);
                                MySQLDataReader oDbReader = oCmd.ExecuteReaderEx();
                                while (oDbReader.Read()) {
                                    sw.WriteLine(oDbReader.GetString(0) + "\t" + oDbReader.GetString(1));
                                    sw.Flush();
                                }
                                oDbReader.Close();
                                oCmd.Dispose();
                                sw.Close();
                            }
                            using (StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "grupuri_centrale.txt")) {
                                MySQLCommand oCmd = new MySQLCommand("select distinct denumire from grupuri where firma='" + sql_text(firma) + "' order by denumire", conexiune);
                                MySQLDataReader oDbReader = oCmd.ExecuteReaderEx();
                                while (oDbReader.Read()) {
                                    // The name is written twice so each line has a field 1, which
                                    // the group loader below reads from every line.
                                    sw.WriteLine(oDbReader.GetString(0) + "\t" + oDbReader.GetString(0));
                                    sw.Flush();
                                }
                                oDbReader.Close();
                                oCmd.Dispose();
                                sw.Close();
                            }
                            // Programs are exported only on the database path. The HTTP paths
                            // fetch template_grupuri_centrale.txt instead, so on this path the
                            // template combo box is filled only from a file left by an earlier
                            // run.
                            using (StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "programe_centrale.txt")) {
                                MySQLCommand oCmd = new MySQLCommand("select distinct denumire from programe where firma='" + sql_text(firma) + "' order by denumire", conexiune);
                                MySQLDataReader oDbReader = oCmd.ExecuteReaderEx();
                                while (oDbReader.Read()) {
                                    sw.WriteLine(oDbReader.GetString(0) + "\t" + oDbReader.GetString(0));
                                    sw.Flush();
                                }
                                oDbReader.Close();
                                oCmd.Dispose();
                                sw.Close();
                            }
                            using (StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "geozone_centrale.txt")) {
                                MySQLCommand oCmd = new MySQLCommand("select distinct denumire,harta,tip from geozone where firma='" + sql_text(firma) + "' order by denumire", conexiune);
                                MySQLDataReader oDbReader = oCmd.ExecuteReaderEx();
                                while (oDbReader.Read()) {
                                    sw.WriteLine(oDbReader.GetString(0) + "\t" + oDbReader.GetString(1) + "\t" + oDbReader.GetString(2));
                                    sw.Flush();
                                }
                                oDbReader.Close();
                                oCmd.Dispose();
                                sw.Close();
                            }
                        } catch (Exception e) {
                            MessageBox.Show("Eroare1:\r\n" + e.ToString());
                        }
                        // The connection is used only for these exports and is closed right after.
                        conexiune.Close();
                        conexiune.Dispose();
                    } catch (Exception e) {
                        MessageBox.Show("Eroare2:\r\n" + e.ToString());
                    }
                }
            } else if (pb[1].Length > 0) {
                // Each URL carries the escaped login fields and the company. Each response is
                // saved to the same local path the database export writes, so the loaders below
                // serve both sources.
                WebClient client = new WebClient();
                // DownloadFile replaces the target file, and a failed request throws from the
                // constructor, because these calls have no handler.
                client.DownloadFile(pb[1] + "/central/getclienti.php?user=" + Uri.EscapeDataString(tab[0]) + "&pass=" + Uri.EscapeDataString(tab[1]) + "&firma=" + firma, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti_centrali.txt");
                client.DownloadFile(pb[1] + "/central/getprop.php?user=" + Uri.EscapeDataString(tab[0]) + "&pass=" + Uri.EscapeDataString(tab[1]) + "&firma=" + firma, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "proprietati_centrale.txt");
                client.DownloadFile(pb[1] + "/central/getpunctedef.php?user=" + Uri.EscapeDataString(tab[0]) + "&pass=" + Uri.EscapeDataString(tab[1]) + "&firma=" + firma, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "puncte_definite_centrale.txt");
                client.DownloadFile(pb[1] + "/central/getgrupuri.php?user=" + Uri.EscapeDataString(tab[0]) + "&pass=" + Uri.EscapeDataString(tab[1]) + "&firma=" + firma, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "grupuri_centrale.txt");
                client.DownloadFile(pb[1] + "/central/gettgrupuri.php?user=" + Uri.EscapeDataString(tab[0]) + "&pass=" + Uri.EscapeDataString(tab[1]) + "&firma=" + firma, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "template_grupuri_centrale.txt");
                client.DownloadFile(pb[1] + "/central/getgeozone.php?user=" + Uri.EscapeDataString(tab[0]) + "&pass=" + Uri.EscapeDataString(tab[1]) + "&firma=" + firma, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "geozone_centrale.txt");
            } else {
                // Same six downloads as the SITE branch, against the built-in base address. Only
                // the order of the geozone and group requests differs.
                WebClient client = new WebClient();
                client.DownloadFile(server_selnodex + "/central/getclienti.php?user=" + Uri.EscapeDataString(tab[0]) + "&pass=" + Uri.EscapeDataString(tab[1]) + "&firma=" + firma, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti_centrali.txt");
                client.DownloadFile(server_selnodex + "/central/getprop.php?user=" + Uri.EscapeDataString(tab[0]) + "&pass=" + Uri.EscapeDataString(tab[1]) + "&firma=" + firma, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "proprietati_centrale.txt");
                client.DownloadFile(server_selnodex + "/central/getpunctedef.php?user=" + Uri.EscapeDataString(tab[0]) + "&pass=" + Uri.EscapeDataString(tab[1]) + "&firma=" + firma, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "puncte_definite_centrale.txt");
                client.DownloadFile(server_selnodex + "/central/getgeozone.php?user=" + Uri.EscapeDataString(tab[0]) + "&pass=" + Uri.EscapeDataString(tab[1]) + "&firma=" + firma, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "geozone_centrale.txt");
                client.DownloadFile(server_selnodex + "/central/getgrupuri.php?user=" + Uri.EscapeDataString(tab[0]) + "&pass=" + Uri.EscapeDataString(tab[1]) + "&firma=" + firma, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "grupuri_centrale.txt");
                client.DownloadFile(server_selnodex + "/central/gettgrupuri.php?user=" + Uri.EscapeDataString(tab[0]) + "&pass=" + Uri.EscapeDataString(tab[1]) + "&firma=" + firma, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "template_grupuri_centrale.txt");
            }
            // Each line must contain at least one tab, because field 1 is added as the template
            // entry.
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "template_grupuri_centrale.txt")) {
                string input;
                StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "template_grupuri_centrale.txt");
                while ((input = sr.ReadLine()) != null) {
                    string[] atab = input.Split(new char[] { '\t' });
                    temp_cbx_point.Items.Add(atab[1]);
                }
                sr.Close();
            }
            // Both group combo boxes get the same entries, in file order. The database export
            // sorts them by name.
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "grupuri_centrale.txt")) {
                string input;
                StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "grupuri_centrale.txt");
                while ((input = sr.ReadLine()) != null) {
                    string[] atab = input.Split(new char[] { '\t' });
                    // A line with no tab makes atab[1] fail here.
                    def_cbx_points.Items.Add(atab[1]);
                    points_group.Items.Add(atab[1]);
                }
                sr.Close();
            }
            // Created with no sort order before the items are added. It is then replaced below by
            // an ascending manager once the list is filled.
            poi_sortMgr1 = new ListViewSortManager(allpoints, new System.Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti_centrali.txt"))
            using (StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti_centrali.txt")) {
                string input;
                while ((input = sr.ReadLine()) != null) {
                    string[] atab = input.Split(new char[] { '\t' });
                    // Lines with fewer than nine fields are skipped instead of failing. Extra
                    // fields, such as the database export's 21 columns, are ignored.
                    if (atab.Length > 8)
                        allpoints.Items.Add(new ListViewItem(new string[] { atab[0], atab[1], atab[2], atab[3], atab[4], atab[5], atab[6], atab[7], atab[8] }));
                }
                sr.Close();
            }
            // Rebuilt with ascending order on column 0 after loading, so the filled list is shown
            // sorted by the first field.
            poi_sortMgr1 = new ListViewSortManager(allpoints, new System.Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.Ascending);
            points_car.Items.Clear();
            // Only the first two subitems of each parent row are copied as text. Later changes in
            // the parent are not reflected here.
            for (int i = 0; i < parinte.points_car.Items.Count; i++) {
                points_car.Items.Add(new ListViewItem(new string[] { parinte.points_car.Items[i].SubItems[0].Text, parinte.points_car.Items[i].SubItems[1].Text }));
            }
            senzori.Items.Clear();
            // Same copy as above, taking three subitems per sensor row.
            for (int i = 0; i < parinte.senzori.Items.Count; i++) {
                senzori.Items.Add(new ListViewItem(new string[] { parinte.senzori.Items[i].SubItems[0].Text, parinte.senzori.Items[i].SubItems[1].Text, parinte.senzori.Items[i].SubItems[2].Text }));
            }
        }

        /// <summary>
        /// Returns null unchanged. Joining that null into a query string adds nothing between the
        /// quotes.
        /// </summary>
        private static string sql_text(string value) {
            if (value == null) {
                return value;
            }
            // Backslashes are doubled before quotes are prefixed, so the backslash added before a
            // quote is not doubled again. For example, O'Bri\en becomes O\'Bri\\en.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Only a disposing call releases the designer components. The base class handles the
            // rest in both cases.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
