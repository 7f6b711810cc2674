/*
 * Loads the property items for one target id from the core, keeps them in an observable list and
 * reloads them whenever the core reports a device change. Each loaded item is refreshed before it
 * is added, and every item is reset before the list is cleared, both on reload and on Reset. Two
 * commands are offered. One shows a disclaimer popup whose text depends on the target id, and the
 * other opens an additional info URL through services resolved from the service locator.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels.Popups;
using Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Popups;
using Cyravex.Talnedor.Product.CpuAssistant.Core;
using Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels
{
    internal class PropertiesViewModel : ViewModelBase
    {
        private readonly ICpuAssistantCore _core;
        private FastObservableCollection<IPropertyItem> _properties;

        public PropertiesViewModel(ICpuAssistantCore core, string propertiesTarget)
        {
            _core = core;
            PropertiesTarget = propertiesTarget;
            // Loading starts without being awaited, so the constructor returns before the items
            // arrive, and Properties may still be empty right after construction.
            _ = LoadPropertiesAsync();
            _core.DeviceChangedAsync += OnDeviceChangedAsync;

            ShowDisclaimerCommand = new DelegateCommand(OnShowDisclaimerCommandExecute);
            OpenUrlCommand = new DelegateCommand<string>(OnOpenUrlCommand);
        }

        private static void OnOpenUrlCommand(object parameter)
        {
            // A non-string parameter, including null, is ignored. An empty string passes this
            // check and fails the emptiness check below.
            if (parameter is not string url) return;
            // Both services are resolved each time the command runs, and a missing registration
            // throws instead of silently doing nothing.
            var comService = ServiceLocator.Current.TryGetInstance<ICommercialService>() ?? throw new System.Exception("Could not load instance of ICommercialService");
            var localeService = ServiceLocator.Current.TryGetInstance<ILocaleAppComponent>() ?? throw new System.Exception("Could not load instance of ILocaleAppComponent");
            if (string.IsNullOrEmpty(url)) throw new System.Exception("property 'url' is null or empty");
            comService.OpenAdditionalInfoUrl(url, localeService.CurrentCulture);
        }

        /// <summary>
        /// Holds a list of article properties.
        /// </summary>
        public FastObservableCollection<IPropertyItem> Properties => _properties ??= new FastObservableCollection<IPropertyItem>();

        /// <summary>
        /// Target id for the to display properties.
        /// </summary>
        public string PropertiesTarget { get; }
        public DelegateCommand ShowDisclaimerCommand { get; }
        public DelegateCommand<string> OpenUrlCommand { get; }

        /// <summary>
        /// Loads the properties specified by the <see cref="PropertiesTarget"/> .
        /// </summary>
        private async Task LoadPropertiesAsync()
        {
            // Each item is refreshed before it is added, so bound views see it already set up.
            var propertyItems = await _core.GetProperties(PropertiesTarget);
            using (Properties.SuppressEvents())
            {
                foreach (var item in propertyItems)
                {
                    item.Refresh();
                    Properties.Add(item);
                }
            }
        }

        private async Task OnDeviceChangedAsync(IEnumerable<AssistantChangedNotification<Device>> changedNotifications)
        {
            // Any device change reloads all properties, and the notifications themselves are not
            // inspected.
            await UpdatePropertiesAsync();
        }

        /// <summary>
        /// Opens a popup to display a disclaimer
        /// </summary>
        private void OnShowDisclaimerCommandExecute()
        {
            // The title text is the same for every target. Only the description depends on
            // PropertiesTarget, and any other target shows an empty description.
            var disclaimerTitle = _core.ProgramTextProvider.GetText("CpuAssistant.Safety.Filter.Disclaimer.Title");
            var disclaimerDescription = string.Empty;
            if (PropertiesTarget == "MotionControlCpuAssistant")
            {
                disclaimerDescription = _core.ProgramTextProvider.GetText("CpuAssistant.MotionControl.Filter.Disclaimer");
            }
            else if (PropertiesTarget == "SafetyCpuAssistant")
            {
                disclaimerDescription = _core.ProgramTextProvider.GetText("CpuAssistant.Safety.Filter.Disclaimer");
            }
            var model = new DescriptionViewModel(disclaimerTitle, disclaimerDescription);
            _core.PopupService.Show<DescriptionPopup>(model);
        }

        public override void Reset()
        {
            base.Reset();
            if (_core != null)
            {
                // Unsubscribing keeps a reset instance from reloading its properties on later
                // device changes.
                _core.DeviceChangedAsync -= OnDeviceChangedAsync;
            }

            ResetProperties();
        }

        /// <summary>
        /// Resets the section
        /// </summary>
        private void ResetProperties()
        {
            using (Properties.SuppressEvents())
            {
                // Items are reset before the list is cleared, so each item can detach its own
                // handlers.
                Properties.ForEach(filter => filter.Reset());
                Properties.Clear();
            }
        }

        /// <summary>
        /// Updates the sections.
        /// </summary>
        private async Task UpdatePropertiesAsync()
        {
            // Clearing first keeps a reload from appending a second copy of the items.
            ResetProperties();
            await LoadPropertiesAsync();
        }
    }
}
