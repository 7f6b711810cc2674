namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_12VersionObjects
{
    /// <summary>
    /// Explicit values 0 to 6 are the numbers stored in projects and must stay as they are.
    /// </summary>
    public enum TechnologyMotionControlOld
    {
        /// <summary>
        /// Any => Do not consider "MotionControl" while filtering based on product selection criteria
        /// </summary>
        Any = 0,
        /// <summary>
        /// Values 1 to 6 select a specific motion-control option; Any (0) means no filtering on it.
        /// </summary>
        SpeedControl = 1,
        Drive_EPOS = 2,
        PLC_Position_Simatic = 3,
        /// <summary>
        /// Drive: SINAMICS => "Integrated PLC function" => "Yes"
        /// </summary>
        Drive_Sinamics = 4,
        PLC_Motion_Simatic = 5,
        /// <summary>
        /// NC: SINUMERIK => "Why don't you want a drive here?" => "Integrated NC function"
        /// </summary>
        NC_Sinumerik = 6
    }

}
