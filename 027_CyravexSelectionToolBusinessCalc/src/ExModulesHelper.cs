/*
 * Sorts a device's modules and load groups into ex and non-ex by their product-service article
 * groups. It picks out ex modules and the load groups whose first module is an ex power module.
 * GetLoadGroups picks a calculation service by device type, and GetExLoadGroups filters and sorts
 * what it returns. The maximum output current is read as an article property, chosen from the
 * device's installation position and maximum temperature.
 */
using Cyravex.SelectionTool.Business.Calculation.IoSystems;

namespace Cyravex.SelectionTool.Business.Calculation;

public class ExModulesHelper(ISolutionGraph solutionGraph, IProductService productService)
{
    private readonly ISolutionGraph _solutionGraph = solutionGraph;
    private readonly IProductService _productService = productService;

    /// <summary>
    /// Mutates and returns the same list, removing ex modules unless they are also power modules;
    /// the ToList snapshot lets Remove run without changing the sequence being enumerated.
    /// </summary>
    public IEnumerable<Module> RemoveExModules(IList<Module> articles)
    {
        foreach (var module in articles.Where(article => IsExModule(article) && !IsExPowerModule(article)).ToList())
            articles.Remove(module);
        return articles;
    }

    public bool IsExModule(Article article)
    {
        return _productService.IsMemberOfArticleGroup(article?.Mlfb, "ExModule");
    }

    public bool IsExPowerModule(Article article)
    {
        return article != null && IsPowerModule(article.Mlfb) && IsExModule(article);
    }

    /// <summary>
    /// Decided by the group's first module only, so First throws if the group has no modules.
    /// </summary>
    public bool IsExLoadGroup(LoadGroupAccessory loadGroup)
    {
        return IsExPowerModule(loadGroup.Modules.First());
    }

    public bool HasExModules(Device device)
    {
        return device.GetArticlesPluggedInRacks<Module>(_solutionGraph).Any(IsExModule);
    }

    public IEnumerable<Module> GetExModules(Device device)
    {
        return device.GetArticlesPluggedInRacks<Module>(_solutionGraph).Where(IsExModule);
    }

    /// <summary>
    /// Each matching group has its Modules replaced by a list sorted by slot position in the rack,
    /// so callers see that group's modules in rack order.
    /// </summary>
    public IReadOnlyList<LoadGroupAccessory> GetExLoadGroups(Device device)
    {
        List<LoadGroupAccessory> filteredLoadGroups = [];
        foreach (var loadGroup in GetLoadGroups(device))
            if (IsExPowerModule(loadGroup.Modules.First()))
            {
                loadGroup.Modules = loadGroup.Modules.OrderBy(mod => mod.GetSlotIncoming(_solutionGraph).SlotPositionInRack).ToList();
                filteredLoadGroups.Add(loadGroup);
            }

        return filteredLoadGroups;
    }

    /// <summary>
    /// Groups match on the base unit's Mlfb, so a different group that shares a base unit article
    /// counts as contained.
    /// </summary>
    public static bool IsInExLoadGroups(IEnumerable<LoadGroupAccessory> exLoadGroups, LoadGroupAccessory loadGroup)
    {
        return exLoadGroups.Any(l => l.BaseUnit.Mlfb == loadGroup.BaseUnit.Mlfb);
    }

    public bool IsPowerModule(string mlfb)
    {
        return _productService.IsMemberOfArticleGroup(mlfb, "Powermodule");
    }

    /// <summary>
    /// Returns a null ampere value when either device property is missing, and any position other
    /// than exactly "vertical" counts as horizontal. For example, 55 °C picks
    /// SumCurrentMaxVerticalAbove50 when vertical but SumCurrentMaxHorizontalBelow60 when
    /// horizontal.
    /// </summary>
    public ValueWithUnit GetOutputCurrentMax(Device device, string moduleMlfb)
    {
        ValueWithUnit? temperatureMax = (device.GetProperty("TemperatureMax") as string)?.As(Unit.DegreeCentiGrade);
        string? installationPosition = device.GetProperty("InstallationPosition") as string;

        if (installationPosition == null || temperatureMax == null)
        {
            return ValueWithUnit.CreateNull(Unit.Ampere);
        }

        return installationPosition == "vertical"
            ? VerticalInstallationMaxOutputCurrent(moduleMlfb, temperatureMax)
            : HorizontalInstallationMaxOutputCurrent(moduleMlfb, temperatureMax);
    }

    private ValueWithUnit HorizontalInstallationMaxOutputCurrent(string forModule, ValueWithUnit withTemperatureMax)
    {
        return withTemperatureMax.AsDouble() > 60d
            ? _productService.GetArticlePropertyValue(forModule, "SumCurrentMaxHorizontalAbove60")
            : _productService.GetArticlePropertyValue(forModule, "SumCurrentMaxHorizontalBelow60");
    }

    private ValueWithUnit VerticalInstallationMaxOutputCurrent(string forModule, ValueWithUnit withTemperature)
    {
        return withTemperature.AsDouble() > 50d
            ? _productService.GetArticlePropertyValue(forModule, "SumCurrentMaxVerticalAbove50")
            : _productService.GetArticlePropertyValue(forModule, "SumCurrentMaxVerticalBelow50");
    }

    /// <summary>
    /// Only the first module goes to the calculation service; an empty sequence yields 0 A.
    /// </summary>
    public ValueWithUnit CalculateCurrentConsumption(IEnumerable<Module> forModules, ICalculationService calculationService)
    {
        Module? module = forModules.FirstOrDefault();

        if (module is not null)
        {
            var currentConsumption = calculationService.CalculateCurrentConsumption(module, _solutionGraph);
            return ValueWithUnit.Create(currentConsumption.CurrentConsumption, Unit.Ampere);
        }

        return ValueWithUnit.Create(0d, Unit.Ampere);
    }

    public IEnumerable<LoadGroupAccessory> GetLoadGroups(Device device)
    {
        return device.DeviceTypeId switch
        {
            "ET200_SP_HA" => new CalculationServiceEt200SpHa(_productService).GetLoadGroups(device, _solutionGraph),
            "ET200_SP" => CalculationServiceEt200Sp.GetLoadGroups(device, _solutionGraph, _productService),
            _ => Enumerable.Empty<LoadGroupAccessory>(),
        };
    }
}
