using System.Collections.Generic;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Writable view of an article. Members marked new shadow the read-only ones so that plugins
    /// holding this interface get mutable containers, devices and interfaces back.
    /// </summary>
    [PublicAPI]
    public interface IArticle : IReadOnlyArticle, IPropertyContainer, INetworkConnectable, ILogicalConnectable, IAccessor
    {
        /// <summary>
        /// This amount of the article is in the device.
        /// </summary>
        new int Count { get; set; }

        new IReadOnlyDictionary<string, string> ExtensionTexts { get; set; }

        /// <summary>
        /// The identifier for this article.
        /// </summary>
        new string Mlfb { get; set; }

        /// <summary>
        /// The container type decides what can later be attached to the new container.
        /// </summary>
        IArticleContainer CreateContainer(string containerType);

        /// <summary>
        /// Set isForeignArticle to true for an accessory whose part number is not one of the tool's
        /// own articles; it defaults to false.
        /// </summary>
        IAccessory CreateAccessory(string mlfb, bool isForeignArticle = false);

        void RemoveAccessory(IReadOnlyAccessory accessory);

        INetworkInterface CreateNetworkInterface(NetworkInterfaceDefinition definition);

        new IEnumerable<IArticleContainer> GetContainers();

        new IDevice GetDevice();

        new IEnumerable<INetworkInterface> GetNetworkInterfaces();

        /// <summary>
        /// Removes the given container.
        /// </summary>
        /// <param name="containers">The container to remove.</param>
        void Remove(params IReadOnlyArticleContainer[] containers);

        void RemoveNetworkInterface(IReadOnlyNetworkInterface networkInterface);

        /// <summary>
        /// Gets the slot assigned to this article.
        /// </summary>
        public ISlot GetSlot()
        {
            // The default body returns null, so an implementation that does not override it
            // reports no slot.
            return null;
        }
    }
}
