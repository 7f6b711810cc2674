/*
 * Shows the redundancy page only when a specific power supply is chosen, the product service
 * reports redundancy support for it, it is not in the Siplus article group, and its output voltage
 * range lies within 12 V to 48 V. It re-evaluates whenever the PsuAssistant option or the selected
 * power supply changes.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Calculation.PowerSupplies;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Redundancy
{
    internal class ShowRedundancyPage(ServiceWrapper serviceWrapper) : TriggeredAction(serviceWrapper)
    {
        /// <summary>
        /// Bounds checked against the article's OutputVoltageMin and OutputVoltageMax properties.
        /// </summary>
        private readonly ValueWithUnit _minSupportedPsuOutputVoltage = ValueWithUnit.Create(12, Unit.Volt);
        private readonly ValueWithUnit _maxSupportedPsuOutputVoltage = ValueWithUnit.Create(48, Unit.Volt);

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "PsuAssistant";
                yield return "SelectedPowerSupply";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var selectedPsu = StructureHelper.GetSelectedPowerSupply(model);
            var supportsRedundancy = RedundancyUpdater.SupportsRedundancy(selectedPsu, ServiceWrapper.ProductService);
            var supportsPsuOutputVoltage = HasSupportedPsuOutputVoltage(selectedPsu, _minSupportedPsuOutputVoltage, _maxSupportedPsuOutputVoltage);

            // Both parts are required, so either no selection or the unspecified entry hides the
            // page.
            var isPowerSupplyChosen = !StructureHelper.IsUnspecifiedPowerSupplySelected(model) && selectedPsu != null;
            var selectedPsuIsNotSiplus = !ServiceWrapper.ProductService.IsMemberOfArticleGroup(selectedPsu, "Siplus");

            StructureHelper.GetRedundancyPage(model).Visible = isPowerSupplyChosen && supportsRedundancy && supportsPsuOutputVoltage && selectedPsuIsNotSiplus;
        }

        private bool HasSupportedPsuOutputVoltage(string psuArticleNumber, ValueWithUnit minSupportedPsuOutputVoltage, ValueWithUnit maxSupportedPsuOutputVoltage)
        {
            // Both bounds are inclusive: an article ranging from 12 V to 48 V passes, while one
            // reaching down to 5 V or up to 56 V fails.
            if (ServiceWrapper.ProductService.GetArticlePropertyValue(psuArticleNumber, "OutputVoltageMin") < minSupportedPsuOutputVoltage)
            {
                return false;
            }

            if (ServiceWrapper.ProductService.GetArticlePropertyValue(psuArticleNumber, "OutputVoltageMax") > maxSupportedPsuOutputVoltage)
            {
                return false;
            }

            return true;
        }
    }
}
