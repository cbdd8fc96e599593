/*
 * Supports a map form with three groups of helpers. The first switches menu and control texts
 * between languages using tab-separated files under config. The second posts a form-encoded HTTP
 * request and returns the response as text. The rest do geographic math on angles held as
 * sexagesimal seconds: conversions between seconds, radians and packed degree-minute strings,
 * great-circle distances, and rotation-translations that map a point to local plane x/y for named
 * places. The Gauss-zone helpers name the 20' × 30' cell of a 4° × 6° sheet holding a point,
 * optionally down to quarters and quarters of quarters, and compute a cell's bounds or centre;
 * xy_from_latlon falls back to zone-centred coordinates when given such a name.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace SELNODEX
{

  public partial class geof_centrale:Form
  {

    // Cauta meniul si interfata in limba ceruta
    internal void setlanguage(int tip, string oldL, string newL)
    {
      StreamReader reader;
      string text;
      // At startup (tip 0) the saved language is read from setari_curente.txt; for any other tip
      // the method only retranslates controls from oldL to newL, and does nothing when both names
      // are equal.
      if (tip == 0)
      {//la inceput
        if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
        {
          // citeste limba curenta
          reader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
          text = null;
          while((text = reader.ReadLine()) != null)
          {
            // A line counts only if it starts with "Limbaj:" and is longer than 8 characters;
            // Substring(7) drops the prefix and the trims remove surrounding spaces and tabs.
            if (text.IndexOf("Limbaj:") == 0 && text.Length > 8)
            {
              limbaj = text.Substring(7).Trim().Trim('\t');

              // interfata nu e in romana
              if (limbaj != "romana")
              {
                // cauta codul limbii
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                {
                  StreamReader reader2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                  String linie = null;
                  string[] cosmar = null;
                  while((linie = reader2.ReadLine()) != null)
                  {
                    cosmar = linie.Split(('\t'));
                    // limbaje.txt lines hold the numeric index in column 0 and the language name
                    // in column 1; the first matching line sets index_limbaj and ends the search.
                    if (cosmar.Length > 1 && cosmar[1] == limbaj)
                    {
                      index_limbaj = Int32.Parse(cosmar[0]);
                      break;
                    }
                  }
                  reader2.Close();
                }

                // citeste meniul in limba ceruta
                if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                {
                  // Runs only for a positive index; with index 2, for instance, a menu line needs
                  // at least 6 fields and its column 5 text replaces the column 3 text.
                  StreamReader reader2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                  String linie = null;
                  string[] cosmar = null;
                  while((linie = reader2.ReadLine()) != null)
                  {
                    cosmar = linie.Split(('\t'));
                    // meniu.txt column 3 is the base-language text and column index+3 is the
                    // translation. Short lines are skipped.
                    if (cosmar.Length>index_limbaj+3)
                        ProcessControls(this, cosmar[3], cosmar[index_limbaj + 3]);
                  }
                  reader2.Close();
                }
              }
            }
          }
          reader.Close();
        }//citeste limba
      }//la inceput
      else
      {
        if (oldL != newL)
        {
          if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
          {
            StreamReader reader2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
            String linie = null;
            string[] cosmar = null;
            // -1 marks a language not found yet; both must be found before meniu.txt is read.
            int cindex_oldL = -1;
            int cindex_newL = -1;
            while((linie = reader2.ReadLine()) != null)
            {
              cosmar = linie.Split(('\t'));
              // A line that matches oldL is not also tested against newL, which only matters for
              // equal names, already excluded above.
              if (cosmar.Length > 1 && cosmar[1] == oldL)
              {
                cindex_oldL = Int32.Parse(cosmar[0]);
              }
              else if (cosmar.Length > 1 && cosmar[1] == newL)
              {
                cindex_newL = Int32.Parse(cosmar[0]);
              }
            }
            reader2.Close();

            // citeste meniul in limba ceruta
            if (cindex_oldL >= 0 && cindex_newL >= 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
            {
              // Index 0 is accepted here, so switching to or from the language in column 3 works;
              // each row needs enough fields for the larger of the two indexes, and each control's
              // old-language text is replaced with the new-language text.
              reader2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
              linie = null;
              cosmar = null;
              while((linie = reader2.ReadLine()) != null)
              {
                cosmar = linie.Split(('\t'));
                if (cosmar.Length>Math.Max(cindex_oldL,cindex_newL)+3)
                    ProcessControls(this, cosmar[cindex_oldL + 3], cosmar[cindex_newL + 3]);
              }
              reader2.Close();
            }
          }
        }
      }

    }// setlanguage

    /// <summary>
    /// Sends payload as a URL-encoded form body and returns the response text. A null payload sends
    /// no body and leaves Method unset. Errors never propagate: any exception becomes a small HTML
    /// page holding the exception text.
    /// </summary>
    public string postPage(string url, string payload)
    {
      WebResponse httpResponse = null;
      string page = "";
      try
      {
        WebRequest httpRequest = WebRequest.Create(url);

        httpRequest.ContentType = "application/x-www-form-urlencoded";

        int index;
        StringBuilder buffer = new StringBuilder();
        char[] specials = new char[] {'?','=','&'};
        byte[] content = null;

        if (payload != null)
        {
          httpRequest.Method = "POST";
          // Each run of text between '?', '=' and '&' is encoded with HttpUtility.UrlEncode while
          // the separators are copied as they are, so "a b=c&d" is sent as "a+b=c&d" and the
          // key/value structure survives.
          for (int loop = 0; loop < payload.Length; loop = index + 1)
          {
            index = payload.IndexOfAny(specials, loop);
            // No separator remains, so the tail is encoded and the loop stops.
            if (index == -1)
            {
              buffer.Append(HttpUtility.UrlEncode(payload.Substring(loop, payload.Length - loop)));
              break;
            }
            buffer.Append(HttpUtility.UrlEncode(payload.Substring(loop, index - loop)));
            // The next pass starts just past the separator; consecutive separators give empty
            // segments, which add nothing.
            buffer.Append(payload.Substring(index, 1));
          }

          content = System.Text.Encoding.UTF8.GetBytes(buffer.ToString());

          // ContentLength must match the UTF-8 byte count and be set before GetRequestStream is
          // called.
          httpRequest.ContentLength = content.Length;
          Stream str = httpRequest.GetRequestStream();
          str.Write(content, 0, content.Length);
          str.Close();
        }
        else
        {
          httpRequest.ContentLength = 0;
        }

        httpResponse = httpRequest.GetResponse();

        Stream strResponse = httpResponse.GetResponseStream();
        // The body is decoded as ASCII whatever charset the server declares, and read in chunks of
        // up to 256 characters appended to page.
        Encoding codec = System.Text.Encoding.GetEncoding("ascii");
        StreamReader sr = new StreamReader(strResponse, codec);

        char[] Buffer = new char[256];
        int cb = sr.Read(Buffer, 0, 256);
        while (cb > 0)
        {
          string str = new String(Buffer, 0, cb);
          page += str;
          cb = sr.Read(Buffer, 0, 256);
        }
      }
      catch(Exception exc)
      {
        // The error text replaces anything already read into page.
        page = "<html><body>\r\n" + exc.ToString() + "\r\nTransmission error</body></html>";
      }
      finally
      {
        // Closing the response here releases it after both success and failure.
        if (httpResponse != null)
          httpResponse.Close();
      }
      // NUL characters at either end are stripped from the result, error page included.
      return page.Trim(new char[] {'\0'});
    }

    // da valoarea in secunde sexagesimale a unghiului in radiani			#########################
    internal double rad_sec(double unghi)
    {
      // 648000 is the number of arcseconds in π radians (180 × 3600); rounding through decimal
      // keeps two decimals, e.g. π/180 rad gives 3600.00.
      return (double) Math.Round((decimal) (unghi*648000/Math.PI),2);
    }

    // rototranslatie inversa                     ################################################
    // A, B sunt distantele fata de axe
    // CX, CY = coordonatele originii sistemului A, B
    // px, py = masurile in metri corespunzatoare unui grad
    // grade, minute, secunde = unghiul
    // sens = S pentru sensul trigonometric, orice alta valoare pentru invers
    internal double[] inv_rototrans(double A, double B, double CX, double CY, double px, double py, double grade, double minute, double secunde, string sens)
    {
      // Degrees, minutes and seconds become radians; any sens other than "S" replaces the angle
      // with 2π minus it, reversing the turn.
      double unghi = (3600*grade+60*minute+secunde)*Math.PI/648000;
      unghi = (sens == "S" ? unghi : 2 * Math.PI - unghi);
      // Rotating by the angle undoes the opposite rotation applied in rototrans; dividing by px,
      // py and adding the offsets then undoes its scaling and translation.
      double x = A * Math.Cos(unghi) - B * Math.Sin(unghi);
      double y = B * Math.Cos(unghi) + A * Math.Sin(unghi);
      double[] coord = new double[2];
      // The output order is reversed relative to rototrans input: coord[0] is the yy value
      // measured downward from CY and coord[1] the xx value; angle 0, A 10, B 20, px = py = 2, CX
      // 100, CY 50 gives [40, 105].
      coord[0] = CY - y / py;
      coord[1] = CX + x / px;
      return coord;
    }

    // transforma lat sau lon in secunde sexagesimale (mainteste semnul)
    internal double ll_s(string ll)
    {
      // The input packs degrees followed by six digits of minutes × 10000, e.g. "45301234" is 45°
      // 30.1234', giving 162000 + 1807.404 = 163807.404 seconds; the sign is removed first and put
      // back at the end, so "-45301234" gives -163807.404.
      double cc = Double.Parse(ll);
      double semnsexa = (cc >= 0 ? 1 : -1);
      cc = Math.Abs(cc);
      double grade = Math.Floor(cc/1000000);
      double rest = (cc - grade * 1000000) / 10000;
      return semnsexa * (grade * 3600 + rest * 60);
    }

    // corespondentul lui TRUNC("numar")
    internal double TRUN(double x)
    {
      // Truncates toward zero: 2.7 gives 2 and -2.7 gives -2, where Floor alone would give -3.
      double rez;
      if (x >= 0)
      {
        rez = Math.Floor(x);
      }
      else
      {
        rez = -1 * Math.Floor(-1 * x);
      }
      return rez;
    }

    /// <summary>
    /// Takes seconds and names the cell: a letter for the 4° latitude band starting at 'A' for 0°,
    /// a number for the 6° longitude column starting at 31 for 0° to 6°, and a cell 1 to 144 in a
    /// 12 × 12 grid of 20' rows counted from the north and 30' columns counted from the west.
    /// </summary>
    internal string zona_gauss(double lat, double lon)
    {
      double latz = lat / 3600;
      double lonz = lon / 3600;

      // For 45.5°, 25.2°: 'A' + 11 = 'L', 31 + 4 = 35, row 11 − TRUN(1.5 × 3) = 7 and column
      // TRUN(1.2 × 2) = 2, so 12 × 7 + 2 + 1 = 87 and the name is "L-35-87"; Math.Round keeps the
      // numbers free of decimals.
      return ((char) (TRUN(latz / 4) + 65)).ToString() + "-" +
      (Math.Round(31 + TRUN(lonz / 6),0)) + "-" +
      (Math.Round(12 * (11 - TRUN((latz % 4) * 3)) + TRUN((lonz % 6) * 2) + 1,0));
    }

    /// <summary>
    /// Returns [south, north, west, east] edges in seconds for a name of 3, 4 or 5 dash-separated
    /// parts.
    /// </summary>
    internal double[] limite_zona(string zona, string NS)
    {
      double[] cosatri = new double[4];
      string[] cosa = zona.Split(('-'));
      double a, b, c, d, e =0, f = 0, g;
      double x1, x2, y1, y2;
      a = Double.Parse(cosa[1]);
      b = Double.Parse(cosa[2]);
      // d is the southern edge of the letter's 4° band; for "S" the band is mirrored below the
      // equator, so 'L' gives 158400 in the north and -172800 in the south.
      d = 14400 * (cosa[0].ToCharArray()[0]-65);
      if (NS == "S")
        d = -1 * d - 14400;
      // c is the cell's southern edge: the band top minus the 20' rows down to and including the
      // cell; for "L-35-87", ceil(87 / 12) = 8, so c = 172800 − 9600 = 163200.
      c = d + 14400 - Math.Ceiling(b / 12) * 1200;
      // e is the cell's western edge: column 35 gives 21600 × 34 − 648000 = 86400, and the cell's
      // place in its row adds (86 % 12) × 1800 = 3600, giving 90000.
      e = 21600 * (a - 1) - 648000;
      e = e + (((b - 1) % 12) * 1800);
      f = c + 1200;
      g = e + 1800;

      if (cosa.Length == 3) // zona normala fara subpatrat
      {
        cosatri[0] = c;
        cosatri[1] = f;
        cosatri[2] = e;
        cosatri[3] = g;
      }
      else//sunt cel putin un subpatrat
      {
        x1 = c;
        x2 = f;
        y1 = e;
        y2 = g;
        // Quarters are 10' × 15': A is north-west, B north-east, C south-west, D south-east; any
        // other letter keeps the whole cell.
        switch (cosa[3])
        {
          case "A" :
            x1 = c + 600;
            y2 = e + 900;
            break;
          case "B" :
            x1 = c + 600;
            y1 = e + 900;
            break;
          case "C" :
            x2 = c + 600;
            y2 = e + 900;
            break;
          case "D" :
            x2 = c + 600;
            y1 = e + 900;
            break;
        }
        if (cosa.Length == 4)//sunt doar patru parti ale zonei normale
        {
          cosatri[0] = x1;
          cosatri[1] = x2;
          cosatri[2] = y1;
          cosatri[3] = y2;
        }
        else//este cel putin un sub-subpatrat
        {
          double xx1, xx2, yy1, yy2;
          xx1 = x1;
          xx2 = x2;
          yy1 = y1;
          yy2 = y2;
          // Same layout one level down, in 5' × 7.5' pieces measured from the quarter's south-west
          // corner x1, y1; any other letter keeps the quarter.
          switch (cosa[4])
          {
            case "a" :
              xx1 = x1 + 300; yy2 = y1 + 450;
              break;
            case "b" :
              xx1 = x1 + 300; yy1 = y1 + 450;
              break;
            case "c" :
              xx2 = x1 + 300;yy2 = y1 + 450;
              break;
            case "d" :
              xx2 = x1 + 300; yy1 = y1 + 450;
              break;
          }
          cosatri[0] = xx1;
          cosatri[1] = xx2;
          cosatri[2] = yy1;
          cosatri[3] = yy2;
        }
      }
      return (cosatri);
    }// limite_zona

    // subroutinele pentru zonele gauss
    internal string[] zonag1(double lat, double lon, int detaliu)
    {
      // Slots: [0] hemisphere, [1] name, [2]/[3] centre latitude/longitude, [4]/[5] south/north
      // edge, [6]/[7] west/east edge, in seconds as text. detaliu 1 stops at the cell, 2 adds the
      // quarter, and any other value also adds the lowercase piece.
      string[] cosatri = new string[]{"N","","","","","","",""};
      if (lat < 0)
      {
        cosatri[0] = "S";
      }
      string zl;
      // The letter uses the absolute latitude, so bands count outward from the equator.
      zl = ((char) (Math.Floor((double) (Math.Abs(lat) / 14400)) + 65)).ToString();

      double heml, hemm, heml_est, iarcuml;
      string ieml;
      double disml, dismm, odml, odmm;
      double p1, p2;
      string ndm;
      double sdm, idm, sdm_est;
      double unghilat, unghilon;

      // heml and hemm bound the 4° band; iarcuml is the west edge of the 6° column, whose number
      // ieml is offset by 31.
      heml = Math.Floor(lat/14400)*14400;
      iarcuml = Math.Floor(lon/21600)*21600;
      hemm = heml + 14400;
      ieml = (Math.Floor(lon/21600)+31).ToString();

      disml = hemm - lat;
      dismm = lon - iarcuml;

      // disml is measured down from the band's north edge; Math.Min(11, ...) keeps a point exactly
      // on the band's south edge (disml 14400) in the last row instead of a thirteenth.
      ndm = (Math.Min(11,Math.Floor(disml/1200)) * 12 + Math.Floor(dismm/1800) + 1).ToString();

      unghilat = Math.Min(11, Math.Floor(disml / 1200));
      unghilon = Math.Floor(dismm / 1800);
      // sdm and idm are the cell's north and south edges, sdm_est and heml_est its west and east
      // edges.
      sdm = hemm - (unghilat * 1200);
      idm = sdm - 1200;
      sdm_est = iarcuml + (unghilon * 1800);
      heml_est = sdm_est + 1800;
      p1 = (idm + sdm) / 2;
      p2 = (sdm_est + heml_est) / 2;

      // odml and odmm give the point's offset from the cell's north-west corner; for 163800, 90720
      // the cell spans 163200–164400 and 90000–91800, so odml = 600 and odmm = 720.
      odml = sdm - lat;
      odmm = lon - sdm_est;

      if (detaliu == 1)// doar zona normala, fara subpatrat
      {
        cosatri[1] = zl + "-" + ieml + "-" + ndm;
        cosatri[2] = p1.ToString();
        cosatri[3] = p2.ToString();
        cosatri[4] = idm.ToString();
        cosatri[5] = sdm.ToString();
        cosatri[6] = sdm_est.ToString();
        cosatri[7] = heml_est.ToString();
      }
      else
      {
        // subpatratul de 10 minute
        double lat_inf = idm, lat_sup = sdm, lon_vest = sdm_est, lon_est = heml_est;
        string sub = "";
        // West half if odmm < 900, north half if odml < 600, so points on a midline go east or
        // south; the offsets are then made relative to the chosen quarter's north-west corner. The
        // example has odml exactly 600, so it gets C and odml becomes 0.
        if (odmm < 900)
        {
          if (odml < 600)
          {
            sub = "A";
            lat_inf = sdm - 600;
            lon_est = sdm_est + 900;
          }
          else
          {
            sub = "C";
            odml -= 600;
            lat_sup = sdm - 600;
            lon_est = sdm_est + 900;
          }
        }
        else
        {
          if (odml < 600)
          {
            sub = "B";
            odmm -= 900;
            lat_inf = sdm - 600;
            lon_vest = sdm_est + 900;
          }
          else
          {
            sub = "D";
            odml -= 600;
            odmm -= 900;
            lat_sup = sdm - 600;
            lon_vest = sdm_est + 900;
          }
        }
        p1 = (lat_inf + lat_sup) / 2;
        p2 = (lon_vest + lon_est) / 2;

        if (detaliu == 2)//e la subpatrat de 10 minute
        {
          cosatri[1] = zl + "-" + ieml + "-" + ndm + "-" + sub;
          cosatri[2] = p1.ToString();
          cosatri[3] = p2.ToString();
          cosatri[4] = lat_inf.ToString();
          cosatri[5] = lat_sup.ToString();
          cosatri[6] = lon_vest.ToString();
          cosatri[7] = lon_est.ToString();
        }
        else
        {
          // sub-subpatratul de 5 minute
          double lat_inf2 = lat_inf, lat_sup2 = lat_sup, lon_vest2 = lon_vest, lon_est2 = lon_est;
          string subsub = "";
          // Same split at 450 and 300 inside the quarter: in the example odmm 720 ≥ 450 and odml 0
          // < 300 give "b", so the name is L-35-87-C-b with edges 163500–163800 and 90450–90900.
          if (odmm < 450)
          {
            if (odml < 300)
            {
              subsub = "a";
              lat_inf2 = lat_sup - 300;
              lon_est2 = lon_vest + 450;
            }
            else
            {
              subsub = "c";
              lat_sup2 = lat_sup - 300;
              lon_est2 = lon_vest + 450;
            }
          }
          else
          {
            if (odml < 300)
            {
              subsub = "b";
              lat_inf2 = lat_sup - 300;
              lon_vest2 = lon_vest + 450;
            }
            else
            {
              subsub = "d";
              lat_sup2 = lat_sup - 300;
              lon_vest2 = lon_vest + 450;
            }
          }
          p1 = (lat_inf2 + lat_sup2) / 2;
          p2 = (lon_vest2 + lon_est2) / 2;

          cosatri[1] = zl + "-" + ieml + "-" + ndm + "-" + sub + "-" + subsub;
          cosatri[2] = p1.ToString();
          cosatri[3] = p2.ToString();
          cosatri[4] = lat_inf2.ToString();
          cosatri[5] = lat_sup2.ToString();
          cosatri[6] = lon_vest2.ToString();
          cosatri[7] = lon_est2.ToString();
        }
      }

      return cosatri;
    }// zonag1

    internal string[] zonag2(double lat, string NS, double lon, string EW, int detaliu)
    {
      // Turns magnitudes plus hemisphere letters into signed seconds for zonag1: "S" negates
      // latitude and "W" negates longitude; other letters keep the values as given.
      if (NS == "S")
      {
        if (EW == "W")
        {
          return zonag1(-1 * lat,-1 * lon,detaliu);
        }
        else
        {
          return zonag1(-1 * lat, lon, detaliu);
        }
      }
      else
      {
        if (EW == "W")
        {
          return zonag1(lat,-1 * lon, detaliu);
        }
        else
        {
          return zonag1(lat, lon, detaliu);
        }
      }
    }// zonag2

    // da valoarea in grade, minute si sec. sexagesimale a unui unghi in sec. sexa.         ##################################
    internal string s_geo(double unghi)
    {
      // 163807.404 gives 45 degrees, then floor(1807.404 / 60) = 30 minutes, then 7.404 rounded to
      // 7.4, so "45g30m7.4s".
      double grade = Math.Floor(unghi / 3600);
      double minute = Math.Floor((unghi - grade*3600) / 60);
      double sec = Math.Round(unghi - grade*3600 - minute*60, 2);
      return grade+"g"+minute+"m"+sec+"s";
    }

    // da valoarea in radiani a unui unghi in sec. sexagesimale
    internal double sec_rad(double unghi)
    {
      return (unghi*Math.PI/648000);
    }

    // distanta dintre 2 puncte in metri													################################
    internal double dis_2p(double latitudine1, double longitudine1, double latitudine2, double longitudine2)
    {
      // Inputs are in seconds; identical points return 0 directly, because rounding can push the
      // Acos argument just above 1, which gives NaN.
      if (latitudine1 == latitudine2 && longitudine1 == longitudine2)
      {
        return 0;
      }
      else
      {
        // Spherical law of cosines on a sphere of radius 6366000 m; one degree along a meridian
        // comes to about 111108 m.
        return (6366000 * Math.Acos(Math.Cos(sec_rad(latitudine1)) * Math.Cos(sec_rad(latitudine2)) * Math.Cos(sec_rad(longitudine2) - sec_rad(longitudine1)) + Math.Sin(sec_rad(latitudine1)) * Math.Sin(sec_rad(latitudine2))));
      }
    }// dis_2p

    // rototranslatie
    // xx, yy sunt coordonatele pe axe
    // CX, CY = coordonatele originii sistemului A, B
    // px, py = masurile in metri corespunzatoare unui grad
    // grade, minute, secunde = unghiul
    // sens = S pentru sensul trigonometric, orice alta valoare pentru invers
    internal double[] rototrans(double xx, double yy, double CX, double CY, double px, double py, double grade, double minute, double secunde, string sens)
    {
      // Converted as in inv_rototrans; the point is translated to (CX, CY), scaled by px and py
      // with y growing as yy falls below CY, then rotated.
      double unghi = (3600*grade+60*minute+secunde)*Math.PI/648000;
      unghi = (sens == "S" ? unghi : 2 * Math.PI - unghi);
      double x = (xx - CX) * px;
      double y = (CY - yy) * py;
      double[] coord = new double[2];
      // With angle 0 this is just the scaled offsets: for "Romania", longitude 90720 and latitude
      // 163800 give about [(90720 − 90200.06) × 4.466, (165414.52 − 163800) × 6.42] = [2322.1,
      // 10365.2].
      coord[0] = x * Math.Cos(unghi) + y * Math.Sin(unghi);
      coord[1] = y * Math.Cos(unghi) - x * Math.Sin(unghi);
      return coord;
    }

    internal int exista_zona(String zona)
    {
      // Wrapping the name in semicolons matches only a whole ';'-delimited entry, so "L-35-8" is
      // not found inside ";L-35-87;"; the result is -1 when absent.
      return zonele_desenate.IndexOf(";" + zona + ";");
    }//exista_zona

    internal string adzero(double cui, int cate, int unde)
    {
      // Pads on the left when unde is 0 and on the right otherwise, e.g. 42 with cate 6 and unde 0
      // gives "000042"; text already at least cate long is returned unchanged.
      string tot = cui.ToString();
      while (tot.Length < cate)
      {
        if (unde == 0)
        {
          tot = "0" + tot;
        }
        else
        {
          tot += "0";
        }
      }
      return tot;
    }//adzero

    // transforma din sec. sexagesimale in lat sau lon
    internal string s_ll(double ss)
    {
      double grade = Math.Floor(ss/3600);
      // For non-negative input, 163807.404 gives 45 degrees and round(1807.404 / 60 × 10000) =
      // 301234, padded to six digits, so "45301234"; 5 minutes becomes "050000".
      double rest = Math.Round((ss - grade*3600) / 60 * 10000);
      return grade.ToString()+adzero(rest,6,0);
    }

    // calculeaza centrul zonei gauss data
    internal double[] centru_zona(string zona, int det)
    {
      double[] xy = new double[2];
      string[] cosa = zona.Split(('-'));
      // Centre of a northern 20' × 30' cell: the band's north edge minus whole rows plus half a
      // row (600), and the column's west edge plus the cell's column offset plus half a column
      // (900); "L-35-87" gives [163800, 90900].
      xy[0] = 14400 * ((Byte) cosa[0].ToCharArray()[0]-65+1) - Math.Ceiling(double.Parse(cosa[2])/12) * 1200 + 600;
      xy[1] = 21600 * (double.Parse(cosa[1]) - 1) - 648000 + ((Int32.Parse(cosa[2])-1) % 12) * 1800 + 900;
      return xy;
    }//centru_zona

    # region Zona Gauss si coordonatele orare fata de limita de zona Gauss
    // returneaza zona Gauss in care se afla punctul si coordonatele lui in zona
    internal string[] zonaxy_from_latlon(double latitudine, double longitudine)
    {
      // zona_gauss yields a name whose second character is '-', which sends xy_from_latlon to its
      // zone-centred branch; both coordinates are then rounded to whole units.
      string zonele_toate = zona_gauss(latitudine, longitudine);
      double[] coordonate = new double[2];
      coordonate = xy_from_latlon(zonele_toate, latitudine, longitudine);
      string[] pentruatestea = new string[3];
      pentruatestea[0] = zonele_toate;
      pentruatestea[1] = Math.Round(coordonate[0]).ToString();
      pentruatestea[2] = Math.Round(coordonate[1]).ToString();
      return pentruatestea;
    }

    internal double[] xy_from_latlon(string localitate, double latitudine, double longitudine)
    {
      double[] col = new double[2];
      // Each named place has its own origin, axis scales and rotation for rototrans, with
      // longitude always the first axis; the "D" entries turn the other way, e.g. Braila by 90°
      // 22'.
      switch (localitate)
      {
        case "Romania":
          return rototrans(longitudine, latitudine,90200.06,165414.52,4.466,6.42,0,0,0,"S");
        case "Moldova":
          return rototrans(longitudine, latitudine,102600,169200,8.5333333,12.8,0,0,0,"S");
        case "Austria":
          return rototrans(longitudine,latitudine,48600,170400,5.333333333,8.0,0,0,0,"S");
        case "Europa":
          double kk = 0.030626154;
          // Uses great-circle distances from the point to three fixed points; o1 and o2 combine
          // differences of the squared, kk-scaled distances with fixed offsets, and both outputs
          // are fixed linear combinations of o1 and o2.
          double mm = dis_2p(latitudine,longitudine,129652.85,-20180.76);
          double nn = dis_2p(latitudine,longitudine,221413.17,85580.1);
          double pp = dis_2p(latitudine,longitudine,174326.96,54412.52);
          double o1 = ((nn * nn - mm * mm) * kk * kk + 2369160663.0) / 2;
          double o2 = ((pp * pp - mm * mm) * kk * kk + 4668675400.0) / 2;
          double coord3 = o1 * 18.162985E-6 - o2 * 41.385113E-6;
          double coord4 = o1 * 31.9625063E-6 - o2 * 43.2052854E-6;
          col[0] = coord3;
          col[1] = coord4;
          return col;
        case "AlbaIulia":
          return rototrans(longitudine,latitudine,84877d,165885.5,538,777,64,39,60,"D");
        case "Arad":
          return rototrans(longitudine,latitudine,76743.70957,166235.6887,307.0527077,439.6496919,0,0,0,"S");
        case "Bacau":
          return rototrans(longitudine,latitudine,96871d,167632.4,519,755,31,0,0,"D");
        case "BaiaMare":
          return rototrans(longitudine,latitudine,84871d,171563.5,472,700,0,0,0,"S");
        case "Botosani":
          return rototrans(longitudine,latitudine,95970,171902.4,569,847,8,0,0,"D");
        case "Braila":
          return rototrans(longitudine,latitudine,100651,162989,376,535,90,22,0,"D");
        case "Brasov":
          return rototrans(longitudine,latitudine,92194.26,164303.62,430,608,0,30,0,"S");
        case "Bucharest":
          return rototrans(longitudine,latitudine,93975.2,159980.48,141.3,196,0,0,0,"S");
        case "Buzau":
          return rototrans(longitudine,latitudine,96520,162538,473,670,17,0,0,"S");
        case "Calarasi":
          return rototrans(longitudine,latitudine,98391.23,159120.9,489.15,489.15,0,0,0,"S");
        case "Cluj":
          return rototrans(longitudine,latitudine,85013D,168348,238,348,2,0,0,"S");
        case "Constanta":
          return rototrans(longitudine,latitudine,103056.76,159003.3592,336.1167252,336.097092,0,0,0,"S");
        case "Craiova":
          return rototrans(longitudine,latitudine,85672.5,159550.2,493,620,3,0,0,"D");
        case "Deva":
          return rototrans(longitudine,latitudine,82467.4,165160.021,559.02,557.1,0,0,0,"S");
        case "DrobetaTurnuSeverin":
          return rototrans(longitudine,latitudine,81575.3,160669.5,880,1190,0,30,0,"D");
        case "Focsani":
          return rototrans(longitudine,latitudine,97860.5,164509.5,710,1017,0,0,0,"S");
        case "Galati":
          return rototrans(longitudine,latitudine,100968.34,163572.65,216.754,310.894,0,30,0,"S");
        case "Iasi":
          return rototrans(longitudine,latitudine,99320,169776,352,520,1,0,0,"S");
        case "Medgidia":
          return rototrans(longitudine,latitudine,101812.3,159288.8,665,928,1,50,0,"S");
        case "MiercureaCiuc":
          return rototrans(longitudine,latitudine,92901.6,166882.8,469,680,0,40,0,"S");
        case "Oradea":
          return rototrans(longitudine,latitudine,78980,169438,330,485,1,0,0,"S");
        case "PiatraNeamt":
          return rototrans(longitudine,latitudine,94958,168947,536,785,1,25,0,"S");
        case "Pitesti":
          return rototrans(longitudine,latitudine,89591.8,161424.6,269,379,0,0,0,"S");
        case "Ploiesti":
          return rototrans(longitudine,latitudine,93680.2,161775,478,675,1,0,0,"S");
        case "Resita":
          return rototrans(longitudine,latitudine,78868.5,163110.89,376,535,1,50,0,"D");
        case "SatuMare":
          return rototrans(longitudine,latitudine,82361,172021,527,785,1,0,0,"D");
        case "SfantuGheorghe":
          return rototrans(longitudine,latitudine,92834.5,165118.5,623,895,0,25,0,"S");
        case "Sibiu":
          return rototrans(longitudine,latitudine,86930.6,164845.2,516,740,0,0,0,"S");
        case "Suceava":
          return rototrans(longitudine,latitudine,94560.9,171601,393,584,2,0,0,"S");
        case "Targoviste":
          return rototrans(longitudine,latitudine,91672,161737,616,870,0,0,0,"S");
        case "TarguJiu":
          return rototrans(longitudine,latitudine,83782.06,162144.6,448.04,448,0,0,0,"S");
        case "TarguMures":
          return rototrans(longitudine,latitudine,88403,167559,413,600,1,45,0,"D");
        case "Timisoara":
          return rototrans(longitudine,latitudine,76402.20605,164694.6711,302.9206741,436.7967853,0,0,0,"S");
        case "Tulcea":
          return rototrans(longitudine,latitudine,103678.83,162640.92,670.459928,1300.863419,2,0,0,"D");
        case "Vaslui":
          return rototrans(longitudine,latitudine,99817,167894,1202,1750,5,0,0,"D");
        case "Zalau":
          return rototrans(longitudine,latitudine,83018,169870,676,995,2,0,0,"S");
        case "Giurgiu":
          return rototrans(longitudine,latitudine,93460.88398,158052.5464,557.812,557.5,0,0,0,"S");
        case "Campina":
          return rototrans(longitudine,latitudine,92622.39377,162466.231,672.2834375,671.641791,0,0,0,"S");
        case "Mangalia":
          return rototrans(longitudine,latitudine,102874.0674,157745.8802,675.884682,671.3985279,0,0,0,"S");
        case "RamnicuValcea":
          return rototrans(longitudine,latitudine,87787.4214,162340.6751,448.1321839,447.8096021,0,0,0,"S");
        case "Alexandria":
          return rototrans(longitudine,latitudine,91183.14,158310.54,767.71,768.16,0,0,0,"S");
        case "Cernavoda":
          return rototrans(longitudine,latitudine,100896.83,159620.39,669.49,672.38,0,0,0,"S");
        case "EforieNord":
          return rototrans(longitudine,latitudine,103091.17,158603.33,1119.88,1119.18,0,0,0,"S");
        case "EforieSud":
          return rototrans(longitudine,latitudine,103125.68,158500.43,1138.07,1122.11,0,0,0,"S");
        case "Navodari":
          return rototrans(longitudine,latitudine,102976.86,159562.71,661.05,672.68,0,0,0,"S");
        case "Bistrita":
          return rototrans(longitudine,latitudine,88186.21,169692.49,447.87,447.86,0,0,0,"S");
        case "Babadag":
          return rototrans(longitudine,latitudine,103388.28,161632.08,672.05,671.84,0,0,0,"S");
        default:
          // A name with '-' as its second character is treated as a zone; any other unknown name
          // returns [0, 0].
          if (localitate.Substring(1, 1) == "-")
          {
            double[] pp2 = centru_zona(localitate,1);
            // Zone-centred plane: x grows eastward by 256/3 per second, y grows southward by 128
            // per second; longitude 90720 in "L-35-87" gives x = −180 × 256 / 3 = −15360.
            col[0] = (longitudine - pp2[1]) * 256 / 3;
            col[1] = (pp2[0] - latitudine) * 128;
            return col;
          }
          else
          {
            return col;
          }
      }
    }// fct. xy_from_latlon
    #endregion

  }// class geof_centrale
}// namespace SELNODEX
