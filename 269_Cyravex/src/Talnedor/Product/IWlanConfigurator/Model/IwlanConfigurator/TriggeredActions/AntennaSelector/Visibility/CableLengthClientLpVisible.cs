/*
 * Recomputes, for each antenna entry in the model, which client LP cable lengths may be chosen and
 * whether that field is shown. Execute resolves the device page, its composition and the device
 * option once, then walks every antenna option. It passes the parent list element of each non-null
 * one, together with the shared device option, to SetClientLpCableLengthVisible. That method reads
 * the bushing, placed-outside and cable-length options under the element. It then picks the value
 * list from the device article's antenna connection type and sets visibility from the other two
 * options.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;


namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.TriggeredActions.AntennaSelector.Visibility;
/// <summary>
/// Sets the available values and the visibility of the client LP cable length
/// based on the device connection type, cabinet bushing and outside placement
/// </summary>
internal sealed class CableLengthClientLpVisible : IwlanTriggeredActionBase
{
    public CableLengthClientLpVisible(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) :
        base(serviceWrapper, modelInitializer)
    {
    }

    /// <summary>
    /// Yields the antenna, cabinet bushing and placed-outside keys in that order; as an iterator it
    /// builds them afresh on each enumeration and stores no list.
    /// </summary>
    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return IwlanConstants.CommonVariables.PropertiesKeys.Antenna;
            yield return IwlanConstants.CommonVariables.PropertiesKeys.CabinetBushing;
            yield return IwlanConstants.CommonVariables.PropertiesKeys.IsPlacedOutside;
        }
    }


    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject>? changedOptions)
    {

        // The device option is resolved once, outside the loop, because every antenna entry is
        // checked against the same device.
        var devicePage = IwlanStructureHelper.GetDevicePage(model);

        var deviceComposition = IwlanStructureHelper.GetDeviceComposition(model, devicePage);
        var deviceOption = IwlanStructureHelper.GetDeviceOption(model, deviceComposition);

        var allAntennaOptions = IwlanStructureHelper.GetAllAntennaOption(model);

        // With no antenna options the method returns before touching any field, so earlier
        // visibility and value lists stay as they were.
        if (allAntennaOptions == null || !allAntennaOptions.Any())
        {
            return;
        }

        foreach (var antennaSelection in allAntennaOptions)
        {
            if (null == antennaSelection)
            {
                continue;
            }

            // Options are looked up relative to the parent list element, so each antenna entry is
            // handled on its own without sharing state between iterations.
            var antennaComposition = UserSelectionConfiguratorHelper.GetParent(model, antennaSelection) as UserSelectionConfiguratorListElement;

            SetClientLpCableLengthVisible(model, antennaComposition, deviceOption);
        }
    }


    /// <summary>
    /// Logic to set client LP Cable Length visibility
    /// </summary>
    /// <param name="model"></param>
    /// <param name="antennaComposition"></param>
    /// <param name="deviceOption"></param>
    private void SetClientLpCableLengthVisible(IGraph model, UserSelectionConfiguratorListElement antennaComposition, UserSelectionConfiguratorOptionalString deviceOption)
    {
        var clientCabinetBushingOption = IwlanStructureHelper.GetClientCabinetBushingOption(model, antennaComposition);
        var clientIsPlacedOutsideOption = IwlanStructureHelper.GetClientIsPlacedOutsideOption(model, antennaComposition);

        var clientLpCableLengthOption = IwlanStructureHelper.GetClientLpCableLengthOption(model, antennaComposition);

        // With no device chosen, the field is hidden and the method returns before the value list
        // is replaced, so the previous list is kept.
        if (!deviceOption.HasValue)
        {
            clientLpCableLengthOption.Visible = false;
            return;
        }

        var antennaArticleNumber = ServiceWrapper.ProductService.GetArticlePropertyValue(deviceOption.Value, IwlanConstants.CommonVariables.ArticlePropertiesKeys.AntennaConnectionType).AsString();
        // A connection type exactly equal to "R-SMA Connector" selects CableLengths; any other
        // string, including an empty one, selects CableLengthsWithout03.
        var values = antennaArticleNumber == "R-SMA Connector" ? IwlanConstantLists.CableLengths : IwlanConstantLists.CableLengthsWithout03;

        // The list is applied before visibility is decided, so a field that ends up hidden still
        // carries the list that matches the device.
        SetAvailableValuesAndSelectValue(clientLpCableLengthOption, values);

        // Short-circuit && reads Value only after Visible and HasValue hold. For example, bushing
        // visible with value false and placed-outside visible with value true shows the field,
        // while bushing true hides it. That bushing-true case is the one CableLengthSsdLpVisible
        // shows instead.
        clientLpCableLengthOption.Visible = clientCabinetBushingOption.Visible && clientCabinetBushingOption.HasValue && !clientCabinetBushingOption.Value && clientIsPlacedOutsideOption.Visible && clientIsPlacedOutsideOption.HasValue && clientIsPlacedOutsideOption.Value;
    }
}
