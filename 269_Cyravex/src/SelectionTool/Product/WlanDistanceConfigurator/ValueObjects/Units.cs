/*
 * Each constant is a dotted key string, not a printable unit symbol, and all share one prefix. As
 * const strings, their values are inlined into callers at compile time.
 */
namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects
{
    public static class Units
    {
        public const string MegaHertz = "WlanDistanceCalculator.Units.MHz";
        public const string GigaHertz = "WlanDistanceCalculator.Units.GHz";
        public const string MegaBytePerSecond = "WlanDistanceCalculator.Units.MBProS";
        public const string DecibelMilliwatt = "WlanDistanceCalculator.Units.dBm";
        public const string Decibel = "WlanDistanceCalculator.Units.dB";
        public const string DecibelIsotropic = "WlanDistanceCalculator.Units.dBi";
        public const string Meter = "WlanDistanceCalculator.Units.Meter";
    }
}
