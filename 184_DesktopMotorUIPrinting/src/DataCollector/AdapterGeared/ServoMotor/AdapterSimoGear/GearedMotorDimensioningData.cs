/*
 * Builds the tables and the chart that a printed report shows for the dimensioning of a motor
 * driving a gearbox through an adapter. All source data comes from the inherited
 * GearedMotorDetailsResult, reached through a chain of read-only properties that mostly use
 * null-conditional access, so each collector can stop by testing one property. Every table
 * collector starts from the matching result of a fresh EmptyDimensioningData and returns it when
 * its source data is missing. Otherwise it appends rows whose names are translated text ids, whose
 * values and limits FormatHelper formats in the display unit of each unit group, and whose status
 * icons are rendered to byte arrays by the injected RenderToByteArray delegate. The gearbox, brake
 * and chart builders catch NullReferenceException, log a warning and return what they had built by
 * then.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Threading;
using Image = System.Windows.Controls.Image;
using Siemens.Sizer.UnitHandling.Ids;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.XamlImageHelper;
using Desktop.Common.UI.Printing.Helpers;
using static Desktop.Common.UI.Helpers.ValueExaminationHelper;
using Desktop.Motor.UI.Printing.ProxyClasses;
using Shared.Common.ApplicationServices.Commons;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.MechanicalBrake;
using Desktop.Motor.UI.Backend.Common;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Siemens.Sizer.Significance;

using OperationPoint = Desktop.Common.Infrastructure.Commons.Printing.OperationPoint;
namespace Desktop.Motor.UI.Printing.DataCollector.AdapterGeared.ServoMotor.AdapterSimoGear
{
    /// <summary>
    /// Implements each section of IDimensioningData for this drive combination. Every constructor
    /// dependency except the render delegate goes to GearedMotorDataInitializer, which supplies the
    /// members used below: the details result, FormatHelper, Logger, Axis, Motor and HasDataId.
    /// </summary>
    public class GearedMotorDimensioningData : GearedMotorDataInitializer, IDimensioningData, IDataInitialize
    {
        /// <summary>
        /// Created once per instance by the factory. It supplies the default unit text for the Unit
        /// column of the utilization rows and is also passed to the braking-energy helper.
        /// </summary>
        private IUnitGlobalization UnitGlobalization { get; } =
            UnitGlobalizationFactory.MakeUnitGlobalization();

        /// <summary>
        /// Receives a factory for a visual object and a number, and returns the bytes that are
        /// stored in the rows. Status icons and legend symbols pass 96 as the number, and the chart
        /// passes 192.
        /// </summary>
        private Func<Func<object>, double, byte[]> RenderToByteArray { get; }

        /// <summary>
        /// Converts the validation result to a calculation-result type and asks FormatHelper for
        /// the matching icon. It is called only inside lambdas handed to RenderToByteArray, so the
        /// icon is created when the renderer invokes the lambda.
        /// </summary>
        private Image StatusIconGenerate(ValidationResult result)
        {
            return FormatHelper.GetIcon(FormatHelper.ValidResult2CalcResType(result));
        }

        /// <summary>
        /// Root of the accessor chain. The properties below read deeper parts of the details result
        /// and mostly yield null when an earlier link is missing. The collectors test them for null
        /// before they build any rows.
        /// </summary>
        private AdapterGearedMotorData GearedMotorOrDriveSystemData => GearedMotorDetailsResult?.GearedMotorData;
        private GearBoxDimensioningResults GearBoxDimensioningResults => GearedMotorDetailsResult?.GearedMotorData.GearBoxDimensioningResults;
        private GearBoxAndAdapterCombinedDetailsResults CombinedResults => GearedMotorOrDriveSystemData?.CombinedDetailsResults;
        private GearBoxAdapterDimensioningStatus DimStatusAdapter => GearedMotorOrDriveSystemData?.AdapterDimensioningStatus;
        private GearBoxDimensioningStatus GearBoxDimensioningStatus => GearedMotorOrDriveSystemData?.GearBoxDimensioningStatus;
        private GearBoxData GearBoxData => GearedMotorOrDriveSystemData?.GearBoxData;
        private MotorCompleteDimensioningData MotorCompleteDimensioningData => GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData;
        private MotorDimensioningStatus DimensioningStatus => MotorCompleteDimensioningData?.DimensioningStatus;
        private RotaryMotorDimensioningResults ConnectedMotorDimResults => MotorCompleteDimensioningData?.DimensioningResults;
        private ElectricalBrakingChecksResult ElectricalBrakingChecksResult => MotorCompleteDimensioningData?.ElectricalBrakingChecksResult;
        /// <summary>
        /// Braking details of the mechanical brake check. They go to the provider that finds the
        /// critical motion-profile movement named in the brake table header.
        /// </summary>
        private BrakingDetails BrakingDetails => MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckResult?.BrakingDetails;
        /// <summary>
        /// Gearbox figures prepared for printing. The operation points and the gearbox utilization
        /// rows read their thermal, peak-load, max-torque, oil temperature and utilization values
        /// from here.
        /// </summary>
        private GearboxDimensioning GearboxDimensioningData => GearedMotorDetailsResult?.GearboxDataForPrinting?.DimensioningData;
        /// <summary>
        /// Creates a new EmptyDimensioningData on every access. Each collector reads it once, at
        /// its start, to get the empty result it then fills or returns unchanged.
        /// </summary>
        private EmptyDimensioningData EmptyData => new(FormatHelper);

        public GearedMotorDimensioningData(
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> detailsService,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IFormatHelper formatHelper,
            ISizerLogging logger,
            IReadOnlyAxis axis,
            Func<Func<object>, double, byte[]> renderToByteArray,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) : base(configResultsProviderFactory, detailsService, loadDataProviderFactory, formatHelper, logger, axis, configInputBuilderFactory, auxiliaryInterfacesFactory)
        {
            // Stored here because the base constructor does not receive it. Every status icon,
            // every legend symbol and the chart are rendered through this delegate.
            RenderToByteArray = renderToByteArray;
        }

        /// <summary>
        /// Returns the operation-point table: a column-label row, then the thermal load point, the
        /// peak load point and the max-torque point. Each point shows speed, available torque,
        /// required torque and utilization taken from GearboxDimensioningData. The table needs both
        /// the motor dimensioning data and the gearbox printing data; if either is missing, the
        /// empty table comes back unchanged.
        /// </summary>
        public DataRowList<OperationPoint> CollectOperationPoints()
        {
            var result = EmptyData.CollectOperationPoints();
            if (MotorCompleteDimensioningData == null)
                return result;
            if (GearboxDimensioningData == null)
                return result;

            // The header text is replaced only when the gearbox uses the thermal model. Otherwise
            // the header of the empty table stays.
            if (GearboxDimensioningData.UseThermalModel)
                result.HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ImportantMotorOperationsPoints_motorGearboxCombination");

            //MOTOR
            var motorDimResults = MotorCompleteDimensioningData.DimensioningResults;
            // This status and the electrical braking results feed the helper below. It receives
            // the motor's max-torque utilization and the electrical braking torque utilization,
            // each with its status (a missing status counts as Error), plus 100 as the limit in
            // percent. Only the fourth tuple element is kept; it becomes the state icon of the
            // max-torque point.
            var motorDimStatus = MotorCompleteDimensioningData.DimensioningStatus;

            // Get valid available torque
            var (_, _, _, okMaxMechTorqueValue) = ExamineAvailableMaxOfTwoValues2ShowAsString(motorDimResults?.UtilizationOfMaxPossibleTorque,
                motorDimStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Utilization ?? ValidationResult.Error,
                ElectricalBrakingChecksResult?.MotorMaxElectricalTorqueUtilization,
                ElectricalBrakingChecksResult?.Ok_MotorMaxElectricalTorqueAtSpeed ?? ValidationResult.Error,
                100.0,
                UnitGroupId.CalculatedPercentage);

            // Each operation point wraps its raw gearbox values together with their unit group, so
            // FormatHelper prints speed, torque and percentage in the matching display units. The
            // thermal, peak-load and max-torque groups follow the same four-value pattern.
            var speed4Thermal = new NumericOutputValue(GearboxDimensioningData.ThermalSpeed, UnitGroupId.MechanicalRotationalSpeed);
            var utilisation4Thermal = new NumericOutputValue(GearboxDimensioningData.ThermalUtilisation, UnitGroupId.CalculatedPercentage);
            var requiredTorque4Thermal = new NumericOutputValue(GearboxDimensioningData.ThermalRequiredTorque, UnitGroupId.MechanicalTorque);
            var availableTorque4Thermal = new NumericOutputValue(GearboxDimensioningData.ThermalAvailableTorque, UnitGroupId.MechanicalTorque);

            var speed4PeakLoad = new NumericOutputValue(GearboxDimensioningData.PeakLoadSpeed, UnitGroupId.MechanicalRotationalSpeed);
            var utilisation4PeakLoad = new NumericOutputValue(GearboxDimensioningData.PeakLoadUtilisation, UnitGroupId.CalculatedPercentage);
            var requiredTorque4PeakLoad = new NumericOutputValue(GearboxDimensioningData.PeakLoadRequiredTorque, UnitGroupId.MechanicalTorque);
            var availableTorque4PeakLoad = new NumericOutputValue(GearboxDimensioningData.PeakLoadAvailableTorque, UnitGroupId.MechanicalTorque);

            var speed4MaxTorque = new NumericOutputValue(GearboxDimensioningData.MaxTorqueSpeed, UnitGroupId.MechanicalRotationalSpeed);
            var utilisation4MaxTorque = new NumericOutputValue(GearboxDimensioningData.MaxTorqueUtilisation, UnitGroupId.CalculatedPercentage);
            var requiredTorque4MaxTorque = new NumericOutputValue(GearboxDimensioningData.MaxTorqueRequiredTorque, UnitGroupId.MechanicalTorque);
            var availableTorque4MaxTorque = new NumericOutputValue(GearboxDimensioningData.MaxTorqueAvailableTorque, UnitGroupId.MechanicalTorque);

            // The row order is fixed. The first row holds literal column labels and has no legend
            // or state. The legend symbols of the thermal and peak points are rendered inside
            // Dispatcher.CurrentDispatcher.Invoke, while the state icons are rendered directly.
            // The thermal point's state comes from the motor's thermal utilization status, which
            // defaults to Error when the load-motor status is missing. The peak point has no
            // state. The max-torque point has no legend symbol and uses the status chosen above.
            result.DataRows.AddRange(new List<OperationPoint>
            {
                new OperationPoint
                {
                    LegendSymbol = null,
                    Name = string.Empty,
                    State = null,
                    Speed = "Speed",
                    AvailableTorque = "Available Torque",
                    RequiredTorque = "Required Torque",
                    Utilization = "Utilization"
                },
                new OperationPoint
                {
                    LegendSymbol = Dispatcher.CurrentDispatcher.Invoke(() => RenderToByteArray(()=>XamlImageHelper.GetImageObject("Siemens.Sizer.Desktop.Common.UI\\Controls.CurveSymbolRedCross4Print.xaml"),96)),
                    Name = FormatHelper.GetTranslatedText("ID_ThermalLoadPoint"),
                    State = RenderToByteArray(() => StatusIconGenerate(MotorCompleteDimensioningData.DimensioningStatus.LoadMotor?.Ok_Mot_thermal_Utilization ?? ValidationResult.Error),96),
                    Speed = FormatHelper.FormatValueUnit(speed4Thermal),
                    AvailableTorque = FormatHelper.FormatValueUnit(availableTorque4Thermal),
                    RequiredTorque = FormatHelper.FormatValueUnit(requiredTorque4Thermal),
                    Utilization = FormatHelper.FormatValueUnit(utilisation4Thermal)
                },
                new OperationPoint
                {
                    LegendSymbol = Dispatcher.CurrentDispatcher.Invoke(() => RenderToByteArray(()=>XamlImageHelper.GetImageObject("Siemens.Sizer.Desktop.Common.UI\\Controls.CurveSymbolBlackPoint4Print.xaml"),96)),
                    Name = FormatHelper.GetTranslatedText("ID_PeakLoadPoint"),
                    State = null,
                    Speed = FormatHelper.FormatValueUnit(speed4PeakLoad),
                    AvailableTorque = FormatHelper.FormatValueUnit(availableTorque4PeakLoad),
                    RequiredTorque = FormatHelper.FormatValueUnit(requiredTorque4PeakLoad),
                    Utilization = FormatHelper.FormatValueUnit(utilisation4PeakLoad)
                },
                new OperationPoint
                {
                    LegendSymbol = null,
                    Name = FormatHelper.GetTranslatedText("ID_MaxTorqueRelevantPoint"),
                    State = RenderToByteArray(() => StatusIconGenerate(okMaxMechTorqueValue),96),
                    Speed = FormatHelper.FormatValueUnit(speed4MaxTorque),
                    AvailableTorque = FormatHelper.FormatValueUnit(availableTorque4MaxTorque),
                    RequiredTorque = FormatHelper.FormatValueUnit(requiredTorque4MaxTorque),
                    Utilization = FormatHelper.FormatValueUnit(utilisation4MaxTorque)
                },
            });
            return result;
        }

        /// <summary>
        /// Returns the motor utilization table with Required and Available columns: an optional
        /// overload row, then rows for maximum mechanical torque and maximum speed. It needs the
        /// status, the complete data and the dimensioning results. The first check already covers
        /// the second, because DimensioningStatus is read through MotorCompleteDimensioningData.
        /// </summary>
        public DataRowList<UtilizationDataRow> CollectMotorUtilization()
        {
            var result = EmptyData.CollectMotorUtilization();
            if (DimensioningStatus == null)
                return result;
            if (MotorCompleteDimensioningData == null)
                return result;
            if (ConnectedMotorDimResults == null)
                return result;

            // Replaces any rows the empty table held, so the header row added next is always the
            // first row of this table.
            result.DataRows = new List<UtilizationDataRow>();
            result.DataRows.Add(new UtilizationDataRow
            {
                Name = string.Empty,
                ActualValue = FormatHelper.GetTranslatedText("ID_Printing_Header_Required"),
                LimitValue = FormatHelper.GetTranslatedText("ID_Printing_Header_Available"),
                Unit = string.Empty
            });

            // Motor overload
            var statusOverloadUtilization = DimensioningStatus.LoadMotor?.Ok_Mot_Overload_Utilization ?? ValidationResult.Error;
            // The overload row appears only for a status that is neither Error nor Ok. A missing
            // load-motor status becomes Error and therefore hides the row, just as an Ok result
            // does. Any other ValidationResult value adds the row with its matching icon.
            if (statusOverloadUtilization != ValidationResult.Error && statusOverloadUtilization != ValidationResult.Ok)
            {
                // The actual overload utilization is formatted with 120 as the maximum given to
                // FormatValueUpToMaxLimit. The limit column shows the overload error limit from
                // the same results.
                var overloadActualRounded = FormatHelper.FormatValueUpToMaxLimit(ConnectedMotorDimResults.OverloadResults?.OverloadUtilization, 120, UnitGroupId.CalculatedPercentage);
                result.DataRows.Add(new UtilizationDataRow
                {
                    Name = FormatHelper.GetTranslatedText("Sizer_ID_OverloadUtilization_Firmware"),
                    StatusIcon = RenderToByteArray(() => StatusIconGenerate(statusOverloadUtilization),96),
                    ActualValue = overloadActualRounded,
                    LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(ConnectedMotorDimResults.OverloadResults?.OverloadUtilizationErrorLimit, UnitGroupId.CalculatedPercentage)),
                    Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.CalculatedPercentage))
                });
            }

            // Getting valid torque values
            var (maxMechTorqueAvail, maxMechTorqueAvailable, _, okMaxMechTorqueValue) = ExamineAvailableMaxOfTwoValues2ShowAsString(
                ConnectedMotorDimResults.MaxLoadTorque,
                DimensioningStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Mechanic ?? ValidationResult.Error,
                ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y,
                ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalTorque,
                MotorCompleteDimensioningData.AdjustedData?.MaxTorque?.Value,
                UnitGroupId.MechanicalTorque);
            // The helper receives the load torque with its mechanical status, the braking
            // load-point torque (Y) with its status, and the adjusted maximum torque as the limit.
            // It returns the chosen actual and limit values as strings, with the status fourth.
            // The strings are parsed back with the invariant culture so they can be re-wrapped for
            // unit formatting. Text that does not parse becomes 0: "12.5" gives 12.5, while
            // non-numeric text gives 0.
            double availTorqueDouble = double.TryParse(maxMechTorqueAvail, NumberStyles.Any, CultureInfo.InvariantCulture, out var doubleTorqueActual) ? doubleTorqueActual : 0;
            double maxTorqueDouble = double.TryParse(maxMechTorqueAvailable, NumberStyles.Any, CultureInfo.InvariantCulture, out var doubleTorqueLimit) ? doubleTorqueLimit : 0;

            result.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText("ID_MaxMechanicalTorque"),
                StatusIcon = RenderToByteArray(() => StatusIconGenerate(okMaxMechTorqueValue),96),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(availTorqueDouble, UnitGroupId.MechanicalTorque)),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxTorqueDouble, UnitGroupId.MechanicalTorque)),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.MechanicalTorque))
            });

            // Getting valid speed values
            var (maxMechSpeedAvail, maxMechSpeedAvailable, _, okMaxSpeedValue) = ExamineAvailableMaxOfTwoValues2ShowAsString(
                ConnectedMotorDimResults.MaxLoadSpeed,
                DimensioningStatus.LoadMotor?.Ok_Mot_WorkSpeed_Max ?? ValidationResult.Error,
                ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X,
                ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalSpeed,
                MotorCompleteDimensioningData.AdjustedData?.MaxSpeedWithVpm.Value,
                UnitGroupId.MechanicalRotationalSpeed);

            // Speed follows the same pattern: the load speed with its status, the braking
            // load-point speed (X) with its status, and the adjusted maximum speed as the limit.
            // Unparsable strings again become 0.
            double availSpeedDouble = double.TryParse(maxMechSpeedAvail, NumberStyles.Any, CultureInfo.InvariantCulture, out var doubleActual) ? doubleActual : 0;
            double maxSpeedDouble = double.TryParse(maxMechSpeedAvailable, NumberStyles.Any, CultureInfo.InvariantCulture, out var doubleLimit) ? doubleLimit : 0;

            result.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText("ID_MaxSpeed"),
                StatusIcon = RenderToByteArray(() => StatusIconGenerate(okMaxSpeedValue), 96),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(availSpeedDouble, UnitGroupId.MechanicalRotationalSpeed)),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxSpeedDouble, UnitGroupId.MechanicalRotationalSpeed)),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.MechanicalRotationalSpeed))
            });

            return result;
        }


        /// <summary>
        /// Returns the gearbox and adapter utilization table. The rows come in this order: header,
        /// oil sump temperature, torque utilization, output-shaft utilization (labeled radial
        /// force), output torque, output torque at emergency off, adapter input torque, gearbox
        /// input speed, braking input speed and adapter input speed. Emergency-off torque needs a
        /// gearbox braking load point, and braking input speed needs a motor braking load point.
        /// Unlike the motor table, a missing gearbox status falls back to Ok here.
        /// </summary>
        public DataRowList<UtilizationDataRow> CollectGearBoxUtilization()
        {
            var result = EmptyData.CollectGearBoxUtilization();
            if (GearedMotorOrDriveSystemData == null)
                return result;
            if (GearboxDimensioningData == null)
                return result;

            // A NullReferenceException anywhere in the sequence below ends it, and the table is
            // returned with the rows already added. The order of the calls is the printed row
            // order.
            try
            {
                // Append Header
                result.DataRows.Add(GetGearBoxUtilizationDataHeaderRow());

                // Oil sump temperature is compared with the limit from the gearbox dimensioning
                // results, and its icon comes from the thermal utilization status.
                result.DataRows.Add(new UtilizationDataRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_OilTemperature"),
                    ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(
                        domainValue: GearboxDimensioningData.OilSumpTemperature,
                        unitGroupId: UnitGroupId.Temperature)),
                    LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(
                        domainValue: GearBoxDimensioningResults?.OilSumpTemperatureLimit,
                        unitGroupId: UnitGroupId.Temperature)),
                    Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Temperature)),
                    StatusIcon = RenderToByteArray(() => StatusIconGenerate(GearBoxDimensioningStatus?.Mechanical.Ok_Gear_ThermalUtilization ?? ValidationResult.Ok),96),
                });

                // Torque utilization and the output-shaft utilization that follows are both shown
                // against a fixed limit of 100 percent.
                result.DataRows.Add(new UtilizationDataRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_PRINTING_MechanicalUtilization_Torque"),
                    ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(
                        domainValue: GearboxDimensioningData.MechanicalUtilization,
                        unitGroupId: UnitGroupId.CalculatedPercentage)),
                    LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(
                        domainValue: 100d,
                        unitGroupId: UnitGroupId.CalculatedPercentage)),
                    Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.CalculatedPercentage)),
                    StatusIcon = RenderToByteArray(() => StatusIconGenerate(GearBoxDimensioningStatus?.Mechanical.Ok_Gear_MechanicalUtilization ?? ValidationResult.Ok), 96)
                });

                var weightedActualObjective = new NumericOutputValue(
                    domainValue: GearboxDimensioningData.MechanicalUtilizationOutputShaft,
                    unitGroupId: UnitGroupId.CalculatedPercentage);

                result.DataRows.Add(new UtilizationDataRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_MechanicalUtilization_RadialForce"),
                    ActualValue = FormatHelper.FormatValueUnit(weightedActualObjective),
                    LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(
                        domainValue: 100d,
                        unitGroupId: UnitGroupId.CalculatedPercentage)),
                    Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.CalculatedPercentage)),
                    StatusIcon = RenderToByteArray(() => StatusIconGenerate(GearBoxDimensioningStatus?.Mechanical.Ok_Gear_MechanicalUtilizationOutputShaft ?? ValidationResult.Ok), 96)
                });
                // Each helper appends at most one row, through InsertUtilizationDataRow or
                // InsertUtilizationDataRowWithCheck, so the calls must stay in this order to keep
                // the printed layout.
                AddGearBoxUtilizationRowForOutputTorque(result);
                AddGearBoxUtilizationRowForOutputTorqueEmergencyOff(result);
                // Torque and status are read before the adapter row is built. A
                // NullReferenceException from either one ends the table through the catch below.
                var maxAdapterTorque = GetMaxAdapterTorque();
                var maxAdapterTorqueStatus = GetMaxAdapterTorqueStatus();
                AddGearBoxUtilizationRowForAdapterTorque(result, maxAdapterTorque, maxAdapterTorqueStatus);
                AddGearBoxUtilizationRowForInputSpeedGearbox(result);
                AddGearBoxUtilizationRowForInputSpeedEmergencyOff(result);
                AddGearBoxUtilizationRowForInputSpeedAdapter(result);
            }
            catch (NullReferenceException exception)
            {
                // Logging is skipped when no logger is present. The partly filled result is still
                // returned.
                Logger?.Warning(exception, "NullReferenceException occured in printing");
            }

            return result;
        }

        /// <summary>
        /// Returns the mechanical brake suitability table. It is built only when the motor's
        /// dimensioning specifications require a brake and both the brake catalog data and the
        /// brake check result exist. The header names the critical movement when one is identified,
        /// and most rows appear only when the motion profile and the mechanics are specified.
        /// </summary>
        public DataRowList<UtilizationDataRow> CollectMechanicalBrakeUtilization()
        {
            var result = EmptyData.CollectMechanicalBrakeUtilization();
            // Any null in this chain compares unequal to BrakeRequired.Yes. A missing axis, motor
            // or specification therefore also returns the empty table.
            if (this.Axis?.GetMotor()?.GetMotorDimensioningSpecifications(ControlMode.None)?.BrakeRequired != BrakeRequired.Yes)
                return result;

            var brakeDimData = MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData;
            if (brakeDimData?.MechanicalBrakeCatalogData == null)
                return result;

            var brakeCheckRes = brakeDimData.MechanicalBrakeCheckResult;
            if (brakeCheckRes == null)
                return result;

            // The brake requirement is read a second time through the service input reader. It is
            // passed, together with the profile flag, to the braking-energy helper.
            var inputReaderFromAdapter = new ServiceInputReaderFromAdapter(this.Axis, this.Motor);
            var brakeRequired = inputReaderFromAdapter.ReadDimensioningSpecifications().BrakeRequired == BrakeRequired.Yes;
            var motionProfileAndMechanicsSpecified = this.Axis.GetLoadAdapter().AreMotionProfileAndMechanicsSpecified();
            var motionProfileMovementIdentifier = GetMotionProfileMovementIdentifiers();
            result.HeaderText = FormatHelper.GetTranslatedText("ID_MechanicalBrakeSuitability");
            // A null identifier tuple makes this comparison false and leaves the header unchanged.
            // A negative index also leaves it unchanged.
            if (motionProfileMovementIdentifier?.Item1 >= 0)
            {
                var criticalMoveId = FormatHelper.GetTranslatedText("ID_Brake_CriticalMoveNumber_With_Move_Prefix");
                // The index is zero-based but shown one-based. For example, index 2 with the name
                // "Lift" formats the translated template with 3 and then appends ": Lift", all in
                // parentheses after the header. A null template formats as an empty string.
                criticalMoveId = string.Format(criticalMoveId ?? string.Empty, motionProfileMovementIdentifier.Item1 + 1);

                if (!string.IsNullOrEmpty(motionProfileMovementIdentifier.Item2))
                    criticalMoveId += ": " + motionProfileMovementIdentifier.Item2;

                result.HeaderText += " (" + criticalMoveId + ") ";
            }

            // Append Header
            result.DataRows.Add(new UtilizationDataRow
            {
                Name = string.Empty,
                ActualValue = FormatHelper.GetTranslatedText("ID_Actual"),
                LimitValue = FormatHelper.GetTranslatedText("ID_Limit"),
                Unit = string.Empty
            });
            // This call runs outside the try below, so a NullReferenceException here is not caught
            // by it. The three results become the status icon, the limit text and the actual text
            // of the braking energy row.
            var (brakingEngColour, brakingEngLimitValue, brakingEngActValue) = MotorDataCollectorHelper.BrakingEnergyData(
                FormatHelper, UnitGlobalization, 96d, RenderToByteArray,brakeDimData, motionProfileAndMechanicsSpecified, brakeRequired);

            try
            {
                // A maximum rotor speed limit above zero turns on the limit column and the status
                // icon of both rotor speed rows. With a limit of zero or below, those columns stay
                // empty and no icon is rendered.
                var isVariableRotorSpeedAtBrakeDelayDefined = brakeDimData.MechanicalBrakeCheckLimits.MaximumRotorSpeedLimit.Value > 0;
                var brakingGravitationalTorqueActual = new NumericOutputValue(brakeCheckRes.GravitationalTorque, UnitGroupId.MechanicalTorque);
                var brakingGravitationalTorqueLimit = new NumericOutputValue(brakeDimData.MechanicalBrakeCheckLimits.GravitationalTorqueLimit, UnitGroupId.MechanicalTorque);
                var brakingMotorSafetyActual = new NumericOutputValue(brakeCheckRes.SafetyFactorMotor);
                var brakingLoadSafetyActual = new NumericOutputValue(brakeCheckRes.SafetyFactorLoad);
                var brakingRotorSpeedAtDelayActual = new NumericOutputValue(brakeCheckRes.BrakingDetails.RotorSpeedAtStartOfBrakeDelay, UnitGroupId.MechanicalRotationalSpeed);
                var brakingRotorSpeedAtDelayLimit = new NumericOutputValue(brakeDimData.MechanicalBrakeCheckLimits.MaximumRotorSpeedLimit, UnitGroupId.MechanicalRotationalSpeed);
                var brakingBreakDelayActual = new NumericOutputValue(brakeCheckRes.BrakingDetails.DelayUntilBrakeApplication, UnitGroupId.Time);
                var brakingRotorSpeedAtActiveActual = new NumericOutputValue(brakeCheckRes.BrakingDetails.RotorSpeedAtActivation, UnitGroupId.MechanicalRotationalSpeed);
                var brakingRotorSpeedAtActiveLimit = new NumericOutputValue(brakeDimData.MechanicalBrakeCheckLimits.MaximumRotorSpeedLimit, UnitGroupId.MechanicalRotationalSpeed);
                // A linear model switches the payload deceleration to linear acceleration units
                // and also hides the gravitational torque row below. Any other model uses
                // rotational acceleration.
                var isMechanicalSystemOfTypeForceModel = brakeCheckRes.BrakingDetails?.MechanicalSystemModelType == ModelType.LinearModel;
                var loadDecelerationUnit = isMechanicalSystemOfTypeForceModel ? UnitGroupId.LinearAcceleration : UnitGroupId.RotationalAcceleration;
                var brakingDecelerationActual = new NumericOutputValue(brakeCheckRes.BrakingDetails.PayloadDeceleration, loadDecelerationUnit);
                var brakingStatus = brakeDimData.MechanicalBrakeCheckStatus;
                var brakingStoppingDurationActual = new NumericOutputValue(brakeCheckRes.BrakingDetails.StoppingDuration, UnitGroupId.Time);

                // The gravitational torque at the rotor is shown only when the motion profile is
                // specified and the mechanical system is not linear. A missing gravitational
                // status falls back to Ok.
                if (motionProfileAndMechanicsSpecified && !isMechanicalSystemOfTypeForceModel)
                {
                    result.DataRows.Add(new UtilizationDataRow
                    {
                        Name = FormatHelper.GetTranslatedText("ID_Printing_MechanicalBrakeUtilization_TorqueAtRotorGravPull"),
                        ActualValue = FormatHelper.FormatValueUnit(brakingGravitationalTorqueActual),
                        LimitValue = FormatHelper.FormatValueUnit(brakingGravitationalTorqueLimit),
                        Unit = string.Empty,
                        StatusIcon = RenderToByteArray(() => StatusIconGenerate(brakeDimData.MechanicalBrakeCheckStatus?.Ok_GravitationalTorque ?? ValidationResult.Ok),96)
                    });
                }

                // The braking energy row is always present in a built table, with text and icon
                // already prepared by the helper above.
                result.DataRows.Add(new UtilizationDataRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_BrakingEnergy"),
                    ActualValue = brakingEngActValue,
                    LimitValue = brakingEngLimitValue,
                    Unit = string.Empty,
                    StatusIcon = brakingEngColour
                });

                // The safety factor rows have no limit and no icon. The motor stall factor is
                // shown even without a specified motion profile.
                result.DataRows.Add(new UtilizationDataRow
                {
                    Name = FormatHelper.GetTranslatedText("Sizer_ID_Printing_MechBrake_SafetyFactorMotorStall"),
                    ActualValue = FormatHelper.FormatValueUnit(brakingMotorSafetyActual),
                    LimitValue = string.Empty,
                    Unit = string.Empty,
                    StatusIcon = null
                });
                // All remaining rows (load safety factor, rotor speeds, brake delay, deceleration
                // and stopping duration) need the motion profile and the mechanics to be
                // specified.
                if (motionProfileAndMechanicsSpecified)
                {
                    result.DataRows.Add(new UtilizationDataRow
                    {
                        Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_SafetyFactorMaxStatic"),
                        ActualValue = FormatHelper.FormatValueUnit(brakingLoadSafetyActual),
                        LimitValue = string.Empty,
                        Unit = string.Empty,
                        StatusIcon = null
                    });
                    // The limit for rotor speed at the start of the brake delay is the same
                    // maximum rotor speed limit that the activation row uses.
                    result.DataRows.Add(new UtilizationDataRow
                    {
                        Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_RotorSpeedAtBrakeDelay"),
                        ActualValue = FormatHelper.FormatValueUnit(brakingRotorSpeedAtDelayActual),
                        LimitValue = isVariableRotorSpeedAtBrakeDelayDefined ? FormatHelper.FormatValueUnit(brakingRotorSpeedAtDelayLimit) : string.Empty,
                        Unit = string.Empty,
                        StatusIcon = isVariableRotorSpeedAtBrakeDelayDefined ? RenderToByteArray(() => StatusIconGenerate(
                            brakeDimData.MechanicalBrakeCheckStatus?.Ok_RotorSpeedAtBrakeDelay ??
                            ValidationResult.Ok),96) : null
                    });
                    result.DataRows.Add(new UtilizationDataRow
                    {
                        Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_BrakeDelay"),
                        ActualValue = FormatHelper.FormatValueUnit(brakingBreakDelayActual),
                        LimitValue = string.Empty,
                        Unit = string.Empty,
                        StatusIcon = null
                    });
                    result.DataRows.Add(new UtilizationDataRow
                    {
                        Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_RotorSpeedAtBrakeActivation"),
                        ActualValue = FormatHelper.FormatValueUnit(brakingRotorSpeedAtActiveActual),
                        LimitValue = isVariableRotorSpeedAtBrakeDelayDefined ? FormatHelper.FormatValueUnit(brakingRotorSpeedAtActiveLimit) : string.Empty,
                        Unit = string.Empty,
                        StatusIcon = isVariableRotorSpeedAtBrakeDelayDefined ? RenderToByteArray(() => StatusIconGenerate(
                            brakeDimData.MechanicalBrakeCheckStatus?.Ok_RotorSpeedAtBrakeActivation ??
                            ValidationResult.Ok),96) : null
                    });
                    // The deceleration row always gets an icon. A missing check status falls back
                    // to Ok.
                    result.DataRows.Add(new UtilizationDataRow
                    {
                        Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_DecelerationOfPayload"),
                        ActualValue = FormatHelper.FormatValueUnit(brakingDecelerationActual),
                        LimitValue = string.Empty,
                        Unit = string.Empty,
                        StatusIcon = RenderToByteArray(() => StatusIconGenerate(
                            brakingStatus?.Ok_DecelerationOfPayload ?? ValidationResult.Ok),96)
                    });
                    result.DataRows.Add(new UtilizationDataRow
                    {
                        Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_StoppingDuration"),
                        ActualValue = FormatHelper.FormatValueUnit(brakingStoppingDurationActual),
                        LimitValue = string.Empty,
                        Unit = string.Empty,
                        StatusIcon = null
                    });
                }
            }
            catch (NullReferenceException exception)
            {
                // Logging is skipped when no logger is present. The rows added before the
                // exception stay in the result.
                Logger?.Warning(exception, "NullReferenceException occured in printing");
            }
            return result;
        }


        /// <summary>
        /// Returns the inertia table: load inertia, motor inertia and their ratio, all derived by
        /// MotorInertiaData from the complete dimensioning data. The two inertias are formatted
        /// with UnitId.CentiMeter_Squared passed explicitly, while the ratio has no unit group.
        /// </summary>
        public DataRowList<ParameterRow> CollectMotorInertia()
        {
            var result = EmptyData.CollectMotorInertia();
            if (MotorCompleteDimensioningData == null)
                return result;

            //MOTOR
            var motorInertia = new MotorInertiaData(MotorCompleteDimensioningData);

            result.DataRows.AddRange(new List<ParameterRow>
            {
                new ParameterRow
                {
                    Symbol = FormatHelper.GetTranslatedText("ID_Printing_MomentOfInertia_External_Symbol"),
                    Name = FormatHelper.GetTranslatedText("ID_MomentOfInertia_External"),
                    Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorInertia.LoadInertia, UnitGroupId.RotationalMomentOfInertia, fallbackText: null, unitId: UnitId.CentiMeter_Squared))
                },
                new ParameterRow
                {
                    Symbol = FormatHelper.GetTranslatedText("ID_Printing_MomentOfInertia_Internal_Symbol"),
                    Name = FormatHelper.GetTranslatedText("ID_MomentOfInertia_Internal"),
                    Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorInertia.SumOfMotorInertia, UnitGroupId.RotationalMomentOfInertia, fallbackText: null, unitId: UnitId.CentiMeter_Squared))
                },
                new ParameterRow
                {
                    Symbol = FormatHelper.GetTranslatedText("ID_Printing_InertiaRatio_Symbol"),
                    Name = FormatHelper.GetTranslatedText("ID_Printing_InertiaRatio"),
                    Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorInertia.InertiaRatio))
                }
            });
            return result;
        }

        /// <summary>
        /// Returns the speed table: the unitless field-weakening factor and the maximum operating
        /// frequency in electric frequency units, both taken from MotorWorkSpeedData.
        /// </summary>
        public DataRowList<ParameterRow> CollectMotorSpeed()
        {
            var result = EmptyData.CollectMotorSpeed();
            if (MotorCompleteDimensioningData == null)
                return result;
            //MOTOR
            var motorWorkSpeed = new MotorWorkSpeedData(MotorCompleteDimensioningData);

            result.DataRows.AddRange(new List<ParameterRow>
            {
                new ParameterRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_FieldWeakeningFactor"),
                    Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorWorkSpeed.FieldWeakeningFactor))
                },
                new ParameterRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_MaximumOperatingFrequency"),
                    Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorWorkSpeed.MaxWorkSpeedFrequency, UnitGroupId.ElectricFrequency))
                },
            });
            return result;
        }

        /// <summary>
        /// Returns the currents table: RMS, maximum, maximum regenerative and stall current from
        /// MotorCurrentsData, all in the current unit group.
        /// </summary>
        public DataRowList<ParameterRow> CollectMotorCurrents()
        {
            var result = EmptyData.CollectMotorCurrents();
            if (MotorCompleteDimensioningData == null)
                return result;

            //MOTOR
            var motorCurrents = new MotorCurrentsData(MotorCompleteDimensioningData);

            result.DataRows.AddRange(new List<ParameterRow>
            {
                new ParameterRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_RMSCurrent"),
                    Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorCurrents.RmsCurrent, UnitGroupId.Current))
                },
                new ParameterRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_MaxCurrent"),
                    Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorCurrents.MaxCurrent, UnitGroupId.Current))
                },
                new ParameterRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_MaxRegenerativeCurrent"),
                    Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorCurrents.MaxRegenerativeCurrent, UnitGroupId.Current))
                },
                new ParameterRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_StallCurrent"),
                    Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorCurrents.StallCurrent, UnitGroupId.Current))
                },
            });
            return result;
        }

        /// <summary>
        /// Returns the empty braking resistor utilization table; this collector adds no rows.
        /// </summary>
        public DataRowList<UtilizationDataRow> CollectBrakingResistorUtilization()
        {
            return EmptyData.CollectBrakingResistorUtilization();
        }

        /// <summary>
        /// Returns the empty braking resistor data table; this collector adds no rows.
        /// </summary>
        public DataRowList<ParameterRow> CollectBrakingResistorData()
        {
            return EmptyData.CollectBrakingResistorData();
        }

        /// <summary>
        /// Returns null when the inherited HasDataId is false. Otherwise it renders the chart with
        /// 192 as the renderer's second argument. Dispatcher.Invoke runs the delegate
        /// synchronously, so chartData is assigned before it is returned.
        /// </summary>
        public ChartData CollectChartData()
        {
            ChartData chartData = null;

            if (!HasDataId)
                return null;

            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                chartData = new ChartData
                {
                    Chart = RenderToByteArray(CreateChartControl, 192)
                };
            });
            return chartData;
        }

        /// <summary>
        /// The combined maximum output load torque is compared with the gearbox's rated output
        /// torque. The icon comes from the gearbox's maximum mechanical torque status.
        /// </summary>
        private void AddGearBoxUtilizationRowForOutputTorque(DataRowList<UtilizationDataRow> result)
        {
            var maxCmbOutTorque = CombinedResults?.CombinedMaxOutputLoadTorque;
            var okValueGearBox = GearedMotorOrDriveSystemData?.GearBoxDimensioningStatus?.Mechanical.Ok_Gear_Torque_Max_Mechanic;

            InsertUtilizationDataRow(result, "ID_OutputTorqueGearbox",
                                     maxCmbOutTorque, okValueGearBox, GearBoxData?.RatedOutputTorque.Value,
                                     UnitGroupId.MechanicalTorque, FormatHelper.GetCurrentCulture());
        }

        private void AddGearBoxUtilizationRowForOutputTorqueEmergencyOff(DataRowList<UtilizationDataRow> result)
        {
            if ((ElectricalBrakingChecksResult?.GearboxBrakingLoadPoint?.Y) != null)
            {
                // Shows the larger of the combined maximum output torque and the gearbox braking
                // load-point torque. For example, 120 against 150 gives 150, and 180 against 150
                // gives 180. A missing combined value makes the comparison false, so the braking
                // value is shown. The limit is the gearbox's emergency output torque.
                var maxCmbOutTorque = (CombinedResults?.CombinedMaxOutputLoadTorque) > ElectricalBrakingChecksResult.GearboxBrakingLoadPoint.Y
                    ? CombinedResults?.CombinedMaxOutputLoadTorque ?? 0
                    : ElectricalBrakingChecksResult.GearboxBrakingLoadPoint.Y;

                var okValueGearBox = GearedMotorOrDriveSystemData?.GearBoxDimensioningStatus?.Mechanical.Ok_Gear_Torque_Max_Emergency_Off;

                InsertUtilizationDataRow(result, "ID_OutputTorqueEmergencyOff",
                                         maxCmbOutTorque, okValueGearBox, GearBoxData?.EmergencyOutputTorque.Value,
                                         UnitGroupId.MechanicalTorque, FormatHelper.GetCurrentCulture());
            }
        }

        /// <summary>
        /// The adapter input torque is compared with the gearbox-dependent torque limit from the
        /// adapter's mechanical product data.
        /// </summary>
        private void AddGearBoxUtilizationRowForAdapterTorque(DataRowList<UtilizationDataRow> result, double? maxAdapterTorque, ValidationResult? maxAdapterTorqueStatus)
        {
            InsertUtilizationDataRow(result, "ID_InputTorqueAdapter", maxAdapterTorque, maxAdapterTorqueStatus, GearedMotorOrDriveSystemData?.AdapterProductData?.MechanicalData?.TorqueM1GbDependent, UnitGroupId.MechanicalTorque, FormatHelper.GetCurrentCulture());
        }

        /// <summary>
        /// The combined maximum input load torque of gearbox and adapter, or null when combined
        /// results are missing.
        /// </summary>
        private double? GetMaxAdapterTorque()
        {
            return CombinedResults?.CombinedMaxInputLoadTorque;
        }

        /// <summary>
        /// Reads the continuous torque status of the adapter. DimStatusAdapter is dereferenced
        /// without a null check, so a missing adapter status throws here, and
        /// CollectGearBoxUtilization's catch handles it.
        /// </summary>
        private ValidationResult? GetMaxAdapterTorqueStatus()
        {
            return DimStatusAdapter.Ok_Adapter_Torque_Continuous;
        }

        /// <summary>
        /// The motor's maximum load speed is shown as the gearbox input speed and compared with the
        /// gearbox's maximum input speed.
        /// </summary>
        private void AddGearBoxUtilizationRowForInputSpeedGearbox(DataRowList<UtilizationDataRow> result)
        {
            var okValueInputSpeed = GearedMotorOrDriveSystemData?.GearBoxDimensioningStatus?.Mechanical.Ok_Gear_Speed_Max;

            InsertUtilizationDataRow(result, "Sizer_ID_InputSpeed_Gearbox",
                                     MotorCompleteDimensioningData?.DimensioningResults?.MaxLoadSpeed, okValueInputSpeed, GearBoxData?.MaxInputSpeed.Value,
                                     UnitGroupId.MechanicalRotationalSpeed, FormatHelper.GetCurrentCulture());
        }

        /// <summary>
        /// No row is added when there is no braking load-point speed. Otherwise that speed is
        /// compared with the same gearbox maximum input speed, and its icon comes from the gearbox
        /// input speed status of the electrical braking check.
        /// </summary>
        private void AddGearBoxUtilizationRowForInputSpeedEmergencyOff(DataRowList<UtilizationDataRow> result)
        {
            if (ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X == null)
                return;

            InsertUtilizationDataRow(result, "Sizer_ID_InputSpeed_Braking",
                                     ElectricalBrakingChecksResult.MotorBrakingLoadPoint.X,
                                     ElectricalBrakingChecksResult.Ok_GearboxMaxInputSpeed,
                                     GearBoxData?.MaxInputSpeed.Value,
                                     UnitGroupId.MechanicalRotationalSpeed,
                                     FormatHelper.GetCurrentCulture());
        }

        /// <summary>
        /// Passes two speed/status pairs: the combined maximum input load speed with the adapter's
        /// speed status, and the braking load-point speed with the adapter's braking-ramp status.
        /// The limit is the combined maximum input speed.
        /// </summary>
        private void AddGearBoxUtilizationRowForInputSpeedAdapter(DataRowList<UtilizationDataRow> result)
        {
            InsertUtilizationDataRowWithCheck(result, "Sizer_ID_InputSpeed_Adapter",
              CombinedResults?.CombinedMaxInputLoadSpeed, DimStatusAdapter?.Ok_Adapter_Speed_Max,
              ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X, DimStatusAdapter?.Ok_Adapter_Speed_Max_BrakingRamp,
              CombinedResults?.CombinedMaxInputSpeed, UnitGroupId.MechanicalRotationalSpeed, FormatHelper.GetCurrentCulture());
        }

        /// <summary>
        /// The same Required/Available header as the motor utilization table. It is translated on
        /// every call.
        /// </summary>
        private UtilizationDataRow GetGearBoxUtilizationDataHeaderRow()
        {
            return new UtilizationDataRow
            {
                Name = string.Empty,
                ActualValue = FormatHelper.GetTranslatedText("ID_Printing_Header_Required"),
                LimitValue = FormatHelper.GetTranslatedText("ID_Printing_Header_Available"),
                Unit = string.Empty
            };
        }

        /// <summary>
        /// Returns a zero-based movement index and a movement name for the brake check.
        /// CollectMechanicalBrakeUtilization uses them to extend its header.
        /// </summary>
        private Tuple<int, string> GetMotionProfileMovementIdentifiers()
        {
            return MotionProfileMovementIdentifiersProvider.GetMotionProfileMovementIdentifiersForBrakingDetails(BrakingDetails, this.Axis);
        }

        /// <summary>
        /// Builds the chart visual that RenderToByteArray renders. It returns null when there is no
        /// details result or when a NullReferenceException occurs. The creator is constructed
        /// before the null check, and 700 and 350 are passed to CreateMotorChart as its size
        /// arguments.
        /// </summary>
        private object CreateChartControl()
        {
            try
            {
                var graphCreator = new MotorSpeedCurveCreator();
                if (GearedMotorDetailsResult == null)
                    return null;

                return graphCreator.CreateMotorChart(GearedMotorDetailsResult, 700d, 350d);
            }
            catch (NullReferenceException exception)
            {
                Logger?.Warning(exception, "NullReferenceException occured in printing");
                return null;
            }
        }

        /// <summary>
        /// Wraps the subscript in sub tags after the symbol: ("J", "Load") gives
        /// "J&lt;sub&gt;Load&lt;/sub&gt;".
        /// </summary>
        protected static string BuildSymbol(string symbol, string subscript)
        {
            return symbol + "<sub>" + subscript + "</sub>";
        }

        private void InsertUtilizationDataRow(DataRowList<UtilizationDataRow> result, string labelId,
                                               double? valueToShow, ValidationResult? statusIconToShow,
                                               double? limitValue, Siemens.Sizer.UnitHandling.Ids.UnitGroupId unitGroup, CultureInfo culture)
        {
            // Value and limit share one unit group, and the Unit column shows that group's default
            // unit text. A null status renders the Ok icon.
            result.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText(labelId),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(valueToShow, unitGroup)),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(limitValue, unitGroup)),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(unitGroup)),
                StatusIcon = RenderToByteArray(() => StatusIconGenerate(statusIconToShow ?? ValidationResult.Ok), 96)
            });
        }

        /// <summary>
        /// Builds a row from two value/status pairs. If the helper finds an available value, the
        /// row shows the chosen value and status against the limit; otherwise it fills the row with
        /// not-available text.
        /// </summary>
        private void InsertUtilizationDataRowWithCheck(DataRowList<UtilizationDataRow> result, string labelId,
                                                       double? valueOne, ValidationResult? okValueOne,
                                                       double? valueTwo, ValidationResult? okValueTwo,
                                                       SZDouble? limitValue, Siemens.Sizer.UnitHandling.Ids.UnitGroupId unitGroup,
                                                       CultureInfo culture)
        {
            // Translated once and reused for the three value columns of the fallback row.
            var notAvailable = FormatHelper.GetTranslatedText("ID_NotAvailable");

            // The helper returns whether any value is available, the value to show and the status
            // whose icon the row shows.
            var (calcAvailable, calcValToShow, statusIconToShow) = ExamineAvailableMaxOfTwoValues2Show(valueOne, okValueOne, valueTwo, okValueTwo);
            if (calcAvailable)
            {
                result.DataRows.Add(new UtilizationDataRow
                {
                    Name = FormatHelper.GetTranslatedText(labelId),
                    ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(calcValToShow, unitGroup)),
                    LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(limitValue, unitGroup)),
                    Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(unitGroup)),
                    StatusIcon = RenderToByteArray(() => StatusIconGenerate(statusIconToShow), 96)
                });
            }
            else
            {
                // Uses the four-argument constructor: the translated label, then the not-available
                // text three times.
                result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText(labelId), notAvailable, notAvailable, notAvailable));
            }
        }
    }
}
