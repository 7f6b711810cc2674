/*
 * Connects the multi-axis group type to its single properties module and supplies both with
 * services. The constructor registers the module on the group type returned by GetInstance.
 * Configure sets resolver, project tree, name, popup and navigation services on the group type and
 * the resolver on the module.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Multiaxis.Plugin.Types.MultiAxisGroup;
using Desktop.Plugin.Modules.MultiAxis;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Plugin.SizerCore.ModuleProviders
{
    internal class MultiAxisModuleProvider : IModuleProvider
    {
        private readonly MultiAxisGroupType _groupType;
        private readonly MultiAxisPropertiesModule _propertiesModule;

        /// <summary>
        /// ctor
        /// </summary>
        public MultiAxisModuleProvider()
        {
            _propertiesModule = new MultiAxisPropertiesModule();

            _groupType = MultiAxisGroupType.GetInstance();

            _groupType.SetModules(_propertiesModule);
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));

            // Unlike the gantry and main/sub providers, this provider sets no statistic service on
            // its group type.
            _groupType.Resolver = resolver;
            _groupType.ProjectTree = backendServiceContainer.ProjectTree;
            _groupType.NameService = backendServiceContainer.NameService;
            _groupType.PopupService = resolver.Resolve<ISizerPluginPopUpService>();

            // The navigation service comes from the platform container rather than from the
            // resolver.
            _groupType.NavigationService = platformServiceContainer.NavigationService;

            _propertiesModule.Resolver = resolver;
        }


        public MultiAxisGroupType GetGroupType()
        {
            return _groupType;
        }

        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _propertiesModule;
        }
    }
}
