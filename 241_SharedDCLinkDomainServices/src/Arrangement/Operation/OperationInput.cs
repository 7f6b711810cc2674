namespace Shared.DCLink.DomainServices.Arrangement.Operation;

using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;

/// <summary>
/// Container for data required to perform tasks for add/delete/move
/// devices during arrangement.
/// </summary>
public sealed record OperationInput : ICloneable<OperationInput>
{
    /// <summary>
    /// A new input starts with an empty state and a null Clearance.
    /// </summary>
    public OperationInput()
    {
        State = new ArrangementState();
    }

    /// <summary>
    /// This is the record's copy constructor, so every `with` expression on this type runs it,
    /// including Clone below.
    /// </summary>
    public OperationInput(OperationInput other)
    {
        // `with { }` copies only the State record itself. Collections inside it stay shared with
        // the source.
        State = other.State with { };
        Clearance = other.Clearance.CloneSafe();
    }

    /// <summary>
    /// Representation of the shape of the section as held in
    /// other classes; primarily stores a collection of sections each of which contains the
    /// items placed on it.
    /// </summary>
    public ArrangementState State { get; init; }

    /// <summary>
    /// Clearance values for top and front; this value may
    /// be null where no action needs to be taken to evaluate it; the
    /// caller of the method should provide the value if required.
    /// </summary>
    public Clearance? Clearance { get; init; }

    OperationInput ICloneable<OperationInput>.Clone() => this with { };
}
