namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Schedule
{
	using System;
	using Cyravex.Shared.Units;

	/// <summary>
	/// Task for the scheduler.
	/// </summary>
	internal interface ISequentialTask : IEquatable<ISequentialTask>
	{
		/// <summary>
		/// Gets the run time on the co-proc.
		/// </summary>
		ValueWithUnit RunTime { get; }

		/// <summary>
		/// Gets the cycle time of the task.
		/// </summary>
		ValueWithUnit CycleTime { get; }

		/// <summary>
		/// Gets the priority for the scheduler.
		/// </summary>
		int Priority { get; }

		/// <summary>
		/// Gets the cycle type of the task
		/// </summary>
		string CycleType { get; }

		/// <summary>
		/// Gets the maximum amount of executions for the task.
		/// </summary>
		int MaxAmountToSchedule { get; }

		/// <summary>
		/// Gets the current amount of executions fo the task.
		/// </summary>
		int Executions { get; }

		/// <summary>
		///  Gets the initial start time for the task.
		/// </summary>
		ValueWithUnit InitialStartTime { get; }
	}
}
