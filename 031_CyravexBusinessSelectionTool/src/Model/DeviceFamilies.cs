/*
 * Groups device-family names as string constants inside structs, with iterator methods that hand
 * the names out as sequences. A nested struct keeps the IPC sub-family names private, so GetAll is
 * their only access point.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Used purely as a holder for constants and static methods. No instance state exists.
    /// </summary>
    public struct DeviceFamilies
    {
        #region Values
        public const string Accessories = "Accessories";
        public const string DriveTechnology = "DriveTechnology";
        public const string IoSystems = "IoSystems";
        public const string Ipc = "Ipc";
        public const string Panel = "Panel";
        public const string PowerSupplies = "PowerSupplies";
        public const string Controller = "Controller";
        public const string Software = "Software";
        public const string IndustrialCommunication = "IndustrialCommunication";
        public const string IndustrialControls = "IndustrialControls";
        public const string IdentificationSystems = "IdentificationSystems";
        public const string UnknownDeviceFamily = "UnknownDeviceFamily";
        public const string OtherDevices = "OtherDevices";
        public const string PlantConfigurations = "PlantConfigurations";
        public const string PowerDistribution = "PowerDistribution";
        public const string Dalrilin = "Dalrilin";
        public const string ModuleAccessories = "ModuleAccessories";
        
        #endregion

        /// <summary>
        /// An iterator that yields the family constants one by one in declaration order. Each new
        /// enumeration starts again at Accessories, and nothing is computed until the sequence is
        /// enumerated.
        /// </summary>
        public static IEnumerable<string> GetConstants()
        {
            yield return Accessories;
            yield return DriveTechnology;
            yield return IoSystems;
            yield return Ipc;
            yield return Panel;
            yield return PowerSupplies;
            yield return Controller;
            yield return Software;
            yield return IndustrialCommunication;
            yield return IndustrialControls;
            yield return IdentificationSystems;
            yield return UnknownDeviceFamily;
            yield return OtherDevices;
            yield return PlantConfigurations;
            yield return PowerDistribution;
            yield return Dalrilin;
        }

        /// <summary>
        /// The constants are private, so callers can reach these names only by enumerating GetAll.
        /// </summary>
        public struct IpcSubDeviceFamilies
        {
            private const string RackPc = "Rack PC";
            private const string BoxPc = "Box PC";
            private const string PanelPc = "Panel PC";
            private const string FieldPg = "FieldPg";
            private const string IndustrialMonitorThinClients = "IndustrialMonitorThinClients";

            /// <summary>
            /// Yields the five IPC sub-family strings in declaration order. The first three contain
            /// spaces, so they differ in form from the identifier-style family constants.
            /// </summary>
            public static IEnumerable<string> GetAll()
            {
                yield return RackPc;
                yield return BoxPc;
                yield return PanelPc;
                yield return FieldPg;
                yield return IndustrialMonitorThinClients;
            }
        }
    }
}
