/*
 * Print provider that adds a sustainability section to multi-content printing. CanPrint decides
 * from the selected sources whether the section is offered. GetPrintDataAsync pairs the result of
 * GetSustainabilityData with a template assembly path resolved under the configured data folder,
 * running both steps on the thread pool.
 */
using System.IO;
using Cyravex.Base.Printing;
using Cyravex.Base.SelectionTool.Services.Sustainability;
using Cyravex.Base.Text;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Sustainability;

public partial class SustainabilityPrintProvider : IMultiContentPrintProvider
{
    private readonly IConfiguration _configuration;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IDeviceGlobalWarmingPotentialValuesProvider _deviceGlobalWarmingProvider;
    private readonly IProjectGlobalWarmingPotentialValuesProvider _projectGlobalWarmingProvider;
    private readonly ITextAppComponent _textAppComponent;

    public SustainabilityPrintProvider(IConfiguration configuration, ISolutionGraph solutionGraph, IDeviceGlobalWarmingPotentialValuesProvider deviceGlobalWarmingProvider,
        IProjectGlobalWarmingPotentialValuesProvider projectGlobalWarmingProvider, ITextAppComponent textAppComponent)
    {
        _configuration = configuration;
        _solutionGraph = solutionGraph;
        _deviceGlobalWarmingProvider = deviceGlobalWarmingProvider;
        _projectGlobalWarmingProvider = projectGlobalWarmingProvider;
        _textAppComponent = textAppComponent;
    }
    
    public string DefaultReportNameTextId => string.Empty;

    public string ProviderId => "Sustainability";
    
    public int Sorting => 11;

    public bool CanPrint(IEnumerable<object?> sources)
    {
        var identifiables = sources.OfType<Identifiable>()
            .ToList();

        // Example: sources with no Identifiable at all, such as an empty selection, give true; a
        // selection containing a Device gives true; identifiables with no Device among them give
        // false.
        return !identifiables.Any() || identifiables.OfType<Device>().Any(); 
    }

    public bool IsDefaultSelected(IEnumerable<object> sources)
    {
        return false;
    }

    public async Task<PrintData> GetPrintDataAsync(IEnumerable<object?> printTargets)
    {
        // Task.Run moves template path resolution and data gathering onto the thread pool, so
        // awaiting callers are not blocked by that work.
        return await Task.Run(() =>
        {
            var path = GetTemplatePath(_configuration, "Sustainability");
            
            return new PrintData(GetSustainabilityData(), "Sustainability", path);
        });
    }

    public static string GetTemplatePath(IConfiguration configuration, string templateName)
    {
        return GetDataPath(configuration, $@"Printing\Templates\{templateName}.dll");
    }
    
    private static string GetDataPath(IConfiguration configuration, string pathRelativeToData)
    {
        // Example: base directory C:\App\ and data folder Data give
        // C:\App\Data\Printing\Templates\Sustainability.dll. A rooted DataFolderPath replaces the
        // base directory, because Path.Combine discards the parts before a rooted one.
        return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configuration.DataFolderPath, pathRelativeToData);
    }
}
