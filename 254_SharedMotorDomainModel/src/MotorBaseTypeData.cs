/*
 * Holds the catalog and sizing data of one motor type together with its dimensioning, braking
 * check and converter results, and a smaller record of base type ordering and manufacturer
 * details. Both types take every value through a primary constructor and expose it as a get-only
 * property, so a copy is made by building a new instance whose nested result and info objects come
 * from their own Clone methods. Equality is by value and stops at the first field that differs.
 * GetHashCode feeds the same set of fields that Equals compares into a HashCode.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel;

/// <summary>
/// Immutable motor data record: values are fixed at construction, and Equals compares 37 of its
/// properties, split into four helper blocks, with numeric values going through Double.IsEqual
/// instead of ==.
/// </summary>
[DebuggerDisplay("RatedPower = {RatedPower.Value}")]
// ReSharper disable once InconsistentNaming
public class MotorBaseTypeData(
   MotorProductDataId dataId,
   string series,
   string internalMotorType,
   string deviceVersion,
   string orderNumber,
   string orderNumberRaw,
   string ident,
   CoolingMethod coolingMethod,
   SZDouble ratedPower,
   SZDouble? ratedPowerCatalog,
   SZDouble? motorFrequency,
   SZDouble ratedTorque,
   SZDouble maxTorque,
   SZDouble? stallTorque,
   SZDouble ratedSpeed,
   SZDouble maxSpeed,
   double? maxRequiredSpeed,
   SZDouble ratedCurrent,
   SZDouble maxCurrent,
   SZDouble? stallCurrent,
   SZDouble inertia,
   InertiaClass inertiaClass,
   SZDouble shaftHeight,
   string shaftHeightString,
   SZDouble referenceVoltageMotor,
   SZDouble? windingVoltageMotor,
   MotorTechnology motorTechnology,
   Enums.Type type,
   long numberOfPoles,
   EfficiencyClass? efficiencyClassEu,
   EfficiencyClass? efficiencyClassUs,
   EfficiencyClass? efficiencyClassChina,
   MotorDimensioningStatus dimensioningStatus,
   RotaryMotorDimensioningResults dimensioningResults,
   ElectricalBrakingChecksResult brakingCheckResults,
   ConverterSeriesInfo assumedFcSeriesInfo,
   ManufacturerInfo manufacturerInfo,
   bool productAvailableInDatabase)
   : EqualityComparerBase<MotorBaseTypeData>, IMotorListSortable
{
    /// <summary>
    /// Copy constructor behind Clone: the five nested objects (dimensioning status, dimensioning
    /// results, braking checks, assumed converter series, manufacturer) are replaced by their Clone
    /// results, and a null one stays null through ?.; all other values are passed on unchanged.
    /// </summary>
    public MotorBaseTypeData(MotorBaseTypeData baseTypeData)
        : this(
            baseTypeData.DataId,
            baseTypeData.Series,
            baseTypeData.InternalMotorType,
            baseTypeData.DeviceVersion,
            baseTypeData.OrderNumber,
            baseTypeData.OrderNumberRaw,
            baseTypeData.Ident,
            baseTypeData.CoolingMethod,
            baseTypeData.RatedPower,
            baseTypeData.RatedPowerCatalog,
            baseTypeData.MotorFrequency,
            baseTypeData.RatedTorque,
            baseTypeData.MaxTorque,
            baseTypeData.StallTorque,
            baseTypeData.RatedSpeed,
            baseTypeData.MaxSpeed,
            baseTypeData.MaxRequiredSpeed,
            baseTypeData.RatedCurrent,
            baseTypeData.MaxCurrent,
            baseTypeData.StallCurrent,
            baseTypeData.Inertia,
            baseTypeData.InertiaClass,
            baseTypeData.ShaftHeight,
            baseTypeData.ShaftHeightString,
            baseTypeData.ReferenceVoltageMotor,
            baseTypeData.WindingVoltageMotor,
            baseTypeData.MotorTechnology,
            baseTypeData.Type,
            baseTypeData.NumberOfPoles,
            baseTypeData.EfficiencyClassEu,
            baseTypeData.EfficiencyClassUs,
            baseTypeData.EfficiencyClassChina,
            baseTypeData.DimensioningStatus?.Clone(),
            baseTypeData.DimensioningResults?.Clone(),
            baseTypeData.BrakingCheckResults?.Clone(),
            baseTypeData.AssumedFcSeriesInfo?.Clone(),
            baseTypeData.ManufacturerInfo?.Clone(),
            baseTypeData.ProductAvailableInDatabase)
    {
    }

    /// <summary>
    ///    Gets the motor data id.
    /// </summary>
    /// <value>
    ///    The motor data id.
    /// </value>
    public MotorProductDataId DataId { get; } = dataId;

    /// <summary>
    ///    Gets the series.
    /// </summary>
    /// <value>
    ///    The series.
    /// </value>
    [ExpectedSize(256, "Size of SZ_M_ReihenBezeichnung from data definition")]
    public string Series { get; } = series;

    public string InternalMotorType { get; } = internalMotorType;

    /// <summary>
    ///    Gets the device version.
    /// </summary>
    /// <value>
    ///    The device version.
    /// </value>
    [ExpectedSize(256, "Size of SZ_M_Ausfuehrung from data definition")]
    public string DeviceVersion { get; } = deviceVersion;

    /// <summary>
    ///    Gets the order number.
    /// </summary>
    /// <value>
    ///    The order number.
    /// </value>
    [ExpectedSize(31, "Size of SZ_M_Artnum + SZ_M_Artnum_Zusatz from data definition")]
    public string OrderNumber { get; } = orderNumber;

    /// <summary>
    ///    Gets the raw order number (with additional 5D zeros).
    /// </summary>
    /// <value>
    ///    The raw order number.
    /// </value>
    [ExpectedSize(16, "Size of SZ_M_Artnum from data definition")]
    public string OrderNumberRaw { get; } = orderNumberRaw;

    /// <summary>
    ///    Gets the ident string.
    /// </summary>
    /// <value>
    ///    The ident.
    /// </value>
    public string Ident { get; } = ident;

    /// <summary>
    ///    Gets the cooling method.
    /// </summary>
    /// <value>
    ///    The cooling method.
    /// </value>
    public CoolingMethod CoolingMethod { get; } = coolingMethod;

    /// <summary>
    ///    Gets the available power.
    /// </summary>
    /// <value>
    ///    The available power.
    /// </value>
    public SZDouble RatedPower { get; } = ratedPower;

    /// <summary>
    ///    Gets the rated power catalog.
    /// </summary>
    /// <value>
    ///    The rated power catalog.
    /// </value>
    public SZDouble? RatedPowerCatalog { get; } = ratedPowerCatalog;

    /// <summary>
    ///    Gets the motor frequency.
    /// </summary>
    /// <value>
    ///    The motor frequency.
    /// </value>
    public SZDouble? MotorFrequency { get; } = motorFrequency;

    /// <summary>
    ///    Gets the available torque.
    /// </summary>
    /// <value>
    ///    The available torque.
    /// </value>
    public SZDouble RatedTorque { get; } = ratedTorque;

    /// <summary>
    ///    Gets the available maximum torque.
    /// </summary>
    /// <value>
    ///    The available maximum torque.
    /// </value>
    public SZDouble MaxTorque { get; } = maxTorque;

    /// <summary>
    ///    Gets the stall torque.
    /// </summary>
    /// <value>
    ///    The stall torque.
    /// </value>
    public SZDouble? StallTorque { get; } = stallTorque;

    /// <summary>
    ///    Gets the rated speed.
    /// </summary>
    /// <value>
    ///    The rated speed.
    /// </value>
    public SZDouble RatedSpeed { get; } = ratedSpeed;

    /// <summary>
    ///    Gets the maximum speed.
    /// </summary>
    /// <value>
    ///    The maximum speed.
    /// </value>
    public SZDouble MaxSpeed { get; } = maxSpeed;

    /// <summary>
    /// Unlike the other speed values this is a plain nullable double, yet Block2Equals still
    /// compares it through Double.IsEqual.
    /// </summary>
    public double? MaxRequiredSpeed { get; } = maxRequiredSpeed;

    /// <summary>
    ///    Gets the rated current.
    /// </summary>
    /// <value>
    ///    The rated current.
    /// </value>
    public SZDouble RatedCurrent { get; } = ratedCurrent;

    /// <summary>
    ///    Gets the maximum current.
    /// </summary>
    /// <value>
    ///    The maximum current.
    /// </value>
    public SZDouble MaxCurrent { get; } = maxCurrent;

    /// <summary>
    ///    Gets the stall current.
    /// </summary>
    /// <value>
    ///    The stall current.
    /// </value>
    public SZDouble? StallCurrent { get; } = stallCurrent;

    /// <summary>
    ///    Gets the inertia.
    /// </summary>
    /// <value>
    ///    The inertia.
    /// </value>
    public SZDouble Inertia { get; } = inertia;

    /// <summary>
    ///    Gets the inertia class
    /// </summary>
    public InertiaClass InertiaClass { get; } = inertiaClass;

    /// <summary>
    ///    Gets the shaft height.
    /// </summary>
    /// <value>
    ///    The shaft height.
    /// </value>
    public SZDouble ShaftHeight { get; } = shaftHeight;

    /// <summary>
    ///    Gets the shaft height string.
    /// </summary>
    public string ShaftHeightString { get; } = shaftHeightString;

    public SZDouble ReferenceVoltageMotor { get; } = referenceVoltageMotor;

    public SZDouble? WindingVoltageMotor { get; } = windingVoltageMotor;

    public MotorTechnology MotorTechnology { get; } = motorTechnology;

    public Enums.Type Type { get; } = type;

    public long NumberOfPoles { get; } = numberOfPoles;

    public EfficiencyClass? EfficiencyClassEu { get; } = efficiencyClassEu;

    public EfficiencyClass? EfficiencyClassUs { get; } = efficiencyClassUs;

    public EfficiencyClass? EfficiencyClassChina { get; } = efficiencyClassChina;

    /// <summary>
    ///    Applicability and suitability check result - dimensioning (motor dimensioning page)
    /// </summary>
    public MotorDimensioningStatus DimensioningStatus { get; } = dimensioningStatus;

    /// <summary>
    ///     Results of dimensioning checks.
    /// </summary>
    public RotaryMotorDimensioningResults DimensioningResults { get; } = dimensioningResults;

    /// <summary>
    ///    Applicability and suitability check result - dynamic (motor dimensioning page)
    /// </summary>
    public ElectricalBrakingChecksResult BrakingCheckResults { get; } = brakingCheckResults;

    /// <summary>
    /// Passed on by the copy constructor, but not part of Equals or GetHashCode, so two instances
    /// differing only here compare equal.
    /// </summary>
    public bool ProductAvailableInDatabase { get; } = productAvailableInDatabase;

    /// <summary>
    ///    Information about series of the converter in case of drive systems.
    /// </summary>
    public ConverterSeriesInfo AssumedFcSeriesInfo { get; } = assumedFcSeriesInfo;

    /// <summary>
    /// One of the five nested objects that the copy constructor clones and Block4Equals compares
    /// through the default equality comparer.
    /// </summary>
    public ManufacturerInfo ManufacturerInfo { get; } = manufacturerInfo;

    /// <summary>
    ///    Summary status: result of applicability checks <see cref="DimensioningStatus" /> and <see cref="BrakingCheckResults" />
    /// </summary>
    public ValidationResult Ok_SumStatus => SumStateCalculator.GetSumState([DimensioningStatus?.Ok_Applicability ?? ValidationResult.Ok, BrakingCheckResults?.Ok_Applicability ?? ValidationResult.Ok]);

    /// <summary>
    /// Checks run cheapest first: reference identity, then type, then the four field blocks in
    /// order 1 to 4, returning false at the first block that finds a difference.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // The is-pattern also accepts instances of derived types and rejects null.
        if (obj is not MotorBaseTypeData otherMotorBaseTypeData)
        {
            return false;
        }

        if (!Block1Equals(otherMotorBaseTypeData))
        {
            return false;
        }

        if (!Block2Equals(otherMotorBaseTypeData))
        {
            return false;
        }

        if (!Block3Equals(otherMotorBaseTypeData))
        {
            return false;
        }

        if (!Block4Equals(otherMotorBaseTypeData))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Compares inertia and then the nested objects; EqualityComparer.Default treats two nulls as
    /// equal and a null against a non-null as unequal, then defers to the objects' own Equals.
    /// </summary>
    private bool Block4Equals(MotorBaseTypeData toCompare)
    {
        if (!Double.IsEqual(Inertia, toCompare.Inertia))
        {
            return false;
        }

        // InertiaClass is called directly here rather than through the null-tolerant default
        // comparer used for the nested objects below.
        if (!InertiaClass.Equals(toCompare.InertiaClass))
        {
            return false;
        }

        if (!EqualityComparer<MotorDimensioningStatus>.Default.Equals(DimensioningStatus, toCompare.DimensioningStatus))
        {
            return false;
        }

        if (!EqualityComparer<RotaryMotorDimensioningResults>.Default.Equals(DimensioningResults, toCompare.DimensioningResults))
        {
            return false;
        }

        if (!EqualityComparer<ElectricalBrakingChecksResult>.Default.Equals(BrakingCheckResults, toCompare.BrakingCheckResults))
        {
            return false;
        }

        if (!EqualityComparer<ConverterSeriesInfo>.Default.Equals(AssumedFcSeriesInfo, toCompare.AssumedFcSeriesInfo))
        {
            return false;
        }

        if (!EqualityComparer<ManufacturerInfo>.Default.Equals(ManufacturerInfo, toCompare.ManufacturerInfo))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Compares shaft data, voltages, the enum-typed values, the pole count and the three
    /// efficiency classes.
    /// </summary>
    private bool Block3Equals(MotorBaseTypeData toCompare)
    {
        if (!Double.IsEqual(ShaftHeight, toCompare.ShaftHeight))
        {
            return false;
        }

        if (!string.Equals(ShaftHeightString, toCompare.ShaftHeightString))
        {
            return false;
        }

        if (!Double.IsEqual(ReferenceVoltageMotor, toCompare.ReferenceVoltageMotor))
        {
            return false;
        }

        if (!Double.IsEqual(WindingVoltageMotor, toCompare.WindingVoltageMotor))
        {
            return false;
        }

        // Enum-typed values are compared with plain inequality and need no tolerance handling.
        if (MotorTechnology != toCompare.MotorTechnology)
        {
            return false;
        }

        if (Type != toCompare.Type)
        {
            return false;
        }

        if (NumberOfPoles != toCompare.NumberOfPoles)
        {
            return false;
        }

        // Both parts are needed: comparing GetValueOrDefault alone would treat null and
        // default(EfficiencyClass) as equal, because both yield the default value, while the
        // HasValue check tells them apart; two nulls pass both tests and count as equal.
        if (EfficiencyClassEu.GetValueOrDefault() != toCompare.EfficiencyClassEu.GetValueOrDefault() ||
            EfficiencyClassEu.HasValue != toCompare.EfficiencyClassEu.HasValue)
        {
            return false;
        }

        if (EfficiencyClassUs.GetValueOrDefault() != toCompare.EfficiencyClassUs.GetValueOrDefault() ||
            EfficiencyClassUs.HasValue != toCompare.EfficiencyClassUs.HasValue)
        {
            return false;
        }

        if (EfficiencyClassChina.GetValueOrDefault() != toCompare.EfficiencyClassChina.GetValueOrDefault() ||
            EfficiencyClassChina.HasValue != toCompare.EfficiencyClassChina.HasValue)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Compares the remaining torque, speed, current and frequency values, nullable ones included,
    /// through Double.IsEqual.
    /// </summary>
    private bool Block2Equals(MotorBaseTypeData toCompare)
    {
        if (!Double.IsEqual(MaxTorque, toCompare.MaxTorque))
        {
            return false;
        }

        if (!Double.IsEqual(StallTorque, toCompare.StallTorque))
        {
            return false;
        }

        if (!Double.IsEqual(RatedSpeed, toCompare.RatedSpeed))
        {
            return false;
        }
        if (!Double.IsEqual(MaxSpeed, toCompare.MaxSpeed))
        {
            return false;
        }

        if (!Double.IsEqual(MaxRequiredSpeed, toCompare.MaxRequiredSpeed))
        {
            return false;
        }

        if (!Double.IsEqual(RatedCurrent, toCompare.RatedCurrent))
        {
            return false;
        }

        if (!Double.IsEqual(MaxCurrent, toCompare.MaxCurrent))
        {
            return false;
        }

        if (!Double.IsEqual(StallCurrent, toCompare.StallCurrent))
        {
            return false;
        }

        if (!Double.IsEqual(MotorFrequency, toCompare.MotorFrequency))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Compares the identifying strings first with ordinal string.Equals, where two nulls are
    /// equal, then the cooling method, rated power, catalog power and rated torque.
    /// </summary>
    private bool Block1Equals(MotorBaseTypeData toCompare)
    {
        if (!EqualityComparer<MotorProductDataId>.Default.Equals(DataId, toCompare.DataId))
        {
            return false;
        }

        if (!string.Equals(Series, toCompare.Series))
        {
            return false;
        }

        if (!string.Equals(InternalMotorType, toCompare.InternalMotorType))
        {
            return false;
        }

        if (!string.Equals(DeviceVersion, toCompare.DeviceVersion))
        {
            return false;
        }

        if (!string.Equals(OrderNumber, toCompare.OrderNumber))
        {
            return false;
        }

        if (!string.Equals(OrderNumberRaw, toCompare.OrderNumberRaw))
        {
            return false;
        }

        if (!string.Equals(Ident, toCompare.Ident))
        {
            return false;
        }

        if (CoolingMethod != toCompare.CoolingMethod)
        {
            return false;
        }

        if (!Double.IsEqual(RatedPower, toCompare.RatedPower))
        {
            return false;
        }

        if (!Double.IsEqual(RatedPowerCatalog, toCompare.RatedPowerCatalog))
        {
            return false;
        }

        if (!Double.IsEqual(RatedTorque, toCompare.RatedTorque))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Adds exactly the 37 properties that the four Equals blocks compare, in the same order as
    /// those blocks, with ProductAvailableInDatabase left out; HashCode.Add accepts null entries.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(DataId);
        hashCode.Add(Series);
        hashCode.Add(InternalMotorType);
        hashCode.Add(DeviceVersion);
        hashCode.Add(OrderNumber);
        hashCode.Add(OrderNumberRaw);
        hashCode.Add(Ident);
        hashCode.Add(CoolingMethod);
        hashCode.Add(RatedPower);
        hashCode.Add(RatedPowerCatalog);
        hashCode.Add(RatedTorque);
        hashCode.Add(MaxTorque);
        hashCode.Add(StallTorque);
        hashCode.Add(RatedSpeed);
        hashCode.Add(MaxSpeed);
        hashCode.Add(MaxRequiredSpeed);
        hashCode.Add(RatedCurrent);
        hashCode.Add(MaxCurrent);
        hashCode.Add(StallCurrent);
        hashCode.Add(MotorFrequency);
        hashCode.Add(Inertia);
        hashCode.Add(InertiaClass);
        hashCode.Add(ShaftHeight);
        hashCode.Add(ShaftHeightString);
        hashCode.Add(ReferenceVoltageMotor);
        hashCode.Add(WindingVoltageMotor);
        hashCode.Add(MotorTechnology);
        hashCode.Add(Type);
        hashCode.Add(NumberOfPoles);
        hashCode.Add(EfficiencyClassEu);
        hashCode.Add(EfficiencyClassUs);
        hashCode.Add(EfficiencyClassChina);
        hashCode.Add(DimensioningStatus);
        hashCode.Add(DimensioningResults);
        hashCode.Add(BrakingCheckResults);
        hashCode.Add(AssumedFcSeriesInfo);
        hashCode.Add(ManufacturerInfo);

        return hashCode.ToHashCode();
    }

    /// <summary>
    /// Returns a new instance built by the copy constructor, so the nested result objects are
    /// separate clones.
    /// </summary>
    public MotorBaseTypeData Clone()
    {
        return new MotorBaseTypeData(this);
    }
}

/// <summary>
/// Immutable record of a base type's ordering and manufacturer details, with value equality over
/// all six properties.
/// </summary>
public class MotorBasetypeInformation(
    MotorProductDataId dataId,
    string baseTypeOrderNumberWithShortOptions,
    string productFamily,
    InverterMounting? inverterMounting,
    ManufacturerInfo motorManufacturerInfo,
    ManufacturerInfo gearboxManufacturerInfo)
    : EqualityComparerBase<MotorBasetypeInformation>, ICloneable<MotorBasetypeInformation>
{
    public MotorProductDataId DataId { get; } = dataId;

    public string BaseTypeOrderNumberWithShortOptions { get; } = baseTypeOrderNumberWithShortOptions;

    public string ProductFamily { get; } = productFamily;

    public InverterMounting? InverterMounting { get; } = inverterMounting;

    public ManufacturerInfo MotorManufacturerInfo { get; } = motorManufacturerInfo;

    public ManufacturerInfo GearboxManufacturerInfo { get; } = gearboxManufacturerInfo;

    public MotorBasetypeInformation Clone()
    {
        // DataId is cloned and cast back with as, which yields null if its Clone returns something
        // other than a MotorProductDataId; the strings and the nullable InverterMounting are
        // passed unchanged.
        return new(DataId?.Clone() as MotorProductDataId, BaseTypeOrderNumberWithShortOptions, ProductFamily, InverterMounting, MotorManufacturerInfo?.Clone(), GearboxManufacturerInfo?.Clone());
    }

    /// <summary>
    /// Fields are checked in declaration order, and the method returns false at the first one that
    /// differs.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not MotorBasetypeInformation otherItem)
        {
            return false;
        }

        if (!EqualityComparer<MotorProductDataId>.Default.Equals(DataId, otherItem.DataId))
        {
            return false;
        }

        if (!string.Equals(BaseTypeOrderNumberWithShortOptions, otherItem.BaseTypeOrderNumberWithShortOptions))
        {
            return false;
        }

        if (!string.Equals(ProductFamily, otherItem.ProductFamily))
        {
            return false;
        }

        // Lifted comparison of the nullable enum: two nulls are equal, while null against any
        // value is unequal.
        if (InverterMounting != otherItem.InverterMounting)
        {
            return false;
        }

        if (!EqualityComparer<ManufacturerInfo>.Default.Equals(MotorManufacturerInfo, otherItem.MotorManufacturerInfo))
        {
            return false;
        }

        if (!EqualityComparer<ManufacturerInfo>.Default.Equals(GearboxManufacturerInfo, otherItem.GearboxManufacturerInfo))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Uses the same six properties that Equals compares.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(DataId);
        hashCode.Add(BaseTypeOrderNumberWithShortOptions);
        hashCode.Add(ProductFamily);
        hashCode.Add(InverterMounting);
        hashCode.Add(MotorManufacturerInfo);
        hashCode.Add(GearboxManufacturerInfo);

        return hashCode.ToHashCode();
    }
}
