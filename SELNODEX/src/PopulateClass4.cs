/*
 * Handles text commands sent from the map page to the owner form. Each message is split on ';',
 * and the first field, compared without regard to case, picks the action. "resize" grows the form
 * by one pixel each way. "changetip" switches comboBox1 between "Area" and "Line". "salvaregeof"
 * writes the current geofence and vehicle list to files named after cbx_geof. Whatever the
 * command, the owner is invalidated afterwards so it repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Web;

namespace SELNODEX
{
	public class PopulateClass4 : IPopulateWindow4
	{
		/// <summary>
		/// The form that every command acts on; it is set once in the constructor.
		/// </summary>
		private googlezone myOwner;
		
		
		public PopulateClass4(googlezone ownerForm)
		{
			myOwner  =ownerForm;
		}
		
		#region IPopulateWindow4 Members
		
		public void PopulateWindow(string mesaj)
		{
			string a = mesaj;
			// Field 0 is the command, field 1 a type code ("1" for line, "2" for area) and field 2
			// the payload. "changetip" needs at least two fields and "salvaregeof" needs three, or
			// the index lookups below throw.
			string[] mesaje = a.Split(';');
			
			if ((mesaje[0].ToLower().Equals("resize"))) {
				// Grows the form by one pixel in each dimension, so each "resize" message makes it
				// a little larger and raises its resize handling.
				myOwner.Size = new Size(myOwner.Size.Width + 1, myOwner.Size.Height + 1);
			}
			
			if ((mesaje[0].ToLower().Equals("changetip"))) {
				// Any type code other than "1" or "2" leaves comboBox1 unchanged.
				if ((mesaje[1] == "2")) {
					myOwner.comboBox1.Text = "Area";
				} else {
					if ((mesaje[1] == "1")) {
						myOwner.comboBox1.Text = "Line";
					}
				}
			}
			
			if ((mesaje[0].ToLower().Equals("salvaregeof"))) {
				
				// Both the .txt and the .lnl file for this geofence name are deleted first, so
				// only the type written below remains. For example, saving an area named "zone"
				// removes any older zone.lnl.
				if (File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof"+Path.DirectorySeparatorChar+myOwner.cbx_geof.Text+".txt")) {
					File.Delete(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof"+Path.DirectorySeparatorChar+myOwner.cbx_geof.Text+".txt");
				}
				if (File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof"+Path.DirectorySeparatorChar+myOwner.cbx_geof.Text+".lnl")) {
					File.Delete(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof"+Path.DirectorySeparatorChar+myOwner.cbx_geof.Text+".lnl");
				}
				
				// Type "2" (area) goes to the .txt file, and every other type goes to the .lnl
				// file.
				if ((mesaje[1] == "2")) {
					
					using (StreamWriter SW = File.CreateText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof"+Path.DirectorySeparatorChar+myOwner.cbx_geof.Text+".txt")) {
						SW.WriteLine(mesaje[2]);
						SW.Flush();
						SW.Close();
						
					}
				} else {
					using (StreamWriter SW = File.CreateText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof"+Path.DirectorySeparatorChar+myOwner.cbx_geof.Text+".lnl")) {
						SW.WriteLine(mesaje[2]);
						SW.Flush();
					}
					
				}
				
				// Always rewrites the .mas file with one line per entry of lst_masini, in list
				// order; an empty list gives an empty file.
				using (StreamWriter SW = File.CreateText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof"+Path.DirectorySeparatorChar+myOwner.cbx_geof.Text+".mas")) {
					for (int i = 0 ; i < myOwner.lst_masini.Items.Count; i++) {
						SW.WriteLine(myOwner.lst_masini.Items[i].ToString());
						SW.Flush();
					}
				}
				
				
				
				
				MessageBox.Show("The geofence was saved");
				
			}
			// Runs for every message, including unknown commands, so the owner repaints.
			myOwner.Invalidate();
		}
		#endregion
	}
}
