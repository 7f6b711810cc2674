using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Desktop.Common.Infrastructure.Commons.XamlImageHelper;

namespace Desktop.Common.UI.Controls
{
  /// <summary>
  /// Control that shows a vector image. The image is read as XAML from the resource stream named by
  /// Source and placed inside the template's PART_ViewBox.
  /// </summary>
  public class XamlImage : Control
  {
    /// <summary>
    /// A Source change reloads the image at once through XamlChanged. Before the template is
    /// applied, Refresh finds no view box and does nothing.
    /// </summary>
    public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
        "Source",
        typeof(string),
        typeof(XamlImage),
        new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender, XamlChanged));

    public static readonly DependencyProperty StretchProperty = DependencyProperty.Register(
        "Stretch",
        typeof(Stretch),
        typeof(XamlImage),
        new FrameworkPropertyMetadata(Stretch.None, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty StretchDirectionProperty = DependencyProperty.Register(
        "StretchDirection",
        typeof(StretchDirection),
        typeof(XamlImage),
        new FrameworkPropertyMetadata(StretchDirection.Both, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty UpdtateWidthBasedOnSourceProperty = DependencyProperty.Register(
        "UpdtateWidthBasedOnSource",
        typeof(bool),
        typeof(XamlImage),
        new PropertyMetadata(default(bool)));

    static XamlImage()
    {
      FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
        typeof(XamlImage), new FrameworkPropertyMetadata(typeof(XamlImage)));
    }

    /// <summary>
    /// Gets or sets the source.
    /// </summary>
    /// <value>
    /// The source.
    /// </value>
    public string Source
    {
      get => (string)GetValue(SourceProperty);
      set => SetValue(SourceProperty, value);
    }

    /// <summary>
    /// Gets or sets the stretch.
    /// </summary>
    /// <value>
    /// The stretch.
    /// </value>
    public Stretch Stretch
    {
      get => (Stretch)GetValue(StretchProperty);
      set => SetValue(StretchProperty, value);
    }

    /// <summary>
    /// Gets or sets the stretch direction.
    /// </summary>
    /// <value>
    /// The stretch direction.
    /// </value>
    public StretchDirection StretchDirection
    {
      get => (StretchDirection)GetValue(StretchDirectionProperty);
      set => SetValue(StretchDirectionProperty, value);
    }

    /// <summary>
    /// Gets or sets whether the Width property should be updated with the width value of the XAML in Source property
    /// </summary>
    public bool UpdtateWidthBasedOnSource
    {
      get => (bool)GetValue(UpdtateWidthBasedOnSourceProperty);
      set => SetValue(UpdtateWidthBasedOnSourceProperty, value);
    }

    private static void XamlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      XamlImage xiTheXamlImage = d as XamlImage;

      // refresh current icon
      if (xiTheXamlImage != null)
      {
        xiTheXamlImage.Refresh();
      }
    }

    /// <summary>
    /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
    /// </summary>
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      // Loads an image for a Source that was set before the template existed.
      this.Refresh();
    }

    /// <summary>
    /// Returns null when no stream exists for the id or when the loaded root is not a UIElement.
    /// Parse errors from XamlReader are not caught here. Derived classes can override this to load
    /// images from elsewhere.
    /// </summary>
    protected virtual UIElement LoadXaml(string id)
    {
      using (Stream strm = XamlImageHelper.GetStream(id))
      {
        if (strm != null)
        {
          return XamlReader.Load(strm) as UIElement;
        }
      }

      return null;
    }

    private void Refresh()
    {
      var viewBox = GetTemplateChild("PART_ViewBox") as Viewbox;
      if (viewBox != null)
      {
        // Any id that yields no element falls back to the not-found image. If that image also
        // fails to load, the view box child is null.
        viewBox.Child = LoadXaml(this.Source) ?? LoadXaml("Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages" + ".Notfound.xaml");

        FrameworkElement child = viewBox.Child as FrameworkElement;
        // This overwrites any Width set on the control. A loaded root with no explicit Width
        // reports NaN, which puts the control back to automatic sizing.
        if (this.UpdtateWidthBasedOnSource && child is not null)
        {
          this.Width = child.Width;
        }
      }
    }
  }
}
