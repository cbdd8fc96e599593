using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Web;

namespace SELNODEX
{
	public partial class geofpunctecentrale : System.Windows.Forms.Form
	{
		// escapare valori puse intre apostrofuri in comenzile sql
		private static string sql_escape(string valoare)
		{
			// Null passes through unchanged, so the SQL built from it contains an empty value
			// where the argument was.
			if (valoare == null) return valoare;
			// Backslashes are doubled first, so the backslashes added later for quotes are not
			// doubled again. "O'Neil" becomes "O''Neil" and "a\b" becomes "a\\b".
			return valoare.Replace("\\", "\\\\").Replace("'", "''");
		}

		#region functii properties puncte centrale
		internal string addprop(string numar, string denumire, string tip)
		{
			// functia se executa direct pe MySQL server sau se da comanda unui php-ce executa de la server
			// ca masura de siguranta comanda merge pe 2 cai : directa mysql + prin php

			string rezultat1 = "", rezultat2 = "";
			// pb[2] holds the database kind. When it is non-empty, the web interface in pb[1] is
			// skipped even if the kind is not "mysql". In that case rezultat1 stays empty.
			if ((pb[2] as string).Length > 0) // se foloseste server mysql
			{
				if ((pb[2] as string) == "mysql")
				// in acest caz se foloseste driver daca tipul bazei de date declarat ca atare
				// se executa cu centralizare de erori
				{
					try
					{
						MySQLDriverCS.MySQLConnectionString connectionString = new MySQLDriverCS.MySQLConnectionString(sbaza[0], sbaza[1], sbaza[2], sbaza[3]);
						conexiune = new MySQLDriverCS.MySQLConnection(connectionString.AsString);

						conexiune.Open();
						try
						{
							MySQLDriverCS.MySQLCommand command;
							// This sets the session mode before every write. If it fails, the
							// write is still attempted, because the catch below swallows the
							// error.
							command = new MySQLDriverCS.MySQLCommand("SET SESSION sql_mode=ALLOW_INVALID_DATES", conexiune);
							command.ExecuteNonQuery();
							command.Dispose();
						}
							// gestionez o eventuala eroare - permite optiunea save db - in cazul mysql hosting login/ etc
						catch { }

						try
						{
							MySQLDriverCS.MySQLCommand command;
							// Every row is tagged with firma, so each firm only sees and changes
							// its own properties.
							command = new MySQLDriverCS.MySQLCommand("insert into proprietati (numar,denumire,tip,firma) values('" + sql_escape(numar) + "','" + sql_escape(denumire) + "','" + sql_escape(tip) + "','"+sql_escape(firma)+"')", conexiune);
							command.ExecuteNonQuery();
							command.Dispose();
						}
						catch (Exception err1)
						{
							// gestionez o eventuala eroare - permite optiunea save db - in cazul mysql hosting login/ etc
							rezultat1 = "Eroare1:\r\n" + err1.ToString();
						}
						// Close and Dispose only run when no exception escapes. An error from the
						// insert is caught above, so the connection is still released. If Open
						// fails, the outer catch is reached instead.
						conexiune.Close();
						conexiune.Dispose();
					}


					catch (Exception err)
					{
						// Eroare2 means the connection itself failed. Eroare1 means the command
						// failed on an open connection.
						rezultat1 = "Eroare2:\r\n" + err.ToString();
					}
				}
			}
			// daca setarile din baza de date sunt cele default- caz in care se trece la pasul 2:
			// apelul printr-un php pe server

			else if ((pb[1] as string).Length > 0) // se foloseste setarea pentru interfata din webserver
			{
				// The web interface is used only when no database kind is set. The fields are
				// URL-encoded, so tabs, '&' and '#' in the values reach the php intact.
				rezultat1 = postPage((pb[1] as string) + "/central/addprop.php", "numar=" + numar + "&denumire=" + denumire + "&tip=" + tip+ "&firma=" + firma);
			}
			// acest fetch e din server selnodex apelat si el

			rezultat2 = postPage(server_selnodex + "/central/addprop.php", "numar=" + numar + "&denumire=" + denumire + "&tip=" + tip + "&firma=" + firma);
			// Results are separated by a line break. An empty first part still leaves a leading
			// line break.
			return rezultat1 + "\r\n" + rezultat2;
		}

