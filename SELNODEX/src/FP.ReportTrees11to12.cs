/*
 * Fills the detail lists behind two report trees and cascades the group, subgroup and car
 * drop-downs of a third report. For reports 11 and 12, selecting a tree node clears the matching
 * detail list. It then copies the first six columns of every raport11 or raport12 row whose column
 * 6 holds the node's key between semicolons. Report 11 can further narrow the rows by an event
 * type and, for two event types, by an outcome. For report 13, a group change rebuilds subgroup13
 * from the group–subgroup links, and a subgroup change rebuilds car13 from the subgroup–car links;
 * both lists end with "Toate", which is then set as the current text.
 */
namespace SELNODEX
{
	using System;
	using System.Windows.Forms;
	using System.Web;

	public partial class FP : System.Windows.Forms.Form
	{
		/// <summary>
		/// Rebuilds treeList11 from raport11 in three passes, one for each depth below the root:
		/// first-level nodes, their children, and the children of "Livrare marfa" and "Ridicare
		/// bani" nodes. A standard TreeView has a single selected node, so in practice only the
		/// pass at that node's depth adds rows. Selecting the root itself adds nothing. The node
		/// texts that are cut must contain " - ", since Substring with the -1 returned by IndexOf
		/// or LastIndexOf throws.
		/// </summary>
		private void treeView11_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Cleared first so rows from the previous selection don't stay; every pass below only
			// appends.
			this.treeList11.Items.Clear();
			// One sorter type per copied column: date sorting for columns 0 and 3, text for the
			// others. It is built here with SortOrder.None before any rows are added.
			l_sortMgr11 = new ListViewSortManager(this.treeList11, new Type[] { typeof(ListViewDateSort), typeof(
				ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(
				ListViewTextSort)}, 0, SortOrder.None);

			// Pass one: a selected first-level node lists every raport11 row for its key. The key
			// is the node text before its last " - ", wrapped in semicolons and searched in column
			// 6. For example, text "AB 12 - 7" gives ";AB 12;", which matches ";X;AB 12;" but not
			// ";AB 123;". Only columns 0 to 5 are copied, so column 6 is not shown.
			for(int i = 0; i < this.treeView11.Nodes[0].Nodes.Count; i ++)
				if(this.treeView11.Nodes[0].Nodes[i].IsSelected)
					for(int j = 0; j < this.raport11.Items.Count; j ++)
						if(this.raport11.Items[j].SubItems[6].Text.IndexOf(";" + this.treeView11.Nodes[0].Nodes[i].Text.Substring(0, this.treeView11.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
							this.treeList11.Items.Add(
								new ListViewItem(new string[] {this.raport11.Items[j].SubItems[0].Text, this.raport11.Items[j].SubItems[1].Text, this.raport11.Items[j].SubItems[2].Text, this.raport11.Items[j].SubItems[3].Text, this.raport11.Items[j].SubItems[4].Text, this.raport11.Items[j].SubItems[5].Text}));
		
			// Pass two: for a selected second-level node, a row must carry the parent's key in
			// column 6 and then pass the test chosen by the node text up to its first " - ". Pass
			// three cuts at the last " - " instead.
			for(int i = 0; i < this.treeView11.Nodes[0].Nodes.Count; i ++)
				for(int j = 0; j < this.treeView11.Nodes[0].Nodes[i].Nodes.Count; j ++)
					if(this.treeView11.Nodes[0].Nodes[i].Nodes[j].IsSelected)
						for(int k = 0; k < this.raport11.Items.Count; k ++)
							if(this.raport11.Items[k].SubItems[6].Text.IndexOf(";" + this.treeView11.Nodes[0].Nodes[i].Text.Substring(0, this.treeView11.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
								switch(this.treeView11.Nodes[0].Nodes[i].Nodes[j].Text.Substring(0, this.treeView11.Nodes[0].Nodes[i].Nodes[j].Text.IndexOf(" - ")))
								{
									case "Livrare marfa":
										// Requires the "I7=Marfa - DA" flag in column 4. Each of
										// the three column 5 phrases is tested on its own, so a
										// row containing two of them is added twice.
										if(this.raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - DA") >= 0 && this.raport11.Items[k].SubItems[5].Text.IndexOf("nu a fost vizitat") >= 0)
											this.treeList11.Items.Add(
												new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
										if(this.raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - DA") >= 0 && this.raport11.Items[k].SubItems[5].Text.IndexOf("vizitat la alta ora") >= 0)
											this.treeList11.Items.Add(
												new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
										if(this.raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - DA") >= 0 && this.raport11.Items[k].SubItems[5].Text.IndexOf("nu s-a produs") >= 0)
											this.treeList11.Items.Add(
												new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
										break;
									case "Ridicare bani":
										// Same three column 5 phrases as "Livrare marfa" but with
										// "I7=Marfa - NU", so the two cases split rows with the
										// same phrases by that flag.
										if(this.raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - NU") >= 0 && this.raport11.Items[k].SubItems[5].Text.IndexOf("nu a fost vizitat") >= 0)
											this.treeList11.Items.Add(
												new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
										if(this.raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - NU") >= 0 && this.raport11.Items[k].SubItems[5].Text.IndexOf("vizitat la alta ora") >= 0)
											this.treeList11.Items.Add(
												new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
										if(this.raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - NU") >= 0 && this.raport11.Items[k].SubItems[5].Text.IndexOf("nu s-a produs") >= 0)
											this.treeList11.Items.Add(
												new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
										break;
									case "Deschis usa":
										// Both phrases must appear in column 5. From here on,
										// column 4 is not checked.
										if(this.raport11.Items[k].SubItems[5].Text.IndexOf("Usa de marfa") >= 0 && this.raport11.Items[k].SubItems[5].Text.IndexOf(
											"in afara punctelor de lucru") >= 0)
											this.treeList11.Items.Add(
												new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
										break;
									case "Utilizare masina":
											// Matches any column 5 text containing "Motor s-a",
											// whatever follows it.
											if(this.raport11.Items[k].SubItems[5].Text.IndexOf("Motor s-a") >= 0) 
												this.treeList11.Items.Add(
													new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
											break;
									case "Deplasare neautorizata":
										// A single phrase test on column 5; the match is
										// case-sensitive.
										if(this.raport11.Items[k].SubItems[5].Text.IndexOf("deplasat neautorizat") >= 0)
											this.treeList11.Items.Add(
												new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
										break;
									case "Iesire zone":
										// Either of two phrases is enough. "Iesire rute" below
										// tests the same two phrases, so both node types list the
										// same rows for a key.
										if(this.raport11.Items[k].SubItems[5].Text.IndexOf("Masina a iesit din zona") >= 0 || this.raport11.Items[k].SubItems[5].Text.IndexOf("Masina a stat afara din zona") >= 0)
											this.treeList11.Items.Add(
												new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
										break;
									case "Depasit viteza":
										if(this.raport11.Items[k].SubItems[5].Text.IndexOf("Masina a depasit viteza legala") >= 0)
											this.treeList11.Items.Add(
												new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
										break;
									case "Iesire rute":
										// Identical test to "Iesire zone".
										if(this.raport11.Items[k].SubItems[5].Text.IndexOf("Masina a iesit din zona") >= 0 || this.raport11.Items[k].SubItems[5].Text.IndexOf("Masina a stat afara din zona") >= 0)
											this.treeList11.Items.Add(
												new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
										break;
									case "Stationari":
										// The whole phrase must occur in column 5; a shorter or
										// reworded message does not match.
										if(this.raport11.Items[k].SubItems[5].Text.IndexOf("Masina a stationat mai mult decat durata maxima admisa") >= 0)
											this.treeList11.Items.Add(
												new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
										break;

									case "Locuinta":
										// Lists rows whose column 5 reports a visit that should
										// not have happened.
										if(this.raport11.Items[k].SubItems[5].Text.IndexOf("a fost vizitat si nu trebuia") >= 0)
											this.treeList11.Items.Add(
												new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
										break;

									case "Benzina":
										// Tested on column 5 only, like the cases above.
										if(this.raport11.Items[k].SubItems[5].Text.IndexOf("Benzina s-a deschis in afara") >= 0)
											this.treeList11.Items.Add(
												new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
										break;

									// Second-level texts with no case here add no rows.
									default:
										break;
								}

			// Pass three handles outcome nodes under "Livrare marfa" and "Ridicare bani". Child
			// order is fixed: Nodes[0] pairs with "nu a fost vizitat", Nodes[1] with "vizitat la
			// alta ora" and Nodes[2] with "nu s-a produs". Each such node must therefore have at
			// least three children, or indexing throws. Every second-level text is cut here,
			// selected or not.
			for(int i = 0; i < this.treeView11.Nodes[0].Nodes.Count; i ++)
				for(int j = 0; j < this.treeView11.Nodes[0].Nodes[i].Nodes.Count; j ++)
					if(this.treeView11.Nodes[0].Nodes[i].Nodes[j].Text.Substring(0, this.treeView11.Nodes[0].Nodes[i].Nodes[j].Text.LastIndexOf(" - ")) == "Livrare marfa")
					{
						// Same tests as the "Livrare marfa" case of pass two, but each phrase is
						// enabled only by its own child node.
						if(this.treeView11.Nodes[0].Nodes[i].Nodes[j].Nodes[0].IsSelected)
							for(int k = 0; k < this.raport11.Items.Count; k ++)
								if(this.raport11.Items[k].SubItems[6].Text.IndexOf(";" + this.treeView11.Nodes[0].Nodes[i].Text.Substring(0, this.treeView11.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
									if(this.raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - DA") >= 0 && this.raport11.Items[k].SubItems[5].Text.IndexOf("nu a fost vizitat") >= 0)
										this.treeList11.Items.Add(
											new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
						if(this.treeView11.Nodes[0].Nodes[i].Nodes[j].Nodes[1].IsSelected)
							for(int k = 0; k < this.raport11.Items.Count; k ++)
								if(this.raport11.Items[k].SubItems[6].Text.IndexOf(";" + this.treeView11.Nodes[0].Nodes[i].Text.Substring(0, this.treeView11.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
									if(this.raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - DA") >= 0 && this.raport11.Items[k].SubItems[5].Text.IndexOf("vizitat la alta ora") >= 0)
										this.treeList11.Items.Add(
											new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
						if(this.treeView11.Nodes[0].Nodes[i].Nodes[j].Nodes[2].IsSelected)
							for(int k = 0; k < this.raport11.Items.Count; k ++)
								if(this.raport11.Items[k].SubItems[6].Text.IndexOf(";" + this.treeView11.Nodes[0].Nodes[i].Text.Substring(0, this.treeView11.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
									if(this.raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - DA") >= 0 && this.raport11.Items[k].SubItems[5].Text.IndexOf("nu s-a produs") >= 0)
										this.treeList11.Items.Add(
											new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
					}
					else if(this.treeView11.Nodes[0].Nodes[i].Nodes[j].Text.Substring(0, this.treeView11.Nodes[0].Nodes[i].Nodes[j].Text.LastIndexOf(" - ")) == "Ridicare bani")
					{
						// Mirror of the block above, using the "I7=Marfa - NU" flag.
						if(this.treeView11.Nodes[0].Nodes[i].Nodes[j].Nodes[0].IsSelected)
							for(int k = 0; k < this.raport11.Items.Count; k ++)
								if(this.raport11.Items[k].SubItems[6].Text.IndexOf(";" + this.treeView11.Nodes[0].Nodes[i].Text.Substring(0, this.treeView11.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
									if(this.raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - NU") >= 0 && this.raport11.Items[k].SubItems[5].Text.IndexOf("nu a fost vizitat") >= 0)
										this.treeList11.Items.Add(
											new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
						if(this.treeView11.Nodes[0].Nodes[i].Nodes[j].Nodes[1].IsSelected)
							for(int k = 0; k < this.raport11.Items.Count; k ++)
								if(this.raport11.Items[k].SubItems[6].Text.IndexOf(";" + this.treeView11.Nodes[0].Nodes[i].Text.Substring(0, this.treeView11.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
									if(this.raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - NU") >= 0 && this.raport11.Items[k].SubItems[5].Text.IndexOf("vizitat la alta ora") >= 0)
										this.treeList11.Items.Add(
											new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
						if(this.treeView11.Nodes[0].Nodes[i].Nodes[j].Nodes[2].IsSelected)
							for(int k = 0; k < this.raport11.Items.Count; k ++)
								if(this.raport11.Items[k].SubItems[6].Text.IndexOf(";" + this.treeView11.Nodes[0].Nodes[i].Text.Substring(0, this.treeView11.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
									if(this.raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - NU") >= 0 && this.raport11.Items[k].SubItems[5].Text.IndexOf("nu s-a produs") >= 0)
										this.treeList11.Items.Add(
											new ListViewItem(new string[] {this.raport11.Items[k].SubItems[0].Text, this.raport11.Items[k].SubItems[1].Text, this.raport11.Items[k].SubItems[2].Text, this.raport11.Items[k].SubItems[3].Text, this.raport11.Items[k].SubItems[4].Text, this.raport11.Items[k].SubItems[5].Text}));
					}

			// Recreated after all rows are in place, now ascending on column 0; l_sortMgr11 keeps
			// only this last instance.
			l_sortMgr11 = new ListViewSortManager(this.treeList11, new Type[] { typeof(ListViewDateSort), typeof(
				ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(
				ListViewTextSort)}, 0, SortOrder.Ascending);
		}

		/// <summary>
		/// Rebuilds treeList12 from raport12 using the same semicolon-wrapped key search in column
		/// 6 as pass one of report 11. Only first-level nodes are checked, so selecting the root or
		/// a deeper node leaves the list empty.
		/// </summary>
		private void treeView12_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			this.treeList12.Items.Clear();
			// Columns 2 to 5 get ListViewInt32Sort and columns 0 and 1 get text sorting.
			l_sortMgr12 = new ListViewSortManager(this.treeList12, new Type[] { typeof(ListViewTextSort), typeof(
				ListViewTextSort), typeof(ListViewInt32Sort), typeof(ListViewInt32Sort), typeof(ListViewInt32Sort), typeof(
				ListViewInt32Sort)}, 0, SortOrder.None);

			// The key is the text before the last " - "; a first-level node without it makes
			// Substring throw.
			for(int i = 0; i < this.treeView12.Nodes[0].Nodes.Count; i ++)
				if(this.treeView12.Nodes[0].Nodes[i].IsSelected)
					for(int j = 0; j < this.raport12.Items.Count; j ++)
						if(this.raport12.Items[j].SubItems[6].Text.IndexOf(";" + this.treeView12.Nodes[0].Nodes[i].Text.Substring(0, this.treeView12.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
							this.treeList12.Items.Add(
								new ListViewItem(new string[] {this.raport12.Items[j].SubItems[0].Text, this.raport12.Items[j].SubItems[1].Text, this.raport12.Items[j].SubItems[2].Text, this.raport12.Items[j].SubItems[3].Text, this.raport12.Items[j].SubItems[4].Text, this.raport12.Items[j].SubItems[5].Text}));

			// Ascending order on column 0 is set only once the list is full, as for treeList11.
			l_sortMgr12 = new ListViewSortManager(this.treeList12, new Type[] { typeof(ListViewTextSort), typeof(
				ListViewTextSort), typeof(ListViewInt32Sort), typeof(ListViewInt32Sort), typeof(ListViewInt32Sort), typeof(
				ListViewInt32Sort)}, 0, SortOrder.Ascending);
		}

		/// <summary>
		/// Refills subgroup13 when the group changes; an empty group text leaves it untouched.
		/// </summary>
		private void grup13_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.grup13.Text.Length > 0)
				if(this.grup13.Text == "Toate")
				{
					// With every group chosen, "Toate" is the only subgroup option.
					this.subgrup13.Items.Clear();		this.subgrup13.Items.Add("Toate");
					this.subgrup13.Text = "Toate";
				}
				else
				{
					// ggdd is read at grup13.SelectedIndex, so it must hold one entry per grup13
					// item in the same order. The text before its first ';' is the group id,
					// compared with column 0 of grupuri_subgrupuri. Each linked subgroup id in
					// column 1 is looked up in column 0 of lst_subgrupuri, and that row's column 1
					// name is listed.
					this.subgrup13.Items.Clear();
					for(int i = 0; i < this.grupuri_subgrupuri.Items.Count; i ++)
						if(this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[this.grup13.SelectedIndex].Split(';')[0])
							for(int j = 0; j < this.lst_subgrupuri.Items.Count; j ++)
								if(this.grupuri_subgrupuri.Items[i].SubItems[1].Text == this.lst_subgrupuri.Items[j].SubItems[0].Text)
									this.subgrup13.Items.Add(this.lst_subgrupuri.Items[j].SubItems[1].Text);
					// "Toate" goes last and becomes the text, so there is still a choice when the
					// group has no subgroups.
					this.subgrup13.Items.Add("Toate");
					this.subgrup13.Text = "Toate";
				}
		}
		/// <summary>
		/// Refills car13 for the chosen group and subgroup in three cases: all groups (every car),
		/// one group with all subgroups (distinct cars of the group), or one subgroup (cars linked
		/// to it).
		/// </summary>
		private void subgrup13_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// An empty subgroup text leaves car13 unchanged.
			if(this.subgrup13.Text.Length > 0)
			{
				if(this.subgrup13.Text == "Toate")
				{
					if(this.grup13.Text == "Toate")
					{
						this.car13.Items.Clear();
						// Column 0 of lst_masini is the car label.
						for(int i = 0; i < this.lst_masini.Items.Count; i ++)
							this.car13.Items.Add(this.lst_masini.Items[i].SubItems[0].Text);
						this.car13.Items.Add("Toate");
						this.car13.Text = "Toate";
					}
					else
					{
						// nr collects car names separated by tabs. Wrapping it as "\t" + nr + "\t"
						// lets a whole-name search find duplicates. For example, nr "A\tB" with
						// car B gives "\tA\tB\t", which contains "\tB\t", so nothing is appended;
						// car C appends "\tC", giving "A\tB\tC". A car linked to several subgroups
						// of the group is listed once.
						string nr ="";
						this.car13.Items.Clear();
						// Links from the group to its subgroups come from grupuri_subgrupuri. Rows
						// of subgrupuri_masini with that subgroup id in column 0 supply the car
						// name in column 1.
						for(int i = 0; i < this.grupuri_subgrupuri.Items.Count; i ++)
							if(this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[this.grup13.SelectedIndex].Split(';')[0])
								for(int j = 0; j < this.subgrupuri_masini.Items.Count; j ++)
									if(this.subgrupuri_masini.Items[j].SubItems[0].Text == this.grupuri_subgrupuri.Items[i].SubItems[1].Text)
										nr += ("\t" + nr + "\t").IndexOf("\t" + this.subgrupuri_masini.Items[j].SubItems[1].Text + "\t") < 0 ? (nr.Length > 0 ? "\t" : "") + this.subgrupuri_masini.Items[j].SubItems[1].Text : "";
						// When no car matches, nr stays empty and Split returns one empty string,
						// so an empty item is added ahead of "Toate".
						string[] v = nr.Split('\t');
						for(int i = 0; i < v.Length; i ++)
							this.car13.Items.Add(v[i]);
						this.car13.Items.Add("Toate");
						this.car13.Text = "Toate";
					}
				}
				else
				{
					// Finds each lst_subgrupuri row whose name equals subgrup13.Text and whose id
					// is linked to the selected group, then lists every car linked to that id.
					// There is no duplicate check here, and subgroups of the group that share a
					// name all contribute cars.
					this.car13.Items.Clear();
					for(int i = 0; i < this.grupuri_subgrupuri.Items.Count; i ++)
						if(this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[this.grup13.SelectedIndex].Split(';')[0])
							for(int j = 0; j < this.lst_subgrupuri.Items.Count; j ++)
								if(this.lst_subgrupuri.Items[j].SubItems[1].Text == this.subgrup13.Text && this.grupuri_subgrupuri.Items[i].SubItems[1].Text == this.lst_subgrupuri.Items[j].SubItems[0].Text)
									for(int k = 0; k < this.subgrupuri_masini.Items.Count; k ++)
										if(this.lst_subgrupuri.Items[j].SubItems[0].Text == this.subgrupuri_masini.Items[k].SubItems[0].Text)
											this.car13.Items.Add(this.subgrupuri_masini.Items[k].SubItems[1].Text);
					// As in the other branches, "Toate" is appended and made the current text.
					this.car13.Items.Add("Toate");
					this.car13.Text = "Toate";
				}
			}
		}
	}
}
