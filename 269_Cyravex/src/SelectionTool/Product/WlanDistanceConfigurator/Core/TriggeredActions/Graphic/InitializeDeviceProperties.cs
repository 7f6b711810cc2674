/*
 * For each participant, fills the transmit power attenuation option with the fixed list from
 * WlanDistanceConfigurationHelper and tries to keep the current selection. It then empties the
 * list again when that participant has no device chosen. It reruns on the root, device, country,
 * IEEE standard and PROFINET triggers, but the list itself depends on none of those values, only
 * the device presence does.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.TriggeredActions.Graphic;

internal class InitializeDeviceProperties : WlanDistanceConfiguratorTriggeredAction
{
    public InitializeDeviceProperties(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos) : base(wlanDistanceConfiguratorMetaInfos)
    {
    }
    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.RootName;
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.Mlfb;
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.Country;
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.IeeeStandard;
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.ProfiNet;
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        SetParticipantTransmitPowerAttenuation(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant1);
        SetParticipantTransmitPowerAttenuation(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant2);
    }

    private void SetParticipantTransmitPowerAttenuation(IGraph model, string participant)
    {
        var participantMlfbOption = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, participant);
        var transmitPowerOption = WlanDistanceStructureHelper.GetTransmitPowerAttenuationOption(model, participant);
        SetTransmitPowerAttenuation(participantMlfbOption,  transmitPowerOption);
    }

    /// <summary>
    /// The order matters: the full list is always set first, and the later empty list overrides it.
    /// A participant without a device ends with no selectable attenuation, and its selection passes
    /// through the Try setter with nothing to choose from.
    /// </summary>
    private void SetTransmitPowerAttenuation(UserSelectionConfiguratorOptionalString participantMlfbOption, UserSelectionConfiguratorOptionalString transmitPowerOption)
    {
        var transmitPowerAttenuations = WlanDistanceConfigurationHelper.GetTransmitPowerAttenuationStringList().ToList();
        SetAvailableValuesAndTrySelectValue(transmitPowerOption,  transmitPowerAttenuations);
        if (!participantMlfbOption.HasValue)
        {
            SetAvailableValuesAndTrySelectValue(transmitPowerOption,  new List<string>());
        }
    }
}
