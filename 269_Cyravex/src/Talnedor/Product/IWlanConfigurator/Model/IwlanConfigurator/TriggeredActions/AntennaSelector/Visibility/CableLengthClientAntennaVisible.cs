/*
 * Recomputes, for every antenna option, the values and visibility of that antenna's client antenna
 * cable length. The device option is resolved once, page to composition to option, and shared by
 * all antennas. Its article's AntennaConnectionType decides the length list: "R-SMA Connector"
 * gets CableLengths, any other type gets CableLengthsWithout03. The length is shown only when the
 * cabinet bushing and placed-outside options are both visible and neither holds true.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.TriggeredActions.AntennaSelector.Visibility
{
    internal sealed class CableLengthClientAntennaVisible : IwlanTriggeredActionBase
    {
        public CableLengthClientAntennaVisible(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
                : base(serviceWrapper, modelInitializer)
        {
        }

        /// <summary>
        /// Reruns when the antenna, cabinet bushing or outside placement changes.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Antenna";
                yield return "CabinetBushing";
                yield return "IsPlacedOutside";
            }
        }

        public override void
                Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Resolved before the empty check, so this lookup chain runs even when there are no
            // antennas.
            UserSelectionConfiguratorComposition devicePage = model.GetDevicePage();
            UserSelectionConfiguratorComposition deviceComposition = model.GetDeviceComposition(devicePage);
            UserSelectionConfiguratorOptionalString deviceOption = model.GetDeviceOption(deviceComposition);

            List<UserSelectionConfiguratorOptionalString> allAntennaOptions = model.GetAllAntennaOption();

            if (allAntennaOptions == null || !allAntennaOptions.Any())
            {
                return;
            }

            foreach (var element in allAntennaOptions)
            {
                if (null != element)
                {
                    // The parent is cast to a list element, which is the type the length helpers
                    // take.
                    var antennaComposition = UserSelectionConfiguratorHelper.GetParent(model, element) as UserSelectionConfiguratorListElement;
                    SetClientAntennaCableLengthVisible(model, antennaComposition, deviceOption);
                }
            }
        }

        /// <summary>
        /// Refreshes both the available lengths and the visibility of one antenna's client antenna
        /// cable length.
        /// </summary>
        private void SetClientAntennaCableLengthVisible(
                IGraph model, UserSelectionConfiguratorListElement antennaComposition, UserSelectionConfiguratorOptionalString deviceOption)
        {
            UserSelectionConfiguratorOptionalBool clientCabinetBushingOption =
                    model.GetClientCabinetBushingOption(antennaComposition);

            UserSelectionConfiguratorOptionalBool clientIsPlacedOutsideOption =
                    model.GetClientIsPlacedOutsideOption(antennaComposition);

            UserSelectionConfiguratorOptionalString clientAntennaCableLengthOption =
                    model.GetClientAntennaCableLengthOption(antennaComposition);

            // Reads the device article's AntennaConnectionType through the product service, keyed
            // by the selected device value.
            string connectionTypeDevice = ServiceWrapper.ProductService.GetArticlePropertyValue(deviceOption.Value, "AntennaConnectionType").AsString();
            // Example: "R-SMA Connector" selects CableLengths. Any other string, including an
            // empty one, selects CableLengthsWithout03.
            var listToSet = connectionTypeDevice == "R-SMA Connector" ? IwlanConstantLists.CableLengths :
                    IwlanConstantLists.CableLengthsWithout03;

            // Available values are replaced on every run, so the list follows the current device.
            SetAvailableValuesAndSelectValue(clientAntennaCableLengthOption, listToSet);

            // An unset flag counts like false here. The length shows when bushing and outside are
            // visible and both are unset or false, and a true in either hides it.
            clientAntennaCableLengthOption.Visible = clientCabinetBushingOption.Visible &&
                                                     (!clientCabinetBushingOption.HasValue ||
                                                      !clientCabinetBushingOption.Value) &&
                                                     clientIsPlacedOutsideOption.Visible &&
                                                     (!clientIsPlacedOutsideOption.HasValue ||
                                                      !clientIsPlacedOutsideOption.Value);
        }
    }
}
