using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance.Compare;
using System;

namespace Shared.CE.DomainModel;

public class LineModulePropertyContainer : PropertyContainer, ICloneable<LineModulePropertyContainer>, IEquatable<LineModulePropertyContainer>
{
    public double SamplingTime { get; set; }

    public bool IsFirstLineModuleOnCu { get; set; }

    public TypeOfConstruction TypeOfConstruction { get; set; }

    public override bool Equals(object? obj)
    {
        if (obj == this)
            return true;

        return Equals(obj as LineModulePropertyContainer);
    }

    /// <summary>
    /// Double.IsEqual comes from the significance-compare namespace rather than plain == on the
    /// sampling time.
    /// </summary>
    public virtual bool Equals(LineModulePropertyContainer? other)
        => other is not null
        && base.Equals(other)
        && Compare.Double.IsEqual(SamplingTime, other.SamplingTime)
        && IsFirstLineModuleOnCu == other.IsFirstLineModuleOnCu
        && TypeOfConstruction == other.TypeOfConstruction;

    public override int GetHashCode() => HashCode.Combine(base.GetHashCode(), SamplingTime, IsFirstLineModuleOnCu, TypeOfConstruction);

    /// <summary>
    /// Performs a shallow copy of the line-module settings plus a copy of the ItemId string.
    /// </summary>
    public LineModulePropertyContainer Clone()
        => new()
        {
            // Under the assumption that when cloning a container,
            // most of other containers have been defined by the user,
            // so the ItemInContainer value can be regenerated as that
            // it is basically the same as copying the ID.
            ItemId = (string)ItemId?.Clone()!,
            SamplingTime = SamplingTime,
            IsFirstLineModuleOnCu = IsFirstLineModuleOnCu,
            TypeOfConstruction = TypeOfConstruction
        };
}
