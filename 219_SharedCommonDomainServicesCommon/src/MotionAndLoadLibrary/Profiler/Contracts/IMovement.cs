using System.Collections.Generic;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

/// <summary>
/// Defines a movement that is to be appended to a profile.
/// </summary>
public interface IMovement : ITimedElement
{
    /// <summary>
    /// Gets the definition parameters.
    /// </summary>
    /// <value>The definition parameters.</value>
    ParameterBag DefinitionParameter { get; }

    /// <summary>
    /// Gets the group that qualifies the type of movement.
    /// </summary>
    /// <value>The group.</value>
    MovementGroup GroupOfMovement { get; }

    /// <summary>
    /// Gets or sets the phase definitions.
    /// </summary>
    /// <value>The phases.</value>
    IEnumerable<IPhase> Phases { get; }

    /// <summary>
    /// If true, all phases are active, else only one specified by <see cref="P:IMovement.SelectedPhase"/>.
    /// </summary>
    /// <value><c>true</c> if this instance is all phases selected; otherwise, <c>false</c>.</value>
    bool IsAllPhasesSelected { get; set; }

    /// <summary>
    /// Gets or sets the index of the selected phase.
    /// </summary>
    /// <value>The index of the selected phase.</value>
    int SelectedPhase { get; set; }

    /// <summary>
    /// Gets the type of the movement.
    /// </summary>
    /// <value>The type of the movement.</value>
    MovementType TypeOfMovement { get; }

    /// <summary>
    /// Gets the profile this movement belongs to.
    /// </summary>
    /// <value>The profile.</value>
    IProfile Profile { get; }

    /// <summary>
    /// Gets the calculated results of this movement.
    /// </summary>
    /// <value>The calculated results.</value>
    IMovementDescriptor GetDescriptor(IEnumerable<PhysicalParameter> calculatorPosition);

    /// <summary>
    /// Applies movement parameters to current movement.
    /// </summary>
    /// <param name="parameters">The parameters to apply.</param>
    void ApplyMotionParameters(ParameterBag parameters);

    /// <summary>
    /// Applies a descriptor to the current movement.
    /// </summary>
    /// <param name="descriptor">The descriptor to apply.</param>
    void ApplyDescriptor(IMovementDescriptor descriptor);

    /// <summary>
    /// Replaces the movement with a new type of movement.
    /// </summary>
    /// <param name="movementType">The type of new movement.</param>
    /// <returns>The new movement instance.</returns>
    IMovement Replace(MovementType movementType);

    /// <summary>
    /// Gets the format of the import.
    /// </summary>
    /// <value>The format of the import.</value>
    ImportFormat ImportFormat { get; set; }

    /// <summary>
    /// Gets or sets a context bound to this movement. This context instance is provided by
    /// an external context provider (see <see cref="P:IMovement.Profile.Characteristics"/>).
    /// </summary>
    /// <value>The context.</value>
    object DataContext { get; set; }

    /// <summary>
    /// Gets the speed with wich a rotative movement is left.
    /// </summary>
    /// <value>The end speed.</value>
    double EndSpeed { get; }

    /// <summary>
    /// Inverts the calculated dynamics by transforming the current [t0 ; tx] interval into [-tx ; t0].
    /// </summary>
    void Invert();
}
