/*
 * Motor solution choices with explicit values 0 to 8, so reordering members keeps each number; the
 * default value is ThreePhaseMainsMotor.
 */
namespace Shared.Axis.DomainModel.PortfolioStateMachine
{
    public enum SelectedMotorSolution
    {
        ThreePhaseMainsMotor    = 0,
        ThreePhaseConverterDuty = 1,
        Servo                   = 2,        
        SpindleComplete         = 3,
        SpindleBuiltin          = 4,
        TorqueComplete          = 5,
        TorqueBuiltin           = 6,
        Linear                  = 7,
        Alien                   = 8
    }
}
