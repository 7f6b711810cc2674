// TstWebServiceWrapper: the selection options' services handed in one by one, for a selection that runs outside the
// shell's container (missing from the first commit; the accessory-type service starts accessory selections with it).
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;

namespace Cyravex.Base.SelectionEngine;

public class TstWebServiceWrapper : ITstServiceWrapper
{
    /// <summary>
    /// Each service is stored as given, without null checks. The properties are get-only, so a
    /// wrapper never changes which services it hands out.
    /// </summary>
    public TstWebServiceWrapper(ISolutionGraph solutionGraph, IProductService productService, ICommercialService commercialService,
        ITextProvider<string> programTextProvider, ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService,
        IConfigurationWizardService configurationWizardService)
    {
        SolutionGraph = solutionGraph;
        ProductService = productService;
        CommercialService = commercialService;
        ProgramTextProvider = programTextProvider;
        LocaleAppComponent = localeAppComponent;
        AccessoryTypeService = accessoryTypeService;
        ConfigurationWizardService = configurationWizardService;
    }

    /// <summary>
    /// The only member that WithLocalSolutionGraph replaces; every other service is shared between
    /// the two wrappers.
    /// </summary>
    public ISolutionGraph SolutionGraph { get; }
    public IProductService ProductService { get; }
    public ICommercialService CommercialService { get; }
    public ITextProvider<string> ProgramTextProvider { get; }
    public ILocaleAppComponent LocaleAppComponent { get; }
    public IAccessoryTypeService AccessoryTypeService { get; }
    public IConfigurationWizardService ConfigurationWizardService { get; }

    public ITstServiceWrapper WithLocalSolutionGraph(ISolutionGraph graph)
    {
        // Returns a new wrapper with the same services and another solution graph, leaving this
        // one unchanged. A selection can then work on its own graph while other holders keep the
        // original.
        return new TstWebServiceWrapper(graph, ProductService, CommercialService, ProgramTextProvider, LocaleAppComponent,
            AccessoryTypeService, ConfigurationWizardService);
    }
}
