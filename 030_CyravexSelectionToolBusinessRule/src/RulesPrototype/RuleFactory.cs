/*
 * Builds every rule, investigator, enforcer and rectifier that the caller runs over a solution
 * graph, plus one catalog filter investigator. Each public method chains small iterator helpers
 * with Concat, one helper per device family, so nothing is constructed until the caller enumerates
 * the result. Every enumeration builds fresh objects. Rules wraps each rule in a family-specific
 * adapter, and all adapters from one call share a single WrapperFactory built from the graph and
 * the injected services. The other lists need no graph. Only the enforcer list hands out the two
 * helpers the constructor creates, and some investigators and enforcers receive injected services
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt.Investigators;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt.Rules;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.FeatureFlag;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Al;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Al.Investigators;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Al.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp.Investigators;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp.Rectifiers;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Mp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Mp.Investigators;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Mp.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Pro;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Pro.Investigators;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Pro.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Enforcers;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rectifiers;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL.Investigators;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Investigator;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules;
using Et200SpHaEnforcer = Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Enforcer;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.IoLink;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.IoLink.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network.Investigators;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500.Investigators;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500DriveController;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500DriveController.Investigators;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500DriveController.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.S7Logo;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.S7Logo.Investigators;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.S7Logo.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.General.Enforcers;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceWithRack;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceWithRack.Investigators; 
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceWithRack.Rules; using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceXM400; using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceXM400.Investigators; using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceXM400.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Sentron;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic.Enforcers;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic.Investigators;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp;
using Cyravex.Business.SelectionTool.Model;
using Dc24VoltRules = Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt.Rules;
using StaticProductDataEt200Sp = Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.StaticProductDataEt200Sp;
using Investigator = Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Investigator;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Investigators;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype
{
    /// <summary>
    /// Graph-specific objects are created only inside Rules. The fields hold injected services and
    /// two helpers that are built without a graph, so the same instance can produce lists for
    /// different graphs.
    /// </summary>
    public class RuleFactory : IRuleFactory
    {
        /// <summary>
        /// Never used directly; it is only forwarded into the WrapperFactory that each Rules call
        /// creates.
        /// </summary>
        private readonly ICalculationServiceLocator _calculationServiceLocator;
        /// <summary>
        /// Read only when the general investigator list is built, where it goes to the
        /// gap-between-modules investigator from the general namespace.
        /// </summary>
        private readonly IFeatureService _featureService;
        /// <summary>
        /// Like the calculation service locator, this only reaches the rules through the
        /// WrapperFactory built in Rules.
        /// </summary>
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly IUniqueEquipmentIdentifierService _uniqueEquipmentIdentifierService;
        /// <summary>
        /// Has three consumers: the WrapperFactory in Rules, the gap rectifier, and the static
        /// product data built in the constructor.
        /// </summary>
        private readonly IProductService _productService;
        /// <summary>
        /// Built once per factory and handed to three enforcers in the same family list. Every
        /// enumeration of Enforcers creates new enforcer objects, but they all receive this one
        /// data object.
        /// </summary>
        private readonly StaticProductDataEt200Sp _staticProductDataEt200Sp;
        /// <summary>
        /// Created once and passed to the sockets enforcer on every enumeration of Enforcers, so
        /// any state it keeps lives as long as this factory rather than one enforcer list.
        /// </summary>
        private readonly OrderListAccessoriesUpdater _orderListAccessoriesUpdater;

        /// <summary>
        /// Arguments are stored without checks. A null service therefore shows up only when a
        /// helper or wrapped rule first uses it, which may be long after construction because the
        /// lists are lazy.
        /// </summary>
        public RuleFactory(IProductService productService,
            ICalculationServiceLocator calculationServiceLocator,
            IFeatureService featureService,
            IDeviceFactoryService deviceFactoryService,
            IUniqueEquipmentIdentifierService uniqueEquipmentIdentifierService)
        {
            _productService = productService;
            _calculationServiceLocator = calculationServiceLocator;
            _featureService = featureService;
            _deviceFactoryService = deviceFactoryService;
            _uniqueEquipmentIdentifierService = uniqueEquipmentIdentifierService;
            // Reads the field, not the parameter, so this line must stay after _productService is
            // assigned; moving it above would build the product data from a null field.
            _staticProductDataEt200Sp =  new StaticProductDataEt200Sp(_productService);
            _orderListAccessoriesUpdater = new OrderListAccessoriesUpdater();
        }

        /// <summary>
        /// Creates one WrapperFactory per call and returns a lazy chain. Each enumeration of the
        /// result constructs new adapters and rule objects, all pointing at that same factory and
        /// therefore at this graph. A full enumeration yields 95 rules from 18 helpers, in chain
        /// order, so the general rules always come last.
        /// </summary>
        public IEnumerable<IRule> Rules(ISolutionGraph graph)
        {
            // Declared with var, so its static type is the concrete WrapperFactory. That lets it
            // reach both the helpers that take IWrapperFactory and the five that require
            // WrapperFactory itself.
            var factory = new WrapperFactory(graph: graph, productService: _productService, calculationServiceLocator: _calculationServiceLocator, deviceFactoryService: _deviceFactoryService);

            // Calling an iterator helper does not run its body; Concat only links the sequences.
            // The bodies run one after another as the caller walks the result, so an exception
            // thrown by a rule constructor appears during enumeration, not when Rules returns.
            return SiplusRicRules(factory: factory)
                .Concat(Et200IspRules(factory: factory))
                .Concat(Et200SpRules(factory: factory))
                .Concat(Et200BlRules(factory: factory))
                .Concat(Et200ProRules(factory: factory))
                .Concat(SentronRules(factory: factory))
                .Concat(Et200SpHaRules(factory: factory))
                .Concat(Et200MpRules(factory: factory))
                .Concat(IoLinkRules(factory: factory))
                .Concat(Et200AlRules(factory: factory))
                .Concat(S71500DeviceControllerRules(factory: factory))
                .Concat(Xm400Rules(factory: factory))
                .Concat(ScalanceWithRackRules(factory: factory))
                .Concat(S7LogoRules(factory: factory))
                .Concat(NetworkRules(factory: factory))
                .Concat(Dc24VoltCircuitRules(factory: factory))
                .Concat(S71500Rules(factory: factory))
                .Concat(GeneralRules(factory: factory));
        }

        /// <summary>
        /// Needs no graph and wraps nothing: the investigators come bare from 15 helpers, chained
        /// in an order that differs from the rule order in Rules.
        /// </summary>
        public IEnumerable<IInvestigator> Investigators()
        {
            // Per-helper counts in chain order are 15, 1, 3, 1, 1, 1, 1, 5, 8, 2, 3, 2, 10, 2 and
            // 1, giving 56 new objects per full enumeration.
            return Et200SpInvestigators()
                .Concat(Et200IspInvestigators())
                .Concat(Et200MpInvestigators())
                .Concat(S71500Investigators())
                .Concat(S71500DriveControllerInvestigators())
                .Concat(S7LogoInvestigators())
                .Concat(Et200AlInvestigators())
                .Concat(Et200BlInvestigators())
                .Concat(Et200SpHaInvestigators())
                .Concat(Et200ProInvestigators())
                .Concat(SiplusRicInvestigators())
                .Concat(ScalanceInvestigators())
                .Concat(GeneralInvestigators())
                .Concat(NetworkInvestigators())
                .Concat(Dc24Investigators());
        }

        /// <summary>
        /// Six sources yield 6, 6, 8, 2, 1 and 4 enforcers, so 27 per enumeration. Only the second
        /// source is an instance helper that reads constructor-built state, and the last one reads
        /// the injected identifier service.
        /// </summary>
        public IEnumerable<IEnforcer> Enforcers()
        {
            return Et200IspEnforcers()
                .Concat(Et200SpEnforcers())
                .Concat(Et200SpHaEnforcers())
                .Concat(SentronEnforcers())
                .Concat(SiplusRicEnforcers())
                .Concat(GeneralEnforcers());
        }

        /// <summary>
        /// Three sources yield 2, 1 and 0 rectifiers. The last source is empty, so a full
        /// enumeration gives exactly three objects: the two from the first helper, then the one
        /// from the second.
        /// </summary>
        public IEnumerable<IRectifier> Rectifiers()
        {
            return Et200SpRectifiers()
                .Concat(Et200IspRectifiers())
                .Concat(GeneralRectifiers());
        }

        /// <summary>
        /// Each of the four rules is closed over the general device interface and wrapped in the
        /// general adapter. A separate adapter instance is created for every rule, each holding the
        /// same factory.
        /// </summary>
        private static IEnumerable<IRule> GeneralRules(IWrapperFactory factory)
        {
            yield return new General.Adapters.GeneralRuleAdapter(
                factory: factory,
                rule: new NoOrderableDeviceTypeRule<General.GeneralDevice.IGeneralDevice>());

            yield return new General.Adapters.GeneralRuleAdapter(
                factory: factory,
                rule: new IsAutoGeneratedRule<General.GeneralDevice.IGeneralDevice>());

            yield return new General.Adapters.GeneralRuleAdapter(
                factory: factory,
                rule: new EquipmentIdentifierRule<General.GeneralDevice.IGeneralDevice>());

            yield return new General.Adapters.GeneralRuleAdapter(
                factory: factory,
                rule: new General.Rules.AutoCorrectedEquipmentIdentifierRule<General.GeneralDevice.IGeneralDevice>());
        }

        /// <summary>
        /// Nothing is cached: every enumeration creates three new adapters and three new rule
        /// objects.
        /// </summary>
        private static IEnumerable<IRule> Et200ProRules(IWrapperFactory factory)
        {
            yield return new Et200ProRuleAdapter(
                factory: factory,
                rule: new AmbiguousTerminalModuleRule());
            yield return new Et200ProRuleAdapter(
                factory: factory,
                rule: new PowerModuleElectronicIsPluggedInRackRule());
            yield return new Et200ProRuleAdapter(
                factory: factory,
                rule: new InterfaceModuleIsPluggedInRackRule());
        }

        /// <summary>
        /// The network type rule comes from the general rules namespace. It is reused by class
        /// across three families, each of which constructs its own instance under its own adapter
        /// type.
        /// </summary>
        private static IEnumerable<IRule> Et200AlRules(IWrapperFactory factory)
        {
            yield return new Et200AlRuleAdapter(
                factory: factory,
                rule: new General.Rules.InterfaceModuleNetworkTypeRule());
            yield return new Et200AlRuleAdapter(
                factory: factory,
                rule: new Et200Al.Rules.FailsafeModulesRule());
        }

        /// <summary>
        /// The rack rule is fully qualified because several family namespaces in this file define a
        /// class with that name. The namespace alone decides which class is built.
        /// </summary>
        private static IEnumerable<IRule> Et200IspRules(IWrapperFactory factory)
        {
            yield return new Et200IspRuleAdapter(
                factory: factory,
                rule: new Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp.Rules.NotExistsRackRule());
            yield return new Et200IspRuleAdapter(
                factory: factory,
                rule: new General.Rules.InterfaceModuleNetworkTypeRule());
            yield return new Et200IspRuleAdapter(
                factory: factory,
                rule: new Et200Isp.Rules.MixedPowerSupplyTypesRule());
        }

        /// <summary>
        /// The largest group, with 31 rules. Names that exist in more than one family namespace,
        /// such as the failsafe modules, rack and load group rules, carry their namespace prefix.
        /// The Ex, network type and extreme rules are taken from the general namespace.
        /// </summary>
        private static IEnumerable<IRule> Et200SpRules(IWrapperFactory factory)
        {
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new Et200Sp.Rules.FailsafeRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new Et200Sp.Rules.NoInterfaceModuleRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new EmptyBaseUnitBeforeEStarterRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new BasicIMIncompatibleWithEStarterModulesRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new MotionControlRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new GapBetweenModulesRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new AddressSpaceInputExceededRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new Et200Sp.Rules.FailsafeModulesRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new Et200Sp.Rules.NotExistsRackRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new TwoBusAdapterThreePortsRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new General.Rules.InterfaceModuleNetworkTypeRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new TmEccModuleRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new ClockSynchronousOnlyImRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new HasCpuPluggedRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new ProfinetOnlyCommunicationModuleRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new OtherModuleThanPotDisModuleOrBaseUnitCoverAfterValveTerminalRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new OtherModuleThanExModuleAfterValveTerminalWithPotDisModuleOrBaseUnitCoverRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new General.Rules.ExCoverModuleRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new General.Rules.ExBaseUnitRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new General.Rules.ExPowerModuleRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new EngineeringSystemIntegrationRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new Et200Sp.Rules.LoadGroupRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new BaseUnitTypeUPluggedRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new IlmPluggedRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new IncompatibleCableBetweenCpuAndIlmRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new IncompatibleCableBetweenIlmAndIlmRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new PowerCableInIlmNotUniversalAfterReverseStarterRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new Only3Rc7OrAlModulesRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new EnergyMeterRule());
            yield return new Et200SpRuleAdapter(
                factory: factory,
                rule: new PluggedBaseCarriersRule());
            // The same general extreme rule class is also built for two other families. Each copy
            // is a separate instance under that family's own adapter type.
            yield return new Et200SpRuleAdapter( 
                factory:factory, 
                rule: new General.Rules.SiplusExtremeRule()); 
        }

        /// <summary>
        /// Takes the concrete WrapperFactory, not the interface, so it accepts only that type; the
        /// local in Rules satisfies this. Yields five rules.
        /// </summary>
        private static IEnumerable<IRule> Et200BlRules(WrapperFactory factory)
        {
            yield return new Et200BlRuleAdapter(
                factory: factory,
                rule: new GapBetweenModuleRule());
            yield return new Et200BlRuleAdapter(
                factory: factory,
                rule: new ET200BL.Rules.NoInterfaceModuleRule());
            yield return new Et200BlRuleAdapter(
                factory: factory,
                rule: new InterfaceModulePluggedRule());
            yield return new Et200BlRuleAdapter(
                factory: factory,
                rule: new ModuleOnInterfaceSlotPluggedRule());
            yield return new Et200BlRuleAdapter(
                factory: factory,
                rule: new HasLoadGroupRule());
        }

        /// <summary>
        /// Both rule classes are qualified through their family namespace, which separates this
        /// rack rule from the same-named ones used by other families.
        /// </summary>
        private static IEnumerable<IRule> SentronRules(IWrapperFactory factory)
        {
            yield return new Sentron.SentronRuleAdapter(
                factory: factory,
                rule: new Sentron.Rules.NotExistsRackRule());
            yield return new Sentron.SentronRuleAdapter(
                factory: factory,
                rule: new Sentron.Rules.RackWithoutSlotRule());
        }

        /// <summary>
        /// Yields 21 rules. The three Ex rules at the end are written without a namespace, so they
        /// resolve through the using directives, whereas the family above names the general
        /// versions explicitly.
        /// </summary>
        private static IEnumerable<IRule> Et200SpHaRules(WrapperFactory factory)
        {
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new CarrierModuleModeRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new TerminalBlockInfeedRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new TerminalBlockWithMissingInfeedAfterDSubRule());
            // Qualified because another family namespace in this file also defines a load group
            // rule.
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new Et200SpHa.Rules.LoadGroupRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new ModulePluggedRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new DanglingDummyImRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new DanglingRedundantImRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new DanglingMultipartRightHalfRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new ImInWrongSlotRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new MissingDummyImRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new MissingMultipartRightHalfRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new MultipartRightHalfRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new MissingRedundantImRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new UninitializedImRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new AccessoryMismatchRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new OtherModuleThanCoverModuleAfterValveTerminalRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new OtherModuleThanExModuleAfterValveTerminalWithCoverModuleRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new TerminalBlockPowerBusIncompatibleRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new ExCoverModuleRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new ExBaseUnitRule());
            yield return new Et200SpHaRuleAdapter(
                factory: factory,
                rule: new ExPowerModuleRule());
        }

        /// <summary>
        /// Five rules. The temperature rule is generic, and closing it over this family's device
        /// interface makes it a different type from the instance the next helper builds over its
        /// own device interface.
        /// </summary>
        private static IEnumerable<IRule> Et200MpRules(IWrapperFactory factory)
        {
            yield return new Et200MpRuleAdapter(
                factory: factory,
                rule: new Et200Mp.Rules.ActiveBackplaneRule());
            // Written with the full namespace, but it is the same general extreme rule class that
            // two other families build with a shorter prefix.
            yield return new Et200MpRuleAdapter(
                factory: factory,
                rule: new Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Rules.SiplusExtremeRule());
            yield return new Et200MpRuleAdapter(
                factory: factory,
                rule: new AutoCorrectedActiveBackplaneBusSlotsRule());
            yield return new Et200MpRuleAdapter(
                factory: factory,
                rule: new VerticalInstallationMaxTemperatureExceededRule<IEt200MpDevice>());
            yield return new Et200MpRuleAdapter(
                factory: factory,
                rule: new InterfaceModuleWithBusAdapterRule());
        }

        /// <summary>
        /// Three rules; the active backplane rule is qualified because the previous helper uses a
        /// class with the same name from another namespace.
        /// </summary>
        private static IEnumerable<IRule> S71500Rules(IWrapperFactory factory)
        {
            yield return new S71500RuleAdapter(
                factory: factory,
                rule: new S71500.Rules.ActiveBackplaneRule());
            yield return new S71500RuleAdapter(
                factory: factory,
                rule: new General.Rules.SiplusExtremeRule());
            yield return new S71500RuleAdapter(
                factory: factory,
                rule: new VerticalInstallationMaxTemperatureExceededRule<IS71500Device>());
        }

        /// <summary>
        /// A single rule; the sequence still allocates a new adapter and rule on every enumeration.
        /// </summary>
        private static IEnumerable<IRule> IoLinkRules(IWrapperFactory factory)
        {
            yield return new IoLinkRuleAdapter(
                factory: factory,
                rule: new WrongIoLinkPortRule());
        }

        /// <summary>
        /// One rule from the drive controller namespaces. The chain in Rules calls this helper by
        /// this method name.
        /// </summary>
        private static IEnumerable<IRule> S71500DeviceControllerRules(IWrapperFactory factory)
        {
            yield return new S71500DriveControllerRuleAdapter(
                factory: factory,
                rule: new NoCpuRule());
        }

        /// <summary>
        /// This sequence is first in the Rules chain, so its four rules are the first ones the
        /// caller receives.
        /// </summary>
        private static IEnumerable<IRule> SiplusRicRules(IWrapperFactory factory)
        {
            yield return new SiplusRicRuleAdapter(
                factory: factory,
                rule: new MissingMemoryCardRule());
            yield return new SiplusRicRuleAdapter(
                factory: factory,
                rule: new SiplusRicIncompatibleMemoryCardRule());
            yield return new SiplusRicRuleAdapter(
                factory: factory,
                rule: new SiplusRicWithSoftwareConnectionHasMemoryCardOnlyInControllerRule());
            yield return new SiplusRicRuleAdapter(
                factory: factory,
                rule: new TechnologyCpuNotCompatibleRule());
        }

        /// <summary>
        /// One rule, qualified because another family namespace in this file defines a class with
        /// the same name.
        /// </summary>
        private static IEnumerable<IRule> Xm400Rules(IWrapperFactory factory)
        {
            yield return new Scalance.ScalanceXM400.ScalanceXm400RulesAdapter(
                factory: factory,
                rule: new Scalance.ScalanceXM400.Rules.MixedPowerSupplyTypesRule());
        }

        /// <summary>
        /// This adapter's constructor parameter is named wrapperFactory rather than factory, so the
        /// named argument here must use that name.
        /// </summary>
        private static IEnumerable<IRule> S7LogoRules(
            IWrapperFactory factory)
        {
            yield return new S7LogoRuleAdapter(
                wrapperFactory: factory,
                rule: new IclModulePluggedRule());
        }

        /// <summary>
        /// Builds a needs/has rule pair for each of two interface type values. Each rule instance
        /// is bound to the one value passed to its constructor, giving four interface rules plus
        /// the rack rule.
        /// </summary>
        private static IEnumerable<IRule> ScalanceWithRackRules(WrapperFactory factory)
        {
            yield return new Scalance.ScalanceWithRackRuleAdapter(
                factory: factory,
                rule: new ScalanceWithRackNeedsDc24VInterfaceRule(Dc24VoltInterfaceType.L1));
            yield return new Scalance.ScalanceWithRackRuleAdapter(
                factory: factory,
                rule: new ScalanceWithRackHasDc24VInterfaceRule(Dc24VoltInterfaceType.L1));
            yield return new Scalance.ScalanceWithRackRuleAdapter(
                factory: factory,
                rule: new ScalanceWithRackNeedsDc24VInterfaceRule(Dc24VoltInterfaceType.L2));
            yield return new Scalance.ScalanceWithRackRuleAdapter(
                factory: factory,
                rule: new ScalanceWithRackHasDc24VInterfaceRule(Dc24VoltInterfaceType.L2));
            yield return new Scalance.ScalanceWithRackRuleAdapter(
                factory: factory,
                rule: new NoSwitchRackRule());
        }

        /// <summary>
        /// Two rules under one adapter type; like the other concrete-factory helpers, it can only
        /// be called with a WrapperFactory.
        /// </summary>
        private static IEnumerable<IRule> NetworkRules(WrapperFactory factory)
        {
            yield return new NetworkRuleAdapter(
                factory: factory,
                rule: new MaxIoDeviceRule());
            yield return new NetworkRuleAdapter(
                factory: factory,
                rule: new IoControllerNotFailsafeRule());
        }

        /// <summary>
        /// A single rule; this helper also takes the concrete WrapperFactory.
        /// </summary>
        private static IEnumerable<IRule> Dc24VoltCircuitRules(WrapperFactory factory)
        {
            yield return new Dc24VoltCircuitRuleAdapter(
                factory: factory,
                rule: new SelectiveHedgingExceededRule());
        }

        /// <summary>
        /// None of these investigators takes constructor arguments, so no state from this factory
        /// reaches them. Each enumeration creates 15 new objects.
        /// </summary>
        private static IEnumerable<IInvestigator> Et200SpInvestigators()
        {
            yield return new ClockSynchronousOnlyImInvestigator();
            yield return new NoIntegrationForSelectEngineeringSystemInvestigator();
            yield return new ProfinetOnlyCommunicationModuleInvestigator();
            yield return new OtherModuleThanPotDisModuleOrBaseUnitCoverAfterValveTerminalInvestigator();
            yield return new OtherModuleThanExModuleAfterValveTerminalWithPotDisModuleOrBaseUnitCoverInvestigator();
            yield return new IlmPluggedInvestigator();
            yield return new IncompatibleCableBetweenCpuAndIlmInvestigator();
            yield return new IncompatibleCableBetweenIlmAndIlmInvestigator();
            yield return new Only3Rc7OrAlModulesInvestigator();
            yield return new NoU0BaseUnitInALoadGroupInvestigator();
            yield return new FirstBaseCarrierMustHaveInfeedInvestigator();
            yield return new NoBaseUnitAfterBaseCarrierInvestigator();
            yield return new BaseCarrierNotCompatibleWithSiplusInvestigator();
            yield return new EmptyBaseUnitBeforeEStarterInvestigator();
            yield return new BasicIMIncompatibleWithEStarterModulesInvestigator();
        }

        /// <summary>
        /// One investigator, qualified because another family defines an investigator with the same
        /// class name.
        /// </summary>
        private static IEnumerable<IInvestigator> Et200IspInvestigators()
        {
            yield return new Et200Isp.Investigators.MixedPowerSupplyTypesInvestigator();
        }

        /// <summary>
        /// Three investigators; the first is qualified because a class with the same name exists in
        /// another family namespace.
        /// </summary>
        private static IEnumerable<IInvestigator> Et200MpInvestigators()
        {
            yield return new Et200Mp.Investigators.ActiveBackplaneWithSiplusExtremeInvestigator();
            yield return new AutoCorrectedActiveBackplaneBusSlotsInvestigator();
            yield return new InterfaceModuleMfHfWithFiberOpticBusAdapterInvestigator();
        }

        /// <summary>
        /// Qualified for the same reason as the first investigator of the previous helper, whose
        /// class name it shares.
        /// </summary>
        private static IEnumerable<IInvestigator> S71500Investigators()
        {
            yield return new S71500.Investigators.ActiveBackplaneWithSiplusExtremeInvestigator();
        }

        /// <summary>
        /// One investigator, with no constructor arguments.
        /// </summary>
        private static IEnumerable<IInvestigator> S71500DriveControllerInvestigators()
        {
            yield return new NoCpuInvestigator();
        }

        /// <summary>
        /// One investigator, with no constructor arguments.
        /// </summary>
        private static IEnumerable<IInvestigator> S7LogoInvestigators()
        {
            yield return new IclModulePluggedInvestigator();
        }

        /// <summary>
        /// One investigator, with no constructor arguments.
        /// </summary>
        private static IEnumerable<IInvestigator> Et200AlInvestigators()
        {
            yield return new NoFDiWithProfibusImInvestigator();
        }

        /// <summary>
        /// The first two are qualified because the general investigator list builds classes with
        /// the same names from another namespace.
        /// </summary>
        private static IEnumerable<IInvestigator> Et200BlInvestigators()
        {
            yield return new ET200BL.Investigators.NoInterfaceModuleInvestigator();
            yield return new ET200BL.Investigators.GapBetweenModulesInvestigator();
            yield return new InterfaceModulePluggedInWrongSlotInvestigator();
            yield return new NoInterfaceModuleOnInterfaceModuleSlotInvestigator();
            yield return new LoadGroupExceededInvestigator();
        }

        /// <summary>
        /// Eight investigators, all built without arguments.
        /// </summary>
        private static IEnumerable<IInvestigator> Et200SpHaInvestigators()
        {
            yield return new OtherModuleThanBaseUnitCoverAfterValveTerminalInvestigator();
            yield return new OtherModuleThanExModuleAfterValveTerminalWithBaseUnitCoverInvestigator();
            yield return new CarrierModuleIncompatibleInvestigator();
            yield return new TerminalBlockPowerBusIncompatibleInvestigator();
            yield return new SpHaLoadGroupAfterSpLoadGroupInvestigator();
            yield return new SpModuleOnCarrierModuleSlotInvestigator();
            yield return new OnlySpHaModulesInSpHaLoadGroupInvestigator();
            yield return new OnlySpModulesInSpLoadGroupInvestigator();
        }

        /// <summary>
        /// Two investigators, built without arguments.
        /// </summary>
        private static IEnumerable<IInvestigator> Et200ProInvestigators()
        {
            yield return new OnImportAmbiguousTerminalModuleInvestigator();
            yield return new PowerModuleElectronicPluggedAfterInterfaceModuleInvestigator();
        }

        /// <summary>
        /// Three investigators, built without arguments.
        /// </summary>
        private static IEnumerable<IInvestigator> SiplusRicInvestigators()
        {
            yield return new MissingMemoryCardInvestigator();
            yield return new SiplusRicIncompatibleMemoryCardInvestigator();
            yield return new TechnologyCpuNotCompatibleInvestigator();
        }

        /// <summary>
        /// Each is qualified through its own family namespace; the first shares its class name with
        /// an investigator of another family.
        /// </summary>
        private static IEnumerable<IInvestigator> ScalanceInvestigators()
        {
            yield return new Scalance.ScalanceXM400.Investigators.MixedPowerSupplyTypesInvestigator();
            yield return new Scalance.ScalanceWithRack.Investigators.SwitchWithoutRackInvestigator();
        }

        /// <summary>
        /// An instance method because two entries need injected services: the gap investigator
        /// receives the feature service, and the identifier investigator receives the unique
        /// identifier service.
        /// </summary>
        private IEnumerable<IInvestigator> GeneralInvestigators()
        {
            yield return new Investigators.NoInterfaceModuleInvestigator();
            yield return new AddressSpaceInputExceededInvestigator();
            yield return new Investigators.GapBetweenModulesInvestigator(_featureService);
            yield return new FailsafeModulesNoFailsafeDeviceInvestigator();
            yield return new IoLinkPortInvestigator();
            yield return new NoTmEccWithProfibusImInvestigator();
            yield return new VerticalInstallationMaxTemperatureExceededInvestigator();
            // Investigator here is the using alias for the general investigator namespace, not a
            // type, so each of these three entries is a class inside that namespace.
            yield return new Investigator.NoOrderableDeviceTypeInvestigator();
            yield return new Investigator.EquipmentIdentifierInvestigator(uniqueEquipmentIdentifierService: _uniqueEquipmentIdentifierService);
            yield return new Investigator.AutoCorrectedEquipmentIdentifierInvestigator();
        }

        /// <summary>
        /// Two investigators, built without arguments.
        /// </summary>
        private IEnumerable<IInvestigator> NetworkInvestigators()
        {
            yield return new IoDevicesConnectedExceededInvestigator();
            yield return new IoControllerNotFailsafeInvestigator();
        }

        /// <summary>
        /// One investigator, built without arguments.
        /// </summary>
        private IEnumerable<IInvestigator> Dc24Investigators()
        {
            yield return new SelectiveHedgingExceededInvestigator();
        }

        /// <summary>
        /// Public and kept out of Investigators, so callers get this catalog filter only from this
        /// method. Every enumeration yields one new object.
        /// </summary>
        public IEnumerable<IInvestigatorCatalogFilter> CatalogFilterInvestigators()
        {
            yield return new Et200Sp.CatalogFilter.AddressSpaceInputExceededCatalogFilterInvestigator();
        }

        /// <summary>
        /// An instance method because the gap rectifier needs the injected product service; the
        /// second rectifier takes no arguments.
        /// </summary>
        private IEnumerable<IRectifier> Et200SpRectifiers()
        {
            yield return new GapBetweenModulesRectifier(
                productService: _productService);
            yield return new EmptyBaseUnitBeforeEStarterRectifier();
        }

        /// <summary>
        /// One rectifier, qualified through its family namespace.
        /// </summary>
        private IEnumerable<IRectifier> Et200IspRectifiers()
        {
            yield return new Et200Isp.Rectifiers.MixedPowerSupplyTypesRectifier();
        }

        /// <summary>
        /// yield break makes this an empty sequence, so it adds nothing when concatenated in
        /// Rectifiers.
        /// </summary>
        private IEnumerable<IRectifier> GeneralRectifiers()
        {
            yield break;
        }

        /// <summary>
        /// Six enforcers, all qualified through their family namespace and none needing state from
        /// this factory.
        /// </summary>
        private static IEnumerable<IEnforcer> Et200IspEnforcers()
        {
            yield return new Et200Isp.Enforcers.ExistingRackEnforcer();
            yield return new Et200Isp.Enforcers.RedundantPowerSupplySlotEnforcer();
            yield return new Et200Isp.Enforcers.RedundantInterfaceModuleSlotEnforcer();
            yield return new Et200Isp.Enforcers.SlotNameAndCountEnforcer();
            yield return new Et200Isp.Enforcers.RedundantInterfaceModuleEnforcer();
            yield return new Et200Isp.Enforcers.RedundantPowerSupplyEnforcer();
        }

        /// <summary>
        /// An instance method because the last three enforcers receive the constructor-built
        /// product data, and the sockets one also gets the order-list updater. The first three are
        /// built without arguments.
        /// </summary>
        private IEnumerable<IEnforcer> Et200SpEnforcers()
        {
            yield return new ExistingRackEnforcer();
            yield return new TwoBusAdapterThreePortsEnforcer();
            yield return new PowerCableFromReverseStarterEnforcer();
            yield return new IOSocketsEnforcer(
                orderListUpdater: _orderListAccessoriesUpdater,
                productData: _staticProductDataEt200Sp);
            yield return new BaseCarrierInRackAccessoriesEnforcer(
                productData: _staticProductDataEt200Sp);
            yield return new Et200Sp.Enforcers.BaseCarrierIoAdapterEnforcer(
                productData: _staticProductDataEt200Sp);
        }

        /// <summary>
        /// The prefix is a using alias for a namespace, so each entry is a class inside it. All
        /// eight are built without arguments.
        /// </summary>
        private static IEnumerable<IEnforcer> Et200SpHaEnforcers()
        {
            yield return new Et200SpHaEnforcer.TerminalBlockWithInfeedEnforcer();
            yield return new Et200SpHaEnforcer.InitializedEnforcer();
            yield return new Et200SpHaEnforcer.NoDanglingImsEnforcer();
            yield return new Et200SpHaEnforcer.NonRedundantImWithDummyLeftHalfEnforcer();
            yield return new Et200SpHaEnforcer.RedundantImWithSecondImEnforcer();
            yield return new Et200SpHaEnforcer.RedundantModuleEnforcer();
            yield return new Et200SpHaEnforcer.MatchAccessoriesEnforcer();
            yield return new Et200SpHaEnforcer.MultipartRightHalfEnforcer();
        }

        /// <summary>
        /// Two enforcers; the rack one is qualified because a class with the same name is also
        /// built unqualified in another family list.
        /// </summary>
        private static IEnumerable<IEnforcer> SentronEnforcers()
        {
            yield return new Sentron.Enforcers.ExistingRackEnforcer();
            yield return new Sentron.Enforcers.ExistingSlotsEnforcer();
        }

        /// <summary>
        /// One enforcer, built without arguments.
        /// </summary>
        private static IEnumerable<IEnforcer> SiplusRicEnforcers()
        {
            yield return new SiplusRicWithSoftwareConnectionHasMemoryCardOnlyInControllerEnforcer();
        }

        private IEnumerable<IEnforcer> GeneralEnforcers()
        {
            yield return new Dc24VInterfaceEnforcer();
            yield return new General.Enforcer.AutoGeneratedEquipmentIdentifierEnforcer(_uniqueEquipmentIdentifierService);
            yield return new General.Enforcer.CoverMovedInExGroupEnforcer();
            yield return new General.Enforcer.CoverMovedOutOfExGroupEnforcer();
        }
    }
}
