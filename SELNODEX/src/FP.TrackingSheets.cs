/*
 * Event handlers of the FP form that keep two list views in step: listView2 holds the rows,
 * smK_EditListView1 holds edit rows, and the '~'-separated string indici records by position which
 * listView2 row each edit row mirrors. The add and edit buttons read clienti.txt and fill a
 * dialog's harta list with the distinct names from its second tab-separated column before showing
 * the dialog. The delete handlers remove edit rows together with their mirrored listView2 rows and
 * then rebuild indici. Setting the edit list's TabIndex to 2000 writes the edit rows back into
 * listView2. The remaining handlers show hints in helpmic in the chosen language and switch report
 * tabs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Web.Mail;


namespace SELNODEX
{
	public partial class FP : System.Windows.Forms.Form
	{
      #region Evenimente

      //buton add
      #region xpButton11_Click
      private void xpButton11_Click(object sender, System.EventArgs e)
      {
         int[] data = {dtpData.Value.Year,dtpData.Value.Month,dtpData.Value.Day};
         // The route sheet for the chosen day must exist as SELNODEX/year/month/day.txt under the
         // working directory, e.g. 2014/3/7.txt, with no zero padding.
         if (!File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"SELNODEX"+Path.DirectorySeparatorChar+data[0]+Path.DirectorySeparatorChar+data[1]+Path.DirectorySeparatorChar+data[2]+".txt"))
            MessageBox.Show("Nu puteti face adaugari pana nu generati si salvati o foaie de parcurs pentru ziua dorita");
         else if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt"))
         {
            add_point_fp frmInsertAirplane = new add_point_fp(this);
            // puncte collects the distinct names joined by tabs, and it is split again on every
            // line to test for duplicates.
            string puncte="";
            frmInsertAirplane.harta.Items.Clear();
            System.IO.StreamReader fileOpen = System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt");
            string lineFile = null;
            while ((lineFile = fileOpen.ReadLine()) != null)
            {
               // Only the second tab-separated field is used, and lines whose second field is
               // empty add nothing.
               string[] harti=lineFile.Split('\t');
               // A name is skipped when it is already a whole entry of puncte, so duplicates are
               // listed once.
               if (harti[1].Length>0)
                  if (Array.IndexOf(puncte.Split('\t'),harti[1])<0)
                     puncte+=(puncte.Length>0?"\t":"")+harti[1];
            }
            fileOpen.Close();
            // Splitting an empty puncte still yields one empty element, so when no names were
            // collected the list gets a single blank entry and the Length check below is always
            // true.
            string[] adicare=puncte.Split('\t');
         
            for(int k=0;k<adicare.Length;k++)
               frmInsertAirplane.harta.Items.Add(adicare[k]);
            if (adicare.Length>0)
               frmInsertAirplane.harta.SelectedIndex=0;
            // The reader is already closed here, so clienti.txt is not held open while the modal
            // dialog is shown.
            frmInsertAirplane.ShowDialog();  
         }
         else
            MessageBox.Show("Fisierul clienti.txt a fost sters neautorizat. Contactati furnizorul programului");
      }
      #endregion
      //buton edit
      #region xpButton8_Click
      private void xpButton8_Click(object sender, System.EventArgs e)
      {
         // Only the first selected row is used to fill the edit dialog.
         if (smK_EditListView1.SelectedItems.Count<1)
            MessageBox.Show("Nu ati selectat nici un punct pentru a fi editat");
         else if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt"))
         {
            edit_point_fp frmEditAirplane = new edit_point_fp(this);
            string puncte="";
            frmEditAirplane.harta.Items.Clear();
            System.IO.StreamReader fileOpen = System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt");
            string lineFile = null;
            while ((lineFile = fileOpen.ReadLine()) != null)
            {
               string[] harti=lineFile.Split('\t');
               // This is the same distinct-name collection as in the add handler. No item is
               // preselected, because harta's text is set from the row below.
               if (harti[1].Length>0)
                  if (Array.IndexOf(puncte.Split('\t'),harti[1])<0)
                     puncte+=(puncte.Length>0?"\t":"")+harti[1];
            }
            fileOpen.Close();
            string[] adicare=puncte.Split('\t');
            
            for(int k=0;k<adicare.Length;k++)
               frmEditAirplane.harta.Items.Add(adicare[k]);
            // The row's columns map as follows: column 0 goes to punct, column 1 to harta and
            // column 2 to adresa.
            frmEditAirplane.harta.Text=smK_EditListView1.SelectedItems[0].SubItems[1].Text;
            frmEditAirplane.punct.Text=smK_EditListView1.SelectedItems[0].SubItems[0].Text;
            frmEditAirplane.adresa.Text=smK_EditListView1.SelectedItems[0].SubItems[2].Text;
            frmEditAirplane.ShowDialog();
                  
         }
         else
            MessageBox.Show("Fisierul clienti.txt a fost sters neautorizat. Contactati furnizorul programului");
      }
      #endregion
      #region xpButton9_Click
      private void xpButton9_Click(object sender, System.EventArgs e)
      {
         int i;
         // The check marks in listView2 serve as scratch flags. They are cleared first, and then
         // set on the rows whose mirror is checked for deletion.
         for (i=0;i<listView2.Items.Count;i++)
            listView2.Items[i].Checked=false;
         // Position i in matrix pairs edit row i with listView2 row matrix[i].
         string[] matrix=indici.Length>0?indici.Split('~'):new string[0];
         for(i=0;i<matrix.Length;i++)
         {
            // Reads the edit row by position before any row is removed; an empty indici gives
            // no entries, so no row is read.
            if(smK_EditListView1.Items[i].Checked)
            {
               listView2.Items[int.Parse(matrix[i])].Checked=true;
            }
         }
         // Walking CheckedItems backwards removes the rows without shifting those still to visit.
         for(i=smK_EditListView1.CheckedItems.Count-1;i>=0;i--)
         {
            smK_EditListView1.CheckedItems[i].Remove();
         }
         // Walking matrix from the end removes higher listView2 indices first; since indici is
         // rebuilt in ascending order, earlier indices stay valid, and kept rows are checked so
         // the rebuild finds them. For example, indici "2~5~7" with edit row 1 checked removes row
         // 5, row 7 shifts to 6, and indici becomes "2~6".
         for(i=matrix.Length-1;i>=0;i--)
         {
            if(listView2.Items[int.Parse(matrix[i])].Checked)
            {
               listView2.Items[int.Parse(matrix[i])].Remove();
            }
            else
            {
               listView2.Items[int.Parse(matrix[i])].Checked=true;
            }
         }
         // At this point only the kept mirrored rows are checked, so their new positions form the
         // fresh indici.
         indici="";
         for (i=0;i<listView2.Items.Count;i++)
            if (listView2.Items[i].Checked)
               indici=indici+(indici.Length==0?"":"~")+i.ToString();
      }
      #endregion
      //delete all
      #region xpButton10_Click
      private void xpButton10_Click(object sender, System.EventArgs e)
      {
         int i;
         // Checking every edit row makes the delete steps below remove all of them along with
         // every mirrored listView2 row. No listView2 row is left checked, so indici ends empty.
         for (i=0;i<smK_EditListView1.Items.Count;i++)
            smK_EditListView1.Items[i].Checked=true;
         for (i=0;i<listView2.Items.Count;i++)
            listView2.Items[i].Checked=false;
         string[] matrix=indici.Length>0?indici.Split('~'):new string[0];
         for(i=0;i<matrix.Length;i++)
         {
            if(smK_EditListView1.Items[i].Checked)
            {
               listView2.Items[int.Parse(matrix[i])].Checked=true;
            }
         }
         for(i=smK_EditListView1.CheckedItems.Count-1;i>=0;i--)
         {
            smK_EditListView1.CheckedItems[i].Remove();
         }
         for(i=matrix.Length-1;i>=0;i--)
         {
            if(listView2.Items[int.Parse(matrix[i])].Checked)
            {
               listView2.Items[int.Parse(matrix[i])].Remove();
            }
            else
            {
               listView2.Items[int.Parse(matrix[i])].Checked=true;
            }
         }
         indici="";
         for (i=0;i<listView2.Items.Count;i++)
            if (listView2.Items[i].Checked)
               indici=indici+(indici.Length==0?"":"~")+i.ToString();
      }
      #endregion
			
		#region xpButton5_MouseDown
		private void xpButton5_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) 
		{
			// The hint is placed at the cursor, converted to the parent's coordinates by
			// subtracting its location and the abaterex and abaterey offsets, and moved 50 pixels
			// further left.
			helpmic.Location = new Point(Control.MousePosition.X - helpmic.Parent.Location.X - this.abaterex - 50, Control.MousePosition.Y  - helpmic.Parent.Location.Y - this.abaterey);
			helpmic.Visible = true;
			helpmic.Size = new Size (100,70);
			// A limbaj value other than the four handled here leaves the hint's previous text
			// unchanged.
			switch (this.limbaj)
			{
				case "romana":
					helpmic.Text="Click stanga pentru a sterge liniile bifate";
					break;
               case "engleza":
					helpmic.Text="Left click to delete checked items";
					break;
               case "franceza":
					helpmic.Text="Cliquez au gouche si vous voulez effacer les lignes enrrayees";
					break;
               case "germana":
					helpmic.Text="Linke Maustaste, um markierte Objekte löschen";
					break;
                  		
			}						
		}
		#endregion

		#region xpButton5_MouseLeave
		private void xpButton5_MouseLeave(object sender, System.EventArgs e) 
		{
			// Hides the hint as soon as the pointer leaves the button.
			helpmic.Visible=false;
		}		
		#endregion

		#region smK_EditListView1_TabIndexChanged
		private void smK_EditListView1_TabIndexChanged(object sender, System.EventArgs e)
		{
			// A TabIndex of 2000 acts as a signal to copy every edit row back into the listView2
			// row it mirrors, column by column up to listView2's column count.
			if (smK_EditListView1.TabIndex==2000)
			{
				string[] matrix=indici.Split('~');
				for(int i=0;i<matrix.Length;i++)
					for(int j=0;j<listView2.Columns.Count;j++)
						listView2.Items[int.Parse(matrix[i])].SubItems[j].Text=smK_EditListView1.Items[i].SubItems[j].Text;
				// Resetting the value to 3 raises this event again, but the check above then does
				// nothing, so the copy runs once per signal.
				smK_EditListView1.TabIndex=3;
			}
		}
		#endregion

		#region button17_MouseDown
		private void button17_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) 
		{
			// Unlike the delete-lines hint, this one appears only on a right click and has no
			// 50-pixel shift.
			if (e.Button.ToString()=="Right")
			{
				helpmic.Location = new Point(Control.MousePosition.X - helpmic.Parent.Location.X - this.abaterex, Control.MousePosition.Y  - helpmic.Parent.Location.Y - this.abaterey);
				helpmic.Visible = true;
				helpmic.Size = new Size (100,70);
				switch (this.limbaj)
				{
					case "romana":
						helpmic.Text="Click stanga pentru a sterge soferul selectat";
						break;
					case "engleza":
						helpmic.Text="Left click if you want to remove the selected driver";
						break;
					case "franceza":
						helpmic.Text="Cliquez au gouche si vous voulez eliminer le chouffeur selectionne";
						break;
					case "germana":
						helpmic.Text="Linke Maustaste, wenn Sie den ausgewählten Treiber entfernen möchten";
						break;
				}						
			}
		}
		#endregion

		#region button17_MouseLeave
		private void button17_MouseLeave(object sender, System.EventArgs e) 
		{
			helpmic.Visible=false;
		}			
		#endregion

      #region tip_raport_SelectedIndexChanged
      private void tip_raport_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         // Indices 0 to 16 each pick one tab page. Any other value, including -1 when nothing is
         // selected, falls back to tabPage9.
         switch (tip_raport.SelectedIndex)
         {
            case 0:
               tabControl2.SelectedTab=tabPage9; 
               break;
            case 1:
               tabControl2.SelectedTab=tabPage10; 
               break;
            case 2:
               tabControl2.SelectedTab=tabPage11; 
               break;
            case 3:
               tabControl2.SelectedTab=tabPage12; 
               break;
            case 4:
               tabControl2.SelectedTab=tabPage13; 
               break;
            case 5:
               tabControl2.SelectedTab=tabPage14; 
               break;
            case 6:
               tabControl2.SelectedTab=tabPage15; 
               break;
            case 7:
               tabControl2.SelectedTab=tabPage16; 
               break;
            case 8:
               tabControl2.SelectedTab=tabPage17; 
               break;
            case 9:
               tabControl2.SelectedTab=tabPage18; 
               break;
            case 10:
               tabControl2.SelectedTab=tabPage19; 
               break;
            case 11:
               tabControl2.SelectedTab=tabPage58; 
               break;
            case 12:
               tabControl2.SelectedTab=tabPage68; 
               break;
            case 13:
               tabControl2.SelectedTab=tabPage20; 
               break;
            case 14:
               tabControl2.SelectedTab=tabPage69; 
               break;
            case 15:
               tabControl2.SelectedTab=tabPage70; 
               break;
            case 16:
               tabControl2.SelectedTab=tabPage119; 
               break;
            default:
               tabControl2.SelectedTab=tabPage9; 
               break;
         }
      }
      #endregion




      #endregion
	}
}
