namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Configuration item attached to a device. IntegratedVSM10 and LMWithVSM10 share the value 4,
    /// so BLF becomes 5.
    /// </summary>
    public enum ConfigItemType
    {
        /// <summary>
        /// No configuration item.
        /// </summary>
        None,

        /// <summary>
        /// Active Interface Module.
        /// </summary>
        AIM,

        /// <summary>
        /// Voltage Sensing Module 10.
        /// </summary>
        VSM10,

        /// <summary>
        /// Active Interface Module with Voltage Sensing Module 10.
        /// </summary>
        AIMWithVSM10,

        /// <summary>
        /// Linear motor with VSM10.
        /// </summary>
        IntegratedVSM10 = 4,

        /// <summary>
        /// Linear motor with VSM10 (old name of IntegratedVSM10).
        /// </summary>
        LMWithVSM10 = 4,

        /// <summary>
        /// Base load filter.
        /// </summary>
        BLF
    }
}
