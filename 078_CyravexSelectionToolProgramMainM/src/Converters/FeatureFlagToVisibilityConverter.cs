using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Program.MainMenuBar.Converters
{
  /// <summary>
  /// This converter converts the feature flag to the visibility.
  /// </summary>
  public class FeatureFlagToVisibilityConverter : IValueConverter
  {
    /// <summary>
    /// Indicates whether the value and the view should be displayed reversed.
    /// </summary>
    public bool Inverted { get; set; }

    /// <summary>
    /// Converts the state of the rule prototype feature flag into a visibility.
    /// </summary>
    /// <param name="value"> The value. </param>
    /// <param name="targetType"> The target type. </param>
    /// <param name="parameter"> The parameter. </param>
    /// <param name="culture"> The culture. </param>
    /// <returns> The visibility. </returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Any mode other than DisabledMode counts as on. The bound value is ignored; only the global
      // flag decides, so the binding re-evaluates only when its source changes.
      if (FeatureFlags.Service.GetMode(RulePrototypeFeature.Instance) != RulePrototypeFeature.DisabledMode)
      {
        // With Inverted set, the element is shown only while the feature is off.
        return Inverted ? Visibility.Collapsed : Visibility.Visible;
      }

      return Inverted ? Visibility.Visible : Visibility.Collapsed;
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
