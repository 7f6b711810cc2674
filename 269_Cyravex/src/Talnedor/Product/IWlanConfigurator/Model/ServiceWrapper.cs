/*
 * Bundles the services that the IWlan configurator's actions receive from
 * IwlanConfiguratorFactory. The radio licence dictionary is fetched once in the constructor and
 * stored. The product-specific service itself is not kept, so nothing else on this wrapper can
 * call it later.
 */
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model;

public class ServiceWrapper : ServiceWrapperBase
{
    public ServiceWrapper(ILocaleAppComponent localeAppComponent, ISolutionGraph globalSolutionGraph, IProductService productService, ITextAppComponent textAppComponent, IProductSpecificService productSpecificService)
    {
        LocaleAppComponent = localeAppComponent;
        GlobalSolutionGraph = globalSolutionGraph;
        ProductService = productService;        
        TextAppComponent = textAppComponent;
        RadioLicences = productSpecificService.GetRadioLicenceDictionary();
    }

    /// <summary>
    /// Keyed by string, with each key mapping to its list of licence objects; the setter lets
    /// callers replace the whole dictionary.
    /// </summary>
    public Dictionary<string, List<RadioLicenceObject>> RadioLicences { get; set; }
}
