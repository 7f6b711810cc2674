using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.LoadFactorCalculations
{
   public class DefaultSpeedFactorProviderUsingRatedSpeedDerating : IDefaultSpeedFactorProvider
   {
      private readonly double _ratedSpeed;
      private readonly double _ratedSpeedAdjusted;
      private readonly double _deratingFactor;
      private readonly MotorTechnology _motorTechnology;
      private readonly double _speedLimitMotor;
      private readonly double? _speedLimitGearbox;

      public DefaultSpeedFactorProviderUsingRatedSpeedDerating(double ratedSpeed, double ratedSpeedAdjusted, double deratingFactor, MotorTechnology motorTechnology, double speedLimitMotor, double? speedLimitGearbox)
      {
         _ratedSpeed = ratedSpeed;
         _ratedSpeedAdjusted = ratedSpeedAdjusted;
         _deratingFactor = deratingFactor;
         _motorTechnology = motorTechnology;
         _speedLimitMotor = speedLimitMotor;
         _speedLimitGearbox = speedLimitGearbox;
      }

      /// <summary>
      /// Only synchronous motors (the only ones derated in speed) use rated speed times the derating factor. Every other technology
      /// uses the adjusted rated speed and ignores the factor.
      /// </summary>
      public double GetDefaultSpeedFactor()
      {
         var velocityAtFrated = _ratedSpeed * _deratingFactor;
         if (MotorTechnology.Synchron != _motorTechnology)
         {
            velocityAtFrated = _ratedSpeedAdjusted;
         }

         velocityAtFrated = LimitSpeed(velocityAtFrated);

         // e.g. a synchronous motor with rated 3000 and factor 0.9 gives 2700, which under a 2500 motor limit
         // becomes 2500, so the factor is 2500/3000.
         return velocityAtFrated / _ratedSpeed;
      }

		internal double LimitSpeed(double speed2Limit)
		{
			if (Compare.Double.IsLower(_speedLimitMotor, speed2Limit))
			{
				speed2Limit = _speedLimitMotor;
			}

			// A missing gearbox limit leaves the speed as capped by the motor limit.
			if (_speedLimitGearbox.HasValue && Compare.Double.IsLower(_speedLimitGearbox.Value, speed2Limit))
			{
				speed2Limit = _speedLimitGearbox.Value;
			}

			return speed2Limit;
		}
   }
}
