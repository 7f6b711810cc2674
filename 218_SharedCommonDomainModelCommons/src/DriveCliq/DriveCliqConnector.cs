namespace Shared.Common.DomainModel.Commons.DriveCliq
{
    /// <summary>
    /// DriveCliq connectors provided for all DriveCliq house-internal cables.
    /// Let's not use UNKNOWN value as all usages and datastream indicate to not use UNKNOWN value.
    /// Old UNKNOWN in VisualizationWeb was replaced by None (above maximum). The value has import in SAP material parameter which is not transferred at the moment.
    /// </summary>
    public enum DriveCliqConnector
    {
        /// <summary>
        /// Zero value, so a default-initialized connector field is None. Keep it first so the value
        /// does not shift.
        /// </summary>
        None,               //Used when no DriveCliq configuration is there

        // IP20 connectors
        RJ45PlugIP20,
        /// <summary>
        /// Plugs and sockets come in pairs and use their default positions. Inserting a value would
        /// renumber every later one.
        /// </summary>
        RJ45SocketIP20,

        // IP67 connectors
        RJ45PlugIP67,
        RJ45SocketIP67,

        /// <summary>
        /// Values are implicit, so new connectors must be added at the end to keep the stored
        /// numbers.
        /// </summary>
        M12PlugIP67,
        M12SocketIP67,
        M17FullThreadPlugIP67,
        M17FullThreadSocketIP67,
        M17SpeedConnectPlugIP67,
        M17SpeedConnectSocketIP67,

        IxPlugIP20,
        IxSocketIP20,
        // External connector of a cabinet DRIVE-CLiQ port (106's CableEndpointAdapter).
        Ext,
    }
}
