/*
 * Bindable record of one option value: its name, manufacturer, secondary order number with its
 * quantity, and the help image source, placeholder flag and size shown with it. Each property
 * except Id raises PropertyChanged through SetProperty, and only when its value actually changes.
 */
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Common.UI.DataTypes
{
    public class OptionValueViewModel : BindableBase
    {
        /// <summary>
        /// Id is a plain auto-property, so changing it after binding does not refresh the view.
        /// </summary>
        public string Id { get; set; }

        private string _name;
        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        private string _manufacturer;
        public string Manufacturer
        {
            get => _manufacturer;
            set => SetProperty(ref _manufacturer, value);
        }


        private string _secondaryOrderNumber;
        public string SecondaryOrderNumber
        {
            get => _secondaryOrderNumber;
            set => SetProperty(ref _secondaryOrderNumber, value);
        }


        private int _quantityOfSecOrderNum;
        public int QuantityOfSecOrderNum
        {
            get => _quantityOfSecOrderNum;
            set => SetProperty(ref _quantityOfSecOrderNum, value);
        }

        private string _helpImageSource;
        public string HelpImageSource
        {
            get => _helpImageSource;
            set => SetProperty(ref _helpImageSource, value);
        }

        /// <summary>
        /// Independent of HelpImageSource; nothing here sets it when the source is empty.
        /// </summary>
        private bool _isHelpImagePlaceholderVisible;
        public bool IsHelpImagePlaceholderVisible
        {
            get => _isHelpImagePlaceholderVisible;
            set => SetProperty(ref _isHelpImagePlaceholderVisible, value);
        }

        /// <summary>
        /// Width and height are plain integers with no unit conversion or range check here.
        /// </summary>
        private int _helpImageWidth;
        public int HelpImageWidth
        {
            get => _helpImageWidth;
            set => SetProperty(ref _helpImageWidth, value);
        }

        private int _helpImageHeight;
        public int HelpImageHeight
        {
            get => _helpImageHeight;
            set => SetProperty(ref _helpImageHeight, value);
        }
    }
}
