/*
 * Read-only view of a rack that adds slot lookup to the article accessor it extends.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    class ReadOnlyRackAccessor : ReadOnlyArticleAccessor, IReadOnlyRack
    {
        private protected readonly Rack Rack;

        public ReadOnlyRackAccessor(IGraphAccessorServices graphServices, Rack rack)
            : base(graphServices, rack)
        {
            Rack = rack;
        }

        public IEnumerable<IReadOnlySlot> GetSlots()
        {
            // Lazy: the slots are read from the solution graph on enumeration, and each
            // enumeration wraps them in new slot accessors.
            return Rack.GetAllSlots(GraphServices.SolutionGraph).Select(x=>new ReadOnlySlotAccessor(GraphServices, x));
        }
    }
}
