namespace Shared.Common.DomainModel.Commons.Load;

/// <summary>
/// Two subsequent load points and calculated values equal to or derived from the two load points.
/// </summary>
public interface ILoadCycleSegment : ICloneable<ILoadCycleSegment>
{
	/// <summary>
	/// Gets the average work speed [rpm].
	/// </summary>
	double AverageWorkSpeed { get; }

	/// <summary>
	/// Gets the effective work load [Nm].
	/// </summary>
	double EffectiveWorkLoad { get; }

	/// <summary>
	/// Gets the average work acceleration [rad/s^2].
	/// </summary>
	double AverageAcceleration { get; }

	/// <summary>
	/// Gest a value indicating whether the output force/torque is 0.
	/// </summary>
	/// <value>
	/// <see langword="true" /> if the work load is zero.
	/// </value>
	bool IsWorkLoadOff { get; }
}
