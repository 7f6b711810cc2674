/*
 * Triggered action that runs when the ConstructionType option changes and refreshes the UL
 * feeder-default overload protection option. It reads the current construction type, asks a new
 * OptionsProvider for the overload protections allowed for it, and hands that list to the base
 * class, which sets the available values and the selection. IsPrefered returns false for every id.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core.TriggeredActions
{
    internal class SetFeederOverloadProtectionUl : TriggeredActionBase
    {
        public override IEnumerable<string> Triggers
        {
            get { yield return "ConstructionType"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var constructionTypeOption = StructureHelper.GetFeederDefaultsUlConstructionTypeOption(model);
            var overloadProtectionOption = StructureHelper.GetFeederDefaultsUlOverloadProtectionOption(model);

            string constructionType = constructionTypeOption.GetValueOrDefault();

            var possibleOverloadProtections = new OptionsProvider().OverloadProtectionsUl(constructionType);

            SetAvailableValuesAndSelectValue(overloadProtectionOption, possibleOverloadProtections);
        }

        protected override bool IsPrefered(string id)
        {
            return false;
        }
    }
}
