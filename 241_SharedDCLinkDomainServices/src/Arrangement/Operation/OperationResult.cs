using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;

namespace Shared.DCLink.DomainServices.Arrangement.Operation;

/// <summary>
/// Represents the result of an operation executed by implementations of <see cref="IOperation"/>.
/// It's used to update the data in <see cref="ArrangementState"/> which is the base for the user's view.
/// </summary>
public sealed record OperationResult : ICloneable<OperationResult>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="OperationResult"/> class with the specified operation type.
    /// </summary>
    /// <param name="operationType">The type of the operation that was executed.</param>
    public OperationResult(Type operationType)
    {
        OperationType = operationType;
        // Starts empty rather than null so consumers can enumerate OrderData without a null check;
        // operations that leave the order unchanged keep this empty sequence.
        OrderData = Enumerable.Empty<ArrangementOrderData>();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OperationResult"/> class as a deep copy of another instance.
    /// </summary>
    /// <param name="other">The other instance to copy from.</param>
    public OperationResult(OperationResult other)
    {
        OperationType = other.OperationType;
        // OrderData items are mutable (strategies change Column in place), so the copy clones each
        // element instead of sharing them with the source.
        OrderData = other.OrderData.CloneEnumerable();
        // A `with { }` expression gives a shallow copy of the SelectionInfo record, so the copy
        // does not share the same instance.
        Selection = other.Selection is null ? null : other.Selection with { };
        DeletedClearanceId = other.DeletedClearanceId;
        DeletedCsmId = other.DeletedCsmId;
        Clearance = other.Clearance?.CloneSafe();
        SplitterProductCountModifier = other.SplitterProductCountModifier;
        BridgesPackCount = other.BridgesPackCount;
    }

    /// <summary>
    /// Gets the type of the operation that was executed, such as AddCsm or DeleteClearance.
    /// </summary>
    public Type OperationType { get; init; }

    /// <summary>
    /// Readonly list of order data <see cref="ArrangementOrderData"/> about arrangement items.
    /// </summary>
    public IEnumerable<ArrangementOrderData> OrderData { get; init; }

    /// <summary>
    /// Gets the selection info <see cref="SelectionInfo"/> that has been executed by the operation if available.
    /// </summary>
    public SelectionInfo? Selection { get; init; }

    /// <summary>
    /// Gets a model representing a dynamic clearance object if available.
    /// </summary>
    public Clearance? Clearance { get; init; }

    /// <summary>
    /// Gets the id of clearance which have been deleted, if available.
    /// </summary>
    public string? DeletedClearanceId { get; init; }

    /// <summary>
    /// Gets the id of csm which have been deleted, if available.
    /// </summary>
    public string? DeletedCsmId { get; init; }

    /// <summary>
    /// Gets the how many splitter products the current arrangement will have more.
    /// </summary>
    public int SplitterProductCountModifier { get; init; }

    /// <summary>
    /// Gets the pack count of bridges.
    /// </summary>
    public int BridgesPackCount { get; init; }

    /// <inheritdoc />
    OperationResult ICloneable<OperationResult>.Clone() => this with { };

    /// <inheritdoc />
    public bool Equals(OperationResult? other)
    {
        // Shortcut for the same instance before the element-wise OrderData comparison, which is
        // the costly part.
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // The compiler-generated record equality would compare OrderData by reference, so
        // sequences are compared element by element here instead.
        return other is not null &&
               EqualityComparer<Type>.Default.Equals(OperationType, other.OperationType) &&
               OrderData.SequenceEqualSafe(other.OrderData) &&
               EqualityComparer<SelectionInfo?>.Default.Equals(Selection, other.Selection) &&
               EqualityComparer<Clearance?>.Default.Equals(Clearance, other.Clearance) &&
               string.Equals(DeletedClearanceId, other.DeletedClearanceId) &&
               string.Equals(DeletedCsmId, other.DeletedCsmId) &&
               SplitterProductCountModifier == other.SplitterProductCountModifier &&
               BridgesPackCount == other.BridgesPackCount;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(OperationType);
        // Hashes the elements of OrderData rather than the enumerable reference, so the hash stays
        // consistent with the sequence-based Equals.
        hashCode.Add(OrderData.GetEnumerableHashCode());
        hashCode.Add(Selection);
        hashCode.Add(DeletedClearanceId);
        hashCode.Add(DeletedCsmId);
        hashCode.Add(Clearance);
        hashCode.Add(SplitterProductCountModifier);
        hashCode.Add(BridgesPackCount);
        return hashCode.ToHashCode();
    }
}
