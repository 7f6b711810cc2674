/*
 * Yields one result for a SIPLUS RIC device that is connected to a controller, is not on the
 * software controller type, and has its own memory card. The matching enforcer then removes that
 * card and may add a copy to the controller's CPU.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic.Rules;

internal class SiplusRicWithSoftwareConnectionHasMemoryCardOnlyInControllerRule : IRule<ISiplusRicDevice>
{
	public IEnumerable<IResult> Execute(ISiplusRicDevice device)
	{
		if (device.ControllerDeviceType == "S7_1500_Software_Controller")
		{
			yield break;
		}

		if (!device.HasConnectionToController)
		{
			yield break;
		}

		if (!device.HasMemoryCard)
		{
			yield break;
		}

		yield return new SiplusRicWithSoftwareConnectionHasMemoryCardOnlyInControllerResult(device);
	}
}
