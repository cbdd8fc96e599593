/*
 * Shows a dialog that hands an alarm over to another dispatcher. The constructor fetches the
 * dispatcher list from the server's edisp.php, using the login stored in one of two possible
 * parent windows. It fills the list view and, when the user's location falls in geofences, fills a
 * combo that ranks dispatchers by geofence. The Assign button calls cd.php for the single checked
 * dispatcher. On an OK reply it logs the action, removes the matching alarm rows from the parent's
 * alarm panel and closes. setlanguage rewrites control texts from the config translation files,
 * and it relies on InitializeComponent having created the controls first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Joaqs.UI;
using System.Xml.Serialization;
using System.IO;
using System.Net;


namespace SELNODEX
{
	public class CD : System.Windows.Forms.Form
	{
		/// <summary>
		/// Rows hold name, server, id and geofence rank. The server and id columns have width 0, so
		/// they stay hidden but can still be read through SubItems.
		/// </summary>
		internal System.Windows.Forms.ListView lstdisp;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		/// <summary>
		/// Its text is parsed as an identifier before the first '/' and an alarm type after it,
		/// both in aloca_Click.
		/// </summary>
		internal System.Windows.Forms.Label car;
		private Joaqs.UI.XpButton aloca;
		private Joaqs.UI.XpButton cancel;
		/// <summary>
		/// Hidden control used only to read a downloaded response file back into a string.
		/// </summary>
		private System.Windows.Forms.RichTextBox container;
		/// <summary>
		/// Following parinte.parinte.parinte reaches the object whose cineeparinte value picks
		/// parinte1 or parinte2 as the source of login, server and page calls.
		/// </summary>
		internal Actiuni parinte=null;
    private System.Windows.Forms.ColumnHeader columnHeader1;
		internal	System.Windows.Forms.ComboBox geofs;
		/// <summary>
		/// Receives the id of the record flagged active (fourth field "1"), and that record is kept
		/// out of the list.
		/// </summary>
		internal string iddisp = "";
    internal string limbaj = "romana";
    /// <summary>
    /// Column number of limbaj in limbaje.txt; 0 leaves the texts untranslated.
    /// </summary>
    internal int    index_limbaj = 0;
		/// <summary>
		/// Whole geodisp.txt joined with '\n'; while it is empty, choosing a geofence changes
		/// nothing.
		/// </summary>
		internal string geocar="";
    /// <summary>
    /// A '#'-separated string; fields 0 and 1 are parsed as invariant-culture doubles and passed to
    /// ingeofd as the user location.
    /// </summary>
    internal string rest_date = "";


    private System.ComponentModel.Container components = null;

    public CD(Actiuni parinte,string rest_date)
    {
      // Controls must exist before setlanguage walks them; parinte is not needed by setlanguage,
      // so it can be assigned afterwards.
      InitializeComponent();
      setlanguage(0, "", "");
      this.parinte = parinte;
      this.rest_date = rest_date;

         string[] log;
      string server="";
      if (parinte.parinte.parinte.cineeparinte == 1)
          {
          log = parinte.parinte.parinte.parinte1.upslog.Split('\t');
          server = parinte.parinte.parinte.parinte1.server;
          }
      else
          {
          log = parinte.parinte.parinte.parinte2.upslog.Split('\t');
          server = parinte.parinte.parinte.parinte2.adresa.Substring(7);
          server = server.Substring(0, server.IndexOf("/"));
          }
      // upslog holds user and password separated by a tab; with fewer than two fields the form
      // still opens, but its list stays empty.
      if (log.Length < 2)
          MessageBox.Show("Nu aveti conexiune cu serverul\r\nUnei alarme i se poate schimba dispecerul activ doar daca aveti conexiune.");
      else
      {
      WebClient MyWebClient = new WebClient();
      try
      {
        MyWebClient.DownloadFile("http://" + server + "/gps/edisp.php?user=" + Uri.EscapeDataString(log[0]) + "&pass=" + Uri.EscapeDataString(log[1]),
           System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +
                  "temp" + System.IO.Path.DirectorySeparatorChar + "edisp.txt");
      }
      catch (System.Exception ex)
      {
         MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n" + ex.ToString());
       return;
      }

      container.LoadFile(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +
                         "temp" + System.IO.Path.DirectorySeparatorChar + "edisp.txt",RichTextBoxStreamType.PlainText);
      // Keeps everything after the 6-character "<body>" tag.
      string text = container.Text.Substring(container.Text.IndexOf("<body>")+6);
      if (text.IndexOf("Eroare") >= 0)
      {
           MessageBox.Show(text.Replace("</body></html>", ""));
          }
      else
      if (text.Replace("</body></html>", "").Substring(0,2) != "NU")
      {
        text = text.Substring(0, text.IndexOf("</body>"));
        // Records are ';'-separated, with fields name, server, id, active flag split by ','. For
        // "d1,s1,12,0;d2,s2,14,1", d1 becomes a row and iddisp becomes "14". Each record needs at
        // least four fields.
        string[] linii = text.Split(';');

        string[] user_loc = this.rest_date.Split('#');

        for (int i = 0; i < linii.Length; i++)
        {
          string[] date = linii[i].Split(',');
          if (date[3] == "1")
          {
           iddisp = date[2];
          }
          else
          lstdisp.Items.Add(new ListViewItem(new string[] {date[0],date[1],date[2],""}));
        }


        // ingeofd returns the tab-separated names of geofences holding the location; an empty
        // result leaves the combo empty.
        string gf = "";
        if (parinte.parinte.parinte.cineeparinte == 1)
            gf = parinte.parinte.parinte.parinte1.ingeofd(
            double.Parse(user_loc[0], System.Globalization.CultureInfo.InvariantCulture),
            double.Parse(user_loc[1], System.Globalization.CultureInfo.InvariantCulture));
        else
            gf = parinte.parinte.parinte.parinte2.ingeofd(
            double.Parse(user_loc[0], System.Globalization.CultureInfo.InvariantCulture),
            double.Parse(user_loc[1], System.Globalization.CultureInfo.InvariantCulture));



          if(gf.Length > 0)
          {
              string temp_geo = "";
              {
                System.IO.StreamReader obj_reader;
                // The file is read in full, with lines joined by '\n' and no trailing newline, so
                // geofs_SelectedIndexChanged can split it again.
                obj_reader = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +
                                                     "geofencing" + System.IO.Path.DirectorySeparatorChar +
                                                      "geodisp.txt");
                string text_line = null;
                while ((text_line = obj_reader.ReadLine()) != null)
                {
                  temp_geo += (temp_geo.Length > 0 ? "\n" : "") + text_line;
                }
                obj_reader.Close();
              }

           geocar = temp_geo;
           string[] ggg = gf.Split('\t');
           for(int i=0; i< ggg.Length; i++)
           geofs.Items.Add(ggg[i]);
           // No geofence is preselected, so ranking only happens once the user picks one.
           geofs.SelectedIndex = -1;
           }
      }
      }
    }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
      this.lstdisp = new System.Windows.Forms.ListView();
      this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.car = new System.Windows.Forms.Label();
      this.aloca = new Joaqs.UI.XpButton();
      this.cancel = new Joaqs.UI.XpButton();
      this.container = new System.Windows.Forms.RichTextBox();
      this.geofs = new System.Windows.Forms.ComboBox();
      this.SuspendLayout();
      //
      // lstdisp
      //
      this.lstdisp.BackColor = System.Drawing.Color.PapayaWhip;
      this.lstdisp.CheckBoxes = true;
      this.lstdisp.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                              this.columnHeader3,
                                                                              this.columnHeader4,
                                                                              this.columnHeader5,
                                                                              this.columnHeader1});
      this.lstdisp.FullRowSelect = true;
      this.lstdisp.GridLines = true;
      this.lstdisp.Location = new System.Drawing.Point(8, 24);
      this.lstdisp.MultiSelect = false;
      this.lstdisp.Name = "lstdisp";
      this.lstdisp.Size = new System.Drawing.Size(208, 240);
      this.lstdisp.TabIndex = 7;
      this.lstdisp.UseCompatibleStateImageBehavior = false;
      this.lstdisp.View = System.Windows.Forms.View.Details;
      //
      // columnHeader3
      //
      this.columnHeader3.Text = "Dispatch";
      this.columnHeader3.Width = 80;
      //
      // columnHeader4
      //
      this.columnHeader4.Text = "server";
      this.columnHeader4.Width = 0;
      //
      // columnHeader5
      //
      this.columnHeader5.Text = "Id";
      this.columnHeader5.Width = 0;
      //
      // columnHeader1
      //
      this.columnHeader1.Text = "Geo";
      //
      // car
      //
      this.car.BackColor = System.Drawing.Color.PapayaWhip;
      this.car.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.car.Location = new System.Drawing.Point(8, 6);
      this.car.Name = "car";
      this.car.Size = new System.Drawing.Size(208, 16);
      this.car.TabIndex = 8;
      //
      // aloca
      //
      this.aloca.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.aloca.Location = new System.Drawing.Point(216, 28);
      this.aloca.Name = "aloca";
      this.aloca.Size = new System.Drawing.Size(88, 22);
      this.aloca.TabIndex = 9;
      this.aloca.Text = "Assign to";
      this.aloca.Click += new System.EventHandler(this.aloca_Click);
      //
      // cancel
      //
      this.cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.cancel.Location = new System.Drawing.Point(216, 56);
      this.cancel.Name = "cancel";
      this.cancel.Size = new System.Drawing.Size(88, 22);
      this.cancel.TabIndex = 9;
      this.cancel.Text = "Cancel";
      this.cancel.Click += new System.EventHandler(this.cancel_Click);
      //
      // container
      //
      this.container.Location = new System.Drawing.Point(258, 246);
      this.container.Name = "container";
      this.container.Size = new System.Drawing.Size(26, 16);
      this.container.TabIndex = 26;
      this.container.Text = "";
      this.container.Visible = false;
      //
      // geofs
      //
      this.geofs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.geofs.DropDownWidth = 152;
      this.geofs.Location = new System.Drawing.Point(90, 266);
      this.geofs.Name = "geofs";
      this.geofs.Size = new System.Drawing.Size(78, 21);
      this.geofs.TabIndex = 27;
      this.geofs.SelectedIndexChanged += new System.EventHandler(this.geofs_SelectedIndexChanged);
      //
      // CD
      //
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(306, 285);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.geofs,
                                                                  this.container,
                                                                  this.aloca,
                                                                  this.car,
                                                                  this.lstdisp,
                                                                  this.cancel});
      this.Name = "CD";
      this.Text = "Change dispatch";
      this.ResumeLayout(false);

    }
		#endregion




		/// <summary>
		/// Replaces the exact text oldt with newt on ctrl and every descendant, recursing
		/// depth-first. MenuStrip items and ListView column headers are also handled, found by a
		/// substring of the type name.
		/// </summary>
		public void ProcessControls(Control ctrl, string oldt, string newt)
			{
			if(ctrl.Text == oldt){ctrl.Text = newt;}
			foreach(Control c in ctrl.Controls)
				{
				if(c.Text == oldt){c.Text = newt;}
				if(c.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
					{
					SetToolStripItems(((MenuStrip)c).Items,oldt,newt);
					}
				if(c.GetType().ToString().ToLower().IndexOf("listview")>=0)
					{
					foreach(ColumnHeader ch in ((ListView)c).Columns)
						{
						if(ch.Text == oldt){ch.Text = newt;}
						}
					}
				ProcessControls(c,oldt,newt);
				}
			}
		/// <summary>
		/// Walks menu items recursively into their drop-downs and skips items that are not
		/// ToolStripMenuItem. Any exception is shown in a message box instead of being thrown to
		/// the caller.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt)
			{
			try{
				ToolStripMenuItem menComponent;
				foreach (object obj in dropDownItems)
					{
					menComponent = obj as ToolStripMenuItem;
					if (menComponent != null)
						{
						if(menComponent.Text == oldt){menComponent.Text = newt;}
						if(menComponent.HasDropDownItems){SetToolStripItems( menComponent.DropDownItems,oldt,newt);}
						}
					}
				}
			catch(Exception e)
				{
				MessageBox.Show( e.Message,"SetToolStripItems",
					MessageBoxButtons.OK, MessageBoxIcon.Error );	
				}
			}


    /// <summary>
    /// With tip 0 the language comes from setari_curente.txt; any other tip switches from oldL to
    /// newL. Each meniu.txt row holds the base text in column 3 and a language's text in column
    /// index+3. For index 2, column 3 is replaced by column 5, so the row needs more than 5 fields.
    /// </summary>
    internal void setlanguage(int tip, string oldL, string newL)
    {

      System.IO.StreamReader fis;

  
      if (tip == 0)
      {
        if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +
                            "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt"))
        {
          fis = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +
                            "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt");
          string ccc = null;
          while ((ccc = fis.ReadLine()) != null)
          {
            // The line must start with "Limbaj:" and be longer than 8 characters; the value after
            // those 7 characters is trimmed of spaces and tabs.
            if (ccc.IndexOf("Limbaj:") == 0 && ccc.Length > 8)
            {
              limbaj = ccc.Substring(7).Trim().Trim('\t');
              // "romana" is the base language, so no file is read for it.
              if (limbaj != "romana")
              {
                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +
                                        "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                {
                  System.IO.StreamReader fif = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +
                                        "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                  string fif_line = null;
                  string[] fif_infos = null;
                  while ((fif_line = fif.ReadLine()) != null)
                  {
                    fif_infos = fif_line.Split('\t');
                    if (fif_infos.Length > 1 && fif_infos[1] == limbaj)
                    {
                      // The first row whose second field matches gives the index; a non-numeric
                      // first field makes int.Parse throw.
                      index_limbaj = int.Parse(fif_infos[0]);
                      break;
                    }
                  }
                  fif.Close();
                }
                // Index 0 is excluded because it would map column 3 onto itself.
                if (index_limbaj > 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +
                    "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                {
                  System.IO.StreamReader fim = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +
                    "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                  string ddd = null;
                  string[] cccc = null;
                  while ((ddd = fim.ReadLine()) != null)
                  {
                    cccc = ddd.Split('\t');
                    if (cccc.Length > index_limbaj + 3)
                      ProcessControls(this, cccc[3], cccc[index_limbaj + 3]);
                  }
                  fim.Close();
                }
              }
            }
          }
          fis.Close();
        }
      }
      else
      {
        if (oldL != newL)
        {
          // Both indices are found in one pass over limbaje.txt; -1 marks a name not found, and
          // the later guard then skips translation.
          int oldi = -1, newi = -1;
          System.IO.StreamReader fif;
          if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +
                                  "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
          {
            fif = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +
                                  "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
            string fif_line = null;
            string[] fif_infos = null;
            oldi = -1; newi = -1;
            while ((fif_line = fif.ReadLine()) != null)
            {
              fif_infos = fif_line.Split('\t');
              if (fif_infos.Length > 1 && fif_infos[1] == oldL)
              {
                oldi = int.Parse(fif_infos[0]);
              }
              else
                if (fif_infos.Length > 1 && fif_infos[1] == newL)
                {
                  newi = int.Parse(fif_infos[0]);
                }
            }
            fif.Close();
          }
          if (oldi >= 0 && newi >= 0 &&
              System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +
              "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
          {
            fif = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +
              "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
            string fif_line = null;
            string[] fif_infos = null;
            while ((fif_line = fif.ReadLine()) != null)
            {
              fif_infos = fif_line.Split('\t');
              // A row is used only if it has columns for both languages; the texts shown in the
              // old language are replaced by the new one.
              if (fif_infos.Length > Math.Max(oldi, newi) + 3)
                ProcessControls(this, fif_infos[oldi + 3], fif_infos[newi + 3]);
            }
            fif.Close();
          }
        }
      }
    }
		private void cancel_Click(object sender, System.EventArgs e)
			{
			Close();
			}
     /// <summary>
     /// Requires the alarm type after '/' to be "car" and exactly one checked dispatcher before
     /// anything is sent.
     /// </summary>
     private void aloca_Click(object sender, System.EventArgs e)
            {
				           string tip = car.Text.Substring(car.Text.IndexOf("/") + 1);
     	if(tip != "car")
							{
				      MessageBox.Show("Deocamdata pot fi pasate doar alarme de tip masina! (Aceasta alarma e de tip: `" +
				            tip + "`)");
				      }
				    else
				      if(lstdisp.CheckedItems.Count!=1)
						    MessageBox.Show("Pentru alocarea alarmei altui dispecer trebuie sa bifati un singur dispecer!");
				      else{
				      WebClient MyWebClient = new WebClient();
      			// The server host is field 3 of the '#'-separated rest_date held by
      			// parinte.parinte.
      			string[] date = parinte.parinte.rest_date.Split('#');
				  	string server="";
				    if(tip == "car") server = date[3];
				    else
				        {

                string[] upslog;
				    if (parinte.parinte.parinte.cineeparinte == 1)
				        {
				        upslog = parinte.parinte.parinte.parinte1.upslog.Split('\t');
				        server = parinte.parinte.parinte.parinte1.server;
				        MessageBox.Show(parinte.parinte.parinte.parinte1.upslog + ";" + server);
				        }
				    else
				        {
				        upslog = parinte.parinte.parinte.parinte2.upslog.Split('\t');
				        server = parinte.parinte.parinte.parinte2.adresa.Substring(7);
				        server = server.Substring(0, server.IndexOf("/"));
				        }
				    if (upslog.Length < 2)
				    {
				        MessageBox.Show("Nu aveti conexiune cu serverul\r\nUnei alarme i se poate schimba dispecerul activ doar daca aveti conexiune.");
				        return;
				    }
				    }
				try
				{
				// Sends the type, the identifier before '/' in car and the id from the checked
				// row's hidden column; the reply goes to temp/alp.txt.
				MyWebClient.DownloadFile("http://" + server + "/gps/cd.php?tip=" + tip + "&car=" +
						car.Text.Substring(0,car.Text.IndexOf("/")) + "&idd=" +
						lstdisp.Items[lstdisp.CheckedIndices[0]].SubItems[2].Text,
						System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +
              "temp" + System.IO.Path.DirectorySeparatorChar + "alp.txt"); 
				}
				catch (System.Exception ex)
				{
				  MessageBox.Show("Server or address unavailable \n  Error:\r\n\r\n" + ex.ToString());
				  return;
				}

						container.LoadFile(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +
              "temp" + System.IO.Path.DirectorySeparatorChar + "alp.txt",RichTextBoxStreamType.PlainText);
						// Strips the html wrapper. A reply containing "Eroare" is shown and leaves
						// the form open; a reply starting with "OK" counts as success.
						string text = container.Text.Replace("<html><body>", "").Replace("</body></html>","");
						if(text.IndexOf("Eroare") >= 0)
         {
           MessageBox.Show("Conexiunea cu serverul nu functioneaza corect\r\n" + text);
          }
         else
         {
				  	if(text.Substring(0,2) == "OK")
            {
						 // Success is logged through the parent's getPage as tip=7, with the
						 // Actiuni code~name and the target dispatcher's name in altedetalii;
						 // random is the current millisecond.
						 if(parinte.parinte.parinte.cineeparinte == 1)
						 {
								 parinte.parinte.parinte.parinte1.getPage("http://" + parinte.parinte.parinte.parinte1.server + "/gps/actiune_dispecerat.php",
								"user=" + parinte.parinte.parinte.parinte1.user +
								"&pass=" + parinte.parinte.parinte.parinte1.pass +
								"&idd=" + parinte.parinte.parinte.parinte1.iddisp + "&tip=7&nume=" + parinte.cod.Text +"~" + parinte.nume.Text +
                "&random=" + DateTime.Now.Millisecond.ToString() + "&altedetalii=PasataLa" +
                lstdisp.CheckedItems[0].SubItems[0].Text);
						 }
						    else
						 {
								// In the second parent, three variables on the Flash control are
								// set before logging: the car identifier, "cd" and "gata".
								parinte.parinte.parinte.parinte2.axShockwaveFlash1.SetVariable("_root.temp",car.Text.Substring(0,car.Text.IndexOf("/")));
								parinte.parinte.parinte.parinte2.axShockwaveFlash1.SetVariable("_root.temp2","cd");
								parinte.parinte.parinte.parinte2.axShockwaveFlash1.SetVariable("_root.evente","gata");
								parinte.parinte.parinte.parinte2.getPage("http://" + parinte.parinte.parinte.parinte2.server + "/gps/actiune_dispecerat.php",
                "user=" + parinte.parinte.parinte.parinte2.user +
                "&pass=" + parinte.parinte.parinte.parinte2.pass +
                "&idd=" + parinte.parinte.parinte.parinte2.iddisp + "&tip=7&nume=" + parinte.cod.Text +"~" + parinte.nume.Text +
                "&random=" + DateTime.Now.Millisecond.ToString()+ "&altedetalii=PasataLa" +
                lstdisp.CheckedItems[0].SubItems[0].Text);
						 }
								// Scans from the end so removing an entry does not skip the next
								// one. Later entries shift down one slot, move up 25 px and have
								// their nrc number lowered by one. With nral 4 and a match at 1,
								// entries 2 and 3 move to 1 and 2, slot 3 is nulled and nral
								// becomes 3.
								for(int i=parinte.parinte.parinte.nral - 1;i>=0;i--) if(parinte.parinte.parinte.alarme[i].car.Text == car.Text)		{
									parinte.parinte.parinte.alarms.SuspendLayout();
									parinte.parinte.parinte.alarms.Controls.Remove(parinte.parinte.parinte.alarme[i]);
									for(int j=i; j< parinte.parinte.parinte.nral - 1; j++)
										{
										parinte.parinte.parinte.alarme[j]=parinte.parinte.parinte.alarme[j+1];
										parinte.parinte.parinte.alarme[j].Location=new Point(parinte.parinte.parinte.alarme[j].Location.X, parinte.parinte.parinte.alarme[j].Location.Y - 25);
										parinte.parinte.parinte.alarme[j].nrc.Text = (int.Parse(parinte.parinte.parinte.alarme[j].nrc.Text) - 1).ToString();
										}
									parinte.parinte.parinte.alarme[parinte.parinte.parinte.nral - 1] = null;
									parinte.parinte.parinte.nral -- ;
									parinte.parinte.parinte.alarms.ResumeLayout();
									}
						MessageBox.Show("Alarma a fost pasata dispecerului " + lstdisp.Items[lstdisp.CheckedIndices[0]].SubItems[0].Text);
						}
					// Reached for any reply without "Eroare", whether or not it began with "OK".
					Close();
					}
				}
			}

        /// <summary>
        /// Clears the Geo column, then reads geocar lines of the form "name\tg1;g2;...". When the
        /// chosen geofence is at position j, rank j+1 goes to the first list row with that name.
        /// For "d1\tzA;zB" with zB chosen, d1 gets "2". Every line needs a tab.
        /// </summary>
        private void geofs_SelectedIndexChanged(object sender, System.EventArgs e)
        {
					if(geofs.Text.Length > 0 && geocar.Length > 0)
					{
						for(int k=0;k<lstdisp.Items.Count;k++) lstdisp.Items[k].SubItems[3].Text = "";
						string[] linies = geocar.Split('\n');
						for(int i=0; i< linies.Length; i++)
						{
							string[] info = linies[i].Split('\t');
							string[] aux  = info[1].Split(';');
								
							for(int j=0; j< aux.Length;j++)
							{
							 if(aux[j] == geofs.Text)
							 {
								for(int k=0;k<lstdisp.Items.Count;k++)
								{								
									if(lstdisp.Items[k].SubItems[0].Text == info[0])
									{
										lstdisp.Items[k].SubItems[3].Text = (j+1).ToString();
										break;
									}
								}
							 }
						 }
						}
					}
        }
	}
}
