/*
 * Fluent builder that collects the motor dimensioning choices one With call at a time and hands
 * them all to the MotorDimensioningSpecifications constructor in Build. Each With method
 * overwrites its field and returns the same builder, so calls can come in any order and the last
 * call for a field wins. Fields never set reach the constructor as null, except the two List
 * fields, which start empty.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using System.Collections.Generic;

namespace Shared.Motor.DomainModel.Builders;

public sealed class MotorDimensioningSpecificationsBuilder
{
	public MotorDimensioningSpecificationsBuilder()
	{
	}

	private BrakeRequired? _brakeRequired;
	/// <summary>
	/// Has no initial value, unlike the inertia class and rated speed lists, so Build passes null
	/// here unless WithCoolingMethod was called.
	/// </summary>
	private IReadOnlyList<CoolingMethod> _coolingMethods;
	private OptimizedFor? _optimizedFor;
	private EfficiencyClass? _efficiencyClass;
	private PoleSpeedFrequencySelection? _poleSpeedFrequency;
	private WindingsSelection? _windings;
	private ControlMode? _selectedControlMode;
	private TemperatureClass? _selectedTemperatureClass;
	private SZDouble? _inertiaRatioLimit;
	private SpeedRange? _speedRange;
	private InverterMounting? _inverterMounting;
	private DaisyChain? _daisyChain;
	private PulseFrequency? _pulseFrequency;
	/// <summary>
	/// Starts empty so Build does not pass null for inertia classes or rated speeds unless a caller
	/// explicitly sets null.
	/// </summary>
	private List<InertiaClass> _inertiaClasses = [];
	private List<RatedSpeed> _ratedSpeeds = [];
	private GearLubricant? _gearLubricant;
	private SZDouble? _assumedOrSelectedMotorCableLength;

	/// <summary>
	/// Arguments are positional and must stay in the constructor's parameter order; two of them are
	/// SZDouble, so swapping those would still compile. The stored list references are passed on as
	/// they are, so a builder reused for several Build calls hands each call the same list objects.
	/// </summary>
	public MotorDimensioningSpecifications Build()
		=> new(
			_brakeRequired,
			_coolingMethods,
			_optimizedFor,
			_efficiencyClass,
			_poleSpeedFrequency,
			_windings,
			_selectedControlMode,
			_selectedTemperatureClass,
			_inertiaRatioLimit,
			_speedRange,
			_inverterMounting,
			_daisyChain,
			_pulseFrequency,
			_inertiaClasses,
			_ratedSpeeds,
			_gearLubricant,
			_assumedOrSelectedMotorCableLength);

	public MotorDimensioningSpecificationsBuilder WithAssumedOrSelectedMotorCableLength(SZDouble? value)
	{
		_assumedOrSelectedMotorCableLength = value;
		return this;
	}

	public MotorDimensioningSpecificationsBuilder WithBrakeRequired(BrakeRequired? value)
	{
		_brakeRequired = value;
		return this;
	}

	/// <summary>
	/// Stores the caller's list reference as is, so any change the caller makes to that list before
	/// Build is what Build passes on.
	/// </summary>
	public MotorDimensioningSpecificationsBuilder WithCoolingMethod(IReadOnlyList<CoolingMethod> value)
	{
		_coolingMethods = value;
		return this;
	}

	public MotorDimensioningSpecificationsBuilder WithOptimizedFor(OptimizedFor? value)
	{
		_optimizedFor = value;
		return this;
	}

	public MotorDimensioningSpecificationsBuilder WithEfficiencyClass(EfficiencyClass? value)
	{
		_efficiencyClass = value;
		return this;
	}

	public MotorDimensioningSpecificationsBuilder WithPoleSpeedFrequency(PoleSpeedFrequencySelection? value)
	{
		_poleSpeedFrequency = value;
		return this;
	}

	public MotorDimensioningSpecificationsBuilder WithWindingsSelection(WindingsSelection? value)
	{
		_windings = value;
		return this;
	}

	public MotorDimensioningSpecificationsBuilder WithControlMode(ControlMode? value)
	{
		_selectedControlMode = value;
		return this;
	}

	public MotorDimensioningSpecificationsBuilder WithTemperatureClass(TemperatureClass? value)
	{
		_selectedTemperatureClass = value;
		return this;
	}

	public MotorDimensioningSpecificationsBuilder WithInertiaRatioLimit(SZDouble? value)
	{
		_inertiaRatioLimit = value;
		return this;
	}

	public MotorDimensioningSpecificationsBuilder WithSpeedRange(SpeedRange? value)
	{
		_speedRange = value;
		return this;
	}

	public MotorDimensioningSpecificationsBuilder WithInverterMounting(InverterMounting? value)
	{
		_inverterMounting = value;
		return this;
	}

	public MotorDimensioningSpecificationsBuilder WithDaisyChain(DaisyChain? value)
	{
		_daisyChain = value;
		return this;
	}

	public MotorDimensioningSpecificationsBuilder WithPulseFrequency(PulseFrequency? value)
	{
		_pulseFrequency = value;
		return this;
	}

	/// <summary>
	/// Replaces the default empty list with the caller's instance; passing null here makes Build
	/// pass null as well.
	/// </summary>
	public MotorDimensioningSpecificationsBuilder WithInertiaClasses(List<InertiaClass> inertiaClasses)
	{
		_inertiaClasses = inertiaClasses;
		return this;
	}

	public MotorDimensioningSpecificationsBuilder WithRatedSpeeds(List<RatedSpeed> ratedSpeeds)
	{
		_ratedSpeeds = ratedSpeeds;
		return this;
	}

	public MotorDimensioningSpecificationsBuilder WithGearLubricant(GearLubricant? gearLubricant)
	{
		_gearLubricant = gearLubricant;
		return this;
	}
}
