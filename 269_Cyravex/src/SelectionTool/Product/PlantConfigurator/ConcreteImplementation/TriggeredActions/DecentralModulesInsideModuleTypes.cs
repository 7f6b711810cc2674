/*
 * Builds the list of module types offered in each module row of the inside units on the
 * "DecentralModules" page. GetAllModuleRows collects the rows. GetAvailableValues picks the type
 * list from the row's scope option, and it widens the lists when the inside periphery device type
 * is ET200_SP and the failsafe option is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class DecentralModulesInsideModuleTypes : ModuleTypesBaseTriggeredAction
    {
        public DecentralModulesInsideModuleTypes(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Periphery";
                yield return "Units";
                yield return "ModuleScope";
            }
        }

        protected override IEnumerable<UserSelectionConfiguratorListElement> GetAllModuleRows(IGraph model)
        {
            return StructureHelper.GetListForAllUnits(model, "DecentralModules", "UnitModules")
                .SelectMany(moduleListOption => UserSelectionConfiguratorListHelper.GetOrderedChildren(model, moduleListOption));
        }

        protected override IEnumerable<string> GetAvailableValues(IGraph model, UserSelectionConfiguratorListElement moduleRow)
        {
            var deviceType = GetSelectedSystemDeviceType(model);
            var scopeOption = StructureHelper.GetModuleScopeOption(model, moduleRow);
            // This variable holds the value of the failsafe option, even though it is named as
            // stated.
            var noProfinetIrtSupport = StructureHelper.GetFailsafeOption(model).Value;
            
            var showExternalComModules = deviceType == "ET200_SP";

            var onlyCommonModules = ConstantLists.Modules.ComTech;
            var commonAndBftModules = ConstantLists.Modules.MotorStarter;
            var onlyIoModules = ConstantLists.Modules.InputOutput;

            
            // The constant list is copied so that the Add below cannot change the shared
            // ConstantLists entry.
            var fsCapableModules = new List<string>(ConstantLists.Modules.DigitalInputOutput);
            if (showExternalComModules && noProfinetIrtSupport)
            {
                fsCapableModules.Add("PlantConfigurator.ModuleTypes.AnalogInput");
            }
            
            // For ET200_SP, Union merges ComTech and MotorStarter and drops duplicates; for any
            // other device type, only ComTech is used.
            var commonAndBftComModules = showExternalComModules ? onlyCommonModules.Union(commonAndBftModules).ToArray() : onlyCommonModules;

            // A scope value outside the three listed throws ArgumentOutOfRangeException, and so
            // does an empty one.
            switch (scopeOption.Value)
            {
                case "PlantConfigurator.TableNames.FailsafeModules":
                    return fsCapableModules;
                case "PlantConfigurator.TableNames.IoModules":
                    return onlyIoModules;
                case "PlantConfigurator.TableNames.OtherModules":
                    return commonAndBftComModules;
                default:
                    throw new ArgumentOutOfRangeException(nameof(scopeOption.Value), scopeOption.Value,
                        $"Invalid value of scope (VALUE: {scopeOption.Value})");
            }
        }

        private static string GetSelectedSystemDeviceType(IGraph model)
        {
            return StructureHelper.GetSelectedPeripheryInsideDeviceType(model);
        }
    }
}
