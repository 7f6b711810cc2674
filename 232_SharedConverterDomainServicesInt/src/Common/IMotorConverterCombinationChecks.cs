/*
 * Declares one check of a motor and converter combination that returns a ValidationResult. It
 * takes the motor order number, series, rated power, frame size, motor data, configuration
 * constraints and the isAlienMotor flag.
 */
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainServices.Interfaces.Common;

public interface IMotorConverterCombinationChecks
{
    ValidationResult CheckMotorConverterCombination(string orderNumber, int seriesId,
        SZDouble ratedPower, string frameSize, MotorDataForFreqConvDimensioning motorData,
        IReadOnlyList<MotorConverterConfCombination> configCombinationConstraints, bool isAlienMotor);
}
