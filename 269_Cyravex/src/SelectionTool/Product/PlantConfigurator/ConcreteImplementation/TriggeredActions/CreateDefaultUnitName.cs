/*
 * Gives unit name options a default of the form DeviceTypeText_UnitNameId_N and renames units
 * whose names still follow the pattern of another device type. Execute handles three groups
 * independently: inside periphery units, outside periphery units, and ASI units when the
 * AsInterface option is true. For each group it collects the name options and works out which
 * device types count as former ones. It then passes them to CreateNamesForUnits, which builds
 * candidate names with CreateUnitName and compares them with EqualExceptForTrailingDigits.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    using System.Collections.Generic;
    using System.Linq;

    using Cyravex.Graph;
    using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

    internal class CreateDefaultUnitName : TriggeredAction
    {
        public CreateDefaultUnitName(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Periphery";
                yield return "PeripheryOutside";
                yield return "Units";
                yield return "AsInterface";
                yield return "AsiUnits";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            if (StructureHelper.HasPeripheryInsideDeviceType(model))
            {
                var deviceType = StructureHelper.GetSelectedPeripheryInsideDeviceType(model);
                var potentialFormerDeviceTypes = GetDeviceTypes(ConstantLists.System.AvailablePeripheryInside);
                var unitNameOptions = StructureHelper.GetAllUnits(model, "DecentralModules").Select(unit => StructureHelper.GetUnitNameOption(model, unit));
                CreateNamesForUnits(unitNameOptions, deviceType, potentialFormerDeviceTypes);
            }

            if (StructureHelper.HasPeripheryOutsideDeviceType(model))
            {
                var deviceType = StructureHelper.GetSelectedPeripheryOutsideDeviceType(model);
                var potentialFormerDeviceTypes = GetDeviceTypes(ConstantLists.System.AvailablePeripheryOutside);
                var unitNameOptions = StructureHelper.GetAllUnits(model, "DecentralModulesOutside").Select(unit => StructureHelper.GetUnitNameOption(model, unit));
                CreateNamesForUnits(unitNameOptions, deviceType, potentialFormerDeviceTypes);
            }

            if (StructureHelper.GetAsInterfaceOption(model).ValueIsEqualTo(true))
            {
                // The only former type offered here is "AsInterface" itself, and
                // CreateNamesForUnits removes it. As a result, only empty ASI names get filled and
                // existing ASI names are kept.
                var deviceType = Enumerable.Repeat("AsInterface", 1);
                var unitNameOptions = StructureHelper.GetAllAsiUnits(model).Select(unit => StructureHelper.GetAsiUnitNameOption(model, unit));
                CreateNamesForUnits(unitNameOptions, "AsInterface", deviceType);
            }
        }

        /// <summary>
        /// Maps system names to device types through DatabaseMappings.SystemToDeviceType, skipping
        /// systems that have no mapping.
        /// </summary>
        private static IEnumerable<string> GetDeviceTypes(IEnumerable<string> availablePeriphery)
        {
            return availablePeriphery
                .Where(DatabaseMappings.SystemToDeviceType.ContainsKey)
                .Select(deviceType => DatabaseMappings.SystemToDeviceType[deviceType]);
        }

        private void CreateNamesForUnits(IEnumerable<UserSelectionConfiguratorOptionalString> unitNameOptions, string deviceType, IEnumerable<string> potentialFormerDeviceTypes)
        {
            // Every CreateUnitName call searches this same list, and values assigned earlier in
            // the loop are already in it. Two empty options therefore get counters 1 and 2 rather
            // than both getting 1.
            var unitNameOptionsList = unitNameOptions.ToList();
            // The current type is excluded, so names already built for it are never treated as
            // stale.
            var formerDeviceTypes = potentialFormerDeviceTypes.Except(new[] { deviceType }).ToList();
            foreach (var unitNameOption in unitNameOptionsList)
            {
                if (unitNameOption.HasValue)
                {
                    foreach (var formerDeviceType in formerDeviceTypes)
                    {
                        // The counter in this generated name does not matter, because the
                        // comparison ignores trailing digits. For example, an existing "X_Unit_2"
                        // matches a generated "X_Unit_3", since both trim to "X_Unit_".
                        var formerUnitName = CreateUnitName(formerDeviceType, unitNameOptionsList);
                        if (EqualExceptForTrailingDigits(unitNameOption.Value, formerUnitName))
                        {
                            unitNameOption.Value = CreateUnitName(deviceType, unitNameOptionsList);
                            // One match is enough: the option now holds a name for the current
                            // type, and no further former types are checked.
                            break;
                        }
                    }
                }
                else
                {
                    // Options without a value always receive a fresh name for the current type.
                    unitNameOption.Value = CreateUnitName(deviceType, unitNameOptionsList);
                }
            }
        }

        private string CreateUnitName(string deviceType, IList<UserSelectionConfiguratorOptionalString> unitNameOptions)
        {
            var unitNameId = ServiceWrapper.GetProgramText("PlantConfigurator.UnitNameId");
            var deviceTypeName = ServiceWrapper.GetDeviceTypeText(deviceType);
            var unitName = unitNameId;
            // Tries counters from 1 upward and stops at the first name no option already holds;
            // for example, with X_Unit_1 and X_Unit_2 taken it returns X_Unit_3. If every counter
            // below int.MaxValue were taken, the last name tried is returned.
            for (var counter = 1; counter < int.MaxValue; ++counter)
            {
                unitName = string.Format("{0}_{1}_{2}", deviceTypeName, unitNameId, counter);
                if (unitNameOptions.All(option => !option.ValueIsEqualTo(unitName)))
                {
                    break;
                }
            }

            return unitName;
        }

        private static bool EqualExceptForTrailingDigits(string unitName, string otherUnitName)
        {
            // Only the characters 0 to 9 are trimmed, and only from the end, so digits inside a
            // name must still match.
            var trailingCharacters = "0123456789".ToCharArray();
            return unitName.TrimEnd(trailingCharacters) == otherUnitName.TrimEnd(trailingCharacters);
        }
    }
}
