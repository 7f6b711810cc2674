/*
 * Turns the drive-system details result held by the base class into printable report tables:
 * operation points, motor and gearbox utilization, mechanical brake suitability, braking resistor
 * usage and data, motor inertia and speed, plus a rendered motor chart. Each public collector
 * starts from the matching EmptyDimensioningData table and returns it unchanged when the data it
 * needs is absent. Otherwise it appends rows of translated labels, values formatted by
 * FormatHelper, and status icons. The private properties walk down the details result with
 * null-conditional access and are evaluated again on every read. Icons, legend symbols and the
 * chart all become byte arrays through the injected RenderToByteArray delegate. Several collectors
 * catch NullReferenceException and log it as a warning; most then return the rows built so far,
 * while the braking resistor utilization collector and the chart builder return null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;


using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.XamlImageHelper;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Printing;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Desktop.Motor.UI.Printing.ProxyClasses;

using Siemens.Sizer.Significance;


using Cyravex.Plugin;

using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Logging;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;

using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;
using ValueExaminationHelper = Desktop.Common.UI.Helpers.ValueExaminationHelper;
using ModelType = Shared.Common.DomainModel.Commons.ModelType;
using GearboxCategory = Shared.Common.DomainModel.Commons.Enums.GearboxCategory;
using Shared.Common.DomainModel.Commons;

using OperationPoint = Desktop.Common.Infrastructure.Commons.Printing.OperationPoint;
namespace Desktop.Motor.UI.Printing.DataCollector.DriveSystemData
{
    /// <summary>
    /// Implements IDimensioningData for a drive system. The details result, HasDataId,
    /// FormatHelper, Logger, Axis and Motor used throughout come from DriveSystemDataInitializer.
    /// </summary>
    public class DriveSystemDimensioningData : DriveSystemDataInitializer, IDimensioningData
    {
        /// <summary>
        /// A new EmptyDimensioningData is built on every read. Its tables are the starting point
        /// and the fallback result of each collector.
        /// </summary>
        private EmptyDimensioningData EmptyData => new(FormatHelper);


        /// <summary>
        /// Maps a validation result to the calculation result type that FormatHelper understands
        /// and returns the matching icon. Callers wrap this call in a lambda handed to
        /// RenderToByteArray, so the image is only created when the renderer invokes that lambda.
        /// </summary>
        private Image StatusIconGenerate(ValidationResult result)
        {
            return FormatHelper.GetIcon(FormatHelper.ValidResult2CalcResType(result));
        }

        /// <summary>
        /// Root of the property chain below. When no details result is loaded, this is null, and
        /// the derived properties that use null-conditional access are null as well.
        /// </summary>
        private GearedMotorOrDriveSystemData GearedMotorOrDriveSystemData => GetDriveSystemDetailsResult?.GearedMotorOrDriveSystemData;

        private GearBoxDimensioningResults GearBoxDimensioningResults => GearedMotorOrDriveSystemData?.GearBoxDimensioningResults;

        private GearBoxDimensioningStatus GearBoxDimensioningStatus => GearedMotorOrDriveSystemData?.GearBoxDimensioningStatus;

        private GearBoxData GearBoxData => GearedMotorOrDriveSystemData?.GearBoxData;

        private MotorCompleteDimensioningData MotorCompleteDimensioningData => GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData;

        /// <summary>
        /// Per-check motor status. Its LoadMotor flags drive the icons in the operation-point and
        /// motor-utilization tables.
        /// </summary>
        private MotorDimensioningStatus DimensioningStatus => MotorCompleteDimensioningData?.DimensioningStatus;

        /// <summary>
        /// Reads the same DimensioningResults object that CollectOperationPoints reaches directly
        /// through MotorCompleteDimensioningData.
        /// </summary>
        private RotaryMotorDimensioningResults ConnectedMotorDimResults => MotorCompleteDimensioningData?.DimensioningResults;

        /// <summary>
        /// Source of the braking load points and braking flags that can replace the max-torque
        /// operation point and add emergency-off gearbox rows.
        /// </summary>
        private ElectricalBrakingChecksResult ElectricalBrakingChecksResult => MotorCompleteDimensioningData?.ElectricalBrakingChecksResult;

        /// <summary>
        /// Braking details from the mechanical brake check. They feed the brake rows and the lookup
        /// of the critical move for the brake table header.
        /// </summary>
        private BrakingDetails BrakingDetails => MotorCompleteDimensioningData.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckResult?.BrakingDetails;

        /// <summary>
        /// Created once per instance when the object is constructed. It supplies the default unit
        /// text of a unit group for the Unit column of utilization rows.
        /// </summary>
        private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();

        /// <summary>
        /// Takes a factory that yields a visual object plus a number, and returns rendered bytes.
        /// Icons and legend symbols pass 96.0; the chart passes 192.0.
        /// </summary>
        private Func<Func<object>, double, byte[]> RenderToByteArray { get; }

        /// <summary>
        /// Stored so it can be passed to CreateChartControl when the chart is rendered.
        /// </summary>
        private IReadOnlyDevice Device { get; }
        /// <summary>
        /// The arguments reach the base constructor in a different order than they arrive here. Any
        /// change to either parameter list must keep them matched by type. Only the renderer and
        /// the device are stored by this class.
        /// </summary>
        public DriveSystemDimensioningData(Shared.Common.ApplicationServices.Commons.IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> detailsService,
            IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory,
            IDriveSystemBrakingResistorFactory brakingResistorFactory,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IAxisDataForMotorFactory axisDataForMotorFactory,
            Func<Func<object>,double,byte[]> renderToByteArray,
            IFormatHelper formatHelper,
            ISizerLogging logger,
            IReadOnlyAxis axis,
            IReadOnlyDevice device,
            IConfigInputBuilderFactory configInputBuilderFactory)
            : base(detailsService, brakingResistorFactory, converterDataProviderForDriveSystemFactory, configResultsProviderFactory, loadDataProviderFactory, axisDataForMotorFactory, formatHelper, logger, axis, configInputBuilderFactory)
        {
            RenderToByteArray = renderToByteArray;
            Device = device;
        }

        /// <summary>
        /// Builds the operation point table: a caption row, then thermal, peak and max-torque rows,
        /// each with speed, available torque, required torque and utilization. When there is no
        /// motor dimensioning data, the empty template comes back as is.
        /// </summary>
        public DataRowList<OperationPoint> CollectOperationPoints()
        {
            DataRowList<OperationPoint> result = this.EmptyData.CollectOperationPoints();
            if (MotorCompleteDimensioningData == null)
            {
                return result;
            }

            // The dimensioningResults local feeds the utilization used in the braking comparison
            // below. dimensioningStatus is read here, and later rows read the status through the
            // property.
            var dimensioningResults = MotorCompleteDimensioningData.DimensioningResults;
            var dimensioningStatus = MotorCompleteDimensioningData.DimensioningStatus;

            // Load points carry speed in X and torque in Y, as the unit groups paired with them
            // show. A missing thermal point leaves both the speed and the required torque values
            // null.
            NumericOutputValue speedThermalPoint = new(MotorCompleteDimensioningData.DimensioningResults.ThermalLoadPoint?.X, UnitGroupId.FrequencyRound0, string.Empty);
            NumericOutputValue utilizationThermalPoint = new(MotorCompleteDimensioningData.DimensioningResults.ThermalUtilization, UnitGroupId.Dimensionless, string.Empty);
            NumericOutputValue requiredTorqueThermalPoint = new(MotorCompleteDimensioningData.DimensioningResults.ThermalLoadPoint?.Y, UnitGroupId.TorqueRound0, string.Empty);
            NumericOutputValue availableTorqueThermalPoint = new(MotorCompleteDimensioningData.DimensioningResults.AvailableThermalTorque, UnitGroupId.TorqueRound0, string.Empty);

            NumericOutputValue speedPeakPoint = new(MotorCompleteDimensioningData.DimensioningResults.PeakLoadPoint?.X, UnitGroupId.FrequencyRound0, string.Empty);
            NumericOutputValue utilizationPeakPoint = new(MotorCompleteDimensioningData.DimensioningResults.UtilizationAtPeakLoadPoint, UnitGroupId.Dimensionless, string.Empty);
            NumericOutputValue requiredTorquePeakPoint = new(MotorCompleteDimensioningData.DimensioningResults.PeakLoadPoint?.Y, UnitGroupId.TorqueRound0, string.Empty);
            NumericOutputValue availableTorquePeakPoint = new(MotorCompleteDimensioningData.DimensioningResults.AvailablePeakLoad, UnitGroupId.TorqueRound0, string.Empty);

            // These defaults for the max-torque row come from the motor's maximum possible torque
            // check. The block below may swap speed, utilization and required torque for the
            // electrical braking load point.
            NumericOutputValue speedMaxPoint = new(MotorCompleteDimensioningData.DimensioningResults.SpeedAtMaxPossibleTorque, UnitGroupId.FrequencyRound0, string.Empty);
            NumericOutputValue utilizationMaxPoint = new(dimensioningResults?.UtilizationOfMaxPossibleTorque, UnitGroupId.Dimensionless, string.Empty);
            NumericOutputValue requiredTorqueMaxPoint = new(MotorCompleteDimensioningData.DimensioningResults.MaxPossibleTorque, UnitGroupId.TorqueRound0, string.Empty);
            NumericOutputValue availableTorqueMaxPoint = new(MotorCompleteDimensioningData.DimensioningResults.AvailabeMaxPossibleTorque, UnitGroupId.TorqueRound0, string.Empty);

            var utilization = dimensioningResults?.UtilizationOfMaxPossibleTorque;
            var utilizationBraking = this.ElectricalBrakingChecksResult?.MotorMaxElectricalTorqueUtilization;
            // The braking point replaces the max-torque values only when both utilizations exist
            // and the braking one is strictly greater under the significance comparison. Example:
            // motor 80 and braking 95 make the row show the braking load point's speed and torque
            // with utilization 95, while available torque stays AvailabeMaxPossibleTorque. An
            // equal or smaller braking value, or a missing one, keeps the motor values.
            if (utilization != null && utilizationBraking != null && Siemens.Sizer.Significance.Compare.Double.IsGreater(utilizationBraking.Value, utilization.Value))
            {
                speedMaxPoint = new(this.ElectricalBrakingChecksResult.MotorBrakingLoadPoint.X, UnitGroupId.FrequencyRound0, string.Empty);
                utilizationMaxPoint = new(utilizationBraking!, UnitGroupId.Dimensionless, string.Empty);
                requiredTorqueMaxPoint = new(this.ElectricalBrakingChecksResult.MotorBrakingLoadPoint.Y, UnitGroupId.TorqueRound0, string.Empty);
            }

            (_, _, _, var okMaxMechTorqueValue) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(dimensioningResults?.UtilizationOfMaxPossibleTorque, this.DimensioningStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Utilization ?? ValidationResult.Unknown,
                this.ElectricalBrakingChecksResult?.MotorMaxElectricalTorqueUtilization, this.ElectricalBrakingChecksResult?.Ok_MotorMaxElectricalTorqueAtSpeed ?? ValidationResult.Unknown, 100.0, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Dimensionless);

            // Only the fourth element of the helper tuple above is used. It is the combined status
            // of motor and braking utilization checked with 100.0, and it drives the icon of the
            // max-torque row.
            result.DataRows.AddRange(new List<OperationPoint>()
            {
                new OperationPoint()
                {
                    // The first row holds fixed caption text, with no symbol and no state, so the
                    // table's header line comes from the same row type as the data.
                    LegendSymbol = null,
                    Name = string.Empty,
                    State = null,
                    Speed = "Speed",
                    AvailableTorque = "Available Torque",
                    RequiredTorque = "Required Torque",
                    Utilization = "Utilization"
                },
                new OperationPoint()
                {
                    LegendSymbol = Dispatcher.CurrentDispatcher.Invoke(() =>
                    {
                        // Legend symbols are loaded from XAML resources and rendered inside
                        // Dispatcher.CurrentDispatcher.Invoke, which runs the delegate
                        // synchronously on the dispatcher of the calling thread. The state icons
                        // in the same rows are rendered without it.
                        byte[] ret = RenderToByteArray(() => XamlImageHelper.GetImageObject(@"Siemens.Sizer.Desktop.Common.UI\Controls.CurveSymbolRedCross4Print.xaml"), 96.0);
                        return ret;
                    }),
                    Name = FormatHelper.GetTranslatedText("ID_ThermalLoadPoint"),
                    State = RenderToByteArray(() => this.StatusIconGenerate(this.MotorCompleteDimensioningData.DimensioningStatus.LoadMotor?.Ok_Mot_thermal_Utilization ?? ValidationResult.Unknown), 96.0),
                    Speed = FormatHelper.FormatValueUnit(speedThermalPoint, null),
                    AvailableTorque = FormatHelper.FormatValueUnit(availableTorqueThermalPoint, null),
                    RequiredTorque = FormatHelper.FormatValueUnit(requiredTorqueThermalPoint, null),
                    Utilization = FormatHelper.FormatValueUnit(utilizationThermalPoint, null),
                },
                new OperationPoint()
                {
                    LegendSymbol = Dispatcher.CurrentDispatcher.Invoke(() =>
                    {
                        // The peak row gets a legend symbol but no state icon. The thermal row
                        // above takes its state from Ok_Mot_thermal_Utilization, or from Unknown
                        // when LoadMotor is missing.
                        byte[] ret = RenderToByteArray(() => XamlImageHelper.GetImageObject(@"Siemens.Sizer.Desktop.Common.UI\Controls.CurveSymbolBlackPoint4Print.xaml"), 96.0);
                        return ret;
                    }),
                    Name = FormatHelper.GetTranslatedText("ID_PeakLoadPoint"),
                    State = null,
                    Speed = FormatHelper.FormatValueUnit(speedPeakPoint, null),
                    AvailableTorque = FormatHelper.FormatValueUnit(availableTorquePeakPoint, null),
                    RequiredTorque = FormatHelper.FormatValueUnit(requiredTorquePeakPoint, null),
                    Utilization = FormatHelper.FormatValueUnit(utilizationPeakPoint, null),
                },
                new OperationPoint()
                {
                    LegendSymbol = null,
                    Name = FormatHelper.GetTranslatedText("ID_MaxTorqueRelevantPoint"),
                    State = RenderToByteArray(() => this.StatusIconGenerate(okMaxMechTorqueValue), 96.0),
                    Speed = FormatHelper.FormatValueUnit(speedMaxPoint, null),
                    AvailableTorque = FormatHelper.FormatValueUnit(availableTorqueMaxPoint, null),
                    RequiredTorque = FormatHelper.FormatValueUnit(requiredTorqueMaxPoint, null),
                    Utilization = FormatHelper.FormatValueUnit(utilizationMaxPoint, null)
                }
            });

            return result;
        }

        /// <summary>
        /// Builds the motor utilization table: a caption row, an optional overload row, then max
        /// mechanical torque and max speed rows. The empty template is returned unless the status,
        /// drive-system data, motor dimensioning data and results all exist.
        /// </summary>
        public DataRowList<UtilizationDataRow> CollectMotorUtilization()
        {
            DataRowList<UtilizationDataRow> result = this.EmptyData.CollectMotorUtilization();
            if (DimensioningStatus == null)
            {
                return result;
            }
            // DimensioningStatus already implies the first two objects, but
            // ConnectedMotorDimResults can still be null when a status exists, so the final check
            // still guards the rows below.
            if (GearedMotorOrDriveSystemData == null) return result;
            if (MotorCompleteDimensioningData == null) return result;
            if (ConnectedMotorDimResults == null) return result;

            // The template's list is replaced rather than appended to, so any rows the empty table
            // carried are dropped here.
            result.DataRows = new List<UtilizationDataRow>();

            result.DataRows.Add(new UtilizationDataRow
            {
                Name = string.Empty,
                ActualValue = this.FormatHelper.GetTranslatedText("ID_Printing_Header_Required"),
                LimitValue = this.FormatHelper.GetTranslatedText("ID_Printing_Header_Available"),
                Unit = string.Empty,
                StatusIcon = null
            });

            // A missing LoadMotor maps to Irrelevant, which omits the overload row. A Warning
            // status omits it too, so the row appears only for the other statuses, such as Ok,
            // Error or Unknown.
            var statusOverloadUtilization = DimensioningStatus.LoadMotor?.Ok_Mot_Overload_Utilization ?? ValidationResult.Irrelevant;
            if (statusOverloadUtilization != ValidationResult.Irrelevant && statusOverloadUtilization != ValidationResult.Warning)
            {
                // The variable named limitValue is shown in the actual column. It is formatted by
                // FormatValueUpToMaxLimit with 120 as its limit argument, while the limit column
                // shows the overload error limit.
                var limitValue = this.FormatHelper.FormatValueUpToMaxLimit(this.ConnectedMotorDimResults?.OverloadResults?.OverloadUtilization, 120, UnitGroupId.Dimensionless);

                result.DataRows.Add(new UtilizationDataRow
                {
                    Name = this.FormatHelper.GetTranslatedText("Sizer_ID_OverloadUtilization_Firmware"),
                    StatusIcon = RenderToByteArray(() => this.StatusIconGenerate(statusOverloadUtilization), 96.0),
                    ActualValue = limitValue,
                    LimitValue = this.FormatHelper.FormatValueUnit(new NumericOutputValue(this.ConnectedMotorDimResults?.OverloadResults?.OverloadUtilizationErrorLimit, UnitGroupId.Dimensionless), null),
                    Unit = this.FormatHelper.GetTranslatedText(this.UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Dimensionless)),
                });
            }

            // Gathers the motor load torque and its status, the braking load torque and its
            // status, and the adjusted motor maximum torque as the limit. The helper then chooses
            // which torque and which status to show.
            var maxLoadTorque = this.ConnectedMotorDimResults?.MaxLoadTorque;
            var okMaxMechTorque = this.DimensioningStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Mechanic ?? ValidationResult.Unknown;
            var maxMechTorqueBraking = this.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y;
            var okbrakingMotorMaxMechanicalTorque = this.ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalTorque;
            var maxMechTorqueLimit = this.MotorCompleteDimensioningData?.AdjustedData?.MaxTorque?.Value;

            (var actMaxMechTorqueText, var valMaxMechTorque, _, var okMaxMechTorqueValue) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(maxLoadTorque, okMaxMechTorque, maxMechTorqueBraking, okbrakingMotorMaxMechanicalTorque, maxMechTorqueLimit, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.TorqueRound0);
            // The helper returns text. Parsing it with the invariant culture and NumberStyles.Any
            // turns it back into a number for FormatValueUnit. Any text that is not a number
            // becomes 0.0, and the row then shows zero.
            double actualMaxMechTorque = double.TryParse(actMaxMechTorqueText, System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out var actMaxMechTorque) ? actMaxMechTorque : 0.0;
            // The second tuple element is the limit as text, converted the same way, with 0.0 when
            // it does not parse.
            double maxTorque = double.TryParse(valMaxMechTorque, System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out var maxTorq) ? maxTorq : 0.0;

            result.DataRows.Add(new UtilizationDataRow
            {
                Name = this.FormatHelper.GetTranslatedText("ID_MaxMechanicalTorque"),
                StatusIcon = RenderToByteArray(() => this.StatusIconGenerate(okMaxMechTorqueValue), 96.0),
                ActualValue = this.FormatHelper.FormatValueUnit(new NumericOutputValue(actualMaxMechTorque, UnitGroupId.TorqueRound0), null),
                LimitValue = this.FormatHelper.FormatValueUnit(new NumericOutputValue(maxTorque, UnitGroupId.TorqueRound0), null),
                Unit = this.FormatHelper.GetTranslatedText(this.UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.TorqueRound0))
            });

            // The speed row mirrors the torque row. It compares the motor load speed with the
            // braking load point's X, under the limit MaxSpeedWithVpm from the adjusted data.
            var maxLoadSpeed = this.ConnectedMotorDimResults?.MaxLoadSpeed;
            var okMaxMechSpeed = this.DimensioningStatus.LoadMotor?.Ok_Mot_WorkSpeed_Max ?? ValidationResult.Unknown;
            var maxMechSpeedBraking = this.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X;
            var okbrakingMotorMaxMechanicalSpeed = this.ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalSpeed;
            var maxMechSpeedLimit = this.MotorCompleteDimensioningData?.AdjustedData?.MaxSpeedWithVpm.Value;

            (var actMaxMechSpeedText, var valMaxMechSpeed, _, var okMaxSpeedValue) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(maxLoadSpeed, okMaxMechSpeed, maxMechSpeedBraking, okbrakingMotorMaxMechanicalSpeed, maxMechSpeedLimit, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.FrequencyRound0);
            // Same text-to-number conversion as the torque row; unparseable text gives 0.0 for the
            // actual speed and for the limit.
            double actualMaxMechSpeed = double.TryParse(actMaxMechSpeedText, System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out var actMaxMechSpeed) ? actMaxMechSpeed : 0.0;
            double maxMechSpeed = double.TryParse(valMaxMechSpeed, System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out var maxMechSpeed_) ? maxMechSpeed_ : 0.0;

            result.DataRows.Add(new UtilizationDataRow
            {
                Name = this.FormatHelper.GetTranslatedText("ID_MaxSpeed"),
                StatusIcon = RenderToByteArray(() => this.StatusIconGenerate(okMaxSpeedValue), 96.0),
                ActualValue = this.FormatHelper.FormatValueUnit(new NumericOutputValue(actualMaxMechSpeed, UnitGroupId.FrequencyRound0), null),
                LimitValue = this.FormatHelper.FormatValueUnit(new NumericOutputValue(maxMechSpeed, UnitGroupId.FrequencyRound0), null),
                Unit = this.FormatHelper.GetTranslatedText(this.UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.FrequencyRound0))
            });

            return result;
        }

        /// <summary>
        /// Builds the gearbox utilization table: a caption row, thermal and mechanical rows for
        /// non-planetary gearboxes, then output torque and input speed rows with their
        /// emergency-off variants. Without a data id, the empty template is returned.
        /// </summary>
        public DataRowList<UtilizationDataRow> CollectGearBoxUtilization()
        {
            DataRowList<UtilizationDataRow> result = this.EmptyData.CollectGearBoxUtilization();
            if (!this.HasDataId)
            {
                return result;
            }

            // A NullReferenceException anywhere in the row builders is logged, and the rows added
            // before it stay in the returned table.
            try
            {
                result.DataRows.Add(this.GetGearBoxUtilizationDataHeaderRow());

                // Any category other than Planetary, including a null one, gets the oil
                // temperature and mechanical utilization rows.
                if (GearedMotorOrDriveSystemData?.GearboxCategory != GearboxCategory.Planetary)
                {
                    this.AddGearBoxUtilizationRowsForNonPlanetaryGearBox(result);
                }

                // Torque and speed rows follow for every category. Each emergency-off variant adds
                // a row only when its braking load point exists.
                this.AddGearBoxUtilizationRowForOutputTorque(result);
                this.AddGearBoxUtilizationRowForOutputTorqueEmergencyOff(result);

                this.AddGearBoxUtilizationRowForInputSpeed(result);
                this.AddGearBoxUtilizationRowForInputSpeedEmergencyOff(result);
            }
            catch (NullReferenceException ex)
            {
                Logger?.Warning(ex, $"NullReferenceException occured in printing");
            }

            return result;

        }

        /// <summary>
        /// The Standard category reads the gearbox mechanical status and the detail peak load
        /// torque. Every other category, including a null one, reads the planetary details result.
        /// The value named limitOutputTorque is the shown actual torque, and RatedOutputTorque goes
        /// in the limit column.
        /// </summary>
        private void AddGearBoxUtilizationRowForOutputTorque(DataRowList<UtilizationDataRow> result)
        {
            var okOutputTorque = GearedMotorOrDriveSystemData?.GearboxCategory == GearboxCategory.Standard
                    ? GearedMotorOrDriveSystemData?.GearBoxDimensioningStatus.Mechanical.Ok_Gear_Torque_Max_Mechanic
                    : GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.OutputTorque?.Status;

            var limitOutputTorque = GearedMotorOrDriveSystemData?.GearboxCategory == GearboxCategory.Standard
                    ? GearedMotorOrDriveSystemData?.GearBoxDimensioningDetailResults?.PeakLoadPoint?.Y
                    : GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.OutputTorque?.Actual?.Value;

            InsertUtilizationDataRow(result, "ID_OutputTorque", limitOutputTorque, okOutputTorque, GearBoxData?.RatedOutputTorque.Value, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.TorqueRound0, FormatHelper.GetCurrentCulture());
        }

        /// <summary>
        /// Adds the emergency-off torque row only when the electrical braking check produced a
        /// gearbox braking load point.
        /// </summary>
        private void AddGearBoxUtilizationRowForOutputTorqueEmergencyOff(DataRowList<UtilizationDataRow> result)
        {
            var gearBoxBrakingLoadY = ElectricalBrakingChecksResult?.GearboxBrakingLoadPoint?.Y;
            if (gearBoxBrakingLoadY == null) return;

            var limitOutputTorque = GearedMotorOrDriveSystemData?.GearboxCategory == GearboxCategory.Standard
                    ? GearedMotorOrDriveSystemData?.GearBoxDimensioningDetailResults?.PeakLoadPoint?.Y
                    : GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.OutputTorque?.Actual?.Value;

            // The running torque is the larger of the normal output torque (0 when missing) and
            // the gearbox braking torque; a tie takes the braking value. Example: normal 150 and
            // braking 200 give 200, which is then compared with EmergencyOutputTorque.
            double runningOutputTorq = (limitOutputTorque ?? default(double)) > ElectricalBrakingChecksResult!.GearboxBrakingLoadPoint.Y ? limitOutputTorque ?? default(double) : ElectricalBrakingChecksResult!.GearboxBrakingLoadPoint.Y;
            // Error is set when the running torque is above EmergencyOutputTorque, and Ok
            // otherwise; this comparison direction decides the icon, and the limit shown is that
            // same EmergencyOutputTorque.
            var okOutputTorqueEmergencyOff = runningOutputTorq > GearBoxData.EmergencyOutputTorque!.Value ? ValidationResult.Error : ValidationResult.Ok;

            InsertUtilizationDataRow(result, "ID_OutputTorqueEmergencyOff", runningOutputTorq, okOutputTorqueEmergencyOff, GearBoxData.EmergencyOutputTorque.Value, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.TorqueRound0, FormatHelper.GetCurrentCulture());
        }

        private void AddGearBoxUtilizationRowForInputSpeed(DataRowList<UtilizationDataRow> result)
        {
            // The Planetary category uses the planetary input speed status and its RangeMaxLimit.
            // Other categories use the gearbox status and MaxInputSpeed. The shown value is the
            // motor MaxLoadSpeed in both cases.
            var maxInputSpeed = GearedMotorOrDriveSystemData?.GearboxCategory == GearboxCategory.Planetary
                    ? GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.InputSpeed?.Status
                    : GearedMotorOrDriveSystemData?.GearBoxDimensioningStatus?.Mechanical.Ok_Gear_Speed_Max;

            var maxInputSpeedLimit = GearedMotorOrDriveSystemData?.GearboxCategory == GearboxCategory.Planetary
                    ? GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.InputSpeed?.RangeMaxLimit
                    : GearBoxData?.MaxInputSpeed;

            InsertUtilizationDataRow(result, "ID_InputSpeed", MotorCompleteDimensioningData?.DimensioningResults?.MaxLoadSpeed, maxInputSpeed, maxInputSpeedLimit?.Value, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.FrequencyRound0, FormatHelper.GetCurrentCulture());
        }

        /// <summary>
        /// Adds a braking input speed row only when the motor braking load point exists. The row
        /// shows that point's X speed with Ok_GearboxMaxInputSpeed against the gearbox
        /// MaxInputSpeed.
        /// </summary>
        private void AddGearBoxUtilizationRowForInputSpeedEmergencyOff(DataRowList<UtilizationDataRow> result)
        {
            var gearBoxBrakingLoadX = ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X;
            if (gearBoxBrakingLoadX == null) return;

            InsertUtilizationDataRow(result, "Sizer_ID_InputSpeed_Braking", ElectricalBrakingChecksResult!.MotorBrakingLoadPoint!.X, ElectricalBrakingChecksResult!.Ok_GearboxMaxInputSpeed, GearBoxData?.MaxInputSpeed!.Value, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.FrequencyRound0, FormatHelper.GetCurrentCulture());
        }

        /// <summary>
        /// Rows for non-planetary gearboxes. Oil sump temperature is shown against its own limit in
        /// TemperatureDifferenceRound0, and mechanical utilization is shown against a fixed limit
        /// of 100 in the dimensionless group.
        /// </summary>
        private void AddGearBoxUtilizationRowsForNonPlanetaryGearBox(DataRowList<UtilizationDataRow> result)
        {

            InsertUtilizationDataRow(result, "ID_OilTemperature", GearBoxDimensioningResults?.OilSumpTemperature, GearBoxDimensioningStatus?.Mechanical.Ok_Gear_ThermalUtilization, GearBoxDimensioningResults?.OilSumpTemperatureLimit, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.TemperatureDifferenceRound0, FormatHelper.GetCurrentCulture());
            InsertUtilizationDataRow(result, "ID_PRINTING_MechanicalUtilization_Torque", GearBoxDimensioningResults?.MechanicalUtilization, GearBoxDimensioningStatus?.Mechanical.Ok_Gear_MechanicalUtilization, 100, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Dimensionless, FormatHelper.GetCurrentCulture());

            // The radial force row appears only when output shaft utilization was computed. It
            // uses the same fixed limit of 100.
            if (GearBoxDimensioningResults?.MechanicalUtilizationOutputShaft != null)
            {
                InsertUtilizationDataRow(result, "ID_MechanicalUtilization_RadialForce", GearBoxDimensioningResults?.MechanicalUtilizationOutputShaft, GearBoxDimensioningStatus?.Mechanical.Ok_Gear_MechanicalUtilizationOutputShaft, 100, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Dimensionless, FormatHelper.GetCurrentCulture());
            }
        }

        /// <summary>
        /// Same caption row as the motor utilization table, with required and available headings
        /// and no icon.
        /// </summary>
        private UtilizationDataRow GetGearBoxUtilizationDataHeaderRow()
        {
            return new UtilizationDataRow
            {
                Name = string.Empty,
                ActualValue = this.FormatHelper.GetTranslatedText("ID_Printing_Header_Required"),
                LimitValue = this.FormatHelper.GetTranslatedText("ID_Printing_Header_Available"),
                Unit = string.Empty,
                StatusIcon = null
            };
        }

        /// <summary>
        /// The caller treats Item1 as a zero-based move index, shown only when it is not negative,
        /// and Item2 as an optional move name.
        /// </summary>
        private Tuple<int, string> GetMotionProfileMovementIdentifiers()
        {
            return MotionProfileMovementIdentifiersProvider.GetMotionProfileMovementIdentifiersForBrakingDetails(
                this.BrakingDetails,
                this.Axis);
        }

        /// <summary>
        /// Builds the mechanical brake suitability table. The empty template is returned without a
        /// data id or braking details, and a header-only table is returned when the brake catalog
        /// data is missing.
        /// </summary>
        public DataRowList<UtilizationDataRow> CollectMechanicalBrakeUtilization()
        {
            var result = this.EmptyData.CollectMechanicalBrakeUtilization();

            if (!this.HasDataId)
            {
                return result;
            }

            if (BrakingDetails == null)
            {
                return result;
            }

            // The BrakeRequired specification read for the axis and motor decides whether the
            // braking energy check treats the load as an emergency stop. A missing value falls
            // back to the enum default through GetValueOrDefault.
            var mechanicalLoadIsEmergencyStop = new ServiceInputReaderFromAdapter(this.Axis, this.Motor)
                .ReadDimensioningSpecifications()
                .BrakeRequired.GetValueOrDefault() == BrakeRequired.Yes;

            // This flag gates the gravitational torque row and six of the brake rows below.
            var areMotionProfileAndMechanicsSpecified = this.Axis.GetLoadAdapter().AreMotionProfileAndMechanicsSpecified();
            var motionProfileIdentifiers = this.GetMotionProfileMovementIdentifiers();

            // The header is set before the catalog check, so a table returned without catalog data
            // still carries the header and the move suffix.
            result.HeaderText = this.FormatHelper.GetTranslatedText("ID_MechanicalBrakeSuitability");
            // A null tuple makes the lifted comparison false and leaves the header plain. Example:
            // Item1 2 and Item2 Lift format the translated template with 3, append ": Lift", and
            // wrap the result in parentheses after the header, followed by a trailing space.
            if (motionProfileIdentifiers?.Item1 >= 0)
            {
                var name = FormatHelper.GetTranslatedText("ID_Brake_CriticalMoveNumber_With_Move_Prefix");
                name = string.Format(name ?? string.Empty, motionProfileIdentifiers.Item1 + 1);
                if (!string.IsNullOrEmpty(motionProfileIdentifiers.Item2))
                {
                    name = $"{name}: {motionProfileIdentifiers.Item2}";
                }

                result.HeaderText = $"{result.HeaderText} ({name}) ";
            }

            // The local named brakingResistorData holds the mechanical brake dimensioning data.
            // Without brake catalog data, no rows are added.
            var brakingResistorData = this.MotorCompleteDimensioningData.MechanicalBrakeDimensioningData;

            if (brakingResistorData?.MechanicalBrakeCatalogData == null)
            {
                return result;
            }

            result.DataRows.Add(new UtilizationDataRow
            {
                Name = string.Empty,
                ActualValue = this.FormatHelper.GetTranslatedText("ID_Actual"),
                LimitValue = this.FormatHelper.GetTranslatedText("ID_Limit"),
                Unit = string.Empty,
            });

            // The helper turns the brake data into the energy row's icon, its used-energy text and
            // its nominal capacity text. The icon is rendered through the same renderer with 96.0.
            var energyData = MotorDataCollectorHelper.BrakingEnergyData(FormatHelper, UnitGlobalization, 96.0,
                RenderToByteArray, brakingResistorData, areMotionProfileAndMechanicsSpecified, mechanicalLoadIsEmergencyStop);
            var brakingStateIcon = energyData.Icon;
            var mechanicalBrakeEnergyLoadActual = energyData.UsageRateBrakingEnergy;
            var mechanicalBrakeEnergyLimit = energyData.NominalBrakingCapacity;

            // A NullReferenceException from missing check limits, check results or braking details
            // is logged, and it leaves only the rows added so far.
            try
            {
                // A maximum rotor speed limit of zero or less hides both the limit text and the
                // icon in the two rotor speed rows.
                var hasMaximumSpeedLimit = brakingResistorData!.MechanicalBrakeCheckLimits.MaximumRotorSpeedLimit.Value > 0;

                var gravitationalTorque = new NumericOutputValue(brakingResistorData!.MechanicalBrakeCheckResult.GravitationalTorque, UnitGroupId.TorqueRound0);
                var gravitationalTorqueLimit = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckLimits.GravitationalTorqueLimit, UnitGroupId.TorqueRound0);
                var safetyFactorMotor = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult?.SafetyFactorMotor, UnitGroupId.None);
                var safetyFactorMaxStatic = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult?.SafetyFactorLoad, UnitGroupId.None);
                var rotorSpeedAtBrakeDelay = new NumericOutputValue(this.BrakingDetails!.RotorSpeedAtStartOfBrakeDelay, UnitGroupId.FrequencyRound0);
                var rotorSpeedAtBrakeDelayMaximum = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckLimits.MaximumRotorSpeedLimit, UnitGroupId.FrequencyRound0);
                var brakeDelay = new NumericOutputValue(this.BrakingDetails.DelayUntilBrakeApplication, UnitGroupId.TimeRound3);
                var rotorSpeedAtBrakeActivation = new NumericOutputValue(this.BrakingDetails.RotorSpeedAtActivation, UnitGroupId.FrequencyRound0);
                var rotorSpeedAtBrakeActivationMaximum = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckLimits.MaximumRotorSpeedLimit, UnitGroupId.FrequencyRound0);
                // A LinearModel axis uses AccelerationLinearRound0 for payload deceleration; every
                // other model type uses AccelerationArchimeticRound0.
                var isLinearAxis = this.BrakingDetails.MechanicalSystemModelType == ModelType.LinearModel;
                var payloadDecelerationUnit = !isLinearAxis
                    ? UnitGroupId.AccelerationArchimeticRound0
                    : UnitGroupId.AccelerationLinearRound0;
                var payloadDeceleration = new NumericOutputValue(this.BrakingDetails.PayloadDeceleration, payloadDecelerationUnit);
                var stoppingDuration = new NumericOutputValue(this.BrakingDetails.StoppingDuration, UnitGroupId.TimeRound3);

                // The gravitational torque row needs a specified motion profile and mechanics on a
                // non-linear axis. A missing check status shows the Warning icon.
                if (areMotionProfileAndMechanicsSpecified && !isLinearAxis)
                {
                    result.DataRows.Add(new UtilizationDataRow
                    {
                        Name = this.FormatHelper.GetTranslatedText("ID_Printing_MechanicalBrakeUtilization_TorqueAtRotorGravPull"),
                        ActualValue = this.FormatHelper.FormatValueUnit(gravitationalTorque, null),
                        LimitValue = this.FormatHelper.FormatValueUnit(gravitationalTorqueLimit, null),
                        Unit = string.Empty,
                        StatusIcon = RenderToByteArray(() => this.StatusIconGenerate(brakingResistorData?.MechanicalBrakeCheckStatus?.Ok_GravitationalTorque ?? ValidationResult.Warning), 96.0)
                    });
                }

                // The braking energy row is always added once the try block gets this far, with
                // the icon and texts from the helper above.
                result.DataRows.Add(new UtilizationDataRow
                {
                    Name = this.FormatHelper.GetTranslatedText("ID_Printing_MechBrake_BrakingEnergy"),
                    ActualValue = mechanicalBrakeEnergyLoadActual,
                    LimitValue = mechanicalBrakeEnergyLimit,
                    Unit = string.Empty,
                    StatusIcon = brakingStateIcon
                });

                // The motor-rated safety factor is always listed, with no limit and no icon.
                result.DataRows.Add(new UtilizationDataRow
                {
                    Name = this.FormatHelper.GetTranslatedText("ID_Printing_MechBrake_SafetyFactorMotorRated"),
                    ActualValue = this.FormatHelper.FormatValueUnit(safetyFactorMotor, null),
                    LimitValue = string.Empty,
                    Unit = string.Empty,
                    StatusIcon = null
                });

                // The remaining six rows appear only when the motion profile and mechanics are
                // specified.
                if (areMotionProfileAndMechanicsSpecified)
                {
                    result.DataRows.Add(new UtilizationDataRow
                    {
                        Name = this.FormatHelper.GetTranslatedText("ID_Printing_MechBrake_SafetyFactorMaxStatic"),
                        ActualValue = this.FormatHelper.FormatValueUnit(safetyFactorMaxStatic, null),
                        LimitValue = string.Empty,
                        Unit = string.Empty,
                        StatusIcon = null
                    });

                    // Both rotor speed rows are checked against the same MaximumRotorSpeedLimit. A
                    // missing status shows the Warning icon.
                    result.DataRows.Add(new UtilizationDataRow
                    {
                        Name = this.FormatHelper.GetTranslatedText("ID_Printing_MechBrake_RotorSpeedAtBrakeDelay"),
                        ActualValue = this.FormatHelper.FormatValueUnit(rotorSpeedAtBrakeDelay, null),
                        LimitValue = hasMaximumSpeedLimit ? this.FormatHelper.FormatValueUnit(rotorSpeedAtBrakeDelayMaximum, null) : string.Empty,
                        Unit = string.Empty,
                        StatusIcon = hasMaximumSpeedLimit ? RenderToByteArray(() => this.StatusIconGenerate(brakingResistorData?.MechanicalBrakeCheckStatus?.Ok_RotorSpeedAtBrakeDelay ?? ValidationResult.Warning), 96.0) : null
                    });

                    result.DataRows.Add(new UtilizationDataRow
                    {
                        Name = this.FormatHelper.GetTranslatedText("ID_Printing_MechBrake_BrakeDelay"),
                        ActualValue = this.FormatHelper.FormatValueUnit(brakeDelay, null),
                        LimitValue = string.Empty,
                        Unit = string.Empty,
                        StatusIcon = null
                    });

                    result.DataRows.Add(new UtilizationDataRow
                    {
                        Name = this.FormatHelper.GetTranslatedText("ID_Printing_MechBrake_RotorSpeedAtBrakeActivation"),
                        ActualValue = this.FormatHelper.FormatValueUnit(rotorSpeedAtBrakeActivation, null),
                        LimitValue = hasMaximumSpeedLimit ? this.FormatHelper.FormatValueUnit(rotorSpeedAtBrakeActivationMaximum, null) : string.Empty,
                        Unit = string.Empty,
                        StatusIcon = hasMaximumSpeedLimit ? RenderToByteArray(() => this.StatusIconGenerate(brakingResistorData?.MechanicalBrakeCheckStatus?.Ok_RotorSpeedAtBrakeActivation ?? ValidationResult.Warning), 96.0) : null
                    });

                    result.DataRows.Add(new UtilizationDataRow
                    {
                        Name = this.FormatHelper.GetTranslatedText("ID_Printing_MechBrake_DecelerationOfPayload"),
                        ActualValue = this.FormatHelper.FormatValueUnit(payloadDeceleration, null),
                        LimitValue = string.Empty,
                        Unit = string.Empty,
                        StatusIcon = null
                    });

                    result.DataRows.Add(new UtilizationDataRow
                    {
                        Name = this.FormatHelper.GetTranslatedText("ID_Printing_MechBrake_StoppingDuration"),
                        ActualValue = this.FormatHelper.FormatValueUnit(stoppingDuration, null),
                        LimitValue = string.Empty,
                        Unit = string.Empty,
                        StatusIcon = null
                    });

                }
            }
            catch (NullReferenceException ex)
            {
                Logger?.Warning(ex, @$"NullReferenceException occured in printing");
            }

            return result;
        }

        /// <summary>
        /// Builds the inertia table from MotorInertiaData: load inertia, sum of motor inertia and
        /// their ratio. The inertia values carry a fixed UnitId in addition to the unit group. The
        /// empty template is returned when there is no motor dimensioning data.
        /// </summary>
        public DataRowList<ParameterRow> CollectMotorInertia()
        {
            DataRowList<ParameterRow> result = this.EmptyData.CollectMotorInertia(); ;
            if (MotorCompleteDimensioningData == null)
            {
                return result;
            }

            MotorInertiaData inertiaData = new MotorInertiaData(this.MotorCompleteDimensioningData);

            result.DataRows.AddRange(new List<ParameterRow>
            {
                new()
                {
                    Symbol = this.FormatHelper.GetTranslatedText("ID_Printing_MomentOfInertia_External_Symbol"),
                    Name = this.FormatHelper.GetTranslatedText("ID_MomentOfInertia_External"),
                    Value = this.FormatHelper.FormatValueUnit(new NumericOutputValue(inertiaData.LoadInertia, UnitGroupId.MomentOfInertiaRound5, null, UnitId.KilogrammeSquaredMetreFourXThousand), null),
                },
                new()
                {
                    Symbol = this.FormatHelper.GetTranslatedText("ID_Printing_MomentOfInertia_Internal_Symbol"),
                    Name = this.FormatHelper.GetTranslatedText("ID_MomentOfInertia_Internal"),
                    Value = this.FormatHelper.FormatValueUnit(new NumericOutputValue(inertiaData.SumOfMotorInertia, UnitGroupId.MomentOfInertiaRound5, null, UnitId.KilogrammeSquaredMetreFourXThousand), null),
                },

                new()
                {
                    Symbol = this.FormatHelper.GetTranslatedText("ID_Printing_InertiaRatio_Symbol"),
                    Name = this.FormatHelper.GetTranslatedText("ID_Printing_InertiaRatio"),
                    Value = this.FormatHelper.FormatValueUnit(new NumericOutputValue(inertiaData.InertiaRatio, UnitGroupId.None), null)
                },
            });

            return result;
        }

        /// <summary>
        /// Builds the speed table with the field weakening factor, which has no unit group, and the
        /// maximum operating frequency in FrequencyRound1. The empty template is returned when
        /// there is no motor dimensioning data.
        /// </summary>
        public DataRowList<ParameterRow> CollectMotorSpeed()
        {
            DataRowList<ParameterRow> result = this.EmptyData.CollectMotorSpeed();
            if (MotorCompleteDimensioningData == null)
            {
                return result;
            }

            MotorWorkSpeedData speedData = new MotorWorkSpeedData(this.MotorCompleteDimensioningData);

            result.DataRows.AddRange(new List<ParameterRow>
            {
                new()
                {
                    Name = FormatHelper.GetTranslatedText("ID_FieldWeakeningFactor"),
                    Value = this.FormatHelper.FormatValueUnit(new NumericOutputValue(speedData.FieldWeakeningFactor, UnitGroupId.None), null),
                },
                new()
                {
                    Name = FormatHelper.GetTranslatedText("ID_MaximumOperatingFrequency"),
                    Value = this.FormatHelper.FormatValueUnit(new NumericOutputValue(speedData.MaxWorkSpeedFrequency, UnitGroupId.FrequencyRound1), null),
                },
            });

            return result;
        }

        /// <summary>
        /// This collector adds no current rows for a drive system; the empty template is returned
        /// as is.
        /// </summary>
        public DataRowList<ParameterRow> CollectMotorCurrents()
        {
            return EmptyData.CollectMotorCurrents();
        }

        /// <summary>
        /// Builds the braking resistor utilization table: a caption row, three load rows without
        /// icons, then maximum power, mean power and energy utilization rows with status icons. The
        /// empty template is returned when there are no braking resistor results.
        /// </summary>
        public DataRowList<UtilizationDataRow> CollectBrakingResistorUtilization()
        {
            var brakingResistordata = this.GetDriveSystemDetailsResult.BrakingResistorResults;
            var result = this.EmptyData.CollectBrakingResistorUtilization();

            if (brakingResistordata == null)
            {
                return result;
            }

            try
            {
                var loadCycleDuration = new NumericOutputValue(brakingResistordata.LoadCycleDuration, UnitGroupId.TimeRound3);
                var loadRegenDutyCycle = new NumericOutputValue(brakingResistordata.LoadRegenerativeDutyCycle, UnitGroupId.Dimensionless);
                var loadMeanRegenPower = new NumericOutputValue(brakingResistordata.LoadMeanRegenerativePower, UnitGroupId.PowerRound5);

                var maxBrakingPowerValue = 0.0;

                // Maximum braking power takes the larger of the electrical-brake and load values
                // when both exist, the one present when only one exists, and 0 when neither does.
                // Example: electrical 1200 and load 900 give 1200.
                if (brakingResistordata.MaximumBrakingPowerFromElectricalBrake != null && brakingResistordata.MaximumBrakingPowerFromLoad != null)
                {
                    maxBrakingPowerValue = Math.Max((double)brakingResistordata.MaximumBrakingPowerFromElectricalBrake, (double)brakingResistordata.MaximumBrakingPowerFromLoad);
                }
                else if (brakingResistordata.MaximumBrakingPowerFromElectricalBrake != null)
                {
                    maxBrakingPowerValue = (double)brakingResistordata.MaximumBrakingPowerFromElectricalBrake;
                }
                else if (brakingResistordata.MaximumBrakingPowerFromLoad != null)
                {
                    maxBrakingPowerValue = (double)brakingResistordata.MaximumBrakingPowerFromLoad;
                }

                var maxBrakingPowerActual = new NumericOutputValue(maxBrakingPowerValue, UnitGroupId.PowerRound5);
                var maxBrakingPowerLimit = new NumericOutputValue(brakingResistordata.BrakingResistorCatalogData?.PeakPower, UnitGroupId.PowerRound5);
                var meanBrakingPowerActual = new NumericOutputValue(brakingResistordata.MeanBrakingPower, UnitGroupId.PowerRound5);
                var meanBrakingPowerLimit = new NumericOutputValue(brakingResistordata.BrakingResistorCatalogData?.ContinuousPower, UnitGroupId.PowerRound5);
                var relativeDurationRegenActual = new NumericOutputValue(brakingResistordata.Utilization, UnitGroupId.Dimensionless);
                // The fixed limit of 100 serves both the regenerative duty cycle row, which has no
                // icon, and the energy utilization row.
                var relativeDurationRegenLimit = new NumericOutputValue(100, UnitGroupId.Dimensionless);

                // In the three checked rows, a missing dimensioning status shows the Warning icon.
                result.DataRows.AddRange(new List<UtilizationDataRow>
                {
                    new()
                    {
                        Name = string.Empty,
                        ActualValue = this.FormatHelper.GetTranslatedText("ID_Actual"),
                        LimitValue = this.FormatHelper.GetTranslatedText("ID_Limit"),
                        Unit = string.Empty,
                        StatusIcon = null
                    },
                    new()
                    {
                        Name = this.FormatHelper.GetTranslatedText("ID_BrakingResistor_LoadCycleDuration"),
                        ActualValue = this.FormatHelper.FormatValueUnit(loadCycleDuration, null),
                        LimitValue = string.Empty,
                        Unit = string.Empty,
                        StatusIcon = null
                    },
                    new()
                    {
                        Name = this.FormatHelper.GetTranslatedText("ID_BrakingResistor_LoadRegenerativeDutyCycle"),
                        ActualValue = this.FormatHelper.FormatValueUnit(loadRegenDutyCycle, null),
                        LimitValue = this.FormatHelper.FormatValueUnit(relativeDurationRegenLimit, null),
                        Unit = string.Empty,
                        StatusIcon = null
                    },
                    new()
                    {
                        Name = this.FormatHelper.GetTranslatedText("ID_BrakingResistor_LoadMeanRegenerativePower"),
                        ActualValue = this.FormatHelper.FormatValueUnit(loadMeanRegenPower, null),
                        LimitValue = string.Empty,
                        Unit = string.Empty,
                        StatusIcon = null
                    },
                    new()
                    {
                        Name = this.FormatHelper.GetTranslatedText("ID_BrakingResistor_MaxBrakingPower_Print"),
                        ActualValue = this.FormatHelper.FormatValueUnit(maxBrakingPowerActual, null),
                        LimitValue = this.FormatHelper.FormatValueUnit(maxBrakingPowerLimit, null),
                        Unit = string.Empty,
                        StatusIcon = RenderToByteArray(() => this.StatusIconGenerate(brakingResistordata.BrakingResistorDimensioningStatus?.Ok_MaxBrakingPower ?? ValidationResult.Warning), 96.0)
                    },
                    new()
                    {
                        Name = this.FormatHelper.GetTranslatedText("ID_BrakingResistor_MeanBrakingPower_Print"),
                        ActualValue = this.FormatHelper.FormatValueUnit(meanBrakingPowerActual, null),
                        LimitValue = this.FormatHelper.FormatValueUnit(meanBrakingPowerLimit, null),
                        Unit = string.Empty,
                        StatusIcon = RenderToByteArray(() => this.StatusIconGenerate(brakingResistordata.BrakingResistorDimensioningStatus?.Ok_MeanBrakingPower ?? ValidationResult.Warning), 96.0)
                    },
                    new()
                    {
                        Name = this.FormatHelper.GetTranslatedText("ID_BrakingResistor_EnergyUtilization"),
                        ActualValue = this.FormatHelper.FormatValueUnit(relativeDurationRegenActual, null),
                        LimitValue = this.FormatHelper.FormatValueUnit(relativeDurationRegenLimit, null),
                        Unit = string.Empty,
                        StatusIcon = RenderToByteArray(() => this.StatusIconGenerate(brakingResistordata.BrakingResistorDimensioningStatus?.Ok_Utilization ?? ValidationResult.Warning), 96.0)
                    }
                });

                return result;
            }
            catch (NullReferenceException ex)
            {
                // On a NullReferenceException the caller gets null rather than the empty template.
                Logger?.Warning(ex, @$"NullReferenceException occured in printing");
                return null;
            }
        }

        /// <summary>
        /// Wraps the subscript in sub tags after the symbol. Example: t and a give
        /// t&lt;sub&gt;a&lt;/sub&gt;, and two empty strings give an empty sub element.
        /// </summary>
        protected static string BuildSymbol(string symbol, string subscript)
        {
            return $@"{symbol}<sub>{subscript}</sub>";
        }

        /// <summary>
        /// Builds the braking resistor data table with a header and three rows: resistance, load
        /// duration and cycle time. Missing catalog data leaves those values null. Only a missing
        /// results object falls back to the empty template.
        /// </summary>
        public DataRowList<ParameterRow> CollectBrakingResistorData()
        {
            var brakingResistordataStruct = this.GetDriveSystemDetailsResult.BrakingResistorResults;
            
            if (brakingResistordataStruct == null)
            {
                return EmptyData.CollectBrakingResistorData();
            }

            var brakingResistorData = brakingResistordataStruct.BrakingResistorCatalogData;

            var brakingResistor = new NumericOutputValue(brakingResistorData?.Resistance.Value, UnitGroupId.OhmicResistance);
            var brakingResistorStrainPeriod = new NumericOutputValue(brakingResistordataStruct.BrakingResistorCatalogData?.StrainPeriod, UnitGroupId.TimeRound3);
            var brakingResistorCycleTime = new NumericOutputValue(brakingResistordataStruct.BrakingResistorCatalogData?.CycleTime, UnitGroupId.TimeRound3);

            DataRowList<ParameterRow> result = new DataRowList<ParameterRow>();

            result.HeaderText = FormatHelper.GetTranslatedText("ID_Printing_BrakingResistorData_Header");

            result.DataRows = new List<ParameterRow>
            {
                new ParameterRow
                {
                    // The resistance row uses an empty symbol and subscript, so it still gets the
                    // sub markup like the other rows.
                    Name = FormatHelper.GetTranslatedText("ID_BrakingResistor_OhmicResistance"),
                    Symbol = BuildSymbol(string.Empty, string.Empty),
                    Value = FormatHelper.FormatValueUnit(brakingResistor, null),
                },
                new ParameterRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_BrakingResistor_LoadDuration_Print"),
                    Symbol = BuildSymbol("t", "a"),
                    Value = FormatHelper.FormatValueUnit(brakingResistorStrainPeriod, null),
                },
                new ParameterRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_BrakingResistor_CycleTime"),
                    Symbol = BuildSymbol("t", string.Empty),
                    Value = FormatHelper.FormatValueUnit(brakingResistorCycleTime, null),
                },
            };
            return result;
        }

        /// <summary>
        /// Returns null without a data id. Otherwise it renders the motor chart into a ChartData
        /// object through the renderer with 192.0.
        /// </summary>
        public Desktop.Common.Infrastructure.Commons.Printing.ChartData CollectChartData()
        {
            Desktop.Common.Infrastructure.Commons.Printing.ChartData chartData = null;

            if (!this.HasDataId)
            {
                return null;
            }

            // Invoke runs synchronously, so chartData has been assigned inside the delegate by the
            // time it is returned.
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                chartData = new Desktop.Common.Infrastructure.Commons.Printing.ChartData()
                {
                    Chart = RenderToByteArray(() => this.CreateChartControl(this.Device, FormatHelper.GetCurrentCulture()), 192.0),
                };
            });
            return chartData;
        }

        /// <summary>
        /// Builds the motor speed chart from the details result with the fixed arguments 700 and
        /// 350. It returns null when there is no details result, and it logs a
        /// NullReferenceException and also returns null.
        /// </summary>
        private object CreateChartControl(object device, object culture)
        {
            try
            {
                MotorSpeedCurveCreator motorSpeedCurveCreator = new();

                if (GetDriveSystemDetailsResult == null)
                {
                    return null;
                }

                return motorSpeedCurveCreator.CreateMotorChart(GetDriveSystemDetailsResult, 700, 350);
            }
            catch (NullReferenceException ex)
            {
                Logger?.Warning(ex, @$"NullReferenceException occured in printing");
                return null;
            }
        }

        /// <summary>
        /// Value and limit share one unit group, and the Unit column shows the translated default
        /// unit text of that group. A null status shows the Warning icon.
        /// </summary>
        private void InsertUtilizationDataRow(
            DataRowList<UtilizationDataRow> result,
            string labelId,
            double? valueToShow,
            ValidationResult? statusIconToShow,
            double? limitValue,
            UnitGroupId unitGroup,
            CultureInfo culture)
        {
            result.DataRows.Add(new UtilizationDataRow
            {
                Name = this.FormatHelper.GetTranslatedText(labelId),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(valueToShow, unitGroup), null),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(limitValue, unitGroup), null),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(unitGroup)),
                StatusIcon = RenderToByteArray(() => this.StatusIconGenerate(statusIconToShow ?? ValidationResult.Warning), 96.0)
            });
        }

        /// <summary>
        /// The helper decides whether to show a row and which of the two values and statuses to
        /// use. When it decides not to show one, a fallback row with the not-available text is
        /// added instead.
        /// </summary>
        private void InsertUtilizationDataRowWithCheck(
            DataRowList<UtilizationDataRow> result,
            string labelId,
            double? valueOne,
            ValidationResult? okValueOne,
            double? valueTwo,
            ValidationResult? okValueTwo,
            SZDouble? limitValue,
            UnitGroupId unitGroup,
            CultureInfo culture)
        {
            // Translated once, then used three times in the fallback row.
            var notAvailable = this.FormatHelper.GetTranslatedText("ID_NotAvailable");

            (var showValue, double value2show, ValidationResult statusIconToShow) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2Show(
                valueOne, okValueOne, valueTwo, okValueTwo);

            if (showValue)
            {
                result.DataRows.Add(new UtilizationDataRow
                {
                    Name = this.FormatHelper.GetTranslatedText(labelId),
                    ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(value2show, unitGroup), null),
                    LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(limitValue, unitGroup), null),
                    Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(unitGroup)),
                    StatusIcon = RenderToByteArray(() => this.StatusIconGenerate(statusIconToShow)
                    , 96.0)
                });

                return;
            }

            // The fallback row passes the translated label, the not-available text three times,
            // and null to the constructor.
            result.DataRows.Add(new UtilizationDataRow(
                this.FormatHelper.GetTranslatedText(labelId),
                notAvailable,
                notAvailable,
                notAvailable,
                null));
        }
    }
}
