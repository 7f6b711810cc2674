/*
 * Shows or hides the delivery-form option wherever runtime options live. This covers each IM of
 * the inside and outside unit pairs, the CpuIm page, and its SoftwareControllerRT composition.
 * Each target is decided only from its own three boolean runtime options, and any change to one of
 * them reruns the check for all targets.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions {
    internal class CpuImRtShowDeliverForm : TriggeredAction {
        public CpuImRtShowDeliverForm(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

        public override IEnumerable<string> Triggers {
            get {
                yield return "OpcUaOption";
                yield return "EnergySuiteOption";
                yield return "ProDiagOption";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
            var page = UserSelectionStructureHelper.GetPage(model, "CpuIm");
            var softwareControllerRT = UserSelectionStructureHelper.GetComposition(model, page, "SoftwareControllerRT");

            // The IMs come from the inside pairs followed by the outside pairs, which is the same
            // set that CpuImRtSetDeliveryForm fills with values.
            var unitImPairsInside = StructureHelper.GetUnitImPairsInside(model).ToList();
            var unitImPairsOutside = StructureHelper.GetUnitImPairsOutside(model);
            unitImPairsInside.AddRange(unitImPairsOutside);

            foreach (var unitImPair in unitImPairsInside) {
                SetDeliveryFormOptionFor(model, unitImPair.Im);
            }

            // The page and the composition are handled after the IMs. They read their own options,
            // so the order does not change the outcome.
            SetDeliveryFormOptionFor(model, page);
            SetDeliveryFormOptionFor(model, softwareControllerRT);
        }

        /// <summary>
        /// The option is visible if at least one of OPC UA, ProDiag or Energy Suite is set and
        /// true. An unset option counts as off. For example, OPC UA unset, ProDiag false and Energy
        /// Suite true gives visible, while all three unset gives hidden.
        /// </summary>
        private static void SetDeliveryFormOptionFor(IGraph model, UserSelectionConfiguratorBusinessObject composition) {
            // The casts require boolean runtime options and a string delivery-form option under
            // the given parent. A different type throws.
            var opcUaOption = (UserSelectionConfiguratorOptionalBool)StructureHelper.GetRuntimeOptionOptionOfParent(model, composition, "OpcUaOption");
            var proDiagOption = (UserSelectionConfiguratorOptionalBool)StructureHelper.GetRuntimeOptionOptionOfParent(model, composition, "ProDiagOption");
            var energySuiteOption = (UserSelectionConfiguratorOptionalBool)StructureHelper.GetRuntimeOptionOptionOfParent(model, composition, "EnergySuiteOption");
            var deliveryFormOption = (UserSelectionConfiguratorOptionalString)StructureHelper.GetRuntimeOptionOptionOfParent(model, composition, "SelectedDeliveryForm");
            if ((opcUaOption.HasValue && opcUaOption.Value) || (proDiagOption.HasValue && proDiagOption.Value) ||
                (energySuiteOption.HasValue && energySuiteOption.Value)) {
                deliveryFormOption.Visible = true;
            } else {
                deliveryFormOption.Visible = false;
            }
        }
    }
}
