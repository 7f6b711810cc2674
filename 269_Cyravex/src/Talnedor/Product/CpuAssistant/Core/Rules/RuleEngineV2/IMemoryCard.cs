namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2
{
	using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

	/// <summary>
	/// Interface for all required parameters of a MemoryCard for the RuleEngine
	/// </summary>
	internal interface IMemoryCard : IAccessory
	{
		/// <summary>
		/// Gets the capacity of the memory card in MB.
		/// </summary>
		double Capacity { get; }

		/// <summary>
		/// <c>true</c> if the memory card is for full 4D+KP config.
		/// </summary>
		/// <returns>True if the memory card is for full 4D+KP config.</returns>
		bool IsKinPlusMemoryCard();
	}
}
