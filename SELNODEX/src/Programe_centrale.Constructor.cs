/*
 * Builds the central-programs form: it reads connection settings from pb.txt in the working
 * folder, refreshes a set of tab-separated cache files for the given company, and then fills the
 * form's lists from those files. The cache comes either straight from a MySQL database, when
 * pb.txt names that type, or from PHP pages under a site address from pb.txt or under
 * server_selnodex. The list-filling steps only read files that exist, so a refresh that fails or
 * is skipped leaves lists built from whatever copies are on disk, or empty. Car groups are copied
 * from the parent form, and geofence entries come from the georeze field after ProcessDirectory
 * runs.
 */
using System;
using System.ComponentModel; // Required designer variables.
using System.Windows.Forms;
using System.Web;
using System.Text;
using System.IO;
using MySQLDriverCS;
using System.Security.Cryptography;
using System.Media;
using System.Net;
using Microsoft.Win32;
using Joaqs.UI;

namespace SELNODEX
{
	public partial class Programe_centrale : System.Windows.Forms.Form
	{
		public Programe_centrale(string upsloggeofpuncte,string firma,FP parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            setlanguage(0, "", "");
            this.parinte = parinte;
            this.upsloggeofpuncte = upsloggeofpuncte;
            this.firma = firma;
            // The first two tab-separated fields of upsloggeofpuncte are sent as the user and
            // password in the web branches below.
            string[] r = this.upsloggeofpuncte.Split((char)9);
            string[] s;
            // pb.txt holds one KEY:value pair per line. The key must start the line in upper case.
            // If a key appears more than once, the last line wins.
            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "pb.txt"))
            {
                StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "pb.txt");
                String str = null;
                while ((str = sr.ReadLine()) != null)
                {
                    // PATH and SITE need more than five characters after the five-character
                    // prefix, so a line of exactly "SITE:" plus five characters is ignored.
                    if (str.IndexOf("PATH:") == 0 && str.Length > 10)
                    {
                        pb[0] = str.Substring(5);
                    }
                    if (str.IndexOf("SITE:") == 0 && str.Length > 10)
                    {
                        pb[1] = str.Substring(5);
                    }
                    if (str.IndexOf("TIPB:") == 0 && str.Length > 7)
                    {
                        // The line is lowered and trimmed before the prefix is cut, so "TIPB:MySQL
                        // " (length 11, over 7) becomes "mysql" and matches the check further
                        // down.
                        pb[2] = str.ToLower().Trim().Substring(5);
                    }
                    // HOST, BAZA, USER and PASS need only one character after the prefix. They
                    // fill sbaza in the order host, database, user, password, which the connection
                    // string below uses.
                    if (str.IndexOf("HOST:") == 0 && str.Length > 5)
                    {
                        sbaza[0] = str.Substring(5);
                    }
                    if (str.IndexOf("BAZA:") == 0 && str.Length > 5)
                    {
                        sbaza[1] = str.Substring(5);
                    }
                    if (str.IndexOf("USER:") == 0 && str.Length > 5)
                    {
                        sbaza[2] = str.Substring(5);
                    }
                    if (str.IndexOf("PASS:") == 0 && str.Length > 5)
                    {
                        sbaza[3] = str.Substring(5);
                    }
                }
                sr.Close();
            }
            else
            {
                // The constructor does not return after Close; the code below still runs with pb
                // and sbaza as they were before.
                MessageBox.Show("The pb.txt file was moved, removed or renamed unauthorised!");
                this.Close();
            }
            // A non-empty database type takes priority over SITE. Only "mysql" does anything, so
            // any other value skips every refresh branch and leaves the existing files untouched.
            if (pb[2].Length > 0)
            {
                if (pb[2] == "mysql")
                {
                    try
                    {
                        conexiune = new MySQLConnection(new MySQLConnectionString(sbaza[0], sbaza[1], sbaza[2], sbaza[3]).AsString);
                        conexiune.Open();
                        // The empty catch lets servers that reject this session setting still go
                        // on to the exports below.
                        try // pentru setarile noi version >5
                        {
                            MySQLCommand msc = new MySQLCommand("SET SESSION sql_mode=ALLOW_INVALID_DATES", conexiune);
                            msc.ExecuteNonQuery();
                            msc.Dispose();
                        }
                        catch { }
                        // Any failure while exporting is reported as Eroare1, and the connection
                        // is still closed afterwards. Failures while opening the connection fall
                        // through to the outer Eroare2 handler instead.
                        try
                        {
                            // CreateText truncates or creates the file, so each refresh replaces
                            // the previous cache rather than appending to it.
                            StreamWriter sr = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "clienti_centrali.txt");
                            // The company name is escaped with EscapeSql because it is placed
                            // inside a quoted SQL literal.
                            MySQLCommand cmd = new MySQLCommand("select distinct denumire,harta,adresa,x,y,d,t,detalii,tip,lat,lon,P1,P2,P3,P4,P5,P6,P7,P8,P9,P10 from clienti where firma='" + EscapeSql(this.firma) + "' order by denumire", conexiune);
                            MySQLDataReader dr = cmd.ExecuteReaderEx();
                            while (dr.Read())
                            {
                                // All 21 columns are kept in select order. In each line of
                                // clienti_centrali.txt, index 9 is lat and index 10 is lon, which
                                // the list view below relies on.
                                s = new string[21]{dr.GetString(0), dr.GetString(1), dr.GetString(2), dr.GetString(3), dr.GetString(4), dr.GetString(5), dr.GetString(6), dr.GetString(7), dr.GetString(8), dr.GetString(9),  dr.GetString(10),  dr.GetString(11),  dr.GetString(12),  dr.GetString(13),  dr.GetString(14),  dr.GetString(15),  dr.GetString(16),  dr.GetString(17),  dr.GetString(18),  dr.GetString(19),  dr.GetString(20)};
                                sr.WriteLine(String.Join(((char)9).ToString(), s));
                                // Flushing each row means rows already written stay in the file
                                // even if a later read throws.
                                sr.Flush();
                            }
                            dr.Close();
                            cmd.Dispose();
                            sr.Close();
                            sr = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "proprietati_centrale.txt");
                            cmd = new MySQLCommand("select distinct numar,denumire,tip from proprietati where firma='" + EscapeSql(this.firma) + "' order by denumire", conexiune);
                            dr = cmd.ExecuteReaderEx();
                            while (dr.Read())
                            {
                                s = new string[3] { dr.GetString(0), dr.GetString(1), dr.GetString(2) };
                                sr.WriteLine(String.Join(((char)9).ToString(), s));
                                sr.Flush();
                            }
                            dr.Close();
                            cmd.Dispose();
                            sr.Close();
                            // This export goes to the image subfolder, while the next three go to
                            // temp. The same paths are used by the web branches.
                            sr = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite_centrale.txt");
                            cmd = new MySQLCommand("select distinct denumire,cod_imagine from puncte_definite where firma='" + EscapeSql(this.firma) + "' order by denumire", conexiune);
                            dr = cmd.ExecuteReaderEx();
                            while (dr.Read())
                            {
                                sr.WriteLine(dr.GetString(0) + "\t" +  dr.GetString(1));
                                sr.Flush();
                            }
                            dr.Close();
                            cmd.Dispose();
                            sr.Close();
                            sr = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "grupuri_centrale.txt");
                            cmd = new MySQLCommand("select distinct denumire from grupuri where firma='" + EscapeSql(this.firma) + "' order by denumire", conexiune);
                            dr = cmd.ExecuteReaderEx();
                            while (dr.Read())
                            {
                                // The name is written twice so that the file has two tab fields,
                                // like the downloaded files; readers such as the programs loop
                                // below take field 1.
                                sr.WriteLine(dr.GetString(0) + "\t" +  dr.GetString(0));
                                sr.Flush();
                            }
                            dr.Close();
                            cmd.Dispose();
                            sr.Close();
                            sr = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "programe_centrale.txt");
                            cmd = new MySQLCommand("select distinct denumire from programe where firma='" + EscapeSql(this.firma) + "' order by denumire", conexiune);
                            dr = cmd.ExecuteReaderEx();
                            while (dr.Read())
                            {
                                sr.WriteLine(dr.GetString(0) + "\t" +  dr.GetString(0));
                                sr.Flush();
                            }
                            dr.Close();
                            cmd.Dispose();
                            sr.Close();
                            sr = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "geozone_centrale.txt");
                            cmd = new MySQLCommand("select distinct denumire,harta,tip from geozone where firma='" + EscapeSql(this.firma) + "' order by denumire", conexiune);
                            dr = cmd.ExecuteReaderEx();
                            while (dr.Read())
                            {
                                s = new string[3] { dr.GetString(0), dr.GetString(1), dr.GetString(2) };
                                sr.WriteLine(String.Join(((char)9).ToString(), s));
                                sr.Flush();
                            }
                            dr.Close();
                            cmd.Dispose();
                            sr.Close();
                        }
                        catch (Exception any)
                        {
                            MessageBox.Show("Eroare1:\r\n" + any.ToString());
                        }
                        // The database branch writes five files but neither template file, so the
                        // two template combo boxes depend only on copies already in temp.
                        conexiune.Close();
                        conexiune.Dispose();
                    }
                    catch (Exception any)
                    {
                        MessageBox.Show("Eroare2:\r\n" + any.ToString());
                    }
                }
            }
            
            else if (pb[1].Length > 0)
            {
                // With no database type but a SITE value, the same cache files and the two
                // template files are downloaded from PHP pages under that site. DownloadFile
                // overwrites each target file.
                WebClient client = new WebClient();
                // Each value is URL-escaped, so for example a password "a b&c" is sent as
                // "a%20b%26c" and cannot split the query.
                string query = "?user=" + EscapeQuery(r[0]) + "&pass=" + EscapeQuery(r[1]) + "&firma=" + EscapeQuery(this.firma);
                client.DownloadFile(pb[1] + "/central/getclienti.php" + query, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "clienti_centrali.txt");
                client.DownloadFile(pb[1] + "/central/getprop.php" + query, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "proprietati_centrale.txt");
                client.DownloadFile(pb[1] + "/central/getpunctedef.php" + query, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite_centrale.txt");
                client.DownloadFile(pb[1] + "/central/getgeozone.php" + query, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "geozone_centrale.txt");
                client.DownloadFile(pb[1] + "/central/getprograme.php" + query, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "programe_centrale.txt");
                client.DownloadFile(pb[1] + "/central/gettprograme.php" + query, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "template_programe_centrale.txt");
                client.DownloadFile(pb[1] + "/central/gettfp.php" + query, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "template_foiparcurs_centrale.txt");
            }
            else
            {
                // The fallback when pb.txt gives neither a database type nor a site: the same
                // seven downloads, against server_selnodex.
                WebClient client = new WebClient();
                string query = "?user=" + EscapeQuery(r[0]) + "&pass=" + EscapeQuery(r[1]) + "&firma=" + EscapeQuery(this.firma);
                client.DownloadFile(server_selnodex + "/central/getclienti.php" + query, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "clienti_centrali.txt");
                client.DownloadFile(server_selnodex + "/central/getprop.php" + query, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "proprietati_centrale.txt");
                client.DownloadFile(server_selnodex + "/central/getpunctedef.php" + query, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite_centrale.txt");
                client.DownloadFile(server_selnodex + "/central/getgeozone.php" + query, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "geozone_centrale.txt");
                client.DownloadFile(server_selnodex + "/central/getprograme.php" + query, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "programe_centrale.txt");
                client.DownloadFile(server_selnodex + "/central/gettprograme.php" + query, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "template_programe_centrale.txt");
                client.DownloadFile(server_selnodex + "/central/gettfp.php" + query, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "template_foiparcurs_centrale.txt");
            }
            
            // In each template line, the second tab field is the text shown in the combo box.
            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "template_programe_centrale.txt"))
            {
                StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "template_programe_centrale.txt");
                String str = null;
                while ((str = sr.ReadLine()) != null)
                {
                    s= str.Split((char)9);
                    temp_cbx_prog.Items.Add(s[1]);
                }
                sr.Close();
            }
            // One pass over the programs file fills both the definition combo and the group list
            // with the same names.
            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "programe_centrale.txt"))
            {

                StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "programe_centrale.txt");
                String str = null;
                while ((str = sr.ReadLine()) != null)
                {
                    s = str.Split((char)9);
                    def_cbx_progs.Items.Add(s[1]);
                    progs_group.Items.Add(s[1]);
                }
                sr.Close();
            }


            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "template_foiparcurs_centrale.txt"))
            {
                StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "template_foiparcurs_centrale.txt");
                String str = null;
                while ((str = sr.ReadLine()) != null)
                {
                    s = str.Split((char)9);
                    temp_cbx_tfp.Items.Add(s[1]);
                }
                sr.Close();
            }
            // This first sort manager is created with no sort order before any rows are added.
            poi_sortMgr1 = new ListViewSortManager(allpoints_p, new Type[] { typeof(SELNODEX.ListViewTextSort),typeof(SELNODEX.ListViewTextSort),typeof(SELNODEX.ListViewTextSort),typeof(SELNODEX.ListViewTextSort),typeof(SELNODEX.ListViewTextSort),typeof(SELNODEX.ListViewTextSort),typeof(SELNODEX.ListViewTextSort),typeof(SELNODEX.ListViewTextSort),typeof(SELNODEX.ListViewTextSort) }, 0, System.Windows.Forms.SortOrder.None);
            
            // Without the file (the central database could not be read) the list stays empty.
            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "clienti_centrali.txt"))
            {
                StreamReader sw = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "clienti_centrali.txt");
                String ss2 = null;
                while ((ss2 = sw.ReadLine()) != null)
                {
                    s = ss2.Split((char)9);
                    // The nine shown columns are name, map, address, lat, lon, then fields 5 to 8.
                    // The x and y fields (indexes 3 and 4) are skipped, which matches the nine
                    // sort types.
                    allpoints_p.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { s[0], s[1], s[2], s[9], s[10], s[5], s[6], s[7], s[8] }));
                }
                sw.Close();
            }
            // The manager is recreated after the rows are in, this time ascending on column 0, so
            // the list appears sorted by name.
            poi_sortMgr1 = new ListViewSortManager(allpoints_p, new Type[] { typeof(SELNODEX.ListViewTextSort), typeof(SELNODEX.ListViewTextSort), typeof(SELNODEX.ListViewTextSort), typeof(SELNODEX.ListViewTextSort), typeof(SELNODEX.ListViewTextSort), typeof(SELNODEX.ListViewTextSort), typeof(SELNODEX.ListViewTextSort), typeof(SELNODEX.ListViewTextSort), typeof(SELNODEX.ListViewTextSort) }, 0, System.Windows.Forms.SortOrder.Ascending);

            // The list is cleared first so that it holds exactly the parent's car groups, copied
            // as their string form.
            cars_group.Items.Clear();
            for (int i = 0; i < parinte.cars_group.Items.Count; i++)
            {
                cars_group.Items.Add(parinte.cars_group.Items[i].ToString());
            }

            // georeze is read right after this call on the geofencing_centrale folder, with the
            // tif extension.
            this.ProcessDirectory(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale", "tif", "");
            // Each ';'-separated entry is split on tab. For "A\tB;" the pieces are "A\tB", which
            // is shown as "A~B", and a trailing "", which has fewer than two fields and is
            // skipped.
            string[] gg = this.georeze.Split(';');
            for (int i = 0; i < gg.Length; i++)
            {
                string[] hh = gg[i].Split((char)9);
                if (hh.Length > 1)
                {
                    geofs_group.Items.Add(hh[0]+"~"+hh[1]);
                }
            }
		}

        /// <summary>
        /// Backslashes are doubled, then single quotes are doubled, so O'Ne\x becomes O''Ne\\x
        /// inside the quoted literal. A null stays null, and string concatenation then turns it
        /// into an empty literal.
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Null becomes an empty string, so the query still has every key. Any other value is
        /// percent-encoded with Uri.EscapeDataString.
        /// </summary>
        private static string EscapeQuery(string value)
        {
            return value == null ? "" : Uri.EscapeDataString(value);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
    }
}
