/*
 * Recomputes, for every antenna option, the values and visibility of that antenna's client bushing
 * cable length. Besides antenna, bushing and placement changes, it also runs on IwlanConfigurator.
 * The device option is resolved once and reused. With no device value the length is hidden and its
 * list is left as it is. Otherwise the device's AntennaConnectionType picks the length list, and
 * the option is shown only when the cabinet bushing option is visible and true.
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
    internal sealed class CableLengthClientBushingVisible : IwlanTriggeredActionBase
    {
        public CableLengthClientBushingVisible(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
                : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                // IwlanConfigurator is a trigger for this action, unlike the other two visibility
                // actions here.
                yield return "IwlanConfigurator";
                yield return "Antenna";
                yield return "CabinetBushing";
                yield return "IsPlacedOutside";
            }
        }

        public override void
                Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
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
                if (element != null)
                {
                    var antennaComposition = UserSelectionConfiguratorHelper.GetParent(model, element) as UserSelectionConfiguratorListElement;
                    SetClientBushingCableLengthVisible(model, antennaComposition, deviceOption);
                }
            }
        }

        /// <summary>
        /// Hides the length or refreshes its list and visibility for one antenna, based on the
        /// device and the bushing flag.
        /// </summary>
        private void SetClientBushingCableLengthVisible(
                IGraph model, UserSelectionConfiguratorListElement antennaComposition, UserSelectionConfiguratorOptionalString deviceOption)
        {
            UserSelectionConfiguratorOptionalBool clientCabinetBushingOption =
                    model.GetClientCabinetBushingOption(antennaComposition);

            UserSelectionConfiguratorOptionalString clientBushingCableLengthOption =
                    model.GetClientBushingCableLengthOption(antennaComposition);

            // With no device selected the connection type cannot be looked up, so the length is
            // hidden and the method returns before setting any values.
            if (!deviceOption.HasValue)
            {
                clientBushingCableLengthOption.Visible = false;
                return;
            }

            string connectionTypeDevice = ServiceWrapper.ProductService.GetArticlePropertyValue(deviceOption.Value, "AntennaConnectionType").AsString();
            // Same rule as for the client antenna length: "R-SMA Connector" gets CableLengths,
            // anything else gets CableLengthsWithout03.
            var listToSet = connectionTypeDevice == "R-SMA Connector" ? IwlanConstantLists.CableLengths :
                    IwlanConstantLists.CableLengthsWithout03;

            SetAvailableValuesAndSelectValue(clientBushingCableLengthOption, listToSet);

            // The placed-outside option is not consulted. Example: bushing visible and true shows
            // the length, while false, unset or hidden hides it.
            clientBushingCableLengthOption.Visible = clientCabinetBushingOption.HasValue &&
                                                     clientCabinetBushingOption.Visible &&
                                                     clientCabinetBushingOption.Value;
        }
    }
}
