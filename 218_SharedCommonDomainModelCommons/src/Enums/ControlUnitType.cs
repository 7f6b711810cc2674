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
        NX15,

        /// <summary>
        /// A default control unit that stands for no real one: its controller order number is ignored (212's
        /// ControlUnitConfigInputBuilderFactory). The product database (237 CuTypeDb) holds no such type.
        /// </summary>
        Abstract
    }
}
