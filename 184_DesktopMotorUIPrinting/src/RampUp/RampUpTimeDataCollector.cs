/*
 * Builds the printable ramp-up time report for one axis, made of calculation detail rows and up to
 * four rendered charts. Initialize must run first: it resolves the axis from the accessor, runs
 * the ramp-up calculation and stores the axis and result in properties that the report, chart and
 * detail methods all read. GetReport returns null for an alien or linear motor, no selected motor
 * or no motor data. It stops early with a hint row when error flags say curves cannot be shown.
 * Charts are rendered by handing CreateChartControl to a render delegate on the current
 * dispatcher, with the chart type passed through the ChartType property.
 */
using System.Collections.Generic;
using System.Windows.Threading;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Factories.Interfaces;
using Desktop.Common.UI.Frontend.ViewModels.RampUp;
using Desktop.Common.UI.Printing.DataCollectors;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_CalculateRampUp;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Globalization;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Motor.UI.Printing.RampUp
{
    public class RampUpTimeDataCollector : IBaseDataCollector
    {
        /// <summary>
        /// Logger name used by the Logger property, which asks SizerLogging for the logger again on
        /// each access.
        /// </summary>
        const string SizerPrintingLog = "Sizer4Printing";

        public IReadOnlyProject Project { get; }
        public ISS_CalculateRampUp RampUpService { get; }
        public IRampUpCalculatorFactory RampUpCalculatorFactory { get; }
        public IFormatHelper FormatHelper { get; }
        public Func<Func<object>, double, byte[]> RenderToByteArrayFunc { get; }
        public ISizerLogging SizerLogging { get; }
        public ISizerGlobalization Globalization { get; }
        public ISizerLogger Logger => SizerLogging.GetLogger(SizerPrintingLog);
        public IUnitGlobalization UnitGlobalization { get; }
        public IFeatureToggleState FeatureToggleState { get; }

        /// <summary>
        /// Set by Initialize and null until then, which makes GetReport return null.
        /// </summary>
        IReadOnlyAxis Axis { get; set; }
        BaseDataCollector BaseDataCollector { get; }
        CalculateRampUpInput CalculateRampUpInput { get; set; }
        /// <summary>
        /// Result of the last Initialize call. Every chart and detail method reads it and treats a
        /// missing RampUpResult as empty output.
        /// </summary>
        CalculateRampUpResult CalculateRampUpResult { get; set; }
        CultureInfo Culture { get; }
        /// <summary>
        /// Chart type for the next render. CollectChartData sets it just before rendering because
        /// the render delegate only takes a parameterless factory, CreateChartControl.
        /// </summary>
        RampUpViewModel.Context ChartType { get; set; }

        /// <summary>
        /// The template is 17.8 by 7 units and charts render 700 pixels wide. The factor is 700 /
        /// 17.8 ≈ 39.33 pixels per unit, so the height is 7 × 39.33 ≈ 275.3 pixels, which keeps the
        /// template's aspect ratio.
        /// </summary>
        static double ChartTemplateWidth => 17.8;
        static double ChartTemplateHeight => 7;
        static double ChartWidth => 700;
        static double ChartPixelTemplateSizeFactor => ChartWidth / ChartTemplateWidth;
        static double ChartHeight => ChartTemplateHeight * ChartPixelTemplateSizeFactor;

        public RampUpTimeDataCollector(IReadOnlyProject project,
            ISS_CalculateRampUp rampUpService,
            IRampUpCalculatorFactory rampUpCalculatorFactory,
            IStatusCalculationService statusCalculationService,
            IFormatHelper formatHelper,
            Func<Func<object>, double, byte[]> renderToByteArrayFunc,
            ISizerLogging sizerLogging,
            ISizerGlobalization globalization,
            IUnitGlobalization unitGlobalization,
            IFeatureToggleState featureToggleState)
        {
            Project = project;
            RampUpService = rampUpService;
            RampUpCalculatorFactory = rampUpCalculatorFactory;
            FormatHelper = formatHelper;
            RenderToByteArrayFunc = renderToByteArrayFunc;
            SizerLogging = sizerLogging;
            Globalization = globalization;
            UnitGlobalization = unitGlobalization;
            FeatureToggleState = featureToggleState;

            // The culture is read once, at construction.
            Culture = Globalization.GetCurrentCulture();

            // Overall state and the properties table are delegated to a BaseDataCollector built
            // from the same services. The status calculation service is only passed on to it and
            // is not stored here.
            BaseDataCollector = new BaseDataCollector(
                statusCalculationService,
                formatHelper,
                renderToByteArrayFunc,
                sizerLogging);
        }

        /// <summary>
        /// Fills every section label with the same ramp-up text, except the messages label. Any
        /// exception is logged and yields null labels instead of failing the report.
        /// </summary>
        public GeneralLabelsData GetGeneralLabels(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            try
            {
                return new GeneralLabelsData
                {
                    GroupName = accessor.GetName(),
                    DeviceNameText = FormatHelper.GetTranslatedText("Sizer_ID_Print_RampUpTimeCalculated"),
                    DeviceName = accessor.GetName(),
                    DetailedInformationText = FormatHelper.GetTranslatedText("Sizer_ID_Print_RampUpTimeCalculated"),
                    SpecialProductPropertiesText = FormatHelper.GetTranslatedText("Sizer_ID_Print_RampUpTimeCalculated"),
                    MessagesText = FormatHelper.GetTranslatedText("ID_Printing_Messages"),
                    MotorCharacteristicsText = FormatHelper.GetTranslatedText("Sizer_ID_Print_RampUpTimeCalculated"),
                    MechanicalBrakeText = FormatHelper.GetTranslatedText("Sizer_ID_Print_RampUpTimeCalculated")
                };
            }
            catch (Exception e)
            {
                Logger.Error(e, "Exception occurred in printing");
                return null;
            }
        }

        public OverallState GetOverallState(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            return BaseDataCollector.GetOverallState(accessor, culture);
        }

        public TableData GetPropertiesData(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            return BaseDataCollector.GetPropertiesData(accessor, culture);
        }

        /// <summary>
        /// Must run before GetReport. It looks up the axis by the accessor's Id, builds a
        /// calculator for it and stores what RequestSync returns, replacing any earlier axis and
        /// result.
        /// </summary>
        public void Initialize(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            Axis = Project.GetAxis(accessor.Id);
            var rampUpCalculator = RampUpCalculatorFactory.Create(Axis);

            CalculateRampUpInput = new CalculateRampUpInput(rampUpCalculator);
            CalculateRampUpResult = RampUpService.RequestSync(CalculateRampUpInput);
        }

        /// <summary>
        /// Nothing is released; the axis and result stay set after this call.
        /// </summary>
        public void Deinitialize()
        {
        }

        public IReportObject GetReport(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            // A null Axis is treated like an alien motor through ?? true, so the later guards
            // never call into a null Axis.
            if (Axis?.IsAxisWithAlienMotor() ?? true)
            {
                return null;
            }

            if (Axis.IsAxisWithLinearTechnology())
            {
                return null;
            }

            if (!Axis.IsMotorSelected())
            {
                return null;
            }

            // A missing result counts as no motor data, so the report is built only when the
            // calculation produced data.
            if (CalculateRampUpResult?.RampUpResult?.RampUpResultErrorInfo.NoMotorDataAvailable ?? true)
                return null;

            // GetCalculationDetails reads the axis and result that Initialize stored.
            var data = new RampUpTimeReportObject
            {
                GeneralLabels = GetGeneralLabels(accessor, culture),
                SpecialProductProperties = GetPropertiesData(accessor, culture),
                OverallState = GetOverallState(accessor, culture),
                DeviceStatusMessages = new DeviceStatusMessagesData(),
                CalculationDetails = GetCalculationDetails()
            };
            
            // Gives the chart list an explicit empty DataRows list so the Add calls below have a
            // list to add to.
            data.ChartList = new DataRowList<RampUpTimeChart>
            {
                DataRows = new List<RampUpTimeChart>(),
            };

            // When the ramp time exceeds its limit, no chart is drawn. The report gets a single
            // row with the translated hint and no image, and returns here. A missing flag counts
            // as false.
            if (CalculateRampUpResult?.RampUpResult?.RampUpResultErrorInfo?.RampUpDownTimeExceedsLimit ?? false)
            {
                var (_, rampUpDownHint,_) = RampUpCurveCreator.HandleErrorHints(RampUpViewModel.Context.DialogTimeOverSpeed, CalculateRampUpResult?.RampUpResult?.RampUpResultErrorInfo, FeatureToggleState.ShowConverterLimitAtMotor);

                data.ChartList.DataRows.Add(new RampUpTimeChart(FormatHelper.GetTranslatedText(rampUpDownHint), null));
                return data;
            }

            // The speed-time and power-time charts come first. Each may still carry a hint or lack
            // an image, as decided in GetChart.
            var chartMnLimit = GetChart(RampUpViewModel.Context.DialogTimeOverSpeed, "Sizer_ID_tn");
            data.ChartList.DataRows.Add(chartMnLimit);

            var chartPeak = GetChart(RampUpViewModel.Context.DialogPowerOverTime, "Sizer_ID_Pt");
            data.ChartList.DataRows.Add(chartPeak);

            // Torque curves can be suppressed. If HandleErrorHints says not to show them, one
            // titled hint row replaces both torque charts and the report ends with three chart
            // rows.
            if (CalculateRampUpResult?.RampUpResult?.RampUpResultErrorInfo?.HideTorqueCurves ?? false)
            {
                var (show,hint,_) = RampUpCurveCreator.HandleErrorHints(RampUpViewModel.Context.DialogTorqueOverSpeedRampUp, CalculateRampUpResult?.RampUpResult?.RampUpResultErrorInfo, FeatureToggleState.ShowConverterLimitAtMotor);

                if (!show)
                {
                    var chartTitle = FormatHelper.GetTranslatedText("Sizer_ID_MnRampUpDown");
                    chartTitle = chartTitle + " - " + FormatHelper.GetTranslatedText(hint);

                    data.ChartList.DataRows.Add(new RampUpTimeChart(chartTitle, null));
                    return data;
                }
            }

            // Otherwise the two torque-over-speed charts follow, for four chart rows in all.
            var chartMnRampUp = GetChart(RampUpViewModel.Context.DialogTorqueOverSpeedRampUp, "Sizer_ID_MnRampUp");
            data.ChartList.DataRows.Add(chartMnRampUp);

            var chartMnRampDown = GetChart(RampUpViewModel.Context.DialogTorqueOverSpeedRampDown, "Sizer_ID_MnRampDown");
            data.ChartList.DataRows.Add(chartMnRampDown);

            return data;
        }

        /// <summary>
        /// Builds one chart row. The title is translated, an image is rendered only if
        /// HandleErrorHints allows the curve, and the translated hint is appended when showHint is
        /// set, e.g. "&lt;tn text&gt; - &lt;hint text&gt;". Without a result, the row has an empty
        /// title and no image.
        /// </summary>
        private RampUpTimeChart GetChart(RampUpViewModel.Context context, string title)
        {
            if (CalculateRampUpResult?.RampUpResult is not { } rampUpResult)
            {
                return new RampUpTimeChart(string.Empty, null);
            }

            var (show, hint, showHint) = RampUpCurveCreator.HandleErrorHints(context, rampUpResult.RampUpResultErrorInfo, FeatureToggleState.ShowConverterLimitAtMotor);

            var chartTitle = FormatHelper.GetTranslatedText(title);
            ChartData chartData = null;
            if (show)
            {
                chartData = CollectChartData(context);
            }

            if (showHint)
            {
                chartTitle = chartTitle + " - " + FormatHelper.GetTranslatedText(hint);
            }

            return new RampUpTimeChart(chartTitle, chartData?.Chart);
        }

        /// <summary>
        /// Stores chartType in ChartType, then runs the render delegate with CreateChartControl and
        /// 192 through the current thread's dispatcher. Returns null when there is no result.
        /// </summary>
        public ChartData CollectChartData(RampUpViewModel.Context chartType)
        {
            if (CalculateRampUpResult?.RampUpResult is null)
            {
                return null;
            }

            ChartType = chartType;
            // Replaced inside the callback. Invoke runs synchronously, so the returned value is
            // the one the callback built.
            ChartData chartData = new ChartData();
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                chartData = new ChartData
                {
                    Chart = RenderToByteArrayFunc.Invoke(CreateChartControl, 192)
                };
            });

            return chartData;
        }

        /// <summary>
        /// Returns an empty list with no header or rows if the axis lacks a ramp-up adapter or load
        /// info, or if there is no result. Otherwise the rows follow a fixed order: counter torque,
        /// an optional load flag, torque limit, external and internal inertia, max speed, two
        /// times, four powers and two DC link flags.
        /// </summary>
        private DataRowList<RampUpTimeDataRow> GetCalculationDetails()
        {
            if (Axis?.GetReadOnlyRampUpAdapter() is not { } rampUpAdapter || Axis?.GetRampUpLoadInfo() is not { } rampUpLoadInfo)
            {
                return new DataRowList<RampUpTimeDataRow>();
            }

            var rampUpUserInput = rampUpAdapter.ReadUserInput();
            if (CalculateRampUpResult?.RampUpResult is not { } rampUpResult)
            {
                return new DataRowList<RampUpTimeDataRow>();
            }

            // When set, the two times and four powers are still added as rows but with a null
            // value.
            var hideTimeAndPower = rampUpResult.RampUpResultErrorInfo.HideCalculatedTimeAndPower;

            var calculationDetails = new DataRowList<RampUpTimeDataRow>
            {
                DataRows = new List<RampUpTimeDataRow>()
            };

            var yes = FormatHelper.GetTranslatedText("ID_Printing_Yes");
            var no = FormatHelper.GetTranslatedText("ID_Printing_No");

            calculationDetails.HeaderText = FormatHelper.GetTranslatedText("Sizer_ID_CalculationDetails");

            // One unit is chosen for both inertia values together and forced on both rows, so
            // external and internal inertia print in the same unit.
            var unit = UnitGlobalization.GetOptimalUnitForValues(rampUpResult.InternalInertia, rampUpResult.ExternalInertia, UnitGroupId.Inertia);
            calculationDetails.DataRows.Add(GetRampUpTimeDataRow("M", "counter", "Sizer_ID_Counter_torque_at_motor_shaft",
                rampUpUserInput.CounterTorqueAtMotorShaft));

            // This yes/no row appears only for a load characteristic that is not a spindle, so the
            // row count varies by one.
            if (rampUpLoadInfo.IsLoadCharacteristicLoadButNotSpindle())
            {
                calculationDetails.DataRows.Add(new RampUpTimeDataRow(string.Empty,
                    FormatHelper.GetTranslatedText("Sizer_ID_UseLoadAsAdditionalCounterTorque"),
                    string.Empty, rampUpUserInput.UseLoadAsAdditionalCounterTorque ? yes : no));
            }

            calculationDetails.DataRows.Add(GetRampUpTimeDataRow("M", "max",
                "Sizer_ID_Torque_limit_that_should_not_be_exceeded_during_ramp_up_ramp_down",
                rampUpUserInput.MechanicalTorqueLimit));

            // A missing portfolio, gearbox or flag counts as a non-geared motor and picks the
            // plain description. Only an explicit geared setting picks the geared one.
            var descriptionTextId = Axis?.GetPortfolioSettings()?.GetGearBoxForPortfolio()?.MotorTypeIsNonGearedMotor ?? true
                ? "Sizer_ID_Descr_Inertia_External"
                : "Sizer_ID_Descr_Inertia_External_geared";

            calculationDetails.DataRows.Add(GetRampUpTimeDataRow("J", "ext", descriptionTextId,
                rampUpResult.ExternalInertia, UnitGroupId.Inertia, unit));
            calculationDetails.DataRows.Add(GetRampUpTimeDataRow("J", "int", "Sizer_ID_Descr_Inertia_Internal",
                rampUpResult.InternalInertia, UnitGroupId.Inertia, unit));
            calculationDetails.DataRows.Add(GetRampUpTimeDataRow("n", "max", "Sizer_ID_Descr_Speed_Max",
                rampUpResult.MaxRampUpSpeed, UnitGroupId.RotationalSpeed));
            calculationDetails.DataRows.Add(GetRampUpTimeDataRow("t", "ramp-up", "Sizer_ID_Descr_Time_RampUp",
                hideTimeAndPower ? null : rampUpResult.TotalRampUpTime, UnitGroupId.Time));
            calculationDetails.DataRows.Add(GetRampUpTimeDataRow("t", "ramp-down", "Sizer_ID_Descr_Time_RampDown",
                hideTimeAndPower ? null : rampUpResult.TotalRampDownTime, UnitGroupId.Time));
            calculationDetails.DataRows.Add(GetRampUpTimeDataRow(string.Empty, string.Empty, "Sizer_ID_Descr_MaxMotorPowerRampUp",
                hideTimeAndPower ? null : rampUpResult.MaxPowerRampUp, UnitGroupId.ElectricalPower));
            calculationDetails.DataRows.Add(GetRampUpTimeDataRow(string.Empty, string.Empty, "Sizer_ID_Descr_MaxMotorPowerRampDown",
                hideTimeAndPower ? null : rampUpResult.MaxPowerRampDown, UnitGroupId.ElectricalPower));
            calculationDetails.DataRows.Add(GetRampUpTimeDataRow(string.Empty, string.Empty, "Sizer_ID_Descr_MaxInfeedPowerRampUp",
                hideTimeAndPower ? null : rampUpResult.MaxInfeedPowerRampUp, UnitGroupId.ElectricalPower));
            calculationDetails.DataRows.Add(GetRampUpTimeDataRow(string.Empty, string.Empty, "Sizer_ID_Descr_MaxInfeedPowerRampDown",
                hideTimeAndPower ? null : rampUpResult.MaxInfeedPowerRampDown, UnitGroupId.ElectricalPower));
            calculationDetails.DataRows.Add(new RampUpTimeDataRow(string.Empty,
                FormatHelper.GetTranslatedText("Sizer_ID_ConsiderRampUpInDcLinkPowerCalculation"), string.Empty,
                rampUpUserInput.ConsiderRampUpInDcLinkPowerCalculation ? yes : no));
            calculationDetails.DataRows.Add(new RampUpTimeDataRow(string.Empty,
                FormatHelper.GetTranslatedText("Sizer_ID_ConsiderRampDownInDcLinkPowerCalculation"), string.Empty,
                rampUpUserInput.ConsiderRampDownInDcLinkPowerCalculation ? yes : no));

            return calculationDetails;
        }

        /// <summary>
        /// The overloads differ only in formatting. Input values keep their own unit, plain values
        /// are formatted for a unit group, and the third overload forces a given unit. Each builds
        /// the symbol as, e.g., "M" + "&lt;sub&gt;counter&lt;/sub&gt;" →
        /// "M&lt;sub&gt;counter&lt;/sub&gt;". With an empty symbol and subscript, it becomes
        /// "&lt;sub&gt;&lt;/sub&gt;".
        /// </summary>
        private RampUpTimeDataRow GetRampUpTimeDataRow(string symbol, string symbolSubscript, string descriptionTextId,
            NumericInputValue value)
        {
            var (valueText, unit) = FormatHelper.FormatInputValueAndUnit(value);
            return new RampUpTimeDataRow(symbol + "<sub>" + symbolSubscript + "</sub>", FormatHelper.GetTranslatedText(descriptionTextId), unit, valueText);
        }

        private RampUpTimeDataRow GetRampUpTimeDataRow(string symbol, string symbolSubscript, string descriptionTextId,
            double? value, UnitGroupId unitGroup)
        {
            var (valueText, unit) = FormatHelper.FormatValueAndUnit(value, unitGroup);
            return new RampUpTimeDataRow(symbol + "<sub>" + symbolSubscript + "</sub>", FormatHelper.GetTranslatedText(descriptionTextId), unit, valueText);
        }

        private RampUpTimeDataRow GetRampUpTimeDataRow(string symbol, string symbolSubscript, string descriptionTextId,
            double? value, UnitGroupId unitGroup, UnitId fixTargetUnit)
        {
            var (valueText, unit) = FormatHelper.FormatValueAndUnit(value, unitGroup, fixTargetUnit);
            return new RampUpTimeDataRow(symbol + "<sub>" + symbolSubscript + "</sub>", FormatHelper.GetTranslatedText(descriptionTextId), unit, valueText);
        }

        /// <summary>
        /// Called through the render delegate and builds the chart for the ChartType set just
        /// before, at 700 pixels by the derived height. A NullReferenceException is logged as a
        /// warning and yields null, while other exceptions propagate.
        /// </summary>
        private object CreateChartControl()
        {
            if (CalculateRampUpResult?.RampUpResult is not { } rampUpResult)
            {
                return null;
            }

            try
            {
                return new RampUpCurveCreator(ChartType, rampUpResult.RampUpCurvesAtMotor, rampUpResult.RampUpLimitsAtMotor)
                    .CreateChart(ChartWidth, ChartHeight);
            }
            catch (NullReferenceException e)
            {
                Logger?.Warning(e, "NullReferenceException occured in printing");
                return null;
            }
        }
    }
}
