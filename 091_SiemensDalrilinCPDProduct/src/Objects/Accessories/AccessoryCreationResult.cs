using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    /// <summary>
    /// Defines the creation result of an accessory creator.
    /// </summary>
    public class AccessoryCreationResult
    {
        /// <summary>
        /// <see cref="AccessoryCreationStatus"/> of a accessory creation process.
        /// </summary>
        public AccessoryCreationStatus Status { get; }

        /// <summary>
        /// Contains all created additional articles.
        /// </summary>
        public IReadOnlyList<IReadOnlyArticle> CreatedArticles { get; }

        /// <summary>
        /// Copies the articles at construction, so later changes to the source sequence do not
        /// affect the result. The sequence must not be null.
        /// </summary>
        public AccessoryCreationResult(
            AccessoryCreationStatus status,
            IEnumerable<IReadOnlyArticle> createdArticles)
        {
            Status = status;
            // Wraps the copy read-only, so consumers cannot change the list.
            CreatedArticles = createdArticles.ToList().AsReadOnly();
        }

        /// <summary>
        /// For results with no created articles. CreatedArticles is empty and never null.
        /// </summary>
        public AccessoryCreationResult(
            AccessoryCreationStatus status)
        {
            Status = status;
            CreatedArticles = new List<IReadOnlyArticle>().AsReadOnly();
        }
    }
}
