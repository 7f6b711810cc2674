namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Schedule
{
	using System;
	using System.Collections.Generic;
	using Cyravex.Shared.Units;

	/// <summary>
	/// Configuration of the scheduler.
	/// </summary>
	internal interface IScheduleConfiguration : IEquatable<IScheduleConfiguration>
	{
		/// <summary>
		/// Gets the tasks to schedule.
		/// </summary>
		IEnumerable<ISequentialTask> Tasks { get; }

		/// <summary>
		/// Gets the maximum run time.
		/// </summary>
		ValueWithUnit MaxRunTime { get; }
	}
}
