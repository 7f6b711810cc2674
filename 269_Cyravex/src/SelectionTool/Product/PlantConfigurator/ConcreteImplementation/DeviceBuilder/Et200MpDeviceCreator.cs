/*
 * Builds ET 200MP devices for every inside unit and IM pair, once for each copy set by the unit
 * factor. For each copy it creates a project and a builder sized by the unit's maximum width and
 * headed by the IM order number. It adds a memory card when that option is shown and set. Each
 * module is added together with its accessories, and a new builder is started when a module no
 * longer fits. After the modules, the copy gets a panel for the IM and a networking group id
 * reset. Cancellation is checked per pair and per module.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Graph;
    using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
    using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
    using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;

    internal class Et200MpDeviceCreator : DeviceCreator
    {
        public Et200MpDeviceCreator(
            ResultCalculatorBase resultCalculator,
            CompositionToProjectMapping compositionToProjectMapping,
            DeviceCollector deviceCollector)
            : base(resultCalculator, compositionToProjectMapping, deviceCollector)
        {
        }

        /// <summary>
        /// The memory card is added only when the option has a value and is visible. Every builder
        /// made for the pair goes through here, so each overflow device gets its own card too.
        /// </summary>
        private void AddMemoryCardIfNecessary(UnitImPair unitImPair, BuilderBase builder)
        {
            var memoryCardOption = StructureHelper.GetPeripheryMemoryCardMlfbOption(Model, unitImPair.Im);
            if (memoryCardOption.HasValue && memoryCardOption.Visible)
            {
                builder.AddAccessory(memoryCardOption.Value);
            }
        }

        public override void CreateDevices(IResultWorker worker)
        {
            var unitImPairs = StructureHelper.GetUnitImPairsInside(Model);
            foreach (var unitImPair in unitImPairs)
            {
                if ((worker != null) && worker.CancellationPending)
                {
                    return;
                }

                CreateDevicesForEt200MpUnit(unitImPair, worker);
            }
        }

        private void CreateDevicesForEt200MpUnit(UnitImPair unitImPair, IResultWorker worker)
        {
            var unitFactor = StructureHelper.GetSelectedUnitFactor(Model, unitImPair.Unit);
            // The module list is built once and reused for every copy, so all copies of a unit
            // receive the same modules in the same order.
            var modules = GetEt200MpUnitModules(Model, unitImPair.Unit).ToList();

            for (var i = 0; i < unitFactor; i++)
            {
                var parent = CreateProjectForUnit(unitImPair.Unit, i, unitFactor);
                var builder = CreateEt200MpBuilder(unitImPair, parent);

                foreach (var module in modules)
                {
                    // Cancelling mid-copy returns before the panel is created and before the group
                    // id is reset for the partly filled project.
                    if ((worker != null) && worker.CancellationPending)
                    {
                        return;
                    }

                    // On rejection, a fresh builder with its own IM and memory card takes the
                    // module. The method throws only if an empty builder refuses it as well.
                    if (!builder.AddModule(module.ModuleMlfb))
                    {
                        builder = CreateEt200MpBuilder(unitImPair, parent);
                        if (!builder.AddModule(module.ModuleMlfb))
                        {
                            throw new PlantConfiguratorException("Could not add module to newly created ET 200MP device: " + module.ModuleMlfb);
                        }
                    }

                    // These run after the module is placed, so the accessories land on whichever
                    // builder accepted it, including one created just above.
                    foreach (var accessory in module.AccessoryMlfbs)
                    {
                        builder.AddAccessory(accessory);
                    }
                }

                CreatePanel(unitImPair.Unit, parent, unitImPair.Im);
                ResetNetworkingGroupId();
            }
        }

        private BuilderBase CreateEt200MpBuilder(UnitImPair unitImPair, Project parent)
        {
            var deviceName = CreateDeviceName(parent, "ET200_MP");
            // The width option and the IM option are read through Value directly. This differs
            // from the memory card option, which is checked with HasValue and Visible first.
            var maxWidth = StructureHelper.GetUnitMaxWidthOption(Model, unitImPair.Unit).Value;
            var imMlfb = StructureHelper.GetImMlfbOption(Model, unitImPair.Im).Value;
            var builder = CreateEt200MpBuilder(deviceName, imMlfb, maxWidth, parent);
            AddMemoryCardIfNecessary(unitImPair, builder);
            return builder;
        }

        private IEnumerable<ModuleWithAccessories> GetEt200MpUnitModules(IGraph model, UserSelectionConfiguratorListElement unit)
        {
            // The unit's module rows and the selected front connector article group go to
            // CreateModulesWithOneAccessory. Its result supplies each module's order number and
            // accessory list.
            var frontConnectorArticleGroup = StructureHelper.GetSelectedDentralModulesFrontPlugArticleGroup(model);
            var moduleRowData = ModuleRowDataHelper.GetModuleRowDataForUnit(ServiceWrapper, model, unit);
            return CreateModulesWithOneAccessory(moduleRowData, frontConnectorArticleGroup, "FrontConnector");
        }
    }
}
