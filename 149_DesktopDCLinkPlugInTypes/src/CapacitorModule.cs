using System;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.PlugIn.Types
{
    /// <summary>
    /// Decorator of a PlugIn <see cref="IReadOnlyArticle"/> to realize the particular <see cref="IReadOnlyCapacitorModule"/> and <see cref="ICapacitorModule"/>.
    /// </summary>
    /// <param name="article">PlugIn article</param>
    public sealed class CapacitorModule(IReadOnlyArticle article) : ICapacitorModule
    {
        public string Id => Article.Id;
        public string Mlfb => Article.Mlfb;
        /// <summary>
        /// A missing stored creation time becomes DateTime.MinValue, so the property never holds
        /// null.
        /// </summary>
        public DateTime CreationTime { get; init; } = article.RestoreDateTime("CreationTime") ?? DateTime.MinValue;

        /// <summary>
        /// Id and Mlfb read through this property, so replacing it in an initializer changes them
        /// as well.
        /// </summary>
        public IReadOnlyArticle Article { get; init; } = article;
    }
}
