/*
 * Assembles the calculation input for a motor module on one axis. It looks the axis up in the
 * project, pulls axis, module, motor, dimensioning and pulse-frequency data from the injected
 * factories, and packs them into a single MotorModuleCalculationsInput. Several parts are
 * optional: the configuration builder, the required pulse frequency, the simple-load currents, the
 * CPU pulse-frequency limit and the gantry and main/sub order-number pairs are each filled only
 * when their condition on the axis or on considerOptions holds, and otherwise stay null or
 * default. The class keeps no state beyond its dependencies, so calls do not affect each other.
 */
using System;

using Shared.Axis.Infrastructure.Factories;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Converter.Infrastructure.Factories.Common;

public class MotorModuleInputFactory : IMotorModuleInputFactory
{
    private readonly IReadOnlyProject _project;
    private readonly ISizerGlobalization _globalization;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    private readonly IDimensioningSpecificationsFactory _dimensioningSpecificationsFactory;
    private readonly IAxisDataForMMFactory _axisDataForMmFactory;
    private readonly IMotorModuleDataFactory _motorModuleDataFactory;
    private readonly IMotorData4ConverterDimensioningFactory _motorData4ConverterDimensioningFactory;
    private readonly ICpuPulseFrequencyLimitForConverterFactory _cpuPulseFrequencyLimitForConverterFactory;

    public MotorModuleInputFactory(IReadOnlyProject project,
        ISizerGlobalization globalization,
        IConfigInputBuilderFactory configInputBuilderFactory,
        IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
        IAxisDataForMMFactory axisDataForMmFactory,
        IMotorModuleDataFactory motorModuleDataFactory,
        IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
        ICpuPulseFrequencyLimitForConverterFactory cpuPulseFrequencyLimitForConverterFactory)
    {
        _project = project;
        _globalization = globalization;
        _configInputBuilderFactory = configInputBuilderFactory;
        _dimensioningSpecificationsFactory = dimensioningSpecificationsFactory;
        _axisDataForMmFactory = axisDataForMmFactory;
        _motorModuleDataFactory = motorModuleDataFactory;
        _motorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
        _cpuPulseFrequencyLimitForConverterFactory = cpuPulseFrequencyLimitForConverterFactory;
    }

    public MotorModuleCalculationsInput CreateMotorModuleCalculationsInput(string axisId, string orderNumber,
        bool considerOptions)
    {
        // Delegates to the full overload with string.Empty as the connected device ID, so both
        // overloads build the same input apart from that value.
        return CreateMotorModuleCalculationsInput(axisId, orderNumber, considerOptions, string.Empty);
    }

    public MotorModuleCalculationsInput CreateMotorModuleCalculationsInput(string axisId, string orderNumber,
        bool considerOptions, string connectedDeviceId)
    {
        // An unknown axis ID yields null instead of an exception, so callers must check the result
        // before using it.
        var axis = _project.GetAxis(axisId);
        if (axis == null)
        {
            return null;
        }

        var axisData = _axisDataForMmFactory.GetAxisDataForMotorModules(axis.Id);
        var motorModuleData = _motorModuleDataFactory.GetMotorModuleData(axis.Id, orderNumber);
        var motorData = _motorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(axis.Id);

        IConfigInputBuilder configInputBuilder = null;
        var culture = _globalization.GetCurrentCulture();
        var converter = axis.GetConverter();
        // The builder is created only for a motor-module converter and only when options are
        // considered; in every other case null is passed on into the input.
        if (converter is IReadOnlyMotorModule && considerOptions)
        {
            configInputBuilder =
                _configInputBuilderFactory.GetMotorModuleInputBuilder(axis.Id, null, culture);
        }

        var dimensioningSpecifications = _dimensioningSpecificationsFactory.GetDimensioningSpecifications(axis.Id);

        var controlMode = axis.GetSelectedControlMode();
        var converterSettings = new ConverterSettings(controlMode);
        // Without options the settings carry only the control mode; with options they are rebuilt
        // so they also hold the axis's selected pulse frequency.
        if (considerOptions)
        {
            var requiredPulseFrequency = axis.GetSelectedPulseFrequency();
            converterSettings = new ConverterSettings(controlMode, requiredPulseFrequency);
        }

        var mmPortfolioSelectionSetting = axisData.GetPortfolioSelectionSettings();

        SimpleLoadCurrents simpleLoadCurrents = null;
        // Simple-load currents are used only when no motor is selected; if the converter is not a
        // motor module the cast gives null, so the object is still created but both currents are
        // null.
        if (!axis.IsMotorSelected())
        {
            var converterSimpleLoadSettings = (converter as IReadOnlyMotorModule)?.GetDefineSimpleLoadSettings();
            simpleLoadCurrents = new SimpleLoadCurrents
            {
                RequiredRmsCurrent = converterSimpleLoadSettings?.GetRequiredRMSCurrent()?.Value,
                RequiredMaxCurrent = converterSimpleLoadSettings?.GetRequiredMaxCurrent()?.Value
            };
        }

        ICpuPulseFrequencyLimitForConverter cpuPulseFrequencyLimitForConverter = null;
        // Only a motor module expansion gets a CPU pulse-frequency limit; for any other axis it
        // stays null.
        if (axis.IsMotorModuleExpansion())
        {
            cpuPulseFrequencyLimitForConverter =
                _cpuPulseFrequencyLimitForConverterFactory.GetCpuPulseFrequencyLimitForConverter(axis.Id);
        }

        // The default tuple has both items null; for a gantry axis Item1 holds this axis's
        // converter order numbers and Item2 the partner axis's, with Item2 null when there is no
        // partner axis or the partner has no converter.
        var gantryComponentOrderNumbers = new ValueTuple<IOrderNumbers, IOrderNumbers>();
        if (axis.GetLoadDistributionSettings().IsGantry())
        {
            var secondaryConverter = axis.GetOtherGantryAxis()?.GetConverter();
            gantryComponentOrderNumbers =
                new ValueTuple<IOrderNumbers, IOrderNumbers>(
                converter?.GetOrderNumbersForConfiguration(),
                secondaryConverter?.GetOrderNumbersForConfiguration());
        }

        // Checked independently of the gantry case, so if both settings report true both pairs are
        // filled; the item layout matches the gantry pair.
        var mainSubComponentOrderNumbers = new ValueTuple<IOrderNumbers, IOrderNumbers>();
        if (axis.GetLoadDistributionSettings().IsMainSub())
        {
            var secondaryConverter = axis.GetOtherMainSubAxis()?.GetConverter();
            mainSubComponentOrderNumbers =
                new ValueTuple<IOrderNumbers, IOrderNumbers>(
                converter?.GetOrderNumbersForConfiguration(),
                secondaryConverter?.GetOrderNumbersForConfiguration());
        }
        // Arguments are positional, so their order here must match the
        // MotorModuleCalculationsInput constructor exactly.
        return new MotorModuleCalculationsInput(orderNumber, motorModuleData, motorData, configInputBuilder, dimensioningSpecifications, converterSettings,
            mmPortfolioSelectionSetting, connectedDeviceId, simpleLoadCurrents, considerOptions, cpuPulseFrequencyLimitForConverter, gantryComponentOrderNumbers,
            mainSubComponentOrderNumbers);
    }
}
