/*
 * Chooses a UL copper conductor size for a load current in normal operation, and reports the
 * current-carrying capacity of a given size. Calculate routes by cable section: Inside and
 * Intermediate sections follow the requested standard (NFPA79 or UL508), Outside sections always
 * use NFPA79, and any other section is logged and rejected. Both sizing paths scale the current by
 * CableDataUl.INDUSTRIAL_MACHINE_FLC_CORR_FACTOR. They then walk a CableDataUl table in order and
 * return the first entry whose copper capacity at the terminal temperature covers that current.
 * NFPA79 also derates capacity by grouping and ambient-temperature factors, and the capacity
 * queries mirror the same routing for a fixed cross section.
 */
using System;

using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    /// <summary>
    /// Holds no state of its own; every member reads the static CableDataUl tables, so a result
    /// depends only on the arguments.
    /// </summary>
    public static class NormalOperationUl
    {

        #region members

        /// <summary>
        /// Passed as the source tag of every log entry this class writes.
        /// </summary>
        const string m_Namespace = "Siemens.Dalrilin.CableDimensioning.Calculation.NormalOperationUl";

        #endregion


        #region interface

        /// <summary>
        /// Passes a null logger, and CreateLogEntry ignores null, so this overload computes without
        /// logging.
        /// </summary>
        public static UlCrossSection Calculate(NormalOperationArgsUl args) { return Calculate(args, null); }
        public static UlCrossSection Calculate(NormalOperationArgsUl args, ICableDimensioningLogger logger)
        {
            if (args == null)
            {
                // The error is logged before the throw so the failure also shows up in the log.
                CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Error, m_Namespace, "NormalOperationArgsUl == NULL"));
                throw new ArgumentNullException("args");
            }

            UlCrossSection crossSection;
            switch (args.CableSection)
            {
                case Section.Inside:
                case Section.Intermediate:
                    switch (args.Standard)
                    {
                        case Standard.NFPA79:
                            crossSection = GetCrossSectionNfpa79(args.Current, args.NumOfConductorsInCableDuct, args.MaxTerminalTemperature, args.AmbientAirTemp);
                            break;
                        case Standard.UL508:
                            crossSection = GetCrossSectionUl508(args.Current, args.MaxTerminalTemperature);
                            break;
                        default:
                            // For Inside and Intermediate sections, a standard other than NFPA79
                            // or UL508 yields UlCrossSection.None instead of an exception, so
                            // callers must check for None.
                            crossSection = UlCrossSection.None;
                            break;
                    }
                    break;
                case Section.Outside:
                    crossSection = GetCrossSectionNfpa79(args.Current, args.NumOfConductorsInCableDuct, args.MaxTerminalTemperature, args.AmbientAirTemp);
                    break;
                default: 
                    CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Error, m_Namespace, "args.CableSection"));
                    // The exception carries the section value's text as its parameter name.
                    throw new ArgumentOutOfRangeException(args.CableSection.ToString());
            }

            // Only the normal path reaches this line, and a None result is logged like any other.
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Info, m_Namespace, "crossSection: " + crossSection.ToString()));

            return crossSection;
        }

        public static UlCrossSection GetCrossSectionUl508(double current, UlTerminalTemperature maxTerminalTemperature)
        {
            // Zero or negative currents are rejected before scaling.
            if (current <= 0.0) throw new ArgumentNullException(string.Empty);
            current = current * CableDataUl.INDUSTRIAL_MACHINE_FLC_CORR_FACTOR;

            UlCrossSection crossSection = UlCrossSection.None;
            // The loop condition stops the scan at the first matching entry; if no entry
            // qualifies, None is returned.
            for (int i = 0; i <= CableDataUl.UlCurrentCarryingCapacityUl508.Length - 1 && crossSection == UlCrossSection.None; i++)
            {
                var capacityCopper = GetCapacityCopperUl508(maxTerminalTemperature, i);
                // Entries whose selected column holds zero or less have no rating at this terminal
                // temperature and are skipped.
                if ((capacityCopper > 0.0) && (capacityCopper >= current))
                {
                    crossSection = CableDataUl.UlCurrentCarryingCapacityUl508[i].UlCrossSection;
                }
            }
            return crossSection;
        }

        public static double GetCurrentCarryingCapacity(NormalOperationArgsUl args, UlCrossSection ulCrossSection)
        {
            if (args == null) throw new ArgumentNullException("args");

            double capacity;
            // Outside sections are forced to NFPA79, the same routing Calculate uses, so a size
            // chosen there can be checked here consistently.
            switch(args.CableSection == Section.Outside ? Standard.NFPA79 : args.Standard)
            {
                case Standard.NFPA79:
                    capacity = GetCurrentCarryingCapacityNfpa79(ulCrossSection, args.NumOfConductorsInCableDuct, args.MaxTerminalTemperature, args.AmbientAirTemp);
                    break;
                case Standard.UL508:
                    capacity = GetCurrentCarryingCapacityUl508(ulCrossSection, args.MaxTerminalTemperature);
                    break;
                default:
                    // -1.0 marks an unsupported standard, the same value the table lookups return
                    // for a cross section they cannot find.
                    capacity = -1.0;
                    break;
            }
            return capacity;
        }
        public static double GetCurrentCarryingCapacityUl508(UlCrossSection ulCrossSection, UlTerminalTemperature maxTerminalTemperature)
        {
            // Returns -1 when the cross section is absent from the UL508 table, and throws for a
            // 90 °C terminal temperature.
            var capacity = GetCapacityCopperUl508(maxTerminalTemperature, ulCrossSection);
            return capacity;
        }

        #endregion


        #region NFPA79

        public static UlCrossSection GetCrossSectionNfpa79(double current, int numberOfConductors, UlTerminalTemperature maxTerminalTemperature, double airTemperature)
        {
            // The factors come from CorrectionFactorGroupingUl and
            // CorrectionFactorAmbientAirTempUl and are computed once, outside the table scan.
            if ((current <= 0.0) || (numberOfConductors <= 0)) throw new ArgumentNullException(string.Empty);

            current = current * CableDataUl.INDUSTRIAL_MACHINE_FLC_CORR_FACTOR;
            double groupingFactor = CorrectionFactorGroupingUl.GetCorrectionFactorNfpa79(numberOfConductors);
            double ambientAirTempFactor = CorrectionFactorAmbientAirTempUl.GetCorrectionFactorNec(airTemperature, maxTerminalTemperature);

            UlCrossSection crossSection = UlCrossSection.None;
            for (int i = 0; i <= CableDataUl.UlCurrentCarryingCapacityNfpa79.Length - 1 && crossSection == UlCrossSection.None; i++)
            {
                var capacityCopper = GetCapacityCopperNfpa79(maxTerminalTemperature, i);
                // The derated capacity must reach the scaled current. For example, 30 A × 0.8
                // grouping × 0.88 ambient gives 21.12 A, which fails a scaled current of 22 A, so
                // the next entry is tried.
                if ((capacityCopper > 0.0) && ((capacityCopper * groupingFactor * ambientAirTempFactor) >= current))
                {
                    crossSection = CableDataUl.UlCurrentCarryingCapacityNfpa79[i].UlCrossSection;
                }
            }
            return crossSection;
        }

        public static double GetCurrentCarryingCapacityNfpa79(UlCrossSection ulCrossSection, int numberOfConductors, UlTerminalTemperature maxTerminalTemperature, double airTemperature)
        {
            // Only the conductor count is validated, because no current takes part in this query.
            if (numberOfConductors <= 0) throw new ArgumentNullException(string.Empty);

            // A cross section missing from the NFPA79 table gives -1 here, and that -1 is then
            // multiplied by both factors.
            var capacityCopper = GetCapacityCopperNfpa79(maxTerminalTemperature, ulCrossSection);
            double groupingFactor = CorrectionFactorGroupingUl.GetCorrectionFactorNfpa79(numberOfConductors);
            double ambientAirTempFactor = CorrectionFactorAmbientAirTempUl.GetCorrectionFactorNec(airTemperature, maxTerminalTemperature);

            return (capacityCopper * groupingFactor * ambientAirTempFactor);
        }

        #endregion


        #region private

        /// <summary>
        /// Scans the UL508 table for the cross section and stops once a non-negative capacity is
        /// found; it returns -1 when the size is absent.
        /// </summary>
        private static double GetCapacityCopperUl508(UlTerminalTemperature maxTerminalTemperature, UlCrossSection ulCrossSection)
        {
            double capacityCopper = -1.0;
            for (int i = 0; i <= CableDataUl.UlCurrentCarryingCapacityUl508.Length - 1 && capacityCopper < 0.0; i++)
            {
                if (CableDataUl.UlCurrentCarryingCapacityUl508[i].UlCrossSection == ulCrossSection)
                {
                    capacityCopper = GetCapacityCopperUl508(maxTerminalTemperature, i);
                }
            }
            return capacityCopper;
        }
        /// <summary>
        /// Picks the 60 °C or 75 °C copper column of row i. Any other value, including Celsius90,
        /// throws ArgumentException, so UL508 sizing fails for 90 °C terminals.
        /// </summary>
        private static double GetCapacityCopperUl508(UlTerminalTemperature maxTerminalTemperature, int i)
        {
            double capacityCopper;
            switch (maxTerminalTemperature)
            {
                case UlTerminalTemperature.Celsius60:
                    capacityCopper = CableDataUl.UlCurrentCarryingCapacityUl508[i].CurrentCapacityCu60;
                    break;
                case UlTerminalTemperature.Celsius75:
                    capacityCopper = CableDataUl.UlCurrentCarryingCapacityUl508[i].CurrentCapacityCu75;
                    break;
                default:
                    throw new ArgumentException("value not supported");
            }
            return capacityCopper;
        }


        /// <summary>
        /// Same search as the UL508 variant but over the NFPA79 table; it returns -1 when the size
        /// is absent.
        /// </summary>
        private static double GetCapacityCopperNfpa79(UlTerminalTemperature maxTerminalTemperature, UlCrossSection ulCrossSection)
        {
            double capacityCopper = -1.0;
            for (int i = 0; i <= CableDataUl.UlCurrentCarryingCapacityNfpa79.Length - 1 && capacityCopper < 0.0; i++)
            {
                if (CableDataUl.UlCurrentCarryingCapacityNfpa79[i].UlCrossSection == ulCrossSection)
                {
                    capacityCopper = GetCapacityCopperNfpa79(maxTerminalTemperature, i);
                }
            }
            return capacityCopper;
        }
        /// <summary>
        /// Unlike UL508, the NFPA79 table also offers a 90 °C column.
        /// </summary>
        private static double GetCapacityCopperNfpa79(UlTerminalTemperature maxTerminalTemperature, int i)
        {
            double capacityCopper;
            switch (maxTerminalTemperature)
            {
                case UlTerminalTemperature.Celsius60:
                    capacityCopper = CableDataUl.UlCurrentCarryingCapacityNfpa79[i].CurrentCapacityCu60;
                    break;
                case UlTerminalTemperature.Celsius75:
                    capacityCopper = CableDataUl.UlCurrentCarryingCapacityNfpa79[i].CurrentCapacityCu75;
                    break;
                case UlTerminalTemperature.Celsius90:
                    capacityCopper = CableDataUl.UlCurrentCarryingCapacityNfpa79[i].CurrentCapacityCu90;
                    break;
                default:
                    throw new ArgumentException("value not supported");
            }
            return capacityCopper;
        }

        #endregion
    }
}
