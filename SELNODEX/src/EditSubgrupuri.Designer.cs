namespace SELNODEX
{
    using System;
    using System.IO;
    using System.Net;
    using System.Windows.Forms;
    using Joaqs.UI;

    public class EditSubgrupuri : Form
    {
        private XpButton xpButton2;
        private Label label1;
        private XpButton SaveButton;
        private EditGroup parinte;
        internal XpTextBox SubgrupText;
        internal XpTextBox Descriere;
        private Label label2;
        internal string limbaj = "romana";
        internal int index_limbaj = 0;
        private System.ComponentModel.Container components = null;

        public EditSubgrupuri(EditGroup parinte)
        {
            this.parinte = parinte;
            this.InitializeComponent();
            this.setlanguage(0, "", "");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SaveButton = new XpButton();
            this.xpButton2 = new XpButton();
            this.SubgrupText = new XpTextBox();
            this.label1 = new Label();
            this.Descriere = new XpTextBox();
            this.label2 = new Label();
            this.SuspendLayout();
            this.SaveButton.BackColor = System.Drawing.Color.White;
            this.SaveButton.ForeColor = System.Drawing.Color.Black;
            this.SaveButton.Location = new System.Drawing.Point(73, 86);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(97, 23);
            this.SaveButton.TabIndex = 0;
            this.SaveButton.Text = "Save";
            this.SaveButton.UseVisualStyleBackColor = false;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            this.xpButton2.ForeColor = System.Drawing.Color.Black;
            this.xpButton2.Location = new System.Drawing.Point(183, 86);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(97, 23);
            this.xpButton2.TabIndex = 0;
            this.xpButton2.Text = "Exit";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            this.SubgrupText.BackColor = System.Drawing.Color.PapayaWhip;
            this.SubgrupText.ForeColor = System.Drawing.Color.Black;
            this.SubgrupText.Location = new System.Drawing.Point(121, 12);
            this.SubgrupText.Name = "SubgrupText";
            this.SubgrupText.Size = new System.Drawing.Size(230, 20);
            this.SubgrupText.TabIndex = 4;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(4, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 14);
            this.label1.TabIndex = 2;
            this.label1.Text = "Subgroup";
            this.Descriere.BackColor = System.Drawing.Color.PapayaWhip;
            this.Descriere.ForeColor = System.Drawing.Color.Black;
            this.Descriere.Location = new System.Drawing.Point(121, 44);
            this.Descriere.Name = "Descriere";
            this.Descriere.Size = new System.Drawing.Size(230, 20);
            this.Descriere.TabIndex = 5;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(4, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(111, 14);
            this.label2.TabIndex = 6;
            this.label2.Text = "Details";
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(353, 115);
            this.Controls.Add(this.Descriere);
            this.Controls.Add(this.SubgrupText);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.xpButton2);
            this.Name = "EditSubgrupuri";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Edit Subgroups";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public void ProcessControls(System.Windows.Forms.Control ctrl, string oldt, string newt)
        {
            if (ctrl.Text == oldt)
            {
                ctrl.Text = newt;
            }
            foreach (System.Windows.Forms.Control control in ctrl.Controls)
            {
                if (control.Text == oldt)
                {
                    control.Text = newt;
                }
                if (control.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                {
                    SetToolStripItems(((MenuStrip)control).Items, oldt, newt);
                }
                if (control.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    foreach (ColumnHeader header in ((ListView)control).Columns)
                    {
                        if (header.Text == oldt)
                        {
                            header.Text = newt;
                        }
                    }
                }
                this.ProcessControls(control, oldt, newt);
            }
        }

        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            try
            {
                foreach (object obj2 in dropDownItems)
                {
                    ToolStripMenuItem item = obj2 as ToolStripMenuItem;
                    if (item != null)
                    {
                        if (item.Text == oldt)
                        {
                            item.Text = newt;
                        }
                        if (item.HasDropDownItems)
                        {
                            this.SetToolStripItems(item.DropDownItems, oldt, newt);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        internal void setlanguage(int tip, string oldL, string newL)
        {
            if (tip == 0)
            {
                object[] args1 = new object[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar, "config", Path.DirectorySeparatorChar, "setari_curente.txt" };
                if (File.Exists(string.Concat(args1)))
                {
                    object[] of10 = new object[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar, "config", Path.DirectorySeparatorChar, "setari_curente.txt" };
                    StreamReader reader = File.OpenText(string.Concat(of10));
                    string str = null;
                    while ((str = reader.ReadLine()) != null)
                    {
                        if ((str.IndexOf("Limbaj:") == 0) && (str.Length > 8))
                        {
                            this.limbaj = str.Substring(7).Trim().Trim(new char[] { '\t' });
                            if (this.limbaj != "romana")
                            {
                                object[] of11 = new object[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar, "config", Path.DirectorySeparatorChar, "limbaje.txt" };
                                if (File.Exists(string.Concat(of11)))
                                {
                                    object[] of12 = new object[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar, "config", Path.DirectorySeparatorChar, "limbaje.txt" };
                                    StreamReader reader2 = File.OpenText(string.Concat(of12));
                                    string str2 = null;
                                    string[] strArray = null;
                                    while ((str2 = reader2.ReadLine()) != null)
                                    {
                                        strArray = str2.Split(new char[] { '\t' });
                                        if ((strArray.Length > 1) && (strArray[1] == this.limbaj))
                                        {
                                            this.index_limbaj = int.Parse(strArray[0]);
                                            break;
                                        }
                                    }
                                    reader2.Close();
                                }
                                if ((this.index_limbaj > 0) && File.Exists(string.Concat(new object[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar, "config", Path.DirectorySeparatorChar, "meniu.txt" })))
                                {
                                    object[] of13 = new object[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar, "config", Path.DirectorySeparatorChar, "meniu.txt" };
                                    StreamReader reader3 = File.OpenText(string.Concat(of13));
                                    string str3 = null;
                                    string[] strArray2 = null;
                                    while ((str3 = reader3.ReadLine()) != null)
                                    {
                                        strArray2 = str3.Split(new char[] { '\t' });
                                        if (strArray2.Length > this.index_limbaj + 3)
                                        {
                                            this.ProcessControls(this, strArray2[3], strArray2[this.index_limbaj + 3]);
                                        }
                                    }
                                    reader3.Close();
                                }
                            }
                        }
                    }
                    reader.Close();
                }
            }
            else
            {
                if (oldL != newL)
                {
                    object[] of14 = new object[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar, "config", Path.DirectorySeparatorChar, "limbaje.txt" };
                    if (File.Exists(string.Concat(of14)))
                    {
                        object[] of15 = new object[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar, "config", Path.DirectorySeparatorChar, "limbaje.txt" };
                        StreamReader reader4 = File.OpenText(string.Concat(of15));
                        string str4 = null;
                        string[] strArray3 = null;
                        int num = -1;
                        int index = -1;
                        while ((str4 = reader4.ReadLine()) != null)
                        {
                            strArray3 = str4.Split(new char[] { '\t' });
                            if ((strArray3.Length > 1) && (strArray3[1] == oldL))
                            {
                                num = int.Parse(strArray3[0]);
                            }
                            else if ((strArray3.Length > 1) && (strArray3[1] == newL))
                            {
                                index = int.Parse(strArray3[0]);
                            }
                        }
                        reader4.Close();
                        if ((((num >= 0) && (index >= 0)) && File.Exists(string.Concat(new object[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar, "config", Path.DirectorySeparatorChar, "meniu.txt" }))) && File.Exists(string.Concat(new object[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar, "config", Path.DirectorySeparatorChar, "meniu.txt" })))
                        {
                            object[] of16 = new object[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar, "config", Path.DirectorySeparatorChar, "meniu.txt" };
                            StreamReader reader5 = File.OpenText(string.Concat(of16));
                            string str5 = null;
                            string[] strArray4 = null;
                            while ((str5 = reader5.ReadLine()) != null)
                            {
                                strArray4 = str5.Split(new char[] { '\t' });
                                if (strArray4.Length > Math.Max(num, index) + 3)
                                {
                                    this.ProcessControls(this, strArray4[num + 3], strArray4[index + 3]);
                                }
                            }
                            reader5.Close();
                        }
                    }
                }
            }
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            if (parinte.VerificareCaractere(SubgrupText.Text, 1))
            {
                if (!parinte.VerificareCaractere(Descriere.Text, 1))
                {
                    return;
                }
                if (parinte.lst_subgrupuri.SelectedItems.Count > 0)
                {
                    string str1 = ((((("http://" + parinte.servere.Split(new char[] { '\t' })[parinte.server.SelectedIndex] + "/gps/update_g_sg.php?usss=" + Uri.EscapeDataString(parinte.user.Text)) + "&tip=upsg&id_subgrup=" + Uri.EscapeDataString(parinte.lst_subgrupuri.SelectedItems[0].SubItems[0].Text)) + "&subgrup=") + Uri.EscapeDataString(SubgrupText.Text)) + "&descriere=") + Uri.EscapeDataString(Descriere.Text);
                    try
                    {
                        using (WebClient client = new WebClient())
                        {
                            client.DownloadFile(str1, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "updates.txt");
                        }
                    }
                    catch (WebException exception)
                    {
                        MessageBox.Show(exception.Message);
                        return;
                    }
                    this.parinte.container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "updates.txt", RichTextBoxStreamType.PlainText);
                    string str2 = parinte.container.Text;
                    if (parinte.container.Text != "<html><body>OK</body></html>")
                    {
                        MessageBox.Show(str2.Replace("<html><body>", "").Replace("</body></html>", ""));
                    }
                    else
                    {
                        this.parinte.lst_subgrupuri.SelectedItems[0].SubItems[1].Text = SubgrupText.Text;
                    }
                    return;
                }
                MessageBox.Show("You have no selected subgroup!!!");
            }
        }

        private void xpButton2_Click(object sender, EventArgs e)
        {
            base.Close();
        }
    }
}
