/*
 * Computes two percentages for a gearbox under a load: a torque and lifetime utilization, and a
 * radial-force utilization. calcMechUtilizationQuick copies gearbox and load values into a
 * data_all record and lets ReadData fill it from the database. It then applies a life formula and
 * one of three torque checks chosen by gearbox type: T2_S for type "S", T2_C for type "C", or four
 * strength ratios for every other type. T2_C evaluates its curve fits through C_F. The largest
 * radial force, together with its lever arm, is compared with the table limits for force and
 * bending moment.
 */
using static HydraCalc.HydraCalc; // AbstractDBConnection is nested in HydraCalc
using System;
using System.Collections.Generic;
using System.Linq;
using HydraCalc.DataModel;

namespace HydraCalc.QuickMechCalc
{
    ///<summary>Class for calculating the mech. utilization for a specific gearbox and lifetime without penalty factors</summary>
    internal class QuickMechUtilization
    {
        AbstractDBConnection _conn;
        ReadData _readdata;
        
        public QuickMechUtilization(AbstractDBConnection conn)
        {
            _conn = conn;
            // ReadData is created once per instance and caches its Mech_Util query, so repeated
            // calls on this object reuse that command.
            _readdata = new ReadData(_conn);
        }

        /// <summary>
        /// Returns both values as percentages, where 100 means the load is exactly at the table
        /// limit. Any ArgumentException thrown by ReadData for a missing dataset passes through to
        /// the caller.
        /// </summary>
        public (double GearboxUtilIntermediateShaft, double RadialForceUtil) calcMechUtilizationQuick(Hydra_GearboxDescriptor gearbox, Hydra_LoadDescriptor load)
        {
            data_all alldata = new data_all();
            calc_result_gearboxutil gearboxUtil = new calc_result_gearboxutil();
            // Ratio Z1/Z2 in floating point; for example Z1 = 40 and Z2 = 3 give 13.33. This value
            // is used as the ratio key in the lookups and as the speed factor in the worm-gear
            // checks.
            double gearboxRatio = (double)gearbox.GearboxTeethNoZ1 / (double)gearbox.GearboxTeethNoZ2;
            
            // A "-" type with stage "E" is stored as type "E" and stage "E", so the lookups and
            // the type switch below use "E" for both keys.
            if (gearbox.GearboxType == ConstantGearboxProp.Getriebe_Stirn && gearbox.GearboxStage == ConstantGearboxProp.Getriebe_Einst)
            {
                alldata.drv.getriebetyp = ConstantGearboxProp.Getriebe_Einst;
                alldata.drv.stufenzahl = ConstantGearboxProp.Getriebe_Einst;
            }
            else
            {
                alldata.drv.getriebetyp = gearbox.GearboxType;
                alldata.drv.stufenzahl = gearbox.GearboxStage;
            }
            // Invariant culture keeps the decimal point independent of the machine's locale, so a
            // size such as 2.5 becomes "2.5" and not "2,5" when it is matched against the database
            // key.
            alldata.drv.getriebebaugroesse = Convert.ToString(gearbox.GearboxSize, System.Globalization.CultureInfo.InvariantCulture);
            alldata.drv.uebersetzung_z = gearbox.GearboxTeethNoZ1;
            alldata.drv.uebersetzung_n = gearbox.GearboxTeethNoZ2;
            alldata.drv.t_ab = load.GearboxMaxOutputTorque;
            alldata.drv.n_ab = load.GearboxEffektiveOutputSpeedShaft;
            alldata.drv.uebersetzung = gearboxRatio;
            // For getriebe might not be defined, but to calc we need at least one dataset,
            // therefore we add a dummy Hydra_RadialForceDescriptor.
            List<Hydra_RadialForceDescriptor> radialForces = load.RadialForces;
            if (radialForces == null || radialForces.Count == 0) { // Fallback for missing OR empty list
                radialForces = new List<Hydra_RadialForceDescriptor>();
                radialForces.Add(new Hydra_RadialForceDescriptor());
            }

            // read mech_util
            _readdata.search_data_sets(alldata);

            // Calculation of mechanical capacity
            double n2eff = load.GearboxEffektiveOutputSpeedShaft * gearboxRatio; //[1/min]
            // Life-scaled hours. For example, with target 10000 h, T2zul_Lh10 twice the effective
            // torque, exponent 3 and n2eff 1450, Lh10 = 10000 * 8 * 1 = 80000 h. A zero effective
            // torque makes the power term infinite, which then gives Util_Lh10 = 0.
            gearboxUtil.Lh10 = alldata.mechutil.lh10_target * Math.Pow((alldata.mechutil.T2zul_Lh10 / load.GearboxEffektiveOutputTorqueShaftCalculation), alldata.mechutil.lh10_exp) * (1450 / n2eff);
            // The target life divided by the computed life: 10000 / 80000 gives 12.5. A value
            // above 100 means the computed life falls short of the target.
            gearboxUtil.Util_Lh10 = alldata.mechutil.lh10_target / gearboxUtil.Lh10 * 100;  
            if (alldata.drv.getriebetyp == ConstantGearboxProp.Getriebe_SC) // For worm gears
            {   
                // T2_S fills worm_gear.T2S_zul, the lower of a speed-dependent torque curve and
                // the strength limit. The utilization below is the max torque over that limit, but
                // never less than Util_Lh10.
                T2_S(alldata);
                gearboxUtil.GearboxUtilIntermediateShaft = load.GearboxMaxOutputTorque / alldata.worm_gear.T2S_zul * 100;
                gearboxUtil.GearboxUtilIntermediateShaft = Math.Max(gearboxUtil.Util_Lh10, gearboxUtil.GearboxUtilIntermediateShaft);
            }
            else if (alldata.drv.getriebetyp == ConstantGearboxProp.Getriebe_Schne)
            {
                // The output shaft speed is passed here, not the local n2eff; T2_C multiplies it
                // by i_s from the BerechC row.
                T2_C(alldata, T2effGear: load.GearboxMaxOutputTorque, n2eff: load.GearboxEffektiveOutputSpeedShaft);
                gearboxUtil.GearboxUtilIntermediateShaft = load.GearboxMaxOutputTorque / alldata.hworm_gear.T2C_zul * 100;
                gearboxUtil.GearboxUtilIntermediateShaft = Math.Max(gearboxUtil.Util_Lh10, gearboxUtil.GearboxUtilIntermediateShaft);
            }
            else // For all other gears
            {
                gearboxUtil.Util_SD = load.GearboxMaxOutputTorque / alldata.mechutil.T2zul_SDmin * 100;
                gearboxUtil.Util_SF = load.GearboxMaxOutputTorque / alldata.mechutil.T2zul_SFmin * 100;
                // This ratio is squared: a torque at 90 % of T2zul_SHmin gives 81, not 90.
                gearboxUtil.Util_SH = Math.Pow(load.GearboxMaxOutputTorque, 2) / Math.Pow(alldata.mechutil.T2zul_SHmin, 2) * 100;
                gearboxUtil.Util_Seqmin = load.GearboxMaxOutputTorque / alldata.mechutil.T2zul_Seqmin * 100;

                // Takes the largest of Lh10, SD and SF, and only the smaller of SH and Seqmin. For
                // example, 60, 70, 50, 90 and 80 give max(60, 70, 50, 80) = 80.
                gearboxUtil.GearboxUtilIntermediateShaft = Math.Max(gearboxUtil.Util_Lh10, Math.Max(gearboxUtil.Util_SD, Math.Max(gearboxUtil.Util_SF, Math.Min(gearboxUtil.Util_SH, gearboxUtil.Util_Seqmin))));
            }

            // Start values: zero force and a lever arm of 1. A list whose forces are all zero
            // yields 0 for both radial ratios.
            double maxRadialForce1 = 0;
            double maxLeverArm = 1;
            // Keeps the largest force with its lever arm, and on a tie the longer arm. For
            // example, (500, 40), (500, 60) and (300, 100) give force 500 with arm 60.
            foreach (var item in radialForces)
            {
                if (item.MaxRadialForce1 > maxRadialForce1)
                {
                    maxRadialForce1 = item.MaxRadialForce1;
                    maxLeverArm = item.LeverArmMaxRadialForce1;
                }
                else if (item.MaxRadialForce1 == maxRadialForce1)
                {
                    maxLeverArm = Math.Max(maxLeverArm, item.LeverArmMaxRadialForce1);
                }
            }

            gearboxUtil.Util_Fr = maxRadialForce1 / (double)alldata.mechutil.Frzul * 100;
            // The bending moment is force times lever arm; 500 * 60 = 30000 against an Mbzul of
            // 60000 gives 50.
            gearboxUtil.Util_Mb = maxRadialForce1 * maxLeverArm / (double)alldata.mechutil.Mbzul * 100;

            double gearboxUtilIntermediateShaft = gearboxUtil.GearboxUtilIntermediateShaft;
            // The radial result is whichever of the force check and the moment check is higher.
            double radialForceUtil = Math.Max(gearboxUtil.Util_Fr, gearboxUtil.Util_Mb);

            return (gearboxUtilIntermediateShaft, radialForceUtil);
        }

