using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
	/// <summary>
    /// Ecranul de comparare a consuomurilor masinilor
	/// </summary>
	public partial class Consum : System.Windows.Forms.Form
	{
		/// <summary>
		/// button to create the raport
		/// </summary>
		private void xpButton10_Click(object sender, System.EventArgs e)
		{
			if ( carlist.CheckedItems.Count == 0)
			{
				MessageBox.Show ("Nu ati bifat nici o masina in lista din dreapta");
			}

			//if there is a problem with the dates
			if((dela.Value) > (panala.Value)) 
			{
				MessageBox.Show ("Data finala nu poate fi anterioara datei initiale");
			}
			else
			{
				//raw data
				string[,] l = null;
				//the input tied to the engine
				string conti = "";
				//html rows of the report table
				string ms = "";
				// emp and nmin are never reset per car, so the legend uses whatever the last
				// processed car left in them.
				string emp = "";
				string nmin = "";
				//string holding the actions and properties to the actions
				string[,] actionsproperties = null;
				//vector consum
				string[,] consum = new string[carlist.CheckedItems.Count, 6];
				
				//for every car
				for(int w = 0; w < carlist.CheckedItems.Count; w ++)
				{
					//txt to hold the actions aassociated with the engine for the front and reart
					actionsproperties = null;
					//read actions for the engine (front and rear)
					if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+ System.IO.Path.DirectorySeparatorChar + "masini_io.txt"))
					{
  						// Each line is tab-separated: the car name first, then actions joined by
  						// "~". Each action has four "#" fields: type, input number, description,
  						// state.
  						StreamReader fi = File.OpenText(System.IO.Directory.GetCurrentDirectory()+ System.IO.Path.DirectorySeparatorChar + "masini_io.txt");
						string carcar = null;
						while((carcar = fi.ReadLine())!= null)
						{ 
							string[] stringSeparators = new string[] {"\t"};
							string[] result; 
							result = carcar.Split(stringSeparators, StringSplitOptions.None); 

							// Names match ignoring hyphens and case, so "AB-12" matches "ab12".
							if(result[0].Replace("-","").ToLower() ==
								carlist.CheckedItems[w].SubItems[0].Text.Replace("-","").ToLower())
							{//if this is the car selected

								// A line needs at least two tab fields, and every action needs at
								// least four "#" fields, or the indexing below throws.
								if(result[1].Length>0)
								{
									string[] stringSeparators2 = new string[] {"~"};
									string[] result2; 
									result2 = result[1].Split(stringSeparators2, StringSplitOptions.None); 
									actionsproperties = new string[result2.Length, 4];
									
									for(int y = 0; y < result2.Length; y ++)
									{//split every individual action
										string[] stringSeparatorsproperties = new string[] {"#"};
										string[] resultsproperties; 
										resultsproperties = result2[y].Split(stringSeparatorsproperties, StringSplitOptions.None); 
										actionsproperties[y, 0] = resultsproperties[0];
										actionsproperties[y, 1] = resultsproperties[1];
										actionsproperties[y, 2] = resultsproperties[2];
										actionsproperties[y, 3] = resultsproperties[3];
										// A type "I" action whose description contains "motor"
										// gives the engine input. When the state is "inchis", emp
										// becomes "oprit" and nmin "pornit"; otherwise the two are
										// swapped.
										if ((resultsproperties[0] == "I")&&
											(resultsproperties[2].ToLower().IndexOf("motor") >= 0))
										{//if I1 is the ontact let us know
											conti = resultsproperties[1];
											emp = resultsproperties[3].ToLower() == "inchis"?
												"oprit":"pornit";
											nmin = resultsproperties[3].ToLower() == "inchis"?
												"pornit":"oprit";
										}
									}
								}
							}
						}
						fi.Close();
					}
					
					//raw data
					l = parinte.act_senz_txt(carlist.CheckedItems[w].SubItems[0].Text,
						//data de inceput a intervalului
						parinte.DateTimeToStringMySQL(dela.Value),
						//data de sfarsit a intervalului
						parinte.DateTimeToStringMySQL(panala.Value));

					//if the engine input is known use its row of values
					if(conti.Length == 1)
					{
						// Only a one-character input number reaches this branch, so inputs 1 to 9
						// are used; "3" reads column l[1, 2]. Both ";" and "," become cell breaks,
						// so each field fills one column of the header below.
						ms += "<tr><td>" + carlist.CheckedItems[w].SubItems[0].Text + "</td><td>" +
							l[1, int.Parse(conti) - 1].Replace(";", "</td><td>").Replace(",", "</td><td>") +
							"</td></tr>";
						// conti now holds the legend label, and its length 7 fails the
						// single-character test, so the next car falls back to I1 unless its own
						// entry sets conti again.
						conti = "motorul";
					}
					else
					{//I1 will be the contact
						ms += "<tr><td>" + carlist.CheckedItems[w].SubItems[0].Text + "</td><td>" +
							l[1, 0].Replace(";", "</td><td>").Replace(",", "</td><td>") +
							"</td></tr>";
						// With no engine input found, the first column is used and the legend is
						// worded for I1.
						conti = "I1";
						emp = "zero";
						nmin = "unu";
					}
				}
				//get file name and open it for writing
				StreamWriter outwr = File.CreateText(System.IO.Directory.GetCurrentDirectory() + 
					System.IO.Path.DirectorySeparatorChar + "temp" + 
						System.IO.Path.DirectorySeparatorChar + "cmot.html");
				// The temp folder under the current directory must already exist, because
				// File.CreateText does not create it; cmot.html is overwritten on each run.
				try
				{
					// sw is the same writer as outwr, so the finally block disposes it even if
					// Write throws.
					StreamWriter sw = outwr;
					sw.Write("<html><body><p>" + setpagelang("Activitate masini",index_limbaj) + "</p><p>"+
						parinte.DateTimeToStringMySQL(dela.Value) + "<->" +
						parinte.DateTimeToStringMySQL(panala.Value)+
						"</p><table border='1'><tr><th>" +
						setpagelang("Masina",index_limbaj) +
						"</th><th>CM(L)</th><th>DM(m)</th><th>TM(s)</th><th>NM</th><th>CFM(L)</th><th>DFM(m)</th><th>TFM(s)</th><th>NFM</th><th>CMN(L)</th><th>DMN(m)</th><th>TMN(s)</th><th>NMN</th></tr>" +
						ms+
						"</table><br><br>" +
						setpagelang("Legenda",index_limbaj)+":<br><br>CM = "+setpagelang("consum cu",index_limbaj)+" "+
						conti+
						" "+emp+
						"<br>DM = "+setpagelang("distanta parcursa cu",index_limbaj)+" "+
						conti+
						" "+emp+
						"<br>TM = "+setpagelang("durata cu",index_limbaj)+" "+
						conti+
						" "+emp+
						"<br>NM = "+setpagelang("de cate ori a fost",index_limbaj)+" "+
						conti+
						" "+emp+
						"<br>CFM = "+setpagelang("consum cu",index_limbaj)+" "+
						conti+
						" "+nmin+
						"<br>DFM = "+setpagelang("distanta parcursa cu",index_limbaj)+" "+
						conti+
						" "+nmin+
						"<br>TFM = "+setpagelang("durata cu",index_limbaj)+" "+
						conti+
						" "+nmin+
						"<br>NFM = "+setpagelang("de cate ori a fost",index_limbaj)+" "+
						conti+
						" "+nmin+
						"</body></html>");
						// flush the buffer
			            sw.Flush();         			
			            sw.Close();
				}
				finally
				{ 
						outwr.Dispose();       
				} 
				help2 ajutor1 = new help2(System.IO.Directory.GetCurrentDirectory() + 
					System.IO.Path.DirectorySeparatorChar +
					"temp" + System.IO.Path.DirectorySeparatorChar + "cmot.html");
				ajutor1.Show();
			}	
		}
		//calculate the acceleration for the given car
		//returns: the acceleration and speed statistics
		//params: car - string, masina de procesat
		//		  dela - string, timpul initial la care trebuie mers
		//		  phala - string, timpul final la care trebuie mers
		internal string [] regim_acceleratie(string car, string dela, string panala)
		{
			//return string
			string[] re = {"","","","","","",""};
			//the amount of idle time
			double m1 = 0;
			//l/s
			double m2 = 0;

			//dates for which there is no data file
			string noevent = "\n";
			//the last value read
			string lastvitt = "-1";
			//the moment of the last value read
			string maymov = "";

			//iterate rhough the dates
			for(DateTime ldat = parinte.StringMySQLToDateTime(dela);
				parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(ldat)+" 00:00:00")<=
				parinte.StringMySQLToDateTime(panala); ldat = ldat.AddDays(1))
			if(File.Exists(Directory.GetCurrentDirectory()+ 
					System.IO.Path.DirectorySeparatorChar +
					"date"+ System.IO.Path.DirectorySeparatorChar+ldat.Year+
					System.IO.Path.DirectorySeparatorChar+ldat.Month+System.IO.Path.DirectorySeparatorChar+ldat.Day+
					System.IO.Path.DirectorySeparatorChar+car.Replace("-","").ToLower()+".txt"))
				{//read the file if it exists
					// Path is date/<year>/<month>/<day>/<car>.txt with month and day unpadded and
					// the car name lowercased without hyphens. The day loop compares each day's
					// midnight to panala, so the last day is read even if its time is earlier than
					// dela's.
					StringReader oldlatstempo = new StringReader(File.ReadAllText(Directory.GetCurrentDirectory()+ 
						System.IO.Path.DirectorySeparatorChar +
						"date"+ System.IO.Path.DirectorySeparatorChar+ldat.Year+
						System.IO.Path.DirectorySeparatorChar+ldat.Month+System.IO.Path.DirectorySeparatorChar+ldat.Day+
						System.IO.Path.DirectorySeparatorChar+car.Replace("-","").ToLower()+".txt"));
					string lastt = null;
					while((lastt = oldlatstempo.ReadLine()) != null)
					{
						string[] stringSeparators = new string[] {"\t"};
						string[] result; 
						result = lastt.Split(stringSeparators, StringSplitOptions.None); 
						// Only samples within [dela, panala], both ends included, are used. Each
						// line needs at least two tab-separated fields. Field 4 is parsed only
						// inside the try blocks.
						if(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(ldat) + 
							" " + result[1]) >= 
							parinte.StringMySQLToDateTime(dela) &&
							parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(ldat) + 
							" " + result[1]) <= 
							parinte.StringMySQLToDateTime(panala))
						{//check if the date is within the limits
							// "-1" marks that there is no reference sample yet; the first
							// non-negative reading only becomes the reference and adds no
							// duration. The reference carries across days, so an interval can span
							// midnight.
							if(lastvitt == "-1")
							{//for the first line in the file
								try
								{//no event detected
									if(double.Parse(result[4]) >= 0)
									{
										lastvitt = result[4];
										maymov = parinte.DateToStringMySQL(ldat) + " " + result[1];
									}
								}
								catch
								{}
							}
							else
							{
								try
								{//there is an event via CAN and its value is >= -1
									if(double.Parse(result[4]) >= 0)
									{//there is an event via CAN and its' value is not -1
										//seconds between layers
										double tdif = parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(ldat) +
											" " + result[1]).Subtract(parinte.StringMySQLToDateTime(maymov)).TotalSeconds;
										// Duplicate or out-of-order timestamps give tdif <= 0;
										// they only move the reference forward.
										if(tdif > 0)//if difference is bigger than 0
										{
											if((double.Parse(result[4]) == 0)&&(double.Parse(lastvitt) == 0))
											{//add to idle time if both events data is 0
												// Two zero samples in a row count only as idle time
												// and go into neither list.
												m1 += tdif;
											}
											else
											{//normal case
												//the acceleration ( ratio of pedal displacement from reference 0 to the first layer)
												double l = Math.Round((double.Parse(result[4]) - 
													double.Parse(lastvitt))/tdif, 2);
												//the speed
												double lal = Math.Floor((double.Parse(result[4])+
													double.Parse(lastvitt))*3.6/20);
												//the consumption
												m2 += (Math.Exp((double.Parse(result[4]) -	
													double.Parse(lastvitt))/tdif) - 1)*0.0002;
												//if the result is nto already in the first list box
												bool sadasd = true;
												// regac and regvit are not cleared in this method,
												// so durations add onto any rows they already hold;
												// raport_viteza clears regvit per car.
												for(int t = 0; t < regac.Items.Count; t++)
												{
													if(regac.Items[t].SubItems[0].Text == l.ToString())
													{//add tdif seconds to that result
														// Stored durations are read back with int.Parse, so
														// they must stay whole seconds; a fractional value
														// throws and the catch below treats the row as no
														// event.
														regac.Items[t].SubItems[1].Text =
															(int.Parse(regac.Items[t].SubItems[1].Text)+
															tdif).ToString();
														sadasd = false;
														break;
													}
												}
												if(sadasd)
												{//otherwise add a new result
													regac.Items.Add(new ListViewItem(new string[]{l.ToString(),tdif.ToString()}));
												}
												sadasd = true;
												//if the result is nto already in the second list box
												for(int t = 0; t < regvit.Items.Count; t++)
												{
													if(regvit.Items[t].SubItems[0].Text == lal.ToString())
													{//add tdif seconds to that result
														regvit.Items[t].SubItems[1].Text =
															(int.Parse(regvit.Items[t].SubItems[1].Text) +
															tdif).ToString();
														sadasd = false;
														break;
													}
												}
												if(sadasd)
												{//otherwise add a new result
													regvit.Items.Add(new ListViewItem(new string[]{lal.ToString(),tdif.ToString()}));
												}
											}
											//store the new value and time
											lastvitt=result[4];
											maymov = parinte.DateToStringMySQL(ldat) + " " + result[1];
									}//or, if difference is less or equal to 0, don't count
									else
									{
										lastvitt=result[4];
										maymov = parinte.DateToStringMySQL(ldat) + " " + result[1];
									}
								}
									else
									{//no event detected
										lastvitt = "-1";
										maymov = "";
									}
								}
								catch
								{//no event detected
									// Any negative value, unparsable value or short line restarts
									// the chain; the next valid sample becomes the new reference.
									lastvitt = "-1";
									maymov = "";
								}
							
							}
						}
					}
				}//if a file does not exists, store that date as a request
				else
				{
					noevent += parinte.DateToStringMySQL(ldat) + "\n";
				}
