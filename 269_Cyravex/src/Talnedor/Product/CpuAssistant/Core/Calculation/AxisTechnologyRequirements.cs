namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation
{
	using System;

	/// <summary>
	/// Helper for the different technologies in the solution.
	/// </summary>
	[Flags]
	internal enum AxisTechnologyRequirements
	{
		/// <summary>
		/// Nothing specified.
		/// </summary>
		None = 0,

		/// <summary>
		/// Kinematics in solution.
		/// </summary>
		Kinematics = 1,

		/// <summary>
		/// Shuttles in solution.
		/// </summary>
		SuperTrakShuttles = 2,

		/// <summary>
		/// Carrier in solution.
		/// </summary>
		MultiCarrierSystemCarriers = 4,

		/// <summary>
		/// Mixed FCS in solution.
		/// </summary>
		MixedFlexibleConveyanceSolutions = MultiCarrierSystemCarriers | SuperTrakShuttles,
	}
}
