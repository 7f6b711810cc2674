/*
 * Computes gearbox utilisation percentages from output torque and writes them into a
 * calc_result_gearboxutil. The path depends on the drive-type code. For "S" and "C", T2_S or T2_C
 * first derives a permissible torque and stores it, along with intermediate values, back into the
 * shared data_all. All three utilisation figures then get the same ratio. Other codes use the
 * limits already held in alldata.mechutil. C_F evaluates one of four fitted speed curves and
 * clamps negative results to zero.
 */
using System;
using System.Linq;

namespace ShaftCalcDemo
{
    internal class ElementsMechUtil
    {
        /// <summary>
        /// Results are percentages where 100 means torque equals the limit, e.g. T2Gear 150 against
        /// a limit of 300 gives 50. A zero limit gives infinity rather than an exception.
        /// </summary>
        public void CalcMechUtil(data_all alldata, calc_result_gearboxutil result_util, double T2Gear, double T2Featherkey, double n2eff)
        {
            if (alldata.drv.getriebetyp == "S")
            {
                // This must run first because it writes worm_gear.T2S_zul, which the next line
                // reads.
                T2_S(alldata);
                result_util.gearbox = T2Gear / alldata.worm_gear.T2S_zul * 100.0;
                result_util.Util_SF = result_util.gearbox;
                result_util.Util_SH = result_util.gearbox;
                result_util.Util_Seqmin = result_util.gearbox;
            }
            else if (alldata.drv.getriebetyp == "C")
            {
                // This must run first because it writes hworm_gear.T2C_zul, which the next line
                // reads.
                T2_C(alldata, T2Gear,n2eff);
                result_util.gearbox = T2Gear / alldata.hworm_gear.T2C_zul * 100.0;
                result_util.Util_SF = result_util.gearbox;
                result_util.Util_SH = result_util.gearbox;
                result_util.Util_Seqmin = result_util.gearbox;
            }
            else
            {
                result_util.Util_SF = T2Gear / alldata.mechutil.T2zul_SFmin * 100.0;
                // This ratio is squared: T2Gear 200 against T2zul_SHmin 400 gives 40000/160000*100
                // = 25.
                result_util.Util_SH = Math.Pow(T2Gear, 2.0) / Math.Pow(alldata.mechutil.T2zul_SHmin, 2.0) * 100.0;
                result_util.Util_Seqmin = T2Featherkey / alldata.mechutil.T2zul_Seqmin * 100.0;
                // Example: SF 60, SH 25 and Seqmin 80 give max(60, min(25, 80)) = 60.
                result_util.gearbox = Math.Max(result_util.Util_SF, Math.Min(result_util.Util_SH, result_util.Util_Seqmin));
            }
        }
        /// <summary>
        /// T2max_a is read as already stored in alldata, while the other limits are recomputed on
        /// every call.
        /// </summary>
        public void T2_C(data_all alldata, double T2effGear, double n2eff)
        {
            double neff = n2eff * alldata.hworm_gear.i_s;
            double i1 = alldata.hworm_gear.i1;
            // This overwrites any preset eta1 on every call.
            alldata.hworm_gear.eta1 = 0.985;
            // The efficiency curve is always evaluated as "F1", whatever the Ansatz fields say.
            alldata.hworm_gear.eta_c = C_F(neff, alldata.hworm_gear.A1, alldata.hworm_gear.B1, alldata.hworm_gear.C1, "F1");
            alldata.hworm_gear.T2_Fest = alldata.hworm_gear.T1_Fest * alldata.drv.uebersetzung * alldata.hworm_gear.eta1;
            alldata.hworm_gear.T2max_b = C_F(neff, alldata.hworm_gear.A2, alldata.hworm_gear.B2, alldata.hworm_gear.C2, alldata.hworm_gear.Ansatz_funktion_A2_C2);
            alldata.hworm_gear.T2max_c = C_F(neff, alldata.hworm_gear.A3, alldata.hworm_gear.B3, alldata.hworm_gear.C3, alldata.hworm_gear.Ansatz_funktion_A3_C3);
            alldata.hworm_gear.T2max_d = C_F(neff, alldata.hworm_gear.A4, alldata.hworm_gear.B4, alldata.hworm_gear.C4, alldata.hworm_gear.Ansatz_funktion_A4_C4);
            // Example: eta_c 0.8 and eta1 0.985 give a product of 0.788, so Pemax = Pvmax / 0.212.
            alldata.hworm_gear.Pemax = alldata.hworm_gear.Pvmax / (1.0 - alldata.hworm_gear.eta_c * alldata.hworm_gear.eta1);
            // This is kW times 9550 divided by rpm, giving Nm; an n2eff of zero makes this limit
            // infinite.
            alldata.hworm_gear.T2max_e = alldata.hworm_gear.Pemax * 9550.0 / n2eff * alldata.hworm_gear.eta1 * alldata.hworm_gear.eta_c;
            alldata.hworm_gear.T2C_zul = Math.Min(alldata.hworm_gear.T2_Fest, Math.Min(alldata.hworm_gear.T2max_a, Math.Min(alldata.hworm_gear.T2max_b, Math.Min(alldata.hworm_gear.T2max_c, alldata.hworm_gear.T2max_d))));
            alldata.hworm_gear.T2C_zul = Math.Min(alldata.hworm_gear.T2C_zul, alldata.hworm_gear.T2max_e);
        }
        public void T2_S(data_all alldata)
        {
            double t2Fest, t2S_zul;
            double nab = alldata.drv.uebersetzung * alldata.drv.n_ab;
            // A negative argument gives NaN, which fails both comparisons below and so yields
            // T2Fest. A zero argument gives -Infinity, which is clamped to 0.
            t2Fest = Math.Log(alldata.worm_gear.b2 + nab);
            t2Fest = alldata.worm_gear.a2 * t2Fest + alldata.worm_gear.c2;
            if (t2Fest < 0.0)
            {
                t2Fest = 0.0;
            }
            alldata.worm_gear.T2Fest = alldata.worm_gear.T1Fest * alldata.drv.uebersetzung;
            // This picks the smaller of the curve limit and the fixed limit.
            if (t2Fest <= alldata.worm_gear.T2Fest)
            {
                t2S_zul = t2Fest;
            }
            else
            {
                t2S_zul = alldata.worm_gear.T2Fest;
            }
            alldata.worm_gear.T2S_zul = t2S_zul;

        }
        private double C_F(double nc, double A, double B, double C, string F_typ)
        {
            double ret;
            switch (F_typ)
            {
                case "F1":
                    // Example: A=1, B=0 and C=0.9 give 0.9/2 = 0.45.
                    ret = 1.0 + A * Math.Exp(-B * nc);
                    if (ret != 0.0)
                    {
                        ret = C / ret;
                    }
                    else
                    {
                        ret = 0.0;
                    }
                    if (ret < 0.0)
                    {
                        ret = 0.0;
                    }
                    break;
                case "F2":
                    ret = A * nc * nc + B * nc + C;
                    if (ret < 0.0)
                    {
                        ret = 0.0;
                    }
                    break;
                case "F3":
                    // Speeds below 0.1 are raised to 0.1 so that Pow and Log never see zero.
                    if (nc < 0.1)
                    {
                        nc = 0.1;
                    }
                    ret = A * Math.Pow(nc, B) + C;
                    if (ret < 0.0)
                    {
                        ret = 0.0;
                    }
                    break;
                case "F4":
                    if (nc < 0.1)
                    {
                        nc = 0.1;
                    }
                    // F4 ignores C.
                    ret = A * Math.Log(nc) + B;
                    if (ret < 0.0)
                    {
                        ret = 0.0;
                    }
                    break;
                default:
                    // An unknown code yields 0, which in T2_C drives T2C_zul to 0.
                    ret = 0.0;
                    break;
            }
            return ret;
        }
    }
}
