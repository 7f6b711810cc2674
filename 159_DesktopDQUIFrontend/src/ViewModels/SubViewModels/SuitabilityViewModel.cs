/*
 * Mirrors the controller's suitability details into a bindable list and builds a translated status
 * line about unused endpoints. Initialize subscribes, starts the controller, then refreshes once
 * by hand. Each SuitabilityUpdated event replaces the whole list and recomputes the text.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.DQ.UI.Backend.Interfaces;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.UI.Backend.Suitability;
using Shared.DQ.DomainServices.Extensions;

namespace Desktop.DQ.UI.Frontend.ViewModels.SubViewModels
{
    public sealed class SuitabilityViewModel : BindableBase, IViewModel
    {
        private readonly ISuitabilityDetailsController _suitabilityDetailsController;
        private readonly ISizerGlobalization _globalization;
        private string _unusedEndpoints;

        public BindingList<SuitabilityDetail> Details { get; }

        public string UnusedEndpoints
        {
            get { return _unusedEndpoints; }
            private set { SetProperty(ref _unusedEndpoints, value); }
        }

        public SuitabilityViewModel(ISuitabilityDetailsController suitabilityDetailsController, ISizerGlobalization globalization)
        {
            _suitabilityDetailsController = suitabilityDetailsController;
            _globalization = globalization;
            Details = new BindingList<SuitabilityDetail>();
        }

        public void Initialize()
        {
            // Subscribing before the controller's Initialize catches an update raised during it;
            // the manual call below covers the case where none is raised.
            _suitabilityDetailsController.SuitabilityUpdated += OnSuitabilityUpdated;
            _suitabilityDetailsController.Initialize();

            OnSuitabilityUpdated(null, EventArgs.Empty);
        }

        public void Deinitialize()
        {
            _suitabilityDetailsController.SuitabilityUpdated -= OnSuitabilityUpdated;
            _suitabilityDetailsController.Deinitialize();
        }

        private void OnSuitabilityUpdated(object sender, EventArgs e)
        {
            // The list is replaced wholesale on every update, never merged.
            Details.Clear();
            Details.AddRange(_suitabilityDetailsController.SuitabilityDetails);
            // With any unused endpoint, the translated format string receives the unused devices
            // text; otherwise the fixed wiring-complete message replaces it.
            if (_suitabilityDetailsController.UnusedEndpoints.Any())
            {
                var textFormat = _globalization.GetTranslatedText("ID_DriveCliqValidationWarningMessage_UnusedDevices", true);
                UnusedEndpoints = string.Format(textFormat, _suitabilityDetailsController.UnusedEndpoints.GetUnusedDevicesText());
            }
            else
            {
                UnusedEndpoints = _globalization.GetTranslatedText("ID_DriveCliq_Suitabilty_Wiring_Complete_Text", true);
            }
        }
    }
}
