/*
 * Estimates a field weakening factor for a reluctance motor. It takes the largest ratio of load
 * speed to the speed at which the voltage limit curve reaches the load's magnitude. Load points
 * come from the load cycle's max-value points when the loads contain a load cycle with segments.
 * Otherwise they come from the relevant base and overload curve points plus the additional base
 * and overload points of the load characteristics.
 */
using System.Collections.Generic;
using System;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.FieldWeakeningCalculations;

public class FieldWeakeningFactorCalculator4Reluctance: IFieldWeakeningFactorCalculator
{
	private readonly AllLoadsAtStage _loadsOnMotor;
	private readonly ICurve2DAccessor _voltageLimitCurve;

	public FieldWeakeningFactorCalculator4Reluctance(AllLoadsAtStage loadsOnMotor, ICurve2DAccessor voltageLimitCurve)
	{
		_loadsOnMotor = loadsOnMotor;
		_voltageLimitCurve = voltageLimitCurve;
	}

	public double? CalculateFieldWeakeningFactor()
	{
		// Missing loads or a missing curve give null, as do loads with neither a segmented load
		// cycle nor load characteristics.
		if (_loadsOnMotor == null || _voltageLimitCurve == null)
		{
			return null;
		}

		if (_loadsOnMotor.HasLoadCycleWithSegments())
		{
			return Calculate4LoadCycle();
		}

		if (_loadsOnMotor?.LoadCharacteristics != null)
		{
			return Calculate4LoadCharacteristics();
		}

		return null;
	}

	private double? Calculate4LoadCycle()
	{
		var loadPoints = new List<CurvePoint2D>();
		foreach (var loadPoint in _loadsOnMotor.LoadCycleAtStage.LoadCycle4MaxValues.LoadPoints4MaxValues)
		{
			loadPoints.Add(new CurvePoint2D(loadPoint.WorkSpeed, loadPoint.WorkLoad));
		}

		return Calculate(loadPoints);
	}

	private double? Calculate4LoadCharacteristics()
	{
		var loadPoints = new List<CurvePoint2D>();

		loadPoints.AddRange(_loadsOnMotor.LoadCharacteristics.RelevantBaseloadCurvePoints);
		loadPoints.AddRange(_loadsOnMotor.LoadCharacteristics.RelevantOverloadCurvePoints);
		loadPoints.AddRange(_loadsOnMotor.LoadCharacteristics.AdditionalBaseloadPoints);
		loadPoints.AddRange(_loadsOnMotor.LoadCharacteristics.AdditionalOverloadPoints);
		return Calculate(loadPoints);
	}

	private double? Calculate(IReadOnlyList<CurvePoint2D> loadPoints)
	{
		if (loadPoints.Count == 0)
		{
			return null;
		}

		double? worstCaseValue = null;

		foreach (var point in loadPoints)
		{
			// The curve is searched by the absolute load, and it may reach that level at several
			// speeds; each of those speeds is rated, and points whose load the curve never reaches
			// are skipped. Example: |X| of 3000 with a single match at 2000 gives 1.5.
			var (getVoltageLimitSuccess, voltageLimitSpeeds) = _voltageLimitCurve.GetXFromY(Math.Abs(point.Y));

			if (getVoltageLimitSuccess)
			{
				foreach (var voltageLimitSpeed in voltageLimitSpeeds)
				{
					var fieldWeakeningFactor = Math.Abs(point.X) / voltageLimitSpeed;
					if (!worstCaseValue.HasValue)
					{
						worstCaseValue = fieldWeakeningFactor;
					}
					else if (Siemens.Sizer.Significance.Compare.Double.IsGreater(fieldWeakeningFactor, worstCaseValue.Value))
					{
						worstCaseValue = fieldWeakeningFactor;
					}
				}
			}
		}

		return worstCaseValue;
	}
}
