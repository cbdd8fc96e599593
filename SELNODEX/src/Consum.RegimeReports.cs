/*
 * Builds several reports for the vehicles on the consumption form and one coefficient estimate.
 * The report handlers read the checked cars in carlist and the dela/panala date range, get figures
 * from helper methods on this form and on parinte, and write HTML files into the temp folder under
 * the current directory. Each report file is closed before a help2 window opens it, and labels are
 * translated through setpagelang with index_limbaj. The estimation handler fits five consumption
 * coefficients with parinte.revisedSimplex from the estimcons rows and writes them back into the
 * form's text boxes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SELNODEX
{
    /// <summary>
    /// Summary description for Consum.
    /// </summary>
    public partial class Consum : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shows the speed report from raport_viteza(1) only when its text is longer than 20
        /// characters, so a short or empty result opens no window.
        /// </summary>
        private void xpButton14_Click(object sender, System.EventArgs e)
        {
			string r = raport_viteza(1);
			if (r.Length > 20)
			{
				// The file is overwritten on each click, and File.CreateText does not create
				// folders, so the temp directory must already exist.
				using(StreamWriter sw = System.IO.File.CreateText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "vitt.html"))
				{
					sw.Write(r);
					sw.Flush();
					sw.Close();
				}
				// The writer is disposed before the viewer opens, so the whole report is on disk
				// when help2 loads it.
				help2 h2 = new help2(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "vitt.html");
				h2.Show();
			}
        }
        /// <summary>
        /// Writes one acceleration-regime section per checked car into regaccel.html, showing a
        /// modal chart for each car that has acceleration data, then opens the page.
        /// </summary>
        private void xpButton7_Click(object sender, System.EventArgs e)
        {
            // Both checks return before the report file is created, so an invalid request leaves
            // any earlier regaccel.html untouched.
            if (carlist.CheckedItems.Count < 1) { MessageBox.Show("There is no car checked!"); return; }
            if (dela.Value > panala.Value) { MessageBox.Show("\"From\" must be before \"To\""); return; }
            string []s1 = null;
            string []s2 = null;
            string []s3 = null;
            using(StreamWriter sw=File.CreateText(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"regaccel.html"))
            {
                // The heading shows dates only, while the per-car queries below use the full
                // date-time values.
                sw.Write("<html><head><title>Regim acceleratie</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>Regim acceleratie</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>"+parinte.DateToStringMySQL(dela.Value)+"<-->"+parinte.DateToStringMySQL(panala.Value)+"</font></center><br><br>");
                sw.Flush();
                for(int i=0;i<carlist.CheckedItems.Count;i++)
                {
                    // Cleared per car so each car starts with empty regac and regvit lists.
                    regac.Items.Clear();
                    regvit.Items.Clear();
                    // Entries of s1 used below: 0 acceleration/duration rows, 1–3 percentage
                    // tables, 4 the tab-separated summary, 5 the extra consumption in litres, and
                    // 6 the speed-interval rows.
                    s1=regim_acceleratie(carlist.CheckedItems[i].SubItems[0].Text,parinte.DateTimeToStringMySQL(dela.Value),parinte.DateTimeToStringMySQL(panala.Value));
                    // The summary fields are braking, constant-speed, acceleration and standstill
                    // seconds, in that order.
                    string []s=s1[4].Split('\t');
                    // Moving shares divide by s[0]+s[1]+s[2], and the speed-0 and speed-above-0
                    // shares also add s[3]. Example "30\t50\t20\t100": acceleration 20 s = 20%,
                    // braking 30%, constant 50%, speed 0 = 100*100/200 = 50%, speed above 0 = 100
                    // s = 50%.
                    sw.Write("<font size='3' face='trebuchet, arial, verdana' color='#ff0000'>"+carlist.CheckedItems[i].SubItems[0].Text+"</font></center><br>"+setpagelang("Sinteza",index_limbaj)+":<br><br>-"+setpagelang("accelerare",index_limbaj)+": "+s[2]+" "+setpagelang("secunde",index_limbaj)+" = "+Math.Round(double.Parse(s[2])*100/(double.Parse(s[0])+double.Parse(s[1])+double.Parse(s[2])),2).ToString()+"% "+setpagelang("din total deplasare",index_limbaj)+"<br>-"+setpagelang("franare",index_limbaj)+": "+s[0]+" "+setpagelang("secunde",index_limbaj)+" = "+Math.Round(double.Parse(s[0])*100/(double.Parse(s[0])+double.Parse(s[1])+double.Parse(s[2])),2).ToString()+"% "+setpagelang("din total deplasare",index_limbaj)+"<br>-"+setpagelang("deplasare v constant",index_limbaj)+": "+s[1]+" "+setpagelang("secunde",index_limbaj)+" = "+Math.Round(double.Parse(s[1])*100/(double.Parse(s[0])+double.Parse(s[1])+double.Parse(s[2])),2).ToString()+"% "+setpagelang("din total deplasare",index_limbaj)+"<br>-"+setpagelang("Viteza",index_limbaj)+" = 0: "+s[3]+" "+setpagelang("secunde",index_limbaj)+" = "+Math.Round(double.Parse(s[3])*100/(double.Parse(s[0])+double.Parse(s[1])+double.Parse(s[2])+double.Parse(s[3])),2).ToString()+"% "+setpagelang("din intervalul analizat",index_limbaj)+"<br>-"+setpagelang("Viteza",index_limbaj)+" > 0: "+(double.Parse(s[0])+double.Parse(s[1])+double.Parse(s[2])).ToString()+" "+setpagelang("secunde",index_limbaj)+" = "+Math.Round((double.Parse(s[0])+double.Parse(s[1])+double.Parse(s[2])) *100/(double.Parse(s[0])+double.Parse(s[1])+double.Parse(s[2])+double.Parse(s[3])),2).ToString()+"% "+setpagelang("din intervalul analizat",index_limbaj)+"<br><br>");
                    sw.Flush();
                    sw.Write(setpagelang("Valori absolute acceleratie in secunde pe perioada deplasarii",index_limbaj)+"<table border='1'><tr><th>A(m/s2)</th><th>t(s)</th></tr>");
                    sw.Flush();
                    // Turns tab/newline text into table cells: "0.5\t12\n1\t4" becomes
                    // "<tr><td>0.5</td><td>12</td></tr><tr><td>1</td><td>4". The </table> written
                    // next ends the last row.
                    if (s1.Length>0) sw.Write("<tr><td>"+s1[0].Replace("\t","</td><td>").Replace("\n","</td></tr><tr><td>"));
                    sw.Write("</table><br><br>");
                    sw.Flush();
                    // Trim('\n') makes a text of only newlines count as no data, so no chart opens
                    // for it.
                    if(s1[0].Trim('\n').Length>0)
                    {
                        s2=s1[0].Split('\n');
                        if (s2.Length>0)
                        {
                            desen d=new desen();
                            d.date_sursa=new ListView();
                            d.date_sursa.Columns.Add("Valoare");
                            d.date_sursa.Columns.Add("Durata");
                            // Row 0 holds the acceleration values and row 1 the durations, one
                            // column per line of s1[0]. date_sursa keeps the same pairs as text,
                            // with the duration formatted by s_to_t.
                            d.datedesen= new double[2,s2.Length];
                            for(int rn=0;rn<s2.Length;rn++)
                            {
                                s3=s2[rn].Split('\t');
                                d.datedesen[0,rn]=double.Parse(s3[0]);
                                d.datedesen[1,rn]=double.Parse(s3[1]);
                                d.date_sursa.Items.Add(new ListViewItem(new string[]{s3[0]+"m/s2",parinte.s_to_t(double.Parse(s3[1]))}));
                            }
                            d.minmax=new double[2,2]{{1000000,1000000},{-1000000,-1000000}};
                            d.sursa="normal";
                            GlacialComponents.Controls.GLItem gi1=new GlacialComponents.Controls.GLItem();
                            GlacialComponents.Controls.GLSubItem gsi1=new GlacialComponents.Controls.GLSubItem();
                            gi1.BackColor=Color.White;
                            gi1.ForeColor=Color.Green;
                            gi1.RowBorderColor=Color.Black;
                            gi1.RowBorderSize=0;
                            gsi1.BackColor=Color.Empty;
                            gsi1.Checked=false;
                            gsi1.ForceText=false;
                            gsi1.ForeColor=Color.Green;
                            gsi1.ImageAlignment=HorizontalAlignment.Left;
                            gsi1.ImageIndex=-1;
                            gsi1.Text="Durata acceleratie";
                            gsi1.Checked=true;
                            gi1.SubItems.AddRange(new GlacialComponents.Controls.GLSubItem[]{gsi1});
                            gi1.Text="Regim acceleratie";
                            d.legenda.Items.AddRange(new GlacialComponents.Controls.GLItem[]{gi1});
                            // ShowDialog is modal, so writing of this car's remaining tables waits
                            // until the chart is closed. With several cars, one chart follows
                            // another.
                            d.ShowDialog();
                        }
                    }
                    sw.Write(setpagelang("Intervale viteza in secunde pe perioada deplasarii",index_limbaj)+"<table border='1'><tr><th>"+setpagelang("Interval",index_limbaj)+"</th><th>t(s)</th></tr>");
                    sw.Flush();
                    if (s1.Length>0) sw.Write("<tr><td>"+s1[6].Replace("\t","</td><td>").Replace("\n","</td></tr><tr><td>"));
                    sw.Write("</table><br><br>");
                    sw.Flush();
                    // s1[5] is inserted as text with an "L" suffix.
                    sw.Write(setpagelang("Spor consum datorat accelerari/decelerari",index_limbaj)+": "+s1[5]+"L<br><br>");
                    sw.Flush();
                    sw.Write(setpagelang("Valori procentuale accelerari/decelerari din total deplasare cu viteza neconstanta",index_limbaj)+"<table border='1'><tr><th>A(m/s2)</th><th>t(%)</th></tr>");
                    sw.Flush();
                    if (s1.Length>0) sw.Write("<tr><td>"+s1[1].Replace("\t","</td><td>").Replace("\n","</td></tr><tr><td>"));
                    sw.Write("</table><br><br>");
                    sw.Flush();
                    sw.Write(setpagelang("Valori procentuale accelerari din total accelerare",index_limbaj)+"<table border='1'><tr><th>A(m/s2)</th><th>t(%)</th></tr>");
                    sw.Flush();
                    if (s1.Length>0) sw.Write("<tr><td>"+s1[2].Replace("\t","</td><td>").Replace("\n","</td></tr><tr><td>"));
                    sw.Write("</table><br><br>");
                    sw.Flush();
                    sw.Write(setpagelang("Valori procentuale franari din total franare",index_limbaj)+"<table border='1'><tr><th>A(m/s2)</th><th>t(%)</th></tr>");
                    sw.Flush();
                    if (s1.Length>0) sw.Write("<tr><td>"+s1[3].Replace("\t","</td><td>").Replace("\n","</td></tr><tr><td>"));
                    sw.Write("</table><br><br>");
                    sw.Flush();
                }
                // Closing tags are written once, after every car's section.
                sw.Write("</body></html>");
                sw.Flush();
                sw.Close();
            }
            help2 h2=new help2(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"regaccel.html");
            h2.Show();
        }
        /// <summary>
        /// Shows a matrix as text, with rows joined by newlines and columns by tabs. {{1,2},{3,4}}
        /// appears as "1\t2\n3\t4". A matrix with a zero dimension shows an empty box.
        /// </summary>
        internal void vizualizare_matrice(double [,] n)
        {
            string s="";
            if (n.GetLength(0)>0 && n.GetLength(1)>0)
            {
                for(int i=0;i<n.GetLength(0);i++)
                {
                    if (i>0) s+="\n";
                    for (int j=0;j<n.GetLength(1);j++)
                    {
                        if (j>0) s+="\t";
                        s+=n[i,j].ToString();
                    }
                }
            }
            MessageBox.Show(s);
        }
        /// <summary>
        /// Estimates five coefficients for the selected car from its estimcons rows and writes them
        /// into sporstart, ralant, cfroti, cfaer and randament.
        /// </summary>
        private void xpButton11_Click(object sender, System.EventArgs e)
        {
            if (masina_detalii.SelectedIndex<0) MessageBox.Show("Nu ati ales nici o masina!");
            else
            {
                int j=0;
                string ind="";
                // Counts rows whose first column equals the selected car and stores their indices
                // joined by ";". Rows 2, 5 and 7 give "2;5;7" with j=3.
                for (int i=0;i<estimcons.Items.Count;i++)
                    if (estimcons.Items[i].SubItems[0].Text==masina_detalii.Text) 
                    {
                        j++;
                        ind+=(ind.Length>0?";":"")+i.ToString();
                    }
                // At least five matching rows are needed. The message counts fills as j+1,
                // matching its request for six fills behind five rows.
                if (j<5) MessageBox.Show("Nu aveti destule date pentru a face estimarea. E nevoie de cel putin 6 alimentari tip `Plin` succesive, introduse la `Bonuri`, intre care nu lipsesc date de la GPS.\r\nIn acest moment aveti doar "+(j+1).ToString()+"!");
                else
                {
                    string []ss=ind.Split(';');
                    int []sn=new int[ss.Length];
                    for (int i=0;i<ss.Length;i++)
                    {
                        sn[i]=int.Parse(ss[i]);
                    }
                    // medie holds the mean of columns 1–5, built by adding each value divided by
                    // j. Values 10, 20 and 30 with j=3 give 20.
                    double []medie=new double[5]{0,0,0,0,0};
                    for(int i=0;i<sn.Length;i++)
                    {
                        medie[0]+=double.Parse(estimcons.Items[sn[i]].SubItems[1].Text)/j;
                        medie[1]+=double.Parse(estimcons.Items[sn[i]].SubItems[2].Text)/j;
                        medie[2]+=double.Parse(estimcons.Items[sn[i]].SubItems[3].Text)/j;
                        medie[3]+=double.Parse(estimcons.Items[sn[i]].SubItems[4].Text)/j;
                        medie[4]+=double.Parse(estimcons.Items[sn[i]].SubItems[5].Text)/j;
                    }

                    // Row 0 is zero in columns 0–5 and 1 in every column from 6 to 5+2j. Each data
                    // row gets its own -1 column and +1 column, so those extra columns are the
                    // only ones weighted in row 0. With j=5 there are 16 columns, and row 1 has -1
                    // at column 6 and +1 at column 11.
                    double [,]tabel=new double[j+1,6+2*j];
                    for(int i=0;i<j+1;i++)
                        for(int k=0;k<6+2*j;k++)
                            tabel[i,k]=0;
                    for (int k=6;k<6+2*j;k++)
                        tabel[0,k]=1;
                    for(int i=0;i<sn.Length;i++)
                    {
                        // Column 0 holds the measured consumption. Columns 1–5 hold the row's
                        // factors divided by their means, which scales them near 1; the results
                        // are divided by medie again when written out.
                        tabel[i+1,0]=double.Parse(estimcons.Items[sn[i]].SubItems[6].Text);//consumul real
                        for (int jj=0;jj<5;jj++)
                            tabel[i+1,jj+1]=double.Parse(estimcons.Items[sn[i]].SubItems[jj+1].Text)/medie[jj];

                        tabel[i+1,6+i]=-1;
                        tabel[i+1,6+j+i]=1;
                    }
                    // m counts the columns after column 0 and n counts the rows after row 0, which
                    // is always j here. kod is sized n+3 for the solver.
                    int m=5+2*j;
                    int n=sn.Length;
                    double eps=1.0E-12;
                    int []kod=new int[n+3];
                    double[,] iesire=parinte.revisedSimplex(false,m,n,tabel,eps,kod);
                    // Row n+1 and row n+2 of iesire flag in column 1 an infeasible and an
                    // unbounded problem. Otherwise rows 1..n hold a variable number in column 1
                    // and its value in column 0.
                    if (iesire[n+1,1]>0) MessageBox.Show("Sistemul nu are solutii admisibile.");//nu are solutii admisibile. 
                    else if (iesire[n+2,1]>0)MessageBox.Show("Sistemul are optim infinit.");// are optim infinit
                    else
                    {
                        MessageBox.Show("Sistemul are solutie optima finita");
                        //avem solutie
                        string coef_nuli="";
                        string coef_nuli_idx="";
                        string []variabila=new string[5]{"Spor start","Consum ralanti","Coeficient frecare roti","Coeficient frecare aer","Masa masina"};
                        // A coefficient whose variable number (1–5) appears in column 1 of none of
                        // the result rows is treated as zero. Its name goes into the message list
                        // and its number into a comma list.
                        for (int zc=0;zc<5;zc++)
                        {
                            bool ok=true;
                            for(int linie=1;linie<iesire.GetLength(0)-2;linie++)
                            {
                                if (iesire[linie,1]==zc+1) {ok=false;break;}
                            }
                            if (ok) 
                            {
                                coef_nuli+=(coef_nuli.Length>0?", ":"")+variabila[zc];
                                coef_nuli_idx+=(coef_nuli_idx.Length>0?",":"")+(zc+1).ToString();
                            }
                        }
                        if (coef_nuli.Length>0)
                            MessageBox.Show("Estimarea coeficientilor conform datelor existente duce la urmatori coeficienti nuli: "+coef_nuli+".");
                        for(int linie=1;linie<iesire.GetLength(0)-2;linie++)
                        {
                            // Values are divided by the matching mean to undo the scaling: 0.8
                            // with medie[1]=40 gives ralant 0.02. For variable 5, randament = masa
                            // / (capcal × coefficient), e.g. 1500 / (32000000 × 0.0002) =
                            // 0.234375. capcal.Text must parse as a number.
                            if (iesire[linie,1]==1) sporstart.Text=(iesire[linie,0]/medie[0]).ToString();
                            else if (iesire[linie,1]==2) ralant.Text=(iesire[linie,0]/medie[1]).ToString();
                            else if (iesire[linie,1]==3) cfroti.Text=(iesire[linie,0]/medie[2]).ToString();
                            else if (iesire[linie,1]==4) cfaer.Text=(iesire[linie,0]/medie[3]).ToString();
                            else if (iesire[linie,1]==5) randament.Text=((double)(double)masa.Value/(double.Parse(capcal.Text)*(iesire[linie,0]/medie[4]))).ToString();
                        }
                        // With no zero coefficients, Split returns one empty string that matches
                        // no branch, so nothing is reset.
                        string []si=coef_nuli_idx.Split(',');
                        for (int i=0;i<si.Length;i++)
                        {
                            // Zero coefficients are shown as "0". A zero for variable 5 instead
                            // sets randament and capcal to fixed values.
                            if (si[i]=="1")  sporstart.Text="0" ;
                            else if (si[i]=="2") ralant.Text="0"  ;
                            else if (si[i]=="3") cfroti.Text="0"  ;
                            else if (si[i]=="4") cfaer.Text="0"   ;
                            else if (si[i]=="5") {randament.Text="0.24"  ;capcal.Text="32000000";}
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds csez.html with one row per configured "I" sensor of each checked car, giving the
        /// time at 0, the time at 1 and the derived litres.
        /// </summary>
        private void xpButton12_Click(object sender, System.EventArgs e)
        {
            if (carlist.CheckedItems.Count == 0) MessageBox.Show("Nu ati bifat nici o masina in lista din dreapta");
            if (dela.Value > panala.Value) MessageBox.Show("Data finala nu poate fi anterioara datei initiale");
            else
            {
                double []val=null;
                string antetpagina="";
                string[,] cfg=null;
                for(int i=0;i<carlist.CheckedItems.Count;i++)
                {
                    // Reset per car, so a car without a matching line in masini_io.txt adds no
                    // rows instead of reusing the previous car's sensors.
                    cfg=null;
                    // Each line is tab-separated: the car id, then sensor entries separated by
                    // "~", each with five "#" fields. The code uses the type, the 1-based sensor
                    // number, the name and the hourly rate.
                    if (File.Exists(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"masini_io.txt"))
                    {
                        StreamReader f=File.OpenText(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"masini_io.txt");
                        string linie;
                        while((linie=f.ReadLine())!=null)
                        {
                            string []sl2=linie.Split('\t');
                            // Matching ignores hyphens and letter case, so "ab-12" matches "AB12".
                            // When several lines match, the last one wins.
                            if (sl2[0].Replace("-","").ToLower()==carlist.CheckedItems[i].SubItems[0].Text.Replace("-","").ToLower())
                            {
                                if (sl2[1].Length>0)
                                {
                                    string []spl=sl2[1].Split('~');
                                    cfg=new string[spl.Length,5];
                                    for (int j=0;j<spl.Length;j++)
                                    {
                                        string[] spl2=spl[j].Split('#');
                                        cfg[j,0]=spl2[0];
                                        cfg[j,1]=spl2[1];
                                        cfg[j,2]=spl2[2];
                                        cfg[j,3]=spl2[3];
                                        cfg[j,4]=spl2[4];
                                    }
                                }
                            }
                        }
                        f.Close();
                    }
                    // The null check in the loop condition skips cars with no configuration. Only
                    // entries typed "I" produce rows.
                    for(int j=0;cfg!=null && j<cfg.GetLength(0);j++)
                        if (cfg[j,0]=="I")
                                {
                                    // The sensor number is turned into a 0-based index. val[0] and
                                    // val[1] are seconds with the sensor at 0 and at 1, and val[2]
                                    // is seconds without information.
                                    val=parinte.dur_senz_txt(carlist.CheckedItems[i].SubItems[0].Text,int.Parse(cfg[j,1])-1,parinte.DateTimeToStringMySQL(dela.Value),parinte.DateTimeToStringMySQL(panala.Value));
                                    // Litres = seconds × hourly rate / 3600, rounded to two
                                    // places: 7200 s at 1.5 gives 3.
                                    antetpagina+="<tr><td>"+carlist.CheckedItems[i].SubItems[0].Text+"</td><td>"+cfg[j,2]+"</td><td align='right'>"+parinte.s_to_t(val[0])+"</td><td>"+Math.Round(val[0]*double.Parse(cfg[j,4])/3600,2).ToString()+"</td><td align='right'>"+parinte.s_to_t(val[1])+"</td><td>"+Math.Round(val[1]*double.Parse(cfg[j,4])/3600,2).ToString()+"</td><td align='right'>"+parinte.s_to_t(val[2])+"</td></tr>";
                                }
                }
            // antetpagina collects the rows of all cars and is inserted whole into one table.
            using(StreamWriter sw=File.CreateText(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"csez.html"))
            {
                sw.Write("<html><body><p>"+setpagelang("Consum senzori masini",index_limbaj)+"</p><p>"+parinte.DateTimeToStringMySQL(dela.Value)+"<->"+parinte.DateTimeToStringMySQL(panala.Value)+"</p><table border='1'><tr><th>"+setpagelang("Masina",index_limbaj)+"</th><th>Senzor</th><th>D0</th><th>C0(litri)</th><th>D1</th><th>C1(litri)</th><th>FI</th></tr>"+antetpagina+"</table><br><br>"+setpagelang("Legenda",index_limbaj)+":<br><br>D0="+setpagelang("durata totala cu senzorul in 0",index_limbaj)+";<br>C0="+setpagelang("consumul daca 0 este valoarea in sarcina",index_limbaj)+";<br>D1="+setpagelang("durata totala cu senzorul in 1",index_limbaj)+";<br>C1="+setpagelang("consumul daca 1 este valoarea in sarcina",index_limbaj)+";<br>NI: "+setpagelang("durata fara informatii disponibile",index_limbaj)+"</body></html>");
                sw.Flush();
                sw.Close();
            }
            // Opened after the using block, so the file is complete and closed.
            help2 h2=new help2(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"csez.html");
            h2.Show();
            }
        }
    }
}
