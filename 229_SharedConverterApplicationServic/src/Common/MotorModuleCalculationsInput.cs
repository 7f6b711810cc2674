/*
 * Holds every input a motor module calculation works from, as get-only properties that the
 * constructor sets once. Equals checks all thirteen values in turn: the two strings through
 * string.Equals, the flag with ==, and the rest through ObjectsEqual. GetHashCode mixes the same
 * thirteen values. Clone builds a new instance from the same strings and flag, clones the other
 * members through CloneSafe, and clones each order number in the two tuples. Instances can
 * therefore be compared and copied as whole units, with no state shared with the source.
 */
using System;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;

namespace Shared.Converter.ApplicationServices.Common;

public class MotorModuleCalculationsInput : EqualityComparerBase<MotorModuleCalculationsInput>, ICloneable<MotorModuleCalculationsInput>
{
    /// <summary>
    /// Stores each argument as given, with no checks. Reference-type arguments are kept by
    /// reference until Clone is called.
    /// </summary>
    public MotorModuleCalculationsInput(
        string? orderNumber,
        IMotorModuleData motorModuleData,
        IMotorData4ConverterDimensioning motorData4ConverterDimensioning,
        IConfigInputBuilder configInputBuilder,
        DimensioningSpecifications dimensioningSpecifications,
        ConverterSettings converterSettings,
        MotorModulePortfolioSelectionSettings? portfolioSelectionSettings,
        string? connectedDeviceId,
        SimpleLoadCurrents? simpleLoadCurrents,
        bool applyExtendedChecks,
        ICpuPulseFrequencyLimitForConverter? cpuPulseFrequencyLimitForConverter,
        (IOrderNumbers? orderNumbersConverter, IOrderNumbers? orderNumbersMainConverter) gantryConverterOrderNumbers,
        (IOrderNumbers? orderNumbersConverter, IOrderNumbers? orderNumbersMainConverter) mainSubConverterOrderNumbers)
    {
        OrderNumber = orderNumber;
        MotorModuleData = motorModuleData;
        MotorData4ConverterDimensioning = motorData4ConverterDimensioning;
        ConfigInputBuilder = configInputBuilder;
        DimensioningSpecifications = dimensioningSpecifications;
        ConverterSettings = converterSettings;
        PortfolioSelectionSettings = portfolioSelectionSettings;
        ConnectedDeviceId = connectedDeviceId;
        SimpleLoadCurrents = simpleLoadCurrents;
        ApplyExtendedChecks = applyExtendedChecks;
        CpuPulseFrequencyLimitForConverter = cpuPulseFrequencyLimitForConverter;
        GantryConverterOrderNumbers = gantryConverterOrderNumbers;
        MainSubConverterOrderNumbers = mainSubConverterOrderNumbers;
    }

    public string? OrderNumber { get; }

    public IMotorModuleData MotorModuleData { get; }

    public IMotorData4ConverterDimensioning MotorData4ConverterDimensioning { get; }

    public IConfigInputBuilder ConfigInputBuilder { get; }

    public DimensioningSpecifications DimensioningSpecifications { get; }

    public ConverterSettings ConverterSettings { get; }

    public MotorModulePortfolioSelectionSettings? PortfolioSelectionSettings { get; }

    public string? ConnectedDeviceId { get; }

    public SimpleLoadCurrents? SimpleLoadCurrents { get; }

    public bool ApplyExtendedChecks { get; }

    public ICpuPulseFrequencyLimitForConverter? CpuPulseFrequencyLimitForConverter { get; }

    /// <summary>
    /// Each pair holds two optional order number sets, one for the converter and one for its main
    /// converter. Either element may be null, and Clone keeps a null element null.
    /// </summary>
    public (IOrderNumbers? orderNumbersConverter, IOrderNumbers? orderNumbersMainConverter) GantryConverterOrderNumbers { get; }
    public (IOrderNumbers? orderNumbersConverter, IOrderNumbers? orderNumbersMainConverter) MainSubConverterOrderNumbers { get; }

