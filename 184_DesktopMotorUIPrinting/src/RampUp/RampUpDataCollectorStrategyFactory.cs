/*
 * Implements IRampUpDataCollectorStrategyFactory by keeping the ten dependencies a
 * RampUpDataCollectorStrategy needs and passing them on in Create. Each Create call returns a new
 * strategy, and every strategy gets the same service instances. The only state that differs
 * between strategies is their DataCollector.
 */
using System;
using Desktop.Common.Infrastructure.Factories.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Cyravex.Plugin;
using Shared.Common.ApplicationServices.General.SS_CalculateRampUp;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Printing.RampUp;

public class RampUpDataCollectorStrategyFactory(
    IReadOnlyProject project,
    ISS_CalculateRampUp rampUpService,
    IRampUpCalculatorFactory rampUpCalculatorFactory,
    IStatusCalculationService statusCalculationService,
    IFormatHelper formatHelper,
    Func<Func<object>, double, byte[]> renderToByteArrayFunc,
    ISizerLogging sizerLogging,
    ISizerGlobalization globalization,
    IUnitGlobalization unitGlobalization,
    IFeatureToggleState featureToggleState) : IRampUpDataCollectorStrategyFactory
{
    /// <summary>
    /// The properties are get-only, so their values are fixed when the factory is constructed.
    /// </summary>
    public IReadOnlyProject Project { get; } = project;

    public ISS_CalculateRampUp RampUpService { get; } = rampUpService;
    public IRampUpCalculatorFactory RampUpCalculatorFactory { get; } = rampUpCalculatorFactory;
    public IStatusCalculationService StatusCalculationService { get; } = statusCalculationService;
    public IFormatHelper FormatHelper { get; } = formatHelper;

    public Func<Func<object>, double, byte[]> RenderToByteArrayFunc { get; } = renderToByteArrayFunc;
    public ISizerLogging SizerLogging { get; } = sizerLogging;

    public ISizerGlobalization Globalization { get; } = globalization;

    public IUnitGlobalization UnitGlobalization { get; } = unitGlobalization;

    public IFeatureToggleState FeatureToggleState { get; } = featureToggleState;

    /// <summary>
    /// Every parameter has a different type, so passing two of them in swapped order would not
    /// compile.
    /// </summary>
    public RampUpDataCollectorStrategy Create() => new RampUpDataCollectorStrategy(Project, RampUpService, RampUpCalculatorFactory, StatusCalculationService, FormatHelper, RenderToByteArrayFunc, SizerLogging, Globalization, UnitGlobalization, FeatureToggleState);
}
