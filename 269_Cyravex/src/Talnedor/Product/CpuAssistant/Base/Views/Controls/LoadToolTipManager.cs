/*
 * Shows a templated adorner tooltip over a bar of the loads chart, one at a time. Chart mouse
 * moves find the hovered bar and its load entry, then add the tooltip to that bar's adorner layer.
 * The bar's own MouseLeave removes the tooltip again and detaches itself. UnregistEvents must be
 * called to drop the chart subscriptions that the constructor adds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using C1.WPF.C1Chart;
using Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Controls;

internal class LoadToolTipManager
{
    private readonly C1Chart _chartLoads;
    private readonly IEnumerable<ILoadData> _loads;
    private LoadToolTip _loadToolTip;

    public LoadToolTipManager(C1Chart chartLoads, IEnumerable<ILoadData> loads)
    {
        _chartLoads = chartLoads;
        _loads      = loads ?? Enumerable.Empty<ILoadData>();

        RegistEvents();
    }

    public DataTemplate LoadToolTipTemplate { get; set; }

    private void HideToolTip(UIElement baseOnElement)
    {
        var layer = AdornerLayer.GetAdornerLayer(baseOnElement);
        // Removes every adorner on the element, not just the tooltip, and does nothing if the
        // element has no layer.
        foreach (var adorner in layer?.GetAdorners(baseOnElement) ?? [])
            layer?.Remove(adorner);

        if (_loadToolTip == null)
            return;

        _loadToolTip.Visibility = Visibility.Collapsed;
        _loadToolTip            = null;
    }

    private void OnActionLeave(object sender, EventArgs e)
    {
        // Only forgets the reference, so an adorner still shown stays until the bar's MouseLeave.
        _loadToolTip = null;
    }

    private void OnChartLoadsMouseMove(object sender, MouseEventArgs e)
    {
        if (Mouse.DirectlyOver is not HLBar hlBar || hlBar.Parent is not HighLowSeries highLowSeries)
            return;

        if (LoadToolTipTemplate == null)
            return;

        // An open tooltip blocks new ones, which also keeps MouseLeave from being subscribed
        // twice.
        if (_loadToolTip != null)
            return;

        var loadType = highLowSeries.Label;
        // Matches the load entries whose LoadType equals the series label and takes the one at the
        // bar's point index; for example, index 2 picks the third match, and ElementAt throws if
        // fewer entries match.
        var loadData = _loads.Where(item => item.LoadType == loadType)
            .ElementAt(hlBar.DataPoint.PointIndex);

        // Subscribed before ShowToolTip, so leaving the bar clears the field even when no adorner
        // layer was found.
        hlBar.MouseLeave += OnHlBarMouseLeave;
        ShowToolTip(hlBar, LoadToolTipTemplate, loadData);
    }

    private void OnHlBarMouseLeave(object sender, MouseEventArgs e)
    {
        if (sender is not HLBar hlBar)
            return;

        hlBar.MouseLeave -= OnHlBarMouseLeave;
        HideToolTip(hlBar);
    }

    private void RegistEvents()
    {
        _chartLoads.MouseMove      += OnChartLoadsMouseMove;
        _chartLoads.ActionLeave    += OnActionLeave;
    }

    private void ShowToolTip(FrameworkElement target, DataTemplate template, ILoadData dataContext)
    {
        if (target == null || template == null || dataContext == null)
            return;

        AdornerLayer layer = AdornerLayer.GetAdornerLayer(target);
        _loadToolTip = new LoadToolTip(target, template, dataContext);
        _loadToolTip.UpdatePosition(target);

        if (layer == null)
            return;
        
        layer.Add(_loadToolTip);
    }

    public void UnregistEvents()
    {
        _chartLoads.MouseMove      -= OnChartLoadsMouseMove;
        _chartLoads.ActionLeave    -= OnActionLeave;
    }
}
