/*
 * Checks VariantsMedapsArticleListProvider.ProduceArticleList over a small catalog tree served by
 * a mocked GetCatalog: a root folder holding a family folder and an article, with the family
 * holding one empty variant folder.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.MedapsArticleListProviders;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Web;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>The article list that an information print makes of a variants folder.</summary>
public class VariantsMedapsArticleListProviderTests
{
    private static CatalogItem Item(string id, string type) => new(id, id, null, type, null, true);

    [Fact]
    public void AnArticleBesideTheFamilyFoldersLeavesTheVariantsListed()
    {
        var root = Item("Variants", "Folder");
        var family = Item("Family", "Folder");
        var article = Item("6ES7000-0AA00-0AA0", "Article");
        var variant = Item("Variant", "Folder");
        var children = new Dictionary<CatalogItem, IEnumerable<CatalogItem>>
        {
            [root] = [family, article], [family] = [variant], [variant] = [],
        };
        var products = new Mock<IProductService>();
        // Answers only requests under Family, giving the item's children from the dictionary, or
        // null for an item not in it.
        products.Setup(p => p.GetCatalog("Family", It.IsAny<CatalogItem>()))
            .Returns((string _, CatalogItem item) => children.GetValueOrDefault(item));
        var provider = new VariantsMedapsArticleListProvider(products.Object, Mock.Of<ITextProvider<string>>(), Mock.Of<IUrlService>(), Mock.Of<IAppSettings>());

        var leaves = provider.ProduceArticleList(root).ToList();

        // The article beside the family does not stop the walk, so the empty variant folder is the
        // only leaf listed.
        Assert.Equal("Variant", Assert.Single(leaves).TextContent);
    }
}
