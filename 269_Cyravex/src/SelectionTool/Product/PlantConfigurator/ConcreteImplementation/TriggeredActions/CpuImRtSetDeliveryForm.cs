/*
 * Offers the same two delivery-form values on every SelectedDeliveryForm runtime option. This
 * covers the option of each IM in the inside and outside unit pairs, the one on the CpuIm page,
 * and the one in its SoftwareControllerRT composition. It reruns when units or the equal-IM
 * settings change, since these alter which IMs exist.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions {
    internal class CpuImRtSetDeliveryForm : TriggeredAction {
        public CpuImRtSetDeliveryForm(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

        public override IEnumerable<string> Triggers {
            get {
                yield return "Units";
                yield return "EqualIms";
                yield return "EqualOutsideIms";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
            // The list is fixed, so every target option receives the same two keys in the same
            // order.
            var possibleValues = new List<string> {
                "RuntimeOption_LieferformDownload",
                "RuntimeOption_LieferformColStandard"
            };
            // The page is found by name. The software controller composition is then looked up
            // beneath that page.
            var page = UserSelectionStructureHelper.GetPage(model, "CpuIm");
            var softwareControllerRT = UserSelectionStructureHelper.GetComposition(model, page, "SoftwareControllerRT");

            // ToList builds a new list, which lets the outside pairs be appended after the inside
            // ones.
            var unitImPairsInside = StructureHelper.GetUnitImPairsInside(model).ToList();
            var unitImPairsOutside = StructureHelper.GetUnitImPairsOutside(model);
            unitImPairsInside.AddRange(unitImPairsOutside);

            foreach (var unitImPair in unitImPairsInside) {
                var im = unitImPair.Im;
                // The explicit cast requires the found option to be an optional string. Any other
                // option type throws InvalidCastException.
                var deliveryFormOption = (UserSelectionConfiguratorOptionalString)StructureHelper.GetRuntimeOptionOptionOfParent(model, im, "SelectedDeliveryForm");
                SetAvailableValuesAndSelectValue(deliveryFormOption, possibleValues);
            }

            // The page and the software controller composition have their own delivery-form
            // options, separate from the per-IM ones, so each is filled as well.
            var deliveryFormOptionPage = (UserSelectionConfiguratorOptionalString)StructureHelper.GetRuntimeOptionOptionOfParent(model, page, "SelectedDeliveryForm");
            SetAvailableValuesAndSelectValue(deliveryFormOptionPage, possibleValues);

            var deliveryFormOptionSoftwareControllerRT = (UserSelectionConfiguratorOptionalString)StructureHelper.GetRuntimeOptionOptionOfParent(model, softwareControllerRT, "SelectedDeliveryForm");
            SetAvailableValuesAndSelectValue(deliveryFormOptionSoftwareControllerRT, possibleValues);
        }
    }
}
