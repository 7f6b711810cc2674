/*
 * Gathers the converter's validation results into one object. It holds the load, pulse-frequency,
 * portfolio-settings and VPM sub-statuses, plus the product-availability result and environment
 * status kept by the base class. It derives Ok_Load and Ok_Applicability by passing lists of
 * results to SumStateCalculator.GetSumState on every read. When serialized, the base class and
 * every sub-status write their entries into one shared SerializationInfo, and the deserializing
 * constructor reads them back from that same info. Entry names must therefore stay unique across
 * all parts, because SerializationInfo.AddValue rejects a name that was already added.
 */
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.Common.Validation;

[Serializable]
public class DimensioningStatus : DimensioningStatusBase, ICloneable<DimensioningStatus>, ISerializable
{
    public DimensioningStatusLoad Load { get; }

    public DimensioningStatusPulseFrequency PulseFrequency { get; }
    public DimensioningStatusPortfolioSettings PortfolioSettings { get; }

    /// <summary>
    ///     Validation object for the inverter vector power module (VPM). Contains information if the module can be used or
    ///     not. <br />If not, a reason text should be given.
    /// </summary>
    public DimensioningStatusVpm DimensioningStatusVpm { get; }

    /// <summary>
    ///     Ability to maintain the magnetic reluctance support current for the selected Synchronous Reluctance motor for low
    ///     speed.
    /// </summary>
    public ValidationResult Ok_ReluctanceSupport { get; }

    /// <summary>
    ///     Installation of components meets requirements.
    /// </summary>
    public ValidationResult Ok_Installation { get; }


    /// <summary>
    /// Only six of the load results feed this sum: Ok_Converter_Current_Max,
    /// Ok_Converter_OutputFrequencyContinuous and the two bool flags of the load are not part of
    /// it, so changing them never changes Ok_Load.
    /// </summary>
    public ValidationResult Ok_Load => SumStateCalculator.GetSumState([
        Load.Ok_Converter_Thermal_Utilization,
        Load.Ok_Converter_Current_Max_Utilization,
        Load.Ok_Converter_MaxOutputFrequency,
        Load.Ok_Converter_Current_MaxRegenerative,
        Load.Ok_Converter_Current_Continuous,
        Load.Ok_Converter_Overload_Calculated
    ]);

    /// <summary>
    /// Nests the computed Ok_Load inside a wider sum together with the sub-status sums and
    /// Ok_Installation; Ok_ReluctanceSupport is stored but is not part of this list.
    /// </summary>
    public override ValidationResult Ok_Applicability => SumStateCalculator.GetSumState([
        Ok_Load,
        Ok_ProductAvailableInDatabase,
        PulseFrequency.Ok_Applicability,
        PortfolioSettings.SumState,
        Environment.SumState,
        DimensioningStatusVpm.SumState,
        Ok_Installation
    ]);

    /// <summary>
    /// Product availability and environment go to the base constructor; the other arguments are
    /// stored as given, with no null checks.
    /// </summary>
    public DimensioningStatus(DimensioningStatusLoad load,
        ValidationResult okProductAvailableInDatabase,
        DimensioningStatusPulseFrequency dimensioningStatusPulseFrequency,
        DimensioningStatusPortfolioSettings portfolioSettings,
        DimensioningStatusEnvironment environment,
        DimensioningStatusVpm dimensioningStatusVpm,
        ValidationResult okReluctanceSupport,
        ValidationResult okInstallation) : base(okProductAvailableInDatabase, environment)
    {
        Load = load;
        PulseFrequency = dimensioningStatusPulseFrequency;
        PortfolioSettings = portfolioSettings;
        DimensioningStatusVpm = dimensioningStatusVpm;
        Ok_ReluctanceSupport = okReluctanceSupport;
        Ok_Installation = okInstallation;
    }

