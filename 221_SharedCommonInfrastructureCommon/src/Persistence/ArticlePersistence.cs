/*
 * Writes article data into the project through two collaborators. An object manager creates,
 * removes and connects article objects. A property store, taken once from the persistence accessor
 * in the constructor, holds article properties. Reading is inherited from the read-only base,
 * which is built on the same store. The accessor must already hold a store when this class is
 * built, because reading Current throws otherwise, and a store set on the accessor later is not
 * seen here.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.Infrastructure.Commons.Persistence
{
    public class ArticlePersistence : ReadOnlyArticlePersistence, IArticlePersistence
    {
        private IPropertyPersistence PropertyPersistence { get; }
        private ISizerObjectManager ObjectManager { get; }

        public ArticlePersistence(IPersistenceAccessor persistenceAccessor, ISizerObjectManager objectManager) : base(
            persistenceAccessor.Current)
        {
            PropertyPersistence = persistenceAccessor.Current;
            ObjectManager = objectManager;
        }

        /// <summary>
        /// Removes every article whose stored ArticleAtConnectionType is missing or not
        /// DriveCliq-relevant and keeps the others, using a single call to the object manager.
        /// </summary>
        public void DeleteNonDqArticlesOnlyFromContainer(SizerArticleContainer sizerArticleContainer,
            IReadOnlyList<SizerArticle> sizerArticles)
        {
            var nonDqArticles = new List<SizerArticle>(sizerArticles.Count);

            foreach (var sizerArticle in sizerArticles)
            {
                var persistedArticleType =
                    PropertyPersistence.ReadEnum<ArticleAtConnectionType>(sizerArticle,
                        "ArticleAtConnectionType");
                // The property pattern makes a missing stored value count as not relevant, so
                // articles without a stored type are removed as well.
                var isDrivecliqArticle = persistedArticleType is { } type && type.IsDriveCliqRelevant();
                if (!isDrivecliqArticle)
                {
                    nonDqArticles.Add(sizerArticle);
                }
            }

            ObjectManager.RemoveArticlesFromContainer(sizerArticleContainer, nonDqArticles);
        }

        public void DeleteArticlesFromContainer(SizerArticleContainer sizerArticleContainer,
            IReadOnlyList<SizerArticle> sizerArticles)
        {
            ObjectManager.RemoveArticlesFromContainer(sizerArticleContainer, sizerArticles);
        }

        public SizerArticle StoreOneArticleInArticleContainer(SizerArticleContainer sizerArticleContainer,
            PersistedArticleWithQuantity articleWithQuantity)
        {
            var sizerArticle = new SizerArticle(ObjectManager.CreateArticleInArticleContainer(sizerArticleContainer,
                articleWithQuantity));

            // Only primary products get this flag, stored as the string "1"; for other types no
            // property is written at all, not a "0".
            if (PersistedArticleType.PrimaryProduct == articleWithQuantity.Type)
            {
                PropertyPersistence.WriteString(sizerArticle, "isPrimaryArticle",
                    "1");
            }

            // A null or empty manufacturer name leaves the property unwritten.
            if (!string.IsNullOrEmpty(articleWithQuantity.ManufacturerName))
            {
                PropertyPersistence.WriteString(sizerArticle, "ManufacturerName",
                    articleWithQuantity.ManufacturerName);
            }

            return sizerArticle;
        }

        public void Create24VNetWorkInterfaceForArticle(SizerArticle sizerArticle)
        {
            ObjectManager.Create24VNetWorkInterfaceForArticle(sizerArticle);
        }

        public void ConnectArticleToNetwork(SizerArticle sizerArticle, SizerNetwork sizerNetwork)
        {
            ObjectManager.ConnectArticleToNetwork(sizerArticle, sizerNetwork);
        }
    }
}
