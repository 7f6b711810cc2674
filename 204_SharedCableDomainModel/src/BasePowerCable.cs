/*
 * Describes a power cable as a read-only value whose properties are all set once in the
 * constructor. It combines shared general data, order and accessory article identifiers,
 * electrical ratings held as SZDouble values, and two optional derating curves. Equals first
 * rejects null and other runtime types. The private overload then compares the properties one by
 * one and returns at the first mismatch. GetHashCode feeds the same properties, in the same order,
 * into a HashCode accumulator.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;

namespace Shared.Cable.DomainModel;

public sealed class BasePowerCable : EqualityComparerBase<BasePowerCable>
{
    #region Attribute

    public CableGeneralData GeneralData { get; }
    public string? OrderNumber { get; }
    public CableConnectorMotorSideStarDelta ConnectorMotorSideStarDelta { get; }

    public string? ExtensionCable { get; }
    /// <summary>
    /// The caller's set is stored by reference, and its contents take part in both Equals and
    /// GetHashCode, so changing it after construction changes how this cable compares and hashes.
    /// </summary>
    public HashSet<string> AddArticlesPerExtension { get; }
    public string? CabinetBushingMountingFlange { get; }
    public bool IsShielded { get; }
    public SZDouble MaxContinuousCurrent { get; }
    public SZDouble ResistancePerMeter { get; }
    public CurveData2D? DeratingCurveTemperature { get; }
    public CurveData2D? DeratingCurveParallel { get; }

    #endregion

    #region Constructor

    public BasePowerCable(
        CableGeneralData generalData, string? orderNumber, CableConnectorMotorSideStarDelta connectorStarDelta,
        string? extensionCable, HashSet<string> addArticlesPerExtension, string? cabinetBushing, bool isShielded,
        SZDouble maxContinuousCurrent, SZDouble resistancePerMeter,
		CurveData2D? deratingCurveTemperature, CurveData2D? deratingCurveParallel)
    {
		GeneralData = generalData;
		OrderNumber = orderNumber;
		ConnectorMotorSideStarDelta = connectorStarDelta;
		ExtensionCable = extensionCable;
		AddArticlesPerExtension = addArticlesPerExtension;
		CabinetBushingMountingFlange = cabinetBushing;
		IsShielded = isShielded;
		MaxContinuousCurrent = maxContinuousCurrent;
		ResistancePerMeter = resistancePerMeter;
		DeratingCurveTemperature = deratingCurveTemperature;
		DeratingCurveParallel = deratingCurveParallel;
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

        // Requiring GetType equality instead of an is-check makes the cast safe and rules out
        // derived types, so the private overload always gets a non-null cable of this exact type.
        return obj.GetType() == GetType() && Equals((BasePowerCable)obj);
    }

    private bool Equals(BasePowerCable other)
    {
        if (!EqualityComparer<CableGeneralData>.Default.Equals(GeneralData, other.GeneralData))
        {
            return false;
        }

        // Order number, extension cable and bushing are compared ordinally, and a null on both
        // sides counts as equal.
        if (!string.Equals(OrderNumber, other.OrderNumber))
        {
            return false;
        }

        if (ConnectorMotorSideStarDelta != other.ConnectorMotorSideStarDelta)
        {
            return false;
        }

        if (!string.Equals(ExtensionCable, other.ExtensionCable))
        {
            return false;
        }

        // The two sets are compared by their contents through SequenceEqualSafe rather than by
        // reference.
        if (!AddArticlesPerExtension.SequenceEqualSafe(other.AddArticlesPerExtension))
        {
            return false;
        }

        if (!string.Equals(CabinetBushingMountingFlange, other.CabinetBushingMountingFlange))
        {
            return false;
        }

        if (IsShielded != other.IsShielded)
        {
            return false;
        }

        // Current and resistance are compared through Compare.Double.IsEqual instead of the ==
        // operator.
        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxContinuousCurrent, other.MaxContinuousCurrent))
        {
            return false;
        }

        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(ResistancePerMeter, other.ResistancePerMeter))
        {
            return false;
        }

        // The default comparer for the curve base type handles nulls, so two missing curves are
        // equal and a missing curve never equals a present one.
        if (!EqualityComparer<CurveData<CurvePoint2D, CurveData2D>?>.Default.Equals(DeratingCurveTemperature, other.DeratingCurveTemperature))
        {
            return false;
        }

        if (!EqualityComparer<CurveData<CurvePoint2D, CurveData2D>?>.Default.Equals(DeratingCurveParallel, other.DeratingCurveParallel))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(GeneralData);
        hashCode.Add(OrderNumber);
        hashCode.Add(ConnectorMotorSideStarDelta);
        hashCode.Add(ExtensionCable);
        // The set contributes one value from GetEnumerableHashCode, because HashSet's own
        // GetHashCode is reference-based and would differ for two sets with the same contents.
        hashCode.Add(AddArticlesPerExtension.GetEnumerableHashCode());
        hashCode.Add(CabinetBushingMountingFlange);
        hashCode.Add(IsShielded);
        hashCode.Add(MaxContinuousCurrent);
        hashCode.Add(ResistancePerMeter);
        hashCode.Add(DeratingCurveTemperature);
        hashCode.Add(DeratingCurveParallel);
        return hashCode.ToHashCode();
    }

    #endregion
}