    /// <summary>
    /// The base reads its own entries first; each sub-status is then built from the same info and
    /// takes only the entry names it knows, ignoring the rest.
    /// </summary>
    public DimensioningStatus(SerializationInfo info, StreamingContext context) : base(info, context)
    {
        Load = new DimensioningStatusLoad(info, context);
        PulseFrequency = new DimensioningStatusPulseFrequency(info, context);
        PortfolioSettings = new DimensioningStatusPortfolioSettings(info, context);
        DimensioningStatusVpm = new DimensioningStatusVpm(info, context);
        Ok_ReluctanceSupport = StateSerializer.Deserialize(info, context, nameof(Ok_ReluctanceSupport));
        Ok_Installation = StateSerializer.Deserialize(info, context, nameof(Ok_Installation));
    }
    
    /// <summary>
    /// The base's parameterless constructor runs implicitly, setting product availability to Ok
    /// with a default environment; Ok_ReluctanceSupport and Ok_Installation stay at their type
    /// default.
    /// </summary>
    public DimensioningStatus()
    {
        Load = new DimensioningStatusLoad();
        PulseFrequency = new DimensioningStatusPulseFrequency();
        PortfolioSettings = new DimensioningStatusPortfolioSettings();
        DimensioningStatusVpm = new DimensioningStatusVpm();
    }

    /// <summary>
    /// The null-conditional calls leave a null sub-status null in the copy instead of throwing; the
    /// result values are passed on as they are.
    /// </summary>
    public DimensioningStatus Clone()
    {
        return new DimensioningStatus(
            load: Load?.Clone(),
            okProductAvailableInDatabase: Ok_ProductAvailableInDatabase,
            dimensioningStatusPulseFrequency: PulseFrequency?.Clone(),
            portfolioSettings: PortfolioSettings?.Clone(),
            environment: Environment?.Clone(),
            dimensioningStatusVpm: DimensioningStatusVpm?.Clone(),
            okReluctanceSupport: Ok_ReluctanceSupport,
            okInstallation: Ok_Installation
        );
    }

    /// <summary>
    /// Sub-statuses are compared through ObjectsEqual; the checks stop at the first mismatch.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        if (obj is not DimensioningStatus dimensioningStatus)
            return false;

        return Ok_ProductAvailableInDatabase == dimensioningStatus.Ok_ProductAvailableInDatabase
               && Ok_ReluctanceSupport == dimensioningStatus.Ok_ReluctanceSupport
               && Load.ObjectsEqual(dimensioningStatus.Load)
               && PulseFrequency.ObjectsEqual(dimensioningStatus.PulseFrequency)
               && PortfolioSettings.ObjectsEqual(dimensioningStatus.PortfolioSettings)
               && Environment.ObjectsEqual(dimensioningStatus.Environment)
               && DimensioningStatusVpm.ObjectsEqual(dimensioningStatus.DimensioningStatusVpm)
               && Ok_Installation == dimensioningStatus.Ok_Installation;
    }

    /// <summary>
    /// Combines exactly eight values, the most that HashCode.Combine accepts; each sub-status adds
    /// its own hash code.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(
            Ok_ProductAvailableInDatabase,
            Load,
            PulseFrequency,
            PortfolioSettings,
            Environment,
            DimensioningStatusVpm,
            Ok_ReluctanceSupport,
            Ok_Installation
        );
    }

    /// <summary>
    /// Appends the base entries first, then each sub-status's entries, then the two results kept
    /// here, all into the same info.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
            throw new ArgumentNullException(nameof(info), "serialization info is null");
        base.GetObjectData(info, context);

        Load.GetObjectData(info, context);
        PulseFrequency.GetObjectData(info, context);
        PortfolioSettings.GetObjectData(info, context);
        DimensioningStatusVpm.GetObjectData(info, context);
        // Each value is stored under its runtime type, which the deserializer reads back through
        // StateSerializer.Deserialize by the same name.
        info.AddValue(nameof(Ok_ReluctanceSupport), Ok_ReluctanceSupport, Ok_ReluctanceSupport.GetType());
        info.AddValue(nameof(Ok_Installation), Ok_Installation, Ok_Installation.GetType());
    }
}
