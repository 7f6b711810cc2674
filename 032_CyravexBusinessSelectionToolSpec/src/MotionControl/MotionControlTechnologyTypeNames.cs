// Named technology-type keys of MotionControlTechnologyTypes (the same strings its lists and mappings hold), for callers that name one type.
namespace Cyravex.Business.SelectionTool.Specific.MotionControl;

public partial class MotionControlTechnologyTypes
{
    public const string PositionAxisNumber = "PositionAxisNumber";
    public const string SynchronizationAxisNumber = "SynchronizationAxisNumber";
    public const string MotionInterpreter = "MotionInterpreter";
    public const string SuperTrakShuttlesNumber = "SuperTrakShuttlesNumber";
    public const string MultiCarrierSystemCarriersNumber = "MultiCarrierSystemCarriersNumber";
    public const string MultiCarrierSystemSegmentsNumber = "MultiCarrierSystemSegmentsNumber";
}
