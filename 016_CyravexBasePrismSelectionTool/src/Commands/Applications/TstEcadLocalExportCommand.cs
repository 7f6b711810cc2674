/*
 * Exports ECAD metadata for the solution to a local file. Execute runs the file save-as step, then
 * ExecuteAsync collects product, plugin, translation and request metadata through
 * Helpers.TstEcadExport. It writes that metadata with TstEcadJsonExport, passing the active .tia
 * path, and selects the result in Explorer. CreateEcadExportPropertiesFactory is the hook the two
 * subclasses override to give the factory a provider filter based on plugin assembly.
 */
using System.Diagnostics;
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.View;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.ViewModel;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.Plugin.TstEcad;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications;

public class TstEcadLocalExportCommand : ApplicationCommand
{
    private readonly IProductService _productService = global::Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IProductService>();
    private readonly IPluginGraphAccessorFactory _pluginGraphAccessorFactory = global::Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IPluginGraphAccessorFactory>();
    private readonly IPluginRepository _pluginRepository = global::Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IPluginRepository>();

    public override bool CanExecute(object parameter)
    {
        // Unlike the online export, there is no internet or login check; only a solution graph
        // with a Solution node is required.
        return SolutionGraph != null && SolutionGraph.Nodes.OfType<Solution>().Any();
    }

    public override void Execute(object parameter)
    {
        // A false result ends the command before any export starts. The parameter is passed as its
        // string form, or as null when absent.
        var specifiesFilePath = CommandContext.OnFileSaveAsExecute(parameter?.ToString(), false);
        if(specifiesFilePath is false)
            return;
        
        // This call is not awaited, so errors from the export are logged by the continuation.
        ExecuteAsync(parameter).ContinueWith(
            t => GLog.Error(t.Exception?.GetBaseException()),
            TaskContinuationOptions.OnlyOnFaulted);
    }

    /// <summary>
    /// The base factory gets no provider filter; subclasses set ProviderFilter on the instance
    /// returned here.
    /// </summary>
    protected virtual EcadExportPropertiesFactory CreateEcadExportPropertiesFactory()
    {
        return new EcadExportPropertiesFactory(_pluginRepository, _pluginGraphAccessorFactory);
    }

    public async Task ExecuteAsync(object parameter)
    {
        var fileProperties = CommandContext.GetFileProperties();
        
        // The project name is the active .tia file name without its extension; for example,
        // C:\Projects\Plant.tia gives Plant.
        var projectName = Path.GetFileNameWithoutExtension(fileProperties.ActivTiaFilePath);
        var ecadPropertieExporter = new Helpers.TstEcadExport(_productService, TextProvider, CreateEcadExportPropertiesFactory());
        var (productProperties, ecadPluginProperties, translations, generalRequestInformation) = ecadPropertieExporter.GetAllMetadata(SolutionGraph,
            projectName);
        var jsonExport = new TstEcadJsonExport();
        var resultFile = await jsonExport.CreateResultAsync(productProperties, ecadPluginProperties, translations, generalRequestInformation, fileProperties.ActivTiaFilePath);
        // A null or empty result means there is no file to show, so Explorer is not opened.
        if(string.IsNullOrEmpty(resultFile))
            return;
        
        // /select with the quoted path opens Explorer with the file highlighted. The quotes keep a
        // path that contains spaces together as one argument.
        var argument = "/select, \"" + resultFile + "\"";
        Process.Start("explorer.exe", argument);
    }
}

public class TstEcadLocalExportOnlySamplePluginCommand : TstEcadLocalExportCommand
{
    private const string SamplePluginName = "SamplePlugin";
    
    /// <summary>
    /// Reuses the base factory and only adds the filter.
    /// </summary>
    protected override EcadExportPropertiesFactory CreateEcadExportPropertiesFactory()
    {
        var factory = base.CreateEcadExportPropertiesFactory();
        factory.ProviderFilter = FilterProviderNotFromSamplePlugin;
        return factory;
    }

    /// <summary>
    /// Returns true only for providers whose assembly full name contains "SamplePlugin".
    /// </summary>
    private bool FilterProviderNotFromSamplePlugin(IQuadatoExportDataProvider provider)
    {
        // FullName can be null. In that case the pattern "is true" turns the null result into
        // false, so such providers do not pass this predicate.
        var hasSamplePluginInAssemblyName = provider.GetType().Assembly.FullName?.Contains(SamplePluginName);
        return hasSamplePluginInAssemblyName is true;
    }
}

public class TstEcadLocalExportEverythingButSamplePluginCommand : TstEcadLocalExportCommand
{
    private const string SamplePluginName = "SamplePlugin";
    
    protected override EcadExportPropertiesFactory CreateEcadExportPropertiesFactory()
    {
        var factory = base.CreateEcadExportPropertiesFactory();
        factory.ProviderFilter = FilterProviderNotFromSamplePlugin;
        return factory;
    }

    /// <summary>
    /// Gives the opposite of the sibling filter: true for every provider whose assembly full name
    /// lacks "SamplePlugin", including one whose full name is null.
    /// </summary>
    private bool FilterProviderNotFromSamplePlugin(IQuadatoExportDataProvider provider)
    {
        var hasSamplePluginInAssemblyName = provider.GetType().Assembly.FullName?.Contains(SamplePluginName);
        return !(hasSamplePluginInAssemblyName is true);
    }
}
