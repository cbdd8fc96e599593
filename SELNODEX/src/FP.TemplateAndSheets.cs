/*
 * Builds daily route sheets from tab-separated templates and marks zone assignments in geofencing
 * files. alege_Click fills listView1 from a stored template or seeds it from clienti.txt, and
 * save1_Click writes it back. genereaza_Click loads a template into the editable list and
 * listView2 and stores their row mapping in indici; button2_Click needs that mapping to copy the
 * edits back before it writes the day's sheet and zone list. ProcessDirectory walks a folder tree
 * and appends matching paths and data to the shared georeze and georezeh strings, which
 * button2_Click clears before each use. Template and sheet rows hold fifteen tab-separated fields.
 */
using System;
using System.Windows.Forms;
using System.IO;

using SMK_Colections;
using Joaqs.UI;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for FP.
	/// </summary>
	public partial class FP : System.Windows.Forms.Form
	{
		/// <summary>
		/// alege_Click branches on this button's text: "SET" locks cbxSablon1 and fills listView1,
		/// and "OTHER" unlocks it and clears the list.
		/// </summary>
		private Joaqs.UI.XpButton alege;
		internal SMK_EditListView listView1;
		private System.Windows.Forms.ComboBox cbxSablon1;
		/// <summary>
		/// Editable copy of the loaded template. Its row i is copied into the listView2 row whose
		/// index is the i-th entry of indici.
		/// </summary>
		internal SMK_EditListView smK_EditListView1;
		/// <summary>
		/// The year, month and day of this value name the sheet file under SELNODEX.
		/// </summary>
		private System.Windows.Forms.DateTimePicker dtpData;
		private System.Windows.Forms.ComboBox cbxSablon2;
		/// <summary>
		/// Holds the full sheet that button2_Click writes, one row per template line.
		/// </summary>
		internal System.Windows.Forms.ListView listView2;
		/// <summary>
		/// Each item is a tab-separated line. Column 0 is grouped by column 1, a zone key of the
		/// form folder~name.
		/// </summary>
		private System.Windows.Forms.ListBox lb_zonefoi;
		/// <summary>
		/// Reads fixed offsets of a yyyy-MM-dd string. The separators are not checked, and text
		/// shorter than ten characters throws.
		/// </summary>
		internal DateTime StringMySQLToDate(string text)
		{
			return new DateTime(int.Parse(text.Substring(0,4)),int.Parse(text.Substring(5,2)),int.Parse(text.Substring(8,2)));
		}
		/// <summary>
		/// Extends StringMySQLToDate with hour, minute and second at offsets 11, 14 and 17, as in
		/// yyyy-MM-dd HH:mm:ss.
		/// </summary>
		internal DateTime StringMySQLToDateTime(string text)
		{
			return new DateTime(int.Parse(text.Substring(0,4)),int.Parse(text.Substring(5,2)),int.Parse(text.Substring(8,2)),int.Parse(text.Substring(11,2)),int.Parse(text.Substring(14,2)),int.Parse(text.Substring(17,2)));
		}
		/// <summary>
		/// Drops the time of day before subtracting, so 23:59 on one day to 00:01 on the next gives
		/// 1. The result is negative when to is earlier than from.
		/// </summary>
		internal int day_interval(DateTime from,DateTime to)
		{
			TimeSpan interval=new DateTime(to.Year,to.Month,to.Day,0,0,0).Subtract(new DateTime(from.Year,from.Month,from.Day,0,0,0));
			return (int)(Math.Floor(interval.TotalDays));
		}
		/// <summary>
		/// Converts text like "1g30m15s" to seconds: 1*3600 + 30*60 + 15 = 5415. Only the first g,
		/// m and s are located.
		/// </summary>
		internal double gmstoseconds(string gms)
		{
			// Needs at least one character before g, m after g, at least one character between m
			// and s, and s as the last character.
			if(gms.IndexOf("g")>0 && gms.IndexOf("m")>gms.IndexOf("g") && gms.IndexOf("s")>gms.IndexOf("m")+1 && gms.Length==gms.IndexOf("s")+1)
			{
				try
				{
					return double.Parse(gms.Substring(0,gms.IndexOf("g")))*3600+double.Parse(gms.Substring(gms.IndexOf("g")+1,gms.IndexOf("m")-gms.IndexOf("g")-1))*60+double.Parse((gms.Substring(gms.IndexOf("m")+1)).Replace("s",""));
				}
				catch
				{
					// A parse failure also yields 0, so 0 cannot tell a zero duration from bad
					// input. double.Parse follows the current culture's decimal separator.
					return 0;
				}
			}
			else return 0;
		}
		/// <summary>
		/// Collects files under targetDirectory and its subfolders into georeze (paths or names)
		/// and georezeh (data). Within one call the two lists stay index-aligned for the mas and FP
		/// modes.
		/// </summary>
		public void ProcessDirectory(string targetDirectory,string tip,string masina) 
		{
			string filesh="";
			string filese="";
			// Process the list of files found in the directory.
			DirectoryInfo di=new DirectoryInfo(targetDirectory);
			// The FP mode also scans .mas files.
			System.IO.FileInfo[] fileEntries = di.GetFiles("*."+(tip=="FP"?"mas":tip));
			for(int i=0;i<fileEntries.Length;i++)
			{
				System.IO.FileInfo entry=fileEntries[i];
				switch(tip)
				{
					case "mas":
						bool ok=false;
						System.IO.StreamReader file=System.IO.File.OpenText(Convert.ToString(entry.Directory)+System.IO.Path.DirectorySeparatorChar+entry.Name);
						string line;
						while((line=file.ReadLine())!=null)
						{
							// Matches the first tab field against masina, ignoring hyphens and
							// case.
							if((line.Split("\t"[0])[0]).Replace("-","").ToLower()==masina.Replace("-","").ToLower())
							{
								// Records the .tif beside the matching .mas. Every ".mas" in the
								// name is replaced.
								filesh+=(filesh.Length>0?";":"")+Convert.ToString(entry.Directory)+System.IO.Path.DirectorySeparatorChar+entry.Name.Replace(".mas",".tif");
								ok=true;
								break;
							}
						}
						file.Close();
						if(ok)
						{
							// The companion .txt must exist. Only the text after the last ';' of
							// its first line is kept, or the whole line if it has no ';'.
							file=System.IO.File.OpenText(Convert.ToString(entry.Directory)+System.IO.Path.DirectorySeparatorChar+entry.Name.Replace(".mas",".txt"));
							line=file.ReadLine();
							line=line.Substring(line.LastIndexOf(";")+1);
							filese+=(filese.Length>0?";":"")+line;
							file.Close();
						}
						break;
					case "FP":
						ok=false;
						file=System.IO.File.OpenText(Convert.ToString(entry.Directory)+System.IO.Path.DirectorySeparatorChar+entry.Name);
						while((line=file.ReadLine())!=null)
						{
							// A .mas file counts once any line has "FP" as its second tab field.
							if(line.Split("\t"[0]).Length>1 && (line.Split("\t"[0])[1])=="FP")
							{
								filesh+=(filesh.Length>0?";":"")+Convert.ToString(entry.Directory)+System.IO.Path.DirectorySeparatorChar+entry.Name;
								ok=true;
								break;
							}
						}
						file.Close();
						if(ok)
						{
							string filee="";
							file=System.IO.File.OpenText(Convert.ToString(entry.Directory)+System.IO.Path.DirectorySeparatorChar+entry.Name);
							while((line=file.ReadLine())!=null)
							{
								// Lines without a tab are the file's untagged content, joined by
								// commas.
								if(line.Split("\t"[0]).Length==1)
								{
									filee+=(filee.Length>0?",":"")+line.Split("\t"[0])[0];
								}
							}
							file.Close();
							// "~" stands in for a file with no untagged lines, so georezeh keeps
							// one entry per path in georeze.
							filese+=(filese.Length>0?";":"")+(filee.Length>0?filee:"~");
						}
						break;
					case "tif":
						// Records "folder name<TAB>file name without .tif". georezeh is not
						// touched in this mode.
						filesh+=(filesh.Length>0?";":"")+Convert.ToString(entry.Directory).Substring(Convert.ToString(entry.Directory).LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1)+"\t"+entry.Name.Replace(".tif","");
						break;
				}
			}
			// Appends rather than replaces, so callers must clear both fields before a fresh scan.
			if(filesh.Length>0) georeze+=(georeze.Length>0?";":"")+filesh;
			if(filese.Length>0) georezeh+=(georezeh.Length>0?";":"")+filese;
			// Recurse into subdirectories of this directory.
			string[] subdirectoryEntries = Directory.GetDirectories(targetDirectory);
			// Recursion is depth-first, so a folder's entries precede those of its subfolders.
			foreach(string subdirectory in subdirectoryEntries)
				ProcessDirectory(subdirectory,tip,masina);
		}
		/// <summary>
		/// Any change of choice re-arms the button, enabled only for a non-empty name.
		/// </summary>
		private void cbxSablon1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			alege.Text="SET";
			alege.Enabled=cbxSablon1.Text.Length>0;
		}

		private void cbxSablon1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			alege.Text="SET";
			alege.Enabled=cbxSablon1.Text.Length>0;
		}

		/// <summary>
		/// A name matching an existing item loads that template; any other name starts a new one
		/// seeded from clienti.txt.
		/// </summary>
		private void alege_Click(object sender, System.EventArgs e)
		{
			if(alege.Text=="SET")
			{
				cbxSablon1.Enabled=false;
				alege.Text="OTHER";
				bool mod=false;
				for(int i=0;i<cbxSablon1.Items.Count;i++)
					if(cbxSablon1.Text==cbxSablon1.Items[i].ToString())
					{
						mod=true;
						break;
					}
				if(mod)
				{
					System.IO.StreamReader file=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"sabloane"+System.IO.Path.DirectorySeparatorChar+cbxSablon1.Text+".txt");
					string line;
					string[] vect;
					while((line=file.ReadLine())!=null)
					{
						vect=line.Split("\t"[0]);
						// Each template line must have at least fifteen tab fields, or the index
						// throws.
						listView1.Items.Add(new ListViewItem(new string[]{vect[0],vect[1],vect[2],vect[3],vect[4],vect[5],vect[6],vect[7],vect[8],vect[9],vect[10],vect[11],vect[12],vect[13],vect[14]}));
					}
					file.Close();
				}
				else
				{
					System.IO.StreamReader file=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"clienti.txt");
					string line;
					string[] vect;
					while((line=file.ReadLine())!=null)
					{
						vect=line.Split("\t"[0]);
						// Column 7 of a client line is expected as three ';' parts: a label, a
						// start time and an end time.
						string[] rez=vect[7].Split(";"[0]);
						string dsh="08:00:00";
						string dse="20:00:00";
						string down="Nealocat";
						// With any other shape, or if parsing fails, the defaults 08:00:00,
						// 20:00:00 and "Nealocat" stay.
						if(rez.Length==3)
						{
							try
							{
								DateTime rezh=DateTime.Parse(rez[1]);
								DateTime rezs=DateTime.Parse(rez[2]);
								if(rezh<rezs)
								{
									// Truncates the start to its hour and rounds the end up by one
									// hour, so 09:15 to 16:40 becomes 09:00:00 and 17:00:00. An
									// end in the 23rd hour wraps to 00:00:00.
									dsh=(rezh.Hour.ToString().Length==1?"0":"")+rezh.Hour.ToString()+":00:00";
									rezs=rezs.AddHours(1);
									dse=(rezs.Hour.ToString().Length==1?"0":"")+rezs.Hour.ToString()+":00:00";
									down=rez[0];
								}
							}
							catch
							{}
						}
						// Builds the same fifteen-column layout a template uses: client columns
						// 0-2, window and label, placeholders, then client columns 3-6.
						listView1.Items.Add(new ListViewItem(new string[]{vect[0],vect[1],vect[2],dsh,dse,down,"Nealocat","-","-","-","",vect[3],vect[4],vect[5],vect[6]}));
					}
					file.Close();
				}
			}
			else
			{
				// Resets to the initial state. The button stays disabled until a name is typed or
				// picked.
				cbxSablon1.Enabled=true;
				cbxSablon1.Text="";
				alege.Enabled=false;
				alege.Text="SET";
				listView1.Items.Clear();
			}
		}

		/// <summary>
		/// cbxSablon1 stays enabled until SET is pressed, which is why it serves as the "nothing
		/// chosen" test.
		/// </summary>
		private void save1_Click(object sender, System.EventArgs e)
		{
			if(cbxSablon1.Enabled)
				MessageBox.Show("Nu ati ales nici un sablon");
			else
			{
				// Overwrites any template of the same name, one tab-separated line per row.
				System.IO.StreamWriter file=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"sabloane"+System.IO.Path.DirectorySeparatorChar+cbxSablon1.Text+".txt");
				try
				{
					for(int i=0;i<listView1.Items.Count;i++)
					{
						file.WriteLine(listView1.Items[i].SubItems[0].Text+"\t"+listView1.Items[i].SubItems[1].Text+"\t"+listView1.Items[i].SubItems[2].Text+"\t"+listView1.Items[i].SubItems[3].Text+"\t"+listView1.Items[i].SubItems[4].Text+"\t"+listView1.Items[i].SubItems[5].Text+"\t"+listView1.Items[i].SubItems[6].Text+"\t"+listView1.Items[i].SubItems[7].Text+"\t"+listView1.Items[i].SubItems[8].Text+"\t"+listView1.Items[i].SubItems[9].Text+"\t"+listView1.Items[i].SubItems[10].Text+"\t"+listView1.Items[i].SubItems[11].Text+"\t"+listView1.Items[i].SubItems[12].Text+"\t"+listView1.Items[i].SubItems[13].Text+"\t"+listView1.Items[i].SubItems[14].Text);
						file.Flush();
					}
				}
				finally
				{
					if (file!= null) ((IDisposable)file).Dispose();
				}
				// A new name is added to both combo boxes so it can be generated from without
				// restarting.
				bool mod=true;
				for(int i=0;i<cbxSablon1.Items.Count;i++)
					if(cbxSablon1.Text==cbxSablon1.Items[i].ToString())
					{
						mod=false;
						break;
					}
				if(mod)
				{
					cbxSablon1.Items.Add(cbxSablon1.Text);
					cbxSablon2.Items.Add(cbxSablon1.Text);
				}
				MessageBox.Show("Sablonul a fost salvat");
			}
		}

		/// <summary>
		/// Loads the chosen template for the date in dtpData, unless that day's sheet already
		/// exists.
		/// </summary>
		private void genereaza_Click(object sender, System.EventArgs e)
		{
			if(cbxSablon2.Text.Length<1)
			{
				System.Windows.Forms.MessageBox.Show("Nu ati ales nici un sablon!");
				return;
			}
			int[] modtrim={dtpData.Value.Year,dtpData.Value.Month,dtpData.Value.Day};
			// Each day gets one sheet at SELNODEX\year\month\day.txt; an existing file blocks
			// generating again.
			if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"SELNODEX"+System.IO.Path.DirectorySeparatorChar+modtrim[0].ToString()+System.IO.Path.DirectorySeparatorChar+modtrim[1].ToString()+System.IO.Path.DirectorySeparatorChar+modtrim[2].ToString()+".txt"))
			{
				System.Windows.Forms.MessageBox.Show("Foaia de parcurs din data aleasa a fost deja generata");
				return;
			}
			// Both lists are cleared and refilled with identical rows from the template.
			smK_EditListView1.Items.Clear();
			listView2.Items.Clear();
			System.IO.StreamReader file=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"sabloane"+System.IO.Path.DirectorySeparatorChar+cbxSablon2.Text+".txt");
			string line;
			string[] vect;
			while((line=file.ReadLine())!=null)
			{
				vect=line.Split("\t"[0]);
				smK_EditListView1.Items.Add(new ListViewItem(new string[]{vect[0],vect[1],vect[2],vect[3],vect[4],vect[5],vect[6],vect[7],vect[8],vect[9],vect[10],vect[11],vect[12],vect[13],vect[14]}));
				listView2.Items.Add(new ListViewItem(new string[]{vect[0],vect[1],vect[2],vect[3],vect[4],vect[5],vect[6],vect[7],vect[8],vect[9],vect[10],vect[11],vect[12],vect[13],vect[14]}));
			}
			file.Close();
			// indici lists the listView2 row indices joined by "~", for example "0~1~2" for three
			// rows, or "" for none.
			indici="";
			for(int i=0;i<listView2.Items.Count;i++)  indici+="~"+i.ToString();
			if(indici.Length>1)		 indici=indici.Substring(1);
		}
		private void button2_Click(object sender, System.EventArgs e)
		{
			if(smK_EditListView1.Items.Count<1)
			{
				System.Windows.Forms.MessageBox.Show("Nu aveti nici un punct in lista!");
				return;
			}
			// Copies edited cells back by position. This depends on indici and both lists coming
			// from the same genereaza_Click run.
			int[] modtrim={dtpData.Value.Year,dtpData.Value.Month,dtpData.Value.Day};
			string[] nrpoz=indici.Split("~"[0]);
			for(int i=0;i<nrpoz.Length;i++)
				for(int j=0;j<listView2.Columns.Count;j++)
					listView2.Items[int.Parse(nrpoz[i])].SubItems[j].Text=smK_EditListView1.Items[i].SubItems[j].Text;
			// Creates SELNODEX\year and then SELNODEX\year\month before the day file is written.
			if(!System.IO.Directory.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"SELNODEX"+System.IO.Path.DirectorySeparatorChar+modtrim[0].ToString()))
				System.IO.Directory.CreateDirectory(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"SELNODEX"+System.IO.Path.DirectorySeparatorChar+modtrim[0].ToString());
			if(!System.IO.Directory.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"SELNODEX"+System.IO.Path.DirectorySeparatorChar+modtrim[0].ToString()+System.IO.Path.DirectorySeparatorChar+modtrim[1].ToString()))
				System.IO.Directory.CreateDirectory(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"SELNODEX"+System.IO.Path.DirectorySeparatorChar+modtrim[0].ToString()+System.IO.Path.DirectorySeparatorChar+modtrim[1].ToString());
			// Overwrites the day file. The existence check happens only in genereaza_Click.
			System.IO.StreamWriter file=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"SELNODEX"+System.IO.Path.DirectorySeparatorChar+modtrim[0].ToString()+System.IO.Path.DirectorySeparatorChar+modtrim[1].ToString()+System.IO.Path.DirectorySeparatorChar+modtrim[2].ToString()+".txt");
			try
			{
				for(int i=0;i<listView2.Items.Count;i++)
				{
					file.WriteLine(listView2.Items[i].SubItems[0].Text+"\t"+listView2.Items[i].SubItems[1].Text+"\t"+listView2.Items[i].SubItems[2].Text+"\t"+listView2.Items[i].SubItems[3].Text+"\t"+listView2.Items[i].SubItems[4].Text+"\t"+listView2.Items[i].SubItems[5].Text+"\t"+listView2.Items[i].SubItems[6].Text+"\t"+listView2.Items[i].SubItems[7].Text+"\t"+listView2.Items[i].SubItems[8].Text+"\t"+listView2.Items[i].SubItems[9].Text+"\t"+listView2.Items[i].SubItems[10].Text+"\t"+listView2.Items[i].SubItems[11].Text+"\t"+listView2.Items[i].SubItems[12].Text+"\t"+listView2.Items[i].SubItems[13].Text+"\t"+listView2.Items[i].SubItems[14].Text);
					file.Flush();
				}
			}
			finally
			{
				if (file!= null) ((IDisposable)file).Dispose();
			}
			string zoneh="";
			// day_gen.txt receives each zone line verbatim, while zoneh collects the distinct
			// non-empty zone keys, separated by '\n'.
			System.IO.StreamWriter file2=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"SELNODEX"+System.IO.Path.DirectorySeparatorChar+modtrim[0].ToString()+System.IO.Path.DirectorySeparatorChar+modtrim[1].ToString()+System.IO.Path.DirectorySeparatorChar+modtrim[2].ToString()+"_gen.txt");
			try
			{
				for(int i=0;i<lb_zonefoi.Items.Count;i++)
				{
					file2.WriteLine(lb_zonefoi.Items[i].ToString());
					file2.Flush();
					// Adds column 1 of each zone line to zoneh once. The test compares whole
					// entries, and an empty value is skipped.
					string zk=lb_zonefoi.Items[i].ToString().Split("\t"[0])[1];
					if(zk.Length>0 && Array.IndexOf(zoneh.Split('\n'),zk)<0)
					{
						if(zoneh.Length==0)
							zoneh=lb_zonefoi.Items[i].ToString().Split('\t')[1];
						else zoneh+="\n"+lb_zonefoi.Items[i].ToString().Split('\t')[1];
					}
				}
			}
			finally
			{
				if (file2!= null) ((IDisposable)file2).Dispose();
			}

			// Cleared because ProcessDirectory appends to these fields.
			georeze="";
			georezeh="";
			string[] _georeze=new string[0],_georezeh=new string[0];
			// Finds every geofencing .mas holding FP-tagged lines, together with its untagged
			// lines.
			ProcessDirectory(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing","FP","");
			if(georeze.Length>0)
			{
				_georeze=georeze.Split(';');
				_georezeh=georezeh.Split(';');
				for(int i=0;i<_georeze.Length;i++)
				{
					// Rewrites the file with only its untagged lines, removing older FP lines. An
					// entry of two characters or fewer, including the "~" placeholder, leaves the
					// file as it was.
					if(_georezeh[i].Length>2)
					{
						string[] ul=_georezeh[i].Split(',');
						System.IO.StreamWriter file1=System.IO.File.CreateText(_georeze[i]);
						try
						{
							for(int j=0;j<ul.Length;j++)
							{
								file1.WriteLine(ul[j]);
								file1.Flush();
							}
						}
						finally
						{
							if (file1!= null) ((IDisposable)file1).Dispose();
						}
					}
				}
			}
			// Groups lb_zonefoi values by zone key: row 0 of mat holds the key, and row 1 holds
			// the column 0 values joined by tabs.
			if(zoneh.Length>0)
			{
				string[] _zoneh=zoneh.Split('\n');
				string[,] mat=new string[2,_zoneh.Length];
				for(int i=0;i<_zoneh.Length;i++)
				{
					mat[0,i]=_zoneh[i];
					mat[1,i]="";
					for(int j=0;j<lb_zonefoi.Items.Count;j++)
					{
						if(_zoneh[i]==lb_zonefoi.Items[j].ToString().Split('\t')[1])
						{
							if(mat[1,i].Length==0)
							{
								mat[1,i]=lb_zonefoi.Items[j].ToString().Split('\t')[0];
							}
							else mat[1,i]=mat[1,i]+"\t"+lb_zonefoi.Items[j].ToString().Split('\t')[0];
						}
					}
				}
				for(int i=0;i<_zoneh.Length;i++)
				{
					// The key's part before '~' names the geofencing subfolder and the part after
					// it the .mas file. A key without '~' throws, and keys with no such file are
					// skipped.
					if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+mat[0,i].Split('~')[0]+System.IO.Path.DirectorySeparatorChar+mat[0,i].Split('~')[1]+".mas"))
					{
						string text="";
						System.IO.StreamReader file1=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+mat[0,i].Split('~')[0]+System.IO.Path.DirectorySeparatorChar+mat[0,i].Split('~')[1]+".mas");
						string line;
						while((line=file1.ReadLine())!=null)
						{
							// Keeps only untagged lines, so FP lines written earlier are not
							// duplicated.
							if(line.Split('\t').Length==1)
							{
								if(text.Length==0) text=line;
								else text=text+"\r\n"+line;
							}
						}
						file1.Close();
						if(text.Length==0)
						{
							// Turns each grouped value into a "value<TAB>FP" line, so "A<TAB>B"
							// becomes "A<TAB>FP", CRLF, "B<TAB>FP".
							text=mat[1,i].Replace("\t","\tFP\r\n")+"\tFP";
						}
						else
						{
							text=text+"\r\n"+mat[1,i].Replace("\t","\tFP\r\n")+"\tFP";
						}
						// Replaces the .mas with its untagged lines followed by the new FP lines.
						System.IO.StreamWriter file3=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+mat[0,i].Split('~')[0]+System.IO.Path.DirectorySeparatorChar+mat[0,i].Split('~')[1]+".mas");
						try
						{
							file3.Write(text);
							file3.Flush();
						}
						finally
						{
							if (file3!= null) ((IDisposable)file3).Dispose();
						}
					}
				}
			}

			MessageBox.Show("Foaia de parcurs a fost salvata");
		}
	}
}
