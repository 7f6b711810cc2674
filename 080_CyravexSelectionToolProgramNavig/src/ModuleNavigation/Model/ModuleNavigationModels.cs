/*
 * String module ids used for portal and assistant navigation, held as constants.
 */
namespace Cyravex.SelectionTool.Program.Navigation.ModuleNavigation.Model
{
    public struct ModuleNavigationModels
    {
        public const string PortalDeviceFamilySelector = "DeviceFamilySelector";
        /// <summary>
        /// The constant's name and its value differ.
        /// </summary>
        public const string PortalDevicePortalSelector = "DeviceTypeSelector";
        public const string Assistent = "Assistent";
    }
}
