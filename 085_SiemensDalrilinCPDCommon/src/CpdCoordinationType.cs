namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    ///   Defines the coordination type for the calculations.
    /// </summary>
    public enum CpdCoordinationType
    {
        /// <summary>
        /// None means no coordination type has been set for the calculation.
        /// </summary>
        None,

        /// <summary>
        ///   Coordination type 1 according to IEC 60947-2.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        CoordType1,

        /// <summary>
        ///   Coordination type 2 according to IEC 60947-2.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        CoordType2
    }
}
