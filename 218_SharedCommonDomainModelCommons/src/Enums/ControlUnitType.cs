namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Grouping of control unit types.
    /// </summary>
    public enum ControlUnitType
    {
        /// <summary>
        ///CU_MOTION, CU_COMPRESSOR, CU_BASIC, CU240D, CU250D 
        /// </summary>
        CU3x0,

        /// <summary>
        /// C_TYPE, CU310
        /// </summary>
        Integrated,

        /// <summary>
        /// NX100 and NX100
        /// </summary>
        NX10,

        /// <summary>
        /// NX15
        /// </summary>
        NX15
    }
}
