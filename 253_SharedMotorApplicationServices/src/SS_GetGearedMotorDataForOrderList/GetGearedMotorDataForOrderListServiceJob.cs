/*
 * Collects the order-list data of one geared motor from the database. Execute checks the input,
 * then TryReadFromDataBase loads the motor voltage information, the motor product data and the
 * gearbox product data into instance fields. For planetary gearboxes
 * CalculateSystemicDataOfMotorGearboxCombination adds data at the gearbox output, and
 * ExtractGearedMotorData builds the result from those fields. Invalid input gives a result marked
 * invalid, while data that cannot be found or calculated gives a valid result marked as not
 * available. Because the steps share state through fields, they must run in this order within one
 * Execute call.
 */
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorVoltage;

namespace Shared.Motor.ApplicationServices.SS_GetGearedMotorDataForOrderList
{
    /// <summary>
    /// Represents the service job to get data of the geared motor from database.
    /// </summary>
    public class GetGearedMotorDataForOrderListServiceJob : ServiceJobExBase<GetGearedMotorDataForOrderListInput, GetGearedMotorDataForOrderListResult>
    {
        private readonly IDBAdapterForMotors _dbAdapterForMotor;
        private readonly IMotorVoltageDeterminator _motorVoltageDeterminator;
        private readonly ISystemicDataAtGearboxProvider _systemicDataAtGearboxProvider;

        /// <summary>
        /// State shared by the steps of Execute: written by TryReadFromDataBase and
        /// CalculateSystemicDataOfMotorGearboxCombination and read by the steps after them. The
        /// values stay on the instance between calls.
        /// </summary>
        private IMotorOrDriveSystemVoltageInformation? motorVoltageInfo;
        private MotorProductData? motorProductData;
        private GearBoxProductData? gearBoxProductData;
        /// <summary>
        /// Set only on the planetary path and read only there, so a value left from an earlier call
        /// is never used for a non-planetary request.
        /// </summary>
        private SystemicDataAtGearboxOutput? dataAtGearboxOutput;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetGearedMotorDataForOrderListServiceJob"/> class.
        /// </summary>
        public GetGearedMotorDataForOrderListServiceJob(IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForMotors dbAdapterForMotor, IMotorVoltageDeterminator motorVoltageDeterminator,
            ISystemicDataAtGearboxProvider systemicDataAtGearboxProvider) : base(serviceInfrastructure)
        {
            _dbAdapterForMotor = dbAdapterForMotor;
            _motorVoltageDeterminator = motorVoltageDeterminator;
            _systemicDataAtGearboxProvider = systemicDataAtGearboxProvider;
        }

        /// <inheritdoc />
        public override GetGearedMotorDataForOrderListResult Execute(GetGearedMotorDataForOrderListInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // A null input throws here instead of being reported through a result.
            ArgumentNullException.ThrowIfNull(input);

            var resultFail = new GetGearedMotorDataForOrderListResult(false, false);

            if (!CheckInputParameters(input))
            {
                return resultFail;
            }

            // Fails when the voltage information, the motor or the gearbox cannot be found.
            if (!TryReadFromDataBase(input, cancelToken))
            {
                return new GetGearedMotorDataForOrderListResult(false, true); //still marked as valid, because this is not a bug, but a result
            }

            cancelToken.ThrowIfCancellationRequested();

            // motorVoltageInfo is non-null here because TryReadFromDataBase returned true. The
            // motor's converter series ID, if it has operational data, and the converter series
            // infos from the provider select the voltage data used for dimensioning.
            var motorVoltageData = motorVoltageInfo!.GetVoltageDataForDimensioning(motorProductData?.OperationalData?.FreqConvSeriesId, input.ConverterDataProvider.GetRelevantConverterSeriesInfos());
            // The && short-circuits, so the systemic calculation runs only when IsPlanetary is
            // true.
            if (input.IsPlanetary && !CalculateSystemicDataOfMotorGearboxCombination(motorProductData!, gearBoxProductData!, motorVoltageData, input.MotorDimensioningSpecifications.MotorDimSpecs.GearLubricantType))
            {
                return new GetGearedMotorDataForOrderListResult(false, true); //still marked as valid, because this is not a bug, but a result
            }

            cancelToken.ThrowIfCancellationRequested();

            // Extra-low-voltage solutions get an empty device version in the result.
            var gearedMotorData = ExtractGearedMotorData(input.IsPlanetary, input.MotorSolution.IsExtraLowVoltage());

            return gearedMotorData;
        }

