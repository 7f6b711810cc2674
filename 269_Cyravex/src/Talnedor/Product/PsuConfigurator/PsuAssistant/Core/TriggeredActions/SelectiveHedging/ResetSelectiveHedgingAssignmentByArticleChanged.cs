/*
 * Runs when a module consumers unit's article number changes. It clears each consumer's selective
 * hedging assignment whose referenced module is no longer found among the selective hedging units
 * with a set article number. In web compatibility mode the first run is ignored, and module
 * identity is compared through a tree path instead of the node Id.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.SelectiveHedging
{
	internal class ResetSelectiveHedgingAssignmentByArticleChanged : TriggeredAction
	{
		/// <summary>
		/// A one-shot flag: it is true only in web compatibility mode and is reset after the first
		/// Execute, so only that first run is skipped.
		/// </summary>
		private bool _skipFirstExecution;
		private readonly bool _webCompatibilityMode;
		public ResetSelectiveHedgingAssignmentByArticleChanged(ServiceWrapper serviceWrapper, bool webCompatibilityMode)
			: base(serviceWrapper)
		{
			_skipFirstExecution = webCompatibilityMode;
			_webCompatibilityMode = webCompatibilityMode;
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "ModuleConsumersUnit.ArticleNumber";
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

				// Assignments that still match an existing module are kept. Only dangling ones are
				// cleared.
				if (ModuleOptionExists(model, selectiveHedgingAssignmentOption.Value))
				{
					continue;
				}

				selectiveHedgingAssignmentOption.ClearValue();
			}
		}

		/// <summary>
		/// Collects the article number options of every ordered child of every selective hedging
		/// unit, and counts only options that have a value.
		/// </summary>
		private bool ModuleOptionExists(IGraph model, string moduleOptionId)
		{
			var unitArticleNumberOptions = StructureHelper.GetSelectiveHedgingUnits(model)
				.SelectMany(option => UserSelectionConfiguratorListHelper.GetOrderedChildren(model, option))
				.ToList()
				.Select(unit => StructureHelper.GetArticleNumberOption(model, unit));
			
			if (_webCompatibilityMode)
			{
				// The tree id is turned into the module path by removing "." plus the option name.
				// For example, TreeId "A.B.N" with Name "N" gives "A.B", which is then compared
				// with the stored assignment.
				return unitArticleNumberOptions
				    .Any(module => module.HasValue && module.TreeId.Replace(@"." + module.Name, string.Empty) == moduleOptionId);
			}
				
			return unitArticleNumberOptions.Any(module => module.HasValue && module.Id == moduleOptionId);
		}
	}
}
