/*
 * Computes curve samples and speed/volume figures from one relation, y = 0.8 * lx / (k + x * t).
 * CalculateFunctionPoints builds nine x positions from a capped input. ChartValues maps each
 * position through the relation into a ChartDataPoint. DataVolumeFromSpeed and SpeedFromDataVolume
 * solve the same relation in opposite directions, and each returns a FieldDataResult.
 */
using System;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Core;

internal class FieldDataCalculator
{
	private static IEnumerable<double> CalculateFunctionPoints(double userInput, double? resValue, int memSize)
	{
		// A present resValue wins over userInput, and either one is capped at memSize.
		var r = resValue == null ? Math.Min(memSize, userInput) : Math.Min(memSize, (double)resValue);

		var x = Math.Min(r, memSize / 3.0);
		// For example, memSize 300 and userInput 60 give r 60 and x = min(60, 100) = 60. Then x1 =
		// max(6, 1) = 6, and the yielded sequence is 6, 19.5, 33, 46.5, 60, 90, 120, 150, 180. A
		// non-positive r forces x1 to 0.
		var x1 = r > 0 ? Math.Max(x / 10, 1.0) : 0;
		var x2 = (x1 + x) * 0.5;
		var x0_5 = (x1 + x2) * 0.5;
		var x1_5 = (x2 + x) * 0.5;
		var x2_5 = x * 1.5;
		var x5 = x * 2;
		var x7_5 = x * 2.5;
		var x10 = x * 3;

		yield return x1;
		yield return x0_5;
		yield return x2;
		yield return x1_5;
		yield return x;
		yield return x2_5;
		yield return x5;
		yield return x7_5;
		yield return x10;
	}

	public IEnumerable<ChartDataPoint> ChartValues(double userInput, double? resValue, int memSize,
		double lx, double k, double t)
	{
		IEnumerable<double> functionPoints = CalculateFunctionPoints(userInput, resValue, memSize);

		foreach (double functionPoint in functionPoints)
		{
			var y = 0.8 * lx / (k + functionPoint * t);
			yield return new ChartDataPoint(functionPoint, y);
		}
	}

	public FieldDataResult DataVolumeFromSpeed(double speed, int memSize, double lx, double k,
		double t)
	{
		// Solves the relation for x and truncates toward zero, then clamps the result to
		// 0..memSize. For example, lx 100, speed 2, k 5 and t 0.5 give (40 - 5) / 0.5 = 70. The
		// processing time is then 5 + 70 * 0.5 = 40.
		var resValue = Math.Min(memSize, Math.Max(0, (int)((0.8 * lx / speed - k) / t)));
		var processingTime = k + resValue * t;

		var currentValue = Math.Max(resValue, 0);

		return new FieldDataResult(resValue, processingTime, currentValue);
	}

	public FieldDataResult SpeedFromDataVolume(double dataVolume, double memSize, double lx, double k,
		double t)
	{
		// Speed uses dataVolume capped at memSize. Processing time uses the truncated, uncapped
		// dataVolume.
		var speed = 0.8 * lx / (k + Math.Min(dataVolume, memSize) * t);
		var processingTime = k + (int)dataVolume * t;

		return new FieldDataResult(speed, processingTime, speed);
	}
}

internal class FieldDataResult
{
	public FieldDataResult(double resValue, double processingTime, double value)
	{
		ResValue = resValue;
		ProcessingTime = processingTime;
		Value = value;
	}

	public double ResValue { get; }
	public double ProcessingTime { get; }
	public double Value { get; }
}
