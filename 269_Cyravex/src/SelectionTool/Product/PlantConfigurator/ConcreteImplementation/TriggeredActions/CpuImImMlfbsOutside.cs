/*
 * Works out which interface module article numbers each outside unit may choose, or empties those
 * choices when no outside periphery device type is selected. Execute fetches the unit/IM pairs and
 * picks one of the two paths. Candidates come from MlfbHelper for the selected device and network
 * type. They then pass three filters in a fixed order: connection to an ET200AL unit, failsafe
 * selection, and AS interface modules on the unit. When all outside IMs are set to be equal, the
 * candidate lists of every pair are intersected and written only to the first pair's option. Each
 * filled option also receives the device type under the "DeviceType" key, and that key is removed
 * again when clearing.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Business.Services;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;

internal class CpuImImMlfbsOutside : TriggeredAction
{
    public CpuImImMlfbsOutside(ServiceWrapper serviceWrapper) : base(serviceWrapper)
    {
    }

    /// <summary>
    /// Option names whose change reruns this action; they cover periphery, communication, unit and
    /// IM choices.
    /// </summary>
    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "Periphery";
            yield return "Communication";
            yield return "UnitReserve";
            yield return "UnitModules";
            yield return "SignalCount";
            yield return "ModuleMlfb";
            yield return "EqualOutsideIms";
            yield return "OutsideIms";
            yield return "PeripheryOutside";
            yield return "UnitToConnectTo";
        }
    }

    /// <summary>
    /// Empties the IM option list of every pair and drops its "DeviceType" entry, so no option
    /// keeps a device type while offering no values.
    /// </summary>
    private void ClearAvailableValues(IGraph model, IEnumerable<UnitImPair> unitImPairs)
    {
        foreach (var option in unitImPairs.Select(unitImPair => StructureHelper.GetImMlfbOption(model, unitImPair.Im)))
        {
            SetAvailableValuesAndSelectValue(option, ConstantLists.Empty);
            option.TryRemove("DeviceType");
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var unitImPairs = StructureHelper.GetUnitImPairsOutside(model);
        if (StructureHelper.HasPeripheryOutsideDeviceType(model))
        {
            SetAvailableValues(model, unitImPairs);
        }
        else
        {
            ClearAvailableValues(model, unitImPairs);
        }
    }

    /// <summary>
    /// Removes every article of the "Cpu" group as soon as any other module row of the unit is an
    /// AS interface module with a count above zero; otherwise the list is returned as it came in.
    /// </summary>
    private IEnumerable<string> FilterByAsInterface(IGraph model, UnitImPair unitImPair, IEnumerable<string> mlfbs)
    {
        var unitOtherModuleRowData = ModuleRowDataHelper.GetUnitOtherModuleRowData(ServiceWrapper, model, unitImPair.Unit);
        var hasAsInterface = unitOtherModuleRowData.Any(IsAsInterface);
        return hasAsInterface
            ? mlfbs.Where(mlfb => !ServiceWrapper.IsMemberOfArticleGroup(mlfb, "Cpu"))
            : mlfbs;
    }

    /// <summary>
    /// A unit connected to an ET200AL keeps only articles that pass SupportsBaSend; any other unit
    /// checks each article against FilterByEt200ProProfisafe.
    /// </summary>
    private IEnumerable<string> FilterByConnectionToEt200Al(IGraph model, UnitImPair unitImPair, IEnumerable<string> mlfbs)
    {
        var isConnectedToEt200Al = UnitConnectionHelper.IsConnectedToEt200Al(model, unitImPair.Unit);
        return isConnectedToEt200Al ? mlfbs.Where(SupportsBaSend) : mlfbs.Where(mlfb => FilterByEt200ProProfisafe(model, mlfb));
    }

    /// <summary>
    /// With failsafe selected, an article passes only if its "Profisafe" property reads true;
    /// without failsafe, only articles that are not failsafe pass. The failsafe selection is read
    /// again for every article, because this method runs inside a Where lambda.
    /// </summary>
    private bool FilterByEt200ProProfisafe(IGraph model, string mlfb)
    {
        var failsafeSelected = StructureHelper.IsFailsafeSelected(model);
        return failsafeSelected ? ServiceWrapper.ProductService.GetPropertyValueById(mlfb, "Profisafe", false).AsBool() : !ServiceWrapper.IsFailsafe(mlfb);
    }

    /// <summary>
    /// With failsafe selected, articles in neither the "Cpu" nor the "ImBasic" group always pass,
    /// while Cpu or ImBasic articles pass only if they are failsafe: a non-failsafe Cpu is dropped
    /// and a failsafe ImBasic is kept. Without failsafe the list is unchanged.
    /// </summary>
    private IEnumerable<string> FilterByFailsafe(IGraph model, IEnumerable<string> mlfbs)
    {
        var isFailsafeSelected = StructureHelper.IsFailsafeSelected(model);
        return isFailsafeSelected
            ? mlfbs.Where(mlfb => (!ServiceWrapper.IsMemberOfArticleGroup(mlfb, "Cpu") &&
                                   !ServiceWrapper.IsMemberOfArticleGroup(mlfb, "ImBasic")) || ServiceWrapper.IsFailsafe(mlfb))
            : mlfbs;
    }

    /// <summary>
    /// Chains the filters lazily, so nothing is evaluated until the setter enumerates the result.
    /// </summary>
    private IEnumerable<string> GetAvailableValues(IGraph model, UnitImPair unitImPair)
    {
        var deviceType = StructureHelper.GetSelectedPeripheryOutsideDeviceType(model);
        var networkType = StructureHelper.GetSelectedNetworkType(model);
        var mlfbs = MlfbHelper.GetAvailableIms(model, ServiceWrapper, deviceType, networkType);
        var connectedToEt200Al =  FilterByConnectionToEt200Al(model, unitImPair, mlfbs);
        var failsafe = FilterByFailsafe(model, connectedToEt200Al);
        return FilterByAsInterface(model, unitImPair, failsafe);
    }

    private bool IsAsInterface(ModuleRowData moduleRowData)
    {
        return moduleRowData.ModuleCount > 0 && ServiceWrapper.IsMemberOfArticleGroup(moduleRowData.Mlfb, "AsInterface");
    }

    private void SetAvailableValues(IGraph model, IEnumerable<UnitImPair> unitImPairs)
    {
        var isAllEqual = StructureHelper.AreAllOutsideImsEqual(model);
        if (isAllEqual)
        {
            // Equal IMs are meant to share one option, so each pair's candidates are intersected.
            // For example {X, Y, Z} and {Y, Z, W} give {Y, Z}. At least one pair is needed here,
            // because First throws on an empty sequence.
            var unitImPairsList = unitImPairs.ToList();
            var availableValues = unitImPairsList.Select(unitImPair => GetAvailableValues(model, unitImPair)).ToList();
            var equalAvailableValues = availableValues.Skip(1).Aggregate(availableValues.First(),
                (aggregator, next) => aggregator.Intersect(next));
            SetAvailableValues(model, unitImPairsList.First(), equalAvailableValues);
        }
        else
        {
            // IMs that differ get their own list per pair, with each pair filtered against its own
            // unit.
            foreach (var unitImPair in unitImPairs)
            {
                var availableValues = GetAvailableValues(model, unitImPair);
                SetAvailableValues(model, unitImPair, availableValues);
            }
        }
    }

    /// <summary>
    /// Writes the list through the base helper and then stamps the current outside device type on
    /// the same option.
    /// </summary>
    private void SetAvailableValues(IGraph model, UnitImPair unitImPair, IEnumerable<string> availableValues)
    {
        var deviceType = StructureHelper.GetSelectedPeripheryOutsideDeviceType(model);
        var option = StructureHelper.GetImMlfbOption(model, unitImPair.Im);
        SetAvailableValuesAndSelectValue(option, availableValues);
        option["DeviceType"] = deviceType;
    }

    /// <summary>
    /// True only for articles that belong to neither the "ImBasic" nor the "Cpu" group.
    /// </summary>
    private bool SupportsBaSend(string mlfb)
    {
        return !ServiceWrapper.IsMemberOfArticleGroup(mlfb, "ImBasic") && !ServiceWrapper.IsMemberOfArticleGroup(mlfb, "Cpu");
    }
}
