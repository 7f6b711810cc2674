namespace Cyravex.Business.SelectionTool.Model.Network
{
    /// <summary>
    /// Additional not GUI-editable properties for a port
    /// </summary>
    public class PortProperties
    {
        /// <summary>
        /// Create a new PortProperties instance
        /// </summary>
        /// <param name="networkInterfaceId"></param>
        /// <param name="networkPortSort"></param>
        /// <param name="networkPortName"></param>
        /// <param name="plugTypeGroup"></param>
        /// <param name="nameInGrafic"></param>
        public PortProperties(int networkInterfaceId, int networkPortSort, string networkPortName, string plugTypeGroup,
            string nameInGrafic)
        {
            // The int parameters are stored into nullable properties, so these properties are
            // never null after construction.
            NetworkInterfaceId = networkInterfaceId;
            NetworkPortSort = networkPortSort;
            NetworkPortName = networkPortName;
            PlugTypeGroup = plugTypeGroup;
            NameInGrafic = nameInGrafic;
        }

        /// <summary>
        /// ID of the network interface this port belongs to.
        /// </summary>
        public int? NetworkInterfaceId { get;  private set; }

        /// <summary>
        /// Sort of the network port.
        /// </summary>
        public int? NetworkPortSort { get;  private set;}

        /// <summary>
        /// Name of the network port.
        /// </summary>
        public string NetworkPortName { get;  private set;}

        /// <summary>
        /// PlugType group of the network port
        /// </summary>
        public string PlugTypeGroup { get; private set; }

        /// <summary>
        /// Name of the port in graphic, like NameInGrafic on NetworkInterfaceProperties.
        /// </summary>
        public string NameInGrafic { get;  private set;}
    }
}
