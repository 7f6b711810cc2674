/*
 * Bundles one motor-plus-gearbox candidate: the motor identifier, order numbers, motor
 * dimensioning data, gearbox data with its dimensioning status and results, planetary gearbox
 * results, converter series and manufacturer info, and optional systemic data. The main
 * constructor starts with no systemic data. Two copy constructors derive new instances from an
 * existing one: the first rebuilds the motor dimensioning data with new currents and a field
 * weakening factor, and the second attaches systemic data. Three computed properties gather
 * validation results from the motor, gearbox and planetary parts and let SumStateCalculator reduce
 * each set to one state. Clone chains the main and systemic-data constructors.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainModel.GearedMotor;

/// <summary>
/// All state is read-only after construction. Derived variants are produced through the copy
/// constructors rather than by mutation.
/// </summary>
public class GearedMotorOrDriveSystemData : EqualityComparerBase<GearedMotorOrDriveSystemData>, IMotorListSortable
{
    /// <summary>
    /// Stores each argument unchanged. Both ValidationResult values come before the dimensioning
    /// data in the parameter order, and Clone passes its arguments in exactly this order.
    /// </summary>
    public GearedMotorOrDriveSystemData(MotorBaseTypeId motorDataId, string gearBoxFullOrderNumber, string ordernumberInclShortOptions,
        ValidationResult gearboxFitsMotor, ValidationResult okServiceFactor, MotorCompleteDimensioningData motorCompleteDimensioningData, GearBoxData gearBoxData,
        GearBoxDimensioningStatus gearBoxDimensioningStatus, GearBoxDimensioningResults gearBoxDimensioningResults, GearBoxDimensioningDetailResults gearBoxDimensioningDetailResults,
        GearboxCategory gearboxCategory, PlanetaryGearboxResults planetaryGearboxResults,
        ConverterSeriesInfo assumedFcSeriesInfo, ManufacturerInfo manufacturerInfo)
    {
        MotorDataId = motorDataId;

        GearBoxFullOrderNumber = gearBoxFullOrderNumber;
        OrdernumberInclShortOptions = ordernumberInclShortOptions;
        MotorCompleteDimensioningData = motorCompleteDimensioningData;
        GearBoxData = gearBoxData;
        GearBoxDimensioningStatus = gearBoxDimensioningStatus;
        GearBoxDimensioningResults = gearBoxDimensioningResults;
        GearBoxDimensioningDetailResults = gearBoxDimensioningDetailResults;
        // The main constructor always starts without systemic data. The SystemicData copy
        // constructor is the only way to attach it, which is how Clone restores it.
        SystemicData = null;
        GearboxFitsMotor = gearboxFitsMotor;
        OkServiceFactor = okServiceFactor;
        GearboxCategory = gearboxCategory;
        PlanetaryGearboxResults = planetaryGearboxResults;
        AssumedFcSeriesInfo = assumedFcSeriesInfo;
        ManufacturerInfo = manufacturerInfo;
    }

    /// <summary>
    /// Copies every member except the motor dimensioning data, which is rebuilt from the source's
    /// parts with the new field weakening factor and motor currents in their slots. A null
    /// MotorCompleteDimensioningData on the source throws NullReferenceException, because each part
    /// is read without a null check.
    /// </summary>
    public GearedMotorOrDriveSystemData(GearedMotorOrDriveSystemData gearedMotorOrDriveSystemData, MotorCurrentsForLoads motorCurrents, double? fieldWeakeningFactor)
    {
        MotorDataId = gearedMotorOrDriveSystemData.MotorDataId;
        GearBoxFullOrderNumber = gearedMotorOrDriveSystemData.GearBoxFullOrderNumber;
        OrdernumberInclShortOptions = gearedMotorOrDriveSystemData.OrdernumberInclShortOptions;
        // Arguments are positional, so fieldWeakeningFactor and motorCurrents must stay in their
        // places in that constructor's parameter list. The final argument is passed as null
        // instead of being copied from the source.
        MotorCompleteDimensioningData = new MotorCompleteDimensioningData(gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData,
            gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.AdjustedData,
            gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningResults,
            gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningStatus,
            gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.LoadEnvelopeCurve,
            gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.LoadCharacteristics,
            gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.SumOfInternalInertia,
            gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.MotorInertia,
            gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.MaxSpeedFromOptions,
            gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.MaxTorqueFromOptions,
            gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.RequiredOutputFrequency,
            gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.MinimumOutputFrequency,
            gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.MinimumConstantOutputFrequency,
            fieldWeakeningFactor,
            gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.AlternativeContinuousCurve,
            gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ElectricalBrakingChecksResult,
            motorCurrents,
            gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.MechanicalBrakeDimensioningData,
            gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.TimeCurveInfos,
            null);
        // All remaining members, including SystemicData, are taken by reference from the source,
        // so the new and old instances share those objects.
        GearBoxData = gearedMotorOrDriveSystemData.GearBoxData;
        GearBoxDimensioningStatus = gearedMotorOrDriveSystemData.GearBoxDimensioningStatus;
        GearBoxDimensioningResults = gearedMotorOrDriveSystemData.GearBoxDimensioningResults;
        GearBoxDimensioningDetailResults = gearedMotorOrDriveSystemData.GearBoxDimensioningDetailResults;
        SystemicData = gearedMotorOrDriveSystemData.SystemicData;
        GearboxCategory = gearedMotorOrDriveSystemData.GearboxCategory;
        PlanetaryGearboxResults = gearedMotorOrDriveSystemData.PlanetaryGearboxResults;
        GearboxFitsMotor = gearedMotorOrDriveSystemData.GearboxFitsMotor;
        OkServiceFactor = gearedMotorOrDriveSystemData.OkServiceFactor;
        AssumedFcSeriesInfo = gearedMotorOrDriveSystemData.AssumedFcSeriesInfo;
        ManufacturerInfo = gearedMotorOrDriveSystemData.ManufacturerInfo;
    }

    /// <summary>
    /// Identical to the source except for SystemicData. Unlike the currents constructor, this one
    /// shares MotorCompleteDimensioningData by reference instead of rebuilding it.
    /// </summary>
    public GearedMotorOrDriveSystemData(GearedMotorOrDriveSystemData gearedMotorOrDriveSystemData, SystemicData systemicData)
    {
        MotorDataId = gearedMotorOrDriveSystemData.MotorDataId;
        GearBoxFullOrderNumber = gearedMotorOrDriveSystemData.GearBoxFullOrderNumber;
        OrdernumberInclShortOptions = gearedMotorOrDriveSystemData.OrdernumberInclShortOptions;
        MotorCompleteDimensioningData = gearedMotorOrDriveSystemData.MotorCompleteDimensioningData;
        GearBoxData = gearedMotorOrDriveSystemData.GearBoxData;
        GearBoxDimensioningStatus = gearedMotorOrDriveSystemData.GearBoxDimensioningStatus;
        GearBoxDimensioningResults = gearedMotorOrDriveSystemData.GearBoxDimensioningResults;
        GearBoxDimensioningDetailResults = gearedMotorOrDriveSystemData.GearBoxDimensioningDetailResults;
        SystemicData = systemicData;
        GearboxCategory = gearedMotorOrDriveSystemData.GearboxCategory;
        PlanetaryGearboxResults = gearedMotorOrDriveSystemData.PlanetaryGearboxResults;
        GearboxFitsMotor = gearedMotorOrDriveSystemData.GearboxFitsMotor;
        OkServiceFactor = gearedMotorOrDriveSystemData.OkServiceFactor;
        AssumedFcSeriesInfo = gearedMotorOrDriveSystemData.AssumedFcSeriesInfo;
        ManufacturerInfo = gearedMotorOrDriveSystemData.ManufacturerInfo;
    }

    public MotorBaseTypeId MotorDataId { get; }
    public string GearBoxFullOrderNumber { get; }
    public string OrdernumberInclShortOptions { get; }
    public ValidationResult GearboxFitsMotor { get; }
    public ValidationResult OkServiceFactor { get; }
    public MotorCompleteDimensioningData MotorCompleteDimensioningData { get; }
    public GearBoxData GearBoxData { get; }
    public GearBoxDimensioningStatus GearBoxDimensioningStatus { get; }
    public GearBoxDimensioningResults GearBoxDimensioningResults { get; }
    public GearBoxDimensioningDetailResults GearBoxDimensioningDetailResults { get; }
    /// <summary>
    /// This is null after the main constructor and is set only by the copy constructors.
    /// </summary>
    public SystemicData SystemicData { get; }
    public GearboxCategory GearboxCategory { get; }
    public PlanetaryGearboxResults PlanetaryGearboxResults { get; }
    public ConverterSeriesInfo AssumedFcSeriesInfo { get; }
    public ManufacturerInfo ManufacturerInfo { get; }

    /// <summary>
    /// Recomputed on every read, not cached. A null status, data object or sub-result contributes
    /// Irrelevant instead of throwing, while GearboxFitsMotor and OkServiceFactor enter directly.
    /// For example, with no planetary results and no electrical braking result, two of the seven
    /// entries are Irrelevant before SumStateCalculator combines them.
    /// </summary>
    public ValidationResult Ok_SumStatus
    {
        get
        {
            var results = new List<ValidationResult> 
            { 
                GearBoxDimensioningStatus?.SumState ?? ValidationResult.Irrelevant,
                MotorCompleteDimensioningData?.DimensioningStatus?.Ok_Applicability ?? ValidationResult.Irrelevant,
                MotorCompleteDimensioningData?.ElectricalBrakingChecksResult?.Ok_Applicability ?? ValidationResult.Irrelevant,
                GearboxFitsMotor, OkServiceFactor,
                MotorCompleteDimensioningData?.MotorCurrents?.CurrentsForLoad?.Ok_CurrentCalculable ?? ValidationResult.Irrelevant,
                PlanetaryGearboxResults?.SumState ?? ValidationResult.Irrelevant
            };
            return SumStateCalculator.GetSumState(results);
        }
    }

    /// <summary>
    /// Uses five entries: the planetary braking ramp and detail checks, the gearbox status, the
    /// motor load check and GearboxFitsMotor. Unlike Ok_SumStatus, OkServiceFactor and the motor
    /// currents do not take part.
    /// </summary>
    public ValidationResult Ok_LoadStatus
    {
        get
        {
            var results = new List<ValidationResult>
            {
                PlanetaryGearboxResults?.BrakingRampCheckResult?.SumState ?? ValidationResult.Irrelevant,
                PlanetaryGearboxResults?.DetailsResults?.SumState ?? ValidationResult.Irrelevant,
                GearBoxDimensioningStatus?.SumState ?? ValidationResult.Irrelevant,
                MotorCompleteDimensioningData?.DimensioningStatus?.Ok_LoadMotor ?? ValidationResult.Irrelevant,
                GearboxFitsMotor
            };
            return SumStateCalculator.GetSumState(results);
        }
    }

    /// <summary>
    /// Uses three entries: the motor's dimensioning specs, the gearbox dimensioning-specs status
    /// and OkServiceFactor. A null at any link of the gearbox chain yields Irrelevant through the
    /// null-conditional operators.
    /// </summary>
    public ValidationResult Ok_DimensioningSpecifications
    {
        get
        {
            var results = new List<ValidationResult>
            {
                MotorCompleteDimensioningData?.DimensioningStatus?.Ok_DimensioningSpecs ?? ValidationResult.Irrelevant,
                // ReSharper disable once PossibleNullReferenceException
                GearBoxDimensioningStatus?.DimSpecsAndPortfolio?.DimensioningStatusDimSpecs?.SumState ?? ValidationResult.Irrelevant,
                OkServiceFactor
            };
            return SumStateCalculator.GetSumState(results);
        }
    }

    /// <summary>
    /// Compares each stored member in turn and stops at the first difference. The Ok_ properties
    /// are not compared, because they are computed from stored members.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not GearedMotorOrDriveSystemData other) return false;

        if (!EqualityComparer<MotorBaseTypeId>.Default.Equals(MotorDataId, other.MotorDataId)) return false;
        // Static string.Equals is ordinal and case-sensitive, and it treats two nulls as equal.
        if (!string.Equals(GearBoxFullOrderNumber, other.GearBoxFullOrderNumber)) return false;
        if (!string.Equals(OrdernumberInclShortOptions, other.OrdernumberInclShortOptions)) return false;
        if (GearboxFitsMotor != other.GearboxFitsMotor) return false;
        if (OkServiceFactor != other.OkServiceFactor) return false;
        if (!EqualityComparer<MotorCompleteDimensioningData?>.Default.Equals(MotorCompleteDimensioningData, other.MotorCompleteDimensioningData)) return false;
        if (!EqualityComparer<GearBoxData?>.Default.Equals(GearBoxData, other.GearBoxData)) return false;
        if (!EqualityComparer<SystemicData?>.Default.Equals(SystemicData, other.SystemicData)) return false;
        if (!EqualityComparer<GearBoxDimensioningStatus?>.Default.Equals(GearBoxDimensioningStatus, other.GearBoxDimensioningStatus)) return false;
        if (!EqualityComparer<GearBoxDimensioningResults?>.Default.Equals(GearBoxDimensioningResults, other.GearBoxDimensioningResults)) return false;
        if (!EqualityComparer<GearBoxDimensioningDetailResults?>.Default.Equals(GearBoxDimensioningDetailResults, other.GearBoxDimensioningDetailResults)) return false;
        if (GearboxCategory != other.GearboxCategory) return false;
        if (!EqualityComparer<GearboxDimSpecsAndPortfolioStatus?>.Default.Equals(PlanetaryGearboxResults, other.PlanetaryGearboxResults)) return false;
        if (!EqualityComparer<ConverterSeriesInfo?>.Default.Equals(AssumedFcSeriesInfo, other.AssumedFcSeriesInfo)) return false;
        if (!EqualityComparer<ManufacturerInfo?>.Default.Equals(ManufacturerInfo, other.ManufacturerInfo)) return false;

        return true;
    }

    /// <summary>
    /// Hashes the stored members in an order that differs from Equals, which affects only the
    /// numeric value. GearBoxDimensioningDetailResults is compared in Equals but not added here.
    /// Leaving a member out never gives equal instances different hashes.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(MotorDataId);
        hashCode.Add(GearBoxFullOrderNumber);
        hashCode.Add(OrdernumberInclShortOptions);
        hashCode.Add(GearboxFitsMotor);
        hashCode.Add(OkServiceFactor);
        hashCode.Add(MotorCompleteDimensioningData);
        hashCode.Add(GearBoxData);
        hashCode.Add(SystemicData);
        hashCode.Add(GearBoxDimensioningResults);
        hashCode.Add(GearBoxDimensioningStatus);
        hashCode.Add(GearboxCategory);
        hashCode.Add(PlanetaryGearboxResults);
        hashCode.Add(AssumedFcSeriesInfo);
        hashCode.Add(ManufacturerInfo);
        return hashCode.ToHashCode();
    }

    /// <summary>
    /// Builds a copy in two steps. The inner main constructor reproduces every member except
    /// SystemicData, and the outer copy constructor attaches a clone of the source's SystemicData.
    /// Only AssumedFcSeriesInfo, ManufacturerInfo and SystemicData are cloned; the dimensioning
    /// data, gearbox data and results stay shared with the original. Any of the three that is null
    /// stays null through ?.Clone().
    /// </summary>
    public GearedMotorOrDriveSystemData Clone() => new(new GearedMotorOrDriveSystemData(MotorDataId, GearBoxFullOrderNumber, OrdernumberInclShortOptions, GearboxFitsMotor, OkServiceFactor,
        MotorCompleteDimensioningData, GearBoxData, GearBoxDimensioningStatus, GearBoxDimensioningResults, GearBoxDimensioningDetailResults, GearboxCategory, PlanetaryGearboxResults,
        AssumedFcSeriesInfo?.Clone(), ManufacturerInfo?.Clone()), SystemicData?.Clone());
}
