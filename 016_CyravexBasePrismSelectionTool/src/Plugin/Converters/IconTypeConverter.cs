/*
 * Makes the base converter's mapping from icon type to image source available, unchanged, in this
 * plugin's namespace.
 */
using System.Windows;
using Cyravex.Plugin.Wpf.Converters;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Converters;

internal class IconTypeConverter : IconTypeToIconSourceConverter
{
}
