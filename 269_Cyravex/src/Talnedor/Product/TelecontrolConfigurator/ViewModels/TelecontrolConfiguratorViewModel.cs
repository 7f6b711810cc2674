/*
 * Main view model of the configurator. It lists the pages, System then Result. On refresh it gets
 * the selected device and a new core from the injected factories, then resets itself and loads the
 * pages with that core.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Text;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Core;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.ViewModels
{
    public class TelecontrolConfiguratorViewModel : UserSelectionConfiguratorMainViewModel
    {
        public const string ApplicationModuleName = "TelecontrolConfigurator";
        /// <summary>
        /// Both factories are called on every Refresh, so each refresh can see a different device
        /// and a different core.
        /// </summary>
        private readonly Func<IUserSelectionConfiguratorCore> _createCore;
        private readonly Func<Device> _getSelectedDevice;
        private readonly ServiceWrapper _serviceWrapper;

        public TelecontrolConfiguratorViewModel(
            Func<IUserSelectionConfiguratorCore> createCore,
            Func<Device> getSelectedDevice,
            ServiceWrapper serviceWrapper,
            IUserSelectionService userSelectionService)
            : base(
                ApplicationModuleName,
                userSelectionService,
                serviceWrapper.PopupService,
                null)
        {
            _createCore = createCore;
            _getSelectedDevice = getSelectedDevice;
            _serviceWrapper = serviceWrapper;
        }

        protected override IEnumerable<PageViewModel> GetPages(IUserSelectionConfiguratorCore core)
        {
            // Pages are produced in yield order, so System comes before Result.
            yield return new SystemPageViewModel(core, _serviceWrapper);
            yield return new ResultPageViewModel(core, _serviceWrapper);
        }

        public override void Refresh()
        {
            base.Refresh();
            Device device = _getSelectedDevice();
            // With no device, the view is marked loaded and flagged as having no current item, and
            // no core is created.
            if (null == device)
            {
                Loaded = true;
                HasNoCurrentIdentifiable = true;
                return;
            }

            IUserSelectionConfiguratorCore core = _createCore();
            // A null core leaves Loaded unchanged and skips both the reset and the loading.
            if (core == null)
            {
                return;
            }

            // Reset runs before Loaded is set and before the new core is handed to Refresh(core).
            Reset();
            Loaded = true;
            Refresh(core);
        }
    }
}
