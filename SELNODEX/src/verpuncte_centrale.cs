/*
 * Lists every pair of rows in the parent form's listView1 whose rounded dis_2p result is at most
 * the value in numericUpDown1. The button compares each pair once, reading coordinates from
 * subitems 9 and 10 and names from subitem 0. It shows the matches in lst_dubluri and repeats them
 * as tab-separated text in txt_dubluri. Captions are translated at construction by the same
 * setlanguage, ProcessControls and SetToolStripItems routine as in camere.
 */
namespace SELNODEX
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;
	using Joaqs.UI;

	public class verpuncte_centrale : System.Windows.Forms.Form
	{
	internal Joaqs.UI.XpButton xpButton1;
	/// <summary>
	/// Threshold from 0 to 10000, default 10, compared with the distance after it is rounded to one
	/// decimal.
	/// </summary>
	private System.Windows.Forms.NumericUpDown numericUpDown1;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.ColumnHeader columnHeader1;
	private System.Windows.Forms.ColumnHeader columnHeader2;
	private System.Windows.Forms.ColumnHeader columnHeader3;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.ListView lst_dubluri;
	private System.Windows.Forms.RichTextBox txt_dubluri;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;
	internal string limbaj="romana";
	internal int index_limbaj=0;
	/// <summary>
	/// Source of the points. It must be non-null before the button is clicked, since the loop
	/// condition reads parinte.listView1 outside the try.
	/// </summary>
	private geofpunctecentrale parinte=null;
	/// <summary>
	/// parinte is stored after setlanguage; the translation pass touches only this form's own
	/// controls, so that order has no effect.
	/// </summary>
	public verpuncte_centrale(geofpunctecentrale parinte)
	{
		InitializeComponent();
		setlanguage(0,"","");
		this.parinte=parinte;
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	
	

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.xpButton1 = new Joaqs.UI.XpButton();
		this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
		this.label1 = new System.Windows.Forms.Label();
		this.lst_dubluri = new System.Windows.Forms.ListView();
		this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
		this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
		this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
		this.txt_dubluri = new System.Windows.Forms.RichTextBox();
		this.label2 = new System.Windows.Forms.Label();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
		this.SuspendLayout();
		// 
		// xpButton1
		// 
		this.xpButton1.Location = new System.Drawing.Point(94, 246);
		this.xpButton1.Name = "xpButton1";
		this.xpButton1.Size = new System.Drawing.Size(105, 24);
		this.xpButton1.TabIndex = 2;
		this.xpButton1.Text = "Verifica";
		this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
		// 
		// numericUpDown1
		// 
		this.numericUpDown1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
		this.numericUpDown1.Location = new System.Drawing.Point(194, 7);
		this.numericUpDown1.Maximum = new System.Decimal(new int[] {
																	   10000,
																	   0,
																	   0,
																	   0});
		this.numericUpDown1.Name = "numericUpDown1";
		this.numericUpDown1.Size = new System.Drawing.Size(68, 20);
		this.numericUpDown1.TabIndex = 3;
		this.numericUpDown1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.numericUpDown1.Value = new System.Decimal(new int[] {
																	 10,
																	 0,
																	 0,
																	 0});
		// 
		// label1
		// 
		this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
		this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.label1.Location = new System.Drawing.Point(4, 8);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(188, 18);
		this.label1.TabIndex = 4;
		this.label1.Text = "Perechi de puncte mai apropiate de:";
		// 
		// lst_dubluri
		// 
		this.lst_dubluri.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
		this.lst_dubluri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.columnHeader1,
																					  this.columnHeader2,
																					  this.columnHeader3});
		this.lst_dubluri.FullRowSelect = true;
		this.lst_dubluri.GridLines = true;
		this.lst_dubluri.Location = new System.Drawing.Point(4, 32);
		this.lst_dubluri.MultiSelect = false;
		this.lst_dubluri.Name = "lst_dubluri";
		this.lst_dubluri.Size = new System.Drawing.Size(286, 92);
		this.lst_dubluri.TabIndex = 5;
		this.lst_dubluri.UseCompatibleStateImageBehavior = false;
		this.lst_dubluri.View = System.Windows.Forms.View.Details;
		// 
		// columnHeader1
		// 
		this.columnHeader1.Text = "P1";
		this.columnHeader1.Width = 100;
		// 
		// columnHeader2
		// 
		this.columnHeader2.Text = "P2";
		this.columnHeader2.Width = 100;
		// 
		// columnHeader3
		// 
		this.columnHeader3.Text = "d";
		// 
		// txt_dubluri
		// 
		this.txt_dubluri.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
		this.txt_dubluri.Location = new System.Drawing.Point(4, 130);
		this.txt_dubluri.Name = "txt_dubluri";
		this.txt_dubluri.Size = new System.Drawing.Size(286, 104);
		this.txt_dubluri.TabIndex = 6;
		this.txt_dubluri.Text = "";
		// 
		// label2
		// 
		this.label2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
		this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.label2.Location = new System.Drawing.Point(264, 8);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(26, 18);
		this.label2.TabIndex = 7;
		this.label2.Text = "m";
		this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// verpuncte_centrale
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.BackColor = System.Drawing.Color.White;
		this.ClientSize = new System.Drawing.Size(292, 273);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.txt_dubluri);
		this.Controls.Add(this.lst_dubluri);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.numericUpDown1);
		this.Controls.Add(this.xpButton1);
		this.Name = "verpuncte_centrale";
		this.Text = "Verify central points";
		((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
		this.ResumeLayout(false);

	}
	#endregion
	/// <summary>
	/// Exact-match caption swap over the whole control tree, including menu strips and list view
	/// column headers. Here it can also rename the P1, P2 and d headers of lst_dubluri when
	/// meniu.txt lists them.
	/// </summary>
	public  void ProcessControls(Control ctrl, string oldt, string newt)
	{
		if (ctrl.Text==oldt)
			ctrl.Text=newt;
		foreach (Control ctrl1 in ctrl.Controls)
		{					
			if (ctrl1.Text==oldt)
				ctrl1.Text = newt;
				
			if (ctrl1.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
				SetToolStripItems(((MenuStrip)ctrl1).Items, oldt, newt);

			if (ctrl1.GetType().ToString().ToLower().IndexOf("listview")>=0)					
				foreach (ColumnHeader ch in ((ListView)ctrl1).Columns)
					if (ch.Text==oldt)
						ch.Text = newt;

			ProcessControls(ctrl1,oldt,newt);
		}
	}

		

	private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
	{
		try
		{
			foreach (object item in dropDownItems)
			{
				ToolStripMenuItem t = item as ToolStripMenuItem;
				if (t != null)
				{
					if (t.Text == oldt) t.Text = newt;
					if (t.HasDropDownItems)
						SetToolStripItems(t.DropDownItems, oldt, newt);
				}
			}
		}
		catch (Exception er)
		{
			MessageBox.Show(er.Message,"SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}
	}
	/// <summary>
	/// tip 0 uses the saved language and maps field 3 of meniu.txt to field index_limbaj+3; other
	/// tips map oldL's field to newL's, each at its limbaje.txt index plus 3.
	/// </summary>
	internal void setlanguage(int tip, string oldL, string newL)
	{

		if (tip==0)
		{
			if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt"))
			{
				System.IO.StreamReader objReader =  System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt");
				String sLine = null;
					
				while ((sLine = objReader.ReadLine()) != null) 
				{ 
					if (sLine.IndexOf("Limbaj:")==0 && sLine.Length > 8 ) 
					{
						limbaj=sLine.Substring(7).Trim().Trim('\t');					
						if (limbaj !="romana")
						{

							if (System.IO.File.Exists(
								System.IO.Directory.GetCurrentDirectory()+
								System.IO.Path.DirectorySeparatorChar+
								"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
							{
								System.IO.StreamReader objReader1 = 
									System.IO.File.OpenText(
									System.IO.Directory.GetCurrentDirectory()+
									System.IO.Path.DirectorySeparatorChar+"config"+
									System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
								String sLine1 = null;
								String [] split1 = null;
					
									
								while ((sLine1 = objReader1.ReadLine()) != null) 
								{
									split1 = sLine1.Split('	');
									if (split1.Length>1)
										if (split1[1]==limbaj) 
										{
											// When no row matches, index_limbaj stays 0, which
											// skips the meniu.txt pass below.
											index_limbaj=int.Parse(split1[0]);
											break;
										}
					
								}

								objReader1.Close();
							}

							if (index_limbaj >0 &&
								System.IO.File.Exists(
								System.IO.Directory.GetCurrentDirectory()+
								System.IO.Path.DirectorySeparatorChar+
								"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt")
								)
							{
								System.IO.StreamReader objReader1 = 
									System.IO.File.OpenText(
									System.IO.Directory.GetCurrentDirectory()+
									System.IO.Path.DirectorySeparatorChar+"config"+
									System.IO.Path.DirectorySeparatorChar+"meniu.txt");
								String sLine1 = null;
								String [] split1 = null;
					
									
								while ((sLine1 = objReader1.ReadLine()) != null) 
								{
									split1 = sLine1.Split('	');
									// With index_limbaj 1, field 3 maps to field 4, and rows need
									// at least 5 fields.
									if (split1.Length>index_limbaj+3)
										ProcessControls(this,split1[3],split1[index_limbaj+3]);

								}

								objReader1.Close();
							}
						}
					}
				}

				objReader.Close();
			}
		}
		else
		{
			if (oldL!=newL)
			{
				if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
				{
					System.IO.StreamReader objReader1 = 
						System.IO.File.OpenText(
						System.IO.Directory.GetCurrentDirectory()+
						System.IO.Path.DirectorySeparatorChar+"config"+
						System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
					String sLine1 = null;
					String [] split1 = null;
					int index_sursa=-1;
					int index_destinatie=-1;
					
									
					while ((sLine1 = objReader1.ReadLine()) != null) 
					{
						split1 = sLine1.Split('	');
						if (split1.Length>1)
						{
							if (split1[1]==oldL)
							{ 
								index_sursa=int.Parse(split1[0]);
							}
							else if (split1[1]==newL) 
							{
								index_destinatie=int.Parse(split1[0]);
							} 
						}
					
					}

					objReader1.Close();
						

					// Index 0 counts as found here, so translating from a later language back to
					// the one at index 0 works.
					if (index_sursa>=0 && index_destinatie>=0 &&
						System.IO.File.Exists(
						System.IO.Directory.GetCurrentDirectory()+
						System.IO.Path.DirectorySeparatorChar+
						"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt")
						)
					{
						System.IO.StreamReader objReader2 = 
							System.IO.File.OpenText(
							System.IO.Directory.GetCurrentDirectory()+
							System.IO.Path.DirectorySeparatorChar+"config"+
							System.IO.Path.DirectorySeparatorChar+"meniu.txt");
						String sLine2 = null;
						String [] split2 = null;
					
									
						while ((sLine2 = objReader2.ReadLine()) != null) 
						{
							split2 = sLine2.Split('	');
							if (split2.Length>Math.Max(index_sursa,index_destinatie)+3)
								ProcessControls(this,split2[index_sursa+3],split2[index_destinatie+3]);

						}

						objReader2.Close();
					}
				}
			}	
		}
	}

	/// <summary>
	/// Clears earlier results, then compares item k with every later item i, so n rows give
	/// n(n-1)/2 pairs; 4 rows give 6. With fewer than two rows nothing is compared.
	/// </summary>
	private void xpButton1_Click(object sender, System.EventArgs e)
	{

		lst_dubluri.Items.Clear();
		txt_dubluri.Text="";
		int k=0;
		while (k<parinte.listView1.Items.Count-1)
		{
			for (int i= k+1;i<parinte.listView1.Items.Count;i++)
			{
				// A pair with missing subitems or non-numeric coordinates throws here, as does a
				// distance the decimal cast cannot hold. The pair is skipped silently and the scan
				// goes on.
				try
				{
					// Rounding happens before the comparison, so 9.96 becomes 10.0 and passes the
					// default threshold of 10. The d column shows the rounded value.
					decimal d =(decimal) System.Math.Round(parinte.dis_2p(double.Parse(parinte.listView1.Items[k].SubItems[9].Text),double.Parse(parinte.listView1.Items[k].SubItems[10].Text),double.Parse(parinte.listView1.Items[i].SubItems[9].Text),double.Parse(parinte.listView1.Items[i].SubItems[10].Text)),1);
					if (d<=numericUpDown1.Value)
						lst_dubluri.Items.Add(new ListViewItem(new string[]{parinte.listView1.Items[k].SubItems[0].Text,parinte.listView1.Items[i].SubItems[0].Text,d.ToString()}));
				}
				catch{}

			}
			k++;
		}		
		
		// Copies each found pair as P1, P2 and d separated by tabs and ended by CRLF, in the order
		// found.
		for (int i=0;i<lst_dubluri.Items.Count;i++)
			txt_dubluri.AppendText(lst_dubluri.Items[i].SubItems[0].Text+"\t"+lst_dubluri.Items[i].SubItems[1].Text+"\t"+lst_dubluri.Items[i].SubItems[2].Text+"\r\n");
	}

	}

}
