// Written for this build (no file held it): one row per axis of the project for the printed common overview (119's CommonOverviewRow).
#nullable disable
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.Infrastructure.Printing
{
    /// <summary>
    /// Collects the common overview table: per axis the converter or line module it hangs on, the
    /// dimensioning method, the motor and the control electronics, from the per-axis data sources.
    /// </summary>
    public class CommonOverviewDataSource : BaseDataSource, ICommonOverviewDataSource
    {
        /// <summary>
        /// The axes of this project become the rows, in the order GetAxes returns them.
        /// </summary>
        private readonly IProject _project;
        /// <summary>
        /// Each per-axis factory is asked with the axis id, except the line-module factory, which
        /// is asked with the axis's DC link id. The control-electronics factory is asked once per
        /// table.
        /// </summary>
        private readonly IAxisDataSourceFactory _axisDataSourceFactory;
        private readonly IMotorDataSourceFactory _motorDataSourceFactory;
        private readonly IConverterDataSourceFactory _converterDataSourceFactory;
        private readonly ILineModuleDataSourceFactory _lineModuleDataSourceFactory;
        private readonly IMechanicalSystemsDataSourceFactory _mechanicalSystemsDataSourceFactory;
        private readonly IControlElectronicsDataSourceFactory _controlElectronicsDataSourceFactory;

        /// <summary>
        /// Only stores the references; nothing is read from the project until GetAllAxisData runs.
        /// FormatHelper, the status service and logging go to the base class.
        /// </summary>
        public CommonOverviewDataSource(IProject project, IAxisDataSourceFactory axisDataSourceFactory,
            IMotorDataSourceFactory motorDataSourceFactory, IConverterDataSourceFactory converterDataSourceFactory,
            ILineModuleDataSourceFactory lineModuleDataSourceFactory, IMechanicalSystemsDataSourceFactory mechanicalSystemsDataSourceFactory,
            IControlElectronicsDataSourceFactory controlElectronicsDataSourceFactory, IFormatHelper formatHelper,
            ISizerStatusCalculationService statusCalculationService, ISizerLogging sizerLogging)
            : base(formatHelper, statusCalculationService, sizerLogging)
        {
            _project = project;
            _axisDataSourceFactory = axisDataSourceFactory;
            _motorDataSourceFactory = motorDataSourceFactory;
            _converterDataSourceFactory = converterDataSourceFactory;
            _lineModuleDataSourceFactory = lineModuleDataSourceFactory;
            _mechanicalSystemsDataSourceFactory = mechanicalSystemsDataSourceFactory;
            _controlElectronicsDataSourceFactory = controlElectronicsDataSourceFactory;
        }

        public PrintableTableGeneric<CommonOverviewRow, CommonOverviewTableHeader> GetAllAxisData()
        {
            // Each header text is looked up by its text id through FormatHelper; the current
            // column takes its header from the rated-current id.
            var table = new PrintableTableGeneric<CommonOverviewRow, CommonOverviewTableHeader>
            {
                Headers = new CommonOverviewTableHeader
                {
                    AxisName = FormatHelper.GetTranslatedText("ID_PrintingNewGen_CommonOverview_Header_AxisName"),
                    DimensioningMethod = FormatHelper.GetTranslatedText("ID_PrintingNewGen_CommonOverview_Header_DimensioningMethod"),
                    MotorType = FormatHelper.GetTranslatedText("ID_MotorType"),
                    StaticTorque = FormatHelper.GetTranslatedText("ID_StaticTorque"),
                    RatedTorque = FormatHelper.GetTranslatedText("ID_RatedTorque"),
                    RatedSpeed = FormatHelper.GetTranslatedText("ID_RatedSpeed"),
                    RatedPower = FormatHelper.GetTranslatedText("ID_RatedPower"),
                    PowerUnit = FormatHelper.GetTranslatedText("ID_PrintingNewGen_CommonOverview_Header_PowerUnit"),
                    Current = FormatHelper.GetTranslatedText("ID_RatedCurrent"),
                    ControlUnit = FormatHelper.GetTranslatedText("ID_PrintingNewGen_CommonOverview_Header_ControlUnit"),
                    ControllerName = FormatHelper.GetTranslatedText("ID_PrintingNewGen_CommonOverview_Header_ControllerName"),
                    ControlType = FormatHelper.GetTranslatedText("ID_PrintingNewGen_CommonOverview_Header_ControlType"),
                    CycleClock = FormatHelper.GetTranslatedText("ID_PrintingNewGen_CommonOverview_Header_CycleClock"),
                    Safety = FormatHelper.GetTranslatedText("ID_PrintingNewGen_CommonOverview_Header_Safety")
                }
            };

            // A single control-electronics source serves every row; if it is null, all five
            // control columns stay null.
            var controlElectronics = _controlElectronicsDataSourceFactory.GetControlElectronicsDataSource();
            // GetAxes returning null gives a table with headers and no rows.
            foreach (var axis in _project.GetAxes() ?? Enumerable.Empty<Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis>())
            {
                table.Rows.Add(CreateRow(axis, controlElectronics));
            }

            return table;
        }

        /// <summary>
        /// Every data source except the axis data source may be null and then leaves its cells
        /// null. The axis data source is dereferenced, so its factory must return one for every
        /// axis id.
        /// </summary>
        private CommonOverviewRow CreateRow(Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis axis, IControlElectronicsDataSource controlElectronics)
        {
            var axisId = axis.Id;
            var axisDataSource = _axisDataSourceFactory.GetAxisDataSource(axisId);
            var converterDataSource = _converterDataSourceFactory.GetConverterDataSource(axisId);
            var motorDataSource = _motorDataSourceFactory.GetMotorDataSource(axisId);
            var mechanicalSystemDataSource = _mechanicalSystemsDataSourceFactory.GetMechanicalSystemDataSource(axisId);

            // An axis of a multi-axis group hangs on the line module of its DC link; a single axis on its own converter.
            string mainGroupHeader;
            string converterHeader;
            // Multi-axis: the main group text comes from the DC link's line module, and the
            // converter header is the power-unit text, the same text that fills PowerUnitType.
            if (axisDataSource.IsMultiAxis)
            {
                // The line module is looked up by the assigned DC link id, not by the axis id.
                var lineModuleDataSource = _lineModuleDataSourceFactory.GetLineModuleDataSource(axis.GetAssignedDcLinkId());
                mainGroupHeader = lineModuleDataSource?.GetLineModuleTextForCommonOverview();
                converterHeader = converterDataSource?.GetPowerUnitForCommonOverview();
            }
            else
            {
                // A single axis takes its main group text from its own axis data source and its
                // converter text from the converter source.
                mainGroupHeader = axisDataSource.GetRegenerativeTextForCommonOverview();
                converterHeader = converterDataSource?.GetConverterTextForCommonOverview();
            }

            // Positions of the motor tuple: series, rated power, rated speed, stall torque, rated torque, number of motors.
            var (series, ratedPower, ratedSpeed, stallTorque, ratedTorque, numberOfMotors) =
                motorDataSource?.GetMotorDataForCommonOverview() ?? (string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0);

            // With no motor source the motor cells are empty strings and the count is 0. A count
            // of 2 with series "S" prints "2x S", while 0 or 1 prints the series alone.
            return new CommonOverviewRow
            {
                MainGroupHeaderText = mainGroupHeader,
                ConverterHeaderText = converterHeader,
                AxisName = axisDataSource.GetName(),
                DimensioningMethod = mechanicalSystemDataSource?.GetMechanicalSystemNameForCommonOverview(),
                PowerUnitType = converterDataSource?.GetPowerUnitForCommonOverview(),
                RatedCurrent = converterDataSource?.GetConverterRatedCurrentForCommonOverview(),
                MotorSeries = numberOfMotors > 1 ? $"{numberOfMotors}x {series}" : series,
                MotorStaticTorque = stallTorque,
                MotorRatedTorque = ratedTorque,
                MotorRatedSpeed = ratedSpeed,
                MotorRatedPower = ratedPower,
                ControlUnitNameAndType = controlElectronics?.GetControlUnitNameAndTypeForAxis(axisId),
                ControllerName = controlElectronics?.GetControllerName(axisId),
                ControlType = controlElectronics?.GetClosedLoopControlTypeName(axisId),
                CycleClock = controlElectronics?.GetCycleClockValue(axisId),
                Safety = controlElectronics == null ? null : string.Join(", ", controlElectronics.GetSelectedSafetyFunctionsName(axisId) ?? Enumerable.Empty<string>())
            };
        }
    }
}
