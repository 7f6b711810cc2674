/*
 * Fluent builder for GearedDimensioningSpecifications. Each With method stores its value,
 * replacing any earlier one, and returns the same builder for chaining. Build passes both parts to
 * the constructor as they are, with null for any part never set.
 */
namespace Shared.Motor.DomainModel.Builders;

public class GearedDimensioningSpecificationsBuilder
{
	public GearedDimensioningSpecificationsBuilder()
	{
	}

	private MotorDimensioningSpecifications? _motorDimSpecs;
	private GearedSpecificDimSpecs? _gearedSpecificDimSpecs;

	public GearedDimensioningSpecifications Build()
		=> new(_motorDimSpecs, _gearedSpecificDimSpecs);

	public GearedDimensioningSpecificationsBuilder WithMotorDimensionSpecifications(MotorDimensioningSpecifications? value)
	{
		_motorDimSpecs = value;
		return this;
	}

	public GearedDimensioningSpecificationsBuilder WithGearedSpecificDimSpecs(GearedSpecificDimSpecs? value)
	{
		_gearedSpecificDimSpecs = value;
		return this;
	}
}
