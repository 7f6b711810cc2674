namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_08VersionObjects
{
    // Specific to Solution Portal
    // here Servo = 1,
    // Vector = 2,
    // V_f = 3,
    public enum ControlMode
    {
        /// <summary>
        /// These values start at 1. The later ControlMode enum starts at 0, so the same number
        /// means a different mode in each.
        /// </summary>
        Servo = 1,
        Vector = 2,
        V_f = 3
    }
}
