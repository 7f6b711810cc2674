using Shared.Common.DomainModel;

namespace Shared.CE.DomainModel.Assignment;

/// <summary>
/// Record describing the possible target Control Unit for reassigning a drive object
/// </summary>
public sealed record ReassignmentTarget : ICloneable<ReassignmentTarget>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ReassignmentTarget"/> record.
    /// </summary>
    public ReassignmentTarget()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ReassignmentTarget"/> record
    /// with the values of another instance.
    /// </summary>
    /// <param name="other">The instance to copy from.</param>
    public ReassignmentTarget(ReassignmentTarget other)
    {
        // other may be null, in which case every member stays null.
        Id = other?.Id;
        Name = other?.Name;
        Utilization = other?.Utilization;
    }

    /// <summary>Gets the id of the target Control Unit</summary>
    public string? Id { get; init; }

    /// <summary>Gets the name of the target Control Unit</summary>
    public string? Name { get; init; }

    /// <summary>Gets the estimated utilization in % procedure type for the target Control Unit</summary>
    public double? Utilization { get; init; }

    /// <summary>
    /// A with expression runs the copy constructor above, so that constructor decides what a clone
    /// holds. A new member must be copied there too.
    /// </summary>
    ReassignmentTarget ICloneable<ReassignmentTarget>.Clone() => this with { };
}
