/*
 * Represents one checkable software entry in the create-software popup. It holds a device type and
 * an optional Mlfb, produces localized display text, and reports each change of its checked state
 * through an event.
 */
using System;
using Cyravex.Base.Locale;
using Cyravex.Business.Services;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.SoftwareConnections.ViewModel
{
    public class NewSoftwareViewModel : ViewModelBase
    {        
        private bool _isChecked;

        public NewSoftwareViewModel(string deviceType)
        {
            DeviceType = deviceType;
        }

        public NewSoftwareViewModel(string deviceType, string mlfb)
        {
            DeviceType = deviceType;
            Mlfb = mlfb;
        }

        public string DeviceType { get; }

        public string Mlfb { get; }

        public string DisplayText
        {
            get
            {
                // Services and culture are resolved on every read, so the text follows the current
                // culture. The Mlfb text is preferred when an Mlfb is set; otherwise the device
                // type text is returned.
                var serviceLocator = ServiceLocator.Current;

                var culture = serviceLocator.GetInstance<ILocaleAppComponent>().CurrentCulture;
                var productService = serviceLocator.GetInstance<IBaseProductService>();

                var deviceTypeText = productService.GetIdText(DeviceType, culture);

                return !string.IsNullOrEmpty(Mlfb) ? productService.GetIdText(Mlfb, culture) : deviceTypeText;
            }
        }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // There is no equality check, so assigning the same value still raises
                // PropertyChanged and IsCheckedChanged.
                _isChecked = value;
                RaisePropertyChanged("IsChecked");
                IsCheckedChanged?.Invoke(this, value);
            }
        }

        public event Action<NewSoftwareViewModel, bool> IsCheckedChanged;
    }
}
