/*
 * Holds the outcome of one cable dimensioning run: required cross sections, current carrying
 * capacities and the maximum length from voltage drop. These are kept as plain doubles in fixed
 * units (mm², A, m) and handed out as ValueWithUnit values built on each read. The same object is
 * written and read two ways. System.Text.Json uses the unit converters, the JSON constructor and
 * the included RatedCurrent setter, while ISerializable uses GetObjectData and the protected
 * constructor, which must agree on entry names. Nested objects (Ik result, curve files, skip info)
 * go into the ISerializable data as strings, and entries added later are read tolerantly so data
 * saved without them still loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common.Serializing;
using Siemens.Dalrilin.CurveDataLib.Model;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Common;

[Serializable]
public class CableDimensioningSavingResult : ISerializable
{
    #region Properties

    /// <summary>
    /// Required cross section internally (IEC: s2It calculation with A²s)
    /// </summary>
    [ValueWithUnitAsDoubleJsonConverter("SquareMilliMeter")]
    public ValueWithUnit CrossSectionInside => ValueWithUnit.Create(m_CrossSectionInside, Unit.SquareMilliMeter);

    /// <summary>
    /// Required cross section externally (IEC: from ampacity calculation)
    /// </summary>
    [ValueWithUnitAsDoubleJsonConverter("SquareMilliMeter")]
    public ValueWithUnit CrossSectionOutside => ValueWithUnit.Create(m_CrossSectionOutside, Unit.SquareMilliMeter);

    /// <summary>
    /// Current carrying capacity before derating, similar to ampacity calcultion for outside load but using A²s from s2It
    /// </summary>
    [ValueWithUnitAsDoubleJsonConverter("Ampere")]
    public ValueWithUnit CurrentCarryingCapacityInside => ValueWithUnit.Create(m_CurrentCarryingCapacityInside, Unit.Ampere);

    /// <summary>
    /// Current carrying capacity after derating, used as guarante for the cable
    /// </summary>
    [ValueWithUnitAsDoubleJsonConverter("Ampere")]
    public ValueWithUnit CurrentCarryingCapacityOutside => ValueWithUnit.Create(m_CurrentCarryingCapacityOutside, Unit.Ampere);
    /// <summary>
    /// Wraps m_MaxLengthFromVoltageDropOutside, which is always reported in meters.
    /// </summary>
    [ValueWithUnitAsDoubleJsonConverter("Meter")]
    public ValueWithUnit MaxLengthFromVoltageDropOutside => ValueWithUnit.Create(m_MaxLengthFromVoltageDropOutside, Unit.Meter);

    /// <summary>
    /// Saved Ikmin from STS calculation
    /// </summary>
    [ValueWithUnitAsDoubleJsonConverter("Ampere")]
    public ValueWithUnit Ikmin => ValueWithUnit.Create(IkResult?.IkMin ?? 0, Unit.Ampere);

    /// <summary>
    /// Saved Ikmax from STS calculation
    /// </summary>
    [ValueWithUnitAsDoubleJsonConverter("Ampere")]
    public ValueWithUnit Ikmax => ValueWithUnit.Create(IkResult?.IkMax ?? 0, Unit.Ampere);

    /// <summary>
    /// Set only by the constructors; when it is null, Ikmin and Ikmax above report 0 A instead of
    /// failing.
    /// </summary>
    public IkResultIec   IkResult { get; }
    /// <summary>
    /// The first and the backward compatible constructors leave both statuses at the enum's default
    /// value; only the JSON constructor, the serialization constructor, GetFailed or a caller
    /// through these setters fill them.
    /// </summary>
    public CalculationStatus OutsideCalculationStatus { get; set; }
    public CalculationStatus InsideCalculationStatus { get; set; }
    /// <summary>
    /// Null after the backward compatible and private constructors.
    /// </summary>
    public IList<CurveFileModel> UsedCurveFiles { get; }

    /// <summary>
    /// Required cross section for STAR DELTA inside calculation
    /// </summary>
    [ValueWithUnitAsDoubleJsonConverter("SquareMilliMeter")]
    public ValueWithUnit CrossSectionInsideStarDelta => ValueWithUnit.Create(m_CrossSectionInsideStarDelta, Unit.SquareMilliMeter);

    /// <summary>
    /// Current carrying capacity for STAR DELTA inside calculation
    /// </summary>
    [ValueWithUnitAsDoubleJsonConverter("Ampere")]
    public ValueWithUnit CurrentCarryingCapacityInsideStarDelta => ValueWithUnit.Create(m_CurrentCarryingCapacityInsideStarDelta, Unit.Ampere);

    /// <summary>
    /// Flag that is set if the calculated, required cross section for outside calculation is smaller than inside
    /// </summary>
    [JsonIgnore]
    public bool IsOutsideSmallerThanInside => CrossSectionInside.AsDouble().IsGreater(CrossSectionOutside.AsDouble());

    /// <summary>
    /// Calculated rated current for outside
    /// </summary>
    [JsonInclude]
    public double RatedCurrent { get => m_RatedCurrent; private set => m_RatedCurrent = value; }

    /// <summary>
    /// The initializer gives a fresh empty instance that the backward compatible, private and
    /// serialization constructors keep unless they replace it; the first constructor overwrites it
    /// with its argument, which may be null.
    /// </summary>
    public CableDimCalculationStepSkipInfo SkipInfo { get; } = new CableDimCalculationStepSkipInfo();

    /// <summary>
    /// Failed result
    /// </summary>
    public static CableDimensioningSavingResult Failed { get; } = GetFailed();

    #endregion

    #region Ctor
    /// <summary>
    /// Main constructor for a fresh calculation; the statuses are not parameters and stay at their
    /// default until set through the properties.
    /// </summary>
    public CableDimensioningSavingResult(double crossSectionInside, double crossSectionOutside, double crossSectionInsideStarDelta, IkResultIec ikResult, double maxLengthFromVoltageDropOutside, double currentCarryingCapacityInside, double currentCarryingCapacityOutside, double currentCarryingCapacityInsideStarDelta, IList<CurveFileModel> usedCurveFiles, CableDimCalculationStepSkipInfo skipinfo, double ratedCurrent)
    {
        m_CrossSectionInside                 = crossSectionInside;
        m_CrossSectionInsideStarDelta        = crossSectionInsideStarDelta;
        m_CrossSectionOutside                = crossSectionOutside;
        IkResult                             = ikResult;
        m_MaxLengthFromVoltageDropOutside    = maxLengthFromVoltageDropOutside;
        m_CurrentCarryingCapacityInside      = currentCarryingCapacityInside;
        m_CurrentCarryingCapacityOutside     = currentCarryingCapacityOutside;
        m_CurrentCarryingCapacityInsideStarDelta = currentCarryingCapacityInsideStarDelta;
        UsedCurveFiles                       = usedCurveFiles;
        SkipInfo                             = skipinfo;
        m_RatedCurrent                       = ratedCurrent;
    }

    /// <summary>
    /// Each ValueWithUnit is converted to the unit of its field, so a null argument becomes 0.
    /// Rated current is not a parameter and is set through its property after JSON reading.
    /// </summary>
    [JsonConstructor]
    public CableDimensioningSavingResult(ValueWithUnit crossSectionInside, ValueWithUnit crossSectionOutside, ValueWithUnit crossSectionInsideStarDelta, IkResultIec ikResult, ValueWithUnit maxLengthFromVoltageDropOutside, ValueWithUnit currentCarryingCapacityInside,
        ValueWithUnit currentCarryingCapacityOutside, ValueWithUnit currentCarryingCapacityInsideStarDelta, IList<CurveFileModel> usedCurveFiles, CableDimCalculationStepSkipInfo skipinfo,
        CalculationStatus outsideCalculationStatus, CalculationStatus insideCalculationStatus)
    {
        m_CrossSectionInside = crossSectionInside.GetDouble(Unit.SquareMilliMeter);
        m_CrossSectionInsideStarDelta = crossSectionInsideStarDelta.GetDouble(Unit.SquareMilliMeter);
        m_CrossSectionOutside = crossSectionOutside.GetDouble(Unit.SquareMilliMeter);
        IkResult = ikResult;
        m_MaxLengthFromVoltageDropOutside = maxLengthFromVoltageDropOutside.GetDouble(Unit.Meter);
        m_CurrentCarryingCapacityInside = currentCarryingCapacityInside.GetDouble(Unit.Ampere);
        m_CurrentCarryingCapacityOutside = currentCarryingCapacityOutside.GetDouble(Unit.Ampere);
        m_CurrentCarryingCapacityInsideStarDelta = currentCarryingCapacityInsideStarDelta.GetDouble(Unit.Ampere);
        UsedCurveFiles = usedCurveFiles;
        SkipInfo = skipinfo;
        OutsideCalculationStatus = outsideCalculationStatus;
        InsideCalculationStatus = insideCalculationStatus;
        m_RatedCurrent = 0;
    }

    // Constructor for backward compatibility
    public CableDimensioningSavingResult(double crossSectionInside, double crossSectionOutside, double crossSectionInsideStarDelta, IkResultIec ikResult, double maxLengthFromVoltageDropOutside, double currentCarryingCapacityInside, double currentCarryingCapacityOutside,
        double currentCarryingCapacityInsideStarDelta)
    {
        m_CrossSectionInside                     = crossSectionInside;
        m_CrossSectionOutside                    = crossSectionOutside;
        m_CrossSectionInsideStarDelta            = crossSectionInsideStarDelta;
        IkResult                                 = ikResult; 
        m_MaxLengthFromVoltageDropOutside        = maxLengthFromVoltageDropOutside;
        m_CurrentCarryingCapacityInside          = currentCarryingCapacityInside;
        m_CurrentCarryingCapacityOutside         = currentCarryingCapacityOutside;
        m_CurrentCarryingCapacityInsideStarDelta = currentCarryingCapacityInsideStarDelta;
        // No curve files are known for results built this way; SkipInfo keeps the initializer's
        // empty instance.
        UsedCurveFiles                           = null;
        m_RatedCurrent                           = 0;
    }

    /// <summary>
    /// Used only by GetFailed: all numbers stay 0, and IkResult and UsedCurveFiles stay null.
    /// </summary>
    private CableDimensioningSavingResult()
    {
    }

    #endregion

    #region Serialization
    /// <summary>
    /// Rebuilds the object from the entries written by GetObjectData.
    /// </summary>
    protected CableDimensioningSavingResult(SerializationInfo info, StreamingContext context)
    {
        if(info is null)
        {
            // A null info leaves every field at its default, as the private constructor does.
            return;
        }
        // Entry names are collected once, so optional entries can be checked without catching
        // exceptions.
        var properties = GetIncludedProperties(info).ToList();

        // These entries are required, because SerializationInfo.GetDouble and GetValue throw
        // SerializationException when a name is missing.
        m_CrossSectionInside                     = info.GetDouble(nameof(CrossSectionInside));
        m_CrossSectionOutside                    = info.GetDouble(nameof(CrossSectionOutside));
        m_CurrentCarryingCapacityInside          = info.GetDouble(nameof(CurrentCarryingCapacityInside));
        m_CurrentCarryingCapacityOutside         = info.GetDouble(nameof(CurrentCarryingCapacityOutside));
        m_MaxLengthFromVoltageDropOutside        = info.GetDouble(nameof(MaxLengthFromVoltageDropOutside));
        OutsideCalculationStatus                 = (CalculationStatus)info.GetValue(nameof(OutsideCalculationStatus), typeof(CalculationStatus));
        InsideCalculationStatus                  = (CalculationStatus)info.GetValue(nameof(InsideCalculationStatus), typeof(CalculationStatus));
        // The strings are turned back into objects with DeserializeFromString, the counterpart of
        // SerializeToString in GetObjectData.
        IkResult                                 = info.GetString(nameof(IkResult)).DeserializeFromString<IkResultIec>();
        UsedCurveFiles                           = info.GetString(nameof(UsedCurveFiles)).DeserializeFromString<List<CurveFileModel>>();
        // The star delta values are optional; when absent they read as 0 through GetOptionalValue.
        m_CrossSectionInsideStarDelta            = GetOptionalValue<double>(info, nameof(CrossSectionInsideStarDelta), properties);
        m_CurrentCarryingCapacityInsideStarDelta = GetOptionalValue<double>(info, nameof(CurrentCarryingCapacityInsideStarDelta), properties);

        var skipInfoString = GetOptionalValue<string>(info, nameof(CableDimensioningSavingResult.SkipInfo), properties);
        // Missing or empty skip info keeps the empty instance from the property initializer rather
        // than leaving null.
        if(!string.IsNullOrEmpty(skipInfoString))
        {
            SkipInfo = skipInfoString.DeserializeFromString<CableDimCalculationStepSkipInfo>();
        }

        // RatedCurrent is read by catching the missing-entry exception instead of through
        // GetOptionalValue; either way, data saved without it yields 0.
        try
        {
            m_RatedCurrent = info.GetDouble(nameof(CableDimensioningSavingResult.RatedCurrent));
        }
        catch(SerializationException)
        {
            m_RatedCurrent = 0;
        }
    }

    /// <summary>
    /// Writes every entry under its property name via nameof. Renaming one of these properties
    /// therefore changes the stored key, and data saved under the old name is then not found on
    /// reading.
    /// </summary>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if(info is null)
        {
            return;
        }
        info.AddValue(nameof(CrossSectionInside), m_CrossSectionInside);
        info.AddValue(nameof(CrossSectionOutside), m_CrossSectionOutside);
        info.AddValue(nameof(CrossSectionInsideStarDelta), m_CrossSectionInsideStarDelta);
        info.AddValue(nameof(CurrentCarryingCapacityInside), m_CurrentCarryingCapacityInside);
        info.AddValue(nameof(CurrentCarryingCapacityOutside), m_CurrentCarryingCapacityOutside);
        info.AddValue(nameof(CurrentCarryingCapacityInsideStarDelta), m_CurrentCarryingCapacityInsideStarDelta);
        info.AddValue(nameof(MaxLengthFromVoltageDropOutside), m_MaxLengthFromVoltageDropOutside);
        info.AddValue(nameof(OutsideCalculationStatus), OutsideCalculationStatus);
        info.AddValue(nameof(InsideCalculationStatus), InsideCalculationStatus);
        // Nested objects are stored as strings, so only their SerializeToString form goes into the
        // data, not their types.
        info.AddValue(nameof(IkResult), IkResult.SerializeToString());
        info.AddValue(nameof(UsedCurveFiles), UsedCurveFiles.SerializeToString());
        info.AddValue(nameof(CableDimensioningSavingResult.SkipInfo), SkipInfo.SerializeToString());
        info.AddValue(nameof(CableDimensioningSavingResult.RatedCurrent), m_RatedCurrent);
    }

    [OnDeserializing]
    private void OnDeserializing(StreamingContext context)
    {
    }

    [OnDeserialized]
    private void OnDeserialized(StreamingContext context)
    {
    }

    #endregion

    #region Utility

    /// <summary>
    /// Builds the Failed instance once, during type initialization: all numbers are 0 and both
    /// statuses are CalculationFailed. Every caller of Failed gets this same object, so its
    /// settable statuses are shared.
    /// </summary>
    private static CableDimensioningSavingResult GetFailed() => new CableDimensioningSavingResult {OutsideCalculationStatus = CalculationStatus.CalculationFailed, InsideCalculationStatus = CalculationStatus.CalculationFailed};

    /// <summary>
    /// Lists the names of all entries present in info, in stored order; used to test for optional
    /// entries.
    /// </summary>
    private static IEnumerable<string> GetIncludedProperties(SerializationInfo info)
    {
        var includedProperties = new List<string>();
        var enumerator = info.GetEnumerator();
        while(enumerator.MoveNext())
        {
            var infoEntry = enumerator.Current;
            includedProperties.Add(infoEntry.Name);
        }
        return includedProperties;
    }

    /// <summary>
    /// Returns default(TResult) when the name is absent, which is 0 for double and null for string;
    /// otherwise it reads the stored value and casts it. Both double and string meet the
    /// IComparable constraint.
    /// </summary>
    private static TResult GetOptionalValue<TResult>(SerializationInfo info, string name, IEnumerable<string> includedProperties) where TResult : IComparable
    {
        if(!includedProperties.Contains(name))
        {
            return default;
        }
        return (TResult)info.GetValue(name, typeof(TResult));
    }

    #endregion

    #region Fields

    /// <summary>
    /// Version tag used by the OptionalField attributes on the star delta fields.
    /// </summary>
    private const int m_VersionNumber2 = 2;

    /// <summary>
    /// Backing values in fixed units: cross sections in mm², capacities in A and length in m; the
    /// public properties wrap them on each read.
    /// </summary>
    private double m_CrossSectionInside;
    private double m_CrossSectionOutside;
    private double m_CurrentCarryingCapacityInside;
    private double m_CurrentCarryingCapacityOutside;
    private double m_MaxLengthFromVoltageDropOutside;

    /// <summary>
    /// Marked as added in version 2; with the custom ISerializable constructor, its absence is
    /// handled by GetOptionalValue.
    /// </summary>
    [OptionalField(VersionAdded = m_VersionNumber2)]
    private double m_CrossSectionInsideStarDelta;

    [OptionalField(VersionAdded = m_VersionNumber2)]
    private double m_CurrentCarryingCapacityInsideStarDelta;

    /// <summary>
    /// Not marked optional; its absence on reading is handled by the try/catch in the serialization
    /// constructor.
    /// </summary>
    private double m_RatedCurrent;

    #endregion
}
