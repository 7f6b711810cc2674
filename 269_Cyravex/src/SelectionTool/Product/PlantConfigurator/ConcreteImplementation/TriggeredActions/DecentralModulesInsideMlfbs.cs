/*
 * Decides which article numbers may be offered in each module row of the units on the
 * "DecentralModules" page, for the system chosen as the inside periphery. It overrides hooks of
 * ModuleMlfbsBaseTriggeredAction. GetAllModuleRows and IgnoreModuleList pick out the "UnitModules"
 * lists of that page. GetAllowedArticleGroups and GetForbiddenArticleGroups adjust article groups
 * by module type. FilterMlfbs narrows the candidates one at a time through IsAllowed, which reads
 * the device type, communication, scope and failsafe options from the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class DecentralModulesInsideMlfbs : ModuleMlfbsBaseTriggeredAction
    {
        public DecentralModulesInsideMlfbs(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        /// <summary>
        /// Holds the single name "UnitModules". It is used both to collect rows and to decide which
        /// lists are ignored, so a name added here changes both.
        /// </summary>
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
                return "Periphery";
            }
        }

        /// <summary>
        /// Where is deferred, so IsAllowed runs for each article only when the result is
        /// enumerated, and the model options are read again on every call.
        /// </summary>
        protected override IEnumerable<string> FilterMlfbs(IGraph model, UserSelectionConfiguratorListElement moduleRow, IEnumerable<string> mlfbs)
        {
            return mlfbs.Where(mlfb => IsAllowed(model, moduleRow, mlfb));
        }

        protected override IEnumerable<UserSelectionConfiguratorListElement> GetAllModuleRows(IGraph model)
        {
            // Flattens the "UnitModules" lists of every unit on the "DecentralModules" page into
            // their ordered child rows. ToList evaluates the query once, so callers iterate a
            // fixed list.
            return ModuleListNames
                .SelectMany(name => StructureHelper.GetListForAllUnits(model, "DecentralModules", name))
                .SelectMany(list => UserSelectionConfiguratorListHelper.GetOrderedChildren(model, list))
                .ToList();
        }

        /// <summary>
        /// Only the analog input type yields a group ("EnergyMeter"); every other module type
        /// yields none.
        /// </summary>
        protected override IEnumerable<string> GetAllowedArticleGroups(string moduleType)
        {
            // Analog Input modules can only be included inside modules of ET200 AL systems as "ET200 AL Energy Meter"
            if (moduleType == "PlantConfigurator.ModuleTypes.AnalogInput")
            {
                yield return "EnergyMeter";
            }
        }

        /// <summary>
        /// "AsInterface" is forbidden for every type. For example, DigitalInput yields all three
        /// groups, DigitalInputOutput yields "AsInterface" and "AnalogInputOutput", and
        /// Communication yields "AsInterface" and "DigitalInputOutput".
        /// </summary>
        protected override IEnumerable<string> GetForbiddenArticleGroups(string moduleType)
        {
            yield return "AsInterface";

            if (moduleType != "PlantConfigurator.ModuleTypes.DigitalInputOutput")
            {
                yield return "DigitalInputOutput";
            }

            if (moduleType != "PlantConfigurator.ModuleTypes.AnalogInputOutput" &&
                moduleType != "PlantConfigurator.ModuleTypes.Communication")
            {
                yield return "AnalogInputOutput";
            }
        }

        protected override string GetSelectedSystemDeviceType(IGraph model)
        {
            return StructureHelper.GetSelectedPeripheryInsideDeviceType(model);
        }

        /// <summary>
        /// True as soon as the article has any property named in SignalCountProperties; false if
        /// that mapping is empty.
        /// </summary>
        private bool HasSignalCountProperty(string mlfb)
        {
            return DatabaseMappings.SignalCountProperties.Any(propertyName => ServiceWrapper.HasProperty(mlfb, propertyName));
        }

        /// <summary>
        /// Any list that is not named "UnitModules" is ignored, and so is a list whose unit sits on
        /// a page other than "DecentralModules". The cast expects the list's parent to be a list
        /// element.
        /// </summary>
        protected override bool IgnoreModuleList(IGraph model, UserSelectionConfiguratorList moduleList)
        {
            if (!ModuleListNames.Contains(moduleList.Name))
            {
                return true;
            }

            var pageOfUnit = (UserSelectionConfiguratorListElement) UserSelectionConfiguratorHelper.GetParent(model, moduleList);
            return StructureHelper.GetPageOfUnit(model, pageOfUnit).Name != "DecentralModules";
        }

        /// <summary>
        /// The checks run in a fixed order and each one can reject the article early. Only after
        /// every rejection has been passed does the scope and failsafe comparison at the end decide
        /// the result.
        /// </summary>
        private bool IsAllowed(IGraph model, UserSelectionConfiguratorListElement moduleRow, string mlfb)
        {
            // ET200 AL modules cannot be used inside of these systems
            if (ServiceWrapper.ProductService.GetDeviceTypeIdsForArticle(mlfb, EditionsFilterMode.AllEditions)
                .Any(dt => dt == "ET200_AL"))
            {
                return false;
            }

            // The device type is looked up again for every article that is tested.
            var selectedSystemDeviceType = GetSelectedSystemDeviceType(model);

            // module must be available in the selected system
            if (!ServiceWrapper.GetArticlesInCatalog(selectedSystemDeviceType).Contains(mlfb))
            {
                return false;
            }

            // ET200 SP communication modules with Profibus interface are incompatible with Profibus communication
            if (selectedSystemDeviceType == "ET200_SP" &&
                Et200SpHelper.IsProfibusIncompatibleCommModule(mlfb, ServiceWrapper.ProductService) &&
                StructureHelper.GetCommunicationOption(model).Value == "PlantConfigurator.System.Profibus")
            {
                return false;
            }

            var scopeOption = StructureHelper.GetModuleScopeOption(model, moduleRow);
            var showOtherModules = scopeOption.Value == "PlantConfigurator.TableNames.OtherModules";

            // Outside the OtherModules scope, communication articles are rejected, and so are
            // articles without any signal count property.
            if (!showOtherModules &&
                DatabaseMappings.CommunicationArticleGroups.Any(articleGroup => ServiceWrapper.IsMemberOfArticleGroup(mlfb, articleGroup)))
            {
                return false;
            }

            if (!showOtherModules && !HasSignalCountProperty(mlfb))
            {
                return false;
            }

            // Data decoupling modules and DP master interfaces are rejected in every scope.
            if (ServiceWrapper.IsMemberOfArticleGroup(mlfb, "DataDecouplingModule"))
            {
                return false;
            }

            if (ServiceWrapper.IsMemberOfArticleGroup(mlfb, "DpMasterInterface"))
            {
                return false;
            }

            bool isFailsafe = ServiceWrapper.IsFailsafe(mlfb);
            
            // In the OtherModules scope, a failsafe article passes only when the failsafe option
            // is set; non-failsafe articles always pass.
            if (showOtherModules)
            {
                var showFailsafeModules = StructureHelper.GetFailsafeOption(model).Value;
                return !isFailsafe || showFailsafeModules;
            }
            // The article passes when its failsafe flag matches the scope. FailsafeModules with a
            // failsafe article gives true == true, so it passes. IoModules with a failsafe article
            // gives false == true, so it is rejected.
            return (scopeOption.Value == "PlantConfigurator.TableNames.FailsafeModules") == isFailsafe;
        }
    }
}
