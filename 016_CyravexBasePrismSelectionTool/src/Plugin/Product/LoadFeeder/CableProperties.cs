/*
 * Mutable data holder for ICableProperties in which every member is a plain auto-property without
 * validation or defaults, so units, ranges and consistency are whatever the caller assigns.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder
{
    public class CableProperties : ICableProperties
    {
        public ValueWithUnit CrossSection { get; set; }
        public IecInstallationMethod IecInstallationMethod { get; set; }
        public Isolation Isolation { get; set; }
        public ValueWithUnit Length { get; set; }
        public int NoOfLoadsInDuct { get; set; }
        public ValueWithUnit VoltageDrop { get; set; }
        public ConductorMaterial ConductorMaterial { get; set; }
    }
}
