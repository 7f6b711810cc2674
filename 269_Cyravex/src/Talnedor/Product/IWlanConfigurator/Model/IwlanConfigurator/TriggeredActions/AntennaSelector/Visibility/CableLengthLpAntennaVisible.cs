/*
 * Shows the client LP antenna cable length field for each antenna entry only when that entry's
 * placed-outside option is visible and set to true. Execute fetches all antenna options, returns
 * at once if there are none, and skips null entries. It hands each remaining parent list element
 * to a static helper that writes Visible. No device lookup or value list is involved, so only
 * visibility changes here.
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
/// Sets the visibility of the client LP antenna cable length based on the outside placement
/// </summary>
internal sealed class CableLengthLpAntennaVisible : IwlanTriggeredActionBase
{
    public CableLengthLpAntennaVisible(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) :
        base(serviceWrapper, modelInitializer)
    {
    }

    /// <summary>
    /// Six keys are yielded, including both cable length keys and the configurator key, even though
    /// the visibility rule reads only the placed-outside option.
    /// </summary>
    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return IwlanConstants.CommonVariables.PropertiesKeys.CableLengthSsdLp;
            yield return IwlanConstants.CommonVariables.PropertiesKeys.CableLengthClientLp;
            yield return IwlanConstants.CommonVariables.PropertiesKeys.IwlanConfigurator;
            yield return IwlanConstants.CommonVariables.PropertiesKeys.Antenna;
            yield return IwlanConstants.CommonVariables.PropertiesKeys.CabinetBushing;
            yield return IwlanConstants.CommonVariables.PropertiesKeys.IsPlacedOutside;
        }
    }


    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject>? changedOptions)
    {

        var allAntennaOptions = IwlanStructureHelper.GetAllAntennaOption(model);

        // An empty or null option set leaves every antenna cable length field unchanged.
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

            // Each antenna option's parent element scopes the lookups below, so every entry's
            // field follows its own placed-outside option.
            var antennaComposition = UserSelectionConfiguratorHelper.GetParent(model, antennaSelection) as UserSelectionConfiguratorListElement;

            SetClientLpAntennaCableLengthVisible(model, antennaComposition);
        }
    }


    /// <summary>
    /// Logic to set client LP Antenna Cable Length visibility
    /// </summary>
    /// <param name="model"></param>
    /// <param name="antennaComposition"></param>
    private static void SetClientLpAntennaCableLengthVisible(IGraph model, UserSelectionConfiguratorListElement antennaComposition)
    {
        var clientIsPlacedOutsideOption = IwlanStructureHelper.GetClientIsPlacedOutsideOption(model, antennaComposition);

        var clientLpCableLengthAntennaOption = IwlanStructureHelper.GetClientLpAntennaCableLengthOption(model, antennaComposition);

        // Short-circuit && keeps Value from being read unless the option is visible and set.
        // Visible with value true shows the field; hidden, unset or false each hide it.
        clientLpCableLengthAntennaOption.Visible = clientIsPlacedOutsideOption.Visible && clientIsPlacedOutsideOption.HasValue && clientIsPlacedOutsideOption.Value;
    }
}
