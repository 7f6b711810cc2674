/*
 * Turns a sampled motor power profile into braking resistor rating figures. Negative samples count
 * as regeneration and are flipped to positive magnitudes. The mean regenerative power, the
 * regenerative duty cycle and a sliding-window maximum are derived from them. That maximum is
 * compared with the resistor's continuous power to give a utilization in percent.
 */
using System.Linq;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Common.DomainServices.Commons.UtilizationCalculation;

namespace Shared.Converter.DomainServices.FrequencyConverter.BrakingResistorCalculation
{
	public static class BrakingResistorCalculator
	{
		#region public static functions

		public static FreqConvBrakingResistorDimensioningResults GetFreqConvBrakingResistorDimensioningResults(
			IList<double> powerOnMotor,
			IList<double> powerOnMotorLoadPointMaxValues,
			BrakingResistorData brakingResistorData,
			BrakingChopperData brakingChopperData,
			double deltaT,
			double totalDuration,
			bool isCustomBrakingResistorSelected
		)
		{
			#region input validation
			// Largest regenerative magnitude among the load points, found by negating each value:
			// for [500, -1200, -300] it is 1200. Null or empty load points give 0.
			var maxPowerOnMotorMaximalDuration = (powerOnMotorLoadPointMaxValues != null)&&(powerOnMotorLoadPointMaxValues.Count > 0) ? powerOnMotorLoadPointMaxValues.Max(x => x * -1) : 0d; //Without BRC 0 power have to be used.
			// A missing resistor with a peak no larger than 1e-7 counts as no selection. This
			// case, like a null power or load-point list, returns a result that holds only the
			// custom-selection flag.
			var noBrakingResistorSelected = (brakingResistorData == null) && maxPowerOnMotorMaximalDuration <= 1e-7;			
			if (noBrakingResistorSelected|| (powerOnMotor == null || powerOnMotorLoadPointMaxValues == null))
			{
				var noResultBrakingResistorWithCustomData = new FreqConvBrakingResistorDimensioningResults{CustomBrakingResistorSelected = isCustomBrakingResistorSelected};
				return noResultBrakingResistorWithCustomData;
			}
			#endregion

			var regenerativePowerList = powerOnMotor.Select(ConvertToRegenerativePower).ToList(); //Transform powerOnMotor values in absolute and only negative

			// Calculate parameters for BRA rating plate
			var meanRegenerativePower = 0d;
			if (regenerativePowerList.Count > 0)
			{
				// Motoring samples count as zeros here, so the mean is taken over the whole
				// profile, not only over regenerating samples.
				meanRegenerativePower = regenerativePowerList.Sum() / regenerativePowerList.Count;
			}

			var loadRegenerativeTime = regenerativePowerList.Count(x => x > 0) * deltaT;
			var loadRegenerativeDutyCycle = 0d;
			if (totalDuration > 0)
			{
				loadRegenerativeDutyCycle = loadRegenerativeTime / totalDuration;
			}
			// E.g. 4 regenerating samples at deltaT 0.5 s over a 10 s cycle give 2 s, then 0.2,
			// then 20 percent. A non-positive totalDuration leaves 0.
			loadRegenerativeDutyCycle *= 100.0;

			var maxBrakingPower = SlidingWindow.CalculateMaximumSlidingWindow(
				windowWidthInSeconds: isCustomBrakingResistorSelected ? brakingChopperData?.BrakingChopperCycleTime.Value : brakingResistorData?.CycleTime.Value,
				deltaT,
				inputValues: regenerativePowerList);

			var freqConvBrakingResistorDimensioningResults = new FreqConvBrakingResistorDimensioningResults
			{
				LoadCycleDuration = totalDuration,
				LoadRegenerativeDutyCycle = loadRegenerativeDutyCycle,
				LoadMeanRegenerativePower = meanRegenerativePower,
				MeanBrakingPower = maxBrakingPower,
				MaximumBrakingPowerFromLoad = maxPowerOnMotorMaximalDuration,
			};

			// Watts to kW: 3000 W against a continuous rating of 6 gives a utilization of 50. With
			// no resistor data, the lifted nullable arithmetic leaves Utilization null.
			var continuousDutyPower = maxBrakingPower / 1000; //Convert to kW
			freqConvBrakingResistorDimensioningResults.Utilization = continuousDutyPower / brakingResistorData?.ContinuousPower.Value * 100;

			freqConvBrakingResistorDimensioningResults.CustomBrakingResistorSelected = isCustomBrakingResistorSelected;
			
			return freqConvBrakingResistorDimensioningResults;
		}

		private static double ConvertToRegenerativePower(double x)
		{
			if (x < 0d)
			{
				return x * -1;
			}
			return 0; // Regeneration is important, not acceleration
		}

		#endregion
	}
}
