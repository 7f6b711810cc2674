using System.Collections.Generic;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

/// <summary>
/// Defines a description of a movement, usually based on the result of the movement calculation.
/// </summary>
public interface IMovementDescriptor
{
    /// <summary>
    /// Gets the calculated data item - the output of the calculation - of the movement in a record that is canculated last.
    /// </summary>
    /// <value>The calculated data.</value>
    IEnumerable<PhysicalParameter> CalculatedData { get; }

    /// <summary>
    /// Gets the phase data, individually for each phase. This may be null, if the movement does not support phases.
    /// </summary>
    /// <value>The phases data.</value>
    IEnumerable<ParameterBag> PhasesData { get; }

    /// <summary>
    /// Gets the full movement data as a packing combination of all necessary data.
    /// </summary>
    ParameterBag MovementData { get; }

    /// <summary>
    /// Gets the type of movement the data describe.
    /// </summary>
    MovementType TypeOfMovement { get; }

    /// <summary>
    /// The name the user gave to the described movement.
    /// </summary>
    string UserDefinedName { get; }
}
