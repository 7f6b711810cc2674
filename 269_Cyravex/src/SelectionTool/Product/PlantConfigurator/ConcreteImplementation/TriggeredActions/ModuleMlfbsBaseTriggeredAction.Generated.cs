/*
 * Base for actions that fill each module row's MLFB option with the module articles allowed by the
 * current system device type and the row's selected module type. Execute routes a change of the
 * subclass's system option or of Failsafe to a refresh of every row from GetAllModuleRows. An
 * IoType change refreshes just that option's row. SetAvailableModuleMlfbs builds the list from
 * article groups, keeps only modules and applies the forbidden and allowed groups. It then passes
 * the list through the subclass's FilterMlfbs before the base class helper applies it.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Graph;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal abstract class ModuleMlfbsBaseTriggeredAction : TriggeredAction
    {
        protected ModuleMlfbsBaseTriggeredAction(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return SystemOptionName;
                yield return "IoType";
                yield return "Failsafe";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Each changed option is handled separately, so a batch holding both the system option
            // and Failsafe refreshes all rows twice.
            foreach (var option in changedOptions)
            {
                if (option.Name == SystemOptionName 
                    || option.Name == "Failsafe")
                    OnSystemChanged(model);
                else if (option.Name == "IoType")
                    OnModuleTypeChanged(model, option);
            }
        }

        protected virtual IEnumerable<string> GetArticleGroups(string moduleType)
        {
            return DatabaseMappings.ModuleTypeToArticleGroups[moduleType];
        }

        private bool IsModule(string mlfb)
        {
            return ServiceWrapper.GetArticleType(mlfb) == "M";
        }

        private void OnModuleTypeChanged(
            IGraph model,
            UserSelectionConfiguratorBusinessObject changedModuleType)
        {
            var moduleRow = StructureHelper.GetModuleRowFromChild(model, changedModuleType);
            var moduleList = UserSelectionConfiguratorListHelper.GetParentList(model, moduleRow);

            // Rows whose list the subclass chooses to ignore keep their current MLFB values.
            if (IgnoreModuleList(model, moduleList))
                return;

            SetAvailableModuleMlfbs(model, moduleRow);
        }

        private void OnSystemChanged(IGraph model)
        {
            var allModuleRows = GetAllModuleRows(model);
            foreach (var moduleRow in allModuleRows)
                SetAvailableModuleMlfbs(model, moduleRow);
        }

        private void SetAvailableModuleMlfbs(
            IGraph model,
            UserSelectionConfiguratorListElement moduleRow)
        {
            var selectedModuleType = StructureHelper.GetModuleTypeOption(model, moduleRow);
            var deviceType = GetSelectedSystemDeviceType(model);

            // Nothing is changed until the row has a module type and a system device type is
            // selected.
            if (!selectedModuleType.HasValue || string.IsNullOrEmpty(deviceType))
                return;

            var possibleArticleGroups = GetArticleGroups(selectedModuleType.Value);
            var forbiddenArticleGroups = GetForbiddenArticleGroups(selectedModuleType.Value);
            var allowedArticleGroups = GetAllowedArticleGroups(selectedModuleType.Value);

            // Members of each possible group for the device type are merged and deduplicated, so
            // an article in two groups appears once. The query is deferred and runs only when the
            // filtered list is enumerated.
            var allAvailableArticles = possibleArticleGroups
                .SelectMany(articleGroup => ServiceWrapper.GetArticleGroupMembers(deviceType, articleGroup))
                .Distinct();

            // An article is dropped only if it is in a forbidden group and in no allowed group. An
            // article in forbidden F and allowed A is kept, one in F alone is dropped, and one in
            // neither is kept.
            var possibleModuleMlfbs = allAvailableArticles
                .Where(IsModule)
                .Where(mlfb =>
                    !ServiceWrapper.IsMemberOfAnyArticleGroup(mlfb, forbiddenArticleGroups) ||
                    ServiceWrapper.IsMemberOfAnyArticleGroup(mlfb, allowedArticleGroups));
            
            var filteredModuleMlfbs = FilterMlfbs(model, moduleRow, possibleModuleMlfbs);

            var selectedMlfb = StructureHelper.GetMlfbOption(model, moduleRow);
            SetAvailableValuesAndSelectValue(selectedMlfb, filteredModuleMlfbs);
        }

        protected abstract string SystemOptionName { get; }

        protected abstract IEnumerable<string> FilterMlfbs(
            IGraph model,
            UserSelectionConfiguratorListElement moduleRow,
            IEnumerable<string> mlfbs);

        protected abstract IEnumerable<UserSelectionConfiguratorListElement> GetAllModuleRows(IGraph model);

        protected abstract IEnumerable<string> GetAllowedArticleGroups(string moduleType);

        protected abstract IEnumerable<string> GetForbiddenArticleGroups(string moduleType);

        protected abstract string GetSelectedSystemDeviceType(IGraph model);

        protected abstract bool IgnoreModuleList(IGraph model, UserSelectionConfiguratorList moduleList);
    }
}
