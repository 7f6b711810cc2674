using Cyravex.Business.SelectionTool.Plugin;

namespace Cyravex.Business.SelectionTool.Specific.MotionControl;

/// <summary>
/// Holds the motion control axis accessors that the plug-ins contribute (the plug-in loader adds one per plug-in
/// accessor); <see cref="MotionControlService" /> sums the axes they report as connected to a device.
/// </summary>
public class MotionControlAccessorProvider : IMotionControlAccessorProvider
{
    public ICollection<IMotionControlAxisAccessor> Providers { get; } = new List<IMotionControlAxisAccessor>();
}
