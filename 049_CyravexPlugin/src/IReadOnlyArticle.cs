using System.Collections.Generic;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Read-only view of an article. IArticle extends it with setters and factory methods.
    /// </summary>
    [PublicAPI]
    public interface IReadOnlyArticle : IReadOnlyPropertyContainer, IReadOnlyAccessor, IReadOnlyNetworkConnectable, IReadOnlyLogicalConnectable
    {
        /// <summary>
        /// This amount of the article is in the device.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Some read-only key-value store with extension texts keys being technical identifiers and values beeing the strings.
        /// </summary>
        IReadOnlyDictionary<string, string> ExtensionTexts { get; }

        /// <summary>
        /// The identifier for this article.
        /// </summary>
        string Mlfb { get; }

        /// <summary>
        /// Returns the containers held by this article, not the container it sits in (see
        /// GetParentContainer).
        /// </summary>
        IEnumerable<IReadOnlyArticleContainer> GetContainers();

        IEnumerable<IReadOnlyAccessory> GetAccessories();

        IReadOnlyDevice GetDevice();

        IEnumerable<IReadOnlyNetworkInterface> GetNetworkInterfaces();

        /// <summary>
        /// The result can be expected to be null when the article is attached directly to the
        /// device rather than to a container.
        /// </summary>
        IReadOnlyArticleContainer GetParentContainer();

        /// <summary>
        /// Gets the slot assigned to this article.
        /// </summary>
        public IReadOnlySlot GetSlot()
        {
            // The default body returns null, so an implementation that does not override it
            // reports no slot.
            return null;
        }
    }
}
