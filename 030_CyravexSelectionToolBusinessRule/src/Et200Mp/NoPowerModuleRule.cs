/*
 * Applies the inherited no-power-module check from BaseNoPowerModuleRule to ET200_MP devices only.
 * The base condition must hold before any devices are iterated.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp;

public class NoPowerModuleRule : BaseNoPowerModuleRule, IAcknowledgeableRule
{
	public override bool When()
	{
		if (base.When())
		{
			return IterateDevices((Device d) => "ET200_MP" == d.DeviceTypeId);
		}
		return false;
	}
}