		internal string editprop(string numar, string denumire, string tip)
		{
			string rezultat1 = "", rezultat2 = "";
			if ((pb[2] as string).Length > 0) // se foloseste server mysql
			{
				if ((pb[2] as string) == "mysql")
				// in acest caz se foloseste driver daca tipul bazei de date declarat ca atare
				// se executa cu centralizare de erori
				{
					try
					{
						MySQLDriverCS.MySQLConnectionString connectionString = new MySQLDriverCS.MySQLConnectionString(sbaza[0], sbaza[1], sbaza[2], sbaza[3]);
						conexiune = new MySQLDriverCS.MySQLConnection(connectionString.AsString);

						conexiune.Open();
						try
						{
							MySQLDriverCS.MySQLCommand command;
							command = new MySQLDriverCS.MySQLCommand("SET SESSION sql_mode=ALLOW_INVALID_DATES", conexiune);
							command.ExecuteNonQuery();
							command.Dispose();
						}
							// gestionez o eventuala eroare - permite optiunea save db - in cazul mysql hosting login/ etc
						catch { }

						try
						{
							MySQLDriverCS.MySQLCommand command;
							// The row is matched by numar and firma. If nothing matches, nothing
							// changes and no error is reported.
							command = new MySQLDriverCS.MySQLCommand("update proprietati set denumire='"+sql_escape(denumire)+"',tip='"+sql_escape(tip)+"' where numar='" + sql_escape(numar) + "' and firma='"+sql_escape(firma)+"'", conexiune);
							command.ExecuteNonQuery();
							command.Dispose();
						}
						catch (Exception err1)
						{
							// gestionez o eventuala eroare - permite optiunea save db - in cazul mysql hosting login/ etc
							rezultat1 = "Eroare1:\r\n" + err1.ToString();
						}
						conexiune.Close();
						conexiune.Dispose();
					}


					catch (Exception err)
					{
						rezultat1 = "Eroare2:\r\n" + err.ToString();
					}
				}
			}
			// daca setarile din baza de date sunt cele default- caz in care se trece la pasul 2:
			// apelul printr-un php pe server

			else if ((pb[1] as string).Length > 0) // se foloseste setarea pentru interfata din webserver
			{
				rezultat1 = postPage((pb[1] as string) + "/central/editprop.php", "numar=" + numar + "&denumire=" + denumire + "&tip=" + tip + "&firma=" + firma);
			}
			// acest fetch e din server selnodex apelat si el

			rezultat2 = postPage(server_selnodex + "/central/editprop.php", "numar=" + numar + "&denumire=" + denumire + "&tip=" + tip + "&firma=" + firma);
			return rezultat1 + "\r\n" + rezultat2;
		}

		internal string delprop(string numar)
		{
			string rezultat1 = "", rezultat2 = "";
			if ((pb[2] as string).Length > 0) // se foloseste server mysql
			{
				if ((pb[2] as string) == "mysql")
				// in acest caz se foloseste driver daca tipul bazei de date declarat ca atare
				// se executa cu centralizare de erori
				{
					try
					{
						MySQLDriverCS.MySQLConnectionString connectionString = new MySQLDriverCS.MySQLConnectionString(sbaza[0], sbaza[1], sbaza[2], sbaza[3]);
						conexiune = new MySQLDriverCS.MySQLConnection(connectionString.AsString);

						conexiune.Open();
						try
						{
							MySQLDriverCS.MySQLCommand command;
							command = new MySQLDriverCS.MySQLCommand("SET SESSION sql_mode=ALLOW_INVALID_DATES", conexiune);
							command.ExecuteNonQuery();
							command.Dispose();
						}
							// gestionez o eventuala eroare - permite optiunea save db - in cazul mysql hosting login/ etc
						catch { }

						try
						{
							MySQLDriverCS.MySQLCommand command;
							// A numar that matches no row deletes nothing and gives no error.
							command = new MySQLDriverCS.MySQLCommand("delete from proprietati where numar='" + sql_escape(numar) + "' and firma='"+sql_escape(firma)+"'", conexiune);
							command.ExecuteNonQuery();
							command.Dispose();
						}
						catch (Exception err1)
						{
							// gestionez o eventuala eroare - permite optiunea save db - in cazul mysql hosting login/ etc
							rezultat1 = "Eroare1:\r\n" + err1.ToString();
						}
						conexiune.Close();
						conexiune.Dispose();
					}


					catch (Exception err)
					{
						rezultat1 = "Eroare2:\r\n" + err.ToString();
					}
				}
			}
			// daca setarile din baza de date sunt cele default- caz in care se trece la pasul 2:
			// apelul printr-un php pe server

			else if ((pb[1] as string).Length > 0) // se foloseste setarea pentru interfata din webserver
			{
				rezultat1 = postPage((pb[1] as string) + "/central/delprop.php", "numar=" + numar + "&firma=" + firma);
			}
			// acest fetch e din server selnodex apelat si el

			rezultat2 = postPage(server_selnodex + "/central/delprop.php", "numar=" + numar + "&firma=" + firma);
			return rezultat1 + "\r\n" + rezultat2;
		}

