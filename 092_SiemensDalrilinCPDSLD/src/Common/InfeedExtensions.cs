/*
 * Collects, in input order, the non-null LoadFeederGroup of each view model that is a
 * SingleLineDiagramBaseViewModel; other view model types are skipped.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.SLD.Common
{
    public static class InfeedExtensions
    {
        public static IList<IReadOnlyGroup> GetLoadFeederGroups(this IEnumerable<ISldViewModel> sldList)
        {
            return sldList.OfType<SingleLineDiagramBaseViewModel>().Where(x => x.LoadFeederGroup != null)
                .Select(x => x.LoadFeederGroup).ToList();
        }
    }
}
