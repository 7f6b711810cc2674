using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.MotorModule;

/// <summary>
/// Configuration for a motor module portfolio selection, containing all relevant parameters.
/// </summary>
/// <param name="MotorSolution">The motor solution for which the portfolio selection is performed.</param>
/// <param name="SupplyVoltage">The supply voltage for the portfolio selection.</param>
/// <param name="AmbientConditions">The ambient conditions for the portfolio selection.</param>
/// <param name="ConverterVoltageData">The converter voltage data for the portfolio selection.</param>
/// <param name="Series">The converter series available for the portfolio selection containing (/ 100) as list of integers</param>
/// <param name="SpeedControlMode">The technology speed control mode for the portfolio selection.</param>
/// <param name="DcLinkVoltage">The desired dc link voltage</param>
public class MotorModulePortfolioSelectionSettings : BasePortfolioSelectionSettings, ICloneable<MotorModulePortfolioSelectionSettings>
{
    public double SupplyVoltage { get; }

    public double DcLinkVoltage { get; }

    public MotorModulePortfolioSelectionSettings(
        MotorSolution motorSolution,
        double supplyVoltage,
        AmbientConditions ambientConditions,
        ConverterVoltageData converterVoltageData,
        IReadOnlyList<int> series,
        TechnologySpeedControlMode speedControlMode,
        double dcLinkVoltage) 
        : base(motorSolution, ambientConditions, converterVoltageData, series, speedControlMode)
    {
        SupplyVoltage = supplyVoltage;
        DcLinkVoltage = dcLinkVoltage;
    }

    /// <summary>
    /// Ambient conditions, voltage data and the series list are copied, so changing the clone's
    /// list does not reach this instance; MotorSolution is handed over as it is.
    /// </summary>
    public MotorModulePortfolioSelectionSettings Clone()
    {
        return new MotorModulePortfolioSelectionSettings(
            MotorSolution,
            SupplyVoltage,
            AmbientConditions?.Clone(),
            ConverterVoltageData?.Clone(),
            Series.CloneList(),
            SpeedControlMode,
            DcLinkVoltage);
    }

    /// <summary>
    /// Supply and DC-link voltages are compared through Compare.Double.IsEqual rather than ==,
    /// while the hash combines the raw doubles.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The base comparison runs before the type check, so the base must reject objects of other
        // types or tolerate them.
        return base.Equals(obj) &&
                obj is MotorModulePortfolioSelectionSettings settings &&
                Compare.Double.IsEqual(SupplyVoltage, settings.SupplyVoltage) &&
                Compare.Double.IsEqual(DcLinkVoltage, settings.DcLinkVoltage);
    }

    /// <summary>
    /// Hashing the exact doubles can give different hashes for two settings that IsEqual treats as
    /// equal.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(
            base.GetHashCode(),
            SupplyVoltage,
            DcLinkVoltage);
    }
}
