/*
 * Handles double-clicks on two report lists by placing the chosen events on a map and opening a
 * view_points dialog with tip "EV". Each event's position comes from subitem 4 when it holds
 * "lat~long"; otherwise it is looked up in that day's raport_io.txt under
 * conflicte/zile/year/month/day/temp. Every limite.txt row whose bounds contain the position adds
 * its map name to a "~a~b~" list, and primaHarta or the zonazoster rule picks one map from that
 * list. xy_from_latlon then turns the position into map coordinates, which go to the dialog in
 * detalii, with the event's text fields in detalii2.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Web;
using System.Web.Mail;
using System.Timers;
using GlacialComponents.Controls;
using Joaqs.UI;
using Microsoft.Win32;
        
namespace SELNODEX
{
  public partial class FP : System.Windows.Forms.Form
  {
    /// <summary>
    /// Shows the single selected raport3 event; a missing position, missing file or lack of a
    /// matching map ends with a message instead of the dialog.
    /// </summary>
    private void raport3_DoubleClick(object sender, System.EventArgs e)
      {  
        if(raport3.SelectedItems.Count>0)
        {
          view_points f=new view_points();
          f.tip="EV";
          string srclat="0";
          string srclong="0";
          if(raport3.SelectedItems[0].SubItems[4].Text.IndexOf("~")>=0)
            {
              srclat=raport3.SelectedItems[0].SubItems[4].Text.Split('~')[0];
              srclong=raport3.SelectedItems[0].SubItems[4].Text.Split('~')[1];
            }
          else
          {
            // Subitem 0 is read as year-month-day split on '-'. The folder path uses unpadded
            // numbers, so month 3 maps to folder "3", not "03".
            DateTime dx=new DateTime(int.Parse(raport3.SelectedItems[0].SubItems[0].Text.Split('-')[0]),int.Parse(raport3.SelectedItems[0].SubItems[0].Text.Split('-')[1]),int.Parse(raport3.SelectedItems[0].SubItems[0].Text.Split('-')[2]),0,0,0);
            if(File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+dx.Year.ToString()+Path.DirectorySeparatorChar+dx.Month.ToString()+Path.DirectorySeparatorChar+dx.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_io.txt")==true)
            {
              StreamReader o=File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+dx.Year.ToString()+Path.DirectorySeparatorChar+dx.Month.ToString()+Path.DirectorySeparatorChar+dx.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_io.txt");
              string linie=null;
              // The first line whose field 1 matches subitem 1, ignoring dashes and case, and
              // whose field 2 equals subitem 3 exactly, supplies latitude and longitude from
              // fields 5 and 6.
              while ((linie=o.ReadLine())!=null)
              {
                string[] v=linie.Split('\t');
                if(v[1].Replace("-","").ToLower()==raport3.SelectedItems[0].SubItems[1].Text.Replace("-","").ToLower()&&v[2]==raport3.SelectedItems[0].SubItems[3].Text)
                  {
                    srclat=v[5];
                    srclong=v[6];
                    break;
                  }
              }
              o.Close();
            }
            else
            {MessageBox.Show("Fisierul raport_io.txt a fost mutat din directorul conflicte pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentul");return;}
          }
          
          // Both coordinates still "0" (no line matched) or both "0g0m0s" is treated as the event
          // having no position.
          if((srclat=="0" && srclong=="0")||(srclat=="0g0m0s" && srclong=="0g0m0s"))
          {MessageBox.Show("Evenimente nu a poate fi pozitionat\ndeoarece modulul gps nu a fost functional la momentul respectiv");}
          else
          {
            string sp="~";
            if(File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"limite.txt")==true)
            {
              StreamReader o=File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"limite.txt");
              string linie=null;
              while ((linie=o.ReadLine())!=null)
              {
                string[] v=linie.Split('\t');
                // limite.txt columns are name, min lat, max lat, min long, max long, with
                // inclusive bounds, so a point on an edge matches that map.
                if(ll_s(v[1])<=gmstoseconds(srclat) && ll_s(v[2])>=gmstoseconds(srclat) && ll_s(v[3])<=gmstoseconds(srclong) && ll_s(v[4])>=gmstoseconds(srclong))
                  {
                  sp=sp+v[0]+"~";
                  }
              }
              o.Close();
            }
            else
            {MessageBox.Show("Fisierul limite.txt fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentele");return;}
            // sp starts as "~", so a length under 2 means no map row matched.
            if(sp.Length<2)
            {MessageBox.Show("Coordonatele evenimentului nu se incadreaza in nici o harta disponibila");}
          
            else
            {
            string srcharta="";
            // When the position falls inside several maps, the zonazoster map is used only if it
            // is the sole match; otherwise it is removed and the first remaining name is used.
            if(sp=="~"+zonazoster+"~")
            {srcharta=zonazoster;}
            else
            {srcharta=primaHarta(sp,zonazoster);}
            f.harta=srcharta;
            double[] p;
            p=xy_from_latlon(srcharta,gmstoseconds(srclat),gmstoseconds(srclong));
            // Map coordinates are rounded and sent as a single "x~y" pair.
            f.detalii=Math.Round(p[0]).ToString()+"~"+Math.Round(p[1]).ToString();
            // Subitems 1, 2, 3 and 5 are joined with '~' as the label data for the one point.
            f.detalii2=raport3.SelectedItems[0].SubItems[1].Text+"~"+raport3.SelectedItems[0].SubItems[2].Text+"~"+raport3.SelectedItems[0].SubItems[3].Text+"~"+raport3.SelectedItems[0].SubItems[5].Text;
            f.ShowDialog();
            }
          }
        }
      }
    /// <summary>
    /// Collects every treeList3 row matching the selected listView5 row on subitems 1 and 2, and
    /// shows them all on one map that each positioned event falls in, if such a map exists.
    /// </summary>
    private void listView5_DoubleClick(object sender, System.EventArgs e)
      {
        if(listView5.SelectedItems.Count>0)
        {
          // label50 is visible only while the blocking work runs; Refresh repaints it at once
          // because the loop holds the UI thread.
          label50.Visible=true;
          label50.Refresh();
          string harta="";
          string detaliu2="";
          string detaliu="";
          for(int n=0;n<treeList3.Items.Count;n++)
          {
            if(treeList3.Items[n].SubItems[1].Text==listView5.SelectedItems[0].SubItems[0].Text && treeList3.Items[n].SubItems[2].Text==listView5.SelectedItems[0].SubItems[1].Text)
            {
              string srclat="0";
              string srclong="0";
              if(treeList3.Items[n].SubItems[4].Text.IndexOf("~")>=0)
              {
                srclat=treeList3.Items[n].SubItems[4].Text.Split('~')[0];
                srclong=treeList3.Items[n].SubItems[4].Text.Split('~')[1];
              }
              else
              {
                // Unlike the single-event handler, a missing raport_io.txt here leaves the
                // position at "0","0" and the row is skipped instead of stopping the handler.
                DateTime dx=new DateTime(int.Parse(treeList3.Items[n].SubItems[0].Text.Split('-')[0]),int.Parse(treeList3.Items[n].SubItems[0].Text.Split('-')[1]),int.Parse(treeList3.Items[n].SubItems[0].Text.Split('-')[2]),0,0,0);
                if(File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+dx.Year.ToString()+Path.DirectorySeparatorChar+dx.Month.ToString()+Path.DirectorySeparatorChar+dx.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_io.txt")==true)
                {
                  StreamReader o=File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+dx.Year.ToString()+Path.DirectorySeparatorChar+dx.Month.ToString()+Path.DirectorySeparatorChar+dx.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_io.txt");
                  string linie=null;
                  while ((linie=o.ReadLine())!=null)
                  {
                    string[] v=linie.Split('\t');
                    if(v[1].Replace("-","").ToLower()==treeList3.Items[n].SubItems[1].Text.Replace("-","").ToLower()&&v[2]==treeList3.Items[n].SubItems[3].Text)
                    {
                      srclat=v[5];
                      srclong=v[6];
                      break;
                    }
                  }
                  o.Close();
                }
              }
              string sp2="~";
              if(File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"limite.txt")==true)
              {
                StreamReader o=File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"limite.txt");
                string linie=null;
                while ((linie=o.ReadLine())!=null)
                {
                  string[] v=linie.Split('\t');
                  if(ll_s(v[1])<=gmstoseconds(srclat) && ll_s(v[2])>=gmstoseconds(srclat) && ll_s(v[3])<=gmstoseconds(srclong) && ll_s(v[4])>=gmstoseconds(srclong))
                  {
                    sp2=sp2+v[0]+"~";
                  }
                }
                o.Close();
              }
              else
              {MessageBox.Show("Fisierul limite.txt fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentele");return;}
              // If no map contains the point, the coordinates are reset so the check before the
              // append skips this row, and harta is left unchanged.
              if(sp2.Length<3)
              {srclat="0";srclong="0";}
              else
              {
                // harta holds the maps shared by all events seen so far. The first positioned
                // event sets it to its own list, and later ones narrow it. For example, "~A~B~"
                // and "~B~C~" leave "~B~".
                if(harta.Length>2)
                {
                  // Once harta is reduced to zonazoster alone, later events no longer change it.
                  if(!(harta=="~"+zonazoster+"~"))
                  {
                    string[] H=sp2.Split('~');
                    string Ht="~";
                    for(int Hx=0;Hx<H.Length;Hx++)
                    {
                      if(H[Hx].Length>0)
                      {
                        if(harta.IndexOf("~"+H[Hx]+"~")>=0)
                        {
                          Ht=Ht+H[Hx]+"~";
                        }
                      }
                    }
                    // If no map is shared, harta falls back to zonazoster, which is then kept
                    // like above.
                    harta=(Ht.Length>1?Ht:"~"+zonazoster+"~");
                  }
                }
                else
                {
                  harta=sp2;
                }
              }
              // Rows are appended only when neither coordinate is the string "0".
              if(srclat!="0" && srclong!="0")
              {
                // detaliu and detaliu2 are ';'-separated lists built in step, one entry per
                // positioned row, so index n in each refers to the same event.
                detaliu=detaliu+(detaliu.Length>0?";":"")+srclat+"~"+srclong;
                detaliu2=detaliu2+(detaliu2.Length>0?";":"")+treeList3.Items[n].SubItems[1].Text+"~"+treeList3.Items[n].SubItems[2].Text+"~"+treeList3.Items[n].SubItems[0].Text+" "+treeList3.Items[n].SubItems[3].Text+"~"+treeList3.Items[n].SubItems[5].Text;
              }
            }
          }
          // The final map is chosen by the same rule as for a single event. If nothing was
          // positioned, harta is "" and primaHarta also returns "".
          if(harta=="~"+zonazoster+"~")
          {harta=zonazoster;}
          else
          {harta=primaHarta(harta,zonazoster);}
          
          // The raw lists are split before being cleared so they can be rebuilt with converted
          // coordinates. dd and dd2 stay aligned because entries were appended in pairs.
          string[] dd=detaliu.Split(';');
          string[] dd2=detaliu2.Split(';');
          // An empty detaliu means no row got a position, so only the message is shown.
          if(detaliu.Length>0)
          {
            detaliu="";
            detaliu2="";
            for(int n=0;n<dd.Length;n++)
            {
              // A point that fails to convert is reported with its raw coordinates and dropped,
              // and its entry is dropped from detaliu2 as well.
              try{double[] xy=xy_from_latlon(harta,gmstoseconds(dd[n].Split('~')[0]),gmstoseconds(dd[n].Split('~')[1]));detaliu=detaliu+(detaliu.Length>0?";":"")+xy[0].ToString()+"~"+xy[1].ToString();detaliu2=detaliu2+(detaliu2.Length>0?";":"")+dd2[n];}
              catch{MessageBox.Show("1: "+dd[n]);}
            }
            // Unlike the single-event dialog, coordinates here are not rounded, and several points
            // are passed as ';'-separated "x~y" pairs.
            view_points f=new view_points();
            f.tip="EV";
            f.harta=harta;
            f.detalii=detaliu;
            f.detalii2=detaliu2;
            f.ShowDialog();
          }
          else
          {MessageBox.Show("Nici unul din evenimente nu a putut fi pozitionat\nmodulul gps nefiind functional la momentele respective");}
          // Runs after the dialog closes or the message is shown. An early return over a missing
          // limite.txt leaves label50 visible.
          label50.Visible=false;
          label50.Refresh();
        }
      }
    /// <summary>
    /// Removes the "~z~" entry from the '~'-delimited list and returns the first remaining name, or
    /// "" if none remains. For example, s "~Z~A~B~" with z "Z" becomes "~A~B~", which gives "A",
    /// while s "~Z~" gives "".
    /// </summary>
    private static string primaHarta(string s,string z)
      {
        string[] h=s.Replace("~"+z+"~","~").Split(new char[]{'~'},StringSplitOptions.RemoveEmptyEntries);
        return h.Length>0?h[0]:"";
      }
  }
}
