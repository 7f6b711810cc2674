/*
 * Finds cable cross-sections that can carry a rated current in normal operation. Calculate looks
 * up candidate cross-section/Iz pairs for the installation method and materials. It derates each
 * Iz by an ambient-temperature factor and a grouping factor, then keeps the pairs whose derated Iz
 * still reaches the rated current and whose cross-section meets the minimum. The kept pairs are
 * wrapped in a NormalOperationResultsIec, whose BestResult is the first kept pair; when none fit,
 * a single (-1, -1) pair is returned instead. The two-argument overload only runs the table lookup
 * for each side.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Calculation;

public static class NormalOperationIec
{
    private const string m_Namespace = "Siemens.Dalrilin.CableDimensioning.Calculation.NormalOperationIec";

    /// <summary>
    /// Calculates the desired cross-section with the given args.
    /// The Argument can be with updatable factors which is used as reference.
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    public static NormalOperationResultsIec Calculate(NormalOperationArgsIec args, ICableDimensioningLogger logger)
    {
        // A null args is logged as an error before the throw, so the failure appears in the log as
        // well as reaching the caller.
        if (args == null)
        {
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Error, m_Namespace, "NormalOperationArgsIec == NULL"));
            throw new ArgumentNullException(nameof(args));
        }

        // Candidate pairs come from the installation-method table for this rated current and these
        // materials; a null result leaves finalResult empty, which leads to the (-1, -1) result.
        CrossSectionResultIec crossSectionResult = CrossSectionToInstallationMethodTableIec.GetCrossSection(args.InstallationMethod, args.RatedCurrent, args.ConductorMaterial, args.IsolationMaterial, logger);

        List<CrossSectionToIzIec> finalResult = new List<CrossSectionToIzIec>();

        if (crossSectionResult != null)
        {
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Info, m_Namespace, "CrossSectionResultIec: " + crossSectionResult.GetResultString()));
            // The temperature factor depends only on ambient temperature and insulation, so it is
            // computed once; the grouping factor takes the cross-section, so it is looked up for
            // each candidate inside the loop.
            double correctionFactorAmbientAirTemp = CorrectionFactorAmbientAirTempIec.GetCorrectionFactor(args.AmbientAirTemp, args.IsolationMaterial);
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Info, m_Namespace, "Correctionfactors Temp: (" + correctionFactorAmbientAirTemp.ToString(CultureInfo.InvariantCulture) + ")"));

            foreach (CrossSectionToIzIec crossSectionToIzIec in crossSectionResult.ResultList)
            {
                double correctionFactorForGrouping = CorrectionFactorGroupingIec.GetCorrectionFactor(args.InstallationMethod, args.NumOfCircuiutsInCableDuct, crossSectionToIzIec.CrossSection);
                CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Info, m_Namespace, "Correctionfactors Grouping: (" + correctionFactorForGrouping.ToString(CultureInfo.InvariantCulture) + ")"));

                // Example: Iz 24 with temperature factor 0.94 gives 22.56, and grouping factor 0.8
                // then gives 18.048, which passes for a rated current of 16 if the cross-section
                // is at or above the minimum.
                double currentWithCorrectionfactors = correctionFactorAmbientAirTemp * crossSectionToIzIec.Iz;

                currentWithCorrectionfactors = correctionFactorForGrouping * currentWithCorrectionfactors;

                if (currentWithCorrectionfactors >= args.RatedCurrent && crossSectionToIzIec.CrossSection >= args.MinimumCrossSection)
                {
                    CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Info, m_Namespace, "Apply CorrectionFactors: " + crossSectionToIzIec.Iz.ToString(CultureInfo.InvariantCulture) + " --> " + currentWithCorrectionfactors.ToString() + " > " + args.RatedCurrent.ToString(CultureInfo.InvariantCulture) + " success"));
                    // The candidate object is updated in place, so the pair added to the results
                    // carries the derated Iz rather than the table value.
                    crossSectionToIzIec.Iz = currentWithCorrectionfactors;
                    finalResult.Add(crossSectionToIzIec);
                }
                else
                {
                    CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Info, m_Namespace, "Apply CorrectionFactors: " + crossSectionToIzIec.Iz.ToString(CultureInfo.InvariantCulture) + " --> " + currentWithCorrectionfactors.ToString() + " < " + args.RatedCurrent.ToString(CultureInfo.InvariantCulture) + " take next crosssection"));
                }   
            }
        }

        if (finalResult.Any())
        {
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Info, m_Namespace, "Finished success"));
            return new NormalOperationResultsIec(finalResult);
        }
        CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(Logger.LogMessageType.Info, m_Namespace, "There are no fitting crossection for this ratedCurrent"));
        // The no-fit pair goes through the single-result constructor, so AllPossibleResults stays
        // an empty list and BestResult holds (-1, -1).
        return new NormalOperationResultsIec(new CrossSectionToIzIec(-1, -1));
    }

    public static void Calculate(NormalOperationArgsIec normalOperationInsideArgs, NormalOperationArgsIec normalOperationOutsideArgs, ICableDimensioningLogger logger)
    {
        // Each side is looked up only when its args are non-null; nothing is returned to the
        // caller.
        if (normalOperationInsideArgs != null)
        {
            CrossSectionToInstallationMethodTableIec.GetCrossSection(normalOperationInsideArgs.InstallationMethod, normalOperationInsideArgs.RatedCurrent, normalOperationInsideArgs.ConductorMaterial, normalOperationInsideArgs.IsolationMaterial, logger);
        }
        if (normalOperationOutsideArgs != null)
        {
            CrossSectionToInstallationMethodTableIec.GetCrossSection(normalOperationOutsideArgs.InstallationMethod, normalOperationOutsideArgs.RatedCurrent, normalOperationOutsideArgs.ConductorMaterial, normalOperationOutsideArgs.IsolationMaterial, logger);
        }
    }
}