        /// <summary>
        /// Sets hworm_gear.T2C_zul to the smallest of six limits: the strength limit T2_Fest, the
        /// table value T2max_a, three curve fits b to d, and a heat limit from the maximum loss
        /// power. All inputs except eta1 come from read_hworm_eff, so that method must have run
        /// first.
        /// </summary>
        void T2_C(data_all alldata, double T2effGear, double n2eff)
        {
            double nc = n2eff * alldata.hworm_gear.i_s;
            alldata.hworm_gear.eta1 = 0.985;

            // The efficiency curve always uses form F1, whatever the table codes say for the other
            // curves.
            alldata.hworm_gear.eta_c = C_F(nc, alldata.hworm_gear.A1, alldata.hworm_gear.B1, alldata.hworm_gear.C1, "F1");

            //Festigkeit:
            alldata.hworm_gear.T2_Fest = alldata.hworm_gear.T1_Fest * alldata.drv.uebersetzung * alldata.hworm_gear.eta1;

            //Warmegrenze über eta:
            alldata.hworm_gear.T2max_b = C_F(nc, alldata.hworm_gear.A2, alldata.hworm_gear.B2, alldata.hworm_gear.C2, alldata.hworm_gear.Ansatz_funktion_A2_C2);
            alldata.hworm_gear.T2max_c = C_F(nc, alldata.hworm_gear.A3, alldata.hworm_gear.B3, alldata.hworm_gear.C3, alldata.hworm_gear.Ansatz_funktion_A3_C3);
            alldata.hworm_gear.T2max_d = C_F(nc, alldata.hworm_gear.A4, alldata.hworm_gear.B4, alldata.hworm_gear.C4, alldata.hworm_gear.Ansatz_funktion_A4_C4);

            //Warmegrenze über Bediendaten:
            alldata.hworm_gear.Pemax = alldata.hworm_gear.Pvmax / (1 - alldata.hworm_gear.eta_c * alldata.hworm_gear.eta1);
            // Input power allowed by the loss limit is converted to output torque with 9550, the
            // usual kW and 1/min to Nm factor. For example, Pvmax 1, eta_c 0.8 and n2eff 100 give
            // Pemax = 1 / 0.212 = 4.717 and T2max_e = 4.717 * 9550 / 100 * 0.788 ≈ 355. A total
            // efficiency of exactly 1 makes Pemax infinite, and this limit then drops out of the
            // minimum.
            alldata.hworm_gear.T2max_e = (alldata.hworm_gear.Pemax * 9550) / n2eff * alldata.hworm_gear.eta1 * alldata.hworm_gear.eta_c;

            // The minimum of the strength limit, the table limit and the three curve limits; the
            // heat limit is folded in on the next line.
            alldata.hworm_gear.T2C_zul = Math.Min(alldata.hworm_gear.T2_Fest, Math.Min(alldata.hworm_gear.T2max_a, Math.Min(alldata.hworm_gear.T2max_b, Math.Min(alldata.hworm_gear.T2max_c, alldata.hworm_gear.T2max_d))));
            alldata.hworm_gear.T2C_zul = Math.Min(alldata.hworm_gear.T2C_zul, alldata.hworm_gear.T2max_e);
        }

