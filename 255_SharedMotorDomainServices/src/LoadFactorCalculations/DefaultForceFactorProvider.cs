/*
 * Turns a force-over-velocity curve into a factor relative to rated force: the curve value at a
 * velocity is capped at the motor force limit and divided by the rated force, and 1.0 is returned
 * when the curve gives no value.
 */
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons.Curves;
using System;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.LoadFactorCalculations
{
   public class DefaultForceFactorProvider : IDefaultForceFactorProvider
   {
      private readonly ICurve2DAccessor _curve;
      private readonly double _ratedForce;
      private readonly double _forceLimitMotor;

      public DefaultForceFactorProvider(ICurve2DAccessor curve, double ratedForce, double forceLimitMotor)
      {
         _curve = curve ?? throw new ArgumentNullException(nameof(curve));
         _ratedForce = ratedForce;
         _forceLimitMotor = forceLimitMotor;
      }

      public double GetDefaultForceFactorForVelocity(double velocity)
      {
         if (!_curve.TryGetYFromX(velocity, velocity, out var force))
         {
            return 1.0;
         }

         force = LimitByValue(force, _forceLimitMotor);

         // For example, curve force 120 with limit 100 and rated force 80 gives 100 / 80 = 1.25.
         return force / _ratedForce;
      }

		internal static double LimitByValue(double value, double limitValue)
		{
			if (Compare.Double.IsLower(limitValue, value))
			{
				return limitValue;
			}
			return value;
		}
	}
}
