/*
 * Supplies the product-specific rules the selection engine applies when options are cleared and
 * when load-feeder list entries are created. Cleared numeric options fall back to their minimum.
 * The infeed-side string option is reset to a fixed left/right choice with left selected, and all
 * other strings are emptied. Only the list named "InfeedSystem.LoadFeeders" is accepted: it gets a
 * LoadFeederViewModel and a fixed set of options per element, and any other list name throws.
 */
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.ViewModels;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection
{
	internal class DalrilinInfeedModelInitializer : ModelInitializer
	{
		public override void ClearOptionalDouble(UserSelectionConfiguratorOptionalDouble element)
		{
			// Clearing sets MinValue rather than leaving the option empty, so a cleared double
			// still holds a number inside its range. For example, a range starting at 0 clears to
			// 0.
			element.Value = element.MinValue;
		}

		protected override void ClearOptionalInt(UserSelectionConfiguratorOptionalInt option)
		{
			option.Value = option.MinValue;
		}

		protected override void ClearOptionalString(UserSelectionConfiguratorOptionalString option)
		{
			if (option.Name == "InfeedSystem.InfeedSide")
			{
				// The available values are replaced on every clear, so any list set earlier is
				// dropped. The value is then set to the first of the two entries.
				option.AvailableValues = new ScalarTypeList<string>(new[]
				{
					"DalrilinInfeedConfigurator.InfeedSystem.InfeedSide.Left",
					"DalrilinInfeedConfigurator.InfeedSystem.InfeedSide.Right",
				});
				option.Value = "DalrilinInfeedConfigurator.InfeedSystem.InfeedSide.Left";
			}
			else
			{
				// Every string option other than the infeed side is emptied through the option's
				// own ClearValue.
				option.ClearValue();
			}
		}

		public override ListElementViewModel CreateNewListElementViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel)
		{
			// The parent is looked up through the core, so the element must already belong to a
			// list the core knows.
			UserSelectionConfiguratorList parentList = core.GetParentList(listElementModel);
			if (parentList.Name == "InfeedSystem.LoadFeeders")
			{
				return new LoadFeederViewModel(core, listElementModel);
			}

			// Only the load-feeder list is handled, matching InitializeListElement, which accepts
			// the same single name and throws for any other.
			throw new System.ArgumentOutOfRangeException(parentList.Name, "Tried to create list element for unknown list type.");
		}

		public override void InitializeListElement(Graph.IGraph model, UserSelectionConfiguratorList list, UserSelectionConfiguratorListElement element)
		{
			if (list.Name == "InfeedSystem.LoadFeeders")
			{
				InitializeLoadFeederListElement(model, element);
				return;
			}

			throw new System.ArgumentOutOfRangeException(list.Name, "Tried to create list element for unknown list type.");
		}

		/// <summary>
		/// Each load-feeder element gets two string options, eight bool options and a slot count
		/// limited to 0..int.MaxValue. BusinessObject, DisplayName, SlotCount and
		/// UsableWithContactorBase are flagged internal. The other options keep the helper's
		/// default flag.
		/// </summary>
		private void InitializeLoadFeederListElement(Graph.IGraph model, UserSelectionConfiguratorListElement element)
		{
			MakeInternal(UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "LoadFeeder.BusinessObject", element, this, false));
			MakeInternal(UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "LoadFeeder.DisplayName", element, this, false));
			UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "LoadFeeder.HasLinkModule", element, this, false);
			UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "LoadFeeder.IsSinglePole", element, this, false);
			UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "LoadFeeder.IsAssignable", element, this, false);
			UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "LoadFeeder.IsAssigned", element, this, false);
			UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "LoadFeeder.SeparateLayout", element, this, false);
			UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "LoadFeeder.Derating80Percent", element, this, false);
			UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "LoadFeeder.HasIntegratedLinkModule", element, this, false);
			MakeInternal(UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "LoadFeeder.SlotCount", element, this, 0, int.MaxValue, false));
			MakeInternal(UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "LoadFeeder.UsableWithContactorBase", element, this, false));
		}

		/// <summary>
		/// Only sets the IsInternal flag on the option returned by the helper call that is passed
		/// in.
		/// </summary>
		private static void MakeInternal(UserSelectionConfiguratorOptionalValueBase option)
		{
			option.IsInternal = true;
		}
	}
}
