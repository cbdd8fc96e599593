/*
 * Localises the form by swapping control texts through tab-separated tables in the config folder,
 * gathers file matches from a directory tree, and talks to remote servers over HTTP. A language
 * change first finds a language index in one table, then for each row of the menu table runs a
 * recursive text replacement over the form's controls, menu items and list view columns. Server id
 * lookups all go through postPage, which turns any failure into an error page instead of an
 * exception, so callers test the reply text. The point-list handlers move checked rows between
 * allpoints_p and temp_point_p, and selp_Click fills temp_point_p from a template downloaded with
 * those ids.
 */
#pragma warning disable 1591

using System;
using System.Windows.Forms;

namespace SELNODEX
{

    public partial class Programe_centrale : Form
    {
        /// <summary>
        /// Replaces every Text exactly equal to oldt (case-sensitive) with newt in ctrl and its
        /// whole control tree, depth first. Each child is tested here and again as ctrl in the
        /// recursive call, where it already holds newt. Menu strips and list views are found by
        /// their lowercase full type name containing "menustrip" or "listview". Their items and
        /// column headers are not in Controls, so they get the same replacement separately.
        /// </summary>
        public void ProcessControls(Control ctrl,string oldt,string newt)
        {
            if (ctrl.Text == oldt) { ctrl.Text = newt; }
            foreach (Control c in ctrl.Controls)
            {
                if (c.Text == oldt) { c.Text = newt; }
                if (c.GetType().ToString().ToLower().IndexOf("menustrip") >= 0) { SetToolStripItems(((MenuStrip)c).Items, oldt,newt); }
                if (c.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    foreach (ColumnHeader l in ((ListView)c).Columns) { if (l.Text == oldt) { l.Text = newt; } }
                }   
                ProcessControls(c, oldt, newt);  
            }
        }

        /// <summary>
        /// Walks a menu item collection recursively. Only ToolStripMenuItem entries are renamed and
        /// descended into; separators and other item kinds are skipped, along with anything below
        /// them. An exception is shown in an error box captioned with the method name and is not
        /// rethrown. It ends the walk of that one collection, while the outer call continues with
        /// its remaining items.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            try
            {
                foreach (object o in dropDownItems)
                {
                    var tsmi = o as ToolStripMenuItem;
                    if (tsmi != null)
                    {
                        if (tsmi.Text == oldt) { tsmi.Text = newt; }
                        if (tsmi.HasDropDownItems) SetToolStripItems(tsmi.DropDownItems, oldt, newt);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Translates one term through config/webmen.txt, a tab-separated table keyed by column 0.
        /// The first row whose key equals textul, ignoring case, supplies its column indlim. With
        /// no file, no match, or indlim of 0 or less, textul comes back unchanged. The matched row
        /// must have at least indlim + 1 columns, since the index is not checked. For example, with
        /// the row "home\tX\tY", setpagelang("Home", 2) returns "Y".
        /// </summary>
        internal string setpagelang(string textul, int indlim)
        {
            string set_terms = textul;         

            if (indlim > 0)
            {
                // The path starts from the process working directory at call time, not from the
                // executable's folder.
                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "webmen.txt"))
                {
                    System.IO.StreamReader bfbm4 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "webmen.txt");
                    string vbgdbgft = null;
                    string[] svc = null;
                    while ((vbgdbgft = bfbm4.ReadLine()) != null)
                    {
                        svc = vbgdbgft.Split('\t');
                        if (textul.ToLower() == svc[0].ToLower())
                        {
                            set_terms = svc[indlim];
                            break;
                        }
                    }
                    bfbm4.Close();
                }
            }
            
            return set_terms;
        }

