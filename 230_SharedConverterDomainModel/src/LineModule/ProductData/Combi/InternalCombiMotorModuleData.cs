/*
 * Internal Combi motor module data: the base rated and maximum currents plus an order number and a
 * series ID. Clone copies all four into a new instance, and Equals and GetHashCode extend the base
 * results with the two added members.
 */
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.LineModule.ProductData.Combi;

public class InternalCombiMotorModuleData : BaseCombiMotorModuleData
{
    public string OrderNumber { get; }
    public int SeriesId { get; }

    public InternalCombiMotorModuleData(SZDouble ratedCurrent, SZDouble maxCurrent, string orderNumber, int seriesId) : base(
        ratedCurrent, maxCurrent)
    {
        this.OrderNumber = orderNumber;
        this.SeriesId = seriesId;
    }

    public override InternalCombiMotorModuleData Clone()
    {
        return new InternalCombiMotorModuleData(RatedCurrent, MaxCurrent, OrderNumber, SeriesId);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        if (this == obj)
            return true;

        if (obj is not InternalCombiMotorModuleData data)
            return false;

        // The order number comparison is ordinal and matches two nulls, and the series ID must
        // match exactly.
        return base.Equals(data) && OrderNumber == data.OrderNumber && SeriesId == data.SeriesId;
    }

    public override int GetHashCode()
    {
        HashCode hash = new HashCode();
        hash.Add(base.GetHashCode());
        hash.Add(OrderNumber);
        hash.Add(SeriesId);
        return hash.ToHashCode();
    }
}
