/*
 * Event handlers for two groups of list boxes build tab-separated rule lines for point conflicts
 * and for io conflicts. The io group also carries per-day time intervals. Each add handler reads
 * the checked items of a source list view or the values of other list boxes, builds one text line
 * per combination and skips any line already present. The sinteza handlers take the cross product
 * of the prepared lists into lb_sinteza_p or lb_sinteza_io, which can be saved to and reloaded
 * from puncte.txt and io.txt in a conflicte folder under the current working directory.
 * add_zile_io_Click also rewrites lb_ore_io, merging its intervals before pairing them with days.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace SELNODEX
{
	public partial class FP : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds every combination of lb_p1 × lb_zile_p × masini × soferi as
		/// "p1\tzi\tmasina\tsofer" and appends only the new ones. For example, 2 p1 lines, 1 day,
		/// no masini and 3 soferi give 2×1×1×3 = 6 lines.
		/// </summary>
		private void add_sinteza_p_Click(object sender, System.EventArgs e)
		{   string	masini="";
			string	soferi="";
			for (int i=0;i<lb_masini_p.Items.Count;i++)
			{
	            if (masini.Length>0)
				{
					masini+="\t"+lb_masini_p.Items[i].ToString();
				}
				else
				{
					masini=lb_masini_p.Items[i].ToString();
				}
			}
			// An empty list becomes the single placeholder "-" so the Split below yields one
			// element and the nested loops still run once for that dimension.
			if (masini.Length==0) masini="-";
			for (int i=0;i<lb_soferi_p.Items.Count;i++)
			{
	            if (soferi.Length>0)
				{
					soferi+="\t"+lb_soferi_p.Items[i].ToString();
				}
				else
				{
					soferi=lb_soferi_p.Items[i].ToString();
				}
			}
			if (soferi.Length==0) soferi="-";
			// The items are joined with tabs and split again, so each resulting array has one
			// entry per list item, or just "-" when the list was empty.
			string [] listaMasini=masini.Split('\t');
			string [] listaSoferi=soferi.Split('\t');

			// If lb_p1 or lb_zile_p is empty the product has no combinations and nothing is added.
			for (int i=0; i<lb_p1.Items.Count; i++)
				for (int j=0; j<lb_zile_p.Items.Count; j++)
					for (int k=0; k<listaMasini.Length; k++)
						for (int l=0; l<listaSoferi.Length; l++)
						{	bool nou=true;
							// Duplicates are found by a linear string comparison against every
							// existing line, so repeated clicks do not add the same combination
							// twice.
							foreach(object o in lb_sinteza_p.Items)
							{	if (o.Equals(lb_p1.Items[i].ToString()+"\t"+lb_zile_p.Items[j].ToString()+"\t"+listaMasini[k]+"\t"+listaSoferi[l]))
								{	nou=false;
									break;
								}
							}
							if (nou)
								lb_sinteza_p.Items.Add(lb_p1.Items[i].ToString()+"\t"+lb_zile_p.Items[j].ToString()+"\t"+listaMasini[k]+"\t"+listaSoferi[l]);
						}
		}
		private void del_sinteza_p_Click(object sender, System.EventArgs e)
		{
			if (lb_sinteza_p.SelectedIndex>-1) lb_sinteza_p.Items.RemoveAt(lb_sinteza_p.SelectedIndex);
		}
		private void clear_sinteza_p_Click(object sender, System.EventArgs e)
		{
			lb_sinteza_p.Items.Clear();
		}
		/// <summary>
		/// Replaces the list contents with the lines of puncte.txt. The list is cleared first, so
		/// it stays empty when the file is missing.
		/// </summary>
		private void view_sinteza_p_Click(object sender, System.EventArgs e)
		{
			lb_sinteza_p.Items.Clear();
			// The path is built from the current working directory, so it depends on where the
			// process was started from.
			if (!File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"puncte.txt"))
				MessageBox.Show("Fisierul puncte.txt din directorul conflicte a fost sters, mutat sau redenumit\r\nPana la remedierea situatiei nu puteti lucra cu conflicte de tip punct");
			else
			{
				StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"puncte.txt");
				string input;
				while ((input=sr.ReadLine())!=null)
				{
					lb_sinteza_p.Items.Add(input);
				}
				sr.Close();
			}
		}
		/// <summary>
		/// Writes one line per lb_sinteza_p item, creating the conflicte folder if needed.
		/// File.CreateText overwrites any earlier puncte.txt.
		/// </summary>
		private void save_sinteza_p_Click(object sender, System.EventArgs e)
		{
			if (!Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"))
			Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte");

			StreamWriter sw= File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"puncte.txt");
			try
			{	
				for (int i=0; i<lb_sinteza_p.Items.Count; i++)
				{		
					sw.WriteLine(lb_sinteza_p.Items[i].ToString());
					sw.Flush();
				}
			}finally{if (sw!=null) sw.Dispose();}
	
			MessageBox.Show("Datele au fost salvate");
		}

		/// <summary>
		/// Adds "column0\tcolumn1" for each checked point in lstPuncte, skipping lines already in
		/// lb_p1. Nothing is added, and a message is shown, when no point is checked.
		/// </summary>
		private void add_p1_Click(object sender, System.EventArgs e)
		{
			if (lstPuncte.CheckedItems.Count<1)
			{	MessageBox.Show("Nu ati ales (bifat) nici un punct");
				return;
			}

			for (int i=0;i<lstPuncte.Items.Count;i++)
			{	if (lstPuncte.Items[i].Checked)
				{
					bool nou=true;
					foreach(object o in lb_p1.Items)
					{	if (o.Equals(lstPuncte.Items[i].SubItems[0].Text+"\t"+lstPuncte.Items[i].SubItems[1].Text))
						{	nou=false;
							break;
						}
					}
					if (nou)
						lb_p1.Items.Add(lstPuncte.Items[i].SubItems[0].Text+"\t"+lstPuncte.Items[i].SubItems[1].Text);
				}
			}
		}
		private void del_p1_Click(object sender, System.EventArgs e)
		{
			if (lb_p1.SelectedIndex>-1) lb_p1.Items.RemoveAt(lb_p1.SelectedIndex);
		}

		/// <summary>
		/// Only the first column of each checked day is stored, so the day text alone is the dedup
		/// key.
		/// </summary>
		private void add_zile_p_Click(object sender, System.EventArgs e)
		{
			if (lst_zile_p.CheckedItems.Count<1)
			{	MessageBox.Show("Nu ati selectat nici o zi");
				return;
			}

			for (int i=0;i<lst_zile_p.Items.Count;i++)
			{	if (lst_zile_p.Items[i].Checked)
				{
					bool nou=true;
					foreach(object o in lb_zile_p.Items)
					{	if (o.Equals(lst_zile_p.Items[i].SubItems[0].Text))
						{	nou=false;
							break;
						}
					}
					if (nou)
						lb_zile_p.Items.Add(lst_zile_p.Items[i].SubItems[0].Text);
				}
			}
		}
		private void del_zile_p_Click(object sender, System.EventArgs e)
		{
			if (lb_zile_p.SelectedIndex>-1) lb_zile_p.Items.RemoveAt(lb_zile_p.SelectedIndex);
		}

		/// <summary>
		/// Each checked input becomes "column0\tcolumn1\ttiprap". The same input can therefore
		/// appear once per different reporting type.
		/// </summary>
		private void add_io1_Click(object sender, System.EventArgs e)
		{
			int excnt=0; for (int i=0;i<lstIO.Items.Count;i++){if (lstIO.Items[i].Checked){excnt++;}} if (excnt==0){MessageBox.Show("Nu ati ales (bifat) nici un input");return;}
			// A reporting type text shorter than two characters counts as no choice.
			if (cbx_tiprap_io.Text.Length<2){MessageBox.Show("Nu ati ales nici un tip de raportare");return;}

			for (int i=0;i<lstIO.Items.Count;i++)
			{	if (lstIO.Items[i].Checked)
				{
					bool nou=true;
					foreach(object o in lb_io1.Items)
					{	if (o.Equals(lstIO.Items[i].SubItems[0].Text+"\t"+lstIO.Items[i].SubItems[1].Text+"\t"+cbx_tiprap_io.Text))
						{	nou=false;
							break;
						}
					}
					if (nou)
						lb_io1.Items.Add(lstIO.Items[i].SubItems[0].Text+"\t"+lstIO.Items[i].SubItems[1].Text+"\t"+cbx_tiprap_io.Text);
				}
			}
		}
		private void del_io1_Click(object sender, System.EventArgs e)
		{
			if (lb_io1.SelectedIndex>-1) lb_io1.Items.RemoveAt(lb_io1.SelectedIndex);
		}

		/// <summary>
		/// Zone lines carry four fields; the last is "1" or "0" from chb_z2. The same zone with a
		/// different checkbox state is a distinct line.
		/// </summary>
		private void add_z2_Click(object sender, System.EventArgs e)
		{
			int excnt=0; for (int i=0;i<lstZone_io.Items.Count;i++){if (lstZone_io.Items[i].Checked){excnt++;}} if (excnt==0){MessageBox.Show("Nu ati ales (bifat) nici o zona");return;}
			if (cbx_tiprapz_io.Text.Length<2){MessageBox.Show("Nu ati ales nici un tip de raportare");return;}

			for (int i=0;i<lstZone_io.Items.Count;i++)
			{	if (lstZone_io.Items[i].Checked)
				{
					bool nou=true;
					foreach(object o in lb_z2.Items)
					{	if (o.Equals(lstZone_io.Items[i].SubItems[0].Text+"\t"+lstZone_io.Items[i].SubItems[1].Text+"\t"+cbx_tiprapz_io.Text+"\t"+(chb_z2.Checked?"1":"0")))
						{	nou=false;
							break;
						}
					}
					if (nou)
						lb_z2.Items.Add(lstZone_io.Items[i].SubItems[0].Text+"\t"+lstZone_io.Items[i].SubItems[1].Text+"\t"+cbx_tiprapz_io.Text+"\t"+(chb_z2.Checked?"1":"0"));
				}
			}
		}
		private void del_z2_Click(object sender, System.EventArgs e)
		{
			if (lb_z2.SelectedIndex>-1) lb_z2.Items.RemoveAt(lb_z2.SelectedIndex);
		}
		
		/// <summary>
		/// Same pattern as the zone handler, for points in lstPuncte_io with the chb_p2 flag as the
		/// fourth field.
		/// </summary>
		private void add_p2_Click(object sender, System.EventArgs e)
		{
			int excnt=0; for (int i=0;i<lstPuncte_io.Items.Count;i++){if (lstPuncte_io.Items[i].Checked){excnt++;}} if (excnt==0){MessageBox.Show("Nu ati ales (bifat) nici un punct");return;}
			if (cbx_tiprap_p_io.Text.Length<2){MessageBox.Show("Nu ati ales nici un tip de raportare");return;}

			for (int i=0;i<lstPuncte_io.Items.Count;i++)
			{	if (lstPuncte_io.Items[i].Checked)
				{
					bool nou=true;
					foreach(object o in lb_p2.Items)
					{	if (o.Equals(lstPuncte_io.Items[i].SubItems[0].Text+"\t"+lstPuncte_io.Items[i].SubItems[1].Text+"\t"+cbx_tiprap_p_io.Text+"\t"+(chb_p2.Checked?"1":"0")))
						{	nou=false;
							break;
						}
					}
					if (nou)
						lb_p2.Items.Add(lstPuncte_io.Items[i].SubItems[0].Text+"\t"+lstPuncte_io.Items[i].SubItems[1].Text+"\t"+cbx_tiprap_p_io.Text+"\t"+(chb_p2.Checked?"1":"0"));
				}
			}
		}
		private void del_p2_Click(object sender, System.EventArgs e)
		{
			if (lb_p2.SelectedIndex>-1) lb_p2.Items.RemoveAt(lb_p2.SelectedIndex);
		}

		/// <summary>
		/// Adds a "from\tto\tflag" interval to lb_ore_io, refusing a start later than the end. The
		/// flag is "1" when chb_io_io is checked.
		/// </summary>
		private void add_ora_io_Click(object sender, System.EventArgs e)
		{	if (dtp_dela_io.Value > dtp_panala_io.Value)
			{	MessageBox.Show("Ora initiala nu poate fi mai mare decat cea finala");
				return;
			}
			// An identical interval line ends the handler silently, without a message.
			foreach (object o in lb_ore_io.Items)
				if (o.Equals(TimeToStringMySQL(dtp_dela_io.Value)+"\t"+TimeToStringMySQL(dtp_panala_io.Value)+"\t"+(chb_io_io.Checked?"1":"0"))) return;
			lb_ore_io.Items.Add(TimeToStringMySQL(dtp_dela_io.Value)+"\t"+TimeToStringMySQL(dtp_panala_io.Value)+"\t"+(chb_io_io.Checked?"1":"0"));
		}
		private void del_ora_io_Click(object sender, System.EventArgs e)
		{
			if (lb_ore_io.SelectedIndex>-1) lb_ore_io.Items.RemoveAt(lb_ore_io.SelectedIndex);
		}

		/// <summary>
		/// Normalises the intervals in lb_ore_io, then adds "day\tfrom\tto\t1" for each checked day
		/// and each resulting interval. Intervals flagged "1" are kept as they are. Each interval
		/// flagged "0" is replaced by its complement within 00:00:00–23:59:59. All those
		/// complements are combined through Intersecteaza, and the overlapping pieces are then
		/// merged.
		/// </summary>
		private void add_zile_io_Click(object sender, System.EventArgs e)
		{
			if (lst_zile_io.CheckedItems.Count<1) {  MessageBox.Show("Nu ati selectat nici o zi"); return; }

			// With no intervals the whole day is used, carrying the current chb_io_io flag.
			if (lb_ore_io.Items.Count<1)
			{	lb_ore_io.Items.Add("00:00:00\t23:59:59\t"+(chb_io_io.Checked?"1":"0"));
			}
			
			string s="";
			string exc=null;
			for (int i=0; i<lb_ore_io.Items.Count; i++)
			{	string[] dat=lb_ore_io.Items[i].ToString().Split('\t');
							//[0]  ora initiala
							//[1]  ora finala
							//[2]  IO sau nu

//calculam toate intervalele care trebuiesc transformate in secunde
				if (dat[2]=="1")
				{	s+=";"+TimeToSeconds(dat[0])+","+TimeToSeconds(dat[1]);
				}
				else
				{	string compl="";
					// Builds the complement of a "0" interval. For example, 08:00:00–17:00:00
					// gives the two pieces 00:00:00–08:00:00 and 17:00:00–23:59:59. An interval
					// starting at midnight leaves only the tail, one ending at 23:59:59 leaves
					// only the head, and the full day leaves nothing.
					if (dat[0]=="00:00:00")
					{	if (dat[1]!="23:59:59") 
							compl+=";"+TimeToSeconds(dat[1])+","+TimeToSeconds("23:59:59");
					}
					else
					{	if (dat[1]=="23:59:59") 
							compl+=";"+TimeToSeconds("00:00:00")+","+TimeToSeconds(dat[0]);
						else
						compl+=";"+TimeToSeconds("00:00:00")+","+TimeToSeconds(dat[0])+ ";"+TimeToSeconds(dat[1])+","+TimeToSeconds("23:59:59");
					}
					// exc starts as null, so the first call receives null. Each later "0"
					// interval's complement is combined with the running result.
					exc=Intersecteaza(exc,compl);
				}
			}
			// s holds ";start,end" pieces in seconds, each with a leading separator; the combined
			// exclusion pieces are appended after the "1" intervals.
			if (exc!=null) s+=exc;

//aici vom reface intervalele, evitand suprapunerirea lor
			lb_ore_io.Items.Clear();
			// When s has nothing beyond the leading separator, lb_ore_io stays empty and the day
			// loop below adds no lines.
			if (s.Length>1)
			{	s=s.Substring(1);
				string[] spl= s.Split(';');
				// Row 0 holds starts, row 1 ends and row 2 a live flag; a piece whose flag drops
				// to 0 has been absorbed into another.
				int[,] intrv = new int[3,spl.Length];
				for (int i=0; i<spl.Length; i++)
				{	//[0,i] inceput interval
					//[1,i] sfarsit interval
					//[2,i] flag de ne-suprapunere
					intrv[0,i]=int.Parse(spl[i].Substring(0,spl[i].IndexOf(","))); //gasim inceput interval
					intrv[1,i]=int.Parse(spl[i].Substring(spl[i].IndexOf(",")+1)); //gasim sfarsit interval
					intrv[2,i]=1;
				}

// verificam la fiecare interval cele cu care se suprapune si le vom uni
				bool reia=true;				
				// Two live pieces overlap when the larger start is at most the smaller end, so
				// touching pieces also merge. The pass repeats until nothing changes, because a
				// piece that grows may now overlap an earlier one that was skipped. For example,
				// [0,100], [50,200] and [300,400] become [0,200] and [300,400] after one changing
				// pass and one quiet pass.
				while (reia)
				{	reia=false;
					// The surviving piece i absorbs piece j, so the lowest index of each merged
					// group keeps the result.
					for (int i=0; i<spl.Length; i++) 
					{ if (intrv[2,i]==1)
						{ for (int j=(i+1); j<spl.Length; j++) if (intrv[2,j]==1 && Math.Max(intrv[0,i],intrv[0,j])<=Math.Min(intrv[1,i],intrv[1,j]))
							{ intrv[0,i]=Math.Min(intrv[0,i],intrv[0,j]); intrv[1,i]=Math.Max(intrv[1,i],intrv[1,j]); intrv[2,j]=0; reia=true; }
						}
					}
				}

// aici facem conversia inapoi si adaugam intervalele reduse
				for (int i=0; i<spl.Length; i++) if (intrv[2,i]==1) 
					lb_ore_io.Items.Add(SecondsToTime(intrv[0,i])+"\t"+SecondsToTime(intrv[1,i])+"\t1");

			}

			// The rebuilt lb_ore_io lines all carry flag "1", so every day line has the form
			// "day\tfrom\tto\t1".
			for (int i=0;i<lst_zile_io.Items.Count;i++)
			{	if (lst_zile_io.Items[i].Checked)
				{	for (int j=0; j<lb_ore_io.Items.Count; j++)
					{	bool nou=true;
						foreach(object o in lb_zile_io.Items)
						{	if (o.Equals(lst_zile_io.Items[i].SubItems[0].Text+"\t"+lb_ore_io.Items[j].ToString()))
							{	nou=false;
								break;
							}
						}
						if (nou)
							lb_zile_io.Items.Add(lst_zile_io.Items[i].SubItems[0].Text+"\t"+lb_ore_io.Items[j].ToString());
					}
				}
			}
		}
		private void del_zile_io_Click(object sender, System.EventArgs e)
		{
			if (lb_zile_io.SelectedIndex>-1) lb_zile_io.Items.RemoveAt(lb_zile_io.SelectedIndex);
		}

		/// <summary>
		/// Appends io rule lines to lb_sinteza_io. For each lb_io1 line the handler forms zone rows
		/// from lb_z2 and point rows from lb_p2, each crossed with lb_zile_io, masini and soferi,
		/// and it forms placeholder rows when both lb_z2 and lb_p2 are empty. With no lb_zile_io
		/// lines nothing is added.
		/// </summary>
		private void add_sinteza_io_Click(object sender, System.EventArgs e)
		{   string	masini="";
			string	soferi="";
			for (int i=0;i<lb_masini_io.Items.Count;i++)
			{
	            if (masini.Length>0)
				{
					masini+="\t"+lb_masini_io.Items[i].ToString();
				}
				else
				{
					masini=lb_masini_io.Items[i].ToString();
				}
			}
			if (masini.Length==0) masini="-";
			for (int i=0;i<lb_soferi_io.Items.Count;i++)
			{
	            if (soferi.Length>0)
				{
					soferi+="\t"+lb_soferi_io.Items[i].ToString();
				}
				else
				{
					soferi=lb_soferi_io.Items[i].ToString();
				}
			}
			if (soferi.Length==0) soferi="-";
			string [] listaMasini=masini.Split('\t');
			string [] listaSoferi=soferi.Split('\t');


			// When grouping is on, field 4 of existing lines is scanned for "G<n>" and the largest
			// n is kept. Every point row from this click then gets G(n+1); existing G1 and G3, for
			// instance, make the new rows G4.
			int maxgrup=0;
			if (chb_grup_io.Checked && lb_p2.Items.Count>0)
			{
				// Lines whose field 4 does not start with "G", such as "-", are ignored.
				for (int i=0; i<lb_sinteza_io.Items.Count; i++)
				{
					if (lb_sinteza_io.Items[i].ToString().Split('\t')[4].Substring(0,1)=="G" && int.Parse(lb_sinteza_io.Items[i].ToString().Split('\t')[4].Substring(1))>maxgrup)
						maxgrup=int.Parse(lb_sinteza_io.Items[i].ToString().Split('\t')[4].Substring(1));
				}
			}

			// Zone rows are io1 (3 fields) + "zona" + "-" + z2 (4) + day line (4) + masina +
			// sofer, which is 15 fields, so the group marker sits at index 4.
			for (int i=0; i<lb_io1.Items.Count; i++)
			{ for (int j=0; j<lb_z2.Items.Count; j++)
				for (int k=0; k<lb_zile_io.Items.Count; k++)
					for (int l=0; l<listaMasini.Length; l++)
						for (int m=0; m<listaSoferi.Length; m++)
						{	bool nou=true;
							foreach(object o in lb_sinteza_io.Items)
							{	if (o.Equals(lb_io1.Items[i].ToString()+"\tzona\t-\t"+lb_z2.Items[j].ToString()+"\t"+lb_zile_io.Items[k].ToString()+"\t"+listaMasini[l]+"\t"+listaSoferi[m]))
								{	nou=false;  break;}
							}
							if (nou)
								lb_sinteza_io.Items.Add(lb_io1.Items[i].ToString()+"\tzona\t-\t"+lb_z2.Items[j].ToString()+"\t"+lb_zile_io.Items[k].ToString()+"\t"+listaMasini[l]+"\t"+listaSoferi[m]);
						}
				// Point rows use the same layout with "punct" and the group marker, so both row
				// kinds split the same way.
				for (int j=0; j<lb_p2.Items.Count; j++)
					for (int k=0; k<lb_zile_io.Items.Count; k++)
						for (int l=0; l<listaMasini.Length; l++)
							for (int m=0; m<listaSoferi.Length; m++)
							{	bool nou=true;
								foreach(object o in lb_sinteza_io.Items)
								{	if (o.Equals(lb_io1.Items[i].ToString()+"\tpunct\t"+(chb_grup_io.Checked?"G"+(maxgrup+1).ToString():"-")+"\t"+lb_p2.Items[j].ToString()+"\t"+lb_zile_io.Items[k].ToString()+"\t"+listaMasini[l]+"\t"+listaSoferi[m]))
									{	nou=false;  break;}
								}
								if (nou)
									lb_sinteza_io.Items.Add(lb_io1.Items[i].ToString()+"\tpunct\t"+(chb_grup_io.Checked?"G"+(maxgrup+1).ToString():"-")+"\t"+lb_p2.Items[j].ToString()+"\t"+lb_zile_io.Items[k].ToString()+"\t"+listaMasini[l]+"\t"+listaSoferi[m]);
							}
				// The six "-" placeholders stand in for the type, group and four z2/p2 fields,
				// keeping these rows at the same 15-field width.
				if (lb_z2.Items.Count==0 && lb_p2.Items.Count==0)
					for (int k=0; k<lb_zile_io.Items.Count; k++)
						for (int l=0; l<listaMasini.Length; l++)
							for (int m=0; m<listaSoferi.Length; m++)
							{	bool nou=true;
								foreach(object o in lb_sinteza_io.Items)
								{	if (o.Equals(lb_io1.Items[i].ToString()+"\t-\t-\t-\t-\t-\t-\t"+lb_zile_io.Items[k].ToString()+"\t"+listaMasini[l]+"\t"+listaSoferi[m]))
									{	nou=false;  break;}
								}
								if (nou)
									lb_sinteza_io.Items.Add(lb_io1.Items[i].ToString()+"\t-\t-\t-\t-\t-\t-\t"+lb_zile_io.Items[k].ToString()+"\t"+listaMasini[l]+"\t"+listaSoferi[m]);
							}
			}
		}
		private void del_sinteza_io_Click(object sender, System.EventArgs e)
		{
			if (lb_sinteza_io.SelectedIndex>-1) lb_sinteza_io.Items.RemoveAt(lb_sinteza_io.SelectedIndex);
		}
		private void clear_sinteza_io_Click(object sender, System.EventArgs e)
		{
			lb_sinteza_io.Items.Clear();
		}
		/// <summary>
		/// Replaces the list with the lines of io.txt. Because the list is cleared first, it ends
		/// up empty when the file is missing.
		/// </summary>
		private void view_sinteza_io_Click(object sender, System.EventArgs e)
		{
			lb_sinteza_io.Items.Clear();
			if (!File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"io.txt"))
				MessageBox.Show("Fisierul io.txt din directorul conflicte a fost sters, mutat sau redenumit\r\nPana la remedierea situatiei nu puteti lucra cu conflicte de tip io");
			else
			{
				StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"io.txt");
				string input;
				while ((input=sr.ReadLine())!=null)
				{
					lb_sinteza_io.Items.Add(input);
				}
				sr.Close();
			}
		}
		/// <summary>
		/// Overwrites io.txt with one line per lb_sinteza_io item, creating the conflicte folder if
		/// it does not exist.
		/// </summary>
		private void save_sinteza_io_Click(object sender, System.EventArgs e)
		{
			if (!Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"))
				Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte");

			StreamWriter sw= File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"io.txt");
			try
			{	
				for (int i=0; i<lb_sinteza_io.Items.Count; i++)
				{		
					sw.WriteLine(lb_sinteza_io.Items[i].ToString());
					sw.Flush();
				}
			}finally{if (sw!=null) sw.Dispose();}
	
			MessageBox.Show("Datele au fost salvate");
		}

		/// <summary>
		/// Same interval entry as for lb_ore_io, applied to lb_ore_g with the chb_io_g flag.
		/// </summary>
		private void add_ore_g_Click(object sender, System.EventArgs e)
		{	if (dtp_dela_g.Value > dtp_panala_g.Value)
			{	MessageBox.Show("Ora initiala nu poate fi mai mare decat cea finala");
				return;
			}
			foreach (object o in lb_ore_g.Items)
				if (o.Equals(TimeToStringMySQL(dtp_dela_g.Value)+"\t"+TimeToStringMySQL(dtp_panala_g.Value)+"\t"+(chb_io_g.Checked?"1":"0"))) return;
			lb_ore_g.Items.Add(TimeToStringMySQL(dtp_dela_g.Value)+"\t"+TimeToStringMySQL(dtp_panala_g.Value)+"\t"+(chb_io_g.Checked?"1":"0"));
		}
		private void del_ore_g_Click(object sender, System.EventArgs e)
		{
			if (lb_ore_g.SelectedIndex>-1) lb_ore_g.Items.RemoveAt(lb_ore_g.SelectedIndex);
		}

	}
}
