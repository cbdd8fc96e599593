/*
 * A Windows Forms dialog that, when constructed, reads an HTML-like vehicle export from
 * temp/cars.txt. It splits the body into six sections and fills list views and the grup combo box
 * with machines, groups, subgroups, the links between them and firms. For every machine it then
 * follows the links from machine to subgroups to groups to group names, and writes the names into
 * that machine's second column. Finally it loads saved rows from estimcons.txt in the working
 * directory, or creates that file empty when it is absent. The lookup from groups to names depends
 * on ggdd and grup.Items staying aligned by index.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Sockets;
using System.IO;
using System.Web.UI;
using System.Web.Security;
using System.Web;
using Joaqs.UI;

namespace SELNODEX
{
	public partial class Consum: System.Windows.Forms.Form
	{
		internal string limbaj="romana";
		internal int index_limbaj=0;
		internal System.Windows.Forms.ComboBox masina;
		private System.Windows.Forms.TextBox vmin;
		private System.Windows.Forms.TextBox ralanti;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox vmax;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox consumul;
		private Joaqs.UI.XpButton add;
		private Joaqs.UI.XpButton remove;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox referinta;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox ddemaraj;
		private System.Windows.Forms.TextBox sdemaraj;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private Joaqs.UI.XpButton save;
		private System.Windows.Forms.ListBox intervale;
		private System.Windows.Forms.Label label13;
		private Joaqs.UI.XpButton xpButton1;
		private System.Windows.Forms.RichTextBox gtext;
		private Joaqs.UI.XpButton bonuri;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private Joaqs.UI.XpButton xpButton2;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private Joaqs.UI.XpButton xpButton3;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.Label label24;
		private Joaqs.UI.XpButton xpButton5;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label26;
		private Joaqs.UI.XpButton xpButton6;
		internal System.Windows.Forms.TabControl tabcontrol;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.TabPage tabPage6;
		internal System.Windows.Forms.ComboBox tip;
		private System.Windows.Forms.Label label30;
		internal System.Windows.Forms.ComboBox marca;
		internal System.Windows.Forms.ComboBox model;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label29;
		internal System.Windows.Forms.ComboBox masina_basic;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.NumericUpDown viteze;
		private System.Windows.Forms.NumericUpDown capacitate;
		internal System.Windows.Forms.ComboBox masina_detalii;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Label label31;
		private Joaqs.UI.XpButton xpButton4;
		private Joaqs.UI.XpButton xpButton8;
		private System.Windows.Forms.TextBox randament;
		private System.Windows.Forms.TextBox capcal;
		private System.Windows.Forms.TextBox sporstart;
		private System.Windows.Forms.TextBox cfaer;
		private System.Windows.Forms.TextBox cfroti;
		private System.Windows.Forms.Label label48;
		private System.Windows.Forms.TextBox ralant;
		private System.Windows.Forms.Label label47;
		private System.Windows.Forms.Label label44;
		private System.Windows.Forms.Label label46;
		private System.Windows.Forms.Label label43;
		private System.Windows.Forms.Label label45;
		private System.Windows.Forms.Label label42;
		private System.Windows.Forms.Label label41;
		private System.Windows.Forms.Label label40;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.Label label37;
		private System.Windows.Forms.Label label38;
		private System.Windows.Forms.NumericUpDown masa;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.TabPage tabPage7;
		internal System.Windows.Forms.ListView senzori;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		internal System.Windows.Forms.ComboBox car_io;
		private System.Windows.Forms.Label label49;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private Joaqs.UI.XpButton xpButton9;
		private System.Windows.Forms.Label label50;
		private System.Windows.Forms.TextBox rezervor;
		private System.Windows.Forms.Label label52;
		private System.Windows.Forms.Label label51;
		private System.Windows.Forms.TabPage tabPage8;
		private System.Windows.Forms.Label label53;
		private System.Windows.Forms.Label label58;
		private System.Windows.Forms.ComboBox subgrup;
		private System.Windows.Forms.ComboBox grup;
		private Joaqs.UI.XpDateTimePicker dela;
		private System.Windows.Forms.Label label56;
		private System.Windows.Forms.Label label57;
		private Joaqs.UI.XpDateTimePicker panala;
		internal System.Windows.Forms.ListView carlist;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.CheckBox carcheck;
		private System.Windows.Forms.Label label54;
		private Joaqs.UI.XpButton xpButton29;
		private Joaqs.UI.XpButton xpButton23;
		private Joaqs.UI.XpButton xpButton7;
		private Joaqs.UI.XpButton xpButton14;
		private System.Windows.Forms.ListView lst_grupuri;
		private System.Windows.Forms.ColumnHeader columnHeader81;
		private System.Windows.Forms.ColumnHeader columnHeader82;
		private System.Windows.Forms.ListView grupuri_subgrupuri;
		private System.Windows.Forms.ColumnHeader columnHeader85;
		private System.Windows.Forms.ColumnHeader columnHeader86;
		private System.Windows.Forms.ListView subgrupuri_masini;
		private System.Windows.Forms.ColumnHeader columnHeader87;
		private System.Windows.Forms.ColumnHeader columnHeader88;
		private System.Windows.Forms.ListView lst_subgrupuri;
		private System.Windows.Forms.ColumnHeader columnHeader89;
		private System.Windows.Forms.ColumnHeader columnHeader90;
		private System.Windows.Forms.ListView lst_masini;
		private System.Windows.Forms.ColumnHeader columnHeader83;
		private System.Windows.Forms.ColumnHeader columnHeader84;
		private System.Windows.Forms.ListView firme;
		private System.Windows.Forms.ColumnHeader columnHeader91;
		private System.Windows.Forms.ColumnHeader columnHeader92;
		private System.Windows.Forms.RichTextBox container;
		private Joaqs.UI.XpButton xpButton10;
		internal System.Windows.Forms.ListView regac;
		private System.Windows.Forms.ColumnHeader columnHeader79;
		private System.Windows.Forms.ColumnHeader columnHeader80;
		internal System.Windows.Forms.ListView regvit;
		private System.Windows.Forms.ColumnHeader columnHeader102;
		private System.Windows.Forms.ColumnHeader columnHeader103;
		private System.Windows.Forms.ListView estimcons;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private Joaqs.UI.XpButton xpButton11;
		private Joaqs.UI.XpButton xpButton12;
		private Joaqs.UI.XpButton xpButton13;
		private Joaqs.UI.InputTextBox inputTextBox1;
		private Joaqs.UI.XpButton xpButton15;
		private Joaqs.UI.XpButton xpButton16;
		private Joaqs.UI.XpButton xpButton17;
		private Joaqs.UI.InputTextBox inputTextBox2;
		private Joaqs.UI.XpButton xpButton18;
		private Joaqs.UI.InputTextBox inputTextBox3;
		private System.Windows.Forms.Label label5;
		internal string server="";
		/// <summary>
		/// Holds one "id;third field" entry per group parsed from the groups section, at the same
		/// index as that group's name in grup.Items, so ggdd[k] and grup.Items[k] describe the same
		/// group. It stays null unless the data file parses past the message check.
		/// </summary>
		internal string[] ggdd=null;
		internal Form1 parinte=null;
		private System.ComponentModel.Container components = null;
		public Consum(Form1 parinte)
		{
			// Builds the controls first, because every later step writes to them.
			InitializeComponent();
			
			this.setlanguage(0,"","");
			this.parinte=parinte;
			// Loads the whole data file as plain text into the container text box, whose Text is
			// then parsed.
			container.LoadFile(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"cars.txt",RichTextBoxStreamType.PlainText);
			// Keeps everything after the six-character "<body>" tag. If the tag is missing,
			// IndexOf gives -1 and the +6 starts the text at index 5.
			string lst=container.Text.Substring(container.Text.IndexOf("<body>")+6);
			// A body with no "<br>", or with one only at index 0, is shown as a message without
			// its closing tags, and nothing is loaded.
			if(lst.IndexOf("<br>")<1)
			{
				MessageBox.Show(lst.Replace("</body></html>",""));
			}
			else
			{
				// Cuts the text at "</body>", turns each section header into a newline and every
				// other "<br>" into a tab, which leaves newline-separated sections of
				// tab-separated records. "<br>Subgrupuri-Masini<br>" has to be replaced before
				// "Masini<br>", or its tail would be stripped. The plain "<br>" replacement has to
				// run last. "Masini<br>" is removed without a newline, so the leading header
				// vanishes.
				lst=lst.Substring(0,lst.IndexOf("</body>")).Replace("<br>Firme<br>","\n").Replace("<br>Subgrupuri-Masini<br>","\n").Replace("Masini<br>","").Replace("<br>Grupuri<br>","\n").Replace("<br>Grupuri-Subgrupuri<br>","\n").Replace("<br>Subgrupuri<br>","\n").Replace("<br>","\t");
				string[] first=lst.Split('\n');
				lst_masini.Items.Clear();
				string[] itms=first[0].Split('\t');
				// Each machine record becomes a row whose second column starts empty and is filled
				// with group names further down.
				for(int i=0;i<itms.Length;i++) lst_masini.Items.Add(new ListViewItem(new string[]{itms[i],""}));
				grup.Items.Clear();
				string mmdd="";
				
				string[] gg=first[1].Split('\t');
				// Only records with a ';' after the first character count. Each is split as
				// id;name;third field: the name goes to the combo box and "id;third" is appended
				// to mmdd, joined by tabs.
				for(int i=0;i<gg.Length;i++) if(gg[i].IndexOf(";")>0)
					{
						string[] g=gg[i].Split(';');
						grup.Items.Add(g[1]);
						mmdd=mmdd+((mmdd.Length>0)?"\t":"")+g[0]+";"+g[2];
					}
				// One entry per group name added above, in the same order. With no groups, mmdd is
				// empty and ggdd becomes a single empty string.
				ggdd=mmdd.Split('\t');
				// The catch-all entry is added after the split, so it has no partner in ggdd.
				grup.Items.Add("Toate");
				grup.Text="Toate";
				
				lst_subgrupuri.Items.Clear();
				string[] ss=first[2].Split('\t');
				// Subgroup, link and firm records are split at their first ';' into two columns.
				// Records without a ';' past index 0 are dropped.
				for(int i=0;i<ss.Length;i++)if(ss[i].IndexOf(";")>0) lst_subgrupuri.Items.Add(new ListViewItem(new string[]{ss[i].Substring(0,ss[i].IndexOf(";")),ss[i].Substring(ss[i].IndexOf(";")+1)}));
				grupuri_subgrupuri.Items.Clear();
				string[] super=first[3].Split('\t');
				for(int i=0;i<super.Length;i++)if(super[i].IndexOf(";")>0) grupuri_subgrupuri.Items.Add(new ListViewItem(new string[]{super[i].Substring(0,super[i].IndexOf(";")),super[i].Substring(super[i].IndexOf(";")+1)}));
				subgrupuri_masini.Items.Clear();
				string[] supermini=first[4].Split('\t');
				for(int i=0;i<supermini.Length;i++)if(supermini[i].IndexOf(";")>0) subgrupuri_masini.Items.Add(new ListViewItem(new string[]{supermini[i].Substring(0,supermini[i].IndexOf(";")),supermini[i].Substring(supermini[i].IndexOf(";")+1)}));
				firme.Items.Clear();
				string[] fff=first[5].Split('\t');
				// This loop stops one short, so the last tab-separated piece of the firms section
				// is never added.
				for(int i=0;i<fff.Length-1;i++)if(fff[i].IndexOf(";")>0) firme.Items.Add(new ListViewItem(new string[]{fff[i].Substring(0,fff[i].IndexOf(";")),fff[i].Substring(fff[i].IndexOf(";")+1)}));
				
				
				// For each machine, each level is collected as a ';'-delimited set such as ";a;b;"
				// that starts as ";".
				for(int i=0;i<lst_masini.Items.Count;i++)
				{
					string ss1=";";
					string vv=";";
					string gg1=";";
					for(int j=0;j<subgrupuri_masini.Items.Count;j++)
						if(lst_masini.Items[i].SubItems[0].Text==subgrupuri_masini.Items[j].SubItems[1].Text) ss1+=(ss1.Replace(";"+subgrupuri_masini.Items[j].SubItems[0].Text+";","").Length==ss1.Length)?subgrupuri_masini.Items[j].SubItems[0].Text+";":"";
					// A set longer than ";" holds at least one id. Substring strips the outer
					// delimiters before splitting.
					if(ss1.Length>2)
					{
						string[] cimp=ss1.Substring(1,ss1.Length-2).Split(';');
						for(int y=0;y<cimp.Length;y++)
							for(int u=0;u<grupuri_subgrupuri.Items.Count;u++)
								if(cimp[y]==grupuri_subgrupuri.Items[u].SubItems[1].Text)vv+=(vv.Replace(";"+grupuri_subgrupuri.Items[u].SubItems[0].Text+";","").Length==vv.Length)?grupuri_subgrupuri.Items[u].SubItems[0].Text+";":"";
					}
					if(vv.Length>2)
					{
						string[] total=vv.Substring(1,vv.Length-2).Split(';');
						for(int yt=0;yt<total.Length;yt++)
							for(int utt=0;utt<ggdd.Length;utt++)
								if(total[yt]==ggdd[utt].Split(';')[0])gg1+=(gg1.Replace(";"+grup.Items[utt].ToString()+";","").Length==gg1.Length)?grup.Items[utt].ToString()+";":"";
					}
					// Example: links (s1,B1), (s2,B1) and (s1,B1) give ";s1;s2;" for machine B1.
					// Links (g1,s1) and (g1,s2) then give ";g1;". If ggdd[0] is "g1;x" and
					// grup.Items[0] is "Fleet", column 1 becomes ";Fleet;". A machine with no
					// links keeps ";".
					lst_masini.Items[i].SubItems[1].Text=gg1;
				}
				// Saved estimates live in the working directory, not under temp, and are read only
				// when the data file got past the message check.
				if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"estimcons.txt")){
					StreamReader file=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"estimcons.txt");
					string line=null;
					while((line=file.ReadLine())!=null)
					{
						string[] lnn=line.Split('\t');
						// Only lines with exactly seven tab-separated fields become rows. Other
						// lines are skipped without notice.
						if(lnn.Length==7)
						{
							estimcons.Items.Add(new ListViewItem(lnn));
						}
					}
					file.Close();
				}else{
					// Creates an empty file so that it exists from now on. The writer that is
					// returned is closed at once.
					System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"estimcons.txt").Close();
				}
			}
		}
		/// <summary>
		/// When disposing explicitly, releases the designer's component container first, then lets
		/// the base form dispose its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
