/*
 * Loads a car, group, subgroup and company hierarchy from temp/cars.txt and a diagnostic code
 * table from temp/obd.txt into hidden ListViews when the form is built. Those lists then drive the
 * group and subgroup combo boxes, which fill the checkable car list. The Get button reads each
 * checked car's daily log files under date/ for every day in the chosen range and keeps the lines
 * inside the range. It then turns the code=value items in each line's info text into extra columns
 * of the result grid. The parameter combo box, filled by that pass, picks the column used by the
 * details box, by the chart-and-map page written to temp/grafobd.html, and by the integrated air
 * total. setlanguage and setpagelang rename visible text from tab-separated files under config,
 * and ProcessControls walks the control tree to do the renaming.
 */
using System;
using System.IO;
using System.ComponentModel; 
using System.Drawing; 
using System.Data; 
using System.Windows.Forms; 
namespace SELNODEX
{
	/// <summary>
	/// Form that lists the daily position and diagnostic logs of the chosen vehicles over a date
	/// range. It also shows one parameter's details, charts it on a map page, and sums the air
	/// reading into a consumption estimate.
	/// </summary>
	public class OBD : System.Windows.Forms.Form
	{

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// Result grid. Columns 0 to 4 are car, moment, latitude, longitude and raw info. Columns
		/// from 5 on are added per parameter by xpButton1_Click, and every later lookup finds them
		/// by header text, not by position.
		/// </summary>
		internal System.Windows.Forms.ListView lst_rez;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		/// <summary>
		/// Hidden company list of "id" and "name" rows, filled from the last section of cars.txt.
		/// </summary>
		internal System.Windows.Forms.ListView firme;
		private System.Windows.Forms.ColumnHeader columnHeader91;
		private System.Windows.Forms.ColumnHeader columnHeader92;
		internal System.Windows.Forms.ListView lst_grupuri;
		private System.Windows.Forms.ColumnHeader columnHeader81;
		private System.Windows.Forms.ColumnHeader columnHeader82;
		/// <summary>
		/// Car list. Subitem 0 is the car name and subitem 1 is the ';'-wrapped list of its group
		/// names, computed in the constructor.
		/// </summary>
		internal System.Windows.Forms.ListView lst_masini;
		private System.Windows.Forms.ColumnHeader columnHeader83;
		private System.Windows.Forms.ColumnHeader columnHeader84;
		/// <summary>
		/// Hidden pairs of group id and subgroup id. This is the only link between groups and
		/// subgroups.
		/// </summary>
		internal System.Windows.Forms.ListView grupuri_subgrupuri;
		private System.Windows.Forms.ColumnHeader columnHeader85;
		private System.Windows.Forms.ColumnHeader columnHeader86;
		/// <summary>
		/// Hidden pairs of subgroup id and car name. This is the only link from a car to its
		/// subgroups.
		/// </summary>
		internal System.Windows.Forms.ListView subgrupuri_masini;
		private System.Windows.Forms.ColumnHeader columnHeader87;
		private System.Windows.Forms.ColumnHeader columnHeader88;
		/// <summary>
		/// Hidden subgroup rows of id and display name. The subgroup combo box shows the names, and
		/// the car queries go back to ids through this list.
		/// </summary>
		internal System.Windows.Forms.ListView lst_subgrupuri;
		private System.Windows.Forms.ColumnHeader columnHeader89;
		private System.Windows.Forms.ColumnHeader columnHeader90;
		/// <summary>
		/// Hidden RichTextBox used only to load cars.txt as plain text so the constructor can slice
		/// its Text.
		/// </summary>
		internal System.Windows.Forms.RichTextBox container;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label58;
		private System.Windows.Forms.ComboBox subgrup2;
		private System.Windows.Forms.ComboBox grup2;
		internal Joaqs.UI.XpDateTimePicker pozstatto;
		/// <summary>
		/// Checkable car list. Subitem 0 is the name as listed, and subitem 1 (a column of width 0)
		/// is that name lower-cased with '-' removed. Get uses subitem 0 and builds the file name
		/// from it again.
		/// </summary>
		internal System.Windows.Forms.ListView points_car2;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.CheckBox checkBox3;
		private System.Windows.Forms.Label label4;
		internal Joaqs.UI.XpDateTimePicker pozstatfrom;
		private System.Windows.Forms.Label label120;
		private System.Windows.Forms.Label label119;
		private Joaqs.UI.XpButton xpButton1;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private Joaqs.UI.XpButton xpButton2;
		/// <summary>
		/// Filled only by Get, with one entry per parameter column in the same order. Its Text is
		/// matched against lst_rez headers and against coduri display names.
		/// </summary>
		private Joaqs.UI.XpComboBox parametri;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Hidden code table. Its columns come from the header line of obd.txt, and matching
		/// elsewhere uses subitem 0 as the code and subitem 1 as the display name.
		/// </summary>
		internal System.Windows.Forms.ListView coduri;
		private Joaqs.UI.XpButton xpButton3;
		private Joaqs.UI.XpButton xpButton4;
		

		private System.ComponentModel.IContainer components = null;

		
		/// <summary>
		/// Language name read by setlanguage(0, ...). The value "romana" skips every translation
		/// pass.
		/// </summary>
		internal string limbaj = "romana";
		/// <summary>
		/// Language number found in limbaje.txt. A value of 0 makes setpagelang return its input
		/// unchanged and stops the menu pass in setlanguage.
		/// </summary>
		internal int index_limbaj = 0;
		/// <summary>
		/// Owner form that supplies the date-string conversions, the coordinate parser ll_s and the
		/// map key cheie.
		/// </summary>
		internal Form1 parinte = null;
		/// <summary>
		/// Group entries as "id;third field", kept index-aligned with grup2.Items. The handlers use
		/// grup2.SelectedIndex to look up a group's id here.
		/// </summary>
		internal string[] ggdd = null;

