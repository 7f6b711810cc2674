using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
namespace Desktop.Common.UI.Controls
{
  /// <summary>
  /// Content control drawn as a selectable tile. Its template is looked up for PART_BUTTON (a
  /// ToggleButton) and PART_CONTENTBORDER (a Border). A template without them still renders, but
  /// the setup that needs them is skipped.
  /// </summary>
  public class TileControl : ContentControl
  {
    static TileControl()
    {
      // Points the default style key at this type so the theme style for TileControl supplies the
      // template. Without it the plain ContentControl style would be used and the template parts
      // would not exist.
      FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
        typeof(TileControl), new FrameworkPropertyMetadata(typeof(TileControl)));
    }

    /// <summary>
    /// Gets or sets the size of the tile.
    /// </summary>
    /// <value>
    /// The size of the tile.
    /// </value>
    public TileSize TileSize
    {
      get => (TileSize)GetValue(TileSizeProperty);
      set => SetValue(TileSizeProperty, value);
    }

    /// <summary>
    /// Specifies the size of the TileControl.
    /// </summary>
    public static readonly DependencyProperty TileSizeProperty = DependencyProperty.Register("TileSize", typeof(TileSize), typeof(TileControl), new PropertyMetadata(TileSize.Small));

    /// <summary>
    /// Gets or sets the lower text id.
    /// </summary>
    /// <value>
    /// The lower text id.
    /// </value>
    public string LowerTextId
    {
      get => (string)GetValue(LowerTextIdProperty);
      set => SetValue(LowerTextIdProperty, value);
    }

    /// <summary>
    /// Specifies the lower text id of the TileControl.
    /// </summary>
    public static readonly DependencyProperty LowerTextIdProperty = DependencyProperty.Register(
      "LowerTextId", typeof(string), typeof(TileControl), new PropertyMetadata(string.Empty));

    /// <summary>
    /// Gets or sets a value indicating whether this instance is checked.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is checked; otherwise, <c>false</c>.
    /// </value>
    public bool IsChecked
    {
      get => (bool)GetValue(IsCheckedProperty);
      set => SetValue(IsCheckedProperty, value);
    }

    /// <summary>
    /// Specifies if the TileControl is currently checked.
    /// </summary>
    public static readonly DependencyProperty IsCheckedProperty =
      DependencyProperty.Register("IsChecked", typeof(bool), typeof(TileControl), new PropertyMetadata(false));

    /// <summary>
    /// Gets or sets the icon content.
    /// </summary>
    /// <value>
    /// The icon content.
    /// </value>
    public object IconContent
    {
      get => GetValue(IconContentProperty);
      set => SetValue(IconContentProperty, value);
    }

    /// <summary>
    /// Specifies the IconContent of the TileControl.
    /// </summary>
    public static readonly DependencyProperty IconContentProperty = DependencyProperty.Register("IconContent", typeof(object), typeof(TileControl), new PropertyMetadata(null));

    /// <summary>
    /// Gets or sets the background brush of content.
    /// </summary>
    /// <value>
    /// The content background.
    /// </value>
    public Brush ContentBackground
    {
      get => (Brush)GetValue(ContentBackgroundProperty);
      set => SetValue(ContentBackgroundProperty, value);
    }

    /// <summary>
    /// Specifies the background of the TileControl.
    /// </summary>
    public static readonly DependencyProperty ContentBackgroundProperty =
      DependencyProperty.Register("ContentBackground", typeof(Brush), typeof(TileControl), new PropertyMetadata(SystemColors.ControlBrush));

    /// <summary>
    /// Gets or sets the border brush of content.
    /// </summary>
    /// <value>
    /// The content border brush.
    /// </value>
    public Brush ContentBorderBrush
    {
      get => (Brush)GetValue(ContentBorderBrushProperty);
      set => SetValue(ContentBorderBrushProperty, value);
    }

