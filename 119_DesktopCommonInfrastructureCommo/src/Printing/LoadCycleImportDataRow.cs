/*
 * Holds one load-cycle section as display strings: id, section, duration, end speed, total
 * torques, acceleration type and values, and mass inertia. TorqueOff is the only non-text value.
 * Through ILoadCycleDataRow, rows of this type and the derived row class can be handled alike.
 */
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class LoadCycleImportDataRow : ILoadCycleDataRow
    {
        public string Id { get; set; }

        public string Section { get; set; }

        public string Duration { get; set; }

        public string EndSpeed { get; set; }

        public string TotalStartTorque { get; set; }

        public string TotalEndTorque { get; set; }

        public string AccelerationType { get; set; }

        public string StartAcceleration { get; set; }

        public string EndAcceleration { get; set; }

        public string MassInertia { get; set; }

        public bool TorqueOff { get; set; }
    }
}
