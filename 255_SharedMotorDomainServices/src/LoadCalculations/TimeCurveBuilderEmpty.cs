/*
 * Time-curve builder that produces no curves: it returns null for any inputs, whatever the
 * linear-motor flag.
 */
using Shared.Motor.DomainModel;

namespace Shared.Motor.DomainServices.LoadCalculations;

public class TimeCurveBuilderEmpty : ITimeCurveBuilder
{
    public MotorTimeCurves GetTimeCurveInfos(Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning.ILoadCycleAtStage loadWithMotorInertia,
        Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning.ILoadCycleAtStage loadWithoutMotorInertia, bool isLinearMotor)
    {
        return null;
    }
}
