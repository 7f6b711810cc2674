using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Model.Network
{
    /// <summary>
    /// Type of a network interface
    /// </summary>
    public class NetworkInterfaceType
    {
        public string Name { get; set; }

        public string NetworkType
        {
            get { return _networkType; }
            set
            {
                // Only names returned by NetworkTypes.GetAll are accepted, and null always throws;
                // any other value throws ArgumentException.
                if (!NetworkTypes.GetAll().Contains(value))
                {
                    throw new ArgumentException(string.Format("network type {0} is invalid", value));
                }

                _networkType = value;
            }
        }

        public IEnumerable<string> RunningModes
        {
            // Created lazily, so RunningModes is never null. The exposed type is IEnumerable, so
            // callers cannot add modes through it.
            get { return _runningModes ?? (_runningModes = new List<string>()); }
        }

        private string _networkType;
        private IEnumerable<string> _runningModes;
    }

    /// <summary>
    /// NetworkInterfaceTypes
    /// </summary>
    public struct NetworkTypes
    {
        public const string AsInterface = "AsInterface";
        public const string Ethernet = "Ethernet";
        public const string Profibus = "Profibus";
        
        public const string Profinet = "Profinet";
        public const string Wireless = "Wireless";
        public const string IoLink = "IoLink";

        public const string Dc24Volt = "Dc24Volt";
        public const string Dc24VoltRedundancy = "Dc24VoltRedundancy";

        /// <summary>
        /// Representing a list of transmission types bundled for interface types representing a logical or physical interface
        /// </summary>
        public static readonly IEnumerable<string> Dc24VoltTypes = new List<string>()
            {Dc24Volt, Dc24VoltRedundancy};

        /// <summary>
        /// Representing a list of transmission types bundled for interface types representing a logical or physical interface
        /// </summary>
        public static readonly IEnumerable<string> LogicalPhysicalTypes = new List<string>()
        {
            AsInterface,
            Ethernet,
            Profibus,
            Profinet
        };

        /// <summary>
        /// Check two types for their compatibility.
        /// </summary>
        /// <param name="networkType1"></param>
        /// <param name="networkType2"></param>
        /// <returns></returns>
        public static bool AreCompatible(string networkType1, string networkType2)
        {
            // Types are compatible only inside the same group. For example, Ethernet and Profinet
            // are compatible, and Dc24Volt and Dc24VoltRedundancy are compatible. Wireless and
            // IoLink belong to neither group, so they are compatible with nothing, not even with
            // themselves.
            return LogicalPhysicalTypes.Contains(networkType1) && LogicalPhysicalTypes.Contains(networkType2) ||
                   Dc24VoltTypes.Contains(networkType1) && Dc24VoltTypes.Contains(networkType2);
        }

        /// <summary>
        /// List of all types
        /// </summary>
        public static IEnumerable<string> GetAll()
        {
            // This order is the enumeration order callers see, and it also defines which values
            // the NetworkType setter accepts.
            yield return AsInterface;
            yield return Ethernet;
            yield return Profibus;
            yield return Profinet;
            yield return Dc24Volt;
            yield return Dc24VoltRedundancy;
            yield return Wireless;
            yield return IoLink;
        }

        /// <summary>
        /// check network type for compatibility
        /// </summary>
        /// <param name="networkType"></param>
        /// <param name="networkInterfaceType"></param>
        /// <returns></returns>
        public static bool IsNetworkWithNetworkInterfaceCompatible(string networkType, string networkInterfaceType)
        {
            // Unlike AreCompatible, this is directional. A Profinet interface accepts an Ethernet
            // network, but an Ethernet interface does not accept a Profinet network.
            if (networkType == networkInterfaceType)
            {
                return true;
            }

            if (networkInterfaceType == Profinet && networkType == Ethernet)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check whether network type is valud
        /// </summary>
        /// <param name="networkType"></param>
        /// <returns></returns>
        public static bool IsValidNetworkType(string networkType)
        {
            return GetAll().Any(t => t == networkType);
        }

        /// <summary>
        /// A network of a type that no network interface carries (e.g. the plug-in DriveTrain type): articles join it
        /// by plain connections instead of network interfaces.
        /// </summary>
        public static bool IsVirtualNetwork(string networkType)
        {
            return !IsValidNetworkType(networkType);
        }

        /// <summary>
        /// Colors for these NetworkTypes
        /// </summary>
        public struct Colors
        {
            public const string AsInterface = "#FFFDBE00";
            public const string Ethernet = "#FF05D737";
            public const string ProfiBus = "#FFFF00FF";
            /// <summary>
            /// Ethernet and Profinet share one colour, so colour alone does not tell them apart.
            /// </summary>
            public const string ProfiNet = "#FF05D737";
            public const string Dc24Volt = "#FFFF0000";
            public const string Wireless = "#FF00FFFF";
            public const string Unknown = "#00FFFFFF";
        }
    }

    /// <summary>
    /// RunningMode
    /// </summary>
    public struct RunningModes
    {
        /// <summary>
        /// Dc24Volt, Dc24VoltRedundancy and Wireless have no entry, so GetMaster and GetSlave
        /// return null for them.
        /// </summary>
        private static readonly IDictionary<string, string> MasterModes = new Dictionary<string, string>
        {
            {NetworkTypes.AsInterface, AsInterface.Master},
            {NetworkTypes.Ethernet, Ethernet.IoController},
            {NetworkTypes.Profibus, Profibus.Master},
            {NetworkTypes.Profinet, Profinet.IoController},
            {NetworkTypes.IoLink, IoLink.IoLinkMaster},
        };

        private static readonly IDictionary<string, string> SlaveModes = new Dictionary<string, string>
        {
            {NetworkTypes.AsInterface, AsInterface.Slave},
            {NetworkTypes.Ethernet, Ethernet.IoDevice},
            {NetworkTypes.Profibus, Profibus.Slave},
            {NetworkTypes.Profinet, Profinet.IoDevice},
            {NetworkTypes.IoLink, IoLink.IoLinkDevice},
        };

        /// <summary>
        /// Return the matching Master-mode for the network type. If the network type does not support a master mode, null will be returned.
        /// </summary>
        /// <param name="networkType"></param>
        /// <returns></returns>
        public static string GetMaster(string networkType)
        {
            string mode;
            // TryGetValue throws ArgumentNullException on a null key, so a null network type
            // throws instead of returning null.
            MasterModes.TryGetValue(networkType, out mode);
            return mode;
        }

        /// <summary>
        /// Return the matching Slave-mode for the network type. If the network type does not support a slave mode, null will be returned.
        /// </summary>
        /// <param name="networkType"></param>
        /// <returns></returns>
        public static string GetSlave(string networkType)
        {
            string mode;
            SlaveModes.TryGetValue(networkType, out mode);
            return mode;
        }

        /// <summary>
        /// Matches by mode string only. Because several types share "Master" or "IoController", the
        /// result does not identify the network type.
        /// </summary>
        public static bool IsMaster(string runningMode)
        {
            return MasterModes.Values.Contains(runningMode);
        }

        public static bool IsSlave(string runningMode)
        {
            return SlaveModes.Values.Contains(runningMode);
        }

        /// <summary>
        /// Running modes for AsInterface
        /// </summary>
        public struct AsInterface
        {
            public const string Master = "Master";
            public const string Slave = "Slave";
        }

        /// <summary>
        /// Running modes for Profibus
        /// </summary>
        public struct Profibus
        {
            public const string Master = "Master";
            public const string Slave = "Slave";
        }

        /// <summary>
        /// Running modes for Ethernet
        /// </summary>
        public struct Ethernet
        {
            public const string IoController = "IoController";
            public const string IoDevice = "IoDevice";
        }

        /// <summary>
        /// Running modes for Profinet
        /// </summary>
        public struct Profinet
        {
            public const string IoController = "IoController";
            public const string IoDevice = "IoDevice";
        }

        /// <summary>
        /// Running modes for IoLink
        /// </summary>
        public struct IoLink
        {
            public const string IoLinkMaster = "IoLinkMaster";
            public const string IoLinkDevice = "IoLinkDevice";
        }
    }
}
