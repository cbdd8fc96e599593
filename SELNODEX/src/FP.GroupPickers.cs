/*
 * Builds cascading group, subgroup and car pickers from list views that serve as tables.
 * grupuri_subgrupuri links a group id to a subgroup id, lst_subgrupuri gives a subgroup id its
 * name, subgrupuri_masini gives a subgroup id its cars, and lst_masini lists every car in column
 * 0. A group combo's SelectedIndex indexes ggdd, and the first ';' field of that entry is the
 * group id. Slots 9 to 12 have one handler per combo, slots 1 to 8 share one handler, and each
 * refill ends by appending and selecting "Toate". Selecting a node in treeView1 filters raport1
 * into treeList1 and counts the rows per key and per day in listView3.
 */
using System;
using System.Windows.Forms;
using System.Web.Mail;
using System.Data.OleDb;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
namespace SELNODEX
{
	/// <summary>
	/// Summary description for FP.
	/// </summary>
	public partial class FP : System.Windows.Forms.Form
	{
		/// <summary>
		/// Rebuilds subgrup9 from the group chosen in grup9, and does nothing while the group text
		/// is empty. The entries of grup9 must line up by position with ggdd, because SelectedIndex
		/// is used to index ggdd.
		/// </summary>
		private void grup9_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (grup9.Text.Length > 0)
			{
				if (grup9.Text == "Toate")
				{
					// A "Toate" group has no subgroups of its own, so the subgroup combo offers
					// only "Toate".
					this.subgrup9.Items.Clear();
					this.subgrup9.Items.Add ("Toate");
					this.subgrup9.Text = "Toate";
				}
				else
				{
					this.subgrup9.Items.Clear();

					// Example: if ggdd[SelectedIndex] is "7;x", the group id is "7". Each
					// grupuri_subgrupuri row ("7", "21") then adds the name from every
					// lst_subgrupuri row whose id is "21".
					for (int i = 0; i < this.grupuri_subgrupuri.Items.Count; i++)
					{
						if (this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[this.grup9.SelectedIndex].Split(';')[0])
						{
							for (int ii = 0;ii < this.lst_subgrupuri.Items.Count;ii++) 
							{
								if (this.grupuri_subgrupuri.Items [i].SubItems [1].Text == this.lst_subgrupuri.Items [ii].SubItems [0].Text)
								{
									this.subgrup9.Items.Add (this.lst_subgrupuri.Items [ii].SubItems [1].Text);
								}
							}
						}
					}
					// "Toate" is added after the real subgroups and made the current text, so the
					// slot starts unfiltered.
					this.subgrup9.Items.Add ("Toate");
					this.subgrup9.Text = "Toate";
				}

			}
		}

