namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Extension class for the enumeration <see cref="ControlUnitGeneration"/>.
    /// </summary>
    public static class ControlUnitGenerationExtensions
    {
        /// <summary>
        /// Indicates whether the enum value represent the second generation of control units.
        /// </summary>
        /// <param name="generation">The generation to check</param>
        /// <returns>True if it is the second generation</returns>
        public static bool IsGen2(this ControlUnitGeneration generation)
        {
            // Compares with the single value Gen2 only; it does not mean "at least Gen2".
            return generation == ControlUnitGeneration.Gen2;
        }

        /// <summary>
        /// Indicates whether the enum value represent the third generation of control units.
        /// </summary>
        /// <param name="generation">The generation to check</param>
        /// <returns>True if it is the third generation</returns>
        public static bool IsGen3(this ControlUnitGeneration generation)
        {
            // Checks for Gen3 exactly; Gen2 and Gen3 are never both true for the same value.
            return generation == ControlUnitGeneration.Gen3;
        }
    }
}
