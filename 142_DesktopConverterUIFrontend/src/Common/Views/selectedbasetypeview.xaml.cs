/*
 * Code-behind for a control that shows the selected item of one product type: assigning DeviceType
 * swaps the text IDs of its header and no-selection elements to match that type. GridWidth is a
 * separate dependency property with no change handling, exposed for binding.
 */
using System.Windows;
using System.Windows.Controls;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Converter.UI.Frontend.Common.Views
{
    /// <summary>
    /// Interaction logic for SelectedBaseTypeView.xaml
    /// </summary>
    public partial class SelectedBaseTypeView : UserControl
    {
        /// <summary>
        /// Defaults to ProductType.__Unknown__, which no case in ProductTypeChanged handles, so
        /// both texts keep their XAML values until a handled type is assigned.
        /// </summary>
        public static readonly DependencyProperty DeviceTypeProperty = DependencyProperty.Register(
            "DeviceType", typeof(ProductType), typeof(SelectedBaseTypeView), new PropertyMetadata(ProductType.__Unknown__, ProductTypeChanged));

        public SelectedBaseTypeView()
        {
            InitializeComponent();
        }

        public ProductType DeviceType
        {
            get { return (ProductType)GetValue(DeviceTypeProperty); }
            set { SetValue(DeviceTypeProperty, value); }
        }

        /// <summary>
        /// WPF calls this only when the value actually changes, so assigning the current value
        /// again does nothing.
        /// </summary>
        private static void ProductTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var productType = (ProductType)e.NewValue;
            var view = (SelectedBaseTypeView)d;

            // A type outside the four handled cases leaves both TextIds unchanged; going from
            // Motor to such a type keeps the motor texts.
            switch (productType)
            {
                case ProductType.FrequencyConverter:
                    view.HeaderText.TextId = "ID_SelectedFreqConv";
                    view.NoItemSelected.TextId = "ID_NoFreqConvSelected";
                    break;
                case ProductType.Motor:
                    view.HeaderText.TextId = "ID_SelectedMotor";
                    view.NoItemSelected.TextId = "ID_NoMotorSelected";
                    break;
                case ProductType.LineModule:
                    view.HeaderText.TextId = "ID_SelectedLineModule";
                    view.NoItemSelected.TextId = "ID_NoLineModuleSelected";
                    break;
                case ProductType.MotorModule:
                    view.HeaderText.TextId = "ID_SelectedMotorModule";
                    view.NoItemSelected.TextId = "ID_NoMotorModuleSelected";
                    break;
            }
        }

        public double GridWidth
        {
            get { return (double)GetValue(GridWidthProperty); }
            set { SetValue(GridWidthProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so the default is 0.0 and a change triggers no callback.
        /// </summary>
        public static readonly DependencyProperty GridWidthProperty =
            DependencyProperty.Register("GridWidth", typeof(double), typeof(SelectedBaseTypeView));
    }
}
