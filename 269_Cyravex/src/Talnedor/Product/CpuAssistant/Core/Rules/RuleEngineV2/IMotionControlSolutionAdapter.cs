namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2
{
	using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
	using Cyravex.Business.SelectionTool.Model;
	using Module = Cyravex.Business.SelectionTool.Model.Module;
	using Accessory = Cyravex.Business.SelectionTool.Model.Accessory;

	/// <summary>
	/// Interface for all required parts of the solution
	/// </summary>
	internal interface IMotionControlSolutionAdapter
	{
		/// <summary>
		/// Gets the base solution adapter.
		/// </summary>
		/// <value>The base solution adapter.</value>
		ISolutionAdapter BaseSolutionAdapter { get; }

		/// <summary>
		/// Creates a new CPU object based on Module type
		/// </summary>
		/// <param name="cpu">a Module</param>
		/// <returns>ICpu</returns>
		ICpu CreateCpu(Module cpu);

		/// <summary>
		/// Creates a new MemoryCard object based on Accessory type
		/// </summary>
		/// <param name="accessory">a Accessory</param>
		/// <returns>IMemoryCard</returns>
		IMemoryCard CreateMemoryCard(Accessory accessory);
	}
}
