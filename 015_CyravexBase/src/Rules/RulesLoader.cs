/*
 * Builds the list of rule groups that a rules engine gets from this provider. GetRulesGroups
 * yields one group after another, each pairing a test on an object, device, network, identifiable
 * element or transmission medium with a sequence of IRule instances. Every private static method
 * is a C# iterator that builds new rule objects each time its sequence is enumerated. Most of them
 * list rules from the family's Auto namespace first, then that family's AllAutoRulesCompletedRule,
 * then the remaining checks. Two catch-all groups come first, are filled with ToList and are
 * tagged with the namespace constants. Device groups test DeviceTypeId strings and overlap, so one
 * device can fall into several groups, while feature flags and the editions service, read during
 * enumeration, decide whether a few rules are included.
 */
using Cyravex.Rule;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Business.SelectionTool.Specific.IndustrialControls;
using Cyravex.Business.SelectionTool.Specific.SimocodeDerating;
using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Features;
using Cyravex.ServiceLocation;
using Cyravex.Shared.FeatureFlag;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Rules
{
    /// <summary>
    /// Overrides GetRulesGroups from BaseRulesProvider and keeps only the two injected services.
    /// Those services are needed by the few predicates and rule lists that depend on runtime data,
    /// while every other rule list is produced by a static method that reads no instance state.
    /// Because those lists are static iterators, they can be enumerated repeatedly without touching
    /// this object, and each enumeration yields newly constructed rule instances.
    /// </summary>
    public class RulesLoader : BaseRulesProvider
    {
        /// <summary>
        /// Read only when GetRulesGroups builds the industrial controls group, which passes it to
        /// IndustrialControlsRules. There it reaches the SimocodeCsvDataProvider handed to
        /// SimocodeDeratingRule. No predicate and no other rule list reads it.
        /// </summary>
        private readonly IConfiguration _configuration;
        /// <summary>
        /// Read only inside two predicates: the group for "S7_1500_Software_Controller" or IPC
        /// types, and the IPC group. The lambdas capture this instance, so IsIpcDeviceType is
        /// called again each time one of those predicates is evaluated for a device, not once when
        /// the groups are created.
        /// </summary>
        private readonly IProductService _productService;

        /// <summary>
        /// Namespace tag passed with the catch-all initial group. Its text equals the namespace of
        /// the GeneralInitial rule classes that InitialGeneralRules constructs. Because it is a
        /// public const, C# copies its value into every assembly that references it at compile
        /// time, so a change only reaches those assemblies after they are rebuilt.
        /// </summary>
        public const string InitialGeneralRulesNamespace = "Cyravex.SelectionTool.Business.Rules.GeneralInitial";
        /// <summary>
        /// Namespace tag passed with the catch-all final group. It matches the GeneralFinal
        /// namespace used by most entries of FinalGeneralRules. As with the initial constant,
        /// referencing assemblies hold a compiled-in copy of this string.
        /// </summary>
        public const string FinalGeneralRulesNamespace = "Cyravex.SelectionTool.Business.Rules.GeneralFinal";

        /// <summary>
        /// Stores both dependencies exactly as given. No argument is checked here, so a null value
        /// is kept and is only touched where the field is used. That means the configuration is
        /// touched when the industrial controls rule list is enumerated, and the product service
        /// when an IPC predicate is evaluated.
        /// </summary>
        public RulesLoader(IConfiguration configuration, IProductService productService)
        {
            _configuration = configuration;
            _productService = productService;
        }

        /// <summary>
        /// Like every list below, this is a lazy iterator: calling the method builds nothing, and
        /// each enumeration of the result creates new rule objects, so two enumerations never share
        /// instances. This list gives two entries from the ApplicationSoftwareMigration Auto
        /// namespace and then its AllAutoRulesCompletedRule. It serves DeviceTypeId
        /// "ApplicationSoftwareMigration".
        /// </summary>
        private static IEnumerable<IRule> ApplicationSoftwareMigrationRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ApplicationSoftwareMigration.Auto.CreateArticleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ApplicationSoftwareMigration.Auto.SetConfigurationIncompleteAutoRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ApplicationSoftwareMigration.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// In this family the AllAutoRulesCompletedRule comes first, with no Auto-namespace rule
        /// before it, and NoArticleRule is the only entry after it. Used for DeviceTypeId
        /// "AsInterfaceAccessories", which is a separate group from the "AsInterface" device group.
        /// </summary>
        private static IEnumerable<IRule> AsInterfaceAccessoriesRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.AsInterfaceAccessories.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.AsInterfaceAccessories.NoArticleRule();
        }

        /// <summary>
        /// This list applies to networks, not devices. GetRulesGroups selects it when a Network's
        /// NetworkType equals "AsInterface". DefaultAddressAutoRule and DefaultRunningModeAutoRule
        /// come before this family's AllAutoRulesCompletedRule, and MoreThanOneMasterRule and
        /// DuplicateAddressRule come after it in the sequence.
        /// </summary>
        private static IEnumerable<IRule> AsInterfaceNetworkRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.AsInterface.Auto.DefaultAddressAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.AsInterface.Auto.DefaultRunningModeAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.AsInterface.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.Networks.AsInterface.MoreThanOneMasterRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.AsInterface.DuplicateAddressRule();
        }

        /// <summary>
        /// Serves devices whose DeviceTypeId is "AsInterface". The sequence order is
        /// NotExistsRackAutoRule first, then SetNetworkInterfaceAutoRule, then
        /// PlugArticleInRackAutoRule, and NoArticleRule follows the AllAutoRulesCompletedRule. An
        /// AS-Interface network with the same type string is handled by AsInterfaceNetworkRules
        /// through a separate Network group.
        /// </summary>
        private static IEnumerable<IRule> AsInterfaceRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.AsInterface.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.AsInterface.Auto.SetNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.AsInterface.Auto.PlugArticleInRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.AsInterface.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.AsInterface.NoArticleRule();
        }

        /// <summary>
        /// Selected only for DeviceTypeId "CloudConnect7". It holds the CloudConnect Dc24Volt
        /// interface rule and then the family's AllAutoRulesCompletedRule, with no checks after
        /// them.
        /// </summary>
        private static IEnumerable<IRule> CloudConnectRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.CloudConnect.Auto.CreateCloudConnectDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.CloudConnect.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Shared by two device types, "ComfortPanelPro" and "UnifiedComfortPanelPro", whose
        /// predicate accepts either string. Here ModulesInConnectedSlotsRule sits among the
        /// Auto-namespace entries, before the AllAutoRulesCompletedRule. In ExtensionUnitRules and
        /// IpcRules the rule with that name comes after the completion entry. The three RFID reader
        /// checks close the list.
        /// </summary>
        private static IEnumerable<IRule> ComfortPanelProRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.Auto.SetRackInfosAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.Auto.SetKp12ModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.ModulesInConnectedSlotsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.Auto.RfidReaderSelectedAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.Auto.SetDefaultPropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.Auto.ClearLabelTextPropertyAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.ExtensionUnitsCountExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.ColorSelectableInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.TwoEmergencyStopSwitchProExtensionUnitRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.RfidReaderInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.RfidReaderSlotsAlreadyTakenRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.RfidReaderOnlyOneInExtensionRackSelectedRule();
        }

        /// <summary>
        /// Holds only the AllAutoRulesCompletedRule and ProductAvailabilityInfoRule for
        /// DeviceTypeId "ComfortPanel_StarterKits". The LOGO8, S7-1200 and S7-1500 starter kit
        /// lists below follow the same two-entry pattern, each from its own namespace.
        /// </summary>
        private static IEnumerable<IRule> ComfortPanelStarterKitsRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ComfortPanel_StarterKits.Auto.AllAutoRulesCompletedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ComfortPanel_StarterKits.ProductAvailabilityInfoRule();
        }

        /// <summary>
        /// Two entries for DeviceTypeId "CompactRtu": CreateArticleAutoRule, then the family's
        /// AllAutoRulesCompletedRule. The predicate compares the string with ==, so the test is
        /// ordinal and case-sensitive.
        /// </summary>
        private static IEnumerable<IRule> CompactRtuRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.CompactRtu.Auto.CreateArticleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.CompactRtu.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Used for DeviceTypeId "CompactSwitchModule". It pairs the family's Dc24Volt interface
        /// rule with its AllAutoRulesCompletedRule. Every device also matches the general Dc24Volt
        /// group, which yields its own CreateDc24VoltNetworkInterfaceAutoRule from the Dc24Volt
        /// namespace.
        /// </summary>
        private static IEnumerable<IRule> CompactSwitchModuleRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.CompactSwitchModule.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.CompactSwitchModule.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Selected when DeviceTypeId is any member of DeviceTypes.ConditionMonitoringSystems.All.
        /// Unlike most families, this list puts its AllAutoRulesCompletedRule last, so
        /// MaxTwoVibMuxModuleProBasicUnitRule and ProductDiscontinuedRule sit between
        /// NotExistsRackAutoRule and that entry.
        /// </summary>
        private static IEnumerable<IRule> ConditionMonitoringSystemsRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ConditionMonitoringSystems.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ConditionMonitoringSystems.MaxTwoVibMuxModuleProBasicUnitRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ConditionMonitoringSystems.ProductDiscontinuedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ConditionMonitoringSystems.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Used for DeviceTypeId "ConnectionBox". It holds the family's Dc24Volt interface rule and
        /// its AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> ConnectionBoxRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ConnectionBox.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ConnectionBox.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Three checks with no Auto-namespace entry and no AllAutoRulesCompletedRule. Only a
        /// device whose DeviceTypeId is exactly "Contactor" gets them.
        /// </summary>
        private static IEnumerable<IRule> ContactorRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Contactor.MaxOpenersExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Contactor.MaxAccessoryPolesExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Contactor.AsymmetricConfigurationRule();
        }

        /// <summary>
        /// Serves the group tested by IsDc24VoltDeviceOrNetwork, so every Device and every Network
        /// typed "Dc24Volt" is offered this list. Seven Auto-namespace entries come first, in
        /// order: interface creation, default values, error status, redundancy module, PS
        /// properties, mandatory infeed and redundant interfaces. Two checks follow, and the
        /// AllAutoRulesCompletedRule is placed last.
        /// </summary>
        private static IEnumerable<IRule> Dc24VoltDeviceAndNetworkRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto.SetDefaultValuesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto.CalculateDc24VoltErrorStatusAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto.ChangeRedundancyModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto.UpdatePsPropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto.SetMandatoryInfeedAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto.CreateRedundantNetworkInterfacesForDevicesAutoRule();

            yield return new Cyravex.SelectionTool.Business.Rules.Dc24Volt.SelectiveHedgingExceededByOutputCurrentRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Dc24Volt.PowerSupplyConnectedToSelfRule();

            yield return new Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Chosen when DeviceTypeId appears in DeviceTypes.DriveTechnology.All. One Auto-namespace
        /// entry and the AllAutoRulesCompletedRule come first. DeviceConfiguredCorrectlyRule
        /// follows, then the two sizer checks.
        /// </summary>
        private static IEnumerable<IRule> DriveTechnologyRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.DriveTechnology.Auto.SetOrderPropertyByDeviceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.DriveTechnology.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.DriveTechnology.DeviceConfiguredCorrectlyRule();
            yield return new Cyravex.SelectionTool.Business.Rules.DriveTechnology.SizerDeviceNameChangeNotAllowedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.DriveTechnology.SizerCompletedRule();
        }

        /// <summary>
        /// Two entries for DeviceTypeId "Y_LINK": CreateArticleAutoRule and the
        /// AllAutoRulesCompletedRule from the ET200_Y_Link namespace.
        /// </summary>
        private static IEnumerable<IRule> Et200_Y_Link()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_Y_Link.Auto.CreateArticleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_Y_Link.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Serves DeviceTypeId "ET200_AL". Nine Auto-namespace entries come first; the two
        /// connection rules and NotExistsRackAutoRule precede the slot renaming and slot distance
        /// rules. Then comes the AllAutoRulesCompletedRule and ten checks, including separate
        /// input, output and sum address-space checks.
        /// </summary>
        private static IEnumerable<IRule> Et200AlRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.Auto.ConnectInterfaceModuleWithIoModulesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.Auto.ConnectSecondRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.Auto.RemoveInterfaceConnectionAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.Auto.RenameSlotsAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.Auto.SlotDistanceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.Auto.DisableRackOrderAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.Auto.SetArticlePropertiesAutoRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.AdressSpaceInputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.AdressSpaceOutputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.AdressSpaceSumExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.FirstModuleNotConnectedToImRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.MaxOneInterfaceModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.NoGapBetweenModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.NoInterfaceModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200Al.PhaseCurrentExceededRule();
        }

        /// <summary>
        /// Serves DeviceTypeId "ET200_ECOPN". Three Auto-namespace entries are followed by the
        /// AllAutoRulesCompletedRule and five checks, ending with NoArticleRule.
        /// </summary>
        private static IEnumerable<IRule> Et200EcoPnRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ECOPN.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ECOPN.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ECOPN.Auto.SetArticlePropertiesAutoRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ECOPN.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ECOPN.OnlyOneRackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ECOPN.TemperatureModuleNotFittingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ECOPN.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ECOPN.PhaseCurrentExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ECOPN.NoArticleRule();
        }

        /// <summary>
        /// Two entries for DeviceTypeId "Im174", taken from the Et200_Im174 namespace, whose
        /// spelling differs from the other ET200 families.
        /// </summary>
        private static IEnumerable<IRule> Et200Im174()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Et200_Im174.Auto.CreateArticleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200_Im174.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Serves DeviceTypeId "ET200_ISP". Nine Auto-namespace entries, including
        /// SetSimaticSiplusCatalogRule, come before the AllAutoRulesCompletedRule. Twenty-one
        /// checks follow, ending with MaxTerminalModuleCountInRackRule.
        /// </summary>
        private static IEnumerable<IRule> Et200ISpRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto.AdaptDoRelayModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto.AdaptTerminalModulesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto.MustChangedRackLengthAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto.InterfaceModuleAccessoriesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto.PowerSupplyAccessoriesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto.SetArticlePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto.AdaptPowerSupplyCurrentAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto.SetSimaticSiplusCatalogRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.DifferentAddressRedundantImRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.FailsafeModulesNoFailsafeDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.NoElectronicModulePluggedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.NoPowerSupplyPluggedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.NoGapBetweenModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.MaxModulesExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.LoadCurrentExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.MoreThanOneHousingSelected();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.NoModuleOnLastTerminalModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.DoRelayWrongTerminalModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.TerminalDifferentTechnologiesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.DeviceWiderThanHousingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.WatchdogForDigitalOutputRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.RackWidthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.HousingNotHorizontalRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.WidthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.NoRedundantPowerSupplyRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.TemperatureModuleNotFittingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_ISP.MaxTerminalModuleCountInRackRule();
        }

        /// <summary>
        /// Serves DeviceTypeId "ET200_MP". Thirteen Auto-namespace entries come before the
        /// AllAutoRulesCompletedRule, and the slot cover rule is yielded right after it. Thirty
        /// checks follow. Among them are six whose names start with ActiveBackplane, four of which
        /// come at the end of the list.
        /// </summary>
        private static IEnumerable<IRule> Et200MpRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.Is32ModulesAllowedAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.ChangeSlotCountByImAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.RenameSlotsByImAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.ChangeSlotZeroVisibilityAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.ChangeSlotsByActiveBackplaneBusAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.SetArticlePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.MustChangedRackLengthAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.SetSimaticSiplusCatalogRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.AddPlugForDirectConnectionAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.AddActiveBackplaneRackInOrderListRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.SetSupplyVoltageConnectedAutoRule();

            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.AllAutoRulesCompletedRule();
            // Auto rules for slot cover must be after all auto rules
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.AddActiveBackplaneSlotCoversAutoRule();

            // This is the first check after the slot cover rule. From here to the end of the list
            // the entries are checks only, so changes to the Auto-namespace part belong above the
            // AllAutoRulesCompletedRule or, for slot covers, directly after it.
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.AdressSpaceInputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.AdressSpaceOutputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.DeviceWidthFitsFor19InchCabinetRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.ElectronicModuleNoFrontConnectRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.FailsafeModulesNoFailsafeDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.FailsafeDeviceWithBasicImRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.LoadPowerExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.MaxModulesExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.MaxOneInterfaceModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.MaxThreePowerSupplyModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.ModuleNotForBasicImRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.NoGapBetweenModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.ActiveBackplaneNoGapBetweenModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.NoInterfaceModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.NoIntegrationForSelectEngineeringSystemRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.NoPowerSupplyForImsWithoutBackplaneBusRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.PowerSupplyNotEnoughRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.RackWidthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.TemperatureModuleNotFittingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.UseSystemPowerSupplyRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.NoPowerModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.PayLoadLengthRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.DeratingAnalogInputChannelRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.PowerSupplyNotAllowedForSelectedSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.ActiveBackplaneNotCompatibleImRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.ActiveBackplaneCommunicationModuleCompatibilityRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.ActiveBackplaneUseSystemPowerSupplyRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Mp.ActiveBackplaneSlotCoversRequiredRule();
        }

        /// <summary>
        /// Serves DeviceTypeId "ET200_M". The three active backplane bus entries come before
        /// NotExistsRackAutoRule at the head of the list. Thirteen Auto-namespace entries and the
        /// AllAutoRulesCompletedRule are followed by thirty-four checks.
        /// </summary>
        private static IEnumerable<IRule> Et200MRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.Auto.UserPluggedActiveBusModuleOnSecondSlotAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.Auto.ActiveBackplaneBusModulesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.Auto.AutoActiveBusModuleOnSecondSlotAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.Auto.FrontConnectorCountChangeAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.Auto.MustChangedRackLengthAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.Auto.CableCellForDi326ExAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.Auto.RedundantPowerSupplyModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.Auto.RedundantInterfaceModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.Auto.SeparatorModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.Auto.SetArticlePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.Auto.SetSimaticSiplusCatalogRule();

            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.WrongRedundantInterfacemoduleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.ActiveBackplaneBusAccessoriesPluggedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.ActiveBackplaneBusNotWith160mmRackTypeRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.ActiveBackplaneBusAllowedPowerSupplyWidthRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.TwoBusModulesInActiveBackplaneBusSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.NoGapInActiveBackplaneBusRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.AdressSpaceInputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.AdressSpaceOutputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.Cp340WithRedundantInterfacemoduleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.DeviceWidthFitsFor19InchCabinetRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.AsiSlavesExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.FailsafeLevelNotSetRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.FailsafeModulesNoFailsafeDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.FrontConnectorDifferentTechRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.MaxModulesExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.MaxOneInterfaceModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.MaxOneSeparatorModulePerRackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.ModuleNotForStandardInterfacemoduleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.ModuleOnWrongBusmoduleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.NoGapBetweenModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.NoInterfaceModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.NotFailsafeRightOfFailsafeModulesRule();
            // These two compatibility checks carry "Info" in their names, as do ExZoneInfoRule and
            // others in this provider. The class name alone does not show how their results differ
            // from the other checks.
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.ModuleNotWithS71500FControllerCompatibleInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.ModuleNotWithS712001500ControllerCompatibleInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.RackWidthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.PowerSupplyNotEnoughRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.TemperatureModuleNotFittingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.WidthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.SiwarexWithS1200Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.ExZoneInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.AutoActiveBackplaneBusForExModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200M.ArticleCanNotOperateWithProfinetRule();
        }

        /// <summary>
        /// Serves DeviceTypeId "ET200_PRO". Nine Auto-namespace entries come first, including
        /// MaxEncoderCurrentAutoRule. After the AllAutoRulesCompletedRule come forty checks,
        /// covering module order, current limits, length and rack size.
        /// </summary>
        private static IEnumerable<IRule> Et200ProRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto.AddBackplaneBusForMotorstarterkAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto.ImWithCpuChSlotNamesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto.MustChangedRackLengthAndHeightAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto.AddPlugForDirectConnectionAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto.SetArticlePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto.DisableSizerCpuSlotAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto.MaxEncoderCurrentAutoRule();

            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.AdressSpaceInputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.AdressSpaceOutputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.Modules400VNeedsPlugRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.NoInterfaceModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.MotionControlNoCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.NoGapBetweenModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.TwoPowerModuleElectronicNextRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.RsmAfterAsmRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.LastModuleFswitchRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.LastModuleSafetyRepairSwitchRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.LastModuleInterfaceModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.LastModulePowerModuleElectronicRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.Cpv14NoAccessoriesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.Cpv10NoAccessoriesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.NoSlrOrFSwitchLeftFromAsmRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.Max3AsmAfterFrsmRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.MaxBackplaneBusWidthExceedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.MaxL1CurrentExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.MaxL2CurrentExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.MaxLengthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.MaxLength1mRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.MaxModuleFrequencyExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.MaxModuleElectronicExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.MaxModuleMotorstarterExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.ModuleNotFittingForEthernetIpRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.MoreThanOneFswitchPerGroupRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.FirstModule400LoadgroupNoInfeedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.ModulesNoFrailBetweenFswitchRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.DigitalOutputMisplacedInDisconnectionGroupRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.NoFrsmOrFswitchLeftFromFfuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.FrequencyConRightFromDisconModRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.ElectronicMsRightFromFsSlRsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.FailsafeModulesNoFailsafeDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.FrequencyConverterBridgedDicsonRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.RackWidthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.RackHeightExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.SizerCpuNotChangeableRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Et200Pro.LoadGroupCurrent400VExceededRule();
        }

        /// <summary>
        /// Serves DeviceTypeId "ET200_BL". Two Auto-namespace entries and one temperature check,
        /// with no AllAutoRulesCompletedRule between them.
        /// </summary>
        private static IEnumerable<IRule> Et200BlRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_BL.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_BL.Auto.CreateDc24VoltNetworkInterfaceAutoRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ET200_BL.TemperatureModuleNotFittingRule();
        }

        /// <summary>
        /// Serves DeviceTypeId "ET200_SP" and is the largest list here. Twenty-five Auto-namespace
        /// entries come before the AllAutoRulesCompletedRule, and one hundred checks always follow.
        /// A last check is added only when its feature flag is enabled.
        /// </summary>
        private static IEnumerable<IRule> Et200SpRules()
        {
            // CleanSlotVisibilityAutoRule is first in this family, while S71500Rules yields its
            // rule with the same name after SetSlotsForModuleAutoRule. So the position of that
            // rule is specific to each family.
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.CleanSlotVisibilityAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.ChangeSlotCountAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.ColorCodeLabelAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.NotExistsEt200AlRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.DisableRackOrderAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.SlotDistanceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.MustChangedRackLengthAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.FindLoadGroupsAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.ReferenceLabelAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.SetArticlePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.SetSupplyVoltageServoDrivesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.TerminalElementAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.AddPlugForDirectConnectionAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.RenameSlotByEt200AlAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.ImWithCpuChangeSlotNamesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.SetSimaticSiplusCatalogRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.DisableSizerCpuSlotAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.PlugArticlesIntoPowerSupplyPotentialGroupAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.ReplaceOrphanedMultiSlotBaseUnitAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.InsertBaseUnitCoverAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.SetSlotsForModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.SetTemperatureBySiplusClassificationAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.RedundantInterfaceModuleAutoRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.AllAutoRulesCompletedRule();

            // The checks start here with the two redundancy checks. WrongCpuImForRedundancyRule, a
            // third redundancy-related check, comes at the very end of the list, just before the
            // flag-dependent entry.
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.RedundancyAndMotionControlIncompatibilityRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.RedundancyAndStep7V5IntegrationIncompatibilityRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.AddressSpaceInputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.AddressSpaceOutputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.AsInterfaceModuleWrongBuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.AsiSlavesExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.BaSendModuleSupportedImRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.BaSendModuleSlotPositionRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.ConfigurationControlBaseUnitInfeedMissingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.ColorCodeLabelForModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.DefaultSumCurrentNotChangedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.DeratingAnalogOutput4ChannelRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.AsiFcmWithoutAsiMasterRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.AsiFcmOnlyOneInAsiMasterNetworkNecessaryRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.AsiFcmMaxTwoInAsiMasterNetworkRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.DeratingAnalogOutput2ChannelRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.DpMasterMultiRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.DpMasterOnlyAfterImSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.DpMasterWithoutImCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.ElectronicModuleWithoutBaseUnitRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.EmptyBaseUnitBeforeMotorstarterLoadGroupRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.AiEnergyMeter400VacStNotCompatibleWithEnergySuiteRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.FailsafeDeviceWithControllerOrFailsafeCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.OneBaseUnitPerModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.FailsafeLevelOnlySil2Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.FailsafeFrqConstraintsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.FailsafeMotorstarterFailsafePowerModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.FirstBaseUnitWithInfeedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.FirstModule500VLoadGroupNoInfeedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.HighSpeedImMaxDeviceWidthRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.HighSpeedImMaxAddressSpacePerModulehRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.BaseUnitLoadGroupCurrentExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.BaseCarrierLoadGroupCurrentExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.LoadGroup500VCurrentExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.MaxOneBaSendRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.MaxModuleCountRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.MaxEtConModulesCountNextCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.MaxInterfaceModulesCountRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.ModuleNotFittingForPmeFRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.ModulesRequireOtherPpModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.FailsafeMotorstarterBaseUnitPositionInRackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.FailsafeMotorstarterMax10DalrilinRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.MotorstarterNeedsFanRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.MotorstarterShipBuildingInstallationRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.MotorstarterVerticalInstallationRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.MotorStarterBuNewFDiPotentialGroupRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.MultiFieldLimitedUsableRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.MultiFieldNotUsableRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.FailsafeMotorstarterMax20ForFailsafePowerModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.NoGapBetweenModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.NoInterfaceModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.MotionControlNoCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.NoAddressSpaceReservedForStatusRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.NoAlModulesInSpRackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.NoSpModulesInAlRackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.RackWidthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.StandardAndFailsafeModuleMixedInPmLoadGroupRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.ExLoadGroupCurrentExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.TemperatureModuleNotFittingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.AiEnergyAfterInterfaceModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.PayLoadLengthRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.Et200SpAddressSpaceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.EnergyMeterAddressSpaceChangedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.FailsafeModulesNoFailsafeDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.CpSupportedCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.CpMaximumCountRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.CpSlotPositionRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.CpMaxLenghtRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.SizerCpuNotChangeableRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.CpuNotSizerBasisCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.ShowBusCycleInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.RtdTcModulThermocoupleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.TechnologyModuleChargingPluggedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.TechnologyModuleServoDriveLoadGroupRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.PotDisLoadGroupContainsOtherIoModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.MultiHotSwapNotSupportedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.NoABaseUnitInU0PotentialGroupRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.UseExternalOrBiggerPowerSupplyRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.UseExternalPowerSupplyRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.UseExternalOrBiggerPowerSupplyInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.UseExternalPowerSupplyInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.NoPowerModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.TwoSlotBusAdapterRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.ValveTerminalUnsupportedImRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.ValveTerminalsNeedOwnLoadGroupsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.NotEnoughEmptySlotsForValveTerminalRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.MaxBackplaneBusWidthRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.OnlyAllowedInfeedWithA0A1BaseUnitRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.InfeedOrB1AfterB1Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.SitransTechnologyModulePluggedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.BasicInterfaceModuleWithServoDrivesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.ExPowerModuleInLoadGroupsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.OnlyExModulesInExLoadGroupsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.NoExModulesForHighSpeedImRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.PrecedingModuleForExLoadGroupsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.ExPowerModuleNotAfterExPowerModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.OnlyExLoadGroupsAfterExLoadGroupRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.WrongCpuImForRedundancyRule();

            // The flag mode is read each time enumeration reaches this point, not when the
            // provider is created. Any mode other than EnabledMode leaves the rule out. Because it
            // is the last possible element, switching the flag changes only the end of the
            // sequence: 100 checks without it, 101 with it.
            if ((FeatureFlags.Service.GetMode(NoDifferentVoltagesInSameLoadGroupRuleFeature.Instance) == NoDifferentVoltagesInSameLoadGroupRuleFeature.EnabledMode))
            {
                yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP.NoDifferentVoltagesInSameLoadGroupRule();
            }
        }

        /// <summary>
        /// Two entries for DeviceTypeId "SIMATIC_CFU": NotExistsRackAutoRule and the
        /// AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> SimaticCfuRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.SIMATIC_CFU.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SIMATIC_CFU.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Serves DeviceTypeId "ET200_SP_HA". Equality is exact, so this device gets only this list
        /// and not Et200SpRules. Seven Auto-namespace entries and the AllAutoRulesCompletedRule
        /// come first, then the checks, with a flag-gated block in the middle.
        /// </summary>
        private static IEnumerable<IRule> Et200SpHaRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto.MustChangedRackLengthAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto.SetSlotsForModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto.CleanSlotVisibilityAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto.SetArticlePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto.CreatePeripheryCarrierModuleAutoRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.FirstBaseUnitWithInfeedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.ValveTerminalAfterBaseUnitCoverRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.ValveTerminalsNeedOwnLoadGroupsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.InvalidModuleOnCarrierModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.CarrierModuleSlotsWithoutCoverRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.InterfaceModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.MaxLengthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.PeripheryModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.RedundancyOnlyInEvenSlotsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.LoadGroupWithMixedRedundancyPeripheryRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.NoGapBetweenModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.FirstTerminalBlockWithInfeedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.FirstModule500VLoadGroupNoInfeedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.LoadGroupCurrentExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.LoadGroup500VCurrentExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.AccessoryNotAllowedInRackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.ExLoadGroupCurrentExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.TemperatureModuleNotFittingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.NotEnoughEmptySlotsForValveTerminalRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.ExPowerModuleInLoadGroupsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.OnlyExModulesInExLoadGroupsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.ExPowerModuleNotAfterExPowerModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.OnlyExLoadGroupsAfterExLoadGroupRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.ExModuleNotAllowedOnCarrierModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.AddressSpaceOutputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.AiEnergyAfterInterfaceModuleRule() ;
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.AddressSpaceInputExceededRule();

            // Six motorstarter checks are inserted only when the SpHaMotorstarterFeature mode
            // equals EnabledMode, and the flag is read again on each enumeration. The two base
            // unit checks after the block are yielded either way. With the flag off they directly
            // follow AddressSpaceInputExceededRule; with it on, six entries come between them.
            if ((FeatureFlags.Service.GetMode(SpHaMotorstarterFeature.Instance) == SpHaMotorstarterFeature.EnabledMode))
            {
                yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.MotorstarterNeedsFanRule();
                yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.EmptyBaseUnitBeforeMotorstarterLoadGroupRule();
                yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.MotorstarterShipBuildingInstallationRule();
                yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.NoLoadGroupsAfterMotorstarterRule();
                yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.MotorstarterVerticalInstallationRule();
                yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.MotorstarterNotAllowedOnCarrierModulesRule();
            }

            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.ElectronicModuleWithoutBaseUnitRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.OneBaseUnitPerModuleRule();
        }

        /// <summary>
        /// Serves DeviceTypeId "ET200_S". Sixteen Auto-namespace entries come before the
        /// AllAutoRulesCompletedRule and sixty-five checks after it. Among the Auto entries,
        /// FindLoadGroupsAutoRule precedes MaxSumCurrentAutoRule in the sequence.
        /// </summary>
        private static IEnumerable<IRule> Et200SRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.Auto.AddPenBlockAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.Auto.AddPowerBusJumperToSpacerModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.Auto.BrakeControlNewSlotAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.Auto.ChangeSlotCountByImAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.Auto.DeleteNamelessSlotsAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.Auto.DistanceModuleNewSlotAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.Auto.DpMasterInterfaceNewSlotAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.Auto.FkitStandardMotorStarterSolutionLocalLoadGroupAutoRule();
            // This class comes from the Et200S namespace. Its name differs only in letter case
            // from the ET200S namespace of the neighbouring entries. C# namespace names are
            // case-sensitive, so these are two separate namespaces.
            yield return new Cyravex.SelectionTool.Business.Rules.Et200S.Auto.ImWithCpuChangeSlotNamesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.Auto.MustChangedRackLengthAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.Auto.SetArticlePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.Auto.FindLoadGroupsAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.Auto.MaxSumCurrentAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.Auto.SetSimaticSiplusCatalogRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.Auto.AllAutoRulesCompletedRule();

            // The checks start here. The first three concern additional terminals, and the list
            // ends with SiwarexWithS71500Rule.
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.AdditionalTerminalAlreadyExistsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.AdditionalTerminalEndsOnWrongTeRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.AdditionalTerminalHasNoEndRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.AddressSpaceSiModuleToBigRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.AdressSpaceInputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.AdressSpaceOutputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.AvailableForIm1513PNHighSpeedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.ConfigurationControlDevicePropertyNotSetRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.ConfigurationControlMoreThanOnePowermoduleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.ConfigurationControlNotOnPowermoduleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.ConfigurationControlWrongInterfacemoduleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.ConfigurationControlWrongPowermoduleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.ConnectionModuleNotAssignedToSolutionLocalLoadGroupRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.ConnectionModulesNextToEachOtherRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.ContactMultiplierNoPowermoduleFailsafeRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.DeviceWidthFitsFor19InchCabinetRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.DirectStarterNoDistanceModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.DpMasterMultiRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.DpMasterWithoutImCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.ElectronicmoduleFdoInSil3LoadGroupRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.ElectronicmoduleWrongPowermodulRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.FailsafeLevelOnlySil2Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.FailsafeModuleAfterPmeFRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.FailsafeElectronicmoduleNoFailsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.FailsafeModulesNoFailsafeDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.ForeignProductPluggedInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.LoadGroupCurrentExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.LoadGroup400VCurrentExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.MaxDeviceWidthForImExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.MaxDeviceWidthVerticalMotorstarRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.MaxModulesExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.MaxOneInterfaceModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.ModuleNotFittingForDeviceNetRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.ModuleNotFittingForEthernetIpRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.ModuleNotFittingForPmeFRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.MoreThanOneBrakeControlPerMotorstarterRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.MoreThanOneDistanceModulePerMotorstarterRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.MoreThanOnePowermodulePmdF3InSolutionLocalLoadgroupRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.MotorstarterSameInfeedWrongHeightRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.MotorstarterWrongPowermoduleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.NoGapBetweenModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.NoInterfaceModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.NoModulesAfterInterfacemoduleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.PowermoduleIsLastModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.PowermoduleF3NotNextToF1F2F4Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.PowermoduleFdrivesStandardModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.PowermoduleMotorstarterFailsafeModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.PowermoduleNotProfisafeRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.PowermoduleRoNotWithProfinetIntRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.PowermodulesSideBySideRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.PowermoduleTensionNotForModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.RackWidthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.SoftstarterInSolutionLocalLoadgroupRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.SolutionLocalLoadgroupNotClosedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.StandardInterfacemoduleDevicePrRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.TemperatureModuleNotFittingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.TerminalDifferentTechnologiesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.TerminalmoduleFirstNoInfeedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.TerminalmoduleFirstPmdF1F2NotPfRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.TerminalmoduleMissingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.TerminalmoduleToHighForAdditionRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.WidthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ET200S.SiwarexWithS71500Rule();
        }

        /// <summary>
        /// Selected for networks whose NetworkType is "Ethernet". DefaultSubnetMaskAutoRule comes
        /// before DefaultAddressAutoRule, and three address or count checks follow the
        /// AllAutoRulesCompletedRule. An Ethernet network also passes IsProfinetDeviceOrNetwork, so
        /// it gets IoControllerRules as well.
        /// </summary>
        private static IEnumerable<IRule> EthernetRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Ethernet.Auto.DefaultSubnetMaskAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Ethernet.Auto.DefaultAddressAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Ethernet.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Ethernet.DuplicateAddressRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Ethernet.InvalidAddressRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Ethernet.MaxIoDeviceCountExceededRule();
        }

        /// <summary>
        /// Serves DeviceTypeId "ExtensionUnit". It uses the same rule names as ComfortPanelProRules
        /// but from the ExtensionUnit namespace. Here ModulesInConnectedSlotsRule follows the
        /// AllAutoRulesCompletedRule, and the three RFID reader checks close the list.
        /// </summary>
        private static IEnumerable<IRule> ExtensionUnitRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ExtensionUnit.Auto.SetRackInfosAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ExtensionUnit.Auto.SetKp12ModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ExtensionUnit.Auto.RfidReaderSelectedAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ExtensionUnit.Auto.SetDefaultPropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ExtensionUnit.Auto.ClearLabelTextPropertyAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ExtensionUnit.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ExtensionUnit.ModulesInConnectedSlotsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ExtensionUnit.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ExtensionUnit.ExtensionUnitsCountExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ExtensionUnit.ColorSelectableInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ExtensionUnit.TwoEmergencyStopSwitchProExtensionUnitRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ExtensionUnit.RfidReaderInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ExtensionUnit.RfidReaderSlotsAlreadyTakenRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ExtensionUnit.RfidReaderOnlyOneInExtensionRackSelectedRule();
        }

        /// <summary>
        /// Catch-all list for the group tagged FinalGeneralRulesNamespace, whose predicate accepts
        /// any object. Checks and GeneralFinal Auto entries are mixed, without one
        /// AllAutoRulesCompletedRule separating them. The equipment identifier rules, which do have
        /// one, are inserted near the end. GetRulesGroups calls ToList on this sequence, so the
        /// whole body runs once each time that group is produced.
        /// </summary>
        private static IEnumerable<IRule> FinalGeneralRules()
        {
            // The editions service comes from the static ServiceLocator instead of being injected,
            // and a new lookup happens on every enumeration. The same instance is both tested
            // below and passed to HiddenArticleAndDeviceTypeRule. So the rule gets the service
            // whose state decided that it is included.
            var editionsService = ServiceLocator.Current.GetInstance<IEditionsService>();

            // If IsSomeEditionEnable is false, the hidden-article rule is left out entirely
            // instead of being added unused. The list then starts with
            // NonPersistentArticlePropertiesAutoRule. The count of final rules therefore differs
            // by one between the two cases.
            if (editionsService.IsSomeEditionEnable)
                yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.HiddenArticleAndDeviceTypeRule(editionsService);

            // Setzen der Artikel Properties die nicht gepersistiert werden
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.NonPersistentArticlePropertiesAutoRule();

            // The cleanup entries follow a fixed order in the sequence:
            // DeleteRedundantNetworksAutoRule comes before the placement and order quantity rules,
            // and DeleteUnconnectedNetworksAutoRule comes after the IO-Link cleanup entries.
            // PlacementAutoRule also comes earlier in the sequence than NetworkPlacementAutoRule.
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.DeleteRedundantNetworksAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.DeleteSizerDeviceProjectAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.PlacementAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.ResetDeviceLocationAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.SetBasisConfigurationOptionAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.OrderQuantityRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.DeleteContextlessOrderDeltasAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.DeleteEmptyArticleContainersAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.DeleteOrphanedIoLinkDevicesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.RemoveEmptyIoLinkNetworkAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.DeleteUnconnectedNetworksAutoRule();

            // Checks and further GeneralFinal Auto entries alternate from here on.
            // DeleteOrphanedIoLinkConnectionAutoRule is yielded much later than
            // DeleteOrphanedIoLinkDevicesAutoRule, with ProfinetEthernetNetworkMixedRule right
            // before it.
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.FailsafeApplicationRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.OrderWinCcRuntimeAsIpcPackageAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.FieldPgStep7ConnectionAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.SoftwareConnectionsAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.NetworkPlacementAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.SizerProjectNotExtendibleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.ConfigurationOptionsReferToTheWholeSetupRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.ModuleNotAssignedToAnyConfigurationOptionRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.ArticlePhaseOutRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.SizerConnectionNotRemovableRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.ProfinetEthernetNetworkMixedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.DeleteOrphanedIoLinkConnectionAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.SizerDevicesOnlyInSizerProjectRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.IdentReadersWithoutTransponderRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.IdentReadersWithoutCommunicationRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.ReaderToCommunicationModuleExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.MaxIoLinkReaderV1X1Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.ArticlesMovedByRepairerRule();
            // The two plugin transaction notification entries are placed next to each other,
            // followed directly by ForcedRollbackRule and OptimizeArticleOrderQuantitiesAutoRule.
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.PluginTransactionNotificationAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.PluginTransactionNotificationListenerAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.ForcedRollbackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.OptimizeArticleOrderQuantitiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.NameLengthExceedsLimitsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.ArticleDisabledViaMotionPropertiesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.OnlyOneConnectionToANetworkOfASelectivityModuleRule();

            // A run of twelve entries begins here. Nine of their names start with RedundantDevice
            // or concern MRP rings and X2 networks. SetOrderPropertiesOfPseudoArticlesRule is
            // placed inside the run, just before ImInMrpRingHasNoS2RedundancyRule.
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.RedundantDeviceHasNoRingConfigurationRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.RedundantDeviceHasMoreThanOneRingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.RedundantDeviceHasExactlyOneRingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.RedundantDeviceIsNotDirectlyConnectedToItselfRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.RedundantDeviceHasWrongClientsInNetworkRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.RedundantDeviceHasTooManyArticlesInRingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.RedundantDeviceHasPlcInRingCausingHigherSyncLoadRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.RedundantDeviceDoesNotUseAllPortsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.PnCouplerInX2NetworkOfUnsupportedArticleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.RedundantDeviceHasPlcConnectedToX2Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.SetOrderPropertiesOfPseudoArticlesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.ImInMrpRingHasNoS2RedundancyRule();
            
            // Two single checks placed between the ring checks and the equipment identifier block.
            // They keep their position relative to the inserted block whatever the flag and
            // edition state.
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.TmEccLoadGroupNotCompatibleRule();

            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.HSyncNotSupportedRule();

            // Equipment Identifiers
            foreach (var equipmentIdentifierRule in EquipmentIdentifierFinalRules())
                yield return equipmentIdentifierRule;
            

            // These three checks come after the equipment identifier block. Two of them come from
            // the S7_1200 and S71500 namespaces but sit in this catch-all final list. Their
            // group's predicate accepts any object, not only devices of those types.
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.SiplusRicWithCpuAndMemoryCardSelectedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.IePbLinkRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.IePbLinkRule();
        }

        /// <summary>
        /// Yields the groups lazily and in the order written. Except for the two general groups,
        /// each group gets a rule iterator that has not run yet, so its rules are built when that
        /// sequence is enumerated. Predicates compare DeviceTypeId with == (ordinal,
        /// case-sensitive) or test membership in DeviceTypes lists. They do not exclude one
        /// another: every Device passes both the Profinet and the Dc24Volt predicate.
        /// </summary>
        public override IEnumerable<IRulesGroup> GetRulesGroups()
        {
            // Only the initial and final general groups use the constant _ => true and pass a
            // namespace argument. ToList runs their iterators right at these yields, so the group
            // holds a fixed list. The equipment identifier splice and the editions check are done
            // while GetRulesGroups advances, not later.
            yield return CreateRulesGroup<object>(
                _ => true,
                InitialGeneralRules().ToList(),
                InitialGeneralRulesNamespace);

            // FinalGeneralRules runs completely at this point each time GetRulesGroups is
            // enumerated this far. So the ServiceLocator lookup and the IsSomeEditionEnable test
            // happen once per enumeration of this method.
            yield return CreateRulesGroup<object>(
                _ => true,
                FinalGeneralRules().ToList(),
                FinalGeneralRulesNamespace);

            // Union removes duplicates from the combined controller and IO system lists, and
            // Contains then tests the device's DeviceTypeId against them. The union is built
            // inside the lambda, so it is rebuilt on every predicate call.
            yield return CreateRulesGroup<Device>(
                d => (DeviceTypes.Controller.All.Union(DeviceTypes.IoSystems.All))
                    .Contains(d.DeviceTypeId),
                SiplusRules());

            // Example: a device with DeviceTypeId "S7_300" matches this group. It also matches the
            // Siplus group if the controller or IO system lists contain that id, and the Profinet
            // and Dc24Volt groups, which accept every Device.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "S7_300",
                S7300Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "S7_400",
                S7400Rules());

            // "S7_1500" also satisfies the engineering software group further down, so such a
            // device gets both S71500Rules and EngineeringSoftwareRule. Equality is exact, so
            // "S7_1500_StarterKits" or "S7_1500_Drive_Controller" never reaches S71500Rules.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "S7_1500",
                S71500Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "S7_1200",
                S71200Rules());

            // The id "S7_1200_G2" is distinct from "S7_1200" under == comparison. A G2 device
            // therefore gets only S71200G2Rules and none of the S71200Rules.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "S7_1200_G2",
                S71200G2Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "S7_1500_StarterKits",
                S71500StarterKitsRules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "S7_1200_StarterKits",
                S71200StarterKitsRules());

            // Devices with this id also pass the next predicate, so they get both the
            // Software_Controller list and the three IPC connection rules.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "S7_1500_Software_Controller",
                S71500SoftwareController());

            // For "S7_1500_Software_Controller" the || stops early and IsIpcDeviceType is not
            // called. Any other id triggers a call to the product service. A device it recognises
            // as IPC gets these connection rules and also IpcRules further down.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "S7_1500_Software_Controller" || _productService.IsIpcDeviceType(d.DeviceTypeId),
                SoftwareControllerIpcRules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "S7_1500_Drive_Controller",
                S71500DriveControllerRules());

            // Matches three ids: "S7_1500", "STEP7V13" and "STEP7V18". All three get the single
            // EngineeringSoftwareRule from the ConnectionRules namespace.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "S7_1500" ||
                     d.DeviceTypeId == "STEP7V13" ||
                     d.DeviceTypeId == "STEP7V18",
                S71500EngineeringSoftwareRules());

            // The id "FieldDataEnablement" is mapped to SimaticFDERules, whose name does not
            // contain that id.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "FieldDataEnablement",
                SimaticFDERules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "SimaticNetSoftware",
                SimaticNetSoftwareRules());

            // Each ET200 group from here on matches exactly one DeviceTypeId written with
            // underscores, such as "ET200_AL". An id spelled differently, for example without the
            // underscore, matches none of them.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ET200_AL",
                Et200AlRules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ET200_ECOPN",
                Et200EcoPnRules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ET200_ISP",
                Et200ISpRules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ET200_M",
                Et200MRules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ET200_MP",
                Et200MpRules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ET200_PRO",
                Et200ProRules());

            // "ET200_BL" gets only the three-entry Et200BlRules list through this group, plus
            // whatever the groups that accept every Device add.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ET200_BL",
                Et200BlRules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ET200_SP",
                Et200SpRules());

            // "ET200_SP_HA" and "ET200_SP" are different strings under ==. Each family gets only
            // its own list, even though many of their check names are the same.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ET200_SP_HA",
                Et200SpHaRules());

            // The id "ET200_S" maps to Et200SRules, whose entries come from the ET200S namespace
            // and one Et200S namespace.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ET200_S",
                Et200SRules());

            // The id "Y_LINK" maps to the method Et200_Y_Link. The "Im174" and "Rs485isCoupler"
            // groups below likewise use method names that differ from the id.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "Y_LINK",
                Et200_Y_Link());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "Im174",
                Et200Im174());

            // The comparison is case-sensitive, so only the exact spelling "Rs485isCoupler"
            // selects Rs485IsCoupler.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "Rs485isCoupler",
                Rs485IsCoupler());

            yield return CreateRulesGroup<Device>(
                d => (d.DeviceTypeId == "SIMATIC_CFU"),
                SimaticCfuRules());

            // "LOGO8" and "LOGO8_StarterKits" are separate ids, and each selects only its own
            // list.
            yield return CreateRulesGroup<Device>(
                d => (d.DeviceTypeId == "LOGO8"),
                Logo8Rules());

            yield return CreateRulesGroup<Device>(
                d => (d.DeviceTypeId == "LOGO8_StarterKits"),
                Logo8StarterKitsRules());

            // Uses the same IsIpcDeviceType call as the software-controller group. Any id the
            // product service accepts therefore gets IpcRules here and SoftwareControllerIpcRules
            // above.
            yield return CreateRulesGroup<Device>(
                d => _productService.IsIpcDeviceType(d.DeviceTypeId),
                IpcRules());

            #region Industrial Communication

            // Any returns true only for a list entry that is not "IWLAN" and equals the device's
            // id. Example: a device typed "IWLAN" fails both conditions at once, so it never gets
            // IndustrialCommunicationRules and gets IwlanRules from its own group. Other ids in
            // the list still match.
            yield return CreateRulesGroup<Device>(
                    d => (DeviceTypes.IndustrialCommunication.GetAll().Any(ic => "IWLAN" != ic && ic == d.DeviceTypeId)),
                    IndustrialCommunicationRules());

            // The id "Industrial_IoT_Gateways_Devices" maps to ScalanceLpe9403Rules. The group's
            // string and its rule list have different names.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "Industrial_IoT_Gateways_Devices",
                ScalanceLpe9403Rules());

            // Each SCALANCE group below tests one exact id. Because the ids are compared with ==,
            // "ScalanceX000" and "ScalanceXB000" select different lists even though the strings
            // differ by one letter.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceX000",
                ScalanceX000Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceX100",
                ScalanceX100Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceX200",
                ScalanceX200Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceX300",
                ScalanceX300Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceX500",
                ScalanceX500Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXB000",
                ScalanceXb000Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXB100",
                ScalanceXb100Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXB200",
                ScalanceXb200Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXC100",
                ScalanceXc100Rules());

            // One id, "ScalanceXCM100_XCH100", selects a single shared list from the
            // ScalanceXCM100_XCH100 namespace.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXCM100_XCH100",
                ScalanceXcm100_Xch100Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXC200",
                ScalanceXc200Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXC300",
                ScalanceXc300Rules());

            // This id contains a hyphen, "ScalanceXC-400", unlike its neighbours. A device typed
            // "ScalanceXC400" would not match it.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXC-400",
                ScalanceXc400Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXF200",
                ScalanceXf200Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXM400",
                ScalanceXm400Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXP200",
                ScalanceXp200Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXR100WG",
                ScalanceXr100WgRules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXR300",
                ScalanceXr300Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXR300EEC",
                ScalanceXr300EecRules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXR300WG",
                ScalanceXr300WgRules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXRH300",
                ScalanceXrh300Rules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXRM300",
                ScalanceXrm300Rules());

            // "ScalanceXCM300" selects a list of three Auto-namespace entries with no
            // AllAutoRulesCompletedRule.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ScalanceXCM300",
                ScalanceXcm300Rules());

            // "NetworkSecurity", "OpticalLinkModules" and "NetworkTransitions" each select a short
            // list of Auto-namespace entries led by the family's Dc24Volt interface rule.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "NetworkSecurity",
                NetworkSecurityRules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "OpticalLinkModules",
                OpticalLinkModulesRules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "NetworkTransitions",
                NetworkTransitionsRules());

            // "IoLink" selects IoLinkRules. It is a DeviceTypeId test and does not cover networks.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "IoLink",
                IoLinkRules());

            // Devices typed "IWLAN" reach only this list within the communication groups, because
            // the earlier predicate excludes them by name.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "IWLAN",
                IwlanRules());

            #endregion

            #region Distributed IOs

            // This is the device-side group for "AsInterface". The network-side group with the
            // same string tests NetworkType further down.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "AsInterface",
                AsInterfaceRules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "AsInterfaceAccessories",
                AsInterfaceAccessoriesRules());

            #endregion

            #region Tools

            // The id "ApplicationSoftwareMigration" selects a list of three Auto-namespace
            // entries. "MigrationConsultingSupport" below selects a list that uses the same three
            // rule names from another namespace.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ApplicationSoftwareMigration",
                ApplicationSoftwareMigrationRules());

            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "MigrationConsultingSupport",
                MigrationConsultingSupportRules());

            // Any over DeviceTypes.Software.GetAll() is true when some entry equals the device's
            // id. GetAll is called again on every evaluation of this predicate.
            yield return CreateRulesGroup<Device>(
                d => DeviceTypes.Software.GetAll().Any(sw => sw == d.DeviceTypeId),
                SoftwareRules());
            #endregion

            #region Networks

            // The network groups type their predicate on Network and test NetworkType, not
            // DeviceTypeId. "AsInterface", "Profibus" and "Ethernet" each select their own list.
            yield return CreateRulesGroup<Network>(
               n => n.NetworkType == "AsInterface",
               AsInterfaceNetworkRules());

            yield return CreateRulesGroup<Network>(
               n => n.NetworkType == "Profibus",
               ProfibusRules());

            // An "Ethernet" network gets EthernetRules here and also IoControllerRules from the
            // next group, because IsProfinetDeviceOrNetwork accepts Ethernet as well as Profinet.
            yield return CreateRulesGroup<Network>(
               n => n.NetworkType == "Ethernet",
               EthernetRules());

            // The predicate is passed as a method group of type Identifiable, so one group covers
            // both devices and networks. Any Device qualifies; a network qualifies only with type
            // "Profinet" or "Ethernet".
            yield return CreateRulesGroup<Identifiable>(
                IsProfinetDeviceOrNetwork,
                IoControllerRules());

            // The type test o is WirelessLan is false for null and for every other
            // ITransmissionMedium, so only WirelessLan instances get WirelessLanRules.
            yield return CreateRulesGroup<ITransmissionMedium>(
                o => o is WirelessLan,
                WirelessLanRules());

            #endregion

            // Membership in DeviceTypes.PowerSupplies.All is tested with Any. Every such device
            // also gets the Dc24Volt list from the next group, as every Device does.
            yield return CreateRulesGroup<Device>(
                d => DeviceTypes.PowerSupplies.All.Any(ps => ps == d.DeviceTypeId),
                PowerSuppliesRules());

            // Uses IsDc24VoltDeviceOrNetwork. Example: a Device of any type passes; a Network with
            // NetworkType "Profibus" fails; a Network typed "Dc24Volt" passes.
            yield return CreateRulesGroup<Identifiable>(
                IsDc24VoltDeviceOrNetwork,
                Dc24VoltDeviceAndNetworkRules());

            // These three predicates put the literal before ==. For strings this gives the same
            // result as the other order, so "CompactRtu", "CompactSwitchModule" and "Tim" are
            // exact, case-sensitive matches.
            yield return CreateRulesGroup<Device>(
                d => "CompactRtu" == d.DeviceTypeId,
                CompactRtuRules());
            yield return CreateRulesGroup<Device>(
                d => "CompactSwitchModule" == d.DeviceTypeId,
                CompactSwitchModuleRules());
            yield return CreateRulesGroup<Device>(
                d => "Tim" == d.DeviceTypeId,
                TimRules());

            // Membership in DeviceTypes.DriveTechnology.All, tested with Any, selects
            // DriveTechnologyRules.
            yield return CreateRulesGroup<Device>(
                d => DeviceTypes.DriveTechnology.All.Any(dt => dt == d.DeviceTypeId),
                DriveTechnologyRules());

            // The only group whose rule list takes an argument. The instance field _configuration
            // is passed into the static IndustrialControlsRules, which gives it only to the
            // SIMOCODE data provider.
            yield return CreateRulesGroup<Device>(
                d => DeviceTypes.IndustrialControls.All.Any(dt => dt == d.DeviceTypeId),
                IndustrialControlsRules(_configuration));

            // The id "DalrilinRelais" maps to SignalConvertersRules, not to the Dalrilin groups
            // below. Those test "DALRILIN_3RB2" and DeviceTypes.Dalrilin.All.
            yield return CreateRulesGroup<Device>(
                d => "DalrilinRelais" == d.DeviceTypeId,
                SignalConvertersRules());

            // Membership in DeviceTypes.ConditionMonitoringSystems.All, tested with Any, selects
            // ConditionMonitoringSystemsRules.
            yield return CreateRulesGroup<Device>(
                d => DeviceTypes.ConditionMonitoringSystems.All.Any(dt => dt == d.DeviceTypeId),
                ConditionMonitoringSystemsRules());
            // "IWLAN_DistanceCalculator" differs from "IWLAN" under ==, so this device does not
            // get IwlanRules through the IWLAN group.
            yield return CreateRulesGroup<Device>(
                d => "IWLAN_DistanceCalculator" == d.DeviceTypeId,
                WlanDistanceCalculatorRules());

            // The id "SentronPac" selects SentronPacRules, which ends with
            // CommunicationModuleRule.
            yield return CreateRulesGroup<Device>(
                d => "SentronPac" == d.DeviceTypeId,
                SentronPacRules());

            #region Human Machine Interface

            // The id "MobilePanel" selects a list of two checks with no Auto-namespace entries.
            yield return CreateRulesGroup<Device>(
                d => "MobilePanel" == d.DeviceTypeId,
                MobilePanelRules());

            yield return CreateRulesGroup<Device>(
                d => "ComfortPanel_StarterKits" == d.DeviceTypeId,
                ComfortPanelStarterKitsRules());

            // One of two predicates here that accepts two ids; the other is the engineering
            // software group. Both comfort panel ids share one list built from the ComfortPanelPro
            // namespace.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ComfortPanelPro" ||
                     d.DeviceTypeId == "UnifiedComfortPanelPro",
                ComfortPanelProRules());

            yield return CreateRulesGroup<Device>(
                d => "ConnectionBox" == d.DeviceTypeId,
                ConnectionBoxRules());

            yield return CreateRulesGroup<Device>(
                d => "ExtensionUnit" == d.DeviceTypeId,
                ExtensionUnitRules());

            // Contains on DeviceTypes.IdentificationSystems.All selects IdentRules.
            yield return CreateRulesGroup<Device>(
                d => DeviceTypes.IdentificationSystems.All.Contains(d.DeviceTypeId),
                IdentRules());

            #endregion

            #region Other Devices

            // "UnknownDeviceType" and "OtherDevice" are separate ids, each with its own list.
            yield return CreateRulesGroup<Device>(
                d => "UnknownDeviceType" == d.DeviceTypeId,
                UnknownDeviceTypeRules());

            yield return CreateRulesGroup<Device>(
                d => "OtherDevice" == d.DeviceTypeId,
                OtherDeviceTypeRules());

            #endregion

            // The id "SitopPsu8600" selects SitopPsu8600Rules. Whether it also gets
            // PowerSuppliesRules depends on DeviceTypes.PowerSupplies.All.
            yield return CreateRulesGroup<Device>(
                d => "SitopPsu8600" == d.DeviceTypeId,
                SitopPsu8600Rules());


            // Only the exact id "Contactor" gets the three contactor checks.
            yield return CreateRulesGroup<Device>(
                d => "Contactor" == d.DeviceTypeId,
                ContactorRules());

            // The exact id "DALRILIN_3RB2" gets Dalrilin3RB2Rules.
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "DALRILIN_3RB2",
                Dalrilin3RB2Rules());

             // This can overlap with the DALRILIN_3RB2 group above if DeviceTypes.Dalrilin.All
             // contains that type.
             yield return CreateRulesGroup<Device>(
                d => (DeviceTypes.Dalrilin.All.Contains(d.DeviceTypeId)),
                DalrilinRules());

            // The id "DalrilinActConfigurator" selects DalrilinActConfiguratorRules.
            yield return CreateRulesGroup<Device>(
                d => "DalrilinActConfigurator" == d.DeviceTypeId,
                DalrilinActConfiguratorRules());

            // The id "CloudConnect7" selects CloudConnectRules.
            yield return CreateRulesGroup<Device>(
                d => "CloudConnect7" == d.DeviceTypeId,
                CloudConnectRules());

            // Last group yielded. A group added after it comes at the end of the sequence that
            // GetRulesGroups returns.
            yield return CreateRulesGroup<Device>(
                d => "SimaticRtlsGateway" == d.DeviceTypeId,
                SimaticRtlsGatewayRules());
        }

        /// <summary>
        /// Used for DeviceTypeId "Tim". The Tim1531 Dc24Volt interface rule comes before the
        /// AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> TimRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Tim.Auto.CreateTim1531Dc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Tim.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Used for DeviceTypeId "S7_1500_Drive_Controller". SetDevicePropertiesAutoRule comes
        /// before NotExistsRackAutoRule here, and one license count check follows the
        /// AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> S71500DriveControllerRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.S71500_Drive_Controller.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500_Drive_Controller.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500_Drive_Controller.Auto.AllAutoRulesCompletedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500_Drive_Controller.MaxAmountSinamicLicenseRule();
        }

        /// <summary>
        /// Inserted into FinalGeneralRules after HSyncNotSupportedRule. Its seven Auto-namespace
        /// entries run from default values through removal, inheritance and device and accessory
        /// setters, ending with this sub-family's AllAutoRulesCompletedRule.
        /// EquipmentIdentifierInitialRules provides ResetEquipmentIdentifierAutoRule for the
        /// initial list.
        /// </summary>
        private static IEnumerable<IRule> EquipmentIdentifierFinalRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Auto.EquipmentIdentifierDefaultValuesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Auto.EquipmentIdentifierRemoveNoneExistingAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Auto.EquipmentIdentifierInheritValuesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Auto.SetDeviceEquipmentIdentifierAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Auto.RemoveEquipmentIdentifierFromPseudoArticlesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Auto.SanitizeEquipmentIdentifiersAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Auto.SetAccessoryEquipmentIdentifierAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// A single entry that InitialGeneralRules yields last. It comes from the GeneralInitial
        /// namespace, not from the EquipmentIdentifier sub-namespace used by the final part.
        /// </summary>
        private static IEnumerable<IRule> EquipmentIdentifierInitialRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralInitial.ResetEquipmentIdentifierAutoRule();
        }
        
        /// <summary>
        /// Selected for ids in DeviceTypes.IdentificationSystems.All. Two Auto-namespace entries
        /// and the AllAutoRulesCompletedRule come before NoArticleRule.
        /// </summary>
        private static IEnumerable<IRule> IdentRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.IdentificationSystems.Auto.SetNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IdentificationSystems.Auto.ChangeIoLinkDeviceNameAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IdentificationSystems.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.IdentificationSystems.NoArticleRule();
        }

        /// <summary>
        /// Serves the IndustrialCommunication predicate, which excludes "IWLAN".
        /// RemoveDummyModuleRule sits among the Auto-namespace entries although its name lacks the
        /// AutoRule suffix. Three checks follow the AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> IndustrialCommunicationRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto.DefinedNetworkComponentsAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto.RemoveDummyModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto.CreateRemoteNetworkDeviceDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.DeviceNotConfiguredRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.AsiSlavesExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.NoSoftwareAccessoryRule();
        }

        /// <summary>
        /// Takes the configuration as a parameter so that this method can stay static. Everything
        /// it creates is built during enumeration. Four checks and the derating rule receive the
        /// same analyzer.
        /// </summary>
        private static IEnumerable<IRule> IndustrialControlsRules(IConfiguration configuration)
        {
            // One analyzer per enumeration, shared by YCableMismatchInfoRule,
            // MaxDigitalModuleCountRule, NoDmLeftFromFailsafeDmRule, NoBaseModuleRule and
            // SimocodeDeratingRule. Enumerating the sequence again creates a new analyzer and new
            // rules, so instances are never shared across enumerations.
            IIndustrialControlAnalyzer deviceAnalyzer = new IndustrialControlAnalyzer();
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialControls.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialControls.Auto.DisableRackOrderAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialControls.Auto.AdjustRackLengthAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialControls.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialControls.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialControls.YCableMismatchInfoRule(deviceAnalyzer);
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialControls.ProfisafeInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialControls.MaxDigitalModuleCountRule(deviceAnalyzer);
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialControls.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialControls.NoDmLeftFromFailsafeDmRule(deviceAnalyzer);
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialControls.NoBaseModuleRule(deviceAnalyzer);
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialControls.SimocodeMaxAllowedCableLengthRule();
            // Created only when enumeration gets past the twelve entries above. A consumer that
            // stops earlier never creates it. A new provider is built from the configuration on
            // every full enumeration.
            ISimocodeDataProvider simocodeDataProvider = new SimocodeCsvDataProvider(configuration);
            yield return new Cyravex.SelectionTool.Business.Rules.IndustrialControls.SimocodeDeratingRule(simocodeDataProvider, deviceAnalyzer);
        }

        /// <summary>
        /// Used for DeviceTypeId "DalrilinRelais". Three Auto-namespace entries and the
        /// AllAutoRulesCompletedRule come before four checks, ending with NoSignalConverterRule.
        /// </summary>
        private static IEnumerable<IRule> SignalConvertersRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.SignalConverter.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SignalConverter.Auto.MustChangedRackLengthAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SignalConverter.Auto.ExtendsRackWithSlotAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SignalConverter.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.SignalConverter.MaxRackCountExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SignalConverter.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SignalConverter.RackWidthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SignalConverter.NoSignalConverterRule();
        }

        /// <summary>
        /// Catch-all list for the group tagged InitialGeneralRulesNamespace. GetRulesGroups
        /// materializes it with ToList. CreateDeviceGraphRule is third in the sequence, after the
        /// two AutoComplete property entries. No AllAutoRulesCompletedRule separates the entries.
        /// </summary>
        private static IEnumerable<IRule> InitialGeneralRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralInitial.AutoCompleteCamNumbersDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralInitial.AutoCompleteSynchronizationAxisNumberDevicePropertyAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralInitial.CreateDeviceGraphRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralInitial.ArticleInWrongDeviceTypeRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralInitial.CreateDefaultConfigurationOptionsAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralInitial.ConfigurationControlAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralInitial.CheckPortNameRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralInitial.ComboPortRule();
            yield return new Cyravex.SelectionTool.Business.Rules.GeneralInitial.CreateNetworkForCableAutoRule();

            // The foreach passes on each element of the nested iterator in turn. The equipment
            // identifier reset therefore always ends the initial list, and an empty nested
            // sequence would add nothing.
            foreach (var equipmentIdentifierRule in EquipmentIdentifierInitialRules())
                yield return equipmentIdentifierRule;
        }

        /// <summary>
        /// Serves the IsProfinetDeviceOrNetwork group, so both every Device and Profinet or
        /// Ethernet networks reach it. CheckIoControllerAutoRule and the AllAutoRulesCompletedRule
        /// come before the two "OtherDeviceCan..." checks.
        /// </summary>
        private static IEnumerable<IRule> IoControllerRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.IoController.Auto.CheckIoControllerAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.IoController.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.Networks.IoController.OtherDeviceCanBeIoControllerRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.IoController.OtherDeviceCanBeMasterRule();
        }

        /// <summary>
        /// Used for DeviceTypeId "IoLink". Here SetDevicePropertiesAutoRule and
        /// SetArticlePropertiesAutoRule come before NotExistsRackAutoRule, and
        /// CreateNetworkAndConnectModuleAutoRule comes before ChangeDeviceNameAutoRule. Five checks
        /// follow the AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> IoLinkRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.IoLink.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IoLink.Auto.SetArticlePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IoLink.Auto.ChangeSlotCountByFirstModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IoLink.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IoLink.Auto.CreateNetworkAndConnectModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IoLink.Auto.ChangeDeviceNameAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IoLink.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.IoLink.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IoLink.NoGapBetweenModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IoLink.NoModuleInFirstSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IoLink.AccessoriesNotAvailableRule();
            yield return new Cyravex.SelectionTool.Business.Rules.IoLink.CannotCombineWithDalrilinRule();
        }

        /// <summary>
        /// Used for ids the product service reports as IPC. ArticleMlfbChangedAutoRule is first
        /// among eight Auto-namespace entries. Seventeen checks follow the
        /// AllAutoRulesCompletedRule, and the three RFID reader checks close the list.
        /// </summary>
        private static IEnumerable<IRule> IpcRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.Auto.ArticleMlfbChangedAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.Auto.SetRackInfosAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.Auto.SetKp12ModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.Auto.SetOrderPropertyAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.Auto.RfidReaderSelectedAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.Auto.SetDefaultPropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.Auto.ClearLabelTextPropertyAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.IpcHasAlreadySoftwareControllerRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.ExtensionUnitsCountExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.ColorSelectableInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.TwoEmergencyStopSwitchProExtensionUnitRule();

            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.IpcNotConfiguredRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.InvalidMlfbRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.SoftwarePackagesSelectedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.MaxControlsCountExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.PreassembledConfigurationNotDeliveredRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.ModulesInConnectedSlotsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.ControlElementsNotForIpcConfigurationRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.IpcNeedControlElementsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.ControlElementsOnRfidSlotsRule();

            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.RfidReaderInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.RfidReaderSlotsAlreadyTakenRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Ipc.RfidReaderOnlyOneInExtensionRackSelectedRule();
        }

        /// <summary>
        /// Returns true for any Device. Otherwise it is true only for a Network whose NetworkType
        /// equals "Dc24Volt". Example: null fails the is test, as null yields null, and the method
        /// returns false. A non-Network Identifiable also gives null from as and returns false.
        /// </summary>
        private static bool IsDc24VoltDeviceOrNetwork(Identifiable element)
        {
            if (element is Device) return true;
            var network = element as Network;
            return null != network && network.NetworkType == "Dc24Volt";
        }

        /// <summary>
        /// Same shape as the Dc24Volt test, with two accepted network types. Example: a Network
        /// typed "Profinet" or "Ethernet" returns true, one typed "Profibus" returns false, and
        /// null returns false.
        /// </summary>
        private static bool IsProfinetDeviceOrNetwork(Identifiable element)
        {
            if (element is Device) return true;
            var network = element as Network;
            return null != network &&
                   (network.NetworkType == "Profinet" ||
                    network.NetworkType == "Ethernet");
        }

        /// <summary>
        /// The only entry for DeviceTypeId "IWLAN" is ConfigurationIncompleteRule from the Iwlan
        /// namespace.
        /// </summary>
        private static IEnumerable<IRule> IwlanRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Iwlan.ConfigurationIncompleteRule();
        }

        /// <summary>
        /// Used for DeviceTypeId "LOGO8". Six Auto-namespace entries, including
        /// AddPowerSupplyOn230VCpuRule, come before the AllAutoRulesCompletedRule. Eighteen checks
        /// follow, ending with the 230V and analog module placement checks.
        /// </summary>
        private static IEnumerable<IRule> Logo8Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.Auto.MustChangedRackLengthAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.Auto.SetSimaticSiplusCatalogRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.Auto.AddPowerSupplyOn230VCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.CmrModuleInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.NoModulesAfterCommModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.MaxOneLogicModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.NoLogicModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.NoSiplusModulesAvailableRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.MaxOneGapRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.TemperatureModuleNotFittingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.MaxAnalogInputCountExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.MaxAnalogOutputCountExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.MaxDigitalInputCountExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.MaxDigitalOutputCountExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.No230VModuleWith24VLogicModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.MaxTwoDigitalModulesWith230RCRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.MaxAnalogModulesWith1224Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.Only230VDigitalModulesAfter230VLogicModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8.No230VDigitalModulesAfterAnalogModuleRule();
        }

        /// <summary>
        /// Two entries for "LOGO8_StarterKits", in the same pattern as the other starter kit lists.
        /// </summary>
        private static IEnumerable<IRule> Logo8StarterKitsRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8_StarterKits.Auto.AllAutoRulesCompletedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_LOGO8_StarterKits.ProductAvailabilityInfoRule();
        }

        /// <summary>
        /// Used for DeviceTypeId "MigrationConsultingSupport". The three rule names are the same as
        /// in ApplicationSoftwareMigrationRules but come from the MigrationConsultingSupport
        /// namespace.
        /// </summary>
        private static IEnumerable<IRule> MigrationConsultingSupportRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.MigrationConsultingSupport.Auto.CreateArticleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.MigrationConsultingSupport.Auto.SetConfigurationIncompleteAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.MigrationConsultingSupport.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Two checks, NoConnectionBoxRule and ScalanceAccessPointRequiredRule, with no
        /// Auto-namespace entries. Only "MobilePanel" devices get them.
        /// </summary>
        private static IEnumerable<IRule> MobilePanelRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.MobilePanel.NoConnectionBoxRule();

            yield return new Cyravex.SelectionTool.Business.Rules.MobilePanel.ScalanceAccessPointRequiredRule();
        }

        /// <summary>
        /// Used for DeviceTypeId "NetworkSecurity". Rack creation and rack info come before slot
        /// assignment and the Dc24Volt interface rule, and the AllAutoRulesCompletedRule is last.
        /// </summary>
        private static IEnumerable<IRule> NetworkSecurityRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.NetworkSecurity.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.NetworkSecurity.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.NetworkSecurity.Auto.SetSlotsToModulesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.NetworkSecurity.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.NetworkSecurity.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Used for DeviceTypeId "NetworkTransitions". AdjustPnPnCouplerNetworkInterfaces comes
        /// from the Auto namespace although its name has no AutoRule suffix.
        /// </summary>
        private static IEnumerable<IRule> NetworkTransitionsRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.NetworkTransitions.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.NetworkTransitions.Auto.AdjustPnPnCouplerNetworkInterfaces();
            yield return new Cyravex.SelectionTool.Business.Rules.NetworkTransitions.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Used for DeviceTypeId "OpticalLinkModules": a Dc24Volt interface rule and the
        /// AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> OpticalLinkModulesRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.OpticalLinkModules.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.OpticalLinkModules.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Used for DeviceTypeId "OtherDevice". RemoveDummyOtherDeviceArticleFromOrderListAutoRule
        /// comes before the AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> OtherDeviceTypeRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.OtherDevices.Auto.RemoveDummyOtherDeviceArticleFromOrderListAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.OtherDevices.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Selected for ids in DeviceTypes.PowerSupplies.All.
        /// AddUnspecifiedPowerSupplyToEmptyDeviceAutoRule is first and SetDevicePropertiesAutoRule
        /// is last among six Auto-namespace entries. UnspecifiedPowerSupplyRule is among the checks
        /// after the AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> PowerSuppliesRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.PowerSupplies.Auto.AddUnspecifiedPowerSupplyToEmptyDeviceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.PowerSupplies.Auto.ConvertSelectivityOrderQuantityToModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.PowerSupplies.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.PowerSupplies.Auto.ConnectPowerSupplyWithNetworkAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.PowerSupplies.Auto.RemovePowerSupplyFromOrderListAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.PowerSupplies.Auto.SetDevicePropertiesAutoRule();

            yield return new Cyravex.SelectionTool.Business.Rules.PowerSupplies.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.PowerSupplies.SelectivityModulesNotReasonableRule();
            yield return new Cyravex.SelectionTool.Business.Rules.PowerSupplies.UnspecifiedPowerSupplyRule();
        }

        /// <summary>
        /// Used for networks typed "Profibus". There is no blank line, but the order still holds:
        /// DefaultRunningModeAutoRule and DefaultAddressAutoRule come before the
        /// AllAutoRulesCompletedRule, and eight checks follow it.
        /// </summary>
        private static IEnumerable<IRule> ProfibusRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Profibus.Auto.DefaultRunningModeAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Profibus.Auto.DefaultAddressAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Profibus.Auto.AllAutoRulesCompletedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Profibus.DeviceTwiceInNetworkRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Profibus.DuplicateAddressRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Profibus.InvalidAddressRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Profibus.MasterNotFailsafeRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Profibus.DpMasterNotFailsafeRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Profibus.MaxSlaveCountExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Profibus.MoreThanOneMasterRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Networks.Profibus.NoMasterRule();
        }

        /// <summary>
        /// Used for DeviceTypeId "Rs485isCoupler": CreateArticleAutoRule, then the
        /// AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> Rs485IsCoupler()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Rs485isCoupler.Auto.CreateArticleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Rs485isCoupler.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Used for DeviceTypeId "S7_1200". Eight Auto-namespace entries come before the
        /// AllAutoRulesCompletedRule. SetTemperatureBySiplusClassificationAutoRule comes after
        /// SetSimaticSiplusCatalogRule and SetSignalBoardSlotToCpuAutoRule. Nineteen checks follow.
        /// </summary>
        private static IEnumerable<IRule> S71200Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.Auto.ChangeSlotCountByCpuAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.Auto.MustChangedRackLengthAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.Auto.SetArticlePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.Auto.SetSimaticSiplusCatalogRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.Auto.SetSignalBoardSlotToCpuAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.Auto.SetTemperatureBySiplusClassificationAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.Cpu1212WrongSlotsSignalmodulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.AsiWithoutDataDecouplingModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.ExtensionCableCountExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.ExtensionModuleExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.DistinctExtensionModuleCountExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.AsiSlavesExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.ForeignProductPluggedInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.MoreThanOneCpuSelectedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.MoreThanOneDataDecouplingModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.NoCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.PowerSupplyNotEnoughRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.RackHasGapRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.RackWidthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.SignalboardCountExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.TemperatureModuleNotFittingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.FailsafeDeviceNoFailsafeCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200.StandardDeviceWithFailsafeModuleRule();
        }

        /// <summary>
        /// Used only for "S7_1200_G2". Three Auto-namespace entries, including
        /// MustChangeRackLengthAutoRule, come before the AllAutoRulesCompletedRule. Fifteen slot
        /// and placement checks follow.
        /// </summary>
        private static IEnumerable<IRule> S71200G2Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.Auto.MustChangeRackLengthAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.Auto.ChangeSlotsByCpuAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.Auto.SetArticlePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.NoPowerModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.CmInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.NoCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.NoSbCbInCpuInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.ModuleInCpuSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.CpuInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.CmInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.PmInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.CmAndSmSlotsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.ModuleInPmSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.NonFailsafeCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.ModulesInSlotsNotSupportedByCpu1212Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.NoGapBetweenModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.DigitalAnalogModuleWrongPlacementRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_G2.WrongModuleInSmSlotRule();
        }

        /// <summary>
        /// Two entries for "S7_1200_StarterKits", in the same pattern as the other starter kit
        /// lists.
        /// </summary>
        private static IEnumerable<IRule> S71200StarterKitsRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_StarterKits.Auto.AllAutoRulesCompletedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_1200_StarterKits.ProductAvailabilityInfoRule();
        }

        /// <summary>
        /// A single EngineeringSoftwareRule from the ConnectionRules namespace. It is used by the
        /// group that matches "S7_1500", "STEP7V13" or "STEP7V18".
        /// </summary>
        private static IEnumerable<IRule> S71500EngineeringSoftwareRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ConnectionRules.EngineeringSoftwareRule();
        }

        /// <summary>
        /// Used for DeviceTypeId "S7_1500". The three SyncRedundant entries and
        /// RedundantDeviceCreateSelfConnectingNetworkAutoRule come before the active backplane and
        /// slot entries. CleanSlotVisibilityAutoRule is the last Auto-namespace entry before the
        /// AllAutoRulesCompletedRule, and forty checks follow it.
        /// </summary>
        private static IEnumerable<IRule> S71500Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.SetArticlePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.MustChangedRackLengthAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.SetSimaticSiplusCatalogRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.SetMandatoryInfeedAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.DisableSizerCpuSlotAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.SyncRedundantRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.SyncRedundantModulesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.SyncRedundantAccessoriesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.RedundantDeviceCreateSelfConnectingNetworkAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.SetTemperatureBySiplusClassificationAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.AddActiveBackplaneRackInOrderListRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.ChangeSlotsByActiveBackplaneBusAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.SetSlotsForModuleAutoRule();
            // Slot Visibility Rule nach SetSlots rule Aufrufen
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.CleanSlotVisibilityAutoRule();

            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Auto.AllAutoRulesCompletedRule();

            // The checks start here. The three MaxThreePowerSupplyModule variants follow each
            // other. The redundancy and backplane bus compatibility checks are placed near the
            // end, and MaxOnePs60W24VHfRule is last.
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.HighAvailabilityAndMotionControlNotCompatibleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.AllRacksAutoCreatedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.DeviceWidthFitsFor19InchCabinetRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.ElectronicModuleNoFrontConnectRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.FailsafeDeviceNoFailsafeCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.FailsafeModulesNoFailsafeDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.PrecedingSlotFromRadiatorCpuNotPluggableRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.LoadPowerExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.MaxModulesExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.MaxThreePowerSupplyModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.MaxThreePowerSupplyModuleHCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.MaxThreePowerSupplyModuleRCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.TemperatureModuleNotFittingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.NoCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.MoreThanOneCpuSelectedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.PowerSupplyNotEnoughRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.PowerSupplyAtSlot2Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.PowerModulePluggedInRackInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.PowerModuleNotEnoughRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.RackWidthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.HighTemperatureNoDisplayRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.MaxCommunicationProcessorCountRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.NoPowerModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.OdkSoftwareNeedOdkCpuRule();

            yield return new Cyravex.SelectionTool.Business.Rules.S71500.PayLoadLengthRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.DeratingAnalogInputChannelRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.UseExternalPowerSupplyRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.UseSystemPowerSupplyRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.SizerCpuNotChangeableRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.PowerSupplyNotAllowedForSelectedSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.NoPsWithHeatsinkRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.Mode247Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.WrongCpuImForRedundancyRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.NotEnoughEmptySlotsForPowerModule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.ActiveBackplaneOnlyWithHighAvailabilityRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.HCpusWithCpModulesOnlyAllowedWithBackplaneBusRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.RCpusAndBackplaneBusNotCompatibleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500.MaxOnePs60W24VHfRule();
        }

        /// <summary>
        /// Used for "S7_1500_Software_Controller". SetUserSelectionsAutoRule comes before
        /// CreateArticleAutoRule and SetIpcPackageMlfb, and IpcNotSetRule is the only check after
        /// the AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> S71500SoftwareController()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.S71500_Software_Controller.Auto.SetUserSelectionsAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500_Software_Controller.Auto.CreateArticleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500_Software_Controller.Auto.SetIpcPackageMlfb();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500_Software_Controller.Auto.AllAutoRulesCompletedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500_Software_Controller.IpcNotSetRule();
        }

        /// <summary>
        /// Two entries for "S7_1500_StarterKits", in the same pattern as the other starter kit
        /// lists.
        /// </summary>
        private static IEnumerable<IRule> S71500StarterKitsRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.S71500_StarterKits.Auto.AllAutoRulesCompletedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S71500_StarterKits.ProductAvailabilityInfoRule();
        }

        /// <summary>
        /// Used for DeviceTypeId "S7_300". Ten Auto-namespace entries come before the
        /// AllAutoRulesCompletedRule, and AdaptFailsafeTypeAutoRule is first. Thirty-two checks
        /// follow, ending with ExZoneInfoRule and MixedStandardAndFailsafeModulesRule.
        /// </summary>
        private static IEnumerable<IRule> S7300Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.Auto.AdaptFailsafeTypeAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.Auto.FrontConnectorCountChangeAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.Auto.Im365SecondSlotAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.Auto.MustChangedRackLengthAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.Auto.SeparatorModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.Auto.SetArticlePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.Auto.SetSimaticSiplusCatalogRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.AdressSpaceInputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.AdressSpaceOutputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.CpuNotForMoreRacksRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.Im361WithoutIm360Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.Im365AndIm360Or361TogetherRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.MoreThanFourCp3425Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.MoreThanThreeIm361Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.NoCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.InvalidTimModuleCombinationRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.NoGapBetweenModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.NoMemoryCardForCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.RackHasNoActivationModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.FailsafeLevelNotSetRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.AsiSlavesExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.FailsafeModulesNoFailsafeDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.FrontConnectorDifferentTechRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.Im361NoConnectionCableRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.Im365WithPowerSupplyRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.Im365WrongRackCountRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.MaxOneSeparatorModulePerRackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.MaxRackCountExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.WidthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.MaxOneCentralRackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.NoCentralRackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.KbusModuleInExtensionRackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.RackWidthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.LoadCurrentExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.TemperatureModuleNotFittingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.ExZoneInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_300.MixedStandardAndFailsafeModulesRule();
        }

        /// <summary>
        /// Used for DeviceTypeId "S7_400". CleanSlotVisibilityAutoRule is first and
        /// MoveAllRightModulesAfter2SlotModuleAutoRule second. Forty-seven checks follow the
        /// AllAutoRulesCompletedRule, including warning and error variants for multi-CPU address
        /// space and module count.
        /// </summary>
        private static IEnumerable<IRule> S7400Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.Auto.CleanSlotVisibilityAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.Auto.MoveAllRightModulesAfter2SlotModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.Auto.FrontConnectorCountChangeAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.Auto.HighCpus2SynchModulesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.Auto.SetDevicePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.Auto.SetArticlePropertiesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.Auto.SetSlotsForModuleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.Auto.SetSimaticSiplusCatalogRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.AdressSpaceInputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.AdressSpaceOutputExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.AddressSpaceMultiCpuInputWarnRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.AddressSpaceMultiCpuInputErrorRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.AddressSpaceMultiCpuOutputErrorRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.AddressSpaceMultiCpuOutputWarnRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.FrontConnectorDifferentTechRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.HighCpusNotInSameSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.HighCpusNotWithSameMlfbRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.HighMaxOneCpuPerRackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.HighMoreThanTwoCentralRacksRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.HighNotTwoCentralRacksRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.HighNotTwoCpusRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.HighNotTwoPowerSuppliesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.Im4610WithoutIm4600Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.Im4611WithoutIm4601Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.Im4613WithoutIm4603Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.MaxModuleCountExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.KbusModuleInExtensionRackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.MaxModuleCountMultiCpuErrorRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.MaxModuleCountMultiCpuWarnRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.MaxOneCentralRackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.MaxArticleCountPerCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.MaxRackCountExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.ModuleNotEnoughSlotsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.MoreThanEightIm4610PerIm4600Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.MoreThanEightIm4613PerIm4603Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.MoreThanFourCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.MoreThanSixIm4600Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.MoreThanSixIm4603Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.MoreThanTwoIm4601Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.MoreThanTwoIm4611PerIm4601Rule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.NoCentralRackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.NoCpuRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.NoPowerSupplyInCentralRackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.NoRackRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.PowerSupplyNotEnoughRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.RackHasNoActivationModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.RackWithIm4610NoPowerSupplyRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.RackWithIm4611HasPowerSupplyRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.RackWithIm4613NoPowerSupplyRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.RedundantPowerSupplyRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.WidthExceededRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.TemperatureModuleNotFittingRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.S7_400.ExpansionModuleAfterApplicationModuleRule();
        }

        /// <summary>
        /// Used for "Industrial_IoT_Gateways_Devices". The Lpe9403 Dc24Volt interface rule comes
        /// before SetRackInfoAutoRule here, the reverse of most SCALANCE lists.
        /// </summary>
        private static IEnumerable<IRule> ScalanceLpe9403Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceLpe9403.Auto.CreateScalanceLpe9403Dc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceLpe9403.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceLpe9403.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// The X000, X100, X200, XB000, XB100, XB200, XC100 and XP200 lists follow one pattern.
        /// Each pairs its family's Dc24Volt interface rule with its AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> ScalanceX000Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX000.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX000.Auto.AllAutoRulesCompletedRule();
        }

        private static IEnumerable<IRule> ScalanceX100Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX100.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX100.Auto.AllAutoRulesCompletedRule();
        }

        private static IEnumerable<IRule> ScalanceX200Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX200.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX200.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Used for "ScalanceX300". Rack creation, rack info and slot assignment come before the
        /// Dc24Volt interface rule. Two checks follow the AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> ScalanceX300Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX300.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX300.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX300.Auto.SetSlotsToModulesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX300.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX300.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX300.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX300.ModuleInWrongSlotRule();
        }

        /// <summary>
        /// Used for "ScalanceX500". Same Auto-namespace order as X300, with four checks afterwards,
        /// including MaxThreePoEModuleRule and ReachedMaxPowerSupplyRule.
        /// </summary>
        private static IEnumerable<IRule> ScalanceX500Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX500.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX500.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX500.Auto.SetSlotsToModulesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX500.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX500.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX500.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX500.MaxThreePoEModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX500.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceX500.ReachedMaxPowerSupplyRule();
        }

        private static IEnumerable<IRule> ScalanceXb000Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXB000.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXB000.Auto.AllAutoRulesCompletedRule();
        }

        private static IEnumerable<IRule> ScalanceXb100Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXB100.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXB100.Auto.AllAutoRulesCompletedRule();
        }

        private static IEnumerable<IRule> ScalanceXb200Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXB200.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXB200.Auto.AllAutoRulesCompletedRule();
        }

        private static IEnumerable<IRule> ScalanceXc100Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXC100.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXC100.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Rack creation and rack info come before the Dc24Volt interface rule and the
        /// AllAutoRulesCompletedRule, the same shape as the XC200, XF200, XR300EEC, XR300WG and
        /// XRH300 lists.
        /// </summary>
        private static IEnumerable<IRule> ScalanceXcm100_Xch100Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXCM100_XCH100.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXCM100_XCH100.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXCM100_XCH100.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXCM100_XCH100.Auto.AllAutoRulesCompletedRule();
        }

        private static IEnumerable<IRule> ScalanceXc200Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXC200.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXC200.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXC200.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXC200.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Used for "ScalanceXC300". Four Auto-namespace entries, including
        /// FunctionExtenderAutoRule and an XC332 Dc24Volt interface rule. No
        /// AllAutoRulesCompletedRule is yielded.
        /// </summary>
        private static IEnumerable<IRule> ScalanceXc300Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXC300.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXC300.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXC300.Auto.FunctionExtenderAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXC300.Auto.CreateScalanceXc332Dc24VoltNetworkInterfaceAutoRule();
        }

        /// <summary>
        /// The only entry for "ScalanceXC-400" is the Dc24Volt interface rule.
        /// </summary>
        private static IEnumerable<IRule> ScalanceXc400Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXC400.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
        }

        private static IEnumerable<IRule> ScalanceXf200Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXF200.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXF200.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXF200.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXF200.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Used for "ScalanceXM400". FunctionExtenderAutoRule and PowerSupplyExtenderAutoRule come
        /// after the Dc24Volt interface rule. Seven checks follow the AllAutoRulesCompletedRule,
        /// covering port extenders, power supplies, ports and LH modules.
        /// </summary>
        private static IEnumerable<IRule> ScalanceXm400Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXM400.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXM400.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXM400.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXM400.Auto.FunctionExtenderAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXM400.Auto.PowerSupplyExtenderAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXM400.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXM400.ReachedMaxPortExtenderRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXM400.ReachedMaxPowerSupplyRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXM400.Max24PortsSupportedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXM400.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXM400.TooManyLhModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXM400.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXM400.PortExtenderNeedsPowerSupplyRule();
        }

        private static IEnumerable<IRule> ScalanceXp200Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXP200.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXP200.Auto.AllAutoRulesCompletedRule();
        }

        private static IEnumerable<IRule> ScalanceXr100WgRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR100WG.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR100WG.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR100WG.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Used for "ScalanceXR300". It follows the X300 pattern and adds ReachedMaxPowerSupplyRule
        /// as a third check.
        /// </summary>
        private static IEnumerable<IRule> ScalanceXr300Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR300.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR300.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR300.Auto.SetSlotsToModulesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR300.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR300.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR300.UnpluggedModulesInDeviceRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR300.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR300.ReachedMaxPowerSupplyRule();
        }

        private static IEnumerable<IRule> ScalanceXr300EecRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR300EEC.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR300EEC.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR300EEC.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR300EEC.Auto.AllAutoRulesCompletedRule();
        }

        private static IEnumerable<IRule> ScalanceXr300WgRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR300WG.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR300WG.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR300WG.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXR300WG.Auto.AllAutoRulesCompletedRule();
        }

        private static IEnumerable<IRule> ScalanceXrh300Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXRH300.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXRH300.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXRH300.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXRH300.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Holds only the AllAutoRulesCompletedRule from the ScalanceXRM300 namespace.
        /// </summary>
        private static IEnumerable<IRule> ScalanceXrm300Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXRM300.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Used for "ScalanceXCM300": three Auto-namespace entries, with no Dc24Volt interface rule
        /// and no AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> ScalanceXcm300Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXCM300.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXCM300.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ScalanceXCM300.Auto.FunctionExtenderAutoRule();
        }

        /// <summary>
        /// Used for "SentronPac". NotExistsRackAutoRule comes before the rack info and slot
        /// entries, and CommunicationModuleRule follows the AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> SentronPacRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.SentronPac.Auto.NotExistsRackAutoRule();

            yield return new Cyravex.SelectionTool.Business.Rules.SentronPac.Auto.SetRackInfoAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SentronPac.Auto.SetSlotsToModulesAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SentronPac.Auto.AllAutoRulesCompletedRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SentronPac.CommunicationModuleRule();
        }

        /// <summary>
        /// Used for "SimaticNetSoftware". SetUserSelectionsAutoRule comes before the
        /// AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> SimaticNetSoftwareRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.SimaticNetSoftware.Auto.SetUserSelectionsAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SimaticNetSoftware.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// The only entry for "FieldDataEnablement" is the SimaticFDE Dc24Volt interface rule.
        /// </summary>
        private static IEnumerable<IRule> SimaticFDERules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.SimaticFDE.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
        }

        /// <summary>
        /// Used for "SimaticRtlsGateway". The RTLS gateway Dc24Volt interface rule comes before the
        /// AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> SimaticRtlsGatewayRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.SimaticRtls.Gateway.Auto.CreateDc24VoltNetworkInterfaceAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SimaticRtls.Gateway.Auto.AllAutoRulesCompletedRule();
        }
        
        /// <summary>
        /// Used by the group whose predicate combines the controller and IO system type lists. Its
        /// two Siplus checks are added to those devices on top of their own family lists.
        /// </summary>
        private static IEnumerable<IRule> SiplusRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Siplus.ArticleHasSiplusConditionsRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Siplus.ArticleHasLowerStartupTemperatureRule();
        }

        /// <summary>
        /// Used for "DalrilinActConfigurator". RemoveMlfbZOptionAutoRule comes before
        /// NetworkInterfacesAndPortsAutoRule, and DalrilinActConfiguredCorrectlyRule follows the
        /// AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> DalrilinActConfiguratorRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.DalrilinAct.Auto.RemoveMlfbZOptionAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.DalrilinAct.Auto.NetworkInterfacesAndPortsAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.DalrilinAct.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.DalrilinAct.DalrilinActConfiguredCorrectlyRule();
        }

        /// <summary>
        /// Used for the exact id "DALRILIN_3RB2": NotExistsRackAutoRule and ModuleInWrongSlotRule,
        /// with no AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> Dalrilin3RB2Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.DALRILIN_3RB2.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.DALRILIN_3RB2.ModuleInWrongSlotRule();
        }

        /// <summary>
        /// The only entry for ids in DeviceTypes.Dalrilin.All is DeviceNotConfiguredRule from the
        /// Dalrilin namespace.
        /// </summary>
        private static IEnumerable<IRule> DalrilinRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Dalrilin.DeviceNotConfiguredRule();
        }

        /// <summary>
        /// Used for "SitopPsu8600". WrongRackAutoRule comes before MustChangedRackLengthAutoRule
        /// and NotExistsRackAutoRule. Seven checks on module counts, main module, current and slots
        /// follow the AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> SitopPsu8600Rules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.SitopPsu8600.Auto.WrongRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SitopPsu8600.Auto.MustChangedRackLengthAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SitopPsu8600.Auto.NotExistsRackAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SitopPsu8600.Auto.SetMainArticleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SitopPsu8600.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.SitopPsu8600.TooManyBufferModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SitopPsu8600.TooManyExtensionModulesRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SitopPsu8600.NotExistsMainModuleRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SitopPsu8600.OnlyMainModuleInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SitopPsu8600.NominalCurrentInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SitopPsu8600.ModuleInWrongSlotRule();
            yield return new Cyravex.SelectionTool.Business.Rules.SitopPsu8600.RackWidthExceededRule();
        }

        /// <summary>
        /// Used for ids in DeviceTypes.Software. CreateArticleAutoRule and
        /// SetConfigurationIncompleteAutoRule come before the AllAutoRulesCompletedRule, with two
        /// checks after it.
        /// </summary>
        private static IEnumerable<IRule> SoftwareRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.Software.Auto.CreateArticleAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Software.Auto.SetConfigurationIncompleteAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Software.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.Software.ConfigurationIncompleteRule();
            yield return new Cyravex.SelectionTool.Business.Rules.Software.NoArticleRule();
        }

        /// <summary>
        /// Three checks from the SoftwareControllerIpcRules namespace, whose names end in Warning,
        /// Info and UnknownStatus. They are shared by "S7_1500_Software_Controller" and IPC device
        /// types.
        /// </summary>
        private static IEnumerable<IRule> SoftwareControllerIpcRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.ConnectionRules.SoftwareControllerIpcRules.IpcSoftwareControllerWarningRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ConnectionRules.SoftwareControllerIpcRules.IpcSoftwareControllerInfoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.ConnectionRules.SoftwareControllerIpcRules.IpcSoftwareControllerUnknownStatusRule();
        }

        /// <summary>
        /// The only entry for "UnknownDeviceType" is UnknownDeviceTypeRule.
        /// </summary>
        private static IEnumerable<IRule> UnknownDeviceTypeRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.UnknownDeviceType.UnknownDeviceTypeRule();
        }

        /// <summary>
        /// Used for every WirelessLan transmission medium. AddPhysicalConnectionAutoRule comes
        /// before the AllAutoRulesCompletedRule.
        /// </summary>
        private static IEnumerable<IRule> WirelessLanRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.TransmissionMediums.WirelessLan.Auto.AddPhysicalConnectionAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.TransmissionMediums.WirelessLan.Auto.AllAutoRulesCompletedRule();
        }

        /// <summary>
        /// Used for "IWLAN_DistanceCalculator". RemoveOldWlanDistanceCalculationAutoRule and the
        /// AllAutoRulesCompletedRule come before DeviceStatusRule, the last entry in this provider.
        /// </summary>
        private static IEnumerable<IRule> WlanDistanceCalculatorRules()
        {
            yield return new Cyravex.SelectionTool.Business.Rules.WlanDistanceCalculator.Auto.RemoveOldWlanDistanceCalculationAutoRule();
            yield return new Cyravex.SelectionTool.Business.Rules.WlanDistanceCalculator.Auto.AllAutoRulesCompletedRule();

            yield return new Cyravex.SelectionTool.Business.Rules.WlanDistanceCalculator.DeviceStatusRule();
        }
    }
}
