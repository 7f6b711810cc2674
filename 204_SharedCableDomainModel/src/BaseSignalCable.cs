/*
 * Represents a signal cable as read-only general data plus a signal cable type, an order number
 * and a cabinet bushing identifier. Equals accepts only objects of exactly this runtime type, then
 * compares the four properties in declaration order and returns false at the first difference.
 * GetHashCode mixes the same four properties into a HashCode.
 */
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;

namespace Shared.Cable.DomainModel;

public sealed class BaseSignalCable : EqualityComparerBase<BaseSignalCable>
{
    #region Attribute

    public CableGeneralData GeneralData { get; }
    public SignalCableType CableType { get; }
    public string? OrderNumber { get; }
    public string? CabinetBushingMountingFlange { get; }

    #endregion

    #region Constructor

    public BaseSignalCable(CableGeneralData generalData, SignalCableType cableType, string? orderNumber, string? cabinetBushing)
    {
		GeneralData = generalData;
		CableType = cableType;
		OrderNumber = orderNumber;
		CabinetBushingMountingFlange = cabinetBushing;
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

        return obj.GetType() == GetType() && Equals((BaseSignalCable)obj);
    }

    private bool Equals(BaseSignalCable other)
    {
        // The default comparer tolerates a null GeneralData on either side and otherwise uses
        // CableGeneralData's own Equals.
        if (!EqualityComparer<CableGeneralData>.Default.Equals(GeneralData, other.GeneralData))
        {
            return false;
        }

        // Enum values are compared by their underlying value.
        if (CableType != other.CableType)
        {
            return false;
        }

        // Ordinal comparison; two null strings are equal.
        if (!string.Equals(OrderNumber, other.OrderNumber))
        {
            return false;
        }

        if (!string.Equals(CabinetBushingMountingFlange, other.CabinetBushingMountingFlange))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(GeneralData);
        hashCode.Add(CableType);
        hashCode.Add(OrderNumber);
        hashCode.Add(CabinetBushingMountingFlange);
        return hashCode.ToHashCode();
    }

    #endregion
}