//sort the first list view in ascendent speed
string aux = "";
string aux2 = "";
double suspreluat = 0;
double infreluat = 0;
double echilibrelt = 0;
// Exchange sort swaps only the text of the two subitems, ascending by numeric key; both lists are
// small enough for O(n^2).
for(int k = 0; k < regac.Items.Count-1; k ++)
	for(int k2 = k + 1; k2 < regac.Items.Count; k2 ++)
	{
		if(double.Parse(regac.Items[k].SubItems[0].Text) > 
			double.Parse(regac.Items[k2].SubItems[0].Text))
		{
			aux = regac.Items[k].SubItems[0].Text;
			aux2 = regac.Items[k].SubItems[1].Text;
			regac.Items[k].SubItems[0].Text = regac.Items[k2].SubItems[0].Text;
			regac.Items[k].SubItems[1].Text = regac.Items[k2].SubItems[1].Text;
			regac.Items[k2].SubItems[0].Text = aux;
			regac.Items[k2].SubItems[1].Text = aux2;
		}
	}
//sort the 2nd list view in ascendent speed
for(int k = 0; k < regvit.Items.Count-1; k ++)
	for(int k2 = k + 1; k2 < regvit.Items.Count; k2 ++)
	{
		if(double.Parse(regvit.Items[k].SubItems[0].Text) > 
			double.Parse(regvit.Items[k2].SubItems[0].Text))
		{
			aux = regvit.Items[k].SubItems[0].Text;
			aux2 = regvit.Items[k].SubItems[1].Text;
			regvit.Items[k].SubItems[0].Text = regvit.Items[k2].SubItems[0].Text;
			regvit.Items[k].SubItems[1].Text = regvit.Items[k2].SubItems[1].Text;
			regvit.Items[k2].SubItems[0].Text = aux;
			regvit.Items[k2].SubItems[1].Text = aux2;
		}
	}
