using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Common.PlugIn.Providers.Abstractions;

namespace Shared.Common.PlugIn.Providers
{
    /// <summary>
    /// The EG program module provider.
    /// </summary>
    public sealed class ExtensibleGroupTypeProgramModulesProvider : IExtensibleGroupTypeProgramModulesProvider
    {
        /// <summary>
        /// The EG program module factories.
        /// </summary>
        private static Dictionary<string, IExtensibleGroupTypeProgramModuleFactory>? _factories;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtensibleGroupTypeProgramModulesProvider"/> class.
        /// </summary>
        /// <param name="factories">The all registered <see cref="IExtensibleGroupTypeProgramModuleFactory"/>.</param>
        public ExtensibleGroupTypeProgramModulesProvider(IEnumerable<IExtensibleGroupTypeProgramModuleFactory> factories)
        {
            // The mapping is static and filled by the first instance only; factories passed to
            // later instances are ignored.
            if (_factories != null)
            {
                return;
            }

            // Two factories with the same group type id make Add throw during this first fill.
            _factories = new Dictionary<string, IExtensibleGroupTypeProgramModuleFactory>();
            foreach (IExtensibleGroupTypeProgramModuleFactory factory in factories)
            {
                _factories.Add(factory.GroupTypeId.ToString(), factory);
            }
        }

        /// <summary>
        /// Gets the factories that are used.
        /// </summary>
        private static Dictionary<string, IExtensibleGroupTypeProgramModuleFactory> Factories =>
            _factories ?? new Dictionary<string, IExtensibleGroupTypeProgramModuleFactory>();

        /// <summary>
        /// A group type without a factory returns an empty set, including before any instance has
        /// been built.
        /// </summary>
        public IEnumerable<ProgramModule> CreateProgramModules(ExtensibleGroupType extensibleGroupType)
        {
            if (!Factories.TryGetValue(extensibleGroupType.GroupTypeId, out IExtensibleGroupTypeProgramModuleFactory factory))
            {
                return Array.Empty<ProgramModule>();
            }

            return factory.CreateProgramModules();
        }
    }
}
