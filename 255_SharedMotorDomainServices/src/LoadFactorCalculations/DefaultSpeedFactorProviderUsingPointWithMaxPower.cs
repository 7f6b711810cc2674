/*
 * Derives a speed factor from the curve point where the product of x and y is largest: that speed
 * is capped by the motor limit and, when present, the gearbox limit, then divided by the rated
 * speed.
 */
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons.Curves;
using System;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.LoadFactorCalculations
{
   public class DefaultSpeedFactorProviderUsingPointWithMaxPower : IDefaultSpeedFactorProvider
   {
      private readonly ICurve2DAccessor _curve;
      private readonly double _ratedSpeed;
      private readonly double _speedLimitMotor;
      private readonly double? _speedLimitGearbox;

      public DefaultSpeedFactorProviderUsingPointWithMaxPower(ICurve2DAccessor curve, double ratedSpeed, double speedLimitMotor, double? speedLimitGearbox)
      {
         _curve = curve ?? throw new ArgumentNullException(nameof(curve));
         _ratedSpeed = ratedSpeed;
         _speedLimitMotor = speedLimitMotor;
         _speedLimitGearbox = speedLimitGearbox;
      }

      public double GetDefaultSpeedFactor()
      {
         var xWithMaxProductXY = _curve.GetXWithMaxProductXY();

         xWithMaxProductXY = LimitSpeed(xWithMaxProductXY);

         // E.g. a maximum-product speed of 4000 with motor limit 3500 and gearbox limit 3000 gives
         // 3000 / rated 2000 = 1.5.
         return xWithMaxProductXY / _ratedSpeed;
      }

		internal double LimitSpeed(double speed2Limit)
		{
			if (Compare.Double.IsLower(_speedLimitMotor, speed2Limit))
			{
				speed2Limit = _speedLimitMotor;
			}

			// A null gearbox limit skips this cap; after both steps the result is the smallest of
			// the input and the limits given.
			if (_speedLimitGearbox.HasValue &&  Compare.Double.IsLower(_speedLimitGearbox.Value, speed2Limit))
			{
				speed2Limit = _speedLimitGearbox.Value;
			}
			return speed2Limit;
		}
	}
}
