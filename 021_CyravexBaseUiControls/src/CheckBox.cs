using System.Windows;

namespace Cyravex.Base.Ui.Controls;

public class CheckBox : System.Windows.Controls.CheckBox
{
    /// <summary>
    /// Initializes static members of the <see cref="CheckBox"/> class.
    /// </summary>
    static CheckBox()
    {
        // Without this the control would use the base CheckBox style instead of its own default
        // style.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(CheckBox), new FrameworkPropertyMetadata(typeof(CheckBox)));
    }
    
    /// <summary>
    /// The dependency property for <see cref="CheckBoxSize"/>.
    /// </summary>
    public static readonly DependencyProperty CheckBoxSizeProperty =
        DependencyProperty.Register("CheckBoxSize", typeof(CheckBoxSize), typeof(CheckBox), new PropertyMetadata(CheckBoxSize.Small));

    /// <summary>
    /// Gets or sets the size of the check box.
    /// </summary>
    public CheckBoxSize CheckBoxSize
    {
        get => (CheckBoxSize)GetValue(CheckBoxSizeProperty);
        set => SetValue(CheckBoxSizeProperty, value);
    }
}
