namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Schedule
{
	using Cyravex.SelectionTool.Business.Calculation.MotionControl;

	/// <summary>
	/// Determines the run time / cycle time of the perodic work.
	/// </summary>
	internal interface IScheduler
	{
		/// <summary>
		/// Gets the schedule.
		/// </summary>
		/// <param name="configuration">Scheduler configuration to use.</param>
		/// <returns>Returns the schedule.</returns>
		ISchedule Schedule(IScheduleConfiguration configuration);
	}
}
