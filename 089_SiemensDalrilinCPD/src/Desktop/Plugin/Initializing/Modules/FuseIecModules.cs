/*
 * Yields the IEC fuse modules in a fixed order: properties, configure, then article overview. Only
 * the configure module draws on several groups of the shared argument bundle.
 */
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Interfaces;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.Modules;
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Modules
{
    public class FuseIecModules : IPluginModuleGetter
    {
        private readonly CpdModuleArguments m_Args;

        public FuseIecModules(CpdModuleArguments args)
        {
            m_Args = args;
        }

        public IEnumerable<PluginModule> GetPluginModules()
        {
            yield return new FuseIecPropertiesModuleBase();
            // Dereferences Creators.AccessoriesCreators to reach FuseHolderCreator. A null
            // accessories creators member therefore throws when enumeration reaches this module.
            yield return new FuseIecConfigureModule(
                m_Args.Services.Services,
                m_Args.Services.MainCircuitEnvironments.Iec,
                m_Args.Creators.AccessoriesCreators.FuseHolderCreator,
                m_Args.Services.IecFuseSelector,
                m_Args.Services.CpdService.Statistics,
                m_Args.Services.PluginCommandFactory,
                m_Args.Helpers.GraphHelper);
            yield return new FuseIecArticleOverviewModule(m_Args.Services.Services);
        }
    }
}
