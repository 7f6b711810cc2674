/*
 * Immutable record holding three required string identifiers for an article. Instances are built
 * with an object initializer, and `with` expressions copy them through the private constructor
 * below.
 */
using System.Diagnostics.CodeAnalysis;

namespace Shared.DCLink.DomainModel.DcLink24V
{
    public sealed record ArticleData
    {
        public required string ArticleContainerId { get; init; }

        public required string ArticleId { get; init; }

        public required string OrderNumber { get; init; }

        public ArticleData()
        {

        }

        /// <summary>
        /// Takes the place of the copy constructor the compiler would generate for `with`. The
        /// attribute tells the compiler that this constructor sets all required members.
        /// </summary>
        [SetsRequiredMembers]
        private ArticleData(ArticleData original)
        {
            this.ArticleContainerId = original.ArticleContainerId;
            this.ArticleId = original.ArticleId;
            this.OrderNumber = original.OrderNumber;
        }
    }
}
