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
        Placeholder
    }
}
