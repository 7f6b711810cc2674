/*
 * Collects the descriptive, length and connector data shared by cable kinds.
 * AdapterOrExtensionCable, BasePowerCable and BaseSignalCable hold it as GeneralData and compare
 * it first in their own equality checks. Lengths are optional SZDouble values: a fixed length,
 * plus a variable range given by a minimum, a maximum and a step width. Equals filters out null
 * and other runtime types. The private overload then compares all fourteen properties one at a
 * time and stops at the first that differs, and GetHashCode adds the same properties in the same
 * order.
 */
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using System;

namespace Shared.Cable.DomainModel;

public class CableGeneralData : EqualityComparerBase<CableGeneralData>
{
    #region Attribute

    public string? Description { get; }
    public bool IsSiemens { get; }
    public string? Manufacturer { get; }
    public bool IsTrailable { get; }
    public string? CoresDescription { get; }

    public SZDouble? FixLength { get; }
    public SZDouble? VarLengthMin { get; }
    public SZDouble? VarLengthMax { get; }
    public SZDouble? VarLengthStepWidth { get; }
    public bool IsCableDrum { get; }
    public bool IsSpeedConnect { get; }
    public PreAssemblingType PreAssembledType { get; }
    public string? ConnectorMotorSide { get; }
    public string? ConnectorInverterSide { get; }

    #endregion

    #region Constructor

    public CableGeneralData(
        string? description, bool isSiemens, string? manufacturer,
        bool isTrailable, string? coresDescription,
        SZDouble? fixLength, SZDouble? varLengthMin, SZDouble? varLengthMax, SZDouble? varLengthStepWidth,
        bool isCableDrum, bool isSpeedConnect, PreAssemblingType preAssembledType,
        string? connectorMotorSide, string? connectorInverterSide)
    {
        Description = description;
        IsSiemens = isSiemens;
        Manufacturer = manufacturer;
        IsTrailable = isTrailable;
        CoresDescription = coresDescription;
        FixLength = fixLength;
        VarLengthMin = varLengthMin;
        VarLengthMax = varLengthMax;
        VarLengthStepWidth = varLengthStepWidth;
        IsCableDrum = isCableDrum;
        IsSpeedConnect = isSpeedConnect;
        PreAssembledType = preAssembledType;
        ConnectorMotorSide = connectorMotorSide;
        ConnectorInverterSide = connectorInverterSide;
    }

    #endregion

    #region Methods

    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // The class is not sealed, so this exact GetType check means an instance of a derived
        // class never equals a plain CableGeneralData, even when every property matches.
        return obj.GetType() == GetType() && Equals((CableGeneralData)obj);
    }

    private bool Equals(CableGeneralData other)
    {
        // String properties use ordinal comparison, and null on both sides counts as equal.
        if (!string.Equals(Description, other.Description))
        {
            return false;
        }

        if (IsSiemens != other.IsSiemens)
        {
            return false;
        }

        if (!string.Equals(Manufacturer, other.Manufacturer))
        {
            return false;
        }

        if (IsTrailable != other.IsTrailable)
        {
            return false;
        }

        if (!string.Equals(CoresDescription, other.CoresDescription))
        {
            return false;
        }

        // The nullable lengths are passed straight to Compare.Double.IsEqual, so how a null on one
        // side or both is judged depends on that method.
        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(FixLength, other.FixLength))
        {
            return false;
        }

        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(VarLengthMin, other.VarLengthMin))
        {
            return false;
        }

        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(VarLengthMax, other.VarLengthMax))
        {
            return false;
        }

        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(VarLengthStepWidth, other.VarLengthStepWidth))
        {
            return false;
        }

        if (IsCableDrum != other.IsCableDrum)
        {
            return false;
        }

        if (IsSpeedConnect != other.IsSpeedConnect)
        {
            return false;
        }

        // PreAssemblingType values are compared by their underlying enum value.
        if (PreAssembledType != other.PreAssembledType)
        {
            return false;
        }

        if (!string.Equals(ConnectorMotorSide, other.ConnectorMotorSide))
        {
            return false;
        }

        if (!string.Equals(ConnectorInverterSide, other.ConnectorInverterSide))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(Description);
        hashCode.Add(IsSiemens);
        hashCode.Add(Manufacturer);
        hashCode.Add(IsTrailable);
        hashCode.Add(CoresDescription);
        // Nullable SZDouble values are added as they are; HashCode.Add accepts null and mixes in a
        // fixed value for it.
        hashCode.Add(FixLength);
        hashCode.Add(VarLengthMin);
        hashCode.Add(VarLengthMax);
        hashCode.Add(VarLengthStepWidth);
        hashCode.Add(IsCableDrum);
        hashCode.Add(IsSpeedConnect);
        hashCode.Add(PreAssembledType);
        hashCode.Add(ConnectorMotorSide);
        hashCode.Add(ConnectorInverterSide);
        return hashCode.ToHashCode();
    }

    #endregion
}
