/*
 * Sets each movement's resulting angle from the mechanical system's inclination plus the
 * movement's own additional angle, turned by 180 degrees for backward movements and lifted by 360
 * when the sum falls below zero. GetAngleOfInclinationOfMechanicalSystem supplies that inclination
 * from the system's parameters.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MotionProfile;

namespace Shared.Load.DomainServices.MotionProfile
{
public static class ResultingAngleCalculator
{
    public static void SetResultingAngleToMotionProfileMovements(Shared.Load.DomainModel.MotionProfile.MotionProfile? motionProfile, double angleFromMechanicalSystem)
    {
        if (motionProfile?.Movements == null)
        {
            return;
        }

        foreach (var movement in motionProfile.Movements)
        {
            movement.ResultingAngle = angleFromMechanicalSystem;

            var additionalAngle = 0d;

            // A missing, NaN or infinite additional angle counts as 0, so only the system angle
            // and direction are used.
            if (movement.AdditionalAngle != null &&
                !double.IsNaN(movement.AdditionalAngle.Value) && !double.IsInfinity(movement.AdditionalAngle.Value))
            {
                additionalAngle = movement.AdditionalAngle.Value;
            }

            movement.ResultingAngle = CalculateResultingAngle(angleFromMechanicalSystem, additionalAngle, movement.IsBackWard!.Value);
        }
    }

    public static double CalculateResultingAngle(double angleFromMechanicalSystem, double angleFromMovement, bool isBackward)
    {
        var result = angleFromMechanicalSystem + angleFromMovement;
        if (isBackward)
        {
            result -= 180;
        }

        // Example: system angle 10, additional 0, backward gives 10 - 180 = -170, which becomes
        // 190.
        if (result < 0)
        {
            result += 360;
        }

        return result;
    }
    
    public static double GetAngleOfInclinationOfMechanicalSystem(MechanicalSystemDefinition? mechanicalSystemDefinition, IList<ParameterValue>? mechanicalSystemParameterValues)
    {
        // Takes the value of the first parameter named "Angle", or 0 when there are no parameters
        // or none has that name; a definition named "HoistDrive" always gives 90.
        var angleOfInclinationOfMechanicalSystem = mechanicalSystemParameterValues?
            .FirstOrDefault(x => x.Name.Equals(value: "Angle"))
            ?.Value ?? 0;

        if (mechanicalSystemDefinition != null && mechanicalSystemDefinition.Name == "HoistDrive")
        {
            angleOfInclinationOfMechanicalSystem = 90;
        }

        return angleOfInclinationOfMechanicalSystem;
    }
}
}
