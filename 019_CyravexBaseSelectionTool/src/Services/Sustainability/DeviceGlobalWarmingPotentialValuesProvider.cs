/*
 * Builds the sustainability summary for one device. It collects the device's articles from the
 * solution graph and lets the article provider turn them into per-Mlfb rows. It then adds the
 * device's SEP link, four localized column titles and four culture-formatted sums of those rows. A
 * device passed in is used as is; without one the selected device is used, and if neither exists
 * the result is null.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Base.Locale;




namespace Cyravex.Base.SelectionTool.Services.Sustainability;

public sealed class DeviceGlobalWarmingPotentialValuesProvider : IDeviceGlobalWarmingPotentialValuesProvider
{
    private readonly IProductService _productService;
    private readonly IArticlesGlobalWarmingPotentialValuesProvider _articlesGlobalWarmingProvider;
    private readonly ISustainabilityUrlProvider _sustainabilityUrlProvider;
    private readonly ISelectedDeviceProvider _selectedDeviceProvider;
    private readonly ILocaleAppComponent _localeAppComponent;
    /// <summary>
    /// Used to find the articles placed under the device.
    /// </summary>
    private readonly ISolutionGraph _solutionGraph;


    /// <summary>
    /// All six dependencies are stored as given; none is checked for null here.
    /// </summary>
    public DeviceGlobalWarmingPotentialValuesProvider(
        ISelectedDeviceProvider selectedDeviceProvider,
        IProductService productService,
        IArticlesGlobalWarmingPotentialValuesProvider articlesGlobalWarmingProvider,
        ISustainabilityUrlProvider sustainabilityUrlProvider,
        ILocaleAppComponent localeAppComponent,
        ISolutionGraph solutionGraph)
    {
        _productService = productService;
        _articlesGlobalWarmingProvider = articlesGlobalWarmingProvider;
        _sustainabilityUrlProvider = sustainabilityUrlProvider;
        _localeAppComponent = localeAppComponent;
        _solutionGraph = solutionGraph;
        _selectedDeviceProvider = selectedDeviceProvider;
    }

    public DeviceGlobalWarmingPotential? GetDeviceGlobalWarmingPotential(Device? device = null)
    {
        // Null means use the current selection; an explicit device is never replaced.
        var currentDevice = device == null ? _selectedDeviceProvider.GetCurrentDevice() : device;
        if (currentDevice is null)
        {
            return null;
        }

        var articles = currentDevice.GetArticlesAll<Article>(_solutionGraph);
        // Pseudo-articles are dropped and duplicates merged, so there can be fewer rows than
        // articles.
        var articleGlobalWarmingPotentials = _articlesGlobalWarmingProvider.GetArticlesGlobalWarmingPotentials(articles);
        // The SEP link comes from the device type id, not from any article. Titles use each
        // descriptor's Id in the current culture. Each sum folds one potential column over all
        // rows into a culture-formatted string.
        return new DeviceGlobalWarmingPotential
        {
            DeviceName = currentDevice.Name,
            Sep = _sustainabilityUrlProvider.GetDeviceTypeSustainabilityUrlById(currentDevice.DeviceTypeId),
            ArticleGlobalWarmingPotentials = articleGlobalWarmingPotentials,
            Titles = new GlobalWarmingPotentialTitles
            {
                SumOfGlobalWarmingPotentialTotalTitle = _productService.GetTechnicalText(SustainabilityPmds.PotentialTotal.Id, _localeAppComponent.CurrentCulture),
                SumOfGlobalWarmingPotentialDuringProductionTitle = _productService.GetTechnicalText(SustainabilityPmds.PotentialProduction.Id, _localeAppComponent.CurrentCulture),
                SumOfGlobalWarmingPotentialDuringOperationTitle = _productService.GetTechnicalText(SustainabilityPmds.PotentialOperation.Id, _localeAppComponent.CurrentCulture),
                SumOfGlobalWarmingPotentialAtTheEndOfLifeCycleTitle = _productService.GetTechnicalText(SustainabilityPmds.PotentialLifeCycle.Id, _localeAppComponent.CurrentCulture)
            },
            SumOfGlobalWarmingPotentialTotal = articleGlobalWarmingPotentials.CalculateSumOf(x => x.GlobalWarmingPotentialTotalWithUnit, _localeAppComponent.CurrentCulture),
            SumOfGlobalWarmingPotentialDuringOperation = articleGlobalWarmingPotentials.CalculateSumOf(x => x.GlobalWarmingPotentialDuringOperationWithUnit, _localeAppComponent.CurrentCulture),
            SumOfGlobalWarmingPotentialDuringProduction = articleGlobalWarmingPotentials.CalculateSumOf(x => x.GlobalWarmingPotentialDuringProductionWithUnit, _localeAppComponent.CurrentCulture),
            SumOfGlobalWarmingPotentialAtTheEndOfLifeCycle = articleGlobalWarmingPotentials.CalculateSumOf(x => x.GlobalWarmingPotentialAtTheEndOfLifeCycleWithUnit, _localeAppComponent.CurrentCulture)
        };
    }
}
