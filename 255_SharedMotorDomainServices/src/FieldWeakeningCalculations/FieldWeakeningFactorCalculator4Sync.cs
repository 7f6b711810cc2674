/*
 * Estimates a field weakening factor for a synchronous motor as the highest ratio of load speed to
 * voltage limit entry speed over all load points. Create assembles the collaborators from product
 * data. It builds a voltage limit provider from the factory and a torque-building current
 * calculator fed with two torque/current interpolation points, max torque, max current, rated
 * speed and iron power loss. For each load point the calculator yields the torque-building
 * current, and the voltage limit provider turns torque and that current into the entry speed. Load
 * points come from a segmented load cycle if one exists, otherwise from the load characteristics.
 */
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.CurrentCalculations;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using System;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.FieldWeakeningCalculations;

public class FieldWeakeningFactorCalculator4Sync : IFieldWeakeningFactorCalculator
{
	private readonly AllLoadsAtStage _loadsOnMotor;
	private readonly IVoltageLimitProvider _voltageLimitProvider;
	private readonly ITorqueBuildingCurrentCalculator _torqueBuildingCurrentCalculator;

	public FieldWeakeningFactorCalculator4Sync(AllLoadsAtStage loadsOnMotor, IVoltageLimitProvider voltageLimitProvider, ITorqueBuildingCurrentCalculator torqueBuildingCurrentCalculator)
	{
		_loadsOnMotor = loadsOnMotor;
		_voltageLimitProvider = voltageLimitProvider;
		_torqueBuildingCurrentCalculator = torqueBuildingCurrentCalculator;
	}

	public static IFieldWeakeningFactorCalculator? Create(AllLoadsAtStage loadsOnMotor, MotorProductData productData, MotorDataAdjusted adjustedData, double dcLinkVoltage)
	{
		Precondition.IsNotNull(productData, nameof(productData));

		var currentInterpolationData = productData.OperationalData.CurrentInterpolationData;
		VoltageLimitProviderFactory voltageLimitProviderFactory = new(productData, adjustedData, dcLinkVoltage);
		var voltageLimitProvider = voltageLimitProviderFactory.CreateVoltageLimitProvider();

		// Without both interpolation points, the interpolation type and the max torque, no current
		// calculator can be built, so Create returns null instead of a calculator.
		if (currentInterpolationData.TorquePoint1 == null
			|| currentInterpolationData.CurrentPoint1 == null
			|| currentInterpolationData.TorquePoint2 == null
			|| currentInterpolationData.CurrentPoint2 == null
			|| currentInterpolationData.InterpolationType == null
			|| productData.OperationalData.MaxTorque == null)
		{
			return null;
		}

		CurrentCurveProviderForSyncMotorsInput input = new(
			currentInterpolationData.TorquePoint1.Value.Value,
			currentInterpolationData.CurrentPoint1.Value.Value,
			currentInterpolationData.TorquePoint2.Value.Value,
			currentInterpolationData.CurrentPoint2.Value.Value,
			productData.OperationalData.MaxTorque.Value.Value,
			productData.OperationalData.MaxCurrent.Value,
			currentInterpolationData.InterpolationType.GetValueOrDefault());

		// Iron power loss is optional and is passed on as null when absent.
		var ratedSpeed = productData.OperationalData.RatedSpeed.Value;
		var ironPowerLoss = productData.BasicData.IronPowerLoss?.Value;
		ITorqueBuildingCurrentCalculator? torqueBuildingCurrentCalculator = TorqueBuildingCurrentCalculator4SyncMotors.Create(input, ratedSpeed, ironPowerLoss);

		FieldWeakeningFactorCalculator4Sync fieldWeakeningFactorCalculator4Sync = new(loadsOnMotor, voltageLimitProvider, torqueBuildingCurrentCalculator);
		return fieldWeakeningFactorCalculator4Sync;
	}

	public double? CalculateFieldWeakeningFactor()
	{
		// Either collaborator may be null; for instance, the voltage limit factory gives null for
		// motors that are not synchronous. In that case no factor is computed.
		if (_loadsOnMotor == null || _voltageLimitProvider == null || _torqueBuildingCurrentCalculator == null)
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
			var speed = Math.Abs(point.X);        // |n| in rpm
			var torque = Math.Abs(point.Y);       // |M| in Nm

			// Points for which no torque-building current is found contribute nothing to the
			// result.
			var currentTorqueBuilding = _torqueBuildingCurrentCalculator.GetTorqueBuildingCurrent(speed, torque);
			if (currentTorqueBuilding != null)
			{
				var voltageLimitSpeed = _voltageLimitProvider.GetVoltageLimitEntrySpeed(torque, currentTorqueBuilding.Value);
				// A null or zero entry speed is skipped, which also keeps the division below
				// finite.
				if (voltageLimitSpeed != null && voltageLimitSpeed != 0.0)
				{
					// Example: 3000 rpm against an entry speed of 2500 rpm gives 1.2, meaning the
					// point's speed lies above the voltage limit entry speed.
					var fieldWeakeningFactor = speed / voltageLimitSpeed.Value;

					// The first valid factor seeds the maximum, and later factors replace it only
					// when the shared IsGreater comparison reports them larger. Null is returned
					// if no point yields a factor.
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
