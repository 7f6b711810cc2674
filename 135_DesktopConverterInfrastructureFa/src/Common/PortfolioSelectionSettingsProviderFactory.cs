/*
 * Builds portfolio-selection settings providers for an axis, with one variant for frequency
 * converters and one for motor modules, by copying values from the axis portfolio settings into a
 * new provider object. Both methods look the axis up in the project and return null for an unknown
 * ID. Both read the portfolio settings once and create a fresh axis voltage calculator through the
 * injected factory on every call. The motor-module variant sets a smaller set of values and adds
 * the numeric supply voltage. Otherwise it reads the same getters, including the
 * frequency-converter ambient-conditions and series ones.
 */
using System;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

using FreqConvPortfolioSelectionSettingsProvider = Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation.FreqConvPortfolioSelectionSettingsProvider;
using MotorModulePortfolioSelectionSettingsProvider = Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation.MotorModulePortfolioSelectionSettingsProvider;

namespace Desktop.Converter.Infrastructure.Factories.Common;

public class PortfolioSelectionSettingsProviderFactory : IPortfolioSelectionSettingsProviderFactory
{
    private readonly IReadOnlyProject _project;
    private readonly IAxisVoltageCalculatorFactory _axisVoltageCalculatorFactory;

    public PortfolioSelectionSettingsProviderFactory(IReadOnlyProject project,
        IAxisVoltageCalculatorFactory axisVoltageCalculatorFactory)
    {
        _project = project;
        _axisVoltageCalculatorFactory = axisVoltageCalculatorFactory;
    }
    /// <summary>
    /// Sets all fifteen provider properties listed below; fieldbus, installation, mounting,
    /// regenerative brake, safety, motion control and certificates are filled only by this method.
    /// </summary>
    public IFreqConvPortfolioSelectionSettingsProvider GetFreqConvPortfolioSelectionSettingsProvider(string axisId)
    {
        var axis = _project.GetAxis(axisId);
        if (axis == null)
        {
            return null;
        }

        var portfolioSettings = axis.GetPortfolioSettings();
        // The voltage calculator is created from the axisId argument, and the factory is called
        // once for each provider built.
        return new FreqConvPortfolioSelectionSettingsProvider
        {
            MotorSolution = portfolioSettings.GetMotorSolution(),
            AmbientConditions = portfolioSettings.GetAmbientConditions4FrequencyConverter(),
            Series = portfolioSettings.GetSelectedFreqConvSeriesFromPortfolioSelection(),
            AxisVoltageCalculator = _axisVoltageCalculatorFactory.Create(axisId),
            Fieldbus = portfolioSettings.GetPortfolioFieldbus(),
            SpeedControlMode = portfolioSettings.GetPortfolioSpeedControl(),
            Installation = portfolioSettings.GetPortfolioInstallation(),
            Mounting = portfolioSettings.GetPortfolioFcMounting(),
            RegenerativeBrake = portfolioSettings.GetPortfolioRegenerativeBrake(),
            StandardSupplySystem = portfolioSettings.GetStandardSupplySystem(),
            PermanentlyDivergentSupplyVoltage = portfolioSettings.GetPermanentlyDivergentSupplyVoltage(),
            Safety = portfolioSettings.GetSafetyFunctions(),
            MotionControl = portfolioSettings.GetPortfolioMotionControl(),
            Certificates = portfolioSettings.GetProductCertificates(),
            IsShortTermFluctuationEnabled = portfolioSettings.GetShortTermFluctuationsEnabled()
        };
    }

    /// <summary>
    /// Follows the same lookup and null rule as the frequency-converter method but sets only nine
    /// properties.
    /// </summary>
    public IMotorModulePortfolioSelectionSettingsProvider GetMotorModulePortfolioSelectionSettingsProvider(string axisId)
    {
        var axis = _project.GetAxis(axisId);
        if (axis == null)
        {
            return null;
        }

        var portfolioSettings = axis.GetPortfolioSettings();
        // SupplyVoltage takes the Value of the standard supply-system voltage; this provider has
        // no fieldbus, installation, mounting, brake, safety, motion control or certificate
        // values.
        return new MotorModulePortfolioSelectionSettingsProvider
        {
            MotorSolution = portfolioSettings.GetMotorSolution(),
            AmbientConditions = portfolioSettings.GetAmbientConditions4FrequencyConverter(),
            Series = portfolioSettings.GetSelectedFreqConvSeriesFromPortfolioSelection(),
            AxisVoltageCalculator = _axisVoltageCalculatorFactory.Create(axisId),
            SupplyVoltage = portfolioSettings.GetStandardVoltageOfSupplySystem().Value,
            SpeedControlMode = portfolioSettings.GetPortfolioSpeedControl(),
            StandardSupplySystem = portfolioSettings.GetStandardSupplySystem(),
            PermanentlyDivergentSupplyVoltage = portfolioSettings.GetPermanentlyDivergentSupplyVoltage(),
            IsShortTermFluctuationEnabled = portfolioSettings.GetShortTermFluctuationsEnabled()
        };
    }
}
