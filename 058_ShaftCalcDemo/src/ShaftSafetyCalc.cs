/*
 * Computes DIN 743 safety factors for gearbox shafts through the native shaft library wrapped by
 * SGM0264Functions. A static constructor passes the library key once before the class is first
 * used. compute_all_shafts walks the shafts and their notches, has compute_shaft fill the library
 * with one notch's geometry, material and loads, execute it and append the returned Sd and Sf to
 * that shaft's lists, then copies each shaft's lists into the result. compute_shaft also lowers
 * the result's running Sd and Sf minima, and protocol_name builds a per-shaft, per-notch text file
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS8618

namespace ShaftCalcDemo
{
	 class ShaftSafetyCalc
	{
		#region Initialisierungen DLL ****************************************
		/// <summary>
		/// Runs once, before the first instance is created or a static member is used, so the key
		/// is set before any calculation; the call's return value is not checked.
		/// </summary>
		static ShaftSafetyCalc()
		{
			// Schlüssel für die DLL
			SGM0264Functions.dll_init32(0, 0, 0, 0);
		}
		#endregion

        #region Methoden
        /// <summary>
        /// Returns false only when an exception escapes; a false return from compute_shaft is
        /// ignored and the loop carries on with the next notch.
        /// </summary>
        public bool compute_all_shafts(data_all alldata, calc_result_wle result_wle)
        {
            try
            {
                for (int iwelle = 0; iwelle < alldata.imd.anz_wellen; iwelle++)
                {
                    // Only notches with a positive notch type on a shaft with a found dataset are
                    // calculated, so Sd/Sf positions need not match notch indices: kerbtyp {0, 7,
                    // 3} yields two entries, for notches 1 and 2.
                    for (int j = 0; j < alldata.wle.ElementAt(iwelle).kerbtyp.Count(); j++)
                    {
                        if ((alldata.wle.ElementAt(iwelle).dataset_found) && (alldata.wle.ElementAt(iwelle).kerbtyp[j] > 0))
                        {
                            this.compute_shaft(alldata, iwelle, j, result_wle);
                        }
                    }
                    // A list is added for every shaft, even one without a dataset, so
                    // result_wle.sd and sf stay indexed by shaft number; new List copies the
                    // values at this point.
                    result_wle.sd.Add(new List<Double>(alldata.wle.ElementAt(iwelle).sd));
                    result_wle.sf.Add(new List<Double>(alldata.wle.ElementAt(iwelle).sf));

                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The library keeps its inputs between calls, so every value is written before
        /// dll_execute; a negative return from a checked setter ends the method with false and
        /// appends nothing. Arguments are value, set flag, default flag, parameter index and
        /// sub-index; set flag 0 at the end reads a result back.
        /// </summary>
        public bool compute_shaft(data_all alldata, int ishaft, int inotch, calc_result_wle result_wle)
        {
            try
            {
                Int32 l_set, feh;

                // These are sub-indices for indices 20/21 and 19, placing strength and fatigue
                // values in separate slots of the same parameter.
                const int _T = 1; // 0 = Konstante, 1 = Drehmoment
                const int _sZdW = 3; // 0 = Konstante, 1 = Drehmoment
                const int _sBw = 4; // 0 = Konstante, 1 = Drehmoment
                const int _sTw = 5; // 0 = Konstante, 1 = Drehmoment

                if (SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).iversion, 1, 1, 17, 0) < 0.0)        // 0=2000, -1=2005, >0=DIN743,
                    return false;

                l_set = SGM0264Functions.dll_set_din743_bool(1, 1, 1, 0);                   // Rechenweg -> Manuell
                if (l_set < 0)
                    return false;

                // Index 3 is switched only for versions 2000 and 2005; otherwise l_set still holds
                // the result from the previous call, so the check below repeats it.
                if ((alldata.wle.ElementAt(ishaft).iversion == 2000) || (alldata.wle.ElementAt(ishaft).iversion == 2005))  // 2000 oder 2005
                    l_set = SGM0264Functions.dll_set_din743_bool(1, 1, 3, 0); // für 2000 oder 2005 auf Manuell stellen

                if (l_set < 0)
                    return false;

                if (SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).kerbtyp[inotch], 1, 1, 1, 0) < 0.0)
                    return false;     // Kerbfallnummer
                if (SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).d[inotch], 1, 1, 2, 0) < 0.0)
                    return false;           // d

                if (SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).da[inotch], 1, 1, 3, 0) < 0.0)
                    return false;           // da

                if (SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).d1[inotch], 1, 1, 4, 0) < 0.0)
                    return false; // d1
                // The small radius r is always written as 0 here, while R at index 9 comes from
                // the shaft data.
                if (SGM0264Functions.dll_set_din743(0.0, 1, 1, 6, 0) < 0.0)
                    return false;  // r

                if (SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).di[inotch], 1, 1, 7, 0) < 0.0)
                    return false; // di
                if (SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).r[inotch], 1, 1, 9, 0) < 0.0)
                    return false;  // R

                if (SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).d1[inotch], 1, 1, 10, 0) < 0.0)
                    return false;  // d1

                if (SGM0264Functions.dll_set_din743(1, 1, 1, 12, 0) < 0.0)
                    return false;                                                                   // Kerbzahnpassung
                if (SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).rz[inotch], 1, 1, 11, 2) < 0.0)
                    return false; // Bemaßung

                var material = alldata.wle.ElementAt(ishaft).materialname;

                // Contains matches substrings, so "ST60-2" also becomes "E335", and C45 is tested
                // on the already mapped name. The exact matches below compare the unmapped name
                // and override earlier mappings: "17CrNiMo6" ends as "18CrNiMo7-6". An empty name
                // is sent as a single space.
                if (material.Contains("ST60")) material = "E335";
                if (material.Contains("ST50")) material = "E295";

                if (material.Contains("C45")) material = "1C45N";      // für den Alten Werkstoffkatalog

                if (alldata.wle.ElementAt(ishaft).materialname == "17CrNiMo6") material = "18CrNiMo7-6";
                if (alldata.wle.ElementAt(ishaft).materialname == "42CRMO4V") material = "42CrMo4V";

                if (material == "") material = " ";

                if (SGM0264Functions.dll_set_din743_str(material, 1, 1, 0) < 0.0)
                    return false; // Werkstoff

                // This setter and the load setters below are not checked, so their failure does
                // not stop the run.
                SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).materialgruppe, 1, 1, 13, 0);     // Materialgruppe
                if (SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).waermebehandlung, 1, 1, 14, 0) < 0.0)
                    return false;  // Wärmebehandlungsgruppe

                if (SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).sigma_b, 1, 1, 20, _T) < 0.0)
                    return false;          // Zugfestigkeit
                if (SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).sigma_s, 1, 1, 21, _T) < 0.0)
                    return false;          // Streckgrenze
                if (SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).sigma_zdw, 1, 1, 19, _sZdW) < 0.0)
                    return false;      // Dauerwechelfestigkeit Zug/Druck
                if (SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).sigma_bw, 1, 1, 19, _sBw) < 0.0)
                    return false;          // Dauerwechelfestigkeit Biet
                if (SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).sigma_tw, 1, 1, 19, _sTw) < 0.0)
                    return false;          // Dauerwechelfestigkeit Torsion
                if (SGM0264Functions.dll_set_din743(1.0, 1, 1, 16, 0) < 0.0)
                    return false;                  //  fm

                // Nine load values share index 18, sub-indices 0 to 8, in three groups of three by
                // the suffixes m, a and x.
                SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).fzm[inotch], 1, 1, 18, 0);
                SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).mbm[inotch], 1, 1, 18, 1);
                SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).ttm[inotch], 1, 1, 18, 2);
                SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).fza[inotch], 1, 1, 18, 3);
                SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).mba[inotch], 1, 1, 18, 4);
                SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).tta[inotch], 1, 1, 18, 5);
                SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).fzx[inotch], 1, 1, 18, 6);
                SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).mbx[inotch], 1, 1, 18, 7);
                SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).ttx[inotch], 1, 1, 18, 8);

                SGM0264Functions.dll_set_din743(alldata.wle.ElementAt(ishaft).lastfall, 1, 1, 15, 0); // Lastfallgruppe Betriebsfestigkeit

                // A nonzero error code from execute stops the run before Sd and Sf are read.
                feh = SGM0264Functions.dll_execute();
                if (feh != 0)
                    return false;

            	alldata.wle.ElementAt(ishaft).sd.Add(SGM0264Functions.dll_set_din743(0.0, 0, 0, 43, 0)); // Sd	
                alldata.wle.ElementAt(ishaft).sf.Add(SGM0264Functions.dll_set_din743(0.0, 0, 0, 44, 0));  // Sf

                // The values just added are the last entries of the shaft's lists.
                if (alldata.wle.ElementAt(ishaft).sd.Last() < result_wle.Sd_min) { result_wle.Sd_min = alldata.wle.ElementAt(ishaft).sd.Last(); }
                // The minima are only ever lowered, so result_wle must start with values above any
                // expected factor before the first call.
                if (alldata.wle.ElementAt(ishaft).sf.Last() < result_wle.Sf_min) { result_wle.Sf_min = alldata.wle.ElementAt(ishaft).sf.Last(); }

                return true ;
            }
            catch
            {
                return false ;
            }
        }
        /// <summary>
        /// The working path is joined without a separator, so it must end with one. Example: path
        /// "out/", suffix "prt", drehricht_abtrieb -1, shaft 0, notch 2 gives
        /// "out/prt_dl_w0_k2.txt"; zero or positive direction gives "r".
        /// </summary>
        private string protocol_name(data_all alldata, string workingpath, string suffix, int ishaft, int inotch)
        {
            String r_l;

            if (alldata.drv.drehricht_abtrieb < 0) r_l = "l"; else r_l = "r";
            return workingpath + suffix + "_d" + r_l + "_w" + Convert.ToString(ishaft) + "_k" + Convert.ToString(inotch) + ".txt";

        }
        #endregion
    }
}
