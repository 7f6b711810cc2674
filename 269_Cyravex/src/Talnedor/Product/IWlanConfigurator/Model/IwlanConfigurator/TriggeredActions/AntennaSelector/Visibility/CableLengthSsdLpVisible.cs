/*
 * Shows the cable length field for the cabinet bushing LP of each antenna entry only when that
 * entry's bushing and placed-outside options are both visible and set to true. Execute fetches all
 * antenna options, returns if there are none, and skips null entries. It passes each parent list
 * element to a static helper that reads the two options and writes Visible on the bushing LP cable
 * length option. The bushing test is the opposite of the one in CableLengthClientLpVisible.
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
/// Sets the Visibility of CableLength for the Cabinet Bushing LP
/// </summary>
internal sealed class CableLengthSsdLpVisible : IwlanTriggeredActionBase
{
    public CableLengthSsdLpVisible(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) :
        base(serviceWrapper, modelInitializer)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            // Yields four keys, starting with the client bushing cable length key, followed by
            // placed-outside, antenna and cabinet bushing.
            yield return IwlanConstants.CommonVariables.PropertiesKeys.CableLengthClientBushing;
            yield return IwlanConstants.CommonVariables.PropertiesKeys.IsPlacedOutside;
            yield return IwlanConstants.CommonVariables.PropertiesKeys.Antenna;
            yield return IwlanConstants.CommonVariables.PropertiesKeys.CabinetBushing;
        }
    }


    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject>? changedOptions)
    {

        var allAntennaOptions = IwlanStructureHelper.GetAllAntennaOption(model);

        // Without antenna options nothing is changed and no field is hidden.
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

            // The parent list element groups the bushing, placed-outside and cable length options
            // of one antenna entry, so the lookups below stay within that entry.
            var antennaComposition =
                UserSelectionConfiguratorHelper.GetParent(model, antennaSelection) as
                    UserSelectionConfiguratorListElement;
            SetClientCabinetBushingLpCableLengthVisible(model, antennaComposition);
        }
    }

    /// <summary>
    /// Logic to set Cabinet Bushing LP Cable Length visibility
    /// </summary>
    /// <param name="model"></param>
    /// <param name="antennaComposition"></param>
    private static void SetClientCabinetBushingLpCableLengthVisible(IGraph model,
        UserSelectionConfiguratorListElement antennaComposition)
    {
        var clientCabinetBushingOption =
            IwlanStructureHelper.GetClientCabinetBushingOption(model, antennaComposition);
        var clientIsPlacedOutsideOption =
            IwlanStructureHelper.GetClientIsPlacedOutsideOption(model, antennaComposition);

        var clientLpCableLengthOption =
            IwlanStructureHelper.GetClientCabinetBushingLpCableLengthOption(model, antennaComposition);

        // For example, bushing visible and true plus placed-outside visible and true shows the
        // field; bushing false hides it. Because CableLengthClientLpVisible requires bushing
        // false, at most one of the two LP cable length fields is shown for an entry.
        clientLpCableLengthOption.Visible = clientCabinetBushingOption.Visible && clientCabinetBushingOption.HasValue && clientCabinetBushingOption.Value && clientIsPlacedOutsideOption.Visible && clientIsPlacedOutsideOption.HasValue && clientIsPlacedOutsideOption.Value;
    }
}
