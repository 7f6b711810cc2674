/*
 * Plain data for a selected power supply device; its text fields start empty rather than null,
 * while MainCircuitCurrent is nullable and stays null until a current is set.
 */
using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public class SitopProperties
    {
        public double? MainCircuitCurrent { get; set; }
        public string Pole { get; set; } = string.Empty;
        public ConnectionType ConnectionType { get; set; }
        public string InputVoltage { get; set; }= string.Empty;
        public string ArticleNumber { get; set; } = string.Empty;
        public string PowerSupplyDeviceType { get; set; }= string.Empty;
        public string PowerSupplyType { get; set; } = string.Empty;
    }
}
