using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Ui.Controls;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Program.MainMenuBar.ViewModel;
using Cyravex.Windows.Controls.Icons;
using MenuItem = System.Windows.Controls.MenuItem;

namespace Cyravex.SelectionTool.Program.MainMenuBar.Converters
{
  /// <summary>
  /// Converter that converts a collection of types <see cref="PluginMenuItem"/> in a collection of <see cref="MenuItem"/>.
  /// </summary>
  public class MenuItemConverter : IValueConverter
  {
    private static object? GetIcon(PluginMenuItem menuItem)
    {
      // Icon may hold an image, an icon type or a ready presenter; the checks run in this order
      // and any other content gives a menu item with no icon.
      if (menuItem.Icon is ImageSource source)
      {
        return new Image
        {
          Source = source,
        };
      }

      if (menuItem.Icon is IconType iconType)
      {
        var iconTypeConverter = new IconTypeConverter();
        return new SvgIcon
        {
          IconSource = iconTypeConverter.ToIconSource(iconType),
          IconSize = IconSizes.Mini16,
        };
      }

      if (menuItem.Icon is IconPresenter presenter)
      {
        return presenter;
      }

      return null;
    }

    /// <summary>
    /// Converts the value type <see cref="List{T}"/> of type <see cref="PluginMenuItem"/>
    /// into a collection of <see cref="MenuItem"/>.
    /// </summary>
    public object? Convert(object? value, Type targetType, object parameter, CultureInfo culture)
    {
      var menuItems = new List<MenuItem>();

      // Anything that is not a sequence of PluginMenuItem, null included, yields an empty list
      // rather than null, so the bound menu is simply empty.
      if (!(value is IEnumerable<PluginMenuItem>))
      {
        return menuItems;
      }

      foreach (var item in value as IEnumerable<PluginMenuItem>)
      {
        var menuItem = new MenuItem
        {
          Header = item.Header,
          Icon = GetIcon(item),
          Command = item.UiCommand,
          CommandParameter = item.CommandParameter,
        };

        // Each item gets an automation id so UI automation can find it even when the plugin
        // supplies none.
        AutomationProperties.SetAutomationId(menuItem, GetAutomationId(item));
        menuItems.Add(menuItem);
      }

      return menuItems;
    }

    private static string GetAutomationId(PluginMenuItem menuItem)
    {
      // An explicit id wins, even an empty one; otherwise the header is used, and blank headers
      // fall back to the fixed "generic_menu_item", which can repeat across items.
      if (menuItem.AutomationId != null)
      {
        return menuItem.AutomationId;
      }

      if (!string.IsNullOrWhiteSpace(menuItem.Header))
      {
        return menuItem.Header;
      }

      return "generic_menu_item";
    }

    /// <summary>
    /// Do nothing.
    /// </summary>
    /// <param name="value"> The value. </param>
    /// <param name="targetType"> The target type. </param>
    /// <param name="parameter"> The parameter. </param>
    /// <param name="culture"> The culture. </param>
    /// <returns> Nothing. </returns>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return Binding.DoNothing;
    }
  }
}
