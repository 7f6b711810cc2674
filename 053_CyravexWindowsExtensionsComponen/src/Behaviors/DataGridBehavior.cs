/*
 * Attached Thickness properties that pass the cell padding and grid line thickness of a C1DataGrid
 * to named resources through ResourceHelper. Each change callback acts only on C1DataGrid targets.
 * CellPadding forwards the whole Thickness under one key. CellBorderThickness first requires
 * visible grid lines, then splits the value into a horizontal and a vertical line thickness under
 * two keys. Both default to a zero Thickness, and a callback runs only when the new value differs
 * from the previous one.
 */
using System.Windows;
using C1.WPF.DataGrid;
using Cyravex.Collections;
using Cyravex.Windows.Behaviors.Exceptions;

namespace Cyravex.Windows.Extensions.ComponentOne.Behaviors;

#nullable disable

/// <summary>
///     Behavior to extend a C1DataGrid control.
/// </summary>
public class DataGridBehavior
{
    /// <summary>
    ///     The <see cref="CellPadding" /> dependency property.
    /// </summary>
    public static readonly DependencyProperty CellPaddingProperty =
        DependencyProperty.RegisterAttached(
            "CellPadding",
            typeof(Thickness),
            typeof(DataGridBehavior),
            new PropertyMetadata(new Thickness(0), OnCellPaddingChanged));

    /// <summary>
    ///     The <see cref="CellBorderThickness" /> dependency property.
    /// </summary>
    public static readonly DependencyProperty CellBorderThicknessProperty =
        DependencyProperty.RegisterAttached(
            "CellBorderThickness",
            typeof(Thickness),
            typeof(DataGridBehavior),
            new PropertyMetadata(new Thickness(0), OnCellBorderThicknessChanged));

    public static Thickness GetCellBorderThickness(DependencyObject obj)
    {
        return (Thickness)obj.GetValue(CellBorderThicknessProperty);
    }

    public static Thickness GetCellPadding(DependencyObject obj)
    {
        return (Thickness)obj.GetValue(CellPaddingProperty);
    }

    private static void OnCellBorderThicknessChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
    {
        if (depObj is not C1DataGrid element)
        {
            return;
        }

        // This check comes before the value is read, so setting any CellBorderThickness on a grid
        // whose GridLinesVisibility is None throws a GlobalBehaviorException carrying the grid's
        // Name and type.
        if (element.GridLinesVisibility == DataGridGridLinesVisibility.None)
        {
            throw new GlobalBehaviorException(ExceptionTexts.InvalidGridLinesVisibility, element.Name, element.GetType());
        }

        var thickness = args.NewValue;

        // Returns only when the new value is null; a boxed Thickness goes on to the casts below.
        if (thickness == null && thickness is not Thickness)
        {
            return;
        }

        // Only Bottom and Right are used: Thickness(0, 0, 2, 1) sends 1 under the horizontal grid
        // line key and 2 under the vertical one, and Left and Top are ignored.
        ResourceHelper.UpdateResourceProperty(element, ((Thickness)thickness).Bottom,
            DefaultHorizontalGridLineThickness);
        ResourceHelper.UpdateResourceProperty(element, ((Thickness)thickness).Right,
            DefaultVerticalGridLineThickness);
    }

    private static void OnCellPaddingChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
    {
        if (depObj is not C1DataGrid element)
        {
            return;
        }

        var padding = args.NewValue;

        if (padding == null && padding is not Thickness)
        {
            return;
        }

        ResourceHelper.UpdateResourceProperty(element, (Thickness)padding, DefaultCellThickness);
    }

    public static void SetCellBorderThickness(DependencyObject obj, Thickness value)
    {
        obj.SetValue(CellBorderThicknessProperty, value);
    }

    public static void SetCellPadding(DependencyObject obj, Thickness value)
    {
        obj.SetValue(CellPaddingProperty, value);
    }

    private struct ExceptionTexts
    {
        public const string InvalidGridLinesVisibility = "The value of property 'DataGridGridLinesVisibility' of the C1DataGrid is 'None'. Change to 'Horizontal', 'Vertical' or 'All'.";
    }

    #region Constants

    /// <summary>
    /// Resource names passed to ResourceHelper.UpdateResourceProperty, one for each value that is
    /// forwarded.
    /// </summary>
    private const string DefaultCellThickness = "DefaultCellThickness";
    private const string DefaultHorizontalGridLineThickness = "DefaultHorizontalGridLineThickness";
    private const string DefaultVerticalGridLineThickness = "DefaultVerticalGridLineThickness";

    #endregion
}
