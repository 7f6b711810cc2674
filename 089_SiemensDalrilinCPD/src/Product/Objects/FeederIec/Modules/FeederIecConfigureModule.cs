/*
 * Builds the IEC feeder configuration view for a control device group. The services passed to the
 * public constructor are kept in readonly fields. On each OnShow they are packed, together with
 * the group, into a fresh FeederViewModelArgs that goes to a new FeederIecContainerViewModel, and
 * OnHide disposes that container when it comes back. ReferenceInstance is made with the empty
 * private constructor, so every service field on that instance is null.
 */
#pragma warning disable SA1402
#pragma warning disable SA1648

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederIec.Modules
{
    using System.ComponentModel;
    using Cyravex.Plugin;
    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.Common.Attributes;
    using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
    using Siemens.Dalrilin.CPD.Common.FeatureFlags;
    using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels;
    using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
    using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.ViewModels;
    using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;
    using Siemens.Dalrilin.CPD.Product.Objects.FeederIec;
    using Siemens.Dalrilin.CPD.Product.Objects.FeederUl;
    using Siemens.Dalrilin.CPD.Product.Objects.FeederUl.ViewModels;
    using Siemens.Dalrilin.PmdDataLib.Common;

    public class FeederIecConfigureModule : FeederIecConfigureModuleBase
    {
        private readonly ICpdServiceContainer m_Services;

        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;

        private readonly ICpdService m_CpdService;

        private readonly IFeederDevicesCreatorIec m_FeederDevicesCreator;

        private readonly IHybridStarterHelper m_HybridStarterHelper;

        private readonly ISinamicsLoadHelper m_SinamicsLoadHelper;

        private readonly ICpdAssistant m_CpdAssistant;

        private readonly ICpdStatistics m_Statistics;

        private readonly IInfeedIecHelper m_InfeedHelper;

        private readonly IPluginCommandFactory m_PluginCommandFactory;
        private readonly ICpdFeatureService m_FeatureService;

        /// <summary>
        /// ReferenceInstance is built with this constructor, which leaves every readonly service
        /// field null, so args built from that instance carry null services.
        /// </summary>
        private FeederIecConfigureModule()
        {
        }

        /// <summary>
        /// Only stores the references. A null argument is kept as it is and passed on in every
        /// FeederViewModelArgs built later.
        /// </summary>
        public FeederIecConfigureModule(
            ICpdServiceContainer services,
            ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec,
            IFeederDevicesCreatorIec feederDevicesCreator,
            IHybridStarterHelper hybridStarterHelper,
            ISinamicsLoadHelper sinamicsLoadHelper,
            ICpdAssistant cpdAssistant,
            ICpdStatistics statistics,
            IInfeedIecHelper infeedHelper,
            ICpdService cpdService,
            IPluginCommandFactory pluginCommandFactory,
            ICpdFeatureService featureService)
        {
            m_Services = services;
            m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
            m_FeederDevicesCreator = feederDevicesCreator;
            m_HybridStarterHelper = hybridStarterHelper;
            m_SinamicsLoadHelper = sinamicsLoadHelper;
            m_CpdService = cpdService;
            m_CpdAssistant = cpdAssistant;
            m_Statistics = statistics;
            m_InfeedHelper = infeedHelper;
            m_PluginCommandFactory = pluginCommandFactory;
            m_FeatureService = featureService;
        }

        /// <inheritdoc />
        public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            // A new container, with a new args object, is made on every call, and the caller holds
            // it until it is passed back through OnHide.
            return new FeederIecContainerViewModel(CreateViewModelArgs(group));
        }

        /// <inheritdoc />
        public override void OnHide(INotifyPropertyChanged viewModel)
        {
            // Anything that is not a FeederIecContainerViewModel, null included, is ignored, so
            // view models from other modules are never disposed here.
            if (viewModel is FeederIecContainerViewModel feederIecContainerViewModel)
            {
                feederIecContainerViewModel?.Dispose();
            }
        }

        /// <summary>
        /// Created once, when the type is first used, through the private constructor.
        /// </summary>
        public static FeederIecConfigureModule ReferenceInstance { get; } = new FeederIecConfigureModule();

        private FeederViewModelArgs CreateViewModelArgs(IReadOnlyExtensibleGroup group)
        {
            // Nested initializers such as Cyravex = { ... } set properties on sub-objects that
            // FeederViewModelArgs already holds instead of creating them. Its constructor must
            // therefore create Cyravex, Cpd, Common and Iec, or this throws a
            // NullReferenceException. The IEC version fills all seven Common entries plus the Iec
            // block and leaves the Ul block untouched.
            return new FeederViewModelArgs
            {
                Cyravex =
                {
                    ControlDeviceGroup = group,
                    Services = m_Services,
                },
                Cpd =
                {
                    Common =
                    {
                        Assistant = m_CpdAssistant,
                        FeatureService = m_FeatureService,
                        HybridStarterHelper = m_HybridStarterHelper,
                        Service = m_CpdService,
                        SinamicsLoadHelper = m_SinamicsLoadHelper,
                        Statistics = m_Statistics,
                        PluginCommandFactory = m_PluginCommandFactory,
                    },
                    Iec =
                    {
                        FeederDevicesCreator = m_FeederDevicesCreator,
                        InfeedHelper = m_InfeedHelper,
                        MainCircuitEnvironment = m_MainCircuitEnvironmentIec,
                    },
                },
            };
        }
    }
}
