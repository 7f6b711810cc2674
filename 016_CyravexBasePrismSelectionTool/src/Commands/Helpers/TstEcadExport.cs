/*
 * Collects the four metadata parts an ECAD export needs from a solution graph. Product properties
 * hold technical data and groups, looked up once for each distinct article Mlfb through the
 * product service, and plugin properties come from EcadExportPropertiesFactory. Translations cover
 * a fixed list of text ids in the current culture, and request information names the output.
 * GetAllMetadata is the public entry point and returns the parts as a tuple.
 */
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.TstEcad;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Helpers;

public class TstEcadExport
{
    private readonly IProductService _productService;
    private readonly ITextProvider<string> _textProvider;
    private readonly EcadExportPropertiesFactory _propertiesFactory;

    /// <summary>
    /// Every id here becomes a key in Translations.Texts, so ids must stay unique: ToDictionary
    /// throws on a duplicate key.
    /// </summary>
    private readonly IList<string> _ecadTextIds = new[]
    {
        "TstEcad.Functions.Control", "TstEcad.Functions.State", "TstEcad.Functions.Reset",
        "TstEcad.Functions.NeutralBlock",
        "TstEcad.PageName.ControllerCompleteOverview", "TstEcad.PageName.ControllerInfrastructure",
        "TstEcad.PageName.ControllerHeadModuleOverview", "TstEcad.PageName.ControllerModuleOverview",
        "TstEcad.PageName.Psu", "TstEcad.PageName.PunchDown", "TstEcad.PageName.Selectivity",
        "TstEcad.PageName.MainCurrentView", "TstEcad.PageName.LoadFeederCurrentMain",
        "TstEcad.PageName.LoadFeederCurrentHelper"
    };
    
    public TstEcadExport(IProductService productService, ITextProvider<string> textProvider,
        IPluginRepository plugins, IPluginGraphAccessorFactory graphAccessorFactory)
    {
        this._productService = productService;
        this._textProvider = textProvider;
        this._propertiesFactory = new EcadExportPropertiesFactory(plugins, graphAccessorFactory);
    }

    /// <summary>
    /// Takes a ready factory instead of building one from plugins and a graph accessor factory.
    /// </summary>
    public TstEcadExport(IProductService productService, ITextProvider<string> textProvider,
        EcadExportPropertiesFactory exportPropertiesFactory)
    {
        this._productService = productService;
        this._textProvider = textProvider;
        this._propertiesFactory = exportPropertiesFactory;
    }

    public (ProductProperties, EcadPluginProperties, Translations, GeneralRequestInformation) GetAllMetadata(
        ISolutionGraph solutionGraph, string outputName)
    {
        var productProperties = this.GetProductProperties(solutionGraph);
        var translations = this.GetTranslations();
        var generalRequestInformation = this.GetGeneralRequestInformation(outputName);
        return (
            productProperties,
            this._propertiesFactory.Produce(solutionGraph),
            translations,
            generalRequestInformation);
    }

    private ProductProperties GetProductProperties(ISolutionGraph solutionGraph)
    {
        // Materialized once because both lookups below enumerate it.
        var articles = solutionGraph.GetIdentifiables<Article>().ToList();
        var technicalData = this.GetAllTechnicalData(articles).ToList();
        var groups = this.GetAllGroups(articles).ToList();
        var productProperties = new ProductProperties()
        {
            TechnicalData = technicalData,
            Groups = groups
        };

        return productProperties;
    }

    private Translations GetTranslations()
    {
        // Language is the two-letter ISO code of the provider's current culture, e.g. "de" for
        // de-DE, and each text id maps to its text from the same provider.
        return new Translations
        {
            Language = this._textProvider.CurrentCulture.TwoLetterISOLanguageName,
            Texts = this._ecadTextIds.ToDictionary(id => id, id => this._textProvider.GetText(id))
        };
    }

    private GeneralRequestInformation GetGeneralRequestInformation(string outputName)
    {
        // The output type is fixed to TIA; only the name varies.
        return new GeneralRequestInformation
        {
            OutputName = outputName,
            OutputType = OutputType.TIA
        };
    }

    private IEnumerable<Group> GetAllGroups(IEnumerable<Article> articles)
    {
        // Articles sharing an Mlfb are queried once, so three articles with two distinct Mlfb
        // values give two GetGroups calls. Each returned pair maps its second item to Name and its
        // first to Member. The result stays lazy until GetProductProperties calls ToList.
        return articles.DistinctBy(article => article.Mlfb)
            .SelectMany(article => this._productService.GetGroups(article.Mlfb))
            .Select(item => new Group
            {
                Name = item.Item2,
                Member = item.Item1
            });
    }

    private IEnumerable<TechnicalData> GetAllTechnicalData(IEnumerable<Article> articles)
    {
        // Same distinct-Mlfb lookup as GetAllGroups; each item is an id, key and value triple, and
        // the value supplies both the display text and its unit name.
        return articles.DistinctBy(article => article.Mlfb)
            .SelectMany(article => this._productService.GetAllPropertyItems(article.Mlfb))
            .Select(item => new TechnicalData
            {
                Id = item.Item1,
                Key = item.Item2,
                Value = item.Item3.AsDisplayValue((CultureInfo)null, false),
                Unit = item.Item3.Unit.Name
            }).ToList();
    }
}
