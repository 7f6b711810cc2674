/*
 * Hosts the configurator for the selected device. GetPages yields the main page and then the
 * overview page, or no pages when no device is selected. Refresh creates a fresh core on each
 * call. With no device it marks the view as loaded with no current identifiable. If the core
 * factory returns null, it returns without changing state. Otherwise it resets and then refreshes
 * the base with the new core.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ViewModels
{
    public class SimaticNetSoftwareConfiguratorViewModel : UserSelectionConfiguratorMainViewModel
    {
        public const string ApplicationModuleName = "SimaticNetSoftwareConfigurator";

        private readonly Func<IUserSelectionConfiguratorCore> _createCore;
        private readonly Func<Device> _getSelectedDevice;

        private readonly ISolutionGraph _solutionGraph;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;

        public SimaticNetSoftwareConfiguratorViewModel(Func<IUserSelectionConfiguratorCore> createCore, Func<Device> getSelectedDevice, IUserSelectionService userSelectionService, IDialogService dialogService, IPopupService popupService)
            : base(ApplicationModuleName, userSelectionService, popupService)
        {
            _createCore = createCore;
            _getSelectedDevice = getSelectedDevice;
            _dialogService = dialogService;
            _popupService = popupService;

           // The solution graph is resolved from the service locator rather than injected, and it
           // is handed on to the overview page.
           _solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();

        }

        protected override IEnumerable<PageViewModel> GetPages(IUserSelectionConfiguratorCore core)
        {
            var device = _getSelectedDevice();

            if (device == null)
            {
                // With no selected device no pages are created, matching the
                // HasNoCurrentIdentifiable state set in Refresh.
                yield break;
            }

           yield return new MainPageViewModel(core, _dialogService, _popupService);
            yield return new OverviewPageViewModel(core, _solutionGraph);
        }

        public override void Refresh()
        {
            base.Refresh();

            var device = _getSelectedDevice();

            if (device == null)
            {
                Loaded = true;
                HasNoCurrentIdentifiable = true;
                return;
            }

            var core = _createCore();

            if (core == null)
            {
                // Returning here leaves Loaded unchanged, unlike the branch where no device is
                // selected.
                return;
            }

            // Reset runs before the base refresh so that state from the previous core is cleared
            // before the new core builds its pages.
            Reset();

            Loaded = true;
            base.Refresh(core);
        }
    }
}
