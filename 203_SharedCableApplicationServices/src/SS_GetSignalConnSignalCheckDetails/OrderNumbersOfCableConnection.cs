/*
 * Holds the order numbers of the basic cable, the adapter cable and any extensions that make up
 * one connection, with cloning and value equality over all three.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.ApplicationServices.SS_GetSignalConnSignalCheckDetails;

public class OrderNumbersOfCableConnection : EqualityComparerBase<OrderNumbersOfCableConnection>, ICloneable<OrderNumbersOfCableConnection>
{
    public OrderNumbersOfCableConnection(string basicCable, string adapterCable, List<string> extensions)
    {
        BasicCable = basicCable;
        AdapterCable = adapterCable;
        Extensions = extensions;
    }
    
    public string BasicCable { get; }
    
    public string AdapterCable { get; }
    
    public List<string> Extensions { get; }

    public OrderNumbersOfCableConnection Clone()
    {
        // The strings are reused as they are; only the extension list is copied through CloneList,
        // so Extensions must not be null here.
        return new OrderNumbersOfCableConnection(BasicCable, AdapterCable, Extensions.CloneList());
    }
    
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj == null)
        {
            return false;
        }

        if (!(obj is OrderNumbersOfCableConnection x))
        {
            return false;
        }

        // The static object.Equals compares strings by value and treats two nulls as equal.
        if (!Equals(BasicCable, x.BasicCable))
        {
            return false;
        }

        if (!Equals(AdapterCable, x.AdapterCable))
        {
            return false;
        }

        // Extensions are compared as element sequences through SequenceEqualSafe, and the hash
        // below uses GetEnumerableHashCode over the same list.
        if (!Extensions.SequenceEqualSafe(x.Extensions))
        {
            return false;
        }

        return true;
    }
    
    public override int GetHashCode()
    {
        return HashCode.Combine(BasicCable, AdapterCable, Extensions.GetEnumerableHashCode());
    }
}
