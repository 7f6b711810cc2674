using Cyravex.Business.SelectionTool.Model.Catalog;
using Cyravex.Business.SelectionTool.Model.Catalog.Visitor;
using Xunit;

namespace Cyravex.SelectionTool.Tests;

/// <summary>Cloning catalog nodes into a sub-catalog.</summary>
public class CatalogCloningTests
{
    private sealed class KindVisitor : CatalogVisitorBase<string>
    {
        public override string DoForFolderCatalogItem(FolderCatalogItem item) => "folder";

        public override string DoForSmartFolderCatalogItem(SmartFolderCatalogItem item) => "smart folder";
    }

    /// <summary>A smart folder's sub-catalog copy is still a smart folder to visitors.</summary>
    [Fact]
    public void SmartFolderSubCatalogIsVisitedAsSmartFolder()
    {
        var smartFolder = new SmartFolderCatalogItem("Favourites", "smart");

        var copy = smartFolder.AsSubCatalog();

        Assert.Equal("smart folder", copy.Visit(new KindVisitor()));
        Assert.Equal("smart", copy.Id);
    }
}
