/*
 * Gathers everything needed to calculate motor module details for printing one axis, reading the
 * current project state. It combines the results of several injected factories with settings read
 * from the axis and its converter. It adds optional parts only where the axis setup calls for
 * them: required currents when no motor is selected, a CPU pulse frequency limit for motor module
 * expansions, and paired order numbers for gantry or main/sub axes. All of this goes into a
 * MotorModuleCalculationsInput with extended checks switched on, which is then wrapped for the
 * details service.
 */
using System.Globalization;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Desktop.Converter.Infrastructure.Factories.MotorModule;

public class MotorModuleDetailsInputFactoryForPrint : IMotorModuleDetailsInputFactoryForPrint
{
    private readonly IReadOnlyProject _project;
    private readonly IMotorData4ConverterDimensioningFactory _motorData4ConverterDimensioningFactory;
    private readonly IMotorModuleDataFactory _motorModuleDataFactory;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    private readonly IDimensioningSpecificationsFactory _dimensioningSpecificationsFactory;
    private readonly ICpuPulseFrequencyLimitForConverterFactory _cpuPulseFrequencyLimitForConverterFactory;

    public MotorModuleDetailsInputFactoryForPrint(
        IReadOnlyProject project,
        IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
        IMotorModuleDataFactory motorModuleDataFactory,
        IConfigInputBuilderFactory configInputBuilderFactory,
        IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
        ICpuPulseFrequencyLimitForConverterFactory cpuPulseFrequencyLimitForConverterFactory)
    {
        _project = project;
        _motorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
        _motorModuleDataFactory = motorModuleDataFactory;
        _configInputBuilderFactory = configInputBuilderFactory;
        _dimensioningSpecificationsFactory = dimensioningSpecificationsFactory;
        _cpuPulseFrequencyLimitForConverterFactory = cpuPulseFrequencyLimitForConverterFactory;
    }

    /// <summary>
    /// Returns null only when the project has no axis with this id. Otherwise it returns an input
    /// whose optional parts are null or default where the axis setup does not need them.
    /// </summary>
    public GetMotorModuleDetailsInput GetMotorModuleDetailsInput(string axisId, CultureInfo culture)
    {
        var axis = _project.GetAxis(axisId);
        if (axis == null)
        {
            return null;
        }
        var motorModule = axis.GetConverter();
        

        var selectedBaseTypeOrderNumber = motorModule.GetSelectedBaseTypeOrderNumber();
        var motorModuleData = _motorModuleDataFactory.GetMotorModuleData(axis.Id, selectedBaseTypeOrderNumber);
        var configInputBuilder = _configInputBuilderFactory.GetMotorModuleInputBuilder(axis.Id, null, culture);
        var dimensioningSpecifications = _dimensioningSpecificationsFactory.GetDimensioningSpecifications(axis.Id);

        var selectedControlMode = axis.GetSelectedControlMode();
        // The control mode is read from the axis, while the pulse frequency is read from its
        // converter. Both go into the settings handed to the calculation.
        var selectedPulseFrequency = motorModule.GetSelectedPulseFrequency();
        var converterSettings = new ConverterSettings(selectedControlMode, selectedPulseFrequency);

        var portfolioSelectionSettings = axis?.GetPortfolioSettings().GetMotorModulePortfolioSelectionSettings();
        var motorData4ConverterDimensioning = _motorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(axis.Id);
        
        // Stays null when a motor is selected, so the calculation receives required currents only
        // in the simple-load case.
        SimpleLoadCurrents requiredCurrentValues = null;
        if (axis.IsMotorSelected() is false)
        {
            // The cast gives null for converters that are not IReadOnlyMotorModule. In that case
            // both currents end up null, but the SimpleLoadCurrents object is still created and
            // passed on.
            var simpleLoadConverterSettings = (motorModule as IReadOnlyMotorModule)?.GetDefineSimpleLoadSettings();
            requiredCurrentValues = new SimpleLoadCurrents()
            {
                RequiredRmsCurrent = simpleLoadConverterSettings?.GetRequiredRMSCurrent()?.Value,
                RequiredMaxCurrent = simpleLoadConverterSettings?.GetRequiredMaxCurrent()?.Value
            };
        }
        
        // not only motor module expansion, for smartline expansion it has no CONVERTER/EXPANSION stuff
        ICpuPulseFrequencyLimitForConverter cpuPulseFrequencyLimitForConverter = null;
        // When the axis is not a motor module expansion, the limit stays null and the calculation
        // receives no CPU pulse frequency limit.
        if (axis.IsMotorModuleExpansion())
        {
            cpuPulseFrequencyLimitForConverter =
                _cpuPulseFrequencyLimitForConverterFactory.GetCpuPulseFrequencyLimitForConverter(axis.Id);
        }
        
        (Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers firstOrderNumbers, Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers secondOrderNumbers) orderNumbersForGantry = default;
        // The pair starts as default, with both parts null. For gantry axes the first part holds
        // this converter's order numbers and the second holds those of the other gantry axis. The
        // second stays null if that axis or its converter is missing.
        if (axis.GetLoadDistributionSettings().IsGantry())
        {
            var otherAxisMotorModule = axis.GetOtherGantryAxis()?.GetConverter();
            orderNumbersForGantry = (motorModule.GetOrderNumbersForConfiguration(), otherAxisMotorModule?.GetOrderNumbersForConfiguration());
        }
        
        (Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers firstOrderNumbers, Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers secondOrderNumbers) orderNumbersForMainSub = default;
        // This check runs independently of the gantry check above. It fills the main/sub pair the
        // same way, using the other main/sub axis.
        if (axis.GetLoadDistributionSettings().IsMainSub())
        {
            var otherAxisConverter = axis.GetOtherMainSubAxis()?.GetConverter();
            orderNumbersForMainSub = (motorModule.GetOrderNumbersForConfiguration(), otherAxisConverter?.GetOrderNumbersForConfiguration());
        }

        // Extended checks are always switched on for this print input. The unnamed empty string is
        // passed in the position that follows the portfolio settings.
        var motorModuleDetailsCalculationsInput = new MotorModuleCalculationsInput(
            selectedBaseTypeOrderNumber,
            motorModuleData,
            motorData4ConverterDimensioning,
            configInputBuilder,
            dimensioningSpecifications,
            converterSettings,
            portfolioSelectionSettings, 
            string.Empty,
            simpleLoadCurrents: requiredCurrentValues,
            applyExtendedChecks: true,
            cpuPulseFrequencyLimitForConverter: cpuPulseFrequencyLimitForConverter,
            gantryConverterOrderNumbers: orderNumbersForGantry,
            mainSubConverterOrderNumbers: orderNumbersForMainSub);
        
        return new GetMotorModuleDetailsInput(motorModuleDetailsCalculationsInput);
    }
}
