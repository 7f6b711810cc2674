/*
 * Collects the parts of a motor module portfolio selection setting through chained With calls and
 * passes them to the settings constructor when Build is called. Each With method overwrites one
 * field and returns the same builder, so a later call for the same part wins.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;

namespace Shared.Converter.DomainModel.MotorModule;
public class MotorModulePortfolioSelectionSettingsBuilder
{
    /// <summary>
    /// Fields start at their defaults; any part not set before Build reaches the constructor as
    /// null, zero or the enum's default value.
    /// </summary>
    private MotorSolution _motorSolution;
    private double _supplyVoltage;
    private AmbientConditions _motorModuleAmbientConditions;
    private ConverterVoltageData _motorModuleVoltageData;
    private IReadOnlyList<int> _motorModuleSeries;
    private TechnologySpeedControlMode _speedControlMode;
    private double _dcLinkVoltage;
    
    /// <summary>
    /// Reads the fields at call time and leaves them in place, so calling Build again yields
    /// another settings object with the same values.
    /// </summary>
    public MotorModulePortfolioSelectionSettings Build()
    {
        return new MotorModulePortfolioSelectionSettings(_motorSolution, _supplyVoltage, _motorModuleAmbientConditions, _motorModuleVoltageData, _motorModuleSeries, _speedControlMode, _dcLinkVoltage);
    }

    public MotorModulePortfolioSelectionSettingsBuilder WithMotorSolution(MotorSolution motorSolution)
    {
        _motorSolution = motorSolution;
        return this;
    }

    public MotorModulePortfolioSelectionSettingsBuilder WithSupplyVoltage(double supplyVoltage)
    {
        _supplyVoltage = supplyVoltage;
        return this;
    }

    public MotorModulePortfolioSelectionSettingsBuilder WithMotorModuleAmbientConditions(AmbientConditions motorModuleAmbientConditions)
    {
        _motorModuleAmbientConditions = motorModuleAmbientConditions;
        return this;
    }

    public MotorModulePortfolioSelectionSettingsBuilder WithMotorModuleVoltageData(ConverterVoltageData motorModuleVoltageData)
    {
        _motorModuleVoltageData = motorModuleVoltageData;
        return this;
    }

    /// <summary>
    /// Stores the list reference itself; the builder makes no copy of it.
    /// </summary>
    public MotorModulePortfolioSelectionSettingsBuilder WithMotorModuleSeries(IReadOnlyList<int> motorModuleSeries)
    {
        _motorModuleSeries = motorModuleSeries;
        return this;
    }

    public MotorModulePortfolioSelectionSettingsBuilder WithSpeedControlMode(TechnologySpeedControlMode speedControlMode)
    {
        _speedControlMode = speedControlMode;
        return this;
    }

    public MotorModulePortfolioSelectionSettingsBuilder WithDcLinkVoltage(double dcLinkVoltage)
    {
        _dcLinkVoltage = dcLinkVoltage;
        return this;
    }
}
