/*
 * Decides how the portfolio selection of one axis is copied onto a coupled axis, and provides the
 * copy functions. GetSynchronizerMethod checks the rules in a fixed order: gantry, then main-sub,
 * then a shared DC link. It returns the first matching function, or null when the axes are not
 * coupled. Each copy function starts from a clone of the target's portfolio and overwrites only a
 * chosen set of fields with the source's values, so every other target field is kept. SyncGantry
 * and SyncMainSub first apply SyncMultiToMulti when the source is a coupled single or multi axis.
 * They then lay their own mechanical and supply fields on top.
 */
using Shared.Axis.DomainModel;
using Shared.Axis.DomainModel.Transformation;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel;

namespace Shared.Axis.DomainServices.Transformation;

/// <summary>
/// Class with methods which synchronize the portfolio between coupled axes.
/// </summary>
public static class PortfolioSynchronizer
{    
    /// <summary>
    /// Gets the axes portfolio synchronizer.
    /// </summary>
    public static Func<AxisTransformData, AxisTransformData, PortfolioSelectionData?>? GetSynchronizerMethod(AxisTransformData source, AxisTransformData target)
    {
        ArgumentNullException.ThrowIfNull(source, nameof(source));
        ArgumentNullException.ThrowIfNull(target, nameof(target));
        // For the gantry and main-sub rules, only the source's axis kind is checked; the target
        // only has to share the GroupId. These rules come first, so a gantry source in the same
        // group gets SyncGantry even when the DC link rules would also match.
        if (source.AxisKind.IsGantry && source.GroupId == target.GroupId)
        {
            return SyncGantry;
        }

        if (source.AxisKind.IsMainSub && source.GroupId == target.GroupId)
        {
            return SyncMainSub;
        }

        // The two DC link rules require both axes to pass the same kind check and to share a
        // DcLinkId.
        if (source.AxisKind.IsCoupledSingle() &&
            target.AxisKind.IsCoupledSingle() &&
            source.DcLinkId == target.DcLinkId)
        {
            return SyncMultiToMulti;
        }

        if (source.AxisKind.IsMulti() &&
            target.AxisKind.IsMulti() &&
            source.DcLinkId == target.DcLinkId)
        {
            return SyncMultiToMulti;
        }

        // Null means no synchronization applies to this pair.
        return null;
    }

    /// <summary>
    /// Passes the portfolio from source multi axis to target multi axis.
    /// </summary>
    public static PortfolioSelectionData? SyncMultiToMulti(AxisTransformData source, AxisTransformData target)
    {
        ArgumentNullException.ThrowIfNull(source, nameof(source));
        ArgumentNullException.ThrowIfNull(target, nameof(target));
        // The result is a clone of the target portfolio, so the target's object is not modified.
        // If CloneSafe returns null, the method returns null without copying anything.
        var result = target.Portfolio.CloneSafe();
        if (result == null)
        {
            return result;
        }
        // Copies the supply, environment, installation and technology fields. MotorSolution,
        // Gearbox and the safety fields are not touched here and keep the target's values.
        result.AxisDriveType = source.Portfolio.AxisDriveType;
        result.PermanentlyDivergentSupplyVoltage = source.Portfolio.PermanentlyDivergentSupplyVoltage;
        result.AlmRegulationMode = source.Portfolio.AlmRegulationMode;
        result.Altitude4FrequencyConverter = source.Portfolio.Altitude4FrequencyConverter;
        result.CountryId = source.Portfolio.CountryId;
        result.FieldBus = source.Portfolio.FieldBus;
        result.FluctoationPercent = source.Portfolio.FluctoationPercent;
        result.Frequency = source.Portfolio.Frequency;
        result.Installation = source.Portfolio.Installation;
        result.IsAmbientTemperatureCombined = source.Portfolio.IsAmbientTemperatureCombined;
        result.LineModule = source.Portfolio.LineModule;
        result.Temperature4FrequencyConverter = source.Portfolio.Temperature4FrequencyConverter;
        result.NumericalControlType = source.Portfolio.NumericalControlType;
        result.MotionControl = source.Portfolio.MotionControl;
        result.IsInstallationAltitudeCombined = source.Portfolio.IsInstallationAltitudeCombined;
        result.Phases = source.Portfolio.Phases;
        result.Mounting = source.Portfolio.Mounting;
        result.SupplySystemVoltageLevel = source.Portfolio.SupplySystemVoltageLevel;
        result.RegenerativeBrake = source.Portfolio.RegenerativeBrake;
        result.ShortTermFluctoationEnabled = source.Portfolio.ShortTermFluctoationEnabled;
        result.StandardVoltageOfSupplySystem = source.Portfolio.StandardVoltageOfSupplySystem;
        result.ProductCertificates = source.Portfolio.ProductCertificates;
        // Each series or combination list is passed through CloneEnumerable and turned into a new
        // array. If CloneEnumerable yields null, the target field becomes null.
        result.MotorSeries = source.Portfolio.MotorSeries.CloneEnumerable()?.ToArray();
        result.FrequencyConverterSeries = source.Portfolio.FrequencyConverterSeries.CloneEnumerable()?.ToArray();
        result.GearboxSeries = source.Portfolio.GearboxSeries.CloneEnumerable()?.ToArray();
        result.MotorGearboxCombinations = source.Portfolio.MotorGearboxCombinations.CloneEnumerable()?.ToArray();
        result.MotorFreqConverterCombinations = source.Portfolio.MotorFreqConverterCombinations.CloneEnumerable()?.ToArray();

        return result;
    }

