/*
 * Flags a SIPLUS RIC device connected to a controller whose CPU is of type "CpuTechnology", except
 * on the software controller type; any failed check ends the rule with no result.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic.Rules;

internal class TechnologyCpuNotCompatibleRule : IRule<ISiplusRicDevice>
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

		if (!device.ControllerHasCpu)
		{
			yield break;
		}

		if (!device.IsCpuOfType("CpuTechnology"))
		{
			yield break;
		}

		yield return new TechnologyCpuNotCompatibleResult(device);
	}
}
