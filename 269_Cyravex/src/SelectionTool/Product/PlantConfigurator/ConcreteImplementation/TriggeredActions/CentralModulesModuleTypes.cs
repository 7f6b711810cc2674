/*
 * When a ModuleScope option changes, this action sets the offered module types for the rows of the
 * "Modules" list on the "CentralModules" page. The base class consumes GetAllModuleRows and
 * GetAvailableValues. Each row's list is chosen from its scope value. Any scope outside the three
 * known table names stops the action with an exception.
 */
using System;
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class CentralModulesModuleTypes : ModuleTypesBaseTriggeredAction
    {
        public CentralModulesModuleTypes(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ModuleScope";
            }
        }

        protected override IEnumerable<UserSelectionConfiguratorListElement> GetAllModuleRows(
            IGraph model)
        {
            UserSelectionConfiguratorList modulesList =
                UserSelectionStructureHelper.GetListOnPage(
                    model,
                    "CentralModules",
                    "Modules");
            return UserSelectionConfiguratorListHelper.GetOrderedChildren(
                model,
                modulesList);
        }

        protected override IEnumerable<string> GetAvailableValues(
            IGraph model,
            UserSelectionConfiguratorListElement moduleRow)
        {
            UserSelectionConfiguratorOptionalString scopeOption
                = StructureHelper.GetModuleScopeOption(model, moduleRow);

            // FailsafeModules maps to the DigitalInputOutput list, IoModules to InputOutput and
            // OtherModules to ComTech.
            switch (scopeOption.Value)
            {
            case "PlantConfigurator.TableNames.FailsafeModules":
                return ConstantLists.Modules.DigitalInputOutput;
            case "PlantConfigurator.TableNames.IoModules":
                return ConstantLists.Modules.InputOutput;
            case "PlantConfigurator.TableNames.OtherModules":
                return ConstantLists.Modules.ComTech;

            // Any other scope value, including null, throws and names the offending value in the
            // message.
            default:
                throw new ArgumentOutOfRangeException(
                    "Value",
                    scopeOption.Value,
                    "Invalid value of scope (VALUE: " + scopeOption.Value + ")");
            }
        }
    }
}
