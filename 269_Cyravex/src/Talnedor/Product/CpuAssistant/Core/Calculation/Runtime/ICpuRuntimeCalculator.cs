namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Runtime
{
	using Cyravex.Shared.Units;

	/// <summary>
	/// Calculator for the runtime on the cpu.
	/// </summary>
	internal interface ICpuRuntimeCalculator
	{
		/// <summary>
		/// Gets the cycle time of the cpu in milliseconds.
		/// </summary>
		/// <returns>Returns the cycle time calculated.</returns>
		ValueWithUnit RuntimeMilliseconds();
	}
}
