/*
 * Hides every changed option whose tree id starts with the CpuIm software controller path and ends
 * with EnergySuiteOption. Triggers yields three names, and Execute inspects only the options it is
 * handed.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;

namespace Cyravex.Talnedor.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
	internal class CpuImRtShowEnergyRuntimeOptions : TriggeredAction
	{
		public CpuImRtShowEnergyRuntimeOptions(ServiceWrapper serviceWrapper) : base(serviceWrapper)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "Cpu";
				yield return "EnergySuiteOption";
				yield return "SoftwareController";
			}
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			foreach (var option in changedOptions)
			{
				// Both the prefix and the suffix must match, so an EnergySuiteOption outside the
				// software controller subtree keeps its current visibility.
				if (option.TreeId.StartsWith("PlantConfiguration.CpuIm.SoftwareController") && option.TreeId.EndsWith("EnergySuiteOption"))
				{
					// Visibility is only ever set to false here and is never restored.
					option.Visible = false;
				}
			}
		}
	}
}