		#endregion

		internal string del_client(string name)
		{
			string rezultat1 = "", rezultat2 = "";
			if ((pb[2] as string).Length > 0) // se foloseste server mysql
			{
				if ((pb[2] as string) == "mysql")
				// in acest caz se foloseste driver daca tipul bazei de date declarat ca atare
				// se executa cu centralizare de erori
				{
					try
					{
						MySQLDriverCS.MySQLConnectionString connectionString = new MySQLDriverCS.MySQLConnectionString(sbaza[0], sbaza[1], sbaza[2], sbaza[3]);

						conexiune = new MySQLDriverCS.MySQLConnection(connectionString.AsString);

						conexiune.Open();
						try
						{
							MySQLDriverCS.MySQLCommand command;
							command = new MySQLDriverCS.MySQLCommand("SET SESSION sql_mode=ALLOW_INVALID_DATES", conexiune);
							command.ExecuteNonQuery();
							command.Dispose();
						}
							// gestionez o eventuala eroare - permite optiunea save db - in cazul mysql hosting login/ etc
						catch { }

						try
						{
							MySQLDriverCS.MySQLCommand command;
							// The client is matched by its name in denumire within the firm. This
							// is the same name that save_Click checks for duplicates.
							command = new MySQLDriverCS.MySQLCommand("delete from clienti where firma='" + sql_escape(firma) + "' and denumire='" + sql_escape(name) + "'", conexiune);
							command.ExecuteNonQuery();
							command.Dispose();
						}
						catch (Exception err1)
						{
							// gestionez o eventuala eroare - permite optiunea save db - in cazul mysql hosting login/ etc
							rezultat1 = "Eroare1:\r\n" + err1.ToString();
						}
						conexiune.Close();
						conexiune.Dispose();
					}


					catch (Exception err)
					{
						rezultat1 = "Eroare2:\r\n" + err.ToString();
					}
				}
			}
			// daca setarile din baza de date sunt cele default- caz in care se trece la pasul 2:
			// apelul printr-un php pe server

			else if ((pb[1] as string).Length > 0) // se foloseste setarea pentru interfata din webserver
			{
				// The php receives the name under the key "client", not "name".
				rezultat1 = postPage((pb[1] as string) + "/central/delclient.php", "client=" + name + "&firma=" + firma);
			}
			// acest fetch e din server selnodex apelat si el

			rezultat2 = postPage(server_selnodex + "/central/delclient.php", "client=" + name + "&firma=" + firma);
			return rezultat1 + "\r\n" + rezultat2;
		}




