/*
 * Holds settable counts of NC position and feed axes, spindles, auxiliary spindles, channels and
 * mode groups, with no logic.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

class AxesModel828D
{
    public int NcPositionAxes { get; set; }

    public int NcFeedAxes { get; set; }

    public int NcSpindles { get; set; }

    public int NcAuxiliarySpindles { get; set; }

    public int HandlingChannels { get; set; }

    public int MachiningChannels { get; set; }

    public int ModeGroups { get; set; }
}
