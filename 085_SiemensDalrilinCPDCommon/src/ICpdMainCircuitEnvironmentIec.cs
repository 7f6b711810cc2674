namespace Siemens.Dalrilin.CPD.Common;

using System.Collections.Generic;
using System.Linq;


using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;


/// <summary>
/// Represents environment properties of main circuit for Iec configuration.
/// </summary>
public interface ICpdMainCircuitEnvironmentIec : ICpdCommonMainCircuitEnvironment
{
    /// <summary>
    /// Gets the load defaults for Iec.
    /// </summary>
    ILoadDefaultsIec LoadDefaultsIec { get; }

    /// <summary>
    /// Gets the infeed defaults for Iec.
    /// </summary>
    IInfeedDefaultsIec InfeedDefaultsIec { get; }

    /// <summary>
    /// Gets the feeder defaults for Iec.
    /// </summary>
    IFeederDefaultsIec FeederDefaultsIec { get; }

    /// <summary>
    /// Creates a new feeder for a load feeder group.
    /// </summary>
    /// <param name="loadFeederGroup">Group where feeder is created.</param>
    /// <param name="name">Name of feeder.</param>
    /// <returns>The new feeder.</returns>
    new IFeederIec CreateFeeder(IGroup loadFeederGroup, string name);

    /// <summary>
    /// Gets all feeders.
    /// </summary>
    /// <returns>List of feeders.</returns>
    IEnumerable<IFeederIec> GetFeeders();

    /// <summary>
    /// Gets feeders from a graph.
    /// </summary>
    /// <param name="graph">Graph from which the feeders are taken.</param>
    /// <returns>List of feeders.</returns>
    IEnumerable<IFeederIec> GetFeeders(IReadOnlyGraph graph);

    /// <summary>
    /// Gets feeders from a load feeder group.
    /// </summary>
    /// <param name="loadFeederGroup">Feeder group from which the feeders are taken.</param>
    /// <returns>List of feeders.</returns>
    new IEnumerable<IFeederIec> GetFeeders(IReadOnlyGroup loadFeederGroup);

    /// <summary>
    /// Gets a save feeder command for an avoiding changing the data of the current transaction when saving the feeder.
    /// </summary>
    /// <param name="feeder">Feeder to be saved.</param>
    /// <returns>Command to execute.</returns>
    ICpdPluginCommand GetSaveFeederCommand(IFeederIec feeder);

    /// <summary>
    /// Saves the feeder.
    /// </summary>
    /// <param name="feeder">Feeder to be save.</param>
    void SaveFeeder(IFeederIec feeder);

    /// <summary>
    /// Saves the feeder.
    /// </summary>
    /// <param name="feeder">Feeder to be save.</param>
    /// <param name="graph">Graph to save the feeder to.</param>
    void SaveFeeder(IFeederIec feeder, IGraph graph);

    /// <summary>
    /// Deletes all feeders in the main circuit.
    /// </summary>
    void DeleteAllFeeders();

    /// <summary>
    /// Gets list of electrical loads.
    /// </summary>
    /// <param name="group">Group from which load is taken.</param>
    /// <returns>List of electrical loads.</returns>
    new IEnumerable<IElectricalLoadIec> GetElectricalLoads(IReadOnlyGroup group);

    /// <summary>
    /// Gets a list of infeed for Iec.
    /// </summary>
    /// <param name="group">Group from which the infeed is taken.</param>
    /// <returns>List of infeeds.</returns>
    new IEnumerable<IInfeedIec> GetInfeeds(IReadOnlyGroup group);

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
    void SetPending(IFeederIec feeder, System.Guid calculationId);

    /// <summary>
    /// Updates the feeder calculation result.
    /// </summary>
    /// <param name="feeder">The feeder.</param>
    /// <param name="calculationId">The calculation Id.</param>
    /// <param name="result">The calculation result.</param>
    void UpdateResult(IFeederIec feeder, System.Guid calculationId, CalculationResult result);

    /// <summary>
    /// Initializes the environment.
    /// </summary>
    /// <param name="infeedIecHelper">Iec infeed helper.</param>
    /// <param name="loadDataProviderIec">Iec load data provider.</param>
    /// <param name="feederIecRepository">Iec feeder repository.</param>
    void Initialize(IInfeedIecHelper infeedIecHelper, ILoadDataProviderIec loadDataProviderIec, IFeederIecRepository feederIecRepository);
}
