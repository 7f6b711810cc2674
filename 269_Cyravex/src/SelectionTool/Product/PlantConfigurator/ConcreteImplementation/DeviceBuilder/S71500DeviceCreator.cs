/*
 * Places S7-1500 central modules, each with one front connector accessory, starting in the CPU
 * rack. When a module finds no slot, a new ET 200MP station is opened with a chosen interface
 * module, and the remaining modules continue there. Modules are ordered so those that cannot go
 * into an ET 200MP are placed first, while the CPU rack still has room.
 */
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
    internal class S71500DeviceCreator : DeviceCreator
    {
        public S71500DeviceCreator(ResultCalculatorBase resultCalculator, CompositionToProjectMapping compositionToProjectMapping, DeviceCollector deviceCollector)
            : base(resultCalculator, compositionToProjectMapping, deviceCollector) { }

        private bool CanBePluggedIntoEt200Mp(ModuleWithAccessories moduleWithAccessories)
        {
            // Used as the sort key in GetS71500Modules.
            return ServiceWrapper.IsAssignedToDeviceType(moduleWithAccessories.ModuleMlfb, "ET200_MP");
        }

        public override void CreateDevices(IResultWorker worker)
        {
            var maxSlotsPerRow = StructureHelper.GetSystemMaxWidth(Model);
            var project = GetProjectForControl();
            var centralModulesPage = UserSelectionStructureHelper.GetPage(Model, "CentralModules");

            var builder = CreateS71500Builder(maxSlotsPerRow, StructureHelper.GetCpuMlfbOption(Model).Value, project);
            // Resolved before any module is placed, so a missing interface module throws even when
            // no expansion station is needed.
            var et200MpImMlfb = GetEt200MpImMlfb();
            foreach (var moduleWithAccessories in GetS71500Modules(Model))
            {
                if (worker?.CancellationPending ?? false)
                {
                    return;
                }

                // The builder variable is replaced, so later modules go to the newest station and
                // earlier racks are never revisited; each overflow opens another station.
                if (!builder.AddModule(moduleWithAccessories.ModuleMlfb))
                {
                    var et200MpDeviceName = CreateDeviceName(project, "ET200_MP");
                    builder = CreateEt200MpBuilder(et200MpDeviceName, et200MpImMlfb, maxSlotsPerRow, project);

                    // If even an empty station rejects the module, the error is recorded and
                    // placement stops.
                    if (!builder.AddModule(moduleWithAccessories.ModuleMlfb))
                    {
                        AddErrorMessage("PlantConfigurator.ErrorMessage.NoSlotForModuleS71200");
                        return;
                    }
                }

                // Accessories go to whichever builder accepted the module.
                foreach (var accessoryMlfb in moduleWithAccessories.AccessoryMlfbs)
                {
                    builder.AddAccessory(accessoryMlfb);
                }
            }

            var cpuImPage = UserSelectionStructureHelper.GetPage(Model, "CpuIm");
            CreatePanel(centralModulesPage, project, cpuImPage);
        }

        private string GetEt200MpImMlfb()
        {
            var networkType = StructureHelper.GetSelectedNetworkType(Model);
            var availableIms = MlfbHelper.GetAvailableIms(Model, ServiceWrapper, "ET200_MP", networkType).ToList();

            if (!availableIms.Any())
            {
                throw new PlantConfiguratorException("Could not find a suitable Im.");
            }

            // A HighFeature interface module is preferred; otherwise the first available one is
            // used.
            return availableIms.FirstOrDefault(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, "HighFeature"))
                ?? availableIms.FirstOrDefault();
        }

        private IEnumerable<ModuleWithAccessories> GetS71500Modules(IGraph model)
        {
            var selectedFrontPlug = StructureHelper.GetSelectedCentralModulesFrontPlugArticleGroup(model);
            var centralModuleRowData = ModuleRowDataHelper.GetCentralModuleRowData(ServiceWrapper, model);
            var modulesWithAccessories = CreateModulesWithOneAccessory(centralModuleRowData, selectedFrontPlug, "FrontConnector");
            // OrderBy on a bool puts false before true and keeps the input order within each
            // group, so modules not assigned to ET200_MP fill the CPU rack first.
            return modulesWithAccessories.OrderBy(CanBePluggedIntoEt200Mp);
        }

    }
}
