/*
 * Defines string constants for a software configurator: an icon resource path, connection keys and
 * a tree of structure names. The StructureNames structs nest to mirror a naming hierarchy, and
 * FullyQualifiedMainPage joins RootName, the main page name and a member name with dots at compile
 * time.
 */
namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Core
{
    public static class Constants
    {
        /// <summary>
        /// A pack-style component resource path ending in a slash, so an icon file name can be
        /// appended directly.
        /// </summary>
        public const string ConfiguratorIconPath = "/Tst.Product;component/SimaticNetSoftwareConfigurator/Views/Icons/";

        public const string ConnectionIndividually = "SimaticNetSoftwareConfigurator.Connection.Individually";
        /// <summary>
        /// Its value is the common prefix of the two neighbouring connection keys.
        /// </summary>
        public const string Conection = "SimaticNetSoftwareConfigurator.Connection";
        public const string ConnectionWithDevice = "SimaticNetSoftwareConfigurator.Connection.WithDevice";
    }

    public struct StructureNames
    {
        /// <summary>
        /// nameof of the enclosing namespace segment yields "SimaticNetSoftwareConfigurator", so
        /// renaming that namespace changes this value.
        /// </summary>
        public const string RootName = nameof(SimaticNetSoftwareConfigurator);

        public struct FullyQualifiedMainPage
        {
            /// <summary>
            /// For example, Software becomes "SimaticNetSoftwareConfigurator.MainPage.Software";
            /// only three MainPage members have such a fully qualified form.
            /// </summary>
            public const string Software = RootName + "." + MainPage.Name + "." + MainPage.Software;
            public const string AllSoftware = RootName + "." + MainPage.Name + "." + MainPage.AllSoftware;
            public const string ExistingProcessors = RootName + "." + MainPage.Name + "." + MainPage.ExistingProcessors;
        }

        public struct MainPage
        {
            public const string Name = "MainPage";
            /// <summary>
            /// The value "ExistingIpc" differs from the member name, so nameof(ExistingCpIpc) does
            /// not produce it.
            /// </summary>
            public const string ExistingCpIpc = "ExistingIpc";
            public const string Software = "Software";
            public const string AllSoftware = "AllSoftware";
            public const string ExistingProcessors = "ExistingProcessors";
            public const string Connection = "Connection";
            public const string SoftwareChosen = "SoftwareChosen";
            public const string SoftwareMlfb = "SoftwareMlfb";
            public const string SoftwareStatus = "SoftwareStatus";
            public const string ExistingProcessorMlfb = "ExistingProcessorMlfb";
            public const string ProcessorSoftware = "ProcessorSoftware";
        }

        public struct Overview
        {
            public const string Name = "Overview";
        }
    }
}