        /// <summary>
        /// Applies a language to the whole form by text replacement through config/meniu.txt, where
        /// the language with index n in config/limbaje.txt owns column n + 3. With tip 0 it reads
        /// the saved language from config/setari_curente.txt and translates from column 3. Any
        /// other tip switches from oldL to newL by replacing column oldL+3 texts with column newL+3
        /// texts. A missing file makes the step that needs it do nothing.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {
            if (tip == 0)
            {
                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    System.IO.StreamReader wef3 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt");
                    string vff = null;
                    while ((vff = wef3.ReadLine()) != null)
                    {
                        // "Limbaj:" is 7 characters, so Length > 8 demands at least two characters
                        // after it. Substring(7) drops the prefix and the trims remove surrounding
                        // whitespace, e.g. "Limbaj: xyz" gives "xyz".
                        if (vff.IndexOf("Limbaj:") == 0 && vff.Length > 8)
                        {
                            // limbaj is a class field, so this value remains after the call; if
                            // several lines match, each overwrites it and runs its own lookup and
                            // translation pass.
                            limbaj = vff.Substring(7).Trim().Trim('\t');
                            // For "romana" no table is read, and the texts already on the controls
                            // are used as they are.
                            if (limbaj != "romana")
                            {
                                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    System.IO.StreamReader bfbm = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                                    string gff = null;
                                    string[] v12 = null;
                                    while ((gff = bfbm.ReadLine()) != null)
                                    {
                                        v12 = gff.Split('\t');
                                        // limbaje.txt rows are "index\tname", and the first column
                                        // must parse as an integer or int.Parse throws here,
                                        // uncaught. index_limbaj is a field and keeps its earlier
                                        // value when no row matches.
                                        if (v12.Length > 1 && v12[1] == limbaj) { index_limbaj = int.Parse(v12[0]); break; }
                                    }
                                    bfbm.Close();
                                }

                                // Index 0 is excluded because column 3 is the source text being
                                // matched, and index 0 would map column 3 onto itself.
                                if (index_limbaj > 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                                {
                                    System.IO.StreamReader bfbm = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                                    string gff = null;
                                    string[] v12 = null;
                                    while ((gff = bfbm.ReadLine()) != null)
                                    {
                                        v12 = gff.Split('\t');
                                        // Rows too short for the chosen column are skipped. Each
                                        // remaining row triggers a full walk of the form, e.g.
                                        // index_limbaj 2 turns every text equal to column 3 into
                                        // the column 5 text.
                                        if (v12.Length > index_limbaj + 3)
                                        ProcessControls(this, v12[3], v12[index_limbaj + 3]);
                                    }
                                    bfbm.Close();
                                }
                            }
                        }
                    }
                    wef3.Close();
                }
            }
            else
            {
                // Equal names mean no change, so no file is read.
                if (oldL != newL)
                {
                    if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                        System.IO.StreamReader bfbm = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                        string gff = null;
                        string[] v12 = null;
                        // -1 marks "not found". Unlike the tip 0 branch, index 0 is accepted here,
                        // so column 3 can be either side of the switch.
                        int oldlang_index = -1;
                        int newlang_index = -1;
                        while ((gff = bfbm.ReadLine()) != null)
                        {
                            v12 = gff.Split('\t');
                            // Because of the else-if, a row matching oldL is not also tested
                            // against newL; the names differ here, so no row matches both. A later
                            // row with the same name overwrites the earlier index.
                            if (v12.Length > 1 && v12[1] == oldL) { oldlang_index = int.Parse(v12[0]); }
                            else if (v12.Length > 1 && v12[1] == newL) { newlang_index = int.Parse(v12[0]); }
                        }
                        bfbm.Close();
                        if (oldlang_index >= 0 && newlang_index >= 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                        {
                            System.IO.StreamReader bfbm4 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                            string vbgdbgft = null;
                            // Both branches of this condition parse the id, and a non-numeric id
                            // from either server counts as no id. The file is read only when a server returned a
                            // positive id; if the download was skipped but an older template file
                            // is present, that file is what gets loaded.
                            string[] svc = null;
                            // Each row turns every control text equal to the old language's column
                            // into the new one's. For example, old index 1 and new index 2 replace
                            // column 4 texts with column 5 texts. Rows shorter than the larger
                            // column are skipped.
                            while ((vbgdbgft = bfbm4.ReadLine()) != null)
                            {
                                svc = vbgdbgft.Split('\t');
                                if (svc.Length > Math.Max(oldlang_index, newlang_index) + 3)
                                ProcessControls(this, svc[oldlang_index + 3], svc[newlang_index + 3]);
                            }
                            bfbm4.Close();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Scans targetDirectory and then every subdirectory recursively, handling a directory's
        /// own files before its children. Results are appended, ";"-separated, to the fields
        /// georeze and georezeh, which are not reset here, so a fresh scan needs them cleared
        /// first. For tip "mas" and "FP", each hit adds one entry to each field, keeping the two
        /// lists in step. Tip "tif" adds only to georeze, and any other tip lists files of that
        /// extension but adds nothing.
        /// </summary>
        public void ProcessDirectory(string targetDirectory, string tip, string masina)
        {
            string output = "";
            string output_h = "";
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(targetDirectory);
            // "FP" has no extension of its own; it searches the same *.mas files for a different
            // marker.
            System.IO.FileInfo[] files = dir.GetFiles("*." + (tip=="FP"?"mas":tip));
            for (int y = 0; y < files.Length; y++)
            {
                System.IO.FileInfo finfo = files[y];
                switch (tip)
                {
                    case "mas":
                        bool sw_ = false;
                        System.IO.StreamReader v23 = System.IO.File.OpenText(Convert.ToString(finfo.Directory) + System.IO.Path.DirectorySeparatorChar + finfo.Name);
                        string gf = null;
                        // Machine names compare with hyphens removed and case ignored, so masina
                        // "AB-12" matches a first column of "ab12". Only the first matching line
                        // of a file counts, and it records the .tif path named after the .mas
                        // file.
                        while ((gf = v23.ReadLine()) != null) { if (gf.Split('\t')[0].Replace("-", "").ToLower() == masina.Replace("-", "").ToLower()) { output += (output.Length > 0 ? ";" : "") + Convert.ToString(finfo.Directory) + System.IO.Path.DirectorySeparatorChar + finfo.Name.Replace(".mas", ".tif"); sw_ = true; break; } }
                        v23.Close();
                        if (sw_)
                        {
                            // The companion .txt file must exist and have a first line: a missing
                            // file throws, and an empty file leaves gf null so Substring throws.
                            // The text after its last ";" is kept, or the whole line when it has
                            // no ";" because LastIndexOf gives -1.
                            v23 = System.IO.File.OpenText(Convert.ToString(finfo.Directory) + System.IO.Path.DirectorySeparatorChar + finfo.Name.Replace(".mas", ".txt"));
                            gf = v23.ReadLine(); gf = gf.Substring(gf.LastIndexOf(";") + 1);
                            output_h += (output_h.Length > 0 ? ";" : "") + gf;
                            v23.Close();
                        }
                        break;
                    // This section reuses v23 and gf declared in the "mas" section, since switch
                    // sections share one scope; both are assigned before use here.
                    case "FP":
                        System.IO.StreamReader fp23 = System.IO.File.OpenText(Convert.ToString(finfo.Directory) + System.IO.Path.DirectorySeparatorChar + finfo.Name);
                        string fp = null;bool sw_fp = false;
                        // A file qualifies when any line's second tab field is exactly "FP". The
                        // .mas path itself is recorded, not a .tif path.
                        while ((fp = fp23.ReadLine()) != null) { if (fp.Split('\t').Length > 1 && fp.Split('\t')[1] == "FP") { output += (output.Length>0?";":"")+Convert.ToString(finfo.Directory) + System.IO.Path.DirectorySeparatorChar + finfo.Name; sw_fp = true; break; } }
                        fp23.Close();
                        if (sw_fp)
                        {
                            string fpv = "";
                            v23 = System.IO.File.OpenText(Convert.ToString(finfo.Directory) + System.IO.Path.DirectorySeparatorChar + finfo.Name);
                            // The second pass joins every line that has no tab with ",". "~" is
                            // stored when there are none, so georezeh still gets one entry for
                            // each file added to georeze.
                            while ((gf = v23.ReadLine()) != null) { if (gf.Split('\t').Length == 1) { fpv += (fpv.Length > 0 ? "," : "") + gf.Split('\t')[0]; } }
                            v23.Close();
                            output_h += (output_h.Length > 0 ? ";" : "") + (fpv.Length > 0 ? fpv : "~");
                        }
                        break;
                    case "tif":
                        // Entries are "parentFolderName\tfileNameWithoutExtension", e.g.
                        // ".../zone/a1.tif" gives "zone\ta1".
                        output += (output.Length>0?";":"") + Convert.ToString(finfo.Directory).Substring(Convert.ToString(finfo.Directory).LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1) + "\t" + finfo.Name.Replace(".tif", "");
                        break;
                    default:break;
                }
            }
            // Only non-empty results are appended, so a directory with no hits adds no empty entry
            // between separators.
            if (output.Length > 0) georeze += (georeze.Length > 0?";":"") + output;
            if (output_h.Length > 0) georezeh += (georezeh.Length>0?";":"")+output_h;

            string[] sfd = System.IO.Directory.GetDirectories(targetDirectory);
            foreach (string s in sfd) ProcessDirectory(s, tip, masina);
        }

        /// <summary>
        /// Sends the file at logpath/file with an HTTP POST through WebClient, after adding the
        /// Content-Type header, and returns the response body decoded as UTF-8. Errors from the
        /// request are not caught here and reach the caller.
        /// </summary>
        private string UploadFilesToRemoteUrl(string url, string file, string logpath)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers.Add("Content-Type", "binary/octet-stream");
            byte[] result = wc.UploadFile(url, "POST", logpath + System.IO.Path.DirectorySeparatorChar + file);
            string s = System.Text.Encoding.UTF8.GetString(result, 0, result.Length);
            return s;
        }

        /// <summary>
        /// Sends payload as a form body and returns the response text. With a null payload the
        /// request goes out with zero content length and the request's default method. Failures
        /// never throw: the result is then an HTML string holding the exception text and "Eroare de
        /// transmisie", which the id lookups check for.
        /// </summary>
        public string postPage(String url, String payload)
        {
            System.Net.WebResponse response = null;
            String source = "";
            try
            {
                // Create a new WebRequest object from the url

                System.Net.WebRequest request = System.Net.WebRequest.Create(url);
                request.ContentType = "application/x-www-form-urlencoded";

                // *  URLEncode each value *

                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                char[] splitChars = new char[] { '?', '=', '&' };

                byte[] data = null;
                if (payload != null)
                {
                    request.Method = "POST";
                    int i = 0;

                    // The payload is cut at each '?', '=' and '&'. The pieces between them are
                    // URL-encoded and the separators are kept as they are, so "nume=a b&firma=c"
                    // becomes "nume=a+b&firma=c". These three characters inside a name or value
                    // therefore always act as separators and are never encoded.
                    while (i < payload.Length)
                    {
                        int indexOfSplitChar = payload.IndexOfAny(splitChars, i);
                        if (indexOfSplitChar == -1)
                        {
                            builder.Append(System.Web.HttpUtility.UrlEncode(payload.Substring(i,
                                payload.Length - i)));
                            break;
                        }
                        builder.Append(System.Web.HttpUtility.UrlEncode(payload.Substring(i, indexOfSplitChar - i)));
                        builder.Append(payload.Substring(indexOfSplitChar, 1));
                        i = indexOfSplitChar + 1;
                    }

                    // The content length is the UTF-8 byte count of the encoded text, and it is
                    // set before the request stream is opened.
                    data = System.Text.Encoding.UTF8.GetBytes(builder.ToString());
                    request.ContentLength = data.Length;
                    System.IO.Stream output = request.GetRequestStream();
                    output.Write(data, 0, data.Length);
                    output.Close();
                }
                else { request.ContentLength = 0; }

                response = request.GetResponse();

                System.IO.Stream s = response.GetResponseStream();
                // The reply is decoded as ASCII, so any byte above 127 becomes '?'.
                System.Text.Encoding encode = System.Text.Encoding.GetEncoding("ascii");
                System.IO.StreamReader readStream =
                    new System.IO.StreamReader(s, encode);
                char[] read = new char[256];

                // The reply is read in 256-character chunks until Read returns 0, and the chunks
                // are concatenated in order.
                int count = readStream.Read(read, 0, 256);

                while (count > 0)
                {
                    String str = new String(read, 0, count);
                    source += str;
                    count = readStream.Read(read, 0, 256);
                }

            }
            catch (Exception exception)
            {
                source = "<html><body>\r\n" + exception.ToString() + "\r\nEroare de transmisie</body></html>";
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
            // NUL characters are removed from both ends of the reply or error text.
            return source.Trim('\0');
        }

        /// <summary>
        /// Both servers are queried in turn, pb[1] first, and the second query runs even when the
        /// first found an id. Any exception, such as pb being null or too short, replaces all four
        /// entries with empty ids and "0" flags, including a "-1" already set.
        /// </summary>
        internal string[] getidprog(string denprog)
        {
            string[] idprog = new string[4];
            try
            {
                string str;
                if (pb[1].Length > 0)
                {
                    // The returned array is a pair of (id, flag) for each server: [0]/[1] for
                    // pb[1] and [2]/[3] for server_selnodex. A flag of "1" means an id was found,
                    // "0" means none was found or the request failed, and "-1" means pb[1] is not
                    // set. For example, a reply of "ok(42)" gives the id "42".
                    str = postPage(pb[1]  + "/central/getidprog.php", "nume=" + denprog + "&firma=" + firma);
                    // The id is the text between the first "(" and the first ")". A reply with ")"
                    // before "(" counts as no id. postPage never throws and turns errors into an
                    // HTML text ending in "Eroare de transmisie", so an error page counts as a miss.
                    if (str.IndexOf("Eroare de transmisie") < 0 && str.IndexOf("(") >= 0 && str.IndexOf(")") > str.IndexOf("("))
                    {
                        idprog[0] = str.Substring(str.IndexOf("(") + 1, str.IndexOf(")") - str.IndexOf("(") - 1);
                        idprog[1] = "1";
                    }
                    else { idprog[0] = ""; idprog[1] = "0"; }
                }
                else { idprog[0] = ""; idprog[1] = "-1"; }

                str = postPage(server_selnodex + "/central/getidprog.php", "nume=" + denprog + "&firma=" + firma);
                if (str.IndexOf("Eroare de transmisie") < 0 && str.IndexOf("(") >= 0 && str.IndexOf(")") > str.IndexOf("("))
                {
                    idprog[2] = str.Substring(str.IndexOf("(") + 1, str.IndexOf(")") - str.IndexOf("(") - 1);
                    idprog[3] = "1";
                }
                else { idprog[2] = ""; idprog[3] = "0"; }

            }
            catch { idprog[0] = ""; idprog[1] = "0"; idprog[2] = ""; idprog[3] = "0"; }
            return idprog;
        }

        /// <summary>
        /// Follows the same request, reply and (id, flag) rules as getidprog, but against
        /// getidtprog.php. selp_Click uses its ids to choose which template file to download.
        /// </summary>
        internal string[] getidtprog(string denprog)
        {
            string[] idprog = new string[4];
            try
            {
                string str;
                if (pb[1].Length > 0)
                {
                    // denprog goes into the payload as it stands, so postPage splits a name
                    // containing '&', '=' or '?' at those characters.
                    str = postPage(pb[1] + "/central/getidtprog.php", "nume=" + denprog + "&firma=" + firma);
                    if (str.IndexOf("Eroare de transmisie") < 0 && str.IndexOf("(") >= 0 && str.IndexOf(")") > str.IndexOf("("))
                    {
                        idprog[0] = str.Substring(str.IndexOf("(") + 1, str.IndexOf(")") - str.IndexOf("(") - 1);
                        idprog[1] = "1";
                    }
                    else { idprog[0] = ""; idprog[1] = "0"; }
                }
                else { idprog[0] = ""; idprog[1] = "-1"; }

                str = postPage(server_selnodex + "/central/getidtprog.php", "nume=" + denprog + "&firma=" + firma);
                if (str.IndexOf("Eroare de transmisie") < 0 && str.IndexOf("(") >= 0 && str.IndexOf(")") > str.IndexOf("("))
                {
                    idprog[2] = str.Substring(str.IndexOf("(") + 1, str.IndexOf(")") - str.IndexOf("(") - 1);
                    idprog[3] = "1";
                }
                else { idprog[2] = ""; idprog[3] = "0"; }
            }
            catch { idprog[0] = ""; idprog[1] = "0"; idprog[2] = ""; idprog[3] = "0"; }
            return idprog;
        }

        /// <summary>
        /// Has the same shape and (id, flag) layout as getidprog, against getidtfp.php, with dentfp
        /// as the name sent.
        /// </summary>
        internal string[] getidtfp(string dentfp)
        {
            string[] idprog = new string[4];
            try
            {
                string str;
                if (pb[1].Length > 0)
                {
                    str = postPage(pb[1] + "/central/getidtfp.php", "nume=" + dentfp + "&firma=" + firma);
                    if (str.IndexOf("Eroare de transmisie") < 0 && str.IndexOf("(") >= 0 && str.IndexOf(")") > str.IndexOf("("))
                    {
                        idprog[0] = str.Substring(str.IndexOf("(") + 1, str.IndexOf(")") - str.IndexOf("(") - 1);
                        idprog[1] = "1";
                    }
                    else { idprog[0] = ""; idprog[1] = "0"; }
                }
                else { idprog[0] = ""; idprog[1] = "-1"; }

                str = postPage(server_selnodex + "/central/getidtfp.php", "nume=" + dentfp + "&firma=" + firma);
                if (str.IndexOf("Eroare de transmisie") < 0 && str.IndexOf("(") >= 0 && str.IndexOf(")") > str.IndexOf("("))
                {
                    idprog[2] = str.Substring(str.IndexOf("(") + 1, str.IndexOf(")") - str.IndexOf("(") - 1);
                    idprog[3] = "1";
                }
                else { idprog[2] = ""; idprog[3] = "0"; }
            }
            catch { idprog[0] = ""; idprog[1] = "0"; idprog[2] = ""; idprog[3] = "0"; }
            return idprog;
        }

        /// <summary>
        /// Checks every row of allpoints_p.
        /// </summary>
        private void xpButton26_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < allpoints_p.Items.Count; i++) { allpoints_p.Items[i].Checked = true; }
        }

        /// <summary>
        /// Unchecks every row of allpoints_p.
        /// </summary>
        private void xpButton51_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < allpoints_p.Items.Count; i++) { allpoints_p.Items[i].Checked = false; }
        }

