/*
 * Internal keys for power and signal connection settings, including the extension-cable count, the
 * segmentation type and a minimum length for each of four extension cables.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_02VersionObjects
{
    internal static class PowerConnectionGraphPropertyNames
    {
        /// <summary>
        /// Both container values match those in CableGraphNamesRedesign: PowerConnection and
        /// SignalConnection.
        /// </summary>
        public const string ContainerTypePowerConn = "PowerConnection";
        public const string ContainerTypeSignalConnection = "SignalConnection";
        public const string CustomCable = "CustomCable";
        public const string UseCustomSignalCable = "UseCustomSignalCable";
        public const string AddExtensionCables = "AddExtensionCables";
        public const string ExtensionCablesCount = "ExtensionCablesCount";
        public const string CableSegmentationType = "CableSegmentationType";
        public const string BasicCableLength = "BasicCableLength";
        /// <summary>
        /// There is one key per extension position, first through fourth, and none for a fifth.
        /// </summary>
        public const string FirstExtensionCableMinLength = "FirstExtensionCableMinLength";
        public const string SecondExtensionCableMinLength = "SecondExtensionCableMinLength";
        public const string ThirdExtensionCableMinLength = "ThirdExtensionCableMinLength";
        public const string FourthExtensionCableMinLength = "FourthExtensionCableMinLength";
    }
}
