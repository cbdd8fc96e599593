/*
 * A Windows Forms dialog that searches the tab-separated records in clienti_centrali.txt and lists
 * those that pass up to three optional filters: point type, map, and a geofence zone. Only lines
 * with more than 20 fields are considered, and each checked filter can reject a line. The zone
 * filter asks p_ingeof, which turns the point's lat/lon into map coordinates through the parent's
 * parent and samples a black-and-white geofence bitmap. The ADD button then copies result rows
 * into the parent form's def_points list, skipping any name/map pair already there. On
 * construction the form builds its controls, translates their captions with setlanguage, and only
 * then stores the parent reference that both p_ingeof and ADD rely on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELNODEX
{
public class advanced_pointsgroup_centrale : System.Windows.Forms.Form
{
    /// <summary>
    /// Language name read from config; the default "romana" is the base language, for which no
    /// caption translation is done.
    /// </summary>
    internal System.String limbaj = "romana";
    /// <summary>
    /// Column index of the current language taken from limbaje.txt; it stays 0 unless a matching
    /// line is found, and 0 skips translation.
    /// </summary>
    internal System.Int32 index_limbaj = 0;
    /// <summary>
    /// Owning form; p_ingeof reaches xy_from_latlon through parinte.parinte and the ADD handler
    /// writes into parinte.def_points, so both need this set.
    /// </summary>
    internal point_groups_centrale parinte = null;

    public advanced_pointsgroup_centrale(point_groups_centrale parinte)
    {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
        // Mode 0 reads the saved language from config; it must follow InitializeComponent because
        // it rewrites the texts of controls that already exist.
        setlanguage(0, "", "");
        this.parinte = parinte;
    }

    private void xpButton3_Click(object sender, System.EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Shows the icon of the chosen point type; if the definitions file is missing the picture box
    /// keeps its previous image.
    /// </summary>
    private void types_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        if (types.Text.Length > 0)
        {
            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite_centrale.txt"))
            {
                System.IO.StreamReader f = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite_centrale.txt");
                System.String line = null;
                System.String[] lines_split = null;
                while ((line = f.ReadLine()) != null)
                {
                    // Each definitions line is the type name, a tab, then the icon's base file
                    // name; the first matching line wins because of the break.
                    lines_split = line.Split('\t');
                    if (lines_split[0] == types.Text)
                    {
                        // For a line "A\tb" and type "A", this loads image/GIF/b.gif from the
                        // current directory.
                        photo.Image = System.Drawing.Image.FromFile(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "GIF" + System.IO.Path.DirectorySeparatorChar + lines_split[1] + ".gif");
                        photo.Size = new Size(40, 40);
                        photo.SizeMode = PictureBoxSizeMode.StretchImage;
                        break;
                    }
                }
                f.Close();
            }
        }
    }

    /// <summary>
    /// Returns true only when the point lies inside the bounding square of the geofence and its
    /// pixel in the .tif mask is pure black; false otherwise.
    /// </summary>
    internal System.Boolean p_ingeof(
        System.Double lati,
        System.Double longi,
        System.String harta,
        System.String numegeof
    )
    {
        System.Boolean p = false;
        System.Drawing.Bitmap bmp = null;
        // Only the first line of the geofence text file is read; after its last ';' it holds
        // centre x, centre y and a scale value, comma-separated.
        System.IO.StreamReader f = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + harta + System.IO.Path.DirectorySeparatorChar + numegeof + ".txt");
        System.String line = f.ReadLine();
        f.Close();
        System.String[] val = line.Substring(line.LastIndexOf(";") + 1).Split(',');
        // The box spans the centre ±300 multiplied by 256 / 2^((scale-100)/2); e.g. scale 102
        // gives factor 128, so centre x 1000 yields x1 = 700*128 = 89600 and x2 = 1300*128 =
        // 166400.
        System.Double x1 = (System.Double.Parse(val[0]) - 300) * (256 / System.Math.Pow(2, System.Decimal.ToDouble(System.Decimal.Parse(val[2]) - 100) / 2));
        System.Double x2 = (System.Double.Parse(val[0]) + 300) * (256 / System.Math.Pow(2, System.Decimal.ToDouble(System.Decimal.Parse(val[2]) - 100) / 2));
        System.Double y1 = (System.Double.Parse(val[1]) - 300) * (256 / System.Math.Pow(2, System.Decimal.ToDouble(System.Decimal.Parse(val[2]) - 100) / 2));
        System.Double y2 = (System.Double.Parse(val[1]) + 300) * (256 / System.Math.Pow(2, System.Decimal.ToDouble(System.Decimal.Parse(val[2]) - 100) / 2));
        // Converts the record's lat/lon to x (index 0) and y (index 1) on map harta so they share
        // units with the box bounds.
        System.Double[] wwww = parinte.parinte.xy_from_latlon(harta, lati, longi);
        // Half-open bounds; a point outside the box returns false without opening the bitmap.
        if (wwww[0] >= x1 && wwww[0] < x2 && wwww[1] >= y1 && wwww[1] < y2)
        {
            bmp = new Bitmap(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + harta + System.IO.Path.DirectorySeparatorChar + numegeof + ".tif");
            // The box offset is scaled onto a 1200x1200 pixel grid, so a point halfway across the
            // box samples column 600; R, G and B must all be 0.
            if (bmp.GetPixel((System.Int32)System.Math.Floor((wwww[0] - x1) * 1200 / (x2 - x1)), (System.Int32)System.Math.Floor((wwww[1] - y1) * 1200 / (y2 - y1))).R == 0
                &&
                bmp.GetPixel((System.Int32)System.Math.Floor((wwww[0] - x1) * 1200 / (x2 - x1)), (System.Int32)System.Math.Floor((wwww[1] - y1) * 1200 / (y2 - y1))).G == 0
                &&
                bmp.GetPixel((System.Int32)System.Math.Floor((wwww[0] - x1) * 1200 / (x2 - x1)), (System.Int32)System.Math.Floor((wwww[1] - y1) * 1200 / (y2 - y1))).B == 0)
            {
                p = true;
            }
            // Disposing releases the .tif file handle held by the Bitmap.
            bmp.Dispose();
            bmp = null;
        }
        return p;
    }

    /// <summary>
    /// Found button: validates the checked filters, then rebuilds the result list from
    /// clienti_centrali.txt.
    /// </summary>
    private void xpButton1_Click(object sender, System.EventArgs e)
    {
        // The old results are cleared first, so a failed validation leaves the list empty.
        listView1.Items.Clear();
        if (zona.Checked && this.geof.SelectedItems.Count == 0)
        {
            System.Windows.Forms.MessageBox.Show("Ati ales filtru dupa zona dar nu ati selectat nicio zona!");
            return;
        }
        else if (zona.Checked && this.geof.SelectedItems.Count == 0)
        {
            System.Windows.Forms.MessageBox.Show("Ati ales filtru dupa zona dar nu ati selectat zona!");
            return;
        }
        else if (tippunct.Checked && types.SelectedIndex < 0)
        {
            System.Windows.Forms.MessageBox.Show("Ati ales filtru dupa tip punct dar nu ati selectat tipul!");
            return;
        }
        else if (harta.Checked && maps.SelectedIndex < 0)
        {
            System.Windows.Forms.MessageBox.Show("Ati ales filtru dupa harta dar nu ati selectat harta!");
            return;
        }
        // Without the records file the dialog shows a message and closes itself.
        if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "clienti_centrali.txt"))
        {
            System.IO.StreamReader f = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "clienti_centrali.txt");
            System.String line = null;
            System.String[] lines_split = null;
            System.Int32 p = 0;
            while ((line = f.ReadLine()) != null)
            {
                lines_split = line.Split('\t');
                // Lines with 20 or fewer fields are skipped, since fields 0 to 20 are all copied
                // below.
                if (lines_split.Length > 20)
                {
                    // p starts at 1 and each checked filter may drop it to 0; the p == 1 guards
                    // stop later checks, so the geofence files are only read for rows that already
                    // passed type and map.
                    p = 1;
                    if (p == 1 && tippunct.Checked && types.Text != lines_split[8])
                        p = 0;
                    if (p == 1 && harta.Checked && maps.Text != lines_split[1])
                        p = 0;
                    // Fields 9 and 10 are lat and lon; the selected geofence row gives the map
                    // (column 0) and the geofence name (column 1), which pick the folder and file.
                    if (p == 1 && zona.Checked && !p_ingeof(System.Double.Parse(lines_split[9]), System.Double.Parse(lines_split[10]), this.geof.SelectedItems[0].SubItems[0].Text, this.geof.SelectedItems[0].SubItems[1].Text))
                        p = 0;
                    // The 21 fields fill the 21 columns of listView1 in order.
                    if (p == 1)
                        listView1.Items.Add(new ListViewItem(new System.String[] { lines_split[0], lines_split[1], lines_split[2], lines_split[3], lines_split[4], lines_split[5], lines_split[6], lines_split[7], lines_split[8], lines_split[9], lines_split[10], lines_split[11], lines_split[12], lines_split[13], lines_split[14], lines_split[15], lines_split[16], lines_split[17], lines_split[18], lines_split[19], lines_split[20], }));
                }
            }
            f.Close();
        }
        else
        {
            System.Windows.Forms.MessageBox.Show("The clienti_centrali.txt file was moved, removed or renamed unauthorised!");
            Close();
        }
    }

    /// <summary>
    /// ADD button: copies result rows into the parent's def_points when no row there has the same
    /// name (column 0) and map (column 1).
    /// </summary>
    private void xpButton2_Click(object sender, System.EventArgs e)
    {
        for (System.Int32 i = 0; i < listView1.Items.Count; i++)
        {
            // Here true means "not yet present"; a matching row sets it false.
            System.Boolean found = true;
            for (System.Int32 j = 0; j < parinte.def_points.Items.Count; j++)
            {
                if (listView1.Items[i].SubItems[0].Text == parinte.def_points.Items[j].SubItems[0].Text && listView1.Items[i].SubItems[1].Text == parinte.def_points.Items[j].SubItems[1].Text)
                {
                    found = false;
                    break;
                }
            }
            // Only the first nine columns, name through type, are copied. Rows added here are
            // compared on later passes, so a duplicate inside listView1 is added just once.
            if (found)
                parinte.def_points.Items.Add(new ListViewItem(new System.String[] { listView1.Items[i].SubItems[0].Text, listView1.Items[i].SubItems[1].Text, listView1.Items[i].SubItems[2].Text, listView1.Items[i].SubItems[3].Text, listView1.Items[i].SubItems[4].Text, listView1.Items[i].SubItems[5].Text, listView1.Items[i].SubItems[6].Text, listView1.Items[i].SubItems[7].Text, listView1.Items[i].SubItems[8].Text, })
                );
        }
    }

    /// <summary>
    /// Builds the controls: Found, ADD and Close buttons wired to their handlers, the types combo
    /// wired to the icon preview, and listView1 whose lat, lon and P1 to P10 columns have zero
    /// width, keeping their data hidden.
    /// </summary>
    private void InitializeComponent()
    {
            this.zona = new System.Windows.Forms.CheckBox();
            this.tippunct = new System.Windows.Forms.CheckBox();
            this.types = new System.Windows.Forms.ComboBox();
            this.harta = new System.Windows.Forms.CheckBox();
            this.maps = new System.Windows.Forms.ComboBox();
            this.xpButton1 = new Joaqs.UI.XpButton();
            this.xpButton2 = new Joaqs.UI.XpButton();
            this.xpButton3 = new Joaqs.UI.XpButton();
            this.geof = new System.Windows.Forms.ListView();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
            this.photo = new System.Windows.Forms.PictureBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.tip = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.P1 = new System.Windows.Forms.ColumnHeader();
            this.P2 = new System.Windows.Forms.ColumnHeader();
            this.P3 = new System.Windows.Forms.ColumnHeader();
            this.P4 = new System.Windows.Forms.ColumnHeader();
            this.P5 = new System.Windows.Forms.ColumnHeader();
            this.P6 = new System.Windows.Forms.ColumnHeader();
            this.P7 = new System.Windows.Forms.ColumnHeader();
            this.P8 = new System.Windows.Forms.ColumnHeader();
            this.P9 = new System.Windows.Forms.ColumnHeader();
            this.P10 = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.photo)).BeginInit();
            this.SuspendLayout();
            // 
            // zona
            // 
            this.zona.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.zona.Location = new System.Drawing.Point(2, 2);
            this.zona.Name = "zona";
            this.zona.Size = new System.Drawing.Size(98, 24);
            this.zona.TabIndex = 43;
            this.zona.Text = "Zona";
            // 
            // tippunct
            // 
            this.tippunct.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tippunct.Location = new System.Drawing.Point(412, 2);
            this.tippunct.Name = "tippunct";
            this.tippunct.Size = new System.Drawing.Size(98, 24);
            this.tippunct.TabIndex = 44;
            this.tippunct.Text = "Tip";
            // 
            // types
            // 
            this.types.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
            this.types.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.types.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.types.ForeColor = System.Drawing.Color.Black;
            this.types.Location = new System.Drawing.Point(516, 2);
            this.types.Name = "types";
            this.types.Size = new System.Drawing.Size(148, 21);
            this.types.TabIndex = 2;
            this.types.SelectedIndexChanged += new System.EventHandler(this.types_SelectedIndexChanged);
            // 
            // harta
            // 
            this.harta.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.harta.Location = new System.Drawing.Point(414, 64);
            this.harta.Name = "harta";
            this.harta.Size = new System.Drawing.Size(100, 24);
            this.harta.TabIndex = 45;
            this.harta.Text = "Harta";
            // 
            // maps
            // 
            this.maps.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
            this.maps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.maps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.maps.ForeColor = System.Drawing.Color.Black;
            this.maps.Location = new System.Drawing.Point(516, 66);
            this.maps.Name = "maps";
            this.maps.Size = new System.Drawing.Size(148, 21);
            this.maps.TabIndex = 2;
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(561, 88);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(102, 23);
            this.xpButton1.TabIndex = 4;
            this.xpButton1.Text = "Found";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(313, 510);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(102, 23);
            this.xpButton2.TabIndex = 4;
            this.xpButton2.Text = "ADD";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // xpButton3
            // 
            this.xpButton3.Location = new System.Drawing.Point(561, 510);
            this.xpButton3.Name = "xpButton3";
            this.xpButton3.Size = new System.Drawing.Size(102, 23);
            this.xpButton3.TabIndex = 4;
            this.xpButton3.Text = "Close";
            this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
            // 
            // geof
            // 
            this.geof.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
            this.geof.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader13,
            this.columnHeader23});
            this.geof.ForeColor = System.Drawing.Color.Black;
            this.geof.FullRowSelect = true;
            this.geof.GridLines = true;
            this.geof.HideSelection = false;
            this.geof.Location = new System.Drawing.Point(106, 2);
            this.geof.MultiSelect = false;
            this.geof.Name = "geof";
            this.geof.Size = new System.Drawing.Size(304, 106);
            this.geof.TabIndex = 41;
            this.geof.UseCompatibleStateImageBehavior = false;
            this.geof.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Map";
            this.columnHeader9.Width = 80;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Name";
            this.columnHeader10.Width = 100;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Type";
            // 
            // columnHeader23
            // 
            this.columnHeader23.Text = "";
            // 
            // photo
            // 
            this.photo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.photo.Location = new System.Drawing.Point(574, 24);
            this.photo.Name = "photo";
            this.photo.Size = new System.Drawing.Size(40, 40);
            this.photo.TabIndex = 42;
            this.photo.TabStop = false;
            // 
            // listView1
            // 
            this.listView1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader8,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.tip,
            this.columnHeader11,
            this.columnHeader12,
            this.P1,
            this.P2,
            this.P3,
            this.P4,
            this.P5,
            this.P6,
            this.P7,
            this.P8,
            this.P9,
            this.P10});
            this.listView1.ForeColor = System.Drawing.Color.Black;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(0, 112);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(663, 396);
            this.listView1.TabIndex = 46;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Map";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Address";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "X";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Y";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Distance";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader5.Width = 58;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Time";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Details";
            // 
            // tip
            // 
            this.tip.Text = "type";
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "lat";
            this.columnHeader11.Width = 0;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "lon";
            this.columnHeader12.Width = 0;
            // 
            // P1
            // 
            this.P1.Text = "P1";
            this.P1.Width = 0;
            // 
            // P2
            // 
            this.P2.Text = "P2";
            this.P2.Width = 0;
            // 
            // P3
            // 
            this.P3.Text = "P3";
            this.P3.Width = 0;
            // 
            // P4
            // 
            this.P4.Text = "P4";
            this.P4.Width = 0;
            // 
            // P5
            // 
            this.P5.Text = "P5";
            this.P5.Width = 0;
            // 
            // P6
            // 
            this.P6.Text = "P6";
            this.P6.Width = 0;
            // 
            // P7
            // 
            this.P7.Text = "P7";
            this.P7.Width = 0;
            // 
            // P8
            // 
            this.P8.Text = "P8";
            this.P8.Width = 0;
            // 
            // P9
            // 
            this.P9.Text = "P9";
            this.P9.Width = 0;
            // 
            // P10
            // 
            this.P10.Text = "P10";
            this.P10.Width = 0;
            // 
            // advanced_pointsgroup_centrale
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(664, 533);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.photo);
            this.Controls.Add(this.geof);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.zona);
            this.Controls.Add(this.tippunct);
            this.Controls.Add(this.types);
            this.Controls.Add(this.harta);
            this.Controls.Add(this.maps);
            this.Controls.Add(this.xpButton2);
            this.Controls.Add(this.xpButton3);
            this.Name = "advanced_pointsgroup_centrale";
            this.Text = "advanced_pointsgroup";
            ((System.ComponentModel.ISupportInitialize)(this.photo)).EndInit();
            this.ResumeLayout(false);

    }

    #region Cod generat de Windows Form Designer

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // components is never assigned in this class, so in practice only base.Dispose does work.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Replaces every caption that exactly equals oldt with newt across ctrl and its whole control
    /// tree, including menu strip items and list view column headers.
    /// </summary>
    public void ProcessControls(Control ctrl, string oldt, string newt)
    {
        if (ctrl.Text == oldt) ctrl.Text = newt;
        foreach (Control control in ctrl.Controls)
        {
            if (control.Text == oldt)
                control.Text = newt;

            // The type is matched by name containing "menustrip" before the cast to MenuStrip,
            // whose items are handled by SetToolStripItems.
            if (control.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                SetToolStripItems(((MenuStrip)control).Items, oldt, newt);

            if (control.GetType().ToString().ToLower().IndexOf("listview") >= 0)
            {
                foreach (ColumnHeader ch in ((ListView)control).Columns)
                {
                    if (ch.Text == oldt)
                        ch.Text = newt;
                }

            }
            // The recursion reaches nested containers at any depth.
            ProcessControls(control, oldt, newt);
        }

    }

    /// <summary>
    /// Recursively renames menu items and their drop-down items; entries that are not
    /// ToolStripMenuItem, such as separators, are skipped.
    /// </summary>
    private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
    {
        try
        {
            foreach (Object a in dropDownItems)
            {
                ToolStripMenuItem item = a as ToolStripMenuItem;
                if (item != null)
                {
                    if (item.Text == oldt) item.Text = newt;
                    if (item.HasDropDownItems)
                    {
                        SetToolStripItems(item.DropDownItems, oldt, newt);
                    }
                }
            }
        }
        catch (Exception r)
        {
            // An error is shown in a message box instead of propagating, so translation goes on
            // for the other controls.
            MessageBox.Show(r.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Mode 0 applies the saved language at startup; any other mode switches captions from language
    /// oldL to newL.
    /// </summary>
    internal void setlanguage(System.Int32 tip, System.String oldL, System.String newL)
    {
        System.IO.StreamReader oSR;
        System.String Line = null;
        System.IO.StreamReader oSRok;
        System.String Lineok = null;
        System.String[] Linesokx = null;

        if (tip == 0)
        {
            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt"))
            {
                oSR = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt");
                while ((Line = oSR.ReadLine()) != null)
                {
                    // Requires text after "Limbaj:"; Substring(7) drops that seven-character
                    // prefix before trimming spaces and tabs.
                    if (Line.IndexOf("Limbaj:") == 0 && Line.Length > 8)
                    {
                        limbaj = Line.Substring(7).Trim().Trim('\t');
                        if (limbaj != "romana")
                        {
                            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                            {
                                oSRok = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                                while ((Lineok = oSRok.ReadLine()) != null)
                                {
                                    Linesokx = Lineok.Split('\t');
                                    // limbaje.txt lines are the numeric index, a tab, then the
                                    // language name.
                                    if (Linesokx.Length > 1 && Linesokx[1] == limbaj)
                                    {
                                        index_limbaj = System.Int32.Parse(Linesokx[0]);
                                        break;
                                    }
                                }
                                oSRok.Close();
                            }
                            if (index_limbaj > 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                            {
                                oSRok = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                                while ((Lineok = oSRok.ReadLine()) != null)
                                {
                                    Linesokx = Lineok.Split('\t');
                                    // In meniu.txt column 3 holds the base-language caption and
                                    // column index+3 holds its translation, e.g. index 2 reads
                                    // column 5; shorter lines are skipped.
                                    if (Linesokx.Length>index_limbaj+3)
                                        ProcessControls(this, Linesokx[3], Linesokx[index_limbaj + 3]);
                                }
                                oSRok.Close();
                            }
                        }
                    }
                }
                oSR.Close();
            }
        }
        else
        {
            // Same old and new language means nothing to change.
            if (oldL != newL)
            {
                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                {
                    oSRok = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                    Lineok = null;
                    Linesokx = null;
                    System.Int32 oldind = -1;
                    System.Int32 newind = -1;
                    while ((Lineok = oSRok.ReadLine()) != null)
                    {
                        Linesokx = Lineok.Split('\t');
                        // Because of the else-if, one line sets at most one of the two indexes.
                        if (Linesokx.Length > 1 && Linesokx[1] == oldL)
                        {
                            oldind = System.Int32.Parse(Linesokx[0]);
                        }
                        else if (Linesokx.Length > 1 && Linesokx[1] == newL)
                        {
                            newind = System.Int32.Parse(Linesokx[0]);
                        }
                    }
                    oSRok.Close();
                    // Both indexes must be found; 0 is valid here and points at the base column 3.
                    if (oldind >= 0 && newind >= 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                    {
                        oSRok = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                        Lineok = null;
                        Linesokx = null;
                        while ((Lineok = oSRok.ReadLine()) != null)
                        {
                            Linesokx = Lineok.Split('\t');
                            // E.g. oldind 1 and newind 2 replace captions in column 4 with those
                            // in column 5.
                            if (Linesokx.Length>Math.Max(oldind,newind)+3)
                                ProcessControls(this, Linesokx[oldind + 3], Linesokx[newind + 3]);
                        }
                        oSRok.Close();
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Checking these boxes turns on the zone, type and map filters that the Found button applies.
    /// </summary>
    private System.Windows.Forms.CheckBox zona;
    private System.Windows.Forms.CheckBox tippunct;
    private System.Windows.Forms.CheckBox harta;
    private Joaqs.UI.XpButton xpButton1;
    private Joaqs.UI.XpButton xpButton2;
    private Joaqs.UI.XpButton xpButton3;
    /// <summary>
    /// Internal so code outside the class can fill them; nothing in this class adds items to types,
    /// maps or geof.
    /// </summary>
    internal System.Windows.Forms.ComboBox types;
    internal System.Windows.Forms.ComboBox maps;
    internal System.Windows.Forms.ListView geof;
    private System.Windows.Forms.ColumnHeader columnHeader9;
    private System.Windows.Forms.ColumnHeader columnHeader10;
    private System.Windows.Forms.ColumnHeader columnHeader13;
    private System.Windows.Forms.ColumnHeader columnHeader23;
    private System.Windows.Forms.PictureBox photo;
    /// <summary>
    /// Holds search results, one column per record field 0 to 20; ADD reads columns 0 to 8.
    /// </summary>
    internal System.Windows.Forms.ListView listView1;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader8;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    private System.Windows.Forms.ColumnHeader columnHeader3;
    private System.Windows.Forms.ColumnHeader columnHeader4;
    private System.Windows.Forms.ColumnHeader columnHeader5;
    private System.Windows.Forms.ColumnHeader columnHeader6;
    private System.Windows.Forms.ColumnHeader columnHeader7;
    private System.Windows.Forms.ColumnHeader tip;
    private System.Windows.Forms.ColumnHeader columnHeader11;
    private System.Windows.Forms.ColumnHeader columnHeader12;
    /// <summary>
    /// Zero-width columns that carry record fields 11 to 20 for each result row.
    /// </summary>
    internal System.Windows.Forms.ColumnHeader P1;
    internal System.Windows.Forms.ColumnHeader P2;
    internal System.Windows.Forms.ColumnHeader P3;
    internal System.Windows.Forms.ColumnHeader P4;
    internal System.Windows.Forms.ColumnHeader P5;
    internal System.Windows.Forms.ColumnHeader P6;
    internal System.Windows.Forms.ColumnHeader P7;
    internal System.Windows.Forms.ColumnHeader P8;
    internal System.Windows.Forms.ColumnHeader P9;
    internal System.Windows.Forms.ColumnHeader P10;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
}
}
