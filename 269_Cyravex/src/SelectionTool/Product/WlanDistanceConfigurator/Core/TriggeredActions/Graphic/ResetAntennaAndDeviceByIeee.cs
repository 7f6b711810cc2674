/*
 * When the user changes the IEEE standard, clears the antenna article, antenna amount and device
 * article for both participants. Earlier choices may not fit the new standard, so the user has to
 * pick them again. The action sets ExecuteOnlyOnUserChange to true and listens only to the IEEE
 * standard trigger.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.TriggeredActions.Graphic;

internal class ResetAntennaAndDeviceByIeee : WlanDistanceConfiguratorTriggeredAction
{
    public ResetAntennaAndDeviceByIeee(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos) : base(wlanDistanceConfiguratorMetaInfos)
    {
    }

    public override bool ExecuteOnlyOnUserChange => true;

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.IeeeStandard;
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var antennaMlfbOption = WlanDistanceStructureHelper.GetAntennaMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna1);
        var antennaAmountOption = WlanDistanceStructureHelper.GetAntennaAmountOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna1);
        ResetAntennaAndAmountOption(antennaMlfbOption,  antennaAmountOption);
        
        var deviceMlfbOption = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant1);
        ResetDeviceOption(deviceMlfbOption);
        
        // The variables suffixed 1 hold the second antenna and the second participant, and those
        // without a suffix hold the first.
        var antennaMlfbOption1 = WlanDistanceStructureHelper.GetAntennaMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna2);
        var antennaAmountOption1 = WlanDistanceStructureHelper.GetAntennaAmountOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna2);
        ResetAntennaAndAmountOption(antennaMlfbOption1,  antennaAmountOption1);
        
        var deviceMlfbOption1 = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant2);
        ResetDeviceOption(deviceMlfbOption1);
    }
    
    /// <summary>
    /// The amount's available values are emptied only when it had a value; an amount that was
    /// already unset keeps its list. An antenna article that was already unset is left untouched.
    /// </summary>
    private void ResetAntennaAndAmountOption(UserSelectionConfiguratorOptionalString antennaMlfbOption,  UserSelectionConfiguratorOptionalString antennaAmountOption)
    {
        if (antennaMlfbOption.HasValue)
        {
            antennaMlfbOption.ClearValue();
        }
        if (antennaAmountOption.HasValue)
        {
            antennaAmountOption.ClearValue();
            SetAvailableValuesAndTrySelectValue(antennaAmountOption, Enumerable.Empty<string>());
        }
    }

    /// <summary>
    /// Only the chosen device is cleared; its available values are not touched here.
    /// </summary>
    private void ResetDeviceOption(UserSelectionConfiguratorOptionalString deviceMlfbOption)
    {
        if (deviceMlfbOption.HasValue)
        {
            deviceMlfbOption.ClearValue();
        }
    }
}
