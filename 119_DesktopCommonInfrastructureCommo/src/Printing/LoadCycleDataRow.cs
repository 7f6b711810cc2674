/*
 * Extends the imported load-cycle row with static start and end torques and with speed and
 * acceleration warning flags.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing {
    public sealed class LoadCycleDataRow : LoadCycleImportDataRow
    {
        public string StaticEndTorque { get; set; }

        public string StaticStartTorque { get; set; }

        public bool HasSpeedWarning { get; set; }

        public bool HasAccelerationWarning { get; set; }
    }
}
