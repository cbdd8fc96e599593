/*
 * Converts a point given as xx, yy into a two-element double array. A map name selects a fixed set
 * of constants, which are handed to one of two helpers, inv_rototrans or inv_rotozone, declared
 * elsewhere in this partial form class. Control passes from the caller's map name through a single
 * switch: named places go to inv_rototrans, sheet codes such as "L-35-42" go to inv_rotozone, and
 * an unknown name falls to a default that returns zeros. The method keeps no state and reads no
 * fields, so calls may come in any order, and the result depends only on the three arguments and
 * on the two helpers.
 */
using System.Resources;
using System.Runtime.CompilerServices;
using System.Web;
using System.Windows.Forms;

namespace SELNODEX
{
    public partial class geofpunctecentrale : Form
    {
        /// <summary>
        /// Gets its result in one step: the switch picks the constants for harta and returns
        /// whatever array the chosen helper builds, without checking or changing it. xx and yy are
        /// passed through unchanged as the first two arguments of every call. Matching uses C#
        /// string equality, so it is exact and case-sensitive: "cluj" or "Cluj " fall to the
        /// default just like an unknown name does.
        /// </summary>
        internal double[] latlon_from_xy2(double xx, double yy, string harta)
        {
            // Case labels fall into two families with different call shapes. From "Romania" to
            // "Babadag", each case passes seven numeric constants to inv_rototrans, sometimes
            // followed by "S" or "D". From "K-34-10" to "M-35-139", each case passes four to seven
            // numeric constants to inv_rotozone, sometimes followed by "S". A null harta matches
            // no case and reaches the default.
            switch (harta)
            {
                case "Romania":
                    {
                        // Passes "S" as the tenth argument. Cases that leave the string out, such
                        // as "Moldova", get whatever inv_rototrans supplies when that argument is
                        // missing, so the flag can change the result even when every number is the
                        // same.
                        return inv_rototrans(xx, yy, 90200.06, 165414.52, 4.466, 6.42, 0, 0, 0, "S");
                    }

                case "Moldova":
                    {
                        // Worked trace: latlon_from_xy2(10, 20, "Moldova") becomes
                        // inv_rototrans(10, 20, 102600, 169200, 8.5333333, 12.8, 0, 0, 0) with no
                        // trailing string, and the array that call returns is handed straight back
                        // to the caller.
                        return inv_rototrans(xx, yy, 102600d, 169200d, 8.5333333, 12.8, 0, 0, 0);
                    }

                case "Austria":
                    {
                        // Same shape as "Moldova": the third and fourth constants are whole
                        // numbers, the last three numeric slots are zero, and no flag string
                        // follows.
                        return inv_rototrans(xx, yy, 48600d, 170400d, 5.333333333d, 8d, 0, 0, 0);
                    }

                case "AlbaIulia":
                    {
                        // Unlike the cases above, "AlbaIulia" passes nonzero values (64, 39 and
                        // 60) in the seventh to ninth numeric slots and "D" as the flag. Editing
                        // any of them changes the output for this map name only.
                        return inv_rototrans(xx, yy, 84877d, 165885.5d, 538d, 777d, 64d, 39d, 60d, "D");
                    }

                case "Arad":
                    {
                        // These constants carry many decimal places. Keep them verbatim: the
                        // switch passes them to inv_rototrans as literal doubles with no rounding,
                        // so trimming digits changes every result for "Arad".
                        return inv_rototrans(xx, yy, 76743.70957d, 166235.6887d, 307.0527077d, 439.6496919d, 0, 0, 0);
                    }

                case "Bacau":
                    {
                        // Only the seventh numeric slot is nonzero here (31), with zeros after it
                        // and "D" as the flag.
                        return inv_rototrans(xx, yy, 96871d, 167632.4d, 519d, 755d, 31d, 0d, 0d, "D");
                    }

                case "BaiaMare":
                    {
                        // 472 and 700 are int literals; C# widens them to double at the call, so
                        // they behave as 472.0 and 700.0 and the missing d suffix makes no
                        // difference.
                        return inv_rototrans(xx, yy, 84871d, 171563.5d, 472, 700, 0, 0, 0);
                    }

                case "Botosani":
                    {
                        // Same pattern as "Bacau": a small nonzero seventh slot (8), zeros in the
                        // next two, and "D" as the flag.
                        return inv_rototrans(xx, yy, 95970d, 171902.4d, 569d, 847d, 8d, 0d, 0d, "D");
                    }

                case "Braila":
                    {
                        // Both the seventh and the eighth numeric slots are nonzero (90 and 22),
                        // and the ninth is zero. The integer literals are widened to double, as in
                        // "BaiaMare".
                        return inv_rototrans(xx, yy, 100651d, 162989d, 376, 535, 90, 22, 0, "D");
                    }

                case "Brasov":
                    {
                        // Only the eighth numeric slot is set (30) and no flag string is passed.
                        // The same 30 appears in the eighth slot of "DrobetaTurnuSeverin" and
                        // "Galati", but those pass "D" and "S".
                        return inv_rototrans(xx, yy, 92194.26d, 164303.62d, 430d, 608d, 0d, 30d, 0d);
                    }

                case "Bucharest":
                    {
                        // Passes "S" with zeros in all three trailing numeric slots. "Pitesti",
                        // "Sibiu" and "Targoviste" further down use the same pattern.
                        return inv_rototrans(xx, yy, 93975.2d, 159980.48d, 141.3d, 196d, 0d, 0d, 0d, "S");
                    }

                case "Buzau":
                    {
                        // Sets the seventh slot to 17 and passes no flag string, so the string
                        // parameter is left to inv_rototrans.
                        return inv_rototrans(xx, yy, 96520d, 162538d, 473d, 670d, 17d, 0d, 0d);
                    }

                case "Calarasi":
                    {
                        // The fifth and sixth constants are equal (489.15 each). In many other
                        // named cases the sixth is clearly larger than the fifth, so both values
                        // must be entered separately when they are copied.
                        return inv_rototrans(xx, yy, 98391.23d, 159120.9d, 489.15d, 489.15d, 0d, 0d, 0d);
                    }

                case "Cluj":
                    {
                        // Seventh slot 2, zeros after, no flag; the shape matches "Zalau" near the
                        // end of this family.
                        return inv_rototrans(xx, yy, 85013d, 168348d, 238d, 348d, 2d, 0d, 0d);
                    }

                case "Constanta":
                    {
                        // The fifth and sixth constants differ only in the fifth decimal place,
                        // and the trailing slots are all zero, with no flag.
                        return inv_rototrans(xx, yy, 103056.76d, 159003.3592d, 336.1167252d, 336.097092d, 0d, 0d, 0d);
                    }

                case "Craiova":
                    {
                        // Passes "D" with a seventh slot of 3; like every case in this switch, it
                        // is matched only by the exact spelling "Craiova".
                        return inv_rototrans(xx, yy, 85672.5d, 159550.2d, 493d, 620d, 3d, 0d, 0d, "D");
                    }

                case "Deva":
                    {
                        // The fifth constant (559.02) is slightly larger than the sixth (557.1).
                        // Keep the two in this order, because inv_rototrans receives them by
                        // position.
                        return inv_rototrans(xx, yy, 82467.4d, 165160.021d, 559.02d, 557.1d, 0d, 0d, 0d);
                    }

                case "DrobetaTurnuSeverin":
                    {
                        // Combines a zero seventh slot, 30 in the eighth slot and "D" as the flag.
                        return inv_rototrans(xx, yy, 81575.3d, 160669.5d, 880d, 1190d, 0d, 30d, 0d, "D");
                    }

                case "Focsani":
                    {
                        // All three trailing slots are written as int 0 and no flag is passed;
                        // this is numerically the same as writing 0d.
                        return inv_rototrans(xx, yy, 97860.5d, 164509.5d, 710d, 1017d, 0, 0, 0);
                    }

                case "Galati":
                    {
                        // Passes "S" with 30 in the eighth slot. Its fifth and sixth constants are
                        // among the smaller ones in this family.
                        return inv_rototrans(xx, yy, 100968.34d, 163572.65d, 216.754d, 310.894d, 0d, 30d, 0d, "S");
                    }

                case "Iasi":
                    {
                        // Seventh slot 1 with "S". "Ploiesti" uses the same trailing pattern with
                        // different leading constants.
                        return inv_rototrans(xx, yy, 99320d, 169776d, 352d, 520d, 1d, 0d, 0d, "S");
                    }

                case "Medgidia":
                    {
                        // Sets both the seventh (1) and the eighth (50) slots without a flag
                        // string. This combination also appears in "Resita", which passes "D".
                        return inv_rototrans(xx, yy, 101812.3d, 159288.8d, 665d, 928d, 1d, 50d, 0d);
                    }

                case "MiercureaCiuc":
                    {
                        // Passes "S" with only the eighth slot set (40).
                        return inv_rototrans(xx, yy, 92901.6d, 166882.8d, 469d, 680d, 0d, 40d, 0d, "S");
                    }

                case "Oradea":
                    {
                        // Seventh slot 1 and no flag; otherwise the same shape as "Cluj", only
                        // with different values.
                        return inv_rototrans(xx, yy, 78980d, 169438d, 330d, 485d, 1d, 0d, 0d);
                    }

                case "PiatraNeamt":
                    {
                        // Uses the seventh and eighth slots together (1 and 25) with "S" as the
                        // flag.
                        return inv_rototrans(xx, yy, 94958d, 168947d, 536d, 785d, 1d, 25d, 0d, "S");
                    }

                case "Pitesti":
                    {
                        // "S" with all-zero trailing slots, the same shape as "Bucharest".
                        return inv_rototrans(xx, yy, 89591.8d, 161424.6d, 269d, 379d, 0d, 0d, 0d, "S");
                    }

                case "Ploiesti":
                    {
                        // Seventh slot 1 with "S", the same trailing pattern as "Iasi".
                        return inv_rototrans(xx, yy, 93680.2d, 161775d, 478d, 675d, 1d, 0d, 0d, "S");
                    }

                case "Resita":
                    {
                        // Seventh slot 1, eighth slot 50 and "D": the same trailing numbers as
                        // "Medgidia" but with a flag string.
                        return inv_rototrans(xx, yy, 78868.5d, 163110.89d, 376d, 535d, 1d, 50d, 0d, "D");
                    }

                case "SatuMare":
                    {
                        // Seventh slot 1 with "D" as the flag.
                        return inv_rototrans(xx, yy, 82361d, 172021d, 527d, 785d, 1d, 0d, 0d, "D");
                    }

                case "SfantuGheorghe":
                    {
                        // Passes "S" with only the eighth slot set (25). "PiatraNeamt" also has 25
                        // in that slot, but its seventh slot is 1, not zero.
                        return inv_rototrans(xx, yy, 92834.5d, 165118.5d, 623d, 895d, 0d, 25d, 0d, "S");
                    }

                case "Sibiu":
                    {
                        // "S" with all-zero trailing slots. Only the four leading constants tell
                        // this case apart from "Pitesti" and "Targoviste".
                        return inv_rototrans(xx, yy, 86930.6d, 164845.2d, 516d, 740d, 0d, 0d, 0d, "S");
                    }

                case "Suceava":
                    {
                        // Seventh slot 2 with "S" as the flag.
                        return inv_rototrans(xx, yy, 94560.9d, 171601d, 393d, 584d, 2d, 0d, 0d, "S");
                    }

                case "Targoviste":
                    {
                        // "S" with zero trailing slots; the fifth and sixth constants (616 and
                        // 870) are written as whole numbers.
                        return inv_rototrans(xx, yy, 91672d, 161737d, 616d, 870d, 0d, 0d, 0d, "S");
                    }

                case "TarguJiu":
                    {
                        // The sixth constant 448 and the trailing zeros are int literals mixed
                        // with doubles. All of them are widened to double, so the call is the same
                        // as writing 448d and 0d.
                        return inv_rototrans(xx, yy, 83782.06d, 162144.6d, 448.04, 448, 0, 0, 0);
                    }

                case "TarguMures":
                    {
                        // Seventh slot 1, eighth slot 45 and "D" as the flag.
                        return inv_rototrans(xx, yy, 88403d, 167559d, 413d, 600d, 1d, 45d, 0d, "D");
                    }

                case "Timisoara":
                    {
                        // Constants are given to many decimal places with zero trailing slots and
                        // no flag, in the same style as "Arad".
                        return inv_rototrans(xx, yy, 76402.20605d, 164694.6711d, 302.9206741d, 436.7967853d, 0, 0, 0);
                    }

                case "Tulcea":
                    {
                        // Passes seventh slot 2 with "D". The sixth constant (1300.86) is about
                        // twice the fifth (670.46), a bigger gap than in the nearby cases.
                        return inv_rototrans(xx, yy, 103678.83d, 162640.92d, 670.459928d, 1300.863419d, 2, 0, 0, "D");
                    }

                case "Vaslui":
                    {
                        // Seventh slot 5 with "D"; the fifth and sixth constants (1202 and 1750)
                        // are the largest pair in the named-place family.
                        return inv_rototrans(xx, yy, 99817d, 167894d, 1202d, 1750d, 5d, 0d, 0d, "D");
                    }

                case "Zalau":
                    {
                        // Seventh slot 2 and no flag, matching the trailing pattern of "Cluj".
                        return inv_rototrans(xx, yy, 83018d, 169870d, 676d, 995d, 2d, 0d, 0d);
                    }

                case "Giurgiu":
                    {
                        // From here to "Babadag", each named case uses all-zero trailing slots
                        // with no flag and fifth and sixth constants that are nearly equal.
                        return inv_rototrans(xx, yy, 93460.88398d, 158052.5464d, 557.812d, 557.5d, 0d, 0d, 0d);
                    }

                case "Campina":
                    {
                        // Same shape as "Giurgiu": nearly equal fifth and sixth constants, zeros
                        // after them, and no flag.
                        return inv_rototrans(xx, yy, 92622.39377d, 162466.231d, 672.2834375d, 671.641791d, 0d, 0d, 0d);
                    }

                case "Mangalia":
                    {
                        // Nearly equal fifth and sixth constants and zero trailing slots; the
                        // result comes straight from inv_rototrans.
                        return inv_rototrans(xx, yy, 102874.0674d, 157745.8802d, 675.884682d, 671.3985279d, 0d, 0d, 0d);
                    }

                case "RamnicuValcea":
                    {
                        // Same trailing shape as the cases just above: zeros and no flag.
                        return inv_rototrans(xx, yy, 87787.4214d, 162340.6751d, 448.1321839d, 447.8096021d, 0d, 0d, 0d);
                    }

                case "Alexandria":
                    {
                        // The trailing zeros are written as int literals here, while the
                        // neighbouring cases write 0d. Both widen to the same double.
                        return inv_rototrans(xx, yy, 91183.14d, 158310.54d, 767.71d, 768.16d, 0, 0, 0);
                    }

                case "Cernavoda":
                    {
                        // Zero trailing slots and no flag. The fifth constant (669.49) is slightly
                        // smaller than the sixth (672.38).
                        return inv_rototrans(xx, yy, 100896.83d, 159620.39d, 669.49d, 672.38d, 0, 0, 0);
                    }

                case "EforieNord":
                    {
                        // The fifth and sixth constants are close to each other and both near
                        // 1119.
                        return inv_rototrans(xx, yy, 103091.17d, 158603.33d, 1119.88d, 1119.18d, 0d, 0d, 0d);
                    }

                case "EforieSud":
                    {
                        // The leading constants differ from "EforieNord" by only a few tens of
                        // units, so the two cases must not be swapped by mistake.
                        return inv_rototrans(xx, yy, 103125.68d, 158500.43d, 1138.07d, 1122.11d, 0d, 0d, 0d);
                    }

                case "Navodari":
                    {
                        // Zero trailing slots and no flag, like the other cases in this run.
                        return inv_rototrans(xx, yy, 102976.86d, 159562.71d, 661.05d, 672.68d, 0d, 0d, 0d);
                    }

                case "Bistrita":
                    {
                        // The fifth and sixth constants (447.87 and 447.86) are almost identical.
                        return inv_rototrans(xx, yy, 88186.21d, 169692.49d, 447.87d, 447.86d, 0d, 0d, 0d);
                    }

                case "Babadag":
                    {
                        // "Babadag" is the last case that calls inv_rototrans; the labels after it
                        // use the sheet-code form and call inv_rotozone.
                        return inv_rototrans(xx, yy, 103388.28d, 161632.08d, 672.05d, 671.84d, 0d, 0d, 0d);
                    }

                case "K-34-10":
                    {
                        // First sheet-code case. It passes only four numeric constants, so the
                        // remaining parameters of inv_rotozone get whatever values that method
                        // supplies when they are left out. In every "-34-" sheet the first
                        // constant is in the 4.4 to 4.8 million range, and in every "-35-" sheet
                        // it is in the 5.2 to 5.8 million range.
                        return inv_rotozone(xx, yy, 4640699.415d, 4856985.379d, 3.860310038d, 4.077306612d);
                    }

                case "K-34-11":
                    {
                        // Passes six numeric constants, the four leading ones plus two more (1 and
                        // 2), and no flag string.
                        return inv_rotozone(xx, yy, 4681047.644d, 4857652.406d, 3.810130285d, 4.13991739d, 1d, 2d);
                    }

                case "K-34-12":
                    {
                        return inv_rotozone(xx, yy, 4721200.488d, 4859176.171d, 3.813526222d, 4.300998143d, 1d, 20d);
                    }

                case "K-35-1":
                    {
                        // The "K-35" cases up to "K-35-4" pass seven numeric constants plus "S".
                        // "K-35-5" through "K-35-10" go back to the shorter forms.
                        return inv_rotozone(xx, yy, 5278900.793d, 4859014.244d, 3.860998218d, 4.158825405d, 1d, 50d, 0d, "S");
                    }

                case "K-35-2":
                    {
                        return inv_rotozone(xx, yy, 5319100.425d, 4857800.108d, 3.862944664d, 4.124842429d, 1d, 35d, 0d, "S");
                    }

                case "K-35-3":
                    {
                        return inv_rotozone(xx, yy, 5359582.347d, 4856280.988d, 3.913672197d, 4.009735701d, 0d, 20d, 0d, "S");
                    }

                case "K-35-4":
                    {
                        return inv_rotozone(xx, yy, 5399708.133d, 4856105.053d, 3.879818516d, 4.136833186d, 0d, 50d, 0d, "S");
                    }

                case "K-35-5":
                    {
                        // Four numeric constants only, with no extra slots and no flag.
                        return inv_rotozone(xx, yy, 5439620.011d, 4855706.982d, 3.855010845d, 4.103105599d);
                    }

                case "K-35-8":
                    {
                        return inv_rotozone(xx, yy, 5560246.105d, 4855630.729d, 3.787799188d, 4.188330642d);
                    }

                case "K-35-9":
                    {
                        // Six numeric constants: a zero fifth slot and 20 in the sixth.
                        return inv_rotozone(xx, yy, 5600570.086d, 4856308.543d, 3.803151678d, 4.202205856d, 0d, 20d);
                    }

                case "K-35-10":
                    {
                        return inv_rotozone(xx, yy, 5641003.126d, 4856998.761d, 3.775120357d, 4.230849367d, 1d, 50d);
                    }

                case "K-35-15":
                    {
                        // Seven numeric constants plus "S". This is the only form in which
                        // inv_rotozone calls receive a flag string, and that string is always "S".
                        return inv_rotozone(xx, yy, 5359021.297d, 4819259.449d, 3.875024961d, 4.055376864d, 0d, 10d, 0d, "S");
                    }

                case "K-35-16":
                    {
                        return inv_rotozone(xx, yy, 5398955.202d, 4819106.843d, 3.876537175d, 4.078845065d, 1d, 40d, 0d, "S");
                    }

                case "L-34-9":
                    {
                        // The "L-34" block begins here. The pattern in which the second constant
                        // falls as the sheet number rises within a column (for example about 5.30
                        // million for "L-34-9" and about 4.90 million for "L-34-142") suggests
                        // where a new sheet's value should sit.
                        return inv_rotozone(xx, yy, 4593405.295d, 5300660.274d, 4.040796578d, 4.201091639d, 0d, 45d);
                    }

                case "L-34-10":
                    {
                        // One of the few "L-34" cases with a full seven-constant call and "S"; its
                        // fifth to seventh slots are all zero.
                        return inv_rotozone(xx, yy, 4631092.846d, 5300672.689d, 3.994704755d, 4.231070736d, 0d, 0d, 0d, "S");
                    }

                case "L-34-11":
                    {
                        return inv_rotozone(xx, yy, 4668420.066d, 5302391.111d, 4.131506176d, 4.186355464d, 1d, 50d);
                    }

                case "L-34-12":
                    {
                        return inv_rotozone(xx, yy, 4705673.093d, 5303925.97d, 4.10572913d, 4.235224315d, 1d, 20d);
                    }

                case "L-34-20":
                    {
                        // Four constants only. For "L-34-20" the switch supplies no values past
                        // the four leading constants.
                        return inv_rotozone(xx, yy, 4556442.834d, 5263167.912d, 4.03899528d, 4.185543324d);
                    }

                case "L-34-21":
                    {
                        return inv_rotozone(xx, yy, 4594189.284d, 5263708.857d, 4.183479151d, 4.215714287d, 1d, 0d);
                    }

                case "L-34-22":
                    {
                        return inv_rotozone(xx, yy, 4632086.878d, 5264399.044d, 4.005642407d, 4.2418604d, 0d, 20d);
                    }

                case "L-34-23":
                    {
                        return inv_rotozone(xx, yy, 4669390.076d, 5265397.918d, 4.060290648d, 4.13052962d, 1d, 40d);
                    }

                case "L-34-24":
                    {
                        // The first constant is a whole number (4707000) written without decimals;
                        // it is still passed as a double.
                        return inv_rotozone(xx, yy, 4707000d, 5266643.517d, 3.960714353d, 4.255791448d, 0d, 0d, 0d, "S");
                    }

                case "L-34-32":
                    {
                        return inv_rotozone(xx, yy, 4556704.811d, 5226201.635d, 4.021163262d, 4.154273006d, 0d, 40d);
                    }

                case "L-34-33":
                    {
                        return inv_rotozone(xx, yy, 4594657.314d, 5226500.671d, 4.1000313d, 4.210902825d, 1d, 0d);
                    }

                case "L-34-34":
                    {
                        return inv_rotozone(xx, yy, 4633526.473d, 5226644.989d, 3.971482791d, 4.233835458d);
                    }

                case "L-34-35":
                    {
                        return inv_rotozone(xx, yy, 4670709.329d, 5228398.668d, 4.048531165d, 4.140443454d, 1d, 10d);
                    }

                case "L-34-36":
                    {
                        return inv_rotozone(xx, yy, 4708450.677d, 5229555.121d, 4.027967889d, 4.159456099d, 1d, 30d);
                    }

                case "L-34-43":
                    {
                        return inv_rotozone(xx, yy, 4519005.273d, 5188809.043d, 4.014209318d, 4.158560278d);
                    }

                case "L-34-44":
                    {
                        // The third constant (about 3.53) is lower than most of its neighbours,
                        // which sit near 4. It is passed through like the others, so this entry is
                        // the only thing that decides it.
                        return inv_rotozone(xx, yy, 4554255.795d, 5189201.087d, 3.529257639d, 4.056099683d, 1d, 0d);
                    }

                case "L-34-45":
                    {
                        return inv_rotozone(xx, yy, 4595439.924d, 5189436.055d, 4.057441568d, 4.204051794d, 0d, 30d);
                    }

                case "L-34-46":
                    {
                        return inv_rotozone(xx, yy, 4633299.53d, 5190593.251d, 4.060375835d, 4.242250617d, 0d, 40d);
                    }

                case "L-34-47":
                    {
                        return inv_rotozone(xx, yy, 4671671.671d, 5191321.23d, 4.047686008d, 4.187962581d, 1d, 40d);
                    }

                case "L-34-48":
                    {
                        return inv_rotozone(xx, yy, 4710202.407d, 5192164.626d, 3.974787617d, 4.201790267d, 1d, 0d);
                    }

                case "L-34-55":
                    {
                        return inv_rotozone(xx, yy, 4519403.424d, 5151791.014d, 4.097715131d, 4.185964603d, 0d, 10d);
                    }

                case "L-34-56":
                    {
                        return inv_rotozone(xx, yy, 4557628.859d, 5151990.625d, 4.000836497d, 4.175174735d, 0d, 30d);
                    }

                case "L-34-57":
                    {
                        return inv_rotozone(xx, yy, 4595650.158d, 5152753.792d, 3.948961089d, 4.162636955d, 0d, 20d);
                    }

                case "L-34-58":
                    {
                        return inv_rotozone(xx, yy, 4634498.985d, 5153154.172d, 3.931885138d, 4.24145903d);
                    }

                case "L-34-59":
                    {
                        // Seven constants plus "S", matching "L-34-10" and "L-34-24" within the
                        // "L-34" block.
                        return inv_rotozone(xx, yy, 4673317.566d, 5154142.472d, 4.020986126d, 4.027090221d, 0d, 30d, 0d, "S");
                    }

                case "L-34-60":
                    {
                        return inv_rotozone(xx, yy, 4711102.442d, 5155414.823d, 4.000942535d, 4.175280534d, 1d, 30d);
                    }

                case "L-34-65":
                    {
                        return inv_rotozone(xx, yy, 4441955.134d, 5115005.116d, 4.024699261d, 4.130033719d);
                    }

                case "L-34-66":
                    {
                        return inv_rotozone(xx, yy, 4480586.608d, 5114864.997d, 4.001175545d, 4.134927536d);
                    }

                case "L-34-67":
                    {
                        return inv_rotozone(xx, yy, 4519295.416d, 5114700.455d, 4.00564222d, 4.159062947d);
                    }

                case "L-34-68":
                    {
                        return inv_rotozone(xx, yy, 4557894.879d, 5114946.414d, 4.003914143d, 4.18290526d, 0d, 40d);
                    }

                case "L-34-69":
                    {
                        return inv_rotozone(xx, yy, 4596617.041d, 5115206.373d, 3.991070195d, 4.209547865d, 0d, 30d);
                    }

                case "L-34-70":
                    {
                        return inv_rotozone(xx, yy, 4635238.413d, 5116146.531d, 3.904618802d, 4.200531393d, 0d, 20d);
                    }

                case "L-34-71":
                    {
                        return inv_rotozone(xx, yy, 4673759.749d, 5117207.782d, 3.990409813d, 4.181477109d, 1d, 0d);
                    }

                case "L-34-72":
                    {
                        // Uses 2 and 30 in the two extra slots. Extra-slot values in this file
                        // range from 0 to 3 in the first slot and from 0 to 50 in the second.
                        return inv_rotozone(xx, yy, 4712685.596d, 5118443.186d, 3.861337633d, 4.190671446d, 2d, 30d);
                    }

                case "L-34-77":
                    {
                        return inv_rotozone(xx, yy, 4441655.59d, 5077894.175d, 3.989624107d, 4.105251759d);
                    }

                case "L-34-78":
                    {
                        // The third constant (about 3.00) differs clearly from the values near 4
                        // in the neighbouring sheets. Because the switch applies it unchanged, any
                        // correction belongs in this line only.
                        return inv_rotozone(xx, yy, 4473903.06d, 5077750.194d, 3.000277816d, 4.142101608d);
                    }

                case "L-34-79":
                    {
                        return inv_rotozone(xx, yy, 4519423.858d, 5077708.31d, 3.952047155d, 4.174565814d);
                    }

                case "L-34-80":
                    {
                        return inv_rotozone(xx, yy, 4558303.212d, 5077901.802d, 3.978458385d, 4.176893462d, 0d, 20d);
                    }

                case "L-34-81":
                    {
                        return inv_rotozone(xx, yy, 4597259.307d, 5078490.909d, 3.905777247d, 4.23797975d, 2d, 0d);
                    }

                case "L-34-82":
                    {
                        return inv_rotozone(xx, yy, 4635859.743d, 5079206.347d, 3.934429309d, 4.200219813d, 1d, 0d);
                    }

                case "L-34-83":
                    {
                        return inv_rotozone(xx, yy, 4674904.751d, 5080223.289d, 3.958486484d, 4.208337202d, 2d, 10d);
                    }

                case "L-34-84":
                    {
                        return inv_rotozone(xx, yy, 4713579.961d, 5081578.246d, 3.936601947d, 4.307259276d, 1d, 0d);
                    }

                case "L-34-90":
                    {
                        // Four constants only, with no extra slots.
                        return inv_rotozone(xx, yy, 4480344.066d, 5040599.193d, 3.950913587d, 4.131867194d);
                    }

                case "L-34-91":
                    {
                        return inv_rotozone(xx, yy, 4519556.307d, 5040600.513d, 3.929154637d, 4.159558738d);
                    }

                case "L-34-92":
                    {
                        return inv_rotozone(xx, yy, 4558607.607d, 5040962.012d, 3.973848493d, 4.152369368d, 0d, 50d);
                    }

                case "L-34-93":
                    {
                        return inv_rotozone(xx, yy, 4597777.495d, 5041327.665d, 3.883052941d, 4.214874917d);
                    }

                case "L-34-94":
                    {
                        return inv_rotozone(xx, yy, 4636862.325d, 5042042.309d, 3.959552141d, 4.139846008d, 1d, 0d);
                    }

                case "L-34-95":
                    {
                        return inv_rotozone(xx, yy, 4675914.383d, 5042970.372d, 3.942587145d, 4.232241447d, 1d, 20d);
                    }

                case "L-34-96":
                    {
                        return inv_rotozone(xx, yy, 4715017.408d, 5044435.346d, 3.916031803d, 4.098726806d, 1d, 40d);
                    }

                case "L-34-103":
                    {
                        return inv_rotozone(xx, yy, 4519536.488d, 5003682.733d, 3.904990979d, 4.159566537d);
                    }

                case "L-34-104":
                    {
                        return inv_rotozone(xx, yy, 4558885.468d, 5003892.11d, 3.932528271d, 4.186448047d, 0d, 30d);
                    }

                case "L-34-105":
                    {
                        return inv_rotozone(xx, yy, 4598196.679d, 5004354.502d, 3.809883824d, 4.188246358d, 0d, 30d);
                    }

                case "L-34-106":
                    {
                        return inv_rotozone(xx, yy, 4637590.847d, 5004711.225d, 3.94884125d, 4.243718349d, 1d, 0d);
                    }

                case "L-34-107":
                    {
                        return inv_rotozone(xx, yy, 4676550.715d, 5005984.929d, 3.820725656d, 4.202718865d, 1d, 10d);
                    }

                case "L-34-108":
                    {
                        return inv_rotozone(xx, yy, 4716076.486d, 5007079.218d, 3.89600801d, 4.301402468d, 2d, 40d);
                    }

                case "L-34-115":
                    {
                        return inv_rotozone(xx, yy, 4519631.651d, 4966498.677d, 3.886036744d, 4.15767238d);
                    }

                case "L-34-116":
                    {
                        return inv_rotozone(xx, yy, 4559466.53d, 4966704.819d, 3.864445052d, 4.154369618d, 0d, 20d);
                    }

                case "L-34-117":
                    {
                        return inv_rotozone(xx, yy, 4598636.388d, 4967206.369d, 3.836377916d, 4.159981779d, 1d, 0d);
                    }

                case "L-34-118":
                    {
                        return inv_rotozone(xx, yy, 4638147.054d, 4967882.054d, 3.84993054d, 4.247571818d, 2d, 20d);
                    }

                case "L-34-119":
                    {
                        // Passes 3 in the fifth slot, the highest value used in that slot for the
                        // "L-34" sheets.
                        return inv_rotozone(xx, yy, 4678173.407d, 4969639.273d, 3.920673024d, 4.262692186d, 3d, 0d);
                    }

                case "L-34-120":
                    {
                        return inv_rotozone(xx, yy, 4717424.827d, 4970354.568d, 3.876949298d, 4.201602679d, 1d, 40d);
                    }

                case "L-34-128":
                    {
                        return inv_rotozone(xx, yy, 4559572.622d, 4929709.235d, 3.829961886d, 4.187874187d);
                    }

                case "L-34-129":
                    {
                        return inv_rotozone(xx, yy, 4599275.021d, 4930287.641d, 3.90043947d, 4.214143368d, 1d, 0d);
                    }

                case "L-34-130":
                    {
                        return inv_rotozone(xx, yy, 4639095.476d, 4931352.499d, 3.87191305d, 4.248514435d, 1d, 0d);
                    }

                case "L-34-131":
                    {
                        return inv_rotozone(xx, yy, 4678904.23d, 4932196.474d, 3.878319699d, 4.252891131d, 1d, 40d);
                    }

                case "L-34-132":
                    {
                        return inv_rotozone(xx, yy, 4718987.708d, 4932811.585d, 3.754178624d, 4.301780654d);
                    }

                case "L-34-142":
                    {
                        return inv_rotozone(xx, yy, 4639358.444d, 4893964.66d, 3.773171639d, 4.040001273d);
                    }

                case "L-34-143":
                    {
                        return inv_rotozone(xx, yy, 4679957.078d, 4894940.107d, 3.851197195d, 4.169413966d, 2d, 0d);
                    }

                case "L-34-144":
                    {
                        // Last "L-34" case. It uses extra slots 2 and 10, and the next label
                        // starts the "L-35" block.
                        return inv_rotozone(xx, yy, 4719542.083d, 4896709.867d, 3.732000793d, 4.297025588d, 2d, 10d);
                    }

                case "L-35-1":
                    {
                        // First "L-35" case. Many "L-35" sheets in columns 1 to 6 pass seven
                        // constants plus "S", while columns from 7 onward mostly use the four- or
                        // six-constant forms.
                        return inv_rotozone(xx, yy, 5294023.436d, 5303770.997d, 4.262359005d, 4.00187584d);
                    }

                case "L-35-2":
                    {
                        return inv_rotozone(xx, yy, 5331004.111d, 5303013.596d, 4.238211925d, 4.026107357d, 0d, 10d, 0d, "S");
                    }

                case "L-35-3":
                    {
                        return inv_rotozone(xx, yy, 5368856.582d, 5301819.123d, 4.212231225d, 4.046416533d, 0d, 50d, 0d, "S");
                    }

                case "L-35-4":
                    {
                        return inv_rotozone(xx, yy, 5406311.783d, 5300716.758d, 4.1093792d, 4.137700563d, 0d, 40d, 0d, "S");
                    }

                case "L-35-5":
                    {
                        return inv_rotozone(xx, yy, 5443949.28d, 5300319.972d, 4.141202278d, 4.141451005d, 0d, 40d, 0d, "S");
                    }

                case "L-35-6":
                    {
                        return inv_rotozone(xx, yy, 5481397.21d, 5300075.06d, 4.091224225d, 4.137658286d, 0d, 10d, 0d, "S");
                    }

                case "L-35-7":
                    {
                        // Four constants only; the first column-7 sheet of this row breaks the "S"
                        // pattern of the sheets before it.
                        return inv_rotozone(xx, yy, 5518813.594d, 5299979.678d, 4.098629072d, 4.155895014d);
                    }

                case "L-35-13":
                    {
                        return inv_rotozone(xx, yy, 5292842.221d, 5266535.458d, 4.065056844d, 4.156144095d, 1d, 30d, 0d, "S");
                    }

                case "L-35-14":
                    {
                        return inv_rotozone(xx, yy, 5330384.302d, 5265345.675d, 4.103353587d, 4.124337775d, 1d, 50d, 0d, "S");
                    }

                case "L-35-15":
                    {
                        return inv_rotozone(xx, yy, 5368138.128d, 5264571.87d, 4.089772864d, 4.129302809d, 1d, 30d, 0d, "S");
                    }

                case "L-35-16":
                    {
                        return inv_rotozone(xx, yy, 5405790.78d, 5263649.267d, 4.100218035d, 4.076457714d, 1d, 0d, 0d, "S");
                    }

                case "L-35-17":
                    {
                        return inv_rotozone(xx, yy, 5443377.956d, 5263358.406d, 4.106894545d, 4.101642138d, 0d, 10d, 0d, "S");
                    }

                case "L-35-18":
                    {
                        return inv_rotozone(xx, yy, 5481151.079d, 5262977.369d, 4.100452864d, 4.128803445d);
                    }

                case "L-35-19":
                    {
                        return inv_rotozone(xx, yy, 5518814.991d, 5262917.84d, 4.076396437d, 4.156154086d);
                    }

                case "L-35-25":
                    {
                        return inv_rotozone(xx, yy, 5291408.72d, 5229558.127d, 4.052142856d, 4.205958711d, 1d, 40d, 0d, "S");
                    }

                case "L-35-26":
                    {
                        return inv_rotozone(xx, yy, 5329377.124d, 5228280.675d, 4.078993d, 4.122816069d, 2d, 0d, 0d, "S");
                    }

                case "L-35-27":
                    {
                        return inv_rotozone(xx, yy, 5367906.37d, 5227405.176d, 4.001943456d, 4.089769717d, 0d, 0d, 0d, "S");
                    }

                case "L-35-28":
                    {
                        // Four constants without a flag, even though the sheets around it pass
                        // seven constants plus "S".
                        return inv_rotozone(xx, yy, 5405308.199d, 5226583.824d, 4.122660845d, 4.075222596d);
                    }

                case "L-35-29":
                    {
                        return inv_rotozone(xx, yy, 5443224.861d, 5225993.614d, 4.109439647d, 4.100667187d, 0d, 30d, 0d, "S");
                    }

                case "L-35-30":
                    {
                        return inv_rotozone(xx, yy, 5481041.724d, 5225854.607d, 4.072211878d, 4.128346885d);
                    }

                case "L-35-31":
                    {
                        return inv_rotozone(xx, yy, 5518970.874d, 5225958.154d, 4.047036953d, 4.15641071d, 0d, 20d);
                    }

                case "L-35-32":
                    {
                        return inv_rotozone(xx, yy, 5557092.368d, 5226004.251d, 4.017470252d, 4.184869617d);
                    }

                case "L-35-33":
                    {
                        return inv_rotozone(xx, yy, 5594762.085d, 5226565.9d, 4.030037445d, 4.207495265d, 1d, 0d);
                    }

                case "L-35-37":
                    {
                        return inv_rotozone(xx, yy, 5290190.113d, 5192702.481d, 4.025986287d, 3.995796374d, 1d, 40d, 0d, "S");
                    }

                case "L-35-38":
                    {
                        return inv_rotozone(xx, yy, 5328225.918d, 5191313.13d, 4.046046027d, 4.15039016d, 1d, 0d, 0d, "S");
                    }

                case "L-35-39":
                    {
                        return inv_rotozone(xx, yy, 5366383.634d, 5190456.136d, 4.023625689d, 4.149329363d, 2d, 0d, 0d, "S");
                    }

                case "L-35-40":
                    {
                        return inv_rotozone(xx, yy, 5404507.138d, 5189729.048d, 4.054737231d, 4.155858424d, 0d, 20d, 0d, "S");
                    }

                case "L-35-41":
                    {
                        return inv_rotozone(xx, yy, 5442650.864d, 5189506d, 4.077424934d, 4.320804528d, 0d, 30d, 0d, "S");
                    }

                case "L-35-42":
                    {
                        return inv_rotozone(xx, yy, 5480983.38d, 5188798.148d, 4.05081714d, 4.128812547d);
                    }

                case "L-35-43":
                    {
                        // Four constants only. The second constants of "L-35-42" and "L-35-43"
                        // differ by only about 60 units.
                        return inv_rotozone(xx, yy, 5519096.967d, 5188858.517d, 4.022262792d, 4.160694575d);
                    }

                case "L-35-44":
                    {
                        return inv_rotozone(xx, yy, 5557166.089d, 5189085.858d, 3.999196527d, 4.154906926d, 0d, 40d);
                    }

                case "L-35-45":
                    {
                        return inv_rotozone(xx, yy, 5595350.649d, 5189483.885d, 4.09007918d, 4.181239567d, 0d, 40d);
                    }

                case "L-35-49":
                    {
                        return inv_rotozone(xx, yy, 5288753.678d, 5155751.522d, 4.101043689d, 4.050443927d, 2d, 40d, 0d, "S");
                    }

                case "L-35-50":
                    {
                        return inv_rotozone(xx, yy, 5326903.618d, 5154163.79d, 4.128557489d, 4.121428279d, 2d, 0d, 0d, "S");
                    }

                case "L-35-51":
                    {
                        return inv_rotozone(xx, yy, 5365789.77d, 5153266.356d, 4.082704717d, 4.108325166d, 1d, 0d, 0d, "S");
                    }

                case "L-35-52":
                    {
                        return inv_rotozone(xx, yy, 5404014.674d, 5152484.931d, 4.077269005d, 4.138364777d, 0d, 50d, 0d, "S");
                    }

                case "L-35-53":
                    {
                        return inv_rotozone(xx, yy, 5442393.365d, 5152103.143d, 4.030533172d, 4.109334381d);
                    }

                case "L-35-54":
                    {
                        return inv_rotozone(xx, yy, 5480878.386d, 5151748.078d, 4.022881319d, 4.130219143d);
                    }

                case "L-35-55":
                    {
                        return inv_rotozone(xx, yy, 5519259.825d, 5151853.669d, 3.996383456d, 4.178812455d, 0d, 20d);
                    }

                case "L-35-56":
                    {
                        return inv_rotozone(xx, yy, 5557555.644d, 5151986.439d, 4.005498159d, 4.184220198d, 1d, 0d);
                    }

                case "L-35-57":
                    {
                        return inv_rotozone(xx, yy, 5596141.531d, 5152469.614d, 3.950713501d, 4.211671934d);
                    }

                case "L-35-61":
                    {
                        // Passes 3 in the fifth slot with "S".
                        return inv_rotozone(xx, yy, 5287557.885d, 5118431.032d, 4.122811639d, 4.09861569d, 3d, 0d, 0d, "S");
                    }

                case "L-35-62":
                    {
                        return inv_rotozone(xx, yy, 5326521.982d, 5116718.095d, 4.0971474d, 3.902864731d, 0d, 20d, 0d, "S");
                    }

                case "L-35-63":
                    {
                        return inv_rotozone(xx, yy, 5364859.727d, 5116262.334d, 3.993318034d, 4.152415418d, 1d, 0d, 0d, "S");
                    }

                case "L-35-64":
                    {
                        return inv_rotozone(xx, yy, 5403521.918d, 5115518.158d, 4.003203081d, 4.145530638d, 0d, 40d, 0d, "S");
                    }

                case "L-35-65":
                    {
                        return inv_rotozone(xx, yy, 5442113.635d, 5115605.116d, 3.927126024d, 4.005033719d);
                    }

                case "L-35-66":
                    {
                        return inv_rotozone(xx, yy, 5480705.691d, 5114786.145d, 3.993045195d, 4.124080364d);
                    }

                case "L-35-67":
                    {
                        return inv_rotozone(xx, yy, 5519399.707d, 5114682.359d, 3.973502043d, 4.154991163d);
                    }

                case "L-35-68":
                    {
                        return inv_rotozone(xx, yy, 5558126.836d, 5115113.404d, 3.957419638d, 4.129943386d, 0d, 40d);
                    }

                case "L-35-69":
                    {
                        // The sixth slot holds 5, the only value below 10 other than zero used in
                        // that position.
                        return inv_rotozone(xx, yy, 5596601.753d, 5115445.872d, 3.926103942d, 4.138681261d, 1d, 5d);
                    }

                case "L-35-73":
                    {
                        return inv_rotozone(xx, yy, 5286279.902d, 5081352.08d, 4.108694336d, 4.126780957d, 2d, 0d, 0d, "S");
                    }

                case "L-35-74":
                    {
                        return inv_rotozone(xx, yy, 5325283.078d, 5080272.72d, 3.959190091d, 4.023998976d, 2d, 0d, 0d, "S");
                    }

                case "L-35-75":
                    {
                        return inv_rotozone(xx, yy, 5363997.731d, 5079288.908d, 4.004975732d, 4.049816488d, 0d, 30d, 0d, "S");
                    }

                case "L-35-76":
                    {
                        return inv_rotozone(xx, yy, 5402831.575d, 5078352.262d, 3.999742666d, 4.17245316d, 1d, 0d, 0d, "S");
                    }

                case "L-35-77":
                    {
                        return inv_rotozone(xx, yy, 5441695.073d, 5077924.931d, 3.995958924d, 4.121033071d, 0d, 20d, 0d, "S");
                    }

                case "L-35-78":
                    {
                        return inv_rotozone(xx, yy, 5480663.971d, 5077645.949d, 3.973973244d, 4.131157991d);
                    }

                case "L-35-79":
                    {
                        return inv_rotozone(xx, yy, 5519459.175d, 5077639.911d, 3.950966013d, 4.157174599d);
                    }

                case "L-35-80":
                    {
                        return inv_rotozone(xx, yy, 5558250.719d, 5077889.71d, 3.95695042d, 4.18641616d, 0d, 20d);
                    }

                case "L-35-81":
                    {
                        return inv_rotozone(xx, yy, 5597374.636d, 5078268.069d, 3.900719049d, 4.142695508d, 0d, 40d);
                    }

                case "L-35-85":
                    {
                        return inv_rotozone(xx, yy, 5285063.281d, 5044278.431d, 4.022448881d, 4.139884031d, 1d, 50d, 0d, "S");
                    }

                case "L-35-86":
                    {
                        // Four constants without a flag, between "L-35-85" and "L-35-87", which
                        // both pass "S".
                        return inv_rotozone(xx, yy, 5324241.815d, 5043517.944d, 4.04351763d, 4.122781269d);
                    }

                case "L-35-87":
                    {
                        return inv_rotozone(xx, yy, 5363180.101d, 5041828.765d, 3.919319783d, 4.045382497d, 1d, 0d, 0d, "S");
                    }

                case "L-35-88":
                    {
                        return inv_rotozone(xx, yy, 5402089.126d, 5041432.702d, 3.997390995d, 4.178958037d, 0d, 40d, 0d, "S");
                    }

                case "L-35-89":
                    {
                        return inv_rotozone(xx, yy, 5441371.769d, 5040891.85d, 3.992939473d, 4.13032121d);
                    }

                case "L-35-90":
                    {
                        return inv_rotozone(xx, yy, 5480336.658d, 5040618.274d, 3.952419749d, 4.136113286d);
                    }

                case "L-35-91":
                    {
                        return inv_rotozone(xx, yy, 5519629.21d, 5040574.099d, 3.922551737d, 4.153616511d);
                    }

                case "L-35-92":
                    {
                        return inv_rotozone(xx, yy, 5558529.044d, 5040808.779d, 3.905548405d, 4.186191719d, 0d, 30d);
                    }

                case "L-35-93":
                    {
                        return inv_rotozone(xx, yy, 5598137.987d, 5041012.061d, 3.879033943d, 4.211268501d);
                    }

                case "L-35-95":
                    {
                        // The case labels jump from "L-35-93" to "L-35-95", so an input of
                        // "L-35-94" falls to the default zero array.
                        return inv_rotozone(xx, yy, 5675754.686d, 5043040.615d, 3.834854228d, 4.27467716d);
                    }

                case "L-35-96":
                    {
                        return inv_rotozone(xx, yy, 5714828.367d, 5044237.379d, 3.813955076d, 4.299215988d);
                    }

                case "L-35-97":
                    {
                        return inv_rotozone(xx, yy, 5284039.119d, 5007104.252d, 4.042138842d, 4.102551911d, 1d, 0d, 0d, "S");
                    }

                case "L-35-98":
                    {
                        return inv_rotozone(xx, yy, 5322999.313d, 5006382.474d, 3.899823319d, 4.095262721d, 0d, 50d, 0d, "S");
                    }

                case "L-35-99":
                    {
                        return inv_rotozone(xx, yy, 5362024.357d, 5004587.68d, 3.992622446d, 4.046739398d, 2d, 0d, 0d, "S");
                    }

                case "L-35-100":
                    {
                        // Six constants (0 and 30 in the extra slots) but no flag, unlike its
                        // neighbours "L-35-99" and "L-35-101".
                        return inv_rotozone(xx, yy, 5401628.758d, 5004362.431d, 4.070045095d, 4.074055033d, 0d, 30d);
                    }

                case "L-35-101":
                    {
                        return inv_rotozone(xx, yy, 5440936.318d, 5003897.615d, 3.947099438d, 4.145470215d, 0d, 20d, 0d, "S");
                    }

                case "L-35-102":
                    {
                        return inv_rotozone(xx, yy, 5480358.243d, 5003650.121d, 3.93158891d, 4.131582989d);
                    }

                case "L-35-103":
                    {
                        return inv_rotozone(xx, yy, 5519623.677d, 5003649.981d, 3.937536295d, 4.152200946d, 0d, 20d);
                    }

                case "L-35-104":
                    {
                        return inv_rotozone(xx, yy, 5558959.627d, 5003931.088d, 3.897792205d, 4.191656258d, 1d, 0d);
                    }

                case "L-35-105":
                    {
                        return inv_rotozone(xx, yy, 5598235.449d, 5004387.066d, 3.932377296d, 4.139590583d, 1d, 0d);
                    }

                case "L-35-106":
                    {
                        return inv_rotozone(xx, yy, 5637479.768d, 5005003.995d, 3.859048419d, 4.212023573d, 2d, 30d);
                    }

                case "L-35-107":
                    {
                        return inv_rotozone(xx, yy, 5676809.492d, 5005965.427d, 3.809586108d, 4.268088086d);
                    }

                case "L-35-108":
                    {
                        return inv_rotozone(xx, yy, 5716096.179d, 5007185.974d, 3.792316705d, 4.298214078d);
                    }

                case "L-35-109":
                    {
                        // Four constants only. In this case the fourth constant is smaller than
                        // the third, which is not so in most of the surrounding sheets.
                        return inv_rotozone(xx, yy, 5282422.34d, 4970137.788d, 4.020809108d, 3.998162694d);
                    }

                case "L-35-110":
                    {
                        return inv_rotozone(xx, yy, 5322323.12d, 4968696.617d, 3.9944023d, 4.257294237d, 0d, 10d, 0d, "S");
                    }

                case "L-35-111":
                    {
                        return inv_rotozone(xx, yy, 5361488.635d, 4967996.107d, 3.975582364d, 4.149720643d, 1d, 0d, 0d, "S");
                    }

                case "L-35-112":
                    {
                        return inv_rotozone(xx, yy, 5401185.215d, 4967307.561d, 3.900613051d, 4.156372898d, 1d, 0d, 0d, "S");
                    }

                case "L-35-113":
                    {
                        return inv_rotozone(xx, yy, 5440595.574d, 4966744.521d, 3.931222247d, 4.14383058d, 0d, 40d, 0d, "S");
                    }

                case "L-35-114":
                    {
                        return inv_rotozone(xx, yy, 5480221.111d, 4966546.857d, 3.903037355d, 4.132110722d, 0d, 10d, 0d, "S");
                    }

                case "L-35-115":
                    {
                        return inv_rotozone(xx, yy, 5519812.469d, 4966554.449d, 3.919986465d, 4.156720861d, 0d, 10d);
                    }

                case "L-35-116":
                    {
                        return inv_rotozone(xx, yy, 5559256.096d, 4966788.123d, 3.906766662d, 4.179988779d, 0d, 50d);
                    }

                case "L-35-117":
                    {
                        return inv_rotozone(xx, yy, 5598793.325d, 4967229.738d, 3.835048963d, 4.231504898d, 2d, 0d);
                    }

                case "L-35-118":
                    {
                        return inv_rotozone(xx, yy, 5638487.106d, 4968006.97d, 3.812335875d, 4.209345999d, 1d, 0d);
                    }

                case "L-35-119":
                    {
                        return inv_rotozone(xx, yy, 5677816.888d, 4968918.754d, 3.792512421d, 4.267820245d);
                    }

                case "L-35-120":
                    {
                        return inv_rotozone(xx, yy, 5717340.144d, 4970119.873d, 3.774106452d, 4.293259668d);
                    }

                case "L-35-121":
                    {
                        // Passes 3 in the fifth slot with "S", the same combination as "L-35-61".
                        return inv_rotozone(xx, yy, 5281603.001d, 4933396.949d, 3.961515043d, 4.050866519d, 3d, 0d, 0d, "S");
                    }

                case "L-35-122":
                    {
                        return inv_rotozone(xx, yy, 5320683.856d, 4931357.555d, 3.977479188d, 4.014057227d, 2d, 50d, 0d, "S");
                    }

                case "L-35-123":
                    {
                        return inv_rotozone(xx, yy, 5361198.491d, 4930436.223d, 3.934568466d, 4.054799108d);
                    }

                case "L-35-124":
                    {
                        return inv_rotozone(xx, yy, 5400483.636d, 4930323.463d, 3.923751422d, 4.05193554d, 0d, 20d, 0d, "S");
                    }

                case "L-35-125":
                    {
                        return inv_rotozone(xx, yy, 5440249.263d, 4929891.708d, 3.901203282d, 4.176178742d);
                    }

                case "L-35-126":
                    {
                        return inv_rotozone(xx, yy, 5480024.31d, 4929482.782d, 3.877052475d, 4.129757388d);
                    }

                case "L-35-127":
                    {
                        return inv_rotozone(xx, yy, 5519903.922d, 4929507.832d, 3.858114468d, 4.156013687d);
                    }

                case "L-35-128":
                    {
                        return inv_rotozone(xx, yy, 5559654.463d, 4929711.467d, 3.889182316d, 4.179267001d, 0d, 30d);
                    }

                case "L-35-129":
                    {
                        return inv_rotozone(xx, yy, 5599452.978d, 4930220.887d, 3.80513369d, 4.20184527d);
                    }

                case "L-35-130":
                    {
                        // The only call here with exactly five numeric constants (an extra 2), so
                        // inv_rotozone fills in everything after that slot itself.
                        return inv_rotozone(xx, yy, 5639657.291d, 4931102.49d, 3.762185766d, 4.174457554d, 2d);
                    }

                case "L-35-133":
                    {
                        return inv_rotozone(xx, yy, 5280100.593d, 4896090.239d, 3.906976671d, 4.159935488d, 1d, 30d, 0d, "S");
                    }

                case "L-35-134":
                    {
                        return inv_rotozone(xx, yy, 5320024.55d, 4895045.56d, 3.89783011d, 4.034050714d, 0d, 40d, 0d, "S");
                    }

                case "L-35-135":
                    {
                        return inv_rotozone(xx, yy, 5360128.037d, 4893877.208d, 3.922867712d, 4.141102181d, 1d, 0d, 0d, "S");
                    }

                case "L-35-136":
                    {
                        return inv_rotozone(xx, yy, 5400000.858d, 4893515.465d, 3.855919091d, 4.070542757d, 0d, 30d, 0d, "S");
                    }

                case "L-35-137":
                    {
                        // Seven constants plus "S" with all three extra slots zero.
                        return inv_rotozone(xx, yy, 5440155.635d, 4892521.414d, 3.881427085d, 4.106424044d, 0d, 0d, 0d, "S");
                    }

                case "L-35-138":
                    {
                        return inv_rotozone(xx, yy, 5479993.277d, 4892538.752d, 3.862177625d, 4.179157724d);
                    }

                case "L-35-139":
                    {
                        return inv_rotozone(xx, yy, 5519993.853d, 4892491.262d, 3.882950599d, 4.154829245d);
                    }

                case "L-35-140":
                    {
                        return inv_rotozone(xx, yy, 5559956.908d, 4892635.274d, 3.868826395d, 4.12599159d, 0d, 30d);
                    }

                case "L-35-141":
                    {
                        return inv_rotozone(xx, yy, 5599839.008d, 4893371.208d, 3.839353167d, 4.210672424d, 0d, 20d);
                    }

                case "L-35-142":
                    {
                        // Last "L-35" case, with 1 and 0 in the extra slots; the "M" sheets
                        // follow.
                        return inv_rotozone(xx, yy, 5640278.989d, 4893837.089d, 3.76936705d, 4.122912687d, 1d, 0d);
                    }

                case "M-34-142":
                    {
                        // The "M-34" cases pass four constants only; their second constants (about
                        // 5.34 million) are above those of the "L-34" sheets.
                        return inv_rotozone(xx, yy, 4630110.181d, 5338501.127d, 4.038468037d, 4.241054754d);
                    }

                case "M-34-143":
                    {
                        return inv_rotozone(xx, yy, 4667261.261d, 5339458.599d, 4.021470673d, 4.267493467d);
                    }

                case "M-34-144":
                    {
                        return inv_rotozone(xx, yy, 4704490.202d, 5340677.157d, 3.988153086d, 4.29887007d);
                    }

                case "M-35-137":
                    {
                        // The only "M" case that passes seven constants and "S"; its extra slots
                        // are all zero.
                        return inv_rotozone(xx, yy, 5444203.042d, 5337279.386d, 4.173553989d, 4.100329977d, 0d, 0d, 0d, "S");
                    }

                case "M-35-138":
                    {
                        return inv_rotozone(xx, yy, 5481309.7d, 5337182.85d, 4.18330642d, 4.150498368d);
                    }

                case "M-35-139":
                    {
                        // Last mapped sheet. Anything else, including an unknown code or a
                        // differently spelled name, reaches the default below.
                        return inv_rotozone(xx, yy, 5518532.848d, 5337052.12d, 4.116544567d, 4.157535415d);
                    }

                default:
                    {
                        // The fallback result is a new two-element array whose elements C# sets to
                        // 0.0, so the caller gets {0, 0}. From the return value alone, a caller
                        // cannot tell an unmatched harta from a helper that returned a zero pair.
                        double[] ret = new double[2];
                        // A new array is created on every unmatched call, so a caller can change
                        // the returned values without affecting later calls.
                        return ret;
                    }
            }
        }
    }
}