        /// <summary>
        /// Sets worm_gear.T2S_zul from the BerechS values. It needs read_worm_data to have run,
        /// because it uses a2, b2, c2 and T1Fest.
        /// </summary>
        void T2_S(data_all alldata)
        {
            double T2S_f, T2Max;
            double nc = alldata.drv.uebersetzung * alldata.drv.n_ab;

            //Berechnung des zul. Abtriebsmomentes in Abh. der Maschinendrehz. aus dem Datenfile
            T2S_f = Math.Log(alldata.worm_gear.b2 + nc);
            // Logarithmic curve a2 * ln(b2 + nc) + c2. For example, a2 = -100, b2 = 0, c2 = 1000
            // and nc = 1000 give -690.8 + 1000 = 309.2. Negative results are clamped to 0.
            T2S_f = alldata.worm_gear.a2 * T2S_f + alldata.worm_gear.c2;
            if (T2S_f < 0) T2S_f = 0;

            //Begrenzung des Abtriebsmoment durch Festigkeit (wegen max. Eingangsmoment)
            alldata.worm_gear.T2Fest = alldata.worm_gear.T1Fest * alldata.drv.uebersetzung;

            // This acts like Math.Min, except when b2 + nc is negative and the logarithm is NaN.
            // In that case the comparison is false and the strength limit T2Fest is used.
            if (T2S_f <= alldata.worm_gear.T2Fest)
            {
                T2Max = T2S_f;
            }
            else
            {
                T2Max = alldata.worm_gear.T2Fest;
            }
            alldata.worm_gear.T2S_zul = T2Max;
        }

