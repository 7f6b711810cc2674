/*
 * Cloneable contract for checking whether a motor and a frequency converter fit together, either
 * from series ids alone or with ratings and frame data against a list of combinations, plus an
 * order-number check that returns a ValidationResult.
 */
using System.Collections.Generic;
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.Interfaces
{
    public interface ICheckMotorConverterCombination : ICloneable<ICheckMotorConverterCombination>
    {
        /// <summary>
        /// Ratings and shaft height are nullable SZDouble values, so callers may pass null where no
        /// figure is available.
        /// </summary>
        bool CheckCombination(
            int seriesIdMotor,
            SZDouble? motorRatedPower,
            SZDouble? rotaryMotorShaftHeight,
            int seriesIdFrequencyConverter,
            SZDouble? frequencyConverterRatedPower,
            string frequencyConverterFrameSize,
            IReadOnlyList<MotorFreqConvCombinationData> combinations);
        bool CheckCombination(int seriesIdMotor, int seriesIdFC);
        
        ValidationResult CheckMotorFcConstraints(string motorOrderNumber, IOrderNumbersForOptionCombinationValidation converterOrderNumbers);
    }
}
