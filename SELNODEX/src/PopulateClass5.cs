/*
 * Handles messages from the map window: on a first semicolon field of "gata" it moves the owner's
 * opened state from 0 to 1, then from 1 to 2, and repaints the owner after every message.
 */
using System;

namespace SELNODEX {
	public class PopulateClass5 : IPopulateWindow5 {
		private dispaloc_gmap myOwner;
		
		public PopulateClass5(dispaloc_gmap ownerForm) {
			myOwner =ownerForm;
		}
		
		public void PopulateWindow(string mesaj) {
			string[] split=mesaj.Split(";".ToCharArray());
			if(split[0]=="gata"){
				if(myOwner.opened==0){
					try {
						myOwner.runjava("search_local", "refresh");
						// The state only advances when runjava does not throw.
						myOwner.opened=1;
					}
					catch (Exception e) {
						System.Windows.Forms.MessageBox.Show("Error 103.\r\n" + e.ToString());
					}
				}
				else if(myOwner.opened==1){
					try {
						myOwner.runjava("putpoz", myOwner.firstal + "_" + myOwner.firstdet);
						myOwner.opened=2;
					}
					catch (Exception e) {
						System.Windows.Forms.MessageBox.Show("Error 103_2.\r\n" + e.ToString());
					}
				}
			}
			myOwner.Invalidate();
		}
	}
}
