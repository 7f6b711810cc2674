/*
 * Sizes UL copper conductors by voltage drop, and reports drop, drop percentage and maximum length
 * for a chosen size. VoltageDropArgsUl carries the inputs. Each public method turns the terminal
 * temperature into a conductor temperature, takes a CableDataUl resistance entry and feeds it to
 * one shared drop formula. Calculate walks CableDataUl.UlResistances in table order and returns
 * the first size whose percentage drop is below DeltaU, or None. GetMaxCableLength inverts the
 * same formula using the drop for a length of 1.
 */
using System;
using System.Globalization;
using System.Text;

using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    /// <summary>
    /// Mutable input bundle; DeltaU is compared against 100 × drop / Voltage, so it is read as a
    /// percentage of Voltage.
    /// </summary>
    public class VoltageDropArgsUl
    {
        #region properties

        public int CableLength { get; set; }
        public double DeltaU { get; set; }
        public int Voltage { get; set; }
        public double Current { get; set; }
        public UlTerminalTemperature MaxTerminalTemperature { get; set; }
        public int Frequency { get; set; }
        public double CosPhi { get; set; }

        #endregion


        #region constructors

        public VoltageDropArgsUl(int cableLength, double deltaU, int voltage, double current, UlTerminalTemperature maxTerminalTemperature, int frequency, double cosPhi)
        {
            // Only the upper bound of cosPhi is checked; every other value is stored as given.
            if (cosPhi > 1.0) throw new ArgumentException("cosPhi");

            CableLength = cableLength;
            DeltaU = deltaU;
            Voltage = voltage;
            Current = current;
            MaxTerminalTemperature = maxTerminalTemperature;
            Frequency = frequency;
            CosPhi = cosPhi;
        }

        #endregion


        #region overrides

        /// <summary>
        /// Produces one invariant-culture line that Calculate writes to the info log.
        /// </summary>
        public string GetDebugString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("VoltageDropArgsIec:");
            sb.Append(" CableLength = " + CableLength.ToString(CultureInfo.InvariantCulture));
            sb.Append(" DeltaU = " + DeltaU.ToString(CultureInfo.InvariantCulture));
            sb.Append(" Vn = " + Voltage.ToString(CultureInfo.InvariantCulture));
            sb.Append(" In = " + Current.ToString(CultureInfo.InvariantCulture));
            sb.Append(" MaxTerminalTemperature = " + MaxTerminalTemperature.ToString());
            sb.Append(" cos phi = " + CosPhi.ToString(CultureInfo.InvariantCulture));
            return sb.ToString();
        }

        #endregion
    }


    public static class VoltageDropUl
    {
        #region members

        const string m_Namespace = "Siemens.Dalrilin.CableDimensioning.Calculation.VoltageDropUl";

        #endregion


        #region interface

        /// <summary>
        /// Passes a null logger, which CreateLogEntry skips.
        /// </summary>
        public static UlCrossSection Calculate(VoltageDropArgsUl args) { return Calculate(args, null); }
        public static UlCrossSection Calculate(VoltageDropArgsUl args, ICableDimensioningLogger logger)
        {
            if (args == null)
            {
                CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Error, m_Namespace, "args == NULL"));
                throw new ArgumentNullException("args");
            }

            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Info, m_Namespace, "VoltageDropsArgs: " + args.GetDebugString()));

            // An unsupported terminal temperature throws here, before any table entry is tried.
            double cableTemperature = GetCableTemperature(args.MaxTerminalTemperature);

            UlCrossSection crossSection = UlCrossSection.None;
            for (int i = 0; ((i < CableDataUl.UlResistances.Length) && (crossSection == UlCrossSection.None)); i++)
            {
                var voltageDrop = GetVoltageDrop(CableDataUl.UlResistances[i], args.CableLength, args.Current, cableTemperature, args.Frequency, args.CosPhi);
                // The comparison is strict: with Voltage 480 and a 24 V drop the result is exactly
                // 5.0 %, which fails a DeltaU of 5, so the next entry is tried.
                if (((100.0 * voltageDrop) / args.Voltage) < args.DeltaU)
                {
                    crossSection = CableDataUl.UlResistances[i].UlCrossSection;
                }
            }
            return crossSection;
        }

        public static double GetVoltageDropPercent(VoltageDropArgsUl args, UlCrossSection crossSection)
        {
            if (args == null) throw new ArgumentNullException("args");

            // When the size has no exact table entry, GetResistanceItem supplies a neighbouring
            // entry instead.
            CableDataUl.ResistanceItem resitanceItem = GetResistanceItem(crossSection);
            double cableTemperature = GetCableTemperature(args.MaxTerminalTemperature);
            double uk = GetVoltageDrop(resitanceItem, args.CableLength, args.Current, cableTemperature, args.Frequency, args.CosPhi);

            return 100.0 * uk / args.Voltage;
        }

        public static double GetVoltageDrop(VoltageDropArgsUl args, UlCrossSection crossSection)
        {
            if (args == null) throw new ArgumentNullException("args");

            CableDataUl.ResistanceItem resitanceItem = GetResistanceItem(crossSection);
            double cableTemperature = GetCableTemperature(args.MaxTerminalTemperature);
            return GetVoltageDrop(resitanceItem, args.CableLength, args.Current, cableTemperature, args.Frequency, args.CosPhi);
        }

        public static double GetMaxCableLength(VoltageDropArgsUl args, UlCrossSection crossSection)
        {
            if (args == null) throw new ArgumentNullException("args");

            CableDataUl.ResistanceItem resitanceItem = GetResistanceItem(crossSection);
            double cableTemperature = GetCableTemperature(args.MaxTerminalTemperature);
            return GetMaxCableLength(resitanceItem, args.DeltaU, args.Voltage, args.Current, cableTemperature, args.Frequency, args.CosPhi);
        }

        #endregion


        #region private

        private static double GetMaxCableLength(CableDataUl.ResistanceItem resistanceItem, double deltaU, int voltage, double current, double cableTemperature, int frequency, double cosPhi)
        {
            if ((resistanceItem == null) || (resistanceItem.UlCrossSection == UlCrossSection.None)) throw new ArgumentException("resistanceItem");

            double uk = GetVoltageDrop(resistanceItem, 1, current, cableTemperature, frequency, cosPhi);
            // The drop grows linearly with length, so the length where the percentage equals
            // DeltaU is Voltage × DeltaU / (100 × drop per unit). For example, 480 × 5 / (100 ×
            // 0.02) = 1200.
            double leng = voltage * deltaU / (100.0 * uk);
            return leng;
        }

        private static double GetVoltageDrop(CableDataUl.ResistanceItem resistanceItem, int cableLength, double current, double cableTemperature, int frequency, double cosPhi)
        {
            // Guards against a null or None entry, which GetResistanceItem returns when nothing
            // matches.
            if ((resistanceItem == null) || (resistanceItem.UlCrossSection == UlCrossSection.None)) throw new ArgumentException("resistanceItem");

            // Moves the table resistance from 75 °C to the conductor temperature linearly; at 90
            // °C the factor is 1 + 0.00323 × 15 = 1.04845.
            double resistance = resistanceItem.ResistanceCu75 * (1.0 + 0.00323 * (cableTemperature - 75.0));
            // The table reactance is handed over with 60 as its base frequency and corrected by
            // CableUtility to args.Frequency.
            double xl = CableUtility.CorrectInductiveReactanceForFrequence(resistanceItem.ReactanceCu, 60, frequency);
            // For example, a cosPhi of 0.8 gives a sinPhi of 0.6.
            double sinPhi = Math.Sin(Math.Acos(cosPhi));
            // With R 2, X 0.1, cos 0.8, sin 0.6, 10 A and length 100, this gives (1.6 + 0.06) × 10
            // × 1.732 × 100 / 1000 ≈ 2.875. The division by 1000 means table values are per 1000
            // units of CableLength.
            double uk = (resistance * cosPhi + xl * sinPhi) * current * Math.Sqrt(3.0) * cableLength / 1000.0;
            return uk;
        }

        /// <summary>
        /// Returns the exact match if one exists; otherwise it returns a fallback entry, or null.
        /// </summary>
        private static CableDataUl.ResistanceItem GetResistanceItem(UlCrossSection crossSection)
        {
            CableDataUl.ResistanceItem resistanceItem = null;
            CableDataUl.ResistanceItem resistanceItemNext = null;
            for (int i = 0; ((resistanceItem == null) && (i < CableDataUl.UlResistances.Length)); i++)
            {
                if (CableDataUl.UlResistances[i].UlCrossSection == crossSection)
                {
                    resistanceItem = CableDataUl.UlResistances[i];
                }
                // Compares enum values and keeps the last entry, in table order, not above the
                // requested size. The scan runs on until an exact match is found or the table
                // ends.
                if (CableDataUl.UlResistances[i].UlCrossSection <= crossSection)
                {
                    resistanceItemNext = CableDataUl.UlResistances[i];
                }
            }
            // With no exact match, the fallback is used; if that is also null, GetVoltageDrop
            // throws ArgumentException.
            if (resistanceItem == null)
            {
                resistanceItem = resistanceItemNext;
            }
            return resistanceItem;
        }

        /// <summary>
        /// Maps each terminal temperature enum to its degree value, which then drives the
        /// resistance correction.
        /// </summary>
        private static double GetCableTemperature(UlTerminalTemperature maxTerminalTemperature)
        {
            double cableTemperature;
            switch (maxTerminalTemperature)
            {
                case UlTerminalTemperature.Celsius60: cableTemperature = 60; break;
                case UlTerminalTemperature.Celsius75: cableTemperature = 75; break;
                case UlTerminalTemperature.Celsius90: cableTemperature = 90; break;
                default: throw new ArgumentException("invalid cable temperature " + maxTerminalTemperature.ToString());
            }
            return cableTemperature;
        }

        #endregion
    }
}
