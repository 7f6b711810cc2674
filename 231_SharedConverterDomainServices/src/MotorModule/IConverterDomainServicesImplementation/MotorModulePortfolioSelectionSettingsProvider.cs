/*
 * Holds the inputs for motor-module portfolio selection on top of the shared base provider and
 * adds a required supply voltage. Create builds a settings object from the base properties, the
 * converter voltage data and the DC link voltage from the axis voltages. Clone builds a new
 * provider, and equality adds the supply voltage to the base comparison.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Common.IConverterDomainServicesImplementation;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using System;

namespace Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation;

public sealed class MotorModulePortfolioSelectionSettingsProvider : BasePortfolioSelectionSettingsProvider, IMotorModulePortfolioSelectionSettingsProvider, ICloneable<IMotorModulePortfolioSelectionSettingsProvider>, IEquatable<MotorModulePortfolioSelectionSettingsProvider>
{
    /// <summary>
    /// Being required and init-only, it must be set in every object initializer, including the one
    /// in Clone.
    /// </summary>
    public required double SupplyVoltage { get; init; }

    public MotorModulePortfolioSelectionSettings Create()
    {
        // Axis and converter voltage values are read at call time, so each call reflects the
        // provider's current state.
        return new MotorModulePortfolioSelectionSettings(
            motorSolution: MotorSolution,
            supplyVoltage: SupplyVoltage,
            ambientConditions: AmbientConditions,
            converterVoltageData: GetConverterVoltageData(),
            series: Series,
            speedControlMode: SpeedControlMode,
            dcLinkVoltage: AxisVoltages.CalculatedDcLinkVoltage);
    }

    public IMotorModulePortfolioSelectionSettingsProvider Clone()
    {
        // Only AmbientConditions, Series and AxisVoltageCalculator go through clone helpers; other
        // members are assigned as they stand.
        return new MotorModulePortfolioSelectionSettingsProvider
        {
            MotorSolution = MotorSolution,
            AmbientConditions = AmbientConditions.CloneSafe(),
            Series = Series.CloneList(),
            AxisVoltageCalculator = AxisVoltageCalculator.CloneSafe(),
            SpeedControlMode = SpeedControlMode,
            StandardSupplySystem = StandardSupplySystem,
            PermanentlyDivergentSupplyVoltage = PermanentlyDivergentSupplyVoltage,
            IsShortTermFluctuationEnabled = IsShortTermFluctuationEnabled,
            SupplyVoltage = SupplyVoltage
        };
    }

    public override bool Equals(object? obj)
    {
        // The cast yields null for any other type, so the typed overload then returns false.
        return Equals(obj as MotorModulePortfolioSelectionSettingsProvider);
    }

    public bool Equals(MotorModulePortfolioSelectionSettingsProvider? other)
    {
        // A null argument or a base mismatch ends the check before the supply voltages are
        // compared.
        return other != null && base.Equals(other) && Siemens.Sizer.Significance.Compare.Double.IsEqual(SupplyVoltage, other.SupplyVoltage);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(base.GetHashCode(), SupplyVoltage);
    }
}
