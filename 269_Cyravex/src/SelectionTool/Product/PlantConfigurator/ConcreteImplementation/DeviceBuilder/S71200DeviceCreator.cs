/*
 * Lays out an S7-1200 central rack in one builder created from the CPU article number and the
 * maximum system width. A communication module is added first, but only when neither the CPU nor
 * any central module row supports the selected network type. Each row's module is then added
 * ModuleCount times. After that, AS-interface masters are added, each with its power supply
 * accessory and decoupling module. Finally a panel is created from the CentralModules and CpuIm
 * pages. A slot failure records one error message and stops further placement, leaving modules
 * already added in place.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
    internal class S71200DeviceCreator : DeviceCreator
    {
        public S71200DeviceCreator(ResultCalculatorBase resultCalculator, CompositionToProjectMapping compositionToProjectMapping, DeviceCollector deviceCollector)
            : base(resultCalculator, compositionToProjectMapping, deviceCollector) { }

        // If no slot is found or the decoupling module could not be added, return false
        private bool AddAsiDecouplingModule(BuilderBase builder, UserSelectionConfiguratorListElement asiUnit)
        {
            UserSelectionConfiguratorOptionalString decouplingMlfbOption = AsiStructureHelper.GetAsiDecouplingMlfbOption(Model, asiUnit);
            if (!decouplingMlfbOption.HasValue)
            {
                // Having no decoupling option counts as success, so it never triggers the no-slot
                // error in AddAsiMasters.
                return true;
            }
            var decouplingMlfb = decouplingMlfbOption.Value;

            // The article is tried as a slotted module first; the accessory route is only
            // attempted when that fails, and a non-null accessory result counts as success.
            return builder.AddModule(decouplingMlfb) || builder.AddAccessory(decouplingMlfb) != null;

        }

        private void AddAsiMasters(BuilderBase builder)
        {
            UserSelectionConfiguratorOptionalBool asiOption = StructureHelper.GetAsInterfaceOption(Model);
            // A hidden option is skipped even if its value is true.
            if (!asiOption.Visible || !asiOption.ValueIsEqualTo(true))
            {
                return;
            }

            var asiUnits = StructureHelper.GetAllAsiUnits(Model);

            foreach (var asiUnit in asiUnits)
            {
                UserSelectionConfiguratorOptionalString asiCompositionToConnectToOption
                    = StructureHelper.GetAsiCompositionToConnectToOption(Model, asiUnit);
                // Only units attached to the composition named CentralModules get a master in this
                // rack; units connected elsewhere are skipped here.
                if (UnitConnectionHelper.GetSelectedCompositionToConnectTo(Model, asiCompositionToConnectToOption).Name != "CentralModules")
                {
                    continue;
                }

                string asiMasterMlfb = AsiStructureHelper.GetAsiMasterMlfbOption(Model, asiUnit).Value;
                var asiControllerAdded = builder.AddModule(asiMasterMlfb);
                // The power supply accessory is only attached to a master that actually got a
                // slot.
                if (asiControllerAdded)
                {
                    AddPowerSupplyAccessory(builder, asiUnit);
                }
                // The decoupling module is attempted even when the master failed, so the check
                // below covers both results.
                var asiDecouplingAdded = AddAsiDecouplingModule(builder, asiUnit);

                // The first failing unit reports one error and ends the loop; masters of earlier
                // units stay in the builder.
                if (!asiControllerAdded || !asiDecouplingAdded)
                {
                    AddErrorMessage("PlantConfigurator.ErrorMessage.NoSlotForAsiMasterS71200");
                    return;
                }
            }
        }

        private void AddPowerSupplyAccessory(BuilderBase builder, UserSelectionConfiguratorListElement asiUnit)
        {
            UserSelectionConfiguratorOptionalString powerSupplyMlfbOption = AsiStructureHelper.GetAsiPowerSupplyMlfbOption(Model, asiUnit);
            if (!powerSupplyMlfbOption.HasValue)
            {
                return;
            }
            var powerSupplyMlfb = powerSupplyMlfbOption.Value;
            // The accessory result is not checked here, so a failed power supply raises no error.
            builder.AddAccessory(powerSupplyMlfb);
        }

        public override void CreateDevices(IResultWorker worker)
        {
            var maxSlotsPerRow = StructureHelper.GetSystemMaxWidth(Model);
            var cpuMlfb = StructureHelper.GetCpuMlfbOption(Model).Value;
            var project = GetProjectForControl();
            var centralModulesPage = UserSelectionStructureHelper.GetPage(Model, "CentralModules");


            var builder = CreateS71200Builder(maxSlotsPerRow, cpuMlfb, project);

            var moduleRows = ModuleRowDataHelper.GetCentralModuleRowData(ServiceWrapper, Model).ToList();
            var networkType = StructureHelper.GetSelectedNetworkType(Model);
            // Adding it before the module rows gives it a slot ahead of the I/O modules, for
            // example when the CPU and all rows lack Profibus support.
            if (!SupportsNetworkType(cpuMlfb, moduleRows, networkType))
            {
                builder.AddModule(GetS71200CommunicationModule(networkType));
            }

            foreach (var row in moduleRows)
            {
                // Cancellation is checked once per row, and returning here also skips the
                // AS-interface masters and the panel.
                if (worker?.CancellationPending ?? false)
                {
                    return;
                }

                // A row with ModuleCount 3 adds the same article three times; if the third add
                // fails, the first two remain and placement stops.
                for (int i = 0; i < row.ModuleCount; i++)
                {
                    if (!builder.AddModule(row.Mlfb))
                    {
                        AddErrorMessage("PlantConfigurator.ErrorMessage.NoSlotForModuleS71200");
                        return;
                    }
                }
            }


            // Masters are added after all rows, so they only get the slots the rows left free.
            AddAsiMasters(builder);
            var cpuImPage = UserSelectionStructureHelper.GetPage(Model, "CpuIm");
            CreatePanel(centralModulesPage, project, cpuImPage);
        }

        private string GetS71200CommunicationModule(string networkType)
        {
            var allSuitableCommunicationModules = ServiceWrapper.GetArticleGroupMembers("S7_1200", "CommunicationModule");
            if (networkType == "Profibus")
            {
                // Profibus is matched by master capability rather than network type; LINQ First
                // throws if no group member qualifies.
                return allSuitableCommunicationModules.First((string mlfb) => ServiceWrapper.SupportsProfibusMaster(mlfb, "S7_1200"));
            }
            return allSuitableCommunicationModules.First((string mlfb) => ServiceWrapper.SupportsNetworkType(mlfb, networkType));
        }
        private bool SupportsNetworkType(string cpuMlfb, IEnumerable<ModuleRowData> moduleRows, string networkType)
        {
            var supportedByCpu = ServiceWrapper.SupportsNetworkType(cpuMlfb, networkType);
            var supportedByOneModule = moduleRows.Any(row => ServiceWrapper.SupportsNetworkType(row.Mlfb, networkType));
            // One capable device is enough, so a single row module supporting the network
            // suppresses the extra communication module.
            return supportedByCpu || supportedByOneModule;
        }
    }
}
