/*
 * Code-behind for the load characteristic view. When the view has loaded, it adds "BlueCross" and
 * "GreenCross" display definitions to the Chart, so point series tagged with these kinds get
 * symbol and legend templates.
 */
using System.Windows;
using System.Windows.Markup;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ChartControl;
using Cyravex.Base.Ui.Controls;

namespace Desktop.Load.UI.Frontend.LoadCharacteristic.Views
{
    /// <summary>
    /// Interaktionslogik für LoadCharacteristicView.xaml.
    /// </summary>
    public partial class LoadCharacteristicView
    {
        public LoadCharacteristicView()
        {
            InitializeComponent();

            // The definitions are added in the Loaded handler, after InitializeComponent has
            // created Chart.
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The null-conditional call skips the addition silently if Chart has no
            // DisplayDefinitions collection.
            Chart.DisplayDefinitions?.Add(new DisplayDefinition()
            {
                Kind = "BlueCross",
                Connected = false,
                SymbolTemplate = XamlReader.Parse(ChartHelper.GetTemplateText("ControlTemplate", "BlueCross", null)) as System.Windows.Controls.ControlTemplate,
                LegendItemTemplate = XamlReader.Parse(ChartHelper.GetTemplateText("DataTemplate", "BlueCross", null)) as System.Windows.DataTemplate,
            });

            // Built the same way as the blue definition, with the green templates looked up under
            // the "GreenCross" name.
            Chart.DisplayDefinitions?.Add(new DisplayDefinition()
            {
                Kind = "GreenCross",
                Connected = false,
                SymbolTemplate = XamlReader.Parse(ChartHelper.GetTemplateText("ControlTemplate", "GreenCross", null)) as System.Windows.Controls.ControlTemplate,
                LegendItemTemplate = XamlReader.Parse(ChartHelper.GetTemplateText("DataTemplate", "GreenCross", null)) as System.Windows.DataTemplate,
            });
        }
    }
}
