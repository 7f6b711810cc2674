/*
 * Carries the outcome of one cable-dimensioning run: cross-sections and current-carrying
 * capacities for the inside sections (after and before the contactor) and the outside section,
 * plus the success flag, maximum cable length, Ik result, skip information and rated current.
 * CableDimensioningController fills it through the internal constructor. Code outside the assembly
 * gets instances only from results handed out by the assembly or from Failed.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CurveDataLib.Model;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    public class CableDimensioningResults
    {
        /// <summary>
        /// Settable, like CrossSectionInsideBeforeContactor, so callers can overwrite the inside
        /// cross-sections after the run; the outside values are get-only.
        /// </summary>
        public double CrossSectionInside { get; set; }

        public double CrossSectionOutside { get; }

        public double CrossSectionInsideBeforeContactor { get; set; }

        public bool Success { get; }

        public double MaximumPossibleLength { get; }

        /// <summary>
        /// Starts empty in both constructors; the getter exposes the mutable list itself.
        /// </summary>
        public IList<CurveFileModel> CurveData { get; } = new List<CurveFileModel>();

        public IkResultIec IkResult { get; }

        public CableDimCalculationStepSkipInfo SkipInfo { get; } = new CableDimCalculationStepSkipInfo();

        public  double CurrentCarryingCapacityInside { get; }

        public  double CurrentCarryingCapacityOutside { get; }

        public  double CurrentCarryingCapacityInsideBeforeContactor { get; }

        /// <summary>
        /// Each access creates a new instance through the private constructor: Success is false,
        /// every number is zero, CurveData and SkipInfo are empty, and IkResult is null because it
        /// has no initializer.
        /// </summary>
        public static CableDimensioningResults Failed => new CableDimensioningResults();

        public double RatedCurrent { get; }

        internal CableDimensioningResults(double crossSectionInside,
            double crossSectionOutside,
            double crossSectionInsideBeforeContactor,
            bool success,
            double maximumPossibleLength,
            IkResultIec ikResult,
            double currentCarryingCapacityInside,
            double currentCarryingCapacityOutside,
            double currentCarryingCapacityInsideBeforeContactor,
            CableDimCalculationStepSkipInfo skipInfo,
            double ratedCurrent)

        {
            CrossSectionInside = crossSectionInside;
            CrossSectionOutside = crossSectionOutside;
            CrossSectionInsideBeforeContactor = crossSectionInsideBeforeContactor;
            Success = success;
            MaximumPossibleLength = maximumPossibleLength;
            IkResult = ikResult;
            CurrentCarryingCapacityInside = currentCarryingCapacityInside;
            CurrentCarryingCapacityOutside = currentCarryingCapacityOutside;
            CurrentCarryingCapacityInsideBeforeContactor = currentCarryingCapacityInsideBeforeContactor;
            // Replaces the initializer's empty SkipInfo with the merged one passed by the
            // controller.
            SkipInfo = skipInfo;
            RatedCurrent = ratedCurrent;
        }

        private CableDimensioningResults()
        {          
        }
    }
}
