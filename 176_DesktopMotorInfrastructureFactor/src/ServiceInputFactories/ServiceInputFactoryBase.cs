/*
 * Holds the axis, motor, option flags and factories shared by service input factories, and derives
 * common input pieces from them. Most helpers come in pairs: an instance method passes its stored
 * state to a static version that takes everything as arguments, so callers without an instance
 * reuse the same logic. Configuration data is produced only when a motor exists and both persisted
 * base types and options are considered. Voltage data is produced only when the axis has portfolio
 * settings.
 */
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;

namespace Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;

using System;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;

using IAuxiliaryInterfacesFactory = Desktop.Motor.Infrastructure.Adapter.Interfaces.IAuxiliaryInterfacesFactory;

public abstract class ServiceInputFactoryBase
{
    protected IReadOnlyMotor ReadOnlyMotor { get;  }
    protected IReadOnlyAxis ReadOnlyAxis { get; }
    protected bool UseSelectedBaseTypeFromPersistence { get; }
    protected bool ConsiderOptions { get; }
    protected IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; }
    protected ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get;  }
    public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

    protected ServiceInputFactoryBase(IReadOnlyAxis axis, IReadOnlyMotor motor, bool considerOptions, bool useSelectedBaseTypeFromPersistence, IConfigurationResultsProviderFactory configurationResultsProviderFactory, ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
    {
        this.ReadOnlyAxis = axis;
        this.ReadOnlyMotor = motor;
        this.ConsiderOptions = considerOptions;
        this.UseSelectedBaseTypeFromPersistence = useSelectedBaseTypeFromPersistence;
        this.ConfigurationResultsProviderFactory = configurationResultsProviderFactory;
        this.LoadDataProviderFactory = loadDataProviderFactory;
        this.AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
    }

    // the Idea of this region is to provide same input behavior for all motor inputs from adapter

    #region generic
    internal ConfigurationRelatedData GetConfigurationRelatedData(MotorType motorType)
    {
        return GetConfigurationRelatedData(
            this.ReadOnlyAxis,
            this.ConsiderOptions,
            this.UseSelectedBaseTypeFromPersistence,
            motorType,
            this.ConfigurationResultsProviderFactory);
    }

    public static ConfigurationRelatedData GetConfigurationRelatedData(
        IReadOnlyAxis axis,
        bool considerOptions,
        bool useSelectedBaseTypeFromPersistence,
        MotorType motorType,
        IConfigurationResultsProviderFactory configurationResultsProviderFactory)
    {
        // The static path reads the motor from the axis, not the stored motor, so the axis must
        // not be null here.
        if (!ConsiderConfiguration(axis.GetMotor(), considerOptions, useSelectedBaseTypeFromPersistence))
        {
            // Empty configuration data with options off is returned when configuration is not
            // considered.
            return new ConfigurationRelatedData(null, null, false);
        }

        // Picks the provider by motor type; a null factory yields a null provider, and any value
        // outside the three listed ones throws.
        var configurationResultsProvider = motorType switch
        {
            MotorType.NonGearedMotor => configurationResultsProviderFactory?.CreateForMotor(axis.Id),
            MotorType.GearedMotor => configurationResultsProviderFactory?.CreateForGearedMotor(axis.Id),
            MotorType.LinearMotor => configurationResultsProviderFactory?.CreateForLinearMotor(axis.Id),
            _ => throw new ArgumentOutOfRangeException(nameof(motorType), motorType, null),
        };

        // considerOptions is always true at this point, since the guard above requires it.
        var result = new ConfigurationRelatedData(null, configurationResultsProvider, considerOptions);
        return result;
    }

    /// <summary>
    /// Same rule as the static overload, but it checks the stored motor rather than the axis's
    /// motor.
    /// </summary>
    internal bool ConsiderConfiguration()
    {
        return this.ReadOnlyMotor is not null && this.UseSelectedBaseTypeFromPersistence && this.ConsiderOptions;
    }

    internal static bool ConsiderConfiguration(IReadOnlyMotor motor, bool considerOptions, bool useSelectedBaseTypeFromPersistence)
    {
        return motor is not null && useSelectedBaseTypeFromPersistence && considerOptions;
    }

    internal DataToDetermineMotorVoltages GetDataToDetermineMotorVoltages()
    {
        return GetDataToDetermineMotorVoltages(this.ReadOnlyAxis);
    }

    /// <summary>
    /// Returns null without portfolio settings; otherwise pairs the standard supply system with the
    /// permanently divergent supply voltage.
    /// </summary>
    public static DataToDetermineMotorVoltages GetDataToDetermineMotorVoltages(IReadOnlyAxis axis)
    {
        if (!TryGetPortfolioSettings(axis, out var portfolioSettings))
        {
            return null;
        }

        var supplySystem = portfolioSettings.GetStandardSupplySystem();
        var dsOutputVoltage = portfolioSettings.GetPermanentlyDivergentSupplyVoltage().Value;

        return new DataToDetermineMotorVoltages(supplySystem, dsOutputVoltage);
    }

    internal bool TryGetPortfolioSettings(out IReadOnlyPortfolioSettings portfolioSettings)
    {
        return TryGetPortfolioSettings(this.ReadOnlyAxis, out portfolioSettings);
    }

    /// <summary>
    /// A null axis counts as having no portfolio settings.
    /// </summary>
    internal static bool TryGetPortfolioSettings(IReadOnlyAxis axis, out IReadOnlyPortfolioSettings portfolioSettings)
    {
        portfolioSettings = axis?.GetPortfolioSettings();
        return portfolioSettings is not null;
    }
    #endregion

    /// <summary>
    /// Each missing factory leaves its part null, while the motor-converter check is always a new
    /// AxisValidationChecks. The axis must be non-null when a converter data provider factory is
    /// given, because its Id is read directly.
    /// </summary>
    public static AuxiliaryInterfaces GetAuxiliaryInterfaces(
        IReadOnlyAxis axis,
        IConverterDataProviderFactory converterDataProviderFactory,
        IAxisDataForMotorFactory axisDataFactory,
        Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage.IPowerCableInfoProviderFactory powerCableInfoProviderFactory)
    {
        var converterDataProvider = converterDataProviderFactory?.GetConverterDataProvider(axis.Id);
        ICheckMotorConverterCombination checkMotorConverterCombination = new Shared.Axis.DomainServices.AxisValidationChecks(null);

        IAxisDataForMotors adp = axisDataFactory?.GetAxisDataForMotor(axis?.Id);
        var powerCableInfoProvider = powerCableInfoProviderFactory?.Create(axis);
        return new(converterDataProvider, checkMotorConverterCombination, adp, powerCableInfoProvider);
    }

    /// <summary>
    /// Selects which configuration results provider GetConfigurationRelatedData creates.
    /// </summary>
    public enum MotorType
    {
        NonGearedMotor,
        GearedMotor,
        LinearMotor,
    }
}
