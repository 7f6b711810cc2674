/*
 * Exposes the selected device's id, its type id and a localized description for the cloud transfer
 * view. None of these values is cached: each getter asks the business state machine for the
 * selected device on every access. Refresh and OnTextChanged therefore raise property change
 * notifications so that bindings read the values again.
 */
using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using System.Globalization;
using Cyravex.Base.Text;

namespace Cyravex.Talnedor.Product.TstCloudTransfer.ViewModels
{
    public class TstCloudTransferViewModel : ModuleViewModelBase
    {

        private readonly IProductService _productService;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        /// <summary>
        /// Shared with TstCloudTransferModule, which uses it for navigation registration and for
        /// filtering selection states.
        /// </summary>
        public const string ApplicationModuleName = "TstCloudTransferModule";
        private const string DescriptionFormatTextId = "TstCloudTransfer.Description";

        public TstCloudTransferViewModel(IStateMachineClientBusiness stateMachineClientBusiness, ITextProvider<string> textProvider, IProductService productService)
		: base(ApplicationModuleName, textProvider, stateMachineClientBusiness)
        {
            _productService = productService;
            _stateMachineClientBusiness = stateMachineClientBusiness;
        }

        public string Description
        {
            get
            {
                return GetTransferToCloudDescription();
            }
        }

        public string DeviceId
        {
            get { return SelectedDevice?.Id; }
        }

        public string DeviceTypeId
        {
            get { return SelectedDevice?.DeviceTypeId; }
        }

        private Device SelectedDevice
        {
            get { return _stateMachineClientBusiness.GetSelectedDevice(); }
        }

        private string GetTransferToCloudDescription()
        {
            // With no selected device, DeviceTypeId is null and the description is an empty string
            // rather than formatted text.
            if (DeviceTypeId == null)
            {
                return string.Empty;
            }
            string descriptionFormat = TextProvider.GetText(DescriptionFormatTextId);
            string deviceTypeText = _productService.GetDeviceTypeText(DeviceTypeId, TextProvider.CurrentCulture);
            // The text stored under DescriptionFormatTextId is the format string, and its {0}
            // placeholder receives the device type text for the current culture.
            return string.Format(descriptionFormat, deviceTypeText);
        }

        public override void Refresh()
        {
            base.Refresh();
            // If the view model is disposed, no notifications are raised after the base refresh.
            if (IsDisposed)
            {
                return;
            }
            OnPropertyChanged("DeviceId");
            OnPropertyChanged("DeviceTypeId");
            OnPropertyChanged("Description");

        }
        protected override void OnTextChanged(CultureInfo culture)
        {
            base.OnTextChanged(culture);
            // Only Description depends on the culture, so it is the only property re-announced on
            // a text change.
            OnPropertyChanged("Description");
        }
    }
}