    /// <summary>
    /// Returns true only when obj is a MotorModuleCalculationsInput and all thirteen values match.
    /// The &amp;&amp; chain stops at the first mismatch.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        // The same reference counts as equal without any member being compared.
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // string.Equals compares ordinally and case-sensitively, and two null strings count as
        // equal. The tuples are compared as whole values through ObjectsEqual.
        return obj is MotorModuleCalculationsInput input &&
               string.Equals(OrderNumber, input.OrderNumber) &&
               MotorModuleData.ObjectsEqual(input.MotorModuleData) &&
               MotorData4ConverterDimensioning.ObjectsEqual(input.MotorData4ConverterDimensioning) &&
               ConfigInputBuilder.ObjectsEqual(input.ConfigInputBuilder) &&
               DimensioningSpecifications.ObjectsEqual(input.DimensioningSpecifications) &&
               ConverterSettings.ObjectsEqual(input.ConverterSettings) &&
               PortfolioSelectionSettings.ObjectsEqual(input.PortfolioSelectionSettings) &&
               string.Equals(ConnectedDeviceId, input.ConnectedDeviceId) &&
               SimpleLoadCurrents.ObjectsEqual(input.SimpleLoadCurrents) &&
               ApplyExtendedChecks == input.ApplyExtendedChecks &&
               CpuPulseFrequencyLimitForConverter.ObjectsEqual(input.CpuPulseFrequencyLimitForConverter) &&
               GantryConverterOrderNumbers.ObjectsEqual(input.GantryConverterOrderNumbers) &&
               MainSubConverterOrderNumbers.ObjectsEqual(input.MainSubConverterOrderNumbers);
    }

    /// <summary>
    /// Mixes exactly the thirteen values that Equals compares. Equal inputs get equal hashes only
    /// if each member's own hash agrees with its ObjectsEqual result.
    /// </summary>
    public override int GetHashCode()
    {
        // The incremental HashCode builder is used here because HashCode.Combine accepts at most
        // eight values and there are thirteen.
        HashCode hashCode = new();

        hashCode.Add(OrderNumber);
        hashCode.Add(MotorModuleData);
        hashCode.Add(MotorData4ConverterDimensioning);
        hashCode.Add(ConfigInputBuilder);
        hashCode.Add(DimensioningSpecifications);
        hashCode.Add(ConverterSettings);
        hashCode.Add(PortfolioSelectionSettings);
        hashCode.Add(ConnectedDeviceId);
        hashCode.Add(SimpleLoadCurrents);
        hashCode.Add(ApplyExtendedChecks);
        hashCode.Add(CpuPulseFrequencyLimitForConverter);
        hashCode.Add(GantryConverterOrderNumbers);
        hashCode.Add(MainSubConverterOrderNumbers);

        return hashCode.ToHashCode();
    }

    /// <summary>
    /// Returns a new instance. The strings and the flag are passed through unchanged, and the
    /// members are cloned through CloneSafe. In the two tuples, each order number is cloned only
    /// when present, through the null-conditional call.
    /// </summary>
    public MotorModuleCalculationsInput Clone()
    {
        return new MotorModuleCalculationsInput(OrderNumber,
            MotorModuleData.CloneSafe(),
            MotorData4ConverterDimensioning.CloneSafe<IMotorData4ConverterDimensioning>(),
            ConfigInputBuilder.CloneSafe(),
            DimensioningSpecifications.CloneSafe(),
            ConverterSettings.CloneSafe(),
            PortfolioSelectionSettings.CloneSafe(),
            ConnectedDeviceId,
            SimpleLoadCurrents.CloneSafe(),
            ApplyExtendedChecks,
            CpuPulseFrequencyLimitForConverter.CloneSafe(),
            (GantryConverterOrderNumbers.orderNumbersConverter?.Clone(), GantryConverterOrderNumbers.orderNumbersMainConverter?.Clone()),
            (MainSubConverterOrderNumbers.orderNumbersConverter?.Clone(), MainSubConverterOrderNumbers.orderNumbersMainConverter?.Clone()));
    }
}
