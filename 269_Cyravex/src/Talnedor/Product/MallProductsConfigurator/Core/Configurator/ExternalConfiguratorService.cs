/*
 * Selects and builds the external configurator for a device by matching its DeviceTypeId against
 * fixed strings. Each configurator receives the shared connection info, sometimes the
 * knowledge-base scenario, an HTML modifier factory and a result processor. The constructor builds
 * one default HTML modifier factory and wraps it in each product-specific factory, and builds each
 * result processor once, so every configurator this service creates shares these instances.
 * Configurator reads DefaultConfiguratorConnectionInfo and KbScenario when it is called, so a
 * subclass must set them before that call. An unknown type is logged and yields an
 * EmptyConfigurator instead of null.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.Dtc;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.FuseSwitch3Np1;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.Mccb3Va;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.MotorStarter3Rm1;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.SentronPac;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.Dalrilin3Sk;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.DalrilinAct;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.SwitchDisconnector3Ld;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator
{
    /// <summary>
    /// Declared abstract, so only subclasses are instantiated, and only they can set the two
    /// protected properties below.
    /// </summary>
    public abstract class ExternalConfiguratorService : IExternalConfiguratorService
    {
        /// <summary>
        /// One instance used directly by several branches and also wrapped by all six
        /// product-specific factories below.
        /// </summary>
        private readonly IDefaultHtmlModifierFactory _defaultModifiers;
        private readonly Dalrilin3SkModifierFactory _3SkModifierFactory;
        private readonly DtcModifierFactory _dtcModifierFactory;
        private readonly MotorStarter3Rm1ModifierFactory _3Rm1ModifierFactory;
        private readonly SwitchDisconnector3LdModifierFactory _3LdModifierFactory;
        private readonly FuseSwitchModifierFactory _3Np1ModifierFactory;
        /// <summary>
        /// Processors are created once and handed to every configurator built by later calls, so
        /// those configurators share them.
        /// </summary>
        private readonly DefaultResultProcessor _defaultResultProcessor;
        private readonly ListResultProcessor _listResultProcessor;
        private readonly ElbridgeResultProcessor _elbridgeResultProcessor;
        private readonly DalrilinActResultProcessor _dalrilinActResultProcessor;
        private readonly MoldedCaseCircuitBreakers3VaModifierFactory _3VaModifierFactory;

        /// <summary>
        /// Starts as a default-constructed instance, so configurators get a non-null value unless a
        /// subclass assigns null; every branch except 3TF6 and Sizer receives it.
        /// </summary>
        protected ExternalConfiguratorConnectionInfo DefaultConfiguratorConnectionInfo { get; set; } = new ExternalConfiguratorConnectionInfo();

        /// <summary>
        /// Empty by default; only the Drives, Motors, 3LD and 3NP1 branches receive it.
        /// </summary>
        protected string KbScenario { get; set; } = string.Empty;

        /// <summary>
        /// _defaultModifiers must be assigned first because each factory constructed after it
        /// receives it; moving that assignment later would pass null into those factories.
        /// </summary>
        protected ExternalConfiguratorService(ICommercialService commercialService, ILocaleAppComponent localeAppComponent, IFeatureService featureService)
        {
            _defaultModifiers = new DefaultHtmlModifierFactory(commercialService, localeAppComponent);
            _dtcModifierFactory = new DtcModifierFactory(_defaultModifiers);
            _3SkModifierFactory = new Dalrilin3SkModifierFactory(localeAppComponent, _defaultModifiers);
            _3Rm1ModifierFactory = new MotorStarter3Rm1ModifierFactory(featureService, localeAppComponent, _defaultModifiers);
            _3LdModifierFactory = new SwitchDisconnector3LdModifierFactory(_defaultModifiers);
            _3Np1ModifierFactory = new FuseSwitchModifierFactory(_defaultModifiers);
            _3VaModifierFactory = new MoldedCaseCircuitBreakers3VaModifierFactory(_defaultModifiers);
            _defaultResultProcessor = new DefaultResultProcessor();
            _listResultProcessor = new ListResultProcessor();
            _dalrilinActResultProcessor = new DalrilinActResultProcessor();
            _elbridgeResultProcessor = new ElbridgeResultProcessor();
        }

        /// <summary>
        /// Returns a new configurator on each call; string cases match exactly and
        /// case-sensitively, so "SwitchDisconnector3Ld" misses "SwitchDisconnector3LD" and falls
        /// through to EmptyConfigurator, as does a null DeviceTypeId, while a null forDevice
        /// throws.
        /// </summary>
        public IExternalConfigurator Configurator(Device forDevice, ISolutionGraph inSolutionGraph)
        {
            switch (forDevice.DeviceTypeId)
            {
                // The ids follow no single pattern (for example "3NP1FuseSwitch" against
                // "MotorStarter3RM1"), so a new case must copy the device's string exactly.
                case "DalrilinActConfigurator":
                    return new DalrilinActConfigurator(forDevice, inSolutionGraph, DefaultConfiguratorConnectionInfo, _defaultModifiers, _dalrilinActResultProcessor);
                // Drives and Motors share the DTC factory and default processor and differ only in
                // the configurator class.
                case "Drives":
                    return new DrivesConfigurator(forDevice, inSolutionGraph, DefaultConfiguratorConnectionInfo, KbScenario, _dtcModifierFactory, _defaultResultProcessor);
                case "Motors":
                    return new MotorsConfigurator(forDevice, inSolutionGraph, DefaultConfiguratorConnectionInfo, KbScenario, _dtcModifierFactory, _defaultResultProcessor);
                case "MoldedCaseCircuitBreakers3Va":
                    return new MoldedCaseCircuitBreakers3VaConfigurator(forDevice, inSolutionGraph, DefaultConfiguratorConnectionInfo, _3VaModifierFactory, _defaultResultProcessor);
                case "OpenPowerSwitches3Wl":
                    return new OpenPowerSwitches3WlConfigurator(forDevice, inSolutionGraph, DefaultConfiguratorConnectionInfo, _defaultModifiers, _defaultResultProcessor);
                case "OpenPowerSwitches3Wl10":
                    return new OpenPowerSwitches3Wl10Configurator(forDevice, inSolutionGraph, DefaultConfiguratorConnectionInfo, _defaultModifiers, _defaultResultProcessor);
                case "SwitchConnector3KF":
                    return new SwitchConnector3KfConfigurator(forDevice, inSolutionGraph, DefaultConfiguratorConnectionInfo, _defaultModifiers, _defaultResultProcessor);
                case "SwitchDisconnector3LD":
                    return new SwitchDisconnector3LdConfigurator(forDevice, inSolutionGraph, DefaultConfiguratorConnectionInfo, KbScenario, _3LdModifierFactory, _defaultResultProcessor);
                case "3NP1FuseSwitch":
                    return new FuseSwitchConfigurator(forDevice, inSolutionGraph, DefaultConfiguratorConnectionInfo, KbScenario, _3Np1ModifierFactory, _defaultResultProcessor);
                case "MotorStarter3RM1":
                    // 3RM1 and 3SK are the two branches that use the Elbridge result processor.
                    return new MotorStarter3Rm1Configurator(forDevice, inSolutionGraph, DefaultConfiguratorConnectionInfo, _3Rm1ModifierFactory, _elbridgeResultProcessor);
                case "AirCircuitBreakers3WA":
                    // 3WA and 3TF6 are the two branches that use the list result processor.
                    return new AirCircuitBreakers3WaConfigurator(forDevice, inSolutionGraph, DefaultConfiguratorConnectionInfo, _defaultModifiers, _listResultProcessor);
                case "Dalrilin3SK":
                    return new Dalrilin3SkConfigurator(forDevice, inSolutionGraph, DefaultConfiguratorConnectionInfo, _3SkModifierFactory, _elbridgeResultProcessor);
                case "VacuumContactor_3TF6":
                    // This branch passes neither connection info nor scenario.
                    return new VacuumContactor3Tf6Configurator(forDevice, inSolutionGraph, _defaultModifiers, _listResultProcessor);
                case "SizerDriveSystemProject":
                    // Gets only the device and graph, so none of the shared factories or
                    // processors reach it.
                    return new Specific.SizerConfigurator(forDevice, inSolutionGraph);
                case "SentronPac":
                    return new SentronPacConfigurator(forDevice, inSolutionGraph, DefaultConfiguratorConnectionInfo, _defaultModifiers, _defaultResultProcessor);
            }

            // Callers get an object with empty HTML whose ProcessResult returns null, not an
            // exception, so an unmatched type shows up only in the log.
            GLog.Error("Unknown external configurator device type. Check ExternalConfiguratorService.");
            return new EmptyConfigurator();
        }
    }
}
