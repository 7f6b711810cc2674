/*
 * Holds the services needed to build a ramp-up report. On each call it builds a fresh
 * RampUpTimeDataCollector from them, runs it over one accessor and returns the report object. The
 * collector is used in a fixed order: Initialize, then GetReport, then Deinitialize, and each step
 * reads the current culture again.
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

public class RampUpDataCollectorStrategy(IReadOnlyProject project, ISS_CalculateRampUp rampUpService, IRampUpCalculatorFactory rampUpCalculatorFactory, IStatusCalculationService statusCalculationService, IFormatHelper formatHelper, Func<Func<object>, double, byte[]> renderToByteArrayFunc, ISizerLogging sizerLogging, ISizerGlobalization globalization, IUnitGlobalization unitGlobalization, IFeatureToggleState featureToggleState)
{
    public IReadOnlyProject Project { get; } = project;
    public ISS_CalculateRampUp RampUpService { get; } = rampUpService;
    public IRampUpCalculatorFactory RampUpCalculatorFactory { get; } = rampUpCalculatorFactory;
    public IStatusCalculationService StatusCalculationService { get; } = statusCalculationService;
    public IFormatHelper FormatHelper { get; } = formatHelper;
    /// <summary>
    /// Passed through unchanged to each collector that is created.
    /// </summary>
    public Func<Func<object>, double, byte[]> RenderToByteArrayFunc { get; } = renderToByteArrayFunc;
    public ISizerLogging SizerLogging { get; } = sizerLogging;
    public ISizerGlobalization Globalization { get; } = globalization;
    public IUnitGlobalization UnitGlobalization { get; } = unitGlobalization;
    public IFeatureToggleState FeatureToggleState { get; } = featureToggleState;

    /// <summary>
    /// Holds the collector from the latest CollectReportData call and stays set after that
    /// collector is deinitialized. It is null before the first call.
    /// </summary>
    public Common.UI.Printing.DataCollectors.Interfaces.IBaseDataCollector DataCollector { get; set; }

    public Common.Infrastructure.PrintingModule.ReportObjects.Interfaces.IReportObject CollectReportData(IReadOnlyAccessor accessor)
    {
        var rampUpTimeDataCollector = new RampUpTimeDataCollector(
            Project,
            RampUpService,
            RampUpCalculatorFactory,
            StatusCalculationService,
            FormatHelper,
            RenderToByteArrayFunc,
            SizerLogging,
            Globalization,
            UnitGlobalization,
            FeatureToggleState);
        DataCollector = rampUpTimeDataCollector;
        // Initialize has to run before GetReport on the same accessor.
        rampUpTimeDataCollector.Initialize(accessor, Globalization.GetCurrentCulture());
        var reportObject = rampUpTimeDataCollector.GetReport(accessor, Globalization.GetCurrentCulture());
        // This line runs only when GetReport returns normally. An exception from Initialize or
        // GetReport skips it and reaches the caller.
        rampUpTimeDataCollector.Deinitialize();
        return reportObject;
    }
}
