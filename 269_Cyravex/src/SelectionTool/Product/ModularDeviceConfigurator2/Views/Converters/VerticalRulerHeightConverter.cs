/*
 * Reads a list of slot view models and returns either the largest image bottom edge among all
 * slots ("Height") or how far that exceeds the largest among slots holding articles ("Bottom"). An
 * image's extent is its area size plus position, maximised recursively over its sub-areas.
 * Non-list values give 0, and any other parameter throws.
 */
using Cyravex.Base.Exceptions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator.Details;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Converters;

/// <summary>
/// Converter for <see cref="ModuleSlotsView"/>.
/// </summary>
/// <seealso cref="IValueConverter" />
internal class VerticalRulerHeightConverter : IValueConverter
{
    /// <inheritdoc />
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not IEnumerable<SlotViewModel>)
        {
            return 0d;
        }

        var hasHeight = parameter?.ToString() == "Height";
        var hasBottom = parameter?.ToString() == "Bottom";

        if (!hasBottom && !hasHeight)
        {
            throw new ModularDeviceConfiguratorException("ConverterParameter must be 'Height' or 'Bottom'");
        }

        var slots = ((IEnumerable<SlotViewModel>)value).ToList();

        // DefaultIfEmpty turns an empty slot list into a single 0, so Max returns 0 instead of
        // throwing.
        var heightMax = slots.Select(s => GetImageHeight(s.ArticleImage)).DefaultIfEmpty().Max();
        var heightMaxWithArticle = slots.Where(s => s.Articles.Any()).Select(s => GetImageHeight(s.ArticleImage)).DefaultIfEmpty().Max();

        if (hasHeight)
        {
            return heightMax;
        }

        // Example: tallest image 120, tallest with an article 80, so Bottom is 40; with no article
        // slots it is 0.
        return slots.Any(s => s.Articles.Any()) ? heightMax - heightMaxWithArticle : 0d;
    }

    /// <inheritdoc />
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Gets the height.
    /// </summary>
    /// <param name="articleImage">The data.</param>
    /// <returns></returns>
    private static double GetImageHeight(IGraphicPresenterArea articleImage)
    {
        if (articleImage == null)
        {
            return 0d;
        }

        // Bottom edge of this area, e.g. height 50 at offset 10 gives 60.
        var imageAreaHeight = articleImage.AreaSize!.Item2 + articleImage.AreaPosition.Item2;

        // Missing sub-areas count as none; appending the own height keeps Max from seeing an empty
        // sequence.
        var subImageAreaHeights = articleImage.SubImageAreas?.Select(GetImageHeight) ?? [];

        return subImageAreaHeights.Concat([imageAreaHeight]).Max();
    }
}
