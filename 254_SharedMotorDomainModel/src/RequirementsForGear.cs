namespace Shared.Motor.DomainModel
{

    /// <summary>
    /// Struct defining the requirements which have a direct effect on gear
    /// </summary>
    public struct RequirementsForGear
    {
        /// <summary>
        /// Holds a single count; the default struct value gives zero switching operations.
        /// </summary>
        public RequirementsForGear(int totalSwitchingOperations)
        {
            TotalSwitchingOperations = totalSwitchingOperations;
        }

        /// <summary>
        /// Number of all switching on/off operations in the load cycle
        /// </summary>
        public int TotalSwitchingOperations { get; }
    }
}
