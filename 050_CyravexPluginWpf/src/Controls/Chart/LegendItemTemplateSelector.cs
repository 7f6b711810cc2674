/*
 * Picks the DataTemplate for each chart legend entry from the DisplayDefinition stored in its
 * series' Tag. Anything that is not a legend item of an XYDataSeries with such a tag, or whose
 * definition has no legend template, gets the template passed to the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using C1.WPF.C1Chart;
using Cyravex.Base.Ui.Controls;

namespace Cyravex.Plugin.Wpf.Controls.Chart;

internal class LegendItemTemplateSelector: DataTemplateSelector
{
    private readonly DataTemplate _defaultTemplate;

    public LegendItemTemplateSelector(DataTemplate defaultTemplate)
    {
        _defaultTemplate = defaultTemplate;
    }

    public override DataTemplate? SelectTemplate(object item, DependencyObject container)
    {
        var legendItem = item as C1.WPF.C1Chart.LegendItem;
        if (legendItem == null)
        {
            return _defaultTemplate;
        }

        var series = legendItem.Item as XYDataSeries;
        if (series == null)
        {
            return _defaultTemplate;
        }

        var displayDefinition = series.Tag as DisplayDefinition;
        if (displayDefinition == null)
        {
            return _defaultTemplate;
        }

        // Sector separators get a template holding only an empty ContentControl, so no label or
        // symbol is drawn for them.
        if (displayDefinition.IsSectorSeparator)
        {
            var dataTemplate = new DataTemplate();
            var rectFactory = new FrameworkElementFactory(typeof(ContentControl));        
            dataTemplate.VisualTree = rectFactory;
            return dataTemplate;
        }

        if (displayDefinition.LegendItemTemplate == null)
        {
            return _defaultTemplate;
        }

        var legendTemplate =  new DataTemplate(typeof(C1.WPF.C1Chart.LegendItem));
        var textFactory = new FrameworkElementFactory(typeof(ContentControl));
        // The label goes into SeriesId of the unqualified LegendItem type, which becomes content
        // rendered through the definition's own template.
        var labelItem = new LegendItem() { SeriesId = legendItem.Label };
        textFactory.SetValue(ContentControl.ContentProperty, labelItem);
        textFactory.SetValue(ContentControl.ContentTemplateProperty, displayDefinition.LegendItemTemplate);
        legendTemplate.VisualTree = textFactory;
        return legendTemplate;
    }
}
