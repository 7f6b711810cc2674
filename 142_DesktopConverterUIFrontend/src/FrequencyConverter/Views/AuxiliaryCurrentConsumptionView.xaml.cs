/*
 * Code-behind for a WPF user control that adds no behavior beyond loading its layout from the
 * paired XAML.
 */
namespace Desktop.Converter.UI.Frontend.FrequencyConverter.Views
{
    using System.Windows.Controls;

    public partial class AuxiliaryCurrentConsumptionView : UserControl
    {
        /******************************** 
        * constructor                    *
        ********************************/

        #region constructor

        public AuxiliaryCurrentConsumptionView()
        {
            // Builds the control's elements from its XAML markup; without this call the control
            // would show nothing.
            InitializeComponent();
        }

        #endregion
    }
}
