/*
 * Code-behind for a WPF user control that loads its XAML and exposes a bindable IsCombiSelected
 * flag that its markup or a parent binding can read and set.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.LineModule.Views
{
    /// <summary>
    /// Interaction logic for HeadersView.xaml
    /// </summary>
    public partial class HeadersView : UserControl
    {
        /// <summary>
        /// The flag defaults to false. The string name must match the wrapper property so that XAML
        /// and bindings resolve it.
        /// </summary>
        public static readonly DependencyProperty IsCombiSelectedProperty = DependencyProperty.Register("IsCombiSelected", typeof(bool), typeof(HeadersView), new PropertyMetadata(false));

        public bool IsCombiSelected
        {
            get { return (bool)GetValue(IsCombiSelectedProperty); }
            set { SetValue(IsCombiSelectedProperty, value); }
        }
        public HeadersView()
        {
            InitializeComponent();
        }
    }
}
