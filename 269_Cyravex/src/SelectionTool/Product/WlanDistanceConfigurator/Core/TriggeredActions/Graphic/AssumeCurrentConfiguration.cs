/*
 * Mirrors the settings of the first participant and first antenna onto the second participant and
 * second antenna. It runs when the action named after this class is triggered, and it declares
 * ExecuteOnlyOnUserChange as true. Execute works through the option pairs in a fixed order: device
 * order number, transmit power attenuation, antenna order number, antenna amount, panel
 * feedthrough, lightning protection, then six cable options. For each pair, both options are read
 * from the model through WlanDistanceStructureHelper. The second option takes the first one's
 * value, or is cleared when the first has none. Some pairs also copy the list of available values
 * and, for cables, the visibility, while others copy only the value.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.TriggeredActions.Graphic
{
    /// <summary>
    ///     TriggeredAction der es ermöglicht, die vorherige Konfiguration anzunehmen.
    /// </summary>
    internal class AssumeCurrentConfiguration : WlanDistanceConfiguratorTriggeredAction
    {
        /// <summary>
        /// Held so that Execute can reach its ProductService for the access point check on device
        /// 1.
        /// </summary>
        private readonly WlanDistanceConfiguratorMetaInfos _wlanDistanceConfiguratorMetaInfos;

        /// <summary>
        ///     Standard Konstruktor. Es muss ein wlanDistanceConfiguratorMetaInfos sein.
        /// </summary>
        /// <param name="wlanDistanceConfiguratorMetaInfos"></param>
        public AssumeCurrentConfiguration(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos) :
            base(wlanDistanceConfiguratorMetaInfos)
        {
            _wlanDistanceConfiguratorMetaInfos = wlanDistanceConfiguratorMetaInfos;
        }

        /// <inheritdoc />
        public override bool ExecuteOnlyOnUserChange => true;

        /// <inheritdoc />
        public override IEnumerable<string> Triggers
        {
            get
            {
                // The only trigger name is the class name itself. None of the option names read in
                // Execute are listed here, so editing those options does not by itself match this
                // trigger list.
                yield return nameof(AssumeCurrentConfiguration);
            }
        }

        /// <inheritdoc />
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Participant 1 is always the source and participant 2 the target in this method;
            // further down, antenna 1 and antenna 2 play the same roles.
            var deviceMlfb1 = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant1);
            var deviceMlfb2 = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant2);

            // The order number is copied only when device 1 is set and the product service classes
            // it as an access point. A device 1 that is set but is not an access point still leads
            // to device 2 being cleared, so participant 2 never takes over a device that is not an
            // access point here.
            if (deviceMlfb1.HasValue && WlanDistanceConfigurationHelper.IsAccessPoint(_wlanDistanceConfiguratorMetaInfos.ProductService, deviceMlfb1.Value))
            {
                // Both the chosen order number and the selectable order numbers are copied, so
                // participant 2 ends with the same choice and the same list as participant 1.
                deviceMlfb2.Value = deviceMlfb1.Value;
                deviceMlfb2.AvailableValues = deviceMlfb1.AvailableValues;
            }
            else
            {
                // Only the value is removed on this path; the available values of device 2 stay as
                // they were.
                deviceMlfb2.ClearValue();
            }
            
            // Transmit power attenuation is looked up by participant name, like the device order
            // numbers above.
            var transmitPowerAttenuation1 = WlanDistanceStructureHelper.GetTransmitPowerAttenuationOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant1);
            var transmitPowerAttenuation2 = WlanDistanceStructureHelper.GetTransmitPowerAttenuationOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant2);

            if (transmitPowerAttenuation1.HasValue)
            {
                transmitPowerAttenuation2.Value = transmitPowerAttenuation1.Value;
            }
            else
            {
                transmitPowerAttenuation2.ClearValue();
            }

            // This runs after the if/else, so the list of permitted attenuations is copied even
            // when participant 1 has no attenuation selected and participant 2 was just cleared.
            transmitPowerAttenuation2.AvailableValues = transmitPowerAttenuation1.AvailableValues;

            // For the antenna order number only the value is mirrored; the available values and
            // visibility of antenna 2 are not touched.
            var antennaMlfb1 = WlanDistanceStructureHelper.GetAntennaMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna1);
            var antennaMlfb2 = WlanDistanceStructureHelper.GetAntennaMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna2);

            if (antennaMlfb1.HasValue)
            {
                antennaMlfb2.Value = antennaMlfb1.Value;
            }
            else
            {
                antennaMlfb2.ClearValue();
            }

            // Antenna amount follows the same pattern as the attenuation: value or clear, then the
            // list.
            var antennaAmount1 = WlanDistanceStructureHelper.GetAntennaAmountOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna1);
            var antennaAmount2 = WlanDistanceStructureHelper.GetAntennaAmountOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna2);

            if (antennaAmount1.HasValue)
            {
                antennaAmount2.Value = antennaAmount1.Value;
            }
            else
            {
                antennaAmount2.ClearValue();
            }

            // The available amounts are copied on both paths, including when antenna 2 was just
            // cleared.
            antennaAmount2.AvailableValues = antennaAmount1.AvailableValues;

            // Panel feedthrough, and the lightning protection below, copy the value or clear it
            // without touching available values or visibility.
            var panelFeedThrough01 = WlanDistanceStructureHelper.GetPanelFeedthroughOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna1);
            var panelFeedThrough2 = WlanDistanceStructureHelper.GetPanelFeedthroughOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna2);

            if (panelFeedThrough01.HasValue)
            {
                panelFeedThrough2.Value = panelFeedThrough01.Value;
            }
            else
            {
                panelFeedThrough2.ClearValue();
            }

            // Lightning protection is looked up per antenna name, the same as the panel
            // feedthrough.
            var lightningProtection1 = WlanDistanceStructureHelper.GetLightningProtectionOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna1);
            var lightningProtection2 = WlanDistanceStructureHelper.GetLightningProtectionOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna2);

            if (lightningProtection1.HasValue)
            {
                lightningProtection2.Value = lightningProtection1.Value;
            }
            else
            {
                lightningProtection2.ClearValue();
            }

            // Each of the six cable options is looked up by antenna name plus cable name. Each one
            // copies the value or clears it, then copies available values and visibility without a
            // condition.
            var cableAccessPointToAntenna1 = WlanDistanceStructureHelper.GetCableOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna1, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.CableAccessPointToAntenna);
            var cableAccessPointToAntenna2 = WlanDistanceStructureHelper.GetCableOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna2, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.CableAccessPointToAntenna);
            if (cableAccessPointToAntenna1.HasValue)
            {
                cableAccessPointToAntenna2.Value = cableAccessPointToAntenna1.Value;
            }
            else
            {
                cableAccessPointToAntenna2.ClearValue();
            }

            cableAccessPointToAntenna2.AvailableValues = cableAccessPointToAntenna1.AvailableValues;
            // Visibility follows the source whether or not a value was copied. For example, a
            // hidden cable with no value on antenna 1 leaves the antenna 2 cable cleared and
            // hidden.
            cableAccessPointToAntenna2.Visible = cableAccessPointToAntenna1.Visible;

            // Cable between access point and lightning protection, handled the same way as the
            // cable above.
            var cableAccessPointToLightningProtection1 = WlanDistanceStructureHelper.GetCableOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna1, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.CableAccessPointToLightningProtection);
            var cableAccessPointToLightningProtection2 = WlanDistanceStructureHelper.GetCableOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna2, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.CableAccessPointToLightningProtection);
            if (cableAccessPointToLightningProtection1.HasValue)
            {
                cableAccessPointToLightningProtection2.Value = cableAccessPointToLightningProtection1.Value;
            }
            else
            {
                cableAccessPointToLightningProtection2.ClearValue();
            }

            cableAccessPointToLightningProtection2.AvailableValues = cableAccessPointToLightningProtection1.AvailableValues;
            cableAccessPointToLightningProtection2.Visible = cableAccessPointToLightningProtection1.Visible;

            // Cable between access point and panel feedthrough, same pattern.
            var cableAccessPointToPanelFeedthrough1 = WlanDistanceStructureHelper.GetCableOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna1, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.CableAccessPointToPanelFeedthrough);
            var cableAccessPointToPanelFeedthrough2 = WlanDistanceStructureHelper.GetCableOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna2, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.CableAccessPointToPanelFeedthrough);
            if (cableAccessPointToPanelFeedthrough1.HasValue)
            {
                cableAccessPointToPanelFeedthrough2.Value = cableAccessPointToPanelFeedthrough1.Value;
            }
            else
            {
                cableAccessPointToPanelFeedthrough2.ClearValue();
            }

            cableAccessPointToPanelFeedthrough2.AvailableValues = cableAccessPointToPanelFeedthrough1.AvailableValues;
            cableAccessPointToPanelFeedthrough2.Visible = cableAccessPointToPanelFeedthrough1.Visible;

            // Cable between lightning protection and antenna, same pattern.
            var cableLightningProtectionToAntenna1 = WlanDistanceStructureHelper.GetCableOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna1, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.CableLightningProtectionToAntenna);
            var cableLightningProtectionToAntenna2 = WlanDistanceStructureHelper.GetCableOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna2, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.CableLightningProtectionToAntenna);
            if (cableLightningProtectionToAntenna1.HasValue)
            {
                cableLightningProtectionToAntenna2.Value = cableLightningProtectionToAntenna1.Value;
            }
            else
            {
                cableLightningProtectionToAntenna2.ClearValue();
            }

            cableLightningProtectionToAntenna2.AvailableValues = cableLightningProtectionToAntenna1.AvailableValues;
            cableLightningProtectionToAntenna2.Visible = cableLightningProtectionToAntenna1.Visible;

            // Cable between panel feedthrough and antenna, same pattern.
            var cablePanelFeedthroughToAntenna1 = WlanDistanceStructureHelper.GetCableOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna1, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.CablePanelFeedthroughToAntenna);
            var cablePanelFeedthroughToAntenna2 = WlanDistanceStructureHelper.GetCableOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna2, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.CablePanelFeedthroughToAntenna);
            if (cablePanelFeedthroughToAntenna1.HasValue)
            {
                cablePanelFeedthroughToAntenna2.Value = cablePanelFeedthroughToAntenna1.Value;
            }
            else
            {
                cablePanelFeedthroughToAntenna2.ClearValue();
            }

            cablePanelFeedthroughToAntenna2.AvailableValues = cablePanelFeedthroughToAntenna1.AvailableValues;
            cablePanelFeedthroughToAntenna2.Visible = cablePanelFeedthroughToAntenna1.Visible;

            // Cable between panel feedthrough and lightning protection; this is the last pair that
            // is copied.
            var cablePanelFeedthroughToLightningProtection1 = WlanDistanceStructureHelper.GetCableOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna1, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.CablePanelFeedthroughToLightningProtection);
            var cablePanelFeedthroughToLightningProtection2 = WlanDistanceStructureHelper.GetCableOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna2, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.CablePanelFeedthroughToLightningProtection);
            if (cablePanelFeedthroughToLightningProtection1.HasValue)
            {
                cablePanelFeedthroughToLightningProtection2.Value = cablePanelFeedthroughToLightningProtection1.Value;
            }
            else
            {
                cablePanelFeedthroughToLightningProtection2.ClearValue();
            }

            cablePanelFeedthroughToLightningProtection2.AvailableValues = cablePanelFeedthroughToLightningProtection1.AvailableValues;
            cablePanelFeedthroughToLightningProtection2.Visible = cablePanelFeedthroughToLightningProtection1.Visible;
        }
    }
}
