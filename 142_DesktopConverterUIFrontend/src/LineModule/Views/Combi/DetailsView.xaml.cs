/*
 * Code-behind for a WPF user control in the Combi views; its constructor only builds the content
 * defined in XAML.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Shared.Converter.DomainModel;

namespace Desktop.Converter.UI.Frontend.LineModule.Views.Combi
{
    /// <summary>
    /// Interaktionslogik für DetailsView.xaml
    /// </summary>
    public partial class DetailsView : UserControl
    {
        public DetailsView()
        {
            InitializeComponent();
        }
    }
}
