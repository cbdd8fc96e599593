/*
 * Polygon geometry helpers on a partial Form1 that read points as "x,y" text and polygons or lines
 * as such points joined by ";". p1intp2 is the main routine: it splits both polygons' edges at
 * their crossings (using isintersect2 and pesegment), classifies every resulting vertex with
 * pvspoligon, and traces closed rings from the edges of each polygon that lie inside or on the
 * other. It returns the rings traced from each side, separated by a newline. pesegment,
 * dist_p_segment and pvspoligon_simplificat are standalone numeric tests, while pvsliniefranta and
 * the two distanta_ methods measure distances through dist_P2PP. The methods that wrap their work
 * in try/catch report any exception as -1; p1intp2 and dist_p_segment have no such guard.
 */
using System;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using System.Data.OleDb;
using System.Net.Mail;
using AxShockwaveFlashObjects;
using System.Web;
namespace SELNODEX
{
	public partial class Form1 : System.Windows.Forms.Form ,MsHtmHstInterop.IDocHostUIHandler
	{

		#region Funcţii Poligoane
/// <summary>
/// Edge i runs from vertex i to vertex (i+1) modulo the count, so the last vertex joins the first.
/// The result is "-1" if any vertex can't be classified, pp1+"\n" if no vertex of the split first
/// polygon lies outside the second, "\n"+pp2 in the mirror case, and "\n" if neither has a vertex
/// strictly inside the other. Otherwise it is the first polygon's rings, a newline, then the
/// second's, with rings joined by "~" and points by ";".
/// </summary>
public string p1intp2(string pp1, string pp2)
{
	string t = pp1;
	string[] m1 = t.Split(';'), m2 = pp2.Split(';');
	int i;
	// a[i] and b[j] collect, as ";"-joined text, the crossing points that fall strictly inside
	// edge i of the first polygon and edge j of the second.
	string[] a = new string[m1.Length];
	for (i = 0; i < m1.Length; i++)
		a[i] = "";
	string[] b = new string[m2.Length];
	for (i = 0; i < m2.Length; i++)
		b[i] = "";
	int nNrPuncte = 0;
	for (i = 0; i < m1.Length; i++)
	{
		for (int j = 0; j < m2.Length; j++)
		{
			string[] t1 = m1[i].Split(','), t2 = m1[(i + 1) % m1.Length].Split(',');
			string[] t3 = m2[j].Split(','), t4 = m2[(j + 1) % m2.Length].Split(',');
			// The eight coordinate strings are the two edges' end points. The code reads a result
			// code from element 0 and a point from elements 1-2; for code "1" it also reads the
			// positions along each edge from elements 3 and 4.
			string[] sRez = isintersect2(new string[8] { t1[0], t1[1], t2[0], t2[1], t3[0], t3[1], t4[0], t4[1] });
			if (sRez[0] == "1")
			{
				// A crossing counts only when both positions lie in [0,1], that is, on both finite
				// edges. It is stored on an edge only when strictly inside it, because end points
				// are already vertices. Example: t=0.5 and u=1 adds the point to a[i] but not to
				// b[j].
				if (double.Parse(sRez[3]) >= 0 && double.Parse(sRez[3]) <= 1 && double.Parse(sRez[4]) >= 0 && double.Parse(sRez[4]) <= 1)
				{
					if (double.Parse(sRez[3]) > 0 && double.Parse(sRez[3]) < 1)
						a[i] += (a[i].Length>0?";":"")+ sRez[1] + "," + sRez[2];
					if (double.Parse(sRez[4]) > 0 && double.Parse(sRez[4]) < 1)
						b[j] += (b[j].Length>0?";":"")+ sRez[1] + "," + sRez[2];
					nNrPuncte++;
				}
			}
			else if (sRez[0] == "9")
			{
				// Code "9" supplies two points, in elements 1-2 and 3-4. Each is added to an edge
				// only if its text differs from both end vertices and pesegment places it on that
				// edge.
				if (sRez[1] + "," + sRez[2] != t1[0] + "," + t1[1] && sRez[1] + "," + sRez[2] != t2[0] + "," + t2[1] && pesegment(sRez[1], sRez[2], t1[0], t1[1], t2[0], t2[1]) == 1)
					a[i] += (a[i].Length>0?";":"")+ sRez[1] + "," + sRez[2];
				if (sRez[3] + "," + sRez[4] != t1[0] + "," + t1[1] && sRez[3] + "," + sRez[4] != t2[0] + "," + t2[1] && pesegment(sRez[3], sRez[4], t1[0], t1[1], t2[0], t2[1]) == 1)
					a[i] += (a[i].Length>0?";":"")+ sRez[3] + "," + sRez[4];
				if (sRez[1] + "," + sRez[2] != t3[0] + "," + t3[1] && sRez[1] + "," + sRez[2] != t4[0] + "," + t4[1] && pesegment(sRez[1], sRez[2], t3[0], t3[1], t4[0], t4[1]) == 1)
					b[j] += (b[j].Length>0?";":"")+ sRez[1] + "," + sRez[2];
				if (sRez[3] + "," + sRez[4] != t3[0] + "," + t3[1] && sRez[3] + "," + sRez[4] != t4[0] + "," + t4[1] && pesegment(sRez[3], sRez[4], t3[0], t3[1], t4[0], t4[1]) == 1)
					b[j] += (b[j].Length>0?";":"")+ sRez[3] + "," + sRez[4];
				nNrPuncte++;
			}
		}
	}
	// Each edge's extra points are sorted by squared distance from the edge's start vertex, and
	// equal neighbours are then dropped, so splicing them keeps the walk along the edge in order.
	// Example: start 0,0 with "3,0;1,0;1,0" sorts to 1,0 1,0 3,0 and ends as "1,0;3,0".
	if (nNrPuncte > 0)
	{
		for (i = 0; i < a.Length; i++)
		{
			if (a[i].Length > 0)
			{
				string[] t1 = m1[i].Split(','), ta = a[i].Split(';');
				for (int j = 0; j < ta.Length - 1; j++)
				{
					for (int k = j + 1; k < ta.Length; k++)
					{
						string[] t1p = ta[j].Split(','), t1m = ta[k].Split(',');
						if (Math.Pow(double.Parse(t1m[0]) - double.Parse(t1[0]), 2) + Math.Pow(double.Parse(t1m[1]) - double.Parse(t1[1]), 2) < Math.Pow(double.Parse(t1p[0]) - double.Parse(t1[0]), 2) + Math.Pow(double.Parse(t1p[1]) - double.Parse(t1[1]), 2))
						{
							string ct = ta[j];
							ta[j] = ta[k];
							ta[k] = ct;
						}
					}
				}
				a[i] = ta[0];
				for (int j = 1; j < ta.Length; j++)
					if (ta[j] != ta[j - 1])
					{
						a[i] += ";" + ta[j];
					}
			}
		}
		for (i = 0; i < b.Length; i++)
		{
			if (b[i].Length > 0)
			{
				string[] t1 = m2[i].Split(','), tb = b[i].Split(';');
				for (int j = 0; j < tb.Length - 1; j++)
				{
					for (int k = j + 1; k < tb.Length; k++)
					{
						string[] t1p = tb[j].Split(','), t1m = tb[k].Split(',');
						if (Math.Pow(double.Parse(t1m[0]) - double.Parse(t1[0]), 2) + Math.Pow(double.Parse(t1m[1]) - double.Parse(t1[1]), 2) < Math.Pow(double.Parse(t1p[0]) - double.Parse(t1[0]), 2) + Math.Pow(double.Parse(t1p[1]) - double.Parse(t1[1]), 2))
						{
							string ct = tb[j];
							tb[j] = tb[k];
							tb[k] = ct;
						}
					}
				}
				b[i] = tb[0];
				for (int j = 1; j < tb.Length; j++)
					if (tb[j] != tb[j - 1])
					{
						b[i] += ";" + tb[j];
					}
			}
		}
	}
	// ssa and ssb rebuild each polygon with its crossing points spliced in right after the vertex
	// that starts their edge.
	string ssa = m1[0] + (a[0].Length > 0 ? ";" + a[0] : ""), ssb = m2[0] + (b[0].Length > 0 ? ";" + b[0] : "");
	for (i = 1; i < a.Length; i++)
	{
		ssa += ";" + m1[i];
		if (a[i].Length > 0)
		{
			ssa += ";" + a[i];
		}
	}
	for (i = 1; i < b.Length; i++)
	{
		ssb += ";" + m2[i];
		if (b[i].Length > 0)
		{
			ssb += ";" + b[i];
		}
	}
	// Ap and Bp hold, as text, each augmented vertex's pvspoligon class against the other polygon:
	// "1" inside, "2" outside, "0" on its boundary, "-1" failure.
	string[] Av = ssa.Split(';'), Ap=new string[Av.Length];
	string[] Bv = ssb.Split(';'), Bp=new string[Bv.Length];
	// infa and ifb count vertices strictly inside the other polygon, ip1fb and ip1fa count those
	// outside it, and iout and iout2 count the failures.
	int infa = 0, ip1fb = 0, ifb = 0, ip1fa = 0, iout=0, iout2=0;
	for (i = 0; i < Av.Length; i++)
	{
		Ap[i] = pvspoligon(Av[i], ssb).ToString();
		if (Ap[i] == "1") infa++;
		else if (Ap[i] == "2") ip1fb++;
		else if (Ap[i] == "-1") iout++;
	}
	for (i = 0; i < Bv.Length; i++)
	{
		Bp[i] = pvspoligon(Bv[i], ssa).ToString();
		if (Bp[i] == "1") ifb++;
		else if (Bp[i] == "2") ip1fa++;
		else if (Bp[i] == "-1") iout2++;
	}
	// These checks run in this order, so two identical polygons, whose vertices all lie on each
	// other's boundary, return pp1 followed by a newline.
	if (iout > 0 || iout2 > 0) return "-1";
	if (ip1fb == 0) return pp1 + "\n";
	if (ip1fa == 0) return "\n" + pp2;
	if (infa == 0 && ifb == 0) return "\n";
	// s1 lists edges of the augmented first polygon as "p;q;cp,cq". Only edges whose two end
	// classes are each 0 or 1 are kept, so any edge touching an outside vertex is dropped;
	// i%Av.Length closes the ring from the last vertex to the first.
	string s1 = "";
	for (i = 1; i <= Av.Length; i++)
	{
		if (Ap[i - 1] == "0" && Ap[i % Av.Length] == "0")
		{
			string[] t1 = Av[i - 1].Split(','), t2 = Av[i % Av.Length].Split(',');
			// An edge with both ends on the other boundary may be a chord running outside it, so
			// its midpoint decides: the edge is kept only if the midpoint is inside or on the
			// boundary. Example: ends 0,0 and 2,0 test 1,0.
			if (pvspoligon(((double.Parse(t1[0]) + double.Parse(t2[0])) / 2).ToString() + "," + ((double.Parse(t1[1]) + double.Parse(t2[1])) / 2).ToString(), ssb) == 1 || pvspoligon(((double.Parse(t1[0]) + double.Parse(t2[0])) / 2).ToString() + "," + ((double.Parse(t1[1]) + double.Parse(t2[1])) / 2).ToString(), ssb) == 0)
			{
				s1 += "~" + Av[i - 1] + ";" + Av[i % Av.Length] + ";0,0";
			}
		}
		else if (Ap[i - 1] == "0" && Ap[i % Av.Length] == "1")
		{
			s1 += "~" + Av[i - 1] + ";" + Av[i % Av.Length] + ";0,1";
		}
		else if (Ap[i - 1] == "1" && Ap[i % Av.Length] == "0")
		{
			s1 += "~" + Av[i - 1] + ";" + Av[i % Av.Length] + ";1,0";
		}
		else if (Ap[i - 1] == "1" && Ap[i % Av.Length] == "1")
		{
			s1 += "~" + Av[i - 1] + ";" + Av[i % Av.Length] + ";1,1";
		}
	}
	// With no surviving edge, the split yields a single empty entry, which the tracing loops skip
	// as an unused slot.
	s1=s1.Trim('~');
	string[] ts1 = s1.Split('~'), ts1b;
	string s2 = "";
	for (i = 1; i <= Bv.Length; i++)
	{
		if (Bp[i - 1] == "0" && Bp[i % Bv.Length] == "0")
		{
			string[] t1 = Bv[i - 1].Split(','), t2 = Bv[i % Bv.Length].Split(',');
			if (pvspoligon(((double.Parse(t1[0]) + double.Parse(t2[0])) / 2).ToString() + "," + ((double.Parse(t1[1]) + double.Parse(t2[1])) / 2).ToString(), ssa) == 1 || pvspoligon(((double.Parse(t1[0]) + double.Parse(t2[0])) / 2).ToString() + "," + ((double.Parse(t1[1]) + double.Parse(t2[1])) / 2).ToString(), ssa) == 0)
			{
				s2 += "~" + Bv[i - 1] + ";" + Bv[i % Bv.Length] + ";0,0";
			}
		}
		else if (Bp[i - 1] == "0" && Bp[i % Bv.Length] == "1")
		{
			s2 += "~" + Bv[i - 1] + ";" + Bv[i % Bv.Length] + ";0,1";
		}
		else if (Bp[i - 1] == "1" && Bp[i % Bv.Length] == "0")
		{
			s2 += "~" + Bv[i - 1] + ";" + Bv[i % Bv.Length] + ";1,0";
		}
		else if (Bp[i - 1] == "1" && Bp[i % Bv.Length] == "1")
		{
			s2 += "~" + Bv[i - 1] + ";" + Bv[i % Bv.Length] + ";1,1";
		}
	}
	s2 = s2.Trim('~');
	ts1b = s2.Split('~');

	s1 = ""; s2 = "";
	// ts1f and ts2f are the reference edge lists. The working lists ts1 and ts1b are reset from
	// them after each ring, so only starting edges stay consumed for good.
	string[] ts1f = new string[ts1.Length];
	for (i = 0; i < ts1.Length; i++)
	{
		ts1f[i] = ts1[i];
	}
	string[] ts2f = new string[ts1b.Length];
	for (i = 0; i < ts1b.Length; i++)
	{
		ts2f[i] = ts1b[i];
	}
	// ins holds open paths: column 0 has the points walked so far, column 1 the current end point.
	// It has room for 100 paths; more would raise IndexOutOfRangeException, which this method does
	// not catch.
	string[,] ins = new string[100, 2];
	int nins = 0, nsel = 0;
	// Each pass takes the first unused "0,1" edge, which steps from the other polygon's boundary
	// inward, and grows paths from its inner end until they return to its boundary start sx1.
	// Passes repeat until no such edge is left.
	if (infa > 0)
	{
		bool cn = true;
		while (cn)
		{
			string sx1 = "", sx2 = "";
			for (i = 0; i < ts1.Length; i++)
			{
				if (ts1[i] != "")
				{
					string[] tss = ts1[i].Split(';');
					if (tss[2] == "0,1")
					{
						sx1 = tss[0];
						sx2 = tss[1];
						ins[0, 0] = sx1 + ";" + sx2;
						ins[0, 1] = sx2;
						nins = 1; nsel = 1;
						ts1[i] = "";
						ts1f[i] = "";
						break;
					}
				}
			}
			if (sx1 != "")
			{
				// Paths grow breadth-wise: every live path looks up edges of both polygons that
				// touch its end point. Rows added during a round wait for the next round, because
				// j stops at nsel.
				while (nsel > 0)
				{
					for (int j = 0; j < nsel; j++)
					{
						// sout gathers, as "~"-joined text, the far ends of the edges touching the
						// path end. Each matched edge is blanked in the working list so this walk
						// can't reuse it; the repeat test is a substring search on that text.
						int ncx = 0; string sout = "";
						for (i = 0; i < ts1.Length; i++)
						{
							if (ts1[i] != "")
							{
								string[] tss = ts1[i].Split(';');
								if (tss[0] == ins[j, 1] && sout.IndexOf(tss[1])<0)
								{
									sout = sout + (ncx > 0 ? "~" : "") + tss[1];
									ncx++;
									ts1[i] = "";
								}
								if (tss[1] == ins[j, 1] && sout.IndexOf(tss[0]) < 0)
								{
									sout = sout + (ncx > 0 ? "~" : "") + tss[0];
									ncx++;
									ts1[i] = "";
								}
							}
						}
						// Edges of the second polygon are followed too, so a ring can pass from
						// one boundary to the other at shared crossing points.
						for (i = 0; i < ts1b.Length; i++)
						{
							if (ts1b[i] != "")
							{
								string[] tss = ts1b[i].Split(';');
								if (tss[0] == ins[j, 1] && sout.IndexOf(tss[1]) < 0)
								{
									sout = sout + (ncx > 0 ? "~" : "") + tss[1];
									ncx++;
									ts1b[i] = "";
								}
								else if (tss[1] == ins[j, 1] && sout.IndexOf(tss[0]) < 0)
								{
									sout = sout + (ncx > 0 ? "~" : "") + tss[0];
									ncx++;
									ts1b[i] = "";
								}
							}
						}
						if (ncx > 0)
						{
							// ssins keeps the path as it was before this step. The first far end
							// extends row j in place, and each further one forks a new row from
							// the same prefix.
							string ssins = ins[j, 0];
							string[] ts = sout.Split('~');
							for (int ci = 0; ci < ts.Length; ci++)
							{
								// Reaching sx1 closes a ring, which is appended to s1 without
								// repeating sx1. Row j is cleared only if an earlier far end in
								// this step has not already extended it.
								if (ts[ci] == sx1)
								{
									s1 += (s1.Length > 0 ? "~" : "") + ssins;
									if (ssins == ins[j, 0])
									{
										ins[j, 0] = "";
										ins[j, 1] = "";
									}
								}
								else
								{
									if (ssins == ins[j, 0])
									{
										ins[j, 0] = ins[j, 0] + ";" + ts[ci];
										ins[j, 1] = ts[ci];
									}
									else
									{
										ins[nins, 0] = ssins + ";" + ts[ci];
										ins[nins, 1] = ts[ci];
										nins++;
									}
								}
							}
						}
						else
						{
							// A dead end clears row j.
							ins[j, 0] = "";
							ins[j, 1] = "";
						}
					}
					// Rows emptied by closure or dead ends are removed by shifting the later rows
					// up and lowering nins. The round loop ends when nins reaches 0.
					int ic = 0;
					while (ic < nins)
					{
						if (ins[ic, 0] == "")
						{
							for (int ci = ic + 1; ci < nins; ci++)
							{
								ins[ci - 1, 0] = ins[ci, 0];
								ins[ci - 1, 1] = ins[ci, 1];
							}
							nins--;
						}
						ic++;
					}
					nsel = nins;
				}
				// Restoring the working lists lets the next ring reuse any edge except the
				// starting edges, which were also blanked in ts1f.
				for (i = 0; i < ts1.Length; i++)
				{
					ts1[i] = ts1f[i];
				}
				for (i = 0; i < ts1b.Length; i++)
				{
					ts1b[i] = ts2f[i];
				}
			}
			else
			{
				cn = false;
			}
		}
	}
	// This pass swaps the roles: it starts from the second polygon's "0,1" edges, searches its own
	// edges before the first polygon's, reuses ins and nins, and collects its rings in s2.
	if (ifb > 0)
	{
		bool cn = true;
		while (cn)
		{
			string sx1 = "", sx2 = "";
			for (i = 0; i < ts1b.Length; i++)
			{
				if (ts1b[i] != "")
				{
					string[] tss = ts1b[i].Split(';');
					if (tss[2] == "0,1")
					{
						sx1 = tss[0];
						sx2 = tss[1];
						ins[0, 0] = sx1 + ";" + sx2;
						ins[0, 1] = sx2;
						nins = 1; nsel = 1;
						ts1b[i] = "";
						ts2f[i] = "";
						break;
					}
				}
			}
			if (sx1 != "")
			{
				while (nsel > 0)
				{
					for (int j = 0; j < nsel; j++)
					{
						int ncx = 0; string sout = "";
						for (i = 0; i < ts1b.Length; i++)
						{
							if (ts1b[i] != "")
							{
								string[] tss = ts1b[i].Split(';');
								if (tss[0] == ins[j, 1] && sout.IndexOf(tss[1]) < 0)
								{
									sout = sout + (ncx > 0 ? "~" : "") + tss[1];
									ncx++;
									ts1b[i] = "";
								}
								else if (tss[1] == ins[j, 1] && sout.IndexOf(tss[0]) < 0)
								{
									sout = sout + (ncx > 0 ? "~" : "") + tss[0];
									ncx++;
									ts1b[i] = "";
								}
							}
						}
						for (i = 0; i < ts1.Length; i++)
						{
							if (ts1[i] != "")
							{
								string[] tss = ts1[i].Split(';');
								if (tss[0] == ins[j, 1] && sout.IndexOf(tss[1]) < 0)
								{
									sout = sout + (ncx > 0 ? "~" : "") + tss[1];
									ncx++;
									ts1[i] = "";
								}
								else if (tss[1] == ins[j, 1] && sout.IndexOf(tss[0]) < 0)
								{
									sout = sout + (ncx > 0 ? "~" : "") + tss[0];
									ncx++;
									ts1[i] = "";
								}
							}
						}
						if (ncx > 0)
						{
							string ssins = ins[j, 0];
							string[] ts = sout.Split('~');
							for (int ci = 0; ci < ts.Length; ci++)
							{
								if (ts[ci] == sx1)
								{
									s2 += (s2.Length > 0 ? "~" : "") + ssins;
									if (ssins == ins[j, 0])
									{
										ins[j, 0] = "";
										ins[j, 1] = "";
									}
								}
								else
								{
									if (ssins == ins[j, 0])
									{
										ins[j, 0] = ins[j, 0] + ";" + ts[ci];
										ins[j, 1] = ts[ci];
									}
									else
									{
										ins[nins, 0] = ssins + ";" + ts[ci];
										ins[nins, 1] = ts[ci];
										nins++;
									}
								}
							}
						}
						else
						{
							ins[j, 0] = "";
							ins[j, 1] = "";
						}
					}
					int ic = 0;
					while (ic < nins)
					{
						if (ins[ic, 0] == "")
						{
							for (int ci = ic + 1; ci < nins; ci++)
							{
								ins[ci - 1, 0] = ins[ci, 0];
								ins[ci - 1, 1] = ins[ci, 1];
							}
							nins--;
						}
						ic++;
					}
					nsel = nins;
				}
				for (i = 0; i < ts1.Length; i++)
				{
					ts1[i] = ts1f[i];
				}
				for (i = 0; i < ts1b.Length; i++)
				{
					ts1b[i] = ts2f[i];
				}
			}
			else
			{
				cn = false;
			}
		}
	}
	// Either half may be empty when that side had no "0,1" edge or no path returned to its start.
	return s1 + "\n" + s2;
}
/// <summary>
/// Returns 1 when the point lies on the closed segment, 2 when it is on the segment's line but
/// beyond its ends, 0 when off the line, and -1 when a string fails to parse. Collinearity uses the
/// raw cross product against 1e-5, not scaled by length; the range test uses y for vertical
/// segments and x otherwise. Example: 1,1 against 0,0-2,2 gives cross 0 with x in [0,2], so 1; 3,3
/// gives 2.
/// </summary>
public int pesegment(string x0, string y0, string x1, string y1, string x2, string y2)
{
	try
	{
		double nx0 = double.Parse(x0), ny0 = double.Parse(y0),
			nx1 = double.Parse(x1), ny1 = double.Parse(y1), nx2 = double.Parse(x2), ny2 = double.Parse(y2);
		if (Math.Abs((nx0 - nx1) * (ny2 - ny1) - (nx2 - nx1) * (ny0 - ny1)) < Math.Pow(10, -5))
		{
			if (nx1 == nx2)
			{
				if (ny0 >= Math.Min(ny1, ny2) && ny0 <= Math.Max(ny1, ny2))
				{
					return 1;
				}
				return 2;
			}
			else
			{
				if (nx0 >= Math.Min(nx1, nx2) && nx0 <= Math.Max(nx1, nx2))
					return 1;
				return 2;
			}
		}
		return 0;
	}
	catch { return -1; }
}
/// <summary>
/// Projects the point onto the segment's line as param = dot/lenSq, clamps to the nearer end when
/// param falls outside [0,1], and returns the Euclidean distance to that point. Example: 1,1
/// against 0,0-2,0 gives param 0.5, closest point 1,0, distance 1. A zero-length segment keeps
/// param at -1 and measures to x1,y1.
/// </summary>
public double dist_p_segment(double x, double y, double x1, double y1, double x2, double y2)
{
	double dxp = x - x1,
		dyp = y - y1;
	double dxl = x2 - x1,
		dyl = y2 - y1;
	double dot = dxp * dxl + dyp * dyl;
	double lenSq = dxl * dxl + dyl * dyl;
	double param = -1;
	if (lenSq != 0) //in case of 0 length line
		param = dot / lenSq;
	double xx, yy;
	if (param < 0)
	{
		xx = x1;
		yy = y1;
	}
	else if (param > 1)
	{
		xx = x2;
		yy = y2;
	}
	else
	{
		xx = x1 + param * dxl;
		yy = y1 + param * dyl;
	}
	double dxx = x - xx,
		dyy = y - yy;
	return Math.Sqrt(dxx * dxx + dyy * dyy);
}
/// <summary>
/// Pozitia punctului fata de linia franta:
/// 0 pe linie, 1 mai aproape decat distanta, 2 mai departe, -1 eroare
/// </summary>
/// <param name="punct">punct</param>
/// <param name="xlf">x linie franta</param>
/// <param name="ylf">y linie franta</param>
/// <param name="distanta">distanta</param>
/// <returns>-1,0,1,2</returns>
public int pvsliniefranta(double[] punct, double[] xlf, double[] ylf, double distanta)
{
	try
	{
		// Segments join consecutive points only, with no closing edge, and element 1 of dist_P2PP
		// is read as the distance. The loop does not stop on a segment within distanta, because a
		// later one may still lie under 1e-10 and yield 0. With fewer than two points it returns
		// 2.
		int nrez = 2;
		for (int i = 0; i < xlf.Length - 1; i++)
		{
			double[] psegmax = dist_P2PP(punct[0], punct[1], xlf[i], ylf[i], xlf[i + 1], ylf[i + 1]);
			if (psegmax[1] < Math.Pow(10, -10))
			{
				nrez = 0;
				break;
			}
			else if (psegmax[1] < distanta)
			{
				nrez = 1;
			}
		}
		return nrez;
	}
	catch { return -1; }
}
/// <summary>
/// Pozitia punctului fata de poligon: 1 in interior, 2 in afara, -1 eroare
/// </summary>
/// <param name="punct">punct</param>
/// <param name="xpoligon">x poligon</param>
/// <param name="ypoligon">y poligon</param>
/// <returns>-1,1,2</returns>
public int pvspoligon_simplificat(double[] punct, double[] xpoligon, double[] ypoligon)
{
	// fx and fy are sized from their own arrays, so a ypoligon shorter than xpoligon makes an
	// index throw, which the catch turns into -1.
	double[] fx = new double[xpoligon.Length], fy = new double[ypoligon.Length];
	try
	{
		// This casts a ray toward +x. Vertices are shifted so the point is the origin, and an edge
		// counts when its ends lie on opposite sides of y=0 and it crosses at x>0; an odd count
		// means inside. The closing edge counts only if the arrays repeat the first vertex at the
		// end.
		int i, countPrecNeg = 0;

		fx[0] = xpoligon[0] - punct[0];
		fy[0] = ypoligon[0] - punct[1];
		// A vertex exactly on the ray is nudged by 1e-10 so it falls on one side, and the sign
		// product below never sees zero.
		if (fy[0] == 0)
		{
			fy[0] += Math.Pow(10, -10);
		}
		for (i = 1; i < xpoligon.Length; i++)
		{
			fx[i] = xpoligon[i] - punct[0];
			fy[i] = ypoligon[i] - punct[1];
			if (fy[i] == 0)
			{
				fy[i] += Math.Pow(10, -10);
			}
			if (fy[i - 1] * fy[i] < 0)
			{
				// If both ends are right of the point, the crossing is at x>0. If the ends
				// straddle x=0, the crossing x is computed. Example: ends -1,-1 and 3,1 give
				// -1+1*4/2 = 1 > 0, so the edge counts.
				if (fx[i - 1] >= 0 && fx[i] >= 0)
				{
					countPrecNeg++;
				}
				else if (fx[i - 1] * fx[i] < 0 && fx[i - 1] - fy[i - 1] * (fx[i] - fx[i - 1]) / (fy[i] - fy[i - 1]) > 0)
				{
					countPrecNeg++;
				}
			}
		}
		fx = null; fy = null;
		if (countPrecNeg % 2 == 0)
			return 2;
		else
			return 1;
	}
	catch
	{
		fx = null; fy = null;
		return -1;
	}
}
/// <summary>
/// Intoarce distanta minima a punctului de linia frantă (sir de puncte "x,y" separate prin ";")
/// -1 = date invalide
/// </summary>
/// <param name="punct">"x,y"</param>
/// <param name="liniefranta">"x0,y0;x1,y1;...;xn,yn"</param>
/// <returns>distanta minima sau -1</returns>
public double distanta_punct_liniefranta(string punct, string liniefranta)
{
	try
	{
		string[] xpoz = punct.Split(',');
		if (xpoz.Length != 2) return -1;
		string[] xclp = liniefranta.Split(';');
		// Fewer than three points returns -1, so a two-point line is rejected. The chain stays
		// open, with no edge from the last point back to the first.
		if (xclp.Length < 3) return -1;
		// The start value 1000000 is also the result when every segment is farther than that.
		double dist = 1000000;
		for (int i = 1; i < xclp.Length; i++)
		{
			string[] xb = xclp[i - 1].Split(','); string[] xe = xclp[i].Split(',');
			dist = Math.Min(dist, dist_P2PP(double.Parse(xpoz[0]), double.Parse(xpoz[1]),
				double.Parse(xb[0]), double.Parse(xb[1]), double.Parse(xe[0]), double.Parse(xe[1]))[1]);
		}
		return dist;
	}
	catch
	{
		return -1;
	}
}
/// <summary>
/// Intoarce distanta minima a punctului de zona, incluzand interiorul ei
/// -1 = date invalide; 0 = inauntru sau la mai putin de 0.1 de limita; altfel distanta minima
/// </summary>
/// <param name="punct">"x,y"</param>
/// <param name="zona">"x0,y0;x1,y1;...;xn,yn"</param>
/// <returns>distanta minima, 0 sau -1</returns>
public double distanta_punct_zona(string punct, string zona)
{
	try
	{
		string[] xpoz = punct.Split(',');
		if (xpoz.Length != 2) return -1;
		string[] xclp = zona.Split(';');
		if (xclp.Length < 3) return -1;
		int i, n = 0;
		double dist = 1000000, xint = 0;
		// i runs up to xclp.Length and wraps with i%Length, so the last vertex joins the first.
		// The 0.1 test sees the running minimum and returns as soon as any edge is that close.
		for (i = 1; i <= xclp.Length; i++)
		{
			string[] xb = xclp[i - 1].Split(','); string[] xe = xclp[i % xclp.Length].Split(',');
			dist = Math.Min(dist, dist_P2PP(double.Parse(xpoz[0]), double.Parse(xpoz[1]),
				double.Parse(xb[0]), double.Parse(xb[1]), double.Parse(xe[0]), double.Parse(xe[1]))[1]);
			if (dist < 0.1) return 0;
			// The half-open test min<y<=max counts a vertex shared by two edges once. Edges whose
			// y texts match are skipped, and a vertical edge counts whenever the point is not to
			// its right.
			if (double.Parse(xpoz[1]) > Math.Min(double.Parse(xb[1]), double.Parse(xe[1])))
			{
				if (double.Parse(xpoz[1]) <= Math.Max(double.Parse(xb[1]), double.Parse(xe[1])))
				{
					if (double.Parse(xpoz[0]) <= Math.Max(double.Parse(xb[0]), double.Parse(xe[0])))
					{
						if (xb[1] != xe[1])
						{
							xint = (double.Parse(xpoz[1]) - double.Parse(xb[1])) * (double.Parse(xe[0]) - double.Parse(xb[0]))
								/ (double.Parse(xe[1]) - double.Parse(xb[1])) + double.Parse(xb[0]);
							if (xb[0] == xe[0] || double.Parse(xpoz[0]) <= xint)
							{
								n++;
							}
						}
					}
				}
			}
		}
		// An odd crossing count means inside, reported as 0 like a point near the boundary;
		// otherwise the minimum edge distance is returned.
		if (n % 2 == 0)
			return dist;
		else
			return 0;
	}
	catch
	{
		return -1;
	}
}
/// <summary>
/// Pozitia punctului fata de poligon: 0 pe limita, 1 in interior, 2 in afara, -1 eroare
/// </summary>
/// <param name="punct">"x,y"</param>
/// <param name="poligon">"x0,y0;x1,y1;...;xn,yn"</param>
/// <returns>-1,0,1,2</returns>
public int pvspoligon(string punct, string poligon)
{
	try
	{
		string[] xpoz = punct.Split(',');
		if (xpoz.Length != 2) return -1;
		string[] xclp = poligon.Split(';');
		if (xclp.Length < 3) return -1;
		int i,n=0;
		double xint = 0;
		// Example: 1,1 in 0,0;2,0;2,2;0,2. Only edge 2,0-2,2 meets 0<1<=2 with x<=2, and it is
		// vertical, so n=1 and the result is 1.
		for (i = 1; i <= xclp.Length; i++)
		{
			string[] xb = xclp[i - 1].Split(','); string[] xe = xclp[i % xclp.Length].Split(',');
			// A point on any edge returns 0 before crossings are counted, so boundary points never
			// reach the parity test.
			if (pesegment(xpoz[0],xpoz[1],xb[0],xb[1],xe[0],xe[1]) == 1) return 0;
			if (double.Parse(xpoz[1]) > Math.Min(double.Parse(xb[1]), double.Parse(xe[1])))
			{
				if (double.Parse(xpoz[1]) <= Math.Max(double.Parse(xb[1]), double.Parse(xe[1])))
				{
					if (double.Parse(xpoz[0]) <= Math.Max(double.Parse(xb[0]), double.Parse(xe[0])))
					{
						if (xb[1] != xe[1])
						{
							xint = (double.Parse(xpoz[1]) - double.Parse(xb[1])) * (double.Parse(xe[0]) - double.Parse(xb[0]))
								/ (double.Parse(xe[1]) - double.Parse(xb[1])) + double.Parse(xb[0]);
							if (xb[0] == xe[0] || double.Parse(xpoz[0]) <= xint)
							{
								n++;
							}
						}
					}
				}
			}
		}
		if (n % 2 == 0)
			return 2;
		else
			return 1;
	}
	catch
	{
		return -1;
	}
}
		#endregion
	}
}
