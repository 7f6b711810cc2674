/*
 * Decides whether the Result page is shown, checking again whenever the outside periphery, CPU or
 * IM MLFB options change.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    using System.Collections.Generic;
    using System.Linq;
    using Graph;
    using Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

    internal class ResultPageVisibility : TriggeredAction
	{
		public ResultPageVisibility(ServiceWrapper serviceWrapper)
			: base(serviceWrapper)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "PeripheryOutside";
				yield return "Cpu";
				yield return "ImMlfb";
			}
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			var result = UserSelectionStructureHelper.GetPage(model, "Result");

			result.Visible = IsVisible(model);
		}

		private static bool IsVisible(IGraph model)
		{
			// Any outside periphery device type makes the page visible, whatever the other checks
			// would give.
			if (StructureHelper.HasPeripheryOutsideDeviceType(model))
			{
				return true;
			}

			var controlIsPc = StructureHelper.HasControlDeviceType(model);
			var hasPcCpuMlfb = StructureHelper.GetCpuMlfbOption(model).HasValue;
			var hasSwControllerMlfb = StructureHelper.GetTypeOfSoftwareControllerOption(model).HasValue;

			var peripheryInterfaceIsPc = StructureHelper.HasPeripheryInsideDeviceType(model);
			var peripheryArrowsAllHaveIm = StructureHelper.GetUnitImPairsInside(model)
				.All(pair => StructureHelper.GetImMlfbOption(model, pair.Im).HasValue);

			// With neither a control nor an inside periphery device type, the page stays hidden.
			if (!controlIsPc && !peripheryInterfaceIsPc)
			{
				return false;
			}

			// Each chosen part must be complete: a control needs a CPU MLFB or a software
			// controller type, and inside periphery needs an IM MLFB on every pair. All returns
			// true when there are no pairs. Example: a control with only a software controller
			// type and no inside periphery gives true && true.
			return (hasPcCpuMlfb || hasSwControllerMlfb || !controlIsPc)
			       && (peripheryArrowsAllHaveIm || !peripheryInterfaceIsPc);
		}
	}
}
