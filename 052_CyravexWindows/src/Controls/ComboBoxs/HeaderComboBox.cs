using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Windows.Controls.ComboBoxs
{
    /// <summary>
    /// A combo box with a header (label) that its style shows above or beside the box.
    /// </summary>
    public class HeaderComboBox : ComboBox
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            nameof(Header), typeof(object), typeof(HeaderComboBox), new PropertyMetadata(null));

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }
    }
}
