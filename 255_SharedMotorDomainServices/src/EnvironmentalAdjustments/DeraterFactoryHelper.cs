/*
 * Builds the derater for a motor from its product data and ambient conditions. Rotary motors
 * without thermal product data get the no-op derater. Otherwise a switch on the motor and gearbox
 * data chooses between the thermal-model and standard factories, and linear motors always go to
 * the linear factory. Each path wraps the cooling method, ambient conditions and rated coolant
 * temperature in a coolant temperature provider. It packs that provider, the curves and the
 * installation altitude into an input record specific to the factory, and asks the factory
 * provider for the factory keyed by that input type.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

public static class DeraterFactoryHelper
{
	public static IDerater GetDerater2Use(
		IDeraterFactoryProvider deraterFactoryProvider,
		MotorProductDataWithThermalParameter? motorProductDataWithThermalParams,
		GearBoxProductData? gearBoxProductData,
		AmbientConditionsMotor ambientConditions)
	{
		// Without thermal product data no derating is applied, so a derater returning factors of
		// 1.0 and unchanged curves is used.
		if (motorProductDataWithThermalParams == null)
		{
			return new EmptyDerater();
		}

		// Dispatch to thermal model or standard derater based on gearbox
		if (ThermalModelSwitch.UseThermalModel(motorProductDataWithThermalParams, gearBoxProductData))
		{
			return GetThermalModelDerater(deraterFactoryProvider, motorProductDataWithThermalParams.MotorProductData, ambientConditions);
		}
		else
		{
			return GetStandardDerater(deraterFactoryProvider, motorProductDataWithThermalParams.MotorProductData, ambientConditions);
		}
	}

	public static IDerater GetDerater2Use(
		IDeraterFactoryProvider deraterFactoryProvider,
		LinearMotorProductData motorProductData,
		AmbientConditionsMotor ambientConditions,
		double airGap)
	{
		// Linear motors skip the thermal-model switch; the given air gap is passed on together
		// with the catalog air gap and the air-gap force derating data.
		return GetDeraterForLinear(
			deraterFactoryProvider, motorProductData, ambientConditions, airGap);
	}

	private static IDerater GetThermalModelDerater(
		IDeraterFactoryProvider deraterFactoryProvider,
		MotorProductData motorProductData,
		AmbientConditionsMotor ambientConditions)
	{
		// Only the WaterCooling method counts as water cooling; every other cooling method makes
		// the provider use the ambient temperature.
		ICoolantTemperatureProvider? coolantProvider = new CoolantTemperatureProvider(motorProductData.BasicData.CoolingMethod == CoolingMethod.WaterCooling, ambientConditions, motorProductData.BasicData.CoolantTempRated);

		ThermalModelDeraterFactoryInput? factoryInput = new ThermalModelDeraterFactoryInput(
			motorProductData.BasicData.DeratingType,
			motorProductData.BasicData.DeratingCurveRotationSpeed,
			motorProductData.BasicData.DeratingCurveTorque,
			motorProductData.BasicData.MotorTechnology,
			coolantProvider, ambientConditions.CommonConditions.InstallationAltitude);

		// The factory is chosen by the generic input type, so the record type built here decides
		// which registered factory creates the derater.
		var derater = deraterFactoryProvider.GetDeraterFactory<ThermalModelDeraterFactoryInput>().CreateDerater(factoryInput);
		return derater;
	}

	private static IDerater GetStandardDerater(
		IDeraterFactoryProvider deraterFactoryProvider,
		MotorProductData motorProductData,
		AmbientConditionsMotor ambientConditions)
	{
		ICoolantTemperatureProvider? coolantProvider = new CoolantTemperatureProvider(
			motorProductData.BasicData.CoolingMethod == CoolingMethod.WaterCooling,
			ambientConditions,
			motorProductData.BasicData.CoolantTempRated);

		// Takes the same inputs as the thermal-model path; only the input record type differs,
		// which routes the request to the standard factory.
		StandardDeraterFactoryInput? factoryInput = new StandardDeraterFactoryInput(
			motorProductData.BasicData.DeratingType,
			motorProductData.BasicData.DeratingCurveRotationSpeed,
			motorProductData.BasicData.DeratingCurveTorque,
			motorProductData.BasicData.MotorTechnology,
			coolantProvider,
			ambientConditions.CommonConditions.InstallationAltitude);

		var derater = deraterFactoryProvider.GetDeraterFactory<StandardDeraterFactoryInput>().CreateDerater(factoryInput);
		return derater;
	}

	private static IDerater GetDeraterForLinear(
		IDeraterFactoryProvider deraterFactoryProvider,
		LinearMotorProductData motorProductData,
		AmbientConditionsMotor ambientConditions,
		double airGap)
	{
		bool isWaterCooling = (motorProductData.OpData.CoolingMethod == CoolingMethodLinearMotor.WaterCooling);

		// Without water cooling data there is no rated temperature. Even with catalog selection,
		// the provider then falls back to the coolant temperature from the common conditions.
		ICoolantTemperatureProvider? coolantProvider = new CoolantTemperatureProvider(
			isWaterCooling, ambientConditions, (motorProductData.WaterCoolingData == null) ? null : new SZDouble(motorProductData.WaterCoolingData.CoolantTempRated));

		LinearDeraterFactoryInput? factoryInput = new LinearDeraterFactoryInput(
			motorProductData.OpData.DeratingCurveForce, coolantProvider, ambientConditions.CommonConditions.InstallationAltitude,
			motorProductData.BasicData.DeratingAirGapMotorForce, airGap, motorProductData.BasicData.AirGap);

		var derater = deraterFactoryProvider.GetDeraterFactory<LinearDeraterFactoryInput>().CreateDerater(factoryInput);
		return derater;
	}
}
