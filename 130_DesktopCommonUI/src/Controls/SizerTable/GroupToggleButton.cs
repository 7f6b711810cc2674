/*
 * Checkbox subclass whose only change is a default style key, so its look comes from the theme
 * style keyed by GroupToggleButton.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Common.UI.Controls.SizerTable
{
    public class GroupToggleButton : CheckBox
    {
        static GroupToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GroupToggleButton), new FrameworkPropertyMetadata(typeof(GroupToggleButton)));
        }
    }
}
