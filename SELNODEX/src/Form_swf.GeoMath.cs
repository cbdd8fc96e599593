/*
 * Holds the form's geometry and geofencing helpers: conversions between packed degree-minute
 * strings, arc-seconds, radians and readable text, a map-sheet naming scheme with its inverse,
 * distance and rotate-translate transforms, and a small HTTP client. The three geofence checks
 * read name/folder entries from a list file in the working directory's geofencing folder. Each
 * check projects the position with xy_from_latlon and tests it against each entry's image.
 * ProcessDirectory walks a directory tree and appends what it finds to the class fields georeze,
 * georezeh and georezehdet. getPage takes its proxy settings from the fields sproxy, sport, suser
 * and spass and turns failures into a small HTML page instead of throwing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Net;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for Form_swf.
	/// </summary>
	public partial class Form_swf : System.Windows.Forms.Form
	{
		/// <summary>
		/// Lists files with extension tip in targetDirectory, then recurses into every
		/// subdirectory, so a folder's files are handled before its subfolders. Only tip "mas" does
		/// anything; files of other extensions are skipped. Results are only appended to the class
		/// fields, each group prefixed by ';' or '~', so a caller sees everything added since those
		/// fields were last set.
		/// </summary>
		public void ProcessDirectory(string targetDirectory, string tip, string masina) {
			// Process the list of files found in the directory.
			string nume="";
			string georeh="";
			string georehdet="";
			
			System.IO.DirectoryInfo di=new System.IO.DirectoryInfo(targetDirectory);
			
			System.IO.FileInfo[] fileEntries = di.GetFiles("*."+tip);
			for(int kk=0; kk<fileEntries.Length; kk++){
				System.IO.FileInfo fileName = fileEntries[kk];
				
				switch(tip){
					case "mas":
							System.IO.StreamReader sr=System.IO.File.OpenText(Convert.ToString(fileName.Directory)+System.IO.Path.DirectorySeparatorChar+fileName.Name);
							string input;
							bool gasit=false;
							while((input=sr.ReadLine())!=null) {
								// A line matches when its first tab-separated field equals masina
								// exactly, case included. Every matching line appends the .tif
								// path again, so one file can add the same path more than once.
								if(input.Split('\t')[0]==masina) {
									nume+=";"+Convert.ToString(fileName.Directory)+System.IO.Path.DirectorySeparatorChar+fileName.Name.Replace(".mas",".tif");
									gasit=true;
								}
							}
							sr.Close();
							// Drops the leading ';' left by the first append, so nume holds a
							// plain ';'-joined list for this directory.
							if(nume.Length>1 && nume.Substring(0,1)==";") nume=nume.Substring(1);
						
							if(gasit) {
								// The .txt with the same base name supplies one line. The text
								// after its last ';' goes to georeh, and the whole line, which can
								// hold ';', goes to georehdet joined by '~'.
								sr=System.IO.File.OpenText(Convert.ToString(fileName.Directory)+System.IO.Path.DirectorySeparatorChar+fileName.Name.Replace(".mas",".txt"));
								input=sr.ReadLine();
								georeh+=";"+input.Substring(input.LastIndexOf(";")+1);
								georehdet+="~"+input;
								sr.Close();
								// Both strings lose their leading separator together, so their
								// entries stay paired one to one.
								if(georeh.Length>1 && georeh.Substring(0,1)==";") {
									georeh=georeh.Substring(1);
									georehdet=georehdet.Substring(1);
								}
							}
					break;
					default:
					break;
				}
			}
			// Each directory with a match adds its own group, so the fields grow one ';' or '~'
			// group per such directory, in depth-first order.
			if(nume.Length>0) georeze+=";"+nume;
			if(georeh.Length>0) {
				georezeh+=";"+georeh;
				georezehdet+="~"+georehdet;
			}
         
			// Recurse into subdirectories of this directory.
			string[] subdirectoryEntries = System.IO.Directory.GetDirectories(targetDirectory);
			foreach(string subdirectory in subdirectoryEntries) ProcessDirectory(subdirectory,tip,masina);
		}

		/// <summary>
		/// Returns the ';'-joined name/folder entries whose image is non-black at the position
		/// lati, longi. Every line of geocar.txt counts here, whatever its first field; ingeofcar
		/// is the variant that filters on it. A missing geocar.txt shows a message box and returns
		/// an empty string.
		/// </summary>
		internal string ingeof(double lati, double longi){
			string rez="";
			string temp="";
			
			System.IO.StreamReader sr;
			
			if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+"geocar.txt")) {
				sr=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+"geocar.txt");
				string input2;
				string []temp2;
				// Each line needs a tab, because its second field is a ';' list of entries that
				// are gathered into temp as a tab-joined list without repeats.
				while((input2=sr.ReadLine())!=null) {
					temp2=input2.Split('\t');
					// Each zone entry is written as name/folder. Deduplication compares whole
					// entries with the ones already collected.
					foreach(string st in temp2[1].Split(';')) if(Array.IndexOf(("\t"+temp).Split('\t'),st)<0) {
						temp+=(temp.Length>0 ? "\t" : "")+st;
					}
				}
				sr.Close();
			}
			else {
				MessageBox.Show("the geocar.txt file was moved, removed or renamed unauthorised!");
				return "";
			}
				
			if(temp.Length>0) {
				string[] temp1=temp.Split('\t');
				System.Drawing.Bitmap b=null;
				for(int k=0;k<temp1.Length;k++){
					
					string [] temp2=temp1[k].Split('/');
					// Only the first line of name.txt in the entry's folder is read. The part
					// after its last ';' must hold three comma-separated numbers x,y,z, parsed in
					// the current culture's number format.
					sr=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing" +System.IO.Path.DirectorySeparatorChar+temp2[1]+System.IO.Path.DirectorySeparatorChar+temp2[0]+".txt");
					string input2=sr.ReadLine();
					sr.Close();
					string input=input2.Substring(input2.LastIndexOf(";")+1);
					string [] temp22=input.Split(',');
					
					// The entry covers a square of ±300 around (x, y), scaled by
					// 256/2^((z−100)/2). For z = 100 the scale is 256, so x = 1000 gives xmin =
					// 700·256 = 179200 and xmax = 1300·256 = 332800; z = 102 halves the scale to
					// 128.
					double xmin=(double.Parse(temp22[0])-300)*(Convert.ToDouble(256)/Math.Pow(2,Convert.ToDouble(Decimal.Parse(temp22[2])-Convert.ToDecimal(100))/2));
					double xmax=(double.Parse(temp22[0])+300)*(Convert.ToDouble(256)/Math.Pow(2,Convert.ToDouble(Decimal.Parse(temp22[2])-Convert.ToDecimal(100))/2));
					double ymin=(double.Parse(temp22[1])-300)*(Convert.ToDouble(256)/Math.Pow(2,Convert.ToDouble(Decimal.Parse(temp22[2])-Convert.ToDecimal(100))/2));
					double ymax=(double.Parse(temp22[1])+300)*(Convert.ToDouble(256)/Math.Pow(2,Convert.ToDouble(Decimal.Parse(temp22[2])-Convert.ToDecimal(100))/2));
					
					// The folder part of the entry is passed as the zone argument of
					// xy_from_latlon.
					double[] punct_necunoscut=xy_from_latlon(temp2[1],lati,longi);
					
					// Half-open bounds keep the pixel index below 1200: a point at xmin maps to
					// column 0, one at the middle to column 600, and xmax itself is excluded.
					// Points outside the square never open the image.
					if(punct_necunoscut[0]>=xmin && punct_necunoscut[0]<xmax && punct_necunoscut[1]>=ymin && punct_necunoscut[1]<ymax) {
						b=new System.Drawing.Bitmap(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing" +System.IO.Path.DirectorySeparatorChar+temp2[1]+System.IO.Path.DirectorySeparatorChar+temp2[0]+".tif");
						// The square is mapped onto a 1200 by 1200 pixel grid with row 0 at ymin,
						// so the image must be at least that size or GetPixel throws. A pixel with
						// R, G and B all 0 leaves the entry out; any other colour adds it.
						if(b.GetPixel(Convert.ToInt32(Math.Floor((punct_necunoscut[0]-xmin)*Convert.ToDouble(1200)/(xmax-xmin))),Convert.ToInt32(Math.Floor((punct_necunoscut[1]-ymin)*Convert.ToDouble(1200)/(ymax-ymin)))).R==Convert.ToByte(0) && b.GetPixel(Convert.ToInt32(Math.Floor((punct_necunoscut[0]-xmin)*Convert.ToDouble(1200)/(xmax-xmin))),Convert.ToInt32(Math.Floor((punct_necunoscut[1]-ymin)*Convert.ToDouble(1200)/(ymax-ymin)))).G==Convert.ToByte(0) && b.GetPixel(Convert.ToInt32(Math.Floor((punct_necunoscut[0]-xmin)*Convert.ToDouble(1200)/(xmax-xmin))),Convert.ToInt32(Math.Floor((punct_necunoscut[1]-ymin)*Convert.ToDouble(1200)/(ymax-ymin)))).B==Convert.ToByte(0)) {
						} else {
							rez+=(rez.Length>0 ? ";" : "")+temp1[k];
						}
						// Disposing right after each test releases the .tif, which a Bitmap keeps
						// locked while it is alive.
						b.Dispose();
						b=null;
					}					
				}
			}
			return rez;
		}

		/// <summary>
		/// Runs the same test as ingeof, but reads its entries from geodisp.txt and joins the
		/// matching entries with tabs instead of ';'.
		/// </summary>
		internal string ingeofd(double lati, double longi){
			string rez="";
			string temp="";
			
			System.IO.StreamReader sr;
			
			if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+"geodisp.txt")) {
				sr=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+"geodisp.txt");
				string input2;
				string []temp2;
				while((input2=sr.ReadLine())!=null) {
					temp2=input2.Split('\t');
					// The leading tab in the search list yields an empty first element. Empty
					// items from doubled or trailing ';' therefore look already present and are
					// never added.
					foreach(string st in temp2[1].Split(';')) if(Array.IndexOf(("\t"+temp).Split('\t'),st)<0) {
						temp+=(temp.Length>0 ? "\t" : "")+st;
					}
				}
				sr.Close();
			}
			else {
				MessageBox.Show("the geodisp.txt file was moved, removed or renamed unauthorised!");
				return "";
			}
				
			if(temp.Length>0) {
				string[] temp1=temp.Split('\t');
				System.Drawing.Bitmap b=null;
				for(int k=0;k<temp1.Length;k++){
					
					string [] temp2=temp1[k].Split('/');
					sr=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing" +System.IO.Path.DirectorySeparatorChar+temp2[1]+System.IO.Path.DirectorySeparatorChar+temp2[0]+".txt");
					string input2=sr.ReadLine();
					sr.Close();
					string input=input2.Substring(input2.LastIndexOf(";")+1);
					string [] temp22=input.Split(',');
					
					double xmin=(double.Parse(temp22[0])-300)*(Convert.ToDouble(256)/Math.Pow(2,Convert.ToDouble(Decimal.Parse(temp22[2])-Convert.ToDecimal(100))/2));
					double xmax=(double.Parse(temp22[0])+300)*(Convert.ToDouble(256)/Math.Pow(2,Convert.ToDouble(Decimal.Parse(temp22[2])-Convert.ToDecimal(100))/2));
					double ymin=(double.Parse(temp22[1])-300)*(Convert.ToDouble(256)/Math.Pow(2,Convert.ToDouble(Decimal.Parse(temp22[2])-Convert.ToDecimal(100))/2));
					double ymax=(double.Parse(temp22[1])+300)*(Convert.ToDouble(256)/Math.Pow(2,Convert.ToDouble(Decimal.Parse(temp22[2])-Convert.ToDecimal(100))/2));
					
					double[] punct_necunoscut=xy_from_latlon(temp2[1],lati,longi);
					
					if(punct_necunoscut[0]>=xmin && punct_necunoscut[0]<xmax && punct_necunoscut[1]>=ymin && punct_necunoscut[1]<ymax) {
						b=new System.Drawing.Bitmap(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing" +System.IO.Path.DirectorySeparatorChar+temp2[1]+System.IO.Path.DirectorySeparatorChar+temp2[0]+".tif");
						if(b.GetPixel(Convert.ToInt32(Math.Floor((punct_necunoscut[0]-xmin)*Convert.ToDouble(1200)/(xmax-xmin))),Convert.ToInt32(Math.Floor((punct_necunoscut[1]-ymin)*Convert.ToDouble(1200)/(ymax-ymin)))).R==Convert.ToByte(0) && b.GetPixel(Convert.ToInt32(Math.Floor((punct_necunoscut[0]-xmin)*Convert.ToDouble(1200)/(xmax-xmin))),Convert.ToInt32(Math.Floor((punct_necunoscut[1]-ymin)*Convert.ToDouble(1200)/(ymax-ymin)))).G==Convert.ToByte(0) && b.GetPixel(Convert.ToInt32(Math.Floor((punct_necunoscut[0]-xmin)*Convert.ToDouble(1200)/(xmax-xmin))),Convert.ToInt32(Math.Floor((punct_necunoscut[1]-ymin)*Convert.ToDouble(1200)/(ymax-ymin)))).B==Convert.ToByte(0)) {
						} else {
							rez+=(rez.Length>0 ? "\t" : "")+temp1[k];
						}
						b.Dispose();
						b=null;
					}					
				}
			}
			return rez;
		}
		
		/// <summary>
		/// Runs the same test as ingeof, limited to geocar.txt lines whose first field equals car,
		/// ignoring case. Each hit goes on its own line as its index in the deduplicated entry
		/// list, a tab and the entry, e.g. "2\tname/folder".
		/// </summary>
		internal string ingeofcar(double lati, double longi, string car){
			string rez="";
			string temp="";
			
			System.IO.StreamReader sr;
			
			if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+"geocar.txt")) {
				sr=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+"geocar.txt");
				string input2;
				string []temp2;
				while((input2=sr.ReadLine())!=null) {
					temp2=input2.Split('\t');
					if(temp2[0].ToLower()==car.ToLower()) foreach(string st in temp2[1].Split(';')) if(Array.IndexOf(("\t"+temp).Split('\t'),st)<0) {
						temp+=(temp.Length>0 ? "\t" : "")+st;
					}
				}
				sr.Close();
			}
			else {
				MessageBox.Show("the geocar.txt file was moved, removed or renamed unauthorised!");
				return "";
			}				
		
			if(temp.Length>0) {
				string[] temp1=temp.Split('\t');
				System.Drawing.Bitmap b=null;
				for(int k=0;k<temp1.Length;k++){
					
					string [] temp2=temp1[k].Split('/');
					sr=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing" +System.IO.Path.DirectorySeparatorChar+temp2[1]+System.IO.Path.DirectorySeparatorChar+temp2[0]+".txt");
					string input2=sr.ReadLine();
					sr.Close();
					string input=input2.Substring(input2.LastIndexOf(";")+1);
					string [] temp22=input.Split(',');
					
					double xmin=(double.Parse(temp22[0])-300)*(Convert.ToDouble(256)/Math.Pow(2,Convert.ToDouble(Decimal.Parse(temp22[2])-Convert.ToDecimal(100))/2));
					double xmax=(double.Parse(temp22[0])+300)*(Convert.ToDouble(256)/Math.Pow(2,Convert.ToDouble(Decimal.Parse(temp22[2])-Convert.ToDecimal(100))/2));
					double ymin=(double.Parse(temp22[1])-300)*(Convert.ToDouble(256)/Math.Pow(2,Convert.ToDouble(Decimal.Parse(temp22[2])-Convert.ToDecimal(100))/2));
					double ymax=(double.Parse(temp22[1])+300)*(Convert.ToDouble(256)/Math.Pow(2,Convert.ToDouble(Decimal.Parse(temp22[2])-Convert.ToDecimal(100))/2));
					
					double[] punct_necunoscut=xy_from_latlon(temp2[1],lati,longi);
					
					if(punct_necunoscut[0]>=xmin && punct_necunoscut[0]<xmax && punct_necunoscut[1]>=ymin && punct_necunoscut[1]<ymax) {
						b=new System.Drawing.Bitmap(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing" +System.IO.Path.DirectorySeparatorChar+temp2[1]+System.IO.Path.DirectorySeparatorChar+temp2[0]+".tif");
						if(b.GetPixel(Convert.ToInt32(Math.Floor((punct_necunoscut[0]-xmin)*Convert.ToDouble(1200)/(xmax-xmin))),Convert.ToInt32(Math.Floor((punct_necunoscut[1]-ymin)*Convert.ToDouble(1200)/(ymax-ymin)))).R==Convert.ToByte(0) && b.GetPixel(Convert.ToInt32(Math.Floor((punct_necunoscut[0]-xmin)*Convert.ToDouble(1200)/(xmax-xmin))),Convert.ToInt32(Math.Floor((punct_necunoscut[1]-ymin)*Convert.ToDouble(1200)/(ymax-ymin)))).G==Convert.ToByte(0) && b.GetPixel(Convert.ToInt32(Math.Floor((punct_necunoscut[0]-xmin)*Convert.ToDouble(1200)/(xmax-xmin))),Convert.ToInt32(Math.Floor((punct_necunoscut[1]-ymin)*Convert.ToDouble(1200)/(ymax-ymin)))).B==Convert.ToByte(0)) {
						} else {
							// k counts every collected entry, including those outside the square
							// or on black pixels, so the reported indices can skip numbers.
							rez+=(rez.Length>0 ? "\n" : "")+k.ToString()+"\t"+temp1[k];
						}
						b.Dispose();
						b=null;
					}					
				}
			}
			return rez;
		}
		
		/// <summary>
		/// Sends url as a GET when payload is null and as a form POST otherwise. The body is
		/// decoded as ASCII, so bytes above 127 come back as '?'. Any exception becomes an HTML
		/// page with the shortened error text, so callers get a string either way.
		/// </summary>
		public string getPage(string url,string payload) {
			WebResponse response = null;
			// The result of interrogating the website.
			string result="";
		
			try {
				// This is a process-wide setting, so it also applies to every later request in the
				// program, not just this one.
				ServicePointManager.Expect100Continue=false;
				WebRequest req = WebRequest.Create(url);
				
				// A proxy is set only when both host and port are given. If sport is not an
				// integer, Int32.Parse throws and the caller receives the error page.
				if(sproxy.Length>0 && sport.Length>0) {
					req.Proxy=new WebProxy(sproxy,Int32.Parse(sport));
				}
				// Credentials start as the current user's default credentials and are replaced
				// only when both user name and password are set.
				req.Proxy.Credentials=CredentialCache.DefaultCredentials;
				if(suser.Length>0 && spass.Length>0) {
					req.Proxy.Credentials=new NetworkCredential(suser,spass);
				}
				
				req.ContentType="application/x-www-form-urlencoded";
				
				StringBuilder sb = new StringBuilder();
				char[] enCodeChar = new char[] { '?', '=', '&' };
				byte[] encodeBytes = null;
				int lastPos;
				int encPos;
			
				// Each piece between '?', '=' and '&' is URL-encoded while the separators stay
				// literal, which keeps the key=value structure: "q=a b&x=1" becomes "q=a+b&x=1".
				// An empty string still sends a POST, with no body.
				if (payload != null)
				{
					req.Method = "POST";
					lastPos = 0;
					while (lastPos < payload.Length)
					{
						encPos = payload.IndexOfAny(enCodeChar, lastPos);
						if (encPos == -1)
						{
							sb.Append(HttpUtility.UrlEncode(payload.Substring(lastPos, payload.Length - lastPos)));
							break;
						}
						else
						{
							sb.Append(HttpUtility.UrlEncode(payload.Substring(lastPos, encPos - lastPos)));
							sb.Append(payload.Substring(encPos, 1));
							lastPos = encPos + 1;
						}
					}
			
					// ContentLength comes from the UTF-8 byte count, which can exceed the
					// character count. It must be set before GetRequestStream is called.
					encodeBytes = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
					req.ContentLength = encodeBytes.Length;
			
					System.IO.Stream newStream = req.GetRequestStream();
					newStream.Write(encodeBytes, 0, encodeBytes.Length);
					newStream.Close();
			
				}
				else
				{
					req.ContentLength = 0;
				}
				
				response = req.GetResponse();
				
				// Get the stream containing all content returned.
				System.IO.Stream istream = response.GetResponseStream();
				Encoding encode = Encoding.GetEncoding("ascii");
				
				// Open the stream using a StreamReader for easy access.
				System.IO.StreamReader sr = new System.IO.StreamReader(istream,encode);
				
				// Buffer size
				char[] cc=new char[256];//array de caractere
				
				// Read the stream a buffer at a time.
				int count = sr.Read(cc, 0, 256);
				
				// Chunks of up to 256 characters are appended until Read returns 0 at the end of
				// the stream.
				while(count>0){
					String str = new String(cc, 0, count);
					result+=str;
                
					count = sr.Read(cc,0,256);
				}
			}
			catch (Exception ex) {
				// Cuts the path between the last " in " and the last backslash, keeping only the
				// file name: "at M() in C:\src\app\F.cs" becomes "at M() in F.cs". If either mark
				// is missing, or they are out of order, the text is kept whole.
				string err=ex.ToString();
				int inPos=err.LastIndexOf(" in ");
				int slashPos=err.LastIndexOf("\\");
				string rez=(inPos>=0 && slashPos>=inPos+4 ? err.Remove(inPos+4,slashPos-inPos-3) : err);
				result="<html><body>\r\n"+rez+"\r\nEroare de transmisie</body></html>";
			}
			finally {
				// Close the response to free resources
				if (response != null) {
					response.Close();
				}
			}
            
			return result;
		}
		
		/// <summary>
		/// Converts a packed string of degrees·1000000 plus minutes·10000 into signed arc-seconds.
		/// For "45301234", 45 degrees and 30.1234 minutes give 45·3600 + 30.1234·60 = 163807.404.
		/// The sign comes from the whole number, so "-45301234" gives −163807.404.
		/// </summary>
		internal double ll_s(string ll){
			double max=Double.Parse(ll);
			double semn=(max>=0 ? 1 : -1);
			max=Math.Abs(max);
			
			double sg=Math.Floor(max/1000000);
			double sm=(max-sg*1000000)/10000;
			
			return (Convert.ToDouble(semn)*(sg*3600+sm*60));
		}
				
		/// <summary>
		/// Formats a duration in seconds, leaving out leading zero units but keeping inner ones.
		/// 90061 gives "1d 1h 1m 1s" and 3605 gives "1h 0m 5s"; fractions are dropped, so 59.9
		/// gives "59s".
		/// </summary>
		internal string s_to_t(double s){
			int d=Convert.ToInt32(Math.Floor(s/86400));
			int h=Convert.ToInt32(Math.Floor((s-d*86400)/3600));
			int m=Convert.ToInt32(Math.Floor((s-d*86400-h*3600)/60));
			int se=Convert.ToInt32(Math.Truncate(s))-d*86400-h*3600-m*60;
			string result="";
			if(d>0) {
				result=d+"d "+h+"h "+m+"m "+se+"s";
			} else	if(h>0) {
				result=h+"h "+m+"m "+se+"s";
			} else if(m>0) {
				result=m+"m "+se+"s";
			} else {
				result=se+"s";
			}			
			return result;
		}

		/// <summary>
		/// Converts arc-seconds to radians: 648000 is 180·3600, the number of arc-seconds in π
		/// radians. rad_sec applies the inverse factor.
		/// </summary>
		internal double sec_rad(Double unghi){
			return unghi*System.Math.PI/((double)648000);
		}

		/// <summary>
		/// Formats arc-seconds as degrees, minutes and seconds rounded to two decimals, so
		/// 163807.404 gives "45g30m7.4s".
		/// </summary>
		internal string s_geo(double unghi){
			double g=System.Math.Floor(unghi/3600);
			double m=System.Math.Floor((unghi-g*3600)/60);
			double s=System.Math.Round(unghi-g*3600-m*60,2);
			return (g+"g"+m+"m"+s+"s");
		}
		
		/// <summary>
		/// Computes the great-circle distance by the spherical law of cosines on a sphere of radius
		/// 6.366e6, with all inputs in arc-seconds. Equal points return 0 directly, since rounding
		/// could push the Acos argument just above 1 and give NaN.
		/// </summary>
		internal double dis_2p(double latitudine1, double longitudine1,double latitudine2,double longitudine2){
			if(latitudine1==latitudine2 && longitudine1==longitudine2) return Convert.ToDouble(0);
			return (double)(6.366e6*System.Math.Acos(System.Math.Cos(sec_rad(latitudine1))*System.Math.Cos(sec_rad(latitudine2))*System.Math.Cos(sec_rad(longitudine2)-sec_rad(longitudine1))+System.Math.Sin(sec_rad(latitudine1))*System.Math.Sin(sec_rad(latitudine2))));	
		}	
		
		/// <summary>
		/// Moves (xx, yy) to an origin at (CX, CY) and flips the y axis so it grows as yy falls. It
		/// then scales by px and py and rotates by the angle given in degrees, minutes and seconds.
		/// With sens "S" the angle is used as given; any other value uses 2π minus the angle, the
		/// opposite turn.
		/// </summary>
		internal double[] rototrans(double xx,double yy,double CX,double CY,double px,double py,double grade,double minute,double secunde,string sens)
		{
			double rotatie=((double)3600*grade+(double)60*minute+secunde)*Math.PI/648000;
			rotatie=(sens=="S"? rotatie : 2*Math.PI-rotatie);
			double Newx=(xx-CX)*px;
			double Newy=(CY-yy)*py;
			double[] temp=new double[2];
			temp[0]=Newx*Math.Cos(rotatie)+Newy*Math.Sin(rotatie);
			temp[1]=Newy*Math.Cos(rotatie)-Newx*Math.Sin(rotatie);
			return temp;
		}
		
		/// <summary>
		/// Undoes rototrans given the same parameters: the transposed rotation recovers the scaled
		/// offsets, which are then unscaled and moved back. The result is ordered y first and x
		/// second, the reverse of rototrans's xx, yy inputs.
		/// </summary>
		internal double[] inv_rototrans(double A,double B,double CX,double CY,double px,double py,double grade,double minute,double secunde,string sens)
		{
			double rotatie=(3600*grade+60*minute+secunde)*Math.PI/648000;
			rotatie=(sens=="S"? rotatie : 2*Math.PI-rotatie);
			double Newx=A*Math.Cos(rotatie)-B*Math.Sin(rotatie);
			double Newy=B*Math.Cos(rotatie)+A*Math.Sin(rotatie);
			double[] temp=new double[2];
			temp[0]=CY-Newy/py;
			temp[1]=CX+Newx/px;

			return temp;
		}
		
		/// <summary>
		/// Truncates toward zero, so 2.7 gives 2 and −2.7 gives −2, where Math.Floor would give −3.
		/// </summary>
		internal double TRUN(double x) {
			double rez;
			if(x>=0) {
				rez=Math.Floor(x);
			} else {
				rez=-1*Math.Floor(-1*x);
			}
			return rez;
		}
		
		/// <summary>
		/// Names the map sheet holding a point given in arc-seconds as letter-number-cell. The
		/// letter counts 4° latitude bands from 'A' and the number counts 6° longitude bands from
		/// 31. The cell splits each 4°×6° area into 12 rows of 20′ and 12 columns of 30′, numbered
		/// 1 to 144 from the north-west for positive coordinates. For 45.5° and 26.1°: 'L', 35, row
		/// 11−4 = 7, column 4, cell 12·7+4+1 = 89, giving "L-35-89".
		/// </summary>
		internal string zona_gauss(double lat, double lon) {
			double latdms=lat/3600;
			double londms=lon/3600;
			return ((char)(TRUN(latdms/4)+65)).ToString()+"-"+Math.Round(31+TRUN((londms)/6),0).ToString()+"-"+Math.Round(12*(11-TRUN(latdms%4*3))+TRUN(londms%6*2)+1,0).ToString();
		}
		
		/// <summary>
		/// Returns the position of zona in zonele_desenate, or −1 when it is absent. The
		/// surrounding ';' stop partial matches such as "L-35-8" inside "L-35-89", so the field
		/// must have ';' before and after every zone.
		/// </summary>
		internal int exista_zona(string zona){
			return zonele_desenate.IndexOf(";"+zona+";");
		}
		
		/// <summary>
		/// Pads the text of cui with zeros until it has at least cate characters, on the left when
		/// unde is 0 and on the right otherwise; longer text is returned unchanged.
		/// </summary>
		internal string adzero(double cui,int cate,int unde){
			string temp=cui.ToString();
			while(temp.Length<cate){
				if(unde==0){
					temp="0"+temp;
				} else
				{
					temp=temp+"0";
				}
			}
			return temp;
		}
		
		/// <summary>
		/// Reverses ll_s for non-negative input: 163807.404 gives 45 degrees and 30.1234 minutes,
		/// stored as 301234 in six digits. The padding turns 5.5 minutes into "055000", so the
		/// degrees still sit in front of exactly six minute digits.
		/// </summary>
		internal string s_ll(double ss){
			double g=Math.Floor(ss/3600);
			double m=Math.Round(((ss-g*3600)/60)*10000);
			return (g.ToString()+adzero(m,6,0));
		}

		/// <summary>
		/// Returns the centre of a sheet named by zona_gauss as [latitude, longitude] in
		/// arc-seconds. Latitude starts at the top of the letter's band, steps down ceil(cell/12)
		/// rows of 20′ and comes back up 10′. Longitude starts at the band's west edge and adds
		/// (cell−1) mod 12 columns of 30′ plus 15′. "L-35-89" gives 163800 (45.5°) and 94500
		/// (26.25°).
		/// </summary>
		internal double[] centru_zona(string zona, int det){
			string ss=zona;

			string []dd=ss.Split('-');

			double[] t=new double[2];
			t[0]=4*3600*((Byte)dd[0][0]-65+1)-Math.Ceiling(Double.Parse(dd[2])/12)*20*60+600;
			t[1]=6*3600*(Double.Parse(dd[1])-1)-180*3600+(Int32.Parse(dd[2])-1)%12*30*60+15*60;
			return t;
		}
		
		internal Double rad_sec(double unghi){
			return unghi*648000/Math.PI;
		}
		
		/// <summary>
		/// Finds the sheet for the point, projects the point with xy_from_latlon in that sheet, and
		/// returns [sheet, x, y] with the coordinates rounded to whole numbers as text. Math.Round
		/// rounds halves to even, so 2.5 becomes "2".
		/// </summary>
		internal string[] zonaxy_from_latlon(double latitudine,double longitudine){
			string zona=zona_gauss(latitudine,longitudine);
			double[]pozi=xy_from_latlon(zona,latitudine,longitudine);
			string[] temp=new string[3];
			temp[0]=zona;
			temp[1]=Math.Round(pozi[0]).ToString();
			temp[2]=Math.Round(pozi[1]).ToString();
			return temp;
		}
	}
}
