/*
 * Describes one add or remove action for a software device on a hardware device within a project.
 * It also holds the connection type and an optional article number. All values are fixed at
 * construction except Mlfb.
 */
namespace Cyravex.Business.SelectionTool.Specific.DeviceCreation
{
    public class SoftwareDeviceMetaInfos
    {
        public SoftwareDeviceMetaInfos(Model.Project project, Model.Device hardwareDevice, string softwareDeviceType, Model.Device? softwareDevice,
            Actions action, string connectionType, string? mlfb = null)
        {
            Project = project;
            HardwareDevice = hardwareDevice;
            SoftwareDevice = softwareDevice;
            SoftwareDeviceType = softwareDeviceType;
            Action = action;
            ConnectionType = connectionType;
            Mlfb = mlfb;
        }

        public Actions Action { get; }

        public string ConnectionType { get; }

        /// <summary>
        /// Mlfb is the only settable property, so it can be filled in after construction, for
        /// example when the constructor default of null was used.
        /// </summary>
        public string? Mlfb { get; set; }

        public Model.Device HardwareDevice { get; }

        public Model.Project Project { get; }

        /// <summary>
        /// Null when no existing software device is known, as when a new one is only described by
        /// its type.
        /// </summary>
        public Model.Device? SoftwareDevice { get; }

        public string? SoftwareDeviceType { get; }

        public enum Actions
        {
            Add,
            Remove
        }
    }
}
