/*
 * Runs when the communication extension or selectivity module unit lists change. It clears every
 * consumer's selective hedging assignment whose stored id no longer matches a node in the model.
 * In web compatibility mode the first run is skipped, and ids are matched against composition node
 * tree ids instead of node Ids.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.SelectiveHedging
{
	internal class ResetSelectiveHedgingAssignmentByUnitRemoved : TriggeredAction
	{
		/// <summary>
		/// Set from the web compatibility flag and cleared after the first Execute, so only the
		/// first run in that mode is ignored.
		/// </summary>
		private bool _skipFirstExecution;
		private readonly bool _webCompatibilityMode;
		public ResetSelectiveHedgingAssignmentByUnitRemoved(ServiceWrapper serviceWrapper, bool webCompatibilityMode)
			: base(serviceWrapper)
		{
			_skipFirstExecution = webCompatibilityMode;
			_webCompatibilityMode = webCompatibilityMode;
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "CnxExtensionModules.Units";
				yield return "SelectivityModules.Units";
			}
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			if (_skipFirstExecution)
			{
				_skipFirstExecution = false;
				return;
			}
			
			var assignToPsuConsumers = StructureHelper.GetAllAssignToPsuConsumers(model);
			foreach (var consumer in assignToPsuConsumers)
			{
				var selectiveHedgingAssignmentOption = StructureHelper.GetSelectiveHedgingAssignmentOption(model, consumer);
				if (null == selectiveHedgingAssignmentOption)
				{
					continue;
				}

				if (!selectiveHedgingAssignmentOption.HasValue)
				{
					continue;
				}

				// The assignment is kept while its target still exists. Only references to removed
				// units are cleared.
				if (ModuleOptionExists(model, selectiveHedgingAssignmentOption.Value))
				{
					continue;
				}

				selectiveHedgingAssignmentOption.ClearValue();
			}
		}

		/// <summary>
		/// In web mode only composition nodes are searched, by TreeId. Otherwise every node in the
		/// model is searched, by Id.
		/// </summary>
		private bool ModuleOptionExists(IGraph model, string moduleOptionId)
		{
			if (_webCompatibilityMode)
			{
				return model.Nodes.OfType<UserSelectionConfiguratorComposition>().Any(x => x.TreeId == moduleOptionId);
			}
			return model.Nodes.Any(item => item.Id == moduleOptionId);
		}
	}
}
