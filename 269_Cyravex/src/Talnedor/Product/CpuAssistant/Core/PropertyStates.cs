namespace Cyravex.Talnedor.Product.CpuAssistant.Core
{
	/// <summary>
	/// States for property value states
	/// </summary>
	public enum PropertyStates
	{
		/// <summary>
		/// No specific state, default colors.
		/// </summary>
		None,

		/// <summary>
		/// Values shown in red.
		/// </summary>
		Warning,
	}
}