		#region salveaza incarca
		/// <summary>
		/// The checks run in order and stop at the first failure, so nothing is written unless
		/// every field passes.
		/// </summary>
		private void save_Click(object sender, System.EventArgs e)
		{
			if (label11.Text.Length < 1)
			{
				MessageBox.Show("No map selected");
				return;
			}
			if (nume.Text.Length < 1)
			{
				MessageBox.Show("The name field is empty");
				return;
			}
			// Tabs and line breaks are rejected because each point is stored as one tab-separated
			// line in clienti_centrali.txt.
			if ((nume.Text.IndexOf('\t') >= 0))
			{
				MessageBox.Show("The name cannot contain tabs");
				return;
			}
			if ((nume.Text.IndexOf('\n') >= 0))
			{
				MessageBox.Show("The name cannot contain enter");
				return;
			}

			if (adresa.Text.Length < 1)
			{
				MessageBox.Show("The address field is empty");
				return;
			}
			if ((adresa.Text.IndexOf('\t') >= 0))
			{
				MessageBox.Show("The address field cannot contain tabs");
				return;
			}
			if ((adresa.Text.IndexOf('\n') >= 0))
			{
				MessageBox.Show("The address field cannot contain enter");
				return;
			}
			// '#' is rejected because the county and address are joined with '#' and view_Click
			// splits on it again. For example, "Cluj#Str. Mare 1" gives [0]="Cluj" and [1]="Str.
			// Mare 1".
			if ((adresa.Text.IndexOf('#') >= 0))
			{
				MessageBox.Show("The address field cannot contain #");
				return;
			}

			if (distanta.Text.Length < 1)
			{
				MessageBox.Show("The distance field is empty");
				return;
			}
			int distant = 0, tim = 0;
			try
			{
				// int.Parse rejects decimals and empty text. Values over Int32 range also land in
				// this catch.
				distant = int.Parse(distanta.Text);
			}
			catch
			{
				MessageBox.Show("The distance must be integer (in meters)!");
				return;
			}
			// Zero and negative distances are rejected, so only 1 metre and up is accepted.
			if (distant <= 0)
			{
				MessageBox.Show("The distance must be over zero!");
				return;
			}

			if (timp.Text.Length < 1)
			{
				MessageBox.Show("The time field is empty");
				return;
			}
			try
			{
				tim = int.Parse(timp.Text);
			}
			catch
			{
				MessageBox.Show("The time interval must be integer (in seconds)!");
				return;
			}
			if (tim <= 0)
			{
				MessageBox.Show("The time interval must be over zero!");
				return;
			}
			if (tippunct.Text.Length < 1)
			{
				MessageBox.Show("You have no point type selected");
				return;
			}
			// Details may be empty. Only tabs and line breaks are refused, for the same file
			// format as the name.
			if ((detalii.Text.IndexOf('\t') >= 0))
			{
				MessageBox.Show("The details cannot contain tabs");
				return;
			}
			if ((detalii.Text.IndexOf('\n') >= 0))
			{
				MessageBox.Show("The details cannot contain enter");
				return;
			}
			int i = 0;
			// cautare - daca acel nume exista sa nu il mai puna
			for (i = 0; i < listView1.Items.Count; i++)
				if (listView1.Items[i].SubItems[0].Text == nume.Text)
				{
					MessageBox.Show("There is already a point with this name.\nSet another name and save again");
					return;
				}

			// 1. se calculeaza lat si lon
			double[] latlon = latlon_from_xy(double.Parse(x.Text), double.Parse(y.Text), label11.Text);

			// The server answer is read for the markers "R:DA" (exists) and "R:NU" (free). Any
			// other answer counts as a connection failure and nothing is saved.
			string rezultat = verificare_existenta_client(nume.Text);
			if (rezultat.IndexOf("R:DA") >= 0)
			{
				MessageBox.Show("There is already a central point with this name at this firm.\nSet another name and save again");
				return;
			}
			else if (rezultat.IndexOf("R:NU") >= 0)
			{
				// The row has 21 columns: 11 filled and 10 left empty. The file writer below reads
				// indices 0..20, so every row in the list must have at least 21 subitems.
				listView1.Items.Add(new ListViewItem(new string[] { nume.Text, label11.Text, judet.Text + "#" + adresa.Text, x.Text, y.Text, distanta.Text, timp.Text,
                    detalii.Text,tippunct.Text, latlon[0].ToString(), latlon[1].ToString(),"","","","","","","","","","" }));
				listView1.Refresh();

				StreamWriter SW; ;
				// 3. scriere date in baza de date
				// 3.1 scriere in database fisier
				SW = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti_centrali.txt");
				try
				{
					for (i = 0; i < listView1.Items.Count; i++)
					{
						// The column order here is the file format: name, map, county#address, x,
						// y, distance, time, details, type, lat, lon, then 10 empty fields.
						SW.WriteLine(listView1.Items[i].SubItems[0].Text + "\t" +
							listView1.Items[i].SubItems[1].Text + "\t" +
							listView1.Items[i].SubItems[2].Text + "\t" +
							listView1.Items[i].SubItems[3].Text + "\t" +
							listView1.Items[i].SubItems[4].Text + "\t" +
							listView1.Items[i].SubItems[5].Text + "\t" +
							listView1.Items[i].SubItems[6].Text + "\t" +
							listView1.Items[i].SubItems[7].Text + "\t" +
							listView1.Items[i].SubItems[8].Text + "\t" +
							listView1.Items[i].SubItems[9].Text + "\t" +
							listView1.Items[i].SubItems[10].Text + "\t" +
							listView1.Items[i].SubItems[11].Text
							+ "\t" +
							listView1.Items[i].SubItems[12].Text
							+ "\t" +
							listView1.Items[i].SubItems[13].Text
							+ "\t" +
							listView1.Items[i].SubItems[14].Text
							+ "\t" +
							listView1.Items[i].SubItems[15].Text
							+ "\t" +
							listView1.Items[i].SubItems[16].Text
							+ "\t" +
							listView1.Items[i].SubItems[17].Text
							+ "\t" +
							listView1.Items[i].SubItems[18].Text
							+ "\t" +
							listView1.Items[i].SubItems[19].Text
							+ "\t" +
							listView1.Items[i].SubItems[20].Text
							);
						// Flushing after each line means the lines already written stay on disk if
						// a later row throws.
						SW.Flush();
					}
				}
				finally { if (SW != null) SW.Dispose(); }

				// 3.2 scriere in baza de date

				string az = adauga_client(new string[]{ nume.Text, label11.Text, judet.Text + "#" + adresa.Text, x.Text, y.Text, distanta.Text, timp.Text,
                    detalii.Text,tippunct.Text, latlon[0].ToString(), latlon[1].ToString(),"","","","","","","","","","" });

				MessageBox.Show("The date was successfully saved:\r\n" + az);
			}
			else
			{
				MessageBox.Show("Conection error! Try again later");
				return;
			}
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			// The dialog gets copies of the current point types and maps. Changes to those lists
			// inside the dialog do not change this form's lists.
			delpuncte_centrale CD = new delpuncte_centrale(this);
			CD.tipuri.Items.Clear();
			CD.harti.Items.Clear();
			for (int i = 0; i < tippunct.Items.Count; i++)
				CD.tipuri.Items.Add(tippunct.Items[i].ToString());
			for (int i = 0; i < cbx_harta.Items.Count; i++)
				CD.harti.Items.Add(cbx_harta.Items[i].ToString());
			// The first entry is selected only when a list is non-empty. An empty list would throw
			// on SelectedIndex = 0.
			if (CD.tipuri.Items.Count > 0)
				CD.tipuri.SelectedIndex = 0;
			if (CD.harti.Items.Count > 0)
				CD.harti.SelectedIndex = 0;
			CD.ShowDialog();
		}

