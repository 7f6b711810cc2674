/*
 * Carries the motor-side ramp-up inputs as values fixed by the constructor: the motor order number
 * and short options, the gearbox and adapter full order numbers, the delta-connection flag, and
 * the converter series. A flag named for taking the motor from persistence comes with them, and
 * nothing is validated.
 */
namespace Shared.Common.DomainModel.Commons.RampUp
{
    public class RampUpMotorInputData
    {
        public RampUpMotorInputData(
            bool useMotorFromPersistence,
            string motorOrderNumber,
            string motorShortOptions,
            string gearboxFullOrderNo,
            string adapterFullOrderNo,
            bool isDeltaConnection,
            int converterSeriesId)
        {
            UseMotorFromPersistence = useMotorFromPersistence;
            MotorOrderNumber = motorOrderNumber;
            MotorShortOptions = motorShortOptions;
            GearboxFullOrderNo = gearboxFullOrderNo;
            AdapterFullOrderNo = adapterFullOrderNo;
            IsDeltaConnection = isDeltaConnection;
            ConverterSeriesId = converterSeriesId;
        }
        public bool UseMotorFromPersistence { get; }

        public string MotorOrderNumber { get; }

        public string MotorShortOptions { get; }

        public string GearboxFullOrderNo { get; }

        public string AdapterFullOrderNo { get; }

        public bool IsDeltaConnection { get; }

        /// <summary>
        /// RampUpConverterInputData has its own ConverterSeriesId, and nothing here keeps the two
        /// in step.
        /// </summary>
        public int ConverterSeriesId { get; }
    }
}
