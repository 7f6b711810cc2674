/*
 * Extends line module base type data with Combi-specific values: frame type, width, combinations
 * data, two expansion motor module entries and per-axis validation results. The constructor does
 * not take the inherited values one by one; it copies them out of an existing
 * LineModuleBaseTypeData, which lets Clone rebuild the base part from base.Clone(). Equals and
 * GetHashCode first defer to the base class and then cover the six Combi members.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;
using Shared.Converter.DomainModel.LineModule.Validation;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.LineModule.Combi;

public class CombiBaseTypeData : LineModuleBaseTypeData
{
    public string FrameType { get; }
    public double? Width { get; }
    public CombiCombinationsData CombinationsData { get; }
    public ExpansionCombiMotorModuleData ExpansionCombiMotorModule1 { get; }
    public ExpansionCombiMotorModuleData ExpansionCombiMotorModule2 { get; }
    public IEnumerable<CombiMotorModuleDimensioningStatus> AxisValidationResult { get; }

    /// <summary>
    /// lmData may be null, in which case each inherited value falls back: SeriesId and
    /// MaxParallelConnection to 0, the enums to Irrelevant, Unknown or UNKNOWN, SZDouble values to
    /// new SZDouble(), the availability flag to false, and reference values to null.
    /// DimensioningStatus is taken with "as", so a status that is not a
    /// LineModuleDimensioningStatus arrives as null.
    /// </summary>
    public CombiBaseTypeData(LineModuleBaseTypeData lmData,
                             string frameType,
                             double? width,
                             CombiCombinationsData combinationsData,
                             ExpansionCombiMotorModuleData expansionCombiMotorModule1,
                             ExpansionCombiMotorModuleData expansionCombiMotorModule2,
                             IEnumerable<CombiMotorModuleDimensioningStatus> axisValidationResult) : base(lmData?.Series,
        lmData?.SeriesId ?? 0,
        lmData?.LineModuleType ?? Shared.Common.DomainModel.Commons.Enums.LineModule.Irrelevant,
        lmData?.SeriesDescription,
        lmData?.OrderNumber,
        lmData?.TypeOfConstruction ?? TypeOfConstruction.Unknown,
        lmData?.FrameSize,
        lmData?.CoolingMethod ?? CoolingMethod.UNKNOWN,
        lmData?.RatedPower ?? new SZDouble(),
        lmData?.MaxPower ?? new SZDouble(),
        lmData?.DcLinkCapacity ?? new SZDouble(),
        lmData?.MaxDriveLineUp ?? new SZDouble(),
        lmData?.MaxCableLengthShielded ?? new SZDouble(),
        lmData?.ProductAvailableInDatabase ?? false,
        lmData?.DimensioningStatus as LineModuleDimensioningStatus,
        lmData?.DimensioningResults,
        lmData?.SeriesNameShort,
        lmData?.MaxParallelConnection ?? 0)
    {
        FrameType = frameType;
        Width = width;
        CombinationsData = combinationsData;
        ExpansionCombiMotorModule1 = expansionCombiMotorModule1;
        ExpansionCombiMotorModule2 = expansionCombiMotorModule2;
        AxisValidationResult = axisValidationResult;
    }

    /// <summary>
    /// base.Clone() is cast with "as", so a result that is not a LineModuleBaseTypeData reaches the
    /// constructor as null and gets its defaults. AxisValidationResult is passed on uncloned, so
    /// the clone and the original share that sequence.
    /// </summary>
    public override BaseBaseTypeData Clone()
    {
        return new CombiBaseTypeData(
            base.Clone() as LineModuleBaseTypeData,
            FrameType,
            Width,
            CombinationsData?.Clone(),
            ExpansionCombiMotorModule1?.Clone(),
            ExpansionCombiMotorModule2?.Clone(),
            AxisValidationResult
        );
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        // Returns true at once when obj is this very instance.
        if (this == obj)
            return true;

        if (obj is CombiBaseTypeData data)
        {
            return base.Equals(data) &&
                   FrameType == data.FrameType &&
                   Width.Equals(data.Width) &&
                   CombinationsData.ObjectsEqual(data.CombinationsData) &&
                   ExpansionCombiMotorModule1.ObjectsEqual(data.ExpansionCombiMotorModule1) &&
                   ExpansionCombiMotorModule2.ObjectsEqual(data.ExpansionCombiMotorModule2) &&
                   AxisValidationResult.SequenceEqualSafe(data.AxisValidationResult);
        }

        return false;
    }

    public override int GetHashCode()
    {
        HashCode hash = new HashCode();
        hash.Add(base.GetHashCode());
        hash.Add(this.FrameType);
        hash.Add(this.Width);
        hash.Add(this.CombinationsData);
        hash.Add(this.ExpansionCombiMotorModule1);
        hash.Add(this.ExpansionCombiMotorModule2);
        hash.Add(this.AxisValidationResult.GetEnumerableHashCode());
        return hash.ToHashCode();
    }
}