//time of acceleration and deceleration
//calculate total of deceleration and acceleration time
for( int k = 0; k < regac.Items.Count; k++)
	if(double.Parse(regac.Items[k].SubItems[0].Text) < 0 )
	{
		// Negative keys count as deceleration, positive as acceleration and zero as steady
		// driving.
		infreluat += double.Parse(regac.Items[k].SubItems[1].Text);
	}
	else if(double.Parse(regac.Items[k].SubItems[0].Text) > 0)
	{
		suspreluat += double.Parse(regac.Items[k].SubItems[1].Text);
	}
	else
	{
		echilibrelt += double.Parse(regac.Items[k].SubItems[1].Text);
	}

//return the percents
for( int k = 0; k < regac.Items.Count; k++)
{
	re[0] += "\n" + regac.Items[k].SubItems[0].Text +"\t"+ 
		regac.Items[k].SubItems[1].Text;
	// The steady key is matched as text "0", which is how l.ToString() writes zero.
	if(regac.Items[k].SubItems[0].Text != "0")
	{
		// Steady rows are left out, so shares are of accelerating plus decelerating time; 30 s out
		// of 120 s gives 25.
		re[1] += "\n" + regac.Items[k].SubItems[0].Text +"\t"+ 
			Math.Round(double.Parse(regac.Items[k].SubItems[1].Text)*100/
				(infreluat+suspreluat), 2);
	}
	if(double.Parse(regac.Items[k].SubItems[0].Text) > 0 )
	{
		re[2] += "\n" + regac.Items[k].SubItems[0].Text +"\t"+ 
			Math.Round(double.Parse(regac.Items[k].SubItems[1].Text)*100/suspreluat, 2);
	}
	if(double.Parse(regac.Items[k].SubItems[0].Text) < 0)
	{
		re[3] += "\n" + regac.Items[k].SubItems[0].Text +"\t"+ 
			Math.Round(double.Parse(regac.Items[k].SubItems[1].Text)*100/infreluat, 2);
	}
}
re[6] = "0\t" + m1;
//ballanced time
for( int k = 0; k < regvit.Items.Count; k++)
{
	string speneda = (int.Parse(regvit.Items[k].SubItems[0].Text)*10).ToString() + "-" +
		(int.Parse(regvit.Items[k].SubItems[0].Text)*10 + 10).ToString();
	re[6] += "\n" + speneda + "\t" + regvit.Items[k].SubItems[1].Text;
}
// Each list was built with a leading "\n"; trimming removes it.
re[0] = re[0].Trim(new char[]{'\n'});
re[1] = re[1].Trim(new char[]{'\n'});
re[2] = re[2].Trim(new char[]{'\n'});
re[3] = re[3].Trim(new char[]{'\n'});
//total decelertime, balanced time, accelertime and idle time
re[4] = infreluat.ToString() + "\t" + echilibrelt.ToString() + 
	"\t" + suspreluat.ToString() + "\t" + m1.ToString();
