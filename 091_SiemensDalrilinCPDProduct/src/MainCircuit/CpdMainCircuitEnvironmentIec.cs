/*
 * Gives the IEC main circuit one place to create, find, save and delete feeders, read electrical
 * loads and infeeds, and report calculation status, handing each call on to a helper or service.
 * The constructor supplies the defaults, status service, graph and command factory. The feeder
 * repository, load provider and infeed helper arrive later through Initialize, so the methods that
 * use them need Initialize to have run first. Saving works two ways: it either runs inside a new
 * plugin command, or writes straight into a graph the caller already holds.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.MainCircuit;

/// <summary>
/// Declares every interface member abstract so that the IEC subclass can override each one with a
/// narrower IEC return type, using covariant return overrides.
/// </summary>
public abstract class CpdMainCircuitEnvironmentBase : ICpdCommonMainCircuitEnvironment
{
    #region ICpdCommonMainCircuitEnvironment Members

    public abstract ICpdFeeder CreateFeeder(IGroup loadFeederGroup, string name);

    public abstract IEnumerable<ICpdElectricalLoad> GetElectricalLoads(IReadOnlyGroup group);

    public abstract IEnumerable<ICpdElectricalLoad> GetElectricalLoads(IReadOnlyGraph graph);

    public abstract IEnumerable<ICpdFeeder> GetFeeders(IReadOnlyGroup loadFeederGroup);

    public abstract IEnumerable<ICpdFeeder> GetFeeders(IReadOnlyGraph graph);

    public abstract IEnumerable<ICpdInfeed> GetInfeeds(IReadOnlyGroup group);

    #endregion
}

public class CpdMainCircuitEnvironmentIec : CpdMainCircuitEnvironmentBase, ICpdMainCircuitEnvironmentIec
{
    private readonly IMainCircuitDefaults m_MainCircuitDefaults;
    private readonly IStatusCalculationService m_StatusCalculationService;
    /// <summary>
    /// Read only by the parameterless GetFeeders, which lets callers list feeders without passing a
    /// graph.
    /// </summary>
    private readonly IReadOnlyGraph m_Graph;
    private readonly IPluginCommandFactory m_PluginCommandFactory;

    /// <summary>
    /// This field and the two below stay null until Initialize assigns them, so every method that
    /// reads them must run after Initialize.
    /// </summary>
    private IFeederIecRepository m_FeederIecRepository;
    private IInfeedIecHelper m_InfeedIecHelper;
    private ILoadDataProviderIec m_LoadDataProviderIec;

    public CpdMainCircuitEnvironmentIec(
        IMainCircuitDefaults mainCircuitDefaults, 
        IStatusCalculationService statusCalculationService, 
        IReadOnlyGraph graph, 
        IPluginCommandFactory pluginCommandFactory)
    {
        m_MainCircuitDefaults = mainCircuitDefaults;
        m_StatusCalculationService = statusCalculationService;
        m_Graph = graph;
        m_PluginCommandFactory = pluginCommandFactory;
    }

    #region ICpdMainCircuitEnvironmentIec Members

    public IFeederDefaultsIec FeederDefaultsIec => m_MainCircuitDefaults.FeederDefaultsIec;

    public IInfeedDefaultsIec InfeedDefaultsIec => m_MainCircuitDefaults.InfeedDefaultsIec;

    public ILoadDefaultsIec LoadDefaultsIec => m_MainCircuitDefaults.LoadDefaultsIec;

    /// <summary>
    /// Calling this again replaces all three helpers, and later calls use the new ones.
    /// </summary>
    public void Initialize(IInfeedIecHelper infeedIecHelper, ILoadDataProviderIec loadDataProviderIec, IFeederIecRepository feederIecRepository)
    {
        m_InfeedIecHelper = infeedIecHelper;
        m_LoadDataProviderIec = loadDataProviderIec;
        m_FeederIecRepository = feederIecRepository;
    }

    /// <summary>
    /// The override narrows the base ICpdFeeder return type to IFeederIec, which the repository
    /// already produces.
    /// </summary>
    public override IFeederIec CreateFeeder(IGroup loadFeederGroup, string name) => m_FeederIecRepository.CreateFeeder(loadFeederGroup, name);

    public override IEnumerable<IElectricalLoadIec> GetElectricalLoads(IReadOnlyGroup group) => m_LoadDataProviderIec.GetElectricalLoads(group);

    /// <summary>
    /// Unlike the group overload, this keeps the base ICpdElectricalLoad element type, so callers
    /// get no IEC-specific view.
    /// </summary>
    public override IEnumerable<ICpdElectricalLoad> GetElectricalLoads(IReadOnlyGraph graph) => m_LoadDataProviderIec.GetElectricalLoads(graph);

    /// <summary>
    /// Handled by a static helper, so it works even before Initialize.
    /// </summary>
    public IEnumerable<IReadOnlyDevice> GetFeederDevices(IReadOnlyGroup controlDevicesGroup, FeederRole role) => FeederModelBase.GetFeederDevices(controlDevicesGroup, role);

    public IEnumerable<IFeederIec> GetFeeders() => m_FeederIecRepository.GetFeeders(m_Graph);

    public override IEnumerable<IFeederIec> GetFeeders(IReadOnlyGraph graph) => m_FeederIecRepository.GetFeeders(graph);

    public override IEnumerable<IFeederIec> GetFeeders(IReadOnlyGroup loadFeederGroup) => m_FeederIecRepository.GetFeeders(loadFeederGroup);

    /// <summary>
    /// The save is deferred: the lambda captures this feeder object and writes it to whatever graph
    /// the command passes in when it runs, labelled "FeederChanged".
    /// </summary>
    public ICpdPluginCommand GetSaveFeederCommand(IFeederIec feeder) => m_PluginCommandFactory.CreateCpdPluginCommand(graph => m_FeederIecRepository.SaveFeeder(feeder, graph), "FeederChanged");

    public void DeleteAllFeeders() => m_FeederIecRepository.DeleteAllFeeders();

    /// <summary>
    /// The single infeed setting is put into a sequence and nulls are filtered out, so a missing
    /// setting gives an empty result rather than a sequence holding null.
    /// </summary>
    public override IEnumerable<IInfeedIec> GetInfeeds(IReadOnlyGroup group) => m_InfeedIecHelper.GetInfeedSettings(group).Yield().Where(infeedSettings => infeedSettings != null);

    public void SetPending(IFeederIec feeder, Guid calculationId)
    {
        ArgumentValidator.AssertNotNull(() => feeder);

        // Status is keyed by the feeder's control devices group together with the calculation id,
        // and the null-forgiving operator assumes that group is present.
        m_StatusCalculationService.SetPending(feeder.ControlDevicesGroup!, calculationId);
    }

    public void UpdateResult(IFeederIec feeder, Guid calculationId, CalculationResult result)
    {
        ArgumentValidator.AssertNotNull(() => feeder);

        // UpdateResult must use the same group and calculation id given to SetPending, so that the
        // result lands on the entry marked pending.
        m_StatusCalculationService.UpdateResult(feeder.ControlDevicesGroup!, calculationId, result);
    }

    /// <summary>
    ///     Saves newly created or modified <paramref name="feeder" /> in a new plugin command.
    /// </summary>
    public void SaveFeeder(IFeederIec feeder)
    {
        // The command is built first and then run as its own new plugin command, so the save gets
        // its own command scope.
        var command = GetSaveFeederCommand(feeder);
        command.ExecuteAsNewPluginCommand();
    }

    /// <summary>
    /// No command is created here; the write goes into the caller's graph, inside whatever
    /// operation already owns it.
    /// </summary>
    public void SaveFeeder(IFeederIec feeder, IGraph graph) => m_FeederIecRepository.SaveFeeder(feeder, graph);

    #endregion
}
