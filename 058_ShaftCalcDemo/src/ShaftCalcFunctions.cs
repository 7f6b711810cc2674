/*
 * Derives each shaft's rotation direction, speed and torque for a gear train from the drive
 * settings and the tooth counts z1 and z2 of each gear stage, and also holds two plain option and
 * data classes. compute_all_shafts runs the steps in a fixed order: directions from the last shaft
 * back to the first, then speeds, then torques. Each step appends its per-shaft values to the
 * lists in alldata.imd, so those lists must start empty for index i to mean shaft i. Any exception
 * thrown inside makes compute_all_shafts return false.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

using System.Runtime;

using System.Linq;

namespace ShaftCalcDemo
{
    /// <summary>
    /// This class is a part of WPF_Dialogue
    /// it contains the calculation functions to compute the result parameters
    /// of a shaft.
    /// The calculation is either standard or in one of sereval step higher levels.
    /// There are module for shaft, gearing, bearing and undercuts
    /// </summary>
    internal class BasicCalc
	{
		//-----------------------------------------------------------------------------
		public bool compute_all_shafts(data_all alldata)
        {
			try
			{
                //-------------------------------
				int[] tmparray = new int[alldata.imd.anz_stufen + 1];

				// Walks backwards because compute_turndir reads the already computed direction of
				// the next shaft from tmparray[ishaft + 1]; the last shaft is seeded from
				// drehricht_abtrieb.
				for (int ishaft = alldata.imd.anz_stufen; ishaft >= 0; ishaft--)
				{
					tmparray[ishaft] = compute_turndir(alldata, ishaft, tmparray);
				}
				// AddRange appends, so a second call on the same data leaves the previous
				// directions in front of the new ones.
				alldata.imd.drehricht.AddRange(tmparray);
                //-------------------------------
				compute_speed(alldata);
				compute_torque(alldata);
				return true;
			}
			catch
			{
				return false;
			}
		}
        //-----------------------------------------------------------------------------
		//-----------------------------------------------------------------------------
		private bool compute_torque(data_all alldata)
		{
			try
			{
				double efficiency;
				double[] tmparray = new double[alldata.imd.anz_stufen + 1];

				//torque as input
				if (alldata.drv.eingabe_t_an)
				{
					tmparray[0] = alldata.drv.t_an;

					for (int ishaft = 0; ishaft < alldata.imd.anz_wellen; ishaft++)
					{
						// efficiency stays 1 here, so the later multiply or divide leaves the
						// torque unchanged; antrieb_welle1 only chooses which of the two is
						// applied.
						efficiency = 1;
						if (ishaft < alldata.imd.anz_wellen - 1)
						{
							// Torque scales by z2/z1 going from input towards output, e.g. t_an =
							// 100 with z1 = 20 and z2 = 60 gives 300 on the second shaft.
							tmparray[ishaft + 1] = tmparray[ishaft] * alldata.vzg.ElementAt(ishaft).z2 / alldata.vzg.ElementAt(ishaft).z1;
							efficiency = Math.Round(efficiency, 7);
							if (alldata.drv.antrieb_welle1)
							{
								tmparray[ishaft + 1] = tmparray[ishaft + 1] * efficiency;
							}
							else
							{
								tmparray[ishaft + 1] = tmparray[ishaft + 1] / efficiency;
							}
						}
					}
					alldata.imd.t.AddRange(tmparray);
				}
				else //torque at output
				{
					// When the output torque is given, the array is filled from the last index
					// down and the ratio is inverted: 300 at the output with z1 = 20 and z2 = 60
					// gives 100 on the shaft before.
					tmparray[alldata.imd.anz_stufen] = alldata.drv.t_ab;
					for (int ishaft = alldata.imd.anz_stufen; ishaft >= 0; ishaft--)
					{
						efficiency = 1;
						if (ishaft > 0)
						{
							tmparray[ishaft - 1] = tmparray[ishaft] * alldata.vzg.ElementAt(ishaft - 1).z1 / alldata.vzg.ElementAt(ishaft - 1).z2;
							if (efficiency != 0)
							{
								efficiency = Math.Round(efficiency, 7);
								if (alldata.drv.antrieb_welle1)
								{
									tmparray[ishaft - 1] = tmparray[ishaft - 1] / efficiency;
								}
								else
								{
									tmparray[ishaft - 1] = tmparray[ishaft - 1] * efficiency;
								}
							}
						}
					}
					alldata.imd.t.AddRange(tmparray);
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
		//-----------------------------------------------------------------------------
		//-----------------------------------------------------------------------------
		private int compute_turndir(data_all alldata, int ishaft, int[] tmparray)
		{
			int izahnrad = ishaft;
			int richtung = 1;
			int kbfakt = 1;
			int sign = 1;
			string richtung_ab;
			string richtung_an;

			// The last shaft takes the output direction unchanged; a negative index yields 0.
			if (ishaft == alldata.imd.anz_wellen - 1)
			{
				return alldata.drv.drehricht_abtrieb;
			}
			else if (ishaft < 0)
			{
				return 0;
			}

			richtung_ab = alldata.lrg.ElementAt(ishaft).richtung.ToUpper();
			richtung_an = alldata.lrg.ElementAt(ishaft + 1).richtung.ToUpper();

			// Different richtung letters on the two shafts of a stage, compared
			// case-insensitively, set the factor to -1, which cancels the default reversal in the
			// return.
			if (richtung_ab != richtung_an)
			{
				richtung = -1;
			}

			// For art "K" the letters are ignored and the product of KRicht_ab and KRicht_an
			// supplies the sign instead.
			if (alldata.vzg.ElementAt(izahnrad).art == "K")
			{
				richtung = 1;
				int rab = alldata.lrg.ElementAt(ishaft).KRicht_ab;
				int ran = alldata.lrg.ElementAt(ishaft + 1).KRicht_an;

				kbfakt = rab * ran;
			}

			if (alldata.vzg.ElementAt(izahnrad).art == "C")
			{
				if (!alldata.vzg.ElementAt(izahnrad).rechts)
				{
					sign = -1;
				}
			}

			// The next shaft's direction is negated and multiplied by all factors: with next = 1,
			// equal letters and neither K nor C, the result is -1; an art C stage with rechts
			// false flips it once more to 1.
			return (-tmparray[ishaft + 1] * kbfakt * sign * richtung);
		}
		//-----------------------------------------------------------------------------
		//-----------------------------------------------------------------------------
		private bool compute_speed(data_all alldata)
		{
			try
			{
				if (alldata.drv.eingabe_n_an)
				{
					alldata.imd.n.Add(alldata.drv.n_an);
					for (int ishaft = 1; ishaft < alldata.imd.anz_wellen; ishaft++)
					{
						// Speed divides by the ratio z2/z1, e.g. n_an = 1500 with z1 = 20 and z2 =
						// 60 gives 500 on the second shaft.
						alldata.imd.n.Add(alldata.imd.n[ishaft - 1] / alldata.vzg.ElementAt(ishaft - 1).z2 * alldata.vzg.ElementAt(ishaft - 1).z1);
					}
					// n_ab is overwritten with the last computed speed, so the derived value
					// replaces any entered output speed.
					alldata.drv.n_ab = alldata.imd.n[alldata.imd.anz_wellen - 1];
				}
				else
				{
					double[] tmparray = new double[alldata.imd.anz_stufen + 1];
					tmparray[alldata.imd.anz_stufen] = alldata.drv.n_ab;
					for (int ishaft = alldata.imd.anz_stufen; ishaft > 0; ishaft--)
					{
						// The output case multiplies back by z2/z1, and afterwards the first
						// shaft's speed is written to n_an.
						tmparray[ishaft - 1] = tmparray[ishaft] / alldata.vzg.ElementAt(ishaft - 1).z1 * alldata.vzg.ElementAt(ishaft - 1).z2;
					}
					alldata.imd.n.AddRange(tmparray);
					alldata.drv.n_an = alldata.imd.n[0];
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
		//-----------------------------------------------------------------------------
	}
	/// <summary>
	/// Plain property container with an empty constructor and no validation, so unset options stay
	/// at 0 or false.
	/// </summary>
	public class CalcOptions
	{
		public int method_alvis { get; set; } //1 -> DIN; 2 -> ALVIS
		public int method_din743 { get; set; }
		public bool method_undercut { get; set; }
		public bool do_wtp { get; set; }
		public bool do_bearing { get; set; }
		public bool do_shafts { get; set; }
		public bool do_gearing { get; set; }
		public bool do_keyway { get; set; }
		public bool do_pressfit { get; set; }
		public bool do_mt { get; set; }
		public bool do_vdf { get; set; }
		public bool do_tor { get; set; }
		public bool do_protocol { get; set; }
		public bool do_koll { get; set; }//kollokquien
		public bool use_efficiency { get; set; }//efficiency

		public bool serie_saveallfiles { get; set; }//serie
		public bool test_serie { get; set; }//testserie
		public int level { get; set; }//level
		public int ausgabeumfang { get; set; } //1 -> groß  0 -> klein
		public bool zyklus { get; set; }
		public CalcOptions()
		{
		}
	}
	/// <summary>
	/// modified data_stru of Prisma to be adjusted to WPF application
	/// </summary>
	public class data_stru
	{
		/// <summary>
		/// Strings start as null and numbers as zero until they are set; dataset_found starts as
		/// false.
		/// </summary>
		public string gtyp { get; set; }//kg
		public string gstufen { get; set; }//kg
		public string bgr { get; set; }
		public string vart1 { get; set; }//art  
		public string vart2 { get; set; }
		public string vart3 { get; set; }
		public string standardoil { get; set; }//oelname

		public double Mb { get; set; }//totaltorque
		public double Fr { get; set; }
		public double Mb_M { get; set; }//totaltorquemac
		public double Fr_M { get; set; }
		public double Mb_R { get; set; }//totaltorquering
		public double Fr_R { get; set; }
		public double Mb_E { get; set; }//totaltorquegear
		public double Fr_E { get; set; }
		public double Fa_Fl_Z { get; set; }//zug
		public double Fa_Fl_D { get; set; }//druck
		public double Fa_Fu_Z { get; set; }//zug
		public double Fa_Fu_D { get; set; }//druck

		public double Fa_Ex_D { get; set; }//external
		public double umlFr_C { get; set; }//factor

		public string oilcooler { get; set; }//kuehler
		public bool dataset_found { get; set; }
		public data_stru()
		{
		}
	}
}
