/*
 * Keeps the power supply's consumers-unit list in step with the selected power supply whenever
 * that selection changes. Execute stops when there is no article number or no list option, then
 * asks the 24 V calculation service how many network interfaces the article needs. At one or
 * fewer, ClearPsuConsumersUnits removes the units and first clears every consumer assignment that
 * points at a removed unit. Otherwise an existing first unit gets the new article number, or one
 * unit is created and then initialized with it. UpdateArticleNumber is the single place where the
 * article number is written.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.SelectiveHedging
{
	internal class CreateUnitByOutputsCount : TriggeredAction
	{
		private readonly IModelInitializer _modelInitializer;

		public CreateUnitByOutputsCount(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
			: base(serviceWrapper)
		{
			_modelInitializer = modelInitializer;
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "SelectedPowerSupply";
			}
		}

		private void ClearPsuConsumersUnits(IGraph model, UserSelectionConfiguratorList psuConsumersUnitsOption)
		{
			// The ordered children are copied with ToList, so the loop runs over a fixed list
			// while RemoveListElement changes the list.
			foreach (var psuConsumersUnit in UserSelectionConfiguratorListHelper.GetOrderedChildren(model, psuConsumersUnitsOption).ToList())
			{
				var moduleOption = StructureHelper.GetSelectiveHedgingModuleOption(model, psuConsumersUnit);
				// A unit without a selective hedging module option is skipped entirely, so it also
				// stays in the list.
				if (null == moduleOption)
				{
					continue;
				}

				// The consumers are fetched again for each unit, because assignments cleared for
				// an earlier unit must not affect the next one.
				var consumers = StructureHelper.GetAllAssignToPsuConsumers(model);
				foreach (var consumer in consumers)
				{
					var consumerModuleOption = StructureHelper.GetSelectiveHedgingAssignmentOption(model, consumer);
					if (null == consumerModuleOption || !consumerModuleOption.HasValue)
					{
						continue;
					}

					// Only assignments whose value equals this unit's module option Id are
					// cleared, so assignments to other units survive.
					if (consumerModuleOption.Value != moduleOption.Id) continue;
					consumerModuleOption.ClearValue();
				}

				// The unit is removed only after its assignments are cleared, so no consumer is
				// left pointing at a module option that no longer exists.
				UserSelectionConfiguratorListHelper.RemoveListElement(model, psuConsumersUnitsOption, psuConsumersUnit);
			}
		}

		public override void Execute(IGraph model,
			IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			var psuArticleNumber = StructureHelper.GetSelectedPowerSupply(model);
			if (string.IsNullOrEmpty(psuArticleNumber))
			{
				return;
			}
			var psuConsumersUnitsOption = StructureHelper.GetPsuConsumersUnitsOption(model);
			if (null == psuConsumersUnitsOption)
			{
				return;
			}

			var communicationExtensionCount = ServiceWrapper.Dc24VoltCalculationService
				.NumberOfNetworkInterfacesNeededForArticle(psuArticleNumber, "Dc24VoltPowerSupply");
			if (communicationExtensionCount <= 1) // 0 -> PSU ohne Feldbusschnittstelle, 1 -> PSU mit RJ45-Buchse (in älteren Geräten kommt Feldbus in Extension), ab 2 -> erst echte Extensions
			{
				// Both 0 and 1 lead here, so every unit is removed and the method ends without
				// creating a new one.
				ClearPsuConsumersUnits(model, psuConsumersUnitsOption);
				return;
			}


			// When units already exist, only the first ordered child gets the new article number.
			// The count is not changed, so any further elements stay as they are.
			if (psuConsumersUnitsOption.Count > 0)
			{
				var selectivityModulesUnit = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, psuConsumersUnitsOption).FirstOrDefault();
				UpdateArticleNumber(model, selectivityModulesUnit, psuArticleNumber);
				return;
			}
			// The list is grown to exactly one element through the model initializer. The new
			// element is then read back as the first ordered child.
			UserSelectionConfiguratorListHelper.UpdateCount(model, psuConsumersUnitsOption, 1, _modelInitializer);
			var psuConsumersUnit = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, psuConsumersUnitsOption).FirstOrDefault();
			InitializePsuConsumersUnit(model, psuConsumersUnit, psuArticleNumber);
		}

		/// <summary>
		/// Returns silently on a null model or unit, and otherwise delegates to
		/// UpdateArticleNumber.
		/// </summary>
		private void InitializePsuConsumersUnit(IGraph model, UserSelectionConfiguratorListElement psuConsumersUnit, string psuArticleNumber)
		{
			if (null == model)
			{
				return;
			}

			if (null == psuConsumersUnit)
			{
				return;
			}

			UpdateArticleNumber(model, psuConsumersUnit, psuArticleNumber);
		}

		private static void UpdateArticleNumber(IGraph model, UserSelectionConfiguratorListElement psuConsumersUnit, string psuArticleNumber)
		{
			var articleNumberOption = StructureHelper.GetArticleNumberOption(model, psuConsumersUnit);
			// The value is assigned only when it differs, so setting an equal article number
			// leaves the option untouched.
			if (!articleNumberOption.ValueIsEqualTo(psuArticleNumber))
			{
				articleNumberOption.Value = psuArticleNumber;
			}
		}
	}
}
