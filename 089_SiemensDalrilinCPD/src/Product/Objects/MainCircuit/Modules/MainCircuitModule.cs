/*
 * Main circuit module: the shared ReferenceInstance uses the private constructor, while the public
 * one passes a basic view submodule to the base class.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainCircuit.Modules
{
	public class MainCircuitModule : MainCircuitModuleBase
	{
		public static MainCircuitModule ReferenceInstance { get; } = new MainCircuitModule();

		public MainCircuitModule(MainCircuitBasicViewSubModuleBase basicViewSubModule) : base(basicViewSubModule)
		{ }

		private MainCircuitModule() { }
	}
}