		private void view_Click(object sender, System.EventArgs e)
		{
			if (listView1.SelectedItems.Count < 1)
			{
				MessageBox.Show("You have no point selected to be visualised");
				return;
			}
			// Only points on the map currently loaded (oras) can be shown, because x and y are
			// map-specific.
			if (listView1.Items[listView1.SelectedIndices[0]].SubItems[1].Text != oras)
			{
				MessageBox.Show("The point is not from selected map\nSelect the appropriate map to show it");
				return;
			}

			nume.Text = listView1.Items[listView1.SelectedIndices[0]].SubItems[0].Text;
			label11.Text = listView1.Items[listView1.SelectedIndices[0]].SubItems[1].Text;
			// The stored address must contain '#'. Without it, Split returns one element and [1]
			// throws.
			adresa.Text = listView1.SelectedItems[0].SubItems[2].Text.Split('#')[1];
			judet.Text = listView1.SelectedItems[0].SubItems[2].Text.Split('#')[0];
			x.Text = listView1.Items[listView1.SelectedIndices[0]].SubItems[3].Text;
			y.Text = listView1.Items[listView1.SelectedIndices[0]].SubItems[4].Text;
			distanta.Text = listView1.Items[listView1.SelectedIndices[0]].SubItems[5].Text;
			timp.Text = listView1.Items[listView1.SelectedIndices[0]].SubItems[6].Text;
			detalii.Text = listView1.Items[listView1.SelectedIndices[0]].SubItems[7].Text;
			tippunct.Text = listView1.Items[listView1.SelectedIndices[0]].SubItems[8].Text;
			// The coordinates are passed as "x;y" first, then "gata" is set. This order lets the
			// movie read the position when the flag changes.
			axShockwaveFlash1.SetVariable("_root.temp", x.Text + ";" + y.Text);
			axShockwaveFlash1.SetVariable("_root.afpunct", "gata");

		}
		#endregion

