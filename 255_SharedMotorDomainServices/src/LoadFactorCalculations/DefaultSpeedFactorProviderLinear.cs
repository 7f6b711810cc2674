/*
 * Gives a speed factor from fixed numbers alone: the adjusted rated speed, capped at the motor
 * velocity limit, divided by the rated speed.
 */
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.LoadFactorCalculations
{
   public class DefaultSpeedFactorProviderLinear : IDefaultSpeedFactorProvider
   {
      private readonly double _velocityAtFrated;
      private readonly double _velocityAtFratedAdjusted;
      private readonly double _velocityLimitMotor;

      public DefaultSpeedFactorProviderLinear(double ratedSpeed, double ratedSpeedAdjusted, double velocityLimitMotor)
      {
         _velocityAtFrated = ratedSpeed;
         _velocityAtFratedAdjusted = ratedSpeedAdjusted;
         _velocityLimitMotor = velocityLimitMotor;
      }

      public double GetDefaultSpeedFactor()
      {
         var velocity = LimitVelocity(_velocityAtFratedAdjusted);
         // E.g. rated 3000, adjusted 3200 and limit 3100 give 3100 / 3000 ≈ 1.033.
         return velocity / _velocityAtFrated;		  
      }

      /// <summary>
      /// The input is replaced only when the motor limit is lower than it; an equal or higher limit
      /// leaves it unchanged.
      /// </summary>
      internal double LimitVelocity(double velocity2Limit)
      {
		  if (Compare.Double.IsLower(_velocityLimitMotor, velocity2Limit))
		  {
			  velocity2Limit = _velocityLimitMotor;
		  }
         return velocity2Limit;
      }
   }
}
