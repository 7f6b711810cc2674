/*
 * Maps article stores to and from plugin article containers. Each article is converted through
 * ArticleSerializationHelper, and the container-level SubType and Name are kept as container
 * properties. ArticleConfigBase decides when these overrides are called; they only supply the
 * container reads and writes. On store, every article is written with quantity 1 and its
 * manufacturer, then its own properties. On restore, articles the helper cannot construct are
 * skipped, and the container properties are read only after all articles have been added.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.PlugIn.Article;

namespace Desktop.Common.PlugIn.Types.Article;

public class ArticleConfig : ArticleConfigBase
{
    public ArticleConfig(string primaryContainerType)
        : base(primaryContainerType)
    {
    }

    public ArticleConfig(string primaryContainerType, IList<string> additionalContainerType)
        : base(primaryContainerType, additionalContainerType)
    {
    }

    protected override ArticleWithQuantity? ConstructOneArticle(IReadOnlyArticle article)
    {
        return ArticleSerializationHelper.ConstructOneArticle(article);
    }

    /// <summary>
    /// Removes both container-level properties, so a later restore finds neither a SubType nor a
    /// Name.
    /// </summary>
    protected override void DeleteArticleContainerProperties(IArticleContainer container)
    {
        ((IPropertyContainer)container).Delete("SubType");
        ((IPropertyContainer)container).DeleteString("Name");
    }

    protected override void DeleteArticles(IArticleContainer primaryContainer)
    {
        ArticleSerializationHelper.DeleteArticles(primaryContainer, null);
    }

    protected override void RestoreArticleContainerProperties(IReadOnlyArticleContainer container, ArticleStoreProperties? store)
    {
        // A null store means nothing is read from the container.
        if (store != null)
        {
            store.SubType = ((IReadOnlyPropertyContainer)container).Deserialize("SubType");
            store.Name = ((IReadOnlyPropertyContainer)container).RestoreString("Name");
        }
    }

    protected override void StoreArticleContainerProperties(IArticleContainer container, ArticleStoreProperties? store)
    {
        // A null store leaves the container unchanged, including any SubType or Name already
        // stored.
        if (store == null)
        {
            return;
        }
        ((IPropertyContainer)container).Serialize("SubType", store.SubType);
        // SubType is always written, but a null or empty Name deletes the stored string instead of
        // storing an empty value, so a restore reads it as absent.
        if (!string.IsNullOrEmpty(store.Name))
        {
            ((IPropertyContainer)container).StoreString("Name", store.Name);
        }
        else
        {
            ((IPropertyContainer)container).DeleteString("Name");
        }
    }

    protected override void StoreArticlesInArticleContainer(IArticleContainer container, IList<ArticleWithProperties> articles)
    {
        foreach (ArticleWithProperties article in articles)
        {
            // Each article is stored with a fixed quantity of 1, and the manufacturer is taken
            // from the article's Properties, which must therefore be non-null.
            ArticleWithQuantity articleWithQuantity = new ArticleWithQuantity(article.OrderNumber, article.Type, 1, article.Properties.Manufacturer);
            IArticle storedArticle = ArticleSerializationHelper.StoreOneArticleInArticleContainer(container, articleWithQuantity);
            // The properties are written onto the article object the helper returns, so they
            // attach to the article just stored.
            StoreArticleProperties(storedArticle, article.Properties);
        }
    }

    protected override IArticle StoreOneArticleInArticleContainer(IArticleContainer container, ArticleWithProperties articleWithProp)
    {
        // Uses the same quantity-1 conversion as StoreArticlesInArticleContainer but writes no
        // article properties; the caller gets the stored article to add them itself.
        ArticleWithQuantity article = new ArticleWithQuantity(articleWithProp.OrderNumber, articleWithProp.Type, 1, articleWithProp.Properties.Manufacturer);
        return ArticleSerializationHelper.StoreOneArticleInArticleContainer(container, article);
    }

    protected override ArticleStore RestoreArticleStore(IReadOnlyArticleContainer articleContainer)
    {
        // The store's properties object is created from the container type before any article is
        // read.
        ArticleStore articleStore = new ArticleStore(articleContainer.ContainerType, articleContainer.Id, CreateArticleStoreProperties(articleContainer.ContainerType));
        foreach (IReadOnlyArticle article in articleContainer.GetArticles())
        {
            ArticleWithQuantity? constructedArticle = ArticleSerializationHelper.ConstructOneArticle(article);
            // An article that the helper returns null for is dropped from the restored store
            // rather than failing the whole restore.
            if (constructedArticle == null)
            {
                continue;
            }
            // The stored article's Id is kept, and the manufacturer is set on fresh properties
            // before RestoreArticleProperties fills in the rest.
            ArticleWithProperties articleWithProperties = new ArticleWithProperties(constructedArticle.OrderNumber, constructedArticle.Type, article.Id) { Properties = CreateArticleProperties() };
            articleWithProperties.Properties.Manufacturer = constructedArticle.ManufacturerName;
            RestoreArticleProperties(article, articleWithProperties.Properties);
            articleStore.Articles.Add(articleWithProperties);
        }
        // Container-level properties go into the store's properties last, after all articles are
        // collected.
        RestoreArticleContainerProperties(articleContainer, articleStore.Properties);
        return articleStore;
    }
}
