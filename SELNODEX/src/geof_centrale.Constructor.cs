#define trace

namespace SELNODEX
{
	using System;
	using System.Data;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Web;
    using System.Windows.Forms;
    using GlacialComponents.Controls;
    using Joaqs.UI;
#if (trace)
    using zipuire;
#endif
	using MySQLDriverCS;
	
	public partial class geof_centrale : System.Windows.Forms.Form
	{
			
		public geof_centrale(string upf,string frm)
		{
			InitializeComponent();
			setlanguage(0,"","");
			this.upsloggeofpuncte=upf;
			this.firma=frm;
			string[] up=upsloggeofpuncte.Split('\t');
			comboBox1.Text="Area";
			if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing_centrale")==false)Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing_centrale");
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"fencing.swf")==true)
			{
			axShockwaveFlash1.LoadMovie(0, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"fencing.swf");
			}
			else{
				MessageBox.Show("The fencing.swf file was moved, removed or renamed unauthorised!");
				Close();
				return;
			}
			cbx_harta.Items.Clear();
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"harti.txt")==true)
			{
			System.IO.StreamReader sr_harti=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"harti.txt");						
			string iL_harti=null;
			while((iL_harti=sr_harti.ReadLine())!=null)cbx_harta.Items.Add(iL_harti);
			sr_harti.Close();
			}
			else
			{
				MessageBox.Show("The harti.txt file was moved, removed or renamed unauthorised!");
				Close();
				return;
			}

			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"zone.txt")==true)
			{
				System.IO.StreamReader sdri=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"zone.txt");						
				string i_L=null;
				while((i_L=sdri.ReadLine())!=null)cbx_harta.Items.Add(i_L);
				sdri.Close();
			}
			else
			{
				MessageBox.Show("The zone.txt file was moved, removed or renamed unauthorised!");
				Close();
				return;
			}

			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini.txt")==true)
			{
			System.IO.StreamReader sr_m=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini.txt");						
			string iL_m=null;
			while((iL_m=sr_m.ReadLine())!=null)cbx_masina.Items.Add(iL_m);
			sr_m.Close();
			}
			else
			{
				MessageBox.Show("the masini.txt file was moved, removed or renamed unauthorised!");
			}
			
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"pb.txt")==true)
			{
			System.IO.StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"pb.txt");						
			string iL=null;
			while((iL=sr.ReadLine())!=null)
				{
				if(iL.IndexOf("PATH:")==0 && iL.Length>5+5)pb[0]=iL.Substring(5);
				if(iL.IndexOf("SITE:")==0 && iL.Length>5+5)pb[1]=iL.Substring(5);
				if(iL.IndexOf("TIPB:")==0 && iL.Length>5+2)pb[2]=iL.Substring(5).ToLower().Trim();
				
				if(iL.IndexOf("HOST:")==0 && iL.Length>5+0)sbaza[0]=iL.Substring(5);
				if(iL.IndexOf("BAZA:")==0 && iL.Length>5+0)sbaza[1]=iL.Substring(5);
				if(iL.IndexOf("USER:")==0 && iL.Length>5+0)sbaza[2]=iL.Substring(5);
				if(iL.IndexOf("PASS:")==0 && iL.Length>5+0)sbaza[3]=iL.Substring(5);
				}
			sr.Close();
			}
			else
			{
				MessageBox.Show("The pb.txt file was moved, removed or renamed unauthorised!");
				Close();
				return;
			}
			if(pb[2].Length>0)
			{
			if(pb[2]=="mysql")
				{
				try{
					string firma_sql=(firma==null?"":firma).Replace("\\","\\\\").Replace("'","''");

					conexiune=new MySQLDriverCS.MySQLConnection(new MySQLDriverCS.MySQLConnectionString(sbaza[0],sbaza[1],sbaza[2],sbaza[3]).AsString);
					conexiune.Open();
					try{MySQLDriverCS.MySQLCommand commandgps=new MySQLDriverCS.MySQLCommand("SET SESSION sql_mode=ALLOW_INVALID_DATES",conexiune);commandgps.ExecuteNonQuery();commandgps.Dispose();}catch{}	


					try
					{
						System.IO.StreamWriter sw=System.IO.File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt");
						MySQLDriverCS.MySQLCommand mysqlDataCommand=new MySQLDriverCS.MySQLCommand("select distinct denumire,harta,adresa,x,y,d,t,detalii,tip,lat,lon,P1,P2,P3,P4,P5,P6,P7,P8,P9,P10 from clienti where firma='"+firma_sql+"' order by denumire",conexiune);
						MySQLDriverCS.MySQLDataReader mysqlDataReader=mysqlDataCommand.ExecuteReaderEx();
						while(mysqlDataReader.Read())
						{
							sw.WriteLine(mysqlDataReader.GetString(0)+"\t"+mysqlDataReader.GetString(1)+"\t"+mysqlDataReader.GetString(2)+"\t"+mysqlDataReader.GetString(3)+"\t"+mysqlDataReader.GetString(4)+"\t"+mysqlDataReader.GetString(5)+"\t"+mysqlDataReader.GetString(6)+"\t"+mysqlDataReader.GetString(7)+"\t"+mysqlDataReader.GetString(8)+"\t"+mysqlDataReader.GetString(9)+"\t"+mysqlDataReader.GetString(10)+"\t"+mysqlDataReader.GetString(11)+"\t"+mysqlDataReader.GetString(12)+"\t"+mysqlDataReader.GetString(13)+"\t"+mysqlDataReader.GetString(14)+"\t"+mysqlDataReader.GetString(15)+"\t"+mysqlDataReader.GetString(16)+"\t"+mysqlDataReader.GetString(17)+"\t"+mysqlDataReader.GetString(18)+"\t"+mysqlDataReader.GetString(19)+"\t"+mysqlDataReader.GetString(20));
							sw.Flush();
						}
						mysqlDataReader.Close();
						mysqlDataCommand.Dispose();
						sw.Close();
					}
					catch(System.Exception cpm){MessageBox.Show("Eroare1:\r\n"+cpm.ToString());}




					try
					{
						System.IO.StreamWriter sw=System.IO.File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt");
						MySQLDriverCS.MySQLCommand mysqlDataCommand=new MySQLDriverCS.MySQLCommand("select distinct numar,denumire,tip from proprietati where firma='"+firma_sql+"' order by denumire",conexiune);
						MySQLDriverCS.MySQLDataReader mysqlDataReader=mysqlDataCommand.ExecuteReaderEx();
						while(mysqlDataReader.Read())
						{
							sw.WriteLine(mysqlDataReader.GetString(0)+"\t"+mysqlDataReader.GetString(1)+"\t"+mysqlDataReader.GetString(2));
							sw.Flush();
						}
						mysqlDataReader.Close();
						mysqlDataCommand.Dispose();
						sw.Close();
					}
					catch(System.Exception cpm){MessageBox.Show("Eroare1:\r\n"+cpm.ToString());}


					try
					{
						System.IO.StreamWriter sw=System.IO.File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite_centrale.txt");
						MySQLDriverCS.MySQLCommand mysqlDataCommand=new MySQLDriverCS.MySQLCommand("select distinct denumire,cod_imagine from puncte_definite where firma='"+firma_sql+"' order by denumire",conexiune);
						MySQLDriverCS.MySQLDataReader mysqlDataReader=mysqlDataCommand.ExecuteReaderEx();
						while(mysqlDataReader.Read())
						{
							sw.WriteLine(mysqlDataReader.GetString(0)+"\t"+mysqlDataReader.GetString(1));
							sw.Flush();
						}
						mysqlDataReader.Close();
						mysqlDataCommand.Dispose();
						sw.Close();
					}
					catch(System.Exception cpm){MessageBox.Show("Eroare1:\r\n"+cpm.ToString());}	

					
					
					try
					{
						System.IO.StreamWriter sw=System.IO.File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"grupuri_centrale.txt");
						MySQLDriverCS.MySQLCommand mysqlDataCommand=new MySQLDriverCS.MySQLCommand("select distinct denumire from grupuri where firma='"+firma_sql+"' order by denumire",conexiune);
						MySQLDriverCS.MySQLDataReader mysqlDataReader=mysqlDataCommand.ExecuteReaderEx();
						while(mysqlDataReader.Read())
						{
							sw.WriteLine(mysqlDataReader.GetString(0)+"\t");
							sw.Flush();
						}
						mysqlDataReader.Close();
						mysqlDataCommand.Dispose();
						sw.Close();
					}
					catch(System.Exception cpm){MessageBox.Show("Eroare1:\r\n"+cpm.ToString());}	




					try
					{
						System.IO.StreamWriter sw=System.IO.File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"programe_centrale.txt");
						MySQLDriverCS.MySQLCommand mysqlDataCommand=new MySQLDriverCS.MySQLCommand("select distinct denumire from programe where firma='"+firma_sql+"' order by denumire",conexiune);
						MySQLDriverCS.MySQLDataReader mysqlDataReader=mysqlDataCommand.ExecuteReaderEx();
						while(mysqlDataReader.Read())
						{
							sw.WriteLine(mysqlDataReader.GetString(0)+"\t");
							sw.Flush();
						}
						mysqlDataReader.Close();
						mysqlDataCommand.Dispose();
						sw.Close();
					}
					catch(System.Exception cpm){MessageBox.Show("Eroare1:\r\n"+cpm.ToString());}
					
					
					try
					{
						System.IO.StreamWriter sw=System.IO.File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"geozone_centrale.txt");
						MySQLDriverCS.MySQLCommand mysqlDataCommand=new MySQLDriverCS.MySQLCommand("select distinct denumire,harta,tip from geozone where firma='"+firma_sql+"' order by denumire",conexiune);
						MySQLDriverCS.MySQLDataReader mysqlDataReader=mysqlDataCommand.ExecuteReaderEx();
						while(mysqlDataReader.Read())
						{
							sw.WriteLine(mysqlDataReader.GetString(0)+"\t"+mysqlDataReader.GetString(1)+"\t"+mysqlDataReader.GetString(2));
							sw.Flush();
						}
						mysqlDataReader.Close();
						mysqlDataCommand.Dispose();
						sw.Close();
					}
					catch(System.Exception cpm){MessageBox.Show("Eroare1:\r\n"+cpm.ToString());}
					


					conexiune.Close();
					conexiune.Dispose();
					}
				catch(System.Exception cpm){MessageBox.Show("Eroare2:\r\n"+cpm.ToString());}	
				}
			}
			else
			{

			string user_url=Uri.EscapeDataString(up[0]);
			string pass_url=Uri.EscapeDataString(up[1]);
			string firma_url=Uri.EscapeDataString(firma==null?"":firma);
			try{
			if(pb[1].Length>0)//fara baza de date
				{

				WebClient wsll5=new WebClient();wsll5.DownloadFile(pb[1]+"/central/getclienti.php?user="+user_url+"&pass="+pass_url+"&firma="+firma_url, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt");
				WebClient wsll6=new WebClient();wsll6.DownloadFile(pb[1]+"/central/getprop.php?user="+user_url+"&pass="+pass_url+"&firma="+firma_url, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt");
				WebClient wsll7=new WebClient();wsll7.DownloadFile(pb[1]+"/central/getpunctedef.php?user="+user_url+"&pass="+pass_url+"&firma="+firma_url, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite_centrale.txt");
				WebClient wsll8=new WebClient();wsll8.DownloadFile(pb[1]+"/central/getgrupuri.php?user="+user_url+"&pass="+pass_url+"&firma="+firma_url, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"grupuri_centrale.txt");
				WebClient wsll9=new WebClient();wsll9.DownloadFile(pb[1]+"/central/getgeozone.php?user="+user_url+"&pass="+pass_url+"&firma="+firma_url, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"geozone_centrale.txt");
				WebClient wsll10=new WebClient();wsll10.DownloadFile(pb[1]+"/central/getprograme.php?user="+user_url+"&pass="+pass_url+"&firma="+firma_url, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"programe_centrale.txt");			
	
				}
				else
				{
				WebClient wsll5=new WebClient();wsll5.DownloadFile(server_selnodex+"/central/getclienti.php?user="+user_url+"&pass="+pass_url+"&firma="+firma_url, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt");
				WebClient wsll6=new WebClient();wsll6.DownloadFile(server_selnodex+"/central/getprop.php?user="+user_url+"&pass="+pass_url+"&firma="+firma_url, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt");					
				WebClient wsll7=new WebClient();wsll7.DownloadFile(server_selnodex+"/central/getpunctedef.php?user="+user_url+"&pass="+pass_url+"&firma="+firma_url, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite_centrale.txt");
				WebClient wsll9d=new WebClient();wsll9d.DownloadFile(server_selnodex+"/central/getgeozone.php?user="+user_url+"&pass="+pass_url+"&firma="+firma_url, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"geozone_centrale.txt");
				WebClient wsll8=new WebClient();wsll8.DownloadFile(server_selnodex+"/central/getgrupuri.php?user="+user_url+"&pass="+pass_url+"&firma="+firma_url, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"grupuri_centrale.txt");
				WebClient wsll10=new WebClient();wsll10.DownloadFile(server_selnodex+"/central/getprograme.php?user="+user_url+"&pass="+pass_url+"&firma="+firma_url, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"programe_centrale.txt");			
				}
			}
			catch(System.Exception cpm){MessageBox.Show("Eroare2:\r\n"+cpm.ToString());}
			}


			lst_tip.Items.Clear();
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite_centrale.txt")==true)
			{
			System.IO.StreamReader sr_puncte_predef=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite_centrale.txt");						
			string iTL_puncte_predef=null;
			while((iTL_puncte_predef=sr_puncte_predef.ReadLine())!=null)
				{
					string[] ii_puncte_predef =iTL_puncte_predef.Split('\t');
					lst_tip.Items.Add(new ListViewItem(new string[]{ii_puncte_predef[0],ii_puncte_predef[1]}));
				}
			sr_puncte_predef.Close();
			}
			else
			{
				File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite_centrale.txt");
			}
			for(int i=0;i<lst_tip.Items.Count;i++)lst_tip.Items[i].Checked=false;
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt")==true)
			{
			System.IO.StreamReader sr_prop=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt");
			string iTL_prop=null;
			while((iTL_prop=sr_prop.ReadLine())!=null)
				{
					string[] ii_prop =iTL_prop.Split('\t');
					if(ii_prop.Length>1 && ii_prop[1].ToLower()=="capturat")
					{
						icapturat=int.Parse(ii_prop[0].Substring(1));
						break;
					}
				}
			sr_prop.Close();
			}


			if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+"central_points")==false)Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+"central_points");
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"grupuri_centrale.txt")==true)
			{
			System.IO.StreamReader sr_gp=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"grupuri_centrale.txt");						
			string iTL_gp=null;
			while((iTL_gp=sr_gp.ReadLine())!=null)
				{
					string[] ii_gp =iTL_gp.Split('\t');
					lst_grup.Items.Add(new ListViewItem(new string[]{ii_gp[0],""}));
				}
			sr_gp.Close();
			}

			if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+"programe_centrale")==false)Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+"programe_centrale");
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"programe_centrale.txt")==true)
			{
			System.IO.StreamReader sr_prog=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"programe_centrale.txt");						
			string iTL_prog=null;
			while((iTL_prog=sr_prog.ReadLine())!=null)
				{
					string[] ii_prog =iTL_prog.Split('\t');
					lst_prog.Items.Add(new ListViewItem(new string[]{ii_prog[0],""}));
				}
			sr_prog.Close();
			}
		}
		

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
}
}