		/// <summary>
		/// The constructor builds the controls and then fills every hidden lookup list, so the
		/// combo box handlers and Get depend on it finishing.
		/// </summary>
		public OBD(Form1 parinte)
		{

			InitializeComponent();
			this.parinte = parinte;
			grup2.Items.Clear();
			// The path is built from the current working directory, so the temp folder must sit
			// under whatever directory the process was started in.
			container.LoadFile(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"cars.txt",RichTextBoxStreamType.PlainText);
			// The +6 skips the six characters of "<body>" itself. All later parsing works on the
			// text after the first such tag.
			string gg=container.Text.Substring(container.Text.IndexOf("<body>")+6);
			// If no "<br>" appears past the start of the body, the body is taken as a message and
			// shown, and the form stays unfilled.
			if(gg.IndexOf("<br>")<1)
			{
				MessageBox.Show(gg.Replace("</body></html>",""));
				return;
			}
			// This splits the body into sections in a fixed order: ff[0] cars, ff[1] groups, ff[2]
			// subgroups, ff[3] group-subgroup pairs, ff[4] subgroup-car pairs and ff[5] companies.
			// "<br>Subgrupuri-Masini<br>" must be replaced before "Masini<br>", or the shorter
			// marker would eat its tail. The leftover "<br>" become tabs only after every section
			// marker is gone.
			gg=gg.Substring(0,gg.IndexOf("</body>")).Replace("<br>Firme<br>","\n").Replace("<br>Subgrupuri-Masini<br>","\n").Replace("Masini<br>","").Replace("<br>Grupuri<br>","\n").Replace("<br>Grupuri-Subgrupuri<br>","\n").Replace("<br>Subgrupuri<br>","\n").Replace("<br>","\t");
			string[] ff=gg.Split('\n'),hh,ll,mm,qq;
			string grp,denumiri;
			int i,j,k,l,m;
			lst_masini.Items.Clear();
			// Every tab-separated piece of the car section becomes a car row, with an empty second
			// cell that the group-name loop below fills in.
			foreach(string s in ff[0].Split('\t'))
				lst_masini.Items.Add(new ListViewItem(new string[]{s,""}));
			gg="";
			// A group entry needs a ';' after position 0. Field 0 is the id, field 1 the shown
			// name and field 2 the kept third field. For "5;North;x", grup2 gets "North" and ggdd
			// gets "5;x".
			foreach(string s in ff[1].Split('\t'))
				if(s.IndexOf(";")>0)
				{
					hh=s.Split(';');
					grup2.Items.Add(hh[1]);
					// ggdd holds "id;third field" for each group, at the same index as the group's
					// name in grup2. "Toate" is added after this, so its index has no ggdd entry.
					gg+=((gg.Length>0?"\t":"")+hh[0]+';'+hh[2]);
				}
			ggdd=gg.Split('\t');
			grup2.Items.Add("Toate");
			grup2.Text="Toate";
			
			
			lst_subgrupuri.Items.Clear();
			// Subgroup rows and both pair lists are split at the first ';' only, so the second
			// cell keeps any further ';'. Pieces with no ';', or with ';' first, are dropped.
			foreach(string s in ff[2].Split('\t'))
				if(s.IndexOf(";")>0)
					lst_subgrupuri.Items.Add(new ListViewItem(new string[]{s.Substring(0,s.IndexOf(";")),s.Substring(s.IndexOf(";")+1)}));
			grupuri_subgrupuri.Items.Clear();
			foreach(string s in ff[3].Split('\t'))
				if(s.IndexOf(";")>0)
					grupuri_subgrupuri.Items.Add(new ListViewItem(new string[]{s.Substring(0,s.IndexOf(";")),s.Substring(s.IndexOf(";")+1)}));
			subgrupuri_masini.Items.Clear();
			foreach(string s in ff[4].Split('\t'))
				if(s.IndexOf(";")>0)
					subgrupuri_masini.Items.Add(new ListViewItem(new string[]{s.Substring(0,s.IndexOf(";")),s.Substring(s.IndexOf(";")+1)}));
			firme.Items.Clear();
			hh=ff[5].Split('\t');
			// The last tab-separated piece of the company section is never read.
			for(i=0;i<hh.Length-1;i++)
				if(hh[i].IndexOf(";")>0)
					firme.Items.Add(new ListViewItem(new string[]{hh[i].Substring(0,hh[i].IndexOf(";")),hh[i].Substring(hh[i].IndexOf(";")+1)}));

			// For each car this builds three ';'-wrapped lists in turn: its distinct subgroup ids,
			// the distinct group ids holding those subgroups, and the names of those groups. A
			// value is appended only if removing ";value;" leaves the length unchanged, which
			// means it is not there yet. Example: a car in subgroups 3 and 7, both under group 1
			// named "North", gives gg=";3;7;", grp=";1;" and denumiri=";North;".
			for(i=0;i<lst_masini.Items.Count;i++)
			{
				gg=";";
				grp=";";
				denumiri=";";
				for(j=0;j<subgrupuri_masini.Items.Count;j++)
					if(lst_masini.Items[i].SubItems[0].Text==subgrupuri_masini.Items[j].SubItems[1].Text)
						gg+=(gg.Replace(";"+subgrupuri_masini.Items[j].SubItems[0].Text+";","").Length==gg.Length?subgrupuri_masini.Items[j].SubItems[0].Text+";":"");
				// Anything longer than ";x;" holds at least one id. Stripping the outer ';' leaves
				// a plain ';' list.
				if(gg.Length>2)
				{
					ll=gg.Substring(1,gg.Length-2).Split(';');
					for(j=0;j<ll.Length;j++)
					{
						for(k=0;k<grupuri_subgrupuri.Items.Count;k++)
							if(ll[j]==grupuri_subgrupuri.Items[k].SubItems[1].Text)
								grp+=(grp.Replace(";"+grupuri_subgrupuri.Items[k].SubItems[0].Text+";","").Length==grp.Length?grupuri_subgrupuri.Items[k].SubItems[0].Text+";":"");
					}
				}
				if(grp.Length>2)
				{
					mm=grp.Substring(1,grp.Length-2).Split(';');
					for(j=0;j<mm.Length;j++)
					{
						for(k=0;k<ggdd.Length;k++)
							if(mm[j]==ggdd[k].Split(';')[0])
								denumiri+=(denumiri.Replace(";"+grup2.Items[k].ToString()+";","").Length==denumiri.Length?grup2.Items[k].ToString()+";":"");
					}
				}
				// A car with no subgroup keeps the single ";" its list started with.
				lst_masini.Items[i].SubItems[1].Text=denumiri;
			}
			if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"obd.txt"))
			{
				m=0;
				// The first line of obd.txt gives the column headers and every later line is one
				// code row. The rest of the form reads subitem 0 as the code, 1 as the display
				// name, and 3 to 8 as type, min, max, step, unit and description.
				StreamReader  dd=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"obd.txt");
				string  dk;
				qq=null;
				
