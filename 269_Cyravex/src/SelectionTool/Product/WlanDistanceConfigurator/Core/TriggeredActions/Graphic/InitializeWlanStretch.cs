/*
 * Recomputes the Fresnel zone radius and the free-space loss from the WLAN stretch and writes both
 * into their options, rounded to two decimals. The radius calculation reads further settings from
 * the model and the product service. The loss uses a frequency derived from the model, which is
 * why the country, standard and channel triggers rerun this action.
 */
using System;
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.TriggeredActions.Graphic;

internal class InitializeWlanStretch : WlanDistanceConfiguratorTriggeredAction
{
    private readonly WlanDistanceConfiguratorMetaInfos _wlanDistanceConfiguratorMetaInfos;

    public InitializeWlanStretch(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos) : base(wlanDistanceConfiguratorMetaInfos)
    {
        _wlanDistanceConfiguratorMetaInfos = wlanDistanceConfiguratorMetaInfos;
    }
    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.RootName;
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.WlanStretchPage.AntennaDistance;
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.Country;
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.IeeeStandard;
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.WlanChannel;
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var wlanDistanceOption = WlanDistanceStructureHelper.GetWlanStretch(model);
        // An unset stretch is written back into the model as 0, so the option holds a value
        // afterwards and both results are computed for a distance of 0.
        if (!wlanDistanceOption.HasValue)
        {
            wlanDistanceOption.Value = 0;
        }

        var wlanStretchInCentimeters = wlanDistanceOption.Value;
        
        var maximumStretchOption = WlanDistanceStructureHelper.GetRadiusFresnelZoneOption(model);
        var maximumStretch = WlanDistanceConfigurationHelper.CalcRadiusFresnelZone(model, _wlanDistanceConfiguratorMetaInfos.ProductService, wlanStretchInCentimeters);
        // A nonzero result is rounded to two places, for example 3.14159 becomes 3.14. Math.Round
        // with no mode rounds midpoints to even.
        maximumStretchOption.Value = Math.Abs(maximumStretch) > 0 ? Math.Round(maximumStretch, 2) : 0;

        var freeSpaceLossOption = WlanDistanceStructureHelper.GetFreeSpaceLossOption(model);
        var frequency = WlanDistanceConfigurationHelper.GetFrequency(model, _wlanDistanceConfiguratorMetaInfos.ProductService);
        var freeSpaceLoss = WlanDistanceConfigurationHelper.CalcFreeSpaceLoss(wlanStretchInCentimeters, frequency);
        freeSpaceLossOption.Value = Math.Abs(freeSpaceLoss) > 0 ? Math.Round(freeSpaceLoss, 2) : 0;
    }
}
