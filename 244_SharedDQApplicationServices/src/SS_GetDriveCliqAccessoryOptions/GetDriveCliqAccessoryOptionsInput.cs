/*
 * Request value carrying a single order number. Two inputs are equal when their order numbers
 * match by ordinal string comparison, and the hash comes from the same string, so equal inputs
 * hash alike.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessoryOptions;

public class GetDriveCliqAccessoryOptionsInput(string orderNumber)
    : ICloneable<GetDriveCliqAccessoryOptionsInput>, IEquatable<GetDriveCliqAccessoryOptionsInput>
{
    public string OrderNumber { get; } = orderNumber;

    public override bool Equals(object? obj)
        => Equals(obj as GetDriveCliqAccessoryOptionsInput);

    /// <summary>
    /// A null OrderNumber equals only another null OrderNumber.
    /// </summary>
    public bool Equals(GetDriveCliqAccessoryOptionsInput? other) => 
        other is not null && OrderNumber == other.OrderNumber;

    public GetDriveCliqAccessoryOptionsInput Clone()
        => new(OrderNumber);

    public override int GetHashCode()
        => HashCode.Combine(OrderNumber);
}
