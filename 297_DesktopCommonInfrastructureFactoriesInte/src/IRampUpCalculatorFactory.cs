using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.DomainServices.Interfaces;

namespace Desktop.Common.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the ramp-up calculators of an axis: from its persisted motor and converter, or with the
/// motor or converter the user is currently choosing (implemented by the motor plug-in's RampUpCalculatorFactory).
/// </summary>
public interface IRampUpCalculatorFactory
{
    IRampUpPowerCalculator? CreatePowerCalculator(IReadOnlyAxis axis);

    IRampUpCalculator? Create(IReadOnlyAxis axis);

    IRampUpCalculator? CreateForCurrentMotor(IReadOnlyAxis axis, RampUpMotorInputData motorInputData);

    IRampUpCalculator? CreateForCurrentConverter(IReadOnlyAxis axis, RampUpConverterInputData converterInputData);
}
