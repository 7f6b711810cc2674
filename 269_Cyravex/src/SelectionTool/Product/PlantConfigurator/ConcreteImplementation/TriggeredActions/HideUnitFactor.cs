/*
 * Reacts to changes of ConnectToUnit options by updating the visibility of the unit factor option
 * that belongs to the same unit.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class HideUnitFactor : TriggeredAction
    {
        public HideUnitFactor(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get { yield return "ConnectToUnit"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Only optional bool options are handled; changed options of any other type are
            // skipped by OfType.
            var changedConnectionOptions = changedOptions.OfType<UserSelectionConfiguratorOptionalBool>();
            foreach (var changedConnectionOption in changedConnectionOptions)
            {
                // True when the connection option is hidden, has no value or holds false; only a
                // visible option set to true yields false.
                var hideUnitFactor = !changedConnectionOption.Visible || !changedConnectionOption.HasValue || !changedConnectionOption.Value;
                var unit = StructureHelper.GetUnitFromOption(model, changedConnectionOption);
                var unitFactorOption = StructureHelper.GetUnitFactorOption(model, unit);
                unitFactorOption.Visible = hideUnitFactor;
            }
        }
    }
}
