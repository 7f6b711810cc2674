using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.ProductData;

/// <summary>
/// General Data from a GearBoxAdapter needed by ThermalDataHelper
/// </summary>
public sealed class GearBoxAdapterGeneralData : EqualityComparerBase<GearBoxAdapterGeneralData>
{
    /// <summary>
    /// Order number of the drive train gear
    /// </summary>
    public string OrderNumber { get; }

    /// <summary>
    /// Short options of  the drive train gear
    /// </summary>
    public string ShortOptions { get; }

    /// <summary>
    /// Id 
    /// </summary>
    public string Id { get; }

    /// <summary>
    /// Type of gearbox 
    /// </summary>
    public string Type { get; }

    /// <summary>
    /// Values from GearBox Adapter needed by Thermal Report
    /// </summary>
    public GearBoxAdapterGeneralData(string orderNumber, string shortOptions, string id, string type)
    {
        // The strings are stored without checks; any of them may be null, and Equals and
        // GetHashCode both handle null.
        OrderNumber = orderNumber;
        ShortOptions = shortOptions;
        Id= id;
        Type= type;
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not GearBoxAdapterGeneralData other)
        {
            return false;
        }

        // string.Equals compares ordinally and case-sensitively, and two nulls count as equal, so
        // options that differ only in case make different instances.
        if (!string.Equals(OrderNumber, other.OrderNumber))
        {
            return false;
        }

        if (!string.Equals(ShortOptions, other.ShortOptions))
        {
            return false;
        }

        if (!string.Equals(Id, other.Id))
        {
            return false;
        }

        if (!string.Equals(Type, other.Type))
        {
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    /// <remarks>For equal instances this method must produce same hash.</remarks>
    public override int GetHashCode()
    {
        //order of statement doesn't matter as it's an addition commutative operation
        var hashCode = 0;
        // A null field adds 0 to the sum, so an instance whose fields are all null hashes to 0.
        // The sum can overflow and wrap, which is allowed because the project does not turn on
        // checked arithmetic here. Swapping two field values gives the same hash; that only causes
        // collisions, not wrong equality.
        if (OrderNumber != null)
        {
            hashCode += OrderNumber.GetHashCode();
        }

        if (ShortOptions != null)
        {
            hashCode += ShortOptions.GetHashCode();
        }

        if (Id != null)
        {
            hashCode += Id.GetHashCode();
        }

        if (Type != null)
        {
            hashCode += Type.GetHashCode();
        }

        return hashCode;
    }
}