    /// <summary>
    /// Specifies the border brush of the TileControl.
    /// </summary>
    public static readonly DependencyProperty ContentBorderBrushProperty =
      DependencyProperty.Register("ContentBorderBrush", typeof(Brush), typeof(TileControl), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

    /// <summary>
    /// Gets or sets the border thickness of content.
    /// </summary>
    /// <value>
    /// The border thickness.
    /// </value>
    public Thickness ContentBorderThickness
    {
      get => (Thickness)GetValue(ContentBorderThicknessProperty);
      set => SetValue(ContentBorderThicknessProperty, value);
    }

    /// <summary>
    /// Specifies the border thickness of the TileControl.
    /// </summary>
    public static readonly DependencyProperty ContentBorderThicknessProperty =
      DependencyProperty.Register("ContentBorderThickness", typeof(Thickness), typeof(TileControl), new PropertyMetadata(new Thickness(1f, 0, 1f, 1f)));

    /// <summary>
    /// Gets or sets the AutomationId of the Button
    /// </summary>
    public string AutomationId
    {
      get => (string)GetValue(AutomationIdProperty);
      set => SetValue(AutomationIdProperty, value);
    }

    /// <summary>
    /// Specifies the AutomationId of the Button
    /// </summary>
    public static readonly DependencyProperty AutomationIdProperty = DependencyProperty.Register("AutomationId", typeof(string), typeof(TileControl), new PropertyMetadata(null));

    /// <summary>
    /// Gets or Sets the ToolTip of the Button
    /// </summary>
    public object TileToolTip
    {
      get => (object)GetValue(TileToolTipProperty);
      set => SetValue(TileToolTipProperty, value);
    }

    /// <summary>
    /// Specifies the ToolTip of the Button
    /// </summary>
    public static readonly DependencyProperty TileToolTipProperty = DependencyProperty.Register("TileToolTip", typeof(object), typeof(TileControl), new PropertyMetadata(null));

    /// <summary>
    /// Raised with this tile as sender instead of the inner toggle button. The original event args
    /// are passed on, so setting Handled in a handler also stops the routed event on the button.
    /// </summary>
    public event MouseButtonEventHandler PreviewButtonMouseUp;
    public event MouseButtonEventHandler PreviewButtonElementMouseDown;

    /// <inheritdoc />
    public override void OnApplyTemplate()
    {
      // Template parts are found by name. If PART_BUTTON is missing or is not a ToggleButton, this
      // tile neither adjusts triggers nor forwards mouse events.
      var toggleButton = GetTemplateChild("PART_BUTTON") as ToggleButton;
      if (toggleButton != null)
      {
        // Triggers.Clear removes every trigger on the toggle button, not only those for the
        // content border.
        if (Content == null)
        {
          // disable all triggers that change the content border visibility if there is
          // no content at all in this control
          toggleButton.Triggers.Clear();
        }
        else
        {
          var contentBorder = GetTemplateChild("PART_CONTENTBORDER") as Border;
          if (contentBorder != null)
          {
            // This only forces the border visible when the tile is already checked at the time the
            // template is applied. It never hides the border, and later IsChecked changes are not
            // observed here.
            if (IsChecked)
            {
              contentBorder.Visibility = Visibility.Visible;
            }
          }
        }

        // Handlers are attached each time a template is applied and are never detached.
        toggleButton.PreviewMouseUp += OnButtonPreviewMouseUp;
        toggleButton.PreviewMouseDown += OnButtonPreviewMouseDown;
      }
    }

    /// <summary>
    /// Called when the preview mouse button is up on the toggle button.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="eventArgs">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
    private void OnButtonPreviewMouseUp(object sender, MouseButtonEventArgs eventArgs)
    {
      PreviewButtonMouseUp?.Invoke(this, eventArgs);
    }

    /// <summary>
    /// Called when the preview mouse button is down on the toggle button.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="eventArgs">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
    private void OnButtonPreviewMouseDown(object sender, MouseButtonEventArgs eventArgs)
    {
      PreviewButtonElementMouseDown?.Invoke(this, eventArgs);
    }
  }
}
