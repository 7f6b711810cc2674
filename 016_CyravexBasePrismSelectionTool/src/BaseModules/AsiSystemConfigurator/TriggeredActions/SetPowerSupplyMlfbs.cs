/*
 * Fills each ASI system's power supply MLFB option from the AsInterface power supplies, split by
 * the selected power supply type. Power24V keeps the supplies that are not data decoupling
 * modules, and AsiPower keeps those that are. Any other type, or no type at all, yields an empty
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Helper;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.TriggeredActions {
    internal class SetPowerSupplyMlfbs : AsiTriggeredAction {
        private readonly IProductService _productService;

        public SetPowerSupplyMlfbs(IProductService productService, IAsiConfiguratorHost host) : base(host) {
            _productService = productService;
        }

        public override IEnumerable<string> Triggers {
            get {
                // Only the power supply type triggers this action, since the list below depends
                // only on that type and the option's visibility.
                yield return "AsiPowerSupplyType";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
            foreach (UserSelectionConfiguratorComposition asiSystem in Host.GetAsiSystemCompositions(model)) {
                UserSelectionConfiguratorOptionalString option = AsiStructureHelper.GetAsiPowerSupplyMlfbOption(model, asiSystem);
                IEnumerable<string> availableValues = GetAvailableAsiPowerSupplies(model, asiSystem, option);
                SetAvailableValuesAndSelectValue(option, availableValues);
            }
        }

        private IEnumerable<string> GetAvailableAsiPowerSupplies(IGraph model, UserSelectionConfiguratorComposition composition, UserSelectionConfiguratorOptionalString option) {
            // A hidden option skips the catalog and gets an empty list.
            if (!option.Visible) {
                return Enumerable.Empty<string>();
            }

            // The list is built once, so both filters below work on the same fetched list.
            List<string> powerSupplies = _productService.GetArticleGroupMembers("AsInterface", EditionsFilterMode.Use, ["PowerSupply"]).ToList();

            UserSelectionConfiguratorOptionalString powerSupplyType = AsiStructureHelper.GetPowerSupplyTypeOption(model, composition);

            // ValueIsEqualTo compares against the exact value strings offered by
            // SetAvailablePowerSupplyTypes. The Where stays deferred, so the group checks run only
            // when the result is enumerated.
            if (powerSupplyType.ValueIsEqualTo("AsiConfigurator.PowerSupplyType.Power24V")) {
                return powerSupplies.Where(mlfb => !_productService.IsMemberOfArticleGroup(mlfb, "DataDecouplingModule"));
            }

            if (powerSupplyType.ValueIsEqualTo("AsiConfigurator.PowerSupplyType.AsiPower")) {
                return powerSupplies.Where(mlfb => _productService.IsMemberOfArticleGroup(mlfb, "DataDecouplingModule"));
            }

            // Reached when the type is None or the option is unset.
            return Enumerable.Empty<string>();
        }
    }
}
