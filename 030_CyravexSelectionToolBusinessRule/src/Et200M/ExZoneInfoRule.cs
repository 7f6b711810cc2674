/*
 * Reuses the shared Ex zone info rule from its base class and limits it to ET200_M devices through
 * When().
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200M;

public class ExZoneInfoRule : BaseExZoneInfoRule
{
    public override bool When()
    {
        if (false == base.When())
        {
            return false;
        }
        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);   
    }
}
