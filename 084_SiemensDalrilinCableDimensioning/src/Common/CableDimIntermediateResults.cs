/*
 * Collects per-section outcomes of a calculation, and the whole result counts as successful only
 * when every section does.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Common
{
    public class CableDimIntermediateResults
    {
        public IReadOnlyList<CableDimSectionResult> SectionResults { get; set; }
        /// <summary>
        /// All() returns true for an empty list and throws when SectionResults is null.
        /// </summary>
        public bool IsSuccess => SectionResults.All(result => result.IsSuccess);
    }
    public class CableDimSectionResult
    {
        public Section Section { get; set; }
        public CrossSectionToIzIec CrossSectionToIz { get; set; } // Jx from 60204-1 calculation
        public double CrossSectionReturnLine { get; set; }
        public CableDimCalculationStepSkipInfo SkipInfo { get; } = new CableDimCalculationStepSkipInfo();
        /// <summary>
        /// Starts true, and SetSuccessToFalse only ever lowers it, so a failed section stays
        /// failed.
        /// </summary>
        public bool IsSuccess { get; private set; } = true;
        public void SetSuccessToFalse() => IsSuccess = false;
    }
}
