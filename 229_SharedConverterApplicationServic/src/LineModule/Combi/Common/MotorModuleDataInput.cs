using HashCode = System.HashCode;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.ApplicationServices.LineModule.Combi.Common;

/// <summary>
/// MotorModuleData for GetPulseFrequencyData in combi
/// </summary>
public class MotorModuleDataInput :
    EqualityComparerBase<MotorModuleDataInput>, ICloneable<MotorModuleDataInput>
{
    /// <summary>
    /// Gets the order number of motor module
    /// </summary>
    public string OrderNumber { get; }

    /// <summary>
    /// Gets the series Id of motor module.
    /// </summary>
    public int SeriesId { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="MotorModuleDataInput" /> class.
    /// </summary>
    /// <param name="orderNumber">Order number.</param>
    /// <param name="seriesId">Series Id.</param>
    public MotorModuleDataInput(string orderNumber, int seriesId)
        {
            // A null order number is allowed; Equals and GetHashCode both handle it.
            OrderNumber = orderNumber;
            SeriesId = seriesId;
        }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public MotorModuleDataInput Clone()
    {
        return new MotorModuleDataInput(
            this.OrderNumber,
            this.SeriesId);
    }

    /// <summary>
    /// Determines whether the specified <see cref="object">object</see>, is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="object">object</see> to compare with the current object.</param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="object">object</see> is equal to this instance;
    /// otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // Order number comparison is ordinal and case-sensitive, so numbers differing only in case
        // are not equal.
        return obj is MotorModuleDataInput other &&
               string.Equals(OrderNumber, other.OrderNumber) &&
               SeriesId == other.SeriesId;
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="object"/>.
    /// </returns>
    public override int GetHashCode()
    {
        // Uses the same two fields as Equals, so equal instances always give the same hash.
        return HashCode.Combine(this.OrderNumber, this.SeriesId);
    }
}
