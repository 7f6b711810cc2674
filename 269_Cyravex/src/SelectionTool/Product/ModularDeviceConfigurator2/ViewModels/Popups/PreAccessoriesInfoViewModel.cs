/*
 * Shows pre-accessories information with a toggle bound to the ShowPreAccessoriesInfo application
 * setting. Refresh reads the setting into the toggle and then runs the apply path, which stores
 * the toggle as the value to keep and executes ClosePopupCommand. The close override writes that
 * kept value back to the settings before the base close runs.
 */
using System;
using System.Threading.Tasks;
using Cyravex.Logging;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups
{
    public class PreAccessoriesInfoViewModel : SimpleInformationViewModel
    {
        #region Fields

        /// <summary>
        /// Value written to the settings on close. It is loaded in DefineMetaDatas and replaced by
        /// the toggle only when apply runs, so toggle changes made after the last apply are not
        /// saved.
        /// </summary>
        private bool _oldShowPreAccessoriesInfo;
        private bool _showPreAccessoriesInfo;

        #endregion

        #region Constructors

        public PreAccessoriesInfoViewModel(ConfiguratorCore core) : base(core, PopupTypes.PreAccessoriesInfo)
        {
        }

        #endregion

        #region Properties

        public bool ShowPreAccessoriesInfo
        {
            get { return _showPreAccessoriesInfo; }
            set
            {
                _showPreAccessoriesInfo = value;
                RaisePropertyChanged(nameof(ShowPreAccessoriesInfo));
            }
        }

        #endregion

        #region Methods

        private void DefineMetaDatas()
        {
            _oldShowPreAccessoriesInfo = ServiceHelper.AppSettings.ShowPreAccessoriesInfo;
            ShowPreAccessoriesInfo = _oldShowPreAccessoriesInfo;

            OnApplyCommandExecute();
        }

        protected override bool OnApplyCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Exceptions from the close task are caught and logged because an async void method has no
        /// task to carry them to a caller.
        /// </summary>
        protected override async void OnApplyCommandExecute()
        {
            try
            {
                _oldShowPreAccessoriesInfo = ShowPreAccessoriesInfo;

                Task task = ClosePopupCommand?.Execute(AdditionalInfos);
                if (task != null)
                    await task;
            }
            catch (Exception e)
            {
                GLog.Error(e);
            }
        }

        internal override void OnClosePopupCommandExecute(object obj)
        {
            ServiceHelper.AppSettings.ShowPreAccessoriesInfo = _oldShowPreAccessoriesInfo;

            base.OnClosePopupCommandExecute(obj);
        }

        public override void Refresh(object additionalInfos)
        {
            base.Refresh(additionalInfos);

            DefineMetaDatas();
        }

        #endregion
    }
}
