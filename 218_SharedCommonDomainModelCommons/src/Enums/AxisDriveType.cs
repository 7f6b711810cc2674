namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Axis Drive Type
    /// </summary>
    public enum AxisDriveType
    {
        /// <summary>
        /// 0 is the default axis type. The extra low voltage kinds follow on implicitly as 3 and 4.
        /// </summary>
        SingleAxis = 0,

        /// <summary>
        /// Multiple axis.
        /// </summary>
        MultiAxis = 1,

        /// <summary>
        /// Single axis coupled
        /// </summary>
        CoupledSingleAxis = 2,

        /// <summary>
        /// extra low voltage / SimoLink
        /// </summary>
        ExtraLowVoltageExternalAxis,

        /// <summary>
        /// extra low voltage / SimoDrive EBW
        /// </summary>
        ExtraLowVoltageIntegratedAxis,

        // The names 186 gives the axes driven through a DC link of a multi-axis or coupled group.
        DriveControlLink = MultiAxis,
        DriveControlSingleLink = CoupledSingleAxis,

        // An axis stored with no drive type (125's migration from 2022_11 skips such axes); explicit, as the aliases above reset the count.
        None = 5,

        // The S210 DC link of older projects (125's migration from 2024_06 turns it into single axes).
        Siemens = 6
    }
}
