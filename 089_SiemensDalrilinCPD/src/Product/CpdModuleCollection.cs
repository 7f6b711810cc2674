/*
 * Gathers every plugin module the product offers into one list. The constructor keeps the
 * arguments and builds the assistant module once, so the instance exposed through the internal
 * property is the same one that appears in the list. GetSupportedModules calls one private getter
 * per module group and appends the results in a fixed order, which is the order of the returned
 * list. Each group getter builds a new helper object from the stored arguments on every call,
 * while the assistant entry is always the cached instance.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Product.Objects.Assistant;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Modules;
using Cyravex.Plugin;


namespace Siemens.Dalrilin.CPD.Product
{
    /// <summary>
    /// Collection of all available CPD modules.
    /// </summary>
    public class CpdModuleCollection
    {
        private readonly CpdModuleArguments m_Args;
        internal CpdAssistantModule CpdAssistantModule { get; }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="args">The arguments.</param>
        public CpdModuleCollection(CpdModuleArguments args)
        {
            this.m_Args = args;
            // This has to run after the arguments are stored, because InitCpdAssistant reads the
            // services from them.
            this.CpdAssistantModule = InitCpdAssistant();
        }

        /// <summary>
        /// Gets the supported modules.
        /// </summary>
        /// <returns>The modules.</returns>
        public IEnumerable<PluginModule> GetSupportedModules()
        {
            // AddRange enumerates each sequence at once, so any lazy group sequence is fully
            // evaluated inside this call rather than when the caller iterates.
            List<PluginModule> l = new List<PluginModule>();
            l.AddRange(GetLoadFeederIecModule());
            l.AddRange(GetInfeedIecModules());
            l.AddRange(GetElectricalLoadIecModules());
            l.AddRange(GetAccessoriesModules());
            l.AddRange(GetUlModules());
            l.AddRange(GetCpdAssistantModule());
            l.AddRange(GetMainSwitchModules());
            l.AddRange(GetIecModules());
            l.AddRange(GetFuseIecModules());
            l.AddRange(GetLoadgroupModules());
            l.AddRange(GetLoadGroupCbModules());
            l.AddRange(GetHybridStarterNavigationModules());

            return l;
        }

        private CpdAssistantModule InitCpdAssistant()
        {
            // Reads both the assistant and the statistics service from the CPD service, so an args
            // object without those services fails here, while the collection is being constructed.
            return new CpdAssistantModule(this.m_Args.Services.CpdService.Assistant, this.m_Args.Services.CpdService.Statistics);
        }

        private IEnumerable<PluginModule> GetCpdAssistantModule()
        {
            // Wraps the single cached module in a one-item sequence so it fits the AddRange
            // pattern. Repeated calls therefore yield the same assistant object.
            yield return this.CpdAssistantModule;
        }

        private IEnumerable<PluginModule> GetHybridStarterNavigationModules()
        {
            return new HybridStarterNavigationModules(m_Args).GetPluginModules();
        }

        private IEnumerable<PluginModule> GetLoadGroupCbModules()
        {
            return new LoadGroupCbModules(m_Args).GetPluginModules();
        }

        private IEnumerable<PluginModule> GetLoadgroupModules()
        {
            return new LoadgroupModules(m_Args).GetPluginModules();
        }

        private IEnumerable<PluginModule> GetFuseIecModules()
        {
            return new FuseIecModules(m_Args).GetPluginModules();
        }

        private IEnumerable<PluginModule> GetIecModules()
        {
            return new IecModules(m_Args).GetPluginModules();
        }

        private IEnumerable<PluginModule> GetMainSwitchModules()
        {
            return new MainSwitchModules(m_Args).GetPluginModules();
        }


        private IEnumerable<PluginModule> GetUlModules()
        {
            return new UlModules(m_Args).GetPluginModules();
        }

        private IEnumerable<PluginModule> GetAccessoriesModules()
        {
            return new AccessoriesModules(m_Args).GetPluginModules();
        }

        private IEnumerable<PluginModule> GetElectricalLoadIecModules()
        {
            return new ElectricalLoadIecModules(m_Args).GetPluginModules();
        }

        private IEnumerable<PluginModule> GetInfeedIecModules()
        {
            return new InfeedIecModules(m_Args).GetPluginModules();
        }

        private IEnumerable<PluginModule> GetLoadFeederIecModule()
        {
            return new LoadFeederIecModules(m_Args).GetPluginModules();
        }
    }
}