				while((dk=dd.ReadLine())!=null)
				{
					qq=dk.Split('\t');
					// Only the first line adds columns, each 60 wide. The columns are created
					// before any row so that every row's cells line up under them.
					if(m==0)
					{
						m=1;
						for(l=0;l<qq.Length;l++)
						{
							coduri.Columns.Add(qq[l],60);
						}
					}
					else
					{
						// Each later line becomes a row exactly as split. A line with fewer fields
						// than the header gives a row with fewer cells.
						coduri.Items.Add(new ListViewItem(qq));
					}
				}
			}

		}
		



		/// <summary>
		/// This walks the control tree recursively. It replaces every control text, menu item text
		/// and ListView column header that equals oldt exactly.
		/// </summary>
		public void ProcessControls(Control ctrl,string oldt,string newt)
		{
			// The root control is tested too, so calling this on the form also renames the form's
			// caption.
			if ( ctrl.Text == oldt )
			{
				ctrl.Text = newt;
			}

			foreach ( Control child in ctrl.Controls )
			{
				if ( child.Text == oldt )
				{
					child.Text = newt;
				}
				// Children are picked out by their type name in lower case. A MenuStrip passes its
				// items to SetToolStripItems, and a ListView has its column headers renamed, which
				// are not controls.
				if ( child.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
				{
					SetToolStripItems(((MenuStrip)child).Items,oldt,newt);
				}
				if ( child.GetType().ToString().ToLower().IndexOf("listview")>=0)
				{
					foreach(ColumnHeader c2 in ((ListView)child).Columns)
					{
						if(c2.Text==oldt)
						{
							c2.Text=newt;
						}
					}
				}
				// The walk recurses into each child so that controls nested in panels are reached.
				// A child's own text is therefore tested both here and again at the top of the
				// recursive call.
				ProcessControls( child ,oldt,newt );
			}
		}



		/// <summary>
		/// This recurses into submenus. Only ToolStripMenuItem entries are renamed, and other item
		/// kinds are skipped.
		/// </summary>
		private void SetToolStripItems(System.Windows.Forms.ToolStripItemCollection dropDownItems,string oldt,string newt)
		{
			try
			{
				// Items are walked as object so that separators and other item kinds are skipped
				// by the 'as' cast and do not throw.
				foreach ( object child in dropDownItems )
				{
					System.Windows.Forms.ToolStripMenuItem menuItem = child as System.Windows.Forms.ToolStripMenuItem;
					if ( menuItem != null )
					{
						if ( menuItem.Text == oldt )
						{
							menuItem.Text = newt;
						}
						if ( menuItem.HasDropDownItems )
						{
							SetToolStripItems( menuItem.DropDownItems ,oldt,newt);
						}
					}
				}
			}
			catch ( System.Exception ex )
			{
				// Any exception stops the rest of this collection's walk and is reported in a
				// message box rather than passed to the caller.
				MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// This returns the column indlim of the first webmen.txt row whose first column matches
		/// textul, ignoring case. Index 0 or a missing file returns textul unchanged.
		/// </summary>
		internal string setpagelang(string textul,int indlim)
		{
			string rez=textul;
			if(indlim>0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"webmen.txt"))
			{
				StreamReader  dd=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"webmen.txt");
				string  dk;
				string[] tstr=null;
				while((dk=dd.ReadLine())!=null)
				{
					tstr=dk.Split('\t');
					// Matching ignores case, and the first matching row wins. The file is reopened
					// and read from the start on every call.
					if(textul.ToLower()==tstr[0].ToLower())
					{
						rez=tstr[indlim];
						break;
					}
				}
				dd.Close();
			}
			return rez;
		}

		
	
		/// <summary>
		/// tip 0 reads the saved language and translates from the base column. Any other tip
		/// translates from oldL to newL. In meniu.txt, column 3 is the base text and language n
		/// sits at column n+3.
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			if(tip==0)//name is setari_curente.txt
			{
				if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					StreamReader  dd=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt");
					string  dk;
					while((dk=dd.ReadLine())!=null)
					{
						// A line is used only if it starts with "Limbaj:" and is longer than 8
						// characters. The text after the 7-character prefix is trimmed of spaces
						// and tabs, so "Limbaj:\tenglish" gives "english".
						if(dk.IndexOf("Limbaj:")==0 && dk.Length>8)
						{
							limbaj=dk.Substring(7).Trim().Trim('\t');
							if(limbaj!="romana")
							{
								if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									StreamReader  dd1=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
									string  dk1=null;
									string[] tstr1=null;
									while((dk1=dd1.ReadLine())!=null)
									{
										tstr1=dk1.Split('\t');
										// Rows in limbaje.txt are "number<TAB>name". The number
										// read here picks the meniu.txt column for this language.
										if(tstr1.Length>1 && tstr1[1]==limbaj)
										{
											// Index 0 here means no match was found. The menu pass
											// below is then skipped.
											index_limbaj=int.Parse(tstr1[0]);
											break;
										}
									}
									dd1.Close();
								}
								if(index_limbaj>0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt"))
								{
									StreamReader  dd1=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
									string  dk1=null;
									string[] tstr1=null;
									while((dk1=dd1.ReadLine())!=null)
									{
										tstr1=dk1.Split('\t');
										// Only rows that reach column index_limbaj+3 are used.
										// Example: index 2 renames every control text equal to
										// column 3 into the text of column 5.
										if(tstr1.Length>index_limbaj+3)
											ProcessControls(this,tstr1[3],tstr1[index_limbaj+3]);
									}
									dd1.Close();
								}
							}
						}
					}
					dd.Close();
				}
			}
			else//schimbare limba
			{
				// Asking for the same language as the current one does nothing.
				if(oldL!=newL)
				{
					if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						StreamReader  dd=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
						string  dk;
						string[] tstr=null;
						int l1=-1,l2=-1;
						while((dk=dd.ReadLine())!=null)
						{
							tstr=dk.Split('\t');
							// With else-if, a row is tested for newL only when it did not match
							// oldL. Since the two names differ here, each row can match at most
							// one of them anyway.
							if(tstr.Length>1 && tstr[1]==oldL)
							{
								l1=int.Parse(tstr[0]);
							}
							else if(tstr.Length>1 && tstr[1]==newL)
							{
								l2=int.Parse(tstr[0]);
							}
						}
						dd.Close();
						// Both languages must be found in limbaje.txt, or nothing is renamed.
						if(l1>=0 && l2>=0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt"))
						{
							StreamReader  dd1=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
							string  dk1;
							string[] tstr1=null;
							while((dk1=dd1.ReadLine())!=null)
							{
								tstr1=dk1.Split('\t');
								// A row is used only if both language columns exist. Every control
								// text equal to the old language's column is replaced by the new
								// language's column.
								if(tstr1.Length>Math.Max(l1,l2)+3)
									ProcessControls(this,tstr1[l1+3],tstr1[l2+3]);
							}
							dd1.Close();
						}
					}
				}
			}
		}

		

		

		/// <summary>
		/// Refills the subgroup box for the chosen group. Ending with "Toate" selected lets the car
		/// list refresh through subgrup2_SelectedIndexChanged.
		/// </summary>
		private void grup2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// An empty selection is ignored, which keeps this from running while the box is being
			// refilled.
			if(grup2.Text.Length<=0)return;
			if(grup2.Text=="Toate")
			{
				subgrup2.Items.Clear();
				subgrup2.Items.Add("Toate");
				subgrup2.Text="Toate";
				return;
			}
			subgrup2.Items.Clear();
			// The group's id comes from ggdd at the selected index. Each subgroup paired with that
			// id adds its display name from lst_subgrupuri.
			for(int i=0;i<grupuri_subgrupuri.Items.Count;i++)
				if(grupuri_subgrupuri.Items[i].SubItems[0].Text==ggdd[grup2.SelectedIndex].Split(';')[0])
				{
					for(int k=0;k<lst_subgrupuri.Items.Count;k++)
						if(grupuri_subgrupuri.Items[i].SubItems[1].Text==lst_subgrupuri.Items[k].SubItems[0].Text)
							subgrup2.Items.Add(lst_subgrupuri.Items[k].SubItems[1].Text);
				}
			subgrup2.Items.Add("Toate");
			subgrup2.Text="Toate";
		}


		/// <summary>
		/// Rebuilds the checkable car list from the current group and subgroup choices. Any earlier
		/// checks are lost because the list is cleared.
		/// </summary>
		private void subgrup2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(subgrup2.Text.Length<=0)return;
			string lstst;
			string[] tstr;
			if(subgrup2.Text=="Toate")
			{
				if(grup2.Text=="Toate")
				{
					// When both boxes are "Toate", every car from lst_masini is listed once, in
					// file order.
					points_car2.Items.Clear();
					for(int j=0;j<lst_masini.Items.Count;j++)
						points_car2.Items.Add(new ListViewItem(new string[]{lst_masini.Items[j].SubItems[0].Text,lst_masini.Items[j].SubItems[0].Text.Replace("-","").ToLower()}));
				}
				else
				{
					// This gathers the distinct cars of every subgroup in the chosen group. Each
					// car is added only if "\tname\t" is not already found in the tab-wrapped
					// list, so a car in two of the group's subgroups appears once.
					lstst="";
					points_car2.Items.Clear();
					for(int i=0;i<grupuri_subgrupuri.Items.Count;i++)
						if(grupuri_subgrupuri.Items[i].SubItems[0].Text==ggdd[grup2.SelectedIndex].Split(';')[0])
						{
							for(int j=0;j<subgrupuri_masini.Items.Count;j++)
								if(subgrupuri_masini.Items[j].SubItems[0].Text==grupuri_subgrupuri.Items[i].SubItems[1].Text)
									lstst+=(("\t"+lstst+"\t").IndexOf("\t"+subgrupuri_masini.Items[j].SubItems[1].Text+"\t")<0?(lstst.Length>0?"\t":"")+subgrupuri_masini.Items[j].SubItems[1].Text:"");
						}
					// If the group has no cars, lstst is empty and the split yields a single empty
					// entry.
					tstr=lstst.Split('\t');
					for(int j=0;j<tstr.Length;j++)
						points_car2.Items.Add(new ListViewItem(new string[]{tstr[j],tstr[j].Replace("-","").ToLower()}));
				}
			}
			else
			{
				// A specific subgroup is matched by its display name within the chosen group. Cars
				// are added once per matching pair, with no duplicate check.
				points_car2.Items.Clear();
				for(int i=0;i<grupuri_subgrupuri.Items.Count;i++)
					if(grupuri_subgrupuri.Items[i].SubItems[0].Text==ggdd[grup2.SelectedIndex].Split(';')[0])
					{
						for(int j=0;j<lst_subgrupuri.Items.Count;j++)
							if(lst_subgrupuri.Items[j].SubItems[1].Text==subgrup2.Text && grupuri_subgrupuri.Items[i].SubItems[1].Text==lst_subgrupuri.Items[j].SubItems[0].Text)
							{
								for(int k=0;k<subgrupuri_masini.Items.Count;k++)
									if(lst_subgrupuri.Items[j].SubItems[0].Text==subgrupuri_masini.Items[k].SubItems[0].Text)
										points_car2.Items.Add(new ListViewItem(new string[]{subgrupuri_masini.Items[k].SubItems[1].Text,subgrupuri_masini.Items[k].SubItems[1].Text.Replace("-","").ToLower()}));
							}
					}
			}
		}

		private void checkBox3_CheckedChanged(object sender, System.EventArgs e)
		{
			int i;
			// Every listed car's check box follows the state of checkBox3.
			if(checkBox3.Checked)
				for(i=0;i<points_car2.Items.Count;i++)
					points_car2.Items[i].Checked=true;
			else
				for(i=0;i<points_car2.Items.Count;i++)
					points_car2.Items[i].Checked=false;
		}

		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			// The start must be strictly before the end. An equal range is refused.
			if(pozstatfrom.Value>=pozstatto.Value)
			{
				MessageBox.Show("Data initiala trebuie sa fie mai mica decat data finala!");
				return;
			}
			if(points_car2.CheckedItems.Count<1)
			{
				MessageBox.Show("Nu ati bifat nici o masina!");
				return;
			}
			lst_rez.Items.Clear();
			// Only the five fixed columns (car, moment, lat, lon, info) are kept. Parameter
			// columns from the previous run are dropped.
			while(lst_rez.Columns.Count>5)
			{
				lst_rez.Columns.RemoveAt(lst_rez.Columns.Count-1);
			}
			// di keeps the range start for filtering log lines, and db is the day cursor reset for
			// each car. db starts at the start's time of day, but each loop test compares that
			// day's midnight with df.
			System.DateTime di=pozstatfrom.Value,db=pozstatfrom.Value,df=pozstatto.Value;
			int i;
			// Cars are read in the order they were checked, and each car's rows are added day by
			// day, so rows are grouped by car.
			for(i=0;i<points_car2.CheckedItems.Count;i++)
			{
				// db steps by whole days, and each day is compared at its midnight. The last day
				// is therefore read even when df falls partway through it.
				for(db=pozstatfrom.Value;parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(db)+" 00:00:00")<=df;db=db.AddDays(1))
				{
					// Log files are stored at date/year/month/day/<name without '-', lower
					// case>.txt, and the month and day are not zero-padded.
					if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"date"+
						System.IO.Path.DirectorySeparatorChar+db.Year.ToString()+System.IO.Path.DirectorySeparatorChar+db.Month.ToString()+
						System.IO.Path.DirectorySeparatorChar+db.Day.ToString()+System.IO.Path.DirectorySeparatorChar+points_car2.CheckedItems[i].SubItems[0].Text.Replace("-","").ToLower()+".txt"))
					{
						StreamReader  dd=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"date"+
							System.IO.Path.DirectorySeparatorChar+db.Year.ToString()+System.IO.Path.DirectorySeparatorChar+db.Month.ToString()+
							System.IO.Path.DirectorySeparatorChar+db.Day.ToString()+System.IO.Path.DirectorySeparatorChar+points_car2.CheckedItems[i].SubItems[0].Text.Replace("-","").ToLower()+".txt");
						string  dk;
						string[] tstr;
						while((dk=dd.ReadLine())!=null)
						{
							tstr=dk.Split('\t');
							// In each log line, field 1 is the time of day, fields 2 and 3 are
							// coordinates that are divided by 3600 and rounded to 6 places, and
							// field 5 is the info text. Only lines inside [di, df] are kept, with
							// both ends included.
							if(di<=parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(db)+" "+tstr[1]) && parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(db)+" "+tstr[1])<=df)
								lst_rez.Items.Add(new ListViewItem(
									new string[]{points_car2.CheckedItems[i].SubItems[0].Text,parinte.DateToStringMySQL(db)+" "+tstr[1],
									Math.Round(parinte.ll_s(tstr[2])/3600.0,6).ToString(),Math.Round(parinte.ll_s(tstr[3])/3600.0,6).ToString(),tstr[5]}));
						}
					}
				}
			}
			// The first pass collects the distinct codes in order of first appearance into pr, a
			// tab-wrapped list starting with "\t". Example: info "a~b~x=A=5Ix=B=7" splits on '~'
			// into three parts, and "x=A=5Ix=B=7" splits on 'I' into "x=A=5" and "x=B=7". That
			// adds codes "A" and "B".
			string[] p1,p2,p3;
			string pr="\t";
			for(i=0;i<lst_rez.Items.Count;i++)
			{
				// The info text splits on '~', and its third part splits on 'I' into
				// "x=code=value" items. Only items with exactly three '=' parts count.
				p1=lst_rez.Items[i].SubItems[4].Text.Split('~');
				if(p1.Length>2)
				{
					p2=p1[2].Split('I');
					for(int j=0;j<p2.Length;j++)
					{
						if(p2[j].IndexOf("=")>=0)
						{
							p3=p2[j].Split('=');
							if(p3.Length==3)
								if(pr.IndexOf("\t"+p3[1]+"\t")<0)
									pr+=p3[1]+"\t";
						}
					}
				}
			}
			pr=pr.Trim('\t');
			parametri.Items.Clear();
			bool bb=true;
			if(pr.Length>0)
			{
				// Each distinct code adds one column and one combo box entry, in the same order,
				// which keeps parametri aligned with columns 5 onward.
				string[] st3=pr.Split('\t');
				for(i=0;i<st3.Length;i++)
				{
					bb=true;
					for(int j=0;j<coduri.Items.Count;j++)
					{
						// Codes found in coduri get their display name as the column header.
						// Unknown codes keep the raw code.
						if(st3[i]==coduri.Items[j].SubItems[0].Text)
						{
							lst_rez.Columns.Add(coduri.Items[j].SubItems[1].Text,60);
							parametri.Items.Add(coduri.Items[j].SubItems[1].Text);
							bb=false;
							break;
						}
					}
					if(bb)
					{
						lst_rez.Columns.Add(st3[i],60);
						parametri.Items.Add(st3[i]);
					}
				}
			}
			// The second pass runs only when at least one parameter column exists. tstr is reused
			// for every row, so all parameter cells are blanked before the row's items are placed.
			if(lst_rez.Columns.Count>5)
			{
				Int32 l;
				string[] tstr=new string[lst_rez.Columns.Count];
				for(i=0;i<lst_rez.Items.Count;i++)
				{
					for(l=0;l<5;l++)
					{
						tstr[l]=lst_rez.Items[i].SubItems[l].Text;
					}
					for(l=5;l<lst_rez.Columns.Count;l++)
					{
						tstr[l]="";
					}
					p1=lst_rez.Items[i].SubItems[4].Text.Split('~');
					if(p1.Length>2)
					{
						p2=p1[2].Split('I');
						for(int j=0;j<p2.Length;j++)
						{
							if(p2[j].IndexOf("=")>=0)
							{
								p3=p2[j].Split('=');
								if(p3.Length==3)
								{
									bb=true;
									for(int k=0;k<coduri.Items.Count;k++)
									{
										if(p3[1]==coduri.Items[k].SubItems[0].Text)
										{
											for(int q=5;q<lst_rez.Columns.Count;q++)
											{
												// Values are placed by matching the header text, so
												// two codes with the same display name share one
												// column.
												if(lst_rez.Columns[q].Text==coduri.Items[k].SubItems[1].Text)
												{
													tstr[q]=p3[2];
													break;
												}
											}
											bb=false;
											break;
										}
									}
									// A code missing from coduri is placed in the column whose
									// header is the raw code, which matches how its column was
									// created above.
									if(bb)
										for(int q=5;q<lst_rez.Columns.Count;q++)
											if(lst_rez.Columns[q].Text==p3[1])
											{
												tstr[q]=p3[2];
												break;
											}
								}
							}
						}
					}
					// The row is rebuilt with the five base values plus one cell per parameter
					// column. A parameter missing from a row stays empty.
					lst_rez.Items[i]=new ListViewItem(tstr);
				}
			}
			// Selecting the first parameter lets Grafic, Detalii and Consum work without a manual
			// choice.
			if(parametri.Items.Count>0)
			{
				parametri.SelectedIndex=0;
			}
		}

		/// <summary>
		/// Shows the coduri details for the chosen parameter, found by display name, and stops at
		/// the first match. It reads cells 3 to 8, so the code row needs at least nine cells.
		/// </summary>
		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			if(parametri.SelectedIndex<0)return;
			for(int j=0;j<coduri.Items.Count;j++)
			{
				if(coduri.Items[j].SubItems[1].Text==parametri.Text)
				{
					MessageBox.Show("Tip: "+coduri.Items[j].SubItems[3].Text+"\r\nValoare minima: "+coduri.Items[j].SubItems[4].Text+"\r\nValoare maxima: "+
						coduri.Items[j].SubItems[5].Text+"\r\nUnitate de masura: "+coduri.Items[j].SubItems[7].Text+"\r\nPas: "+coduri.Items[j].SubItems[6].Text+
						"\r\nDescriere: "+coduri.Items[j].SubItems[8].Text.Replace("~","\r\n\t"));
					break;
				}
			}
		}

		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			int i,l1=-1;
			// If several parameter columns carry the same header, the last one wins.
			for(i=5;i<lst_rez.Columns.Count;i++)
			{
				if(lst_rez.Columns[i].Text==parametri.Text)
				{
					l1=i;
				}
			}
			// Parameter columns start at index 5, so any match gives a value above 0.
			if(l1>0)
			{
				DateTime dd1=new DateTime();
				string ant="";
				// CreateText overwrites any earlier grafobd.html, so only the latest chart is
				// kept.
				StreamWriter hh=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"grafobd.html");
				try
				{
					// The title uses the first row's car, so it assumes lst_rez has at least one
					// row.
					hh.Write("<html><head><title>"+setpagelang("RAPORT "+parametri.Text,index_limbaj)+" ("+lst_rez.Items[0].SubItems[0].Text+": "+parinte.DateTimeToStringMySQL(pozstatfrom.Value)+"<-->"+parinte.DateTimeToStringMySQL(pozstatto.Value)+")</title>");
					hh.Flush();
					// The maps script tag with the owner's key is written only when cheie is
					// non-empty. The visualization loader is always written.
					if(parinte.cheie.Length>0)
					{
						hh.Write("<script src=\"https://maps.googleapis.com/maps/api/js?key="+parinte.cheie+"&callback=initMap\" type=\"text/javascript\"></script>");
						hh.Flush();
					}
					hh.Write("<script type=\"text/javascript\" src=\"https://www.google.com/jsapi\"></script>\r\n");
					hh.Flush();
					hh.Write("<script type=\"text/javascript\">\r\n");
					hh.Flush();
					hh.Write("google.load(\"visualization\", \"1\", {packages:[\"map\",\"corechart\"]});\r\n");
					hh.Flush();
					hh.Write("google.setOnLoadCallback(drawChart);\r\n");
					hh.Flush();
					// The data table has four columns: Lat, Lon, Moment and the parameter value.
					// The value cell is written as raw text inside the script, so it must already
					// be valid JavaScript number syntax.
					hh.Write("function drawChart()\r\n{\r\n"+
						"\tvar geoData = new google.visualization.DataTable();\r\n\tgeoData.addColumn('number','Lat');\r\n\tgeoData.addColumn('number','Lon');\r\n\tgeoData.addColumn('date','Moment');\r\n\tgeoData.addColumn('number','"+parametri.Text+"');\r\n\tgeoData.addRows(["
							);
					hh.Flush();
					Int32 ll=0;
					for(i=0;i<lst_rez.Items.Count;i++)
					{
						// Rows with no value for this parameter are skipped, and so are rows that
						// repeat the previous timestamp. This gives one chart point per moment.
						if(lst_rez.Items[i].SubItems[l1].Text.Length>0 && lst_rez.Items[i].SubItems[1].Text!=ant)
						{
							dd1=parinte.StringMySQLToDateTime(lst_rez.Items[i].SubItems[1].Text);
							// The JavaScript Date takes months from 0, so 1 is subtracted. The ','
							// is written only before the second and later rows.
							hh.Write("\r\n\t\t"+(ll==1?",":"")+"["+lst_rez.Items[i].SubItems[2].Text+","+lst_rez.Items[i].SubItems[3].Text+",new Date("+dd1.Year.ToString()+", "+
								(dd1.Month-1).ToString()+", "+dd1.Day.ToString()+", "+dd1.Hour.ToString()+", "+dd1.Minute.ToString()+", "+dd1.Second.ToString()+"),"+
								lst_rez.Items[i].SubItems[l1].Text+"]");
							hh.Flush();
							ant=lst_rez.Items[i].SubItems[1].Text;
							ll=1;
						}
					}
					hh.Write("\r\n\t\t]);\r\n\t\t");
					hh.Flush();
					hh.Write("var formatter3 = new google.visualization.DateFormat({pattern: \"yyyy-MMM-dd, HH:mm:ss\"});\r\n\t\tformatter3.format(geoData, 1);\r\n\t\t");
					hh.Flush();
					// The line chart draws columns 2 and 3 (moment against value), and the map
					// draws columns 0 and 1. Both views share geoData's rows.
					hh.Write("var dataView1 = new google.visualization.DataView(geoData);\r\n\t\tdataView1.setColumns([2, 3]);\r\n\t\t"+
						"var chart1 = new google.visualization.LineChart(document.getElementById('containerID1'));\r\n\t\t"+
						"var options = {legend: 'none',title: '"+parametri.Text+"',pointSize: 2, explorer: { actions: ['dragToZoom', 'rightClickToReset'], maxZoomIn: .01, keepInBounds: true, axis: 'horizontal'}};\r\n\t\t"+
						"chart1.draw(dataView1, options);\r\n\t\t");
					hh.Flush();
					hh.Write("var geoView = new google.visualization.DataView(geoData);\r\n\t\tgeoView.setColumns([0, 1]);\r\n\t\t"+
						"var map = new google.visualization.Map(document.getElementById('map_div'));\r\n\t\t"+
						"map.draw(geoView, {showTip: true});\r\n\t\t");
					hh.Flush();
					// Selecting a point in one view selects the same row in the other. This works
					// because both views come from the same rows of geoData.
					hh.Write("google.visualization.events.addListener(chart1, 'select',\r\n"+
						"\t\tfunction() {\r\n"+
						"\t\tmap.setSelection(([{row:chart1.getSelection()[0].row,column:null}]) );\r\n"+
						"\t\t}\r\n\t);\r\n\t\t");
					hh.Flush();
					hh.Write("google.visualization.events.addListener(map, 'select', \r\n"+
						"\t\tfunction() {\r\n"+
						"\t\tchart1.setSelection(([{row:map.getSelection()[0].row,column:null}]) );\r\n"+
						"\t\tchart2.setSelection(([{row:map.getSelection()[0].row,column:null}]) );\r\n"+
						"\t\t}\r\n\t\t);\r\n\t\t");
					hh.Flush();
					hh.Write("}\r\n</script>\r\n</head>\r\n<body>\r\n");
					hh.Flush();
					hh.Write("<table style=\"height: 100%;width: 100%;\" border=\"1\">\r\n<tr style=\"height: 80%;width: 100%;\"><td>\r\n<div id=\"map_div\" style=\"width: 100%; height: 100%;\"></div>\r\n</td></tr>\r\n");
					hh.Flush();
					hh.Write("<tr style=\"height: 20%;width: 100%;\"><td>\r\n<div id=\"containerID1\" style=\"width: 100%; height: 100%;\"></div>\r\n</td></tr>\r\n</table>\r\n</body>\r\n</html>");
					hh.Flush();
					hh.Close();
				}
				finally 
				{
					if ( hh != null )
						((IDisposable)hh).Dispose();
				}
				// Opens the written page with the program the system associates with .html files.
				System.Diagnostics.Process.Start(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"grafobd.html");
			}
			else
			{
				MessageBox.Show("Cod negasit.");
			}
		}

		/// <summary>
		/// Sums the MAF column over time with the trapezoid rule and reports the total in a message
		/// box.
		/// </summary>
		private void xpButton4_Click(object sender, System.EventArgs e)//consum
		{
			// parametri is a DropDownList, so setting Text takes effect only if "MAF" is one of
			// its items. The check below therefore tests whether the code was found in the loaded
			// rows.
			parametri.Text = "MAF";
			if (parametri.Text != "MAF")
			{
				MessageBox.Show("Nu aveti MAF pe OBD!");
				return;
			}
			// As in Grafic, the column is found by header, and the last matching column wins.
			int i,l1=-1;
			for(i=5;i<lst_rez.Columns.Count;i++)
			{
				if(lst_rez.Columns[i].Text==parametri.Text)
				{
					l1=i;
				}
			}
			// x1a holds the previous value as text, ant its moment, db the step in seconds and x2
			// the running sum.
			string x1a="",ant="";
			double db=-1,x2=0;
			if(l1>0)
			{
				Int32 ll=0;
				for(i=0;i<lst_rez.Items.Count;i++)
				{
					if(lst_rez.Items[i].SubItems[l1].Text.Length>0 && lst_rez.Items[i].SubItems[1].Text!=ant)
					{
						// The first usable row only seeds the previous value and moment, and adds
						// nothing.
						if(ll==0)
						{
							x1a=lst_rez.Items[i].SubItems[l1].Text;
							ant=lst_rez.Items[i].SubItems[1].Text;
							ll=1;
						}
						else
						{
							try
							{
								db=parinte.StringMySQLToDateTime(lst_rez.Items[i].SubItems[1].Text).Subtract(parinte.StringMySQLToDateTime(ant)).TotalSeconds;
								// This is trapezoid integration over time. Steps of 30 s or more,
								// or of zero or less, add nothing. Values 10 and 14 over 2 s add
								// (10+14)*2/2 = 24. A value that fails to parse is skipped by the
								// catch, but the step still advances.
								if(db>0 && db<30)
								{
									x2+=((double.Parse(lst_rez.Items[i].SubItems[l1].Text)+double.Parse(x1a))*db/2.0);
								}
							}
							catch{}
							// The previous point moves on even when a step of 30 s or more added
							// nothing. Integration therefore restarts from the point after a gap,
							// and the gap itself is not bridged.
							x1a=lst_rez.Items[i].SubItems[l1].Text;
							ant=lst_rez.Items[i].SubItems[1].Text;
						}
					}
				}
				// The total is divided by 100 before being shown as grams. The litre figure is
				// added only when the first row's car is "TELT-001".
				MessageBox.Show((x2/100.0).ToString()+" grame aer"+(lst_rez.Items[0].SubItems[0].Text=="TELT-001"?", "+Math.Round(x2/2875158.8,2).ToString()+"L":""));
			}
			else
			{
				MessageBox.Show("Cod negasit.");
			}
		}


		/// <summary>
		/// This disposes the designer components and then the base form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer components are released only on an explicit Dispose. Base form disposal
			// runs in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout. The left panel holds the date pickers, filters, buttons and the hidden
		/// lookup lists, and the right panel holds lst_rez, which fills it. The Info column has
		/// width 0, so raw info stays hidden while Get still reads it.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.xpButton4 = new Joaqs.UI.XpButton();
			this.xpButton3 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.parametri = new Joaqs.UI.XpComboBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.coduri = new System.Windows.Forms.ListView();
			this.firme = new System.Windows.Forms.ListView();
			this.columnHeader91 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader92 = new System.Windows.Forms.ColumnHeader();
			this.lst_grupuri = new System.Windows.Forms.ListView();
			this.columnHeader81 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader82 = new System.Windows.Forms.ColumnHeader();
			this.lst_masini = new System.Windows.Forms.ListView();
			this.columnHeader83 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader84 = new System.Windows.Forms.ColumnHeader();
			this.grupuri_subgrupuri = new System.Windows.Forms.ListView();
			this.columnHeader85 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader86 = new System.Windows.Forms.ColumnHeader();
			this.subgrupuri_masini = new System.Windows.Forms.ListView();
			this.columnHeader87 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader88 = new System.Windows.Forms.ColumnHeader();
			this.lst_subgrupuri = new System.Windows.Forms.ListView();
			this.columnHeader89 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader90 = new System.Windows.Forms.ColumnHeader();
			this.container = new System.Windows.Forms.RichTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label58 = new System.Windows.Forms.Label();
			this.subgrup2 = new System.Windows.Forms.ComboBox();
			this.grup2 = new System.Windows.Forms.ComboBox();
			this.pozstatto = new Joaqs.UI.XpDateTimePicker();
			this.points_car2 = new System.Windows.Forms.ListView();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.pozstatfrom = new Joaqs.UI.XpDateTimePicker();
			this.label120 = new System.Windows.Forms.Label();
			this.label119 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lst_rez = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();			
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.xpButton4);
			this.panel1.Controls.Add(this.xpButton3);
			this.panel1.Controls.Add(this.xpButton2);
			this.panel1.Controls.Add(this.parametri);
			this.panel1.Controls.Add(this.xpButton1);
			this.panel1.Controls.Add(this.coduri);
			this.panel1.Controls.Add(this.firme);
			this.panel1.Controls.Add(this.lst_grupuri);
			this.panel1.Controls.Add(this.lst_masini);
			this.panel1.Controls.Add(this.grupuri_subgrupuri);
			this.panel1.Controls.Add(this.subgrupuri_masini);
			this.panel1.Controls.Add(this.lst_subgrupuri);
			this.panel1.Controls.Add(this.container);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.label58);
			this.panel1.Controls.Add(this.subgrup2);
			this.panel1.Controls.Add(this.grup2);
			this.panel1.Controls.Add(this.pozstatto);
			this.panel1.Controls.Add(this.points_car2);
			this.panel1.Controls.Add(this.checkBox3);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.pozstatfrom);
			this.panel1.Controls.Add(this.label120);
			this.panel1.Controls.Add(this.label119);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(242, 666);
			this.panel1.TabIndex = 0;
			// 
			// xpButton3
			// 
			this.xpButton3.Location = new System.Drawing.Point(7, 386);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(40, 18);
			this.xpButton3.TabIndex = 1;
			this.xpButton3.Text = "Detalii";
			this.xpButton3.UseVisualStyleBackColor = true;
			this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(60, 396);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(40, 21);
			this.xpButton2.TabIndex = 1;
			this.xpButton2.Text = "Grafic";
			this.xpButton2.UseVisualStyleBackColor = true;
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// parametri
			// 
			this.parametri.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.parametri.FormattingEnabled = true;
			this.parametri.Location = new System.Drawing.Point(60, 369);
			this.parametri.Name = "parametri";
			this.parametri.Size = new System.Drawing.Size(176, 21);
			this.parametri.TabIndex = 1;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(115, 323);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(63, 21);
			this.xpButton1.TabIndex = 80;
			this.xpButton1.Text = "Get";
			this.xpButton1.UseVisualStyleBackColor = true;
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// coduri
			// 
			this.coduri.BackColor = System.Drawing.Color.PapayaWhip;
			this.coduri.FullRowSelect = true;
			this.coduri.GridLines = true;
			this.coduri.Location = new System.Drawing.Point(7, 312);
			this.coduri.MultiSelect = false;
			this.coduri.Name = "coduri";
			this.coduri.Size = new System.Drawing.Size(38, 22);
			this.coduri.TabIndex = 79;
			this.coduri.UseCompatibleStateImageBehavior = false;
			this.coduri.View = System.Windows.Forms.View.Details;
			this.coduri.Visible = false;
			// 
			// firme
			// 
			this.firme.BackColor = System.Drawing.Color.PapayaWhip;
			this.firme.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader91,
            this.columnHeader92});
			this.firme.FullRowSelect = true;
			this.firme.GridLines = true;
			this.firme.Location = new System.Drawing.Point(7, 284);
			this.firme.MultiSelect = false;
			this.firme.Name = "firme";
			this.firme.Size = new System.Drawing.Size(38, 22);
			this.firme.TabIndex = 79;
			this.firme.UseCompatibleStateImageBehavior = false;
			this.firme.View = System.Windows.Forms.View.Details;
			this.firme.Visible = false;
			// 
			// columnHeader91
			// 
			this.columnHeader91.Text = "Id";
			// 
			// columnHeader92
			// 
			this.columnHeader92.Text = "Name";
			// 
			// lst_grupuri
			// 
			this.lst_grupuri.BackColor = System.Drawing.Color.PapayaWhip;
			this.lst_grupuri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader81,
            this.columnHeader82});
			this.lst_grupuri.FullRowSelect = true;
			this.lst_grupuri.GridLines = true;
			this.lst_grupuri.Location = new System.Drawing.Point(7, 144);
			this.lst_grupuri.MultiSelect = false;
			this.lst_grupuri.Name = "lst_grupuri";
			this.lst_grupuri.Size = new System.Drawing.Size(38, 22);
			this.lst_grupuri.TabIndex = 76;
			this.lst_grupuri.UseCompatibleStateImageBehavior = false;
			this.lst_grupuri.View = System.Windows.Forms.View.Details;
			this.lst_grupuri.Visible = false;
			// 
			// columnHeader81
			// 
			this.columnHeader81.Text = "Id";
			// 
			// columnHeader82
			// 
			this.columnHeader82.Text = "Name";
			// 
			// lst_masini
			// 
			this.lst_masini.BackColor = System.Drawing.Color.PapayaWhip;
			this.lst_masini.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader83,
            this.columnHeader84});
			this.lst_masini.FullRowSelect = true;
			this.lst_masini.GridLines = true;
			this.lst_masini.Location = new System.Drawing.Point(7, 256);
			this.lst_masini.MultiSelect = false;
			this.lst_masini.Name = "lst_masini";
			this.lst_masini.Size = new System.Drawing.Size(38, 22);
			this.lst_masini.TabIndex = 77;
			this.lst_masini.UseCompatibleStateImageBehavior = false;
			this.lst_masini.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader83
			// 
			this.columnHeader83.Text = "Name";
			// 
			// columnHeader84
			// 
			this.columnHeader84.Text = "grupuri";
			// 
			// grupuri_subgrupuri
			// 
			this.grupuri_subgrupuri.BackColor = System.Drawing.Color.PapayaWhip;
			this.grupuri_subgrupuri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader85,
            this.columnHeader86});
			this.grupuri_subgrupuri.FullRowSelect = true;
			this.grupuri_subgrupuri.GridLines = true;
			this.grupuri_subgrupuri.Location = new System.Drawing.Point(7, 200);
			this.grupuri_subgrupuri.MultiSelect = false;
			this.grupuri_subgrupuri.Name = "grupuri_subgrupuri";
			this.grupuri_subgrupuri.Size = new System.Drawing.Size(38, 22);
			this.grupuri_subgrupuri.TabIndex = 78;
			this.grupuri_subgrupuri.UseCompatibleStateImageBehavior = false;
			this.grupuri_subgrupuri.View = System.Windows.Forms.View.Details;
			this.grupuri_subgrupuri.Visible = false;
			// 
			// columnHeader85
			// 
			this.columnHeader85.Text = "Id_group";
			// 
			// columnHeader86
			// 
			this.columnHeader86.Text = "Id_subgroup";
			// 
			// subgrupuri_masini
			// 
			this.subgrupuri_masini.BackColor = System.Drawing.Color.PapayaWhip;
			this.subgrupuri_masini.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader87,
            this.columnHeader88});
			this.subgrupuri_masini.FullRowSelect = true;
			this.subgrupuri_masini.GridLines = true;
			this.subgrupuri_masini.Location = new System.Drawing.Point(7, 228);
			this.subgrupuri_masini.MultiSelect = false;
			this.subgrupuri_masini.Name = "subgrupuri_masini";
			this.subgrupuri_masini.Size = new System.Drawing.Size(38, 22);
			this.subgrupuri_masini.TabIndex = 74;
			this.subgrupuri_masini.UseCompatibleStateImageBehavior = false;
			this.subgrupuri_masini.View = System.Windows.Forms.View.Details;
			this.subgrupuri_masini.Visible = false;
			// 
			// columnHeader87
			// 
			this.columnHeader87.Text = "Id_subgroup";
			// 
			// columnHeader88
			// 
			this.columnHeader88.Text = "car";
			// 
			// lst_subgrupuri
			// 
			this.lst_subgrupuri.BackColor = System.Drawing.Color.PapayaWhip;
			this.lst_subgrupuri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader89,
            this.columnHeader90});
			this.lst_subgrupuri.FullRowSelect = true;
			this.lst_subgrupuri.GridLines = true;
			this.lst_subgrupuri.Location = new System.Drawing.Point(7, 172);
			this.lst_subgrupuri.MultiSelect = false;
			this.lst_subgrupuri.Name = "lst_subgrupuri";
			this.lst_subgrupuri.Size = new System.Drawing.Size(38, 22);
			this.lst_subgrupuri.TabIndex = 75;
			this.lst_subgrupuri.UseCompatibleStateImageBehavior = false;
			this.lst_subgrupuri.View = System.Windows.Forms.View.Details;
			this.lst_subgrupuri.Visible = false;
			// 
			// columnHeader89
			// 
			this.columnHeader89.Text = "Id";
			// 
			// columnHeader90
			// 
			this.columnHeader90.Text = "denumire";
			// 
			// container
			// 
			this.container.Location = new System.Drawing.Point(7, 116);
			this.container.Name = "container";
			this.container.Size = new System.Drawing.Size(38, 22);
			this.container.TabIndex = 73;
			this.container.Text = "";
			this.container.Visible = false;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(4, 79);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(52, 20);
			this.label6.TabIndex = 71;
			this.label6.Text = "Subgrup";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(4, 372);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(58, 16);
			this.label1.TabIndex = 72;
			this.label1.Text = "Parametru";
			// 
			// label58
			// 
			this.label58.Location = new System.Drawing.Point(4, 56);
			this.label58.Name = "label58";
			this.label58.Size = new System.Drawing.Size(52, 20);
			this.label58.TabIndex = 72;
			this.label58.Text = "Group";
			// 
			// subgrup2
			// 
			this.subgrup2.BackColor = System.Drawing.Color.PapayaWhip;
			this.subgrup2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.subgrup2.ForeColor = System.Drawing.Color.Black;
			this.subgrup2.Location = new System.Drawing.Point(60, 76);
			this.subgrup2.Name = "subgrup2";
			this.subgrup2.Size = new System.Drawing.Size(177, 21);
			this.subgrup2.TabIndex = 69;
			this.subgrup2.SelectedIndexChanged += new System.EventHandler(this.subgrup2_SelectedIndexChanged);
			// 
			// grup2
			// 
			this.grup2.BackColor = System.Drawing.Color.PapayaWhip;
			this.grup2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.grup2.ForeColor = System.Drawing.Color.Black;
			this.grup2.Location = new System.Drawing.Point(60, 53);
			this.grup2.Name = "grup2";
			this.grup2.Size = new System.Drawing.Size(177, 21);
			this.grup2.TabIndex = 70;
			this.grup2.SelectedIndexChanged += new System.EventHandler(this.grup2_SelectedIndexChanged);
			// 
			// pozstatto
			// 
			this.pozstatto.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
			this.pozstatto.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.pozstatto.Location = new System.Drawing.Point(60, 28);
			this.pozstatto.Name = "pozstatto";
			this.pozstatto.Size = new System.Drawing.Size(177, 20);
			this.pozstatto.TabIndex = 65;
			// 
			// points_car2
			// 
			this.points_car2.BackColor = System.Drawing.Color.PapayaWhip;
			this.points_car2.CheckBoxes = true;
			this.points_car2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader14,
            this.columnHeader15});
			this.points_car2.ForeColor = System.Drawing.Color.Black;
			this.points_car2.FullRowSelect = true;
			this.points_car2.GridLines = true;
			this.points_car2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.points_car2.Location = new System.Drawing.Point(60, 116);
			this.points_car2.MultiSelect = false;
			this.points_car2.Name = "points_car2";
			this.points_car2.Size = new System.Drawing.Size(177, 206);
			this.points_car2.TabIndex = 62;
			this.points_car2.UseCompatibleStateImageBehavior = false;
			this.points_car2.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "Masina";
			this.columnHeader14.Width = 100;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Width = 0;
			// 
			// checkBox3
			// 
			this.checkBox3.Location = new System.Drawing.Point(90, 100);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(16, 14);
			this.checkBox3.TabIndex = 64;
			this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(140, 101);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 12);
			this.label4.TabIndex = 63;
			this.label4.Text = "Cars";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pozstatfrom
			// 
			this.pozstatfrom.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
			this.pozstatfrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.pozstatfrom.Location = new System.Drawing.Point(60, 6);
			this.pozstatfrom.Name = "pozstatfrom";
			this.pozstatfrom.Size = new System.Drawing.Size(177, 20);
			this.pozstatfrom.TabIndex = 66;
			// 
			// label120
			// 
			this.label120.Location = new System.Drawing.Point(4, 28);
			this.label120.Name = "label120";
			this.label120.Size = new System.Drawing.Size(52, 20);
			this.label120.TabIndex = 67;
			this.label120.Text = "Pana la:";
			this.label120.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label119
			// 
			this.label119.Location = new System.Drawing.Point(4, 6);
			this.label119.Name = "label119";
			this.label119.Size = new System.Drawing.Size(52, 20);
			this.label119.TabIndex = 68;
			this.label119.Text = "De la:";
			this.label119.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.lst_rez);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(242, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(778, 666);
			this.panel2.TabIndex = 1;
			// 
			// lst_rez
			// 
			this.lst_rez.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
			this.lst_rez.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lst_rez.FullRowSelect = true;
			this.lst_rez.GridLines = true;
			this.lst_rez.HideSelection = false;
			this.lst_rez.Location = new System.Drawing.Point(0, 0);
			this.lst_rez.MultiSelect = false;
			this.lst_rez.Name = "lst_rez";
			this.lst_rez.Size = new System.Drawing.Size(778, 666);
			this.lst_rez.TabIndex = 0;
			this.lst_rez.UseCompatibleStateImageBehavior = false;
			this.lst_rez.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Masina";
			this.columnHeader1.Width = 100;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Moment";
			this.columnHeader2.Width = 100;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Latitudine";
			this.columnHeader3.Width = 70;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Longitudine";
			this.columnHeader4.Width = 70;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Info";
			this.columnHeader5.Width = 0;
			// 
			// xpButton4
			// 
			this.xpButton4.Location = new System.Drawing.Point(100, 396);
			this.xpButton4.Name = "xpButton4";
			this.xpButton4.Size = new System.Drawing.Size(46, 21);
			this.xpButton4.TabIndex = 1;
			this.xpButton4.Text = "Consum";
			this.xpButton4.UseVisualStyleBackColor = true;
			this.xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
			// 
			// OBD
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1020, 666);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "OBD";
			this.Text = "OBD";

			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}



	}
}
