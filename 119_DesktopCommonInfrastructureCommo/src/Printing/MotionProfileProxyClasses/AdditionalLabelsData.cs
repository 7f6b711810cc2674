/*
 * Holds init-only label texts for the motion profile printout: column captions plus headings for
 * movement section, braking requirements and emergency stop.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing.MotionProfileProxyClasses
{
    public class AdditionalLabelsData
    {
        public string LoadData { get; init; }

        public string Symbol { get; init; }

        public string Description { get; init; }

        public string Unit { get; init; }

        public string Movement_Section { get; init; }

        public string BreakingRequirements { get; init; }

        public string EmergencyStopByFreqConvHeader { get; init; }

        public string EmergencyStop { get; init; }
    }
}