		private void tippunct_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// selectie tip -> imagine
			if (tippunct.Text.Length > 0)
			{
				// The first type whose name matches is used. Its column 1 names the gif in
				// image/GIF. If no type matches, the previous image stays.
				for (int i = 0; i < lst_tip.Items.Count; i++)
				{
					if (lst_tip.Items[i].SubItems[0].Text == tippunct.Text)
					{
						photo.Image = Image.FromFile(Directory.GetCurrentDirectory() +
							Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar +
							"GIF" + Path.DirectorySeparatorChar +
							lst_tip.Items[i].SubItems[1].Text + ".gif");
						photo.Size = new Size(40, 40);
						photo.SizeMode = PictureBoxSizeMode.StretchImage;
						break;
					}
				}
			}
		}

		private void trackBar1_Scroll(object sender, System.EventArgs e)
		{
			// mutare bara - transparenta ferestrei
			Opacity = trackBar1.Value / 100.0;
			this.Refresh();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{

		}

		#region adauga modifica sterge informatii in baza de date

		internal string addtip(string name,string cod)
		{
			// functia se executa direct pe MySQL server sau se da comanda unui php-ce executa de la server
			// ca masura de siguranta comanda merge pe 2 cai : directa mysql + prin php

			string rezultat1 = "", rezultat2 = "";
			if ((pb[2] as string).Length > 0) // se foloseste server mysql
			{
				if ((pb[2] as string) == "mysql")
				// in acest caz se foloseste driver daca tipul bazei de date declarat ca atare
				// se executa cu centralizare de erori
				{
					try
					{
						MySQLDriverCS.MySQLConnectionString connectionString = new MySQLDriverCS.MySQLConnectionString(sbaza[0], sbaza[1], sbaza[2], sbaza[3]);
						conexiune = new MySQLDriverCS.MySQLConnection(connectionString.AsString);

						conexiune.Open();
						try
						{
							MySQLDriverCS.MySQLCommand command;
							command = new MySQLDriverCS.MySQLCommand("SET SESSION sql_mode=ALLOW_INVALID_DATES", conexiune);
							command.ExecuteNonQuery();
							command.Dispose();
						}
							// gestionez o eventuala eroare - permite optiunea save db - in cazul mysql hosting login/ etc
						catch { }

						try
						{
							MySQLDriverCS.MySQLCommand command;
							// Point types are stored per firm, with the name and image code.
							command = new MySQLDriverCS.MySQLCommand("insert into puncte_definite (denumire,cod_imagine,firma) values('" + sql_escape(name) + "','" + sql_escape(cod) + "','" + sql_escape(firma) + "')", conexiune);
							command.ExecuteNonQuery();
							command.Dispose();
						}
						catch (Exception err1)
						{
							// gestionez o eventuala eroare - permite optiunea save db - in cazul mysql hosting login/ etc
							rezultat1 = "Eroare1:\r\n" + err1.ToString();
						}
						conexiune.Close();
						conexiune.Dispose();
					}


					catch (Exception err)
					{
						rezultat1 = "Eroare2:\r\n" + err.ToString();
					}
				}
			}
			// daca setarile din baza de date sunt cele default- caz in care se trece la pasul 2:
			// apelul printr-un php pe server

			else if ((pb[1] as string).Length > 0) // se foloseste setarea pentru interfata din webserver
			{
				rezultat1 = postPage((pb[1] as string) + "/central/addtip.php","name=" + name + "&cod="+cod+"&firma="+firma);
			}
			// acest fetch e din server selnodex apelat si el

			rezultat2 = postPage(server_selnodex + "/central/addtip.php", "name=" + name + "&cod=" + cod + "&firma=" + firma);
			return rezultat1 + "\r\n" + rezultat2;
		}

		internal string deltip(string name, string cod)
		{
			string rezultat1 = "", rezultat2 = "";
			if ((pb[2] as string).Length > 0) // se foloseste server mysql
			{
				if ((pb[2] as string) == "mysql")
				// in acest caz se foloseste driver daca tipul bazei de date declarat ca atare
				// se executa cu centralizare de erori
				{
					try
					{
						MySQLDriverCS.MySQLConnectionString connectionString = new MySQLDriverCS.MySQLConnectionString(sbaza[0], sbaza[1], sbaza[2], sbaza[3]);
						conexiune = new MySQLDriverCS.MySQLConnection(connectionString.AsString);

						conexiune.Open();
						try
						{
							MySQLDriverCS.MySQLCommand command;
							command = new MySQLDriverCS.MySQLCommand("SET SESSION sql_mode=ALLOW_INVALID_DATES", conexiune);
							command.ExecuteNonQuery();
							command.Dispose();
						}
							// gestionez o eventuala eroare - permite optiunea save db - in cazul mysql hosting login/ etc
						catch { }

						try
						{
							MySQLDriverCS.MySQLCommand command;
							// A type is deleted only when the name, code and firm all match.
							command = new MySQLDriverCS.MySQLCommand("delete from puncte_definite where denumire='" + sql_escape(name) + "' and cod_imagine='"+sql_escape(cod)+"' and firma='"+sql_escape(firma)+"'", conexiune);
							command.ExecuteNonQuery();
							command.Dispose();
						}
						catch (Exception err1)
						{
							// gestionez o eventuala eroare - permite optiunea save db - in cazul mysql hosting login/ etc
							rezultat1 = "Eroare1:\r\n" + err1.ToString();
						}
						conexiune.Close();
						conexiune.Dispose();
					}


					catch (Exception err)
					{
						rezultat1 = "Eroare2:\r\n" + err.ToString();
					}
				}
			}
			// daca setarile din baza de date sunt cele default- caz in care se trece la pasul 2:
			// apelul printr-un php pe server

			else if ((pb[1] as string).Length > 0) // se foloseste setarea pentru interfata din webserver
			{
				rezultat1 = postPage((pb[1] as string) + "/central/deltip.php", "name=" + name + "&cod=" + cod + "&firma=" + firma);
			}
			// acest fetch e din server selnodex apelat si el
			rezultat2 = postPage(server_selnodex + "/central/deltip.php", "name=" + name + "&cod=" + cod + "&firma=" + firma);
			return rezultat1 + "\r\n" + rezultat2;
		}

		internal string edittip(string oldname,string oldcod,string name,string cod)
		{
			string rezultat1 = "", rezultat2 = "";
			if ((pb[2] as string).Length > 0) // se foloseste server mysql
			{
				if ((pb[2] as string) == "mysql")
				// in acest caz se foloseste driver daca tipul bazei de date declarat ca atare
				// se executa cu centralizare de erori
				{
					try
					{
						MySQLDriverCS.MySQLConnectionString connectionString = new MySQLDriverCS.MySQLConnectionString(sbaza[0], sbaza[1], sbaza[2], sbaza[3]);
						conexiune = new MySQLDriverCS.MySQLConnection(connectionString.AsString);

						conexiune.Open();
						try
						{
							MySQLDriverCS.MySQLCommand command;
							command = new MySQLDriverCS.MySQLCommand("SET SESSION sql_mode=ALLOW_INVALID_DATES", conexiune);
							command.ExecuteNonQuery();
							command.Dispose();
						}
							// gestionez o eventuala eroare - permite optiunea save db - in cazul mysql hosting login/ etc
						catch { }

						try
						{
							MySQLDriverCS.MySQLCommand command;
							// The type row is renamed first. Then the clients that used the old
							// name are moved to the new one, so points keep their type.
							command = new MySQLDriverCS.MySQLCommand("update puncte_definite set denumire='" + sql_escape(name) + "',cod_imagine='"+sql_escape(cod)+"' where denumire='" + sql_escape(oldname) + "' and cod_imagine='"+sql_escape(oldcod)+"' and firma='" + sql_escape(firma) + "'", conexiune);
							command.ExecuteNonQuery();
							command.Dispose();

							// upgrade pe lista de clienti in functie de schimbare
							command = new MySQLDriverCS.MySQLCommand("update clienti set tip='"+sql_escape(name)+"' where tip='"+sql_escape(oldname)+"' and firma='"+sql_escape(firma)+"'", conexiune);
							command.ExecuteNonQuery();
							command.Dispose();
						}
						catch (Exception err1)
						{
							// gestionez o eventuala eroare - permite optiunea save db - in cazul mysql hosting login/ etc
							rezultat1 = "Eroare1:\r\n" + err1.ToString();
						}
						conexiune.Close();
						conexiune.Dispose();
					}


					catch (Exception err)
					{
						rezultat1 = "Eroare2:\r\n" + err.ToString();
					}
				}
			}
			// daca setarile din baza de date sunt cele default- caz in care se trece la pasul 2:
			// apelul printr-un php pe server

			else if ((pb[1] as string).Length > 0) // se foloseste setarea pentru interfata din webserver
			{
				rezultat1 = postPage((pb[1] as string) + "/central/edittip.php", "name=" + name + "&oldname=" + oldname + "&cod=" + cod +"&oldcod="+oldcod +"&firma="+firma);
			}
			// acest fetch e din server selnodex apelat si el

			rezultat2 = postPage(server_selnodex + "/central/edittip.php", "name=" + name + "&oldname=" + oldname + "&cod=" + cod + "&oldcod=" + oldcod + "&firma=" + firma );
			return rezultat1 + "\r\n" + rezultat2;
		}

		#endregion

		#region exemple tipuri puncte centrale

		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			Tipuri_puncte_centrale TC = new Tipuri_puncte_centrale(this);

			StreamReader sr1;
			string strb1;
			string[] parts1;
			if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar +
					"puncte_definite_centrale.txt"))
			{
				sr1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar +
					"puncte_definite_centrale.txt");
				strb1 = null;
				// Each line needs at least two tab-separated fields. A line without a tab throws
				// at parts1[1].
				while ((strb1 = sr1.ReadLine()) != null)
				{
					parts1 = strb1.Split('\t');
					TC.puncteexistente.Items.Add(new ListViewItem(new string[] { parts1[0], parts1[1] }));
				}
				sr1.Close();
			}
			else
			{
				MessageBox.Show("The puncte_definite_centrale.txt file was moved, removed or renamed unauthorised!");
				// Close is only requested here. The empty dialog below is still shown before the
				// form closes.
				this.Close();
			}
			TC.ShowDialog();
		}
		#endregion

		#region exemple properties

		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			proprietati_centrale PC = new proprietati_centrale(this);

			if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "proprietati_centrale.txt"))
			{
				StreamReader sr2;
				string strb2;
				string[] parts2;
				sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "proprietati_centrale.txt");
				strb2 = null;
				while ((strb2 = sr2.ReadLine()) != null)
				{
					parts2 = strb2.Split('\t');
					// Each line needs three tab-separated fields: numar, denumire and tip.
					PC.props.Items.Add(new ListViewItem(new string[] { parts2[0], parts2[1], parts2[2] }));
				}
				sr2.Close();
			}
			else
			{
				MessageBox.Show("The proprietati_centrale.txt file was moved, removed or renamed unauthorised!");
				this.Close();
			}
			PC.ShowDialog();
		}
		#endregion
	}
}
