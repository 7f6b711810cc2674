/*
 * Fills each ASI system's data decoupling MLFB option with decoupling modules that match the
 * selected master device type. The candidates are the DataDecouplingModule members of the
 * AsInterface group, minus any that also belong to PowerSupply. A candidate is kept only if the
 * product service reports it as a member of the master's device type.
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
    internal class SetDataCouplingMlfbs : AsiTriggeredAction {
        private readonly IProductService _productService;

        public SetDataCouplingMlfbs(IProductService productService, IAsiConfiguratorHost host) : base(host) {
            _productService = productService;
        }

        /// <summary>
        /// Unlike most actions here, this one adds no host-supplied triggers; only these four
        /// option names are listed.
        /// </summary>
        public override IEnumerable<string> Triggers {
            get {
                yield return "AsiMasterDeviceType";
                yield return "AsiMasterMlfb";
                yield return "AsiPowerSupplyType";
                yield return "AsiDataCouplingType";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
            foreach (UserSelectionConfiguratorComposition asiSystem in Host.GetAsiSystemCompositions(model)) {
                UserSelectionConfiguratorOptionalString decouplingOption = AsiStructureHelper.GetAsiDecouplingMlfbOption(model, asiSystem);
                IEnumerable<string> availableDecouplings = GetAvailableAsiDataDecoupling(model, asiSystem, decouplingOption);
                SetAvailableValuesAndSelectValue(decouplingOption, availableDecouplings);
            }
        }

        private IEnumerable<string> GetAvailableAsiDataDecoupling(IGraph model, UserSelectionConfiguratorComposition composition, UserSelectionConfiguratorOptionalString option) {
            // A hidden option gets an empty list and causes no catalog lookup; this action never
            // sets the option's visibility itself.
            if (!option.Visible) {
                return Enumerable.Empty<string>();
            }

            // ToList fetches the group members once; the PowerSupply exclusion and the device-type
            // check below stay deferred until the result is enumerated.
            IEnumerable<string> options = _productService
                .GetArticleGroupMembers("AsInterface", EditionsFilterMode.Use, ["DataDecouplingModule"])
                .ToList()
                .Where(mlfb => !_productService.IsMemberOfArticleGroup(mlfb, "PowerSupply"));

            string? deviceType = Host.GetDeviceTypeForAsiMaster(model, composition);

            // The device type comes from the host, so a module survives only when its device-type
            // membership matches the type selected on this composition.
            return options.Where(mlfb => _productService.IsMemberOfDeviceType(mlfb, deviceType));
        }
    }
}
