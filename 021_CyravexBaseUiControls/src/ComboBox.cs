using System;
using System.Windows;
using System.Windows.Controls;

#nullable disable annotations

namespace Cyravex.Base.Ui.Controls;

public class ComboBox : System.Windows.Controls.ComboBox
{
    /// <summary>
    /// The dependency property for <see cref="SelectedItemTemplate"/>.
    /// </summary>
    public static readonly DependencyProperty SelectedItemTemplateProperty =
        DependencyProperty.Register("SelectedItemTemplate", typeof(DataTemplate), typeof(ComboBox), new PropertyMetadata(null));

    /// <summary>
    /// Initializes static members of the <see cref="ComboBox"/> class.
    /// </summary>
    static ComboBox()
    {
        // Makes the control look up its own default style rather than the base ComboBox style.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ComboBox), new FrameworkPropertyMetadata(typeof(ComboBox)));
    }

    /// <summary>
    /// Gets or sets the selected item template.
    /// </summary>
    public DataTemplate SelectedItemTemplate
    {
        get => (DataTemplate)GetValue(SelectedItemTemplateProperty);
        set => SetValue(SelectedItemTemplateProperty, value);
    }
    
    /// <summary>
    /// Base selection handling runs first so SelectedItem is current before the index is
    /// recomputed.
    /// </summary>
    protected override void OnSelectionChanged(SelectionChangedEventArgs e)
    {
        base.OnSelectionChanged(e);
        // With grouped lists the selected index may not match the item's position in Items; it is
        // realigned to that position, and left unchanged when the item is not found (-1).
        int index = Items.IndexOf(SelectedItem);
        if (index >= 0) // correct for Grouped lists
        {
            SelectedIndex = index;
        }
    }
}
