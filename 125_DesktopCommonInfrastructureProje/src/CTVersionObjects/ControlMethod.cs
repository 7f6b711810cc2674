namespace Desktop.Common.Infrastructure.ProjectMigration.CTVersionObjects;

public enum ControlMethod
{
    /// <summary>
    /// UNKNOWN comes first, so it is the default value zero.
    /// </summary>
    UNKNOWN,
    SC,
    V_f,
    VC,
    SLVC
}
