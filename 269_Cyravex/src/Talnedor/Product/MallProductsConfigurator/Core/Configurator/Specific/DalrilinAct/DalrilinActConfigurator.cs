/*
 * Configures DALRILIN ACT under the single Kmat "3SU1" and chooses between two HTML resources.
 * InitialData takes the base data and switches article grouping on when any listed article has a
 * Rack parent in the solution graph. TextIds adds a group name and a suffix function, which the UI
 * can use to label these groups.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Resources;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.DalrilinAct;

/// <summary>
/// Configurator for DALRILIN ACT. Articles come from DalrilinActArticleProvider, and they are grouped
/// when any of them sits in a rack.
/// </summary>
internal class DalrilinActConfigurator : ExternalConfiguratorBase
{
    /// <summary>
    /// The constructor also passes this graph to DalrilinActArticleProvider;
    /// IsConfigurationWithGroups checks articles against it.
    /// </summary>
    private readonly ISolutionGraph _solutionGraph;

    public DalrilinActConfigurator(
        Device forDevice,
        ISolutionGraph solutionGraph,
        ExternalConfiguratorConnectionInfo connectionInfo,
        IDefaultHtmlModifierFactory modifiers,
        DalrilinActResultProcessor resultProcessor) :
        base(forDevice, new DalrilinActArticleProvider(solutionGraph), connectionInfo, modifiers, resultProcessor)
    {
        _solutionGraph = solutionGraph;
    }

    public override InitialData InitialData()
    {
        var initialData = base.InitialData();

        // The `with` expression copies the base record and changes only ShouldGroupArticles. The
        // articles are enumerated again in the Any check.
        return initialData with { ShouldGroupArticles = IsConfigurationWithGroups(initialData.Articles) };
    }

    public override TextIds TextIds
    {
        get
        {
            // GroupSuffixFunc maps a zero-based group index to a letter by adding 65, so 0 gives
            // 'A', 1 gives 'B' and 2 gives 'C'.
            return new TextIds
            {
                HeaderTextId = "DalrilinActConfigurator.Header",
                DescriptionTextId = "DalrilinActConfigurator.AboutConfig",
                OnlyWithInternetTextId = "DalrilinActConfigurator.OnlyWithInternet",
                DefaultArticleTextId = "DalrilinActConfigurator.Description",
                ErrorTextId = "DalrilinActConfigurator.Text.ErrorHappenedText",
                ErrorHeaderTextId = "DalrilinActConfigurator.Text.ErrorHappenedHeader",
                ConnectionFailedTextId = "DalrilinActConfigurator.Connection.FailedMessage",
                ConnectionFailedHeaderTextId = "DalrilinActConfigurator.Connection.FailedHeader",
                GroupTextId = "MallProductsConfigurator.DalrilinAct.GroupName",
                GroupSuffixFunc = i => $"{(char)(i + 65)}"
            };
        }
    }

    /// <summary>
    /// Returns false for an empty list. It returns true as soon as one article has a Rack parent.
    /// </summary>
    private bool IsConfigurationWithGroups(IEnumerable<Article> articles)
    {
        return articles.Any(a => _solutionGraph.GetParent<Rack>(a) is not null);
    }

    protected override IEnumerable<ConfiguratorVariant> Variants =>
        new ConfiguratorVariant { Kmat = "3SU1", TextId = "DalrilinActConfigurator.StartConfig" }.Yield();

    /// <summary>
    /// Shows the "First" resource until IsPreviouslyConfigured is true.
    /// </summary>
    protected override string BaseHtml =>
        !IsPreviouslyConfigured
            ? MallProductsResources.DalrilinActHtmlFirst
            : MallProductsResources.DalrilinActHtml;
}
