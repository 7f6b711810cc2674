/*
 * Hosts a smart-filter content view model inside a popup and exposes it through ISmartFilterArea.
 * The content is built, its commands are registered, and it is refreshed. Its selection-finished
 * command is then replaced so that finishing a selection closes the popup. The interface's
 * PopupClosed event forwards to the base popup's event. Create builds the wrapper and refreshes
 * it, logging a load failure instead of throwing it.
 */
using System;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Models;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.ViewModels;
using Cyravex.Base.Windows.Prism;
using Cyravex.Windows.Prism;
using Cyravex.Logging;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups.Details;
using Cyravex.Windows;
using PopupCloseStates = Cyravex.Windows.Prism.Popup.PopupCloseStates;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups.Details
{
    // The program's popup base (closes with a PopupCloseStates, as ISmartFilterArea reports), not this configurator's own.
    using BasePopupViewModel = Cyravex.Windows.Prism.Popup.BasePopupViewModel;

    internal class SmartFilterWrapperViewModel : BasePopupViewModel, ISmartFilterArea
    {
        private SmartFilterContentViewModel _smartFilterContentArea;

        public SmartFilterWrapperViewModel(SmartFilterParameter smartFilterParameter)
                : base(string.Empty)
        {
            this._smartFilterContentArea = new SmartFilterContentViewModel(smartFilterParameter);
            this._smartFilterContentArea.RegisterCommands();
            this._smartFilterContentArea.Refresh();
            // Assigned last, so it replaces any selection-finished command set by RegisterCommands
            // or Refresh.
            this._smartFilterContentArea.SelectionFinishedCommand = new DelegateCommand<object>(_ => this.OnSelectionFinishedCommandExecute());
        }

        public SmartFilterContentViewModel SmartFilterContentArea
        {
            get { return this._smartFilterContentArea; }
            set
            {
                this._smartFilterContentArea = value;
                this.RaisePropertyChanged(nameof(this.SmartFilterContentArea));
            }
        }

        public override void Dispose()
        {
            // The base popup is disposed first, then the wrapped content, and then Reset is
            // called.
            base.Dispose();

            this._smartFilterContentArea.Dispose();
            this.Reset();
        }

        private void OnSelectionFinishedCommandExecute()
        {
            // Does nothing if no close command is set.
            this.ClosePopupCommand?.Execute(null);
        }

        /// <summary>
        /// No events to register; the overrides are left empty on purpose.
        /// </summary>
        protected override void RegistEvents()
        {
        }

        protected override void UnregistEvents()
        {
        }

        public static ISmartFilterArea Create(SmartFilterParameter parameter)
        {
            // Create a new control using given parameter
            var newPopup = new SmartFilterWrapperViewModel(parameter);
            try
            {
                // A failing Refresh is logged, and the popup is still returned to the caller.
                newPopup.Refresh();
            }
            catch (Exception exception)
            {
                GLog.Error(new object(), new SmartFilterException($"Could not load smart filter. Look at inner exception: {exception}", exception));
            }
            return newPopup;
        }

        /// <summary>
        /// Implemented explicitly so subscribers through ISmartFilterArea attach to the base
        /// popup's own PopupClosed event.
        /// </summary>
        event Action<PopupCloseStates, object> ISmartFilterArea.PopupClosed
        {
            add
            {
                this.PopupClosed += value;
            }

            remove
            {
                this.PopupClosed -= value;
            }
        }
    }
}
