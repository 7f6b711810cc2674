namespace Cyravex.Talnedor.Product.CpuAssistant.Core
{
	/// <summary>
	/// Used to determine if failsafe or motion control is active in the CPU.
	/// </summary>
	public interface ICpuAssistantHelper
	{
		/// <summary>
		/// Returns true if failsafe is turned on in safety module or cpu in given device.
		/// </summary>
		/// <param name="device">The device.</param>
		/// <returns>True if failsafe is turned on in cpu or in safety module</returns>
		bool IsFailsafeActive(Cyravex.Business.SelectionTool.Model.Device device);

		/// <summary>
		/// Returns true if the motion control is activated.
		/// </summary>
		/// <param name="device">The device.</param>
		/// <returns>True if the motion control is turned on in cpu.</returns>
		bool IsMotionControlActive(Cyravex.Business.SelectionTool.Model.Device device);
	}
}
