using System;
using System.Globalization;
using System.Windows.Data;
using Cyravex.Base.Ui.Controls;
using Cyravex.SelectionTool.Program.MainMenuBar.ViewModel;

namespace Cyravex.SelectionTool.Program.MainMenuBar.Converters
{
  /// <summary>
  /// Enum converter which converts the MessageType Enum in a resource icon.
  /// </summary>
  public class MessageTypeIconConverter : IValueConverter
  {
    public IconResource InfoIcon { get; set; }

    public IconResource WarningIcon { get; set; }

    public IconResource ErrorIcon { get; set; }

    /// <summary>
    /// Convert enum to specific IconResource.
    /// </summary>
    /// <param name="value">The enum to convert from the binding.</param>
    /// <param name="targetType">The type the enum should be converted to.</param>
    /// <param name="parameter">Additional information for the converter.</param>
    /// <param name="culture">Information about the culture of the parameter.</param>
    /// <returns>The icon set by the enum.</returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Null or any non MessageType value gives no icon.
      if (value is not MessageType messageType)
      {
        return null;
      }

      return messageType switch
      {
        MessageType.Info => InfoIcon,
        MessageType.Warning => WarningIcon,
        MessageType.Error => ErrorIcon,
        _ => null,
      };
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
