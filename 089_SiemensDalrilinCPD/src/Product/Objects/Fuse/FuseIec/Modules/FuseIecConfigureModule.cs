/*
 * Supplies the Configure page of an IEC fuse device. OnShow builds a FuseIecConfigureViewModel
 * from the injected services, initializes it and registers it with the backend status calculation
 * service. OnHide undoes this by unregistering the view model and disposing it. In between,
 * OnChange refreshes the view model only when the graph change is an undo or redo. IsVisible
 * returns true for every device.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.Modules
{
    public class FuseIecConfigureModule : FuseIecConfigureModuleBase
    {
        #region Fields

        /// <summary>
        /// m_Services also gives access to the status calculation service, m_GraphHelper detects
        /// undo or redo, and the other dependencies are only handed to each new view model.
        /// </summary>
        private readonly ICpdServiceContainer m_Services;
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironment;
        private readonly IFuseHolderCreator m_FuseHolderCreator;
        private readonly IIecFuseSelector m_IecFuseSelector;
        private readonly ICpdStatistics m_CpdStatistics;
        private readonly IPluginCommandFactory m_PluginCommandFactory;
        private readonly IGraphHelper m_GraphHelper;
        #endregion

        #region Public Properties

        /// <summary>
        /// Each access builds a new instance through the private constructor, so every field in it
        /// is null.
        /// </summary>
        public static FuseIecConfigureModule ReferenceInstance => new FuseIecConfigureModule();

        #endregion

        #region Constructors and Destructors

        public FuseIecConfigureModule(
            ICpdServiceContainer services,
            ICpdMainCircuitEnvironmentIec mainCircuitEnvironment,
            IFuseHolderCreator fuseHolderCreator,
            IIecFuseSelector iecFuseSelector,
            ICpdStatistics cpdStatistics,
            IPluginCommandFactory pluginCommandFactory,
            IGraphHelper graphHelper)
        {
            m_Services = services;
            m_MainCircuitEnvironment = mainCircuitEnvironment;
            m_FuseHolderCreator = fuseHolderCreator;
            m_IecFuseSelector = iecFuseSelector;
            m_CpdStatistics = cpdStatistics;
            m_PluginCommandFactory = pluginCommandFactory;
            m_GraphHelper = graphHelper;
        }

        /// <summary>
        /// For reference instance only, not to be used by the framework.
        /// </summary>
        private FuseIecConfigureModule()
        {
        }

        #endregion

        #region Methods

        public override string GetTitle(CultureInfo culture)
        {
            // The title is looked up by the key "Configure" in the requested culture.
            return TextProvider.GetText("Configure", culture);
        }

        /// <inheritdoc />
        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
            // Only undo or redo triggers a full Update; other changes are not pushed here, and a
            // view model of another type is ignored.
            if (m_GraphHelper.IsUndoOrRedo(changes))
            {
                (viewModel as FuseIecConfigureViewModel)?.Update();
            }
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
            // Type checks let any view model be passed: only a status listener is unregistered and
            // only a disposable one is disposed, mirroring OnShow.
            if (viewModel is IStatusUpdateListener statusUpdateListener)
            {
                m_Services.Backend.StatusCalculationService.UnregisterListener(statusUpdateListener);
            }

            if (viewModel is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        public override bool IsVisible(IReadOnlyDevice device)
        {
            return true;
        }

        public override INotifyPropertyChanged OnShow(IReadOnlyDevice device)
        {
            var viewModel = new FuseIecConfigureViewModel(
                device,
                m_Services,
                m_MainCircuitEnvironment,
                m_IecFuseSelector,
                m_FuseHolderCreator,
                m_CpdStatistics,
                m_PluginCommandFactory);
            // Initialize runs before registration, so the view model is set up before the status
            // service can send it updates.
            viewModel.Initialize();

            m_Services.Backend.StatusCalculationService.RegisterListener(viewModel);

            return viewModel;
        }

        #endregion
    }
}
