/*
 * Holds the image, order number and description shown for one product, each with change
 * notification. The constructor writes the backing fields directly, so creating one raises no
 * PropertyChanged. Later assignments through the properties notify only when the value actually
 * differs.
 */
using System.Windows.Media;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.DQ.UI.Frontend.ViewModels.SubViewModels
{
    public class ProductDescriptionViewModel : BindableBase
    {
        private ImageSource _productImage;
        private string _orderNumber;
        private string _description;

        public ImageSource ProductImage
        {
            get { return _productImage; }
            set { SetProperty(ref _productImage, value); }
        }

        public string OrderNumber
        {
            get { return _orderNumber; }
            set { SetProperty(ref _orderNumber, value); }
        }

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        public ProductDescriptionViewModel(ImageSource productImage, string orderNumber, string description)
        {
            _productImage = productImage;
            _orderNumber = orderNumber;
            _description = description;
        }
    }
}
