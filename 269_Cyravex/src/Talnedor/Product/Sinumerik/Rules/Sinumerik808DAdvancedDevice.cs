using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

/// <summary>
/// Rule object for one controller model; each override below always returns zero, so no extra axes,
/// spindles, channels or mode groups are counted.
/// </summary>
internal class Sinumerik808DAdvancedDevice : SinumerikBaseDevice
{
    public Sinumerik808DAdvancedDevice(Device device, ISolutionGraph graph,
        ISinumerik808DataProvider dataProvider)
        : base(device, graph, dataProvider)
    {
    }

    public override int GetAdditionalNcInterpolationAxisAndSpindleCount()
    {
        return 0;
    }

    public override int GetAdditionalMachiningChannels()
    {
        return 0;
    }

    public override int GetAdditionalModeGroups()
    {
        return 0;
    }

    public override int GetAdditionalNcPositioningAxisAndAuxiliarySpindleCount()
    {
        return 0;
    }
}
