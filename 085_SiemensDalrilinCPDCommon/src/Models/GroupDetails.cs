namespace Siemens.Dalrilin.CPD.Common.Models
{
    using Cyravex.Plugin;

    /// <summary>
    /// Class containing the group details.
    /// </summary>
    public class GroupDetails : IGroupDetails
    {
        /// <summary>
        /// Gets or sets a value indicating how the Equipment Identifiers of devices should be presented.
        /// </summary>
        public EquipmentIdentifierDisplayMode EquipmentIdentifierDisplayMode { get; set; }
    }
}
