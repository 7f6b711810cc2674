/*
 * Shows the base unit optimization option only while the inside periphery option holds the ET200SP
 * system value. This is re-evaluated on every "Periphery" change.
 */
using System.Collections.Generic;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

#nullable enable

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class ShowBaseUnitOptimization : TriggeredAction
    {
        public ShowBaseUnitOptimization(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers => "Periphery".Yield();

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var baseUnitOptimizationOption = StructureHelper.GetBaseUnitOptimizationOption(model);
            // Visible is assigned on every run, both true and false, so choosing another inside
            // system hides the option again.
            baseUnitOptimizationOption.Visible = Show(model);
        }

        private static bool Show(IGraph model)
        {
            return StructureHelper.GetPeripheryInsideOption(model).ValueIsEqualTo("PlantConfigurator.System.ET200SP");
        }
    }
}
