/*
 * Runs the inherited temperature-module check only for devices whose type id is "LOGO8", after the
 * base condition passes.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8
{
    public class TemperatureModuleNotFittingRule : BaseTemperatureModuleNotFittingRule
	{
		public override bool When()
		{
			if (!base.When())
			{
				return false;
			}

			return IterateDevices(d => "LOGO8" == d.DeviceTypeId);
		}
	}
}
