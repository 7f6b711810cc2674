/*
 * Code-behind for a WPF user control that shows the selected item of a given product type. Setting
 * DeviceType runs a static callback, which sets the text IDs of the named HeaderText and
 * NoItemSelected elements for Motor, FrequencyConverter, MotorModule or LineModule. The control
 * also exposes a bindable GridWidth value for its markup. The callback depends on those named
 * elements, which InitializeComponent creates.
 */
using Shared.Common.DomainModel.Commons.Enums;
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.LineModule.Views
{
    /// <summary>
    /// Interaction logic for SelectedBaseTypeView.xaml
    /// </summary>
    public partial class SelectedBaseTypeView : UserControl
    {
        /// <summary>
        /// The default is ProductType.__Unknown__. WPF fires the callback only when the value
        /// changes, so a view left at the default keeps the text IDs its XAML gives it.
        /// </summary>
        public static readonly DependencyProperty DeviceTypeProperty = DependencyProperty.Register("DeviceType", typeof(ProductType), typeof(SelectedBaseTypeView), new PropertyMetadata(ProductType.__Unknown__, new PropertyChangedCallback(ProductTypeChanged)));
        /// <summary>
        /// It has no metadata, so GridWidth starts at 0.0.
        /// </summary>
        public static readonly DependencyProperty GridWidthProperty = DependencyProperty.Register(nameof(GridWidth), typeof(double), typeof(SelectedBaseTypeView));

        public SelectedBaseTypeView()
        {
            InitializeComponent();
        }

        public ProductType DeviceType
        {
            get { return (ProductType)GetValue(DeviceTypeProperty); }
            set { SetValue(DeviceTypeProperty, value); }
        }

        private static void ProductTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var productType = (ProductType)e.NewValue;
            // This cast holds because the property is registered with SelectedBaseTypeView as its
            // owner.
            var view = (SelectedBaseTypeView)d;

            // Any other product type, including __Unknown__, matches no case and leaves the
            // current text IDs in place. For example, switching from Motor to __Unknown__ still
            // shows the motor IDs.
            switch (productType)
            {
                case ProductType.Motor:
                    view.HeaderText.TextId = "ID_SelectedMotor";
                    view.NoItemSelected.TextId = "ID_NoMotorSelected";
                    break;

                case ProductType.FrequencyConverter:
                    view.HeaderText.TextId = "ID_SelectedFreqConv";
                    view.NoItemSelected.TextId = "ID_NoFreqConvSelected";
                    break;

                case ProductType.MotorModule:
                    view.HeaderText.TextId = "ID_SelectedMotorModule";
                    view.NoItemSelected.TextId = "ID_NoMotorModuleSelected";
                    break;

                case ProductType.LineModule:
                    view.HeaderText.TextId = "ID_SelectedLineModule";
                    view.NoItemSelected.TextId = "ID_NoLineModuleSelected";
                    break;
            }
        }

        public double GridWidth
        {
            get { return (double)GetValue(GridWidthProperty); }
            set { SetValue(GridWidthProperty, value); }
        }
    }
}
