/*
 * Code-behind for a WPF user control whose constructor only builds the content defined in its
 * XAML.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.LineModule.Views.Combi
{
    /// <summary>
    /// Interaction logic for PopupView.xaml
    /// </summary>
    public partial class PopupView : UserControl
    {

        public PopupView()
        {
            InitializeComponent();
        }
    }
}
