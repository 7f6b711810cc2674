using System;
using System.Collections.Generic;
using System.Data.SQLite;

using System.Runtime;
using System.Runtime.InteropServices;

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
    /// 
    public class BearingLifetimeCalc
    {
        private bool tst;
        /// <summary>
        /// The array holds fs, lh10, lh10na, FAG, SKF, DIN and pv in this order, one slot per value
        /// returned by the library.
        /// </summary>
        private double[] result = new double[7]; //result of dll-function smg0167fs: fs, lh10, lh10na, FAG, SKF, DIN, pv

        public BearingLifetimeCalc()
        {
            // The library must report state -4 after init; any other code makes construction
            // throw, so no instance exists without an initialised library.
            int rc = SGM0167Functions.dll_init32(0x00000000, 0x00000000, 0x00000000, 0x00000000); //Laufzeitrechnung Lager (smg0167)
            if (rc != -4)
            {
                throw new System.ArgumentException("WLE: Zugriff auf DLL smg0167 nicht zulässig!");
            }
        }
        //-----------all_shafts_new------------------------------------------------------------
        public bool compute_all_shafts(data_all alldata, calc_result_brg result_brg)
		{
			try
			{
				for (int th = 0; th < alldata.imd.anz_wellen; th++)
				{
					// One empty result list per shaft is added even when the shaft is skipped, so
					// per-shaft indices stay aligned with shaft numbers.
					result_brg.name.Add(new List<string>());
					result_brg.lh10.Add(new List<double>());
					result_brg.lh10aDin.Add(new List<double>());
					result_brg.fs.Add(new List<double>());
					result_brg.fr.Add(new List<double>());
					result_brg.fa.Add(new List<double>());

					// Only shafts whose bearing dataset was found are computed; any failure inside
					// compute_shaft is not propagated.
					if (alldata.lrg.ElementAt(th).dataset_found == true)
					{
						tst = compute_shaft(alldata, result_brg, th);
					}
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
        //-----------------------------------------------------------------------------
        private bool compute_shaft(data_all alldata, calc_result_brg result_brg, int ishaft)
		{
			try
			{
				int itmp;
				// This value is passed unchanged to the library for every bearing.
				double c0tref = Math.Pow(-92.55963134931783, 61);
				//-------------------------------------------------------------------
				if (SGM0167Functions.dll_get_state() != -4)
				{
					return false;
				}
				//-------------------------------------------------------------------
				for (int ibear = 0; ibear < 3; ibear++)
				{
					itmp = bearing_index(alldata, ishaft, ibear);
					if (itmp >= 0)
					{
						// durch kurzz DUMMY kann getestet werden, ob das Lager in Kalc enthalten ist, dann kurzz= "DUMMY"
						if (alldata.lag.ElementAt(itmp).dataset_found == true && alldata.lag.ElementAt(itmp).kurzz != "DUMMY")
						{
							tst = true;
							// Input data is cleared before each bearing so no values carry over
							// from the previous call.
							SGM0167Functions.dll_data_clear();

							// Null strings are replaced by empty strings before they are handed to
							// the native call.
							if (alldata.lag.ElementAt(itmp).kurzz_wtp == null)
							{
								alldata.lag.ElementAt(itmp).kurzz_wtp = "";
							}
							if (alldata.lag.ElementAt(itmp).nachs == null)
							{
								alldata.lag.ElementAt(itmp).nachs = "";
							}
							if (alldata.lag.ElementAt(itmp).reihe == null)
							{
								alldata.lag.ElementAt(itmp).reihe = "";
							}
							if (alldata.lag.ElementAt(itmp).kurzz == null)
							{
								alldata.lag.ElementAt(itmp).kurzz = "";
							}
							if (alldata.lag.ElementAt(itmp).art == null)
							{
								alldata.lag.ElementAt(itmp).art = "";
							}
							if (alldata.lag.ElementAt(itmp).oilname == null)
							{
								alldata.lag.ElementAt(itmp).oilname = "";
							}
							if (alldata.lag.ElementAt(itmp).oilbase == null)
							{
								alldata.lag.ElementAt(itmp).oilbase = "";
							}

							IntPtr p_result = SGM0167Functions.dll_set_execute(
												   alldata.lag.ElementAt(itmp).c_a23, //c_a23 a_23 constant factor
												   alldata.lag.ElementAt(itmp).c_aMLC,//Fk_MLC constant factor
												   alldata.lag.ElementAt(itmp).c_aGPhi,//c_a_gphi constant factor
												   alldata.lag.ElementAt(itmp).c_aDIN,//c_a_DIN constant dynamic factor
												   alldata.lag.ElementAt(itmp).c_pv,//c_pv pv constant factor
												   alldata.lag.ElementAt(itmp).wellennummer, //WELLE
												   alldata.lag.ElementAt(itmp).lagernummer, //LAGER
												   alldata.lag.ElementAt(itmp).bear_opmode,//OPMODE
												   alldata.lag.ElementAt(itmp).kurzz, //KURZZ //REIHE //+NACHS
												   alldata.lag.ElementAt(itmp).nachs, //NACHS
												   alldata.lag.ElementAt(itmp).reihe, //REIHE
												   alldata.lag.ElementAt(itmp).art, //ART
												   alldata.lag.ElementAt(itmp).lluft,//lluft
												   alldata.lag.ElementAt(itmp).d,//D
												   alldata.lag.ElementAt(itmp).da,//DA
												   alldata.lag.ElementAt(itmp).b,//B
												   alldata.lag.ElementAt(itmp).a,//A
												   alldata.lag.ElementAt(itmp).r,//R
												   alldata.lag.ElementAt(itmp).c,//C
												   alldata.lag.ElementAt(itmp).e,//E
												   c0tref,//FischcherPara
												   alldata.lag.ElementAt(itmp).y0, //Y0
												   alldata.lag.ElementAt(itmp).y1, //Y1
												   alldata.lag.ElementAt(itmp).y2, //Y2
												   alldata.lag.ElementAt(itmp).c0,//C0   N mm^(-2)
												   alldata.lag.ElementAt(itmp).nkin, //N-Kin
												   alldata.lag.ElementAt(itmp).ntrm, //N-Trm
												   alldata.lag.ElementAt(itmp).mass,//Moment aus Radiallast: aus Radiallast = true
												   alldata.lag.ElementAt(itmp).steif_c, // steif_c,     Lagersteifigkeit according RD_in9:C0R :N/mm
												   alldata.lag.ElementAt(itmp).steif_d,// steif_d,     Lagersteifigkeit according RD_in9:d  :1/mm
												   alldata.lag.ElementAt(itmp).Fv,//fv                  :lubrication film thickness N µm-2
												   alldata.lag.ElementAt(itmp).Tw, //tw_f        :curvin in mm radius slope
												   alldata.lag.ElementAt(itmp).min_CN,//min_CN
												   alldata.lag.ElementAt(itmp).max_CN,//max_CN
												   alldata.lag.ElementAt(itmp).min_C3,//min_C3
												   alldata.lag.ElementAt(itmp).max_C3,//max_C3
												   alldata.lag.ElementAt(itmp).xGaGr,//out_x
												   alldata.lag.ElementAt(itmp).f0,//out_f0
												   alldata.lag.ElementAt(itmp).kurzz_wtp, // name wälzlager manufacturer: used for friction in optimization tool
												   alldata.lag.ElementAt(itmp).fr, //radiallast from shaft calculation
												   alldata.lag.ElementAt(itmp).fa, //axiallast from shaft calculation
												   alldata.lag.ElementAt(itmp).fx, // axiallast in x
												   alldata.lag.ElementAt(itmp).fy, //axiallast in y
												   alldata.lag.ElementAt(itmp).n,
												   alldata.lag.ElementAt(itmp).phi,
												   alldata.lag.ElementAt(itmp).cb,
												   alldata.lag.ElementAt(itmp).cs,
												   alldata.lag.ElementAt(itmp).oilname,
												   alldata.lag.ElementAt(itmp).oilbase,
												   alldata.lag.ElementAt(itmp).nue40,
												   alldata.lag.ElementAt(itmp).nue100,
												   alldata.lag.ElementAt(itmp).oiltemp,
												   alldata.lag.ElementAt(itmp).v,
												   alldata.lag.ElementAt(itmp).ec
												   );
							// All seven doubles are copied, including pv in result[6].
							Marshal.Copy(p_result, result, 0, 7);

							alldata.lag.ElementAt(itmp).fs = result[0];			 //fo,ff in smg0167: hier fo=R_B_max fs=S_I
							alldata.lag.ElementAt(itmp).lh10 = result[1];         // result[1]: Lebensdauer LH10
							alldata.lag.ElementAt(itmp).lh10na = result[2];         // result[2]: Lebensdauer LH10na
							alldata.lag.ElementAt(itmp).lh10_FAG = result[3];      // result[3]: Lebensdauer LH10 modifiziert FAG
							alldata.lag.ElementAt(itmp).lh10_SKF = result[4];      // result[4]: Lebensdauer LH10 modifiziert SKF
							alldata.lag.ElementAt(itmp).lh10aDIN = result[5];
							alldata.lag.ElementAt(itmp).pv = result[6];			 //p*v in [N/(mm*m/s)]

							// The display name joins the short designation and its suffix.
							string wellejunior = alldata.lag.ElementAt(itmp).kurzz + alldata.lag.ElementAt(itmp).nachs;

							result_brg.name.ElementAt(ishaft).Add(wellejunior);
							result_brg.lh10.ElementAt(ishaft).Add(alldata.lag.ElementAt(itmp).lh10);
							result_brg.fs.ElementAt(ishaft).Add(alldata.lag.ElementAt(itmp).fs);
							result_brg.lh10aDin.ElementAt(ishaft).Add(alldata.lag.ElementAt(itmp).lh10aDIN);
							result_brg.fr.ElementAt(ishaft).Add(alldata.lag.ElementAt(itmp).fr);
							result_brg.fa.ElementAt(ishaft).Add(alldata.lag.ElementAt(itmp).fa);

							// The native result buffer is released by the library; a nonzero code
							// aborts the remaining bearings of this shaft after its results are
							// already stored.
							if (SGM0167Functions.dll_release_memory(p_result) != 0)
							{
								return false;
							}
							// The result array is reset so a later bearing never reads stale
							// numbers.
							Array.Clear(result, 0, 7);
						}
					}
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
        //-----------------------------------------------------------------------------
        private string protocol_name(int drv_drehricht_abtrieb, string workingpath, string suffix,
												   int ishaft, int ibearg)
		{
			string richtung;
			// Negative means left, and zero or positive means right, in the file name.
			if (drv_drehricht_abtrieb < 0)
			{
				richtung = "l";

			}
			else
			{
				richtung = "r";
			}
			// For example shaft 1 and bearing 2 with right rotation give the path, the suffix,
			// then "_dr_w1_l2.txt".
			return (workingpath + suffix + "_d" + richtung + "_w" + ReadData.ConvertToString(ishaft) + "_l" + ReadData.ConvertToString(ibearg) + ".txt");
		}

		private int bearing_index(data_all alldata, int shaftnumber, int bearingnumber)
		{
			for (int ilager = 0; ilager < alldata.lag.Count(); ilager++)
			{
				// The first bearing matching both shaft and bearing number with a non-null short
				// designation wins; -1 means there is none.
				if ((alldata.lag.ElementAt(ilager).wellennummer == shaftnumber)
					&& (alldata.lag.ElementAt(ilager).lagernummer == bearingnumber))
				{
					if (alldata.lag.ElementAt(ilager).kurzz != null)
					{
						return ilager;
					}
				}
			}
			return -1;
		}
	}
}
