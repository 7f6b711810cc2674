namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// A struct used to list different connection type to allow an easier ProductSelectionToolGuidance of connection types.
    /// </summary>
    public struct ConnectionTypes
    {
        /// <summary>
        /// Defines a simple connection based on a connector edge between two articles
        /// </summary>
        public const string Et200AlConnection = "ET200AL";

        /// <summary>
        /// Defines a unique engineering software connection between one controller and one computer.
        /// </summary>
        public const string EngineeringSoftware = "EngineeringSoftware";

        /// <summary>
        /// Defines a unique engineering software connection between controllers and a SINAUT ST7 TC configuration station.
        /// </summary>
        public const string AutomationSoftware = "AutomationSoftware";

        /// <summary>
        /// Defines a connection between a controller and PC based on direct plugged pc upon an interface with a standard PC engineering software
        /// for the lieange as point to point access possibility.
        /// </summary>
        public const string SoftwareControllerIpc = "SoftwareControllerIpc";

        /// <summary>
        /// Defines a connection between a controller and a box or software client that represents a VPN end point.
        /// </summary>
        public const string BraridexRemoteConnect = "BraridexRemoteConnect";

        /// <summary>
        /// Defines a connection between a controller and I/O devices. This is NOT related to "I/O devices" being a logical entities in
        /// a controller but represents physical I/O devices which are treated by the controller as device, model or submodul.
        /// </summary>
        public const string IoDevice = "IoDevice";

        /// <summary>
        /// Defines a connection between a controller and IO-Link devices.
        /// </summary>
        public const string IoLinkDevice = "IoLinkDevice";

        /// <summary>
        /// Defines a connection between a SIMATIC NET Software and an IPC.
        /// </summary>
        public const string SimaticNetSoftwareIpc = "SimaticNetSoftwareIpc";

        /// <summary>
        /// Defines a connection between configuration options in an article.
        /// </summary>
        public const string ConfigurationOptionAssignment = "ConfigurationOptionAssignment";

        /// <summary>
        /// Represents a connection between a device or module/sub module and a connection box.
        /// </summary>
        public const string ConnectionBox = "ConnectionBox";

        /// <summary>
        /// Represents a connection between ident communication modules and ident transponders
        /// </summary>
        public const string IdentCommunication = "IdentCommunication";

        /// <summary>
        /// Represents a connection between ident transponders and ident communication modules
        /// </summary>
        public const string IdentTransponder = "IdentTransponder";

        /// <summary>
        /// Represents a connection between devices and modules created automatically by the Network Sizer.
        /// </summary>
        public const string Sizer = "Sizer";

        /// <summary>
        /// Represents a connection between UPS modules and their corresponding battery modules.
        /// </summary>
        public const string UpsBatsConnection = "UpsBatsConnection";

        /// <summary>
        /// Represents a connection between a device redundancy partner.
        /// </summary>
        public const string RedundancyPartner = "RedundancyPartner";
    }
}
