using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

/// <summary>
/// Rule object for one controller model; the Additional overrides below always return zero, so no extra axes,
/// spindles, channels or mode groups are counted. The maximum axis count comes from the PPU.
/// </summary>
internal class Sinumerik808DAdvancedDevice : SinumerikBaseDevice
{
    public Sinumerik808DAdvancedDevice(Device device, ISolutionGraph graph,
        ISinumerik808DataProvider dataProvider)
        : base(device, graph, dataProvider)
    {
        _dataProvider = dataProvider;
    }

    private readonly ISinumerik808DataProvider _dataProvider;

    /// <summary>
    /// The maximum axis count of the selected PPU; 0 without one.
    /// </summary>
    public override int GetMaxAxesCount()
    {
        var ppu = GetCpuMlfb();
        return string.IsNullOrEmpty(ppu) ? 0 : _dataProvider.MaximumAxisCount(ppu);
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
