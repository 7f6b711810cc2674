namespace Siemens.Dalrilin.CPD.Common;

using System.Collections.Generic;
using System.Linq;

using Cyravex.Plugin;


/// <summary>
/// Represents environment properties of main circuit.
/// Use this interface as a general provider of Iec/Ul environment object.
/// </summary>
public interface ICpdCommonMainCircuitEnvironment
{
    /// <summary>
    /// Gets feeders from a load feeder group.
    /// </summary>
    /// <param name="loadFeederGroup">Feeder group from which the feeders are taken.</param>
    /// <returns>List of feeders.</returns>
    IEnumerable<ICpdFeeder> GetFeeders(IReadOnlyGroup loadFeederGroup);

    /// <summary>
    /// Gets feeders from a graph.
    /// </summary>
    /// <param name="graph">Graph from which the feeders are taken.</param>
    /// <returns>List of feeders.</returns>
    IEnumerable<ICpdFeeder> GetFeeders(IReadOnlyGraph graph);

    /// <summary>
    /// Creates a new feeder.
    /// </summary>
    /// <param name="loadFeederGroup">Feeder group.</param>
    /// <param name="name">Name of the feeder.</param>
    /// <returns>The new feeder.</returns>
    ICpdFeeder CreateFeeder(IGroup loadFeederGroup, string name);

    /// <summary>
    /// Gets the loads.
    /// </summary>
    /// <param name="group">Group from which load is taken.</param>
    /// <returns>List of electrical loads.</returns>
    IEnumerable<ICpdElectricalLoad> GetElectricalLoads(IReadOnlyGroup group);

    /// <summary>
    /// Gets the loads.
    /// </summary>
    /// <param name="graph">Graph from which load is taken.</param>
    /// <returns>List of electrical loads.</returns>
    IEnumerable<ICpdElectricalLoad> GetElectricalLoads(IReadOnlyGraph graph);

    /// <summary>
    /// Gets a list of infeeds.
    /// </summary>
    /// <param name="group">Group from which the infeed is taken.</param>
    /// <returns>List of infeeds.</returns>
    IEnumerable<ICpdInfeed> GetInfeeds(IReadOnlyGroup group);
}
