/*
 * Fills the energy transformer selector page when its trigger fires. Each of seven options gets
 * its allowed values and a selection through SetAvailableValuesAndSelectValue. The lists come from
 * fixed constant lists, from distinct numeric properties of the ET200_SP EnergyTransformer group,
 * and from the configurator type and article number given at construction. The base unit list
 * comes from that article's accessory structure when one exists, and from a product group
 * otherwise.
 */
using System.Globalization;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.Core.TriggeredActions;

internal class PopulateRootModel : TriggeredActionBase
{
    private readonly string _configuratorType;
    private readonly string _articleMlfb;

    public PopulateRootModel(string configuratorType, string articleMlfb)
    {
        _configuratorType = configuratorType;
        _articleMlfb = articleMlfb;
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "EnergyTransformerSelector";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var productService = ServiceLocator.Current.GetInstance<IProductService>();
        // ToList fixes the group members once, because the list is enumerated twice below, once
        // for each property list.
        var energyMeterMlfbs = productService.GetArticleGroupMembers("ET200_SP", EditionsFilterMode.None, "EnergyTransformer").ToList();
        var primaryCableDiameterValues = GetDistinctPropertyValues(productService, energyMeterMlfbs, "EnergyTransformerPrimaryCableDiameter");
        var accuracyClassValues = GetDistinctPropertyValues(productService, energyMeterMlfbs, "EnergyTransformerMeasurementAccuracy");

        var baseUnitOption = StructureHelper.GetStringOnPage(model, "Page", "BaseUnit");
        var energyTransformerEnableOption = StructureHelper.GetStringOnPage(model, "Page", "EnergyTransformerEnable");
        var secondaryCurrentOption = StructureHelper.GetStringOnPage(model, "Page", "SecondaryCurrent");
        var connectionTypeOption = StructureHelper.GetStringOnPage(model, "Page", "ConnectionType");
        var accuracyClassOption = StructureHelper.GetStringOnPage(model, "Page", "MeasurementAccuracy");
        var secondaryCableDiameterOption = StructureHelper.GetStringOnPage(model, "Page", "SecondaryCableDiameter");
        var primaryCableDiameterOption = StructureHelper.GetStringOnPage(model, "Page", "PrimaryCableDiameter");

        SetAvailableValuesAndSelectValue(baseUnitOption, GetBaseUnits());
        SetAvailableValuesAndSelectValue(energyTransformerEnableOption, ConstantLists.EnergyTransformerEnableValues);
        SetAvailableValuesAndSelectValue(secondaryCurrentOption, ConstantLists.SecondaryCurrentValues);
        SetAvailableValuesAndSelectValue(connectionTypeOption, GetConnectionTypeValues());
        SetAvailableValuesAndSelectValue(accuracyClassOption, accuracyClassValues);
        SetAvailableValuesAndSelectValue(secondaryCableDiameterOption, ConstantLists.SecondaryCableDiameterValues);
        SetAvailableValuesAndSelectValue(primaryCableDiameterOption, primaryCableDiameterValues);
    }

    private IEnumerable<string> GetBaseUnits()
    {
        var productService = ServiceLocator.Current.GetInstance<IProductService>();
        var accessoryTypeService = ServiceLocator.Current.GetInstance<Base.Services.IAccessoryTypeService>();
        var accessoryTypeReader = accessoryTypeService.GetAccessoryTypeReader(_articleMlfb);

        // With an accessory structure, base units are the accessory articles in the BaseUnit
        // group. Otherwise they are the ET200_SP BaseUnitForEnergyMeter members outside the Siplus
        // group. Both branches are deferred queries, evaluated when they are enumerated.
        return accessoryTypeReader.HasAccessoryStructure
            ? accessoryTypeReader.GetArticles().Where(item => productService.IsMemberOfArticleGroup(item.Mlfb, "BaseUnit")).Select(item => item.Mlfb)
            : productService
                .GetArticleGroupMembers("ET200_SP", EditionsFilterMode.None, "BaseUnitForEnergyMeter")
                .Where(mlfb => !productService.IsMemberOfArticleGroup(mlfb, "Siplus"));
    }

    private IEnumerable<string> GetConnectionTypeValues()
    {
        yield return "EnergyTransformerSelector.ConnectionType.OnePhase";
        yield return "EnergyTransformerSelector.ConnectionType.ThreePhase";

        // ThreeInOne is added only when the configurator type is EnergyTransformer480VSelector;
        // other types get just the one-phase and three-phase values.
        if (_configuratorType == "EnergyTransformer480VSelector")
        {
            yield return "EnergyTransformerSelector.ConnectionType.ThreeInOne";
        }
    }

    private static IEnumerable<string> GetDistinctPropertyValues(IProductService productService, IEnumerable<string> mlfbs, string key)
    {
        // Example: properties 2.5, null, 1.0, 2.5 become 2.5, null, 1.0 after Distinct, then 1.0
        // and 2.5 after dropping null and sorting. They are formatted invariantly as "1" and
        // "2.5".
        return mlfbs
            .Select(mlfb => EnergyTransformerCalculator.GetDoubleProperty(productService, mlfb, key))
            .Distinct()
            .Where(value => value.HasValue)
            .OrderBy(value => value)
            .Select(value => value.Value.ToString(CultureInfo.InvariantCulture));
    }

    protected override bool IsPrefered(string id)
    {
        // Returns false for every id, so this action marks no value as preferred.
        return false;
    }
}
