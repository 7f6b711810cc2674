/*
 * Collects the module names that count as configurators and yields them on demand, so callers can
 * enumerate or test configurator modules without keeping their own list. The values come from
 * ModuleNames, so changing a value there changes what this sequence yields.
 */
using System.Collections.Generic;

namespace Cyravex.Base.SelectionTool
{
    public struct AppModuleTypes
    {
        /// <summary>
        /// nameof gives the bare identifier, so the value is "Configurator" and follows any rename
        /// of the constant.
        /// </summary>
        public const string Configurator = nameof(Configurator);

        /// <summary>
        /// Iterator over 21 names in a fixed order. Each enumeration runs the body again and
        /// nothing is cached, so a new configurator shows up only if a line is added here.
        /// </summary>
        public static IEnumerable<string> GetConfigurators()
        {
            yield return ModuleNames.ModularDeviceConfigurator;
            yield return ModuleNames.IpcConfigurator;
            yield return ModuleNames.PanelControlConfigurator;
            yield return ModuleNames.ConfigurationWizard;
            yield return ModuleNames.SizerConfigurator;
            yield return ModuleNames.PlantConfigurator;
            yield return ModuleNames.WlanDistanceCalculator;
            yield return ModuleNames.IdentConfigurator;
            yield return ModuleNames.IwlanConfigurator;
            yield return ModuleNames.OtherDeviceConfigurator;
            yield return ModuleNames.SimaticNetSoftwareConfigurator;
            yield return ModuleNames.MallProductsConfigurator;
            yield return ModuleNames.TelecontrolConfigurator;
            yield return ModuleNames.RemoteNetworksConfigurator;
            yield return ModuleNames.DalrilinConfigurator;
            yield return ModuleNames.SitopAccessoryConfigurator;
            yield return ModuleNames.SidoorConfigurator;
            yield return ModuleNames.PsuConfigurator;
            // Yields the constant's value "DcUsvConfigurator", not the text "DcUpsConfigurator".
            yield return ModuleNames.DcUpsConfigurator;
            yield return ModuleNames.SiplusRicConfigurator;
            yield return ModuleNames.SemanticNetConfigurator;
        }
    }
}
