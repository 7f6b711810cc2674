/*
 * Resolves MlfbSearchService and TechnicalCompareService from a Unity container registered as the
 * shell registers them, over a mocked IProductService that holds the article data. CreateShell
 * registers the mocks as instances and the services as types, and returns the product mock so that
 * each test can feed it before resolving. The search test shows how a typed order number is
 * matched and how an empty text lists every article. The compare test shows how a technical
 * structure and each article's technical data become one compare row per structure entry.
 */
using System.Globalization;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Builder;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Business;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.ValueObjects;
using Cyravex.Shared.Units;
using Moq;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>
/// The product search and the technical compare as the shell registers them in its Unity container (267's
/// BootstrapperBase), over product data that the test makes.
/// </summary>
public class ProductSearchAndCompareTests
{
    /// <summary>
    /// Two order numbers whose article texts sort in the opposite order to the list GetAllMlfb
    /// returns, so the empty search shows the sort.
    /// </summary>
    private const string Cpu1511 = "6ES7511-1AK02-0AB0";
    private const string Cpu1512C = "6ES7512-1CK01-0AB0";

    private static (UnityContainer Container, Mock<IProductService> Product) CreateShell()
    {
        var container = new UnityContainer();
        var product = new Mock<IProductService>();
        var locale = new Mock<ILocaleAppComponent>();
        // A fixed current culture for services that read it from the locale component; the text
        // mocks below accept any culture.
        locale.SetupGet(l => l.CurrentCulture).Returns(CultureInfo.InvariantCulture);
        container.RegisterInstance(product.Object);
        container.RegisterInstance(locale.Object);
        container.RegisterInstance(Mock.Of<IXmlResourceService>());
        container.RegisterInstance(Mock.Of<IDeliveryXmlSerializer>());
        container.RegisterInstance(Mock.Of<IProductDefinitionGraphService>());
        // The search service is a container singleton, so repeated resolves share one instance,
        // while the builder and the compare service are built anew on each resolve.
        container.RegisterType<IMlfbSearchService, MlfbSearchService>(new ContainerControlledLifetimeManager());
        container.RegisterType<ICompareTableBuilder, CompareTableBuilder>();
        container.RegisterType<ITechnicalCompareService, TechnicalCompareService>();
        return (container, product);
    }

    [Fact]
    public void MlfbSearchFindsArticlesByOrderNumberAndListsAllForAnEmptySearchText()
    {
        var (container, product) = CreateShell();
        product.Setup(p => p.GetAllMlfb(It.IsAny<EditionsFilterMode>())).Returns(new[] { Cpu1512C, Cpu1511 });
        // Every article answers false for HideInProductSearch, so none of them is filtered out of
        // the search.
        product.Setup(p => p.GetArticlePropertyValue(It.IsAny<string>(), "HideInProductSearch")).Returns(ValueWithUnit.Create(false));
        product.Setup(p => p.GetDeviceTypeIdsForArticle(It.IsAny<string>(), It.IsAny<EditionsFilterMode>())).Returns(new[] { "S7_1500" });
        // The article text depends on the order number, which gives the empty search its sort key.
        product.Setup(p => p.GetArticleText(It.IsAny<string>(), It.IsAny<CultureInfo>(), It.IsAny<string>()))
               .Returns((string mlfb, CultureInfo _, string _) => mlfb == Cpu1511 ? "CPU 1511-1 PN" : "CPU 1512C-1 PN");

        var search = container.Resolve<IMlfbSearchService>();

        // Spaces and dashes of the typed order number do not matter.
        var hit = Assert.Single(search.CompareWithSearchString("6ES7 511 1AK02", null, null));
        Assert.Equal(Cpu1511, hit.Mlfb);

        // An empty search text lists every searchable article, ordered by article text.
        Assert.Equal(new[] { Cpu1511, Cpu1512C }, search.CompareWithSearchString(string.Empty, null, null).Select(result => result.Mlfb));
    }

    [Fact]
    public void TechnicalCompareSetsTheValuesOfTwoProductsSideBySide()
    {
        var (container, product) = CreateShell();
        // Every article maps to the same external id, so both share the technical structure that
        // is looked up under CPU_FAMILY.
        product.Setup(p => p.GetArticlePropertyValue(It.IsAny<string>(), "ExternalId")).Returns(ValueWithUnit.Create("CPU_FAMILY", Unit.String));
        var voltage = new Mock<ITechnicalStructureObject>();
        voltage.SetupGet(s => s.Id).Returns("SupplyVoltage");
        voltage.SetupGet(s => s.StructureKey).Returns("SupplyVoltage");
        // A numeric entry with no sub-structure and no range items, which makes it a single leaf
        // row.
        voltage.SetupGet(s => s.Type).Returns(TechnicalStructureTypes.Num);
        voltage.SetupGet(s => s.SubStructure).Returns(new List<ITechnicalStructureObject>());
        voltage.SetupGet(s => s.NumericRangeItems).Returns(Enumerable.Empty<string>());
        product.Setup(p => p.GetTechnicalStructure("CPU_FAMILY")).Returns(new[] { voltage.Object });
        product.Setup(p => p.GetTechnicalText("SupplyVoltage", It.IsAny<CultureInfo>())).Returns("Supply voltage");
        // 24 V for one article and 230 V for the other under the same structure key, so the row
        // holds one value per article.
        product.Setup(p => p.GetTechnicalDatas(Cpu1511)).Returns(new[] { Tuple.Create("SupplyVoltage", ValueWithUnit.Create(24, Unit.Volt)) });
        product.Setup(p => p.GetTechnicalDatas(Cpu1512C)).Returns(new[] { Tuple.Create("SupplyVoltage", ValueWithUnit.Create(230, Unit.Volt)) });

        var table = container.Resolve<ITechnicalCompareService>().GetTechnicalCompareTable(new List<string> { Cpu1511, Cpu1512C });

        var row = Assert.Single(table.CompareTree);
        Assert.Equal("Supply voltage", row.LocalizedText);
        // Row values keep the order of the list passed in, each paired with its number read as a
        // double.
        Assert.Equal(new[] { (Cpu1511, 24d), (Cpu1512C, 230d) }, row.RowValues.Select(value => (value.Mlfb, value.Value.AsDouble())));
        // Both articles share one structure, so each is marked as a valid comparison.
        Assert.All(table.CompareTableResultsByMlfb.Values, status => Assert.Equal(ComparisonStatus.ValidComparison, status));
    }
}
