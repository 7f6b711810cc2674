/*
 * Extends the converter base type data with motor module values such as pulse frequency, DC link
 * capacity, construction, load type, width and double motor module assignment. One constructor
 * takes every value; a second takes only series, order number and database availability and fills
 * the base with placeholder values. Clone, Equals and GetHashCode each go through the base class
 * first and then cover the added properties.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.MotorModule;

public class MotorModuleBaseTypeData : ConverterBaseTypeData
{
    public TypeOfConstruction? TypeOfConstruction { get; }

    public SZDouble MaxPulseFrequency { get; }

    public SZDouble DcLinkCapacity { get; }

    public LoadType? LoadType { get; }

    public double? Width { get; }

    public bool IsDoubleMotorModule { get; }

    public bool IsAssignedDoubleMotorModule { get; }

    public string AssignedDeviceId { get; }

    public string SeriesNameShort { get; }

    /// <summary>
    /// Forwards the shared converter values to the base constructor with a fixed true and a null as
    /// its last two arguments, then stores the motor module values.
    /// </summary>
    public MotorModuleBaseTypeData(
        string series,
        int seriesId,
        string seriesDescription,
        string orderNumber,
        TypeOfConstruction? typeOfConstruction,
        LoadType? loadType,
        string frameSize,
        CoolingMethod coolingMethod,
        SZDouble ratedCurrent,
        SZDouble ratedPower,
        SZDouble maxCurrent,
        SZDouble maxPulseFrequency,
        SZDouble dcLinkCapacity,
        ICurrentCheckForMotor? currentCheckForMotor,
        bool productAvailableInDatabase,
        DimensioningStatus? dimensioningStatus,
        DimensioningResults? dimensioningResults,
        DeratingFactors deratingFactors,
        double? width,
        bool isDoubleMotorModule,
        bool isAssignedDoubleMotorModule,
        string assignedDeviceId,
        string seriesNameShort) : base(series, seriesId, seriesDescription, orderNumber, frameSize, coolingMethod, ratedCurrent, ratedPower, maxCurrent, currentCheckForMotor, productAvailableInDatabase, dimensioningStatus, dimensioningResults, deratingFactors, true, null)
    {
        TypeOfConstruction = typeOfConstruction;
        MaxPulseFrequency = maxPulseFrequency;
        DcLinkCapacity = dcLinkCapacity;
        LoadType = loadType;
        Width = width;
        IsDoubleMotorModule = isDoubleMotorModule;
        IsAssignedDoubleMotorModule = isAssignedDoubleMotorModule;
        AssignedDeviceId = assignedDeviceId;
        SeriesNameShort = seriesNameShort;
    }

    /// <summary>
    /// Passes seriesId -1, empty strings, CoolingMethod.UNKNOWN, default rated current, rated power
    /// and max current, a new DeratingFactors and false to the base; the motor module properties
    /// are not assigned, so the nullable ones and strings stay null, the flags false and the
    /// SZDouble ones default.
    /// </summary>
    public MotorModuleBaseTypeData(string series, string orderNumber, bool productAvailableInDatabase) : base(series, -1, string.Empty, orderNumber, string.Empty, CoolingMethod.UNKNOWN, default, default, default, null, productAvailableInDatabase, null, null, new DeratingFactors(), false, null)
    {
    }

    /// <summary>
    /// Rebuilds through the full constructor, cloning the current check, dimensioning status,
    /// dimensioning results and derating factors when they are not null and passing the other
    /// values unchanged.
    /// </summary>
    public override BaseBaseTypeData Clone()
    {
        return new MotorModuleBaseTypeData(Series, SeriesId, SeriesDescription, OrderNumber, TypeOfConstruction, LoadType, FrameSize, CoolingMethod, RatedCurrent, RatedPower, MaxCurrent, MaxPulseFrequency, DcLinkCapacity, CurrentCheckForMotor?.Clone(), ProductAvailableInDatabase, DimensioningStatus?.Clone(), DimensioningResults?.Clone(), DeratingFactors?.Clone(), Width, IsDoubleMotorModule, IsAssignedDoubleMotorModule, AssignedDeviceId, SeriesNameShort);
    }

    public override bool Equals(object? obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not MotorModuleBaseTypeData theOther)
        {
            return false;
        }

        // Base equality runs first; nullable TypeOfConstruction, LoadType and Width count two
        // nulls as equal, and the strings are compared ordinally with null equal to null.
        return base.Equals(theOther) &&
               MaxPulseFrequency.Equals(theOther.MaxPulseFrequency) &&
               DcLinkCapacity.Equals(theOther.DcLinkCapacity) &&
               TypeOfConstruction.Equals(theOther.TypeOfConstruction) &&
               LoadType.Equals(theOther.LoadType) &&
               Width.Equals(theOther.Width) &&
               IsDoubleMotorModule == theOther.IsDoubleMotorModule &&
               IsAssignedDoubleMotorModule == theOther.IsAssignedDoubleMotorModule &&
               string.Equals(AssignedDeviceId, theOther.AssignedDeviceId) &&
               string.Equals(SeriesNameShort, theOther.SeriesNameShort);
    }

    public override int GetHashCode()
    {
        HashCode hash = new HashCode();

        // Starts from the base hash and adds the same properties Equals compares, keeping both
        // methods in step.
        hash.Add(base.GetHashCode());
        hash.Add(MaxPulseFrequency);
        hash.Add(DcLinkCapacity);
        hash.Add(TypeOfConstruction);
        hash.Add(LoadType);
        hash.Add(Width);
        hash.Add(IsDoubleMotorModule);
        hash.Add(IsAssignedDoubleMotorModule);
        hash.Add(AssignedDeviceId);
        hash.Add(SeriesNameShort);

        return hash.ToHashCode();
    }
}
