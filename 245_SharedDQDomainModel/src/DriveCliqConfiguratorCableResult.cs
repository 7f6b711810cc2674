/*
 * Pairs a chosen cable with a length; equality is by cable identity plus exact length.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.DQ.DomainModel;

public class DriveCliqConfiguratorCableResult : ICloneable<DriveCliqConfiguratorCableResult>
{
    public DriveCliqCable Cable { get; set; }

    public double Length { get; set; }

    public DriveCliqConfiguratorCableResult(DriveCliqCable cable, double length)
    {
        Cable = cable;
        Length = length;
    }

    protected bool Equals(DriveCliqConfiguratorCableResult other)
    {
        // Compares the cable by reference, not by the cable's value equality; the caller must pass
        // a non-null other.
        return ReferenceEquals(Cable, other.Cable) && Length == other.Length;
    }

    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Requires exactly the same runtime type, so a subclass instance never equals a base one.
        return obj.GetType() == GetType() && Equals((DriveCliqConfiguratorCableResult)obj);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Cable, Length);
    }
    
    public DriveCliqConfiguratorCableResult Clone()
    {
        // The copy shares the same cable instance, which keeps it equal to the original.
        return new DriveCliqConfiguratorCableResult(Cable, Length);
    }
}
