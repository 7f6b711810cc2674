/*
 * Sizes the cable cross-section of every section of an IEC circuit. Calculate asks
 * NormalOperationIec for each section's list of cross-section/Iz candidates.
 * RunCrossSectionChecksNew then tests the first candidate of every section against five check
 * steps in a fixed order. When a step marks a section as failed, CheckResults drops that section's
 * first candidate and the search starts again with the new heads, until all steps pass or some
 * section has no candidate left. The winning set is then adjusted by the star-delta and outside
 * reduction rules from the settings, and packed with the voltage-drop length, the Ik result and
 * the merged skip information into CableDimensioningResults.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Exceptions;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    public class CableDimensioningController : ICableDimensioningController
    {
        /// <summary>
        /// May be null; CheckStarDeltaReduction and CheckOutsideReduction then leave every
        /// cross-section unchanged.
        /// </summary>
        public ICableDimensioningSettings CableDimensioningSettings { get; private set; }
        /// <summary>
        /// Created by the property initializer, which runs before the constructor body, so the
        /// constructor can log at once.
        /// </summary>
        public ICableDimensioningLogger Logger { get; } = new CableDimensioningLogger();

        public CableDimensioningController(ICableDimensioningSettings settings)
        {
            Logger.Log(new LogMessageArgs(LogMessageType.Info, this, "CableDimensioningController is created"));
            CableDimensioningSettings = settings;
        }

        public CableDimensioningResults Calculate(CableDimensioningArgsIec args)
        {    
            // Checked before logging, because GetDebugString is called on args.
            if (args == null)
                throw new ArgumentNullException(nameof(args));

            Logger.Log(new LogMessageArgs(LogMessageType.Info, this, "Calculate started"));
            Logger.Log(new LogMessageArgs(LogMessageType.Info, this, args.GetDebugString()));

            // Deferred query: NormalOperationIec.Calculate runs for each section only when
            // RunCrossSectionChecksNew calls ToList, which happens once. Enumerating this query
            // again would rerun the calculation and yield fresh lists.
            var firstNormalOperationResults = args.SectionsSpecificArgs.Select(
                sectionSepecificArgs =>
                {
                    // The minimum passed in is the larger of args.MinimumCrossSection and the
                    // material and installation floor returned by GetMinimumCrossSection.
                    var normalCalculationResultAll = NormalOperationIec.Calculate(
                        new NormalOperationArgsIec
                        {
                            AmbientAirTemp = sectionSepecificArgs.AmbientAirTemperature,
                            InstallationMethod = sectionSepecificArgs.InstallationMethod,
                            NumOfCircuiutsInCableDuct = sectionSepecificArgs.NumbersOfCableInDuct,
                            RatedCurrent = sectionSepecificArgs.RatedCurrent,
                            ConductorMaterial = sectionSepecificArgs.ConductorMaterial,
                            IsolationMaterial = sectionSepecificArgs.IsolationMaterial,
                            MinimumCrossSection = GetMinimumCrossSection(
                                sectionSepecificArgs.InstallationMethod,
                                sectionSepecificArgs.Section,
                                sectionSepecificArgs.ConductorMaterial,
                                args.MinimumCrossSection)
                        },
                        Logger);
                    // ToList gives each section its own mutable list; index 0 is the candidate
                    // under test, and CheckResults removes it when the section fails a step.
                    return new NormalOperationSectionResults(sectionSepecificArgs.Section, normalCalculationResultAll.AllPossibleResults.ToList());
                });

            // The steps keep state between calls (the voltage-drop step's MaxCableLength, the Ik
            // step's IkResult), so these references are read again after the search.
            var overloadStep = new OverloadConditionCalculationStepIec(args);
            var shortCircuitStep = new ShortCircuitCalculationStepIec(args);
            var s_IkStep = new StartupConditionCalculationStepIec(args);
            var voltageDropStep = new VoltageDropCalculationStepIec(args);
            var ikStep = new IkCalculationStepIec(args);

            // Order matters: each pass runs the steps in this order and stops at the first one
            // that leaves the intermediate results unsuccessful, so a later step runs only when
            // the earlier ones passed in that pass.
            var calculationSteps = new ICableDimensioningCalculationStep[]
            { 
                    overloadStep, 
                    shortCircuitStep, 
                    s_IkStep,
                    voltageDropStep,
                    ikStep
            };

            // resultData is null when some section runs out of candidates before all steps pass.
            var successfullCalculationSteps = RunCrossSectionChecksNew(firstNormalOperationResults, calculationSteps, out var resultData);

            // These defaults are used when the search fails or a section is absent, and their
            // values then flow into the results.
            var crossSectionAndIzInsideAfterContactor = new CrossSectionToIzIec();
            var crossSectionAndIzInsideBeforeContactor = new CrossSectionToIzIec();
            var crossSectionAndIzOutside = new CrossSectionToIzIec();

            if (successfullCalculationSteps && resultData != null)
            {
                // The InsideAfterContactor lookup is dereferenced directly, so a successful run
                // needs that section; Outside may be absent, which leaves crossSectionAndIzOutside
                // null.
                crossSectionAndIzInsideAfterContactor = CableUtility.GetSection(resultData.SectionResults, Section.InsideAfterContactor).CrossSectionToIz;
                crossSectionAndIzOutside = CableUtility.GetSection(resultData.SectionResults, Section.Outside)?.CrossSectionToIz;

                var insideBeforeContactor = CableUtility.GetSection(resultData.SectionResults, Section.InsideBeforeContactor);
                if (insideBeforeContactor != null) //Maybe it was never calculated (StarDelta option set false)
                    crossSectionAndIzInsideBeforeContactor = insideBeforeContactor.CrossSectionToIz;
            }
            // Read even when the search failed; it then holds whatever the voltage-drop step left
            // on its latest run, if any.
            var maxCableLength = voltageDropStep.MaxCableLength;

            // On failure a fresh IkResultIec is returned instead of the step's last result, which
            // would come from a candidate set that did not pass.
            var ikResult = successfullCalculationSteps ? ikStep.IkResult : new IkResultIec();
            Logger.Log(new LogMessageArgs(LogMessageType.Info, this, "Calculate finished"));

            // Star-delta runs first, so the outside check compares against the inside
            // cross-section after it may have been raised. Example with both reductions
            // disallowed: before 16, after 10, outside 6 gives after 16, then outside 16. Both
            // checks change objects shared with resultData.SectionResults.
            CheckStarDeltaReduction(crossSectionAndIzInsideBeforeContactor, crossSectionAndIzInsideAfterContactor);
            CheckOutsideReduction(crossSectionAndIzInsideAfterContactor, crossSectionAndIzOutside);

            // resultData is null on failure, which gives empty skip info.
            var skipInfo = MergeSkipInfos(resultData?.SectionResults);

            // Zero is reported only when a successful run has no Outside section; on failure the
            // values of the default object are used instead.
            double crossSectionOutside = 0.0;
            double crossSectionIzOutside = 0.0;

            if (crossSectionAndIzOutside != null)
            {
                crossSectionOutside = crossSectionAndIzOutside.CrossSection;
                crossSectionIzOutside = crossSectionAndIzOutside.Iz;
            }

            // Iz values come from the same objects, so a cross-section raised by a reduction check
            // is reported with the Iz of its original candidate. The rated current is taken from
            // the first section only, and First throws if SectionsSpecificArgs is empty.
            return new CableDimensioningResults(crossSectionAndIzInsideAfterContactor.CrossSection,
                crossSectionOutside,
                crossSectionAndIzInsideBeforeContactor.CrossSection,
                successfullCalculationSteps,
                maxCableLength,
                ikResult,
                crossSectionAndIzInsideAfterContactor.Iz,
                crossSectionIzOutside,
                crossSectionAndIzInsideBeforeContactor.Iz,
                skipInfo, args.SectionsSpecificArgs.First().RatedCurrent);
        }
       
        /// <summary>
        /// Returns true with the first candidate set that passes every step, or false with null
        /// once any section's list is empty. Each pass builds fresh CableDimSectionResult objects
        /// from the head of each list, so sections that passed keep their candidate while failed
        /// ones move on. Example: inside list [a, b] and outside [c]; if a step fails only inside,
        /// the next pass tries b with c.
        /// </summary>
        private bool RunCrossSectionChecksNew(IEnumerable<NormalOperationSectionResults> normalOperationSectionsResults,
            IEnumerable<ICableDimensioningCalculationStep> calculationSteps, out CableDimIntermediateResults? results)
        {
            // Materializes the deferred query once; CheckResults removes entries from these same
            // list objects.
            var availableResults = normalOperationSectionsResults.ToList();

            // The search also ends as soon as a single section has no candidate left, even if the
            // others still have some.
            while (availableResults.TrueForAll(res => res.CrosssectionResults.Any()))
            {
                // The return-line cross-section is set equal to the candidate's own cross-section.
                var sectionResults = availableResults.Select(r => new CableDimSectionResult
                {
                    CrossSectionToIz = r.CrosssectionResults[0],
                    CrossSectionReturnLine = r.CrosssectionResults[0].CrossSection,
                    Section = r.Section
                }).ToList();

                var intermediateResults = new CableDimIntermediateResults { SectionResults = sectionResults };

                foreach (var calculationStep in calculationSteps)
                {
                    calculationStep.CheckCrossSection(intermediateResults, Logger);
                    // Called after every step, including ones that pass; only sections whose
                    // IsSuccess is false lose their head candidate.
                    CheckResults(availableResults, intermediateResults, calculationStep);
                    if (!intermediateResults.IsSuccess)
                        break;
                };

                if (intermediateResults.IsSuccess)
                {
                    results = intermediateResults;
                    return true;
                }
            }

            results = null;
            return false;
        }

        /// <summary>
        /// Single needs each section to appear exactly once in availableSectionsResults and throws
        /// otherwise.
        /// </summary>
        private void CheckResults(IEnumerable<NormalOperationSectionResults> availableSectionsResults, CableDimIntermediateResults intermediateResults, ICableDimensioningCalculationStep step)
        {
            foreach (var sectionResult in intermediateResults.SectionResults)
            {
                if (!sectionResult.IsSuccess)
                {
                    Logger.Log(new LogMessageArgs(LogMessageType.Info, this, $"CrossSection {sectionResult.Section} increased by Step {step.Name}"));
                    availableSectionsResults.Single(x => x.Section == sectionResult.Section).CrosssectionResults.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Returns the larger of crossSection and the material's floor. Copper uses a separate
        /// floor for installation method B1 in the Outside section, aluminium has one floor for all
        /// cases, and any other material throws CableDimensioningException.
        /// </summary>
        internal static double GetMinimumCrossSection(IECInstallationMethod installationMethod, Section section, ConductorMaterial material, double crossSection)
        {
            switch (material)
            {
                case ConductorMaterial.Copper:
                    if ((installationMethod == IECInstallationMethod.B1) && (section == Section.Outside))
                    {
                        return SetMinSizeIfValueIsLower(crossSection, CableDataIec.MinimumCrossSectionCopperSingleCoreOutside);
                    }
                    return SetMinSizeIfValueIsLower(crossSection, CableDataIec.MinimumCrossSectionCopper);
                case ConductorMaterial.Alu:
                    return SetMinSizeIfValueIsLower(crossSection, CableDataIec.MinimumCrossSectionAlu);
                default:
                    throw new CableDimensioningException("Switch Case Parameter not defined");
            }
        }

        /// <remarks> (see TC BLZ_Excel) </remarks>
        private void CheckStarDeltaReduction(CrossSectionToIzIec crossSectionAndIzInsideBeforeContactor, CrossSectionToIzIec crossSectionAndIzInsideAfterContactor)
        {
            // Changes nothing unless the before-contactor cross-section is greater, settings exist
            // and star-delta reduction is disallowed. In that case the after-contactor
            // cross-section is raised to match, while its Iz stays as it was. Example: 25 before
            // and 16 after, with reduction disallowed, gives 25 after.
            if (!crossSectionAndIzInsideBeforeContactor.CrossSection.IsGreater(crossSectionAndIzInsideAfterContactor.CrossSection)
                || CableDimensioningSettings == null
                || CableDimensioningSettings.CalculationAllowStarDeltaReduction)
                return;
            crossSectionAndIzInsideAfterContactor.CrossSection = crossSectionAndIzInsideBeforeContactor.CrossSection;
        }
         
        /// <remarks> (see TC BLZ_Excel) </remarks>
        private void CheckOutsideReduction(CrossSectionToIzIec finalCrossSectionAndIzInside, CrossSectionToIzIec? finalCrossSectionAndIzOutside)
        {
            // Skipped when Outside was not calculated. Every case where inside is greater than
            // outside is logged, but the outside cross-section is raised to the inside value only
            // when settings exist and outside reduction is disallowed.
            if ((finalCrossSectionAndIzOutside != null) &&  
                (finalCrossSectionAndIzInside.CrossSection.IsGreater(finalCrossSectionAndIzOutside.CrossSection)))
            {   
                Logger.Log(new LogMessageArgs(LogMessageType.Info, this, "Inside CrossSection " + 
                    finalCrossSectionAndIzInside.CrossSection.ToString(CultureInfo.InvariantCulture)
                    + " > Outside CrossSection " + finalCrossSectionAndIzOutside.CrossSection.ToString(CultureInfo.InvariantCulture)));
                    
                if (CableDimensioningSettings != null && CableDimensioningSettings.CalculationAllowOutsideReduction == false)
                {
                    finalCrossSectionAndIzOutside.CrossSection = finalCrossSectionAndIzInside.CrossSection;
                }
            }
        }

        /// <summary>
        /// Concatenates the skipped steps of all sections in section order, keeping duplicates;
        /// null input, as after a failed search, gives an empty list.
        /// </summary>
        private static CableDimCalculationStepSkipInfo MergeSkipInfos(
            IReadOnlyList<CableDimSectionResult>? sectionResults)
        {
            var caclulationStepSkipInfo = new CableDimCalculationStepSkipInfo();
            if (sectionResults != null)
            {
                foreach (var sectionResult in sectionResults)
                {
                    caclulationStepSkipInfo.SkippedCalculationSteps.AddRange(sectionResult.SkipInfo
                        .SkippedCalculationSteps);
                }
            }

            return caclulationStepSkipInfo;
        }

        /// <summary>
        /// A value equal to the minimum is kept; only a value that IsLower reports as below the
        /// minimum is replaced.
        /// </summary>
        private static double SetMinSizeIfValueIsLower(double value, double minValue)
        {
            if (value.IsLower(minValue))
                return minValue;
            else
                return value;
        }
    }
}
