/*
 * An immutable pair of order number and short options with value equality. Clone builds a new
 * instance from the same two strings.
 */
using Shared.Common.DomainModel;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Shared.Common.DomainModel.Commons.DriveCliq;

public class FreqConvDqInfo : EqualityComparerBase<FreqConvDqInfo>, ICloneable<FreqConvDqInfo>
{
    public string OrderNumber { get; }
    public string ShortOptions { get; }

    public FreqConvDqInfo(string orderNumber, string shortOptions)
    {
        OrderNumber = orderNumber;
        ShortOptions = shortOptions;
    }

    public FreqConvDqInfo Clone()
    {
        return new FreqConvDqInfo(OrderNumber, ShortOptions);
    }

    /// <summary>
    /// Both strings are compared with the default string comparer, which is ordinal and
    /// case-sensitive, so "abc" and "ABC" differ, and two null values count as equal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        else if (obj is FreqConvDqInfo other)
        {
            if (!EqualityComparer<string>.Default.Equals(OrderNumber, other.OrderNumber))
            {
                return false;
            }
            else if (!EqualityComparer<string>.Default.Equals(ShortOptions, other.ShortOptions))
            {
                return false;
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    public override int GetHashCode()
    {
        // Combines the same two fields that Equals checks, so equal instances hash alike.
        return System.HashCode.Combine(OrderNumber, ShortOptions);
    }
}
