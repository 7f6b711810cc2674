namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Connectable Side
    /// </summary>
    public enum ConnectableSide
    {
        /// <summary>
        /// Side a module can be connected on.
        /// </summary>
        Left,
        Right,
        Both,
        Irrelevant,
        // Connector genders of an arrangement item (241 CheckDeviceConnectability).
        Male,
        Female
    }
}
