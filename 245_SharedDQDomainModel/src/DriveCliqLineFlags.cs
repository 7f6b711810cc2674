namespace Shared.DQ.DomainModel
{
    /// <summary>
    /// Being a record, two instances are equal when all eleven flags match, and a with-expression
    /// gives a modified copy. Every flag starts false, and this type only holds them. Setters stay
    /// public, so the equality and hash of an instance change whenever a flag is set.
    /// </summary>
    public sealed record DriveCliqLineFlags
    {
        /// <summary>
        /// Determines if the line is empty.
        /// </summary>
        public bool IsEmpty { get; set; }
        /// <summary>
        /// Determines if there is at least one endpoint that has NX module type.
        /// </summary>
        public bool HasNxModule { get; set; }

        /// <summary>
        /// Determines if there is at least one endpoint that has  Booksize Line module type.
        /// </summary>
        public bool HasBooksizeLineModule { get; set; }

        /// <summary>
        /// Determines if there is at least one endpoint that has Servo High Axis type.
        /// </summary>
        public bool HasServoHighAxis { get; set; }

        /// <summary>
        /// Determines if there is at least one endpoint that has Line Module type.
        /// </summary>
        public bool HasLineModule { get; set; }

        /// <summary>
        /// Determines if there is at least one endpoint that has  Servo Not High Axis type.
        /// </summary>
        public bool HasServoNotHighAxis { get; set; }

        /// <summary>
        /// Determines if there is at least one endpoint that has  Vector Axis type.
        /// </summary>
        public bool HasVectorAxis { get; set; }

        /// <summary>
        /// Determines if there is at least one endpoint that has UF Axis type.
        /// </summary>
        public bool HasUfAxis { get; set; }

        /// <summary>
        /// Determines if there is at least one endpoint that has  Standard Terminal Module type.
        /// </summary>
        public bool HasStandardTerminalModule { get; set; }

        /// <summary>
        /// Determines if there is at least one endpoint that has  High Performance Terminal Module type.
        /// </summary>
        public bool HasHighPerformanceTerminalModule { get; set; }

        /// <summary>
        /// Determines if there is at least one endpoint that has Safety Terminal Module type.
        /// </summary>
        public bool HasSafetyTerminalModule { get; set; }
    }
}
