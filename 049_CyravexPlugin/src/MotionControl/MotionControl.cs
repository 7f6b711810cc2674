// Written from the callers (016 AxisTypes, PluginMotionControlConnectionAccessor, BackendServiceContainer,
// 190 SizerPlcConfiguration, 194 MotionControlAccessor/TstAxis/TstSafetyFlagExtensions, IMotionControl): the motion
// control part of the plug-in contract.
namespace Cyravex.Plugin.MotionControl;

/// <summary>
///   The axis types that a motion controller can drive (the device property of each is mapped by 016 AxisTypes).
/// </summary>
[PublicAPI]
public enum AxisType
{
    RotationAxis,
    PositionAxis,
    SynchronizingAxisAxis,
    CamDisc1000AxesAxis,
    CamDisc10000AxesAxis,
    CamDisc600SegmentsAxis,
    CamDisc6000SegmentsAxis,
    Kinematic2Axis,
    Kinematic3Axis,
    Kinematic4Axis,
    Kinematic5Axis,
    Kinematic6Axis,
    ExternalEncoderAxis,
    MeasuringInputAxis,
    OutputCamAxisAxis,
    CamTrackAxis,
    CamOcAxis,
    MainAxisAxis,
    ExternalPlcAuxiliaryAxis,
    FeedAxis,
    LeadAxisProxyAxis,
    NcAuxiliarySpindleAxis,
    NcPositionAxisAxis,
    DriveControlledAxisAxis,
    MotionInterpreterAxis,
    SuperTrakShuttlesNumberAxis,
    MultiCarrierSystemCarriersNumberAxis,
    MultiCarrierSystemSegmentsNumberAxis,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    DisabledAxis,
    LiftTechnologyAxis,
    PositioningAxisWithCrane,
    PositioningAxisWithExtractor,
    PositioningAxisWithGantry,
    PositioningAxisWithoutExtractor,
    SinumerikMachineAxis,
    SinumerikMachineAxis_New,
    SinumerikMachineAxis_New_Gantry,
    SinumerikNcAxis,
    SinumerikNcAxisWithoutControllerConnection,
    SpindleWithCraneControlledFromOnboard,
    SpindleWithExtractorControlledFromOnboard,
    SpindleWithGantryControlledFromOnboard,
    SpindleWithoutExtractorControlledFromOnboard,
    Synchronous360AxisWithExtractorControlledFromOnboard,
    Synchronous360AxisWithoutExtractorControlledFromOnboard,
    SynchronousAxisWithExtractor,
    SynchronousAxisWithoutExtractor,

    // The NC spindle of the Sinumerik controllers (269), which no member above names; added after the existing ones.
    NcSpindleAxis
}

/// <summary>
///   Safety functions of an axis. The bits 2, 4, 2048, 4096, 8192 and 16384 carry functions without a name here.
/// </summary>
[Flags, PublicAPI]
public enum SafetyFlags
{
    None = 0,
    SafeStop = 1,
    SafeRunningMonitoring = 8,
    SafelyLimitedSpeed = 16,
    SafeMotionDirection = 32,
    SafelyReducedSpeed = 64,
    Dead = 128,
    EmergencyStop = 256,
    SafelyLimitedPosition = 512,
    PositionCheckedSafely = 1024
}

/// <summary>
///   An axis connected to a motion controller.
/// </summary>
[PublicAPI]
public interface IAxis
{
    AxisType AxisType { get; }

    SafetyFlags Flags { get; }
}

/// <summary>
///   Supplied by a plug-in: the axes that its objects connect to a motion controller.
/// </summary>
[PublicAPI]
public interface IMotionControlConnectionAccessor
{
    int GetConnectedAxesCount(IReadOnlyDevice device, AxisType axisType);

    IEnumerable<IAxis> GetAxes(IReadOnlyDevice device);
}

/// <summary>
///   Reads the consequences of a PLC's configuration (e.g. how many axes of a kind it takes).
/// </summary>
[PublicAPI]
public interface IPlcConfiguration
{
    T GetConsequence<T>(IReadOnlyDevice device, string key);
}
