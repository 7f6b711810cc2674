namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Cable variant - used to decide price and length variant is selected
    /// </summary>
    public enum CableVariant
    {
        /// <summary>
        /// Values start at 1, so a default of 0 matches no variant.
        /// </summary>
        CableTail = 1,
        /// <summary>
        /// Adapter cable variant.
        /// </summary>
        AdapterCable = 2,
        /// <summary>
        /// Basic cable variant
        /// </summary>
        BasicCable = 3,

        /// <summary>
        /// 1. Extension cable variant
        /// </summary>
        FirstExtensionCable = 4,

        /// <summary>
        /// 2. Extension cable variant
        /// </summary>
        SecondExtensionCable = 5,

        /// <summary>
        /// 3. Extension cable variant
        /// </summary>
        ThirdExtensionCable = 6,

        /// <summary>
        /// 4. Extension cable variant
        /// </summary>
        FourthExtensionCable_deprecated = 7,
        /// <summary>
        /// Connection point compensation; 7 stays reserved for the deprecated fourth extension.
        /// </summary>
        ConnectionPointCompensation = 8,
    }
}