re[5] = Math.Round(m2 , 2).ToString();
re[6] = re[6].Trim(new char[]{'\n'});
// re[0] all acceleration keys with seconds, re[1] to re[3] percentage shares, re[4] totals, re[5]
// rounded consumption, re[6] idle time under key 0 followed by the speed bands.
return re;
}
		//get the acceleration report
		//params: int tip - ce fel de report sa imi creeze
		//return: string, html-ul de afisat care a fost generat
		internal string raport_viteza(int tip)
		{
			double m1 = 0;
			string html = "<html><body><center><B>"+setpagelang("Raport viteza",index_limbaj)+"</B><br>"+
				parinte.DateTimeToStringMySQL(dela.Value)+"<-->"+
				parinte.DateTimeToStringMySQL(panala.Value)+"</center>";
			// "-" is returned when nothing is checked or the dates are reversed, and callers must
			// test for it.
			if(carlist.CheckedItems.Count<1)
			{
				MessageBox.Show ("There is no car checked!");
                return "-";
			}
			if((dela.Value) > (panala.Value))
			{
				MessageBox.Show ("\"From\" must be before \"To\"");
                return "-";
			}

			//for every car
			for(int v = 0; v < carlist.CheckedItems.Count; v ++)
			{
				// Idle time, the speed list and the sample chain start fresh for each car, so one
				// car's data never mixes with the next.
				m1 = 0;
				//html to return with the brand of the car
				regvit.Items.Clear();
				string masinutza = carlist.CheckedItems[v].SubItems[0].Text;
				html+=	"<font color=\"#ff0000\"><B>" + masinutza + "</B></font>"+
					"<br><table border='1'><tr>"+
					"<th><b>"+setpagelang("Interval viteza",index_limbaj)+"</b></th><th><b>Secunde</b></th><th><b>"+setpagelang("Durata",index_limbaj)+"</b></th></tr>";
				//dates for which there is no data file
				string noevent = "\n";
				//the last speed read
				string lastvitt = "-1";
				//the moment of the last speed read
				string maymov = "";
				//iterate rhough the dates
				for(DateTime ldat = dela.Value;
					DateTime.Parse(parinte.DateToStringMySQL(ldat)+" 00:00:00")<=
					panala.Value; ldat = ldat.AddDays(1))
				if(File.Exists(Directory.GetCurrentDirectory()+ 
					System.IO.Path.DirectorySeparatorChar +
					"date"+ System.IO.Path.DirectorySeparatorChar+ldat.Year+
					System.IO.Path.DirectorySeparatorChar+ldat.Month+System.IO.Path.DirectorySeparatorChar+ldat.Day+
					System.IO.Path.DirectorySeparatorChar+masinutza.Replace("-","").ToLower()+".txt"))
				{//read the file if it exists
					StringReader oldlatstempo = new StringReader(File.ReadAllText(Directory.GetCurrentDirectory()+ 
						System.IO.Path.DirectorySeparatorChar +
						"date"+ System.IO.Path.DirectorySeparatorChar+ldat.Year+
						System.IO.Path.DirectorySeparatorChar+ldat.Month+System.IO.Path.DirectorySeparatorChar+ldat.Day+
						System.IO.Path.DirectorySeparatorChar+masinutza.Replace("-","").ToLower()+".txt"));
					string lastt = null;
					while((lastt = oldlatstempo.ReadLine()) != null)
					{
						string[] stringSeparators = new string[] {"\t"};
						string[] result; 
						result = lastt.Split(stringSeparators, StringSplitOptions.None); 
						if(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(ldat) + 
							" " + result[1]) >= 
							dela.Value &&
							parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(ldat) + 
							" " + result[1]) <= 
							panala.Value)
						{//check if the date is within the limits
							if(lastvitt == "-1")
							{//for the first line in the file
								try
								{//no event detected
									if(double.Parse(result[4]) >= 0)
									{
										lastvitt = result[4];
										maymov = parinte.DateToStringMySQL(ldat) + " " + result[1];
									}
								}
								catch
								{}
							}
							else
							{
								try
								{//there is an event via CAN and its value is >= -1
									if(double.Parse(result[4]) >= 0)
									{//there is an event via CAN and its' value is not -1
										//seconds between layers
										double tdif = parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(ldat) +
											" " + result[1]).Subtract(parinte.StringMySQLToDateTime(maymov)).TotalSeconds;
										// Intervals of one second or less are skipped here, while
										// regim_acceleratie counts anything above zero, so the two
										// reports can give different durations for the same log.
										if(tdif > 1)//if difference is bigger than 1
										{
											if((double.Parse(result[4]) == 0)&&(double.Parse(lastvitt) == 0))
											{//add to idle time if both events data is 0
												m1 += tdif;
											}
											else
											{//normal case
												//the speed
												double lal = Math.Floor((double.Parse(result[4])+
													double.Parse(lastvitt))*3.6/20);
												//if the result is nto already in the second list box
												bool sadasd = true;
												for(int t = 0; t < regvit.Items.Count; t++)
												{
													if(regvit.Items[t].SubItems[0].Text == lal.ToString())
													{//add tdif seconds to that result
														regvit.Items[t].SubItems[1].Text =
															(int.Parse(regvit.Items[t].SubItems[1].Text) + tdif).ToString();
														sadasd = false;
														break;
													}
												}
												if(sadasd)
												{//otherwise add a new result
													regvit.Items.Add(new ListViewItem(new string[]{lal.ToString(),tdif.ToString()}));
												}
											}
											//store the new value and time
											lastvitt=result[4];
											maymov = parinte.DateToStringMySQL(ldat) + " " + result[1];
									}//or, if difference is less or equal to 1, don't count
									else
									{
										lastvitt=result[4];
										maymov = parinte.DateToStringMySQL(ldat) + " " + result[1];
									}
								}
									else
									{//no event detected
										lastvitt = "-1";
										maymov = "";
									}
								}
								catch
								{//no event detected
									lastvitt = "-1";
									maymov = "";
								}
							
							}
						}
					}
				}//if a file does not exists, store that date as a request
				else
				{
					noevent += parinte.DateToStringMySQL(ldat) + "\n";
				}
				//sort the first list view in ascendent speed
				string aux = "";
				string aux2 = "";
				for(int k = 0; k < regvit.Items.Count-1; k ++)
					for(int k2 = k + 1; k2 < regvit.Items.Count; k2 ++)
					{
						if(double.Parse(regvit.Items[k].SubItems[0].Text) > 
							double.Parse(regvit.Items[k2].SubItems[0].Text))
						{
							aux = regvit.Items[k].SubItems[0].Text;
							aux2 = regvit.Items[k].SubItems[1].Text;
							regvit.Items[k].SubItems[0].Text = regvit.Items[k2].SubItems[0].Text;
							regvit.Items[k].SubItems[1].Text = regvit.Items[k2].SubItems[1].Text;
							regvit.Items[k2].SubItems[0].Text = aux;
							regvit.Items[k2].SubItems[1].Text = aux2;
						}
					}
				//append the idle time row
				html += "<tr><td>"+setpagelang("Stationare",index_limbaj)+"</td><td align=\"right\">"+m1.ToString()+"</td><td align=\"right\">"+parinte.s_to_t(m1)+"</td></tr>";
				//fill in the rest of the table 
				for( int k = 0; k < regvit.Items.Count; k++)
				{
					string speneda = (int.Parse(regvit.Items[k].SubItems[0].Text)*10).ToString() + "-" +
						(int.Parse(regvit.Items[k].SubItems[0].Text)*10 + 10).ToString();
					html+=	"<tr><td>"+speneda+"</td><td align=\"right\">"+regvit.Items[k].SubItems[1].Text+"</td><td align=\"right\">"+parinte.s_to_t(double.Parse(regvit.Items[k].SubItems[1].Text))+"</td></tr>";
				}
				//end the table
				html+="</table>";
				//make a graph if chosen thus
				if(tip == 1)
				{
					// A chart is built only when at least one band exists.
					if(regvit.Items.Count > 0)
					{
						desen d = new desen();
						d.Text = carlist.CheckedItems[v].SubItems[0].Text;
						d.date_sursa = new ListView();
						d.date_sursa.Columns.Add("Rang");
						d.date_sursa.Columns.Add("Durata");
						d.date_sursa.Items.Add(new ListViewItem(new string[] {"-","-"}));
						// Column 0 is a (0, 0) origin point. The other columns hold the band
						// midpoint, e.g. band 4 gives 45, with its seconds. The "-" row in
						// date_sursa lines up with that origin.
						d.datedesen = new double[2,regvit.Items.Count+1];
						d.datedesen[0, 0] = 0;
						d.datedesen[1, 0] = 0;
						for( int k = 0; k < regvit.Items.Count; k++)
						{
							d.datedesen[0, k+1] = double.Parse(regvit.Items[k].SubItems[0].Text)*10+5;
							d.datedesen[1, k+1] = double.Parse(regvit.Items[k].SubItems[1].Text);
							d.date_sursa.Items.Add(new ListViewItem(new string[] {
								(int.Parse(regvit.Items[k].SubItems[0].Text)*10).ToString() + "-" +
								(int.Parse(regvit.Items[k].SubItems[0].Text)*10 + 10).ToString(),									  
								parinte.s_to_t(double.Parse(regvit.Items[k].SubItems[1].Text))}));
						}
						d.minmax = new double[,]{{1000000, 1000000},{-1000000, -1000000}};
						d.sursa = "normal";
						d.start_time = "0";
						GlacialComponents.Controls.GLItem newi = new GlacialComponents.Controls.GLItem();
						GlacialComponents.Controls.GLSubItem gls = new GlacialComponents.Controls.GLSubItem(); 
						
						//Style the item
						newi.BackColor = System.Drawing.Color.White;
						newi.ForeColor = System.Drawing.Color.Green;
						newi.RowBorderColor = System.Drawing.Color.Black;
						newi.RowBorderSize = 0;
						
						gls.BackColor = System.Drawing.Color.Empty;
						gls.Checked = false;
						gls.ForceText = false;
						gls.ForeColor = System.Drawing.Color.Green;
						gls.ImageAlignment = System.Windows.Forms.HorizontalAlignment.Left;
						gls.ImageIndex = -1;
						gls.Text = "Durata viteza";
						gls.Checked = true;
						newi.SubItems.AddRange(new GlacialComponents.Controls.GLSubItem[]{gls});
						
						//Text of the item
						newi.Text = "Regim viteza";
						d.legenda.Items.AddRange(new GlacialComponents.Controls.GLItem[] {newi});
						// ShowDialog blocks, so each car's chart must be closed before the next
						// car is processed.
						d.ShowDialog();
					}
				}
			}
			html+="</body></html>";

			return html;
		}
	}
}
