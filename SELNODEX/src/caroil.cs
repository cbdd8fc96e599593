/*
 * Only builds a car combo box and a two-column list, and neither loads nor saves anything itself,
 * so all contents come from the caller. The Bonuri passed to the constructor is not stored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELNODEX
{
    /// <summary>
    /// Shows the fuel card to car map that Bonuri reads from get_oil.php: the caller fills
    /// masina with the cars and listView1 with one "car, card" row per card.
    /// </summary>
    public class caroil : Form
    {
        internal Joaqs.UI.XpComboBox masina;
        internal System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.ComponentModel.IContainer components = null;

        public caroil(Bonuri parinte)
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.masina = new Joaqs.UI.XpComboBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // masina
            // 
            this.masina.Location = new System.Drawing.Point(6, 6);
            this.masina.Name = "masina";
            this.masina.Size = new System.Drawing.Size(177, 21);
            this.masina.TabIndex = 0;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.Location = new System.Drawing.Point(6, 33);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(260, 220);
            this.listView1.TabIndex = 1;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.columnHeader1.Text = "Masina";
            this.columnHeader1.Width = 110;
            this.columnHeader2.Text = "Card";
            this.columnHeader2.Width = 130;
            // 
            // caroil
            // 
            this.ClientSize = new System.Drawing.Size(272, 259);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.masina);
            this.Name = "caroil";
            this.Text = "Carduri combustibil";
            this.ResumeLayout(false);
        }
    }
}
