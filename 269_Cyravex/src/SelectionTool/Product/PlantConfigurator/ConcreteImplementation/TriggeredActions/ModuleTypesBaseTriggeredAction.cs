/*
 * Base for actions that refresh the module type option of every module row the subclass returns
 * from GetAllModuleRows. For each row, the subclass's GetAvailableValues supplies the permitted
 * types, which the base class helper applies to that row's option. Every row is recomputed on each
 * run, whatever options changed.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Graph;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal abstract class ModuleTypesBaseTriggeredAction : TriggeredAction
    {
        protected ModuleTypesBaseTriggeredAction(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var allModuleRows = GetAllModuleRows(model);

            foreach (var moduleRow in allModuleRows)
            {
                var moduleTypeOption = Helper.StructureHelper.GetModuleTypeOption(model, moduleRow);
                // Values are computed per row, so different rows may offer different module types.
                var availableValues = GetAvailableValues(model, moduleRow);
                SetAvailableValuesAndSelectValue(moduleTypeOption, availableValues);
            }
        }

        protected abstract IEnumerable<string> GetAvailableValues(
            IGraph model,
            UserSelectionConfiguratorListElement moduleRow);

        protected abstract IEnumerable<UserSelectionConfiguratorListElement> GetAllModuleRows(IGraph model);
    }
}
