namespace SELNODEX
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    public partial class alte_rapoarte : Form
    {
        private void grup_sonda_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.grup_sonda.Text.Length > 0)
            {
                if (this.grup_sonda.Text == "Toate")
                {
                    this.subgrup_sonda.Items.Clear();
                    this.subgrup_sonda.Items.Add("Toate");
                    this.subgrup_sonda.Text = "Toate";
                }
                else
                {
                    this.subgrup_sonda.Items.Clear();
                    for (int i = 0; i < this.grupuri_subgrupuri.Items.Count; i++)
                    {
                        if (this.grupuri_subgrupuri.Items[i].SubItems[0].Text == this.ggdd[this.grup_sonda.SelectedIndex].Split(new char[] { ';' })[0])
                        {
                            for (int j = 0; j < this.lst_subgrupuri.Items.Count; j++)
                            {
                                if (this.grupuri_subgrupuri.Items[i].SubItems[1].Text == this.lst_subgrupuri.Items[j].SubItems[0].Text)
                                {
                                    this.subgrup_sonda.Items.Add(this.lst_subgrupuri.Items[j].SubItems[1].Text);
                                }
                            }
                        }
                    }
                    this.subgrup_sonda.Items.Add("Toate");
                    this.subgrup_sonda.Text = "Toate";
                }
            }
        }

        public void myMethodSonda()
        {
            string tab = "-";
            string tab2 = "-";
            string[] array = new string[3];
            DateTime time = DateTime.Parse(DateTime.Today.Year.ToString() + "-" + DateTime.Today.Month.ToString() + "-" + DateTime.Today.Day.ToString() + " 00:00:00");
            if (this.pozsondato.Value >= time)
            {
                MessageBox.Show("Data finala poate fi cel mai tarziu ziua de ieri");
            }
            else
            {
                this.Invoke((MethodInvoker)delegate { this.inter_sonda.Value = DateTime.Parse(this.pozsondafrom.Value.Year.ToString() + "-" + this.pozsondafrom.Value.Month.ToString() + "-" + this.pozsondafrom.Value.Day.ToString() + " 00:00:00"); });
                while (DateTime.Parse(this.parinte.DateToStringMySQL(this.inter_sonda.Value) + " 00:00:00") <= DateTime.Parse(this.pozsondato.Value.Year.ToString() + "-" + this.pozsondato.Value.Month.ToString() + "-" + this.pozsondato.Value.Day.ToString() + " 00:00:00"))
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                    if (this.sonda_cars.Items.Count < this.carlist_sonda.Items.Count)
                    {
                        this.sonda_cars.Items.Clear();
                        for (int k = 0; k < this.carlist_sonda.Items.Count; k++)
                        {
                            this.sonda_cars.Items.Add(new ListViewItem(new string[] { this.carlist_sonda.Items[k].SubItems[0].Text, "" }));
                        }
                    }
                    });
                    if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + this.inter_sonda.Value.Year.ToString() + Path.DirectorySeparatorChar + this.inter_sonda.Value.Month.ToString() + Path.DirectorySeparatorChar + this.inter_sonda.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_sonda.txt"))
                    {
                        if (!File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + this.inter_sonda.Value.Year.ToString() + Path.DirectorySeparatorChar + this.inter_sonda.Value.Month.ToString() + Path.DirectorySeparatorChar + this.inter_sonda.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_sonda.txt"))
                        {
                            MessageBox.Show("Nu aveti backup-ul facut pentru:" + this.parinte.DateToStringMySQL(this.inter_sonda.Value));
                            return;
                        }
                        StreamWriter writer = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + this.inter_sonda.Value.Year.ToString() + Path.DirectorySeparatorChar + this.inter_sonda.Value.Month.ToString() + Path.DirectorySeparatorChar + this.inter_sonda.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_sonda.txt");
                        try
                        {
                            string str2 = "";
                            int num2 = 0;
                            StreamReader reader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + this.inter_sonda.Value.Year.ToString() + Path.DirectorySeparatorChar + this.inter_sonda.Value.Month.ToString() + Path.DirectorySeparatorChar + this.inter_sonda.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_sonda.txt");
                            string str3 = null;
                            while ((str3 = reader.ReadLine()) != null)
                            {
                                string[] strArray2 = str3.Split(new char[] { '\t' });
                                if (strArray2.Length == 9)
                                {
                                    this.controlInvoker.Invoke(new MethodCallInvoker(this.UpdateUI), new object[] { "18", strArray2[1] + "=0" });
                                    if (strArray2[1] != str2)
                                    {
                                        if (str2.Length > 0)
                                        {
                                            for (int j = 0; j < this.sonda_cars.Items.Count; j++)
                                            {
                                                if (str2 == this.sonda_cars.Items[j].SubItems[0].Text.Replace("-", "").ToLower())
                                                {
                                                    this.controlInvoker.Invoke(new MethodCallInvoker(this.UpdateUI), new object[] { "43", j.ToString() + "\t" + num2.ToString() });
                                                    break;
                                                }
                                            }
                                        }
                                        num2 = 0;
                                        str2 = strArray2[1];
                                    }
                                    else
                                    {
                                        num2++;
                                        this.controlInvoker.Invoke(new MethodCallInvoker(this.UpdateUI), new object[] { "18", strArray2[1] + "=" + num2.ToString() });
                                    }
                                    if ((tab != strArray2[6]) || (tab2 != strArray2[7]))
                                    {
                                        string[] strArray = this.parinte.getadresa(this.parinte.gmstoseconds(strArray2[6]), "N", this.parinte.gmstoseconds(strArray2[7]), "E");
                                        writer.WriteLine(str3 + "\t" + strArray[0] + "\t" + strArray[1] + "\t" + strArray[2]);
                                        tab = strArray2[6];
                                        tab2 = strArray2[7];
                                        array[0] = strArray[0];
                                        array[1] = strArray[1];
                                        array[2] = strArray[2];
                                    }
                                    else
                                    {
                                        writer.WriteLine(str3 + "\t" + array[0] + "\t" + array[1] + "\t" + array[2]);
                                    }
                                    writer.Flush();
                                }
                            }
                            reader.Close();
                            for (int i = 0; i < this.sonda_cars.Items.Count; i++)
                            {
                                if (str2 == this.sonda_cars.Items[i].SubItems[0].Text.Replace("-", "").ToLower())
                                {
                                    this.controlInvoker.Invoke(new MethodCallInvoker(this.UpdateUI), new object[] { "43", i.ToString() + "\t" + num2.ToString() });
                                    break;
                                }
                            }
                            writer.Close();
                        }
                        catch
                        {
                            writer.Close();
                            File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + this.inter_sonda.Value.Year.ToString() + Path.DirectorySeparatorChar + this.inter_sonda.Value.Month.ToString() + Path.DirectorySeparatorChar + this.inter_sonda.Value.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_sonda.txt");
                            throw;
                        }
                        finally
                        {
                            if (writer != null)
                            {
                                writer.Dispose();
                            }
                        }
                    }
                    this.controlInvoker.Invoke(new MethodCallInvoker(this.UpdateUI), new object[] { "17", "" });
                }
                MessageBox.Show("Adresele sondei au fost gasite");
            }
        }

        private void subgrup_sonda_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.subgrup_sonda.Text.Length > 0)
            {
                int index;
                string text1 = this.subgrup_sonda.Text;
                char[] sepArator = new char[] { ';' };
                if (text1 != "Toate")
                {
                    this.carlist_sonda.Items.Clear();
                    for (index = 0; index < this.grupuri_subgrupuri.Items.Count; index++)
                    {
                        if (this.grupuri_subgrupuri.Items[index].SubItems[0].Text == this.ggdd[this.grup_sonda.SelectedIndex].Split(new char[] { ';' })[0])
                        {
                            for (int j = 0; j < this.lst_subgrupuri.Items.Count; j++)
                            {
                                if ((this.lst_subgrupuri.Items[j].SubItems[1].Text == this.subgrup_sonda.Text) && (this.grupuri_subgrupuri.Items[index].SubItems[1].Text == this.lst_subgrupuri.Items[j].SubItems[0].Text))
                                {
                                    for (int k = 0; k < this.subgrupuri_masini.Items.Count; k++)
                                    {
                                        if (this.lst_subgrupuri.Items[j].SubItems[0].Text == this.subgrupuri_masini.Items[k].SubItems[0].Text)
                                        {
                                            this.carlist_sonda.Items.Add(new ListViewItem(new string[] { this.subgrupuri_masini.Items[k].SubItems[1].Text, this.subgrupuri_masini.Items[k].SubItems[1].Text.Replace("-", "").ToLower() }));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (this.grup_sonda.Text == "Toate")
                {
                    this.carlist_sonda.Items.Clear();
                    index = 0;
                    while (index < this.lst_masini.Items.Count)
                    {
                        this.carlist_sonda.Items.Add(new ListViewItem(new string[] { this.lst_masini.Items[index].SubItems[0].Text, this.lst_masini.Items[index].SubItems[0].Text.Replace("-", "").ToLower() }));
                        index++;
                    }
                }
                else
                {
                    string str = "";
                    this.carlist_sonda.Items.Clear();
                    for (index = 0; index < this.grupuri_subgrupuri.Items.Count; index++)
                    {
                        if (this.grupuri_subgrupuri.Items[index].SubItems[0].Text == this.ggdd[this.grup_sonda.SelectedIndex].Split(new char[] { ';' })[0])
                        {
                            for (int j = 0; j < this.subgrupuri_masini.Items.Count; j++)
                            {
                                if (this.subgrupuri_masini.Items[j].SubItems[0].Text == this.grupuri_subgrupuri.Items[index].SubItems[1].Text)
                                {
                                    if (str.Replace(this.subgrupuri_masini.Items[j].SubItems[1].Text, "").Length != str.Length)
                                    {
                                        continue;
                                    }
                                    str = (str + ((str.Length > 0) ? "\t" : "")) + this.subgrupuri_masini.Items[j].SubItems[1].Text;
                                }
                            }
                        }
                    }
                    sepArator = new char[] { '\t' };
                    string[] textArray1 = str.Split(sepArator);
                    for (int j = 0; j < textArray1.Length; j++)
                    {
                        this.carlist_sonda.Items.Add(new ListViewItem(new string[] { textArray1[j], textArray1[j].Replace("-", "").ToLower() }));
                    }
                }
            }
        }

        private void xpButton46_Click(object sender, EventArgs e)
        {
            if (this.myThreadSonda != null && this.myThreadSonda.IsAlive)
                return;
            this.myThreadSonda = new Thread(new ThreadStart(this.myMethodSonda));
            this.myThreadSonda.Start();
        }

        private void xpButton47_Click(object sender, EventArgs e)
        {
            if (this.carlist_sonda.CheckedItems.Count != 1)
            {
                MessageBox.Show("Alegeti o masina si numai una din lista de masini!");
            }
            else if (this.dela_sonda.Value > this.panala_sonda.Value)
            {
                MessageBox.Show("\"From\" must be before \"To\"!");
            }
            else
            {
                this.listev_sonda.Items.Clear();
                this.rap_sortMgr6 = new ListViewSortManager(this.listev_sonda, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDoubleSort), typeof(ListViewDoubleSort), typeof(ListViewTextSort), typeof(ListViewDoubleSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);
                DateTime time = new DateTime();
                time = this.dela_sonda.Value;
                string text = "\n";
                string text2 = "";
                int num = 0;
                StreamReader reader = null;
                while (DateTime.Parse(this.parinte.DateToStringMySQL(time) + " 00:00:00") <= this.panala_sonda.Value)
                {
                    num = 0;
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + time.Year.ToString() + Path.DirectorySeparatorChar + time.Month.ToString() + Path.DirectorySeparatorChar + time.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_sonda.txt"))
                    {
                        reader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + time.Year.ToString() + Path.DirectorySeparatorChar + time.Month.ToString() + Path.DirectorySeparatorChar + time.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_sonda.txt");
                        num = 1;
                    }
                    else if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + time.Year.ToString() + Path.DirectorySeparatorChar + time.Month.ToString() + Path.DirectorySeparatorChar + time.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_sonda.txt"))
                    {
                        reader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + time.Year.ToString() + Path.DirectorySeparatorChar + time.Month.ToString() + Path.DirectorySeparatorChar + time.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_sonda.txt");
                        num = 2;
                    }
                    else
                    {
                        text = text + this.parinte.DateToStringMySQL(time) + "\n";
                    }
                    if (num > 0)
                    {
                        string str4 = null;
                        while ((str4 = reader.ReadLine()) != null)
                        {
                            string[] strArray = str4.Split(new char[] { '\t' });
                            if (strArray.Length < ((num == 1) ? 12 : 9))
                            {
                                continue;
                            }
                            if ((this.parinte.StringMySQLToDateTime(strArray[0] + " " + strArray[2]) >= this.dela_sonda.Value) && (this.parinte.StringMySQLToDateTime(strArray[0] + " " + strArray[2]) <= this.panala_sonda.Value))
                            {
                                text2 = "";
                                for (int j = 0; j < this.carlist_sonda.CheckedItems.Count; j++)
                                {
                                    if (this.carlist_sonda.CheckedItems[j].SubItems[0].Text.Replace("-", "").ToLower() == strArray[1].Replace("-", "").ToLower())
                                    {
                                        text2 = this.carlist_sonda.CheckedItems[j].SubItems[0].Text;
                                        break;
                                    }
                                }
                                if (text2.Length > 0)
                                {
                                    ListViewItem item1 = new ListViewItem(new string[] { text2, strArray[0] + " " + strArray[2], strArray[4], strArray[5], (num == 1) ? ((((strArray[9].Length > 0) ? ("Zona: " + strArray[9]) : "") + "\n" + ((strArray[10].Length > 0) ? ("PDI: " + strArray[10]) : "")) + "\n" + ((strArray[11].Length > 0) ? ("Strada: " + strArray[11]) : "")).Trim(new char[] { '\n' }) : "-", strArray[8], strArray[6], strArray[7] });
                                    this.listev_sonda.Items.Add(item1);
                                }
                            }
                        }
                        reader.Close();
                    }
                    time = time.AddDays(1.0);
                }
                this.rap_sortMgr6 = new ListViewSortManager(this.listev_sonda, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDoubleSort), typeof(ListViewDoubleSort), typeof(ListViewTextSort), typeof(ListViewDoubleSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 1, SortOrder.Ascending);
                this.rap_sortMgr6 = new ListViewSortManager(this.listev_sonda, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDoubleSort), typeof(ListViewDoubleSort), typeof(ListViewTextSort), typeof(ListViewDoubleSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.Ascending);
                if (this.listev_sonda.Items.Count > 0)
                {
                    string str5 = "";
                    string form = "";
                    using (StreamWriter writer = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "rapsonda.html"))
                    {
                        writer.Write(string.Concat(new object[] { "<html><body><center>", this.setpagelang("Raport sonda", this.index_limbaj), "</center><br><center>", this.parinte.DateTimeToStringMySQL(this.dela_sonda.Value), "<-->", this.parinte.DateTimeToStringMySQL(this.panala_sonda.Value), "</center><br><br>" }));
                        writer.Flush();
                        for (int i = 0; i < this.listev_sonda.Items.Count; i++)
                        {
                            if (str5 != this.listev_sonda.Items[i].SubItems[0].Text)
                            {
                                if (str5 != "")
                                {
                                    writer.Write("</table>");
                                    writer.Flush();
                                }
                                writer.Write(string.Concat(new object[] { "<B>", this.listev_sonda.Items[i].SubItems[0].Text, "</B><br><table border='1'><tr><th>", this.setpagelang("Moment", this.index_limbaj), "</th><th>", this.setpagelang("Temperatura", this.index_limbaj), "</th><th>", this.setpagelang("Volum", this.index_limbaj), "</th><th>", this.setpagelang("Locatie", this.index_limbaj), "</th><th>", this.setpagelang("Viteza", this.index_limbaj), "(Km/h)</th><tr>" }));
                                writer.Flush();
                                str5 = this.listev_sonda.Items[i].SubItems[0].Text;
                                form = this.get_form_rezervor(str5);
                            }
                            writer.Write(string.Concat(new object[] { "<tr><td>", this.listev_sonda.Items[i].SubItems[1].Text, "</td><td>", this.listev_sonda.Items[i].SubItems[2].Text, "</td><td>", Math.Round(this.volum(form, double.Parse(this.listev_sonda.Items[i].SubItems[3].Text)), 2), "</td><td>", this.listev_sonda.Items[i].SubItems[4].Text.Replace("\n", "<br>"), "&nbsp;</td><td>", this.listev_sonda.Items[i].SubItems[5].Text, "</td><tr>" }));
                            writer.Flush();
                        }
                        writer.Write("</table>");
                        writer.Flush();
                        writer.Write("</body></html>");
                        writer.Flush();
                        writer.Close();
                    }
                    Form_ie ie = new Form_ie(this.parinte, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "rapsonda.html");
                    ie.button1.Visible = false;
                    ie.xpButton1.Visible = false;
                    ie.inputTextBox1.Visible = false;
                    ie.inputTextBox2.Visible = false;
                    ie.nms.Visible = false;
                    ie.ShowDialog();
                }
            }
        }

        private void carsondaceck_CheckedChanged(object sender, EventArgs e)
        {
            int index;
            if (this.carsondaceck.Checked)
            {
                for (index = 0; index < this.carlist_sonda.Items.Count; index++)
                {
                    this.carlist_sonda.Items[index].Checked = true;
                }
            }
            else
            {
                for (index = 0; index < this.carlist_sonda.Items.Count; index++)
                {
                    this.carlist_sonda.Items[index].Checked = false;
                }
            }
        }
    }
}
