/*
 * Request value holding one order number. Equality is an ordinal string comparison of that number,
 * and the hash is built from the same string, so equal inputs hash alike.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqCableOptions;

public class GetDriveCliqCableOptionsInput(string orderNumber)
    : ICloneable<GetDriveCliqCableOptionsInput>, IEquatable<GetDriveCliqCableOptionsInput>
{
    public string OrderNumber { get; } = orderNumber;

    public GetDriveCliqCableOptionsInput Clone()
        => new(OrderNumber);

    public bool Equals(GetDriveCliqCableOptionsInput? other)
        => other is not null && OrderNumber == other.OrderNumber;

    public override bool Equals(object? obj)
        => Equals(obj as GetDriveCliqCableOptionsInput);

    public override int GetHashCode()
        => HashCode.Combine(OrderNumber);
}
