/*
 * Renumbers racks from 0: extender racks first, in their current position order, then the other
 * racks continuing the count.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    /// <summary>
    /// Base class for auto rules to extend devices.<para/>
    /// </summary>
    public class BaseExtenderAutoRule : BaseDeviceAutoRule
    {
        protected void SetExtendersRackPostion(ISolutionGraph solutionGraph, IEnumerable<Rack> extenderRacks, IEnumerable<Rack> otherRacks)
        {
            var number = 0;
            // Example: extenders at positions 5 and 2 and another rack at 1 become 0 (was 2), 1
            // (was 5) and 2 (was 1).
            foreach (var rack in extenderRacks.OrderBy(rack => rack.GetPosition(solutionGraph)))
            {
                rack.SetRackPosition(number, solutionGraph);
                number++;
            }

            foreach (var rack in otherRacks.OrderBy(rack => rack.GetPosition(solutionGraph)))
            {
                rack.SetRackPosition(number, solutionGraph);
                number++;
            }
        }
    }
}