		/// <summary>
		/// Refills car9 from the current group and subgroup in one of three ways: all cars, all
		/// cars of the group, or the cars of one named subgroup.
		/// </summary>
		private void subgrup9_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (subgrup9.Text.Length > 0)
			{
				if (this.subgrup9.Text == "Toate")
				{
					if (this.grup9.Text == "Toate")
					{
						this.car9.Items.Clear();
						// Both pickers are set to "Toate", so every car in lst_masini is listed
						// without any group lookup.
						for (int i = 0 ; i < lst_masini.Items .Count ; i++) car9.Items.Add (lst_masini.Items [i].SubItems [0].Text);
						car9.Items.Add ("Toate");
						car9.Text = "Toate";
					}
					else
					{
						string mm = "";
						this.car9.Items.Clear();
						for (int i = 0; i < this.grupuri_subgrupuri.Items.Count; i++)
						{
							if (this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[this.grup9.SelectedIndex].Split(';')[0])
							{
								for (int ii = 0; ii < this.subgrupuri_masini.Items.Count; ii++)
									if (this.subgrupuri_masini.Items[ii].SubItems[0].Text == this.grupuri_subgrupuri.Items[i].SubItems[1].Text)
									{
										// Collects the vehicles of all subgroups in the group as a
										// tab-separated string. A name is skipped when it is
										// already in the list, so a vehicle shared by two subgroups
										// is listed once.
										mm = mm + ((("\t" + mm + "\t").IndexOf("\t" + this.subgrupuri_masini.Items[ii].SubItems[1].Text + "\t") >= 0) ? "" : ((mm.Length > 0) ? "\t" : "") + this.subgrupuri_masini.Items[ii].SubItems[1].Text);
									}
							}
						}
						// Example of the dedup: with mm = "A\tB", adding "B" finds "\tB\t" in
						// "\tA\tB\t" and appends nothing. Adding "C" appends "\tC". Wrapping both
						// sides in tabs makes only whole names match, so "A" is not matched inside
						// "AB".
						string[] ss = mm.Split('\t');
						for (int i = 0; i < ss.Length; i++) car9.Items.Add (ss[i]);
						car9.Items.Add ("Toate");
						car9.Text = "Toate";
					}

				}
				else
				{
					// A named subgroup is matched by its display text. If two subgroups of the
					// group share that name, both add their cars, and this path does not remove
					// repeats.
					this.car9.Items.Clear();
					for (int i = 0; i < this.grupuri_subgrupuri.Items.Count; i++)
					{
						if (this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[this.grup9.SelectedIndex].Split(';')[0])
						{
							for (int l = 0; l < this.lst_subgrupuri.Items.Count; l++)
							{
								if ((this.lst_subgrupuri.Items[l].SubItems[1].Text == this.subgrup9.Text) && (this.grupuri_subgrupuri.Items [i].SubItems [1].Text == this.lst_subgrupuri.Items [l].SubItems [0].Text))
								{
									for (int ii = 0; ii < this.subgrupuri_masini.Items.Count; ii++)
									{
										// Cars are taken from subgrupuri_masini by the subgroup id
										// of the lst_subgrupuri row that matched.
										if (this.lst_subgrupuri.Items[l].SubItems[0].Text == this.subgrupuri_masini.Items[ii].SubItems[0].Text) 
											car9.Items.Add (this.subgrupuri_masini.Items[ii].SubItems[1].Text);
									}
								}
							}
						}
					}
					car9.Items.Add ("Toate");
					car9.Text = "Toate";
				}
			}			
		}

		/// <summary>
		/// Slots 1-8 share one handler for their group and subgroup combos (only slots 3 and 6
		/// have a subgroup): the group fills the subgroup combo as grup9 does, and the car combo
		/// is filled as subgrup9 fills car9, always ending with a selected "Toate".
		/// </summary>
		private void grup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The three arrays are parallel by slot, and a null in subgrupuri marks a slot that
			// has no subgroup combo.
			ComboBox[] grupuri = {grup1, grup2, grup3, grup4, grup5, grup6, grup7, grup8};
			ComboBox[] subgrupuri = {null, null, subgrup3, null, null, subgrup6, null, null};
			ComboBox[] masini = {car1, car2, car3, car4, car5, car6, car7, car8};
			// The sender is first looked up among the group combos and then among the subgroup
			// combos. The handler must be attached only to these combos, because n is used
			// unchecked and -1 would be out of range.
			int n = Array.IndexOf(grupuri, sender);
			if (n < 0) n = Array.IndexOf(subgrupuri, sender);
			ComboBox grup = grupuri[n];
			ComboBox subgrup = subgrupuri[n];
			ComboBox car = masini[n];
			if (grup.Text.Length == 0) return;
			// When a slot's group changes and the slot has a subgroup combo, only the subgroup
			// list is rebuilt. The car combo is not touched in this branch.
			if (sender == grup && subgrup != null)
			{
				subgrup.Items.Clear();
				if (grup.Text != "Toate")
				{
					for (int i = 0; i < this.grupuri_subgrupuri.Items.Count; i++)
					{
						if (this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[grup.SelectedIndex].Split(';')[0])
						{
							for (int ii = 0; ii < this.lst_subgrupuri.Items.Count; ii++)
							{
								if (this.grupuri_subgrupuri.Items[i].SubItems[1].Text == this.lst_subgrupuri.Items[ii].SubItems[0].Text)
									subgrup.Items.Add(this.lst_subgrupuri.Items[ii].SubItems[1].Text);
							}
						}
					}
				}
				subgrup.Items.Add("Toate");
				subgrup.Text = "Toate";
				return;
			}
			car.Items.Clear();
			// A "Toate" group lists every car, whatever the subgroup combo holds.
			if (grup.Text == "Toate")
			{
				for (int i = 0; i < lst_masini.Items.Count; i++) car.Items.Add(lst_masini.Items[i].SubItems[0].Text);
			}
			else
			{
				for (int i = 0; i < this.grupuri_subgrupuri.Items.Count; i++)
				{
					if (this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[grup.SelectedIndex].Split(';')[0])
					{
						// Without a subgroup combo, or with "Toate" in it, every subgroup of the group counts.
						bool ales = subgrup == null || subgrup.Text == "Toate";
						// Scans lst_subgrupuri for a row that has the chosen subgroup name and
						// this row's subgroup id. The cars of this subgroup are kept only if such
						// a row exists.
						for (int l = 0; l < this.lst_subgrupuri.Items.Count; l++)
						{
							if (!ales && this.lst_subgrupuri.Items[l].SubItems[1].Text == subgrup.Text && this.lst_subgrupuri.Items[l].SubItems[0].Text == this.grupuri_subgrupuri.Items[i].SubItems[1].Text)
								ales = true;
						}
						for (int ii = 0; ii < this.subgrupuri_masini.Items.Count; ii++)
						{
							// Items.Contains skips a car already listed, so a car shared by
							// several subgroups appears once.
							if (ales && this.subgrupuri_masini.Items[ii].SubItems[0].Text == this.grupuri_subgrupuri.Items[i].SubItems[1].Text && !car.Items.Contains(this.subgrupuri_masini.Items[ii].SubItems[1].Text))
								car.Items.Add(this.subgrupuri_masini.Items[ii].SubItems[1].Text);
						}
					}
				}
			}
			car.Items.Add("Toate");
			car.Text = "Toate";
		}

		/// <summary>
		/// Same as the grup9 handler, for slot 10: it rebuilds subgrup10 from the group chosen in
		/// grup10.
		/// </summary>
		private void grup10_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (grup10.Text.Length > 0)
			{
				if (grup10.Text == "Toate")
				{
					this.subgrup10.Items.Clear();
					this.subgrup10.Items.Add ("Toate");
					this.subgrup10.Text = "Toate";
				}
				else
				{
					this.subgrup10.Items.Clear();

					for (int i = 0; i < this.grupuri_subgrupuri.Items.Count; i++)
					{
						if (this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[this.grup10.SelectedIndex].Split(';')[0])
						{
							for (int ii = 0;ii < this.lst_subgrupuri.Items.Count;ii++) 
							{
								if (this.grupuri_subgrupuri.Items [i].SubItems [1].Text == this.lst_subgrupuri.Items [ii].SubItems [0].Text)
								{
									this.subgrup10.Items.Add (this.lst_subgrupuri.Items [ii].SubItems [1].Text);
								}
							}
						}
					}
					this.subgrup10.Items.Add ("Toate");
					this.subgrup10.Text = "Toate";
				}

			}
		}

		/// <summary>
		/// Same as the subgrup9 handler, for slot 10: it refills car10 from grup10 and subgrup10.
		/// </summary>
		private void subgrup10_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (subgrup10.Text.Length > 0)
			{
				if (this.subgrup10.Text == "Toate")
				{
					if (this.grup10.Text == "Toate")
					{
						this.car10.Items.Clear();
						for (int i = 0 ; i < lst_masini.Items .Count ; i++) car10.Items.Add (lst_masini.Items [i].SubItems [0].Text);
						car10.Items.Add ("Toate");
						car10.Text = "Toate";
					}
					else
					{
						string mm = "";
						this.car10.Items.Clear();
						for (int i = 0; i < this.grupuri_subgrupuri.Items.Count; i++)
						{
							if (this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[this.grup10.SelectedIndex].Split(';')[0])
							{
								for (int ii = 0; ii < this.subgrupuri_masini.Items.Count; ii++)
									if (this.subgrupuri_masini.Items[ii].SubItems[0].Text == this.grupuri_subgrupuri.Items[i].SubItems[1].Text)
									{
										// Same tab-wrapped dedup as in slot 9: a car name is
										// appended only if it is not already in the list.
										mm = mm + ((("\t" + mm + "\t").IndexOf("\t" + this.subgrupuri_masini.Items[ii].SubItems[1].Text + "\t") >= 0) ? "" : ((mm.Length > 0) ? "\t" : "") + this.subgrupuri_masini.Items[ii].SubItems[1].Text);
									}
							}
						}
						string[] ss = mm.Split('\t');
						for (int i = 0; i < ss.Length; i++) car10.Items.Add (ss[i]);
						car10.Items.Add ("Toate");
						car10.Text = "Toate";
					}

				}
				else
				{
					this.car10.Items.Clear();
					for (int i = 0; i < this.grupuri_subgrupuri.Items.Count; i++)
					{
						if (this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[this.grup10.SelectedIndex].Split(';')[0])
						{
							for (int l = 0; l < this.lst_subgrupuri.Items.Count; l++)
							{
								if ((this.lst_subgrupuri.Items[l].SubItems[1].Text == this.subgrup10.Text) && (this.grupuri_subgrupuri.Items [i].SubItems [1].Text == this.lst_subgrupuri.Items [l].SubItems [0].Text))
								{
									for (int ii = 0; ii < this.subgrupuri_masini.Items.Count; ii++)
									{
										if (this.lst_subgrupuri.Items[l].SubItems[0].Text == this.subgrupuri_masini.Items[ii].SubItems[0].Text) 
											car10.Items.Add (this.subgrupuri_masini.Items[ii].SubItems[1].Text);
									}
								}
							}
						}
					}
					car10.Items.Add ("Toate");
					car10.Text = "Toate";
				}
			}			
		}

		/// <summary>
		/// Same as the grup9 handler, for slot 11: it rebuilds subgrup11.
		/// </summary>
		private void grup11_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (grup11.Text.Length > 0)
			{
				if (grup11.Text == "Toate")
				{
					this.subgrup11.Items.Clear();
					this.subgrup11.Items.Add ("Toate");
					this.subgrup11.Text = "Toate";
				}
				else
				{
					this.subgrup11.Items.Clear();

					for (int i = 0; i < this.grupuri_subgrupuri.Items.Count; i++)
					{
						if (this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[this.grup11.SelectedIndex].Split(';')[0])
						{
							for (int ii = 0;ii < this.lst_subgrupuri.Items.Count;ii++) 
							{
								if (this.grupuri_subgrupuri.Items [i].SubItems [1].Text == this.lst_subgrupuri.Items [ii].SubItems [0].Text)
								{
									this.subgrup11.Items.Add (this.lst_subgrupuri.Items [ii].SubItems [1].Text);
								}
							}
						}
					}
					this.subgrup11.Items.Add ("Toate");
					this.subgrup11.Text = "Toate";
				}

			}
		}

		/// <summary>
		/// Same as the subgrup9 handler, for slot 11: it refills car11.
		/// </summary>
		private void subgrup11_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (subgrup11.Text.Length > 0)
			{
				if (this.subgrup11.Text == "Toate")
				{
					if (this.grup11.Text == "Toate")
					{
						this.car11.Items.Clear();
						for (int i = 0 ; i < lst_masini.Items .Count ; i++) car11.Items.Add (lst_masini.Items [i].SubItems [0].Text);
						car11.Items.Add ("Toate");
						car11.Text = "Toate";
					}
					else
					{
						string mm = "";
						this.car11.Items.Clear();
						for (int i = 0; i < this.grupuri_subgrupuri.Items.Count; i++)
						{
							if (this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[this.grup11.SelectedIndex].Split(';')[0])
							{
								for (int ii = 0; ii < this.subgrupuri_masini.Items.Count; ii++)
									if (this.subgrupuri_masini.Items[ii].SubItems[0].Text == this.grupuri_subgrupuri.Items[i].SubItems[1].Text)
									{
										mm = mm + ((("\t" + mm + "\t").IndexOf("\t" + this.subgrupuri_masini.Items[ii].SubItems[1].Text + "\t") >= 0) ? "" : ((mm.Length > 0) ? "\t" : "") + this.subgrupuri_masini.Items[ii].SubItems[1].Text);
									}
							}
						}
						string[] ss = mm.Split('\t');
						for (int i = 0; i < ss.Length; i++) car11.Items.Add (ss[i]);
						car11.Items.Add ("Toate");
						car11.Text = "Toate";
					}

				}
				else
				{
					this.car11.Items.Clear();
					for (int i = 0; i < this.grupuri_subgrupuri.Items.Count; i++)
					{
						if (this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[this.grup11.SelectedIndex].Split(';')[0])
						{
							for (int l = 0; l < this.lst_subgrupuri.Items.Count; l++)
							{
								if ((this.lst_subgrupuri.Items[l].SubItems[1].Text == this.subgrup11.Text) && (this.grupuri_subgrupuri.Items [i].SubItems [1].Text == this.lst_subgrupuri.Items [l].SubItems [0].Text))
								{
									for (int ii = 0; ii < this.subgrupuri_masini.Items.Count; ii++)
									{
										if (this.lst_subgrupuri.Items[l].SubItems[0].Text == this.subgrupuri_masini.Items[ii].SubItems[0].Text) 
											car11.Items.Add (this.subgrupuri_masini.Items[ii].SubItems[1].Text);
									}
								}
							}
						}
					}
					car11.Items.Add ("Toate");
					car11.Text = "Toate";
				}
			}			
		}

		/// <summary>
		/// Same as the grup9 handler, for slot 12: it rebuilds subgrup12.
		/// </summary>
		private void grup12_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (grup12.Text.Length > 0)
			{
				if (grup12.Text == "Toate")
				{
					this.subgrup12.Items.Clear();
					this.subgrup12.Items.Add ("Toate");
					this.subgrup12.Text = "Toate";
				}
				else
				{
					this.subgrup12.Items.Clear();

					for (int i = 0; i < this.grupuri_subgrupuri.Items.Count; i++)
					{
						if (this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[this.grup12.SelectedIndex].Split(';')[0])
						{
							for (int ii = 0;ii < this.lst_subgrupuri.Items.Count;ii++) 
							{
								if (this.grupuri_subgrupuri.Items [i].SubItems [1].Text == this.lst_subgrupuri.Items [ii].SubItems [0].Text)
								{
									this.subgrup12.Items.Add (this.lst_subgrupuri.Items [ii].SubItems [1].Text);
								}
							}
						}
					}
					this.subgrup12.Items.Add ("Toate");
					this.subgrup12.Text = "Toate";
				}

			}
		}

		/// <summary>
		/// Same as the subgrup9 handler, for slot 12: it refills car12.
		/// </summary>
		private void subgrup12_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (subgrup12.Text.Length > 0)
			{
				if (this.subgrup12.Text == "Toate")
				{
					if (this.grup12.Text == "Toate")
					{
						this.car12.Items.Clear();
						for (int i = 0 ; i < lst_masini.Items .Count ; i++) car12.Items.Add (lst_masini.Items [i].SubItems [0].Text);
						car12.Items.Add ("Toate");
						car12.Text = "Toate";
					}
					else
					{
						string mm = "";
						this.car12.Items.Clear();
						for (int i = 0; i < this.grupuri_subgrupuri.Items.Count; i++)
						{
							if (this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[this.grup12.SelectedIndex].Split(';')[0])
							{
								for (int ii = 0; ii < this.subgrupuri_masini.Items.Count; ii++)
									if (this.subgrupuri_masini.Items[ii].SubItems[0].Text == this.grupuri_subgrupuri.Items[i].SubItems[1].Text)
									{
										mm = mm + ((("\t" + mm + "\t").IndexOf("\t" + this.subgrupuri_masini.Items[ii].SubItems[1].Text + "\t") >= 0) ? "" : ((mm.Length > 0) ? "\t" : "") + this.subgrupuri_masini.Items[ii].SubItems[1].Text);
									}
							}
						}
						string[] ss = mm.Split('\t');
						for (int i = 0; i < ss.Length; i++) car12.Items.Add (ss[i]);
						car12.Items.Add ("Toate");
						car12.Text = "Toate";
					}

				}
				else
				{
					this.car12.Items.Clear();
					for (int i = 0; i < this.grupuri_subgrupuri.Items.Count; i++)
					{
						if (this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[this.grup12.SelectedIndex].Split(';')[0])
						{
							for (int l = 0; l < this.lst_subgrupuri.Items.Count; l++)
							{
								if ((this.lst_subgrupuri.Items[l].SubItems[1].Text == this.subgrup12.Text) && (this.grupuri_subgrupuri.Items [i].SubItems [1].Text == this.lst_subgrupuri.Items [l].SubItems [0].Text))
								{
									for (int ii = 0; ii < this.subgrupuri_masini.Items.Count; ii++)
									{
										if (this.lst_subgrupuri.Items[l].SubItems[0].Text == this.subgrupuri_masini.Items[ii].SubItems[0].Text) 
											car12.Items.Add (this.subgrupuri_masini.Items[ii].SubItems[1].Text);
									}
								}
							}
						}
					}
					car12.Items.Add ("Toate");
					car12.Text = "Toate";
				}
			}			
		}

		/// <summary>
		/// Lists in treeList1 the raport1 rows tagged with the chosen child of the root node and
		/// sorts them by column 4. It then counts them in listView3 per key and per day of a
		/// seven-day window starting at from1, and hides the day columns past to1.
		/// </summary>
		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			treeList1.Items.Clear();
			// The sort manager is set up with no sort order while the rows are added, and is
			// replaced with an ascending one afterwards.
			this.l_sortMgr1 = new ListViewSortManager (this.treeList1, 
				new Type[] { typeof(ListViewDateSort), 
							   typeof(ListViewTextSort), 
							   typeof(ListViewTextSort),
							   typeof(ListViewDateSort),
							  typeof(ListViewTextSort),
							  typeof(ListViewTextSort)},
				0, System.Windows.Forms.SortOrder.None);
			// Only direct children of the first root node are checked. Each child's text must
			// contain " - ", since the part before its last " - " is the tag that is searched for.
			for (int i = 0; i < treeView1.Nodes[0].Nodes.Count; i++)
				if (treeView1.Nodes[0].Nodes[i].IsSelected)
					for (int l = 0; l < raport1.Items.Count; l++)
						if (raport1.Items[l].SubItems[6].Text.IndexOf(";" + treeView1.Nodes[0].Nodes[i].Text.Substring(0,(treeView1.Nodes[0].Nodes[i].Text.LastIndexOf (" - "))) + ";") >= 0)
					treeList1.Items.Add (new ListViewItem( new string[] {
								raport1.Items[l].SubItems[0].Text,
								raport1.Items[l].SubItems[1].Text,
								raport1.Items[l].SubItems[2].Text,
								raport1.Items[l].SubItems[3].Text,
								raport1.Items[l].SubItems[4].Text,
								raport1.Items[l].SubItems[5].Text}));
			this.l_sortMgr1 = new ListViewSortManager (this.treeList1, 
				new Type[] { typeof(ListViewDateSort), 
							   typeof(ListViewTextSort), 
							   typeof(ListViewTextSort),
							   typeof(ListViewDateSort),
							   typeof(ListViewTextSort),
							   typeof(ListViewTextSort)},
				0, System.Windows.Forms.SortOrder.Ascending);
			// Sorting on column 4 puts rows with the same listView3 key next to each other, which
			// the grouping loop below depends on.
			l_sortMgr1.Sort (4);
			day1_1.Width = 50;
			day1_2.Width = 50;
			day1_3.Width = 50;
			day1_4.Width = 50;
			day1_5.Width = 50;
			day1_6.Width = 50;
			day1_7.Width = 50;
			// Each header shows the day and month of from1 plus an offset. Example: if from1 falls
			// on the 30th of January, the first three headers read "30-1", "31-1" and "1-2".
			this.day1_1.Text = this.from1.Value.Day.ToString() + "-" + this.from1.Value.Month.ToString();
			this.day1_2.Text = this.from1.Value.AddDays(1).Day.ToString() + "-" + this.from1.Value.AddDays(1).Month.ToString();
			this.day1_3.Text = this.from1.Value.AddDays(2).Day.ToString() + "-" + this.from1.Value.AddDays(2).Month.ToString();
			this.day1_4.Text = this.from1.Value.AddDays(3).Day.ToString() + "-" + this.from1.Value.AddDays(3).Month.ToString();
			this.day1_5.Text = this.from1.Value.AddDays(4).Day.ToString() + "-" + this.from1.Value.AddDays(4).Month.ToString();
			this.day1_6.Text = this.from1.Value.AddDays(5).Day.ToString() + "-" + this.from1.Value.AddDays(5).Month.ToString();
			this.day1_7.Text = this.from1.Value.AddDays(6).Day.ToString() + "-" + this.from1.Value.AddDays(6).Month.ToString();
			string xx = "";
			this.listView3.Items.Clear();
			// Rows are grouped by the part of column 4 before the first '~'. A new listView3 row
			// is opened whenever that key differs from the previous row's key, so rows with the
			// same key must be adjacent.
			for (int l = 0; l < treeList1.Items.Count; l++)
			{
				string[] zz = this.treeList1.Items[l].SubItems[4].Text.Split('~');
				if (zz[0] != xx)
				{
					this.listView3.Items.Add (new ListViewItem (new string[] {zz[0], "0", "0", "0", "0", "0", "0", "0", "0"}));
					xx = zz[0];
				}
				// Column 1 counts every row of the key, including rows whose day offset falls
				// outside 0 to 6.
				listView3.Items [listView3.Items.Count - 1].SubItems [1].Text = "" + (int.Parse (listView3.Items [listView3.Items.Count - 1].SubItems [1].Text) + 1);
				// Column 0 is parsed as year-month-day split on '-'. The offset from from1 picks
				// column 2 plus the offset, so offset 0 goes to column 2 and offset 6 to column 8.
				switch (day_interval (this.from1.Value, new DateTime (int.Parse (this.treeList1.Items[l].SubItems[0].Text.Split ('-')[0]), int.Parse (this.treeList1.Items[l].SubItems[0].Text.Split ('-')[1]), int.Parse (this.treeList1.Items[l].SubItems[0].Text.Split ('-')[2]), 0, 0, 0)))
				{
					case 0:
						listView3.Items [listView3.Items.Count - 1].SubItems [2].Text = "" + (int.Parse (listView3.Items [listView3.Items.Count - 1].SubItems [2].Text) + 1);
						break;
					case 1:
						listView3.Items [listView3.Items.Count - 1].SubItems [3].Text = "" + (int.Parse (listView3.Items [listView3.Items.Count - 1].SubItems [3].Text) + 1);
						break;
					case 2:
						listView3.Items [listView3.Items.Count - 1].SubItems [4].Text = "" + (int.Parse (listView3.Items [listView3.Items.Count - 1].SubItems [4].Text) + 1);
						break;
					case 3:
						listView3.Items [listView3.Items.Count - 1].SubItems [5].Text = "" + (int.Parse (listView3.Items [listView3.Items.Count - 1].SubItems [5].Text) + 1);
						break;
					case 4:
						listView3.Items [listView3.Items.Count - 1].SubItems [6].Text = "" + (int.Parse (listView3.Items [listView3.Items.Count - 1].SubItems [6].Text) + 1);
						break;
					case 5:
						listView3.Items [listView3.Items.Count - 1].SubItems [7].Text = "" + (int.Parse (listView3.Items [listView3.Items.Count - 1].SubItems [7].Text) + 1);
						break;
					case 6:
						listView3.Items [listView3.Items.Count - 1].SubItems [8].Text = "" + (int.Parse (listView3.Items [listView3.Items.Count - 1].SubItems [8].Text) + 1);
						break;
				}
			}
			// Hides the day columns past the span from from1 to to1. Example: a span of 2 keeps
			// day1_1 to day1_3 and sets day1_4 to day1_7 to width 0, while a result outside 0 to 6
			// leaves all seven columns at 50.
			switch (day_interval (this.from1.Value, this.to1.Value))
			{
				case 0:
					day1_2.Width = 0;
					day1_3.Width = 0;
					day1_4.Width = 0;
					day1_5.Width = 0;
					day1_6.Width = 0;
					day1_7.Width = 0;
					break;
				case 1:
					day1_3.Width = 0;
					day1_4.Width = 0;
					day1_5.Width = 0;
					day1_6.Width = 0;
					day1_7.Width = 0;
					break;
				case 2:
					day1_4.Width = 0;
					day1_5.Width = 0;
					day1_6.Width = 0;
					day1_7.Width = 0;
					break;
				case 3:
					day1_5.Width = 0;
					day1_6.Width = 0;
					day1_7.Width = 0;
					break;
				case 4:
					day1_6.Width = 0;
					day1_7.Width = 0;
					break;
				case 5:
					day1_7.Width = 0;
					break;
				case 6:
					break;
			}
		}
	}
}
