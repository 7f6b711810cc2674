/*
 * Computes a default load torque factor for a drive-system motor that may have a gearbox. Execute
 * validates the input and builds voltage information from the permanently divergent supply
 * voltage. It then loads the motor and gearbox, takes standard-motor curve data and a derater
 * without thermal parameters, and adjusts the curves for the environment. The factor is read from
 * a DefaultTorqueFactorProvider at the scaled rated speed. Rated values come straight from the
 * motor's operational data, with no adapter and no systemic data. A missing data ID, motor or
 * gearbox yields 1.0.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.LoadFactorCalculations;
using Siemens.Sizer.Significance;
using System;
using System.Threading;

namespace Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelectionOfDriveSystems;
public class GetTorqueFactorForSimpleSelectionOfDriveSystemsServiceJob : ServiceJobExBase<GetTorqueFactorForSimpleSelectionOfDriveSystemsInput, GetTorqueFactorForSimpleSelectionOfDriveSystemsResult>
{
    private readonly IDBAdapterForMotors _dbAdapterForMotor;

    private IDeraterFactoryProvider DeraterFactoryProvider { get; }

    private IMotorCurveDataProvider MotorCurveDataProvider { get; }

    public GetTorqueFactorForSimpleSelectionOfDriveSystemsServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForMotors dbAdapterForMotor, IDeraterFactoryProvider deraterFactoryProvider,
        IMotorCurveDataProvider motorCurveDataProvider) : base(serviceInfrastructure)
    {
        _dbAdapterForMotor = dbAdapterForMotor;
        DeraterFactoryProvider = deraterFactoryProvider;
        MotorCurveDataProvider = motorCurveDataProvider;
    }

    public override GetTorqueFactorForSimpleSelectionOfDriveSystemsResult Execute(GetTorqueFactorForSimpleSelectionOfDriveSystemsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // Neutral fallback, kept when CheckInputParameters returns false for an empty data ID.
        GetTorqueFactorForSimpleSelectionOfDriveSystemsResult result = new GetTorqueFactorForSimpleSelectionOfDriveSystemsResult(1.0);

        if (CheckInputParameters(input))
        {
            // The same drive-system voltage data feeds the motor lookup, through the voltage
            // information, and the curve adjustment further below.
            var driveSystemVoltageData = new DriveSystemVoltageData(input.PermanentlyDivergentSupplyVoltage, false, 0);
            IMotorOrDriveSystemVoltageInformation driveSystemVoltageInfo = new DriveSystemVoltageInformation(driveSystemVoltageData.DriveSystemVoltage, driveSystemVoltageData.DriveSystemVoltageWithStf);

            var motorProductData = _dbAdapterForMotor.GetDriveSystemMotorByConditions(
                input.DataId.MotorBaseTypeId, driveSystemVoltageInfo, input.MotorDimensioningSpecifications.MotorDimSpecs,
                input.MotorPortfolioSettings.MotorSolution, cancelToken);

            // A missing motor, or one without operational data, ends the request with the fallback
            // 1.0.
            if (motorProductData == null || !motorProductData.IsOperationalDataAvailable)
            {
                return new GetTorqueFactorForSimpleSelectionOfDriveSystemsResult(1.0);
            }

            GearBoxProductData gearBoxProductData = null;
            // The gearbox is looked up only when it is named. Its mounting position comes from
            // GearedSpecificDimSpecs and its lubricant from MotorDimSpecs, both of which
            // CheckInputParameters requires to be non-null.
            if (!String.IsNullOrEmpty(input.DataId.GearboxFullOrderNo))
            {
                gearBoxProductData = _dbAdapterForMotor.GetGearBoxByFullOrderNo(
                    input.DataId.GearboxFullOrderNo, input.MotorDimensioningSpecifications.GearedSpecificDimSpecs.MountingPosition, input.MotorDimensioningSpecifications.MotorDimSpecs.GearLubricantType);

                if (gearBoxProductData == null)
                {
                    return new GetTorqueFactorForSimpleSelectionOfDriveSystemsResult(1.0);
                }
            }

            cancelToken.ThrowIfCancellationRequested();

            // Curve data is taken from the standard-motor path, using only the motor product data.
            IMotorCurveDataContent motorCurveDataContent =
                MotorCurveDataHelper.GetMotorCurveDataProvider2UseForStandardMotor(MotorCurveDataProvider, motorProductData);

            // The derater gets the motor wrapped with a null thermal parameter, because this job
            // loads no thermal data.
            IDerater derater2Use = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider,
                new MotorProductDataWithThermalParameter(motorProductData, null), gearBoxProductData, input.MotorPortfolioSettings.AmbientConditions);

            IMotorEnvironmentalAdjustments motorEnvironmentalAdjustments = new MotorEnvironmentalAdjustments(
                new CurveBuilderFactory(), derater2Use, input.AxisDataForMotors);
            MotorDataAdjusted motorDataAdjusted = motorEnvironmentalAdjustments.DetermineAdjustedMotorData(
                MotorDataForEnvironmentalAdjustments.InitMotorDataForEnvironmentalAdjustments(motorProductData, motorCurveDataContent),
                motorCurveDataContent, driveSystemVoltageData, input.MotorDimensioningSpecifications.MotorDimSpecs.SelectedControlMode,
                driveSystemVoltageInfo.VoltageDataIsForDriveSystem);

            cancelToken.ThrowIfCancellationRequested();

            // The efficiency provider is built only when a gearbox exists, and its last argument
            // is always false here.
            IGearBoxEtaProvider gearBoxEtaProvider = null;
            if (gearBoxProductData != null)
            {
                gearBoxEtaProvider = new GearBoxEtaCalculation(gearBoxProductData.GeneralData.TypeId,
                    gearBoxProductData.MechanicalData.Ratio, gearBoxProductData.MechanicalData.Eta,
                    gearBoxProductData.WormEtaData, false);
            }

            // Rated torque and maximum torque come directly from the motor's operational data. The
            // adapter torque argument is null because this job loads no adapter.
            var defaultTorqueFactorProvider = new DefaultTorqueFactorProvider(
                motorDataAdjusted.MotorCurvesAdjusted.ContinuousCurveAccessor, motorProductData.OperationalData.RatedTorque.Value, motorProductData.OperationalData.MaxTorque?.Value,
                null, gearBoxProductData, gearBoxEtaProvider);
            // With a rated speed of 3000 and a SpeedFactor of 0.8, the factor is read at 2400.
            var loadTorqueFactor =  defaultTorqueFactorProvider.GetDefaultTorqueFactorForSpeed(motorProductData.OperationalData.RatedSpeed.Value * input.SpeedFactor);

            cancelToken.ThrowIfCancellationRequested();

            result = new GetTorqueFactorForSimpleSelectionOfDriveSystemsResult(loadTorqueFactor);
        }

        return result;
    }

    /// <summary>
    /// An empty data ID returns false, and Execute then yields 1.0. After that, missing ambient
    /// conditions throw ArgumentException. A missing MotorDimSpecs or GearedSpecificDimSpecs throws
    /// ArgumentNullException, even when no gearbox is named.
    /// </summary>
    private static bool CheckInputParameters(GetTorqueFactorForSimpleSelectionOfDriveSystemsInput input)
    {
        if (input.DataId?.IsBaseTypeDataIdNullOrEmpty() ?? true)
        {
            return false;
        }

        if (input.MotorPortfolioSettings?.AmbientConditions == null)
        {
            throw new ArgumentException("input");
        }

        if (input.MotorDimensioningSpecifications?.MotorDimSpecs == null || input.MotorDimensioningSpecifications?.GearedSpecificDimSpecs == null)
        {
            throw new ArgumentNullException("input");
        }

        return true;
    }
}
