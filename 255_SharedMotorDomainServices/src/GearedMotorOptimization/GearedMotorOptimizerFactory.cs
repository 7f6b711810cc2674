using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainServices.GearedMotorOptimization
{
    /// <summary>
    /// Factory to provide GearedMotorOptimizer depending on motor solution.
    /// </summary>
    public static class GearedMotorOptimizerFactory
    {
        /// <summary>
        /// Returns a IGearedMotorOptimizer, which is a optimizer for given motor solution.
        /// </summary>
        /// <param name="motorSolution">motor solution</param>
        /// <returns>optimizer for given motor solution, if it is not treated as servo a nonservo optimizer (standard optimizer) will be returned</returns>
        public static IGearedMotorOptimizer GetMotorOptimizer(MotorSolution motorSolution)
        {
            // Elv is checked first so it gets its own optimizer whatever IsTreatedAsServo would
            // say for it.
            if (motorSolution == MotorSolution.ExtraLowVoltageBrushless)
            {
                return new ElvOptimizer();
            }

            // Any other solution treated as servo steps by shaft height and stall torque;
            // everything else falls back to the rated power based optimizer.
            if (motorSolution.IsTreatedAsServo())
            {
                return new ServoOptimizer();
            }

            return new NonServoOptimizer();
        }
    }
}
