/*
 * Holds the runtime options module's icon resource folder, the prefix for runtime option keys, and
 * the structure names of its main page. IconPath ends with a slash, so an icon file name goes
 * directly after it.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Core
{
    internal struct Constants
    {
        public const string IconPath = "/Tst.Product;component/RuntimeOptions/Views/Icons/";
        public const string RuntimeOptionPrefix = "RuntimeOption";
    }
    
    /// <summary>
    /// Public, unlike the internal Constants, so code outside this assembly can address the main
    /// page fields by these names.
    /// </summary>
    public struct StructureNames
    {
        public const string RootName = "RuntimeOptions";

        public struct MainPage
        {
            public const string Name = "MainPage";

            public const string RuntimeOptionType = "RuntimeOptionType";

            public const string PanelType = "PanelType";

            public const string PanelMlfb = "PanelMlfb";

            public const string ControlDeviceType = "ControlDeviceType";

            public const string CpuMlfb = "CpuMlfb";

            public const string GraphPathValues = "GraphPathValues";

            public const string AccessoriesChooserViewModel = "AccessoriesChooserViewModel";
        }
    }
}
