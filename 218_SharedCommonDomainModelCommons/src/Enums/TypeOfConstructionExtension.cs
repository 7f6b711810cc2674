namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Extension methods for TypeOfConstructionEnum.
    /// </summary>
    public static class TypeOfConstructionExtension
    {
        /// <summary>
        /// Determines if the given type of construction is booksize.
        /// </summary>
        /// <returns>True if it is booksize</returns>
        public static bool IsBooksize(this TypeOfConstruction type) => type == TypeOfConstruction.Booksize;

        /// <summary>
        /// Determines if the given type of construction is blocksize.
        /// </summary>
        /// <returns>True if it is blocksize</returns>
        public static bool IsBlocksize(this TypeOfConstruction type) => type == TypeOfConstruction.Blocksize;

        /// <summary>
        /// Determines if the given type of construction is booksize
        /// or booksize compact.
        /// </summary>
        /// <returns>True if it is booksize or booksize compact</returns>
        public static bool IsBooksizeOrCompact(this TypeOfConstruction type) => type is TypeOfConstruction.Booksize
            or TypeOfConstruction.BooksizeCompact;

        /// <summary>
        /// Determines if the given type of construction is a chassis.
        /// </summary>
        /// <returns>True if it is a chassis</returns>
        public static bool IsChassis(this TypeOfConstruction type) => type == TypeOfConstruction.Chassis || type == TypeOfConstruction.Chassis_2;

        /// <summary>
        /// Determines if the given type of construction is Masterdrives.
        /// </summary>
        /// <returns>True if it is Masterdrives</returns>
        public static bool IsMasterdrives(this TypeOfConstruction type) => type == TypeOfConstruction.Masterdrives;

        /// <summary>
        /// Determines if the given type of construction is a combi configuration.
        /// </summary>
        /// <returns>True if it is a combi configuration</returns>
        public static bool IsCombi(this TypeOfConstruction type) => type == TypeOfConstruction.Combi;

        /// <summary>
        /// Determines if the given type of construction is a cabinet configuration.
        /// </summary>
        /// <returns>True if it is a cabinet configuration</returns>
        public static bool IsCabinet(this TypeOfConstruction type) => type == TypeOfConstruction.Cabinet;
    }
}
