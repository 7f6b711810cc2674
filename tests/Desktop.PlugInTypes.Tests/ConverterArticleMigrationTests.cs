/*
 * Checks that ConverterArticleHelper.MigrateArticlesInContainer, given a container with one
 * secondary article, a successor order number and no updated device articles, keeps the old
 * article as an additional product and adds the successor as the primary product with quantity 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Converter.PlugIn.Types.Common;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.PlugInTypes.Tests;

public class ConverterArticleMigrationTests
{
    /// <summary>
    /// The fake article answers only its Mlfb and a "Type" property of "Article"; every other
    /// member returns null.
    /// </summary>
    private static IReadOnlyArticle SecondaryArticle(string orderNumber) => Fake<IReadOnlyArticle>.Of((name, args) => name switch
    {
        "get_Mlfb" => orderNumber,
        "GetProperty" when (string)args[0] == "Type" => "Article",
        _ => null
    });

    [Fact]
    public void Migrating_a_container_without_a_primary_article_keeps_its_articles_and_adds_the_successor_as_primary()
    {
        var container = Fake<IReadOnlyArticleContainer>.Of((name, _) => name == "GetArticles" ? new[] { SecondaryArticle("6SL31001BE211AB0") } : null);

        var migrated = ConverterArticleHelper.MigrateArticlesInContainer(container, "6SL31201TE213AD0", Array.Empty<UpdatedDeviceArticles>()).ToList();

        Assert.Equal(2, migrated.Count);
        Assert.Contains(migrated, a => a.OrderNumber == "6SL31001BE211AB0" && a.Type == ArticleType.AdditionalProduct);
        Assert.Contains(migrated, a => a.OrderNumber == "6SL31201TE213AD0" && a.Type == ArticleType.PrimaryProduct && a.Quantity == 1);
    }
}
