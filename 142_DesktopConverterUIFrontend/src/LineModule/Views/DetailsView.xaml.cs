/*
 * Code-behind for a WPF user control whose constructor only builds its XAML content; a class of
 * the same name exists in the Combi namespace.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Shared.Converter.DomainModel;

namespace Desktop.Converter.UI.Frontend.LineModule.Views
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
