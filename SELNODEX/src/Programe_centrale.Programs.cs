/*
 * Event handlers on this form that manage named program tables and car schedule templates. Each
 * program is a tab-separated text file under points/programe_centrale, mirrored to up to two
 * central servers (pb[1] and server_selnodex) through download, upload, add and delete HTTP calls.
 * The text of def_cbx_progs is the key throughout: it names the local file, the combo entries and
 * the server records. A program must be locked with the Select button before it can be saved. The
 * other handlers build and check rows of program, car, geofence and time window in temp_fp, or
 * open a report for one such row.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.IO;

using MySQLDriverCS;
using Joaqs.UI;

namespace SELNODEX{
	public partial class Programe_centrale : System.Windows.Forms.Form{
		/// <summary>
		/// Two-state toggle. In the "Select" state it locks the combo and loads the chosen program;
		/// in the "Another" state it unlocks the combo for a new choice.
		/// </summary>
		private void xpButton57_Click(object sender, System.EventArgs e){
			// The list is cleared in both states, so choosing another program never leaves the old
			// rows visible.
			def_progs.Items.Clear();
			if((((Control)(this.xpButton57)).Text)=="Select"){
				((Control)(this.def_cbx_progs)).Enabled=false;
				((Control)(this.xpButton57)).Text="Another";
				// Loading happens only when the typed text exactly matches an existing combo
				// entry. A new name leaves the list empty so it can be filled and then saved.
				bool okprog=false;
				for(int i=0; i<this.def_cbx_progs.Items.Count; i++ )
					if(((Control)(this.def_cbx_progs)).Text==def_cbx_progs.Items[i].ToString()){
						okprog=true;
						break;
					}
				if(okprog){
					// The download overwrites the local copy, so the file on the chosen server
					// replaces any unsaved local edits.
					WebClient client=new WebClient();
					String[] idprog=getidprog(((Control)(this.def_cbx_progs)).Text);
					// getidprog returns {id on pb[1], flag for pb[1], id on server_selnodex, flag
					// for server_selnodex}. When the flag is "1" for both servers, only the first
					// one is used as the download source.
					if(idprog[1]=="1")
						client.DownloadFile(pb[1]+"/central/upload/programe/" + idprog[0] + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe_centrale"+ Path.DirectorySeparatorChar +((Control)(this.def_cbx_progs)).Text + ".txt" );
					else if(idprog[3]=="1")
						client.DownloadFile(server_selnodex+"/central/upload/programe/" + idprog[2] + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe_centrale"+ Path.DirectorySeparatorChar +((Control)(this.def_cbx_progs)).Text + ".txt" );
		
					
					// The local file is read only if at least one server id is a positive number.
					// An empty id is skipped before int.Parse sees it.
					if((idprog[0].Length>0 && int.Parse(idprog[0])>0) || (idprog[2].Length>0 && int.Parse(idprog[2])>0)) {
						// The file is read even when neither flag was "1" and nothing was
						// downloaded. Any local copy is then used as it stands.
						StreamReader sr = File.OpenText( Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe_centrale"+ Path.DirectorySeparatorChar +((Control)(this.def_cbx_progs)).Text + ".txt" );
						String ii=null;
						while ((ii=sr.ReadLine())!=null) {
							// Each line must hold at least nine tab-separated fields, or indexing
							// elemente throws. Any further fields are dropped.
							String[] elemente=ii.Split('\t');
							def_progs.Items.Add(new ListViewItem(new string[] {elemente[0], elemente[1], elemente[2], elemente[3], elemente[4], elemente[5], elemente[6], elemente[7], elemente[8]}  ));
						
						}
						// The reader is closed only when the loop finishes normally. No finally
						// block guards it here.
						sr.Close();
					}

				}
			}
			else{
				((Control)(this.def_cbx_progs)).Enabled=true;
				((Control)(this.def_cbx_progs)).Text="";
				((Control)(this.xpButton57)).Enabled=false;
				((Control)(this.xpButton57)).Text="Select";
			}
		}
		/// <summary>
		/// Saves the current list to the local file, registers a new name in both combos, and then
		/// pushes the file to each server whose flag is "1".
		/// </summary>
		private void xpButton55_Click(object sender, System.EventArgs e){
			// An enabled combo means Select was not pressed, so there is no locked program name to
			// save under.
			if(((Control)(this.def_cbx_progs)).Enabled){
				MessageBox.Show("Nu ati ales nici un program pentru a fi salvat (cu butonul Select)");
			}
			else{
				// CreateText truncates any existing file. The nine tab-joined columns match the
				// format read back in xpButton57_Click.
				StreamWriter sw = File.CreateText( Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe_centrale"+ Path.DirectorySeparatorChar +((Control)(this.def_cbx_progs)).Text + ".txt" );
				try{
					for(int i=0;i<def_progs.Items.Count; i++){
						sw.WriteLine(def_progs.Items[i].SubItems[0].Text+"\t" + def_progs.Items[i].SubItems[1].Text+"\t" + def_progs.Items[i].SubItems[2].Text+"\t" + def_progs.Items[i].SubItems[3].Text+"\t" + def_progs.Items[i].SubItems[4].Text+"\t" + def_progs.Items[i].SubItems[5].Text+"\t" + def_progs.Items[i].SubItems[6].Text+"\t" + def_progs.Items[i].SubItems[7].Text+"\t" + def_progs.Items[i].SubItems[8].Text);
						sw.Flush();
					}
				}
				finally{
					sw.Close();
				}
				
				// A name not yet in def_cbx_progs is added to it and to progs_group, so the
				// program becomes available in the combination builder.
				bool ok=true;
				for(int i=0; i<this.def_cbx_progs.Items.Count; i++ )
					if(((Control)(this.def_cbx_progs)).Text==def_cbx_progs.Items[i].ToString()){
						ok=false;
						break;
					}
				if(ok){
					this.def_cbx_progs.Items.Add(((Control)(this.def_cbx_progs)).Text);
					this.progs_group.Items.Add(((Control)(this.def_cbx_progs)).Text);
				}
					
				// For each server whose flag is "1", the id must be a numeric string. A positive
				// id updates the existing server record, and an id of 0 creates a new record
				// first.
				String[] idprog=getidprog(((Control)(this.def_cbx_progs)).Text);
				String rezultatserver="";
				String rezultatserver2="";
				// Upload steps: copy the file to temp/<id>.txt so the uploaded name is the server
				// id, upload that folder entry, then delete the temp copy.
				if(idprog[1]=="1") {
					if(int.Parse(idprog[0])>0) {
						File.Copy(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe_centrale"+ Path.DirectorySeparatorChar +((Control)(this.def_cbx_progs)).Text + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + idprog[0] + ".txt", true);
						rezultatserver=UploadFilesToRemoteUrl(pb[1]+"/central/upload.php?updir=programe", idprog[0]+".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp");
						File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + idprog[0] +".txt");
						MessageBox.Show("The group was successfuly updated on your central server");
					}
					else if(int.Parse(idprog[0])==0){
						// upsloggeofpuncte carries user and password separated by a tab, and it
						// must contain at least one tab.
						String[] creda=upsloggeofpuncte.Split('\t');
						String rezultatpe=postPage(pb[1]+"/central/addprog.php", "nume="+((Control)(this.def_cbx_progs)).Text+"&firma="+firma+"&user="+creda[0]+"&pass="+creda[1]);
						// The new server id is the text between the first "(" and the first ")" of
						// the reply. For a reply of "added (42)", lastidp becomes "42" and the
						// file is uploaded as 42.txt. A reply without that pattern skips the
						// upload silently.
						if(rezultatpe.IndexOf("(")>=0 && rezultatpe.IndexOf(")")>rezultatpe.IndexOf("(")){
							String lastidp=rezultatpe.Substring(rezultatpe.IndexOf("(")+1,rezultatpe.IndexOf(")")-rezultatpe.IndexOf("(")-1);
							File.Copy(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe_centrale"+ Path.DirectorySeparatorChar +((Control)(this.def_cbx_progs)).Text + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + lastidp + ".txt", true);
							rezultatserver=UploadFilesToRemoteUrl(pb[1]+"/central/upload.php?updir=programe", lastidp+".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp");
							File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + lastidp +".txt");
						}
					}
				}
				// Checked on its own, not as an else branch, so a program flagged on both servers
				// is uploaded to both.
				if(idprog[3]=="1") {
					if(int.Parse(idprog[2])>0) {
						File.Copy(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe_centrale"+ Path.DirectorySeparatorChar +((Control)(this.def_cbx_progs)).Text + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + idprog[2] + ".txt", true);
						rezultatserver2=UploadFilesToRemoteUrl(server_selnodex+"/central/upload.php?updir=programe", idprog[2]+".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp");
						File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + idprog[2] +".txt");
						MessageBox.Show("The group was successfuly updated on central server");
					}
					else if(int.Parse(idprog[2])==0) {
						String[] creda=upsloggeofpuncte.Split('\t');
						String rezultatpe=postPage(server_selnodex+"/central/addprog.php", "nume="+((Control)(this.def_cbx_progs)).Text+"&firma="+firma+"&user="+creda[0]+"&pass="+creda[1]);
						if(rezultatpe.IndexOf("(")>=0 && rezultatpe.IndexOf(")")>rezultatpe.IndexOf("(")){
							String lastidp=rezultatpe.Substring(rezultatpe.IndexOf("(")+1,rezultatpe.IndexOf(")")-rezultatpe.IndexOf("(")-1);	
							File.Copy(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe_centrale"+ Path.DirectorySeparatorChar +((Control)(this.def_cbx_progs)).Text + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + lastidp + ".txt", true);
							rezultatserver2=UploadFilesToRemoteUrl(server_selnodex+"/central/upload.php?updir=programe", lastidp+".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp");
							File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + lastidp +".txt");
						}
					}
				}
				// This confirmation appears whatever the upload replies were.
				MessageBox.Show("Programul a fost salvat");
			}
		}	
		/// <summary>
		/// Deletes the program named in the combo after the user confirms. The name is removed from
		/// def_cbx_progs, then from the servers and the local file, then from progs_group, and the
		/// controls are reset.
		/// </summary>
		private void xpButton54_Click(object sender, System.EventArgs e) {
			if(MessageBox.Show("Vreti intr-adevar sa stergeti acest grup de puncte?",  "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes ){
				for(int i=0;i<this.def_cbx_progs.Items.Count; i++)
					if(((ComboBox)(this.def_cbx_progs)).Items[i].ToString()==((Control)(this.def_cbx_progs)).Text){
						((ComboBox)(this.def_cbx_progs)).Items.RemoveAt(i);
						def_progs.Items.Clear();
						// Servers are contacted only when a local file exists. Without one, only
						// the combo entries are removed.
						if ( File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe_centrale"+ Path.DirectorySeparatorChar +((Control)(this.def_cbx_progs)).Text + ".txt" ) ){
							String[] idprog=getidprog(((Control)(this.def_cbx_progs)).Text);
							String rezultat="";
							
							// rezultat gathers the replies, each tagged "SC:" for pb[1] or "SP:"
							// for server_selnodex, so one "R:DA" check covers both servers.
							if(idprog[1]=="1" && int.Parse(idprog[0])>0) {
								rezultat="SC:"+postPage(pb[1]+"/central/delprog.php", "idp="+idprog[0]);	
							}
							if(idprog[3]=="1" && int.Parse(idprog[2])>0) {
								rezultat+=",SP:"+postPage(server_selnodex+"/central/delprog.php", "idp="+idprog[2]);
							}
							// When a server was contacted or none answered, the local file is kept whenever no
							// response contained "R:DA". If
							// only one of two servers succeeds, the delete still counts as
							// successful. The combo entry has already been removed at this point.
							if((rezultat.Length>0 || (idprog[1]!="1" && idprog[3]!="1")) && rezultat.IndexOf("R:DA")<0){
								// This early return leaves the local file, the progs_group entry
								// and the locked control state untouched.
								MessageBox.Show("Eroare de comunicare cu serverele centrale!");
								return;
							}
							File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe_centrale"+ Path.DirectorySeparatorChar +((Control)(this.def_cbx_progs)).Text + ".txt" );

						}
							
					}
				// The program also disappears from the combination builder's program list.
				for(int i=0;i<this.progs_group.Items.Count; i++)
					if(((ComboBox)(this.progs_group)).Items[i].ToString()==((Control)(this.def_cbx_progs)).Text)
						((ComboBox)(this.progs_group)).Items.RemoveAt(i);
				
				((Control)(this.def_cbx_progs)).Text="";
				((Control)(this.xpButton57)).Text="Select";
				((Control)(this.xpButton57)).Enabled=true;
				((Control)(this.def_cbx_progs)).Enabled=true;
				MessageBox.Show("Programul a fost sters");
			}
		}
		/// <summary>
		/// Opens the rapfp_centrale dialog for the single combination currently chosen in the group
		/// combos and time pickers.
		/// </summary>
		private void xpButton70_Click(object sender, System.EventArgs e) {
			// Times are compared as seconds since midnight, so 08:30:00 becomes 30600. Only a
			// start later than the end is rejected, so equal times pass here.
			if(h_from1.Value.Hour*3600 + h_from1.Value.Minute*60 + h_from1.Value.Second > h_to1.Value.Hour*3600 + h_to1.Value.Minute*60 + h_to1.Value.Second){
				MessageBox.Show("Ora de pornire este mai mare decat ora de sosire!");
				return;
			}
			if(progs_group.SelectedIndex<0){
				MessageBox.Show("Nu ati ales nici un program.");
				return;
			}
			if(cars_group.SelectedIndex<0){
				MessageBox.Show("Nu ati ales nici o masina.");
				return;
			}
			if(geofs_group.SelectedIndex<0){
				MessageBox.Show("Nu ati ales nici un geofencing.");
				return;
			}
			// The dialog gets this form as its owner argument. Its lists are cleared before the
			// single row is added.
			rapfp_centrale gp=new rapfp_centrale(this);
			gp.def_fp.Items.Clear();
			gp.def_stat.Items.Clear();
			gp.def_progs.Items.Clear();
			gp.day.Text=parinte.DateToStringMySQL(day1.Value);
			gp.def_fp.Items.Add(new ListViewItem(new string[] {progs_group.Text,cars_group.Text,geofs_group.Text,parinte.TimeToStringMySQL(h_from1.Value), parinte.TimeToStringMySQL(h_to1.Value)}  ));
			gp.ShowDialog();
		}
		/// <summary>
		/// Appends a row of program, car, geofence, start and end to temp_fp after validation.
		/// </summary>
		private void xpButton58_Click(object sender, System.EventArgs e) {
			if(progs_group.SelectedIndex<0){
				MessageBox.Show("Nu ati ales nici un program.");
				return;
			}
			if(cars_group.SelectedIndex<0){
				MessageBox.Show("Nu ati ales nici o masina.");
				return;
			}
			if(geofs_group.SelectedIndex<0){
				MessageBox.Show("Nu ati ales nici un geofencing.");
				return;
			}
			// Unlike the report button, this check rejects equal start and end times, so each
			// stored window has positive length.
			if(parinte.TimeToSeconds(parinte.TimeToStringMySQL(h_from1.Value))>= parinte.TimeToSeconds(parinte.TimeToStringMySQL(h_to1.Value))){
				MessageBox.Show("Ora de incepere nu poate fi mai mare decat ora de terminare.");
				return;
			}
			bool okadd=true;
			for (int i = 0; i < temp_fp.Items.Count;i++){
				// Overlap is checked only against rows for the same car, found by the text in
				// column 1, with times from columns 3 and 4. A positive result from
				// parinte.intersect counts as a clash. Different cars may share any time window.
				if(cars_group.Text==temp_fp.Items[i].SubItems[1].Text && parinte.intersect(parinte.TimeToSeconds(parinte.TimeToStringMySQL(h_from1.Value)),parinte.TimeToSeconds(parinte.TimeToStringMySQL(h_to1.Value)),parinte.TimeToSeconds((temp_fp.Items[i].SubItems[3].Text)),parinte.TimeToSeconds((temp_fp.Items[i].SubItems[4].Text)))>0){
					MessageBox.Show("Exista deja o combinatie cu aceeasi masina pe un interval de timp care se suprapune peste cel ales");
					okadd=false;
					break;
				}
			}
			if(okadd){
				temp_fp.Items.Add(new ListViewItem(new string[] {progs_group.Text,cars_group.Text,geofs_group.Text,parinte.TimeToStringMySQL(h_from1.Value), parinte.TimeToStringMySQL(h_to1.Value)}  ));
			}
		}
		/// <summary>
		/// Iterates from the end so that RemoveAt does not shift rows that are still to be visited.
		/// </summary>
		private void xpButton59_Click(object sender, System.EventArgs e) {
			for (int i=temp_fp.Items.Count-1; i >=0; i--)
				if (temp_fp.Items[i].Checked) temp_fp.Items.RemoveAt(i); 
		}		
		/// <summary>
		/// Same Sel/Alt toggle as xpButton57_Click, applied to combination templates. It uses
		/// getidtfp, the tfp upload folder and local files under sabloane/central_fp.
		/// </summary>
		private void selfp_Click(object sender, System.EventArgs e){
			temp_fp.Items.Clear();
			if((((Control)(this.selfp)).Text)=="Sel"){
				((Control)(this.temp_cbx_tfp)).Enabled=false;
				((Control)(this.selfp)).Text="Alt";
				bool okprog=false;
				for(int i=0; i<this.temp_cbx_tfp.Items.Count; i++ )
					if(((Control)(this.temp_cbx_tfp)).Text==temp_cbx_tfp.Items[i].ToString()){
						okprog=true;
						break;
					}
				if(okprog){
					WebClient client=new WebClient();
					String[] idprog=getidtfp(((Control)(this.temp_cbx_tfp)).Text);
					if(idprog[1]=="1")
						client.DownloadFile(pb[1]+"/central/upload/tfp/" + idprog[0] + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + "central_fp"+ Path.DirectorySeparatorChar +((Control)(this.temp_cbx_tfp)).Text + ".txt" );
					else if(idprog[3]=="1")
						client.DownloadFile(server_selnodex+"/central/upload/tfp/" + idprog[2] + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + "central_fp"+ Path.DirectorySeparatorChar +((Control)(this.temp_cbx_tfp)).Text + ".txt" );
					// A template is read only if at least one server id is positive, as in the
					// program loader.
					if((idprog[0].Length>0 && int.Parse(idprog[0])>0) || (idprog[2].Length>0 && int.Parse(idprog[2])>0)) {
						StreamReader sr = File.OpenText( Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sabloane" + Path.DirectorySeparatorChar + "central_fp"+ Path.DirectorySeparatorChar +((Control)(this.temp_cbx_tfp)).Text + ".txt" );
						String ii=null;
						while ((ii=sr.ReadLine())!=null) {
							// Each template line must have at least five tab-separated fields,
							// matching the rows built by xpButton58_Click.
							String[] elemente=ii.Split('\t');
							temp_fp.Items.Add(new ListViewItem(new string[] {elemente[0], elemente[1], elemente[2], elemente[3], elemente[4]}  ));
						}
						// The reader is closed only when the loop finishes normally. No finally
						// block guards it here.
						sr.Close();
					}
				}
			}
			else{
				((Control)(this.temp_cbx_tfp)).Enabled=true;
				((Control)(this.temp_cbx_tfp)).Text="";
				((Control)(this.selfp)).Enabled=false;
				((Control)(this.selfp)).Text="Sel";
			}
		}
	}
}
