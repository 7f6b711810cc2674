/*
 * Installs a mocked IProductService that maps one article number to an image file, builds an
 * ArticleImageViewModel with one slot holding that article, and expects one slot whose single
 * image path is that file.
 */
using Cyravex.Base.Prism.SelectionTool.ImageGenerator.ViewModel;
using Cyravex.Business.SelectionTool.Services;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>The rack picture built from the article numbers of its slots, through the program's product service.</summary>
[Collection("ServiceLocator")]
public class ArticleImageViewModelTests
{
    [Fact]
    public void ASlotWithAnArticleShowsTheArticlesPhoto()
    {
        var product = new Mock<IProductService>();
        product.Setup(p => p.GetArticleImageProperties("6ES7511-1AK02-0AB0", null, null))
            .Returns(new Dictionary<string, string> { ["ArticleImage"] = "cpu1511.jpg" });
        // Installation goes through the static Locator, and xUnit does not run tests of the
        // ServiceLocator collection in parallel.
        Locator.Install(new Dictionary<Type, object> { [typeof(IProductService)] = product.Object });

        var viewModel = new ArticleImageViewModel([["6ES7511-1AK02-0AB0"]]);

        var slot = Assert.Single(viewModel.ArticleImageItemViewModels);
        Assert.Equal("cpu1511.jpg", Assert.Single(slot.ImageXamls).ImagePath);
    }
}
