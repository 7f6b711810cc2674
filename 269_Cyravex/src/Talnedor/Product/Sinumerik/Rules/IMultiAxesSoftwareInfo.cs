/*
 * Groups four settable software entries: axes and spindles, position axes, channels, and multiple
 * axes and spindles.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.Rules
{
    internal interface IMultiAxesSoftwareInfo
    {
        SoftwareInfo AxesAndSpindleSoftware { get; set; }
        SoftwareInfo PosAxesSoftware { get; set; }
        SoftwareInfo ChannelSoftware { get; set; }
        SoftwareInfo MultipleAxesAndSpindleSoftware { get; set; }
    }
}
