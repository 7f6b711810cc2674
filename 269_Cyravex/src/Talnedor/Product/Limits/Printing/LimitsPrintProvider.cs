/*
 * Supplies the print system with a limits table for a device. CanPrint accepts a list of sources
 * when at least one is a device that has articles in the solution graph and offers the "Limits"
 * module. GetPrintData refreshes the shared limits view model for the chosen device, then turns
 * its limit items into print data with a localized headline and the "LimitsData" template. All
 * work is synchronous, and the returned task is already completed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.Printing;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.Configuration;
using Cyravex.Base.Locale;
using Cyravex.SelectionTool.Product.Limits.ViewModel;
using Cyravex.SelectionTool.Product.Limits.Printing;
using Cyravex.SelectionTool.Product.Limits.Printing.ValueObjects;

namespace Cyravex.Talnedor.Product.Limits.Printing;

// Druckt Grenzwerttabelle
internal class LimitsPrintProvider : ISingleContentPrintProvider
{
    #region Fields
    
    /// <summary>
    /// The same view model instance is refreshed for each print, so afterwards it holds the limits
    /// of the last printed device.
    /// </summary>
    private readonly LimitsViewModel _limitsViewModel;
    private readonly ILocaleAppComponent _localAppComponent;
    private readonly IProductApplicationService _productApplicationService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly ITextAppComponent _textAppComponent;
    private readonly IConfiguration _configuration;
    
    #endregion
    
    #region Ctr
    
    public LimitsPrintProvider(LimitsViewModel limitsViewModel, ITextAppComponent textAppComponent, 
        IProductApplicationService productApplicationService, 
        ISolutionGraph solutionGraph, ILocaleAppComponent localAppComponent, IConfiguration configuration)
    {
        _limitsViewModel = limitsViewModel;
        _textAppComponent = textAppComponent;
        _productApplicationService = productApplicationService;
        _solutionGraph = solutionGraph;
        _localAppComponent = localAppComponent;
        _configuration = configuration;
    }
    
    #endregion
    
    #region Properties

    public string DefaultReportNameTextId { get; }
    public string ProviderId => "Limits";
    public int Sorting => 3;
    
    #endregion
    
    #region Public Methods

    public bool CanPrint(IEnumerable<object> sources)
    {
        // An empty source list gives false.
        return sources.Any(CanPrint);
    }
    

    public Task<PrintData?> GetPrintData(object printTarget, ProviderConfiguration? configuration)
    {
        // A target that is not a device yields a completed task with null rather than an
        // exception.
        if (printTarget is not Business.SelectionTool.Model.Device device) return Task.FromResult<PrintData?>(null);
        // The refresh has to come before LimitItems is read below; otherwise the table would show
        // the previously loaded device.
        _limitsViewModel?.Refresh(device);
        
        // The headline joins the localized "Limits" text, a colon and a space, and the device's
        // identifiable text, for example "Limits: " followed by that text.
        var headLine = _textAppComponent.GetText("Limits") + ": " + PrintingHelper.GetIdentifiableText(device, _solutionGraph);
        
        var data = ProviderHelper.CreateLimitsData(_limitsViewModel?.LimitItems,
            _textAppComponent,
            false, 
            headLine, 
            _localAppComponent.CurrentCulture);

        // The template path is resolved from configuration using the same "LimitsData" name that
        // also labels the print data.
        string filename = PrintingHelper.GetTemplatePath(_configuration, "LimitsData");
        return Task.FromResult<PrintData?>(new PrintData(data, "LimitsData", filename));
    }


    public bool IsDefaultSelected(IEnumerable<object> sources)
    {
        // The result does not depend on the sources, so this provider is always preselected.
        return true;
    }

    #endregion
    
    #region Private Methods

    private bool CanPrint(object printTarget)
    {
        if (printTarget is not Device device) return false;
        // Devices without any articles in the solution graph are rejected before their modules are
        // queried.
        if (!_solutionGraph.GetArticles(device).Any()) return false;
        // The module id is matched exactly against "Limits", the same value as ProviderId.
        return _productApplicationService.GetModules(device, _solutionGraph).Select(m => m.ModuleId).Contains("Limits");
    }

    #endregion
}
