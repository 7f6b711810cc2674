namespace Shared.Common.DomainModel.Commons.Load;

using Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents a load point.
/// </summary>
public interface ILoadPoint
{
	/// <summary>
	/// Gets or sets the work speed.
	/// </summary>
	double Speed { get; set; }

	/// <summary>
	/// Gets or sets the force/torque.
	/// </summary>
	double Torque { get; set; }

	/// <summary>
	/// Gets or sets the work acceleration.
	/// </summary>
	double Acceleration { get; set; }

	/// <summary>
	/// Gets or sets the generating part of the torque due to gravity only.
	/// <para>
	/// The part with considered efficiency.
	/// </para>
	/// </summary>
	double TorqueGravityRegenerative { get; set; }

	/// <summary>
	/// Gets or sets the generating part of the torque due to friction only.
	/// <para>
	/// The part with considered efficiency.
	/// </para>
	/// </summary>
	double TorqueFrictionRegenerative { get; set; }

	/// <summary>
	/// Gets or sets the force/torque due to gravity.
	/// </summary>
	double TorqueGravityWithoutEfficiency { get; set; }

	/// <summary>
	/// Gets or sets the force/torque due to friction.
	/// </summary>
	double TorqueFrictionWithoutEfficiency { get; set; }

	/// <summary>
	/// Gets or sets the load inertia. In the case of a rotary axis with translational load the inertia is the translated value.
	/// </summary>
	double Inertia { get; set; }

	/// <summary>
	/// Gets or sets the index of the movement section.
	/// </summary>
	int MovementIndex { get; set; }

	/// <summary>
	/// Gets or sets the type of pause between this and the next load point.
	/// </summary>
	PauseType PauseType { get; set; }
}
