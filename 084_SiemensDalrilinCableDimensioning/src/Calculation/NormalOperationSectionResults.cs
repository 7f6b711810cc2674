/*
 * Pairs a section with its list of normal-operation cross-section/Iz candidates; the controller
 * tests the first entry and removes it on failure.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CableDimensioning.Common;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    public class NormalOperationSectionResults
    {
        public Section Section { get; set; }

        public IList<CrossSectionToIzIec> CrosssectionResults { get; }

        public NormalOperationSectionResults(Section section, IList<CrossSectionToIzIec> crosssectionResults)
        {
            Section = section;
            CrosssectionResults = crosssectionResults;
        }
    }
}
