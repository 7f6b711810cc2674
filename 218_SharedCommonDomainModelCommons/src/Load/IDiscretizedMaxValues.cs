namespace Shared.Common.DomainModel.Commons.Load;


/// <summary>
/// Holds the maximum values of the discretized load.
/// </summary>
public interface IDiscretizedMaxValues
{
	/// <summary>
	/// Gets or sets the maximum work load.
	/// </summary>
	double MaximumWorkLoad { get; set; }

	/// <summary>
	/// Gets or sets the maximum work speed at maximum work load.
	/// </summary>
	double MaximumWorkSpeedAtMaximumWorkLoad { get; set; }

	/// <summary>
	/// Gets or sets the maximum work speed.
	/// </summary>
	double MaximumWorkSpeed { get; set; }

	/// <summary>
	/// Gets or sets the sign of the work load.
	/// </summary>
	int SignOfWorkLoad { get; set; }

	/// <summary>
	/// Gets or sets the acceleration at maximum work load.
	/// </summary>
	double AccelerationAtMaximumWorkLoad { get; set; }

	/// <summary>
	/// Gets or sets the sum of inertia related to the load side [kgm^2].
	/// </summary>
	double SumOfInertiaLoadSide { get; set; }

	/// <summary>
	/// Gets or sets the sum of inertia related to the motor side [kgm^2].
	/// </summary>
	double AdditionalInertiaMotorSide { get; set; }

	/// <summary>
	/// Gets or sets the total number of switching operations.
	/// </summary>
	int TotalSwitchingOperations { get; set; }

	/// <summary>
	/// Gest or set the maximum static torque on the load side.
	/// </summary>
	double? MaximumStaticWorkLoad { get; set; }

	/// <summary>
	/// Gest or set the minimum constant work speed on the axis.
	/// </summary>
	double? MinimumConstantWorkSpeed { get; set; }
}
