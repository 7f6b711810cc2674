using System;
using System.Collections.Generic;
using System.Linq;

namespace ShaftCalcDemo
{
    /// <summary>
    /// Loads of all shafts and the housing check of the output shaft, after BasicCalc has put the
    /// speeds, torques (Nmm) and directions of rotation per shaft into imd.
    /// Per shaft: the gear forces of its stages (tangential from the torque, radial and axial from
    /// the pressure and helix or cone angle), the external loads of the output shaft (lrg fr/fa at
    /// their lever arms), the bearing reactions on bearing A (position 0) and B (position WBL) in
    /// two planes, the axial force on bearing A, and the section loads at the notches (rotating
    /// bending as amplitude, torque and axial force as mean value, the maximum of each).
    /// The bearing loads, speed and oil data go to lag for BearingLifetimeCalc, the notch loads to
    /// wle for ShaftSafetyCalc. Forces in N, lengths in mm, moments in Nmm.
    /// </summary>
    internal class ShaftLoadCalc
    {
        /// <summary>A point load on the shaft: lateral force (x, y), axial force, couple (x, y) at z.</summary>
        private class load
        {
            public double z, fx, fy, fa, cx, cy;
        }

        //-----------------------------------------------------------------------------
        public bool compute_all_shafts(data_all alldata, calc_result_brs result_brs)
        {
            try
            {
                for (int ishaft = 0; ishaft < alldata.imd.anz_wellen; ishaft++)
                {
                    if (alldata.lrg.ElementAt(ishaft).dataset_found)
                    {
                        compute_shaft(alldata, ishaft);
                    }
                }
                compute_housing(alldata, result_brs);
                return true;
            }
            catch
            {
                return false;
            }
        }
        //-----------------------------------------------------------------------------
        private void compute_shaft(data_all alldata, int ishaft)
        {
            data_lrg lrg = alldata.lrg.ElementAt(ishaft);
            List<load> loads = new List<load>();
            double t = Math.Abs(alldata.imd.t[ishaft]);

            // output gear of the shaft (stage ishaft, driving member 1) and input gear (stage ishaft-1, member 2)
            if (ishaft < alldata.imd.anz_stufen)
                loads.Add(gear_load(alldata, ishaft, true, lrg.Fab_pos, lrg.Phi_ab, t, alldata.imd.drehricht[ishaft]));
            if (ishaft > 0)
                loads.Add(gear_load(alldata, ishaft - 1, false, lrg.Fan_pos, lrg.Phi_an, t, alldata.imd.drehricht[ishaft]));

            // external loads of the output shaft: radial forces at hfr, axial forces at hfa with radius rfa
            for (int i = 0; i < lrg.fr.Count; i++)
            {
                double phi = lrg.phifr[i] * Math.PI / 180.0;
                loads.Add(new load { z = lrg.hfr[i], fx = lrg.fr[i] * Math.Cos(phi), fy = lrg.fr[i] * Math.Sin(phi) });
            }
            for (int i = 0; i < lrg.fa.Count; i++)
            {
                double phi = lrg.phifa[i] * Math.PI / 180.0;
                loads.Add(new load { z = lrg.hfa[i], fa = lrg.fa[i], cx = -lrg.fa[i] * lrg.rfa[i] * Math.Cos(phi), cy = -lrg.fa[i] * lrg.rfa[i] * Math.Sin(phi) });
            }

            lrg.A_pos = 0.0;
            lrg.B_pos = lrg.WBL;
            double[] ra = new double[2], rb = new double[2];
            for (int plane = 0; plane < 2; plane++)
            {
                reactions(loads, plane, lrg.A_pos, lrg.B_pos, out ra[plane], out rb[plane]);
            }
            double fa_sum = loads.Sum(l => l.fa);

            // bearings A, B and C of the shaft (lag holds three per shaft); A is the locating bearing
            for (int ibear = 0; ibear < 3; ibear++)
            {
                data_lag lag = alldata.lag.ElementAt(ishaft * 3 + ibear);
                lag.fx = ibear == 0 ? ra[0] : ibear == 1 ? rb[0] : 0.0;
                lag.fy = ibear == 0 ? ra[1] : ibear == 1 ? rb[1] : 0.0;
                lag.fr = Math.Sqrt(lag.fx * lag.fx + lag.fy * lag.fy);
                lag.fa = ibear == 0 ? Math.Abs(fa_sum) : 0.0;
                lag.fa_fr = lag.fr > 0 ? lag.fa / lag.fr : 0.0;
                lag.n = Math.Abs(alldata.imd.n[ishaft]);
                lag.oilname = alldata.oil.bezeichnung;
                lag.oilbase = alldata.oil.schmierstoffart;
                lag.nue40 = alldata.oil.nue40;
                lag.nue100 = alldata.oil.nue100;
                lag.oiltemp = alldata.drv.oel_temperatur;
                lag.cb = alldata.drv.c_b;
                lag.cs = alldata.drv.c_s;
            }

            // section loads at the notches
            data_wle wle = alldata.wle.ElementAt(ishaft);
            if (!wle.dataset_found)
                return;
            List<load> all = new List<load>(loads)
            {
                new load { z = lrg.A_pos, fx = ra[0], fy = ra[1], fa = -fa_sum },
                new load { z = lrg.B_pos, fx = rb[0], fy = rb[1] }
            };
            for (int j = 0; j < wle.pos.Count; j++)
            {
                double x = wle.pos[j];
                double mx = bending(all, 0, x), my = bending(all, 1, x);
                double mb = Math.Sqrt(mx * mx + my * my);
                // the axial force between the axial loads and the locating bearing A
                double fz = Math.Abs(all.Where(l => (l.z < x) == (lrg.A_pos >= x)).Sum(l => l.fa));
                double tt = carries_torque(alldata, ishaft, lrg, x) ? t : 0.0;
                wle.mbm[j] = 0.0; wle.mba[j] = mb; wle.mbx[j] = mb;
                wle.fzm[j] = fz; wle.fza[j] = 0.0; wle.fzx[j] = fz;
                wle.ttm[j] = tt; wle.tta[j] = 0.0; wle.ttx[j] = tt;
            }
        }
        //-----------------------------------------------------------------------------
        /// <summary>
        /// Force of one gear of a stage on its shaft. The tangential force 2T/d opposes the turning
        /// of the driving gear and follows that of the driven one; the radial force points to the
        /// shaft axis; the axial force acts at the pitch radius and so adds a couple.
        /// </summary>
        private load gear_load(data_all alldata, int istage, bool pinion, double pos, double phi_deg, double t, int drehricht)
        {
            data_vzg vzg = alldata.vzg.ElementAt(istage);
            string art = alldata.imd.verz_art.Count > istage && alldata.imd.verz_art[istage] != null ? alldata.imd.verz_art[istage].Trim() : "S";
            int z = pinion ? vzg.z1 : vzg.z2;
            double alfa = vzg.alfa * Math.PI / 180.0;
            double beta = (art == "C" ? vzg.gamma : vzg.beta1) * Math.PI / 180.0;
            double d = pinion ? vzg.dm1 : vzg.dm2;
            if (d <= 0) d = (vzg.mn > 0 ? vzg.mn : vzg.mx) * z / Math.Cos(beta);
            double ft = 2.0 * t / d;
            double fr, fa;
            if (art == "K")
            {
                // bevel: the normal force splits by the cone angle into radial and axial part
                double delta = (pinion ? vzg.delta1 : vzg.delta2) * Math.PI / 180.0;
                if (delta <= 0) delta = pinion ? Math.Atan2(vzg.z1, vzg.z2) : Math.Atan2(vzg.z2, vzg.z1);
                double fn = ft * Math.Tan(alfa) / Math.Cos(beta);
                fr = fn * Math.Cos(delta);
                fa = fn * Math.Sin(delta);
            }
            else
            {
                fr = ft * Math.Tan(alfa) / Math.Cos(beta);
                fa = ft * Math.Tan(beta) * (vzg.rechts ? 1 : -1) * drehricht;
            }
            bool driving = pinion == alldata.drv.antrieb_welle1;
            double sign = (driving ? -1 : 1) * (drehricht < 0 ? -1 : 1);
            double phi = phi_deg * Math.PI / 180.0;
            double ex = Math.Cos(phi), ey = Math.Sin(phi);
            return new load
            {
                z = pos,
                fx = -fr * ex - sign * ft * ey,
                fy = -fr * ey + sign * ft * ex,
                fa = fa,
                cx = -fa * d / 2.0 * ex,
                cy = -fa * d / 2.0 * ey
            };
        }
        //-----------------------------------------------------------------------------
        /// <summary>
        /// Support reactions of the two bearings in one plane from the equilibrium of forces and of
        /// moments about bearing A.
        /// </summary>
        private void reactions(List<load> loads, int plane, double za, double zb, out double ra, out double rb)
        {
            double sumf = 0, summ = 0;
            foreach (load l in loads)
            {
                double f = plane == 0 ? l.fx : l.fy;
                sumf += f;
                summ += f * (l.z - za) + (plane == 0 ? l.cx : l.cy);
            }
            rb = zb != za ? -summ / (zb - za) : 0.0;
            ra = -sumf - rb;
        }
        //-----------------------------------------------------------------------------
        /// <summary>Bending moment at x in one plane from all loads left of x (reactions included).</summary>
        private double bending(List<load> all, int plane, double x)
        {
            double m = 0;
            foreach (load l in all.Where(l => l.z < x))
            {
                m += (plane == 0 ? l.fx : l.fy) * (x - l.z) - (plane == 0 ? l.cx : l.cy);
            }
            return m;
        }
        //-----------------------------------------------------------------------------
        /// <summary>
        /// The torque runs between the two gears of an intermediate shaft, from the gear to the
        /// shaft end (outside the bearings) of the output shaft, and over the whole input shaft.
        /// </summary>
        private bool carries_torque(data_all alldata, int ishaft, data_lrg lrg, double x)
        {
            if (ishaft == 0)
                return true;
            if (ishaft == alldata.imd.anz_stufen)
                return x <= lrg.Fan_pos;
            return x >= Math.Min(lrg.Fan_pos, lrg.Fab_pos) && x <= Math.Max(lrg.Fan_pos, lrg.Fab_pos);
        }
        //-----------------------------------------------------------------------------
        /// <summary>
        /// Housing check of the output shaft: the external radial force, its bending moment about
        /// the housing (lever arm, Nm) and the axial force against the permissible values of the
        /// structure data set for the kind of output (mixer, agitator, extruder or standard) and
        /// the fastening (foot or flange, tension or compression). Rotating radial forces take the
        /// permissible values times the factor umlFr_C.
        /// </summary>
        private void compute_housing(data_all alldata, calc_result_brs result_brs)
        {
            data_lrg lrg = alldata.lrg.ElementAt(alldata.imd.anz_stufen);
            double frx = 0, fry = 0, mbx = 0, mby = 0, fa = 0;
            for (int i = 0; i < lrg.fr.Count; i++)
            {
                double phi = lrg.phifr[i] * Math.PI / 180.0;
                frx += lrg.fr[i] * Math.Cos(phi);
                fry += lrg.fr[i] * Math.Sin(phi);
                mbx += lrg.fr[i] * Math.Abs(lrg.hfr[i]) / 1000.0 * Math.Cos(phi);
                mby += lrg.fr[i] * Math.Abs(lrg.hfr[i]) / 1000.0 * Math.Sin(phi);
            }
            // lrg.fa holds the negated input, so a positive sum pushes into the housing
            fa = lrg.fa.Sum();
            result_brs.fr_vorh = Math.Sqrt(frx * frx + fry * fry);
            result_brs.Mb_vorh = Math.Sqrt(mbx * mbx + mby * mby);
            result_brs.fa_vorh = Math.Abs(fa);

            data_stru str = alldata.str;
            switch (alldata.drv.art_abtrieb)
            {
                case "M":
                case "U":
                    result_brs.fr_zul = str.Fr_M; result_brs.Mb_zul = str.Mb_M;
                    break;
                case "R":
                    result_brs.fr_zul = str.Fr_R; result_brs.Mb_zul = str.Mb_R;
                    break;
                case "X":
                    result_brs.fr_zul = str.Fr_E; result_brs.Mb_zul = str.Mb_E;
                    break;
                default:
                    result_brs.fr_zul = str.Fr; result_brs.Mb_zul = str.Mb;
                    break;
            }
            if (lrg.rad_uml.Contains(1))
            {
                result_brs.fr_zul *= str.umlFr_C;
                result_brs.Mb_zul *= str.umlFr_C;
            }
            bool druck = fa > 0;
            if (alldata.drv.art_abtrieb == "X" && druck)
                result_brs.fa_zul = str.Fa_Ex_D;
            else if (alldata.drv.getriebebefestigung == "F")
                result_brs.fa_zul = druck ? str.Fa_Fl_D : str.Fa_Fl_Z;
            else
                result_brs.fa_zul = druck ? str.Fa_Fu_D : str.Fa_Fu_Z;
        }
    }
}
