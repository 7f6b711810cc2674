// Notice that the values shown are out of date, which 183's motor requirement and detail views place (the class was missing).
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Common.UI.Frontend.Controls
{
    /// <summary>
    /// Lookless notice; its look comes from the default style keyed on this type, its visibility from the view.
    /// </summary>
    public class ShowDisplayedValuesAreObsolete : Control
    {
        static ShowDisplayedValuesAreObsolete()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ShowDisplayedValuesAreObsolete), new FrameworkPropertyMetadata(typeof(ShowDisplayedValuesAreObsolete)));
        }
    }
}
