using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Common.IConverterDomainServicesImplementation;

/// <summary>
/// Depending on the unit, it is necessary to provide different settings required for calculating available series and technical data of motors.
/// </summary>
public class BasePortfolioSelectionSettingsProvider : IEquatable<BasePortfolioSelectionSettingsProvider>
{
    /// <summary>
    /// Currently selected output type of motor.
    /// </summary>
    public required MotorSolution MotorSolution { protected get; init; }

    /// <summary>
    /// <see cref="AmbientConditions"/>.
    /// </summary>
    public required AmbientConditions AmbientConditions { protected get; init; }

    /// <summary>
    /// Identifiers of chosen series of CNP.
    /// </summary>
    public required IReadOnlyList<int> Series { protected get; init; }

    /// <summary>
    /// <see cref="IAxisVoltageCalculator"/>.
    /// </summary>
    public required IAxisVoltageCalculator AxisVoltageCalculator { protected get; init; }

    /// <summary>
    /// Axis voltage component for the axis, containing the available voltage information.
    /// </summary>
    private AxisVoltages? _axisVoltages;

    /// <summary>
    /// <see cref="TechnologySpeedControlMode" />.
    /// </summary>
    public required TechnologySpeedControlMode SpeedControlMode { protected get; init; }

    /// <summary>
    /// <see cref="StandardSupplySystem"/>.
    /// The voltage supply system (three phase or DC via IGBT inverter) for the axis and their connection drives.
    /// </summary>
    public required StandardSupplySystem StandardSupplySystem { protected get; init; }

    public required SZDouble PermanentlyDivergentSupplyVoltage { protected get; init; }

    /// <summary>
    /// <see cref="AxisVoltages"/>.
    /// Should we include voltage fluctuation when calculating available converters?
    /// </summary>
    public required bool IsShortTermFluctuationEnabled { protected get; init; }

    public override bool Equals(object? obj)
    {
        // Null or any other type falls through to the typed overload as null and yields false.
        return Equals(obj as BasePortfolioSelectionSettingsProvider);
    }

    public bool Equals(BasePortfolioSelectionSettingsProvider? other)
    {
        // Every init property takes part, so two providers built from the same settings compare
        // equal. Series must match element by element in the same order.
        return other != null &&
               MotorSolution == other.MotorSolution &&
               AmbientConditions.ObjectsEqual(other.AmbientConditions) &&
               Series.SequenceEqualSafe(other.Series) &&
               AxisVoltageCalculator.ObjectsEqual(other.AxisVoltageCalculator) &&
               SpeedControlMode == other.SpeedControlMode &&
               StandardSupplySystem == other.StandardSupplySystem &&
               PermanentlyDivergentSupplyVoltage == other.PermanentlyDivergentSupplyVoltage &&
               IsShortTermFluctuationEnabled == other.IsShortTermFluctuationEnabled;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(MotorSolution, AmbientConditions, Series.GetEnumerableHashCode(), AxisVoltageCalculator,
            SpeedControlMode, StandardSupplySystem, PermanentlyDivergentSupplyVoltage, IsShortTermFluctuationEnabled);
    }

    /// <summary>
    /// Lazily computed on first access and then reused for the lifetime of this instance. It is
    /// left out of equality because it derives from AxisVoltageCalculator, which is compared.
    /// </summary>
    protected AxisVoltages AxisVoltages => _axisVoltages ??= AxisVoltageCalculator.Calculate();

    /// <summary>
    /// Builds the supply voltage data used to decide which converters are available for the axis.
    /// </summary>
    protected ConverterVoltageData GetConverterVoltageData()
    {

        // Without short-term fluctuation the calculator is never invoked. NaN marks the missing
        // fluctuation voltage and null the missing DC-link fluctuation voltage.
        if (!IsShortTermFluctuationEnabled)
            return new ConverterVoltageData(StandardSupplySystem, PermanentlyDivergentSupplyVoltage, double.NaN, null);

        return new ConverterVoltageData(StandardSupplySystem, PermanentlyDivergentSupplyVoltage, AxisVoltages.CalculatedFluctVoltage, AxisVoltages.CalculatedFluctDcLinkVoltage);
    }
}
