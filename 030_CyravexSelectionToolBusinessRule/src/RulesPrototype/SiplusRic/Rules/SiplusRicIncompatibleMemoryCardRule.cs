/*
 * Warns when the controller's memory card is not a SIPLUS RIC card. Devices on the software
 * controller type or with a "CpuTechnology" CPU are skipped, as are controllers without a card. A
 * card whose device type is SiplusRic passes, and any other card yields an
 * IncompatibleMemoryCardResult.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic.Rules;

internal class SiplusRicIncompatibleMemoryCardRule : IRule<ISiplusRicDevice>
{
	public IEnumerable<IResult> Execute(ISiplusRicDevice device)
	{
		if (device.ControllerDeviceType == "S7_1500_Software_Controller")
		{
			yield break;
		}

		if (device.IsCpuOfType("CpuTechnology"))
		{
			yield break;
		}

		if (device.ControllerMemoryCard is NullAccessory)
		{
			yield break;
		}

		if (device.ControllerMemoryCard.IsMemberOfDeviceType("SiplusRic"))
		{
			yield break;
		}

		// SIPLUS RIC memory cards are the only accepted memory card
		yield return new IncompatibleMemoryCardResult(device);
	}
}
