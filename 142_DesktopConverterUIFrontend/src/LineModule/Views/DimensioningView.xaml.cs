/*
 * Code-behind for a screen that derives from NavigatableView rather than UserControl; its
 * constructor only builds the XAML-defined content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend;

namespace Desktop.Converter.UI.Frontend.LineModule.Views
{
    /// <summary>
    /// Interaktionslogik für DimensioningView.xaml
    /// </summary>
    public partial class DimensioningView : NavigatableView
    {
        public DimensioningView()
        {
            InitializeComponent();
        }
    }
}
