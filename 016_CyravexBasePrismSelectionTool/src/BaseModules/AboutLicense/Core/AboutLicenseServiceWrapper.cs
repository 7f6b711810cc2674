/*
 * Bundles twelve services into one object, so the about and license view models need only a single
 * constructor argument. Each service is exposed as a get-only property set once in the
 * constructor. The view models read settings, text, locale, file location, plugin disclaimers and
 * statistics through these properties.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Logging;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Plugin;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Core
{
  public class AboutLicenseServiceWrapper
  {
    /// <summary>
    /// Stores each argument as given without null checks, so a null service only fails when a
    /// consumer first uses it.
    /// </summary>
    public AboutLicenseServiceWrapper(IAppSettings appSettings,
      ICommercialService commercialService,
      IEditionsService editionsService,
      ILocaleAppComponent localeAppComponent,
      IProductService productService,
      IShortcutService shortcutService,
      IStatisticsService statisticsService,
      ITextAppComponent textAppComponent,
      IPluginRepository pluginRepository,
      IFileLocator fileLocator,
      IAppAssemblyService appAssemblyService,
      ITextProvider<string> textProvider)
    {
      AppSettings = appSettings;
      CommercialService = commercialService;
      EditionsService = editionsService;
      LocaleAppComponent = localeAppComponent;
      ProductService = productService;
      ShortcutService = shortcutService;
      StatisticsService = statisticsService;
      TextAppComponent = textAppComponent;
      PluginRepository = pluginRepository;
      FileLocator = fileLocator;
      AppAssemblyService = appAssemblyService;
      TextProvider = textProvider;


    }




    public IAppSettings AppSettings { get; }

    public ICommercialService CommercialService { get; }

    public IEditionsService EditionsService { get; }

    public ILocaleAppComponent LocaleAppComponent { get; }

    /// <summary>
    /// The terms-of-use view model asks this repository for the license and disclaimer entries for
    /// the current culture.
    /// </summary>
    public IPluginRepository PluginRepository { get; }
    /// <summary>
    /// Supplies the launcher path, whose directory is searched for the release notes and the HTML
    /// documents.
    /// </summary>
    public IFileLocator FileLocator { get; }

    public ITextProvider<string> TextProvider { get; }
    public IAppAssemblyService AppAssemblyService { get; }

    public IProductService ProductService { get; }

    public IShortcutService ShortcutService { get; }

    /// <summary>
    /// Records the privacy-policy choice whenever the user changes it.
    /// </summary>
    public IStatisticsService StatisticsService { get; }

    public ITextAppComponent TextAppComponent { get; }



  }
}
