/*
 * Keeps the service parameter given at construction and exposes six services that are looked up
 * from the global service locator only on first read and then cached, so the view models sharing
 * one core instance share the same service objects. Constructing the core resolves nothing; each
 * lookup happens inside the getter that first needs it.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.SmartFilters;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Models;

/// <summary>
///     Represents the smart filter model containing all needed structures for the smart filter.
/// </summary>
public class SmartFilterCore
{
    /// <summary>
    /// Each field stays null until its property's first read; ??= then stores the located instance,
    /// so later reads skip the locator unless the lookup returned null.
    /// </summary>
    private ILocaleAppComponent _localeAppComponent;
    private IMessenger _messenger;
    private IProductService _productService;
    private IXmlSmartFilterService _smartFilterService;
    private ISolutionGraph _solutionGraph;
    private ITextAppComponent _textAppComponent;

    public SmartFilterCore(SmartFilterServiceParameter smartFilterServiceParameter)
    {
        // Only the parameter is stored here; no service is resolved yet.
        SmartFilterServiceParameter = smartFilterServiceParameter;
    }

    public ILocaleAppComponent LocaleAppComponent
    {
        get
        {
            return _localeAppComponent ??= ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        }
    }

    public IMessenger Messenger
    {
        get
        {
            return _messenger ??= ServiceLocator.Current.GetInstance<IMessenger>();
        }
    }

    public IProductService ProductService
    {
        get
        {
            return _productService ??= ServiceLocator.Current.GetInstance<IProductService>();
        }
    }

    public SmartFilterServiceParameter SmartFilterServiceParameter { get; set; }

    public IXmlSmartFilterService SmartFilterService
    {
        get
        {
            return _smartFilterService ??= ServiceLocator.Current.GetInstance<IXmlSmartFilterService>();
        }
    }

    public ISolutionGraph SolutionGraph
    {
        get
        {
            return _solutionGraph ??= ServiceLocator.Current.GetInstance<ISolutionGraph>();
        }
    }

    public ITextAppComponent TextAppComponent
    {
        get { return _textAppComponent ??= ServiceLocator.Current.GetInstance<ITextAppComponent>(); }
    }
}
