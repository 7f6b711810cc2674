namespace Shared.DCLink.DomainModel.Enums
{
    /// <summary>
    /// Only Adapter and Jumper have order numbers in GetMlfb.
    /// </summary>
    public enum ClearanceType
    {
        Unknown,
        Adapter,
        Jumper,
        Clearance,

        /// <summary>A placeholder position that holds no device.</summary>
        Placeholder,

        // A clearance whose 24 V DC supply needs a reset (125's migration from 2024_02 marks the supplies of such DC links).
        Clearance24VDcSupplyReset
    }
}
