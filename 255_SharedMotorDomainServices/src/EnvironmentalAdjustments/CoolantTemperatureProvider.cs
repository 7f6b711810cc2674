/*
 * Chooses the coolant temperature that derating uses, from the cooling method, the ambient
 * conditions and an optional rated coolant temperature.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

public class CoolantTemperatureProvider : ICoolantTemperatureProvider
{
	private readonly bool _isWaterCooling;
	private readonly AmbientConditionsMotor _ambientConditionsMotor;
	private readonly SZDouble? _coolantTempRated;

	public CoolantTemperatureProvider(bool isWaterCooling, AmbientConditionsMotor ambientConditionsMotor, SZDouble? coolantTempRated)
	{
		Precondition.IsNotNull(ambientConditionsMotor, nameof(ambientConditionsMotor));

		_isWaterCooling = isWaterCooling;
		_ambientConditionsMotor = ambientConditionsMotor;
		_coolantTempRated = coolantTempRated;
	}

	/// <summary>
	/// Air-cooled motors always use the ambient temperature. Water-cooled motors use the rated
	/// value only when the conditions select the catalog value and a rated value exists. In every
	/// other case, including catalog selection without a rated value, the coolant temperature from
	/// the common conditions is returned.
	/// </summary>
	public double GetCoolantTemperature()
	{
		if (!_isWaterCooling)
		{
			return _ambientConditionsMotor.CommonConditions.AmbientTemperature;
		}

		if (_ambientConditionsMotor.CoolantTempSource == CoolantTemperatureSelection.CatalogValue && _coolantTempRated != null)
		{
			return _coolantTempRated.Value.Value;
		}

		return _ambientConditionsMotor.CommonConditions.CoolantTemperature;
	}
}
