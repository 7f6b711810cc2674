namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Direction of an arrow in a drawing, either pointing in or pointing out.
    /// </summary>
    public enum ArrowType
    {
        /// <summary>
        ///   Inward directed arrow
        /// </summary>
        Inward,

        /// <summary>
        ///   Outward directed arrow
        /// </summary>
        Outward,

        // Names that the single-line diagram (092) uses; added after the existing ones.
        ArrowToNextSheet,
        ArrowToPreviousSheet
    }
}
