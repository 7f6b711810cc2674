/*
 * Gathers the string vocabulary of article properties into one nested set of constants.
 * ArticleProperties.Keys names the properties an article can carry, and ArticleProperties.Values
 * lists texts that those properties or article groups may hold. Many structs under Values share
 * their name with a key under Keys, which pairs a property name with its allowed texts by naming
 * alone. Apart from two enums, every member is either a const or a static iterator that rebuilds
 * its sequence each time it is read, so nothing here holds mutable state. A few iterators under
 * Values.ArticleGroup bundle group texts into sets, and IsAnalogModule and IsDigitalModule test a
 * text against two of those sets with exact, case-sensitive comparison.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// ArticleProperties declares no instance fields and serves only as a container, so an instance
    /// is an empty value and every useful member is reached through the type name. C# compiles
    /// const fields into each caller, so a changed key or value text reaches other assemblies only
    /// after they are rebuilt.
    /// </summary>
    public struct ArticleProperties
    {
        /// <summary>
        /// Keys holds property names as plain strings. Most of them equal their member name, but
        /// several differ in casing, spelling or word order. Refer to the constant rather than
        /// retyping the member name as text, because the stored text is what any comparison sees.
        /// </summary>
        public struct Keys
        {
            /// <summary>
            /// EAN and EGH are stored fully upper case, matching their member names, unlike the
            /// mixed-case texts of most keys. A case-sensitive comparison against "Ean" would not
            /// match either one.
            /// </summary>
            public const string EAN = "EAN";
            public const string EGH = "EGH";
            /// <summary>
            /// Farblinse
            /// </summary>
            public const string ColorLens = "ColorLens";

            /// <summary>
            /// The left key uses the singular Component, while the right-hand key below uses the
            /// plural Components in both its name and its text. The two are not built from a shared
            /// pattern, so each must be written exactly as declared.
            /// </summary>
            public const string LeftComponentMlfb = "LeftComponentMlfb";
            public const string RightComponentsMlfb = "RightComponentsMlfb";
            /// <summary>
            /// BaseUnitSlotWidth, OriginalBaseUnit and TwoSlotBusAdapter are separate keys whose
            /// texts equal their names. Nothing in this file ties them to the BaseUnit texts under
            /// Values.ArticleGroup beyond the shared wording.
            /// </summary>
            public const string BaseUnitSlotWidth = "BaseUnitSlotWidth";
            public const string OriginalBaseUnit = "OriginalBaseUnit";
            public const string TwoSlotBusAdapter = "TwoSlotBusAdapter";
            /// <summary>
            /// The text ends in upper-case "SFP", while the member name is ExcludeSfp. A lookup
            /// that rebuilds the key from the member name would miss under ordinal comparison.
            /// </summary>
            public const string ExcludeSfp = "ExcludeSFP";
            /// <summary>
            /// Kp12ModuleCount contains a digit inside the name. Its text is identical to the name,
            /// so it can be retyped safely, but the digits are part of the key.
            /// </summary>
            public const string Kp12ModuleCount = "Kp12ModuleCount";
            public const string ProductPhaseOutStarted = "ProductPhaseOutStarted";
            public const string DontCacheAccessoriesSelection = "DontCacheAccessoriesSelection";
            public const string ControlElementsDependenceSlotIndex = "ControlElementsDependenceSlotIndex";
            /// <summary>
            /// AddressSpaceCanOpen spells Address with two d's, as do the AddressSpaceIoLinkMaster
            /// keys further down. The older AdressSpace keys use one d, and the two spellings are
            /// different texts.
            /// </summary>
            public const string AddressSpaceCanOpen = "AddressSpaceCanOpen";

            /// <summary>
            /// IsModular and ModuleInSeparateRack are flag-style key names whose texts equal their
            /// names. This file does not say how their values are encoded.
            /// </summary>
            public const string IsModular = "IsModular";
            public const string ModuleInSeparateRack = "ModuleInSeparateRack";

            /// <summary>
            /// Kabelauslass
            /// </summary>
            public const string CablePlugOutletType = "CablePlugOutletType";
            /// <summary>
            /// PlugLodePairs shares its name with Values.PlugLodePairs, whose only listed text is
            /// "4X2".
            /// </summary>
            public const string PlugLodePairs = "PlugLodePairs";

            /// <summary>
            /// These four optical and electric port keys sit side by side. PortsElectric is stored
            /// under a text that differs from its member name, so refer to it only through the
            /// constant.
            /// </summary>
            public const string PortOpticalTypeMediaModule = "PortOpticalTypeMediaModule";
            public const string PortTypeOptical = "PortTypeOptical";
            public const string PortsOptical = "PortsOptical";
            public const string PortsElectric = "PortsEletric";

            /// <summary>
            /// CentralManaged through Design are stand-alone keys. AntennaCharacteristic and Design
            /// share their names with structs under Values that list allowed texts.
            /// </summary>
            public const string CentralManaged = "CentralManaged";
            public const string AntennaCharacteristic = "AntennaCharacteristic";
            public const string Eec = "Eec";
            public const string Design = "Design";

            /// <summary>
            /// CommunicationProcessorWireless keeps its full name as text. A separate ArticleGroup
            /// value, CommunicationProcessor, exists under Values, and the two are unrelated
            /// strings.
            /// </summary>
            public const string CommunicationProcessorWireless = "CommunicationProcessorWireless";

            /// <summary>
            /// CanUseCPlug and CanUseClp are two separate capability keys. Values.ArticleGroup has
            /// CPlug and CLP group texts with similar wording, but the key texts carry the CanUse
            /// prefix, so they never equal those group texts.
            /// </summary>
            public const string CanUseCPlug = "CanUseCPlug";
            public const string CanUseClp = "CanUseClp";

            /// <summary>
            /// russian certificate url
            /// </summary>
            public const string CertificateUrl = "CertificateURL";
            /// <summary>
            /// AccessPointMode, DeviceType and Milestone are keys whose texts equal their names.
            /// DeviceType also appears inside longer key names such as StarterKitsDeviceType, which
            /// are distinct texts.
            /// </summary>
            public const string AccessPointMode = "AccessPointMode";
            public const string DeviceType = "DeviceType";
            public const string Milestone = "Milestone";

            /// <summary>
            /// Ga51
            /// </summary>
            public const string AdvancedEnvironmentalConditions = "AdvancedEnvironmentalConditions";

            /// <summary>
            /// The nested DalrilinSize struct groups six size keys so that code can reach all of
            /// them through GetAll. Values.DalrilinSize separately lists the size texts S0 and S00.
            /// </summary>
            public struct DalrilinSize
            {
                public const string SizeOfCircuitBreaker = "SizeOfCircuitBreaker";
                public const string SizeOfContactor = "SizeOfContactor";
                public const string SizeOfContactorCombinableCompanySpecific = "SizeOfContactorCombinableCompanySpecific";
                public const string SizeOfLoadFeeder = "SizeOfLoadFeeder";
                public const string SizeOfMotorStarter = "SizeOfMotorStarter";
                public const string SizeOfOverloadRelay = "SizeOfOverloadRelay";

                /// <summary>
                /// GetAll is a lazy iterator. Each enumeration restarts at the first yield and
                /// returns the six keys in declaration order, so GetAll().Count() is 6 and
                /// GetAll().First() is SizeOfCircuitBreaker. Nothing is cached; callers that index
                /// into the sequence should materialize it first.
                /// </summary>
                public static IEnumerable<string> GetAll()
                {
                    yield return SizeOfCircuitBreaker;
                    yield return SizeOfContactor;
                    yield return SizeOfContactorCombinableCompanySpecific;
                    yield return SizeOfLoadFeeder;
                    yield return SizeOfMotorStarter;
                    yield return SizeOfOverloadRelay;
                }
            }
            /// <summary>
            /// Basiskonfigurationsoptionsset
            /// </summary>
            public const string BasisConfigurationOptionSet = "BasisConfigurationOptionSet";
            /// <summary>
            /// DeratingBytes is a key text only. The Derating, Derating4Channel and
            /// Derating2Channel texts under Values.ArticleGroup are separate strings.
            /// </summary>
            public const string DeratingBytes = "DeratingBytes";

            /// <summary>
            /// Additional Anzahl IO-Link Ports (add. max=1, d.h. 1x4 oder 2x2 oder 1x2/2x1)
            /// </summary>
            public const string IoLinkAdditionalPortCount = "IoLinkAdditionalPortCount";

            /// <summary>
            /// Anzahl IO-Link (mast=2, d.h. max. 1x4 oder 2x2)
            /// </summary>
            public const string IoLinkListCount = "IoLinkListCount";

            /// <summary>
            /// Nummer IO-Link Port
            /// </summary>
            public const string IoLinkPortNumber = "IoLinkPortNumber";

            /// <summary>
            /// IoLinkAddressSpaceMax is the only IoLink key here without a doc comment. Its text
            /// matches its name, unlike the IoLink value texts under
            /// Values.AddressSpaceIoLinkMaster, which start with digits or "IOLink".
            /// </summary>
            public const string IoLinkAddressSpaceMax = "IoLinkAddressSpaceMax";

            /// <summary>
            /// Marker for unknown articles, must be included in XAML part for harmonizing to the excel source
            /// </summary>
            public const string UnknownArticle = "UnknownArticle";


            /// <summary>
            /// XML-Tag for GSD-ID of SIMATIC Profibus modules
            /// </summary>
            public const string GsdIdProfibus = "GsdIdProfibus";
            /// <summary>
            /// XML-Tag for GSD-ID of SIMATIC Profinet modules
            /// </summary>
            public const string GsdIdCurrent = "GsdIdCurrent";
            /// <summary>
            /// XML-Tag for GSD-ID of ET200-S modules
            /// </summary>
            public const string GsdIdEt200Sp = "GsdIdEt200Sp";
            /// <summary>
            /// XML-Tag for GSD-ID of ET200-S modules applicable as Profibus
            /// </summary>
            public const string GsdIdEt200SpProfiBus = "GsdIdEt200SpProfiBus";

            /// <summary>
            /// Hardware-Supportpackage Version
            /// </summary>
            public const string HspVersion = "HspVersion";

            /// <summary>
            /// RackLengthActiv, RackLength and RackHeight are keys whose texts equal their names.
            /// RackLength and RackHeight share their names with Values structs whose member lists
            /// include an "Auto" text.
            /// </summary>
            public const string RackLengthActiv = "RackLengthActiv";
            public const string RackLength = "RackLength";
            public const string RackHeight = "RackHeight";
            /// <summary>
            /// AddressSpaceSerialInterface shares its name with Values.AddressSpaceSerialInterface,
            /// whose texts are byte sizes such as "16Byte".
            /// </summary>
            public const string AddressSpaceSerialInterface = "AddressSpaceSerialInterface";

            /// <summary>
            /// Maximal mögliche Gerätebreite, welche auch in Kombination mit andern Bauteilen noch eingehalten werden kann.
            /// Kann auch bei Regelungen genutzt werden, bei welchen eine Toleranz eingehalten werden muss.
            /// Returns:
            /// Float (Breite in mm)
            /// </summary>
            public const string MaxDeviceWidth = "MaxDeviceWidth";
            /// <summary>
            /// The IoLink master address-space keys come as a general key, an input/output pair and
            /// four numbered port keys. Port numbering runs 1 to 4 in both the member names and the
            /// texts, so no port key exists for a fifth port.
            /// </summary>
            public const string AddressSpaceIoLinkMaster = "AddressSpaceIoLinkMaster";
            public const string AddressSpaceIoLinkMasterInput = "AddressSpaceIoLinkMasterInput";
            public const string AddressSpaceIoLinkMasterOutput = "AddressSpaceIoLinkMasterOutput";
            public const string AddressSpaceIoLinkMasterPort1 = "AddressSpaceIoLinkMasterPort1";
            public const string AddressSpaceIoLinkMasterPort2 = "AddressSpaceIoLinkMasterPort2";
            public const string AddressSpaceIoLinkMasterPort3 = "AddressSpaceIoLinkMasterPort3";
            public const string AddressSpaceIoLinkMasterPort4 = "AddressSpaceIoLinkMasterPort4";

            /// <summary>
            /// Frontstecker
            /// </summary>
            public const string FrontConnectorCount = "FrontConnectorCount";

            /// <summary>
            /// Add-PEN-Block (F)
            /// </summary>
            public const string AddPenBlock = "AddPenBlock";

            /// <summary>
            /// Ethernet-fähig (blank)
            /// </summary>
            public const string Ethernet = "Ethernet";

            /// <summary>
            /// Four TiaPortalAccessory keys follow a shared prefix. FrontPlug and TerminalModule
            /// share their names with Values structs listing contact styles, and both structs
            /// contain the texts "ScrewContact" and "SpringContact".
            /// </summary>
            public const string TiaPortalAccessoryMemoryCard = "TiaPortalAccessoryMemoryCard";
            public const string TiaPortalAccessoryFrontPlug = "TiaPortalAccessoryFrontPlug";
            public const string TiaPortalAccessoryBusAdapter = "TiaPortalAccessoryBusAdapter";
            public const string TiaPortalAccessoryTerminalModule = "TiaPortalAccessoryTerminalModule";


            /// <summary>
            /// The three Aml identifier keys differ only in the word before TypeIdentifier. Rack,
            /// device and plain type are distinct texts.
            /// </summary>
            public const string AmlRackTypeIdentifier = "AmlRackTypeIdentifier";
            public const string AmlDeviceTypeIdentifier = "AmlDeviceTypeIdentifier";
            public const string AmlTypeIdentifier = "AmlTypeIdentifier";

            /// <summary>
            /// ExpandFirstSubItem is a key text equal to its name. This file holds no rule for how
            /// its value is read.
            /// </summary>
            public const string ExpandFirstSubItem = "ExpandFirstSubItem";

            /// <summary>
            /// PMC-Geräteserie
            /// </summary>
            public const string PmdProductGroup = "PmdProductGroup";


            /// <summary>
            /// Glas-keramischer Ableiter
            /// </summary>
            public const string Gck = "Gck";

            /// <summary>
            /// Schutzart
            /// </summary>
            public const string ProtectionClass = "ProtectionClass";

            /// <summary>
            /// AccessoryType and AccessoryTypeSerialization are distinct keys. Values.ArticleTypes
            /// separately lists "A" and "Accessory" as article-type texts.
            /// </summary>
            public const string AccessoryType = "AccessoryType";

            public const string AccessoryTypeSerialization = "AccessoryTypeSerialization";

            /// <summary>
            /// Text et200al
            /// </summary>
            public const string AdditionalInfo = "AdditionalInfo";

            /// <summary>
            /// Adressbedarf in Byte
            /// </summary>
            public const string AdjustedAddressSpace = "AdjustedAddressSpace";
            /// <summary>
            /// AdressSpace, AdressSpaceInput and AdressSpaceOutput use one d in both name and text,
            /// while AddressSpacePowermodule and the later AddressSpaceInput use two.
            /// AdressSpaceInput and AddressSpaceInput are therefore two different keys.
            /// </summary>
            public const string AdressSpace = "AdressSpace";
            public const string AdressSpaceInput = "AdressSpaceInput";
            public const string AdressSpaceOutput = "AdressSpaceOutput";
            public const string AddressSpacePowermodule = "AddressSpacePowermodule";

            /// <summary>
            /// Analoge Eingabeauflösung
            /// </summary>
            public const string AnalogInputResolution = "AnalogInputResolution";

            /// <summary>
            /// Analoge Ausgabeauflösung
            /// </summary>
            public const string AnalogOutputResolution = "AnalogOutputResolution";
            /// <summary>
            /// Analog Eingaenge Anzahl
            /// </summary>
            public const string AnalogInputCount = "AnalogInputCount";

            /// <summary>
            /// Analog Ausgaenge Anzahl
            /// </summary>
            public const string AnalogOutputCount = "AnalogOutputCount";

            /// <summary>
            /// Auflösung
            /// </summary>
            public const string AnalogResolution = "AnalogResolution";

            /// <summary>
            /// The ArticleGroup key shares its name with Values.ArticleGroup, which supplies the
            /// group texts that IsAnalogModule and IsDigitalModule test.
            /// </summary>
            public const string ArticleGroup = "ArticleGroup";
            public const string ArticleImage = "ArticleImage";
            /// <summary>
            /// ArticleNotForDeviceCreation and NeedArticleForDeviceCreation are two separate keys.
            /// The file does not tie them together, so each must be read on its own.
            /// </summary>
            public const string ArticleNotForDeviceCreation = "ArticleNotForDeviceCreation";
            public const string NeedArticleForDeviceCreation = "NeedArticleForDeviceCreation";
            /// <summary>
            /// ArticleStatus, ArticleSubgroup, ArticleText and ArticleTyp share the Article prefix.
            /// ArticleTyp ends without a final e in both name and text.
            /// </summary>
            public const string ArticleStatus = "ArticleStatus";
            public const string ArticleSubgroup = "ArticleSubgroup";
            public const string ArticleText = "ArticleText";
            public const string ArticleTyp = "ArticleTyp";
            public const string AuxTerminal = "AuxTerminal";
            /// <summary>
            /// CpuBaseLoad, CpuAxisFactor and MotionEnabled precede a run of axis-count keys.
            /// RttCpuBaseLoad further down is a distinct text and does not equal CpuBaseLoad.
            /// </summary>
            public const string CpuBaseLoad = "CpuBaseLoad";
            public const string CpuAxisFactor = "CpuAxisFactor";
            public const string MotionEnabled = "MotionEnabled";
            /// <summary>
            /// AxisNumber, RotationAxisNumber, PositionAxisNumber, SynchronizationAxisNumber and
            /// ExternalEncoderNumber each keep their name as text. The Number suffix is part of
            /// every key.
            /// </summary>
            public const string AxisNumber = "AxisNumber";
            public const string RotationAxisNumber = "RotationAxisNumber";
            public const string PositionAxisNumber = "PositionAxisNumber";
            public const string SynchronizationAxisNumber = "SynchronizationAxisNumber";
            public const string ExternalEncoderNumber = "ExternalEncoderNumber";
            /// <summary>
            /// MotionTakt keeps its mixed-language name as text. MinMotionCycle, declared later, is
            /// a separate key.
            /// </summary>
            public const string MotionTakt = "MotionTakt";
            /// <summary>
            /// Standardauftrag 1.1
            /// </summary>
            public const string BasicMlfb = "BasicMlfb";

            /// <summary>
            /// Standardauftrag 2
            /// </summary>
            public const string TrunkMlfb = "TrunkMlfb";
            /// <summary>
            /// BaseXaml shares the Xaml suffix with LogicalNetXaml and PhysicalNetXaml further
            /// down. All three are plain texts equal to their names.
            /// </summary>
            public const string BaseXaml = "BaseXaml";
            public const string BufferTime = "BufferTime";
            public const string OutputsCount = "OutputsCount";

            /// <summary>
            /// EquipmentLabel is a key text only. LabelType and LabelText are separate keys
            /// declared later.
            /// </summary>
            public const string EquipmentLabel = "EquipmentLabel";

            /// <summary>
            /// MotionControlSafeKinematics stands apart from the FB and OB blocks below and has no
            /// BaseLoad or Factor partner.
            /// </summary>
            public const string MotionControlSafeKinematics = "MotionControlSafeKinematics";

            /// <summary>
            /// This block holds 30 keys ending in FB. Fourteen functions each get a BaseLoad key
            /// and a Factor key, CamTrack adds a FactorOC key, and
            /// MotionControlUserDefinedKinematicsCapable sits inside the block without the FB
            /// suffix.
            /// </summary>
            public const string MotionControlRotationAxisBaseLoadFB = "MotionControlRotationAxisBaseLoadFB";
            public const string MotionControlRotationAxisFactorFB = "MotionControlRotationAxisFactorFB";
            public const string MotionControlPositionAxisBaseLoadFB = "MotionControlPositionAxisBaseLoadFB";
            public const string MotionControlPositionAxisFactorFB = "MotionControlPositionAxisFactorFB";
            public const string MotionControlSynchronizationAxisBaseLoadFB = "MotionControlSynchronizationAxisBaseLoadFB";
            public const string MotionControlSynchronizationAxisFactorFB = "MotionControlSynchronizationAxisFactorFB";
            public const string MotionControlKinematic2AxisBaseLoadFB = "MotionControlKinematic2AxisBaseLoadFB";
            public const string MotionControlKinematic2AxisFactorFB = "MotionControlKinematic2AxisFactorFB";
            public const string MotionControlKinematic3AxisBaseLoadFB = "MotionControlKinematic3AxisBaseLoadFB";
            public const string MotionControlKinematic3AxisFactorFB = "MotionControlKinematic3AxisFactorFB";
            public const string MotionControlKinematic4AxisBaseLoadFB = "MotionControlKinematic4AxisBaseLoadFB";
            public const string MotionControlKinematic4AxisFactorFB = "MotionControlKinematic4AxisFactorFB";
            public const string MotionControlUserDefinedKinematic2AxisBaseLoadFB = "MotionControlUserDefinedKinematic2AxisBaseLoadFB";
            public const string MotionControlUserDefinedKinematic2AxisFactorFB = "MotionControlUserDefinedKinematic2AxisFactorFB";
            public const string MotionControlUserDefinedKinematic3AxisBaseLoadFB = "MotionControlUserDefinedKinematic3AxisBaseLoadFB";
            public const string MotionControlUserDefinedKinematic3AxisFactorFB = "MotionControlUserDefinedKinematic3AxisFactorFB";
            public const string MotionControlUserDefinedKinematic4AxisBaseLoadFB = "MotionControlUserDefinedKinematic4AxisBaseLoadFB";
            public const string MotionControlUserDefinedKinematic4AxisFactorFB = "MotionControlUserDefinedKinematic4AxisFactorFB";
            /// <summary>
            /// This capability key lacks the FB suffix and has no OB twin, so code that maps FB
            /// keys to OB keys by swapping the suffix has nothing to map for it.
            /// </summary>
            public const string MotionControlUserDefinedKinematicsCapable = "MotionControlUserDefinedKinematicsCapable";
            public const string MotionControlLeadAxisProxyBaseLoadFB = "MotionControlLeadAxisProxyBaseLoadFB";
            public const string MotionControlLeadAxisProxyFactorFB = "MotionControlLeadAxisProxyFactorFB";
            public const string MotionControlExternalEncoderBaseLoadFB = "MotionControlExternalEncoderBaseLoadFB";
            public const string MotionControlExternalEncoderFactorFB = "MotionControlExternalEncoderFactorFB";
            public const string MotionControlMeasuringInputBaseLoadFB = "MotionControlMeasuringInputBaseLoadFB";
            public const string MotionControlMeasuringInputFactorFB = "MotionControlMeasuringInputFactorFB";
            public const string MotionControlOutputCamBaseLoadFB = "MotionControlOutputCamBaseLoadFB";
            public const string MotionControlOutputCamFactorFB = "MotionControlOutputCamFactorFB";
            public const string MotionControlCamTrackBaseLoadFB = "MotionControlCamTrackBaseLoadFB";
            public const string MotionControlCamTrackFactorFB = "MotionControlCamTrackFactorFB";
            /// <summary>
            /// CamTrackFactorOCFB is the only FB key with an OC marker. Its OB counterpart is
            /// MotionControlCamTrackFactorOCOB.
            /// </summary>
            public const string MotionControlCamTrackFactorOCFB = "MotionControlCamTrackFactorOCFB";

            /// <summary>
            /// The OB block mirrors the FB block. Its 29 keys are the same fourteen BaseLoad and
            /// Factor pairs plus CamTrackFactorOCOB, so each FB pair has exactly one OB pair with
            /// the same function name.
            /// </summary>
            public const string MotionControlRotationAxisBaseLoadOB = "MotionControlRotationAxisBaseLoadOB";
            public const string MotionControlRotationAxisFactorOB = "MotionControlRotationAxisFactorOB";
            public const string MotionControlPositionAxisBaseLoadOB = "MotionControlPositionAxisBaseLoadOB";
            public const string MotionControlPositionAxisFactorOB = "MotionControlPositionAxisFactorOB";
            public const string MotionControlSynchronizationAxisBaseLoadOB = "MotionControlSynchronizationAxisBaseLoadOB";
            public const string MotionControlSynchronizationAxisFactorOB = "MotionControlSynchronizationAxisFactorOB";
            public const string MotionControlKinematic2AxisBaseLoadOB = "MotionControlKinematic2AxisBaseLoadOB";
            public const string MotionControlKinematic2AxisFactorOB = "MotionControlKinematic2AxisFactorOB";
            public const string MotionControlKinematic3AxisBaseLoadOB = "MotionControlKinematic3AxisBaseLoadOB";
            public const string MotionControlKinematic3AxisFactorOB = "MotionControlKinematic3AxisFactorOB";
            public const string MotionControlKinematic4AxisBaseLoadOB = "MotionControlKinematic4AxisBaseLoadOB";
            public const string MotionControlKinematic4AxisFactorOB = "MotionControlKinematic4AxisFactorOB";
            public const string MotionControlUserDefinedKinematic2AxisBaseLoadOB = "MotionControlUserDefinedKinematic2AxisBaseLoadOB";
            public const string MotionControlUserDefinedKinematic2AxisFactorOB = "MotionControlUserDefinedKinematic2AxisFactorOB";
            public const string MotionControlUserDefinedKinematic3AxisBaseLoadOB = "MotionControlUserDefinedKinematic3AxisBaseLoadOB";
            public const string MotionControlUserDefinedKinematic3AxisFactorOB = "MotionControlUserDefinedKinematic3AxisFactorOB";
            public const string MotionControlUserDefinedKinematic4AxisBaseLoadOB = "MotionControlUserDefinedKinematic4AxisBaseLoadOB";
            public const string MotionControlUserDefinedKinematic4AxisFactorOB = "MotionControlUserDefinedKinematic4AxisFactorOB";
            public const string MotionControlLeadAxisProxyBaseLoadOB = "MotionControlLeadAxisProxyBaseLoadOB";
            public const string MotionControlLeadAxisProxyFactorOB = "MotionControlLeadAxisProxyFactorOB";
            public const string MotionControlExternalEncoderBaseLoadOB = "MotionControlExternalEncoderBaseLoadOB";
            public const string MotionControlExternalEncoderFactorOB = "MotionControlExternalEncoderFactorOB";
            public const string MotionControlMeasuringInputBaseLoadOB = "MotionControlMeasuringInputBaseLoadOB";
            public const string MotionControlMeasuringInputFactorOB = "MotionControlMeasuringInputFactorOB";
            public const string MotionControlOutputCamBaseLoadOB = "MotionControlOutputCamBaseLoadOB";
            public const string MotionControlOutputCamFactorOB = "MotionControlOutputCamFactorOB";
            public const string MotionControlCamTrackBaseLoadOB = "MotionControlCamTrackBaseLoadOB";
            public const string MotionControlCamTrackFactorOB = "MotionControlCamTrackFactorOB";
            public const string MotionControlCamTrackFactorOCOB = "MotionControlCamTrackFactorOCOB";

            /// <summary>
            /// Twelve credit keys follow, covering the CPU and extended maximum, individual
            /// functions, cam disc and kinematics. The lead-axis proxy key ends in the plural
            /// Credits, unlike the others.
            /// </summary>
            public const string MotionControlCpuMaxCredit = "MotionControlCpuMaxCredit";
            public const string MotionControlRotationAxisCredit = "MotionControlRotationAxisCredit";
            public const string MotionControlPositionAxisCredit = "MotionControlPositionAxisCredit";
            public const string MotionControlSynchronizationAxisCredit = "MotionControlSynchronizationAxisCredit";
            public const string MotionControlExternalEncoderCredit = "MotionControlExternalEncoderCredit";
            public const string MotionControlMeasuringInputCredit = "MotionControlMeasuringInputCredit";
            public const string MotionControlOutputCamCredit = "MotionControlOutputCamCredit";
            public const string MotionControlCamTrackCredit = "MotionControlCamTrackCredit";
            public const string MotionControlExtendedMaxCredit = "MotionControlExtendedMaxCredit";
            public const string MotionControlCamDiscCredit = "MotionControlCamDiscCredit";
            public const string MotionControlKinematicCredit = "MotionControlKinematicCredit";
            public const string MotionControlLeadAxisProxyCredits = "MotionControlLeadAxisProxyCredits";            
            /// <summary>
            /// MinMotionCycle ends the motion-control group. It is spelled as a plain name with no
            /// MotionControl prefix.
            /// </summary>
            public const string MinMotionCycle = "MinMotionCycle";

            public const string ApplicationArea = "ApplicationArea";
            public const string MountingPosition = "MountingPosition";
            public const string Layout = "Layout";
            public const string BuType = "BuType";
            public const string CanNotBePluggedWithArticleGroup = "CanNotBePluggedWithArticleGroup";
            public const string CanNotOperateWithProfinet = "CanNotOperateWithProfinet";
            public const string ColourCode = "ColourCode";
            public const string CompositeMlfb = "CompositeMlfb";
            public const string ConcurrencyFactor = "ConcurrencyFactor";

            /// <summary>
            /// Stromaufnahme [mA]
            /// </summary>
            public const string CurrentConsumptionMax = "CurrentConsumptionMax";

            /// <summary>
            /// Ethernet-DataRate
            /// </summary>
            public const string DataRate = "DataRate";

            /// <summary>
            /// From here to ChannelWidth the keys describe wireless networking and antennas. Most
            /// texts equal their names.
            /// </summary>
            public const string TransmitPowerAttenuation = "TransmitPowerAttenuation";
            public const string WlanParticipant = "WlanParticipant";
            /// <summary>
            /// The stored text has a leading "I" that the member name lacks.
            /// Values.WlanProductLine, which shares this member's name, lists texts such as
            /// "Indoor" and "W780_Outdoor".
            /// </summary>
            public const string WlanProductLine = "IWlanProductLine";
            /// <summary>
            /// The four Ipcf keys differ only in the Mc marker and the Ap/Client suffix.
            /// IpcfMcclient has a lower-case c in "client", unlike IpcfClient.
            /// </summary>
            public const string IpcfMcAp = "IpcfMcAp";
            public const string IpcfMcclient = "IpcfMcclient";
            public const string IpcfAp = "IpcfAp";
            public const string IpcfClient = "IpcfClient";
            public const string RadioCardsCount = "RadioCardsCount";
            public const string AntennaMastMounting = "AntennaMastMounting";
            public const string AntennaWallMounting = "AntennaWallMounting";
            public const string AntennaRoofMounting = "AntennaRoofMounting";
            public const string CanMountAntennaDirectly = "CanMountAntennaDirectly";
            /// <summary>
            /// The four Ieee keys end their texts in a lower-case letter, for example
            /// "SupportsIeee11a", while the member names use upper case. Exact comparison must use
            /// the constant.
            /// </summary>
            public const string SupportsIeee11A = "SupportsIeee11a";
            public const string SupportsIeee11Ac = "SupportsIeee11ac";
            public const string SupportsIeee11N = "SupportsIeee11n";
            public const string SupportsIeee11G = "SupportsIeee11g";
            /// <summary>
            /// AntennaConnectionType shares its name with Values.AntennaConnectionType, whose texts
            /// are connector names plus "None".
            /// </summary>
            public const string AntennaConnectionType = "AntennaConnectionType";
            public const string AntennaInternalCount = "AntennaInternalCount";
            public const string AccessoryConnectionType1 = "AccessoryConnectionType1";
            public const string AccessoryConnectionType2 = "AccessoryConnectionType2";
            public const string AntennaGroup = "AntennaGroup";
            public const string DirectConnectionOnly = "DirectConnectionOnly";
            public const string AntennaConnectionsCount = "AntennaConnectionsCount";
            /// <summary>
            /// Antenna frequency ranges come as a lower and upper boundary per band: one band for 2
            /// GHz and two bands for 5 GHz, making six boundary keys. Gains and usability flags are
            /// kept per frequency.
            /// </summary>
            public const string AntennaGain2GHz = "AntennaGain2GHz";
            public const string Antenna2GhzLowerBoundary = "Antenna2GhzLowerBoundary";
            public const string Antenna2GhzUpperBoundary = "Antenna2GhzUpperBoundary";
            public const string Antenna5GhzBand1LowerBoundary = "Antenna5GhzBand1LowerBoundary";
            public const string Antenna5GhzBand1UpperBoundary = "Antenna5GhzBand1UpperBoundary";
            public const string Antenna5GhzBand2LowerBoundary = "Antenna5GhzBand2LowerBoundary";
            public const string Antenna5GhzBand2UpperBoundary = "Antenna5GhzBand2UpperBoundary";
            public const string AntennaGain5GHz = "AntennaGain5GHz";
            /// <summary>
            /// AntennaUserableFor2GHz and AntennaUserableFor5GHz keep the spelling "Userable" in
            /// their texts, so lookups must match that spelling.
            /// </summary>
            public const string AntennaUserableFor2GHz = "AntennaUserableFor2GHz";
            public const string AntennaUserableFor5GHz = "AntennaUserableFor5GHz";
            public const string AmountAntenna = "AmountAntenna";
            public const string ControlCabinetFeedthroughEnabled = "ControlCabinetFeedthroughEnabled";
            public const string AntennaOutsideEnabled = "AntennaOutsideEnabled";
            /// <summary>
            /// Attenuation2GHz and Attenuation5GHz are per-band keys, separate from
            /// TransmitPowerAttenuation declared earlier.
            /// </summary>
            public const string Attenuation2GHz = "Attenuation2GHz";
            public const string Attenuation5GHz = "Attenuation5GHz";
            public const string AntennaDistance = "AntennaDistance";
            public const string AntennaDirectMounting = "AntennaDirectMounting";
            /// <summary>
            /// The member name and the stored text are spelled differently here. The text is
            /// "AntennaConnectionDesign", so always refer to it through the constant.
            /// </summary>
            public const string AntennaConnectionDesgin = "AntennaConnectionDesign";
            public const string AntennaAngled = "AntennaAngled";
            /// <summary>
            /// The six length keys each name one cable segment between two of four points: access
            /// point, cabinet feedthrough, lightning protection and antenna. The ControllCabinet
            /// spelling with a double l is part of the texts.
            /// </summary>
            public const string AccessPointToAntennaLength = "AccessPointToAntennaLength";
            public const string AccessPointToControllCabinetFeedthroughLength = "AccessPointToControllCabinetFeedthroughLength";
            public const string AccessPointToLightningProtectionLength = "AccessPointToLightningProtectionLength";
            public const string ControllCabinetFeedthroughToAntennaLength = "ControllCabinetFeedthroughToAntennaLength";
            public const string ControllCabinetFeedthroughToLightningProtectionLength = "ControllCabinetFeedthroughToLightningProtectionLength";
            public const string LightningProtectionToAntennaLength = "LightningProtectionToAntennaLength";
            public const string ParticipantGroup = "ParticipantGroup";
            public const string Country = "Country";
            public const string WlanStandard = "WlanStandard";
            public const string WlanChannel = "WlanChannel";
            /// <summary>
            /// ProfiNet is stored as "Profinet", the same text as Values.ArticleGroup.Profinet and
            /// Values.NetworkInterfaceType.Profinet, while ProfinetIrt is a separate key.
            /// </summary>
            public const string ProfiNet = "Profinet";
            public const string ProfinetIrt = "ProfinetIrt";
            public const string ChannelWidth = "ChannelWidth";
            public const string GuardInterval = "GuardInterval";
            public const string Usb = "Usb";
            public const string ConnectorType = "ConnectorType";
            /// <summary>
            /// CurrentSupplyL1 and CurrentSupplyL2 are supply keys, and CurrentConsumptionL1 and
            /// CurrentConsumptionL2 below are consumption keys. The L1 and L2 suffixes keep each
            /// pair apart.
            /// </summary>
            public const string CurrentSupplyL1 = "CurrentSupplyL1";
            public const string CurrentSupplyL2 = "CurrentSupplyL2";
            public const string CurrentL1 = "EncoderCurrent";
            public const string Description = "Description";
            public const string CurrentConsumptionL1 = "CurrentConsumptionL1";
            public const string CurrentConsumptionL2 = "CurrentConsumptionL2";
            public const string ClientMode = "ClientMode";
            public const string DescriptionSpecific = "DescriptionSpecific";
            /// <summary>
            /// ExZone and the two reaction-time keys keep their names as texts. ReactionTimeInput
            /// and ReactionTimeOutput differ only in their last word.
            /// </summary>
            public const string ExZone = "ExZone";
            public const string ReactionTimeInput = "ReactionTimeInput";
            public const string ReactionTimeOutput = "ReactionTimeOutput";
            public const string RttCpuBaseLoad = "RttCpuBaseLoad";
            public const string CurrentConsumtion = "CurrentConsumtion";
            public const string RelayCurrentConsumption = "RelayCurrentConsumption";
            /// <summary>
            /// ConfigurationControl and ConfigurationControlBaseUnit are two keys.
            /// Values.ConfigurationControl shares the first name and lists five texts such as
            /// "BuAndModule" and "WithoutBaseUnit".
            /// </summary>
            public const string ConfigurationControl = "ConfigurationControl";
            public const string ConfigurationControlBaseUnit = "ConfigurationControlBaseUnit";
            public const string ConnectWithDc24VoltNetwork = "ConnectWithDc24VoltNetwork";
            public const string CreatedByAutoRule = "CreatedByAutoRule";
            public const string Depth = "Depth";
            /// <summary>
            /// CreationByAssistent keeps the "Assistent" spelling, as do HideDeviceTypeInAssistent
            /// and the keys with that spelling below.
            /// </summary>
            public const string CreationByAssistent = "CreationByAssistent";
            public const string Condensation = "Condensation";
            public const string ConductorConnectionsMax = "ConductorConnectionsMax";
            public const string DeviceFamilyText = "DeviceFamilyText";
            /// <summary>
            /// EN50155, SiplusExtremeRail and SiplusRailType sit together. Values.SiplusRail lists
            /// the texts "T1", "T2", "T3" and "TX", but nothing in this file binds that struct to a
            /// key.
            /// </summary>
            public const string EN50155 = "EN50155";
            public const string SiplusExtremeRail = "SiplusExtremeRail";
            public const string SiplusRailType = "SiplusRailType";
            /// <summary>
            /// Seven EnergyTransformer keys share one prefix. EnergyTransformerConnectionType
            /// shares its suffix name with Values.EnergyTransformerConnectionType, whose texts are
            /// "OnePhase" and "ThreePhase".
            /// </summary>
            public const string EnergyTransformerPrimaryCurrent = "EnergyTransformerPrimaryCurrent";
            public const string EnergyTransformerSecondaryCurrent = "EnergyTransformerSecondaryCurrent";
            public const string EnergyTransformerConnectionType = "EnergyTransformerConnectionType";
            public const string EnergyTransformerMeasurementAccuracy = "EnergyTransformerMeasurementAccuracy";
            public const string EnergyTransformerSecondaryCableDiameter = "EnergyTransformerSecondaryCableDiameter";
            public const string EnergyTransformerPrimaryCableDiameter = "EnergyTransformerPrimaryCableDiameter";
            public const string EnergyTransformerRatedLoad = "EnergyTransformerRatedLoad";
            public const string ConformalCoating = "ConformalCoating";
            public const string DeviceTag = "DeviceTag";
            /// <summary>
            /// These three texts contain a space before "IEC", unlike the other keys. Code that
            /// trims, splits on whitespace or rebuilds keys from member names will not reproduce
            /// them.
            /// </summary>
            public const string PlantDesignationIec = "PlantDesignation IEC";
            public const string LocationIdentifierIec = "LocationIdentifier IEC";
            public const string ProductDesignationIec = "ProductDesignation IEC";
            /// <summary>
            /// DigitalInputChannelUsage shares its name with Values.DigitalInputChannelUsage, which
            /// lists three channel-split texts.
            /// </summary>
            public const string DigitalInputChannelUsage = "DigitalInputChannelUsage";
            public const string DigitalInputCount = "DigitalInputCount";
            public const string DigitalOutputCount = "DigitalOutputCount";
            public const string DigitalOutputCurrent = "DigitalOutputCurrent";
            public const string PreventInitialRackCreation = "PreventInitialRackCreation";
            /// <summary>
            /// DigitalOutputType, DigitalOutputVoltage and DigitalOutputVoltageType are separate
            /// keys. Values.DigitalOutputType lists "Relais", a different spelling from the "Relay"
            /// texts elsewhere.
            /// </summary>
            public const string DigitalOutputType = "DigitalOutputType";
            public const string DigitalOutputVoltage = "DigitalOutputVoltage";
            public const string DigitalOutputVoltageType = "DigitalOutputVoltageType";
            /// <summary>
            /// Einspeisung and FdiEinspeisung are keys whose Values structs each list the two texts
            /// "Mit" and "Ohne". The texts are identical in both structs, so the key decides which
            /// one applies.
            /// </summary>
            public const string Einspeisung = "Einspeisung";
            public const string FdiEinspeisung = "FdiEinspeisung";

            /// <summary>
            /// Encoder strom
            /// </summary>
            public const string EncoderCurrent = "EncoderCurrent";
            /// <summary>
            /// FailsafeType pairs with Values.FailsafeType ("Sil2", "Sil3", "None").
            /// FailsafeTypeSil2 and FailsafeTypeSil2Sil3 are separate keys, not values of it.
            /// </summary>
            public const string FailsafeType = "FailsafeType";
            public const string FailsafeTypeSil2 = "FailsafeTypeSil2";
            public const string FailsafeTypeSil2Sil3 = "FailsafeTypeSil2Sil3";
            /// <summary>
            /// The fixing keys name mounting variants, with a DIN-rail key declared just below.
            /// Each is its own key, not a value of a shared one.
            /// </summary>
            public const string FixingS71500Rail = "FixingS71500Rail";
            public const string FixingWallFastening = "FixingWallFastening";


            /// <summary>
            /// Befestigung DIN Hutschiene
            /// </summary>
            public const string FixingDINRailFastening = "FixingDINRailFastening";

            /// <summary>
            /// FitsIP68Case keeps "IP68" in upper case inside the text.
            /// </summary>
            public const string FitsIP68Case = "FitsIP68Case";
            public const string FunctionKeyCount = "FunctionKeyCount";
            /// <summary>
            /// GeneratedByMultiplier and CreatedByAutoRule, declared earlier, are separate keys
            /// whose texts equal their names.
            /// </summary>
            public const string GeneratedByMultiplier = "GeneratedByMultiplier";
            /// <summary>
            /// GsdId is a general key alongside the protocol-specific GsdId keys declared earlier.
            /// The two GsdVersionRevision keys differ only in their Profibus or Profinet suffix.
            /// </summary>
            public const string GsdId = "GsdId";
            public const string GsdVersionRevisionProfibus = "GsdVersionRevisionProfibus";
            public const string GsdVersionRevisionProfinet = "GsdVersionRevisionProfinet";

            /// <summary>
            /// GSM/GPRS
            /// </summary>
            public const string GsmOnly = "GsmOnly";
            /// <summary>
            /// FirstElectronicModuleSlotPosition and AnalogModuleHartVariables keep their names as
            /// texts.
            /// </summary>
            public const string FirstElectronicModuleSlotPosition = "FirstElectronicModuleSlotPosition";
            public const string AnalogModuleHartVariables = "AnalogModuleHartVariables";

            /// <summary>
            /// Länge [mm]
            /// </summary>
            public const string LengthUsable = "LengthUsable";

            /// <summary>
            /// Höhe [mm]
            /// </summary>
            public const string Height = "Height";
            /// <summary>
            /// Höhe mit Referenzfähnchen
            /// </summary>
            public const string HeighWithReferenceLabel = "HeighWithReferenceLabel";
            /// <summary>
            /// HideInProductSearch, CannotCreateDeviceTypeFromSearch and HideDeviceTypeInAssistent
            /// are three independent keys. Setting one does not imply the others anywhere in this
            /// file.
            /// </summary>
            public const string HideInProductSearch = "HideInProductSearch";
            public const string CannotCreateDeviceTypeFromSearch = "CannotCreateDeviceTypeFromSearch";
            public const string HideDeviceTypeInAssistent = "HideDeviceTypeInAssistent";

            /// <summary>
            /// HW Config ID
            /// </summary>
            public const string HwConfigMlfb = "HwConfigMlfb";

            /// <summary>
            /// The keys from here to LogicalNetXaml are stand-alone texts equal to their names. The
            /// two InfeedBySeparateDc24VoltPowerSupply keys differ only by the SetByUser suffix.
            /// </summary>
            public const string DescriptionInIdentConfigurator = "DescriptionInIdentConfigurator";
            public const string InfeedBySeparateDc24VoltPowerSupply = "InfeedBySeparateDc24VoltPowerSupply";
            public const string InfeedBySeparateDc24VoltPowerSupplySetByUser = "InfeedBySeparateDc24VoltPowerSupplySetByUser";
            public const string InrushCurrent = "InrushCurrent";
            public const string IntegrationToStep7 = "IntegrationToStep7";
            public const string IntegrationToStep7TiaPortal = "IntegrationToStep7TiaPortal";
            public const string IntegratedObjectiveMlfb = "IntegratedObjectiveMlfb";
            public const string InternalAntenna = "InternalAntenna";
            public const string IsInvalidIpcConfiguration = "IsInvalidIpcConfiguration";
            /// <summary>
            /// IsOrder, Kbus and Length keep their names as texts. Length is distinct from
            /// LengthUsable and RackLength.
            /// </summary>
            public const string IsOrder = "IsOrder";
            public const string Kbus = "Kbus";
            public const string Length = "Length";
            public const string LogicalNetXaml = "LogicalNetXaml";
            /// <summary>
            /// Laststrom 20A [A]
            /// </summary>
            public const string LoadCurrent20A = "LoadCurrent20A";

            /// <summary>
            /// Laststrom 40A [A]
            /// </summary>
            public const string LoadCurrent40A = "LoadCurrent40A";
            /// <summary>
            /// The Max count keys from here on each keep their names as texts. Analog and digital
            /// module, input and output counts are separate keys.
            /// </summary>
            public const string MaxAllowedOpeners = "MaxAllowedOpeners";
            public const string MaxAnalogModulesCount = "MaxAnalogModulesCount";
            public const string MaxAnalogInputCount = "MaxAnalogInputCount";
            public const string MaxAnalogOutputCount = "MaxAnalogOutputCount";
            public const string MaxDigitalInputCount = "MaxDigitalInputCount";
            public const string MaxDigitalOutputCount = "MaxDigitalOutputCount";

            /// <summary>
            /// Max. Adressraum / Byte
            /// </summary>
            public const string MaxAdressSpace = "MaxAdressSpace";

            /// <summary>
            /// Max. Adressraum Input / Byte
            /// </summary>
            public const string MaxAdressSpaceInput = "MaxAdressSpaceInput";

            /// <summary>
            /// Max. Adressraum Output / Byte
            /// </summary>
            public const string MaxAdressSpaceOutput = "MaxAdressSpaceOutput";

            /// <summary>
            /// Maximale Adressraum in Erweiterungsgeraeten [Byte]
            /// </summary>
            public const string MaxAddressSpaceExtension = "MaxAddressSpaceExtension";

            /// <summary>
            /// Max. Hinterbandbus Breite aus Sicht des Steckplatzes [mm]
            /// </summary>
            public const string MaxBackplaneBusWidth = "MaxBackplaneBusWidth";

            /// <summary>
            /// MaxCommunicationProcessorCount and MaxExtensionRacks sit beside MaxRackCount and
            /// MaxPowerSupplyRacks further down. The four texts differ, so each limit has its own
            /// key.
            /// </summary>
            public const string MaxCommunicationProcessorCount = "MaxCommunicationProcessorCount";
            public const string MaxExtensionRacks = "MaxExtensionRacks";

            /// <summary>
            /// Maximale Anzahl Achsen zur Regelung
            /// </summary>
            public const string MaximumAxisCount = "MaximumAxisCount";
            /// <summary>
            /// MaxPowerSupplyRacks is a key text only. The rack-size texts live in
            /// Values.ArticleGroup and Values.RackHeight.
            /// </summary>
            public const string MaxPowerSupplyRacks = "MaxPowerSupplyRacks";

            /// <summary>
            /// Max. Anzahl Module
            /// </summary>
            public const string MaxModuleCount = "MaxModuleCount";

            /// <summary>
            /// Max. Anzahl Module pro Steckplatz
            /// </summary>
            public const string MaxModuleCountPerRack = "MaxModuleCountPerRack";
            /// <summary>
            /// MaxProposedOrderQuantity, MinProposedOrderQuantity and ProposedOrderQuantity are
            /// three related keys spread across this struct. Their texts differ only by the Max or
            /// Min prefix.
            /// </summary>
            public const string MaxProposedOrderQuantity = "MaxProposedOrderQuantity";
            public const string MaxReferenceDataAdressSpace = "MaxReferenceDataAdressSpace";
            public const string MaxRackCount = "MaxRackCount";
            /// <summary>
            /// MaxSumCurrent, MinSumCurrent and DefaultSumCurrent form one triple. The
            /// voltage-specific sum-current keys below, such as MaxSumCurrent500V, are distinct
            /// texts.
            /// </summary>
            public const string MaxSumCurrent = "MaxSumCurrent";
            public const string MinSumCurrent = "MinSumCurrent";
            public const string DefaultSumCurrent = "DefaultSumCurrent";
            public const string MaxDigitalModuleCount = "MaxDigitalModuleCount";
            public const string MaxSimocodeExtensionModuleCount = "MaxSimocodeExtensionModuleCount";
            /// <summary>
            /// IsFailsafe is declared between count keys but is a separate flag-style key,
            /// unrelated by text to FailsafeType.
            /// </summary>
            public const string IsFailsafe = "IsFailsafe";
            public const string MaxExtensionModulesCount = "MaxExtensionModulesCount";
            public const string MaxCountPerCpu = "MaxCountPerCpu";
            /// <summary>
            /// MaxSumCurrentDefinition, MaxLoadPower and the 400V and 500V maxima keep their names
            /// as texts. MinimumMaxSumCurrent500V uses the full word Minimum, unlike
            /// MinSumCurrent500V declared later.
            /// </summary>
            public const string MaxSumCurrentDefinition = "MaxSumCurrentDefinition";
            public const string MaxLoadPower = "MaxLoadPower";
            public const string MaxSumCurrent400V = "MaxSumCurrent400V";
            public const string MaxSumCurrent500V = "MaxSumCurrent500V";
            public const string MinimumMaxSumCurrent500V = "MinimumMaxSumCurrent500V";

            /// <summary>
            /// Memory (Hauptspeicher)
            /// </summary>
            public const string Memory = "Memory";
            /// <summary>
            /// PriceQuantity, PriceQuantityUnit and BaseQuantityUnit are separate keys. The Unit
            /// suffix marks the two unit keys.
            /// </summary>
            public const string MinProposedOrderQuantity = "MinProposedOrderQuantity";
            public const string PriceQuantity = "PriceQuantity";
            public const string PriceQuantityUnit = "PriceQuantityUnit";
            public const string BaseQuantityUnit = "BaseQuantityUnit";
            /// <summary>
            /// MixedAnalogSignalCount and MixedDigitalSignalCount keep their names as texts. Mlfb,
            /// the plain key below, is distinct from every key that only contains Mlfb.
            /// </summary>
            public const string MixedAnalogSignalCount = "MixedAnalogSignalCount";
            public const string MixedDigitalSignalCount = "MixedDigitalSignalCount";
            public const string Mlfb = "Mlfb";
            /// <summary>
            /// MaxReaderCount has an Rf600-specific sibling. ExternalAntennasCount is separate from
            /// AntennaInternalCount, declared earlier.
            /// </summary>
            public const string MaxReaderCount = "MaxReaderCount";
            public const string MaxReaderCountRf600 = "MaxReaderCountRf600";
            public const string ExternalAntennasCount = "ExternalAntennasCount";
            /// <summary>
            /// The stored texts put the L before the digit ("ModifiedL2Sum", "ModifiedL1Sum"),
            /// while the member names put the digit first. Only the constants give the right text.
            /// </summary>
            public const string Modified2LSum = "ModifiedL2Sum";
            public const string Modified1LSum = "ModifiedL1Sum";
            public const string NetworkInterfaceType = "NetworkInterfaceType";
            public const string NetworkInterfaceType2 = "NetworkInterfaceType2";
            public const string NoDerating = "NoDerating";
            /// <summary>
            /// OnePhaseAc is stored with "AC" in upper case, as is ThreePhaseAc further down. Dc,
            /// OnePhaseAcDc and OneTwoPhaseAc later keep mixed case.
            /// </summary>
            public const string OnePhaseAc = "OnePhaseAC";
            public const string OrderOnly = "OrderOnly";
            /// <summary>
            /// OutputCurrent, OutputCurrentMax and OutputCurrentPerChannel are three keys.
            /// OutputCurrentForHeatingPower, declared later, is a fourth.
            /// </summary>
            public const string OutputCurrent = "OutputCurrent";
            public const string OutputCurrentMax = "OutputCurrentMax";
            public const string OutputCurrentPerChannel = "OutputCurrentPerChannel";
            public const string Overprint = "Overprint";
            public const string PreferredPackagingUnit = "PreferredPackagingUnit";
            /// <summary>
            /// PotentialDistributionScaleFactor and ReserveAddressSpace keep their names as texts.
            /// ReserveAddressSpace uses the two-d spelling.
            /// </summary>
            public const string PotentialDistributionScaleFactor = "PotentialDistributionScaleFactor";
            public const string ReserveAddressSpace = "ReserveAddressSpace";
            public const string PackagingUnit = "PackagingUnit";
            public const string Parameters = "Parameters";
            /// <summary>
            /// PhysicalConnectionCount, PhysicalNetXaml and ExternalId sit together but are
            /// independent keys.
            /// </summary>
            public const string PhysicalConnectionCount = "PhysicalConnectionCount";
            public const string PhysicalNetXaml = "PhysicalNetXaml";
            public const string ExternalId = "ExternalId";
            /// <summary>
            /// PowerActive, PowerLoss and PolesCount keep their names as texts.
            /// </summary>
            public const string PowerActive = "PowerActive";
            public const string PowerLoss = "PowerLoss";
            public const string PolesCount = "PolesCount";
            /// <summary>
            /// Backplane-bus figures come as four keys: current and power for consumption and for
            /// supply. A consumer and a supplier are described by different keys.
            /// </summary>
            public const string CurrentConsumptionBackplaneBus = "CurrentConsumptionBackplaneBus";
            public const string PowerConsumptionBackplaneBus = "PowerConsumptionBackplaneBus";
            public const string CurrentSupplyBackplaneBus = "CurrentSupplyBackplaneBus";
            public const string PowerSupplyBackplaneBus = "PowerSupplyBackplaneBus";
            public const string PowerSupplyCurrent = "PowerSupplyCurrent";
            /// <summary>
            /// RequiresPpSwitchingModule relates by wording only to
            /// Values.ArticleGroup.PpSwitching. The key text and the group text differ.
            /// </summary>
            public const string RequiresPpSwitchingModule = "RequiresPpSwitchingModule";
            public const string PreferedByPlantConfiguration = "PreferedByPlantConfiguration";
            /// <summary>
            /// PreferredMemoryCardSize and RCoaxAntenna keep their names as texts.
            /// Values.ArticleGroup also holds an "RCoaxAntenna" group text, so the same string
            /// serves as both a key and a group value.
            /// </summary>
            public const string PreferredMemoryCardSize = "PreferredMemoryCardSize";
            public const string RCoaxAntenna = "RCoaxAntenna";
            public const string ProposedOrderQuantity = "ProposedOrderQuantity";
            /// <summary>
            /// Sorting and SafetyClass are plain keys. SafetyClass is distinct from
            /// ProtectionClass, declared earlier.
            /// </summary>
            public const string Sorting = "Sorting";
            public const string SafetyClass = "SafetyClass";
            /// <summary>
            /// SensorSize through MinDistance form a run of lens-related keys. Each keeps its name
            /// as text, and UseIntermediateRings is a flag-style key among them.
            /// </summary>
            public const string SensorSize = "SensorSize";
            public const string PixelSize = "PixelSize";
            public const string Correction = "Correction";
            public const string UseIntermediateRings = "UseIntermediateRings";
            public const string FocalLength = "FocalLength";
            public const string MinDistance = "MinDistance";
            public const string StarterKitsDeviceType = "StarterKitsDeviceType";
            /// <summary>
            /// The two SupplyVoltage keys differ by the added 230Vac part. SupplyVoltageConnected
            /// is a separate key.
            /// </summary>
            public const string SupplyVoltage24V48Vdc = "SupplyVoltage24V48Vdc";
            public const string SupplyVoltage24V48Vdc230Vac = "SupplyVoltage24V48Vdc230Vac";
            public const string SupplyVoltageConnected = "SupplyVoltageConnected";
            public const string SupportPinAssignment = "SupportPinAssignment";
            public const string SupportsOptionalInterface = "SupportsOptionalInterface";
            /// <summary>
            /// Preassambled keeps that spelling in its text. Price and SimultaneityFactor are plain
            /// keys, and ConcurrencyFactor, declared earlier, is separate from SimultaneityFactor.
            /// </summary>
            public const string Preassambled = "Preassambled";
            public const string Price = "Price";
            public const string SimultaneityFactor = "SimultaneityFactor";
            public const string ThreePhaseAc = "ThreePhaseAC";
            public const string SpecificationText = "SpecificationText";
            /// <summary>
            /// Profisafe is both a key here and a group text in Values.ArticleGroup, with the same
            /// string "Profisafe".
            /// </summary>
            public const string Profisafe = "Profisafe";
            public const string StatusMessagePerOutput = "StatusMessagePerOutput";
            /// <summary>
            /// Redundancy, RedundancyMrp and MaxAmountOfMrpArticles are three keys. Mrp and
            /// MrpAllowedAmountOfHops, declared later, are further separate keys.
            /// </summary>
            public const string Redundancy = "Redundancy";
            public const string RedundancyMrp = "RedundancyMrp";
            public const string MaxAmountOfMrpArticles = "MaxAmountOfMrpArticles";
            /// <summary>
            /// This key keeps "PLCs" in upper case with a trailing lower-case s.
            /// </summary>
            public const string NoIncreasedSyncLoadForConnectedPLCs = "NoIncreasedSyncLoadForConnectedPLCs";

            /// <summary>
            /// Referenzdatenadressraum
            /// </summary>
            public const string ReferenceDataAdressSpace = "ReferenceDataAdressSpace";
            /// <summary>
            /// The text "SeparatorModuleRequired" is used both as this key and as
            /// Values.ArticleGroup.SeparatorModuleRequired. A bare string cannot show which role it
            /// plays.
            /// </summary>
            public const string SeparatorModuleRequired = "SeparatorModuleRequired";
            /// <summary>
            /// SlotCount and Slot are separate keys. The nested SlotProperties struct holds further
            /// slot-related key texts.
            /// </summary>
            public const string SlotCount = "SlotCount";
            public const string Slot = "Slot";
            /// <summary>
            /// FilterValues, MainModule and AccessoryGroup keep their names as texts.
            /// </summary>
            public const string FilterValues = "FilterValues";
            public const string MainModule = "MainModule";
            public const string AccessoryGroup = "AccessoryGroup";
            /// <summary>
            /// The Actuator keys cover material, element and colour. ActuatorElementType, declared
            /// further down, is another key with a similar doc comment.
            /// </summary>
            public const string ActuatorMaterial = "ActuatorMaterial";

            /// <summary>
            /// Befehlsgebitung
            /// </summary>
            public const string ActuatorElement = "ActuatorElement";
            public const string ActuatorColor = "ActuatorColor";

            /// <summary>
            /// Stirndesign
            /// </summary>
            public const string FrontRingModel = "FrontRingModel";

            /// <summary>
            /// Funktion
            /// </summary>
            public const string OperationPrinciple = "OperationPrinciple";

            /// <summary>
            /// Kennzeichnung
            /// </summary>
            public const string Identification = "Identification";

            /// <summary>
            /// Elektrischer Anschluss
            /// </summary>
            public const string ElectricalConnectionType = "ElectricalConnectionType";


            /// <summary>
            /// ContactType has no Values struct of its own in this file. The contact-style texts
            /// live under TiaPortalAccessoryFrontPlug and TiaPortalAccessoryTerminalModule.
            /// </summary>
            public const string ContactType = "ContactType";

            /// <summary>
            /// Montage
            /// </summary>
            public const string MountingType = "MountingType";


            /// <summary>
            /// Befehlsgebitung
            /// </summary>
            public const string ActuatorElementType = "ActuatorElementType";
            /// <summary>
            /// SmartFilterWithAllChildren is a key text equal to its name.
            /// </summary>
            public const string SmartFilterWithAllChildren = "SmartFilterWithAllChildren";

            /// <summary>
            /// Siplus zertifiziert
            /// </summary>
            public const string Siplus = "Siplus";
            /// <summary>
            /// SitopRedundanceModule and its Index key keep the "Redundance" spelling, while
            /// Values.ArticleGroup uses RedundancyModule for its group text.
            /// </summary>
            public const string SitopRedundanceModule = "SitopRedundanceModule";
            public const string SitopRedundanceModuleIndex = "SitopRedundanceModuleIndex";
            /// <summary>
            /// The sum-current keys come in 400V and 500V variants and in 1L and 2L variants with
            /// Max partners. MinSumCurrent500V here is distinct from MinimumMaxSumCurrent500V
            /// declared earlier.
            /// </summary>
            public const string SumCurrent = "SumCurrent";
            public const string SumCurrent400V = "SumCurrent400V";
            public const string SumCurrent500V = "SumCurrent500V";
            public const string MinSumCurrent500V = "MinSumCurrent500V";
            public const string SumCurrent1L = "SumCurrent1L";
            public const string SumCurrent1LMax = "SumCurrent1LMax";
            public const string SumCurrent2L = "SumCurrent2L";
            public const string SumCurrent2LMax = "SumCurrent2LMax";
            /// <summary>
            /// TemperatureCapture shares its name with Values.TemperatureCapture, whose members are
            /// bool consts, not strings. The min and max installation temperatures are split by
            /// horizontal and vertical position.
            /// </summary>
            public const string TemperatureCapture = "TemperatureCapture";
            public const string TemperatureMaxHorizontalInstallation = "TemperatureMaxHorizontalInstallation";
            public const string TemperatureMaxVerticalInstallation = "TemperatureMaxVerticalInstallation";
            public const string TemperatureMinHorizontalInstallation = "TemperatureMinHorizontalInstallation";
            public const string TemperatureMinVerticalInstallation = "TemperatureMinVerticalInstallation";
            public const string TemperatureStartUp = "TemperatureStartUp";
            /// <summary>
            /// AddressSpaceInput, spelled with two d's, is a different key from AdressSpaceInput
            /// with one d, declared earlier. The texts must not be merged.
            /// </summary>
            public const string AddressSpaceInput = "AddressSpaceInput";
            /// <summary>
            /// TmOperationMode pairs by name with Values.TmOperationMode, whose four texts all
            /// start with "TmMode". ChannelConfiguration pairs with Values.ChannelConfiguration.
            /// </summary>
            public const string TmOperationMode = "TmOperationMode";
            public const string ChannelConfiguration = "ChannelConfiguration";
            public const string Touchscreen = "Touchscreen";
            public const string TransponderMemory = "TransponderMemory";
            /// <summary>
            /// Type is a very short generic key. Its text "Type" is distinct from ArticleTyp,
            /// DeviceType and AccessoryType.
            /// </summary>
            public const string Type = "Type";
            public const string VerticalOffsetOnRack = "VerticalOffsetOnRack";
            /// <summary>
            /// Voltage and VoltageType share their names with Values.Voltage and
            /// Values.VoltageType. Numeric voltage texts there, such as "24", are strings and must
            /// be parsed for arithmetic.
            /// </summary>
            public const string Voltage = "Voltage";
            public const string VoltageType = "VoltageType";

            /// <summary>
            /// Versorgungsspannung DC (rated value) typ. [V]
            /// </summary>
            public const string VoltageSupplyDcRated = "VoltageSupplyDcRated";

            /// <summary>
            /// Versorgungsspannung DC (rated value) min. [V]
            /// </summary>
            public const string VoltageSupplyDcRatedMin = "VoltageSupplyDcRatedMin";
            /// <summary>
            /// Weight, Width and WirelessInterfaceCount keep their names as texts. Height and
            /// Length are separate keys declared earlier.
            /// </summary>
            public const string Weight = "Weight";
            public const string Width = "Width";
            public const string WirelessInterfaceCount = "WirelessInterfaceCount";
            /// <summary>
            /// TemperatureMin and TemperatureMax are general limits, apart from the
            /// installation-position temperature keys above. InstallationHeightMax is declared
            /// before InstallationHeightMin.
            /// </summary>
            public const string TemperatureMin = "TemperatureMin";
            public const string TemperatureMax = "TemperatureMax";
            public const string InstallationHeightMax = "InstallationHeightMax";
            public const string InstallationHeightMin = "InstallationHeightMin";

            /// <summary>
            /// CanAsInterfaceBAdress uses the one-d "Adress" spelling in its text.
            /// </summary>
            public const string CanAsInterfaceBAdress = "CanAsInterfaceBAdress";
            /// <summary>
            /// The left and right backplane bus port target keys differ only in their first word.
            /// </summary>
            public const string LeftBackplaneBusPortTargetId = "LeftBackplaneBusPortTargetId";
            public const string RightBackplaneBusPortTargetId = "RightBackplaneBusPortTargetId";
            /// <summary>
            /// Cms2000VibMuxModule is both a key here and a group text in Values.ArticleGroup, with
            /// the same string.
            /// </summary>
            public const string Cms2000VibMuxModule = "Cms2000VibMuxModule";

            /// <summary>
            /// ForeignProductUrl keeps "Url" in mixed case, unlike CertificateUrl, whose text ends
            /// in "URL".
            /// </summary>
            public const string ForeignProductUrl = "ForeignProductUrl";
            public const string AnalogInputCountResistanceThermometer = "AnalogInputCountResistanceThermometer ";
            /// <summary>
            /// PowerCapacity and SupplyVoltage precede five numbered SupplyVoltageAc keys, Ac1 to
            /// Ac5. No sixth key exists, so any loop building these names stops at 5.
            /// </summary>
            public const string PowerCapacity = "PowerCapacity";
            public const string SupplyVoltage = "SupplyVoltage";
            public const string SupplyVoltageAc1 = "SupplyVoltageAc1";
            public const string SupplyVoltageAc2 = "SupplyVoltageAc2";
            public const string SupplyVoltageAc3 = "SupplyVoltageAc3";
            public const string SupplyVoltageAc4 = "SupplyVoltageAc4";
            public const string SupplyVoltageAc5 = "SupplyVoltageAc5";
            /// <summary>
            /// LoadConnectionType is followed by four connection-style keys and TwoPoleSwitching.
            /// Each is its own key text rather than a value of LoadConnectionType.
            /// </summary>
            public const string LoadConnectionType = "LoadConnectionType";
            public const string StarConnectionWithNeutralConductor = "StarConnectionWithNeutralConductor";
            public const string OpenDeltaConnection = "OpenDeltaConnection";
            public const string ClosedDeltaConnection = "ClosedDeltaConnection";
            public const string StarConnectionWithoutNeutralConductor = "StarConnectionWithoutNeutralConductor";
            public const string TwoPoleSwitching = "TwoPoleSwitching";
            /// <summary>
            /// MaxPhaseCurrent is a general key. MaxPhaseCurrent1 and MaxPhaseCurrent2 below are
            /// numbered per-phase keys, beside PhaseCurrent1, PhaseCurrent2 and PhaseCount.
            /// </summary>
            public const string MaxPhaseCurrent = "MaxPhaseCurrent";
            public const string MinPowerCapacityPerOutput = "MinPowerCapacityPerOutput";
            public const string OutputCurrentForHeatingPower = "OutputCurrentForHeatingPower";
            /// <summary>
            /// PhaseOutputsBaseName is stored as the short text "PhaseOut", not as its member name.
            /// </summary>
            public const string PhaseOutputsBaseName = "PhaseOut";
            public const string MaxPhaseCurrent1 = "MaxPhaseCurrent1";
            public const string MaxPhaseCurrent2 = "MaxPhaseCurrent2";
            public const string PhaseCurrent1 = "PhaseCurrent1";
            public const string PhaseCurrent2 = "PhaseCurrent2";
            public const string PhaseCount = "PhaseCount";
            /// <summary>
            /// CablesOnExpertAdvice, Multimode, Singlemode and FcPlugsAvailable keep their names as
            /// texts.
            /// </summary>
            public const string CablesOnExpertAdvice = "CablesOnExpertAdvice";
            public const string Multimode = "Multimode";
            public const string Singlemode = "Singlemode";
            public const string FcPlugsAvailable = "FcPlugsAvailable";
            public const string Mrp = "Mrp";
            public const string MrpAllowedAmountOfHops = "MrpAllowedAmountOfHops";
            /// <summary>
            /// Maker pairs by name with Values.Maker, which lists two texts, one maker name and
            /// "Other".
            /// </summary>
            public const string Maker = "Maker";
            /// <summary>
            /// CRow and ERow are key texts. Values.RowTypes also declares enum members named CRow
            /// and ERow, but those are numbers, not these strings.
            /// </summary>
            public const string CRow = "CRow";
            public const string ERow = "ERow";
            /// <summary>
            /// EcString is distinct from Sidoor.MotorEc, whose text is just "Ec".
            /// </summary>
            public const string EcString = "EcString";
            /// <summary>
            /// UserSelectorAccessoryChooser pairs by name with Values.UserSelectorAccessoryChooser,
            /// which lists six selector texts.
            /// </summary>
            public const string UserSelectorAccessoryChooser = "UserSelectorAccessoryChooser";
            public const string Published = "Published";
            /// <summary>
            /// The router keys come in Adsl and Shdsl variants here and in three mobile-network
            /// variants further down. Each variant is a separate key.
            /// </summary>
            public const string ScalanceMrouterAdsl = "ScalanceMrouterAdsl";
            public const string ScalanceMrouterShdsl = "ScalanceMrouterShdsl";
            /// <summary>
            /// SoftwareVersion and SoftwareNodes precede three software keys with German doc
            /// comments. All keep their names as texts.
            /// </summary>
            public const string SoftwareVersion = "SoftwareVersion";

            public const string SoftwareNodes = "SoftwareNodes";

            /// <summary>
            /// SW-Lieferart
            /// </summary>
            public const string SoftwareDeliveryType = "SoftwareDeliveryType";

            /// <summary>
            /// SW-ControllerCPU
            /// </summary>
            public const string SoftwareControllerCpu = "SoftwareControllerCpu";

            /// <summary>
            /// SW-UpgradeArt
            /// </summary>
            public const string SoftwareUpgradeType = "SoftwareUpgradeType";
            /// <summary>
            /// ScalanceMrouterGprsUmtsLte, ScalanceMrouterGprsUmts and ScalanceMrouterGprs overlap
            /// as prefixes, so a starts-with test on "ScalanceMrouterGprs" would match all three.
            /// Compare whole texts.
            /// </summary>
            public const string ScalanceMrouterGprsUmtsLte = "ScalanceMrouterGprsUmtsLte";
            /// <summary>
            /// BasedOnMlfb, NeedHeatsink, HighAvailability and DoesNotSupportPnPnCouplerOnX2 keep
            /// their names as texts.
            /// </summary>
            public const string BasedOnMlfb = "BasedOnMlfb";
            public const string NeedHeatsink = "NeedHeatsink";
            public const string HighAvailability = "HighAvailability";
            public const string DoesNotSupportPnPnCouplerOnX2 = "DoesNotSupportPnPnCouplerOnX2";
            public const string ScalanceMrouterGprsUmts = "ScalanceMrouterGprsUmts";
            public const string ScalanceMrouterGprs = "ScalanceMrouterGprs";
            /// <summary>
            /// The certification keys share the Certification prefix. CertificationDNVGL and
            /// CertificationNETClass2 contain upper-case runs, and CertificationCsaUI ends in
            /// upper-case UI.
            /// </summary>
            public const string CertificationAbs = "CertificationAbs";
            public const string CertificationDNVGL = "CertificationDNVGL";
            public const string CertificationFM = "CertificationFM";
            public const string CertificationNETClass2 = "CertificationNETClass2";
            public const string CertificationIECEx = "CertificationIECEx";
            public const string CertificationAtex = "CertificationAtex";
            public const string CertificationClass1Div2 = "CertificationClass1Div2";
            public const string CertificationCsaUI = "CertificationCsaUI";
            /// <summary>
            /// NeedKPlugForBraridexRemote relates by wording only to the KPlug and
            /// BraridexRemoteConnect group texts under Values.ArticleGroup.
            /// </summary>
            public const string NeedKPlugForBraridexRemote = "NeedKPlugForBraridexRemote";
            public const string InfraredLight = "InfraredLight";
            public const string InfraredFilter = "InfraredFilter";
            public const string HotSwapping = "HotSwapping";
            /// <summary>
            /// CPlugPort and KeyPlugPort are separate keys. Their texts do not follow the same
            /// pattern: one uses "CPlug" and the other spells out "KeyPlug".
            /// </summary>
            public const string CPlugPort = "CPlugPort";
            public const string KeyPlugPort = "KeyPlugPort";
            public const string VpnConnection = "VpnConnection";
            /// <summary>
            /// AdditionalCatalogInfo and CatalogTopItem are catalog-related keys.
            /// AdditionalCatalogInfo is distinct from the AdditionalInfo key.
            /// </summary>
            public const string AdditionalCatalogInfo = "AdditionalCatalogInfo";
            public const string CatalogTopItem = "CatalogTopItem";
            /// <summary>
            /// SelectivityRequiredCount and CurrentDistributionCount are count keys.
            /// MaxModuleCountPerCpu is distinct from MaxCountPerCpu and MaxModuleCountPerRack.
            /// </summary>
            public const string SelectivityRequiredCount = "SelectivityRequiredCount";
            public const string CurrentDistributionCount = "CurrentDistributionCount";
            public const string MaxModuleCountPerCpu = "MaxModuleCountPerCpu";
            /// <summary>
            /// The two BFOC port keys differ only by the Multi or Single suffix.
            /// </summary>
            public const string PortOpticalTypeBfocMulti = "PortOpticalTypeBfocMulti";
            public const string PortOpticalTypeBfocSingle = "PortOpticalTypeBfocSingle";
            /// <summary>
            /// The text starts with the digits "10", which a C# identifier cannot begin with, so
            /// the member name spells out "TenPack".
            /// </summary>
            public const string TenPackOptimizationMlfb = "10PackOptimizationMlfb";
            /// <summary>
            /// Output and input voltage come as min/max pairs. The integrated-supply pairs below
            /// split further by AC and DC.
            /// </summary>
            public const string OutputVoltageMin = "OutputVoltageMin";
            public const string OutputVoltageMax = "OutputVoltageMax";
            public const string InputVoltageMin = "InputVoltageMin";
            public const string InputVoltageMax = "InputVoltageMax";
            public const string IsForeignArticle = "IsForeignArticle";
            public const string Dc = "Dc";
            public const string OnePhaseAcDc = "OnePhaseAcDc";
            public const string OneTwoPhaseAc = "OneTwoPhaseAc";
            /// <summary>
            /// Four VoltageIntegratedSupply keys cover AC and DC, each with a Min and a Max. Their
            /// texts equal their names.
            /// </summary>
            public const string VoltageIntegratedSupplyAcMin = "VoltageIntegratedSupplyAcMin";
            public const string VoltageIntegratedSupplyAcMax = "VoltageIntegratedSupplyAcMax";
            public const string VoltageIntegratedSupplyDcMin = "VoltageIntegratedSupplyDcMin";
            public const string VoltageIntegratedSupplyDcMax = "VoltageIntegratedSupplyDcMax";
            /// <summary>
            /// DataConnectorType pairs by name with Values.DataConnectorType. LabelType pairs with
            /// Values.LabelType, whose texts carry a "LabelType." prefix.
            /// </summary>
            public const string DataConnectorType = "DataConnectorType";
            public const string LabelType = "LabelType";
            public const string LabelText = "LabelText";
            /// <summary>
            /// ProfinetSystemRedundancyS2, PCK and ContainedInCoinTable keep their names as texts.
            /// </summary>
            public const string ProfinetSystemRedundancyS2 = "ProfinetSystemRedundancyS2";
            public const string PCK = "PCK";
            public const string ContainedInCoinTable = "ContainedInCoinTable";
            /// <summary>
            /// MaximumEeoDuration uses the full word Maximum. ProductLabel and MultiFieldProtocol
            /// follow, and MultiFieldProtocol pairs by name with Values.MultiFieldProtocol.
            /// </summary>
            public const string MaximumEeoDuration = "MaximumEeoDuration";
            public const string ProductLabel = "ProductLabel";
            public const string MultiFieldProtocol = "MultiFieldProtocol";
            /// <summary>
            /// DontExportInArticleCatalog is a flag-style key. ReportingArticleCatalog under
            /// Values.ArticleGroup is a separate group text.
            /// </summary>
            public const string DontExportInArticleCatalog = "DontExportInArticleCatalog";
            /// <summary>
            /// BatteryCapacity, CurrentCharging and DcUsvConfigurationType keep their names as
            /// texts. The nested BatteryServiceLife struct holds further battery keys.
            /// </summary>
            public const string BatteryCapacity = "BatteryCapacity";
            public const string CurrentCharging = "CurrentCharging";
            public const string DcUsvConfigurationType = "DcUsvConfigurationType";
            /// <summary>
            /// ConnectionTechnology is a key text only. Values.ConnectionType, declared later,
            /// lists two German contact-style texts and does not share this name.
            /// </summary>
            public const string ConnectionTechnology = "ConnectionTechnology";

            /// <summary>
            /// Zugewiesene Lastfeldervielfache
            /// </summary>
            public const string AssignedLoadFeeders = "AssignedLoadFeeders";
            /// <summary>
            /// InfeedSide pairs by name with Values.InfeedSide, whose texts are "Left" and "Right".
            /// </summary>
            public const string InfeedSide = "InfeedSide";

            /// <summary>
            /// BatteryServiceLife holds a base key and five numbered variants whose digits step by
            /// ten from 20 to 60. The digits are part of the texts, so a variant is found only by
            /// its exact text.
            /// </summary>
            public struct BatteryServiceLife
            {
                public const string ServiceLife = "ServiceLife";
                public const string ServiceLife20 = "ServiceLife20";
                public const string ServiceLife30 = "ServiceLife30";
                public const string ServiceLife40 = "ServiceLife40";
                public const string ServiceLife50 = "ServiceLife50";
                public const string ServiceLife60 = "ServiceLife60";
            }

            /// <summary>
            /// The CpuSettings struct inside Keys holds property names. Values.CpuSettings is a
            /// different struct with the same name that holds the texts "PROFIBUS" and "PROFINET",
            /// so code must qualify which one it means.
            /// </summary>
            public struct CpuSettings
            {
                public const string DataMemory = "DataMemory";

                /// <summary>
                /// Länge von Programmspeicher
                /// </summary>
                public const string DataMemoryProgram = "DataMemoryProgram";

                /// <summary>
                /// Ausführungszeit für Bitoperation
                /// </summary>
                public const string ProcessTimeBitOperation = "ProcessTimeBitOperation";

                /// <summary>
                /// Ausführungszeit für Wortoperation
                /// </summary>
                public const string ProcessTimeWordOperation = "ProcessTimeWordOperation";

                // S7-200
                public const string InterfaceType1 = "InterfaceType1";
                /// <summary>
                /// InterfaceType1 and InterfaceType2 are numbered keys. No third interface key
                /// exists here.
                /// </summary>
                public const string InterfaceType2 = "InterfaceType2";
            }

            /// <summary>
            /// IwlanCertifications holds two certification keys kept apart from the Certification
            /// keys above.
            /// </summary>
            public struct IwlanCertifications
            {
                public const string CertificationTrain = "CertificationTrain";
                public const string CertificationEn45545 = "CertificationEn45545";
            }

            /// <summary>
            /// Sidoor groups door-drive keys. MotorEc is stored as the two-letter text "Ec", which
            /// is much shorter than its member name.
            /// </summary>
            public struct Sidoor
            {
                public const string MaxDoorWeight = "MaxDoorWeight";
                public const string MinDoorWeight = "MinDoorWeight";
                public const string BasicType = "BasicType";
                public const string MotorEc = "Ec";
                public const string MandatoryAccessory = "MandatoryAccessory";
                public const string RecommendedPowerSupplies = "RecommendedPowerSupplies";
                /// <summary>
                /// RecommendPsuForMinMotorDoorWeight is a separate key from
                /// RecommendedPowerSupplies. MinDoorWeight and MaxDoorWeight appear above as their
                /// own pair.
                /// </summary>
                public const string RecommendPsuForMinMotorDoorWeight = "RecommendPsuForMinMotorDoorWeight";
            }

            /// <summary>
            /// SlotProperties holds four slot key texts. PortName and PortNames differ only by a
            /// trailing s, so a prefix match on "PortName" catches both.
            /// </summary>
            public struct SlotProperties
            {
                public const string IsCombo = "IsCombo";
                public const string PortPrefix = "PortPrefix";
                public const string PortName = "PortName";
                public const string PortNames = "PortNames";
            }
        }

        /// <summary>
        /// Values holds texts rather than keys. Most nested structs list the allowed texts of one
        /// property, and many share their name with a key under Keys.
        /// </summary>
        public struct Values
        {
            /// <summary>
            /// ArticleGroup lists group texts. Several members are aliases carrying the same text
            /// as another member, and a few static iterators gather texts into sets used by
            /// IsAnalogModule and IsDigitalModule.
            /// </summary>
            public struct ArticleGroup
            {
                public const string Controller = "Controller";
                public const string NetworkTransition = "NetworkTransition";
                public const string PnPnCoupler = "PnPnCoupler";
                /// <summary>
                /// Et200AlModules is stored as "ET200ALModule", upper case and singular, so the
                /// member name does not give the text.
                /// </summary>
                public const string Et200AlModules = "ET200ALModule";
                public const string CompensationTypeRdt = "CompensationTypeRDT";
                /// <summary>
                /// IO-Link-RFID
                /// </summary>
                public const string IoLinkReaderV1X1 = "IoLinkReaderV1.1";
                /// <summary>
                /// EnergySuiteArticles, DalrilinCompactStarter, Xr524 and L3 keep their names as
                /// texts, except Xr524, which is stored upper case as "XR524".
                /// </summary>
                public const string EnergySuiteArticles = "EnergySuiteArticles";
                public const string DalrilinCompactStarter = "DalrilinCompactStarter";
                public const string Xr524 = "XR524";
                public const string L3 = "L3";
                public const string Et200SpCp = "Et200SpCp";
                /// <summary>
                /// Im150Cm and Im120Cm end their texts in lower-case "cm", for example "Im150cm".
                /// </summary>
                public const string Im150Cm = "Im150cm";
                public const string Im120Cm = "Im120cm";
                public const string Antenna = "Antenna";
                public const string RCoaxAntenna = "RCoaxAntenna";
                public const string AdditionalMounting = "AdditionalMounting";
                /// <summary>
                /// CPlug and KPlug are short group texts. Keys.CanUseCPlug and
                /// NeedKPlugForBraridexRemote are different strings.
                /// </summary>
                public const string CPlug = "CPlug";
                public const string KPlug = "KPlug";
                public const string Ipc = "Ipc";
                /// <summary>
                /// Signalboard has the same text as SB, declared further down, so either constant
                /// matches the same group.
                /// </summary>
                public const string Signalboard = "Signalboard";
                public const string InputOutputHcs = "InputOutputHcs";
                public const string EmergencyStopSwitch = "EmergencyStopSwitch";
                public const string KpModule = "KpModule";
                public const string KeyOperatedSwitch = "KeyOperatedSwitch";
                public const string SelectorSwitch = "SelectorSwitch";
                /// <summary>
                /// Leistungsausgabemodule im Nieder- und Mittelspannungsbereich
                /// </summary>
                public const string PowerOutputModuleMidrange = "PowerOutputModuleMidrange";
                /// <summary>
                /// ColorSelectable, ControlElement and ControlElementsAccessory keep their names as
                /// texts. Keys.ControlElementsDependenceSlotIndex is a separate key.
                /// </summary>
                public const string ColorSelectable = "ColorSelectable";
                public const string ControlElement = "ControlElement";
                public const string ControlElementsAccessory = "ControlElementsAccessory";
                /// <summary>
                /// Leistungsausgabemodule im Niederspannungsbereich
                /// </summary>
                public const string PowerOutputModuleLowend = "PowerOutputModuleLowend";
                /// <summary>
                /// Leistungsausgabemodule im Hochspannungsbereich
                /// </summary>
                public const string PowerOutputModuleHighend = "PowerOutputModuleHighend";
                /// <summary>
                /// Usa, Software and PLCSIM are plain group texts. PLCSIM is stored fully upper
                /// case, matching its member name.
                /// </summary>
                public const string Usa = "Usa";
                public const string Software = "Software";
                public const string PLCSIM = "PLCSIM";
                /// <summary>
                /// CAN
                /// </summary>
                public const string CanOpen = "CANOpen";
                /// <summary>
                /// ProfinetInterface and ProfibusInterface are group texts distinct from the plain
                /// Profinet and Profibus texts further down.
                /// </summary>
                public const string ProfinetInterface = "ProfinetInterface";
                public const string ProfibusInterface = "ProfibusInterface";
                /// <summary>
                /// CMforMaxCount keeps a lower-case "for" inside the text.
                /// </summary>
                public const string CMforMaxCount = "CMforMaxCount";
                public const string IoLink = "IoLink";
                /// <summary>
                /// BaSend is stored with a hyphen as "BA-Send", so its text is not a valid
                /// identifier and differs from the member name.
                /// </summary>
                public const string BaSend = "BA-Send";
                /// <summary>
                /// High-Feature
                /// </summary>
                public const string HighFeature = "HighFeature";
                /// <summary>
                /// HIGH-Speed
                /// </summary>
                public const string ImHighSpeed = "ImHighSpeed";
                /// <summary>
                /// FrontConnectorIncluded, NotForActiveBackplaneBus and SoftwarePagages keep their
                /// names as texts, including the "Pagages" spelling.
                /// </summary>
                public const string FrontConnectorIncluded = "FrontConnectorIncluded";
                public const string NotForActiveBackplaneBus = "NotForActiveBackplaneBus";
                public const string SoftwarePagages = "SoftwarePagages";

                /// <summary>
                /// The EnergyMeter text comes in a general form and in 400V and 480V forms.
                /// BaseUnitForEnergyMeter and the selector texts in UserSelectorAccessoryChooser
                /// are separate strings.
                /// </summary>
                public const string EnergyMeter = "EnergyMeter";
                public const string EnergyMeter400V = "EnergyMeter400V";
                public const string EnergyMeter480V = "EnergyMeter480V";
                
                /// <summary>
                /// Direct is stored as all-lower-case "direct", unlike the capitalized texts around
                /// it, so a case-sensitive match against "Direct" fails.
                /// </summary>
                public const string Direct = "direct";

                /// <summary>
                /// EmbeddedControllerEc31 is stored with upper-case "EC31". EmbeddedController,
                /// declared two lines below, is a distinct shorter text, and a starts-with test on
                /// it would also match this one.
                /// </summary>
                public const string EmbeddedControllerEc31 = "EmbeddedControllerEC31";
                /// <summary>
                /// Sil2 here has the same text as FailsafeType.Sil2 under Values, so the two
                /// constants are interchangeable in a comparison.
                /// </summary>
                public const string Sil2 = "Sil2";
                public const string Fkit = "Fkit";
                public const string EmbeddedController = "EmbeddedController";
                /// <summary>
                /// EmPci104 and EmPc differ in casing: EmPc is stored as "EmPC".
                /// </summary>
                public const string EmPci104 = "EmPci104";
                public const string EmPc = "EmPC";
                public const string ExpansionModule = "ExpansionModule";
                public const string ExplosionPartition = "ExplosionPartition";
                public const string DistanceModule = "DistanceModule";
                public const string BrakeControl = "BrakeControl";
                public const string FrequencyConverterFailsafe = "FrequencyConverterFailsafe";
                /// <summary>
                /// PowermodulePmdFX1 is one of several Powermodule texts. The Pmd and Pme variants
                /// further down are distinct strings sharing the Powermodule prefix.
                /// </summary>
                public const string PowermodulePmdFX1 = "PowermodulePmdFX1";
                public const string Standard = "Standard";
                /// <summary>
                /// Interfacmodule151HighFeature and Interfacmodule151Standard keep the
                /// "Interfacmodule" spelling without the second e, unlike Interfacemodule151PnCpu
                /// and InterfacemoduleCompact.
                /// </summary>
                public const string Interfacmodule151HighFeature = "Interfacmodule151HighFeature";

                /// <summary>
                /// SW-ControllerCPU
                /// </summary>
                public const string SoftwareController = "SoftwareController";
                public const string Interfacmodule151Standard = "Interfacmodule151Standard";
                /// <summary>
                /// PowerSupply has the same text as PS, declared further down, so the two constants
                /// match the same group.
                /// </summary>
                public const string PowerSupply = "PowerSupply";
                public const string RemoteTerminalUnit = "RemoteTerminalUnit";
                public const string PpSwitching = "PpSwitching";
                /// <summary>
                /// CNC-Software
                /// </summary>
                public const string CncSoftware = "CncSoftware";
                public const string LoadingStation = "LoadingStation";
                public const string Logo8 = "Logo8";
                public const string LogoCmr = "LogoCmr";
                public const string LogoKnx = "LogoKnx";
                public const string StarterKit = "StarterKit";
                /// <summary>
                /// PowerModule24V, Powermodule24V48Vdc and Powermodule24V48Vdc230Vac differ in the
                /// casing of "Module", so case-sensitive comparison treats them as unrelated texts.
                /// </summary>
                public const string PowerModule24V = "PowerModule24V";
                public const string Powermodule24V48Vdc = "Powermodule24V48Vdc";
                public const string PowerOverEthernet = "PowerOverEthernet";
                public const string Powermodule24V48Vdc230Vac = "Powermodule24V48Vdc230Vac";
                /// <summary>
                /// SoftStarter and InterfacemoduleCompact keep their names as texts.
                /// </summary>
                public const string SoftStarter = "SoftStarter";
                public const string InterfacemoduleCompact = "InterfacemoduleCompact";
                /// <summary>
                /// TMPmdF1_2 keeps an underscore between its digits in the text.
                /// </summary>
                public const string TMPmdF1_2 = "TMPmdF1_2";
                public const string SerialInterface = "SerialInterface";
                public const string Interfacmodule151Fo = "Interfacmodule151Fo";
                public const string Interfacemodule151PnFCpu = "Interfacemodule151PnFCpu";
                public const string Interfacemodule151PnCpu = "Interfacemodule151PnCpu";
                public const string InterfacemoduleNoFailsafe = "InterfacemoduleNoFailsafe";
                /// <summary>
                /// InternalAndExternalCurrentCombined is a group text equal to its name.
                /// </summary>
                public const string InternalAndExternalCurrentCombined = "InternalAndExternalCurrentCombined";

                /// <summary>
                /// Fuehrt zu einem Zusatzbus
                /// </summary>
                public const string NeedsDistancemodule = "NeedsDistancemodule";

                /// <summary>
                /// Zusatzklemme
                /// </summary>
                public const string AdditionalTerminal = "AdditionalTerminal";
                /// <summary>
                /// PS is an alias of PowerSupply: both hold "PowerSupply".
                /// </summary>
                public const string PS = "PowerSupply";
                /// <summary>
                /// RedundancyModule is a group text. SitopRedundanceModule under Keys is a property
                /// name with a different spelling.
                /// </summary>
                public const string RedundancyModule = "RedundancyModule";
                public const string SelectivityModule = "SelectivityModule";
                /// <summary>
                /// The selectivity texts use an underscore before the channel kind, for example
                /// "SelectivityModule_SumChannel". The SelectivityModules iterator yields just
                /// these two, not the plain SelectivityModule text.
                /// </summary>
                public const string SelectivityModuleSingleChannel = "SelectivityModule_SingleChannel";
                public const string SelectivityModuleSumChannel = "SelectivityModule_SumChannel";
                /// <summary>
                /// DalrilinActContactModule keeps its name as text, while DalrilinActActuator is
                /// stored under a different word, so only the constant gives its text.
                /// </summary>
                public const string DalrilinActContactModule = "DalrilinActContactModule";
                public const string DalrilinActActuator = "EasySelectorActuator";
                public const string PowerSupply230V = "PowerSupply230V";
                /// <summary>
                /// Rack has the same text as PR, declared further down. RackAdvanced and the
                /// rack-size texts are distinct strings.
                /// </summary>
                public const string Rack = "Rack";
                public const string RackAdvanced = "RackAdvanced";
                /// <summary>
                /// CableSynchModule and SynchModule share a suffix, so a suffix test on
                /// "SynchModule" matches both.
                /// </summary>
                public const string CableSynchModule = "CableSynchModule";
                public const string Switch = "Switch";
                public const string SynchModule = "SynchModule";
                /// <summary>
                /// Cp340 is stored upper case as "CP340", while Cp3425 further down is "Cp342_5".
                /// </summary>
                public const string Cp340 = "CP340";
                /// <summary>
                /// Im1532 and Im1531 are plain group texts. Their digits are part of the text.
                /// </summary>
                public const string Im1532 = "Im1532";

                /// <summary>
                /// Busmodul
                /// </summary>
                public const string BusModule = "BusModule";

                /// <summary>
                /// Busadapter
                /// </summary>
                public const string BusAdapter = "BusAdapter";

                /// <summary>
                /// DigitalInput326Ex is a distinct text. Its "DigitalInput" prefix equals the DI
                /// text, so a starts-with test on DI would also catch it.
                /// </summary>
                public const string DigitalInput326Ex = "DigitalInput326Ex";

                /// <summary>
                /// Modul ohne Strom und Spannungsversorgung
                /// </summary>
                public const string CableCell = "CableCell";
                /// <summary>
                /// Im1531 is declared apart from Im1532 but follows the same pattern.
                /// </summary>
                public const string Im1531 = "Im1531";

                /// <summary>
                /// Redundanzbausatz
                /// </summary>
                public const string RedundantBundle = "RedundantBundle";

                /// <summary>
                /// Basic Interfacemodul
                /// </summary>
                public const string ImBasic = "ImBasic";
                /// <summary>
                /// ImStandard and the two NotFor interface-module texts keep their names.
                /// NotForStandardInterfacemodule uses lower-case "module", unlike
                /// NotForBasicInterfaceModule.
                /// </summary>
                public const string ImStandard = "ImStandard";
                public const string NotForBasicInterfaceModule = "NotForBasicInterfaceModule";
                public const string NotForStandardInterfacemodule = "NotForStandardInterfacemodule";
                /// <summary>
                /// This text is identical to Keys.SeparatorModuleRequired. Whether a given string
                /// is a key or a group value depends only on where it is used.
                /// </summary>
                public const string SeparatorModuleRequired = "SeparatorModuleRequired";
                /// <summary>
                /// DummyModule is a plain group text.
                /// </summary>
                public const string DummyModule = "DummyModule";

                /// <summary>
                /// PowermoduleMotorstarter and PowermodulePmeFpp keep their names as texts.
                /// ElectronicModuleFailsafe differs from the ElectronicModule text only by its
                /// suffix.
                /// </summary>
                public const string PowermoduleMotorstarter = "PowermoduleMotorstarter";
                public const string PowermodulePmeFpp = "PowermodulePmeFpp";
                public const string ElectronicModuleFailsafe = "ElectronicModuleFailsafe";
                public const string DpMasterInterface = "DpMasterInterface";
                /// <summary>
                /// Profibus and DeviceNet are group texts. Profibus here is "Profibus", while
                /// Values.CpuSettings.Profibus is "PROFIBUS", so the two never compare equal with
                /// ==.
                /// </summary>
                public const string Profibus = "Profibus";
                public const string DeviceNet = "DeviceNet";

                /// <summary>
                /// PROFIBUS, dvNET, etNET(Profinet)
                /// </summary>
                public const string AvailableForDeviceNet = "AvailableForDeviceNet";
                /// <summary>
                /// EthernetIp and AvailableForEthernetIp are group texts.
                /// MultiFieldProtocol.Ethernet is "Ethernet/IP", a different string.
                /// </summary>
                public const string EthernetIp = "EthernetIp";

                /// <summary>
                /// PROFIBUS, dvNET, etNET(Profinet)
                /// </summary>
                public const string AvailableForEthernetIp = "AvailableForEthernetIp";
                /// <summary>
                /// PowermodulePmeFpm pairs in wording with PowermodulePmeFpp above, but the texts
                /// differ in their last letter.
                /// </summary>
                public const string PowermodulePmeFpm = "PowermodulePmeFpm";

                /// <summary>
                /// ContactMultiplier
                /// </summary>
                public const string ContactMultiplier = "ContactMultiplier";

                /// <summary>
                /// PowermoduleConnectionPmx, PowermodulePmdF3, PowermodulePmdF5 and FunctionModule
                /// keep their names as texts. FunctionModule is also a member of the DigitalModules
                /// set.
                /// </summary>
                public const string PowermoduleConnectionPmx = "PowermoduleConnectionPmx";
                public const string PowermodulePmdF3 = "PowermodulePmdF3";
                public const string PowermodulePmdF5 = "PowermodulePmdF5";
                public const string FunctionModule = "FunctionModule";
                /// <summary>
                /// PMEF Module
                /// </summary>
                public const string AvailableForPmeF = "AvailableForPmeF";
                /// <summary>
                /// The PowermodulePmdF texts come as F1 to F5 plus a Profisafe variant. F1, F2 and
                /// F4 are declared here, and F3 and F5 are declared above.
                /// </summary>
                public const string PowermodulePmdFprofisafe = "PowermodulePmdFprofisafe";
                public const string PowermodulePmdF2 = "PowermodulePmdF2";
                public const string PowermodulePmdF1 = "PowermodulePmdF1";
                public const string PowermodulePmdF4 = "PowermodulePmdF4";
                /// <summary>
                /// PowermoduleElectronicRo keeps its name as text. It is distinct from
                /// PowermoduleElectronic and PME, which both hold "PowermoduleElectronic".
                /// </summary>
                public const string PowermoduleElectronicRo = "PowermoduleElectronicRo";
                /// <summary>
                /// Profinet equals Keys.ProfiNet and NetworkInterfaceType.Profinet in text, but
                /// differs in case from CpuSettings.Profinet and MultiFieldProtocol.Profinet, which
                /// are "PROFINET".
                /// </summary>
                public const string Profinet = "Profinet";
                /// <summary>
                /// ScalanceSc600 carries the same text as ScalanceS600 further down, so both
                /// constants match the same group.
                /// </summary>
                public const string ScalanceSc600 = "ScalanceS600";
                public const string ScalanceSc = "ScalanceSc";
                /// <summary>
                /// PseudoArticle, Infeed and NoInfeed keep their names as texts. Infeed is a prefix
                /// of InfeedSystemMain and similar texts, so compare whole strings.
                /// </summary>
                public const string PseudoArticle = "PseudoArticle";
                public const string Infeed = "Infeed";
                public const string NoInfeed = "NoInfeed";
                /// <summary>
                /// FunctionExtender, PoePortExtender and ClockSynchronousOnlyIm are plain group
                /// texts.
                /// </summary>
                public const string FunctionExtender = "FunctionExtender";
                public const string PoePortExtender = "PoePortExtender";
                public const string ClockSynchronousOnlyIm = "ClockSynchronousOnlyIm";
                public const string ActiveBackplaneBus = "ActiveBackplaneBus";
                public const string AdaptingCable = "AdaptingCable";
                public const string AdjustableAddressSpace = "AdjustableAddressSpace";
                /// <summary>
                /// AI, AIO and AO are short aliases whose texts are the full words, for example AI
                /// is "AnalogInput". The AnalogModules set yields exactly these three texts.
                /// </summary>
                public const string AI = "AnalogInput";
                public const string AIO = "AnalogInputOutput";
                public const string AO = "AnalogOutput";
                /// <summary>
                /// Accessory here is the group text "Accessory", which equals
                /// ArticleTypes.AccessoryType but not ArticleTypes.Accessory, whose text is "A".
                /// </summary>
                public const string Accessory = "Accessory";
                /// <summary>
                /// AsiMaster, AsiModule and AsInterface are three distinct texts despite the
                /// similar words.
                /// </summary>
                public const string AsiMaster = "AsiMaster";
                public const string AsiModule = "AsiModule";
                public const string AsInterface = "AsInterface";
                public const string AvailableForIm1513PNHighSpeed = "AvailableForIm1513PNHighSpeed";
                /// <summary>
                /// BA equals BusAdapter and BU equals BaseUnit in text. Either alias can be used
                /// wherever the longer constant is.
                /// </summary>
                public const string BA = "BusAdapter";
                public const string BU = "BaseUnit";
                public const string BaseUnitCover = "BaseUnitCover";
                public const string BridgePlug = "BridgePlug";
                /// <summary>
                /// CCL is stored as "ColorCodeLabel". CM1542_5 keeps its underscore.
                /// </summary>
                public const string CCL = "ColorCodeLabel";
                public const string CM1542_5 = "CM1542_5";
                /// <summary>
                /// CommunicationProcessor is a group text. Keys.CommunicationProcessorWireless is a
                /// property name, not a value of it.
                /// </summary>
                public const string CommunicationProcessor = "CommunicationProcessor";

                /// <summary>
                /// abstract field to control article combination only
                /// </summary>
                public const string NotWithS7500FControllerCompatible = "NotWithS7500FControllerCompatible";

                /// <summary>
                /// Signale an diagnose Umsetzer (SCALANCE X204 bis X208, Production Line Switch KV und LV, SCALANCE Media Modules) ohne AC-Kabel
                /// </summary>
                public const string ScalanceWithoutAcCable = "ScalanceWithoutAcCable";

                /// <summary>
                /// abstract field to control article combination only
                /// </summary>
                public const string NotWithS712001500ControllerCompatible = "NotWithS712001500ControllerCompatible";

                /// <summary>
                /// Anschlussklemme
                /// </summary>
                public const string ConnectionBox = "ConnectionBox";
                /// <summary>
                /// ConnectionBoxPlus extends the ConnectionBox text, so a starts-with test on
                /// "ConnectionBox" matches both.
                /// </summary>
                public const string ConnectionBoxPlus = "ConnectionBoxPlus";
                public const string ConnectionModule = "ConnectionModule";
                public const string CountModule = "CountModule";

                /// <summary>
                /// Controller module
                /// </summary>
                public const string CPU = "Cpu";
                /// <summary>
                /// Interface module with controller functions
                /// </summary>
                public const string ImWithCpu = "ImWithCpu";
                /// <summary>
                /// CpuTechnology and NoMotion keep their names as texts. The CPU constant above is
                /// stored as "Cpu", a prefix of CpuTechnology, CpuCompact and the Cpu121x texts.
                /// </summary>
                public const string CpuTechnology = "CpuTechnology";
                public const string NoMotion = "NoMotion";

                /// <summary>
                /// Open Controller
                /// </summary>
                public const string OpenController = "OpenController";

                /// <summary>
                /// CPU 1211C (without addtional articles)
                /// </summary>
                public const string Cpu1211C = "Cpu1211C";

                /// <summary>
                /// CPU 1212C (without addtional articles)
                /// </summary>
                public const string Cpu1212C = "Cpu1212C";

                /// <summary>
                /// CPU 1214C (without addtional articles)
                /// </summary>
                public const string Cpu1214C = "Cpu1214C";

                /// <summary>
                /// CPU 1215C (without addtional articles)
                /// </summary>
                public const string Cpu1215C = "Cpu1215C";

                /// <summary>
                /// Entwicklungskit
                /// </summary>
                public const string CpuOpenDevelopmentKit = "CpuOpenDevelopmentKit";
                /// <summary>
                /// DataDecouplingModule is a plain group text.
                /// </summary>
                public const string DataDecouplingModule = "DataDecouplingModule";

                /// <summary>
                /// Derating
                /// </summary>
                public const string Derating = "Derating";

                /// <summary>
                /// Derating: 4 Channel
                /// </summary>
                public const string Derating4Channel = "Derating4Channel";

                /// <summary>
                /// Derating: 2 Channel
                /// </summary>
                public const string Derating2Channel = "Derating2Channel";
                /// <summary>
                /// DI and DIO are aliases with the full texts "DigitalInput" and
                /// "DigitalInputOutput". Both belong to DigitalModules, InputOutputModules,
                /// InputModules and SignalInputModules.
                /// </summary>
                public const string DI = "DigitalInput";
                public const string DIO = "DigitalInputOutput";
                /// <summary>
                /// DirectStarter, DisconnectionModule, ElectronicMotorStarter and EtConnectionM8
                /// keep their names as texts. DirectStarter is distinct from the lower-case Direct
                /// text.
                /// </summary>
                public const string DirectStarter = "DirectStarter";
                public const string DisconnectionModule = "DisconnectionModule";
                public const string ElectronicMotorStarter = "ElectronicMotorStarter";
                public const string EtConnectionM8 = "EtConnectionM8";
                public const string ExtenderModule = "ExtenderModule";
                /// <summary>
                /// RacksOrientationVertical and ExtensionCable are plain group texts.
                /// </summary>
                public const string RacksOrientationVertical = "RacksOrientationVertical";
                public const string ExtensionCable = "ExtensionCable";

                /// <summary>
                /// Failsafe, ModbusRtu and the front-connector texts keep their names.
                /// FrontConnectorWithCable and FrontConnectorPushIn extend the FrontConnector text
                /// declared further down.
                /// </summary>
                public const string Failsafe = "Failsafe";
                public const string ModbusRtu = "ModbusRtu";
                public const string FrontConnectorWithCable = "FrontConnectorWithCable";
                public const string FrontConnectorPushIn = "FrontConnectorPushIn";
                public const string FrontplugModule = "FrontplugModule";
                /// <summary>
                /// The cable texts from here are distinct strings. ReaderToCommunicationModuleCable
                /// contains CommunicationModule, so a substring test would catch it.
                /// </summary>
                public const string CommunicationCable = "CommunicationCable";
                public const string ReaderToCommunicationModuleCable = "ReaderToCommunicationModuleCable";
                public const string ExternalLightCable = "ExternalLightCable";

                /// <summary>
                /// Abdeckkappe
                /// </summary>
                public const string ExternalLightHolder = "ExternalLightHolder";
                public const string CommunicationCableAccessory = "CommunicationCableAccessory";
                /// <summary>
                /// RFID
                /// </summary>
                public const string CommunicationModule = "CommunicationModule";
                /// <summary>
                /// The CommunicationModule variants add a model suffix to the CommunicationModule
                /// text, which the IoModules set yields in its plain form only.
                /// </summary>
                public const string CommunicationModuleRf120C = "CommunicationModuleRf120C";
                public const string CommunicationModuleAsm456 = "CommunicationModuleAsm456";
                public const string CommunicationModuleAsm475 = "CommunicationModuleAsm475";
                public const string CommunicationModuleRF18XC = "CommunicationModuleRF18XC";
                public const string CommunicationPlug = "CommunicationPlug";
                public const string DiDoCable = "DiDoCable";
                public const string ExternalLight = "ExternalLight";
                /// <summary>
                /// Fan, FanRecommend and FanIncluded share the prefix "Fan", so compare whole
                /// texts.
                /// </summary>
                public const string Fan = "Fan";
                public const string FanRecommend = "FanRecommend";
                public const string FanIncluded = "FanIncluded";

                /// <summary>
                /// Harmonic Filter
                /// </summary>
                public const string Filter = "Filter";

                /// <summary>
                /// Frequenzumrichter
                /// </summary>
                public const string FrequencyConverter = "FrequencyConverter";
                /// <summary>
                /// FSwitch is stored as "Fswitch" with a lower-case s. It is in InputOutputModules,
                /// InputModules and OutputModules but not in the three Signal sets.
                /// </summary>
                public const string FSwitch = "Fswitch";
                /// <summary>
                /// HighlyAvailable is a group text. Keys.HighAvailability is a different property
                /// name.
                /// </summary>
                public const string HighlyAvailable = "HighlyAvailable";

                /// <summary>
                /// Gehäuse
                /// </summary>
                public const string Housing = "Housing";
                /// <summary>
                /// SensorCable and SensorPlug are plain group texts. The Accessory variant,
                /// declared between them, extends the SensorCable text.
                /// </summary>
                public const string SensorCable = "SensorCable";

                /// <summary>
                /// AS-I Flexkabel
                /// </summary>
                public const string SensorCableAccessory = "SensorCableAccessory";
                public const string SensorPlug = "SensorPlug";
                /// <summary>
                /// HybridCable, HybridCableAccessory and HybridPlug share the prefix "Hybrid".
                /// </summary>
                public const string HybridCable = "HybridCable";

                /// <summary>
                /// ECOFAST Flexkabel
                /// </summary>
                public const string HybridCableAccessory = "HybridCableAccessory";
                public const string HybridPlug = "HybridPlug";
                /// <summary>
                /// InternalLight, WithInfeed500V, IdentAccessory and IgnoredInMlfbConverter keep
                /// their names as texts.
                /// </summary>
                public const string InternalLight = "InternalLight";
                public const string WithInfeed500V = "WithInfeed500V";
                public const string IdentAccessory = "IdentAccessory";
                public const string IgnoredInMlfbConverter = "IgnoredInMlfbConverter";
                /// <summary>
                /// DO is an alias with the full text "DigitalOutput". DigitalOutputRelay extends
                /// that text, so a starts-with test on DO also catches it.
                /// </summary>
                public const string DO = "DigitalOutput";
                public const string DigitalOutputRelay = "DigitalOutputRelay";
                /// <summary>
                /// ElectronicModule is one of the six extra texts the IoModules set yields after
                /// the digital and analog texts.
                /// </summary>
                public const string ElectronicModule = "ElectronicModule";
                /// <summary>
                /// IM is stored as "Interfacemodule", the same text as the Interfacemodule constant
                /// declared further down.
                /// </summary>
                public const string IM = "Interfacemodule";
                /// <summary>
                /// IoLinkMaster, Label and Lens keep their names as texts. Lens is a prefix of
                /// LensAccessory and LensCover.
                /// </summary>
                public const string IoLinkMaster = "IoLinkMaster";
                public const string Label = "Label";
                public const string Lens = "Lens";
                /// <summary>
                /// LS is stored as "Labelstrip". LensAccessory and LensCover follow.
                /// </summary>
                public const string LS = "Labelstrip";
                public const string LensAccessory = "LensAccessory";
                public const string LensCover = "LensCover";
                /// <summary>
                /// MachineControlPanel and MobileCodeReader are plain group texts.
                /// </summary>
                public const string MachineControlPanel = "MachineControlPanel";
                public const string MobileCodeReader = "MobileCodeReader";
                /// <summary>
                /// MotorStarter is in the IoModules set. MotorStarterBaseUnit extends its text but
                /// is not in any set.
                /// </summary>
                public const string MotorStarter = "MotorStarter";
                public const string MotorStarterBaseUnit = "MotorStarterBaseUnit";

                /// <summary>
                /// Montagezubehör
                /// </summary>
                public const string MountingAccessory = "MountingAccessory";
                /// <summary>
                /// PatGenius is a plain group text, like TextGenius and VeriGenius further down.
                /// </summary>
                public const string PatGenius = "PatGenius";

                /// <summary>
                /// Power module electronic
                /// </summary>
                public const string PME = "PowermoduleElectronic";
                /// <summary>
                /// PdmSoftware is a plain group text.
                /// </summary>
                public const string PdmSoftware = "PdmSoftware";

                /// <summary>
                /// Power Kabel M8 4-polig
                /// </summary>
                public const string PowerCableM8 = "PowerCableM8";

                /// <summary>
                /// Ident-Zububehör (Vorkonfektioniert)
                /// </summary>
                public const string PreconfiguredIdentAccessory = "PreconfiguredIdentAccessory";

                /// <summary>
                /// Bevorzugtes Verpackungsformat
                /// </summary>
                public const string PreferredPackagingUnit = "PreferredPackagingUnit";
                /// <summary>
                /// Rfid is a plain group text.
                /// </summary>
                public const string Rfid = "Rfid";

                /// <summary>
                /// Physikeinheit
                /// </summary>
                public const string PhysicsProcessingUnit = "PhysicsProcessingUnit";

                /// <summary>
                /// Machinensteuereinheit
                /// </summary>
                public const string MachineControlUnit = "MachineControlUnit";
                /// <summary>
                /// Plug and its M12 and subminiature variants share the "Plug" prefix.
                /// PluggableAccessory also starts with "Plug", so compare whole texts.
                /// </summary>
                public const string Plug = "Plug";
                public const string Plug8PinM12Male = "Plug8PinM12Male";
                public const string Plug9PinSubminDm = "Plug9PinSubminDm";
                public const string PluggableAccessory = "PluggableAccessory";
                /// <summary>
                /// PotModule, PowerCable and PowerCableAccessory keep their names as texts.
                /// </summary>
                public const string PotModule = "PotModule";
                public const string PowerCable = "PowerCable";
                public const string PowerCableAccessory = "PowerCableAccessory";
                /// <summary>
                /// Powermodule is one of the extra texts yielded by IoModules. It is a prefix of
                /// many other group texts, such as PowermodulePmdF1.
                /// </summary>
                public const string Powermodule = "Powermodule";
                /// <summary>
                /// PowermoduleElectronic has the same text as the PME alias above, and
                /// PowermoduleOut differs only in its last word.
                /// </summary>
                public const string PowermoduleElectronic = "PowermoduleElectronic";
                public const string PowermoduleOut = "PowermoduleOut";
                /// <summary>
                /// PowerPlug is a plain group text.
                /// </summary>
                public const string PowerPlug = "PowerPlug";

                /// <summary>
                /// Power Output mdouel
                /// </summary>
                public const string PowerOutputModule = "PowerOutputModule";
                /// <summary>
                /// PR is an alias of Rack: both hold "Rack".
                /// </summary>
                public const string PR = "Rack";
                /// <summary>
                /// HandheldReader
                /// </summary>
                public const string HandheldReader = "HandheldReader";
                /// <summary>
                /// RFID
                /// </summary>
                public const string Reader = "Reader";
                /// <summary>
                /// The reader texts add a model suffix to "Reader". ReaderSideAssembledCable also
                /// starts with "Reader", so a starts-with test would catch cables too.
                /// </summary>
                public const string ReaderRf610 = "ReaderRf610";
                public const string ReaderRf615 = "ReaderRf615";
                public const string ReaderRf680 = "ReaderRf680";
                public const string ReaderRf685 = "ReaderRf685";
                public const string ReaderMv420 = "ReaderMv420";
                public const string ReaderMv440 = "ReaderMv440";
                public const string ReaderMv500 = "ReaderMv500";
                public const string ReaderRf200 = "ReaderRf200";
                public const string ReaderRf210M = "ReaderRf210M";
                public const string ReaderRf300 = "ReaderRf300";
                public const string ReaderRf600 = "ReaderRf600";
                public const string ReaderRf1000 = "ReaderRf1000";
                public const string ReaderSideAssembledCable = "ReaderSideAssembledCable";
                /// <summary>
                /// RepairSwitch and RepairSwitchSaftyLocal share a prefix, and the second keeps the
                /// "Safty" spelling.
                /// </summary>
                public const string RepairSwitch = "RepairSwitch";
                public const string RepairSwitchSaftyLocal = "RepairSwitchSaftyLocal";
                /// <summary>
                /// RO is stored as "RelayOutputModule". Rs485Coupler and ReverseStarter keep their
                /// names as texts.
                /// </summary>
                public const string RO = "RelayOutputModule";
                public const string Rs485Coupler = "Rs485Coupler";
                public const string ReverseStarter = "ReverseStarter";
                /// <summary>
                /// SB is an alias of Signalboard: both hold "Signalboard".
                /// </summary>
                public const string SB = "Signalboard";
                /// <summary>
                /// BatteryBoard keeps its name, while CommunicationBoard is stored with a
                /// lower-case b as "Communicationboard".
                /// </summary>
                public const string BatteryBoard = "BatteryBoard";
                public const string CommunicationBoard = "Communicationboard";
                /// <summary>
                /// ScalanceW, ScalanceM and ScalanceS are short texts that prefix longer ones such
                /// as ScalanceS600 and ScalanceWithoutAcCable, so compare whole texts.
                /// </summary>
                public const string ScalanceW = "ScalanceW";
                public const string ScalanceM = "ScalanceM";
                public const string ScalanceS = "ScalanceS";
                /// <summary>
                /// Modem is a plain group text.
                /// </summary>
                public const string Modem = "Modem";
                /// <summary>
                /// ScalanceS600 has the same text as ScalanceSc600, declared earlier.
                /// </summary>
                public const string ScalanceS600 = "ScalanceS600";
                /// <summary>
                /// The ScalanceW7xx texts are stored upper case with an underscore, for example
                /// "SCALANCE_W720", unlike the mixed-case ScalanceW text.
                /// </summary>
                public const string ScalanceW720 = "SCALANCE_W720";
                public const string ScalanceW730 = "SCALANCE_W730";
                public const string ScalanceW740 = "SCALANCE_W740";
                public const string ScalanceW760 = "SCALANCE_W760";
                public const string ScalanceW770 = "SCALANCE_W770";
                public const string ScalanceW780 = "SCALANCE_W780";
                public const string ScalanceW1788 = "SCALANCE_W1788";
                /// <summary>
                /// ScalanceW786 holds the same combined text as W786Rj45W786Sfp, declared further
                /// down, so both match the same group.
                /// </summary>
                public const string ScalanceW786 = "SCALANCE_W786RJ45_W786SFP";
                /// <summary>
                /// SinamicLicense, SlotCover and SpecialLensAccessory keep their names as texts.
                /// </summary>
                public const string SinamicLicense = "SinamicLicense";
                public const string SlotCover = "SlotCover";
                public const string SpecialLensAccessory = "SpecialLensAccessory";
                /// <summary>
                /// StandaloneModule and the two Supports texts are plain group texts.
                /// SupportsPmeFInfeed relates by wording only to AvailableForPmeF.
                /// </summary>
                public const string StandaloneModule = "StandaloneModule";
                public const string SupportsVoltageUpTo230V = "SupportsVoltageUpTo230V";
                public const string SupportsPmeFInfeed = "SupportsPmeFInfeed";
                /// <summary>
                /// TerminationImpediance keeps the "Impediance" spelling. TimModule and Transponder
                /// are plain texts.
                /// </summary>
                public const string TerminationImpediance = "TerminationImpediance";
                public const string TimModule = "TimModule";
                public const string Transponder = "Transponder";
                /// <summary>
                /// UnassembledCableForReaderSwitch and Uses4PinPowerPlug keep their names as texts.
                /// </summary>
                public const string UnassembledCableForReaderSwitch = "UnassembledCableForReaderSwitch";
                public const string Uses4PinPowerPlug = "Uses4PinPowerPlug";
                /// <summary>
                /// SfpModule, SfpExtender and MediaModule are plain group texts. Keys.ExcludeSfp is
                /// a property name with upper-case "SFP".
                /// </summary>
                public const string SfpModule = "SfpModule";
                public const string SfpExtender = "SfpExtender";
                public const string MediaModule = "MediaModule";
                /// <summary>
                /// Wlc711W78xC, W786Rj45W786Sfp and W788M12W788Rj45 are stored upper case with
                /// underscores. The W786 one equals ScalanceW786.
                /// </summary>
                public const string Wlc711W78xC = "SCALANCE_WLC711_W78xC";
                public const string W786Rj45W786Sfp = "SCALANCE_W786RJ45_W786SFP";
                public const string W788M12W788Rj45 = "SCALANCE_W788M12_W788RJ45";
                /// <summary>
                /// WebInterfaceCable is a plain group text.
                /// </summary>
                public const string WebInterfaceCable = "WebInterfaceCable";

                /// <summary>
                /// Antennengruppe, für manuelle Regel notwendig ( '> 0' funktioniert nicht )
                /// </summary>
                public const string AntennaGroup1 = "AntennaGroup1";
                /// <summary>
                /// Antennengruppe, für manuelle Regel notwendig ( '> 0' funktioniert nicht )
                /// </summary>
                public const string AntennaGroup2 = "AntennaGroup2";
                /// <summary>
                /// Antennengruppe, für manuelle Regel notwendig ( '> 0' funktioniert nicht )
                /// </summary>
                public const string AntennaGroup3 = "AntennaGroup3";
                /// <summary>
                /// Antennengruppe, für manuelle Regel notwendig ( '> 0' funktioniert nicht )
                /// </summary>
                public const string AntennaGroup4 = "AntennaGroup4";

                /// <summary>
                /// CLP, Siplus, Inox and Dalrilin are plain texts. Siplus here equals Keys.Siplus
                /// in text, so one string serves as both a key and a group value.
                /// </summary>
                public const string CLP = "CLP";
                public const string Siplus = "Siplus";
                public const string Inox = "Inox";
                public const string Dalrilin = "Dalrilin";
                /// <summary>
                /// LinkModule and the infeed texts keep their names. InfeedSystemMain and
                /// InfeedSystemExtension differ only in their last word.
                /// </summary>
                public const string LinkModule = "LinkModule";
                public const string InfeedSystemMain = "InfeedSystemMain";
                public const string InfeedSystemExtension = "InfeedSystemExtension";
                public const string InfeedBusBar = "InfeedBusBar";
                /// <summary>
                /// TerminalblockForCurrentOutput starts with the Terminalblock text declared
                /// further down.
                /// </summary>
                public const string TerminalblockForCurrentOutput = "TerminalblockForCurrentOutput";
                /// <summary>
                /// ExtensionConnectorBroad, SparePart and SupplyPlug are plain group texts.
                /// </summary>
                public const string ExtensionConnectorBroad = "ExtensionConnectorBroad";
                public const string SparePart = "SparePart";
                public const string SupplyPlug = "SupplyPlug";

                /// <summary>
                /// Impulsformung
                /// </summary>
                public const string TechnologyModulePulse = "TechnologyModulePulse";

                /// <summary>
                /// Schrittantrieb
                /// </summary>
                public const string TechnologyModuleStepDrive = "TechnologyModuleStepDrive";

                /// <summary>
                /// Servoantrieb
                /// </summary>
                public const string TechnologyModuleServoDrive = "TechnologyModuleServoDrive";

                /// <summary>
                /// Lademodul
                /// </summary>
                public const string TechnologyModuleCharging = "TechnologyModuleCharging";
                /// <summary>
                /// TechnologyModuleFlowTransmitter keeps its name. All TechnologyModule variants
                /// extend the TechnologyModule text yielded by IoModules.
                /// </summary>
                public const string TechnologyModuleFlowTransmitter = "TechnologyModuleFlowTransmitter";

                /// <summary>
                /// Terminal Block
                /// </summary>
                public const string Terminalblock = "Terminalblock";
                /// <summary>
                /// TerminalModule is stored as "Terminalmodule" with a lower-case m, while the
                /// TerminalModule variants below keep an upper-case M. A starts-with test on this
                /// text therefore does not match them.
                /// </summary>
                public const string TerminalModule = "Terminalmodule";
                public const string TerminalModuleElectronic = "TerminalModuleElectronic";
                public const string TerminalModuleFastConnect = "TerminalModuleFastConnect";
                public const string TerminalModuleInterface = "TerminalModuleInterface";
                public const string TerminalModulePowerModule = "TerminalModulePowerModule";
                public const string TerminalModuleInterfaceElectronic = "TerminalModuleInterfaceElectronic";
                public const string TerminalModulePowerSupply = "TerminalModulePowerSupply";
                public const string TerminalModuleRelay = "TerminalModuleRelay";
                public const string TerminalModuleScrewContacts = "TerminalModuleScrewContacts";
                public const string TerminalModuleSpringContacts = "TerminalModuleSpringContacts";
                /// <summary>
                /// TextGenius and TextGeniusPlus share a prefix. ValveTerminal is a prefix of the
                /// two Cpv variants.
                /// </summary>
                public const string TextGenius = "TextGenius";
                public const string TextGeniusPlus = "TextGeniusPlus";
                public const string ValveTerminal = "ValveTerminal";
                public const string ValveTerminalCpv10 = "ValveTerminalCpv10";
                public const string ValveTerminalCpv14 = "ValveTerminalCpv14";
                /// <summary>
                /// VeriGenius is a plain group text.
                /// </summary>
                public const string VeriGenius = "VeriGenius";
                /// <summary>
                /// The rack-size group texts RackWide, RackSmall and their Compact forms are
                /// distinct from the RackHeight texts "Wide" and "Small". CpuCompact is declared
                /// between them.
                /// </summary>
                public const string RackWide = "RackWide";
                public const string CpuCompact = "CpuCompact";
                public const string RackSmall = "RackSmall";
                public const string RackSmallCompact = "RackSmallCompact";
                public const string RackWideCompact = "RackWideCompact";
                /// <summary>
                /// Cable and CableGroups are distinct texts. Cable is also a prefix of CableCell
                /// and CableSynchModule.
                /// </summary>
                public const string Cable = "Cable";

                /// <summary>
                /// Cable groups
                /// </summary>
                public const string CableGroups = "CableGroups";
                /// <summary>
                /// Redundant, Multipart, RackUr2h and SeparatorModule keep their names as texts.
                /// </summary>
                public const string Redundant = "Redundant";
                public const string Multipart = "Multipart";
                public const string RackUr2h = "RackUr2h";
                public const string SeparatorModule = "SeparatorModule";

                /// <summary>
                /// Connection cable (TM Mod)
                /// </summary>
                public const string ConnectionCableIm360Im361 = "ConnectionCableIm360Im361";
                /// <summary>
                /// Three front-connector contact texts extend the FrontConnector text declared
                /// right after them.
                /// </summary>
                public const string FrontConnectorSpringContacts = "FrontConnectorSpringContacts";
                public const string FrontConnectorScrewContacts = "FrontConnectorScrewContacts";
                public const string FrontConnectorCrimpContacts = "FrontConnectorCrimpContacts";
                public const string FrontConnector = "FrontConnector";

                /// <summary>
                /// Aktivierungsmodule
                /// </summary>
                public const string ActivationModule = "ActivationModule";
                /// <summary>
                /// MemoryCard is a group text. Keys.TiaPortalAccessoryMemoryCard is a property
                /// name.
                /// </summary>
                public const string MemoryCard = "MemoryCard";
                /// <summary>
                /// Cp3425 is stored as "Cp342_5" with an underscore.
                /// </summary>
                public const string Cp3425 = "Cp342_5";
                /// <summary>
                /// Im365, Im361 and Im360 keep their names as texts.
                /// </summary>
                public const string Im365 = "Im365";
                public const string Im361 = "Im361";
                public const string Im360 = "Im360";
                /// <summary>
                /// Six Im46xx texts follow, declared in the order 4610, 4600, 4611, 4601, 4613,
                /// 4603. Declaration order is not numeric order.
                /// </summary>
                public const string Im4610 = "Im4610";
                public const string Im4600 = "Im4600";
                public const string Im4611 = "Im4611";
                public const string Im4601 = "Im4601";
                public const string Im4613 = "Im4613";
                public const string Im4603 = "Im4603";
                /// <summary>
                /// NoExtensionRacks is a group text. Reservemodule, with a lower-case m, is yielded
                /// by IoModules.
                /// </summary>
                public const string NoExtensionRacks = "NoExtensionRacks";
                public const string Reservemodule = "Reservemodule";

                /// <summary>
                /// Watchdog
                /// </summary>
                public const string Watchdog = "Watchdog";
                /// <summary>
                /// Module230V, Module400V and Module500V differ only in their voltage digits.
                /// </summary>
                public const string Module230V = "Module230V";
                public const string Module400V = "Module400V";
                public const string Module500V = "Module500V";
                /// <summary>
                /// InterfaceModuleWlan is stored as "InterfacemoduleWlan", with a lower-case m in
                /// the text.
                /// </summary>
                public const string InterfaceModuleWlan = "InterfacemoduleWlan";
                /// <summary>
                /// BaseUnit has the same text as the BU alias. TwoSlotBaseUnit and
                /// BaseUnitForEnergyMeter are distinct texts.
                /// </summary>
                public const string BaseUnit = "BaseUnit";
                public const string TwoSlotBaseUnit = "TwoSlotBaseUnit";
                public const string BaseUnitForEnergyMeter = "BaseUnitForEnergyMeter";
                /// <summary>
                /// EnergyTransformer and the measuring texts follow. CurrentVoltageMeasuring2
                /// extends CurrentVoltageMeasuring.
                /// </summary>
                public const string EnergyTransformer = "EnergyTransformer";
                public const string CurrentMeasuring = "CurrentMeasuring";
                public const string CurrentVoltageMeasuring = "CurrentVoltageMeasuring";
                public const string CurrentVoltageMeasuring2 = "CurrentVoltageMeasuring2";
                /// <summary>
                /// DigitalModule and AnalogModule are single group texts. They are not members of
                /// the DigitalModules and AnalogModules sets, so IsAnalogModule("AnalogModule")
                /// returns false.
                /// </summary>
                public const string DigitalModule = "DigitalModule";
                public const string EarthFaultModule = "EarthFaultModule";
                public const string MultifunctionModule = "MultifunctionModule";
                public const string TemperatureModule = "TemperatureModule";
                public const string AnalogModule = "AnalogModule";
                /// <summary>
                /// SelectivityModules yields the single-channel text, then the sum-channel text,
                /// and rebuilds the sequence on each read.
                /// </summary>
                public static IEnumerable<string> SelectivityModules
                {
                    get
                    {
                        yield return SelectivityModuleSingleChannel;
                        yield return SelectivityModuleSumChannel;
                    }
                }

                /// <summary>
                /// Power24V and Power110220V are plain group texts.
                /// </summary>
                public const string Power24V = "Power24V";
                public const string Power110220V = "Power110220V";
                /// <summary>
                /// Monostabil and Bistabil keep their names as texts.
                /// </summary>
                public const string Monostabil = "Monostabil";
                public const string Bistabil = "Bistabil";

                /// <summary>
                /// Anzeige
                /// </summary>
                public const string Display = "Display";

                /// <summary>
                /// Entkoppler
                /// </summary>
                public const string Decoupler = "Decoupler";
                /// <summary>
                /// InitializationModule, YCable and AddressingPlug are plain group texts.
                /// </summary>
                public const string InitializationModule = "InitializationModule";
                public const string YCable = "YCable";
                public const string AddressingPlug = "AddressingPlug";
                /// <summary>
                /// Profisafe here equals Keys.Profisafe in text.
                /// </summary>
                public const string Profisafe = "Profisafe";
                /// <summary>
                /// ForeignProduct and IntegratedForeignProduct share a suffix.
                /// Keys.IsForeignArticle is a separate property name.
                /// </summary>
                public const string ForeignProduct = "ForeignProduct";
                public const string IntegratedForeignProduct = "IntegratedForeignProduct";
                public const string UnpublishedProduct = "UnpublishedProduct ";
                /// <summary>
                /// Panel is a plain group text. Cms2000VibMuxModule below equals the key of the
                /// same name.
                /// </summary>
                public const string Panel = "Panel";
                public const string Cms2000VibMuxModule = "Cms2000VibMuxModule";
                /// <summary>
                /// The two rack-slot group members end in Group, but their texts do not, for
                /// example "Ur1Rack18Slots".
                /// </summary>
                public const string Ur1Rack18SlotsGroup = "Ur1Rack18Slots";
                public const string Ur2Rack9SlotsGroup = "Ur2Rack9Slots";
                /// <summary>
                /// Layer3Integrated and the SumCurrent group texts keep their names.
                /// SumCurrentSpecific is a prefix of SumCurrentSpecific4A.
                /// </summary>
                public const string Layer3Integrated = "Layer3Integrated";
                public const string SumCurrentSpecific = "SumCurrentSpecific";
                public const string SumCurrentConsumption = "SumCurrentConsumption";
                public const string SumCurrentSpecific4A = "SumCurrentSpecific4A";

                /// <summary>
                /// not predomined by siemens, but result in a specific program
                /// </summary>
                public static IEnumerable<string> AnalogModules
                {
                    // AnalogModules yields AI, AIO and AO, the texts "AnalogInput",
                    // "AnalogInputOutput" and "AnalogOutput", in that order on each read.
                    get
                    {
                        yield return AI;
                        yield return AIO;
                        yield return AO;
                    }
                }

                /// <summary>
                /// DigitalModules yields four texts: DI, DIO, DO and FunctionModule. FunctionModule
                /// counts as digital here, so IsDigitalModule("FunctionModule") returns true.
                /// </summary>
                public static IEnumerable<string> DigitalModules
                {
                    get
                    {
                        yield return DI;
                        yield return DIO;
                        yield return DO;
                        yield return FunctionModule;
                    }
                }

                /// <summary>
                /// InputOutputModules yields seven texts: the six digital and analog input, output
                /// and mixed texts plus FSwitch. FunctionModule is not among them.
                /// </summary>
                public static IEnumerable<string> InputOutputModules
                {
                    get
                    {
                        yield return DI;
                        yield return DO;
                        yield return AI;
                        yield return AO;
                        yield return DIO;
                        yield return AIO;
                        yield return FSwitch;
                    }
                }

                /// <summary>
                /// InputModules yields five texts: DI, AI, DIO, AIO and FSwitch. The mixed DIO and
                /// AIO texts count as inputs.
                /// </summary>
                public static IEnumerable<string> InputModules
                {
                    get
                    {
                        yield return DI;
                        yield return AI;
                        yield return DIO;
                        yield return AIO;
                        yield return FSwitch;
                    }
                }

                /// <summary>
                /// OutputModules yields five texts: DO, AO, DIO, AIO and FSwitch. The mixed texts
                /// appear in both the input and output sets.
                /// </summary>
                public static IEnumerable<string> OutputModules
                {
                    get
                    {
                        yield return DO;
                        yield return AO;
                        yield return DIO;
                        yield return AIO;
                        yield return FSwitch;

                    }
                }

                /// <summary>
                /// SignalInputModules is InputModules without FSwitch: four texts, DI, AI, DIO and
                /// AIO.
                /// </summary>
                public static IEnumerable<string> SignalInputModules
                {
                    get
                    {
                        yield return DI;
                        yield return AI;
                        yield return DIO;
                        yield return AIO;
                    }
                }

                /// <summary>
                /// SignalModules concatenates lazily, first the three analog texts and then the
                /// four digital ones, giving seven texts: AnalogInput, AnalogInputOutput,
                /// AnalogOutput, DigitalInput, DigitalInputOutput, DigitalOutput, FunctionModule.
                /// </summary>
                public static IEnumerable<string> SignalModules
                {
                    get
                    {
                        return AnalogModules.Concat(DigitalModules);
                    }
                }

                /// <summary>
                /// SignalOutputModules is OutputModules without FSwitch: four texts, DO, AO, DIO
                /// and AIO.
                /// </summary>
                public static IEnumerable<string> SignalOutputModules
                {
                    get
                    {
                        yield return DO;
                        yield return AO;
                        yield return DIO;
                        yield return AIO;
                    }
                }

                /// <summary>
                /// IoModules yields 13 texts: the four digital texts, then the three analog ones,
                /// then ElectronicModule, TechnologyModule, CommunicationModule, MotorStarter,
                /// Powermodule and Reservemodule.
                /// </summary>
                public static IEnumerable<string> IoModules
                {
                    get
                    {
                        // The digital texts come before the analog ones here, the reverse of
                        // SignalModules, so code that takes the first match sees different texts
                        // from the two sets.
                        foreach (var digitalModule in DigitalModules)
                            yield return digitalModule;
                        foreach (var analogModule in AnalogModules)
                            yield return analogModule;
                        // TechnologyModule is declared further down. Order of declaration does not
                        // matter for const fields, so the iterator still yields
                        // "TechnologyModule".
                        yield return ElectronicModule;
                        yield return TechnologyModule;
                        yield return CommunicationModule;
                        yield return MotorStarter;
                        yield return Powermodule;
                        yield return Reservemodule;
                    }
                }

                /// <summary>
                /// IsAnalogModule compares with string ==, which is ordinal and case-sensitive. Any
                /// stops at the first hit, so "AnalogInput" matches on the first element,
                /// "analoginput" returns false, and null returns false because no set member is
                /// null.
                /// </summary>
                public static bool IsAnalogModule(string articleGroup)
                {
                    return AnalogModules.Any(m => m == articleGroup);
                }

                /// <summary>
                /// IsDigitalModule works the same way over DigitalModules. "DigitalOutput" returns
                /// true on the third element, and "DigitalOutputRelay" returns false because only
                /// whole texts match.
                /// </summary>
                public static bool IsDigitalModule(string articleGroup)
                {
                    return DigitalModules.Any(m => m == articleGroup);
                }

                /// <summary>
                /// Einspeisemodul
                /// </summary>
                public const string Interfacemodule = "Interfacemodule";
                /// <summary>
                /// MultiField prefixes six usability texts, one NotUsable and one LimitedUsable
                /// text for each of Profinet, Modbus and Ethernet.
                /// </summary>
                public const string MultiField = "MultiField";
                public const string MultiFieldProfinetNotUsable = "MultiFieldProfinetNotUsable";
                public const string MultiFieldProfinetLimitedUsable = "MultiFieldProfinetLimitedUsable";
                public const string MultiFieldModbusNotUsable = "MultiFieldModbusNotUsable";
                public const string MultiFieldModbusLimitedUsable = "MultiFieldModbusLimitedUsable";
                public const string MultiFieldEthernetNotUsable = "MultiFieldEthernetNotUsable";
                public const string MultiFieldEthernetLimitedUsable = "MultiFieldEthernetLimitedUsable";
                /// <summary>
                /// InputSize is a plain group text. Values.AnalogInputSize, declared later, holds
                /// the texts "True" and "False".
                /// </summary>
                public const string InputSize = "InputSize";
                /// <summary>
                /// ScalanceWithNetworkCable and ScalanceXF200DnaBusAdapter keep their names.
                /// Scalance_XR524 keeps its underscore and differs from the Xr524 text "XR524".
                /// </summary>
                public const string ScalanceWithNetworkCable = "ScalanceWithNetworkCable";
                public const string ScalanceXF200DnaBusAdapter = "ScalanceXF200DnaBusAdapter";
                public const string Scalance_XR524 = "Scalance_XR524";
                /// <summary>
                /// SFP_plus_Cable keeps its underscores. FcPlug2X2 is stored as "IE_FC_Cable_2x2"
                /// with a lower-case x.
                /// </summary>
                public const string SFP_plus_Cable = "SFP_plus_Cable";
                public const string FcPlug2X2 = "IE_FC_Cable_2x2";

                /// <summary>
                /// Fc-Stecker 4x2
                /// </summary>
                public const string FcPlug4X2 = "IE_FC_Cable_4x2";

                /// <summary>
                /// Technologiemodul f?r Logo
                /// </summary>
                public const string TechnologyModule = "TechnologyModule";
                /// <summary>
                /// The Sitop texts share the prefix "Sitop". The SitopPsu8600 texts differ by their
                /// module kind, and the main modules differ by 20A or 40A.
                /// </summary>
                public const string Sitop = "Sitop";
                public const string SitopUps500 = "SitopUps500";
                public const string SitopPsu8600MainModule20A = "SitopPsu8600MainModule20A";
                public const string SitopPsu8600MainModule40A = "SitopPsu8600MainModule40A";
                public const string SitopPsu8600BatteryModule = "SitopPsu8600BatteryModule";
                public const string SitopPsu8600BufferModule = "SitopPsu8600BufferModule";
                public const string SitopPsu8600ExtensionModule = "SitopPsu8600ExtensionModule";
                public const string SitopPsu8600UpsModule = "SitopPsu8600UpsModule";

                /// <summary>
                /// Netzausfallüberbrückung
                /// </summary>
                public const string PowerFailureBridging = "PowerFailureBridging";

                /// <summary>
                /// Calculation of dc based UPS
                /// </summary>
                public const string DcUpsCalculation = "DcUpsCalculation";

                /// <summary>
                /// Batteriemodul
                /// </summary>
                public const string BatteryModule = "BatteryModule";

                /// <summary>
                /// BRARIDEX Remote Connect
                /// </summary>
                public const string BraridexRemoteConnect = "BraridexRemoteConnect";

                /// <summary>
                /// Ohne Summenstromauswertung
                /// </summary>
                public const string WithoutSumCurrent = "WithoutSumCurrent";

                /// <summary>
                /// Ohne Auswertung
                /// </summary>
                public const string WithoutEvaluation = "WithoutEvaluation";


                /// <summary>
                /// Mit Auswertung
                /// </summary>
                public const string WithEvaluation = "WithEvaluation";
                /// <summary>
                /// BusAdapterLc extends the BusAdapter text.
                /// </summary>
                public const string BusAdapterLc = "BusAdapterLc";

                /// <summary>
                /// ET200SP Trägermodul
                /// </summary>
                public const string CarrierModule = "CarrierModule";

                /// <summary>
                /// Trägermodul (TM)
                /// </summary>
                public const string ImCarrierModule = "ImCarrierModule";

                /// <summary>
                /// Peripherieträger (CM1542-5)
                /// </summary>
                public const string PeripheryCarrierModule = "PeripheryCarrierModule";
                /// <summary>
                /// InterfacemoduleCover and TerminalblockCover extend other group texts, so compare
                /// whole strings.
                /// </summary>
                public const string InterfacemoduleCover = "InterfacemoduleCover";
                public const string TerminalblockCover = "TerminalblockCover";
                /// <summary>
                /// SketchCapable and SketchRacks share the prefix "Sketch".
                /// </summary>
                public const string SketchCapable = "SketchCapable";
                public const string SketchRacks = "SketchRacks";
                /// <summary>
                /// Rack35Mm is stored as "Rack_35mm", with an underscore and lower-case mm.
                /// </summary>
                public const string Rack35Mm = "Rack_35mm";
                /// <summary>
                /// Placeholder, Motor, CircuitBreaker and NoSimaticNetSoftware are plain group
                /// texts. Motor is a prefix of MotorStarter, so compare whole texts.
                /// </summary>
                public const string Placeholder = "Placeholder";
                public const string Motor = "Motor";
                public const string CircuitBreaker = "CircuitBreaker";
                public const string NoSimaticNetSoftware = "NoSimaticNetSoftware";

                /// <summary>
                /// For accessories which are useful at DALRILIN-FDI only.
                /// </summary>
                public const string Fdi = "Fdi";
                /// <summary>
                /// ReportingArticleCatalog, SinumerikMcControlPanelAccessories and ContactorBase
                /// keep their names as texts.
                /// </summary>
                public const string ReportingArticleCatalog = "ReportingArticleCatalog";
                public const string SinumerikMcControlPanelAccessories = "SinumerikMcControlPanelAccessories";
                public const string ContactorBase = "ContactorBase";
            }

            /// <summary>
            /// The AdditionalInfo struct under Values shares its name with Keys.AdditionalInfo. Its
            /// single text carries the prefix "AdditionalInfo_".
            /// </summary>
            public struct AdditionalInfo
            {
                /// <summary>
                /// ET200al Text wire assignments
                /// </summary>
                public const string PinAssignments = "AdditionalInfo_PinAssignment";
            }

            /// <summary>
            /// AddressSpaceEnergyMeter texts encode input and output byte counts in their wording,
            /// as their doc comments state. For example, "In32Out12" is documented as 32 bytes in
            /// and 12 bytes out; InManualOut12 has no fixed input count.
            /// </summary>
            public struct AddressSpaceEnergyMeter
            {
                /// <summary>
                /// 2 Byte In, 2 Byte Out
                /// </summary>
                public const string In2Out2 = "In2Out2";
                /// <summary>
                /// 32 Byte In, 12 Byte Out
                /// </summary>
                public const string In32Out12 = "In32Out12";
                /// <summary>
                /// 104 Byte In, 12 Byte Out, (e3)
                /// </summary>
                public const string In104Out12E3 = "In104Out12e3";
                /// <summary>
                /// 12 Byte In, 12 Byte Out, (e2)
                /// </summary>
                public const string In12Out12E2 = "In12Out12e2";
                /// <summary>
                /// 4 Byte In, 12 Byte Out, (e1)
                /// </summary>
                public const string In4Out12E1 = "In4Out12e1";
                /// <summary>
                /// 12 Byte In, 12 Byte Out, (e0)
                /// </summary>
                public const string In12Out12E0 = "In12Out12e0";
                /// <summary>
                /// 0 Byte In, 12 Byte Out, ()
                /// </summary>
                public const string InManualOut12 = "InManualOut12";
            }

            /// <summary>
            /// AddressSpaceIoLinkMaster shares its name with a key. Its texts start with digits, so
            /// the member names move the number, for example ByteInput1 holds "1ByteInput" and
            /// ByteInput4ByteOutput holds "4ByteInput4ByteOutput".
            /// </summary>
            public struct AddressSpaceIoLinkMaster
            {
                public const string ByteInput2ByteOutput = "2ByteInput2ByteOutput";
                public const string ByteInput1 = "1ByteInput";
                public const string ByteOutput1 = "1ByteOutput";
                public const string ByteInput1ByteOutput = "1ByteInput1ByteOutput";
                public const string ByteInput4 = "4ByteInput";
                public const string ByteOutput4 = "4ByteOutput";
                public const string ByteInput4ByteOutput = "4ByteInput4ByteOutput";
                public const string ByteInput8ByteOutput = "8ByteInput8ByteOutput";
                public const string ByteInput8ByteOutput0 = "8ByteInput0ByteOutput";
                public const string ByteInput16ByteOutput = "16ByteInput16ByteOutput";
                public const string ByteInput32ByteOutput = "32ByteInput32ByteOutput";
                public const string ByteInput64ByteOutput = "64ByteInput64ByteOutput";
                public const string ByteInput128ByteOutput = "144ByteInput128ByteOutput";
                /// <summary>
                /// DigitalInput and DigitalOutput here hold the same texts as ArticleGroup.DI and
                /// ArticleGroup.DO. A bare string does not show which struct it came from.
                /// </summary>
                public const string DigitalInput = "DigitalInput";
                public const string DigitalOutput = "DigitalOutput";
                /// <summary>
                /// The IoLink texts are stored with upper-case "IOLink" and a "PQI" ending, for
                /// example "IOLink4I4OPQI". IoLink2Ipqi has no output part in its text.
                /// </summary>
                public const string IoLink1I1Opqi = "IOLink1I1OPQI";
                public const string IoLink16I16Opqi = "IOLink16I16OPQI";
                public const string IoLink2Ipqi = "IOLink2IPQI";
                public const string IoLink2I2Opqi = "IOLink2I2OPQI";
                public const string IoLink32I32Opqi = "IOLink32I32OPQI";
                public const string IoLink4I4Opqi = "IOLink4I4OPQI";
                public const string IoLink8I8Opqi = "IOLink8I8OPQI";
            }

            /// <summary>
            /// AddressSpacePowerModule offers "None", "Statusbyte", "Optionshandling" and their
            /// combination "StatusbyteAndOptionshandling".
            /// </summary>
            public struct AddressSpacePowerModule
            {
                public const string None = "None";
                public const string Statusbyte = "Statusbyte";
                public const string Optionshandling = "Optionshandling";
                public const string StatusbyteAndOptionshandling = "StatusbyteAndOptionshandling";
            }

            /// <summary>
            /// The serial-interface sizes are declared in the order 16, 4, 8, 32 bytes. Declaration
            /// order is not size order, so sort by parsed value if order matters.
            /// </summary>
            public struct AddressSpaceSerialInterface
            {
                public const string Byte16 = "16Byte";
                public const string Byte4 = "4Byte";
                public const string Byte8 = "8Byte";
                public const string Byte32 = "32Byte";
            }

            /// <summary>
            /// AdjustableAddressSpaceOptions reuses the texts "4Byte", "8Byte" and "32Byte" from
            /// AddressSpaceSerialInterface and adds "Full". The same text can therefore belong to
            /// either option set.
            /// </summary>
            public struct AdjustableAddressSpaceOptions
            {
                public const string Byte4 = "4Byte";
                public const string Byte8 = "8Byte";
                public const string Byte32 = "32Byte";
                public const string Full = "Full";
            }

            /// <summary>
            /// Yes and No hold "True" and "False", the texts that bool.ToString produces, so a bool
            /// converted that way compares equal.
            /// </summary>
            public struct AnalogInputSize
            {
                public const string Yes = "True";
                public const string No = "False";
            }

            /// <summary>
            /// AntennaCharacteristic texts are lower-case words except "Sektor Antenne", which
            /// contains a space and a capital letter.
            /// </summary>
            public struct AntennaCharacteristic
            {
                public const string Gerichtet = "gerichtet";
                public const string Onidirektional = "omnidirektional";
                public const string Sektor = "Sektor Antenne";
            }

            /// <summary>
            /// AntennaConnectionType lists "None" and three connector texts. The connector texts
            /// equal those in WlanConnectionTypes, with the same spaces and hyphen.
            /// </summary>
            public struct AntennaConnectionType
            {
                public const string None = "None";
                public const string Nconnect = "N-Connector";
                public const string Rsma = "R-SMA Connector";
                public const string Qma = "QMA Connector";
            }

            /// <summary>
            /// ArticleTypes lists each type twice: a one-letter code such as "A" and a full word
            /// such as "Accessory". The two forms never compare equal, so check which form a value
            /// uses.
            /// </summary>
            public struct ArticleTypes
            {
                public const string Accessory = "A";
                public const string AccessoryType = "Accessory";
                public const string Module = "M";
                public const string ModuleType = "Module";
                public const string Rack = "R";
                public const string RackType = "Rack";
            }

            /// <summary>
            /// AuxTerminal holds bool consts rather than strings: IsAux is true and IsNotAux is
            /// false.
            /// </summary>
            public struct AuxTerminal
            {
                public const bool IsAux = true;
                public const bool IsNotAux = false;
            }

            /// <summary>
            /// BaseUnitType texts are upper case, such as "MS1". Ordinal string ordering puts
            /// "MS10" before "MS2", so parse the digits when numeric order is needed.
            /// </summary>
            public struct BaseUnitType
            {
                public const string A1 = "A1";
                public const string A0 = "A0";
                public const string B1 = "B1";
                public const string B0 = "B0";
                public const string U0 = "U0";
                public const string Ms1 = "MS1";
                public const string Ms2 = "MS2";
                public const string Ms3 = "MS3";
                public const string Ms4 = "MS4";
                public const string Ms5 = "MS5";
                public const string Ms6 = "MS6";
                public const string Ms7 = "MS7";
                public const string Ms8 = "MS8";
                public const string Ms9 = "MS9";
                public const string Ms10 = "MS10";
            }

            /// <summary>
            /// The outlet texts contain a degree sign and German words. They match only if the
            /// source text keeps the same characters and encoding.
            /// </summary>
            public struct CablePlugOutletType
            {
                public const string Outlet180Degree = "180° Kabelabgang";
                public const string Outlet145Degree = "145° Kabelabgang";
                public const string Outlet90Degree = "90° Kabelabgang";
            }

            /// <summary>
            /// ChannelConfiguration declares Channel2 before Channel1, so its declaration order is
            /// descending.
            /// </summary>
            public struct ChannelConfiguration
            {
                public const string Channel2 = "Channel2";
                public const string Channel1 = "Channel1";
            }

            /// <summary>
            /// ConfigurationControl holds five texts. BuAndModule, Bu and NoBuAndNoModule use the
            /// short form, while WithBaseUnit and WithoutBaseUnit spell it out.
            /// </summary>
            public struct ConfigurationControl
            {
                /// <summary>
                /// With base unit and module
                /// </summary>
                public const string BuAndModule = "BuAndModule";
                /// <summary>
                /// Only with BaseUnit
                /// </summary>
                public const string Bu = "Bu";
                /// <summary>
                /// NoBuAndNoModule is the only text here without a doc comment. Its text equals its
                /// name.
                /// </summary>
                public const string NoBuAndNoModule = "NoBuAndNoModule";
                /// <summary>
                /// with base unit
                /// </summary>
                public const string WithBaseUnit = "WithBaseUnit";
                /// <summary>
                /// without base unit
                /// </summary>
                public const string WithoutBaseUnit = "WithoutBaseUnit";
            }

            /// <summary>
            /// ConnectionType holds German texts identical to those in ElectricalConnectionType, so
            /// the two structs are interchangeable in a comparison.
            /// </summary>
            public struct ConnectionType
            {
                public const string ScrewContacts = "Schraubanschluss";
                public const string SpringContacts = "Federzuganschluss";
            }

            /// <summary>
            /// Values.CpuSettings holds upper-case "PROFIBUS" and "PROFINET", which differ in case
            /// from ArticleGroup.Profibus and ArticleGroup.Profinet.
            /// </summary>
            public struct CpuSettings
            {
                public const string Profibus = "PROFIBUS";
                public const string Profinet = "PROFINET";
            }

            /// <summary>
            /// DataConnectorType texts mix a German word, "ohne", with "USB" and
            /// "Ethernet/PROFINET", which contains a slash.
            /// </summary>
            public struct DataConnectorType
            {
                public const string Without = "ohne";
                public const string Usb = "USB";
                public const string Profinet = "Ethernet/PROFINET";
            }

            /// <summary>
            /// Design texts are all lower case: two German words and "compact".
            /// </summary>
            public struct Design
            {
                public const string Passive = "passiv";
                public const string Flat = "flach";
                public const string Compact = "compact";
            }

            /// <summary>
            /// DigitalInputChannelUsageTypes
            /// Beschreibt die Signalverarbeitung der Eingabekanäle.
            /// Beim Wechsel von SignalEvaluation_DI_8 auf ... _6counter2 und
            /// ... _6frequencyMeter2 behält USB1182 die belegten Eingabekanäle.
            /// </summary>
            public struct DigitalInputChannelUsage
            {
                /// <summary>
                /// The three channel-usage texts differ only after "DigitalInput", for example
                /// "DigitalInput6Counter2". Each is a whole text, so compare the full string.
                /// </summary>
                public const string DigitalInput8 = "DigitalInput8";
                public const string DigitalInput6Counter2 = "DigitalInput6Counter2";
                public const string DigitalInput6FrequencyMeter2 = "DigitalInput6FrequencyMeter2";
            }

            /// <summary>
            /// DigitalOutputCurrent lists "Relay", while DigitalOutputType below lists "Relais".
            /// The two spellings are different strings.
            /// </summary>
            public struct DigitalOutputCurrent
            {
                public const string Relay = "Relay";
            }

            public struct DigitalOutputType
            {
                /// <summary>
                /// Relais is the only text in DigitalOutputType.
                /// </summary>
                public const string Relais = "Relais";
            }

            /// <summary>
            /// Einspeisung lists "Mit" and "Ohne", the same texts as FdiEinspeisung.
            /// </summary>
            public struct Einspeisung
            {
                public const string Mit = "Mit";
                public const string Ohne = "Ohne";
            }

            /// <summary>
            /// ElectricalConnectionType holds the same two German texts as ConnectionType.
            /// </summary>
            public struct ElectricalConnectionType
            {
                public const string ScrewContacts = "Schraubanschluss";
                public const string SpringContacts = "Federzuganschluss";
            }

            /// <summary>
            /// EnergyTransformerConnectionType lists "OnePhase" and "ThreePhase". These differ from
            /// Keys.OnePhaseAc, which is a property name.
            /// </summary>
            public struct EnergyTransformerConnectionType
            {
                public const string OnePhase = "OnePhase";
                public const string ThreePhase = "ThreePhase";
            }

            /// <summary>
            /// FailsafeType lists "Sil2", "Sil3" and "None". Its "Sil2" equals ArticleGroup.Sil2,
            /// and its "None" equals the None texts in several other structs.
            /// </summary>
            public struct FailsafeType
            {
                public const string Sil2 = "Sil2";
                public const string Sil3 = "Sil3";
                public const string None = "None";
            }

            /// <summary>
            /// FdiEinspeisung repeats the texts of Einspeisung, so the key that a value is read
            /// under decides which struct applies.
            /// </summary>
            public struct FdiEinspeisung
            {
                public const string Mit = "Mit";
                public const string Ohne = "Ohne";
            }

            /// <summary>
            /// HotSwappings texts contain spaces and a hyphen, for example "Single Hot-Swapping".
            /// Keys.HotSwapping is the singular property name.
            /// </summary>
            public struct HotSwappings
            {
                public const string Single = "Single Hot-Swapping";
                public const string Multi = "Multi Hot-Swapping";
            }

            /// <summary>
            /// InfeedSide lists only "Left" and "Right".
            /// </summary>
            public struct InfeedSide
            {
                public const string Left = "Left";
                public const string Right = "Right";
            }

            /// <summary>
            /// Every LabelType text starts with "LabelType.", which repeats the struct name inside
            /// the value.
            /// </summary>
            public struct LabelType
            {
                public const string None = "LabelType.None";
                public const string SlideLabel = "LabelType.SlideLabel";
                public const string TagHolder = "LabelType.TagHolder";
                public const string Button = "LabelType.Button";
                public const string TagHolderAndButton = "LabelType.TagHolderAndButton";
            }

            /// <summary>
            /// Maker lists two texts: one maker name and "Other".
            /// </summary>
            public struct Maker
            {
                public const string Siemens = "Siemens";
                public const string Other = "Other";
            }

            /// <summary>
            /// MotionPerformance members take implicit values from 0: Null is 0, Fulfilled 1,
            /// Critical 2, NotFulfilledEnabled 3, NotFulfilledDisabled 4, UnsupportedCpu 5,
            /// NoMotionSupport 6, CreditSystemNotFulfilledDisabled 7 and
            /// CamDiscUsageNotFulfilledDisabled 8. default(MotionPerformance) is Null, and
            /// inserting a member shifts every later number.
            /// </summary>
            public enum MotionPerformance
            {
                /// <summary>
                /// not set for motion control functions
                /// </summary>
                Null,
                /// <summary>
                /// no performance problem
                /// </summary>
                Fulfilled,
                /// <summary>
                /// performance problem, sometimes unreliable
                /// </summary>
                Critical,
                /// <summary>
                /// perfomance problem, articles are not reliable working and need to be avoided
                /// </summary>
                NotFulfilledEnabled,
                /// <summary>
                /// performance problem, articles are not reliable working and need to be avoided
                /// this article is not manual selectable
                /// </summary>
                NotFulfilledDisabled,
                /// <summary>
                /// the selected CPU is not supported
                /// </summary>
                UnsupportedCpu,
                /// <summary>
                /// the CPU doesn't support any motion functions
                /// </summary>
                NoMotionSupport,
                /// <summary>
                /// there is a critical credit performance problem, articles are not reliable working and need to be avoided
                /// this article is not manual selectable
                /// </summary>
                CreditSystemNotFulfilledDisabled,
                /// <summary>
                /// the CPU does not support the chosen number of camdisc
                /// </summary>
                CamDiscUsageNotFulfilledDisabled
            }

            /// <summary>
            /// Multifield Protocoll
            /// </summary>
            public struct MultiFieldProtocol
            {
                /// <summary>
                /// MultiFieldProtocol texts are "PROFINET", "Ethernet/IP" with a slash, and
                /// "Modbus". The first equals CpuSettings.Profinet but not ArticleGroup.Profinet.
                /// </summary>
                public const string Profinet = "PROFINET";
                public const string Ethernet = "Ethernet/IP";
                public const string Modbus = "Modbus";
            }

            /// <summary>
            /// NetworkInterfaceType stores IndustrialEthernet as just "Ethernet". Profinet and
            /// Profibus here equal the ArticleGroup texts.
            /// </summary>
            public struct NetworkInterfaceType
            {
                public const string Profinet = "Profinet";
                public const string Profibus = "Profibus";
                public const string IndustrialEthernet = "Ethernet";
            }

            /// <summary>
            /// PlugLodePairs lists one text, "4X2", with an upper-case X, unlike the lower-case x
            /// in ArticleGroup.FcPlug4X2.
            /// </summary>
            public struct PlugLodePairs
            {
                public const string FourTimesTwo = "4X2";
            }

            /// <summary>
            /// RackHeight lists "Auto" and four size texts. "Small" and "Wide" are shorter than the
            /// ArticleGroup texts RackSmall and RackWide.
            /// </summary>
            public struct RackHeight
            {
                public const string Auto = "Auto";
                public const string Small = "Small";
                public const string Wide = "Wide";
                public const string SmallCompact = "SmallCompact";
                public const string WideCompact = "WideCompact";
            }

            /// <summary>
            /// RackLength holds "Auto" and numeric-looking strings such as "482". They compare as
            /// text, so arithmetic needs parsing, and "Auto" does not parse as a number.
            /// </summary>
            public struct RackLength
            {
                public const string Auto = "Auto";
                public const string Length160 = "160";
                public const string Length245 = "245";
                public const string Length482 = "482";
                public const string Length530 = "530";
                public const string Length830 = "830";
                public const string Length2000 = "2000";
            }

            /// <summary>
            /// RackLengthSiplusHcs texts start with digits, "4Pom" and "12Pom", so the member names
            /// put Pom first.
            /// </summary>
            public struct RackLengthSiplusHcs
            {
                public const string Pom4 = "4Pom";
                public const string Pom12 = "12Pom";
            }

            /// <summary>
            /// RowTypes gives Undefine 0, E 1 and C 2 explicitly. The members after C continue by
            /// counting up, so CRow is 3, Ca01 4, ERow 5 and None 6. Reordering those members
            /// changes their values.
            /// </summary>
            public enum RowTypes
            {
                /// <summary>
                /// Undefinierte Zeile
                /// </summary>
                Undefine = 0,
                /// <summary>
                /// Eng
                /// </summary>
                E = 1,
                /// <summary>
                /// Cocktail
                /// </summary>
                C = 2,

                // Members that 016 uses (another version of this enum); added after the existing ones.
                CRow,
                Ca01,
                ERow,
                None
            }

            /// <summary>
            /// SiplusRail lists "T1", "T2", "T3" and "TX". Tx is stored with an upper-case X.
            /// </summary>
            public struct SiplusRail
            {
                public const string T1 = "T1";
                public const string T2 = "T2";
                public const string T3 = "T3";
                public const string Tx = "TX";
            }

            /// <summary>
            /// Values.DalrilinSize lists the texts "S0" and "S00". S0 is a prefix of S00, so
            /// compare whole strings.
            /// </summary>
            public struct DalrilinSize
            {
                public const string S0 = "S0";
                public const string S00 = "S00";
            }

            /// <summary>
            /// SpecificationText codes are two-digit strings, such as "12" and "21". Compare them
            /// as text, not as numbers.
            /// </summary>
            public struct SpecificationText
            {
                public const string LongGermanOnly = "12";
                public const string LongAllLanguage = "11";
                public const string ShortGermanOnly = "22";
                public const string ShortAllLanguage = "21";
            }

            /// <summary>
            /// TemperatureCapture holds bool consts: WithOutTemperatureCapture is false and
            /// WithTemperatureCapture is true.
            /// </summary>
            public struct TemperatureCapture
            {
                public const bool WithOutTemperatureCapture = false;
                public const bool WithTemperatureCapture = true;
            }

            /// <summary>
            /// The front-plug texts include "ScrewContact" and "SpringContact", which
            /// TiaPortalAccessoryTerminalModule also uses, so a bare text does not show which
            /// struct it came from.
            /// </summary>
            public struct TiaPortalAccessoryFrontPlug
            {
                public const string PushIn = "PushIn";
                public const string ScrewContact = "ScrewContact";
                public const string SpringContact = "SpringContact";
                public const string CrimpContact = "CrimpContact";
            }

            /// <summary>
            /// TiaPortalAccessoryTerminalModule adds "FastConnect" to the two shared contact texts.
            /// </summary>
            public struct TiaPortalAccessoryTerminalModule
            {
                public const string SpringContact = "SpringContact";
                public const string ScrewContact = "ScrewContact";
                public const string FastConnect = "FastConnect";
            }

            /// <summary>
            /// Every TmOperationMode text starts with "TmMode", so the member names and texts match
            /// one to one.
            /// </summary>
            public struct TmOperationMode
            {
                public const string TmModeMotionControl = "TmModeMotionControl";
                public const string TmModeStandard = "TmModeStandard";
                public const string TmModeManualMode = "TmModeManualMode";
                public const string TmModeFastMode = "TmModeFastMode";
            }

            /// <summary>
            /// UserSelectorAccessoryChooser lists two energy-transformer selector texts and four
            /// Ups8600Configurator texts. Three of those end in "_PsuAssistant".
            /// </summary>
            public struct UserSelectorAccessoryChooser
            {
                public const string EnergyTransformer400VSelector = "EnergyTransformer400VSelector";
                public const string EnergyTransformer480VSelector = "EnergyTransformer480VSelector";
                public const string Ups8600Configurator = "Ups8600Configurator";
                public const string Ups8600Configurator_PsuAssistant = "Ups8600Configurator_PsuAssistant";
                /// <summary>
                /// Buf = buffered
                /// </summary>
                public const string Ups8600ConfiguratorBuf_PsuAssistant = "Ups8600ConfiguratorBuf_PsuAssistant";
                public const string Ups8600ConfiguratorBufOnlyOneModule_PsuAssistant = "Ups8600ConfiguratorBufOnlyOneModule_PsuAssistant";
            }

            /// <summary>
            /// Voltage holds "InVoltageRange" and numeric strings from "24" to "230". The numeric
            /// ones must be parsed before any comparison by size.
            /// </summary>
            public struct Voltage
            {
                public const string VInRange = "InVoltageRange";
                public const string V24 = "24";
                public const string V48 = "48";
                public const string V110 = "110";
                public const string V120 = "120";
                public const string V230 = "230";
            }

            /// <summary>
            /// VoltagePowerSupply texts combine a current kind and a number, such as "Dc24" or
            /// "Ac230". They differ from the bare numeric texts in Voltage.
            /// </summary>
            public struct VoltagePowerSupply
            {
                public const string DC24V = "Dc24";
                public const string DC48V = "Dc48";
                public const string AC24V = "Ac24";
                public const string AC48V = "Ac48";
                public const string AC120V = "Ac120";
                public const string AC230V = "Ac230";
            }

            /// <summary>
            /// VoltageType texts are upper case except "Relay", and "AC/DC" contains a slash.
            /// </summary>
            public struct VoltageType
            {
                public const string Ac = "AC";
                public const string AcDc = "AC/DC";
                public const string Dc = "DC";
                public const string Uc = "UC";
                public const string Relay = "Relay";
            }

            /// <summary>
            /// WlanConnectionDesign texts are lower case: "male" and "female".
            /// </summary>
            public struct WlanConnectionDesign
            {
                public const string Male = "male";
                public const string Female = "female";
            }

            /// <summary>
            /// WlanConnectionTypes repeats the three connector texts of AntennaConnectionType,
            /// without "None".
            /// </summary>
            public struct WlanConnectionTypes
            {
                public const string NConnector = "N-Connector";
                public const string QmaConnector = "QMA Connector";
                public const string RsmaConnector = "R-SMA Connector";
            }

            /// <summary>
            /// WlanProductLine mixes general texts such as "Indoor" with model-specific ones such
            /// as "W780_Outdoor". "W710" has no suffix, unlike the others that carry an underscore.
            /// </summary>
            public struct WlanProductLine
            {
                public const string Indoor = "Indoor";
                public const string Outdoor = "Outdoor";
                public const string Cabinet = "Cabinet";
                public const string W710Controller = "W710";
                public const string W720Cabinet = "W720_Cabinet";
                public const string W730Cabinet = "W730_Cabinet";
                public const string W740Cabinet = "W740_Cabinet";
                public const string W740Indoor = "W740_Indoor";
                public const string W760Cabinet = "W760_Cabinet";
                public const string W770Cabinet = "W770_Cabinet";
                public const string W780Cabinet = "W780_Cabinet";
                public const string W780Indoor = "W780_Indoor";
                public const string W780Outdoor = "W780_Outdoor";
                public const string W1780Indoor = "W1780_Indoor";
            }
        }
    }
}
