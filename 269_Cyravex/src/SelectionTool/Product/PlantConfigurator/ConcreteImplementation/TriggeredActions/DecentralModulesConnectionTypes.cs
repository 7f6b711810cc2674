/*
 * Controls the connection type option of module rows in the unit module lists and fills its
 * choices from product data. A changed "ModuleMlfb" refreshes only its own row. A changed
 * "Failsafe" refreshes every failsafe module row in both the inside and outside unit module lists.
 * SetAvailableValuesForModuleRow shows the option only for rows inside "DecentralModules" when the
 * inside device type is ET200_SP. It then offers conductor connection types to digital input and
 * output modules and auxiliary options to all other modules, hiding the option when nothing fits.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    using System.Collections.Generic;
    using System.Linq;

    using Cyravex.Graph;
    using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

    internal class DecentralModulesConnectionTypes : TriggeredAction
    {
        public DecentralModulesConnectionTypes(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        /// <summary>
        /// The only list name that IsDecentralIoModuleRowInside accepts.
        /// </summary>
        private static IEnumerable<string> ModuleListNames
        {
            get { yield return "UnitModules"; }
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ModuleMlfb";
                yield return "Failsafe";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Changed options with any other name are ignored.
            foreach (var option in changedOptions)
            {
                if (option.Name == "ModuleMlfb")
                {
                    var moduleRow = StructureHelper.GetParentModuleRow(model, option);
                    SetAvailableValuesForModuleRow(model, moduleRow);
                }
                else if (option.Name == "Failsafe")
                {
                    var moduleRows = GetFailsafeModuleRows(model);
                    foreach (var row in moduleRows)
                    {
                        SetAvailableValuesForModuleRow(model, row);
                    }
                }
            }
        }

        private IEnumerable<UserSelectionConfiguratorListElement> GetFailsafeModuleRows(IGraph model)
        {
            // Flattens the rows of every unit module list and keeps those whose scope type is the
            // failsafe module table.
            return GetUnitModulesLists(model)
                .SelectMany(list => UserSelectionConfiguratorListHelper.GetOrderedChildren(model, list))
                .Where(row => StructureHelper.IsScopeTypeModule(model, row, "PlantConfigurator.TableNames.FailsafeModules"));
        }

        private static IEnumerable<UserSelectionConfiguratorList> GetUnitModulesLists(IGraph model)
        {
            var inside = StructureHelper.GetListForAllUnits(model, "DecentralModules", "UnitModules");
            var outside = StructureHelper.GetListForAllUnits(model, "DecentralModulesOutside", "UnitModules");
            // Outside rows are included here, but SetAvailableValuesForModuleRow hides them unless
            // their composition is named "DecentralModules".
            return inside.Concat(outside);
        }

        private IEnumerable<string> GetAvailableConnectionTypes(string mlfb)
        {
            // A module without a ConductorConnectionsMax property gets no connection types, which
            // hides the option for digital modules.
            if (!ServiceWrapper.HasProperty(mlfb, "ConductorConnectionsMax"))
            {
                return ConstantLists.Empty;
            }

            var connectorsMax = ServiceWrapper.GetIntPropertyValue(mlfb, "ConductorConnectionsMax");
            // Takes at most connectorsMax types in list order and keeps every supported one;
            // e.g. max 3 with the second unsupported yields the first and the third.
            return ConstantLists.Modules.ConductorConnectionTypes.Take(connectorsMax).Where(connectionType => IsSupported(connectionType, mlfb));
        }

        /// <summary>
        /// Walks up from the row to its module list, then the unit row, the unit list and finally
        /// the composition. Only rows whose composition is named "DecentralModules" count as
        /// inside.
        /// </summary>
        private static bool IsDecentralIoModuleRowInside(IGraph model, UserSelectionConfiguratorListElement moduleRow)
        {
            var unitModulesList = UserSelectionConfiguratorListHelper.GetParentList(model, moduleRow);
            if (unitModulesList.Name != "UnitModules")
            {
                return false;
            }

            if (!ModuleListNames.Contains(unitModulesList.Name))
            {
                return false;
            }

            var unitRow = (UserSelectionConfiguratorListElement)UserSelectionConfiguratorHelper.GetParent(model, unitModulesList);
            var unitList = (UserSelectionConfiguratorList)UserSelectionConfiguratorHelper.GetParent(model, unitRow);
            return ((UserSelectionConfiguratorComposition)UserSelectionConfiguratorHelper.GetParent(model, unitList)).Name == "DecentralModules";
        }

        private bool IsSupported(string connectionType, string mlfb)
        {
            // Accessories are fetched again for each connection type tested.
            var availableAccessories = ServiceWrapper.GetAvailableAccessories(mlfb);
            return ServiceWrapper.FilterByAuxTerminal(availableAccessories, mlfb, connectionType).Any();
        }

        private void SetAvailableValuesForModuleRow(IGraph model, UserSelectionConfiguratorListElement moduleRow)
        {
            var connectionOption = StructureHelper.GetConnectionTypeOption(model, moduleRow);
            // Visibility is set before any values. When the option is hidden, the method returns
            // early and leaves its available values unchanged.
            var visible = StructureHelper.GetSelectedPeripheryInsideDeviceType(model) == "ET200_SP" & IsDecentralIoModuleRowInside(model, moduleRow);
            connectionOption.Visible = visible;
            if (!visible)
            {
                return;
            }

            var mlfb = StructureHelper.GetSelectedMlfb(model, moduleRow);
            // Digital input and output modules get connection types; every other module type falls
            // to the auxiliary branch.
            var moduleType = StructureHelper.GetModuleTypeOption(model, moduleRow).Value;
            if (moduleType == "PlantConfigurator.ModuleTypes.DigitalInput" || moduleType == "PlantConfigurator.ModuleTypes.DigitalOutput")
            {
                var availableConnectionTypes = GetAvailableConnectionTypes(mlfb).ToList();
                if (availableConnectionTypes.Any())
                {
                    SetAvailableValuesAndSelectValue(connectionOption, availableConnectionTypes);
                }
                else
                {
                    connectionOption.Visible = false;
                }
            }
            else
            {
                var availableAccessories = ServiceWrapper.GetAvailableAccessories(mlfb);
                // A single accessory that supports an aux terminal is enough to offer the whole
                // AuxOptions list.
                if (availableAccessories.Any(ServiceWrapper.SupportsAuxTerminal))
                {
                    SetAvailableValuesAndSelectValue(connectionOption, ConstantLists.Modules.AuxOptions);
                }
                else
                {
                    connectionOption.Visible = false;
                }
            }
        }
    }
}
