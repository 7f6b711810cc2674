using Cyravex.Base.Exceptions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator.Details;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cyravex.Collections;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Converters;

/// <summary>
/// Converter for <see cref="ModuleSlotsView"/>.
/// </summary>
internal class HorizontalRulerOffsetConverter : IMultiValueConverter
{
    /// <inheritdoc />
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // Handling empty or invalid values.
        if (values == null || values.Length != 2 ||
            values[0] is not IEnumerable<SlotViewModel> ||
            values[1] is not double)
        {
            // Returning 0 rather than throwing keeps the ruler collapsed while a binding has not
            // yet delivered both the slot list and the spacing.
            return 0d;
        }

        var hasLeft = parameter?.ToString() == "Left";
        var hasWidth = parameter?.ToString() == "Width";

        // Any other parameter, including null, is a markup error, so it fails loudly instead of
        // drawing a ruler of the wrong size.
        if (!hasLeft && !hasWidth)
        {
            throw new ModularDeviceConfiguratorException("ConverterParameter must be 'Left' or 'Width'");
        }

        var slots = (IEnumerable<SlotViewModel>)values[0];
        var slotDistance = (double)values[1];

        var segmentList = slots.ToList();
        if (!segmentList.Any())
        {
            return 0d;
        }

        // With no articles placed, or on an S7_400 device, the ruler starts at zero and spans
        // every visible slot.
        if (segmentList.All(x => !x.Articles.Any()) || IsRackWidthFixed(segmentList.First().Slot))
        {
            return hasLeft ? 0d : GetSegmentWidth(segmentList, slotDistance);
        }

        // Calculate canvas width for separate rack.
        if (hasLeft)
        {
            // Left is the width of the leading run of slots whose articles all have
            // ModuleInSeparateRack; a slot with no articles also counts, because All is true on an
            // empty list.
            return GetSegmentWidth(segmentList.TakeWhile(s =>
                s.Articles.All(article => article.GetBooleanProperty("ModuleInSeparateRack"))), slotDistance);
        }

        // Calculate canvas width for last rack.
        var lastSlotWithArticle = segmentList.Last(s => s.Articles.Any());

        // Width runs up to and including the last slot that holds an article, so empty trailing
        // slots are not measured.
        return GetSegmentWidth(segmentList.Until(s => s == lastSlotWithArticle), slotDistance);
    }

    /// <inheritdoc />
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Gets the segment width.
    /// </summary>
    /// <param name="segment">The segment.</param>
    /// <param name="slotDistance">The slot distance.</param>
    /// <returns>the width of the segment.</returns>
    private static double GetSegmentWidth(IEnumerable<SlotViewModel> segment, double slotDistance)
    {
        // Each visible slot adds its image width plus the spacing plus 2; for example, images of
        // 40 and 60 with a spacing of 10 give 52 + 72 = 124.
        return segment
            .Where(s => s.SlotVisibility)
            .Select(s => (s.ArticleImage?.AreaSize?.Item1 ?? 0d) + slotDistance + 2d)
            .DefaultIfEmpty(0d)
            .Sum();
    }

    /// <summary>
    /// Determines whether rack width is fixed.
    /// </summary>
    /// <param name="slot">The slot.</param>
    /// <returns><c>true</c> if rack width is fixed; otherwise, <c>false</c>.</returns>
    private static bool IsRackWidthFixed(Slot slot)
    {
        // Only the first slot's device is looked up, so a single slot decides this for the whole
        // list.
        return ServiceHelper.SolutionGraph.GetDevice(slot)?.DeviceTypeId == "S7_400";
    }
}
