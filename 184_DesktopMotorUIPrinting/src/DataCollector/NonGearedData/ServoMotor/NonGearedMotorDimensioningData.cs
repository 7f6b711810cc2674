/*
 * Builds the printable dimensioning tables and the speed chart for a non-geared servo motor from
 * the motor details result held by the base class. Every Collect method first takes the default
 * table from a freshly built EmptyDimensioningData. It returns that default unchanged when the
 * needed sub-results are missing. Otherwise it adds rows of translated labels, formatted values
 * with units, and status icons. The icons and images are turned into bytes by the injected
 * RenderToByteArray delegate. The gearbox and braking resistor sections always return their
 * defaults, and the mechanical brake section is also gated by a feature toggle and the axis brake
 * requirement.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.XamlImageHelper;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Helpers;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.Infrastructure.Factories;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Desktop.Motor.UI.Printing.ProxyClasses;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel.Enums;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainModel;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;

using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;
using OperationPoint = Desktop.Common.Infrastructure.Commons.Printing.OperationPoint;
namespace Desktop.Motor.UI.Printing.DataCollector.NonGearedData.ServoMotor
{
    public class NonGearedMotorDimensioningData : NonGearedMotorDataInitializer, IDimensioningData
    {
        #region properties and fields
        /// <summary>
        /// Injected toggle state, read only by CollectMechanicalBrakeUtilization: when
        /// DynamicBrakeCheck4ServoMotor is off, the brake section stays at its empty default.
        /// </summary>
        public IFeatureToggleState FeatureToggleState { get; }

        /// <summary>
        /// Created once per instance by the factory. It supplies the default unit text for a unit
        /// group, which fills the Unit column of the motor utilization rows.
        /// </summary>
        IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();

        /// <summary>
        /// Turns a UI object into bytes for printing. It receives a factory rather than the object,
        /// so the object is only built when the delegate calls it. The double argument is 96 for
        /// every icon and legend symbol in this class and 192 for the chart.
        /// </summary>
        Func<Func<object>, double, byte[]> RenderToByteArray { get; }
        #endregion

        /// <summary>
        /// Most dependencies go straight to the base initializer, which exposes MotorDetailsResult,
        /// Axis, Motor, FormatHelper and Logger to this class. Only the toggle state and the render
        /// delegate are kept here.
        /// </summary>
        public NonGearedMotorDimensioningData(IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> getMotorDetails, IConfigurationResultsProviderFactory configResultsProviderFactory, ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IFormatHelper formatHelper, ISizerLogging logger, IFeatureToggleState featureToggleState, IReadOnlyAxis axis, Func<Func<object>, double, byte[]> renderToByteArray, IConfigInputBuilderFactory configInputBuilderFactory, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) : base(getMotorDetails, configResultsProviderFactory, loadDataProviderFactory, formatHelper, logger, axis, configInputBuilderFactory, auxiliaryInterfacesFactory)
        {
            this.FeatureToggleState = featureToggleState;
            this.RenderToByteArray = renderToByteArray;
        }

        /// <summary>
        /// Maps the validation result to a calculation result type and then to an icon Image.
        /// Because it builds a UI element, callers wrap it in a lambda and hand it to
        /// RenderToByteArray instead of calling it directly.
        /// </summary>
        Image StatusIconGenerate(ValidationResult result)
        {
            return FormatHelper.GetIcon(FormatHelper.ValidResult2CalcResType(result));
        }

        /// <summary>
        /// This and the following properties re-read MotorDetailsResult on every access and use
        /// null propagation, so each yields null as soon as any link in its chain is missing.
        /// </summary>
        MotorCompleteDimensioningData CompleteDimensioningData => MotorDetailsResult?.CompleteDimensioningData;

        MotorDimensioningStatus DimensioningStatus => CompleteDimensioningData?.DimensioningStatus;

        /// <summary>
        /// Reaches the same object as CompleteDimensioningData.DimensioningResults; it is null when
        /// the details result or the complete data is null.
        /// </summary>
        RotaryMotorDimensioningResults ConnectedMotorDimResults => MotorDetailsResult?.CompleteDimensioningData?.DimensioningResults;

        /// <summary>
        /// Null when no electrical braking checks exist. The max-torque logic then falls back to
        /// the motoring values alone.
        /// </summary>
        ElectricalBrakingChecksResult ElectricalBrakingChecksResult => CompleteDimensioningData?.ElectricalBrakingChecksResult;

        /// <summary>
        /// Braking details of the mechanical brake check, passed to the motion profile identifier
        /// lookup; null if any step of the chain is missing.
        /// </summary>
        Shared.Motor.DomainModel.MechanicalBrake.BrakingDetails BrakingDetails => CompleteDimensioningData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckResult?.BrakingDetails;

        /// <summary>
        /// Each access constructs a new instance, so every Collect call starts from its own default
        /// table rather than a shared one.
        /// </summary>
        EmptyDimensioningData EmptyData => new EmptyDimensioningData(FormatHelper);

        /// <summary>
        /// Produces a header row plus three operation point rows: thermal load point, peak load
        /// point and the max-torque-relevant point. When the dimensioning status or the results are
        /// missing, only the header text is set on the default table.
        /// </summary>
        public DataRowList<OperationPoint> CollectOperationPoints()
        {
            var operationPoints = EmptyData.CollectOperationPoints();

            operationPoints.HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ImportantMotorOperationsPoints_motorGearboxCombination");

            // Both guards are needed because the rows below dereference
            // DimensioningStatus.LoadMotor and the connected motor results without further checks.
            if (DimensioningStatus == null || ConnectedMotorDimResults == null) { return operationPoints; }

            // Weighs the motoring max-torque utilization with its status against the electrical
            // braking max-torque utilization with its status. Only the combined Result is used
            // here, as the status icon of the max-torque row.
            var maxMechTorqueUtilization = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
                ConnectedMotorDimResults.UtilizationOfMaxPossibleTorque,
                DimensioningStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Utilization ?? ValidationResult.Unknown,
                ElectricalBrakingChecksResult?.MotorMaxElectricalTorqueUtilization,
                ElectricalBrakingChecksResult?.Ok_MotorMaxElectricalTorqueAtSpeed ?? ValidationResult.Unknown,
                100,
                UnitGroupId.CatPercentage);
            // Captured into a local so the lambda passed to RenderToByteArray below uses the value
            // fixed here.
            var okMaxMechTorqueValue = maxMechTorqueUtilization.Result;

            // These variables have to be created here as lazy evaluation in lambda expressions here within ui text binding(s) cause problems with numbers - they are named likely as the actual nominal operation point names
            var LPN_speed = new NumericOutputValue(ConnectedMotorDimResults.ThermalLoadPoint?.X, UnitGroupId.CatRotarySpeed, "");
            var LPN_utilitization = new NumericOutputValue(ConnectedMotorDimResults.ThermalUtilization, UnitGroupId.CatPercentage, "");
            var LPN_requiredTorque = new NumericOutputValue(ConnectedMotorDimResults.ThermalLoadPoint?.Y, UnitGroupId.CatRotaryForce, "");
            var LPN_availableTorque = new NumericOutputValue(ConnectedMotorDimResults.AvailableThermalTorque, UnitGroupId.CatRotaryForce, "");
            var OP_speed = new NumericOutputValue(ConnectedMotorDimResults.PeakLoadPoint?.X, UnitGroupId.CatRotarySpeed, "");
            var OP_utilization = new NumericOutputValue(ConnectedMotorDimResults.UtilizationAtPeakLoadPoint, UnitGroupId.CatPercentage, "");
            var OP_requiredTorque = new NumericOutputValue(ConnectedMotorDimResults.PeakLoadPoint?.Y, UnitGroupId.CatRotaryForce, "");
            var OP_availableTorque = new NumericOutputValue(ConnectedMotorDimResults.AvailablePeakLoad, UnitGroupId.CatRotaryForce, "");
            // The max-torque row starts from the motoring side: the speed at max possible torque,
            // its utilization, the required torque and the available torque.
            var MT_speed = new NumericOutputValue(ConnectedMotorDimResults.SpeedAtMaxPossibleTorque, UnitGroupId.CatRotarySpeed, "");
            var MT_utilization = new NumericOutputValue(ConnectedMotorDimResults.UtilizationOfMaxPossibleTorque, UnitGroupId.CatPercentage, "");
            var MT_requiredTorque = new NumericOutputValue(ConnectedMotorDimResults.MaxPossibleTorque, UnitGroupId.CatRotaryForce, "");
            var MT_availableTorque = new NumericOutputValue(ConnectedMotorDimResults.AvailabeMaxPossibleTorque, UnitGroupId.CatRotaryForce, "");

            // Switches the max-torque row to the braking load point only when both utilizations
            // have values and the braking one is greater. For example, lu = 80 and bu = 95 make
            // the row show 95 % at the braking point's speed and torque. If lu = 95 and bu = 80,
            // or either is null, the motoring values stay. The available torque is never replaced.
            if (ConnectedMotorDimResults.UtilizationOfMaxPossibleTorque is double lu && ElectricalBrakingChecksResult?.MotorMaxElectricalTorqueUtilization is double bu && bu.IsGreater(lu))
            {
                MT_speed = new NumericOutputValue(ElectricalBrakingChecksResult.MotorBrakingLoadPoint.X, UnitGroupId.CatRotarySpeed, "");
                MT_utilization = new NumericOutputValue(bu, UnitGroupId.CatPercentage, "");
                MT_requiredTorque = new NumericOutputValue(ElectricalBrakingChecksResult.MotorBrakingLoadPoint.Y, UnitGroupId.CatRotaryForce, "");
            }

            // Rows are added in print order. The legend symbols are rendered through the current
            // thread's dispatcher with Invoke, which returns the rendered bytes to the
            // initializer. Only the thermal load point and max-torque rows get a status icon; the
            // peak load point row has State null.
            operationPoints.DataRows.AddRange(
                new List<OperationPoint>
                {
                    new OperationPoint
                    {
                        // The first row acts as the column header. Its labels are literal strings,
                        // not translated texts, and it has no legend, name or state.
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
                        LegendSymbol = System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() => RenderToByteArray(() => XamlImageHelper.GetImageObject(@"Siemens.Sizer.Desktop.Common.UI\Controls.CurveSymbolRedCross4Print.xaml"), 96)),
                        Name = FormatHelper.GetTranslatedText("ID_ThermalLoadPoint"),
                        State = RenderToByteArray(() => StatusIconGenerate(DimensioningStatus.LoadMotor?.Ok_Mot_thermal_Utilization ?? ValidationResult.Unknown), 96),
                        Speed = FormatHelper.FormatValueUnit(LPN_speed),
                        AvailableTorque = FormatHelper.FormatValueUnit(LPN_availableTorque),
                        RequiredTorque = FormatHelper.FormatValueUnit(LPN_requiredTorque),
                        Utilization = FormatHelper.FormatValueUnit(LPN_utilitization)
                    },
                    new OperationPoint
                    {
                        LegendSymbol = System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() => RenderToByteArray(() => XamlImageHelper.GetImageObject(@"Siemens.Sizer.Desktop.Common.UI\Controls.CurveSymbolBlackPoint4Print.xaml"), 96)),
                        Name = FormatHelper.GetTranslatedText("ID_PeakLoadPoint"),
                        State = null,
                        Speed = FormatHelper.FormatValueUnit(OP_speed),
                        AvailableTorque = FormatHelper.FormatValueUnit(OP_availableTorque),
                        RequiredTorque = FormatHelper.FormatValueUnit(OP_requiredTorque),
                        Utilization = FormatHelper.FormatValueUnit(OP_utilization)
                    },
                    new OperationPoint
                    {
                        LegendSymbol = null,
                        Name = FormatHelper.GetTranslatedText("ID_MaxTorqueRelevantPoint"),
                        State = RenderToByteArray(() => StatusIconGenerate(okMaxMechTorqueValue), 96),
                        Speed = FormatHelper.FormatValueUnit(MT_speed),
                        AvailableTorque = FormatHelper.FormatValueUnit(MT_availableTorque),
                        RequiredTorque = FormatHelper.FormatValueUnit(MT_requiredTorque),
                        Utilization = FormatHelper.FormatValueUnit(MT_utilization)
                    }
                });

            // The table is returned with the default header text replaced and the rows appended
            // after any defaults.
            return operationPoints;
        }

        /// <summary>
        /// Fills the motor utilization table with an optional overload row, a max mechanical torque
        /// row and a max speed row. Each row has an actual value, a limit, a unit and a status
        /// icon.
        /// </summary>
        public DataRowList<UtilizationDataRow> CollectMotorUtilization()
        {
            var motorUtil = EmptyData.CollectMotorUtilization();

            // The three guards cover every object the rows below dereference. The rows need
            // DimensioningStatus, CompleteDimensioningData for AdjustedData, and the connected
            // results.
            if (DimensioningStatus == null) return motorUtil;
            if (CompleteDimensioningData == null) { return motorUtil; }
            if (ConnectedMotorDimResults == null) { return motorUtil; }

            // Replaces the default row list entirely, so rows from the empty template are dropped,
            // unlike in the other Collect methods, which append.
            motorUtil.DataRows = new List<UtilizationDataRow>();

            // Column header row. Required is placed in the actual column and Available in the
            // limit column.
            motorUtil.DataRows.Add(new UtilizationDataRow { Name = string.Empty, ActualValue = FormatHelper.GetTranslatedText("ID_Printing_Header_Required"), LimitValue = FormatHelper.GetTranslatedText("ID_Printing_Header_Available"), Unit = string.Empty });

            // Show 'OverloadUtilization' value only when there is a meaningful value
            var statusOverloadUtilization = DimensioningStatus.LoadMotor?.Ok_Mot_Overload_Utilization ?? ValidationResult.Unknown;
            // Both Unknown and Irrelevant hide the overload row. A missing LoadMotor also yields
            // Unknown and hides it.
            if (statusOverloadUtilization != ValidationResult.Unknown && statusOverloadUtilization != ValidationResult.Irrelevant)
            {
                // The actual value is formatted against the limit argument 120. The limit column
                // shows the overload error limit, and both are in percent.
                motorUtil.DataRows.Add(new UtilizationDataRow { Name = FormatHelper.GetTranslatedText("Sizer_ID_OverloadUtilization_Firmware"), StatusIcon = RenderToByteArray(() => StatusIconGenerate(statusOverloadUtilization), 96), ActualValue = FormatHelper.FormatValueUpToMaxLimit(ConnectedMotorDimResults.OverloadResults?.OverloadUtilization, 120, UnitGroupId.CatPercentage), LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(ConnectedMotorDimResults.OverloadResults?.OverloadUtilizationErrorLimit, UnitGroupId.CatPercentage)), Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.CatPercentage)) });
            }

            // Combines the motoring max load torque and its status with the braking load point
            // torque and its status. AdjustedData's max torque is passed as the fifth argument.
            // The helper returns the actual and limit as strings plus a combined validation
            // result.
            var maxMechTorqueUtilization = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
                ConnectedMotorDimResults.MaxLoadTorque,
                DimensioningStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Mechanic ?? ValidationResult.Unknown,
                ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y,
                ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalTorque,
                CompleteDimensioningData.AdjustedData?.MaxTorque?.Value,
                UnitGroupId.CatRotaryForce);
            var maxMechTorqueActual = maxMechTorqueUtilization.ActualValue;
            var maxMechTorqueLimit = maxMechTorqueUtilization.LimitValue;
            var okMaxMechTorqueValue = maxMechTorqueUtilization.Result;
            // Parses the helper's strings back to numbers with the invariant culture so they can
            // be reformatted with units. A null, empty or unparseable string becomes 0. For
            // example, "12.5" prints as 12.5, while a missing value prints as 0 rather than blank.
            var maxMechTorqueActualValue = double.TryParse(maxMechTorqueActual, NumberStyles.Any, CultureInfo.InvariantCulture, out var dOut1) ? dOut1 : 0d;
            var maxMechTorqueLimitValue = double.TryParse(maxMechTorqueLimit, NumberStyles.Any, CultureInfo.InvariantCulture, out var dOut2) ? dOut2 : 0d;
            // Max mechanical torque row, built from the parsed actual and limit values and the
            // combined status, with the rotary force unit group's default unit text.
            motorUtil.DataRows.Add(new UtilizationDataRow { Name = FormatHelper.GetTranslatedText("ID_MaxMechanicalTorque"), StatusIcon = RenderToByteArray(() => StatusIconGenerate(okMaxMechTorqueValue), 96), ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxMechTorqueActualValue, UnitGroupId.CatRotaryForce)), LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxMechTorqueLimitValue, UnitGroupId.CatRotaryForce)), Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.CatRotaryForce)) });

            // Same pattern as the torque check, applied to max load speed with the workload
            // max-speed status, the braking values, and AdjustedData's max speed with the rotary
            // speed unit group.
            var maxMechSpeedUtilization = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
                ConnectedMotorDimResults.MaxLoadSpeed,
                DimensioningStatus.LoadMotor?.Ok_Mot_WorkSpeed_Max ?? ValidationResult.Unknown,
                ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y,
                ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalSpeed,
                CompleteDimensioningData.AdjustedData?.MaxSpeedWithVpm.Value,
                UnitGroupId.CatRotarySpeed);
            var maxMechSpeedActual = maxMechSpeedUtilization.ActualValue;
            var maxMechSpeedLimit = maxMechSpeedUtilization.LimitValue;
            var okMaxSpeedValue = maxMechSpeedUtilization.Result;
            // The same parsing fallback applies: an unparseable actual or limit string prints as 0
            // in the speed row.
            var maxMechSpeedActualValue = double.TryParse(maxMechSpeedActual, NumberStyles.Any, CultureInfo.InvariantCulture, out var dOutMax1) ? dOutMax1 : 0d;
            var maxMechSpeedLimitValue = double.TryParse(maxMechSpeedLimit, NumberStyles.Any, CultureInfo.InvariantCulture, out var dOutMax2) ? dOutMax2 : 0d;
            // The max speed row mirrors the torque row but uses the rotary speed unit group for
            // values and unit text.
            motorUtil.DataRows.Add(new UtilizationDataRow { Name = FormatHelper.GetTranslatedText("ID_MaxSpeed"), StatusIcon = RenderToByteArray(() => StatusIconGenerate(okMaxSpeedValue), 96), ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxMechSpeedActualValue, UnitGroupId.CatRotarySpeed)), LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxMechSpeedLimitValue, UnitGroupId.CatRotarySpeed)), Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.CatRotarySpeed)) });

            return motorUtil;
        }

        /// <summary>
        /// Always the empty default; no gearbox data is added here.
        /// </summary>
        public DataRowList<UtilizationDataRow> CollectGearBoxUtilization()
        {
            return EmptyData.CollectGearBoxUtilization();
        }

        /// <summary>
        /// Returns the default table unless four conditions hold: complete data exists, the axis
        /// motor's servo specifications require a brake, brake catalog data exists, and the dynamic
        /// brake check toggle is on. Only then are the header and rows added.
        /// </summary>
        public DataRowList<UtilizationDataRow> CollectMechanicalBrakeUtilization()
        {
            var motorMechBrakeUtilization = EmptyData.CollectMechanicalBrakeUtilization();

            if (CompleteDimensioningData == null) { return motorMechBrakeUtilization; }

            // The comparison is with != Yes, so a null anywhere in the axis, motor or
            // specification chain also returns the default table.
            if (this.Axis?.GetMotor()?.GetMotorDimensioningSpecifications(ControlMode.Servo)?.BrakeRequired != BrakeRequired.Yes) { return motorMechBrakeUtilization; }

            var brakingResistorData = CompleteDimensioningData.MechanicalBrakeDimensioningData;
            if (brakingResistorData?.MechanicalBrakeCatalogData == null) { return motorMechBrakeUtilization; }

            if (!FeatureToggleState.DynamicBrakeCheck4ServoMotor) { return motorMechBrakeUtilization; }

            // Re-reads the brake requirement through a service input reader built from the axis
            // and motor. That flag, together with whether the motion profile and mechanics are
            // specified, drives the braking energy row and the choice of rows further down.
            var readOnlyAxis = new ServiceInputReaderFromAdapter(this.Axis, this.Motor);
            var isBrakeRequired = readOnlyAxis.ReadDimensioningSpecifications().BrakeRequired == BrakeRequired.Yes;
            var motionProfileAndMechanicsSpecified = this.Axis.GetLoadAdapter().AreMotionProfileAndMechanicsSpecified();
            var motionProfileMovementIdentifiers = GetMotionProfileMovementIdentifiers();

            motorMechBrakeUtilization.HeaderText = FormatHelper.GetTranslatedText("ID_MechanicalBrakeSuitability");
            // The lifted comparison is false when the tuple is null, so the header then stays
            // without a move reference. With Item1 = 2 and Item2 "Lift", the translated template
            // receives 3 and gets ": Lift" appended, all wrapped in parentheses after the header.
            if (motionProfileMovementIdentifiers?.Item1 >= 0)
            {
                var criticalIdText = FormatHelper.GetTranslatedText("ID_Brake_CriticalMoveNumber_With_Move_Prefix");
                // The move index is shifted by one before it is inserted, so the printed move
                // number is one-based. A null template is replaced by an empty string so the
                // format call still succeeds.
                criticalIdText = string.Format(criticalIdText ?? string.Empty, motionProfileMovementIdentifiers.Item1 + 1);
                if (!string.IsNullOrEmpty(motionProfileMovementIdentifiers.Item2))
                {
                    criticalIdText += $": {motionProfileMovementIdentifiers.Item2}";
                }
                motorMechBrakeUtilization.HeaderText += $" ({criticalIdText}) ";
            }
            // Column header row with the translated Actual and Limit labels.
            motorMechBrakeUtilization.DataRows.Add(new UtilizationDataRow { Name = string.Empty, ActualValue = FormatHelper.GetTranslatedText("ID_Actual"), LimitValue = FormatHelper.GetTranslatedText("ID_Limit"), Unit = string.Empty });

            // Returns the braking energy status icon bytes, limit text and actual text in one
            // call. The call sits outside the try block, so a NullReferenceException thrown there
            // is not caught below.
            var (stateBrakingEnergy, brakingEnergyLimitText, brakingEnergyActualText) = MotorDataCollectorHelper.BrakingEnergyData(FormatHelper, UnitGlobalization, 96, RenderToByteArray, brakingResistorData, motionProfileAndMechanicsSpecified, isBrakeRequired);
            // Only NullReferenceException is caught. Rows added before the failure stay in the
            // table, so a partially filled section can be printed.
            try
            {
                // The rotor speed limit is shown, and its status icon drawn, only when this limit
                // is positive. Otherwise both rotor speed rows leave the limit column blank and
                // show no icon.
                var checkMaximumRotorSpeed = brakingResistorData.MechanicalBrakeCheckLimits.MaximumRotorSpeedLimit.Value > 0;

                var torqueAtRotorGravPullActual = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult.GravitationalTorque, UnitGroupId.CatRotaryForce);
                var torqueAtRotorGravPullLimit = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckLimits.GravitationalTorqueLimit, UnitGroupId.CatRotaryForce);
                var safetyFactorMotorStallActual = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult?.SafetyFactorMotor, UnitGroupId.CatFactor);
                var safetyFactorMaxStaticActual = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult?.SafetyFactorLoad, UnitGroupId.CatFactor);
                var rotorSpeedAtBrakeDelayActual = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult.BrakingDetails.RotorSpeedAtStartOfBrakeDelay, UnitGroupId.CatRotarySpeed);
                var rotorSpeedAtBrakeDelayLimit = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckLimits.MaximumRotorSpeedLimit, UnitGroupId.CatRotarySpeed);
                var brakeDelayActual = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult.BrakingDetails.DelayUntilBrakeApplication, UnitGroupId.CatTime);
                var rotorSpeedAtBrakeActivationActual = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult.BrakingDetails.RotorSpeedAtActivation, UnitGroupId.CatRotarySpeed);
                // Both rotor speed rows compare against the same maximum rotor speed limit.
                var rotorSpeedAtBrakeActivationLimit = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckLimits.MaximumRotorSpeedLimit, UnitGroupId.CatRotarySpeed);

                // True only when the mechanical system model type is Undefined. It selects the
                // metric acceleration unit group for the payload deceleration and suppresses the
                // gravitational torque row below. Any other model type uses the standard
                // acceleration unit group.
                var isHydraulicBrake = brakingResistorData.MechanicalBrakeCheckResult?.BrakingDetails?.MechanicalSystemModelType == ModelType.Undefined;
                var decelerationUnit = isHydraulicBrake ? UnitGroupId.CatMotionAccelMetric : UnitGroupId.CatMotionAccelStandard;
                var decelerationOfPayloadActual = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult.BrakingDetails.PayloadDeceleration, decelerationUnit);
                var brakingStatus = brakingResistorData.MechanicalBrakeCheckStatus;
                var stoppingDurationActual = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult.BrakingDetails.StoppingDuration, UnitGroupId.CatTime);

                // The gravitational torque row needs a specified motion profile and mechanics and
                // a defined model type.
                if (motionProfileAndMechanicsSpecified && !isHydraulicBrake)
                {
                    motorMechBrakeUtilization.DataRows.Add(new UtilizationDataRow { Name = FormatHelper.GetTranslatedText("ID_Printing_MechanicalBrakeUtilization_TorqueAtRotorGravPull"), ActualValue = FormatHelper.FormatValueUnit(torqueAtRotorGravPullActual), LimitValue = FormatHelper.FormatValueUnit(torqueAtRotorGravPullLimit), Unit = string.Empty, StatusIcon = RenderToByteArray(() => StatusIconGenerate(brakingResistorData.MechanicalBrakeCheckStatus?.Ok_GravitationalTorque ?? ValidationResult.Unknown), 96) });
                }

                // The braking energy row and the motor stall safety factor row are always added
                // once the section is shown. The stall factor row has no limit and no icon.
                motorMechBrakeUtilization.DataRows.Add(new UtilizationDataRow { Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_BrakingEnergy"), ActualValue = brakingEnergyActualText, LimitValue = brakingEnergyLimitText, Unit = string.Empty, StatusIcon = stateBrakingEnergy });
                motorMechBrakeUtilization.DataRows.Add(new UtilizationDataRow { Name = FormatHelper.GetTranslatedText("Sizer_ID_Printing_MechBrake_SafetyFactorMotorStall"), ActualValue = FormatHelper.FormatValueUnit(safetyFactorMotorStallActual), LimitValue = string.Empty, Unit = string.Empty, StatusIcon = null });
                // The remaining rows describe the braking sequence and appear only when the motion
                // profile and mechanics are specified. Only the two rotor speed rows, under the
                // positive-limit rule, and the payload deceleration row carry status icons.
                if (motionProfileAndMechanicsSpecified)
                {
                    motorMechBrakeUtilization.DataRows.Add(new UtilizationDataRow { Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_SafetyFactorMaxStatic"), ActualValue = FormatHelper.FormatValueUnit(safetyFactorMaxStaticActual), LimitValue = string.Empty, Unit = string.Empty, StatusIcon = null });
                    motorMechBrakeUtilization.DataRows.Add(new UtilizationDataRow { Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_RotorSpeedAtBrakeDelay"), ActualValue = FormatHelper.FormatValueUnit(rotorSpeedAtBrakeDelayActual), LimitValue = checkMaximumRotorSpeed ? FormatHelper.FormatValueUnit(rotorSpeedAtBrakeDelayLimit) : string.Empty, Unit = string.Empty, StatusIcon = checkMaximumRotorSpeed ? RenderToByteArray(() => StatusIconGenerate(brakingResistorData.MechanicalBrakeCheckStatus?.Ok_RotorSpeedAtBrakeDelay ?? ValidationResult.Unknown), 96) : null });
                    motorMechBrakeUtilization.DataRows.Add(new UtilizationDataRow { Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_BrakeDelay"), ActualValue = FormatHelper.FormatValueUnit(brakeDelayActual), LimitValue = string.Empty, Unit = string.Empty, StatusIcon = null });
                    motorMechBrakeUtilization.DataRows.Add(new UtilizationDataRow { Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_RotorSpeedAtBrakeActivation"), ActualValue = FormatHelper.FormatValueUnit(rotorSpeedAtBrakeActivationActual), LimitValue = checkMaximumRotorSpeed ? FormatHelper.FormatValueUnit(rotorSpeedAtBrakeActivationLimit) : string.Empty, Unit = string.Empty, StatusIcon = checkMaximumRotorSpeed ? RenderToByteArray(() => StatusIconGenerate(brakingResistorData.MechanicalBrakeCheckStatus?.Ok_RotorSpeedAtBrakeActivation ?? ValidationResult.Unknown), 96) : null });
                    motorMechBrakeUtilization.DataRows.Add(new UtilizationDataRow { Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_DecelerationOfPayload"), ActualValue = FormatHelper.FormatValueUnit(decelerationOfPayloadActual), LimitValue = string.Empty, Unit = string.Empty, StatusIcon = RenderToByteArray(() => StatusIconGenerate(brakingStatus?.Ok_DecelerationOfPayload ?? ValidationResult.Unknown), 96) });
                    motorMechBrakeUtilization.DataRows.Add(new UtilizationDataRow { Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_StoppingDuration"), ActualValue = FormatHelper.FormatValueUnit(stoppingDurationActual), LimitValue = string.Empty, Unit = string.Empty, StatusIcon = null });
                }
            }
            catch (NullReferenceException e)
            {
                // The exception is logged as a warning and swallowed, so printing continues with
                // whatever rows were added.
                Logger?.Warning(e, "NullReferenceException occured in printing");
            }


            return motorMechBrakeUtilization;
        }

        /// <summary>
        /// Adds external and internal moment of inertia, both forced to the standard mass moment of
        /// inertia unit, plus the inertia ratio as a factor. Without complete data the default
        /// table is returned.
        /// </summary>
        public DataRowList<ParameterRow> CollectMotorInertia()
        {
            var motorInertiaData = EmptyData.CollectMotorInertia();
            if (CompleteDimensioningData == null) { return motorInertiaData; }
            var motorInertia = new MotorInertiaData(CompleteDimensioningData);

            motorInertiaData.DataRows.AddRange(
                new List<ParameterRow>
                {
                    new ParameterRow { Symbol = FormatHelper.GetTranslatedText("ID_Printing_MomentOfInertia_External_Symbol"), Name = FormatHelper.GetTranslatedText("ID_MomentOfInertia_External"), Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorInertia.LoadInertia, UnitGroupId.CatMomentOfInertia, fallbackText: null, unitId: UnitId.PhysicalQuantMassMomentOfInertiaStandard)) },
                    new ParameterRow { Symbol = FormatHelper.GetTranslatedText("ID_Printing_MomentOfInertia_Internal_Symbol"), Name = FormatHelper.GetTranslatedText("ID_MomentOfInertia_Internal"), Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorInertia.SumOfMotorInertia, UnitGroupId.CatMomentOfInertia, fallbackText: null, unitId: UnitId.PhysicalQuantMassMomentOfInertiaStandard)) },
                    new ParameterRow { Symbol = FormatHelper.GetTranslatedText("ID_Printing_InertiaRatio_Symbol"), Name = FormatHelper.GetTranslatedText("ID_Printing_InertiaRatio"), Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorInertia.InertiaRatio, UnitGroupId.CatFactor)) }
                });

            return motorInertiaData;
        }

        /// <summary>
        /// Adds the field weakening factor and the maximum operating frequency read from the work
        /// speed wrapper. Without complete data the default table is returned.
        /// </summary>
        public DataRowList<ParameterRow> CollectMotorSpeed()
        {
            var motorSpeedData = EmptyData.CollectMotorSpeed();
            if (CompleteDimensioningData == null) { return motorSpeedData; }
            var workSpeed = new MotorWorkSpeedData(CompleteDimensioningData);

            motorSpeedData.DataRows.AddRange(
                new List<ParameterRow>
                {
                    new ParameterRow { Name = FormatHelper.GetTranslatedText("ID_FieldWeakeningFactor"), Value = FormatHelper.FormatValueUnit(new NumericOutputValue(workSpeed.FieldWeakeningFactor, UnitGroupId.CatFactor)) },
                    new ParameterRow { Name = FormatHelper.GetTranslatedText("ID_MaximumOperatingFrequency"), Value = FormatHelper.FormatValueUnit(new NumericOutputValue(workSpeed.MaxWorkSpeedFrequency, UnitGroupId.CatFrequency)) }
                });

            return motorSpeedData;
        }

        /// <summary>
        /// Adds RMS, max, max regenerative and stall currents. Without complete data the default
        /// table is returned.
        /// </summary>
        public DataRowList<ParameterRow> CollectMotorCurrents()
        {
            var motorCurrentsData = EmptyData.CollectMotorCurrents();
            if (CompleteDimensioningData == null) { return motorCurrentsData; }
            var currentsData = new MotorCurrentsData(CompleteDimensioningData);

            // The max current row shows the larger of motoring and regenerative max current when
            // both exist, and otherwise the motoring value alone. For example, 8.2 and 9.1 give
            // 9.1. With a null regenerative value it gives 8.2. With a null motoring value it
            // gives null even if the regenerative value is 9.1.
            var maxMotorCurrent = (currentsData.MaxCurrent is double loadMaxCurrent && currentsData.MaxRegenerativeCurrent is double generativeMaxCurrent)
                ? Math.Max(loadMaxCurrent, generativeMaxCurrent)
                : currentsData.MaxCurrent;

            motorCurrentsData.DataRows.AddRange(
                new List<ParameterRow>
                {
                    new ParameterRow { Name = FormatHelper.GetTranslatedText("ID_RMSCurrent"), Value = FormatHelper.FormatValueUnit(new NumericOutputValue(currentsData.RmsCurrent, UnitGroupId.CatElectricCurrent)) },
                    new ParameterRow { Name = FormatHelper.GetTranslatedText("ID_MaxCurrent"), Value = FormatHelper.FormatValueUnit(new NumericOutputValue(maxMotorCurrent, UnitGroupId.CatElectricCurrent)) },
                    new ParameterRow { Name = FormatHelper.GetTranslatedText("ID_MaxRegenerativeCurrent"), Value = FormatHelper.FormatValueUnit(new NumericOutputValue(currentsData.MaxRegenerativeCurrent, UnitGroupId.CatElectricCurrent)) },
                    new ParameterRow { Name = FormatHelper.GetTranslatedText("ID_StallCurrent"), Value = FormatHelper.FormatValueUnit(new NumericOutputValue(currentsData.StallCurrent, UnitGroupId.CatElectricCurrent)) },
                });

            return motorCurrentsData;
        }

        /// <summary>
        /// Always the empty default; no braking resistor utilization is added here.
        /// </summary>
        public DataRowList<UtilizationDataRow> CollectBrakingResistorUtilization()
        {
            return EmptyData.CollectBrakingResistorUtilization();
        }

        /// <summary>
        /// Always the empty default; no braking resistor data is added here.
        /// </summary>
        public DataRowList<ParameterRow> CollectBrakingResistorData()
        {
            return EmptyData.CollectBrakingResistorData();
        }

        /// <summary>
        /// Returns null without rendering when no motor is selected. Otherwise the chart control is
        /// built and rendered at 192 on the current thread's dispatcher. The result is assigned to
        /// the captured local inside the synchronous Invoke, so it is set before the return.
        /// </summary>
        public ChartData CollectChartData()
        {
            ChartData chartData = null;
            if (!IsMotorSelected) return null;

            System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                chartData = new ChartData { Chart = RenderToByteArray(CreateChartControl, 192) };
            });

            return chartData;
        }

        /// <summary>
        /// Looks up the motion profile move index and name for the braking details. The brake
        /// section uses them to name the critical move in its header.
        /// </summary>
        private Tuple<int, string> GetMotionProfileMovementIdentifiers()
        {
            return MotionProfileMovementIdentifiersProvider.GetMotionProfileMovementIdentifiersForBrakingDetails(BrakingDetails, this.Axis);
        }

        /// <summary>
        /// Factory handed to RenderToByteArray; it passes 700 and 350 to the chart creator. It
        /// returns null when the details result is missing or when a NullReferenceException is
        /// thrown, which is logged as a warning.
        /// </summary>
        private object CreateChartControl()
        {
            try
            {
                var motorSpeedCreator = new MotorSpeedCurveCreator();
                // Checked inside the try block because the render delegate calls this factory
                // later, when the details result is read again.
                if (MotorDetailsResult == null) { return null; }

                return motorSpeedCreator.CreateMotorChart(MotorDetailsResult, 700, 350);
            }
            catch (NullReferenceException e)
            {
                Logger?.Warning(e, "NullReferenceException occured in printing");
                return null;
            }
        }

    }
}
