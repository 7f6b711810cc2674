/*
 * Computes the minimum and maximum short-circuit currents at a load that is fed through up to
 * three cable sections. Calculate validates the arguments and derives positive- and zero-sequence
 * infeed impedances from the infeed fault currents; this step also fixes the net voltage tolerance
 * t. It then sums the per-section cable impedances, using hot, low-resistivity values for the
 * minimum and table-temperature, high-resistivity values for the maximum. Single-phase or
 * three-phase fault formulas are applied with voltage factor 1-t or 1+t. Per-meter cable
 * impedances come either from resistivity plus fixed reactances or from lookup tables, and both
 * are corrected for conductor temperature and frequency before use.
 */
using System;
using System.Globalization;
using System.Linq;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Exceptions;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    public static class IkIec
    {
        /// <summary>
        /// Infeed resistance is set to 0.1 times its reactance, so |Z| = X·√(1+0.01) = X·√1.01.
        /// That is why GetInfeedZeroPosImpedance divides the target magnitude by Math.Sqrt(1.01) to
        /// get X.
        /// </summary>
        private const double RATIO_R_X_INFEED_IKMAX = 0.1;
        /// <summary>
        /// Fixed positive-sequence reactance per meter, used by GetCableZeroPosImpedancePerMeter
        /// for every installation method except B1. The log there multiplies by 1e6 and labels the
        /// result mOhm/km, so this value appears as 80.
        /// </summary>
        private const double INDUCTIVE_REACTANCE_MULTICORE = 0.00008;
        private const double INDUCTIVE_REACTANCE_SINGLECORE = 0.00009;
        /// <summary>
        /// Zero-to-positive multipliers. Both cable factors are 4.0, so the B1 choice changes only
        /// the reactance, not the ratio. The infeed factor applies when no Ik1max is given, and it
        /// makes the derived infeed Ik1max exactly half of Ik3max.
        /// </summary>
        private const double FACTOR_POS_TO_ZERO_INSIDE_MULTICORE = 4.0;
        private const double FACTOR_POS_TO_ZERO_INSIDE_SINGLECORE = 4.0;
        private const double FACTOR_POS_TO_ZERO_INFEED = 4.0;
        /// <summary>
        /// Base temperature and frequency of the table and default values. CorrectImpedances
        /// converts from these to the requested conductor temperature and frequency.
        /// </summary>
        private const int TEMPERATURE_FOR_TABLE_VALUES = 20;
        private const int FREQUENCY_FOR_TABLE_VALUES = 50;
        /// <summary>
        /// Fixed tripping time, written into every result whatever the arguments are.
        /// </summary>
        private const double TRIPPING_TIME_CB_MAGNETIC = 0.4;

        /// <summary>
        /// The table-based lookups accept only NYY; any other value makes them throw
        /// NotSupportedException.
        /// </summary>
        public enum CableType { NYY = 0, NKLEY = 1, NKBA = 2 };

        /// <summary>
        /// Hot-conductor temperature for the Ikmin pass; the higher corrected resistance lowers the
        /// minimum fault current.
        /// </summary>
        public static int CONDUCTOR_TEMPERATURE_FOR_IKMIN { get { return 80; } }     //conductor temperature in °C
        /// <summary>
        /// The Ikmax pass uses the table base temperature, so its resistance correction runs from
        /// the base to that same base.
        /// </summary>
        public static int CONDUCTOR_TEMPERATURE_FOR_IKMAX { get { return TEMPERATURE_FOR_TABLE_VALUES; } } //conductor temperature in °C
        /// <summary>
        /// Default tolerance t, used when no Ik3min is supplied, giving voltage factors 1.05 (max)
        /// and 0.95 (min).
        /// </summary>
        public static double IK_NET_VOLTAGE_TOLERANCE { get { return 0.05; } } //5% net voltage tolerance

        /// <summary>
        /// Columns are phase cross-section, return-line cross-section, R and X.
        /// GetImpedancePerMeterTableValue matches rows on the first two columns within ±0.02 and
        /// divides R and X by 1000. This table gives the zero sequence for an N return in
        /// GetZeroPosImpedancePerMeterAlternative1.
        /// </summary>
        private static readonly double[,] m_CableZeroImpedancePerMeterNyReturnNVde102 =
        { // Lday, Nday, R [mOhnm/m], X[µOhnm/m]
            {25,   16,  4.156, 0.397},
            {35,   16,  3.961, 0.387},
            {50,   25,  2.567, 0.377},
            {70,   35,  1.854, 0.366},
            {95,   50,  1.375, 0.359},
            {120,  70,  0.980, 0.343},
            {150,  70,  0.962, 0.364},
            {185,  95,  0.710, 0.355},
            {240,  120, 0.574, 0.356},
            {300,  150, 0.480, 0.354},
        };

        /// <summary>
        /// Zero-sequence rows that GetZeroPosImpedancePerMeterAlternative1 uses when the current
        /// return is PEN; same column layout and lookup as above.
        /// </summary>
        private static readonly double[,] m_CableZeroImpedancePerMeterNyReturnPENVde102 =
        { // Lday, Nday, R [mOhnm/m], X[µOhnm/m]
            {25,   16,  1.680, 1.522},
            {35,   16,  1.483, 1.512},
            {50,   25,  1.338, 1.105},
            {70,   35,  1.130, 0.842},
            {95,   50,  0.930, 0.650},
            {120,  70,  0.730, 0.489},
            {150,  70,  0.698, 0.501},
            {185,  95,  0.543, 0.416},
            {240,  120, 0.446, 0.381},
            {300,  150, 0.377, 0.360},
        };
        /// <summary>
        /// Positive-sequence rows that GetZeroPosImpedancePerMeterAlternative1 uses for both N and
        /// PEN returns.
        /// </summary>
        private static readonly double[,] m_CablePosImpedancePerMeterNyVde102 =
        { // Lday, Nday, R [mOhnm/m], X[µOhnm/m]
            {25,   16,  0.724, 0.085},
            {35,   16,  0.526, 0.082},
            {50,   25,  0.389, 0.082},
            {70,   35,  0.271, 0.080},
            {95,   50,  0.197, 0.079},
            {120,  70,  0.157, 0.077},
            {150,  70,  0.129, 0.077},
            {185,  95,  0.105, 0.077},
            {240,  120, 0.083, 0.077},
            {300,  150, 0.069, 0.077},
        };

        /// <summary>
        /// Zero-sequence rows for GetZeroPosImpedancePerMeterAlternative2, consulted only when the
        /// phase and return cross-sections are equal. A size not listed in these six rows yields
        /// null from the lookup.
        /// </summary>
        private static readonly double[,] m_CableZeroImpedancePerMeterNyReturnNEcofastES =
        { // Lday, Nday, R [mOhnm/m], X[µOhnm/m]
            { 1.5, 1.5,  48.4, 0.4712},
            { 2.5, 2.5,  29.12, 0.452},
            { 4.0, 4.0,  18.24, 0.428},
            { 6.0, 6.0,  12.12, 0.4},
            { 10.0, 10.0,  7.24, 0.376},
            { 16.0, 16.0,  4.564, 0.36},
        };

        /// <summary>
        /// Positive-sequence companion to the table above, looked up with the same cross-sections
        /// in GetZeroPosImpedancePerMeterAlternative2.
        /// </summary>
        private static readonly double[,] m_CablePosImpedancePerMeterNyEcofastES =
        { // Lday, Nday, R [mOhnm/m], X[µOhnm/m]
            { 1.5, 1.5,  12.1, 0.1178},
            { 2.5, 2.5,  7.28, 0.113},
            { 4.0, 4.0,  4.56, 0.107},
            { 6.0, 6.0,  3.03, 0.1},
            { 10.0, 10.0,  1.81, 0.094},
            { 16.0, 16.0,  1.141, 0.09},
        };

        /// <summary>
        /// Calculate IkMin,IkMax,TrippingCurrent, TrippingTime outside the device and at machine
        /// </summary>
        /// <param name="args">IkIec Arguments</param>
        /// <param name="logger">optional</param>
        /// <returns>IkResults</returns>
        public static IkResultIec Calculate(IkArgsIec args, ICableDimensioningLogger logger = null)
        {
            // Validation comes first, because args.ToString() in the log entry below would fail on
            // null. A null argument throws ArgumentNullException; unequal cross-sections or a
            // non-PEN return throws CableDimensioningException.
            ValidateArgs(args, logger);
            var result = new IkResultIec();
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Info, "IkIec.Calculate", args.ToString()));

            // Local copies are taken because GetInfeedZeroPosImpedance may overwrite them with
            // fallback values through ref. The args object stays untouched, and the recomputed
            // values are dropped here.
            double ik1Max = args.InfeedIk1max;
            double ik3Min = args.InfeedIk3min;
            double netVoltageTolerance;
            // Both load passes below share this infeed impedance and tolerance t, so they must be
            // computed first.
            var infeedZP = GetInfeedZeroPosImpedance(args.Voltage, args.InfeedIk3max, ref ik1Max, ref ik3Min, out netVoltageTolerance, logger);
            result.NetVoltageTolerance = netVoltageTolerance;
            // The min and max passes are independent. Each recomputes the section impedances with
            // its own temperature and resistivity type.
            CalculateIkminAtLoad(args, netVoltageTolerance, logger, result, infeedZP);
            CalculateIkMax(args, netVoltageTolerance, logger, result, infeedZP);
            LogResult(result, args, logger);
            return result;
        }

        /// <summary>
        /// Calculate reference ik single phase (L-PE) and three phase fault current(from infeed calculation)
        /// </summary>
        /// <param name="voltage">Current grid System Voltage</param>
        /// <param name="infeedIk3max">Infeed Ik3max</param>
        /// <param name="infeedIk1max">Infeed Ik1max</param>
        /// <param name="infeedIk3min">Infeed Ik3min</param>
        /// <param name="infeedIk1min">Infeed Ik1min</param>
        /// <param name="netVoltageTolerance">out net voltage tolerance</param>
        /// <param name="logger">optional</param>
        /// <returns>true if success</returns>
        public static bool CalculateIksAtInfeed(int voltage, double infeedIk3max, ref double infeedIk1max, ref double infeedIk3min, out double infeedIk1min, out double netVoltageTolerance, ICableDimensioningLogger logger = null)
        {
            // Outputs are preset so that a false return leaves both at zero.
            infeedIk1min = 0.0;
            netVoltageTolerance = 0.0;
            bool ret = false;
            // This guard returns false instead of letting GetInfeedZeroPosImpedance throw
            // ArgumentException on a non-positive voltage or Ik3max. On success, infeedIk1max and
            // infeedIk3min hold either the caller's values or ones derived from the impedance.
            if (voltage > 0 && infeedIk3max > 0.0 && GetInfeedZeroPosImpedance(voltage, infeedIk3max, ref infeedIk1max, ref infeedIk3min, out netVoltageTolerance, logger) != null)
            {
                ret = true;
                // Ik1min is scaled from Ik1max by the ratio of the voltage factors; for example t
                // = 0.05 and Ik1max = 6000 give 6000·0.95/1.05 ≈ 5428.6.
                infeedIk1min = infeedIk1max * ((1.0 - netVoltageTolerance) / (1.0 + netVoltageTolerance));
            }
            return ret;
        }

        /// <summary>
        /// Calculate ik values on machine/load side for given input
        /// </summary>
        /// <param name="args">args</param>
        /// <param name="netVoltageTolerance">net voltage tolerance +/-</param>
        /// <param name="logger">optional</param>
        /// <param name="result">IkResult to fill</param>
        /// <param name="infeedZP">infeed impedance</param>
        private static void CalculateIkminAtLoad(IkArgsIec args, double netVoltageTolerance, ICableDimensioningLogger logger, IkResultIec result, ZeroPosImpedance infeedZP)
        {
            // Each lookup returns a default-constructed impedance when the section's args or
            // result are missing, so the sum below never sees null.
            ZeroPosImpedance cableZPForMinInside = GetCableZeroPosImpedanceForIkminCalculation(args, Section.InsideBeforeContactor, logger);
            ZeroPosImpedance cableZPForMinOutside = GetCableZeroPosImpedanceForIkminCalculation(args, Section.InsideAfterContactor, logger);
            ZeroPosImpedance cableZPForMinInsideStarDelta = GetCableZeroPosImpedanceForIkminCalculation(args, Section.Outside, logger);
            ZeroPosImpedance cableZPForMin = cableZPForMinInside + cableZPForMinOutside + cableZPForMinInsideStarDelta;

            // Factor c = 1-t. The single-phase (L-PE) formula is used whatever the pole count,
            // because it gives the smaller current.
            result.IkMin = CalculateIk1AtLoad(args.Voltage, infeedZP, cableZPForMin, (1.0 - netVoltageTolerance), logger);
            // Valid stays false when no trip current is set. The comparison is strict, so IkMin
            // equal to the trip current fails, and the -1 failure value fails for any positive
            // trip current.
            result.Valid = false;
            if (args.ShortCircuitTripCurrent > 0.0)
            {
                result.Valid = result.IkMin > args.ShortCircuitTripCurrent;
            }
            // Fills the tripping data and the per-component impedances in result.MinValues from
            // the same infeed and section impedances used above.
            SetMinValues(args, result, infeedZP, cableZPForMinOutside, cableZPForMinInsideStarDelta, cableZPForMinInside, cableZPForMin);
        }

        private static void CalculateIkMax(IkArgsIec args, double netVoltageTolerance, ICableDimensioningLogger logger, IkResultIec result, ZeroPosImpedance infeedZP)
        {
            // Same three sections as the min pass, but at the table temperature with high
            // resistivity, which lowers impedance and raises the current.
            ZeroPosImpedance cableZPForMaxInside = GetCableZeroPosImpedanceForIkmaxCalculation(args, Section.InsideBeforeContactor, logger);
            ZeroPosImpedance cableZPForMaxOutside = GetCableZeroPosImpedanceForIkmaxCalculation(args, Section.InsideAfterContactor, logger);
            ZeroPosImpedance cableZPForMaxInsideStarDelta = GetCableZeroPosImpedanceForIkmaxCalculation(args, Section.Outside, logger);
            ZeroPosImpedance cableZPForMax = cableZPForMaxInside + cableZPForMaxOutside + cableZPForMaxInsideStarDelta;

            // A one-pole load is rated by the L-PE formula. Every other pole count uses the
            // three-phase formula, which depends on positive sequence only. Both use c = 1+t.
            if (args.PoleCountOfLoad == PoleCount.One)
            {
                result.IkMax = CalculateIk1AtLoad(args.Voltage, infeedZP, cableZPForMax, (1.0 + netVoltageTolerance), logger);
            }
            else
            {
                result.IkMax = CalculateIk3MaxAtLoad(args.Voltage, infeedZP, cableZPForMax, (1.0 + netVoltageTolerance), logger);
            }
            SetMaxValues(result, infeedZP, cableZPForMaxOutside, cableZPForMaxInsideStarDelta, cableZPForMaxInside, cableZPForMax);
        }

        /// <summary>
        /// Calculates IkMax for 3pole object
        /// </summary>
        /// <param name="voltage"></param>
        /// <param name="infeedZP"></param>
        /// <param name="cableZP"></param>
        /// <param name="factorC"></param>
        /// <param name="logger"></param>
        /// <returns></returns>
        public static double CalculateIk3MaxAtLoad(int voltage, ZeroPosImpedance infeedZP, ZeroPosImpedance cableZP, double factorC, ICableDimensioningLogger logger = null)
        {
            // -1 is the failure value, returned when an impedance is missing or the
            // positive-sequence loop magnitude is zero.
            double ret = -1.0;
            bool success1 = ((infeedZP != null) && (infeedZP.Pos != null));
            // The cable impedance must have both its positive and zero sequences, and the infeed
            // its positive sequence; otherwise the result stays -1.
            bool success2 = ((cableZP != null) && (cableZP.Pos != null) && (cableZP.Zero != null));
            if (success1 && success2)
            {
                double z1 = (infeedZP.Pos + cableZP.Pos).Magnitude;
                if (!z1.IsZero())
                {
                    // Ik3 = c·U/(√3·|Z1|). For example, U = 400, c = 1.05 and |Z1| = 0.03 give
                    // 420/(1.732·0.03) ≈ 8083.
                    ret = ((double)voltage) * factorC / (Math.Sqrt(3.0) * z1);
                }
            }
            return ret;
        }

        /// <summary>
        /// Calculates IkMax or IkMin for 1pole object
        /// </summary>
        /// <param name="voltage"></param>
        /// <param name="infeedZP"></param>
        /// <param name="cableZP"></param>
        /// <param name="factorC"></param>
        /// <param name="logger"></param>
        /// <returns></returns>
        public static double CalculateIk1AtLoad(int voltage, ZeroPosImpedance infeedZP, ZeroPosImpedance cableZP, double factorC, ICableDimensioningLogger logger = null)
        {
            double ret = -1.0;
            // Only a null cable impedance is checked here. Infeed and cable are summed, and
            // CalculateIk1 applies the L-PE formula to the total.
            if (cableZP != null)
            {
                ret = CalculateIk1(voltage, infeedZP + cableZP, factorC);
            }
            return ret;
        }

        /// <summary>
        /// Builds infeed sequence impedances from Ik3max and optional Ik1max/Ik3min. It throws
        /// ArgumentException for a non-positive voltage or Ik3max, and fills non-positive
        /// Ik1max/Ik3min with values derived from the result.
        /// </summary>
        public static ZeroPosImpedance GetInfeedZeroPosImpedance(int voltage, double infeedIk3max, ref double infeedIk1max, ref double infeedIk3min, out double netVoltageTolerance, ICableDimensioningLogger logger = null)
        {
            if (voltage <= 0 || infeedIk3max <= 0.0)
            {
                throw new ArgumentException(string.Format("voltage ={0}, infeedIk3max={1}", voltage, infeedIk3max));
            }
            netVoltageTolerance = IK_NET_VOLTAGE_TOLERANCE;
            if (infeedIk3min > 0.0)
            {
                // Ik3 is proportional to c, and max/min = (1+t)/(1-t), so t = (max-min)/(max+min);
                // for example 10000 and 9000 give 1000/19000 ≈ 0.0526.
                netVoltageTolerance = (infeedIk3max - infeedIk3min) / (infeedIk3max + infeedIk3min);
            }

            //in case of a missing ik3min we will use 'IK_NET_VOLTAGE_TOLERANCE' to build infeed impedance, yields to pos sequence component
            double zPos = ((double)voltage) * (1.0 + netVoltageTolerance) / (Math.Sqrt(3.0) * infeedIk3max) / Math.Sqrt(1.01);
            Impedance infeedZPos = new Impedance(zPos * RATIO_R_X_INFEED_IKMAX, zPos);

            //in case of a missing ik1max we will use 'zero = 4 * pos' to build infeed impedance.
            double coefPosToZero = FACTOR_POS_TO_ZERO_INFEED; //zero infeed estimation based on 4*pos 
            if (infeedIk1max > 0.0)
            {
                // Ik3/Ik1 = |Z0+2Z1|/(3|Z1|), and Z0 and Z1 share the same R/X angle, so Z0 =
                // (3·Ik3/Ik1 - 2)·Z1. For example, Ik3max = 10000 and Ik1max = 6000 give a
                // coefficient of 3.
                coefPosToZero = 3.0 * infeedIk3max / infeedIk1max - 2;
            }
            double zZero = coefPosToZero * zPos;
            // The zero-sequence impedance keeps the infeed's 0.1 R/X ratio, so it is exactly coef
            // times the positive-sequence impedance.
            Impedance infeedZeroZ = new Impedance(zZero * RATIO_R_X_INFEED_IKMAX, zZero);
            ZeroPosImpedance zeroPosImpedance = new ZeroPosImpedance(infeedZeroZ, infeedZPos);

            //If not parameterized by user, calculate the displaying infeedIk1max and ikMin3 in the infeed results from the impedance
            if (infeedIk1max <= 0.0) { infeedIk1max = CalculateIk1(voltage, zeroPosImpedance, 1.0 + netVoltageTolerance); }
            if (infeedIk3min <= 0.0) { infeedIk3min = CalculateIk3(voltage, zeroPosImpedance, 1.0 - netVoltageTolerance); }
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Info, "IkIec.GetInfeedZeroPosImpedance", "InfeedImpedance (u=" + voltage.ToString() + ", Ik3max=" + infeedIk3max.ToString() + "): " + zeroPosImpedance));
            return zeroPosImpedance;
        }

        /// <summary>
        /// Impedance for one section in the Ikmin pass: 80 °C, Low resistivity, cable type NYY.
        /// Cross-sections come from the section result and the length from the section args. If
        /// either part is missing, a default value is returned.
        /// </summary>
        private static ZeroPosImpedance GetCableZeroPosImpedanceForIkminCalculation(IkArgsIec args, Section section, ICableDimensioningLogger logger)
        {
            CableSectionSpecificArgsIec cableSectionArgs = CableUtility.GetSection(args.SectionsSpecificArgs, section);
            if (cableSectionArgs != null)
            {
                CableDimSectionResult sectionResult = CableUtility.GetSection(args.SectionResults, section);
                if (sectionResult != null)
                {
                    return new ZeroPosImpedance(GetCableZeroPosImpedancePerMeter(sectionResult.CrossSectionToIz.CrossSection, sectionResult.CrossSectionReturnLine, cableSectionArgs.ConductorMaterial, cableSectionArgs.InstallationMethod, args.CurrentReturnLine, CableType.NYY, CONDUCTOR_TEMPERATURE_FOR_IKMIN, args.Frequency, CableData.ResistivityType.Low, logger), cableSectionArgs.CableLength);
                }
            }
            return new ZeroPosImpedance();
        }

        /// <summary>
        /// Ikmax counterpart of the method above, differing only in the table base temperature and
        /// High resistivity.
        /// </summary>
        private static ZeroPosImpedance GetCableZeroPosImpedanceForIkmaxCalculation(IkArgsIec args, Section section, ICableDimensioningLogger logger)
        {
            CableSectionSpecificArgsIec cableSectionArgs = CableUtility.GetSection(args.SectionsSpecificArgs, section);
            if (cableSectionArgs != null)
            {
                CableDimSectionResult sectionResult = CableUtility.GetSection(args.SectionResults, section);
                if (sectionResult != null)
                {
                    return new ZeroPosImpedance(GetCableZeroPosImpedancePerMeter(sectionResult.CrossSectionToIz.CrossSection, sectionResult.CrossSectionReturnLine, cableSectionArgs.ConductorMaterial, cableSectionArgs.InstallationMethod, args.CurrentReturnLine, CableType.NYY, CONDUCTOR_TEMPERATURE_FOR_IKMAX, args.Frequency, CableData.ResistivityType.High, logger), cableSectionArgs.CableLength);
                }
            }
            return new ZeroPosImpedance();
        }

        /// <summary>
        /// Per-meter impedance from resistivity rather than tables. R comes from the phase
        /// cross-section and material, X is a constant chosen by installation method, and the zero
        /// sequence is a fixed multiple of the positive sequence. The result is then corrected for
        /// temperature and frequency.
        /// </summary>
        public static ZeroPosImpedancePerMeter GetCableZeroPosImpedancePerMeter(double crossSectionL, double crossSectionN, ConductorMaterial conductorMaterial,
                                                                                IECInstallationMethod installationMethod, CurrentReturnLine currentReturn, CableType cableType,
                                                                                double cableTemperature, int frequency, CableData.ResistivityType resistivityType,
                                                                                ICableDimensioningLogger logger = null)
        {
            // Object-initializer values replace the zeros passed to the constructor.
            var positiveSequenceImpedance = new ImpedancePerMeter(0.0, 0.0)
            {
                R = CableUtility.GetResistivity(crossSectionL, conductorMaterial, resistivityType),
                X = (installationMethod == IECInstallationMethod.B1 ? INDUCTIVE_REACTANCE_SINGLECORE : INDUCTIVE_REACTANCE_MULTICORE),
            };

            // Both factors are 4.0, so zero R and X are always four times the positive values
            // before correction.
            double factorPosToZero = (installationMethod == IECInstallationMethod.B1 ? FACTOR_POS_TO_ZERO_INSIDE_SINGLECORE : FACTOR_POS_TO_ZERO_INSIDE_MULTICORE);
            //Low impedance for zero sequence line
            var zeroSequenceImpedance = new ImpedancePerMeter(positiveSequenceImpedance.R * factorPosToZero, positiveSequenceImpedance.X * factorPosToZero);
            var zeroPosLineImpedancePerMeter = new ZeroPosImpedancePerMeter(zeroSequenceImpedance, positiveSequenceImpedance);
            // The correction works in place on this object and returns the same instance.
            return CorrectCableGetZeroPosImpedancePerMeter(zeroPosLineImpedancePerMeter, conductorMaterial, cableTemperature, frequency, logger);
        }

        public static ZeroPosImpedancePerMeter CorrectCableGetZeroPosImpedancePerMeter(ZeroPosImpedancePerMeter zeroPosImpedancePerMeter,
                                                                                 ConductorMaterial conductorMaterial, double cableTemperature, int frequency,
                                                                                ICableDimensioningLogger logger = null)
        {
            // A null input is returned as null, with no correction and no log entry.
            if (zeroPosImpedancePerMeter != null)
            {
                CorrectImpedances(zeroPosImpedancePerMeter, conductorMaterial, cableTemperature, frequency);
                // Values are multiplied by 1e6 for display and printed with no decimals using
                // invariant culture.
                CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Info, "IkIec.CorrectCableGetZeroPosImpedancePerMeter", "cableZeroPos[mOhm/km] for " + string.Format(CultureInfo.InvariantCulture, "R0={0:F0}, X0={1:F0}, R1={2:F0}, X1={3:F0}",
                                                                                                                                                            zeroPosImpedancePerMeter.Zero.R * 1000000.0, zeroPosImpedancePerMeter.Zero.X * 1000000.0, zeroPosImpedancePerMeter.Pos.R * 1000000.0, zeroPosImpedancePerMeter.Pos.X * 1000000.0)));
            }
            return zeroPosImpedancePerMeter;
        }

        /// <summary>
        /// Calculate ik single phase (L-PE)
        /// </summary>
        /// <param name="voltage">grid system voltage</param>
        /// <param name="impedanceZP">impedance zero and pos</param>
        /// <param name="factorC">safety factor</param>
        /// <returns>ik single phase (L-PE)</returns>
        public static double CalculateIk1(int voltage, ZeroPosImpedance impedanceZP, double factorC)
        {
            // -1 is returned when the impedance is null or the loop magnitude is zero.
            double ret = -1.0;
            if (impedanceZP != null)
            {
                // L-PE loop: Ik1 = √3·c·U/|Z0+2Z1|. For example, Z0 = 4·Z1 with |Z1| = 0.03 gives
                // |Z0+2Z1| = 0.18; U = 400 and c = 0.95 then give 1.732·0.95·400/0.18 ≈ 3656.
                var z1min = (impedanceZP.Zero + impedanceZP.Pos * 2.0).Magnitude;
                if (!z1min.IsZero())
                {
                    ret = Math.Sqrt(3.0) * factorC * ((double)voltage) / z1min;
                }
            }
            return ret;
        }

        /// <summary>
        /// Calculate ik three phase (L1-L2-L3)
        /// </summary>
        /// <param name="voltage">grid system voltage</param>
        /// <param name="impedanceZP">impedance zero and pos</param>
        /// <param name="factorC">safety factor</param>
        /// <returns>ik three phase (L1-L2-L3)</returns>
        public static double CalculateIk3(int voltage, ZeroPosImpedance impedanceZP, double factorC)
        {
            double ret = -1.0;
            if (impedanceZP != null)
            {
                // Three-phase faults involve only the positive sequence, so the zero sequence is
                // not read.
                var z1 = impedanceZP.Pos.Magnitude;
                if (!z1.IsZero())
                {
                    ret = ((double)voltage) * factorC / (Math.Sqrt(3.0) * z1);
                }
            }
            return ret;
        }

        /// <summary>
        /// determine ikMax/ikMin values as a part of the IkResult and set type "min" ZP values as a part of the IkResult
        /// </summary>
        /// <param name="args"></param>
        /// <param name="result"></param>
        /// <param name="infeedZP"></param>
        /// <param name="cableZPForMinInside"></param>
        /// <param name="cableZPForMinOutside"></param>
        /// <param name="cableZPForMinInsideStarDelta"></param>
        /// <param name="cableZPForMin"></param>
        private static void SetMinValues(IkArgsIec args, IkResultIec result, ZeroPosImpedance infeedZP, ZeroPosImpedance cableZPForMinInside, ZeroPosImpedance cableZPForMinOutside,
                                         ZeroPosImpedance cableZPForMinInsideStarDelta, ZeroPosImpedance cableZPForMin)
        {
            // The trip current is copied verbatim, including 0 when none was given. The tripping
            // time is always the constant.
            result.TrippingCurrent = args.ShortCircuitTripCurrent;
            result.TrippingTime = TRIPPING_TIME_CB_MAGNETIC;
            result.MinValues.ConductorTemperature = CONDUCTOR_TEMPERATURE_FOR_IKMIN;
            // Loop magnitudes are those of the infeed plus summed cable impedance, for each
            // sequence separately.
            result.MinValues.Z0Loop = (infeedZP + cableZPForMin).Zero.Magnitude;
            result.MinValues.Z1Loop = (infeedZP + cableZPForMin).Pos.Magnitude;

            result.MinValues.R0Infeed = infeedZP.Zero.R;
            result.MinValues.X0Infeed = infeedZP.Zero.X;
            result.MinValues.R1Infeed = infeedZP.Pos.R;
            result.MinValues.X1Infeed = infeedZP.Pos.X;

            result.MinValues.R0InsideAfterContactor = cableZPForMinInside.Zero.R;
            result.MinValues.X0InsideAfterContactor = cableZPForMinInside.Zero.X;
            result.MinValues.R1InsideAfterContactor = cableZPForMinInside.Pos.R;
            result.MinValues.X1InsideAfterContactor = cableZPForMinInside.Pos.X;

            result.MinValues.R0Outside = cableZPForMinOutside.Zero.R;
            result.MinValues.X0Outside = cableZPForMinOutside.Zero.X;
            result.MinValues.R1Outside = cableZPForMinOutside.Pos.R;
            result.MinValues.X1Outside = cableZPForMinOutside.Pos.X;

            // The InOut values add the three section impedances passed in, component by component,
            // for R and X of each sequence.
            result.MinValues.R0InOut = cableZPForMinOutside.Zero.R + cableZPForMinInsideStarDelta.Zero.R + cableZPForMinInside.Zero.R;
            result.MinValues.X0InOut = cableZPForMinOutside.Zero.X + cableZPForMinInsideStarDelta.Zero.X + cableZPForMinInside.Zero.X;
            result.MinValues.R1InOut = cableZPForMinOutside.Pos.R + cableZPForMinInsideStarDelta.Pos.R + cableZPForMinInside.Pos.R;
            result.MinValues.X1InOut = cableZPForMinOutside.Pos.X + cableZPForMinInsideStarDelta.Pos.X + cableZPForMinInside.Pos.X;
            // Magnitudes are recomputed from the stored R and X: Z1Infeed for the infeed,
            // Z1Machine for the summed cable sections.
            result.MinValues.Z1Infeed = Math.Sqrt(Square(result.MinValues.R1Infeed) + Square(result.MinValues.X1Infeed));
            result.MinValues.Z1Machine = Math.Sqrt(Square(result.MinValues.R1InOut) + Square(result.MinValues.X1InOut));
            result.MinValues.R0InsideBeforeContactor = cableZPForMinInsideStarDelta.Zero.R;
            result.MinValues.X0InsideBeforeContactor = cableZPForMinInsideStarDelta.Zero.X;
            result.MinValues.R1InsideBeforeContactor = cableZPForMinInsideStarDelta.Pos.R;
            result.MinValues.X1InsideBeforeContactor = cableZPForMinInsideStarDelta.Pos.X;
        }

        /// <summary>
        /// determine ikMax values as a part of the IkResult and set type "max" ZP values as a part of the IkResult
        /// </summary>
        /// <param name="result"></param>
        /// <param name="infeedZP"></param>
        /// <param name="cableZPForMaxInside"></param>
        /// <param name="cableZPForMaxOutside"></param>
        /// <param name="cableZPForMaxInsideStarDelta"></param>
        /// <param name="cableZPForMax"></param>
        private static void SetMaxValues(IkResultIec result, ZeroPosImpedance infeedZP, ZeroPosImpedance cableZPForMaxInside, ZeroPosImpedance cableZPForMaxOutside,
                                     ZeroPosImpedance cableZPForMaxInsideStarDelta, ZeroPosImpedance cableZPForMax)
        {
            // The max pass records the table base temperature, matching the Ikmax section
            // impedances.
            result.MaxValues.ConductorTemperature = CONDUCTOR_TEMPERATURE_FOR_IKMAX;
            // Same layout as the min values, built from the high-resistivity, base-temperature
            // impedances; no tripping data is written here.
            result.MaxValues.Z0Loop = (infeedZP + cableZPForMax).Zero.Magnitude;
            result.MaxValues.Z1Loop = (infeedZP + cableZPForMax).Pos.Magnitude;

            result.MaxValues.R0Infeed = infeedZP.Zero.R;
            result.MaxValues.X0Infeed = infeedZP.Zero.X;
            result.MaxValues.R1Infeed = infeedZP.Pos.R;
            result.MaxValues.X1Infeed = infeedZP.Pos.X;

            result.MaxValues.R0InsideAfterContactor = cableZPForMaxInside.Zero.R;
            result.MaxValues.X0InsideAfterContactor = cableZPForMaxInside.Zero.X;
            result.MaxValues.R1InsideAfterContactor = cableZPForMaxInside.Pos.R;
            result.MaxValues.X1InsideAfterContactor = cableZPForMaxInside.Pos.X;

            result.MaxValues.R0Outside = cableZPForMaxOutside.Zero.R;
            result.MaxValues.X0Outside = cableZPForMaxOutside.Zero.X;
            result.MaxValues.R1Outside = cableZPForMaxOutside.Pos.R;
            result.MaxValues.X1Outside = cableZPForMaxOutside.Pos.X;

            result.MaxValues.R0InsideBeforeContactor = cableZPForMaxInsideStarDelta.Zero.R;
            result.MaxValues.X0InsideBeforeContactor = cableZPForMaxInsideStarDelta.Zero.X;
            result.MaxValues.R1InsideBeforeContactor = cableZPForMaxInsideStarDelta.Pos.R;
            result.MaxValues.X1InsideBeforeContactor = cableZPForMaxInsideStarDelta.Pos.X;

            // Sum of the three section impedances passed in, per component, as in SetMinValues.
            result.MaxValues.R0InOut = cableZPForMaxOutside.Zero.R + cableZPForMaxInsideStarDelta.Zero.R + cableZPForMaxInside.Zero.R;
            result.MaxValues.X0InOut = cableZPForMaxOutside.Zero.X + cableZPForMaxInsideStarDelta.Zero.X + cableZPForMaxInside.Zero.X;
            result.MaxValues.R1InOut = cableZPForMaxOutside.Pos.R + cableZPForMaxInsideStarDelta.Pos.R + cableZPForMaxInside.Pos.R;
            result.MaxValues.X1InOut = cableZPForMaxOutside.Pos.X + cableZPForMaxInsideStarDelta.Pos.X + cableZPForMaxInside.Pos.X;
            result.MaxValues.Z1Infeed = Math.Sqrt(Square(result.MaxValues.R1Infeed) + Square(result.MaxValues.X1Infeed));
            result.MaxValues.Z1Machine = Math.Sqrt(Square(result.MaxValues.R1InOut) + Square(result.MaxValues.X1InOut));
        }

        ///////////////////
        // Private
        ///////////////////
        private static double Square(double x)
        {
            // Helper for the R²+X² magnitude sums in SetMinValues and SetMaxValues.
            return x * x;
        }

        /// <summary>
        /// Gets ZeroPosImpedance from values of Matrix (m_CablePosImpedancePerMeterNyVde102 and m_CableZeroImpedancePerMeterNy... resp.)
        /// </summary>
        public static ZeroPosImpedancePerMeter GetZeroPosImpedancePerMeterAlternative1(double crossSectionL, double crossSectionN, ConductorMaterial conductorMaterial,
                                                                                       CurrentReturnLine currentReturn, CableType cableType,
                                                                                       double cableTemperature, int frequency,
                                                                                       CableData.ResistivityType resistivityType,
                                                                                       ICableDimensioningLogger logger = null)
        {
            // Table-based alternative. It accepts only NYY and an N or PEN return; PE and any
            // other return throw NotSupportedException.
            if (cableType != CableType.NYY)
            {
                throw new NotSupportedException("not supported cable Type");
            }
            var result = new ZeroPosImpedancePerMeter(new ImpedancePerMeter(0.0, 0.0), new ImpedancePerMeter(0.0, 0.0));

            switch (currentReturn)
            {
                case CurrentReturnLine.N:
                    // If no row matches the cross-sections, Zero becomes null, and
                    // CorrectImpedances then leaves it as null in the returned object.
                    result.Zero = GetImpedancePerMeterTableValue(m_CableZeroImpedancePerMeterNyReturnNVde102, crossSectionL, crossSectionN);
                    break;
                case CurrentReturnLine.PE:
                    throw new NotSupportedException("getImpedancePerMeter: TableVDE do not support current return == PE");
                case CurrentReturnLine.PEN:
                    result.Zero = GetImpedancePerMeterTableValue(m_CableZeroImpedancePerMeterNyReturnPENVde102, crossSectionL, crossSectionN);
                    break;
                default:
                    throw new NotSupportedException("getImpedancePerMeter: not supported current return " + currentReturn.ToString());
            }
            // The positive sequence comes from the same table for both N and PEN returns; an
            // unmatched size leaves Pos null.
            result.Pos = GetImpedancePerMeterTableValue(m_CablePosImpedancePerMeterNyVde102, crossSectionL, crossSectionN);
            // Corrects the table values in place from 20 °C and 50 Hz to the requested temperature
            // and frequency.
            CorrectImpedances(result, conductorMaterial, cableTemperature, frequency);
            return result;
        }

        public static ZeroPosImpedancePerMeter GetZeroPosImpedancePerMeterAlternative2(double crossSectionL, double crossSectionN, ConductorMaterial conductorMaterial,
                                                                                   CurrentReturnLine currentReturn, CableType cableType,
                                                                                   double cableTemperature, int frequency,
                                                                                   CableData.ResistivityType resistivityType,
                                                                                   ICableDimensioningLogger logger = null)
        {
            // The check is on 50 Hz and NYY, so the frequency correction below always runs from 50
            // Hz to 50 Hz.
            if (frequency != FREQUENCY_FOR_TABLE_VALUES || cableType != CableType.NYY)
            {
                throw new NotSupportedException("getImpedancePerMeter currently supports only 20°C and 50Hz");
            }
            var result = new ZeroPosImpedancePerMeter(new ImpedancePerMeter(0.0, 0.0), new ImpedancePerMeter(0.0, 0.0));

            // Only equal phase and return cross-sections are looked up. Otherwise Zero and Pos
            // stay at the 0,0 values set above and are still passed to the correction.
            if (crossSectionN.IsEqual(crossSectionL))
            {
                result.Zero = GetImpedancePerMeterTableValue(m_CableZeroImpedancePerMeterNyReturnNEcofastES, crossSectionL, crossSectionN);
                result.Pos = GetImpedancePerMeterTableValue(m_CablePosImpedancePerMeterNyEcofastES, crossSectionL, crossSectionN);
            }
            CorrectImpedances(result, conductorMaterial, cableTemperature, frequency);
            return result;
        }

        /// <summary>
        /// correct values impedance per meter via ressistivity correction at a certain temperature and correction of reactance based upon frequency
        /// </summary>
        private static void CorrectImpedances(ZeroPosImpedancePerMeter imp, ConductorMaterial condMat, double cableTemperature, int frequency)
        {
            // Each sequence is corrected independently and a null one is skipped. The passed
            // object is modified in place.
            if (imp.Zero != null)
            {
                imp.Zero.R = CableUtility.CorrectResistivityForTemperature(imp.Zero.R, condMat, TEMPERATURE_FOR_TABLE_VALUES, cableTemperature);
                imp.Zero.X = CableUtility.CorrectInductiveReactanceForFrequence(imp.Zero.X, FREQUENCY_FOR_TABLE_VALUES, frequency);
            }
            if (imp.Pos != null)
            {
                imp.Pos.R = CableUtility.CorrectResistivityForTemperature(imp.Pos.R, condMat, TEMPERATURE_FOR_TABLE_VALUES, cableTemperature);
                imp.Pos.X = CableUtility.CorrectInductiveReactanceForFrequence(imp.Pos.X, FREQUENCY_FOR_TABLE_VALUES, frequency);
            }
        }

        private static ImpedancePerMeter GetImpedancePerMeterTableValue(double[,] impedancePerMeterTable, double crossSectionL, double crossSectionN)
        {
            ImpedancePerMeter ret = null;
            // The loop stops at the first matching row because ret becomes non-null.
            for (int i = 0; ret == null && i < impedancePerMeterTable.GetLength(0); i++)
            {
                // Both cross-sections must lie within ±0.02 of the row values. For example, 95 and
                // 50 match the 95/50 row of the positive table, giving R = 0.197/1000 = 0.000197
                // and X = 0.079/1000 = 0.000079.
                if (impedancePerMeterTable[i, 0] - 0.02 <= crossSectionL && crossSectionL <= impedancePerMeterTable[i, 0] + 0.02 &&
                    impedancePerMeterTable[i, 1] - 0.02 <= crossSectionN && crossSectionN <= impedancePerMeterTable[i, 1] + 0.02)
                {
                    ret = new ImpedancePerMeter(impedancePerMeterTable[i, 2] / 1000.0, impedancePerMeterTable[i, 3] / 1000.0);
                }
            }
            // Null when no row matches, which callers store as a missing sequence.
            return ret;
        }

        private static void ValidateArgs(IkArgsIec args, ICableDimensioningLogger logger)
        {
            if (args == null)
            {
                CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Error, typeof(IkIec), "Calculate ArgumentNullException"));
                throw new ArgumentNullException("args");
            }
            // Every section result's phase cross-section must equal its return-line cross-section;
            // an empty list passes.
            bool success = args.SectionResults.All(sectionResult => sectionResult.CrossSectionToIz.CrossSection.IsEqual(sectionResult.CrossSectionReturnLine));
            if (!success)
            {
                throw new CableDimensioningException("args.CrossSectionPhaseLines != args.CrossSectionReturnLine");
            }
            // Only PEN is accepted as the current return line.
            if (args.CurrentReturnLine != CurrentReturnLine.PEN)
            {
                throw new CableDimensioningException("args.CurrentReturnLine!= CurrentReturnLine.PEN");
            }
        }

        private static void LogResult(IkResultIec result, IkArgsIec args, ICableDimensioningLogger logger)
        {
            // Logs pass or fail from Valid, and the currents with no decimals in invariant
            // culture; a failed current shows as -1.
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Info, "IkIec.Calculate", "Result=" + (result.Valid ? "success" : "fail") +
                                                                              string.Format(CultureInfo.InvariantCulture, ": Ikmin={0:F0}, Ikmax={1:F0}, ShortCircuitTripCurrent={2:F0}",
                                                                                                                result.IkMin, result.IkMax, args.ShortCircuitTripCurrent)));
        }
    }
}
