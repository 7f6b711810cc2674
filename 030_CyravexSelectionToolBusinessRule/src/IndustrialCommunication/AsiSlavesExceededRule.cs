using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialCommunication;

/// <summary>
/// Plausibility check if the limit of ASi slaves has been exceeded
/// </summary>
public class AsiSlavesExceededRule : BaseAsiSlavesExceededRule
{
    /// <summary>
    /// Only devices of type "NetworkTransitions" are checked. The slave limit check itself comes
    /// from the base class.
    /// </summary>
    public override bool When()
    {
        if (!base.When()) return false;

        return IterateDevices(new Func<Device, bool>(d => "NetworkTransitions" == d.DeviceTypeId));
    }
}
