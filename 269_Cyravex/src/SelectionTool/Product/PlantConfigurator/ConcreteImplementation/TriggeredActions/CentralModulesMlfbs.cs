/*
 * Supplies the central-module rules to ModuleMlfbsBaseTriggeredAction. It takes the rows of the
 * "Modules" list on the "CentralModules" page and reads the system device type from the Control
 * option. It lists the article groups forbidden for each module type. It also filters candidate
 * MLFBs per row according to the row's ModuleScope value. IsAllowed makes that decision. Rows
 * scoped to other modules skip the communication and signal-count checks and are limited only by
 * failsafe control. Every other row must match failsafe-ness to whether its scope is the failsafe
 * table.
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
    internal class CentralModulesMlfbs : ModuleMlfbsBaseTriggeredAction
    {
        public CentralModulesMlfbs(
            ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        /// <summary>
        /// The single list name "Modules" is used both to collect rows and to decide which lists to
        /// ignore, so the two always agree.
        /// </summary>
        private static IEnumerable<string> ModuleListNames
        {
            get
            {
                yield return "Modules";
            }
        }

        protected override string SystemOptionName
        {
            get
            {
                return "Control";
            }
        }

        protected override IEnumerable<string> FilterMlfbs(
            IGraph model,
            UserSelectionConfiguratorListElement moduleRow,
            IEnumerable<string> mlfbs)
        {
            return mlfbs.Where(
                (string mlfb) =>
                        IsAllowed(model, moduleRow, mlfb));
        }

        protected override IEnumerable<UserSelectionConfiguratorListElement> GetAllModuleRows(
            IGraph model)
        {
            // Each list name is resolved on the "CentralModules" page and its ordered children are
            // flattened into one list of rows.
            return ModuleListNames.Select(
                (string name) =>
                    UserSelectionStructureHelper.GetListOnPage(
                        model,
                        "CentralModules",
                        name))
                               .SelectMany(
                                   (UserSelectionConfiguratorList list) =>
                                       UserSelectionConfiguratorListHelper.GetOrderedChildren(
                                           model,
                                           list)).ToList();
        }

        protected override IEnumerable<string> GetAllowedArticleGroups(
            string moduleType)
        {
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Cpu, AsInterface and Signalboard are forbidden for every module type. Each I/O group is
        /// forbidden unless it is the module's own type. Example: for
        /// "PlantConfigurator.ModuleTypes.AnalogInputOutput" this yields Cpu, AsInterface,
        /// Signalboard and DigitalInputOutput.
        /// </summary>
        protected override IEnumerable<string> GetForbiddenArticleGroups(
            string moduleType)
        {
            yield return "Cpu";
            yield return "AsInterface";
            yield return "Signalboard";

            if (moduleType != "PlantConfigurator.ModuleTypes.DigitalInputOutput")
            {
                yield return "DigitalInputOutput";
            }

            if (moduleType != "PlantConfigurator.ModuleTypes.AnalogInputOutput")
            {
                yield return "AnalogInputOutput";
            }
        }

        protected override string GetSelectedSystemDeviceType(
            IGraph model)
        {
            return StructureHelper.GetSelectedControlDeviceType(model);
        }

        /// <summary>
        /// True when the MLFB has at least one property named in
        /// DatabaseMappings.SignalCountProperties. It is false when that list is empty.
        /// </summary>
        private bool HasSignalCountProperty(
            string mlfb)
        {
            return DatabaseMappings.SignalCountProperties.Any(
                (string propertyName) =>
                    ServiceWrapper.HasProperty(mlfb, propertyName));
        }

        protected override bool IgnoreModuleList(
            IGraph model,
            UserSelectionConfiguratorList moduleList)
        {
            return !ModuleListNames.Contains(moduleList.Name);
        }

        private bool IsAllowed(
            IGraph model,
            UserSelectionConfiguratorListElement moduleRow,
            string mlfb)
        {
            UserSelectionConfiguratorOptionalString scopeOption =
                StructureHelper.GetModuleScopeOption(model, moduleRow);

            // Only rows scoped to "OtherModules" skip the communication and signal-count checks
            // below.
            bool isOtherModule = scopeOption.Value == "PlantConfigurator.TableNames.OtherModules";

            if (
                !isOtherModule && DatabaseMappings.CommunicationArticleGroups.Any(
                    (string articleGroup) => ServiceWrapper.IsMemberOfArticleGroup(mlfb,
                        articleGroup)))
            {
                return false;
            }

            if (!isOtherModule && !HasSignalCountProperty(mlfb))
            {
                return false;
            }

            bool isFailsafeMlfb = ServiceWrapper.IsFailsafe(mlfb);

            // Other modules accept any non-failsafe MLFB. They accept a failsafe MLFB only when
            // the failsafe option is true. The non-short-circuit | gives the same result as ||
            // here.
            if (isOtherModule)
            {
                bool isFailsafeControlSelected =
                    StructureHelper.GetFailsafeOption(model).Value;
                return !isFailsafeMlfb | isFailsafeControlSelected;
            }

            // Example: an IoModules row with a failsafe MLFB gives false == true, so it is
            // rejected. A FailsafeModules row with the same MLFB is accepted.
            return (scopeOption.Value == "PlantConfigurator.TableNames.FailsafeModules")
                == isFailsafeMlfb;
        }
    }
}
