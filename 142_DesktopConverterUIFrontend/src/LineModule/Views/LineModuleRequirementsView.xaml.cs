/*
 * Code-behind for a WPF user control whose constructor only builds the content defined in its
 * XAML.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.LineModule.Views
{
    /// <summary>
    /// Interaction logic for LineModuleRequirementsView.xaml
    /// </summary>
    public partial class LineModuleRequirementsView : UserControl
    {

        public LineModuleRequirementsView()
        {
            InitializeComponent();
        }

    }
}
