using Desktop.Common.Infrastructure.Globalization;
using System.ComponentModel;
using System.Windows;

namespace Desktop.Common.UI.Controls.TranslatedText
{
  /// <summary>
  ///   <para>Defines the base class for <see cref="TranslatedText"/> elements.</para>
  /// </summary>
  public abstract class TextParameter : FrameworkContentElement, INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>Gets or sets the parameters required to entirely translate a text</summary>
    public object Value
    {
      get
      {
        return GetValue(ValueProperty);
      }

      set
      {
        SetValue(ValueProperty, value);
      }
    }

    /// <summary>Defines the Value dependency property (see <see cref="Value"/>).</summary>
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(TextParameter), new PropertyMetadata(null, OnValueChange));

    /// <summary>
    /// Forwards every Value change as PropertyChanged for "Value", so listeners also see changes
    /// that arrive through bindings and bypass the setter. Writing an equal value raises nothing.
    /// </summary>
    private static void OnValueChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (d is TextParameter textparam && textparam.PropertyChanged != null)
      {
        textparam.PropertyChanged(textparam, new PropertyChangedEventArgs(e.Property.Name));
      }
    }
  }
}
