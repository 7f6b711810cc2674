/*
 * Maps load kinds to translation ids for IEC and UL display and decides which load kinds allow
 * control devices.
 */
using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.Common
{
    public static class KindOfLoadExtensions
    {
        /// <summary>
        /// Only these two kinds allow control devices.
        /// </summary>
        public static IEnumerable<KindOfLoad> KindOfLoadsWithControlDevices { get; } = [ KindOfLoad.AC1, KindOfLoad.AC3_Motors ];

        public static bool SupportsControlDevices(this KindOfLoad kindOfLoad, ElectricalStandard electricalStandard)
        {
            // Control devices apply only under IEC; for example, AC3_Motors under any other
            // standard returns false.
            return electricalStandard == ElectricalStandard.IEC && kindOfLoad.IsOneOf(KindOfLoadsWithControlDevices.ToArray());
        }

        public static string GetIecTranslationId(this KindOfLoad kindOfLoad)
        {
            // Each IEC id equals the enum member's name; kinds outside IEC, such as Capacitive,
            // map to "Unknown".
            return kindOfLoad switch
            {
                KindOfLoad.AC1 => "AC1",
                KindOfLoad.AC21_Heater => "AC21_Heater",
                KindOfLoad.AC21_Resistive => "AC21_Resistive",
                KindOfLoad.AC22a => "AC22a",
                KindOfLoad.AC3_Motors => "AC3_Motors",
                KindOfLoad.AC3_VFD => "AC3_VFD",
                KindOfLoad.AC6a_Transformer => "AC6a_Transformer",
                KindOfLoad.AC6b_Capacitor => "AC6b_Capacitor",
                _ => "Unknown"
            };
        }

        public static string GetUlTranslationId(this KindOfLoad kindOfLoad)
        {
            // The UL set differs from the IEC one: heater and VFD get prefixed ids, and AC1 or
            // AC3_Motors map to "Unknown".
            return kindOfLoad switch
            {
                KindOfLoad.AC21_Heater => "KindOfLoad_Heater",
                KindOfLoad.AC3_VFD => "KindOfLoad_VFD",
                KindOfLoad.Capacitive => "Capacitive",
                KindOfLoad.Inductive => "Inductive",
                KindOfLoad.Resistive => "Resistive",
                _ => "Unknown"
            };
        }
    }
}