        /// <summary>
        /// Copies each checked row of allpoints_p into temp_point_p, unless a row with the same
        /// first two columns is already there. Rows added earlier in this loop count too, so two
        /// checked rows sharing those columns add only one copy. Source rows need at least nine
        /// columns; all nine are copied and the copies start unchecked.
        /// </summary>
        private void xpButton27_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < allpoints_p.Items.Count; i++)
            {
                if (allpoints_p.Items[i].Checked)
                {
                    bool sw = true;
                    for (int j = 0; j < temp_point_p.Items.Count; j++)
                    {
                        if (allpoints_p.Items[i].SubItems[0].Text == temp_point_p.Items[j].SubItems[0].Text && allpoints_p.Items[i].SubItems[1].Text == temp_point_p.Items[j].SubItems[1].Text)
                        {
                            sw = false; break;
                        }
                    }
                    if (sw) temp_point_p.Items.Add(new ListViewItem(new string[] { allpoints_p.Items[i].SubItems[0].Text, allpoints_p.Items[i].SubItems[1].Text, allpoints_p.Items[i].SubItems[2].Text, allpoints_p.Items[i].SubItems[3].Text, allpoints_p.Items[i].SubItems[4].Text, allpoints_p.Items[i].SubItems[5].Text, allpoints_p.Items[i].SubItems[6].Text, allpoints_p.Items[i].SubItems[7].Text, allpoints_p.Items[i].SubItems[8].Text }));
                }
            }
        }

        private void xpButton47_Click(object sender, EventArgs e)
        {
            // Removes the checked rows of temp_point_p, walking from the end so that a removal
            // never shifts a row still to be visited.
            for (int i = temp_point_p.Items.Count - 1; i >= 0; i--)
            {
                if (temp_point_p.Items[i].Checked) temp_point_p.Items.RemoveAt(i);
            }
        }

        /// <summary>
        /// Toggles between loading a template and choosing again, emptying temp_point_p first
        /// either way. On "Sel" the combo is locked and the button shows "Alt"; the template loads
        /// only if the combo text exactly equals one of its items. On "Alt" the combo is unlocked
        /// and cleared, and selp is disabled with its text set back to "Sel".
        /// </summary>
        private void selp_Click(object sender, EventArgs e)
        {
            temp_point_p.Items.Clear();
            if (selp.Text == "Sel")
            {
                temp_cbx_prog.Enabled = false;
                selp.Text = "Alt";
                bool sw_ = false;
                for (int j = 0; j < temp_cbx_prog.Items.Count; j++)
                {
                    if (temp_cbx_prog.Text == temp_cbx_prog.Items[j].ToString())
                    {
                        sw_ = true; break;
                    }
                }
                if (sw_)
                {
                    System.Net.WebClient println = new System.Net.WebClient();
                    string[] idp = getidtprog(temp_cbx_prog.Text);
                    // The pb[1] id is preferred, and server_selnodex is used only when pb[1] gave
                    // none. The download overwrites sabloane/central_programs/<name>.txt, and a
                    // failed download throws out of this handler.
                    if (idp[1] == "1") println.DownloadFile(pb[1] + "/central/upload/tprograme/" + idp[0] + ".txt", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "sabloane" + System.IO.Path.DirectorySeparatorChar + "central_programs" + System.IO.Path.DirectorySeparatorChar + temp_cbx_prog.Text + ".txt");
                    else if (idp[3] == "1") println.DownloadFile(server_selnodex + "/central/upload/tprograme/" + idp[2] + ".txt", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "sabloane" + System.IO.Path.DirectorySeparatorChar + "central_programs" + System.IO.Path.DirectorySeparatorChar + temp_cbx_prog.Text + ".txt");

                    int idn;
                    // An id that is "0", negative or not numeric counts as none.
                    if ((idp[0].Length > 0 && int.TryParse(idp[0], out idn) && idn > 0) || (idp[2].Length > 0 && int.TryParse(idp[2], out idn) && idn > 0))
                    {

                        System.IO.StreamReader v12 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "sabloane" + System.IO.Path.DirectorySeparatorChar + "central_programs" + System.IO.Path.DirectorySeparatorChar + temp_cbx_prog.Text + ".txt");
                        string gff = null;
                        string[] v12v = null;
                        while ((gff = v12.ReadLine()) != null)
                        {
                            v12v = gff.Split('\t');
                            // Each template line needs at least nine tab fields, or the indexing
                            // throws here. Rows are added in file order.
                            temp_point_p.Items.Add(new ListViewItem(new string[] { v12v[0], v12v[1], v12v[2], v12v[3], v12v[4], v12v[5], v12v[6], v12v[7], v12v[8] }));
                        }
                        v12.Close();
                    }
                }
            }
            else
            {
                temp_cbx_prog.Enabled = true;
                temp_cbx_prog.Text = "";
                selp.Enabled = false;
                selp.Text = "Sel";
            }
        }

    }
}
#pragma warning restore 1591
