namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Cu separation options
    /// </summary>
    public enum CuSeparation
    {
        /// <summary>
        /// Zero is the unset value; the other options follow as 1 to 3.
        /// </summary>
        UNKNOWN = 0,

        /// <summary>
        /// same CU in case of SINAMICS SelectDrives2
        /// </summary>
        Same,

        /// <summary>
        /// separate CU in case of SINAMICS SelectDrives2
        /// </summary>
        Separate,

        /// <summary>
        /// exclusive CU (not necessarily a separated CU) in case of Start.Drives.combi
        /// </summary>
        Exclusive
    }
}