        /// <summary>
        /// Returns true only when the product data identifier is present, its base type data ID is
        /// not null or empty, its gearbox full order number is not empty, and both the motor and
        /// the geared-specific dimensioning specifications exist. NotNullWhen(true) tells the
        /// compiler that input is non-null after a true result.
        /// </summary>
        private bool CheckInputParameters([System.Diagnostics.CodeAnalysis.NotNullWhen(true)] GetGearedMotorDataForOrderListInput? input)
        {
            if (input?.MotorProductDataId != null)
            {
                if (input.MotorProductDataId?.IsBaseTypeDataIdNullOrEmpty() == false && !string.IsNullOrEmpty(input.MotorProductDataId.GearboxFullOrderNo)) //logically this cannot be null here, but it needs to be checked because of nullable warning
                    if (input?.MotorDimensioningSpecifications?.MotorDimSpecs != null && input?.MotorDimensioningSpecifications?.GearedSpecificDimSpecs != null)
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the fields filled by the earlier steps, so it must not run before
        /// TryReadFromDataBase succeeds and, for planetary units, before the systemic calculation
        /// succeeds. Both result flags are set to true.
        /// </summary>
        private GetGearedMotorDataForOrderListResult ExtractGearedMotorData(bool isPlanetary, bool isExtraLowVoltage)
        {
            var motorTechnology = motorProductData!.BasicData.MotorTechnology;
            var motorType = motorProductData!.BasicData.Type;
            var motorSeries = motorProductData!.BasicData.SeriesName;
            var motorInternalType = motorProductData!.BasicData.InternalMotorType;
            var motorRatedPower = motorProductData!.OperationalData?.RatedPower;
            var motorNumberOfPoles = motorProductData!.BasicData.NumberOfPoles;
            var motorCoolingMethod = motorProductData!.BasicData.CoolingMethod;
            var motorDeviceVersion = motorProductData!.BasicData.DeviceVersion;

            var correctRatedSpeedAndStallTorque = DetermineCorrectRatedSpeedAndStallTorque(isPlanetary);
            var motorStallTorque = correctRatedSpeedAndStallTorque.Item1;
            var motorRatedSpeed = correctRatedSpeedAndStallTorque.Item2;

            var gearBoxType = gearBoxProductData!.GeneralData.Type;
            var gearBoxTypeShort = gearBoxProductData!.GeneralData.TypeShort;
            var gearBoxRatio = gearBoxProductData!.MechanicalData.Ratio;
            // When the motor has no operational data, NaN is passed as the rated speed and the
            // rated torque.
            var gearBoxServiceFactor = Motor.DomainServices.GearBoxCalculations.GearedMotorChecks.CalculateServiceFactor(
                gearBoxProductData.GeneralData.TypeId, gearBoxProductData.MechanicalData.Ratio, gearBoxProductData.MechanicalData.OutputTorqueContinuous,
                gearBoxProductData.WormEtaData, motorProductData!.OperationalData?.RatedSpeed ?? new(double.NaN), motorProductData!.OperationalData?.RatedTorque ?? new(double.NaN));

            return new GetGearedMotorDataForOrderListResult(motorType, motorTechnology, motorSeries, motorInternalType, motorRatedPower, motorNumberOfPoles,
                motorCoolingMethod, isExtraLowVoltage ? string.Empty : motorDeviceVersion, motorStallTorque, motorRatedSpeed, gearBoxType, gearBoxTypeShort,
                gearBoxRatio, gearBoxServiceFactor, true, true);
        }

        /// <summary>
        /// Planetary case: stall torque becomes TorqueM2AtSpeed0 and rated speed becomes
        /// RatedSpeedN2 from the gearbox output data. In other cases the motor's own StallTorque
        /// and RatedSpeed are used, or null without operational data.
        /// </summary>
        private (Siemens.Sizer.Significance.SZDouble?, Siemens.Sizer.Significance.SZDouble?) DetermineCorrectRatedSpeedAndStallTorque(bool isPlanetary)
        {
            var motorStallTorque = isPlanetary ? dataAtGearboxOutput!.TorqueM2AtSpeed0 : motorProductData!.OperationalData?.StallTorque;
            var motorRatedSpeed = isPlanetary ? dataAtGearboxOutput!.RatedSpeedN2 : motorProductData!.OperationalData?.RatedSpeed;
            return (motorStallTorque, motorRatedSpeed);
        }

        /// <summary>
        /// The provider returns a tuple whose second item is stored as the gearbox output data, and
        /// success means that item is not null. A missing reference voltage is passed as 0.
        /// </summary>
        private bool CalculateSystemicDataOfMotorGearboxCombination(MotorProductData motorProductData, GearBoxProductData gearBoxProductData, MotorVoltageData motorVoltageData, DomainModel.Enums.GearLubricant? gearLubricant)
        {
            var result = _systemicDataAtGearboxProvider.GetSystemicDataAtGearbox(motorProductData.DataId.GetBaseTypeOrderNumber(), motorProductData.DataId.GetBaseTypeShortOptions(), gearBoxProductData.GeneralData.Id, gearBoxProductData.MechanicalData.Ratio, 
                motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo.SeriesId, motorProductData.OperationalData?.ReferenceVoltage.Value ?? 0, gearLubricant);
            dataAtGearboxOutput = result.Item2;

            return dataAtGearboxOutput != null;
        }

        private bool TryReadFromDataBase(GetGearedMotorDataForOrderListInput input, CancellationToken cancelToken)
        {
            // Voltage information is fetched first because the motor query depends on it; a null
            // result stops before any product data is read.
            motorVoltageInfo = _motorVoltageDeterminator.GetRelevantMotorVoltageInformation(input.MotorProductDataId.MotorBaseTypeId, input.ConverterDataProvider, cancelToken);
            if (motorVoltageInfo == null)
            {
                return false;
            }
            motorProductData = _dbAdapterForMotor.GetMotorByConditions(input.MotorProductDataId.MotorBaseTypeId, motorVoltageInfo, input.MotorDimensioningSpecifications.MotorDimSpecs, input.MotorSolution, cancelToken);
            // The gearbox is looked up by full order number, mounting position and lubricant type,
            // even when the motor query returned null.
            gearBoxProductData = _dbAdapterForMotor.GetGearBoxByFullOrderNo(input.MotorProductDataId.GearboxFullOrderNo, input.MotorDimensioningSpecifications.GearedSpecificDimSpecs.MountingPosition, input.MotorDimensioningSpecifications.MotorDimSpecs.GearLubricantType);

            if (motorProductData == null || gearBoxProductData == null)
            {
                return false;
            }
            return true;
        }
    }
}
