/*
 * Declares a cloneable view of motor data that converter selection queries for requirements,
 * control and technology information. Most queries take no arguments, while the requirements query
 * and the output frequency query depend on voltages and an optional converter series.
 */
using System;
using Shared.Converter.DomainModel;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Common.DomainServices.Interfaces;
using System.Collections.Generic;

namespace Shared.Converter.DomainServices.Interfaces.Common;

public interface IMotorData4Converter : ICloneable<IMotorData4Converter>
{
    ConverterApplicationRequirements GetConverterApplicationRequirements(CalculatedVoltages voltage4Selected,
        IEnumerable<CalculatedVoltages> possibleVoltages);

    TechnologySpeedControlMode GetSpeedControlMode();

    MotorTechnology GetMotorTechnology();
        
    /// <summary>
    /// The result is nullable, and the converter series id may be left null.
    /// </summary>
    double? GetMaximumRequiredOutputFrequency(double terminalVoltage,
        int? converterSeriesId);

    bool IsOverloadCurrentNeeded();
}
