/*
 * Turns a multi-binding of node, DisableThis string and target control-unit id into
 * ReassignParameters. A group node contributes the Ids of its Children, any other node its own Id,
 * and anything else an empty list. As a MarkupExtension that returns itself, it can be used inline
 * in XAML without a resource entry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Desktop.Common.UI.DataTypes.TreeNodes;

namespace Desktop.CE.UI.Frontend.Controls;

/// <summary>
/// Konvertiert einen Knoten, DisableThis und die Ziel-CU-Id in Parameter für die Neuzuordnung
/// </summary>
public class ReassignItemConverter : MarkupExtension, IMultiValueConverter
{
    #region IMultiValueConverter implementation

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // This matches only exactly three values whose second and third are strings. A null or
        // unset value fails the match, and DoNothing then leaves the target unchanged.
        if(values is [_, string disableThis, string cuId])
        {
            IList<string> itemIds = [];
            if(values[0] is GroupNodeViewModel groupNode)
            {
                itemIds =
                [
                    .. groupNode.Children.Select(child => child.Id),
                ];
            }
            else if(values[0] is NodeViewModel node)
            {
                itemIds = [node.Id, ];
            }

            return new ReassignParameters { DisableThis = disableThis, ItemIds = itemIds, TargetCuId = cuId };
        }

        return Binding.DoNothing;
    }

    /// <summary>
    /// The conversion is one-way and never produces source values.
    /// </summary>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return [Binding.DoNothing];
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return this;
    }
    #endregion IMultiValueConverter implementation
}
