/*
 * Identifies a Combi slot by its slot type and axis ID. Instances are immutable, clone into a new
 * copy, and compare and hash by both values.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.LineModule.Combi;

public sealed class CombiSlotId: EqualityComparerBase<CombiSlotId>, ICloneable<CombiSlotId>
{
    public CombiSlotType Type { get; }
    public string AxisId { get; }

    public CombiSlotId(CombiSlotType type, string axisId)
    {
        Type = type;
        AxisId = axisId;
    }

    public CombiSlotId Clone()
    {
        return new CombiSlotId(
            Type,
            AxisId
        );
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        if (this == obj)
            return true;

        if (obj is not CombiSlotId data)
            return false;

        // string == compares ordinally, so axis IDs that differ only in case are different slots.
        return this.Type == data.Type
         && this.AxisId == data.AxisId;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(this.Type, this.AxisId);
    }
}
