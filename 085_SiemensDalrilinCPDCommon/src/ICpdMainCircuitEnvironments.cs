namespace Siemens.Dalrilin.CPD.Common;


using Cyravex.Plugin;

/// <summary>
/// Represents environment properties of main circuit.
/// Use this interface as a general provider for the feeders form a group.
/// </summary>
public interface ICpdMainCircuitEnvironments : ICpdCommonMainCircuitEnvironment
{
    /// <summary>
    /// Gets the Iec main circuit environment.
    /// </summary>
    ICpdMainCircuitEnvironmentIec Iec { get; }

    /// <summary>
    /// Gets the Ul main circuit environment.
    /// </summary>
    ICpdMainCircuitEnvironmentUl Ul { get; }

    /// <summary>
    /// Gets the feeder with a certain feeder ID.
    /// </summary>
    /// <param name="loadFeederGroupId">A feeder ID.</param>
    /// <returns>The found feeder.</returns>
    ICpdFeeder GetFeeder(string loadFeederGroupId);
}
