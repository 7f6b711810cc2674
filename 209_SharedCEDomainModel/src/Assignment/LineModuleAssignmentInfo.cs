using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainModel.Assignment;

/// <summary>
/// Class containing information about a line module assignment
/// </summary>
public sealed class LineModuleAssignmentInfo : ControlUnitAssignmentInfo,
    IEquatable<LineModuleAssignmentInfo>,
    ICloneable<LineModuleAssignmentInfo>
{
    /// <summary>
    /// Gets or initializes the '.._PT' ID of the line module
    /// </summary>
    public string PerformanceTextID { get; init; }

    /// <summary>Gets or initializes the type of the line module</summary>
    public LineModule Type { get; init; }

    /// <summary>Gets or initializes a value indicating whether this instance is compatible with drive cliq interface.</summary>
    public bool IsDriveCliqCompatible { get; init; }

    /// <inheritdoc />
    public override bool IsAssignable => base.IsAssignable && IsDriveCliqCompatible;

    /// <summary>
    /// Gets or initializes the number the line modules running in parallel
    /// </summary>
    /// <value>
    /// The number of parallel.
    /// </value>
    public int NumberOfParallel { get; init; }

    /// <summary>
    /// Gets or initializes the type of the construction for DC-Links for Infeeds and Extenders.
    /// 1... Two Tiers
    /// 2... Three Tiers
    /// </summary>
    public TypeOfConstruction TypeOfConstruction { get; init; }

    /// <inheritdoc />
    public override bool Equals(object? obj) =>
        Equals(obj as LineModuleAssignmentInfo);

    /// <inheritdoc />
    public bool Equals(LineModuleAssignmentInfo? other) =>
        other != null &&
        base.Equals((object)other) &&
        PerformanceTextID == other.PerformanceTextID &&
        Type == other.Type &&
        IsDriveCliqCompatible == other.IsDriveCliqCompatible &&
        NumberOfParallel == other.NumberOfParallel &&
        TypeOfConstruction == other.TypeOfConstruction;

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Starts from the base hash because Equals also requires base.Equals. Equal objects must
        // hash the same, so every property compared in Equals is added here. Keep both lists in
        // step when adding a property.
        var hash = new HashCode();
        hash.Add(base.GetHashCode());
        hash.Add(PerformanceTextID);
        hash.Add(Type);
        hash.Add(IsDriveCliqCompatible);
        hash.Add(NumberOfParallel);
        hash.Add(TypeOfConstruction);
        return hash.ToHashCode();
    }

    /// <inheritdoc />
    public override ControlUnitAssignmentInfo Clone() =>
        ((ICloneable<LineModuleAssignmentInfo>)this).Clone();

    /// <summary>
    /// Explicit implementation that the public Clone override above calls, returning it typed as
    /// ControlUnitAssignmentInfo. The copy is built property by property. Any settable property
    /// added to this class or its base must be listed here, or the copy gets its default value.
    /// IsAssignable is computed from base.IsAssignable and IsDriveCliqCompatible, so it needs no
    /// entry.
    /// </summary>
    LineModuleAssignmentInfo ICloneable<LineModuleAssignmentInfo>.Clone() =>
        new()
        {
            AssignedItemId = AssignedItemId?.Clone() as string,
            AssignedItemName = AssignedItemName?.Clone() as string,
            GroupingInfo = GroupingInfo?.Clone(),
            IsAssignedToAnotherCu = IsAssignedToAnotherCu,
            IsDriveCliqCompatible = IsDriveCliqCompatible,
            IsReassignable = IsReassignable,
            ParentControlUnit = ParentControlUnit?.Clone() as string,
            PerformanceTextID = PerformanceTextID?.Clone() as string,
            Type = Type,
            IsOutOfControlUnitScope = IsOutOfControlUnitScope,
            IsSeparatedCombi = IsSeparatedCombi,
            NumberOfParallel = NumberOfParallel,
            TypeOfConstruction = TypeOfConstruction,
            OrderNumber = OrderNumber?.Clone() as string,
            IsCompatibleWithCuGeneration = IsCompatibleWithCuGeneration
        };
}
