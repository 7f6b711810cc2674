using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model.Network
{
    /// <summary>
    /// Additional "not GUI-editable" options for a network interface
    /// </summary>
    public class NetworkInterfaceProperties
    {
        /// <summary>
        /// Create a new NetworkInterfaceProperties instance
        /// </summary>
        /// <param name="sort"></param>
        /// <param name="networkType"></param>
        /// <param name="runningModeMaster"></param>
        /// <param name="runningModeSlave"></param>
        /// <param name="slaves"></param>
        /// <param name="hwConfigSubSlot"></param>
        /// <param name="nameInGrafic"></param>
        /// <param name="virtualInterface"></param>
        /// <param name="ports"></param>
        public NetworkInterfaceProperties(int? sort, string networkType,
            bool? runningModeMaster,
            bool? runningModeSlave,
            int? slaves, int? hwConfigSubSlot, string nameInGrafic,
            bool? virtualInterface = false, List<PortProperties> ports = null)
        {
            // Plain value holder: apart from Ports, every argument is stored as given and may be
            // null.
            Sort = sort;
            NetworkType = networkType;
            RunningModeMaster = runningModeMaster;
            RunningModeSlave = runningModeSlave;
            Slaves = slaves;
            HwConfigSubSlot = hwConfigSubSlot;
            NameInGrafic = nameInGrafic;
            VirtualInterface = virtualInterface;
            // A null ports list becomes an empty list, so Ports is never null after construction.
            Ports = ports ?? new List<PortProperties>();
        }

        /// <summary>
        /// Sort (Allocation properties)
        /// </summary>
        public int? Sort { get; private set; }

        /// <summary>
        /// Network type
        /// </summary>
        public string NetworkType { get; private set; }

        /// <summary>
        /// Running mode: Master
        /// </summary>
        public bool? RunningModeMaster { get;  private set;}

        /// <summary>
        /// Running mode: Slave
        /// </summary>
        public bool? RunningModeSlave { get;  private set;}

        /// <summary>
        /// Slaves
        /// </summary>
        public int? Slaves { get;  private set;}

        /// <summary>
        /// PLMside: Subslot for HW configuration
        /// </summary>
        public int? HwConfigSubSlot { get; private set; }

        /// <summary>
        /// PLMside: Name in graphic
        /// </summary>
        public string NameInGrafic { get; private set; }

        /// <summary>
        /// Virtual interface
        /// </summary>
        public bool? VirtualInterface { get; set; }

        /// <summary>
        /// List of port properties
        /// </summary>
        public List<PortProperties> Ports { get; private set;}
    }
}
