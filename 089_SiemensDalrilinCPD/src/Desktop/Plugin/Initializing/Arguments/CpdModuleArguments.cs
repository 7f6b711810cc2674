/*
 * Groups the services, creators, data providers, repositories and helpers that the module getters
 * read when they build plugin modules, so one object can be handed to every getter.
 */
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments
{
    public class CpdModuleArguments
    {
        public CpdModuleServicesArgument Services { get; set; } = new CpdModuleServicesArgument();
        public CpdModulesCreatorArguments Creators { get; set; } = new CpdModulesCreatorArguments();
        public CpdModuleDataProviderArguments DataProvider { get; set; } = new CpdModuleDataProviderArguments();
        public CpdModuleRepositoriesArguments Repositories { get; set; } = new CpdModuleRepositoriesArguments();
        public CpdModulesHelpersArguments Helpers { get; set; } = new CpdModulesHelpersArguments();
    }

    public class CpdModuleDataProviderArguments
    {
        /// <summary>
        /// Unlike the groups above, these two members have no initializer and stay null until
        /// something assigns them.
        /// </summary>
        public ILoadDataProviderIec LoadDataProviderIec { get; set; }
        public ILoadDataProviderUl LoadDataProviderUl { get; set; }
    }
}
