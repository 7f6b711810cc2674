/*
 * Builds the list of module types offered in each module row of the units on the
 * "DecentralModulesOutside" page. GetAvailableValues chooses the list first by the outside
 * periphery device type and then by the row's scope. For ET200_PRO in the OtherModules scope, it
 * drops the frequency converter type when NoFrequencyConverter finds no usable article for it.
 * That check reuses the failsafe filter in FilterMlfbs and IsAllowed, which reads the failsafe
 * option.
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
    internal class DecentralModulesOutsideModuleTypes : ModuleTypesBaseTriggeredAction
    {
        public DecentralModulesOutsideModuleTypes(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "PeripheryOutside";
                yield return "Failsafe";
                yield return "Units";
                yield return "ModuleScope";
            }
        }

        /// <summary>
        /// The only filter here is the failsafe rule in IsAllowed; NoFrequencyConverter is its only
        /// caller.
        /// </summary>
        private IEnumerable<string> FilterMlfbs(IGraph model, IEnumerable<string> mlfbs)
        {
            return mlfbs.Where(mlfb => IsAllowed(model, mlfb));
        }

        protected override IEnumerable<UserSelectionConfiguratorListElement> GetAllModuleRows(IGraph model)
        {
            return StructureHelper.GetListForAllUnits(model, "DecentralModulesOutside", "UnitModules")
                .SelectMany(list => UserSelectionConfiguratorListHelper.GetOrderedChildren(model, list));
        }

        /// <summary>
        /// ET200_AL and ET200_PRO get their own lists, and an empty device type gives no types. Any
        /// other value, including "ET200_SP", throws ArgumentOutOfRangeException.
        /// </summary>
        protected override IEnumerable<string> GetAvailableValues(
            IGraph model,
            UserSelectionConfiguratorListElement moduleRow)
        {
            var scopeOption = StructureHelper.GetModuleScopeOption(model, moduleRow);
            var deviceType = StructureHelper.GetSelectedPeripheryOutsideDeviceType(model);

            // module type must be available in the selected system
            switch (deviceType)
            {
                case "ET200_AL":
                    return GetIoSystemsAlModuleTypes(scopeOption);
                case "ET200_PRO":
                    return GetIoSystemsProModuleTypes(model, scopeOption);
                case "":
                    return Enumerable.Empty<string>();
            }

            throw new ArgumentOutOfRangeException(nameof(deviceType), deviceType, $"Invalid value of device type (VALUE: {deviceType})");
        }
        
        /// <summary>
        /// The failsafe scope returns ConstantLists.Empty, so no types are offered there; any scope
        /// value other than the three listed throws.
        /// </summary>
        private IEnumerable<string> GetIoSystemsAlModuleTypes(UserSelectionConfiguratorOptionalString scopeOption)
        {
            switch (scopeOption.Value)
            {
                case "PlantConfigurator.TableNames.FailsafeModules":
                    // as of now there are no modules with failsafe in ET200 AL systems
                    return ConstantLists.Empty;
                case "PlantConfigurator.TableNames.IoModules":
                    return ConstantLists.Modules.SignalModuleTypesEt200Al;
                case "PlantConfigurator.TableNames.OtherModules":
                    return ConstantLists.Modules.CommunicationOnly;
                default:
                    throw new ArgumentOutOfRangeException(nameof(scopeOption.Value), scopeOption.Value, $"Invalid value of scope (VALUE: {scopeOption.Value})");
            }
        }
        /// <summary>
        /// In the failsafe scope, "DigitalInputOutput" is appended after the constant list entries;
        /// Concat does not remove duplicates.
        /// </summary>
        private IEnumerable<string> GetIoSystemsProModuleTypes(IGraph model, UserSelectionConfiguratorOptionalString scopeOption)
        {
            switch (scopeOption.Value)
            {
                case "PlantConfigurator.TableNames.FailsafeModules":
                    return ConstantLists.Modules.DigitalInputOutput
                        .Concat(new[] { "PlantConfigurator.ModuleTypes.DigitalInputOutput" });
                case "PlantConfigurator.TableNames.IoModules":
                    return ConstantLists.Modules.SignalModuleTypesEt200Pro;
                case "PlantConfigurator.TableNames.OtherModules":
                    // The constant list is copied so that Remove below does not change the shared
                    // ConstantLists entry.
                    var moduleTypes = new List<string>();
                    moduleTypes.AddRange(ConstantLists.Modules.OtherModuleTypesEt200Pro);
                    if (NoFrequencyConverter(model))
                    {
                        moduleTypes.Remove("PlantConfigurator.ModuleTypes.FrequencyConverter");
                    }

                    return moduleTypes.ToArray();
                default:
                    throw new ArgumentOutOfRangeException(nameof(scopeOption.Value), scopeOption.Value, $"Invalid value of scope (VALUE: {scopeOption.Value})");
            }
        }

        /// <summary>
        /// A failsafe article is accepted only when the failsafe option is set; a non-failsafe
        /// article is always accepted.
        /// </summary>
        private bool IsAllowed(IGraph model, string mlfb)
        {
            bool isFailsafe = ServiceWrapper.IsFailsafe(mlfb);
            bool showFailsafeModules = StructureHelper.GetFailsafeOption(model).Value;

            return !isFailsafe || showFailsafeModules;
        }

        /// <summary>
        /// Collects the distinct members of every article group mapped to the frequency converter
        /// type for the outside device type, then keeps those that pass IsAllowed. The result is
        /// true if none remain. For example, if every member is failsafe and the failsafe option is
        /// off, none pass, so the frequency converter type is removed.
        /// </summary>
        private bool NoFrequencyConverter(IGraph model)
        {
            string deviceType = StructureHelper.GetSelectedPeripheryOutsideDeviceType(model);
            var articles = DatabaseMappings.ModuleTypeToArticleGroups["PlantConfigurator.ModuleTypes.FrequencyConverter"]
                .SelectMany(articleGroup => ServiceWrapper.GetArticleGroupMembers(deviceType, articleGroup)).Distinct();
            return !FilterMlfbs(model, articles).Any();
        }
    }
}
