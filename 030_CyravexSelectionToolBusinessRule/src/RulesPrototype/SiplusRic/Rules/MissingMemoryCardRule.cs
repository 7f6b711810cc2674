/*
 * Reports a SIPLUS RIC device with no memory card anywhere. Devices on the software controller
 * type are skipped, as is any device with its own card or whose controller's card is not a
 * NullAccessory; only then is a MissingAccessoryResult yielded.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic.Rules;

internal class MissingMemoryCardRule : IRule<ISiplusRicDevice>
{
	public IEnumerable<IResult> Execute(ISiplusRicDevice device)
	{
		if (device.ControllerDeviceType == "S7_1500_Software_Controller")
		{
			yield break;
		}

		if (device.HasMemoryCard)
		{
			yield break;
		}

		if (device.ControllerMemoryCard is not NullAccessory)
		{
			yield break;
		}

		yield return new MissingAccessoryResult(device);
	}
}
