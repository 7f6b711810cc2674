/*
 * Holds a single configurator order number, with copy, equality and hashing all based on it alone.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.DQ.DomainModel;

public class DriveCliqConfiguratorResult : ICloneable<DriveCliqConfiguratorResult>, IEquatable<DriveCliqConfiguratorResult>
{
    public string OrderNumber { get; set; }

    public DriveCliqConfiguratorResult(string orderNumber)
    {
        OrderNumber = orderNumber;
    }

    public DriveCliqConfiguratorResult Clone()
    {
        return new DriveCliqConfiguratorResult(OrderNumber);
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as DriveCliqConfiguratorResult);
    }

    public bool Equals(DriveCliqConfiguratorResult other)
    {
        // Null order numbers on both sides count as equal; a null argument or an object of another
        // type yields false.
        return other != null && OrderNumber == other.OrderNumber;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(OrderNumber);
    }
}
