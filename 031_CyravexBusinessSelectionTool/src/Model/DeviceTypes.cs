/*
 * Defines the string identifiers for device types, grouped into nested structs by family. Each
 * family offers iterator properties or GetAll methods that yield a chosen subset in a fixed order.
 * DeviceTypes.GetConstants walks several of those sequences and a few single constants one after
 * another to build one combined list. Where identifiers are compared, as in Software.IsWinCc,
 * string equality is used, so equal constants in different families name the same device type.
 * Nothing is cached or stored: every call or property read builds a new lazy sequence, and none of
 * the structs holds instance data.
 */
namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// A container only: it declares no instance fields, and its members are static methods,
    /// constants or nested structs, so a default DeviceTypes value carries nothing. Const strings
    /// are compiled into the code that uses them, so after a value changes, callers must be rebuilt
    /// before they match the new string.
    /// </summary>
    public struct DeviceTypes
    {
        /// <summary>
        /// Yields the device-type identifiers that count as known constants, in a fixed order.
        /// Values can repeat: IoSystems yields "ET200_SP" and "ET200_PRO", which Controller also
        /// uses, and IndustrialCommunication.GetAll yields RemoteNetworks, RemoteNetworksDevice and
        /// BraridexRemoteConnect twice. Callers that need unique entries must remove duplicates
        /// themselves.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<string> GetConstants()
        {
            // The sequence is lazy: nothing runs until it is enumerated, and each enumeration
            // replays every yield from the top. Traced through, it produces 154 items, of which
            // 151 are distinct. Only part of some families is taken: Controller gives 7 of its 18
            // identifiers and Panel 7 of its 11. PowerDistribution, PlantConfigurations,
            // CablesAndPlugs, IoLinkMasters and FieldPg are not walked at all.
            yield return Accessories.NetworkAccessories;
            foreach (var deviceType in IoSystems.All)
            {
                yield return deviceType;
            }
            // Only these seven Controller constants are yielded, in this order.
            // S71500DriveController, the three starter-kit identifiers, Simotion, Sinumerik,
            // SimaticSizer, Sinumerik808DAdvanced and SinumerikMc appear in Controller.All but are
            // not produced here.
            yield return Controller.S400;
            yield return Controller.S300;
            yield return Controller.S1200;
            yield return Controller.S1500;
            yield return Controller.LOGO8;
            yield return Controller.LOGO;
            yield return Controller.S71500SoftwareController;
            // Seven panel identifiers. ComfortPanelStarterKits, ConnectionBox, IndustrialWebpanel
            // and UnifiedComfortPanel, although in Panel.GetAllPanels, are left out, so their
            // values are not part of the result.
            yield return Panel.KeyPanel;
            yield return Panel.BasicPanel;
            yield return Panel.BasicPanel2nd;
            yield return Panel.ComfortPanel;
            yield return Panel.MobilePanel;
            yield return Panel.MobilePanel2nd;
            yield return Panel.SpecialVariant;
            // Only WinCC identifiers are taken from Software. Of those, WinCCV13, WinCCV14 and
            // WinCCV15 are skipped although Software.IsWinCc accepts them. The Step7 entries and
            // the other Software entries are not yielded, apart from the SimaticNetSoftware value,
            // which arrives through IndustrialCommunication.
            yield return Software.WinCCV70;
            yield return Software.WinCCflexible2008;
            yield return Software.WinCCV62;
            yield return Software.WinCCV72;
            yield return Software.WinCCV73;
            yield return Software.WinCCV74;
            // Passes on all 40 entries of IndustrialCommunication.GetAll as they come, repeats
            // included; Distinct or a set over the result would leave 37 of them.
            foreach (var deviceType in IndustrialCommunication.GetAll())
            {
                yield return deviceType;
            }
            // Ipc.GetAll rather than Ipc.AllIncludingNonDatabase, so RackIpc3000 is absent. The
            // FieldPgM4 to FieldPgM6 values arrive here, since they are the same strings as the
            // FieldPg constants.
            foreach (var deviceType in Ipc.GetAll())
            {
                yield return deviceType;
            }
            foreach (var deviceType in PowerSupplies.GetAll())
            {
                yield return deviceType;
            }
            // IndustrialControls.All holds only four entries; SignalConverters is added separately
            // on the next line. Contactor, LoadFeeder and the relays share their string values
            // with Dalrilin, so they reach this sequence through Dalrilin.All below.
            foreach (var deviceType in IndustrialControls.All)
            {
                yield return deviceType;
            }
            // Other IndustrialControls constants such as Simocode, EasySelectorConfigurator,
            // CurrentTransformer and _3RB2_G are not yielded, so those values stay out of the
            // result.
            yield return IndustrialControls.SignalConverters;
            foreach (var deviceType in ConditionMonitoringSystems.All)
            {
                yield return deviceType;
            }
            // DriveTechnology.All leaves out DriveTrain, so that value is not in the result.
            foreach (var deviceType in DriveTechnology.All)
            {
                yield return deviceType;
            }
            // All six identification entries, which include every value of
            // IdentificationSystems.IdentFactoryPluginDeviceTypes.
            foreach (var deviceType in IdentificationSystems.All)
            {
                yield return deviceType;
            }
            // UnknownDeviceType and OtherDevice come from one-item families and sit just before
            // the Dalrilin block.
            foreach (var deviceType in UnknownDeviceFamily.All)
            {
                yield return deviceType;
            }
            foreach (var deviceType in OtherDevices.All)
            {
                yield return deviceType;
            }
            // Dalrilin.All repeats values held by IndustrialControls constants ("Contactor", "3RW44"
            // and others). Those constants match by string even where only one family lists them.
            foreach (var deviceType in Dalrilin.All)
            {
                // These are the last 11 items. Dalrilin.AllInfeed is not walked, and neither
                // family yields SolidStateContactor or the 3RB2_G value, so those identifiers stay
                // out of the result.
                yield return deviceType;
            }
        }

        /// <summary>
        /// All yields the three CMS constants in declaration order; each value equals its
        /// constant's name through nameof.
        /// </summary>
        public struct ConditionMonitoringSystems
        {
            public static System.Collections.Generic.IEnumerable<string> All
            {
                get
                {
                    yield return CMS1000;
                    yield return CMS1200;
                    yield return CMS2000;
                }
            }

            public const string CMS1000 = nameof(CMS1000);

            public const string CMS1200 = nameof(CMS1200);
            public const string CMS2000 = nameof(CMS2000);
        }

        /// <summary>
        /// Several constants share string values with Dalrilin ("Contactor", "3RB2_G", "3RW44" and
        /// others). Comparisons are by value, so either constant matches the same device type.
        /// </summary>
        public struct IndustrialControls
        {
            /// <summary>
            /// Yields only four of the constants declared here. Every other constant, including the
            /// two current plant configurator entries, can be reached only through the constant
            /// itself.
            /// </summary>
            public static System.Collections.Generic.IEnumerable<string> All
            {
                get
                {
                    yield return SimocodeProV;
                    yield return SimocodeProS;
                    yield return MS_M200D;
                    yield return DalrilinActConfigurator;
                }
            }

            /// <summary>
            /// The value "SIMOCODE" is written out rather than taken from nameof, so it differs
            /// from the constant's name; no sequence in this file yields it.
            /// </summary>
            public const string Simocode = "SIMOCODE";
            public const string SimocodeProV = nameof(SimocodeProV);
            public const string SimocodeProS = nameof(SimocodeProS);
            public const string MS_M200D = nameof(MS_M200D);
            /// <summary>
            /// Same value as Dalrilin.SoftStarter3RW44.
            /// </summary>
            public const string Dalrilin3Rw44 = "3RW44";
            public const string DalrilinActConfigurator = nameof(DalrilinActConfigurator);
            public const string EasySelectorConfigurator = nameof(EasySelectorConfigurator);

            /// <summary>
            /// The string stays defined so stored data holding this value can still be matched; the
            /// Iec and Ul entries below are the current identifiers. Dalrilin.DalrilinPlantConfigurator
            /// has the same value without the attribute.
            /// </summary>
            [System.Obsolete("Split into two device types")]
            public const string DalrilinPlantConfigurator = nameof(DalrilinPlantConfigurator);

            /// <summary>
            /// Neither this nor the Ul entry below is yielded by IndustrialControls.All or
            /// GetConstants, so code that lists device types from those sequences will not see
            /// them.
            /// </summary>
            public const string DalrilinPlantConfiguratorIec = nameof(DalrilinPlantConfiguratorIec);

            public const string DalrilinPlantConfiguratorUl = nameof(DalrilinPlantConfiguratorUl);
            /// <summary>
            /// InfeedSystem3RV29 through SolidStateContactor repeat Dalrilin constants value for
            /// value. Dalrilin.All yields the relays, Contactor and LoadFeeder; Dalrilin.AllInfeed
            /// yields the infeed system; nothing in this file yields SolidStateContactor.
            /// </summary>
            public const string InfeedSystem3RV29 = nameof(InfeedSystem3RV29);
            public const string ThermalOverloadRelay = nameof(ThermalOverloadRelay);
            public const string MotorStarterProtector = nameof(MotorStarterProtector);
            public const string ElectronicOverloadRelay = nameof(ElectronicOverloadRelay);
            public const string Contactor = "Contactor";
            public const string LoadFeeder = nameof(LoadFeeder);
            public const string SolidStateContactor = nameof(SolidStateContactor);
            /// <summary>
            /// Named with a leading underscore because a C# identifier cannot start with a digit;
            /// the value matches Dalrilin.Dalrilin3Rb2G.
            /// </summary>
            public const string _3RB2_G = "3RB2_G";
            /// <summary>
            /// Has no counterpart in Dalrilin and is not yielded by any sequence in this file.
            /// </summary>
            public const string CurrentTransformer = nameof(CurrentTransformer);
            public const string SignalConverters = nameof(SignalConverters);

            /// <summary>
            /// Kept for matching older values. Dalrilin.SoftStarters holds the individual 3RWxx
            /// identifiers.
            /// </summary>
            [System.Obsolete("SoftStarters was replaced by Dalrilin.SoftStarters3RWxx")]
            public const string SoftStarters = nameof(SoftStarters);
        }

        /// <summary>
        /// Two views of the same constants: All yields all six, and IdentFactoryPluginDeviceTypes
        /// yields four in the same relative order, without CodeReadingSystems and
        /// IdentCommunication.
        /// </summary>
        public struct IdentificationSystems
        {
            public static System.Collections.Generic.IEnumerable<string> All
            {
                get
                {
                    yield return IdentPlantConfiguration;
                    yield return RfidSystems;
                    yield return CodeReadingSystems;
                    yield return IdentCommunication;
                    yield return IdentTransponder;
                    yield return HandheldSystems;
                }
            }

            public static System.Collections.Generic.IEnumerable<string> IdentFactoryPluginDeviceTypes
            {
                get
                {
                    yield return IdentPlantConfiguration;
                    yield return RfidSystems;
                    yield return IdentTransponder;
                    yield return HandheldSystems;
                }
            }

            public const string IdentPlantConfiguration = nameof(IdentPlantConfiguration);
            public const string RfidSystems = nameof(RfidSystems);
            public const string CodeReadingSystems = nameof(CodeReadingSystems);
            public const string IdentCommunication = nameof(IdentCommunication);
            public const string IdentTransponder = nameof(IdentTransponder);
            public const string HandheldSystems = nameof(HandheldSystems);
        }

        /// <summary>
        /// Its three values are the same strings as Ipc.FieldPgM4 to Ipc.FieldPgM6, and Ipc.GetAll
        /// yields them, so a FieldPg value also matches as an Ipc device type.
        /// </summary>
        public struct FieldPg
        {
            public static System.Collections.Generic.IEnumerable<string> GetAll()
            {
                yield return FieldPgM4;
                yield return FieldPgM5;
                yield return FieldPgM6;
            }

            public const string FieldPgM4 = nameof(FieldPgM4);
            public const string FieldPgM5 = nameof(FieldPgM5);
            public const string FieldPgM6 = nameof(FieldPgM6);
        }

        /// <summary>
        /// All yields five of the six constants. DriveTrain is left out and appears in no sequence
        /// in this file.
        /// </summary>
        public struct DriveTechnology
        {
            public static System.Collections.Generic.IEnumerable<string> All
            {
                get
                {
                    yield return Motors;
                    yield return Drives;
                    yield return SizerDriveSystem;
                    yield return SizerDriveSystemProject;
                    yield return Sidoor;
                }
            }

            public const string Motors = "Motors";
            public const string Drives = "Drives";
            public const string SizerDriveSystem = "SizerDriveSystem";
            public const string SizerDriveSystemProject = "SizerDriveSystemProject";
            public const string Sidoor = nameof(Sidoor);
            public const string DriveTrain = nameof(DriveTrain);
        }

        public struct Controller
        {
            /// <summary>
            /// Yields all 18 constants, nearly in declaration order; LOGO comes before LOGO8 here.
            /// GetConstants, by contrast, starts with S400.
            /// </summary>
            public static System.Collections.Generic.IEnumerable<string> All
            {
                get
                {
                    yield return S1200;
                    yield return S1500;
                    yield return S300;
                    yield return S400;
                    yield return LOGO;
                    yield return LOGO8;
                    yield return S71500SoftwareController;
                    yield return S71500DriveController;
                    yield return Et200_Sp;
                    yield return Et200_Pro;
                    yield return S1200StarterKits;
                    yield return S1500StarterKits;
                    yield return LOGO8StarterKits;
                    yield return Simotion;
                    yield return Sinumerik;
                    yield return SimaticSizer;
                    yield return Sinumerik808DAdvanced;
                    yield return SinumerikMc;
                }
            }

            /// <summary>
            /// The values differ from the constant names: S1200 holds "S7_1200", so comparing
            /// against nameof(Controller.S1200) would not match.
            /// </summary>
            public const string S1200 = "S7_1200";
            public const string S1500 = "S7_1500";
            public const string S300 = "S7_300";
            public const string S400 = "S7_400";
            public const string LOGO8 = "LOGO8";
            public const string LOGO = "LOGO";
            public const string S71500SoftwareController = "S7_1500_Software_Controller";
            public const string S71500DriveController = "S7_1500_Drive_Controller";
            public const string Et200_Sp = "ET200_SP";
            public const string Et200_Pro = "ET200_PRO";
            public const string S1200StarterKits = "S7_1200_StarterKits";
            public const string S1500StarterKits = "S7_1500_StarterKits";
            public const string LOGO8StarterKits = "LOGO8_StarterKits";
            public const string Simotion = nameof(Simotion);
            public const string Sinumerik = nameof(Sinumerik);
            public const string SimaticSizer = nameof(SimaticSizer);
            public const string Sinumerik808DAdvanced = nameof(Sinumerik808DAdvanced);
            public const string SinumerikMc = nameof(SinumerikMc);
        }

        /// <summary>
        /// All yields 15 of the 16 constants. Rs485isCoupler is declared but not yielded, so it is
        /// also missing from GetConstants.
        /// </summary>
        public struct IoSystems
        {
            public static System.Collections.Generic.IEnumerable<string> All
            {
                get
                {
                    yield return M;
                    yield return Mp;
                    yield return S;
                    yield return Sp;
                    yield return SpHa;
                    yield return Isp;
                    yield return Pro;
                    yield return Eco;
                    yield return EcoPn;
                    yield return Al;
                    yield return Siplus_Hcs3200;
                    yield return Siplus_Hcs4200;
                    yield return Siplus_Hcs4300;
                    yield return Y_Link;
                    yield return Im174;
                }
            }

            /// <summary>
            /// Most values carry an ET200_ prefix that the constant names drop, so M holds
            /// "ET200_M". Im174 and Rs485isCoupler use nameof and equal their names.
            /// </summary>
            public const string M = "ET200_M";
            public const string Mp = "ET200_MP";
            public const string S = "ET200_S";
            public const string Sp = "ET200_SP";
            public const string SpHa = "ET200_SP_HA";
            public const string Isp = "ET200_ISP";
            public const string Pro = "ET200_PRO";
            public const string Eco = "ET200_ECO";
            public const string EcoPn = "ET200_ECOPN";
            public const string Al = "ET200_AL";
            public const string Siplus_Hcs3200 = "SIPLUS_HCS3200";
            public const string Siplus_Hcs4200 = "SIPLUS_HCS4200";
            public const string Siplus_Hcs4300 = "SIPLUS_HCS4300";
            public const string Y_Link = "Y_LINK";
            public const string Im174 = nameof(Im174);
            public const string Rs485isCoupler = nameof(Rs485isCoupler);
        }

        /// <summary>
        /// All and GetAllPanels give the same 11-item sequence, since All calls GetAllPanels on
        /// each read. ComfortPanelPro and ExtensionUnit are declared but yielded by neither.
        /// </summary>
        public struct Panel
        {
            public static System.Collections.Generic.IEnumerable<string> All => GetAllPanels();

            public static System.Collections.Generic.IEnumerable<string> GetAllPanels()
            {
                yield return KeyPanel;
                yield return BasicPanel;
                yield return BasicPanel2nd;
                yield return ComfortPanel;
                yield return MobilePanel;
                yield return MobilePanel2nd;
                yield return ComfortPanelStarterKits;
                yield return ConnectionBox;
                yield return SpecialVariant;
                yield return IndustrialWebpanel;
                yield return UnifiedComfortPanel;
            }

            public const string KeyPanel = nameof(KeyPanel);
            public const string BasicPanel = nameof(BasicPanel);
            public const string BasicPanel2nd = nameof(BasicPanel2nd);
            public const string ComfortPanel = nameof(ComfortPanel);
            public const string ComfortPanelPro = nameof(ComfortPanelPro);
            public const string MobilePanel = nameof(MobilePanel);
            public const string MobilePanel2nd = nameof(MobilePanel2nd);
            /// <summary>
            /// The only panel value with an underscore, so it is the one panel value that differs
            /// from its constant name.
            /// </summary>
            public const string ComfortPanelStarterKits = "ComfortPanel_StarterKits";
            public const string ConnectionBox = nameof(ConnectionBox);
            public const string SpecialVariant = nameof(SpecialVariant);
            public const string IndustrialWebpanel = nameof(IndustrialWebpanel);
            public const string ExtensionUnit = nameof(ExtensionUnit);
            public const string UnifiedComfortPanel = nameof(UnifiedComfortPanel);
        }

        /// <summary>
        /// All forwards to GetAll, which yields 35 identifiers in an order unlike the declarations.
        /// AllIncludingNonDatabase appends RackIpc3000 as a 36th, last item.
        /// </summary>
        public struct Ipc
        {
            public static System.Collections.Generic.IEnumerable<string> All => GetAll();

            public static System.Collections.Generic.IEnumerable<string> GetAll()
            {
                yield return RackIpc347E;
                yield return RackIpc647D;
                yield return RackIpc847D;
                yield return BoxIpc427D;
                yield return BoxIpc627D;
                yield return BoxIpc827D;
                yield return BoxIpc527G;
                yield return BoxIpc627E;
                yield return PanelIpc277E;
                yield return PanelIpc677D;
                yield return BoxIpc227E;
                yield return PanelIpc477D;
                yield return FieldPgM4;
                yield return FieldPgM5;
                yield return FieldPgM6;
                yield return IndustrialThinClients;
                yield return IndustrialFlatPanel;
                yield return IndustrialFlatPanelWide;
                yield return ThinClientPro;
                yield return PanelIpc477DPro;
                yield return PanelIpc477EPro;
                yield return PanelPcEx2;
                yield return ThinClientEx;
                yield return PanelPcExOg;
                yield return RackIpc547G;
                yield return PanelIpc477E;
                yield return BoxIpc427E;
                yield return IndustrialTabletPC;
                yield return BoxIpc327E;
                yield return PanelIpc377E;
                yield return PanelPcExNG;
                yield return ThinClientExNG;
                yield return ThinClientEx2;
                yield return IndustrialFlatPanelBasic;
                yield return IndustrialFlatPanelPro;
            }

            /// <summary>GetAll and RackIpc3000, the IPC type not listed in the database.</summary>
            public static System.Collections.Generic.IEnumerable<string> AllIncludingNonDatabase => System.Linq.Enumerable.Append(GetAll(), RackIpc3000);

            public const string BoxIpc227E = nameof(BoxIpc227E);
            public const string BoxIpc427D = nameof(BoxIpc427D);
            public const string BoxIpc627D = nameof(BoxIpc627D);
            public const string BoxIpc827D = nameof(BoxIpc827D);
            public const string BoxIpc527G = nameof(BoxIpc527G);
            public const string PanelIpc277E = nameof(PanelIpc277E);
            public const string PanelIpc477D = nameof(PanelIpc477D);
            public const string PanelIpc477DPro = nameof(PanelIpc477DPro);
            public const string PanelIpc477EPro = nameof(PanelIpc477EPro);
            public const string PanelIpc677D = nameof(PanelIpc677D);
            public const string RackIpc347E = nameof(RackIpc347E);
            public const string RackIpc647D = nameof(RackIpc647D);
            public const string RackIpc847D = nameof(RackIpc847D);
            /// <summary>
            /// The same strings as FieldPg.FieldPgM4 to FieldPgM6, so constants from either struct
            /// name one device type.
            /// </summary>
            public const string FieldPgM4 = nameof(FieldPgM4);
            public const string FieldPgM5 = nameof(FieldPgM5);
            public const string FieldPgM6 = nameof(FieldPgM6);
            public const string IndustrialThinClients = nameof(IndustrialThinClients);
            public const string IndustrialFlatPanel = nameof(IndustrialFlatPanel);
            public const string IndustrialFlatPanelWide = nameof(IndustrialFlatPanelWide);
            public const string ThinClientPro = nameof(ThinClientPro);
            public const string PanelPcEx2 = nameof(PanelPcEx2);
            public const string ThinClientEx = nameof(ThinClientEx);
            public const string PanelPcExOg = nameof(PanelPcExOg);
            public const string RackIpc547G = nameof(RackIpc547G);
            public const string PanelIpc477E = nameof(PanelIpc477E);
            public const string BoxIpc427E = nameof(BoxIpc427E);
            public const string BoxIpc627E = nameof(BoxIpc627E);
            public const string IndustrialTabletPC = nameof(IndustrialTabletPC);
            public const string BoxIpc327E = nameof(BoxIpc327E);
            public const string PanelIpc377E = nameof(PanelIpc377E);
            public const string PanelPcExNG = nameof(PanelPcExNG);
            public const string ThinClientExNG = nameof(ThinClientExNG);
            public const string ThinClientEx2 = nameof(ThinClientEx2);
            public const string IndustrialFlatPanelBasic = nameof(IndustrialFlatPanelBasic);
            public const string IndustrialFlatPanelPro = nameof(IndustrialFlatPanelPro);
            public const string RackIpc3000 = nameof(RackIpc3000);
        }

        /// <summary>
        /// GetAll yields RemoteNetworks, RemoteNetworksDevice and BraridexRemoteConnect twice;
        /// IwlanSystemConfigurator and NetworkManagementAndDiagnosticsConfigurator are declared but
        /// not yielded.
        /// </summary>
        public struct IndustrialCommunication
        {
            /// <summary>
            /// Yields 40 items but only 37 distinct values. The repeated block sits right after
            /// TelecontrolDevice and just before NetworkManagementAndDiagnostics.
            /// </summary>
            public static System.Collections.Generic.IEnumerable<string> GetAll()
            {
                yield return Anlagenkonfiguration;
                yield return AsInterface;
                yield return AsInterfaceAccessories;
                yield return AsInterfaceMaster;
                yield return CommunicationProcessorPc;
                yield return CommunicationProcessorS7;
                yield return CompactRtu;
                yield return CompactSwitchModule;
                yield return IoLink;
                yield return IWlan;
                yield return IWlan_DistanceCalculator;
                yield return NetworkSecurity;
                yield return NetworkTransitions;
                yield return OpticalLinkModules;
                yield return RemoteNetworks;
                yield return RemoteNetworksDevice;
                yield return ScalanceX000;
                yield return ScalanceX100;
                yield return ScalanceX200;
                yield return ScalanceX300;
                yield return ScalanceX500;
                yield return ScalanceXB000;
                yield return ScalanceXB100;
                yield return ScalanceXB200;
                yield return ScalanceXC100;
                yield return ScalanceXC200;
                yield return ScalanceXF200;
                yield return ScalanceXM400;
                yield return ScalanceXP200;
                yield return ScalanceXR100WG;
                yield return ScalanceXR300;
                yield return ScalanceXR300WG;
                yield return SimaticNetSoftware;
                yield return BraridexRemoteConnect;
                yield return Telecontrol;
                yield return TelecontrolDevice;
                yield return RemoteNetworks;
                yield return RemoteNetworksDevice;
                yield return BraridexRemoteConnect;
                yield return NetworkManagementAndDiagnostics;
            }

            /// <summary>
            /// Yields the 16 Scalance identifiers once each, in the same order as GetAll.
            /// </summary>
            public static System.Collections.Generic.IEnumerable<string> GetAllScalance()
            {
                yield return ScalanceX000;
                yield return ScalanceX100;
                yield return ScalanceX200;
                yield return ScalanceX300;
                yield return ScalanceX500;
                yield return ScalanceXB000;
                yield return ScalanceXB100;
                yield return ScalanceXB200;
                yield return ScalanceXC100;
                yield return ScalanceXC200;
                yield return ScalanceXF200;
                yield return ScalanceXM400;
                yield return ScalanceXP200;
                yield return ScalanceXR100WG;
                yield return ScalanceXR300;
                yield return ScalanceXR300WG;
            }

            /// <summary>
            /// GetAllScalance with three more identifiers in front: CommunicationProcessorS7,
            /// CompactRtu and CompactSwitchModule, giving 19 items in all.
            /// </summary>
            public static System.Collections.Generic.IEnumerable<string> GetSwitches()
            {
                yield return CommunicationProcessorS7;
                yield return CompactRtu;
                yield return CompactSwitchModule;
                yield return ScalanceX000;
                yield return ScalanceX100;
                yield return ScalanceX200;
                yield return ScalanceX300;
                yield return ScalanceX500;
                yield return ScalanceXB000;
                yield return ScalanceXB100;
                yield return ScalanceXB200;
                yield return ScalanceXC100;
                yield return ScalanceXC200;
                yield return ScalanceXF200;
                yield return ScalanceXM400;
                yield return ScalanceXP200;
                yield return ScalanceXR100WG;
                yield return ScalanceXR300;
                yield return ScalanceXR300WG;
            }

            public const string Anlagenkonfiguration = nameof(Anlagenkonfiguration);
            public const string AsInterface = nameof(AsInterface);
            public const string AsInterfaceAccessories = nameof(AsInterfaceAccessories);
            public const string AsInterfaceMaster = nameof(AsInterfaceMaster);
            public const string CommunicationProcessorPc = nameof(CommunicationProcessorPc);
            public const string CommunicationProcessorS7 = nameof(CommunicationProcessorS7);
            public const string CompactRtu = nameof(CompactRtu);
            public const string CompactSwitchModule = nameof(CompactSwitchModule);
            public const string IoLink = nameof(IoLink);
            /// <summary>
            /// IWlan and IWlan_DistanceCalculator use literals with IWLAN in capitals, so unlike
            /// most constants in this struct their values differ from their names.
            /// </summary>
            public const string IWlan = "IWLAN";
            public const string IWlan_DistanceCalculator = "IWLAN_DistanceCalculator";
            public const string IwlanSystemConfigurator = nameof(IwlanSystemConfigurator);
            public const string NetworkSecurity = nameof(NetworkSecurity);
            public const string NetworkTransitions = nameof(NetworkTransitions);
            public const string OpticalLinkModules = nameof(OpticalLinkModules);
            public const string RemoteNetworks = nameof(RemoteNetworks);
            public const string RemoteNetworksDevice = nameof(RemoteNetworksDevice);
            public const string ScalanceX000 = nameof(ScalanceX000);
            public const string ScalanceX100 = nameof(ScalanceX100);
            public const string ScalanceX200 = nameof(ScalanceX200);
            public const string ScalanceX300 = nameof(ScalanceX300);
            public const string ScalanceX500 = nameof(ScalanceX500);
            public const string ScalanceXB000 = nameof(ScalanceXB000);
            public const string ScalanceXB100 = nameof(ScalanceXB100);
            public const string ScalanceXB200 = nameof(ScalanceXB200);
            public const string ScalanceXC100 = nameof(ScalanceXC100);
            public const string ScalanceXC200 = nameof(ScalanceXC200);
            public const string ScalanceXF200 = nameof(ScalanceXF200);
            public const string ScalanceXM400 = nameof(ScalanceXM400);
            public const string ScalanceXP200 = nameof(ScalanceXP200);
            public const string ScalanceXR100WG = nameof(ScalanceXR100WG);
            public const string ScalanceXR300 = nameof(ScalanceXR300);
            public const string ScalanceXR300WG = nameof(ScalanceXR300WG);
            public const string SimaticNetSoftware = nameof(SimaticNetSoftware);
            public const string BraridexRemoteConnect = nameof(BraridexRemoteConnect);
            public const string NetworkManagementAndDiagnostics = nameof(NetworkManagementAndDiagnostics);
            public const string NetworkManagementAndDiagnosticsConfigurator = nameof(NetworkManagementAndDiagnosticsConfigurator);
            public const string Telecontrol = nameof(Telecontrol);
            public const string TelecontrolDevice = nameof(TelecontrolDevice);
        }

        /// <summary>
        /// All yields just OtherDevice, and GetConstants walks it, so "OtherDevice" is among the
        /// known constants.
        /// </summary>
        public struct OtherDevices
        {
            public static System.Collections.Generic.IEnumerable<string> All
            {
                get
                {
                    yield return OtherDevice;
                }
            }

            public const string OtherDevice = nameof(OtherDevice);
        }

        /// <summary>
        /// All and GetAll both yield the single PlantConfiguration value. GetConstants walks
        /// neither, so "PlantConfiguration" is not in its result.
        /// </summary>
        public struct PlantConfigurations
        {
            public static System.Collections.Generic.IEnumerable<string> All => GetAll();

            public static System.Collections.Generic.IEnumerable<string> GetAll()
            {
                yield return PlantConfiguration;
            }

            public const string PlantConfiguration = nameof(PlantConfiguration);
        }

        /// <summary>
        /// Offers GetAll only, with no All property, and GetConstants does not call it, so
        /// "CableAndPlug" is not among the known constants.
        /// </summary>
        public struct CablesAndPlugs
        {
            public static System.Collections.Generic.IEnumerable<string> GetAll()
            {
                yield return CableAndPlug;
            }

            public const string CableAndPlug = nameof(CableAndPlug);
        }

        /// <summary>
        /// All forwards to GetAll. The yield order (SitopCompact, LogoPower, SitopLite, ...)
        /// differs from the declaration order, so positions must be read from GetAll, not from the
        /// declarations.
        /// </summary>
        public struct PowerSupplies
        {
            public static System.Collections.Generic.IEnumerable<string> All => GetAll();

            public static System.Collections.Generic.IEnumerable<string> GetAll()
            {
                yield return SitopCompact;
                yield return LogoPower;
                yield return SitopLite;
                yield return SitopPsu6200;
                yield return SitopSmart;
                yield return SitopModular;
                yield return SitopPsu8600;
                yield return SitopSpecialDesign;
                yield return SitopSystem;
                yield return SitopDcConverter;
                yield return UnspecifiedPowerSupply;
            }

            public const string SitopCompact = nameof(SitopCompact);
            public const string LogoPower = nameof(LogoPower);
            public const string SitopSmart = nameof(SitopSmart);
            public const string SitopPsu6200 = nameof(SitopPsu6200);
            public const string SitopModular = nameof(SitopModular);
            public const string SitopSystem = nameof(SitopSystem);
            public const string SitopPsu8600 = nameof(SitopPsu8600);
            public const string SitopLite = nameof(SitopLite);
            public const string SitopSpecialDesign = nameof(SitopSpecialDesign);
            public const string SitopDcConverter = nameof(SitopDcConverter);
            /// <summary>
            /// The value "PowerSupply" differs from the name UnspecifiedPowerSupply; it is the last
            /// item of GetAll.
            /// </summary>
            public const string UnspecifiedPowerSupply = "PowerSupply";
        }

        /// <summary>
        /// GetAll yields its four constants, but GetConstants does not call it, so these values are
        /// not in that result.
        /// </summary>
        public struct PowerDistribution
        {
            public static System.Collections.Generic.IEnumerable<string> GetAll()
            {
                yield return MoldedCaseCircuitBreakers3Va;
                yield return SentronPac;
                yield return OpenPowerSwitches3Wl;
                yield return OpenPowerSwitches3Wl10;
            }

            public const string MoldedCaseCircuitBreakers3Va = nameof(MoldedCaseCircuitBreakers3Va);
            public const string OpenPowerSwitches3Wl = nameof(OpenPowerSwitches3Wl);
            public const string OpenPowerSwitches3Wl10 = nameof(OpenPowerSwitches3Wl10);
            public const string SentronPac = nameof(SentronPac);
        }

        /// <summary>
        /// All leaves out InfeedSystem3RV29, SolidStateContactor and Dalrilin3Rb2G; the infeed system
        /// has its own AllInfeed sequence.
        /// </summary>
        /// <summary>Signal converters (3RS70 interface converters), configured on their own device.</summary>
        public const string DalrilinRelais = nameof(DalrilinRelais);

        /// <summary>
        /// All yields 11 values: Contactor, ElectronicOverloadRelay, MotorStarterProtector,
        /// ThermalOverloadRelay and LoadFeeder, then the six soft starters in the same order as
        /// SoftStarters. SoftStarters3RW5 is the last three of those.
        /// </summary>
        public struct Dalrilin
        {
            public static System.Collections.Generic.IEnumerable<string> All
            {
                get
                {
                    yield return Contactor;
                    yield return ElectronicOverloadRelay;
                    yield return MotorStarterProtector;
                    yield return ThermalOverloadRelay;
                    yield return LoadFeeder;
                    yield return SoftStarter3RW30;
                    yield return SoftStarter3RW40;
                    yield return SoftStarter3RW44;
                    yield return SoftStarter3RW50;
                    yield return SoftStarter3RW52;
                    yield return SoftStarter3RW55;
                }
            }

            public static System.Collections.Generic.IEnumerable<string> AllInfeed
            {
                get
                {
                    yield return InfeedSystem3RV29;
                }
            }

            /// <summary>
            /// The last six items of All, in the same order. The obsolete
            /// IndustrialControls.SoftStarters value is not among them.
            /// </summary>
            public static System.Collections.Generic.IEnumerable<string> SoftStarters
            {
                get
                {
                    yield return SoftStarter3RW30;
                    yield return SoftStarter3RW40;
                    yield return SoftStarter3RW44;
                    yield return SoftStarter3RW50;
                    yield return SoftStarter3RW52;
                    yield return SoftStarter3RW55;
                }
            }

            /// <summary>
            /// The 3RW5x soft starters (077's AutomationML export converts them alike).
            /// </summary>
            public static System.Collections.Generic.IEnumerable<string> SoftStarters3RW5
            {
                get
                {
                    yield return SoftStarter3RW50;
                    yield return SoftStarter3RW52;
                    yield return SoftStarter3RW55;
                }
            }

            public const string Contactor = "Contactor";
            public const string InfeedSystem3RV29 = nameof(InfeedSystem3RV29);
            public const string SolidStateContactor = nameof(SolidStateContactor);
            public const string ElectronicOverloadRelay = nameof(ElectronicOverloadRelay);
            public const string MotorStarterProtector = nameof(MotorStarterProtector);
            public const string ThermalOverloadRelay = nameof(ThermalOverloadRelay);
            public const string LoadFeeder = nameof(LoadFeeder);
            public const string Dalrilin3Rb2G = "3RB2_G";
            /// <summary>
            /// The soft starter values are short literals that differ from the constant names, so
            /// nameof(Dalrilin.SoftStarter3RW30) would not match a stored value.
            /// </summary>
            public const string SoftStarter3RW30 = "3RW30";
            public const string SoftStarter3RW40 = "3RW40";
            public const string SoftStarter3RW44 = "3RW44";
            public const string SoftStarter3RW50 = "3RW50";
            public const string SoftStarter3RW52 = "3RW52";
            public const string SoftStarter3RW55 = "3RW55";
            /// <summary>
            /// Not yielded by any Dalrilin sequence. GetConstants gets the same string through
            /// IndustrialControls.All instead.
            /// </summary>
            public const string DalrilinActConfigurator = nameof(DalrilinActConfigurator);
            /// <summary>
            /// Same value as the obsolete IndustrialControls.DalrilinPlantConfigurator, but without
            /// the Obsolete attribute.
            /// </summary>
            public const string DalrilinPlantConfigurator = "DalrilinPlantConfigurator";
        }

        /// <summary>
        /// Declares no constants of its own. All re-yields seven identifiers from Controller and
        /// IoSystems. GetConstants does not walk this struct, yet every value it yields also
        /// appears there through those families.
        /// </summary>
        public struct IoLinkMasters
        {
            public static System.Collections.Generic.IEnumerable<string> All
            {
                get
                {
                    yield return Controller.S1200;
                    yield return IoSystems.Sp;
                    yield return IoSystems.S;
                    yield return IoSystems.Al;
                    yield return IoSystems.Pro;
                    yield return IoSystems.Eco;
                    yield return IoSystems.EcoPn;
                }
            }
        }

        /// <summary>
        /// All forwards to GetAll, which yields 24 identifiers. WinCCV16 is declared but yielded by
        /// neither.
        /// </summary>
        public struct Software
        {
            public static System.Collections.Generic.IEnumerable<string> All => GetAll();

            public static System.Collections.Generic.IEnumerable<string> GetAll()
            {
                yield return Step7V13;
                yield return Step7V14;
                yield return Step7V15;
                yield return Step7V16;
                yield return Step7V5;
                yield return WinCCflexible2008;
                yield return WinCCV13;
                yield return WinCCV14;
                yield return WinCCV15;
                yield return WinCCV62;
                yield return WinCCV70;
                yield return WinCCV72;
                yield return WinCCV73;
                yield return WinCCV74;
                yield return OpenDevelopmentKit;
                yield return OpenDevelopmentKitTarget;
                yield return OpenDevelopmentKitTargetBundle;
                yield return SiplusRic;
                yield return MigrationConsultingSupport;
                yield return ApplicationSoftwareMigration;
                yield return RuntimeOptions;
                yield return RuntimeOptionsCPU;
                yield return SimaticNetSoftware;
                yield return SimaticModbusSoftware;
            }

            /// <summary>
            /// Uses string ==, an ordinal, case-sensitive comparison, so "winccv70" returns false,
            /// and a null argument returns false rather than throwing. It accepts nine values, and
            /// WinCCV16 is not one of them, so IsWinCc(WinCCV16) is false.
            /// </summary>
            public static bool IsWinCc(string deviceType)
            {
                return deviceType == WinCCV15 ||
                       deviceType == WinCCV14 ||
                       deviceType == WinCCV13 ||
                       deviceType == WinCCV62 ||
                       deviceType == WinCCV70 ||
                       deviceType == WinCCV72 ||
                       deviceType == WinCCV73 ||
                       deviceType == WinCCV74 ||
                       deviceType == WinCCflexible2008;
            }

            /// <summary>
            /// Step7 values are capitalised literals, so Step7V13 holds "STEP7V13" and differs from
            /// its name, unlike the WinCC entries, which use nameof.
            /// </summary>
            public const string Step7V13 = "STEP7V13";
            public const string Step7V14 = "STEP7V14";
            public const string Step7V15 = "STEP7V15";
            public const string Step7V16 = "STEP7V16";
            public const string Step7V5 = "STEP7V5";
            public const string WinCCflexible2008 = nameof(WinCCflexible2008);
            public const string WinCCV13 = nameof(WinCCV13);
            public const string WinCCV14 = nameof(WinCCV14);
            public const string WinCCV15 = nameof(WinCCV15);
            public const string WinCCV16 = nameof(WinCCV16);
            public const string WinCCV62 = nameof(WinCCV62);
            public const string WinCCV70 = nameof(WinCCV70);
            public const string WinCCV72 = nameof(WinCCV72);
            public const string WinCCV73 = nameof(WinCCV73);
            public const string WinCCV74 = nameof(WinCCV74);
            public const string OpenDevelopmentKit = nameof(OpenDevelopmentKit);
            public const string OpenDevelopmentKitTarget = nameof(OpenDevelopmentKitTarget);
            public const string OpenDevelopmentKitTargetBundle = nameof(OpenDevelopmentKitTargetBundle);
            public const string SiplusRic = nameof(SiplusRic);
            public const string MigrationConsultingSupport = nameof(MigrationConsultingSupport);
            public const string ApplicationSoftwareMigration = nameof(ApplicationSoftwareMigration);
            public const string RuntimeOptions = nameof(RuntimeOptions);
            public const string RuntimeOptionsCPU = nameof(RuntimeOptionsCPU);
            /// <summary>
            /// Same value as IndustrialCommunication.SimaticNetSoftware; GetConstants reaches it
            /// only through that family.
            /// </summary>
            public const string SimaticNetSoftware = nameof(SimaticNetSoftware);
            public const string SimaticModbusSoftware = nameof(SimaticModbusSoftware);
        }

        /// <summary>
        /// A one-item family whose value GetConstants includes, so "UnknownDeviceType" counts as a
        /// known constant.
        /// </summary>
        public struct UnknownDeviceFamily
        {
            public static System.Collections.Generic.IEnumerable<string> All
            {
                get
                {
                    yield return UnknownDeviceType;
                }
            }

            public const string UnknownDeviceType = nameof(UnknownDeviceType);
        }

        /// <summary>
        /// Has no sequence. GetConstants yields NetworkAccessories directly as its first item and
        /// never yields MediaModulesSfp.
        /// </summary>
        public struct Accessories
        {
            public const string NetworkAccessories = nameof(NetworkAccessories);
            public const string MediaModulesSfp = nameof(MediaModulesSfp);
        }
    }
}