    /// <summary>
    /// Passes the portfolio from any source type to gantry type.
    /// </summary>
    public static PortfolioSelectionData? SyncGantry(AxisTransformData source, AxisTransformData target)
    {
        ArgumentNullException.ThrowIfNull(source, nameof(source));
        ArgumentNullException.ThrowIfNull(target, nameof(target));

        // The null check on this clone ensures that result is non-null when the source is not
        // coupled.
        var result = target.Portfolio.CloneSafe();
        if (result == null)
        {
            return result;
        }

        // For a coupled single or multi source, the clone above is replaced by the multi-to-multi
        // result. That result is itself built from a fresh clone of the target, and the gantry
        // fields below are then written over it.
        if (source.AxisKind.IsCoupledSingleOrMulti())
        {
            result = SyncMultiToMulti(source, target);
        }

        result.Installation = source.Portfolio.Installation;
        result.Mounting = source.Portfolio.Mounting;
        result.MotorSolution = source.Portfolio.MotorSolution;
        // The gearbox is taken through CloneSafe rather than assigned directly.
        result.Gearbox = source.Portfolio.Gearbox.CloneSafe();
        result.AxisDriveType = source.Portfolio.AxisDriveType;
        result.StandardVoltageOfSupplySystem = source.Portfolio.StandardVoltageOfSupplySystem;
        result.PermanentlyDivergentSupplyVoltage = source.Portfolio.PermanentlyDivergentSupplyVoltage;
        result.Frequency = source.Portfolio.Frequency;
        result.Phases = source.Portfolio.Phases;
        // Gantry also copies the three safety selections, which is the only difference from
        // SyncMainSub.
        result.SelectedSafetyActualValueSensing = source.Portfolio.SelectedSafetyActualValueSensing;
        result.SelectedSafetyIntegrityLevel = source.Portfolio.SelectedSafetyIntegrityLevel;
        result.SafetyFunctions = source.Portfolio.SafetyFunctions;
        result.CountryId = source.Portfolio.CountryId;
        return result;
    }

    /// <summary>
    /// Passes the portfolio from any source type to main sub type.
    /// </summary>
    public static PortfolioSelectionData? SyncMainSub(AxisTransformData source, AxisTransformData target)
    {
        ArgumentNullException.ThrowIfNull(source, nameof(source));
        ArgumentNullException.ThrowIfNull(target, nameof(target));

        var result = target.Portfolio.CloneSafe();
        if (result == null)
        {
            return result;
        }

        // Same layering as SyncGantry: the multi-to-multi fields come first and are then
        // overwritten by the main-sub fields below.
        if (source.AxisKind.IsCoupledSingleOrMulti())
        {
            result = SyncMultiToMulti(source, target);
        }

        result.Installation = source.Portfolio.Installation;
        result.Mounting = source.Portfolio.Mounting;
        result.MotorSolution = source.Portfolio.MotorSolution;
        result.Gearbox = source.Portfolio.Gearbox.CloneSafe();
        result.AxisDriveType = source.Portfolio.AxisDriveType;
        result.StandardVoltageOfSupplySystem = source.Portfolio.StandardVoltageOfSupplySystem;
        result.PermanentlyDivergentSupplyVoltage = source.Portfolio.PermanentlyDivergentSupplyVoltage;
        result.Frequency = source.Portfolio.Frequency;
        result.Phases = source.Portfolio.Phases;
        // Safety selections are not copied for main-sub, so the target keeps its own.
        result.CountryId = source.Portfolio.CountryId;
        return result;
    }
}
