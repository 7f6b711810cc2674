namespace Siemens.Dalrilin.CPD.Common;

using System.Collections.Generic;
using System.Linq;

using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;


/// <summary>
/// Represents environment properties of main circuit.
/// </summary>
public interface ICpdMainCircuitEnvironmentUl : ICpdCommonMainCircuitEnvironment
{
    /// <summary>
    /// Gets the load defaults for UI.
    /// </summary>
    ILoadDefaultsUl LoadDefaultsUl { get; }

    /// <summary>
    /// Gets the main infeed settings and defaults for UI.
    /// </summary>
    IInfeedDefaultsUl InfeedDefaultsUl { get; }

    /// <summary>
    /// Gets the load feeder defaults for UI.
    /// </summary>
    IFeederDefaultsUl FeederDefaultsUl { get; }

    /// <summary>
    /// Create a new feeder in a load feeder group.
    /// </summary>
    /// <param name="loadFeederGroup">Feeder group.</param>
    /// <param name="name">Name of the feeder.</param>
    /// <returns>The feeder.</returns>
    new IFeederUl CreateFeeder(IGroup loadFeederGroup, string name);

    /// <summary>
    /// Gets feeders.
    /// </summary>
    /// <returns>List of feeders.</returns>
    IEnumerable<IFeederUl> GetFeeders();

    /// <summary>
    /// Gets feeders from a graph.
    /// </summary>
    /// <param name="graph">Graph from which the feeders are taken.</param>
    /// <returns>List of feeders.</returns>
    IEnumerable<IFeederUl> GetFeeders(IReadOnlyGraph graph);

    /// <summary>
    /// Gets feeders from a load feeder group.
    /// </summary>
    /// <param name="loadFeederGroup">Feeder group from which the feeders are taken.</param>
    /// <returns>List of feeders.</returns>
    new IEnumerable<IFeederUl> GetFeeders(IReadOnlyGroup loadFeederGroup);

    /// <summary>
    /// Gets list of electrical loads.
    /// </summary>
    /// <param name="group">Group from which load is taken.</param>
    /// <returns>List of electrical loads.</returns>
    new IEnumerable<IElectricalLoadUl> GetElectricalLoads(IReadOnlyGroup group);

    /// <summary>
    /// Gets list of infeed for Ul.
    /// </summary>
    /// <param name="group">Group from which the infeed is taken.</param>
    /// <returns>List of infeeds.</returns>
    new IEnumerable<IInfeedUl> GetInfeeds(IReadOnlyGroup group);

    /// <summary>
    /// Gets the infeed associated with a feeder.
    /// </summary>
    /// <param name="feeder">Feeder for which the infeed is taken.</param>
    /// <returns>Infeed.</returns>
    IInfeedUl GetInfeed(IFeederUl feeder);

    /// <summary>
    /// Saves the feeder.
    /// </summary>
    /// <param name="feeder">Feeder to be saved.</param>
    void SaveFeeder(IFeederUl feeder);

    /// <summary>
    /// Gets a save feeder command for an avoiding changing the data of the current transaction when saving the feeder.
    /// </summary>
    /// <param name="feeder">Feeder to be saved.</param>
    /// <returns>Command to execute.</returns>
    ICpdPluginCommand GetSaveFeederCommand(IFeederUl feeder);

    /// <summary>
    /// Deletes all feeders in the main circuit.
    /// </summary>
    void DeleteAllFeeders();

    /// <summary>
    /// Gets devices in main circuit environment which were calculated as loads for a load feeder.
    /// </summary>
    /// <param name="controlDevicesGroup">Load feeder controls group from which the devices are read.</param>
    /// <param name="role">Role of device.</param>
    /// <returns>List of devices.</returns>
    IEnumerable<IReadOnlyDevice> GetFeederDevices(IReadOnlyGroup controlDevicesGroup, FeederRole role);

    /// <summary>
    /// Sets the feeder calculation status to pending.
    /// </summary>
    /// <param name="feeder">The Feeder.</param>
    /// <param name="calculationId">The calculation Id.</param>
    void SetPending(IFeederUl feeder, System.Guid calculationId);

    /// <summary>
    /// Updates the feeder calculation result.
    /// </summary>
    /// <param name="feeder">The feeder.</param>
    /// <param name="calculationId">The calculation Id.</param>
    /// <param name="result">The calculation result.</param>
    void UpdateResult(IFeederUl feeder, System.Guid calculationId, CalculationResult result);

    /// <summary>
    /// Initializes the environment.
    /// </summary>
    /// <param name="infeedUlHelper">Ul infeed helper.</param>
    /// <param name="loadDataProvider">Ul load data provider.</param>
    /// <param name="feederUlRepository">Ul feeder repository.</param>
    void Initialize(IInfeedUlHelper infeedUlHelper, ILoadDataProviderUl loadDataProvider, IFeederUlRepository feederUlRepository);
}
