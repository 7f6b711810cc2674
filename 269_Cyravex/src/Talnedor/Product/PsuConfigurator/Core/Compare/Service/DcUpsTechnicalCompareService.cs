/*
 * Assembles DC UPS technical compare tables by driving one injected compare table builder. Each
 * public method first calls CreateCompareTable with the Mlfb columns and then appends data
 * providers in a fixed order. Finally, it returns the builder's Result, so these steps must run in
 * that sequence on the shared builder. The solution provider, which supplies the proposed order
 * quantity, always comes first. The PDF export adds configuration data before the PMD values,
 * while the configuration compare adds the fixed article property tree instead of PMD values. The
 * base interface's plain-Mlfb entry point is not supported.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Builder;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.DataProvider;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Shared.Units;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Helper;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.ValueObject;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Provider;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;
using Cyravex.Text;

namespace  Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Service;

public class DcUpsTechnicalCompareService : IDcUpsTechnicalCompareService, ITechnicalCompareService
{
    private readonly IProductService _productService;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICompareTableBuilder _compareTableBuilder;

    /// <summary>
    /// Builds a new list on each access, so every provider gets its own tree. Width is converted to
    /// millimetres, and ServiceLife carries five child rows that appear nested under it.
    /// </summary>
    private static IList<ArticlePropertyKeyTreeItem> SelectionTreeRows =>
        new List<ArticlePropertyKeyTreeItem>
        {
            new("ProtectionClass"),
            new("TemperatureMinHorizontalInstallation"),
            new("TemperatureMaxHorizontalInstallation"),
            new("MountingType"),
            new("Width", Unit.MilliMeter),
            new("Weight"),
            new("OutputCurrentMax"),
            new("ServiceLife")
            {
                Children = new List<ArticlePropertyKeyTreeItem>
                {
                    new("ServiceLife20"),
                    new("ServiceLife30"),
                    new("ServiceLife40"),
                    new("ServiceLife50"),
                    new("ServiceLife60")
                }
            }
        };

    public DcUpsTechnicalCompareService(
        IProductService productService,
        ILocaleAppComponent localeAppComponent,
        ITextProvider<string> textProvider,
        ICompareTableBuilder compareTableBuilder)
    {
        _productService = productService;
        _localeAppComponent = localeAppComponent;
        _textProvider = textProvider;
        _compareTableBuilder = compareTableBuilder;
    }

    /// <summary>
    /// The columns come from the caller's Mlfbs, while the solution properties come from the
    /// configuration items; the two are not cross-checked here.
    /// </summary>
    public CompareTable GetTechnicalCompareTableForTechnicalValues(IList<string> mlfbs,
        IEnumerable<DcUpsConfigurationItem> configurationItems)
    {
        _compareTableBuilder.CreateCompareTable(mlfbs);
        AddSolutionProperties(configurationItems, _compareTableBuilder);
        AddPmdProperties(_compareTableBuilder);
        return _compareTableBuilder.Result;
    }

    public CompareTable GetTechnicalCompareTableForPdfExport(IList<DcUpsConfigurationItem> configurationItems)
    {
        // Extracted with the PDF-export flag set, so the columns follow that selection.
        // AddSolutionProperties extracts again with the flag cleared.
        var articles = DcUpsTechnicalCompareHelper.ExtractArticlesFromConfigurationItems(configurationItems, true);

        _compareTableBuilder.CreateCompareTable(articles.Select(a => a.Mlfb).ToList());
        AddSolutionProperties(configurationItems, _compareTableBuilder);

        _compareTableBuilder.AddCompareProperties(
            new ConfigurationCompareDataProvider(configurationItems, _productService, _textProvider, _localeAppComponent));

        AddPmdProperties(_compareTableBuilder);
        return _compareTableBuilder.Result;
    }

    public CompareTable GetTechnicalCompareTableForConfigurationCompare(
        DcUpsConfigurationItem configurationItem)
    {
        // The main module's Mlfb is always the first column; the batteries' Mlfb is added only
        // when batteries are configured, giving one or two columns.
        var mlfbs = new List<string> {configurationItem.MainModule.Article.Mlfb};
        if (configurationItem.Batteries != null) mlfbs.Add(configurationItem.Batteries.Article.Mlfb);

        _compareTableBuilder.CreateCompareTable(mlfbs);

        AddSolutionProperties(new[] {configurationItem}, _compareTableBuilder);
        // Uses the fixed SelectionTreeRows tree and adds no PMD provider, unlike the other two
        // table methods.
        _compareTableBuilder.AddCompareProperties(
            new ArticleDbPropertiesProvider(SelectionTreeRows, _productService, _localeAppComponent));

        return _compareTableBuilder.Result;
    }

    /// <summary>
    /// The only key supplied is ProposedOrderQuantity, evaluated against articles extracted with
    /// the PDF-export flag cleared.
    /// </summary>
    private void AddSolutionProperties(IEnumerable<DcUpsConfigurationItem> configurations,
        ICompareTableBuilder compareTableBuilder)
    {
        compareTableBuilder.AddCompareProperties(new ConfiguredArticlePropertiesProvider(
            new[]
            {
                new SolutionPropertyKeyTreeItem("ProposedOrderQuantity")
            },
            DcUpsTechnicalCompareHelper.ExtractArticlesFromConfigurationItems(configurations, false),
            _productService, _localeAppComponent));
    }

    private void AddPmdProperties(ICompareTableBuilder compareTableBuilder)
    {
        compareTableBuilder.AddCompareProperties(new PmdCompareDataProvider(_productService, _localeAppComponent));
    }

    /// <summary>
    /// Only the configuration-aware methods produce tables; this interface member throws
    /// NotSupportedException.
    /// </summary>
    public CompareTable GetTechnicalCompareTable(IList<string> mlfbs)
    {
        throw new System.NotSupportedException();
    }
}
