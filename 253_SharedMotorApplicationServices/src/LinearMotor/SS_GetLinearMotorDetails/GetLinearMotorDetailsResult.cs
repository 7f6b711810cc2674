/*
 * Holds the result of a linear motor details lookup as an immutable value: the order number,
 * voltage data, complete dimensioning data, and flags for availability, successor product and
 * gantry side match. Most other properties are computed on every read from
 * CompleteDimensioningData, and they return null when it is null. The short constructor builds a
 * result with no dimensioning data. The full constructor takes every stored value and is the one
 * Clone uses. Equality and hashing cover exactly the seven stored values.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;
using Siemens.Sizer.Significance;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;

public class GetLinearMotorDetailsResult : EqualityComparerBase<GetLinearMotorDetailsResult>, ICloneable<GetLinearMotorDetailsResult>
{
    public string OrderNumber { get; }
    public MotorVoltageData MotorVoltageData { get; }
    public LinearMotorCompleteDimensioningData CompleteDimensioningData { get; }
    public bool IsOperationalDataAvailable { get; }
    public bool? ProductAvailableInDatabase { get; }
    public bool HasSuccessorProduct { get; }
    public bool GantrySidesMatch { get; }
    /// <summary>
    /// The properties from here on store nothing and read through CompleteDimensioningData each
    /// time, so they reflect whatever that object holds at the moment of the read.
    /// </summary>
    public LinearMotorDataAdjusted AdjustedData => CompleteDimensioningData?.AdjustedData;
    public DomainModel.ProductDataLinear.LinearMotorProductData MotorProductData => CompleteDimensioningData?.ProductData;
    public LinearMotorDimensioningResults DimensioningResults => CompleteDimensioningData?.DimensioningResults;
    public LinearMotorDimensioningStatus DimensioningStatus => CompleteDimensioningData?.DimensioningStatus;
    public LinearMotorCurrentsAdjusted CurrentsAdjusted => CompleteDimensioningData?.CurrentsAdjusted;

    public SZDouble? MotorMaxForce
    {
        get
        {
            // The product's operational F_Max takes priority. If any link in that chain is null,
            // the highest Y of the adjusted max-force curve is used instead. For example, with no
            // OpData and a curve peaking at 1200, the result is 1200.
            double? maxForce = CompleteDimensioningData?.ProductData?.OpData?.F_Max ?? CompleteDimensioningData?.AdjustedData?.MotorCurvesAdjusted?.MaxCurveAccessor?.GetMaxY();
            // Null only when neither source yields a value.
            return maxForce.HasValue ? new SZDouble(maxForce.Value) : null;
        }
    }

    public LinearMotorElectricalBrakingChecksResult ElectricalBrakingChecksResult => CompleteDimensioningData?.ElectricalBrakingChecksResult;
    /// <summary>
    /// Curve accessors come from AdjustedData, which is itself derived, so they are null whenever
    /// AdjustedData or its MotorCurvesAdjusted is null.
    /// </summary>
    public ICurve2DAccessor ContinuousCurve => AdjustedData?.MotorCurvesAdjusted?.ContinuousCurveAccessor;
    public ICurve2DAccessor MaxForceCurve => AdjustedData?.MotorCurvesAdjusted?.MaxCurveAccessor;
    public IReadOnlyList<CurvePoint2D> LoadEnvelopeCurve => CompleteDimensioningData?.LoadEnvelopeCurve;
    public ICurve2DAccessor MaxForceCurveWithStf => AdjustedData?.MotorCurvesAdjusted?.MaxCurveWithStfAccessor;
    public DomainModel.LoadData.ILoadCharacteristics LoadCharacteristics => CompleteDimensioningData?.LoadCharacteristics;

    /// <summary>
    /// Combines applicability, electrical braking and current-calculability into one status through
    /// SumStateCalculator. Any check that cannot be reached through the null chain is entered as Ok
    /// rather than left out.
    /// </summary>
    public ValidationResult Ok_SumStatus => SumStateCalculator.GetSumState(new List<ValidationResult>
        {
            DimensioningStatus?.Ok_Applicability ?? ValidationResult.Ok,
            CompleteDimensioningData?.ElectricalBrakingChecksResult?.SumState ?? ValidationResult.Ok,
            CompleteDimensioningData?.MotorCurrents?.CurrentsForLoad?.Ok_CurrentCalculable ?? ValidationResult.Ok,
        }
    );

    /// <summary>
    /// Builds a result with no voltage or dimensioning data. Operational data is marked
    /// unavailable, and every derived property, including MotorMaxForce, returns null.
    /// </summary>
    public GetLinearMotorDetailsResult(string motorOrderNumber, bool? productAvailableInDatabase, bool hasSuccessorProduct)
    {
        OrderNumber = motorOrderNumber;
        MotorVoltageData = null;
        CompleteDimensioningData = null;
        IsOperationalDataAvailable = false;
        ProductAvailableInDatabase = productAvailableInDatabase;
        HasSuccessorProduct = hasSuccessorProduct;
        // Defaults to true when no dimensioning data is supplied.
        GantrySidesMatch = true;
    }

    public GetLinearMotorDetailsResult(
        string orderNumber,
        MotorVoltageData motorVoltageData,
        LinearMotorCompleteDimensioningData completeDimensioningData,
        bool isOperationalDataAvailable,
        bool? productAvailableInDatabase,
        bool hasSuccessorProduct,
        bool gantrySidesMatch)
    {
        OrderNumber = orderNumber;
        MotorVoltageData = motorVoltageData;
        CompleteDimensioningData = completeDimensioningData;
        IsOperationalDataAvailable = isOperationalDataAvailable;
        ProductAvailableInDatabase = productAvailableInDatabase;
        HasSuccessorProduct = hasSuccessorProduct;
        GantrySidesMatch = gantrySidesMatch;
    }

    /// <summary>
    /// Produces a shallow copy: the new instance stores the same MotorVoltageData and
    /// CompleteDimensioningData objects as this one.
    /// </summary>
    public GetLinearMotorDetailsResult Clone()
    {
        return new GetLinearMotorDetailsResult(
            OrderNumber,
            MotorVoltageData,
            CompleteDimensioningData,
            IsOperationalDataAvailable,
            ProductAvailableInDatabase,
            HasSuccessorProduct,
            GantrySidesMatch);
    }

    /// <summary>
    /// Checks reference identity first, then the type. The order number uses ordinal string
    /// comparison, and the two data objects use their default comparers, where two nulls are equal.
    /// The nullable ProductAvailableInDatabase matches only if both values are null or both hold
    /// the same bool.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if ((obj is GetLinearMotorDetailsResult other) == false) return false;

        if (string.Equals(OrderNumber, other.OrderNumber) == false) return false;
        if (EqualityComparer<MotorVoltageData>.Default.Equals(MotorVoltageData, other.MotorVoltageData) == false) return false;

        if (EqualityComparer<LinearMotorCompleteDimensioningData>.Default.Equals(CompleteDimensioningData, other.CompleteDimensioningData) == false) return false;
        if (IsOperationalDataAvailable != other.IsOperationalDataAvailable) return false;
        if (ProductAvailableInDatabase != other.ProductAvailableInDatabase) return false;
        if (HasSuccessorProduct != other.HasSuccessorProduct) return false;
        if (GantrySidesMatch != other.GantrySidesMatch) return false;
        return true;
    }

    /// <summary>
    /// Combines the same seven values that Equals compares, so instances that are equal produce the
    /// same hash, provided the two data types hash in step with their own equality.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(
            OrderNumber,
            MotorVoltageData,
            CompleteDimensioningData,
            IsOperationalDataAvailable,
            ProductAvailableInDatabase,
            HasSuccessorProduct,
            GantrySidesMatch);
    }
}
