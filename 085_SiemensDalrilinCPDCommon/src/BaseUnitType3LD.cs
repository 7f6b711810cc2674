namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    ///   The Sizes of an BaseUnits
    /// </summary>
    public enum BaseUnitType3LD
    {
        /// <summary>
        /// None stands for no base unit chosen; size 4 has no member.
        /// </summary>
        None,

        /// <summary>
        ///   Size 2
        /// </summary>
        Base3LD2,

        /// <summary>
        ///   Size 3
        /// </summary>
        Base3LD3,

        /// <summary>
        ///   Size 5
        /// </summary>
        Base3LD5,

        /// <summary>
        ///   Size 6
        /// </summary>
        Base3LD6,

        /// <summary>
        ///   Size 7
        /// </summary>
        Base3LD7
    }
}
