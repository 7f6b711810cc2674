/*
 * Maps a device type name to a newly built calculation object that the rest of the selection tool
 * calls to compute details or results for that kind of product. Two switch tables pick the class
 * by exact string match on the name: one for details services and one for general calculation
 * services. Each call builds a fresh object from the caller's product service plus whichever
 * shared dependencies that class needs. The four dependencies given to the constructor are kept
 * for the locator's lifetime and passed on unchanged. The last three methods create the 24-volt
 * service and the two battery calculation services without any name lookup.
 */
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.Controller;
using Cyravex.SelectionTool.Business.Calculation.IdentificationSystems;
using Cyravex.SelectionTool.Business.Calculation.IndustrialCommunication;
using Cyravex.SelectionTool.Business.Calculation.IndustrialControls;
using Cyravex.SelectionTool.Business.Calculation.Ipc;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.SelectionTool.Business.Calculation.Panel;
using Cyravex.SelectionTool.Business.Calculation.PowerDistribution;
using Cyravex.SelectionTool.Business.Calculation.PowerSupplies;
using Cyravex.SelectionTool.Business.Calculation.PowerSupplies.Uninterruptible;
using Cyravex.SelectionTool.Business.Calculation.UnknownDeviceType;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Business.Calculation
{
    /// <summary>
    /// Keeps no per-device state, and every Get method returns a new instance. Two calls for the
    /// same device type therefore yield separate objects, and no state inside a calculation service
    /// is shared between callers through this class.
    /// </summary>
    public class CalculationServiceLocator : ICalculationServiceLocator
    {
        /// <summary>
        /// Passed only to the services that compute CPU load: S7_1200, S7_1200_G2, S7_1500,
        /// S7_1500_Drive_Controller, ET200_PRO and ET200_SP, in both tables.
        /// </summary>
        private readonly ICpuLoadCalculatorFactory _cpuLoadCalculatorFactory;
        /// <summary>
        /// Given to only part of the CPU-load services: S7_1500, S7_1500_Drive_Controller,
        /// ET200_PRO and ET200_SP. The two S7_1200 variants do not receive it.
        /// </summary>
        private readonly IMotionControlAccessorProvider _accessorProvider;
        /// <summary>
        /// Read only by the two battery calculation factories at the end of the class, never by
        /// either lookup table.
        /// </summary>
        private readonly IConfiguration _configuration;
        /// <summary>
        /// Handed only to the ET200_PRO service, in both tables.
        /// </summary>
        private readonly ITextProvider<string> _textProvider;

        /// <summary>
        /// Stores the arguments as passed, with no null checks. A null dependency only matters once
        /// a service that takes it is built or used; for example, a null text provider affects
        /// ET200_PRO alone.
        /// </summary>
        public CalculationServiceLocator(
            ICpuLoadCalculatorFactory cpuLoadCalculatorFactory,
            IMotionControlAccessorProvider accessorProvider,
            IConfiguration configuration,
            ITextProvider<string> textProvider)
        {
            _cpuLoadCalculatorFactory = cpuLoadCalculatorFactory;
            _accessorProvider = accessorProvider;
            _configuration = configuration;
            _textProvider = textProvider;
        }

        /// <summary>
        /// Throws CalculationServiceException for any name not listed, where GetCalculationService
        /// returns null instead. Callers must handle each outcome differently. The two tables are
        /// kept separately and do not cover the same names. For example, SimocodeMCP and
        /// SitopPsu8400 appear only here, while SentronCircuitBreaker, RackIpc3000, FieldPgM5, the
        /// Dalrilin devices and Y_LINK appear only in GetCalculationService. A new device type must
        /// be added to each table where it should work.
        /// </summary>
        public ICalculationDetailsService GetCalculationDetailsService(DeviceType deviceType,
            IProductService productService)
        {
            // Matches the name with ordinal, case-sensitive comparison, so "s7_1200" falls through
            // to the exception arm. An arm that joins several names with "or" shares one class;
            // for example, "ScalanceX200" and "CompactSwitchModule" both yield
            // CalculationServiceSwitch. "Tim" exists only in this table.
            // "Industrial_IoT_Gateways_Devices" yields CalculationServiceIndustrialGateway here
            // but CalculationServiceSwitch in the other table. A null deviceType raises
            // NullReferenceException when Name is read, before any matching.
            return deviceType.Name switch
            {
                "LOGO8" => new CalculationDetailsServiceLogo(productService),
                "S7_1200" => new CalculationServiceS71200(productService, _cpuLoadCalculatorFactory),
                "S7_1200_G2" => new CalculationServiceS71200G2(productService, _cpuLoadCalculatorFactory),
                "S7_1500" => new CalculationServiceS71500(productService, _cpuLoadCalculatorFactory, _accessorProvider),
                "S7_1500_Drive_Controller" => new CalculationServiceS71500DriveController(productService,
                    _cpuLoadCalculatorFactory, _accessorProvider),
                "S7_400" => new CalculationServiceS7400(productService),
                "S7_300" => new CalculationServiceS7300(productService),
                "ET200_AL" => new CalculationServiceEt200Al(productService),
                "ET200_ISP" => new CalculationServiceEt200Isp(productService),
                "ET200_M" => new CalculationServiceEt200M(productService),
                "ET200_MP" => new CalculationServiceEt200Mp(productService),
                "ET200_PRO" => new CalculationServiceEt200Pro(productService, _cpuLoadCalculatorFactory,
                    _accessorProvider, _textProvider),
                "ET200_S" => new CalculationServiceEt200S(productService),
                "ET200_SP" => new CalculationServiceEt200Sp(productService, _cpuLoadCalculatorFactory,
                    _accessorProvider),
                "ET200_SP_HA" => new CalculationServiceEt200SpHa(productService),
                "ET200_ECOPN" => new CalculationServiceEt200EcoPn(productService),
                "ET200_CLEAN" => new CalculationServiceEt200Clean(productService),
                "ET200_BL" => new CalculationServiceEt200Bl(productService),
                "IWLAN" or "IWLAN_DistanceCalculator" or "AsInterface" or "OpticalLinkModules" =>
                    new CalculationServiceIndustrialCommunication(productService),
                "NetworkTransitions" => new CalculationServiceNetworkTransitions(productService),
                "CommunicationProcessorPc"
                    or "CommunicationProcessorS7"
                    or "CompactSwitchModule"
                    or "ScalanceX000"
                    or "ScalanceX100"
                    or "ScalanceX200"
                    or "ScalanceX300"
                    or "ScalanceX500"
                    or "ScalanceXB000"
                    or "ScalanceXB100"
                    or "ScalanceXB200"
                    or "ScalanceXC100"
                    or "ScalanceXC200"
                    or "ScalanceXC300"
                    or "ScalanceXF200"
                    or "ScalanceXM400"
                    or "ScalanceXP200"
                    or "ScalanceXR300"
                    or "ScalanceXC-400"
                    or "ScalanceXRH300"
                    or "ScalanceXCH300"
                    or "ScalanceXRM300"
                    or "ScalanceXCM300"
                    or "ScalanceXR100WG"
                    or "ScalanceXR300WG"
                    or "ScalanceXCM100_XCH100"
                    or "ScalanceXR300EEC" =>
                    new CalculationServiceSwitch(productService),
                "Tim" => new CalculationServiceTim(productService),
                "NetworkSecurity"
                    or "RemoteNetworksDevice" =>
                    new CalculationRemoteNetworksDevice(productService),
                "Industrial_IoT_Gateways_Devices" => new CalculationServiceIndustrialGateway(productService),
                "PanelIpc277E" => new CalculationServicePanelIpc(productService),
                "BoxIpc227E" or "BoxIpc427D" or "BoxIpc427E" => new CalculationServiceBoxIpc(productService),
                "CMS1000" or "CMS2000" or "MS_M200D" => new CalculationServiceIndustrialControls(productService),
                "SimocodeProS" or "SimocodeProV" => new CalculationServiceSimocodePro(productService),
                "SimocodeMCP" => new CalculationServiceSimocodeMCP(productService),
                "DalrilinRelais" => new CalculationServiceSignalConverter(productService),
                "BasicPanel"
                    or "KeyPanel"
                    or "MobilePanel"
                    or "UnifiedComfortPanel"
                    or "ComfortPanel"
                    or "BasicPanel2nd"
                    or "MobilePanel2nd"
                    or "SpecialVariant"
                    or "UnifiedBasicPanel" => new CalculationServicePanel(productService),
                "UnknownDeviceType" => new CalculationServiceUnknownDeviceType(productService),
                "SitopSmart" or "LogoPower" or "SitopLite" or "SitopSystem" or "PowerSupply" or "SitopSpecialDesign" or
                    "SitopPsu4200" or "SitopPsu6200" or "SitopCompact" or "SitopPsu8400" or "SitopModular" or
                    "SitopDcConverter" => new CalculationServicePowerSupplies(productService),
                "SitopPsu8600" => new CalculationServicePsu8600(productService),
                "Sentron" => new CalculationServiceSentron(productService),
                "SentronPac" => new CalculationServiceSentronPac(productService),
                "SimaticRtlsGateway" => new CalculationServiceGateway(productService),
                "SimaticRtlsTransponder" => new CalculationServiceTransponder(productService),
                "SIMATIC_CFU" => new CalculationServiceSimaticCfu(productService),
                _ => throw new CalculationServiceException("DetailsCalculation for " + deviceType.Name +
                                                           " not possible!")
            };
        }

        /// <summary>
        /// Delegates to the string overload with deviceType.Name, so both overloads share one table
        /// and return null for the same unknown names. This overload throws instead of returning
        /// null only when the DeviceType itself is null.
        /// </summary>
        public ICalculationService GetCalculationService(DeviceType deviceType, IProductService productService)
        {
            return GetCalculationService(deviceType.Name, productService);
        }

        /// <summary>
        /// Returns null for any name not in the table, and callers must check the result before
        /// use. A null string also returns null, because it matches no constant pattern and reaches
        /// the discard arm.
        /// </summary>
        public ICalculationService GetCalculationService(string deviceType, IProductService productService)
        {
            // Names shared with the details table map to the same classes, except
            // "Industrial_IoT_Gateways_Devices", which is grouped with the switches here. Several
            // classes appear in both tables, such as CalculationDetailsServiceLogo and
            // CalculationServicePanel, so each of them implements both ICalculationService and
            // ICalculationDetailsService. Some names exist only here: "ConnectionBox",
            // "ComfortPanelPro", "IndustrialWebpanel", "ThinClientPro", "SwitchDisconnector3LD",
            // "Im174" and "Rs485isCoupler". Asking the details method for any of them throws.
            return deviceType switch
            {
                "ET200_AL" => new CalculationServiceEt200Al(productService),
                "ET200_ECOPN" => new CalculationServiceEt200EcoPn(productService),
                "ET200_CLEAN" => new CalculationServiceEt200Clean(productService),
                "ET200_ISP" => new CalculationServiceEt200Isp(productService),
                "ET200_MP" => new CalculationServiceEt200Mp(productService),
                "ET200_M" => new CalculationServiceEt200M(productService),
                "ET200_PRO" => new CalculationServiceEt200Pro(productService, _cpuLoadCalculatorFactory,
                    _accessorProvider, _textProvider),
                "ET200_SP" => new CalculationServiceEt200Sp(productService, _cpuLoadCalculatorFactory,
                    _accessorProvider),
                "ET200_BL" => new CalculationServiceEt200Bl(productService),
                "ET200_SP_HA" => new CalculationServiceEt200SpHa(productService),
                "ET200_S" => new CalculationServiceEt200S(productService),
                "S7_1200" => new CalculationServiceS71200(productService, _cpuLoadCalculatorFactory),
                "S7_1200_G2" => new CalculationServiceS71200G2(productService,
                    _cpuLoadCalculatorFactory),
                "S7_1500" => new CalculationServiceS71500(productService, _cpuLoadCalculatorFactory,
                    _accessorProvider),
                "S7_1500_Drive_Controller" => new CalculationServiceS71500DriveController(
                    productService, _cpuLoadCalculatorFactory, _accessorProvider),
                "S7_300" => new CalculationServiceS7300(productService),
                "S7_400" => new CalculationServiceS7400(productService),
                "LOGO8" => new CalculationDetailsServiceLogo(productService),
                "KeyPanel"
                    or "MobilePanel"
                    or "BasicPanel"
                    or "BasicPanel2nd"
                    or "ConnectionBox"
                    or "ComfortPanel"
                    or "ComfortPanelPro"
                    or "MobilePanel2nd"
                    or "SpecialVariant"
                    or "IndustrialWebpanel" or "UnifiedBasicPanel" or "UnifiedComfortPanel" => new CalculationServicePanel(productService),
                "CommunicationProcessorPc"
                    or "CommunicationProcessorS7"
                    or "ScalanceXB000"
                    or "ScalanceXB100"
                    or "ScalanceXB200"
                    or "ScalanceXC100"
                    or "ScalanceXC200"
                    or "ScalanceXC300"
                    or "ScalanceXF200"
                    or "ScalanceXM400"
                    or "ScalanceXP200"
                    or "ScalanceXR300"
                    or "ScalanceX000"
                    or "ScalanceX100"
                    or "ScalanceX200"
                    or "ScalanceX300"
                    or "ScalanceX500"
                    or "ScalanceXR100WG"
                    or "ScalanceXR300WG"
                    or "ScalanceXC-400"
                    or "ScalanceXRH300"
                    or "ScalanceXCH300"
                    or "ScalanceXRM300"
                    or "ScalanceXCM300"
                    or "CompactSwitchModule"
                    or "ScalanceXCM100_XCH100"
                    or "ScalanceXR300EEC"
                    or "Industrial_IoT_Gateways_Devices" =>
                    new CalculationServiceSwitch(productService),
                "NetworkSecurity"
                    or "RemoteNetworksDevice" =>
                    new CalculationRemoteNetworksDevice(productService),
                "AsInterface"
                    or "IWLAN_DistanceCalculator"
                    or "IWLAN"
                    or "OpticalLinkModules" =>
                    new CalculationServiceIndustrialCommunication(
                        productService),
                "NetworkTransitions" => new CalculationServiceNetworkTransitions(productService),
                "MS_M200D" or "CMS1000" or "CMS2000" =>
                    new CalculationServiceIndustrialControls(productService),
                "SimocodeProS" or "SimocodeProV" =>
                    new CalculationServiceSimocodePro(productService),
                "DalrilinRelais" => new CalculationServiceSignalConverter(productService),
                "UnknownDeviceType" => new CalculationServiceUnknownDeviceType(productService),
                "SitopSystem"
                    or "PowerSupply"
                    or "LogoPower"
                    or "SitopLite"
                    or "SitopSmart"
                    or "SitopPsu4200"
                    or "SitopPsu6200"
                    or "SitopCompact"
                    or "SitopModular"
                    or "SitopSpecialDesign"
                    or "SitopDcConverter" =>
                    new CalculationServicePowerSupplies(productService),
                "SitopPsu8600" =>
                    new CalculationServicePsu8600(productService),
                "Sentron" => new CalculationServiceSentron(productService),
                "SentronPac" => new CalculationServiceSentronPac(productService),
                "SentronCircuitBreaker"
                    or "SwitchDisconnector3LD" =>
                    new CalculationServiceSentronCircuitBreaker(productService),
                "BoxIpc227E" or "BoxIpc427D" or "BoxIpc427E" =>
                    new CalculationServiceBoxIpc(productService),
                "RackIpc3000" => new CalculationServiceRackIpc(productService),
                "ThinClientPro" => new CalculationServiceIndustrialMonitorThinClients(productService),
                "PanelIpc277E" => new CalculationServicePanelIpc(productService),
                "FieldPgM5" => new CalculationServiceFieldPgIpc(productService),
                "Contactor"
                    or "LoadFeeder"
                    or "MotorStarterProtector"
                    or "ThermalOverloadRelay"
                    or "ElectronicOverloadRelay"
                    or "MoldedCaseCircuitBreakers3Va" =>
                    new CalculationServiceDalrilin(productService),
                "Y_LINK"
                    or "Im174"
                    or "Rs485isCoupler" => new CalculationServiceEtSpecialModules(productService),
                "SimaticRtlsGateway" => new CalculationServiceGateway(productService),
                "SimaticRtlsTransponder" => new CalculationServiceTransponder(productService),
                "SIMATIC_CFU" => new CalculationServiceSimaticCfu(productService),
                _ => null
            };
        }

        /// <summary>
        /// Takes no device name and none of the stored dependencies. The caller's product service
        /// is the only input, and a new service is created on each call.
        /// </summary>
        public IDc24VoltCalculationService GetDc24VoltCalculationService(IProductService productService)
        {
            return new Dc24VoltCalculationService(productService);
        }

        /// <summary>
        /// Builds a new battery service from the stored configuration through the static
        /// CreateFromCsv factory on every call. Whatever work that factory does is repeated for
        /// each call rather than shared between callers.
        /// </summary>
        public IBatteryCalculationService GetBatteryCalculationServiceForUps()
        {
            return BatteryCalculationService.CreateFromCsv(_configuration);
        }

        /// <summary>
        /// Forwards maxAmountOfModules unchanged, with no range check here, together with the
        /// stored configuration. Any limit on zero, negative or large values is left to
        /// BufCalculationService.
        /// </summary>
        public IBatteryCalculationService GetBatteryCalculationServiceForBuf(int maxAmountOfModules)
        {
            return BufCalculationService.CreateFromCsv(maxAmountOfModules, _configuration);
        }
    }
}
