/*
 * Turns each outside decentral unit that is not tied to another unit into ET 200Pro devices, once
 * per copy set by the unit factor. CreateDevices filters units and checks cancellation. The worker
 * overload creates a project per copy and resets the networking group id afterwards. The project
 * overload fills builders that carry an IM, starting a new one on overflow. It then creates the
 * panel using the IM of the matching outside unit and IM pair.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
    using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
    using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;

    internal class Et200ProDeviceCreator : DeviceCreator
    {
        public Et200ProDeviceCreator(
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

                // Units whose connect-to option is visible and set are skipped; all others are
                // built here.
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
            // A factor of 2 yields projects for indexes 0 and 1 with identical contents; 0 or less
            // yields none.
            for (var unitIndex = 0; unitIndex < selectedUnitFactor; unitIndex++)
            {
                if ((worker != null) && worker.CancellationPending)
                {
                    return;
                }

                var parent = CreateProjectForUnit(unit, unitIndex, selectedUnitFactor);
                CreateDevicesForUnit(unit, parent);
                ResetNetworkingGroupId();
            }
        }

        private void CreateDevicesForUnit(UserSelectionConfiguratorListElement unit, Project parent)
        {
            var modules = ModuleRowDataHelper.GetModuleRowDataForUnit(ServiceWrapper, Model, unit).ToList();
            var builder = CreateEt200ProBuilderWithIm(unit, parent);

            foreach (var moduleRowData in modules)
            {
                // Each row is expanded to ModuleCount single AddModule calls with the same order
                // number.
                foreach (var mlfb in Enumerable.Repeat(moduleRowData.Mlfb, moduleRowData.ModuleCount))
                {
                    // A rejected module starts a new builder, and with it a new device. A second
                    // rejection on that empty builder throws and ends the run.
                    if (!builder.AddModule(mlfb))
                    {
                        builder = CreateEt200ProBuilderWithIm(unit, parent);
                        if (!builder.AddModule(mlfb))
                        {
                            throw new PlantConfiguratorException("Could not add module to newly created ET 200Pro device: " + mlfb);
                        }
                    }
                }
            }

            // First throws InvalidOperationException if no outside pair matches this unit. The
            // match uses ==, which is reference equality unless the element type overloads it.
            var unitImPair = StructureHelper.GetUnitImPairsOutside(Model).First(pair => pair.Unit == unit);
            CreatePanel(unit, parent, unitImPair.Im);
        }
    }
}
