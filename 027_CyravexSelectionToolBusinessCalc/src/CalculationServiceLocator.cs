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
using Cyravex.SelectionTool.Business.Calculation.Motors;
using Cyravex.SelectionTool.Business.Calculation.Panel;
using Cyravex.SelectionTool.Business.Calculation.PowerDistribution;
using Cyravex.SelectionTool.Business.Calculation.PowerSupplies;
using Cyravex.SelectionTool.Business.Calculation.PowerSupplies.Uninterruptible;
using Cyravex.SelectionTool.Business.Calculation.UnknownDeviceType;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Business.Calculation
{
    /// <summary>
    /// Maps a device type name to the calculation service for that family. Every call builds a new
    /// service instance bound to the given product service, and nothing is cached. The dependencies
    /// injected here are shared by every service the locator creates.
    /// </summary>
    public class CalculationServiceLocator : ICalculationServiceLocator
    {
        private readonly ICpuLoadCalculatorFactory _cpuLoadCalculatorFactory;
        private readonly IMotionControlAccessorProvider _accessorProvider;
        private readonly IConfiguration _configuration;
        private readonly ITextProvider<string> _textProvider;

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
            // Matching is an exact, case-sensitive comparison against deviceType.Name. A name that
            // differs only in case, or has extra whitespace, falls through to the exception. Where
            // a nameof is used, the compiler ties the match to the DeviceType member name, so
            // renaming that member changes the string matched here.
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
                nameof(DeviceType.CommunicationProcessorPc)
                    or nameof(DeviceType.CommunicationProcessorS7)
                    or nameof(DeviceType.CompactSwitchModule)
                    or nameof(DeviceType.ScalanceX000)
                    or nameof(DeviceType.ScalanceX100)
                    or nameof(DeviceType.ScalanceX200)
                    or nameof(DeviceType.ScalanceX300)
                    or nameof(DeviceType.ScalanceX500)
                    or nameof(DeviceType.ScalanceXB000)
                    or nameof(DeviceType.ScalanceXB100)
                    or nameof(DeviceType.ScalanceXB200)
                    or nameof(DeviceType.ScalanceXC100)
                    or nameof(DeviceType.ScalanceXC200)
                    or nameof(DeviceType.ScalanceXC300)
                    or nameof(DeviceType.ScalanceXF200)
                    or nameof(DeviceType.ScalanceXM400)
                    or nameof(DeviceType.ScalanceXP200)
                    or nameof(DeviceType.ScalanceXR300)
                    or "ScalanceXC-400"
                    or nameof(DeviceType.ScalanceXRH300)
                    or nameof(DeviceType.ScalanceXCH300)
                    or nameof(DeviceType.ScalanceXRM300)
                    or nameof(DeviceType.ScalanceXCM300)
                    or nameof(DeviceType.ScalanceXR100WG)
                    or nameof(DeviceType.ScalanceXR300WG)
                    or nameof(DeviceType.ScalanceXCM100_XCH100)
                    or nameof(DeviceType.ScalanceXR300EEC) =>
                    new CalculationServiceSwitch(productService),
                nameof(DeviceType.Tim) => new CalculationServiceTim(productService),
                nameof(DeviceType.NetworkSecurity)
                    or nameof(DeviceType.RemoteNetworksDevice) =>
                    new CalculationRemoteNetworksDevice(productService),
                nameof(DeviceType.Industrial_IoT_Gateways_Devices) => new CalculationServiceIndustrialGateway(productService),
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
                nameof(DeviceType.SentronPac) => new CalculationServiceSentronPac(productService),
                nameof(DeviceType.SimaticRtlsGateway) => new CalculationServiceGateway(productService),
                nameof(DeviceType.SimaticRtlsTransponder) => new CalculationServiceTransponder(productService),
                "SIMATIC_CFU" => new CalculationServiceSimaticCfu(productService),
                _ => throw new CalculationServiceException("DetailsCalculation for " + deviceType.Name +
                                                           " not possible!")
            };
        }

        /// <summary>
        /// Delegates to the string overload so that both entry points resolve names through a
        /// single table.
        /// </summary>
        public ICalculationService GetCalculationService(DeviceType deviceType, IProductService productService)
        {
            return GetCalculationService(deviceType.Name, productService);
        }

        /// <summary>
        /// Returns null rather than throwing for a name not listed, so callers must null-check the
        /// result. LOGO8 returns CalculationDetailsServiceLogo here as well, so that class has to
        /// implement ICalculationService as well as ICalculationDetailsService for this to compile.
        /// The order of the arms does not affect the result, because no name appears in more than
        /// one arm.
        /// </summary>
        public ICalculationService GetCalculationService(string deviceType, IProductService productService)
        {
            return deviceType switch
            {
                nameof(DeviceType.ET200_AL) => new CalculationServiceEt200Al(productService),
                nameof(DeviceType.ET200_ECOPN) => new CalculationServiceEt200EcoPn(productService),
                nameof(DeviceType.ET200_CLEAN) => new CalculationServiceEt200Clean(productService),
                nameof(DeviceType.ET200_ISP) => new CalculationServiceEt200Isp(productService),
                nameof(DeviceType.ET200_MP) => new CalculationServiceEt200Mp(productService),
                nameof(DeviceType.ET200_M) => new CalculationServiceEt200M(productService),
                nameof(DeviceType.ET200_PRO) => new CalculationServiceEt200Pro(productService, _cpuLoadCalculatorFactory,
                    _accessorProvider, _textProvider),
                nameof(DeviceType.ET200_SP) => new CalculationServiceEt200Sp(productService, _cpuLoadCalculatorFactory,
                    _accessorProvider),
                nameof(DeviceType.ET200_BL) => new CalculationServiceEt200Bl(productService),
                nameof(DeviceType.ET200_SP_HA) => new CalculationServiceEt200SpHa(productService),
                nameof(DeviceType.ET200_S) => new CalculationServiceEt200S(productService),
                nameof(DeviceType.S7_1200) => new CalculationServiceS71200(productService, _cpuLoadCalculatorFactory),
                nameof(DeviceType.S7_1200_G2) => new CalculationServiceS71200G2(productService,
                    _cpuLoadCalculatorFactory),
                nameof(DeviceType.S7_1500) => new CalculationServiceS71500(productService, _cpuLoadCalculatorFactory,
                    _accessorProvider),
                nameof(DeviceType.S7_1500_Drive_Controller) => new CalculationServiceS71500DriveController(
                    productService, _cpuLoadCalculatorFactory, _accessorProvider),
                nameof(DeviceType.S7_300) => new CalculationServiceS7300(productService),
                nameof(DeviceType.S7_400) => new CalculationServiceS7400(productService),
                nameof(DeviceType.LOGO8) => new CalculationDetailsServiceLogo(productService),
                nameof(DeviceType.KeyPanel)
                    or nameof(DeviceType.MobilePanel)
                    or nameof(DeviceType.BasicPanel)
                    or nameof(DeviceType.BasicPanel2nd)
                    or nameof(DeviceType.ConnectionBox)
                    or nameof(DeviceType.ComfortPanel)
                    or nameof(DeviceType.ComfortPanelPro)
                    or nameof(DeviceType.MobilePanel2nd)
                    or nameof(DeviceType.SpecialVariant)
                    or nameof(DeviceType.IndustrialWebpanel) or nameof(DeviceType.UnifiedBasicPanel) or nameof(DeviceType.UnifiedComfortPanel) => new CalculationServicePanel(productService),
                nameof(DeviceType.CommunicationProcessorPc)
                    or nameof(DeviceType.CommunicationProcessorS7)
                    or nameof(DeviceType.ScalanceXB000)
                    or nameof(DeviceType.ScalanceXB100)
                    or nameof(DeviceType.ScalanceXB200)
                    or nameof(DeviceType.ScalanceXC100)
                    or nameof(DeviceType.ScalanceXC200)
                    or nameof(DeviceType.ScalanceXC300)
                    or nameof(DeviceType.ScalanceXF200)
                    or nameof(DeviceType.ScalanceXM400)
                    or nameof(DeviceType.ScalanceXP200)
                    or nameof(DeviceType.ScalanceXR300)
                    or nameof(DeviceType.ScalanceX000)
                    or nameof(DeviceType.ScalanceX100)
                    or nameof(DeviceType.ScalanceX200)
                    or nameof(DeviceType.ScalanceX300)
                    or nameof(DeviceType.ScalanceX500)
                    or nameof(DeviceType.ScalanceXR100WG)
                    or nameof(DeviceType.ScalanceXR300WG)
                    or "ScalanceXC-400"
                    or nameof(DeviceType.ScalanceXRH300)
                    or nameof(DeviceType.ScalanceXCH300)
                    or nameof(DeviceType.ScalanceXRM300)
                    or nameof(DeviceType.ScalanceXCM300)
                    or nameof(DeviceType.CompactSwitchModule)
                    or nameof(DeviceType.ScalanceXCM100_XCH100)
                    or nameof(DeviceType.ScalanceXR300EEC)
                    or nameof(DeviceType.Industrial_IoT_Gateways_Devices) =>
                    new CalculationServiceSwitch(productService),
                nameof(DeviceType.NetworkSecurity)
                    or nameof(DeviceType.RemoteNetworksDevice) =>
                    new CalculationRemoteNetworksDevice(productService),
                nameof(DeviceType.AsInterface)
                    or "IWLAN_DistanceCalculator"
                    or "IWLAN"
                    or nameof(DeviceType.OpticalLinkModules) =>
                    new CalculationServiceIndustrialCommunication(
                        productService),
                nameof(DeviceType.NetworkTransitions) => new CalculationServiceNetworkTransitions(productService),
                nameof(DeviceType.MS_M200D) or nameof(DeviceType.CMS1000) or nameof(DeviceType.CMS2000) =>
                    new CalculationServiceIndustrialControls(productService),
                nameof(DeviceType.SimocodeProS) or nameof(DeviceType.SimocodeProV) =>
                    new CalculationServiceSimocodePro(productService),
                nameof(DeviceType.DalrilinRelais) => new CalculationServiceSignalConverter(productService),
                nameof(DeviceType.UnknownDeviceType) => new CalculationServiceUnknownDeviceType(productService),
                nameof(DeviceType.SitopSystem)
                    or nameof(DeviceType.PowerSupply)
                    or nameof(DeviceType.LogoPower)
                    or nameof(DeviceType.SitopLite)
                    or nameof(DeviceType.SitopSmart)
                    or nameof(DeviceType.SitopPsu4200)
                    or nameof(DeviceType.SitopPsu6200)
                    or nameof(DeviceType.SitopCompact)
                    or nameof(DeviceType.SitopModular)
                    or nameof(DeviceType.SitopSpecialDesign)
                    or nameof(DeviceType.SitopDcConverter) =>
                    new CalculationServicePowerSupplies(productService),
                nameof(DeviceType.SitopPsu8600) =>
                    new CalculationServicePsu8600(productService),
                nameof(DeviceType.Sentron) => new CalculationServiceSentron(productService),
                nameof(DeviceType.SentronPac) => new CalculationServiceSentronPac(productService),
                nameof(DeviceType.SentronCircuitBreaker)
                    or nameof(DeviceType.SwitchDisconnector3LD) =>
                    new CalculationServiceSentronCircuitBreaker(productService),
                nameof(DeviceType.BoxIpc227E) or nameof(DeviceType.BoxIpc427D) or nameof(DeviceType.BoxIpc427E) =>
                    new CalculationServiceBoxIpc(productService),
                nameof(DeviceType.RackIpc3000) => new CalculationServiceRackIpc(productService),
                nameof(DeviceType.ThinClientPro) => new CalculationServiceIndustrialMonitorThinClients(productService),
                nameof(DeviceType.PanelIpc277E) => new CalculationServicePanelIpc(productService),
                nameof(DeviceType.FieldPgM5) => new CalculationServiceFieldPgIpc(productService),
                nameof(DeviceType.Contactor)
                    or nameof(DeviceType.LoadFeeder)
                    or nameof(DeviceType.MotorStarterProtector)
                    or nameof(DeviceType.ThermalOverloadRelay)
                    or nameof(DeviceType.ElectronicOverloadRelay)
                    or nameof(DeviceType.MoldedCaseCircuitBreakers3Va) =>
                    new CalculationServiceDalrilin(productService),
                "Y_LINK"
                    or nameof(DeviceType.Im174)
                    or nameof(DeviceType.Rs485isCoupler) => new CalculationServiceEtSpecialModules(productService),
                nameof(DeviceType.SimaticRtlsGateway) => new CalculationServiceGateway(productService),
                nameof(DeviceType.SimaticRtlsTransponder) => new CalculationServiceTransponder(productService),
                "SIMATIC_CFU" => new CalculationServiceSimaticCfu(productService),
                _ => null
            };
        }

        /// <summary>
        /// Creates a new 24 V calculation service on each call, with no shared state between
        /// callers.
        /// </summary>
        public IDc24VoltCalculationService GetDc24VoltCalculationService(IProductService productService)
        {
            return new Dc24VoltCalculationService(productService);
        }

        /// <summary>
        /// Builds the UPS battery service from CSV data located through the configuration. The data
        /// is read again on every call, because nothing here keeps the result.
        /// </summary>
        public IBatteryCalculationService GetBatteryCalculationServiceForUps()
        {
            return BatteryCalculationService.CreateFromCsv(_configuration);
        }

        /// <summary>
        /// maxAmountOfModules is passed through unchanged to BufCalculationService, and any check
        /// on its range happens there. Like the UPS variant, this method loads its CSV data again
        /// on each call.
        /// </summary>
        public IBatteryCalculationService GetBatteryCalculationServiceForBuf(int maxAmountOfModules)
        {
            return BufCalculationService.CreateFromCsv(maxAmountOfModules, _configuration);
        }
    }
}
