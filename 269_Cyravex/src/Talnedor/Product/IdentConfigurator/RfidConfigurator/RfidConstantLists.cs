/*
 * Holds fixed lists of dotted key strings for the RFID configurator's choices: transponder size,
 * field data target, transponder temperature and reader system. Every list is a static readonly
 * array on a struct that has no instance members.
 */
namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator
{
    internal struct RfidConstantLists
    {
        /// <summary>
        /// Three size keys, ordered from smallest to largest bound.
        /// </summary>
        public static readonly string[] TransponderSizes = {
            "RfidConfigurator.PropertiesPage.TransponderSize.UpTo20X20",
            "RfidConfigurator.PropertiesPage.TransponderSize.UpTo50X50",
            "RfidConfigurator.PropertiesPage.TransponderSize.MoreThan50X50"
        };

        /// <summary>
        /// Two field data target keys, one for speed and one for data volume.
        /// </summary>
        public static readonly string[] FieldDataTargets =
        {
            "RfidConfigurator.FieldData.Target.Speed",
            "RfidConfigurator.FieldData.Target.DataVolume",
        };

        public static readonly string[] TransponderTemperatures = {
            "RfidConfigurator.PropertiesPage.TransponderTemperature.UpTo100",
            "RfidConfigurator.PropertiesPage.TransponderTemperature.MoreThan100"
        };

        /// <summary>
        /// Four reader system keys, listed in ascending numeric order.
        /// </summary>
        public static readonly string[] ReaderSystems = {
            "RfidConfigurator.PropertiesPage.System.RF200",
            "RfidConfigurator.PropertiesPage.System.RF300",
            "RfidConfigurator.PropertiesPage.System.RF600",
            "RfidConfigurator.PropertiesPage.System.RF1000"
        };
    }
}
