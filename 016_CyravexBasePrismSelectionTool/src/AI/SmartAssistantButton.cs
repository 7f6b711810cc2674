/*
 * Mirrors the UseSmartSorting setting in a toggle button taken from the control template, and
 * writes the toggle's state back when it is clicked. OnApplyTemplate must run first, because it
 * looks up the toggle that every other method uses. Loaded resolves IAppSettings from the service
 * locator, subscribes to its PropertyChanged and syncs the toggle. Unloaded unsubscribes and drops
 * the reference, so a later Loaded subscribes again.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.AI
{

  [TemplatePart(Name= "PART_MainToggleButton", Type = typeof(Button))]
  public class SmartAssistantButton: Control
  {
    static SmartAssistantButton()
    {
      // Points the default style key at this type, so the theme style that supplies the template
      // with PART_MainToggleButton is applied.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SmartAssistantButton), new FrameworkPropertyMetadata(typeof(SmartAssistantButton)));
    }

    /// <summary>
    /// Subscribes to Loaded and Unloaded on every template application, removing any earlier
    /// subscription first so each handler is attached once.
    /// </summary>
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      // The template must contain a ToggleButton with this name: if it is missing, the next line
      // throws on null, and another element type makes the cast throw.
      _button = (System.Windows.Controls.Primitives.ToggleButton)Template.FindName("PART_MainToggleButton", this);
      _button.Click += OnClick;

      Loaded -= OnLoaded;
      Loaded += OnLoaded;
      Unloaded -= OnUnloaded;
      Unloaded += OnUnloaded;
    }

    private void OnClick(object sender, RoutedEventArgs e)
    {
      var settings = ServiceLocator.Current.GetInstance<IAppSettings>();
      // IsChecked is nullable, and the indeterminate state (null) counts as false.
      var newState = _button.IsChecked == true;

      // Writes only when the value differs from the stored setting.
      if (settings.UseSmartSorting != newState)
      {
        settings.UseSmartSorting = newState;
      }
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      // A non-null reference means this instance is already subscribed, and returning keeps a
      // single handler.
      if (_settings != null)
      {
        return;
      }

      _settings = ServiceLocator.Current.GetInstance<IAppSettings>();
      _settings.PropertyChanged += OnSettingsChanged;

      // Syncs at once, because the setting may have changed while the control was unloaded.
      UpdateState();
    }

    private void OnSettingsChanged(object sender, PropertyChangedEventArgs e)
    {
      // Reacts to a change of any settings property, not only UseSmartSorting.
      UpdateState();
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
      _settings.PropertyChanged -= OnSettingsChanged;
      // Clearing the field lets the guard in OnLoaded subscribe again on the next load.
      _settings = null;
    }

    private void UpdateState()
    {
      // Setting IsChecked in code does not raise Click, so this does not write back to the
      // settings through OnClick.
      _button.IsChecked = _settings.UseSmartSorting;
    }

    private System.Windows.Controls.Primitives.ToggleButton _button;
    private IAppSettings _settings;
  }
}
