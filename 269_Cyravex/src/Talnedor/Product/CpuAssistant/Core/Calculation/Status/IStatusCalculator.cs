namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Status
{
	using Cyravex.SelectionTool.Business.Calculation.MotionControl;
	using Cyravex.Shared.Units;

	/// <summary>
	/// Status calculator for a module line of code.
	/// </summary>
	internal interface IStatusCalculator
	{
		/// <summary>
		/// Gets the maximum permitted values for the load from the catalog.
		/// </summary>
		ValueWithUnit LoadLimitCritical { get; }

		/// <summary>
		/// Gets the maximum permitted values for the load from the catalog.
		/// </summary>
		ValueWithUnit LoadLimitExceeded { get; }

		/// <summary>
		/// Retrieves the status by <see cref="StatusByRequirements"/> and <see cref="StatusByLoad"/>.
		/// </summary>
		/// <returns>Determined status.</returns>
		CpuLoadStatus StatusOverall();

		/// <summary>
		/// Retrieves the current status of the load.
		/// </summary>
		/// <returns>Determined status.</returns>
		CpuLoadStatus StatusByLoad();

		/// <summary>
		/// Retrieves the current status by the requirements.
		/// </summary>
		/// <returns>Determined status.</returns>
		CpuLoadStatus StatusByRequirements();
	}
}
