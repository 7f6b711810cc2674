/*
 * Fills the selectable values of the ET200SP base-unit options whenever the base-unit option is
 * triggered. Each of the four connection options is read as an optional base-unit string and given
 * a fixed list of choices from Constants, which the base class helper
 * SetAvailableValuesAndSelectValue applies. The temperature compensation option is a bool that is
 * reset to false. The setters do not depend on each other, so their order in Execute only fixes
 * the order of updates.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions;

internal class BaseUnitValues : TriggeredAction
{
    public BaseUnitValues(ServiceWrapper serviceWrapper)
        : base(serviceWrapper)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            // Matches the ET200SP base-unit option name listed in ConnectionFactory.
            yield return "AccessoryPage_ET200SPAccessory_BaseUnitsOption";
        }
    }

    public override void Execute(IGraph model,
        IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        SetAvailableValuesForDiConnection(model);
        SetAvailableValuesForDqConnection(model);
        SetAvailableValuesForAiConnection(model);
        SetAvailableValuesForAqConnection(model);
        SetAvailableValuesForTemperatureCompensation(model);
    }

    /// <summary>
    /// AI and AQ offer two choices, with or without conductor, while DI and DQ offer one, two or
    /// three conductors.
    /// </summary>
    private void SetAvailableValuesForAqConnection(IGraph model)
    {
        var optionString = StructureHelper.GetOptionalBaseUnitString(model,
            "AccessoryPage_ET200SPAccessory_BaseUnitsOption_AQConnectionOption");
        var list = new List<string>
        {
            Constants.Import.AccessoryPage.Et200SpAqConnectionOption.WithConductor,
            Constants.Import.AccessoryPage.Et200SpAqConnectionOption.WithoutConductor
        };
        SetAvailableValuesAndSelectValue(optionString, list);
    }

    private void SetAvailableValuesForAiConnection(IGraph model)
    {
        var optionString = StructureHelper.GetOptionalBaseUnitString(model,
            "AccessoryPage_ET200SPAccessory_BaseUnitsOption_AIConnectionOption");
        var list = new List<string>
        {
            Constants.Import.AccessoryPage.Et200SpAiConnectionOption.WithConductor,
            Constants.Import.AccessoryPage.Et200SpAiConnectionOption.WithoutConductor
        };
        SetAvailableValuesAndSelectValue(optionString, list);
    }

    private void SetAvailableValuesForDqConnection(IGraph model)
    {
        var optionString = StructureHelper.GetOptionalBaseUnitString(model,
            "AccessoryPage_ET200SPAccessory_BaseUnitsOption_DQConnectionOption");
        var list = new List<string>
        {
            Constants.Import.AccessoryPage.Et200SpDqConnectionOption.OneConductor,
            Constants.Import.AccessoryPage.Et200SpDqConnectionOption.TwoConductor,
            Constants.Import.AccessoryPage.Et200SpDqConnectionOption.ThreeConductor
        };
        SetAvailableValuesAndSelectValue(optionString, list);
    }

    private void SetAvailableValuesForDiConnection(IGraph model)
    {
        var optionString = StructureHelper.GetOptionalBaseUnitString(model,
            "AccessoryPage_ET200SPAccessory_BaseUnitsOption_DIConnectionOption");
        var list = new List<string>
        {
            Constants.Import.AccessoryPage.Et200SpDiConnectionOption.OneConductor,
            Constants.Import.AccessoryPage.Et200SpDiConnectionOption.TwoConductor,
            Constants.Import.AccessoryPage.Et200SpDiConnectionOption.ThreeConductor
        };
        SetAvailableValuesAndSelectValue(optionString, list);
    }

    private void SetAvailableValuesForTemperatureCompensation(IGraph model)
    {
        var optionBool = StructureHelper.GetOptionalBaseUnitBool(model,
            "AccessoryPage_ET200SPAccessory_BaseUnitsOption_TemperatureCompensation");
        // Assigned on every trigger, so a value chosen earlier is overwritten each time the
        // base-unit option fires.
        optionBool.Value = false;
    }
}
