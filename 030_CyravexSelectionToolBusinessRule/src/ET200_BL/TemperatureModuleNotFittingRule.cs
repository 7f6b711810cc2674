/*
 * Applies the shared ET200 temperature-module fit check to ET200_BL devices by narrowing the base
 * rule's When to that device type.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_BL;

public sealed class TemperatureModuleNotFittingRule : BaseEt200TemperatureModuleNotFittingRule
{
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        return IterateDevices(d => d.DeviceTypeId == "ET200_BL");
    }
}
