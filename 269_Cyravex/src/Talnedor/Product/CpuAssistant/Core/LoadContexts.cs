namespace Cyravex.Talnedor.Product.CpuAssistant.Core
{
	/// <summary>
	/// Data context for the actual calculation values
	/// </summary>
	public struct LoadContexts
	{
		/// <summary>
		/// Identifies the context for the load by motion control
		/// </summary>
		public const string MotionControl = "MotionControl";

		/// <summary>
		/// Identifies the context for the load by failsafe
		/// </summary>
		public const string Failsafe = "Failsafe";

		/// <summary>
		/// Identifies the context for the load by CPU b,m,f,c
		/// </summary>
		public const string CpuLoad = "CpuLoad";

		/// <summary>
		/// Identifies the context for the load by communication
		/// </summary>
		public const string Communication = "Communication";

		/// <summary>
		/// Identifies the context for the calculation model of motion control
		/// </summary>
		public const string MotionControlCpuAssistant = "MotionControlCpuAssistant";

		/// <summary>
		/// Identifies the context for the calculation model of failsafe
		/// </summary>
		public const string SafetyCpuAssistant = "SafetyCpuAssistant";
	}
}
