// One row of a load-cycle CSV file (missing from the tree): the columns that the import reads and the template writes.
using Desktop.Common.Infrastructure.Inputformats.Csv;

namespace Desktop.Load.UI.Backend.LoadCycle
{
    /// <summary>
    /// A load segment as a CSV row, in the column order of the import template (unit line
    /// "[s];[rpm];[Nm];[Nm];[kgm^2];[yes/no]"); the torque-off column may be left out.
    /// </summary>
    public class LoadCycleMap
    {
        public double Duration { get; set; }

        public double EndSpeed { get; set; }

        public double StartTorque { get; set; }

        public double EndTorque { get; set; }

        public double Inertia { get; set; }

        [CsvOptionalColumn]
        public bool TorqueOff { get; set; }
    }
}
