/*
 * Narrows the IPC design-type choices when failsafe is selected and restores them otherwise. It
 * runs only once a software controller type is set. It edits the collection read from the
 * design-type option and then passes it back to the option.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions {
    internal class CpuImSoftwareControllerIpcDesignType : TriggeredAction {
        public CpuImSoftwareControllerIpcDesignType(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

        public override IEnumerable<string> Triggers {
            get {
                yield return "Failsafe";
                yield return "SoftwareController";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
            // Until a controller type is chosen, the design-type option is left as it is.
            if (!StructureHelper.GetTypeOfSoftwareControllerOption(model).HasValue) {
                return;
            }

            var isFailsafeSelected = StructureHelper.IsFailsafeSelected(model);
            var ipcDesignType = StructureHelper.GetIpcDesignTypeOption(model);
            var availableValues = ipcDesignType.AvailableValues;

            // With failsafe on, the rack PC key is removed and the current value is kept if still
            // allowed. Otherwise the first remaining key is chosen. With failsafe off, the full
            // list from StructureHelper replaces whatever was there.
            if (isFailsafeSelected) {
                RemoveUnsupportedIpcDesingType(availableValues);
                TrySelectIpcDesginType(availableValues, ipcDesignType);
            }
            else {
                ResetAvailableValues(availableValues);
            }

            SetAvailableValuesAndTrySelectValue(ipcDesignType, availableValues);
        }

        private static void RemoveUnsupportedIpcDesingType(ICollection<string> availableValues) {
            availableValues.Remove("PlantConfigurator.CpuIm.IpcDesignTypes.RackPc");
        }

        /// <summary>
        /// This needs IList because the existing entries are cleared first and then the complete
        /// list is appended in its given order.
        /// </summary>
        private static void ResetAvailableValues(IList<string> availableValues) {
            availableValues.Clear();
            availableValues.AddRange(StructureHelper.GetAllIpcDesignTypes());
        }

        /// <summary>
        /// For example, values [rack PC key, other key] with rack PC selected: the removal leaves
        /// [other key], which is not the current value, so other key becomes the value. An empty
        /// collection leaves the value untouched.
        /// </summary>
        private static void TrySelectIpcDesginType(ICollection<string> availableValues, UserSelectionConfiguratorOptionalString ipcDesignType) {
            if (availableValues.Contains(ipcDesignType.Value)) {
                return;
            }

            if (availableValues.Any()) {
                ipcDesignType.Value = availableValues.First();
            }
        }
    }
}
