/*
 * Picks the results calculator for a motor technology. The rotary asynchronous and rotary
 * synchronous calculators get the encoder safety checks, and the linear one gets only the product
 * data. Any other technology value yields null rather than an exception.
 */
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.DomainServices.MotorCalculations;

namespace Shared.Motor.DomainServices.AlienMotor.MotorCalculations
{
    public static class AlienMotorResultsCalculatorFactory
    {
        public static IAlienMotorResultsCalculator Create(Technology technology, AlienMotorProductData productData, IMotorEncoderSafetyChecks encoderSafetyChecks)
        {
            return technology switch
            {
                Technology.RotaryAsynchronous => CreateAsync(productData, encoderSafetyChecks),
                Technology.RotarySynchronous => CreateSync(productData, encoderSafetyChecks),
                Technology.LinearSynchronous => CreateLinear(productData),
                _ => null
            };
        }

        private static IAlienMotorResultsCalculator CreateAsync(AlienMotorProductData productData, IMotorEncoderSafetyChecks encoderSafetyChecks)
        {
            return new AlienRotaryAsyncResultsCalculator(productData, encoderSafetyChecks);
        }

        private static IAlienMotorResultsCalculator CreateSync(AlienMotorProductData productData, IMotorEncoderSafetyChecks encoderSafetyChecks)
        {
            return new AlienRotarySyncResultsCalculator(productData, encoderSafetyChecks);
        }

        /// <summary>
        /// The linear calculator's constructor throws ArgumentNullException for null product data.
        /// </summary>
        private static IAlienMotorResultsCalculator CreateLinear(AlienMotorProductData productData)
        {
            return new AlienLinearResultsCalculator(productData);
        }
    }
}
