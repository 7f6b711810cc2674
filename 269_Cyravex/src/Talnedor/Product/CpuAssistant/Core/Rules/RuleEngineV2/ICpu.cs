namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2
{
	using Business.SelectionTool.RulePrototype;
	using Calculation;
	using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

	/// <summary>
	/// Interface for all required parameters of a CPU for the RuleEngine
	/// </summary>
	internal interface ICpu : IModule
	{
		/// <summary>
		/// Gets the memory card.
		/// </summary>
		/// <value>The memory card.</value>
		IMemoryCard MemoryCard { get; }

		/// <summary>
		/// Gets a value indicating whether this cpu supports kinematic with complete 4D+CP programming.
		/// </summary>
		bool IsKinematic4DPlusCapable { get; }
	}
}
