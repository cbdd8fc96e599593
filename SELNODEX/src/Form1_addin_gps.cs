/*
 * Polls the central server for disarm events and, less often, collects late-vehicle lists from
 * every host that server names, showing them in a latecars window. DisplayTimeEvent drives both on
 * a timer: getdezarm downloads into temp/dezarm.txt and hands off to UpdateUI through
 * controlInvoker, while getlatecar runs on the window's thread through Invoke. Each downloaded
 * page is loaded into the container control and its Text is parsed, so each call replaces that
 * control's contents.
 */
using System;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Timers;
using MsHtmHstInterop;

namespace SELNODEX
{
    public partial class Form1 : IDocHostUIHandler
    {
        public void getlatecar()
        {
            WebClient w = new WebClient();
            string s;
            // The host list is downloaded only when temp/serv.txt is missing; after that, the
            // saved file is reused on later calls.
            if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "serv.txt"))
            {
                try
                {
                    w.DownloadFile("http://" + server + "/gps/daserv.php", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "serv.txt");
                }
                catch (Exception ex1)
                {
                    string msg = ex1.ToString();
                    // Removes the folders from the last source path in the error text, so "in
                    // C:\a\b\f.cs" becomes "in f.cs": everything after " in " up to and including
                    // the last backslash is cut.
                    if (msg.LastIndexOf(" in ") >= 0 && msg.LastIndexOf(@"\") >= msg.LastIndexOf(" in ") + 4)
                        msg = msg.Remove(msg.LastIndexOf(" in ") + 4, msg.LastIndexOf(@"\") - msg.LastIndexOf(" in ") - 3);
                    MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n" + msg);
                    return;
                }
            }

            container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "serv.txt", RichTextBoxStreamType.PlainText);
            // de extras datele din html         
            s = container.Text.Substring(container.Text.IndexOf("<body>") + 6).Replace("</body></html>", "");
            // A reply that contains "Eroare" ends the check without any message.
            if( s.IndexOf("Eroare")<0)
            {
                latecars ff = new latecars();
                // This local hides the server field: from here on it holds the hosts, split on
                // ';'.
                string[] server = s.Split(';');
                //descarca din server fiecare in parte
                w = new WebClient();
                for (int i = 0; i < server.Length; i++)
                {

                    // A failed download or parse affects only that host, and the loop goes on to
                    // the next one without reporting anything.
                    try
                    {
                        string tempDir = Path.GetFullPath(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar);
                        string localFile = Path.GetFullPath(Path.Combine(tempDir, server[i] + "_l.txt"));
                        // The host name becomes part of a file name, so a host whose resolved path
                        // would fall outside temp is skipped.
                        if (!localFile.StartsWith(tempDir, StringComparison.OrdinalIgnoreCase))
                            continue;
                        w.DownloadFile("http://" + server[i] + "/gps/dalatecar.php?idd=" + iddisp, localFile);
                        container.LoadFile(localFile, RichTextBoxStreamType.PlainText);
                        // de extras datele din html
                        string servv = container.Text.Substring(container.Text.IndexOf("<body>") + 6);
                        // In the reply, "<br>" ends a row and "<>" separates fields; only rows
                        // with exactly two fields are listed.
                        servv = servv.Replace("</body></html>", "").Replace("<br>", "\n").Replace("<>", "\t");
                        string[] servico = servv.Split('\n');
                        for (int ico = 0; ico < servico.Length; ico++)
                        {
                            string[] furnizate = servico[ico].Split('\t');

                            if (furnizate.Length == 2)
                                ff.listView1.Items.Add(new ListViewItem(new string[] { furnizate[0], furnizate[1] }));
                        }
                    }
                    catch
                    {

                    }
                }
                if (ff.listView1.Items.Count > 0)
                {
                    // The window opens only when at least one late vehicle was listed. It is not modal,
                    // so the other windows stay usable while it is open.
                    ff.Show();
                }
                w.Dispose();
            }
        }

        public void getdezarm()
        {
            WebClient request = new WebClient();
            // A failed download throws out of this method before UpdateUI is invoked.
            request.DownloadFile("http://" + server + "/gps/dadezarm.php?idd=" + iddisp, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "dezarm.txt");
            controlInvoker.Invoke(new MethodCallInvoker(UpdateUI), new object[] { "1", "" });

            request.Dispose();
        }
        public void DisplayTimeEvent(Object source, ElapsedEventArgs e)
        {
            // Disarm events are fetched on every tick, and late vehicles on every 60th tick (when
            // the counter passes 59), on the window's thread, since that check fills and shows a window.
            contoar_timer++;
            if (contoar_timer > 59)
            {
                contoar_timer = 0;
                // Invoke blocks until getlatecar returns, so this tick's getdezarm call waits
                // until every late-vehicle download has finished.
                Invoke(new MethodInvoker(getlatecar));
            }
            getdezarm();
        }
    }
}
