/*
 * Reduces a collection of search service states to one combined state by testing a fixed priority
 * order, so the highest-priority state present in the list decides the result.
 */
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Common.UI.Backend.Controller
{
    public static class SearchServiceStateSumStateCalculator
    {
        public static SearchServiceState GetSumControllerState(IEnumerable<SearchServiceState> statelist)
        {
            // The input is enumerated once into a list, so each Any check below does not
            // re-enumerate it; a null statelist throws here.
            var items = statelist.ToList();

            // Priority runs __Uninitialized__, ServiceFailed, Pending, ServiceIsRunning,
            // ServiceSucceeded, Initial; for example {Initial, Pending, ServiceSucceeded} yields
            // Pending.
            if (items.Any(x => x == SearchServiceState.__Uninitialized__))
                return SearchServiceState.__Uninitialized__;

            if (items.Any(x => x == SearchServiceState.ServiceFailed))
                return SearchServiceState.ServiceFailed;

            if (items.Any(x => x == SearchServiceState.Pending))
                return SearchServiceState.Pending;

            if (items.Any(x => x == SearchServiceState.ServiceIsRunning))
                return SearchServiceState.ServiceIsRunning;

            if (items.Any(x => x == SearchServiceState.ServiceSucceeded))
                return SearchServiceState.ServiceSucceeded;

            if (items.Any(x => x == SearchServiceState.Initial))
                return SearchServiceState.Initial;

            // Reached for an empty list or when no item matches a checked state.
            return SearchServiceState.__Uninitialized__;
        }
    }
}
