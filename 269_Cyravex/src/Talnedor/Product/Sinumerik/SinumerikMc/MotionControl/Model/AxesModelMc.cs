/*
 * Holds integer counts of each kind of axis, spindle, cam, encoder and measuring input for a
 * SinumerikMc configuration. MotionControlAxisOption takes it as its model, and every count starts
 * at zero.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

internal class AxesModelMc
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

    public int DriveControlledAxes { get; set; }
}
