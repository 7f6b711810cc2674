/*
 * Settable data holder for IIecCableProperties covering conductor, installation method,
 * insulation, length and duct load count, with no validation and no defaults beyond the types'
 * own.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Plugin.Product.LoadFeeder2;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder
{
    public class IecCableProperties : IIecCableProperties
    {
        public ConductorMaterial ConductorMaterial { get; set; }
        public IecInstallationMethod IecInstallationMethod { get; set; }
        public Isolation Isolation { get; set; }
        public ValueWithUnit Length { get; set; }
        public int NoOfLoadsInDuct { get; set; }
    }
}
