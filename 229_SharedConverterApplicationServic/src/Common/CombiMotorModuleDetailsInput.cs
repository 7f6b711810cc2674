/*
 * Input for computing combined motor module details. It carries the motor data for dimensioning, a
 * config input builder, dimensioning specifications, converter settings, portfolio selection
 * settings, a CPU pulse frequency limit and a flag. All values are fixed at construction. Clone,
 * Equals and GetHashCode each walk the same seven members, so a new member must be added to all
 * three and to the constructor to keep copies equal to their source.
 */
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Shared.Converter.ApplicationServices.Common;

public class CombiMotorModuleDetailsInput : ConverterInputBase<CombiMotorModuleDetailsInput>
{
    public IMotorData4ConverterDimensioning MotorData4ConverterDimensioning { get; }
    public IConfigInputBuilder ConfigInputBuilder { get; }
    public DimensioningSpecifications DimensioningSpecifications { get; }
    public ConverterSettings ConverterSettings { get; }
    public MotorModulePortfolioSelectionSettings PortfolioSelectionSettings { get; }
    /// <summary>
    /// Plain flag, copied and compared by value, unlike the reference members.
    /// </summary>
    public bool ApplyExtendedChecks { get; }    
    public ICpuPulseFrequencyLimitForConverter CpuPulseFrequencyLimitForConverter { get; }

    public CombiMotorModuleDetailsInput(
        IMotorData4ConverterDimensioning motorData4ConverterDimensioning,
        IConfigInputBuilder configInputBuilder,
        DimensioningSpecifications dimensioningSpecifications,
        ConverterSettings converterSettings,
        MotorModulePortfolioSelectionSettings portfolioSelectionSettings,
        bool applyExtendedChecks,
        ICpuPulseFrequencyLimitForConverter cpuPulseFrequencyLimitForConverter)
    {
        this.MotorData4ConverterDimensioning = motorData4ConverterDimensioning;
        this.ConfigInputBuilder = configInputBuilder;
        this.DimensioningSpecifications = dimensioningSpecifications;
        this.ConverterSettings = converterSettings;
        this.PortfolioSelectionSettings = portfolioSelectionSettings;
        this.ApplyExtendedChecks = applyExtendedChecks;
        this.CpuPulseFrequencyLimitForConverter = cpuPulseFrequencyLimitForConverter;
    }

    /// <summary>
    /// Each reference member is copied through CloneSafe and the flag is copied directly, so the
    /// copy holds the same seven values that Equals compares.
    /// </summary>
    public override CombiMotorModuleDetailsInput Clone() => new(
        this.MotorData4ConverterDimensioning.CloneSafe<IMotorData4ConverterDimensioning>(),
        this.ConfigInputBuilder.CloneSafe(),
        this.DimensioningSpecifications.CloneSafe(),
        this.ConverterSettings.CloneSafe(),
        this.PortfolioSelectionSettings.CloneSafe(),
        this.ApplyExtendedChecks,
        this.CpuPulseFrequencyLimitForConverter.CloneSafe()
    );

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not CombiMotorModuleDetailsInput other) return false;

        // Stops at the first mismatch, checking members in the order the constructor takes them.
        // Reference members go through ObjectsEqual and the flag through ==.
        return this.MotorData4ConverterDimensioning.ObjectsEqual(other.MotorData4ConverterDimensioning)
            && this.ConfigInputBuilder.ObjectsEqual(other.ConfigInputBuilder)
            && this.DimensioningSpecifications.ObjectsEqual(other.DimensioningSpecifications)
            && this.ConverterSettings.ObjectsEqual(other.ConverterSettings)
            && this.PortfolioSelectionSettings.ObjectsEqual(other.PortfolioSelectionSettings)
            && this.ApplyExtendedChecks == other.ApplyExtendedChecks
            && this.CpuPulseFrequencyLimitForConverter.ObjectsEqual(other.CpuPulseFrequencyLimitForConverter);
    }

    public override int GetHashCode()
    { 
        // Feeds the seven members into one HashCode accumulator in the order Equals uses. The
        // order matters, because HashCode mixes added values by position.
        var hash = new HashCode();
        hash.Add(this.MotorData4ConverterDimensioning);
        hash.Add(this.ConfigInputBuilder);
        hash.Add(this.DimensioningSpecifications);
        hash.Add(this.ConverterSettings);
        hash.Add(this.PortfolioSelectionSettings);
        hash.Add(this.ApplyExtendedChecks);
        hash.Add(this.CpuPulseFrequencyLimitForConverter);
        return hash.ToHashCode();
    }
}
