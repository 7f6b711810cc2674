/*
 * Exposes the CSM group type with its properties module. The constructor registers the module on
 * the group type, and Configure supplies the project tree, name service and navigation service to
 * the group type and the resolver to the module. GetGroupType returns the concrete group type
 * instead of a PluginDeviceType.
 */
using Cyravex.Plugin;

using Desktop.DCLink.PlugIn.Types.CsmGroup;
using Desktop.Plugin.Modules.Csm;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using System;
using System.Collections.Generic;

namespace Desktop.Plugin.SizerCore.ModuleProviders
{
    public sealed class CsmGroupModuleProvider : IModuleProvider
    {
        private readonly CsmGroupType _groupType;
        private readonly CsmGroupPropertiesModule _propertiesModule;

        public CsmGroupModuleProvider()
        {
            _propertiesModule = new CsmGroupPropertiesModule();

            // The group type is fetched and given its single module before any service is
            // available.
            _groupType = CsmGroupType.GetInstance();
            _groupType.SetModules(_propertiesModule);
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            ArgumentNullException.ThrowIfNull(resolver);
            ArgumentNullException.ThrowIfNull(backendServiceContainer);
            ArgumentNullException.ThrowIfNull(platformServiceContainer);

            // Project tree and name service come from the backend container, navigation from the
            // platform container; the platform container must be non-null because of the check
            // above.
            _groupType.ProjectTree = backendServiceContainer.ProjectTree;
            _groupType.Resolver = resolver;
            _groupType.NameService = backendServiceContainer.NameService;
            _groupType.NavigationService = platformServiceContainer.NavigationService;

            // Program Modules
            _propertiesModule.Resolver = resolver;
        }

        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _propertiesModule;
        }

        /// <summary>
        /// Returns the same instance configured above, so it only has its services after Configure
        /// has run.
        /// </summary>
        public CsmGroupType GetGroupType()
        {
            return _groupType;
        }
    }
}
