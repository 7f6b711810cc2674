/*
 * Chooses how each chart legend entry is drawn, using the DisplayDefinition stored in the Tag of
 * the entry's XYDataSeries. The selector hides separator series and uses the default template when
 * no custom template is set. Otherwise it wraps the custom template in a ContentControl whose
 * content is a LegendItem carrying the entry's label.
 */
using System.Windows;
using System.Windows.Controls;
using C1.WPF;
using C1.WPF.C1Chart;

namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// Content object handed to a custom legend template; it is a DependencyObject, so the template can
/// bind to SeriesId.
/// </summary>
public class LegendItem : DependencyObject
{
    #region SeriesID Dependency Property
    public static readonly DependencyProperty SeriesIdProperty =
        DependencyProperty.Register("SeriesId", typeof(string), typeof(LegendItem),
            new PropertyMetadata(default(string)));

    /// <summary>
    /// Gets or sets the id of the series shown by this legend item.
    /// </summary>
    public string SeriesId
    {
        get { return (string)GetValue(SeriesIdProperty); }
        set { SetValue(SeriesIdProperty, value); }
    }
    #endregion
}


internal class LegendItemTemplateSelector : DataTemplateSelector
{
    private readonly DataTemplate _defaultTemplate;

    public LegendItemTemplateSelector(DataTemplate defaultTemplate)
    {
        this._defaultTemplate = defaultTemplate;
    }

    public override DataTemplate? SelectTemplate(object? item, DependencyObject container)
    {
        // The default template is used when the entry is not a chart legend item, its series is
        // not an XYDataSeries, or its Tag holds no DisplayDefinition.
        if (item is not C1.WPF.C1Chart.LegendItem legendItem) return this._defaultTemplate;
        if (legendItem.Item is not XYDataSeries series) return this._defaultTemplate;
        if (series.Tag is not DisplayDefinition { } displayDefinition) return this._defaultTemplate;
        
        if (displayDefinition.IsSectorSeparator)
        {
            // If it's a separator, we don't want to show it in the legend at all
            var template = new DataTemplate();
            var factory = new FrameworkElementFactory(typeof(System.Windows.Controls.ContentControl));
            template.VisualTree = factory;
            return template;
        }
        else if (displayDefinition.LegendItemTemplate is null)
        {
            return this._defaultTemplate;
        }
        
        var dataTemplate = new DataTemplate(typeof(C1.WPF.C1Chart.LegendItem));
        var factoryRoot = new FrameworkElementFactory(typeof(System.Windows.Controls.ContentControl));
        // The legend label, not the series object, becomes SeriesId, so the custom template sees
        // only that string.
        factoryRoot.SetValue(System.Windows.Controls.ContentControl.ContentProperty, new LegendItem { SeriesId = legendItem.Label });
        factoryRoot.SetValue(System.Windows.Controls.ContentControl.ContentTemplateProperty, displayDefinition.LegendItemTemplate);
        dataTemplate.VisualTree = factoryRoot;
        return dataTemplate;
    }
}
