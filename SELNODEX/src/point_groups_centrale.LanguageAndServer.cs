/*
 * Relabels the form's controls from tab-separated language tables in the config folder, scans
 * folder trees for map files, and exchanges point groups with two HTTP servers. setlanguage finds
 * column indices in limbaje.txt and feeds each row of meniu.txt to ProcessControls, which walks
 * the control tree, menu items and list view headers and replaces exact text matches.
 * ProcessDirectory returns nothing: it appends what it finds to the georeze and georezeh fields.
 * getidgrup, getidtgrup and the save handler send form posts through postPage and files through
 * UploadFilesToRemoteUrl. They ask for a group id from the server in pb[1] and from
 * server_selnodex, then update or create the group on each.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Net;
using System.Web;
using System.IO;
using System.Text;
using System.Linq;
using System.Drawing.Imaging;
using Joaqs.UI;


namespace SELNODEX
{
    public partial class point_groups_centrale : System.Windows.Forms.Form
    {
        /// <summary>
        /// Replaces oldt with newt wherever a Text equals it exactly and case-sensitively,
        /// recursing depth-first through every child. Menu strips and list views need extra
        /// handling because their items and column headers are not part of Controls. Each call
        /// handles one text pair, so setlanguage calls it once per table row.
        /// </summary>
        public void ProcessControls(Control ctrl, string oldt, string newt)
        {
            // The root is checked here, so a top-level call with the form also changes its
            // caption. Each child is checked again when recursion makes it the root, and by then
            // its text already equals newt.
            if (ctrl.Text == oldt) ctrl.Text = newt;

            foreach (Control control in ctrl.Controls)
            {
                if (control.Text == oldt) control.Text = newt;
                // Menu strips are recognised by their lowercase full type name containing
                // "menustrip". Their item tree is relabelled through SetToolStripItems.
                if (control.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                {
                    SetToolStripItems(((MenuStrip)control).Items, oldt, newt);
                }
                // Column header texts live in ListView.Columns, not in Controls, so they are
                // compared and replaced here.
                if (control.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    foreach (ColumnHeader ch in ((ListView)control).Columns)
                        if (ch.Text == oldt) ch.Text = newt;
                }

                // Recursion reaches nested containers such as panels and tab pages at any depth.
                ProcessControls(control, oldt, newt);
            }
        }
        /// <summary>
        /// Walks a menu item collection recursively and relabels entries whose Text equals oldt.
        /// Any exception is reported in a message box instead of propagating to ProcessControls,
        /// which then goes on with the remaining controls.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            try
            {
                foreach (var item in dropDownItems)
                {
                    var menuitem = item as ToolStripMenuItem;
                    // The as-cast yields null for separators and other non-menu item kinds, so
                    // they and anything beneath them are skipped.
                    if (menuitem != null)
                    {
                        if (menuitem.Text == oldt) menuitem.Text = newt;
                        // Submenus are reached through DropDownItems and may nest to any depth.
                        if (menuitem.HasDropDownItems) SetToolStripItems(menuitem.DropDownItems, oldt, newt);
                    }
                }
            }
            catch (Exception err)
            { MessageBox.Show(err.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
        /// <summary>
        /// Looks textul up in config/webmen.txt and returns column indlim of the first row whose
        /// first tab-separated column matches it, ignoring case. For example, the row "Home\tA\tB"
        /// with textul "home" and indlim 2 gives "B". If indlim is zero or negative, the file is
        /// missing or no row matches, textul comes back unchanged. A matched row must have at least
        /// indlim + 1 columns.
        /// </summary>
        internal string setpagelang(string textul, int indlim)
        {
            string textallb = textul;
            if (indlim > 0)
            {
                // The path is built from the current working directory, so the lookup depends on
                // where the process was started.
                if (File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "webmen.txt"))
                {
                    StreamReader SRmenu = File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "webmen.txt");
                    string mpath = null;
                    string[] aLineii = null;
                    while ((mpath = SRmenu.ReadLine()) != null)
                    {
                        aLineii = mpath.Split('\t');
                        // The loop breaks at the first match, so later rows with the same key are
                        // ignored.
                        if (textul.ToLower() == aLineii[0].ToLower())
                        {
                            textallb = aLineii[indlim];
                            break;
                        }
                    }
                    SRmenu.Close();
                }
            }
            return textallb;
        }
        /// <summary>
        /// Relabels the form from config/meniu.txt. Column 3 of each row holds text a control may
        /// show, and column n + 3 holds the text for the language whose index in limbaje.txt is n.
        /// With tip 0 it applies the language named in setari_curente.txt. Otherwise it switches
        /// from oldL to newL by mapping the oldL column back to the newL column.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {
            if (tip == 0)
            {
                if (File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    StreamReader SRmenu = File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt");
                    string mpath = null;
                    while ((mpath = SRmenu.ReadLine()) != null)
                    {
                        // Substring(7) drops the seven-character "Limbaj:" prefix, and requiring
                        // more than eight characters leaves at least two before spaces and tabs
                        // are trimmed. Every such line is processed in turn, so a later one sets
                        // limbaj again and relabels again.
                        if (mpath.IndexOf("Limbaj:") == 0 && mpath.Length > 8)
                        {
                            limbaj = mpath.Substring(7).Trim().Trim('\t');

                            // The value "romana" skips all relabelling and leaves the texts the
                            // controls already show.
                            if (limbaj != "romana")
                            {
                                if (File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    StreamReader SRlang = File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                                    string mlang = null;
                                    string[] aLines = null;
                                    while ((mlang = SRlang.ReadLine()) != null)
                                    {
                                        aLines = mlang.Split('\t');
                                        // limbaje.txt rows are index, tab, name. The first row
                                        // whose second column equals limbaj exactly sets
                                        // index_limbaj, and its first column must be an integer
                                        // for Convert.ToInt32.
                                        if (aLines.Length > 1 && aLines[1] == limbaj)
                                        {
                                            index_limbaj = System.Convert.ToInt32(aLines[0]);
                                            break;
                                        }
                                    }
                                    SRlang.Close();
                                }
                                // index_limbaj is a field that is not reset here, so if no row
                                // matches it keeps its earlier value. Only a positive index
                                // triggers relabelling.
                                if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                                {
                                    StreamReader SRmeniu = File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                                    string mline = null;
                                    string[] aLineii = null;
                                    while ((mline = SRmeniu.ReadLine()) != null)
                                    {
                                        aLineii = mline.Split('\t');
                                        // With index_limbaj 2, each row with at least six columns
                                        // replaces the text in column 3 with the text in column 5
                                        // across the whole form. Shorter rows are skipped.
                                        if (aLineii.Length > index_limbaj + 3)
                                        ProcessControls(this, aLineii[3], aLineii[index_limbaj + 3]);
                                    }
                                    SRmeniu.Close();
                                }
                            }
                        }
                    }
                    SRmenu.Close();
                }
            }
            else
            {
                // Equal names skip all file reading. They would in any case leave newlang at -1,
                // because the first branch claims the matching row.
                if (oldL != newL)
                {
                    if (File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                        StreamReader SRlang = File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                        string mlang = null;
                        string[] aLines = null;
                        int oldlang = -1;
                        int newlang = -1;
                        // The whole file is read so that both indices can be found in any order. A
                        // later row with the same name overwrites an earlier index.
                        while ((mlang = SRlang.ReadLine()) != null)
                        {
                            aLines = mlang.Split('\t');
                            if (aLines.Length > 1 && aLines[1] == oldL)
                            {
                                oldlang = System.Convert.ToInt32(aLines[0]);
                            }
                            else if (aLines.Length > 1 && aLines[1] == newL)
                            {
                                newlang = System.Convert.ToInt32(aLines[0]);
                            }

                        }
                        SRlang.Close();
                        // Both names must be found. An index of 0 is accepted and addresses column
                        // 3, the same column the tip 0 path treats as the source text.
                        if (oldlang >= 0 && newlang >= 0 && File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                        {
                            StreamReader SRmenu = File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                            string mpath = null;
                            string[] aLineii = null;
                            while ((mpath = SRmenu.ReadLine()) != null)
                            {
                                aLineii = mpath.Split('\t');
                                // Example: oldlang 1 and newlang 3 need more than six columns and
                                // replace the text in column 4 with the text in column 6.
                                if (aLineii.Length > Math.Max(oldlang, newlang) + 3)
                                ProcessControls(this, aLineii[oldlang + 3], aLineii[newlang + 3]);
                            }
                            SRmenu.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Scans targetDirectory and then every subdirectory, collecting ';'-separated entries into
        /// georeze and georezeh. tip picks both the extension and the rule: "FP" reads .mas files,
        /// and any other value is used directly as the extension. Only "mas", "FP" and "tif" record
        /// anything. The fields are appended to and never cleared here, so a caller that wants a
        /// fresh list must empty them first.
        /// </summary>
        public void ProcessDirectory(string targetDirectory, string tip, string masina)
        {
            string filtif = "";
            string filtipidig = "";
            DirectoryInfo d = new DirectoryInfo(targetDirectory);
            // For "FP" the pattern becomes *.mas, so "mas" and "FP" read the same files under
            // different rules.
            FileInfo[] files = d.GetFiles("*." + (tip == "FP" ? "mas" : tip));

            // Process each file
            for (int i = 0; i < files.Length; i++)
            {
                FileInfo fi = files[i];
                bool gasitcartiera;
                switch (tip)
                {
                    case "mas":
                        gasitcartiera = false;
                        StreamReader SRcim = File.OpenText(System.Convert.ToString(fi.Directory) + System.IO.Path.DirectorySeparatorChar + fi.Name);
                        string mas = null;
                        while ((mas = SRcim.ReadLine()) != null)
                        {
                            // A .mas file matches when the first tab field of any line equals
                            // masina after hyphens are removed and case is lowered, so "AB-12"
                            // matches "ab12". The .tif path with the same base name is recorded,
                            // and scanning stops at the first hit.
                            if (mas.Split('\t')[0].Replace("-", "").ToLower() == masina.Replace("-", "").ToLower())
                            {
                                filtif += (filtif.Length > 0 ? ";" : "") + System.Convert.ToString(fi.Directory) + System.IO.Path.DirectorySeparatorChar +
                                    fi.Name.Replace(".mas", ".tif");
                                gasitcartiera = true;
                                break;
                            }
                        }
                        SRcim.Close();
                        if (gasitcartiera)
                        {
                            // For a matched file, the sibling .txt must exist and have a first
                            // line. The text after its last ';' is recorded, so "x;y;42" gives
                            // "42". A line without ';' is taken whole, because LastIndexOf returns
                            // -1.
                            SRcim = File.OpenText(System.Convert.ToString(fi.Directory) + System.IO.Path.DirectorySeparatorChar + fi.Name.Replace(".mas", ".txt"));
                            mas = SRcim.ReadLine();
                            mas = mas.Substring(mas.LastIndexOf(";") + 1);
                            // One entry is added here for each entry added to filtif, so the two
                            // lists stay index-aligned for mas scans.
                            filtipidig += (filtipidig.Length > 0 ? ";" : "") + mas;
                            SRcim.Close();
                        }
                        break;
                    case "FP":
                        StreamReader SRplus = File.OpenText(System.Convert.ToString(fi.Directory) + System.IO.Path.DirectorySeparatorChar + fi.Name);
                        string mfp = null;
                        gasitcartiera = false;
                        while ((mfp = SRplus.ReadLine()) != null)
                        {
                            // An FP file has a line whose second tab field is exactly "FP". The
                            // .mas path itself, not a .tif path, is recorded.
                            if (mfp.Split('\t').Length > 1 && mfp.Split('\t')[1] == "FP")
                            {
                                filtif += (filtif.Length > 0 ? ";" : "") + System.Convert.ToString(fi.Directory) + System.IO.Path.DirectorySeparatorChar +
                                fi.Name;
                                gasitcartiera = true;
                                break;
                            }
                        }
                        SRplus.Close();
                        if (gasitcartiera)
                        {
                            string codetel = "";
                            SRplus = File.OpenText(System.Convert.ToString(fi.Directory) + System.IO.Path.DirectorySeparatorChar + fi.Name);
                            // A second pass joins every line that has no tab, using commas. "~"
                            // marks an empty result, so each FP file still adds exactly one entry
                            // and the two lists keep the same count.
                            while ((mfp = SRplus.ReadLine()) != null)
                            {
                                if (mfp.Split('\t').Length == 1)
                                {
                                    codetel += (codetel.Length > 0 ? "," : "") + mfp.Split('\t')[0];
                                }
                            }
                            SRplus.Close();
                            filtipidig += (filtipidig.Length > 0 ? ";" : "") + (codetel.Length > 0 ? codetel : "~");
                        }
                        break;
                    case "tif":
                        // The entry is the parent folder name, a tab, and the file name with
                        // ".tif" removed, so maps\A12\5.tif gives "A12<TAB>5". Nothing goes to
                        // georezeh in this case.
                        filtif += ((filtif.Length > 0 ? ";" : "") + System.Convert.ToString(fi.Directory).Substring(System.Convert.ToString(fi.Directory).LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1) +
                            "\t" + fi.Name.Replace(".tif", ""));
                        break;
                    default:
                        break;
                }
            }
            // A directory's results join the fields only when non-empty, so no empty segments
            // appear between separators.
            if (filtif.Length > 0) georeze += (georeze.Length > 0 ? ";" : "") + filtif;
            if (filtipidig.Length > 0) georezeh += (georezeh.Length > 0 ? ";" : "") + filtipidig;
            // Recurse into subdirectories of this directory.
            string[] subdirectoryEntries = Directory.GetDirectories(targetDirectory);
            // Subdirectories are visited after the parent's entries are appended, so entries come
            // out in depth-first pre-order.
            foreach (string subdirectory in subdirectoryEntries)
                ProcessDirectory(subdirectory, tip, masina);
        }
        /// <summary>
        /// POSTs the file at logpath/file to url with WebClient.UploadFile and returns the reply
        /// decoded as UTF-8. A WebException reaches the caller, which is why the save handler
        /// catches it around its update uploads.
        /// </summary>
        private string UploadFilesToRemoteUrl(string url, string file, string logpath)
        {
            WebClient req = new WebClient();
            req.Headers.Add("Content-Type", "binary/octet-stream");
            byte[] responsebyte = req.UploadFile(url, "POST", logpath + System.IO.Path.DirectorySeparatorChar + file);
            string responsebody = System.Text.Encoding.UTF8.GetString(responsebyte, 0, responsebyte.Length);
            return responsebody;
        }
        /// <summary>
        /// Sends payload as a URL-encoded form POST and returns the reply body. With a null payload
        /// it sends a request with no body, using WebRequest's default method. Any failure yields a
        /// small HTML page carrying the exception text instead of an exception, so callers always
        /// get a string. NUL characters are trimmed from both ends of the result.
        /// </summary>
        public string postPage(string url, string payload)
        {
            WebResponse response = null;
            string responseString = "";
            try
            {
                // Create the web request
                WebRequest request = WebRequest.Create(url);
                // Set the content type
                request.ContentType = "application/x-www-form-urlencoded";
                // Create a new string builder
                StringBuilder sb = new StringBuilder();
                // Define a delimiter array to identify and encode fields
                char[] delims = new char[] { '?', '=', '&' };

                // Declare a byte array we will use to pass data along
                byte[] send = null;
                // Make sure nothing is null

                if (payload != null)
                {
                    // Then set to POST
                    request.Method = "POST";
                    // Loop through and encode all URL fields

                    for (int i = 0; i < payload.Length; )
                    {
                        // Only the text between the delimiters ? = & is encoded; the delimiters
                        // themselves are copied unchanged. So "nume=a b&firma=x" becomes
                        // "nume=a+b&firma=x", and an & or = inside a value is sent as a separator.
                        int pathDelimsIdx = payload.IndexOfAny(delims, i);
                        if (pathDelimsIdx == -1)
                        {
                            sb.Append(HttpUtility.UrlEncode(payload.Substring(i, payload.Length - i)));
                            break;
                        }

                        sb.Append(HttpUtility.UrlEncode(payload.Substring(i, pathDelimsIdx - i)));
                        sb.Append(payload.Substring(pathDelimsIdx, 1));

                        // i moves past the delimiter. A payload that ends in a delimiter leaves
                        // the loop with no empty trailing segment.
                        i = pathDelimsIdx + 1;
                    }
                    // Convert encoded payload to UTF8

                    send = Encoding.UTF8.GetBytes(sb.ToString());

                    // Setup content length
                    request.ContentLength = send.Length;
                    // Get write handle to URL
                    Stream s = request.GetRequestStream();
                    // Write data
                    s.Write(send, 0, send.Length);

                    // Close stream
                    s.Close();
                }
                else
                {
                    // Because this isn't POST (and we aren't doing a file upload)
                    // we set the length to ZERO so we can get data returned
                    request.ContentLength = 0;
                }
                // Actually call web page
                response = request.GetResponse();
                // The body is read below with the ASCII encoding, so any byte above 127 decodes to
                // '?'.
                Stream responseStream = response.GetResponseStream();
                // Encode in ASCII to avoid conversion issues

                Encoding enc = System.Text.Encoding.GetEncoding("ascii");
                // Open a reader

                StreamReader sr = new StreamReader(responseStream, enc);
                // Create a buffer
                char[] Buffer = new char[256];
                // Read into buffer
                int count = sr.Read(Buffer, 0, 256);
                // Reads 256 characters at a time and appends each chunk until Read returns 0 at
                // the end of the stream.
                while (count > 0)
                {
                    String Str = new String(Buffer, 0, count);
                    responseString += Str;
                    count = sr.Read(Buffer, 0, 256);
                }
            }
            catch (Exception err)
            {
                // The error page replaces any partial reply. err.ToString() includes the exception
                // type and stack trace.
                responseString = "<html><body>\r\n" + err.ToString() + "\r\nEroare de transmisie</body></html>";
            }
            finally
            {
                // The response is closed on both the success and the error path.
                if (response != null)
                {
                    response.Close();
                }
            }
            return responseString.Trim('\0');
        }
        /// <summary>
        /// Asks both servers for the id of the group named dengrup under firma by posting nume and
        /// firma to getidgrup.php. The id is the text between the first '(' and the first ')' of
        /// the reply, so "ok (42)" gives "42". A ')' that comes before the '(' counts as no id.
        /// </summary>
        internal string[] getidgrup(string dengrup)
        {
            // Result layout: [0] is the id from the server in pb[1] and [1] is its status: "1"
            // when an id was parsed, "0" when the reply had none or the call failed, and "-1" when
            // pb[1] is empty. [2] and [3] hold the same two values for server_selnodex.
            string[] retvalues = new string[4];
            try
            {
                // pb[1] is optional: when it is empty the first server is skipped, but
                // server_selnodex is still asked.
                if (pb[1].Length > 0)
                {
                    string resp1 = postPage(pb[1] + "/central/getidgrup.php", "nume="+ dengrup+ "&firma="+firma);
                    if (resp1.IndexOf("(") >= 0 && resp1.IndexOf(")") > resp1.IndexOf("("))
                    {
                        retvalues[0] = resp1.Substring(resp1.IndexOf("(") + 1, resp1.IndexOf(")") - resp1.IndexOf("(") - 1);
                        retvalues[1] = "1";
                    }
                    else
                    {
                        retvalues[0] = "";
                        retvalues[1] = "0";
                    }
                }
                else
                {
                    retvalues[0] = "";
                    retvalues[1] = "-1";
                }
                // The second server is queried in every case, and its status is only ever "1" or
                // "0", never "-1".
                string resp2 = postPage(server_selnodex + "/central/getidgrup.php", "nume="+ dengrup+ "&firma="+firma);
                if (resp2.IndexOf("(") >= 0 && resp2.IndexOf(")") > resp2.IndexOf("("))
                {
                    retvalues[2] = resp2.Substring(resp2.IndexOf("(") + 1, resp2.IndexOf(")") - resp2.IndexOf("(") - 1);
                    retvalues[3] = "1";
                }
                else
                {
                    retvalues[2] = "";
                    retvalues[3] = "0";
                }
            }
            catch {
                // Any exception, including one from a null pb[1], clears both results, even a
                // result already parsed from the first server.
                retvalues[0] = "";
                retvalues[1] = "0";
                retvalues[2] = "";
                retvalues[3] = "0";
            }
            return retvalues;
        }
        /// <summary>
        /// Uses the same four-slot layout and the same parenthesis parsing as getidgrup, but
        /// against getidtgrup.php on both servers. dengrup and firma are placed into the payload
        /// unencoded, and postPage encodes each field.
        /// </summary>
        internal string[] getidtgrup(string dengrup)
        {
            string[] retvalues = new string[4];
            try
            {
                if (pb[1].Length > 0)
                {
                    string resp1 = postPage(pb[1] + "/central/getidtgrup.php", "nume=" + dengrup + "&firma=" + firma);
                    if (resp1.IndexOf("(") >= 0 && resp1.IndexOf(")") > resp1.IndexOf("("))
                    {
                        retvalues[0] = resp1.Substring(resp1.IndexOf("(") + 1, resp1.IndexOf(")") - resp1.IndexOf("(") - 1);
                        retvalues[1] = "1";
                    }
                    else
                    {
                        retvalues[0] = "";
                        retvalues[1] = "0";
                    }
                }
                else
                {
                    retvalues[0] = "";
                    retvalues[1] = "-1";
                }
                string resp2 = postPage(server_selnodex + "/central/getidtgrup.php", "nume="+ dengrup + "&firma="+firma);
                if (resp2.IndexOf("(") >= 0 && resp2.IndexOf(")") > resp2.IndexOf("("))
                {
                    retvalues[2] = resp2.Substring(resp2.IndexOf("(") + 1, resp2.IndexOf(")") - resp2.IndexOf("(") - 1);
                    retvalues[3] = "1";
                }
                else
                {
                    retvalues[2] = "";
                    retvalues[3] = "0";
                }
            }
            catch
            {
                retvalues[0] = "";
                retvalues[1] = "0";
                retvalues[2] = "";
                retvalues[3] = "0";
            }
            return retvalues;
        }
        /// <summary>
        /// Saves the group named in def_cbx_points to points/central_points/&lt;name&gt;.txt, adds
        /// the name to both lists, and pushes the file to both servers. It goes on only while
        /// def_cbx_points is disabled. For each server, a positive id uploads the file as an
        /// update. An id of 0 creates the group through addgrup.php and uploads the file under the
        /// returned id. Any other status or a negative id skips that server.
        /// </summary>
        private void xpButton41_Click(object sender, System.EventArgs e)
        {
            if (def_cbx_points.Enabled)
            {
                MessageBox.Show("Nu ati ales nici un sablon");
                return;
            }
            // File.CreateText truncates an existing group file, so the list fully replaces its
            // earlier contents.
            using (StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "points" + System.IO.Path.DirectorySeparatorChar + "central_points" + System.IO.Path.DirectorySeparatorChar
                + def_cbx_points.Text + ".txt"))
            {
                for (int i = 0; i < def_points.Items.Count; i++)
                {
                    // Each row is written as nine tab-separated subitems, so every row of
                    // def_points must have at least nine.
                    sw.WriteLine(def_points.Items[i].SubItems[0].Text + "\t" + def_points.Items[i].SubItems[1].Text + "\t" + def_points.Items[i].SubItems[2].Text+ "\t" + def_points.Items[i].SubItems[3].Text +
                        "\t" + def_points.Items[i].SubItems[4].Text  + "\t" + def_points.Items[i].SubItems[5].Text + "\t" + def_points.Items[i].SubItems[6].Text +
                        "\t" + def_points.Items[i].SubItems[7].Text + "\t" + def_points.Items[i].SubItems[8].Text);
                        sw.Flush();
                }
            }
            // gasit stays true only when the name is not yet among the combo items, so a new name
            // is added once to def_cbx_points and once to points_group.
            bool gasit = true;
            for (int i = 0; i < def_cbx_points.Items.Count; i++)
            {
                if (def_cbx_points.Text == def_cbx_points.Items[i].ToString())
                {
                    gasit = false;
                    break;
                }
            }
            if (gasit)
            {
                def_cbx_points.Items.Add(def_cbx_points.Text);
                points_group.Items.Add(def_cbx_points.Text);
            }
            //rugare la server
            string[] resp1 = getidgrup(def_cbx_points.Text);
            string resprugare = "";
            string resprugareh="";
            int idcentral;
            // TryParse guards against text between the parentheses that is not a number.
            if (resp1[1] == "1" && int.TryParse(resp1[0], out idcentral))
            {
                if (idcentral > 0)
                {
                    string fnew = Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "points" + System.IO.Path.DirectorySeparatorChar + "central_points" + System.IO.Path.DirectorySeparatorChar
                    + def_cbx_points.Text + ".txt";
                    // The temp copy named <id>.txt is what gets uploaded. It is overwritten if it
                    // already exists and deleted in finally whether or not the upload succeeded.
                    File.Copy(fnew, Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + resp1[0] + ".txt", true);
                    try
                    {
                        resprugare = UploadFilesToRemoteUrl(pb[1] + "/central/upload.php?updir=grupuri", resp1[0] + ".txt", 
                            Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp");
                        MessageBox.Show("The group was successfuly updated on your central server");
                    }
                    catch (WebException err)
                    {
                        MessageBox.Show(err.Message);
                    }
                    finally
                    {
                        File.Delete(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + resp1[0] + ".txt");
                    }
                }
                else if (idcentral == 0)
                {
                    // upsloggeofpuncte must hold at least two tab-separated fields, which are sent
                    // as user and pass with the create request.
                    string[] spuser = upsloggeofpuncte.Split('\t');
                    resprugare = postPage(pb[1] + "/central/addgrup.php", "nume=" + def_cbx_points.Text + "&firma="+firma + "&user=" + spuser[0] + "&pass=" + spuser[1]);
                    // The new id is parsed the same way as in getidgrup. If the reply has none,
                    // the group is not uploaded to this server.
                    if (resprugare.IndexOf("(") >= 0 && resprugare.IndexOf(")") > resprugare.IndexOf("("))
                    {
                        string idgrup = resprugare.Substring(resprugare.IndexOf("(") + 1,
                            resprugare.IndexOf(")") - resprugare.IndexOf("(") - 1);
                        string fnew = Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "points" + System.IO.Path.DirectorySeparatorChar + "central_points" + System.IO.Path.DirectorySeparatorChar
                        + def_cbx_points.Text + ".txt";
                        File.Copy(fnew, Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + idgrup + ".txt", true);
                        resprugare = UploadFilesToRemoteUrl(pb[1] + "/central/upload.php?updir=grupuri", idgrup + ".txt",
                            Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp");
                        File.Delete(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + idgrup + ".txt");
                    }
                }
            }
            // The same update-or-create steps are repeated against server_selnodex, using [2] and
            // [3].
            if (resp1[3] == "1" && int.TryParse(resp1[2], out idcentral))
            {
                if (idcentral > 0)
                {
                    string fnew = Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "points" + System.IO.Path.DirectorySeparatorChar + "central_points" + System.IO.Path.DirectorySeparatorChar
                    + def_cbx_points.Text + ".txt";
                    File.Copy(fnew, Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + resp1[2] + ".txt", true);
                    try
                    {
                        resprugareh = UploadFilesToRemoteUrl(server_selnodex + "/central/upload.php?updir=grupuri", resp1[2] + ".txt",
                            Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp");
                        MessageBox.Show("The group was successfuly updated on central server");
                    }
                    catch (WebException err)
                    {
                        MessageBox.Show(err.Message);
                    }
                    finally
                    {
                        File.Delete(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + resp1[2] + ".txt");
                    }
                }
                else if (idcentral == 0)
                {
                    string[] spuser = upsloggeofpuncte.Split('\t');
                    resprugareh = postPage(server_selnodex + "/central/addgrup.php", "nume=" + def_cbx_points.Text + "&firma="+firma  + "&user=" + spuser[0] + "&pass=" + spuser[1]);
                    if (resprugareh.IndexOf("(") >= 0 && resprugareh.IndexOf(")") > resprugareh.IndexOf("("))
                    {
                        string idgrup = resprugareh.Substring(resprugareh.IndexOf("(") + 1,
                            resprugareh.IndexOf(")") - resprugareh.IndexOf("(") - 1);
                        string fnew = Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "points" + System.IO.Path.DirectorySeparatorChar + "central_points" + System.IO.Path.DirectorySeparatorChar
                        + def_cbx_points.Text + ".txt";
                        File.Copy(fnew, Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + idgrup + ".txt", true);
                        resprugareh = UploadFilesToRemoteUrl(server_selnodex + "/central/upload.php?updir=grupuri", idgrup + ".txt",
                            Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp");
                        File.Delete(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + idgrup + ".txt");
                    }
                }
            }
            // This confirmation appears whatever the server steps did, since the local file has
            // already been written.
            MessageBox.Show("Grupul a fost salvat");
        }

        /// <summary>
        /// Checks every row of allpoints.
        /// </summary>
        private void xpButton36_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < allpoints.Items.Count; i++) allpoints.Items[i].Checked = true;
        }

        /// <summary>
        /// Unchecks every row of allpoints.
        /// </summary>
        private void xpButton37_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < allpoints.Items.Count; i++) allpoints.Items[i].Checked = false;
        }

        /// <summary>
        /// Copies each checked row of allpoints into temp_point unless temp_point already has a row
        /// with the same first two subitems. The check runs against temp_point as it grows, so of
        /// two checked rows sharing those subitems only the first is added. Nine subitems are
        /// copied, so each allpoints row needs at least nine.
        /// </summary>
        private void xpButton28_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < allpoints.Items.Count; i++) if (allpoints.Items[i].Checked == true)
                {
                    bool ingaleria = true;
                    for (int j = 0; j < temp_point.Items.Count; j++)
                    {
                        if (allpoints.Items[i].SubItems[0].Text == temp_point.Items[j].SubItems[0].Text && allpoints.Items[i].SubItems[1].Text == temp_point.Items[j].SubItems[1].Text)
                        {
                            ingaleria = false;
                            break;
                        }
                    }
                    if (ingaleria)
                    {
                        temp_point.Items.Add(new ListViewItem(new string[] { allpoints.Items[i].SubItems[0].Text, allpoints.Items[i].SubItems[1].Text, allpoints.Items[i].SubItems[2].Text,allpoints.Items[i].SubItems[3].Text,
                            allpoints.Items[i].SubItems[4].Text,  allpoints.Items[i].SubItems[5].Text,  allpoints.Items[i].SubItems[6].Text,  allpoints.Items[i].SubItems[7].Text,  allpoints.Items[i].SubItems[8].Text}));
                    }

                }
        }
    }
}
