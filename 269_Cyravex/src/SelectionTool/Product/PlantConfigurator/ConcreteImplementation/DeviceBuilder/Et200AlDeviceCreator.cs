/*
 * Turns each outside decentral unit that is not tied to another unit into ET 200AL devices, once
 * for every copy the unit factor asks for. CreateDevices filters the units and checks for
 * cancellation. The worker overload makes one project per copy and resets the networking group id
 * after each copy. The project overload feeds modules into builders that carry an IM, then adds
 * the panel.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
    using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
    using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;

    internal class Et200AlDeviceCreator : DeviceCreator
    {
        public Et200AlDeviceCreator(
            ResultCalculatorBase resultCalculator,
            CompositionToProjectMapping compositionToProjectMapping,
            DeviceCollector deviceCollector)
            : base(resultCalculator, compositionToProjectMapping, deviceCollector)
        {
        }

        public override void CreateDevices(IResultWorker worker)
        {
            var units = StructureHelper.GetAllUnits(Model, "DecentralModulesOutside");
            foreach (var unit in units)
            {
                if ((worker != null) && worker.CancellationPending)
                {
                    return;
                }

                // A unit is skipped only when its connect-to option is both visible and set; a
                // hidden or empty option means the unit gets its own devices here.
                var unitToConnectToOption = StructureHelper.GetUnitToConnectToOption(Model, unit);
                if (!unitToConnectToOption.Visible || !unitToConnectToOption.HasValue)
                {
                    CreateDevicesForUnit(unit, worker);
                }
            }
        }

        private void CreateDevicesForUnit(UserSelectionConfiguratorListElement unit, IResultWorker worker)
        {
            var selectedUnitFactor = StructureHelper.GetSelectedUnitFactor(Model, unit);
            // With a factor of 3 this creates projects for indexes 0, 1 and 2, each filled with
            // the same modules; a factor of 0 creates none.
            for (var unitIndex = 0; unitIndex < selectedUnitFactor; unitIndex++)
            {
                if ((worker != null) && worker.CancellationPending)
                {
                    return;
                }

                var parent = CreateProjectForUnit(unit, unitIndex, selectedUnitFactor);
                CreateDevicesForUnit(unit, parent);
                // Runs after each copy's devices and panel exist and before the next project is
                // created.
                ResetNetworkingGroupId();
            }
        }

        private void CreateDevicesForUnit(UserSelectionConfiguratorListElement unit, Project parent)
        {
            var modules = ModuleRowDataHelper.GetModuleRowDataForUnit(ServiceWrapper, Model, unit).ToList();
            var builder = CreateEt200AlBuilderWithIm(unit, parent);

            foreach (var moduleRowData in modules)
            {
                // A row with ModuleCount 3 becomes three AddModule calls with the same order
                // number; a count of 0 adds nothing, and a negative count makes Enumerable.Repeat
                // throw ArgumentOutOfRangeException.
                foreach (var mlfb in Enumerable.Repeat(moduleRowData.Mlfb, moduleRowData.ModuleCount))
                {
                    // A module the current builder rejects goes to a fresh builder with its own
                    // IM. The method throws only if even that new builder refuses it, so a module
                    // that can never fit stops the whole run.
                    if (!builder.AddModule(mlfb))
                    {
                        builder = CreateEt200AlBuilderWithIm(unit, parent);
                        if (!builder.AddModule(mlfb))
                        {
                            throw new PlantConfiguratorException("Could not add module to newly created ET 200AL device: " + mlfb);
                        }
                    }
                }
            }

            // The unit is passed in both unit positions of the panel call.
            CreatePanel(unit, parent, unit);
        }
    }
}
