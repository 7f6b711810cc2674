/*
 * Gathers the data shown in a developer view for one standard motor. Execute checks the input id,
 * determines the relevant voltage information, loads the motor from the database and copies its
 * catalogue values into the result. It then may load an alternative motor, picks a derater from
 * the motor's thermal parameters and the ambient conditions, and builds environmentally adjusted
 * curves for both motors. Finally it adds the original main, voltage-limit and secondary curves as
 * point lists. The four injected collaborators are held in readonly fields and used only by
 * Execute, which checks for cancellation between the expensive steps.
 */
using System;
using System.Threading;
using Siemens.Sizer.Significance;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ThermalParameterData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorVoltage;
using MotorType = Shared.Motor.DomainModel.Enums.Type;

namespace Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer
{
        /// <summary>Service job, that calculates or reads data from DB for Developer UI.
        /// <p>This class contains the service part of the related DEV-UI (SS_DEV_GetDetails4Developer). The latter serves as the super service.</p>
        /// </summary>
    public class DEV_GetDetails4DeveloperServiceJob : ServiceJobExBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>
    {
        /// <summary>
        /// The four dependencies are stored as given, without null checks; serviceInfrastructure
        /// goes to the base class.
        /// </summary>
        public DEV_GetDetails4DeveloperServiceJob
            (IServiceInfrastructure serviceInfrastructure,
             IDBAdapterForMotors dbAdapterForMotor,
             IMotorCurveDataProvider motorCurveDataProvider,
             IMotorVoltageDeterminator motorVoltageDeterminator,
             IDeraterFactoryProvider deraterFactoryProvider)
            : base(serviceInfrastructure)
        {
            _dbAdapterForMotor           = dbAdapterForMotor;
            _motorCurveDataProvider      = motorCurveDataProvider;
            _motorVoltageDeterminator    = motorVoltageDeterminator;
            _deraterFactoryProvider      = deraterFactoryProvider;
        }

        
        /// <summary>
        /// If the input id check fails, the method returns a newly constructed result with no data
        /// filled in rather than throwing; if it passes, every later step depends on the motor
        /// found in the database.
        /// </summary>
        public override DEV_GetDetails4DeveloperResult Execute (DEV_GetDetails4DeveloperInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            DEV_GetDetails4DeveloperResult result = new DEV_GetDetails4DeveloperResult();
            // progress may be null; this single report of 1 is the only progress this method
            // gives.
            progress?.Report (1, cancelToken);

            if (CheckInputParameters (input))
            {
                // The voltage information comes first because both the database lookup and the
                // later voltage data for dimensioning are based on it.
                IMotorOrDriveSystemVoltageInformation motorVoltageInfo  = _motorVoltageDeterminator.GetRelevantMotorVoltageInformation (input.DataId.MotorBaseTypeId,  input.ConverterDataProvider,  cancelToken);
                MotorProductData                      motorData         = _dbAdapterForMotor        .GetMotorByConditions (input.DataId.MotorBaseTypeId, motorVoltageInfo, input.MotorDimensioningSpecifications, input.MotorSolution, cancelToken);
                // Checks for cancellation once the two lookups have returned and before any result
                // data is written.
                cancelToken.ThrowIfCancellationRequested();
                if (motorData == null)
                {
                    // A motor that matches none of the conditions is reported as an invalid input
                    // rather than as an empty result.
                    throw new ArgumentException ("input");
                }

                // Curve data for the main motor, later passed into the environmental adjustment
                // together with the motor data.
                IMotorCurveDataContent motorCurveData =  MotorCurveDataHelper.GetMotorCurveDataProvider2UseForStandardMotor (_motorCurveDataProvider, motorData);

                #region Main part of result
                result.DataID_BaseType          = motorData.DataId.MotorBaseTypeId;
                result.GearboxFullOrderNo       = motorData.DataId.GearboxFullOrderNo;
                result.Series                   = motorData.BasicData.SeriesName;
                result.SeriesID                 = motorData.BasicData.SeriesId;
                
                result.OrderNumber              = motorData.DataId.GetBaseTypeOrderNumber();
                result.AdditionalOrderNumber    = motorData.DataId.GetBaseTypeShortOptions();

                result.RatedPower               = motorData.OperationalData.RatedPower;
                result.RatedCurrent             = motorData.OperationalData.RatedCurrent;
                result.RatedSpeed               = motorData.OperationalData.RatedSpeed;
                result.RatedTorque              = motorData.OperationalData.RatedTorque;

                result.ShaftHeight              = motorData.BasicData.ShaftHeight;
                result.MotorInertia             = motorData.BasicData.MotorInertia;
                result.ThermalTimeConstant      = motorData.BasicData.ThermalTimeConstant;

                result.CoolingMethod            = motorData.BasicData.CoolingMethod.ToString();
                result.MaxSpeed                 = motorData.OperationalData.MaxSpeed;
                result.MaxTorque                = motorData.OperationalData.MaxTorque;

                result.ReferenceVoltage_4RatedCurrent = motorData.OperationalData.ReferenceVoltage4RatedCurrent;
                result.MagnetisingCurrent       = motorData.OperationalData.MagnetisingCurrent;
                result.MaxCurrent               = motorData.OperationalData.MaxCurrent;

                result.ReferenceVoltage_Motor   = motorData.OperationalData.ReferenceVoltage;
                // A motor without a winding voltage is shown with 0.0 instead of null.
                result.WindingVoltage_Motor     = motorData.OperationalData.WindingVoltage ?? new SZDouble (0.0);
                
                result.MaxCurveShiftFactor      = motorData.Curves.MaxCurveShiftFactor;
                result.MaxCurveYFactor_Main     = motorData.OperationalData.MaxCurveFactorY;
                // The main and secondary maximum-curve Y factors both take the single
                // MaxCurveFactorY value from the operational data.
                result.MaxCurveYFactor_Secondary= motorData.OperationalData.MaxCurveFactorY;

                result.Technology               = motorData.BasicData.MotorTechnology.ToString();
                result.Connection               = motorData.OperationalData.Connection.ToString();

                result.PauseReduced             = motorData.BasicData.IsPauseReduced;
                result.NumberOfPoles            = motorData.BasicData.NumberOfPoles;
                result.MotorPhaseResistance_Cold= motorData.BasicData.StrandResistanceCold;

                result.RotatingFieldInductance  = motorData.BasicData.RotatingFieldInductanceTransverse;

                result.VoltageConstant          = motorData.BasicData.VoltageConstant;
                result.MaxAltitude              = motorData.BasicData.MaxAltitude;
                result.MaxAmbientTemperature    = motorData.BasicData.MaxAmbientTemperature;

                result.MinVoltage               = motorData.OperationalData.MinVoltage;
                result.MaxVoltage               = motorData.OperationalData.MaxVoltage;
                result.MaxDCLinkVoltage         = motorData.OperationalData.MaxDcLinkVoltage;

                // Null when the motor has no OptimizedFor value; the same value also decides below
                // whether an alternative motor is looked up.
                result.OptimizedFor             = motorData.OperationalData.OptimizedFor?.ToString();
                
                #endregion

                // The voltage data is chosen for the motor's converter series from the converter
                // series infos in the input, and is shared by the main and alternative motor
                // adjustments.
                MotorVoltageData voltageData = motorVoltageInfo.GetVoltageDataForDimensioning (motorData.OperationalData.FreqConvSeriesId, input.ConverterDataProvider.GetRelevantConverterSeriesInfos());

                MotorProductData alternativeMotor = null;
                // An alternative motor is searched for only when the type carries the Alternative
                // flag and OptimizedFor is set. The lookup uses the base order number, the short
                // options, the motor frequency as an int, the terminal voltage and the
                // optimisation target. If it returns null, every alternative curve below stays
                // unset.
                if (motorData.BasicData.Type.HasFlag (MotorType.Alternative) && motorData.OperationalData.OptimizedFor != null)
                {
                    alternativeMotor = _dbAdapterForMotor.GetAlternativeMotor (motorData.DataId.GetBaseTypeOrderNumber(), motorData.DataId.GetBaseTypeShortOptions(), (int) motorData.OperationalData.Frequency.Value, voltageData.MotorTerminalVoltage, input.MotorSolution, motorData.OperationalData.OptimizedFor.Value);
                }
                
                MotorThermalParameterData          thermalParameterData          = _dbAdapterForMotor        .GetThermalParameter4Motor (motorData.DataId.MotorBaseTypeId.ProductId);
                // The thermal parameters are read by product id and paired with the motor data,
                // because the derater is chosen from this combination.
                MotorProductDataWithThermalParameter motorDataWithThermalParameter = new MotorProductDataWithThermalParameter (motorData, thermalParameterData);

                cancelToken.ThrowIfCancellationRequested();

                // The derater comes from the main motor only, and the shared
                // environmentalAdjustments instance reuses it for the alternative motor.
                IDerater derater2Use = DeraterFactoryHelper.GetDerater2Use (_deraterFactoryProvider, motorDataWithThermalParameter, null, input.AmbientConditions);

                IMotorEnvironmentalAdjustments environmentalAdjustments = new MotorEnvironmentalAdjustments (new CurveBuilderFactory(), derater2Use, input.AxisDataForMotors);
                // The adjusted data is derived from the motor data, its curve data, the voltage
                // data and the selected control mode, plus the flag telling whether the voltage
                // data belongs to a drive system.
                MotorDataAdjusted              motorDataAdjusted        = environmentalAdjustments.DetermineAdjustedMotorData (MotorDataForEnvironmentalAdjustments.InitMotorDataForEnvironmentalAdjustments (motorData, motorCurveData), motorCurveData, voltageData, input.MotorDimensioningSpecifications.SelectedControlMode, voltageData.VoltageDataIsForDriveSystem);

                MotorDataAdjusted motorDataAdjusted4AlternativeMotor = null;
                if (alternativeMotor != null)
                {
                    IMotorCurveDataContent motorCurveData4AlternativeMotor =  MotorCurveDataHelper.GetMotorCurveDataProvider2UseForStandardMotor (_motorCurveDataProvider, alternativeMotor);
                    motorDataAdjusted4AlternativeMotor                     =  environmentalAdjustments.DetermineAdjustedMotorData (MotorDataForEnvironmentalAdjustments.InitMotorDataForEnvironmentalAdjustments (alternativeMotor, motorCurveData4AlternativeMotor), motorCurveData4AlternativeMotor, voltageData,input.MotorDimensioningSpecifications.SelectedControlMode, voltageData.VoltageDataIsForDriveSystem);
                }

                // Last cancellation check; after it no further lookups or adjustments run, only
                // the conversion of curves into point lists.
                cancelToken.ThrowIfCancellationRequested();

                // The dimensioning curves are taken from the adjusted data; the voltage-limit
                // curve is optional and is copied only when its accessor exists.
                result.Curves.ContinuousCurve_Dimensioning  = motorDataAdjusted.MotorCurvesAdjusted.ContinuousCurveAccessor.GetPoints();
                result.Curves.MaxCurve_Dimensioning         = motorDataAdjusted.MotorCurvesAdjusted.MaxCurveAccessor.GetPoints();
                if (motorDataAdjusted.MotorCurvesAdjusted.VoltageLimitCurveAccessor != null)
                {
                    result.Curves.VoltageLimitCurve_Dimensioning = motorDataAdjusted.MotorCurvesAdjusted.VoltageLimitCurveAccessor.GetPoints();
                }

                if (motorDataAdjusted4AlternativeMotor != null)
                {
                    // Only the continuous curve is produced for the alternative motor.
                    result.Curves.AlternativeContinuousCurve_Dimensioning = motorDataAdjusted4AlternativeMotor.MotorCurvesAdjusted.ContinuousCurveAccessor.GetPoints();
                }

                // The original curves are rebuilt from the stored relative curve and its X and Y
                // reference values, without any environmental adjustment.
                Curve2D continuousCurve = new Curve2D (motorData.Curves.ContinuousMotorCurveMain.RelativeCurve, motorData.Curves.ContinuousMotorCurveMain.ReferenceValue_X.Value, motorData.Curves.ContinuousMotorCurveMain.ReferenceValue_Y.Value);
                result.Curves.ContinuousCurve_Original          = continuousCurve.GetPoints();

                // Unlike the continuous curve, the maximum curve's Y reference is first multiplied
                // by MaxCurveFactorY; for example, a Y reference of 100 with a factor of 1.2 gives
                // 120.
                Curve2D maxCurve = new Curve2D (motorData.Curves.MaxMotorCurveMain.RelativeCurve, motorData.Curves.MaxMotorCurveMain.ReferenceValue_X.Value, motorData.Curves.MaxMotorCurveMain.ReferenceValue_Y.Value * motorData.OperationalData.MaxCurveFactorY.Value);
                result.Curves.MaxCurve_Original                 = maxCurve.GetPoints();

                if (motorData.Curves.VoltageLimitCurveMain != null)
                {
                    Curve2D voltageLimitCurve = new Curve2D (motorData.Curves.VoltageLimitCurveMain.RelativeCurve, motorData.Curves.VoltageLimitCurveMain.ReferenceValue_X.Value, motorData.Curves.VoltageLimitCurveMain.ReferenceValue_Y.Value);
                    result.Curves.VoltageLimitCurve_Original    = voltageLimitCurve.GetPoints();
                }
                
                if (alternativeMotor != null)
                {
                    Curve2D alternativeMotorContinuousCurve = new Curve2D (alternativeMotor.Curves.ContinuousMotorCurveMain.RelativeCurve, alternativeMotor.Curves.ContinuousMotorCurveMain.ReferenceValue_X.Value, alternativeMotor.Curves.ContinuousMotorCurveMain.ReferenceValue_Y.Value);
                    result.Curves.AlternativeContinuousCurve_Original = alternativeMotorContinuousCurve.GetPoints();
                }

                #region interpolation related curves
                // The secondary curves used for interpolation are optional, and each is filled
                // only when the motor data contains it; the secondary maximum curve is scaled by
                // the same MaxCurveFactorY as the main one.
                if (motorData.Curves.ContinuousMotorCurveSecondary != null)
                {
                    Curve2D continuousCurveSecondary = new Curve2D (motorData.Curves.ContinuousMotorCurveSecondary.RelativeCurve, motorData.Curves.ContinuousMotorCurveSecondary.ReferenceValue_X.Value, motorData.Curves.ContinuousMotorCurveSecondary.ReferenceValue_Y.Value);
                    result.Curves.ContinuousCurve_Secondary4Interpol = continuousCurveSecondary.GetPoints();
                }

                if (motorData.Curves.MaxMotorCurveSecondary != null)
                {
                    Curve2D maxCurveSecondary = new Curve2D (motorData.Curves.MaxMotorCurveSecondary.RelativeCurve, motorData.Curves.MaxMotorCurveSecondary.ReferenceValue_X.Value, motorData.Curves.MaxMotorCurveSecondary.ReferenceValue_Y.Value * motorData.OperationalData.MaxCurveFactorY.Value);
                    result.Curves.MaxCurve_Secondary4Interpol = maxCurveSecondary.GetPoints();
                }

                if (motorData.Curves.VoltageLimitCurveSecondary != null)
                {
                    Curve2D voltageLimitCurveSecondary = new Curve2D (motorData.Curves.VoltageLimitCurveSecondary.RelativeCurve, motorData.Curves.VoltageLimitCurveSecondary.ReferenceValue_X.Value, motorData.Curves.VoltageLimitCurveSecondary.ReferenceValue_Y.Value);
                    result.Curves.VoltageLimitCurve_Secondary4Interpol = voltageLimitCurveSecondary.GetPoints();
                }
                
                // The null-conditional covers both a missing alternative motor and an alternative
                // motor without a secondary continuous curve.
                if (alternativeMotor?.Curves.ContinuousMotorCurveSecondary != null)
                {
                    Curve2D continuousCurveSecondaryAlternativeMotor = new Curve2D (alternativeMotor.Curves.ContinuousMotorCurveSecondary.RelativeCurve, alternativeMotor.Curves.ContinuousMotorCurveSecondary.ReferenceValue_X.Value, alternativeMotor.Curves.ContinuousMotorCurveSecondary.ReferenceValue_Y.Value);
                    result.Curves.AlternativeContinuousCurve_Secondary4Interpol = continuousCurveSecondaryAlternativeMotor.GetPoints();
                }

                #endregion
            }

            return result;
        }

        /// <summary>
        /// Accepts the input only when DataId is set and its base type id is not null or empty; the
        /// input object itself must not be null.
        /// </summary>
        private static bool CheckInputParameters (DEV_GetDetails4DeveloperInput input)
        {
            if (input.DataId == null) { return false; }
            if (input.DataId?.IsBaseTypeDataIdNullOrEmpty() ?? true) { return false; }

            return true;
        }

        /// <summary>
        /// Collaborators injected through the constructor; none is replaced after construction.
        /// </summary>
        private readonly IDBAdapterForMotors        _dbAdapterForMotor;
        private readonly IMotorCurveDataProvider    _motorCurveDataProvider;
        private readonly IMotorVoltageDeterminator  _motorVoltageDeterminator;
        private readonly IDeraterFactoryProvider    _deraterFactoryProvider;
    }
}
