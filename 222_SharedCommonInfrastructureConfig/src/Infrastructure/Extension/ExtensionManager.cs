using System.Collections.Generic;
using System.Linq;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure.Extension
{
    /// <summary>
    /// This class manages all available option extensions.
    /// </summary>
    internal class ExtensionManager
    {
        /// <summary>
        /// Extensions are keyed by Id, and if two share an Id the last one found wins.
        /// </summary>
        private readonly IDictionary<string, IOptionExtension> _optionExtensions = new Dictionary<string, IOptionExtension>();

        public ExtensionManager()
        {
            // Every type in this assembly that implements IOptionExtension is created once. Each
            // one needs a public parameterless constructor, or CreateInstance throws.
            var extensions = typeof(ExtensionManager).Assembly.GetTypes()
                .Where(t => t.GetInterfaces().Any(i => i == typeof(IOptionExtension)));

            foreach (var extension in extensions)
            {
                var optionExtensionInstance = System.Activator.CreateInstance(extension) as IOptionExtension;
                if (optionExtensionInstance != null)
                {
                    _optionExtensions[optionExtensionInstance.Id] = optionExtensionInstance;
                }
            }
        }

        /// <summary>
        /// Gets an option extension for a given id.
        /// </summary>
        /// <param name="id">The ID of the option extension.</param>
        /// <returns>The option extension instance.</returns>
        public IOptionExtension GetOptionExtension(string id)
        {
            // An unknown id gives null, so callers have to handle a missing extension.
            return _optionExtensions.ContainsKey(id) ? _optionExtensions[id] : null;
        }
    }
}
