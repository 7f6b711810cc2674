/*
 * Shared base for the configurator's popup view models. The constructor checks the core, stores
 * the popup kind, then registers commands and events through overridable hooks, so a derived
 * override runs before the derived constructor body does. ClosePopupCommand raises PopupClosed
 * with the stored popup kind and the command parameter, which is how an owner learns that a popup
 * has finished. Dispose reverses the setup and drops the core reference.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using System;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups
{
    public abstract class BasePopupViewModel : MdcBaseViewModel
    {
        #region Fields

        private readonly PopupTypes _popupType;
        protected ConfiguratorCore Core;

        #endregion Fields


        #region Constructors

        /// <summary>
        /// Throws ArgumentNullException for a null core. Registration runs only after Core and the
        /// popup kind are set, because the hooks may rely on them.
        /// </summary>
        protected BasePopupViewModel(ConfiguratorCore core, PopupTypes popupType)
        {
            ArgumentNullException.ThrowIfNull(core);

            Core = core;
            _popupType = popupType;

            RegistCommands();
            RegistEvents();

            CloseAgain = false;
        }

        #endregion Constructors


        #region Properties

        public bool CloseAgain { get; set; }

        public event Action<PopupTypes, object> PopupClosed;

        #endregion Properties


        #region Interface Members

        public Microsoft.Practices.Prism.Commands.DelegateCommand<object> ClosePopupCommand { get; set; }

        /// <summary>
        /// Runs the inherited disposal first and then unregisters, so ClosePopupCommand is null
        /// afterwards and the null-conditional calls on it do nothing.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            UnregistCommands();
            UnregistEvents();

            Core = null;
            CloseAgain = false;
        }

        /// <summary>
        /// The additional information is ignored here. Overrides read it and call this to keep the
        /// parameterless refresh.
        /// </summary>
        public virtual void Refresh(object additionalInfos)
        {
            Refresh();
        }

        internal override void RefreshCommand()
        {
            ClosePopupCommand?.RaiseCanExecuteChanged();
        }

        internal override void RegistCommands()
        {
            ClosePopupCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<object>(OnClosePopupCommandExecute, OnClosePopupCommandCanExecute);
        }

        internal override void UnregistCommands()
        {
            ClosePopupCommand = null;
        }

        #endregion Interface Members


        #region Methods

        /// <summary>
        /// Closing is always allowed unless an override decides otherwise.
        /// </summary>
        internal virtual bool OnClosePopupCommandCanExecute(object obj)
        {
            return true;
        }

        internal virtual void OnClosePopupCommandExecute(object obj)
        {
            PopupClosed?.Invoke(_popupType, obj);
        }

        #endregion Methods
    }
}
