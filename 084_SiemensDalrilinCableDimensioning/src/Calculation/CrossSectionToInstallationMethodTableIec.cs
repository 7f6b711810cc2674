/*
 * Selects candidate conductor cross sections whose current-carrying capacity covers a rated
 * current, for a given installation method, conductor material and insulation material.
 * GetCrossSection rejects unset inputs, then dispatches by conductor material, insulation material
 * and method to one of sixteen capacity tables in CableDataIec; XLPE and EPR share the EPR tables.
 * A dispatch level clears a ref flag when its switch meets an unsupported value, and CheckResult
 * turns that flag into a logged exception. Calculate checks the rated current against the table
 * and finds the position whose capacity interval holds it. CreateResult then lists that cross
 * section and every larger one with a positive capacity.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Exceptions;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    public static class CrossSectionToInstallationMethodTableIec
    {
        /// <summary>
        /// Returns null without throwing when Calculate rejects the current, for example because it
        /// exceeds the last non-zero capacity in the table. Throws
        /// CrossSectionToInstallationMethodTableException for unset or unsupported inputs. The
        /// logger defaults to null and is only handed to CableDimHelper.CreateLogEntry.
        /// </summary>
        public static CrossSectionResultIec GetCrossSection(
            IECInstallationMethod method,
            double ratedCurrent,
            ConductorMaterial conductorMaterial,
            IsolationMaterial isolationMaterial,
            ICableDimensioningLogger logger = null)
        {
            ValidateArguments(method, conductorMaterial, isolationMaterial, logger);

            CrossSectionResultIec result = null;
            // All three flags start true and only the dispatch methods can clear them. CheckResult
            // therefore throws only when some switch reached its default branch.
            bool conductorMatExists = true;
            bool isolationMatExists = true;
            bool installationMethodExists = true;

            switch (conductorMaterial)
            {
                case ConductorMaterial.Copper:
                    result = GetCrossSectionForCopper(method, ratedCurrent, isolationMaterial, logger, ref isolationMatExists, ref installationMethodExists);
                    break;
                case ConductorMaterial.Alu:
                    result = GetCrossSectionForAlu(method, ratedCurrent, isolationMaterial, logger, ref isolationMatExists, ref installationMethodExists);
                    break;
                default:
                    conductorMatExists = false;
                    break;
            }

            // Each level stops dispatching once it fails, so at most one flag is false here and
            // the message names that single unsupported input.
            CheckResult(method, conductorMaterial, isolationMaterial, logger, conductorMatExists, isolationMatExists, installationMethodExists);
            return result;
        }

        /// <summary>
        /// None in any of the three inputs counts as unset. The error is logged before the
        /// exception is thrown, so all three input values appear in the log.
        /// </summary>
        private static void ValidateArguments(IECInstallationMethod method, ConductorMaterial conductorMaterial, IsolationMaterial isolationMaterial, ICableDimensioningLogger logger)
        {
            if (method == IECInstallationMethod.None || conductorMaterial == ConductorMaterial.None || isolationMaterial == IsolationMaterial.None)
            {
                CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(
                    LogMessageType.Error,
                    typeof(CrossSectionToInstallationMethodTableIec),
                    "input paramter is not setted InstallationMethod: " + method.ToString() +
                    " ConductorMaterial: " + conductorMaterial.ToString() + " IsolationMaterial: " + isolationMaterial.ToString()));
                throw new CrossSectionToInstallationMethodTableException("ArgumentNullException");
            }
        }

        private static void CheckResult(IECInstallationMethod method, ConductorMaterial conductorMaterial, IsolationMaterial isolationMaterial, ICableDimensioningLogger logger, bool conductorMatExists, bool isolationMatExists, bool installationMethodExists)
        {
            if (!conductorMatExists || !isolationMatExists || !installationMethodExists)
            {
                var resultException = new StringBuilder();

                if (!conductorMatExists)
                {
                    resultException.Append("<Conductor Material " + conductorMaterial.ToString() + " is not supported>");
                }
                if (!isolationMatExists)
                {
                    resultException.Append("<Isolation Material " + isolationMaterial.ToString() + " is not supported>");
                }
                if (!installationMethodExists)
                {
                    resultException.Append("<InstallationMethod " + method.ToString() + " is not supported>");
                }

                CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(
                         LogMessageType.Error,
                         typeof(CrossSectionToInstallationMethodTableIec),
                         resultException.ToString()));
                throw new CrossSectionToInstallationMethodTableException(resultException.ToString());
            }
        }

        /// <summary>
        /// Chooses the copper table family by insulation material. An unsupported material clears
        /// isolationMatExists and leaves the result null.
        /// </summary>
        private static CrossSectionResultIec GetCrossSectionForCopper(
            IECInstallationMethod method,
            double ratedCurrent,
            IsolationMaterial isolationMaterial,
            ICableDimensioningLogger logger,
            ref bool isolationMatExists,
            ref bool installationMethodExists)
        {
            CrossSectionResultIec result = null;

            switch (isolationMaterial)
            {
                case IsolationMaterial.PVC:
                    result = GetCrossSectionForCopperWithPvc(method, ratedCurrent, logger, ref installationMethodExists);
                    break;
                case IsolationMaterial.XLPE:
                case IsolationMaterial.EPR:
                    result = GetCrossSectionForCopperWithEprOrXlpe(method, ratedCurrent, logger, ref installationMethodExists);
                    break;
                default:
                    isolationMatExists = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Aluminium counterpart of GetCrossSectionForCopper, with the same flag handling.
        /// </summary>
        private static CrossSectionResultIec GetCrossSectionForAlu(
            IECInstallationMethod method,
            double ratedCurrent,
            IsolationMaterial isolationMaterial,
            ICableDimensioningLogger logger,
            ref bool isolationMatExists,
            ref bool installationMethodExists)
        {
            CrossSectionResultIec result = null;

            switch (isolationMaterial)
            {
                case IsolationMaterial.PVC:
                    result = GetCrossSectionForAluWithPvc(method, ratedCurrent, logger, ref installationMethodExists);
                    break;
                case IsolationMaterial.XLPE:
                case IsolationMaterial.EPR:
                    result = GetCrossSectionForaluWithEprOrXlpe(method, ratedCurrent, logger, ref installationMethodExists);
                    break;
                default:
                    isolationMatExists = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Maps B1, B2, C and E to their copper PVC tables. Any other method clears
        /// installationMethodExists and returns null.
        /// </summary>
        private static CrossSectionResultIec GetCrossSectionForCopperWithPvc(
            IECInstallationMethod method,
            double ratedCurrent,
            ICableDimensioningLogger logger,
            ref bool installationMethodExists)
        {
            CrossSectionResultIec result = null;

            switch (method)
            {
                case IECInstallationMethod.B1:
                    result = Calculate(CableDataIec.B1_Cu_Pvc_CurrentCarryingCapacityInA, ratedCurrent, logger);
                    break;
                case IECInstallationMethod.B2:
                    result = Calculate(CableDataIec.B2_Cu_Pvc_CurrentCarryingCapacityInA, ratedCurrent, logger);
                    break;
                case IECInstallationMethod.C:
                    result = Calculate(CableDataIec.C_Cu_Pvc_CurrentCarryingCapacityInA, ratedCurrent, logger);
                    break;
                case IECInstallationMethod.E:
                    result = Calculate(CableDataIec.E_Cu_Pvc_CurrentCarryingCapacityInA, ratedCurrent, logger);
                    break;
                default:
                    installationMethodExists = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Same pattern with the EPR tables, which also serve XLPE.
        /// </summary>
        private static CrossSectionResultIec GetCrossSectionForCopperWithEprOrXlpe(
            IECInstallationMethod method,
            double ratedCurrent,
            ICableDimensioningLogger logger,
            ref bool installationMethodExists)
        {
            CrossSectionResultIec result = null;

            switch (method)
            {
                case IECInstallationMethod.B1:
                    result = Calculate(CableDataIec.B1_Cu_Epr_CurrentCarryingCapacityInA, ratedCurrent, logger);
                    break;
                case IECInstallationMethod.B2:
                    result = Calculate(CableDataIec.B2_Cu_Epr_CurrentCarryingCapacityInA, ratedCurrent, logger);
                    break;
                case IECInstallationMethod.C:
                    result = Calculate(CableDataIec.C_Cu_Epr_CurrentCarryingCapacityInA, ratedCurrent, logger);
                    break;
                case IECInstallationMethod.E:
                    result = Calculate(CableDataIec.E_Cu_Epr_CurrentCarryingCapacityInA, ratedCurrent, logger);
                    break;
                default:
                    installationMethodExists = false;
                    break;
            }

            return result;
        }

        private static CrossSectionResultIec GetCrossSectionForAluWithPvc(
            IECInstallationMethod method,
            double ratedCurrent,
            ICableDimensioningLogger logger,
            ref bool installationMethodExists)
        {
            CrossSectionResultIec result = null;

            switch (method)
            {
                case IECInstallationMethod.B1:
                    result = Calculate(CableDataIec.B1_Alu_Pvc_CurrentCarryingCapacityInA, ratedCurrent, logger);
                    break;
                case IECInstallationMethod.B2:
                    result = Calculate(CableDataIec.B2_Alu_Pvc_CurrentCarryingCapacityInA, ratedCurrent, logger);
                    break;
                case IECInstallationMethod.C:
                    result = Calculate(CableDataIec.C_Alu_Pvc_CurrentCarryingCapacityInA, ratedCurrent, logger);
                    break;
                case IECInstallationMethod.E:
                    result = Calculate(CableDataIec.E_Alu_Pvc_CurrentCarryingCapacityInA, ratedCurrent, logger);
                    break;
                default:
                    installationMethodExists = false;
                    break;
            }

            return result;
        }

        private static CrossSectionResultIec GetCrossSectionForaluWithEprOrXlpe(
            IECInstallationMethod method,
            double ratedCurrent,
            ICableDimensioningLogger logger,
            ref bool installationMethodExists)
        {
            CrossSectionResultIec result = null;

            switch (method)
            {
                case IECInstallationMethod.B1:
                    result = Calculate(CableDataIec.B1_Alu_Epr_CurrentCarryingCapacityInA, ratedCurrent, logger);
                    break;
                case IECInstallationMethod.B2:
                    result = Calculate(CableDataIec.B2_Alu_Epr_CurrentCarryingCapacityInA, ratedCurrent, logger);
                    break;
                case IECInstallationMethod.C:
                    result = Calculate(CableDataIec.C_Alu_Epr_CurrentCarryingCapacityInA, ratedCurrent, logger);
                    break;
                case IECInstallationMethod.E:
                    result = Calculate(CableDataIec.E_Alu_Epr_CurrentCarryingCapacityInA, ratedCurrent, logger);
                    break;
                default:
                    installationMethodExists = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns null when ViolatesGlobalLimits reports a problem or when no interval matches. A
        /// zero current is logged as an error but still returns every usable cross section from
        /// index 0.
        /// </summary>
        private static CrossSectionResultIec Calculate(IReadOnlyList<double> list, double ratedCurrent, ICableDimensioningLogger logger = null)
        {
            if (ViolatesGlobalLimits(list, ratedCurrent, logger)) return null;

            if (ratedCurrent.IsZero())
            {
                CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(
                                    LogMessageType.Error,
                                    typeof(CrossSectionToInstallationMethodTableIec),
                                    "ratedCurrent == 0"));
                return CreateResult(0, list);
            }

            // Scans from the last entry down and picks the index i whose interval (list[i-1],
            // list[i]] holds the current, using 0 as the lower bound for i = 0. Example: with
            // capacities 13.5, 17.5, 24 and a current of 15, i = 2 fails because 15 is not above
            // 17.5, and i = 1 matches, so the result starts at the second cross section. A zero
            // entry at i-1 makes the interval start at 0.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                double l = list[i];
                double m = i != 0 ? list[i - 1] : 0;
                if (ratedCurrent > m && ratedCurrent <= l)
                {
                    return CreateResult(i, list);
                }
            }

            // Reached when no interval matches, such as a negative current with non-negative table
            // entries.
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(
                                    LogMessageType.Error,
                                    typeof(CrossSectionToInstallationMethodTableIec),
                                    "return null"));
            return null;
        }

        /// <summary>
        /// Pairs CableDataIec.CableCrossSections[i] with list[i] for every i from index upward. The
        /// capacity list must therefore share positions with the cross-section list and be at least
        /// as long. Entries with a capacity of 0 or less are skipped, which drops cross sections
        /// the table does not offer. An index past the cross-section list yields an empty result
        /// list.
        /// </summary>
        private static CrossSectionResultIec CreateResult(int index, IReadOnlyList<double> list)
        {
            var element = new CrossSectionResultIec();
            element.SetResultList(new List<CrossSectionToIzIec>());
            if (index < CableDataIec.CableCrossSections.Count)
            {
                for (int i = index; i < CableDataIec.CableCrossSections.Count; i++)
                {
                    if (list[i] > 0)
                    {
                        var elementWithIz = new CrossSectionToIzIec
                        {
                            CrossSection = CableDataIec.CableCrossSections[i],
                            Iz = list[i]
                        };
                        element.ResultList.Add(elementWithIz);
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Looks at the last non-zero entry of the list. It reports a violation when the current
        /// exceeds that entry or when every entry is zero. Example: with a last non-zero entry of
        /// 24, a current of 30 logs OutOfRange and returns true.
        /// </summary>
        private static bool ViolatesGlobalLimits(IReadOnlyList<double> list, double ratedCurrent, ICableDimensioningLogger logger = null)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (!list[i].IsZero())
                {
                    //ratedCurrent > load current
                    if (ratedCurrent > list[i])
                    {
                        CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(
                            LogMessageType.Error,
                                typeof(CrossSectionToInstallationMethodTableIec),
                                "OutOfRange"));
                        return true;
                    }
                    return false;
                }
                if (i == 0)
                {
                    CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(
                            LogMessageType.Error,
                                typeof(CrossSectionToInstallationMethodTableIec),
                                "OutOfRange"));
                    return true;
                }
            }
            // Reached only for an empty list, since the loop above returns at the first non-zero
            // entry it meets or at index 0.
            if (ratedCurrent < 0.0)
            {
                CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(
                            LogMessageType.Error,
                                typeof(CrossSectionToInstallationMethodTableIec),
                                "ratedCurrent (" + ratedCurrent.ToString(CultureInfo.InvariantCulture) + ") < 0"));
                return true;
            }
            return false;
        }
    }
}
