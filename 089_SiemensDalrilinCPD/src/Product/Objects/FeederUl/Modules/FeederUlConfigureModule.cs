/*
 * Builds the UL feeder configuration view the same way as the IEC module. Injected services are
 * kept in readonly fields and combined with the control device group into a FeederViewModelArgs on
 * each OnShow. That args object goes to a new FeederUlContainerViewModel, which OnHide disposes
 * again. Only the Common entries Assistant, Service, Statistics and PluginCommandFactory and the
 * Ul block are filled; the other Common entries keep whatever FeederViewModelArgs sets itself.
 * ReferenceInstance comes from the empty private constructor, so all its service fields are null.
 */
#pragma warning disable SA1402

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederUl.Modules
{
    using System.ComponentModel;
    using Cyravex.Plugin;
    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.Common.Attributes;
    using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
    using Siemens.Dalrilin.CPD.Common.FeatureFlags;
    using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels;
    using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;
    using Siemens.Dalrilin.CPD.Product.Objects.FeederIec;
    using Siemens.Dalrilin.CPD.Product.Objects.FeederUl;
    using Siemens.Dalrilin.CPD.Product.Objects.FeederUl.ViewModels;

    public class FeederUlConfigureModule : FeederUlConfigureModuleBase
    {
        private readonly ICpdServiceContainer m_Services;

        private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironmentUl;

        private readonly IFeederDevicesCreatorUl m_FeederDevicesCreator;

        private readonly ICpdAssistant m_CpdAssistant;

        private readonly ICpdStatistics m_Statistics;

        private readonly ICpdService m_CpdService;

        private readonly IPluginCommandFactory m_PluginCommandFactory;

        /// <summary>
        /// : this() first runs the empty private constructor, which does nothing, and then the
        /// fields are set.
        /// </summary>
        public FeederUlConfigureModule(
            ICpdServiceContainer services,
            ICpdMainCircuitEnvironmentUl mainCircuitEnvironment,
            IFeederDevicesCreatorUl feederDevicesCreator,
            ICpdAssistant cpdAssistant,
            ICpdStatistics statistics,
            ICpdService cpdService,
            IPluginCommandFactory pluginCommandFactory)
            : this()
        {
            m_Services = services;
            m_MainCircuitEnvironmentUl = mainCircuitEnvironment;
            m_FeederDevicesCreator = feederDevicesCreator;
            m_CpdAssistant = cpdAssistant;
            m_Statistics = statistics;
            m_CpdService = cpdService;
            m_PluginCommandFactory = pluginCommandFactory;
        }

        private FeederUlConfigureModule()
        {
        }

        /// <inheritdoc />
        public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            // A new container and args object is made per call, and the caller holds it until
            // OnHide.
            FeederUlContainerViewModel feederIecContainerViewModel = new FeederUlContainerViewModel(CreateViewModelArgs(group));
            return feederIecContainerViewModel;
        }

        /// <inheritdoc />
        public override void OnHide(INotifyPropertyChanged viewModel)
        {
            // Only the UL container is disposed; other types and null are ignored.
            if (viewModel is FeederUlContainerViewModel feederIecContainerViewModel)
            {
                feederIecContainerViewModel.Dispose();
            }
        }

        public static FeederUlConfigureModule ReferenceInstance { get; } = new FeederUlConfigureModule();

        private FeederViewModelArgs CreateViewModelArgs(IReadOnlyExtensibleGroup group)
        {
            // As in the IEC module, the nested initializers write into sub-objects that
            // FeederViewModelArgs must already create. The Iec block is left untouched.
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
                        Service = m_CpdService,
                        Statistics = m_Statistics,
                        PluginCommandFactory = m_PluginCommandFactory,
                    },
                    Ul =
                    {
                        FeederDevicesCreator = m_FeederDevicesCreator,
                        MainCircuitEnvironment = m_MainCircuitEnvironmentUl,
                    },
                },
            };
        }
    }
}
