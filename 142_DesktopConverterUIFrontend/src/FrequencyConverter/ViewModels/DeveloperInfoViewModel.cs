using Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.ApplicationServices.Commons;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_DEV_GetDetails4Developer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels
{
    /// <summary>
    /// View model for <see cref="DeveloperInfoView"/>, which display information about the MLFB for developers.
    /// </summary>
    public class DeveloperInfoViewModel : BindableBase, IViewModel
    {
        #region Properties

        /// <summary>
        /// List of information string about the MLFB for developers.
        /// </summary>
        public List<DeveloperInfo> DeveloperInfos { get; private set; }

        /// <summary>
        /// Set DataId.
        /// </summary>
        public FreqConvProductDataId DataId
        {
            // Write-only; the value goes straight to the controller and is never stored here, so
            // nothing can read it back from the view model.
            set => _controller.DataId = value;
        }

        private string _message;

        /// <summary>
        /// Message to be displayed in case of error.
        /// </summary>
        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }
        #endregion

        /// <summary>
        /// OnExecute command to close popup window content.
        /// </summary>
        public DelegateCommand OkCommand { get; private set; }

        /// <summary>
        /// OnExecute command to close popup window content.
        /// </summary>
        public DelegateCommand CancelCommand { get; private set; }

        /// <summary>
        /// Created once in the constructor and never replaced, so the null check in the change
        /// handler only guards against a handler firing before construction completes.
        /// </summary>
        private DeveloperInfoController _controller;

        /// <summary>      
        /// Constructor        
        /// </summary>        
        /// <param name="changeObserver">framework provided observer handling data changes.</param>        
        /// <param name="getDetails4DeveloperService">Service getting all details for developer.</param> 
        /// <param name="axis">Axis.</param> 
        public DeveloperInfoViewModel(IChangeObserver changeObserver, ISS_DEV_GetDetails4Developer getDetails4DeveloperService, IReadOnlyAxis axis)
        {
            // The controller is built eagerly but stays inactive until Initialize is called;
            // Deinitialize hands it back to that inactive state.
            _controller = new DeveloperInfoController(changeObserver, getDetails4DeveloperService, axis);
            _controller.DeveloperInfoInformationsChanged += OnDeveloperInfoInformationChanged;
            OkCommand = new DelegateCommand(OnOkExecute, OnOkCanExecute);
            CancelCommand = new DelegateCommand(OnCancelExecute, OnCancelCanExecute);
        }

        /// <summary>        
        /// Viewmodel lifecycle method. Call this method before accessing property values.        
        /// </summary>        
        public void Initialize()
        {
            _controller.Initialize();
        }

        /// <summary>        
        /// Deinitializes controller at the end of the life cycle        
        /// </summary>        
        public void Deinitialize()
        {
            _controller.Deinitialize();
        }

        /// <summary>
        /// Handles changes of DeveloperInfo information
        /// </summary>
        private void OnDeveloperInfoInformationChanged(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }            

            // Cleared first so that a pending or failed request leaves the list null rather than
            // showing stale entries from an earlier result. A property change is raised for
            // DeveloperInfos, so the bound view reads the new list.
            DeveloperInfos = null;
            if (!_controller.DeveloperInfoInformation.Pending && !_controller.DeveloperInfoInformation.ErrorOccurred)
            {
                DeveloperInfos = _controller.DeveloperInfoInformation.DeveloperInfo.GetDeveloperInfos();
            }
            OnPropertyChanged(nameof(DeveloperInfos));
       }

        private bool OnOkCanExecute()
        {
            return true;
        }

        /// <summary>
        /// OnExecute for OnOk close popupWindowContent; otherwise do nothing
        /// </summary>
        private void OnOkExecute()
        {
            // Both OK and Cancel only deinitialize; nothing here is committed, since the dialog is
            // read-only.
            Deinitialize();
        }

        private bool OnCancelCanExecute()
        {
            return true;
        }

        /// <summary>
        /// OnExecute for OnCancel close popupWindowContent; otherwise do nothing
        /// </summary>
        private void OnCancelExecute()
        {
            Deinitialize();
        }
    }
}
