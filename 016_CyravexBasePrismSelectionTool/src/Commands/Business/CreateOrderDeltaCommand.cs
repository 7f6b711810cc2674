/*
 * Creates one order delta for an MLFB and attaches it to the target, which must be an article
 * container or a device. CheckExecuteParameter requires both the target and the MLFB.
 * ExecuteInternal then copies optional properties, applies the optional order flag and number, and
 * updates the target's last write time. It returns the new delta as the fact, with create and
 * remove messages for it.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
	public class CreateOrderDeltaCommand : BusinessCommand
	{
		public const string OrderDeltaCreateText = "SGA.OrderDeltaCreate";
		protected override string CommandActionContext => $"create order Delta for Article '{Mlfb}' on Target (Device/Solution) '{Target.Name}'";

		/// <summary>
		/// A null value leaves the new delta's IsOrder at whatever the factory set; Number below
		/// works the same way.
		/// </summary>
		public bool? IsOrder { get; set; }

		public string? Mlfb { get; set; }

		public int? Number { get; set; }

		public IIdentifiableKeyValueContainer<string, string, object>? Properties { get; set; }

		public Identifiable Target { get; set; } = null!;

		protected override void ActionAfterTransactionContextAction() { }

		protected override bool CanExecuteInternal(object? parameter) => true;

		protected override bool CheckExecuteParameter(object? parameter)
		{
			if (Target == null)
			{
				throw new CommandException("Device/Solution not set as command property");
			}

			if (string.IsNullOrEmpty(Mlfb))
			{
				throw new CommandException("mlfb not set as command property");
			}

			return true;
		}

		protected override CommandResult ExecuteInternal(object? parameter)
		{
			// The delta is created before the target type is checked, so an unsupported target
			// throws after creation.
			var newOrderDelta = SolutionFactory.CreateOrderDelta(Mlfb!);

			// ArticleContainer is tested before Device.
			if (Target is ArticleContainer articleContainer)
			{
				OrderDeltaHelper.AddTo(SolutionGraph, newOrderDelta, articleContainer);
			}
			else if (Target is Device device)
			{
				OrderDeltaHelper.AddTo(SolutionGraph, newOrderDelta, device);
			}
			else
			{
				throw new CommandException("target of orderdelta is not a device or a solution.");
			}

			if (Properties is not null)
			{
				// "Id" and "Type" are skipped; every other key is added to the new delta.
				foreach (var item in Properties.GetPropertyDictionary().Where(n => n.Key != "Id" && n.Key != "Type"))
				{
					newOrderDelta.AddProperty(item.Key, item.Value);
				}
			}

			if (IsOrder != null)
			{
				newOrderDelta.IsOrder = (bool)IsOrder;
			}

			// Number is applied after IsOrder, so a number of 0 overrides it: IsOrder true with
			// Number 0 ends with IsOrder false.
			if (Number != null)
			{
				newOrderDelta.Number = (int)Number;
				if (newOrderDelta.Number == 0)
				{
					newOrderDelta.IsOrder = false;
				}
			}

			BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, Target);

			var orderDeltas = new[] { newOrderDelta };
			var createMessage = new OrderDeltaCreatedMessage(this, newOrderDelta);
			var removeMessage = new OrderDeltaRemovedMessage(this, newOrderDelta);
			var transactionContext = new TransactionContext(OrderDeltaCreateText, createMessage, removeMessage);
			// The only fact is the new order delta, not the target.
			return new CommandResult { Facts = orderDeltas, TransactionContext = transactionContext };
		}
	}
}
