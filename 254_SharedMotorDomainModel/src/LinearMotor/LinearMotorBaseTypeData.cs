/*
 * Holds the catalogue and sizing data of one linear motor base type as an immutable record, built
 * either field by field through the constructor or from product data through Create. Create copies
 * the ratings from the product record's operating data and the dimensions from its basic data. It
 * wraps each raw number in an SZDouble and takes the dimensioning status, results and converter
 * series info from the caller. Equals and GetHashCode cover every stored property, and Clone
 * copies the nested id, status and results. Ok_SumStatus derives a sum state from the
 * applicability in DimensioningStatus.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ProductDataLinear;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;
using GuardClauses = Shared.Common.DomainModel.Commons.GuardClauses;

namespace Shared.Motor.DomainModel.LinearMotor;

public class LinearMotorBaseTypeData : EqualityComparerBase<LinearMotorBaseTypeData>, ICloneable<LinearMotorBaseTypeData>, IMotorListSortable
{
    /// <summary>
    /// Builds a new id on every read from OrderNumber alone, with the connection fixed to Star. Two
    /// motors with the same order number therefore yield equal-looking ids whatever their other
    /// data.
    /// </summary>
    public MotorProductDataId MotorProductDataId => new MotorProductDataId(new MotorBaseTypeId(new ProductId(OrderNumber, string.Empty, string.Empty)), Connection.Star, string.Empty, string.Empty);
    /// <summary>
    /// Returns null when DataId is null, and in that case the order number passed on by
    /// MotorProductDataId is also null.
    /// </summary>
    public string? OrderNumber => DataId?.OrderNumber;
    public LinearMotorProductDataId DataId { get; }
    public string SeriesName { get; }
    public string Ident { get; }
    public string DeviceVersion { get; }
    public CoolingMethodLinearMotor CoolingMethod { get; }
    public SZDouble RefVoltageMotor { get; }
    public SZDouble RatedPower { get; }
    public SZDouble RatedForce { get; }
    public SZDouble MaxForce { get; }
    /// <summary>
    /// Nullable so the constructor can take a missing thermal stall force. Create always passes a
    /// new SZDouble here, so only direct construction can leave it null.
    /// </summary>
    public SZDouble? StallForceThermal { get; }
    public SZDouble MaxVelocity { get; }
    public SZDouble VelocityAtRatedForce { get; }
    public SZDouble VelocityAtMaxForce { get; }
    public SZDouble RatedCurrent { get; }
    public SZDouble MaxCurrent { get; }
    public SZDouble? StallCurrentThermal { get; }
    public SZDouble Length { get; }
    public SZDouble Width { get; }
    public SZDouble AirGap { get; }
    public SZDouble AttractionForce { get; }
    public LinearMotorDimensioningStatus DimensioningStatus { get; }
    public LinearMotorDimensioningResults DimensioningResults { get; }
    public ConverterSeriesInfo AssumedFcSeriesInfo { get; }
    /// <summary>
    /// Create always sets this to true; only the public constructor can set false.
    /// </summary>
    public bool ProductAvailableInDatabase { get; }
    
    public LinearMotorBaseTypeData(LinearMotorProductDataId dataId,
        string seriesName,
        string ident,
        string deviceVersion,
        CoolingMethodLinearMotor coolingMethod,
        SZDouble refVoltageMotor,
        SZDouble ratedPower,
        SZDouble ratedForce,
        SZDouble maxForce,
        SZDouble? stallForceThermal,
        SZDouble maxVelocity,
        SZDouble velocityAtRatedForce,
        SZDouble velocityAtMaxForce,
        SZDouble ratedCurrent,
        SZDouble maxCurrent,
        SZDouble? stallCurrentThermal,
        SZDouble length,
        SZDouble width,
        SZDouble airGap,
        SZDouble attractionForce,
        LinearMotorDimensioningStatus dimensioningStatus,
        LinearMotorDimensioningResults dimensioningResults,
        ConverterSeriesInfo assumedFcSeriesInfo,
        bool productAvailableInDatabase)
    {
        DataId = dataId;
        SeriesName = seriesName;
        Ident = ident;
        DeviceVersion = deviceVersion;
        CoolingMethod = coolingMethod;
        RefVoltageMotor = refVoltageMotor;
        RatedPower = ratedPower;
        RatedForce = ratedForce;
        MaxForce = maxForce;
        StallForceThermal = stallForceThermal;
        MaxVelocity = maxVelocity;
        VelocityAtRatedForce = velocityAtRatedForce;
        VelocityAtMaxForce = velocityAtMaxForce;
        RatedCurrent = ratedCurrent;
        MaxCurrent = maxCurrent;
        StallCurrentThermal = stallCurrentThermal;
        Length = length;
        Width = width;
        AirGap = airGap;
        AttractionForce = attractionForce;
        DimensioningStatus = dimensioningStatus;
        DimensioningResults = dimensioningResults;
        AssumedFcSeriesInfo = assumedFcSeriesInfo;
        ProductAvailableInDatabase = productAvailableInDatabase;
    }

    /// <summary>
    /// Only motorProductData is guarded. A null status, results or series info is stored as given,
    /// and Clone and Ok_SumStatus tolerate a null status or null results.
    /// </summary>
    public static LinearMotorBaseTypeData Create(LinearMotorProductData motorProductData, LinearMotorDimensioningStatus dimensioningStatus, LinearMotorDimensioningResults dimensioningResults, ConverterSeriesInfo assumedFcSeriesInfo)
    {
        GuardClauses.Precondition.IsNotNull(motorProductData, nameof(motorProductData));
        return new LinearMotorBaseTypeData(
            new LinearMotorProductDataId(motorProductData.ProductId.OrderNumber),
            motorProductData.BasicData.SeriesName,
            motorProductData.OpData.Ident,
            motorProductData.BasicData.Version,
            motorProductData.OpData.CoolingMethod,
            new SZDouble(motorProductData.OpData.RefVoltage),
            new SZDouble(motorProductData.OpData.P_Rated),
            new SZDouble(motorProductData.OpData.F_Rated),
            new SZDouble(motorProductData.OpData.F_Max),
            new SZDouble(motorProductData.OpData.F_0_Thermal),
            new SZDouble(motorProductData.OpData.V_Max),
            new SZDouble(motorProductData.OpData.V_at_FRated),
            new SZDouble(motorProductData.OpData.V_at_FMax),
            new SZDouble(motorProductData.OpData.I_Rated),
            new SZDouble(motorProductData.OpData.I_Max),
            new SZDouble(motorProductData.OpData.I_0),
            new SZDouble(motorProductData.BasicData.Length),
            new SZDouble(motorProductData.BasicData.Width),
            new SZDouble(motorProductData.BasicData.AirGap),
            new SZDouble(motorProductData.OpData.F_Attr),
            dimensioningStatus,
            dimensioningResults,
            assumedFcSeriesInfo,
            true);
    }

    public LinearMotorBaseTypeData Clone()
    {
        // DataId is cloned without a null check, so a null DataId throws NullReferenceException
        // here. The status and results go through ?. and stay null when null. The SZDouble values
        // and AssumedFcSeriesInfo are passed on as they are.
        return new LinearMotorBaseTypeData((LinearMotorProductDataId)DataId.Clone(), SeriesName, Ident, DeviceVersion, CoolingMethod, RefVoltageMotor, RatedPower, RatedForce, MaxForce, StallForceThermal, MaxVelocity, VelocityAtRatedForce, VelocityAtMaxForce, RatedCurrent, MaxCurrent, StallCurrentThermal, Length, Width, AirGap, AttractionForce, DimensioningStatus?.Clone(), DimensioningResults?.Clone(), AssumedFcSeriesInfo, ProductAvailableInDatabase);
    }

    /// <summary>
    /// Feeds a one-item list to the sum state calculator, so only the applicability result of
    /// DimensioningStatus decides the outcome. When DimensioningStatus is null, the item is
    /// ValidationResult.Irrelevant instead.
    /// </summary>
    public ValidationResult Ok_SumStatus => SumStateCalculator.GetSumState(new List<ValidationResult> { DimensioningStatus?.Ok_Applicability ?? ValidationResult.Irrelevant });
    
    public override bool Equals(object? obj)
    {
        // The same instance is equal at once, which skips all property checks.
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not LinearMotorBaseTypeData toCompare)
        {
            return false;
        }
        // The default comparer calls the id's own Equals and treats two nulls as equal and one
        // null as unequal, so null ids do not throw.
        if (!EqualityComparer<LinearMotorProductDataId>.Default.Equals(this.DataId, toCompare.DataId))
        {
            return false;
        }

        // string.Equals is ordinal and case-sensitive, and two null strings count as equal.
        if (!string.Equals(this.SeriesName, toCompare.SeriesName))
        {
            return false;
        }

        if (!string.Equals(this.Ident, toCompare.Ident))
        {
            return false;
        }

        if (!string.Equals(this.DeviceVersion, toCompare.DeviceVersion))
        {
            return false;
        }

        if (this.CoolingMethod != toCompare.CoolingMethod)
        {
            return false;
        }

        // The numeric properties go through the library's Compare.Double.IsEqual instead of ==, so
        // equality follows that comparer's rules for SZDouble values, including the nullable stall
        // force and stall current.
        if (!Compare.Double.IsEqual(this.RefVoltageMotor, toCompare.RefVoltageMotor))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.RatedPower, toCompare.RatedPower))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.RatedForce, toCompare.RatedForce))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.MaxForce, toCompare.MaxForce))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.StallForceThermal, toCompare.StallForceThermal))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.MaxVelocity, toCompare.MaxVelocity))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.VelocityAtRatedForce, toCompare.VelocityAtRatedForce))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.VelocityAtMaxForce, toCompare.VelocityAtMaxForce))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.RatedCurrent, toCompare.RatedCurrent))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.MaxCurrent, toCompare.MaxCurrent))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.StallCurrentThermal, toCompare.StallCurrentThermal))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.Length, toCompare.Length))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.Width, toCompare.Width))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.AirGap, toCompare.AirGap))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.AttractionForce, toCompare.AttractionForce))
        {
            return false;
        }

        // Nested objects are compared through their own Equals via the default comparer, so a null
        // on both sides counts as equal.
        if (!EqualityComparer<LinearMotorDimensioningStatus>.Default.Equals(this.DimensioningStatus, toCompare.DimensioningStatus))
        {
            return false;
        }

        if (!EqualityComparer<LinearMotorDimensioningResults>.Default.Equals(this.DimensioningResults, toCompare.DimensioningResults))
        {
            return false;
        }

        if (!EqualityComparer<ConverterSeriesInfo>.Default.Equals(this.AssumedFcSeriesInfo, toCompare.AssumedFcSeriesInfo))
        {
            return false;
        }

        if (this.ProductAvailableInDatabase != toCompare.ProductAvailableInDatabase)
        {
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// HashCode.Combine takes at most eight values, so the 24 properties are hashed in three groups
    /// of eight and the three partial hashes are combined again. A property added to Equals must
    /// also go into one of these groups, or into a new one.
    /// </summary>
    public override int GetHashCode()
    {
        int pt1 = HashCode.Combine(DataId, SeriesName, Ident, DeviceVersion, CoolingMethod, RefVoltageMotor, RatedPower, RatedForce);
        int pt2 = HashCode.Combine(MaxForce, StallForceThermal, MaxVelocity, VelocityAtRatedForce, VelocityAtMaxForce, RatedCurrent, MaxCurrent, StallCurrentThermal);
        int pt3 = HashCode.Combine(Length, Width, AirGap, AttractionForce, DimensioningStatus, DimensioningResults, AssumedFcSeriesInfo, ProductAvailableInDatabase);

        return HashCode.Combine(pt1, pt2, pt3);
    }
}
