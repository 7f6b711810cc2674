/*
 * Fills the software controller type and delivery-type choices for an S7-1500 software controller.
 * It reruns on any change to control, communication, reserve, failsafe, modules or signal counts.
 * Without a control device type, or with another controller chosen, it empties both options
 * instead.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions {
    internal class CpuImSoftwareControllerMlfbs : TriggeredAction {
        public CpuImSoftwareControllerMlfbs(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

        public override IEnumerable<string> Triggers {
            get {
                yield return "Control";
                yield return "Communication";
                yield return "Reserve";
                yield return "Failsafe";
                yield return "Modules";
                yield return "UnitModules";
                yield return "SignalCount";
                yield return "ModuleMlfb";
            }
        }

        /// <summary>
        /// Empties the choices and removes the DeviceType entry, so a cleared option carries no
        /// stale device type.
        /// </summary>
        private void ClearAvailableValues(UserSelectionConfiguratorOptionalString mlfbOption) {
            SetAvailableValuesAndSelectValue(mlfbOption, ConstantLists.Empty);
            mlfbOption.TryRemove("DeviceType");
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
            var typeOption = StructureHelper.GetTypeOfSoftwareControllerOption(model);
            var deliveryTypeOption = StructureHelper.GetSoftwareControllerDeliveryTypeOption(model);

            // False if the control option has no value.
            var isS71500Controller = StructureHelper.GetControlOption(model).ValueIsEqualTo("PlantConfigurator.System.S71500SoftwareController");
            // Both conditions must hold. Otherwise both options are cleared and nothing more is
            // set.
            if (!StructureHelper.HasControlDeviceType(model) || !isS71500Controller) {
                ClearAvailableValues(typeOption);
                ClearAvailableValues(deliveryTypeOption);
                return;
            }

            var controlDeviceType = StructureHelper.GetSelectedControlDeviceType(model);
            var failsafeOptionIsSelected = StructureHelper.IsFailsafeSelected(model);

            // The type option carries the selected device type as a DeviceType entry.
            // ClearAvailableValues removes that entry again.
            typeOption["DeviceType"] = controlDeviceType;
            // The offered controller types depend on whether failsafe is selected.
            var options = MlfbHelper.GetControllerTypes(failsafeOptionIsSelected);
            SetAvailableValuesAndSelectValue(typeOption, options);

            // The delivery types are worked out from the whole model and the services. The type
            // value chosen just before may affect them.
            var availableDeliveryTypes = MlfbHelper.GetAvailableDeliveryTypes(model, ServiceWrapper);
            SetAvailableValuesAndSelectValue(deliveryTypeOption, availableDeliveryTypes);
        }
    }
}
