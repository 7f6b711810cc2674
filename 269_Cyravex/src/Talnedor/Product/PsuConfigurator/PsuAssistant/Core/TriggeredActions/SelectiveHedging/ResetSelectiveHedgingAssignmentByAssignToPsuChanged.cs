/*
 * Reacts to consumers being taken off the power supply. Each changed option whose tree id contains
 * the assign-to-power-supply path, which is an optional bool and is now false, has its parent list
 * element's selective hedging assignment cleared. The constructor argument decides whether the
 * first Execute call is skipped.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.SelectiveHedging
{
	internal class ResetSelectiveHedgingAssignmentByAssignToPsuChanged : TriggeredAction
	{
		private bool _skipFirstExecution;

		public ResetSelectiveHedgingAssignmentByAssignToPsuChanged(ServiceWrapper serviceWrapper, bool skipFirstExecution)
			: base(serviceWrapper)
		{
			// When true, the first Execute call only resets this flag and returns. Every later
			// call does the work.
			_skipFirstExecution = skipFirstExecution;
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "Consumer.AssignToPsu";
			}
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			if (_skipFirstExecution)
			{
				_skipFirstExecution = false;
				return;
			}

			var assignToPsuOptions = changedOptions
				.Where(item => item.TreeId.Contains("Consumer.AssignToPsu"))
				.OfType<UserSelectionConfiguratorOptionalBool>()
				.Where(item => !item.Value);

			foreach (var assignToPsuOption in assignToPsuOptions)
			{
				var parent = model.GetParent<UserSelectionConfiguratorListElement>(assignToPsuOption);
				if (null == parent)
				{
					// This returns from the whole method, so any later changed options in the same
					// call are not processed.
					return;
				}

				var selectiveHedgingAssignmentOption = StructureHelper.GetSelectiveHedgingAssignmentOption(model, parent);
				if (null == selectiveHedgingAssignmentOption)
				{
					continue;
				}

				if (!selectiveHedgingAssignmentOption.HasValue)
				{
					continue;
				}

				selectiveHedgingAssignmentOption.ClearValue();
			}
		}
	}
}
