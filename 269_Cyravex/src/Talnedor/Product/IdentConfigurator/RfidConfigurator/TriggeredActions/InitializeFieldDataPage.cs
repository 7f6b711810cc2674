/*
 * Prepares the field-data page when the RFID configurator starts. The given-data option receives
 * the fixed list of field-data targets, and the action then tries to select a value. IsPrefered
 * marks the target-speed entry as preferred and returns false for every other id.
 */
using System.Collections.Generic;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class InitializeFieldDataPage : IdentTriggeredActionBase
    {
        public InitializeFieldDataPage(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        protected override bool IsPrefered(string id)
        {
            // Only the exact target-speed id counts, using an ordinal, case-sensitive comparison.
            return id == "RfidConfigurator.FieldData.Target.Speed";
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                return "RfidConfigurator".Yield();
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var givenDataOption = RfidStructureHelper.GetGivenDataOption(model);
            SetAvailableValuesAndTrySelectValue(givenDataOption, RfidConstantLists.FieldDataTargets);
        }
    }
}
