/*
 * Applies a count change for one Mlfb to the solution graph and reports it as a transactional
 * command result. ExecuteInternal adjusts or creates the order delta in the "OrderCountChanges"
 * container. It then builds a transaction context that pairs a created message with a removed
 * message for that delta. The result holds the delta as its only fact, or no facts when the change
 * cancelled the delta out.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Transaction;
using System.Linq;
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Commands;

public class ChangeOrderDeltaForMlfbCommand : ChangeOrderDeltaCommandBase
{
    private readonly Mlfb _mlfb;

    public ChangeOrderDeltaForMlfbCommand(ISolutionGraph solutionGraph, Mlfb mlfb, int orderDeltaNumber, string ecString="")
        : base(solutionGraph, orderDeltaNumber, ecString)
    {
        _mlfb = mlfb;
    }

    protected override CommandResult ExecuteInternal(object parameter)
    {
        var orderDelta = SetOrderDeltaForArticleInContainer(_mlfb, OrderDeltaNumber, EcString);
        var context = new TransactionContext(
            OrderDeltaChanged,
            new OrderDeltaCreatedMessage(this, orderDelta),
            new OrderDeltaRemovedMessage(this, orderDelta)
        );

        var result = new CommandResult
        {
            Facts = new[]
            {
                orderDelta
            }.Where(x => x != null).ToArray(),
            TransactionContext = context,
        };

        return result;
    }

    private OrderDelta SetOrderDeltaForArticleInContainer(Mlfb mlfb, int delta, string ecString)
    {
        var container = SolutionGraph.GetArticleContainer("OrderCountChanges");

        // The container is created and added to the solution on first use, so later calls find it
        // by name.
        if (null == container)
        {
            container = new ArticleContainer("OrderCountChanges");
            SolutionGraph.GetSolution().Add(container, SolutionGraph);
        }

        var orderDelta = OrderDeltaHelper.GetOrderDelta(SolutionGraph, mlfb.OrderNumber, container, ecString);

        if (orderDelta != null)
        {
            // A delta that would sum to zero is removed instead of being kept at zero; for
            // example, an existing 3 with a delta of -3 is removed and null is returned.
            if (orderDelta.Number + delta == 0)
            {
                SolutionGraph.RemoveOrderDelta(orderDelta);
                return null;
            }

            // Otherwise the existing object is updated in place; for example, 2 with a delta of +1
            // becomes 3 and is returned.
            orderDelta.Number += delta;
        }
        else
        {
            // When no delta matches this order number and ecString, a new one starts at the given
            // delta.
            var orderDeltaForMlfb = CreateDelta(mlfb.OrderNumber, delta, ecString);
            SolutionGraph.AddOrderDelta(container, orderDeltaForMlfb);
            return orderDeltaForMlfb;
        }

        return orderDelta;
    }
}
