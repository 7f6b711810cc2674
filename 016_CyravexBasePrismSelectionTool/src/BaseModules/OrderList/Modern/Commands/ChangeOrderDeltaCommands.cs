/*
 * Commands that add a signed amount to an order delta held in the solution graph. Each concrete
 * command looks up the existing delta by MLFB or network id, its owner and the EC string. It then
 * shifts the delta's Number, removes the delta when the sum reaches exactly zero, or creates a new
 * one through CreateDelta. ExecuteInternal wraps the resulting delta in a CommandResult whose
 * transaction context is tagged with OrderDeltaChanged.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Commands
{
	public abstract class ChangeOrderDeltaCommandBase : BusinessCommand
	{
		/// <summary>
		/// Action context string shared by CommandActionContext and every TransactionContext these
		/// commands build.
		/// </summary>
		protected const string OrderDeltaChanged = "SGA.OrderDeltaChanged";
		protected readonly int OrderDeltaNumber;
		protected readonly string EcString;

		/// <summary>
		/// ecString defaults to empty, and CreateDelta then leaves EcString unset on new deltas.
		/// </summary>
		protected ChangeOrderDeltaCommandBase(ISolutionGraph solutionGraph, int orderDeltaNumber, string ecString = "")
		{
			SolutionGraph = solutionGraph;
			OrderDeltaNumber = orderDeltaNumber;
			EcString = ecString;
		}

		protected override string CommandActionContext => OrderDeltaChanged;

		protected override void ActionAfterTransactionContextAction()
		{
		}

		protected override bool CanExecuteInternal(object parameter)
		{
			return true;
		}

		protected override bool CheckExecuteParameter(object parameter)
		{
			return true;
		}

		/// <summary>
		/// Builds a new delta that starts at the requested amount, with ProposedOrderQuantity 0 and
		/// IsOrder set: delta -2 gives Number -2. A zero amount still produces a delta, with Number
		/// 0.
		/// </summary>
		protected OrderDelta CreateDelta(string mlfb, int delta, string ecString)
		{
			var orderDelta = new OrderDelta(mlfb)
			{
				Number = delta,
				ProposedOrderQuantity = 0,
				IsOrder = true
			};
			if (!string.IsNullOrEmpty(ecString))
			{
				orderDelta.EcString = ecString;
			}

			return orderDelta;
		}
	}

	public class ChangeOrderDeltaForArticleCommand : ChangeOrderDeltaCommandBase
	{
		private readonly Article _article;

		public ChangeOrderDeltaForArticleCommand(ISolutionGraph solutionGraph, Article article, int orderDeltaNumber, string ecString = "") : base(solutionGraph, orderDeltaNumber, ecString)
		{
			_article = article;
		}

		/// <summary>
		/// The parameter picks the owner: an ArticleContainer directly, an OrderGrouping that wraps
		/// one, or a Device. Any other parameter leaves original null. Facts hold the resulting
		/// delta and the article with nulls dropped, so a removed delta leaves only the article.
		/// </summary>
		protected override CommandResult ExecuteInternal(object parameter)
		{
			OrderDelta original = null;
			switch (parameter)
			{
				case ArticleContainer articleContainer:
					original = SetOrderDeltaForArticleInContainer(_article, OrderDeltaNumber, articleContainer, EcString);
					break;
				case OrderGrouping grouping when grouping.IsOfType<ArticleContainer>():
					original = SetOrderDeltaForArticleInContainer(_article, OrderDeltaNumber, grouping.GetTypedContainer<ArticleContainer>(), EcString);
					break;
				case Device device:
					original = SetOrderDelta(_article, OrderDeltaNumber, device, EcString);
					break;
			}

			// Both messages carry the same delta, which is null when this step removed it.
			var transactionContext = new TransactionContext(OrderDeltaChanged, new OrderDeltaCreatedMessage(this, original), new OrderDeltaRemovedMessage(this, original));
			var result = new CommandResult
			{
				Facts = new[] { original, _article }.Where(x => null != x).ToArray(),
				TransactionContext = transactionContext
			};
			return result;
		}

		/// <summary>
		/// Adds delta to the device's existing delta for this article and EC string. Example:
		/// Number 3 with delta -3 sums to 0, so the delta is removed from the graph and null is
		/// returned, while delta -1 leaves Number 2. Only an exact zero removes it, so 3 with -5
		/// stays with Number -2. A missing delta is created and added to the device.
		/// </summary>
		internal OrderDelta SetOrderDelta(Article article, int delta, Device device, string ecString)
		{
			var orderDelta = OrderDeltaHelper.GetOrderDelta(SolutionGraph, article, device, ecString);
			if (null != orderDelta)
			{
				if (orderDelta.Number + delta == 0)
				{
					SolutionGraph.Remove(orderDelta);
					return null;
				}

				orderDelta.Number += delta;
			}
			else
			{
				var addedDelta = CreateDelta(article.Mlfb, delta, ecString);
				device.Add(addedDelta, SolutionGraph);
				return addedDelta;
			}

			return orderDelta;
		}

		/// <summary>
		/// Same rule as SetOrderDelta, but lookup, removal and insertion go through
		/// ArticleContainerHelper, so the delta is tied to the container instead of a device.
		/// </summary>
		internal OrderDelta SetOrderDeltaForArticleInContainer(Article article, int delta, ArticleContainer articleContainer, string ecString)
		{
			var orderDelta = OrderDeltaHelper.GetOrderDelta(SolutionGraph, article.Mlfb, articleContainer, ecString);
			if (null != orderDelta)
			{
				if (orderDelta.Number + delta == 0)
				{
					ArticleContainerHelper.RemoveOrderDelta(SolutionGraph, orderDelta);
					return null;
				}

				orderDelta.Number += delta;
			}
			else
			{
				var addedDelta = CreateDelta(article.Mlfb, delta, ecString);
				ArticleContainerHelper.AddOrderDelta(SolutionGraph, articleContainer, addedDelta);
				return addedDelta;
			}

			return orderDelta;
		}
	}

	public class ChangeOrderDeltaForDriveTrainCommand : ChangeOrderDeltaCommandBase
	{
		private readonly DriveTrain _driveTrain;

		public ChangeOrderDeltaForDriveTrainCommand(ISolutionGraph solutionGraph, DriveTrain driveTrain, int orderDeltaNumber, string ecString = "") : base(solutionGraph, orderDeltaNumber, ecString)
		{
			_driveTrain = driveTrain;
		}

		protected override CommandResult ExecuteInternal(object parameter)
		{
			var original = SetOrderDeltaForDriveTrain(_driveTrain, OrderDeltaNumber, EcString);

			var transactionContext = new TransactionContext(OrderDeltaChanged, new OrderDeltaCreatedMessage(this, original), new OrderDeltaRemovedMessage(this, original));
			var result = new CommandResult
			{
				Facts = new[] { original }.Where(x => null != x).ToArray(),
				TransactionContext = transactionContext
			};
			return result;
		}

		/// <summary>
		/// The network's Id takes the place of an MLFB, both as lookup key and as the new delta's
		/// Mlfb, and the delta is attached to the drive train's RealDevice. Unlike the article
		/// case, a created delta falls through to the shared return.
		/// </summary>
		private OrderDelta SetOrderDeltaForDriveTrain(DriveTrain driveTrain, int delta, string ecString)
		{
			var device = driveTrain.RealDevice;
			var orderDelta = OrderDeltaHelper.GetOrderDelta(SolutionGraph, driveTrain.Network.Id, device, ecString);
			if (null != orderDelta)
			{
				if ((orderDelta.Number + delta) == 0)
				{
					SolutionGraph.Remove(orderDelta);
					return null;
				}

				orderDelta.Number += delta;
			}
			else
			{
				orderDelta = CreateDelta(driveTrain.Network.Id, delta, ecString);
				device.Add(orderDelta, SolutionGraph);
			}

			return orderDelta;
		}
	}
}
