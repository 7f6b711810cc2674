/*
 * Describes a line module product type by extending BaseBaseTypeData with peak power, DC link
 * capacitance, maximum drive line-up, maximum shielded cable length, module type, construction
 * type, short series name and maximum parallel connection count. Shared values such as series,
 * order number, frame size, cooling method and rated power go to the base constructor, along with
 * a fixed true and null for its last two arguments. Clone rebuilds the full argument list from
 * both levels, and Equals and GetHashCode build on the base versions before adding the fields
 * declared here.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.LineModule.Validation;

namespace Shared.Converter.DomainModel.LineModule;

using LineModule = Shared.Common.DomainModel.Commons.Enums.LineModule;

public class LineModuleBaseTypeData(
    string series,
    int seriesId,
    LineModule lineModuleType,
    string seriesDescription,
    string orderNumber,
    TypeOfConstruction typeOfConstruction,
    string frameSize,
    CoolingMethod coolingMethod,
    Siemens.Sizer.Significance.SZDouble ratedPower,
    Siemens.Sizer.Significance.SZDouble maxPower,
    Siemens.Sizer.Significance.SZDouble dcLinkCapacity,
    Siemens.Sizer.Significance.SZDouble maxDriveLineUp,
    Siemens.Sizer.Significance.SZDouble maxCableLengthShielded,
    bool productAvailableInDatabase,
    LineModuleDimensioningStatus dimensioningStatus,
    DimensioningResults? dimensioningResults,
    string seriesNameShort,
    int maxParallelConnection)
    : BaseBaseTypeData(series, seriesId, seriesDescription, orderNumber, frameSize, coolingMethod, ratedPower, productAvailableInDatabase, dimensioningStatus, dimensioningResults, true, null)
{
    public Siemens.Sizer.Significance.SZDouble MaxPower { get; } = maxPower;

    public Siemens.Sizer.Significance.SZDouble DcLinkCapacity { get; } = dcLinkCapacity;

    public Siemens.Sizer.Significance.SZDouble MaxDriveLineUp { get; } = maxDriveLineUp;

    public Siemens.Sizer.Significance.SZDouble MaxCableLengthShielded { get; } = maxCableLengthShielded;

    public LineModule LineModuleType { get; } = lineModuleType;

    public TypeOfConstruction TypeOfConstruction { get; } = typeOfConstruction;

    public string SeriesNameShort { get; } = seriesNameShort;

    public int MaxParallelConnection { get; } = maxParallelConnection;

    /// <summary>
    /// Returns the base type, so callers that need the line module fields must cast the result. The
    /// dimensioning status is read through an as-cast, so a null status, or one that is not a
    /// LineModuleDimensioningStatus, becomes null in the copy. Status and results are cloned, while
    /// the SZDouble values and strings are passed as they are.
    /// </summary>
    public override BaseBaseTypeData Clone()
    {
        return new LineModuleBaseTypeData(
            Series,
            SeriesId,
            LineModuleType,
            SeriesDescription,
            OrderNumber,
            TypeOfConstruction,
            FrameSize,
            CoolingMethod,
            RatedPower,
            MaxPower,
            DcLinkCapacity,
            MaxDriveLineUp,
            MaxCableLengthShielded,
            ProductAvailableInDatabase,
            (DimensioningStatus as LineModuleDimensioningStatus)?.Clone(),
            DimensioningResults?.Clone(),
            SeriesNameShort,
            MaxParallelConnection);
    }

    /// <summary>
    /// Runs base.Equals first, so every shared field must match before the fields declared here are
    /// compared. Any failed check in the nested chain falls through to the final false, and the
    /// short series name is compared ordinally last.
    /// </summary>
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
        if (obj is LineModuleBaseTypeData other && base.Equals(other))
        {
            if (MaxCableLengthShielded.Equals(other.MaxCableLengthShielded))
            {
                if (MaxPower.Equals(other.MaxPower))
                {
                    if (MaxDriveLineUp.Equals(other.MaxDriveLineUp))
                    {
                        if (DcLinkCapacity.Equals(other.DcLinkCapacity))
                        {
                            if (LineModuleType.Equals(other.LineModuleType))
                            {
                                if (TypeOfConstruction.Equals(other.TypeOfConstruction))
                                {
                                    if (MaxParallelConnection.Equals(other.MaxParallelConnection))
                                    {
                                        return string.Equals(SeriesNameShort, other.SeriesNameShort);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    public override int GetHashCode()
    {
        // Seeds with the base hash and then adds the same eight fields that Equals compares, so a
        // new field belongs in both methods and in Clone.
        var hashCode = new HashCode();

        hashCode.Add(base.GetHashCode());
        hashCode.Add(MaxCableLengthShielded);
        hashCode.Add(MaxPower);
        hashCode.Add(MaxDriveLineUp);
        hashCode.Add(DcLinkCapacity);
        hashCode.Add(LineModuleType);
        hashCode.Add(TypeOfConstruction);
        hashCode.Add(SeriesNameShort);
        hashCode.Add(MaxParallelConnection);

        return hashCode.ToHashCode();
    }
}