        /// <summary>
        /// Evaluates the curve form named by F_typ at speed nc and clamps negative results to 0. An
        /// unknown or null code returns 0, which then becomes the result of the minimum in T2_C.
        /// </summary>
        double C_F(double nc, double A, double B, double C, string F_typ)
        {
            double ret;
            double y;
            switch (F_typ)
            {
                case "F1":
                    // Saturating form C / (1 + A·e^(−B·nc)); with A = 1 and B = 0 it gives C / 2.
                    // A zero denominator returns 0 instead of dividing.
                    ret = 1 + A * Math.Exp(-B * nc);
                    if (ret != 0) ret = C / ret;
                    else ret = 0;
                    if (ret < 0) ret = 0;
                    y = ret;
                    break;

                case "F2":
                    // Quadratic in nc.
                    ret = (A) * nc * nc + (B) * nc + (C);
                    if (ret < 0) ret = 0;
                    y = ret;
                    break;

                case "F3":
                    // The floor at 0.1 keeps Math.Pow finite when B is negative, since 0 raised to
                    // a negative power is infinite.
                    if (nc < 0.1) nc = 0.1;
                    ret = A * Math.Pow(nc, B) + C;
                    if (ret < 0) ret = 0;
                    y = ret;
                    break;

                case "F4":
                    // The floor at 0.1 keeps Math.Log finite, since ln(0) is negative infinity.
                    if (nc < 0.1) nc = 0.1;
                    ret = A * Math.Log(nc) + B;
                    if (ret < 0) ret = 0;
                    y = ret;
                    break;
                default:
                    y = 0;
                    break;
            }
            return y;
        }
    }
}
