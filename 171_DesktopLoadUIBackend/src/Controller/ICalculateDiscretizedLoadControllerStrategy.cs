/*
 * Discretized-load variant of the controller strategy that adds StateChanged and State, so callers
 * can follow the search service's state.
 */
using System;
using Desktop.Common.UI.Backend.Controller;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;

namespace Desktop.Load.UI.Backend.Controller
{
    public interface ICalculateDiscretizedLoadControllerStrategy : IControllerStrategyWithResult<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult>
    {
        event EventHandler StateChanged;

        SearchServiceState State { get; }
    }
}
