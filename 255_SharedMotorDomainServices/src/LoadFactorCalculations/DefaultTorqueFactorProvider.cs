/*
 * Computes a torque factor for a speed: the torque read from a curve at that speed is capped in
 * turn by optional motor and adapter limits and by a gearbox limit, then divided by the rated
 * torque. The gearbox limit comes from gearbox product data and an efficiency provider, which
 * convert permitted gearbox output torque to the motor shaft, optionally tightened further by a
 * planetary-stage limit. Without a curve value the factor is 1.0.
 */
using System;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.LoadFactorCalculations
{
   public class DefaultTorqueFactorProvider : IDefaultTorqueFactorProvider
   {
      private readonly ICurve2DAccessor _curve;
      private readonly double _ratedTorque;
      private readonly double? _torqueLimitMotor;
      private readonly double? _torqueLimitAdapter;
      private readonly GearBoxProductData _gearboxProductData;
      private readonly IGearBoxEtaProvider _etaProvider;

      public DefaultTorqueFactorProvider(ICurve2DAccessor curve, double ratedTorque, double? torqueLimitMotor, double? torqueLimitAdapter, GearBoxProductData gearboxProductData, IGearBoxEtaProvider etaProvider)
      {
         _curve = curve ?? throw new ArgumentNullException(nameof(curve));
         _ratedTorque = ratedTorque;
         _torqueLimitMotor = torqueLimitMotor;
         _torqueLimitAdapter = torqueLimitAdapter;
         _gearboxProductData = gearboxProductData;
         _etaProvider = etaProvider;
      }

      public double GetDefaultTorqueFactorForSpeed(double speed)
      {
         if (!_curve.TryGetYFromX(speed, speed, out var torque))
         {
            return 1.0;
         }
         torque = LimitTorqueByValue(torque, _torqueLimitMotor);
         torque = LimitTorqueByValue(torque, _torqueLimitAdapter);
         var torqueLimitGearbox = GetTorqueLimitGearbox(speed);
         torque = LimitTorqueByValue(torque, torqueLimitGearbox);

         return torque / _ratedTorque;
      }

      /// <summary>
      /// A null limit leaves torque unchanged; otherwise the smaller of the two is returned.
      /// </summary>
      internal static double LimitTorqueByValue(double torque, double? limitValue)
      {
         if (limitValue.HasValue)
         {
            var valueLimitValue = limitValue.Value;
            if (Compare.Double.IsLower(valueLimitValue, torque))
            {
               return valueLimitValue;
            }
         }
         return torque;
      }

      /// <summary>
      /// Returns null, meaning no gearbox cap, when either the product data or the efficiency
      /// provider is missing.
      /// </summary>
      internal double? GetTorqueLimitGearbox(double speed)
      {
         if (null == _gearboxProductData)
         {
            return null;
         }

         if (null == _etaProvider)
         {
            return null;
         }

         // The efficiency is evaluated at the gearbox output speed, i.e. motor speed divided by
         // the ratio.
         var eta = _etaProvider.CalculateEta(speed / _gearboxProductData.MechanicalData.Ratio);
         // The lower of emergency-stop and continuous output torque is referred to the motor shaft
         // by dividing by ratio and efficiency; e.g. min(500, 400) / ratio 10 / eta 0.9 ≈ 44.4.
         var torqueAtMotorShaft = Math.Min(_gearboxProductData.MechanicalData.OutputTorqueEmergencyStop.Value,
               _gearboxProductData.MechanicalData.OutputTorqueContinuous.Value) / _gearboxProductData.MechanicalData.Ratio / eta;
         var torqueLimit4PlanetaryStages = PlanetaryLifetimeCalculator.GetInputTorqueLimitForStages(speed, _gearboxProductData);
         if (torqueLimit4PlanetaryStages.HasValue)
         {
            torqueAtMotorShaft = Math.Min(torqueAtMotorShaft, torqueLimit4PlanetaryStages.Value);
         }
         return torqueAtMotorShaft;
      }
   }
}
