/*
 * Triggered action that runs when ProtectionType changes and refreshes the IEC feeder-default
 * overload protection option. It takes the selected protection type and asks a new OptionsProvider
 * for the matching overload protections. The base class then sets these as available values and
 * picks a selection, with IsPrefered returning false for every id.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core.TriggeredActions
{
    internal class SetPossibleOverloadProtectionsIec : TriggeredActionBase
    {
        public override IEnumerable<string> Triggers
        {
            get { yield return "ProtectionType"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var options = new OptionsProvider();
            var overloadProtection = StructureHelper.GetFeederDefaultsIecOverloadProtectionOption(model);
            var overloadProtectionType = StructureHelper.GetFeederDefaultsIecProtectionTypeOption(model).Value;

            SetAvailableValuesAndSelectValue(overloadProtection, options.OverloadProtectionsIec(overloadProtectionType));
        }

        protected override bool IsPrefered(string id)
        {
            return false;
        }
    }
}
