/*
 * Shared string tables for the IWlan configurator: device and SFP port article numbers, and the
 * text ids of the cable-length choices. They are exposed as static arrays on readonly structs that
 * hold no instance data.
 */
namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator;

public readonly struct IwlanConstantLists
{
    public static readonly string[] ScalancesWithNewSfpPorts = { "6GK5786-2FE00-0AA0" };

    /// <summary>
    /// The order is significant: AccessoryCalculator maps these ids by index to 0.3, 1, 2, 5 and 10
    /// metres.
    /// </summary>
    public static readonly string[] CableLengths =
    {
        "IwlanConfigurator.CableLength.Length03",
        "IwlanConfigurator.CableLength.Length01",
        "IwlanConfigurator.CableLength.Length02",
        "IwlanConfigurator.CableLength.Length05",
        "IwlanConfigurator.CableLength.Length10",
    };

    /// <summary>
    /// The same ids without the first entry; CableLengthOnly01 keeps only the single 1 m id.
    /// </summary>
    public static readonly string[] CableLengthsWithout03 =
    {
        "IwlanConfigurator.CableLength.Length01",
        "IwlanConfigurator.CableLength.Length02",
        "IwlanConfigurator.CableLength.Length05",
        "IwlanConfigurator.CableLength.Length10",
    };

    public static readonly string[] CableLengthOnly01 = { "IwlanConfigurator.CableLength.Length01" };

    public struct AccessPoint
    {
        public static readonly string[] OldSfpPortsList =
        {
            "6GK5992-1AL00-8AA0",
            "6GK5992-1AM00-8AA0",
            "6GK5992-1AN00-8AA0",
            "6GK5992-1AP00-8AA0",
        };

        /// <summary>
        /// Contains every entry of OldSfpPortsList plus three more.
        /// </summary>
        public static readonly string[] NewSfpPortsList =
        {
            "6GK5992-1AL00-8AA0",
            "6GK5992-1AL00-8AC0",
            "6GK5992-1AM00-8AA0",
            "6GK5992-1AM00-8AC0",
            "6GK5992-1AN00-8AA0",
            "6GK5992-1AP00-8AA0",
            "6GK5992-1AQ00-8AA0",
        };
    }
}
