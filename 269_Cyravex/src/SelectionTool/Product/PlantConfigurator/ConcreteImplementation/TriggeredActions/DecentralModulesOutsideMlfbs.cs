/*
 * Decides which article numbers may be offered in the module rows of the units on the
 * "DecentralModulesOutside" page, for the device type chosen as the outside periphery. It
 * overrides the same ModuleMlfbsBaseTriggeredAction hooks as its inside counterpart, with fewer
 * group rules. A DigitalOutput row also gets the "DigitalInputOutput" group, and only
 * "AsInterface" is forbidden. IsAllowed filters by communication group, scope and failsafe option,
 * and has an extra ET200_AL exception.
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
    internal class DecentralModulesOutsideMlfbs : ModuleMlfbsBaseTriggeredAction
    {
        public DecentralModulesOutsideMlfbs(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        private static IEnumerable<string> ModuleListNames
        {
            get
            {
                yield return "UnitModules";
            }
        }

        protected override string SystemOptionName
        {
            get
            {
                return "PeripheryOutside";
            }
        }

        protected override IEnumerable<string> FilterMlfbs(IGraph model, UserSelectionConfiguratorListElement moduleRow, IEnumerable<string> mlfbs)
        {
            UserSelectionConfiguratorListHelper.GetParentList(model, moduleRow);
            return mlfbs.Where(mlfb => IsAllowed(model, moduleRow, mlfb));
        }

        protected override IEnumerable<UserSelectionConfiguratorListElement> GetAllModuleRows(IGraph model)
        {
            return ModuleListNames
                .SelectMany(name => StructureHelper.GetListForAllUnits(model, "DecentralModulesOutside", name))
                .SelectMany(list => UserSelectionConfiguratorListHelper.GetOrderedChildren(model, list))
                .ToList();
        }

        /// <summary>
        /// No extra groups are allowed for any module type.
        /// </summary>
        protected override IEnumerable<string> GetAllowedArticleGroups(string moduleType)
        {
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// A DigitalOutput row adds "DigitalInputOutput" after the base groups; every other type
        /// keeps the base groups unchanged.
        /// </summary>
        protected override IEnumerable<string> GetArticleGroups(string moduleType)
        {
            if (moduleType == "PlantConfigurator.ModuleTypes.DigitalOutput")
            {
                return base.GetArticleGroups(moduleType).Concat(new[] {"DigitalInputOutput"});
            }

            return base.GetArticleGroups(moduleType);
        }

        protected override IEnumerable<string> GetForbiddenArticleGroups(string moduleType)
        {
            yield return "AsInterface";
        }

        protected override string GetSelectedSystemDeviceType(IGraph model)
        {
            return StructureHelper.GetSelectedPeripheryOutsideDeviceType(model);
        }

        /// <summary>
        /// Any list that is not named "UnitModules" is ignored, and so is a list whose unit is not
        /// on the "DecentralModulesOutside" page.
        /// </summary>
        protected override bool IgnoreModuleList(IGraph model, UserSelectionConfiguratorList moduleList)
        {
            if (!ModuleListNames.Contains(moduleList.Name))
            {
                return true;
            }

            var pageOfUnit = (UserSelectionConfiguratorListElement) UserSelectionConfiguratorHelper.GetParent(model, moduleList);
            return StructureHelper.GetPageOfUnit(model, pageOfUnit).Name != "DecentralModulesOutside";
        }

        private bool IsAllowed(IGraph model, UserSelectionConfiguratorListElement moduleRow, string mlfb)
        {
            var scopeOption = StructureHelper.GetModuleScopeOption(model, moduleRow);
            var showOtherModules = scopeOption.Value == "PlantConfigurator.TableNames.OtherModules";

            var isCommunication = DatabaseMappings.CommunicationArticleGroups
                .Any(articleGroup => ServiceWrapper.IsMemberOfArticleGroup(mlfb, articleGroup));
            // Outside the OtherModules scope, communication articles are rejected.
            if (!showOtherModules && isCommunication)
            {
                return false;
            }

            bool showFailsafeModules = StructureHelper.GetFailsafeOption(model).Value;
            bool isFailsafe = ServiceWrapper.IsFailsafe(mlfb);

            // In the OtherModules scope, a failsafe article passes only when the failsafe option
            // is set.
            if (showOtherModules)
            {
                return !isFailsafe || showFailsafeModules;
            }

            // For an ET200_AL outside system, a DigitalInputOutput row accepts any article that
            // has passed the checks above while the failsafe option is set, regardless of scope.
            if (StructureHelper.GetSelectedPeripheryOutsideDeviceType(model) == "ET200_AL" &&
                StructureHelper.GetModuleTypeOption(model, moduleRow).Value == "PlantConfigurator.ModuleTypes.DigitalInputOutput" &&
                showFailsafeModules)
            {
                return true;
            }

            // Otherwise the article passes when its failsafe flag matches the FailsafeModules
            // scope. For example, the IoModules scope with a non-failsafe article gives false ==
            // false, so it passes.
            return (scopeOption.Value == "PlantConfigurator.TableNames.FailsafeModules") == isFailsafe;
        }
    }
}
