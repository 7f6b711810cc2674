/*
 * Holds counts of axes, spindles, channels and related functions, plus CNC and PLC memory sizes,
 * that the motion control options read and write.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;

internal class AxesModelOne
{
    public int CamTracks { get; set; }
    public int ExternalEncoders { get; set; }
    public int ExternalPlcAuxiliaryAxes { get; set; }
    public int MeasuringInputs { get; set; }
    public int NcFeedAxes { get; set; }
    public int NcPositionAxes { get; set; }
    public int NcSpindles { get; set; }
    public int OutputCams { get; set; }
    public int PositionAxes { get; set; }
    public int RotationAxes { get; set; }
    public int SynchronizationAxes { get; set; }
    public int NcAuxiliarySpindles { get; set; }
    public int ModeGroups { get; set; }
    public int MachiningChannels { get; set; }
    /// <summary>
    /// The memory sizes are doubles because PlcMemoryOption rounds PlcRam to steps that need not be
    /// whole numbers.
    /// </summary>
    public double CncRam { get; set; }
    public double PlcRam { get; set; }
}
