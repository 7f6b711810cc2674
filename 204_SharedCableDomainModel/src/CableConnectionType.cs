namespace Shared.Cable.DomainModel
{
    /// <summary>
    /// Dont change this orders or names
    /// </summary>
    public enum CableConnectionType
    {
        /// <summary>
        /// Undefined is value 0 and the default; per the note above, member order and names must
        /// not change.
        /// </summary>
        Undefined,

        Power,

        Brake,

        Signal,

        Temperature,

        DriveCLiQ,

        DirectMeasurementSystem1,

        DirectMeasurementSystem2,

        /// <summary>SMX sensor module outside the cabinet, reached over a twisted-pair cable (counts as an external 24 V consumer).</summary>
        TwistedPairExternalSmx,

        /// <summary>Supply connection of an encoder: no standard connection part of its own, its add and edit clicks go to the DQ connection (109's cable screens).</summary>
        EncoderSupply
    }
}
