#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using SELNODEX;
using Joaqs.UI;
using mshtml;
#endregion

namespace SELNODEX {
public partial class point_groups_centrale : Form {

//=================================================================
	private void InitializeComponent() {
			this.groupBox25 = new System.Windows.Forms.GroupBox();
			this.xpButton36 = new Joaqs.UI.XpButton();
			this.temp_cbx_point = new Joaqs.UI.XpComboBox();
			this.xpButton28 = new Joaqs.UI.XpButton();
			this.label51 = new System.Windows.Forms.Label();
			this.allpoints = new System.Windows.Forms.ListView();
			this.columnHeader352 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader353 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader354 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader355 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader356 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader375 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader376 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader377 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader378 = new System.Windows.Forms.ColumnHeader();
			this.temp_point = new System.Windows.Forms.ListView();
			this.columnHeader379 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader380 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader381 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader385 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader386 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader387 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader388 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader389 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader390 = new System.Windows.Forms.ColumnHeader();
			this.xpButton31 = new Joaqs.UI.XpButton();
			this.label52 = new System.Windows.Forms.Label();
			this.xpButton33 = new Joaqs.UI.XpButton();
			this.xpButton35 = new Joaqs.UI.XpButton();
			this.sel = new Joaqs.UI.XpButton();
			this.xpButton37 = new Joaqs.UI.XpButton();
			this.splitter26 = new System.Windows.Forms.Splitter();
			this.panel74 = new System.Windows.Forms.Panel();
			this.groupBox27 = new System.Windows.Forms.GroupBox();
			this.points_car = new System.Windows.Forms.ListView();
			this.columnHeader419 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader420 = new System.Windows.Forms.ColumnHeader();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.points_group = new Joaqs.UI.XpComboBox();
			this.points_list = new System.Windows.Forms.ListView();
			this.columnHeader413 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader414 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader415 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader416 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader417 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader418 = new System.Windows.Forms.ColumnHeader();
			this.points_get = new Joaqs.UI.XpButton();
			this.points_from = new Joaqs.UI.XpDateTimePicker();
			this.label54 = new System.Windows.Forms.Label();
			this.label55 = new System.Windows.Forms.Label();
			this.label56 = new System.Windows.Forms.Label();
			this.label57 = new System.Windows.Forms.Label();
			this.points_to = new Joaqs.UI.XpDateTimePicker();
			this.points_save = new Joaqs.UI.XpButton();
			this.points_print = new Joaqs.UI.XpButton();
			this.xpButton44 = new Joaqs.UI.XpButton();
			this.xpButton45 = new Joaqs.UI.XpButton();
			this.label58 = new System.Windows.Forms.Label();
			this.senzori = new System.Windows.Forms.ListView();
			this.columnHeader431 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader429 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader430 = new System.Windows.Forms.ColumnHeader();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.xpButton46 = new Joaqs.UI.XpButton();
			this.splitter27 = new System.Windows.Forms.Splitter();
			this.groupBox26 = new System.Windows.Forms.GroupBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.button5 = new System.Windows.Forms.Button();
			this.label53 = new System.Windows.Forms.Label();
			this.def_cbx_points = new Joaqs.UI.XpComboBox();
			this.xpButton38 = new Joaqs.UI.XpButton();
			this.def_points = new System.Windows.Forms.ListView();
			this.columnHeader391 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader395 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader396 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader397 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader398 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader399 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader400 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader401 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader412 = new System.Windows.Forms.ColumnHeader();
			this.xpButton39 = new Joaqs.UI.XpButton();
			this.xpButton40 = new Joaqs.UI.XpButton();
			this.xpButton41 = new Joaqs.UI.XpButton();
			this.xpButton42 = new Joaqs.UI.XpButton();
			this.xpButton43 = new Joaqs.UI.XpButton();
			this.helpmic = new System.Windows.Forms.Label();
			this.groupBox25.SuspendLayout();
			this.panel74.SuspendLayout();
			this.groupBox27.SuspendLayout();
			this.groupBox26.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox25
			// 
			this.groupBox25.BackColor = System.Drawing.Color.White;
			this.groupBox25.Controls.Add(this.xpButton36);
			this.groupBox25.Controls.Add(this.temp_cbx_point);
			this.groupBox25.Controls.Add(this.xpButton28);
			this.groupBox25.Controls.Add(this.label51);
			this.groupBox25.Controls.Add(this.allpoints);
			this.groupBox25.Controls.Add(this.temp_point);
			this.groupBox25.Controls.Add(this.xpButton31);
			this.groupBox25.Controls.Add(this.label52);
			this.groupBox25.Controls.Add(this.xpButton33);
			this.groupBox25.Controls.Add(this.xpButton35);
			this.groupBox25.Controls.Add(this.sel);
			this.groupBox25.Controls.Add(this.xpButton37);
			this.groupBox25.Dock = System.Windows.Forms.DockStyle.Left;
			this.groupBox25.Location = new System.Drawing.Point(0, 0);
			this.groupBox25.Name = "groupBox25";
			this.groupBox25.Size = new System.Drawing.Size(400, 613);
			this.groupBox25.TabIndex = 1;
			this.groupBox25.TabStop = false;
			this.groupBox25.Text = "Defining templates";
			// 
			// xpButton36
			// 
			this.xpButton36.Location = new System.Drawing.Point(256, 8);
			this.xpButton36.Name = "xpButton36";
			this.xpButton36.Size = new System.Drawing.Size(62, 22);
			this.xpButton36.TabIndex = 5;
			this.xpButton36.Text = "Check all";
			this.xpButton36.Click += new System.EventHandler(this.xpButton36_Click);
			// 
			// temp_cbx_point
			// 
			this.temp_cbx_point.Location = new System.Drawing.Point(128, 304);
			this.temp_cbx_point.Name = "temp_cbx_point";
			this.temp_cbx_point.Size = new System.Drawing.Size(144, 21);
			this.temp_cbx_point.TabIndex = 4;
			this.temp_cbx_point.SelectedIndexChanged += new System.EventHandler(this.temp_cbx_point_SelectedIndexChanged);
			this.temp_cbx_point.KeyUp += new System.Windows.Forms.KeyEventHandler(this.temp_cbx_point_KeyUp);
			// 
			// xpButton28
			// 
			this.xpButton28.Location = new System.Drawing.Point(6, 302);
			this.xpButton28.Name = "xpButton28";
			this.xpButton28.Size = new System.Drawing.Size(31, 24);
			this.xpButton28.TabIndex = 3;
			this.xpButton28.Text = "Add";
			this.xpButton28.Click += new System.EventHandler(this.xpButton28_Click);
			// 
			// label51
			// 
			this.label51.Location = new System.Drawing.Point(148, 12);
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size(104, 18);
			this.label51.TabIndex = 2;
			this.label51.Text = "Points";
			this.label51.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// allpoints
			// 
			this.allpoints.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.allpoints.CheckBoxes = true;
			this.allpoints.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader352,
																						this.columnHeader353,
																						this.columnHeader354,
																						this.columnHeader355,
																						this.columnHeader356,
																						this.columnHeader375,
																						this.columnHeader376,
																						this.columnHeader377,
																						this.columnHeader378});
			this.allpoints.FullRowSelect = true;
			this.allpoints.GridLines = true;
			this.allpoints.Location = new System.Drawing.Point(3, 32);
			this.allpoints.MultiSelect = false;
			this.allpoints.Name = "allpoints";
			this.allpoints.Size = new System.Drawing.Size(394, 268);
			this.allpoints.TabIndex = 1;
			this.allpoints.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader352
			// 
			this.columnHeader352.Text = "Name";
			// 
			// columnHeader353
			// 
			this.columnHeader353.Text = "Map";
			// 
			// columnHeader354
			// 
			this.columnHeader354.Text = "Address";
			this.columnHeader354.Width = 150;
			// 
			// columnHeader355
			// 
			this.columnHeader355.Text = "X";
			this.columnHeader355.Width = 0;
			// 
			// columnHeader356
			// 
			this.columnHeader356.Text = "Y";
			this.columnHeader356.Width = 0;
			// 
			// columnHeader375
			// 
			this.columnHeader375.Text = "d";
			this.columnHeader375.Width = 0;
			// 
			// columnHeader376
			// 
			this.columnHeader376.Text = "t";
			this.columnHeader376.Width = 0;
			// 
			// columnHeader377
			// 
			this.columnHeader377.Text = "Details";
			// 
			// columnHeader378
			// 
			this.columnHeader378.Text = "Type";
			// 
			// temp_point
			// 
			this.temp_point.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.temp_point.CheckBoxes = true;
			this.temp_point.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader379,
																						 this.columnHeader380,
																						 this.columnHeader381,
																						 this.columnHeader385,
																						 this.columnHeader386,
																						 this.columnHeader387,
																						 this.columnHeader388,
																						 this.columnHeader389,
																						 this.columnHeader390});
			this.temp_point.FullRowSelect = true;
			this.temp_point.GridLines = true;
			this.temp_point.Location = new System.Drawing.Point(3, 326);
			this.temp_point.Name = "temp_point";
			this.temp_point.Size = new System.Drawing.Size(394, 284);
			this.temp_point.TabIndex = 0;
			this.temp_point.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader379
			// 
			this.columnHeader379.Text = "Name";
			// 
			// columnHeader380
			// 
			this.columnHeader380.Text = "Map";
			// 
			// columnHeader381
			// 
			this.columnHeader381.Text = "Address";
			this.columnHeader381.Width = 150;
			// 
			// columnHeader385
			// 
			this.columnHeader385.Text = "X";
			this.columnHeader385.Width = 0;
			// 
			// columnHeader386
			// 
			this.columnHeader386.Text = "Y";
			this.columnHeader386.Width = 0;
			// 
			// columnHeader387
			// 
			this.columnHeader387.Text = "d";
			this.columnHeader387.Width = 0;
			// 
			// columnHeader388
			// 
			this.columnHeader388.Text = "t";
			this.columnHeader388.Width = 0;
			// 
			// columnHeader389
			// 
			this.columnHeader389.Text = "Details";
			// 
			// columnHeader390
			// 
			this.columnHeader390.Text = "Type";
			// 
			// xpButton31
			// 
			this.xpButton31.Location = new System.Drawing.Point(38, 302);
			this.xpButton31.Name = "xpButton31";
			this.xpButton31.Size = new System.Drawing.Size(32, 24);
			this.xpButton31.TabIndex = 3;
			this.xpButton31.Text = "Del";
			this.xpButton31.Click += new System.EventHandler(this.xpButton31_Click);
			// 
			// label52
			// 
			this.label52.Location = new System.Drawing.Point(74, 305);
			this.label52.Name = "label52";
			this.label52.Size = new System.Drawing.Size(58, 18);
			this.label52.TabIndex = 2;
			this.label52.Text = "Template";
			this.label52.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// xpButton33
			// 
			this.xpButton33.Location = new System.Drawing.Point(322, 302);
			this.xpButton33.Name = "xpButton33";
			this.xpButton33.Size = new System.Drawing.Size(36, 24);
			this.xpButton33.TabIndex = 3;
			this.xpButton33.Text = "Save";
			this.xpButton33.Click += new System.EventHandler(this.xpButton33_Click);
			// 
			// xpButton35
			// 
			this.xpButton35.Location = new System.Drawing.Point(358, 302);
			this.xpButton35.Name = "xpButton35";
			this.xpButton35.Size = new System.Drawing.Size(38, 24);
			this.xpButton35.TabIndex = 3;
			this.xpButton35.Text = "Del";
			this.xpButton35.Click += new System.EventHandler(this.xpButton35_Click);
			// 
			// sel
			// 
			this.sel.Location = new System.Drawing.Point(272, 302);
			this.sel.Name = "sel";
			this.sel.Size = new System.Drawing.Size(40, 24);
			this.sel.TabIndex = 3;
			this.sel.Text = "SET";
			this.sel.Click += new System.EventHandler(this.sel_Click);
			// 
			// xpButton37
			// 
			this.xpButton37.Location = new System.Drawing.Point(322, 8);
			this.xpButton37.Name = "xpButton37";
			this.xpButton37.Size = new System.Drawing.Size(62, 22);
			this.xpButton37.TabIndex = 5;
			this.xpButton37.Text = "Clear all";
			this.xpButton37.Click += new System.EventHandler(this.xpButton37_Click);
			// 
			// splitter26
			// 
			this.splitter26.Location = new System.Drawing.Point(400, 0);
			this.splitter26.Name = "splitter26";
			this.splitter26.Size = new System.Drawing.Size(3, 613);
			this.splitter26.TabIndex = 2;
			this.splitter26.TabStop = false;
			// 
			// panel74
			// 
			this.panel74.Controls.Add(this.groupBox27);
			this.panel74.Controls.Add(this.splitter27);
			this.panel74.Controls.Add(this.groupBox26);
			this.panel74.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel74.Location = new System.Drawing.Point(403, 0);
			this.panel74.Name = "panel74";
			this.panel74.Size = new System.Drawing.Size(581, 613);
			this.panel74.TabIndex = 3;
			// 
			// groupBox27
			// 
			this.groupBox27.BackColor = System.Drawing.Color.White;
			this.groupBox27.Controls.Add(this.points_car);
			this.groupBox27.Controls.Add(this.checkBox1);
			this.groupBox27.Controls.Add(this.points_group);
			this.groupBox27.Controls.Add(this.points_list);
			this.groupBox27.Controls.Add(this.points_get);
			this.groupBox27.Controls.Add(this.points_from);
			this.groupBox27.Controls.Add(this.label54);
			this.groupBox27.Controls.Add(this.label55);
			this.groupBox27.Controls.Add(this.label56);
			this.groupBox27.Controls.Add(this.label57);
			this.groupBox27.Controls.Add(this.points_to);
			this.groupBox27.Controls.Add(this.points_save);
			this.groupBox27.Controls.Add(this.points_print);
			this.groupBox27.Controls.Add(this.xpButton44);
			this.groupBox27.Controls.Add(this.xpButton45);
			this.groupBox27.Controls.Add(this.label58);
			this.groupBox27.Controls.Add(this.senzori);
			this.groupBox27.Controls.Add(this.checkBox2);
			this.groupBox27.Controls.Add(this.xpButton46);
			this.groupBox27.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox27.Location = new System.Drawing.Point(0, 291);
			this.groupBox27.Name = "groupBox27";
			this.groupBox27.Size = new System.Drawing.Size(581, 322);
			this.groupBox27.TabIndex = 2;
			this.groupBox27.TabStop = false;
			this.groupBox27.Text = "Reports";
			// 
			// points_car
			// 
			this.points_car.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.points_car.CheckBoxes = true;
			this.points_car.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader419,
																						 this.columnHeader420});
			this.points_car.ForeColor = System.Drawing.Color.Black;
			this.points_car.FullRowSelect = true;
			this.points_car.GridLines = true;
			this.points_car.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.points_car.Location = new System.Drawing.Point(200, 20);
			this.points_car.MultiSelect = false;
			this.points_car.Name = "points_car";
			this.points_car.Size = new System.Drawing.Size(124, 56);
			this.points_car.TabIndex = 4;
			this.points_car.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader419
			// 
			this.columnHeader419.Text = "Masina";
			this.columnHeader419.Width = 100;
			// 
			// columnHeader420
			// 
			this.columnHeader420.Width = 0;
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(200, 8);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(16, 14);
			this.checkBox1.TabIndex = 9;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// points_group
			// 
			this.points_group.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.points_group.DropDownWidth = 286;
			this.points_group.Location = new System.Drawing.Point(64, 14);
			this.points_group.Name = "points_group";
			this.points_group.Size = new System.Drawing.Size(134, 21);
			this.points_group.TabIndex = 4;
			this.points_group.SelectedIndexChanged += new System.EventHandler(this.points_group_SelectedIndexChanged);
			// 
			// points_list
			// 
			this.points_list.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.points_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnHeader413,
																						  this.columnHeader414,
																						  this.columnHeader415,
																						  this.columnHeader416,
																						  this.columnHeader417,
																						  this.columnHeader418});
			this.points_list.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.points_list.FullRowSelect = true;
			this.points_list.GridLines = true;
			this.points_list.Location = new System.Drawing.Point(3, 78);
			this.points_list.MultiSelect = false;
			this.points_list.Name = "points_list";
			this.points_list.Size = new System.Drawing.Size(575, 241);
			this.points_list.TabIndex = 8;
			this.points_list.View = System.Windows.Forms.View.Details;
			this.points_list.DoubleClick += new System.EventHandler(this.points_list_DoubleClick);
			// 
			// columnHeader413
			// 
			this.columnHeader413.Text = "Name";
			// 
			// columnHeader414
			// 
			this.columnHeader414.Text = "Map";
			// 
			// columnHeader415
			// 
			this.columnHeader415.Text = "Address";
			this.columnHeader415.Width = 150;
			// 
			// columnHeader416
			// 
			this.columnHeader416.Text = "Nr. vis.";
			this.columnHeader416.Width = 82;
			// 
			// columnHeader417
			// 
			this.columnHeader417.Text = "Details (car1,date1;car2,date2;...)";
			this.columnHeader417.Width = 219;
			// 
			// columnHeader418
			// 
			this.columnHeader418.Text = "xydt_type";
			this.columnHeader418.Width = 0;
			// 
			// points_get
			// 
			this.points_get.Location = new System.Drawing.Point(454, 8);
			this.points_get.Name = "points_get";
			this.points_get.Size = new System.Drawing.Size(56, 22);
			this.points_get.TabIndex = 7;
			this.points_get.Text = "RPoints";
			this.points_get.Click += new System.EventHandler(this.points_get_Click);
			// 
			// points_from
			// 
			this.points_from.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
			this.points_from.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.points_from.Location = new System.Drawing.Point(64, 36);
			this.points_from.Name = "points_from";
			this.points_from.Size = new System.Drawing.Size(134, 20);
			this.points_from.TabIndex = 6;
			// 
			// label54
			// 
			this.label54.Location = new System.Drawing.Point(2, 18);
			this.label54.Name = "label54";
			this.label54.Size = new System.Drawing.Size(68, 12);
			this.label54.TabIndex = 5;
			this.label54.Text = "Points group";
			this.label54.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label55
			// 
			this.label55.Location = new System.Drawing.Point(254, 8);
			this.label55.Name = "label55";
			this.label55.Size = new System.Drawing.Size(30, 12);
			this.label55.TabIndex = 5;
			this.label55.Text = "Cars";
			this.label55.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label56
			// 
			this.label56.Location = new System.Drawing.Point(2, 62);
			this.label56.Name = "label56";
			this.label56.Size = new System.Drawing.Size(50, 12);
			this.label56.TabIndex = 5;
			this.label56.Text = "To";
			this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label57
			// 
			this.label57.Location = new System.Drawing.Point(2, 40);
			this.label57.Name = "label57";
			this.label57.Size = new System.Drawing.Size(50, 12);
			this.label57.TabIndex = 5;
			this.label57.Text = "From";
			this.label57.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// points_to
			// 
			this.points_to.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
			this.points_to.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.points_to.Location = new System.Drawing.Point(64, 56);
			this.points_to.Name = "points_to";
			this.points_to.Size = new System.Drawing.Size(134, 20);
			this.points_to.TabIndex = 6;
			// 
			// points_save
			// 
			this.points_save.Location = new System.Drawing.Point(520, 30);
			this.points_save.Name = "points_save";
			this.points_save.Size = new System.Drawing.Size(56, 22);
			this.points_save.TabIndex = 7;
			this.points_save.Text = "Save";
			this.points_save.Click += new System.EventHandler(this.points_save_Click);
			// 
			// points_print
			// 
			this.points_print.Location = new System.Drawing.Point(520, 8);
			this.points_print.Name = "points_print";
			this.points_print.Size = new System.Drawing.Size(56, 22);
			this.points_print.TabIndex = 7;
			this.points_print.Text = "RProx";
			this.points_print.Click += new System.EventHandler(this.points_print_Click);
			// 
			// xpButton44
			// 
			this.xpButton44.Location = new System.Drawing.Point(454, 30);
			this.xpButton44.Name = "xpButton44";
			this.xpButton44.Size = new System.Drawing.Size(56, 22);
			this.xpButton44.TabIndex = 7;
			this.xpButton44.Text = "RStat";
			this.xpButton44.Click += new System.EventHandler(this.xpButton44_Click);
			// 
			// xpButton45
			// 
			this.xpButton45.Location = new System.Drawing.Point(520, 52);
			this.xpButton45.Name = "xpButton45";
			this.xpButton45.Size = new System.Drawing.Size(56, 22);
			this.xpButton45.TabIndex = 7;
			this.xpButton45.Text = "Help";
			this.xpButton45.Click += new System.EventHandler(this.xpButton45_Click);
			// 
			// label58
			// 
			this.label58.Location = new System.Drawing.Point(366, 8);
			this.label58.Name = "label58";
			this.label58.Size = new System.Drawing.Size(48, 12);
			this.label58.TabIndex = 5;
			this.label58.Text = "Sensors";
			this.label58.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// senzori
			// 
			this.senzori.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.senzori.CheckBoxes = true;
			this.senzori.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.columnHeader431,
																					  this.columnHeader429,
																					  this.columnHeader430});
			this.senzori.ForeColor = System.Drawing.Color.Black;
			this.senzori.FullRowSelect = true;
			this.senzori.GridLines = true;
			this.senzori.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.senzori.Location = new System.Drawing.Point(326, 20);
			this.senzori.MultiSelect = false;
			this.senzori.Name = "senzori";
			this.senzori.Size = new System.Drawing.Size(124, 56);
			this.senzori.TabIndex = 4;
			this.senzori.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader431
			// 
			this.columnHeader431.Text = "numar";
			this.columnHeader431.Width = 20;
			// 
			// columnHeader429
			// 
			this.columnHeader429.Text = "Denumire";
			this.columnHeader429.Width = 80;
			// 
			// columnHeader430
			// 
			this.columnHeader430.Text = "Detalii";
			this.columnHeader430.Width = 0;
			// 
			// checkBox2
			// 
			this.checkBox2.Location = new System.Drawing.Point(326, 8);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(16, 14);
			this.checkBox2.TabIndex = 9;
			this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			// 
			// xpButton46
			// 
			this.xpButton46.Location = new System.Drawing.Point(454, 52);
			this.xpButton46.Name = "xpButton46";
			this.xpButton46.Size = new System.Drawing.Size(56, 22);
			this.xpButton46.TabIndex = 7;
			this.xpButton46.Text = "RSensor";
			this.xpButton46.Click += new System.EventHandler(this.xpButton46_Click);
			// 
			// splitter27
			// 
			this.splitter27.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter27.Location = new System.Drawing.Point(0, 288);
			this.splitter27.Name = "splitter27";
			this.splitter27.Size = new System.Drawing.Size(581, 3);
			this.splitter27.TabIndex = 1;
			this.splitter27.TabStop = false;
			// 
			// groupBox26
			// 
			this.groupBox26.BackColor = System.Drawing.Color.White;
			this.groupBox26.Controls.Add(this.xpButton1);
			this.groupBox26.Controls.Add(this.button5);
			this.groupBox26.Controls.Add(this.label53);
			this.groupBox26.Controls.Add(this.def_cbx_points);
			this.groupBox26.Controls.Add(this.xpButton38);
			this.groupBox26.Controls.Add(this.def_points);
			this.groupBox26.Controls.Add(this.xpButton39);
			this.groupBox26.Controls.Add(this.xpButton40);
			this.groupBox26.Controls.Add(this.xpButton41);
			this.groupBox26.Controls.Add(this.xpButton42);
			this.groupBox26.Controls.Add(this.xpButton43);
			this.groupBox26.Controls.Add(this.helpmic);
			this.groupBox26.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox26.Location = new System.Drawing.Point(0, 0);
			this.groupBox26.Name = "groupBox26";
			this.groupBox26.Size = new System.Drawing.Size(581, 288);
			this.groupBox26.TabIndex = 0;
			this.groupBox26.TabStop = false;
			this.groupBox26.Text = "Group points";
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(4, 108);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(80, 24);
			this.xpButton1.TabIndex = 7;
			this.xpButton1.Text = "Advanced";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// button5
			// 
			this.button5.BackColor = System.Drawing.Color.Gainsboro;
			this.button5.Location = new System.Drawing.Point(6, 14);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(78, 20);
			this.button5.TabIndex = 6;
			this.button5.Text = "Reform";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// label53
			// 
			this.label53.Location = new System.Drawing.Point(18, 154);
			this.label53.Name = "label53";
			this.label53.Size = new System.Drawing.Size(50, 12);
			this.label53.TabIndex = 5;
			this.label53.Text = "Group";
			this.label53.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// def_cbx_points
			// 
			this.def_cbx_points.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.def_cbx_points.DropDownWidth = 286;
			this.def_cbx_points.Location = new System.Drawing.Point(1, 168);
			this.def_cbx_points.Name = "def_cbx_points";
			this.def_cbx_points.Size = new System.Drawing.Size(86, 21);
			this.def_cbx_points.TabIndex = 4;
			this.def_cbx_points.SelectedIndexChanged += new System.EventHandler(this.def_cbx_points_SelectedIndexChanged);
			this.def_cbx_points.KeyUp += new System.Windows.Forms.KeyEventHandler(this.def_cbx_points_KeyUp);
			// 
			// xpButton38
			// 
			this.xpButton38.Location = new System.Drawing.Point(4, 34);
			this.xpButton38.Name = "xpButton38";
			this.xpButton38.Size = new System.Drawing.Size(80, 24);
			this.xpButton38.TabIndex = 3;
			this.xpButton38.Text = "Add points";
			this.xpButton38.Click += new System.EventHandler(this.xpButton38_Click);
			// 
			// def_points
			// 
			this.def_points.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.def_points.CheckBoxes = true;
			this.def_points.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnHeader391,
																						  this.columnHeader395,
																						  this.columnHeader396,
																						  this.columnHeader397,
																						  this.columnHeader398,
																						  this.columnHeader399,
																						  this.columnHeader400,
																						  this.columnHeader401,
																						  this.columnHeader412});
			this.def_points.Dock = System.Windows.Forms.DockStyle.Right;
			this.def_points.FullRowSelect = true;
			this.def_points.GridLines = true;
			this.def_points.Location = new System.Drawing.Point(88, 16);
			this.def_points.MultiSelect = false;
			this.def_points.Name = "def_points";
			this.def_points.Size = new System.Drawing.Size(490, 269);
			this.def_points.TabIndex = 2;
			this.def_points.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader391
			// 
			this.columnHeader391.Text = "Name";
			// 
			// columnHeader395
			// 
			this.columnHeader395.Text = "Map";
			// 
			// columnHeader396
			// 
			this.columnHeader396.Text = "Address";
			this.columnHeader396.Width = 150;
			// 
			// columnHeader397
			// 
			this.columnHeader397.Text = "X";
			this.columnHeader397.Width = 0;
			// 
			// columnHeader398
			// 
			this.columnHeader398.Text = "Y";
			this.columnHeader398.Width = 0;
			// 
			// columnHeader399
			// 
			this.columnHeader399.Text = "d";
			this.columnHeader399.Width = 0;
			// 
			// columnHeader400
			// 
			this.columnHeader400.Text = "t";
			this.columnHeader400.Width = 0;
			// 
			// columnHeader401
			// 
			this.columnHeader401.Text = "Details";
			// 
			// columnHeader412
			// 
			this.columnHeader412.Text = "Type";
			// 
			// xpButton39
			// 
			this.xpButton39.Location = new System.Drawing.Point(4, 82);
			this.xpButton39.Name = "xpButton39";
			this.xpButton39.Size = new System.Drawing.Size(80, 24);
			this.xpButton39.TabIndex = 3;
			this.xpButton39.Text = "Add template";
			this.xpButton39.Click += new System.EventHandler(this.xpButton39_Click);
			// 
			// xpButton40
			// 
			this.xpButton40.Location = new System.Drawing.Point(4, 258);
			this.xpButton40.Name = "xpButton40";
			this.xpButton40.Size = new System.Drawing.Size(80, 24);
			this.xpButton40.TabIndex = 3;
			this.xpButton40.Text = "Delete";
			this.xpButton40.Click += new System.EventHandler(this.xpButton40_Click);
			// 
			// xpButton41
			// 
			this.xpButton41.Location = new System.Drawing.Point(4, 234);
			this.xpButton41.Name = "xpButton41";
			this.xpButton41.Size = new System.Drawing.Size(80, 24);
			this.xpButton41.TabIndex = 3;
			this.xpButton41.Text = "Save";
			this.xpButton41.Click += new System.EventHandler(this.xpButton41_Click);
			// 
			// xpButton42
			// 
			this.xpButton42.Location = new System.Drawing.Point(4, 58);
			this.xpButton42.Name = "xpButton42";
			this.xpButton42.Size = new System.Drawing.Size(80, 24);
			this.xpButton42.TabIndex = 3;
			this.xpButton42.Text = "Delete points";
			this.xpButton42.Click += new System.EventHandler(this.xpButton42_Click);
			// 
			// xpButton43
			// 
			this.xpButton43.Location = new System.Drawing.Point(4, 192);
			this.xpButton43.Name = "xpButton43";
			this.xpButton43.Size = new System.Drawing.Size(80, 24);
			this.xpButton43.TabIndex = 3;
			this.xpButton43.Text = "Select";
			this.xpButton43.Click += new System.EventHandler(this.xpButton43_Click);
			// 
			// helpmic
			// 
			this.helpmic.BackColor = System.Drawing.Color.Wheat;
			this.helpmic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.helpmic.Location = new System.Drawing.Point(-2, 170);
			this.helpmic.Name = "helpmic";
			this.helpmic.Size = new System.Drawing.Size(100, 70);
			this.helpmic.TabIndex = 6;
			this.helpmic.Visible = false;
			// 
			// point_groups_centrale
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(984, 613);
			this.Controls.Add(this.panel74);
			this.Controls.Add(this.splitter26);
			this.Controls.Add(this.groupBox25);
			this.Name = "point_groups_centrale";
			this.Text = "point_groups_centrale";
			this.groupBox25.ResumeLayout(false);
			this.panel74.ResumeLayout(false);
			this.groupBox27.ResumeLayout(false);
			this.groupBox26.ResumeLayout(false);
			this.ResumeLayout(false);

		}
//=================================================================
}
}
