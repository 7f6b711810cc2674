/*
 * Adds a XamlRendererArea to a list only if no entry with the same position and size is already
 * there.
 */
using System;
using System.Collections.Generic;
using System.Linq;

// ReSharper disable once CheckNamespace

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml.Shapes;

internal static class DrawObjectHelper
{
    public static void AddXamlRendererArea(XamlRendererArea item, IList<XamlRendererArea> areas)
    {
        // A null item is ignored.
        if (item == null)
            return;

        // Comparing against double.Epsilon amounts to exact equality. The ActionXamlRenderer is
        // not compared, so a second renderer with identical bounds is dropped.
        var xamlRendererArea = areas.FirstOrDefault(area =>
            Math.Abs(area.StartX - item.StartX) < double.Epsilon
            && Math.Abs(area.StartY - item.StartY) < double.Epsilon
            && Math.Abs(area.Height - item.Height) < double.Epsilon
            && Math.Abs(area.Width - item.Width) < double.Epsilon);

        if (xamlRendererArea != null)
            return;

        areas.Add(item);
    }
}
