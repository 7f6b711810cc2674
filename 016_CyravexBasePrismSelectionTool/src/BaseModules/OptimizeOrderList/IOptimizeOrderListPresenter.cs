/*
 * Exposes a presenter's optimized order items and lets callers apply the selected optimizations,
 * refresh the presenter or reset it.
 */
using System.Collections.Generic;

using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList
{
    public interface IOptimizeOrderListPresenter
    {
        IList<OrderListItem> OptimizedOrderItems { get; }

        void ExecuteSelectedOptimizations();

        void Refresh();

        void Reset();
    }
}
