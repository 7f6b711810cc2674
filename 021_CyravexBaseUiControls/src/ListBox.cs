using System.Windows;

namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// List box of the Base.Ui style with its row height style.
/// </summary>
public class ListBox : System.Windows.Controls.ListBox
{
    public static readonly DependencyProperty RowStyleProperty =
        DependencyProperty.Register(nameof(RowStyle), typeof(ListBoxRowStyle), typeof(ListBox), new PropertyMetadata(ListBoxRowStyle.Large));

    public ListBoxRowStyle RowStyle
    {
        get => (ListBoxRowStyle)GetValue(RowStyleProperty);
        set => SetValue(RowStyleProperty, value);
    }
}
