/*
 * Holds an adapter or extension cable's general data and order number as read-only values, with
 * equality and hashing computed from both fields.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Shared.Cable.DomainModel;

public sealed class AdapterOrExtensionCable : EqualityComparerBase<AdapterOrExtensionCable>
{
    #region Attribute

    public CableGeneralData GeneralData { get; }
    public string OrderNumber { get; }

    #endregion

    #region Constructor

    public AdapterOrExtensionCable(CableGeneralData generalData, string orderNumber)
    {
		GeneralData = generalData;
		OrderNumber = orderNumber;
    }

    #endregion

    #region Methods

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // The exact runtime type check runs before the cast, so the private overload always
        // receives a non-null instance of this class.
        return obj.GetType() == GetType() && Equals((AdapterOrExtensionCable)obj);
    }

    private bool Equals(AdapterOrExtensionCable other)
    {
        if (!EqualityComparer<CableGeneralData>.Default.Equals(GeneralData, other.GeneralData))
        {
            return false;
        }

        // Static string.Equals compares ordinally and treats two null order numbers as equal.
        if (!string.Equals(OrderNumber, other.OrderNumber))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        // Hashes the same two fields that the private Equals compares.
        return HashCode.Combine(GeneralData, OrderNumber);
    }

    #endregion
}
