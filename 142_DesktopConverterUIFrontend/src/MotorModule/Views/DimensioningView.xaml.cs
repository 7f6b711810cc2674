/*
 * Code-behind for a WPF view deriving from NavigatableView; everything it displays is declared in
 * its XAML.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend;

namespace Desktop.Converter.UI.Frontend.MotorModule.Views
{
    /// <summary>
    /// Interaction logic for DimensioningView.xaml
    /// </summary>
    public partial class DimensioningView : NavigatableView
    {
        public DimensioningView()
        {
            // Builds the element tree declared in the XAML before the view is shown.
            this.InitializeComponent();
        }
    }
}
