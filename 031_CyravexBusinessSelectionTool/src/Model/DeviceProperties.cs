using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model {
    /// <summary>
    ///     Holds the property keys.
    ///     If this class changes also records within the JSON-Data for the device types need to change.
    ///     This could be for example the property name changes or new constraints appear.
    /// </summary>
    public static class DeviceProperties {
        /// <summary>
        ///     Static type that holds the Device-Factory-Types.
        /// </summary>
        public struct DeviceFactoryTypes {
            /// <summary>
            ///     Factory types which have a rack (i.e. have DK_Slot items).
            /// </summary>
            public static IEnumerable<string> WithRack {
                // The names must match the factory type strings in the stored device data
                // character for character. Each read of this property runs the iterator from the
                // start, so every enumeration sees the full list of fifteen entries. A Contains
                // check walks them in order. Because this is a property rather than a const, other
                // assemblies read the current list at run time and do not get a copy compiled into
                // them.
                get {
                    // The order of the yields is the enumeration order. Code that takes the first
                    // entry, or goes by position, depends on "S7_1200" coming first.
                    yield return "S7_1200";
                    yield return "S7_1500";
                    yield return "S7_300";
                    yield return "S7_400";
                    yield return "ET200_M";
                    yield return "ET200_AL";
                    yield return "ET200_ECO";
                    yield return "ET200_ECOPN";
                    yield return "ET200_ISP";
                    yield return "ET200_MP";
                    yield return "ET200_PRO";
                    yield return "ET200_S";
                    yield return "ET200_SP";
                    // "AsInterface" and "IoLink" are mixed-case, unlike the upper-case entries
                    // above them. With ordinal comparison, "ASINTERFACE" would not count as a
                    // factory type with a rack.
                    yield return "AsInterface";
                    yield return "IoLink";
                }
            }
        }

        /// <summary>
        ///     Static type that holds the possible property values.
        /// </summary>
        public struct Values {
            /// <summary>
            ///     Used in the DeviceProperty.Connections field to determine wheter a device needs to be ValueOf(Value).
            /// </summary>
            public const string CanExtendedMotionControl = "CanExtendedMotionControl";

            /// <summary>
            ///     Used in the DeviceProperty.Connections field to determine wheter a device needs to be ValueOf(Value).
            /// </summary>
            public const string EquipmentUnitNone = "EquipmentUnit.None";

            /// <summary>
            ///     Used in the DeviceProperty.Connections field to determine wheter a device needs to be ValueOf(Value).
            /// </summary>
            public const string EquipmentLocationNone = "EquipmentLocation.None";

            /// <summary>
            ///     Used in the DeviceProperty.Connections field to determine wheter a device needs to be ValueOf(Value).
            /// </summary>
            public const string FieldPgM4Substitution = "FieldPgM4Substitution";

            /// <summary>
            ///     Used in the DeviceProperty.Connections field to determine wheter a device needs to be ValueOf(Value).
            /// </summary>
            public const string FieldPgM5Substitution = "FieldPgM5Substitution";

            /// <summary>
            ///     DeviceProperties.
            /// </summary>
            public struct SynchronizationFunctionality {
                /// <summary>
                ///     Prefix of the motion synchronization function
                /// </summary>
                public const string SynchronizationFunctionalityPrefix = "SynchronizationFunctionality.";

                /// <summary>
                ///     Synchronize via lead axis proxy (relative) with symmetric profile.
                /// </summary>
                public const string Relative = "SynchronizationFunctionality.Relative";

                /// <summary>
                ///     Synchronize via lead axis proxy (relative) with symmetric profile and includes absolute synchronization.
                /// </summary>
                public const string Absolute = "SynchronizationFunctionality.Absolute";

                /// <summary>
                ///     Synchronize via lead axis proxy (relative) with symmetric profile and includes absolute synchronization, position
                ///     synchronization and safe kinematics.
                /// </summary>
                public const string ExtendedWithSafeKinematics = "SynchronizationFunctionality.ExtendedWithSafeKinematics";

                /// <summary>
                ///     Contains the possible extended synchronization functions
                /// </summary>
                public static IEnumerable<string> ExtendedSynchronizationOptions {
                    // Only Absolute and ExtendedWithSafeKinematics are yielded and Relative is
                    // left out. A membership test on this list is therefore true for the two
                    // extended functions and false for "SynchronizationFunctionality.Relative". A
                    // new extended constant in this struct is not picked up by that test until it
                    // is yielded here as well.
                    get {
                        // Absolute comes before ExtendedWithSafeKinematics. Code that takes the
                        // first entry gets "SynchronizationFunctionality.Absolute".
                        yield return Absolute;
                        yield return ExtendedWithSafeKinematics;
                    }
                }
            }

            /// <summary>
            ///     DeviceProperties.
            /// </summary>
            public struct BaseUnitOptimization {
                /// <summary>
                ///     Select the one slot carrier module in the product search
                /// </summary>
                public const string OneSlot = "OneSlot";

                /// <summary>
                ///     Select the two slot carrier module in the product search
                /// </summary>
                public const string TwoSlot = "TwoSlot";
            }

            /// <summary>
            ///     DeviceProperties.
            /// </summary>
            public struct CalculationModel {
                /// <summary>
                ///     Prefix for calculation model
                /// </summary>
                public const string CalculationModelPrefix = "CalculationModel.";

                /// <summary>
                ///     Decentral CPUs which are calculated via I/O-Configuration-Model
                /// </summary>
                public const string IOConfiguration = "CalculationModel.IOConfiguration";

                /// <summary>
                ///     Decentral CPUs which are calculated via Base-Run-Time-Model
                /// </summary>
                public const string BaseRuntime = "CalculationModel.BaseRuntime";
            }

            /// <summary>
            ///     Different configurations using the carriermodule
            /// </summary>
            public struct CarrierModuleMode {
                /// <summary>
                ///     minimum width of a carrier module
                /// </summary>
                public const string Auto = "CarrierModuleMode.Auto";

                /// <summary>
                /// The value is the key CarrierModuleMode followed by "." and the member name, the
                /// same pattern as Auto, Only2Wide and Only8Wide. A StartsWith check on
                /// "CarrierModuleMode.Auto" matches both Auto and this value, so a test meant for
                /// Auto alone needs an exact comparison.
                /// </summary>
                public const string AutoMinWidth = "CarrierModuleMode.AutoMinWidth";

                /// <summary>
                ///     Finds a carrier module with 2 slots.
                /// </summary>
                public const string Only2Wide = "CarrierModuleMode.Only2Wide";

                /// <summary>
                ///     Finds a carrier module with 8 slots.
                /// </summary>
                public const string Only8Wide = "CarrierModuleMode.Only8Wide";

                /// <summary>
                ///     The modes whose carrier modules carry a power bus (all but "CarrierModuleMode.Only8WideNoPowerBus").
                /// </summary>
                public static readonly string[] ModesWithPowerbus = { Auto, AutoMinWidth, Only2Wide, Only8Wide };
            }

            /// <summary>
            ///     DeviceProperties.
            /// </summary>
            public struct DeviceDetailsTypes {
                /// <summary>
                ///     Standard details type
                /// </summary>
                public const string Default = "Default";

                /// <summary>
                ///     RFID Details type.
                /// </summary>
                public const string Ident = "Ident";
            }

            /// <summary>
            ///     SiplusExtremeRail Values
            /// </summary>
            public struct Environment {
                /// <summary>
                ///     properties of EnvironmentCondition
                /// </summary>
                public struct SiplusExtremeRail {
                    /// <summary>
                    /// The strings here are the same as in Values.SiplusExtremeRail further down. A
                    /// stored "No" or "Yes" therefore compares equal to the constants of either
                    /// struct, and changing one struct without the other makes them disagree.
                    /// </summary>
                    public const string No = "No";

                    /// <summary>
                    ///     Siplus extreme properties of device
                    /// </summary>
                    public const string Yes = "Yes";
                }

                /// <summary>
                ///     Classification-types defined by railway standard
                /// </summary>
                public struct SiplusExtremeRailClassification {
                    /// <summary>
                    ///     Wildcard Classification, which can't be found in Excel
                    /// </summary>
                    public const string NotSpecified = "NotSpecified";

                    /// <summary>
                    ///     Standard Classification: Temperature in normal interior, tempertaure change infrequently and slowly.
                    /// </summary>
                    public const string T1 = "T1";

                    /// <summary>
                    ///     Standard Classification: Temperature outside at rooftop, tempertaure change frequently and quickly.
                    /// </summary>
                    public const string T2 = "T2";

                    /// <summary>
                    ///     Standard Classification: Temperature in protected interior.
                    /// </summary>
                    public const string T3 = "T3";

                    /// <summary>
                    ///     Standard Classification: Temperature outside under the car, tempertaure change frequently and rapidly, search for
                    ///     klassification in table.
                    /// </summary>
                    public const string TX = "TX";
                }

                /// <summary>
                ///     Max temperatures
                /// </summary>
                public struct TemperatureMax {
                    /// <summary>
                    /// Maximum temperatures are kept as text and not as numbers. Ordinal string
                    /// order and numeric order can differ: "100" sorts before "40" as a string,
                    /// although no such value is listed here. Parse these values before comparing
                    /// or sorting them as limits.
                    /// </summary>
                    public const string Max40 = "40";

                    /// <summary>
                    /// The values step by 5 up to "60" and then jump to "70". A stored value
                    /// between these entries, such as "65", matches none of the constants.
                    /// </summary>
                    public const string Max45 = "45";

                    public const string Max50 = "50";

                    public const string Max55 = "55";

                    public const string Max60 = "60";

                    /// <summary>
                    /// "70" is the highest listed maximum. A check that goes by exact string
                    /// equality does not recognise any higher value.
                    /// </summary>
                    public const string Max70 = "70";
                }

                /// <summary>
                ///     Min temperatures
                /// </summary>
                public struct TemperatureMin {
                    /// <summary>
                    /// Minimum temperatures are text with a leading minus sign. Ordinal comparison
                    /// gives a wrong order: "-40" sorts after "-10" because '4' &gt; '1', although
                    /// -40 is the lower number. Parse the values before comparing them as limits.
                    /// </summary>
                    public const string Min0 = "0";

                    /// <summary>
                    /// The value is "-10", with the sign included. A stored value that leaves out
                    /// the sign, or uses a different dash character, does not compare equal.
                    /// </summary>
                    public const string MinMinus10 = "-10";

                    public const string MinMinus15 = "-15";

                    public const string MinMinus20 = "-20";

                    public const string MinMinus25 = "-25";

                    public const string MinMinus30 = "-30";

                    /// <summary>
                    /// "-40" is the lowest listed minimum. Going by parsed numbers, the range runs
                    /// from -40 up to 0.
                    /// </summary>
                    public const string MinMinus40 = "-40";
                }
            }

            /// <summary>
            ///     Describes whether both, standard and failsafe, or only standard is possible.
            /// </summary>
            public struct Failsafe {
                /// <summary>
                /// This is a value of the key Failsafe. Standard means only standard is possible.
                /// </summary>
                public const string Standard = "Standard";

                /// <summary>
                /// A single combined value, not two flags. An equality check against Standard does
                /// not match "StandardAndFailsafe", but a StartsWith("Standard") check matches both
                /// values.
                /// </summary>
                public const string StandardAndFailsafe = "StandardAndFailsafe";
            }

            /// <summary>
            ///     Describes which type of failsafe and possibly solution local.
            /// </summary>
            public struct FailsafeType {
                /// <summary>
                /// These are values of the key FailsafeType. Each one is compared as a whole
                /// string, so the combined value below is its own entry.
                /// </summary>
                public const string Sil2 = "Sil2";

                /// <summary>
                /// An exact comparison with "ProfiSafe" does not match "ProfiSafeAndSolutionLocal".
                /// A Contains or StartsWith check on "ProfiSafe" matches both.
                /// </summary>
                public const string ProfiSafe = "ProfiSafe";

                public const string Sil3 = "Sil3";

                /// <summary>
                /// For the same reason, a Contains check on "SolutionLocal" matches both this value
                /// and "ProfiSafeAndSolutionLocal".
                /// </summary>
                public const string SolutionLocal = "SolutionLocal";

                /// <summary>
                /// Stands for ProfiSafe together with SolutionLocal as one stored string. Code that
                /// handles either part on its own has to test for this value explicitly.
                /// </summary>
                public const string ProfiSafeAndSolutionLocal = "ProfiSafeAndSolutionLocal";
            }

            /// <summary>
            ///     DeviceProperties.
            /// </summary>
            public struct InstallationPosition {
                /// <summary>
                ///     Horizontal installation position.
                /// </summary>
                public const string Horizontal = "horizontal";

                /// <summary>
                ///     Vertical installation position.
                /// </summary>
                public const string Vertical = "vertical";
            }

            /// <summary>
            ///     IntegrationToEngineeringSystem
            /// </summary>
            public struct IntegrationToEngineeringSystem {
                /// <summary>
                ///     No choice was made that IntegrationToEngineeringSystem applies.
                /// </summary>
                public const string NoChoice = "NoChoice";

                /// <summary>
                ///     Value describes that a device needs integration over GSD or GSDML.
                /// </summary>
                public const string IntegrationOverGsdOrGsdmlFile = "IntegrationOverGsdOrGsdmlFile";

                /// <summary>
                ///     Value describes that a device needs integration over office package and/or HSP.
                /// </summary>
                public const string IntegrationOverStep7V5xNativeOrHsp = "IntegrationOverStep7V5xNativeOrHsp";

                /// <summary>
                ///     Value describes that a device needs integration over V15 package and/or HSP.
                /// </summary>
                public const string IntegrationOverTiaPortalNativeOrHsp = "IntegrationOverTiaPortalNativeOrHsp";
            }

            /// <summary>
            ///     DeviceProperties.
            /// </summary>
            public struct MotionEnabled {
                /// <summary>
                ///     Motion support activated.
                /// </summary>
                public const string True = "True";

                /// <summary>
                ///     Motion support not activated.
                /// </summary>
                public const string False = "False";
            }

            /// <summary>
            ///     SiplusExtremeRail
            /// </summary>
            public struct SiplusExtremeRail {
                /// <summary>
                /// Same strings as Environment.SiplusExtremeRail. Both structs compare equal
                /// against the value stored under the key SiplusExtremeRail.
                /// </summary>
                public const string No = "No";

                /// <summary>
                /// "Yes" here and "Yes" in Environment.SiplusExtremeRail are the same text. Editing
                /// only one of them splits the two.
                /// </summary>
                public const string Yes = "Yes";
            }

            /// <summary>
            ///     DeviceProperties.
            /// </summary>
            public struct SupplyVoltage230V277Vac {
                /// <summary>
                ///     Input voltage for AC.
                /// </summary>
                public const string Ac230 = "Ac230";

                /// <summary>
                ///     Input voltage for AC.
                /// </summary>
                public const string Ac277 = "Ac277";
            }

            /// <summary>
            ///     Extended temperature
            /// </summary>
            public struct TemperatureExtended {
                /// <summary>
                ///     no extra requirements on the temperature
                /// </summary>
                public const string Standard = "Standard";

                /// <summary>
                ///     extra temperature classification besides temperature range, defined by railway standard IRIS
                /// </summary>
                public const string Siplus = "Siplus";
            }

            /// <summary>
            ///     Additional properties for UPS
            /// </summary>
            public struct UpsProperties {
                /// <summary>
                ///     Model of the UPS
                /// </summary>
                public struct Communication {
                    /// <summary>
                    ///     USB Communication
                    /// </summary>
                    public const string Usb = "USB";

                    /// <summary>
                    ///     PROFINET Communication
                    /// </summary>
                    public const string Profinet = "PROFINET";
                }

                /// <summary>
                ///     Storage life time
                /// </summary>
                public struct TargetLifetime {
                    /// <summary>
                    ///     New
                    /// </summary>
                    public const string New = "Neu";
                }
            }
        }

        /// <summary>
        ///     Static type that holds the device property keys.
        /// </summary>
        public struct Keys {
            /// <summary>
            ///     The communication load.
            /// </summary>
            public const string CommunicationLoad = "CommunicationLoad";

            /// <summary>
            ///     The OB1 Cycle runtime.
            /// </summary>
            public const string ObMainCycleRuntime = "ObMainCycleRuntime";

            /// <summary>
            ///     The maximum runtime for the calculation of the OB1 cycle.
            /// </summary>
            public const string MaxObMainCycleCalculationTime = "MaxObMainCycleCalculationTime";

            /// <summary>
            ///     Article query by service checkbox (article was exchanged by a repairer)
            /// </summary>
            public const string ArticleMovedByRepairer = "ArticleMovedByRepairer";

            /// <summary>
            ///     Base-Module optimization
            /// </summary>
            public const string BaseUnitOptimization = "BaseUnitOptimization";

            /// <summary>
            ///     Additional IPC Options
            /// </summary>
            public const string AdditionalIpcOption = "AdditionalIpcOption";

            /// <summary>
            ///     The sizer configuration.
            /// </summary>
            public const string SizerConfiguration = "SizerConfiguration";

            /// <summary>
            ///     The name of the sizer device
            /// </summary>
            public const string SizerDeviceName = "SizerDeviceName";

            /// <summary>
            ///     The mlfb of the basis cpu
            /// </summary>
            public const string SizerBasisCpuMlfb = "SizerBasisCpuMlfb";

            /// <summary>
            ///     Switch detail visibility on/off
            /// </summary>
            public const string ShowDeviceDetails = "ShowDeviceDetails";

            /// <summary>
            ///     What detail to display
            /// </summary>
            public const string DeviceDetailsType = "DeviceDetailsType";

            /// <summary>
            ///     CarrierMode
            /// </summary>
            public const string CarrierModuleMode = "CarrierModuleMode";

            /// <summary>
            ///     The Supply Voltage 230 V - 277 VAC
            /// </summary>
            public const string SupplyVoltage230V277Vac = "SupplyVoltage230V277Vac";

            /// <summary>
            ///     Holds the device count, which has been entered in the RackItem's details control (CompactDeviceAssistant).
            /// </summary>
            public const string SizerDeviceCount = "SizerDeviceCount";

            /// <summary>
            ///     Holds the ID of the active backplane bus.
            /// </summary>
            public const string ActiveBackplaneBus = "ActiveBackplaneBus";

            /// <summary>
            ///     Holds the slots with its used slot width and the power and base current which this uses.
            /// </summary>
            public const string ActiveBackplaneBusSlots = "ActiveBackplaneBusSlots";

            /// <summary>
            ///     Due to a changed Evu setting the used rack needs to be changed too.
            /// </summary>
            public const string AutomatikRack = "AutomatikRack";

            /// <summary>
            ///     The calculate sum current.
            /// </summary>
            public const string CalculateSumCurrent = "CalculateSumCurrent";

            /// <summary>
            ///     Used by the dxCollectionControl later displayed in the FilteredProductSearchControl.
            /// </summary>
            public const string ColorCodeLabel = "ColorCodeLabel";

            /// <summary>
            ///     Needs configuration of the load current factor.
            /// </summary>
            public const string ConfigurationControl = "ConfigurationControl";

            /// <summary>
            /// The key string is the same as the member name, in the same way as
            /// ConfigurationControl. Because this is a const, the text is compiled into every
            /// assembly that uses it. Renaming the string needs those assemblies rebuilt and the
            /// stored device data changed as well.
            /// </summary>
            public const string ConfigurationControlReserve = "ConfigurationControlReserve";

            /// <summary>
            ///     Needs configuration of load current reserve and load current area.
            /// </summary>
            public const string ConfigurationIncomplete = "ConfigurationIncomplete";

            /// <summary>
            ///     Needs configuration of the width of the mounting rail.
            /// </summary>
            public const string DistanceBetweenRacksValue = "DistanceBetweenRacks.Value";

            /// <summary>
            ///     Value that indicates if the edit function for the articles generated by multiplier is enabled/disabled
            /// </summary>
            public const string EditArticlesGeneratedByMultiplier = "EditArticlesGeneratedByMultiplier";

            /// <summary>
            ///     Describes whether both, standard and failsafe, or only standard is possible.
            /// </summary>
            public const string Failsafe = "Failsafe";

            /// <summary>
            ///     The failsafe type.
            /// </summary>
            public const string FailsafeType = "FailsafeType";

            /// <summary>
            ///     The motion enabled.
            /// </summary>
            public const string MotionEnabled = "MotionEnabled";

            /// <summary>
            ///     The motion.
            /// </summary>
            public const string Motion = "Motion";

            /// <summary>
            ///     The cpu properties motion axis amounts.
            /// </summary>
            public const string MotionAmountsForCpu = "Motion.AmountsForCpu";

            /// <summary>
            ///     The number of rotation axis.
            /// </summary>
            public const string RotationAxisNumber = "RotationAxisNumber";

            /// <summary>
            ///     The number of position axis.
            /// </summary>
            public const string PositionAxisNumber = "PositionAxisNumber";

            /// <summary>
            ///     The number of synchronization axis.
            /// </summary>
            public const string SynchronizationAxisNumber = "SynchronizationAxisNumber";

            /// <summary>
            ///     Describes wether external is available via encoder or p
            /// </summary>
            public const string SynchronizationFunctionality = "SynchronizationFunctionality";

            /// <summary>
            ///     The number of cam discs.
            /// </summary>
            public const string CamDiscNumber = "CamDiscNumber";

            /// <summary>
            ///     How many leading axes for 2-axis-kinematic are needed with the basis CPU.
            /// </summary>
            public const string Kinematic2AxisNumber = "Kinematic2AxisNumber";

            /// <summary>
            ///     How many leading axes for 3-axis-kinematic are needed with the basis CPU.
            /// </summary>
            public const string Kinematic3AxisNumber = "Kinematic3AxisNumber";

            /// <summary>
            ///     How many leading axes for 4-axis-kinematic are needed with the basis CPU.
            /// </summary>
            public const string Kinematic4AxisNumber = "Kinematic4AxisNumber";

            /// <summary>
            ///     User-defined for 2-axis-kinematic are needed with the basis CPU.
            /// </summary>
            public const string UserDefinedKinematic2AxisNumber = "UserDefinedKinematic2AxisNumber";

            /// <summary>
            ///     User-defined for 3-axis-kinematic are needed with the basis CPU.
            /// </summary>
            public const string UserDefinedKinematic3AxisNumber = "UserDefinedKinematic3AxisNumber";

            /// <summary>
            ///     User-defined for 4-axis-kinematic are needed with the basis CPU.
            /// </summary>
            public const string UserDefinedKinematic4AxisNumber = "UserDefinedKinematic4AxisNumber";

            /// <summary>
            ///     The number of lead axis proxies.
            /// </summary>
            public const string LeadAxisProxyNumber = "LeadAxisProxyNumber";

            /// <summary>
            ///     This motion property is used to calculate how many auxiliary spindle are needed with the basis CPU.
            /// </summary>
            public const string NcAuxiliarySpindle = "NcAuxiliarySpindle";

            /// <summary>
            ///     This motion property is used to calculate how many position axis are needed with the basis CPU.
            /// </summary>
            public const string NcPositionAxis = "NcPositionAxis";

            /// <summary>
            ///     The number of external drive encoders.
            /// </summary>
            public const string ExternalEncoderNumber = "ExternalEncoderNumber";

            /// <summary>
            ///     Defines the amout of measruing inputs
            /// </summary>
            public const string MeasuringInputNumber = "MeasuringInputNumber";

            /// <summary>
            ///     The output cam.
            /// </summary>
            public const string OutputCam = "OutputCam";

            /// <summary>
            ///     The number of cam tracks contained by one CPU feature.
            /// </summary>
            public const string CamTrackNumber = "CamTrackNumber";

            /// <summary>
            ///     The number of output cams contained by one CPU feature.
            /// </summary>
            public const string CamOcNumber = "CamOcNumber";

            /// <summary>
            ///     The motion takt.
            /// </summary>
            public const string MotionTakt = "MotionTakt";

            /// <summary>
            ///     The calculation model.
            /// </summary>
            public const string CalculationModel = "CalculationModel";

            /// <summary>
            ///     The safety run time.
            /// </summary>
            public const string SafetyRuntime = "SafetyRuntime";

            /// <summary>
            ///     The safety cycle runtime.
            /// </summary>
            public const string SafetyCycleRuntime = "SafetyCycleRuntime";

            /// <summary>
            ///     The determining run time f run time group.
            /// </summary>
            public const string DeterminingRuntimeFRuntimeGroup = "DeterminingRuntimeFRuntimeGroup";

            /// <summary>
            ///     The number of feed axis.
            /// </summary>
            public const string FeedAxisNumber = "FeedAxisNumber";

            /// <summary>
            ///     The number of external plc auxiliary axis.
            /// </summary>
            public const string ExternalPlcAuxiliaryAxisNumber = "ExternalPlcAuxiliaryAxisNumber";

            /// <summary>
            ///     The number of main axis.
            /// </summary>
            public const string MainAxisNumber = "MainAxisNumber";

            /// <summary>
            ///     The gsd file.
            /// </summary>
            public const string GsdFile = "GsdFile";

            /// <summary>
            ///     The gsd file for import.
            /// </summary>
            public const string GsdFileForImport = "GsdFilesImport";

            /// <summary>
            ///     A switch wether a device should be shown in the deviceType selection list.
            /// </summary>
            public const string HideInAssistent = "HideInAssistent";

            /// <summary>
            ///     Switch wether a device should be shown in the device type list or not.
            /// </summary>
            public const string HideInDeviceTypesList = "HideInDeviceTypesList";

            /// <summary>
            ///     Switch wether a device should be shown in the product search or not.
            /// </summary>
            public const string HideInProductSearch = "HideInProductSearch";

            /// <summary>
            ///     The MLFB of the CPU for the rack.
            /// </summary>
            public const string HighlyAvailableCpu = "HighlyAvailable.Cpu.S7_400H";

            /// <summary>
            ///     The Basic-IO for the S7-400H.
            /// </summary>
            public const string HighlyAvailableIo = "HighlyAvailable.Io.S7_400H";

            /// <summary>
            ///     Value for highly available systems
            /// </summary>
            public const string HighAvailabilityAndRedundancy = "HighAvailabilityAndRedundancy";

            /// <summary>
            ///     The montage in 19 inch cabinet backplane bus required.
            /// </summary>
            public const string InsertInto19InchCabinet = "InsertInto19InchCabinet";

            /// <summary>
            ///     The installation position.
            /// </summary>
            public const string InstallationPosition = "InstallationPosition";

            /// <summary>
            ///     The is symmetric.
            /// </summary>
            public const string IsSymmetric = "IsSymmetric";

            /// <summary>
            ///     The iWLAN Product Line.
            /// </summary>
            public const string IwlanProductLine = "IWlanProductLine";

            /// <summary>
            ///     Value that describes if an gsd or gsdml file needs to be installed in order to support.
            /// </summary>
            public const string IntegrationToEngineeringSystem = "IntegrationToEngineeringSystem";

            /// <summary>
            ///     Set up for a limit for the device width flag in ET200SP Backplane bus.
            /// </summary>
            public const string MaxDeviceWidth = "MaxDeviceWidth";

            /// <summary>
            ///     Describes wether or not the user should get a dialog to search for an article after having choosen this option
            ///     somewhere in the configurator.
            /// </summary>
            public const string NeedArticleForDeviceCreationInProductSearch = "NeedArticleForDeviceCreationInProductSearch";

            /// <summary>
            ///     The original devicetype which was displayed in the first selection list.
            /// </summary>
            public const string OriginalDeviceType = "OriginalDeviceType";

            /// <summary>
            ///     Defines if the rack has fixed slots.
            /// </summary>
            public const string RackWithFixSlots = "RackWithFixSlots";

            /// <summary>
            ///     Id of the address space interpreter.
            /// </summary>
            public const string AdressSpacePack = "AdressSpacePack";

            /// <summary>
            ///     The gsd file for profibus.
            /// </summary>
            public const string GsdFileProfibus = "GsdFileProfibus";

            /// <summary>
            ///     The redundant interface module.
            /// </summary>
            public const string RedundantInterfacemodule = "RedundantInterfacemodule";

            /// <summary>
            ///     Saves whether the redundancy should automatically created up to a given max_count.
            ///     This max_count is defined as UpsProperties.RedundancyMaxPowerSupplyCountAutorule.
            /// </summary>
            public const string RedundantPowerSupply = "RedundantPowerSupply";

            /// <summary>
            ///     The reference article. The gets the IctColorLabel.
            /// </summary>
            public const string ReferenceLabel = "ReferenceLabel";

            /// <summary>
            ///     Shows if the article was blocked because of chosen redundancy design and without a redundancy this article can't be
            ///     used.
            /// </summary>
            public const string IsBlockedByRedundancy = "IsBlockedByRedundancy";

            /// <summary>
            ///     Shows if the Article with these properties should be hidden in the Article-Search view.
            ///     This is used in conjunction with IsBlockedByRedundancy to hide articles which does not allow a required redundant
            ///     setup.
            /// </summary>
            public const string IsHiddenByRedundancyBlocking = "IsHiddenByRedundancyBlocking";

            /// <summary>
            ///     The slots integrated in rack.
            /// </summary>
            public const string SlotsIntegratedInRack = "SlotsIntegratedInRack";

            /// <summary>
            ///     The ship building.
            /// </summary>
            public const string ShipBuilding = "ShipBuilding";

            /// <summary>
            /// The key text equals the member name. Stored device data refers to this exact string,
            /// so a rename has to be made in that data too.
            /// </summary>
            public const string RuntimeOptions = "RuntimeOptions";

            /// <summary>
            ///     The maximum operating temperature of a device.
            /// </summary>
            public const string TemperatureMax = "TemperatureMax";

            /// <summary>
            ///     The minimum operating temperature of a device.
            /// </summary>
            public const string TemperatureMin = "TemperatureMin";

            /// <summary>
            ///     Describes which technical environment is existing.
            /// </summary>
            public const string TerminalElement = "TerminalElement";

            /// <summary>
            ///     The Kmat of the device with Special Name.
            /// </summary>
            public const string KmatPropertyName = "Kmat";

            /// <summary>
            ///     The last calculated properties.
            /// </summary>
            public const string SavedDatePropertyName = "DtSavedData";

            /// <summary>
            ///     The special name which selected this device.
            /// </summary>
            public const string SpecificDeviceType = "SpecificDeviceType";

            /// <summary>
            ///     The is dt completed property name.
            /// </summary>
            public const string IsCompletedPropertyName = "IsDtCompleted";

            /// <summary>
            ///     The is redundancy disabled.
            /// </summary>
            public const string IsRedundancyDisabled = "IsRedundancyDisabled";

            /// <summary>
            ///     Device have extended environmental conditions:siplus extreme
            /// </summary>
            public const string AdvancedEnvironmentalConditions = "AdvancedEnvironmentalConditions";

            /// <summary>
            ///     Classification-flag which stores, that a device has a siplus extreme classification.
            /// </summary>
            public const string SiplusExtremeRail = "SiplusExtremeRail";

            /// <summary>
            ///     Classification for extended environmental conditions: siplus extreme
            /// </summary>
            public const string SiplusRailClassification = "SiplusExtremeRail.Classification";

            /// <summary>
            ///     DeviceProperty, which defines the usage of the meaning of an extended temperature property: siplus extreme
            /// </summary>
            public const string ConformalCoating = "ConformalCoating";

            /// <summary>
            ///     DeviceProperty, which defines the usage of the height of the device over sea level
            /// </summary>
            public const string InstallationHeight = "InstallationHeight";

            /// <summary>
            ///     Describes if an article is provided in Simatic Catalog
            /// </summary>
            public const string SimaticCatalog = "SimaticCatalog";

            /// <summary>
            ///     Describes if an article is provided in Siplus
            /// </summary>
            public const string SiplusCatalog = "SiplusCatalog";

            /// <summary>
            ///     Shows how many redundant devices were added automatically.
            /// </summary>
            public const string LastRedundanyModuleCountFromAutoRule = "LastRedundanyModuleCountFromAutoRule";

            /// <summary>
            ///     Used to tell the DynamicCalculationService that this device needs multiple call of the calculation methods, because
            ///     one product depends on another which can be at different positions and we need to be able to change such ooperator
            ///     main product.
            /// </summary>
            public const string Dc24VoltConcurrencyFactor = "Dc24VoltConcurrencyFactor";

            /// <summary>
            ///     The device type.
            /// </summary>
            public const string DeviceType = "DeviceType";

            /// <summary>
            ///     The name of the device with special text.
            /// </summary>
            public const string DeviceWithSpecialText = "DeviceWithSpecialText";

            /// <summary>
            ///     The flag wether the redundancy should be calculated automatically or manually over the input switches.
            /// </summary>
            public const string HasAutoRedundancy = "HasAutoRedundancy";

            /// <summary>
            ///     The input voltage type.
            /// </summary>
            public const string InputVoltageType = "InputVoltageType";

            /// <summary>
            ///     The current which the load cause.
            /// </summary>
            public const string LoadCurrentReserve = "LoadCurrentReserve";

            /// <summary>
            ///     Whether a rack was created by the Dc24VoltConfigurator or not.
            /// </summary>
            public const string CreatedByDc24VoltConfigurator = "CreatedByDc24VoltConfigurator";

            /// <summary>
            ///     Tells whether or not all relevant properties for the WLAN Configurator/Finder are set.
            /// </summary>
            public const string WlanConfigurationComplete = "WlanConfigurationComplete";

            /// <summary>
            ///     Holds the networking group.
            /// </summary>
            public const string NetworkingGroupId = "NetworkingGroupId";

            /// <summary>
            ///     The default mlfb if no mlfb has been chosen in the Simatic net software configurator.
            ///     This mlfb will be inserted as the base device for the partner PC system with profibus interface.
            /// </summary>
            public const string DefaultMlfbForPcSystemProfibus = "DefaultMlfbForPcSystemProfibus";

            /// <summary>
            ///     The default mlfb if no mlfb has been chosen in the Simatic net software configurator.
            ///     This mlfb will be inserted as the base device for the partner PC system with profinet interface.
            /// </summary>
            public const string DefaultMlfbForPcSystemProfinet = "DefaultMlfbForPcSystemProfinet";

            /// <summary>
            ///     only display artciles which are compatible with software controller
            /// </summary>
            public const string DisplayCompatibleWithSoftwareController = "DisplayCompatibleWithSoftwareController";

            /// <summary>
            ///     Specific nominal current devices which are neither in-/or outputs
            /// </summary>
            public const string OtherDeviceNominalCurrent = "OtherDeviceNominalCurrent";

            /// <summary>
            ///     Specific peak current devices which are neither in-/or outputs
            /// </summary>
            public const string OtherDevicePeakCurrent = "OtherDevicePeakCurrent";

            /// <summary>
            ///     Specific list of graphics which describe periphery modules which are neither in-/or outputs
            /// </summary>
            public const string OtherDeviceGraphic = "OtherDeviceGraphic";

            /// <summary>
            ///     Bool shows if text from article is used in the debuginfo for this device
            /// </summary>
            public const string UseArticleDescriptionInDeviceDetails = "UseArticleDescriptionInDeviceDetails";

            /// <summary>
            ///     Property, that indicates to the system if the no article warning message should shown, if an item has no article
            ///     from configuration or general product search
            /// </summary>
            public const string ShowNoArticlesWarning = "ShowNoArticlesWarning";

            /// <summary>
            ///     Needed for marketing mode where it is required to replace a power option with another one, although we get a
            ///     message of a wrong article.
            /// </summary>
            public const string IgnoreCheckForWrongArticle = "IgnoreCheckForWrongArticle";

            /// <summary>
            ///     Vertical Offset On rackposition, used to calculate the distance between the top rail and the item
            /// </summary>
            public const string VerticalOffsetOnRack = "VerticalOffsetOnRack";

            /// <summary>
            ///     Activates/Deactivates the edit mode for ICT Prices
            /// </summary>
            public const string IpcEditPrices = "IpcEditPrices";

            /// <summary>
            ///     Price that will be overwritten
            /// </summary>
            public const string IctTotalPrice = "TotalPrice";

            /// <summary>
            ///     This value will be used for Special Articels in block IPC as a price based on Total price and this factor
            /// </summary>
            public const string IctProductSpecificPriceFactor = "PriceFactor";

            /// <summary>
            ///     This value will be used for available Equipment-ID-UnitField with value none
            /// </summary>
            public const string EquipmentUnit = "EquipmentUnit";

            /// <summary>
            ///     This value will be used for available Equipment-ID-LocationField with value none
            /// </summary>
            public const string EquipmentLocation = "EquipmentLocation";

            /// <summary>
            ///     This value will be used for available Equipment-ID-LabelField with value none
            /// </summary>
            public const string EquipmentLabel = "EquipmentLabel";

            /// <summary>
            ///     The CNC software version.
            /// </summary>
            public const string CncSoftwareVersion = "CncSoftwareVersion";

            /// <summary>
            /// The key text equals the member name. As a const, it is copied into the assemblies
            /// that reference it at compile time.
            /// </summary>
            public const string CertificateOfLicense = "CertificateOfLicense";

            /// <summary>
            ///     DeviceType (Link) that is used replace a device with another one.
            /// </summary>
            public const string DeviceTypeSubstitute = "DeviceTypeSubstitute";

            /// <summary>
            ///     Sets additional infeed slots for APn110 when Kit device is inserted
            /// </summary>
            public const string InfeedSystemExtraSlots = "InfeedSystemExtraSlots";

            /// <summary>
            ///     These device properties are concerned with the configuration of an UPS. The prefix is 'UpsProperties'.
            ///     Should a new value be added to this struct, then the prefix might also need adjustments.
            /// </summary>
            public struct UpsProperties {
                /// <summary>
                /// Every public key in this struct starts with this prefix followed by ".". The
                /// prefix itself has no trailing dot, unlike CalculationModelPrefix and
                /// SynchronizationFunctionalityPrefix. A StartsWith test on it alone would also
                /// match a key like "UpsPropertiesX". A key added here needs the "UpsProperties."
                /// start to be grouped with the others.
                /// </summary>
                private const string UpsPropertiesPrefix = "UpsProperties";

                /// <summary>
                ///     The current which the load cause. This value gets changed by a Rebranding as 'Load current'.
                /// </summary>
                public const string LoadCurrent = "UpsProperties.LoadCurrent";

                /// <summary>
                ///     The time span in which the ups must be able to service the loads. This value gets changed
                ///     by a Rebranding as 'Buffer time'.
                /// </summary>
                public const string BufferTime = "UpsProperties.BufferTime";

                /// <summary>
                ///     This value gets changed by a Rebranding as 'Ambient temperature'.
                /// </summary>
                public const string AmbientTemperature = "UpsProperties.AmbientTemperature";

                /// <summary>
                ///     This value gets changed by a Rebranding as 'Minimal Buffer Voltage' (or is used by S7 400 UPS).
                /// </summary>
                public const string MinimalBufferVoltage = "UpsProperties.MinimalBufferVoltage";

                /// <summary>
                ///     This property tells how old/new the ups that should be configured should be.
                /// </summary>
                public const string TargetLifetime = "UpsProperties.TargetLifetime";

                /// <summary>
                ///     Model of the UPS
                /// </summary>
                public const string Communication = "UpsProperties.Communication";

                /// <summary>
                ///     The type of configuration the ups has to support : 'Or' or 'And'
                /// </summary>
                public const string ConfigurationType = "UpsProperties.ConfigurationType";

                /// <summary>
                ///     The configured recharge time.
                /// </summary>
                public const string ConfiguredRechargeTime = "UpsProperties.ConfiguredRechargeTime";

                /// <summary>
                ///     The configured buffer time.
                /// </summary>
                public const string ConfiguredBufferTime = "UpsProperties.ConfiguredBufferTime";
            }
        }

        /// <summary>
        ///     Holds keys, that are used to map user selections.
        /// </summary>
        /// <remarks>
        ///     Usages:
        ///     - RFID Configurator - <see cref="IdentConfigurator" />
        /// </remarks>
        public struct UserSelectionsKeys {
            /// <summary>
            ///     User selections keys of IDENT configurator
            /// </summary>
            public struct IdentConfigurator {
                /// <summary>
                ///     Prefix for keys for this configurator's communication page
                /// </summary>
                public const string Prefix = "RfidConfigurator.CommunicationPage.";

                /// <summary>
                ///     Key for the ident communication device, i.e. the ident master
                /// </summary>
                public const string IdentTransponderDevice = "IdentTransponderDevice";

                /// <summary>
                ///     Key for the ident communication device, i.e. the communication module or ident unit
                /// </summary>
                public const string IdentCommunicationDevice = "IdentCommunicationDevice";

                /// <summary>
                ///     Key for the reader communication device for direct switch connection
                /// </summary>
                public const string DirectSwitchConnection = "DirectSwitchConnection";

                /// <summary>
                ///     Key for the IO-Link master module to which the reader is attached
                /// </summary>
                public const string IoLinkMasterModuleMlfb = "IoLinkMasterModuleMlfb";

                /// <summary>
                ///     Key for the port number to which the reader is attached on the IO-Link master module 
                /// </summary>
                public const string IoLinkPort = "IoLinkPort";
                
                /// <summary>
                ///     User choice for ident reader communication type: direct switch connection or IO-Link connection 
                /// </summary>
                public const string ReaderCommunicationType = "ReaderCommunicationType";

                /// <summary>
                ///     Keys with prefix
                /// </summary>
                public struct WithPrefix {
                    /// <summary>
                    ///     Key for the ident communication device, i.e. the communication module or ident unit
                    /// </summary>
                    public const string IdentCommunicationDevicePrefix = Prefix + IdentCommunicationDevice;

                    /// <summary>
                    ///     Key for the IO-Link master module to which the reader is attached
                    /// </summary>
                    public const string IoLinkMasterModuleMlfbPrefix = Prefix + IoLinkMasterModuleMlfb;

                    /// <summary>
                    ///     Key for the port number to which the reader is attached on the IO-Link master module 
                    /// </summary>
                    public const string IoLinkPortPrefix = Prefix + IoLinkPort;
                }
            }

            /// <summary>
            ///     User selections keys of Simatic NET Software Configurator
            /// </summary>
            public struct SimaticNetSoftware {
                /// <summary>
                ///     Key for the chosen existing IPC
                /// </summary>
                public const string ExistingIpcCp = "SimaticNetSoftwareConfigurator.MainPage.ExistingIpc";

                /// <summary>
                ///     Key for the chosen software
                /// </summary>
                public const string Software = "SimaticNetSoftwareConfigurator.MainPage.Software";

                /// <summary>
                ///     Key for the chosen existing lowend cp
                /// </summary>
                public const string ExistingProcessors = "SimaticNetSoftwareConfigurator.MainPage.ExistingProcessors";

                /// <summary>
                ///     Key for the selected connectivity option
                /// </summary>
                public const string Connection = "SimaticNetSoftwareConfigurator.MainPage.Connection";

                /// <summary>
                ///     Key for the requirement of a connection to be able to connect with devices
                /// </summary>
                public const string ConnectionWithDevice = "SimaticNetSoftwareConfigurator.Connection.WithDevice";

                /// <summary>
                ///     Key for if a software package has been chosen
                /// </summary>
                public const string SoftwareChosen = "SoftwareChosen";

                /// <summary>
                ///     Key for the MLFB of the software package which represents the result for the configurator
                /// </summary>
                public const string SoftwareMlfb = "SoftwareMlfb";

                /// <summary>
                ///     Key for the flag to show additional relevant software
                /// </summary>
                public const string AllSoftware = "SimaticNetSoftwareConfigurator.MainPage.AllSoftware";
            }
        }
    }
}
