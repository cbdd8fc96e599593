/*
 * Prints the rows of a ListView as a table, after the user picks a font for each part of the page
 * and the page orientation, either through a preview or straight to the printer. The five labels
 * also store the fonts: clicking one changes its Font, and printDocument_PrintPage reads each font
 * from them when drawing. BeginPrint resets the row cursor and the page count, and PrintPage then
 * moves rand across pages and asks for more pages until every item is drawn. The caller must set
 * ListaInregistrari, lungimi, alinieri and titlu before printing.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using Joaqs.UI;

namespace SELNODEX
{
	/// <summary>
	/// Print data of a report list: the fonts of each part of the page, then the print preview
	/// (FrmVizualizareTiparire, shown with this form as Owner) or the print itself. lungimi holds
	/// "column,width" pairs (widths relative to each other) and alinieri "column,L|R" pairs.
	/// </summary>
	public class FrmDateTiparire : System.Windows.Forms.Form
	{
        /// <summary>
        /// Stays null until the caller sets it; PrintPage reads its columns and items on every
        /// page.
        /// </summary>
        internal System.Windows.Forms.ListView ListaInregistrari = null;
        /// <summary>
        /// The order of the pairs is the printed column order, and each pair's first number is the
        /// ListView column index, so columns can be left out or reordered.
        /// </summary>
        internal string lungimi = "";
        internal string alinieri = "";
        internal string titlu = "";
        internal System.Drawing.Printing.PrintDocument printDocument;
        internal System.Windows.Forms.Label lblFontAntet;
        internal System.Windows.Forms.Label lblFontTitlu;
        internal System.Windows.Forms.Label lblFontCapTabel;
        internal System.Windows.Forms.Label lblFontCelule;
        internal System.Windows.Forms.Label lblFontSubsol;
        private System.Windows.Forms.CheckBox orizontal;
        private Joaqs.UI.XpButton xpButton1;
        private Joaqs.UI.XpButton xpButton2;
        private Joaqs.UI.XpButton xpButton3;
        /// <summary>
        /// rand is the index of the next item to print and keeps its value between PrintPage calls;
        /// pagina counts the pages drawn in the current run.
        /// </summary>
        private int rand = 0;
        private int pagina = 0;
        private System.ComponentModel.Container components = null;

		public FrmDateTiparire()
		{
			InitializeComponent();
		}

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
		private void InitializeComponent()
		{
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.lblFontAntet = new System.Windows.Forms.Label();
            this.lblFontTitlu = new System.Windows.Forms.Label();
            this.lblFontCapTabel = new System.Windows.Forms.Label();
            this.lblFontCelule = new System.Windows.Forms.Label();
            this.lblFontSubsol = new System.Windows.Forms.Label();
            this.orizontal = new System.Windows.Forms.CheckBox();
            this.xpButton1 = new Joaqs.UI.XpButton();
            this.xpButton2 = new Joaqs.UI.XpButton();
            this.xpButton3 = new Joaqs.UI.XpButton();
            this.SuspendLayout();
            // 
            // printDocument
            // 
            this.printDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument_BeginPrint);
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
            // 
            // lblFontAntet
            // 
            this.lblFontAntet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblFontAntet.Location = new System.Drawing.Point(4, 4);
            this.lblFontAntet.Name = "lblFontAntet";
            this.lblFontAntet.Size = new System.Drawing.Size(240, 22);
            this.lblFontAntet.Text = "Antet";
            this.lblFontAntet.Click += new System.EventHandler(this.lblFont_Click);
            // 
            // lblFontTitlu
            // 
            this.lblFontTitlu.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblFontTitlu.Location = new System.Drawing.Point(4, 28);
            this.lblFontTitlu.Name = "lblFontTitlu";
            this.lblFontTitlu.Size = new System.Drawing.Size(240, 22);
            this.lblFontTitlu.Text = "Titlu";
            this.lblFontTitlu.Click += new System.EventHandler(this.lblFont_Click);
            // 
            // lblFontCapTabel
            // 
            this.lblFontCapTabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.lblFontCapTabel.Location = new System.Drawing.Point(4, 52);
            this.lblFontCapTabel.Name = "lblFontCapTabel";
            this.lblFontCapTabel.Size = new System.Drawing.Size(240, 22);
            this.lblFontCapTabel.Text = "Cap tabel";
            this.lblFontCapTabel.Click += new System.EventHandler(this.lblFont_Click);
            // 
            // lblFontCelule
            // 
            this.lblFontCelule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblFontCelule.Location = new System.Drawing.Point(4, 76);
            this.lblFontCelule.Name = "lblFontCelule";
            this.lblFontCelule.Size = new System.Drawing.Size(240, 22);
            this.lblFontCelule.Text = "Celule";
            this.lblFontCelule.Click += new System.EventHandler(this.lblFont_Click);
            // 
            // lblFontSubsol
            // 
            this.lblFontSubsol.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblFontSubsol.Location = new System.Drawing.Point(4, 100);
            this.lblFontSubsol.Name = "lblFontSubsol";
            this.lblFontSubsol.Size = new System.Drawing.Size(240, 22);
            this.lblFontSubsol.Text = "Subsol";
            this.lblFontSubsol.Click += new System.EventHandler(this.lblFont_Click);
            // 
            // orizontal
            // 
            this.orizontal.Location = new System.Drawing.Point(4, 126);
            this.orizontal.Name = "orizontal";
            this.orizontal.Size = new System.Drawing.Size(240, 20);
            this.orizontal.Text = "Landscape";
            this.orizontal.CheckedChanged += new System.EventHandler(this.orizontal_CheckedChanged);
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(4, 152);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(80, 22);
            this.xpButton1.Text = "Preview";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(84, 152);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(80, 22);
            this.xpButton2.Text = "Print";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // xpButton3
            // 
            this.xpButton3.Location = new System.Drawing.Point(164, 152);
            this.xpButton3.Name = "xpButton3";
            this.xpButton3.Size = new System.Drawing.Size(80, 22);
            this.xpButton3.Text = "Exit";
            this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
            // 
            // FrmDateTiparire
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(248, 178);
            this.Controls.Add(this.lblFontAntet);
            this.Controls.Add(this.lblFontTitlu);
            this.Controls.Add(this.lblFontCapTabel);
            this.Controls.Add(this.lblFontCelule);
            this.Controls.Add(this.lblFontSubsol);
            this.Controls.Add(this.orizontal);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.xpButton2);
            this.Controls.Add(this.xpButton3);
            this.Name = "FrmDateTiparire";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print";
            this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// A click on a label picks the font of that part of the page.
        /// </summary>
        private void lblFont_Click(object sender, System.EventArgs e)
        {
            // The dialog opens on the label's current font, and Cancel leaves that font as it was.
            FontDialog fd = new FontDialog();
            fd.Font = ((Label)sender).Font;
            if (fd.ShowDialog(this) == DialogResult.OK) ((Label)sender).Font = fd.Font;
        }

        private void orizontal_CheckedChanged(object sender, System.EventArgs e)
        {
            // Changes the default page settings, so both the preview and a later Print use the new
            // orientation.
            printDocument.DefaultPageSettings.Landscape = orizontal.Checked;
        }

        private void xpButton1_Click(object sender, System.EventArgs e)
        {
            FrmVizualizareTiparire f = new FrmVizualizareTiparire();
            f.printPreviewControl.Document = printDocument;
            // the preview leaves its own controller on the document: the print goes back to the printer's
            PrintController pc = printDocument.PrintController;
            f.ShowDialog(this);
            printDocument.PrintController = pc;
        }

        private void xpButton2_Click(object sender, System.EventArgs e)
        {
            printDocument.Print();
        }

        private void xpButton3_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void printDocument_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Every preview or print run starts here; without this reset a second run would begin
            // past the last row and print a page with no table.
            rand = 0;
            pagina = 0;
        }

        /// <summary>
        /// One page: header (print date), title, column heads, as many rows as fit (the count
        /// FrmVizualizareTiparire uses for its page menu) and the page number at the bottom.
        /// </summary>
        private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Rectangle m = e.MarginBounds;
            // Rows that fit below the fixed parts, by integer division; for example, a margin
            // height of 900, header 13, title 19, head 13 and footer 13 with cells of 13 gives
            // (900-58-30)/13 = 62.
            int pePagina = (m.Height - lblFontAntet.Font.Height - lblFontTitlu.Font.Height - lblFontCapTabel.Font.Height - lblFontSubsol.Font.Height - 30) / lblFontCelule.Font.Height;
            string[] lung = lungimi.Split(';');
            string[] alin = alinieri.Split(';');
            int[] col = new int[lung.Length];
            float[] lat = new float[lung.Length];
            StringAlignment[] al = new StringAlignment[lung.Length];
            float total = 0;
            // int.Parse throws on a malformed pair, including an empty lungimi. Columns missing
            // from alinieri keep Near, the enum's default, and a later pair for the same column
            // overrides an earlier one.
            for (int i = 0; i < lung.Length; i++)
            {
                col[i] = int.Parse(lung[i].Split(',')[0]);
                lat[i] = float.Parse(lung[i].Split(',')[1]);
                total += lat[i];
                for (int j = 0; j < alin.Length; j++)
                    if (alin[j].Split(',')[0] == col[i].ToString())
                        al[i] = alin[j].Split(',')[1] == "R" ? StringAlignment.Far : StringAlignment.Near;
            }
            pagina++;
            float y = m.Top;
            e.Graphics.DrawString(DateTime.Now.ToString(), lblFontAntet.Font, Brushes.Black, m.Left, y);
            y += lblFontAntet.Font.Height;
            e.Graphics.DrawString(titlu, lblFontTitlu.Font, Brushes.Black, m.Left, y);
            // Measuring within the margin width gives the height of the wrapped title, so a long
            // title pushes the table down by all of its lines.
            y += e.Graphics.MeasureString(titlu, lblFontTitlu.Font, m.Width).Height;
            // k == 0 is the column head, drawn again on every page, and k from 1 to pePagina are
            // data rows, so a page holds at most pePagina items; with no items left the loop does
            // not run and even the head is skipped.
            for (int k = 0; k <= pePagina && rand < ListaInregistrari.Items.Count; k++)
            {
                Font font = k == 0 ? lblFontCapTabel.Font : lblFontCelule.Font;
                float x = m.Left;
                for (int i = 0; i < col.Length; i++)
                {
                    // For example, with lungimi "0,2;3,1" and a margin width of 600, total is 3,
                    // so column 0 gets 400 and column 3 gets 200.
                    float w = m.Width * lat[i] / total;
                    // one line trimmed to the column; NoClip, since Mono's print output drops clipped text
                    StringFormat sf = new StringFormat(StringFormatFlags.LineLimit | StringFormatFlags.NoClip);
                    sf.Alignment = al[i];
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    // A column index beyond the headers or beyond the item's subitems prints an
                    // empty cell instead of throwing.
                    string text = k == 0 ? (col[i] < ListaInregistrari.Columns.Count ? ListaInregistrari.Columns[col[i]].Text : "") : (col[i] < ListaInregistrari.Items[rand].SubItems.Count ? ListaInregistrari.Items[rand].SubItems[col[i]].Text : "");
                    e.Graphics.DrawString(text, font, Brushes.Black, new RectangleF(x, y, w, font.Height), sf);
                    x += w;
                }
                y += font.Height;
                // Only data rows advance rand; the head row only draws the rule beneath itself.
                if (k == 0) e.Graphics.DrawLine(Pens.Black, m.Left, y, m.Right, y);
                else rand++;
            }
            e.Graphics.DrawString("Pagina " + pagina.ToString(), lblFontSubsol.Font, Brushes.Black, m.Left, m.Bottom - lblFontSubsol.Font.Height);
            // While items remain, the framework calls PrintPage again with rand and pagina kept.
            e.HasMorePages = rand < ListaInregistrari.Items.Count;
        }
	}
}
