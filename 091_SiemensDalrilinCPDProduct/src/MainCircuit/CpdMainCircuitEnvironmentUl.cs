/*
 * Serves the UL main circuit by passing load, feeder and infeed queries to helpers and saving
 * feeder changes through plugin commands, while its defaults come from the shared main-circuit
 * defaults object. The constructor fixes the graph, defaults, status service and command factory.
 * The infeed helper, load provider and feeder repository arrive later through Initialize, so that
 * call must come before any load, feeder or infeed method. Calculation status for a feeder is
 * tracked by its control devices group together with a calculation id.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.MainCircuit
{
    public class CpdMainCircuitEnvironmentUl : CpdMainCircuitEnvironmentBase, ICpdMainCircuitEnvironmentUl
    {
        /// <summary>
        /// Set only by Initialize and null until then, so the methods that use these three fields
        /// fail if called before it.
        /// </summary>
        private IInfeedUlHelper m_InfeedUlHelper;
        private ILoadDataProviderUl m_LoadDataProvider;
        private IFeederUlRepository m_FeederUlRepository;
        private readonly IReadOnlyGraph m_Graph;
        private readonly IMainCircuitDefaults m_MainCircuitDefaults;
        private readonly IStatusCalculationService m_StatusCalculationService;
        private readonly IPluginCommandFactory m_PluginCommandFactory;

        public ILoadDefaultsUl LoadDefaultsUl => m_MainCircuitDefaults.LoadDefaultsUl;

        public IInfeedDefaultsUl InfeedDefaultsUl => m_MainCircuitDefaults.InfeedDefaultsUl;

        public IFeederDefaultsUl FeederDefaultsUl => m_MainCircuitDefaults.FeederDefaultsUl;

        public CpdMainCircuitEnvironmentUl(IMainCircuitDefaults mainCircuitDefaults, IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, IPluginCommandFactory pluginCommandFactory)
        {
            m_MainCircuitDefaults = mainCircuitDefaults;
            m_StatusCalculationService = statusCalculationService;
            m_Graph = graph;
            m_PluginCommandFactory = pluginCommandFactory;
        }

        public void Initialize(IInfeedUlHelper infeedUlHelper, ILoadDataProviderUl loadDataProvider, IFeederUlRepository feederUlRepository)
        {
            m_InfeedUlHelper = infeedUlHelper;
            m_LoadDataProvider = loadDataProvider;
            m_FeederUlRepository = feederUlRepository;
        }
        
        public override IEnumerable<IElectricalLoadUl> GetElectricalLoads(IReadOnlyGroup group)
        {
            return m_LoadDataProvider.GetElectricalLoads(group);
        }

        public override IEnumerable<IElectricalLoadUl> GetElectricalLoads(IReadOnlyGraph graph)
        {
            return m_LoadDataProvider.GetElectricalLoads(graph);
        }
        
        public IEnumerable<IReadOnlyDevice> GetFeederDevices(IReadOnlyGroup controlDevicesGroup, FeederRole role)
        {
            return FeederModelBase.GetFeederDevices(controlDevicesGroup, role);
        }

        public override IFeederUl CreateFeeder(IGroup loadFeederGroup, string name)
        {
            return m_FeederUlRepository.CreateFeeder(loadFeederGroup, name);
        }

        public void SaveFeeder(IFeederUl feeder)
        {
            // Builds the same command that GetSaveFeederCommand returns and runs it at once as its
            // own plugin command.
            GetSaveFeederCommand(feeder).ExecuteAsNewPluginCommand();
        }

        public ICpdPluginCommand GetSaveFeederCommand(IFeederUl feeder)
        {
            // The save uses the graph the command hands to the lambda, not m_Graph, and the
            // command carries the name "FeederChanged".
            return m_PluginCommandFactory.CreateCpdPluginCommand(graph => m_FeederUlRepository.SaveFeeder(feeder, graph), "FeederChanged");
        }

        public IEnumerable<IFeederUl> GetFeeders()
        {
            // Uses the graph given at construction.
            return GetFeeders(m_Graph);
        }

        public override IEnumerable<IFeederUl> GetFeeders(IReadOnlyGraph graph)
        {
            return m_FeederUlRepository.GetFeeders(graph);
        }

        public override IEnumerable<IFeederUl> GetFeeders(IReadOnlyGroup loadFeederGroup)
        {
            return m_FeederUlRepository.GetFeeders(loadFeederGroup);
        }

        public void DeleteAllFeeders()
        {
            m_FeederUlRepository.DeleteAllFeeders();
        }
        
        public override IEnumerable<IInfeedUl> GetInfeeds(IReadOnlyGroup group)
        {
            // The helper returns a single settings value. Wrapping it as a sequence and dropping
            // null gives an empty result for a group without UL infeed settings, instead of a
            // sequence holding a null entry.
            return m_InfeedUlHelper.GetInfeedSettings(group).Yield().Where(infeedSettings => infeedSettings is not null);
        }
        
        public IInfeedUl GetInfeed(IFeederUl feeder)
        {
            return m_InfeedUlHelper.GetInfeedSettings(feeder);
        }

        public void SetPending(IFeederUl feeder, System.Guid calculationId)
        {
            // Checked first because the status is keyed by the feeder's control devices group,
            // which would otherwise be read from null.
            ArgumentValidator.AssertNotNull(() => feeder);
            m_StatusCalculationService.SetPending(feeder.ControlDevicesGroup, calculationId);
        }
        
        public void UpdateResult(IFeederUl feeder, System.Guid calculationId, CalculationResult result)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            m_StatusCalculationService.UpdateResult(feeder.ControlDevicesGroup, calculationId, result);
        }
    }
}
