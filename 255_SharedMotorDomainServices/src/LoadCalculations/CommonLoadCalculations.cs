using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;

using System;
using System.Collections.Generic;
using System.Linq;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.LoadCalculations
{
	public static class CommonLoadCalculations
	{
		/// <summary>
		/// Shared implementation of the effective work load calculation from the given load segments.
		/// </summary>
		/// <param name="loadSegments">Specific load segments for calculation of the effective work load.</param>
		/// <returns>The calculated effective work load.</returns>
		/// <exception cref="ArgumentNullException">If the specific load segments is null.</exception>
       public static double GetEffectiveWorkload(IEnumerable<ILoadCycleSegment> loadSegments)
		{
			// RMS of the segments' effective loads, weighting every segment equally regardless of
			// its duration. An empty sequence gives 0.
			ArgumentNullException.ThrowIfNull(loadSegments, nameof(loadSegments));
			var effectiveWorkLoad = 0.0;
			var loadCycleSegments = loadSegments.ToList();
			var count = loadCycleSegments.Count();
			if (0 < count)
			{
				var sumOfSquares = 0.0;
              foreach (var loadCycleSegment in loadCycleSegments)
				{
					sumOfSquares = sumOfSquares + Math.Pow(loadCycleSegment.EffectiveWorkLoad, 2.0);
				}
				effectiveWorkLoad = Math.Sqrt(sumOfSquares / count);
			}
			return effectiveWorkLoad;
		}

        /// <summary>
        /// Shared implementation of the thermal effective work load calculation from the given load segments.
        /// </summary>
        /// <param name="loadSegments">Specific load segments for calculation of the thermal effective work load.</param>
        /// <param name="thermalStaticSpeed">OverwritingThermalStandStillSpeed speed.</param>
        /// <returns>The calculated thermal effective work load.</returns>
        /// <exception cref="ArgumentNullException">If the specific load segments is null.</exception>
        public static double GetEffectiveThermalWorkload(IEnumerable<ILoadCycleSegment> loadSegments, double? thermalStaticSpeed)
       {
           ArgumentNullException.ThrowIfNull(loadSegments, nameof(loadSegments));

           if (!thermalStaticSpeed.HasValue)
           {
               return GetEffectiveWorkload(loadSegments);
           }

           var effectiveWorkLoad = 0.0;
           var sqrt2 = Math.Sqrt(2);
           var loadCycleSegments = loadSegments.ToList();
           var count = loadCycleSegments.Count();
           if (0 < count)
           {
               var sumOfSquares = 0.0;

               foreach (var loadCycleSegment in loadCycleSegments)
               {
                   var effectiveWorkLoad2Use = loadCycleSegment.EffectiveWorkLoad;
                   // Segments with no acceleration and a speed below the standstill speed count √2
                   // times their load, which doubles their squared contribution.
                   if (Compare.Double.IsEqual(loadCycleSegment.AverageAcceleration, 0.0) && Compare.Double.IsLower(loadCycleSegment.AverageWorkSpeed, thermalStaticSpeed.Value))
                   {
                       effectiveWorkLoad2Use *= sqrt2;
                   }

                   sumOfSquares = sumOfSquares + Math.Pow(effectiveWorkLoad2Use, 2.0);
               }

               effectiveWorkLoad = Math.Sqrt(sumOfSquares / count);
           }

           return effectiveWorkLoad;
       }

		/// <summary>
		/// Shared implementation of the average work speed calculation from the given load segments.
		/// </summary>
		/// <param name="loadSegments">Specific load segments for calculation of the average work speed.</param>
		/// <returns>The calculated average work speed.</returns>
		/// <exception cref="ArgumentNullException">If the specific load segments is null.</exception>
       public static double GetAverageWorkSpeed(IEnumerable<ILoadCycleSegment> loadSegments)
		{
         ArgumentNullException.ThrowIfNull(loadSegments, nameof(loadSegments));

         var averageWorkSpeed = 0.0;
			var loadCycleSegments = loadSegments.ToList();
			var count = loadCycleSegments.Count();
			if (0 < count)
			{
				var sumOfSquares = 0.0;
               foreach (var loadCycleSegment in loadCycleSegments)
				{
					sumOfSquares = sumOfSquares + Math.Abs(loadCycleSegment.AverageWorkSpeed);
				}
				averageWorkSpeed = sumOfSquares / count;
			}
			return averageWorkSpeed;
		}

        /// <summary>
        /// Acceleration is converted from per-minute revolution units to rad/s² by 2π/60, e.g. 600
        /// becomes about 62.8, and is then multiplied by inertia.
        /// </summary>
        public static double AddMomentOfInertia(double torque, double acceleration, double inertia)
        {
            var acceleration2Use = Math.PI * 2.0 * (acceleration / 60.0);
            var torqueInertia = acceleration2Use * inertia;
            var combinedTorque = torque + torqueInertia;
            return combinedTorque;
        }

        public static double RemoveMomentOfInertia(double torque, double acceleration, double inertia)
        {
            var acceleration2Use = Math.PI * 2.0 * (acceleration / 60.0);
            var torqueInertia = acceleration2Use * inertia;
            var combinedTorque = torque - torqueInertia;
            return combinedTorque;
        }

      /// <summary>
      /// Raises the motor inertia only as far as needed so that motor plus gearbox inertia is not
      /// negative. A missing gearbox inertia counts as 0.
      /// </summary>
      public static SZDouble CalculateMotorInertiaForLoadStages(SZDouble motorInertia, SZDouble? gearboxInertia)
      {
         var motorInertiaLoadStage = motorInertia;
         var gbInertia = 0.0;
         if (gearboxInertia.HasValue)
         {
            gbInertia = gearboxInertia.Value.Value;
         }

         if (Compare.Double.IsLower(gbInertia + motorInertiaLoadStage.Value, 0.0))
         {
            motorInertiaLoadStage.Value = -(gbInertia);
         }
         return motorInertiaLoadStage;
      }

      /// <summary>
      /// A pause is always continuous operation. Otherwise a negative torque times speed means
      /// braking and a positive one means active operation. A zero product, with either value at 0,
      /// keeps the section's mode.
      /// </summary>
      public static OperationMode DetermineOperationMode(double speed, double torque, bool isPause, OperationMode operationModeInSection)
      {
         var operationMode = operationModeInSection;
         if (isPause)
         {
            operationMode = OperationMode.Indecisive;
         }
         else
         {
            if (Compare.Double.IsLower(torque*speed,0.0))
            {
               operationMode = OperationMode.Regenerative;
            }
            else if (Compare.Double.IsGreater(torque*speed,0.0))
            {
               operationMode = OperationMode.Motoring;
            }
         }

         return operationMode;
      }
   }
}
