/*
 * Fills each ASI system's master MLFB option with the articles that fit the selected master device
 * type. The candidates are the members of the article group named by the device type. They are
 * narrowed first by a failsafe check and then, for NetworkTransitions only, by a network-type
 * property. The host decides whether each filter applies.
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
    internal class SetAsiMasterMlfbs : AsiTriggeredAction {
        private readonly IProductService _productService;

        public SetAsiMasterMlfbs(IProductService productService, IAsiConfiguratorHost host) : base(host) {
            _productService = productService;
        }

        public override IEnumerable<string> Triggers {
            get {
                foreach (string trigger in Host.AsiMasterTriggers) {
                    yield return trigger;
                }
                // The device type option is listed as a trigger next to the host's master
                // triggers, because the MLFB list is derived from it.
                yield return "AsiMasterDeviceType";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
            foreach (UserSelectionConfiguratorComposition asiSystem in Host.GetAsiSystemCompositions(model)) {
                UserSelectionConfiguratorOptionalString option = AsiStructureHelper.GetAsiMasterMlfbOption(model, asiSystem);
                IEnumerable<string> availableMasters = GetAvailableAsiMasters(model, asiSystem);
                SetAvailableValuesAndSelectValue(option, availableMasters);
            }
        }

        public IEnumerable<string> GetAvailableAsiMasters(IGraph model, UserSelectionConfiguratorComposition composition) {
            string? deviceType = Host.GetDeviceTypeForAsiMaster(model, composition);

            // When no device type is selected the result is an empty list, which Execute still
            // passes on to the option.
            if (deviceType == null) {
                return Enumerable.Empty<string>();
            }

            IEnumerable<string> masters = _productService.GetArticleGroupMembers(deviceType, EditionsFilterMode.Use, ["AsiMaster"]);
            IEnumerable<string> filteredByFailsafe = GetMasterMlfbByFailsafe(model, masters);

            string? networkType = Host.GetNetworkType(model);

            // Network filtering needs both a non-empty network type and the NetworkTransitions
            // device type. For example, S7_1200 skips it whatever the host reports, and
            // AsiConfiguratorHost's null network type skips it in every case.
            if (string.IsNullOrEmpty(networkType) || deviceType != "NetworkTransitions") {
                return filteredByFailsafe;
            }

            return GetMasterMlfbByNetworkType(networkType, filteredByFailsafe);
        }

        private IEnumerable<string> GetMasterMlfbByFailsafe(IGraph model, IEnumerable<string> masters) {
            bool failsafeAllowed = Host.IsFailsafeMasterAllowed(model);

            if (!failsafeAllowed) {
                // Drops articles whose IsFailsafe property reads true. The Where is deferred, so
                // the product service is queried only when the result is enumerated.
                return masters.Where(mlfb => !_productService.GetArticlePropertyValue(mlfb, "IsFailsafe").AsBool());
            }

            return masters;
        }

        private IEnumerable<string> GetMasterMlfbByNetworkType(string networkType, IEnumerable<string> mlfbs) {
            // The network type string itself is the article property name being checked; only
            // articles for which that property reads true are kept.
            return mlfbs.Where(mlfb => _productService.GetArticlePropertyValue(mlfb, networkType).AsBool());
        }
    }
}
