/*
 * Reports whether any movement of a motion profile, or a braking ramp, goes above a given
 * acceleration or deceleration limit; a missing limit, or one of zero or below, switches the check
 * off and gives false.
 */
using Shared.Load.DomainModel.MotionProfile;

namespace Shared.Load.DomainServices.MotionProfile.MotionProfileValidation
{
public class AntiSlipValidations
{
    public static bool IsTheLimitExceededByMotionProfile(Shared.Load.DomainModel.MotionProfile.MotionProfile motionProfile, double? accelerationLimit)
    {
        if (motionProfile?.Movements != null && accelerationLimit.HasValue && accelerationLimit > 0)
        {
            foreach (var movement in motionProfile.Movements)
            {
                // The first movement whose acceleration or deceleration is above the limit ends
                // the loop with true; a NaN value never compares greater, so it never counts as
                // exceeding.
                if (movement.Acceleration!.Value > accelerationLimit || movement.Deceleration!.Value > accelerationLimit)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public static bool IsTheLimitExceededByBrakingRamp(double decelerationBrakingRamp, double? decelerationLimit)
    {
        return decelerationLimit.HasValue && decelerationLimit > 0 &&
               decelerationBrakingRamp > decelerationLimit;
    }
}
}
